namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// The XPath driving a derived-table <c>nodes()</c>: a non-empty chain of child steps, each an element
/// name test optionally preceded by the <c>*:</c> any-namespace wildcard, led either by <c>/</c> or by
/// <c>//</c> - the descendant axis.
/// </summary>
public class TSqlXmlNodesDerivedPath
{
    private const string DescendantPrefix = "//";
    private const char StepSeparator = '/';

    public TSqlXmlNodesDerivedPath(List<TSqlXmlNameTest> steps, bool startsWithDescendant)
    {
        Steps = steps;
        StartsWithDescendant = startsWithDescendant;
    }

    /// <summary>The child steps, in document order.</summary>
    public List<TSqlXmlNameTest> Steps { get; }

    /// <summary>Whether the path opens with the <c>//</c> descendant axis.</summary>
    public bool StartsWithDescendant { get; }

    /// <summary>Whether the path has several steps, no descendant axis and no wildcard step.</summary>
    public bool IsPlainChildChain =>
        !StartsWithDescendant && Steps.Count > 1 && Steps.TrueForAll(step => !step.IsAnyNamespace);

    /// <summary>
    /// Parses the XPath literal of a <c>nodes()</c> call - a path led by <c>/</c> or <c>//</c> - or returns
    /// <c>null</c> when the path is relative or a step is not an element name test.
    /// </summary>
    public static TSqlXmlNodesDerivedPath TryParse(string literalText)
    {
        var path = TSqlXmlPathParser.UnquotePath(literalText);
        // The "//" check must come first, since a descendant path also starts with a single "/".
        bool startsWithDescendant = path.StartsWith(DescendantPrefix, StringComparison.Ordinal);
        string remainder;
        if (startsWithDescendant)
        {
            remainder = path.Substring(DescendantPrefix.Length);
        }
        else if (path.Length > 0 && path[0] == StepSeparator)
        {
            remainder = path.Substring(1);
        }
        else
        {
            // Relative paths and the empty string are rejected here.
            return null;
        }

        var steps = new List<TSqlXmlNameTest>();
        // Split keeps empty pieces, so "/a//b", a trailing "/" or a bare "/" give an empty segment
        // that fails the name test and rejects the whole path.
        foreach (var segment in remainder.Split(StepSeparator))
        {
            // One bad step rejects the path, so a partial chain is never returned.
            if (!TSqlXmlNameTest.TryParse(segment, out var step))
            {
                return null;
            }
            steps.Add(step);
        }
        return new TSqlXmlNodesDerivedPath(steps, startsWithDescendant);
    }
}
