using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Linq;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Re-encodes backslashes in REGEXP match-parameter literals, e.g. <c>REGEXP_LIKE(col, pat, '\')</c>.
    ///
    /// A single-line quoted literal that contains a backslash is rewritten with every backslash doubled —
    /// <c>'\'</c> → <c>'\\'</c>.
    ///
    /// When the match parameter is a <see cref="SqlBinaryOperation"/> other than a LIKE expression, the transform
    /// also descends the operation's left operand.
    /// <para/>
    /// <see cref="HasUnreachableBackslash"/> reports a backslash inside an expression that cannot be re-encoded directly.
    /// </summary>
    public static class OraBackslashLiteralUtils
    {
        private static SqlEmit Sql => SqlEmit.Instance;

        /// <summary>A literal whose backslashes must be re-encoded.</summary>
        public static bool NeedsReencoding(SqlExpr expr)
        {
            // Null means the expression is not a quoted single-line literal containing a
            // backslash, so any other literal reports false here.
            return ReencodableBody(expr) != null;
        }

        /// <summary>
        /// The match-parameter expression needs re-encoding, either directly or through the left operand of a
        /// binary operation (<c>... || '\'</c>).
        /// </summary>
        public static bool NeedsEscapeReencoding(SqlExpr expr)
        {
            if (NeedsReencoding(expr))
            {
                return true;
            }

            // Only left operands are followed, so in a || chain the backslash literal must sit on
            // the left side to be found.
            return AbsorbedOperand(expr) is { } absorbed && NeedsEscapeReencoding(absorbed.Left);
        }

        /// <summary>
        /// The expression is not a re-encodable literal but one of its atoms contains a backslash.
        /// </summary>
        public static bool HasUnreachableBackslash(SqlExpr expr)
        {
            // Descendants is searched only when the expression itself is not re-encodable, so a
            // plain literal never counts as unreachable.
            return expr is not null
                && !NeedsReencoding(expr)
                && expr.Descendants(false).OfType<Atom>().Any(atom => atom.Text is not null && atom.Text.Contains('\\'));
        }

        /// <summary>
        /// The re-encoded literal, or <c>null</c> when the expression is not a re-encodable literal.
        /// </summary>
        public static SqlLiteralExpr TryReencode(SqlExpr expr)
        {
            string body = ReencodableBody(expr);
            if (body is null)
            {
                return null;
            }

            // Each backslash is doubled once. For example the body \a becomes \\a, which is four
            // characters when quoted again.
            SqlLiteral literal = Sql.Literal(body.Replace("\\", "\\\\"));
            return Sql.LiteralExpr(literal);
        }

        /// <summary>
        /// Returns a REGEXP match-parameter expression with its backslashes doubled, descending recursively into
        /// the left operand of a binary operation such as <c>'\\' || '\'</c>.
        /// </summary>
        public static SqlExpr TryReencodeEscapeCharacter(
            SqlExpr expr,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
        {
            if (TryReencode(expr) is { } literal)
            {
                return literal;
            }

            // A LIKE expression is a binary operation too, but it is never descended into.
            if (AbsorbedOperand(expr) is not { } absorbed)
            {
                return null;
            }

            SqlExpr reencodedLeft = TryReencodeEscapeCharacter(absorbed.Left, trackerTokenSource);
            // The right operand is passed as null to Copy, and the node is rebuilt around the
            // re-encoded left side only.
            return reencodedLeft is null
                ? null
                : absorbed.Copy(reencodedLeft, null, trackerTokenSource);
        }

        private static SqlBinaryOperation AbsorbedOperand(SqlExpr expr)
        {
            return expr is SqlBinaryOperation operation and not SqlLikeExpression ? operation : null;
        }

        private static string ReencodableBody(SqlExpr expr)
        {
            if (expr is not SqlLiteralExpr { Literal: not null } literal)
            {
                return null;
            }

            string raw = literal.Literal.Text;
            // A bare literal that is not quoted, or that is shorter than two characters, is left
            // alone.
            if (raw.Length < 2 || raw[0] != '\'' || raw[^1] != '\'')
            {
                return null;
            }

            // Only single-line bodies that contain a backslash.
            if (!raw.Contains('\\') || raw.Contains('\n') || raw.Contains('\r'))
            {
                return null;
            }

            // Strip the quotes.
            string inner = raw[1..^1];
            return inner;
        }
    }
}
