/*
 * Builds an AST builder from a source and runs one preprocessing traversal over it. Subclasses
 * supply the source type, the contract name and a context made from the source and builder, and
 * the stored visitors, contract, builder and context then go to the collector runner.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Snowflake.SnowConvert.EtlToDbt.Preprocess.Context;

namespace Snowflake.SnowConvert.EtlToDbt.Preprocess;

public abstract class BaseEtlPreprocessTask<TContext> : IEtlPreprocessTask
    where TContext : EtlPreprocessContext {
    private readonly TransformationVisitors transformationVisitors;
    public abstract string SourceType { get; }
    protected abstract string PreprocessContract { get; }

    protected abstract TContext CreateContext(
        IAstSource source,
        ref AstSourceBuilder builder);

    protected BaseEtlPreprocessTask(TransformationVisitors transformationVisitors) {
        this.transformationVisitors = transformationVisitors;
    }


    public AstSourceBuilder Preprocess(IAstSource source) {
        var builder = ((AstSource)source).ToBuilder();

        ExecutePreprocessTraversal(source, ref builder);

        return builder;
    }

    private void ExecutePreprocessTraversal(
        IAstSource source,
        ref AstSourceBuilder builder) {
        // The builder is passed by reference, so whatever builder CreateContext leaves in the
        // variable is the one traversed and then returned by Preprocess.
        var context = CreateContext(source, ref builder);

        EtlCollectorRunner.Run(
            transformationVisitors,
            PreprocessContract,
            builder,
            context);
    }

}
