/*
 * Recursive-descent matchers for MultiLoad and TPump script rules, walking a token cursor and
 * building AST nodes through Create… factories. Each method allocates a cursor over its input,
 * tests tokens with MλMatch and reports each test to MλMatched or MλFailed; a completed match
 * calls SyncParent before the factory, and most failures Reset to the root index taken at entry
 * and return null. Optional and alternative elements are tried after a Save and undone with
 * Restore or Rollback, with bits in MLLF recording which alternatives are spent so a loop does not
 * try them twice. Sub-rules run on a child fragment from CreateFragment and are kept with Sync and
 * Commit when they succeed. TPumpUnit repeats TPumpStatementSColon, and SetVariableConcatenation
 * repeats MLoadVariableConcatenation, in the same save-try-rollback pattern.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.T12Data.Script.Ast;
using System.Collections.Generic;
using FailOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.T12Data.Script.Parser
{
    /// <summary>
    /// Parser methods for MultiLoad and TPump script constructs.
    /// </summary>
    public partial class TdsParser
    {
        #region mload


        /// <summary>
        /// Constructs a AST node for <c>AcceptEnvironment: (ENV | ENVIRONMENT) (VAR | VARIABLE) IDENT</c>.
        /// </summary>
        protected TdsMLAcceptEnvironment MLAcceptEnvironment(in Fragment<Token> s)
        {
            var a = default(CursorForFragment<Token>);
            // Bit 2 marks the ENVIRONMENT spelling as tried and bit 1 the VARIABLE spelling; once
            // a bit is set the loop falls through to Rollback instead of testing that spelling
            // again.
            uint MLLF = 0;
            // Root index of the cursor at entry; the failing exit resets to it so the caller sees
            // no tokens consumed.
            int MLC = 0;
            Token ENV = null;
            Token VAR = null;
            Token IDENT = null;
            bool envMatched = false;
            bool varMatched = false;
            // a failed allocation continues at the VARIABLE alternative
            bool resume = !s.MλAlloc(ref a);
            if (!resume)
            {
                MLC = a.c.RootIndex;
                if (!a.c.MoveNext())
                {
                    a.c.Reset(MLC);
                    return null;
                }
                // Saves the position of the first token so that a failed ENV path can Restore
                // before ENVIRONMENT is tested.
                a.c.Save();
                MLLF &= ~2u;
                envMatched = a.c.Value != null && a.c.Value.MλMatch(Tokens._ENV, this, default(RObjectType));
                if (envMatched) MλMatched(a.c.Value);
                else MλFailed(a.c.Value);
            }
            // Outer loop runs the rest of the rule once per spelling of the first keyword: ENV on
            // the first pass, ENVIRONMENT after a continue.
            while (true)
            {
                if (envMatched || resume)
                {
                    bool moved = true;
                    if (!resume)
                    {
                        ENV = a.c.Value;
                        moved = a.c.MoveNext();
                        if (moved)
                        {
                            // Saves the position of the second token so a failed VAR path can
                            // Restore and test the same position as VARIABLE.
                            a.c.Save();
                            MLLF &= ~1u;
                            varMatched = a.c.Value != null && a.c.Value.MλMatch(Tokens._VAR, this, default(RObjectType));
                            if (varMatched) MλMatched(a.c.Value);
                            else MλFailed(a.c.Value);
                        }
                    }
                    if (moved)
                    {
                        // Inner loop does the same for the second keyword. Example for ENV
                        // VARIABLE x: VAR fails on the second token, bit 1 is still clear,
                        // VARIABLE matches and continue reenters with varMatched true, so VAR
                        // takes the VARIABLE token and x becomes IDENT.
                        while (true)
                        {
                            if (varMatched || resume)
                            {
                                if (!resume)
                                {
                                    VAR = a.c.Value;
                                    if (a.c.MoveNext())
                                    {
                                        if (a.c.Value != null && a.c.Value.MλMatch(Tokens._IDENT, this, default(RObjectType)))
                                        {
                                            MλMatched(a.c.Value);
                                            IDENT = a.c.Value;
                                            a.c.SyncParent();
                                            // ENV and VAR hold whichever spelling actually
                                            // matched.
                                            return CreateMLAcceptEnvironment(ENV, VAR, IDENT);
                                        }
                                        MλFailed(a.c.Value);
                                    }
                                }
                                // Clears resume so later passes take the VAR path only after a
                                // real match.
                                resume = false;
                                a.c.Restore();
                            }
                            if ((MLLF & 1u) == 0)
                            {
                                MLLF |= 1u;
                                varMatched = a.c.Value != null && a.c.Value.MλMatch(Tokens._VARIABLE, this, default(RObjectType));
                                if (varMatched)
                                {
                                    MλMatched(a.c.Value);
                                    continue;
                                }
                                MλFailed(a.c.Value);
                            }
                            // Both spellings of the second keyword are exhausted at this point.
                            a.c.Rollback();
                            break;
                        }
                    }
                    a.c.Restore();
                }
                if ((MLLF & 2u) == 0)
                {
                    MLLF |= 2u;
                    envMatched = a.c.Value != null && a.c.Value.MλMatch(Tokens._ENVIRONMENT, this, default(RObjectType));
                    if (envMatched)
                    {
                        MλMatched(a.c.Value);
                        continue;
                    }
                    MλFailed(a.c.Value);
                }
                a.c.Rollback();
                break;
            }
            // Reached only after both spellings of the first keyword have failed.
            a.c.Reset(MLC);
            return null;
        }




        /// <summary>
        /// Constructs a AST node for <c>MLAxsmod: AXSMOD IDENT LiteralExpr?</c>.
        /// </summary>
        protected TdsMLAxsmod MLAxsmod(in Fragment<Token> s)
        {
            var a = default(CursorForFragment<Token>);
            int MLC = 0;
            Token AXSMOD = null;
            Token IDENT = null;
            TdsLiteralExpr literal = null;
            TdsLiteralExpr value = null;
            // value2 keeps the binding from before the optional LiteralExpr, so a failed attempt
            // can put value back.
            TdsLiteralExpr value2 = value;
            if (s.MλAlloc(ref a))
            {
                MLC = a.c.RootIndex;
                if (!a.c.MoveNext())
                {
                    a.c.Reset(MLC);
                    return null;
                }
                // AXSMOD and IDENT are required; a mismatch on either resets to MLC and returns
                // null.
                if (a.c.Value != null && a.c.Value.MλMatch(Tokens._AXSMOD, this, default(RObjectType))) MλMatched(a.c.Value);
                else
                {
                    MλFailed(a.c.Value);
                    a.c.Reset(MLC);
                    return null;
                }
                AXSMOD = a.c.Value;
                if (!a.c.MoveNext())
                {
                    a.c.Reset(MLC);
                    return null;
                }
                if (a.c.Value != null && a.c.Value.MλMatch(Tokens._IDENT, this, default(RObjectType))) MλMatched(a.c.Value);
                else
                {
                    MλFailed(a.c.Value);
                    a.c.Reset(MLC);
                    return null;
                }
                IDENT = a.c.Value;
                a.c.Save();
                value2 = value;
                a.c.Save();
                // The literal is parsed by LiteralExpr on a child fragment, and its result is
                // tested with FailOps.MλIsFail rather than against null.
                var cf = a.c.CreateFragment();
                literal = LiteralExpr(cf);
                if (!FailOps.MλIsFail(literal))
                {
                    // Sync and Commit keep the tokens the literal consumed before the node is
                    // built.
                    a.c.Sync();
                    a.c.Commit();
                    value = literal;
                    a.c.SyncParent();
                    return CreateMLAxsmod(AXSMOD, IDENT, value);
                }
                // The literal is optional, so its failure falls through to build the node without
                // it instead of returning null.
                a.c.Rollback();
            }
            // This tail is also reached when allocation fails, in which case AXSMOD and IDENT are
            // still null when the node is built.
            a.c.Restore();
            value = value2;
            a.c.SyncParent();
            return CreateMLAxsmod(AXSMOD, IDENT, value);
        }




        /// <summary>
        /// Constructs a AST node for <c>SetVariableConcatenation: IDENT MLoadVariableConcatenation+</c>.
        /// </summary>
        protected TdsMLSetVariableConcatenation SetVariableConcatenation(in Fragment<Token> s)
        {
            var a = default(CursorForFragment<Token>);
            // Bit 1 is set after the first successful MLoadVariableConcatenation and enforces the
            // one-or-more rule.
            uint MLLF = 0;
            int MLC = 0;
            Token Ident = null;
            TdsMLVariableConcatenation value = null;
            IList<TdsMLVariableConcatenation> vcs = null;
            // Count of collected pieces after the last success; SetLength trims vcs back to it
            // before the node is built.
            int MLCont_ = 0;
            if (s.MλAlloc(ref a))
            {
                MLC = a.c.RootIndex;
                if (a.c.MoveNext())
                {
                    if (a.c.Value != null && a.c.Value.MλMatch(Tokens._IDENT, this, default(RObjectType)))
                    {
                        MλMatched(a.c.Value);
                        Ident = a.c.Value;
                        MLLF &= ~1u;
                        MLCont_ = vcs == null ? 0 : vcs.Count;
                        // Each pass saves the cursor and parses one piece on a child fragment; on
                        // failure it rolls back to that save, so the failing attempt consumes
                        // nothing and ends the loop.
                        while (true)
                        {
                            a.c.Save();
                            var cf = a.c.CreateFragment();
                            value = MLoadVariableConcatenation(cf);
                            if (FailOps.MλIsFail(value))
                            {
                                a.c.Rollback();
                                break;
                            }
                            a.c.Sync();
                            a.c.Commit();
                            // AddBinding takes vcs by ref, so the list can start out null and be
                            // created on the first piece.
                            MatcherOps.AddBinding(ref vcs, value);
                            MLLF |= 1u;
                            MLCont_ = vcs == null ? 0 : vcs.Count;
                        }
                        // With zero pieces bit 1 stays clear and execution reaches the Reset and
                        // null return; for x .y .z two pieces are collected.
                        if ((MLLF & 1u) != 0)
                        {
                            MatcherOps.SetLength(vcs, MLCont_);
                            a.c.SyncParent();
                            return CreateSetVariableConcatenation(Ident, vcs);
                        }
                    }
                    else MλFailed(a.c.Value);
                }
            }
            a.c.Reset(MLC);
            return null;
        }



        /// <summary>
        /// Constructs a AST node for <c>VariableConcatenation: POINT POINT? IDENT</c>.
        /// </summary>
        protected TdsMLVariableConcatenation MLoadVariableConcatenation(in Fragment<Token> s)
        {
            var a = default(CursorForFragment<Token>);
            // Bit 1 marks the optional second POINT as settled: either no token followed the first
            // POINT or the path without it is already being tried.
            uint MLLF = 0;
            int MLC = 0;
            Token POINT1 = null;
            Token POINT22 = null;
            Token IDENT = null;
            // point2 snapshots POINT22 before the optional POINT so the retry without it can clear
            // POINT22 again.
            Token point2 = POINT22;
            bool retry = !s.MλAlloc(ref a);
            if (!retry)
            {
                MLC = a.c.RootIndex;
                if (!a.c.MoveNext())
                {
                    a.c.Reset(MLC);
                    return null;
                }
                if (a.c.Value != null && a.c.Value.MλMatch(Tokens._POINT, this, default(RObjectType))) MλMatched(a.c.Value);
                else
                {
                    MλFailed(a.c.Value);
                    a.c.Reset(MLC);
                    return null;
                }
                POINT1 = a.c.Value;
                // Saves the position after the first POINT; the retry without a second POINT
                // restores here so that token is then tested as IDENT.
                a.c.Save();
                if (!a.c.MoveNext())
                {
                    // With no token after the first POINT the optional POINT is settled at once,
                    // and the IDENT attempt below finds no token either, so the rule fails.
                    MLLF |= 1u;
                }
                else
                {
                    MLLF &= ~1u;
                    point2 = POINT22;
                    if (a.c.Value != null && a.c.Value.MλMatch(Tokens._POINT, this, default(RObjectType)))
                    {
                        MλMatched(a.c.Value);
                        POINT22 = a.c.Value;
                    }
                    else
                    {
                        MλFailed(a.c.Value);
                        // retry skips the IDENT attempt on this pass and goes straight to the path
                        // without a second POINT.
                        retry = true;
                    }
                }
            }
            // Example: for . x the second token fails as POINT, the loop restores to after the
            // first POINT and x matches as IDENT; for . . y POINT22 takes the second point and y
            // is IDENT, and if the third token is not IDENT the second token is retried as IDENT.
            while (true)
            {
                if (!retry && a.c.MoveNext())
                {
                    if (a.c.Value != null && a.c.Value.MλMatch(Tokens._IDENT, this, default(RObjectType)))
                    {
                        MλMatched(a.c.Value);
                        IDENT = a.c.Value;
                        a.c.SyncParent();
                        return CreateVariableConcatenation(POINT1, POINT22, IDENT);
                    }
                    MλFailed(a.c.Value);
                }
                retry = false;
                if ((MLLF & 1u) == 0)
                {
                    a.c.Restore();
                    MLLF |= 1u;
                    POINT22 = point2;
                    continue;
                }
                a.c.Rollback();
                break;
            }
            a.c.Reset(MLC);
            return null;
        }
        #endregion

        #region tpump


        /// <summary>
        /// Parses a whole TPump script as one or more statements from TPumpStatementSColon and
        /// succeeds only when no token is left after the last one.
        /// </summary>
        private TdsUnit TPumpUnit(IEnumerable<Token> s)
        {
            var a = default(CursorForEnum<Token>);
            uint MLLF = 0;
            int MLC = 0;
            ITdsScriptStatement stat = null;
            IList<SnowFlake.Common.Script.Ast.IScriptStat> Stats = null;
            int MLCont_ = 0;
            // Unlike the fragment-based methods, the cursor here is allocated over the plain token
            // sequence through AllocOps.
            if (AllocOps.MλAlloc(s, ref a))
            {
                MLC = a.c.RootIndex;
                MLLF &= ~1u;
                MLCont_ = Stats == null ? 0 : Stats.Count;
                while (true)
                {
                    a.c.Save();
                    var cf = a.c.CreateFragment();
                    stat = TPumpStatementSColon(cf);
                    if (FailOps.MλIsFail(stat))
                    {
                        a.c.Rollback();
                        break;
                    }
                    a.c.Sync();
                    a.c.Commit();
                    SnowFlake.Common.Script.Ast.IScriptStat v = stat;
                    // A null statement ends the loop like a failure, but the tokens it consumed
                    // stay committed.
                    if (v == null) break;
                    MatcherOps.AddBinding(ref Stats, v);
                    MLLF |= 1u;
                    MLCont_ = Stats == null ? 0 : Stats.Count;
                }
                // At least one statement is required; otherwise the unit resets and returns null.
                if ((MLLF & 1u) != 0)
                {
                    MatcherOps.SetLength(Stats, MLCont_);
                    // MoveNext must fail here, meaning the statements covered every token; any
                    // leftover token makes the unit return null.
                    if (!a.c.MoveNext())
                    {
                        a.c.SyncParent();
                        return CreateTPumpUnit(Stats);
                    }
                }
            }
            a.c.Reset(MLC);
            return null;
        }




        /// <summary>
        /// Constructs a AST node for <c>TPump_StatementSColon: POINT? TPump_Statement SEMICOLON? | SEMICOLON</c>.
        /// </summary>
        protected ITdsScriptStatement TPumpStatementSColon(in Fragment<Token> s)
        {
            var a = default(CursorForFragment<Token>);
            // Bit 2 marks the optional leading POINT as settled and bit 1 the optional trailing
            // SEMICOLON.
            uint MLLF = 0;
            int MLC = 0;
            Token LINE = null;
            SnowFlake.Common.Script.Ast.IScriptTopLevelElement stat2 = null;
            SnowFlake.Common.Script.Ast.IScriptTopLevelElement stat = null;
            Token SCOLON = null;
            Token SCOLON2 = SCOLON;
            // point2 and SCOLON2 hold the bindings from before each optional token so a failed
            // attempt can put the old value back.
            Token point2 = LINE;
            // When allocation fails, a node is built at once from the statement and semicolon,
            // both still null.
            if (!s.MλAlloc(ref a))
            {
                a.c.Restore();
                SCOLON = SCOLON2;
                a.c.SyncParent();
                return CreateStatementSColon(stat, SCOLON);
            }
            MLC = a.c.RootIndex;
            // Saves the position before the optional POINT; if the statement fails after a POINT,
            // Restore returns here to try it without one.
            a.c.Save();
            bool pointFailed = false;
            if (!a.c.MoveNext())
            {
                MLLF |= 2u;
            }
            else
            {
                MLLF &= ~2u;
                point2 = LINE;
                if (a.c.Value != null && a.c.Value.MλMatch(Tokens._POINT, this, default(RObjectType)))
                {
                    MλMatched(a.c.Value);
                    LINE = a.c.Value;
                }
                else
                {
                    MλFailed(a.c.Value);
                    pointFailed = true;
                }
            }
            while (true)
            {
                if (!pointFailed)
                {
                    a.c.Save();
                    var cf = a.c.CreateFragment();
                    // The leading POINT token, or null on the retry without it, is handed to
                    // TPumpStatement along with the child fragment.
                    stat2 = TPumpStatement(cf, LINE);
                    if (!FailOps.MλIsFail(stat2))
                    {
                        a.c.Sync();
                        a.c.Commit();
                        stat = stat2;
                        a.c.Save();
                        // A missing token after the statement simply leaves the SEMICOLON out.
                        if (!a.c.MoveNext())
                        {
                            MLLF |= 1u;
                        }
                        else
                        {
                            MLLF &= ~1u;
                            SCOLON2 = SCOLON;
                            if (a.c.Value != null && a.c.Value.MλMatch(Tokens._SEMICOLON, this, default(RObjectType)))
                            {
                                MλMatched(a.c.Value);
                                SCOLON = a.c.Value;
                            }
                            else
                            {
                                MλFailed(a.c.Value);
                                // A token that is not SEMICOLON is put back by Restore so it can
                                // start the next statement, and SCOLON returns to its earlier
                                // value.
                                a.c.Restore();
                                MLLF |= 1u;
                                SCOLON = SCOLON2;
                            }
                        }
                        a.c.SyncParent();
                        return CreateStatementSColon(stat, SCOLON);
                    }
                    a.c.Rollback();
                }
                // Reached when the POINT test or the statement failed; on the first such pass the
                // statement is retried from the saved position with LINE cleared.
                pointFailed = false;
                if ((MLLF & 2u) == 0)
                {
                    a.c.Restore();
                    MLLF |= 2u;
                    LINE = point2;
                    continue;
                }
                a.c.Rollback();
                // Both POINT variants of the first alternative failed, so the cursor is reset to
                // MLC before the second alternative starts over.
                a.c.Reset(MLC);
                break;
            }
            // Second alternative: a lone SEMICOLON becomes an empty statement with no leading
            // token.
            Token SEMICOLON = null;
            if (s.MλAlloc(ref a))
            {
                MLC = a.c.RootIndex;
                if (a.c.MoveNext())
                {
                    if (a.c.Value != null && a.c.Value.MλMatch(Tokens._SEMICOLON, this, default(RObjectType)))
                    {
                        MλMatched(a.c.Value);
                        SEMICOLON = a.c.Value;
                        a.c.SyncParent();
                        return CreateEmptyStat(null, SEMICOLON);
                    }
                    MλFailed(a.c.Value);
                }
            }
            a.c.Reset(MLC);
            return null;
        }

        #endregion
    }
}
