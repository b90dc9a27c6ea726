/*
 * Decides where a converted source file is written and with which extension. GetFilePath mirrors
 * the file's location relative to the input root under the output directory and creates that
 * directory. It then rewrites the extension: .dbxsql becomes .sql, .hql gets .sql appended, and
 * files picked by ShouldPrintDbxToJupyter become .ipynb. That choice depends on the global
 * EnableJupyterConversionManager flag. For .scala, .sql and .dbxsql files it also requires the
 * file to begin with '{'. CreateTextWriter chooses an encrypting writer when a key is supplied.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.Configuration;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Tasks;

using System.Diagnostics.CodeAnalysis;

public static class PrettyPrintTaskHelper
{
    private static readonly char NotebookFirstChar = '{';

    public static TextWriter CreateTextWriter(string outputEncryptionKey)
    {
        // A key that is null, empty or only whitespace selects a plain in-memory StringWriter.
        if (!string.IsNullOrWhiteSpace(outputEncryptionKey))
        {
            return new Miberia.Common.Utils.EncryptionUtils.EncryptedStringWriter(outputEncryptionKey);
        }
        else
        {
            return new StringWriter();
        }
    }

    public static bool ShouldPrintDbxToJupyter(string extension, string filePath)
    {
        var isConversionManagerActive = EnableJupyterConversionManager.IsActive;
        var isSupportedExtension = extension is ".scala" or ".sql" or ".dbxsql";

        // A ".python" file only needs the active flag. The other supported extensions must also
        // start with the notebook character.
        return extension == ".python" && (isConversionManagerActive) ||
               isSupportedExtension && IsValidNotebookFile(filePath) & isConversionManagerActive;
    }

    private static bool IsValidNotebookFile(string filePath)
    {
        using var streamReader = new StreamReader(filePath);
        // We read one char to validate the notebook
        var firstChar = streamReader.Read();
        // An empty file yields -1 and is not a notebook. A file whose first character is
        // whitespace is also rejected.
        if (firstChar == -1)
        {
            return false;
        }
        var parsedFirstChar = Convert.ToChar(firstChar);
        return NotebookFirstChar.Equals(parsedFirstChar);
    }

    public static string GetFilePath(string sourceName, string inputPath, string outputPath)
    {
        var directoryPath = GetOutputDirectoryPath(sourceName, inputPath, outputPath);
        DirectoriesHelper.CreateDirectory(directoryPath);
        var fileName = Path.GetFileName(sourceName);
        var sourceExtension = Path.GetExtension(sourceName);
        var filePath = Path.Combine(directoryPath, fileName);
        // Example: with root /in and output /out, /in/a/b.dbxsql becomes /out/a/b.sql.
        if (sourceExtension.Equals(".dbxsql", StringComparison.OrdinalIgnoreCase))
        {
            filePath = Path.ChangeExtension(filePath, ".sql");
        }

        // Example: x.hql becomes x.hql.sql.
        if (sourceExtension.Equals(".hql", StringComparison.OrdinalIgnoreCase))
        {
            // .hql extension cannot be ignored by certain tools
            // v.sql files are additionally very easily recognized by text editors/tools
            filePath += ".sql";
        }

        // The check uses the original extension, so a .dbxsql notebook first gets .sql and then
        // .ipynb.
        if (ShouldPrintDbxToJupyter(sourceExtension, sourceName))
        {
            filePath = Path.ChangeExtension(filePath, ".ipynb");
        }

        return filePath;
    }

    /// <summary>
    /// Get Output Path for a given Input File
    /// </summary>
    private static string GetOutputDirectoryPath(string filePath, string inputPath, string outputDir)
    {
        // When the input is a single file, its directory serves as the root.
        if (File.Exists(inputPath))
        {
            inputPath = Path.GetDirectoryName(inputPath);
        }

        var inputFullPath = Path.GetFullPath(inputPath);
        // Removes the full input root and the leading separator, leaving a relative part that
        // Path.Combine appends to outputDir. Example: /in/a/b.py with root /in gives "a", so the
        // result is /out/a.
        var directory = Path.GetDirectoryName(filePath)!
            .Replace(inputFullPath, string.Empty).TrimStart(Path.DirectorySeparatorChar);
        return Path.Combine(outputDir, directory);
    }
}
