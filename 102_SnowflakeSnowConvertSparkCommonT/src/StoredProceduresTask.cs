/*
 * Writes stored-procedure setup scripts for Scala and Python entry points. For each language, it
 * reads the entry point names from SProcEntryPoints.txt in the input folder. It also looks for the
 * first .jar (Scala) or .zip (Python) archive in that folder. Only when both are present does it
 * run StoredProceduresGenerator and write <Language>SetupProcedures.sql into the output's Sql
 * folder. The same entry point list serves both languages, and ExecuteTask reports success even
 * when nothing is written.
 */
namespace Snowflake.SnowConvert.SparkCommon.Tasks;

using System.Text;
using Microsoft.Extensions.Logging;
using static Miberia.Common.Tasks.EFCustomTask;
using SparkCommon.Contracts;
using Logging.FileId;

/// <summary>
/// Task executed to generate stored procedures for both
/// Python and Scala entry points.
/// </summary>
public class StoredProceduresTask : CustomTaskBase
{
    private readonly string outputPath;

    [TaskParam(Required = true)]
    private string inputPath;

    [TaskParam(Required = true)]
    private IFileIdStorage fileIdStorage;

    public StoredProceduresTask(string outputPath) : base("Creation of stored procedures for entry points")
    {
        this.outputPath = outputPath;
    }

    public override bool ExecuteTask()
    {
        ProcessEntryPoint(Language.Scala);
        ProcessEntryPoint(Language.Python);
        
        return true;
    }

    private void ProcessEntryPoint(Language entryPointLanguage)
    {
        
        // The file is read again for each language call.
        var entryPointsTxtPath = Path.Combine(inputPath, "SProcEntryPoints.txt");
        var entryPoints = GetEntryPoints(entryPointsTxtPath);

        var compressedFile = GetCompressedFile(entryPointLanguage);

        // FirstOrDefault returns null when no archive matches, and that counts as unavailable.
        var compressAvailable = !string.IsNullOrEmpty(compressedFile);

        // An empty or unreadable entry point list, or a missing archive, silently skips this
        // language.
        if (entryPoints.Any() && compressAvailable)
        {
            var generator = new StoredProceduresGenerator(entryPoints, entryPointLanguage, compressedFile, Logger);
            var content = generator.CreateStoredProcedures();
            var outputSqlPath = Path.Combine(outputPath, "Sql");

            Directory.CreateDirectory(outputSqlPath);
            var entryFilesName = entryPointLanguage.ToString();
            using FileStream fs = File.Create(Path.Combine(outputSqlPath, $"{entryFilesName}SetupProcedures.sql"));
            byte[] author = new UTF8Encoding(true).GetBytes(content);
            fs.Write(author, 0, author.Length);
        }
    }

    private IList<string> GetEntryPoints(string filePath)
    {
        var fileId = fileIdStorage.Get(filePath);
        try
        {
            // Each line becomes one entry point, blank lines included. ToList forces the whole
            // read inside the try.
            var entryPoints = File.ReadLines(filePath).ToList();
            Logger.LogInformation($"Loading entry points file: {{FileId}} completed", fileId);

            return entryPoints;
        }
        catch (Exception ex)
        {
            Logger.LogWarning(ex, "Loading entry points file: {FileId} failed", fileId);
            // A read failure is downgraded to a warning, and the empty list makes the caller write
            // nothing.
            return Array.Empty<string>();
        }
    }

    /// <summary>
    /// Given a language returns the compressed output file (.jar for Scala, .zip otherwise),
    /// or null if there is no such file.
    /// </summary>
    private string GetCompressedFile(Language entryPointLanguage)
    {
        var outputExtension = entryPointLanguage == Language.Scala ? ".jar" : ".zip";
        // Only the top folder is searched. When several archives match, the pick depends on the
        // file system's listing order.
        return Directory.GetFiles(inputPath, $"*{outputExtension}", SearchOption.TopDirectoryOnly).FirstOrDefault();
    }
}
