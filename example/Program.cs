/*
 * Runs a console host that creates the RMS add-in from an optional folder, builds it for POS2 with
 * the connection argument, logs in with the token, then uses the POS2 and manager interfaces when
 * offered. Unload sits in finally so the add-in is released even when a call throws.
 */
using System;
using MELDADEX.RMS.AddIn;

namespace MELDADEX.RMS.Example
{
    /// <summary>
    /// POS2 host: Example.exe CONNECTION TOKEN [FOLDER]
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// load the RMS add-in, use it as a POS2 host and unload it
        /// </summary>
        public static int Main(string[] args)
        {
            // With fewer than three arguments, null is passed and the factory picks the folder.
            IRmsAddIn oAddIn = AddInFactory.Create(args.Length > 2 ? args[2] : null) as IRmsAddIn;
            // Also null when the created object doesn't implement IRmsAddIn, because of the as
            // cast.
            if (oAddIn == null)
            {
                Console.WriteLine("No RMS add-in found");
                return 1;
            }
            try
            {
                Console.WriteLine("Build: " + oAddIn.Build(args[0], AddInFactory.HOST_POS2));
                oAddIn.LogIn(args[1]);
                Console.WriteLine("Status: " + oAddIn.Status);

                // QueryInterface gives null for a module the add-in doesn't offer, so each
                // interface is checked before use.
                IPOS2AddIn oPos = oAddIn.QueryInterface<IPOS2AddIn>(1);
                if (oPos != null)
                {
                    Console.WriteLine("Execute: " + oPos.Execute(1, "sale"));
                    Console.WriteLine("GetData: " + oPos.GetData(1));
                    Console.WriteLine("GetText: " + oPos.GetText("total"));
                }
                IManagerAddIn oManager = oAddIn.QueryInterface<IManagerAddIn>(2);
                if (oManager != null)
                    oManager.Open();
            }
            finally
            {
                AddInFactory.Unload();
            }
            return 0;
        }
    }
}
