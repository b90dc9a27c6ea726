using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.Functions;

/// <summary>
/// Converts <c>XMLPI(target [, value])</c> (XML processing instruction
/// constructor) into a transformable PI literal:
/// </summary>
/// <remarks>
/// <para>
/// Snowflake has no literal <c>XMLPI</c>. The closest functional equivalent:
/// </para>
/// <para>
/// <c>&lt;?target value?&gt;</c>
/// </para>
/// <para>
/// Without a value, <c>XMLPI(target)</c> becomes the literal
/// <c>'&lt;?target ?&gt;'</c>.
/// </para>
/// <para>
/// With a value, the concatenation is guarded against NULL:
/// </para>
/// <para>
/// <c>IFF(value IS NULL, NULL, '&lt;?target ' || value || '?&gt;')</c>
/// </para>
/// <para>
/// A target that is not a plain name is left unchanged and flagged.
/// </para>
/// </remarks>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraXmlPiReplacer
    : OraSingleReplaceAstDelegate<OraXmlPi, SqlExpr, OraToSnowContext>
{
    private const string FunctionName = "XMLPI";

    protected override SqlExpr NewNode(OraXmlPi node, OraToSnowContext ctx)
    {
        // Only a plain name target can be embedded in a literal. Any other target is left
        // unchanged and flagged.
        if (node.Target is not ISqlName target)
        {
            EwiProcessor.AddEwiDecoration(
                node, ctx, IssueName.FunctionNoTransformWithName, default(CommentPos), FunctionName);
            return node;
        }

        var targetName = LiteralEmitterUtils.RemoveQuotes(
            target.GetName(NameFormat.CanonicalName));

        // Without a value the result is a constant literal, so no NULL guard is built.
        if (!node.ValueExpr.HasValue)
        {
            var literal = Sql.LiteralExpr($"<?{targetName} ?>");
            EwiProcessor.AddEwiDecoration(literal, ctx, IssueName.FuncXmlpiTransformMay);
            return literal;
        }

        // Two separate copies keep the NULL test and the concatenation from sharing a node in the
        // new tree.
        var valueExpr = node.Copy(null, null, null, ctx).ValueExpr.Value;
        var valueCopy = node.Copy(null, null, null, ctx).ValueExpr.Value;

        var isNull = Sql.NullPredicate(
            valueExpr, Sql.NullPredicateIsNotNull());

        var concatenated = Sql.Concatenation(
                Sql.Concatenation(
                    Sql.LiteralExpr($"<?{targetName} "),
                    valueCopy),
                Sql.LiteralExpr("?>"));

        // NULL is emitted as a bare identifier rather than as a string literal.
        var replacement = OraXmlFunctionCallBuilder.Call(
            "IFF",
            isNull,
            /* NULL (output) */  Sql.SingleNameExpr(Sql.Ident("NULL")),
            concatenated);

        EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.FuncXmlpiTransformMay);
        return replacement;
    }
}
