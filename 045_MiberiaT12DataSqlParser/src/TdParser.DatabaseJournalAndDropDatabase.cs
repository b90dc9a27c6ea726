/*
 * Recognises a group of dialect clauses from a token fragment and builds AST nodes for them:
 * default journal table clauses with and without DROP, after-journal keyword options, OVERRIDE
 * [NOT] ON ERROR, storage sizes with optional BYTES and skew, and the bodies of HELP DATABASE and
 * DROP DATABASE. Every method follows one pattern. It allocates a cursor over the fragment and
 * records the root index, then matches keywords one token at a time. Sub-rules such as Name,
 * Expression and Skew run in a fragment created after Save, followed by Rollback on failure or
 * Sync and Commit on success. On success it calls SyncParent and returns the matching Create
 * factory result; on failure it resets to the root index and returns null. Optional tokens use bit
 * flags in λ1: the token is tried first, and on a later mismatch the method calls Restore and
 * retries once without it. StorageOption calls Skew, and HelpDatabase and DropDatabase expect
 * their leading keyword to have been matched already by the caller.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Parsers.Coco;
using MλName = Miberia.AnsiSql.AST.SqlName;
using MλExpr = Miberia.AnsiSql.AST.SqlExpr;
using MλRObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using MλUnion = Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>;
using X = Zenletia.Parsers.Coco.Token;

namespace Miberia.T12Data.Sql.Parser;

public partial class TdParser : global::Miberia.AnsiSql.Parser.SqlParser
{
    /// <summary>
    /// Matches DEFAULT JOURNAL TABLE = followed by a name and passes all five pieces to
    /// CreateDefaultJournalTable. A keyword mismatch, running out of tokens or a failed name resets
    /// the cursor and yields null.
    /// </summary>
    protected TdDefaultJournalTable DefaultJournalTable(in MλUnion s)
    {
        {
            CursorForFragment<X> λ0 = default;
            int λ1 = 0;
            X _DEFAULT_1 = null;
            X _JOURNAL_1 = null;
            X _TABLE_1 = null;
            X _EQ_1 = null;
            MλName _Name_1 = null;
            if (s.MλAlloc(ref λ0))
            {
                // The root index recorded here is what every failure path passes to Reset, so a
                // failed attempt leaves the cursor where it started.
                λ1 = λ0.c.RootIndex;
                if (λ0.c.MoveNext())
                {
                    // A null Value counts as a mismatch instead of being passed to MλMatch.
                    // DEFAULT, TABLE and EQ come from AnsiTokens, while JOURNAL comes from this
                    // dialect's Tokens.
                    var λ2 = λ0.c.Value != null && λ0.c.Value.MλMatch<MλRObjectType>(AnsiTokens._DEFAULT, this, default);
                    if (!λ2)
                    {
                        MλFailed(λ0.c.Value);
                        goto λ8;
                    }
                    MλMatched(λ0.c.Value);
                    _DEFAULT_1 = λ0.c.Value;
                    if (λ0.c.MoveNext())
                    {
                        var λ3 = λ0.c.Value != null && λ0.c.Value.MλMatch<MλRObjectType>(Tokens._JOURNAL, this, default);
                        if (!λ3)
                        {
                            MλFailed(λ0.c.Value);
                            goto λ8;
                        }
                        MλMatched(λ0.c.Value);
                        _JOURNAL_1 = λ0.c.Value;
                        if (λ0.c.MoveNext())
                        {
                            var λ4 = λ0.c.Value != null && λ0.c.Value.MλMatch<MλRObjectType>(AnsiTokens._TABLE, this, default);
                            if (!λ4)
                            {
                                MλFailed(λ0.c.Value);
                                goto λ8;
                            }
                            MλMatched(λ0.c.Value);
                            _TABLE_1 = λ0.c.Value;
                            if (λ0.c.MoveNext())
                            {
                                var λ5 = λ0.c.Value != null && λ0.c.Value.MλMatch<MλRObjectType>(AnsiTokens._EQ, this, default);
                                if (!λ5)
                                {
                                    MλFailed(λ0.c.Value);
                                    goto λ8;
                                }
                                MλMatched(λ0.c.Value);
                                _EQ_1 = λ0.c.Value;
                                // The name is parsed in its own fragment taken after Save. On
                                // failure Rollback runs and control drops through to the reset at
                                // λ8; on success Sync and Commit run before the name is kept.
                                λ0.c.Save();
                                var λ6 = λ0.c.CreateFragment();
                                var λ7 = Name(ref λ6);
                                if (λ7.MλIsFail())
                                {
                                    λ0.c.Rollback();
                                }
                                else
                                {
                                    λ0.c.Sync();
                                    λ0.c.Commit();
                                    _Name_1 = λ7;
                                    goto λ9;
                                }
                            }
                        }
                    }
                }
            }
        // Reached directly on a keyword mismatch, and also by falling through when MoveNext
        // returns false or Name fails, since those paths never return.
        λ8:
            ;
            λ0.c.Reset(λ1);
            goto λ10;
        λ9:
            ;
            // SyncParent is called only on the success path, right before the node is built.
            λ0.c.SyncParent();
            return CreateDefaultJournalTable(_DEFAULT_1, _JOURNAL_1, _TABLE_1, _EQ_1, _Name_1);
        λ10:
            ;
        }
        // Null is the failure result callers receive.
        return null;
    }

    /// <summary>
    /// Same rule as DefaultJournalTable with a leading DROP. For example, DROP DEFAULT JOURNAL
    /// TABLE = j1 passes six parts to CreateDropDefaultJournalTable, while DEFAULT JOURNAL TABLE =
    /// j1 alone fails at the first token.
    /// </summary>
    protected TdDropDefaultJournalTable DropDefaultJournalTable(in MλUnion s)
    {
        {
            CursorForFragment<X> λ0 = default;
            int λ1 = 0;
            X _DROP_1 = null;
            X _DEFAULT_1 = null;
            X _JOURNAL_1 = null;
            X _TABLE_1 = null;
            X _EQ_1 = null;
            MλName _Name_1 = null;
            if (s.MλAlloc(ref λ0))
            {
                λ1 = λ0.c.RootIndex;
                if (λ0.c.MoveNext())
                {
                    var λ2 = λ0.c.Value != null && λ0.c.Value.MλMatch<MλRObjectType>(AnsiTokens._DROP, this, default);
                    if (!λ2)
                    {
                        MλFailed(λ0.c.Value);
                        goto λ9;
                    }
                    MλMatched(λ0.c.Value);
                    _DROP_1 = λ0.c.Value;
                    if (λ0.c.MoveNext())
                    {
                        var λ3 = λ0.c.Value != null && λ0.c.Value.MλMatch<MλRObjectType>(AnsiTokens._DEFAULT, this, default);
                        if (!λ3)
                        {
                            MλFailed(λ0.c.Value);
                            goto λ9;
                        }
                        MλMatched(λ0.c.Value);
                        _DEFAULT_1 = λ0.c.Value;
                        if (λ0.c.MoveNext())
                        {
                            var λ4 = λ0.c.Value != null && λ0.c.Value.MλMatch<MλRObjectType>(Tokens._JOURNAL, this, default);
                            if (!λ4)
                            {
                                MλFailed(λ0.c.Value);
                                goto λ9;
                            }
                            MλMatched(λ0.c.Value);
                            _JOURNAL_1 = λ0.c.Value;
                            if (λ0.c.MoveNext())
                            {
                                var λ5 = λ0.c.Value != null && λ0.c.Value.MλMatch<MλRObjectType>(AnsiTokens._TABLE, this, default);
                                if (!λ5)
                                {
                                    MλFailed(λ0.c.Value);
                                    goto λ9;
                                }
                                MλMatched(λ0.c.Value);
                                _TABLE_1 = λ0.c.Value;
                                if (λ0.c.MoveNext())
                                {
                                    var λ6 = λ0.c.Value != null && λ0.c.Value.MλMatch<MλRObjectType>(AnsiTokens._EQ, this, default);
                                    if (!λ6)
                                    {
                                        MλFailed(λ0.c.Value);
                                        goto λ9;
                                    }
                                    MλMatched(λ0.c.Value);
                                    _EQ_1 = λ0.c.Value;
                                    // Same Save, sub-parse, then Rollback or Sync and Commit
                                    // sequence as in DefaultJournalTable, so a failed name leaves
                                    // nothing committed before the reset at λ9.
                                    λ0.c.Save();
                                    var λ7 = λ0.c.CreateFragment();
                                    var λ8 = Name(ref λ7);
                                    if (λ8.MλIsFail())
                                    {
                                        λ0.c.Rollback();
                                    }
                                    else
                                    {
                                        λ0.c.Sync();
                                        λ0.c.Commit();
                                        _Name_1 = λ8;
                                        goto λ10;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        λ9:
            ;
            λ0.c.Reset(λ1);
            goto λ11;
        λ10:
            ;
            λ0.c.SyncParent();
            return CreateDropDefaultJournalTable(_DROP_1, _DEFAULT_1, _JOURNAL_1, _TABLE_1, _EQ_1, _Name_1);
        λ11:
            ;
        }
        return null;
    }

    /// <summary>
    /// Tries two alternatives in order over the same input. The first is a single keyword, NO, DUAL
    /// or LOCAL, passed to CreateAfterJournalEnum. Only if that fails does it try NOT LOCAL, passed
    /// to CreateAfterJournalValuesNotLocal; if neither matches it returns null.
    /// </summary>
    protected TdAfterJournalValues AfterJournalValuesOption(in MλUnion s)
    {
        CursorForFragment<X> λ0 = default;
        // Bits of λ1 record which fallback keywords have been tested: bit 1 is DUAL and bit 2 is
        // LOCAL.
        uint λ1 = 0;
        int λ2 = 0;
        {
            X _No = null;
            if (!s.MλAlloc(ref λ0))
            {
                goto λ9;
            }
            λ2 = λ0.c.RootIndex;
            if (!λ0.c.MoveNext())
            {
                goto λ8;
            }
            // Save marks the position before the keyword tests. All three tests examine this same
            // current token without advancing the cursor.
            λ0.c.Save();
            λ1 &= ~(uint) 2;
            λ1 &= ~(uint) 1;
            // NO is tried first; on a mismatch control jumps to λ7 to try the other keywords.
            var λ3 = λ0.c.Value != null && λ0.c.Value.MλMatch<MλRObjectType>(AnsiTokens._NO, this, default);
            if (!λ3)
            {
                MλFailed(λ0.c.Value);
                goto λ7;
            }
            MλMatched(λ0.c.Value);
        // Whichever keyword matched is stored in _No, so the factory receives NO, DUAL or LOCAL
        // through the same parameter.
        λ6:
            ;
            _No = λ0.c.Value;
            goto λ10;
        λ7:
            ;
            // Each fallback runs at most once because its bit is set before the test. For example,
            // with input LOCAL, NO fails, DUAL fails, then LOCAL matches and control jumps back to
            // λ6.
            if ((λ1 & 1) == 0)
            {
                λ1 |= 1;
                var λ4 = λ0.c.Value != null && λ0.c.Value.MλMatch<MλRObjectType>(Tokens._DUAL, this, default);
                if (λ4)
                {
                    MλMatched(λ0.c.Value);
                    goto λ6;
                }
                MλFailed(λ0.c.Value);
            }

            if ((λ1 & 2) == 0)
            {
                λ1 |= 2;
                var λ5 = λ0.c.Value != null && λ0.c.Value.MλMatch<MλRObjectType>(AnsiTokens._LOCAL, this, default);
                if (λ5)
                {
                    MλMatched(λ0.c.Value);
                    goto λ6;
                }
                MλFailed(λ0.c.Value);
            }

            // All three keywords failed, so the Save is rolled back, the cursor is reset to the
            // root index, and control moves to the second alternative.
            λ0.c.Rollback();
        λ8:
            ;
            λ0.c.Reset(λ2);
            goto λ11;
        λ9:
            ;
            λ0.c.Restore();
            goto λ7;
        λ10:
            ;
            λ0.c.SyncParent();
            return CreateAfterJournalEnum(_No);
        λ11:
            ;
        }
        {
            // The second alternative starts over by allocating the cursor again and re-recording
            // the root index in λ2. For example, NOT LOCAL reaches this point because NOT failed
            // all three keyword tests in the first block.
            X _NOT = null;
            X _LOCAL = null;
            if (s.MλAlloc(ref λ0))
            {
                λ2 = λ0.c.RootIndex;
                if (λ0.c.MoveNext())
                {
                    var λ12 = λ0.c.Value != null && λ0.c.Value.MλMatch<MλRObjectType>(AnsiTokens._NOT, this, default);
                    if (!λ12)
                    {
                        MλFailed(λ0.c.Value);
                        goto λ14;
                    }
                    MλMatched(λ0.c.Value);
                    _NOT = λ0.c.Value;
                    if (λ0.c.MoveNext())
                    {
                        var λ13 = λ0.c.Value != null && λ0.c.Value.MλMatch<MλRObjectType>(AnsiTokens._LOCAL, this, default);
                        if (!λ13)
                        {
                            MλFailed(λ0.c.Value);
                            goto λ14;
                        }
                        MλMatched(λ0.c.Value);
                        _LOCAL = λ0.c.Value;
                        λ0.c.SyncParent();
                        // Returns as soon as LOCAL follows NOT; any tokens after LOCAL are not
                        // examined.
                        return CreateAfterJournalValuesNotLocal(_NOT, _LOCAL);
                    }
                }
            }
        λ14:
            ;
            // Reset to the root index leaves the cursor as it was on entry before null is
            // returned.
            λ0.c.Reset(λ2);
        }
        return null;
    }

    /// <summary>
    /// Matches OVERRIDE, an optional NOT, then ON ERROR, passing _Not_1 as null when NOT is absent.
    /// NOT is tried first; on any later mismatch the method goes back to the point saved after
    /// OVERRIDE and tries once more without NOT.
    /// </summary>
    protected TdOverrideOnError OverrideOnError(in MλUnion s)
    {
        {
            CursorForFragment<X> λ0 = default;
            // Once bit 1 of λ1 is set, the without-NOT path has been taken, so a further failure
            // gives up instead of retrying.
            uint λ1 = 0;
            int λ2 = 0;
            X _OVERRIDE_1 = null;
            X _Not_1 = null;
            X _ON_1 = null;
            X _ERROR_1 = null;
            // _Not holds the value _Not_1 had before NOT was tried, which is null, so a retry can
            // clear a NOT that was already matched.
            X _Not = _Not_1;
            if (!s.MλAlloc(ref λ0))
            {
                goto λ9;
            }
            λ2 = λ0.c.RootIndex;
            if (!λ0.c.MoveNext())
            {
                goto λ10;
            }
            var λ3 = λ0.c.Value != null && λ0.c.Value.MλMatch<MλRObjectType>(Tokens._OVERRIDE, this, default);
            if (!λ3)
            {
                MλFailed(λ0.c.Value);
                goto λ10;
            }
            MλMatched(λ0.c.Value);
            _OVERRIDE_1 = λ0.c.Value;
            // The Save after OVERRIDE is the point Restore returns to for the retry, and the point
            // Rollback discards on final failure.
            λ0.c.Save();
            if (!λ0.c.MoveNext())
            {
                // If no token follows OVERRIDE, NOT is treated as absent. The ON check at λ8 then
                // finds no token either, and the method fails.
                λ1 |= 1;
            }
            else
            {
                λ1 &= ~(uint) 1;
                _Not = _Not_1;
                var λ4 = λ0.c.Value != null && λ0.c.Value.MλMatch<MλRObjectType>(AnsiTokens._NOT, this, default);
                if (!λ4)
                {
                    MλFailed(λ0.c.Value);
                    goto λ9;
                }
                MλMatched(λ0.c.Value);
                _Not_1 = λ0.c.Value;
            }

        // Example: for OVERRIDE ON ERROR, the NOT test fails on ON. λ9 restores and sets bit 1,
        // control returns here, and ON and ERROR match with _Not_1 null.
        λ8:
            ;
            if (λ0.c.MoveNext())
            {
                var λ5 = λ0.c.Value != null && λ0.c.Value.MλMatch<MλRObjectType>(AnsiTokens._ON, this, default);
                if (!λ5)
                {
                    MλFailed(λ0.c.Value);
                    goto λ9;
                }
                MλMatched(λ0.c.Value);
                _ON_1 = λ0.c.Value;
                if (λ0.c.MoveNext())
                {
                    var λ6 = λ0.c.Value != null && λ0.c.Value.MλMatch<MλRObjectType>(AnsiTokens._ERROR, this, default);
                    if (!λ6)
                    {
                        MλFailed(λ0.c.Value);
                        goto λ9;
                    }
                    MλMatched(λ0.c.Value);
                    _ERROR_1 = λ0.c.Value;
                    λ0.c.SyncParent();
                    return CreateOverrideOnError(_OVERRIDE_1, _Not_1, _ON_1, _ERROR_1);
                }
            }

        // With bit 1 clear, one retry without NOT is made. For example, OVERRIDE NOT ON x fails at
        // ERROR and retries without NOT, then fails at ON because the next token is NOT, and this
        // time falls through to Rollback.
        λ9:
            ;
            if ((λ1 & 1) == 0)
            {
                λ0.c.Restore();
                λ1 |= 1;
                _Not_1 = _Not;
                goto λ8;
            }

            λ0.c.Rollback();
        λ10:
            ;
            λ0.c.Reset(λ2);
        }
        return null;
    }

    /// <summary>
    /// Matches = and an expression, then an optional BYTES and an optional Skew clause. Each
    /// optional part is tried, and on a mismatch the cursor is restored and parsing continues
    /// without it. Once = and the expression have matched, the paths below end in the success
    /// return even when both optional parts are missing.
    /// </summary>
    protected TdStorageOption StorageOption(in MλUnion s)
    {
        {
            CursorForFragment<X> λ0 = default;
            // Bit 2 of λ1 marks the BYTES choice as settled without BYTES; bit 1 does the same for
            // the skew.
            uint λ1 = 0;
            int λ2 = 0;
            X _EQ_1 = null;
            MλExpr _Expr_1 = null;
            X _BYTES_1 = null;
            TdSkew _StorageOption_1 = null;
            // _StorageOption and _BYTES keep the pre-attempt values, which are null, and the
            // retries copy them back.
            TdSkew _StorageOption = _StorageOption_1;
            X _BYTES = _BYTES_1;
            if (!s.MλAlloc(ref λ0))
            {
                goto λ9;
            }
            λ2 = λ0.c.RootIndex;
            if (!λ0.c.MoveNext())
            {
                goto λ11;
            }
            var λ3 = λ0.c.Value != null && λ0.c.Value.MλMatch<MλRObjectType>(AnsiTokens._EQ, this, default);
            if (!λ3)
            {
                MλFailed(λ0.c.Value);
                goto λ11;
            }
            MλMatched(λ0.c.Value);
            _EQ_1 = λ0.c.Value;
            λ0.c.Save();
            var λ4 = λ0.c.CreateFragment();
            // A failed expression is final because no optional part comes before it that could be
            // retried, so the method rolls back and resets to the root index.
            var λ5 = Expression(ref λ4);
            if (λ5.MλIsFail())
            {
                λ0.c.Rollback();
                goto λ11;
            }
            λ0.c.Sync();
            λ0.c.Commit();
            _Expr_1 = λ5;
            // The Save before BYTES is the point restored to when the next token is not BYTES.
            λ0.c.Save();
            if (!λ0.c.MoveNext())
            {
                // At the end of the tokens, BYTES counts as absent and parsing moves on to the
                // skew attempt. That attempt fails, and the method still returns a node.
                λ1 |= 2;
            }
            else
            {
                λ1 &= ~(uint) 2;
                _BYTES = _BYTES_1;
                var λ6 = λ0.c.Value != null && λ0.c.Value.MλMatch<MλRObjectType>(Tokens._BYTES, this, default);
                if (!λ6)
                {
                    MλFailed(λ0.c.Value);
                    goto λ10;
                }
                MλMatched(λ0.c.Value);
                _BYTES_1 = λ0.c.Value;
            }

        // The skew parse gets its own Save and a fresh fragment, reusing λ4. Bit 1 is cleared here
        // on every pass, so a failed skew takes the restore branch at λ9.
        λ8:
            ;
            λ0.c.Save();
            λ1 &= ~(uint) 1;
            _StorageOption = _StorageOption_1;
            λ0.c.Save();
            λ4 = λ0.c.CreateFragment();
            var λ7 = Skew(in λ4);
            if (λ7.MλIsFail())
            {
                λ0.c.Rollback();
            }
            else
            {
                λ0.c.Sync();
                λ0.c.Commit();
                _StorageOption_1 = λ7;
                goto λ12;
            }

        // A failed skew restores the cursor and returns with _StorageOption_1 null. For example, =
        // 100 BYTES followed by a token other than SKEW yields a node with the expression and
        // BYTES but no skew.
        λ9:
            ;
            if ((λ1 & 1) == 0)
            {
                λ0.c.Restore();
                λ1 |= 1;
                _StorageOption_1 = _StorageOption;
                goto λ12;
            }

            λ0.c.Rollback();
        λ10:
            ;
            // On a BYTES mismatch, the cursor is restored, BYTES is marked absent, and the skew
            // attempt runs on the same token. For example, = 100 SKEW = 5 gives BYTES null and a
            // parsed skew.
            if ((λ1 & 2) == 0)
            {
                λ0.c.Restore();
                λ1 |= 2;
                _BYTES_1 = _BYTES;
                goto λ8;
            }

            λ0.c.Rollback();
        λ11:
            ;
            λ0.c.Reset(λ2);
            goto λ13;
        λ12:
            ;
            λ0.c.SyncParent();
            return CreateStorageOption(_EQ_1, _Expr_1, _BYTES_1, _StorageOption_1);
        λ13:
            ;
        }
        return null;
    }

    /// <summary>
    /// Matches SKEW = expression with an optional trailing PERCENT. Once SKEW, = and the expression
    /// have matched, the node is built in each path below, with _PERCENT_1 null when PERCENT is
    /// missing or not the next token.
    /// </summary>
    protected TdSkew Skew(in MλUnion s)
    {
        {
            CursorForFragment<X> λ0 = default;
            uint λ1 = 0;
            int λ2 = 0;
            X _Skew_1 = null;
            X _EQ_1 = null;
            MλExpr _Expr_1 = null;
            X _PERCENT_1 = null;
            X _PERCENT = _PERCENT_1;
            if (s.MλAlloc(ref λ0))
            {
                λ2 = λ0.c.RootIndex;
                if (!λ0.c.MoveNext())
                {
                    goto λ8;
                }
                // SKEW comes from the dialect's Tokens, while EQ and PERCENT come from AnsiTokens.
                var λ3 = λ0.c.Value != null && λ0.c.Value.MλMatch<MλRObjectType>(Tokens._SKEW, this, default);
                if (!λ3)
                {
                    MλFailed(λ0.c.Value);
                    goto λ8;
                }
                MλMatched(λ0.c.Value);
                _Skew_1 = λ0.c.Value;
                if (!λ0.c.MoveNext())
                {
                    goto λ8;
                }
                var λ4 = λ0.c.Value != null && λ0.c.Value.MλMatch<MλRObjectType>(AnsiTokens._EQ, this, default);
                if (!λ4)
                {
                    MλFailed(λ0.c.Value);
                    goto λ8;
                }
                MλMatched(λ0.c.Value);
                _EQ_1 = λ0.c.Value;
                λ0.c.Save();
                var λ5 = λ0.c.CreateFragment();
                // Unlike the optional PERCENT, a failed expression rolls back and resets, so Skew
                // returns null and StorageOption falls back to no skew.
                var λ6 = Expression(ref λ5);
                if (λ6.MλIsFail())
                {
                    λ0.c.Rollback();
                    goto λ8;
                }
                λ0.c.Sync();
                λ0.c.Commit();
                _Expr_1 = λ6;
                // Save before PERCENT lets a mismatched token be restored and left for the caller.
                λ0.c.Save();
                if (!λ0.c.MoveNext())
                {
                    // With no token after the expression, PERCENT is marked absent and the node is
                    // built straight away.
                    λ1 |= 1;
                    goto λ9;
                }
                λ1 &= ~(uint) 1;
                _PERCENT = _PERCENT_1;
                var λ7 = λ0.c.Value != null && λ0.c.Value.MλMatch<MλRObjectType>(AnsiTokens._PERCENT, this, default);
                if (!λ7)
                {
                    MλFailed(λ0.c.Value);
                }
                else
                {
                    MλMatched(λ0.c.Value);
                    _PERCENT_1 = λ0.c.Value;
                    goto λ9;
                }
            }

            // Reached after a PERCENT mismatch with bit 1 clear. The position is restored,
            // _PERCENT_1 is cleared, and the method still succeeds; for example, SKEW = 10
            // followed by BYTES returns with PERCENT null and BYTES left unconsumed.
            if ((λ1 & 1) == 0)
            {
                λ0.c.Restore();
                λ1 |= 1;
                _PERCENT_1 = _PERCENT;
                goto λ9;
            }

            λ0.c.Rollback();
        λ8:
            ;
            λ0.c.Reset(λ2);
            goto λ10;
        λ9:
            ;
            λ0.c.SyncParent();
            return CreateSkew(_Skew_1, _EQ_1, _Expr_1, _PERCENT_1);
        λ10:
            ;
        }
        return null;
    }

    /// <summary>
    /// Receives a HELP token that the caller has already matched, and matches DATABASE followed by
    /// a name. The help token is passed through to CreateHelpDatabase, and a mismatch or failed
    /// name gives null.
    /// </summary>
    protected TdHelpDatabase HelpDatabase(X help, in MλUnion s)
    {
        {
            CursorForFragment<X> λ0 = default;
            int λ1 = 0;
            X _DATABASE_1 = null;
            MλName _Name_1 = null;
            if (s.MλAlloc(ref λ0))
            {
                λ1 = λ0.c.RootIndex;
                if (λ0.c.MoveNext())
                {
                    var λ2 = λ0.c.Value != null && λ0.c.Value.MλMatch<MλRObjectType>(AnsiTokens._DATABASE, this, default);
                    if (!λ2)
                    {
                        MλFailed(λ0.c.Value);
                        goto λ4;
                    }
                    MλMatched(λ0.c.Value);
                    _DATABASE_1 = λ0.c.Value;
                    // The name is parsed in a fragment taken after Save; a failed Name is rolled
                    // back before the cursor resets at λ4.
                    λ0.c.Save();
                    var λ3 = λ0.c.CreateFragment();
                    var λ4 = Name(ref λ3);
                    if (λ4.MλIsFail())
                    {
                        λ0.c.Rollback();
                    }
                    else
                    {
                        λ0.c.Sync();
                        λ0.c.Commit();
                        _Name_1 = λ4;
                        goto λ5;
                    }
                }
            }
        λ4:
            ;
            λ0.c.Reset(λ1);
            goto λ6;
        λ5:
            ;
            λ0.c.SyncParent();
            return CreateHelpDatabase(help, _DATABASE_1, _Name_1);
        λ6:
            ;
        }
        return null;
    }

    /// <summary>
    /// Same shape as HelpDatabase but with a caller-supplied DROP token, building the node through
    /// CreateDropDatabase. For example, after DROP, the input DATABASE d1 succeeds, while DATABASE
    /// followed by input that Name rejects resets and returns null.
    /// </summary>
    protected TdDropDatabase DropDatabase(X drop, in MλUnion s)
    {
        {
            CursorForFragment<X> λ0 = default;
            int λ1 = 0;
            X _DATABASE_1 = null;
            MλName _Name_1 = null;
            if (s.MλAlloc(ref λ0))
            {
                λ1 = λ0.c.RootIndex;
                if (λ0.c.MoveNext())
                {
                    var λ2 = λ0.c.Value != null && λ0.c.Value.MλMatch<MλRObjectType>(AnsiTokens._DATABASE, this, default);
                    if (!λ2)
                    {
                        MλFailed(λ0.c.Value);
                        goto λ4;
                    }
                    MλMatched(λ0.c.Value);
                    _DATABASE_1 = λ0.c.Value;
                    λ0.c.Save();
                    var λ3 = λ0.c.CreateFragment();
                    var λ4 = Name(ref λ3);
                    if (λ4.MλIsFail())
                    {
                        λ0.c.Rollback();
                    }
                    else
                    {
                        λ0.c.Sync();
                        λ0.c.Commit();
                        _Name_1 = λ4;
                        goto λ5;
                    }
                }
            }
        λ4:
            ;
            // Reset to the root index undoes the DATABASE token consumed before a failed name, so
            // the caller sees the fragment unchanged.
            λ0.c.Reset(λ1);
            goto λ6;
        λ5:
            ;
            λ0.c.SyncParent();
            return CreateDropDatabase(drop, _DATABASE_1, _Name_1);
        λ6:
            ;
        }
        return null;
    }
}
