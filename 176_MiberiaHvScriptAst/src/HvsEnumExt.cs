// Added: PunctuatorExt and OperatorExt of the Hive script AST, used by the first commit (176's own nodes, language
// services and delegate provider, 159's HvsParser, 208's DbxsParser, 064 HvToSnow) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and of its Pg twin (048).
using System;

namespace Miberia.Hv.Script.Ast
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
    /// The language has no operators (Operator.LAST is 0), so the table is empty.
    /// </summary>
    static OperatorExt()
    {
        Values = new string[0];
        if (Values.Length != (int)Operator.LAST)
            throw new InvalidOperationException("Operator enumeration is out of sync.");
    }

    public static string ToText(this Operator @operator)
    {
        return Values[(int)@operator];
    }
}
}
