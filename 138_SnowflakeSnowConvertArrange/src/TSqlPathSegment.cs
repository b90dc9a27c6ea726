using System;
using System.Security.Cryptography;
using System.Text;

namespace Snowflake.SnowConvert.Arrange;

/// <summary>
/// Makes an object name usable as one directory or file name on every file system.
/// </summary>
/// <remarks>
/// Characters that are valid in a SQL identifier but not in a file system name, such as a
/// quoted identifier that contains a slash, are replaced instead of being written outside the
/// directory the scripts belong to.
/// </remarks>
public static class TSqlPathSegment
{
    /// <summary>
    /// The most UTF-8 bytes a stem can use before it is shortened and given a <c>~</c> separator
    /// and a 16 character hash.
    /// </summary>
    public const int MaxStemBytes = 247;

    private const int HashLength = 16;

    /// <summary>
    /// Removes the quoting and replaces the characters that cannot be part of an object name or
    /// a file name.
    /// </summary>
    /// <param name="segment">The segment, with or without identifier quotes.</param>
    /// <returns>The segment usable by every supported file system.</returns>
    /// <exception cref="ArgumentNullException">When <paramref name="segment"/> is null.</exception>
    public static string Sanitize(string segment)
    {
        ArgumentNullException.ThrowIfNull(segment);
        // An empty segment is returned empty, not as "_", so the caller gets back what it passed
        // in.
        if (segment.Length == 0)
        {
            return segment;
        }

        // Only outer quote characters, spaces and tabs are trimmed; brackets inside the name are
        // replaced by the loop below.
        var unquoted = segment.Trim('[', ']', '"', '\'', '`', ' ', '\t');
        var invalid = System.IO.Path.GetInvalidFileNameChars();
        var builder = new StringBuilder(unquoted.Length);
        foreach (var character in unquoted)
        {
            var problematic = char.IsControl(character)
                || Array.IndexOf(invalid, character) >= 0
                || character is '/' or '\\' or ':' or '*' or '?' or '"' or '<' or '>' or '|' or '[' or ']';
            builder.Append(problematic ? '_' : character);
        }

        // Trailing dots and spaces are removed because some file systems drop them, which would
        // make two names map to one file.
        var sanitized = builder.ToString().TrimEnd('.', ' ');
        // A segment made only of quotes, dots or spaces becomes "_" so it never turns into an
        // empty path segment.
        return sanitized.Length == 0 ? "_" : sanitized;
    }

    /// <summary>
    /// Shortens a stem longer than <see cref="MaxStemBytes"/> UTF-8 bytes so it, a <c>~</c>
    /// separator and a 16 character hash fit within that bound.
    /// </summary>
    /// <param name="stem">The stem to bound.</param>
    /// <param name="objectName">The name the object was parsed with, used to build the hash.</param>
    /// <returns>The bounded stem.</returns>
    /// <remarks>
    /// Stems over <see cref="MaxStemBytes"/> become their longest complete-character prefix
    /// followed by <c>~</c> and the first 16 hex characters of the SHA-256 of the object name,
    /// so the truncated objects that collide still get distinct files.
    /// </remarks>
    public static string BoundStem(string stem, string objectName)
    {
        ArgumentNullException.ThrowIfNull(stem);
        ArgumentNullException.ThrowIfNull(objectName);
        if (Encoding.UTF8.GetByteCount(stem) <= MaxStemBytes)
        {
            return stem;
        }

        var digest = Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(objectName)))[..HashLength];

        // 230 bytes of prefix, plus "~" and 16 hex characters, comes to 247, which is
        // MaxStemBytes.
        const int reservedHashBytes = 230;
        var accumulated = 0;
        var utf16Length = 0;
        // Walking by rune keeps a multi-byte character or surrogate pair whole, so the cut never
        // splits a UTF-8 sequence.
        foreach (var rune in stem.EnumerateRunes())
        {
            if (accumulated + rune.Utf8SequenceLength > reservedHashBytes)
            {
                break;
            }

            accumulated += rune.Utf8SequenceLength;
            utf16Length += rune.Utf16SequenceLength;
        }

        // utf16Length counts chars, not bytes, so slicing the string at that point stays on a
        // character boundary.
        return $"{stem[..utf16Length]}~{digest}";
    }
}
