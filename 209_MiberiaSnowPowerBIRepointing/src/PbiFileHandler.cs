/*
 * Static file-system helpers for the repointing run. They build sanitized paths for extracted SQL
 * files, prepare and remove working directories, find .pbit templates recursively and unpack them
 * as zip archives. The JSON writers all funnel into WriteInternalJsonFile, which writes UTF-16
 * little-endian text without a byte order mark. ReadAllTextFromFileWithUnicode reads that same
 * encoding back.
 */
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Miberia.Snow.PowerBIRepointing;

public static class PbiFileHandler
{
    /// <summary>
    /// Invalid name characters are taken once from the real file system of the running platform.
    /// </summary>
    private static readonly FileNameSanitizer DefaultSanitizer = new(new System.IO.Abstractions.FileSystem());
    private const string BaseExtractedQueryName = "InlineSql";

    /// <summary>
    /// Returns the extracted SQL file path for the query.
    /// </summary>
    /// <param name="pbitFileName">The template file name.</param>
    /// <param name="pathForQueries">The directory that holds the extracted queries.</param>
    /// <param name="queryName">The query name.</param>
    /// <returns>The extracted SQL file path.</returns>
    public static string GetExtractedSqlFileNamePath(string pbitFileName, string pathForQueries, string queryName)
    {
        // Both parts are sanitized so separators cannot create subdirectories. For example,
        // template 'Sales/Q1' and query 'Orders' give InlineSql_Sales_x2F_Q1_Orders.sql inside
        // pathForQueries.
        var sanitizedPbitFileName = SanitizeFileName(pbitFileName);
        var sanitizedQueryName = SanitizeFileName(queryName);
        var extractedSqlFileName =
            $"{BaseExtractedQueryName}_{sanitizedPbitFileName}_{sanitizedQueryName}.sql";
        return Path.Combine(pathForQueries, extractedSqlFileName);
    }

    /// <summary>
    /// Returns the extracted SQL file path relative to the output directory.
    /// </summary>
    /// <param name="pbitFileName">The template file name.</param>
    /// <param name="queryName">The query name.</param>
    /// <returns>The relative extracted SQL file path.</returns>
    public static string GetExtractedSqlRelativeFileName(string pbitFileName, string queryName) =>
        GetExtractedSqlFileNamePath(pbitFileName, PbiNameConstants.PowerBiSqlQueriesDirName, queryName);

    /// <summary>
    /// Sanitize the input to be file system friendly.
    /// </summary>
    /// <param name="fileName">The input to sanitize.</param>
    /// <returns>The sanitized input.</returns>
    public static string SanitizeFileName(string fileName) => DefaultSanitizer.SanitizeFileName(fileName);

    /// <summary>
    /// The three writers below differ only in the base folder and file name joined with
    /// tempDataDirName. Only the data model schema override is written indented.
    /// </summary>
    public static void WritePreExistingUnappliedChangesFile(string fileName, JsonNode parsedUnappliedChanges,
        string tempDataDirName, string unappliedChangesFileName) =>
        WriteInternalJsonFile(Path.Combine(fileName, tempDataDirName, unappliedChangesFileName),
            parsedUnappliedChanges);

    public static void WriteNewFileUnappliedChangesFileName(string fullDataModelSchemaPath,
        JsonNode unappliedChangedContents, string tempDataDirName, string unappliedChangesFileName) =>
        WriteInternalJsonFile(Path.Combine(fullDataModelSchemaPath, tempDataDirName, unappliedChangesFileName),
            unappliedChangedContents);

    public static void OverrideDataModelSchemaRepointedFile(string outputDataModelSchemaPath,
        JsonNode dataModelSchemaContents, string tempDataDirName, string dataModelSchemaFileName) =>
        WriteInternalJsonFile(Path.Combine(outputDataModelSchemaPath, tempDataDirName, dataModelSchemaFileName),
            dataModelSchemaContents, true);

