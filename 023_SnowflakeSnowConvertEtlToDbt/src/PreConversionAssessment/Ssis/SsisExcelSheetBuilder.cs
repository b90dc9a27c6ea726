using System.Collections.Generic;
using System.Text.RegularExpressions;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt;
using Snowflake.SnowConvert.EtlToDbt.Assessment.Testbed;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis;

/// <summary>
///     Resolves one Excel source read of a table as a whole worksheet into the eENG009 worksheet fact:
///     the worksheet it reads and the full file location of its connection manager — the static
///     <c>Data Source</c>, or, when <c>ExcelFilePath</c> is expression-bound, the evaluated expression.
///     Reading is best-effort and never converts anything: what does not resolve — no connection
///     manager, no evaluated path, no file name — is recorded as unminded on the sheet.
/// </summary>
public sealed class SsisExcelSheetBuilder
{
    readonly SsisFlatFileConnectionManagerReader reader = new();
    readonly SsisPathExpressionEvaluator expressions = new();

    /// <summary>
    ///     Data Source=C:\Data\Customers.xlsx;…;Provider=Microsoft.ACE.OLEDB.12.0;… — the ACE OLE DB
    ///     connection string's file location.
    /// </summary>
    static readonly Regex DataSource = new(
        @"(?:^|;)\s*Data Source\s*=\s*(?<path>[^;]*)",
        RegexOptions.IgnoreCase | RegexOptions.CultureInvariant,
        System.TimeSpan.FromSeconds(1));

    /// <summary>extended properties="EXCEL 12.0 XML;HDR=YES;IMEX=1" — HDR is the first row's header role.</summary>
    static readonly Regex HeaderRow = new(
        @"HDR\s*=\s*(?<flag>YES|NO)",
        RegexOptions.IgnoreCase | RegexOptions.CultureInvariant,
        System.TimeSpan.FromSeconds(1));

    /// <summary>Only a table read is a <em>workbook read</em>; a SQL Command read has no table to carry a sheet.</summary>
    const string TableAccessMode = "0";

    /// <summary>
    ///     The property expression that, when bound, overrides the connection string's own
    ///     <c>Data Source</c>.
    /// </summary>
    const string ExcelFilePathProperty = "ExcelFilePath";

    public EtlExcelSheet Build(
        DtsxComponent source,
        SsisFlatFileConnection connection,
        SsisPreConversionAssessmentContext ctx)
    {
        // Only Excel sources with a connection, table access and a "$"-suffixed OpenRowset produce
        // a sheet; anything else returns null.
        if (!string.Equals(source.ComponentClassID.Value.AsString(), "Microsoft.ExcelSource", System.StringComparison.OrdinalIgnoreCase)
            || connection is null
            || !ReadsATable(source)
            || SheetName(source.GetMiningDeclaredTable()) is not { } worksheet)
            return null;

        var connectionKey = EtlTableIdentity.ExcelSheetObjectName(
            SsisFlatFileIdentity.Scope(ctx.PackageKey, SsisFlatFileConnectionManagerReader.ExtractProjectScope(ctx.ParentFilePath), connection.IsProjectLevel),
            connection.Name,
            worksheet);
        // An empty key means the sheet has no identity to record under, so nothing is returned.
        if (connectionKey.Length == 0)
            return null;

        var unminded = new List<string>();
        SsisFlatFileConnectionFacts facts = null;
        if (connection.ConnectionManager is { } resolved)
            facts = reader.Read(resolved, connection.RawConnectionManagerId);
        else
            unminded.Add("connection_manager_unresolved");

        var connectionString = facts?.Data?.ConnectionString ?? string.Empty;
        // Only the first Data Source entry is used, trimmed; for "Data Source=C:\a.xlsx;HDR=YES"
        // the path is "C:\a.xlsx".
        var dataSource = DataSource.Match(connectionString) is { Success: true } ds ? ds.Groups["path"].Value.Trim() : null;
        var literalPath = EtlTestbedPaths.Absent(dataSource);

        // A bound ExcelFilePath overrides the connection string's own Data Source at run time; it is
        // evaluated against this package's own bindings.
        string excelFilePath = null;
        // A blank bound expression is ignored, so the static Data Source stays in effect.
        if (facts?.PropertyExpressions.TryGetValue(ExcelFilePathProperty, out var boundPath) == true && !string.IsNullOrWhiteSpace(boundPath))
            excelFilePath = boundPath;

        var evaluatedVariables = new List<TestbedFlatFileVariable>();
        string resolvedPath = literalPath;
        if (excelFilePath is not null)
        {
            // When evaluation fails, resolvedPath is null, and the literal path still serves for
            // the file-name extraction below.
            resolvedPath = expressions.Evaluate(excelFilePath, ctx, evaluatedVariables, new List<(string, string)>());
            if (resolvedPath is null)
                unminded.Add("dynamic_path_unresolved");
        }

        // The file name falls back to the literal path when the bound expression did not evaluate.
        var fileName = FlatFileStageHelper.ExtractFileName(resolvedPath ?? literalPath);
        if (fileName is null)
            unminded.Add("file_name_unresolved");

        return new EtlExcelSheet(connectionKey, new TestbedExcelFileLayout(
            worksheet,
            // HDR defaults to YES, so an absent arguments string reads as first-row-names.
            HeaderRow.Match(connectionString) is not { Success: true } hdr || string.Equals(hdr.Groups["flag"].Value, "YES", System.StringComparison.OrdinalIgnoreCase),
            ctx.PackageKey,
            connection.Name,
            connection.IsProjectLevel,
            literalPath,
            resolvedPath,
            fileName,
            excelFilePath,
            NullWhenEmpty(evaluatedVariables),
            NullWhenEmpty(unminded)));
    }

    /// <summary>AccessMode 0 (OpenRowset) is a table read; every other mode carries no table to derive a sheet from.</summary>
    static bool ReadsATable(DtsxComponent source)
    {
        var accessMode = source.GetMiningProperty("AccessMode");
        // A missing AccessMode is taken as table access; any other value, including "2" for a SQL
        // command, is rejected.
        return string.IsNullOrWhiteSpace(accessMode) || string.Equals(accessMode.Trim(), TableAccessMode, System.StringComparison.Ordinal);
    }

    /// <summary>An empty list is passed on as null.</summary>
    static IReadOnlyList<T> NullWhenEmpty<T>(List<T> items)
        => items.Count == 0 ? null : items;

    /// <summary>
    ///     ExcelSource / ExcelDestination <c>OpenRowset</c> is the worksheet's name with a trailing
    ///     <c>$</c> (<c>[Sheet1$]</c>); a named range (<c>MyRange</c>) is not a worksheet, so this
    ///     build refuses it rather than inventing a sheet.
    /// </summary>
    static string SheetName(string openRowset)
    {
        // Brackets are trimmed before quotes, so "[Sheet1$]" and "'Sheet1$'" both become
        // "Sheet1$".
        var name = (openRowset ?? string.Empty).Trim().Trim('[', ']').Trim('\'', '`');
        if (!name.EndsWith('$'))
            return null;
        // For "Sheet1$" this gives "Sheet1"; a bare "$" leaves an empty name and returns null.
        name = name[..^1].Trim();
        return name.Length == 0 ? null : name;
    }
}
