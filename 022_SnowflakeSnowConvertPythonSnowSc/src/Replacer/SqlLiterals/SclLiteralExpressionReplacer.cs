/*
 * Acts on string literals that were flagged as SQL arguments to process. It leaves the literal
 * unchanged and instead flags the enclosing call as unsupported embedded SQL and as a SQL literal
 * parsing error.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkSnowCommon.Utils;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.SqlLiterals;

[Export("LiteralSql", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class SclLiteralExpressionReplacer : SclReplacer<SclSingleExprLiteral, SclSingleExpr>
{
    private const string StringQuotesPattern = @"^\s*[""']{1,3}((?:[^""\\]|\\.)*)""\s*.*$";

    public override int Priority => 10;

    protected override bool ShouldTransform(SclSingleExprLiteral node, IPySclReplacerContext ctx)
    {
        // The flag is set by SclTailCallFunctionReplacer on the literal argument of a
        // SparkSession.sql call.
        return Decorations.IsSqlArgToProcess(node, ctx.ItemInstance);
    }

    protected override bool Transform(SclSingleExprLiteral node, IPySclReplacerContext ctx, SclSingleExprLiteral originalNode, out SclSingleExpr result)
    {
        result = node;
        var currentNode = RetrieveParent(ctx);
        Decorations.MarkUnsupportedSqlEmbeddedExpr(currentNode, ctx.ItemInstance);
        Decorations.MarkSqlLiteralParsingError(currentNode, ctx.ItemInstance);
        return true;
    }

    private ICompound RetrieveParent(IPySclReplacerContext context)
    {
        // Takes the last SclTailCallFunction in the parent chain; Last throws
        // InvalidOperationException if the chain holds none.
        return context.Parents.Last(x => x is SclTailCallFunction);
    }
}
