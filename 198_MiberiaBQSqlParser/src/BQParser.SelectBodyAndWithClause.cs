/*
 * Parses the body of a SELECT statement and a WITH clause for the BQ dialect, overriding rules
 * inherited from SqlParser. Every rule works the same way on its token fragment. It allocates a
 * cursor and records the root index. Before each sub-rule it takes a checkpoint, then commits and
 * syncs when the sub-rule succeeds and rolls back when it fails. On an overall failure it resets
 * to the root index and returns null, which callers detect with the AnyFail or NullableFail
 * helpers. SelectBody gathers start options (tried through SelectBodyStartOptions, which prefers
 * WithDifferentialPrivacyClause), a required SelectList, and then optional clauses in a fixed
 * order. WithClause parses a WITH element list and a query, optionally wrapped in parentheses.
 */
using System;
using System.Collections.Generic;

using Zenletia.Common.Tools.Parser;

using Zenletia.Matchine.Runtime.Collections;

using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;

using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;

using Miberia.BQ.Sql.Ast;

using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using AnyFail = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFail = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using RObjectType = Zenletia.Matchine.Runtime.Matcher.RObjectType;

namespace Miberia.BQ.Sql.Parser
{
    public partial class BQParser : SqlParser
    {
        /// <summary>
        /// Matches zero or more start options, then a required select list, then the optional
        /// clauses INTO, FROM, WHERE, GROUP BY, HAVING, WINDOW, QUALIFY, ORDER BY and LIMIT, each
        /// tried at most once and in that order. Each optional clause owns one bit of mark and one
        /// saved clause count, named cNc. When a clause fails, its onFail label restores the
        /// position, trims clauses back to the saved count and jumps to the next option. For
        /// example, "SELECT a FROM t LIMIT 5" yields clauses [From, Limit].
        /// </summary>
        protected override SqlSelectBody SelectBody(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var mark = 0U;
            var a = 0;
            var startOptions = default(IList<ISqlSelectBodyStartOption>);
            var bodySelectList = default(IList<SqlExpr>);
            var bodyCommas = default(IList<Token>);
            var clauses = default(IList<SqlSelectBodyClause>);
            int c13c = 0, c14c = 0, c4c = 0, c8c = 0, c10c = 0, c9c = 0, c12c = 0, c6c = 0, c5c = 0;
            // If no cursor can be allocated, control jumps into the fail chain at onFailLimit.
            if (!s.MλAlloc(ref cursor)) goto onFailLimit;
            a = cursor.c.RootIndex;

            {
                // children tracks how many start options have been accepted, so the list can be
                // trimmed to exactly that length once the loop stops.
                var children = startOptions?.Count ?? 0;
                // (ISqlSelectBodyStartOption c1)*
                while (true)
                {
                    // Each attempt gets its own checkpoint, so a failed option is rolled back
                    // without consuming tokens and the loop ends at the first token that starts no
                    // option.
                    cursor.c.Save();
                    var s1 = cursor.c.CreateFragment();
                    var c1 = SelectBodyStartOptions(s1);
                    if (AnyFail.MλIsFail(c1))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    else
                    {
                        cursor.c.Sync();
                        cursor.c.Commit();
                    }
                    MatcherOps.AddBinding(ref startOptions, c1);
                    children = startOptions?.Count ?? 0;
                }
                // Trims startOptions back to the count reached by the last successful iteration.
                MatcherOps.SetLength(startOptions, children);
            }
            // The select list is mandatory. If it fails, onFailSelect rolls this checkpoint back
            // and the whole body fails.
            cursor.c.Save();
            var s2 = cursor.c.CreateFragment();
            // SelectList
            if (NullableFail.MλIsFail(SelectList(s2, out bodySelectList, out bodyCommas))) goto onFailSelect; else cursor.c.Sync();
            // SelectList can report success through its bool? result while its out list is still a
            // failure value, so the list is checked separately.
            if (AnyFail.MλIsFail(bodySelectList)) goto onFailSelect;
            cursor.c.Commit();

            // This outer checkpoint is the position that Restore in onFailInto returns to. Every
            // later option takes an outer checkpoint of its own in the same way.
            cursor.c.Save();
            // Clears the INTO bit before the attempt, so its fail handler takes the skip branch
            // the first time.
            mark &= ~0b100000000U;
            c5c = clauses?.Count ?? 0;
            {
                // Into
                cursor.c.Save();
                var s3 = cursor.c.CreateFragment();
                var optionInto = Into(s3);
                if (AnyFail.MλIsFail(optionInto))
                {
                    cursor.c.Rollback();
                    goto onFailInto;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // A matched INTO is kept only if it is also a SqlSelectBodyClause. Any other
                    // result is handled like a failed INTO.
                    if (optionInto is var op && op is SqlSelectBodyClause c)
                        MatcherOps.AddBinding(ref clauses, c);
                    else
                        goto onFailInto;
                }
            }

        optionFrom:
            cursor.c.Save();
            // The bit masks are not in clause order: INTO is 0x100, FROM 0x02, WHERE 0x04, GROUP
            // BY 0x08, HAVING 0x10, WINDOW 0x20, QUALIFY 0x40, ORDER BY 0x80 and LIMIT 0x01.
            mark &= ~0b00000010U;
            // The clause count is saved before the attempt, so the fail handler can drop anything
            // the attempt added.
            c6c = clauses?.Count ?? 0;
            {
                // From
                cursor.c.Save();
                var s3 = cursor.c.CreateFragment();
                var optionFrom = From(s3);
                if (AnyFail.MλIsFail(optionFrom))
                {
                    cursor.c.Rollback();
                    goto onFailFrom;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    // A successful clause is appended and control falls through to the next
                    // option. Only LIMIT jumps straight to onSuccess.
                    MatcherOps.AddBinding(ref clauses, optionFrom);
                }
            }

        optionWhere:
            cursor.c.Save();
            mark &= ~0b00000100U;
            c12c = clauses?.Count ?? 0;
            {
                // WhereClause
                cursor.c.Save();
                var s4 = cursor.c.CreateFragment();
                var optionWHERE = WhereClause(s4);
                if (AnyFail.MλIsFail(optionWHERE))
                {
                    cursor.c.Rollback();
                    goto onFailWhere;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    MatcherOps.AddBinding(ref clauses, optionWHERE);
                }
            }

        optionGroupBY:
            cursor.c.Save();
            mark &= ~0b00001000U;
            c9c = clauses?.Count ?? 0;
            {
                // GroupBy
                cursor.c.Save();
                var s5 = cursor.c.CreateFragment();
                var optionGroupBy = GroupBy(s5);
                if (AnyFail.MλIsFail(optionGroupBy))
                {
                    cursor.c.Rollback();
                    goto onFailGroupBy;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    MatcherOps.AddBinding(ref clauses, optionGroupBy);
                }
            }

        optionHaving:
            cursor.c.Save();
            mark &= ~0b00010000U;
            c10c = clauses?.Count ?? 0;
            {
                // Having
                cursor.c.Save();
                var s6 = cursor.c.CreateFragment();
                var optionHaving = Having(s6);
                if (AnyFail.MλIsFail(optionHaving))
                {
                    cursor.c.Rollback();
                    goto onFailHaving;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    MatcherOps.AddBinding(ref clauses, optionHaving);
                }
            }

        optionWindow:
            cursor.c.Save();
            mark &= ~0b00100000U;
            c8c = clauses?.Count ?? 0;
            {
                // WindowClause
                cursor.c.Save();
                var s7 = cursor.c.CreateFragment();
                var optionWindow = WindowClause(s7);
                if (AnyFail.MλIsFail(optionWindow))
                {
                    cursor.c.Rollback();
                    goto onFailWindow;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    MatcherOps.AddBinding(ref clauses, optionWindow);
                }
            }

        optionQualify:
            cursor.c.Save();
            mark &= ~0b01000000U;
            c4c = clauses?.Count ?? 0;
            {
                // Qualify
                cursor.c.Save();
                var s8 = cursor.c.CreateFragment();
                var optionQualify = Qualify(s8);
                if (AnyFail.MλIsFail(optionQualify))
                {
                    cursor.c.Rollback();
                    goto onFailQualify;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    MatcherOps.AddBinding(ref clauses, optionQualify);
                }
            }

        optionOrderBy:
            cursor.c.Save();
            mark &= ~0b10000000U;
            c14c = clauses?.Count ?? 0;
            {
                // OrderBy
                cursor.c.Save();
                var s9 = cursor.c.CreateFragment();
                var optionOrderBy = OrderBy(s9);
                if (AnyFail.MλIsFail(optionOrderBy))
                {
                    cursor.c.Rollback();
                    goto onFailOrderBy;
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    MatcherOps.AddBinding(ref clauses, optionOrderBy);
                }
            }

        optionLimit:
            cursor.c.Save();
            // LIMIT is the last option. Its success ends the body, and its failure falls through
            // into onFailLimit, which also ends in success.
            mark &= ~0b00000001U;
            c13c = clauses?.Count ?? 0;
            {
                // LimitClause
                cursor.c.Save();
                var s10 = cursor.c.CreateFragment();
                var optionLimit = LimitClause(s10);
                if (AnyFail.MλIsFail(optionLimit))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    MatcherOps.AddBinding(ref clauses, optionLimit);
                    goto onSuccess;
                }
            }

