/*
 * Matches single record-specification clauses from a token fragment. Each method tries one clause
 * shape and returns an OraRecordSpecItem from the matching Create method, or null when the tokens
 * do not fit. Each method walks tokens with MoveNext and MλMatch and reports each test through
 * MλMatched or MλFailed. On failure it calls Reset with the root index taken at entry before
 * returning null. Choice points use Save with Rollback or Restore, plus bits in a local flags word
 * that mark alternatives already tried. Nested rules receive a fragment made from the cursor, and
 * SyncParent runs only on the success path, before the result is built.
 */
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Parser;

    public partial class OraParser : SqlParser
    {

        /// <summary>
        /// Recognises PREPROCESSOR, an optional NameColon, then a string constant or a quoted
        /// identifier. With no name prefix, NameColon fails on the string, the single retry skips
        /// the NameColon, and the string becomes r01 while rM_NameColon is null.
        /// </summary>
        protected virtual OraRecordSpecItem RecordSpecPreproccessor(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint flags = 0;
            int r00_memo = 0;
            Token r00 = null;
            OraNameColon rM_NameColon = null;
            Token r01 = null;
            // Holds the value rM_NameColon gets back when the attempt with a NameColon is
            // abandoned, so a failed subrule result is not passed to the factory.
            OraNameColon rY_NameColon = rM_NameColon;

            if (!s.MλAlloc(ref c))
                goto M00;
            r00_memo = c.RootIndex;
            if (!c.MoveNext())
                goto N00;
            if (!MλMatch(c.Value, Tokens._PREPROCESSOR))
            {
                MλFailed(c.Value);
                goto N00;
            }
            MλMatched(c.Value);
            r00 = c.Value;

            c.Save();
            // Bit 1 records that the retry without a NameColon has been used; it is never cleared
            // again, so that retry happens at most once.
            flags &= ~(1U << 1);
            rY_NameColon = rM_NameColon;
            c.Save();
            Fragment<Token> m00 = c.CreateFragment();
            if (Zenletia.Matchine.Runtime.MatcherOps.MλIsFail(rM_NameColon = NameColon(m00)))
            {
                c.Rollback();
                goto N01;
            }
            c.Sync();
            c.Commit();

        M02:
            if (!c.MoveNext())
                goto N01;

            c.Save();
            // Bit 0 guards the QUOTEDIDENTIFIER alternative and is cleared on every pass through
            // M02, so both token kinds are tried again on the retry.
            flags &= ~(1U << 0);
            if (!MλMatch(c.Value, Tokens._STRINGCON))
            {
                MλFailed(c.Value);
                goto M03;
            }
            MλMatched(c.Value);

        M04:
            r01 = c.Value;
            goto M05;

        M03:
            if ((flags & 1U << 0) == 0)
            {
                flags |= 1U << 0;
                if (MλMatch(c.Value, Tokens._QUOTEDIDENTIFIER))
                {
                    MλMatched(c.Value);
                    goto M04;

                }
                MλFailed(c.Value);
            }

            c.Rollback();

        // Reached when NameColon fails or when neither token kind matches after it. The first
        // time, the cursor is restored and M02 repeats the token match without a NameColon; the
        // second time the clause fails.
        N01:
            if ((flags & 1U << 1) == 0)
            {
                flags |= 1U << 1;
                c.Restore();
                rM_NameColon = rY_NameColon;
                goto M02;
            }

            c.Rollback();

        N00:
            c.Reset(r00_memo);
            goto O00;

        M00:
            c.Restore();
            goto M03;

        M05:
            c.SyncParent();
            // CreateRecordSpecPreprocessor
            return CreateRecordSpecPreprocessor(r00, rM_NameColon, r01);
        O00:
            ;

            // result
            return null;

        }


        /// <summary>
        /// Matches DATA IS BIG ENDIAN or DATA IS LITTLE ENDIAN and passes all four tokens on, with
        /// rM0 holding whichever of BIG or LITTLE matched.
        /// </summary>
        protected virtual OraRecordSpecItem RecordSpecDataIs(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            var flags = 0U;
            int r00_memo = 0;
            Token r00 = null;
            Token r01 = null;
            Token rM0 = null;
            Token r02 = null;

            if (!s.MλAlloc(ref c)) goto M04;
            r00_memo = c.RootIndex;
            if (!c.MoveNext()) goto M01;
            if (!MλMatch(c.Value, Tokens._DATA)) { MλFailed(c.Value); goto M01; }
            MλMatched(c.Value); r00 = c.Value;
            if (!c.MoveNext()) goto M01;
            if (!MλMatch(c.Value, Tokens._IS)) { MλFailed(c.Value); goto M01; }
            MλMatched(c.Value); r01 = c.Value;
            if (!c.MoveNext()) goto M01;

            c.Save();
            flags &= ~(1U << 0);

            if (!MλMatch(c.Value, Tokens._BIG)) { MλFailed(c.Value); goto M02; }
            MλMatched(c.Value);

        M03: rM0 = c.Value;
            if (!c.MoveNext()) goto M04;
            if (!MλMatch(c.Value, Tokens._ENDIAN))
            {
                MλFailed(c.Value);
                goto M04;
            }
            MλMatched(c.Value);
            r02 = c.Value;
            goto M05;

        // ENDIAN is missing: the cursor is restored and control falls into the LITTLE alternative.
        // If LITTLE was the word that just failed this way, bit 0 is already set and the method
        // fails instead of looping.
        M04:
            c.Restore();

        M02:
            if ((flags & (1U << 0)) == 0)
            {
                flags |= 1U << 0;
                if (MλMatch(c.Value, Tokens._LITTLE))
                {
                    MλMatched(c.Value);
                    goto M03;
                }
                MλFailed(c.Value);
            }

            c.Rollback();

        M01:
            c.Reset(r00_memo);
            goto M06;

        M05:
            c.SyncParent();
            // CreateRecordSpecDataIs
            return CreateRecordSpecDataIs(r00, r01, rM0, r02);
        M06:
            ;

            // result
            return null;

        }


        /// <summary>
        /// Matches BYTEORDERMARK followed by CHECK or NOCHECK; r01 holds the second token whichever
        /// one matched.
        /// </summary>
        protected virtual OraRecordSpecItem RecordSpecByteorder(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            var flags = 0U;
            int r00_memo = 0;
            Token r00 = null;
            Token r01 = null;

            if (!s.MλAlloc(ref c)) goto M00;
            r00_memo = c.RootIndex;
            if (!c.MoveNext()) goto M01;
            if (!MλMatch(c.Value, Tokens._BYTEORDERMARK)) { MλFailed(c.Value); goto M01; }
            MλMatched(c.Value); r00 = c.Value;
            if (!c.MoveNext()) goto M01;

            c.Save();
            flags &= ~(1U << 0);

            if (!MλMatch(c.Value, Tokens._CHECK)) { MλFailed(c.Value); goto M02; }
            MλMatched(c.Value);

        M03: r01 = c.Value;
            goto M04;

        // NOCHECK is tried only while bit 0 is clear, so a second failure rolls back the choice
        // point and resets to the entry index.
        M02:
            if ((flags & (1U << 0)) == 0)
            {
                flags |= 1U << 0;
                if (MλMatch(c.Value, Tokens._NOCHECK))
                {
                    MλMatched(c.Value);
                    goto M03;
                }
                MλFailed(c.Value);
            }

            c.Rollback();

        M01:
            c.Reset(r00_memo);
            goto M05;

        M00:
            c.Restore();
            goto M02;

        M04:
            c.SyncParent();
            // CreateRecordSpecByteorder
            return CreateRecordSpecByteorder(r00, r01);
        M05:
            ;

            // result
            return null;

        }


        /// <summary>
        /// Matches the fixed sequence STRING SIZES ARE IN, then BYTES or CHARACTERS_. A mismatch in
        /// the first four tokens jumps straight to the reset, because they have no alternatives.
        /// </summary>
        protected virtual OraRecordSpecItem RecordSpecStringSize(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            var flags = 0U;
            int r00_memo = 0;
            Token r00 = null;
            Token r01 = null;
            Token r02 = null;
            Token rM0 = null;
            Token r03 = null;

            if (!s.MλAlloc(ref c))
                goto M00;

            r00_memo = c.RootIndex;
            if (!c.MoveNext())
                goto M01;

            if (!MλMatch(c.Value, Tokens._STRING))
            {
                MλFailed(c.Value);
                goto M01;
            }

            MλMatched(c.Value);
            r00 = c.Value;

            if (!c.MoveNext())
                goto M01;

            if (!MλMatch(c.Value, Tokens._SIZES))
            {
                MλFailed(c.Value);
                goto M01;
            }

            MλMatched(c.Value);
            r01 = c.Value;

            if (!c.MoveNext())
                goto M01;

            if (!MλMatch(c.Value, Tokens._ARE))
            {
                MλFailed(c.Value);
                goto M01;
            }

            MλMatched(c.Value);
            r02 = c.Value;

            if (!c.MoveNext())
                goto M01;

            if (!MλMatch(c.Value, Tokens._IN))
            {
                MλFailed(c.Value);
                goto M01;
            }

            MλMatched(c.Value);
            rM0 = c.Value;

            if (!c.MoveNext())
                goto M01;

            // Only the unit word is a choice; bit 0 marks that CHARACTERS_ has been tried.
            c.Save();
            flags &= ~(1U << 0);

            if (!MλMatch(c.Value, Tokens._BYTES))
            {
                MλFailed(c.Value);
                goto M02;
            }

            MλMatched(c.Value);

        M03:
            r03 = c.Value;
            goto M04;

        M02:
            if ((flags & 1U << 0) == 0)
            {
                flags |= 1U << 0;
                if (MλMatch(c.Value, Tokens._CHARACTERS_))
                {
                    MλMatched(c.Value);
                    goto M03;
                }
                MλFailed(c.Value);
            }

            c.Rollback();

        M01:
            c.Reset(r00_memo);
            goto M05;

        M00:
            c.Restore();
            goto M02;

        M04:
            c.SyncParent();
            return CreateRecordSpecStringSize(r00, r01, r02, rM0, r03);

        M05:
            ;

            return null;

        }


        /// <summary>
        /// Matches LOAD WHEN followed by an expression; with no alternatives in the clause, no
        /// flags word is needed.
        /// </summary>
        protected virtual OraRecordSpecItem RecordSpecLoadWhen(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int r00_memo = 0;
            Token r00 = null;
            Token r01 = null;
            SqlExpr rM_Expression = null;

            if (!s.MλAlloc(ref c)) goto M01;
            r00_memo = c.RootIndex;
            if (!c.MoveNext()) goto M01;
            if (!MλMatch(c.Value, Tokens._LOAD)) { MλFailed(c.Value); goto M01; }
            MλMatched(c.Value); r00 = c.Value;
            if (!c.MoveNext()) goto M01;
            if (!MλMatch(c.Value, Tokens._WHEN)) { MλFailed(c.Value); goto M01; }
            MλMatched(c.Value); r01 = c.Value;
            c.Save();
            Fragment<Token> m00 = c.CreateFragment();
            rM_Expression = Expression(ref m00);
            // A failed expression rolls back its save point and fails the whole clause. On
            // success, Sync and Commit complete the save point before the item is built.
            if (Zenletia.Matchine.Runtime.MatcherOps.MλIsFail(rM_Expression)) { c.Rollback(); goto M01; }
            c.Sync();
            c.Commit();
            goto M02;


        M01:
            c.Reset(r00_memo);
            goto M03;

        M02:
            c.SyncParent();
            // CreateRecordSpecLoadWhen
            return CreateRecordSpecLoadWhen(r00, r01, rM_Expression);
        M03:
            ;

            // result
            return null;

        }


        /// <summary>
        /// Matches one keyword from DATE_CACHE, DNFS_READBUFFERS, READSIZE, SKIP and IGNORE_HEADER,
        /// an optional EQ, then an integer constant. The result gets the keyword, the EQ token or
        /// null, and the integer.
        /// </summary>
        protected virtual OraRecordSpecItem DndfsSkipDateCacheReadsize(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            uint flags = 0U;
            int r00_memo = 0;
            Token r020 = null, r021 = null, r03 = null;
            Token r021_saved = r021;

            if (!s.MλAlloc(ref c))
                goto M01;

            r00_memo = c.RootIndex;
            if (!c.MoveNext())
                goto M00;

            // Bits 1 to 4 mark keyword alternatives already tried, so each keyword after
            // DATE_CACHE is attempted at most once at M02; bit 0 selects the form without EQ.
            c.Save();
            flags &= ~(1U << 4);
            flags &= ~(1U << 3);
            flags &= ~(1U << 2);
            flags &= ~(1U << 1);

            if (!MλMatch(c.Value, Tokens._DATE_CACHE))
            {
                MλFailed(c.Value);
                goto M02;
            }

            MλMatched(c.Value);

            // Shared continuation for every keyword: r020 keeps the keyword, and this Save is the
            // point that M01 restores when EQ is dropped.
            M03:
            r020 = c.Value;
            c.Save();

            // Running out of tokens after the keyword sets bit 0 at once, so only the form without
            // EQ remains.
            if (!c.MoveNext())
            {
                flags |= 1U << 0;
            }
            else
            {
                flags &= ~(1U << 0);

                // r021 is remembered so a failed attempt with EQ can be undone before the retry
                // without it.
                r021_saved = r021;

                if (!MλMatch(c.Value, Tokens._EQ))
                {
                    MλFailed(c.Value);
                    goto M01;
                }

                MλMatched(c.Value);
                r021 = c.Value;
            }

        // SKIP = 1 matches EQ above and the integer here. With SKIP 1, EQ fails on the 1, so M01
        // restores, sets bit 0 and returns here to read the integer without EQ, leaving r021 null.
        M04:
            if (c.MoveNext())
            {
                if (!MλMatch(c.Value, Tokens._INTCON))
                {
                    MλFailed(c.Value);
                }
                else
                {
                    MλMatched(c.Value);
                    r03 = c.Value;
                    goto M09;
                }
            }

        // Reached when EQ or the integer fails. With bit 0 clear, the integer is retried without
        // EQ. With bit 0 set, both forms have failed for this keyword, and the next keyword
        // alternative is tried.
        M01:
            if ((flags & 1U << 0) == 0)
            {
                c.Restore();
                flags |= 1U << 0;
                r021 = r021_saved;
                goto M04;
            }

            c.Rollback();
            c.Restore();

        // Each remaining keyword is tested in turn against the current token; a match jumps back
        // to M03 to read the optional EQ and the integer.
        M02:
            if ((flags & (1U << 1)) == 0)
            {
                flags |= 1U << 1;
                if (MλMatch(c.Value, Tokens._DNFS_READBUFFERS))
                {
                    MλMatched(c.Value);
                    goto M03;
                }
                MλFailed(c.Value);
            }

            if ((flags & (1U << 2)) == 0)
            {
                flags |= 1U << 2;
                if (MλMatch(c.Value, Tokens._READSIZE))
                {
                    MλMatched(c.Value);
                    goto M03;
                }
                MλFailed(c.Value);
            }

            if ((flags & (1U << 3)) == 0)
            {
                flags |= 1U << 3;
                if (MλMatch(c.Value, Tokens._SKIP))
                {
                    MλMatched(c.Value);
                    goto M03;
                }
                MλFailed(c.Value);
            }

            if ((flags & (1U << 4)) == 0)
            {
                flags |= 1U << 4;
                if (MλMatch(c.Value, Tokens._IGNORE_HEADER))
                {
                    MλMatched(c.Value);
                    goto M03;
                }
                MλFailed(c.Value);
            }

            // All five keyword bits are set, so the keyword choice point is rolled back and the
            // clause fails.
            c.Rollback();

        M00:
            c.Reset(r00_memo);
            goto M08;

        M09:
            c.SyncParent();
            // CreateDnfsSkipDateCacheReadSizeStatement
            return CreateDnfsSkipDateCacheReadSizeStatement(r020, r021, r03);

        M08:
            ;

            // result
            return null;

        }


        /// <summary>
        /// Matches CREDENTIAL followed by a name or literal expression, delegating the second part
        /// to NameOrLiteralExpr.
        /// </summary>
        protected virtual OraRecordSpecItem RecordSpecCredential(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int r00_memo = 0;
            Token r00 = null;
            Choice<SqlName, SqlLiteralExpr> rM_NameOrLiteralExpr = default(Choice<SqlName, SqlLiteralExpr>);

            if (!s.MλAlloc(ref c))
                goto M01;

            r00_memo = c.RootIndex;
            if (!c.MoveNext())
                goto M01;

            if (!MλMatch(c.Value, Tokens._CREDENTIAL))
            {
                MλFailed(c.Value);
                goto M01;
            }

            MλMatched(c.Value);
            r00 = c.Value;

            c.Save();
            Fragment<Token> m00 = c.CreateFragment();
            rM_NameOrLiteralExpr = NameOrLiteralExpr(m00);
            if (Zenletia.Matchine.Runtime.MatcherOps.MλIsFail(rM_NameOrLiteralExpr))
            {
                c.Rollback();
                goto M01;
            }

            c.Sync();
            c.Commit();

            // A Choice that the subrule did not mark as failed can still hold neither a name nor a
            // literal. That case counts as no match and resets like any other failure.
            if ((rM_NameOrLiteralExpr).Value1 == null && (rM_NameOrLiteralExpr).Value2 == null)
                goto M01;
            goto M02;

        M01:
            c.Reset(r00_memo);
            goto M03;

        M02:
            c.SyncParent();

            // The Choice is passed whole, so the factory sees which of its two values is set.
            return CreateRecordSpecCredential(r00, rM_NameOrLiteralExpr);

        M03:
            ;

            return null;
        }
    }
