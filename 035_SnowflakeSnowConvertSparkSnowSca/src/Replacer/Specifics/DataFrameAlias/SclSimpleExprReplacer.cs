/*
 * Drops Spark DataFrame or Dataset alias and as calls from an expression's tails. Besides testing,
 * ShouldTransform writes the first alias literal into the shared context.AliasInfo, keyed to the
 * head's symbol name. Transform then strips every matching tail, so df.alias("t").select(c)
 * becomes df.select(c) with AliasInfo["t"] set to the name of df's symbol.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.Scala.SymbolTable;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.SparkSnow.ScalaToSnow.Replacer.Specifics.DataFrameAlias;

[Export("Scala->Snow", typeof(IExtensibleAstDelegate))]
public class SclSimpleExprReplacer : SclReplacer<SclSimpleExpr, SclSimpleExpr>
{
    public override int Priority => 14;

    /// <summary>
    /// The nullable element type lets the null full name of an unresolved symbol be looked up; it
    /// simply never matches.
    /// </summary>
    private readonly HashSet<string?> AliasesFullNames = new()
    {
        "org.apache.spark.sql.DataFrame.alias(scala.String)",
        "org.apache.spark.sql.Dataset[T].alias(scala.String)",
        "org.apache.spark.sql.DataFrame.as(scala.String)",
        "org.apache.spark.sql.Dataset[T].as(scala.String)"
    };

    protected override bool ShouldTransform(SclSimpleExpr node, PySclReplacerContext context)
    {
        var aliasTail = node.TailExpr.OfType<SclTailCallFunction>().FirstOrDefault(tail => AliasesFullNames.Contains(context.SclSymbolResolver.GetSymbolWithParent(tail, node)?.FullName));
        var result = aliasTail is not null;
        if (aliasTail is not null)
        {
            UpdateAliasInfo(aliasTail, node, context);
        }
        return result;
    }

    protected override bool Transform(SclSimpleExpr node, PySclReplacerContext context, SclSimpleExpr originalNode, out SclSimpleExpr result)
    {
        var newTails = node.TailExpr.Where(tail => !AliasesFullNames.Contains(context.SclSymbolResolver.GetSymbolWithParent(tail, node)?.FullName));
        result = node.Copy(null, Sequence.Create(newTails.ToArray()));
        return true;
    }

    private void UpdateAliasInfo(SclTailCallFunction aliasTail, SclSimpleExpr node, IPySclReplacerContext context)
    {
        var aliasName = context.SclSymbolResolver.GetSymbol(node.SingleExpr)?.Name;
        // First throws when the alias call has no literal arguments; a null literal or an
        // unresolved head leaves AliasInfo unchanged.
        var newAlias = SclArgsResolver.GetArgsLiteral(aliasTail).First();
        if (newAlias is not null && aliasName is not null)
        {
            // A later alias with the same text overwrites the earlier mapping.
            context.AliasInfo[newAlias] = aliasName;
        }
    }
}
