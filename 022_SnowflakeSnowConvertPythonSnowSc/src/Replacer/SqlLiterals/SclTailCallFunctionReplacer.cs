/*
 * Finds SparkSession.sql(String) calls and flags their argument. A literal argument is marked for
 * SclLiteralExpressionReplacer to process, while any other argument marks the call itself as
 * unsupported embedded SQL. The node is returned unchanged, so the replacer's whole effect is
 * these decorations.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.SqlLiterals;

[Export("LiteralSql", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class SclTailCallFunctionReplacer : SclReplacer<SclTailCallFunction, SclTailCallFunction>
{
    /// <summary>
    /// Matched against the full name of the resolved symbol, which includes the parameter list.
    /// </summary>
    private HashSet<string?> SqlEmbeddedFunctions = new()
    {
        "org.apache.spark.sql.SparkSession.sql(scala.String)"
    };

    public override int Priority => 10;

    protected override bool ShouldTransform(SclTailCallFunction node, IPySclReplacerContext ctx)
    {
        // Symbol resolution needs the enclosing simple expression as the receiver, so a call
        // without one is never matched.
        if (ctx.SearchContext.Parent is SclSimpleExpr simpleExpr)
        {
            var identity = ctx.SclSymbolResolver.GetSymbolWithParent(node, simpleExpr);
            return identity != null && SqlEmbeddedFunctions.Contains(identity.FullName);
        }

        return false;
    }

    protected override void BeforeChildren(SclTailCallFunction node, IPySclReplacerContext ctx)
    {
        // Marking here, before the children, puts the flag on the literal before the literal
        // itself is visited.
        var argument = SclSqlProcessor.GetArgumentNode(node);
        if (SclSqlProcessor.TryGetLiteralArg(argument, out var literalExpr))
        {
            Decorations.MarkSqlArgToProcess(literalExpr!, ctx.ItemInstance);
        }
        else
        {
            Decorations.MarkUnsupportedSqlEmbeddedExpr(node, ctx.ItemInstance);
        }
    }

    protected override bool Transform(SclTailCallFunction node, IPySclReplacerContext ctx, SclTailCallFunction originalNode, out SclTailCallFunction result)
    {
        result = node;
        return true;
    }
}
