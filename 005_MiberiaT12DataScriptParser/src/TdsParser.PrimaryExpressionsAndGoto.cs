/*
 * Recursive-descent rules for primary expressions and GOTO statements, built on a backtracking
 * token cursor. Each rule allocates a cursor on its fragment and records an anchor index. For
 * every sub-rule it saves a mark and parses a child fragment, then either rolls back or runs Sync,
 * Commit and SyncParent before building an AST node through a Create* factory. PrimaryExpr is an
 * ordered choice, and ExpressionList and ExpressionValues call back into PrimaryExpr for their
 * elements, so bracketed lists can nest. A failing rule resets the cursor to its anchor and
 * returns null, which callers test with MλIsFail; GotoStatement also keeps bits in a local state
 * word to remember which optional token it has already given up.
 */
namespace Miberia.T12Data.Script.Parser
{
    using System.Collections.Generic;
    using Zenletia.Parsers.Coco;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Zenletia.Matchine.Runtime.FailTest.Nullable;
    using Zenletia.Matchine.Runtime.Matcher;
    using Miberia.T12Data.Script.Ast;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Common.Tools.Parser;

    using SCAst = SnowFlake.Common.Script.Ast;

    public partial class TdsParser : BaseParser<TdsSource>, SCAst.IScriptParser
    {
        /// <summary>
        /// Tries five alternatives in a fixed order and returns the first that parses: literal,
        /// status-code keyword, variable concatenation, single identifier, bracketed list. The
        /// order decides the result when one token sequence fits several rules; for instance, input
        /// accepted by both StatusCodeKeyWord and SingleAccess becomes a status-code node. Every
        /// alternative sits in its own block with the same shape, so a new alternative should copy
        /// that shape, including the reset at the end. No error node is built here; total failure
        /// is a plain null.
        /// </summary>
        private TdsExpr PrimaryExpr(in Fragment<Token> s)
        {
            // One cursor and one anchor are shared by all five blocks; each block re-allocates the
            // cursor and overwrites the anchor before using it.
            var cursor = default(CursorForFragment<Token>);
            var anchor = 0;

            {
                TdsLiteralExpr literal = null;
                if (s.MλAlloc(ref cursor))
                {
                    // The anchor is taken before any token is consumed, so the reset after a
                    // failed alternative puts the next one back on the same starting token.
                    anchor = cursor.c.RootIndex;
                    // Saving before the child parse gives Rollback a mark to return to if the
                    // child consumes tokens and then fails.
                    cursor.c.Save();
                    var subFragment = cursor.c.CreateFragment();
                    literal = LiteralExpr(in subFragment);
                    // Child rules signal failure by returning null, which MλIsFail detects; on
                    // failure the next block gets its turn.
                    if (literal.MλIsFail())
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        // Sync, Commit, then SyncParent is the order every success path in this
                        // file uses before returning a node.
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return literal;
                    }
                }

                // Runs whether or not the alternative was attempted, so the next block starts from
                // the anchor.
                cursor.c.Reset(anchor);
            }

            {
                TdsStatusCodeKeyWord statusCodeKeyWord = null;
                if (s.MλAlloc(ref cursor))
                {
                    anchor = cursor.c.RootIndex;
                    cursor.c.Save();
                    var subFragment = cursor.c.CreateFragment();
                    statusCodeKeyWord = StatusCodeKeyWord(in subFragment);
                    if (statusCodeKeyWord.MλIsFail())
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return statusCodeKeyWord;
                    }
                }

                cursor.c.Reset(anchor);
            }

            {
                // Tried before SingleAccess, so a concatenation that begins with an identifier is
                // not cut short to a lone identifier.
                TdsMLSetVariableConcatenation setVariableConcatenation = null;
                if (s.MλAlloc(ref cursor))
                {
                    anchor = cursor.c.RootIndex;
                    cursor.c.Save();
                    var subFragment = cursor.c.CreateFragment();
                    setVariableConcatenation = SetVariableConcatenation(in subFragment);
                    if (setVariableConcatenation.MλIsFail())
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return setVariableConcatenation;
                    }
                }

