/*
 * Rewrites the pattern and ESCAPE parts of a LIKE together. A literal pattern that contains a
 * backslash is rebuilt with every backslash doubled. An ESCAPE of a single quoted backslash is
 * swapped for DefaultEscape. A non-literal pattern always gets an escape clause.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.VtToSnow.Utils
{
    public static class VtLikeUtils
    {
        /// <summary>
        /// Holds two backslash characters, because the C# literal escapes each one.
        /// </summary>
        private const string DefaultEscape = "\\\\";
        private static readonly SqlEmit Sql = SqlEmit.Instance;

        public static (
            SqlExpr rightExpr, SqlEscapeSpecifier escapeSpecifier) ProcessLikeRightAndEscape(SqlExpr rightExpr, SqlEscapeSpecifier escapeSpecifier)
        {
            // A literal pattern with no backslash and no ESCAPE leaves the escape null. Calling
            // CreateEscapeClause again on a clause it has already replaced returns that clause
            // unchanged.
            if (rightExpr is SqlLiteralExpr literalNode)
            {
                if (literalNode.GetValue().Contains('\\'))
                {
                    rightExpr = CreateEscapedLiteral(LiteralEmitterUtils.RemoveQuotes(literalNode.GetValue()));
                    escapeSpecifier = CreateEscapeClause(escapeSpecifier);
                }

                if (escapeSpecifier is not null)
                {
                    escapeSpecifier = CreateEscapeClause(escapeSpecifier);
                }
            }
            else
            {
                // The pattern text can't be inspected here, so the default escape is added
                // whenever none was given.
                escapeSpecifier = CreateEscapeClause(escapeSpecifier);
            }

            return (rightExpr, escapeSpecifier);
        }

        private static SqlEscapeSpecifier CreateEscapeClause(SqlEscapeSpecifier node)
        {
            var specifierEmited = Sql.EscapeSpecifier(Sql.LiteralExpr(DefaultEscape));

            // Only the exact quoted single-backslash value is replaced. Any other escape the
            // caller gave is kept.
            if (node?.CharacterValueExpression.GetValue() == "'\\'")
            {
                return specifierEmited;
            }

            return node ?? specifierEmited;
        }

        private static SqlLiteralExpr CreateEscapedLiteral(string value)
        {
            // For example, a\_b becomes a\\_b.
            var replaced = value.Replace(@"\", DefaultEscape);
            return Sql.LiteralExpr(Sql.NlString(replaced));
        }
    }
}
