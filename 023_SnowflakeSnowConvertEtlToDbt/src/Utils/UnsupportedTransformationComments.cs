using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Attaches the original text of an unsupported transformation as comments to generated AST nodes.
/// </summary>
public static class UnsupportedTransformationComments
{
    /// <summary>
    /// Prepends the original SSIS transformation source as line comments above the provided AST node.
    /// </summary>
    public static T WithSourceText<T>(this T node, string originalTransformationText) where T : class, ICompound
    {
        // Blank source text leaves the node unchanged rather than adding empty comment lines.
        if (string.IsNullOrWhiteSpace(originalTransformationText))
        {
            return node;
        }

        return node.ApplyToComments(above: above =>
        {
            // All three line-ending styles are split on, so mixed newlines give one comment per
            // source line and blank lines are kept.
            foreach (var line in originalTransformationText.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None))
            {
                // Lines are appended after any comments already above the node.
                above.Add(SqlEmit.Instance.LineComment(line));
            }
        });
    }
}
