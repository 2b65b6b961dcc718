/*
 * Runs INet.PostJSON against a LocalServer to check how pairs are form-encoded, how a reply
 * reaches the callback, and what happens on a callback exception, a non-JSON reply and an error
 * status.
 */
using System;
using System.Net;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Dallaza.Tests
{
    public class INetTests
    {
        [Fact]
        public void PostJSONSendsFormAndHandsOnReply()
        {
            using (LocalServer server = new LocalServer(200, "{\"ok\": true}"))
            {
                JObject reply = null;
                INet.PostJSON(server.Url, new[] { new[] { "a", "1" }, new[] { "b", "x&y" } }, json => reply = json);
                // The ampersand inside a value is escaped as %26 so it cannot split the pair, and
                // RequestBody is already set because the server stores it before replying.
                Assert.Equal("a=1&b=x%26y", server.RequestBody);
                Assert.True((bool)reply["ok"]);

                int calls = 0;
                // The callback's exception must reach the caller, and calls being 1 shows it was
                // run once.
                Assert.Throws<InvalidOperationException>(() => INet.PostJSON(server.Url, new[] { new[] { "a", "1" } }, json => { calls++; throw new InvalidOperationException(); }));
                Assert.Equal(1, calls);
            }
        }

        [Fact]
        public void PostJSONHandsOnEmptyObjectForReplyThatIsNotJson()
        {
            using (LocalServer server = new LocalServer(200, "not json"))
            {
                JObject reply = null;
                INet.PostJSON(server.Url, new[] { new[] { "a", "1" } }, json => reply = json);
                // A reply that cannot be parsed is expected to yield an empty object, not null.
                Assert.Empty(reply);
            }
        }

        [Fact]
        public void PostJSONThrowsOnErrorStatusAndSkipsCallback()
        {
            using (LocalServer server = new LocalServer(500, "{}"))
            {
                bool called = false;
                // A 500 reply is expected to throw before any callback.
                Assert.Throws<WebException>(() => INet.PostJSON(server.Url, new[] { new[] { "a", "1" } }, json => called = true));
                Assert.False(called);
            }
        }
    }
}
