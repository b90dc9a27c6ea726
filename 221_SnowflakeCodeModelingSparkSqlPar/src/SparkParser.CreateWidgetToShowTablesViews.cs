/*
 * Parser rules for widget statements (CREATE WIDGET, REMOVE WIDGET) and for SHOW FUNCTIONS and
 * SHOW with a TablesViewsKeyword, each reading a token fragment and returning a node, or null
 * (default for NameOrLiteralExpr) when it does not match. Every rule allocates a cursor over its
 * fragment, records the RootIndex at entry, steps through tokens with MoveNext and MλMatch, and
 * runs sub-rules on a new fragment made from the cursor between Save and either Rollback or Sync
 * plus Commit. On failure the cursor is Reset to the entry index; on success SyncParent runs and
 * the collected parts go to a factory method. FromOrInKeyword feeds FromInSchema,
 * NameOrLiteralExpr feeds LikeSqlNameOrRegex, and both feed the two SHOW rules. Optional parts and
 * alternatives use bits in a local flag word so each fallback is tried only once.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Snowflake.CodeModeling.Spark.Sql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.Parser
{
    /// <summary>
    /// This class represents the Spark parser for SQL queries.
    /// </summary>
    public partial class SparkParser : SqlParser
    {
        /// <summary>
        /// Matches CREATE, WIDGET and TEXT, then a Name and a DefaultClause, all required and in
        /// that order. The three keyword tokens and the two sub-results go to the CreateWidget
        /// overload that builds the node. Any miss returns null after resetting to the entry index.
        /// </summary>
        protected SparkCreateWidget CreateWidget (in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default (CursorForFragment<Token>);
            int l = 0;
            Token p = null;
            Token r = null;
            Token t = null;
            SqlName aq = null;
            SqlName ar = null;
            SqlDefaultClause @as = null;
            SqlDefaultClause at = null;
            if (s.MλAlloc(ref c))
            {
                // The entry RootIndex is kept in l so every failure path can pass it to Reset at
                // the end.
                l = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // The current token is null-checked before MλMatch. A null or mismatched token
                    // is reported through MλFailed and the rule gives up, because it has no
                    // alternative.
                    if (c.c.Value != null ? c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CREATE, this) : false)
                    {
                        this.MλMatched (c.c.Value);
                        p = c.c.Value ;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value != null ? c.c.Value.MλMatch<RObjectType>(Tokens._WIDGET, this) : false)
                            {
                                this.MλMatched (c.c.Value);
                                r = c.c.Value ;
                                if (c.c.MoveNext())
                                {
                                    if (c.c.Value != null ? c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TEXT, this) : false)
                                    {
                                        this.MλMatched (c.c.Value);
                                        t = c.c.Value ;
                                        // Save is paired with Rollback when the sub-rule fails, or
                                        // with Sync then Commit when it succeeds; the same pairing
                                        // wraps every sub-rule call below.
                                        c.c.Save();
                                        // Name gets a fragment created at the cursor's current
                                        // position, right after the TEXT token.
                                        aq = this.Name(c.c.CreateFragment());
                                        if (aq.MλIsFail())
                                        {
                                            c.c.Rollback();
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            // aq only holds the attempt; ar is assigned after the
                                            // commit, so the factory receives committed results
                                            // only.
                                            ar = aq;
                                            c.c.Save();
                                            @as = this.DefaultClause(c.c.CreateFragment());
                                            if (@as.MλIsFail())
                                            {
                                                c.c.Rollback();
                                            }
                                            else
                                            {
                                                c.c.Sync();
                                                c.c.Commit();
                                                at = @as;
                                                // This is the only jump to L0; every other branch
                                                // falls through to the Reset below and returns null.
                                                goto L0;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        this.MλFailed (c.c.Value);
                                    }
                                }
                            }
                            else
                            {
                                this.MλFailed (c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed (c.c.Value);
                    }
                }
            }
            c.c.Reset (l);
            goto L1;
            L0: ;
            // SyncParent runs only on the success path, before the node is built.
            c.c.SyncParent();
            return this.CreateWidget (p, r, t, ar, at);
            L1: ;
            return null;
        }

        /// <summary>
        /// Matches REMOVE and WIDGET followed by a required Name. It passes both tokens and the
        /// name to CreateRemoveWidget, and fails with null the same way CreateWidget does.
        /// </summary>
        protected SparkRemoveWidget RemoveWidget (in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default (CursorForFragment<Token>);
            int l = 0;
            Token p = null;
            Token r = null;
            SqlName t = null;
            SqlName aq = null;
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value != null ? c.c.Value.MλMatch<RObjectType>(Tokens._REMOVE, this) : false)
                    {
                        this.MλMatched (c.c.Value);
                        p = c.c.Value ;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value != null ? c.c.Value.MλMatch<RObjectType>(Tokens._WIDGET, this) : false)
                            {
                                this.MλMatched (c.c.Value);
                                r = c.c.Value ;
                                c.c.Save();
                                t = this.Name(c.c.CreateFragment());
                                if (t.MλIsFail())
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    aq = t;
                                    goto L0;
                                }
                            }
                            else
                            {
                                this.MλFailed (c.c.Value);
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed (c.c.Value);
                    }
                }
            }
            c.c.Reset (l);
            goto L1;
            L0: ;
            c.c.SyncParent();
            return this.CreateRemoveWidget (p, r, aq);
            L1: ;
            return null;
        }

        /// <summary>
        /// Matches one keyword from USER, SYSTEM or ALL, tried in that order against the same
        /// current token, and turns it into a node with ToFunctionKindKeyword. Because the method
        /// is virtual, a subclass may override it.
        /// </summary>
        protected virtual SparkFunctionKindKeyword FunctionKindKeyword (in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default (CursorForFragment<Token>);
            // Flag word: bit 1 marks SYSTEM as tried and bit 2 marks ALL as tried, so each
            // fallback runs at most once. Here p, not l, holds the entry index.
            uint l = 0U;
            int p = 0;
            Token r = null;
            if (!s.MλAlloc(ref c))
            {
                goto L3;
            }
            p = c.c.RootIndex;
            // With no token, control jumps to L2, which skips Rollback because no Save has been
            // made yet.
            if (!c.c.MoveNext())
            {
                goto L2;
            }
            c.c.Save();
            // These masks clear bit 2 and then bit 1, so both fallbacks start untried.
            l = l & 4294967293U;
            l = l & 4294967294U;
            if (c.c.Value != null ? c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._USER, this) : false)
            {
                this.MλMatched (c.c.Value);
            }
            else
            {
                this.MλFailed (c.c.Value);
                goto L1;
            }
            // L0 is the shared success point, where r takes the token that matched. Example: with
            // ALL as the first token, USER and SYSTEM fail, ALL matches, and r is the ALL token.
            L0: ;
            r = c.c.Value ;
            goto L4;
            // The fallbacks test c.c.Value again without another MoveNext, so all three
            // alternatives compare the same token.
            L1: ;
            if ((l & 1U) == 0U)
            {
                l |= 1U;
                if (c.c.Value != null ? c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SYSTEM, this) : false)
                {
                    this.MλMatched (c.c.Value);
                    goto L0;
                }
                else
                {
                    this.MλFailed (c.c.Value);
                }
            }
            if ((l & 2U) == 0U)
            {
                l |= 2U;
                if (c.c.Value != null ? c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ALL, this) : false)
                {
                    this.MλMatched (c.c.Value);
                    goto L0;
                }
                else
                {
                    this.MλFailed (c.c.Value);
                }
            }
            // Reached only after USER, SYSTEM and ALL have all failed. This Rollback closes the
            // Save made before the first alternative.
            c.c.Rollback();
            L2: ;
            c.c.Reset (p);
            goto L5;
            L3: ;
            c.c.Restore();
            goto L1;
            L4: ;
            c.c.SyncParent();
            return this.ToFunctionKindKeyword (r);
            L5: ;
            return null;
        }

        /// <summary>
        /// Has the same shape as FunctionKindKeyword, but with two alternatives: FROM_ first, then
        /// IN, guarded by bit 1. The matched token goes to ToFromOrInKeyword.
        /// </summary>
        protected virtual SparkFromOrInKeyword FromOrInKeyword (in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default (CursorForFragment<Token>);
            uint l = 0U;
            int p = 0;
            Token r = null;
            if (!s.MλAlloc(ref c))
            {
                goto L3;
            }
            p = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                goto L2;
            }
            c.c.Save();
            // Clears bit 1 so the IN fallback can be tried once.
            l = l & 4294967294U;
            if (c.c.Value != null ? c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FROM_, this) : false)
            {
                this.MλMatched (c.c.Value);
            }
            else
            {
                this.MλFailed (c.c.Value);
                goto L1;
            }
            L0: ;
            r = c.c.Value ;
            goto L4;
            L1: ;
            if ((l & 1U) == 0U)
            {
                l |= 1U;
                if (c.c.Value != null ? c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._IN, this) : false)
                {
                    this.MλMatched (c.c.Value);
                    goto L0;
                }
                else
                {
                    this.MλFailed (c.c.Value);
                }
            }
            // Both FROM_ and IN missed the current token.
            c.c.Rollback();
            L2: ;
            c.c.Reset (p);
            goto L5;
            L3: ;
            c.c.Restore();
            goto L1;
            L4: ;
            c.c.SyncParent();
            return this.ToFromOrInKeyword (r);
            L5: ;
            return null;
        }

        /// <summary>
        /// Matches a FromOrInKeyword followed by a required Name. For example, IN db1 gives the IN
        /// keyword node and the name db1, and both go to CreateFromInSchema.
        /// </summary>
        protected SparkFromInSchema FromInSchema(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default (CursorForFragment<Token>);
            int l = 0;
            SparkFromOrInKeyword p = null;
            SparkFromOrInKeyword r = null;
            SqlName t = null;
            SqlName aq = null;
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                c.c.Save();
                p = this.FromOrInKeyword(c.c.CreateFragment());
                if (p.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    r = p;
                    c.c.Save();
                    t = this.Name(c.c.CreateFragment());
                    if (t.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        aq = t;
                        goto L0;
                    }
                }
            }
            c.c.Reset (l);
            goto L1;
            L0: ;
            c.c.SyncParent();
            return this.CreateFromInSchema (r, aq);
            L1: ;
            return null;
        }

        /// <summary>
        /// Returns a Choice holding a literal or a name. A literal is tried first; only if
        /// LiteralExpression fails, or returns something that is not an SqlLiteralExpr, is the
        /// input re-read as a Name. Because of this order, input accepted by both rules becomes a
        /// literal. The result is default when neither matches.
        /// </summary>
        protected virtual Choice<SqlName, SqlLiteralExpr> NameOrLiteralExpr(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default (CursorForFragment<Token>);
            int l = 0;
            SqlExpr p = null;
            SqlLiteralExpr r = null;
            SqlLiteralExpr t = null;
            Fragment<Token > aq = default (Fragment<Token>);
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                c.c.Save();
                // The fragment is kept in aq to hand to LiteralExpression; the Name attempt later
                // creates a new one.
                aq = c.c.CreateFragment();
                p = this.LiteralExpression(aq);
                if (p.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    // LiteralExpression returns the wider SqlExpr type. A parse that succeeds but
                    // is not an SqlLiteralExpr still counts as no literal, and control falls
                    // through to Reset(l) before the Name attempt.
                    t = p as SqlLiteralExpr ;
                    if (t != null)
                    {
                        r = t;
                        goto L0;
                    }
                }
            }
            c.c.Reset (l);
            goto L1;
            L0: ;
            c.c.SyncParent();
            // r is returned as the Choice type, so Choice must supply an implicit conversion from
            // SqlLiteralExpr.
            return r;
            L1: ;
            // The Name alternative allocates again from s, the same input fragment the literal
            // attempt used.
            SqlName ar = null;
            SqlName @as = null;
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                c.c.Save();
                aq = c.c.CreateFragment();
                ar = this.Name(aq);
                if (ar.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    @as = ar;
                    goto L2;
                }
            }
            c.c.Reset (l);
            goto L3;
            L2: ;
            c.c.SyncParent();
            return @as;
            L3: ;
            return default;
        }

        /// <summary>
        /// Matches an optional LIKE followed by a required pattern from NameOrLiteralExpr. The LIKE
        /// token (or null) and the pattern go to CreateLikeSqlNameOrRegex. Example: LIKE 'a*' sets
        /// r to the LIKE token; 'a*' alone fails on LIKE, goes back to the save point, and parses
        /// the literal with r null.
        /// </summary>
        protected SparkLikeSqlNameOrRegex LikeSqlNameOrRegex(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default (CursorForFragment<Token>);
            // Bit 1 records that the no-LIKE alternative has been taken, so the retry at L1
            // happens once.
            uint l = 0U;
            int p = 0;
            Token r = null;
            Choice<SqlName, SqlLiteralExpr> t = default (Choice<SqlName, SqlLiteralExpr>);
            Choice<SqlName, SqlLiteralExpr> aq = default (Choice<SqlName, SqlLiteralExpr>);
            // ar keeps r's starting value, null, so the retry can clear r.
            Token ar = r;
            if (!s.MλAlloc(ref c))
            {
                goto L1;
            }
            p = c.c.RootIndex;
            c.c.Save();
            // When no token is left, LIKE is treated as absent immediately: bit 1 is set and the
            // pattern is tried directly.
            if (!c.c.MoveNext())
            {
                l |= 1U;
            }
            else
            {
                l = l & 4294967294U;
                ar = r;
                if (c.c.Value != null ? c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LIKE, this) : false)
                {
                    this.MλMatched (c.c.Value);
                    r = c.c.Value ;
                }
                else
                {
                    this.MλFailed (c.c.Value);
                    goto L1;
                }
            }
            L0: ;
            c.c.Save();
            t = this.NameOrLiteralExpr(c.c.CreateFragment());
            if (t.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                aq = t;
                // A committed Choice with neither Value1 nor Value2 set is also treated as a
                // missing pattern and falls into L1.
                if (aq.Value1 != null || aq.Value2 != null)
                {
                    goto L2;
                }
            }
            // L1 is reached when LIKE is missing or the pattern after it failed. The first time,
            // Restore returns to the Save made before LIKE, r is set back to null, and the pattern
            // is parsed again from that point.
            L1: ;
            if ((l & 1U) == 0U)
            {
                c.c.Restore();
                l |= 1U;
                r = ar;
                goto L0;
            }
            // A second failure rolls back the outer Save, resets to p and returns null.
            c.c.Rollback();
            c.c.Reset (p);
            goto L3;
            L2: ;
            c.c.SyncParent();
            return this.CreateLikeSqlNameOrRegex (r, aq);
            L3: ;
            return null;
        }

        /// <summary>
        /// Matches SHOW, an optional FunctionKindKeyword, FUNCTIONS, an optional FromInSchema and
        /// an optional LikeSqlNameOrRegex. Bits 4, 2 and 1 of l mark the kind, schema and pattern
        /// parts as skipped. Example: in SHOW FUNCTIONS IN db1, FunctionKindKeyword fails on
        /// FUNCTIONS, bit 4 is set, aq stays null, and FUNCTIONS is then matched from the restored
        /// point.
        /// </summary>
        protected SparkShowFunctions ShowFunctions(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default (CursorForFragment<Token>);
            uint l = 0U;
            int p = 0;
            Token r = null;
            SparkFunctionKindKeyword t = null;
            SparkFunctionKindKeyword aq = null;
            Token ar = null;
            SparkFromInSchema @as = null;
            SparkFromInSchema at = null;
            SparkLikeSqlNameOrRegex au = null;
            SparkLikeSqlNameOrRegex av = null;
            // aw, ax and ay hold each optional result's value before its attempt, null here, and
            // are written back when that part is skipped.
            SparkLikeSqlNameOrRegex aw = av;
            SparkFromInSchema ax = at;
            SparkFunctionKindKeyword ay = aq;
            if (!s.MλAlloc(ref c))
            {
                goto L2;
            }
            p = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                goto L5;
            }
            // SHOW is required; a miss goes to L5 and the reset.
            if (c.c.Value != null ? c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SHOW, this) : false)
            {
                this.MλMatched (c.c.Value);
                r = c.c.Value ;
            }
            else
            {
                this.MλFailed (c.c.Value);
                goto L5;
            }
            // Each optional part has two Saves. The inner one is closed by the Rollback or Commit
            // right after the sub-rule. The outer one is where Restore returns when the part is
            // skipped, or it is dropped by a Rollback once no fallback is left.
            c.c.Save();
            // Clears bit 4 so the skip-the-kind fallback is still open.
            l = l & 4294967291U;
            ay = aq;
            c.c.Save();
            t = this.FunctionKindKeyword(c.c.CreateFragment());
            if (t.MλIsFail())
            {
                c.c.Rollback();
                goto L4;
            }
            c.c.Sync();
            c.c.Commit();
            aq = t;
            // L0 is entered both after a kind keyword and after skipping it. FUNCTIONS is
            // mandatory: missing it sends control to L4, which retries once without the kind
            // keyword before failing.
            L0: ;
            if (!c.c.MoveNext())
            {
                goto L4;
            }
            if (c.c.Value != null ? c.c.Value.MλMatch<RObjectType>(Tokens._FUNCTIONS, this) : false)
            {
                this.MλMatched (c.c.Value);
                ar = c.c.Value ;
            }
            else
            {
                this.MλFailed (c.c.Value);
                goto L4;
            }
            c.c.Save();
            // Clears bit 2 so the schema clause can be skipped once.
            l = l & 4294967293U;
            ax = at;
            c.c.Save();
            @as = this.FromInSchema(c.c.CreateFragment());
            if (@as.MλIsFail())
            {
                c.c.Rollback();
                goto L3;
            }
            c.c.Sync();
            c.c.Commit();
            at = @as;
            // Pattern clause. Bit 1 is cleared just before it, so a failure here reaches L2 and
            // succeeds without the pattern. Once FUNCTIONS has matched, the schema and pattern
            // clauses can only be dropped; they never make the statement fail.
            L1: ;
            c.c.Save();
            l = l & 4294967294U;
            aw = av;
            c.c.Save();
            au = this.LikeSqlNameOrRegex(c.c.CreateFragment());
            if (au.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                av = au;
                goto L6;
            }
            // Skips the pattern: restores the outer save point, puts av back to its backup and
            // finishes.
            L2: ;
            if ((l & 1U) == 0U)
            {
                l |= 1U;
                c.c.Restore();
                av = aw;
                goto L6;
            }
            c.c.Rollback();
            // Skips the schema clause: restores, puts at back to its backup and goes on to the
            // pattern clause.
            L3: ;
            if ((l & 2U) == 0U)
            {
                l |= 2U;
                c.c.Restore();
                at = ax;
                goto L1;
            }
            c.c.Rollback();
            // Skips the kind keyword and tries FUNCTIONS again from the restored point; on the
            // second miss the outer Save is rolled back.
            L4: ;
            if ((l & 4U) == 0U)
            {
                l |= 4U;
                c.c.Restore();
                aq = ay;
                goto L0;
            }
            c.c.Rollback();
            // Reached when SHOW or FUNCTIONS is not found; resets to the entry index p and returns
            // null.
            L5: ;
            c.c.Reset (p);
            goto L7;
            L6: ;
            c.c.SyncParent();
            // r and ar are the SHOW and FUNCTIONS tokens; aq, at and av are null for the parts
            // that were skipped.
            return this.CreateShowFunctions (r, aq, ar, at, av);
            L7: ;
            return null;
        }

        /// <summary>
        /// Matches SHOW and a required TablesViewsKeyword, then an optional FromInSchema (bit 2)
        /// and an optional LikeSqlNameOrRegex (bit 1), using the same skip-once backtracking as
        /// ShowFunctions. A missing SHOW or keyword returns null. Once both have matched, the
        /// trailing clauses can only be dropped, so the rule succeeds.
        /// </summary>
        protected SparkShowTablesViews ShowTablesViews(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default (CursorForFragment<Token>);
            uint l = 0U;
            int p = 0;
            Token r = null;
            SparkTablesViewsKeyword t = null;
            SparkTablesViewsKeyword aq = null;
            SparkFromInSchema ar = null;
            SparkFromInSchema @as = null;
            SparkLikeSqlNameOrRegex at = null;
            SparkLikeSqlNameOrRegex au = null;
            SparkLikeSqlNameOrRegex av = au;
            SparkFromInSchema aw = @as;
            if (!s.MλAlloc(ref c))
            {
                goto L1;
            }
            p = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                goto L3;
            }
            if (c.c.Value != null ? c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SHOW, this) : false)
            {
                this.MλMatched (c.c.Value);
                r = c.c.Value ;
            }
            else
            {
                this.MλFailed (c.c.Value);
                goto L3;
            }
            c.c.Save();
            t = this.TablesViewsKeyword(c.c.CreateFragment());
            // TablesViewsKeyword has no fallback: its failure goes straight to L3 and the reset.
            if (t.MλIsFail())
            {
                c.c.Rollback();
                goto L3;
            }
            c.c.Sync();
            c.c.Commit();
            aq = t;
            // Outer Save for the optional schema clause; Restore at L2 comes back here if
            // FromInSchema fails.
            c.c.Save();
            l = l & 4294967293U;
            aw = @as;
            c.c.Save();
            ar = this.FromInSchema(c.c.CreateFragment());
            if (ar.MλIsFail())
            {
                c.c.Rollback();
                goto L2;
            }
            c.c.Sync();
            c.c.Commit();
            @as = ar;
            // Reached after the schema clause has matched or been skipped.
            L0: ;
            c.c.Save();
            l = l & 4294967294U;
            av = au;
            c.c.Save();
            at = this.LikeSqlNameOrRegex(c.c.CreateFragment());
            if (at.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                au = at;
                goto L4;
            }
            // Skips the pattern clause once, putting au back to its null backup.
            L1: ;
            if ((l & 1U) == 0U)
            {
                l |= 1U;
                c.c.Restore();
                au = av;
                goto L4;
            }
            c.c.Rollback();
            // Skips the schema clause once and continues with the pattern clause at L0.
            L2: ;
            if ((l & 2U) == 0U)
            {
                l |= 2U;
                c.c.Restore();
                @as = aw;
                goto L0;
            }
            c.c.Rollback();
            L3: ;
            c.c.Reset (p);
            goto L5;
            L4: ;
            c.c.SyncParent();
            // aq is the node from TablesViewsKeyword; @as and au are null when their clause was
            // skipped.
            return this.CreateShowTablesViews (r, aq, @as, au);
            L5: ;
            return null;
        }   }
}
