using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.IO.Abstractions;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
///     Serves the testbed's Excel data sources the way the fixture expects them: each Excel
///     source is written to a real <c>.xlsx</c> workbook the reader can open, carrying the
///     rows, the columns, the mapped cell kinds, the declared sheet name and the header row.
/// </summary>
/// <remarks>
///     The layout is read from the state's manifest. A table is served only when the layout is
///     servable (<see cref="ExcelFileLayoutState.IsServable" />), it has an artifacts path and
///     its file name is a safe file name; otherwise it keeps the CSV it was seeded with and its
///     fallback reason is reported as a warning.
/// </remarks>
internal sealed class ExcelWorkbookEmitter
{
    /// <summary>
    ///     The head of every fallback reason for a table the emitter cannot serve as a
    ///     workbook.
    /// </summary>
    internal const string CsvFallbackPhrase = "it is written as a CSV instead";

    private readonly IFileSystem _fileSystem;

    private readonly IReadOnlyDictionary<string, SheetTarget> _targets;
    private readonly IReadOnlyDictionary<string, string> _unservable;

    // One workbook carries every table sheet pointing at it, and tables emit concurrently, so
    // each emit registers its finished sheet here — keyed by the decided workbook path — and
    // WriteAsync assembles the workbooks once the run has drained. Each workbook's sheets are
    // kept with their order so they assemble in a stable order.
    private readonly ConcurrentDictionary<string, ConcurrentBag<(int Order, ExcelWorkbookWriter.Sheet Sheet)>>
        _collected = new(StringComparer.Ordinal);

    /// <summary>
    ///     Decides every workbook the run will write and the target each sheet goes to,
    ///     from the state alone.
    /// </summary>
    internal ExcelWorkbookEmitter(IFileSystem fileSystem, TestbedState state, string projectRoot)
    {
        _fileSystem = fileSystem;

        var servable = new List<ServableSheet>();
        var unservable = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (var table in state.Tables)
        {
            if (table.ExcelFile is not { } layout)
            {
                continue;
            }

            if (ServableSheetOf(table, layout) is { } sheet)
            {
                servable.Add(sheet);
            }
            else
            {
                // Only the first warning is kept when two tables share a name ignoring case; a
                // table absent from both maps was never an Excel source.
                unservable.TryAdd(table.Object, UnservableWarning(table.Object, layout));
            }
        }

        var targets = new Dictionary<string, SheetTarget>(StringComparer.OrdinalIgnoreCase);
        // Tables sharing a workbook key collect into one file, so the key is compared ordinally
        // while table names are compared ignoring case; "Sales" and "sales" as keys make two
        // workbooks.
        foreach (var group in servable.GroupBy(static sheet => sheet.Layout!.WorkbookKey,
                     StringComparer.Ordinal))
        {
            // The path comes from the ordinally first table of the group, so every sheet of the
            // workbook agrees on one file however the state lists the tables and whichever
            // artifacts path the others carry.
            var winner = group.OrderBy(static sheet => sheet.Table.Object, StringComparer.Ordinal).First();
            var workbookPath = fileSystem.Path.Combine(projectRoot, winner.ArtifactsPath!,
                "testbed", winner.FileName!);
            foreach (var sheet in group)
            {
                // TryAdd keeps the first target for table names differing only in case, matching
                // the case-insensitive lookups in LayoutOf, WorkbookPathOf and Collect.
                targets.TryAdd(sheet.Table.Object,
                    new SheetTarget(workbookPath, sheet.SheetName!, sheet.Layout!, CellKinds(sheet.Table)));
            }
        }

        _targets = targets;
        _unservable = unservable;
    }

    /// <summary>
    ///     The serving layout recorded for the Excel source <paramref name="tableObject" />,
    ///     or null when the emitter did not take the table over.
    /// </summary>
    internal ExcelFileLayoutState? LayoutOf(string tableObject)
        => _targets.GetValueOrDefault(tableObject)?.Layout;

    /// <summary>
    ///     Absolute path of the workbook the table is written to: every table serving a manager
    ///     of the same workbook key collects into one file. Null when the table is not served.
    /// </summary>
    internal string? WorkbookPathOf(string tableObject)
        => _targets.GetValueOrDefault(tableObject)?.WorkbookPath;

    /// <summary>
    ///     The fallback reason for a table the emitter did not take over, or null when the
    ///     table is served from a workbook (or was never an Excel source at all).
    /// </summary>
    internal string? UnservableWarningOf(string tableObject)
        => _unservable.GetValueOrDefault(tableObject);

    /// <summary>
    /// Widens a table scope so that touching one sheet pulls in every table writing to the same
    /// workbook, since a partial run would otherwise assemble a file missing those sheets. A null
    /// scope means everything and stays null.
    /// </summary>
    internal HashSet<string>? WithWholeWorkbooks(HashSet<string>? scope)
    {
        if (scope is null)
        {
            return null;
        }
        var workbooks = _targets
            .Where(t => scope.Contains(t.Key))
            .Select(static t => t.Value.WorkbookPath)
            .ToHashSet();
        // The copy keeps the caller's comparer, so an expanded scope matches names the same way
        // the original did.
        var expanded = new HashSet<string>(scope, scope.Comparer);
        expanded.UnionWith(_targets
            .Where(t => workbooks.Contains(t.Value.WorkbookPath))
            .Select(static t => t.Key));
        return expanded;
    }

