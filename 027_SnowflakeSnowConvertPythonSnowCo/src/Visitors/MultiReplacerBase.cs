/*
 * Replacer whose Transform turns one node into an array of nodes, routed through
 * ReplacerBase.Replace so it gets the same error-node skip, applicable-node stack pop, logging and
 * exception handling as single-node replacers.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;

namespace Snowflake.SnowConvert.PythonSnow.Common.Visitors;

public abstract class MultiReplacerBase<TInput, TOutput, TContext> : ReplacerBase<TInput, TOutput, TContext>
    where TInput : class, ICompound
    where TOutput : class, ICompound
    where TContext : class, IReplacerContext
{
    public abstract bool Transform(TInput node, TContext ctx, TInput originalNode, out TOutput[] result);

    protected override bool Replace(TInput node, TContext ctx, out TOutput[] result)
    {
        // Wrapping Transform as a TransformDelegate lets the shared generic Replace call it with
        // TOutput[] as the result type.
        TransformDelegate<TOutput[]> transformFunc = Transform;
        return Replace(node, ctx, out result, transformFunc);
    }

}
