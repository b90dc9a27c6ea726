/*
 * Rewrites a Scala selector import such as "x.y.{A, B}" by moving its stable path onto the
 * mapping's target path. The selectors are kept, with duplicates and the null-node placeholder
 * removed. The import name used for the mapping lookup is the stable id's name alone, without
 * selector names.
 */
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Imports;

[PartNotDiscoverable]
[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclImportExprSelectorReplacer : SclImportReplacer<SclImportExprImportSelector>
{

    protected override string GetImportName(SclImportExprImportSelector node)
    {
        return node.StableId.GetName();
    }

    protected override SclImportExpr GetImportExpr(IMapping[] mappings, SclImportExprImportSelector node, PySclReplacerContext ctx)
    {
        // Only the first mapping is consulted, even when several are passed.
        var mapping =  mappings.FirstOrDefault();
        // The target path is extended with the node's path segments that do not appear in the
        // source full name. Whole segments are compared.
        var domainNames = mapping.TargetFullName.Split('.').ToList();
        var otherNodeNames =  node.StableId.GetNames()
            .Where(x => !mapping.SourceFullName.Split('.').Contains(x))
            .ToList()
        ;

        domainNames.AddRange(otherNodeNames);
        var stableId = SclReplacerUtils.GetStableId(domainNames.ToArray());
        // This can be null when no usable selectors remain.
        return GetImportExprSelector(node, stableId);
    }
    
    private SclImportExprImportSelector GetImportExprSelector(SclImportExprImportSelector node, SclStableId stableId)
    {
        // This returns null rather than building a selector expression with an empty selector
        // list.
        var selectors = GetNotNullImportNodes(node);
        if (selectors.Length == 0)
        {
            return null;
        }
        var selectorNodes = Scl.ImportSelectors(selectors);
        return Scl.ImportExprImportSelector(stableId, selectorNodes);
    }
    
    private SclImportSelector[] GetNotNullImportNodes(SclImportExprImportSelector node)
    {
        // Selectors are grouped by name, keeping the first of each group, so "{A, A}" becomes
        // "{A}". After grouping, the placeholder selector that stands for a null node is filtered
        // out.
        return node.ImportSelector.ImportSelectors
            .GroupBy(x => x.GetName())
            .Select(x => x.First())
            .Where(x => !x.Equals(SclNullNodeUtils.ImportSelectorIdNullNode))
            .ToArray()
            ;
    }
}
