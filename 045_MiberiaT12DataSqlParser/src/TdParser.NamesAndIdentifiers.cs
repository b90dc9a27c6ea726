/*
 * Parses identifiers and names for the dialect parser: identifier tokens of several kinds, single
 * and dotted name sequences, name expressions, and the AS OF time option of a table factor. Every
 * rule uses one backtracking pattern. It allocates a cursor over the input fragment, records the
 * root index and saves a mark, then hands a child fragment to a sub-rule. On failure it rolls back
 * to the mark; on success it runs Sync, Commit and SyncParent and returns the node. Alternatives
 * run in a fixed order with Reset(rootIndex) between them, the first success wins, and failure is
 * returned as null. T12Ident feeds T12IdentName, which IdentNameOrCompoundName tries as its last
 * form, and T12NameSeq repeats that across separators for Name.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
using ReferenceFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {
        /// <summary>
        /// Matches AS, OF and a time value, trying four value forms in order: DatetimeLiteral,
        /// DateTimeValueFunction, SubQuery, then any Expression. Each alternative starts again from
        /// the fragment start after Reset, so AS and OF are re-read for every form tried. Because
        /// the first success returns, input that more than one form would accept is built by the
        /// earliest of them. A subquery goes into the fourth argument of CreateTimeOptionAsOf, and
        /// the other three forms share the third. Returns null when no form matches.
        /// </summary>
        protected virtual TdTimeOptionAsOf TableFactorTimeOptionAsOf(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            // Stays 0 if allocation fails, so the Reset calls below then use index 0.
            int rootIndex = 0;
            Token asToken;
            Token ofToken;
            Fragment<Token> fragment;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // MoveNext returning false means no token is left, and the branch falls through to
                // the Reset below.
                if (cursor.c.MoveNext())
                {
                    // A null token counts as a mismatch, and MλFailed is still reported with it.
                    if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._AS, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        asToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._OF, this, default(RObjectType)))
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                ofToken = cursor.c.Value;
                                // Mark after OF so that a failed value parse rolls back only the
                                // value's tokens, before Reset abandons the whole branch.
                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                SqlLiteralExpr literal = this.DatetimeLiteral(in fragment);
                                if (ReferenceFailTest.MλIsFail<SqlLiteralExpr>(literal))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    // Sync, Commit and SyncParent form the success half of the
                                    // Save above, and every rule in this file runs them in this
                                    // order before returning a node.
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    cursor.c.SyncParent();
                                    return CreateTimeOptionAsOf(asToken, ofToken, literal, null, null);
                                }
                            }
                        }
                    }
                }
            }

            // Return to the fragment start so the next form re-reads AS from the first token.
            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._AS, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        asToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._OF, this, default(RObjectType)))
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                ofToken = cursor.c.Value;
                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                // Second form: a datetime value function takes the place of the
                                // literal in the same argument slot.
                                SqlDateTimeValueFunction valueFunction = this.DateTimeValueFunction(in fragment);
                                if (ReferenceFailTest.MλIsFail<SqlDateTimeValueFunction>(valueFunction))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    cursor.c.SyncParent();
                                    return CreateTimeOptionAsOf(asToken, ofToken, valueFunction, null, null);
                                }
                            }
                        }
                    }
                }
            }

            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._AS, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        asToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._OF, this, default(RObjectType)))
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                ofToken = cursor.c.Value;
                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                // Third form: the subquery is passed in its own slot, and the
                                // value slot is left null.
                                SqlSubQuery subQuery = this.SubQuery(in fragment);
                                if (ReferenceFailTest.MλIsFail<SqlSubQuery>(subQuery))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    cursor.c.SyncParent();
                                    return CreateTimeOptionAsOf(asToken, ofToken, null, subQuery, null);
                                }
                            }
                        }
                    }
                }
            }

            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._AS, this, default(RObjectType)))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        asToken = cursor.c.Value;
                        if (cursor.c.MoveNext())
                        {
                            if (cursor.c.Value == null || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._OF, this, default(RObjectType)))
                            {
                                this.MλFailed(cursor.c.Value);
                            }
                            else
                            {
                                this.MλMatched(cursor.c.Value);
                                ofToken = cursor.c.Value;
                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                // Last form: any expression. Because the narrower forms run first
                                // and return on success, their inputs are never built through this
                                // branch.
                                SqlExpr expression = this.Expression(in fragment);
                                if (ReferenceFailTest.MλIsFail<SqlExpr>(expression))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    cursor.c.SyncParent();
                                    return CreateTimeOptionAsOf(asToken, ofToken, expression, null, null);
                                }
                            }
                        }
                    }
                }
            }

            // All four forms failed, so the cursor is reset and null tells the caller no time
            // option is present.
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Reads one token and accepts it if it matches any of seven identifier token kinds, from
        /// _IDENT through _QUOTEDMULTILINEIDENTIFIER. The same current token is tested against each
        /// kind in turn without moving the cursor, and MλMatched or MλFailed is reported for every
        /// test made. Returns the token itself rather than a name node, and callers wrap it.
        /// Returns null when the fragment is empty or no kind matches.
        /// </summary>
        protected virtual Token T12Ident(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            // Each later test runs only while this is false, so the first matching kind in the
            // listed order wins.
            bool matched = false;

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // An empty fragment fails at once, with no kind tested.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }

                // Mark before the tests so the failure path can roll back the token read by
                // MoveNext.
                cursor.c.Save();
                matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._IDENT, this, default(RObjectType));
                if (matched)
                {
                    this.MλMatched(cursor.c.Value);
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

            if (!matched)
            {
                // The dialect-specific kinds come from this parser's Tokens class, and the rest
                // come from the ANSI token set.
                matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._TRIPLEQUOTEDIDENTIFIER, this, default(RObjectType));
                if (matched)
                {
                    this.MλMatched(cursor.c.Value);
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }

            if (!matched)
            {
                matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._DOLLARIDENT, this, default(RObjectType));
                if (matched)
                {
                    this.MλMatched(cursor.c.Value);
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }

            if (!matched)
            {
                matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._DOLLARBRACEIDENTIFIER, this, default(RObjectType));
                if (matched)
                {
                    this.MλMatched(cursor.c.Value);
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }

            if (!matched)
            {
                matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(Tokens._ATIDENT, this, default(RObjectType));
                if (matched)
                {
                    this.MλMatched(cursor.c.Value);
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }

            if (!matched)
            {
                matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._QUOTEDIDENTIFIER, this, default(RObjectType));
                if (matched)
                {
                    this.MλMatched(cursor.c.Value);
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }

            if (!matched)
            {
                matched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._QUOTEDMULTILINEIDENTIFIER, this, default(RObjectType));
                if (matched)
                {
                    this.MλMatched(cursor.c.Value);
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                }
            }

            // The matched token is captured before SyncParent and returned as it is.
            if (matched)
            {
                Token ident = cursor.c.Value;
                cursor.c.SyncParent();
                return ident;
            }

            // No kind matched: undo the read and reset to the fragment start.
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Tries AtNameExpr first. Only if that fails does the base name-expression rule run, on
        /// the original fragment s and from its start after Reset.
        /// </summary>
        protected override SqlExpr NameExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            // If allocation fails, the AtNameExpr attempt is skipped and the base rule still runs.
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                TdAtNameExpr atName = this.AtNameExpr(in fragment);
                if (ReferenceFailTest.MλIsFail<TdAtNameExpr>(atName))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return atName;
                }
            }

            // Reset before delegating so the base rule sees the fragment as it was on entry.
            cursor.c.Reset(rootIndex);
            return base.NameExpr(in s);
        }

        /// <summary>
        /// Tries a DynamicSqlVarRefName first, then a separated sequence of name parts built by
        /// CreateNameSeq. forbidden holds token kind numbers that may not act as a plain
        /// identifier, and it passes down unchanged through T12NameSeq to each part. Returns null
        /// when neither form matches, with no fallback to the base rule.
        /// </summary>
        protected override SqlName Name(in Fragment<Token> s, HashSet<int> forbidden)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SqlDynamicSqlVarRefName varRefName = this.DynamicSqlVarRefName(in fragment);
                if (ReferenceFailTest.MλIsFail<SqlDynamicSqlVarRefName>(varRefName))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return varRefName;
                }
            }

            // Back to the start so the name sequence is read from the first token.
            cursor.c.Reset(rootIndex);

            IList<SqlName> names = null;
            IList<Token> dots = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                // T12NameSeq reports success as true and failure as null through a bool?, so this
                // uses the nullable fail test, and names and dots are used only after success.
                if (!NullableFailTest.MλIsFail<bool>(this.T12NameSeq(in fragment, out names, out dots, forbidden)))
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    // For a.b.c, names holds three parts and dots holds the two separator tokens.
                    return CreateNameSeq(names, dots);
                }

                cursor.c.Rollback();
            }

            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses one or more name parts joined by dot or double-dot tokens and returns them in two
        /// parallel lists. The first part is added alone. Each later part is added together with
        /// the separator before it, or both lists are cut back, so names ends one longer than dots,
        /// and dots stays null for a single part. Returns true on success and null if the first
        /// part fails, in which case both lists stay null. Example: for a.b..c followed by a comma,
        /// names gets a, b, c and dots gets the dot and the double-dot token, and the comma is left
        /// unread.
        /// </summary>
        protected bool? T12NameSeq(in Fragment<Token> s, out IList<SqlName> names, out IList<Token> dots, HashSet<int> forbidden)
        {
            names = null;
            dots = null;
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            // Holds the last accepted separator, and it is restored when an attempted continuation
            // fails.
            Token separator = null;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                // The first part is required; if it fails, the method fails.
                SqlName firstName = this.IdentNameOrCompoundName(in fragment, forbidden);
                if (ReferenceFailTest.MλIsFail<SqlName>(firstName))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    MatcherOps.AddBinding<SqlName, SqlName>(ref names, firstName);
                    // Each pass tries to extend the sequence by one separator and one part, and it
                    // exits at the end of input or on the first failed continuation.
                    while (true)
                    {
                        // Mark before reading a possible separator so the Rollback after the loop
                        // can hand it back unread.
                        cursor.c.Save();
                        if (!cursor.c.MoveNext())
                        {
                            break;
                        }

                        Token previousSeparator = separator;
                        // Limits the inner loop to two separator kinds: the dot is tried first,
                        // then the double dot.
                        bool doubleDotTried = false;
                        bool continued = false;
                        bool separatorMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._DOT, this, default(RObjectType));
                        if (separatorMatched)
                        {
                            this.MλMatched(cursor.c.Value);
                        }
                        else
                        {
                            this.MλFailed(cursor.c.Value);
                        }

                        while (true)
                        {
                            if (separatorMatched)
                            {
                                separator = cursor.c.Value;
                                (int dotCount, int nameCount) saved = (dots == null ? 0 : dots.Count, names == null ? 0 : names.Count);
                                cursor.c.Save();
                                fragment = cursor.c.CreateFragment();
                                SqlName nextName = this.IdentNameOrCompoundName(in fragment, forbidden);
                                if (ReferenceFailTest.MλIsFail<SqlName>(nextName))
                                {
                                    cursor.c.Rollback();
                                }
                                else
                                {
                                    cursor.c.Sync();
                                    cursor.c.Commit();
                                    MatcherOps.AddBinding<SqlName, SqlName>(ref names, nextName);
                                    // The part and its separator are recorded as a pair, and
                                    // continued tells the outer loop to try another pass.
                                    if (!ReferenceFailTest.MλIsFail<Token>(separator))
                                    {
                                        MatcherOps.AddBinding<Token, Token>(ref dots, separator);
                                        cursor.c.Commit();
                                        continued = true;
                                        break;
                                    }
                                }

                                // Reached only when no pair was recorded, so anything added in
                                // this attempt is dropped.
                                MatcherOps.SetLength<Token>(dots, saved.dotCount);
                                MatcherOps.SetLength<SqlName>(names, saved.nameCount);
                            }

                            // Both separator kinds have been tried, so stop.
                            if (doubleDotTried)
                            {
                                break;
                            }

                            doubleDotTried = true;
                            // Second try: the cursor's current token is tested as a double dot.
                            separatorMatched = cursor.c.Value != null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._DOUBLEDOT, this, default(RObjectType));
                            if (separatorMatched)
                            {
                                this.MλMatched(cursor.c.Value);
                            }
                            else
                            {
                                this.MλFailed(cursor.c.Value);
                                break;
                            }
                        }

                        // No part followed a separator: restore the previous separator and end the
                        // sequence.
                        if (!continued)
                        {
                            separator = previousSeparator;
                            break;
                        }
                    }

                    // Undoes the last Save, so the token that ended the sequence is not consumed,
                    // and the caller reads it next.
                    cursor.c.Rollback();
                    cursor.c.SyncParent();
                    return true;
                }
            }

            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Reads one name part, trying UnicodeCharacterName, then CompoundName, then T12IdentName,
        /// with Reset between them so each starts from the same token. forbidden is passed only to
        /// the last form, and the first two run without it. Returns the first match, or null.
        /// </summary>
        protected SqlName IdentNameOrCompoundName(in Fragment<Token> s, HashSet<int> forbidden)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                TdUnicodeCharacterName unicodeName = this.UnicodeCharacterName(in fragment);
                if (ReferenceFailTest.MλIsFail<TdUnicodeCharacterName>(unicodeName))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return unicodeName;
                }
            }

            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                TdCompoundName compoundName = this.CompoundName(in fragment);
                if (ReferenceFailTest.MλIsFail<TdCompoundName>(compoundName))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return compoundName;
                }
            }

            cursor.c.Reset(rootIndex);

            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                fragment = cursor.c.CreateFragment();
                SqlName identName = this.T12IdentName(in fragment, forbidden);
                if (ReferenceFailTest.MλIsFail<SqlName>(identName))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return identName;
                }
            }

            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Wraps a token from T12Ident in a simple name unless the token's kind is in forbidden,
        /// and a null set refuses nothing. When the kind is listed, the method resets and returns
        /// null, so the caller sees no match.
        /// </summary>
        protected SqlName T12IdentName(in Fragment<Token> s, HashSet<int> forbidden)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                Token ident = this.T12Ident(in fragment);
                if (ReferenceFailTest.MλIsFail<Token>(ident))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // Only the token's own kind number is checked, so identifier kinds not in the
                    // set still pass.
                    if (forbidden == null || !forbidden.Contains(ident.kind))
                    {
                        cursor.c.SyncParent();
                        return CreateSimpleName(ident);
                    }
                }
            }

            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Reads a token through T12Ident as T12IdentName does, but with no forbidden check, and
        /// CreateIdentNameOption wraps the simple name into an option node. Returns null when
        /// T12Ident fails.
        /// </summary>
        protected TdOption T12IdentNameOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                Token ident = this.T12Ident(in fragment);
                if (ReferenceFailTest.MλIsFail<Token>(ident))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return this.CreateIdentNameOption(CreateSimpleName(ident));
                }
            }

            cursor.c.Reset(rootIndex);
            return null;
        }
    }
}
