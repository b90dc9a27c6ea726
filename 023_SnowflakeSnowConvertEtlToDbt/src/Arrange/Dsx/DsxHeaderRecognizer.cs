/*
 * Inspects the leading bytes of a file to decide whether it is a DSX export. The marker test works
 * on raw bytes: it allows leading whitespace, then requires the words BEGIN and HEADER in any
 * case. The property readers run a DsxBlockScanner over a copy of the prefix and return the first
 * property whose key matches exactly, so properties beyond the prefix are never seen.
 */
using System.Text;

namespace Snowflake.SnowConvert.EtlToDbt.Arrange.Dsx;

/// <summary>
/// Recognizes the file-level <c>BEGIN HEADER</c> block of a DSX export and reads its
/// exporting tool and tool instance ID.
/// </summary>
public static class DsxHeaderRecognizer
{
    /// <summary>How many leading bytes are sufficient to detect the header marker.</summary>
    public const int PrefixSize = 4096;

    /// <summary>
    /// Exact ordinal match against a single accepted tool string, so any change in case or spacing
    /// is rejected.
    /// </summary>
    private static readonly HashSet<string> SupportedExportingTools =
        new(StringComparer.Ordinal)
        {
            "IBM InfoSphere DataStage Export"
        };

    public static bool HasHeaderMarker(ReadOnlySpan<byte> prefix)
    {
        var index = 0;
        // Line breaks are skipped only before BEGIN; between BEGIN and HEADER, StartsWithWord
        // skips only spaces and tabs, so a newline between them fails.
        while (index < prefix.Length && IsWhitespace(prefix[index]))
        {
            index++;
        }

        return StartsWithWord(prefix[index..], "BEGIN", out var rest) &&
               StartsWithWord(rest, "HEADER", out _);
    }

    public static bool HasSupportedExportingTool(ReadOnlySpan<byte> prefix)
    {
        var tool = ReadExportingTool(prefix);
        return tool is not null && SupportedExportingTools.Contains(tool);
    }

    /// <summary>Value of the <c>ExportingTool</c> property, or null if the header has none.</summary>
    public static string? ReadExportingTool(ReadOnlySpan<byte> prefix)
    {
        using var stream = new MemoryStream(prefix.ToArray());
        foreach (var scanEvent in new DsxBlockScanner(stream))
        {
            if (scanEvent.Kind == DsxScanEventKind.Property &&
                string.Equals(scanEvent.Key, "ExportingTool", StringComparison.Ordinal))
            {
                // Decoded as UTF-8 before the exact comparison in HasSupportedExportingTool.
                return Encoding.UTF8.GetString(scanEvent.Value);
            }
        }

        return null;
    }

    /// <summary>
    /// The <c>ToolInstanceID</c> property of the header, or null when absent or blank.
    /// </summary>
    public static string? ReadToolInstanceId(ReadOnlySpan<byte> prefix)
    {
        using var stream = new MemoryStream(prefix.ToArray());
        foreach (var scanEvent in new DsxBlockScanner(stream))
        {
            if (scanEvent.Kind == DsxScanEventKind.Property &&
                string.Equals(scanEvent.Key, "ToolInstanceID", StringComparison.Ordinal))
            {
                // Latin-1 maps each byte to one character, so decoding cannot fail; a
                // whitespace-only value becomes null.
                var value = Encoding.Latin1.GetString(scanEvent.Value);
                return string.IsNullOrWhiteSpace(value) ? null : value;
            }
        }

        return null;
    }

    private static bool IsWhitespace(byte b) =>
        b is (byte)' ' or (byte)'\t' or (byte)'\r' or (byte)'\n';

    private static bool StartsWithWord(ReadOnlySpan<byte> span, string word, out ReadOnlySpan<byte> rest)
    {
        var index = 0;
        while (index < span.Length && (span[index] == ' ' || span[index] == '\t'))
        {
            index++;
        }

        if (index + word.Length > span.Length)
        {
            rest = default;
            return false;
        }

        for (var i = 0; i < word.Length; i++)
        {
            // Each byte is uppercased and compared with the word, which must itself be uppercase,
            // so "begin" and "Begin" both match "BEGIN".
            if (char.ToUpperInvariant((char)span[index + i]) != word[i])
            {
                rest = default;
                return false;
            }
        }

        var end = index + word.Length;
        // Requires whitespace or the end of the span after the word, so "BEGINHEADER" fails while
        // a prefix ending right after "HEADER" passes.
        if (end < span.Length && !IsWordBoundary(span[end]))
        {
            rest = default;
            return false;
        }

        rest = span[end..];
        return true;
    }

    private static bool IsWordBoundary(byte b) => IsWhitespace(b) || b == (byte)' ';
}
