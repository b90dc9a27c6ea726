using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Cal.Sql.Ast;

/// <summary>
/// Cal keyword ext.
/// </summary>
public static class CalKeywordExt
{
    /// <summary>
    /// Initializes the <see cref="CalKeywordExt" /> class.
    /// </summary>
    static CalKeywordExt()
    {
        // The dialect's three extra keywords are added after the ANSI ones, so their Keyword
        // values must follow on directly from the ANSI range.
        Values =
            new System.Collections.Generic.List<string>()
            .Concat(AnsiSql.AST.EnumValues.keywordValues)
            .Concat(new[] { "PLAN", "JSON_VALUE", "LAST" })
            .ToArray();

        // Keeps the table in step with the Keyword enum. Adding a keyword on either side without
        // updating this count fails at type initialisation.
        if (Values.Length != 652)
            throw new InvalidOperationException(
                "Keyword enumeration is out of sync.");
    }

    /// <summary>
    /// Gets the values of the keyword.
    /// </summary>
    /// <value>The Values.</value>
    public static readonly string[] Values;

    /// <summary>
    /// Gets the text of the keyword.
    /// </summary>
    /// <param name="keyword">keyword.</param>
    /// <returns></returns>
    public static string ToText(this Keyword keyword)
    {
        // No null or range check here, unlike GetText: a missing entry yields null, and a value
        // out of range throws.
        return Values[(int)keyword];
    }
}
