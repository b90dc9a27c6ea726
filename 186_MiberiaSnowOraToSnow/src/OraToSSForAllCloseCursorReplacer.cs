/*
 * Rewrites a CLOSE cursor statement into an assignment that sets the cursor variable to a subquery
 * calling the CLOSE_BULK_CURSOR_UDP helper, with the cursor as host parameter. This happens only
 * under the default FORALL transformation when the cursor's columns are used individually.
 * CustomIsApplicable reads both conditions from the context and the node's decoration. EnterNode
 * stops the visitor from descending into the statement. NewNode builds the assignment and marks
 * the original node as migrated.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Ora.Sql;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Constants;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSForAllCloseCursorReplacer
        : OraToSSSingleReplaceAstDelegate<SqlCloseStatement, SqlStat, OraToSnowContext>
    {
        private const string HelperName = "CLOSE_BULK_CURSOR_UDP";

        private readonly UdfManager UdfManager;

        public override PriorityLevel SCPriority => PriorityLevel.High;

        [ImportingConstructor]
        public OraToSSForAllCloseCursorReplacer([Import(AllowDefault = true)] UdfManager udfManager)
        {
            UdfManager = udfManager;
        }

        protected override bool CustomIsApplicable(SqlCloseStatement node,
            OraToSnowContext context)
        {
            CursorUsages cursorColUsage = OraDecorations.GetDecorationCursorColumnsToObjectConstruct(node, context.ItemInstance);
            // If no ForAll pattern is set, the first comparison is false and the CLOSE is left as
            // is.
            return context.ForAllPattern?.ForAllTransformation == ForAllTransformation.Default &&
                   cursorColUsage == CursorUsages.Individual;
        }

        protected override void EnterNode(SqlCloseStatement node, OraToSnowContext ctx)
        {
            // Children are skipped before the base call, so the cursor name inside the replaced
            // statement is not visited on its own.
            ctx.Visitor.SkipChildren();
            base.EnterNode(node, ctx);
        }

        protected override SqlStat NewNode(SqlCloseStatement node, OraToSnowContext ctx)
        {
            // The cast assumes the CLOSE names its cursor directly. CLOSE c becomes C assigned a
            // subquery that calls the helper with C as a host parameter.
            string cursorName = ((SqlCloseStatementName)node.Value).Name.GetName(NameFormat.UpperInvariant);
            var cursorNameExpr = Sql.SingleNameExpr(cursorName);
            var cursorTarget = Ora.PlExpressionTarget(cursorNameExpr);

            // Add SF target
            var hostParameterName = Sql.HostParameterName(cursorNameExpr);
            SequenceBuilder<SqlArgumentBase, SqlComma> helperCloseBuilder = new SequenceBuilder<SqlArgumentBase, SqlComma>();
            helperCloseBuilder.Add(Sql.Argument(hostParameterName));

            var helperCall = ctx.UdfManager?.GetUdpInvocation(HelperName, Sql.ArgumentList(helperCloseBuilder.Build()), ctx);
            var subQ = Sql.SubQuery(helperCall);
            var arg =
                Ora.PlAssignmentStatement(cursorTarget, subQ);

            // The original node, not the returned assignment, is marked Migrated for assessment.
            ctx.OriginalNode.MarkTransformation(ctx, AssessmentStatus.Migrated);

            return arg;
        }
    }
}
