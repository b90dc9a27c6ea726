/*
 * Parses several table-definition clauses from a token stream: ON COMMIT with a PRESERVE ROWS or
 * DELETE ROWS action, CLUSTER BY with a parenthesized expression list, a table element, a LIKE
 * clause with its options, and a single INCLUDE or EXCLUDE keyword. Every rule uses the same
 * cursor protocol. It allocates a cursor from the incoming fragment, records its root index, and
 * steps through tokens with MoveNext, testing each with MλMatch and reporting the result through
 * MλMatched or MλFailed. A nested rule runs on a fragment created after Save; its failure is
 * undone with Rollback, and its success is kept with Sync and Commit. A successful rule calls
 * SyncParent before building its node, and any failure ends in Reset(rootIndex) and a null result.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using FailAny = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using FailNullable = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using RuntimeOps = Zenletia.Matchine.Runtime.MatcherOps;
using Token = Zenletia.Parsers.Coco.Token;

namespace Miberia.AnsiSql.Parser;

public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
{
    /// <summary>
    /// Matches ON, then COMMIT, then a CommitAction, and builds the node from both keyword tokens
    /// and the action. A mismatch at any of the three steps leaves the cursor reset and returns
    /// null.
    /// </summary>
    protected SqlCreateTableOnCommit OnCommit(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var rootIndex = 0;
        // When MλAlloc fails the whole body is skipped, and only the final reset runs, with
        // rootIndex still 0.
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                // A null current token, such as the position past the end of input, counts as a
                // mismatch and is still reported through MλFailed.
                if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._ON, this, default))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    var onToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._COMMIT, this, default))
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            var commitToken = cursor.c.Value;
                            // Save marks the position just after COMMIT, so a failed CommitAction
                            // rolls back only its own tokens and the two keywords stay consumed
                            // until the final reset.
                            cursor.c.Save();
                            var fragment = cursor.c.CreateFragment();
                            var action = CommitAction(in fragment);
                            if (FailAny.MλIsFail(action))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                // Sync and Commit adopt the position the nested rule reached, and
                                // SyncParent then hands that position back to the fragment this
                                // rule was called with, so the caller continues after the action.
                                cursor.c.Sync();
                                cursor.c.Commit();
                                cursor.c.SyncParent();
                                return CreateOnCommit(onToken, commitToken, action);
                            }
                        }
                    }
                }
            }
        }

        // Reaching this line means some step failed; Reset returns to the root index recorded at
        // allocation, so the caller sees no tokens consumed.
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Matches ClusterStart, then BY, then a parenthesized, comma-separated list of expressions,
    /// then a closing parenthesis. For "CLUSTER BY (a, b)", expressions receives a and b, and
    /// commas receives the separator token between them.
    /// </summary>
    protected virtual SqlClusterBy ClusterBy(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var rootIndex = 0;
        // Both lists start null and are filled only by the Seq call below through its ref
        // parameters.
        IList<SqlExpr> expressions = null;
        IList<Token> commas = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            // ClusterStart consumes only the CLUSTER keyword, so BY is matched here as a separate
            // token after its result is committed.
            var clusterStart = ClusterStart(in fragment);
            if (FailAny.MλIsFail(clusterStart))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._BY, this, default))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        var byToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default))
                            {
                                MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                MλMatched(cursor.c.Value);
                                var leftParen = cursor.c.Value;
                                // A fresh Save before the list lets a failed list roll back to
                                // just after the left parenthesis.
                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                // Seq calls Expression on each element and expects Tokens._COMMA
                                // between elements; the bounds 1 and int.MaxValue are passed as
                                // the limits on how many expressions are accepted.
                                if (FailNullable.MλIsFail<bool>(Seq<SqlExpr, SqlParser>(this, ref fragment,
                                        static (p, element) => p.Expression(in element),
                                        Tokens._COMMA, ref expressions, ref commas, false, 1, int.MaxValue)))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    if (cursor.c.MoveNext())
                                    {
                                        if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default))
                                        {
                                            MλFailed(cursor.c.Value);
                                        }
                                        else
                                        {
                                            MλMatched(cursor.c.Value);
                                            var rightParen = cursor.c.Value;
                                            // No Sync or Commit is needed before SyncParent,
                                            // because the closing parenthesis was consumed
                                            // directly on this cursor and not through a nested
                                            // fragment.
                                            cursor.c.SyncParent();
                                            return CreateClusterBy(clusterStart, byToken, leftParen, expressions, commas, rightParen);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Matches the single CLUSTER token and wraps it through CreateClusterOption; any other token
    /// gives a reset and null.
    /// </summary>
    protected virtual SqlClusterStart ClusterStart(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var rootIndex = 0;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._CLUSTER, this, default))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    var clusterToken = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateClusterOption(clusterToken);
                }
            }
        }

        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Tries two two-token alternatives in order, PRESERVE ROWS and then DELETE ROWS, and builds
    /// the matching action node. ROWS is checked separately in each branch, so "PRESERVE" followed
    /// by anything else falls through to the DELETE attempt.
    /// </summary>
    protected virtual ISqlCommitAction CommitAction(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var rootIndex = 0;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._PRESERVE, this, default))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    var preserveToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._ROWS, this, default))
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            var rowsToken = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreatePreserveAction(preserveToken, rowsToken);
                        }
                    }
                }
            }
        }

        // Resetting between the alternatives makes the DELETE branch test the same first token the
        // PRESERVE branch tested, instead of the token after it.
        cursor.c.Reset(rootIndex);

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._DELETE, this, default))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    var deleteToken = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._ROWS, this, default))
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            var rowsToken = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateDeleteAction(deleteToken, rowsToken);
                        }
                    }
                }
            }
        }

        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Tries four alternatives on the same starting position, in this order: table constraint,
    /// period definition, LIKE clause, and column definition. The first one that succeeds is
    /// returned as is, so when two alternatives could both accept the input, the earlier one wins.
    /// </summary>
    protected virtual ISqlTableElement TableElement(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var rootIndex = 0;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            var constraint = TableConstraintDefinition(in fragment);
            if (FailAny.MλIsFail(constraint))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return constraint;
            }
        }

        // Each alternative starts from a reset cursor, so a partial match by an earlier
        // alternative leaves no tokens consumed.
        cursor.c.Reset(rootIndex);

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            var period = TablePeriodDefinition(in fragment);
            if (FailAny.MλIsFail(period))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return period;
            }
        }

        cursor.c.Reset(rootIndex);

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            var likeClause = LikeClause(in fragment);
            if (FailAny.MλIsFail(likeClause))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return likeClause;
            }
        }

        cursor.c.Reset(rootIndex);

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            var fragment = cursor.c.CreateFragment();
            // The column definition is tried last, after every keyword-led alternative above has
            // failed.
            var column = ColumnDefinition(in fragment, true);
            if (FailAny.MλIsFail(column))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return column;
            }
        }

        // Null here means none of the four alternatives matched at this position.
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Matches LIKE and a Name, then any number of LikeClauseOption entries, and builds the clause
    /// from the keyword, the name and the options.
    /// </summary>
    protected virtual SqlTableLikeClause LikeClause(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var rootIndex = 0;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(Tokens._LIKE, this, default))
                {
                    MλFailed(cursor.c.Value);
                }
                else
                {
                    MλMatched(cursor.c.Value);
                    var likeToken = cursor.c.Value;
                    cursor.c.Save();
                    var fragment = cursor.c.CreateFragment();
                    var name = Name(in fragment);
                    if (FailAny.MλIsFail(name))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        // options is assigned only through AddBinding, so when no option matches,
                        // CreateLikeClause receives null and not an empty list.
                        IList<SqlTableLikeClauseOption> options = null;
                        // Because options was just set to null, length always starts at 0 here.
                        var length = options == null
                            ? 0
                            : options.Count;
                        // The loop stops at the first position where LikeClauseOption fails. The
                        // Rollback there returns the cursor to the start of that attempt, so
                        // tokens after the last good option stay unconsumed for the caller.
                        while (true)
                        {
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            var option = LikeClauseOption(in fragment);
                            if (FailAny.MλIsFail(option))
                            {
                                cursor.c.Rollback();
                                break;
                            }

                            cursor.c.Sync();
                            cursor.c.Commit();
                            // After each accepted option, length is refreshed to the current
                            // count; for "INCLUDING IDENTITY EXCLUDING DEFAULTS" it ends at 2.
                            RuntimeOps.AddBinding<SqlTableLikeClauseOption, SqlTableLikeClauseOption>(ref options, option);
                            length = options == null
                                ? 0
                                : options.Count;
                        }

                        // SetLength receives the count taken after the last successful AddBinding.
                        RuntimeOps.SetLength(options, length);
                        cursor.c.SyncParent();
                        return CreateLikeClause(likeToken, name, options);
                    }
                }
            }
        }

        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Matches one two-token option whose first token is INCLUDING or EXCLUDING and whose second is
    /// IDENTITY, DEFAULTS or GENERATED. It tries three nearly identical blocks, one per second
    /// keyword, and returns the option built from both tokens. For "EXCLUDING DEFAULTS", the
    /// IDENTITY block fails, and the DEFAULTS block then returns CreateDefaultsOption with the
    /// EXCLUDING and DEFAULTS tokens.
    /// </summary>
    protected virtual SqlTableLikeClauseOption LikeClauseOption(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var rootIndex = 0;

        var allocated = s.MλAlloc(ref cursor);
        if (allocated)
        {
            rootIndex = cursor.c.RootIndex;
        }

        // When allocation fails, the short-circuit skips MoveNext, matched stays false, and
        // restore starts true.
        if (!allocated || cursor.c.MoveNext())
        {
            var matched = false;
            var restore = !allocated;
            if (allocated)
            {
                // Save marks the first token, so Restore can bring the cursor back to it before
                // EXCLUDING is tested.
                cursor.c.Save();
                matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._INCLUDING, this, default);
                if (matched)
                {
                    MλMatched(cursor.c.Value);
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }

            var excludingTried = false;
            // The loop makes at most two passes: one checking the follower of INCLUDING and, if
            // EXCLUDING matches, one checking the follower of EXCLUDING. For "INCLUDING DEFAULTS"
            // in this block, IDENTITY fails, Restore returns to INCLUDING, EXCLUDING then fails on
            // that token, and the loop breaks.
            while (true)
            {
                if (matched)
                {
                    var keyword = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._IDENTITY, this, default))
                        {
                            MλMatched(cursor.c.Value);
                            var identityToken = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateIdentityOption(keyword, identityToken);
                        }

                        MλFailed(cursor.c.Value);
                    }

                    // Setting restore sends the cursor back to the saved first token, so the
                    // EXCLUDING test looks at the keyword position and not at the mismatched
                    // follower.
                    restore = true;
                }

                if (restore)
                {
                    cursor.c.Restore();
                }

                // Once the EXCLUDING path has been followed and its follower also failed, this
                // block gives up.
                if (excludingTried)
                {
                    break;
                }

                excludingTried = true;
                // No MoveNext precedes this test, so EXCLUDING is matched against the same token
                // that was tested for INCLUDING.
                matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._EXCLUDING, this, default);
                if (!matched)
                {
                    MλFailed(cursor.c.Value);
                    break;
                }

                MλMatched(cursor.c.Value);
            }

            // Rollback discards the position saved at the start of this block before the reset for
            // the next block.
            cursor.c.Rollback();
        }

        // The reset lets the DEFAULTS block start again from the option's first token.
        cursor.c.Reset(rootIndex);

        allocated = s.MλAlloc(ref cursor);
        if (allocated)
        {
            rootIndex = cursor.c.RootIndex;
        }

        // This block follows the same steps as the IDENTITY block, with DEFAULTS as the required
        // second token.
        if (!allocated || cursor.c.MoveNext())
        {
            var matched = false;
            var restore = !allocated;
            if (allocated)
            {
                cursor.c.Save();
                matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._INCLUDING, this, default);
                if (matched)
                {
                    MλMatched(cursor.c.Value);
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }

            var excludingTried = false;
            while (true)
            {
                if (matched)
                {
                    var keyword = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DEFAULTS, this, default))
                        {
                            MλMatched(cursor.c.Value);
                            var defaultsToken = cursor.c.Value;
                            cursor.c.SyncParent();
                            // The keyword token passed here is whichever of INCLUDING or EXCLUDING
                            // led to the match.
                            return CreateDefaultsOption(keyword, defaultsToken);
                        }

                        MλFailed(cursor.c.Value);
                    }

                    restore = true;
                }

                if (restore)
                {
                    cursor.c.Restore();
                }

                if (excludingTried)
                {
                    break;
                }

                excludingTried = true;
                matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._EXCLUDING, this, default);
                if (!matched)
                {
                    MλFailed(cursor.c.Value);
                    break;
                }

                MλMatched(cursor.c.Value);
            }

            cursor.c.Rollback();
        }

        // The reset lets the GENERATED block start again from the option's first token.
        cursor.c.Reset(rootIndex);

        allocated = s.MλAlloc(ref cursor);
        if (allocated)
        {
            rootIndex = cursor.c.RootIndex;
        }

        // This block follows the same steps as the first block, with GENERATED as the required
        // second token.
        if (!allocated || cursor.c.MoveNext())
        {
            var matched = false;
            var restore = !allocated;
            if (allocated)
            {
                cursor.c.Save();
                matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._INCLUDING, this, default);
                if (matched)
                {
                    MλMatched(cursor.c.Value);
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }

            var excludingTried = false;
            while (true)
            {
                if (matched)
                {
                    var keyword = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._GENERATED, this, default))
                        {
                            MλMatched(cursor.c.Value);
                            var generatedToken = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateGeneratedOption(keyword, generatedToken);
                        }

                        MλFailed(cursor.c.Value);
                    }

                    restore = true;
                }

                if (restore)
                {
                    cursor.c.Restore();
                }

                if (excludingTried)
                {
                    break;
                }

                excludingTried = true;
                matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._EXCLUDING, this, default);
                if (!matched)
                {
                    MλFailed(cursor.c.Value);
                    break;
                }

                MλMatched(cursor.c.Value);
            }

            cursor.c.Rollback();
        }

        // Null here means none of the three blocks matched, which ends the option loop in
        // LikeClause.
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Matches one token that is either INCLUDE or EXCLUDE and converts it through
    /// ToIncludeExcludeKeyword. Both keywords are tested against the same token, since no MoveNext
    /// happens between the two checks.
    /// </summary>
    protected virtual SqlIncludeExcludeKeyword IncludeExcludeKeywords(in Fragment<Token> s)
    {
        var cursor = default(CursorForFragment<Token>);
        var rootIndex = 0;
        var allocated = s.MλAlloc(ref cursor);
        if (allocated)
        {
            rootIndex = cursor.c.RootIndex;
        }

        if (!allocated || cursor.c.MoveNext())
        {
            bool matched;
            if (allocated)
            {
                // Save marks the token before the first test, so the Rollback at the end can undo
                // the MoveNext when neither keyword matches.
                cursor.c.Save();
                matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._INCLUDE, this, default);
                if (!matched)
                {
                    MλFailed(cursor.c.Value);
                }
            }
            else
            {
                cursor.c.Restore();
                matched = false;
            }

            if (!matched)
            {
                // This check runs only when INCLUDE did not match, so a token matching INCLUDE is
                // never also tested as EXCLUDE.
                matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._EXCLUDE, this, default);
                if (!matched)
                {
                    MλFailed(cursor.c.Value);
                }
            }

            if (matched)
            {
                MλMatched(cursor.c.Value);
                var keyword = cursor.c.Value;
                // The single matched token is the whole result, so SyncParent hands back a
                // position just one token further on.
                cursor.c.SyncParent();
                return ToIncludeExcludeKeyword(keyword);
            }

            cursor.c.Rollback();
        }

        // After a mismatch, the reset leaves the caller's position as it was on entry.
        cursor.c.Reset(rootIndex);
        return null;
    }
}
