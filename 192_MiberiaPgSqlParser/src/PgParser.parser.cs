/*
 * Parses PostgreSQL-specific ALTER statement forms and clauses from fragments of Coco tokens, and
 * extends the ANSI SQL parser by overriding its AlterStatement rule. Each rule opens a cursor over
 * its fragment and matches keyword tokens in order. It runs sub-rules such as Name on a fragment
 * created at the cursor, with a Save before each call and either Rollback or Sync and Commit after
 * it. An optional part counts as absent when it does not match, or in some rules when what follows
 * it fails; the rule then restores an earlier checkpoint, and bits in a local flag word record
 * which alternatives have been used. A rule that matches calls SyncParent and hands its captured
 * tokens and nodes to a Create factory, while a node-building rule that fails resets to its root
 * index and returns null, which callers test with MλIsFail.
 */
#pragma warning disable 660
#pragma warning disable 661
namespace Miberia.Pg.Sql.Parser
{
    using System.Collections.Generic;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Matchine.Runtime.FailTest;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    
    public partial class PgParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Matches SET SCHEMA followed by a name. All three parts are required, so the nested ifs
        /// fall through to the reset at the first missing token or failed Name. The SET and SCHEMA
        /// tokens themselves go to CreateSetSchema together with the name.
        /// </summary>
        protected virtual Miberia.Pg.Sql.Ast.PgSetSchema SetSchema(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var f = 0;
            Zenletia.Parsers.Coco.Token l = default(Zenletia.Parsers.Coco.Token);
            Zenletia.Parsers.Coco.Token p = default(Zenletia.Parsers.Coco.Token);
            Miberia.AnsiSql.AST.SqlName r = default(Miberia.AnsiSql.AST.SqlName);
            Miberia.AnsiSql.AST.SqlName t = default(Miberia.AnsiSql.AST.SqlName);
            if (s.MλAlloc(ref c))
            {
                // Records where the cursor starts so that a failed match can rewind it with Reset.
                f = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    // A null value counts as a mismatch, and each keyword test reports its outcome
                    // through MλFailed or MλMatched whichever way it goes.
                    if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SET, this, default(RObjectType)))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        l = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SCHEMA, this, default(RObjectType)))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                p = c.c.Value;
                                // Every sub-rule call made through CreateFragment in this file has
                                // the same bracket: Save before it, then Rollback if the result is
                                // a fail, otherwise Sync then Commit.
                                c.c.Save();
                                r = Name(c.c.CreateFragment());
                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(r))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    t = r;
                                    goto MatchLabel0;
                                }
                            }
                        }
                    }
                }
            }
            // Reached on any failure above; rewinding to f undoes what was consumed before null is
            // returned.
            c.c.Reset(f);
            goto NMatchLabel0;
    MatchLabel0:;
            // SyncParent runs only on the success path, just before the node is built.
            c.c.SyncParent();
            return CreateSetSchema(l, p, t);
    NMatchLabel0:;
            return null;
        }
        protected virtual Miberia.Pg.Sql.Ast.PgAlterTableSetTablespace AlterTableSetTablespace(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Flag value 1 marks that the alternative without NoWait has been taken.
            var f = 0U;
            var l = 0;
            Zenletia.Parsers.Coco.Token p = default(Zenletia.Parsers.Coco.Token);
            Zenletia.Parsers.Coco.Token r = default(Zenletia.Parsers.Coco.Token);
            Miberia.AnsiSql.AST.SqlName t = default(Miberia.AnsiSql.AST.SqlName);
            Miberia.AnsiSql.AST.SqlName u = default(Miberia.AnsiSql.AST.SqlName);
            Miberia.Pg.Sql.Ast.PgNoWait w = default(Miberia.Pg.Sql.Ast.PgNoWait);
            Miberia.Pg.Sql.Ast.PgNoWait @as = default(Miberia.Pg.Sql.Ast.PgNoWait);
            // by keeps the default NoWait value, to be put back when the clause is treated as
            // absent.
            Miberia.Pg.Sql.Ast.PgNoWait by = @as;
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                if (!c.c.MoveNext())
                {
                    goto NMatchLabel0;
                }
                if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._SET, this, default(RObjectType)))
                {
                    MλFailed(c.c.Value);
                    goto NMatchLabel0;
                }
                else
                {
                    MλMatched(c.c.Value);
                }
                p = c.c.Value;
                if (!c.c.MoveNext())
                {
                    goto NMatchLabel0;
                }
                if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TABLESPACE, this, default(RObjectType)))
                {
                    MλFailed(c.c.Value);
                    goto NMatchLabel0;
                }
                else
                {
                    MλMatched(c.c.Value);
                }
                r = c.c.Value;
                c.c.Save();
                t = Name(c.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(t))
                {
                    c.c.Rollback();
                    goto NMatchLabel0;
                }
                c.c.Sync();
                c.c.Commit();
                u = t;
                // Outer checkpoint before the optional clause; Restore returns here if NoWait does
                // not match.
                c.c.Save();
                // 4294967294U is ~1U, so this clears flag value 1 and leaves the absent branch
                // open.
                f &= 4294967294U;
                by = @as;
                c.c.Save();
                // NoWait gets its own fragment starting at the cursor, so it sees only the tokens
                // after the tablespace name.
                w = NoWait(c.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Pg.Sql.Ast.PgNoWait>(w))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    @as = w;
                    goto MatchLabel0;
                }
            }
            // NoWait failed, so the empty alternative is taken once: restore the checkpoint after
            // the name and keep @as at its default, and the statement still matches.
            if ((f & 1U) == 0U)
            {
                f |= 1U;
                c.c.Restore();
                @as = by;
                goto MatchLabel0;
            }
            c.c.Rollback();
    NMatchLabel0:;
            c.c.Reset(l);
            goto NMatchLabel1;
    MatchLabel0:;
            c.c.SyncParent();
            // u is the tablespace name and @as is the NoWait node or its default.
            return CreateAlterTableSetTablespace(p, r, u, @as);
    NMatchLabel1:;
            return null;
        }
        /// <summary>
        /// Receives the ALTER token that the caller has already consumed and tries the Pg forms in
        /// a fixed order: TABLE ALL IN TABLESPACE, then the schema statement, then VIEW. The
        /// inherited ANSI rule runs only when all three fail. Each attempt gets the same fragment
        /// s, not one from the cursor, so every alternative starts at the token after ALTER and the
        /// first non-fail result wins; putting a broader alternative earlier would hide the ones
        /// after it.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlAlterStatement AlterStatement(Zenletia.Parsers.Coco.Token alter, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var f = 0;
            Miberia.AnsiSql.AST.SqlAlterStatement l = default(Miberia.AnsiSql.AST.SqlAlterStatement);
            Miberia.AnsiSql.AST.SqlAlterStatement p = default(Miberia.AnsiSql.AST.SqlAlterStatement);
            if (s.MλAlloc(ref c))
            {
                f = c.c.RootIndex;
                // The cursor is allocated only to record the root index for Reset; the alternative
                // itself parses s.
                l = AlterTableTablespaceStatement(alter, s);
                if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlAlterStatement>(l))
                {
                    p = l;
                    goto MatchLabel0;
                }
            }
            // Rewinds before the next alternative, so a partial match leaves no consumed tokens
            // behind.
            c.c.Reset(f);
            goto NMatchLabel0;
    MatchLabel0:;
            c.c.SyncParent();
            return p;
    NMatchLabel0:;
            Miberia.Pg.Sql.Ast.PgAlterSchemaStatement r = default(Miberia.Pg.Sql.Ast.PgAlterSchemaStatement);
            Miberia.Pg.Sql.Ast.PgAlterSchemaStatement t = default(Miberia.Pg.Sql.Ast.PgAlterSchemaStatement);
            // c is reused: each alternative allocates again from s and records a fresh root index
            // in f.
            if (s.MλAlloc(ref c))
            {
                f = c.c.RootIndex;
                r = AlterSchemaStatement(alter, s);
                if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Pg.Sql.Ast.PgAlterSchemaStatement>(r))
                {
                    t = r;
                    goto MatchLabel1;
                }
            }
            c.c.Reset(f);
            goto NMatchLabel1;
    MatchLabel1:;
            c.c.SyncParent();
            return t;
    NMatchLabel1:;
            Miberia.AnsiSql.AST.SqlAlterViewStatement u = default(Miberia.AnsiSql.AST.SqlAlterViewStatement);
            Miberia.AnsiSql.AST.SqlAlterViewStatement w = default(Miberia.AnsiSql.AST.SqlAlterViewStatement);
            if (s.MλAlloc(ref c))
            {
                f = c.c.RootIndex;
                u = AlterView(alter, s);
                if (!Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlAlterViewStatement>(u))
                {
                    w = u;
                    goto MatchLabel2;
                }
            }
            c.c.Reset(f);
            goto NMatchLabel2;
    MatchLabel2:;
            c.c.SyncParent();
            return w;
    NMatchLabel2:;
            // Fallback when no Pg-specific form matched; its result is returned as it is.
            return base.AlterStatement(alter, s);
        }
        /// <summary>
        /// Matches ATTACH PARTITION name followed by a ForValuesOrDefault clause. Both sub-rules
        /// are required, and a failure at any step resets to the root index and returns null, even
        /// after the name has matched.
        /// </summary>
        protected virtual Miberia.Pg.Sql.Ast.PgAlterTableAttachPartition AlterTableAttachPartition(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            var f = 0;
            Zenletia.Parsers.Coco.Token l = default(Zenletia.Parsers.Coco.Token);
            Zenletia.Parsers.Coco.Token p = default(Zenletia.Parsers.Coco.Token);
            Miberia.AnsiSql.AST.SqlName r = default(Miberia.AnsiSql.AST.SqlName);
            Miberia.AnsiSql.AST.SqlName t = default(Miberia.AnsiSql.AST.SqlName);
            Miberia.Pg.Sql.Ast.PgForValuesOrDefault u = default(Miberia.Pg.Sql.Ast.PgForValuesOrDefault);
            Miberia.Pg.Sql.Ast.PgForValuesOrDefault w = default(Miberia.Pg.Sql.Ast.PgForValuesOrDefault);
            if (s.MλAlloc(ref c))
            {
                f = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ATTACH, this, default(RObjectType)))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        l = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PARTITION, this, default(RObjectType)))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                p = c.c.Value;
                                c.c.Save();
                                r = Name(c.c.CreateFragment());
                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(r))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    t = r;
                                    // The bound clause is parsed only after Name has committed,
                                    // from a fragment that begins at the token after the partition
                                    // name.
                                    c.c.Save();
                                    u = ForValuesOrDefault(c.c.CreateFragment());
                                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Pg.Sql.Ast.PgForValuesOrDefault>(u))
                                    {
                                        c.c.Rollback();
                                    }
                                    else
                                    {
                                        c.c.Sync();
                                        c.c.Commit();
                                        w = u;
                                        goto MatchLabel0;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(f);
            goto NMatchLabel0;
    MatchLabel0:;
            c.c.SyncParent();
            return CreateAlterTableAttachPartition(l, p, t, w);
    NMatchLabel0:;
            return null;
        }
        /// <summary>
        /// Matches DETACH PARTITION name with an optional trailing CONCURRENTLY or FINALIZE
        /// keyword, which ends up in w. When neither keyword follows, w stays at its default and
        /// the token after the name is left unconsumed.
        /// </summary>
        protected virtual Miberia.Pg.Sql.Ast.PgAlterTableDetachPartition AlterTableDetachPartition(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Flag value 1 marks that FINALIZE has been tried, and flag value 2 marks that the
            // no-keyword alternative has been taken.
            var f = 0U;
            var l = 0;
            Zenletia.Parsers.Coco.Token p = default(Zenletia.Parsers.Coco.Token);
            Zenletia.Parsers.Coco.Token r = default(Zenletia.Parsers.Coco.Token);
            Miberia.AnsiSql.AST.SqlName t = default(Miberia.AnsiSql.AST.SqlName);
            Miberia.AnsiSql.AST.SqlName u = default(Miberia.AnsiSql.AST.SqlName);
            Zenletia.Parsers.Coco.Token w = default(Zenletia.Parsers.Coco.Token);
            // @as holds the default keyword token, used when the keyword is omitted.
            Zenletia.Parsers.Coco.Token @as = w;
            if (!s.MλAlloc(ref c))
            {
                goto _brk;
            }
            l = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                goto NMatchLabel0;
            }
            if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._DETACH, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
                goto NMatchLabel0;
            }
            else
            {
                MλMatched(c.c.Value);
            }
            p = c.c.Value;
            if (!c.c.MoveNext())
            {
                goto NMatchLabel0;
            }
            if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._PARTITION, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
                goto NMatchLabel0;
            }
            else
            {
                MλMatched(c.c.Value);
            }
            r = c.c.Value;
            c.c.Save();
            t = Name(c.c.CreateFragment());
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(t))
            {
                c.c.Rollback();
                goto NMatchLabel0;
            }
            c.c.Sync();
            c.c.Commit();
            u = t;
            // Checkpoint after the name; every no-keyword outcome restores to it.
            c.c.Save();
            // No token follows the name, so the keyword is absent: restore and succeed with w at
            // its default.
            if (!c.c.MoveNext())
            {
                c.c.Restore();
                f |= 2U;
                goto MatchLabel0;
            }
            // 4294967293U is ~2U and 4294967294U is ~1U; clearing both flags lets each alternative
            // below be tried once.
            f &= 4294967293U;
            @as = w;
            f &= 4294967294U;
            // CONCURRENTLY is checked first. The same current token is then checked against
            // FINALIZE without advancing, so the two keywords are alternatives at one position.
            if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._CONCURRENTLY, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
                goto NMatchLabel1;
            }
            else
            {
                MλMatched(c.c.Value);
            }
    // Shared success target for both keywords: the matched token becomes w.
    NMatchLabel2:;
            w = c.c.Value;
            goto MatchLabel0;
    NMatchLabel1:;
            if ((f & 1U) == 0U)
            {
                f |= 1U;
                if (c.c.Value == null || !c.c.Value.MλMatch(Tokens._FINALIZE, this, default(RObjectType)))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    goto NMatchLabel2;
                }
            }
            // Neither keyword matched, so the rule falls back to the empty alternative and
            // restores the checkpoint, which leaves the unmatched token in the fragment. Example:
            // DETACH PARTITION p x gives w at its default and leaves x unread.
            if ((f & 2U) == 0U)
            {
                f |= 2U;
                c.c.Restore();
                w = @as;
                goto MatchLabel0;
            }
            c.c.Rollback();
    NMatchLabel0:;
            c.c.Reset(l);
            goto NMatchLabel3;
    _brk:;
            if ((f & 2U) == 0U)
            {
                c.c.Restore();
                goto NMatchLabel1;
            }
            c.c.Rollback();
            goto NMatchLabel0;
    MatchLabel0:;
            c.c.SyncParent();
            // p and r are the DETACH and PARTITION tokens, u is the name and w is the optional
            // keyword token.
            return CreateAlterTableDetachPartition(p, r, u, w);
    NMatchLabel3:;
            return null;
        }
        /// <summary>
        /// Matches TABLE ALL IN TABLESPACE name, then an optional OwnedByName clause, then one or
        /// more AlterTableAction items collected into cl. If OwnedByName matched but no action
        /// follows it, the rule backtracks to before that clause. It then retries the action loop
        /// with cc at its default, so those tokens can be read as actions.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlAlterStatement AlterTableTablespaceStatement(Zenletia.Parsers.Coco.Token alter, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Flag value 1 is set once any action has been added, and flag value 2 marks that the
            // retry without OwnedByName has been used.
            var f = 0U;
            var l = 0;
            Zenletia.Parsers.Coco.Token p = default(Zenletia.Parsers.Coco.Token);
            Zenletia.Parsers.Coco.Token r = default(Zenletia.Parsers.Coco.Token);
            Zenletia.Parsers.Coco.Token t = default(Zenletia.Parsers.Coco.Token);
            Zenletia.Parsers.Coco.Token u = default(Zenletia.Parsers.Coco.Token);
            Miberia.AnsiSql.AST.SqlName w = default(Miberia.AnsiSql.AST.SqlName);
            Miberia.AnsiSql.AST.SqlName @as = default(Miberia.AnsiSql.AST.SqlName);
            Miberia.Pg.Sql.Ast.PgOwnedByName by = default(Miberia.Pg.Sql.Ast.PgOwnedByName);
            Miberia.Pg.Sql.Ast.PgOwnedByName cc = default(Miberia.Pg.Sql.Ast.PgOwnedByName);
            Miberia.AnsiSql.AST.SqlAlterTableAction ch = default(Miberia.AnsiSql.AST.SqlAlterTableAction);
            IList<Miberia.AnsiSql.AST.SqlAlterTableAction> cl = default(IList<Miberia.AnsiSql.AST.SqlAlterTableAction>);
            int ct = 0;
            // db keeps the default OwnedByName value for the retry path.
            Miberia.Pg.Sql.Ast.PgOwnedByName db = cc;
            if (!s.MλAlloc(ref c))
            {
                goto _brk;
            }
            l = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                goto NMatchLabel0;
            }
            if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TABLE, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
                goto NMatchLabel0;
            }
            else
            {
                MλMatched(c.c.Value);
            }
            p = c.c.Value;
            if (!c.c.MoveNext())
            {
                goto NMatchLabel0;
            }
            if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALL, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
                goto NMatchLabel0;
            }
            else
            {
                MλMatched(c.c.Value);
            }
            r = c.c.Value;
            if (!c.c.MoveNext())
            {
                goto NMatchLabel0;
            }
            if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IN, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
                goto NMatchLabel0;
            }
            else
            {
                MλMatched(c.c.Value);
            }
            t = c.c.Value;
            if (!c.c.MoveNext())
            {
                goto NMatchLabel0;
            }
            if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._TABLESPACE, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
                goto NMatchLabel0;
            }
            else
            {
                MλMatched(c.c.Value);
            }
            u = c.c.Value;
            c.c.Save();
            w = Name(c.c.CreateFragment());
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(w))
            {
                c.c.Rollback();
                goto NMatchLabel0;
            }
            c.c.Sync();
            c.c.Commit();
            @as = w;
            // Outer checkpoint before the optional owner clause; the retry restores to it.
            c.c.Save();
            f &= 4294967293U;
            db = cc;
            c.c.Save();
            by = OwnedByName(c.c.CreateFragment());
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.Pg.Sql.Ast.PgOwnedByName>(by))
            {
                c.c.Rollback();
                // OwnedByName is absent, so jump to the retry branch, which takes the no-owner
                // path at once.
                goto _brk;
            }
            c.c.Sync();
            c.c.Commit();
            cc = by;
    NMatchLabel1:;
            // Clears the any-action flag at the start of each loop pass; ct starts at the current
            // list size, which is zero while cl is null.
            f &= 4294967294U;
            ct = cl == null ? 0 : cl.Count;
            // Reads actions greedily until one fails; the failing attempt is rolled back, so its
            // tokens stay unread.
            while (true)
            {
                c.c.Save();
                ch = AlterTableAction(c.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlAlterTableAction>(ch))
                {
                    c.c.Rollback();
                    break;
                }
                c.c.Sync();
                c.c.Commit();
                // AddBinding takes cl by reference so it can add ch to the list; ct then holds the
                // count after this action.
                Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.AnsiSql.AST.SqlAlterTableAction, Miberia.AnsiSql.AST.SqlAlterTableAction>(ref cl, ch);
                f |= 1U;
                ct = cl == null ? 0 : cl.Count;
            }
            // At least one action is required; with one or more, SetLength is applied with ct and
            // the rule succeeds.
            if ((f & 1U) != 0U)
            {
                Zenletia.Matchine.Runtime.MatcherOps.SetLength<Miberia.AnsiSql.AST.SqlAlterTableAction>(cl, ct);
                goto MatchLabel0;
            }
    _brk:;
            // No action matched. If the no-owner alternative is still unused, set its flag,
            // restore to before OwnedByName, reset cc to its default and run the loop again.
            // Example: when the owner clause used up tokens an action needed, the second pass
            // reads them as actions. A second failure rolls back, resets and returns null.
            if ((f & 2U) == 0U)
            {
                f |= 2U;
                c.c.Restore();
                cc = db;
                goto NMatchLabel1;
            }
            c.c.Rollback();
    NMatchLabel0:;
            c.c.Reset(l);
            goto NMatchLabel2;
    MatchLabel0:;
            c.c.SyncParent();
            // alter is the token passed in by AlterStatement, and p, r, t and u are the TABLE,
            // ALL, IN and TABLESPACE tokens.
            return CreateAlterTableTablespaceStatement(alter, p, r, t, u, @as, cc, cl);
    NMatchLabel2:;
            return null;
        }
        /// <summary>
        /// Matches VIEW, an optional IfNotExists clause, a name and AlterViewOptions. IfNotExists
        /// is tried first. If it fails, or if it matched but the name or options then fail, the
        /// rule restores to just after VIEW and tries once more with t at its default, so Name can
        /// reread any tokens the clause consumed.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlAlterViewStatement AlterView(Zenletia.Parsers.Coco.Token alter, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            var c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Flag value 1 marks that the retry without IfNotExists has been taken.
            var f = 0U;
            var l = 0;
            Zenletia.Parsers.Coco.Token p = default(Zenletia.Parsers.Coco.Token);
            Miberia.AnsiSql.AST.SqlIfNotExists r = default(Miberia.AnsiSql.AST.SqlIfNotExists);
            Miberia.AnsiSql.AST.SqlIfNotExists t = default(Miberia.AnsiSql.AST.SqlIfNotExists);
            Miberia.AnsiSql.AST.SqlName u = default(Miberia.AnsiSql.AST.SqlName);
            Miberia.AnsiSql.AST.SqlName w = default(Miberia.AnsiSql.AST.SqlName);
            Miberia.AnsiSql.AST.ISqlAlterViewOption @as = default(Miberia.AnsiSql.AST.ISqlAlterViewOption);
            Miberia.AnsiSql.AST.ISqlAlterViewOption by = default(Miberia.AnsiSql.AST.ISqlAlterViewOption);
            // cc keeps the default IfNotExists value for the retry path.
            Miberia.AnsiSql.AST.SqlIfNotExists cc = t;
            if (!s.MλAlloc(ref c))
            {
                goto NMatchLabel0;
            }
            l = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                goto NMatchLabel1;
            }
            if (c.c.Value == null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._VIEW, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
                goto NMatchLabel1;
            }
            else
            {
                MλMatched(c.c.Value);
            }
            p = c.c.Value;
            // Checkpoint right after VIEW; the retry restores to it.
            c.c.Save();
            f &= 4294967294U;
            cc = t;
            c.c.Save();
            r = IfNotExists(c.c.CreateFragment());
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlIfNotExists>(r))
            {
                c.c.Rollback();
                goto NMatchLabel0;
            }
            c.c.Sync();
            c.c.Commit();
            t = r;
    // Both passes enter here: the first with t from IfNotExists, the retry with t at its default.
    NMatchLabel2:;
            c.c.Save();
            u = Name(c.c.CreateFragment());
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(u))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                w = u;
                c.c.Save();
                // A single option node is parsed, not a list, and it must follow the name for the
                // rule to match.
                @as = AlterViewOptions(c.c.CreateFragment());
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.ISqlAlterViewOption>(@as))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    by = @as;
                    goto MatchLabel0;
                }
            }
    NMatchLabel0:;
            // IfNotExists was absent, or the name or options failed: retry once without the
            // clause. A second failure rolls back, resets to l and returns null.
            if ((f & 1U) == 0U)
            {
                f |= 1U;
                c.c.Restore();
                t = cc;
                goto NMatchLabel2;
            }
            c.c.Rollback();
    NMatchLabel1:;
            c.c.Reset(l);
            goto NMatchLabel3;
    MatchLabel0:;
            c.c.SyncParent();
            // t is the IfNotExists node or its default, w is the view name and by is the option.
            return CreateAlterView(alter, p, t, w, by);
    NMatchLabel3:;
            return null;
        }
    }
}
#pragma warning restore 660
#pragma warning restore 661
