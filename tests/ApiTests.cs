/*
 * Tests the HTTP helper against a local TestServer. On success each verb returns the response
 * body, while an error status or an unreachable port gives null. The server keeps only the last
 * request's method, content type and body, so each assertion on them follows the matching call
 * directly.
 */
using System.Threading.Tasks;
using Helper_Lib_RALMEDEX;
using Xunit;

namespace Tests
{
    public class ApiTests
    {
        [Fact]
        public async Task EachMethodReachesTheServerAndReturnsTheBody()
        {
            using (var server = new TestServer())
            {
                // Echoing the method in the answer proves each call used the verb its name says.
                server.Handle = request => (200, "answer to " + request.HttpMethod);
                var api = new API();
                Assert.Equal("answer to GET", await api.GetRequest(server.Url));

                Assert.Equal("answer to POST", await api.PostRequest(server.Url, new { client_version = "1.2.3" }));
                // The anonymous object is expected as compact JSON with its property names
                // unchanged.
                Assert.Equal("{\"client_version\":\"1.2.3\"}", server.Body);
                Assert.StartsWith("application/json", server.ContentType);

                Assert.Equal("answer to PUT", await api.PutRequest(server.Url, new { id = 7 }));
                Assert.Equal("{\"id\":7}", server.Body);
                Assert.StartsWith("application/json", server.ContentType);

                Assert.Equal("answer to DELETE", await api.DeleteRequest(server.Url));
                Assert.Equal("DELETE", server.Method);
            }
        }

        [Fact]
        public async Task AFailedStatusGivesNull()
        {
            using (var server = new TestServer())
            {
                server.Handle = request => (500, "broken");
                Assert.Null(await new API().GetRequest(server.Url));
            }
        }

        [Fact]
        public async Task AClosedPortGivesNullAndLogsTheError()
        {
            // Only log text written after this point is searched, so an entry from an earlier
            // failure cannot satisfy the assertion.
            int logged = LogFile.Read("OneFileLogger").Length;
            // FreePort hands back a port that was just released, so nothing listens there and the
            // connection fails.
            Assert.Null(await new API().PostRequest("http://127.0.0.1:" + TestServer.FreePort() + "/", new { }));
            Assert.Contains("POST Request Error: ", LogFile.Read("OneFileLogger").Substring(logged));
        }
    }
}
