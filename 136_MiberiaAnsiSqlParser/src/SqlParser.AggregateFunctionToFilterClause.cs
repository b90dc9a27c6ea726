/*
 * Parses aggregate-function syntax in SQL from a token fragment: the COUNT(*) form, general set
 * functions, and ranking or percentile functions with an optional WITHIN GROUP trailer, plus
 * standalone WITHIN GROUP and FILTER clauses. Each rule allocates a cursor over its fragment,
 * remembers the root index, and walks tokens with MoveNext, testing each one against a Tokens
 * constant. Nested rules run on a fragment cut from the current cursor between a Save and either a
 * Rollback or a Sync plus Commit, so a failed nested parse leaves the outer position intact. On
 * success a rule calls SyncParent and returns a node built by a Create factory. On failure it
 * resets the cursor to the root index and returns null, and the rules here check nested results
 * with MλIsFail.
 */
using System.Collections.Generic;

using Zenletia.Common.Tools.Parser;

using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;

using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;

using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

namespace Miberia.AnsiSql.Parser;

/// <inheritdoc/>
public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
{
    #region Method's Rules

    /// <summary>
    /// Tries three alternatives in order and returns the first that succeeds: the literal COUNT ( *
    /// ) form, then GeneralSetFunction, then OrderedSetFunction. It returns null if none of them
    /// matches. i_65 is reassigned to the root index at the start of each alternative, so every
    /// failure path resets to the same starting token. Example: for COUNT ( x ), COUNT and the left
    /// parenthesis match but x fails the TIMES test. The cursor is reset, and the same tokens are
    /// then offered to GeneralSetFunction.
    /// </summary>
    protected virtual SqlExpr AggregateFunction(in Fragment<Token> s)
    {
        // The cursor is filled by MλAlloc. When allocation fails, each alternative skips straight
        // to its reset path.
        var manipulator = default(CursorForFragment<Token>);
        var i_65 = 0;
        IList<Token>? _jinternal_list_15 = default;
        SqlExpr? _minternal_qualifiedNameExpr_i = default;
        SqlExpr? name = default;
        Token? i_66 = default;
        IList<Token>? _jinternal_list_16 = default;
        Token? i_67 = default;
        SqlArgumentList? _minternal_timesArgumentsList_i = default;
        SqlArgumentList? args = default;
        SqlFunctionExpr? _minternal_functionExpr_i = default;
        SqlFunctionExpr? expr = default;

        // The first alternative consumes exactly four tokens. A token mismatch records MλFailed
        // and falls through to the shared reset label, while running out of tokens or a failing
        // factory jumps there directly.
        if (s.MλAlloc(ref manipulator))
        {
            i_65 = manipulator.c.RootIndex;

            if (manipulator.c.MoveNext())
            {
                // A null current token counts as a mismatch, so MλMatch is never called on null.
                // The same guard is used for every token test below.
                if (manipulator.c.Value is object ? manipulator.c.Value.MλMatch(Tokens._COUNT, this, default(RObjectType)) : false)
                {
                    MλMatched(manipulator.c.Value);
                    // COUNT is collected into its own binding list, so the function name becomes a
                    // qualified-name expression, the same way OrderedSetFunction builds its names.
                    MatcherOps.AddBinding(ref _jinternal_list_15, manipulator.c.Value);
                    _minternal_qualifiedNameExpr_i = CreateQualifiedNameExpr(_jinternal_list_15, null);

                    if (!_minternal_qualifiedNameExpr_i.MλIsFail())
                    {
                        name = _minternal_qualifiedNameExpr_i;

                        if (manipulator.c.MoveNext())
                        {
                            if (manipulator.c.Value is object ? manipulator.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType)) : false)
                            {
                                MλMatched(manipulator.c.Value);
                                i_66 = manipulator.c.Value;

                                if (manipulator.c.MoveNext())
                                {
                                    if (manipulator.c.Value is object ? manipulator.c.Value.MλMatch(Tokens._TIMES, this, default(RObjectType)) : false)
                                    {
                                        MλMatched(manipulator.c.Value);
                                        // The asterisk goes into a second list, separate from the
                                        // COUNT list, so it becomes its own qualified-name
                                        // expression inside the argument list.
                                        MatcherOps.AddBinding(ref _jinternal_list_16, manipulator.c.Value);

                                        if (manipulator.c.MoveNext())
                                        {
                                            if (manipulator.c.Value is object ? manipulator.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType)) : false)
                                            {
                                                MλMatched(manipulator.c.Value);
                                                i_67 = manipulator.c.Value;
                                                // The argument list receives both parenthesis tokens
                                                // and the asterisk expression, so the node carries
                                                // all three source tokens.
                                                _minternal_timesArgumentsList_i = CreateTimesArgumentsList(i_66, CreateQualifiedNameExpr(_jinternal_list_16, null), i_67);

                                                if (!_minternal_timesArgumentsList_i.MλIsFail())
                                                {
                                                    args = _minternal_timesArgumentsList_i;
                                                    _minternal_functionExpr_i = CreateFunctionExpr(name, args);

                                                    if (!_minternal_functionExpr_i.MλIsFail())
                                                    {
                                                        expr = _minternal_functionExpr_i;
                                                        // Success here skips the remaining two alternatives.
                                                        goto λsuccK_117;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                this.MλFailed(manipulator.c.Value);
                                            }
                                        }
                                        else
                                        {
                                            goto λfail_114;
                                        }
                                    }
                                    else
                                    {
                                        this.MλFailed(manipulator.c.Value);
                                    }
                                }
                                else
                                {
                                    goto λfail_114;
                                }
                            }
                            else
                            {
                                this.MλFailed(manipulator.c.Value);
                            }
                        }
                        else
                        {
                            goto λfail_114;
                        }
                    }
                    else
                    {
                        goto λfail_114;
                    }
                }
                else
                {
                    this.MλFailed(manipulator.c.Value);
                }
            }
            else
            {
                goto λfail_114;
            }
        }

