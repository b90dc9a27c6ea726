/*
 * Replacer whose Transform maps one node to one node, routed through ReplacerBase.Replace for the
 * shared error-node skip, stack pop, logging and exception handling.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;

namespace Snowflake.SnowConvert.PythonSnow.Common.Visitors;

public abstract class SingleReplacerBase<TInput, TOutput, TContext> : ReplacerBase<TInput, TOutput, TContext>
    where TInput : class, ICompound
    where TOutput : class, ICompound
    where TContext : class, IReplacerContext
{
    public abstract bool Transform(TInput node, TContext ctx, TInput originalNode, out TOutput result);

    protected override bool Replace(TInput node, TContext ctx, out TOutput result)
    {
        // The delegate binds Transform with TOutput as the result type of the shared generic
        // Replace.
        TransformDelegate<TOutput> transformFunc = Transform;
        return Replace(node, ctx, out result, transformFunc);
    }

}
