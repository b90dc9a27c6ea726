/*
 * Parses several DB2 routine-option clauses and data-filter options from a token fragment. Each
 * method is one grammar rule: it returns a built AST node, or null on a miss (a default Choice for
 * LiteralOrExpressionAs), with the cursor reset to the root it started from. Every rule allocates
 * a cursor over the incoming fragment and walks tokens with MoveNext and keyword matches. Nested
 * parts go to other rules through a fresh fragment made at the current cursor position.
 * Alternatives are tried in a fixed order: saved positions are restored or rolled back on a miss,
 * and a hit is synced back to the parent before the node is built.
 */
using Miberia.DB2.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser : SqlParser
    {
        /// <summary>
        /// Matches DISALLOW PARALLEL or ALLOW PARALLEL, trying DISALLOW first. The leading keyword
        /// lands in allowToken either way, so CreateParallelClause receives whichever of the two
        /// matched. For ALLOW PARALLEL, the DISALLOW test fails without a restore. The loop then
        /// tests ALLOW on the same first token, and the next pass consumes PARALLEL.
        /// </summary>
        protected virtual Db2ParallelClause ParallelClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            // Initialised to default so the cursor is definitely assigned for the code after the
            // allocation branch.
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Start index of the allocated cursor; the failure exits pass it to Reset so the
            // caller's position is rewound.
            int root = 0;
            // allowTried limits the ALLOW alternative to a single attempt, so the loop runs at
            // most two passes. restore records whether the cursor has moved off the saved first
            // token and must be put back before the next keyword test.
            bool allowTried = false;
            bool allowMatched = false;
            bool restore = true;
            Zenletia.Parsers.Coco.Token allowToken = null;
            Zenletia.Parsers.Coco.Token parallelToken = null;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                // An empty fragment cannot hold either keyword; nothing has been saved yet, so
                // Reset alone is enough.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }
                // Saved after the first MoveNext, so a later Restore puts the cursor back onto the
                // first keyword with Value set. That is why the ALLOW test reads Value without
                // advancing again.
                cursor.c.Save();
                restore = false;
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DISALLOW, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    allowMatched = true;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            while (true)
            {
                if (allowMatched)
                {
                    // The current token is DISALLOW on the first pass or ALLOW on the second; it
                    // is recorded before MoveNext moves past it.
                    allowToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._PARALLEL, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                        {
                            MλMatched(cursor.c.Value);
                            parallelToken = cursor.c.Value;
                            // SyncParent runs before the node is built, as on every successful
                            // exit in this file.
                            cursor.c.SyncParent();
                            return CreateParallelClause(allowToken, parallelToken);
                        }
                        MλFailed(cursor.c.Value);
                    }
                    // A missing or wrong second keyword leaves the cursor past the first one, so
                    // it must be restored before any other alternative is tested.
                    restore = true;
                }
                if (restore)
                {
                    cursor.c.Restore();
                }
                // Both DISALLOW and ALLOW have now been attempted.
                if (allowTried)
                {
                    break;
                }
                allowTried = true;
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ALLOW, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    allowMatched = true;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                    // The first token is neither keyword, so no alternative is left.
                    break;
                }
            }
            // Rollback pairs with the Save taken on the first token, then Reset rewinds to root.
            cursor.c.Rollback();
            cursor.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Wraps the SqlDispatchClause from DispatchClauseRoutine in a Db2DispatchClause. The
        /// sub-rule parses a fragment cut at the current cursor position, and its failure is
        /// detected with MλIsFail rather than a null test.
        /// </summary>
        protected virtual Db2DispatchClause DispatchClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                // The nested rule works on its own fragment starting where this cursor stands.
                Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                SqlDispatchClause dispatch = DispatchClauseRoutine(ref fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(dispatch))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    // On success, Sync, Commit and SyncParent run in this order. It is the same
                    // sequence each delegating step in this file uses before returning.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateDispatchClause(dispatch);
                }
            }
            cursor.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Matches SECURED, optionally preceded by NOT. Unlike ParallelClause, the Save comes
        /// before the first MoveNext, so after a Restore the loop must call MoveNext again to reach
        /// the first token. Tracing plain SECURED: the NOT test fails and trySecured stays false.
        /// The cursor is then restored and notToken cleared, and the second pass reads SECURED as
        /// the first token. The result is a clause with a null notToken.
        /// </summary>
        protected virtual Db2SecuredClause SecuredClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            bool optionalDone = false;
            bool trySecured = false;
            Zenletia.Parsers.Coco.Token notToken = null;
            Zenletia.Parsers.Coco.Token securedToken = null;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                // An empty fragment sets both flags, so the loop's MoveNext also fails and the
                // rule leaves through the failure path after one pass.
                if (!cursor.c.MoveNext())
                {
                    optionalDone = true;
                    trySecured = true;
                }
                else if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._NOT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    notToken = cursor.c.Value;
                    trySecured = true;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            while (true)
            {
                // Advances one token from wherever the cursor sits: past NOT on the first pass, or
                // from the saved start on the retry.
                if (trySecured && cursor.c.MoveNext())
                {
                    if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._SECURED, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        securedToken = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateSecuredClause(notToken, securedToken);
                    }
                    MλFailed(cursor.c.Value);
                }
                if (optionalDone)
                {
                    break;
                }
                // Either NOT never matched, or NOT matched but SECURED did not follow. Retry from
                // the saved start with NOT treated as absent; optionalDone limits this to a single
                // retry.
                cursor.c.Restore();
                optionalDone = true;
                notToken = null;
                trySecured = true;
            }
            cursor.c.Rollback();
            cursor.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Requires INHERIT ISOLATION LEVEL followed by WITH LOCK REQUEST or WITHOUT LOCK REQUEST.
        /// The three-keyword prefix has no alternatives, so a mismatch there resets to root and
        /// returns null without a Rollback, since nothing has been saved yet. The tail uses the
        /// same two-attempt loop as ParallelClause, trying WITH before WITHOUT.
        /// </summary>
        protected virtual Db2InheritIsolation InheritIsolation(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            bool withoutTried = false;
            bool withMatched = false;
            bool restore = true;
            Zenletia.Parsers.Coco.Token inheritToken = null;
            Zenletia.Parsers.Coco.Token isolationToken = null;
            Zenletia.Parsers.Coco.Token levelToken = null;
            Zenletia.Parsers.Coco.Token withToken = null;
            Zenletia.Parsers.Coco.Token lockToken = null;
            Zenletia.Parsers.Coco.Token requestToken = null;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._INHERIT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                MλMatched(cursor.c.Value);
                inheritToken = cursor.c.Value;
                // Each prefix keyword must be followed by another token; running out at any point
                // fails the whole clause.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._ISOLATION, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                MλMatched(cursor.c.Value);
                isolationToken = cursor.c.Value;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }
                if (cursor.c.Value is null || !cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._LEVEL, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλFailed(cursor.c.Value);
                    cursor.c.Reset(root);
                    return null;
                }
                MλMatched(cursor.c.Value);
                levelToken = cursor.c.Value;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(root);
                    return null;
                }
                // Only the fourth token's position is saved. A failed WITH tail is restored to it
                // and WITHOUT is tested there, while the matched prefix stays behind the cursor.
                cursor.c.Save();
                restore = false;
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    withMatched = true;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            while (true)
            {
                if (withMatched)
                {
                    // Holds WITH or WITHOUT, whichever opened this attempt. CreateInheritIsolation
                    // learns which form was parsed only from this token.
                    withToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._LOCK, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                        {
                            MλMatched(cursor.c.Value);
                            lockToken = cursor.c.Value;
                            if (cursor.c.MoveNext())
                            {
                                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._REQUEST, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                                {
                                    MλMatched(cursor.c.Value);
                                    requestToken = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    return CreateInheritIsolation(inheritToken, isolationToken, levelToken, withToken, lockToken, requestToken);
                                }
                                MλFailed(cursor.c.Value);
                            }
                        }
                        else
                        {
                            MλFailed(cursor.c.Value);
                        }
                    }
                    // Any missing or mismatched LOCK or REQUEST ends up here. For INHERIT
                    // ISOLATION LEVEL WITH LOCK with no further tokens, the restore returns to
                    // WITH and the WITHOUT test fails. The rule then returns null.
                    restore = true;
                }
                if (restore)
                {
                    cursor.c.Restore();
                }
                if (withoutTried)
                {
                    break;
                }
                withoutTried = true;
                // Tested on the saved fourth token, either directly after a failed WITH match or
                // after the restore above.
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._WITHOUT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    withMatched = true;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                    break;
                }
            }
            // Rollback pairs with the Save on the fourth token; Reset then also rewinds the
            // consumed prefix.
            cursor.c.Rollback();
            cursor.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Ordered choice between DataFilter and IndexExploitation; the first to succeed is
        /// returned as is, so both result types must convert to Db2DataFilterOptions. Each
        /// alternative allocates its own cursor from s at the same root. IndexExploitation
        /// therefore sees the input from the start when FILTER USING fails. Returns null when
        /// neither matches.
        /// </summary>
        protected virtual Db2DataFilterOptions DataFilterOptions(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            Fragment<Zenletia.Parsers.Coco.Token> fragment;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Db2DataFilter filter = DataFilter(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(filter))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return filter;
                }
            }
            // Reset between alternatives so the second one starts at root again, even if the first
            // consumed tokens before failing.
            cursor.c.Reset(root);
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Db2IndexExploitation exploitation = IndexExploitation(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(exploitation))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return exploitation;
                }
            }
            cursor.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Matches EXPRESSION AS followed by a name parsed by Name. Save is taken only before the
        /// Name call, so only that failure rolls back; a missing keyword just falls through to
        /// Reset(root) and null.
        /// </summary>
        protected virtual Db2ExpressionAs ExpressionAs(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            Zenletia.Parsers.Coco.Token expressionToken = null;
            Zenletia.Parsers.Coco.Token asToken = null;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._EXPRESSION, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        expressionToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._AS, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                asToken = cursor.c.Value;
                                cursor.c.Save();
                                Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                                // Name takes the fragment by ref, unlike the in parameters used by
                                // the rules in this file.
                                SqlName name = Name(ref fragment);
                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    cursor.c.SyncParent();
                                    return CreateExpressionAs(expressionToken, asToken, name);
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Tries a literal first and ExpressionAs second, wrapping whichever wins in Choice. When
        /// neither matches, a default Choice is returned instead of null.
        /// </summary>
        protected virtual Choice<SqlLiteralExpr, Db2ExpressionAs> LiteralOrExpressionAs(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            Fragment<Zenletia.Parsers.Coco.Token> fragment;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SqlExpr expression = LiteralExpression(ref fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(expression))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // LiteralExpression returns an SqlExpr, so the result is accepted only as an
                    // SqlLiteralExpr. Any other expression, though already committed, is dropped,
                    // and control falls through to Reset(root) and the ExpressionAs branch.
                    SqlLiteralExpr literal = expression as SqlLiteralExpr;
                    if (!(literal is null))
                    {
                        cursor.c.SyncParent();
                        return (Choice<SqlLiteralExpr, Db2ExpressionAs>)literal;
                    }
                }
            }
            cursor.c.Reset(root);
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                Db2ExpressionAs expressionAs = ExpressionAs(in fragment);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(expressionAs))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return (Choice<SqlLiteralExpr, Db2ExpressionAs>)expressionAs;
                }
            }
            cursor.c.Reset(root);
            return default(Choice<SqlLiteralExpr, Db2ExpressionAs>);
        }
        /// <summary>
        /// Matches FILTER USING followed by whatever Expression parses, and builds the node from
        /// both keyword tokens and that expression. A missing USING, or no valid expression after
        /// it, leaves the rule returning null with the cursor reset to root.
        /// </summary>
        protected virtual Db2DataFilter DataFilter(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            Zenletia.Parsers.Coco.Token filterToken = null;
            Zenletia.Parsers.Coco.Token usingToken = null;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._FILTER, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        filterToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._USING, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                usingToken = cursor.c.Value;
                                cursor.c.Save();
                                Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                                // A full Expression is accepted here, unlike
                                // LiteralOrExpressionAs, which limits the first alternative to a
                                // literal.
                                SqlExpr expression = Expression(ref fragment);
                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(expression))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    cursor.c.SyncParent();
                                    return CreateDataFilter(filterToken, usingToken, expression);
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(root);
            return null;
        }
        /// <summary>
        /// Matches WHEN KEY (expr) USE name (expr) as a strict sequence with no alternatives. Each
        /// nested part is parsed in its own fragment under a Save that is committed on success or
        /// rolled back on failure. Any miss falls through to Reset(root) and null.
        /// </summary>
        protected virtual Db2ExploitationRule ExploitationRule(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int root = 0;
            Zenletia.Parsers.Coco.Token whenToken = null;
            Zenletia.Parsers.Coco.Token keyToken = null;
            SqlParenthesizedExpr keyExpression = null;
            Zenletia.Parsers.Coco.Token useToken = null;
            SqlParenthesizedExpr useExpression = null;
            if (s.MλAlloc(ref cursor))
            {
                root = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value is null || !cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._WHEN, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        whenToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value is null || !cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._KEY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                keyToken = cursor.c.Value;
                                cursor.c.Save();
                                Fragment<Zenletia.Parsers.Coco.Token> fragment = cursor.c.CreateFragment();
                                // The base call runs the SqlParser implementation even if a
                                // derived parser overrides ParenthesizedValueExpression. Its
                                // SqlExpr result must still prove to be an SqlParenthesizedExpr
                                // below.
                                SqlExpr keyValue = base.ParenthesizedValueExpression(ref fragment);
                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(keyValue))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    // A value that is not parenthesized casts to null and fails
                                    // the rule. The Commit just made is not undone; only the final
                                    // Reset(root) rewinds.
                                    keyExpression = keyValue as SqlParenthesizedExpr;
                                    if (!(keyExpression is null) && cursor.c.MoveNext())
                                    {
                                        if (cursor.c.Value is null || !cursor.c.Value.MλMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Miberia.AnsiSql.Parser.Tokens._USE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                                        {
                                            MλFailed(cursor.c.Value);
                                        }
                                        else
                                        {
                                            MλMatched(cursor.c.Value);
                                            useToken = cursor.c.Value;
                                            cursor.c.Save();
                                            fragment = cursor.c.CreateFragment();
                                            SqlName name = Name(ref fragment);
                                            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name))
                                            {
                                                cursor.c.Rollback();
                                            }
                                            else
                                            {
                                                cursor.c.Sync();
                                                cursor.c.Commit();
                                                // A fresh Save and fragment for the USE value,
                                                // because the Save taken before Name has already
                                                // been committed.
                                                cursor.c.Save();
                                                fragment = cursor.c.CreateFragment();
                                                SqlExpr useValue = base.ParenthesizedValueExpression(ref fragment);
                                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(useValue))
                                                {
                                                    cursor.c.Rollback();
                                                }
                                                else
                                                {
                                                    cursor.c.Sync();
                                                    cursor.c.Commit();
                                                    // Same rule as for the KEY value: only an
                                                    // SqlParenthesizedExpr completes the clause.
                                                    useExpression = useValue as SqlParenthesizedExpr;
                                                    if (!(useExpression is null))
                                                    {
                                                        cursor.c.SyncParent();
                                                        // The name after USE is passed between the two
                                                        // parenthesized expressions, in the same order as
                                                        // the tokens.
                                                        return CreateExploitationRule(whenToken, keyToken, keyExpression, useToken, name, useExpression);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached by every miss in the sequence, whether a keyword mismatch, an early end of
            // tokens, or a failed nested rule.
            cursor.c.Reset(root);
            return null;
        }
    }
}
