/*
 * Rewrites a Scala AST node by resolving its symbol, looking up the symbol's full name in a
 * mapping table, and letting a subclass build the replacement from the matches. ShouldTransform
 * and Transform both get their matches from GetMatchingMappings, which wraps the single result of
 * the overridable GetMatchingMapping. Subclasses change how the lookup key is formed and supply
 * the actual rewrite.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SparkCommon.MappingLoader.Delegate;
using Snowflake.SparkCommon.MappingLoader.Model;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Mappings;

public abstract class SclMappingReplacer<TInput, TResult> : SclReplacer<TInput, TResult>, IMapDelegateRule
    where TInput : class, ISclCompound where TResult : class, ISclCompound
{
    /// <summary>
    /// Table searched by full symbol name. It starts as an empty Mappings instance and can be
    /// replaced through the public setter.
    /// </summary>
    public IMappings RuleMappings { get; set; }

    public override int Priority => 3;

    /// <summary>
    /// Reports TInput as the node type this rule handles, as IMapDelegateRule requires.
    /// </summary>
    public Type Delegator => typeof(TInput);

    protected SclMappingReplacer()
    {
        RuleMappings = new Snowflake.SparkCommon.MappingLoader.Model.Mappings();
    }

    protected override bool ShouldTransform(TInput node, IPySclReplacerContext context)
    {
        var comboDescriptions = GetMatchingMappings(node, context);
        // Error nodes are never rewritten, and a null or empty mapping array also means no
        // rewrite.
        return !node.IsError && comboDescriptions != null && comboDescriptions.Length > 0;
    }

    protected override bool Transform(TInput node,
        IPySclReplacerContext context, TInput originalNode, out TResult result)
    {
        // The lookup resolves originalNode, while the rewrite is applied to node.
        var comboDescriptions = GetMatchingMappings(originalNode, context);
        return Transform(comboDescriptions, node, context, out result);
    }

    /// <summary>
    /// Subclasses build result from node using the matched mappings and return whether a
    /// replacement was made.
    /// </summary>
    protected abstract bool Transform(IMapping[] matchingMappings, TInput node, IPySclReplacerContext ctx, out TResult result);

    protected virtual IMapping GetMatchingMapping(TInput node, IPySclReplacerContext ctx)
    {
        // If the symbol cannot be resolved, the full name passed to the lookup is null.
        var symbol = ctx.SclSymbolResolver.GetSymbol(node);
        return RuleMappings.GetMappingValue(symbol?.FullName);
    }

    protected virtual IMapping[] GetMatchingMappings(TInput node, IPySclReplacerContext ctx)
    {
        var comboDescription = GetMatchingMapping(node, ctx);
        // A missing match yields null rather than an empty array; ShouldTransform treats both as
        // no match.
        if (comboDescription == null)
        {
            return null;
        }

        return new[] { comboDescription };
    }
}
