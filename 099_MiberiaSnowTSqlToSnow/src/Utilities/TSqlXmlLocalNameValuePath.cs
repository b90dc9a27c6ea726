using System.Globalization;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>
/// A .value() XPath reduced to local-named child steps, each with an [n] child-instance
/// predicate.
/// </summary>
public class TSqlXmlLocalNameValuePath
{
    private const char StepSeparator = '/';

    public TSqlXmlLocalNameValuePath(List<TSqlXmlNameTest> steps, List<int> instances)
    {
        Steps = steps;
        Instances = instances;
    }

    /// <summary>The element steps of a relative expression.</summary>
    public List<TSqlXmlNameTest> Steps { get; }

    /// <summary>Zero-based child instance each step selects.</summary>
    public List<int> Instances { get; }

    /// <summary>
    /// Parses a relative XPath literal of child steps with positional predicates.
    /// Null for an empty or absolute path, for any other step shape, or when no step
    /// uses an any-namespace name test.
    /// </summary>
    public static TSqlXmlLocalNameValuePath? TryParse(string literalText)
    {
        string expression = TSqlXmlPathParser.UnquotePath(literalText);
        // A leading separator marks an absolute path, which this shape does not model.
        if (expression.Length == 0 || expression[0] == StepSeparator)
        {
            return null;
        }

        var steps = new List<TSqlXmlNameTest>();
        var instances = new List<int>();
        // An empty segment, as from "a//b" or a trailing slash, has no bracket and rejects the
        // whole path.
        foreach (string segment in expression.Split(StepSeparator))
        {
            if (!TryParseStep(segment, out TSqlXmlNameTest step, out int instance))
            {
                return null;
            }

            steps.Add(step);
            instances.Add(instance);
        }

        // Paths with only namespace-bound steps are left to other path shapes.
        if (!steps.Exists(step => step.IsAnyNamespace))
        {
            return null;
        }
        return new TSqlXmlLocalNameValuePath(steps, instances);
    }

    private static bool TryParseStep(string segment, out TSqlXmlNameTest nameTest, out int instance)
    {
        nameTest = new TSqlXmlNameTest(string.Empty, false);
        instance = 0;
        // The predicate must close the segment; "a[1]b" fails the last-character check.
        int bracket = segment.IndexOf('[');
        if (bracket < 0 || segment[segment.Length - 1] != ']')
        {
            return false;
        }

        // Text strictly between the first '[' and the final ']'; for "item[3]" this is "3", giving
        // instance 2.
        var digits = segment.Substring(bracket + 1, segment.Length - bracket - 2);
        // Decimal digits only, one-based.
        if (digits.Length == 0 || digits.AsSpan().ContainsAnyExceptInRange('0', '9')
            || !int.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out int oneBased)
            || oneBased < 1)
        {
            return false;
        }

        instance = oneBased - 1;
        // The name test is everything before the bracket and may itself reject the step.
        return TSqlXmlNameTest.TryParse(segment.Substring(0, bracket), out nameTest);
    }
}
