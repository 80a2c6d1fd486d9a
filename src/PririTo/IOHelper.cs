using System.IO;
using System.Security.Cryptography;
using System.Text;
using LitJson;

namespace PririTo
{
    /// <summary>
    /// Save files: the object as JSON text (LitJson).
    /// </summary>
    public static class IOHelper
    {
        public static void SetData<T>(string path, T data)
        {
            File.WriteAllText(path, JsonMapper.ToJson(data));
        }

        public static T GetData<T>(string path)
        {
            return JsonMapper.ToObject<T>(File.ReadAllText(path));
        }

        public static bool IsFileExists(string path)
        {
            return File.Exists(path);
        }

        /// <summary>
        /// The file's MD5 as 32 lower-case hex digits, as in the update list.
        /// </summary>
        public static string md5file(string path)
        {
            using (FileStream fs = File.OpenRead(path))
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(fs);
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hash.Length; i++)
                {
                    sb.Append(hash[i].ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
