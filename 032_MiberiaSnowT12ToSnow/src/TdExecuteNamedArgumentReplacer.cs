/*
 * Turns an equality `name = expr` that carries the named-argument decoration into a named
 * argument. The left side's simple name becomes the parameter name and the right side becomes its
 * value.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdExecuteNamedArgumentReplacer : TdSingleReplaceAstDelegate<SqlEql, SqlNamedArgument, T12ToSnowReplacerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Highest;

        protected override bool IsApplicable(SqlEql node, T12ToSnowReplacerContext context)
        {
            // Both the decoration and a name expression on the left are required; a decorated
            // equality with any other left side stays unchanged.
            return
                TdDecorations.GetDecorationShouldTransformToNamedArgument(node, context.ItemInstance) &&
                NameManipulationUtils.IsNameExpr(node.Left);
        }
        protected override SqlNamedArgument NewNode(SqlEql node, T12ToSnowReplacerContext ctx)
        {
            return Sql.NamedArgument(
                parameterName: Sql.SimpleName(NameManipulationUtils.GetExpressionName(node.Left, NameFormat.Simple)),
                expr: node.Right);
        }
    }
}
