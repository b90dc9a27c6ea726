/*
 * Parses the rest of an SQL comparison after its left operand. It reads an operator token, then an
 * optional second token from =, > or <, then an optional quantifier from _ALL, _ANY_ or _SOME,
 * then a right operand that RightExpression reads and AddExpression extends.
 * ComparisonOperatorToken supplies the first token. ComparisonExpressions then backtracks over the
 * optional tokens, trying each listed alternative before the case where the token is absent, until
 * a right operand parses. The local helpers share the cursor and write matched tokens into
 * captured locals, which CreateComparisonOperation receives on success.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : Zenletia.Common.Tools.Parser.BaseParser<SqlSource>, ISqlParser
    {
        /// <summary>
        /// Returns null when the operator or every right-operand attempt fails. In the built node,
        /// suffixToken and quantifierToken are null where that part was absent.
        /// </summary>
        protected virtual SqlExpr ComparisonExpressions(SqlExpr l, in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            int suffix = 0;
            int quantifier = 0;
            Token operatorToken = null;
            Token suffixToken = null;
            Token quantifierToken = null;
            SqlExpr right = null;
            // An index equal to the array length in suffix or quantifier means "no token here",
            // and that is the last alternative tried.
            var suffixes = new[] { Tokens._EQ, Tokens._GT, Tokens._LT };
            var quantifiers = new[] { Tokens._ALL, Tokens._ANY_, Tokens._SOME };

            // Tests the current token against the suffixes from start onward without advancing,
            // and the first match sets suffixToken and returns its index. If none match, the
            // position is restored so the token stays unconsumed, suffixToken is cleared, and the
            // length is returned. For example, with current token '=' and start 1, both GT and LT
            // fail, so 3 is returned.
            int MatchSuffix(ref CursorForFragment<Token> position, int start)
            {
                for (int index = start; index < suffixes.Length; index++)
                {
                    Token current = position.c.Value;
                    if (current is not null && current.MλMatch<RObjectType>(suffixes[index], this, default(RObjectType)))
                    {
                        this.MλMatched(current);
                        suffixToken = current;
                        return index;
                    }
                    this.MλFailed(current);
                }
                position.c.Restore();
                suffixToken = null;
                return suffixes.Length;
            }

            // Same scheme as MatchSuffix, but over the quantifiers and setting quantifierToken.
            int MatchQuantifier(ref CursorForFragment<Token> position, int start)
            {
                for (int index = start; index < quantifiers.Length; index++)
                {
                    Token current = position.c.Value;
                    if (current is not null && current.MλMatch<RObjectType>(quantifiers[index], this, default(RObjectType)))
                    {
                        this.MλMatched(current);
                        quantifierToken = current;
                        return index;
                    }
                    this.MλFailed(current);
                }
                position.c.Restore();
                quantifierToken = null;
                return quantifiers.Length;
            }

            // Parses the right operand in two committed steps, each rolled back on failure.
            // RightExpression reads a term, and AddExpression receives that term as its left side.
            // SyncParent runs only after both steps succeed.
            bool ParseRight(ref CursorForFragment<Token> position)
            {
                position.c.Save();
                Fragment<Token> fragment = position.c.CreateFragment();
                SqlExpr parsed = this.RightExpression(in fragment);
                if (MatcherOps.MλIsFail(parsed))
                {
                    position.c.Rollback();
                    return false;
                }
                position.c.Sync();
                position.c.Commit();
                right = parsed;
                position.c.Save();
                fragment = position.c.CreateFragment();
                SqlExpr added = this.AddExpression(right, in fragment);
                if (MatcherOps.MλIsFail(added))
                {
                    position.c.Rollback();
                    return false;
                }
                position.c.Sync();
                position.c.Commit();
                right = added;
                position.c.SyncParent();
                return true;
            }

            // When MλAlloc returns false, the operator step and the first quantifier attempt are
            // skipped, and the loop begins at the retry of further quantifiers.
            bool resume = !s.MλAlloc(ref cursor);
            if (!resume)
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                Token parsed = this.ComparisonOperatorToken(in fragment);
                if (MatcherOps.MλIsFail(parsed))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                operatorToken = parsed;
                cursor.c.Save();
                // An operator at the end of input gets no suffix, and suffix is set to the length
                // so that the later suffix retry ends at once.
                if (cursor.c.MoveNext())
                {
                    suffix = MatchSuffix(ref cursor, 0);
                }
                else
                {
                    cursor.c.Restore();
                    suffix = suffixes.Length;
                }
            }

            // For the current suffix, each pass tries the first matching quantifier, then the
            // later ones, then no quantifier. After that the next suffix choice is tried, until
            // every choice, including none, is spent.
            while (true)
            {
                if (!resume)
                {
                    cursor.c.Save();
                    if (cursor.c.MoveNext())
                    {
                        quantifier = MatchQuantifier(ref cursor, 0);
                    }
                    else
                    {
                        cursor.c.Restore();
                        quantifier = quantifiers.Length;
                    }
                    if (ParseRight(ref cursor))
                    {
                        return CreateComparisonOperation(l, operatorToken, suffixToken, quantifierToken, right);
                    }
                }
                resume = false;
                while (quantifier < quantifiers.Length)
                {
                    cursor.c.Restore();
                    // Starting after the last index means each quantifier is tried at most once
                    // per suffix. When none remain, the position is restored, so ParseRight reads
                    // the operand with no quantifier.
                    quantifier = MatchQuantifier(ref cursor, quantifier + 1);
                    if (ParseRight(ref cursor))
                    {
                        return CreateComparisonOperation(l, operatorToken, suffixToken, quantifierToken, right);
                    }
                }
                cursor.c.Rollback();
                // If suffix is at the length, the no-suffix case has just failed too, so the
                // comparison fails and the cursor returns to rootIndex.
                if (suffix == suffixes.Length)
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                cursor.c.Restore();
                // Take '> = ALL x' as an example. If no right operand parses after '=',
                // MatchSuffix from index 1 finds neither GT nor LT, returns 3, and the next pass
                // retries with '=' unconsumed.
                suffix = MatchSuffix(ref cursor, suffix + 1);
            }
        }

        /// <summary>
        /// Returns the first token in operators that matches the current token, or null when there
        /// is no token or nothing matches.
        /// </summary>
        protected virtual Token ComparisonOperatorToken(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default;
            int rootIndex = 0;
            int first = 0;
            var operators = new[]
            {
                Tokens._EQ,
                Tokens._GT,
                Tokens._GTEQ,
                Tokens._LT,
                Tokens._LTEQ,
                Tokens._DIF,
                Tokens._NOTEQ,
                Tokens._EXCLAMATIONMARK
            };
            // On a fresh cursor, the first token is read and a mark saved. Otherwise the saved
            // position is restored and the search starts at index 1, skipping _EQ.
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                cursor.c.Save();
            }
            else
            {
                cursor.c.Restore();
                first = 1;
            }
            for (int index = first; index < operators.Length; index++)
            {
                Token current = cursor.c.Value;
                if (current is not null && current.MλMatch<RObjectType>(operators[index], this, default(RObjectType)))
                {
                    this.MλMatched(current);
                    Token result = cursor.c.Value;
                    cursor.c.SyncParent();
                    return result;
                }
                this.MλFailed(current);
            }
            // No operator matched, so the mark is rolled back and the cursor is reset to
            // rootIndex.
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
    }
}
