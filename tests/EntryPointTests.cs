/*
 * xUnit tests that start the plugin against a TestHost, whose Lines collect the host log's output
 * as strings. They check the start and stop messages, how Serilog levels arrive in the host log,
 * which levels become Sentry events, and that a failed startup is logged while stopping still ends
 * the log.
 */
using System;
using System.Linq;
using Sentry;
using Serilog;
using Xunit;

namespace Plugin.Tests
{
    public class EntryPointTests
    {
        [Fact]
        public void StartLogsTheIntegrationAndStopEndsTheHostLog()
        {
            var host = new TestHost();
            var plugin = new EntryPoint();

            Assert.Contains(host.Lines, line => line.StartsWith("INFO ") && line.Contains("Till 1") && line.Contains(Consts.ReleaseVersion));

            plugin.Dispose();
            var stop = host.Lines.FindIndex(line => line == "INFO SailPlayPlugin stopped.");
            // The integration's stop line must be present but not last, because the final line is
            // checked next. For example, with five lines the index must fall between 0 and 3.
            Assert.InRange(stop, 0, host.Lines.Count - 2);
            Assert.Equal("INFO Plugin stopped.", host.Lines.Last());
        }

        [Fact]
        public void LogEventsReachTheHostLogByLevel()
        {
            var host = new TestHost();
            using (new EntryPoint())
            {
                // Clearing drops the startup lines, so Take(7) compares only the seven events
                // logged below.
                host.Lines.Clear();
                Log.Error(new InvalidOperationException(), "failed");
                Log.Error("error");
                Log.Information("info");
                Log.Warning("warning");
                Log.Warning(new InvalidOperationException("bad input"), "warned");
                Log.Fatal(new InvalidOperationException(), "crashed");
                Log.Fatal("fatal");
            }

            // Fatal events arrive as ERROR. An error or fatal event's exception shows as its type
            // name after a bar, while the warning's exception follows on a new line with its
            // message.
            Assert.Equal(
                new[]
                {
                    "ERROR failed | InvalidOperationException", "ERROR error", "INFO info", "WARN warning",
                    "WARN warned" + Environment.NewLine + "System.InvalidOperationException: bad input",
                    "ERROR crashed | InvalidOperationException", "ERROR fatal"
                },
                host.Lines.Take(7));
        }

        [Fact]
        public void OnlyWarningsAndAboveBecomeSentryEvents()
        {
            // The TestHost is created only for its constructor's effect, since the result is
            // discarded.
            new TestHost();
            using (new EntryPoint())
            {
                // LastEventId changes only when an event is captured. Information leaving it
                // unchanged while Warning changes it puts the event threshold at Warning.
                var before = SentrySdk.LastEventId;
                Log.Information("info");
                Assert.Equal(before, SentrySdk.LastEventId);

                Log.Warning("warning");
                Assert.NotEqual(before, SentrySdk.LastEventId);
            }
        }

        [Fact]
        public void StartupFailureIsLoggedAndStopStillEndsTheHostLog()
        {
            // Without a restaurant, startup throws a NullReferenceException, which the log shows
            // as an ERROR line. Dispose must still write the final stop line.
            var host = new TestHost(hasRestaurant: false);
            var plugin = new EntryPoint();

            Assert.Contains(host.Lines, line => line.StartsWith("ERROR ") && line.EndsWith("| NullReferenceException"));

            plugin.Dispose();
            Assert.Equal("INFO Plugin stopped.", host.Lines.Last());
        }
    }
}
