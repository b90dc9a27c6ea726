/*
 * Rewrites a set operation whose left branch is a host-bound SELECT ... BULK COLLECT INTO into one
 * SELECT that collects the rows of the whole set operation into an array. CustomIsApplicable lets
 * the rewrite run only when the set has no ORDER BY, offset or fetch and
 * OraToSSSelectBulkCollectReplacer accepts the left select. NewNode then removes INTO from the
 * left branch and wraps the rebuilt set operation as derived table BULK_COLLECT_SRC. It selects
 * the array aggregate of the host target over that table, using the original INTO.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSSelectBulkCollectSetOperationReplacer
        : OraToSSSingleReplaceAstDelegate<SqlSetOperation, SqlSelect, OraToSnowContext>
    {
        private const string SubqueryAlias = "BULK_COLLECT_SRC";

        /// <summary>
        /// Can be null because the import allows a default; it is only passed through to the
        /// eligibility check.
        /// </summary>
        private readonly IPackageForAllCollectionReferences PackageForAllCollectionReferences;

        public override PriorityLevel SCPriority => PriorityLevel.MoreThanVeryHigh;

        [ImportingConstructor]
        public OraToSSSelectBulkCollectSetOperationReplacer(
            [Import(AllowDefault = true)] IPackageForAllCollectionReferences packageForAllCollectionReferences)
        {
            PackageForAllCollectionReferences = packageForAllCollectionReferences;
        }

        protected override bool CustomIsApplicable(SqlSetOperation node, OraToSnowContext context)
        {
            SqlSelect leftSelect = GetLeftSelect(node);
            if (leftSelect == null)
            {
                return false;
            }

            // NewNode rebuilds the set operation from the branch and Parts alone, so a set-level
            // ORDER BY, offset or fetch would be dropped.
            if (node.OrderBy.HasValue
                || node.ResultOffset.HasValue
                || node.FetchFirstClause.HasValue)
            {
                return false;
            }

            return OraToSSSelectBulkCollectReplacer.IsArrayAggEligibleSelect(
                leftSelect,
                context,
                PackageForAllCollectionReferences);
        }

        protected override SqlSelect NewNode(SqlSetOperation node, OraToSnowContext ctx)
        {
            SqlSelect leftSelect = GetLeftSelect(node);
            // No replacement is built when the INTO cannot be turned into a host-bound target.
            if (leftSelect == null
                || !OraToSSSelectBulkCollectReplacer.TryBuildHostBoundInto(leftSelect, out var into, out var hostTargetExpr))
            {
                return null;
            }

            // The INTO moves to the outer aggregate select, so the branch must no longer carry it.
            var branchSelect = OraProceduralTransformationUtils.CreateSelectWithoutInto(leftSelect);
            // Keeps every remaining branch, so the array collects rows from the whole set
            // operation, not only the left select.
            var collectSource = Sql.SetOperation(branchSelect, node.Parts);
            var subquery = Sql.SubQuery(collectSource, true, true);
            var correlationName = Sql.AsCorrelationName(
                false,
                Sql.SimpleName(SubqueryAlias));
            var derivedFactor = Sql.DerivedTableFactor(
                subquery,
                TableFactorOptionEmitter.CreateSequence(correlationName));
            var fromClause = Sql.FromClause(
                true,
                Sequence.Create<SqlFromElement, SqlComma>(derivedFactor));

            var aggregate = OraToSSSelectBulkCollectReplacer.BuildArrayAgg(hostTargetExpr);
            // Clause order is the original INTO followed by FROM over the derived table, with the
            // aggregate as the only column.
            var aggregateSelectBody = Sql.SelectBody(
                null,
                Sequence.Create<SqlExpr, SqlComma>(aggregate),
                Sequence.Create(
                    (SqlSelectBodyClause)into,
                    fromClause));
            var aggregateSelect = Sql.Select(aggregateSelectBody);

            // Decorations on the replaced set operation move to the new select.
            ctx.CurrentItem.SourceBuilder.CopyDecorations(aggregateSelect, node);

            // SS has no set-oriented BULK COLLECT. ARRAY_AGG is one
            // array materialization, so per-iteration error containment and
            // atomic collection replacement are not guaranteed.
            EwiProcessor.AddEwiDecoration(
                aggregate,
                ctx,
                IssueName.BulkCollectPerElementErrorContainmentNotSupported);
            EwiProcessor.AddEwiDecoration(
                aggregate,
                ctx,
                IssueName.BulkCollectAtomicTargetReplacementNotSupported);

            return aggregateSelect;
        }

        /// <summary>
        /// Null when the left operand is anything other than a plain SqlSelect; both entry points
        /// treat that as not applicable.
        /// </summary>
        private static SqlSelect GetLeftSelect(SqlSetOperation operation)
        {
            return operation.Left as SqlSelect;
        }
    }
}
