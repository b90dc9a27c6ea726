/*
 * Reads a .pjb XML file and rewrites the text so the .NET XML reader accepts it. It then turns the
 * XDocument into a DsxUnit with PjbToDsxTranslator and wraps the unit as a DsxSource under the
 * item name. Load catches any exception, logs it, and returns a source built from an empty unit.
 * ParseFromString has no such catch.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.Dsx.Parser.DSJobDefSDO;

public class DSJobDefSDOParser : IRepoLoader
{
    /// <summary>
    /// Left null unless the provider sets it, in which case Load's failures leave no log entry.
    /// </summary>
    internal ILogger? Logger;

    public IItemSourceStore SourceStore => FileSystemItemSourceStore.Instance;

    /// <summary>
    /// Matches decimal references and hex references with a lowercase x only; the named groups tell
    /// the two forms apart.
    /// </summary>
    private static readonly Regex CharacterReferencePattern = new(
        @"&#(?:x(?<hex>[0-9A-Fa-f]+)|(?<dec>[0-9]+));",
        RegexOptions.Compiled);

    public bool Load(string itemName, in LoadContext context, out LoaderResult result)
    {
        // A malformed file degrades to an empty unit rather than failing the whole repository scan.
        try
        {
            result = new LoaderResult(BuildSource(itemName, ParseFile(itemName)));
            return true;
        }
        catch (Exception exception)
        {
            Logger?.LogError(exception, "Could not parse DataStage .pjb file '{FileName}'.", itemName);
            result = new LoaderResult(BuildSource(itemName, DsxEmit.Instance.Unit(null)));
            // Returns true on failure as well, so the return value never shows a parse error; only
            // the log does.
            return true;
        }
    }

    public Task<LoaderResult> LoadAsync(string itemName, in LoadContext context)
    {
        // Load runs to completion here, so the returned task is already finished.
        Load(itemName, in context, out var result);
        return Task.FromResult(result);
    }

    /// <summary>Parse an in-memory .pjb XML string.</summary>
    public DsxSource ParseFromString(string contents) => BuildSource("inline", ParseContents(contents));

    private static DsxUnit ParseFile(string path) => ParseContents(File.ReadAllText(path));

    /// <summary>
    /// The order matters: restricted character references and a version="1.1" declaration both make
    /// the XML 1.0 reader throw, so both are rewritten before XDocument.Parse sees the text.
    /// </summary>
    private static DsxUnit ParseContents(string contents) =>
        PjbToDsxTranslator.Translate(XDocument.Parse(NormalizeXmlVersionDeclaration(RemoveRestrictedCharacterReferences(contents))));

    private static string RemoveRestrictedCharacterReferences(string contents) =>
        CharacterReferencePattern.Replace(contents, match =>
        {
            // An over-long digit run makes int.Parse throw OverflowException, which Load catches.
            // Worked: "&#x1;" gives 1 and is removed, while "&#65;" gives 65 and is kept.
            var codePoint = match.Groups["hex"].Success
                ? int.Parse(match.Groups["hex"].Value, System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.InvariantCulture)
                : int.Parse(match.Groups["dec"].Value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture);
            // Kept references are returned as their original text, so the XML reader still decodes
            // them.
            return IsXml10RestrictedChar(codePoint) ? string.Empty : match.Value;
        });

    private static bool IsXml10RestrictedChar(int codePoint)
        => codePoint is (>= 0x1 and <= 0x8) or 0xB or 0xC or (>= 0xE and <= 0x1F);

    private static string NormalizeXmlVersionDeclaration(string contents)
    {
        if (!contents.StartsWith("<?xml", StringComparison.Ordinal))
        {
            return contents;
        }

        var declarationEnd = contents.IndexOf("?>", StringComparison.Ordinal);
        if (declarationEnd < 0)
        {
            return contents;
        }

        // Only the text before the first "?>" is rewritten, so "1.1" in the document body is
        // untouched. Worked: <?xml version="1.1" encoding="UTF-8"?> becomes <?xml version="1.0"
        // encoding="UTF-8"?>.
        var declaration = contents[..declarationEnd]
            .Replace("version=\"1.1\"", "version=\"1.0\"", StringComparison.Ordinal)
            .Replace("version='1.1'", "version='1.0'", StringComparison.Ordinal);
        // The tail starts at "?>", so the declaration's closing marker is kept.
        return declaration + contents[declarationEnd..];
    }

    private static DsxSource BuildSource(string itemName, DsxUnit unit)
    {
        // UTF-8 is recorded no matter how the file was actually encoded.
        var source = new DsxSourceInstance(itemName, Encoding.UTF8)
        {
            Root = unit
        };
        return source.Create();
    }
}
