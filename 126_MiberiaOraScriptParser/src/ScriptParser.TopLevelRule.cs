/*
 * Recognises top-level script commands and statement terminators in a token fragment, and builds
 * AST nodes through the Create… factory methods. OraScriptsStat tries its alternatives in a fixed
 * order and returns the first match. PROMPT, APPEND, HOST and REMARK, each with a short form, are
 * matched inline; the rest are delegated through TryTopLevelRule. Every attempt allocates a cursor
 * over the fragment and reports each token test through MλMatched or MλFailed. On failure it
 * resets the cursor to the recorded root index, so the next alternative starts from the same
 * token, while success is handed to the enclosing cursor with SyncParent before the node is
 * returned. ScriptStatementTermination attaches an optional semicolon or slash to an already
 * parsed statement, and WrappedBody collects a wrapped block of lines.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;

using Miberia.Ora.Script.Ast;
using Miberia.Ora.Parser;

using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;

using Coco          = Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using SnowFlake.Common.Script.Ast;
using Miberia.Ora.Sql.Ast;
using SnowFlake.Common.Script;
namespace Miberia.Ora.Script.Parser{
public partial class ScriptParser:BaseParser<global::Miberia.Ora.Script.Ast.OrasSource>,global::SnowFlake.Common.Script.Ast.IScriptParser
{
    #region Statement
        
    /// <summary>
    /// Attaches the token that ends a statement to stat. A semicolon as the first token is tried
    /// first. Otherwise a slash counts only if its VSpacing is at least 1 and the token one place
    /// after it also has VSpacing of at least 1. Every path ends in CreateStatementWithTermination,
    /// so a missing terminator is not a parse failure.
    /// </summary>
    protected global::Miberia.Ora.Script.Ast.OrasStat ScriptStatementTermination (global::SnowFlake.Common.Script.Ast.IScriptTopLevelElement stat, in Fragment<Coco.Token> s)
    {                               	
        // The first token only chooses the branch; tokens are consumed solely through the cursor
        // allocated below.
        Coco.Token token2  = s.First();   
        CursorForFragment<Coco.Token> cursor = default;
        int rootIndex = 0;

        if (token2 != null && token2.MλMatch<RObjectType>(Tokens._SEMICOLON, this))
        {
            this.MλMatched(token2);
            // A matched token can still be a fail marker under MλIsFail, in which case the
            // semicolon branch is skipped.
            if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(token2))
            {
                var t2 = token2;
                if (s.MλAlloc(ref cursor))
                {
                    rootIndex = cursor.c.RootIndex;
                    // Stepping onto the semicolon consumes it, and SyncParent hands that position
                    // to the enclosing cursor so the caller continues after it.
                    if (cursor.c.MoveNext())
                    {
                        cursor.c.SyncParent();
                        return this.CreateStatementWithTermination(stat, t2);
                    }
                }
                // Rewinds to the root index so the slash test starts again from the same token.
                cursor.c.Reset(rootIndex);
            }
        }
        else
        {
            this.MλFailed(token2);
        }

        Coco.Token T_SLASH = null;
        Coco.Token EmptyLine = null;
        if (token2 != null && token2.MλMatch<RObjectType>(Tokens._SLASH, this))
        {
            this.MλMatched(token2);
            // The slash itself must carry VSpacing of at least 1 before any cursor is allocated
            // for it.
            if (token2.VSpacing >= 1)
            {
                if (s.MλAlloc(ref cursor))
                {
                    rootIndex = cursor.c.RootIndex;
                    if (cursor.c.MoveNext())
                    {
                        T_SLASH = cursor.c.Value;
                        // GetRelativeItem fetches the token one place after the slash into
                        // EmptyLine, which also needs VSpacing of at least 1; when the call
                        // returns false, the slash is not taken.
                        if (MatcherOps.GetRelativeItem(ref cursor.c, 1, ref EmptyLine) && EmptyLine.VSpacing >= 1)
                        {
                            cursor.c.SyncParent();
                            return this.CreateStatementWithTermination(stat, T_SLASH);
                        }
                    }
                }
                cursor.c.Reset(rootIndex);
            }
        }
        else
        {
            this.MλFailed(token2);
        }

        // Fallback when neither terminator fits: the statement is still built, with a null
        // terminator, and no token is consumed.
        return this.CreateStatementWithTermination(stat, null);
    }
    

    #endregion
    /// <summary>
    /// Matches a WRAPPED token, one or more WRAPPED_LINE tokens and a closing WRAPPED_LINE_END,
    /// returning CreateWrappedBody's node; an incomplete sequence returns null with the cursor
    /// reset. For WRAPPED L1 L2 END, L1 is bound and the next token is L2 rather than the end
    /// marker. The cursor is restored, L2 is read as another body line, END follows, and the body
    /// holds [L1, L2].
    /// </summary>
    protected virtual global::Miberia.Ora.Script.Ast.OrasWrappedBody WrappedBody (in Fragment<Coco.Token> s)
    { 
        CursorForFragment<Coco.Token> cursor = default;
        int rootIndex = 0;
        Coco.Token beginWrap = null;
        // Starts null; AddBinding receives it by ref to add each body line.
        IList<Coco.Token> bodyLines = null;
        Coco.Token endWrap = null;
        int bodyLinesCount = 0;
        bool lineAvailable;

        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            // An empty fragment has no opening token, so the rule fails at once.
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._WRAPPED, this)))
            {
                this.MλFailed(cursor.c.Value);
                cursor.c.Reset(rootIndex);
                return null;
            }
            this.MλMatched(cursor.c.Value);
            beginWrap = cursor.c.Value;
            cursor.c.Save();
            // bodyLines is still null here, so the count kept for truncation on failure is 0.
            bodyLinesCount = bodyLines?.Count ?? 0;
            lineAvailable = cursor.c.MoveNext();
        }
        else
        {
            // Without a fresh cursor, parsing resumes from the cursor's saved position instead of
            // matching the opening token.
            cursor.c.Restore();
            lineAvailable = cursor.c.MoveNext();
        }

        while (lineAvailable)
        {
            // Each iteration must start on a body line. Any other token ends the loop and fails
            // the whole rule, because the end marker is accepted only directly after a line.
            if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._WRAPPED_LINE, this)))
            {
                this.MλFailed(cursor.c.Value);
                break;
            }
            this.MλMatched(cursor.c.Value);
            MatcherOps.AddBinding<Coco.Token, Coco.Token>(ref bodyLines, cursor.c.Value);
            // Commit followed by Save moves the checkpoint to just after the bound line, so a
            // failed end-marker test below can fall back to it.
            cursor.c.Commit();
            cursor.c.Save();
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._WRAPPED_LINE_END, this))
                {
                    this.MλMatched(cursor.c.Value);
                    endWrap = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateWrappedBody(beginWrap, bodyLines, endWrap);
                }
                this.MλFailed(cursor.c.Value);
            }
            // Returns to the checkpoint after the last line; MoveNext then rereads the token that
            // was not an end marker as a candidate body line.
            cursor.c.Restore();
            lineAvailable = cursor.c.MoveNext();
        }

        // Failure path: lines bound so far are dropped by truncating bodyLines to the kept count,
        // and the cursor returns to the root index.
        cursor.c.Rollback();
        MatcherOps.SetLength(bodyLines, bodyLinesCount);
        cursor.c.Reset(rootIndex);
        return null;
    }

    /// <summary>
    /// Signature shared by the sub-rules OraScriptsStat delegates to; each receives a fragment cut
    /// at the cursor's current position.
    /// </summary>
    private delegate T TopLevelRule<T>(in Fragment<Coco.Token> fragment);

    /// <summary>
    /// Runs one alternative on a sub-fragment cut from a freshly allocated cursor. On a non-fail
    /// result the cursor is synced, committed and synced to its parent, so the consumed tokens
    /// count for the caller; otherwise the checkpoint is rolled back and the cursor reset.
    /// rootIndex is passed by ref so the caller's later resets use the index recorded here. If
    /// allocation fails, Reset uses whatever index the caller last held.
    /// </summary>
    private bool TryTopLevelRule<T>(in Fragment<Coco.Token> s, ref CursorForFragment<Coco.Token> cursor, ref int rootIndex, TopLevelRule<T> rule, out T result) where T : class
    {
        if (s.MλAlloc(ref cursor))
        {
            rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            Fragment<Coco.Token> fragment = cursor.c.CreateFragment();
            result = rule(in fragment);
            // Success is judged by MλIsFail on the rule's result.
            if (!FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(result))
            {
                cursor.c.Sync();
                cursor.c.Commit();
                cursor.c.SyncParent();
                return true;
            }
            cursor.c.Rollback();
        }
        cursor.c.Reset(rootIndex);
        result = null;
        return false;
    }

    /// <summary>
    /// Returns the first top-level command that matches at the fragment's start, or null if none
    /// does. Order matters: an earlier alternative that succeeds hides every later one, so a new
    /// command must go where no earlier rule can claim its leading tokens. cursor and rootIndex are
    /// shared by all attempts, and each failed attempt leaves the cursor reset to rootIndex before
    /// the next begins.
    /// </summary>
    protected virtual global::Miberia.Ora.Script.Ast.IOrasScriptTopLevelCommand OraScriptsStat (in Fragment<Coco.Token> s)
    {
        CursorForFragment<Coco.Token> cursor = default;
        int rootIndex = 0;
        IOrasScriptTopLevelCommand command;

        if (TryTopLevelRule<IOrasScriptTopLevelCommand>(in s, ref cursor, ref rootIndex, StartStatement, out command))
        {
            return command;
        }
        if (TryTopLevelRule<IOrasScriptTopLevelCommand>(in s, ref cursor, ref rootIndex, WheneverErrorStatement, out command))
        {
            return command;
        }

        // PROMPT command: the full keyword or its PRO short form, followed by exactly one text
        // argument.
        Coco.Token promptKeyword = null;
        Coco.Token promptText = null;
        bool promptAllocated = s.MλAlloc(ref cursor);
        if (promptAllocated)
        {
            rootIndex = cursor.c.RootIndex;
        }
        // Without a fresh cursor the block runs on the one already held; keywordMatched stays
        // false there, so only the PRO form is tested.
        if (!promptAllocated || cursor.c.MoveNext())
        {
            bool keywordMatched = false;
            if (promptAllocated)
            {
                cursor.c.Save();
                keywordMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._PROMPT, this);
                if (keywordMatched)
                {
                    this.MλMatched(cursor.c.Value);
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            else
            {
                cursor.c.Rollback();
                cursor.c.Restore();
            }

            // The loop runs at most twice: first with the full keyword's result, then with the
            // short form tested on the same token after Restore.
            bool abbreviationTried = false;
            while (true)
            {
                if (keywordMatched)
                {
                    promptKeyword = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._TEXTARGUMENT, this))
                        {
                            this.MλMatched(cursor.c.Value);
                            promptText = cursor.c.Value;
                            cursor.c.Save();
                            cursor.c.SyncParent();
                            return CreatePrompt(promptKeyword, promptText);
                        }
                        this.MλFailed(cursor.c.Value);
                    }
                    // Keyword without a text argument: rewind to the keyword so the short form can
                    // be tested on it.
                    cursor.c.Restore();
                }
                if (abbreviationTried)
                {
                    break;
                }
                abbreviationTried = true;
                keywordMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._PRO, this);
                if (!keywordMatched)
                {
                    this.MλFailed(cursor.c.Value);
                    break;
                }
                this.MλMatched(cursor.c.Value);
            }
            cursor.c.Rollback();
        }
        // Rewinds so APPEND is tested from the same starting token.
        cursor.c.Reset(rootIndex);

        // APPEND command, shaped like PROMPT: APPEND or A followed by exactly one text argument.
        Coco.Token appendKeyword = null;
        Coco.Token appendText = null;
        bool appendAllocated = s.MλAlloc(ref cursor);
        if (appendAllocated)
        {
            rootIndex = cursor.c.RootIndex;
        }
        if (!appendAllocated || cursor.c.MoveNext())
        {
            bool keywordMatched = false;
            if (appendAllocated)
            {
                cursor.c.Save();
                keywordMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._APPEND, this);
                if (keywordMatched)
                {
                    this.MλMatched(cursor.c.Value);
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            else
            {
                cursor.c.Restore();
            }

            bool abbreviationTried = false;
            while (true)
            {
                if (keywordMatched)
                {
                    appendKeyword = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._TEXTARGUMENT, this))
                        {
                            this.MλMatched(cursor.c.Value);
                            appendText = cursor.c.Value;
                            cursor.c.SyncParent();
                            return CreateAppend(appendKeyword, appendText);
                        }
                        this.MλFailed(cursor.c.Value);
                    }
                    cursor.c.Restore();
                }
                if (abbreviationTried)
                {
                    break;
                }
                abbreviationTried = true;
                keywordMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._A, this);
                if (!keywordMatched)
                {
                    this.MλFailed(cursor.c.Value);
                    break;
                }
                this.MλMatched(cursor.c.Value);
            }
            cursor.c.Rollback();
        }
        cursor.c.Reset(rootIndex);

        // HOST command: HOST or HO followed by one or more text arguments, all kept in hostText.
        Coco.Token hostKeyword = null;
        IList<Coco.Token> hostText = null;
        int hostTextCount = 0;
        bool hostAllocated = s.MλAlloc(ref cursor);
        if (hostAllocated)
        {
            rootIndex = cursor.c.RootIndex;
        }
        if (!hostAllocated || cursor.c.MoveNext())
        {
            bool keywordMatched = false;
            if (hostAllocated)
            {
                cursor.c.Save();
                keywordMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._HOST, this);
                if (keywordMatched)
                {
                    this.MλMatched(cursor.c.Value);
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            else
            {
                cursor.c.Restore();
            }

            bool abbreviationTried = false;
            while (true)
            {
                if (keywordMatched)
                {
                    hostKeyword = cursor.c.Value;
                    bool textMatched = false;
                    bool endOfInput = false;
                    // Greedy collection: each text argument is committed in turn, and the loop
                    // stops at end of input or at the first other token, which is left unconsumed.
                    // For HOST a b ; the list becomes [a, b] and the cursor stops before the
                    // semicolon.
                    while (true)
                    {
                        cursor.c.Save();
                        if (!cursor.c.MoveNext())
                        {
                            endOfInput = true;
                            break;
                        }
                        // Count taken before this token, so truncation leaves the list as it was
                        // before the token that ended the loop.
                        hostTextCount = hostText?.Count ?? 0;
                        if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._TEXTARGUMENT, this)))
                        {
                            this.MλFailed(cursor.c.Value);
                            break;
                        }
                        this.MλMatched(cursor.c.Value);
                        MatcherOps.AddBinding<Coco.Token, Coco.Token>(ref hostText, cursor.c.Value);
                        textMatched = true;
                        cursor.c.Commit();
                    }
                    // Discards the checkpoint taken for the token that ended the collection.
                    cursor.c.Rollback();
                    if (!endOfInput)
                    {
                        MatcherOps.SetLength(hostText, hostTextCount);
                    }
                    // At least one argument is required. A bare keyword falls through to the
                    // short-form test and then to the next alternative.
                    if (textMatched)
                    {
                        cursor.c.SyncParent();
                        return CreateHost(hostKeyword, hostText);
                    }
                    cursor.c.Restore();
                }
                if (abbreviationTried)
                {
                    break;
                }
                abbreviationTried = true;
                keywordMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._HO, this);
                if (!keywordMatched)
                {
                    this.MλFailed(cursor.c.Value);
                    break;
                }
                this.MλMatched(cursor.c.Value);
            }
            cursor.c.Rollback();
        }
        cursor.c.Reset(rootIndex);

        // REMARK command, collected exactly like HOST: REMARK or REM followed by one or more text
        // arguments.
        Coco.Token remarkKeyword = null;
        IList<Coco.Token> remarkText = null;
        int remarkTextCount = 0;
        bool remarkAllocated = s.MλAlloc(ref cursor);
        if (remarkAllocated)
        {
            rootIndex = cursor.c.RootIndex;
        }
        if (!remarkAllocated || cursor.c.MoveNext())
        {
            bool keywordMatched = false;
            if (remarkAllocated)
            {
                cursor.c.Save();
                keywordMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._REMARK, this);
                if (keywordMatched)
                {
                    this.MλMatched(cursor.c.Value);
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            else
            {
                cursor.c.Restore();
            }

            bool abbreviationTried = false;
            while (true)
            {
                if (keywordMatched)
                {
                    remarkKeyword = cursor.c.Value;
                    bool textMatched = false;
                    bool endOfInput = false;
                    while (true)
                    {
                        cursor.c.Save();
                        if (!cursor.c.MoveNext())
                        {
                            endOfInput = true;
                            break;
                        }
                        remarkTextCount = remarkText?.Count ?? 0;
                        if (!(cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._TEXTARGUMENT, this)))
                        {
                            this.MλFailed(cursor.c.Value);
                            break;
                        }
                        this.MλMatched(cursor.c.Value);
                        MatcherOps.AddBinding<Coco.Token, Coco.Token>(ref remarkText, cursor.c.Value);
                        textMatched = true;
                        cursor.c.Commit();
                    }
                    cursor.c.Rollback();
                    if (!endOfInput)
                    {
                        MatcherOps.SetLength(remarkText, remarkTextCount);
                    }
                    if (textMatched)
                    {
                        cursor.c.SyncParent();
                        return CreateRemark(remarkKeyword, remarkText);
                    }
                    cursor.c.Restore();
                }
                if (abbreviationTried)
                {
                    break;
                }
                abbreviationTried = true;
                keywordMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._REM, this);
                if (!keywordMatched)
                {
                    this.MλFailed(cursor.c.Value);
                    break;
                }
                this.MλMatched(cursor.c.Value);
            }
            cursor.c.Rollback();
        }
        cursor.c.Reset(rootIndex);

        // The remaining commands are separate rules tried in this order through TryTopLevelRule.
        if (TryTopLevelRule<IOrasScriptTopLevelCommand>(in s, ref cursor, ref rootIndex, AcceptStatement, out command))
        {
            return command;
        }
        if (TryTopLevelRule<IOrasScriptTopLevelCommand>(in s, ref cursor, ref rootIndex, ArchiveLogStatement, out command))
        {
            return command;
        }
        if (TryTopLevelRule<IOrasScriptTopLevelCommand>(in s, ref cursor, ref rootIndex, AttributeStatement, out command))
        {
            return command;
        }
        if (TryTopLevelRule<IOrasScriptTopLevelCommand>(in s, ref cursor, ref rootIndex, BtitleStatement, out command))
        {
            return command;
        }
        if (TryTopLevelRule<IOrasScriptTopLevelCommand>(in s, ref cursor, ref rootIndex, DefineStatement, out command))
        {
            return command;
        }
        if (TryTopLevelRule<IOrasScriptTopLevelCommand>(in s, ref cursor, ref rootIndex, ChangeStatement, out command))
        {
            return command;
        }
        if (TryTopLevelRule<IOrasScriptTopLevelCommand>(in s, ref cursor, ref rootIndex, ClearStatement, out command))
        {
            return command;
        }
        if (TryTopLevelRule<IOrasScriptTopLevelCommand>(in s, ref cursor, ref rootIndex, ColumnStatement, out command))
        {
            return command;
        }
        if (TryTopLevelRule<IOrasScriptTopLevelCommand>(in s, ref cursor, ref rootIndex, ComputeStatement, out command))
        {
            return command;
        }
        if (TryTopLevelRule<IOrasScriptTopLevelCommand>(in s, ref cursor, ref rootIndex, SetStatement, out command))
        {
            return command;
        }
        if (TryTopLevelRule<IOrasScriptTopLevelCommand>(in s, ref cursor, ref rootIndex, ShowStatement, out command))
        {
            return command;
        }
        if (TryTopLevelRule<IOrasScriptTopLevelCommand>(in s, ref cursor, ref rootIndex, SpoolStatement, out command))
        {
            return command;
        }
        if (TryTopLevelRule<IOrasScriptTopLevelCommand>(in s, ref cursor, ref rootIndex, BreakStatement, out command))
        {
            return command;
        }
        // The exit clause is the last alternative; its rule yields OrasExitClause rather than the
        // command interface, hence its own variable.
        if (TryTopLevelRule<OrasExitClause>(in s, ref cursor, ref rootIndex, ExitClause, out var exitClause))
        {
            return exitClause;
        }
        // No alternative matched, and the cursor has been reset to the starting token.
        return null;
    }}
}
