using ConcurrentCollections;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;
using System.IO.Abstractions;
using System.Reflection;
using Zenletia.Common.Text;
using Miberia.Snow.Assessment;
using Miberia.SnowFlake.Script.Ast;

namespace Miberia.Snow.Common;

/// <summary>
/// Manages the collection and serialization of Snowflake COPY INTO statements for external tables.
/// </summary>
/// <remarks>
/// <para>
/// This class handles the Ingestion.sql file generation. It collects
/// SfCopyInto nodes encountered during parsing and serializes them.
/// </para>
/// <para>
/// Thread safety is guaranteed through use of ConcurrentHashSet collections.
/// </para>
/// </remarks>
[Export(typeof(IExternalTableManager))]
public class ExternalTableManager : IExternalTableManager
{
    private readonly IFileSystem fileSystem;
    private readonly IPrettyPrinterService prettyPrinterService;
    private readonly IMigrationDataService migrationDataService;
    /// <summary>
    /// Output goes to &lt;assembly directory&gt;/&lt;OutputPath&gt;/External Table
    /// Ingestion/Ingestion.sql.
    /// </summary>
    private string FolderName = "External Table Ingestion";
    private string FileName = "Ingestion.sql";
    SfsEmit SfsEmit = SfsEmit.Instance;

    /// <summary>
    /// Collection of COPY INTO statements for external tables.
    /// Thread-safe concurrent collection for parallel parsing.
    /// </summary>
    private ConcurrentHashSet<SfCopyInto> CopyIntos = new ConcurrentHashSet<SfCopyInto>();

    /// <summary>
    /// Initializes a new instance of the <see cref="ExternalTableManager"/> class.
    /// </summary>
    /// <param name="fileSystem">The file system abstraction for file operations.</param>
    /// <param name="prettyPrinterService">Service for formatting SQL output.</param>
    /// <param name="migrationDataService">Service providing migration configuration and paths.</param>
    [ImportingConstructor]
    public ExternalTableManager(IFileSystem fileSystem, IPrettyPrinterService prettyPrinterService, IMigrationDataService migrationDataService)
    {
        this.migrationDataService = migrationDataService;
        this.prettyPrinterService = prettyPrinterService;
        this.fileSystem = fileSystem;
    }

    /// <summary>
    /// Serializes the collected COPY INTO statements to the Ingestion.sql file.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This method:
    /// 1. Creates the output directory if it doesn't exist
    /// 2. Serializes each collected COPY INTO statement
    /// 3. Pretty-prints the SQL for readability
    /// 4. Writes statements separated by blank lines
    /// </para>
    /// <para>
    /// If no COPY INTO statements were collected, no file is created.
    /// </para>
    /// </remarks>
    public void Serialize()
    {
        // With nothing collected, no folder or file is created, so an Ingestion.sql written
        // earlier stays in place.
        if (CopyIntos.Count == 0)
            return;

        var assemblyLocation = fileSystem.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        // If OutputPath is rooted, Path.Combine drops the assembly directory and the output lands
        // under OutputPath itself.
        var dmsExternalTableDirectory = fileSystem.Path.Combine(assemblyLocation, this.migrationDataService.OutputPath, FolderName);
        var resultFile = fileSystem.Path.Combine(dmsExternalTableDirectory, FileName);
        fileSystem.Directory.CreateDirectory(dmsExternalTableDirectory);
        // FileMode.Create truncates an existing file, so each call rewrites the whole set rather
        // than appending. FileShare.None keeps others from opening the file until the writer is
        // disposed.
        using var downloadResult = new FileStream(resultFile, FileMode.Create, FileAccess.Write, FileShare.None, 81920);
        // Written as UTF-8 without a byte order mark.
        using var downloadResultWriter = new StreamWriter(downloadResult, new System.Text.UTF8Encoding(false));

        // A hash set has no defined order, so statements can appear in the file in a different
        // order from how they were added.
        foreach (var copyInto in CopyIntos)
        {
            // Each statement is wrapped in a terminated statement before pretty-printing, and a
            // blank line follows each one.
            var copyIntoStatement = SfsEmit.StatWithTermination(copyInto);

            var logFileContent = prettyPrinterService.PrettyPrintCode(copyIntoStatement);
            downloadResultWriter.WriteLine(logFileContent);
            downloadResultWriter.WriteLine();
        }
    }

    /// <summary>
    /// Adds a COPY INTO statement to the collection for later serialization.
    /// </summary>
    /// <param name="copyInto">The SfCopyInto node to add.</param>
    /// <remarks>
    /// This method is thread-safe and can be called from parallel parsing workers.
    /// </remarks>
    public void AddCopyInto(SfCopyInto copyInto)
    {
        // An item equal to one already held is not added again, whichever worker adds it.
        CopyIntos.Add(copyInto);
    }
}
