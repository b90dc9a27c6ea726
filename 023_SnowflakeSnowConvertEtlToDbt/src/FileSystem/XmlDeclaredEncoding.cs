// Written for this build from its callers (SsisConnectionManagerService, SsisPackageUpgrader,
// InformaticaWorkflowsArranger); the first commit does not hold it.
using System.Text;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.FileSystem;

/// <summary>
/// Reads XML files in the encoding their byte order mark or XML declaration names
/// (windows-1252, ISO-8859-1, UTF-16 ...), with UTF-8 when neither says.
/// </summary>
public static class XmlDeclaredEncoding
{
    private static readonly Regex DeclarationEncoding =
        new(@"^(\s*<\?xml[^>]*?\bencoding\s*=\s*)([""'])([^""']*)\2", RegexOptions.IgnoreCase);

    /// <summary>Makes the legacy code pages (windows-125x ...) available to Encoding.GetEncoding.</summary>
    public static void EnsureCodePagesRegistered() => Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

    /// <summary>The encoding of the bytes, and the length of the byte order mark that starts them.</summary>
    public static Encoding ResolveEncoding(byte[] bytes, out int preambleLength)
    {
        foreach (var bom in new Encoding[] { new UTF8Encoding(true), Encoding.Unicode, Encoding.BigEndianUnicode })
        {
            var preamble = bom.GetPreamble();
            if (bytes.AsSpan().StartsWith(preamble))
            {
                preambleLength = preamble.Length;
                return bom;
            }
        }
        preambleLength = 0;
        var head = Encoding.ASCII.GetString(bytes, 0, Math.Min(bytes.Length, 200));
        var match = DeclarationEncoding.Match(head);
        if (match.Success)
        {
            EnsureCodePagesRegistered();
            try
            {
                return Encoding.GetEncoding(match.Groups[3].Value);
            }
            catch (ArgumentException)
            {
            }
        }
        return Encoding.UTF8;
    }

    /// <summary>The text of the bytes in their declared encoding, without the byte order mark.</summary>
    public static string Decode(byte[] bytes)
    {
        var encoding = ResolveEncoding(bytes, out var preambleLength);
        return encoding.GetString(bytes, preambleLength, bytes.Length - preambleLength);
    }

    /// <summary>The text with the encoding of its XML declaration replaced by <paramref name="encodingName"/>.</summary>
    public static string RewriteDeclarationEncoding(string content, string encodingName)
        => DeclarationEncoding.Replace(content, m => m.Groups[1].Value + m.Groups[2].Value + encodingName + m.Groups[2].Value, 1);
}
