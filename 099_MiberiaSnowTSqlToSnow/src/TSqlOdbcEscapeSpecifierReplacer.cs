/*
 * Converts a T-SQL ODBC escape specifier into a plain SQL escape specifier with the same character
 * expression. It adds an OdbcEscapeSpecifierUnsupported decoration unless the enclosing LIKE can
 * be shown to match the same way. The check needs three things: a literal escape of exactly one
 * character, a literal pattern with no '[', and every escape character in the pattern followed by
 * another character. StringLiteralValue reads character and national literals and returns null for
 * anything else, and null fails the check.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(DelegateCatalog.SyContracts.SyToSnow, typeof(IExtensibleAstDelegate))]
    [Export(DelegateCatalog.TSqlContracts.TSqlToSnow, typeof(IExtensibleAstDelegate))]
    public class TSqlOdbcEscapeSpecifierReplacer : TSqlSingleReplaceAstDelegate<TSqlOdbcEscapeSpecifier, SqlEscapeSpecifier, TSqlToSnowContext>
    {
        /// <summary>
        /// In a T-SQL LIKE pattern '[' opens a character class, so any pattern containing it is
        /// treated as not equivalent.
        /// </summary>
        private const char CharacterClassStart = '[';

        /// <summary>
        /// Constructs a new SQL escape specifier from a TSQL ODBC escape specifier.
        /// </summary>
        /// <param name="node">The TSQL ODBC escape specifier node to transform.</param>
        /// <param name="ctx">The context for the transformation.</param>
        protected override SqlEscapeSpecifier NewNode(TSqlOdbcEscapeSpecifier node, TSqlToSnowContext ctx)
        {
            // Generate a regular simple copy of the node
            SqlEscapeSpecifier newNode = Sql.EscapeSpecifier(node.CharacterValueExpression);

            // The new node is returned either way; the decoration only flags it.
            if (!HasEquivalentPlainClause(ctx))
            {
                EwiProcessor.AddEwiDecoration(
                    newNode,
                    ctx,
                    IssueName.OdbcEscapeSpecifierUnsupported);
            }

            return newNode;
        }

        private static bool HasEquivalentPlainClause(TSqlToSnowContext context)
        {
            // Finds the first LIKE expression in the parent chain, or null when there is none.
            SqlLikeExpression likeExpression = AncestorSearchExtensions.FirstOfType<SqlLikeExpression>(
                context.GetParents(),
                context);
            // Covers both the case with no LIKE ancestor and a LIKE that has no escape clause of
            // its own.
            if (likeExpression?.EscapeSpecifier.HasValue != true)
            {
                return false;
            }

            string escapeCharacter = StringLiteralValue(likeExpression.EscapeSpecifier.Value.CharacterValueExpression);
            // A non-literal escape (null) or a multi-character value such as '!!' fails here.
            if (escapeCharacter?.Length != 1)
            {
                return false;
            }

            string pattern = StringLiteralValue(likeExpression.Right);
            // A non-literal pattern reads as null and fails.
            return pattern != null &&
                pattern.IndexOf(CharacterClassStart) < 0 &&
                EachEscapeIsPaired(pattern, escapeCharacter[0]);
        }

        /// <summary>
        /// With escape '!', the pattern a!%b passes. The pattern !!% also passes, because the
        /// second ! is consumed as the escaped character. The pattern ab! fails, because the escape
        /// ends the pattern.
        /// </summary>
        private static bool EachEscapeIsPaired(string pattern, char escapeCharacter)
        {
            for (int i = 0; i < pattern.Length; i++)
            {
                if (pattern[i] != escapeCharacter)
                {
                    continue;
                }

                // A trailing escape character has nothing left to escape.
                if (i == pattern.Length - 1)
                {
                    return false;
                }

                // The escaped character cannot introduce a second escape.
                i++;
            }

            return true;
        }

        private static string StringLiteralValue(SqlExpr expression)
        {
            // Raw literal text is decoded by TSqlStringLiteral.ReadValue. A SqlNLiteralExpr is
            // handled by its own branch, and any other expression gives null.
            return expression is SqlLiteralExpr { Literal.Kind: LiteralKind.Character or LiteralKind.NLiteral } literal
                ? TSqlStringLiteral.ReadValue(literal.GetLiteral(LiteralFormat.Raw))
                : expression is SqlNLiteralExpr national
                    ? TSqlStringLiteral.ReadValue(national.GetLiteral(LiteralFormat.Raw))
                    : null;
        }
    }
}