// Reached from every failure of the COUNT(*) form. The cursor is rewound to the root index so the
// next alternative starts from the first token again.
λfail_114:
        manipulator.c.Reset(index: i_65);
        goto λfail_115;

// Every success exit calls SyncParent before returning the node.
λsuccK_117:
        manipulator.c.SyncParent();
        return expr;

λfail_115:
        SqlGeneralSetFunction? _minternal_generalSetFunction_i = default;
        SqlGeneralSetFunction? _vinternal_fld128 = default;

        // The second alternative hands a nested fragment, starting at the current position, to
        // GeneralSetFunction. Rollback discards the save point when that parse fails, and Sync
        // plus Commit accept the consumed tokens when it succeeds.
        if (s.MλAlloc(ref manipulator))
        {
            i_65 = manipulator.c.RootIndex;
            manipulator.c.Save();
            var _t_Parser_10 = this;
            Fragment<Token> _t_Par_37 = manipulator.c.CreateFragment();
            _minternal_generalSetFunction_i = _t_Parser_10.GeneralSetFunction(in _t_Par_37);

            if (_minternal_generalSetFunction_i.MλIsFail())
            {
                manipulator.c.Rollback();
            }
            else
            {
                manipulator.c.Sync();
                manipulator.c.Commit();
                _vinternal_fld128 = _minternal_generalSetFunction_i;
                goto λsuccK_118;
            }
        }

        // The reset runs after both a failed allocation and a failed nested parse, leaving the
        // cursor at the root for the ordered-set attempt.
        manipulator.c.Reset(index: i_65);
        goto λfail_116;

λsuccK_118:
        manipulator.c.SyncParent();
        return _vinternal_fld128;

λfail_116:
        SqlExpr? _minternal_orderedSetFunction_i = default;
        SqlExpr? _vinternal_fld127 = default;

        // The third alternative uses the same nested-call pattern, delegating to
        // OrderedSetFunction.
        if (s.MλAlloc(ref manipulator))
        {
            i_65 = manipulator.c.RootIndex;
            manipulator.c.Save();
            var _t_Parser_11 = this;
            Fragment<Token> _t_Par_38 = manipulator.c.CreateFragment();
            _minternal_orderedSetFunction_i = _t_Parser_11.OrderedSetFunction(in _t_Par_38);

            if (_minternal_orderedSetFunction_i.MλIsFail())
            {
                manipulator.c.Rollback();
            }
            else
            {
                manipulator.c.Sync();
                manipulator.c.Commit();
                _vinternal_fld127 = _minternal_orderedSetFunction_i;
                goto λsuccK_119;
            }
        }

        manipulator.c.Reset(index: i_65);
        goto λfail_117;

