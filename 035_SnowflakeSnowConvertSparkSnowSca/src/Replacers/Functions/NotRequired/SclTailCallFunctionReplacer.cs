/*
 * Marks Scala tail calls whose resolved symbol names a Spark method listed as not needed, such as
 * DataFrame coalesce or Hive support on the session builder. The symbol is resolved from the call
 * together with its nearest SclSimpleExprBase ancestor, and a match is replaced with the shared
 * null marker node, which SclFunctionNotRequiredReplacer later strips from the expression's tail.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacers.Functions.NotRequired;

[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclTailCallFunctionReplacer : SclReplacer<SclTailCallFunction, SclTailCallFunction>
{
    public override int Priority => 2;

    /// <summary>
    /// Full names include the parameter list, so only an exact signature match is removed; coalesce
    /// with another signature would be kept.
    /// </summary>
    private readonly HashSet<string> NotRequiredFunctionsFullNames = new()
    {
        "org.apache.spark.sql.DataFrame.coalesce(scala.Int)", 
        "org.apache.spark.sql.Builder.enableHiveSupport()"
    };
    
    protected override bool ShouldTransform(SclTailCallFunction node, PySclReplacerContext context)
    {
        var parent = context.Parents.OfType<SclSimpleExprBase>().FirstOrDefault();
        var symbol = context.SclSymbolResolver.GetSymbolWithParent(node, parent);
        if (symbol is null)
        {
            // Calls whose symbol cannot be resolved are left untouched.
            return false;
        }
        return NotRequiredFunctionsFullNames.Contains(symbol.FullName);
    }

    protected override bool Transform(SclTailCallFunction node,
        PySclReplacerContext context, SclTailCallFunction originalNode, out SclTailCallFunction result)
    {
        // Returns the shared marker instance itself, since the later filter finds it by comparing
        // against that instance.
        result = SclNullNodeUtils.TailCallFunctionNullNode;
        return true;
    }
}
