/*
 * Extends the SQL parser with dialect rules for an alias after an expression, an AS COPY clause
 * with an optional column list and FROM sources, ENABLED/DISABLED constraint options, a NULLSEQUAL
 * expression and a using-parameters post argument. Each rule gets a cursor over its input fragment
 * and records its root index. Around a sub-rule it calls Save, creates a child fragment and
 * invokes the sub-rule. A fail result leads to Rollback; success leads to Sync and Commit. A rule
 * that succeeds calls SyncParent before building its node through a Create method, and one that
 * fails resets the cursor to the recorded index and returns null. The two overrides try the
 * dialect form first and fall back to the base parser's rule.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Vt.Sql.Ast;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using MatchFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableMatchFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.Vt.Sql.Parser;

partial class VtParser
{
    /// <summary>
    /// Parses an expression and passes it to CheckAsClause, which wraps it in an alias node. The
    /// result is returned only when both steps succeed. If either step yields a fail result, the
    /// cursor is reset to the recorded index and the base rule parses the same input from the
    /// start. insideSelectColumnList is used only by that fallback.
    /// </summary>
    protected override SqlExpr ExpressionWithOptionalAsClause(in Fragment<Token> s, bool insideSelectColumnList)
    {
        var c = default(CursorForFragment<Token>);

        // Stays 0 when the cursor cannot be allocated, so the reset before the fallback then uses
        // index 0.
        int mark0_0 = 0;

        SqlExpr p_0, r_0 = null;
        SqlExpr t_0 = null;
        if (s.MλAlloc(ref c))
        {
            mark0_0 = c.c.RootIndex;
            c.c.Save();
            var fragment = c.c.CreateFragment();
            p_0 = this.Expression(ref fragment);
            if (MatchFail.MλIsFail(p_0))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                r_0 = p_0;

                c.c.Save();
                fragment = c.c.CreateFragment();
                // The already parsed expression goes into CheckAsClause as an argument, so the
                // alias step starts at the token right after it instead of parsing the expression
                // again.
                t_0 = this.CheckAsClause(r_0, in fragment);
                if (MatchFail.MλIsFail(t_0))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    r_0 = t_0;

                    // SyncParent appears only on success paths, directly before a node is
                    // returned.
                    c.c.SyncParent();

                    return r_0;
                }
            }
        }

        c.c.Reset(mark0_0);

        return base.ExpressionWithOptionalAsClause(in s, insideSelectColumnList);
    }


    /// <summary>
    /// Tries two alias forms in order on the tokens after expr. The first is an AS literal, wrapped
    /// by CreateExprAsLiteral, and the second is an AS name clause, wrapped by CreateExprAlias. It
    /// returns the wrapped expression from the first form whose parse and Create result are both
    /// not a fail. Otherwise it resets and returns null.
    /// </summary>
    protected virtual SqlExpr CheckAsClause(SqlExpr expr, in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);

        int mark0_0 = 0;

        SqlAsLiteral p_0, r_0 = null;
        SqlExprAsLiteral t_0 = null;
        Fragment<Token> fragment;
        if (s.MλAlloc(ref c))
        {
            mark0_0 = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            p_0 = this.AsLiteral(ref fragment);
            if (MatchFail.MλIsFail(p_0))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                r_0 = p_0;

                // The literal is only kept if the Create step also succeeds; a fail here drops
                // through to the reset and the second alternative.
                t_0 = CreateExprAsLiteral(expr, r_0);
                if (!MatchFail.MλIsFail(t_0))
                {
                    expr = t_0;

                    c.c.SyncParent();

                    return expr;
                }
            }
        }

        // The first alternative did not produce a node, so the cursor returns to the recorded
        // index and the AS name alternative starts from the same token.
        c.c.Reset(mark0_0);

        // as_clause : _AS name

        SqlAsClause p_1, r_1 = null;
        SqlExprAlias t_1 = null;
        // The same cursor variable is allocated again, and mark0_0 is recorded afresh for this
        // alternative.
        if (s.MλAlloc(ref c))
        {
            mark0_0 = c.c.RootIndex;
            c.c.Save();
            fragment = c.c.CreateFragment();
            p_1 = this.AsClause(ref fragment);
            if (MatchFail.MλIsFail(p_1))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                r_1 = p_1;

                t_1 = CreateExprAlias(expr, r_1);
                if (!MatchFail.MλIsFail(t_1))
                {
                    expr = t_1;

                    c.c.SyncParent();

                    return expr;
                }
            }
        }

        c.c.Reset(mark0_0);

        return null;
    }


    /// <summary>
    /// Matches AS, then COPY, then an optional column list, then FROM followed by a comma-separated
    /// list of one or more sources. If input ends or either keyword is missing, the cursor is reset
    /// and null is returned before any optional part is tried.
    /// </summary>
    protected virtual VtAsCopyFrom AsCopyFrom(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        var mark0_0 = 0u;

        int mark1_0 = 0;

        Token s_0 = null;

        Token s_1 = null;

        VtAsCopyColumns p_0;
        VtAsCopyColumns r_0 = null;
        Token s_2 = null;

        IList<VtAsCopyFromSource> p_1 = null;
        IList<Token> s_3 = null;

        var mark2_0 = r_0;
        var tryFrom = false;
        Fragment<Token> fragment;

        if (s.MλAlloc(ref c))
        {
            mark1_0 = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                c.c.Reset(mark1_0);

                return null;
            }

            if (c.c.Value?.MλMatch(AnsiTokens._AS, this, default(RObjectType)) != true)
            {
                this.MλFailed(c.c.Value);
                c.c.Reset(mark1_0);

                return null;
            }
            else
            {
                this.MλMatched(c.c.Value);
            }

            s_0 = c.c.Value;
            if (!c.c.MoveNext())
            {
                c.c.Reset(mark1_0);

                return null;
            }

            if (c.c.Value?.MλMatch(AnsiTokens._COPY_, this, default(RObjectType)) != true)
            {
                this.MλFailed(c.c.Value);
                c.c.Reset(mark1_0);

                return null;
            }
            else
            {
                this.MλMatched(c.c.Value);
            }

            s_1 = c.c.Value;

            // optional as_copy_columns
            c.c.Save();
            // Bit 0 of mark0_0 marks that the pass without a column list has already run. It is
            // cleared before the first attempt.
            mark0_0 &= 0xFFFF_FFFEu;
            // mark2_0 keeps the column result from before the optional attempt (null), so a retry
            // can restore r_0 to it.
            mark2_0 = r_0;

            c.c.Save();
            fragment = c.c.CreateFragment();
            p_0 = this.AsCopyColumns(in fragment);
            if (MatchFail.MλIsFail(p_0))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                r_0 = p_0;
                // tryFrom is set only when the column list parsed. On failure the first loop pass
                // skips FROM and moves straight to the retry without columns.
                tryFrom = true;
            }
        }

        // Makes at most two passes. The first runs after a parsed column list. The second runs
        // after Restore, from the point saved before the column list, with r_0 set back. Example:
        // for AS COPY FROM 'a', the column list fails, the first pass skips, bit 0 is set, and the
        // second pass matches FROM and the single source.
        while (true)
        {
            if (tryFrom && c.c.MoveNext())
            {
                if (c.c.Value?.MλMatch(AnsiTokens._FROM_, this, default(RObjectType)) != true)
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    s_2 = c.c.Value;

                    // as_copy_from_source list
                    c.c.Save();
                    fragment = c.c.CreateFragment();
                    // Seq collects the sources into p_1 and the comma separators into s_3,
                    // requiring at least one source with int.MaxValue as the upper bound.
                    if (!NullableMatchFail.MλIsFail(Seq(this, ref fragment, new SequenceElementParser<VtAsCopyFromSource, VtParser>((parser, s2) =>
                                                                                                                                    parser.AsCopyFromSource(in s2)), AnsiTokens._COMMA, ref p_1, ref s_3, false, 1, int.MaxValue)))
                    {
                        c.c.Sync();
                        c.c.Commit();

                        c.c.SyncParent();

                        // r_0 is null here when the second pass, without a column list, succeeded.
                        return CreateAsCopyFrom(s_0, s_1, r_0, s_2, p_1, s_3);
                    }
                    else
                    {
                        c.c.Rollback();
                    }
                }
            }

            // Once bit 0 is set, a further failure ends the loop instead of retrying again.
            if ((mark0_0 & 0x0000_0001u) != 0u)
            {
                break;
            }

            mark0_0 |= 0x0000_0001u;
            c.c.Restore();
            r_0 = mark2_0;
            tryFrom = true;
        }

        // Both passes failed: the optional-part save is rolled back and the cursor reset to the
        // recorded index.
        c.c.Rollback();

        c.c.Reset(mark1_0);

        return null;
    }


    /// <summary>
    /// Matches an optional COLUMN OPTION token pair followed by a parenthesised, comma-separated
    /// list of one or more column definitions. CreateAsCopyColumns receives the COLUMN and OPTION
    /// tokens (null when the prefix is absent), both parentheses, the definitions and the comma
    /// tokens.
    /// </summary>
    protected virtual VtAsCopyColumns AsCopyColumns(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        var mark0_0 = 0u;
        int mark1_0 = 0;

        Token s_0 = null;

        Token s_1 = null;

        Token s_2 = null;

        IList<SqlColumnDefinition> p = null;
        IList<Token> s_3 = null;

        Token s_4 = null;

        (Token tkoption, Token tkcolumn)? mark2_0 = null;
        var tryColumns = false;

        if (s.MλAlloc(ref c))
        {
            mark1_0 = c.c.RootIndex;

            // optional _COLUMN _OPTION
            c.c.Save();
            // At end of input bit 0 is set at once, so the loop makes a single pass whose MoveNext
            // fails and then exits.
            if (c.c.MoveNext() == false)
            {
                mark0_0 |= 0x0000_0001u;
                tryColumns = true;
            }
            else
            {
                mark0_0 &= 0xFFFF_FFFEu;
                // The prefix tokens as they stand before the attempt are kept so a retry can put
                // s_0 and s_1 back.
                mark2_0 = (s_1, s_0);

                if (c.c.Value?.MλMatch(AnsiTokens._COLUMN, this, default(RObjectType)) != true)
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    s_0 = c.c.Value;

                    if (c.c.MoveNext())
                    {
                        if (c.c.Value?.MλMatch(AnsiTokens._OPTION, this, default(RObjectType)) != true)
                        {
                            this.MλFailed(c.c.Value);
                        }
                        else
                        {
                            this.MλMatched(c.c.Value);
                            s_1 = c.c.Value;
                            // tryColumns is set only when both COLUMN and OPTION matched. A
                            // partial prefix leaves it false, so the first pass goes straight to
                            // the retry.
                            tryColumns = true;
                        }
                    }
                }
            }
        }

        // Makes at most two passes: one after the prefix, and one after Restore from the point
        // saved before it with the prefix tokens restored. Example: for (a, b), COLUMN fails on
        // the parenthesis, the first pass skips, bit 0 is set, and the second pass matches the
        // parenthesised list.
        while (true)
        {
            if (tryColumns && c.c.MoveNext())
            {
                if (c.c.Value?.MλMatch(AnsiTokens._LPAR, this, default(RObjectType)) != true)
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    s_2 = c.c.Value;

                    // as_copy_column_definition list
                    c.c.Save();
                    var fragment = c.c.CreateFragment();
                    // The definitions go to p and the commas to s_3, with at least one definition
                    // required.
                    if (NullableMatchFail.MλIsFail(Seq(this, ref fragment, new SequenceElementParser<SqlColumnDefinition, VtParser>((parser, s2) =>
                                                                                                                                 parser.AsCopyColumnDefinition(in s2)), AnsiTokens._COMMA, ref p, ref s_3, false, 1, int.MaxValue)))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();

                        // A closing parenthesis must follow the list; without it this pass falls
                        // through to the retry or to failure.
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value?.MλMatch(AnsiTokens._RPAR, this, default(RObjectType)) != true)
                            {
                                this.MλFailed(c.c.Value);
                            }
                            else
                            {
                                this.MλMatched(c.c.Value);
                                s_4 = c.c.Value;

                                c.c.SyncParent();

                                return CreateAsCopyColumns(s_0, s_1, s_2, p, s_3, s_4);
                            }
                        }
                    }
                }
            }

            if ((mark0_0 & 0x0000_0001u) != 0u)
            {
                break;
            }

            c.c.Restore();
            mark0_0 |= 0x0000_0001u;
            s_1 = mark2_0.Value.tkoption;
            s_0 = mark2_0.Value.tkcolumn;
            tryColumns = true;
        }

        c.c.Rollback();

        c.c.Reset(mark1_0);

        return null;
    }


    /// <summary>
    /// Parses a name followed by zero or more column options, adding each through AddBinding until
    /// AsCopyColumnDefinitionOption fails. With no options p_1 stays null and i_0 stays 0.
    /// </summary>
    protected virtual SqlColumnDefinition AsCopyColumnDefinition(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);

        int mark0_0 = 0;

        SqlName p_0, r_0 = null;

        int i_0 = 0;
        var p_1 = (IList<ISqlColumnDefinitionOption>)null;

        if (s.MλAlloc(ref c))
        {
            mark0_0 = c.c.RootIndex;
            c.c.Save();
            var fragment = c.c.CreateFragment();
            p_0 = this.Name(ref fragment);
            if (MatchFail.MλIsFail(p_0))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                r_0 = p_0;

                // i_0 tracks the option count after each success. It is 0 while p_1 is still null.
                i_0 = p_1 == null ? 0 : p_1.Count;

                while (true)
                {
                    c.c.Save();

                    fragment = c.c.CreateFragment();
                    var t_0 = this.AsCopyColumnDefinitionOption(in fragment);
                    if (MatchFail.MλIsFail(t_0))
                    {
                        // A failed option ends the option list without failing the definition.
                        c.c.Rollback();

                        break;
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();

                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref p_1, t_0);
                        i_0 = p_1 == null ? 0 : p_1.Count;
                    }
                }

                // SetLength receives the count recorded after the last successful option.
                Zenletia.Matchine.Runtime.MatcherOps.SetLength(p_1, i_0);

                c.c.SyncParent();

                return CreateAsCopyColumnDefinition(r_0, p_1);
            }
        }

        c.c.Reset(mark0_0);

        return null;
    }


    /// <summary>
    /// Its single alternative is an AS expression column option, returned as is or replaced by null
    /// after a reset.
    /// </summary>
    protected virtual ISqlColumnDefinitionOption AsCopyColumnDefinitionOption(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);

        int mark1_0 = 0;

        SqlAsExpressionColumnOption p_0, r_0 = null;
        if (s.MλAlloc(ref c))
        {
            mark1_0 = c.c.RootIndex;
            c.c.Save();
            var fragment = c.c.CreateFragment();
            p_0 = this.AsExpressionColumnOption(ref fragment);
            if (MatchFail.MλIsFail(p_0))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                r_0 = p_0;

                c.c.SyncParent();

                return r_0;
            }
        }

        c.c.Reset(mark1_0);

        return null;
    }


    /// <summary>
    /// Matches a single ENABLED or DISABLED token and builds the option from that token. ENABLED is
    /// tested first. DISABLED is tested only if ENABLED did not match and bit 0 is still clear, and
    /// testing it sets that bit so it runs once.
    /// </summary>
    protected virtual VtEnabledDisabledConstraintOption EnabledDisabledConstraintOption(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        var mark0_0 = 0u;

        int mark1_0 = 0;

        Token r = null;

        var optionMatched = false;
        if (s.MλAlloc(ref c))
        {
            mark1_0 = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                c.c.Reset(mark1_0);

                return null;
            }

            // _ENABLED
            c.c.Save();
            // Clears bit 0 so the DISABLED test below is still allowed.
            mark0_0 &= 0xFFFF_FFFEu;
            if (c.c.Value?.MλMatch(AnsiTokens._ENABLED, this, default(RObjectType)) != true)
            {
                this.MλFailed(c.c.Value);
            }
            else
            {
                this.MλMatched(c.c.Value);
                optionMatched = true;
            }
        }
        else
        {
            c.c.Restore();
        }

        if (!optionMatched && (mark0_0 & 0x0000_0001u) == 0u)
        {
            mark0_0 |= 0x0000_0001u;

            // _DISABLED
            if (c.c.Value?.MλMatch(AnsiTokens._DISABLED, this, default(RObjectType)) != true)
            {
                this.MλFailed(c.c.Value);
            }
            else
            {
                this.MλMatched(c.c.Value);
                optionMatched = true;
            }
        }

        if (optionMatched)
        {
            // r is the token under the cursor, whichever of the two keywords matched.
            r = c.c.Value;

            c.c.SyncParent();

            return CreateEnabledDisabledConstraintOption(r);
        }

        c.c.Rollback();

        c.c.Reset(mark1_0);

        return null;
    }


    /// <summary>
    /// Parses a literal expression, then tries an optional ON clause. With ON the source carries
    /// the parsed FromSourceOn. Without it, the saved state is restored and r_1 is set back to r_3
    /// (null) before the source is built.
    /// </summary>
    protected virtual VtAsCopyFromSource AsCopyFromSource(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        var mark0_0 = 0u;

        int mark1_0 = 0;

        SqlExpr p_0, r_0 = null;
        SqlLiteralExpr t_0 = null;

        VtFromSourceOn p_1, r_1 = null;
        VtFromSourceOn r_3 = r_1;
        if (s.MλAlloc(ref c))
        {
            mark1_0 = c.c.RootIndex;
            c.c.Save();
            var fragment = c.c.CreateFragment();
            p_0 = this.LiteralExpression(ref fragment);
            if (MatchFail.MλIsFail(p_0))
            {
                c.c.Rollback();
                c.c.Reset(mark1_0);

                return null;
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                r_0 = p_0;
            }

            // LiteralExpression returns a SqlExpr, so the type test keeps only SqlLiteralExpr
            // results; any other result resets the cursor and returns null.
            t_0 = r_0 as SqlLiteralExpr;
            if (t_0 is null)
            {
                c.c.Reset(mark1_0);

                return null;
            }

            // optional from_source_on
            c.c.Save();
            mark0_0 &= 0xFFFF_FFFEu;
            // r_3 holds the ON result before the attempt (null) for the path without ON.
            r_3 = r_1;

            c.c.Save();
            fragment = c.c.CreateFragment();
            p_1 = this.FromSourceOn(in fragment);
            if (MatchFail.MλIsFail(p_1))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                r_1 = p_1;

                c.c.SyncParent();

                return CreateAsCopyFromSource(t_0, r_1);
            }
        }

        // Reached when the ON clause did not parse. Bit 0 makes this path without ON run once, and
        // it still succeeds with a null ON part.
        if ((mark0_0 & 0x0000_0001u) == 0u)
        {
            mark0_0 |= 0x0000_0001u;
            c.c.Restore();
            r_1 = r_3;

            c.c.SyncParent();

            return CreateAsCopyFromSource(t_0, r_1);
        }

        c.c.Rollback();

        c.c.Reset(mark1_0);

        return null;
    }


    /// <summary>
    /// Matches ON followed by an expression and builds the node from the ON token and that
    /// expression. If either part fails, the cursor is reset and null is returned.
    /// </summary>
    protected virtual VtFromSourceOn FromSourceOn(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);

        int mark0_0 = 0;

        Token s_0 = null;

        SqlExpr p_0, r_0 = null;
        SqlExpr r = null;
        if (s.MλAlloc(ref c))
        {
            mark0_0 = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                if (c.c.Value?.MλMatch(AnsiTokens._ON, this, default(RObjectType)) != true)
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    s_0 = c.c.Value;
                    c.c.Save();
                    var fragment = c.c.CreateFragment();
                    p_0 = this.Expression(ref fragment);
                    if (MatchFail.MλIsFail(p_0))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        r_0 = p_0;
                        r = r_0;

                        c.c.SyncParent();

                        return CreateFromSourceOn(s_0, r);
                    }
                }
            }
        }

        c.c.Reset(mark0_0);

        return null;
    }


    /// <summary>
    /// Matches the dialect's own NULLSEQUAL token, taken from Tokens rather than AnsiTokens,
    /// followed by an expression, and builds the node from both.
    /// </summary>
    protected virtual VtNullsEqualExpr NullsEqualExpr(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);

        int mark0_0 = 0;

        Token r = null;

        SqlExpr p_0, r_0 = null;
        SqlExpr r_1 = null;
        if (s.MλAlloc(ref c))
        {
            mark0_0 = c.c.RootIndex;
            if (c.c.MoveNext())
            {
                // _NULLSEQUAL
                if (c.c.Value?.MλMatch(Tokens._NULLSEQUAL, this, default(RObjectType)) != true)
                {
                    this.MλFailed(c.c.Value);
                }
                else
                {
                    this.MλMatched(c.c.Value);
                    r = c.c.Value;
                    c.c.Save();

                    // expression
                    var fragment = c.c.CreateFragment();
                    p_0 = this.Expression(ref fragment);
                    if (MatchFail.MλIsFail(p_0))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        r_0 = p_0;
                        r_1 = r_0;

                        c.c.SyncParent();

                        return CreateNullsEqualExpr(r, r_1);
                    }
                }
            }
        }

        c.c.Reset(mark0_0);

        return null;
    }


    /// <summary>
    /// Tries using-parameters first and returns them as the post argument. Otherwise it resets to
    /// the recorded index and defers to the base rule on the same input.
    /// </summary>
    protected override ISqlPostArgument PostArgument(in Fragment<Token> s)
    {
        var c = default(CursorForFragment<Token>);
        int mark0_0 = 0;

        VtUsingParameters p, r_0 = null;
        if (s.MλAlloc(ref c))
        {
            mark0_0 = c.c.RootIndex;
            c.c.Save();
            var fragment = c.c.CreateFragment();
            p = this.UsingParameters(in fragment);
            if (MatchFail.MλIsFail(p))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                r_0 = p;

                c.c.SyncParent();

                return r_0;
            }
        }

        c.c.Reset(mark0_0);

        return base.PostArgument(in s);
    }

}
