/*
 * Parses the PostgreSQL COMMENT ON targets for foreign data wrappers and foreign tables,
 * procedures, functions and routines with optional parameter lists, large objects, operator
 * classes and families, and operators with their operand types. Each method walks a token cursor
 * allocated from the incoming fragment and tests keywords one at a time. Sub-parts go to Name,
 * ParameterList, Type, GetPgOperator and the local OperatorName and OperatorType helpers through
 * child fragments: each call is preceded by Save, followed by Sync and Commit on success, and by
 * Rollback on failure. Optional parts and keyword alternatives are retried by jumping back with
 * goto, and bits in a local flag word remember which branch has already been tried. On success
 * each method calls SyncParent before building or returning its result. On a failed match it
 * resets the cursor to the root index recorded at entry and returns default, which callers here
 * test with MλIsFail.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.Pg.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using System;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Pg.Sql.Parser
{
    public partial class PgParser : SqlParser
    {
        #region Comments
        /// <summary>
        /// Matches FOREIGN, then DATA or TABLE, then an optional WRAPPER, then a required Name. Bit
        /// 2 of f marks that the TABLE alternative has been tried, and bit 1 marks that the retry
        /// without WRAPPER has been done, so each alternative is attempted at most once. For
        /// FOREIGN DATA WRAPPER w the first pass succeeds with t3 set. For FOREIGN TABLE t the
        /// WRAPPER test fails, and the retry parses t as the name with t3 left null.
        /// </summary>
        protected virtual PgCommentOnForeign CommentOnForeign(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint f = 0; int l = 0;
            Token t1 = null, t2 = null, t3 = null;
            SqlName name = null, c_name = null;
            // Snapshot of t3 taken before the WRAPPER test. Putting it back on the retry path
            // clears a WRAPPER token that was kept in t3 when the Name after it then failed.
            Token c_no = t3;
            Fragment<Token> frag;
            if (!s.MλAlloc(ref c)) goto _fatal;
            l = c.c.RootIndex;

            if (!c.c.MoveNext()) goto __reset;
            if (!(c.c.Value?.MλMatch(AnsiTokens._FOREIGN, this) ?? false)) { MλFailed(c.c.Value); goto __reset; }
            MλMatched(c.c.Value);
            t1 = c.c.Value;

            if (!c.c.MoveNext()) goto __reset;
            // Marks the position of the second keyword so TABLE can be tested on the same token
            // after DATA fails.
            c.c.Save();
            // Clearing bit 2 opens the TABLE alternative for this token.
            f &= ~2u;
            if (!(c.c.Value?.MλMatch(AnsiTokens._DATA, this) ?? false)) { MλFailed(c.c.Value); goto __alt; }
            MλMatched(c.c.Value);

        // Shared by the DATA and TABLE branches: whichever keyword was just matched becomes t2.
        _goback:
            t2 = c.c.Value;
            c.c.Save();
            // With no token left, bit 1 is set at once. A later Name failure then skips the retry
            // without WRAPPER and falls through to the keyword alternative.
            if (!c.c.MoveNext()) { f |= 1; }
            else
            {
                f &= ~1u;
                c_no = t3;
                if (!(c.c.Value?.MλMatch(AnsiTokens._WRAPPER, this) ?? false)) { MλFailed(c.c.Value); goto __fail; }
                MλMatched(c.c.Value);

                t3 = c.c.Value;
            }
        // Parses the object name. Success commits it and finishes; failure rolls back and falls
        // into __fail.
        _backrev:
            c.c.Save();
            frag = c.c.CreateFragment();
            if (MatcherOps.MλIsFail(name = this.Name(ref frag))) { c.c.Rollback(); }
            else { c.c.Sync(); c.c.Commit(); c_name = name; goto _done; }

        __fail:
            if ((f & 1) == 0)
            {
                c.c.Restore();
                f |= 1;
                t3 = c_no;
                goto _backrev;
            }
            // Both name attempts failed under this keyword, so the name trial is undone before the
            // other keyword is tried.
            c.c.Rollback();
            c.c.Restore();

        __alt:
            if ((f & 2) == 0)
            {
                f |= 2;
                // A TABLE match re-enters _goback, so FOREIGN TABLE also goes through the optional
                // WRAPPER test and the name.
                if (c.c.Value?.MλMatch(AnsiTokens._TABLE, this) ?? false) { MλMatched(c.c.Value); goto _goback; }
                MλFailed(c.c.Value);
            }
            c.c.Rollback();

        __reset:
            c.c.Reset(l);
            goto _fatal;

        _fatal:
            return default;

        _done:
            c.c.SyncParent();
            // t3 is null unless WRAPPER was matched and kept.
            return CreateCommentOnForeign(t1, t2, t3, c_name);
        }

        /// <summary>
        /// Matches PROCEDURE, FUNCTION or ROUTINE, followed by a required Name and an optional
        /// ParameterList. Bits 2 and 4 of f mark FUNCTION and ROUTINE as tried, and bit 1 marks the
        /// fallback that accepts the name without a parameter list. For ROUTINE r, PROCEDURE and
        /// FUNCTION fail, ROUTINE matches and r parses as the name. ParameterList then fails, so
        /// the result carries a null argument list.
        /// </summary>
        protected virtual SqlCommentOnRoutineArgType CommentOnObjectArgType(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint f = 0; int l = 0;
            Token t1 = null;
            SqlName r_name = null, name = null;
            SqlParameterList args = null, c_args = null;
            SqlParameterList saved_args = c_args;
            Fragment<Token> frag;
            if (!s.MλAlloc(ref c)) goto _fatal;
            l = c.c.RootIndex;

            if (!c.c.MoveNext()) goto __reset;
            c.c.Save();
            // Both later keyword alternatives are opened before the first keyword test.
            f &= ~4u;
            f &= ~2u;
            if (!(c.c.Value?.MλMatch(AnsiTokens._PROCEDURE, this) ?? false)) { MλFailed(c.c.Value); goto __alt; }
            MλMatched(c.c.Value);

        _goback:
            t1 = c.c.Value;
            c.c.Save();
            frag = c.c.CreateFragment();
            // A missing name gets no retry: __rfail skips the parameter-list fallback and goes
            // straight to the keyword alternatives.
            if (MatcherOps.MλIsFail(r_name = this.Name(ref frag))) { c.c.Rollback(); goto __rfail; }
            c.c.Sync(); c.c.Commit(); name = r_name;
            c.c.Save();

            f &= ~1u;
            // saved_args keeps the list from before the attempt so the fallback can put it back.
            saved_args = c_args;
            c.c.Save();
            frag = c.c.CreateFragment();
            if (MatcherOps.MλIsFail(args = this.ParameterList(ref frag))) { c.c.Rollback(); }
            else
            {
                c.c.Sync(); c.c.Commit(); c_args = args;
                goto _done;
            }

        _backrev:
            if ((f & 1) == 0)
            {
                f |= 1;
                c.c.Restore();
                c_args = saved_args;
                goto _done;
            }
            c.c.Rollback();
        __rfail:
            c.c.Restore();

        __alt:
            if ((f & 2) == 0)
            {
                f |= 2;
                if (c.c.Value?.MλMatch(AnsiTokens._FUNCTION, this) ?? false) { MλMatched(c.c.Value); goto _goback; }
                MλFailed(c.c.Value);
            }
            if ((f & 4) == 0)
            {
                f |= 4;
                if (c.c.Value?.MλMatch(AnsiTokens._ROUTINE, this) ?? false) { MλMatched(c.c.Value); goto _goback; }
                MλFailed(c.c.Value);
            }
            // No keyword matched, or the name failed under every keyword that did match.
            c.c.Rollback();

        __reset:
            c.c.Reset(l);
            goto _fatal;

        _fatal:
            return default;

        _done:
            c.c.SyncParent();
            return CreateCommentOnObjectArgType(t1, name, c_args);
        }

        /// <summary>
        /// Matches the fixed sequence LARGE OBJECT followed by an integer constant token. A missing
        /// or mismatched token leaves the nested branches and falls to the reset below; there is no
        /// backtracking.
        /// </summary>
        protected virtual PgCommentOnLargeObject CommentOnLargeObject(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int l = 0;
            Token t1 = null, t2 = null, intcon = null;

            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;

                if (c.c.MoveNext())
                {
                    if (!(c.c.Value?.MλMatch(AnsiTokens._LARGE, this) ?? false)) { MλFailed(c.c.Value); }
                    else
                    {
                        MλMatched(c.c.Value);
                        t1 = c.c.Value;

                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value?.MλMatch(AnsiTokens._OBJECT, this) ?? false)) { MλFailed(c.c.Value); }
                            else
                            {
                                MλMatched(c.c.Value);
                                t2 = c.c.Value;

                                if (c.c.MoveNext())
                                {
                                    if (!(c.c.Value?.MλMatch(AnsiTokens._INTCON, this) ?? false)) { MλFailed(c.c.Value); }
                                    else
                                    {
                                        MλMatched(c.c.Value);
                                        intcon = c.c.Value;
                                        goto _done;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            c.c.Reset(l);
            goto _fatal;

        _fatal:
            return default;

        _done:
            c.c.SyncParent();
            return CreateCommentOnLargeObject(t1, t2, intcon);
        }

        /// <summary>
        /// Matches OPERATOR, then CLASS or FAMILY, then a Name, USING and a second Name for the
        /// access method. Bit 1 of f marks that FAMILY has been tried. For OPERATOR FAMILY fam
        /// USING btree, the CLASS test fails, FAMILY matches at __alt, and _goback parses both
        /// names around USING.
        /// </summary>
        protected virtual PgCommentOnOperatorUsing CommentOnOperatorUsing(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint f = 0; int l = 0;
            Token t1 = null, t2 = null;
            SqlName r_names = null, c_names = null;
            SqlName r_name = null;
            Token using_token = null;
            SqlName method_name = null;
            Fragment<Token> frag;
            if (!s.MλAlloc(ref c)) goto __fail;
            l = c.c.RootIndex;

            if (!c.c.MoveNext()) goto __reset;
            // OPERATOR, CLASS and FAMILY are tested against Tokens, while USING, in the branch
            // below, is tested against AnsiTokens.
            if (!(c.c.Value?.MλMatch(Tokens._OPERATOR, this) ?? false)) { MλFailed(c.c.Value); goto __reset; }
            MλMatched(c.c.Value);
            t1 = c.c.Value;

            if (!c.c.MoveNext()) goto __reset;
            c.c.Save();
            f &= ~1u;
            if (!(c.c.Value?.MλMatch(Tokens._CLASS, this) ?? false)) { MλFailed(c.c.Value); goto __alt; }
            MλMatched(c.c.Value);

        // t2 records whichever of CLASS or FAMILY was matched.
        _goback:
            t2 = c.c.Value;
            c.c.Save();
            frag = c.c.CreateFragment();
            if (MatcherOps.MλIsFail(r_names = this.Name(ref frag))) { c.c.Rollback(); }
            else
            {
                c.c.Sync(); c.c.Commit(); c_names = r_names;
                // A missing USING or a failing second name yields no partial result. Control drops
                // through to __fail and then to the FAMILY alternative.
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value?.MλMatch(AnsiTokens._USING, this) ?? false)) { MλFailed(c.c.Value); }
                    else
                    {
                        MλMatched(c.c.Value);
                        using_token = c.c.Value;
                        c.c.Save();
                        frag = c.c.CreateFragment();
                        if (MatcherOps.MλIsFail(r_name = this.Name(ref frag))) { c.c.Rollback(); }
                        else { c.c.Sync(); c.c.Commit(); method_name = r_name; goto _done; }
                    }
                }
            }
        __fail:
            c.c.Restore();

        __alt:
            if ((f & 1) == 0)
            {
                f |= 1;
                if (c.c.Value?.MλMatch(Tokens._FAMILY, this) ?? false) { MλMatched(c.c.Value); goto _goback; }
                MλFailed(c.c.Value);
            }
            c.c.Rollback();

        __reset:
            c.c.Reset(l);
            goto _fatal;

        _fatal:
            return default;

        _done:
            c.c.SyncParent();
            return CreateCommentOnOperatorUsing(t1, t2, c_names, using_token, method_name);
        }

        /// <summary>
        /// Matches OPERATOR and an operator taken by OperatorName, then two OperatorType operands
        /// in parentheses separated by a comma. Both operand slots are required; NONE stands for an
        /// absent operand. For OPERATOR name (integer, NONE), type1 holds the data type from Type
        /// and type2 holds the NONE keyword.
        /// </summary>
        protected virtual PgCommentOnOperatorFunction CommentOnOperatorFunction(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int l = 0;
            Token t1 = null;
            Zenletia.Common.AST.Choice<SqlName, PgOperator> r_operator = default, operator_choice = default;
            Token lpar = null;
            Zenletia.Common.AST.Choice<SqlDataType, SqlKeyword> r_type = default, type1 = default, r_second_type = default, type2 = default;
            Token comma = null;
            Token rpar = null;
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;

                if (c.c.MoveNext())
                {
                    if (!(c.c.Value?.MλMatch(Tokens._OPERATOR, this) ?? false)) { MλFailed(c.c.Value); }
                    else
                    {
                        MλMatched(c.c.Value);
                        t1 = c.c.Value;
                        c.c.Save();
                        // Child rules here receive a fresh fragment directly as an in argument,
                        // not through a local frag passed by ref.
                        if (MatcherOps.MλIsFail(r_operator = this.OperatorName(c.c.CreateFragment()))) { c.c.Rollback(); }
                        else
                        {
                            c.c.Sync(); c.c.Commit(); operator_choice = r_operator;

                            if (c.c.MoveNext())
                            {
                                if (!(c.c.Value?.MλMatch(AnsiTokens._LPAR, this) ?? false)) { MλFailed(c.c.Value); }
                                else
                                {
                                    MλMatched(c.c.Value);
                                    lpar = c.c.Value;
                                    c.c.Save();
                                    if (MatcherOps.MλIsFail(r_type = this.OperatorType(c.c.CreateFragment()))) { c.c.Rollback(); }
                                    else { c.c.Sync(); c.c.Commit(); type1 = r_type;

                                        if (c.c.MoveNext())
                                        {
                                            if (!(c.c.Value?.MλMatch(AnsiTokens._COMMA, this) ?? false)) { MλFailed(c.c.Value); }
                                            else
                                            {
                                                MλMatched(c.c.Value);
                                                comma = c.c.Value;
                                                c.c.Save();
                                                if (MatcherOps.MλIsFail(r_second_type = this.OperatorType(c.c.CreateFragment()))) { c.c.Rollback(); }
                                                else { c.c.Sync(); c.c.Commit(); type2 = r_second_type;

                                                    if (c.c.MoveNext())
                                                    {
                                                        if (!(c.c.Value?.MλMatch(AnsiTokens._RPAR, this) ?? false)) { MλFailed(c.c.Value); }
                                                        else
                                                        {
                                                            MλMatched(c.c.Value);
                                                            rpar = c.c.Value;
                                                            goto _done;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Every failure reaches this single reset, because none of the steps has an
            // alternative.
            c.c.Reset(l);
            goto _fatal;

        _fatal:
            return default;

        _done:
            c.c.SyncParent();
            return CreateCommentOnOperatorFunction(t1, operator_choice, lpar, type1, comma, type2, rpar);
        }

        /// <summary>
        /// Returns either the NONE keyword, wrapped as an atom with Keyword.None, or a data type
        /// parsed by Type. NONE is tried first. If it fails, the cursor is reset and allocated
        /// again from s, so Type starts over at the beginning of the same fragment. If both fail,
        /// the result is default.
        /// </summary>
        protected virtual Zenletia.Common.AST.Choice<SqlDataType, SqlKeyword> OperatorType(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int l = 0;
            Token t1 = null;
            SqlDataType r_type = null, type = null;
            Fragment<Token> frag;
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value?.MλMatch(AnsiTokens._NONE, this) ?? false)) { MλFailed(c.c.Value); }
                    else
                    {
                        MλMatched(c.c.Value);
                        t1 = c.c.Value;
                        goto _done;
                    }
                }
            }

            c.c.Reset(l);
            goto _faila;

        _faila:

            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                c.c.Save();
                frag = c.c.CreateFragment();
                if (MatcherOps.MλIsFail(r_type = this.Type(ref frag))) { c.c.Rollback(); }
                else { c.c.Sync(); c.c.Commit(); type = r_type; goto _donea; }
            }

            c.c.Reset(l);
            goto _failb;

        _failb:

            return default;

        _done:
            c.c.SyncParent();
            // The SqlKeyword side of the choice: ToAtom wraps the matched NONE token t1.
            return ToAtom(t1, Miberia.AnsiSql.AST.Keyword.None);

        _donea:
            c.c.SyncParent();
            // Converted implicitly to the SqlDataType side of the choice.
            return type;
        }

        /// <summary>
        /// Resolves an operator reference by trying GetPgOperator first and only then Name, each on
        /// a cursor allocated from the same fragment. The order matters: input accepted by both
        /// rules comes back as a PgOperator. Unlike the other rules here it is public, and
        /// CommentOnOperatorFunction calls it.
        /// </summary>
        public virtual Zenletia.Common.AST.Choice<SqlName, PgOperator> OperatorName(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            int l = 0;
            PgOperator r_operator = null, pg_operator = null;
            SqlName r_name = null, name = null;
            Fragment<Token> frag;

            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                c.c.Save();
                if (MatcherOps.MλIsFail(r_operator = this.GetPgOperator(c.c.CreateFragment()))) { c.c.Rollback(); }
                else { c.c.Sync(); c.c.Commit(); pg_operator = r_operator; goto _done; }
            }
            // A failed operator match resets to the start before the Name attempt.
            c.c.Reset(l);
            goto _fail;

        _done:
            c.c.SyncParent();
            return pg_operator;

        _fail:
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                c.c.Save();
                frag = c.c.CreateFragment();
                if (MatcherOps.MλIsFail(r_name = this.Name(ref frag))) { c.c.Rollback(); }
                else { c.c.Sync(); c.c.Commit(); name = r_name; goto _doneb; }
            }
            c.c.Reset(l);
            goto _fatal;

        // Neither an operator nor a name matched.
        _fatal:
            return default;

        _doneb:
            c.c.SyncParent();
            return name;
        }
        #endregion
    }
}
