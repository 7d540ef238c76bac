using Stoercode.API;
using System;
using System.IO;

namespace Stoercode.Droid
{
    /// <summary>
    /// Resolves file names to the app's private data folder.
    /// </summary>
    public class FileHelper : IFileHelper
    {
        public string GetLocalFilePath(string filename)
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), filename);
        }
    }
}
