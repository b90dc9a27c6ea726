/*
 * Recognizes single option clauses from a token fragment and turns each one into its AST node.
 * Each method gets a cursor from the incoming fragment and records its root index. It then checks
 * tokens in a fixed order, reporting every single-token check through MλMatched or MλFailed, and
 * on full success calls SyncParent before passing the captured tokens to the matching Create
 * factory. Any path that does not return falls through to Reset at the saved root index and
 * returns null. Clauses that delegate to a nested rule wrap the call in Save with Rollback, or
 * Sync with Commit, and the robust and array-support clauses try ON first and then OFF at the same
 * token.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Script.Parser;

public partial class TdsParser : BaseParser<TdsSource>, IScriptParser
{
    /// <summary>
    /// Parses a MACRODB keyword followed by an identifier token, and passes both tokens to
    /// CreateTPMacroDB. If MλAlloc yields no cursor, the fragment runs out, or either token has the
    /// wrong kind, nothing is built and null is returned.
    /// </summary>
    protected TdsTPumpMacroDB TPMacroDB(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        // Captured only once a cursor exists; the final Reset rewinds to it on every failure path,
        // and it stays 0 when allocation fails.
        int rootIndex = 0;
        Token keyword = null;
        Token database = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                // A null current token counts as a mismatch, so the check reports failure instead
                // of calling MλMatch on null.
                if (!((cursor.c.Value is not null) && cursor.c.Value.MλMatch(Tokens._MACRODB, this, default(RObjectType))))
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (!((cursor.c.Value is not null) && cursor.c.Value.MλMatch(Tokens._IDENT, this, default(RObjectType))))
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            database = cursor.c.Value;
                            // Reached only after both tokens matched; SyncParent comes before
                            // building the node, as on every success path in these methods.
                            cursor.c.SyncParent();
                            return CreateTPMacroDB(keyword, database);
                        }
                    }
                }
            }
        }
        // Shared failure exit: every branch that did not return lands here, rewinds the cursor to
        // rootIndex and yields null.
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Parses NOTIFY followed by a mode, where the mode comes from the nested TPNotifyMode rule as
    /// a Choice of either a keyword or a mode node.
    /// </summary>
    protected TdsTPumpNotify TPNotify(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int rootIndex = 0;
        Token keyword = null;
        // modeResult receives the nested rule's raw result, and mode is set from it only after the
        // success check, so only a passing value reaches CreateTPNotify.
        Choice<TdsKeyword, TdsTPumpNotifyMode> modeResult = default;
        Choice<TdsKeyword, TdsTPumpNotifyMode> mode = default;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (!((cursor.c.Value is not null) && cursor.c.Value.MλMatch(Tokens._NOTIFY, this, default(RObjectType))))
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    // Save marks the position before the nested rule so that a failing
                    // TPNotifyMode can be undone with Rollback, while the success branch calls
                    // Sync and then Commit instead.
                    cursor.c.Save();
                    var modeFragment = cursor.c.CreateFragment();
                    modeResult = TPNotifyMode(in modeFragment);
                    // Failure is judged by MλIsFail on the Choice rather than by a null
                    // comparison.
                    if (MatcherOps.MλIsFail(modeResult))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        mode = modeResult;
                        cursor.c.SyncParent();
                        return CreateTPNotify(keyword, mode);
                    }
                }
            }
        }
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Parses PACK followed by an integer constant; the INTCON token itself, not a converted
    /// number, goes to CreateTPPack, and no range check is made in this method.
    /// </summary>
    protected TdsTPumpPack TPPack(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int rootIndex = 0;
        Token keyword = null;
        Token value = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (!((cursor.c.Value is not null) && cursor.c.Value.MλMatch(Tokens._PACK, this, default(RObjectType))))
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (!((cursor.c.Value is not null) && cursor.c.Value.MλMatch(Tokens._INTCON, this, default(RObjectType))))
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            value = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateTPPack(keyword, value);
                        }
                    }
                }
            }
        }
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// One-token clause: a PACKMAXIMUM keyword alone produces the node, and nothing after it is
    /// examined.
    /// </summary>
    protected TdsTPumpPackMaximum TPPackMaximum(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int rootIndex = 0;
        Token keyword = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (!((cursor.c.Value is not null) && cursor.c.Value.MλMatch(Tokens._PACKMAXIMUM, this, default(RObjectType))))
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateTPPackMaximum(keyword);
                }
            }
        }
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Parses LATENCY, an integer constant and then NOTIMERPROCESS, in that order. This method
    /// requires all three tokens, so if the third is missing or different the whole clause fails
    /// and is reset, even though the first two matched.
    /// </summary>
    protected TdsTPumpLatency TPLatency(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int rootIndex = 0;
        Token keyword = null;
        Token value = null;
        Token noTimerProcess = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (!((cursor.c.Value is not null) && cursor.c.Value.MλMatch(Tokens._LATENCY, this, default(RObjectType))))
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (!((cursor.c.Value is not null) && cursor.c.Value.MλMatch(Tokens._INTCON, this, default(RObjectType))))
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            value = cursor.c.Value;
                            // This third MoveNext must succeed; a fragment that ends right after
                            // the integer falls through to the reset with nothing built.
                            if (cursor.c.MoveNext())
                            {
                                if (!((cursor.c.Value is not null) && cursor.c.Value.MλMatch(Tokens._NOTIMERPROCESS, this, default(RObjectType))))
                                {
                                    this.MλFailed(cursor.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(cursor.c.Value);
                                    noTimerProcess = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    return CreateTPLatency(keyword, value, noTimerProcess);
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
    /// Parses RATE followed by an integer constant, in the same two-token shape as TPPack, and
    /// forwards the INTCON token unchanged to CreateTPRate.
    /// </summary>
    protected TdsTPumpRate TPRate(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int rootIndex = 0;
        Token keyword = null;
        Token value = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (!((cursor.c.Value is not null) && cursor.c.Value.MλMatch(Tokens._RATE, this, default(RObjectType))))
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (!((cursor.c.Value is not null) && cursor.c.Value.MλMatch(Tokens._INTCON, this, default(RObjectType))))
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            value = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateTPRate(keyword, value);
                        }
                    }
                }
            }
        }
        cursor.c.Reset(rootIndex);
        return null;
    }

    /* retry_times */
    protected TdsTPumpRetryTimes TPRetryTimes(in Fragment<Token> s)
    {
        // Same two-token shape as TPRate, keyed on RETRYTIMES; the integer token goes unchanged to
        // CreateTPRetryTimes.
        CursorForFragment<Token> cursor = default;
        int rootIndex = 0;
        Token keyword = null;
        Token value = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (!((cursor.c.Value is not null) && cursor.c.Value.MλMatch(Tokens._RETRYTIMES, this, default(RObjectType))))
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (!((cursor.c.Value is not null) && cursor.c.Value.MλMatch(Tokens._INTCON, this, default(RObjectType))))
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            value = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateTPRetryTimes(keyword, value);
                        }
                    }
                }
            }
        }
        cursor.c.Reset(rootIndex);
        return null;
    }

    /* sleep */
    protected TdsTPumpSleep TPSleep(in Fragment<Token> s)
    {
        // Consumes no token of its own: the whole clause is whatever CommonSleep accepts from a
        // fragment created at the saved position, wrapped by CreateTPSleep.
        CursorForFragment<Token> cursor = default;
        int rootIndex = 0;
        TdsCommonSleep sleepResult = null;
        TdsCommonSleep sleep = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            var sleepFragment = cursor.c.CreateFragment();
            sleepResult = CommonSleep(in sleepFragment);
            // A nested failure is detected with MλIsFail and undone with Rollback before the
            // shared reset.
            if (MatcherOps.MλIsFail(sleepResult))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                sleep = sleepResult;
                cursor.c.SyncParent();
                return CreateTPSleep(sleep);
            }
        }
        cursor.c.Reset(rootIndex);
        return null;
    }

    /* noatomicupsert */
    protected TdsTPumpNoAtomicUpsert TPNoAtomicUpsert(in Fragment<Token> s)
    {
        // NOATOMICUPSERT alone forms the clause, in the same one-token shape as TPPackMaximum and
        // TPNoMonitor.
        CursorForFragment<Token> cursor = default;
        int rootIndex = 0;
        Token keyword = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (!((cursor.c.Value is not null) && cursor.c.Value.MλMatch(Tokens._NOATOMICUPSERT, this, default(RObjectType))))
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateTPNoAtomicUpsert(keyword);
                }
            }
        }
        cursor.c.Reset(rootIndex);
        return null;
    }

    /* nomonitor */
    protected TdsTPumpNoMonitor TPNoMonitor(in Fragment<Token> s)
    {
        // The single NOMONITOR keyword is matched, and that token is the only input to
        // CreateTPNoMonitor.
        CursorForFragment<Token> cursor = default;
        int rootIndex = 0;
        Token keyword = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (!((cursor.c.Value is not null) && cursor.c.Value.MλMatch(Tokens._NOMONITOR, this, default(RObjectType))))
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateTPNoMonitor(keyword);
                }
            }
        }
        cursor.c.Reset(rootIndex);
        return null;
    }

    /* robust */
    protected TdsTPumpRobust TPRobust(in Fragment<Token> s)
    {
        // Parses ROBUST followed by ON or OFF. ON is tested first. If the token after ROBUST is
        // not ON, the same token is tested against OFF in the alternatives block below, and either
        // match reaches CreateTPRobust with the matched token as the setting.
        CursorForFragment<Token> cursor = default;
        // Bit 0 records that the OFF alternative has been attempted, so the alternatives block
        // tests it at most once.
        uint triedAlternatives = 0u;
        int rootIndex = 0;
        Token keyword = null;
        Token setting = null;
        bool tryAlternatives = false;
        if (!s.MλAlloc(ref cursor))
        {
            cursor.c.Restore();
            tryAlternatives = true;
        }
        else
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (!((cursor.c.Value is not null) && cursor.c.Value.MλMatch(Tokens._ROBUST, this, default(RObjectType))))
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        // Save is taken at the token after ROBUST, before the ON test, so the
                        // Rollback in the alternatives block pairs with it when OFF also fails.
                        cursor.c.Save();
                        // Clears bit 0 so that the OFF alternative is eligible for this token.
                        triedAlternatives &= ~1u;
                        if (!((cursor.c.Value is not null) && cursor.c.Value.MλMatch(Tokens._ON, this, default(RObjectType))))
                        {
                            this.MλFailed(cursor.c.Value);
                            // On the path with a cursor, only this branch sets tryAlternatives. A
                            // failed ROBUST match, or no token after it, skips the alternatives
                            // block and goes straight to the reset.
                            tryAlternatives = true;
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            setting = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateTPRobust(keyword, setting);
                        }
                    }
                }
            }
        }
        if (tryAlternatives)
        {
            if ((triedAlternatives & 1u) == 0u)
            {
                triedAlternatives |= 1u;
                // No MoveNext is called here, so OFF is checked against the same current token
                // that failed ON. Example: for ROBUST OFF, the ON test fails on OFF, then this
                // test matches it and the method returns.
                if ((cursor.c.Value is not null) && cursor.c.Value.MλMatch(Tokens._OFF, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    setting = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateTPRobust(keyword, setting);
                }
                this.MλFailed(cursor.c.Value);
            }
            // When OFF also fails, Rollback pairs with the earlier Save, and then the general
            // reset rewinds to the root index.
            cursor.c.Rollback();
        }
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Delegates entirely to CommonTenacity, as TPSleep does with CommonSleep; the nested result is
    /// checked with MλIsFail and wrapped by CreateTPTenacity.
    /// </summary>
    protected TdsTPumpTenacity TPTenacity(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        int rootIndex = 0;
        TdsCommonTenacity tenacityResult = null;
        TdsCommonTenacity tenacity = null;
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            var tenacityFragment = cursor.c.CreateFragment();
            tenacityResult = CommonTenacity(in tenacityFragment);
            if (MatcherOps.MλIsFail(tenacityResult))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                tenacity = tenacityResult;
                cursor.c.SyncParent();
                return CreateTPTenacity(tenacity);
            }
        }
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Same ON/OFF alternative scheme as TPRobust, keyed on ARRAYSUPPORT: ON is tested first, then
    /// OFF at the same token, at most once because of bit 0 of triedAlternatives.
    /// </summary>
    protected TdsTPumpArraySupport TPArraySupport(in Fragment<Token> s)
    {
        CursorForFragment<Token> cursor = default;
        uint triedAlternatives = 0u;
        int rootIndex = 0;
        Token keyword = null;
        Token setting = null;
        bool tryAlternatives = false;
        if (!s.MλAlloc(ref cursor))
        {
            cursor.c.Restore();
            tryAlternatives = true;
        }
        else
        {
            rootIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (!((cursor.c.Value is not null) && cursor.c.Value.MλMatch(Tokens._ARRAYSUPPORT, this, default(RObjectType))))
                {
                    this.MλFailed(cursor.c.Value);
                }
                else
                {
                    this.MλMatched(cursor.c.Value);
                    keyword = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        cursor.c.Save();
                        triedAlternatives &= ~1u;
                        if (!((cursor.c.Value is not null) && cursor.c.Value.MλMatch(Tokens._ON, this, default(RObjectType))))
                        {
                            this.MλFailed(cursor.c.Value);
                            tryAlternatives = true;
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            setting = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateTPArraySupport(keyword, setting);
                        }
                    }
                }
            }
        }
        if (tryAlternatives)
        {
            if ((triedAlternatives & 1u) == 0u)
            {
                triedAlternatives |= 1u;
                // Example: for ARRAYSUPPORT OFF, the ON test at the second token fails and sets
                // tryAlternatives, and this check accepts OFF at that same position.
                if ((cursor.c.Value is not null) && cursor.c.Value.MλMatch(Tokens._OFF, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    setting = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateTPArraySupport(keyword, setting);
                }
                this.MλFailed(cursor.c.Value);
            }
            // When neither ON nor OFF matched, Rollback pairs with the Save taken before the ON
            // test, and then the reset returns null.
            cursor.c.Rollback();
        }
        cursor.c.Reset(rootIndex);
        return null;
    }
}
