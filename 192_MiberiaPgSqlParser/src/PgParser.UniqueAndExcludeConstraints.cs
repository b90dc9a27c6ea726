/*
 * Parses PostgreSQL-specific constraint clauses by recursive descent over a token fragment. It
 * covers INITIALLY DEFERRED or IMMEDIATE; UNIQUE with an optional column list, an optional WITHOUT
 * OVERLAPS clause and index parameters; and EXCLUDE with an optional USING method, a parenthesized
 * list of element WITH operator pairs, index parameters and a WHERE clause. The rule methods
 * allocate a cursor over their fragment and record its root index, and a rejecting path resets to
 * that index and returns null, which callers here detect with MλIsFail. Sub-rules run on a
 * fragment created from the parent cursor, between a Save and either Sync plus Commit on success
 * or Rollback on failure. TableConstraint tries EXCLUDE before deferring to the base parser.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Pg.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using ObjectFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.Pg.Sql.Parser
{
    public partial class PgParser : SqlParser
    {
        /// <summary>
        /// Matches INITIALLY followed by DEFERRED or IMMEDIATE; both tokens are required, and
        /// anything else resets to the root index and returns null. For "INITIALLY IMMEDIATE" the
        /// DEFERRED test fails on the second token, so control falls through to the IMMEDIATE test
        /// on that same token, which then succeeds.
        /// </summary>
        protected virtual PgColumnConstraintInitially InitiallyColumnConstraint(in Fragment<Token> s)
        {
            // Reports the token as matched or failed before handing back the flag, so a single
            // condition both tests an alternative and records the attempt.
            bool Accept(Token token, bool matched)
            {
                if (matched) this.MλMatched(token);
                else this.MλFailed(token);
                return matched;
            }

            var cursor = default(CursorForFragment<Token>);
            // Stays 0 unless allocation succeeds; the failure paths reset to it.
            int rootIndex = 0;
            Token initially = null;
            Token timing;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // The first token must be INITIALLY; an empty fragment or any other token rejects
                // the rule here.
                if (!cursor.c.MoveNext()
                    || !Accept(cursor.c.Value, cursor.c.Value != null
                        && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._INITIALLY, this, default(RObjectType))))
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                initially = cursor.c.Value;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                // Checkpoint before the timing keyword; the Rollback at the end pairs with it when
                // neither DEFERRED nor IMMEDIATE matches.
                cursor.c.Save();
                if (Accept(cursor.c.Value, cursor.c.Value != null
                    && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._DEFERRED, this, default(RObjectType))))
                {
                    timing = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateInitiallyColumnConstraint(initially, timing);
                }
            }
            else
            {
                cursor.c.Restore();
            }
            // Reached after DEFERRED fails, so the same current token is tested as IMMEDIATE
            // without advancing.
            if (Accept(cursor.c.Value, cursor.c.Value != null
                && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._IMMEDIATE, this, default(RObjectType))))
            {
                timing = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateInitiallyColumnConstraint(initially, timing);
            }
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses a UNIQUE specification, then optionally a parenthesized column list with an
        /// optional WITHOUT OVERLAPS clause, then optional index parameters. Only the specification
        /// is required. If it fails, the rule returns null. A column list that fails leaves lpar,
        /// elements, commas and rpar as they were before the attempt, and the constraint is built
        /// without them.
        /// </summary>
        protected override SqlTableConstraint UniqueConstraintDefinition(in Fragment<Token> s)
        {
            bool Accept(Token token, bool matched)
            {
                if (matched) this.MλMatched(token);
                else this.MλFailed(token);
                return matched;
            }

            var cursor = default(CursorForFragment<Token>);
            SqlUniqueSpecification specification = null;
            Token lpar = null;
            IList<SqlColumnNameElement> elements = null;
            IList<Token> commas = null;
            SqlWithoutOverlapSpecification overlap = null;
            Token rpar = null;
            PgIndexParameters indexParameters = null;
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateUniqueConstraintDefinitionIndexParameter(specification, lpar, elements, commas, overlap, rpar, indexParameters);
            }
            // Recorded only after allocation; the path that rejects a missing specification resets
            // to it.
            int rootIndex = cursor.c.RootIndex;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            // The specification is parsed in a child fragment, and its failure is the point where
            // this rule rejects the input.
            SqlUniqueSpecification parsedSpecification = UniqueSpecification(in fragment);
            if (ObjectFail.MλIsFail(parsedSpecification))
            {
                cursor.c.Rollback();
                cursor.c.Reset(rootIndex);
                return null;
            }
            cursor.c.Sync();
            cursor.c.Commit();
            specification = parsedSpecification;
            // Checkpoint before the optional column list; if no token follows the specification it
            // is restored and the constraint is built from the specification alone.
            cursor.c.Save();
            if (!cursor.c.MoveNext())
            {
                cursor.c.Restore();
            }
            else
            {
                // Snapshot of the list fields, all still null here, so that a list that fails part
                // way, after Seq has already filled elements, can be discarded entirely in the
                // else branch below.
                var before = new { rpar, commas, elements, lpar };
                bool columnsMatched = false;
                if (Accept(cursor.c.Value, cursor.c.Value != null
                    && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType))))
                {
                    lpar = cursor.c.Value;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // Seq parses ColumnNameElement items separated by COMMA and fills elements and
                    // commas by ref; its failure rolls back to the checkpoint taken just after
                    // "(".
                    if (NullableFail.MλIsFail<bool>(Seq<SqlColumnNameElement, PgParser>(this, ref fragment,
                        (parser, part) => parser.ColumnNameElement(in part),
                        AnsiTokens._COMMA, ref elements, ref commas, false, 1, int.MaxValue)))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        cursor.c.Save();
                        // Kept so overlap can be put back if the optional clause is dropped.
                        SqlWithoutOverlapSpecification overlapBefore = overlap;
                        cursor.c.Save();
                        fragment = cursor.c.CreateFragment();
                        SqlWithoutOverlapSpecification parsedOverlap = WithoutOverlapSpecification(in fragment);
                        // withoutOverlap is true when no overlap clause is held, either because
                        // its parse failed here or because the retry below discarded it.
                        bool withoutOverlap = ObjectFail.MλIsFail(parsedOverlap);
                        if (withoutOverlap)
                        {
                            cursor.c.Rollback();
                            cursor.c.Restore();
                            overlap = overlapBefore;
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            overlap = parsedOverlap;
                        }
                        // Runs at most twice. The first pass looks for ")" after the overlap
                        // clause; if that fails while a clause was parsed, the checkpoint before
                        // the clause is restored and the next pass looks for ")" right after the
                        // column list. For "(a, b WITHOUT OVERLAPS)" the first pass matches. If
                        // the clause parsed but is not followed by ")", the second pass tries ")"
                        // directly after "b", and a second miss rolls the list back.
                        while (!columnsMatched)
                        {
                            if (cursor.c.MoveNext()
                                && Accept(cursor.c.Value, cursor.c.Value != null
                                    && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType))))
                            {
                                columnsMatched = true;
                            }
                            else if (withoutOverlap)
                            {
                                cursor.c.Rollback();
                                break;
                            }
                            else
                            {
                                withoutOverlap = true;
                                cursor.c.Restore();
                                overlap = overlapBefore;
                            }
                        }
                    }
                }
                // rpar is set only for a complete "( ... )", and index parameters are attempted
                // only after the closing parenthesis.
                if (columnsMatched)
                {
                    rpar = cursor.c.Value;
                    cursor.c.Save();
                    PgIndexParameters parametersBefore = indexParameters;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    PgIndexParameters parsedParameters = IndexParameters(in fragment);
                    // Index parameters are optional: on failure the inner checkpoint is rolled
                    // back, the outer one restored, and indexParameters keeps its earlier value.
                    if (ObjectFail.MλIsFail(parsedParameters))
                    {
                        cursor.c.Rollback();
                        cursor.c.Restore();
                        indexParameters = parametersBefore;
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        indexParameters = parsedParameters;
                    }
                }
                else
                {
                    // The parenthesized part failed, so the position returns to just after the
                    // specification and the list fields go back to the snapshot.
                    cursor.c.Restore();
                    rpar = before.rpar;
                    commas = before.commas;
                    elements = before.elements;
                    lpar = before.lpar;
                }
            }
            cursor.c.SyncParent();
            return CreateUniqueConstraintDefinitionIndexParameter(specification, lpar, elements, commas, overlap, rpar, indexParameters);
        }

        /// <summary>
        /// Tries an EXCLUDE constraint first; if it does not match, the cursor is reset to the root
        /// index and the same fragment s is passed to the base implementation for the other table
        /// constraints.
        /// </summary>
        protected override SqlTableConstraint TableConstraint(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                PgExcludeConstraintDefinition exclude = ExcludeConstraintDefinition(in fragment);
                if (ObjectFail.MλIsFail(exclude))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return exclude;
                }
            }
            cursor.c.Reset(rootIndex);
            return base.TableConstraint(in s);
        }

        /// <summary>
        /// Parses EXCLUDE [USING method] "(" body, ... ")" with optional index parameters and an
        /// optional WHERE clause, in that order. The EXCLUDE keyword and the parenthesized body
        /// list are required, and a miss on either returns null.
        /// </summary>
        protected virtual PgExcludeConstraintDefinition ExcludeConstraintDefinition(in Fragment<Token> s)
        {
            bool Accept(Token token, bool matched)
            {
                if (matched) this.MλMatched(token);
                else this.MλFailed(token);
                return matched;
            }

            var cursor = default(CursorForFragment<Token>);
            Token exclude = null;
            PgUsingIndexMethod usingMethod = null;
            Token lpar = null;
            IList<PgExcludeBody> bodies = null;
            IList<Token> commas = null;
            Token rpar = null;
            PgIndexParameters indexParameters = null;
            SqlWhereClause where = null;
            if (!s.MλAlloc(ref cursor))
            {
                cursor.c.Restore();
                cursor.c.SyncParent();
                return CreateExcludeConstraintDefinition(exclude, usingMethod, lpar, bodies, commas, rpar, indexParameters, where);
            }
            int rootIndex = cursor.c.RootIndex;
            // EXCLUDE must be the first token of the fragment.
            if (!cursor.c.MoveNext()
                || !Accept(cursor.c.Value, cursor.c.Value != null
                    && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._EXCLUDE, this, default(RObjectType))))
            {
                cursor.c.Reset(rootIndex);
                return null;
            }
            exclude = cursor.c.Value;
            // Checkpoint before the optional USING clause; tryBody records whether it parsed, and
            // when it did not, the first loop pass skips the body attempt.
            cursor.c.Save();
            PgUsingIndexMethod usingBefore = usingMethod;
            cursor.c.Save();
            Fragment<Token> fragment = cursor.c.CreateFragment();
            PgUsingIndexMethod parsedUsing = UsingIndexMethod(in fragment);
            bool tryBody = !ObjectFail.MλIsFail(parsedUsing);
            if (tryBody)
            {
                cursor.c.Sync();
                cursor.c.Commit();
                usingMethod = parsedUsing;
            }
            else
            {
                cursor.c.Rollback();
            }
            // The loop makes at most two passes. The first tries "(" bodies ")" after a parsed
            // USING clause. If that fails, or USING was absent, the second pass restores the
            // checkpoint taken right after EXCLUDE, drops usingMethod and tries the body there.
            // For "EXCLUDE (c WITH =)", pass one does nothing and pass two parses the body; a
            // second failure rolls back and returns null.
            bool retried = false;
            while (true)
            {
                bool bodyMatched = false;
                if (tryBody
                    && cursor.c.MoveNext()
                    && Accept(cursor.c.Value, cursor.c.Value != null
                        && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType))))
                {
                    lpar = cursor.c.Value;
                    cursor.c.Save();
                    fragment = cursor.c.CreateFragment();
                    // ExcludeBody items separated by COMMA are collected into bodies and commas by
                    // ref; on success the following token must be ")".
                    if (NullableFail.MλIsFail<bool>(Seq<PgExcludeBody, PgParser>(this, ref fragment,
                        (parser, part) => parser.ExcludeBody(in part),
                        AnsiTokens._COMMA, ref bodies, ref commas, false, 1, int.MaxValue)))
                    {
                        cursor.c.Rollback();
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                        bodyMatched = cursor.c.MoveNext()
                            && Accept(cursor.c.Value, cursor.c.Value != null
                                && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType)));
                    }
                }
                if (bodyMatched)
                {
                    break;
                }
                if (retried)
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                retried = true;
                cursor.c.Restore();
                usingMethod = usingBefore;
                tryBody = true;
            }
            // The loop exits only by break after ")" matched, so the current token is the closing
            // parenthesis.
            rpar = cursor.c.Value;
            cursor.c.Save();
            PgIndexParameters parametersBefore = indexParameters;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            PgIndexParameters parsedParameters = IndexParameters(in fragment);
            // Optional index parameters: on failure the cursor returns to the checkpoint and
            // indexParameters keeps its earlier value.
            if (ObjectFail.MλIsFail(parsedParameters))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
                indexParameters = parametersBefore;
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                indexParameters = parsedParameters;
            }
            // Optional WHERE clause after the index parameters, handled the same way; its failure
            // leaves where null and the constraint is still built.
            cursor.c.Save();
            SqlWhereClause whereBefore = where;
            cursor.c.Save();
            fragment = cursor.c.CreateFragment();
            SqlWhereClause parsedWhere = WhereClause(in fragment);
            if (ObjectFail.MλIsFail(parsedWhere))
            {
                cursor.c.Rollback();
                cursor.c.Restore();
                where = whereBefore;
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
                where = parsedWhere;
            }
            cursor.c.SyncParent();
            return CreateExcludeConstraintDefinition(exclude, usingMethod, lpar, bodies, commas, rpar, indexParameters, where);
        }

        /// <summary>
        /// Matches USING followed by a Name for the index method; both are required. A missing
        /// token, another keyword or a failed name parse resets to the root index and returns null,
        /// which ExcludeConstraintDefinition treats as no USING clause.
        /// </summary>
        protected virtual PgUsingIndexMethod UsingIndexMethod(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (cursor.c.Value == null
                        || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._USING, this, default(RObjectType)))
                    {
                        // Recorded as a failed attempt; control then falls to the reset below.
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        Token usingToken = cursor.c.Value;
                        cursor.c.Save();
                        Fragment<Token> fragment = cursor.c.CreateFragment();
                        SqlName indexMethod = Name(in fragment);
                        if (ObjectFail.MλIsFail(indexMethod))
                        {
                            cursor.c.Rollback();
                        }
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            cursor.c.SyncParent();
                            return CreateUsingIndexMethod(usingToken, indexMethod);
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Parses one entry of an EXCLUDE list: an ExcludeElement, the WITH keyword and an
        /// operator, all required. For "c WITH =" it yields the element c, the WITH token and the
        /// "=" operator; "c" alone fails because no WITH follows.
        /// </summary>
        protected virtual PgExcludeBody ExcludeBody(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                cursor.c.Save();
                Fragment<Token> fragment = cursor.c.CreateFragment();
                PgExcludeElement element = ExcludeElement(in fragment);
                if (ObjectFail.MλIsFail(element))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // After the element, a token must follow and it must be WITH.
                    if (cursor.c.MoveNext())
                    {
                        if (cursor.c.Value == null
                            || !cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._WITH, this, default(RObjectType)))
                        {
                            this.MλFailed(cursor.c.Value);
                        }
                        else
                        {
                            this.MλMatched(cursor.c.Value);
                            Token with = cursor.c.Value;
                            cursor.c.Save();
                            fragment = cursor.c.CreateFragment();
                            PgExcludeOperatorProcessor operators = ExcludeOperators(in fragment);
                            if (ObjectFail.MλIsFail(operators))
                            {
                                cursor.c.Rollback();
                            }
                            else
                            {
                                cursor.c.Sync();
                                cursor.c.Commit();
                                cursor.c.SyncParent();
                                return CreateExcludeBody(element, with, operators);
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches a single operator token for an EXCLUDE entry: EQ is tried first, then GT, GTEQ,
        /// LT, LTEQ, DIF and OVERLAP. The last is taken from Tokens instead of AnsiTokens.
        /// </summary>
        protected virtual PgExcludeOperatorProcessor ExcludeOperators(in Fragment<Token> s)
        {
            bool Accept(Token token, bool matched)
            {
                if (matched) this.MλMatched(token);
                else this.MλFailed(token);
                return matched;
            }

            var cursor = default(CursorForFragment<Token>);
            int rootIndex = 0;
            Token op;
            if (s.MλAlloc(ref cursor))
            {
                rootIndex = cursor.c.RootIndex;
                // An empty fragment fails before any operator is tested.
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(rootIndex);
                    return null;
                }
                cursor.c.Save();
                if (Accept(cursor.c.Value, cursor.c.Value != null
                    && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType))))
                {
                    op = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateExcludeOperator(op);
                }
            }
            else
            {
                cursor.c.Restore();
            }
            // Each alternative tests the same current token; the || chain stops at the first
            // match, and every failed alternative before it is reported through Accept. For ">=",
            // the EQ and GT tests fail and are reported, and GTEQ matches.
            if (Accept(cursor.c.Value, cursor.c.Value != null
                    && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._GT, this, default(RObjectType)))
                || Accept(cursor.c.Value, cursor.c.Value != null
                    && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._GTEQ, this, default(RObjectType)))
                || Accept(cursor.c.Value, cursor.c.Value != null
                    && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LT, this, default(RObjectType)))
                || Accept(cursor.c.Value, cursor.c.Value != null
                    && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LTEQ, this, default(RObjectType)))
                || Accept(cursor.c.Value, cursor.c.Value != null
                    && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._DIF, this, default(RObjectType)))
                || Accept(cursor.c.Value, cursor.c.Value != null
                    && cursor.c.Value.MλMatch<RObjectType>(Tokens._OVERLAP, this, default(RObjectType))))
            {
                op = cursor.c.Value;
                cursor.c.SyncParent();
                return CreateExcludeOperator(op);
            }
            // Pairs with the Save taken before the EQ test, then resets to the root index.
            cursor.c.Rollback();
            cursor.c.Reset(rootIndex);
            return null;
        }
    }
}
