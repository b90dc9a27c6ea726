using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment.Testbed;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining
{
    /// <summary>
    /// Mines a joined table reference's explicit ON predicate (#17361) -
    /// cross-table conjuncts resolve as joins, the rest as column filters.
    /// Only inner joins under a row-filter owner: outer joins null-pad rows.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TestbedJoinFilterCollector : TestbedMiningCollectorBase<SqlJoinedTable>
    {
        /// <summary>
        /// Set once by MEF constructor injection; used only to read the condition's start line for
        /// the emitted record.
        /// </summary>
        private readonly ILocationService locationService;

        [ImportingConstructor]
        public TestbedJoinFilterCollector(ITestbedMiningStore store, Miberia.Snow.Assessment.IMigrationDataService migrationDataService, ILocationService locationService) : base(store, migrationDataService)
        {
            this.locationService = locationService;
        }

        protected override void Visit(SqlJoinedTable node, PreConversionAssessmentContext ctx)
        {
            // Outer joins null-pad the preserved side, so their ON conjuncts do not filter rows;
            // only inner joins, including a join with no declared type, are mined.
            if (!ctx.IsMineableObjectScope || !IsInnerJoin(node))
            {
                return;
            }
            // A join with no explicit ON predicate, such as a cross or natural join, yields null
            // and records nothing.
            SqlExpr condition = node.GetJoinCondition();
            // Only joins under a row-filter owner are mined, so a join outside any filtering query
            // shape adds no WHERE-style evidence.
            if (condition == null
                || !SqlWhereFilterPredicate.IsRowFilterOwner(AncestorTypes(node, ctx)))
            {
                return;
            }
            // Same evidence bar as WHERE filters: only reproducible forms mine.
            PredicateNode filter = CardinalityFilterBuilder.BuildFilter(condition, ctx, null, null, out IReadOnlyList<ResolvedColumnRef> joins, true);
            // A predicate that binds no column to a literal gives no reproducible baseline value,
            // so it is dropped even when it resolved joins.
            if (!SqlWhereFilterPredicate.BindsLiteralColumnAtom(filter))
            {
                return;
            }
            // Cross-table conjuncts go in as joins and the rest as filters; the printed text is
            // trimmed, and an unprintable condition is stored as an empty string.
            SqlWhereFilterPredicate.AddWhereFilter(
                GetObjectRecord(ctx),
                locationService.GetNodeStartLine(condition, ctx.CurrentFileLocator),
                NodePrinter.PrettyPrint(condition, null, ctx.CurrentFileLocator)?.Trim() ?? string.Empty,
                joins,
                filter);
        }

        /// <summary>
        /// A missing join type counts as inner, and the name is compared case-insensitively, so
        /// "INNER" and "inner" both match.
        /// </summary>
        private static bool IsInnerJoin(SqlJoinedTable node)
            => string.Equals(node.GetDeclaredJoinType()?.GetJoinTypeName() ?? "inner", "inner", StringComparison.OrdinalIgnoreCase);

        // Types of the join's ancestors, so the shared row-filter owner policy
        // applies. The search state holds the current node too; it is skipped.
        private static IEnumerable<Type> AncestorTypes(SqlJoinedTable node, PreConversionAssessmentContext ctx)
        {
            // Parents come from the search state, which also holds the join itself; the reference
            // check keeps the join's own type out of the owner test.
            foreach (ICompound parent in ctx.GetParents())
            {
                if (ReferenceEquals(parent, node))
                {
                    continue;
                }
                yield return parent.GetType();
            }
        }
    }
}
