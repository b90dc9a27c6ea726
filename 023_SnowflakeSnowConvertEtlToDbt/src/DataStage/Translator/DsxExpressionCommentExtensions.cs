using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Translator;

/// <summary>
/// Writes an authored DataStage expression as line comments above a node, one comment a line.
/// Written from its callers (the Transformer translators' stubs and loop comments); the first
/// commit does not hold it.
/// </summary>
internal static class DsxExpressionCommentExtensions
{
    public static T AddAbove<T>(this T node, string? expression) where T : class, IAst
    {
        if (string.IsNullOrEmpty(expression))
        {
            return node;
        }

        return node.ApplyToComments(above =>
        {
            foreach (var line in expression.Split('\n'))
            {
                above.Add(SqlEmit.Instance.LineComment(" " + line.TrimEnd('\r')));
            }
        });
    }
}
