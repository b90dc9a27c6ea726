using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Interfaces;
using System.Globalization;

namespace Miberia.Snow.Common;

public static class LiteralEmitterUtils
{
    /// <summary>
    /// For negate operations inside of the SQL statement, this code checks if the inner expression 
    /// contains a embebed query, so then a new inner context can be created for the transformation, this context will only transform the inner statement.
    /// </summary>
    /// <param name="node">Negate node that is being transformed from SQL to JS node</param>
    /// <param name="target">The builder slot of the receptor JS expression</param>
    /// <param name="ctx">The original Sql Expr to JS transformation context</param>
    public static bool AddNegateWithFactory(this SqlNegate node, IBuilderSlot target, IPrefixTransformContext ctx)
    {
        // When the slot does not accept a negate node, nothing is built and false is returned so
        // the caller can try another route.
        bool hasBeenTransformed = false;
        if (TargetUtils.AddWithFactory<JSNegate, JSNegate.Builder>(target, JSNegate.Factory) is {} builder)
        {
            node.Expr.SetTarget(builder.GetExprSlot(), JSDefaults.DefaultExpression, ctx);
            return true;
        }
        return hasBeenTransformed;
    }

    /// <summary>
    /// Gets the first SQL statement from a text. For example, if the text is
    /// "SELECT * from...; SET val = 3"
    /// The expected result is
    /// "SELECT * from..."
    /// </summary>
    public static string GetFirstStatement(this SqlLiteralExpr literal)
    {
        // This cuts at the last semicolon: the text keeps its quotes, so for 'a; b;' only the
        // final semicolon and the closing quote are dropped and no statement is lost.
        int lastIndexSemicolon = literal.Literal.Text.LastIndexOf(';');
        return lastIndexSemicolon > -1
            ? literal.Literal.Text.Substring(0, lastIndexSemicolon)
            : literal.Literal.Text;
    }

    /// <summary>
    /// Creates the closest simple literal possible, this will work transforming simple literals,
    /// and embeded queries to a JS string
    /// </summary>
    /// <returns>The equivalent string literal in the Js node tree</returns>
    public static JSSimpleLiteralExpr CreateSimpleLiteral<TContextIn, TContextOut>(
        SqlLiteralExpr literal,
        EmbeddedTransformer<TContextIn, TContextOut> embeddedTransformer
        )
        where TContextIn: SearchState, IToJsContext
        where TContextOut: ToSnowContext
    {
        return CreateSimpleLiteral(literal, embeddedTransformer, out _);
    }

    /// <summary>
    /// Creates the closest simple literal possible, this will work transforming simple literals,
    /// and embeded queries to a JS string
    /// </summary>
    /// <returns>The equivalent string literal in the Js node tree</returns>
    public static JSSimpleLiteralExpr CreateSimpleLiteral<TContextIn, TContextOut>(
        SqlLiteralExpr literal,
        EmbeddedTransformer<TContextIn, TContextOut> embeddedTransformer,
        out IAst? ast
    )
        where TContextIn: SearchState, IToJsContext
        where TContextOut: ToSnowContext
    {
        // Only quoted string literals are treated as embedded SQL and can produce an ast; every
        // other kind leaves ast null.
        if (literal.Literal.Kind is LiteralKind.String or LiteralKind.NlString)
        {
            string code = literal.GetFirstStatement();
            return EmitCleanLiteral(literal, out ast, code, embeddedTransformer);
        }
        ast = null;
        return EmitSimpleLiteralExpr(literal, embeddedTransformer);
    }

