namespace Miberia.Snow.Assessment;

/// <summary>
/// Computes a SHA256 checksum of a file on disk, returning null if the file does not exist.
/// </summary>
public interface IFileChecksumComputer
{
    /// <summary>
    /// Computes the SHA256 hash of the file at <paramref name="absolutePath"/>.
    /// </summary>
    /// <param name="absolutePath">Absolute path to the file.</param>
    /// <returns>Lowercase hex SHA256 string, or null if the file does not exist.</returns>
    string ComputeOrNull(string absolutePath);
}
