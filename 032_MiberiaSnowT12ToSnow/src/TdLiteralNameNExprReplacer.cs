using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Converts a literal name expression into a single name expression whose identifier is the
/// quoted literal text.
/// </summary>
[System.ComponentModel.Composition.Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class TdLiteralNameNExprReplacer : TdSingleReplaceAstDelegate<TdLiteralNameNExpr, SqlExprName, T12ToSnowReplacerContext>
{
    /// <summary>
    /// Builds the identifier by wrapping the literal text in double quotes, so the result is a
    /// quoted identifier that keeps the original spelling and case.
    /// </summary>
    protected override SqlExprName NewNode(TdLiteralNameNExpr node, T12ToSnowReplacerContext ctx)
    {
        // Assumes the literal is an Atom. A text shorter than one character makes Substring throw.
        string fullName = node.LiteralValue.Literal.Text;
        //remove the last char '
        string text = fullName.Substring(0, fullName.Length - 1);
        // After the last character is cut, leading and trailing single quotes are trimmed. For
        // example 'abc'x becomes 'abc' and then abc.
        text = text.Trim('\'');

        return Sql.SingleNameExpr(Sql.Ident($"\"{text.Replace("\"", "\"\"")}\""));

    }
}
