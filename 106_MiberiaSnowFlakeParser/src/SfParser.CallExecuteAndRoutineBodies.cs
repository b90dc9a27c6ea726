/*
 * Holds the Snowflake parsing rules for NOT NULL, CALL statements, EXECUTE bodies, routine bodies,
 * RETURN values and WHILE bodies, layered over the ANSI SQL parser this class derives from. Each
 * rule takes a token fragment `s`, gets a cursor `c` through MλAlloc and tries its alternatives in
 * order. On success it calls SyncParent and builds an AST node, mostly through a Create...
 * factory. On failure it calls Reset to the recorded root index and returns null, or, for
 * ExecuteBody and ReturnValue, calls the base implementation. Nested rules run on a fragment made
 * by CreateFragment between Save and either Sync plus Commit or Rollback. Routine bodies flow from
 * RoutineBody into its two-argument overload, then RoutineBodyStatement, then
 * RoutineBodyOptionalSemicolon or Semicolon.
 */
#pragma warning disable 109
#pragma warning disable 108
#pragma warning disable 105

using Zenletia.Parsers.Coco;
using Mm = Miberia;

using Miberia;

namespace Miberia.SnowFlake.Parser
{
        using System.Collections.Generic;
        using Integral = System.Int64;
        public partial class SfParser : Mm.AnsiSql.Parser.SqlParser
        {
        
        
            /// <summary>
            /// Matches _NOT immediately followed by _NULL and passes both tokens to CreateNotNull.
            /// It returns null when either token is missing or is a different token, since there is
            /// no second alternative.
            /// </summary>
            protected global::Miberia.SnowFlake.Sql.Ast.SfNotNull NotNull(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
            {
                global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
                {
                    int rootIdx_1=0;
                    global::Zenletia.Parsers.Coco.Token _not___t1 = default;
                    global::Zenletia.Parsers.Coco.Token _null___t2 = default;
                    if (s.MλAlloc(ref c))
                    {
                        // rootIdx_1 keeps the start position so the failure path can Reset to it,
                        // however many tokens the partial match consumed.
                        rootIdx_1 = c.c.RootIndex;
                        // If MoveNext fails at either step, control skips the match and falls to
                        // the Reset, so a fragment that ends after _NOT yields null.
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value is not null && c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._NOT, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
                            {
                                // Each token test reports its outcome through MλFailed or
                                // MλMatched before branching; only a match stores the token.
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                _not___t1 = c.c.Value;
                                if (c.c.MoveNext())
                                {
                                    if (!(c.c.Value is not null && c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._NULL, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
                                    {
                                        MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(c.c.Value);
                                        _null___t2 = c.c.Value;
                                        // Only the path where both tokens matched jumps to
                                        // finishedChoice; every other path drops out of the nested
                                        // ifs to the Reset below.
                                        goto λ0__69__finishedChoice;
                                    }
                                }
                            }
                        }
                    }

                    // The failure path jumps over the success block to reach `return null`.
                    c.c.Reset(rootIdx_1);
                    goto λ1__191__alt2;

λ0__69__finishedChoice: ;
                    c.c.SyncParent();
                    return CreateNotNull(_not___t1, _null___t2);
λ1__191__alt2: ;
                }
                return null;
            }
        
        
            /// <summary>
            /// Parses the part of a CALL statement after the `call` token passed in: a
            /// RoutineInvocation, then an optional INTO followed by a list of expressions. Only a
            /// failed RoutineInvocation makes it return null. A missing or malformed INTO clause is
            /// dropped and the statement is still built. Example: invocation, INTO, a, _COMMA, b
            /// gives targets [a, b] and commas [_COMMA].
            /// </summary>
            protected override global::Miberia.AnsiSql.AST.SqlCall CallStatement(global::Zenletia.Parsers.Coco.Token call, in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
            {
                global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
                {
                    // Bit 0 records that the optional INTO part is settled. It is cleared at 105
                    // before INTO is tried and set when the fallback at 132 runs, so the restore
                    // happens at most once.
                    uint λ2__219__atomState = 0u;
                    int rootIdx_2=0;
                    global::Miberia.AnsiSql.AST.SqlRoutineInvocation routineInvocation = null;
                    global::Miberia.AnsiSql.AST.SqlRoutineInvocation binding_1_λl7 = null;
                    global::Zenletia.Parsers.Coco.Token _into___t3 = default;
                    IList<global::Miberia.AnsiSql.AST.SqlExpr> targets_1 = default;
                    IList<global::Zenletia.Parsers.Coco.Token> commas_1 = default;
                    (IList<global::Zenletia.Parsers.Coco.Token> commas, IList<global::Miberia.AnsiSql.AST.SqlExpr> targets, global::Zenletia.Parsers.Coco.Token into) λ2__226__backtrack_3 = default;
                    if (s.MλAlloc(ref c))
                    {
                        rootIdx_2 = c.c.RootIndex;
                        // Save before the nested rule; if RoutineInvocation fails, Rollback undoes
                        // it and the whole rule gives up.
                        c.c.Save();
                        {
                            var sλ3 = c.c.CreateFragment();
                            // RoutineInvocation gets a fragment starting at the current position,
                            // passed by ref so it can advance it.
                            routineInvocation = RoutineInvocation(ref sλ3);
                        }
                        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(routineInvocation))
                        {
                            c.c.Rollback();
                            goto λ0__94__backtrackChoice;
                        }
                        else
                        {
                            // Sync comes before Commit on every successful nested call in this
                            // file, so the outer position takes in what the sub-rule consumed.
                            c.c.Sync();
                            c.c.Commit();
                            binding_1_λl7 = routineInvocation;
                            c.c.Save();
                            // Nothing follows the invocation, so bit 0 is set and the statement is
                            // built with into, targets and commas still at their defaults.
                            if (!c.c.MoveNext())
                            {
                                λ2__219__atomState |= 1u;
                                goto λ4__238__atomicExpr;
                            }

                            λ2__219__atomState &= 4294967294u;
                            // The snapshot holds the defaults here, because nothing from the INTO
                            // clause has been stored yet.
                            λ2__226__backtrack_3 = (commas_1, targets_1, _into___t3);
{
                                // Any token other than _INTO falls through to the fallback at 132,
                                // which restores the position so that token stays for later rules.
                                if (!(c.c.Value is not null && c.c.Value.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._INTO, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
                                {
                                    MλFailed(c.c.Value);
                                }
                                else
                                {
                                    MλMatched(c.c.Value);
                                    _into___t3 = c.c.Value;
                                    c.c.Save();
                                    {
                                        var sλ6 = c.c.CreateFragment();
                                        // Seq collects Expression results into targets_1 and
                                        // _COMMA tokens into commas_1. The lambda forwards each
                                        // element to Expression on the parser instance p. Unlike
                                        // the other checks in this file, the result is tested with
                                        // the Nullable fail test.
                                        if (!global::Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(Seq<global::Miberia.AnsiSql.AST.SqlExpr, SfParser>(this, ref sλ6, new global::Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<global::Miberia.AnsiSql.AST.SqlExpr, SfParser>((p, s2)=> p.Expression(ref s2)), Mm.AnsiSql.Parser.Tokens._COMMA, ref targets_1, ref commas_1, false, 1, int.MaxValue)))
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            // The full INTO clause parsed, so the statement is
                                            // built with it.
                                            goto λ4__238__atomicExpr;
                                        }
                                    }
                                    // The expression list failed after INTO matched. Rollback
                                    // undoes the Save taken after INTO, and control drops to the
                                    // fallback.
                                    c.c.Rollback();
                                }
                            }
                        }
                    }

                    // Reached when the token after the invocation is not INTO, or the list after
                    // INTO failed. Restore plus the snapshot values set into, targets and commas
                    // back to defaults, so the call is built without an INTO clause instead of
                    // failing.
                    if ((λ2__219__atomState & 1u) == 0u)
                    {
                        c.c.Restore();
                        λ2__219__atomState |= 1u;
                        {
                            commas_1 = λ2__226__backtrack_3.commas;
                            targets_1 = λ2__226__backtrack_3.targets;
                            _into___t3 = λ2__226__backtrack_3.into;
                            goto λ4__238__atomicExpr;
                        }
                    }

                    c.c.Rollback();
λ0__94__backtrackChoice: ;
                    c.c.Reset(rootIdx_2);
                    goto λ5__265__alt2;
λ4__238__atomicExpr: ;
                    c.c.SyncParent();
                    // The factory receives the caller's `call` token together with everything
                    // matched here. into, targets and commas may be null when the INTO clause was
                    // absent.
                    return CreateSnowCallStatement(call, binding_1_λl7, _into___t3, targets_1, commas_1);
λ5__265__alt2: ;
                }
                return null;
            }
        
        
            /// <summary>
            /// Tries the Snowflake SfDoubleDollarExecuteBody form first. If that fails, it resets
            /// and calls base.ExecuteBody with the original fragment `s`, so the Snowflake form
            /// takes precedence and the base forms still parse.
            /// </summary>
            protected override global::Miberia.AnsiSql.AST.SqlExecuteBody ExecuteBody(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
            {
                global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
                {
                    int rootIdx_3=0;
                    global::Miberia.SnowFlake.Sql.Ast.SfExecuteDollarSignBody body = null;
                    global::Miberia.SnowFlake.Sql.Ast.SfExecuteDollarSignBody λ7__272__tmp0 = null;
                    if (s.MλAlloc(ref c))
                    {
                        rootIdx_3 = c.c.RootIndex;
                        // The Save is undone by Rollback if the body fails, or kept by Commit when
                        // it succeeds.
                        c.c.Save();
                        {
                            var sλ9 = c.c.CreateFragment();
                            body = SfDoubleDollarExecuteBody(in sλ9);
                        }
                        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(body))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            λ7__272__tmp0 = body;
                            goto λ8__282__finishedChoice;
                        }
                    }

λ0__116__backtrackChoice: ;
                    // Reset to the start position before the base rule is tried.
                    c.c.Reset(rootIdx_3);
                    goto λ9__309__alt3;

λ8__282__finishedChoice: ;
                    c.c.SyncParent();
                    return λ7__272__tmp0;
λ9__309__alt3: ;
                }
                // Fallback when the Snowflake form did not match, or when MλAlloc failed.
                return base.ExecuteBody(in s);
            }
        
        
            /// <summary>
            /// Matches _DOLLARDOLLAR, one CompoundStat, then a second _DOLLARDOLLAR. It wraps the
            /// compound statement in a one-element ISqlStatement array for
            /// CreateSfExecuteDollarSignBody, which also gets both delimiter tokens.
            /// </summary>
            private global::Miberia.SnowFlake.Sql.Ast.SfExecuteDollarSignBody SfDoubleDollarExecuteBody(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
            {
                global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
                {
                    int rootIdx_4=0;
                    global::Zenletia.Parsers.Coco.Token db = default;
                    global::Miberia.AnsiSql.AST.SqlCompoundStat compoundStat1 = null;
                    global::Miberia.AnsiSql.AST.SqlCompoundStat binding_2_λl7 = null;
                    global::Zenletia.Parsers.Coco.Token db2 = default;
                    if (s.MλAlloc(ref c))
                    {
                        rootIdx_4 = c.c.RootIndex;
                        if (c.c.MoveNext())
                        {
                            // Tokens here is the class's own token set, not
                            // Mm.AnsiSql.Parser.Tokens as in the checks for _NOT, _NULL and _INTO.
                            if (!(c.c.Value is not null && c.c.Value.MλMatch(Tokens._DOLLARDOLLAR, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                db = c.c.Value;
                                c.c.Save();
                                {
                                    var sλ10 = c.c.CreateFragment();
                                    // CompoundStat runs on a fragment taken just after the opening
                                    // delimiter; it is called by ref so it can advance it.
                                    compoundStat1 = CompoundStat(ref sλ10);
                                }
                                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(compoundStat1))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    // This null check keeps a null CompoundStat result out of the
                                    // statement array; such a result ends in Reset and null.
                                    if ((compoundStat1) is not null)
                                    {
                                        binding_2_λl7 = compoundStat1;
                                        // A missing closing delimiter, or the end of input, fails
                                        // the whole rule, even though the compound statement was
                                        // already committed.
                                        if (c.c.MoveNext())
                                        {
                                            if (!(c.c.Value is not null && c.c.Value.MλMatch(Tokens._DOLLARDOLLAR, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
                                            {
                                                MλFailed(c.c.Value);
                                            }
                                            else
                                            {
                                                MλMatched(c.c.Value);
                                                db2 = c.c.Value;
                                                goto λ10__403__finishedChoice;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    c.c.Reset(rootIdx_4);
                    goto λ11__422__alt2;

λ10__403__finishedChoice: ;
                    c.c.SyncParent();
                    // The array holds exactly one statement: the compound statement matched above.
                    return CreateSfExecuteDollarSignBody(db, new global::Miberia.AnsiSql.AST.ISqlStatement[]{binding_2_λl7}, db2);
λ11__422__alt2: ;
                }
                return null;
            }
        
        
            /// <summary>
            /// Requires _AS first, then passes that token to the two-argument RoutineBody overload,
            /// which parses the body itself. The result or null is returned as is, with no call to
            /// the base rule.
            /// </summary>
            protected override global::Miberia.AnsiSql.AST.SqlRoutineBody RoutineBody(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
            {
                global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
                {
                    int rootIdx_5=0;
                    global::Zenletia.Parsers.Coco.Token _as___t4 = default;
                    global::Miberia.AnsiSql.AST.SqlRoutineBody body = null;
                    global::Miberia.AnsiSql.AST.SqlRoutineBody binding_3_λl7 = null;
                    if (s.MλAlloc(ref c))
                    {
                        rootIdx_5 = c.c.RootIndex;
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value is not null && c.c.Value.MλMatch(Mm.AnsiSql.Parser.Tokens._AS, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                _as___t4 = c.c.Value;
                                c.c.Save();
                                {
                                    // τc_1 carries the AS token into the overload, so the built
                                    // body node can hold it.
                                    var τc_1 = _as___t4;
                                    var sλ13 = c.c.CreateFragment();
                                    body = RoutineBody(τc_1, in sλ13);
                                }
                                // A failed overload result is rolled back, and the rule resets to
                                // its start position and returns null.
                                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(body))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    binding_3_λl7 = body;
                                    goto λ12__440__finishedChoice;
                                }
                            }
                        }
                    }

λ0__130__backtrackChoice: ;
                    c.c.Reset(rootIdx_5);
                    goto λ13__447__alt1;

λ12__440__finishedChoice: ;
                    c.c.SyncParent();
                    return binding_3_λl7;
λ13__447__alt1: ;
                }
                return null;
            }
        
        
            /// <summary>
            /// Tries two forms in order. The first is _DOLLARDOLLAR, one RoutineBodyStatement and a
            /// closing delimiter read through EXPECT. The second is a single token matching
            /// _STRINGCON or _ROUTINEBODY, built through CreateRoutineBody. asToken is passed to
            /// both factories.
            /// </summary>
            protected global::Miberia.AnsiSql.AST.SqlRoutineBody RoutineBody(global::Zenletia.Parsers.Coco.Token asToken, in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
            {
                global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
                // Declared outside the first block so both alternatives share the state bits and
                // the root index.
                uint λ14__453__atomState = 0u;
                int rootIdx_6=0;
                {
                    global::Zenletia.Parsers.Coco.Token dollarToken = default;
                    global::Miberia.AnsiSql.AST.ISqlStatement tmp0 = null;
                    IList<global::Miberia.AnsiSql.AST.ISqlStatement> stats = default;
                    global::Zenletia.Parsers.Coco.Token _dolldoll___t5 = default;
                    if (s.MλAlloc(ref c))
                    {
                        rootIdx_6 = c.c.RootIndex;
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value is not null && c.c.Value.MλMatch(Tokens._DOLLARDOLLAR, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                dollarToken = c.c.Value;
                                c.c.Save();
                                {
                                    var sλ15 = c.c.CreateFragment();
                                    // SemicolonFollow is passed as the follow set.
                                    // RoutineBodyStatement uses it only in its last alternative,
                                    // LanguageStatement.
                                    tmp0 = RoutineBodyStatement(in sλ15, Mm.AnsiSql.Parser.SqlParser.SemicolonFollow);
                                }
                                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tmp0))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    // A null statement skips the binding and ends in Reset, so the
                                    // second form is tried.
                                    if ((tmp0) is not null)
                                    {
                                        var λl309__anonymous = tmp0;
                                        // stats starts as default and receives the single
                                        // statement through AddBinding, so on success it holds
                                        // exactly that one statement.
                                        global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref stats, λl309__anonymous);
                                        global::Zenletia.Parsers.Coco.Token τr_1;
                                        // The closing delimiter is read through EXPECT with
                                        // DollarDollarExpect instead of a plain match. Its result
                                        // is checked with MλIsFail, and a failure falls back to
                                        // the second form.
                                        τr_1 = EXPECT(ref c.c, DollarDollarExpect);
                                        if (!global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(τr_1))
                                        {
                                            _dolldoll___t5 = τr_1;
                                            goto λ16__483__finishedChoice;
                                        }
                                    }
                                }
                            }
                        }
                    }

λ0__149__backtrackChoice: ;
                    c.c.Reset(rootIdx_6);
                    goto λ17__485__alt2;

λ16__483__finishedChoice: ;
                    c.c.SyncParent();
                    // Builds the body from the AS token, both delimiters and the one-statement
                    // list.
                    return CreateDoubleDollarBody(asToken, dollarToken, stats, _dolldoll___t5);
λ17__485__alt2: ;
                }
                // Second form: `l` will hold the single token that forms the whole body.
                global::Zenletia.Parsers.Coco.Token l = null;
                if (!s.MλAlloc(ref c))
                {
                    goto λ21__530__alt8;
                }

                rootIdx_6 = c.c.RootIndex;
                // An empty fragment jumps to the reset label and returns null; no Save has been
                // taken at this point.
                if (!c.c.MoveNext())
                {
                    goto λ20__529__reset;
                }

                c.c.Save();
                // Clearing bit 0 lets the _ROUTINEBODY test below run once. That test sets the bit
                // before it matches, so a second arrival at alt3 goes straight to Rollback.
                λ14__453__atomState &= 4294967294u;
                // _STRINGCON is tested first. Both choices test the same current token, with no
                // MoveNext in between.
                if (!(c.c.Value is not null && c.c.Value.MλMatch(Mm.AnsiSql.Parser.Tokens._STRINGCON, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
                {
                    MλFailed(c.c.Value);
                    goto λ18__513__alt3;
                }

                MλMatched(c.c.Value);
// Common landing point for both token choices; `l` takes whichever token matched.
λ19__527__atomicExpr: ;
                l = c.c.Value;
                goto λ22__532__finishedChoice;
λ18__513__alt3: ;
                if ((λ14__453__atomState & 1u) == 0u)
                {
                    λ14__453__atomState |= 1u;
                    // Fallback choice: the current token may match _ROUTINEBODY instead of
                    // _STRINGCON.
                    if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._ROUTINEBODY, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default))
                    {
                        MλMatched(c.c.Value);
                        goto λ19__527__atomicExpr;
                    }

                    else
                    {
                        MλFailed(c.c.Value);
                    }
                }

                // Neither token choice matched: Rollback, Reset to rootIdx_6, then return null.
                c.c.Rollback();
λ20__529__reset: ;
                c.c.Reset(rootIdx_6);
                goto λ23__536__lExpn;
λ21__530__alt8: ;
                c.c.Restore();
                goto λ18__513__alt3;
λ22__532__finishedChoice: ;
                c.c.SyncParent();
                // The body consists of the AS token and the single token `l`.
                return CreateRoutineBody(asToken, l);
λ23__536__lExpn: ;
                return null;
            }
        
        
            /// <summary>
            /// Parses one statement of a routine body by trying three alternatives in order, each
            /// from the start position. First CompoundStat with an optional semicolon, then Query
            /// with an optional semicolon, then LanguageStatement with the caller's follow set
            /// followed by Semicolon. The first success is returned, so compound statements and
            /// queries take precedence over the general statement rule.
            /// </summary>
            private global::Miberia.AnsiSql.AST.ISqlStatement RoutineBodyStatement(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s, global::Zenletia.Common.Tools.Parser.FollowSet follow)
            {
                global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
                // rootIdx_7 is shared by all three alternatives; each one sets it again from
                // RootIndex after its own MλAlloc.
                int rootIdx_7=0;
                {
                    global::Miberia.AnsiSql.AST.SqlCompoundStat compound = null;
                    global::Miberia.AnsiSql.AST.SqlCompoundStat binding_4_λl7 = null;
                    global::Miberia.SnowFlake.Sql.Ast.SfStat tmp0 = null;
                    global::Miberia.SnowFlake.Sql.Ast.SfStat λ24__549__tmp1 = null;
                    if (s.MλAlloc(ref c))
                    {
                        rootIdx_7 = c.c.RootIndex;
                        c.c.Save();
                        {
                            var sλ26 = c.c.CreateFragment();
                            compound = CompoundStat(ref sλ26);
                        }
                        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(compound))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            binding_4_λl7 = compound;
                            c.c.Save();
                            {
                                var sλ28 = c.c.CreateFragment();
                                // The compound statement is passed as `stat`, so the wrapper node
                                // returned by RoutineBodyOptionalSemicolon contains it.
                                tmp0 = RoutineBodyOptionalSemicolon(in sλ28, binding_4_λl7);
                            }
                            if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tmp0))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                λ24__549__tmp1 = tmp0;
                                goto λ25__560__finishedChoice;
                            }
                        }
                    }

                    // The first alternative failed: Reset to the start before Query is tried.
                    c.c.Reset(rootIdx_7);
                    goto λ26__575__alt2;

λ25__560__finishedChoice: ;
                    c.c.SyncParent();
                    return λ24__549__tmp1;
λ26__575__alt2: ;
                }
                global::Miberia.AnsiSql.AST.ISqlQuery query = null;
                global::Miberia.AnsiSql.AST.ISqlQuery binding_5_λl7 = null;
                global::Miberia.SnowFlake.Sql.Ast.SfStat tmp3 = null;
                global::Miberia.SnowFlake.Sql.Ast.SfStat λ27__588__tmp4 = null;
                // MλAlloc is called again on the same `s`, so the Query attempt begins from the
                // fragment's start.
                if (s.MλAlloc(ref c))
                {
                    rootIdx_7 = c.c.RootIndex;
                    c.c.Save();
                    {
                        var sλ29 = c.c.CreateFragment();
                        query = Query(ref sλ29);
                    }
                    if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(query))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        binding_5_λl7 = query;
                        c.c.Save();
                        {
                            var sλ31 = c.c.CreateFragment();
                            // Same wrapping as the compound case. The query becomes the `stat` of
                            // the wrapper node, with or without a trailing semicolon.
                            tmp3 = RoutineBodyOptionalSemicolon(in sλ31, binding_5_λl7);
                        }
                        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tmp3))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            λ27__588__tmp4 = tmp3;
                            goto λ28__599__finishedChoice;
                        }
                    }
                }

λ0__164__backtrackChoice: ;
                c.c.Reset(rootIdx_7);
                goto λ29__611__alt3;

λ28__599__finishedChoice: ;
                c.c.SyncParent();
                return λ27__588__tmp4;
λ29__611__alt3: ;
                global::Miberia.AnsiSql.AST.ISqlStatement anything_2 = null;
                global::Miberia.AnsiSql.AST.ISqlStatement binding_6_λl8 = null;
                global::Miberia.SnowFlake.Sql.Ast.SfStat tmp6 = null;
                if (s.MλAlloc(ref c))
                {
                    rootIdx_7 = c.c.RootIndex;
                    c.c.Save();
                    {
                        var sλ32 = c.c.CreateFragment();
                        // The follow set from the caller, SemicolonFollow when called from
                        // RoutineBody, is passed only to this last alternative.
                        anything_2 = LanguageStatement(ref sλ32, follow);
                    }
                    if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(anything_2))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        binding_6_λl8 = anything_2;
                        c.c.Save();
                        {
                            var sλ34 = c.c.CreateFragment();
                            // This alternative uses Semicolon rather than
                            // RoutineBodyOptionalSemicolon, and its result tmp6 is returned
                            // directly.
                            tmp6 = Semicolon(in sλ34, binding_6_λl8);
                        }
                        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tmp6))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            goto λ30__632__finishedChoice;
                        }
                    }
                }

