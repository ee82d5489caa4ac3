using System;
using System.IO;
using System.Windows.Forms;

namespace ZalbeRia.Candle.SystemModel
{
    /// <summary>
    /// Small helpers shared by the designer and the repository.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Deletes a folder and everything in it, read-only files included.
        /// </summary>
        public static void RemoveDirectory(string path)
        {
            if (!Directory.Exists(path))
                return;
            foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
                File.SetAttributes(file, FileAttributes.Normal);
            Directory.Delete(path, true);
        }

        /// <summary>
        /// Compares two names, case ignored.
        /// </summary>
        public static bool StringCompareEquals(string s1, string s2)
        {
            return string.Compare(s1, s2, StringComparison.OrdinalIgnoreCase) == 0;
        }

        /// <summary>
        /// Tells whether a modifier key (Alt, Shift, Control) is held down.
        /// </summary>
        public static bool IsKeyPressed(Keys key)
        {
            return (Control.ModifierKeys & key) == key;
        }
    }
}