        // The fail handlers are laid out in reverse clause order. If a handler's bit is already
        // set, it rolls back and falls through to the handler of the clause before it. Otherwise
        // it marks the clause as skipped and moves forward to the next clause.
        onFailLimit:
            if ((mark & 0b00000001U) == 0U)
            {
                mark |= 0b00000001U;
                cursor.c.Restore();
                // Drops any clauses appended after LIMIT's attempt began, leaving every earlier
                // matched clause in place.
                MatcherOps.SetLength(clauses, c13c);
                goto onSuccess;
            }
            else
            {
                cursor.c.Rollback();
            }

        onFailOrderBy:
            if ((mark & 0b10000000U) == 0U)
            {
                mark |= 0b10000000U;
                cursor.c.Restore();
                MatcherOps.SetLength(clauses, c14c);
                goto optionLimit;
            }
            else
            {
                cursor.c.Rollback();
            }

        onFailQualify:
            if ((mark & 0b01000000U) == 0U)
            {
                mark |= 0b01000000U;
                cursor.c.Restore();
                MatcherOps.SetLength(clauses, c4c);
                goto optionOrderBy;
            }
            else
            {
                cursor.c.Rollback();
            }

        onFailWindow:
            if ((mark & 0b00100000U) == 0U)
            {
                mark |= 0b00100000U;
                cursor.c.Restore();
                MatcherOps.SetLength(clauses, c8c);
                goto optionQualify;
            }
            else
            {
                cursor.c.Rollback();
            }

