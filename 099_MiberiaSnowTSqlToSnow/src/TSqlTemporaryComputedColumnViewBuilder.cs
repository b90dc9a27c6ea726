/*
 * Turns a converted CREATE TABLE whose computed columns the imported helper reports as unsupported
 * into a sanitized table plus a temporary view holding those columns. StripUnsupportedColumns asks
 * the helper to split the table. It then reshapes the helper's workaround view into a CREATE OR
 * REPLACE TEMPORARY VIEW whose select list follows the table's declaration order. The only shared
 * state touched is the context's workaround-view mapping set, which is put back as it was when the
 * table was not in it before the call.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Creates the view that holds the computed columns of a temporary table, based on the workaround view
/// built for a permanent table with unsupported computed columns.
/// </summary>
[Export(typeof(ITSqlTemporaryComputedColumnViewBuilder))]
public sealed class TSqlTemporaryComputedColumnViewBuilder : ITSqlTemporaryComputedColumnViewBuilder
{
    /// <summary>
    /// The EWI processor and tagging provider are not used here directly; they are only forwarded
    /// to the helper.
    /// </summary>
    private readonly IUnsupportedComputedColumnHelper unsupportedComputedColumnHelper;
    private readonly IEwiProcessor ewiProcessor;
    private readonly IObjectTaggingProvider objectTaggingProvider;

    [ImportingConstructor]
    public TSqlTemporaryComputedColumnViewBuilder(
        [Import("TSql->Snow")] IUnsupportedComputedColumnHelper unsupportedComputedColumnHelper,
        IEwiProcessor ewiProcessor,
        IObjectTaggingProvider objectTaggingProvider)
    {
        this.unsupportedComputedColumnHelper = unsupportedComputedColumnHelper;
        this.ewiProcessor = ewiProcessor;
        this.objectTaggingProvider = objectTaggingProvider;
    }

    private static SqlEmit Sql => SqlEmit.Instance;

    private static SfEmit Sf => SfEmit.Instance;

    public SqlCreateTable StripUnsupportedColumns(
        SqlCreateTable original,
        SqlCreateTable converted,
        TSqlToSnowContext ctx,
        out SqlCreateView? view)
    {
        view = null;
        // With nothing unsupported, or no table symbol under the original name, the converted
        // table is returned unchanged and view stays null.
        if (!unsupportedComputedColumnHelper.HasUnsupportedComputedColumns(original, ctx.ItemInstance)
            || ctx.SymbolResolver.GetSymbol<ITableSymbol>(original.TableName.GetName()) is not { } table)
        {
            return converted;
        }

        // A workaround view mapping that only this call added is discarded again afterwards.
        var coveredByWorkaroundView = ctx.ComputedColumnWorkaroundViewMappings.Contains(table.Key);

        // The helper may add this table's key to the workaround mappings. The removal below undoes
        // that only when the key was absent beforehand, so a mapping recorded earlier survives.
        var (sanitized, workaroundView) = unsupportedComputedColumnHelper.ProcessUnsupportedComputedColumns(
            original, converted, ctx, ewiProcessor, objectTaggingProvider);

        if (!coveredByWorkaroundView)
        {
            ctx.ComputedColumnWorkaroundViewMappings.Remove(table.Key);
        }

        // A null workaround view leaves view null while the sanitized table is still returned.
        if (workaroundView is not null)
        {
            view = ToTemporaryView(workaroundView, converted);
        }

        return sanitized;
    }

    /// <summary>
    /// Builds <c>CREATE OR REPLACE TEMPORARY VIEW name AS SELECT …&lt;computed columns&gt; FROM table</c> out
    /// of the workaround view, with the columns ordered as in the declaration.
    /// </summary>
    private static SqlCreateView ToTemporaryView(SqlCreateView workaroundView, SqlCreateTable converted)
    {
        // The workaround view's start is replaced by one carrying the OR REPLACE and TEMPORARY
        // options.
        var start = Sql.CreateViewStart(
            Sequence.Create<SqlStartOption>(
                Sql.OrReplace(),
                Sql.TemporaryStartOption(TempOrTemporaryKeyword.Temporary)));

        // Only a plain SELECT query has its columns reordered, keeping the select body's other
        // clauses. Any other query shape keeps its original query and only gets the new start.
        if (workaroundView.QueryExpression is { HasValue: true } query
            && query.Value is SqlViewQueryExpression { QueryExpression: SqlSelect { SelectBody: { } selectBody } })
        {
            var temporarySelectBody = Sf.SelectBody(
                null,
                Sequence.Create<SqlExpr, SqlComma>(InDeclaredOrder(selectBody.Columns, converted), null, false),
                selectBody.SelectBodyClauses);

            return workaroundView.Copy(
                viewStart: start,
                queryExpression: Sql.ViewQueryExpression(Sql.Select(temporarySelectBody)));
        }

        return workaroundView.Copy(viewStart: start);
    }

    /// <summary>
    /// Sorts view columns by the table's declaration order, comparing names with the T-SQL name
    /// comparer and using each view column at most once. For a table declared (a, c AS a+1, d AS
    /// a*2) with view columns d, c, the declaration a matches nothing, so the result is c, d.
    /// </summary>
    private static List<SqlExpr> InDeclaredOrder(IEnumerable<SqlExpr> viewColumns, SqlCreateTable converted)
    {
        var remaining = viewColumns.ToList();
        var ordered = new List<SqlExpr>();

        // Without an element list there is nothing to order by, so the view columns come back in
        // their original order.
        if (converted.TableContentsSource is not { HasValue: true } contents
            || contents.Value is not SqlTableElementList elementList)
        {
            return remaining;
        }

        foreach (var element in elementList.TableElements)
        {
            // Plain and Snowflake computed column definitions both yield a name. Erroneous
            // definitions and other elements yield null and match nothing.
            var declaredName = element switch
            {
                SqlColumnDefinition { IsError: false } definition => definition.ColumnName.GetName(),
                SfComputedColumnDefinition computed => computed.ColumnName.GetName(),
                _ => null
            };

            // The first remaining view column with that name wins. Removing it afterwards leaves
            // any duplicate view column for a later declaration or for the tail.
            var match = remaining.FirstOrDefault(viewColumn =>
                declaredName is not null
                && ViewColumnName(viewColumn) is { } name
                && TSqlTemporaryComputedColumnView.NameComparer.Equals(name, declaredName));

            if (match is not null)
            {
                ordered.Add(match);
                remaining.Remove(match);
            }
        }

        // View columns without a matching declaration are kept at the end.
        ordered.AddRange(remaining);
        return ordered;
    }

    /// <summary>
    /// An aliased expression is named by its alias and a bare name by its text. Other expressions
    /// get no name, so they never match and end up at the tail.
    /// </summary>
    private static string? ViewColumnName(SqlExpr viewColumn) => viewColumn switch
    {
        SqlExprAlias { Alias: { HasValue: true } alias } => alias.Value.Name.GetName(),
        SqlSingleNameExpr name => name.Name.Text,
        _ => null
    };
}
