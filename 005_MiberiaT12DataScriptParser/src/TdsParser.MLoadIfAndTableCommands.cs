/*
 * Recursive-descent rules for multi-line script commands: the conditional block with its IF, ELSE
 * and ENDIF command lines, plus the VERSION, TABLE and ROUTE MESSAGES commands. Every rule
 * allocates a cursor over its input fragment and records the root index. On success it returns a
 * built node after SyncParent; on failure it calls Reset(root) and returns null. Nested rules are
 * tried through one bracket: Save, CreateFragment, call the subrule, then Rollback on failure or
 * Sync plus Commit on success. MLoadIf drives the block through MLoadIfCommand, a loop of
 * MLoadStatementSColon, an optional MLoadElse and a required MLoadEndIfCommand, using Restore to
 * retry after an optional part was taken.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using FailTestOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using Token = Zenletia.Parsers.Coco.Token;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.T12Data.Script.Parser
{
    public partial class TdsParser 
    {
        /// <summary>
        /// Parses a full conditional block: the IF command line, zero or more body statements, an
        /// optional ELSE section and a required ENDIF line. The point token comes from the caller
        /// and is passed to MLoadIfCommand, so this rule does not match a POINT token before IF
        /// itself. It returns null, with the cursor reset to its root, if the IF line or the ENDIF
        /// line fails.
        /// </summary>
        protected TdsMLIf MLoadIf(in Fragment<Token> s, Token point)
        {
            CursorForFragment<Token> t = default;
            // When MλAlloc gives no cursor the rule fails at once with null, the same way every
            // rule in this file does.
            if (s.MλAlloc(ref t))
            {
                // The root index lets every failure path call Reset(root) and leave the fragment
                // where this rule found it.
                int root = t.c.RootIndex;
                t.c.Save();
                Fragment<Token> s1 = t.c.CreateFragment();
                TdsMLIfCommand _ifCommand1 = MLoadIfCommand(s1, point);
                // If the IF line fails, its attempt is rolled back and the rule goes straight to
                // the reset and null.
                if (FailTestOps.MλIsFail(_ifCommand1))
                    t.c.Rollback();
                else
                {
                    t.c.Sync();
                    t.c.Commit();
                    TdsMLIfCommand _vIfCommand1 = _ifCommand1;
                    IList<ITdsScriptStatement> _vBody = default;
                    // Greedy loop: statements are taken until MLoadStatementSColon fails, and the
                    // failed attempt is rolled back so the token that stopped the body is left for
                    // the ELSE and ENDIF rules.
                    while (true)
                    {
                        t.c.Save();
                        s1 = t.c.CreateFragment();
                        ITdsScriptStatement _body1 = MLoadStatementSColon(s1);
                        if (FailTestOps.MλIsFail(_body1))
                        {
                            t.c.Rollback();
                            break;
                        }
                        t.c.Sync();
                        t.c.Commit();
                        MatcherOps.AddBinding(ref _vBody, _body1);
                    }

                    // _vBody is still null here when no statement matched, because AddBinding was
                    // never called; the length set is then 0, and that null list is what reaches
                    // CreateMLIf.
                    MatcherOps.SetLength(_vBody, _vBody == null ? 0 : _vBody.Count);

                    // This outer Save marks the position before the ELSE attempt, which the
                    // Restore calls below come back to so that ENDIF can be tried with no ELSE
                    // section.
                    t.c.Save();
                    TdsMLElse _vElse = null;
                    // withoutElse records whether the ENDIF search is already running with no
                    // ELSE, which bounds the retry loop below to at most two passes.
                    bool withoutElse = false;
                    t.c.Save();
                    s1 = t.c.CreateFragment();
                    TdsMLElse _else1 = MLoadElse(s1);
                    if (FailTestOps.MλIsFail(_else1))
                    {
                        // A missing ELSE is not an error: the attempt is rolled back, the outer
                        // save is restored and parsing goes on straight to ENDIF.
                        t.c.Rollback();
                        t.c.Restore();
                        withoutElse = true;
                    }
                    else
                    {
                        t.c.Sync();
                        t.c.Commit();
                        _vElse = _else1;
                    }
                    // Tries ENDIF after the chosen ELSE state. Example: an ELSE section parses but
                    // no ENDIF follows it, so the first pass fails, Restore rewinds to before the
                    // ELSE, _vElse is cleared and a second pass looks for ENDIF there; a second
                    // failure ends the loop.
                    while (true)
                    {
                        t.c.Save();
                        s1 = t.c.CreateFragment();
                        TdsMLEndIfCommand _endIfCommand1 = MLoadEndIfCommand(s1);
                        if (!FailTestOps.MλIsFail(_endIfCommand1))
                        {
                            t.c.Sync();
                            t.c.Commit();
                            // Every successful return in this file is preceded by SyncParent, and
                            // callers follow a successful subrule with Sync and Commit.
                            t.c.SyncParent();
                            return CreateMLIf(_vIfCommand1, _vBody, _vElse, _endIfCommand1);
                        }
                        // The ENDIF attempt failed, so it is rolled back before deciding whether a
                        // retry without ELSE is still left.
                        t.c.Rollback();
                        if (withoutElse)
                            break;
                        t.c.Restore();
                        withoutElse = true;
                        // Clearing _vElse keeps a discarded ELSE section out of the node built on
                        // the second pass.
                        _vElse = null;
                    }
                    // Neither pass found ENDIF; the outstanding save is rolled back before the
                    // reset to root, and the whole block fails.
                    t.c.Rollback();
                }
                t.c.Reset(root);
            }
            return null;
        }

        /// <summary>
        /// Parses IF, an expression, an optional THEN and a closing semicolon, using the caller's
        /// point token as the leading token of the node. Returns null if IF, the expression or the
        /// semicolon is missing.
        /// </summary>
        protected TdsMLIfCommand MLoadIfCommand(in Fragment<Token> s, Token point)
        {
            CursorForFragment<Token> t = default;
            if (s.MλAlloc(ref t))
            {
                int root = t.c.RootIndex;
                // An empty fragment falls through to the reset and null.
                if (t.c.MoveNext())
                {
                    if (t.c.Value == null || !(t.c.Value.MλMatch<RObjectType>(Tokens._IF_, this)))
                        MλFailed(t.c.Value);
                    else
                    {
                        MλMatched(t.c.Value);
                        Token _if = t.c.Value;
                        t.c.Save();
                        Fragment<Token> s1 = t.c.CreateFragment();
                        TdsExpr _expr1 = Expression(s1);
                        if (FailTestOps.MλIsFail(_expr1))
                            t.c.Rollback();
                        else
                        {
                            t.c.Sync();
                            t.c.Commit();
                            TdsExpr _vExpr1 = _expr1;
                            // _vThen stays null when THEN is absent, and CreateMLIfCommand
                            // receives that null.
                            Token _vThen = null;
                            bool thenSkipped = false;
                            // Saved before reading THEN so that a non-THEN token can be put back
                            // and read as the semicolon. Example: for IF x ; the token after x
                            // fails the THEN test, Restore puts it back, and the loop matches it
                            // as the semicolon.
                            t.c.Save();
                            // Running out of tokens here marks THEN as skipped without a Restore;
                            // the loop's MoveNext then fails too, and the rule fails.
                            if (!t.c.MoveNext())
                                thenSkipped = true;
                            else if (t.c.Value == null || !(t.c.Value.MλMatch<RObjectType>(Tokens._THEN, this)))
                            {
                                MλFailed(t.c.Value);
                                t.c.Restore();
                                thenSkipped = true;
                            }
                            else
                            {
                                MλMatched(t.c.Value);
                                _vThen = t.c.Value;
                            }
                            // At most two passes: first after the THEN state chosen above, then,
                            // only if THEN had been taken and no semicolon followed, once more
                            // from the saved position with THEN dropped.
                            while (true)
                            {
                                if (t.c.MoveNext())
                                {
                                    if (t.c.Value != null && t.c.Value.MλMatch<RObjectType>(Tokens._SEMICOLON, this))
                                    {
                                        MλMatched(t.c.Value);
                                        Token _semicolon1 = t.c.Value;
                                        t.c.SyncParent();
                                        return CreateMLIfCommand(point, _if, _vExpr1, _vThen, _semicolon1);
                                    }
                                    MλFailed(t.c.Value);
                                }
                                if (thenSkipped)
                                    break;
                                // Restore goes back to the position saved before THEN, and _vThen
                                // is cleared so the node does not keep a THEN token that is no
                                // longer consumed.
                                t.c.Restore();
                                thenSkipped = true;
                                _vThen = null;
                            }
                            t.c.Rollback();
                        }
                    }
                }
                t.c.Reset(root);
            }
            return null;
        }

        /// <summary>
        /// Same grammar as the two-argument overload, except that this one matches the leading
        /// POINT token itself and puts it in the node instead of taking one from the caller.
        /// </summary>
        protected TdsMLIfCommand MLoadIfCommand(in Fragment<Token> s)
        {
            CursorForFragment<Token> t = default;
            if (s.MλAlloc(ref t))
            {
                int root = t.c.RootIndex;
                if (t.c.MoveNext())
                {
                    if (t.c.Value == null || !(t.c.Value.MλMatch<RObjectType>(Tokens._POINT, this)))
                        MλFailed(t.c.Value);
                    else
                    {
                        MλMatched(t.c.Value);
                        Token _point1 = t.c.Value;
                        if (t.c.MoveNext())
                        {
                            if (t.c.Value == null || !(t.c.Value.MλMatch<RObjectType>(Tokens._IF_, this)))
                                MλFailed(t.c.Value);
                            else
                            {
                                MλMatched(t.c.Value);
                                Token _if = t.c.Value;
                                t.c.Save();
                                Fragment<Token> s1 = t.c.CreateFragment();
                                TdsExpr _expr1 = Expression(s1);
                                if (FailTestOps.MλIsFail(_expr1))
                                    t.c.Rollback();
                                else
                                {
                                    t.c.Sync();
                                    t.c.Commit();
                                    TdsExpr _vExpr1 = _expr1;
                                    Token _vThen = null;
                                    bool thenSkipped = false;
                                    t.c.Save();
                                    if (!t.c.MoveNext())
                                        thenSkipped = true;
                                    else if (t.c.Value == null || !(t.c.Value.MλMatch<RObjectType>(Tokens._THEN, this)))
                                    {
                                        MλFailed(t.c.Value);
                                        t.c.Restore();
                                        thenSkipped = true;
                                    }
                                    else
                                    {
                                        MλMatched(t.c.Value);
                                        _vThen = t.c.Value;
                                    }
                                    while (true)
                                    {
                                        // Same two-pass THEN and semicolon search as in the other
                                        // overload.
                                        if (t.c.MoveNext())
                                        {
                                            if (t.c.Value != null && t.c.Value.MλMatch<RObjectType>(Tokens._SEMICOLON, this))
                                            {
                                                MλMatched(t.c.Value);
                                                Token _semicolon1 = t.c.Value;
                                                t.c.SyncParent();
                                                return CreateMLIfCommand(_point1, _if, _vExpr1, _vThen, _semicolon1);
                                            }
                                            MλFailed(t.c.Value);
                                        }
                                        if (thenSkipped)
                                            break;
                                        t.c.Restore();
                                        thenSkipped = true;
                                        _vThen = null;
                                    }
                                    t.c.Rollback();
                                }
                            }
                        }
                    }
                }
                t.c.Reset(root);
            }
            return null;
        }

        /// <summary>
        /// Parses an ELSE command line followed by zero or more statements. Once the ELSE line
        /// matches, the rule succeeds even with an empty body, so its only failure is a missing or
        /// malformed ELSE line.
        /// </summary>
        protected TdsMLElse MLoadElse(in Fragment<Token> s)
        {
            CursorForFragment<Token> t = default;
            if (s.MλAlloc(ref t))
            {
                int root = t.c.RootIndex;
                t.c.Save();
                Fragment<Token> s1 = t.c.CreateFragment();
                TdsMLElseCommand _elseCommand1 = MLoadElseCommand(s1);
                if (FailTestOps.MλIsFail(_elseCommand1))
                    t.c.Rollback();
                else
                {
                    t.c.Sync();
                    t.c.Commit();
                    TdsMLElseCommand _vElseCommand1 = _elseCommand1;
                    IList<ITdsScriptStatement> _vBody = default;
                    // Same greedy statement loop as in MLoadIf; the statement attempt that fails
                    // is rolled back and left unconsumed.
                    while (true)
                    {
                        t.c.Save();
                        s1 = t.c.CreateFragment();
                        ITdsScriptStatement _body1 = MLoadStatementSColon(s1);
                        if (FailTestOps.MλIsFail(_body1))
                        {
                            t.c.Rollback();
                            break;
                        }
                        t.c.Sync();
                        t.c.Commit();
                        MatcherOps.AddBinding(ref _vBody, _body1);
                    }

                    // As in MLoadIf, _vBody is null when the body is empty, and that null goes to
                    // CreateMLElse.
                    MatcherOps.SetLength(_vBody, _vBody == null ? 0 : _vBody.Count);

                    t.c.SyncParent();
                    return CreateMLElse(_vElseCommand1, _vBody);
                }
                t.c.Reset(root);
            }
            return null;
        }

        /// <summary>
        /// Matches exactly POINT, ELSE and SEMICOLON in that order; any other token, or no token,
        /// at any of the three places fails the rule. The third token, held in _point2, is the
        /// semicolon.
        /// </summary>
        protected TdsMLElseCommand MLoadElseCommand(in Fragment<Token> s)
        {
            CursorForFragment<Token> t = default;
            if (s.MλAlloc(ref t))
            {
                int root = t.c.RootIndex;
                if (t.c.MoveNext())
                {
                    if (t.c.Value == null || !(t.c.Value.MλMatch<RObjectType>(Tokens._POINT, this)))
                        MλFailed(t.c.Value);
                    else
                    {
                        MλMatched(t.c.Value);
                        Token _point1 = t.c.Value;
                        if (t.c.MoveNext())
                        {
                            if (t.c.Value == null || !(t.c.Value.MλMatch<RObjectType>(Tokens._ELSE, this)))
                                MλFailed(t.c.Value);
                            else
                            {
                                MλMatched(t.c.Value);
                                Token _else1 = t.c.Value;
                                if (t.c.MoveNext())
                                {
                                    if (t.c.Value == null || !(t.c.Value.MλMatch<RObjectType>(Tokens._SEMICOLON, this)))
                                        MλFailed(t.c.Value);
                                    else
                                    {
                                        MλMatched(t.c.Value);
                                        Token _point2 = t.c.Value;
                                        t.c.SyncParent();
                                        return CreateMLElseCommand(_point1, _else1, _point2);
                                    }
                                }
                            }
                        }
                    }
                }
                t.c.Reset(root);
            }
            return null;
        }

        /// <summary>
        /// Same three-token shape as MLoadElseCommand with ENDIF in the middle: POINT, ENDIF,
        /// SEMICOLON. MLoadIf needs this rule to succeed before it can close a block.
        /// </summary>
        protected TdsMLEndIfCommand MLoadEndIfCommand(in Fragment<Token> s)
        {
            CursorForFragment<Token> t = default;
            if (s.MλAlloc(ref t))
            {
                int root = t.c.RootIndex;
                if (t.c.MoveNext())
                {
                    if (t.c.Value == null || !(t.c.Value.MλMatch<RObjectType>(Tokens._POINT, this)))
                        MλFailed(t.c.Value);
                    else
                    {
                        MλMatched(t.c.Value);
                        Token _point1 = t.c.Value;
                        if (t.c.MoveNext())
                        {
                            if (t.c.Value == null || !(t.c.Value.MλMatch<RObjectType>(Tokens._ENDIF, this)))
                                MλFailed(t.c.Value);
                            else
                            {
                                MλMatched(t.c.Value);
                                Token _endif1 = t.c.Value;
                                if (t.c.MoveNext())
                                {
                                    if (t.c.Value == null || !(t.c.Value.MλMatch<RObjectType>(Tokens._SEMICOLON, this)))
                                        MλFailed(t.c.Value);
                                    else
                                    {
                                        MλMatched(t.c.Value);
                                        Token _point2 = t.c.Value;
                                        t.c.SyncParent();
                                        return CreateMLEndIfCommand(_point1, _endif1, _point2);
                                    }
                                }
                            }
                        }
                    }
                }
                t.c.Reset(root);
            }
            return null;
        }

        /// <summary>
        /// Matches a single VERSION token and builds the node from it and the caller's point token;
        /// nothing after it is read here, so any terminator is left to the caller.
        /// </summary>
        protected TdsMLVersion MLoadVersion(in Fragment<Token> s, Token point)
        {
            CursorForFragment<Token> t = default;
            if (s.MλAlloc(ref t))
            {
                int root = t.c.RootIndex;
                if (t.c.MoveNext())
                {
                    if (t.c.Value == null || !(t.c.Value.MλMatch<RObjectType>(Tokens._VERSION, this)))
                        MλFailed(t.c.Value);
                    else
                    {
                        MλMatched(t.c.Value);
                        Token _value1 = t.c.Value;
                        t.c.SyncParent();
                        return CreateMLVersion(_value1, point);
                    }
                }
                t.c.Reset(root);
            }
            return null;
        }

        /// <summary>
        /// Matches TABLE followed by the SingleAccess subrule; the node gets the TABLE token, the
        /// access and the caller's point token.
        /// </summary>
        protected TdsMLTable MLoadTable(in Fragment<Token> s, Token point)
        {
            CursorForFragment<Token> t = default;
            if (s.MλAlloc(ref t))
            {
                int root = t.c.RootIndex;
                if (t.c.MoveNext())
                {
                    if (t.c.Value == null || !(t.c.Value.MλMatch<RObjectType>(Tokens._TABLE, this)))
                        MλFailed(t.c.Value);
                    else
                    {
                        MλMatched(t.c.Value);
                        Token _table1 = t.c.Value;
                        t.c.Save();
                        Fragment<Token> s1 = t.c.CreateFragment();
                        TdsSingleAccess _access1 = SingleAccess(s1);
                        // A failed SingleAccess is rolled back, and the rule then resets to its
                        // root and returns null even though TABLE matched.
                        if (FailTestOps.MλIsFail(_access1))
                            t.c.Rollback();
                        else
                        {
                            t.c.Sync();
                            t.c.Commit();
                            TdsSingleAccess _vAccess1 = _access1;
                            t.c.SyncParent();
                            return CreateMLTable(_table1, _vAccess1, point);
                        }
                    }
                }
                t.c.Reset(root);
            }
            return null;
        }

        /// <summary>
        /// Ordered choice between two forms of ROUTE MESSAGES: first with file-echo options, then
        /// with plain echo options. The first form that parses wins, so input valid for both always
        /// yields the TdsMLToFileEchoOptions form.
        /// </summary>
        protected TdsMLRouteMessages MLoadRouteMessages(in Fragment<Token> s, Token point)
        {
            CursorForFragment<Token> t = default;
            if (s.MλAlloc(ref t))
            {
                int root = t.c.RootIndex;
                if (t.c.MoveNext())
                {
                    if (t.c.Value == null || !(t.c.Value.MλMatch<RObjectType>(Tokens._ROUTE, this)))
                        MλFailed(t.c.Value);
                    else
                    {
                        MλMatched(t.c.Value);
                        Token _route1 = t.c.Value;
                        if (t.c.MoveNext())
                        {
                            if (t.c.Value == null || !(t.c.Value.MλMatch<RObjectType>(Tokens._MESSAGES, this)))
                                MλFailed(t.c.Value);
                            else
                            {
                                MλMatched(t.c.Value);
                                Token _messages1 = t.c.Value;
                                t.c.Save();
                                Fragment<Token> s1 = t.c.CreateFragment();
                                // Tried first; its failure is rolled back, and the rule falls
                                // through to the second alternative.
                                TdsMLToFileEchoOptions _options1 = MLoadToFileEchoOptions(s1);
                                if (FailTestOps.MλIsFail(_options1))
                                    t.c.Rollback();
                                else
                                {
                                    t.c.Sync();
                                    t.c.Commit();
                                    TdsMLToFileEchoOptions _vOptions1 = _options1;
                                    t.c.SyncParent();
                                    return CreateMLRouteMessages(_route1, _messages1, _vOptions1, point);
                                }
                            }
                        }
                    }
                }
                // Resetting to the root lets the second alternative read ROUTE and MESSAGES again
                // from the start of the fragment.
                t.c.Reset(root);
            }
            // The cursor is allocated again from the same fragment for the second alternative.
            if (s.MλAlloc(ref t))
            {
                int root = t.c.RootIndex;
                if (t.c.MoveNext())
                {
                    if (t.c.Value == null || !(t.c.Value.MλMatch<RObjectType>(Tokens._ROUTE, this)))
                        MλFailed(t.c.Value);
                    else
                    {
                        MλMatched(t.c.Value);
                        Token _route2 = t.c.Value;
                        if (t.c.MoveNext())
                        {
                            if (t.c.Value == null || !(t.c.Value.MλMatch<RObjectType>(Tokens._MESSAGES, this)))
                                MλFailed(t.c.Value);
                            else
                            {
                                MλMatched(t.c.Value);
                                Token _messages2 = t.c.Value;
                                t.c.Save();
                                Fragment<Token> s3 = t.c.CreateFragment();
                                // The fallback form; if it also fails, the rule resets and returns
                                // null.
                                TdsMLEchoOptions _options2 = MLoadEchoOptions(s3);
                                if (FailTestOps.MλIsFail(_options2))
                                    t.c.Rollback();
                                else
                                {
                                    t.c.Sync();
                                    t.c.Commit();
                                    TdsMLEchoOptions _vOptions2 = _options2;
                                    t.c.SyncParent();
                                    return CreateMLRouteMessages(_route2, _messages2, _vOptions2, point);
                                }
                            }
                        }
                    }
                }
                t.c.Reset(root);
            }
            return null;
        }



    }
}
