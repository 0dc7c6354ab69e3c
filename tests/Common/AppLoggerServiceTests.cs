/*
 * Checks that AppLoggerService, once given an NLogAppLogger, passes each level and an exception's
 * message to NLog under the logger name General. It also checks that before any Initialise call
 * its DefaultService is a DummyAppLogger that takes calls without failing. Both tests touch static
 * logger and NLog configuration, which is why the class joins the shared collection.
 */
using System;
using System.Linq;
using Lorsalix.App.Common.Loggers;
using NLog;
using NLog.Config;
using NLog.Targets;
using Xunit;

namespace Lorsalix.App.Tests.Common
{
    [Collection("Static state")]
    public class AppLoggerServiceTests
    {
        [Fact]
        public void EachLevelReachesTheGeneralLogger()
        {
            // The layout joins logger, level, message and exception with bars, so the last call is
            // expected to yield "General|Error|x|boom", the form the checked suffixes below are
            // matched against.
            var target = new MemoryTarget { Layout = "${logger}|${level}|${message}|${exception}" };
            var nlog = new LoggingConfiguration();
            // The rule matches only loggers named General, so the target collects nothing that
            // other loggers write.
            nlog.AddRule(LogLevel.Trace, LogLevel.Fatal, target, "General");
            LogManager.Configuration = nlog;
            try
            {
                AppLoggerService.Initialise(new NLogAppLogger());
                var log = AppLoggerService.DefaultService;
                log.Trace("t");
                log.Debug("d");
                log.Info("i");
                log.Warn("w");
                log.Error("e");
                log.Error("x", new InvalidOperationException("boom"));

                var logs = target.Logs.ToArray(); // other tests may log meanwhile
                // Each expected line is looked up on its own rather than matched as an exact
                // sequence.
                foreach (var line in new[] { "Trace|t|", "Debug|d|", "Info|i|", "Warn|w|", "Error|e|", "Error|x|boom" })
                    Assert.Contains("General|" + line, logs);
            }
            finally
            {
                // Both are reset in finally, so a failed assertion still leaves no initialised
                // logger or memory target behind for the other tests in the collection.
                AppLoggerService.Initialise(null);
                LogManager.Configuration = null;
            }
        }

        [Fact]
        public void DummyLoggerTakesCallsBeforeInitialise()
        {
            var log = AppLoggerService.DefaultService;
            Assert.IsType<DummyAppLogger>(log);
            log.Info("i");
            log.Error("x", new Exception());
        }
    }
}
