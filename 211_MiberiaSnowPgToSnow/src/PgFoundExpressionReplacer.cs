/*
 * Rewrites a PostgreSQL FOUND name into a Snowflake expression when it appears inside a DO block,
 * function or procedure and not under an IF statement. It also tags the result with an issue
 * marker. IsApplicable filters the candidates. NewNode builds the replacement through GetResult,
 * which reads a statement-category decoration on the node to pick between a helper UDF call and
 * SQLFOUND.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.PgToSnow
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgFoundExpressionReplacer : SingleReplaceAstDelegate<SqlExpr, SqlExpr, PgToSnowContext>
    {
        private const string FoundUdf = "FOUND_UDF";
        protected override bool IsApplicable(SqlExpr node, PgToSnowContext context)
        {
            if(context.GetParents().FirstOrDefault(context, (_, parent) => parent is SqlIfStatement) is not null)
            {
                // If we are inside IF statement skip this actions for avoid duplication
                return false;
            }
            // The ToUpper comparison makes matching case-insensitive, so found and Found qualify
            // too. IsInsideDo is compared with zero, so any positive value counts as being inside
            // a DO block.
            if (node is SqlSingleNameExpr { Name.Text: var name } && name.ToUpper() == "FOUND" &&
                (context.IsInsideDo > 0 || context.IsInsideFunction || context.IsInsideProcedure))
            {
                var result = context.GetParents()
                    .FirstOrDefault(context, (_, parent) => 
                        parent is SqlCreateFunction or SqlCreateProcedure or PgDoStatement);
                // The nearest enclosing function, procedure or DO block is checked for the
                // decoration that marks a FOUND local variable declaration. If that decoration is
                // present, the name refers to the variable and is left alone.
                return !PgDecorations.GetDecorationFoundLocalVariableDeclare(result, context.ItemInstance);
            }
            return false;
        }

        protected override SqlExpr NewNode(SqlExpr node, PgToSnowContext ctx)
        {
            var result = GetResult(node, ctx);
            
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.FoundExpressionWithLocalVariable);
            return result;
        }

        protected SqlExpr GetResult(SqlExpr node, PgToSnowContext ctx)
        {
            // Only a FOUND decorated with the DDL category needs the helper UDF. If UdfManager is
            // null, nothing is registered, but the FOUND_UDF() call is still emitted.
            if (PgDecorations.GetDecorationFoundExpression(node, ctx.ItemInstance) == PgStatementCategoryEnum.DDL)
            {
                ctx.UdfManager?.AddUDF(FoundUdf, ctx);
                return Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident(FoundUdf)), null);
            }

            // Any category other than DDL maps to the plain SQLFOUND name.
            return Sql.SingleNameExpr(Sql.Ident("SQLFOUND"));
        }
    }
}
