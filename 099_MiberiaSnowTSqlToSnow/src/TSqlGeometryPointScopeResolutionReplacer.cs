/*
 * Drops a scope-resolution qualifier at high priority, keeping only its right side, when
 * TSqlGeometryPointShape.IsConvertibleScope accepts it. This covers qualifiers that
 * TSqlGeographyScope.ShouldDropQualifier rejects because they are not geography.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlGeometryPointScopeResolutionReplacer : TSqlSingleReplaceAstDelegate<TSqlScopeResolution, Miberia.AnsiSql.AST.SqlExpr, TSqlToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(TSqlScopeResolution node, TSqlToSnowContext context)
        => TSqlGeometryPointShape.IsConvertibleScope(node, context);

    protected override Miberia.AnsiSql.AST.SqlExpr? NewNode(
        TSqlScopeResolution node,
        TSqlToSnowContext ctx)
        => node.Right;
}
