/*
 * Adds BQ-specific parsing on top of the ANSI SQL parser: CREATE MATERIALIZED VIEW, the SAFE_CAST
 * forms and CAST with FORMAT, plus a Query override. Each rule allocates a cursor over its input
 * fragment and matches keywords one token at a time through ReportMatch. It calls sub-rules on
 * child fragments, bracketing each call with Save, then Rollback on failure or Sync and Commit on
 * success. A rule that succeeds calls SyncParent before building its result. One that fails resets
 * the cursor to its root index, then returns null, tries recovery or defers to the base-class
 * rule. CreateMaterializedView calls CreateMaterializedViewStart, which calls
 * MaterializedViewStartOption.
 */
#pragma warning disable CS1591
namespace Miberia.BQ.Sql.Parser
{
    using global::Zenletia.Matchine.Runtime;
    using global::Zenletia.Matchine.Runtime.Collections;
    using global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using global::Zenletia.Matchine.Runtime.Matcher;
    using global::Zenletia.Parsers.Coco;
    using global::Miberia.AnsiSql.AST;
    using global::Miberia.AnsiSql.Parser;
    using System.Collections.Generic;
    using SqlTokens = global::Miberia.AnsiSql.Parser.Tokens;

    public partial class BQParser : SqlParser
    {
        //Copy this to fix warnings due to dublicate or and string-lit productions in ansi-sql for BQ specifics. Below CreateMaterializedView and CreateMaterializedViewStart are examples.

        protected virtual SqlCreateMaterializedView CreateMaterializedView(in Fragment<Token> s)
        {
            // Becomes true only once the statement start has parsed. From then on a later failure
            // tries TryRecover instead of returning null straight away.
            var recoverable = false;
            CursorForFragment<Token> f = default(CursorForFragment<Token>);
            int root = 0;
            if (s.MλAlloc(ref f))
            {
                root = f.c.RootIndex;

                f.c.Save(); //we save all the input so far.
                // The start rule parses on a child fragment created after Save. If it fails,
                // Rollback discards that attempt and the method ends at the reset below.
                var sub = f.c.CreateFragment();
                var start = CreateMaterializedViewStart(in sub);
                if (start.MλIsFail())
                {
                    f.c.Rollback();
                }
                else
                {
                    f.c.Sync();
                    f.c.Commit();
                    // Reaching this point means CREATE, the start option and VIEW all matched.
                    // That is enough for the statement to be worth recovering if anything after it
                    // fails.
                    recoverable = true;

                    f.c.Save();
                    sub = f.c.CreateFragment();
                    var name = Name(ref sub);
                    if (name.MλIsFail())
                    {
                        f.c.Rollback();
                    }
                    else
                    {
                        f.c.Sync();
                        f.c.Commit();

                        // Stays null unless at least one specification parses, because AddBinding
                        // is the only thing that fills it and it is reached only on success. With
                        // zero specifications, null is what base.CreateMaterializedView receives.
                        IList<ISqlViewSpecification> specifications = null;
                        var count = specifications == null ? 0 : specifications.Count;
                        // Zero or more view specifications. The loop ends at the first one that
                        // fails, and that attempt is rolled back, so the AS match below is tried
                        // on the token after the last accepted specification.
                        while (true)
                        {
                            f.c.Save();
                            sub = f.c.CreateFragment();
                            var specification = ViewSpecification(ref sub);
                            if (specification.MλIsFail())
                            {
                                f.c.Rollback();
                                break;
                            }
                            f.c.Sync();
                            f.c.Commit();
                            global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding<ISqlViewSpecification, ISqlViewSpecification>(ref specifications, specification);
                            // Recomputed after each add so that SetLength below gets the number of
                            // specifications actually accepted, for example 2 after two passes.
                            count = specifications == null ? 0 : specifications.Count;
                        }
                        global::Zenletia.Matchine.Runtime.MatcherOps.SetLength<ISqlViewSpecification>(specifications, count);

                        // AS is required. MoveNext returning false at the end of input fails the
                        // rule without calling ReportMatch.
                        if (f.c.MoveNext() &&
                            ReportMatch(f.c.Value, f.c.Value?.MλMatch<RObjectType>(SqlTokens._AS, this, default(RObjectType))))
                        {
                            var _as = f.c.Value;

                            f.c.Save();
                            sub = f.c.CreateFragment();
                            var query = ViewQuery(ref sub);
                            if (query.MλIsFail())
                            {
                                f.c.Rollback();
                            }
                            else
                            {
                                f.c.Sync();
                                f.c.Commit();

                                f.c.SyncParent();
                                // Passes the parsed pieces in source order. The final argument is
                                // always null from this path.
                                return base.CreateMaterializedView(start, name, specifications, _as, query, null);
                            }
                        }
                    }
                }
            }

            // Every failed path falls through to here, including a failed allocation. The cursor
            // is rewound to the root index it had before this rule consumed anything.
            f.c.Reset(root);

            if (recoverable)
            {
                // Example: input whose CREATE ... VIEW start parses but lacks AS reaches recovery.
                // Input that does not begin with CREATE leaves recoverable false and returns null.
                var recovered = TryRecover<SqlCreateMaterializedView>(in s, CreateMaterializedViewRecovery, SqlCreateMaterializedView.Factory);
                if (!recovered.MλIsFail())
                {
                    return recovered;
                }
            }
            return null;
        }

