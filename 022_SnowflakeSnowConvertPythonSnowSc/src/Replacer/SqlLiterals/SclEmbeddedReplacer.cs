/*
 * Turns an embedded SQL expression into a plain Scala string literal by wrapping the SQL unit's
 * raw text in triple quotes, so SELECT 1 becomes """SELECT 1""". Every node qualifies, and SqlUnit
 * must be an Atom or the cast throws.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Scala.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;

namespace Snowflake.SnowConvert.PythonSnow.ScalaToSnow.Replacer.SqlLiterals;

[Export("Spark->Snowpark", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class SclEmbeddedReplacer : SclReplacer<SclSingleSqlExpr, SclSingleExprLiteral>
{
    public override int Priority => 10;
    protected override bool ShouldTransform(SclSingleSqlExpr node, IPySclReplacerContext context)
    {
        return true;
    }

    protected override bool Transform(SclSingleSqlExpr node, IPySclReplacerContext context, SclSingleSqlExpr originalNode, out SclSingleExprLiteral result)
    {
        var originalText = ((Zenletia.Common.AST.Atom)node.SqlUnit).Text;
        var expr = Scl.LiteralValue($"\"\"\"{originalText}\"\"\"", LiteralKind.String);
        result = Scl.SingleExprLiteral(expr);
        return true;
    }
}
