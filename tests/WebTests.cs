/*
 * Runs Web's asynchronous calls against a LocalServer and awaits their callbacks through
 * TaskCompletionSource, with a ten-second limit so a callback that never fires fails the test
 * instead of hanging it.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace Dallaza.Tests
{
    public class WebTests
    {
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        [Fact]
        public async Task GetHandsOnBody()
        {
            using (LocalServer server = new LocalServer(200, "hello"))
            {
                TaskCompletionSource<string> result = new TaskCompletionSource<string>();
                // SetResult passes the body from the callback, which may run on another thread, to
                // the awaiting test.
                Web.Begin(server.Url).Get(body => result.SetResult(body));
                Assert.Equal("hello", await result.Task.WaitAsync(Timeout));
            }
        }

        [Fact]
        public async Task GetFileWritesBodyButLeavesExistingFile()
        {
            using (LocalServer server = new LocalServer(200, "hello"))
            {
                string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                TaskCompletionSource<int> result = new TaskCompletionSource<int>();
                Web.Begin(server.Url).GetFile(path, progress => result.SetResult(progress));
                Assert.Equal(100, await result.Task.WaitAsync(Timeout));
                Assert.Equal("hello", File.ReadAllText(path));

                // The second download targets a file that already exists and is expected to report
                // 100 yet keep "old".
                File.WriteAllText(path, "old");
                // A fresh TaskCompletionSource is needed because the first is already completed
                // and a second SetResult on it would throw.
                result = new TaskCompletionSource<int>();
                Web.Begin(server.Url).GetFile(path, progress => result.SetResult(progress));
                Assert.Equal(100, await result.Task.WaitAsync(Timeout));
                Assert.Equal("old", File.ReadAllText(path));
            }
        }

        [Fact]
        public async Task GetFileWithHashWritesFileWithMatchingHash()
        {
            using (LocalServer server = new LocalServer(200, "abc"))
            {
                string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                TaskCompletionSource<int> result = new TaskCompletionSource<int>();
                // The expected digest is the one FileReaderTests expects for "abc", so the
                // download matches and the file is kept.
                Web.Begin(server.Url).GetFileWithHash(path, "ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", progress => result.SetResult(progress));
                Assert.Equal(100, await result.Task.WaitAsync(Timeout));
                Assert.Equal("abc", File.ReadAllText(path));
            }
        }

        [Fact]
        public async Task GetFileWithHashDeletesMismatchingFileAndSkipsCallback()
        {
            using (LocalServer server = new LocalServer(200, "abc"))
            {
                // GetTempFileName creates the file, so its disappearance shows that the
                // mismatching download was deleted.
                string path = Path.GetTempFileName();
                bool called = false;
                Web.Begin(server.Url).GetFileWithHash(path, "00", progress => called = true);
                DateTime end = DateTime.Now + Timeout;
                // Polls every 20 ms until the file is gone or the limit passes.
                while (File.Exists(path) && DateTime.Now < end)
                    await Task.Delay(20);
                // The extra half second gives a late callback time to run, so that called staying
                // false means it was skipped.
                await Task.Delay(500);
                Assert.False(File.Exists(path));
                Assert.False(called);
            }
        }
    }
}
