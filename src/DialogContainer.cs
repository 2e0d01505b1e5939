using System.IO;
using System.Xml.Serialization;

/// <summary>
/// A dialog file: &lt;DialogCollection&gt;&lt;Dialogs&gt; holding one &lt;Dialog name duration&gt;
/// with a &lt;description&gt; per line.
/// </summary>
[XmlRoot("DialogCollection")]
public class DialogContainer {
	[XmlArray("Dialogs"), XmlArrayItem("Dialog")]
	public Dialog[] Dialogs;
	
	public static DialogContainer Load(string path)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(DialogContainer));
		using(FileStream stream = new FileStream(path, FileMode.Open))
		{
			return serializer.Deserialize(stream) as DialogContainer;
		}
	}
	
	// For the web player, which gets the file as downloaded text.
	public static DialogContainer LoadFromText(string xml)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(DialogContainer));
		return serializer.Deserialize(new StringReader(xml)) as DialogContainer;
	}
}
