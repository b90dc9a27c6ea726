using System.IO;
using System.Text;
using System.Xml;
using Snowflake.Etl.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Utility class for serializing ETL compound elements to XML format.
/// </summary>
public static class EtlCompoundXmlSerializer
{
    /// <summary>
    /// Configured settings for writing indented XML output.
    /// </summary>
    private static readonly XmlWriterSettings WriterSettings = new XmlWriterSettings
    {
        Indent = true,
        IndentChars = "  ", // Two spaces for consistent formatting
        NewLineHandling = NewLineHandling.Replace,
        OmitXmlDeclaration = true,
    };

    /// <summary>
    /// Serializes an ETL compound element to an XML string.
    /// </summary>
    /// <param name="etlCompound">The ETL compound element to serialize.</param>
    /// <returns>The serialized XML string with indented formatting.</returns>
    public static string Serialize(IEtlXmlSerializableCompound etlCompound)
    {
        // The XmlWriter is flushed before the builder is read, because output may still be
        // buffered in the writer until a flush.
        var builder = new StringBuilder();
        using var stringWriter = new StringWriter(builder);
        // Omitting the XML declaration lets the result be embedded as a fragment, and
        // NewLineHandling.Replace normalizes line breaks in text.
        using var xmlWriter = XmlWriter.Create(stringWriter, WriterSettings);

        etlCompound.WriteTo(xmlWriter);
        xmlWriter.Flush();

        return builder.ToString();
    }
}
