using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Turns saved data into an XML string and back.
/// </summary>
public class XMLSaveRead {

	public static string SerializeObject<T>(T pObject)
	{
		XmlSerializer xs = new XmlSerializer(typeof(T));
		StringWriter writer = new StringWriter();
		xs.Serialize(writer, pObject);
		return writer.ToString();
	}

	public static object DeserealizeObject<T>(string pXmlizedString)
	{
		XmlSerializer xs = new XmlSerializer(typeof(T));
		return xs.Deserialize(new StringReader(pXmlizedString));
	}
}
