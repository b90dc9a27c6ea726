// Written for this build from its callers (BaseEtlPreprocessTask, BaseEtlPreConversionAssessmentTask,
// EtlEmbeddedSqlLineageStampingTask); the first commit does not hold it.
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.EtlToDbt;

/// <summary>Runs the collectors exported under a contract over a source, as SnowConvertCollector does.</summary>
public static class EtlCollectorRunner
{
    public static void Run<TContext>(TransformationVisitors transformationVisitors, string contract, AstSourceBuilder builder, TContext context)
        // One caller names its contract with a trailing space.
        => transformationVisitors.GetCollector<TContext>(contract.Trim(), Traversal.PreOrder).Execute(builder, context);
}
