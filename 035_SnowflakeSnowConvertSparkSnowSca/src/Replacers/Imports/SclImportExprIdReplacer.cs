/*
 * Rewrites a single-identifier Scala import to its target path from the mapping. Only the first
 * mapping is used. When the imported identifier is the source simple name, it is swapped for the
 * target one. Otherwise the original identifier is kept and the target path is extended.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Imports;

[PartNotDiscoverable]
[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclImportExprIdReplacer : SclImportReplacer<SclImportExprId>
{

    protected override SclImportExpr GetImportExpr(IMapping[] mappings, SclImportExprId node, PySclReplacerContext ctx)
    {
        var mapping =  mappings.FirstOrDefault();
        var mappingFullNames = mapping.TargetFullName
            .Split('.')
            .ToList()
        ;
        
        SclStableId stableId;
        SclIdent id;

        // Example: target "a.b.C" with the identifier equal to the source simple name gives stable
        // id "a.b" and identifier TargetSimpleName.
        if (node.Id.Text == mapping.SourceSimpleName)
        {
            // The last target segment is dropped here because the new identifier supplies it.
            stableId = SclReplacerUtils.GetStableId(mappingFullNames.Take(mappingFullNames.Count - 1).ToArray());
            id = Scl.Ident(mapping.TargetSimpleName);
        }
        else
        {
            // Otherwise the source path segments not in the source full name are appended to the
            // target path, and the original identifier is kept. Whole segments are compared.
            var otherNodeNames =  node.StableId.GetNames()
                .Where(x => !mapping.SourceFullName.Split('.').Contains(x))
                .ToList()
            ;

            mappingFullNames.AddRange(otherNodeNames);
            stableId = SclReplacerUtils.GetStableId(mappingFullNames.ToArray());
            // Only the path changes in this branch; the imported identifier keeps its source text.
            id = node.Id;
        }

        return Scl.ImportExprId(id, stableId);
    }

}
