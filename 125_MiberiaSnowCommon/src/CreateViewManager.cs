/*
 * Collects generated CREATE VIEW nodes in a concurrent set, optionally with the source table each
 * one reads. Serialize later writes one .sql file per view name under a Views folder.
 * GeneratedViews and GeneratedViewDependencies report the same views, and the view-to-table links,
 * as inventory records. AddView can run from several threads. Clear empties both collections, so
 * anything added before it is neither written nor reported.
 */
using System.ComponentModel.Composition;
using Microsoft.Extensions.Logging;
using ConcurrentCollections;
using Zenletia.Common.AST;
using Zenletia.Common.Text;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.SnowFlake.Script.Ast;

namespace Miberia.Snow.Common;

[Export(typeof(ICreateViewManager))]
[Export(typeof(IGeneratedViewsInventory))]
public class CreateViewManager : ICreateViewManager, IGeneratedViewsInventory
{
    private const string ViewsFolderName = "Views";
    private const string SqlExtension = ".sql";
    private readonly System.IO.Abstractions.IFileSystem fileSystem;
    private readonly IPrettyPrinterService prettyPrinterService;
    private readonly ILogger logger;
    private readonly SfsEmit sfsEmit = SfsEmit.Instance;
    private readonly IOutputFilePathProducer outputFilePathProducer;
    private readonly ConcurrentHashSet<SqlCreateView> views = [];
    /// <summary>
    /// Keyed by the simple-qualified view name, ignoring case, so names that differ only in case
    /// share one entry and one table.
    /// </summary>
    private readonly System.Collections.Concurrent.ConcurrentDictionary<string, string> viewToTableMap = new(StringComparer.OrdinalIgnoreCase);

    [ImportingConstructor]
    public CreateViewManager(System.IO.Abstractions.IFileSystem fileSystem, IPrettyPrinterService prettyPrinterService, ILogger logger, IOutputFilePathProducer outputFilePathProducer)
    {
        this.outputFilePathProducer = outputFilePathProducer;
        this.prettyPrinterService = prettyPrinterService;
        this.fileSystem = fileSystem;
        this.logger = logger;
    }

    public void Serialize()
    {
        // With no views, no folder or file is created.
        if (views.Count == 0) return;

        // Groups by the file name each view would get, ignoring case. For example, views named a.b
        // and A_B both map to a_b.sql in that comparison, and they yield a single file.
        foreach (var fileGroup in views.GroupBy(
            view => ToFileSafeName(view.ViewName.GetName(NameFormat.SimpleQualified)) + SqlExtension,
            StringComparer.OrdinalIgnoreCase))
        {
            // A failure in one group is logged and the loop goes on with the next group.
            try
            {
                var fileName = fileGroup.Key;
                var convertedTextsOrdered = fileGroup
                    .Select(view =>
                    {
                        var viewSnowScriptScriptText = sfsEmit.StatWithTermination(view, true);
                        return prettyPrinterService.PrettyPrintCode(viewSnowScriptScriptText);
                    })
                    .OrderBy(
                        text => text,
                        StringComparer.Ordinal);
                // Each view is emitted and pretty-printed, and only the ordinally smallest text of
                // the group is written. The result therefore does not depend on the order in which
                // the views were added.
                var viewText = convertedTextsOrdered.First();
                var reportPath = fileSystem.Path.Combine(ViewsFolderName, fileName);
                var outputPath = outputFilePathProducer.GetOutputPath(ViewsFolderName, fileName);
                WriteViewFile(outputPath, viewText);
                outputFilePathProducer.EnsureOutputCopy(outputPath, reportPath);
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "Error writing generated view file");
            }
        }
    }
    /// <summary>
    /// Returns the ordinally smaller string. For example, existing "T2" and new "T1" give "T1", so
    /// repeated adds settle on one table whatever their order.
    /// </summary>
    private static string FirstInOrdinalOrder(string first, string second)
    {
        return string.CompareOrdinal(second, first) < 0 ? second : first;
    }

    private void WriteViewFile(string filePath, string text)
    {
        var outputDirectory = fileSystem.Path.GetDirectoryName(filePath);
        fileSystem.Directory.CreateDirectory(outputDirectory);

        // FileMode.Create truncates an existing file, and FileShare.None keeps other handles out
        // while writing.
        using var stream = fileSystem.File.Open(
            filePath,
            FileMode.Create,
            FileAccess.Write,
            FileShare.None);
        // Writes UTF-8 without a byte-order mark and ends the text with a newline.
        using var writer = new StreamWriter(stream, new System.Text.UTF8Encoding(false));
        writer.WriteLine(text);
    }

    public void AddView(SqlCreateView createView)
    {
        views.Add(createView);
    }

    public void AddView(SqlCreateView createView, string sourceTableName)
    {
        views.Add(createView);
        var viewFullName = createView.ViewName.GetName(NameFormat.SimpleQualified);
        // Adding the same view again with another table keeps whichever table name comes first in
        // ordinal order.
        viewToTableMap.AddOrUpdate(viewFullName, sourceTableName, (_, existing) => FirstInOrdinalOrder(existing, sourceTableName));
    }

    public void Clear()
    {
        views.Clear();
        viewToTableMap.Clear();
    }

    /// <summary>
    /// Yields one record per collected view, each pointing at the relative path Serialize uses.
    /// Views that share a file each get their own record.
    /// </summary>
    public IEnumerable<SqlObjectItem> GeneratedViews
    {
        get
        {
            foreach (var view in views)
            {
                var viewFullName = view.ViewName.GetName(NameFormat.SimpleQualified);
                var fileSafeName = ToFileSafeName(viewFullName);
                var filePath = Path.Combine(ViewsFolderName, fileSafeName + SqlExtension);
                yield return new SqlObjectItem
                {
                    SQLObjectId = viewFullName,
                    FilePath = filePath,
                    SQLObjectType = "VIEW",
                    Presence = "SNOWFLAKE_ONLY",
                    LineNumber = "1",
                    LinesOfCode = string.Empty,
                    DeploymentOrder = "0"
                };
            }
        }
    }

    public IEnumerable<ObjectDependency> GeneratedViewDependencies
    {
        get
        {
            foreach (var kvp in viewToTableMap)
            {
                // One record per view that was added with a table; IsMissing holds the string
                // "False".
                yield return new ObjectDependency
                {
                    Caller_Id = kvp.Key,
                    Referenced_Id = kvp.Value,
                    IsMissing = false.ToString()
                };
            }
        }
    }

    /// <summary>
    /// Dots become underscores, and characters invalid in file names on the current platform are
    /// dropped. For example, "sch.my:view" gives "sch_myview" on Windows, where ':' is invalid.
    /// </summary>
    private static string ToFileSafeName(string viewFullName)
    {
        var builder = new System.Text.StringBuilder(viewFullName.Length);
        var invalidFileNameChars = Path.GetInvalidFileNameChars();

        foreach (var ch in viewFullName)
        {
            if (ch == '.')
            {
                builder.Append('_');
                continue;
            }

            if (Array.IndexOf(invalidFileNameChars, ch) >= 0)
                continue; // Skip problematic chars

            builder.Append(ch);
        }

        return builder.ToString();
    }
}