λ0__171__backtrackChoice: ;
                c.c.Reset(rootIdx_7);
                goto λ31__649__alt4;

λ30__632__finishedChoice: ;
                c.c.SyncParent();
                return tmp6;
λ31__649__alt4: ;
                // None of the three alternatives matched.
                return null;
            }
        
        
            /// <summary>
            /// Wraps `stat` in a node made by CreateLanguageStatement, with an optional trailing
            /// _SCOLON. Every path that gets past MλAlloc builds a node, with semicolon null when
            /// no _SCOLON follows. Example: if the next token is not _SCOLON, Restore moves back so
            /// the caller sees that token again.
            /// </summary>
            private global::Miberia.SnowFlake.Sql.Ast.SfStat RoutineBodyOptionalSemicolon(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s, global::Miberia.AnsiSql.AST.ISqlStatement stat)
            {
                global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
                {
                    // Bit 0 marks that the optional semicolon is settled; it stops the restore at
                    // 622 from running twice.
                    uint λ32__683__atomState = 0u;
                    int rootIdx_8=0;
                    global::Zenletia.Parsers.Coco.Token λ34__691__backtrack_7 = default;
                    global::Zenletia.Parsers.Coco.Token semicolon = default;
                    if (s.MλAlloc(ref c))
                    {
                        rootIdx_8 = c.c.RootIndex;
                        c.c.Save();
                        if (!c.c.MoveNext())
                        {
                            // End of input: no semicolon, so the node is built at once with
                            // semicolon still null.
                            λ32__683__atomState |= 1u;
                            goto λ33__692__atomicExpr;
                        }

                        λ32__683__atomState &= 4294967294u;
                        // Snapshot of `semicolon` before the match; it is null here, so a restore
                        // leaves the node without a semicolon.
                        λ34__691__backtrack_7 = semicolon;
                        if (!(c.c.Value is not null && c.c.Value.MλMatch(Mm.AnsiSql.Parser.Tokens._SCOLON, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            semicolon = c.c.Value;
                            goto λ33__692__atomicExpr;
                        }
                    }

                    // The next token was not _SCOLON: Restore back to the Save and put the
                    // snapshot back, then fall through to build the node.
                    if ((λ32__683__atomState & 1u) == 0u)
                    {
                        c.c.Restore();
                        λ32__683__atomState |= 1u;
                        {
                            semicolon = λ34__691__backtrack_7;
                        }
                    }
                    else
                    {
                        c.c.Rollback();
                        c.c.Reset(rootIdx_8);
                        goto λ34__708__lExpn;
                    }

λ33__692__atomicExpr: ;
                    c.c.SyncParent();
                    return CreateLanguageStatement(stat, semicolon);
λ34__708__lExpn: ;
                }
                return null;
            }
        
        
            /// <summary>
            /// Handles a return value that starts with _TABLE followed by an argument list. It
            /// returns CreateFunctionExpr with a name made from the _TABLE token itself and those
            /// arguments. Any other input resets and calls base.ReturnValue.
            /// </summary>
            protected override global::Miberia.AnsiSql.AST.ISqlReturnValue ReturnValue(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
            {
                global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
                {
                    int rootIdx_9=0;
                    IList<global::Zenletia.Parsers.Coco.Token> name = null;
                    global::Miberia.AnsiSql.AST.SqlExpr tableName = null;
                    global::Miberia.AnsiSql.AST.SqlExpr binding_7_λl7 = null;
                    global::Miberia.AnsiSql.AST.SqlArgumentList routineArgs = null;
                    global::Miberia.AnsiSql.AST.SqlArgumentList binding_8_λl8 = null;
                    if (s.MλAlloc(ref c))
                    {
                        rootIdx_9 = c.c.RootIndex;
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value is not null && c.c.Value.MλMatch(Mm.AnsiSql.Parser.Tokens._TABLE, (global::Zenletia.Common.Tools.Parser.BaseParser)this, default)))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                // `name` starts as null and receives only the _TABLE token, so the
                                // qualified name has exactly one part.
                                global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref name, c.c.Value);
                                // The name expression comes from a factory call, not from parsing,
                                // so this step consumes no tokens; only the factory result is
                                // tested for failure.
                                tableName = CreateQualifiedNameExpr(name, null);
                                if (!global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tableName))
                                {
                                    binding_7_λl7 = tableName;
                                    c.c.Save();
                                    {
                                        var sλ36 = c.c.CreateFragment();
                                        // ArgumentList must match right after _TABLE; if it fails,
                                        // the rule rolls back and the base rule gets the input.
                                        routineArgs = ArgumentList(ref sλ36);
                                    }
                                    if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(routineArgs))
                                    {
                                        c.c.Rollback();
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        binding_8_λl8 = routineArgs;
                                        goto λ35__733__finishedChoice;
                                    }
                                }
                            }
                        }
                    }

                    // Reset to the start, so the base rule parses the fragment from the beginning.
                    c.c.Reset(rootIdx_9);
                    goto λ36__745__alt1;

