/*
 * Replaces the operator identifier of a Scala binary identifier expression with the simple name of
 * the mapped target. GetMatchingMapping resolves the node's symbol, cleans its full name and uses
 * it as the key into RuleMappings. Transform then builds the new identifier from the first mapping
 * it receives.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkCommon.Contracts.MappingLoader;
using System.Linq;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Functions
{
    [PartNotDiscoverable]
    [Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
    public class SclBinaryExprReplacer : SclMappingReplacer<SclBinaryIdentExpr, SclBinaryIdentExpr>
    {
        protected override bool Transform(IMapping[] matchingMappings, SclBinaryIdentExpr node, PySclReplacerContext ctx, out SclBinaryIdentExpr result)
        {
            var matchingMapping = matchingMappings.FirstOrDefault();
            // Only the target's simple name is used, not its full name, because the operator
            // position holds a bare identifier.
            var identifier = Scl.Ident(matchingMapping.TargetSimpleName);
            // The new identifier goes into the second Copy argument, and null is passed as the
            // first.
            result = node.Copy(null, identifier);
            return true;
        }

        protected override IMapping GetMatchingMapping(SclBinaryIdentExpr node, PySclReplacerContext ctx)
        {
            var symbolName = ctx.SclSymbolResolver.GetSymbol(node)?.FullName;
            // Without a resolved symbol, the conditional access above leaves symbolName null
            // before cleaning.
            var fullName = SparkFullNameUtils.CleanFullName(symbolName);
            return RuleMappings.GetMappingValue(fullName);
        }
    }
}
