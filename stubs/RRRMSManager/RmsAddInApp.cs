// Stand-in for the RMS manager, another program that can't be had here: it keeps the add-in's
// state and the data handed to it, and talks to no database and draws no window.
using System;
using System.Collections.Generic;
using MELDADEX.RMS.AddIn;

namespace MELDADEX.RMS.Manager
{
    /// <summary>
    /// stand-in RMS manager loaded by AddInFactory in the add-in domain
    /// </summary>
    public class RmsAddInApp : MarshalByRefObject, IRmsAddIn, IPOS2AddIn, IManagerAddIn
    {
        #region Attributes

        /// <summary>
        /// current status: 0 closed, 1 built, 2 logged in
        /// </summary>
        private int m_status = 0;
        /// <summary>
        /// host given to Build
        /// </summary>
        private string m_host = null;
        /// <summary>
        /// data kept by command
        /// </summary>
        private Dictionary<int, string> m_data = new Dictionary<int, string>();

        #endregion

        #region IRmsAddIn

        /// <summary>
        /// prepare add-in to be used
        /// </summary>
        public bool Build(string connection, string host)
        {
            if (string.IsNullOrEmpty(connection) || (host != AddInFactory.HOST_POS2 && host != AddInFactory.HOST_POS3 && host != AddInFactory.HOST_ADDIN))
                return false;

            m_host = host;
            m_status = 1;
            return true;
        }
        /// <summary>
        /// login by token
        /// </summary>
        public void LogIn(string token)
        {
            if (m_status > 0 && !string.IsNullOrEmpty(token))
                m_status = 2;
        }
        /// <summary>
        /// dispose rms addin returning to a consistent state
        /// </summary>
        public void Close()
        {
            m_status = 0;
        }
        /// <summary>
        /// return the current status of add-in
        /// </summary>
        public int Status
        {
            get { return m_status; }
        }
        /// <summary>
        /// module 1 is the POS2 service, module 2 the manager window
        /// </summary>
        public bool Module(int number)
        {
            return (number == 1 && m_status > 0 && m_host == AddInFactory.HOST_POS2) || number == 2;
        }
        /// <summary>
        /// return fault text mapped by number
        /// </summary>
        public string GetFault(int number)
        {
            return "RMS fault " + number;
        }
        /// <summary>
        /// return module as class interface
        /// </summary>
        public T QueryInterface<T>(int number) where T : class
        {
            return Module(number) ? this as T : null;
        }

        #endregion

        #region IPOS2AddIn

        /// <summary>
        /// get text by key; the stand-in holds no texts and gives the key back
        /// </summary>
        public string GetText(string key)
        {
            return string.IsNullOrEmpty(key) ? null : key;
        }
        /// <summary>
        /// return data kept for command or null
        /// </summary>
        public string GetData(int command)
        {
            string strData;
            return m_data.TryGetValue(command, out strData) ? strData : null;
        }
        /// <summary>
        /// keep param as the data of command
        /// </summary>
        public string Execute(int command, string param)
        {
            m_data[command] = param;
            return param;
        }

        #endregion

        #region IManagerAddIn

        /// <summary>
        /// open main window manager
        /// </summary>
        public void Open()
        {
            Console.WriteLine("RMS manager window opens");
        }
        /// <summary>
        /// initialize test environment
        /// </summary>
        public void TestHooks()
        {
            Console.WriteLine("RMS test environment set");
        }

        #endregion
    }
}
