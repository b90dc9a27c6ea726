/*
 * Matches repartition and repartitionByRange calls on Dataset or DataFrame inside a simple
 * expression chain and answers each one with a null result instead of a rewritten node. The
 * resolved full name is passed through CleanFullName before the set lookup, so the set entries
 * carry no argument list.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;
using Snowflake.SnowConvert.Scala.AST;
using Zenletia.Common.Store;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.Specifics.Repartition;

[Export("Spark->Snowpark", typeof(IExtensibleAstDelegate))]
public class SclTailCallFunctionRepartitionReplacer : SclReplacer<SclTailCallFunction, SclTailCallFunction>
{
    private static readonly HashSet<string> RepartitionFullNames = new()
    {
        "org.apache.spark.sql.Dataset.repartition",
        "org.apache.spark.sql.DataFrame.repartition",
        "org.apache.spark.sql.Dataset.repartitionByRange",
        "org.apache.spark.sql.DataFrame.repartitionByRange"
    };

    public override int Priority => 14;

    protected override bool ShouldTransform(SclTailCallFunction node, IPySclReplacerContext context)
    {
        // Only a direct SclSimpleExpr parent qualifies; other parent kinds leave the call
        // untouched.
        if (context.ReplaceContext.Parent is not SclSimpleExpr parent)
            return false;

        // A call with no resolved symbol yields a null name, which is still passed to
        // CleanFullName.
        var fullName= context.SclSymbolResolver.GetSymbolWithParent(node, parent)?.FullName;
        var cleanedName = SparkFullNameUtils.CleanFullName(fullName);
        return RepartitionFullNames.Contains(cleanedName);
    }
    protected override bool Transform(
        SclTailCallFunction node,
        IPySclReplacerContext context,
        SclTailCallFunction originalNode,
        out SclTailCallFunction result)
    {
        // No replacement node is built. The null-forgiving operator lets null satisfy the
        // non-nullable out parameter.
        result = null!;
        return true;
    }
}
