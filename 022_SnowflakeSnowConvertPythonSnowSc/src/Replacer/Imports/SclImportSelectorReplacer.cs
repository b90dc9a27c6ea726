/*
 * Rewrites one selector inside a braced import, such as X in import a.b.{X}. It becomes the target
 * simple name of its mapping, or ImportSelectorIdNullNode when flagged. The selector's full name
 * is the path of the first SclImportExprImportSelector in ctx.Parents joined to the selector's
 * name. The mapping is looked up by the resolved symbol's full name in RuleMappings. Failing that,
 * it is looked up by the written full name, or built from a Transformation status that has a
 * target full name. This fallback is accepted only when the status is Rename or Transformation.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Snowflake.SparkCommon.MappingLoader.Model;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Issues;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Mappings;

using SmaContext = Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Imports;

[PartNotDiscoverable]
[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class SclImportSelectorReplacer : SclMappingReplacer<SclImportSelector, SclImportSelector>
{
    public override int Priority => 1;

    protected override bool Transform(IMapping[] matchingMappings, SclImportSelector node, SmaContext.IPySclReplacerContext ctx, out SclImportSelector result)
    {
        var matchingMapping = matchingMappings.FirstOrDefault();
        // The placeholder marks the selector so the enclosing selector-import replacer can drop
        // it.
        result = matchingMapping.HasIssue ? SclNullNodeUtils.ImportSelectorIdNullNode : Scl.ImportSelectorId(matchingMapping.TargetSimpleName);
        return true;
    }

    protected override IMapping GetMatchingMapping(SclImportSelector node, SmaContext.IPySclReplacerContext ctx)
    {
        var parent = GetParent(ctx);
        // Parent path a.b and selector X give a.b.X. With no parent, the null path concatenates as
        // empty and the result is .X.
        var fullName = parent?.StableId.GetName() + "." + node.GetName();
        var mapping = GetMapping(fullName, ctx);
        var symbol = ctx.SclSymbolResolver.GetSymbol(fullName);
        // An issue overrides any mapping found. The resolved symbol decides when it exists,
        // otherwise the written full name does.
        var shouldBeRemoved = symbol != null ? symbol.IsIssueApplicableBySymbol(ctx) : fullName.IsIssueApplicableByName(ctx);
        return shouldBeRemoved ? new Mapping(fullName, true) : mapping;
    }

    private IMapping GetMapping(string fullName, SmaContext.IPySclReplacerContext ctx)
    {
        var symbol = ctx.SclSymbolResolver.GetSymbol(fullName);
        // The first lookup uses the symbol's resolved full name, not the name as written.
        var mapping = RuleMappings.GetMappingValue(symbol?.FullName);

        if (mapping is null)
        {
            var mappingBySourceFullName = GetRuleMappingBySourceFullName(fullName, ctx);
            var isTransformationBySourceFulName = mappingBySourceFullName != null && IsTransformation(mappingBySourceFullName, ctx);
            // A fallback mapping that passes IsTransformation is returned. In every other case
            // there is no mapping.
            return isTransformationBySourceFulName ? mappingBySourceFullName : null;
        }
        return mapping;
    }

    private IMapping GetRuleMappingBySourceFullName(string fullName, SmaContext.IPySclReplacerContext ctx)
    {
        // An existing rule list for the exact written name wins only when it holds at least one
        // mapping.
        if (RuleMappings.TryGetValue(fullName, out var list) && list is { Count: > 0 })
        {
            return list.First();
        }

        var conversionStatusData = ctx.ConversionStatusData.GetConversionStatusItem(fullName);
        var isRenamed = conversionStatusData.Status == MappingStatusKind.Transformation;
        var hasTargetName = !string.IsNullOrEmpty(conversionStatusData.ConversionNamesData.TargetFullName);

        // The synthesized mapping pairs the written name with the status's target full name. It
        // needs Transformation status, although IsTransformation would also accept Rename.
        return isRenamed && hasTargetName ? new Mapping(fullName, conversionStatusData.ConversionNamesData.TargetFullName) : null;
    }

    private bool IsTransformation(IMapping mapping, SmaContext.IPySclReplacerContext ctx)
    {
        // Status is looked up by the mapping's source full name. A missing item leaves the status
        // null, which matches neither kind.
        var mappingStatus = ctx.ConversionStatusData.GetConversionStatusItem(mapping?.SourceFullName)?.Status;
        var isRenamed = mappingStatus == MappingStatusKind.Rename;
        var isTransformation = mappingStatus == MappingStatusKind.Transformation;

        return isRenamed || isTransformation;
    }

    private SclImportExprImportSelector GetParent(SmaContext.IPySclReplacerContext ctx)
    {
        // Returns null when the selector is not inside a braced import.
        return ctx.Parents.OfType<SclImportExprImportSelector>().FirstOrDefault();
    }
}
