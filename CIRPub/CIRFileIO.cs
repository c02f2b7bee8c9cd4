using System.IO;
using System.Text;

namespace CIRPub
{
    /// <summary>
    /// Copies a folder with everything in it.
    /// </summary>
    public static class CIRCopyDirectory
    {
        /// <summary>
        /// Copies every file and sub-folder of src into dst (created when missing), overwriting
        /// files of the same name.
        /// </summary>
        public static void CopyDirectory(string src, string dst)
        {
            string[] files = Directory.GetFiles(src);
            string[] dirs = Directory.GetDirectories(src);
            Directory.CreateDirectory(dst);
            foreach (string file in files)
            {
                File.Copy(file, Path.Combine(dst, Path.GetFileName(file)), true);
            }
            foreach (string dir in dirs)
            {
                CopyDirectory(dir, Path.Combine(dst, Path.GetFileName(dir)));
            }
        }
    }

    /// <summary>
    /// Reads text files.
    /// </summary>
    public static class CIRFileIO
    {
        /// <summary>
        /// The whole text of the file, read as the program's other files are (the machine's ANSI
        /// code page unless the file starts with a byte order mark).
        /// </summary>
        public static string ReadFile(string path)
        {
            using (StreamReader reader = new StreamReader(path, Encoding.Default, true))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
