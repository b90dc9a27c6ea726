using System;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Enums;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Cal.Sql.Ast;

/// <summary>
/// Cal enumeration utils.
/// </summary>
public class CalEnumValuesUtils : EnumValuesUtils
{
    /// <summary>
    /// Protected, so callers use Instance and subclasses can still extend the lookup.
    /// </summary>
    protected CalEnumValuesUtils() : base() { }

    public static readonly CalEnumValuesUtils Instance = new CalEnumValuesUtils();

    /// <summary>
    /// Gets the text of the keyword.
    /// </summary>
    /// <param name="kw">Keyword.</param>
    /// <returns></returns>
    public override string GetText(LiteralKind kw)
    {
        // The enum value indexes CalKeywordExt.Values directly, so LiteralKind numbering must line
        // up with that table. A value past its end throws IndexOutOfRangeException.
        var value = CalKeywordExt.Values[(int)kw];
        // A null slot is a keyword with no text, and it is reported rather than printed as empty.
        if (value == null)
            throw new InvalidOperationException("Missing Keyword");
        return value;
    }

    /// <summary>
    /// Gets the text of the keyword.
    /// </summary>
    /// <param name="kw">Keyword.</param>
    /// <returns></returns>
    public override string GetText(Miberia.AnsiSql.AST.Keyword kw)
    {
        // Keyword values index the same table as LiteralKind above.
        var value = CalKeywordExt.Values[(int)kw];
        if (value == null)
            throw new InvalidOperationException("Missing Keyword");
        return value;
    }
}
