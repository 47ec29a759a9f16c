namespace MELDADEX.RMS.AddIn
{
    /// <summary>
    /// interface IManager AddIn RMS used by add in
    /// </summary>
    public interface IManagerAddIn
    {
        /// <summary>
        /// open main window manager
        /// </summary>
        void Open();
        /// <summary>
        /// initialize test environment
        /// </summary>
        void TestHooks();
    }
}
