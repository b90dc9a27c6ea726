/*
 * Replaces a call tail resolved as Spark's functions.count(scala.String) with whatever the shared
 * SclReplacerUtil.GetCountFunction helper builds from the node, given the names count and col.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.Count;

[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclTailCallFunctionCountReplacer : SclReplacer<SclTailCallFunction, SclTailCallFunction>
{
    private const string CountFullName = "org.apache.spark.sql.functions.count(scala.String)";
    private const string Name = "count";
    private const string Col = "col";

    public override int Priority => 7;

    protected override bool ShouldTransform(SclTailCallFunction node, PySclReplacerContext context)
    {
        return SclReplacerUtil.MatchFullName(node, context, CountFullName);
    }

    protected override bool Transform(SclTailCallFunction node, PySclReplacerContext context, SclTailCallFunction originalNode, out SclTailCallFunction result)
    {
        // The replacement is built from the current node, not from originalNode.
        result = SclReplacerUtil.GetCountFunction(node, Name, Col);

        return true;
    }

    /// <summary>
    /// Returns null for any argument clause that is not parenthesised; otherwise it builds a fresh
    /// parenthesised clause from Exprs.Value.
    /// </summary>
    internal static SclParArgumentExprs GenerateArgument(SclArgumentExprs exprs)
    {
        if (exprs is not SclParArgumentExprs parArgumentExprs)
        {
            return null;
        }
        SclExprs args = parArgumentExprs.Exprs.Value;
        return Scl.ParArgumentExprs(args);
    }
}
