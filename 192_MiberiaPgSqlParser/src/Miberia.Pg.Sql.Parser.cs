/*
 * Parses the PostgreSQL DO statement, a parameter default and several routine attribute clauses
 * (LEAKPROOF, PARALLEL, COST, ROWS, SUPPORT, STABLE) from a token fragment. Each rule allocates a
 * cursor over its fragment and records the root index in l. It then either tests single tokens
 * with MλMatch, reporting each outcome through MλMatched or MλFailed, or calls a sub-rule on a
 * child fragment and checks the result with MλIsFail. On success it calls SyncParent and builds
 * the node through a Create method or ToAtom. On failure it resets to l and returns null, or a
 * default Choice. Optional parts backtrack through Save/Restore/Rollback, with bits in f recording
 * which alternatives have already been tried.
 */
using System.Collections.Immutable;
using System.Linq.Expressions;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Microsoft.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;

namespace Miberia.Pg.Sql.Parser
{
    partial class PgParser
    {
        /// <summary>
        /// Matches DO, an optional language clause, required routine body options, then another
        /// optional language clause. It returns the DO token, both language clauses (null when
        /// absent) and the options, or null when DO or the options cannot be matched.
        /// </summary>
        protected virtual PgDoStatement DoStatement(in Fragment<Token> s)
        {
            CursorForFragment<Token> _0;
            _0 = default(CursorForFragment<Token>);
            // Bit value 2 marks that the leading language alternative has been given up, and bit
            // value 1 does the same for the trailing one. Each bit is set once, so each optional
            // clause is dropped at most once.
            uint f = 0;
            int l = 0;
            Token v_0 = null;
            SqlLanguageClause v_1 = null;
            SqlLanguageClause v_2 = null;
            SqlRoutineBodyOptions v_3 = null;
            SqlRoutineBodyOptions v_4 = null;
            SqlLanguageClause v_5 = null;
            SqlLanguageClause v_6 = null;
            // v_7 and v_8 keep the values that v_6 and v_2 fall back to when their optional clause
            // is dropped; both are null here.
            SqlLanguageClause v_7 = v_6;
            SqlLanguageClause v_8 = v_2;
            if (!s.MλAlloc(ref _0))
            {
                goto L1;
            }
            // The root index is kept so that every failure path can reset the cursor to where this
            // rule started.
            l = _0.c.RootIndex;
            if (!_0.c.MoveNext()) goto L3;
            // A null current token counts as a mismatch rather than being passed to MλMatch.
            if (!(_0.c.Value == null ? false : _0.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DO, this, default(RObjectType))))
            {
                this.MλFailed(_0.c.Value);
                goto L3;
            }
            this.MλMatched(_0.c.Value);
            v_0 = _0.c.Value;
            // This outer Save marks the point before the optional leading language clause; the
            // inner Save that follows guards the sub-rule call itself.
            _0.c.Save();
            f &= 0xFFFFFFFD;
            v_8 = v_2;
            _0.c.Save();
            var _1 = this;
            // The sub-rule parses a child fragment starting at the cursor's current position; Sync
            // then takes over its progress before Commit.
            Fragment<Token> _2 = _0.c.CreateFragment();
            v_1 = _1.LanguageClause(in _2);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlLanguageClause>(v_1))
            {
                _0.c.Rollback();
                goto L2;
            }
            _0.c.Sync();
            _0.c.Commit();
            v_2 = v_1;
            // The body options are required. If they fail after a leading language clause was
            // taken, L2 restores to before that clause and retries from here with v_2 reset to
            // null. If the leading clause had already been dropped, the whole rule fails.
            L0:
            _0.c.Save();
            var _3 = this;
            _2 = _0.c.CreateFragment();
            v_3 = _3.RoutineBodyOptions(in _2);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlRoutineBodyOptions>(v_3))
            {
                _0.c.Rollback();
                goto L2;
            }
            _0.c.Sync();
            _0.c.Commit();
            v_4 = v_3;
            _0.c.Save();
            f &= 0xFFFFFFFE;
            v_7 = v_6;
            _0.c.Save();
            var _4 = this;
            _2 = _0.c.CreateFragment();
            // The trailing language clause is optional: on success the rule finishes, on failure
            // control falls into L1, which drops it.
            v_5 = _4.LanguageClause(in _2);
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlLanguageClause>(v_5))
            {
                _0.c.Rollback();
            }
            else
            {
                _0.c.Sync();
                _0.c.Commit();
                v_6 = v_5;
                goto L4;
            }
            // Restores to before the trailing language clause and finishes with v_6 back at its
            // saved value.
            L1:
            if ((f & 1) == 0)
            {
                f |= 1;
                _0.c.Restore();
                v_6 = v_7;
                goto L4;
            }
            _0.c.Rollback();
            // Gives up the leading language clause once. A second arrival here means the body
            // options failed without it too, so the rule rolls back and fails.
            L2:
            if ((f & 2) == 0)
            {
                f |= 2;
                _0.c.Restore();
                v_2 = v_8;
                goto L0;
            }
            _0.c.Rollback();
            // Failure exit: the cursor returns to the rule's starting index and null is returned.
            L3:
            _0.c.Reset(l);
            goto L5;
            L4:
            _0.c.SyncParent();
            // v_2 is the leading language clause and v_6 the trailing one, so callers can tell
            // which position a clause came from.
            return this.CreateDoStatement(v_0, v_2, v_4, v_6);
            L5:
            return null;
        }
        /// <summary>
        /// Matches "=" or DEFAULT followed by a required expression and returns both parts; if
        /// either is missing it resets and returns null.
        /// </summary>
        protected virtual PgParameterDefaultExpr ParameterDefaultExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> _0;
            _0 = default(CursorForFragment<Token>);
            int l = 0;
            Choice<SqlOperator, SqlKeyword> v_0;
            v_0 = default(Choice<SqlOperator, SqlKeyword>);
            Choice<SqlOperator, SqlKeyword> v_1;
            v_1 = default(Choice<SqlOperator, SqlKeyword>);
            SqlExpr v_2 = null;
            SqlExpr v_3 = null;
            if (s.MλAlloc(ref _0))
            {
                l = _0.c.RootIndex;
                _0.c.Save();
                var _1 = this;
                Fragment<Token> _2 = _0.c.CreateFragment();
                v_0 = _1.DefaultOrEqual(in _2);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Choice<SqlOperator, SqlKeyword>>(v_0))
                {
                    _0.c.Rollback();
                }
                else
                {
                    _0.c.Sync();
                    _0.c.Commit();
                    v_1 = v_0;
                    // A failed DefaultOrEqual returns a default Choice with neither side set, so
                    // this check also stops the expression from being parsed after a missing
                    // operator.
                    if (v_1.HasValue1 || v_1.HasValue2)
                    {
                        _0.c.Save();
                        var _3 = this;
                        _2 = _0.c.CreateFragment();
                        v_2 = _3.Expression(in _2);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlExpr>(v_2))
                        {
                            _0.c.Rollback();
                        }
                        else
                        {
                            _0.c.Sync();
                            _0.c.Commit();
                            v_3 = v_2;
                            goto L0;
                        }
                    }
                }
            }
            // Every failure path, whether in allocation, the operator or the expression, ends
            // here.
            _0.c.Reset(l);
            goto L1;
            L0:
            _0.c.SyncParent();
            return this.CreateParameterDefaultExpr(v_1, v_3);
            L1:
            return null;
        }
        /// <summary>
        /// Tries "=" first and then DEFAULT, each on a freshly allocated cursor. "=" yields an
        /// Equal operator atom and DEFAULT yields a Default keyword atom wrapped in the Choice.
        /// </summary>
        protected virtual Choice<SqlOperator, SqlKeyword> DefaultOrEqual(in Fragment<Token> s)
        {
            CursorForFragment<Token> _0;
            _0 = default(CursorForFragment<Token>);
            int l = 0;
            Token v_0 = null;
            if (s.MλAlloc(ref _0))
            {
                l = _0.c.RootIndex;
                if (_0.c.MoveNext())
                {
                    if (!(_0.c.Value == null ? false : _0.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType))))
                    {
                        this.MλFailed(_0.c.Value);
                    }
                    else
                    {
                        this.MλMatched(_0.c.Value);
                        v_0 = _0.c.Value;
                        goto L0;
                    }
                }
            }
            // The cursor is reset before the DEFAULT alternative so that alternative starts from
            // the same token as the first.
            _0.c.Reset(l);
            goto L1;
            L0:
            _0.c.SyncParent();
            return this.ToAtom(v_0, Miberia.AnsiSql.AST.Operator.Equal);
            L1:;
            // The second alternative allocates the cursor again and does not rely on state left by
            // the first.
            Token v_1 = null;
            if (s.MλAlloc(ref _0))
            {
                l = _0.c.RootIndex;
                if (_0.c.MoveNext())
                {
                    if (!(_0.c.Value == null ? false : _0.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DEFAULT, this, default(RObjectType))))
                    {
                        this.MλFailed(_0.c.Value);
                    }
                    else
                    {
                        this.MλMatched(_0.c.Value);
                        v_1 = _0.c.Value;
                        goto L2;
                    }
                }
            }
            _0.c.Reset(l);
            goto L3;
            L2:
            _0.c.SyncParent();
            return ToAtom(v_1, Miberia.AnsiSql.AST.Keyword.Default);
            // The default Choice, with neither value set, is how callers such as
            // ParameterDefaultExpr detect that neither token matched.
            L3:
            return default;
        }
        /// <summary>
        /// Matches an optional NOT followed by LEAKPROOF. "NOT LEAKPROOF" gives (NOT, LEAKPROOF)
        /// and "LEAKPROOF" gives (null, LEAKPROOF). For "NOT X", NOT matches, X fails, the cursor
        /// restores and LEAKPROOF is tested against NOT, which fails, so null is returned.
        /// </summary>
        protected virtual PgLeakproofClause LeakproofClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> _0;
            _0 = default(CursorForFragment<Token>);
            uint f = 0;
            int l = 0;
            Token v_0 = null;
            Token v_1 = null;
            Token v_2 = v_0;
            if (!s.MλAlloc(ref _0))
            {
                goto L1;
            }
            l = _0.c.RootIndex;
            // Marks the position before the optional NOT, so a failed LEAKPROOF after NOT can
            // retry from here without NOT.
            _0.c.Save();
            if (!_0.c.MoveNext())
            {
                // With no token left, the NOT alternative is marked as tried; the MoveNext at L0
                // then also fails and the rule returns null.
                f |= 1;
            }
            else
            {
                f &= 0xFFFFFFFE;
                v_2 = v_0;
                if (!(_0.c.Value == null ? false : _0.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NOT, this, default(RObjectType))))
                {
                    this.MλFailed(_0.c.Value);
                    goto L1;
                }
                this.MλMatched(_0.c.Value);
                v_0 = _0.c.Value;
            }
            // LEAKPROOF is required in both the NOT and no-NOT alternatives.
            L0:
            if (_0.c.MoveNext())
            {
                if (!(_0.c.Value == null ? false : _0.c.Value.MλMatch<RObjectType>(Tokens._LEAKPROOF, this, default(RObjectType))))
                {
                    this.MλFailed(_0.c.Value);
                }
                else
                {
                    this.MλMatched(_0.c.Value);
                    v_1 = _0.c.Value;
                    goto L2;
                }
            }
            // On the first failure the cursor restores to before NOT and v_0 is cleared. A second
            // failure rolls back and fails the rule.
            L1:
            if ((f & 1) == 0)
            {
                _0.c.Restore();
                f |= 1;
                v_0 = v_2;
                goto L0;
            }
            _0.c.Rollback();
            _0.c.Reset(l);
            goto L3;
            L2:
            _0.c.SyncParent();
            return CreateLeakproofClause(v_0, v_1);
            L3:
            return null;
        }
        /// <summary>
        /// Matches PARALLEL and then an optional level token, testing RESTRICTED, SAFE and UNSAFE
        /// in that order. If none of them follows, the result has only the PARALLEL token and a
        /// null level, and the following token stays unconsumed.
        /// </summary>
        protected virtual PgParallelClause ParallelClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> _0;
            _0 = default(CursorForFragment<Token>);
            uint f = 0;
            int l = 0;
            Token v_0 = null;
            Token v_1 = null;
            Token v_2 = v_1;
            if (!s.MλAlloc(ref _0))
            {
                goto L3;
            }
            l = _0.c.RootIndex;
            if (!_0.c.MoveNext()) goto L2;
            if (!(_0.c.Value == null ? false : _0.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._PARALLEL, this, default(RObjectType))))
            {
                this.MλFailed(_0.c.Value);
                goto L2;
            }
            this.MλMatched(_0.c.Value);
            v_0 = _0.c.Value;
            _0.c.Save();
            // At the end of input after PARALLEL, the cursor restores and the clause is returned
            // with no level.
            if (!_0.c.MoveNext())
            {
                _0.c.Restore();
                f |= 4;
                goto L4;
            }
            // These clear the alternative bits: value 4 for "no level", 2 for UNSAFE and 1 for
            // SAFE. RESTRICTED is tried first without a bit.
            f &= 0xFFFFFFFB;
            v_2 = v_1;
            f &= 0xFFFFFFFD;
            f &= 0xFFFFFFFE;
            if (!(_0.c.Value == null ? false : _0.c.Value.MλMatch<RObjectType>(Tokens._RESTRICTED, this, default(RObjectType))))
            {
                this.MλFailed(_0.c.Value);
                goto L1;
            }
            this.MλMatched(_0.c.Value);
            // Shared success point for all three levels: the token currently under the cursor
            // becomes the level.
            L0:
            v_1 = _0.c.Value;
            goto L4;
            // SAFE and UNSAFE are tested against the same token as RESTRICTED, because the cursor
            // does not advance between these tests.
            L1:
            if ((f & 1) == 0)
            {
                f |= 1;
                if (_0.c.Value == null ? false : _0.c.Value.MλMatch<RObjectType>(Tokens._SAFE, this, default(RObjectType)))
                {
                    this.MλMatched(_0.c.Value);
                    goto L0;
                }
                this.MλFailed(_0.c.Value);
            }
            if ((f & 2) == 0)
            {
                f |= 2;
                if (_0.c.Value == null ? false : _0.c.Value.MλMatch<RObjectType>(Tokens._UNSAFE, this, default(RObjectType)))
                {
                    this.MλMatched(_0.c.Value);
                    goto L0;
                }
                this.MλFailed(_0.c.Value);
            }
            // When no level word matches, the cursor restores to just after PARALLEL and v_1 is
            // reset. For example, in "PARALLEL COST 5", COST is left for the caller.
            if ((f & 4) == 0)
            {
                f |= 4;
                _0.c.Restore();
                v_1 = v_2;
                goto L4;
            }
            _0.c.Rollback();
            L2:
            _0.c.Reset(l);
            goto L5;
            L3:
            if ((f & 4) != 0)
            {
                _0.c.Rollback();
                goto L2;
            }
            _0.c.Restore();
            goto L1;
            // Success exit shared by the with-level and without-level paths.
            L4:
            _0.c.SyncParent();
            return CreateParallelClause(v_0, v_1);
            L5:
            return null;
        }
        /// <summary>
        /// Matches COST followed by a required signed numeric literal. "COST 100" gives the COST
        /// token and the literal, while "COST" alone or "COST x" resets and returns null.
        /// </summary>
        protected virtual PgCostClause CostClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> _0;
            _0 = default(CursorForFragment<Token>);
            int l = 0;
            Token v_0 = null;
            SqlSignedNumericLiteral v_1 = null;
            SqlSignedNumericLiteral v_2 = null;
            if (s.MλAlloc(ref _0))
            {
                l = _0.c.RootIndex;
                if (_0.c.MoveNext())
                {
                    if (!(_0.c.Value == null ? false : _0.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COST, this, default(RObjectType))))
                    {
                        this.MλFailed(_0.c.Value);
                    }
                    else
                    {
                        this.MλMatched(_0.c.Value);
                        v_0 = _0.c.Value;
                        _0.c.Save();
                        var _1 = this;
                        Fragment<Token> _2 = _0.c.CreateFragment();
                        v_1 = _1.SignedNumericLiteral(in _2);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlSignedNumericLiteral>(v_1))
                        {
                            _0.c.Rollback();
                        }
                        else
                        {
                            _0.c.Sync();
                            _0.c.Commit();
                            v_2 = v_1;
                            goto L0;
                        }
                    }
                }
            }
            _0.c.Reset(l);
            goto L1;
            L0:
            _0.c.SyncParent();
            return this.CreateCostClause(v_0, v_2);
            L1:
            return null;
        }
        /// <summary>
        /// Matches ROWS followed by a required signed numeric literal, with the same structure and
        /// failure handling as CostClause.
        /// </summary>
        protected virtual PgRowsClause RowsClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> _0;
            _0 = default(CursorForFragment<Token>);
            int l = 0;
            Token v_0 = null;
            SqlSignedNumericLiteral v_1 = null;
            SqlSignedNumericLiteral v_2 = null;
            if (s.MλAlloc(ref _0))
            {
                l = _0.c.RootIndex;
                if (_0.c.MoveNext())
                {
                    if (!(_0.c.Value == null ? false : _0.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ROWS, this, default(RObjectType))))
                    {
                        this.MλFailed(_0.c.Value);
                    }
                    else
                    {
                        this.MλMatched(_0.c.Value);
                        v_0 = _0.c.Value;
                        _0.c.Save();
                        var _1 = this;
                        Fragment<Token> _2 = _0.c.CreateFragment();
                        v_1 = _1.SignedNumericLiteral(in _2);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlSignedNumericLiteral>(v_1))
                        {
                            _0.c.Rollback();
                        }
                        else
                        {
                            _0.c.Sync();
                            _0.c.Commit();
                            v_2 = v_1;
                            goto L0;
                        }
                    }
                }
            }
            _0.c.Reset(l);
            goto L1;
            L0:
            _0.c.SyncParent();
            return this.CreateRowsClause(v_0, v_2);
            L1:
            return null;
        }
        /// <summary>
        /// Matches SUPPORT followed by a required name, resetting and returning null if either is
        /// missing.
        /// </summary>
        protected virtual PgSupportFunctionClause SupportFunctionClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> _0;
            _0 = default(CursorForFragment<Token>);
            int l = 0;
            Token v_0 = null;
            SqlName v_1 = null;
            SqlName v_2 = null;
            if (s.MλAlloc(ref _0))
            {
                l = _0.c.RootIndex;
                if (_0.c.MoveNext())
                {
                    if (!(_0.c.Value == null ? false : _0.c.Value.MλMatch<RObjectType>(Tokens._SUPPORT, this, default(RObjectType))))
                    {
                        this.MλFailed(_0.c.Value);
                    }
                    else
                    {
                        this.MλMatched(_0.c.Value);
                        v_0 = _0.c.Value;
                        _0.c.Save();
                        var _1 = this;
                        Fragment<Token> _2 = _0.c.CreateFragment();
                        v_1 = _1.Name(in _2);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<SqlName>(v_1))
                        {
                            _0.c.Rollback();
                        }
                        else
                        {
                            _0.c.Sync();
                            _0.c.Commit();
                            v_2 = v_1;
                            goto L0;
                        }
                    }
                }
            }
            _0.c.Reset(l);
            goto L1;
            L0:
            _0.c.SyncParent();
            return CreateSupportFunctionClause(v_0, v_2);
            L1:
            return null;
        }
        /// <summary>
        /// Only the STABLE token is accepted by this rule; any other token resets the cursor and
        /// returns null.
        /// </summary>
        protected virtual PgReturnBehaviorClause ReturnBehaviorClauseRoutine(in Fragment<Token> s)
        {
            CursorForFragment<Token> _0;
            _0 = default(CursorForFragment<Token>);
            int l = 0;
            Token v_0 = null;
            if (s.MλAlloc(ref _0))
            {
                l = _0.c.RootIndex;
                if (_0.c.MoveNext())
                {
                    // STABLE is taken from the unqualified Tokens class, while DO, COST, ROWS and
                    // the other ANSI keywords above use Miberia.AnsiSql.Parser.Tokens.
                    if (!(_0.c.Value == null ? false : _0.c.Value.MλMatch<RObjectType>(Tokens._STABLE, this, default(RObjectType))))
                    {
                        this.MλFailed(_0.c.Value);
                    }
                    else
                    {
                        this.MλMatched(_0.c.Value);
                        v_0 = _0.c.Value;
                        goto L0;
                    }
                }
            }
            _0.c.Reset(l);
            goto L1;
            L0:
            _0.c.SyncParent();
            return CreateReturnBehaviorClause(v_0);
            L1:
            return null;
        }
    }
}
