/*
 * Reads a stage's XMLProperties subrecord as XML and answers dotted-path lookups against it.
 * TryParse takes the Value of the first subrecord named XMLProperties and loads it with DTD
 * processing prohibited and no resolver. It returns null for a blank value, a load failure or a
 * document without a root.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Properties;

using System.Xml;
using System.Linq;
using System.Xml.Linq;
using Snowflake.SnowConvert.Dsx.AST;

public class DsxStageXmlProperties
{
    private readonly XElement root;

    private DsxStageXmlProperties(XElement root) => this.root = root;

    public static DsxStageXmlProperties? TryParse(DsxRecord stage)
    {
        var xmlProperties = stage.Content
            .OfType<DsxSubRecord>()
            .FirstOrDefault(sr => sr.Property("Name") == "XMLProperties")
            ?.Property("Value");
        if (string.IsNullOrWhiteSpace(xmlProperties))
        {
            return null;
        }

        try
        {
            var settings = new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Prohibit,
                XmlResolver = null,
            };
            using var textReader = new StringReader(xmlProperties);
            using var xmlReader = XmlReader.Create(textReader, settings);
            var document = XDocument.Load(xmlReader);
            return document.Root is null ? null : new DsxStageXmlProperties(document.Root);
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Only text nodes directly under the element are joined, so text in nested elements is
    /// ignored; a path that does not resolve gives "".
    /// </summary>
    public string GetString(string path) =>
        string.Concat(
            Navigate(path)?.Nodes().OfType<XText>().Select(n => n.Value) ?? Array.Empty<string>()
        );

    /// <summary>
    /// E.g. "42" gives 42; text that is not an int, or a missing path, gives null.
    /// </summary>
    public int? GetInt(string path) =>
        int.TryParse(GetString(path), out var value) ? value : null;

    public string? GetTrimmedString(string path) =>
        GetString(path) is { } value && !string.IsNullOrWhiteSpace(value) ? value.Trim() : null;

    /// <summary>
    /// The first part names a child of the root, so "A.B" means root/A/B, taking the first matching
    /// child at each step; once a step fails, the result stays null.
    /// </summary>
    private XElement? Navigate(string path)
    {
        var current = root;
        foreach (var part in path.Split('.'))
        {
            current = current?.Element(part);
        }

        return current;
    }
}
