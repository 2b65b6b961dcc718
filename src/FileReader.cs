/*
 * Wraps one file path for whole-text reads and writes and for parsing the file as a JSON array,
 * and computes any file's SHA-256 as lowercase hex, which Web uses to check downloads.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Security.Cryptography;

namespace Dallaza
{
    public class FileReader
    {
        private string filename;

        public FileReader(string filename)
        {
            this.filename = filename;
        }

        public static FileReader Begin(string filename)
        {
            return new FileReader(filename);
        }

        /// <summary>
        /// Reads the whole file again on each call, so readJArray always parses what is on disk at
        /// that moment.
        /// </summary>
        public override string ToString()
        {
            using (StreamReader streamReader = new StreamReader(filename))
                return streamReader.ReadToEnd();
        }

        public void Write(string data)
        {
            if (System.IO.File.Exists(filename))
                System.IO.File.Delete(filename);

            using (StreamWriter writer = new StreamWriter(filename))
            {
                writer.Write(data);
            }
        }

        public string[] readJArray()
        {
            // String elements come back as their plain value, while nested arrays or objects come
            // back as their JSON text.
            JArray array = JArray.Parse(ToString());
            string[] result = new string[array.Count];
            for (int i = 0; i < array.Count; i++)
            {
                result[i] = array[i].ToString();
            }
            return result;
        }

        public static string getSHA256(string filePath)
        {
            using (SHA256 sha256 = SHA256.Create())
            using (FileStream fileStream = File.OpenRead(filePath))
                return BitConverter.ToString(sha256.ComputeHash(fileStream)).Replace("-", string.Empty).ToLower();
        }
    }
}
