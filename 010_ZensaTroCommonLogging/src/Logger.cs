/*
 * Sends each event, looked up by id or name in XML definitions, to three sinks: the Windows event
 * log when eventLoggingEnabled is set, a debug file, and Application Insights when a client
 * exists. The constructor reads two switches from the application's key under HKLM in the 64-bit
 * view: "TelemetryEnabled" ("0" turns telemetry off) and "debug" ("1" turns the debug file on).
 * Debug lines go into a concurrent queue, and only Flush writes them to the file. Flush runs on a
 * timer, after each event-source registration and at Dispose. Appends hold a named system mutex
 * shared by every process using the same debug file name.
 */
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights.Extensibility;
using Microsoft.Win32;
using ZensaTro.Common.Logging.Util;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security;
using System.Threading;

namespace ZensaTro.Common.Logging
{
	internal class Logger : IDisposable, ILogger
	{
		#region Enums

		/// <summary>
		/// Only BasedOnRegistry makes the constructor read the debug switch; Disabled also skips
		/// registering event-log sources.
		/// </summary>
		public enum FileDebug
		{
			Enabled, Disabled, BasedOnRegistry
		}

		#endregion

		#region Fields

		/// <summary>
		/// Defaults that LogDebugMessage and WriteToDebug use when the caller gives no event id or
		/// severity.
		/// </summary>
		private const int DebugEventId = 0;
		private const string DebugLevel = "Debug";

		/// <summary>
		/// Fallback used when the temp path returned by Path.GetTempPath does not exist.
		/// </summary>
		private const string DefaultDebugPath = @"C:\Windows\Temp";
		private const string DebugKeyName = "debug";
		private const string TelemetryEnabledKeyName = "TelemetryEnabled";

		private readonly EventSource eventSource;
		private readonly string eventLogName;

		private readonly string debugFolder;
		private readonly string debugFileName;
		private readonly Mutex debugMutex;

		private readonly bool eventLoggingEnabled;

		#endregion

		#region Properties

		/// <summary>
		/// Cancelled by Dispose: this stops the periodic Flush and keeps the final Flush from
		/// reporting FLUSH_ERROR.
		/// </summary>
		private CancellationTokenSource CancellationTokens { get; } = new CancellationTokenSource();

		#endregion

		#region Constructors

