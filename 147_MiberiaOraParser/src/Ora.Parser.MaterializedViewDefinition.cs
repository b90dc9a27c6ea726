/*
 * Parses the materialized-view part of the dialect's CREATE statement on top of the base SQL
 * parser. Each method follows the same scheme: it takes a cursor over the given token fragment and
 * saves a point before each sub-rule. It then commits the point and returns a node on success, or
 * rolls back and tries the next alternative on failure. CreateMaterializedView drives the others
 * in this order: start clause, name, a run of specification clauses, AS, then the query. The Name
 * override is reused wherever a name is read, so db-link names are accepted there too.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Parser
{
    public partial class OraParser : SqlParser
    {
        /// <summary>
        /// Reads a name, first as an AtDbLinkName and otherwise through the base rule; the db-link
        /// form wins whenever both could match.
        /// </summary>
        protected override SqlName Name(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int ch = 0;
            // When MλAlloc does not yield a cursor, ch stays 0 and control goes straight to the
            // Reset and base call below.
            if (s.MλAlloc(ref c))
            {
                // ch records where this attempt began, so the Reset below can return the cursor
                // there before the fallback runs.
                ch = c.c.RootIndex;
                c.c.Save();
                OraAtDbLinkName x = AtDbLinkName(c.c.CreateFragment());
                // A failed AtDbLinkName attempt is rolled back to the saved point, so none of its
                // tokens count before the base rule reads the same input.
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x))
                {
                    c.c.Rollback();
                }
                else
                {
                    // Every success path in this file runs Sync, Commit and SyncParent in that
                    // order before returning the node.
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return x;
                }
            }
            c.c.Reset(ch);
            // The base rule gets the original fragment s, not the cursor, so it starts from the
            // same position as the db-link attempt did.
            return base.Name(in s);
        }

        /// <summary>
        /// Parses start, name, zero or more specifications, the AS keyword and the view query, and
        /// hands the pieces to the base CreateMaterializedView. Returns null if the start clause
        /// does not match. If any later part fails, it returns whatever TryRecover yields, or null
        /// when that fails too.
        /// </summary>
        protected virtual SqlCreateMaterializedView CreateMaterializedView(Token init, in Fragment<Token> s)
        {
            // TryRec decides whether a failure ends in recovery or in a plain null; it stays false
            // until the start clause has matched.
            var TryRec = false;
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int ch = 0;
            if (s.MλAlloc(ref c))
            {
                ch = c.c.RootIndex;
                c.c.Save();
                SqlViewStart x = CreateMaterializedViewStart(init, c.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    var blk = x;
                    // From here on, any failure means the input did begin a materialized view, so
                    // recovery is attempted instead of simply giving up.
                    TryRec = true;
                    c.c.Save();
                    // This calls the Name override above, so a view name with a db link is tried
                    // before a plain name.
                    SqlName x1 = Name(c.c.CreateFragment());
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x1))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        var block = x1;
                        // The list starts as null and is only created by AddBinding, so with no
                        // specification clauses it reaches the base call still null and the count
                        // is 0.
                        IList<ISqlViewSpecification> specifications = null;
                        int specificationCount = specifications == null ? 0 : specifications.Count;
                        // Specification clauses are read until one fails; the failing attempt is
                        // rolled back, so the cursor rests just after the last clause that
                        // matched.
                        for (; ; )
                        {
                            c.c.Save();
                            ISqlViewSpecification x2 = MaterializedViewSpecification(c.c.CreateFragment());
                            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x2))
                            {
                                c.c.Rollback();
                                break;
                            }
                            c.c.Sync();
                            c.c.Commit();
                            MatcherOps.AddBinding(ref specifications, x2);
                            // The count is taken again after each AddBinding. For example, after
                            // REFRESH and ENABLE QUERY REWRITE clauses it is 2.
                            specificationCount = specifications == null ? 0 : specifications.Count;
                        }
                        // The recorded count is applied to the list before it is passed on; when
                        // the list is still null the count is 0.
                        MatcherOps.SetLength(specifications, specificationCount);
                        if (c.c.MoveNext())
                        {
                            // The token after the specifications must be AS. Any other token, or
                            // running out of tokens, fails the whole statement and leads to
                            // recovery.
                            if ((c.c.Value is null ? false : c.c.Value.MλMatch(Tokens._AS, this, new RObjectType())) == false) MλFailed(c.c.Value);
                            else
                            {
                                MλMatched(c.c.Value);
                                // The AS token itself is kept and passed to the node builder along
                                // with the parsed parts.
                                Token asToken = c.c.Value;
                                c.c.Save();
                                SqlViewQuery x3 = ViewQuery(c.c.CreateFragment());
                                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x3))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    var query = x3;
                                    c.c.SyncParent();
                                    // blk is the start clause and block the view name; the last
                                    // argument is passed as null.
                                    return base.CreateMaterializedView(blk, block, specifications, asToken, query, null);
                                }
                            }
                        }
                    }
                }
            }
            // All partial progress is undone back to the recorded start before either recovery or
            // returning null.
            c.c.Reset(ch);
            if (TryRec)
            {
                // Recovery re-reads from the original fragment s, using
                // CreateMaterializedViewRecovery and the node factory; its result is used only if
                // it is not a failure.
                SqlCreateMaterializedView parsedStatement = TryRecover<SqlCreateMaterializedView>(in s, CreateMaterializedViewRecovery, SqlCreateMaterializedView.Factory);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(parsedStatement) == false)
                {
                    return parsedStatement;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads exactly one specification clause by trying ten alternatives in a fixed order and
        /// returning the first that matches. The order matters: an earlier rule that accepts a
        /// prefix of the input wins over a later one. Returns null when none match, which ends the
        /// caller's loop.
        /// </summary>
        protected virtual ISqlViewSpecification MaterializedViewSpecification(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int ch = 0;
            if (s.MλAlloc(ref c))
            {
                ch = c.c.RootIndex;
                c.c.Save();
                OraOfObjectTypeClause ofObjectType = OfObjectTypeClause(c.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(ofObjectType))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return ofObjectType;
                }
            }
            // Each failed alternative resets the cursor to ch, so every alternative starts reading
            // at the same token.
            c.c.Reset(ch);
            if (s.MλAlloc(ref c))
            {
                ch = c.c.RootIndex;
                c.c.Save();
                // A parenthesised column list, read by MaterializedViewColumnElementList further
                // down.
                OraMaterializedViewColumnElementList columnElements = MaterializedViewColumnElementList(c.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(columnElements))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return columnElements;
                }
            }
            c.c.Reset(ch);
            if (s.MλAlloc(ref c))
            {
                ch = c.c.RootIndex;
                c.c.Save();
                OraDefaultCollationClause defaultCollation = DefaultCollationClause(c.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(defaultCollation))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return defaultCollation;
                }
            }
            c.c.Reset(ch);
            if (s.MλAlloc(ref c))
            {
                ch = c.c.RootIndex;
                c.c.Save();
                OraOnPrebuiltTableOrMaterializedViewProps prebuiltTableOrProps = OnPrebuiltTableOrMaterializedViewProps(c.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(prebuiltTableOrProps))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return prebuiltTableOrProps;
                }
            }
            c.c.Reset(ch);
            if (s.MλAlloc(ref c))
            {
                ch = c.c.RootIndex;
                c.c.Save();
                OraMaterializedViewIndexClause indexClause = MaterializedViewIndexClause(c.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(indexClause))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return indexClause;
                }
            }
            c.c.Reset(ch);
            if (s.MλAlloc(ref c))
            {
                ch = c.c.RootIndex;
                c.c.Save();
                // The REFRESH clause is one alternative among many, so refresh options may appear
                // before or after the other specifications.
                OraCreateMvRefresh refresh = CreateMvRefresh(c.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(refresh))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return refresh;
                }
            }
            c.c.Reset(ch);
            if (s.MλAlloc(ref c))
            {
                ch = c.c.RootIndex;
                c.c.Save();
                OraMaterializedViewForUpdateClause forUpdate = MaterializedViewForUpdateClause(c.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(forUpdate))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return forUpdate;
                }
            }
            c.c.Reset(ch);
            if (s.MλAlloc(ref c))
            {
                ch = c.c.RootIndex;
                c.c.Save();
                OraEvaluationEditionClause evaluationEdition = EvaluationEditionClause(c.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(evaluationEdition))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return evaluationEdition;
                }
            }
            c.c.Reset(ch);
            if (s.MλAlloc(ref c))
            {
                ch = c.c.RootIndex;
                c.c.Save();
                // This alternative itself reads a run of enable/disable clauses. Adjacent clauses
                // of that kind are grouped into one specification instead of several.
                OraMaterializedViewEnableDisableClause enableDisable = MaterializedViewEnableDisableClauses(c.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(enableDisable))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return enableDisable;
                }
            }
            c.c.Reset(ch);
            if (s.MλAlloc(ref c))
            {
                ch = c.c.RootIndex;
                c.c.Save();
                OraUnusableEditionsClause unusableEditions = UnusableEditionsClause(c.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(unusableEditions))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return unusableEditions;
                }
            }
            c.c.Reset(ch);
            // The cursor is left at the start, so the caller's rollback and this reset agree on
            // where the next parse begins.
            return null;
        }

        /// <summary>
        /// Reads one or more MVEnableDisableClause items and wraps them in a single node; returns
        /// null when the first item already fails.
        /// </summary>
        protected virtual OraMaterializedViewEnableDisableClause MaterializedViewEnableDisableClauses(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            // Bit 1 of aAlt records whether the loop matched at least one clause; it is the only
            // bit this method uses.
            uint aAlt = 0;
            int ch = 0;
            IList<SqlClause> clauses = null;
            int clauseCount = 0;
            if (s.MλAlloc(ref c))
            {
                ch = c.c.RootIndex;
                // Bit 1 is cleared before the loop, so a run of zero matches cannot be mistaken
                // for a success.
                aAlt &= ~1u;
                clauseCount = clauses == null ? 0 : clauses.Count;
                for (; ; )
                {
                    c.c.Save();
                    SqlClause x = MVEnableDisableClause(c.c.CreateFragment());
                    if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x))
                    {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    MatcherOps.AddBinding(ref clauses, x);
                    // Each matched clause sets the bit; with two matches the count is 2 and the
                    // bit is set, so both go into the result.
                    aAlt |= 1u;
                    clauseCount = clauses == null ? 0 : clauses.Count;
                }
                // With no match the list stays null and the method falls through to Reset and
                // returns null.
                if ((aAlt & 1u) != 0)
                {
                    MatcherOps.SetLength(clauses, clauseCount);
                    c.c.SyncParent();
                    return CreateMaterializedViewEnableDisableClause(clauses);
                }
            }
            c.c.Reset(ch);
            return null;
        }

        /// <summary>
        /// Tries the ON QUERY COMPUTATION rule before the query rewrite rule and returns the first
        /// that matches, or null.
        /// </summary>
        protected virtual SqlClause MVEnableDisableClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int ch = 0;
            if (s.MλAlloc(ref c))
            {
                ch = c.c.RootIndex;
                c.c.Save();
                OraOnQueryComputationClause onQueryComputation = OnQueryComputationClause(c.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(onQueryComputation))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return onQueryComputation;
                }
            }
            c.c.Reset(ch);
            if (s.MλAlloc(ref c))
            {
                ch = c.c.RootIndex;
                c.c.Save();
                OraQueryRewriteClause queryRewrite = QueryRewriteClause(c.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(queryRewrite))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return queryRewrite;
                }
            }
            c.c.Reset(ch);
            return null;
        }

        /// <summary>
        /// Reads the OF keyword followed by a type name and builds the clause from the OF token and
        /// that name.
        /// </summary>
        protected virtual OraOfObjectTypeClause OfObjectTypeClause(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int ch = 0;
            if (s.MλAlloc(ref c))
            {
                ch = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // A token other than OF fails the rule at once, without trying to read a name.
                    if ((c.c.Value is null ? false : c.c.Value.MλMatch(Tokens._OF, this, new RObjectType())) == false) MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        Token ofToken = c.c.Value;
                        c.c.Save();
                        // The type name goes through the Name override, so a db-link form is tried
                        // first here as well.
                        SqlName x = Name(c.c.CreateFragment());
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(x))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            var ob = x;
                            c.c.SyncParent();
                            return CreateOfObjectTypeClause(ofToken, ob);
                        }
                    }
                }
            }
            c.c.Reset(ch);
            return null;
        }

        /// <summary>
        /// Reads a parenthesised, comma-separated list of at least one column element. It keeps
        /// both parentheses and every comma token for the node.
        /// </summary>
        protected virtual OraMaterializedViewColumnElementList MaterializedViewColumnElementList(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int ch = 0;
            if (s.MλAlloc(ref c))
            {
                ch = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // The list must open with a left parenthesis; otherwise the rule fails and the
                    // caller moves on to its next alternative.
                    if ((c.c.Value is null ? false : c.c.Value.MλMatch(Tokens._LPAR, this, new RObjectType())) == false) MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        Token leftParenthesis = c.c.Value;
                        IList<OraMaterializedViewColumnElement> elements = null;
                        IList<Token> commas = null;
                        c.c.Save();
                        Fragment<Token> fragment = c.c.CreateFragment();
                        // Seq reads elements separated by COMMA, requiring at least 1 element with
                        // no practical upper limit. For "(a, b)" it fills elements with two
                        // entries and commas with one. Its result is checked with the Nullable
                        // form of the fail test, unlike the other sub-rules here.
                        if (FailTest.Nullable.MatcherOps.MλIsFail(Seq(this, ref fragment, new BaseParser.SequenceElementParser<OraMaterializedViewColumnElement, OraParser>((OraParser p, Fragment<Token> s2) =>
                        {
                            return p.MaterializedViewColumnElement(in s2);
                        }), Tokens._COMMA, ref elements, ref commas, false, 1, int.MaxValue)))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            if (c.c.MoveNext())
                            {
                                // After the elements, the next token must be a right parenthesis.
                                // A missing one, for example from a trailing comma, fails the
                                // whole list.
                                if ((c.c.Value is null ? false : c.c.Value.MλMatch(Tokens._RPAR, this, new RObjectType())) == false) MλFailed(c.c.Value);
                                else
                                {
                                    MλMatched(c.c.Value);
                                    Token rightParenthesis = c.c.Value;
                                    c.c.SyncParent();
                                    return CreateMaterializedViewColumnElementList(leftParenthesis, elements, commas, rightParenthesis);
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(ch);
            return null;
        }

        /// <summary>
        /// Reads one column element, trying a scope constraint before a column alias and returning
        /// the first that matches, or null.
        /// </summary>
        protected virtual OraMaterializedViewColumnElement MaterializedViewColumnElement(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            int ch = 0;
            if (s.MλAlloc(ref c))
            {
                ch = c.c.RootIndex;
                c.c.Save();
                OraScopeForConstraint scope = ScopeForConstraint(c.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(scope))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    // A matched scope constraint is wrapped in a scoped table-reference node, so
                    // the list only holds column-element types.
                    return new OraMaterializedViewScopedTableRefConstraint(scope);
                }
            }
            c.c.Reset(ch);
            if (s.MλAlloc(ref c))
            {
                ch = c.c.RootIndex;
                c.c.Save();
                OraMaterializedViewColumnAlias alias = MaterializedViewColumnAlias(c.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(alias))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return alias;
                }
            }
            // When neither form matches, the cursor goes back to the start and null tells Seq that
            // the element list has ended or failed.
            c.c.Reset(ch);
            return null;
        }
    }
}
