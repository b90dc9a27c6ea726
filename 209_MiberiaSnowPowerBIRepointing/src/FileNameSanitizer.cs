using System.Text;
using System.IO.Abstractions;

namespace Miberia.Snow.PowerBIRepointing;

/// <summary>
/// Sanitizes names based on the given <see cref="IFileSystem"/>.<br></br><br></br>
/// Note that invalid filename characters are determined by <see cref="IFileSystem"/> at construction time,
/// which means this will sanitize consistently regardless of the file system on which it is executing,
/// but this class should not be expected to follow regular OS rules for sanitizing filenames at runtime.
/// </summary>
public class FileNameSanitizer
{
    /// <summary>
    /// Captured once in the constructor, so later calls never ask the file system again.
    /// </summary>
    private readonly char[] invalidFileNameChars;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="fileSystem">The <see cref="IFileSystem"/> on which to base file name sanitization.</param>
    public FileNameSanitizer(IFileSystem fileSystem)
    {
        ArgumentNullException.ThrowIfNull(fileSystem, nameof(fileSystem));
        invalidFileNameChars = fileSystem.Path.GetInvalidFileNameChars();
    }

    /// <summary>
    /// Sanitizes the provided file name by replacing invalid filename characters (in a cross-platform compatible way) with
    /// safe equivalents and returning the result.
    /// </summary>
    /// <param name="fileName">The file name to sanitize.</param>
    /// <returns>The sanitized file name.</returns>
    public string SanitizeFileName(string fileName)
    {
        // A null or empty name is returned as is, not replaced with a default.
        if (string.IsNullOrEmpty(fileName))
        {
            return fileName;
        }
        StringBuilder sanitized = new(fileName.Length);
        foreach (char current in fileName)
        {
            // Each invalid character becomes "_x", its code as at least two uppercase hex digits,
            // then "_". If ':' is invalid on the file system, "a:b" becomes "a_x3A_b". A character
            // with a code above 0xFF gets more digits.
            if (Array.IndexOf(invalidFileNameChars, current) >= 0)
            {
                sanitized.Append($"_x{(int)current:X2}_"); // Example: "_x2F_" for '/'
            }
            else
            {
                sanitized.Append(current);
            }
        }
        return sanitized.ToString();
    }
}
