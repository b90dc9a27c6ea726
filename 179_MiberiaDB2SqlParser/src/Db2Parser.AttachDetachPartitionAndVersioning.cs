/*
 * Recognises DB2 ALTER TABLE clauses that attach or detach a table partition, add a security
 * policy, or add system versioning with a history table, plus the optional index clause that can
 * follow an attach. Each rule opens a cursor over the fragment it is given and records its start
 * in Context. It then checks keywords one at a time with MoveNext and MλMatch, calling MλMatched
 * or MλFailed on the token it is looking at. Each sub-rule runs on a new fragment between a Save
 * and either a Rollback on failure or a Sync and Commit on success. A rule that misses anywhere
 * resets its cursor to Context and returns default, which callers test with MλIsFail; only a full
 * match calls SyncParent and hands what it collected to the matching Create factory.
 */
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Common.AST;

using Miberia.AnsiSql.Parser;

using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Matches the keyword run REQUIRE MATCHING INDEXES and builds a node from the three
        /// tokens. A different token at any of the three places fails the whole rule.
        /// AttachOptionValue tries this rule as its second alternative.
        /// </summary>
        protected virtual Miberia.DB2.Sql.Ast.Db2RequireMatchingIndexes RequireMatchingIndexes(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            // Context keeps the cursor's root index at allocation. Reset returns there when the
            // match fails, so a failed rule leaves the position where it started.
            var Context = 0;
            Token t0 = null;
            Token t1 = null;
            Token t2 = null;
            bool matched = false;
            // If the fragment yields no cursor, nothing is tried and matched stays false, so
            // control falls through to the failure path.
            if (s.MλAlloc(ref c))
            {
                Context = c.c.RootIndex;
                // Running out of tokens is a plain failure: no MλFailed is reported for it, unlike
                // a token that is present but wrong.
                if (c.c.MoveNext())
                {
                    // These three keywords are read through the unqualified Tokens class, while
                    // most keywords elsewhere in this file name Miberia.AnsiSql.Parser.Tokens
                    // explicitly.
                    if (c.c.Value?.MλMatch<RObjectType>(Tokens._REQUIRE, this, default(RObjectType)) == true)
                    {
                        this.MλMatched(c.c.Value);
                        t0 = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value?.MλMatch<RObjectType>(Tokens._MATCHING, this, default(RObjectType)) == true)
                            {
                                this.MλMatched(c.c.Value);
                                t1 = c.c.Value;
                                if (c.c.MoveNext())
                                {
                                    if (c.c.Value?.MλMatch<RObjectType>(Tokens._INDEXES, this, default(RObjectType)) == true)
                                    {
                                        this.MλMatched(c.c.Value);
                                        t2 = c.c.Value;
                                        // matched is set only after the last keyword. Input such
                                        // as REQUIRE MATCHING followed by some other word still
                                        // fails and resets, even though two tokens were already
                                        // accepted.
                                        matched = true;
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
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }

            if (!matched)
            {
                // Resetting to Context undoes every MoveNext taken so far, so the keywords
                // consumed by a partial match are given back.
                c.c.Reset(Context);
                return default;
            }

            // SyncParent runs only on the success path, just before the node is built from t0, t1
            // and t2.
            c.c.SyncParent();
            return CreateRequireMatchingIndexes(t0, t1, t2);
        }

        /// <summary>
        /// Matches ATTACH PARTITION, an optional partition name, a boundary spec, FROM, a source
        /// table name and an optional attach option. The optional name is handled by a retry loop:
        /// the first pass uses the name if one parsed, and a second pass starts again from the same
        /// place without it.
        /// </summary>
        protected virtual Miberia.DB2.Sql.Ast.Db2AlterTableAttachPartition AlterTableAttachPartition(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            // Checked holds one flag per optional part. Bit 2 marks that the retry without the
            // name has been used, and bit 1 marks that the attach option was given up on. Both
            // flags start clear.
            uint Checked = 0u;
            var Context = 0;
            Token t0 = null;
            Token t1 = null;
            Token t5 = null;
            Miberia.AnsiSql.AST.SqlName Local0 = null;
            // Save0 and Save9 hold the value each optional slot had before its attempt. Giving up
            // on that part puts the slot back to null rather than leaving a node from the failed
            // attempt.
            Miberia.AnsiSql.AST.SqlName Save0 = Local0;
            Miberia.DB2.Sql.Ast.Db2BoundarySpec Local2 = null;
            Miberia.AnsiSql.AST.SqlName Local4 = null;
            Miberia.DB2.Sql.Ast.Db2AttachOption Local9 = null;
            Miberia.DB2.Sql.Ast.Db2AttachOption Save9 = Local9;
            Fragment<Token> fragment;
            bool matched = false;
            if (s.MλAlloc(ref c))
            {
                Context = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ATTACH, this, default(RObjectType)) == true)
                    {
                        this.MλMatched(c.c.Value);
                        t0 = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._PARTITION, this, default(RObjectType)) == true)
                            {
                                this.MλMatched(c.c.Value);
                                t1 = c.c.Value;

                                // Two save points are pushed here. The outer one marks the
                                // position before the optional name, which Restore returns to for
                                // the retry. The inner one is consumed by the Rollback or Commit
                                // of the Name attempt.
                                c.c.Save();
                                // Clearing bit 2 allows exactly one retry without the name.
                                Checked &= ~2u;
                                Save0 = Local0;
                                c.c.Save();
                                bool tryBlock;
                                fragment = c.c.CreateFragment();
                                var t2 = Name(ref fragment);
                                if (MatcherOps.MλIsFail(t2))
                                {
                                    c.c.Rollback();
                                    tryBlock = false;
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    Local0 = t2;
                                    tryBlock = true;
                                }

                                // The loop runs at most two passes: the first after a parsed name,
                                // the second from just after PARTITION with no name. Example: for
                                // ATTACH PARTITION p1 followed by a boundary spec, FROM and t,
                                // pass one takes p1 and matches. If the rest fails after p1, pass
                                // two starts BoundarySpec at p1 itself.
                                while (true)
                                {
                                    if (tryBlock)
                                    {
                                        c.c.Save();
                                        fragment = c.c.CreateFragment();
                                        var t4 = BoundarySpec(in fragment);
                                        if (MatcherOps.MλIsFail(t4))
                                        {
                                            // A failed boundary spec leaves matched false, so
                                            // control drops to the retry check below.
                                            c.c.Rollback();
                                        }
                                        else
                                        {
                                            c.c.Sync();
                                            c.c.Commit();
                                            Local2 = t4;
                                            // FROM must be the very next token after the boundary
                                            // spec. A missing token ends the pass without a
                                            // MλFailed report.
                                            if (c.c.MoveNext())
                                            {
                                                if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FROM_, this, default(RObjectType)) == true)
                                                {
                                                    this.MλMatched(c.c.Value);
                                                    t5 = c.c.Value;

                                                    c.c.Save();
                                                    fragment = c.c.CreateFragment();
                                                    var t6 = Name(ref fragment);
                                                    if (MatcherOps.MλIsFail(t6))
                                                    {
                                                        c.c.Rollback();
                                                    }
                                                    else
                                                    {
                                                        c.c.Sync();
                                                        c.c.Commit();
                                                        Local4 = t6;

                                                        // The attach option uses the same two-save-point
                                                        // pattern as the name: the outer save is where
                                                        // Restore returns when no option follows.
                                                        c.c.Save();
                                                        Checked &= ~1u;
                                                        Save9 = Local9;
                                                        c.c.Save();
                                                        fragment = c.c.CreateFragment();
                                                        var t9 = AttachOption(in fragment);
                                                        if (MatcherOps.MλIsFail(t9))
                                                        {
                                                            // When no attach option parses, the first Rollback
                                                            // drops the inner save point. Because bit 1 was
                                                            // cleared just above, this test passes: the position
                                                            // after the source name is restored, Local9 goes
                                                            // back to null, and the clause is accepted without
                                                            // an option.
                                                            c.c.Rollback();
                                                            if ((Checked & 1u) == 0u)
                                                            {
                                                                Checked |= 1u;
                                                                c.c.Restore();
                                                                Local9 = Save9;
                                                                matched = true;
                                                            }
                                                            else
                                                            {
                                                                c.c.Rollback();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            c.c.Sync();
                                                            c.c.Commit();
                                                            // A parsed option is stored in Local9 and matched is
                                                            // set, so the trailing option becomes part of the
                                                            // node.
                                                            Local9 = t9;
                                                            matched = true;
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    this.MλFailed(c.c.Value);
                                                }
                                            }
                                        }

                                        // Leaving the loop on success skips the retry, so a pass
                                        // that matched with a name is never reparsed without it.
                                        if (matched)
                                        {
                                            break;
                                        }
                                    }

                                    // On the first failed pass, bit 2 is set, the cursor returns
                                    // to the outer save point before the name, Local0 is reset to
                                    // null, and the loop runs once more with tryBlock true.
                                    // Local2, t5 and Local4 are not cleared, but a successful
                                    // second pass sets each of them again.
                                    if ((Checked & 2u) == 0u)
                                    {
                                        Checked |= 2u;
                                        c.c.Restore();
                                        Local0 = Save0;
                                        tryBlock = true;
                                    }
                                    else
                                    {
                                        // On the second failed pass, the outer save point is
                                        // dropped and the loop ends with matched false. The method
                                        // then resets to Context and returns default.
                                        c.c.Rollback();
                                        break;
                                    }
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

            if (!matched)
            {
                c.c.Reset(Context);
                return default;
            }

            c.c.SyncParent();
            // Local0 is null when the clause matched without a partition name, and Local9 is null
            // when no attach option followed the source name.
            return CreateAlterTableAttachPartition(t0, t1, Local0, Local2, t5, Local4, Local9);
        }

        /// <summary>
        /// Wraps AttachOptionValue in its own node. It fails unless the returned choice holds one
        /// of its two alternatives, and that failure is what lets AlterTableAttachPartition treat
        /// the option as absent.
        /// </summary>
        protected virtual Miberia.DB2.Sql.Ast.Db2AttachOption AttachOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var Context = 0;
            Zenletia.Common.AST.Choice<Miberia.DB2.Sql.Ast.Db2BuildMissingIndexes, Miberia.DB2.Sql.Ast.Db2RequireMatchingIndexes> t1 = default;
            bool matched = false;
            if (s.MλAlloc(ref c))
            {
                Context = c.c.RootIndex;
                c.c.Save();
                {
                    var fragment = c.c.CreateFragment();
                    var t0 = AttachOptionValue(in fragment);
                    if (MatcherOps.MλIsFail(t0))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        t1 = t0;
                        // Besides passing MλIsFail, the choice must carry one of its two values
                        // before the match counts.
                        if (t1.HasValue1 || t1.HasValue2)
                        {
                            matched = true;
                        }
                    }
                }
            }

            if (!matched)
            {
                c.c.Reset(Context);
                return default;
            }

            c.c.SyncParent();
            return CreateAttachOption(t1);
        }

        /// <summary>
        /// An ordered choice between BuildMissingIndexes and RequireMatchingIndexes. The first
        /// alternative that parses wins and is returned wrapped in the Choice type; the second is
        /// tried only when the first fails.
        /// </summary>
        protected virtual Zenletia.Common.AST.Choice<Miberia.DB2.Sql.Ast.Db2BuildMissingIndexes, Miberia.DB2.Sql.Ast.Db2RequireMatchingIndexes> AttachOptionValue(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var Context = 0;
            Fragment<Token> fragment;
            if (s.MλAlloc(ref c))
            {
                Context = c.c.RootIndex;
                c.c.Save();
                {
                    fragment = c.c.CreateFragment();
                    var t0 = BuildMissingIndexes(in fragment);
                    if (MatcherOps.MλIsFail(t0))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        var t1 = t0;
                        // The first alternative returns right after SyncParent, so
                        // RequireMatchingIndexes is never tried once BuildMissingIndexes matches.
                        c.c.SyncParent();
                        return (Zenletia.Common.AST.Choice<Miberia.DB2.Sql.Ast.Db2BuildMissingIndexes, Miberia.DB2.Sql.Ast.Db2RequireMatchingIndexes>)t1;
                    }
                }
            }

            // Resetting to Context and allocating the cursor again makes the second alternative
            // start from the same token as the first, not from where the failed attempt stopped.
            c.c.Reset(Context);
            if (s.MλAlloc(ref c))
            {
                Context = c.c.RootIndex;
                c.c.Save();
                {
                    fragment = c.c.CreateFragment();
                    var t2 = RequireMatchingIndexes(in fragment);
                    if (MatcherOps.MλIsFail(t2))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        var t3 = t2;
                        c.c.SyncParent();
                        return (Zenletia.Common.AST.Choice<Miberia.DB2.Sql.Ast.Db2BuildMissingIndexes, Miberia.DB2.Sql.Ast.Db2RequireMatchingIndexes>)t3;
                    }
                }
            }

            // When neither alternative matches, a default Choice is returned, and AttachOption
            // rejects it through its fail and HasValue checks.
            c.c.Reset(Context);
            return default;
        }

        /// <summary>
        /// Matches DETACH PARTITION, a partition name, INTO and a target table name, all of them
        /// required. Unlike the attach rule, there is no retry path: if Name fails right after
        /// PARTITION, the whole rule fails.
        /// </summary>
        protected virtual Miberia.DB2.Sql.Ast.Db2AlterTableDetachPartition AlterTableDetachPartition(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var Context = 0;
            Token t0 = null;
            Token t1 = null;
            // t3 holds the partition name and t6 the target name. They are passed with the three
            // keyword tokens, in source order, to CreateAlterTableDetachPartition.
            Miberia.AnsiSql.AST.SqlName t3 = null;
            Token t4 = null;
            Miberia.AnsiSql.AST.SqlName t6 = null;
            bool matched = false;
            if (s.MλAlloc(ref c))
            {
                Context = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DETACH, this, default(RObjectType)) == true)
                    {
                        this.MλMatched(c.c.Value);
                        t0 = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._PARTITION, this, default(RObjectType)) == true)
                            {
                                this.MλMatched(c.c.Value);
                                t1 = c.c.Value;

                                c.c.Save();
                                {
                                    var fragment = c.c.CreateFragment();
                                    var t2 = Name(ref fragment);
                                    if (MatcherOps.MλIsFail(t2))
                                    {
                                        c.c.Rollback();
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        t3 = t2;
                                        // INTO must be the very next token after the partition
                                        // name, so anything between them fails the rule.
                                        if (c.c.MoveNext())
                                        {
                                            if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._INTO, this, default(RObjectType)) == true)
                                            {
                                                this.MλMatched(c.c.Value);
                                                t4 = c.c.Value;

                                                c.c.Save();
                                                {
                                                    fragment = c.c.CreateFragment();
                                                    var t5 = Name(ref fragment);
                                                    if (MatcherOps.MλIsFail(t5))
                                                    {
                                                        c.c.Rollback();
                                                    }
                                                    else
                                                    {
                                                        c.c.Sync();
                                                        c.c.Commit();
                                                        t6 = t5;
                                                        // matched is set only after the second name parses.
                                                        // A failure there rolls back that Name attempt, and
                                                        // then the whole rule resets to Context.
                                                        matched = true;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                this.MλFailed(c.c.Value);
                                            }
                                        }
                                    }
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

            if (!matched)
            {
                c.c.Reset(Context);
                return default;
            }

            c.c.SyncParent();
            return CreateAlterTableDetachPartition(t0, t1, t3, t4, t6);
        }

        /// <summary>
        /// Matches ADD followed by the SecurityPolicy sub-rule, keeping only the ADD token and the
        /// policy node. A failed attempt resets to Context and gives ADD back, which matters
        /// because AlterTableAddVersioning also begins with ADD.
        /// </summary>
        protected virtual Miberia.DB2.Sql.Ast.Db2AlterTableAddSecurityPolicy AlterTableAddSecurityPolicy(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var Context = 0;
            Token t0 = null;
            Miberia.DB2.Sql.Ast.Db2SecurityPolicy t2 = null;
            bool matched = false;
            if (s.MλAlloc(ref c))
            {
                Context = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ADD, this, default(RObjectType)) == true)
                    {
                        this.MλMatched(c.c.Value);
                        t0 = c.c.Value;

                        c.c.Save();
                        {
                            var fragment = c.c.CreateFragment();
                            // The policy clause after ADD is parsed entirely by SecurityPolicy;
                            // this rule adds no checks of its own on it.
                            var t1 = SecurityPolicy(in fragment);
                            if (MatcherOps.MλIsFail(t1))
                            {
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                t2 = t1;
                                matched = true;
                            }
                        }
                    }
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }

            if (!matched)
            {
                c.c.Reset(Context);
                return default;
            }

            c.c.SyncParent();
            return CreateAlterTableAddSecurityPolicy(t0, t2);
        }

        /// <summary>
        /// Matches the fixed keyword run ADD VERSIONING USE HISTORY TABLE followed by the history
        /// table's name, for example ADD VERSIONING USE HISTORY TABLE hist. The five keyword tokens
        /// and the name are passed in order to CreateAlterTableAddVersioning.
        /// </summary>
        protected virtual Miberia.DB2.Sql.Ast.Db2AlterTableAddVersioning AlterTableAddVersioning(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            var Context = 0;
            Token t0 = null;
            Token t1 = null;
            Token t2 = null;
            Token t3 = null;
            Token t4 = null;
            Miberia.AnsiSql.AST.SqlName t6 = null;
            bool matched = false;
            if (s.MλAlloc(ref c))
            {
                Context = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ADD, this, default(RObjectType)) == true)
                    {
                        this.MλMatched(c.c.Value);
                        t0 = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._VERSIONING, this, default(RObjectType)) == true)
                            {
                                this.MλMatched(c.c.Value);
                                t1 = c.c.Value;
                                if (c.c.MoveNext())
                                {
                                    if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._USE, this, default(RObjectType)) == true)
                                    {
                                        this.MλMatched(c.c.Value);
                                        t2 = c.c.Value;
                                        if (c.c.MoveNext())
                                        {
                                            // HISTORY is read through the unqualified Tokens
                                            // class, unlike the other four keywords of this rule.
                                            if (c.c.Value?.MλMatch<RObjectType>(Tokens._HISTORY, this, default(RObjectType)) == true)
                                            {
                                                this.MλMatched(c.c.Value);
                                                t3 = c.c.Value;
                                                if (c.c.MoveNext())
                                                {
                                                    if (c.c.Value?.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType)) == true)
                                                    {
                                                        this.MλMatched(c.c.Value);
                                                        t4 = c.c.Value;

                                                        c.c.Save();
                                                        {
                                                            var fragment = c.c.CreateFragment();
                                                            // Name takes the fragment by ref, while the other
                                                            // sub-rules in this file take it as an in parameter.
                                                            var t5 = Name(ref fragment);
                                                            if (MatcherOps.MλIsFail(t5))
                                                            {
                                                                c.c.Rollback();
                                                            }
                                                            else
                                                            {
                                                                c.c.Sync();
                                                                c.c.Commit();
                                                                t6 = t5;
                                                                matched = true;
                                                            }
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
                    else
                    {
                        this.MλFailed(c.c.Value);
                    }
                }
            }

            // A miss at any of the six positions rewinds to Context. This includes a name that
            // fails after all five keywords have matched.
            if (!matched)
            {
                c.c.Reset(Context);
                return default;
            }

            c.c.SyncParent();
            return CreateAlterTableAddVersioning(t0, t1, t2, t3, t4, t6);
        }
    }
}
