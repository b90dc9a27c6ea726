/*
 * Strips the geography:: qualifier at high priority and keeps only its right side, whenever
 * TSqlGeographyScope.ShouldDropQualifier allows it. For example, a qualified constructor call
 * becomes the bare call, which a constructor replacer can then rewrite. Qualifiers whose right
 * side is a plain name are left in place.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlGeographyScopeResolutionReplacer : TSqlSingleReplaceAstDelegate<TSqlScopeResolution, Miberia.AnsiSql.AST.SqlExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(TSqlScopeResolution node, TSqlToSnowContext context)
        => TSqlGeographyScope.ShouldDropQualifier(node);

    protected override Miberia.AnsiSql.AST.SqlExpr? NewNode(
        TSqlScopeResolution node,
        TSqlToSnowContext ctx)
        => node.Right;
}
