/*
 * Turns a parsed source into a mutable builder and, unless the ShouldAssess hook declines, builds
 * a subclass-specific context over that builder and hands builder and context to
 * EtlCollectorRunner under the subclass's contract name. Subclasses supply SourceType, the
 * contract and the context. Assess returns the builder even when the traversal is skipped.
 */
namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment;

using Zenletia.Common.AST;
using Zenletia.Common.Store;
using Zenletia.Common.Tools.Transform;
using Context;

public abstract class BaseEtlPreConversionAssessmentTask<TContext> : IEtlPreConversionAssessmentTask
    where TContext : EtlPreConversionAssessmentContext
{
    private readonly TransformationVisitors transformationVisitors;

    protected BaseEtlPreConversionAssessmentTask(TransformationVisitors transformationVisitors)
    {
        this.transformationVisitors = transformationVisitors;
    }

    public abstract string SourceType { get; }

    protected abstract string PreConversionAssessmentContract { get; }

    protected abstract TContext CreateContext(IAstSource source, ref AstSourceBuilder builder);

    public AstSourceBuilder Assess(IAstSource source)
    {
        // The cast throws if the source is an IAstSource that is not an AstSource.
        var builder = ((AstSource)source).ToBuilder();

        ExecuteAssessmentTraversal(source, ref builder);

        return builder;
    }

    protected virtual bool ShouldAssess(IAstSource source) => true;

    private void ExecuteAssessmentTraversal(IAstSource source, ref AstSourceBuilder builder)
    {
        if (!ShouldAssess(source))
        {
            return;
        }

        var context = CreateContext(source, ref builder);
        EtlCollectorRunner.Run(
            transformationVisitors,
            PreConversionAssessmentContract,
            builder,
            context);
    }
}
