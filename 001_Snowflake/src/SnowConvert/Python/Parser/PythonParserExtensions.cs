/*
 * Builds Python AST nodes for match patterns, dotted names and assignment statements from parser
 * tokens, and supplies lookahead predicates that read the next token's line or column to decide
 * newline, same-line and indentation questions. Most predicates save cursor.RootIndex, call
 * MoveNext, read the token and Reset back, so the grammar position is left where it was.
 * Indentation state is shared through IndentStack and LastStatementLine, which TrackIndentation,
 * PerformIndentation, StopIfDedent, BadIndentation and StopIfBadIndent read or change. Most
 * nullable-bool predicates return true for the positive outcome and null for the negative one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Python.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers.Coco;

namespace Snowflake.SnowConvert.Python.Parser
{
    public partial class PythonParser : BaseParser<Snowflake.SnowConvert.Python.AST.PySource>
    {
        #region actionsImpls

        /// <summary>
        /// Shifts the last positional pattern into the keyword group when pps holds more than one
        /// pattern. For example, with positional a, b and keywords x=1, pps is trimmed to a and the
        /// result is keyword patterns headed by b. With one or no positional pattern, pattern heads
        /// the group. Returns null when there are no keywords, or when pattern is null and pps has
        /// at most one pattern.
        /// </summary>
        private PyKeywordPatterns CreateKeywordPatterns(PyPattern pattern,
                                                        IList<PyKeywordPattern> keywordPatterns,
                                                        ref PyPositionalPatterns pps)
        {
            if (keywordPatterns == null || keywordPatterns.Count == 0)
            {
                return null;
            }

            if (pps.Patterns.Count > 1)
            {
                PyPattern lastPattern = pps.Patterns.Last;
                // Keeps every pattern except the last: with three patterns, Count - 1 = 2 are
                // taken.
                List<PyPattern> firstPatterns = pps.Patterns.Take(pps.Patterns.Count - 1).ToList();
                var cp = PyEmit.Instance.Pattern(null, null);
                Sequence<PyPattern, PyComma> newPatterns = Sequence.Create<PyPattern, PyComma>(firstPatterns, null, false);
                // pps is passed by ref, so the caller sees the trimmed positional list after this
                // returns.
                pps = pps.Copy(newPatterns, null);
                return new PyKeywordPatterns(lastPattern, SequenceExt.ToSeq(keywordPatterns));
            }

            if (pattern != null)
            {
                return new PyKeywordPatterns(pattern, SequenceExt.ToSeq(keywordPatterns));
            }

            return null;
        }

        /// <summary>
        /// Unlike the ref overload, an empty or null keyword list is not checked here; it goes
        /// straight to SequenceExt.ToSeq.
        /// </summary>
        private PyKeywordPatterns CreateKeywordPatterns(PyPattern pattern, IList<PyKeywordPattern> keywordPatterns)
        {
            return new PyKeywordPatterns(pattern, SequenceExt.ToSeq(keywordPatterns));
        }

        /// <summary>
        /// The leading comma token goes through ToComma and the '=' token through ToAtom as
        /// Operator.Assign, so the node keeps both separators.
        /// </summary>
        private PyKeywordPattern CreateKeywordPattern(Token comma, PyName name, Token equal, PyPattern pattern)
        {
            return new PyKeywordPattern(ToComma(comma), name, ToAtom(equal, Operator.Assign), pattern);
        }

        private PyAttr CreateAttr(IList<Token> names, IList<Token> dots)
        {
            return new PyAttr(SequenceExt.ToSeq<Token, Token, PyName, PyDot, PythonParser>(
                names,
                dots,
                this,
                (p, id) => p.ToName(id),
                (p, dot) => p.ToDot(dot),
                0, -1, 0, -1));
        }

        private PyPattern CreatePattern(PyOrPattern op, PyAsPatternCaptureTarget apct)
        {
            return new PyPattern(op, Option.New(apct));
        }

        /// <summary>
        /// Joins the three token texts into one complex-number literal: "1", "+" and "2j" give
        /// "1+2j". Metadata comes only from the first token.
        /// </summary>
        protected PyLiteralPattern CreateLiteralPattern(Token token, Token op, Token token2)
        {
            return new PyLiteralPattern(token.val + op.val + token2.val, Snowflake.SnowConvert.Python.AST.LiteralPattern.ComplexNumber, ref CreateAtomMetadata(token, out AtomMetadata metadata));
        }

        /// <summary>
        /// Picks the literal kind from the token kind alone. Two kinds map to Boolean; the others
        /// map to None, Real or Integer.
        /// </summary>
        protected PyLiteralPattern CreateLiteralPattern(Token token)
        {
            LiteralPattern kind;
            switch (token.kind)
            {
                case 47:
                case 28:
                    kind = Snowflake.SnowConvert.Python.AST.LiteralPattern.Boolean;
                    break;
                case 39:
                    kind = Snowflake.SnowConvert.Python.AST.LiteralPattern.None;
                    break;
                case 4:
                    kind = Snowflake.SnowConvert.Python.AST.LiteralPattern.Real;
                    break;
                case 3:
                    kind = Snowflake.SnowConvert.Python.AST.LiteralPattern.Integer;
                    break;
                default:
                    // Any other token kind is rejected, and the token text goes into the message.
                    throw new ArgumentException("Invalid value for argument token: " + token.val);
            }

            return new PyLiteralPattern(token.val, kind, ref CreateAtomMetadata(token, out AtomMetadata metadata));
        }

        /// <summary>
        /// Fills the literal side of the two-way choice and leaves the string side null.
        /// </summary>
        protected PyLiteralPatternOrStr CreateLiteralPatternOrStr(PyLiteralPattern literalPattern)
        {
            return new PyLiteralPatternOrStr(Choice.Create<PyLiteralPattern, PyAtomStrings>(literalPattern, null));
        }

        /// <summary>
        /// Fills the string side of the choice and leaves the literal side null.
        /// </summary>
        protected PyLiteralPatternOrStr CreateLiteralPatternOrStr(PyAtomStrings atomStrings)
        {
            return new PyLiteralPatternOrStr(Choice.Create<PyLiteralPattern, PyAtomStrings>(null, atomStrings));
        }

        private bool? CheckNoNewLine(ref Cursor<Token> cursor)
        {
            int position = cursor.RootIndex;
            if (position >= 0)
            {
                Token current = cursor.Current;
                if (cursor.MoveNext())
                {
                    Token next = cursor.Current;
                    // Reset restores the saved position so the lookahead does not consume the
                    // token.
                    cursor.Reset(position);
                    if (next.line - current.line > 0)
                    {
                        return null;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// True only when a next token exists and sits on a later line than the current token.
        /// False when there is no current token, no next token, or both share a line.
        /// </summary>
        private bool ThereIsNewLine(ref Cursor<Token> cursor)
        {
            int position = cursor.RootIndex;
            if (position >= 0)
            {
                Token current = cursor.Current;
                if (current != null && cursor.MoveNext())
                {
                    Token next = cursor.Current;
                    cursor.Reset(position);
                    if (next.line - current.line > 0)
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Same test as the two-argument overload; isNewLine is set to the same value as the
        /// return.
        /// </summary>
        private bool ThereIsNewLine(ref Cursor<Token> cursor, out bool isNewLine)
        {
            isNewLine = false;
            int position = cursor.RootIndex;
            if (position >= 0)
            {
                Token current = cursor.Current;
                if (current != null && cursor.MoveNext())
                {
                    Token next = cursor.Current;
                    cursor.Reset(position);
                    if (next.line - current.line > 0)
                    {
                        isNewLine = true;
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Uses previousTokens to limit which line breaks count. It returns true when the next
        /// token is on a later line and the last previous token has kind 54. It also returns true
        /// when a current token exists but no token follows it.
        /// </summary>
        private bool ThereIsNewLine(ref Cursor<Token> cursor, IList<Token> previousTokens)
        {
            int position = cursor.RootIndex;
            if (position >= 0)
            {
                Token current = cursor.Current;
                if (current != null && cursor.MoveNext())
                {
                    Token next = cursor.Current;
                    cursor.Reset(position);
                    if (next.line - current.line > 0)
                    {
                        // LastOrDefault needs previousTokens to be non-null; an empty list gives
                        // null and the method falls through to false.
                        Token lastToken = previousTokens.LastOrDefault();
                        if (lastToken != null && lastToken.kind == 54)
                        {
                            return true;
                        }
                    }
                }
                else if (current != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true for every line break and at end of input, and isNewLine tells the cases
        /// apart. It is false when the last previous token has kind 54 and true for any other break
        /// or at the end.
        /// </summary>
        private bool ThereIsNewLine(ref Cursor<Token> cursor, IList<Token> previousTokens, out bool isNewLine)
        {
            isNewLine = false;
            int position = cursor.RootIndex;
            if (position >= 0)
            {
                Token current = cursor.Current;
                if (current != null && cursor.MoveNext())
                {
                    Token next = cursor.Current;
                    cursor.Reset(position);
                    if (next.line - current.line > 0)
                    {
                        Token lastToken = previousTokens.LastOrDefault();
                        if (lastToken != null && lastToken.kind == 54)
                        {
                            isNewLine = false;
                            return true;
                        }

                        isNewLine = true;
                        return true;
                    }
                }
                else if (current != null)
                {
                    isNewLine = true;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the cursor's token only when its kind matches and it is on the same line as
        /// prev. prev must not be null.
        /// </summary>
        private Token PreviousTokenInTheSameLine(ref Cursor<Token> cursor, int tokenKindToMatch, Token prev)
        {
            if (cursor.Value.kind == tokenKindToMatch && prev.line == cursor.Value.line)
            {
                return cursor.Current;
            }

            return null;
        }

        /// <summary>
        /// Returns the cursor's token only when its kind matches and the caller's condition holds;
        /// otherwise null.
        /// </summary>
        private Token MatchTokenAndCondition(ref Cursor<Token> cursor, int tokenKindToMatch, bool condition)
        {
            if (cursor.Value.kind == tokenKindToMatch && condition)
            {
                return cursor.Current;
            }

            return null;
        }

        /// <summary>
        /// With more than one pattern, returns the separator stored at index Count - 1 through the
        /// two-argument indexer; otherwise null.
        /// </summary>
        private PyComma GetLastComma(PyPositionalPatterns pps)
        {
            if (pps.Patterns.Count > 1)
            {
                return pps.Patterns[pps.Patterns.Count - 1, false];
            }

            return null;
        }

        /// <summary>
        /// Same as the single-kind overload, but accepts any kind contained in the list.
        /// </summary>
        private Token MatchTokenAndCondition(ref Cursor<Token> cursor, List<int> tokensKindToMatch, bool condition)
        {
            if (tokensKindToMatch.Contains(cursor.Value.kind) && condition)
            {
                return cursor.Current;
            }

            return null;
        }

        /// <summary>
        /// Returning true lets the assignment sit inside a &amp;&amp; chain without changing the
        /// chain's result.
        /// </summary>
        private bool MakeFalse(ref bool value)
        {
            value = false;
            return true;
        }

        /// <summary>
        /// Stores newValue in the ref flag and always returns true, so it can be chained like
        /// MakeFalse.
        /// </summary>
        private bool SetValue(ref bool setValue, bool newValue)
        {
            setValue = newValue;
            return true;
        }

        /// <summary>
        /// Returns the token after the cursor and leaves the cursor advanced; pos keeps the old
        /// RootIndex so callers can Reset. Returns null when RootIndex is negative or no token
        /// follows.
        /// </summary>
        private Token GetCurrentToken(ref Cursor<Token> cursor, out int pos)
        {
            pos = cursor.RootIndex;
            if (pos >= 0 && cursor.MoveNext())
            {
                return cursor.Current;
            }

            return null;
        }

        /// <summary>
        /// Peeks at the next token without moving the cursor. Returns false, with token null, when
        /// RootIndex is negative or input has ended.
        /// </summary>
        private bool LookAheadToken(ref Cursor<Token> cursor, out Token token)
        {
            token = null;
            int position = cursor.RootIndex;
            if (position >= 0 && cursor.MoveNext())
            {
                token = cursor.Current;
                cursor.Reset(position);
            }

            return token != null;
        }

        /// <summary>
        /// Returns true when the next token starts on a later line, after passing that token to
        /// MλFailed. Returns null otherwise. Unlike the ThereIsNewLine overloads, it does not check
        /// for a negative RootIndex.
        /// </summary>
        private bool? NewLineAsToken(ref Cursor<Token> cursor)
        {
            int position = cursor.RootIndex;
            Token current = cursor.Current;
            if (current != null && cursor.MoveNext())
            {
                Token next = cursor.Current;
                cursor.Reset(position);
                if (next != null && next.line - current.line > 0)
                {
                    this.MλFailed(next);
                    return true;
                }
            }

            return null;
        }

        /// <summary>
        /// End of input counts as a line end and gives true. Otherwise the answer comes from
        /// NewLineAsToken.
        /// </summary>
        private bool? NewLineAsTokenOrEOF(ref Cursor<Token> cursor)
        {
            int position = cursor.RootIndex;
            bool isEndOfFile = !cursor.MoveNext();
            cursor.Reset(position);
            if (!isEndOfFile)
            {
                return NewLineAsToken(ref cursor);
            }

            return true;
        }

        /// <summary>
        /// Measures the next token's indentation and applies it through PerformIndentation, which
        /// may push or pop IndentStack or throw. With no next token, Dedent mode returns 0 and any
        /// other mode returns null.
        /// </summary>
        private int? TrackIndentation(ref Cursor<Token> cursor, IndentationMode mode)
        {
            int position = cursor.RootIndex;
            if (cursor.MoveNext())
            {
                Token next = cursor.Current;
                cursor.Reset(position);
                if (next != null)
                {
                    // Columns are treated as 1-based, so a token at column 5 gives indent 4.
                    int indent = next.col - 1;
                    if (indent >= 0)
                    {
                        this.MλFailed(next);
                        return PerformIndentation(indent);
                    }
                }
            }

            if (mode == IndentationMode.Dedent)
            {
                return 0;
            }

            return null;
        }

        /// <summary>
        /// True when the next token's zero-based column equals indentation, for example column 9
        /// against 8. A null indentation never compares equal, so it gives null. MλFailed receives
        /// the token before the comparison, whether or not it matches.
        /// </summary>
        private bool? MatchIndentation(ref Cursor<Token> cursor, int? indentation)
        {
            int position = cursor.RootIndex;
            if (cursor.MoveNext())
            {
                Token next = cursor.Current;
                cursor.Reset(position);
                if (next != null)
                {
                    this.MλFailed(next);
                    int column = next.col - 1;
                    if (column == indentation)
                    {
                        return true;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// cursor.Current must not be null. True only if a next token exists on the same line.
        /// </summary>
        private bool? MatchIfSameLine(ref Cursor<Token> cursor)
        {
            int line = cursor.Current.line;
            if (LookAheadToken(ref cursor, out Token next) && next.line == line)
            {
                return true;
            }

            return null;
        }

        /// <summary>
        /// A backslash continuation makes the line break irrelevant, so true is returned without
        /// looking ahead.
        /// </summary>
        private bool? HasBackSlashOrNotNewLine(ref Cursor<Token> cursor, Token backSlash)
        {
            if (backSlash != null)
            {
                return true;
            }

            return CheckNoNewLine(ref cursor);
        }

        /// <summary>
        /// Returns null when IndentStack is empty or the next token is indented less than the top
        /// level. For example, with top 4 and next at column 1, indent 0 &lt; 4 gives null. Returns
        /// true otherwise, including at end of input.
        /// </summary>
        private bool? StopIfDedent(ref Cursor<Token> cursor)
        {
            int position = cursor.RootIndex;
            if (cursor.MoveNext())
            {
                Token next = cursor.Current;
                cursor.Reset(position);
                if (next != null)
                {
                    int indent = next.col - 1;
                    if (IndentStack.Count <= 0 || indent < IndentStack.Peek())
                    {
                        this.MλFailed(next);
                        return null;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Inverts StopIfDedent: true where it gives null, false where it gives true, so this never
        /// returns null.
        /// </summary>
        private bool? DedentNext(ref Cursor<Token> cursor)
        {
            return !StopIfDedent(ref cursor).HasValue;
        }

        /// <summary>
        /// True when the next token's indent matches no level on IndentStack. For example, with
        /// levels 0 and 4, column 3 gives indent 2 and true. Known levels and end of input give
        /// null.
        /// </summary>
        private bool? BadIndentation(ref Cursor<Token> cursor)
        {
            int position = cursor.RootIndex;
            if (cursor.MoveNext())
            {
                Token next = cursor.Current;
                cursor.Reset(position);
                if (next != null)
                {
                    int indentSize = next.col - 1;
                    if (!IndentStack.Any(i => i == indentSize))
                    {
                        this.MλFailed(next);
                        return true;
                    }

                    return null;
                }
            }

            return null;
        }

        /// <summary>
        /// An indent missing from IndentStack gives null only when it is on LastStatementLine. On
        /// any other line it throws "Mixed indentation error.". A known indent records its line in
        /// LastStatementLine and returns true, as does end of input.
        /// </summary>
        private bool? StopIfBadIndent(ref Cursor<Token> cursor)
        {
            int position = cursor.RootIndex;
            if (cursor.MoveNext())
            {
                Token next = cursor.Current;
                cursor.Reset(position);
                if (next != null)
                {
                    int line = next.line;
                    int indentSize = next.col - 1;
                    if (!IndentStack.Any(i => i == indentSize))
                    {
                        this.MλFailed(next);
                        if (LastStatementLine == line)
                        {
                            return null;
                        }

                        throw new Exception("Mixed indentation error.");
                    }

                    LastStatementLine = line;
                }
            }

            return true;
        }

        /// <summary>
        /// Deeper indents push a new level and return it. Equal ones leave the stack as is.
        /// Shallower ones pop one level and must match a remaining level. With stack [0,4,8] and
        /// newIndent 0, only 8 is popped; 0 is still present, so 0 is returned and 4 stays. An
        /// empty stack gives null without changes.
        /// </summary>
        private int? PerformIndentation(int newIndent)
        {
            if (IndentStack.Count == 0)
            {
                return null;
            }

            int currentIndent = IndentStack.Peek();
            if (newIndent > currentIndent)
            {
                IndentStack.Push(newIndent);
                return newIndent;
            }

            if (newIndent < currentIndent)
            {
                IndentStack.Pop();
                if (IndentStack.Any(i => i == newIndent))
                {
                    return newIndent;
                }

                // Stack [0,4] with newIndent 2 pops 4, finds no 2, and ends up here. Clearing
                // first leaves the stack empty, so later PerformIndentation and
                // GetCurrentIndentation calls return null.
                IndentStack.Clear();
                throw new Exception("Mixed indentation error.");
            }

            return newIndent;
        }

        /// <summary>
        /// Reports the innermost indentation level without changing the stack, or null when the
        /// stack is empty.
        /// </summary>
        private int? GetCurrentIndentation()
        {
            if (IndentStack.Count == 0)
            {
                return null;
            }

            return IndentStack.Peek();
        }

        /// <summary>
        /// The default -1 disables the check and always gives true. Otherwise it returns null when
        /// the next token has the given kind, and true for other kinds or when no token follows.
        /// </summary>
        private bool? StopIfMatchToken(ref Cursor<Token> cursor, int matchTokenKind = -1)
        {
            if (matchTokenKind == -1)
            {
                return true;
            }

            Token current = GetCurrentToken(ref cursor, out int position);
            if (current != null)
            {
                cursor.Reset(position);
                if (matchTokenKind == current.kind)
                {
                    return null;
                }

                return true;
            }

            return true;
        }

        /// <summary>
        /// Same as StopIfMatchToken, but any kind in the list stops it. There is no disabled case,
        /// and an empty list always gives true.
        /// </summary>
        private bool? StopIfMatchTokenList(ref Cursor<Token> cursor, params int[] matchTokenKindList)
        {
            Token current = GetCurrentToken(ref cursor, out int position);
            if (current != null)
            {
                cursor.Reset(position);
                if (Array.IndexOf(matchTokenKindList, current.kind) != -1)
                {
                    return null;
                }

                return true;
            }

            return true;
        }

        /// <summary>
        /// Mirror of StopIfMatchToken: the default -1 gives null, a matching next kind gives true,
        /// a different kind gives null, and end of input gives true.
        /// </summary>
        private bool? ContinueIfMatchToken(ref Cursor<Token> cursor, int matchTokenKind = -1)
        {
            if (matchTokenKind == -1)
            {
                return null;
            }

            Token current = GetCurrentToken(ref cursor, out int position);
            if (current != null)
            {
                cursor.Reset(position);
                if (matchTokenKind == current.kind)
                {
                    return true;
                }

                return null;
            }

            return true;
        }

        /// <summary>
        /// The optional backslash becomes a BackSlash punctuator cast to Option, and the right-hand
        /// side is wrapped with Option.New.
        /// </summary>
        protected PyAssignName CreateAssignName(PyName name, Token colon, PyTypeHint typeHint, Token backSlash, PyAssignAnnotatedRhs assignAnnotated)
        {
            return new PyAssignName(name,
                                    ToAtom(colon, Punctuator.Colon),
                                    typeHint,
                                    (Option<PyPunctuator>)ToAtom(backSlash, Punctuator.BackSlash),
                                    Option.New(assignAnnotated));
        }

        /// <summary>
        /// Keeps both parentheses and the colon as punctuator atoms, so a parenthesized annotated
        /// target keeps its source punctuation.
        /// </summary>
        protected PyAssignSingle CreateAssignSingle(Token lPar, PySingleTarget singleTarget, Token rPar, Token colon, PyTypeHint typeHint, PyAssignAnnotatedRhs assignAnnotatedRhs)
        {
            return new PyAssignSingle(ToAtom(lPar, Punctuator.Lpar),
                                      singleTarget,
                                      ToAtom(rPar, Punctuator.Rpar),
                                      ToAtom(colon, Punctuator.Colon),
                                      typeHint,
                                      Option.New(assignAnnotatedRhs));
        }

        /// <summary>
        /// Same shape as CreateAssignSingle but for subscript or attribute targets, with no
        /// parentheses.
        /// </summary>
        protected PyAssignSingleSubs CreateAssignSingleSubs(PySingleSubscriptAttributeTarget singleSubsAttribTraget, Token colon, PyTypeHint typeHint, PyAssignAnnotatedRhs assignAnnotatedRhs)
        {
            return new PyAssignSingleSubs(singleSubsAttribTraget,
                                          ToAtom(colon, Punctuator.Colon),
                                          typeHint,
                                          Option.New(assignAnnotatedRhs));
        }

        /// <summary>
        /// Each element holds one target list and its '=', so chained assignments such as a = b = 1
        /// become one sequence before the shared right-hand side.
        /// </summary>
        protected PyAssignStar CreateAssignStar(IList<PyStarTargetsAssign> starTargetsAssign, PyAnnotatedRhs annotatedRhs)
        {
            return new PyAssignStar(SequenceExt.ToSeq(starTargetsAssign), annotatedRhs);
        }

        /// <summary>
        /// Stores the target, the augmented operator node and the right-hand side unchanged.
        /// </summary>
        protected PyAssignAugAssign CreateAssignAugAssign(PySingleTarget singleTarget, PyAugAssign augAssing, PyAnnotatedRhs annotatedRhs)
        {
            return new PyAssignAugAssign(singleTarget, augAssing, annotatedRhs);
        }

        /// <summary>
        /// Interleaves the small statements with the semicolon tokens, each converted by
        /// ToSemiColon. The optional trailing semicolon is kept apart.
        /// </summary>
        protected PySimpleStat CreateSimpleStat(IList<PySmallStat> smallStats, IList<Token> semiColons, PySemiColon semiColon)
        {
            return new PySimpleStat(ToKeywordSeq<PySmallStat, PySemiColon>(smallStats, semiColons, new Func<Token, PySemiColon>(ToSemiColon)),
                                    Option.New(semiColon));
        }

        /// <summary>
        /// The '=' token becomes an Operator.Assign atom in front of the annotated right-hand side.
        /// </summary>
        protected PyAssignAnnotatedRhs CreateAssignAnnotatedRhs(Token assign, PyAnnotatedRhs annotatedRhs)
        {
            return new PyAssignAnnotatedRhs(ToAtom(assign, Operator.Assign), annotatedRhs);
        }

        /// <summary>
        /// Either backslash may be absent; each becomes an optional BackSlash punctuator around the
        /// '=' atom.
        /// </summary>
        protected PyStarTargetsAssign CreateStarTargetsAssign(PyStarTargets starTargets, Token backSlash1, Token assign, Token backSlash2)
        {
            return new PyStarTargetsAssign(starTargets,
                                           (Option<PyPunctuator>)ToAtom(backSlash1, Punctuator.BackSlash),
                                           ToAtom(assign, Operator.Assign),
                                           (Option<PyPunctuator>)ToAtom(backSlash2, Punctuator.BackSlash));
        }

        /// <summary>
        /// Wraps a yield expression so it can stand as an annotated right-hand side.
        /// </summary>
        protected PyAnnotatedYield CreateAnnotatedYield(PyYieldExpr yieldExpr)
        {
            return new PyAnnotatedYield(yieldExpr);
        }

        /// <summary>
        /// Keeps only the token's atom metadata; the semicolon node holds no text of its own.
        /// </summary>
        protected PySemiColon CreateSemiColon(Token semiColon)
        {
            return new PySemiColon(ref CreateAtomMetadata(semiColon, out AtomMetadata metadata));
        }

        /// <summary>
        /// Wraps starred expressions so they can stand as an annotated right-hand side.
        /// </summary>
        protected PyAnnotatedStars CreateAnnotatedStars(PyStarExprs starExprs)
        {
            return new PyAnnotatedStars(starExprs);
        }

        /// <summary>
        /// ToAssignOp converts the operator token before it is wrapped in the augmented-assignment
        /// node.
        /// </summary>
        protected PyAugAssign CreateAugAssign(Token assignOperator)
        {
            return new PyAugAssign(ToAssignOp(assignOperator));
        }

        #endregion
    }
}
