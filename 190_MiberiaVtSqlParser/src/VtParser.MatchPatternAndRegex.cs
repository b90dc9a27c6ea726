/*
 * Recursive-descent rules that recognize a parenthesized body made of an optional window partition
 * clause followed by ORDER BY, a DEFINE list, a PATTERN clause with a regex-like expression tree,
 * and a match rule, each built into an AST node by a Create… or ToRegexOperator factory. Every
 * rule allocates a cursor on its token fragment and records the root index, then matches tokens or
 * calls sub-rules. Each sub-rule call is bracketed by Save and CreateFragment, followed by Sync
 * and Commit when the result passes its fail test, or by Rollback when it does not. A success ends
 * with SyncParent and returns the node. The last failure path ends with Reset to the recorded root
 * index and returns null. ParenthesizedRegex and RegexExpr call each other, so regex groups can
 * nest.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Parser;
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.Parser;

namespace Miberia.Vt.Sql.Parser
{
    public partial class VtParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Matches _LPAR, then WindowPartitionClause, OrderBy, DefineEvents, PatternClause and
        /// MatchRule in that order, then _RPAR. It passes the opening token, the five sub-results
        /// and the closing token to CreateMatchClauseBody. All five sub-rules must succeed on a
        /// pass. The partition clause is made optional by running the whole sequence a second time
        /// without it when the first pass fails anywhere, including at the closing parenthesis.
        /// Returns null when both passes fail or the opening token does not match.
        /// </summary>
        protected virtual Miberia.Vt.Sql.Ast.VtMatchClauseBody MatchClauseBody(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int MλR = 0;
            if (s.MλAlloc(out c))
            {
                MλR = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool MλR0;
                    // A null current value counts as a mismatch, so MλMatch is only called on a
                    // non-null token. The same guard comes before every token test in this file.
                    if (c.c.Value == null)
                    {
                        var token = global::Miberia.AnsiSql.Parser.Tokens._LPAR;
                        MλR0 = false;
                    }
                    else
                        MλR0 = c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType));
                    if (MλR0 == false)
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        // x keeps the opening parenthesis token and is the first argument to
                        // CreateMatchClauseBody.
                        Zenletia.Parsers.Coco.Token x = c.c.Value;
                        SqlWindowPartitionClause _wpc = default(SqlWindowPartitionClause);
                        // The underscore-prefixed locals receive each raw sub-rule result. The
                        // unprefixed ones are assigned only after that result passes MλIsFail, and
                        // only they reach CreateMatchClauseBody.
                        SqlWindowPartitionClause wpc = null;
                        SqlOrderBy _ob = default(SqlOrderBy);
                        SqlOrderBy ob = null;
                        Miberia.Vt.Sql.Ast.VtDefineEvent _ev = default(Miberia.Vt.Sql.Ast.VtDefineEvent);
                        Miberia.Vt.Sql.Ast.VtDefineEvent ev = null;
                        Miberia.Vt.Sql.Ast.VtPatternClause _pc = default(Miberia.Vt.Sql.Ast.VtPatternClause);
                        Miberia.Vt.Sql.Ast.VtPatternClause pc = null;
                        Miberia.Vt.Sql.Ast.VtMatchRule _mr = default(Miberia.Vt.Sql.Ast.VtMatchRule);
                        Miberia.Vt.Sql.Ast.VtMatchRule mr = null;
                        Zenletia.Parsers.Coco.Token MλR1;
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> MλF;
                        // Selects the pass. It is true on the first attempt, which requires a
                        // partition clause. The loop turns it false at most once, so the body runs
                        // at most twice.
                        bool withPartition = true;
                        // Outer save, taken after the opening parenthesis and before either pass.
                        // The Restore at the retry step and the Rollback after the second pass are
                        // the calls made at this level, apart from the per-rule Save calls inside
                        // the loop.
                        c.c.Save();
                        while (true)
                        {
                            // ok goes false at the first failing sub-rule and stays false. Every
                            // later step in the pass is then skipped, and control drops to the
                            // retry check.
                            bool ok = true;
                            if (withPartition)
                            {
                                c.c.Save();
                                MλF = c.c.CreateFragment();
                                // WindowPartitionClause is only attempted on the first pass.
                                _wpc = this.WindowPartitionClause(in MλF);
                                // Sync and Commit on success, Rollback and ok = false on failure.
                                // The same bracket is repeated for each of the four sub-rules
                                // below.
                                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_wpc) == false)
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    wpc = _wpc;
                                }
                                else
                                {
                                    c.c.Rollback();
                                    ok = false;
                                }
                            }
                            if (ok)
                            {
                                c.c.Save();
                                MλF = c.c.CreateFragment();
                                // On the second pass this is the first sub-rule tried, because the
                                // partition block is skipped when withPartition is false.
                                _ob = this.OrderBy(in MλF);
                                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_ob) == false)
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    ob = _ob;
                                }
                                else
                                {
                                    c.c.Rollback();
                                    ok = false;
                                }
                            }
                            if (ok)
                            {
                                c.c.Save();
                                MλF = c.c.CreateFragment();
                                // DefineEvents must succeed on both passes. It returns null unless
                                // the _DEFINE token comes next.
                                _ev = this.DefineEvents(in MλF);
                                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_ev) == false)
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    ev = _ev;
                                }
                                else
                                {
                                    c.c.Rollback();
                                    ok = false;
                                }
                            }
                            if (ok)
                            {
                                c.c.Save();
                                MλF = c.c.CreateFragment();
                                // PatternClause is tried only after the DEFINE list, so a body
                                // with its _PATTERN part before _DEFINE fails both passes.
                                _pc = this.PatternClause(in MλF);
                                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_pc) == false)
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    pc = _pc;
                                }
                                else
                                {
                                    c.c.Rollback();
                                    ok = false;
                                }
                            }
                            if (ok)
                            {
                                c.c.Save();
                                MλF = c.c.CreateFragment();
                                // MatchRule is the last sub-rule, and the closing _RPAR must come
                                // straight after it.
                                _mr = this.MatchRule(in MλF);
                                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_mr) == false)
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    mr = _mr;
                                }
                                else
                                {
                                    c.c.Rollback();
                                    ok = false;
                                }
                            }
                            // The closing _RPAR is read only if every sub-rule succeeded. &&
                            // short-circuits, so MoveNext is not called after a failure.
                            if (ok && c.c.MoveNext())
                            {
                                bool MλR3;
                                if (c.c.Value == null)
                                {
                                    var token0 = global::Miberia.AnsiSql.Parser.Tokens._RPAR;
                                    MλR3 = false;
                                }
                                else
                                    MλR3 = c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType));
                                // A wrong closing token is reported through MλFailed and, like a
                                // failed sub-rule, leads to the retry check below.
                                if (MλR3 == false)
                                    this.MλFailed(c.c.Value);
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    MλR1 = c.c.Value;
                                    c.c.SyncParent();
                                    // Example: a body whose first item does not match
                                    // WindowPartitionClause fails the first pass at once. If the
                                    // rest matches, it returns here on the second pass with wpc
                                    // null.
                                    return CreateMatchClauseBody(x, wpc, ob, ev, pc, mr, MλR1);
                                }
                            }
                            // Retry only once: the first failure switches to the pass without a
                            // partition clause.
                            if (withPartition)
                            {
                                withPartition = false;
                                c.c.Restore();
                                // wpc must be cleared because the second pass never assigns it;
                                // otherwise a partition clause parsed on the failed first pass
                                // would be returned. ob, ev, pc and mr need no clearing, because
                                // reaching the return requires each to be reassigned on the same
                                // pass.
                                wpc = null;
                                continue;
                            }
                            // Second failure: Rollback at the outer level, then break to the
                            // shared Reset and null return.
                            c.c.Rollback();
                            break;
                        }
                    }
                }
            }
            c.c.Reset(MλR);
            return null;
        }

        /// <summary>
        /// Matches the _DEFINE token followed by one or more DefineBodyClause results separated by
        /// _COMMA. It passes the _DEFINE token and the two lists filled by Seq to
        /// CreateDefineEvent. Returns null if _DEFINE is absent or no clause follows it.
        /// </summary>
        protected virtual Miberia.Vt.Sql.Ast.VtDefineEvent DefineEvents(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int MλR = 0;
            if (s.MλAlloc(out c))
            {
                MλR = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool MλR0;
                    if (c.c.Value == null)
                    {
                        var token = global::Miberia.Vt.Sql.Parser.Tokens._DEFINE;
                        MλR0 = false;
                    }
                    else
                        MλR0 = c.c.Value.MλMatch(global::Miberia.Vt.Sql.Parser.Tokens._DEFINE, this, default(RObjectType));
                    if (MλR0 == false)
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        Zenletia.Parsers.Coco.Token x = c.c.Value;
                        // Filled by Seq through ref: MλR1 receives the parsed clauses and MλR1_B a
                        // token list. Both start null and reach CreateDefineEvent as Seq leaves
                        // them.
                        IList<Miberia.Vt.Sql.Ast.VtDefineBodyClauses> MλR1 = null;
                        IList<Zenletia.Parsers.Coco.Token> MλR1_B = null;
                        c.c.Save();
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> MλF = c.c.CreateFragment();
                        // Seq gets DefineBodyClause as the item rule, _COMMA as separator, false,
                        // and bounds 1 to int.MaxValue, so at least one clause is needed. For
                        // example, DEFINE A AS e1, B AS e2 yields two clauses, while DEFINE with
                        // nothing parsable after it fails. The result is checked with
                        // FailTest.Nullable rather than the AnyTypeButStructMatch test used for
                        // single sub-rules.
                        if (FailTest.Nullable.MatcherOps.MλIsFail(base.Seq<Miberia.Vt.Sql.Ast.VtDefineBodyClauses, Miberia.Vt.Sql.Parser.VtParser>(this, in MλF, (p, s0) => p.DefineBodyClause(in s0), global::Miberia.AnsiSql.Parser.Tokens._COMMA, ref MλR1, ref MλR1_B, false, 1, int.MaxValue)) == false)
                        {
                            c.c.Sync();
                            c.c.Commit();
                            c.c.SyncParent();
                            return CreateDefineEvent(x, MλR1, MλR1_B);
                        }
                        else
                            c.c.Rollback();
                    }
                }
            }
            c.c.Reset(MλR);
            return null;
        }

        /// <summary>
        /// Matches Name, then _AS, then Expression, and builds the node from the name, the _AS
        /// token and the expression with CreateDefineBodyClause. No token is consumed before Name,
        /// so the first possible failure is Name itself.
        /// </summary>
        protected virtual Miberia.Vt.Sql.Ast.VtDefineBodyClauses DefineBodyClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int MλR = 0;
            if (s.MλAlloc(out c))
            {
                MλR = c.c.RootIndex;
                Miberia.AnsiSql.AST.SqlName _nm = default(Miberia.AnsiSql.AST.SqlName);
                Miberia.AnsiSql.AST.SqlName nm = null;
                Zenletia.Parsers.Coco.Token x;
                Miberia.AnsiSql.AST.SqlExpr _ex = default(Miberia.AnsiSql.AST.SqlExpr);
                Miberia.AnsiSql.AST.SqlExpr MλR1;
                c.c.Save();
                Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> MλF = c.c.CreateFragment();
                // Name is tried first, and its result only counts once it passes MλIsFail.
                _nm = this.Name(in MλF);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_nm) == false)
                {
                    c.c.Sync();
                    c.c.Commit();
                    nm = _nm;
                    // _AS must come directly after the name. If it is missing or the input ends,
                    // no Rollback is called here and the method falls through to Reset.
                    if (c.c.MoveNext())
                    {
                        bool MλR0;
                        if (c.c.Value == null)
                        {
                            var token = global::Miberia.AnsiSql.Parser.Tokens._AS;
                            MλR0 = false;
                        }
                        else
                            MλR0 = c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType));
                        if (MλR0 == false)
                            this.MλFailed(c.c.Value);
                        else
                        {
                            this.MλMatched(c.c.Value);
                            // x holds the _AS token, the middle argument to
                            // CreateDefineBodyClause.
                            x = c.c.Value;
                            c.c.Save();
                            MλF = c.c.CreateFragment();
                            // If Expression fails, for example with nothing usable after _AS, the
                            // method rolls back and returns null through Reset, so an already
                            // matched name is never returned on its own.
                            _ex = this.Expression(in MλF);
                            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_ex) == false)
                            {
                                c.c.Sync();
                                c.c.Commit();
                                MλR1 = _ex;
                                c.c.SyncParent();
                                return CreateDefineBodyClause(nm, x, MλR1);
                            }
                            else
                                c.c.Rollback();
                        }
                    }
                }
                else
                    c.c.Rollback();
            }
            c.c.Reset(MλR);
            return null;
        }

        /// <summary>
        /// Matches _PATTERN, Name, _AS and a ParenthesizedRegex in that order. It passes the
        /// _PATTERN token, the name, the _AS token and the regex to CreatePatternClause. A missing
        /// piece at any point yields null, since no part is optional.
        /// </summary>
        protected virtual Miberia.Vt.Sql.Ast.VtPatternClause PatternClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int MλR = 0;
            if (s.MλAlloc(out c))
            {
                MλR = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool MλR0;
                    if (c.c.Value == null)
                    {
                        var token = global::Miberia.Vt.Sql.Parser.Tokens._PATTERN;
                        MλR0 = false;
                    }
                    else
                        MλR0 = c.c.Value.MλMatch(global::Miberia.Vt.Sql.Parser.Tokens._PATTERN, this, default(RObjectType));
                    if (MλR0 == false)
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        // x is the _PATTERN token and MλR1 below will hold the _AS token; both go
                        // to CreatePatternClause around the name.
                        Zenletia.Parsers.Coco.Token x = c.c.Value;
                        Miberia.AnsiSql.AST.SqlName _nm = default(Miberia.AnsiSql.AST.SqlName);
                        Miberia.AnsiSql.AST.SqlName nm = null;
                        Zenletia.Parsers.Coco.Token MλR1;
                        Miberia.Vt.Sql.Ast.VtParenthesizedRegex _pr = default(Miberia.Vt.Sql.Ast.VtParenthesizedRegex);
                        Miberia.Vt.Sql.Ast.VtParenthesizedRegex MλR2;
                        c.c.Save();
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> MλF = c.c.CreateFragment();
                        _nm = this.Name(in MλF);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_nm) == false)
                        {
                            c.c.Sync();
                            c.c.Commit();
                            nm = _nm;
                            // As in DefineBodyClause, _AS is read right after the name with
                            // MoveNext rather than through a sub-rule, so no Save precedes it.
                            if (c.c.MoveNext())
                            {
                                bool MλR0_0;
                                if (c.c.Value == null)
                                {
                                    var token0 = global::Miberia.AnsiSql.Parser.Tokens._AS;
                                    MλR0_0 = false;
                                }
                                else
                                    MλR0_0 = c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType));
                                if (MλR0_0 == false)
                                    this.MλFailed(c.c.Value);
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    MλR1 = c.c.Value;
                                    c.c.Save();
                                    MλF = c.c.CreateFragment();
                                    // The regex must begin with its own opening parenthesis,
                                    // because ParenthesizedRegex fails immediately without _LPAR.
                                    _pr = this.ParenthesizedRegex(in MλF);
                                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_pr) == false)
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        MλR2 = _pr;
                                        c.c.SyncParent();
                                        return CreatePatternClause(x, nm, MλR1, MλR2);
                                    }
                                    // Reached only when ParenthesizedRegex fails: Rollback, then
                                    // control falls to the Reset below.
                                    c.c.Rollback();
                                }
                            }
                        }
                        else
                            c.c.Rollback();
                    }
                }
            }
            c.c.Reset(MλR);
            return null;
        }

        /// <summary>
        /// Matches _LPAR, zero or more RegexExpr items, _RPAR, then an optional RegexOperator. It
        /// passes the _LPAR token, the item list, the _RPAR token and the operator (or null) to
        /// CreateParenthesizedRegex. Returns null when either parenthesis is missing.
        /// </summary>
        protected virtual Miberia.Vt.Sql.Ast.VtParenthesizedRegex ParenthesizedRegex(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int MλR = 0;
            if (s.MλAlloc(out c))
            {
                MλR = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    bool MλR0;
                    if (c.c.Value == null)
                    {
                        var token = global::Miberia.AnsiSql.Parser.Tokens._LPAR;
                        MλR0 = false;
                    }
                    else
                        MλR0 = c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType));
                    if (MλR0 == false)
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        Zenletia.Parsers.Coco.Token x = c.c.Value;
                        // The item list is only ever assigned through AddBinding. When no
                        // RegexExpr matches, as with an empty pair of parentheses, it is still
                        // null when handed to SetLength and CreateParenthesizedRegex.
                        IList<Miberia.AnsiSql.AST.SqlExpr> MλR1 = null;
                        Miberia.AnsiSql.AST.SqlExpr _re = default(Miberia.AnsiSql.AST.SqlExpr);
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> MλF;
                        // MλR1_C tracks the item count after each successful add. It starts at 0
                        // because MλR1 is null here, and it is passed to SetLength after the loop.
                        int MλR1_C = MλR1 == null ? 0 : MλR1.Count;
                        // Loop with no upper bound that stops at the first RegexExpr failure. That
                        // failure is rolled back and only ends the loop; it never fails the rule
                        // itself.
                        while (true)
                        {
                            c.c.Save();
                            MλF = c.c.CreateFragment();
                            _re = this.RegexExpr(in MλF);
                            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_re) == false)
                            {
                                c.c.Sync();
                                c.c.Commit();
                                // AddBinding takes the list by ref, so it may set MλR1, and the
                                // count is read again from the current reference.
                                global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref MλR1, _re);
                                MλR1_C = MλR1 == null ? 0 : MλR1.Count;
                            }
                            else
                            {
                                c.c.Rollback();
                                break;
                            }
                        }
                        global::Zenletia.Matchine.Runtime.MatcherOps.SetLength(MλR1, MλR1_C);
                        // The closing _RPAR must follow the last matched item. For example, with
                        // items a and b, the token after b must be _RPAR or the whole rule fails.
                        if (c.c.MoveNext())
                        {
                            bool MλR0_0;
                            if (c.c.Value == null)
                            {
                                var token0 = global::Miberia.AnsiSql.Parser.Tokens._RPAR;
                                MλR0_0 = false;
                            }
                            else
                                MλR0_0 = c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType));
                            if (MλR0_0 == false)
                                this.MλFailed(c.c.Value);
                            else
                            {
                                this.MλMatched(c.c.Value);
                                // y is the closing _RPAR token, the third argument to
                                // CreateParenthesizedRegex.
                                Zenletia.Parsers.Coco.Token y = c.c.Value;
                                Miberia.Vt.Sql.Ast.VtRegexOperator _ro = default(Miberia.Vt.Sql.Ast.VtRegexOperator);
                                Miberia.Vt.Sql.Ast.VtRegexOperator ro = null;
                                // Two saves come before the optional operator. A match calls Sync
                                // and Commit, a miss calls Rollback then Restore. In both cases
                                // the rule goes on to return, and only ro differs: null means no
                                // operator followed the group.
                                c.c.Save();
                                c.c.Save();
                                MλF = c.c.CreateFragment();
                                _ro = this.RegexOperator(in MλF);
                                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_ro) == false)
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    ro = _ro;
                                }
                                else
                                {
                                    c.c.Rollback();
                                    c.c.Restore();
                                    ro = null;
                                }
                                // A missing operator never turns an already matched group into a
                                // failure.
                                c.c.SyncParent();
                                return CreateParenthesizedRegex(x, MλR1, y, ro);
                            }
                        }
                    }
                }
            }
            c.c.Reset(MλR);
            return null;
        }

        /// <summary>
        /// Tries two alternatives in order. The first is Expression followed by an optional
        /// RegexOperator, built with CreateRegexExpr. The second is a nested ParenthesizedRegex,
        /// returned as is. The second alternative is used only when Expression fails at this
        /// position. Returning SqlExpr lets a nested group sit in the same item list as plain
        /// expressions.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlExpr RegexExpr(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int MλR = 0;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> MλF;
            if (s.MλAlloc(out c))
            {
                MλR = c.c.RootIndex;
                Miberia.AnsiSql.AST.SqlExpr _e = default(Miberia.AnsiSql.AST.SqlExpr);
                Miberia.AnsiSql.AST.SqlExpr e = null;
                Miberia.Vt.Sql.Ast.VtRegexOperator _ro = default(Miberia.Vt.Sql.Ast.VtRegexOperator);
                Miberia.Vt.Sql.Ast.VtRegexOperator ro = null;
                c.c.Save();
                MλF = c.c.CreateFragment();
                _e = this.Expression(in MλF);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_e) == false)
                {
                    c.c.Sync();
                    c.c.Commit();
                    e = _e;
                    // Same optional-operator shape as in ParenthesizedRegex: ro stays null when
                    // RegexOperator fails, and the expression is still returned.
                    c.c.Save();
                    c.c.Save();
                    MλF = c.c.CreateFragment();
                    _ro = this.RegexOperator(in MλF);
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_ro) == false)
                    {
                        c.c.Sync();
                        c.c.Commit();
                        ro = _ro;
                    }
                    else
                    {
                        c.c.Rollback();
                        c.c.Restore();
                        ro = null;
                    }
                    c.c.SyncParent();
                    // Example: an expression followed by an operator token yields
                    // CreateRegexExpr(e, operator). An expression with nothing matching after it
                    // yields CreateRegexExpr(e, null).
                    return CreateRegexExpr(e, ro);
                }
                else
                    c.c.Rollback();
            }
            // Reset to the root index recorded at entry, so both alternatives are tried from the
            // same root index.
            c.c.Reset(MλR);
            // A fresh cursor is allocated from the same fragment s for the second alternative.
            if (s.MλAlloc(out c))
            {
                MλR = c.c.RootIndex;
                Miberia.Vt.Sql.Ast.VtParenthesizedRegex _pr = default(Miberia.Vt.Sql.Ast.VtParenthesizedRegex);
                Miberia.Vt.Sql.Ast.VtParenthesizedRegex MλR0;
                c.c.Save();
                MλF = c.c.CreateFragment();
                // Calls back into ParenthesizedRegex, which calls RegexExpr for its items. Each
                // nested level must start with its own _LPAR.
                _pr = this.ParenthesizedRegex(in MλF);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(_pr) == false)
                {
                    c.c.Sync();
                    c.c.Commit();
                    MλR0 = _pr;
                    c.c.SyncParent();
                    return MλR0;
                }
                else
                    c.c.Rollback();
            }
            c.c.Reset(MλR);
            return null;
        }

        /// <summary>
        /// Reads a single token and tests it against ten operator tokens in a fixed order, stopping
        /// at the first match, then converts the matched token with ToRegexOperator. Returns null
        /// if the input is exhausted or none of the ten match.
        /// </summary>
        protected virtual Miberia.Vt.Sql.Ast.VtRegexOperator RegexOperator(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int MλR = 0;
            if (s.MλAlloc(out c))
            {
                MλR = c.c.RootIndex;
                // MoveNext is called once, and every test below compares this same c.c.Value, so
                // the rule never consumes more than one token.
                if (c.c.MoveNext())
                {
                    Zenletia.Parsers.Coco.Token x;
                    bool matched;
                    // Save comes before the tests. When nothing matches, the Rollback after the
                    // chain is called against it, followed by Reset.
                    c.c.Save();
                    if (c.c.Value == null)
                    {
                        var token = global::Miberia.Vt.Sql.Parser.Tokens._PLUSQUESTION;
                        matched = false;
                    }
                    else
                        matched = c.c.Value.MλMatch(global::Miberia.Vt.Sql.Parser.Tokens._PLUSQUESTION, this, default(RObjectType));
                    // Each candidate tried reports MλMatched or MλFailed. A token that is only
                    // _PLUS therefore produces nine MλFailed calls before its MλMatched.
                    if (matched)
                        this.MλMatched(c.c.Value);
                    else
                        this.MλFailed(c.c.Value);
                    // matched gates each later test, so after the first hit no other candidate is
                    // checked or reported.
                    if (matched == false)
                    {
                        if (c.c.Value == null)
                        {
                            var token0 = global::Miberia.Vt.Sql.Parser.Tokens._TIMESQUESTION;
                            matched = false;
                        }
                        else
                            matched = c.c.Value.MλMatch(global::Miberia.Vt.Sql.Parser.Tokens._TIMESQUESTION, this, default(RObjectType));
                        if (matched)
                            this.MλMatched(c.c.Value);
                        else
                            this.MλFailed(c.c.Value);
                    }
                    if (matched == false)
                    {
                        if (c.c.Value == null)
                        {
                            var token1 = global::Miberia.Vt.Sql.Parser.Tokens._DOUBLEQUESTION;
                            matched = false;
                        }
                        else
                            matched = c.c.Value.MλMatch(global::Miberia.Vt.Sql.Parser.Tokens._DOUBLEQUESTION, this, default(RObjectType));
                        if (matched)
                            this.MλMatched(c.c.Value);
                        else
                            this.MλFailed(c.c.Value);
                    }
                    if (matched == false)
                    {
                        if (c.c.Value == null)
                        {
                            var token2 = global::Miberia.Vt.Sql.Parser.Tokens._DOUBLEPLUS;
                            matched = false;
                        }
                        else
                            matched = c.c.Value.MλMatch(global::Miberia.Vt.Sql.Parser.Tokens._DOUBLEPLUS, this, default(RObjectType));
                        if (matched)
                            this.MλMatched(c.c.Value);
                        else
                            this.MλFailed(c.c.Value);
                    }
                    if (matched == false)
                    {
                        if (c.c.Value == null)
                        {
                            var token3 = global::Miberia.Vt.Sql.Parser.Tokens._TIMESPLUS;
                            matched = false;
                        }
                        else
                            matched = c.c.Value.MλMatch(global::Miberia.Vt.Sql.Parser.Tokens._TIMESPLUS, this, default(RObjectType));
                        if (matched)
                            this.MλMatched(c.c.Value);
                        else
                            this.MλFailed(c.c.Value);
                    }
                    if (matched == false)
                    {
                        if (c.c.Value == null)
                        {
                            var token4 = global::Miberia.Vt.Sql.Parser.Tokens._QUESTIONPLUS;
                            matched = false;
                        }
                        else
                            matched = c.c.Value.MλMatch(global::Miberia.Vt.Sql.Parser.Tokens._QUESTIONPLUS, this, default(RObjectType));
                        if (matched)
                            this.MλMatched(c.c.Value);
                        else
                            this.MλFailed(c.c.Value);
                    }
                    // _PIPE is tested in the same chain, so it comes back as a VtRegexOperator
                    // like the other nine tokens.
                    if (matched == false)
                    {
                        if (c.c.Value == null)
                        {
                            var token5 = global::Miberia.Vt.Sql.Parser.Tokens._PIPE;
                            matched = false;
                        }
                        else
                            matched = c.c.Value.MλMatch(global::Miberia.Vt.Sql.Parser.Tokens._PIPE, this, default(RObjectType));
                        if (matched)
                            this.MλMatched(c.c.Value);
                        else
                            this.MλFailed(c.c.Value);
                    }
                    // _TIMES and _PLUS come from the AnsiSql token set; the other eight come from
                    // the Vt token set.
                    if (matched == false)
                    {
                        if (c.c.Value == null)
                        {
                            var token6 = global::Miberia.AnsiSql.Parser.Tokens._TIMES;
                            matched = false;
                        }
                        else
                            matched = c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._TIMES, this, default(RObjectType));
                        if (matched)
                            this.MλMatched(c.c.Value);
                        else
                            this.MλFailed(c.c.Value);
                    }
                    if (matched == false)
                    {
                        if (c.c.Value == null)
                        {
                            var token7 = global::Miberia.Vt.Sql.Parser.Tokens._QUESTION;
                            matched = false;
                        }
                        else
                            matched = c.c.Value.MλMatch(global::Miberia.Vt.Sql.Parser.Tokens._QUESTION, this, default(RObjectType));
                        if (matched)
                            this.MλMatched(c.c.Value);
                        else
                            this.MλFailed(c.c.Value);
                    }
                    if (matched == false)
                    {
                        if (c.c.Value == null)
                        {
                            var token8 = global::Miberia.AnsiSql.Parser.Tokens._PLUS;
                            matched = false;
                        }
                        else
                            matched = c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._PLUS, this, default(RObjectType));
                        if (matched)
                            this.MλMatched(c.c.Value);
                        else
                            this.MλFailed(c.c.Value);
                    }
                    // x is the matched token itself. ToRegexOperator receives only the token, not
                    // which of the ten tests succeeded.
                    if (matched)
                    {
                        x = c.c.Value;
                        c.c.SyncParent();
                        return ToRegexOperator(x);
                    }
                    c.c.Rollback();
                }
            }
            c.c.Reset(MλR);
            return null;
        }
    }
}
