/*
 * Produces workbook test inputs for an SSIS script task. Build skips scripts that make HTTP calls,
 * keeps listings inside a foreach loop whose pattern ends in an Excel extension, and asks the
 * folder resolver for candidate folders. Each listing-folder pair then goes through Entry. Entry
 * reads the workbook the loop opens, builds the value scope for the loop body, reads the command
 * and sink, and merges location, workbook and command issues into one entry under a single
 * package-scoped header.
 */
using System.ComponentModel.Composition;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.ScriptFiles;

/// <summary>
/// Builds one workbook input per listing of an Excel workbook. A script with more such workbooks produces more than
/// one.
/// </summary>
[Export(typeof(ISsisScriptWorkbookInputFileBuilder))]
public sealed class SsisScriptWorkbookInputFileBuilder : ISsisScriptWorkbookInputFileBuilder
{
    /// <summary>The extensions a workbook may carry.</summary>
    private static readonly string[] WorkbookExtensions = [".xlsx", ".xlsm", ".xls"];

    private readonly ISsisScriptInputFolderResolver folders;
    private readonly ISsisWorkbookReader workbooks;
    private readonly ISsisScriptCommandReader commands;
    private readonly ISsisBulkCopySinkBuilder sinks;

    /// <summary>Initializes a new instance of the <see cref="SsisScriptWorkbookInputFileBuilder" /> class.</summary>
    [ImportingConstructor]
    public SsisScriptWorkbookInputFileBuilder(ISsisScriptInputFolderResolver folders, ISsisWorkbookReader workbooks, ISsisScriptCommandReader commands, ISsisBulkCopySinkBuilder sinks)
    {
        this.folders = folders;
        this.workbooks = workbooks;
        this.commands = commands;
        this.sinks = sinks;
    }

    /// <inheritdoc />
    public IReadOnlyList<TestbedScriptInputFile> Build(DtsxControlFlowExecutable task, SsisScriptSource script, SsisScriptTrees trees, SsisPreConversionAssessmentContext ctx)
    {
        if (script.MakesHttpCalls)
        {
            return [];
        }

        // The extension test ignores case, so a pattern like "*.XLSX" qualifies; listings without
        // a loop are dropped before folder resolution.
        var loops = folders.Candidates(script.Listings.Where(listing => listing.Loop is not null && WorkbookExtensions.Any(extension =>
                listing.Pattern.EndsWith(extension, StringComparison.OrdinalIgnoreCase))), task, ctx);

        if (loops.Count == 0)
        {
            return [];
        }

        // One header serves every entry; a task whose reference id yields null gets an empty id.
        var file = new SsisScriptInputFileHeader(
            SsisFlatFileIdentity.PackageScopePath(ctx.PackageKey),
            task.RefId.Value.AsString() ?? string.Empty,
            TestbedScriptFileFormat.Xlsx);

        var entries = new List<TestbedScriptInputFile>();
        foreach (var (listing, folder) in loops)
        {
            // The pattern also binds the loop as non-null for Entry; pairs without one are
            // skipped.
            if (listing.Loop is not { } loop)
            {
                continue;
            }

            // The total pair count, not the number of entries built, is handed to Entry and on to
            // the sink builder.
            if (Entry(file, listing, loop, folder, script, trees, loops.Count, ctx) is { } entry)
            {
                entries.Add(entry);
            }
        }

        return entries;
    }

    /// <summary>
    /// The variable passed first to the loop's listing call when the listing excludes subfolders.
    /// </summary>
    private static string? SubfolderVariable(Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http.SsisScriptListing listing, ForEachStatementSyntax loop)
    {
        // Example: foreach (var f in Directory.GetFiles(dir, "*.xlsx")) gives dir. With no
        // excluded subfolders, or a first argument that is not an identifier, the result is null.
        if (listing.ExcludedSubfolders is not null
            && loop.Expression is InvocationExpressionSyntax { ArgumentList.Arguments: [{ Expression: IdentifierNameSyntax subfolder }, ..] })
        {
            return subfolder.Identifier.ValueText;
        }

        return null;
    }

    private TestbedScriptInputFile? Entry(SsisScriptInputFileHeader file, Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http.SsisScriptListing listing, ForEachStatementSyntax loop, string folder, SsisScriptSource script, SsisScriptTrees trees, int listings, SsisPreConversionAssessmentContext ctx)
    {
        var subfolder = SubfolderVariable(listing, loop);

        // No readable workbook means no entry for this pair.
        if (workbooks.Read(loop, subfolder, script, ctx) is not { } workbook)
        {
            return null;
        }

        // A first column enters the scope only when every sheet agrees: sheets with A and A give
        // A, while sheets with A and B, or no sheets at all, give null.
        var columns = workbook.Workbook.Sheets.Select(sheet => sheet.FirstColumn).Distinct(StringComparer.Ordinal).ToList();
        string? sharedColumn = null;

        if (columns is [var onlyColumn])
        {
            sharedColumn = onlyColumn;
        }

        // The loop variable serves as the file variable; the match and JSON slots stay null here.
        var scope = new SsisScriptValueScope(loop.Identifier.ValueText, subfolder, workbook.RowVariable, workbook.Workbook.HeaderRow, sharedColumn, null, null, null);
        var command = commands.Read(loop.Statement, script, scope);
        var sink = sinks.Build(script, listings, trees);
        var (locationIssues, nameConvention, countRule) = folders.LocationIssues(listing, folder, sink, command, ctx);
        // The list returned by LocationIssues is appended to in place, so location issues come
        // first, then workbook issues, then command issues.
        var issues = locationIssues;
        issues.AddRange(workbook.Issues);
        issues.AddRange(command?.Issues ?? []);

        // Duplicate issues are removed before the entry is built, and the workbook and command are
        // layered onto the entry the header produces.
        return file.Entry(listing, folder, nameConvention, countRule, sink, [.. issues.Distinct()]) with
        {
            Workbook = workbook.Workbook,
            Command = command?.Command,
        };
    }
}
