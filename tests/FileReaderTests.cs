/*
 * Tests FileReader on real temporary files: replacing contents, reading a missing file, turning a
 * JSON array into strings, and hashing.
 */
using System.IO;
using Xunit;

namespace Dallaza.Tests
{
    public class FileReaderTests
    {
        [Fact]
        public void WriteReplacesContentsAndToStringReadsThem()
        {
            string path = Path.GetTempFileName();
            // The longer text is written first so that a partial overwrite by the shorter Write
            // would show up as "new and longer".
            FileReader.Begin(path).Write("old and longer");
            FileReader.Begin(path).Write("new");
            Assert.Equal("new", FileReader.Begin(path).ToString());
        }

        [Fact]
        public void ToStringOfMissingFileThrows()
        {
            // Unlike GetTempFileName, a random name under the temp folder points at a file that
            // does not exist.
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Assert.Throws<FileNotFoundException>(() => FileReader.Begin(path).ToString());
        }

        [Fact]
        public void ReadJArrayGivesStringsWithoutQuotesAndObjectsAsJson()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "[\"a\", {\"k\": 1}]");
            string[] items = FileReader.Begin(path).readJArray();
            // String items are expected without quotes, and the object as indented JSON with
            // two-space indent and Environment.NewLine breaks.
            Assert.Equal(new[] { "a", "{" + System.Environment.NewLine + "  \"k\": 1" + System.Environment.NewLine + "}" }, items);
        }

        [Fact]
        public void GetSHA256GivesLowercaseHex()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "abc");
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", FileReader.getSHA256(path));
        }
    }
}
