/*
 * Rewrites a single-name import such as import a.b.C using the first mapping that the
 * SclImportReplacer base supplies. If the imported identifier equals the mapping's source simple
 * name, the target full name gives both the new path and the identifier. Otherwise the import's
 * extra path segments are appended to the target path and the identifier is kept. It is renamed
 * only when the conversion status reports a transformation with a target name.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Snowflake.SparkCommon.MappingLoader.Model;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SnowConvert.SparkCommon.Assessment;

using SmaContext = Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Imports;

[PartNotDiscoverable]
[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class SclImportExprIdReplacer : SclImportReplacer<SclImportExprId>
{
    protected override SclImportExpr GetImportExpr(IMapping[] mappings, SclImportExprId node, SmaContext.IPySclReplacerContext ctx)
    {
        var mapping = mappings.FirstOrDefault();
        var nameParts = mapping.TargetFullName.Split('.').ToList();
        var nodeName = node.GetName();
        SclStableId sclStableId;
        SclIdent sclIdent;

        // For example, with source simple name X, import a.b.X goes down this branch and is
        // rewritten to the target's path and target simple name.
        if (node.Id.Text == mapping.SourceSimpleName)
        {
            // The last target segment is left off the path because it becomes the imported
            // identifier.
            sclStableId = SclReplacerUtils.GetStableId(nameParts.Take(nameParts.Count - 1).ToArray());
            sclIdent = Scl.Ident(mapping.TargetSimpleName);
        }
        else
        {
            // Keeps only the path segments that are not segments of the source full name and appends
            // them to the target path.
            var importIdNameParts = node.StableId.GetNames().Where(x => !mapping.SourceFullName.Split('.').Contains(x)).ToList();
            // With source a.b, target c.d and import a.b.e.F, the kept segment is e, so the path
            // becomes c.d.e. A segment equal to any source segment, in any position, is dropped.
            nameParts.AddRange(importIdNameParts);

            sclStableId = SclReplacerUtils.GetStableId(nameParts.ToArray());
            sclIdent = node.Id;

            // Status is looked up by the node's full name. The identifier changes only when the
            // status is Transformation and a non-empty target name exists.
            var conversionStatusData = ctx.ConversionStatusData.GetConversionStatusItem(nodeName);
            var isRenamed = conversionStatusData.Status == MappingStatusKind.Transformation;
            var hasTargetName = !string.IsNullOrEmpty(conversionStatusData.ConversionNamesData.TargetName);

            if (isRenamed && hasTargetName)
            {
                sclIdent = conversionStatusData.ConversionNamesData.TargetName;
            }
        }
        return Scl.ImportExprId(sclIdent, sclStableId);
    }
}