    /// <summary>
    /// Inspects the constant type and creates a the equivalent JS expression with the corresponding literal
    /// </summary>
    /// <returns>The equivalent JS literal or null if the constanst can't be mapped.</returns>
    public static JSSimpleLiteralExpr? EmitSimpleLiteralExpr<TContextIn, TContextOut>(
        SqlLiteralExpr node,
        EmbeddedTransformer<TContextIn, TContextOut> embeddedTransformer)
        where TContextIn: SearchState, IToJsContext
        where TContextOut: ToSnowContext
    {
        switch (node.Literal.Kind)
        {
            case LiteralKind.String:
            case LiteralKind.NlString:
                return CreateSimpleLiteral(node, embeddedTransformer);
            case LiteralKind.Long:
            case LiteralKind.Integer:
                // Hexadecimal numbers (0x...) are converted to an INT
                if(node.Literal.Text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                {
                        // Convert.ToInt64 accepts the 0x or 0X prefix in base 16; values that do not
                        // fit an INT are emitted as a plain long literal.
                        long hexValue = Convert.ToInt64(node.Literal.Text, 16);
                        if (hexValue >= int.MinValue && hexValue <= int.MaxValue)
                        {
                            return JSEmit.Instance.SimpleLiteralExpr(JSEmitExt.Hex(JSEmit.Instance, (int)hexValue));
                        }
                        return JSEmitExt.Literal(JSEmit.Instance, hexValue);
                }

                return JSEmitExt.Literal(JSEmit.Instance, long.Parse(node.Literal.Text));
            case LiteralKind.Double:
            case LiteralKind.Decimal:
                // Type suffixes are stripped from both ends before parsing, so 1.5d becomes 1.5;
                // parsing uses the invariant culture.
                return JSEmitExt.Literal(JSEmit.Instance, double.Parse(node.Literal.Text.Trim('d', 'f', 'F', 'D'), CultureInfo.InvariantCulture));
            case LiteralKind.Null:
                return JSEmitExt.Null(JSEmit.Instance);
            default:
                // Unmapped literal kinds return null, which CreateSimpleLiteral passes on despite
                // its non-nullable return type.
                return null;
        }
    }

    public static string SingleTrim(this string input, char character)
    {
        // At most one character is removed from each end, so "''a''" becomes "'a'"; a
        // single-character input equal to the character becomes empty.
        int startIndex = (input.IndexOf(character) == 0) ? 1 : 0;
        int endIndex = (input.LastIndexOf(character) == input.Length - 1) ? input.Length - 1 : input.Length;

        if ((endIndex - startIndex) < 0)
        {
            return input;
        }

        return input.Substring(startIndex, endIndex - startIndex);
    }

    public static string FixQStringLiteral(string text, string fixedQuote = "''")
    {
        // Removes the q prefix and one pair of outer quotes, then also drops the next character
        // from each end, so q'[abc]' gives abc before inner quotes are doubled.
        text = text.TrimStart('q', 'Q', ' ');
        text = text.SingleTrim('\'');
        // Throws when fewer than two characters remain after trimming.
        text = text.Substring(1, text.Length - 2);

        return text.Replace("'", fixedQuote);
    }

    public static string RemoveQuotes(this string literal)
    {
        var value = string.Empty;
        if (literal.StartsWith("\""))
        {
            value = literal
                .SingleTrim('\"')
                .Replace("\"\"", "\"");
        }
        else if (literal.StartsWith("'"))
        {
            value = literal
                .SingleTrim('\'')
                .Replace("''", "'");
        }
        else
        {
            // Input without a leading quote has all backticks removed from both ends instead of a
            // single pair.
            value = literal.Trim('`');
        }
        return value;
    }

    public static string RemoveMultipleQuotes(this string literal)
    {
        char[] charsToTrim = { '\'', '"' };
        // Unlike RemoveQuotes, every quote character at either end is removed and inner doubled
        // quotes are left alone.
        return literal.Trim(charsToTrim);
    }

    /// <summary>
    /// Takes a SqlLiteralExpr and emits a JSSimpleLiteral expression with its SQL code
    /// The difference here is that it won't include the first character and the last one
    /// making it useful for the FOR EACH loop emission.
    /// </summary>
    /// <param name="literal">The literal to emit</param>
    /// <returns>A JSSimpleLiteralExpr with the SQL code</returns>
    private static JSSimpleLiteralExpr EmitCleanLiteral<TContextIn, TContextOut>(
        SqlLiteralExpr literal,
        out IAst? ast,
        string code,
        EmbeddedTransformer<TContextIn, TContextOut> embeddedTransformer)
        where TContextIn: SearchState, IToJsContext
        where TContextOut: ToSnowContext
    {
        // When the embedded transformation gives no text, the original literal text is used, so
        // the outer quotes are still removed by RemoveQuotes.
        embeddedTransformer.TryTransformEmbeddedSql(
            code,
            out string? transformation,
            out ast);
        var transformedSql = RemoveQuotes(
            string.IsNullOrEmpty(transformation)
                ? literal.Literal.Text
                : transformation
        );
        return JSEmitExt.Literal(JSEmit.Instance, transformedSql);
    }
}