λ35__733__finishedChoice: ;
                    c.c.SyncParent();
                    // The _TABLE name expression and the argument list become the function
                    // expression.
                    return CreateFunctionExpr(binding_7_λl7, binding_8_λl8);
λ36__745__alt1: ;
                }
                return base.ReturnValue(in s);
            }
        
        
            /// <summary>
            /// Tries three loop-body forms in order, each from the start of `s`: WhileDoBody, then
            /// LoopBody, then base.WhileBeginEndBody. The first success is returned, or null if
            /// none match. The order decides which form wins when more than one could match.
            /// </summary>
            protected override global::Miberia.AnsiSql.AST.SqlBaseLoopBody WhileBody(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
            {
                global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
                // rootIdx_10 is declared outside the first block so all three alternatives can set
                // it and Reset to it.
                int rootIdx_10=0;
                {
                    global::Miberia.AnsiSql.AST.SqlWhileDoBody whileDoBody = null;
                    global::Miberia.AnsiSql.AST.SqlWhileDoBody λ37__750__tmp0 = null;
                    if (s.MλAlloc(ref c))
                    {
                        rootIdx_10 = c.c.RootIndex;
                        c.c.Save();
                        {
                            var sλ38 = c.c.CreateFragment();
                            whileDoBody = WhileDoBody(ref sλ38);
                        }
                        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(whileDoBody))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            λ37__750__tmp0 = whileDoBody;
                            goto λ37__760__finishedChoice;
                        }
                    }

λ0__203__backtrackChoice: ;
                    // The WhileDoBody form failed: Reset before LoopBody is tried.
                    c.c.Reset(rootIdx_10);
                    goto λ38__787__alt3;

λ37__760__finishedChoice: ;
                    c.c.SyncParent();
                    return λ37__750__tmp0;
λ38__787__alt3: ;
                }
                global::Miberia.AnsiSql.AST.SqlLoopBody forBody = null;
                global::Miberia.AnsiSql.AST.SqlLoopBody λ39__796__tmp3 = null;
                // A fresh MλAlloc on `s` for the second alternative.
                if (s.MλAlloc(ref c))
                {
                    rootIdx_10 = c.c.RootIndex;
                    c.c.Save();
                    {
                        var sλ40 = c.c.CreateFragment();
                        forBody = LoopBody(ref sλ40);
                    }
                    if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(forBody))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        λ39__796__tmp3 = forBody;
                        goto λ39__806__finishedChoice;
                    }
                }

