/*
 * Wraps a column name used as an INSERT value in a DECFLOAT cast whenever OraInsertValuesHelper
 * reports that the value needs it, running at low priority.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Replaces a SqlExprName with a DECFLOAT cast of it when the inserted value requires it
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraInsertDecfloatColumnRefCastReplacer : SingleReplaceAstDelegate<SqlExprName, SqlExpr, OraToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override void EnterNode(SqlExprName node, OraToSnowContext ctx)
        {
            // Children are skipped before the base call so the pieces inside this name are not
            // visited on their own, and the name is treated as one unit.
            ctx.Visitor.SkipChildren(true);
            base.EnterNode(node, ctx);
        }

        protected override bool IsApplicable(SqlExprName node, OraToSnowContext context)
        {
            return OraInsertValuesHelper.ShouldCastToDecfloat(node, context);
        }

        protected override SqlExpr NewNode(SqlExprName node, OraToSnowContext ctx)
        {
            return OraInsertValuesHelper.CreateDecfloatCast(node);
        }
    }
}
