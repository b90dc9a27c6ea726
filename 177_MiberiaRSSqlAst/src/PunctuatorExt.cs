/*
 * Maps Punctuator values to text by indexing a table with the enum's number; the static
 * constructor compares the table length with an expected count.
 */
using System;

namespace Miberia.RS.Sql.Ast;

public static class PunctuatorExt
{
    private static readonly string[] Values;

	static PunctuatorExt()
	{
        Values = new string[] {
        };
        if (Values.Length != 0)
        {
            throw new InvalidOperationException("Punctuator enumeration is out of sync.");
        }
	}

	public static string ToText(this Punctuator keyword)
	{
        return Values[(int)keyword];
	}

    /// <summary>
    /// Works like ToText, but a null slot throws instead of being returned.
    /// </summary>
    public static string GetText(Punctuator kw)
    {
        string text = Values[(int)kw];

        if (text == null)
            throw new InvalidOperationException("Missing Operator");

        return text;
    }
}
