/*
 * Recognizes several Spark SQL clauses for SparkParser: SET followed by a row filter statement or
 * a mask clause, the star forms of MERGE insert and update, column position markers (FIRST, or
 * AFTER a name), MASK with optional USING COLUMNS, and SYNC IDENTITY. Each rule opens a cursor on
 * its token fragment, records a start index and checks tokens one at a time, reporting each to the
 * parser through MλMatched or MλFailed. A nested rule runs on a fragment made from the cursor
 * between a Save and either a Rollback on failure or a Sync plus Commit on success. Any failure
 * resets the cursor to the start index and returns default, which callers test with MλIsFail. On
 * success the rule calls SyncParent and passes the collected tokens and nodes to a Create factory,
 * and where there are alternatives they are tried in code order with a reset between them.
 */
namespace Snowflake.CodeModeling.Spark.Sql.Parser
{
    public partial class SparkParser : global::Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Parses SET followed by a row filter statement, and both parts are required, so a bare
        /// SET, or SET followed by anything RowFilterStatement rejects, resets to start and yields
        /// default.
        /// </summary>
        protected virtual global::Snowflake.CodeModeling.Spark.Sql.AST.SparkSetRowFilter SetRowFilter(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
            int start = 0;
            global::Zenletia.Parsers.Coco.Token p = default;
            global::Snowflake.CodeModeling.Spark.Sql.AST.SparkRowFilterStatement r = default;
            global::Snowflake.CodeModeling.Spark.Sql.AST.SparkRowFilterStatement t = default;
            // If no cursor can be allocated over the fragment, every check is skipped and control
            // goes straight to the reset and the default result.
            if (s.MλAlloc(ref c))
            {
                // start holds the cursor's root index so that every failure path can rewind to the
                // first token this rule saw.
                start = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // The null-conditional call with == true treats a null current token the same
                    // as a non-matching one.
                    if (c.c.Value?.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._SET, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) == true)
                    {
                        // p is assigned in the same expression that reports the match, so it holds
                        // a value only once SET has matched.
                        this.MλMatched(p = c.c.Value);
                        c.c.Save();
                        // The nested rule reads from a fragment created at the cursor's current
                        // position, after SET, so it never sees the SET token itself.
                        var f = c.c.CreateFragment();
                        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(r = this.RowFilterStatement(in f)))
                        {
                            // This Rollback pairs with the Save above, and control then falls
                            // through to the reset, so a failed nested rule fails the whole SET
                            // rule.
                            c.c.Rollback();
                        }
                        else
                        {
                            // On success the order is Sync, then Commit, which every nested call
                            // in this class follows; t is set only here, so the factory never gets
                            // a node from a failed attempt.
                            c.c.Sync();
                            c.c.Commit();
                            t = r;
                            goto L0;
                        }
                    }
                    else this.MλFailed(c.c.Value);
                }
            }
            // Every failure path arrives here, and the cursor returns to the recorded start so the
            // caller can try another rule from the same token.
            c.c.Reset(start);
            goto L1;
        L0:
            c.c.SyncParent();
            // p holds the SET token and t the row filter node.
            return this.CreateSetRowFilter(p, t);
        L1:
            return default;
        }
        /// <summary>
        /// Overrides the base merge query specification rule so that the Spark INSERT * form is
        /// tried first; only when SparkMergeInsertSpecification fails does it reset and delegate to
        /// the base implementation with the original fragment s. For example, INSERT * is returned
        /// from here, while INSERT followed by a column list goes to the base rule.
        /// </summary>
        protected override global::Miberia.AnsiSql.AST.SqlMergeQuerySpecification MergeQuerySpecification(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
            int start = 0;
            global::Miberia.AnsiSql.AST.SqlMergeQuerySpecification p = default;
            global::Miberia.AnsiSql.AST.SqlMergeQuerySpecification r = default;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                var f = c.c.CreateFragment();
                // p is checked with the reference-type fail test, so a default result from the
                // insert rule counts as a failure.
                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(p = this.SparkMergeInsertSpecification(in f)))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    r = p;
                    goto L0;
                }
            }
            // The cursor is reset to start before the fallback, so the Spark attempt keeps no
            // partial progress when the base rule takes over.
            c.c.Reset(start);
            goto L1;
        L0:
            c.c.SyncParent();
            return r;
        L1:
            return base.MergeQuerySpecification(in s);
        }
        /// <summary>
        /// Tries two ordered alternatives that share the UPDATE SET prefix: first UPDATE SET *,
        /// then UPDATE SET with an expression list. For UPDATE SET * the first branch matches all
        /// three tokens. For UPDATE SET a = 1 it fails at the star and resets to start, and the
        /// second branch reads UPDATE and SET again before parsing the list.
        /// </summary>
        protected override global::Miberia.AnsiSql.AST.SqlMergeUpdateSpecification MergeUpdateSpecification(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
            int start = 0;
            global::Zenletia.Parsers.Coco.Token p = default;
            global::Zenletia.Parsers.Coco.Token r = default;
            global::Zenletia.Parsers.Coco.Token t = default;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._UPDATE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) == true)
                    {
                        this.MλMatched(p = c.c.Value);
                        // If the tokens run out after UPDATE or after SET, no MλFailed is reported
                        // and control simply falls to the reset.
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value?.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._SET, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) == true)
                            {
                                this.MλMatched(r = c.c.Value);
                                if (c.c.MoveNext())
                                {
                                    if (c.c.Value?.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._TIMES, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) == true)
                                    {
                                        // Matching the star completes the first alternative, and
                                        // since no nested rule is involved, no Save is open on
                                        // this path.
                                        this.MλMatched(t = c.c.Value);
                                        goto L0;
                                    }
                                    else this.MλFailed(c.c.Value);
                                }
                            }
                            else this.MλFailed(c.c.Value);
                        }
                    }
                    else this.MλFailed(c.c.Value);
                }
            }
            c.c.Reset(start);
            goto L1;
        L0:
            c.c.SyncParent();
            // The star form passes null for both list arguments, and the factory gets the UPDATE,
            // SET and * tokens.
            return this.CreateMergeUpdateSpecification(p, r, t, null, null);
        // This is the second alternative; it reuses c and start, which the new allocation below
        // assigns again from s.
        L1:
            global::Zenletia.Parsers.Coco.Token u = default;
            global::System.Collections.Generic.IList<global::Miberia.AnsiSql.AST.SqlExpr> v = default;
            // w receives a token list from ExpressionList alongside the expressions in v and goes
            // to the factory with them.
            global::System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token> w = default;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._UPDATE, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) == true)
                    {
                        this.MλMatched(u = c.c.Value);
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value?.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._SET, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) == true)
                            {
                                // In this alternative the SET token is reported as matched but not
                                // stored; only UPDATE is kept.
                                this.MλMatched(c.c.Value);
                                c.c.Save();
                                var f = c.c.CreateFragment();
                                // Two checks must both pass: first the ExpressionList return value
                                // under the nullable fail test, then v under the reference fail
                                // test. Sync runs after the first check, but Commit runs only
                                // after the second.
                                if (!global::Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(this.ExpressionList(in f, out v, out w)))
                                {
                                    c.c.Sync();
                                    if (!global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(v))
                                    {
                                        c.c.Commit();
                                        goto L2;
                                    }
                                }
                                // Rollback is reached when either check fails, closing the Save on
                                // that path before the reset below.
                                c.c.Rollback();
                            }
                            else this.MλFailed(c.c.Value);
                        }
                    }
                    else this.MλFailed(c.c.Value);
                }
            }
            c.c.Reset(start);
            goto L3;
        L2:
            c.c.SyncParent();
            // The factory gets u in both of its first two token positions and null for the star,
            // while the first alternative passes null for the lists instead.
            return this.CreateMergeUpdateSpecification(u, u, null, v, w);
        L3:
            return default;
        }
        /// <summary>
        /// Matches exactly INSERT followed by *; anything else, including INSERT at the end of
        /// input, resets and returns default, which is how MergeQuerySpecification knows to fall
        /// back to the base rule.
        /// </summary>
        protected virtual global::Miberia.AnsiSql.AST.SqlMergeQuerySpecification SparkMergeInsertSpecification(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
            int start = 0;
            global::Zenletia.Parsers.Coco.Token p = default;
            global::Zenletia.Parsers.Coco.Token r = default;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._INSERT, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) == true)
                    {
                        this.MλMatched(p = c.c.Value);
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value?.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._TIMES, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) == true)
                            {
                                this.MλMatched(r = c.c.Value);
                                goto L0;
                            }
                            else this.MλFailed(c.c.Value);
                        }
                    }
                    else this.MλFailed(c.c.Value);
                }
            }
            c.c.Reset(start);
            goto L1;
        L0:
            c.c.SyncParent();
            // p is the INSERT token and r the star.
            return this.CreateMergeInsertSpecification(p, r);
        L1:
            return default;
        }
        /// <summary>
        /// Returns either a FIRST marker or an AFTER-name marker as their common position type,
        /// trying FIRST first. For example, FIRST yields the first branch's node. AFTER col fails
        /// FIRST, resets, and yields the AFTER node. Any other token fails both and returns
        /// default.
        /// </summary>
        protected virtual global::Snowflake.CodeModeling.Spark.Sql.AST.SparkPositionIdentifier PositionIdentifier(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
            int start = 0;
            global::Snowflake.CodeModeling.Spark.Sql.AST.SparkPositionIdentifierFirst p = default;
            global::Snowflake.CodeModeling.Spark.Sql.AST.SparkPositionIdentifierFirst r = default;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                var f = c.c.CreateFragment();
                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(p = this.PositionIdentifierFirst(in f)))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    r = p;
                    goto L0;
                }
            }
            c.c.Reset(start);
            goto L1;
        L0:
            c.c.SyncParent();
            return r;
        L1:
            global::Snowflake.CodeModeling.Spark.Sql.AST.SparkPositionIdentifierAfter u = default;
            global::Snowflake.CodeModeling.Spark.Sql.AST.SparkPositionIdentifierAfter v = default;
            // The second attempt allocates the same cursor variable again from s, so it starts
            // from the same token the first attempt saw.
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                c.c.Save();
                var f = c.c.CreateFragment();
                if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(u = this.PositionIdentifierAfter(in f)))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    v = u;
                    goto L2;
                }
            }
            c.c.Reset(start);
            goto L3;
        L2:
            c.c.SyncParent();
            return v;
        L3:
            return default;
        }
        /// <summary>
        /// This rule matches a single FIRST token and passes it to CreatePositionIdentifierFirst.
        /// </summary>
        protected virtual global::Snowflake.CodeModeling.Spark.Sql.AST.SparkPositionIdentifierFirst PositionIdentifierFirst(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
            int start = 0;
            global::Zenletia.Parsers.Coco.Token p = default;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._FIRST, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) == true)
                    {
                        this.MλMatched(p = c.c.Value);
                        goto L0;
                    }
                    else this.MλFailed(c.c.Value);
                }
            }
            c.c.Reset(start);
            goto L1;
        L0:
            c.c.SyncParent();
            return this.CreatePositionIdentifierFirst(p);
        L1:
            return default;
        }
        /// <summary>
        /// AFTER must be followed by a name parsed by Name, which, unlike the other nested rules
        /// here, takes its fragment by ref; AFTER alone fails.
        /// </summary>
        protected virtual global::Snowflake.CodeModeling.Spark.Sql.AST.SparkPositionIdentifierAfter PositionIdentifierAfter(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
            int start = 0;
            global::Zenletia.Parsers.Coco.Token p = default;
            global::Miberia.AnsiSql.AST.SqlName r = default;
            global::Miberia.AnsiSql.AST.SqlName t = default;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._AFTER, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) == true)
                    {
                        this.MλMatched(p = c.c.Value);
                        c.c.Save();
                        var f = c.c.CreateFragment();
                        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(r = this.Name(ref f)))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            t = r;
                            goto L0;
                        }
                    }
                    else this.MλFailed(c.c.Value);
                }
            }
            c.c.Reset(start);
            goto L1;
        L0:
            c.c.SyncParent();
            return this.CreatePositionIdentifierAfter(p, t);
        L1:
            return default;
        }
        /// <summary>
        /// Parses MASK, a required name and an optional USING COLUMNS part; bit 0 of info records
        /// whether the optional part has already been abandoned, so the fallback to no using
        /// columns runs only once.
        /// </summary>
        protected virtual global::Snowflake.CodeModeling.Spark.Sql.AST.SparkMaskClause MaskClause(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
            // These are bit flags for the optional using-columns branch, and only bit 0 is read or
            // written in this method.
            uint info = default;
            int start = 0;
            global::Zenletia.Parsers.Coco.Token p = default;
            global::Miberia.AnsiSql.AST.SqlName r = default;
            global::Miberia.AnsiSql.AST.SqlName t = default;
            global::Snowflake.CodeModeling.Spark.Sql.AST.SparkUsingColumns q = default;
            // n keeps the value u had before the optional attempt, which is default here, so it
            // can be put back when that attempt fails.
            global::Snowflake.CodeModeling.Spark.Sql.AST.SparkUsingColumns u = default, n = u;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // MASK comes from the unqualified Tokens set, not from the AnsiSql Tokens used
                    // for the other keywords.
                    if (c.c.Value?.MλMatch(Tokens._MASK, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) == true)
                    {
                        this.MλMatched(p = c.c.Value);
                        c.c.Save();
                        var f = c.c.CreateFragment();
                        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(r = this.Name(ref f)))
                        {
                            // A missing or rejected name after MASK fails the whole clause, and
                            // control jumps straight to the reset without reaching the
                            // optional-branch logic.
                            c.c.Rollback();
                            goto L0;
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            t = r;
                            // This Save marks the position just after the name, which is the state
                            // Restore returns to if the optional using columns do not parse.
                            c.c.Save();
                            // The mask clears only bit 0, marking the optional branch as not yet
                            // abandoned.
                            info &= 4294967294u;
                            n = u;
                            // This second Save is the one paired with the Rollback or Commit
                            // around UsingColumns itself.
                            c.c.Save();
                            var h = c.c.CreateFragment();
                            if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(q = this.UsingColumns(in h)))
                            {
                                // After this Rollback, control falls out of the nested ifs to the
                                // bit 0 check below.
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                u = q;
                                goto L1;
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                        goto L0;
                    }
                }
                else goto L0;
            }
            // With bit 0 still clear, the clause is accepted without using columns: the bit is
            // set, the cursor is restored to just after the name and u is reset to n. For example,
            // MASK f followed by a comma keeps MASK and f and passes the default using-columns
            // value to CreateMaskClause.
            if ((info & 1u) == 0u)
            {
                info |= 1u;
                c.c.Restore();
                u = n;
                goto L1;
            }
            else c.c.Rollback();
        L0:
            c.c.Reset(start);
            goto L2;
        L1:
            c.c.SyncParent();
            // p is MASK, t is the name, and u is either the parsed using columns or the default
            // value.
            return this.CreateMaskClause(p, t, u);
        L2:
            return default;
        }
        /// <summary>
        /// Parses USING COLUMNS ( name, name, ... ) with at least one name; a missing parenthesis,
        /// an empty list or a missing closing parenthesis each resets to start and returns default.
        /// </summary>
        protected virtual global::Snowflake.CodeModeling.Spark.Sql.AST.SparkUsingColumns UsingColumns(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
            int start = 0;
            global::Zenletia.Parsers.Coco.Token p = default;
            global::Zenletia.Parsers.Coco.Token r = default;
            global::Zenletia.Parsers.Coco.Token t = default;
            global::System.Collections.Generic.IList<global::Miberia.AnsiSql.AST.SqlName> u = default;
            global::System.Collections.Generic.IList<global::Zenletia.Parsers.Coco.Token> v = default;
            global::Zenletia.Parsers.Coco.Token w = default;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._USING, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) == true)
                    {
                        this.MλMatched(p = c.c.Value);
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value?.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._COLUMNS, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) == true)
                            {
                                this.MλMatched(r = c.c.Value);
                                if (c.c.MoveNext())
                                {
                                    if (c.c.Value?.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) == true)
                                    {
                                        this.MλMatched(t = c.c.Value);
                                        c.c.Save();
                                        var f = c.c.CreateFragment();
                                        // Seq reads names separated by COMMA, at least 1 and at
                                        // most int.MaxValue, filling u with the names and v with a
                                        // token list. Inside the lambda, p is the parser instance
                                        // Seq passes in, not the USING token local. A Seq failure
                                        // jumps to L1, which rolls back the Save before the reset.
                                        if (global::Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(base.Seq<global::Miberia.AnsiSql.AST.SqlName, global::Snowflake.CodeModeling.Spark.Sql.Parser.SparkParser>(this, ref f, new global::Zenletia.Common.Tools.Parser.BaseParser.SequenceElementParser<global::Miberia.AnsiSql.AST.SqlName, global::Snowflake.CodeModeling.Spark.Sql.Parser.SparkParser>((p, s2) => p.Name(ref s2)), global::Miberia.AnsiSql.Parser.Tokens._COMMA, ref u, ref v, false, 1, int.MaxValue))) goto L1;
                                        c.c.Sync();
                                        c.c.Commit();
                                        // The list has already been committed at this point, but a
                                        // missing or wrong closing token still falls through to
                                        // L0, so the clause fails as a whole.
                                        if (c.c.MoveNext())
                                        {
                                            if (c.c.Value?.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) == true)
                                            {
                                                this.MλMatched(w = c.c.Value);
                                                goto L2;
                                            }
                                            else this.MλFailed(c.c.Value);
                                        }
                                    }
                                    else this.MλFailed(c.c.Value);
                                }
                            }
                            else this.MλFailed(c.c.Value);
                        }
                    }
                    else this.MλFailed(c.c.Value);
                }
            }
        L0:
            c.c.Reset(start);
            goto L3;
        // L1 exists so that the Seq failure path closes its Save with Rollback; other failures
        // enter at L0 and skip it.
        L1:
            c.c.Rollback();
            goto L0;
        L2:
            c.c.SyncParent();
            // All six parts go to the factory: USING, COLUMNS, the opening parenthesis, the names,
            // the token list and the closing parenthesis.
            return this.CreateUsingColumns(p, r, t, u, v, w);
        L3:
            return default;
        }
        /// <summary>
        /// Matches the two-token sequence SYNC IDENTITY, where SYNC comes from the unqualified
        /// Tokens set and IDENTITY from the AnsiSql set; if either token is missing the rule resets
        /// and returns default.
        /// </summary>
        protected virtual global::Snowflake.CodeModeling.Spark.Sql.AST.SparkSyncIdentity SyncIdentity(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
            int start = 0;
            global::Zenletia.Parsers.Coco.Token p = default;
            global::Zenletia.Parsers.Coco.Token r = default;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch(Tokens._SYNC, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) == true)
                    {
                        this.MλMatched(p = c.c.Value);
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value?.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._IDENTITY, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) == true)
                            {
                                this.MλMatched(r = c.c.Value);
                                goto L0;
                            }
                            else this.MλFailed(c.c.Value);
                        }
                    }
                    else this.MλFailed(c.c.Value);
                }
            }
            c.c.Reset(start);
            goto L1;
        L0:
            c.c.SyncParent();
            return this.CreateSyncIdentity(p, r);
        L1:
            return default;
        }
        /// <summary>
        /// Parses SET followed by a mask clause, following the same steps as SetRowFilter with
        /// MaskClause as the nested rule. So SET MASK f USING COLUMNS (a) yields a node holding SET
        /// and the whole clause, while SET alone fails.
        /// </summary>
        protected virtual global::Snowflake.CodeModeling.Spark.Sql.AST.SparkMaskSet MaskSet(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
        {
            global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default;
            int start = 0;
            global::Zenletia.Parsers.Coco.Token p = default;
            global::Snowflake.CodeModeling.Spark.Sql.AST.SparkMaskClause r = default;
            global::Snowflake.CodeModeling.Spark.Sql.AST.SparkMaskClause t = default;
            if (s.MλAlloc(ref c))
            {
                start = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch(global::Miberia.AnsiSql.Parser.Tokens._SET, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)) == true)
                    {
                        this.MλMatched(p = c.c.Value);
                        c.c.Save();
                        var f = c.c.CreateFragment();
                        if (global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(r = this.MaskClause(in f)))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            t = r;
                            goto L0;
                        }
                    }
                    else this.MλFailed(c.c.Value);
                }
            }
            c.c.Reset(start);
            goto L1;
        L0:
            c.c.SyncParent();
            // t is set only on the success path, so the factory never receives the node from a
            // failed MaskClause call.
            return this.CreateMaskSet(p, t);
        L1:
            return default;
        }
    }
}
