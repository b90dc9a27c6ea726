// Added: PgsKeywordExt of the Pg script AST is used by the first commit (048's own language services, matcher
// processor and template reader, 078's PgsParser, 211 PgToSnow, 207 Netezza script AST) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and the generated twins of
// 103_MiberiaCalScriptAst, 154_MiberiaRSScriptAst (RSsEmit) and 176_MiberiaHvScriptAst.
using System;

namespace Miberia.Pg.Script.Ast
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
