/*
 * Adds a column symbol for a derived period column during both partial and full semantic analysis.
 * CreateSymbolData filters the node. It yields a single name only for a period that has no
 * valid/transaction qualifier, is not named SYSTEM_TIME, and whose begin/end part is a
 * parenthesized pair of simple names. CreateSymbol re-extracts that pair, looks up the begin
 * column's type, and wraps both column names in a TdDerivedPeriodSymbolType.
 */
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;

namespace Miberia.T12Data.Loader;

[Export("PartialSemanticAnalysis", typeof(IExtensibleAstDelegate))]
[Export("FullSemanticAnalysis", typeof(IExtensibleAstDelegate))]
public class TdDerivedPeriodColumnLoader : SymbolLoaderDelegate<TdDerivedPeriodColumn, TdSymbolLoaderContext>
{
    /// <summary>
    /// A period with this name, compared case-insensitively, is never loaded as a derived column.
    /// </summary>
    private const string SystemTimePeriodName = "SYSTEM_TIME";

    public override int Priority => 0;

    protected override IEnumerable<SymbolData> CreateSymbolData(TdDerivedPeriodColumn node,
        TdSymbolLoaderContext ctx)
    {
        // Both checks must pass; the extracted column names are not used here and are extracted
        // again in CreateSymbol.
        if (!IsPlainDerivedPeriod(node)
            || !TryGetBaseColumnNames(node, out var beginColumnName, out var endColumnName))
        {
            yield break;
        }

        yield return new SymbolData(node.PeriodName.GetName(NameFormat.Simple));
    }

    protected override ISymbol CreateSymbol(TdDerivedPeriodColumn node, TdSymbolLoaderContext ctx,
        ref SymbolData data)
    {
        // The return value is ignored because CreateSymbolData already let only nodes with a valid
        // name pair through.
        TryGetBaseColumnNames(node, out var beginColumnName, out var endColumnName);
        // The period's type comes from the begin column alone; it is null if the lookup fails or
        // the symbol is not an ISqlTypeSymbol.
        var periodType = (ctx.SymbolTableLoader.GetSymbol(beginColumnName) as ISqlTypeSymbol)?.Type;

        return new ColumnSymbol(
            data.Key,
            data.Name,
            new TdDerivedPeriodSymbolType(periodType, beginColumnName, endColumnName),
            ImmutableHashSet<string>.Empty,
            data.Name,
            ctx.SymbolTableLoader.CurrentScope.ToScope());
    }

    private static bool IsPlainDerivedPeriod(TdDerivedPeriodColumn node)
    {
        // A null PeriodName makes the comparison false, so the node still counts as plain; for
        // example "system_time" is rejected, while "VALIDITY" with no qualifier passes.
        return !node.ValidOrTransaction.HasValue
            && !SystemTimePeriodName.Equals(node.PeriodName?.GetName(NameFormat.Simple), System.StringComparison.OrdinalIgnoreCase);
    }

    private static bool TryGetBaseColumnNames(
        TdDerivedPeriodColumn node,
        out string beginColumnName,
        out string endColumnName)
    {
        beginColumnName = null;
        endColumnName = null;

        // The columns must be a parenthesized list of exactly two expressions, such as "(start_dt,
        // end_dt)"; "(a)" or "(a, b, c)" fails.
        if (node.BeginEndColumns is not SqlParenthesizedExpr parenthesizedExpr || parenthesizedExpr.Expr.Count != 2)
        {
            return false;
        }

        beginColumnName = GetColumnName(parenthesizedExpr.Expr.First);
        endColumnName = GetColumnName(parenthesizedExpr.Expr.Last);

        // Either element that is not a SqlSingleNameExpr gives null and makes the whole extraction
        // fail.
        return beginColumnName is not null && endColumnName is not null;
    }

    private static string GetColumnName(SqlExpr expr)
    {
        return expr is SqlSingleNameExpr singleNameExpr ? singleNameExpr.Name.Text : null;
    }
}
