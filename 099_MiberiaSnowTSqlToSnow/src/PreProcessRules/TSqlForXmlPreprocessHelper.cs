using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
/// Small shared helpers for the FOR XML structural pre-rules.
/// </summary>
public static class TSqlForXmlPreprocessHelper
{
    /// <summary>
    /// The FLAT-variant precheck: the FOR clause must be a direct child of a SELECT body
    /// and carry a recognized XML mode.
    /// </summary>
    internal static bool IsApplicable(TSqlForClause node, TSqlPreProcessContext ctx)
    {
        // The FOR clause must sit directly under a SELECT body and carry an XML mode the matcher
        // recognizes.
        return ctx.Parent is TSqlSelectBody &&
            TSqlForXmlFlatVariantMatcher.TryGetXmlMode(node, out _);
    }

    /// <summary>
    /// The direct child selection body of the enclosing FOR XML clause.
    /// </summary>
    internal static TSqlSelectBody GetSelectBody(TSqlPreProcessContext ctx)
    {
        // Assumes IsApplicable has already held; any other parent throws on the cast.
        return (TSqlSelectBody)ctx.Parent;
    }

    /// <summary>
    /// A per-expression output-type resolver backed by the preprocess symbol resolver.
    /// </summary>
    internal static System.Func<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlType?> CreateTypeResolver(TSqlPreProcessContext ctx)
    {
        // A null resolved type becomes a null SqlType, which callers treat as unknown.
        return expr => ctx.TypeSolver.GetType(
            expr,
            key => ctx.SymbolResolver.GetSymbol(key),
            recursionContext: null)?.Value;
    }
}
