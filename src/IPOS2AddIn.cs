namespace MELDADEX.RMS.AddIn
{
    /// <summary>
    /// service only for POSHOST 2
    /// </summary>
    public interface IPOS2AddIn
    {
        /// <summary>
        /// get text by key
        /// </summary>
        /// <param name="key">token</param>
        /// <returns>text mapped or null</returns>
        string GetText(string key);
        /// <summary>
        /// return data by mask or null
        /// </summary>
        /// <param name="command">filter</param>
        /// <returns>data filtered</returns>
        string GetData(int command);
        /// <summary>
        /// Execute XAction
        /// </summary>
        /// <param name="command">command</param>
        /// <param name="param">param</param>
        /// <returns>string</returns>
        string Execute(int command, string param);
    }
}
