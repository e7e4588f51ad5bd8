/*
 * Deletes a file only if it exists and swallows any error, so callers can invoke it repeatedly
 * without their own checks.
 */
using System.IO;

namespace ZusiZugvorbereiter.Helper
{
    class FileHelper
    {
        public static void SafeDelete(string filename)
        {
            if (File.Exists(filename))
            {
                try
                {
                    File.Delete(filename);
                }
                catch { }
            }
        }
    }
}
