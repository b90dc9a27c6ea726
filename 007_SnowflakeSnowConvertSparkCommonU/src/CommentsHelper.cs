/*
 * Prefixes each line of the code with commentToken and a space.
 */
namespace Snowflake.SnowConvert.SparkCommon.Utils;

public static class CommentsHelper
{
    public static string CommentCode(string code, string commentToken)
    {
        // Lines split on Environment.NewLine only; an empty string still yields one prefixed line.
        var lines = code.Split(Environment.NewLine);
        for (int i = 0; i < lines.Length; i++)
        {
            lines[i] = $"{commentToken} {lines[i]}";
        }
        return string.Join(Environment.NewLine, lines);
    }
}
