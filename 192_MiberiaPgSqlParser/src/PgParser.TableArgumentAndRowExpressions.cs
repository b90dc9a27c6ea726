/*
 * Parses PostgreSQL-specific forms (the ONLY table argument, ROW constructors, row elements, extra
 * primary values, the ARRAY form and extra literals) by backtracking over a token fragment. Each
 * rule opens a cursor on its fragment, records its root index as a mark, and tries its
 * alternatives in a fixed order, giving each child rule a fresh sub-fragment. The first child that
 * succeeds wins, and the cursor is synced back to the parent before the result is returned. If
 * every alternative fails, the cursor is reset to the mark and the rule returns null, or, for
 * overrides, hands the same fragment to the base SqlParser rule so the ANSI forms are still tried
 * after the PostgreSQL ones. ValueExpressionPrimary reaches RowClause, and RowClause reaches
 * RowExpression through the inherited Seq helper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Common.Tools;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using System.Runtime.CompilerServices;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Pg.Sql.Parser
{
    public partial class PgParser : SqlParser
    {
        /// <summary>
        /// Wraps OnlyTableClause as a single alternative. A successful child result is returned
        /// unchanged after the cursor is synced, committed and synced to the parent; otherwise the
        /// save is rolled back and null is returned.
        /// </summary>
        protected virtual PgOnlyTableClause TableArgument(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            int mark = 0;
            PgOnlyTableClause retval1 = null;
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                c.c.Save();
                PgOnlyTableClause _e_1_0;
                _e_1_0 = this.OnlyTableClause(c.c.CreateFragment());
                if (!_e_1_0.MλIsFail())
                {
                    c.c.Sync();
                    c.c.Commit();
                    retval1 = _e_1_0;
                    c.c.SyncParent();
                    return retval1;
                }
                c.c.Rollback();
            }
            // Resetting to the mark taken at entry leaves the cursor where the caller handed it
            // over, so a failed attempt consumes no tokens.
            c.c.Reset(mark);
            return null;
        }

        /// <summary>
        /// Matches an optional ONLY keyword, a name, then an optional TIMES token. It returns
        /// CreateTableOnlyClause with the ONLY and TIMES tokens left null when they are absent. The
        /// name is tried at most twice: once after a leading ONLY, then once more from the very
        /// first token with ONLY dropped.
        /// </summary>
        protected virtual PgOnlyTableClause OnlyTableClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            // Bit 0x02 set means the ONLY-less attempt is running or is the only one possible, so
            // a name failure with the bit set ends the rule instead of retrying.
            uint failflags = 0x00;
            int mark = 0;
            Token _v_2_0 = null;
            SqlName _v_2_1 = null;
            SqlName _v_2_2 = null;
            Token _v_2_3 = null;
            #region Save tokens values.
            // Copies taken before anything is matched, so a retry can put the captured ONLY and
            // TIMES tokens back to null.
            Token __v_2_3 = _v_2_3;
            Token __v_2_0 = _v_2_0;
            #endregion
            if (!s.MλAlloc(ref c))
            {
                c.c.Reset(mark);
                return null;
            }
            mark = c.c.RootIndex;
            c.c.Save();
            // When the first token is not ONLY, parseName starts false. The first loop pass then
            // skips straight to the retry path, which rewinds so that same token is parsed as the
            // start of the name.
            bool parseName = true;
            if (!(c.c.MoveNext()))
            {
                // An empty fragment has no ONLY to drop, so the bit is set and the single name
                // attempt below is also the last.
                failflags |= 0x02;
            }
            else
            {
                // Masking with 0xFFFFFFFD clears only bit 0x02, which keeps a retry available if
                // the name after this token fails.
                failflags &= 0xFFFFFFFD;
                __v_2_0 = _v_2_0;
                if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ONLY, this, default(RObjectType))))
                {
                    this.MλFailed(c.c.Value);
                    parseName = false;
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    _v_2_0 = c.c.Value;
                }
            }
            // Runs at most two passes. Each pass either returns or sets bit 0x02 and retries once,
            // and a name failure with the bit already set returns null.
            while (true)
            {
                if (parseName)
                {
                    c.c.Save();
                    SqlName _e_2_2;
                    _e_2_2 = this.Name(c.c.CreateFragment());
                    if (!_e_2_2.MλIsFail())
                    {
                        c.c.Sync();
                        c.c.Commit();
                        _v_2_1 = _e_2_2;
                        _v_2_2 = _v_2_1;
                        // A new save is taken after the committed name so that a following token
                        // that is not TIMES can be given back with Restore.
                        c.c.Save();
                        if (c.c.MoveNext())
                        {
                            __v_2_3 = _v_2_3;
                            if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._TIMES, this, default(RObjectType))))
                            {
                                this.MλFailed(c.c.Value);
                                // Rewinds to just after the name and restores the TIMES capture,
                                // so a token such as a comma stays for the caller.
                                c.c.Restore();
                                _v_2_3 = __v_2_3;
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                _v_2_3 = c.c.Value;
                            }
                        }
                        c.c.SyncParent();
                        // Example: for input of just a name, the ONLY and TIMES tokens are both
                        // null. For ONLY followed by a name and TIMES, all three arguments are
                        // set.
                        return CreateTableOnlyClause(_v_2_0, _v_2_2, _v_2_3);
                    }
                    c.c.Rollback();
                }
                // Reached when the ONLY-less attempt has also failed, or when there were no tokens
                // at all.
                if (0x00 != (failflags & 0x02))
                {
                    c.c.Rollback();
                    c.c.Reset(mark);
                    return null;
                }
                // Example: if ONLY matched but the next token does not start a name, the cursor
                // returns to the saved start and ONLY is discarded. The loop then asks Name to
                // parse from the ONLY token itself.
                c.c.Restore();
                failflags |= 0x02;
                _v_2_0 = __v_2_0;
                parseName = true;
            }
        }

        /// <summary>
        /// Matches ROW, a left parenthesis, one or more comma-separated RowExpression items, and a
        /// right parenthesis. CreateRowClause receives both parenthesis tokens, the expression list
        /// and the separator tokens. Any missing part sends control to the final Reset, and null is
        /// returned.
        /// </summary>
        protected virtual PgUpdateRowClause RowClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            int mark = 0;
            Token _v_34_0 = null;
            Token _v_34_1 = null;
            IList<SqlExpr> _v_34_2 = null;
            IList<Token> _v_34_3 = null;
            Token _v_34_4 = null;
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ROW, this, default(RObjectType))))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        _v_34_0 = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType))))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                _v_34_1 = c.c.Value;
                                c.c.Save();
                                Fragment<Token> _w_1_0;
                                _w_1_0 = c.c.CreateFragment();
                                // Seq fills _v_34_2 with the parsed elements and _v_34_3 with the
                                // COMMA tokens between them. The bounds 1 and int.MaxValue make an
                                // empty list between the parentheses fail this rule.
                                if (!Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(base.Seq<SqlExpr, PgParser>(this, ref _w_1_0, new BaseParser.SequenceElementParser<SqlExpr, PgParser>((p, s2) => { return p.RowExpression(s2); }), Tokens._COMMA, ref _v_34_2, ref _v_34_3, false, 1, int.MaxValue)))
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    // The sequence is already committed here, so a missing right
                                    // parenthesis falls through to the final Reset(mark), which
                                    // rewinds past everything ROW consumed.
                                    if (c.c.MoveNext())
                                    {
                                        if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType))))
                                        {
                                            this.MλFailed(c.c.Value);
                                        }
                                        else
                                        {
                                            this.MλMatched(c.c.Value);
                                            _v_34_4 = c.c.Value;
                                            c.c.SyncParent();
                                            return CreateRowClause(_v_34_0, _v_34_1, _v_34_2, _v_34_3, _v_34_4);
                                        }
                                    }
                                }
                                else
                                {
                                    c.c.Rollback();
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(mark);
            return null;
        }

        /// <summary>
        /// Ordered choice for one ROW element: QualifiedAsterisk is tried first, and Expression
        /// only runs after a Reset to the same mark. Input that both could begin therefore goes to
        /// QualifiedAsterisk when it succeeds.
        /// </summary>
        protected virtual SqlExpr RowExpression(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            int mark = 0;
            SqlExpr retval1 = null;
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                c.c.Save();
                SqlQualifiedAsterisk _e_0_0;
                _e_0_0 = this.QualifiedAsterisk(c.c.CreateFragment());
                if (!_e_0_0.MλIsFail())
                {
                    c.c.Sync();
                    c.c.Commit();
                    retval1 = _e_0_0;
                    c.c.SyncParent();
                    return retval1;
                }
                c.c.Rollback();
            }
            c.c.Reset(mark);
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                c.c.Save();
                SqlExpr _e_1_0;
                _e_1_0 = this.Expression(c.c.CreateFragment());
                if (!_e_1_0.MλIsFail())
                {
                    c.c.Sync();
                    c.c.Commit();
                    retval1 = _e_1_0;
                    c.c.SyncParent();
                    return retval1;
                }
                c.c.Rollback();
            }
            c.c.Reset(mark);
            return null;
        }

        /// <summary>
        /// Tries the PostgreSQL alternatives in this order, each from the same mark: positional
        /// parameter, IsDistinctFrom, ROW clause, function cast, dollar string, bit string,
        /// variadic call, qualified asterisk. The first success is returned, so moving an
        /// alternative earlier changes which rule owns input that several could match.
        /// </summary>
        protected override SqlExpr ValueExpressionPrimary(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            int mark = 0;
            SqlExpr retval1 = null;
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                c.c.Save();
                SqlExpr _e_30_0;
                _e_30_0 = this.PositionalParameterReference(c.c.CreateFragment());
                if (!_e_30_0.MλIsFail())
                {
                    c.c.Sync();
                    c.c.Commit();
                    retval1 = _e_30_0;
                    c.c.SyncParent();
                    return retval1;
                }
                c.c.Rollback();
            }
            c.c.Reset(mark);
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                c.c.Save();
                PgIsDistinctFrom _e_31_0;
                _e_31_0 = this.IsDistinctFrom(c.c.CreateFragment());
                if (!_e_31_0.MλIsFail())
                {
                    c.c.Sync();
                    c.c.Commit();
                    retval1 = _e_31_0;
                    c.c.SyncParent();
                    return retval1;
                }
                c.c.Rollback();
            }
            c.c.Reset(mark);
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                c.c.Save();
                PgUpdateRowClause _e_32_0;
                _e_32_0 = this.RowClause(c.c.CreateFragment());
                if (!_e_32_0.MλIsFail())
                {
                    c.c.Sync();
                    c.c.Commit();
                    retval1 = _e_32_0;
                    c.c.SyncParent();
                    return retval1;
                }
                c.c.Rollback();
            }
            c.c.Reset(mark);
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                c.c.Save();
                PgFunctionCast _e_33_0;
                _e_33_0 = this.FunctionCast(c.c.CreateFragment());
                if (!_e_33_0.MλIsFail())
                {
                    c.c.Sync();
                    c.c.Commit();
                    retval1 = _e_33_0;
                    c.c.SyncParent();
                    return retval1;
                }
                c.c.Rollback();
            }
            c.c.Reset(mark);
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                c.c.Save();
                PgDollarStringLiteralExpr _e_34_0;
                _e_34_0 = this.DollarStringLiteralExpr(c.c.CreateFragment());
                if (!_e_34_0.MλIsFail())
                {
                    c.c.Sync();
                    c.c.Commit();
                    retval1 = _e_34_0;
                    c.c.SyncParent();
                    return retval1;
                }
                c.c.Rollback();
            }
            c.c.Reset(mark);
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                c.c.Save();
                PgBitStringLiteralExpr _e_35_0;
                _e_35_0 = this.BitStringLiteralExpr(c.c.CreateFragment());
                if (!_e_35_0.MλIsFail())
                {
                    c.c.Sync();
                    c.c.Commit();
                    retval1 = _e_35_0;
                    c.c.SyncParent();
                    return retval1;
                }
                c.c.Rollback();
            }
            c.c.Reset(mark);
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                c.c.Save();
                PgVariadicFunctionExpr _e_36_0;
                _e_36_0 = this.VariadicFunctionExpr(c.c.CreateFragment());
                if (!_e_36_0.MλIsFail())
                {
                    c.c.Sync();
                    c.c.Commit();
                    retval1 = _e_36_0;
                    c.c.SyncParent();
                    return retval1;
                }
                c.c.Rollback();
            }
            c.c.Reset(mark);
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                c.c.Save();
                SqlQualifiedAsterisk _e_37_0;
                _e_37_0 = this.QualifiedIdentifierPeriodAsterisk(c.c.CreateFragment());
                if (!_e_37_0.MλIsFail())
                {
                    c.c.Sync();
                    c.c.Commit();
                    retval1 = _e_37_0;
                    c.c.SyncParent();
                    return retval1;
                }
                c.c.Rollback();
            }
            c.c.Reset(mark);
            // Only after every PostgreSQL alternative has failed are the base SqlParser primaries
            // tried, on the original fragment.
            return base.ValueExpressionPrimary(in s);
        }

        /// <summary>
        /// Matches ARRAY followed directly by LbOrLbT and then RbOrRbT, with nothing parsed between
        /// them. Any other input after ARRAY, including the case where ARRAY is missing, resets to
        /// the mark and is left to the base CollectionExpression.
        /// </summary>
        protected override SqlExpr CollectionExpression(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            int mark = 0;
            Token _v_14_0 = null;
            SqlLbOrLbT _v_14_1 = null;
            SqlLbOrLbT _v_14_2 = null;
            SqlRbOrRbT _v_14_3 = null;
            SqlRbOrRbT _v_14_4 = null;
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ARRAY, this, default(RObjectType))))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        _v_14_0 = c.c.Value;
                        c.c.Save();
                        SqlLbOrLbT _e_0_2;
                        _e_0_2 = this.LbOrLbT(c.c.CreateFragment());
                        if (!_e_0_2.MλIsFail())
                        {
                            c.c.Sync();
                            c.c.Commit();
                            _v_14_1 = _e_0_2;
                            _v_14_2 = _v_14_1;
                            c.c.Save();
                            SqlRbOrRbT _e_1_2;
                            _e_1_2 = this.RbOrRbT(c.c.CreateFragment());
                            if (!_e_1_2.MλIsFail())
                            {
                                c.c.Sync();
                                c.c.Commit();
                                _v_14_3 = _e_1_2;
                                _v_14_4 = _v_14_3;
                                c.c.SyncParent();
                                // CreateArrayExpression receives the ARRAY token and the two
                                // bracket results, and no elements.
                                return CreateArrayExpression(_v_14_0, _v_14_2, _v_14_4);
                            }
                            else
                            {
                                c.c.Rollback();
                            }
                        }
                        else
                        {
                            c.c.Rollback();
                        }
                    }
                }
            }
            c.c.Reset(mark);
            // Passes the original fragment rather than the cursor, so the base rule starts again
            // from the first token, ARRAY included.
            return base.CollectionExpression(in s);
        }

        /// <summary>
        /// Tries EStringLiteralExpr before any base literal so that this form is recognised first,
        /// then falls back to the base LiteralExpression from the same starting token.
        /// </summary>
        protected override SqlExpr LiteralExpression(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = new CursorForFragment<Token>();
            int mark = 0;
            SqlExpr retval1 = null;
            if (s.MλAlloc(ref c))
            {
                mark = c.c.RootIndex;
                c.c.Save();
                PgEStringLiteralExpr _e_0_0;
                _e_0_0 = this.EStringLiteralExpr(c.c.CreateFragment());
                if (!_e_0_0.MλIsFail())
                {
                    c.c.Sync();
                    c.c.Commit();
                    retval1 = _e_0_0;
                    c.c.SyncParent();
                    return retval1;
                }
                c.c.Rollback();
            }
            c.c.Reset(mark);
            return base.LiteralExpression(in s);
        }
    }
}