λ0__210__backtrackChoice: ;
                // The LoopBody form failed as well: Reset before the last form.
                c.c.Reset(rootIdx_10);
                goto λ40__831__alt5;

λ39__806__finishedChoice: ;
                c.c.SyncParent();
                return λ39__796__tmp3;
λ40__831__alt5: ;
                global::Miberia.AnsiSql.AST.SqlWhileBeginEndBody whileBeginEndBody = null;
                global::Miberia.AnsiSql.AST.SqlWhileBeginEndBody binding_9_λl9 = null;
                if (s.MλAlloc(ref c))
                {
                    rootIdx_10 = c.c.RootIndex;
                    c.c.Save();
                    {
                        var sλ41 = c.c.CreateFragment();
                        // Calls base.WhileBeginEndBody explicitly, so any override of
                        // WhileBeginEndBody in SfParser is bypassed here.
                        whileBeginEndBody = base.WhileBeginEndBody(ref sλ41);
                    }
                    if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(whileBeginEndBody))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        binding_9_λl9 = whileBeginEndBody;
                        goto λ41__845__finishedChoice;
                    }
                }

λ0__215__backtrackChoice: ;
                c.c.Reset(rootIdx_10);
                goto λ42__847__alt6;

λ41__845__finishedChoice: ;
                c.c.SyncParent();
                return binding_9_λl9;
λ42__847__alt6: ;
                // None of the three forms matched.
                return null;
            }
        }
        #pragma warning disable 105
}
#pragma warning restore 105
