using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Snowflake.SnowConvert.SparkSnow.Common.Utils;

public static class XmlUtils
{
    /// <summary>
    /// Pretty prints the content of an XML file
    /// </summary>
    /// <param name="xmlFileContent">The content to be formatted</param>
    /// <param name="settings">The settings for the xml writer</param>
    public static string PrettyPrintXml(string xmlFileContent, XmlWriterSettings settings)
    {
        // Invalid XML makes XElement.Parse throw; the content must have a single root element.
        var xmlDoc = XElement.Parse(xmlFileContent);
        using var memoryStream = new MemoryStream();
        using (var writer = XmlWriter.Create(memoryStream, settings))
        {
            xmlDoc.Save(writer);
        }
        // GetBuffer can be larger than the data, so only Length bytes are decoded; the bytes are
        // read as UTF-8 whatever encoding the settings name, and a byte order mark written by the
        // writer stays in the text.
        return Encoding.UTF8.GetString(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
    }
}
