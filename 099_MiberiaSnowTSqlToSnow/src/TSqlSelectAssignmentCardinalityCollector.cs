using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;
using Miberia.Snow.Common;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Snow.Common.PreConversionAssessment.Mining;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Records the counted set behind a variable assigned by a counting aggregate in the first
    /// select-list column, e.g.
    /// <c>SELECT @foo = COUNT_BIG(DISTINCT ProductId) FROM sales.SalesOrderDetail</c>, for
    /// the result model's consumer walk: the assigned count feeds a loop bound or loop test that walk
    /// must see across statements.
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TSqlSelectAssignmentCardinalityCollector : TestbedMiningCollectorBase<SqlSelectBody>
    {
        [System.ComponentModel.Composition.ImportingConstructorAttribute]
        public TSqlSelectAssignmentCardinalityCollector(ITestbedMiningStore store, IMigrationDataService migrationDataService)
            : base(store, migrationDataService)
        {
        }

        protected sealed override void EnterNodeLogic(SqlSelectBody node, PreConversionAssessmentContext ctx)
        {
            if (!ctx.IsMineableObjectScope)
                return;
            // Only the first select-list column is examined; an assignment in a later column is
            // not recorded.
            if (node.Columns.FirstOrDefault() is not TSqlLocalVariableAssignExpression
                {
                    Variable: ISqlName variable,
                    Expression: var aggregate
                } ||
                !CardinalityFilterBuilder.TryResolveAggregate(aggregate, out _))
            {
                return;
            }

            var objectRecord = GetObjectRecord(ctx);
            // Null means no extra scope is passed; "assignment" is the label handed through for
            // this kind of counted set.
            if (!CardinalityFilterBuilder.ResolveCountedSet(
                    node,
                    objectRecord,
                    ctx,
                    null,
                    "assignment",
                    out var columnsKey,
                    out var predicate,
                    out var columns))
            {
                return;
            }

            // The variable's case-insensitive name without its sigil.
            var variableKey = variable.GetName(NameFormat.CaseInsensitive).TrimStart(new[] { '@', ':' });
            // Records are appended without deduplication, so assigning the same variable twice
            // gives two records.
            objectRecord.AggregateAssignments.Add(
                new AggregateAssignmentRecord(variableKey, columnsKey, predicate, columns));
        }
    }
}
