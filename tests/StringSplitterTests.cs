/*
 * Checks that StringSplitter drops empty pieces before, between and after separators, and that
 * each named split uses its own separator.
 */
using Xunit;

namespace Dallaza.Tests
{
    public class StringSplitterTests
    {
        [Fact]
        public void SplitDropsEmptyPieces()
        {
            Assert.Equal(new[] { "a", "b" }, StringSplitter.Split(",a,,b;", new[] { ',', ';' }));
            Assert.Empty(StringSplitter.Split(",;", new[] { ',', ';' }));
        }

        [Fact]
        public void NamedSplitsUseTheirSeparator()
        {
            Assert.Equal(new[] { "a", "b,c" }, StringSplitter.SplitSpace(" a  b,c"));
            // Split without separators is expected to split on spaces like SplitSpace, keeping the
            // comma in "b,c".
            Assert.Equal(new[] { "a", "b,c" }, StringSplitter.Split(" a  b,c"));
            Assert.Equal(new[] { "a b", "c;d" }, StringSplitter.SplitComma("a b,,c;d"));
            Assert.Equal(new[] { "a,b", "c d" }, StringSplitter.SplitDotComma("a,b;;c d"));
        }
    }
}
