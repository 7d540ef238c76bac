namespace Stoercode.API
{
    /// <summary>
    /// IFileHelper
    /// </summary>
    public interface IFileHelper
    {
        /// <summary>
        /// Gets the local file path.
        /// </summary>
        string GetLocalFilePath(string filename);
    }
}
