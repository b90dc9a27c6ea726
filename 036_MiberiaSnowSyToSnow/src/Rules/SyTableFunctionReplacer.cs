/*
 * Flags arguments that hold a TABLE query expression and returns the argument unchanged, adding a
 * second flag on an OVER expression that follows. IsApplicable accepts two shapes: a composite
 * argument that wraps such an argument, or a plain argument whose expression is one. EnterNode
 * then stops the visitor from entering the flagged argument.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Sybase.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.SyToSnow.Rules
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SyTableFunctionReplacer : SingleReplaceAstDelegate<SqlArgumentBase, SqlArgumentBase, SyToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Lower;

        protected override bool IsApplicable(SqlArgumentBase node, SyToSnowContext context)
        {
            if (node is SqlCompositeArgument composite && 
                composite.Argument.Value is SqlArgument sqlArgument && 
                IsTableFunction(sqlArgument)
                )
            {
                return true;
            }
            if (node is SqlArgument argument && IsTableFunction(argument.Expr))
            {
                return true;
            }
            return false;
        }

        protected override void EnterNode(SqlArgumentBase node, SyToSnowContext ctx)
        {
            ctx.Visitor.SkipChildren();
            base.EnterNode(node, ctx);
        }

        protected override SqlArgumentBase NewNode(SqlArgumentBase node, SyToSnowContext ctx)
        {
            base.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.TableFunction, CommentPos.After);
            if (node is not SqlCompositeArgument composite)
            {
                return node;
            }

            // Only the first SqlOverExpression among the post-arguments gets the TableFunctionOver
            // comment.
            if (composite.PostArguments.FirstOrDefault(item => item is SqlOverExpression) is SqlOverExpression overExpression)
            {
                base.EwiProcessor.AddEwiDecoration(overExpression, ctx, IssueName.TableFunctionOver, CommentPos.After);
            }

            return node;
        }

        /// <summary>
        /// The check recurses through nested SqlArgument wrappers, so a TABLE query wrapped two
        /// arguments deep still matches. The keyword kind and ByQueryKeywordEnum.Table are compared
        /// by their integer values.
        /// </summary>
        private bool IsTableFunction(SqlExpr expr) 
            => expr is SqlExprByQuery qbq && (int)qbq.Keyword.Kind == (int)ByQueryKeywordEnum.Table
            || expr is SqlArgument argument && IsTableFunction(argument.Expr);
    }
}
