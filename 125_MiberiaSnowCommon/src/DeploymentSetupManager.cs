/*
 * Accumulates setup statements and top-of-script comments from across the conversion and writes
 * them into one Setup.sql under the migration output folder. AddStatement and AddComment fill two
 * concurrent bags, which are the only shared state. Serialize reads both bags to write the file,
 * and Store and Restore copy them to and from a checkpoint repository. The class is exported under
 * both of its interfaces.
 */
namespace Miberia.Snow.Common;

using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using System.IO.Abstractions;
using System.Reflection;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Utils;
using Miberia.SnowFlake.Script.Ast;
using global::SnowFlake.Common.Script.Ast;

[Export(typeof(IDeploymentSetupManager))]
[Export(typeof(ILineageCheckpointState))]
public class DeploymentSetupManager : IDeploymentSetupManager, ILineageCheckpointState
{
    // Store keys for the accumulated statements and top-of-script comments.
    public const string StatementsItemName = "Lineage/DeploymentSetup/Statements";
    public const string CommentsItemName = "Lineage/DeploymentSetup/Comments";

    private const string FolderName = "Deployment Setup";
    private const string FileName = "Setup.sql";

    private const string CommentStart = "--";

    private readonly IMigrationDataService migrationDataService;
    private readonly IFileSystem fileSystem;
    private readonly IPrettyPrinterService prettyPrinterService;
    /// <summary>
    /// Both bags are thread-safe but unordered. Serialize and Restore reverse what they enumerate,
    /// which gives insertion order back when a bag yields newest first, as it does for adds from a
    /// single thread.
    /// </summary>
    private readonly ConcurrentBag<IScriptTopLevelElement> statements;
    private readonly ConcurrentBag<string> topOfScriptComments;

    private static readonly SfsEmit Sfs = SfsEmit.Instance;

    [ImportingConstructor]
    public DeploymentSetupManager(IFileSystem fileSystem, IPrettyPrinterService prettyPrinterService,
        IMigrationDataService migrationDataService)
    {
        this.fileSystem = fileSystem;
        this.prettyPrinterService = prettyPrinterService;
        this.migrationDataService = migrationDataService;
        this.statements = new ConcurrentBag<IScriptTopLevelElement>();
        this.topOfScriptComments = new ConcurrentBag<string>();
    }

    public void AddStatement(IScriptTopLevelElement statement)
    {
        statements.Add(statement);
    }

    public void AddComment(string message)
    {
        // A null message throws here. "drop x" becomes "-- drop x" and "--drop x" is kept
        // unchanged, so every stored entry starts with the SQL comment marker.
        if (!message.StartsWith(CommentStart))
        {
            message = $"{CommentStart} {message}";
        }

        topOfScriptComments.Add(message);
    }

    public void Serialize()
    {
        // With no statements nothing is written, even if comments were added, and any earlier
        // Setup.sql is left as it is.
        if (statements.Count == 0)
        {
            return;
        }
        var executingDir = fileSystem.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        // The file lands in <assembly directory>/<OutputPath>/Deployment Setup/Setup.sql. If
        // OutputPath is rooted, Path.Combine discards the assembly directory.
        var directoryPath = fileSystem.Path.Combine(executingDir!, migrationDataService.OutputPath, FolderName);
        var filePath = fileSystem.Path.Combine(directoryPath, FileName);
        // This creates the folder chain if it is missing, and the StreamWriter below then
        // overwrites any existing file.
        fileSystem.Directory.CreateDirectory(directoryPath);
        using StreamWriter file = new StreamWriter(filePath);
        // Comments come first, in bag enumeration order, each on its own line.
        foreach (var message in topOfScriptComments)
        {
            file.WriteLine(message);
        }

        // Reversing the bag's newest-first enumeration writes statements in the order they were
        // added. Each one is terminated, pretty-printed and followed by a blank line.
        foreach (var statement in statements.Reverse())
        {
            var terminatedStatement = Sfs.StatWithTermination(statement, true);
            var prettyStatement = this.prettyPrinterService.PrettyPrintCode(terminatedStatement);
            file.WriteLine(prettyStatement);
            file.WriteLine();
        }
    }

    /// <summary>
    /// Snapshot the accumulated statements and comments into the repository.
    /// </summary>
    public void Store(Repository repository)
    {
        // ToList copies the current contents in enumeration order, so later adds do not change the
        // stored lists.
        repository.Store(StatementsItemName, statements.ToList());
        repository.Store(CommentsItemName, topOfScriptComments.ToList());
    }

    /// <summary>
    /// Rehydrate from a checkpoint, adding the stored statements and comments back in reverse order.
    /// </summary>
    public void Restore(Repository repository)
    {
        if (LineageCheckpoint.TryRetrieve<List<IScriptTopLevelElement>>(repository, StatementsItemName,
                out var storedStatements))
        {
            // Stored lists hold enumeration order, which is newest first for adds from a single
            // thread. Re-adding [c, b, a] reversed, as a, b, c, rebuilds a bag that enumerates c,
            // b, a again. Restored items join whatever the bags already hold.
            foreach (var statement in storedStatements!.Reverse<IScriptTopLevelElement>())
            {
                statements.Add(statement);
            }
        }

        // A missing comments item is skipped on its own, independent of the statements item.
        if (LineageCheckpoint.TryRetrieve<List<string>>(repository, CommentsItemName, out var storedComments))
        {
            foreach (var comment in storedComments!.Reverse<string>())
            {
                topOfScriptComments.Add(comment);
            }
        }
    }
}
