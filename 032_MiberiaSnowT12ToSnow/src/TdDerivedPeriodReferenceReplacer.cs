/*
 * Replaces a bare name that resolves to a derived period column with a PERIOD_CONSTRUCT call over
 * its begin and end columns, when the context enables period datatypes. A name is left alone when
 * it is the first argument of a BEGIN, END or LAST call. When the context's first parent is a
 * select body, the call is aliased back to the original name so the output column keeps it.
 * TdDerivedPeriodUtils resolves a name's type through the context's symbol resolver and builds the
 * call, and also classifies derived period columns and extracts their two base column names.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.Collections;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;
using static Miberia.Snow.Common.FunctionArgumentUtils;
using static Miberia.Snow.T12ToSnow.TdDerivedPeriodUtils;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdDerivedPeriodReferenceReplacer
    : TdSingleReplaceAstDelegate<SqlSingleNameExpr, SqlExpr, T12ToSnowReplacerContext>
{
    /// <summary>
    /// Matched case-insensitively against the enclosing function's name.
    /// </summary>
    private static readonly string[] PeriodAccessorNames = ["BEGIN", "END", "LAST"];

    public override PriorityLevel SCPriority => PriorityLevel.Higher;

    /// <summary>
    /// All three checks must hold; the accessor check keeps p unchanged in a call such as BEGIN(p).
    /// </summary>
    protected override bool IsApplicable(SqlSingleNameExpr node, T12ToSnowReplacerContext context) =>
        context.UsePeriodDatatype
        && !IsPeriodAccessorArgument(node, context)
        && ResolveDerivedPeriod(node, context) != null;

    protected override SqlExpr NewNode(SqlSingleNameExpr node, T12ToSnowReplacerContext ctx)
    {
        // Resolved again because IsApplicable does not pass its result along; a null result
        // returns the node unchanged.
        var derived = ResolveDerivedPeriod(node, ctx);
        if (derived == null)
            return node;
        var call = BuildPeriodConstruct(derived);
        // For example, a select-list item p becomes PERIOD_CONSTRUCT(b, e) AS p, while p elsewhere
        // becomes the bare call.
        if (ctx.GetParents() is [TdSelectBody, ..])
        {
            var emit = SqlEmit.Instance;
            return emit.ExprAlias(call, emit.AsClause(emit.SimpleName((SqlIdent)node.Name.Text), true, default));
        }
        return call;
    }

    private static bool IsPeriodAccessorArgument(
        SqlSingleNameExpr node,
        T12ToSnowReplacerContext ctx)
    {
        // Only the first SqlFunctionExpr in the parent sequence decides the result; later ones are
        // never examined.
        foreach (Compound parent in ctx.GetParents())
        {
            if (parent is not SqlFunctionExpr function)
                continue;
            // Reference equality ensures this exact node is the first argument; another name in
            // that slot, as in BEGIN(q), does not match.
            return PeriodAccessorNames.Contains(
                function.GetFunctionName(),
                StringComparer.OrdinalIgnoreCase)
                && function.ArgumentList?.Arguments.FirstOrDefault()?.GetExpression() is SqlSingleNameExpr node2
                && ReferenceEquals(node2, node);
        }
        return false;
    }
}

internal static class TdDerivedPeriodUtils
{
    private const string SystemTimePeriodName = "SYSTEM_TIME";

    /// <summary>
    /// A column with ValidOrTransaction set, or named SYSTEM_TIME in any letter case, is not plain;
    /// a null PeriodName counts as plain.
    /// </summary>
    public static bool IsPlainDerivedPeriod(TdDerivedPeriodColumn node)
    {
        if (node.ValidOrTransaction.HasValue)
            return false;
        return !SystemTimePeriodName.Equals(node.PeriodName?.GetName(), StringComparison.OrdinalIgnoreCase);
    }

    public static bool TryGetBaseColumnNames(
        TdDerivedPeriodColumn node,
        [NotNullWhen(true)] out string? beginColumn,
        [NotNullWhen(true)] out string? endColumn)
    {
        beginColumn = null;
        endColumn = null;
        // Requires a parenthesized list of exactly two items; for example (start_dt, end_dt)
        // yields "start_dt" and "end_dt".
        if (node.BeginEndColumns is not SqlParenthesizedExpr { Expr.Count: 2 } parenthesized)
            return false;
        beginColumn = GetColumnName(parenthesized.Expr.First);
        endColumn = GetColumnName(parenthesized.Expr.Last);
        // If either item is not a simple name the result is false, though the other out value may
        // already be set.
        return beginColumn != null && endColumn != null;
    }

    public static TdDerivedPeriodSymbolType? ResolveDerivedPeriod(SqlExpr? expression, T12ToSnowReplacerContext ctx)
    {
        // A null expression yields null; any resolved type other than a derived period symbol type
        // also yields null.
        return expression is null
            ? null
            : (TdTypeSolver.Instance.GetType(expression, key => ctx.SymbolResolver.GetSymbol(key, null, default)) as TdDerivedPeriodSymbolType);
    }

    public static SqlFunctionExpr BuildPeriodConstruct(TdDerivedPeriodSymbolType derived)
    {
        SqlEmit sqlEmit = SqlEmit.Instance;
        // Arguments come in begin, end order from the symbol's stored column names.
        var arguments = Sequence.Create<SqlArgumentBase, SqlComma>(
            sqlEmit.Argument(sqlEmit.SingleNameExpr((SqlIdent)derived.BeginColumn), null, default),
            sqlEmit.Argument(sqlEmit.SingleNameExpr((SqlIdent)derived.EndColumn), null, default));
        return sqlEmit.FunctionExpr(sqlEmit.SingleNameExpr((SqlIdent)"PERIOD_CONSTRUCT"), sqlEmit.ArgumentList(arguments, default));
    }

    /// <summary>
    /// Only a single-name expression has a usable column name; anything else yields null.
    /// </summary>
    private static string? GetColumnName(SqlExpr expr) =>
        expr is SqlSingleNameExpr { Name: { Text: var text } } ? text : null;
}
