namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// A single step of a <c>nodes()</c> XPath: a local element name, optionally preceded by the XPath
/// <c>*:</c> any-namespace wildcard.
/// </summary>
public class TSqlXmlNameTest
{
    // The XPath wildcard matching an element in any namespace.
    private const string AnyNamespacePrefix = "*:";

    public TSqlXmlNameTest(string localName, bool isAnyNamespace)
    {
        LocalName = localName;
        IsAnyNamespace = isAnyNamespace;
    }

    /// <summary>The local element name, without the wildcard prefix.</summary>
    public string LocalName { get; }

    /// <summary>Whether the step is the any-namespace wildcard.</summary>
    public bool IsAnyNamespace { get; }

    public static bool TryParse(string segment, out TSqlXmlNameTest nameTest)
    {
        // The out value is never null; on failure it is an empty-named, non-wildcard step.
        nameTest = new TSqlXmlNameTest(string.Empty, false);
        var isAnyNamespace = segment.StartsWith(AnyNamespacePrefix, StringComparison.Ordinal);
        // Only a leading "*:" counts as the wildcard; "*:*" leaves "*", which must still pass as
        // an element name.
        var candidate = isAnyNamespace ? segment.Substring(AnyNamespacePrefix.Length) : segment;
        // A prefixed name such as "ns:item" is kept whole and stands or falls by this name check.
        if (!TSqlXmlPathParser.IsElementName(candidate))
        {
            return false;
        }
        nameTest = new TSqlXmlNameTest(candidate, isAnyNamespace);
        return true;
    }
}
