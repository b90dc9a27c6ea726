/*
 * Turns an N-prefixed string literal into an unquoted JavaScript literal by dropping the N, trying
 * an embedded SQL transformation, stripping the quotes and escaping the text.
 */
using System;
using System.ComponentModel.Composition;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Procedure;

[Export(Constants.TSqlToJs.TransformerKey, typeof(IExtensibleAstDelegate))]
public class TSqlNLiteralExprTransformer : TSqlBaseTransformer<SqlNLiteralExpr, TSqlToJSContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.New;

    protected override void Transform(SqlNLiteralExpr node, IBuilderSlot target, TSqlToJSContext ctx)
    {
        // Removes the N prefix, so N'abc' becomes 'abc'.
        var literaltext = node.LiteralValue.Text.Substring(1);
        new TSqlEmbeddedTransformer<TSqlToJSContext>(ctx, node).TryTransformEmbeddedSql(literaltext, out var newSql,
            out _);
        // When the embedded transformation yields null or empty text, the original literal text is
        // kept.
        var literal = LiteralEmitterUtils.RemoveQuotes(string.IsNullOrEmpty(newSql) ? literaltext : newSql);
        var sb = new StringBuilder(literal);
        // Backslashes and backticks are escaped because the text is emitted without quotes, as
        // in a template literal.
        sb.Replace("\\", "\\\\");
        // Backslashes are doubled first so the backslash added before each backtick is not doubled
        // again, e.g. a`b\ becomes a\`b\\.
        sb.Replace("`", "\\`");
        // Each $$ becomes ${DOLLAR_DOLLAR}, which a template literal reads as a substitution of
        // that name.
        sb.Replace("$$", "${DOLLAR_DOLLAR}");
        literal = sb.ToString();
        var literalExp = JSEmit.Instance.Literal(literal, QuoteType.NoQuotes);
        target.Add(literalExp);
    }
}
