using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;

namespace Snowflake.SnowConvert.EtlToDbt.FileSystem;

/// <summary>
/// Produces a filename-safe variant of identifier-derived names such as CP4D order labels.
/// </summary>
/// <remarks>
/// The invalid-character set is platform-dependent: on Windows <see cref="Path.GetInvalidFileNameChars"/>
/// is a strict superset of the POSIX one. The Windows-specific characters are therefore added
/// explicitly, so a name sanitized on one OS stays valid on the other.
/// </remarks>
[SuppressMessage("ReSharper", "MemberCanBePrivate.Global")]
public static class FileNameSanitizer
{
    // Characters Windows rejects in a filename: path separators, drive and stream markers,
    // wildcards and the shell-redirection set. Kept explicit rather than delegated to the
    // host OS so the sanitizer behaves the same everywhere.
    private static readonly char[] WindowsHostileChars =
    [
        '\\', '/', ':', '*', '?', '"', '<', '>', '|'
    ];

    /// <summary>
    /// Replaces every filename-unsafe character in <paramref name="name"/> with an
    /// underscore, and strips trailing dots and spaces.
    /// </summary>
    /// <param name="name">The identifier-derived name to sanitize.</param>
    /// <param name="stripNonAscii">
    /// Whether non-ASCII characters are replaced too, not just control and invalid
    /// characters. On by default so that accented or CJK text does not end up in a file path.
    /// </param>
    public static string Sanitize(string name, bool stripNonAscii = true)
    {
        // Null or empty input gives "_" so callers always get a usable file name.
        if (string.IsNullOrEmpty(name))
            return "_";

        var invalidChars = Path.GetInvalidFileNameChars();
        var result = new StringBuilder(name.Length);
        foreach (var character in name)
        {
            // Non-ASCII is tested as UTF-16 code units, so each half of a surrogate pair becomes
            // its own underscore; for example "é.txt" gives "_.txt".
            var unsafeCharacter = char.IsControl(character)
                || (stripNonAscii && character >= 128)
                || Array.IndexOf(invalidChars, character) >= 0
                || Array.IndexOf(WindowsHostileChars, character) >= 0;
            result.Append(unsafeCharacter ? '_' : character);
        }

        // Trailing dots and spaces are removed after replacement; a name made only of them, such
        // as "..", gives "_".
        var sanitized = result.ToString().TrimEnd('.', ' ');
        return sanitized.Length == 0 ? "_" : sanitized;
    }
}
