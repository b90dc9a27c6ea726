/*
 * Recognizes the DB2 parts of an ALTER TABLE statement that name what to drop, add, capture or
 * activate, each from one token fragment. Every method allocates a cursor over its fragment and
 * remembers the root index. It then steps through the tokens, matching keywords in order and
 * calling sub-rules such as Name on a fragment created at the cursor. On success it calls
 * SyncParent and passes the matched tokens and sub-nodes to a Create factory. A failure after
 * allocation resets to the root index and returns null. Alternatives and optional parts use bit 1
 * of a local flag, so their fallback path runs at most once.
 */
#pragma warning disable

namespace Miberia.DB2.Sql.Parser
{
    using Zenletia.Matchine.Runtime.Collections;

    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;


    using Zenletia.Common.Tools.Parser;

    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Miberia.DB2.Sql.Ast;

    using Zenletia.Parsers.Coco;
    /// <inheritdoc />
    public partial class Db2Parser : SqlParser
    {

        /// <summary>
        ///  AlterTableDropConstraintName(in Fragment s) <br />
        /// -----------------------------------------------------<br />
        /// AlterTableDropConstraintName := ( <kw>UNIQUE</kw> | <kw>CHECK</kw> ) 'Name';
        /// 
        /// </summary>
        /// <return>(SqlDropTableElement)</return>
        protected virtual SqlDropTableElement AlterTableDropConstraintName(in Fragment<Token> s)
        {
            // Filled by MλAlloc from the fragment s; c.c is the working cursor that every step
            // below moves, saves and resets.
            CursorForFragment<Token> c = default;
            // Bit 1 records that the CHECK alternative has been tried, so alt3 runs it at most
            // once and a second failure falls through to the rollback.
            uint f = 0u;
            // k receives whichever keyword matched, UNIQUE or CHECK, so the factory can tell the
            // two forms apart; n receives the parsed name.
            Token k = null;
            SqlName n = null;
            // If no cursor can be allocated, nothing has moved, so the method returns null without
            // a Reset.
            if(! s.MλAlloc(ref c)) goto fail0;
            // Root index kept so that every failure after allocation can Reset the cursor to where
            // the fragment began.
            var p = c.c.RootIndex;
            // s
            if(! c.c.MoveNext()) goto fail2;
            // Marks the position before the alternatives; the failure path ends it with Rollback
            // at fail2's preceding line.
            c.c.Save();
            f&=~(uint)1;
            // <UNIQUE>
            if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._UNIQUE, this, default)))
            { MλFailed(c.c.Value); goto alt3; }
            // Each keyword test reports its token through MλMatched or MλFailed before control
            // branches.
            MλMatched(c.c.Value);
            // Both alternatives share this label: after CHECK matches, control jumps back here, so
            // the keyword capture and the Name parse are written once.
            matched4:
            k = c.c.Value;
            c.c.Save();
            // 'Name'
            {
                // Name parses from a fragment created at the cursor; its result is tested with
                // MλIsFail, not compared against null.
                var w = this.Name(c.c.CreateFragment());
                if(w.MλIsFail())
                {
                    // A failed Name undoes its own Save, then control falls to Restore and on to
                    // the CHECK alternative.
                    c.c.Rollback();
                }
                else
                {
                    // On success Sync and Commit keep the cursor where Name stopped, and control
                    // skips all failure labels.
                    c.c.Sync();
                    c.c.Commit();
                    n = w;
                    goto done8;
                }
            }
            c.c.Restore();
            // Example: UNIQUE followed by a token Name rejects reaches here with the bit clear, so
            // CHECK is tested against the cursor's current token; if that fails too, the method
            // rolls back and returns null.
            alt3:
            if((f&1) == 0)
            {
                // Setting the bit before testing CHECK means that if Name later fails after CHECK,
                // this block is skipped and the method ends in Rollback and Reset.
                f|=1;
                // <CHECK>
                if(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CHECK, this, default))
                {
                    MλMatched(c.c.Value);
                    goto matched4;
                }
                MλFailed(c.c.Value);
            }
            c.c.Rollback();
            // Also the target when the fragment has no first token, so an empty fragment returns
            // null.
            fail2:
            c.c.Reset(p);
            fail0:
            return null;
            done8:
            c.c.SyncParent();
            return CreateAlterTableDropConstraintName(k,n);
        }
        /// <summary>
        ///  AlterTableDropForeignKey(in Fragment s) <br />
        /// -----------------------------------------------------<br />
        /// AlterTableDropForeignKey := <kw>FOREIGN</kw> KEY 'Name';
        /// 
        /// </summary>
        /// <return>(SqlDropTableElement)</return>
        protected virtual SqlDropTableElement AlterTableDropForeignKey(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            SqlName n = null;
            // Same allocation guard as the other rules: failing to allocate returns null before
            // any Reset is needed.
            if(! s.MλAlloc(ref c)) goto fail0;
            var p = c.c.RootIndex;
            // s
            if(! c.c.MoveNext()) goto fail1;
            // <FOREIGN>
            if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FOREIGN, this, default)))
            { MλFailed(c.c.Value); goto fail1; }
            MλMatched(c.c.Value);
            // FOREIGN and KEY are both kept so the factory receives every keyword along with the
            // name.
            var f = c.c.Value;
            // <KEY>
            if(! c.c.MoveNext()) goto fail1;
            if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._KEY, this, default)))
            { MλFailed(c.c.Value); goto fail1; }
            MλMatched(c.c.Value);
            var i = c.c.Value;
            c.c.Save();
            // 'Name'
            {
                var t = this.Name(c.c.CreateFragment());
                if(t.MλIsFail())
                {
                    // With no alternative in this rule, a failed Name rolls back and falls
                    // straight into fail1, so FOREIGN KEY without a valid name returns null.
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    n = t;
                    goto done7;
                }
            }
            fail1:
            c.c.Reset(p);
            fail0:
            return null;
            done7:
            c.c.SyncParent();
            return CreateAlterTableDropForeignKey(f,i,n);
        }
        /// <summary>
        ///  AlterTableDropRestrict(in Fragment s) <br />
        /// -----------------------------------------------------<br />
        /// AlterTableDropRestrict := <kw>RESTRICT</kw> <kw>ON</kw> <kw>DROP</kw>;
        /// 
        /// </summary>
        /// <return>(SqlDropTableElement)</return>
        protected virtual SqlDropTableElement AlterTableDropRestrict(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            if(! s.MλAlloc(ref c)) goto fail0;
            var p = c.c.RootIndex;
            // s
            if(! c.c.MoveNext()) goto fail1;
            // <RESTRICT>
            if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RESTRICT, this, default)))
            { MλFailed(c.c.Value); goto fail1; }
            MλMatched(c.c.Value);
            // Each of the three keyword tokens is kept for the factory.
            var j = c.c.Value;
            // <ON>
            if(! c.c.MoveNext()) goto fail1;
            if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ON, this, default)))
            { MλFailed(c.c.Value); goto fail1; }
            MλMatched(c.c.Value);
            var l = c.c.Value;
            // <DROP>
            if(! c.c.MoveNext()) goto fail1;
            if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DROP, this, default)))
            { MλFailed(c.c.Value); goto fail1; }
            MλMatched(c.c.Value);
            var m = c.c.Value;
            // All three keywords must appear in order; for example, RESTRICT ON followed by any
            // token other than DROP fails the third test and returns null.
            goto done4;
            fail1:
            c.c.Reset(p);
            fail0:
            return null;
            done4:
            c.c.SyncParent();
            return CreateAlterTableDropRestrict(j, l, m);
        }
        /// <summary>
        ///  AlterTableDropDistribution(in Fragment s) <br />
        /// -----------------------------------------------------<br />
        /// AlterTableDropDistribution := <kw>DISTRIBUTION</kw>;
        /// 
        /// </summary>
        /// <return>(SqlDropTableElement)</return>
        protected virtual SqlDropTableElement AlterTableDropDistribution(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            if(! s.MλAlloc(ref c)) goto fail0;
            var p = c.c.RootIndex;
            // s
            if(! c.c.MoveNext()) goto fail1;
            // <DISTRIBUTION>
            if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._DISTRIBUTION, this, default)))
            { MλFailed(c.c.Value); goto fail1; }
            MλMatched(c.c.Value);
            var n = c.c.Value;
            // Single-keyword rule: one MoveNext and one match, and the factory receives only that
            // token.
            goto done2;
            fail1:
            c.c.Reset(p);
            fail0:
            return null;
            done2:
            c.c.SyncParent();
            return CreateAlterTableDropDistribution(n);
        }
        /// <summary>
        ///  AlterTableDropQuery(in Fragment s) <br />
        /// -----------------------------------------------------<br />
        /// AlterTableDropQuery := [ <kw>MATERIALIZED</kw> ] <kw>QUERY</kw>;
        /// 
        /// </summary>
        /// <return>(SqlDropTableElement)</return>
        protected virtual SqlDropTableElement AlterTableDropQuery(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            // Bit 1 marks that the form without MATERIALIZED is being tried; once it is set, the
            // next failure at fail1 gives up.
            uint f = 0;
            Token j = null;
            Token n = null;
            // k holds j's value from before the optional keyword (null), and it is copied back
            // into j when the optional branch is abandoned.
            var k = j;
            if(! s.MλAlloc(ref c)) goto fail0;
            var p = c.c.RootIndex;
            // s
            c.c.Save();
            // With no first token, the optional branch is skipped with the bit already set, so a
            // failed QUERY attempt at query2 ends in Rollback, Reset and null.
            if(! c.c.MoveNext()) {f|=1; goto query2; }
            f&=~(uint)1;
            k = j;
            // <MATERIALIZED>
            if(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._MATERIALIZED, this, default))
            {
                MλMatched(c.c.Value);
                j = c.c.Value;
            }
            else
            {
                MλFailed(c.c.Value);
                // A first token other than MATERIALIZED is not an error yet: fail1 restores and
                // retries QUERY without the optional keyword.
                goto fail1;
            }
            // For plain QUERY, the first token fails the MATERIALIZED test, fail1 restores and
            // jumps here with j null, and QUERY is matched after a fresh MoveNext.
            query2:
            // <QUERY>
            if(c.c.MoveNext())
            {
                if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._QUERY, this, default)))
                { MλFailed(c.c.Value); goto fail1; }
                MλMatched(c.c.Value);
                n = c.c.Value;
                goto done3;
            }
            fail1:
            if((f&1) == 0)
            { c.c.Restore();
                // If MATERIALIZED matched but QUERY did not, j is reset to null and QUERY is
                // retried once from the restored position; the bit set here makes a second failure
                // roll back and return null.
                f|=1;
                j = k;
                goto query2; }
            c.c.Rollback();
            c.c.Reset(p);
            fail0:
            return null;
            done3:
            c.c.SyncParent();
            // j is the MATERIALIZED token or null, and n is the QUERY token, so the factory can
            // tell whether the optional keyword was present.
            return CreateAlterTableDropQuery(j,n);
        }
        /// <summary>
        ///  AlterTableDropPeriod(in Fragment s) <br />
        /// -----------------------------------------------------<br />
        /// AlterTableDropPeriod := <kw>PERIOD</kw> 'Name';
        /// 
        /// </summary>
        /// <return>(SqlDropTableElement)</return>
        protected virtual SqlDropTableElement AlterTableDropPeriod(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            SqlName n = null;
            if(! s.MλAlloc(ref c)) goto fail0;
            var p = c.c.RootIndex;
            // s
            if(! c.c.MoveNext()) goto fail1;
            // <PERIOD>
            if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._PERIOD, this, default)))
            { MλFailed(c.c.Value); goto fail1; }
            MλMatched(c.c.Value);
            // The PERIOD token is kept and passed with the name to the factory.
            var i = c.c.Value;
            c.c.Save();
            // 'Name'
            {
                var t = this.Name(c.c.CreateFragment());
                if(t.MλIsFail())
                {
                    // A rejected name rolls back and falls into fail1, so PERIOD alone returns
                    // null.
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    n = t;
                    goto done7;
                }
            }
            fail1:
            c.c.Reset(p);
            fail0:
            return null;
            done7:
            c.c.SyncParent();
            return CreateAlterTableDropPeriod(i,n);
        }
        /// <summary>
        ///  AlterTableDropSecurityPolicy(in Fragment s) <br />
        /// -----------------------------------------------------<br />
        /// AlterTableDropSecurityPolicy := <kw>SECURITY</kw> <kw>POLICY</kw>;
        /// 
        /// </summary>
        /// <return>(SqlDropTableElement)</return>
        protected virtual SqlDropTableElement AlterTableDropSecurityPolicy(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            if(! s.MλAlloc(ref c)) goto fail0;
            var p = c.c.RootIndex;
            // s
            if(! c.c.MoveNext()) goto fail1;
            // <SECURITY>
            if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._SECURITY, this, default)))
            { MλFailed(c.c.Value); goto fail1; }
            MλMatched(c.c.Value);
            // SECURITY and POLICY are both kept for the factory; both must be present, in that
            // order.
            var j = c.c.Value;
            // <POLICY>
            if(! c.c.MoveNext()) goto fail1;
            if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._POLICY, this, default)))
            { MλFailed(c.c.Value); goto fail1; }
            MλMatched(c.c.Value);
            var k = c.c.Value;
            goto done6;
            fail1:
            c.c.Reset(p);
            fail0:
            return null;
            done6:
            c.c.SyncParent();
            return CreateAlterTableDropSecurityPolicy(j,k);
        }
        /// <summary>
        ///  AlterTableAddPeriod(in Fragment s) <br />
        /// -----------------------------------------------------<br />
        /// AlterTableAddPeriod := <kw>ADD</kw> PeriodDefinition;
        /// 
        /// </summary>
        /// <return>(Db2AlterTableAddPeriod)</return>
        protected virtual Db2AlterTableAddPeriod AlterTableAddPeriod(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            Db2PeriodDefinition d = null;
            if(! s.MλAlloc(ref c)) goto fail0;
            var p = c.c.RootIndex;
            // s
            if(! c.c.MoveNext()) goto fail1;
            // <ADD>
            if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ADD, this, default)))
            { MλFailed(c.c.Value); goto fail1; }
            MλMatched(c.c.Value);
            // The ADD token is kept, and the period definition is parsed next from a fragment at
            // the cursor.
            var j = c.c.Value;
            c.c.Save();
            // PeriodDefinition
            {
                var t = this.PeriodDefinition(c.c.CreateFragment());
                if(t.MλIsFail())
                {
                    // A failed PeriodDefinition rolls back and falls into fail1, so ADD followed
                    // by anything else returns null.
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    d = t;
                    goto done5;
                }
            }
            fail1:
            c.c.Reset(p);
            fail0:
            return null;
            done5:
            c.c.SyncParent();
            return CreateAlterTableAddPeriod(j,d);
        }
        /// <summary>
        ///  AlterTableDataCapture(in Fragment s) <br />
        /// -----------------------------------------------------<br />
        /// AlterTableDataCapture := DataCapture [ IncludeLongVarColumns ];
        /// 
        /// </summary>
        /// <return>(Db2AlterTableDataCapture)</return>
        protected virtual Db2AlterTableDataCapture AlterTableDataCapture(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint f = 0u;
            Db2DataCapture k = null;
            Db2IncludeLongVarColumns m = null;
            // o keeps m's initial null so that the optional branch can put it back after a failed
            // attempt.
            var o = m;
            if(! s.MλAlloc(ref c)) goto fail0;
            var p = c.c.RootIndex;
            // The first element is the DataCapture sub-rule, not a keyword, so there is no
            // MoveNext here; the sub-rule reads from a fragment created at the cursor.
            c.c.Save();
            
            // DataCapture
            {
                var t = this.DataCapture(c.c.CreateFragment());
                if(t.MλIsFail())
                {
                    c.c.Rollback();
                    // A missing DataCapture rolls back, resets to the root and returns null.
                    goto fail2;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    k = t;
                }
            }
            // The mark set here is the one Restore returns to if IncludeLongVarColumns is absent;
            // the inner Save is ended by the sub-rule's Commit or Rollback.
            c.c.Save();
            f&=~(uint)1;
            o = m;
            c.c.Save();
            // IncludeLongVarColumns
            {
                var t = this.IncludeLongVarColumns(c.c.CreateFragment());
                if(t.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    m = t;
                    goto done6;
                }
            }
            // f was cleared above, so a failed IncludeLongVarColumns takes this branch: the clause
            // is optional, and a DataCapture with nothing valid after it still builds a node with
            // m null.
            if((f&1) == 0)
            { f|=1;
                c.c.Restore();
                m = o;
                goto done6; }
            c.c.Rollback();
            fail2:
            c.c.Reset(p);
            fail0:
            return null;
            done6:
            c.c.SyncParent();
            return CreateAlterTableDataCapture(k, m);
        }
        /// <summary>
        ///  IncludeLongVarColumns(in Fragment s) <br />
        /// -----------------------------------------------------<br />
        /// IncludeLongVarColumns := <kw>INCLUDE</kw> <kw>LONGVAR</kw> <kw>COLUMNS</kw>;
        /// 
        /// </summary>
        /// <return>(Db2IncludeLongVarColumns)</return>
        protected virtual Db2IncludeLongVarColumns IncludeLongVarColumns(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            if(! s.MλAlloc(ref c)) goto fail0;
            var p = c.c.RootIndex;
            // s
            if(! c.c.MoveNext()) goto fail1;
            // <INCLUDE>
            if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._INCLUDE, this, default)))
            { MλFailed(c.c.Value); goto fail1; }
            MλMatched(c.c.Value);
            // INCLUDE, LONGVAR and COLUMNS are each kept and must appear in this order.
            var j = c.c.Value;
            // <LONGVAR>
            if(! c.c.MoveNext()) goto fail1;
            if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._LONGVAR, this, default)))
            { MλFailed(c.c.Value); goto fail1; }
            MλMatched(c.c.Value);
            var k = c.c.Value;
            // <COLUMNS>
            if(! c.c.MoveNext()) goto fail1;
            if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COLUMNS, this, default)))
            { MλFailed(c.c.Value); goto fail1; }
            MλMatched(c.c.Value);
            var l = c.c.Value;
            // A mismatch at any of the three keywords resets to the root and returns null.
            goto done8;
            fail1:
            c.c.Reset(p);
            fail0:
            return null;
            done8:
            c.c.SyncParent();
            return CreateIncludeLongVarColumns(j, k, l);
        }
        /// <summary>
        ///  AlterTableActivateNotLogged(in Fragment s) <br />
        /// -----------------------------------------------------<br />
        /// AlterTableActivateNotLogged := <kw>ACTIVATE</kw> NotLoggedInitially [ WithEmptyTable ];
        /// 
        /// </summary>
        /// <return>(Db2AlterTableActivateNotLogged)</return>
        protected virtual Db2AlterTableActivateNotLogged AlterTableActivateNotLogged(in Fragment<Token> s)
        {
            CursorForFragment<Token> c = default;
            uint f = 0u;
            Db2NotLoggedInitially o = null;
            Db2WithEmptyTable q = null;
            var r = q;
            if(! s.MλAlloc(ref c)) goto fail0;
            var p = c.c.RootIndex;
            // s
            if(! c.c.MoveNext()) goto fail1;
            // <ACTIVATE>
            if(!(c.c.Value != null && c.c.Value.MλMatch<RObjectType>(Tokens._ACTIVATE, this, default)))
            { MλFailed(c.c.Value); goto fail1; }
            MλMatched(c.c.Value);
            // The ACTIVATE token is kept for the factory, and the required NotLoggedInitially
            // sub-rule follows.
            var m = c.c.Value;
            c.c.Save();
            
            // NotLoggedInitially
            {
                var t = this.NotLoggedInitially(c.c.CreateFragment());
                if(t.MλIsFail())
                {
                    c.c.Rollback();
                    // NotLoggedInitially is required: its failure rolls back and returns null
                    // through fail1.
                    goto fail1;
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    o = t;
                }
            }
            // Marks the point before the optional WithEmptyTable so that a failed attempt can be
            // undone with Restore.
            c.c.Save();
            f&=~(uint)1;
            r = q;
            c.c.Save();
            // WithEmptyTable
            {
                var t = this.WithEmptyTable(c.c.CreateFragment());
                if(t.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    q = t;
                    goto done7;
                }
            }
            // f was cleared above, so a failed WithEmptyTable takes this branch, restores the
            // cursor and builds the node with q null.
            if((f&1) == 0)
            { f|=1;
                c.c.Restore();
                q = r;
                goto done7; }
            c.c.Rollback();
            fail1:
            c.c.Reset(p);
            fail0:
            return null;
            done7:
            c.c.SyncParent();
            // The node is built from the ACTIVATE token, the required NotLoggedInitially node and
            // the optional WithEmptyTable node, which may be null.
            return CreateAlterTableActivateNotLogged(m, o, q);
        }
    }
}
