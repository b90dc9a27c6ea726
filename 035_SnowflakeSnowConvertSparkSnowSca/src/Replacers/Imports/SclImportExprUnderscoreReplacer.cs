/*
 * Rewrites a wildcard import such as a.b._ by swapping the mapped source prefix of its stable id
 * for the target full name. The import name used for matching is the stable id alone. The rest of
 * the id after the prefix is kept, and a new underscore import is built from the result.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using Snowflake.SnowConvert.SparkCommon.Contracts;
using Snowflake.SnowConvert.SparkSnow.Common;
using System.Linq;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Imports
{
    [PartNotDiscoverable]
    [Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
    public class SclImportExprUnderscoreReplacer: SclImportReplacer<SclImportExprUnderscore>
    {
        protected override string GetImportName(SclImportExprUnderscore node)
        {
            // The name comes from the stable id rather than the whole import node.
            return node.StableId.GetName();
        }

        protected override SclImportExpr GetImportExpr(IMapping[] mappings, SclImportExprUnderscore node, PySclReplacerContext ctx)
        {
            var mapping = mappings.FirstOrDefault();
            // For example, a stable id a.b.c with source a.b and target x.y gives the residual .c,
            // so the new full name is x.y.c.
            var residualName = node.StableId.GetName().Remove(0, mapping.SourceFullName.Length);
            var newFullName = mapping.TargetFullName + residualName;
            var stableId = SclReplacerUtils.GetStableId(newFullName);

            return Scl.ImportExprUnderscore(stableId);
        }
    }
}
