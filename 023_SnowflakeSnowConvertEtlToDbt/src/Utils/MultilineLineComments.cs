/*
 * Attaches multi-line text above an AST node as a run of SQL line comments, one per line, each
 * starting with a space.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Sequence;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

public static class MultilineLineComments
{
    public static T AddAbove<T>(T node, string text) where T : class, ICompound
    {
        return node.ApplyToComments<T>(
            MultilineLineCommentAbove(text));
    }

    private static Action<Builder<IComment>> MultilineLineCommentAbove(string text)
    {
        return above =>
        {
            using var reader = new StringReader(text);
            string? line;
            // Empty lines still produce a comment, so blank lines in the text stay visible.
            while ((line = reader.ReadLine()) != null)
            {
                above.Add(SqlEmit.Instance.LineComment($" {line}"));
            }
        };
    }
}
