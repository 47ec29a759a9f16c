namespace MELDADEX.RMS.AddIn
{
    /// <summary>
    /// interface IManager AddIn RMS used by add in
    /// </summary>
    public interface IManagerAddIn
    {
        /// <summary>
        /// open main winow manager
        /// </summary>
        void Open();
        /// <summary>
        /// initialiaze test environment
        /// </summary>
        void TestHooks();
    }
}
