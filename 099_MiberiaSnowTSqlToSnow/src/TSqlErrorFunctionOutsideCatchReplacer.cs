/*
 * Replaces argument-less ERROR_MESSAGE and ERROR_STATE calls with a NULL literal and an
 * ErrorFunctionOutsideCatch EWI. This applies only when the call sits outside any CATCH block in a
 * procedural object being migrated to SnowScript. IsApplicable combines the context flags with
 * IsInsideCatch, which walks the parent chain. NewNode picks the EWI text by function name. The
 * Post priority makes this run after the ContextRequired replacers.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Functions;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlErrorFunctionOutsideCatchReplacer : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        /// <summary>
        /// Each name must also be a key in TSqlErrorFunctionNorvevexText.ByFunctionName, because
        /// NewNode indexes it directly.
        /// </summary>
        private static readonly string[] FunctionNames = ["ERROR_MESSAGE", "ERROR_STATE"];

        public override PriorityLevel SCPriority => PriorityLevel.Post;

        protected override object[] GetSelectionKeys() => FunctionNames;

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // Table-valued functions, inline SQL UDF bodies, qualified names and calls with
            // arguments are all left untouched.
            return context != null
                && context.ShouldMigrateToSnowScript
                && context.IsInsideProceduralObject
                && !context.IsInTableValuedFunction
                && !context.ShouldEmitInlineSqlUdfBody
                && TSqlFunctionIdentity.HasUnqualifiedName(node)
                && node.ArgumentList.Arguments.Count == 0
                && !IsInsideCatch(node, context);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            var newNode = Sql.LiteralExpr(Sql.Literal("NULL", LiteralKind.Null));
            EwiProcessor.AddEwiDecoration(newNode,
                ctx,
                Issues.IssueName.ErrorFunctionOutsideCatch,
                CommentPos.Right,
                TSqlErrorFunctionNorvevexText.ByFunctionName[node.GetFunctionName()]);

            return newNode;
        }

        private static bool IsInsideCatch(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // The loop pairs each parent with the node just below it, so parents must run from the
            // nearest ancestor outward.
            var parents = context.GetParents();
            ICompound child = node;
            for (int index = 0; index < parents.Count; index++)
            {
                var parent = parents[index];
                // Only a chain passing directly through a statement of the CATCH list counts; a
                // call inside the TRY part gives false.
                if (parent is TSqlTryCatchStatement tryCatch && tryCatch.CatchStatement.Any(statement => ReferenceEquals(statement, child)))
                {
                    return true;
                }
                child = parent;
            }
            return false;
        }
    }
}
