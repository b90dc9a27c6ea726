/*
 * Renames a binary operator expression. The operator's symbol is resolved, its full name is
 * cleaned with SparkFullNameUtils.CleanFullName and looked up in RuleMappings. On a match, the
 * expression is copied with an identifier built from the mapping's TargetSimpleName as the second
 * Copy argument and null as the first.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Mappings;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Functions.Operators;

[PartNotDiscoverable]
[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class SclBinaryExprReplacer : SclMappingReplacer<SclBinaryIdentExpr, SclBinaryIdentExpr>
{
    protected override bool Transform(IMapping[] matchingMappings, SclBinaryIdentExpr node,
        IPySclReplacerContext ctx, out SclBinaryIdentExpr result)
    {
        // Only the first mapping is used; the base ShouldTransform returns true only when at least
        // one exists.
        var comboDescription = matchingMappings.FirstOrDefault();
        result = node.Copy(null, Scl.Ident(comboDescription.TargetSimpleName));
        return true;
    }

    protected override IMapping GetMatchingMapping(SclBinaryIdentExpr node, IPySclReplacerContext ctx)
    {
        var binaryIdentExpr = ctx.SclSymbolResolver.GetSymbol(node);
        // The name is cleaned before the lookup, so the mapping keys must be in cleaned form. An
        // unresolved symbol passes null.
        var fullName = SparkFullNameUtils.CleanFullName(binaryIdentExpr?.FullName);
        return RuleMappings.GetMappingValue(fullName);
    }
}
