/*
 * Parses storage-related pieces of T-SQL index syntax: _XML_COMPRESSION _EQ with an on/off value
 * and optional partitions, the two _ON placement forms, _FILLFACTOR _EQ with an expression, and a
 * dispatcher over thirteen index option rules. Each method allocates a cursor over its token
 * fragment and matches tokens and nested rules in sequence. On success it calls SyncParent and a
 * Create* factory; on failure it resets the cursor to the root index recorded at entry and returns
 * null. Each nested rule runs between a Save and either Rollback (failed) or Sync plus Commit
 * (matched), so a failed attempt keeps nothing it consumed. Choice rules retry alternatives from
 * the same fragment and return the first success; OnPartitionOrExpr and OnPartitionSchema end in
 * TryRecover.
 */
namespace Miberia.Transact.Parser;

using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Transact.Sql.Ast;

using System.Runtime.CompilerServices;

public partial class TSqlParser : SqlParser
{

    // Metadata --------------------------------------------------------------


    // Production Rules ------------------------------------------------------

    /// <summary>
    /// <para>a parser for <see cref="TSqlXMLCompression"/></para>
    /// <code>XMLCompression
    /// 	: _XML_COMPRESSION _EQ OnOffKeyword OnPartitions? 
    /// 	;
    /// </code>
    /// </summary>
    protected virtual TSqlXMLCompression XMLCompression(in Fragment<Token> s)
    {
        // Allocated from s by MλAlloc; every token match and nested rule below advances this one
        // cursor, and its save points nest with those of the called rules.
        CursorForFragment<Token> matchLoopVariable;
        // Bit 1 records whether the fallback for the optional OnPartitions has run; it is cleared
        // just before the optional attempt so the fallback at the end fires at most once per
        // attempt.
        uint mλWasOptional = 0u;
        // The cursor's root index at entry, the position Reset returns to when the rule as a whole
        // fails, so a failed XMLCompression leaves the caller's input untouched.
        int mλRestorePointIndex = 0;
        Token t3 = null;
        Token t4 = null;
        SqlOnOffKeyword run1 = default(SqlOnOffKeyword);
        SqlOnOffKeyword oP3 = default(SqlOnOffKeyword);
        TSqlOnPartitions run2 = default(TSqlOnPartitions);
        TSqlOnPartitions oP4 = default(TSqlOnPartitions);
        // nP3 holds the "absent" value of the optional child (the default in oP4), so the fallback
        // can put oP4 back to it if OnPartitions fails.
        TSqlOnPartitions nP3 = oP4;
        if (s.MλAlloc(out matchLoopVariable))
        {
            mλRestorePointIndex = matchLoopVariable.c.RootIndex;
            // A token counts as matched when MoveNext succeeds and either the value matches
            // _XML_COMPRESSION or MλFailed on that value returns true; a null Value makes the ?.
            // yield null, so the comparison is false and MλFailed decides.
            if (matchLoopVariable.c.MoveNext() && (matchLoopVariable.c.Value?.
                MλMatch(Tokens._XML_COMPRESSION, this) == true || MλFailed(matchLoopVariable.c.Value))
            )
            {
                // The consumed token is reported through MλMatched before it is kept for the node.
                MλMatched(matchLoopVariable.c.Value);
                t3 = matchLoopVariable.c.Value;
            }
            else
            {
                // A missing leading keyword jumps straight to the reset, past the optional-branch
                // fallback, so nothing of this rule is built.
                goto mλFail;
            }
            if (matchLoopVariable.c.MoveNext() && (matchLoopVariable.c.Value?.
                MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this) == true || MλFailed(matchLoopVariable.c.Value))
            )
            {
                MλMatched(matchLoopVariable.c.Value);
                t4 = matchLoopVariable.c.Value;
            }
            else
            {
                goto mλFail;
            }
            // Save marks the position before the nested rule so Rollback can undo whatever
            // OnOffKeyword consumed if it fails.
            matchLoopVariable.c.Save();
            // CreateFragment gives the nested rule a fragment starting at the cursor; its result
            // is tested with MλIsFail rather than compared to null here.
            run1 = OnOffKeyword(matchLoopVariable.c.CreateFragment());
            if (run1.MλIsFail())
            {
                // The on/off value is required: undo the nested attempt and fail the whole rule.
                matchLoopVariable.c.Rollback();
                goto mλFail;
            }
            else
            {
                // Sync then Commit accept what OnOffKeyword consumed before the cursor moves on.
                matchLoopVariable.c.Sync();
                matchLoopVariable.c.Commit();
                oP3 = run1;
                // This outer save point is what Restore returns to if the partitions are absent;
                // the second Save just below is the one the inner Rollback undoes.
                matchLoopVariable.c.Save();
                mλWasOptional &= ~1u;
                nP3 = oP4;
                matchLoopVariable.c.Save();
                // Optional child: a failure here does not fail XMLCompression, it only sends
                // control to the fallback after the blocks.
                run2 = OnPartitions(matchLoopVariable.c.CreateFragment());
                if (run2.MλIsFail())
                {
                    // With bit 1 still clear, control drops out of both blocks and reaches the
                    // fallback.
                    matchLoopVariable.c.Rollback();
                }
                else
                {
                    matchLoopVariable.c.Sync();
                    matchLoopVariable.c.Commit();
                    oP4 = run2;
                    // With a partition list present, the fallback is skipped and oP4 carries the
                    // parsed node.
                    goto ok0;
                }
            }
        }
        // Example: input _XML_COMPRESSION _EQ followed by an on/off value and nothing else.
        // OnPartitions fails, bit 1 is clear, so the bit is set, the cursor is restored to the
        // save before the optional attempt and oP4 becomes nP3, producing a node with no
        // partitions.
        if ((mλWasOptional & 1u) == 0u)
        {
            mλWasOptional |= 1u;
            matchLoopVariable.c.Restore();
            oP4 = nP3;
            goto ok0;
        }
        else
        {
            matchLoopVariable.c.Rollback();
        }
    mλFail:
        matchLoopVariable.c.Reset(mλRestorePointIndex);
        goto fail0;
    ok0:
        matchLoopVariable.c.SyncParent();
        // Both keyword tokens, the on/off value and the partitions (default when absent) go to the
        // factory.
        return CreateXMLCompression(t3, t4, oP3, oP4);
    fail0:;
        // null is this rule's failure result.
        return null;
    }

    /// <summary>
    /// <para>a parser for <see cref="TSqlOnPartitionOrExpr"/></para>
    /// <code>OnPartitionOrExpr
    /// 	: OnPartitionSchema
    /// 	| OnFileGroupDefault
    /// 	| .OnPartitionSchema
    /// 	;
    /// </code>
    /// </summary>
    protected virtual TSqlOnPartitionOrExpr OnPartitionOrExpr(in Fragment<Token> s)
    {
        // One cursor variable is reused, but each alternative allocates it afresh from s, so each
        // starts at the same input position.
        CursorForFragment<Token> matchLoopVariable;
        int mλRestorePointIndex = 0;
        TSqlOnPartitionSchema run3 = default(TSqlOnPartitionSchema);
        TSqlOnPartitionSchema oP5 = default(TSqlOnPartitionSchema);
        if (s.MλAlloc(out matchLoopVariable))
        {
            // Each alternative records its own restore point.
            mλRestorePointIndex = matchLoopVariable.c.RootIndex;
            matchLoopVariable.c.Save();
            // First alternative: the parenthesised form handled by OnPartitionSchema.
            run3 = OnPartitionSchema(matchLoopVariable.c.CreateFragment());
            if (run3.MλIsFail())
            {
                matchLoopVariable.c.Rollback();
            }
            else
            {
                matchLoopVariable.c.Sync();
                matchLoopVariable.c.Commit();
                oP5 = run3;
                goto ok0;
            }
        }
        // Reset before the next alternative so OnFileGroupDefault sees the same _ON token.
        matchLoopVariable.c.Reset(mλRestorePointIndex);
        goto fail0;
    ok0:
        matchLoopVariable.c.SyncParent();
        return oP5;
    fail0:;
        // Reached only after the first alternative failed. Both forms begin with _ON and the first
        // success returns, so the parenthesised form must stay first; if the expression form ran
        // first, it would win on any input it accepts and OnPartitionSchema would never see it.
        TSqlOnFileGroupDefault run4 = default(TSqlOnFileGroupDefault);
        TSqlOnFileGroupDefault oP6 = default(TSqlOnFileGroupDefault);
        if (s.MλAlloc(out matchLoopVariable))
        {
            mλRestorePointIndex = matchLoopVariable.c.RootIndex;
            matchLoopVariable.c.Save();
            run4 = OnFileGroupDefault(matchLoopVariable.c.CreateFragment());
            if (run4.MλIsFail())
            {
                matchLoopVariable.c.Rollback();
            }
            else
            {
                matchLoopVariable.c.Sync();
                matchLoopVariable.c.Commit();
                oP6 = run4;
                goto ok1;
            }
        }
        // Reset so the recovery step below works from the rule's original start.
        matchLoopVariable.c.Reset(mλRestorePointIndex);
        goto fail1;
    ok1:
        matchLoopVariable.c.SyncParent();
        return oP6;
    fail1:;
        TSqlOnPartitionSchema run5 = default(TSqlOnPartitionSchema);
        TSqlOnPartitionSchema oP7 = default(TSqlOnPartitionSchema);
        // Last resort: TryRecover with OnRecovery and the TSqlOnPartitionSchema factory. It is
        // given the original fragment s, not the cursor, so it sees the input from the rule's
        // start.
        run5 = TryRecover<TSqlOnPartitionSchema>(s, OnRecovery,
            TSqlOnPartitionSchema.Factory
        );
        // A recovered value is returned as this rule's result.
        if (!run5.MλIsFail())
        {
            oP7 = run5;
            return oP7;
        }
        // null only after both alternatives and recovery have failed.
        return null;
    }

    /// <summary>
    /// <para>a parser for <see cref="TSqlOnFileGroupDefault"/></para>
    /// <code>OnFileGroupDefault
    /// 	: _ON Expression
    /// 	;
    /// </code>
    /// </summary>
    protected virtual TSqlOnFileGroupDefault OnFileGroupDefault(in Fragment<Token> s)
    {
        // Same cursor pattern as the other rules: allocate from s, match, then either sync the
        // parent or reset.
        CursorForFragment<Token> matchLoopVariable;
        int mλRestorePointIndex = 0;
        Token t5 = null;
        SqlExpr expr0 = default(SqlExpr);
        SqlExpr oP8 = default(SqlExpr);
        if (s.MλAlloc(out matchLoopVariable))
        {
            mλRestorePointIndex = matchLoopVariable.c.RootIndex;
            // _ON is required first; without it the rule fails with no tokens consumed.
            if (matchLoopVariable.c.MoveNext() && (matchLoopVariable.c.Value?.
                MλMatch(Miberia.AnsiSql.Parser.Tokens._ON, this) == true || MλFailed(matchLoopVariable.c.Value))
            )
            {
                MλMatched(matchLoopVariable.c.Value);
                t5 = matchLoopVariable.c.Value;
                matchLoopVariable.c.Save();
                // The rest is one Expression; if it fails, Rollback undoes it and control drops to
                // the reset below.
                expr0 = Expression(matchLoopVariable.c.CreateFragment());
                if (expr0.MλIsFail())
                {
                    matchLoopVariable.c.Rollback();
                }
                else
                {
                    matchLoopVariable.c.Sync();
                    matchLoopVariable.c.Commit();
                    oP8 = expr0;
                    goto ok0;
                }
            }
        }
        // Reached when _ON or Expression fails; the cursor goes back to its entry index.
        matchLoopVariable.c.Reset(mλRestorePointIndex);
        goto fail0;
    ok0:
        matchLoopVariable.c.SyncParent();
        // The node keeps the _ON token and the parsed expression.
        return CreateOnFileGroupDefault(t5, oP8);
    fail0:;
        return null;
    }

    /// <summary>
    /// <para>a parser for <see cref="TSqlOnPartitionSchema"/></para>
    /// <code>OnPartitionSchema
    /// 	: _ON Name _LPAR Name _RPAR
    /// 	| .OnPartitionOrExpr_
    /// 	;
    /// </code>
    /// </summary>
    protected virtual TSqlOnPartitionSchema OnPartitionSchema(in Fragment<Token> s)
    {
        // Set once _LPAR is matched; only failures after that point try recovery. Input with _ON
        // and a Name but no _LPAR returns null, which lets OnPartitionOrExpr fall through to
        // OnFileGroupDefault.
        bool λRecoveryH0 = false;
        CursorForFragment<Token> matchLoopVariable;
        int mλRestorePointIndex = 0;
        Token t6 = null;
        SqlName run6 = default(SqlName);
        SqlName oP9 = default(SqlName);
        Token t7 = null;
        SqlName run7 = default(SqlName);
        SqlName run8 = default(SqlName);
        Token t8 = null;
        if (s.MλAlloc(out matchLoopVariable))
        {
            mλRestorePointIndex = matchLoopVariable.c.RootIndex;
            // _ON is the first required token; a mismatch has no else branch and falls through to
            // the reset.
            if (matchLoopVariable.c.MoveNext() && (matchLoopVariable.c.Value?.
                MλMatch(Miberia.AnsiSql.Parser.Tokens._ON, this) == true || MλFailed(matchLoopVariable.c.Value))
            )
            {
                MλMatched(matchLoopVariable.c.Value);
                t6 = matchLoopVariable.c.Value;
                matchLoopVariable.c.Save();
                // The name before the parenthesis is kept in oP9.
                run6 = Name(matchLoopVariable.c.CreateFragment());
                if (run6.MλIsFail())
                {
                    matchLoopVariable.c.Rollback();
                }
                else
                {
                    matchLoopVariable.c.Sync();
                    matchLoopVariable.c.Commit();
                    oP9 = run6;
                    // _LPAR must follow the first name directly.
                    if (matchLoopVariable.c.MoveNext() && (matchLoopVariable.c.Value?.
                        MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this) == true || MλFailed(matchLoopVariable.c.Value))
                    )
                    {
                        MλMatched(matchLoopVariable.c.Value);
                        t7 = matchLoopVariable.c.Value;
                        // Past this token the input is committed to the parenthesised form, so
                        // later failures try recovery rather than giving way to other
                        // alternatives.
                        λRecoveryH0 = true;
                        {
                            matchLoopVariable.c.Save();
                            // The name inside the parentheses; run8 receives it only when it
                            // parses.
                            run7 = Name(matchLoopVariable.c.CreateFragment());
                            if (run7.MλIsFail())
                            {
                                matchLoopVariable.c.Rollback();
                            }
                            else
                            {
                                matchLoopVariable.c.Sync();
                                matchLoopVariable.c.Commit();
                                run8 = run7;
                                // _RPAR closes the form; it is the last required token.
                                if (matchLoopVariable.c.MoveNext() && (matchLoopVariable.c.Value?.
                                    MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this) == true || MλFailed(matchLoopVariable.c.Value))
                                )
                                {
                                    MλMatched(matchLoopVariable.c.Value);
                                    t8 = matchLoopVariable.c.Value;
                                    // All five pieces matched in order.
                                    goto ok0;
                                }
                            }
                        }
                    }
                }
            }
        }
        // Any mismatch in the nested blocks lands here, because no failed test has an else branch.
        matchLoopVariable.c.Reset(mλRestorePointIndex);
        goto fail0;
    ok0:
        matchLoopVariable.c.SyncParent();
        // The three tokens and the two names go to the factory in source order.
        return CreateOnPartitionSchema(t6, oP9, t7, run8, t8);
    fail0:;
        TSqlOnPartitionSchema run9 = default(TSqlOnPartitionSchema);
        TSqlOnPartitionSchema oP14 = default(TSqlOnPartitionSchema);
        // Example: _ON Name _LPAR _RPAR. The inner Name fails after the flag is set, so TryRecover
        // is tried from s. With _ON Name and no _LPAR, the flag stays false and null is returned.
        if (λRecoveryH0)
        {
            // Recovery works from the original fragment s, since the cursor was already reset.
            run9 = TryRecover<TSqlOnPartitionSchema>(s, OnRecovery,
                TSqlOnPartitionSchema.Factory
            );
            if (!run9.MλIsFail())
            {
                oP14 = run9;
                return oP14;
            }
        }
        // null when the flag is unset or recovery fails.
        return null;
    }

    /// <summary>
    /// <para>a parser for <see cref="TSqlFillFactor"/></para>
    /// <code>FillFactor
    /// 	: _FILLFACTOR _EQ Expression
    /// 	;
    /// </code>
    /// </summary>
    protected virtual TSqlFillFactor FillFactor(in Fragment<Token> s)
    {
        // Cursor and restore point follow the same pattern as XMLCompression.
        CursorForFragment<Token> matchLoopVariable;
        int mλRestorePointIndex = 0;
        Token t9 = null;
        Token t10 = null;
        SqlExpr expr1 = default(SqlExpr);
        SqlExpr oP15 = default(SqlExpr);
        if (s.MλAlloc(out matchLoopVariable))
        {
            mλRestorePointIndex = matchLoopVariable.c.RootIndex;
            // _FILLFACTOR must be the first token.
            if (matchLoopVariable.c.MoveNext() && (matchLoopVariable.c.Value?.
                MλMatch(Tokens._FILLFACTOR, this) == true || MλFailed(matchLoopVariable.c.Value))
            )
            {
                MλMatched(matchLoopVariable.c.Value);
                t9 = matchLoopVariable.c.Value;
            }
            else
            {
                // A missing keyword jumps to the shared reset.
                goto mλFail;
            }
            // _EQ has no else branch; on a mismatch control leaves the block and reaches mλFail
            // anyway.
            if (matchLoopVariable.c.MoveNext() && (matchLoopVariable.c.Value?.
                MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this) == true || MλFailed(matchLoopVariable.c.Value))
            )
            {
                MλMatched(matchLoopVariable.c.Value);
                t10 = matchLoopVariable.c.Value;
                matchLoopVariable.c.Save();
                // The value is a general Expression; a failure rolls back and ends in the reset.
                expr1 = Expression(matchLoopVariable.c.CreateFragment());
                if (expr1.MλIsFail())
                {
                    matchLoopVariable.c.Rollback();
                }
                else
                {
                    matchLoopVariable.c.Sync();
                    matchLoopVariable.c.Commit();
                    oP15 = expr1;
                    goto ok0;
                }
            }
        }
    // Both failure routes, the goto and the fall-through, share this reset to the entry index.
    mλFail:
        matchLoopVariable.c.Reset(mλRestorePointIndex);
        goto fail0;
    ok0:
        matchLoopVariable.c.SyncParent();
        // The node keeps both tokens and the expression.
        return CreateFillFactor(t9, t10, oP15);
    fail0:;
        return null;
    }

    /// <summary>
    /// <para>a parser for <see cref="TSqlIndexOption"/></para>
    /// <code>IndexOption
    /// 	: IndexOptionCompressionDelay
    /// 	| IndexOptionDataCompression
    /// 	| IndexOptionXMLCompression
    /// 	| IndexOptionFillfactor
    /// 	| OnlineIndexOption
    /// 	| FileStreamOn
    /// 	| MaxdopIndexOption
    /// 	| MoveToIndexOption
    /// 	| IndexOptionOnOff
    /// 	| MaxDuration
    /// 	| WaitAtLowPriority
    /// 	| IndexOptionValueList
    /// 	| IndexOptionValue
    /// 	;
    /// </code>
    /// </summary>
    protected virtual TSqlIndexOption IndexOption(in Fragment<Token> s)
    {
        // Thirteen alternatives, each run the same way: allocate from s, Save, call, then Rollback
        // or Sync plus Commit, and either SyncParent and return, or Reset and go on.
        CursorForFragment<Token> matchLoopVariable;
        int mλRestorePointIndex = 0;
        TSqlIndexOptionCompressionDelay run10 = default(TSqlIndexOptionCompressionDelay);
        TSqlIndexOptionCompressionDelay oP16 = default(TSqlIndexOptionCompressionDelay);
        // First alternative: IndexOptionCompressionDelay.
        if (s.MλAlloc(out matchLoopVariable))
        {
            mλRestorePointIndex = matchLoopVariable.c.RootIndex;
            matchLoopVariable.c.Save();
            run10 = IndexOptionCompressionDelay(matchLoopVariable.c.CreateFragment());
            if (run10.MλIsFail())
            {
                matchLoopVariable.c.Rollback();
            }
            else
            {
                matchLoopVariable.c.Sync();
                matchLoopVariable.c.Commit();
                oP16 = run10;
                goto ok0;
            }
        }
        // Each failed alternative resets to its root index before the next allocation, so every
        // alternative starts at the same token.
        matchLoopVariable.c.Reset(mλRestorePointIndex);
        goto fail0;
    ok0:
        matchLoopVariable.c.SyncParent();
        return oP16;
    fail0:;
        // No alternative compares match lengths; the first success wins. An alternative that
        // accepts a prefix of a later one's input would hide the later one, so order decides the
        // result.
        TSqlIndexOptionDataCompression run11 = default(TSqlIndexOptionDataCompression);
        TSqlIndexOptionDataCompression oP17 = default(TSqlIndexOptionDataCompression);
        if (s.MλAlloc(out matchLoopVariable))
        {
            mλRestorePointIndex = matchLoopVariable.c.RootIndex;
            matchLoopVariable.c.Save();
            run11 = IndexOptionDataCompression(matchLoopVariable.c.CreateFragment());
            if (run11.MλIsFail())
            {
                matchLoopVariable.c.Rollback();
            }
            else
            {
                matchLoopVariable.c.Sync();
                matchLoopVariable.c.Commit();
                oP17 = run11;
                goto ok1;
            }
        }
        matchLoopVariable.c.Reset(mλRestorePointIndex);
        goto fail1;
    ok1:
        matchLoopVariable.c.SyncParent();
        return oP17;
    fail1:;
        // Third alternative: IndexOptionXMLCompression.
        TSqlIndexOptionXMLCompression run12 = default(TSqlIndexOptionXMLCompression);
        TSqlIndexOptionXMLCompression oP18 = default(TSqlIndexOptionXMLCompression);
        if (s.MλAlloc(out matchLoopVariable))
        {
            mλRestorePointIndex = matchLoopVariable.c.RootIndex;
            matchLoopVariable.c.Save();
            run12 = IndexOptionXMLCompression(matchLoopVariable.c.CreateFragment());
            if (run12.MλIsFail())
            {
                matchLoopVariable.c.Rollback();
            }
            else
            {
                matchLoopVariable.c.Sync();
                matchLoopVariable.c.Commit();
                oP18 = run12;
                goto ok2;
            }
        }
        matchLoopVariable.c.Reset(mλRestorePointIndex);
        goto fail2;
    ok2:
        matchLoopVariable.c.SyncParent();
        return oP18;
    fail2:;
        // Fourth alternative: IndexOptionFillfactor.
        TSqlIndexOptionFillfactor run13 = default(TSqlIndexOptionFillfactor);
        TSqlIndexOptionFillfactor oP19 = default(TSqlIndexOptionFillfactor);
        if (s.MλAlloc(out matchLoopVariable))
        {
            mλRestorePointIndex = matchLoopVariable.c.RootIndex;
            matchLoopVariable.c.Save();
            run13 = IndexOptionFillfactor(matchLoopVariable.c.CreateFragment());
            if (run13.MλIsFail())
            {
                matchLoopVariable.c.Rollback();
            }
            else
            {
                matchLoopVariable.c.Sync();
                matchLoopVariable.c.Commit();
                oP19 = run13;
                goto ok3;
            }
        }
        matchLoopVariable.c.Reset(mλRestorePointIndex);
        goto fail3;
    ok3:
        matchLoopVariable.c.SyncParent();
        return oP19;
    fail3:;
        // Fifth alternative: OnlineIndexOption.
        TSqlOnlineIndexOption run14 = default(TSqlOnlineIndexOption);
        TSqlOnlineIndexOption oP20 = default(TSqlOnlineIndexOption);
        if (s.MλAlloc(out matchLoopVariable))
        {
            mλRestorePointIndex = matchLoopVariable.c.RootIndex;
            matchLoopVariable.c.Save();
            run14 = OnlineIndexOption(matchLoopVariable.c.CreateFragment());
            if (run14.MλIsFail())
            {
                matchLoopVariable.c.Rollback();
            }
            else
            {
                matchLoopVariable.c.Sync();
                matchLoopVariable.c.Commit();
                oP20 = run14;
                goto ok4;
            }
        }
        matchLoopVariable.c.Reset(mλRestorePointIndex);
        goto fail4;
    ok4:
        matchLoopVariable.c.SyncParent();
        return oP20;
    fail4:;
        // Sixth alternative: FileStreamOn.
        TSqlFileStreamOn run15 = default(TSqlFileStreamOn);
        TSqlFileStreamOn oP21 = default(TSqlFileStreamOn);
        if (s.MλAlloc(out matchLoopVariable))
        {
            mλRestorePointIndex = matchLoopVariable.c.RootIndex;
            matchLoopVariable.c.Save();
            run15 = FileStreamOn(matchLoopVariable.c.CreateFragment());
            if (run15.MλIsFail())
            {
                matchLoopVariable.c.Rollback();
            }
            else
            {
                matchLoopVariable.c.Sync();
                matchLoopVariable.c.Commit();
                oP21 = run15;
                goto ok5;
            }
        }
        matchLoopVariable.c.Reset(mλRestorePointIndex);
        goto fail5;
    ok5:
        matchLoopVariable.c.SyncParent();
        return oP21;
    fail5:;
        // Seventh alternative: MaxdopIndexOption.
        TSqlMaxdopIndexOption run16 = default(TSqlMaxdopIndexOption);
        TSqlMaxdopIndexOption oP22 = default(TSqlMaxdopIndexOption);
        if (s.MλAlloc(out matchLoopVariable))
        {
            mλRestorePointIndex = matchLoopVariable.c.RootIndex;
            matchLoopVariable.c.Save();
            run16 = MaxdopIndexOption(matchLoopVariable.c.CreateFragment());
            if (run16.MλIsFail())
            {
                matchLoopVariable.c.Rollback();
            }
            else
            {
                matchLoopVariable.c.Sync();
                matchLoopVariable.c.Commit();
                oP22 = run16;
                goto ok6;
            }
        }
        matchLoopVariable.c.Reset(mλRestorePointIndex);
        goto fail6;
    ok6:
        matchLoopVariable.c.SyncParent();
        return oP22;
    fail6:;
        // Eighth alternative: MoveToIndexOption.
        TSqlMoveToIndexOption run17 = default(TSqlMoveToIndexOption);
        TSqlMoveToIndexOption oP23 = default(TSqlMoveToIndexOption);
        if (s.MλAlloc(out matchLoopVariable))
        {
            mλRestorePointIndex = matchLoopVariable.c.RootIndex;
            matchLoopVariable.c.Save();
            run17 = MoveToIndexOption(matchLoopVariable.c.CreateFragment());
            if (run17.MλIsFail())
            {
                matchLoopVariable.c.Rollback();
            }
            else
            {
                matchLoopVariable.c.Sync();
                matchLoopVariable.c.Commit();
                oP23 = run17;
                goto ok7;
            }
        }
        matchLoopVariable.c.Reset(mλRestorePointIndex);
        goto fail7;
    ok7:
        matchLoopVariable.c.SyncParent();
        return oP23;
    fail7:;
        // Ninth alternative: IndexOptionOnOff.
        TSqlIndexOptionOnOff run18 = default(TSqlIndexOptionOnOff);
        TSqlIndexOptionOnOff oP24 = default(TSqlIndexOptionOnOff);
        if (s.MλAlloc(out matchLoopVariable))
        {
            mλRestorePointIndex = matchLoopVariable.c.RootIndex;
            matchLoopVariable.c.Save();
            run18 = IndexOptionOnOff(matchLoopVariable.c.CreateFragment());
            if (run18.MλIsFail())
            {
                matchLoopVariable.c.Rollback();
            }
            else
            {
                matchLoopVariable.c.Sync();
                matchLoopVariable.c.Commit();
                oP24 = run18;
                goto ok8;
            }
        }
        matchLoopVariable.c.Reset(mλRestorePointIndex);
        goto fail8;
    ok8:
        matchLoopVariable.c.SyncParent();
        return oP24;
    fail8:;
        // Tenth alternative: MaxDuration, returning TSqlMaxDurationOption.
        TSqlMaxDurationOption run19 = default(TSqlMaxDurationOption);
        TSqlMaxDurationOption oP25 = default(TSqlMaxDurationOption);
        if (s.MλAlloc(out matchLoopVariable))
        {
            mλRestorePointIndex = matchLoopVariable.c.RootIndex;
            matchLoopVariable.c.Save();
            run19 = MaxDuration(matchLoopVariable.c.CreateFragment());
            if (run19.MλIsFail())
            {
                matchLoopVariable.c.Rollback();
            }
            else
            {
                matchLoopVariable.c.Sync();
                matchLoopVariable.c.Commit();
                oP25 = run19;
                goto ok9;
            }
        }
        matchLoopVariable.c.Reset(mλRestorePointIndex);
        goto fail9;
    ok9:
        matchLoopVariable.c.SyncParent();
        return oP25;
    fail9:;
        // Eleventh alternative: WaitAtLowPriority.
        TSqlWaitAtLowPriority run20 = default(TSqlWaitAtLowPriority);
        TSqlWaitAtLowPriority oP26 = default(TSqlWaitAtLowPriority);
        if (s.MλAlloc(out matchLoopVariable))
        {
            mλRestorePointIndex = matchLoopVariable.c.RootIndex;
            matchLoopVariable.c.Save();
            run20 = WaitAtLowPriority(matchLoopVariable.c.CreateFragment());
            if (run20.MλIsFail())
            {
                matchLoopVariable.c.Rollback();
            }
            else
            {
                matchLoopVariable.c.Sync();
                matchLoopVariable.c.Commit();
                oP26 = run20;
                goto ok10;
            }
        }
        matchLoopVariable.c.Reset(mλRestorePointIndex);
        goto fail10;
    ok10:
        matchLoopVariable.c.SyncParent();
        return oP26;
    fail10:;
        // IndexOptionValueList is tried before IndexOptionValue. Swapping them would let the later
        // rule win wherever it accepts a prefix of the list form's input, leaving the rest of that
        // input for the caller.
        TSqlIndexOptionValueList run21 = default(TSqlIndexOptionValueList);
        TSqlIndexOptionValueList oP27 = default(TSqlIndexOptionValueList);
        if (s.MλAlloc(out matchLoopVariable))
        {
            mλRestorePointIndex = matchLoopVariable.c.RootIndex;
            matchLoopVariable.c.Save();
            run21 = IndexOptionValueList(matchLoopVariable.c.CreateFragment());
            if (run21.MλIsFail())
            {
                matchLoopVariable.c.Rollback();
            }
            else
            {
                matchLoopVariable.c.Sync();
                matchLoopVariable.c.Commit();
                oP27 = run21;
                goto ok11;
            }
        }
        matchLoopVariable.c.Reset(mλRestorePointIndex);
        goto fail11;
    ok11:
        matchLoopVariable.c.SyncParent();
        return oP27;
    fail11:;
        // Last alternative: IndexOptionValue. Unlike OnPartitionOrExpr, this rule has no recovery
        // step after it.
        TSqlIndexOptionValue run22 = default(TSqlIndexOptionValue);
        TSqlIndexOptionValue oP28 = default(TSqlIndexOptionValue);
        if (s.MλAlloc(out matchLoopVariable))
        {
            mλRestorePointIndex = matchLoopVariable.c.RootIndex;
            matchLoopVariable.c.Save();
            run22 = IndexOptionValue(matchLoopVariable.c.CreateFragment());
            if (run22.MλIsFail())
            {
                matchLoopVariable.c.Rollback();
            }
            else
            {
                matchLoopVariable.c.Sync();
                matchLoopVariable.c.Commit();
                oP28 = run22;
                goto ok12;
            }
        }
        matchLoopVariable.c.Reset(mλRestorePointIndex);
        goto fail12;
    ok12:
        matchLoopVariable.c.SyncParent();
        return oP28;
    fail12:;
        // null when all thirteen alternatives fail; each has already reset the cursor.
        return null;
    }
}
