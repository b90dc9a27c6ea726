/*
 * Parses two top-level statement forms of the script from a token fragment. Each method tries its
 * alternatives in order on one cursor and resets it to the fragment's root index between attempts.
 * RepeatPreviousStatement accepts an equals token, optionally followed by an integer constant;
 * otherwise it falls back to error recovery that yields a semicolon statement. SetStatement first
 * hands the tokens after the SET keyword to the three-argument SetStatement overload, then retries
 * without the keyword, and only after that tries SET followed by SetVariableStatement. Both
 * methods return null when nothing matches.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Script.Parser
{
    public partial class TdsParser
    {
        /// <summary>
        /// Returns a statement built by CreateRepeatPreviousStatement, a recovered
        /// TdsStatementSColon, or null; point is passed unchanged into the created statement.
        /// </summary>
        private ITdsScriptTopLevelStatement? RepeatPreviousStatement(
            in Fragment<Token> s,
            Token point
        )
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            // status holds bit flags 1, 2 and 4. They are set with |= and cleared with the masks
            // 4294967294u, 4294967293u and 4294967291u, which are the complements of 1, 2 and 4.
            uint status = 0u;
            int rootIndex = 0;
            Token? equalsToken = null;
            Token? nextToken = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (
                        cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(Tokens._EQ, this, default(RObjectType))
                    )
                    {
                        this.MλMatched(cursor.c.Value);
                        equalsToken = cursor.c.Value;
                        status &= 4294967294u;
                        // The first alternative succeeds only when GetRelativeItem cannot supply
                        // the token one position after the equals sign, and then builds a
                        // statement with no count; otherwise control drops to the reset below.
                        if (!MatcherOps.GetRelativeItem<Token>(ref cursor.c, 1, ref nextToken))
                        {
                            cursor.c.SyncParent();
                            return CreateRepeatPreviousStatement(point, equalsToken, null);
                        }
                    }
                    else
                        this.MλFailed(cursor.c.Value);
                }
            }
            // Resetting to rootIndex undoes whatever the first attempt consumed, so the second
            // alternative starts from the same first token.
            cursor.c.Reset(rootIndex);

            Token? assignToken = null;
            Token? followingToken = null;
            Token? countToken = null;
            // savedCount snapshots countToken so the optional-count branch can put it back when no
            // integer is found.
            Token? savedCount = countToken;
            bool readCount = false;
            bool allocated = s.MλAlloc(ref cursor);
            if (allocated)
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (
                        cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(Tokens._EQ, this, default(RObjectType))
                    )
                    {
                        this.MλMatched(cursor.c.Value);
                        assignToken = cursor.c.Value;
                        if (MatcherOps.GetRelativeItem<Token>(ref cursor.c, 1, ref followingToken))
                        {
                            status &= 4294967291u;
                            // A second equals sign ends this alternative without a statement,
                            // which leads to recovery. Any other token leaves the equals standing
                            // alone and sends control to the optional count below.
                            if (
                                followingToken is not null
                                && followingToken.MλMatch<RObjectType>(Tokens._EQ, this, default(RObjectType))
                            )
                                this.MλMatched(followingToken);
                            else
                            {
                                this.MλFailed(followingToken);
                                readCount = true;
                            }
                        }
                    }
                    else
                        this.MλFailed(cursor.c.Value);
                }
            }
            if (!allocated || readCount)
            {
                bool done = false;
                if (readCount)
                {
                    // Save records the position so that Restore below can return to it when the
                    // next token is not an integer constant.
                    cursor.c.Save();
                    if (!cursor.c.MoveNext())
                    {
                        // Running out of tokens counts as an absent count: bit 1 is set and the
                        // statement is built with countToken still null.
                        status |= 2u;
                        done = true;
                    }
                    else
                    {
                        status &= 4294967293u;
                        savedCount = countToken;
                        if (
                            cursor.c.Value is not null
                            && cursor.c.Value.MλMatch<RObjectType>(Tokens._INTCON, this, default(RObjectType))
                        )
                        {
                            this.MλMatched(cursor.c.Value);
                            countToken = cursor.c.Value;
                            done = true;
                        }
                        else
                            this.MλFailed(cursor.c.Value);
                    }
                }
                // When the token read was not an integer constant, bit 1 is still clear. The
                // cursor is therefore restored, countToken reverts to savedCount, and the
                // statement is returned without a count rather than failing.
                if (!done)
                {
                    if ((status & 2u) == 0u)
                    {
                        cursor.c.Restore();
                        status |= 2u;
                        countToken = savedCount;
                        done = true;
                    }
                    else
                        cursor.c.Rollback();
                }
                if (done)
                {
                    cursor.c.SyncParent();
                    // The built statement carries the equals token from the second alternative and
                    // the count token, which is null when the count was absent.
                    return CreateRepeatPreviousStatement(point, assignToken, countToken);
                }
            }
            cursor.c.Reset(rootIndex);

            // Recovery runs over the whole fragment with RepeatPreviousRecovery and builds a
            // TdsStatementSColon through its factory; a fail result from it becomes null.
            TdsStatementSColon? recovered = TryRecover<TdsStatementSColon>(
                in s,
                RepeatPreviousRecovery,
                TdsStatementSColon.Factory
            );
            if (!FailOps.MλIsFail<TdsStatementSColon>(recovered))
            {
                TdsStatementSColon tdsStatementSColon = recovered;
                return tdsStatementSColon;
            }
            return null;
        }

        /// <summary>
        /// Returns the first success among three attempts: the inner SetStatement with the SET
        /// keyword, the same without it, then SET followed by SetVariableStatement. Returns null if
        /// none succeed.
        /// </summary>
        private ITdsScriptTopLevelStatement? SetStatement(in Fragment<Token> s, Token point)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            uint status = 0u;
            int rootIndex = 0;
            Token? setToken = null;
            Token? savedToken = setToken;
            // tryInner gates each call of the inner parser. It stays false on the first pass only
            // when a first token exists and is not SET.
            bool tryInner = false;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                if (!cursor.c.MoveNext())
                {
                    // With no token at all, bit 0 is set at once, so the loop makes a single
                    // attempt without the keyword.
                    status |= 1u;
                    tryInner = true;
                }
                else
                {
                    status &= 4294967294u;
                    savedToken = setToken;
                    if (
                        cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(Tokens._SET, this, default(RObjectType))
                    )
                    {
                        this.MλMatched(cursor.c.Value);
                        setToken = cursor.c.Value;
                        tryInner = true;
                    }
                    else
                        this.MλFailed(cursor.c.Value);
                }
            }
            // The loop makes at most two inner attempts. If the first fails while bit 0 is still
            // clear, the cursor is restored to the position saved before the keyword, and the
            // inner parser is tried again with setToken back at null.
            while (true)
            {
                if (tryInner)
                {
                    cursor.c.Save();
                    // The inner parser sees only a fragment created from the current cursor
                    // position. On success, Sync, Commit and SyncParent carry its progress back to
                    // this cursor before returning.
                    Fragment<Token> partition = cursor.c.CreateFragment();
                    ITdsScriptTopLevelStatement? result = this.SetStatement(in partition, point, setToken);
                    if (!FailOps.MλIsFail<ITdsScriptTopLevelStatement>(result))
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return result;
                    }
                    // Rollback discards the failed attempt's Save before the loop decides whether
                    // to retry.
                    cursor.c.Rollback();
                }
                if ((status & 1u) != 0u)
                    break;
                cursor.c.Restore();
                status |= 1u;
                setToken = savedToken;
                tryInner = true;
            }
            // After the inner attempts fail, the cursor is rolled back and reset to the root
            // index, so the SetVariableStatement alternative starts from the first token.
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);

            Token? setKeyword = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (
                        cursor.c.Value is not null
                        && cursor.c.Value.MλMatch<RObjectType>(Tokens._SET, this, default(RObjectType))
                    )
                    {
                        this.MλMatched(cursor.c.Value);
                        setKeyword = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> partition = cursor.c.CreateFragment();
                        // Unlike the loop above, this alternative requires the SET keyword;
                        // SetVariableStatement receives the remaining tokens together with that
                        // keyword token.
                        TdsSetVariable? result = this.SetVariableStatement(in partition, point, setKeyword);
                        if (FailOps.MλIsFail<TdsSetVariable>(result))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return result;
                        }
                    }
                    else
                        this.MλFailed(cursor.c.Value);
                }
            }
            // Reaching here means no form matched, so the cursor is reset and null reports the
            // failure to the caller.
            cursor.c.Reset(rootIndex);
            return null;
        }
    }
}
