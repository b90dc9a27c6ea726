/*
 * Maps Operator values to text by indexing a table with the enum's number, and checks the table's
 * length once, at type initialization, before any lookup.
 */
using System;

namespace Miberia.RS.Sql.Ast;

public static class OperatorExt
{
    private static readonly string[] Values;

	static OperatorExt()
	{
        Values = new string[] {
        };
        if (Values.Length != 69)
        {
            throw new InvalidOperationException("Operator enumeration is out of sync.");
        }
	}

	public static string ToText(this Operator keyword)
	{
        return Values[(int)keyword];
	}

    /// <summary>
    /// Unlike ToText, this also throws when the slot holds null.
    /// </summary>
    public static string GetText(Operator kw)
    {
        string text = Values[(int)kw];

        if (text == null)
            throw new InvalidOperationException("Missing Operator");

        return text;
    }
}