        /// <summary>
        /// Matches CREATE, a required start option list, VIEW, then an optional IF NOT EXISTS. Any
        /// failure among the first three resets to root and returns null. A missing IF NOT EXISTS
        /// still succeeds, with ifNotExists left null.
        /// </summary>
        protected virtual SqlViewStart CreateMaterializedViewStart(in Fragment<Token> s)
        {
            CursorForFragment<Token> f = default(CursorForFragment<Token>);
            int root = 0;
            Token create = null;
            List<SqlStartOption> options = null;
            Token view = null;
            SqlIfNotExists ifNotExists = null;
            // When allocation fails, the else branch resets the cursor and returns null.
            if (s.MλAlloc(ref f))
            {
                root = f.c.RootIndex;

                // CREATE must be the first token, or the rule returns null without calling a
                // sub-rule.
                if (!(f.c.MoveNext() &&
                      ReportMatch(f.c.Value, f.c.Value?.MλMatch<RObjectType>(SqlTokens._CREATE, this, default(RObjectType)))))
                {
                    f.c.Reset(root);
                    return null;
                }
                create = f.c.Value;

                f.c.Save();
                var sub = f.c.CreateFragment();
                // The option list is mandatory here, so a failed MaterializedViewStartOption makes
                // the whole start fail.
                var startOptions = MaterializedViewStartOption(in sub);
                if (startOptions.MλIsFail())
                {
                    f.c.Rollback();
                    f.c.Reset(root);
                    return null;
                }
                f.c.Sync();
                f.c.Commit();
                options = startOptions;

                // VIEW must follow the options directly.
                if (!(f.c.MoveNext() &&
                      ReportMatch(f.c.Value, f.c.Value?.MλMatch<RObjectType>(SqlTokens._VIEW, this, default(RObjectType)))))
                {
                    f.c.Reset(root);
                    return null;
                }
                view = f.c.Value;

                // IF NOT EXISTS is optional
                f.c.Save();
                // Two Saves are taken so that failure can be undone in two steps: Rollback for the
                // inner one, then Restore for the outer one.
                f.c.Save();
                sub = f.c.CreateFragment();
                var notExists = IfNotExists(ref sub);
                if (notExists.MλIsFail())
                {
                    f.c.Rollback();
                    // After both steps, a missing IF NOT EXISTS is treated as absent and the rule
                    // still succeeds.
                    f.c.Restore();
                }
                else
                {
                    f.c.Sync();
                    f.c.Commit();
                    ifNotExists = notExists;
                }
            }
            else
            {
                f.c.Reset(root);
                return null;
            }

            f.c.SyncParent();
            // Builds the start from the CREATE and VIEW tokens, the option list and the optional
            // IF NOT EXISTS node.
            return CreateCreateViewStart(create, options, view, ifNotExists);
        }

