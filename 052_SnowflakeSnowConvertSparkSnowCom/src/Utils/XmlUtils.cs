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
        // The bytes are decoded with the encoding the settings name, and a byte order mark
        // written by the writer is skipped.
        memoryStream.Position = 0;
        using var reader = new StreamReader(memoryStream, settings?.Encoding ?? Encoding.UTF8, true);
        return reader.ReadToEnd();
    }
}
