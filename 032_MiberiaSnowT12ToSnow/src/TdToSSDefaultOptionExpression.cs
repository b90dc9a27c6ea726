/*
 * Rewrites Td database and session default options into default option expressions that wrap a
 * function call, and only when the context is migrating to Snow script. IsApplicable relies on
 * IsValidOption, which accepts exactly the two option types that the switch in GetConvertedOption
 * handles. This keeps the switch from ever seeing any other type.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;
using AstNode = Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Converter for the DATABASE and SESSION default options, which are replaced by calls to
    /// CURRENT_DATABASE and CURRENT_SESSION respectively.
    /// </summary>
    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdToSSDefaultOptionExpression : TdSingleReplaceAstDelegate<AstNode.SqlDefaultOption, AstNode.SqlDefaultOptionExpression, T12ToSnowReplacerContext>
    {
        /// <summary>
        /// Identifier text that becomes the function name in the generated expression; Session
        /// plays the same role for session options.
        /// </summary>
        private const string Database = "CURRENT_DATABASE";
        private const string Session= "CURRENT_SESSION";

        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override bool IsApplicable(AstNode.SqlDefaultOption node, T12ToSnowReplacerContext context)
            => context.ShouldMigrateToSnowScript && IsValidOption(node);
        

        protected override AstNode.SqlDefaultOptionExpression NewNode(AstNode.SqlDefaultOption node, T12ToSnowReplacerContext ctx)
            => GetConvertedOption(node);

        /// <summary>
        /// The switch has no discard arm, so an unmatched type would throw
        /// SwitchExpressionException. IsValidOption and this switch must therefore list the same
        /// types.
        /// </summary>
        private AstNode.SqlDefaultOptionExpression GetConvertedOption(AstNode.SqlDefaultOption node)
            => node switch
            {
                TdDefaultOptionDatabase => Sql.DefaultOptionExpression(Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident(Database)))),

                TdDefaultOptionSession => Sql.DefaultOptionExpression(Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident(Session)))),
            };

        private bool IsValidOption(AstNode.SqlDefaultOption node)
            => node is TdDefaultOptionDatabase ||
                node is TdDefaultOptionSession;
    }
}
