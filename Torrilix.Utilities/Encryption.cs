using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Torrilix.Utilities
{
    /// <summary>
    /// Hashes as the ProcessFlow server stores them in File.Hash.
    /// </summary>
    public static class Encryption
    {
        /// <summary>
        /// MD5 of the file's bytes as 32 lower-case hex digits (e.g. "900150983cd24fb0d6963f7d28e17f72"
        /// for "abc"), the text form File.Hash is compared with.
        /// </summary>
        public static string GetFileMD5(string path)
        {
            using (FileStream stream = System.IO.File.OpenRead(path))
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(stream);
                StringBuilder text = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    text.Append(b.ToString("x2"));
                }
                return text.ToString();
            }
        }
    }
}