		public Logger(string debugFile, string applicationRegisteryKey, string eventLogName, string eventXml, int flushPeriod = 1000, FileDebug enableFileDebug = FileDebug.BasedOnRegistry, string applicationInsightsKey = null, bool eventLoggingEnabled = false)
		{
			this.eventLogName = eventLogName;

			// The built-in definitions from the resources are appended after the caller's XML, so
			// internal names such as DEBUG_ENABLED and FLUSH_ERROR can be found by ByName.
			eventSource = EventSource.FromXml(eventXml);
			eventSource.AddEvents(ZensaTro.Common.Logging.Properties.Resources.LogEvents);

			// A missing registry value counts as enabled; only the string "0" disables telemetry.
			TelemetryEnabled = GetTelemetryEnabled(applicationRegisteryKey);

			this.eventLoggingEnabled = eventLoggingEnabled;

			// The client is created only when telemetry is enabled and a key is given; otherwise
			// it stays null and every telemetry path returns without sending.
			if (TelemetryEnabled && applicationInsightsKey != null)
			{
				try
				{
					ApplicationInsightsClient = new TelemetryClient(new TelemetryConfiguration(applicationInsightsKey));
					ApplicationInsightsClient.Context.Device.OperatingSystem = Environment.OSVersion.ToString();
					// Becomes an empty string when the process has no managed entry assembly.
					ApplicationInsightsClient.Context.Component.Version = Assembly.GetEntryAssembly()?.GetName().Version
						.ToString() ?? string.Empty;
				}
				catch (Exception ex)
				{
					LogEvent("APPLICATION_INSIGHTS_INIT_ERROR", ex, true);
				}
			}
			else
			{
				ApplicationInsightsClient = null;
			}

			debugFileName = debugFile;
			// The mutex name depends only on the file name, so loggers in different processes that
			// write the same file serialize their appends.
			debugMutex = new Mutex(false, "thebackbone.logging." + debugFile);

			// GetTempPath ends with a separator, which is trimmed here because DebugFilePath adds
			// one back: "C:\Temp\" becomes "C:\Temp", and then "C:\Temp\app.log".
			debugFolder = Directory.Exists(Path.GetTempPath()) ? Path.GetTempPath() : DefaultDebugPath;

			if (DebugFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
				debugFolder = DebugFolder.Substring(0, DebugFolder.Length - 1);

			// Disabled stops here, so no event sources are registered and DebugQueue stays null.
			if (enableFileDebug == FileDebug.Disabled)
				return;

			// Runs before DebugEnabled can be set, so the debug-file copies of the messages logged
			// while registering sources are dropped.
			if (this.eventLoggingEnabled)
				CreateEventLogs();

			if (enableFileDebug == FileDebug.BasedOnRegistry)
				try
				{
					using (RegistryKey currentUser = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
					{
						using (RegistryKey regkey = currentUser.OpenSubKey(applicationRegisteryKey))
						{
							// Only the exact string "1" enables the debug file; a missing key or
							// value leaves it off.
							if (regkey?.GetValue(DebugKeyName)?.ToString() == "1")
							{
								DebugEnabled = true;
								// The queue exists only when DebugEnabled is true; Flush and
								// WriteToDebug check DebugEnabled first, so they never reach a
								// null queue.
								DebugQueue = new ConcurrentQueue<string>();

								if (this.eventLoggingEnabled)
									WriteToEventLog(eventSource.ByName("DEBUG_ENABLED"), null, DebugFilePath);

								// Flush repeats every flushPeriod until Dispose cancels the token.
								PeriodicTask.Run(Flush, flushPeriod, CancellationTokens.Token);
							}
						}
					}
				}
				catch (SecurityException ex)
				{
					// A registry failure leaves DebugEnabled false; the event still goes to the
					// event log and telemetry.
					LogEvent(eventSource.ByName("REGISTRY_PERMISSION_DENIED"), ex, true, applicationRegisteryKey);
				}
				catch (Exception ex)
				{
					LogEvent(eventSource.ByName("REGISTRY_EXCEPTION"), ex, true, applicationRegisteryKey);
				}
		}

		#endregion

		#region Properties

		public string EventLogName
		{
			get { return eventLogName.Copy(); }
		}

		public bool DebugEnabled { get; }

		public string DebugFolder
		{
			get { return debugFolder.Copy(); }
		}

		public string DebugFileName
		{
			get { return debugFileName.Copy(); }
		}

		/// <summary>
		/// Path.Combine restores the separator that the constructor trimmed from the folder.
		/// </summary>
		public string DebugFilePath
		{
			get { return Path.Combine(DebugFolder, DebugFileName); }
		}

		public Mutex DebugMutex
		{
			get { return debugMutex.Copy(); }
		}

		public TelemetryClient ApplicationInsightsClient { get; set; }

		public bool TelemetryEnabled { get; }

		private ConcurrentQueue<string> DebugQueue { get; }

		#endregion

		#region Static methods

		/// <summary>
		/// Static so that EventSource can report XML failures without a Logger. Example: for an
		/// exception with one inner exception, the entry holds the formatted text, a blank line,
		/// "Type - Message", the stack trace, and then the inner pair indented by three spaces.
		/// </summary>
		public static void WriteToEventLog(Event ev, Exception exception = null, params object[] msgArgs)
		{
			// string.Format runs only when arguments are given, so braces in a message with no
			// arguments are written as they stand.
			string message = msgArgs.Length > 0 ? string.Format(ev.LocalMessage, msgArgs) : ev.LocalMessage;

			if (exception != null)
			{
				message += Environment.NewLine + Environment.NewLine;

				message += exception.GetType().Name + " - " + exception.Message;

				message += Environment.NewLine + exception.StackTrace;

				for (Exception inner = exception.InnerException; inner != null; inner = inner.InnerException)
				{
					message += Environment.NewLine + "   " + inner.GetType().Name + " - " + inner.Message;
					message += Environment.NewLine + "   " + inner.StackTrace;
				}
			}

			// WriteEntry throws if the source is not registered and the process cannot create it;
			// the entry is then left out, as several callers write here from their catch handlers.
			try
			{
				EventLog.WriteEntry(ev.Source, message, ev.Level, ev.Id);
			}
			catch (Exception)
			{
			}
		}

		#endregion

		#region Public methods

		/// <summary>
		/// An unknown id is logged as EventNotFound (9998), with the id filling its {0}
		/// placeholder.
		/// </summary>
		public void LogEvent(int eventId, Exception exception = null, params object[] msgArgs)
		{
			Event ev = eventSource.ById(eventId);

			if (ev != null)
				LogEvent(ev, exception, false, msgArgs);
			else
				LogEvent(EventSource.EventNotFound, null, false, eventId);
		}

		/// <summary>
		/// Matching is case-insensitive; an unknown name is logged as EventNotFound, with the name
		/// as its argument.
		/// </summary>
		public void LogEvent(string eventName, Exception exception = null, params object[] msgArgs)
		{
			Event ev = eventSource.ByName(eventName);

			if (ev != null)
				LogEvent(ev, exception, false, msgArgs);
			else
				LogEvent(EventSource.EventNotFound, null, false, eventName);
		}

		/// <summary>
		/// excludeLog true passes false to ContextInformation, so Logger's own frames stay in the
		/// caller lookup; the default skips them and reports the first frame outside Logger.
		/// </summary>
		public void LogDebugMessage(string message, string severity = DebugLevel, int eventId = DebugEventId, bool excludeLog = false)
		{
			WriteToDebug(message, severity, eventId, excludeLog);
		}

		public void LogTelemetry(string eventName, string message = null)
		{
			EventTelemetry telemetryEvent = BuildEventTelemetry(eventName, message);

			LogTelemetry(telemetryEvent);
		}

		/// <summary>
		/// Sent as an event named "exception" with ToString() as its message, not through
		/// TrackException.
		/// </summary>
		public void LogTelemetry(Exception exception)
		{
			LogTelemetry("exception", exception.ToString());
		}

		public void LogTelemetry(string name, LoggingProperty[] values)
		{
			EventTelemetry telemetryEvent = BuildEventTelemetry(name, values);

			LogTelemetry(telemetryEvent);
		}

		public void LogTelemetryMetric(string name, double value)
		{
			var telemetryEvent = new MetricTelemetry(name, value);

			ApplicationInsightsClient?.TrackMetric(telemetryEvent);
		}

		public void Flush()
		{
			// Returning when debug is off also keeps the code away from the null queue.
			if (!DebugEnabled || DebugQueue.Count == 0)
				return;

			StreamWriter writer = null;

			try
			{
				// Waits at most 50 ms for another writer of the same file name.
				DebugMutex.WaitOne(50 /*ms*/);
				writer = File.AppendText(Path.Combine(DebugFolder, DebugFileName));

				// Keeps dequeuing until the queue is empty, so lines enqueued during the write are
				// picked up in the same pass.
				while (DebugQueue.Count > 0)
				{
					string debugMessage;
					DebugQueue.TryDequeue(out debugMessage);

					if (debugMessage != null)
						writer.WriteLine(debugMessage);
				}

				writer.Flush();
				writer.Close();
			}
			catch (Exception ex)
			{
				// Once Dispose has cancelled, write errors are not reported, and they are reported
				// only when event logging is enabled.
				if (!CancellationTokens.IsCancellationRequested && eventLoggingEnabled)
					WriteToEventLog(eventSource.ByName("FLUSH_ERROR"), ex, DebugFilePath);
			}
			finally
			{
				if (writer != null)
					writer.Close();

				// ReleaseMutex throws when this thread does not own the mutex, for example after
				// the wait timed out; the exception is swallowed.
				try
				{
					DebugMutex.ReleaseMutex();
				}
				catch (Exception)
				{
				}
			}
		}

		#endregion

		#region Virtual methods

		#region IDisposeable

		/// <summary>
		/// Cancelling first stops the timer and silences error reporting, then one last Flush
		/// writes whatever is still queued.
		/// </summary>
		public void Dispose()
		{
			CancellationTokens.Cancel();
			Flush();

			DebugMutex?.Dispose();
		}

		#endregion

		#endregion

		#region Private methods

		/// <summary>
		/// loggedInLog is passed on as excludeLog, so context lookups made while logging internal
		/// events keep Logger's frames.
		/// </summary>
		private void LogEvent(Event ev, Exception exception = null, bool loggedInLog = false, params object[] msgArgs)
		{
			if (eventLoggingEnabled)
				WriteToEventLog(ev, exception, msgArgs);

			WriteToDebug(ev, exception, loggedInLog, msgArgs);

			// Formatted again here because the telemetry event carries the message without the
			// exception text that WriteToDebug appends.
			string message = msgArgs.Length > 0 ? string.Format(ev.LocalMessage, msgArgs) : ev.LocalMessage;

			EventTelemetry telemetryEvent = BuildEventTelemetry(ev, message);

			LogTelemetry(telemetryEvent, exception);
		}

		private EventTelemetry BuildEventTelemetry(Event ev, string message)
		{
			return new EventTelemetry(ev.Name)
			{
				Properties =
				{
					{"event_message", message},
					{"event_id", ev.Id.ToString()},
					{"event_source", ev.Source },
					{"event_level", ev.Level.ToString()},
				}
			};
		}

		private EventTelemetry BuildEventTelemetry(string eventName, string message)
		{
			var eventTelemetry = new EventTelemetry(eventName);

			if (message != null)
				eventTelemetry.Properties.Add("message", message);

			return eventTelemetry;
		}

		private EventTelemetry BuildEventTelemetry(string eventName, params LoggingProperty[] arguments)
		{
			var eventTelemetry = new EventTelemetry(eventName);

			foreach (LoggingProperty loggingProperty in arguments)
				eventTelemetry.Properties.Add(loggingProperty.Key, loggingProperty.Value);

			return eventTelemetry;
		}

		/// <summary>
		/// Flushes the client after every event, so each call sends its data right away instead of
		/// batching it.
		/// </summary>
		private void LogTelemetry(EventTelemetry telemetryEvent, Exception exception = null)
		{
			if (ApplicationInsightsClient == null)
				return;

			ApplicationInsightsClient.TrackEvent(telemetryEvent);

			if (exception != null)
				ApplicationInsightsClient.TrackException(exception);

			ApplicationInsightsClient.Flush();
		}

		#region Evemt logs after startup

		/// <summary>
		/// The "Log" source is registered first because EventNotFound and the internal failure
		/// events write under it; it is then skipped in the loop.
		/// </summary>
		private void CreateEventLogs()
		{
			string logSource = "Log";

			CreateEventLogSource(logSource);

			foreach (string source in eventSource.EventSources)
			{
				if (logSource != source)
					CreateEventLogSource(source);
			}
		}

		/// <summary>
		/// Registering a source needs rights the process may lack; every failure is logged as an
		/// event instead of being thrown.
		/// </summary>
		private void CreateEventLogSource(string source)
		{
			try
			{
				if (EventLog.SourceExists(source))
				{
					LogDebugMessage($"Event source '{source}' already exists, return");
					return;
				}

				EventLog.CreateEventSource(source, EventLogName);

				LogEvent(eventSource.ByName("EVENTSOURCE_CREATED"), null, true, source);
			}
			catch (UnauthorizedAccessException ex)
			{
				LogEvent(eventSource.ByName("EVENTSOURCE_ACCESS_DENIED"), ex, true, source);
			}
			catch (SecurityException ex)
			{
				LogEvent(eventSource.ByName("EVENTSOURCE_EXCEPTION"), ex, true, source);
			}
			catch (Exception ex)
			{
				LogEvent(eventSource.ByName("EVENTSOURCE_EXCEPTION"), ex, true, source);
			}

			// Runs after every attempt; it writes nothing while DebugEnabled is false.
			Flush();
		}

		#endregion

		#region Debug logs

		private void WriteToDebug(Event ev, Exception exception = null, bool loggedInLog = false, params object[] msgArgs)
		{
			// Only the exception message is added, as ": message"; the stack trace goes only to
			// the event log.
			string message = (msgArgs.Length > 0 ? string.Format(ev.LocalMessage, msgArgs) : ev.LocalMessage) + (exception != null ? (": " + exception.Message) : string.Empty);

			WriteToDebug(message, ev.Level.ToString(), ev.Id, loggedInLog);
		}

		private void WriteToDebug(string message, string severity = DebugLevel, int eventId = DebugEventId, bool excludeLog = false)
		{
			if (!DebugEnabled)
				return;

			var ci = new ContextInformation(null, !excludeLog);
			DateTime now = DateTime.Now;

			int processId = Process.GetCurrentProcess().Id;
			int threadId = Thread.CurrentThread.ManagedThreadId;

			// Newlines become "|NEWLINE|" so that each message stays one line in the file.
			message = message.Replace(Environment.NewLine, "|NEWLINE|");

			// Example: "2024-01-02 03:04:05:0678 - 412 - 9 - 0 - Debug - Foo - Bar - 57 - text".
			DebugQueue.Enqueue($"{now:yyyy-MM-dd HH:mm:ss:ffff} - {processId} - {threadId} - {eventId} - {severity} - {ci.ClassName} - {ci.MethodName} - {ci.LineNumber} - {message}");
		}

		#endregion

		bool GetTelemetryEnabled(string applicationRegisteryKey)
		{
			var reg = new RegistryWrapper();
			object telemetryEnabled = reg.GetValue(RegistryHive.LocalMachine, RegistryView.Registry64, applicationRegisteryKey, TelemetryEnabledKeyName);
			return telemetryEnabled == null || telemetryEnabled.ToString() != "0";
		}

		#endregion
	}
}
