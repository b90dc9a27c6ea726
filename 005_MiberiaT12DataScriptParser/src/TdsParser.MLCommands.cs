/*
 * Parses a group of ML clauses from a token stream by backtracking recursive descent, where each
 * rule opens a cursor over its input fragment with MλAlloc and passes child fragments to
 * sub-rules. Alternatives are tried in a fixed order and the first one that succeeds wins, so an
 * earlier alternative that accepts a prefix of a later one's input hides the later one. A
 * successful sub-rule is followed by Sync, Commit and SyncParent, in that order, before the rule
 * returns. A failed sub-rule is undone with Rollback, and the cursor is reset to the rule's
 * starting index before the next alternative. Rules return default on failure, and callers test
 * results with MλIsFail.
 */
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Parser;
using SnowFlake.Common.Script.Ast;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using Tokens = Miberia.T12Data.Script.Parser.Tokens;

namespace Miberia.T12Data.Script.Parser
{
    public partial class TdsParser
    {
        /// <summary>
        /// Recognises a notify mode in one of two shapes, tried in this order: LOW followed by an
        /// exit, message or queue action, built with CreateMLNotifyLow, or MEDIUM or HIGH followed
        /// by an exit or message action only, built with CreateMLNotifyHighOrMedium. Returns
        /// default when neither shape fits.
        /// </summary>
        protected TdsMLNotifyMode MLNotifyMode(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint backtrack = 0; int rootIndex = 0; Zenletia.Parsers.Coco.Token lowToken = null;
            Zenletia.Common.AST.Choice<TdsMLExit,TdsMLMsg,TdsMLQueue> lowAction;
            lowAction = default(Zenletia.Common.AST.Choice<TdsMLExit,TdsMLMsg,TdsMLQueue>);
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
            // First alternative: LOW plus its action. rootIndex is captured here so that a failure
            // can put the cursor back on the first token for the second alternative.
            if(s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if(cursor.c.MoveNext())
                {
                    // Each single-token test checks for a null value before MλMatch, then calls
                    // MλMatched or MλFailed with the tested token.
                    bool lowMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._LOW, this, default(RObjectType));
                    if(!lowMatched)
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        lowToken = cursor.c.Value;
                        // Save before the child fragment so that Rollback on a failed action
                        // discards only what the action consumed.
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        // After LOW, all three action kinds are allowed, including queue.
                        lowAction = MLExitOrMsgOrQueue(in fragment);
                        if(lowAction.MλIsFail())
                        {
                            // Drops the action's partial progress; control then falls to the Reset
                            // below and the MEDIUM/HIGH alternative.
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateMLNotifyLow(lowToken, lowAction);
                        }
                    }
                }
            }
            // Rewinds to the rule's start so the second alternative reads the same first token
            // that LOW was tested against.
            cursor.c.Reset(rootIndex);

