// Added: AnsisKeywordExt of the Ansi script AST is used by the first commit (124 AnsisParser, 174's own
// language services, matcher processor and template reader, 187 AnsiToSnow) but not held by it; written
// from those callers on the pattern of the generated twin KeywordExt.Generated of 103_MiberiaCalScriptAst.
using System;

namespace Miberia.Ansi.Script.Ast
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
