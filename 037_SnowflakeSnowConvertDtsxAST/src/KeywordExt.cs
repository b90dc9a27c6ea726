/*
 * Maps a Keyword to its source text; only Executable has a mapping, and any other value throws
 * ArgumentOutOfRangeException.
 */
using System;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public static class KeywordExt
    {
        public static string ToText(this Keyword kw)
        {
            switch (kw)
            {
                case Keyword.Executable:
                    return "Executable";
                default:
                    throw new ArgumentOutOfRangeException (nameof (kw));
            }
        }
    }
}
