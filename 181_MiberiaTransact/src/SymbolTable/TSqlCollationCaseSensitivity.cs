using System;

namespace Miberia.Transact.SymbolTable;

using static StringSplitOptions;

/// <summary>
/// <para>
/// T-SQL where clauses use the collation of the compared column. SQL Server appends <c>_CS</c> for case-sensitive
/// collations and <c>_BIN</c> or <c>_BIN2</c> for binary collations. Other tokens look similar because they contain
/// the text <c>CS</c>.
/// </para>
/// See https://learn.microsoft.com/en-us/sql/relational-databases/collations/collation-and-unicode-support.
/// </summary>
public static class TSqlCollationCaseSensitivity
{
    private static readonly char[] IdentifierDelimiters = ['[', ']', '"'];
    private const string CaseSensitivePart = "CS";
    private const string BinaryPart = "BIN";
    private const string Binary2Part = "BIN2";

    /// <summary>
    /// Indicates whether a collation name names a case-sensitive collation.
    /// </summary>
    public static bool IsCaseSensitive(string collationName)
    {
        // Brackets and quotes are trimmed first so "[Latin1_General_CS_AS]" yields the tokens
        // Latin1, General, CS, AS. Whole tokens are compared, so a token such as CSx does not
        // count as CS.
        foreach (var part in collationName
            .Trim(IdentifierDelimiters)
            .Split('_', None))
        {
            // Binary collations compare code points, so they are case-sensitive too.
            if (part.Equals(
                    CaseSensitivePart,
                    StringComparison.OrdinalIgnoreCase)
                || part.Equals(
                    BinaryPart,
                    StringComparison.OrdinalIgnoreCase)
                || part.Equals(Binary2Part, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }
}
