/*
 * Reparses an XML string and writes it back through the given writer settings, returning the
 * result as text.
 */
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Snowflake.SnowConvert.PythonSnow.Common.Utils;

public static class XmlUtils
{
    public static string PrettyPrintXml(string xmlFileContent, XmlWriterSettings settings)
    {
        var element = XElement.Parse(xmlFileContent);

        using var outputStream = new MemoryStream();
        using (var writer = XmlWriter.Create(outputStream, settings))
        {
            element.Save(writer);
        }

        // GetBuffer can be longer than the written data, so Length bounds the read; the writer was
        // disposed above, which flushes it first.
        return Encoding.UTF8.GetString(outputStream.GetBuffer(), 0, (int)outputStream.Length);
    }
}
