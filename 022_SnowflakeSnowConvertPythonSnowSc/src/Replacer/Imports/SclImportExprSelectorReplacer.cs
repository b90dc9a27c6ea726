/*
 * Rewrites a braced selector import such as import a.b.{X, Y} by moving its path onto the
 * mapping's target path. Matching uses the path before the braces. Selectors are deduplicated by
 * name, and any equal to ImportSelectorIdNullNode are dropped; SclImportSelectorReplacer produces
 * that node for flagged selectors. If no selector remains, the whole import becomes null.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Snowflake.SparkCommon.MappingLoader.Model;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SnowConvert.SparkCommon.Assessment;

using SmaContext = Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Imports;

[PartNotDiscoverable]
[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class SclImportExprSelectorReplacer : SclImportReplacer<SclImportExprImportSelector>
{
    /// <summary>
    /// A braced list has no single name, so the path before the braces identifies the import.
    /// </summary>
    protected override string GetImportName(SclImportExprImportSelector node) => node.StableId.GetName();

    protected override SclImportExpr GetImportExpr(IMapping[] mappings, SclImportExprImportSelector node, SmaContext.IPySclReplacerContext ctx)
    {
        var mapping = mappings.FirstOrDefault();
        var nameParts = mapping.TargetFullName.Split('.').ToList();

        // Same filtering as the single-name case: with source a.b and target c.d, the path a.b.e
        // gives c.d.e.
        var importIdNameParts = node.StableId.GetNames().Where(x => !mapping.SourceFullName.Split('.').Contains(x)).ToList();

        nameParts.AddRange(importIdNameParts);
        var sclStableId = SclReplacerUtils.GetStableId(nameParts.ToArray());
        return GetImportExprSelector(node, sclStableId);
    }

    private SclImportExprImportSelector GetImportExprSelector(SclImportExprImportSelector node, SclStableId stableId)
    {
        var notNullImportNodes = GetNotNullImportNodes(node);
        // An import with no selectors left yields null rather than an empty list.
        if (notNullImportNodes.Length == 0)
        {
            return null;
        }

        var importSelectorIds = Scl.ImportSelectors(notNullImportNodes);
        return Scl.ImportExprImportSelector(stableId, importSelectorIds);
    }

    private SclImportSelector[] GetNotNullImportNodes(SclImportExprImportSelector node)
    {
        // GroupBy keeps the first selector of each name in order of first appearance, so {X, Y, X}
        // becomes {X, Y}. Placeholders are removed afterwards.
        return node.ImportSelector.ImportSelectors
            .GroupBy(x => x.GetName())
            .Select(x => x.First())
            .Where(x => !x.Equals(SclNullNodeUtils.ImportSelectorIdNullNode))
            .ToArray();
    }
}