    /// <summary>
    /// Cleanup instances of any temporary directory.
    /// </summary>
    /// <param name="path">The path of the temporary directory to delete.</param>
    public static void CleanupTemporaryDirectories(string path)
    {
        // A missing directory is a no-op; otherwise the whole tree is deleted recursively.
        if (!Directory.Exists(path))
        {
            return;
        }

        Directory.Delete(path, true);
    }

    public static void DeleteOrCreateDirectory(string powerBiRepointingFolderInOutput)
    {
        // Either way this ends with an empty directory, because existing contents are wiped
        // recursively before it is recreated.
        if (Directory.Exists(powerBiRepointingFolderInOutput))
        {
            Directory.Delete(powerBiRepointingFolderInOutput, true);
        }

        Directory.CreateDirectory(powerBiRepointingFolderInOutput);
    }

    public static void CreateDirectoryIfItDoesNotExist(string powerBiRepointingFolderInOutput)
    {
        // Existing contents are left in place.
        if (Directory.Exists(powerBiRepointingFolderInOutput))
        {
            return;
        }

        Directory.CreateDirectory(powerBiRepointingFolderInOutput);
    }

    public static void WriteInternalJsonFile(string filePathToOverrideFileChanges, JsonNode parsedJsonChanges, bool indented = false)
    {
        // The node is serialized as UTF-8 into memory, decoded to a string, and written as UTF-16
        // little-endian without a BOM. FileMode.Create truncates any existing file. The relaxed
        // encoder leaves non-ASCII and HTML-sensitive characters unescaped.
        var memoryStream = new MemoryStream();
        var writerOptions = new JsonWriterOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            Indented = indented
        };
        using Utf8JsonWriter writer = new(memoryStream, writerOptions);
        using var fs = new FileStream(filePathToOverrideFileChanges, FileMode.Create);
        using var outputStreamJsonFile = new StreamWriter(fs, new UnicodeEncoding(bigEndian:
            false, byteOrderMark: false));
        parsedJsonChanges.WriteTo(writer);
        // The flush must come before ToArray, or JSON still buffered in the writer would be
        // missing from the bytes read.
        writer.Flush();
        // The StreamWriter, declared last, is disposed first, which flushes this text into the
        // file stream before that stream closes.
        outputStreamJsonFile.Write(Encoding.UTF8.GetString(memoryStream.ToArray()));
    }

    public static string GetFileNameWithoutExtension(string currentPbitFilePath)
    {
        return Path.GetFileNameWithoutExtension(currentPbitFilePath);
    }

    public static string PathCombine(string firstPath, string secondPath)
    {
        return Path.Combine(firstPath, secondPath);
    }

    public static void ExtractZipFileToDirectory(string currentFilePath, string temporaryUncompressedFilesFolder)
    {
        // Extraction without the overwrite option throws if a target file already exists, so the
        // folder must not already hold the archive's files.
        ZipFile.ExtractToDirectory(currentFilePath, temporaryUncompressedFilesFolder);
    }

    public static string GetFileNameWithExtension(string currentFilePath)
    {
        return Path.GetFileName(currentFilePath);
    }

    public static string[] GetProjectPbitFiles(string inputPath)
    {
        // Searches every subdirectory, not just the top level.
        return Directory.GetFiles(inputPath, "*.pbit", SearchOption.AllDirectories);
    }

    public static string ReadAllTextFromFileWithUnicode(string filePath)
    {
        // Encoding.Unicode is UTF-16 little-endian, matching the output of WriteInternalJsonFile.
        return File.ReadAllText(filePath, Encoding.Unicode);
    }

    public static string GetRelativePathFromFile(string inputDirPath, string currentFilePath)
    {
        return Path.GetRelativePath(inputDirPath, currentFilePath);
    }

    public static bool DoesFileExist(string filePath)
    {
        return File.Exists(filePath);
    }

    public static string PathCombine(string firstPath, string secondPath, string thirdPath)
    {
        return Path.Combine(firstPath, secondPath, thirdPath);
    }
}
