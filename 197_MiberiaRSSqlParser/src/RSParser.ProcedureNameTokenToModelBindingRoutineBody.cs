/*
 * Parses Redshift-specific fragments of routine definitions for an `RSParser` that extends
 * `PgParser`: procedure names, routine characteristics and a model-binding routine body. Each
 * method works as a backtracking matcher over a `Fragment<Token>`. It allocates a cursor, marks
 * positions with `Save`, and on a failed branch returns with `Rollback`/`Restore` or
 * `Reset(parentIndex)` before trying the next alternative. Alternatives are tried in a fixed
 * order, and the first one that succeeds is returned through `SyncParent`. Sub-rule failure is
 * detected with `MatcherOps.MλIsFail` rather than a null test, and a method returns `default`/null
 * when no alternative matches.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Pg.Sql.Parser;
using Miberia.RS.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.RS.Sql.Parser;

public partial class RSParser : PgParser
{
    /// <summary>
    /// Tries three grammar alternatives for a procedure name in turn, each on a freshly allocated
    /// cursor. First: an `_INTCON`, optionally followed by an `_IDENT`. Second: an `_IDENT`
    /// followed by at least one `- part`. Third: a single identifier-like token. In the first two,
    /// each `_MINUS` plus `_IDENT`/`_INTCON` is folded into the name through
    /// `CombineProcedureNameToken`. Returns `default(Token)` when nothing matches.
    /// </summary>
    protected virtual Token ProcedureNameToken(in Fragment<Token> s)
    {
        // One cursor is reused across all three alternatives; `Reset(parentIndex)` between them
        // puts it back at the fragment start.
        var cursor = new CursorForFragment<Token>();
        // Bit flags shared by the whole method. Bit 2 allows the `_INTCON`-only fallback to run
        // once. Bits 1 and 4 allow one `_INTCON` retry per `- part` in the first and second
        // alternatives. Bit 8 records that the second alternative combined at least one part. Bits
        // 16 to 256 mark which single-token kinds the third alternative has already tried.
        uint state = 0;
        int parentIndex = 0;
        Token sprocName = default(Token);
        Token suffix = default(Token);
        Token minusOp = default(Token);
        Token part = default(Token);
        Token combined = default(Token);
        (Token combinedToken, Token suffix) savedName = default;
        (Token combinedToken, Token part, Token minus) savedPart = default;
        // `continueName` means the first alternative produced a usable name and may go on to `-
        // part` suffixes.
        bool continueName = false;
        // `restoreName` means the `_IDENT` suffix after the `_INTCON` was absent or could not be
        // combined, so the name falls back to the bare `_INTCON`.
        bool restoreName = false;

        //sproc_ident: _INTCON _IDENT  {combine($_1, $_2);}
        if (s.MλAlloc(ref cursor))
        {
            // Kept so the cursor can be reset to this fragment's root if this alternative fails.
            parentIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                // First alternative. If the first token is not an `_INTCON`, `continueName` stays
                // false and control moves on to the `_IDENT`-led alternative.
                if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._INTCON, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    sprocName = cursor.c.Value;
                    // Marks the position just after the `_INTCON`. The fallback in the
                    // `restoreName` block restores to this mark when no `_IDENT` suffix is taken.
                    cursor.c.Save();
                    if (!cursor.c.MoveNext())
                    {
                        // The fragment ends right after the `_INTCON`, so the number alone is the
                        // name. Setting bit 2 stops the restore block from running again.
                        state |= 2u;
                        continueName = true;
                    }
                    else
                    {
                        state &= ~2u;
                        // Snapshot of the name before the optional suffix, used if the `_IDENT` is
                        // rejected. At this point `suffix` is still `default`.
                        savedName = (sprocName, suffix);
                        if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._IDENT, this, default(RObjectType)))
                        {
                            MλMatched(cursor.c.Value);
                            suffix = cursor.c.Value;
                            // A fail value from the combiner is treated like a missing `_IDENT`:
                            // the name falls back to the bare `_INTCON` rather than the whole
                            // alternative failing.
                            combined = CombineProcedureNameToken(sprocName, suffix);
                            if (MatcherOps.MλIsFail(combined))
                            {
                                restoreName = true;
                            }
                            else
                            {
                                sprocName = combined;
                                continueName = true;
                            }
                        }
                        else
                        {
                            MλFailed(cursor.c.Value);
                            restoreName = true;
                        }
                    }
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
        }
        else
        {
            restoreName = true;
        }

        if (restoreName)
        {
            // Bit 2 clear means the fallback has not run yet. The cursor returns to just after the
            // `_INTCON`, and the name is restored from the snapshot, so input such as `_INTCON
            // _MINUS ...` still proceeds to the suffix loop.
            if ((state & 2u) == 0)
            {
                cursor.c.Restore();
                state |= 2u;
                sprocName = savedName.combinedToken;
                suffix = savedName.suffix;
                continueName = true;
            }
            else
            {
                // The fallback was already used, so the pending mark is discarded instead.
                cursor.c.Rollback();
            }
        }

        // Suffix loop for the first alternative. Each pass tries to take `_MINUS` followed by
        // `_IDENT`, or by `_INTCON` if the `_IDENT` attempt fails. It stops at the first pass that
        // cannot combine.
        if (continueName)
        {
            //sproc_ident: sproc_ident _MINUS _IDENT  {combine($0, $_1, $_3);}
            //sproc_ident: sproc_ident _MINUS _INTCON  {combine($0, $_1, $_3);}
            while (true)
            {
                // Marks the position before a possible `-`. The `Rollback` after the loop returns
                // to the last such mark, leaving an unconsumed `-` for the caller.
                cursor.c.Save();
                if (!cursor.c.MoveNext())
                {
                    break;
                }
                // Snapshot taken before the pass, so a `-` without a usable part leaves the name
                // exactly as it was.
                savedPart = (sprocName, part, minusOp);
                bool partCombined = false;
                if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._MINUS, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    minusOp = cursor.c.Value;
                    if (cursor.c.MoveNext())
                    {
                        cursor.c.Save();
                        // Clearing bit 1 per pass lets each new `- part` try `_INTCON` once after
                        // `_IDENT`.
                        state &= ~1u;
                        bool partMatched;
                        if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._IDENT, this, default(RObjectType)))
                        {
                            MλMatched(cursor.c.Value);
                            partMatched = true;
                        }
                        else
                        {
                            MλFailed(cursor.c.Value);
                            partMatched = false;
                        }
                        // Retry loop. It combines when a part matched. On a fail result it
                        // restores to the mark after the `-` and, if not yet done this pass,
                        // retries the same token as `_INTCON`. For `name - 7`, `_IDENT` fails on
                        // `7`, bit 1 gets set, `_INTCON` matches, and the loop goes round to
                        // combine `name`, `-`, `7`.
                        while (true)
                        {
                            if (partMatched)
                            {
                                part = cursor.c.Value;
                                combined = CombineProcedureNameToken(sprocName, minusOp, part);
                                if (!MatcherOps.MλIsFail(combined))
                                {
                                    sprocName = combined;
                                    cursor.c.Commit();
                                    partCombined = true;
                                    break;
                                }
                                cursor.c.Restore();
                            }
                            // Reached when the `_IDENT` did not match or its combination failed.
                            // The `_INTCON` retry happens at most once per pass because of bit 1.
                            if ((state & 1u) == 0)
                            {
                                state |= 1u;
                                if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._INTCON, this, default(RObjectType)))
                                {
                                    MλMatched(cursor.c.Value);
                                    partMatched = true;
                                    continue;
                                }
                                MλFailed(cursor.c.Value);
                            }
                            // Both part kinds are exhausted, so the mark after the `-` is dropped
                            // and the pass ends without combining.
                            cursor.c.Rollback();
                            break;
                        }
                    }
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
                if (partCombined)
                {
                    continue;
                }
                // The pass did not combine, so name, part and operator are restored from the
                // snapshot before leaving the loop.
                sprocName = savedPart.combinedToken;
                part = savedPart.part;
                minusOp = savedPart.minus;
                break;
            }
            // Returns the cursor to the mark from the last pass's `Save`, so the token that ended
            // the name is not consumed.
            cursor.c.Rollback();
            cursor.c.SyncParent();
            return sprocName;
        }
        // The first alternative did not start with an `_INTCON`, so the cursor is reset to the
        // fragment root for the `_IDENT`-led alternative.
        cursor.c.Reset(parentIndex);

        //sproc_ident: _IDENT  {$$ = $_1;}
        //sproc_ident: sproc_ident _MINUS _IDENT  {combine($0, $_1, $_3);}
        //sproc_ident: sproc_ident _MINUS _INTCON  {combine($0, $_1, $_3);}
        Token identName = default(Token);
        Token identMinus = default(Token);
        Token identPart = default(Token);
        Token identCombined = default(Token);
        (Token combinedToken, Token part, Token minus) savedIdent = default;
        // Second alternative: `_IDENT` followed by `- part` suffixes, combined with the same retry
        // scheme as above. Bit 4 plays the role of bit 1, and bit 8 records success.
        if (s.MλAlloc(ref cursor))
        {
            parentIndex = cursor.c.RootIndex;
            if (cursor.c.MoveNext())
            {
                if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._IDENT, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    identName = cursor.c.Value;
                    // Bit 8 is cleared before the loop. A bare `_IDENT` with no combined suffix
                    // then leaves it clear and falls through to the third alternative, which
                    // accepts a lone `_IDENT`.
                    state &= ~8u;
                    bool endReached = false;
                    while (true)
                    {
                        cursor.c.Save();
                        if (!cursor.c.MoveNext())
                        {
                            // Running out of tokens is a normal end. `endReached` skips the
                            // snapshot restore below, because no pass was attempted.
                            endReached = true;
                            break;
                        }
                        savedIdent = (identName, identPart, identMinus);
                        bool partCombined = false;
                        if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._MINUS, this, default(RObjectType)))
                        {
                            MλMatched(cursor.c.Value);
                            identMinus = cursor.c.Value;
                            if (cursor.c.MoveNext())
                            {
                                cursor.c.Save();
                                state &= ~4u;
                                bool partMatched;
                                if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._IDENT, this, default(RObjectType)))
                                {
                                    MλMatched(cursor.c.Value);
                                    partMatched = true;
                                }
                                else
                                {
                                    MλFailed(cursor.c.Value);
                                    partMatched = false;
                                }
                                while (true)
                                {
                                    if (partMatched)
                                    {
                                        identPart = cursor.c.Value;
                                        identCombined = CombineProcedureNameToken(identName, identMinus, identPart);
                                        if (!MatcherOps.MλIsFail(identCombined))
                                        {
                                            identName = identCombined;
                                            // At least one `- part` was combined, so this
                                            // alternative may return.
                                            state |= 8u;
                                            cursor.c.Commit();
                                            partCombined = true;
                                            break;
                                        }
                                        cursor.c.Restore();
                                    }
                                    if ((state & 4u) == 0)
                                    {
                                        state |= 4u;
                                        if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._INTCON, this, default(RObjectType)))
                                        {
                                            MλMatched(cursor.c.Value);
                                            partMatched = true;
                                            continue;
                                        }
                                        MλFailed(cursor.c.Value);
                                    }
                                    cursor.c.Rollback();
                                    break;
                                }
                            }
                        }
                        else
                        {
                            MλFailed(cursor.c.Value);
                        }
                        if (partCombined)
                        {
                            continue;
                        }
                        break;
                    }
                    cursor.c.Rollback();
                    // The loop ended on a pass that did not combine, so the name and parts are put
                    // back from that pass's snapshot.
                    if (!endReached)
                    {
                        identName = savedIdent.combinedToken;
                        identPart = savedIdent.part;
                        identMinus = savedIdent.minus;
                    }
                    // Returns only after at least one combination. Otherwise the cursor is reset
                    // and the single-token alternative decides.
                    if ((state & 8u) != 0)
                    {
                        cursor.c.SyncParent();
                        return identName;
                    }
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
        }
        // The second alternative failed or produced no combination, so the cursor returns to the
        // fragment root.
        cursor.c.Reset(parentIndex);

        //sproc_ident: _IDENT  {$$ = $_1;}
        //sproc_ident: _QUOTEDIDENTIFIER  {$$ = $_1;}
        //sproc_ident: _QUOTEDMULTILINEIDENTIFIER  {$$ = $_1;}
        //sproc_ident: _NAMEREPLACEMENT  {$$ = $_1;}
        //sproc_ident: _DOLLARIDENT  {$$ = $_1;}
        //sproc_ident: _DOLLARBRACEIDENTIFIER  {$$ = $_1;}
        bool identMatched = false;
        // Third alternative: exactly one token of the six listed kinds, tested in the order
        // written. The first kind that matches wins.
        if (s.MλAlloc(ref cursor))
        {
            parentIndex = cursor.c.RootIndex;
            if (!cursor.c.MoveNext())
            {
                cursor.c.Reset(parentIndex);
                return default(Token);
            }
            // Clearing bits 16 to 256 makes each kind eligible once. Each kind's block sets its
            // bit before testing.
            cursor.c.Save();
            state &= ~256u;
            state &= ~128u;
            state &= ~64u;
            state &= ~32u;
            state &= ~16u;
            if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._IDENT, this, default(RObjectType)))
            {
                MλMatched(cursor.c.Value);
                identMatched = true;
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
        // Each later kind is tested only if no earlier kind matched. All of them examine the same
        // current token.
        if (!identMatched && (state & 16u) == 0)
        {
            state |= 16u;
            if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._QUOTEDIDENTIFIER, this, default(RObjectType)))
            {
                MλMatched(cursor.c.Value);
                identMatched = true;
            }
            else
            {
                MλFailed(cursor.c.Value);
            }
        }
        if (!identMatched && (state & 32u) == 0)
        {
            state |= 32u;
            if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._QUOTEDMULTILINEIDENTIFIER, this, default(RObjectType)))
            {
                MλMatched(cursor.c.Value);
                identMatched = true;
            }
            else
            {
                MλFailed(cursor.c.Value);
            }
        }
        if (!identMatched && (state & 64u) == 0)
        {
            state |= 64u;
            if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._NAMEREPLACEMENT, this, default(RObjectType)))
            {
                MλMatched(cursor.c.Value);
                identMatched = true;
            }
            else
            {
                MλFailed(cursor.c.Value);
            }
        }
        if (!identMatched && (state & 128u) == 0)
        {
            state |= 128u;
            if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._DOLLARIDENT, this, default(RObjectType)))
            {
                MλMatched(cursor.c.Value);
                identMatched = true;
            }
            else
            {
                MλFailed(cursor.c.Value);
            }
        }
        if (!identMatched && (state & 256u) == 0)
        {
            state |= 256u;
            // This kind is matched against the unaliased `Tokens` set, not `AnsiTokens` as the
            // other kinds are.
            if (cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DOLLARBRACEIDENTIFIER, this, default(RObjectType)))
            {
                MλMatched(cursor.c.Value);
                identMatched = true;
            }
            else
            {
                MλFailed(cursor.c.Value);
            }
        }
        if (identMatched)
        {
            Token ident = cursor.c.Value;
            cursor.c.SyncParent();
            return ident;
        }
        // No kind matched, so the mark is dropped, the cursor goes back to the root, and
        // `default(Token)` signals failure.
        cursor.c.Rollback();
        cursor.c.Reset(parentIndex);
        return default(Token);
    }

    /// <summary>
    /// Overrides the inherited characteristic rule so a non-atomic option is tried first. If
    /// `NonAtomicOption` fails, the cursor is reset and the base rule handles the fragment with the
    /// same `enableRecovery` flag.
    /// </summary>
    protected override ISqlRoutineCharacteristic RoutineCharacteristics(in Fragment<Token> s, bool enableRecovery)
    {
        var cursor = new CursorForFragment<Token>();
        int parentIndex = 0;
        RSNonAtomic result0 = default(RSNonAtomic);
        RSNonAtomic resultNode = default(RSNonAtomic);
        if (s.MλAlloc(ref cursor))
        {
            parentIndex = cursor.c.RootIndex;
            //routine_characteristic: non_atomic_option  {$$ = $_1;}
            cursor.c.Save();
            // The sub-rule gets its own fragment from the current cursor. On success, `Sync` and
            // `Commit` keep the position it reached before returning through `SyncParent`.
            result0 = NonAtomicOption(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(result0))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                resultNode = result0;
                cursor.c.SyncParent();
                return resultNode;
            }
        }
        cursor.c.Reset(parentIndex);
        // Any non-matching input is left to `PgParser`'s rule, so all base characteristics remain
        // accepted.
        return base.RoutineCharacteristics(in s, enableRecovery: enableRecovery);
    }

    /// <summary>
    /// Ordered choice over external-function characteristics: lambda, IAM role, retry timeout, max
    /// batch rows, max batch size, SageMaker, then the Pg-specific return-behavior option and the
    /// generic return-behavior clause. Each alternative saves a mark, calls the sub-rule on a fresh
    /// fragment and rolls back on failure. The first success is returned. A final recovery attempt
    /// runs last, and null is returned if it also fails.
    /// </summary>
    protected virtual ISqlRoutineCharacteristic ExternalFunctionRoutineCharacteristics(in Fragment<Token> s, bool enableRecovery)
    {
        var cursor = new CursorForFragment<Token>();
        int parentIndex = 0;
        ISqlRoutineCharacteristic result0 = default(ISqlRoutineCharacteristic);
        ISqlRoutineCharacteristic resultNode = default(ISqlRoutineCharacteristic);
        if (s.MλAlloc(ref cursor))
        {
            parentIndex = cursor.c.RootIndex;
            //routine_characteristic: lambda_clause  {$$ = $_1;}
            cursor.c.Save();
            // Listed first, so input that `LambdaClause` accepts never reaches the later
            // alternatives.
            result0 = LambdaClause(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(result0))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                resultNode = result0;
                cursor.c.SyncParent();
                return resultNode;
            }
        }
        cursor.c.Reset(parentIndex);

        ISqlRoutineCharacteristic result0_2 = default(ISqlRoutineCharacteristic);
        ISqlRoutineCharacteristic result1 = default(ISqlRoutineCharacteristic);
        if (s.MλAlloc(ref cursor))
        {
            parentIndex = cursor.c.RootIndex;
            //routine_characteristic: iam_role_clause  {$$ = $_1;}
            cursor.c.Save();
            result0_2 = IamRoleClause(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(result0_2))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                result1 = result0_2;
                cursor.c.SyncParent();
                return result1;
            }
        }
        cursor.c.Reset(parentIndex);

        ISqlRoutineCharacteristic result0_3 = default(ISqlRoutineCharacteristic);
        ISqlRoutineCharacteristic result2 = default(ISqlRoutineCharacteristic);
        if (s.MλAlloc(ref cursor))
        {
            parentIndex = cursor.c.RootIndex;
            //routine_characteristic: retry_timeout_clause  {$$ = $_1;}
            cursor.c.Save();
            result0_3 = RetryTimeoutClause(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(result0_3))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                result2 = result0_3;
                cursor.c.SyncParent();
                return result2;
            }
        }
        cursor.c.Reset(parentIndex);

        ISqlRoutineCharacteristic result0_4 = default(ISqlRoutineCharacteristic);
        ISqlRoutineCharacteristic result3 = default(ISqlRoutineCharacteristic);
        if (s.MλAlloc(ref cursor))
        {
            parentIndex = cursor.c.RootIndex;
            //routine_characteristic: maxbatch_rows_clause  {$$ = $_1;}
            cursor.c.Save();
            result0_4 = MaxBatchRowsClause(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(result0_4))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                result3 = result0_4;
                cursor.c.SyncParent();
                return result3;
            }
        }
        cursor.c.Reset(parentIndex);

        ISqlRoutineCharacteristic result0_5 = default(ISqlRoutineCharacteristic);
        ISqlRoutineCharacteristic result4 = default(ISqlRoutineCharacteristic);
        if (s.MλAlloc(ref cursor))
        {
            parentIndex = cursor.c.RootIndex;
            //routine_characteristic: maxbatch_size_clause  {$$ = $_1;}
            cursor.c.Save();
            result0_5 = MaxBatchSizeClause(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(result0_5))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                result4 = result0_5;
                cursor.c.SyncParent();
                return result4;
            }
        }
        cursor.c.Reset(parentIndex);

        ISqlRoutineCharacteristic result0_6 = default(ISqlRoutineCharacteristic);
        ISqlRoutineCharacteristic result5 = default(ISqlRoutineCharacteristic);
        if (s.MλAlloc(ref cursor))
        {
            parentIndex = cursor.c.RootIndex;
            //routine_characteristic: sagemaker_clause  {$$ = $_1;}
            cursor.c.Save();
            result0_6 = SageMakerClause(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(result0_6))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                result5 = result0_6;
                cursor.c.SyncParent();
                return result5;
            }
        }
        cursor.c.Reset(parentIndex);

        PgReturnBehaviorClause result0_7 = default(PgReturnBehaviorClause);
        PgReturnBehaviorClause resultNode_2 = default(PgReturnBehaviorClause);
        if (s.MλAlloc(ref cursor))
        {
            parentIndex = cursor.c.RootIndex;
            //routine_characteristic: create_function_return_behavior_option  {$$ = $_1;}
            cursor.c.Save();
            // `ReturnBehaviorClauseRoutine` is tried before the generic `ReturnBehaviorClause`, so
            // input that both accept yields a `PgReturnBehaviorClause`.
            result0_7 = ReturnBehaviorClauseRoutine(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(result0_7))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                resultNode_2 = result0_7;
                cursor.c.SyncParent();
                return resultNode_2;
            }
        }
        cursor.c.Reset(parentIndex);

        SqlReturnBehaviorClause result0_8 = default(SqlReturnBehaviorClause);
        SqlReturnBehaviorClause resultNode_3 = default(SqlReturnBehaviorClause);
        if (s.MλAlloc(ref cursor))
        {
            parentIndex = cursor.c.RootIndex;
            //routine_characteristic: return_behavior_clause  {$$ = $_1;}
            cursor.c.Save();
            // Reached only if the Pg-specific return-behavior option failed.
            result0_8 = ReturnBehaviorClause(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(result0_8))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                resultNode_3 = result0_8;
                cursor.c.SyncParent();
                return resultNode_3;
            }
        }
        cursor.c.Reset(parentIndex);

        RSLambdaClause result0_9 = default(RSLambdaClause);
        RSLambdaClause resultNode_4 = default(RSLambdaClause);
        if (s.MλAlloc(ref cursor))
        {
            parentIndex = cursor.c.RootIndex;
            //routine_characteristic: lambda_clause  {$$ = $_1;}
            result0_9 = TryRecoverForEndingOptionals<RSLambdaClause>(in s, ExternalFunctionCharacteristicsRecovery, RSLambdaClause.Factory, enableRecovery);
            // Last resort: recovery via `TryRecoverForEndingOptionals` with the
            // `ExternalFunctionCharacteristicsRecovery` setting and the `RSLambdaClause.Factory`
            // constructor, honoring `enableRecovery`. It works on the original fragment `s` rather
            // than a child fragment, and no mark is saved first.
            if (!MatcherOps.MλIsFail(result0_9))
            {
                resultNode_4 = result0_9;
                cursor.c.SyncParent();
                return resultNode_4;
            }
        }
        cursor.c.Reset(parentIndex);
        // Null, not a fail value, is what callers receive when no characteristic matches.
        return null;
    }

    /// <summary>
    /// Parses a routine body as `RoutineBodyStart` followed immediately by `ModelBindingDocument`,
    /// and builds the result with `CreateRoutineBodyDefinition`. Both parts must succeed. Otherwise
    /// the cursor is reset to the fragment root and null is returned.
    /// </summary>
    protected virtual SqlRoutineBody ModelBindingRoutineBody(in Fragment<Token> s)
    {
        var cursor = new CursorForFragment<Token>();
        int parentIndex = 0;
        SqlRoutineBodyStart result0 = default(SqlRoutineBodyStart);
        SqlRoutineBodyStart resultNode = default(SqlRoutineBodyStart);
        RSModelBindingRoutineBody result0_2 = default(RSModelBindingRoutineBody);
        RSModelBindingRoutineBody result1 = default(RSModelBindingRoutineBody);
        if (s.MλAlloc(ref cursor))
        {
            parentIndex = cursor.c.RootIndex;
            //routine_definition: routine_body_start model_binding_document  {$$ = CreateRoutineBodyDefinition($_1, $_2);}
            cursor.c.Save();
            // The body start is parsed first. If it fails, the document is never attempted.
            result0 = RoutineBodyStart(cursor.c.CreateFragment());
            if (MatcherOps.MλIsFail(result0))
            {
                cursor.c.Rollback();
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                resultNode = result0;
                cursor.c.Save();
                // A second mark is saved after the committed start, so a failing document only
                // rolls back its own attempt. The `Reset(parentIndex)` below then also discards
                // the consumed start.
                result0_2 = ModelBindingDocument(cursor.c.CreateFragment());
                if (MatcherOps.MλIsFail(result0_2))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    result1 = result0_2;
                    cursor.c.SyncParent();
                    // Both results are passed to `CreateRoutineBodyDefinition` only after the
                    // cursor has been synced to the parent.
                    return CreateRoutineBodyDefinition(resultNode, result1);
                }
            }
        }
        // Reached when either part failed, so no tokens count as consumed by this rule.
        cursor.c.Reset(parentIndex);
        return null;
    }
}
