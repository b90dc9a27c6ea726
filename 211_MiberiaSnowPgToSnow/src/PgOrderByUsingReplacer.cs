/*
 * Converts PostgreSQL ORDER BY ... USING < or USING > into a plain ASC or DESC direction. The
 * USING operator node is swapped for a direction node, chosen from the operator's kind.
 */
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PgOrderByUsingReplacer : SingleReplaceAstDelegate<PgUsingOperator, SqlDirection, PgToSnowContext>
    {
        protected override bool IsApplicable(PgUsingOperator node, PgToSnowContext context)
        {
            // The node must have an ORDER BY somewhere among its ancestors. Its operator must be
            // exactly less-than or greater-than; USING with any other operator is left as it is.
            return context.GetParents().HasOfType<SqlOrderBy>(context)
                && (node.Operator.Kind == Miberia.Pg.Sql.Ast.Operator.LessThan || node.Operator.Kind == Miberia.Pg.Sql.Ast.Operator.GreaterThan);
        }

        protected override void EnterNode(PgUsingOperator node, PgToSnowContext ctx)
        {
            // SkipChildren is set to false before the base EnterNode runs.
            ctx.Visitor.SkipChildren(false);
            base.EnterNode(node, ctx);
        }

        protected override SqlDirection NewNode(PgUsingOperator node, PgToSnowContext ctx)
        {
            return Sql.AscDescDirection(GetDirection(node));
        }

        private SqlDirectionKeyword GetDirection(PgUsingOperator node)
        {
            // Only less-than gives ASC, and every other kind gives DESC. Because of IsApplicable,
            // that other kind can only be greater-than, so USING > becomes DESC and USING <
            // becomes ASC.
            if(node.Operator.Kind != Miberia.Pg.Sql.Ast.Operator.LessThan)
            {
                return Sql.DirectionKeyword(Direction.Desc); 
            }
         
            return Sql.DirectionKeyword(Direction.Asc);
        }
    }
}
