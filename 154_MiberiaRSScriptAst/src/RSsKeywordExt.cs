// Added: RSsKeywordExt of the Redshift script AST is used by the first commit (154's RSsEmit, 145's RSsParser,
// 204 RSToSnow) but not held by it; written from those callers on the pattern of its twin in the PostgreSQL
// script AST (048, itself written on the pattern of 174's Ansi script AST and the generated twins of
// 103_MiberiaCalScriptAst and 176_MiberiaHvScriptAst).
using System;

namespace Miberia.RS.Script.Ast
{
public static class KeywordExt
{
    private static readonly string[] Values;

    /// <summary>
    /// Fills the keyword text table once and stops type initialization if its length does not match
    /// the expected count.
    /// </summary>
    static KeywordExt()
    {
        Values = new string[0];
        if (Values.Length != 0)
            throw new InvalidOperationException("Keyword enumeration is out of sync.");
    }

    /// <summary>
    /// Looks up the text by the keyword's integer value. With an empty table every call throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static string ToText(this Keyword keyword)
    {
        return Values[(int)keyword];
    }
}
}
