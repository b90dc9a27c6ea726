/*
 * Base for replacers driven by loaded mapping rules. A node qualifies when it is not an error node
 * and its symbol's full name has an entry in RuleMappings. Subclasses then implement the abstract
 * Transform, which receives the matched mappings. Matches whose source name starts with "pandas"
 * are dropped unless EnablePandasConversionManager is active.
 */
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SparkCommon.MappingLoader.Delegate;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SparkCommon.MappingLoader.Model;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Replacers;

public abstract class PyMappingBase<TInput, TOutput> :
    PyReplacerBase<TInput, TOutput>,
    IMapDelegateRule
    where TInput : class, IPyCompound
    where TOutput : class, IPyCompound
{
    protected PyMappingBase()
    {
        // Starts with an empty mapping set. The property is settable, so the set can be replaced
        // after construction.
        RuleMappings = new Snowflake.SparkCommon.MappingLoader.Model.Mappings();
    }

    public IMappings RuleMappings { get; set; }

    public override int Priority { get; } = 3;

    /// <summary>
    /// Exposes TInput as the node type this rule delegates on, for IMapDelegateRule.
    /// </summary>
    public Type Delegator => typeof(TInput);

    public override bool ShouldTransform(TInput node, IPySclReplacerContext ctx)
    {
        var matchingMappings = GetMatchingMappings(node, ctx);
        // Error nodes are never transformed, and a null or empty match array also means no
        // transform.
        var shouldTransform = !node.IsError && matchingMappings != null && matchingMappings.Length > 0;
        return shouldTransform;
    }

    public override bool Transform(TInput node, IPySclReplacerContext ctx, TInput originalNode, out TOutput result)
    {
        // Matches are looked up from originalNode, while node is what gets passed on to the
        // subclass.
        var matchingMappings = GetMatchingMappings(originalNode, ctx);
        return Transform(matchingMappings, node, ctx, out result);
    }

    protected virtual IMapping? GetMatchingMapping(TInput node, IPySclReplacerContext ctx)
    {
        var symbol = ctx.PySymbolResolver.GetSymbol(node);
        // An unresolved symbol passes a null name to GetMappingValue.
        return RuleMappings.GetMappingValue(symbol?.FullName);
    }

    protected virtual IMapping[]? GetMatchingMappings(TInput node, IPySclReplacerContext ctx)
    {
        var matchingMapping = GetMatchingMapping(node, ctx);
        // Example: a mapping with source "pandas.read_csv" while the manager is inactive becomes
        // null, so ShouldTransform returns false.
        if (matchingMapping != null && matchingMapping.SourceFullName.StartsWith("pandas") && !Snowflake.SnowConvert.SparkCommon.Contracts.Configuration.EnablePandasConversionManager.IsActive)
        {
            matchingMapping = null;
        }
        // The single match becomes a one-element array. Overrides may return several mappings.
        return matchingMapping == null ? null : [matchingMapping];
    }

    protected internal abstract bool Transform(
        IMapping[] matchingMappings,
        TInput node,
        IPySclReplacerContext ctx,
        out TOutput result
    );
}
