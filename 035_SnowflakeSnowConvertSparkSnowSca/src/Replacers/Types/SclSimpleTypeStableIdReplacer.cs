using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;

using Zenletia.Common.Tools.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Types;

/// <summary>
/// Type Replacer, this is the replacer that will transform all of the data types across the source code;
/// like `DataFrame` python types, `Column` and many spark data types, like `StringType` into `df.DataFrame`,
/// in the case of `Column` and the column data types are replaced by its string representation, like `string`.
/// </summary>
[PartNotDiscoverable] //THIS IS NOT HEALTHY, BUT THIS REPLACER IS NOT READY YET AND IS BREAKING OTHERS ADD THIS ATTRIBUTE TO DISABLE THIS REPLACER MEANWHILE
[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclSimpleTypeStableIdReplacer : SclMappingReplacer<SclSimpleTypeStableId, SclSimpleTypeStableId>
{
    /// <summary>
    /// Runs alongside the scope replacers at the same priority value.
    /// </summary>
    public override int Priority => 1;

    protected override bool Transform(
        IMapping[] matchingMappings,
        SclSimpleTypeStableId node,
        PySclReplacerContext ctx,
        out SclSimpleTypeStableId result)
    {
        // Assumes the base class calls this only when a mapping matched; an empty array would make
        // `mapping` null and throw on the next line.
        var mapping = matchingMappings.FirstOrDefault();
        // A name written in short form keeps the short target name, and a qualified name gets the
        // fully qualified target, so the output matches the source style.
        var stableId = node.GetName() == mapping.SourceSimpleName
            ? SclReplacerUtils.GetStableId(mapping.TargetSimpleName)
            : SclReplacerUtils.GetStableId(mapping.TargetFullName);
        // A copy carrying the new stable id replaces the node, leaving the original node
        // unmodified.
        result = node.Copy(stableId);
        return true;
    }

    protected override IMapping GetMatchingMapping(SclSimpleTypeStableId node, PySclReplacerContext ctx)
    {
        var name = node.GetName();
        var scalaSymbol = ctx.SclSymbolResolver.GetSymbol(name);
        // An unresolved name passes a null full name to the lookup.
        return RuleMappings.GetMappingValue(scalaSymbol?.FullName);
    }
}
