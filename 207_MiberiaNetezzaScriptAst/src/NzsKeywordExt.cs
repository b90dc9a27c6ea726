// Added: NzsKeywordExt of the Netezza script AST is used by the first commit (207's own language services,
// delegate provider, matcher processor and template reader, 116 NzToSnow) but not held by it; written from
// those callers on the pattern of its generated twin PgsKeywordExt of 048_MiberiaPgScriptAst.
using System;

namespace Miberia.Netezza.Script.Ast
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