            Zenletia.Parsers.Coco.Token levelToken = null;
            Zenletia.Common.AST.Choice<TdsMLExit,TdsMLMsg> levelAction;
            levelAction = default(Zenletia.Common.AST.Choice<TdsMLExit,TdsMLMsg>);
            bool levelMatched = false;
            // restore tells the loop whether the cursor must be returned to the saved level-token
            // position before HIGH is tested; it is cleared only when MEDIUM failed without
            // anything consumed beyond that token.
            bool restore = true;
            if(s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // An empty fragment cannot hold a mode, so the rule fails at once.
                if(!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return default(TdsMLNotifyMode);
                }
                // Marks the position on the level token; Restore in the loop comes back here after
                // a failed MEDIUM attempt so HIGH is tested on the same token.
                cursor.c.Save();
                // Bit 0 of backtrack records whether the HIGH alternative has been tried; clearing
                // it allows exactly one HIGH attempt.
                backtrack &= ~(uint)1;
                levelMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._MEDIUM, this, default(RObjectType));
                if(levelMatched)
                {
                    MλMatched(cursor.c.Value);
                }
                else
                {
                    MλFailed(cursor.c.Value);
                    // Nothing was consumed beyond the current token, so no Restore is needed
                    // before HIGH is tested.
                    restore = false;
                }
            }
            // Runs at most twice. Example: with HIGH then an exit, MEDIUM fails, bit 0 is clear so
            // HIGH is tested and matches, continue re-enters the loop, and the exit action is
            // parsed. If the action then fails, bit 0 is already set and the loop breaks.
            while(true)
            {
                if(levelMatched)
                {
                    levelToken = cursor.c.Value;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // MEDIUM and HIGH accept only exit or message actions, unlike LOW.
                    levelAction = MLExitOrMsg(in fragment);
                    if(!levelAction.MλIsFail())
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return CreateMLNotifyHighOrMedium(levelToken, levelAction);
                    }
                    cursor.c.Rollback();
                    // After a failed action, the cursor has to go back to the level token before
                    // the next attempt.
                    restore = true;
                }
                if(restore)
                {
                    cursor.c.Restore();
                }
                levelMatched = false;
                // Only the first pass reaches the HIGH test; the bit set here stops a second one.
                if((backtrack & (1u << 0)) == 0)
                {
                    backtrack |= (1u << 0);
                    if(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._HIGH, this, default(RObjectType)))
                    {
                        MλMatched(cursor.c.Value);
                        levelMatched = true;
                        // Goes back to the top with levelMatched set so the same action parsing
                        // runs for HIGH.
                        continue;
                    }
                    MλFailed(cursor.c.Value);
                }
                // Both levels have been tried, or the token matched neither.
                break;
            }
            // Failure exit: undo and rewind so the caller sees the fragment untouched.
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return default(TdsMLNotifyMode);
        }

        /// <summary>
        /// Tries a message first, then an exit, then a queue. Each result is returned as the
        /// three-way Choice, and default is returned when none parses.
        /// </summary>
        protected Zenletia.Common.AST.Choice<TdsMLExit,TdsMLMsg,TdsMLQueue> MLExitOrMsgOrQueue(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            TdsMLMsg msg = null;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
            if(s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // Message comes first in the order, so input that MLMsg accepts never reaches
                // MLExit or MLQueue.
                msg = MLMsg(in fragment);
                if(msg.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return msg;
                }
            }
            // Rewinds to the same starting token before the exit alternative.
            cursor.c.Reset(rootIndex);

            TdsMLExit exit = null;
            if(s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                exit = MLExit(in fragment);
                if(exit.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return exit;
                }
            }
            // Rewinds once more so the queue alternative starts at the same token.
            cursor.c.Reset(rootIndex);

            TdsMLQueue queue = null;
            if(s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                queue = MLQueue(in fragment);
                if(queue.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return queue;
                }
            }
            cursor.c.Reset(rootIndex);
            // None of the three alternatives matched.
            return default(Zenletia.Common.AST.Choice<TdsMLExit,TdsMLMsg,TdsMLQueue>);
        }

        /// <summary>
        /// Two-way variant used after MEDIUM or HIGH: message first, then exit, with no queue
        /// alternative.
        /// </summary>
        protected Zenletia.Common.AST.Choice<TdsMLExit,TdsMLMsg> MLExitOrMsg(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            TdsMLMsg msg = null;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
            if(s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                msg = MLMsg(in fragment);
                if(msg.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return msg;
                }
            }
            // Rewinds so the exit alternative starts at the same token as the message attempt.
            cursor.c.Reset(rootIndex);

            TdsMLExit exit = null;
            if(s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                exit = MLExit(in fragment);
                if(exit.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return exit;
                }
            }
            cursor.c.Reset(rootIndex);
            // Neither alternative matched.
            return default(Zenletia.Common.AST.Choice<TdsMLExit,TdsMLMsg>);
        }

        /// <summary>
        /// Parses the QUEUE keyword followed by an optional literal expression. A missing or
        /// unparsable literal still yields a node, built with a null literal.
        /// </summary>
        protected TdsMLQueue MLQueue(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint backtrack = 0; int rootIndex = 0; Zenletia.Parsers.Coco.Token queueToken = null;
            TdsLiteralExpr parsed = null;
            TdsLiteralExpr literal = null;
            // fallback holds the literal value to put back if the literal attempt is abandoned; it
            // starts as null, and so does literal.
            TdsLiteralExpr fallback = literal;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
            if(s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // Empty input means no QUEUE keyword can be present.
                if(!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return default(TdsMLQueue);
                }
                bool queueMatched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._QUEUE, this, default(RObjectType));
                if(!queueMatched)
                {
                    MλFailed(cursor.c.Value);
                    // The first token is not QUEUE, so the rule fails after rewinding.
                    cursor.c.Reset(rootIndex);
                    return default(TdsMLQueue);
                }
                MλMatched(cursor.c.Value);
                queueToken = cursor.c.Value;
                // Saved state right after QUEUE; the fallback branch restores to this point so a
                // token that is not a literal is left unconsumed.
                cursor.c.Save();
                // Clears bit 0 so that the no-literal fallback below can be taken once.
                backtrack &= ~(uint)1;
                // Records the literal value as it stands before the attempt, which is null here.
                fallback = literal;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // LiteralExpr reads from a child fragment, so its progress becomes the rule's
                // progress only through Commit and SyncParent.
                parsed = LiteralExpr(in fragment);
                if(parsed.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    literal = parsed;
                    cursor.c.SyncParent();
                    // The queue node holds both the QUEUE token and the parsed literal.
                    return CreateMLQueue(queueToken, literal);
                }
            }
            // Reached when the literal did not parse. Example: QUEUE followed by a token that
            // LiteralExpr rejects leaves bit 0 clear, so the cursor is restored to just after
            // QUEUE and the node is built with a null literal.
            if((backtrack & (1u << 0)) == 0)
            {
                backtrack |= (1u << 0);
                cursor.c.Restore();
                literal = fallback;
                cursor.c.SyncParent();
                return CreateMLQueue(queueToken, literal);
            }
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return default(TdsMLQueue);
        }

        /// <summary>
        /// Picks the first of eleven option rules that parses, in this order: work tables, error
        /// tables, error limit, checkpoint, sessions, tenacity, sleep, table wait, amp check,
        /// notify and data encryption. The matched node is returned as a TdsMLBeginOption, and
        /// default is returned when none matches.
        /// </summary>
        protected TdsMLBeginOption MLBeginOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;

            TdsMLWorkTables workTables = null;
            if(s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // The same Save, child fragment, Rollback or commit pattern repeats for every
                // alternative, with a Reset to rootIndex between them so each one starts at the
                // same token.
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                workTables = MLWorkTables(in fragment);
                if(workTables.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return workTables;
                }
            }
            // Each failed alternative rewinds here before the next one is tried.
            cursor.c.Reset(rootIndex);

            TdsMLErrorTables errorTables = null;
            if(s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                errorTables = MLErrorTables(in fragment);
                if(errorTables.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return errorTables;
                }
            }
            cursor.c.Reset(rootIndex);

            TdsMLErrLimit errLimit = null;
            if(s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                errLimit = MLErrLimit(in fragment);
                if(errLimit.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return errLimit;
                }
            }
            cursor.c.Reset(rootIndex);

            TdsMLCheckpoint checkpoint = null;
            if(s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                checkpoint = MLCheckpoint(in fragment);
                if(checkpoint.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return checkpoint;
                }
            }
            cursor.c.Reset(rootIndex);

            TdsMLSessions sessions = null;
            if(s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                sessions = MLSessions(in fragment);
                if(sessions.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return sessions;
                }
            }
            cursor.c.Reset(rootIndex);

            TdsMLTenacity tenacity = null;
            if(s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                tenacity = MLTenacity(in fragment);
                if(tenacity.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return tenacity;
                }
            }
            cursor.c.Reset(rootIndex);

            TdsMLSleep sleep = null;
            if(s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                sleep = MLSleep(in fragment);
                if(sleep.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return sleep;
                }
            }
            cursor.c.Reset(rootIndex);

            TdsMLTableWait tableWait = null;
            if(s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                tableWait = MLTableWait(in fragment);
                if(tableWait.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return tableWait;
                }
            }
            cursor.c.Reset(rootIndex);

            TdsMLAmpCheck ampCheck = null;
            if(s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                ampCheck = MLAmpCheck(in fragment);
                if(ampCheck.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return ampCheck;
                }
            }
            cursor.c.Reset(rootIndex);

            TdsMLNotify notify = null;
            if(s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // The notify option is tried after the amp check and before data encryption.
                notify = MLNotify(in fragment);
                if(notify.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return notify;
                }
            }
            cursor.c.Reset(rootIndex);

            TdsMLDataEncryption dataEncryption = null;
            if(s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                dataEncryption = MLDataEncryption(in fragment);
                if(dataEncryption.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return dataEncryption;
                }
            }
            cursor.c.Reset(rootIndex);
            // All eleven alternatives failed.
            return default(TdsMLBeginOption);
        }

        /// <summary>
        /// Wraps the CommonImport rule, passing the point token through unchanged, and on success
        /// turns its result into an ML import node with CreateMLImport.
        /// </summary>
        protected TdsMLImport MLImport(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, Zenletia.Parsers.Coco.Token point)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            TdsCommonImport import = null;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
            if(s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                import = CommonImport(in fragment, point);
                if(import.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    // Only a successful CommonImport result is wrapped; failure falls through to
                    // the default return.
                    return CreateMLImport(import);
                }
            }
            cursor.c.Reset(rootIndex);
            return default(TdsMLImport);
        }

        /// <summary>
        /// Wraps CommonLogOffStatement with the same point token and converts a successful result
        /// with CreateMLLogOff.
        /// </summary>
        protected TdsMLLogOff MLoadLogOffStatement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, Zenletia.Parsers.Coco.Token point)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            TdsCommonLogOff logOff = null;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
            if(s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                logOff = CommonLogOffStatement(in fragment, point);
                if(logOff.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    // The wrapper node is created only after the cursor has been committed and
                    // synced to its parent.
                    return CreateMLLogOff(logOff);
                }
            }
            cursor.c.Reset(rootIndex);
            return default(TdsMLLogOff);
        }

        /// <summary>
        /// Wraps CommonLogOn with the same point token and converts a successful result with
        /// CreateMLLogOnStatement.
        /// </summary>
        protected TdsMLLogOn MLoadLogOnStatement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, Zenletia.Parsers.Coco.Token point)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int rootIndex = 0;
            TdsCommonLogOn logOn = null;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
            if(s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                logOn = this.CommonLogOn(in fragment, point);
                if(logOn.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateMLLogOnStatement(logOn);
                }
            }
            cursor.c.Reset(rootIndex);
            // CommonLogOn failed, so the rule reports failure with default after rewinding.
            return default(TdsMLLogOn);
        }

        /// <summary>
        /// Accepts a single token that is either IDENT or, failing that, NUMBERBRACEIDENTIFIER, and
        /// returns that token itself rather than a node. Returns default for empty input or any
        /// other token.
        /// </summary>
        protected Zenletia.Parsers.Coco.Token Identifier(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cursor;
            cursor = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint backtrack = 0; int rootIndex = 0; Zenletia.Parsers.Coco.Token identifier = null;
            bool matched = false;
            if(s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if(!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return default(Zenletia.Parsers.Coco.Token);
                }
                // Save holds the position on the candidate token for the second test.
                cursor.c.Save();
                // Bit 0 records that the NUMBERBRACEIDENTIFIER test has been tried.
                backtrack &= ~(uint)1;
                matched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._IDENT, this, default(RObjectType));
                if(matched)
                {
                    MλMatched(cursor.c.Value);
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            else
            {
                cursor.c.Restore();
            }
            // The cursor has not moved since the IDENT test, so the second test checks the same
            // token.
            if(!matched && (backtrack & (1u << 0)) == 0)
            {
                backtrack |= (1u << 0);
                matched = cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._NUMBERBRACEIDENTIFIER, this, default(RObjectType));
                if(matched)
                {
                    MλMatched(cursor.c.Value);
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            if(matched)
            {
                // The matched token is the result, and SyncParent hands the advanced position back
                // to the caller's fragment.
                identifier = cursor.c.Value;
                cursor.c.SyncParent();
                return identifier;
            }
            // Neither token kind matched, so the rule undoes its changes and rewinds before
            // returning default.
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return default(Zenletia.Parsers.Coco.Token);
        }
    }
}
