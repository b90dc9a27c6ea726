using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Cal.Sql.Ast;

/// <summary>
/// Cal Operator ext.
/// </summary>
public static class OperatorExt
{
    /// <summary>
    /// Initializes the <see cref="OperatorExt" /> class.
    /// </summary>
    static OperatorExt()
    {
        // The table is empty, so every ToText or GetText call here throws
        // IndexOutOfRangeException.
        Values = new string[0];
        // The expected length must be changed together with the table and with the Operator enum.
        if (Values.Length != 0)
            throw new InvalidOperationException(
                "Operator enumeration is out of sync.");
    }

    /// <summary>
    /// Gets the values of the Operator.
    /// </summary>
    /// <value>The Values.</value>
    static readonly string[] Values;

    /// <summary>
    /// Gets the text of the Operator.
    /// </summary>
    /// <param name="keyword">keyword.</param>
    /// <returns></returns>
    public static string ToText(this Operator keyword)
    {
        // No null check: an entry with no text comes back as null.
        return Values[(int)keyword];
    }

    public static string GetText(Operator kw)
    {
        // Unlike ToText, a slot with no text throws instead of returning null.
        var value = Values[(int)kw];
        if (value == null)
            throw new InvalidOperationException(
                "Missing Operator");
        return value;
    }
}
