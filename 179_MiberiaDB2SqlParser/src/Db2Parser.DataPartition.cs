/*
 * Parses DB2 organize-by values and the DATA CAPTURE option from token fragments into AST nodes by
 * recursive descent with backtracking. OrganizeByValue accepts an optional ROW USING prefix and
 * hands the rest to OrganizeByRowUsing, which tries OrganizeByInsertTime, OrganizeByKeySequence
 * and OrganizeByDimensionsClause in that order; if that fails it accepts a single ROW or COLUMN
 * token. Each method allocates a cursor over its fragment, calls Save before a sub-parse and runs
 * that sub-parse on a fragment created from the cursor. On success it calls Sync, Commit and
 * SyncParent; on failure it calls Rollback and Reset to the recorded root index. Failure is
 * returned as default and detected by callers through MλIsFail.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using System;
using System.Collections.Generic;
using AnyFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.DB2.Sql.Parser;

public partial class Db2Parser
{
    /// <summary>
    /// Two alternatives are tried in turn: the optional ROW USING prefix followed by
    /// OrganizeByRowUsing, then a bare ROW or COLUMN keyword; null is returned when neither
    /// matches.
    /// </summary>
    protected virtual Db2OrganizeByValue OrganizeByValue(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        // Bit flags for alternatives already taken: bit 1 marks that the form without the ROW
        // USING prefix has been tried, and bit 2 marks that COLUMN has been tested after ROW
        // failed.
        var tried = 0u;
        var sq = 0;

        // These hold the matched USING and ROW tokens and stay null when the prefix is absent;
        // they are passed on to build the resulting node.
        Token of = null;
        Token rw = null;
        (Token using1, Token row1) cs = new();

        Db2OrganizeByValue option;

        if (!s.MλAlloc(ref c))
            goto STEP1;

        // Records the cursor's root index so that Reset(sq) can return to the start of this
        // alternative if everything fails.
        sq = c.c.RootIndex;
        c.c.Save();

        // [ ROW USING ]
        if (!c.c.MoveNext())
        {
            // With no token to read, the prefix cannot be present, so the prefix-free form is
            // marked as taken and parsing continues straight to STEP0.
            tried |= 1u;
        }
        else
        {
            tried &= ~1u;
            // Keeps the pre-prefix values (both still null here) so that a retry without the
            // prefix starts with no ROW or USING token.
            cs = (of, rw);

            if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._ROW, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
                goto STEP1;
            }

            MλMatched(c.c.Value);
            rw = c.c.Value;

            if (!c.c.MoveNext())
                goto STEP1;

            if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._USING, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
                goto STEP1;
            }

            MλMatched(c.c.Value);
            of = c.c.Value;
        }

    STEP0:
        c.c.Save();

        // The sub-parse receives the ROW and USING tokens, or nulls, so the node it builds records
        // whether the prefix was written.
        option = OrganizeByRowUsing(rw, of, c.c.CreateFragment());

        if (AnyFail.MλIsFail(option))
        {
            c.c.Rollback();
        }
        else
        {
            c.c.Sync();
            c.c.Commit();

            c.c.SyncParent();
            return option;
        }

    // Reached when the prefix is incomplete or OrganizeByRowUsing failed; if the prefix-free form
    // is untried, the cursor is restored and the inner parse runs again with the saved null
    // tokens. Example: for "INSERT TIME" the first token fails to match ROW, control comes here,
    // and the retry passes the same tokens to OrganizeByRowUsing without a prefix.
    STEP1:
        if ((tried & 1u) == 0u)
        {
            c.c.Restore();
            tried |= 1u;

            of = cs.using1;
            rw = cs.row1;

            goto STEP0;
        }

        // Both forms of the first alternative have failed, so the cursor goes back to the recorded
        // start before the ROW | COLUMN alternative is tried.
        c.c.Rollback();
        c.c.Reset(sq);

        // ROW | COLUMN
        Token rowcol = null;

        if (!s.MλAlloc(ref c))
        {
            c.c.Restore();
            goto STEP3;
        }

        // The root index is read again because a new cursor has just been allocated for this
        // alternative.
        sq = c.c.RootIndex;

        if (!c.c.MoveNext())
            goto STEP4;

        c.c.Save();
        // Clears bit 2 so that STEP3 tests COLUMN once against the same token after ROW fails.
        tried &= ~2u;

        if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._ROW, this, default(RObjectType)))
        {
            MλFailed(c.c.Value);
            goto STEP3;
        }

        MλMatched(c.c.Value);

    // Shared exit for both keywords: whichever of ROW or COLUMN matched is the current token and
    // becomes the node's only content.
    STEP2:
        rowcol = c.c.Value;

        c.c.SyncParent();
        return CreateDb2OrganizeByRowColumn(rowcol);

    // COLUMN is tested against the same token that failed ROW, without advancing, so either
    // keyword is accepted at this single position.
    STEP3:
        if ((tried & 2u) == 0u)
        {
            tried |= 2u;

            if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._COLUMN, this, default(RObjectType)))
            {
                MλMatched(c.c.Value);
                goto STEP2;
            }

            MλFailed(c.c.Value);
        }

        // Neither keyword matched; rolling back and resetting leaves the cursor where this method
        // found it, so the caller can try other rules.
        c.c.Rollback();

    STEP4:
        c.c.Reset(sq);
        // Null is the failure value that callers recognise through MλIsFail.
        return null;
    }

    /// <summary>
    /// Ordered choice among three forms; the first one that parses wins, and the ROW and USING
    /// tokens are only passed through to whichever node gets built.
    /// </summary>
    protected virtual Db2OrganizeByValue OrganizeByRowUsing(Token tkrow, Token tkusing, in Fragment<Token> s)
    {
        var room = default(CursorForFragment<Token>);

        var sq = 0;

        // Each attempt allocates its cursor anew and records its own root index, so a failed
        // attempt resets to that point before the next form is tried.
        if (s.MλAlloc(ref room))
        {
            sq = room.c.RootIndex;
            room.c.Save();

            var orby = OrganizeByInsertTime(tkrow, tkusing, room.c.CreateFragment());

            if (AnyFail.MλIsFail(orby))
            {
                room.c.Rollback();
            }
            else
            {
                room.c.Sync();
                room.c.Commit();

                room.c.SyncParent();
                return orby;
            }
        }

        // Returns to the start before KEY SEQUENCE is tried, so that a partly matched INSERT TIME
        // does not consume tokens.
        room.c.Reset(sq);

        if (s.MλAlloc(ref room))
        {
            sq = room.c.RootIndex;
            room.c.Save();

            var orby2 = OrganizeByKeySequence(tkrow, tkusing, room.c.CreateFragment());

            if (AnyFail.MλIsFail(orby2))
            {
                room.c.Rollback();
            }
            else
            {
                room.c.Sync();
                room.c.Commit();

                room.c.SyncParent();
                return orby2;
            }
        }

        room.c.Reset(sq);

        if (s.MλAlloc(ref room))
        {
            sq = room.c.RootIndex;
            room.c.Save();

            var orby3 = OrganizeByDimensionsClause(tkrow, tkusing, room.c.CreateFragment());

            if (AnyFail.MλIsFail(orby3))
            {
                room.c.Rollback();
            }
            else
            {
                room.c.Sync();
                room.c.Commit();

                room.c.SyncParent();
                return orby3;
            }
        }

        room.c.Reset(sq);

        // None of the three forms matched; null signals failure to OrganizeByValue.
        return null;
    }

    /// <summary>
    /// Requires the two keywords INSERT and TIME in sequence; a missing or different token at
    /// either place fails the rule.
    /// </summary>
    protected virtual Db2OrganizeByInsertTime OrganizeByInsertTime(Token tkrow, Token tkusing, in Fragment<Token> s)
    {
        var room = default(CursorForFragment<Token>);
        var sq = 0;

        var insertion = default(Token);
        var Token_time = default(Token);

        if (s.MλAlloc(ref room))
        {
            sq = room.c.RootIndex;

            // A fragment that ends after INSERT skips the inner block and reaches COMMUTE, so
            // INSERT alone is rejected.
            if (room.c.MoveNext())
            {
                if (room.c.Value is null || !room.c.Value.MλMatch(Tokens._INSERT, this, default(RObjectType)))
                {
                    MλFailed(room.c.Value);
                    goto COMMUTE;
                }
                else
                {
                    MλMatched(room.c.Value);
                    insertion = room.c.Value;
                }

                if (room.c.MoveNext())
                {
                    if (room.c.Value is null || !room.c.Value.MλMatch(Tokens._TIME, this, default(RObjectType)))
                    {
                        MλFailed(room.c.Value);
                        goto COMMUTE;
                    }
                    else
                    {
                        MλMatched(room.c.Value);
                        Token_time = room.c.Value;
                    }

                    // END is reached only after both keywords matched.
                    goto END;
                }
            }
        }

    // The failure path resets to the root index and returns default, leaving the caller free to
    // try its next alternative.
    COMMUTE:
        room.c.Reset(sq);

        goto EXIT;
    END:
        room.c.SyncParent();
        return CreateOrganizeByInsertTime(tkrow, tkusing, insertion, Token_time);
    EXIT:
        return default;
    }

    /// <summary>
    /// Requires KEY and SEQUENCE followed by a sequence key specification; the node built keeps
    /// both keyword tokens and the parsed specification.
    /// </summary>
    protected virtual Db2OrganizeByKeySequence OrganizeByKeySequence(Token tkrow, Token tkusing, in Fragment<Token> s)
    {
        var room = default(CursorForFragment<Token>);
        var sq = 0;

        var key = default(Token);
        var sq2 = default(Token);
        var seqs = default(Db2SequenceKeySpec);

        if (s.MλAlloc(ref room))
        {
            sq = room.c.RootIndex;

            if (room.c.MoveNext())
            {
                if (room.c.Value is null || !room.c.Value.MλMatch(Tokens._KEY, this, default(RObjectType)))
                {
                    MλFailed(room.c.Value);
                    goto COMMUTE;
                }
                else
                {
                    MλMatched(room.c.Value);
                    key = room.c.Value;
                }

                if (room.c.MoveNext())
                {
                    if (room.c.Value is null || !room.c.Value.MλMatch(Tokens._SEQUENCE, this, default(RObjectType)))
                    {
                        MλFailed(room.c.Value);
                        goto COMMUTE;
                    }
                    else
                    {
                        MλMatched(room.c.Value);
                        sq2 = room.c.Value;
                    }

                    // The key specification is parsed on a fragment created after Save, so its
                    // failure can be rolled back before the cursor is reset.
                    room.c.Save();

                    // The result is stored in seqs inside the condition so that the success path
                    // can hand it to CreateOrganizeByKeySequence without parsing again.
                    if (!AnyFail.MλIsFail(seqs = SequenceKeySpec(room.c.CreateFragment())))
                    {
                        room.c.Sync();
                        room.c.Commit();

                        goto END;
                    }
                    else
                    {
                        room.c.Rollback();
                        goto COMMUTE;
                    }
                }
            }
        }

    COMMUTE:
        room.c.Reset(sq);

        goto EXIT;
    END:
        room.c.SyncParent();
        return CreateOrganizeByKeySequence(tkrow, tkusing, key, sq2, seqs);
    EXIT:
        return default;
    }

    /// <summary>
    /// Wraps DimensionsClause and adds the ROW and USING tokens received from OrganizeByRowUsing to
    /// the result.
    /// </summary>
    protected virtual Db2OrganizeByDimensionsClause OrganizeByDimensionsClause(Token tkrow, Token tkusing, in Fragment<Token> s)
    {
        var room = default(CursorForFragment<Token>);

        var sq = 0;

        var orby = default(Db2DimensionsClause);

        if (s.MλAlloc(ref room))
        {
            sq = room.c.RootIndex;
            room.c.Save();

            // Only a non-failing dimensions clause leads to END; any failure rolls back, resets
            // and returns default.
            if (!AnyFail.MλIsFail(orby = DimensionsClause(room.c.CreateFragment())))
            {
                room.c.Sync();
                room.c.Commit();
                goto END;
            }

            room.c.Rollback();
        }

        goto COMMUTE;
    END:
        room.c.SyncParent();
        return CreateOrganizeByDimensionsClause(tkrow, tkusing, orby);
    COMMUTE:
        room.c.Reset(sq);

        goto EXIT;
    EXIT:
        return default;
    }

    /// <summary>
    /// Parses an optional DIMENSIONS keyword followed by a parenthesised, comma-separated list of
    /// dimension elements. If the form with the keyword fails, it is retried once from the restored
    /// position without the keyword.
    /// </summary>
    protected virtual Db2DimensionsClause DimensionsClause(in Fragment<Token> s)
    {
        var room = default(CursorForFragment<Token>);
        var tried = 0u;
        var sq = 0;

        Token dimention = default;
        var lpar = default(Token);
        var rpar = default(Token);

        var orbyelems = default(IList<Db2DimensionsClauseElement>);
        var orbycoms = default(IList<Token>);

        // Snapshot of the keyword token (null) restored into dimention when the keyword-free retry
        // starts.
        var dimreplacerollback = dimention;

        if (!s.MλAlloc(ref room))
            goto COMMUTE;

        sq = room.c.RootIndex;
        room.c.Save();

        // [ DIMENSIONS ]
        if (!room.c.MoveNext())
        {
            // With no token at all there is nothing to retry, so the keyword-free form is marked
            // as taken.
            tried |= 1u;
        }
        else
        {
            tried &= ~1u;
            dimreplacerollback = dimention;

            // A first token other than DIMENSIONS sends control to COMMUTE, which restores the
            // cursor and reparses that same token as the opening parenthesis.
            if (room.c.Value is null || !room.c.Value.MλMatch(Tokens._DIMENSIONS, this, default(RObjectType)))
            {
                MλFailed(room.c.Value);
                goto COMMUTE;
            }
            else
            {
                MλMatched(room.c.Value);
                dimention = room.c.Value;
            }
        }

    // Common entry for both forms: after a DIMENSIONS keyword, or from the restored position in
    // the retry.
    STEP0:

        if (room.c.MoveNext())
        {
            if (room.c.Value is null || !room.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType)))
            {
                MλFailed(room.c.Value);
            }
            else
            {
                MλMatched(room.c.Value);
                lpar = room.c.Value;

                room.c.Save();
                // The elements are parsed by DimensionsClauseElement with COMMA tokens between
                // them; the elements go into orbyelems and the commas into orbycoms, and the call
                // is checked with the nullable failure test.
                var frg = room.c.CreateFragment();

                //Dimension elements
                if (NullableFail.MλIsFail(base.Seq<Db2DimensionsClauseElement, Db2Parser>(this, ref frg,
                    (Db2Parser p, Fragment<Token> s2) => p.DimensionsClauseElement(in s2),
                    Tokens._COMMA, ref orbyelems, ref orbycoms,
                    false, 1, int.MaxValue)))
                    goto ROLLBACK;

                // The element list is accepted before the closing parenthesis is read, so a
                // missing RPAR falls through to COMMUTE.
                room.c.Sync();
                room.c.Commit();

                if (room.c.MoveNext())
                {
                    if (room.c.Value is null || !room.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType)))
                    {
                        MλFailed(room.c.Value);
                    }
                    else
                    {
                        MλMatched(room.c.Value);
                        rpar = room.c.Value;

                        goto END;
                    }
                }
            }
        }

    // After the first failure of the keyword form, control comes here and runs STEP0 again without
    // the keyword; a second failure rolls back and resets to the start.
    COMMUTE:
        if ((tried & 1u) == 0u)
        {
            room.c.Restore();
            tried |= 1u;
            // Discards a DIMENSIONS token matched in the failed attempt so it cannot appear in a
            // node built by the retry.
            dimention = dimreplacerollback;
            goto STEP0;
        }

        room.c.Rollback();
        room.c.Reset(sq);

        goto EXIT;
    // A failed element list is rolled back first, and COMMUTE then decides whether the
    // keyword-free retry is still available.
    ROLLBACK:
        room.c.Rollback();

        goto COMMUTE;
    END:
        room.c.SyncParent();
        return CreateDimensionsClause(dimention, lpar, orbyelems, orbycoms, rpar);
    EXIT:
        return default;
    }

    /// <summary>
    /// An element is either a single name or a column name list; Name is tried first, so
    /// ColumnNameList is parsed only when Name fails.
    /// </summary>
    protected virtual Db2DimensionsClauseElement DimensionsClauseElement(in Fragment<Token> s)
    {
        var room = default(CursorForFragment<Token>);
        var sq = 0;

        SqlName sqln = default;
        SqlName rtof = default;

        if (s.MλAlloc(ref room))
        {
            sq = room.c.RootIndex;
            room.c.Save();
            var frg = room.c.CreateFragment();

            // A successful Name leads to END, which builds the element from a SqlName.
            if (!AnyFail.MλIsFail(sqln = Name(ref frg)))
            {
                room.c.Sync();
                room.c.Commit();
                rtof = sqln;
                goto END;
            }

            room.c.Rollback();
        }

        // Returns to the element's start so that ColumnNameList reads the same tokens that Name
        // failed on.
        room.c.Reset(sq);

        var op2 = default(SqlColumnNameList);

        if (s.MλAlloc(ref room))
        {
            sq = room.c.RootIndex;
            room.c.Save();
            var frg = room.c.CreateFragment();

            // A successful column name list leads to END2, which calls the
            // CreateDimensionsClauseElement overload that takes the list.
            if (!AnyFail.MλIsFail(op2 = ColumnNameList(ref frg)))
            {
                room.c.Sync();
                room.c.Commit();
                goto END2;
            }

            room.c.Rollback();
        }

        goto COMMUTE;

    //SqlName
    END:
        room.c.SyncParent();
        return CreateDimensionsClauseElement(rtof);

    //SqlColumnName
    END2:
        room.c.SyncParent();
        return CreateDimensionsClauseElement(op2);

    //failed
    COMMUTE:
        room.c.Reset(sq);

        goto EXIT;
    EXIT:
        return default;

    }

    /// <summary>
    /// Parses DATA CAPTURE followed by either NONE or CHANGES; the chosen keyword is stored in one
    /// field, none_changes, whichever it is.
    /// </summary>
    protected virtual Db2DataCapture DataCapture(in Fragment<Token> s)
    {
        var room = default(CursorForFragment<Token>);
        var tried = 0u;
        var sq = 0;

        var data = default(Token);
        var Token_capture = default(Token);
        var none_changes = default(Token);

        if (!s.MλAlloc(ref room))
        {
            room.c.Restore();
            goto ALTERNATIVE;
        }

        // Later failures reset the cursor to this root index, so a partial DATA or DATA CAPTURE
        // match consumes no tokens.
        sq = room.c.RootIndex;

        if (!room.c.MoveNext())
            goto COMMUTE;

        if (room.c.Value is null || !room.c.Value.MλMatch(Tokens._DATA, this, default(RObjectType)))
        {
            MλFailed(room.c.Value);
            goto COMMUTE;
        }
        else
        {
            MλMatched(room.c.Value);
            data = room.c.Value;
        }

        if (!room.c.MoveNext())
            goto COMMUTE;

        if (room.c.Value is null || !room.c.Value.MλMatch(Tokens._CAPTURE, this, default(RObjectType)))
        {
            MλFailed(room.c.Value);
            goto COMMUTE;
        }
        else
        {
            MλMatched(room.c.Value);
            Token_capture = room.c.Value;
        }

        if (!room.c.MoveNext())
            goto COMMUTE;

        // Clears bit 1 so that ALTERNATIVE tests CHANGES once against the token that failed NONE.
        room.c.Save();
        tried &= ~1u;

        // Example: for "DATA CAPTURE CHANGES" the third token fails NONE here, ALTERNATIVE finds
        // CHANGES on the same token, and MATCHED stores it in none_changes.
        if (room.c.Value is null || !room.c.Value.MλMatch(Tokens._NONE, this, default(RObjectType)))
        {
            MλFailed(room.c.Value);
            goto ALTERNATIVE;
        }

        MλMatched(room.c.Value);

    MATCHED:
        none_changes = room.c.Value;
        goto END;

    // Second choice for the last keyword; once bit 1 is set, a further arrival goes straight to
    // rollback and failure.
    ALTERNATIVE:
        if ((tried & 1u) == 0u)
        {
            tried |= 1u;

            // The current token is not advanced, so CHANGES is tested at the same position where
            // NONE failed.
            if (room.c.Value is not null && room.c.Value.MλMatch(Tokens._CHANGES, this, default(RObjectType)))
            {
                MλMatched(room.c.Value);
                goto MATCHED;
            }

            MλFailed(room.c.Value);
        }

        room.c.Rollback();

    COMMUTE:
        room.c.Reset(sq);

        goto EXIT;
    END:
        room.c.SyncParent();
        return CreateDataCapture(data, Token_capture, none_changes);
    // Default is the failure value that callers detect through MλIsFail.
    EXIT:
        return default;
    }

}
