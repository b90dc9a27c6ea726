/*
 * Rewrites a type reference to the target type of a rule mapping, found through the type's
 * resolved full name.
 */
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Mappings;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Types;

/// <summary>
/// PartNotDiscoverable keeps MEF catalogs from discovering this part, so it takes effect only where
/// it is added explicitly.
/// </summary>
[PartNotDiscoverable]
[Export("Spark->Snowpark", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class SclSimpleTypeStableIdReplacer : SclMappingReplacer<SclSimpleTypeStableId, SclSimpleTypeStableId>
{
    public override int Priority => 1;

    protected override bool Transform(
        IMapping[] matchingMappings,
        SclSimpleTypeStableId node,
        IPySclReplacerContext ctx, out SclSimpleTypeStableId result)
    {
        var mapping = matchingMappings.FirstOrDefault();
        // A reference written with the source's short name stays short and uses the target's
        // simple name; any other spelling, such as a qualified one, gets the target's full name.
        SclStableId stableId =
            node.GetName() == mapping.SourceSimpleName
                ? SclReplacerUtils.GetStableId(mapping.TargetSimpleName)
                : SclReplacerUtils.GetStableId(mapping.TargetFullName);
        result = node.Copy(stableId);
        return true;
    }

    protected override IMapping GetMatchingMapping(SclSimpleTypeStableId node, IPySclReplacerContext ctx)
    {
        var name = node.GetName();
        // An unresolved name passes a null full name to the mapping lookup.
        var symbol = ctx.SclSymbolResolver.GetSymbol(name, true);
        return RuleMappings.GetMappingValue(symbol?.FullName);
    }
}