        onFailHaving:
            if ((mark & 0b00010000U) == 0U)
            {
                mark |= 0b00010000U;
                cursor.c.Restore();
                MatcherOps.SetLength(clauses, c10c);
                goto optionWindow;
            }
            else
            {
                cursor.c.Rollback();
            }

        onFailGroupBy:
            if ((mark & 0b00001000U) == 0U)
            {
                mark |= 0b00001000U;
                cursor.c.Restore();
                MatcherOps.SetLength(clauses, c9c);
                goto optionHaving;
            }
            else
            {
                cursor.c.Rollback();
            }

        onFailWhere:
            if ((mark & 0b00000100U) == 0U)
            {
                mark |= 0b00000100U;
                cursor.c.Restore();
                MatcherOps.SetLength(clauses, c12c);
                goto optionGroupBY;
            }
            else
            {
                cursor.c.Rollback();
            }

        onFailFrom:
            if ((mark & 0b00000010U) == 0U)
            {
                mark |= 0b00000010U;
                cursor.c.Restore();
                MatcherOps.SetLength(clauses, c6c);
                goto optionWhere;
            }
            else
            {
                cursor.c.Rollback();
            }

        // INTO is the first optional clause. Its else branch falls through into fail, which
        // discards the whole body.
        onFailInto:
            if ((mark & 0b100000000U) == 0U)
            {
                mark |= 0b100000000U;
                cursor.c.Restore();
                MatcherOps.SetLength(clauses, c5c);
                goto optionFrom;
            }
            else
            {
                cursor.c.Rollback();
            }

