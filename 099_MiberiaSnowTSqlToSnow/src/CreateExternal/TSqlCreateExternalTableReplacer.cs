/*
 * Rewrites T-SQL CREATE EXTERNAL TABLE statements into a new external table node, but only when
 * their first WITH clause holds a data source option. IsApplicable decides this and stores in the
 * local context whether the file format counts as Delta. ReplaceTopLevel then builds the new
 * statement with a requalified table name and the copied options. It attaches warnings about the
 * location, the PolyBase options and, when flagged, the Delta backing. BeforeChildren and
 * AfterChildren set and clear the shared ctx.IsInCreateTable flag around the processing of the
 * children.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.CreateExternal;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlCreateExternalTableReplacer : TSqlTopLevelObjectReplaceAstDelegate<SqlCreateExternalTable, SqlCreateExternalTable, TSqlCreateExternalTableContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Highest;

    protected override void BeforeChildren(SqlCreateExternalTable node, TSqlToSnowContext ctx, ref TSqlCreateExternalTableContext localCtx)
    {
        // Marks the shared context so that delegates handling the child nodes can see they are
        // inside a create table statement.
        ctx.IsInCreateTable = true;
        base.BeforeChildren(node, ctx, ref localCtx);
    }

    protected override void AfterChildren(SqlCreateExternalTable node, TSqlToSnowContext ctx, ref TSqlCreateExternalTableContext localCtx)
    {
        // Clears the flag set in BeforeChildren by writing false directly.
        ctx.IsInCreateTable = false;
    }

    protected override bool IsApplicable(SqlCreateExternalTable node, TSqlToSnowContext context, out TSqlCreateExternalTableContext localCtx)
    {
        localCtx = default;
        // A statement qualifies only if its first WITH clause lists a data source option;
        // otherwise this delegate does not apply.
        if (!TryGetWithClause(node, out TSqlWithTableOption withClause) ||
            !withClause.TableOption.Any(o => o is TSqlTableOptionDataSource))
        {
            return false;
        }

        TSqlTableOptionFileFormat fileFormat = withClause.TableOption.OfType<TSqlTableOptionFileFormat>().FirstOrDefault();
        // The Delta check runs here and travels to ReplaceTopLevel through localCtx; a missing
        // file format option counts as not Delta.
        localCtx.IsDeltaBacked = fileFormat != null && IsDeltaBacked(fileFormat, context);

        return true;
    }

    protected override bool ReplaceTopLevel(SqlCreateExternalTable node, TSqlToSnowContext ctx, ref TSqlCreateExternalTableContext localCtx, out SqlCreateExternalTable result)
    {
        // Without a WITH clause the node is returned unchanged, and the call still reports
        // success.
        if (!TryGetWithClause(node, out TSqlWithTableOption withClause))
        {
            result = node;
            return true;
        }

        // The options are copied into a new list and carried over as they are; the same list
        // supplies the location text below.
        List<ISqlCreateTableOption> newOptions = withClause.TableOption.ToList();
        // Only the database and schema outputs are used here; they seed the name provider that
        // builds the qualified table name.
        TSqlNameProvider.GetProcessedNameResultForTables(ctx, node.TableName, out string database, out string schema, false, false, false);

        SqlName newTableName = new TSqlNameProvider(database, schema, string.Empty, ctx.UseExistingNameQualification, ctx.IsUsingDatabase, ctx.CurrentUseDatabaseName, null).GetNewName(node.TableName);

        // The third argument is passed as null, while the table contents source and the options
        // come from the original node.
        result = Sql.CreateExternalTable(
            Sql.CreateExternalTableStart(),
            newTableName,
            null,
            node.TableContentsSource.Value,
            newOptions.ToSeq());
        // All decorations go above the new statement; the location warning gets the LOCATION value
        // as its argument, or an empty string when none is found.
        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.ExternalTableHasLocation, CommentPos.Above, GetLocationText(newOptions));
        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.ExternalTableIncludesPolybaseOptions, CommentPos.Above);
        if (localCtx.IsDeltaBacked)
        {
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.ExternalTableIsDeltaBacked, CommentPos.Above);
        }

        return true;
    }

    /// <summary>
    /// Takes the first option whose key is LOCATION, matched case-insensitively, and returns its
    /// simple name only if its value is present and is a name; every other shape yields an empty
    /// string.
    /// </summary>
    private static string GetLocationText(IEnumerable<ISqlCreateTableOption> options)
    {
        SqlNameExprValue locationOption = options
            .OfType<SqlNameExprValue>()
            .FirstOrDefault(o => string.Equals(o.Key, "LOCATION", StringComparison.OrdinalIgnoreCase));

        if (locationOption?.Value is { HasValue: true } &&
            locationOption.Value.Value is ISqlName locationName)
        {
            return locationName.GetName(NameFormat.Simple);
        }

        return string.Empty;
    }

    private static bool TryGetWithClause(SqlCreateExternalTable node, out TSqlWithTableOption withClause)
    {
        // Only the first WITH option group is examined; later ones are ignored here and in
        // IsApplicable.
        withClause = node.CreateTableOptions.OfType<TSqlWithTableOption>().FirstOrDefault();
        return withClause != null;
    }

    /// <summary>
    /// Prefers the resolved file format symbol and compares its format type to DELTA, ignoring
    /// case. If the symbol cannot be resolved, it falls back to a substring test on the format's
    /// own name. For example, a format named MyDeltaFormat then counts as Delta.
    /// </summary>
    private static bool IsDeltaBacked(TSqlTableOptionFileFormat fileFormat, TSqlToSnowContext context)
    {
        TSqlExternalFileFormatSymbol fileFormatSymbol = TSqlPolyBaseExternalObjectFacts.GetFileFormatSymbol(context.SymbolResolver, fileFormat);
        if (fileFormatSymbol != null)
        {
            return string.Equals(fileFormatSymbol.FormatType, "DELTA", StringComparison.OrdinalIgnoreCase);
        }

        string formatName = fileFormat.Value?.GetName(NameFormat.Simple) ?? string.Empty;
        return formatName.Contains("DELTA", StringComparison.OrdinalIgnoreCase);
    }
}
