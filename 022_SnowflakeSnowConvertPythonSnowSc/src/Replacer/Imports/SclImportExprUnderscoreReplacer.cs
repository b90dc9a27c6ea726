/*
 * Rewrites a wildcard import such as import a.b._ by cutting the mapped source prefix off its path
 * and putting the target full name in its place.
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
public class SclImportExprUnderscoreReplacer : SclImportReplacer<SclImportExprUnderscore>
{
    protected override string GetImportName(SclImportExprUnderscore node) => node.StableId.GetName();

    protected override SclImportExpr GetImportExpr(IMapping[] mappings, SclImportExprUnderscore node, SmaContext.IPySclReplacerContext ctx)
    {
        var mapping = mappings.FirstOrDefault();

        // Only the first SourceFullName.Length characters are cut. With name a.b.c and source a.b,
        // the remainder is .c, dot included, and a target of x.y gives x.y.c.
        var nodeName = node.GetName().Remove(0, mapping.SourceFullName.Length);
        var newImport = mapping.TargetFullName + nodeName;
        var newStableId = SclReplacerUtils.GetStableId(newImport);
        return Scl.ImportExprUnderscore(newStableId);
    }
}
