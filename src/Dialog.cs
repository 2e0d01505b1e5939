using System.Xml.Serialization;

/// <summary>
/// One line of a dialog file: the speaker, the text, and the seconds it shows in cinematic mode.
/// </summary>
public class Dialog {
	[XmlAttribute("name")]
	public string name;
	public string description;
	[XmlAttribute("duration")]
	public float duration;
}
