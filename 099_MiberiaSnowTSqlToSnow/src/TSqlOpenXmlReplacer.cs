/*
 * Replaces an OPENXML table-valued function call with a call to the OPENXML_UDF user-defined
 * function, obtained from the context's UDF manager. Before the call is built, the arguments are
 * rewritten: the handle variable becomes a script or session variable reference, and the literal
 * row path becomes a colon-separated name. The table-factor options are carried over too. A call
 * whose parameters fail validation is left in place and only gets an invalid-parameters
 * decoration.
 */
#nullable enable
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlOpenXmlReplacer :
        TSqlSingleReplaceAstDelegate<
            SqlTableValuedFunctionCall,
            SqlTableValuedFunctionCall,
            TSqlToSnowContext
        >
    {
        private const string UDFName = "OPENXML_UDF";
        private const string OPENXML = "OPENXML";

        public override PriorityLevel SCPriority => PriorityLevel.High;

        /// <summary>
        /// Both conditions must hold: the name matches OPENXML in any letter case, and there are at
        /// least two arguments, so the indexing in TransformParameters has a handle and a path to
        /// read.
        /// </summary>
        protected override bool IsApplicable(
            SqlTableValuedFunctionCall node,
            TSqlToSnowContext context
        )
            =>
            node.Name.GetName(NameFormat.TSql).Equals(OPENXML, System.StringComparison.CurrentCultureIgnoreCase)
            && ValidParamsCount(node.ArgumentList);

        protected override SqlTableValuedFunctionCall NewNode(
            SqlTableValuedFunctionCall node,
            TSqlToSnowContext ctx
        )
        {
            var replacedNode = node;
            // On the valid path, a node returned by the UDF manager is decorated with
            // FunctionWillBeCemented. On the invalid path, the untouched call is decorated on its
            // right, with its friendly name as the message argument.
            if (!TSqlOpenXmlUtils.InvalidParameters(node.ArgumentList))
            {
                var options = CarriedOptions(node);
                replacedNode = ctx.UdfManager?.GetUdfInvocationAsTableValueFunction(UDFName, TransformParameters(node.ArgumentList, ctx), options, ctx);

                if (replacedNode != null)
                {
                    EwiProcessor.AddEwiDecoration(replacedNode, ctx, IssueName.FunctionWillBeCemented);
                }
            }
            else
            {
                EwiProcessor.AddEwiDecoration(replacedNode, ctx, IssueName.InvalidFunctionParameters, CommentPos.Right, node.Name.GetName(NameFormat.Friendly));
            }
            return replacedNode;
        }

        /// <summary>
        /// If a WITH table-name clause is present, every option is returned as is; that clause is
        /// flagged separately by its own replacer. Otherwise only the table-hint clause is passed
        /// on, through TableFactorOptionEmitter.
        /// </summary>
        private static Sequence<ISqlTableFactorOption>? CarriedOptions(SqlTableValuedFunctionCall node)
        {
            var option = node.GetOption<TSqlOpenXmlWithTableNameClause>();
            if (option is not null)
            {
                return node.Options;
            }
            return TableFactorOptionEmitter.CreateSequence(node.GetOption<TSqlWithTableHintClause>());
        }

        private bool ValidParamsCount(SqlArgumentList node)
            => node.Arguments.Count >= 2;

        /// <summary>
        /// Rewriting happens only when the second argument is an N-string literal. The result then
        /// holds exactly the converted handle and the path, so any later argument is dropped.
        /// Otherwise the original list comes back unchanged, handle included.
        /// </summary>
        private SqlArgumentList TransformParameters(SqlArgumentList node, TSqlToSnowContext ctx)
        {
            var handleResult = node.Arguments[0];
            if (node.Arguments[1] is SqlArgument { Expr: SqlLiteralExpr { Literal: SqlNlString path } })
            {
                // Each slash in the path becomes a colon, emitted as a bare name rather than a
                // string: N'/root/item' becomes :root:item.
                var sqlArgSource = Sql.Argument(Sql.SingleNameExpr(path.Text.Replace("/", ":")));
                // The first argument must be a SqlArgument here; the cast throws otherwise.
                handleResult = TransformVariableAccess(((SqlArgument)handleResult), ctx);
                var arguments = new List<SqlArgumentBase>
                                    {
                                        handleResult,
                                        sqlArgSource
                                    };
                return Sql.ArgumentList(arguments);
            }
            return node;
        }

        // A T-SQL variable (@xml) becomes :xml inside a Snowflake Scripting
        // block, or $xml otherwise.
        private SqlArgument TransformVariableAccess(SqlArgument arg, TSqlToSnowContext ctx)
        {
            if (arg.Expr is not TSqlAtNameExpr variable)
            {
                return arg;
            }

            var name = variable.GetName(NameFormat.TSql);
            // The colon form needs both conditions: migration to Snowflake Scripting is on and the
            // node lies inside a script node. Replace swaps every '@' in the name, not just the
            // leading one.
            var sessionPrefix = ctx.ShouldMigrateToSnowScript && ctx.IsInsideScriptNode()
                ? ":"
                : "$";
            return Sql.Argument(Sql.SingleNameExpr(name.Replace("@", sessionPrefix)));
        }
    }
}
