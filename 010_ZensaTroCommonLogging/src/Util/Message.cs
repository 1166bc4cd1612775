/*
 * One localized text of an event: a language code such as "en-US" taken from an attribute, and the
 * element's inner text.
 */
using System.Xml.Serialization;

namespace ZensaTro.Common.Logging.Util
{
	[XmlRoot(ElementName = "message")]
	public class Message
	{
		#region Properties

		[XmlAttribute(AttributeName = "language")]
		public string Language { get; set; }

		[XmlText]
		public string Value { get; set; }

		#endregion

	}
}