λsuccK_119:
        manipulator.c.SyncParent();
        return _vinternal_fld127;

// All three alternatives failed, so null signals that no aggregate function starts here.
λfail_117:
        return null;
    }

    /// <summary>
    /// Parses a ranking or percentile keyword, its argument list and an optional WITHIN GROUP
    /// clause. Because seven keywords share one continuation, votedFlags_3 records which keywords
    /// have already been tried. Bits 2 through 64 stand for DENSE_RANK, PERC_RANK, PERCENT_RANK,
    /// CUME_DIST, PERCENTILE_CONT and PERCENTILE_DISC, while RANK is tested first without a flag.
    /// Bit 1 guards the one-time fallback that drops a failed WITHIN GROUP trailer. The result is a
    /// function expression, a composite function when the trailer is present, or null.
    /// </summary>
    protected virtual SqlExpr OrderedSetFunction(in Fragment<Token> s)
    {
        var manipulator = default(CursorForFragment<Token>);
        var votedFlags_3 = 0ul;
        var i_68 = 0;
        IList<Token>? _jinternal_list_17 = default;
        SqlExpr? _minternal_qualifiedNameExpr_j = default;
        SqlExpr? name = default;
        SqlArgumentList? _minternal_argumentList_Z = default;
        SqlArgumentList? args = default;
        SqlFunctionExpr? _minternal_functionExpr_j = default;
        SqlFunctionExpr? expr = default;
        IList<ISqlPostFunction>? posteriors = default;
        SqlWithinGroup? _minternal_withinGroup_x = default;
        ISqlPostFunction? posterior = default;
        SqlCompositeFunction? _minternal_compositeFunction_i = default;
        // Snapshot of the expression and the posterior count, taken before the optional trailer.
        // It is used to restore both values if the trailer is abandoned.
        var markLastElem_3 = default(BacktrackPoint<SqlFunctionExpr, int>);

        if (!s.MλAlloc(ref manipulator))
        {
            goto λfail_120;
        }

        i_68 = manipulator.c.RootIndex;

        if (!manipulator.c.MoveNext())
        {
            goto λfail_124;
        }

        // Save point at the keyword token. After a failure in the shared continuation, the cursor
        // is restored here so the next keyword is tested against the same token.
        manipulator.c.Save();
        // Clearing bits 2 to 64 marks every keyword alternative as untried. The variable already
        // starts at zero, so this spells out the initial state.
        votedFlags_3 &= ~64ul;
        votedFlags_3 &= ~32ul;
        votedFlags_3 &= ~16ul;
        votedFlags_3 &= ~8ul;
        votedFlags_3 &= ~4ul;
        votedFlags_3 &= ~2ul;

        // RANK has no flag. A mismatch goes straight to the chain of flagged keyword checks.
        if (!(manipulator.c.Value is object ? manipulator.c.Value.MλMatch(Tokens._RANK, this, default(RObjectType)) : false))
        {
            this.MλFailed(manipulator.c.Value);
            goto λfail_123;
        }

        MλMatched(manipulator.c.Value);

// Shared continuation for every keyword. The matched token becomes the function name, and
// ArgumentList must then succeed on a nested fragment.
λmatched_119:
        MatcherOps.AddBinding(ref _jinternal_list_17, manipulator.c.Value);
        _minternal_qualifiedNameExpr_j = CreateQualifiedNameExpr(_jinternal_list_17, null);

        if (_minternal_qualifiedNameExpr_j.MλIsFail())
        {
            goto λfail_121;
        }

        name = _minternal_qualifiedNameExpr_j;
        manipulator.c.Save();
        var _t_Parser_12 = this;
        Fragment<Token> _t_Par_39 = manipulator.c.CreateFragment();
        _minternal_argumentList_Z = _t_Parser_12.ArgumentList(in _t_Par_39);

        if (_minternal_argumentList_Z.MλIsFail())
        {
            manipulator.c.Rollback();
            goto λfail_121;
        }

        manipulator.c.Sync();
        manipulator.c.Commit();
        args = _minternal_argumentList_Z;
        _minternal_functionExpr_j = CreateFunctionExpr(name, args);

        // A null factory result is rejected here as well as a failed one, before expr is used for
        // its Name and ArgumentList.
        if (_minternal_functionExpr_j.MλIsFail() || _minternal_functionExpr_j is null)
        {
            goto λfail_121;
        }

        var _Z_tmp0 = _minternal_functionExpr_j;
        expr = _Z_tmp0;
        // Two save points are taken here. The outer one marks the position right after the
        // argument list and is used by the fallback; the inner one wraps the WithinGroup call.
        manipulator.c.Save();
        // Bit 1 is cleared on each pass through this point, so the fallback to the plain function
        // can fire once per pass.
        votedFlags_3 &= ~1ul;
        // Captures the plain function and the current number of posteriors, which is zero when the
        // list has not been created yet.
        markLastElem_3 = new BacktrackPoint<SqlFunctionExpr, int>(expr, posteriors is null ? 0 : posteriors.Count);
        manipulator.c.Save();
        var _t_Parser_13 = this;
        Fragment<Token> _t_Par_40 = manipulator.c.CreateFragment();
        _minternal_withinGroup_x = _t_Parser_13.WithinGroup(in _t_Par_40);

        if (_minternal_withinGroup_x.MλIsFail())
        {
            manipulator.c.Rollback();
        }
        else
        {
            manipulator.c.Sync();
            manipulator.c.Commit();
            posterior = _minternal_withinGroup_x;

            if (!(posterior is null))
            {
                // A successful trailer is appended to posteriors. The function is then rebuilt as
                // a composite from the original name, the arguments and the posterior list.
                MatcherOps.AddBinding(ref posteriors, posterior);
                _minternal_compositeFunction_i = CreateCompositeFunction(expr.Name, expr.ArgumentList, posteriors);

                if (!_minternal_compositeFunction_i.MλIsFail())
                {
                    expr = _minternal_compositeFunction_i;
                    goto λsuccK_125;
                }
            }
        }

// Reached after a failed trailer attempt: WithinGroup failed, returned null, or the composite
// could not be built. The first time, bit 1 is set, the cursor goes back to the position after the
// argument list, and expr and posteriors are restored from the snapshot. The rule therefore
// succeeds with the plain function; for example, RANK with arguments but no trailer still yields a
// function expression.
λfail_120:
        if ((votedFlags_3 & 0x1ul) == 0)
        {
            votedFlags_3 |= 1ul;
            manipulator.c.Restore();
            expr = markLastElem_3.expr;
            posteriors.SetLength(markLastElem_3.post);
            goto λsuccK_125;
        }

        // Once the fallback is spent, the outer save point is dropped and control continues into
        // the keyword-retry path.
        manipulator.c.Rollback();

// Rewinds the cursor to the keyword token saved at the start, so the remaining keywords can be
// tested.
λfail_121:
        manipulator.c.Restore();

// Each flagged check runs at most once, because its bit is set before the test; a match jumps back
// into the shared continuation. Example: with PERCENT_RANK as the token, RANK fails, bits 2 and 4
// are set and their tests fail, then bit 8 is set and matches. If the argument list then fails,
// control returns here, skips the three set bits, and tests the remaining keywords against the
// same token.
λfail_123:
        if ((votedFlags_3 & 0x2ul) == 0)
        {
            votedFlags_3 |= 2ul;

            if (manipulator.c.Value is object ? manipulator.c.Value.MλMatch(Tokens._DENSE_RANK, this, default(RObjectType)) : false)
            {
                MλMatched(manipulator.c.Value);
                goto λmatched_119;
            }
            else
            {
                this.MλFailed(manipulator.c.Value);
            }
        }

        if ((votedFlags_3 & 0x4ul) == 0)
        {
            votedFlags_3 |= 4ul;

            if (manipulator.c.Value is object ? manipulator.c.Value.MλMatch(Tokens._PERC_RANK, this, default(RObjectType)) : false)
            {
                MλMatched(manipulator.c.Value);
                goto λmatched_119;
            }
            else
            {
                this.MλFailed(manipulator.c.Value);
            }
        }

        if ((votedFlags_3 & 0x8ul) == 0)
        {
            votedFlags_3 |= 8ul;

            if (manipulator.c.Value is object ? manipulator.c.Value.MλMatch(Tokens._PERCENT_RANK, this, default(RObjectType)) : false)
            {
                MλMatched(manipulator.c.Value);
                goto λmatched_119;
            }
            else
            {
                this.MλFailed(manipulator.c.Value);
            }
        }

        if ((votedFlags_3 & 0x10ul) == 0)
        {
            votedFlags_3 |= 16ul;

            if (manipulator.c.Value is object ? manipulator.c.Value.MλMatch(Tokens._CUME_DIST, this, default(RObjectType)) : false)
            {
                MλMatched(manipulator.c.Value);
                goto λmatched_119;
            }
            else
            {
                this.MλFailed(manipulator.c.Value);
            }
        }

        if ((votedFlags_3 & 0x20ul) == 0)
        {
            votedFlags_3 |= 32ul;

            if (manipulator.c.Value is object ? manipulator.c.Value.MλMatch(Tokens._PERCENTILE_CONT, this, default(RObjectType)) : false)
            {
                MλMatched(manipulator.c.Value);
                goto λmatched_119;
            }
            else
            {
                this.MλFailed(manipulator.c.Value);
            }
        }

        if ((votedFlags_3 & 0x40ul) == 0)
        {
            votedFlags_3 |= 64ul;

            if (manipulator.c.Value is object ? manipulator.c.Value.MλMatch(Tokens._PERCENTILE_DISC, this, default(RObjectType)) : false)
            {
                MλMatched(manipulator.c.Value);
                goto λmatched_119;
            }
            else
            {
                this.MλFailed(manipulator.c.Value);
            }
        }

        // Every keyword was tried without success. The keyword save point is dropped and the
        // cursor is reset to the root index.
        manipulator.c.Rollback();

λfail_124:
        manipulator.c.Reset(index: i_68);
        goto λfail_122;

// Both the composite exit and the plain-function fallback arrive here.
λsuccK_125:
        manipulator.c.SyncParent();
        return expr;

λfail_122:
        return null;
    }

    /// <summary>
    /// Matches WITHIN GROUP ( order-by ): three fixed tokens, an OrderBy parse on a nested
    /// fragment, then a closing parenthesis. All five parts, the tokens included, go to
    /// CreateWithinGroup only after the closing parenthesis matches. Any mismatch, missing token or
    /// failed OrderBy resets to the root index and returns null.
    /// </summary>
    protected virtual SqlWithinGroup WithinGroup(in Fragment<Token> s)
    {
        var manipulator = default(CursorForFragment<Token>);
        var i_69 = 0;
        Token? __within = default;
        Token? _group = default;
        Token? lp = default;
        SqlOrderBy? _minternal_orderBy_r = default;
        SqlOrderBy? order = default;
        Token? rp = default;

        if (s.MλAlloc(ref manipulator))
        {
            i_69 = manipulator.c.RootIndex;

            if (manipulator.c.MoveNext())
            {
                if (manipulator.c.Value is object ? manipulator.c.Value.MλMatch(Tokens._WITHIN, this, default(RObjectType)) : false)
                {
                    MλMatched(manipulator.c.Value);
                    __within = manipulator.c.Value;

                    if (manipulator.c.MoveNext())
                    {
                        if (manipulator.c.Value is object ? manipulator.c.Value.MλMatch(Tokens._GROUP, this, default(RObjectType)) : false)
                        {
                            MλMatched(manipulator.c.Value);
                            _group = manipulator.c.Value;

                            if (manipulator.c.MoveNext())
                            {
                                if (manipulator.c.Value is object ? manipulator.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType)) : false)
                                {
                                    MλMatched(manipulator.c.Value);
                                    lp = manipulator.c.Value;
                                    // The save point isolates the nested OrderBy parse. On
                                    // success, Sync and Commit keep its tokens before the closing
                                    // parenthesis is read.
                                    manipulator.c.Save();
                                    var _t_Parser_14 = this;
                                    Fragment<Token> _t_Par_41 = manipulator.c.CreateFragment();
                                    _minternal_orderBy_r = _t_Parser_14.OrderBy(in _t_Par_41);

                                    if (_minternal_orderBy_r.MλIsFail())
                                    {
                                        manipulator.c.Rollback();
                                    }
                                    else
                                    {
                                        manipulator.c.Sync();
                                        manipulator.c.Commit();
                                        order = _minternal_orderBy_r;

                                        if (manipulator.c.MoveNext())
                                        {
                                            if (manipulator.c.Value is object ? manipulator.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType)) : false)
                                            {
                                                MλMatched(manipulator.c.Value);
                                                rp = manipulator.c.Value;

                                                goto λsuccK_126;
                                            }
                                            else
                                            {
                                                this.MλFailed(manipulator.c.Value);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    this.MλFailed(manipulator.c.Value);
                                }
                            }
                        }
                        else
                        {
                            this.MλFailed(manipulator.c.Value);
                        }
                    }
                }
                else
                {
                    this.MλFailed(manipulator.c.Value);
                }
            }
        }

        // Common exit for every failure in the nested ifs. Running out of tokens falls through to
        // here without a MλFailed call.
        manipulator.c.Reset(index: i_69);
        goto λfail;

