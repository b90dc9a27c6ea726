/*
 * Converts a T-SQL PolyBase CREATE EXTERNAL TABLE into a Snowflake CREATE EXTERNAL TABLE that
 * reads from a stage named after the data source. IsApplicable collects the WITH options and
 * resolves the data source and file format symbols. It accepts only anonymous Azure URLs,
 * DELIMITEDTEXT or PARQUET formats, and column lists the column replacer can project.
 * BeforeChildren sets the shared context flag, file type and counter that drive the column
 * replacer while the child columns are visited, and AfterChildren clears the flag and file type.
 * ReplaceTopLevel builds the LOCATION, FILE_FORMAT, optional PATTERN and refresh options, and
 * marks REJECT_TYPE and REJECT_VALUE as partially unsupported.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.CreateExternal;

/// <summary>
/// Per-statement state: the option nodes found in the WITH clause, the symbols resolved in
/// IsApplicable, and whether reject options were present.
/// </summary>
public struct TSqlPolyBaseExternalTableContext
{
    public TSqlTableOptionDataSource? DataSource { get; set; }
    public TSqlTableOptionExternalLocation? Location { get; set; }
    public TSqlTableOptionFileFormat? FileFormat { get; set; }
    public TSqlExternalDataSourceSymbol? DataSourceSymbol { get; set; }
    public TSqlExternalFileFormatSymbol? FileFormatSymbol { get; set; }
    public bool HasRejectType { get; set; }
    public bool HasRejectValue { get; set; }
}

[Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TSqlPolyBaseExternalTableReplacer : TSqlTopLevelObjectReplaceAstDelegate<SqlCreateExternalTable, SqlCreateExternalTable, TSqlPolyBaseExternalTableContext>
{
    private const string Csv = "DELIMITEDTEXT";
    private const string Parquet = "PARQUET";
    private const string CsvExtension = ".csv";
    private const string ParquetExtension = ".parquet";

    public override PriorityLevel SCPriority => PriorityLevel.P10000;

    protected override bool IsApplicable(SqlCreateExternalTable node, TSqlToSnowContext context, out TSqlPolyBaseExternalTableContext localCtx)
    {
        localCtx = default;
        if (!TryGetSourceOptions(node, out localCtx)
        ) { return false; }

        // The null-forgiving access holds because TryGetSourceOptions returns true only when
        // DATA_SOURCE, LOCATION and FILE_FORMAT were all found.
        var dataSourceSymbol = context.SymbolResolver.GetSymbol<TSqlExternalDataSourceSymbol>(localCtx.DataSource!.Value, false);
        if (dataSourceSymbol == null) { return false; }

        var fileFormatSymbol = TSqlPolyBaseExternalObjectFacts.GetFileFormatSymbol(
            context.SymbolResolver,
            localCtx.FileFormat!);

        // Any failed check leaves the statement untouched; the children hooks and ReplaceTopLevel
        // rely on both symbols being stored below.
        if (fileFormatSymbol == null
            || !TSqlPolyBaseExternalObjectFacts.TryGetAnonymousAzureUrl(dataSourceSymbol, out _)
            || !IsSupportedFileFormat(fileFormatSymbol.FormatType)
            || !HasProjectableColumns(node, fileFormatSymbol.FormatType)
        )
        {
            return false;
        }

        localCtx.DataSourceSymbol = dataSourceSymbol;
        localCtx.FileFormatSymbol = fileFormatSymbol;
        return true;
    }

    protected override void BeforeChildren(SqlCreateExternalTable node, TSqlToSnowContext ctx, ref TSqlPolyBaseExternalTableContext localCtx)
    {
        ctx.TransformExternalTableColumns = true;
        // This is reset for each table, so CSV column numbering restarts at c1 for every external
        // table.
        ctx.ExternalTableColumnsCounter = 1;
        if (IsCsv(localCtx.FileFormatSymbol!.FormatType))
        {
            ctx.ExternalTableFileType = SfFileFormatType.Csv;
            return;
        }

        ctx.ExternalTableFileType = SfFileFormatType.Parquet;
    }

    protected override void AfterChildren(SqlCreateExternalTable node, TSqlToSnowContext ctx, ref TSqlPolyBaseExternalTableContext localCtx)
    {
        // Clearing the flag stops the column replacer from rewriting columns of later, unrelated
        // tables.
        ctx.TransformExternalTableColumns = false;
        ctx.ExternalTableFileType = SfFileFormatType.None;
    }

    protected override bool ReplaceTopLevel(SqlCreateExternalTable node, TSqlToSnowContext ctx, ref TSqlPolyBaseExternalTableContext localCtx, out SqlCreateExternalTable result)
    {
        var stageName = CleanIdentifier(localCtx.DataSource!.Value);
        var fileFormatName = CleanIdentifier(localCtx.FileFormat!.Value);
        // Leading slashes are removed so the path can be appended after "@stage/" without a
        // doubled slash.
        var relativePath = CleanStringLiteral(localCtx.Location!.Value).TrimStart('/');
        // A location ending in the format's extension is treated as a single file rather than a
        // folder.
        var exactFile = IsExactFile(relativePath, localCtx.FileFormatSymbol!.FormatType);

        var options = BuildOptions(stageName, fileFormatName, relativePath, exactFile);

        var name = Sql.SimpleName(CleanIdentifier(node.TableName));
        SqlCreateExternalTableStart createExternalTableStart = Sql.CreateExternalTableStart();
        // When migrating to a script the statement becomes CREATE OR REPLACE.
        if (ctx.ShouldMigrateToSnowScript)
        {
            createExternalTableStart = Sql.CreateExternalTableStart(Sql.OrReplace());
        }
        result = Sql.CreateExternalTable(
            createExternalTableStart,
            name,
            tableContentsSource: node.TableContentsSource.Value,
            createTableOptions: options);

        if (localCtx.HasRejectType)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.PartiallyUnsupportedOption, args: ["REJECT_TYPE"]);
        }

        if (localCtx.HasRejectValue)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.PartiallyUnsupportedOption, args: ["REJECT_VALUE"]);
        }

        if (ctx.ShouldMigrateToSnowScript)
        {
            // Records on the shared context that a PolyBase table was converted while migrating to
            // a script.
            ctx.ConvertedPolyBaseExternalTableInProcedure = true;
        }

        return true;
    }

    /// <summary>
    /// Reads only the first WITH option. Later entries of the same kind overwrite earlier ones, and
    /// unknown options are ignored.
    /// </summary>
    private static bool TryGetSourceOptions(SqlCreateExternalTable node, out TSqlPolyBaseExternalTableContext context)
    {
        context = default;
        
        var withOption = node.CreateTableOptions.OfType<TSqlWithTableOption>().FirstOrDefault();
        if (withOption == null)
        {
            return false;
        }
        foreach (var option in withOption.TableOption)
        {
            switch (option)
            {
                case TSqlTableOptionDataSource dataSource:
                    context.DataSource = dataSource;
                    break;
                case TSqlTableOptionExternalLocation location:
                    context.Location = location;
                    break;
                case TSqlTableOptionFileFormat fileFormat:
                    context.FileFormat = fileFormat;
                    break;
                case TSqlTableOptionRejectType:
                    context.HasRejectType = true;
                    break;
                case TSqlTableOptionRejectValue:
                    context.HasRejectValue = true;
                    break;
            }
        }

        return context.DataSource != null && context.Location != null && context.FileFormat != null;
    }

    private static List<ISqlCreateTableOption> BuildOptions(string stageName, string fileFormatName, string relativePath, bool exactFile)
    {
        var stagePath = relativePath;
        var filePattern = string.Empty;
        if (exactFile)
        {
            var slashIndex = relativePath.LastIndexOf('/');
            if (slashIndex >= 0)
            {
                stagePath = relativePath[..(slashIndex + 1)];
                filePattern = relativePath[(slashIndex + 1)..];
            }
            else
            {
                stagePath = string.Empty;
                filePattern = relativePath;
            }
        }

        var location = $"@{stageName}";
        if (!string.IsNullOrEmpty(stagePath))
        {
            location += $"/{stagePath}";
        }

        var options = new List<ISqlCreateTableOption>
        {
            BuildOption(
                "LOCATION",
                Sql.SingleNameExpr(location)),
            Sf.FileFormatClause(Sf.FileFormatName(Sql.LiteralExpr(fileFormatName), true, true), true, true),
        };

        if (exactFile)
        {
            var fileName = string.Empty;
            if (!string.IsNullOrEmpty(stagePath))
            {
                // With a folder in the location, the pattern lets any leading path come before the
                // file name.
                fileName = ".*";
            }

            // Each dot becomes [.] so that in the regular expression it matches only a literal
            // dot, not any character.
            var pattern = fileName + filePattern.Replace(".", "[.]", StringComparison.Ordinal);
            options.Add(BuildOption(
            "PATTERN",
            Sql.LiteralExpr(pattern)));
        }

        options.Add(BuildOption(
            "AUTO_REFRESH",
            Sql.LiteralExpr(false)));

        options.Add(BuildOption(
            "REFRESH_ON_CREATE",
            Sql.LiteralExpr(true)));

        return options;
    }

    private static ISqlCreateTableOption BuildOption(string optionName, SqlExpr value)
    {
        return Sql.NameExprValue(
            Sql.SimpleName(optionName),
            equal: true,
            value: value);
    }

    private static bool IsSupportedFileFormat(string formatType)
    {
        return IsCsv(formatType) || formatType.Equals(Parquet, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// An empty or missing column list cannot be projected. CSV columns are read by position, so
    /// any column definition works. Parquet columns are read by name, so each must have a simple
    /// name. Any element that is not a column definition fails both checks.
    /// </summary>
    private static bool HasProjectableColumns(SqlCreateExternalTable node, string formatType)
    {
        if (!node.TableContentsSource.HasValue
            || node.TableContentsSource.Value is not SqlTableElementList elementList
            || elementList.TableElements.IsEmpty)
        {
            return false;
        }

        if (IsCsv(formatType))
        {
            return elementList.TableElements.All(static element => element is SqlColumnDefinition);
        }

        return elementList.TableElements.All(element =>
            element is SqlColumnDefinition
            {
                ColumnName: SqlSimpleName
            });
    }

    private static bool IsCsv(string formatType)
    {
        return formatType.Equals(Csv, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The extension is compared case-insensitively, so DATA.CSV also counts as an exact file.
    /// </summary>
    private static bool IsExactFile(string relativePath, string formatType)
    {
        var extension = IsCsv(formatType) ? CsvExtension : ParquetExtension;
        return relativePath.EndsWith(extension, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Takes the simple name's text when there is one, otherwise the simple-format name, then
    /// strips delimiters and surrounding spaces.
    /// </summary>
    private static string CleanIdentifier(AnsiSql.AST.ISqlName name)
    {
        var text = (name as SqlSimpleName)?.Name?.Text ?? name.GetName(NameFormat.Simple) ?? string.Empty;
        return CommonUtils.StripIdentifierDelimiters(text).Trim();
    }

    private static string CleanStringLiteral(SqlExpr expr)
    {
        // A non-literal expression yields an empty string, which leaves an empty relative path and
        // a LOCATION of just @stage.
        var text = (expr as ISqlLiteral)?.GetLiteral() ?? string.Empty;
        return CommonUtils.StripIdentifierDelimiters(text).Trim();
    }
}
