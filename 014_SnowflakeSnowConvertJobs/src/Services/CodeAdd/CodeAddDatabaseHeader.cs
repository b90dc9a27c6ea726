using System.Text;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Microsoft.Extensions.Logging;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>
/// Reads and edits the database header at the start of a T-SQL file.
/// </summary>
public static class CodeAddDatabaseHeader
{
    private static readonly byte[] Utf8Bom = [0xEF, 0xBB, 0xBF];
    private static readonly byte[] Utf16LeBom = [0xFF, 0xFE];
    private static readonly byte[] Utf16BeBom = [0xFE, 0xFF];

    private static readonly Regex Comments = new(
        @"--[^\n]*|/\*.*?\*/",
        RegexOptions.Singleline | RegexOptions.Compiled
    );
    private static readonly Regex FirstDefinition = new(
        @"^[ \t]*(CREATE|ALTER)\b",
        RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled
    );
    private static readonly Regex RegularIdentifier = new(
        @"\A[\p{L}_@#][\p{L}\p{Nd}_@#$]*\z",
        RegexOptions.Compiled
    );
    /// <summary>
    /// The name is bracketed, double-quoted, or a bare run of characters with no spaces,
    /// semicolons, brackets or quotes; anything after an optional `;` breaks the match.
    /// </summary>
    private static readonly Regex UseStatement = new(
        @"^[ \t]*USE[ \t]+(?:\[(?<name>(?:[^\]]|\]\])+)\]|""(?<name>[^""]+)""|(?<name>[^\s;\[\]""']+))[ \t]*;?[ \t]*\r?$",
        RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled
    );

    /// <summary>
    /// The database the file's objects will be created in, from its last `USE` directive before
    /// the first `CREATE`/`ALTER`, or `null` when there is none. Schema-qualified names stay
    /// deliberately ignored.
    /// </summary>
    public static string? DeclaredDatabase(byte[] content)
    {
        // Comments are blanked to their newlines so a `USE` or `CREATE` inside a comment is never
        // matched, while each line stays a line for the multiline anchors.
        var text = Comments.Replace(
            Decode(content, out _, out _),
            match => new string('\n', match.Value.Count(c => c == '\n'))
        );
        // Only `USE` lines before the first `CREATE` or `ALTER` count; with no definition, the
        // whole file is searched.
        var definition = FirstDefinition.Match(text);
        var prelude = definition.Success ? text[..definition.Index] : text;
        // The last `USE` wins; a bracketed name has its doubled `]]` restored to one `]`, so
        // `[a]]b]` reads as `a]b`.
        return UseStatement.Matches(prelude).LastOrDefault()?.Groups["name"].Value.Replace("]]", "]");
    }

    /// <summary>
    /// Database of a file's current content, with how Code Add would read it
    /// (`"file"`) or an `unknown` source when the file can't be read.
    /// </summary>
    public static (string? Database, string Source) DeclaredDatabaseOf(
        string path,
        IFileSystemService fileSystemService,
        ILogger logger
    )
    {
        try
        {
            var database = DeclaredDatabase(ReadAllBytes(path, fileSystemService));
            // No `USE` in the prelude is reported as "unknown", the same as a file that can't be
            // read.
            return database == null ? (null, "unknown") : (database, "file");
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            logger.LogWarning(ex, "Could not read {Path} to report its database", path);
            return (null, "unknown");
        }
    }

    public static byte[] ReadAllBytes(string path, IFileSystemService fileSystemService)
    {
        using var stream = fileSystemService.OpenRead(path);
        using var memory = new MemoryStream();
        stream.CopyTo(memory);
        return memory.ToArray();
    }

    /// <summary>
    /// Returns the content with a `USE` for the database prepended. The directive goes after a
    /// leading BOM, uses the file's line ending, and one-part names are emitted bare.
    /// </summary>
    public static byte[] Prepend(byte[] content, string database)
    {
        Decode(content, out var encoding, out var bomLength);
        // CRLF is used when any CRLF appears anywhere in the body, else LF; a mixed file gets
        // CRLF.
        var newline = encoding.GetString(content, bomLength, content.Length - bomLength).Contains("\r\n")
            ? "\r\n"
            : "\n";
        // Encoded with the file's own encoding so the new bytes match a UTF-16 body; the BOM bytes
        // are kept separately.
        var directive = encoding.GetBytes($"USE {Quote(database)};{newline}GO{newline}");
        var bom = content.AsSpan(0, bomLength);
        var rest = content.AsSpan(bomLength);
        var updated = new byte[bom.Length + directive.Length + rest.Length];
        var offset = 0;
        bom.CopyTo(updated.AsSpan(offset, bom.Length));
        offset += bom.Length;
        ((ReadOnlySpan<byte>)directive).CopyTo(updated.AsSpan(offset, directive.Length));
        offset += directive.Length;
        rest.CopyTo(updated.AsSpan(offset, rest.Length));
        offset += rest.Length;
        return updated;
    }

    /// <summary>
    /// A name matching the regular identifier pattern goes out bare; any other name is bracketed
    /// with `]` doubled, so `my db` becomes `[my db]`.
    /// </summary>
    public static string Quote(string database) =>
        RegularIdentifier.IsMatch(database)
            ? database
            : "[" + database.Replace("]", "]]") + "]";

    /// <summary>
    /// Without a BOM, a zero in exactly one of the first two bytes marks UTF-16, little-endian when
    /// the second byte is zero; every other case falls back to UTF-8.
    /// </summary>
    private static string Decode(byte[] content, out Encoding encoding, out int bomLength)
    {
        (encoding, bomLength) = content switch
        {
            _ when content.AsSpan().StartsWith(Utf8Bom) => ((Encoding)new UTF8Encoding(false), Utf8Bom.Length),
            _ when content.AsSpan().StartsWith(Utf16LeBom) => (new UnicodeEncoding(false, false), Utf16LeBom.Length),
            _ when content.AsSpan().StartsWith(Utf16BeBom) => (new UnicodeEncoding(true, false), Utf16BeBom.Length),
            { Length: >= 2 } when content[0] != 0 && content[1] == 0 => (new UnicodeEncoding(false, false), 0),
            { Length: >= 2 } when content[0] == 0 && content[1] != 0 => (new UnicodeEncoding(true, false), 0),
            _ => (new UTF8Encoding(false), 0),
        };
        // The BOM is skipped here because the encodings are built without a preamble.
        return encoding.GetString(content, bomLength, content.Length - bomLength);
    }
}
