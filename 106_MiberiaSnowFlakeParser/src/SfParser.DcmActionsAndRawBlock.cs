/*
 * Recursive-descent rules for the DCM statement forms: AS COPY INTO, AS followed by a query, a
 * bare routine body, assignments, a limited SELECT with FROM and WHERE, and a raw Jinja block.
 * Each rule allocates a cursor over the fragment it is given and steps through tokens with
 * MoveNext. Every token test goes through AcceptToken, so the base parser is told about matches
 * and failures alike. A nested rule runs on a fragment made from the current cursor, between a
 * Save and either a Rollback on a fail result or a Sync and Commit on success. The rules nest as
 * DcmAsQuery to DcmSelect to DcmFrom to DcmWhere. Optional tails keep copies of their variables,
 * and when a tail does not match, the rule calls Restore and puts those copies back.
 */
#pragma warning disable IDE1006
namespace Miberia.SnowFlake.Parser {
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;
    using System.Collections.Generic;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Miberia.SnowFlake.Sql.Ast;
    using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
    using AnyMatch = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
    using NullableMatch = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

    /// <summary>
    /// Custom SnowFlake parser
    /// </summary>
    public partial class SfParser
            : SqlParser {

        /// <summary>
        /// Sends the test result to MλMatched or MλFailed and returns it unchanged. A chain of
        /// &amp;&amp; tests therefore stops at the first token that does not match, and that
        /// failure is still reported.
        /// </summary>
        private bool AcceptToken(Token token, bool matches) {
            if (matches) {
                MλMatched(token);
            } else {
                MλFailed(token);
            }
            return matches;
        }

        private SfDcmAsCopy DcmAsCopy(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            int root = 0;
            Token asToken = null;
            Token copyToken = null;
            Token intoToken = null;
            SqlName target = null;
            Token fromToken = null;
            Token stage = null;
            Token dot = null;
            SqlName path = null;
            (SqlName Path, Token Dot) saved = default;
            bool headFailed = false;
            bool optionalMatched = false;
            if (s.MλAlloc(ref c)) {
                root = c.c.RootIndex;
                // The three keywords must come in this order. Each assignment inside the chain
                // stores the token that was just accepted, for use when the node is built.
                if (c.c.MoveNext()
                    && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._AS, this, default))
                    && (asToken = c.c.Value) != null
                    && c.c.MoveNext()
                    && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._COPY_, this, default))
                    && (copyToken = c.c.Value) != null
                    && c.c.MoveNext()
                    && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._INTO, this, default))
                    && (intoToken = c.c.Value) != null) {
                    // Brackets the nested Name rule. A failure closes it with Rollback, and a
                    // success closes it with Sync then Commit.
                    c.c.Save();
                    Fragment<Token> fragment = c.c.CreateFragment();
                    SqlName parsedTarget = Name(ref fragment);
                    if (AnyMatch.MλIsFail(parsedTarget)) {
                        c.c.Rollback();
                        // A target that does not parse fails the whole rule. This differs from the
                        // path after the stage, which is optional.
                        headFailed = true;
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                        target = parsedTarget;
                        if (c.c.MoveNext()
                            && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._FROM_, this, default))
                            && (fromToken = c.c.Value) != null
                            && c.c.MoveNext()
                            && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._ATIDENT, this, default))
                            && (stage = c.c.Value) != null) {
                            // This Save is the point the later Restore pairs with when the
                            // optional path is not taken.
                            c.c.Save();
                            // If no token follows the stage, the statement counts as complete with
                            // no path. Dot and path stay null and the Restore below is skipped.
                            if (!c.c.MoveNext()) {
                                optionalMatched = true;
                            } else {
                                // Both path and dot are still null here, so a failed tail writes
                                // nulls back over them.
                                saved = (path, dot);
                                if (AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._DOT, this, default))) {
                                    // The dot is stored before the path name is parsed. If that
                                    // name then fails, optionalMatched stays false and the restore
                                    // below clears the dot again.
                                    dot = c.c.Value;
                                    c.c.Save();
                                    fragment = c.c.CreateFragment();
                                    SqlName parsedPath = Name(ref fragment);
                                    if (AnyMatch.MλIsFail(parsedPath)) {
                                        c.c.Rollback();
                                    } else {
                                        c.c.Sync();
                                        c.c.Commit();
                                        path = parsedPath;
                                        optionalMatched = true;
                                    }
                                }
                            }
                        } else {
                            headFailed = true;
                        }
                    }
                } else {
                    headFailed = true;
                }
            } else {
                headFailed = true;
            }
            // Covers a missing keyword, a failed target, or a missing FROM or stage. The cursor
            // goes back to the root index and the caller gets null.
            if (headFailed) {
                c.c.Reset(root);
                return null;
            }
            // Reached when the token after the stage is not a dot, or when the name after the dot
            // fails. For `AS COPY INTO t FROM @s WHERE`, Restore runs and the node is built with a
            // null dot and path.
            if (!optionalMatched) {
                c.c.Restore();
                path = saved.Path;
                dot = saved.Dot;
            }
            // SyncParent is the step before building the node, and it runs only on a successful
            // parse.
            c.c.SyncParent();
            return CreateDcmAsCopy(asToken, copyToken, intoToken, target, fromToken, stage, dot, path);
        }

        /// <summary>
        /// Parses AS followed by a DcmSelect. A missing AS or a failed select both lead to Reset
        /// and null.
        /// </summary>
        private SfDcmAsQuery DcmAsQuery(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            int root = 0;
            Token asToken = null;
            SfDcmSelect query = null;
            if (s.MλAlloc(ref c)) {
                root = c.c.RootIndex;
                if (c.c.MoveNext()
                    && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._AS, this, default))) {
                    asToken = c.c.Value;
                    c.c.Save();
                    Fragment<Token> fragment = c.c.CreateFragment();
                    SfDcmSelect parsedQuery = DcmSelect(in fragment);
                    if (AnyMatch.MλIsFail(parsedQuery)) {
                        c.c.Rollback();
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                        query = parsedQuery;
                        c.c.SyncParent();
                        return CreateDcmAsQuery(asToken, query);
                    }
                }
            }
            c.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Wraps RoutineBody with no keyword in front. The node is built only when the body parses.
        /// Otherwise the cursor is reset and null is returned.
        /// </summary>
        private SfDcmAsRoutine DcmAsRoutine(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            int root = 0;
            SqlRoutineBody body = null;
            if (s.MλAlloc(ref c)) {
                root = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> fragment = c.c.CreateFragment();
                SqlRoutineBody parsedBody = RoutineBody(ref fragment);
                if (AnyMatch.MλIsFail(parsedBody)) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    body = parsedBody;
                    c.c.SyncParent();
                    return CreateDcmAsRoutine(body);
                }
            }
            c.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Tries two alternatives in order. The first is `START = expression`, which builds a start
        /// assignment. The second is `name = expression`, which builds a general assignment.
        /// </summary>
        private SfDcmAssignment DcmAssignment(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            int root = 0;
            Token startToken = null;
            Token startEquals = null;
            SqlExpr startValue = null;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref c)) {
                root = c.c.RootIndex;
                // START and the equals sign must be adjacent. The expression after them is parsed
                // as a nested rule.
                if (c.c.MoveNext()
                    && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._START, this, default))
                    && (startToken = c.c.Value) != null
                    && c.c.MoveNext()
                    && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default))
                    && (startEquals = c.c.Value) != null) {
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    SqlExpr parsedStart = Expression(ref fragment);
                    if (AnyMatch.MλIsFail(parsedStart)) {
                        c.c.Rollback();
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                        startValue = parsedStart;
                        c.c.SyncParent();
                        return CreateDcmStartAssignment(startToken, startEquals, startValue);
                    }
                }
            }
            // The START attempt failed, so the cursor goes back to the root and the fragment is
            // allocated again. For `x = 1`, the START test fails on `x`, and the name form then
            // reads from `x`. START is tried first, so input matching `START = expression` never
            // reaches the name form.
            c.c.Reset(root);
            SqlName name = null;
            Token equals = null;
            SqlExpr value = null;
            if (s.MλAlloc(ref c)) {
                root = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                SqlName parsedName = Name(ref fragment);
                if (AnyMatch.MλIsFail(parsedName)) {
                    c.c.Rollback();
                } else {
                    c.c.Sync();
                    c.c.Commit();
                    name = parsedName;
                    // The equals sign is required after the name. Without it, the code falls
                    // through to Reset and returns null.
                    if (c.c.MoveNext()
                        && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default))) {
                        equals = c.c.Value;
                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        SqlExpr parsedValue = Expression(ref fragment);
                        if (AnyMatch.MλIsFail(parsedValue)) {
                            c.c.Rollback();
                        } else {
                            c.c.Sync();
                            c.c.Commit();
                            value = parsedValue;
                            c.c.SyncParent();
                            return CreateDcmAssignment(name, equals, value);
                        }
                    }
                }
            }
            c.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Parses `SELECT *` or `SELECT expr, expr, ...`, each with an optional DcmFrom. The star
        /// form is tried first, and the list form is the fallback.
        /// </summary>
        private SfDcmSelect DcmSelect(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            int root = 0;
            Token selectToken = null;
            Token starToken = null;
            SfDcmFrom from = null;
            // Both savedFrom and from start as null, so an unmatched FROM leaves from null.
            SfDcmFrom savedFrom = from;
            Fragment<Token> fragment;
            bool headFailed = false;
            bool fromMatched = false;
            if (s.MλAlloc(ref c)) {
                root = c.c.RootIndex;
                if (c.c.MoveNext()
                    && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._SELECT, this, default))
                    && (selectToken = c.c.Value) != null
                    && c.c.MoveNext()
                    && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._TIMES, this, default))
                    && (starToken = c.c.Value) != null) {
                    // Two Saves are taken here. The first pairs with the Restore used when FROM is
                    // absent. The second brackets the DcmFrom call.
                    c.c.Save();
                    savedFrom = from;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    SfDcmFrom parsedFrom = DcmFrom(in fragment);
                    if (AnyMatch.MλIsFail(parsedFrom)) {
                        c.c.Rollback();
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                        from = parsedFrom;
                        fromMatched = true;
                    }
                } else {
                    headFailed = true;
                }
            } else {
                headFailed = true;
            }
            // The star form succeeds with or without a FROM. Only SELECT and the star are
            // required.
            if (!headFailed) {
                if (!fromMatched) {
                    c.c.Restore();
                    from = savedFrom;
                }
                c.c.SyncParent();
                // The star form has no expression list, so it passes null expressions and null
                // commas.
                return CreateDcmSelect(selectToken, starToken, null, null, from);
            }
            // The star form failed at SELECT or at the star. For `SELECT a, b FROM t`, it fails on
            // `a`, so the rule resets and retries the input as an expression list.
            c.c.Reset(root);
            Token listSelectToken = null;
            IList<SqlExpr> expressions = null;
            IList<Token> commas = null;
            SfDcmFrom listFrom = null;
            SfDcmFrom savedListFrom = listFrom;
            headFailed = false;
            fromMatched = false;
            if (s.MλAlloc(ref c)) {
                root = c.c.RootIndex;
                if (c.c.MoveNext()
                    && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._SELECT, this, default))
                    && (listSelectToken = c.c.Value) != null) {
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    // Seq reads Expression items separated by commas, with 1 and int.MaxValue as
                    // its bounds. It fills expressions and commas through ref.
                    if (NullableMatch.MλIsFail(base.Seq<SqlExpr, SfParser>(
                        this,
                        ref fragment,
                        (p, s2) => p.Expression(ref s2),
                        AnsiTokens._COMMA,
                        ref expressions,
                        ref commas,
                        false,
                        1,
                        int.MaxValue))) {
                        c.c.Rollback();
                        // A list that does not parse fails the whole alternative. Unlike FROM, it
                        // is not optional.
                        headFailed = true;
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                        // This is the same double Save pattern as the star form: the outer Save is
                        // for Restore and the inner one is for the DcmFrom call.
                        c.c.Save();
                        savedListFrom = listFrom;
                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        SfDcmFrom parsedListFrom = DcmFrom(in fragment);
                        if (AnyMatch.MλIsFail(parsedListFrom)) {
                            c.c.Rollback();
                        } else {
                            c.c.Sync();
                            c.c.Commit();
                            listFrom = parsedListFrom;
                            fromMatched = true;
                        }
                    }
                } else {
                    headFailed = true;
                }
            } else {
                headFailed = true;
            }
            if (!headFailed) {
                if (!fromMatched) {
                    c.c.Restore();
                    listFrom = savedListFrom;
                }
                c.c.SyncParent();
                // The list form passes a null star token. The node receives the parsed expressions
                // and their separating commas.
                return CreateDcmSelect(listSelectToken, null, expressions, commas, listFrom);
            }
            c.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Parses FROM name with an optional DcmWhere. FROM and the name are required, and WHERE
        /// may be absent.
        /// </summary>
        private SfDcmFrom DcmFrom(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            int root = 0;
            Token fromToken = null;
            SqlName name = null;
            SfDcmWhere where = null;
            SfDcmWhere savedWhere = where;
            bool headFailed = false;
            bool whereMatched = false;
            if (s.MλAlloc(ref c)) {
                root = c.c.RootIndex;
                if (c.c.MoveNext()
                    && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._FROM_, this, default))) {
                    fromToken = c.c.Value;
                    c.c.Save();
                    Fragment<Token> fragment = c.c.CreateFragment();
                    SqlName parsedName = Name(ref fragment);
                    if (AnyMatch.MλIsFail(parsedName)) {
                        c.c.Rollback();
                        // A missing or unparseable name after FROM counts as a head failure, so
                        // the cursor resets to the root.
                        headFailed = true;
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                        name = parsedName;
                        // The outer Save pairs with the Restore below. The inner Save brackets the
                        // DcmWhere call.
                        c.c.Save();
                        savedWhere = where;
                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        SfDcmWhere parsedWhere = DcmWhere(in fragment);
                        if (AnyMatch.MλIsFail(parsedWhere)) {
                            c.c.Rollback();
                        } else {
                            c.c.Sync();
                            c.c.Commit();
                            where = parsedWhere;
                            whereMatched = true;
                        }
                    }
                } else {
                    headFailed = true;
                }
            }
            if (headFailed) {
                c.c.Reset(root);
                return null;
            }
            // No WHERE followed the name, so Restore runs and where is set back to the saved null.
            if (!whereMatched) {
                c.c.Restore();
                where = savedWhere;
            }
            c.c.SyncParent();
            return CreateDcmFrom(fromToken, name, where);
        }

        /// <summary>
        /// Parses WHERE followed by an expression. Both parts are required, and either failure ends
        /// at Reset and null.
        /// </summary>
        private SfDcmWhere DcmWhere(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            int root = 0;
            Token whereToken = null;
            SqlExpr condition = null;
            if (s.MλAlloc(ref c)) {
                root = c.c.RootIndex;
                if (c.c.MoveNext()
                    && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._WHERE, this, default))) {
                    whereToken = c.c.Value;
                    c.c.Save();
                    Fragment<Token> fragment = c.c.CreateFragment();
                    SqlExpr parsedCondition = Expression(ref fragment);
                    if (AnyMatch.MλIsFail(parsedCondition)) {
                        c.c.Rollback();
                    } else {
                        c.c.Sync();
                        c.c.Commit();
                        condition = parsedCondition;
                        c.c.SyncParent();
                        return CreateDcmWhere(whereToken, condition);
                    }
                }
            }
            c.c.Reset(root);
            return null;
        }

        /// <summary>
        /// Matches three tokens in a row: a Jinja tag that IsDcmRawOpen accepts, a raw body token,
        /// and a Jinja tag that IsDcmRawClose accepts. No nested rule runs, so no Save is taken.
        /// </summary>
        private SfDcmRawBlock DcmRawBlock(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            int root = 0;
            Token openTag = null;
            Token body = null;
            Token closeTag = null;
            if (s.MλAlloc(ref c)) {
                root = c.c.RootIndex;
                // AcceptToken reports the tag as matched before IsDcmRawOpen is checked. A tag of
                // the right type that is not a raw opener is therefore reported matched, yet the
                // block still fails.
                if (c.c.MoveNext()
                    && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._JINJATAG, this, default))
                    && (openTag = c.c.Value) != null
                    && IsDcmRawOpen(openTag)
                    && c.c.MoveNext()
                    && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._JINJARAWBODY, this, default))
                    && (body = c.c.Value) != null
                    && c.c.MoveNext()
                    && AcceptToken(c.c.Value, c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._JINJATAG, this, default))
                    && (closeTag = c.c.Value) != null
                    && IsDcmRawClose(closeTag)) {
                    // The three stored tokens are handed to CreateDcmRawBlock unchanged.
                    c.c.SyncParent();
                    return CreateDcmRawBlock(openTag, body, closeTag);
                }
            }
            // Any missing or rejected token ends here: the cursor resets to the root and null is
            // returned.
            c.c.Reset(root);
            return null;
        }

    }
}
