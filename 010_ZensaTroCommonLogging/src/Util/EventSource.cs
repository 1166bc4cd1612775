/*
 * The root of the events XML. FromXml deserializes it and, on failure, writes the fixed 9999 event
 * to the event log and returns null. ById and ByName return the first match, so with duplicate ids
 * or names the earlier definition wins. AddEvents appends another document's definitions after the
 * existing ones. EventSources yields the distinct source names used to register event-log sources.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace ZensaTro.Common.Logging.Util
{
	[XmlRoot(ElementName = "events")]
	public class EventSource
	{
		/// <summary>
		/// Used by Logger for an unknown id or name, which fills its {0} placeholder.
		/// </summary>
		public static readonly Event EventNotFound = new Event
		{
			Id = 9998,
			Level = EventLogEntryType.Warning,
			Source = "Log",
			Messages = new List<Message>
			{
				new Message
				{
					Language = "en-US",
					Value = "Event with id/name {0} not found!"
				}
			}
		};

		static readonly Event readingFailureEvent = new Event
		{
			Id = 9999,
			Level = EventLogEntryType.Error,
			Source = "Log",
			Messages = new List<Message>
			{
				new Message
				{
					Language = "en-US",
					Value = "Failed to read events from event definition file"
				}
			}
		};

		#region Properties

		[XmlElement(ElementName = "event")]
		public List<Event> Definitions { get; set; }

		public HashSet<string> EventSources
		{
			get
			{
				var sources = new HashSet<string>();

				if (Definitions == null)
					return sources;

				foreach (Event definition in Definitions)
					sources.Add(definition.Source);

				return sources;
			}
		}

		#endregion

		#region Static methods

		public static EventSource FromXml(string xml)
		{
			try
			{
				using (var reader = new StringReader(xml))
					return (EventSource) new XmlSerializer(typeof(EventSource)).Deserialize(reader);
			}
			catch (Exception ex)
			{
				Logger.WriteToEventLog(readingFailureEvent, ex);
			}

			return null;
		}

		#endregion

		#region Public methods

		public Event ById(int id)
		{
			if (Definitions == null)
				return null;

			return Definitions.Where((ev) => ev.Id == id).FirstOrDefault();
		}

		public Event ByName(string name)
		{
			if (Definitions == null)
				return null;

			// Names are compared case-insensitively under the current culture.
			return Definitions.Where((ev) => string.Equals(ev.Name, name, StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
		}

		public bool AddEvents(string xml)
		{
			EventSource other = FromXml(xml);

			if (other == null)
				return false;

			// Added definitions go after the existing ones, so on a duplicate id or name the
			// earlier definition is the one found.
			Definitions.AddRange(other.Definitions);

			return true;
		}
		#endregion

	}
}
