/*
 * Fetches one URL in the background: Get passes the body text to a callback, while GetFile and
 * GetFileWithHash save it to a path and report 100 once the file is in place. Each call starts a
 * thread-pool task, creates its own HttpClient and returns this at once, so callbacks run later on
 * another thread.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace Dallaza
{
    public class Web
    {
        private string _url;

        public Web(string url)
        {
            _url = url;
        }

        public static Web Begin(string url)
        {
            return new Web(url);
        }

        public Web Get(Action<string> callback)
        {
            Task.Run(async () => {
                using HttpClient httpClient = new HttpClient();
                string result = await httpClient.GetStringAsync(_url);
                callback(result);
            });
            return this;
        }

        public Web GetFile(string path, Action<int> callback)
        {
            Task.Run(async () => {
                using var client = new HttpClient();
                using var response = await client.GetAsync(_url);

                // An existing file is kept as it is, whatever its content, and counts as done.
                if (System.IO.File.Exists(path))
                {
                    callback(100);
                    return;
                }
                // CreateNew throws if a file appears at the path between the check and this point.
                using (var fs = new System.IO.FileStream(path, System.IO.FileMode.CreateNew))
                {
                    await response.Content.CopyToAsync(fs);
                }
                callback(100);
            });
            return this;
        }


        public Web GetFileWithHash(string path, string hash, Action<int> callback)
        {
            Task.Run(async () => {
                using var client = new HttpClient();
                using var response = await client.GetAsync(_url);

                // A file already on disk whose hash matches is reused; otherwise deletion is
                // attempted, and if that fails the CreateNew below throws.
                if (System.IO.File.Exists(path))
                {
                    if (FileReader.getSHA256(path).Equals(hash))
                    {
                        callback(100);
                        return;
                    }
                    try {
                        System.IO.File.Delete(path);
                    } catch { }

                }
                using (var fs = new System.IO.FileStream(path, System.IO.FileMode.CreateNew))
                {
                    await response.Content.CopyToAsync(fs);
                }
                // The expected hash must be lowercase hex to match; on a mismatch the new file is
                // removed and the callback is not called.
                if (!FileReader.getSHA256(path).Equals(hash))
                {
                    System.IO.File.Delete(path);
                    throw new System.IO.InvalidDataException("Downloaded file does not match the expected SHA-256 hash.");
                }
                callback(100);
            });
            return this;
        }


    }
}
