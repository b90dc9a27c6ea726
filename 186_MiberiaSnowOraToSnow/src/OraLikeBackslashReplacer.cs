using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Re-encodes string literals that appear in the pattern or the escape position of a <c>LIKE</c>
    /// predicate.
    /// </summary>
    /// <remarks>
    /// Oracle and Snowflake read backslashes in string literals differently. Normalising the
    /// literals through <see cref="OraBackslashLiteralUtils"/> keeps the Oracle meaning of the
    /// pattern in Snowflake.
    /// </remarks>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraLikeBackslashReplacer : SingleReplaceAstDelegate<SqlLikeExpression, SqlLikeExpression, OraToSnowContext>
    {
        protected override bool IsApplicable(SqlLikeExpression node, OraToSnowContext context)
        {
            // Nothing to reproduce when no operand can need re-encoding.
            if (!OraBackslashLiteralUtils.NeedsReencoding(node.Left)
                && !OraBackslashLiteralUtils.NeedsReencoding(node.Right)
                && !EscapeNeedsReencoding(node))
            {
                // This lets the delegate skip nodes that need no rewrite, so those nodes are never
                // copied.
                return false;
            }

            // Operands holding a backslash that cannot be reached are left intact.
            return !OraBackslashLiteralUtils.HasUnreachableBackslash(node.Left)
                && !OraBackslashLiteralUtils.HasUnreachableBackslash(node.Right);
        }

        protected override SqlLikeExpression NewNode(SqlLikeExpression node, OraToSnowContext ctx)
        {
            // TryReencode reports no change by returning <c>null</c>, so the operand is kept.
            var left = OraBackslashLiteralUtils.TryReencode(node.Left) ?? node.Left;
            // Each operand is handled on its own, so one can be re-encoded while the other stays
            // unchanged.
            var right = OraBackslashLiteralUtils.TryReencode(node.Right) ?? node.Right;

            return node.Copy(
                left: left,
                right: right,
                escapeSpecifier: ReencodedEscape(node, ctx),
                trackerTokenSource: ctx);
        }

        private static bool EscapeNeedsReencoding(SqlLikeExpression node)
        {
            return node.EscapeSpecifier.HasValue
                && OraBackslashLiteralUtils.NeedsEscapeReencoding(node.EscapeSpecifier.Value.CharacterValueExpression);
        }

        private static Option<SqlEscapeSpecifier> ReencodedEscape(SqlLikeExpression node, OraToSnowContext ctx)
        {
            if (!node.EscapeSpecifier.HasValue)
            {
                return node.EscapeSpecifier;
            }

            var escape = node.EscapeSpecifier.Value;
            var reencoded = OraBackslashLiteralUtils.TryReencodeEscapeCharacter(
                escape.CharacterValueExpression, ctx);

            // A null result means the escape is left as it was, keeping the original node.
            return reencoded == null ? node.EscapeSpecifier : escape.Copy(reencoded, ctx);
        }
    }
}