λsuccK_126:
        manipulator.c.SyncParent();
        // The node is built only on success, after SyncParent, from the three keyword and
        // parenthesis tokens, the order-by and the closing token.
        return CreateWithinGroup(__within, _group, lp, order, rp);

λfail:
        return null;
    }

    /// <summary>
    /// Matches FILTER ( where-clause ) with the same shape as WithinGroup: two fixed tokens, a
    /// nested WhereClause parse, and a closing parenthesis. The keyword, both parentheses and the
    /// condition are passed to CreateFilter. Failure at any step resets to the root index and
    /// returns null.
    /// </summary>
    protected virtual SqlFilterClause FilterClause(in Fragment<Token> s)
    {
        var manipulator = default(CursorForFragment<Token>);
        var i_70 = 0;
        Token? __filter = default;
        Token? lp = default;
        SqlWhereClause? _minternal_whereClause_i = default;
        SqlWhereClause? where = default;
        Token? rp = default;

        if (s.MλAlloc(ref manipulator))
        {
            i_70 = manipulator.c.RootIndex;

            if (manipulator.c.MoveNext())
            {
                if (manipulator.c.Value is object ? manipulator.c.Value.MλMatch(Tokens._FILTER, this, default(RObjectType)) : false)
                {
                    MλMatched(manipulator.c.Value);
                    __filter = manipulator.c.Value;

                    if (manipulator.c.MoveNext())
                    {
                        if (manipulator.c.Value is object ? manipulator.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType)) : false)
                        {
                            MλMatched(manipulator.c.Value);
                            lp = manipulator.c.Value;
                            // WhereClause runs on a nested fragment, so whatever it consumes
                            // inside the parentheses is kept only when it succeeds; otherwise
                            // Rollback abandons it.
                            manipulator.c.Save();
                            var _t_Parser_15 = this;
                            Fragment<Token> _t_Par_42 = manipulator.c.CreateFragment();
                            _minternal_whereClause_i = _t_Parser_15.WhereClause(in _t_Par_42);

                            if (_minternal_whereClause_i.MλIsFail())
                            {
                                manipulator.c.Rollback();
                            }
                            else
                            {
                                manipulator.c.Sync();
                                manipulator.c.Commit();
                                where = _minternal_whereClause_i;

                                if (manipulator.c.MoveNext())
                                {
                                    if (manipulator.c.Value is object ? manipulator.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType)) : false)
                                    {
                                        MλMatched(manipulator.c.Value);
                                        rp = manipulator.c.Value;

                                        goto λsuccK_127;
                                    }
                                    else
                                    {
                                        this.MλFailed(manipulator.c.Value);
                                    }
                                }
                            }
                        }
                        else
                        {
                            this.MλFailed(manipulator.c.Value);
                        }
                    }
                }
                else
                {
                    this.MλFailed(manipulator.c.Value);
                }
            }
        }

        // Reached from every mismatch and from running out of tokens, so a partial FILTER ( prefix
        // is never consumed.
        manipulator.c.Reset(index: i_70);
        goto λfail;

λsuccK_127:
        manipulator.c.SyncParent();
        // On success the FILTER keyword, both parenthesis tokens and the parsed where clause are
        // combined into one node.
        return CreateFilter(__filter, lp, where, rp);

λfail:
        return null;
    }
    #endregion
}
