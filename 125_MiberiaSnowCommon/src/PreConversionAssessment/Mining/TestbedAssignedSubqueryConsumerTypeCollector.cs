#nullable enable

using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

// A query whose value is assigned to a single variable (`SELECT column INTO var`) records that variable as a consumer of the
// columns its first projected column reads. Mined only when a symbol resolver is available.
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TestbedAssignedSubqueryConsumerTypeCollector : IntegerConsumerCollectorBase<SqlSelectBody>
{
    [ImportingConstructor]
    public TestbedAssignedSubqueryConsumerTypeCollector(
        ITestbedMiningStore store,
        IMigrationDataService migrationDataService,
        IColumnOriginResolver originResolver)
        : base(store, migrationDataService, originResolver) { }

    protected sealed override void EnterNodeLogic(SqlSelectBody node, PreConversionAssessmentContext ctx)
    {
        // Column arms need symbol resolution, so without a resolver nothing is mined.
        if (!ctx.IsMineableObjectScope || ctx.SymbolResolver is not { } resolver)
        {
            return;
        }

        if (EnclosingAssignment(node, ctx) is not { } assignment)
        {
            return;
        }

        var names = assignment.GetAssignedVariableNames().ToList();
        // Only single-variable targets are recorded; a null name is skipped like a multi-target
        // assignment.
        if (names.Count != 1 || names[0] is not { } target)
        {
            return;
        }

        // Only the first projected column is read, matching a single assigned variable; an empty
        // projection passes null on.
        var projection = UnaliasedProjection(node.Columns.FirstOrDefault());
        foreach (var consumer in ValueArmDetector.ColumnArms(projection, resolver))
        {
            AddVariableConsumer(ctx, consumer, target);
        }
    }

    // The assignment whose value this query subtree is, read from the search state's ancestry. Nested queries and local variable
    // assignment expressions are passed over; any other ancestor ends the search.
    private static ISqlVariableAssignment? EnclosingAssignment(SqlSelectBody node, PreConversionAssessmentContext ctx)
    {
        foreach (var ancestor in ctx.GetParents())
        {
            // The parent list may include the node itself, which must not end the search.
            if (ReferenceEquals(ancestor, node))
            {
                continue;
            }

            if (ancestor is ISqlVariableAssignment assignment)
            {
                return assignment;
            }

            // Queries and local assignment expressions wrap the value without changing where it
            // goes, so the search climbs past them.
            if (ancestor is ISqlQuery or SqlLocalVariableAssignExpression)
            {
                continue;
            }

            // Any other ancestor, such as an expression or a predicate, means the query's value is
            // not assigned directly.
            return null;
        }

        return null;
    }
}
