namespace MELDADEX.RMS.AddIn
{
    /// <summary>
    /// interface is used by host
    /// </summary>
    public interface IRmsAddIn
    {
        /// <summary>
        /// prepare add-in to be used
        /// </summary>
        /// <param name="connection">connection string to database</param>
        /// <param name="host">POS host info</param>
        /// <returns>true if has been build</returns>
        bool Build(string connection, string host);
        /// <summary>
        /// login by token
        /// </summary>
        /// <param name="token">identifier</param>
        void LogIn(string token);
        /// <summary>
        /// dispose rms addin returning to a consistent state
        /// </summary>
        void Close();
        /// <summary>
        /// return the current status of add-in
        /// </summary>
        int Status { get; }
        /// <summary>
        /// has module with number
        /// </summary>
        /// <param name="number">id module</param>
        bool Module(int number);
        /// <summary>
        /// return fault text mapped by number
        /// </summary>
        /// <param name="number">id fault</param>
        /// <returns>text fault</returns>
        string GetFault(int number);
        /// <summary>
        /// return Customer module
        /// </summary>
        /// <param name="number">module identifier</param>
        /// <typeparam name="T">class interface</typeparam>
        /// <returns>T with class interface</returns>
        T QueryInterface<T>(int number) where T : class;
    }
}
