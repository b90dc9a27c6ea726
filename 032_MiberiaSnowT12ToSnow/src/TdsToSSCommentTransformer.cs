/*
 * Comments out the script-level MLOAD begin statement. It matches semicolon-terminated script
 * statements whose inner statement is TdsMLBeginMLoad and re-emits the whole statement as a
 * commented-out query that carries a ScriptStatementNotSupported issue. It then records the
 * statement as NotSupported in the assessment.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Comments out the Script-level MLOAD begin statement
    /// </summary>
    [Export("Script->Snow", typeof(IExtensibleAstDelegate))]
    public class TdsToSSCommentTransformer : TdBaseTransformAstDelegate<TdsStatementSColon, T12ScriptsToSnowTransformerContext>
    {
        public override PriorityLevel SCPriority { get => PriorityLevel.SC_MED; }

        /// <summary>
        /// Any inner statement other than TdsMLBeginMLoad is rejected here, so this delegate does
        /// not touch that statement.
        /// </summary>
        protected override bool IsApplicable(TdsStatementSColon delegator, T12ScriptsToSnowTransformerContext context)
            => delegator.Statement is TdsMLBeginMLoad;

        protected override void Transform(TdsStatementSColon node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
        {
            // The whole TdsStatementSColon is commented out, not only its inner statement, so the
            // trailing semicolon goes into the comment as well.
            var sqlCommentOutAsQuery = node.CommentOutSqlNodeWithEwiAsQuery(node, ctx, IssueName.ScriptStatementNotSupported);
            target.Add(sqlCommentOutAsQuery);

            node.MarkTransformation(ctx, AssessmentStatus.NotSupported, true);
        }
    }
}
