/*
 * Rewrites a reference to the parameters catalog's name column as UPPER applied to the NAME helper
 * column. It does so only while the context reports a comparison against a literal. The companion
 * value replacer uppercases the literal on the other side, so both operands end up upper case.
 * IsApplicable and NewNode share one check, which also yields the table alias used to qualify the
 * helper column.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

/// <summary>
/// Wraps the <c>sys.parameters.name</c> column in <c>UPPER</c> where it is compared
/// with a string literal.
/// </summary>
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemParametersNameColumnUpperReplacer : TSqlSingleReplaceAstDelegate<SqlExprName, SqlExpr, TSqlToSnowContext>
{
    internal readonly ISystemCatalogMapper SystemCatalogMapper;

    [ImportingConstructor]
    public TSqlSystemParametersNameColumnUpperReplacer(ISystemCatalogMapper systemCatalogMapper)
    {
        SystemCatalogMapper = systemCatalogMapper;
    }

    public override PriorityLevel SCPriority => PriorityLevel.Low;

    protected override bool IsApplicable(SqlExprName node, TSqlToSnowContext ctx)
        => IsNameComparedToLiteral(node, ctx, out _);

    protected override SqlExpr NewNode(SqlExprName node, TSqlToSnowContext ctx)
    {
        // IsApplicable already ran this check; repeating it here recovers the alias, and a
        // non-matching node comes back unchanged.
        if (!IsNameComparedToLiteral(node, ctx, out var alias))
            return node;

        // The NAME helper column is qualified with the alias found for the original column
        // reference.
        var helperColumn = SystemParametersColumnScope.HelperColumn("NAME", alias);
        var arguments = new List<SqlArgumentBase> { Sql.Argument(helperColumn) };

        return Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"UPPER"), Sql.ArgumentList(arguments));
    }

    private bool IsNameComparedToLiteral(SqlExprName node, TSqlToSnowContext ctx, out string alias)
    {
        // Empty default so the out parameter is assigned even when the comparison check fails
        // first.
        alias = string.Empty;

        // This check reads only ctx, not the node, so a name column outside a literal comparison
        // is never wrapped.
        if (!SystemParametersNameComparison.TryGetLiteralComparison(ctx, out _))
            return false;

        return SystemParametersColumnScope.IsParametersColumn(node, ctx, SystemCatalogMapper, "name", out alias);
    }
}
