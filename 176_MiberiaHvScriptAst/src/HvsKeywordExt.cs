// Added: KeywordExt of the Hive script AST, used by the first commit (176's own nodes, language
// services and delegate provider, 159's HvsParser, 208's DbxsParser, 064 HvToSnow) but not held by it;
// written from those callers on the pattern of the Ansi script twin (174) and of its Pg twin (048).
using System;

namespace Miberia.Hv.Script.Ast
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
        Values = new[] { "HADOOP", "HDFS" };
        if (Values.Length != (int)Keyword.LAST)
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