        // Resets the cursor to the root index recorded at entry and returns null, the failure
        // value callers test for.
        fail:
            cursor.c.Reset(a);
            return null;

        // Reached only when the required select list fails, after its checkpoint has been rolled
        // back.
        onFailSelect:
            cursor.c.Rollback();
            goto fail;

        // Syncs the parent fragment with the position this cursor reached before the node is
        // built.
        onSuccess:
            cursor.c.SyncParent();
            // startOptions and clauses can still be null when nothing matched, and are passed on
            // as they are.
            return CreateSelectBody(startOptions, bodySelectList, bodyCommas, clauses);
        }

        /// <summary>
        /// Returns true on success and null on failure, putting the expressions and separator
        /// tokens into the out lists. Callers must check the returned value as well as listExpr.
        /// </summary>
        protected override bool? SelectList(in Fragment<Token> s, out IList<SqlExpr> listExpr, out IList<Token> commas)
        {
            listExpr = default;
            commas = default;
            // Matches one or more SelectSublist items separated by commas, with an upper bound of
            // int.MaxValue. SelectListRecovery and SqlLiteralExpr.Factory are passed to Seq for
            // error recovery.
            var result = base.Seq<SqlExpr, BQParser, SqlLiteralExpr>(this, in s, (p, f) => p.SelectSublist(f), AnsiTokens._COMMA, SelectListRecovery, SqlLiteralExpr.Factory, ref listExpr, ref commas, false, 1, int.MaxValue);
            if (!NullableFail.MλIsFail(result)) return true;
            return null;
        }

        /// <summary>
        /// An ordered choice: WithDifferentialPrivacyClause first, then AsStructValue, then the
        /// base class rules. The first alternative that matches wins.
        /// </summary>
        protected override ISqlSelectBodyStartOption SelectBodyStartOptions(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var a = 0;
            if (s.MλAlloc(ref cursor))
            {
                a = cursor.c.RootIndex;

                // The checkpoint lets a failed alternative be rolled back, so the next alternative
                // starts from the same token.
                cursor.c.Save();
                var s1 = cursor.c.CreateFragment();
                var c1 = WithDifferentialPrivacyClause(s1);
                if (AnyFail.MλIsFail(c1))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return c1;
                }
            }
            // Resets to the root index before the next alternative allocates a new cursor on the
            // same fragment.
            cursor.c.Reset(a);

