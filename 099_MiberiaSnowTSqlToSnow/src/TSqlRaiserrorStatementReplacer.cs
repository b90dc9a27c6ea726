/*
 * Turns a RAISERROR statement into a single SELECT whose only select item is the RAISERROR_UDF
 * invocation obtained from the context's UDF manager. The first three RAISERROR arguments are
 * passed through by position. Every argument after them is packed into one array_construct call,
 * which becomes the fourth UDF argument. The new SELECT then carries the RaiseErrorTODO EWI, so
 * the output still needs manual review.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;

using Zenletia.Common.Tools.Composition;
using System.Collections.Generic;
using System.ComponentModel.Composition;


namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replaces a RAISERROR statement by a SELECT that invokes the
    /// RAISERROR_UDF helper. The message, severity and state are passed as
    /// they are, and the remaining arguments are passed as an array. The
    /// resulting statement is flagged with an EWI.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlRaiserrorStatementReplacer : TSqlSingleReplaceAstDelegate<TSqlRaiserrorStatement, ISqlStatement, TSqlToSnowContext>
    {
        /// <inheritdoc />
        public override PriorityLevel SCPriority { get { return PriorityLevel.Highest; } }

        /// <summary>
        /// UDF name handed to UdfManager to build the invocation.
        /// </summary>
        private static readonly string RAISERRORUDF = "RAISERROR_UDF";

        /// <summary>
        /// Reads arguments by index, so the statement must carry at least three arguments.
        /// </summary>
        protected override ISqlStatement NewNode(TSqlRaiserrorStatement node,
                                                            TSqlToSnowContext ctx)
        {
            var statusCode = node.Arguments.Arguments[0];
            var severity = node.Arguments.Arguments[1];
            var state = node.Arguments.Arguments[2];
            var variables = new List<SqlArgumentBase>() ;
            // Example: RAISERROR(m, 16, 1, @a, @b) has five arguments, so the loop copies indexes
            // 3 and 4 and variables becomes [@a, @b].
            if (node.Arguments.Arguments.Count > 3)
            {
                for (int i = 3; i < node.Arguments.Arguments.Count; i++)
                {
                    variables.Add(node.Arguments.Arguments[i]);
                }
            }
            // With three or fewer arguments, variables is empty and this yields array_construct()
            // with no arguments, so the UDF still always receives four arguments.
            var emptyTable = Sql.FunctionExpr(Sql.SingleNameExpr("array_construct"),
            Sql.ArgumentList(variables));
            var arguments = Sql.ArgumentList(new List<SqlArgumentBase> { statusCode,
            severity, state, Sql.Argument(emptyTable)}) ;
            // When UdfManager is null, invocation is null and that null is placed in the select
            // list.
            var invocation = ctx.UdfManager?.GetUdfInvocation(RAISERRORUDF, arguments, ctx );
            var body = Sql.SelectBody(null, new List<SqlExpr>() { invocation });
            var newSelect = Sql.Select(body);
            // The EWI is attached to the new SELECT rather than to the replaced RAISERROR node.
            EwiProcessor.AddEwiDecoration(newSelect, ctx,
               IssueName.RaiseErrorTODO);
            return newSelect;
        }
    }
}
