using System.Collections.Concurrent;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Testbed;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// A value a function hands back to its caller, classified for evaluation and recorded as a
/// return tree together with whether it is evaluable.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public sealed class TestbedReturnTreeCollector : TestbedMiningCollectorBase<SqlReturnStatement>
{
    private readonly IValueExpressionClassifier classifier;

    [ImportingConstructor]
    public TestbedReturnTreeCollector(
        
        ITestbedMiningStore store,
        IMigrationDataService migrationDataService,
        IValueExpressionClassifier classifier) : base(store, migrationDataService)
    {
        this.classifier = classifier;
    }

    protected override void EnterNodeLogic(SqlReturnStatement node, PreConversionAssessmentContext ctx)
    {
        // A bare return with no value has no tree to record.
        if (!ctx.IsMineableObjectScope || !node.ReturnValue.HasValue)
        {
            return;
        }
        // A non-SqlExpr value is passed as null; a null result is still recorded below.
        var value = classifier.ClassifyForEvaluation(node.ReturnValue.Value as SqlExpr, ctx);
        // Each return adds one entry even when classification fails, stored as not evaluable with
        // a null value, so the count of entries matches the count of valued returns.
        GetObjectRecord(ctx).ReturnTrees.Add((value?.IsEvaluable == true, value?.Value));
    }
}
