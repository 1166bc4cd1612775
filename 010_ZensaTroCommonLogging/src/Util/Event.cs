/*
 * Holds one event definition read from XML: its numeric id, name, Windows event-log level, source,
 * and localized messages. LocalMessage chooses the text for the current UI culture and falls back
 * to DefaultMessage. DefaultMessage tries en-US and then takes the first message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Xml.Serialization;

namespace ZensaTro.Common.Logging.Util
{
	[XmlRoot(ElementName = "event")]
	public class Event
	{
		#region Fields

		public const string DefaultMessageLanguage = "en-US";

		#endregion

		#region Properties

		[XmlAttribute(AttributeName = "name")]
		public string Name { get; set; }

		[XmlElement(ElementName = "message")]
		public List<Message> Messages { get; set; }

		[XmlAttribute(AttributeName = "id")]
		public int Id { get; set; }

		[XmlAttribute(AttributeName = "level")]
		public EventLogEntryType Level { get; set; }

		[XmlAttribute(AttributeName = "source")]
		public string Source { get; set; }

		public string DefaultMessage
		{
			get
			{
				// Null when Messages is empty; otherwise the first message stands in when the
				// en-US lookup finds nothing.
				string msg = Message(new CultureInfo(DefaultMessageLanguage));

				if (msg == null && Messages.Count > 0)
					msg = Messages[0].Value;

				return msg;
			}
		}

		public string LocalMessage
		{
			get { return Message(CultureInfo.CurrentUICulture) ?? DefaultMessage; }
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Tries an exact culture name, then the two-letter language, then the last two characters
		/// of the region. Example: for de-CH with messages en-US and fr-CH, there is no exact match
		/// and no "de", but "CH" matches fr-CH.
		/// </summary>
		public string Message(CultureInfo culture)
		{
			string localizedMessage;

			localizedMessage = Messages.Where(message => message.Language.Equals(culture.Name)).Select(message => message.Value).FirstOrDefault();

			if (localizedMessage != null)
				return localizedMessage.Trim();

			localizedMessage = Messages.Where(message => message.Language.Substring(0, 2).Equals(culture.TwoLetterISOLanguageName)).Select(message => message.Value).FirstOrDefault();

			if (localizedMessage != null)
				return localizedMessage.Trim();

			// The invariant culture's name is empty: it has no region to compare.
			if (culture.Name.Length < 2)
				return null;

			return Messages.Where(message => message.Language.Substring(message.Language.Length - 2, 2).Equals(culture.Name.Substring(culture.Name.Length - 2, 2))).Select(message => message.Value).FirstOrDefault()?.Trim();
		}

		#endregion

	}
}
