using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replaces a whole-assignment function call, <c>SET/SELECT @v = fn(a, ...)</c>
    /// being the whole select list, by a Snow Script <c>CALL</c> statement.
    /// When the call cannot be built, the statement is kept and flagged with
    /// an EWI.
    /// </summary>
    [Export(typeof(ITSqlsStatHandler))]
    public class TSqlScriptStatToSSWholeAssignmentProcedureCall : TSqlsStatHandler
    {
        /// <summary>
        /// Maximum priority lets this handler claim whole-assignment calls before other statement
        /// handlers rewrite them.
        /// </summary>
        public override PriorityLevel SCPriority { get { return PriorityLevel.Maximum; } }

        public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
        {
            // The shape must be recognized and also admitted for this context; a shape that is
            // recognized but not admitted is left to other handlers.
            return TSqlWholeAssignmentCallShape.TryRecognize(node, out SqlFunctionExpr functionExpr)
                && TSqlWholeAssignmentCallShape.IsAdmitted(functionExpr, context);
        }

        protected override ITSqlsStatement[] NewNodes(TSqlsStat node, TSqlToSnowContext ctx)
        {
            var call = TSqlWholeAssignmentCallShape.TryBuildSelectCall(node, ctx);
            // A null call means the CALL could not be built. The statement is kept and flagged
            // with an EWI instead of being dropped.
            if (call is null)
            {
                ewiProcessor?.AddEwiDecoration(node, ctx, IssueName.CallingProceduresInsideQueries, CommentPos.Right, new[] { "CALLING PROCEDURES INSIDE QUERIES" });
                return new[] { node };
            }

            // The CALL is always ended with a semicolon, whatever terminator the source had.
            return new[] { TSqls.Stat(call, TSqls.StatementTermination(StatementTerminationEnum.Semicolon)) };
        }
    }
}
