/*
 * Rewrites a marked equality between two object-identity operands into a schema and name
 * comparison, so `a = b` becomes `(aSchema = bSchema AND aName = bName)`. It is exported for both
 * the TSql->Snow and Sy->Snow pipelines.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.SystemTables;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlSystemObjectKindIdentityEqualityReplacer : TSqlSingleReplaceAstDelegate<SqlEql, SqlExpr, TSqlToSnowContext>
{
    protected override object SelectionKey => AnyKey;

    protected override bool IsApplicable(SqlEql node, TSqlToSnowContext ctx)
    {
        return TSqlSystemObjectKindIdentityOperand.IsMarkedComparison(node, ctx);
    }

    protected override SqlExpr NewNode(SqlEql node, TSqlToSnowContext ctx)
    {
        // If the pair is not admitted, or either side yields no schema and name, the equality is
        // returned unchanged.
        if (!TSqlSystemObjectKindIdentityOperand.IsAdmitted(node.Left, node.Right, ctx)
            || !TSqlSystemObjectKindIdentityOperand.TryGetSchemaAndName(node.Left, ctx, out var leftSchema, out var leftName)
            || !TSqlSystemObjectKindIdentityOperand.TryGetSchemaAndName(node.Right, ctx, out var rightSchema, out var rightName))
        {
            return node;
        }

        return Sql.ParenthesizedBooleanValueExpression(
            Sql.And(
                Sql.Eql(leftSchema, rightSchema),
                node.Copy(leftName, default, rightName, ctx)),
            default);
    }
}
