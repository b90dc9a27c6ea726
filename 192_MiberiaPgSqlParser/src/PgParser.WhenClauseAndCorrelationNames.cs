/*
 * Recursive-descent rules of the PostgreSQL parser for a keyword-led subquery expression (TABLE,
 * MULTISET, LATERAL or ARRAY), a WHEN clause, a PL/pgSQL "name ALIAS FOR variable" declaration,
 * correlation names with column definition lists, and table factor options. Each rule allocates a
 * cursor over its input fragment, reads tokens with MoveNext and hands sub-rules a fragment taken
 * from the cursor. Every sub-rule call is bracketed by Save, then Rollback on failure or Sync and
 * Commit on success, and a matched branch calls SyncParent before it returns. On failure a rule
 * resets the cursor to the root index it captured and returns null or default. Where alternatives
 * exist they are tried in a fixed order and the first that succeeds wins, so their order sets
 * precedence. TableFactorOption reaches AsColumnDefinition, which chains
 * AsCorrelationNameWithOptionalAliasName and TableElementList, before falling back to the base
 * parser.
 */
namespace Miberia.Pg.Sql.Parser
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using Zenletia.Common.AST;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Common.Tools.Parser;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Matchine.Runtime.FailTest;
    using Miberia.Pg.Sql.Ast;
    using ParserToken = Zenletia.Parsers.Coco.Token;
    using _Tokens = Tokens;
    using AnyTypeMatch = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using NullableMatch = Zenletia.Matchine.Runtime.FailTest.Nullable;

    public partial class PgParser : SqlParser
    {
        /// <summary>
        /// Parses a keyword followed by a subquery and an optional AS clause. Only one token is
        /// read with MoveNext, so every keyword test below looks at that same first token. The
        /// keyword, subquery and alias are passed to CreatePgExprByQuery. If no keyword is followed
        /// by a subquery, the cursor is reset and null is returned.
        /// </summary>
        protected override SqlExpr ExprByQuery(in Fragment<ParserToken> s)
        {
            CursorForFragment<ParserToken> c = default;
            if (s.MλAlloc(ref c))
            {
                uint f = 0;
                // The root index is kept so Reset can return the cursor here when every
                // alternative fails.
                var i = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // This Save is paired with the Rollback that runs once every keyword has been
                    // tried.
                    c.c.Save();
                    f &= ~((uint)(1 << 3));
                    f &= ~((uint)(1 << 2));
                    f &= ~((uint)(1 << 1));
                    bool matched;
                    // TABLE is tested before the loop and outside the flag bits, so it is always
                    // the first keyword tried.
                    if (!(((c.c.Value) is null) ? false : (c.c.Value).MλMatch<RObjectType>(_Tokens._TABLE, this, default(RObjectType))))
                    {
                        this.MλFailed(c.c.Value);
                        matched = false;
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        matched = true;
                    }

                    // Each keyword has a flag bit that is set before its test, so each is tried at
                    // most once. The loop therefore runs at most four passes: TABLE, then
                    // MULTISET, LATERAL and ARRAY. A keyword match sets matched and uses continue
                    // to return to the subquery attempt.
                    while (true)
                    {
                        if (matched)
                        {
                            // The keyword token that matched becomes the first argument of the
                            // factory.
                            ParserToken _1 = default;
                            _1 = c.c.Value;
                            c.c.Save();
                            Fragment<ParserToken> fragment = c.c.CreateFragment();
                            SqlSubQuery _2 = default;
                            _2 = this.SubQuery(ref fragment);
                            // If no subquery follows the keyword, the work is rolled back and
                            // restored, and control falls through to the remaining keyword tests.
                            if (AnyTypeMatch.MatcherOps.MλIsFail(_2))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                SqlSubQuery _3 = default;
                                _3 = _2;
                                // The AS clause is optional. If AsClause fails, as_ stays null and
                                // the expression is still built without an alias.
                                SqlAsClause as_ = null;
                                c.c.Save();
                                c.c.Save();
                                fragment = c.c.CreateFragment();
                                SqlAsClause _4 = default;
                                _4 = this.AsClause(ref fragment);
                                if (AnyTypeMatch.MatcherOps.MλIsFail(_4))
                                {
                                    c.c.Rollback();
                                    c.c.Restore();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    as_ = _4;
                                }

                                c.c.SyncParent();
                                // For example, "LATERAL (SELECT ...) AS t": TABLE and MULTISET
                                // fail, LATERAL matches, the subquery and alias parse, and the
                                // LATERAL token, subquery and AS clause are passed in.
                                return this.CreatePgExprByQuery(_1, _3, as_);
                            }

                            c.c.Restore();
                        }

                        // Bit 1 marks MULTISET as tried. Without the bit, a failed subquery after
                        // this keyword would retest it on every pass, and the loop would never
                        // end.
                        if ((f & (1 << 1)) == 0)
                        {
                            f |= 1 << 1;
                            if (!(((c.c.Value) is null) ? false : (c.c.Value).MλMatch<RObjectType>(_Tokens._MULTISET, this, default(RObjectType))))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                matched = true;
                                continue;
                            }
                        }

                        if ((f & (1 << 2)) == 0)
                        {
                            f |= 1 << 2;
                            if (!(((c.c.Value) is null) ? false : (c.c.Value).MλMatch<RObjectType>(_Tokens._LATERAL, this, default(RObjectType))))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                matched = true;
                                continue;
                            }
                        }

                        if ((f & (1 << 3)) == 0)
                        {
                            f |= 1 << 3;
                            if (!(((c.c.Value) is null) ? false : (c.c.Value).MλMatch<RObjectType>(_Tokens._ARRAY, this, default(RObjectType))))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                matched = true;
                                continue;
                            }
                        }

                        // Every keyword has been tried and none led to a subquery, so the Save
                        // made before the loop is rolled back.
                        c.c.Rollback();
                        break;
                    }
                }

                // Reached only on failure. The cursor goes back to its root index and the method
                // returns null.
                c.c.Reset(i);
            }

            return null;
        }

        /// <summary>
        /// Parses WHEN followed by an expression, such as "WHEN x &gt; 0". The WHEN token and the
        /// expression are passed to CreateWhenClause. If the keyword is missing or the expression
        /// fails, the cursor is reset and default is returned.
        /// </summary>
        protected virtual PgWhenClause WhenClause(in Fragment<ParserToken> s)
        {
            int f = 0;
            CursorForFragment<ParserToken> c = default;
            if (s.MλAlloc(ref c))
            {
                f = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(((c.c.Value) is null) ? false : (c.c.Value).MλMatch<RObjectType>(_Tokens._WHEN, this, default(RObjectType))))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        ParserToken _1 = default;
                        _1 = c.c.Value;
                        c.c.Save();
                        Fragment<ParserToken> fragment = c.c.CreateFragment();
                        SqlExpr _2 = default;
                        _2 = this.Expression(ref fragment);
                        if (AnyTypeMatch.MatcherOps.MλIsFail(_2))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            SqlExpr _3 = default;
                            _3 = _2;
                            c.c.SyncParent();
                            return this.CreateWhenClause(_1, _3);
                        }
                    }
                }
            }

            // This is the shared failure exit for both a missing WHEN and a failed expression.
            c.c.Reset(f);
            return default;
        }

        /// <summary>
        /// Parses a PL/pgSQL alias declaration such as "x ALIAS FOR $1". The four parts are
        /// required in this order: a name, ALIAS, FOR, then a variable from GetVariableName. The
        /// name, both keyword tokens and the variable go to CreateAliasParameter.
        /// </summary>
        protected virtual ISqlDeclarationItem AliasParameter(in Fragment<ParserToken> s)
        {
            int f = 0;
            CursorForFragment<ParserToken> c = default;
            if (s.MλAlloc(ref c))
            {
                f = c.c.RootIndex;
                c.c.Save();
                Fragment<ParserToken> fragment = c.c.CreateFragment();
                SqlName _1 = default;
                // The name is parsed first with InvalidVariablesNames passed through. A name that
                // this call rejects stops the whole declaration.
                _1 = this.Name(ref fragment, InvalidVariablesNames);
                if (AnyTypeMatch.MatcherOps.MλIsFail(_1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    SqlName _2 = default;
                    _2 = _1;
                    // The name has already been committed at this point. If ALIAS, FOR or the
                    // variable fails afterwards, the Reset at the end undoes the whole attempt
                    // from the root index.
                    if (c.c.MoveNext())
                    {
                        if (!(((c.c.Value) is null) ? false : (c.c.Value).MλMatch<RObjectType>(_Tokens._ALIAS, this, default(RObjectType))))
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            ParserToken _3 = default;
                            _3 = c.c.Value;
                            if (c.c.MoveNext())
                            {
                                if (!(((c.c.Value) is null) ? false : (c.c.Value).MλMatch<RObjectType>(_Tokens._FOR, this, default(RObjectType))))
                                {
                                    this.MλFailed(c.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(c.c.Value);
                                    ParserToken _4 = default;
                                    _4 = c.c.Value;
                                    c.c.Save();
                                    fragment = c.c.CreateFragment();
                                    Choice<SqlDollarExpression, SqlName> _5 = default;
                                    _5 = this.GetVariableName(in fragment);
                                    if (AnyTypeMatch.MatcherOps.MλIsFail(_5))
                                    {
                                        c.c.Rollback();
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        Choice<SqlDollarExpression, SqlName> _6 = default;
                                        _6 = _5;
                                        c.c.SyncParent();
                                        return this.CreateAliasParameter(_2, _3, _4, _6);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            c.c.Reset(f);
            return default;
        }

        /// <summary>
        /// Returns either a positional parameter as SqlDollarExpression or a plain SqlName, wrapped
        /// in a Choice. The positional form is tried first, so it takes precedence over the name
        /// form whenever both could apply.
        /// </summary>
        protected virtual Choice<SqlDollarExpression, SqlName> GetVariableName(in Fragment<ParserToken> s)
        {
            int f = 0;
            CursorForFragment<ParserToken> c = default;
            Fragment<ParserToken> fragment;
            if (s.MλAlloc(ref c))
            {
                f = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                SqlExpr _1 = default;
                _1 = this.PositionalParameterReference(ref fragment);
                if (AnyTypeMatch.MatcherOps.MλIsFail(_1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    SqlDollarExpression _3 = default;
                    // PositionalParameterReference returns an SqlExpr, but only an
                    // SqlDollarExpression is accepted. Any other expression type leaves _3 null,
                    // and control falls through to the Name alternative.
                    _3 = _1 as SqlDollarExpression;
                    if (!(_3 is null))
                    {
                        SqlDollarExpression _2 = default;
                        _2 = _3;
                        c.c.SyncParent();
                        return (Choice<SqlDollarExpression, SqlName>)_2;
                    }
                }
            }

            // The cursor is reset to the root index before the second alternative, so Name parses
            // from the same start as the first attempt.
            c.c.Reset(f);
            if (s.MλAlloc(ref c))
            {
                f = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                SqlName _4 = default;
                _4 = this.Name(ref fragment);
                if (AnyTypeMatch.MatcherOps.MλIsFail(_4))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    SqlName _5 = default;
                    _5 = _4;
                    c.c.SyncParent();
                    return (Choice<SqlDollarExpression, SqlName>)_5;
                }
            }

            c.c.Reset(f);
            return default;
        }

        /// <summary>
        /// Parses a correlation name followed by a parenthesised list of table elements, as in "AS
        /// t (a int, b text)". Both parts are required. The two results are passed to
        /// CreateAsColumnDefinition.
        /// </summary>
        protected virtual PgAsColumnDefinition AsColumnDefinition(in Fragment<ParserToken> s)
        {
            int f = 0;
            CursorForFragment<ParserToken> c = default;
            if (s.MλAlloc(ref c))
            {
                f = c.c.RootIndex;
                c.c.Save();
                Fragment<ParserToken> fragment = c.c.CreateFragment();
                SqlAsCorrelationName _1 = default;
                _1 = this.AsCorrelationNameWithOptionalAliasName(in fragment);
                if (AnyTypeMatch.MatcherOps.MλIsFail(_1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    SqlAsCorrelationName _2 = default;
                    _2 = _1;
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    SqlTableElementList _3 = default;
                    _3 = this.TableElementList(ref fragment);
                    if (AnyTypeMatch.MatcherOps.MλIsFail(_3))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        SqlTableElementList _4 = default;
                        _4 = _3;
                        c.c.SyncParent();
                        return this.CreateAsColumnDefinition(_2, _4);
                    }
                }
            }

            c.c.Reset(f);
            return default;
        }

        /// <summary>
        /// Tries four alternatives in order. The first is AS with a name. The second is AS alone,
        /// which gives a null name. The third is a guard that returns default when
        /// IsInvalidIdentForAlias does not fail. The fourth is a bare name with no AS token.
        /// </summary>
        protected virtual SqlAsCorrelationName AsCorrelationNameWithOptionalAliasName(in Fragment<ParserToken> s)
        {
            int f = 0;
            CursorForFragment<ParserToken> c = default;
            Fragment<ParserToken> fragment;
            if (s.MλAlloc(ref c))
            {
                f = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // AS followed by a name is tried before bare AS, so a name that follows AS is
                    // consumed when it is present.
                    if (!(((c.c.Value) is null) ? false : (c.c.Value).MλMatch<RObjectType>(_Tokens._AS, this, default(RObjectType))))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        ParserToken _1 = default;
                        _1 = c.c.Value;
                        c.c.Save();
                        fragment = c.c.CreateFragment();
                        SqlName _2 = default;
                        _2 = this.Name(ref fragment, NamesValidation);
                        if (AnyTypeMatch.MatcherOps.MλIsFail(_2))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            SqlName _3 = default;
                            _3 = _2;
                            c.c.SyncParent();
                            return this.CreateAsCorrelationName(_1, _3);
                        }
                    }
                }
            }

            c.c.Reset(f);
            if (s.MλAlloc(ref c))
            {
                f = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // This branch runs only when AS was not followed by a valid name. It builds
                    // the node with a default SqlName.
                    if (!(((c.c.Value) is null) ? false : (c.c.Value).MλMatch<RObjectType>(_Tokens._AS, this, default(RObjectType))))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        ParserToken _4 = default;
                        _4 = c.c.Value;
                        c.c.SyncParent();
                        return this.CreateAsCorrelationName(_4, default(SqlName));
                    }
                }
            }

            c.c.Reset(f);
            if (s.MλAlloc(ref c))
            {
                f = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                // When IsInvalidIdentForAlias succeeds, the method returns default, the same value
                // as its final failure path. The bare-name alternative below is then never tried
                // for this input.
                if (NullableMatch.MatcherOps.MλIsFail<bool>(this.IsInvalidIdentForAlias(ref fragment)))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    c.c.SyncParent();
                    return default;
                }
            }

            c.c.Reset(f);
            if (s.MλAlloc(ref c))
            {
                f = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                SqlName _7 = default;
                // This is the last resort: a name with no AS. The node gets a default token in
                // place of the AS keyword.
                _7 = this.Name(ref fragment, NamesValidation);
                if (AnyTypeMatch.MatcherOps.MλIsFail(_7))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    SqlName _8 = default;
                    _8 = _7;
                    c.c.SyncParent();
                    return this.CreateAsCorrelationName(default(ParserToken), _8);
                }
            }

            c.c.Reset(f);
            return default;
        }

        /// <summary>
        /// Tries the PostgreSQL table factor options in order: WITH ORDINALITY, a table sample
        /// clause, and then a column definition. The first that succeeds is returned. The options
        /// list is not read here and is passed only to the base implementation.
        /// </summary>
        protected override ISqlTableFactorOption TableFactorOption(in Fragment<ParserToken> s, IList<ISqlTableFactorOption> options)
        {
            int f = 0;
            CursorForFragment<ParserToken> c = default;
            Fragment<ParserToken> fragment;
            if (s.MλAlloc(ref c))
            {
                f = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                SqlWithOrdinality _1 = default;
                _1 = this.WithOrdinality(ref fragment);
                if (AnyTypeMatch.MatcherOps.MλIsFail(_1))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    SqlWithOrdinality _2 = default;
                    _2 = _1;
                    c.c.SyncParent();
                    return _2;
                }
            }

            c.c.Reset(f);
            if (s.MλAlloc(ref c))
            {
                f = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                SqlTableSampleClause _3 = default;
                _3 = this.TableSampleClause(ref fragment);
                if (AnyTypeMatch.MatcherOps.MλIsFail(_3))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    SqlTableSampleClause _4 = default;
                    _4 = _3;
                    c.c.SyncParent();
                    return _4;
                }
            }

            c.c.Reset(f);
            if (s.MλAlloc(ref c))
            {
                f = c.c.RootIndex;
                c.c.Save();
                fragment = c.c.CreateFragment();
                PgAsColumnDefinition _5 = default;
                _5 = this.AsColumnDefinition(in fragment);
                if (AnyTypeMatch.MatcherOps.MλIsFail(_5))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    PgAsColumnDefinition _6 = default;
                    _6 = _5;
                    c.c.SyncParent();
                    return _6;
                }
            }

            c.c.Reset(f);
            // No PostgreSQL-specific option matched. The cursor is reset, and the base parser
            // handles the same fragment together with the options list.
            return base.TableFactorOption(in s, options);
        }

        /// <summary>
        /// Parses "(" then a comma-separated sequence of table elements then ")". The elements and
        /// separator tokens build up in the tableElements and commas variables. Both parentheses
        /// and the lists are passed to CreateSqlTableElementList.
        /// </summary>
        protected override SqlTableElementList TableElementList(in Fragment<ParserToken> s)
        {
            int f = 0;
            CursorForFragment<ParserToken> c = default;
            if (s.MλAlloc(ref c))
            {
                f = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(((c.c.Value) is null) ? false : (c.c.Value).MλMatch<RObjectType>(_Tokens._LPAR, this, default(RObjectType))))
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        ParserToken _1 = default;
                        _1 = c.c.Value;
                        IList<ParserToken> commas = null;
                        IList<ISqlTableElement> tableElements = null;
                        // This snapshot holds the list references as they stood after the last
                        // committed pass. It starts with both lists null.
                        var committed = new { commas, tableElements };
                        while (true)
                        {
                            c.c.Save();
                            Fragment<ParserToken> fragment = c.c.CreateFragment();
                            // Seq fills tableElements and commas by reference, using
                            // FirstTableElement for each element, COMMA as the separator and
                            // ColumnDefinitionRecovery for recovery. A failing Seq ends the loop
                            // without a commit.
                            if (NullableMatch.MatcherOps.MλIsFail<bool>(base.Seq<ISqlTableElement, PgParser, SqlColumnDefinition>(this, ref fragment, new BaseParser.SequenceElementParser<ISqlTableElement, PgParser>((PgParser p, Fragment<ParserToken> s2) => p.FirstTableElement(ref s2)), _Tokens._COMMA, ColumnDefinitionRecovery, SqlColumnDefinition.Factory, ref tableElements, ref commas, false, 0, Int32.MaxValue)))
                            {
                                break;
                            }

                            c.c.Sync();
                            // A pass that read no token ends the loop (the list may be empty).
                            if (AnyTypeMatch.MatcherOps.MλIsFail(tableElements) || fragment.EndIndex == fragment.RootIndex)
                            {
                                break;
                            }

                            c.c.Commit();
                            committed = new { commas, tableElements };
                        }

                        // Rolls back the Save of the pass that ended the loop. The lists are then
                        // set back to the snapshot, so they reflect only passes that were
                        // committed.
                        c.c.Rollback();
                        commas = committed.commas;
                        tableElements = committed.tableElements;
                        if (c.c.MoveNext())
                        {
                            if (!(((c.c.Value) is null) ? false : (c.c.Value).MλMatch<RObjectType>(_Tokens._RPAR, this, default(RObjectType))))
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                ParserToken _2 = default;
                                _2 = c.c.Value;
                                c.c.SyncParent();
                                // For "()", no pass is committed, so both lists are still null
                                // when they are passed with the two parenthesis tokens. A missing
                                // ")" instead leads to the reset and a default return.
                                return this.CreateSqlTableElementList(_1, tableElements, commas, _2);
                            }
                        }
                    }
                }
            }

            c.c.Reset(f);
            return default;
        }

    }

}
