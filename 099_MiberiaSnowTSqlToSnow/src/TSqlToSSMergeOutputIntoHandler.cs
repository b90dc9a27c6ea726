using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Lowers T-SQL MERGE with OUTPUT INTO TABLE into Snowflake-compatible statements
    /// per the two admitted capture channels:
    /// <para><b>ActionIntoTableVariable</b>: the action rows travel in a row-valued
    /// subquery (<see cref="TSqlMergeOutputLowerer.BuildActionRowsInsert"/>).</para>
    /// <para><b>UpdateOnlyInsertedInto</b>: updated rows are captured before the merge
    /// and inserted into the destination afterwards.</para>
    /// The OUTPUT clause is invalid in Snowflake, so the merge itself is emitted without it.
    /// </summary>
    [Export(typeof(ITSqlStatHandler))]
    public class TSqlToSSMergeOutputIntoHandler : TSqlStatHandler
    {
        public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
        {
            // Only merges that still carry an OUTPUT clause are considered; any other merge is
            // left to other handlers.
            if (node.Stat is not TSqlMergeStatement merge || !merge.OutputClause.HasValue)
                return false;
            // The original merge from the context is passed as well, so an OUTPUT clause it still
            // carries can admit the node.
            var kind = AdmittedKind(merge, SourceMerge(context), context);
            return kind is TSqlMergeOutputLoweringKind.ActionIntoTableVariable
                or TSqlMergeOutputLoweringKind.UpdateOnlyInsertedInto;
        }

        protected override SqlStat[] NewNodes(TSqlStat node, TSqlToSnowContext ctx)
        {
            // Repeats the applicability guard so that NewNodes called on any other node returns it
            // unchanged.
            if (node.Stat is not TSqlMergeStatement merge || !merge.OutputClause.HasValue)
                return [node];

            var statements = BuildStatements(merge, SourceMerge(ctx), ctx);
            if (statements is null)
            {
                // A null result means the admitted kind could not actually be built; the merge is
                // kept with its OUTPUT clause flagged.
                TSqlMergeOutputLowerer.MarkOutputClauseUnsupported(merge, ctx, ewiProcessor);
                return [node];
            }
            // The transformation is recorded as passed on the original node only after statements
            // were successfully built.
            ctx.OriginalNode.MarkTransformation(ctx, AssessmentStatus.Migrated);
            var nodes = new List<SqlStat>();
            foreach (var statement in statements)
                nodes.Add(TSql.Stat(statement));
            return nodes.ToArray();
        }

        private static TSqlMergeStatement SourceMerge(TSqlToSnowContext context) =>
            context.OriginalNode is TSqlStat original && original.Stat is TSqlMergeStatement source
                ? source : null;

        /// <summary>
        /// The current merge's clause wins when it yields a kind; the original merge's clause is
        /// consulted only when the current one gives None or is absent.
        /// </summary>
        private static TSqlMergeOutputLoweringKind AdmittedKind(
            TSqlMergeStatement merge, TSqlMergeStatement sourceMerge, TSqlToSnowContext ctx)
        {
            if (merge.OutputClause.HasValue)
            {
                var kind = TSqlMergeOutputLowerer.GetAdmittedKind(merge.OutputClause.Value, ctx);
                if (kind != TSqlMergeOutputLoweringKind.None) return kind;
            }
            // Fall back to the OUTPUT clause of the original MERGE.
            if (sourceMerge != null && sourceMerge.OutputClause.HasValue)
                return TSqlMergeOutputLowerer.GetAdmittedKind(sourceMerge.OutputClause.Value, ctx);
            return TSqlMergeOutputLoweringKind.None;
        }

        private static List<ISqlStatement> BuildStatements(TSqlMergeStatement merge,
            TSqlMergeStatement sourceMerge, TSqlToSnowContext ctx)
        {
            // Prefer the original MERGE as the relay when it still carries its OUTPUT clause.
            var relayMerge = merge;
            // The relay supplies the OUTPUT clause for building capture rows, while the emitted
            // merge is always derived from the current node.
            if (sourceMerge?.OutputClause.HasValue == true)
                relayMerge = sourceMerge;
            // The emitted merge always drops OUTPUT, which Snowflake does not accept.
            var statement = TSqlMergeOutputLowerer.WithoutOutput(merge);
            // ActionIntoTableVariable gives merge then action-rows insert. Any other kind gives
            // capture, merge, insert, because updated rows must be read before the merge changes
            // them. Any missing part makes the whole result null.
            return AdmittedKind(merge, sourceMerge, ctx) == TSqlMergeOutputLoweringKind.ActionIntoTableVariable
                ? TSqlMergeOutputLowerer.BuildActionRowsInsert(relayMerge, ctx) is { } actionRows
                    ? [statement, actionRows]
                    : null
                : TSqlMergeOutputLowerer.BuildUpdatedRowsCapture(relayMerge, merge) is { } capture
                  && TSqlMergeOutputLowerer.BuildCapturedRowsInsert(relayMerge.OutputClause.Value, ctx) is { } insert
                    ? [capture, statement, insert]
                    : null;
        }
    }
}
