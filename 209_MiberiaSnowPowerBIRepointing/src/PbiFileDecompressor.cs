namespace Miberia.Snow.PowerBIRepointing;

public class PbiFileDecompressor : IRepointingFileHandler
{
    /// <summary>
    /// Lazy initialization for the instance
    /// </summary>
    private static readonly Lazy<PbiFileDecompressor> LazyInstance = new(() =>
    {
        return new PbiFileDecompressor();
    });

    /// <summary>
    /// Singleton instance of the PbiFileDecompressor
    /// </summary>
    /// <remarks>
    /// This instance is thread-safe and lazy-initialized.
    /// </remarks>
    public static PbiFileDecompressor Instance => LazyInstance.Value;

    /// <summary>
    /// Extracts the internal files of a PBIT file into a specified directory.
    /// </summary>
    /// <param name="currentPbitFilePath">The path of the PBIT file.</param>
    /// <param name="powerBiRepointingOutputPath">The output path for the extracted files.</param>
    /// <param name="dataModelSchemaPath">The path of the data model schema file.</param>
    /// <returns>The path of the extracted files.</returns>
    public string DecompressInternalFilesFromPbitFile(string currentPbitFilePath, string powerBiRepointingOutputPath, out string dataModelSchemaPath)
    {
        // The output folder is named after the template file without its extension, so templates
        // with the same name in different folders write to the same place.
        string pbitFileNameWithExtension = PbiFileHandler.GetFileNameWithoutExtension(currentPbitFilePath);

        string fullOutputPath = PbiFileHandler.PathCombine(powerBiRepointingOutputPath, pbitFileNameWithExtension);
        // The output folder is reset before extraction, so files left from an earlier run do not
        // mix with the new contents.
        PbiFileHandler.DeleteOrCreateDirectory(fullOutputPath);

        string temporaryPath = PbiFileHandler.PathCombine(fullOutputPath, "temp_data");
        PbiFileHandler.DeleteOrCreateDirectory(temporaryPath);

        PbiFileHandler.ExtractZipFileToDirectory(currentPbitFilePath, temporaryPath);
        // Only the path is built here; the file's existence is not checked.
        dataModelSchemaPath = PbiFileHandler.PathCombine(temporaryPath, "DataModelSchema");

        return fullOutputPath;
    }
}
