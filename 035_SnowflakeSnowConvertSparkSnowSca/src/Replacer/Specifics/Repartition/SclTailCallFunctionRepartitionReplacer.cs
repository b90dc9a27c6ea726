/*
 * Matches repartition and repartitionByRange calls on Dataset or DataFrame and gives each matched
 * call a null result, recording no issue.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Repartition;

[Export("Scala->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class SclTailCallFunctionRepartitionReplacer : SclReplacer<SclTailCallFunction, SclTailCallFunction>
{
    private static readonly HashSet<string> RepartitionFullNames = new()
    {
        "org.apache.spark.sql.Dataset.repartition",
        "org.apache.spark.sql.DataFrame.repartition",
        "org.apache.spark.sql.Dataset.repartitionByRange",
        "org.apache.spark.sql.DataFrame.repartitionByRange",
    };

    public override int Priority => 14;

    protected override bool ShouldTransform(SclTailCallFunction node, PySclReplacerContext context)
    {
        // Only a call whose direct parent is an SclSimpleExpr is considered, and its symbol is
        // resolved against that parent.
        if (context.Parent is not SclSimpleExpr parentSimpleExpr)
        {
            return false;
        }

        var symbol = context.SclSymbolResolver.GetSymbolWithParent(node, parentSimpleExpr);
        // The set holds names without argument lists, so the lookup compares them against
        // CleanFullName's form of the resolved name.
        var fullName = SparkFullNameUtils.CleanFullName(symbol?.FullName);
        return RepartitionFullNames.Contains(fullName);
    }

    protected override bool Transform(
        SclTailCallFunction node,
        PySclReplacerContext context,
        SclTailCallFunction originalNode,
        out SclTailCallFunction result)
    {
        // Every matched call gets the same null replacement, whatever its arguments or receiver.
        result = null;
        return true;
    }
}