        /// <summary>
        /// Parses an optional OR REPLACE followed by a required MaterializedOption, trying the
        /// option at most twice. The first try comes after OR REPLACE if that matched; the second
        /// comes from the restored position without it.
        /// </summary>
        protected virtual List<SqlStartOption> MaterializedViewStartOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> f = default(CursorForFragment<Token>);
            int root = 0;
            SqlOrReplace orReplace = null;
            // True only right after OR REPLACE matched, meaning the option should be tried
            // straight away without restoring first.
            var tryOption = false;
            // Records that the single Restore has already been used, so a second option failure
            // ends the rule.
            var restored = false;
            if (s.MλAlloc(ref f))
            {
                root = f.c.RootIndex;

                // OR REPLACE is optional
                f.c.Save();
                // As in CreateMaterializedViewStart, the paired Saves let a later Restore return
                // to the position before OR REPLACE.
                f.c.Save();
                var sub = f.c.CreateFragment();
                var replace = OrReplace(ref sub);
                if (replace.MλIsFail())
                {
                    f.c.Rollback();
                }
                else
                {
                    f.c.Sync();
                    f.c.Commit();
                    orReplace = replace;
                    tryOption = true;
                }
            }

            // Trace with OR REPLACE matched: the option is tried after it; if it fails, the next
            // pass restores, clears orReplace and tries again. Without OR REPLACE, the first pass
            // restores at once. In both cases, a failure after restoring returns null.
            while (true)
            {
                if (!tryOption)
                {
                    if (restored)
                    {
                        // Second failure, so the rule gives up: the pending save is rolled back,
                        // the cursor goes back to root and the method returns null.
                        f.c.Rollback();
                        f.c.Reset(root);
                        return null;
                    }
                    restored = true;
                    // Goes back to the saved position before OR REPLACE, so the option is retried
                    // as if OR REPLACE were absent. orReplace is cleared to match.
                    f.c.Restore();
                    orReplace = null;
                }

                f.c.Save();
                var optionFragment = f.c.CreateFragment();
                var option = MaterializedOption(ref optionFragment);
                if (!option.MλIsFail())
                {
                    f.c.Sync();
                    f.c.Commit();

                    f.c.SyncParent();
                    // Returns the two-argument overload's list. orReplace is null here whenever
                    // the restore path was taken.
                    return CreateMaterializedViewStart(orReplace, option);
                }
                f.c.Rollback();
                tryOption = false;
            }
        }

