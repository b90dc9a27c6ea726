/*
 * Reads the parameter-file references from a .pc.xml document and maps them to paths under a given
 * root directory. ReadReferences collects the trimmed VALUE of every ATTRIBUTE element whose NAME
 * is "Parameter Filename", in document order. Resolve takes one such reference and returns a
 * Resolution with a message instead of throwing when the reference does not start with $PMRootDir,
 * still holds a variable, or leaves the root. Every Resolution built here has IsWarning set to
 * false.
 */
using System.Text.RegularExpressions;
using System.Xml;

namespace Snowflake.SnowConvert.EtlToDbt.Arrange;

/// <summary>
/// Resolves parameter-file references embedded by an Informatica <c>.pc.xml</c>
/// document without touching the file system at parse time.
/// </summary>
public static class InfPcParameterFileLocator
{
    public const string PmRootVariable = "$PMRootDir";
    /// <summary>
    /// The (?!\w) lookahead keeps longer names such as $PMRootDirX from matching. The suffix group
    /// captures everything after the variable.
    /// </summary>
    private static readonly Regex PmRootPathRegex = new(
        pattern: @"^\$PMRootDir(?!\w)(?<suffix>.*)$",
        RegexOptions.CultureInvariant | RegexOptions.Compiled | RegexOptions.IgnoreCase);

    public readonly record struct Resolution(
        bool Succeeded,
        string ResolvedPath,
        string Message,
        bool IsWarning);

    public static IReadOnlyList<string> ReadReferences(string xmlContent)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(xmlContent);

        // DTDs are skipped and no XmlResolver is set, so no external resource is loaded while
        // parsing.
        var readerSettings = new XmlReaderSettings
        {
            DtdProcessing = DtdProcessing.Ignore,
            XmlResolver = null,
        };

        using var stringReader = new StringReader(xmlContent);
        using var xmlReader = XmlReader.Create(stringReader, readerSettings);
        var document = System.Xml.Linq.XDocument.Load(xmlReader);
        var references = new List<string>();

        // Elements are matched at every depth. The comparison uses the local name only, ignoring
        // namespace and case.
        foreach (var element in document.Descendants())
        {
            if (!string.Equals(element.Name.LocalName, "ATTRIBUTE", StringComparison.OrdinalIgnoreCase) ||
                !string.Equals(AttributeValue(element, "NAME"), "Parameter Filename", StringComparison.OrdinalIgnoreCase))
            {
                continue;
            }

            var reference = AttributeValue(element, "VALUE");
            if (!string.IsNullOrWhiteSpace(reference))
            {
                references.Add(reference.Trim());
            }
        }

        return references;
    }

    public static Resolution Resolve(string reference, string pmRootDirectory)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(reference);
        ArgumentException.ThrowIfNullOrWhiteSpace(pmRootDirectory);

        // Turns the literal character reference for a backslash, which may survive in the value as
        // text, into a real backslash before matching.
        var normalizedReference = reference
            .Replace("&#x5c;", @"\", StringComparison.OrdinalIgnoreCase)
            .Trim();

        var match = PmRootPathRegex.Match(normalizedReference);
        if (!match.Success)
        {
            return new Resolution(
                false,
                string.Empty,
                $"Informatica parameter file reference \"{reference}\" does not use {PmRootVariable} and could not be resolved.",
                false);
        }

        var suffix = match.Groups["suffix"].Value;
        // A '$' left after the root variable marks an unexpanded variable that cannot be resolved.
        if (suffix.Contains('$'))
        {
            return new Resolution(
                false,
                string.Empty,
                $"Informatica parameter file reference \"{reference}\" still contains a variable after {PmRootVariable} was replaced.",
                false);
        }

        var rootFullPath = Path.GetFullPath(pmRootDirectory);
        // Example: root /pm with $PMRootDir/params/a.txt gives suffix "/params/a.txt", then the
        // relative path params/a.txt, then /pm/params/a.txt.
        var relativePath = suffix
            .TrimStart('/', '\\')
            .Replace('\\', Path.DirectorySeparatorChar)
            .Replace('/', Path.DirectorySeparatorChar);
        var resolvedPath = Path.GetFullPath(Path.Combine(rootFullPath, relativePath));
        // Adding the separator stops a sibling such as /pm2 from passing the prefix check for /pm.
        // It also means a reference to the root itself fails.
        var rootPrefix = rootFullPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) +
                         Path.DirectorySeparatorChar;

        // Path case is ignored only on Windows.
        var comparison = OperatingSystem.IsWindows()
            ? StringComparison.OrdinalIgnoreCase
            : StringComparison.Ordinal;
        if (!resolvedPath.StartsWith(rootPrefix, comparison))
        {
            return new Resolution(
                false,
                string.Empty,
                $"Informatica parameter file reference \"{reference}\" resolves outside \"{rootFullPath}\".",
                false);
        }

        return new Resolution(true, resolvedPath, string.Empty, false);
    }

    /// <summary>
    /// Returns the first attribute whose local name matches regardless of case, or null when none
    /// does.
    /// </summary>
    private static string? AttributeValue(System.Xml.Linq.XElement element, string attributeName)
    {
        foreach (var attribute in element.Attributes())
        {
            if (string.Equals(attribute.Name.LocalName, attributeName, StringComparison.OrdinalIgnoreCase))
            {
                return attribute.Value;
            }
        }

        return null;
    }
}
