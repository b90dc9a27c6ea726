using System.Xml;
using System.Xml.Linq;

namespace Snowflake.SnowConvert.Testbed.Generation.ValueDraws;

/// <summary>
/// XML document drawing and acceptance. A drawn document is a well-formed
/// one-element document without an XML prolog.
/// </summary>
internal sealed class XmlDocumentDraw : ValueDraw
{
    /// <summary>Gets the well-formed one-element document.</summary>
    internal const string Empty = "<v/>";

    /// <summary>
    /// The body varies with the drawn number, so documents differ; each still has a single element
    /// and no prolog.
    /// </summary>
    internal override object Draw(Random rng) => $"<v>x{rng.Next(1_000_000)}</v>";

    /// <summary>Determines whether a document is well-formed.</summary>
    internal static bool IsWellFormed([System.Diagnostics.CodeAnalysis.NotNullWhen(true)] string? value)
    {
        // Null and empty strings are rejected before parsing.
        if (string.IsNullOrEmpty(value))
        {
            return false;
        }

        try
        {
            // A parse failure raises XmlException, which is caught as not well-formed; any other
            // exception still escapes.
            _ = XDocument.Parse(value);
            return true;
        }
        catch (XmlException)
        {
            return false;
        }
    }
}
