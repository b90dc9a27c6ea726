// Added: PunctuatorExt and OperatorExt (the text of the Ansi script punctuators and operators, which the
// atoms read through ToText) are used by the first commit but not held by it; written from those callers
// and the enums declared in AnsisLanguageServices.cs (on the pattern of 103's Punctuator/Operator.Generated).
using System;

namespace Miberia.Ansi.Script.Ast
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