                cursor.c.Reset(anchor);
            }

            {
                // A lone identifier node; it comes after the keyword and concatenation
                // alternatives and before the bracketed list.
                TdsSingleAccess singleAccess = null;
                if (s.MλAlloc(ref cursor))
                {
                    anchor = cursor.c.RootIndex;
                    cursor.c.Save();
                    var subFragment = cursor.c.CreateFragment();
                    singleAccess = SingleAccess(in subFragment);
                    if (singleAccess.MλIsFail())
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return singleAccess;
                    }
                }

                cursor.c.Reset(anchor);
            }

            {
                // Last alternative; ExpressionList calls PrimaryExpr for its elements, which makes
                // nested lists such as [1, [2, 3]] possible.
                TdsExpressionList expressionList = null;
                if (s.MλAlloc(ref cursor))
                {
                    anchor = cursor.c.RootIndex;
                    cursor.c.Save();
                    var subFragment = cursor.c.CreateFragment();
                    expressionList = ExpressionList(in subFragment);
                    if (expressionList.MλIsFail())
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        return expressionList;
                    }
                }

                cursor.c.Reset(anchor);
            }

            // Reached only when all five alternatives failed.
            return null;
        }

        /// <summary>
        /// Parses '[' element (',' element)* ']' where each element is a PrimaryExpr, not a full
        /// expression. Seq is given a minimum of 1 and a maximum of int.MaxValue, so '[]' fails.
        /// Elements and separating commas are kept in two parallel lists and passed to
        /// CreateExpressionList with both bracket tokens; for [1, 2] that is two expressions, one
        /// comma. Every mismatch falls through to the reset and null at the end.
        /// </summary>
        private TdsExpressionList ExpressionList(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var anchor = 0;
            Token leftBracket = null;
            IList<TdsExpr> expression = null;
            IList<Token> comma = null;
            Token rightBracket = null;
            if (s.MλAlloc(ref cursor))
            {
                anchor = cursor.c.RootIndex;
                // An empty fragment skips all matching and ends in the reset below.
                if (cursor.c.MoveNext())
                {
                    // A null token counts as a mismatch and is reported through MλFailed like any
                    // other wrong token.
                    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._LBRACK, this, default(RObjectType))))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        leftBracket = cursor.c.Value;
                        cursor.c.Save();
                        var subFragment = cursor.c.CreateFragment();
                        // Seq fills expression and comma through ref parameters and reports
                        // success through its return value; the lambda receives the parser and a
                        // sub-fragment so each element is parsed by PrimaryExpr.
                        if (Seq<TdsExpr, TdsParser>(this, ref subFragment, (p, s2) => p.PrimaryExpr(in s2), Tokens._COMMA, ref expression, ref comma, false, 1, int.MaxValue).MλIsFail())
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            // After Sync the collected element list is checked too, so both the
                            // Seq result and the list must pass before the mark is committed.
                            if (expression.MλIsFail())
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Commit();
                                // A missing or wrong closing bracket abandons the whole list, even
                                // though the elements were already committed, and the reset below
                                // rewinds to the anchor.
                                if (cursor.c.MoveNext())
                                {
                                    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._RBRACK, this, default(RObjectType))))
                                    {
                                        MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(cursor.c.Value);
                                        rightBracket = cursor.c.Value;
                                        cursor.c.SyncParent();
                                        // The node gets both brackets as well as the elements and
                                        // commas, so the source tokens of the list stay available.
                                        var _expressionList = CreateExpressionList(leftBracket, expression, comma, rightBracket);
                                        return _expressionList;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Shared exit for every failure path above.
            cursor.c.Reset(anchor);
            return null;
        }

        /// <summary>
        /// Same shape as ExpressionList but delimited by '(' and ')' and built by
        /// CreateExpressionValues; (a, b) yields two expressions and one comma, and () fails
        /// because Seq needs at least one element. It is not one of PrimaryExpr's alternatives, so
        /// parenthesised lists reach the tree only through rules that call this method directly.
        /// </summary>
        private TdsExpressionValues ExpressionValues(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var anchor = 0;
            Token leftParenthesis = null;
            IList<TdsExpr> expression = null;
            IList<Token> comma = null;
            Token rightParenthesis = null;
            if (s.MλAlloc(ref cursor))
            {
                anchor = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType))))
                    {
                        MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        MλMatched(cursor.c.Value);
                        leftParenthesis = cursor.c.Value;
                        cursor.c.Save();
                        var subFragment = cursor.c.CreateFragment();
                        if (Seq<TdsExpr, TdsParser>(this, ref subFragment, (p, s2) => p.PrimaryExpr(in s2), Tokens._COMMA, ref expression, ref comma, false, 1, int.MaxValue).MλIsFail())
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            if (expression.MλIsFail())
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Commit();
                                if (cursor.c.MoveNext())
                                {
                                    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType))))
                                    {
                                        MλFailed(cursor.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(cursor.c.Value);
                                        rightParenthesis = cursor.c.Value;
                                        cursor.c.SyncParent();
                                        var _expressionValues = CreateExpressionValues(leftParenthesis, expression, comma, rightParenthesis);
                                        return _expressionValues;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            cursor.c.Reset(anchor);
            return null;
        }

        /// <summary>
        /// Wraps the single token returned by TdsIdent into a single-access node; TdsIdent returns
        /// a Token, which is checked with MλIsFail like the node-returning rules.
        /// </summary>
        private TdsSingleAccess SingleAccess(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var anchor = 0;
            Token ident = null;
            if (s.MλAlloc(ref cursor))
            {
                anchor = cursor.c.RootIndex;
                cursor.c.Save();
                var subFragment = cursor.c.CreateFragment();
                ident = TdsIdent(in subFragment);
                if (ident.MλIsFail())
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    var _singleAccess = CreateSingleAccess(ident);
                    return _singleAccess;
                }
            }

            // Reached when TdsIdent fails or the cursor could not be allocated.
            cursor.c.Reset(anchor);
            return null;
        }

        /// <summary>
        /// Reads exactly one token and compares it with five keyword tokens in order:
        /// ACTIVITYCOUNT, ERRORCODE, ERRORLEVEL, WARNINGCODE, SYSTEMRETURNCODE. Comparisons do not
        /// advance the cursor, so all five test the same token; the first hit sets matched and the
        /// later checks are skipped. A token that matches none is reported through MλFailed five
        /// times, once per keyword.
        /// </summary>
        private TdsStatusCodeKeyWord StatusCodeKeyWord(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var anchor = 0;
            Token statusCode = null;
            var matched = false;
            if (s.MλAlloc(ref cursor))
            {
                anchor = cursor.c.RootIndex;
                // An empty fragment fails at once, before any save point is made.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(anchor);
                    return null;
                }

                // The save point is taken after the token is read, and the Rollback in the
                // no-match branch returns to it.
                cursor.c.Save();
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ACTIVITYCOUNT, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            else
            {
                cursor.c.Restore();
            }

            if (!matched)
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ERRORCODE, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }

            if (!matched)
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._ERRORLEVEL, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }

            if (!matched)
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._WARNINGCODE, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }

            if (!matched)
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._SYSTEMRETURNCODE, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }

            // No keyword matched: roll back to the save point, rewind to the anchor and fail.
            if (!matched)
            {
                cursor.c.Rollback();
                cursor.c.Reset(anchor);
                return null;
            }

            // The matched keyword is still the current token because the checks above never move
            // the cursor.
            statusCode = cursor.c.Value;
            cursor.c.SyncParent();
            var _statusCodeKeyWord = CreateStatusCodeKeyWord(statusCode);
            return _statusCodeKeyWord;
        }

        /// <summary>
        /// Same one-token, first-match scheme as StatusCodeKeyWord, with three literal kinds tried
        /// in order: INTCON, HEXDELI, STRINGCON. A token of none of these kinds is reported three
        /// times through MλFailed before the rule rolls back and returns null. The matched token is
        /// handed unchanged to CreateLiteralExpr.
        /// </summary>
        private TdsLiteralExpr LiteralExpr(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var anchor = 0;
            Token token = null;
            var matched = false;
            if (s.MλAlloc(ref cursor))
            {
                anchor = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(anchor);
                    return null;
                }

                cursor.c.Save();
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._INTCON, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }
            else
            {
                cursor.c.Restore();
            }

            if (!matched)
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._HEXDELI, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }

            if (!matched)
            {
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._STRINGCON, this, default(RObjectType)))
                {
                    MλMatched(cursor.c.Value);
                    matched = true;
                }
                else
                {
                    MλFailed(cursor.c.Value);
                }
            }

            if (!matched)
            {
                cursor.c.Rollback();
                cursor.c.Reset(anchor);
                return null;
            }

            token = cursor.c.Value;
            cursor.c.SyncParent();
            var _literalExpr = CreateLiteralExpr(token);
            return _literalExpr;
        }

        /// <summary>
        /// Two alternatives are tried in order. The first reads GOTO, an optional POINT and a
        /// LabelStatement, and builds a goto-label node. The second reads GOTO and a
        /// LabelStatIdent, and builds a goto-ident node. The point parameter is passed unchanged to
        /// both factories; it is separate from pointSymbol, the POINT token read after GOTO, which
        /// goes to LabelStatement.
        /// </summary>
        private ITdsScriptTopLevelStatement GotoStatement(in Fragment<Token> s, Token point)
        {
            var cursor = default(CursorForFragment<Token>);
            // Bit 1 marks that the optional POINT has been given up in the first alternative; bit
            // 2 plays the same role for the identifier in the second.
            uint state;
            state = 0u;
            int anchor = 0;

            {
                Token gotoSymbol = null;
                Token pointSymbol = null;
                // _point holds the 'no POINT' value so pointSymbol can be put back to it whenever
                // the POINT is dropped.
                Token _point = pointSymbol;
                var tryLabel = false;
                if (s.MλAlloc(ref cursor))
                {
                    anchor = cursor.c.RootIndex;
                    if (cursor.c.MoveNext())
                    {
                        if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._GOTO, this, default(RObjectType))))
                        {
                            MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            MλMatched(cursor.c.Value);
                            gotoSymbol = cursor.c.Value;
                            // Save before the optional POINT so it can be un-read if the label
                            // does not parse after it.
                            cursor.c.Save();
                            // GOTO as the last token: no POINT is possible, so bit 1 is set and
                            // the label is tried without one.
                            if (!cursor.c.MoveNext())
                            {
                                state |= 1u;
                            }
                            else
                            {
                                state &= ~1u;
                                _point = pointSymbol;
                                if (cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._POINT, this, default(RObjectType)))
                                {
                                    MλMatched(cursor.c.Value);
                                    pointSymbol = cursor.c.Value;
                                }
                                else
                                {
                                    // The token after GOTO is not a POINT: it is restored so the
                                    // label parse starts at it, and bit 1 records that there is no
                                    // POINT to drop later.
                                    MλFailed(cursor.c.Value);
                                    cursor.c.Restore();
                                    state |= 1u;
                                    pointSymbol = _point;
                                }
                            }

                            // The label is tried whether or not a POINT was found.
                            tryLabel = true;
                        }
                    }
                }
                else
                {
                    cursor.c.Restore();
                    state |= 1u;
                    pointSymbol = _point;
                    tryLabel = true;
                }

                // Runs at most twice. For GOTO . X the first pass parses the label from X with the
                // POINT token passed in; if that fails, the second pass restores to just after
                // GOTO, clears pointSymbol, and parses the label starting at the '.' token itself.
                while (tryLabel)
                {
                    cursor.c.Save();
                    var subFragment = cursor.c.CreateFragment();
                    var label = LabelStatement(in subFragment, pointSymbol);
                    if (!label.MλIsFail())
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.SyncParent();
                        var _gotoLabel = CreateGotoLabel(point, gotoSymbol, label);
                        return _gotoLabel;
                    }

                    cursor.c.Rollback();
                    // Bit 1 still clear means a POINT was consumed, so one more try without it
                    // remains.
                    if ((state & 1u) == 0u)
                    {
                        cursor.c.Restore();
                        state |= 1u;
                        pointSymbol = _point;
                    }
                    else
                    {
                        // Both options are used up; leave the loop and fall to the anchor reset.
                        cursor.c.Rollback();
                        tryLabel = false;
                    }
                }

                // Rewinds so the second alternative reads the GOTO token again from the start.
                cursor.c.Reset(anchor);
            }

            {
                // Second alternative: GOTO followed by an identifier from LabelStatIdent.
                Token gotoSymbol = null;
                Token identSymbol = null;
                Token _ident = identSymbol;
                if (s.MλAlloc(ref cursor))
                {
                    anchor = cursor.c.RootIndex;
                    // An empty fragment fails the whole statement.
                    if (!cursor.c.MoveNext())
                    {
                        cursor.c.Reset(anchor);
                        return null;
                    }

                    // A first token other than GOTO fails the whole statement without touching the
                    // state bits.
                    if (!(cursor.c.Value is not null && cursor.c.Value.MλMatch(Tokens._GOTO, this, default(RObjectType))))
                    {
                        MλFailed(cursor.c.Value);
                        cursor.c.Reset(anchor);
                        return null;
                    }

                    MλMatched(cursor.c.Value);
                    gotoSymbol = cursor.c.Value;
                    cursor.c.Save();
                    // Clearing bit 2 marks that the identifier has not yet been given up.
                    state &= ~2u;
                    _ident = identSymbol;
                    cursor.c.Save();
                    var subFragment = cursor.c.CreateFragment();
                    // LabelStatIdent returns a Token, stored as identSymbol on success.
                    var ident = LabelStatIdent(in subFragment);
                    if (ident.MλIsFail())
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        identSymbol = ident;
                        cursor.c.SyncParent();
                        var _gotoIdent = CreateGotoIdent(point, gotoSymbol, identSymbol);
                        return _gotoIdent;
                    }
                }

                // With bit 2 clear the identifier is treated as optional: the cursor is restored
                // to just after GOTO and the node is built with identSymbol left null. So GOTO
                // followed by something LabelStatIdent rejects still yields a goto-ident node
                // rather than a failure.
                if ((state & 2u) == 0u)
                {
                    state |= 2u;
                    cursor.c.Restore();
                    identSymbol = _ident;
                    cursor.c.SyncParent();
                    var _gotoIdent = CreateGotoIdent(point, gotoSymbol, identSymbol);
                    return _gotoIdent;
                }

                cursor.c.Rollback();
                cursor.c.Reset(anchor);
            }

            return null;
        }
    }
}