            if (s.MλAlloc(ref cursor))
            {
                a = cursor.c.RootIndex;

                cursor.c.Save();
                var s2 = cursor.c.CreateFragment();
                var c2 = AsStructValue(s2);
                if (AnyFail.MλIsFail(c2))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return c2;
                }
            }
            cursor.c.Reset(a);

            // The inherited alternatives are tried only after both dialect-specific ones have
            // failed.
            return base.SelectBodyStartOptions(s);
        }

        /// <summary>
        /// Matches an optional "(", then WITH, at least one comma-separated WithElementBase, then
        /// DmlOrQuery, then an optional ")". Both parentheses must be present or both absent. mark
        /// bit 0b10 records that "(" has been given up and bit 0b01 that ")" has been given up. The
        /// backups restore a2 and w whenever a parenthesis is dropped.
        /// </summary>
        protected override ISqlSetQuery WithClause(in Fragment<Token> s)
        {
            var cursor = default(CursorForFragment<Token>);
            var mark = 0U;
            var sliceStart = 0;
            var a = 0;
            // a2 holds the opening parenthesis, b1 the WITH keyword and w the closing parenthesis.
            // Each stays null when its token is not matched.
            Token a2 = null, b1 = null, w = null;
            var body = default(IList<SqlWithElement>);
            var bodyCommas = default(IList<Token>);
            var subq = default(ISqlDml);
            var slice = default(Slice<Token>);
            Token wBackup = w, a2Backup = a2;
            if (!s.MλAlloc(ref cursor)) goto onFailRpar;
            a = cursor.c.RootIndex;

            cursor.c.Save();
            // When no token is left, "(" is marked absent at once. The WITH read that follows then
            // fails and ends the rule.
            if (!cursor.c.MoveNext())
            {
                mark |= 0b10U;
            }
            else
            {
                mark &= ~0b10U;
                a2Backup = a2;
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default))
                {
                    this.MλMatched(cursor.c.Value);
                    a2 = cursor.c.Value;
                }
                else
                {
                    // A first token other than "(" sends control to onFailLpar with the bit clear,
                    // which restores the position and retries WITH without a parenthesis.
                    this.MλFailed(cursor.c.Value);
                    goto onFailLpar;
                }
            }

        // Reached after "(" has been matched, or again from onFailLpar once "(" has been given up.
        optionWith:
            if (!cursor.c.MoveNext()) goto onFailLpar;
            if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._WITH, this, default))
            {
                this.MλMatched(cursor.c.Value);
            }
            else
            {
                this.MλFailed(cursor.c.Value);
                goto onFailLpar;
            }
            b1 = cursor.c.Value;

            cursor.c.Save();
            var s1 = cursor.c.CreateFragment();
            // The element list needs at least one element. On failure, onFailBody rolls back and
            // goes to onFailLpar.
            if (NullableFail.MλIsFail(base.Seq<SqlWithElement, BQParser>(this, in s1, (p, f) => p.WithElementBase(f), AnsiTokens._COMMA, ref body, ref bodyCommas, false, 1, int.MaxValue)))
            {
                goto onFailBody;
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
            }

            cursor.c.Save();
            var s2 = cursor.c.CreateFragment();
            // The query after the element list is required. If it fails, control goes to
            // onFailLpar just as a failed WITH does.
            subq = DmlOrQuery(s2);
            if (AnyFail.MλIsFail(subq))
            {
                cursor.c.Rollback();
                goto onFailLpar;
            }
            else
            {
                cursor.c.Sync();
                cursor.c.Commit();
            }
            // Marks the token after the query as the start of the slice built at optionSlice.
            sliceStart = cursor.c.RootIndex + 1;

            cursor.c.Save();
            // When no token is left, ")" is marked absent and control falls through to the balance
            // check.
            if (!cursor.c.MoveNext())
            {
                mark |= 0b01U;
            }
            else
            {
                mark &= ~0b01U;
                wBackup = w;
                if (cursor.c.Value is not null && cursor.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default))
                {
                    this.MλMatched(cursor.c.Value);
                    w = cursor.c.Value;
                }
                else
                {
                    this.MλFailed(cursor.c.Value);
                    // A token other than ")" goes to onFailRpar, which restores the position,
                    // drops w and continues at optionSlice.
                    goto onFailRpar;
                }
            }

        optionSlice:
            cursor.c.CreateSlice(sliceStart, ref slice);
            // Accepts only balanced parentheses. For example, "WITH x AS (...) SELECT 1 )" without
            // a leading "(" sets w, fails this test and falls into onFailRpar, which drops w and
            // succeeds on the second pass.
            if (a2 is null && w is null || a2 is not null && w is not null) goto onSuccess;

        // With the bit clear, this gives up the closing parenthesis once. With the bit set, the
        // unbalanced case cannot be repaired here, so control falls into onFailLpar.
        onFailRpar:
            if ((mark & 0b01U) == 0U)
            {
                cursor.c.Restore();
                mark |= 0b01U;
                w = wBackup;
                goto optionSlice;
            }
            else
            {
                cursor.c.Rollback();
            }

        // With the bit clear, this gives up the opening parenthesis, restores a2 and reparses from
        // optionWith. With the bit set, the rule has no alternative left and fails.
        onFailLpar:
            if ((mark & 0b10U) == 0U)
            {
                cursor.c.Restore();
                mark |= 0b10U;
                a2 = a2Backup;
                goto optionWith;
            }
            else
            {
                cursor.c.Rollback();
            }
            // Returns to the root index so the caller's fragment looks unconsumed after a failure.
            cursor.c.Reset(a);
            return null;

        // Rolls back the checkpoint taken before the element list, then treats the failure like a
        // failed WITH.
        onFailBody:
            cursor.c.Rollback();
            goto onFailLpar;

        onSuccess:
            cursor.c.SyncParent();
            // The unfilled Token argument is passed as default. a2 and w are both null or both set
            // at this point.
            return CreateWith(a2, b1, body, bodyCommas, subq, default(Token), w);
        }

        /// <summary>
        /// Matches PARTITION BY followed by a PartitionExpression. Any mismatch or failed sub-rule
        /// resets to the root index and returns null.
        /// </summary>
        protected virtual BQPartitionBy PartitionBy(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var a = 0;
            if (s.MλAlloc(ref c))
            {
                a = c.c.RootIndex;

                if (c.c.MoveNext())
                {
                    // The keyword tokens are matched directly on the cursor without checkpoints,
                    // because a failure anywhere discards the whole rule through Reset.
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._PARTITION, this, default))
                    {
                        this.MλMatched(c.c.Value);
                        var c1 = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._BY, this, default))
                            {
                                this.MλMatched(c.c.Value);
                                var c2 = c.c.Value;
                                // Only the partition expression, a sub-rule, needs its own
                                // checkpoint so it can be rolled back before the Reset.
                                c.c.Save();
                                var s1 = c.c.CreateFragment();
                                var c3 = PartitionExpression(s1);
                                if (AnyFail.MλIsFail(c3))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    c.c.SyncParent();
                                    return CreatePartitionBy(c1, c2, c3);
                                }
                            }
                            else
                            {
                                this.MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            c.c.Reset(a);
            return null;
        }

        /// <summary>
        /// Matches WITH DIFFERENTIAL_PRIVACY followed by BQPropertiesOptions. A WITH that starts
        /// something else fails here and resets, so SelectBodyStartOptions moves on to its next
        /// alternative.
        /// </summary>
        protected virtual BQWithDifferentialPrivacyClause WithDifferentialPrivacyClause(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var a = 0;
            if (s.MλAlloc(ref c))
            {
                a = c.c.RootIndex;

                if (c.c.MoveNext())
                {
                    if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(AnsiTokens._WITH, this, default))
                    {
                        this.MλMatched(c.c.Value);
                        var c1 = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            // The DIFFERENTIAL_PRIVACY token comes from the dialect's own Tokens
                            // set, not from AnsiTokens.
                            if (c.c.Value is not null && c.c.Value.MλMatch<RObjectType>(Tokens._DIFFERENTIAL_PRIVACY, this, default))
                            {
                                this.MλMatched(c.c.Value);
                                var c2 = c.c.Value;
                                c.c.Save();
                                var s1 = c.c.CreateFragment();
                                // The options are required. Without them the WITH and
                                // DIFFERENTIAL_PRIVACY tokens are not consumed.
                                var c3 = BQPropertiesOptions(s1);
                                if (AnyFail.MλIsFail(c3))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    c.c.SyncParent();
                                    return CreateWithDifferentialPrivacyClause(c1, c2, c3);
                                }
                            }
                            else
                            {
                                this.MλFailed(c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }
            // Every failure path ends here, leaving the cursor at the root index recorded at
            // entry.
            c.c.Reset(a);
            return null;
        }
    }
}
