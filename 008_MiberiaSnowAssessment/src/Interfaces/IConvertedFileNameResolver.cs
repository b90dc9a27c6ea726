namespace Miberia.Snow.Assessment.Interfaces;

/// <summary>
/// Resolves input file paths to their corresponding converted output paths.
/// </summary>
public interface IConvertedFileNameResolver
{
    /// <summary>
    /// Gets the converted file name from the current file path.
    /// </summary>
    /// <param name="currentFilePath">The current file path (may be relative or absolute).</param>
    /// <returns>The converted file path.</returns>
    string GetOutputFileName(string currentFilePath);
}
