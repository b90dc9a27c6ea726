/*
 * Parses a handful of grammar rules over a token fragment: single-keyword privilege actions, a
 * CONTAINER = ALL/CURRENT option, FORCE and CASCADE CONSTRAINTS options, and left-associative
 * multiplicative chains. The overrides of Action, DataControlStatementOption and DataControlRole
 * try these rules alongside the inherited ones in a fixed order. Every rule follows the same
 * cursor discipline. It allocates a cursor over its fragment and records the start index. On any
 * mismatch it resets to that index and returns null. On success it calls SyncParent and builds the
 * node through a Create* factory method. Composite rules call Save before each sub-rule, Rollback
 * when it fails, and Sync then Commit when it succeeds.
 */
using System;



using Zenletia.Parsers.Coco;

using Zenletia.Matchine.Runtime;

using Zenletia.Matchine.Runtime.Matcher;


using Zenletia.Matchine.Runtime.Collections;

using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;

using Zenletia.Common.Tools.Parser;

using Miberia.AnsiSql.Parser;

using Miberia.AnsiSql.AST;

using Miberia.Ora.Sql.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;



namespace Miberia.Ora.Parser
{
    public partial class OraParser
        : SqlParser
    {
        /// <summary>
        /// Accepts exactly one token and returns CreatePrivilegeAction for it when it is one of
        /// thirteen keywords, from ADVISOR through WRITE. Any other token, or an empty fragment,
        /// returns null with the cursor reset to where it started.
        /// </summary>
        protected virtual OraPrivilegeAction PrivilegeAction(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            uint choices = 0u;
            var firstPos = 0;
            Token privilege = null;
            bool matched = false;

            #region predictor
            // If the fragment holds no tokens, MoveNext fails and the rule returns null before any
            // keyword is tested.
            if (s.MλAlloc(ref cursor))
            {
                firstPos = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(firstPos);
                    return null;
                }
                // This Save is paired with the Rollback below, taken when none of the thirteen
                // keywords matches.
                cursor.c.Save();
                // Each of the twelve bits from 1 to 2048 guards one later alternative. Since all
                // start clear, each alternative is tried at most once, and the chain stops at the
                // first match. For a READ token, ADVISOR, DEBUG and LOGMINING fail, READ sets bit
                // 4 and matches, and the remaining eight tests are skipped.
                choices &= ~2048u;
                choices &= ~1024u;
                choices &= ~512u;
                choices &= ~256u;
                choices &= ~128u;
                choices &= ~64u;
                choices &= ~32u;
                choices &= ~16u;
                choices &= ~8u;
                choices &= ~4u;
                choices &= ~2u;
                choices &= ~1u;
                // ADVISOR is tried first and has no guard bit; its result only sets matched for
                // the chain that follows.
                if ((cursor.c.Value?.MλMatch(Tokens._ADVISOR, this)) == true)
                {
                    this.MλMatched(cursor.c.Value);
                    matched = true;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            else
            {
                cursor.c.Restore();
            }

            // Every alternative tests the same current token; the cursor does not move between
            // tests, so the first keyword that matches wins.
            if (!matched && (choices & 1u) == 0u)
            {
                choices |= 1u;
                if ((cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._DEBUG, this)) == true)
                {
                    this.MλMatched(cursor.c.Value);
                    matched = true;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            if (!matched && (choices & 2u) == 0u)
            {
                choices |= 2u;
                if ((cursor.c.Value?.MλMatch(Tokens._LOGMINING, this)) == true)
                {
                    this.MλMatched(cursor.c.Value);
                    matched = true;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            if (!matched && (choices & 4u) == 0u)
            {
                choices |= 4u;
                if ((cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._READ, this)) == true)
                {
                    this.MλMatched(cursor.c.Value);
                    matched = true;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            if (!matched && (choices & 8u) == 0u)
            {
                choices |= 8u;
                if ((cursor.c.Value?.MλMatch(Tokens._RESUMABLE, this)) == true)
                {
                    this.MλMatched(cursor.c.Value);
                    matched = true;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            if (!matched && (choices & 16u) == 0u)
            {
                choices |= 16u;
                if ((cursor.c.Value?.MλMatch(Tokens._SYSBACKUP, this)) == true)
                {
                    this.MλMatched(cursor.c.Value);
                    matched = true;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            if (!matched && (choices & 32u) == 0u)
            {
                choices |= 32u;
                if ((cursor.c.Value?.MλMatch(Tokens._SYSDBA, this)) == true)
                {
                    this.MλMatched(cursor.c.Value);
                    matched = true;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            if (!matched && (choices & 64u) == 0u)
            {
                choices |= 64u;
                if ((cursor.c.Value?.MλMatch(Tokens._SYSDG, this)) == true)
                {
                    this.MλMatched(cursor.c.Value);
                    matched = true;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            if (!matched && (choices & 128u) == 0u)
            {
                choices |= 128u;
                if ((cursor.c.Value?.MλMatch(Tokens._SYSKM, this)) == true)
                {
                    this.MλMatched(cursor.c.Value);
                    matched = true;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            if (!matched && (choices & 256u) == 0u)
            {
                choices |= 256u;
                if ((cursor.c.Value?.MλMatch(Tokens._SYSOPER, this)) == true)
                {
                    this.MλMatched(cursor.c.Value);
                    matched = true;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            if (!matched && (choices & 512u) == 0u)
            {
                choices |= 512u;
                if ((cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._UNDER, this)) == true)
                {
                    this.MλMatched(cursor.c.Value);
                    matched = true;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            if (!matched && (choices & 1024u) == 0u)
            {
                choices |= 1024u;
                if ((cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._USE, this)) == true)
                {
                    this.MλMatched(cursor.c.Value);
                    matched = true;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            if (!matched && (choices & 2048u) == 0u)
            {
                choices |= 2048u;
                if ((cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._WRITE, this)) == true)
                {
                    this.MλMatched(cursor.c.Value);
                    matched = true;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }

            // When no keyword matched, the rollback and reset leave the position unchanged for the
            // caller, and null marks the failure.
            if (!matched)
            {
                cursor.c.Rollback();
                cursor.c.Reset(firstPos);
                return null;
            }
            // The matched token is still current, because nothing advanced the cursor after the
            // successful test.
            privilege = cursor.c.Value;
            #endregion

            cursor.c.SyncParent();
            return CreatePrivilegeAction(privilege);
        }

        protected virtual OraContainerOption ContainerOption(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            uint choices = 0u;
            var firstPos = 0;
            Token container = null;
            Token @equals = null;
            Token value = null;
            bool matched = false;

            #region predictor
            if (s.MλAlloc(ref cursor))
            {
                firstPos = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(firstPos);
                    return null;
                }
                // A mismatch at any of the fixed tokens resets to the start, so a partial prefix
                // such as "CONTAINER =" with no third token consumes nothing.
                if ((cursor.c.Value?.MλMatch(Tokens._CONTAINER, this)) != true)
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(firstPos);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                container = cursor.c.Value;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(firstPos);
                    return null;
                }
                if ((cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._EQ, this)) != true)
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(firstPos);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                @equals = cursor.c.Value;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(firstPos);
                    return null;
                }
                // ALL is tried first. CURRENT is guarded by bit 1, so it is tried only when ALL
                // failed.
                cursor.c.Save();
                choices &= ~1u;
                if ((cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALL, this)) == true)
                {
                    this.MλMatched(cursor.c.Value);
                    matched = true;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }
            else
            {
                cursor.c.Restore();
            }

            if (!matched && (choices & 1u) == 0u)
            {
                choices |= 1u;
                if ((cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._CURRENT, this)) == true)
                {
                    this.MλMatched(cursor.c.Value);
                    matched = true;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }

            if (!matched)
            {
                cursor.c.Rollback();
                cursor.c.Reset(firstPos);
                return null;
            }
            // The third token is taken as the value only after one of the two alternatives matched
            // it.
            value = cursor.c.Value;
            #endregion

            cursor.c.SyncParent();
            return CreateContainerOption(container, @equals, value);
        }

        /// <summary>
        /// Matches a single FORCE token. A different token or an empty fragment falls through to
        /// the reset and returns null.
        /// </summary>
        protected virtual OraForceOption ForceOption(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var firstPos = 0;
            Token force = null;

            #region predictor
            if (s.MλAlloc(ref cursor))
            {
                firstPos = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if ((cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._FORCE, this)) != true)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        force = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateForceOption(force);
                    }
                }
            }
            cursor.c.Reset(firstPos);
            #endregion

            return null;
        }

        /// <summary>
        /// Requires both CASCADE and CONSTRAINTS. A lone CASCADE, or CASCADE followed by another
        /// token, resets to the start and returns null, leaving those tokens for later rules.
        /// </summary>
        protected virtual OraCascadeConstraintsOption CascadeConstraintsOption(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var firstPos = 0;
            Token cascade = null;
            Token constraints = null;

            #region predictor
            if (s.MλAlloc(ref cursor))
            {
                firstPos = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if ((cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._CASCADE, this)) != true)
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        cascade = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if ((cursor.c.Value?.MλMatch(Miberia.AnsiSql.Parser.Tokens._CONSTRAINTS, this)) != true)
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                constraints = cursor.c.Value;
                                cursor.c.SyncParent();
                                return CreateCascadeConstraintsOption(cascade, constraints);
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(firstPos);
            #endregion

            return null;
        }

        /// <summary>
        /// Gives the inherited action rule priority. Only when it fails is the single-keyword
        /// PrivilegeAction tried, so any token the base rule accepts never reaches PrivilegeAction.
        /// </summary>
        protected override ISqlAction Action(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var firstPos = 0;
            ISqlAction action0 = null;
            ISqlAction action1 = null;

            #region predictor
            if (s.MλAlloc(ref cursor))
            {
                firstPos = cursor.c.RootIndex;
                // MoveNext here only checks that at least one token exists. The base rule is
                // handed the original fragment s, not the guard cursor.
                if (cursor.c.MoveNext())
                {
                    action0 = base.Action(in s);
                    if (!MatcherOps.MλIsFail(action0))
                    {
                        action1 = action0;
                        // The base rule parsed the same fragment and recorded how far it got; the guard cursor
                        // here only stepped over the first token, so it must not report its own position.
                        return action1;
                    }
                }
            }
            // The base rule failed, so the guard cursor is reset before the privilege alternative
            // reuses it.
            cursor.c.Reset(firstPos);
            #endregion

            OraPrivilegeAction privilege0 = null;
            OraPrivilegeAction privilege1 = null;
            if (s.MλAlloc(ref cursor))
            {
                firstPos = cursor.c.RootIndex;
                // PrivilegeAction runs on a child fragment of this cursor. On failure, Rollback
                // discards its progress; on success, Sync and Commit adopt it and SyncParent
                // passes it outward.
                cursor.c.Save();
                privilege0 = PrivilegeAction(cursor.c.CreateFragment());
                if (MatcherOps.MλIsFail(privilege0))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    privilege1 = privilege0;
                    cursor.c.SyncParent();
                    return privilege1;
                }
            }
            // Neither the base rule nor PrivilegeAction matched, so the rule returns null from the
            // start position.
            cursor.c.Reset(firstPos);
            return null;
        }

        /// <summary>
        /// Tries three options in a fixed order (container, force, cascade constraints) and then
        /// falls back to the inherited rule. Input "FORCE" fails ContainerOption at its first
        /// token, which is rolled back, and then matches ForceOption, which is returned.
        /// </summary>
        protected override ISqlDataControlStatementOption DataControlStatementOption(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var firstPos = 0;
            OraContainerOption container0 = null;
            OraContainerOption container1 = null;

            #region predictor
            if (s.MλAlloc(ref cursor))
            {
                firstPos = cursor.c.RootIndex;
                cursor.c.Save();
                container0 = ContainerOption(cursor.c.CreateFragment());
                if (MatcherOps.MλIsFail(container0))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    container1 = container0;
                    cursor.c.SyncParent();
                    return container1;
                }
            }
            cursor.c.Reset(firstPos);
            #endregion

            OraForceOption force0 = null;
            OraForceOption force1 = null;

            #region predictor
            if (s.MλAlloc(ref cursor))
            {
                firstPos = cursor.c.RootIndex;
                cursor.c.Save();
                force0 = ForceOption(cursor.c.CreateFragment());
                if (MatcherOps.MλIsFail(force0))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    force1 = force0;
                    cursor.c.SyncParent();
                    return force1;
                }
            }
            cursor.c.Reset(firstPos);
            #endregion

            OraCascadeConstraintsOption cascade0 = null;
            OraCascadeConstraintsOption cascade1 = null;
            // The last of the three options uses the same Save, Rollback, Sync and Commit sequence
            // as the two before it.
            if (s.MλAlloc(ref cursor))
            {
                firstPos = cursor.c.RootIndex;
                cursor.c.Save();
                cascade0 = CascadeConstraintsOption(cursor.c.CreateFragment());
                if (MatcherOps.MλIsFail(cascade0))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cascade1 = cascade0;
                    cursor.c.SyncParent();
                    return cascade1;
                }
            }
            cursor.c.Reset(firstPos);
            // The base rule receives the original fragment s, so tokens all three options rejected
            // are still parsed by it.
            return base.DataControlStatementOption(in s);
        }

        /// <summary>
        /// Tries PlAccessorObject before the inherited role rule; a successful PlAccessorObject
        /// result is returned without consulting the base rule.
        /// </summary>
        protected override ISqlDataControlRole DataControlRole(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var firstPos = 0;
            OraPlAccessor accessor0 = null;
            OraPlAccessor accessor1 = null;
            if (s.MλAlloc(ref cursor))
            {
                firstPos = cursor.c.RootIndex;
                cursor.c.Save();
                accessor0 = PlAccessorObject(cursor.c.CreateFragment());
                if (MatcherOps.MλIsFail(accessor0))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    accessor1 = accessor0;
                    cursor.c.SyncParent();
                    return accessor1;
                }
            }
            // After the reset the base rule starts from the same position PlAccessorObject did.
            cursor.c.Reset(firstPos);
            return base.DataControlRole(in s);
        }

        #region Generated Expressions
        /// <summary>
        /// Extends an already parsed left operand l with zero or more pairs of operator and unary
        /// operand, nesting to the left. For "a * b / c", l starts as a, becomes (a * b), then ((a
        /// * b) / c), and the loop ends when no further operator parses.
        /// </summary>
        protected override SqlExpr MultiplicativeExpression(SqlExpr l, in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            uint choices = 0u;
            var firstPos = 0;
            Token oper0 = null;
            Token oper1 = null;
            SqlExpr r0 = null;
            SqlExpr r1 = null;
            SqlExpr r2 = null;
            db<SqlExpr, SqlExpr, Token> saved = null;

            #region predictor
            if (s.MλAlloc(ref cursor))
            {
                firstPos = cursor.c.RootIndex;
                choices &= ~1u;
                // saved is rebuilt after each successful step from l, r1 and oper1. Its fields are
                // copied back before returning, so the result reflects the last completed step.
                saved = new db<SqlExpr, SqlExpr, Token>(l, r1, oper1);
                while (true)
                {
                    // stepPos records the position before the operator, so a dangling operator can
                    // be given back.
                    var stepPos = cursor.c.RootIndex;
                    cursor.c.Save();
                    oper0 = ValidMultiplicativeOperator(cursor.c.CreateFragment());
                    if (MatcherOps.MλIsFail(oper0))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    oper1 = oper0;
                    cursor.c.Save();
                    var operand = cursor.c.CreateFragment();
                    r0 = UnaryExpression(ref operand);
                    if (MatcherOps.MλIsFail(r0))
                    {
                        cursor.c.Rollback();
                        cursor.c.Reset(stepPos);
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    r1 = r0;
                    // The factory combines the accumulated left side with the new operand. A
                    // failure here ends the loop, keeping the previous saved state.
                    r2 = CreateGeneralMultiplicativeExpression(l, oper1, r1);
                    if (MatcherOps.MλIsFail(r2))
                    {
                        break;
                    }
                    l = r2;
                    // Bit 1 records that at least one step completed; it decides whether the saved
                    // state is restored on exit.
                    choices |= 1u;
                    saved = new db<SqlExpr, SqlExpr, Token>(l, r1, oper1);
                }
                // At least one operator was consumed, so the restored chain is returned and the
                // advanced position is passed to the parent.
                if ((choices & 1u) != 0u)
                {
                    l = saved.l;
                    r1 = saved.r;
                    oper1 = saved.oper;
                    cursor.c.SyncParent();
                    return l;
                }
            }
            // No operator followed l, so the position is reset and the caller gets its own left
            // operand back unchanged rather than null.
            cursor.c.Reset(firstPos);
            #endregion

            return l;
        }
        #endregion
    }
}
