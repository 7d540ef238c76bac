using System;
using System.IO;

namespace Stoercode.Droid
{
    /// <summary>
    /// The app's activity; holds the path of the voice recording.
    /// </summary>
    public class MainActivity
    {
        public static string GetFileName()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "voicememo.3gp");
        }
    }
}
