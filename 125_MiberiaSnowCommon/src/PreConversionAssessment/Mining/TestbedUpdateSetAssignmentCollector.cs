/*
 * Turns each SET column assignment into an assignment row on the resolved column. Compound forms
 * store the operator plus the rendered value with the kind compound_assignment, and plain ones go
 * through the base class's classification and source tracing.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

// UPDATE ... SET x = ...: the assignment is a write on the resolved column; its value's
// classifications are its parameter dependencies, same as an INSERT's.
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TestbedUpdateSetAssignmentCollector : TestbedValuePredicateCollectorBase<ISqlColumnAssignment>
{
    [ImportingConstructor]
    public TestbedUpdateSetAssignmentCollector(
        ITestbedMiningStore store,
        IMigrationDataService migrationDataService,
        IValueExpressionClassifier classifier,
        ICopiedColumnTracer copiedColumnTracer)
        : base(store, migrationDataService, classifier, copiedColumnTracer)
    {
    }

    protected sealed override void EnterNodeLogic(ISqlColumnAssignment node, PreConversionAssessmentContext ctx)
    {
        if (!ctx.IsMineableObjectScope)
        {
            return;
        }

        var target = node.GetAssignedColumn();
        if (target == null)
        {
            return;
        }

        // A target that does not resolve to a column symbol is skipped, so no row names an unknown
        // column.
        var column = MiningResolution.ResolveColumn(target, ctx.SymbolResolver);
        if (column == null)
        {
            return;
        }

        var value = node.GetAssignedValue();
        // The value is rendered before branching because both paths store the printed text.
        var printed = MiningResolution.RenderValue(value, ctx);
        var compound = node.GetCompoundOperator();
        // Compound assignments return early, so their values are neither classified nor traced to
        // a source column.
        if (compound != null)
        {
            GetObjectRecord(ctx).Assignments.Add(new AssignmentRecord(
                DeclaringTable(column),
                MiningResolution.GetDeclaringColumnName(column, ctx.SymbolResolver),
                $"{compound} {printed}")
            {
                ValueKind = "compound_assignment"
            });
            return;
        }

        AddClassifiedAssignment(ctx, column, printed, value);
    }
}
