// Added: NzsEnumExt of the Netezza script AST is used by the first commit (207's own language services,
// delegate provider, matcher processor and template reader, 116 NzToSnow) but not held by it; written from
// those callers on the pattern of its generated twin PgsEnumExt of 048_MiberiaPgScriptAst.
using System;

namespace Miberia.Netezza.Script.Ast
{
public static class PunctuatorExt
{
    /// <summary>
    /// Maps each punctuator to its one-character text. Any value not listed (LAST) throws instead of
    /// returning empty text.
    /// </summary>
    public static string ToText(this Punctuator punctuator)
    {
        switch (punctuator)
        {
            case Punctuator.Dollar: return "$";
            case Punctuator.Slash: return "/";
            case Punctuator.Comma: return ",";
            case Punctuator.Lpar: return "(";
            case Punctuator.Rpar: return ")";
            case Punctuator.Lbrack: return "[";
            case Punctuator.Rbrack: return "]";
            case Punctuator.Semicolon: return ";";
            case Punctuator.Apostrophe: return "'";

            default: throw new InvalidOperationException("Missing case for " + punctuator.ToString() + ".");
        }
    }
}

public static class OperatorExt
{
    private static readonly string[] Values;

    /// <summary>
    /// The language has no operators (its Operator enum holds only LAST), so the table is empty.
    /// </summary>
    static OperatorExt()
    {
        // The Netezza script language has no operators of its own.
        Values = new string[0];
    }

    public static string ToText(this Operator @operator)
    {
        return Values[(int)@operator];
    }
}
}
