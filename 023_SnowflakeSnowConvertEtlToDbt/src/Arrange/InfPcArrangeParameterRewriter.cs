using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.FileSystem;

#nullable enable

namespace Snowflake.SnowConvert.EtlToDbt.Arrange;

/// <summary>
/// Rewrites the workflow-variable tokens (<c>$$Name</c>) that remain in the arranged workflows with
/// the values resolved from the parameter files. Tokens without a bound value are left as they are.
/// </summary>
public sealed class InfPcArrangeParameterRewriter
{
    /// <summary>
    /// The lookbehind stops a match inside a word, so "a$$X" is not a token; the dollar signs are
    /// part of the key, so bindings must be keyed as "$$Name".
    /// </summary>
    private static readonly Regex TokenRegex = new(@"(?<!\w)\$+\w+", RegexOptions.Compiled);

    private static readonly HashSet<string> DefinitionElementNames = new(StringComparer.OrdinalIgnoreCase)
    {
        "MAPPINGVARIABLE",
        "WORKFLOWVARIABLE",
        "WORKLETVARIABLE",
    };

    private static readonly XmlWriterSettings WriterSettings = new()
    {
        Indent = true,
        IndentChars = "  ",
        Encoding = new UTF8Encoding(false),
        OmitXmlDeclaration = false,
    };

    private readonly ILogger? logger;
    private readonly IFileSystemService fileSystem;

    public InfPcArrangeParameterRewriter(ILogger? logger, IFileSystemService fileSystem)
    {
        ArgumentNullException.ThrowIfNull(fileSystem);
        this.logger = logger;
        this.fileSystem = fileSystem;
    }

    public void Rewrite(IReadOnlyList<string> writtenFiles, IReadOnlyDictionary<string, string> bindings)
    {
        ArgumentNullException.ThrowIfNull(writtenFiles);
        ArgumentNullException.ThrowIfNull(bindings);

        if (bindings.Count == 0 || writtenFiles.Count == 0)
        {
            return;
        }

        // Copied with a case-insensitive comparer so "$$name" and "$$NAME" find the same binding,
        // whatever comparer the caller used.
        var lookup = new Dictionary<string, string>(bindings, StringComparer.OrdinalIgnoreCase);

        foreach (var path in writtenFiles)
        {
            RewriteFile(path, lookup);
        }
    }

    /// <summary>
    /// Replaces each <c>$$Name</c> token in <paramref name="text"/> with its bound value. Tokens that
    /// have no binding are left untouched so they stay visible in the output.
    /// </summary>
    public static string ReplaceTokens(string text, IReadOnlyDictionary<string, string> bindings)
    {
        ArgumentNullException.ThrowIfNull(bindings);

        if (string.IsNullOrEmpty(text) || bindings.Count == 0)
        {
            return text;
        }

        var lookup = new Dictionary<string, string>(bindings, StringComparer.OrdinalIgnoreCase);
        return TokenRegex.Replace(text, match => Lookup(lookup, match.Value));
    }

    private void RewriteFile(string path, Dictionary<string, string> lookup)
    {
        XDocument document;
        try
        {
            // Whitespace is preserved so files with no bound token compare equal and are never
            // rewritten.
            document = XDocument.Parse(fileSystem.ReadAllText(path), LoadOptions.PreserveWhitespace);
        }
        catch (XmlException exception)
        {
            logger?.LogWarning(
                "[Arrange-InfPc] Skipping parameter replacement in \"{File}\" because it is not valid XML. {Message}",
                path,
                exception.Message);
            return;
        }

        // Definitions are removed before tokens are replaced, while their NAME attribute still
        // holds the token rather than its value.
        var changed = RemoveResolvedDefinitions(document, lookup);

        foreach (var element in document.Descendants())
        {
            foreach (var attribute in element.Attributes())
            {
                changed |= ReplaceAttribute(attribute, lookup);
            }
        }

        foreach (var text in document.DescendantNodes().OfType<XText>())
        {
            changed |= ReplaceText(text, lookup);
        }

        // Untouched files are not written back, keeping their original bytes and timestamps.
        if (!changed)
        {
            return;
        }

        // The file is overwritten in place only after the whole document has been processed in
        // memory.
        using var stream = fileSystem.CreateFile(path, 4096, FileOptions.None);
        using var writer = XmlWriter.Create(stream, WriterSettings);

        document.Save(writer);
    }

    /// <summary>
    /// Drops the definition of a workflow variable that has been resolved to a parameter value.
    /// A session takes precedence over variables defined at the folder, workflow, or worklet level,
    /// so once the value is bound the in-file default is unreachable and would only masquerade as
    /// an unresolved token.
    /// </summary>
    private static bool RemoveResolvedDefinitions(XDocument document, Dictionary<string, string> lookup)
    {
        var changed = false;

        // ToList snapshots the matches because removing elements while iterating Descendants would
        // break the enumeration.
        foreach (var element in document.Descendants().Where(element => DefinitionElementNames.Contains(element.Name.LocalName)).ToList())
        {
            // Both the element and the NAME attribute are matched case-insensitively; an element
            // without NAME is kept.
            var name = element.Attributes().FirstOrDefault(attribute => string.Equals(attribute.Name.LocalName, "NAME", StringComparison.OrdinalIgnoreCase))?.Value;

            if (name is not null && lookup.ContainsKey(name))
            {
                element.Remove();
                changed = true;
            }
        }

        return changed;
    }

    private static bool ReplaceAttribute(XAttribute attribute, Dictionary<string, string> lookup)
    {
        var replaced = TokenRegex.Replace(attribute.Value, match => Lookup(lookup, match.Value));

        // Ordinal comparison reports a change only when some token actually had a binding.
        if (string.Equals(replaced, attribute.Value, StringComparison.Ordinal))
        {
            return false;
        }

        attribute.Value = replaced;
        return true;
    }

    private static bool ReplaceText(XText text, Dictionary<string, string> lookup)
    {
        var replaced = TokenRegex.Replace(text.Value, match => Lookup(lookup, match.Value));

        if (string.Equals(replaced, text.Value, StringComparison.Ordinal))
        {
            return false;
        }

        text.Value = replaced;
        return true;
    }

    /// <summary>
    /// An unbound token returns itself, so it stays visible in the output.
    /// </summary>
    private static string Lookup(Dictionary<string, string> lookup, string token) =>
        lookup.TryGetValue(token, out var value) ? value : token;
}
