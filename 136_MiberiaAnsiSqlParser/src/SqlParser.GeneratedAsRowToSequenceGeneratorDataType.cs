/*
 * Matching routines for sequence-generator syntax and the GENERATED AS ROW clause. Each method
 * allocates a cursor over its fragment, matches keyword tokens or calls sub-rules, and on success
 * builds a node through a Create factory. On failure it resets to its starting root index and
 * returns null. Each sub-rule runs on a child fragment between a Save and either Sync/Commit on
 * success or Rollback on failure. SyncParent passes the consumed position up before a result is
 * returned. Optional parts are retried once without themselves, and a bit in `matched` tracks
 * whether that retry has already been taken.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Common.AST;
using C = Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.Tools.Parser;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        
        /// <summary>
        /// Matches AS, then ROW, then either START or END_, and builds the node from those three
        /// tokens. For example, with "AS ROW END", AS and ROW match, START fails on END, and the
        /// END_ alternative then matches that same token, so f is the END token. Any other mismatch
        /// resets the cursor to where it began and returns null.
        /// </summary>
        protected virtual C.SqlGeneratedClauseValue GeneratedAsRow (in Fragment<Token> s)
        {
            var cur = default(CursorForFragment<Token>);
            var matched = 0U;
            var i0 = 0;
            Token a = null;
            Token b = null;
            Token f = null;
            if (!s.MλAlloc(ref cur)) goto Item1;
            // i0 records the starting root index, so every failure path can Reset to it and leave
            // the caller's position unchanged.
            i0 = cur.c.RootIndex;
            if (!cur.c.MoveNext()) goto Item3;
            if (!((cur.c.Value == null)?(Tokens._AS==null):(cur.c.Value.MλMatch(Tokens._AS, this)))) {
                this.MλFailed(cur.c.Value);
                goto Item3;
            }
            this.MλMatched(cur.c.Value);
            a = cur.c.Value;
            if (!cur.c.MoveNext()) goto Item3;
            if (!((cur.c.Value == null)?(Tokens._ROW==null):(cur.c.Value.MλMatch(Tokens._ROW, this)))) {
                this.MλFailed(cur.c.Value);
                goto Item3;
            }
            this.MλMatched(cur.c.Value);
            b = cur.c.Value;
            if (!cur.c.MoveNext()) goto Item3;
            // The MoveNext has already happened, so both the START and the END_ alternatives test
            // this same current token rather than advancing again.
            cur.c.Save();
            // Clearing bit 0 marks the END_ alternative as not yet tried, so it is attempted at
            // most once before the rule gives up.
            matched &= 0xfffffffeU;
            if (!((cur.c.Value == null)?(Tokens._START==null):(cur.c.Value.MλMatch(Tokens._START, this)))) {
                this.MλFailed(cur.c.Value);
                goto Item2;
            }
            this.MλMatched(cur.c.Value);
            // L0 is the shared success point for both alternatives, so f holds whichever of START
            // or END_ matched.
            L0:;
            f = cur.c.Value;
            goto Item4;
            Item2:;
            // This point is reached after START failed, and END_ is checked against the unchanged
            // current token. If END_ also fails, or was already tried, the saved point is rolled
            // back and control falls into the common failure exit.
            if ((matched & 0x00000001U) == 0x00000000U) {
                matched |= 0x00000001U;
                if ((cur.c.Value == null)?(Tokens._END_==null):(cur.c.Value.MλMatch(Tokens._END_, this))) {
                    this.MλMatched(cur.c.Value);
                    goto L0;
                }
                this.MλFailed(cur.c.Value);
            }
            cur.c.Rollback();
            Item3:;
            // Every failure ends here, rewinding to i0 before null is returned.
            cur.c.Reset(i0);
            goto Return1;
            Item1:;
            cur.c.Restore();
            goto Item2;
            Item4:;
            // SyncParent propagates the consumed position to the parent cursor before the node is
            // built.
            cur.c.SyncParent();
            return CreateGeneratedAsRow(a, b, f);
            Return1:;
            return null;
        }
        
        /// <summary>
        /// Grammar: an optional start option, then SEQUENCE, an optional IF NOT EXISTS, a Name, and
        /// zero or more common options. cr is only passed through to the factory. When a later part
        /// fails, the optional parts are dropped one at a time by backtracking. If everything fails
        /// after SEQUENCE has matched, TryRecover is tried before null is returned.
        /// </summary>
        protected virtual C.SqlSequenceGeneratorDefinition SequenceGeneratorDefinition (Token cr, in Fragment<Token> s)
        {
            // This becomes true only once the SEQUENCE keyword has matched, so recovery is
            // attempted only for input that got at least that far.
            var i14res = false;
            var cur = default(CursorForFragment<Token>);
            var matched = 0U;
            var i0 = 0;
            C.SqlStartOption a = null;
            C.SqlStartOption curr0 = null;
            Token s0 = null;
            C.SqlIfNotExists ine = null;
            C.SqlIfNotExists curr1 = null;
            C.SqlName n = null;
            C.SqlName curr2 = null;
            C.ISqlCommonSequenceGeneratorOption co = null;
            IList<C.ISqlCommonSequenceGeneratorOption> cop_ = null;
            var i1 = 0;
            // initial1 and initial0 capture the node values before each optional part. A retry
            // without that part then restores them, which sets curr1 or curr0 back to null.
            var initial1 = curr1;
            var initial0 = curr0;
            if (!s.MλAlloc(ref cur)) goto Item1;
            i0 = cur.c.RootIndex;
            // This outer Save brackets the optional start option. Bit 1 of matched (0x2) records
            // that the retry without the start option has been taken.
            cur.c.Save();
            matched &= 0xfffffffdU;
            initial0 = curr0;
            cur.c.Save();
            // The start option is parsed in a child fragment, and its node becomes curr0 only
            // after Sync and Commit.
            a = this.CreateSequenceStartOption(cur.c.CreateFragment());
            if (a.MλIsFail()) {
                cur.c.Rollback();
                goto Item3;
            }
            cur.c.Sync();
            cur.c.Commit();
            curr0 = a;
            // ItemA0 is the resume point for two paths: straight after a matched start option, or
            // after Item3 restored the cursor and cleared curr0.
            ItemA0:;
            // A missing or mismatched SEQUENCE jumps to Item3. The first time, this retries from
            // before the start option with curr0 null. The second time, the whole rule fails.
            if (!cur.c.MoveNext()) goto Item3;
            if (!((cur.c.Value == null)?(Tokens._SEQUENCE==null):(cur.c.Value.MλMatch(Tokens._SEQUENCE, this)))) {
                this.MλFailed(cur.c.Value);
                goto Item3;
            }
            this.MλMatched(cur.c.Value);
            s0 = cur.c.Value;
            i14res = true;
            // IF NOT EXISTS follows the same pattern using bit 0. A failure jumps to Item1, which
            // restores the cursor, clears curr1 and continues at Item2 with the Name.
            cur.c.Save();
            matched &= 0xfffffffeU;
            initial1 = curr1;
            cur.c.Save();
            ine = this.IfNotExists(cur.c.CreateFragment());
            if (ine.MλIsFail()) {
                cur.c.Rollback();
                goto Item1;
            }
            cur.c.Sync();
            cur.c.Commit();
            curr1 = ine;
            Item2:;
            cur.c.Save();
            // If the Name fails, control falls into Item1. If IF NOT EXISTS had been consumed, the
            // Name is retried without it; otherwise control falls further back to Item3 and the
            // start-option retry.
            n = this.Name(cur.c.CreateFragment());
            if (n.MλIsFail()) {
                cur.c.Rollback();
            } else {
                cur.c.Sync();
                cur.c.Commit();
                curr2 = n;
                // i1 is the count of bound options. It is refreshed after each AddBinding, so
                // SetLength below trims cop_ to exactly the options accepted.
                i1 = 0;
                if (cop_ != null) i1 = cop_.Count;
                // The loop is greedy and stops at the first option that fails. That failed attempt
                // is rolled back, so the tokens it read stay unconsumed.
                for (;;) {
                    cur.c.Save();
                    co = this.CommonSequenceGeneratorOption(cur.c.CreateFragment());
                    if (co.MλIsFail()) {
                        cur.c.Rollback();
                        goto Item6;
                    }
                    cur.c.Sync();
                    cur.c.Commit();
                    // AddBinding takes cop_ by ref, so the list exists only once an option has
                    // matched. With zero options, cop_ reaches the factory as null.
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref cop_, co);
                    i1 = 0;
                    if (cop_ != null) i1 = cop_.Count;
                }
                Item6:;
                Zenletia.Matchine.Runtime.MatcherOps.SetLength(cop_, i1);
                goto Item5;
            }
            Item1:;
            // Item1: bit 0 allows exactly one retry without IF NOT EXISTS. A second arrival here
            // rolls back and falls through to the start-option check.
            if ((matched & 0x00000001U) == 0x00000000U) {
                matched |= 0x00000001U;
                cur.c.Restore();
                curr1 = initial1;
                goto Item2;
            }
            cur.c.Rollback();
            Item3:;
            // Item3: bit 1 allows exactly one retry without the start option, resuming at ItemA0
            // with curr0 reset. If that retry was already taken, the rule has failed.
            if ((matched & 0x00000002U) == 0x00000000U) {
                matched |= 0x00000002U;
                cur.c.Restore();
                curr0 = initial0;
                goto ItemA0;
            }
            cur.c.Rollback();
            cur.c.Reset(i0);
            goto Return1;
            Item5:;
            cur.c.SyncParent();
            return CreateSequenceGeneratorDefinition(cr, curr0, s0, curr1, curr2, cop_);
            Return1:;
            // On failure, TryRecover receives the original fragment s, the CreateSequenceRecovery
            // callback and the node factory. A non-failing result is returned in place of null.
            C.SqlSequenceGeneratorDefinition SequenceGeneratorDefinition0 = null;
            if (i14res) {
                var basic_2 = TryRecover(in s, CreateSequenceRecovery, SqlSequenceGeneratorDefinition.Factory);
                if (!basic_2.MλIsFail()) {
                    SequenceGeneratorDefinition0 = basic_2;
                    return SequenceGeneratorDefinition0;
                }
            }
            return null;
        }
        
        /// <summary>
        /// The optional start option is just an OR REPLACE match. The method returns that node, or
        /// resets to i0 and returns null when OR REPLACE is absent.
        /// </summary>
        protected virtual C.SqlStartOption CreateSequenceStartOption (in Fragment<Token> s)
        {
            var cur = default(CursorForFragment<Token>);
            var i0 = 0;
            C.SqlOrReplace a = null;
            C.SqlOrReplace curr0 = null;
            if (!s.MλAlloc(ref cur)) goto Item1;
            i0 = cur.c.RootIndex;
            cur.c.Save();
            a = this.OrReplace(cur.c.CreateFragment());
            if (a.MλIsFail()) {
                cur.c.Rollback();
                goto Item1;
            }
            cur.c.Sync();
            cur.c.Commit();
            curr0 = a;
            goto Item2;
            Item1:;
            cur.c.Reset(i0);
            goto Item3;
            Item2:;
            cur.c.SyncParent();
            return curr0;
            Item3:;
            return null;
        }
        
        /// <summary>
        /// Matches a parenthesised list: LPAR, one or more common options, then RPAR. For example,
        /// "( )" fails because no option sets bit 0. A list without its closing RPAR also resets to
        /// i0 and returns null.
        /// </summary>
        protected virtual C.SqlCommonSequenceGeneratorOptions CommonSequenceGeneratorOptions (in Fragment<Token> s)
        {
            var cur = default(CursorForFragment<Token>);
            var matched = 0U;
            var i0 = 0;
            Token l = null;
            C.ISqlCommonSequenceGeneratorOption cs = null;
            IList<C.ISqlCommonSequenceGeneratorOption> csl_ = null;
            Token r = null;
            var i1 = 0;
            if (!s.MλAlloc(ref cur)) goto Item1;
            i0 = cur.c.RootIndex;
            if (!cur.c.MoveNext()) goto Item1;
            if (!((cur.c.Value == null)?(Tokens._LPAR==null):(cur.c.Value.MλMatch(Tokens._LPAR, this)))) {
                this.MλFailed(cur.c.Value);
                goto Item1;
            }
            this.MλMatched(cur.c.Value);
            l = cur.c.Value;
            // Bit 0 starts clear and is set by the first option bound inside the loop.
            matched &= 0xfffffffeU;
            i1 = 0;
            if (csl_ != null) i1 = csl_.Count;
            for (;;) {
                cur.c.Save();
                cs = this.CommonSequenceGeneratorOption(cur.c.CreateFragment());
                if (cs.MλIsFail()) {
                    cur.c.Rollback();
                    break;
                }
                cur.c.Sync();
                cur.c.Commit();
                Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref csl_, cs);
                // Setting this bit records that at least one option matched. The check after the
                // loop uses it to enforce one or more options.
                matched |= 0x00000001U;
                i1 = 0;
                if (csl_ != null) i1 = csl_.Count;
            }
            if ((matched & 0x00000001U) == 0x00000000U) goto Item1;
            // Trims csl_ to i1, the count read after the last successful AddBinding.
            Zenletia.Matchine.Runtime.MatcherOps.SetLength(csl_, i1);
            if (!cur.c.MoveNext()) goto Item1;
            if (!((cur.c.Value == null)?(Tokens._RPAR==null):(cur.c.Value.MλMatch(Tokens._RPAR, this)))) {
                this.MλFailed(cur.c.Value);
                goto Item1;
            }
            this.MλMatched(cur.c.Value);
            r = cur.c.Value;
            goto Item2;
            Item1:;
            cur.c.Reset(i0);
            goto Item3;
            Item2:;
            cur.c.SyncParent();
            return CreateCommonSequenceGeneratorOptions(l, csl_, r);
            Item3:;
            return null;
        }
        
        /// <summary>
        /// An ordered choice: data type, START WITH, restart, SET SCHEMA, RENAME, basic option,
        /// then TryRecoverNo. The first alternative that succeeds is returned, so an earlier one
        /// wins when several could match. Each alternative allocates a fresh cursor from s and
        /// resets to i0 on failure, so every attempt starts at the same token. If all of them fail,
        /// null is returned and the callers' option loops stop.
        /// </summary>
        protected virtual C.ISqlCommonSequenceGeneratorOption CommonSequenceGeneratorOption (in Fragment<Token> s)
        {
            var cur = default(CursorForFragment<Token>);
            var i0 = 0;
            C.SqlSequenceGeneratorDataTypeOption d = null;
            C.SqlSequenceGeneratorDataTypeOption cur0 = null;
            if (s.MλAlloc(ref cur)) {
                i0 = cur.c.RootIndex;
                cur.c.Save();
                d = this.SequenceGeneratorDataTypeOption(cur.c.CreateFragment());
                if (d.MλIsFail()) {
                    cur.c.Rollback();
                } else {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur0 = d;
                    goto Item2;
                }
            }
            cur.c.Reset(i0);
            goto Item3;
            Item2:;
            cur.c.SyncParent();
            return cur0;
            Item3:;
            // START WITH is tried only after the data-type alternative has failed and reset.
            C.SqlSequenceGeneratorStartWithOption s0 = null;
            C.SqlSequenceGeneratorStartWithOption curr0 = null;
            if (s.MλAlloc(ref cur)) {
                i0 = cur.c.RootIndex;
                cur.c.Save();
                s0 = this.SequenceGeneratorStartWithOption(cur.c.CreateFragment());
                if (s0.MλIsFail()) {
                    cur.c.Rollback();
                } else {
                    cur.c.Sync();
                    cur.c.Commit();
                    curr0 = s0;
                    goto Item4;
                }
            }
            cur.c.Reset(i0);
            goto Item5;
            Item4:;
            cur.c.SyncParent();
            return curr0;
            Item5:;
            C.SqlAlterSequenceGeneratorRestartOption r0 = null;
            C.SqlAlterSequenceGeneratorRestartOption cur1 = null;
            if (s.MλAlloc(ref cur)) {
                i0 = cur.c.RootIndex;
                cur.c.Save();
                r0 = this.SequenceGeneratorRestartOption(cur.c.CreateFragment());
                if (r0.MλIsFail()) {
                    cur.c.Rollback();
                } else {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur1 = r0;
                    goto Item6;
                }
            }
            cur.c.Reset(i0);
            goto Item7;
            Item6:;
            cur.c.SyncParent();
            return cur1;
            Item7:;
            // SET SCHEMA is tried ahead of RENAME and the basic options.
            C.SqlSequenceGeneratorSetSchemaOption g = null;
            C.SqlSequenceGeneratorSetSchemaOption cur2 = null;
            if (s.MλAlloc(ref cur)) {
                i0 = cur.c.RootIndex;
                cur.c.Save();
                g = this.SequenceGeneratorSetSchemaOption(cur.c.CreateFragment());
                if (g.MλIsFail()) {
                    cur.c.Rollback();
                } else {
                    cur.c.Sync();
                    cur.c.Commit();
                    cur2 = g;
                    goto Item8;
                }
            }
            cur.c.Reset(i0);
            goto Item9;
            Item8:;
            cur.c.SyncParent();
            return cur2;
            Item9:;
            C.SqlSequenceGeneratorRenameOption b = null;
            C.SqlSequenceGeneratorRenameOption curr1 = null;
            if (s.MλAlloc(ref cur)) {
                i0 = cur.c.RootIndex;
                cur.c.Save();
                b = this.SequenceGeneratorRenameOption(cur.c.CreateFragment());
                if (b.MλIsFail()) {
                    cur.c.Rollback();
                } else {
                    cur.c.Sync();
                    cur.c.Commit();
                    curr1 = b;
                    goto Item10;
                }
            }
            cur.c.Reset(i0);
            goto Item11;
            Item10:;
            cur.c.SyncParent();
            return curr1;
            Item11:;
            // Basic options come after every keyword-led alternative above.
            C.SqlBasicSequenceGeneratorOption p = null;
            C.SqlBasicSequenceGeneratorOption curr2 = null;
            if (s.MλAlloc(ref cur)) {
                i0 = cur.c.RootIndex;
                cur.c.Save();
                p = this.BasicSequenceGeneratorOption(cur.c.CreateFragment());
                if (p.MλIsFail()) {
                    cur.c.Rollback();
                } else {
                    cur.c.Sync();
                    cur.c.Commit();
                    curr2 = p;
                    goto Item12;
                }
            }
            cur.c.Reset(i0);
            goto Item13;
            Item12:;
            cur.c.SyncParent();
            return curr2;
            Item13:;
            // The last alternative keeps the SqlCycle result of TryRecoverNo, typed as such.
            C.SqlCycle o = null;
            C.SqlCycle curr3 = null;
            if (s.MλAlloc(ref cur)) {
                i0 = cur.c.RootIndex;
                cur.c.Save();
                o = this.TryRecoverNo(cur.c.CreateFragment());
                if (o.MλIsFail()) {
                    cur.c.Rollback();
                } else {
                    cur.c.Sync();
                    cur.c.Commit();
                    curr3 = o;
                    goto Item14;
                }
            }
            cur.c.Reset(i0);
            goto Item15;
            Item14:;
            cur.c.SyncParent();
            return curr3;
            Item15:;
            return null;
        }
        
        /// <summary>
        /// Matches SET, SCHEMA and then a Name. Any missing piece resets to i0 and returns null;
        /// for example, "SET SCHEMA" with no name fails as a whole.
        /// </summary>
        protected virtual C.SqlSequenceGeneratorSetSchemaOption SequenceGeneratorSetSchemaOption (in Fragment<Token> s)
        {
            var cur = default(CursorForFragment<Token>);
            var i0 = 0;
            Token s0 = null;
            Token s1 = null;
            C.SqlName n0 = null;
            C.SqlName n1 = null;
            if (!s.MλAlloc(ref cur)) goto Item1;
            i0 = cur.c.RootIndex;
            if (!cur.c.MoveNext()) goto Item1;
            if (!((cur.c.Value == null)?(Tokens._SET==null):(cur.c.Value.MλMatch(Tokens._SET, this)))) {
                this.MλFailed(cur.c.Value);
                goto Item1;
            }
            this.MλMatched(cur.c.Value);
            s0 = cur.c.Value;
            if (!cur.c.MoveNext()) goto Item1;
            if (!((cur.c.Value == null)?(Tokens._SCHEMA==null):(cur.c.Value.MλMatch(Tokens._SCHEMA, this)))) {
                this.MλFailed(cur.c.Value);
                goto Item1;
            }
            this.MλMatched(cur.c.Value);
            s1 = cur.c.Value;
            // The Name is parsed in a child fragment, and Rollback undoes its partial progress
            // before the reset to i0.
            cur.c.Save();
            n0 = this.Name(cur.c.CreateFragment());
            if (n0.MλIsFail()) {
                cur.c.Rollback();
                goto Item1;
            }
            cur.c.Sync();
            cur.c.Commit();
            n1 = n0;
            goto Item2;
            Item1:;
            cur.c.Reset(i0);
            goto Item3;
            Item2:;
            cur.c.SyncParent();
            return CreateSequenceGeneratorSetSchemaOption(s0, s1, n1);
            Item3:;
            return null;
        }
        
        /// <summary>
        /// Matches RENAME, TO_ and then a Name, building the node from both keywords and the name.
        /// As with SET SCHEMA, any missing piece fails the whole option.
        /// </summary>
        protected virtual C.SqlSequenceGeneratorRenameOption SequenceGeneratorRenameOption (in Fragment<Token> s)
        {
            var cur = default(CursorForFragment<Token>);
            var i0 = 0;
            Token s0 = null;
            Token s1 = null;
            C.SqlName n0 = null;
            C.SqlName n1 = null;
            if (!s.MλAlloc(ref cur)) goto Item1;
            i0 = cur.c.RootIndex;
            if (!cur.c.MoveNext()) goto Item1;
            if (!((cur.c.Value == null)?(Tokens._RENAME==null):(cur.c.Value.MλMatch(Tokens._RENAME, this)))) {
                this.MλFailed(cur.c.Value);
                goto Item1;
            }
            this.MλMatched(cur.c.Value);
            s0 = cur.c.Value;
            if (!cur.c.MoveNext()) goto Item1;
            if (!((cur.c.Value == null)?(Tokens._TO_==null):(cur.c.Value.MλMatch(Tokens._TO_, this)))) {
                this.MλFailed(cur.c.Value);
                goto Item1;
            }
            this.MλMatched(cur.c.Value);
            s1 = cur.c.Value;
            cur.c.Save();
            n0 = this.Name(cur.c.CreateFragment());
            if (n0.MλIsFail()) {
                cur.c.Rollback();
                goto Item1;
            }
            cur.c.Sync();
            cur.c.Commit();
            n1 = n0;
            goto Item2;
            Item1:;
            cur.c.Reset(i0);
            goto Item3;
            Item2:;
            cur.c.SyncParent();
            return CreateSequenceGeneratorRenameOption(s0, s1, n1);
            Item3:;
            return null;
        }
        
        /// <summary>
        /// First tries AS followed by a Type. If AS is absent or the Type fails, the method resets
        /// and falls back to TryRecoveryAs on a fresh cursor, returning its result or null.
        /// </summary>
        protected virtual C.SqlSequenceGeneratorDataTypeOption SequenceGeneratorDataTypeOption (in Fragment<Token> s)
        {
            var cur = default(CursorForFragment<Token>);
            var i0 = 0;
            Token t = null;
            C.SqlDataType t0 = null;
            C.SqlDataType d = null;
            if (s.MλAlloc(ref cur)) {
                i0 = cur.c.RootIndex;
                if (cur.c.MoveNext()) {
                    // Only a matched AS leads on to parsing the Type; a mismatch is reported
                    // through MλFailed and ends this branch.
                    if ((cur.c.Value == null)?(Tokens._AS==null):(cur.c.Value.MλMatch(Tokens._AS, this))) {
                        this.MλMatched(cur.c.Value);
                        t = cur.c.Value;
                        cur.c.Save();
                        t0 = this.Type(cur.c.CreateFragment());
                        if (t0.MλIsFail()) {
                            cur.c.Rollback();
                        } else {
                            cur.c.Sync();
                            cur.c.Commit();
                            d = t0;
                            goto Item2;
                        }
                    } else {
                        this.MλFailed(cur.c.Value);
                    }
                }
            }
            // This reset is reached from any failure of the AS-Type branch, so the fallback starts
            // at the same token.
            cur.c.Reset(i0);
            goto Item3;
            Item2:;
            cur.c.SyncParent();
            return CreateSequenceGeneratorDataTypeOption(t, d);
            Item3:;
            C.SqlSequenceGeneratorDataTypeOption cur0 = null;
            C.SqlSequenceGeneratorDataTypeOption curr0 = null;
            // The fallback returns the TryRecoveryAs result directly, without going through
            // CreateSequenceGeneratorDataTypeOption.
            if (s.MλAlloc(ref cur)) {
                i0 = cur.c.RootIndex;
                cur.c.Save();
                cur0 = this.TryRecoveryAs(cur.c.CreateFragment());
                if (cur0.MλIsFail()) {
                    cur.c.Rollback();
                } else {
                    cur.c.Sync();
                    cur.c.Commit();
                    curr0 = cur0;
                    goto Item4;
                }
            }
            cur.c.Reset(i0);
            goto Item5;
            Item4:;
            cur.c.SyncParent();
            return curr0;
            Item5:;
            return null;
        }
    }
}
