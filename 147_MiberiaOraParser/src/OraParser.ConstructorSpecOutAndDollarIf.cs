/*
 * Parses a parenthesized constructor parameter spec that may start with a SELF IN OUT type prefix,
 * and a $IF conditional block with its $ELSIF and $ELSE branches, as hand-unrolled backtracking
 * matchers over a token cursor. Each method allocates a cursor from the incoming fragment and
 * matches tokens one at a time. It runs sub-rules on fragments created at saved cursor points,
 * commits on success and rolls back on failure. In ConstructorSpecOutDefinition and DollarIfStat,
 * bit 1 of flags records whether the single optional part can still be dropped, which allows one
 * restore-and-retry. Each method resets to its root index and returns null on failure; on success
 * it calls SyncParent and builds the node. DollarIfStat calls DollarElseIf repeatedly and
 * DollarElse once.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using AnyTypeFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
namespace Miberia.Ora.Parser {
    public partial class OraParser: SqlParser {
        /// <summary>
        /// Matches LPAR, an optional prefix SELF IN OUT type COMMA, a parameter declaration list
        /// separated by COMMA, and RPAR. For '( SELF IN OUT t , x ... )' the prefix is taken. For
        /// '( x ... )' SELF fails, so Retry restores the cursor to just after LPAR and the list is
        /// parsed from x. Null is returned when neither path reaches RPAR.
        /// </summary>
        protected virtual OraConstructorSpecOutDefinition ConstructorSpecOutDefinition(in Fragment<Token> s) {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            // Bit 1 set means the prefix can no longer be dropped and retried. It is set when no
            // token follows LPAR, or once Retry has already dropped the prefix.
            uint flags = 0;
            int rootIndex = 0;
            Token lpar = null;
            Token self = null;
            Token inToken = null;
            Token outToken = null;
            SqlDataType typeResult = null;
            SqlDataType dataType = null;
            Token comma = null;
            IList<SqlParameterDeclaration> parameters = null;
            IList<Token> separators = null;
            Token rpar = null;
            // Holds the prefix fields as they were before the prefix was tried; Retry copies them
            // back so a half-matched prefix leaves no tokens in the built node.
            cz<Token, SqlDataType, Token, Token, Token> savedOptional = null;
            if (!(s.MλAlloc(ref c))) {
                goto Reset;
            }
            rootIndex = c.c.RootIndex;
            if (!(c.c.MoveNext())) {
                goto Reset;
            }
            bool b0;
            // A null token counts as a mismatch, and the matcher is never called on it; the same
            // guard precedes every token test in this file.
            if (c.c.Value == null) {
                var _ = (Object)(Miberia.AnsiSql.Parser.Tokens._LPAR);
                b0 = false;
            } else {
                b0 = c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType));
            }
            if (!(b0)) {
                MλFailed(c.c.Value);
                goto Reset;
            }
            MλMatched(c.c.Value);
            lpar = c.c.Value;
            // Marks the position right after LPAR, which Retry restores to when the prefix path
            // fails.
            c.c.Save();
            Fragment<Token> fragment;
            // With no token after LPAR, the prefix cannot start, so the flag is set and control
            // goes straight to the parameter list with no retry left.
            if (!(c.c.MoveNext())) {
                flags |= 1;
            } else {
                flags &= ~1U;
                savedOptional = new cz<Token, SqlDataType, Token, Token, Token>(comma, dataType, outToken, inToken, self);
                bool b1;
                if (c.c.Value == null) {
                    var _ = (Object)(Tokens._SELF);
                    b1 = false;
                } else {
                    b1 = c.c.Value.MλMatch<RObjectType>(Tokens._SELF, this, default(RObjectType));
                }
                if (!(b1)) {
                    MλFailed(c.c.Value);
                    // Any mismatch inside the prefix jumps to Retry, which abandons the whole
                    // prefix rather than just the failed piece.
                    goto Retry;
                }
                MλMatched(c.c.Value);
                self = c.c.Value;
                if (!(c.c.MoveNext())) {
                    goto Retry;
                }
                bool b2;
                if (c.c.Value == null) {
                    var _ = (Object)(Miberia.AnsiSql.Parser.Tokens._IN);
                    b2 = false;
                } else {
                    b2 = c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._IN, this, default(RObjectType));
                }
                if (!(b2)) {
                    MλFailed(c.c.Value);
                    goto Retry;
                }
                MλMatched(c.c.Value);
                inToken = c.c.Value;
                if (!(c.c.MoveNext())) {
                    goto Retry;
                }
                bool b3;
                if (c.c.Value == null) {
                    var _ = (Object)(Miberia.AnsiSql.Parser.Tokens._OUT);
                    b3 = false;
                } else {
                    b3 = c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._OUT, this, default(RObjectType));
                }
                if (!(b3)) {
                    MλFailed(c.c.Value);
                    goto Retry;
                }
                MλMatched(c.c.Value);
                outToken = c.c.Value;
                // The type is parsed on a fragment from this saved point; if it fails, Rollback
                // discards that save and the prefix is abandoned.
                c.c.Save();
                fragment = c.c.CreateFragment();
                typeResult = Type(ref fragment);
                if (AnyTypeFail.MλIsFail(typeResult)) {
                    c.c.Rollback();
                    goto Retry;
                }
                c.c.Sync();
                c.c.Commit();
                dataType = typeResult;
                if (!(c.c.MoveNext())) {
                    goto Retry;
                }
                bool b4;
                if (c.c.Value == null) {
                    var _ = (Object)(Miberia.AnsiSql.Parser.Tokens._COMMA);
                    b4 = false;
                } else {
                    b4 = c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType));
                }
                // Without the COMMA the prefix fails as well, so '( SELF IN OUT t )' is retried as
                // a plain parameter list starting at SELF.
                if (!(b4)) {
                    MλFailed(c.c.Value);
                    goto Retry;
                }
                MλMatched(c.c.Value);
                comma = c.c.Value;
            }
// Reached directly after a matched prefix, when nothing follows LPAR, or from Retry with the
// prefix dropped.
ParameterList:
            c.c.Save();
            fragment = c.c.CreateFragment();
            // Seq takes ParameterDeclaration as the item rule and COMMA as the separator, and
            // fills parameters and separators; a failed list rolls back and goes to Retry.
            if (NullableFail.MλIsFail(Seq<SqlParameterDeclaration, OraParser>(this, ref fragment, (OraParser p, Fragment<Token> s2) => p.ParameterDeclaration(ref s2), Miberia.AnsiSql.Parser.Tokens._COMMA, ref parameters, ref separators, false, 1, int.MaxValue))) {
                c.c.Rollback();
                goto Retry;
            }
            c.c.Sync();
            c.c.Commit();
            // A missing or different closing token also falls through to Retry.
            if (c.c.MoveNext()) {
                bool b5;
                if (c.c.Value == null) {
                    var _ = (Object)(Miberia.AnsiSql.Parser.Tokens._RPAR);
                    b5 = false;
                } else {
                    b5 = c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType));
                }
                if (!(b5)) {
                    MλFailed(c.c.Value);
                } else {
                    MλMatched(c.c.Value);
                    rpar = c.c.Value;
                    goto Matched;
                }
            }
// Allows at most one retry. The flag is clear only when the prefix path was attempted, and it is
// set here before re-parsing from after LPAR with the saved fields restored.
Retry:
            if ((flags & 1) == 0) {
                c.c.Restore();
                flags |= 1;
                comma = savedOptional.comma;
                dataType = savedOptional.dataType;
                outToken = savedOptional.outTk;
                inToken = savedOptional.inTk;
                self = savedOptional.self;
                goto ParameterList;
            }
            // On the second failure the saved point is discarded and the cursor is reset to where
            // this rule began.
            c.c.Rollback();
Reset:
            c.c.Reset(rootIndex);
            return (null);
// The list is built with null in its first and last arguments, while lpar and rpar are passed to
// this node directly.
Matched:
            c.c.SyncParent();
            return (CreateConstructorSpecOutDefinition(lpar, self, inToken, outToken, dataType, comma, CreateParameterList(null, parameters, separators, null), rpar));
        }
        /// <summary>
        /// Matches $IF, an expression, $THEN, zero or more statements, zero or more $ELSIF
        /// branches, an optional $ELSE branch and $END. The else branch is the only backtracking
        /// point. If DollarElse fails, or succeeds but no $END follows, the cursor is restored to
        /// before the else attempt and $END is tried there once. For '$IF c $THEN s1 $ELSIF d $THEN
        /// s2 $END' this collects one statement and one elsif, leaves the else branch null, and
        /// ends at $END.
        /// </summary>
        protected virtual OraDollarIfStatement DollarIfStat(in Fragment<Token> s) {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            uint flags = 0;
            int rootIndex = 0;
            Token ifToken = null;
            SqlExpr expression = null;
            SqlExpr condition = null;
            Token thenToken = null;
            ISqlStatement statement = null;
            IList<ISqlStatement> statements = null;
            OraDollarElsif elsif = null;
            IList<OraDollarElsif> elsifs = null;
            OraDollarElse elseResult = null;
            OraDollarElse elseBranch = null;
            Token endToken = null;
            // The else branch as it was before DollarElse is tried; Retry puts it back so a
            // rejected else path is not kept in the node.
            OraDollarElse savedElse = elseBranch;
            // Item counts kept after each loop; SetLength cuts each list back to its count once
            // its loop ends.
            int elsifCount = 0;
            int statementCount = 0;
            if (!(s.MλAlloc(ref c))) {
                goto Retry;
            }
            rootIndex = c.c.RootIndex;
            if (!(c.c.MoveNext())) {
                goto Reset;
            }
            bool b0;
            if (c.c.Value == null) {
                var _ = (Object)(Tokens._DOLLAR_IF);
                b0 = false;
            } else {
                b0 = c.c.Value.MλMatch<RObjectType>(Tokens._DOLLAR_IF, this, default(RObjectType));
            }
            if (!(b0)) {
                MλFailed(c.c.Value);
                goto Reset;
            }
            MλMatched(c.c.Value);
            ifToken = c.c.Value;
            // The condition is parsed on a fragment from this saved point; if it fails, the save
            // is rolled back and the whole statement fails with no retry.
            c.c.Save();
            Fragment<Token> fragment = c.c.CreateFragment();
            expression = Expression(ref fragment);
            if (AnyTypeFail.MλIsFail(expression)) {
                c.c.Rollback();
                goto Reset;
            }
            c.c.Sync();
            c.c.Commit();
            condition = expression;
            if (!(c.c.MoveNext())) {
                goto Reset;
            }
            bool b1;
            if (c.c.Value == null) {
                var _ = (Object)(Tokens._DOLLAR_THEN);
                b1 = false;
            } else {
                b1 = c.c.Value.MλMatch<RObjectType>(Tokens._DOLLAR_THEN, this, default(RObjectType));
            }
            if (!(b1)) {
                MλFailed(c.c.Value);
                goto Reset;
            }
            MλMatched(c.c.Value);
            thenToken = c.c.Value;
            statementCount = statements == null ? 0 : statements.Count;
            // Collects statements until LanguageStatement fails. The failed attempt is rolled
            // back, so its tokens stay available for the elsif and else parts, and zero statements
            // is accepted.
            while (true) {
                c.c.Save();
                fragment = c.c.CreateFragment();
                // Passes the default follow set, whereas DollarElse passes ElseStatFollow for its
                // statements.
                statement = LanguageStatement(ref fragment, default(FollowSet));
                if (AnyTypeFail.MλIsFail(statement)) {
                    c.c.Rollback();
                    break;
                }

                c.c.Sync();
                c.c.Commit();
                MatcherOps.AddBinding(ref statements, statement);
                statementCount = statements == null ? 0 : statements.Count;
            }
            MatcherOps.SetLength(statements, statementCount);
            elsifCount = elsifs == null ? 0 : elsifs.Count;
            // Uses the same loop shape for $ELSIF branches: each successful DollarElseIf call adds
            // one branch, and none at all is accepted.
            while (true) {
                c.c.Save();
                fragment = c.c.CreateFragment();
                elsif = DollarElseIf(in fragment);
                if (AnyTypeFail.MλIsFail(elsif)) {
                    c.c.Rollback();
                    break;
                }

                c.c.Sync();
                c.c.Commit();
                MatcherOps.AddBinding(ref elsifs, elsif);
                elsifCount = elsifs == null ? 0 : elsifs.Count;
            }
            MatcherOps.SetLength(elsifs, elsifCount);
            // Outer saved point for the optional else branch; Retry restores to here, so $END is
            // then sought right after the last elsif or statement.
            c.c.Save();
            // Clearing the flag leaves exactly one retry, which drops the else branch.
            flags &= ~1U;
            savedElse = elseBranch;
            c.c.Save();
            fragment = c.c.CreateFragment();
            elseResult = DollarElse(in fragment);
            // A missing $ELSE is not an error here: Rollback discards the inner save and Retry
            // then looks for $END from the outer one.
            if (AnyTypeFail.MλIsFail(elseResult)) {
                c.c.Rollback();
                goto Retry;
            }
            c.c.Sync();
            c.c.Commit();
            elseBranch = elseResult;
// Reached after a matched else branch, or from Retry with the else branch dropped.
EndToken:
            if (c.c.MoveNext()) {
                bool b2;
                if (c.c.Value == null) {
                    var _ = (Object)(Tokens._DOLLAR_END);
                    b2 = false;
                } else {
                    b2 = c.c.Value.MλMatch<RObjectType>(Tokens._DOLLAR_END, this, default(RObjectType));
                }
                if (!(b2)) {
                    MλFailed(c.c.Value);
                } else {
                    MλMatched(c.c.Value);
                    endToken = c.c.Value;
                    goto Matched;
                }
            }
// With the flag clear, the else path has been tried, whether it matched or not, so the cursor is
// restored, the branch is dropped and $END is tried once more. With the flag set, the rule gives
// up.
Retry:
            if ((flags & 1) == 0) {
                flags |= 1;
                c.c.Restore();
                elseBranch = savedElse;
                goto EndToken;
            }
            c.c.Rollback();
Reset:
            c.c.Reset(rootIndex);
            return (null);
Matched:
            c.c.SyncParent();
            return (CreateDollarIfStatement(ifToken, condition, thenToken, statements, elsifs, elseBranch, endToken));
        }
        /// <summary>
        /// Matches $ELSIF, a condition expression, $THEN and zero or more statements. There is no
        /// optional part, so any mismatch drops out of the nested ifs to the reset and returns
        /// null. For '$ELSIF d $THEN $END' it returns a branch with no statements.
        /// </summary>
        protected virtual OraDollarElsif DollarElseIf(in Fragment<Token> s) {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token elsifToken = null;
            SqlExpr expression = null;
            SqlExpr condition = null;
            Token thenToken = null;
            ISqlStatement statement = null;
            IList<ISqlStatement> statements = null;
            int statementCount = 0;
            if (s.MλAlloc(ref c)) {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext()) {
                    bool b0;
                    if (c.c.Value == null) {
                        var _ = (Object)(Tokens._DOLLAR_ELSIF);
                        b0 = false;
                    } else {
                        b0 = c.c.Value.MλMatch<RObjectType>(Tokens._DOLLAR_ELSIF, this, default(RObjectType));
                    }
                    if (!(b0)) {
                        MλFailed(c.c.Value);
                    } else {
                        MλMatched(c.c.Value);
                        elsifToken = c.c.Value;
                        // The condition runs on a fragment from this saved point and is rolled
                        // back on failure, which leaves elsifToken set but unused because null is
                        // returned.
                        c.c.Save();
                        Fragment<Token> fragment = c.c.CreateFragment();
                        expression = Expression(ref fragment);
                        if (AnyTypeFail.MλIsFail(expression)) {
                            c.c.Rollback();
                        } else {
                            c.c.Sync();
                            c.c.Commit();
                            condition = expression;
                            if (c.c.MoveNext()) {
                                bool b1;
                                if (c.c.Value == null) {
                                    var _ = (Object)(Tokens._DOLLAR_THEN);
                                    b1 = false;
                                } else {
                                    b1 = c.c.Value.MλMatch<RObjectType>(Tokens._DOLLAR_THEN, this, default(RObjectType));
                                }
                                if (!(b1)) {
                                    MλFailed(c.c.Value);
                                } else {
                                    MλMatched(c.c.Value);
                                    thenToken = c.c.Value;
                                    statementCount = statements == null ? 0 : statements.Count;
                                    // Stops when LanguageStatement fails; that attempt is rolled
                                    // back, so the caller sees the token that ended the branch.
                                    while (true) {
                                        c.c.Save();
                                        fragment = c.c.CreateFragment();
                                        statement = LanguageStatement(ref fragment, default(FollowSet));
                                        if (AnyTypeFail.MλIsFail(statement)) {
                                            c.c.Rollback();
                                            break;
                                        }

                                        c.c.Sync();
                                        c.c.Commit();
                                        MatcherOps.AddBinding(ref statements, statement);
                                        statementCount = statements == null ? 0 : statements.Count;
                                    }
                                    MatcherOps.SetLength(statements, statementCount);
                                    goto Matched;
                                }
                            }
                        }
                    }
                }
            }

            // Reached by falling out of any failed step above.
            c.c.Reset(rootIndex);
            return (null);
Matched:
            c.c.SyncParent();
            return (CreateDollarElsif(elsifToken, condition, thenToken, statements));
        }
        /// <summary>
        /// Matches $ELSE followed by one or more statements, parsed with ElseStatFollow as the
        /// follow set. An $ELSE with no statement after it fails and returns null.
        /// </summary>
        protected virtual OraDollarElse DollarElse(in Fragment<Token> s) {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            // Bit 1 is set once a statement has been added; checking it after the loop is what
            // makes at least one statement required.
            uint flags = 0;
            int rootIndex = 0;
            Token elseToken = null;
            ISqlStatement statement = null;
            IList<ISqlStatement> statements = null;
            int statementCount = 0;
            if (s.MλAlloc(ref c)) {
                rootIndex = c.c.RootIndex;
                if (c.c.MoveNext()) {
                    bool b0;
                    if (c.c.Value == null) {
                        var _ = (Object)(Tokens._DOLLAR_ELSE);
                        b0 = false;
                    } else {
                        b0 = c.c.Value.MλMatch<RObjectType>(Tokens._DOLLAR_ELSE, this, default(RObjectType));
                    }
                    if (!(b0)) {
                        MλFailed(c.c.Value);
                    } else {
                        MλMatched(c.c.Value);
                        elseToken = c.c.Value;
                        flags &= ~1U;
                        statementCount = statements == null ? 0 : statements.Count;
                        while (true) {
                            c.c.Save();
                            Fragment<Token> fragment = c.c.CreateFragment();
                            // Unlike the $IF and $ELSIF loops, this one passes ElseStatFollow
                            // instead of the default follow set.
                            statement = LanguageStatement(ref fragment, ElseStatFollow);
                            if (AnyTypeFail.MλIsFail(statement)) {
                                c.c.Rollback();
                                break;
                            }

                            c.c.Sync();
                            c.c.Commit();
                            MatcherOps.AddBinding(ref statements, statement);
                            flags |= 1;
                            statementCount = statements == null ? 0 : statements.Count;
                        }
                        // When no statement was parsed, control falls through to the reset below
                        // and null is returned.
                        if ((flags & 1) != 0) {
                            MatcherOps.SetLength(statements, statementCount);
                            goto Matched;
                        }
                    }
                }
            }

            c.c.Reset(rootIndex);
            return (null);
Matched:
            c.c.SyncParent();
            return (CreateDollarElse(elseToken, statements));
        }
    }
}
