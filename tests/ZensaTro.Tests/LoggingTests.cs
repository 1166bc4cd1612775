/*
 * Tests for the logging factory. Each test gets its own registry key under HKLM and its own debug
 * file name in the temp folder, because xUnit makes a new instance per test, and Dispose removes
 * both afterwards. CreateLog stores the optional debug value before it asks LogFactory for the
 * log, so the value is already in place when the log is made. The tests cover the lines in the
 * debug file, silence without the value, a broken event store, parsing of event XML, frame context
 * and the fallback of message cultures.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using ZensaTro.Common.Logging;
using ZensaTro.Common.Logging.Util;
using Xunit;

namespace ZensaTro.Tests
{
    public class LoggingTests : IDisposable
    {
        /// <summary>
        /// One event, id 7 at level Information, with an en-US message that takes one format
        /// argument; the first test looks it up in lower case.
        /// </summary>
        private const string Events = "<events><event name=\"STEP_SENT\" id=\"7\" source=\"Tests\" level=\"Information\">" +
                                      "<message language=\"en-US\">Sent step {0}</message></event></events>";

        /// <summary>
        /// The Guid suffix keeps each test's key apart, so no test sees another test's debug value.
        /// </summary>
        private readonly string registryKey = @"SOFTWARE\ZensaTro\Tests\" + Guid.NewGuid();
        /// <summary>
        /// Only the name goes to the factory; DebugPath is where the tests expect the file, in the
        /// temp folder.
        /// </summary>
        private readonly string debugFile = Guid.NewGuid() + ".log";

        private string DebugPath => Path.Combine(Path.GetTempPath(), debugFile);

        /// <summary>
        /// Makes the log as the uploader does, with the registry key under HKLM holding the given
        /// debug value, or none.
        /// </summary>
        private ILog CreateLog(string debug, bool eventLoggingEnabled = false)
        {
            // Naming the 64-bit view keeps the key in one place whether this process runs as
            // 32-bit or 64-bit. CreateSubKey also opens a key that exists, and with a null debug
            // the key is made but left empty.
            using (var machine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            using (var key = machine.CreateSubKey(registryKey))
                if (debug != null)
                    key.SetValue("debug", debug);

            // The using blocks have closed the key before this call, so the value is written
            // first.
            return LogFactory.Instance.CreateLog(debugFile, registryKey, "Tests", Events, null, eventLoggingEnabled);
        }

        public void Dispose()
        {
            // Passing false means a key that was never made does not throw here.
            using (var machine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                machine.DeleteSubKeyTree(registryKey, false);
            // File.Delete does not throw when the file was never written, as in the test without
            // the value.
            File.Delete(DebugPath);
        }

        [Fact]
        public void WritesEventsAndDebugMessagesToTheDebugFileWhenTheRegistrySaysSo()
        {
            var log = CreateLog("1");
            // The lower-case name is expected to match STEP_SENT, and 3 fills the {0} in its
            // message.
            log.LogEvent("step_sent", 3);
            log.LogDebugMessage("plain message");
            // An unknown name is expected to write a warning line, not to throw.
            log.LogEvent("NO_SUCH_EVENT");

            var lines = new string[0];
            var watch = Stopwatch.StartNew();
            // The lines are expected to appear only after a while, so the file is read every 200
            // ms until three lines are there or 10 seconds have passed.
            while (lines.Length < 3 && watch.Elapsed < TimeSpan.FromSeconds(10))
            {
                Thread.Sleep(200);
                try
                {
                    // Before the file exists, the last result is kept; an IOException, such as the
                    // file still being written, just waits for the next round.
                    lines = File.Exists(DebugPath) ? File.ReadAllLines(DebugPath) : lines;
                }
                catch (IOException)
                {
                }
            }

            // Date, then a time whose fraction after a colon has four digits, then this process id
            // and one more number; the doubled braces escape {4} in the interpolated string.
            var start = $@"^\d{{4}}-\d\d-\d\d \d\d:\d\d:\d\d:\d{{4}} - {Process.GetCurrentProcess().Id} - \d+ - ";
            Assert.Equal(3, lines.Length);
            // The event's id 7 and level come first, and its message is formatted with 3; the
            // number before it may be negative.
            Assert.Matches(start + @"7 - Information - .* - -?\d+ - Sent step 3$", lines[0]);
            // A plain debug message is expected with id 0 and level Debug.
            Assert.Matches(start + @"0 - Debug - .* - -?\d+ - plain message$", lines[1]);
            // The unknown name is expected as a Warning with id 9998 and a not-found text.
            Assert.Matches(start + @"9998 - Warning - .* - Event with id/name NO_SUCH_EVENT not found!$", lines[2]);
        }

        [Fact]
        public void WritesNothingWithoutTheRegistryValue()
        {
            var log = CreateLog(null);
            log.LogEvent("STEP_SENT", 3);
            log.LogDebugMessage("plain message");
            // Nothing appears to poll for, so a fixed wait gives any delayed writing time to show
            // before absence is checked.
            Thread.Sleep(2500);

            Assert.False(File.Exists(DebugPath));
        }

        [Fact]
        public void StartsAndLogsWhenNoEventSourceCanBeMade()
        {
            // Mono keeps its event log in files under this folder; below a plain file none is made.
            var file = Path.GetTempFileName();
            // The folder lies below a plain file, so it cannot be made.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(file, "events"));
            try
            {
                // Event logging is on, so the log tries to use an event source; there is no
                // assertion, and the test passes if nothing throws.
                CreateLog(null, true).LogEvent("STEP_SENT", 3);
            }
            finally
            {
                // Setting null removes the variable so that later tests in this process do not
                // inherit it.
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
                File.Delete(file);
            }
        }

        [Fact]
        public void EventSourceReadsNoBrokenXmlAndFindsTheFirstNameInAnyCase()
        {
            // Cut-off XML is expected to give null rather than an exception.
            Assert.Null(EventSource.FromXml("<events><event"));

            var source = EventSource.FromXml("<events><event name=\"SENT\" id=\"1\"/><event name=\"sent\" id=\"2\"/></events>");
            // The two names differ only in case; the lookup is expected to ignore case and return
            // the first one, id 1.
            Assert.Equal(1, source.ByName("Sent").Id);
        }

        [Fact]
        public void ContextInformationOfAFrameWithoutSymbolsHasNoFileName()
        {
            // With the test excluded, the first frame is the runtime's, which has no symbol file.
            var context = new ContextInformation(new List<Type> {GetType()});

            Assert.Null(context.FileName);
            Assert.Null(context.ShortFileName);
        }

        [Fact]
        public void EventMessageFallsBackFromTheCultureToItsLanguageThenItsRegion()
        {
            // No message matches a test culture exactly except en-US, so each remaining case must
            // fall back.
            var ev = new Event
            {
                Messages = new List<Message>
                {
                    new Message {Language = "en-GB", Value = "gb"},
                    new Message {Language = "en-US", Value = "us"},
                    new Message {Language = "de-DE", Value = "de"},
                    new Message {Language = "fr-CH", Value = "ch"},
                }
            };

            // An exact match wins over en-GB, which has the same language.
            Assert.Equal("us", ev.Message(new CultureInfo("en-US")));
            // There is no de-AT, so the language de finds de-DE.
            Assert.Equal("de", ev.Message(new CultureInfo("de-AT")));
            // There is no Italian message, so the region CH finds fr-CH.
            Assert.Equal("ch", ev.Message(new CultureInfo("it-CH")));
        }
    }
}
