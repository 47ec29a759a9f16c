using System;
using System.IO;

namespace MELDADEX.RMS.AddIn
{
    /// <summary>
    /// Factory create and dispose RmsAddIn. initial value of accessibility is private
    /// </summary>
    public static class AddInFactory
    {
        #region Attributes

        /// <summary>
        /// data folder name
        /// </summary>
        private const string FOLDER = "SelneRia";
        /// <summary>
        /// internal add-in domain
        /// </summary>
        private static AppDomain m_domain = null;
        /// <summary>
        /// current add-in manager
        /// </summary>
        private static dynamic m_addIn = null;
        /// <summary>
        /// file for storing appPath
        /// </summary>
        private const string FILE = "RRRMSAddIn.config";

        #endregion

        #region Property

        /// <summary>
        /// current add-in manager
        /// </summary>
        public static object AddIn
        {
            get { return m_addIn; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// return manager Instance after check connection and build is needed
        /// </summary>
        /// <returns>add in appdomain</returns>
        public static object Create(string appPath)
        {
            // Any previous manager and domain are released first, so at most one add-in domain
            // exists at a time.
            Unload();
            try
            {
                if (string.IsNullOrEmpty(appPath))
                    appPath = AppPath; //Get App Path

                if (!string.IsNullOrEmpty(appPath))
                {
                    string strMnr = Path.Combine(appPath, "RRRMSManager.dll");   //Get Manager

                    if (File.Exists(strMnr))
                    {

                        //Wrapper Domain
                        AppDomainSetup oAdSetup = new AppDomainSetup();
                        // The new domain resolves the manager's dependencies from the install
                        // folder, not from the host's folder.
                        oAdSetup.ApplicationBase = appPath;
                        oAdSetup.ConfigurationFile = Path.Combine(appPath, "RRRMSManager.dll.config");

                        m_domain = AppDomain.CreateDomain("RmsAddIn", AppDomain.CurrentDomain.Evidence, oAdSetup);

                        m_addIn = m_domain.CreateInstanceFromAndUnwrap(strMnr, "MELDADEX.RMS.Manager.RmsAddInApp");
                    }
                }
            }
            catch
            {
                //Release All Resources
                Unload();
                // The partly built domain has already been unloaded when the exception reaches the
                // caller.
                throw;
            }

            // Stays null when no install path is found or the manager assembly is missing; these
            // cases do not throw.
            return m_addIn;
        }
        /// <summary>
        /// Release Add-In
        /// </summary>
        public static void Unload()
        {
            if (m_addIn != null)
                m_addIn.Close();

            // Fields are cleared so Unload can be called again from the catch block or the next
            // Create.
            m_addIn = null;


            if (m_domain != null)
                AppDomain.Unload(m_domain);

            m_domain = null;
        }
        /// <summary>
        /// Return RMS AddIn PATH
        /// </summary>
        /// <returns>path for config file</returns>
        public static string AppPath
        {
            get { return GetPath(); }
        }
        private static string GetPath()
        {
            string appPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            string config = Path.Combine(appPath, FILE);
            // The config file next to this assembly takes priority; the common application data
            // folder is only the fallback.
            if (!File.Exists(config))
            {
                //Data PATH
                appPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), FOLDER);
                config = Path.Combine(appPath, FILE);
                if (!File.Exists(config))
                    return null;
            }

            System.Xml.XmlTextReader oReader = null;
            try
            {
                oReader = new System.Xml.XmlTextReader(config);
                // Stops the reader from fetching external DTDs or entities named in the file.
                oReader.XmlResolver = null;
                // Only the text of the first "path" element is returned; without one the result is
                // null.
                while (oReader.Read())
                    if (oReader.NodeType == System.Xml.XmlNodeType.Element && oReader.Name == "path")
                        if (oReader.Read())
                            return oReader.ReadContentAsString();
            }
            finally
            {
                if (oReader != null)
                    oReader.Close();

                oReader = null;
            }

            return null;
        }

        #endregion

        #region Constants

        /// <summary>
        /// HOST POS 2
        /// </summary>
        public const string HOST_POS2 = "POS2";
        /// <summary>
        /// HOST POS 3
        /// </summary>
        public const string HOST_POS3 = "POS3";
        /// <summary>
        /// HOST ADD-IN
        /// </summary>
        public const string HOST_ADDIN = "ADDIN";

        #endregion
    }
}