        /// <summary>
        /// Tries three alternatives in order, each starting again from s after resetting to root:
        /// SAFE_CAST with FORMAT, SAFE_CAST without FORMAT, CAST with FORMAT. Anything else,
        /// including a failed allocation, goes to base.CastSpecification.
        /// </summary>
        protected override SqlExpr CastSpecification(in Fragment<Token> s)
        {
            CursorForFragment<Token> f = default(CursorForFragment<Token>);
            int root = 0;
            Fragment<Token> sub;

            // SAFE_CAST ( operand AS target FORMAT literal )
            if (s.MλAlloc(ref f))
            {
                root = f.c.RootIndex;

                // SAFE_CAST comes from the Tokens set, while CAST, the parentheses, AS and FORMAT
                // come from SqlTokens.
                if (f.c.MoveNext() &&
                    ReportMatch(f.c.Value, f.c.Value?.MλMatch<RObjectType>(Tokens._SAFE_CAST, this, default(RObjectType))))
                {
                    var safeCast = f.c.Value;

                    if (f.c.MoveNext() &&
                        ReportMatch(f.c.Value, f.c.Value?.MλMatch<RObjectType>(SqlTokens._LPAR, this, default(RObjectType))))
                    {
                        var lpar = f.c.Value;

                        f.c.Save();
                        sub = f.c.CreateFragment();
                        // The operand is parsed before AS. If a later token fails, the next
                        // alternative parses it again from the start.
                        var op = CastOperand(ref sub);

                        if (op.MλIsFail())
                        {
                            f.c.Rollback();
                        }
                        else
                        {
                            f.c.Sync();
                            f.c.Commit();

                            var rop = op;

                            if (f.c.MoveNext() &&
                                ReportMatch(f.c.Value, f.c.Value?.MλMatch<RObjectType>(SqlTokens._AS, this, default(RObjectType))))
                            {
                                var _as = f.c.Value;

                                f.c.Save();
                                sub = f.c.CreateFragment();
                                var ty = CastTarget(ref sub);

                                if (ty.MλIsFail())
                                {
                                    f.c.Rollback();
                                }
                                else
                                {
                                    f.c.Sync();
                                    f.c.Commit();

                                    var rty = ty;

                                    // FORMAT is required in this alternative. For SAFE_CAST(x AS
                                    // T) the match fails here, and the second alternative
                                    // re-parses the whole expression.
                                    if (f.c.MoveNext() &&
                                        ReportMatch(f.c.Value, f.c.Value?.MλMatch<RObjectType>(SqlTokens._FORMAT, this, default(RObjectType))))
                                    {
                                        var format = f.c.Value;

                                        f.c.Save();
                                        sub = f.c.CreateFragment();
                                        var fstr = CastFormatString(in sub);

                                        if (fstr.MλIsFail())
                                        {
                                            f.c.Rollback();
                                        }
                                        else
                                        {
                                            f.c.Sync();
                                            f.c.Commit();

                                            var rfstr = fstr;

                                            if (f.c.MoveNext() &&
                                                ReportMatch(f.c.Value, f.c.Value?.MλMatch<RObjectType>(SqlTokens._RPAR, this, default(RObjectType))))
                                            {
                                                var rpar = f.c.Value;

                                                f.c.SyncParent();
                                                // Builds the node from all eight parts, keeping
                                                // every keyword and parenthesis token.
                                                return CreateSafeCastWithFormat(safeCast, lpar, rop, _as, rty, format, rfstr, rpar);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Rewinds so the next alternative starts at the same token as this one did.
            f.c.Reset(root);

            // SAFE_CAST ( operand AS target )
            if (s.MλAlloc(ref f))
            {
                root = f.c.RootIndex;

                if (f.c.MoveNext() &&
                    ReportMatch(f.c.Value, f.c.Value?.MλMatch<RObjectType>(Tokens._SAFE_CAST, this, default(RObjectType))))
                {
                    var safeCast = f.c.Value;

                    if (f.c.MoveNext() &&
                        ReportMatch(f.c.Value, f.c.Value?.MλMatch<RObjectType>(SqlTokens._LPAR, this, default(RObjectType))))
                    {
                        var lpar = f.c.Value;

                        f.c.Save();
                        sub = f.c.CreateFragment();
                        var op = CastOperand(ref sub);

                        if (op.MλIsFail())
                        {
                            f.c.Rollback();
                        }
                        else
                        {
                            f.c.Sync();
                            f.c.Commit();

                            var rop = op;

                            if (f.c.MoveNext() &&
                                ReportMatch(f.c.Value, f.c.Value?.MλMatch<RObjectType>(SqlTokens._AS, this, default(RObjectType))))
                            {
                                var _as = f.c.Value;

                                f.c.Save();
                                sub = f.c.CreateFragment();
                                var ty = CastTarget(ref sub);

                                if (ty.MλIsFail())
                                {
                                    f.c.Rollback();
                                }
                                else
                                {
                                    f.c.Sync();
                                    f.c.Commit();

                                    var rty = ty;

                                    // Here the closing parenthesis must follow the target
                                    // directly, so an input with FORMAT never reaches this return.
                                    if (f.c.MoveNext() &&
                                        ReportMatch(f.c.Value, f.c.Value?.MλMatch<RObjectType>(SqlTokens._RPAR, this, default(RObjectType))))
                                    {
                                        var rpar = f.c.Value;

                                        f.c.SyncParent();
                                        // Builds the node from the six parts, with no FORMAT token
                                        // or format string.
                                        return CreateSafeCast(safeCast, lpar, rop, _as, rty, rpar);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Rewinds again before the CAST ... FORMAT alternative.
            f.c.Reset(root);

            // CAST ( operand AS target FORMAT literal )
            if (s.MλAlloc(ref f))
            {
                root = f.c.RootIndex;

                // Only CAST with FORMAT is matched here. CAST without FORMAT fails at the FORMAT
                // check and is left to the base rule.
                if (f.c.MoveNext() &&
                    ReportMatch(f.c.Value, f.c.Value?.MλMatch<RObjectType>(SqlTokens._CAST, this, default(RObjectType))))
                {
                    var cast = f.c.Value;

                    if (f.c.MoveNext() &&
                        ReportMatch(f.c.Value, f.c.Value?.MλMatch<RObjectType>(SqlTokens._LPAR, this, default(RObjectType))))
                    {
                        var lpar = f.c.Value;

                        f.c.Save();
                        sub = f.c.CreateFragment();
                        var op = CastOperand(ref sub);

                        if (op.MλIsFail())
                        {
                            f.c.Rollback();
                        }
                        else
                        {
                            f.c.Sync();
                            f.c.Commit();

                            var rop = op;

                            if (f.c.MoveNext() &&
                                ReportMatch(f.c.Value, f.c.Value?.MλMatch<RObjectType>(SqlTokens._AS, this, default(RObjectType))))
                            {
                                var _as = f.c.Value;

                                f.c.Save();
                                sub = f.c.CreateFragment();
                                var ty = CastTarget(ref sub);

                                if (ty.MλIsFail())
                                {
                                    f.c.Rollback();
                                }
                                else
                                {
                                    f.c.Sync();
                                    f.c.Commit();

                                    var rty = ty;

                                    if (f.c.MoveNext() &&
                                        ReportMatch(f.c.Value, f.c.Value?.MλMatch<RObjectType>(SqlTokens._FORMAT, this, default(RObjectType))))
                                    {
                                        var format = f.c.Value;

                                        f.c.Save();
                                        sub = f.c.CreateFragment();
                                        var fstr = CastFormatString(in sub);

                                        if (fstr.MλIsFail())
                                        {
                                            f.c.Rollback();
                                        }
                                        else
                                        {
                                            f.c.Sync();
                                            f.c.Commit();

                                            var rfstr = fstr;

                                            if (f.c.MoveNext() &&
                                                ReportMatch(f.c.Value, f.c.Value?.MλMatch<RObjectType>(SqlTokens._RPAR, this, default(RObjectType))))
                                            {
                                                var rpar = f.c.Value;

                                                f.c.SyncParent();
                                                // Builds the node from all eight parts of the CAST
                                                // ... FORMAT form.
                                                return CreateCastWithFormat(cast, lpar, rop, _as, rty, format, rfstr, rpar);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Rewinds to root so that the base rule sees the input from its first token.
            f.c.Reset(root);

            return base.CastSpecification(in s);
        }

        /// <summary>
        /// Tries QueryExpression first and returns its result as the query. Only if it fails does
        /// the base-class Query run, starting from the reset position.
        /// </summary>
        protected override ISqlQuery Query(in Fragment<Token> s)
        {
            CursorForFragment<Token> f = default(CursorForFragment<Token>);
            int root = 0;

            if (s.MλAlloc(ref f))
            {
                root = f.c.RootIndex;

                // The saved position is what Rollback returns to if QueryExpression fails.
                f.c.Save(); //we save all the input so far.

                var sub = f.c.CreateFragment();
                var query = QueryExpression(ref sub);
                if (query.MλIsFail())
                {
                    f.c.Rollback();
                }
                else
                {
                    f.c.Sync();
                    f.c.Commit();

                    var rquery = query;

                    f.c.SyncParent();
                    return rquery;
                }
            }

            // Also reached when allocation fails, before deferring to the base rule.
            f.c.Reset(root);

            return base.Query(in s);
        }

        /// <summary>
        /// Turns a match result into a bool and records the outcome on the token: MλMatched on
        /// success, MλFailed otherwise.
        /// </summary>
        private bool ReportMatch(Token token, bool? isMatch)
        {
            // isMatch is null when the cursor's Value was null, because the callers use ?. to get
            // it. Null is treated the same as false, so MλFailed is then called with a null token.
            if (isMatch == true)
            {
                this.MλMatched(token);
                return true;
            }
            this.MλFailed(token);
            return false;
        }
    }
}
#pragma warning restore CS1591
