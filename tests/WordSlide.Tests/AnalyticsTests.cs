/*
 * Checks that an analytics event leaves the game as an HTTP POST to the collector named by an
 * environment setting, and that another event's send task finishes without faulting. Both tests
 * raise events through fixture.Run, so they run on the game's own thread. The first test stands up
 * a local HttpListener on a free loopback port and inspects the single request it receives.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using WordSlide.Analytics;
using Xunit;

namespace WordSlide.Tests
{
    [Collection("game")]
    public class AnalyticsTests
    {
        readonly GameFixture fixture;

        public AnalyticsTests(GameFixture fixture) { this.fixture = fixture; }

        [Fact]
        public void EventReachesTheCollectorTheSettingPointsAt()
        {
            // Binding to port 0 makes the system pick a free loopback port; the probe is stopped
            // straight away so that the HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            // The setting is set before the event is raised and cleared in finally, so later tests
            // in the shared game do not post here.
            Environment.SetEnvironmentVariable(AnalyticsController.COLLECT_SETTING, $"http://127.0.0.1:{port}");
            try
            {
                // Waiting starts before the event is raised, and the 10 second limit fails the
                // test instead of hanging it.
                var received = listener.GetContextAsync();
                fixture.Run(() => { AnalyticsController.AttemptedPurchase(25); });
                Assert.True(received.Wait(TimeSpan.FromSeconds(10)));
                HttpListenerContext context = received.Result;
                // The body is read in full before Close, because Close ends the exchange.
                JObject body = JObject.Parse(new StreamReader(context.Request.InputStream).ReadToEnd());
                context.Response.Close();

                Assert.Equal("POST", context.Request.HttpMethod);
                // The path is unescaped first, so a key with characters that get percent-encoded
                // in the URL still compares equal.
                Assert.Equal("/" + Credentials.ENV_KEY, Uri.UnescapeDataString(context.Request.Url.AbsolutePath));
                Assert.Equal("attempted_purchase", (string)body["event"]);
                Assert.Equal(fixture.Game.Player.Uuid, (string)body["user_id"]);
                Assert.Equal(25, (int)body["parameters"]["amount"]);
            }
            finally
            {
                Environment.SetEnvironmentVariable(AnalyticsController.COLLECT_SETTING, null);
            }
        }

        [Fact]
        public void PlaceholderUrlIsDroppedWithoutAnException()
        {
            var sent = fixture.Run(() => AnalyticsController.OpenedStore());
            Assert.True(sent.Wait(TimeSpan.FromSeconds(10)));
            // A faulted task would make Wait throw, so passing means the send ended without error
            // within 10 seconds.
            Assert.False(sent.IsFaulted);
        }
    }
}
