/*
 * Replaces a tail call function with the shared TailCallFunctionNullNode marker when its resolved
 * and normalized full name is in NotRequiredTailExprFunctionsFullNames.
 * SclFunctionNotRequiredReplacer later filters that marker out of the enclosing expression's tail.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using SclReplacer =
    Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.SclReplacer<
        Snowflake.SnowConvert.Scala.AST.SclTailCallFunction, Snowflake.SnowConvert.Scala.AST.SclTailCallFunction>;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Functions.NotRequired;

[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class SclTailCallFunctionReplacer : SclReplacer
{
    public override int Priority => 2;

    protected override bool ShouldTransform(SclTailCallFunction node, IPySclReplacerContext context)
    {
        // Resolution uses the first SclSimpleExprBase in the parent list.
        var parentExpr = context.Parents.OfType<SclSimpleExprBase>().FirstOrDefault();
        var fullName =context.SclSymbolResolver.GetSymbolWithParent(node, parentExpr)?.FullName;
        if (fullName == null)
        {
            // An unresolved symbol means no replacement.
            return false;
        }
        
        // Uses NormalizeGenericFullName's default second argument; the set lookup is an exact
        // match on the normalized name.
        var normalizedFullName = SclReplacerUtils.NormalizeGenericFullName(fullName);
        return SclReplacerUtils.NotRequiredTailExprFunctionsFullNames.Contains(normalizedFullName);
    }

    protected override bool Transform(SclTailCallFunction node, IPySclReplacerContext context,
        SclTailCallFunction originalNode, out SclTailCallFunction result)
    {
        // Returns the marker rather than removing the node, so removal happens at the level of the
        // enclosing expression.
        result = SclNullNodeUtils.TailCallFunctionNullNode;
        return true;
    }
}
