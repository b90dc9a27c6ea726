/*
 * Turns an RS COPY FROM LOCATION statement into a Snowflake COPY INTO when it has a target name
 * and a location of either form. NewNode gets a plan from RSCopyIntoMapper and passes it through
 * three checks. The plan's own reason comes first, then a runtime target outside dynamic SQL, then
 * a runtime location outside dynamic SQL. If any check fails, Decline keeps the original node and
 * marks it with an EWI. Otherwise BuildCopyInto emits the statement, each plan diagnostic becomes
 * an EWI on it, and runtime names are recorded as decorations on the result.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.RSToSnow.Copy
{
    /// <summary>
    /// Replaces RS COPY ... FROM LOCATION ... statements with a Snowflake COPY INTO statement.
    /// Statements that cannot be translated are kept and marked with an EWI.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSCopyFromLocationReplacer
        : SingleReplaceAstDelegate<RSCopyFromLocation, SqlStat, RSToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override void BeforeChildren(RSCopyFromLocation node, RSToSnowContext ctx)
        {
            // SkipChildren runs before the base step, so the visitor does not descend into this
            // statement's children, and BuildCopyInto reads the target name and columns from the
            // node as they stand.
            ctx.Visitor.SkipChildren();
            base.BeforeChildren(node, ctx);
        }

        protected override bool IsApplicable(RSCopyFromLocation node, RSToSnowContext context)
        {
            // Either form of the Location union is accepted, but a statement with no target name
            // is never replaced by this delegate.
            return node.TargetName is not null && (node.Location.HasValue1 || node.Location.HasValue2);
        }

        protected override SqlStat NewNode(RSCopyFromLocation node, RSToSnowContext ctx)
        {
            var plan = RSCopyIntoMapper.BuildPlan(node, ctx);

            // The mapper's reason is checked before the runtime-name checks, so its wording is the
            // one that appears in the EWI.
            if (plan.UntranslatableReason is { } declineReason)
            {
                return Decline(node, ctx, declineReason);
            }

            // A runtime target or location is only accepted inside a dynamic SQL block; when both
            // are runtime names outside one, the target reason wins because it is checked first.
            if (plan.RuntimeTarget is not null && !ctx.IsInsideDynamicSqlBlock)
            {
                return Decline(node, ctx, "the COPY target is a runtime name, and this conversion only emits IDENTIFIER(?) inside dynamic SQL that can bind it with USING");
            }

            if (plan.RuntimeLocation is not null && !ctx.IsInsideDynamicSqlBlock)
            {
                return Decline(node, ctx, "the COPY source location is a runtime name, and this conversion only emits FROM ? inside dynamic SQL that can bind it with USING");
            }

            var copyInto = BuildCopyInto(node, plan, ctx.ItemInstance);

            // Diagnostics go on the new statement, and only on the translated path; a declined
            // statement carries just the RS_RST_8003 EWI.
            foreach (var diagnostic in plan.Diagnostics)
            {
                EwiProcessor.AddEwiDecoration(copyInto, ctx, diagnostic.Issue, CommentPos.Left, diagnostic.Arguments);
            }

            return copyInto;
        }

        /// <summary>
        /// Emits <c>COPY INTO &lt;target&gt; FROM '&lt;location&gt;'</c> with the plan's options and an
        /// optional explicit column list.
        /// </summary>
        /// <remarks>
        /// Only a runtime name reaches the <c>?</c> form, and the caller declines it outside dynamic SQL.
        /// </remarks>
        public static SfCopyInto BuildCopyInto(
            RSCopyFromLocation node,
            RSCopyIntoPlan plan,
            IDecorable instance)
        {
            SfCopyIntoSourceElement source;
            if (plan.RuntimeLocation is null)
            {
                // Single quotes are doubled so the location stays one string literal, for example
                // a'b becomes a''b.
                var location = plan.Location.Replace("'", "''");
                var externalLocation = SqlEmit.Instance.Literal(location);
                source = SfEmit.Instance.CopyIntoFromLiteral(externalLocation);
            }
            else
            {
                // A runtime location is replaced by the string literal ?, and its real value is
                // recorded by the decoration set below.
                source = SfEmit.Instance.CopyIntoFromLiteral(SqlEmit.Instance.Literal("?", LiteralKind.String));
            }

            // IDENTIFIER(?) is bound with USING instead of concatenated.
            var targetRef = plan.RuntimeTarget is null
                ? node.TargetName
                : SqlEmit.Instance.SimpleName("IDENTIFIER(?)");

            // The column list is null when the statement has no columns, so the emitted COPY INTO
            // has no column clause.
            var result = SfEmit.Instance.CopyInto(
                targetRef,
                source,
                BuildColumnNames(node),
                Sequence.Create(plan.Options));

            // The decorations tie the runtime names to the result through instance, and each one
            // is set only when the plan has it.
            if (plan.RuntimeTarget is not null)
            {
                RSDecorations.SetDynamicCopyRuntimeTarget(result, instance, plan.RuntimeTarget);
            }

            if (plan.RuntimeLocation is not null)
            {
                RSDecorations.SetDynamicCopyRuntimeLocation(result, instance, plan.RuntimeLocation);
            }

            return result;
        }

        private static SfCopyIntoColNames? BuildColumnNames(RSCopyFromLocation node)
        {
            // A missing column clause and an empty or null column collection both return null.
            if (!node.Columns.HasValue)
            {
                return null;
            }

            var columns = node.Columns.Value.Columns?.ToList() ?? [];
            if (columns.Count == 0)
            {
                return null;
            }

            // Each column is reduced to its simple qualified name and emitted as a bare name
            // expression in a comma-separated sequence.
            var exprs = Sequence.Create<SqlExpr, SqlComma>(columns
                .Select<SqlName, SqlExpr>(column => SqlEmit.Instance.SingleNameExpr(column.GetName(NameFormat.SimpleQualified)))
                .ToList(), null, false);

            return SfEmit.Instance.CopyIntoColNames(exprs);
        }

        /// <summary>
        /// Returning the original node leaves the RS statement in the output, marked on the left
        /// with RS_RST_8003 and the formatted reason.
        /// </summary>
        private SqlStat Decline(RSCopyFromLocation node, RSToSnowContext ctx, string reason)
        {
            EwiProcessor.AddEwiDecoration(
                node,
                ctx,
                IssueName.RS_RST_8003_UNTRANSLATED_COPY_INTO,
                CommentPos.Left,
                RSCopyIntoConstants.FormatUntranslatedCopyIntoReason(reason));

            return node;
        }
    }
}