    /// <summary>
    ///     Registers one table's finished rows for assembly at the end of the run, returning
    ///     the workbook the data source must point at (null for a table this emitter does not
    ///     serve). <paramref name="order" /> places the sheet inside its workbook, so a file
    ///     with several sheets assembles in a stable order.
    /// </summary>
    internal string? Collect(TableData table, int order)
    {
        if (!_targets.TryGetValue(table.Object, out var target))
        {
            return null;
        }

        // A column with no recorded classification, such as one added after seeding, falls back to
        // Text rather than failing.
        var kinds = new List<ExcelCellKind>();
        kinds.AddRange(table.Columns
            .Select(column => target.KindByColumn.GetValueOrDefault(
                IdentifierNormalizer.StripPart(column), ExcelCellKind.Text)));
        var columnKinds = new ReadOnlyCollection<ExcelCellKind>(kinds);

        // The bag is created once per workbook path; concurrent emits for sibling sheets append to
        // the same bag without locking.
        _collected.GetOrAdd(target.WorkbookPath, static _ => [])
            .Add((order, new ExcelWorkbookWriter.Sheet(target.SheetName, target.Layout.HeaderRow,
                table.Columns, columnKinds, table.Rows)));
        return target.WorkbookPath;
    }

    /// <summary>
    ///     Writes every collected workbook through the given file-write callback, creating
    ///     each workbook's parent directory before the write.
    /// </summary>
    internal async Task WriteAsync(Func<string, byte[], CancellationToken, Task> writeFile,
                                   CancellationToken cancellationToken)
    {
        var writer = new ExcelWorkbookWriter();
        // Workbooks are written in ordinal path order and sheets by their order number, so
        // repeated runs produce the same files in the same sequence. Two sheets with equal order
        // keep no guaranteed relative position.
        foreach (var (workbookPath, sheets) in _collected.OrderBy(static w => w.Key, StringComparer.Ordinal))
        {
            var directory = _fileSystem.Path.GetDirectoryName(workbookPath);
            // A bare file name has no directory part, so nothing is created for it.
            if (!string.IsNullOrEmpty(directory))
            {
                _fileSystem.Directory.CreateDirectory(directory);
            }

            // Sheets are materialised into a list before writing, so the writer sees a fixed
            // snapshot of the bag.
            await writeFile(workbookPath,
                writer.Write(sheets.OrderBy(static sheet => sheet.Order).Select(static sheet => sheet.Sheet)
                    .ToList()),
                cancellationToken);
        }
    }

    /// <summary>
    ///     The servable layout of one Excel source: a servable layout with a sheet name, a
    ///     table with an artifacts path and a safe file name.
    /// </summary>
    private static ServableSheet? ServableSheetOf(TestbedTableState table, ExcelFileLayoutState layout)
    {
        // All three must hold: a servable layout with a sheet, an artifacts path, and a file name
        // that SafeFileName accepts; any missing one sends the table to the CSV fallback.
        if (layout is { IsServable: true, Sheet: { } sheet }
            && table.ArtifactsPath is { } artifactsPath
            && TestbedGenerator.SafeFileName(layout.FileName) is { } fileName)
        {
            return new ServableSheet(table, layout, sheet, artifactsPath, fileName);
        }

        return null;
    }

    /// <summary>
    /// Ends with CsvFallbackPhrase so callers can recognise a fallback reason by that phrase.
    /// </summary>
    private static string UnservableWarning(string tableObject, ExcelFileLayoutState layout)
        => $"Excel file '{tableObject}' ({layout.ConnectionManagerName} in {layout.PackagePath}) has a " +
           $"layout the writer cannot produce (sheet '{layout.Sheet}', file name '{layout.FileName}'); " +
           $"{CsvFallbackPhrase}.";

    private static Dictionary<string, ExcelCellKind> CellKinds(TestbedTableState table)
        => table.Columns.GroupBy(column => IdentifierNormalizer.StripPart(column.Name),
                StringComparer.OrdinalIgnoreCase)
            // Duplicate names map to the same schema column; the first classification
            // speaks for the group.
            .ToDictionary(static group => group.Key,
                group => CellKindOf(ColumnDemandBuilder.Classify(group.First())),
                StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Integer and Number both become numeric cells; any kind not listed, including future ones, is
    /// written as text.
    /// </summary>
    private static ExcelCellKind CellKindOf(ValueKind kind) => kind switch
    {
        ValueKind.Integer or ValueKind.Number => ExcelCellKind.Number,
        ValueKind.Boolean => ExcelCellKind.Boolean,
        ValueKind.Date => ExcelCellKind.Date,
        ValueKind.DateTime => ExcelCellKind.Datetime,
        _ => ExcelCellKind.Text,
    };

    private sealed record SheetTarget(string WorkbookPath, string SheetName, ExcelFileLayoutState Layout,
        IReadOnlyDictionary<string, ExcelCellKind> KindByColumn);

    private sealed record ServableSheet(TestbedTableState Table, ExcelFileLayoutState Layout, string SheetName,
        string ArtifactsPath, string FileName);
}
