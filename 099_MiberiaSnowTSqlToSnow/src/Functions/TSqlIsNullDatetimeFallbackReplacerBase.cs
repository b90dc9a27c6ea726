/*
 * Shared logic for replacers that each rewrite ISNULL into NVL for one fallback kind. IsApplicable
 * classifies the call and matches only when the result equals this replacer's Kind, so none of the
 * replacers here match a call classified as None.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;

namespace Miberia.Snow.TSqlToSnow.Functions;

/// <summary>
/// Base for replacers that rewrite a T-SQL ISNULL with a datetime-typed fallback into NVL,
/// each one handling a single <see cref="TSqlIsNullDatetimeFallback.FallbackKind" />.
/// </summary>
public abstract class TSqlIsNullDatetimeFallbackReplacerBase
    : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext, TSqlIsNullDatetimeFallback>
{
    protected abstract TSqlIsNullDatetimeFallback.FallbackKind Kind { get; }

    public override PriorityLevel SCPriority => PriorityLevel.Normalize;

    protected override object SelectionKey => "ISNULL";

    protected override bool IsApplicable(
        SqlFunctionExpr node,
        TSqlToSnowContext context,
        out TSqlIsNullDatetimeFallback localContext)
    {
        localContext = TSqlIsNullDatetimeFallback.None;
        if (node.Name is not TSqlSingleNameExpr)
        {
            return false;
        }

        // Classification uses the original T-SQL node when the context has one, so type resolution
        // and the cached result refer to the source tree.
        var candidate = context.OriginalNode as SqlFunctionExpr ?? node;
        localContext = TSqlIsNullDatetimeFallback.Get(candidate, context);
        return localContext.Kind == Kind;
    }

    protected static SqlFunctionExpr BuildNvl(
        SqlFunctionExpr node,
        TSqlToSnowContext ctx,
        SqlExpr fallback,
        FunctionMigrationStatus status)
    {
        // The status is set on the original node, but the NVL is built from the converted node:
        // its first argument is kept and only the second argument's expression is replaced.
        var originalNode = ctx.OriginalNode as SqlFunctionExpr ?? node;
        originalNode.SetMigrationStatus(ctx.ItemInstance, status);
        var arguments = node.ArgumentList.Arguments;
        var convertedFallback = arguments[1].ToRegularArgument().Copy(expr: fallback, trackerTokenSource: ctx);
        var argumentList = node.ArgumentList.Copy([arguments[0], convertedFallback], ctx);
        return node.Copy(Sql.SingleNameExpr("NVL"), argumentList, ctx);
    }

    protected static SqlExpr ConvertedFallback(SqlFunctionExpr node)
        => node.ArgumentList.Arguments[1].ToRegularArgument().Expr;
}
