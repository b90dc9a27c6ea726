/*
 * Parses one option of a TPump begin-load statement from a token fragment into an AST node by
 * trying option rules in a fixed order and returning the first that succeeds. Each rule takes a
 * cursor over its fragment with MλAlloc and records a start mark from RootIndex. It then reads
 * tokens with MoveNext/Value, or calls a sub-rule on a child fragment from CreateFragment.
 * Matching paths end with SyncParent and a Create* factory call. Failing paths call Reset(mark)
 * and return null, and callers test that result with FailOps.MλIsFail. Accepted and rejected
 * tokens are reported through MλMatched and MλFailed.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.T12Data.Script.Ast;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.T12Data.Script.Parser
{
    public partial class TdsParser
    {
        /// <summary>
        /// Ordered choice over the option rules: the first non-failing result is returned as a
        /// TdsCompound, and null means no rule matched. The order matters wherever two rules could
        /// accept the same input, because the earlier one wins. For example, both TPErrorTable and
        /// TPErrorTableErrCount start with _ERRORTABLE, and the table-name form is tried first.
        /// </summary>
        protected TdsCompound TPBeginLoadOption(in Fragment<Token> s)
        {
            // One cursor is shared by every attempt; MλAlloc refills it through the ref argument
            // at the start of each block.
            var cursor = default(CursorForFragment<Token>);
            // Holds RootIndex from the latest successful MλAlloc. If MλAlloc returns false, the
            // Reset after that block reuses the previous attempt's value, or 0 before any attempt.
            var mark = 0;
            Fragment<Token> fragment;

            // Every block follows the same sequence: Save, run the sub-rule on a child fragment,
            // and on success call Sync, Commit and SyncParent, then return. On failure it calls
            // Rollback and then Reset(mark) before the next rule is tried.
            if (s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                // Save comes before CreateFragment so that the Rollback on the failure path pairs
                // with it.
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var errorTable = TPErrorTable(in fragment);
                // MλIsFail is checked with the sub-rule's concrete node type; a null return from
                // the sub-rule is how each rule below reports failure.
                if (!FailOps.MλIsFail<TdsTPumpErrorTable>(errorTable))
                {
                    // Sync, Commit and SyncParent run in this order before returning, so the
                    // sub-rule's progress is carried back into this cursor and its parent.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return errorTable;
                }
                // Rollback pairs with the Save above when the sub-rule fails.
                cursor.c.Rollback();
            }
            // Runs whether or not MλAlloc succeeded, so every alternative is tried from the same
            // reset point.
            cursor.c.Reset(mark);

            // Tried only after the _ERRORTABLE TableName form has failed; an input such as
            // ERRORTABLE followed by an integer reaches this rule only if TableName rejected it.
            if (s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var errorTableErrCount = TPErrorTableErrCount(in fragment);
                if (!FailOps.MλIsFail<TdsTPumpErrorTableErrCount>(errorTableErrCount))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return errorTableErrCount;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(mark);

            if (s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var checkpoint = TPCheckpoint(in fragment);
                if (!FailOps.MλIsFail<TdsTPumpCheckpoint>(checkpoint))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return checkpoint;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(mark);

            if (s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var serialize = TPSerialize(in fragment);
                if (!FailOps.MλIsFail<TdsTPumpSerialize>(serialize))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return serialize;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(mark);

            // Delegates through TPDataEncryption to the shared CommonDataEncryption rule rather
            // than reading tokens itself.
            if (s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var dataEncryption = TPDataEncryption(in fragment);
                if (!FailOps.MλIsFail<TdsTPumpDataEncryption>(dataEncryption))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return dataEncryption;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(mark);

            if (s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var arraySupport = TPArraySupport(in fragment);
                if (!FailOps.MλIsFail<TdsTPumpArraySupport>(arraySupport))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return arraySupport;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(mark);

            if (s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var tenacity = TPTenacity(in fragment);
                if (!FailOps.MλIsFail<TdsTPumpTenacity>(tenacity))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return tenacity;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(mark);

            // TPPack is tried before TPPackMaximum, so any input both accept is returned as a
            // TdsTPumpPack.
            if (s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var pack = TPPack(in fragment);
                if (!FailOps.MλIsFail<TdsTPumpPack>(pack))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return pack;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(mark);

            if (s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var packMaximum = TPPackMaximum(in fragment);
                if (!FailOps.MλIsFail<TdsTPumpPackMaximum>(packMaximum))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return packMaximum;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(mark);

            if (s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var latency = TPLatency(in fragment);
                if (!FailOps.MλIsFail<TdsTPumpLatency>(latency))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return latency;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(mark);

            if (s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var rate = TPRate(in fragment);
                if (!FailOps.MλIsFail<TdsTPumpRate>(rate))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return rate;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(mark);

            if (s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var retryTimes = TPRetryTimes(in fragment);
                if (!FailOps.MλIsFail<TdsTPumpRetryTimes>(retryTimes))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return retryTimes;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(mark);

            if (s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var sleep = TPSleep(in fragment);
                if (!FailOps.MλIsFail<TdsTPumpSleep>(sleep))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return sleep;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(mark);

            if (s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var noAtomicUpsert = TPNoAtomicUpsert(in fragment);
                if (!FailOps.MλIsFail<TdsTPumpNoAtomicUpsert>(noAtomicUpsert))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return noAtomicUpsert;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(mark);

            if (s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var noMonitor = TPNoMonitor(in fragment);
                if (!FailOps.MλIsFail<TdsTPumpNoMonitor>(noMonitor))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return noMonitor;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(mark);

            if (s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var robust = TPRobust(in fragment);
                if (!FailOps.MλIsFail<TdsTPumpRobust>(robust))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return robust;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(mark);

            if (s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var macroDB = TPMacroDB(in fragment);
                if (!FailOps.MλIsFail<TdsTPumpMacroDB>(macroDB))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return macroDB;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(mark);

            if (s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                var notify = TPNotify(in fragment);
                if (!FailOps.MλIsFail<TdsTPumpNotify>(notify))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return notify;
                }
                cursor.c.Rollback();
            }
            cursor.c.Reset(mark);

            // Reached only after every alternative has failed; callers see null as the failure
            // result.
            return null;
        }


        /// <summary>
        /// Requires _ERRORTABLE and a TableName, followed by up to three optional keywords tested
        /// in the fixed order APPEND, NODROP, QUEUETABLE. Each keyword is kept as a Token, or left
        /// null when absent.
        /// </summary>
        protected TdsTPumpErrorTable TPErrorTable(in Fragment<Token> s)
        {
            // s=>_ERRORTABLE TableName [_APPEND] [_NODROP] [_QUEUETABLE]
            // out=>[TdsTPumpErrorTable]

            var cursor = default(CursorForFragment<Token>);
            var mark = 0;
            if (s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    var errorTable = cursor.c.Value;
                    // The null check on Value comes before MλMatch, so an empty slot is treated as
                    // a mismatch.
                    if (errorTable != null && errorTable.MλMatch<RObjectType>(Tokens._ERRORTABLE, this, default(RObjectType)))
                    {
                        this.MλMatched(errorTable);
                        // Save is taken after _ERRORTABLE is accepted, so a failing TableName
                        // rolls back only the table-name attempt.
                        cursor.c.Save();
                        var fragment = cursor.c.CreateFragment();
                        var table = TableName(in fragment);
                        // When TableName fails, only Rollback runs and no MλFailed is reported
                        // here; control then falls to Reset(mark) and the method returns null.
                        if (FailOps.MλIsFail<TdsTableName>(table))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            // Sync then Commit makes the TableName tokens part of this cursor
                            // before the optional keywords are read.
                            cursor.c.Sync();
                            cursor.c.Commit();

                            // [_APPEND]
                            Token append = null;
                            // Optional-keyword pattern: Save, read one token, and keep it on a
                            // match. On a mismatch, report MλFailed and Restore to the Save,
                            // leaving the token unread. If MoveNext finds no token, nothing is
                            // restored and the slot stays null.
                            cursor.c.Save();
                            if (cursor.c.MoveNext())
                            {
                                var value = cursor.c.Value;
                                if (value != null && value.MλMatch<RObjectType>(Tokens._APPEND, this, default(RObjectType)))
                                {
                                    this.MλMatched(value);
                                    append = value;
                                }
                                else
                                {
                                    this.MλFailed(value);
                                    cursor.c.Restore();
                                }
                            }

                            // [_NODROP]
                            Token noDrop = null;
                            // For ERRORTABLE t NODROP APPEND, the APPEND slot first reads NODROP,
                            // misses and restores; this slot then takes NODROP. The QUEUETABLE
                            // slot reads APPEND, misses and restores, so APPEND is left for the
                            // caller.
                            cursor.c.Save();
                            if (cursor.c.MoveNext())
                            {
                                var value = cursor.c.Value;
                                if (value != null && value.MλMatch<RObjectType>(Tokens._NODROP, this, default(RObjectType)))
                                {
                                    this.MλMatched(value);
                                    noDrop = value;
                                }
                                else
                                {
                                    this.MλFailed(value);
                                    cursor.c.Restore();
                                }
                            }

                            // [_QUEUETABLE]
                            Token queueTable = null;
                            // Last optional slot; a mismatch here restores the token, so the
                            // method still succeeds and the token remains for the next rule.
                            cursor.c.Save();
                            if (cursor.c.MoveNext())
                            {
                                var value = cursor.c.Value;
                                if (value != null && value.MλMatch<RObjectType>(Tokens._QUEUETABLE, this, default(RObjectType)))
                                {
                                    this.MλMatched(value);
                                    queueTable = value;
                                }
                                else
                                {
                                    this.MλFailed(value);
                                    cursor.c.Restore();
                                }
                            }

                            // SyncParent runs before the factory call, so the parent sees every
                            // accepted token, including any optional ones.
                            cursor.c.SyncParent();
                            return CreateTPErrorTable(errorTable, table, append, noDrop, queueTable);
                        }
                    }
                    else
                    {
                        // MλFailed is reported only when the first token is present but is not
                        // _ERRORTABLE.
                        this.MλFailed(errorTable);
                    }
                }
            }
            // Shared exit for every failed path: the cursor is reset to the mark taken after
            // MλAlloc, and null signals failure.
            cursor.c.Reset(mark);
            return null;
        }

        /// <summary>
        /// Requires _ERRORTABLE and one _INTCON, then accepts an optional second _INTCON. For
        /// ERRORTABLE 10 20, number1 is 10 and number2 is 20; for ERRORTABLE 10, number2 is null.
        /// </summary>
        protected TdsTPumpErrorTableErrCount TPErrorTableErrCount(in Fragment<Token> s)
        {
            // s=>_ERRORTABLE _INTCON [_INTCON]
            // out=>[TdsTPumpErrorTableErrCount]

            var cursor = default(CursorForFragment<Token>);
            var mark = 0;
            if (s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    var errorTable = cursor.c.Value;
                    if (errorTable != null && errorTable.MλMatch<RObjectType>(Tokens._ERRORTABLE, this, default(RObjectType)))
                    {
                        this.MλMatched(errorTable);
                        // If the fragment ends right after _ERRORTABLE, the method returns null
                        // through Reset without calling MλFailed.
                        if (cursor.c.MoveNext())
                        {
                            var number1 = cursor.c.Value;
                            if (number1 != null && number1.MλMatch<RObjectType>(Tokens._INTCON, this, default(RObjectType)))
                            {
                                this.MλMatched(number1);

                                // [_INTCON]
                                Token number2 = null;
                                // The second integer uses the same Save/Restore pattern as the
                                // optional keywords, so a following non-integer token is left
                                // unread.
                                cursor.c.Save();
                                if (cursor.c.MoveNext())
                                {
                                    var value = cursor.c.Value;
                                    if (value != null && value.MλMatch<RObjectType>(Tokens._INTCON, this, default(RObjectType)))
                                    {
                                        this.MλMatched(value);
                                        number2 = value;
                                    }
                                    else
                                    {
                                        this.MλFailed(value);
                                        cursor.c.Restore();
                                    }
                                }

                                // SyncParent publishes the consumed tokens before the node is
                                // built from them.
                                cursor.c.SyncParent();
                                return CreateTPErrorTableErrCount(errorTable, number1, number2);
                            }
                            // Reached when a token follows _ERRORTABLE but is not _INTCON; the
                            // method then resets and returns null.
                            this.MλFailed(number1);
                        }
                    }
                    else
                    {
                        this.MλFailed(errorTable);
                    }
                }
            }
            cursor.c.Reset(mark);
            return null;
        }

        /// <summary>
        /// Requires exactly _CHECKPOINT followed by _INTCON, with no optional parts; any other
        /// shape returns null.
        /// </summary>
        protected TdsTPumpCheckpoint TPCheckpoint(in Fragment<Token> s)
        {
            // s=>_CHECKPOINT _INTCON
            // out=>[TdsTPumpCheckpoint]

            var cursor = default(CursorForFragment<Token>);
            var mark = 0;
            if (s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    var checkpoint = cursor.c.Value;
                    if (checkpoint != null && checkpoint.MλMatch<RObjectType>(Tokens._CHECKPOINT, this, default(RObjectType)))
                    {
                        this.MλMatched(checkpoint);
                        if (cursor.c.MoveNext())
                        {
                            var number = cursor.c.Value;
                            if (number != null && number.MλMatch<RObjectType>(Tokens._INTCON, this, default(RObjectType)))
                            {
                                this.MλMatched(number);
                                // SyncParent comes before the return, so the parent cursor
                                // includes both tokens.
                                cursor.c.SyncParent();
                                return CreateTPCheckpoint(checkpoint, number);
                            }
                            // A non-integer after _CHECKPOINT is reported here; a missing token
                            // after it returns null without a report.
                            this.MλFailed(number);
                        }
                    }
                    else
                    {
                        this.MλFailed(checkpoint);
                    }
                }
            }
            cursor.c.Reset(mark);
            return null;
        }
        /// <summary>
        /// Requires _SERIALIZE followed by _ON or _OFF, and the node receives whichever of the two
        /// tokens was read.
        /// </summary>
        protected TdsTPumpSerialize TPSerialize(in Fragment<Token> s)
        {
            // s=>_SERIALIZE (_ON|_OFF)
            // out=>[TdsTPumpSerialize]

            var cursor = default(CursorForFragment<Token>);
            var mark = 0;
            if (s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    var serialize = cursor.c.Value;
                    if (serialize != null && serialize.MλMatch<RObjectType>(Tokens._SERIALIZE, this, default(RObjectType)))
                    {
                        this.MλMatched(serialize);
                        if (cursor.c.MoveNext())
                        {
                            // _ON|_OFF
                            cursor.c.Save();
                            var onOrOff = cursor.c.Value;
                            if (onOrOff != null && onOrOff.MλMatch<RObjectType>(Tokens._ON, this, default(RObjectType)))
                            {
                                this.MλMatched(onOrOff);
                                cursor.c.SyncParent();
                                return CreateTPSerialize(serialize, onOrOff);
                            }
                            // MλFailed is reported for the _ON test before _OFF is tried, so
                            // SERIALIZE OFF reports one failure for the token and then one match.
                            this.MλFailed(onOrOff);

                            if (onOrOff != null && onOrOff.MλMatch<RObjectType>(Tokens._OFF, this, default(RObjectType)))
                            {
                                this.MλMatched(onOrOff);
                                cursor.c.SyncParent();
                                return CreateTPSerialize(serialize, onOrOff);
                            }
                            this.MλFailed(onOrOff);
                            // Both choices failed: Rollback pairs with the Save above, then
                            // Reset(mark) below returns the cursor to the rule's start.
                            cursor.c.Rollback();
                        }
                    }
                    else
                    {
                        this.MλFailed(serialize);
                    }
                }
            }
            cursor.c.Reset(mark);
            return null;
        }
        /// <summary>
        /// Wraps the shared CommonDataEncryption rule in a TPump-specific node, so this rule
        /// accepts exactly what that rule accepts.
        /// </summary>
        protected TdsTPumpDataEncryption TPDataEncryption(in Fragment<Token> s)
        {
            // s=>DataEncryption
            // out=>[TdsTPumpDataEncryption]

            var cursor = default(CursorForFragment<Token>);
            var mark = 0;
            if (s.MλAlloc(ref cursor))
            {
                mark = cursor.c.RootIndex;
                // Save before the child fragment lets the Rollback on a failed
                // CommonDataEncryption pair with it.
                cursor.c.Save();
                var fragment = cursor.c.CreateFragment();
                var ce1 = CommonDataEncryption(in fragment);
                if (FailOps.MλIsFail<TdsCommonDataEncryption>(ce1))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    // The success path uses the same Sync, Commit and SyncParent order as
                    // TPBeginLoadOption before building the wrapper node from ce1.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateTPDataEncryption(ce1);
                }
            }
            // Also reached when MλAlloc returns false; in that case mark is still 0 and the method
            // returns null.
            cursor.c.Reset(mark);
            return null;
        }
    }
}
