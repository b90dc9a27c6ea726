/*
 * Recognizes one fixed text shape by peeling it from the outside in: TryGetColumnName strips
 * surrounding single quotes, TryUnwrap removes the base64 and then the hex wrapper, the sql:column
 * quotes are checked, and IsSimpleName vets what is left. Nothing is stored between calls.
 */
using System;

namespace Miberia.Snow.TSqlToSnow.Utilities;

public static class TSqlXmlBase64IdiomParser
{
    private const string Base64BinaryOpen = "xs:base64Binary(";
    private const string HexBinaryOpen = "xs:hexBinary(";
    private const string SqlColumnOpen = "sql:column(\"";
    private const string SqlColumnClose = "\")";
    private const string Close = ")";

    /// <summary>
    /// Matches the exact SQL Server idiom <c>xs:base64Binary(xs:hexBinary(sql:column("Col")))</c>,
    /// allowing only whitespace between the tokens, and yields the column name. Any other expression
    /// (a literal, a function, a cast) does not match and stays on the diagnosed path.
    /// </summary>
    public static bool TryGetColumnName(string literalText, out string columnName)
    {
        columnName = string.Empty;

        if (!TryUnwrap(literalText.Trim('\''), Base64BinaryOpen, out string innerHex)
            || !TryUnwrap(innerHex, HexBinaryOpen, out string innerColumn))
        {
            return false;
        }

        if (!innerColumn.StartsWith(SqlColumnOpen, StringComparison.Ordinal)
            || !innerColumn.EndsWith(SqlColumnClose, StringComparison.Ordinal))
        {
            return false;
        }

        // For sql:column("Col"), which is 17 characters, this takes 3 characters starting at index
        // 12, giving Col. Spaces inside the quotes are kept and then fail the name check.
        string name = innerColumn.Substring(
            SqlColumnOpen.Length, innerColumn.Length - SqlColumnOpen.Length - SqlColumnClose.Length);

        if (!IsSimpleName(name))
        {
            return false;
        }

        columnName = name;
        return true;
    }

    private static bool TryUnwrap(string text, string open, out string argument)
    {
        argument = string.Empty;
        string trimmed = text.Trim();
        if (!trimmed.StartsWith(open, StringComparison.Ordinal) || !trimmed.EndsWith(Close, StringComparison.Ordinal))
        {
            return false;
        }

        argument = trimmed
            .Substring(open.Length, trimmed.Length - open.Length - Close.Length)
            .Trim();
        // An empty wrapper such as xs:hexBinary() yields no argument and fails the match.
        return argument.Length > 0;
    }

    private static bool IsSimpleName(string name)
    {
        // A name must start with a letter or underscore. Later characters may also be digits.
        if (name.Length == 0 || (!char.IsLetter(name[0]) && name[0] != '_'))
        {
            return false;
        }

        foreach (char ch in name)
        {
            if (!char.IsLetterOrDigit(ch) && ch != '_')
            {
                return false;
            }
        }

        return true;
    }
}
