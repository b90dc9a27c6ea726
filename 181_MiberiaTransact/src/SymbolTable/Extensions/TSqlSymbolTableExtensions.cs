/*
 * Extension helpers for the T-SQL symbol table. They test whether a table factor names its target
 * with a double-dot identifier, sort SqlType values into T-SQL type families by numeric value,
 * check a name's characters with a regex, and peel matching square-bracket pairs off a name.
 */
using System;
using System.Text.RegularExpressions;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using static Miberia.AnsiSql.SymbolTable.Extensions.Extensions;
using Regex = System.Text.RegularExpressions.Regex;
using RegexOptions = System.Text.RegularExpressions.RegexOptions;

namespace Miberia.Transact.SymbolTable.Extensions;

public static class TSqlSymbolTableExtensions
{
    private const string Asterisk = "*";

    public static bool HasDoubleDotQualifier(this SqlTableFactor node)
        => node is SqlTableOrQueryFactor
        {
            TableOrQuery: TSqlDoubleDotIdentifier
        };

    #region Type Styles

    /// <summary>
    /// Covers only the string, numeric and date-time families; the character, Unicode and binary
    /// checks are separate and are not part of this test.
    /// </summary>
    public static bool IsScalar(this SqlType type)
        => type.IsString() || type.IsIsNumeric() || type.IsDateTime();

    /// <summary>
    /// A SqlType is in a family when its integer value equals the value of any member of that T-SQL
    /// enum.
    /// </summary>
    public static bool IsString(this SqlType type)
        => Enum.IsDefined(typeof(TSqlStringType), (int)type);

    public static bool IsIsNumeric(this SqlType type)
        => Enum.IsDefined(typeof(TSqlNumericType), (int)type);

    public static bool IsDateTime(this SqlType type)
        => Enum.IsDefined(typeof(TSqlDateTimeType), (int)type);

    public static bool IsCharacter(this SqlType type)
        => Enum.IsDefined(typeof(TSqlCharacterType), (int)type);

    public static bool IsUnicode(this SqlType type)
        => Enum.IsDefined(typeof(TSqlUnicodeType), (int)type);

    public static bool IsBinary(this SqlType type)
        => Enum.IsDefined(typeof(TSqlBinaryType), (int)type);

    public static bool ContainsOnlyAlphaNumericCharactersOrIsTemporal(this string inputString)
    {
        // Also allows '#', '_' and '*'. The '*' quantifier lets an empty string match, so "" and
        // "#tmp_1" yield true while "a b" yields false.
        var pattern = "^[#a-zA-Z0-9_*]*$";
        return Regex.IsMatch(inputString, pattern, RegexOptions.Compiled);
    }

    internal static bool IsInsideSquareBrackets(this string originalName, out string name)
    {
        var index = 0;
        // Counts outer pairs only while a '[' at the front meets a ']' at the same distance from
        // the end, and never goes past half the length. For example, "[a]b" stops at zero.
        while (index < originalName.Length / 2
               && originalName[index] == '['
               && originalName[^(index + 1)] == ']')
            ++index;

        if (index == 0)
        {
            name = string.Empty;
            return false;
        }

        // Cuts index characters from the front and from the end, so "[[a]]" yields "a".
        name = originalName[index .. ^index];
        return true;
    }

    private static bool IsSelectAll(string columnName)
        => columnName.Equals(Asterisk, StringComparison.OrdinalIgnoreCase);

    #endregion
}
