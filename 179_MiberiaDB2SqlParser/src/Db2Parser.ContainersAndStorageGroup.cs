/*
 * Recursive-descent rules for DB2 storage clauses: container lists, a storage group reference and
 * the size attributes. Each method opens a cursor over the token fragment it is given and matches
 * keyword tokens against this parser's token table. It calls sub-rules on child fragments and, on
 * success, builds its node through the matching Create factory. Before each sub-rule call the
 * cursor is saved; if the sub-rule fails it is rolled back, and if it succeeds it is synced and
 * committed. On failure a method resets the cursor to the root index it started from and returns
 * null. Optional parts and alternatives use one bit of avail per choice, so each fallback branch
 * runs at most once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Parsers;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
namespace Miberia.DB2.Sql.Parser {
    public partial class Db2Parser:AnsiSql.Parser.SqlParser {
        #region FromNToM -> expr [ TO expr ]
        /// <summary>
        /// Parses one expression, optionally followed by TO and a second expression. For "1 TO 10",
        /// t holds 1, _TO_ holds TO and bound holds 10. For "5", TO is not found, so the method
        /// still succeeds with t = 5 and both _TO_ and bound left as they were before TO was tried.
        /// It returns null only when the first expression fails.
        /// </summary>
        protected virtual Db2FromNToM FromNToM(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            uint avail = 0;
            int ir = 0;
            SqlExpr n = null;
            SqlExpr t = null;
            Token _TO_ = null;
            SqlExpr bound = null;
            a<SqlExpr, Token> l0 = null;
            if (s.MλAlloc(ref c)) {
                ir = c.c.RootIndex;
                c.c.Save();
                Fragment<Token> f = c.c.CreateFragment();
                n = Expression(ref f);
                // The first expression is required, so its failure undoes its Save and exits
                // through Reset and null, not through the optional fallback.
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n)) {
                    c.c.Rollback();
                    goto _1;
                }
                c.c.Sync();
                t = n;
                c.c.Commit();
                c.c.Save();
                // With no token left after the first expression, the TO part cannot be present, so
                // the rule finishes at once with the expression alone.
                if (!c.c.MoveNext()) {
                    avail |= 1;
                    goto _0;
                }
                // Clearing bit 0 allows the fallback at _2 to run once. l0 is built from bound and
                // _TO_ before TO is matched, and _2 reads them back from it.
                avail &= ~1U; l0 = new a<SqlExpr, Token>(bound, _TO_);
                if (!(c.c.Value?.MλMatch(AnsiSql.Parser.Tokens._TO_, this) ?? false)) {
                    MλFailed(c.c.Value);
                    goto _2;
                }
                MλMatched(c.c.Value);
                _TO_ = c.c.Value;
                c.c.Save();
                f = c.c.CreateFragment();
                n = Expression(ref f);
                // A TO with no valid expression after it does not fail the whole rule. The second
                // expression's own Save is rolled back, and _2 then drops the TO as well.
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n)) {
                    c.c.Rollback();
                    goto _2;
                }
                c.c.Sync();
                c.c.Commit();
                bound = n;
                goto _0;
            }
            _2:
            if ((avail & 1U) == 0) {
                c.c.Restore();
                avail |= 1U;
                bound = l0.bound; _TO_ = l0.to;
                goto _0;
            }
            c.c.Rollback();
            _1:
            c.c.Reset(ir);
            goto _end_;
            _0:
                c.c.SyncParent();
            return CreateFromNToM( t, _TO_, bound);
            _end_:
            return null;
        }
        #endregion
        #region DatabaseContainer -> USING ContainerClause [ ONDBPARTITIONNUMS ]
        /// <summary>
        /// Requires USING followed by a parenthesised container list, then tries an optional
        /// partition clause. A missing or failed partition clause does not fail the rule. A failed
        /// USING or container list returns null.
        /// </summary>
        protected virtual Db2DatabaseContainer DatabaseContainer(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            uint avail = 0;
            int ir = 0;
            Token USING = null;
            Db2ContainerClause t = null;
            Db2ContainerClause containerClause = null;
            Db2OnDBPartitionsClause n = null;
            Db2OnDBPartitionsClause ondbpartitionNumsOpt = null;
            Db2OnDBPartitionsClause _0N_1 = ondbpartitionNumsOpt;
            if (s.MλAlloc(ref c)) {
                ir = c.c.RootIndex;
                if (!c.c.MoveNext()) {
                    goto _1;
                }
                if (!(c.c.Value?.MλMatch(AnsiSql.Parser.Tokens._USING, this) ?? false)) {
                    MλFailed(c.c.Value);
                    goto _1;
                }
                MλMatched(c.c.Value);
                USING = c.c.Value;
                c.c.Save();
                t = ContainerClause(c.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(t)) {
                    c.c.Rollback();
                    goto _1;
                }
                c.c.Sync();
                c.c.Commit();
                containerClause = t;
                // Two checkpoints are taken here. The inner one is undone by the Rollback if the
                // partition clause fails. The outer one is the point that Restore at _0_1 goes
                // back to.
                c.c.Save();
                // _0N_1 keeps the partition value from before the attempt, so the fallback can put
                // it back.
                avail &= ~1U; _0N_1 = ondbpartitionNumsOpt;
                c.c.Save();
                n = OnDBPartitionsClause(c.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n)) {
                    c.c.Rollback();
                    goto _0_1;
                }
                c.c.Sync();
                c.c.Commit();
                ondbpartitionNumsOpt = n;
                goto _0;
            }
            _0_1:
            if ((avail & 1U) == 0) {
                avail |= 1U;
                c.c.Restore();
                ondbpartitionNumsOpt = _0N_1;
                goto _0;
            }
            c.c.Rollback();
            _1:
            c.c.Reset(ir);
            goto _end_;
            _0:
                c.c.SyncParent();
            return CreateDatabaseContainer( USING, containerClause, ondbpartitionNumsOpt);
            _end_:
            return null;
        }
        #endregion
        #region ContainerClause -> ( ContainerItem , ) 
        protected virtual Db2ContainerClause ContainerClause(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            int ir = 0;
            Token _LPAR = null;
            IList<Db2ContainerItem> @as = null;
            IList<Token> _COMMA_ = null;
            Token _RPAR = null;
            if (s.MλAlloc(ref c)) {
                ir = c.c.RootIndex;
                if (!c.c.MoveNext()) {
                    goto _end_;
                }
                if (!(c.c.Value?.MλMatch(AnsiSql.Parser.Tokens._LPAR, this) ?? false)) {
                    MλFailed(c.c.Value);
                    goto _end_;
                }
                MλMatched(c.c.Value);
                _LPAR = c.c.Value;
                c.c.Save();
                Fragment<Token> sf = c.c.CreateFragment();
                // Seq collects the items into @as and the separators into _COMMA_, with a minimum
                // of 1 and a maximum of int.MaxValue, so an empty list "()" fails. A failed list
                // goes to _0, which rolls back the Save above before resetting.
                if (FailTest.Nullable.MatcherOps.MλIsFail(Seq<Db2ContainerItem, Db2Parser>(this, ref sf, (p, s2) => p.ContainerItem(in s2), AnsiSql.Parser.Tokens._COMMA, ref @as, ref _COMMA_, false, 1, int.MaxValue))) {
                    goto _0;
                }
                c.c.Sync();
                c.c.Commit();
                if (!c.c.MoveNext()) {
                    goto _end_;
                }
                // The closing parenthesis must follow the last item. A missing one returns null
                // even when the list itself parsed.
                if (!(c.c.Value?.MλMatch(AnsiSql.Parser.Tokens._RPAR, this) ?? false)) {
                    MλFailed(c.c.Value);
                    goto _end_;
                }
                MλMatched(c.c.Value);
                _RPAR = c.c.Value;
                goto _1;
            }
            _end_:
            c.c.Reset(ir);
            goto _end___;
            _0:
            c.c.Rollback();
            goto _end_;
            _1:
                c.c.SyncParent();
            return CreateContainerClause( _LPAR, @as, _COMMA_, _RPAR);
            _end___:
            return null;
        }
        #endregion
        #region ContainerItem -> ( FILE | DEVICE ) STRINGCON Expression
        /// <summary>
        /// Matches FILE or DEVICE, then a string constant, then an expression. Whichever keyword
        /// matched is stored in the FILE variable, so the node does not record the two cases
        /// separately. For "DEVICE 'x' 1000", FILE is tried first and fails, then DEVICE matches on
        /// the same token, and the rest is parsed.
        /// </summary>
        protected virtual Db2ContainerItem ContainerItem(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            uint avail = 0;
            int ir = 0;
            Token FILE = null;
            Token STRINGCON = null;
            SqlExpr n = null;
            SqlExpr t = null;
            if (!s.MλAlloc(ref c))
                goto _0;
            ir = c.c.RootIndex;
            if (!c.c.MoveNext()) {
                goto _start_end;
            }
            c.c.Save();
            avail &= ~1U;
            // When FILE fails, no further token has been read, so the code jumps straight to
            // _start to try DEVICE on the same token, with no Restore.
            if (!(c.c.Value?.MλMatch(AnsiSql.Parser.Tokens._FILE, this) ?? false)) {
                MλFailed(c.c.Value);
                goto _start;
            }
            MλMatched(c.c.Value);
            // Both keyword branches end up at this label, which stores the matched keyword and
            // goes on to the shared tail.
            FILE:
            FILE = c.c.Value;
            if (c.c.MoveNext()) {
                if (!(c.c.Value?.MλMatch(AnsiSql.Parser.Tokens._STRINGCON, this) ?? false)) {
                    MλFailed(c.c.Value);
                    goto _0;
                }
                MλMatched(c.c.Value);
                STRINGCON = c.c.Value;
                c.c.Save();
                Fragment<Token> f = c.c.CreateFragment();
                n = Expression(ref f);
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n)) {
                    c.c.Rollback();
                    goto _0;
                }
                c.c.Sync();
                c.c.Commit();
                t = n;
                goto _1;
            }
            _0:
            c.c.Restore();
            _start:
            if ((avail & 1U) == 0) {
                avail |= 1U;
                if (c.c.Value?.MλMatch(Tokens._DEVICE, this) ?? false) {
                    MλMatched(c.c.Value);
                    goto FILE;
                }
                MλFailed(c.c.Value);
            }
            c.c.Rollback();
            _start_end:
            c.c.Reset(ir);
            goto _end_;
            _1:
                c.c.SyncParent();
            return CreateContainerItem( FILE, STRINGCON, t);
            _end_:
            return null;
        }
        #endregion
        #region SystemContainer -> USING (Expression , ) [ONDBPARTITIONNUMS ]
        /// <summary>
        /// Requires USING, "(", one or more comma-separated expressions and ")", then tries an
        /// optional partition clause. For "USING ('a', 'b')", n holds two expressions, t holds one
        /// comma and the result has no partition clause.
        /// </summary>
        protected virtual Db2SystemContainer SystemContainer(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            uint avail = 0;
            int ir = 0;
            Token USING = null;
            Token LPAR = null;
            IList<SqlExpr> n = null;
            IList<Token> t = null;
            Token RPAR = null;
            Db2OnDBPartitionsClause onDBPartitionNums = null;
            Db2OnDBPartitionsClause _1N_2 = null;
            Db2OnDBPartitionsClause _1N_3 = _1N_2;
            if (s.MλAlloc(ref c)) {
                ir = c.c.RootIndex;
                if (!c.c.MoveNext()) {
                    goto _1;
                }
                if (!(c.c.Value?.MλMatch(AnsiSql.Parser.Tokens._USING, this) ?? false)) {
                    MλFailed(c.c.Value);
                    goto _1;
                }
                MλMatched(c.c.Value);
                USING = c.c.Value;
                if (!c.c.MoveNext()) {
                    goto _1;
                }
                if (!(c.c.Value?.MλMatch(AnsiSql.Parser.Tokens._LPAR, this) ?? false)) {
                    MλFailed(c.c.Value);
                    goto _1;
                }
                MλMatched(c.c.Value);
                LPAR = c.c.Value;
                c.c.Save();
                Fragment<Token> sf = c.c.CreateFragment();
                // Unlike ContainerClause, the list here holds plain expressions, not FILE or
                // DEVICE items. A failed list goes to _2, which rolls back the Save and then
                // resets.
                if (FailTest.Nullable.MatcherOps.MλIsFail(Seq<SqlExpr, Db2Parser>(this, ref sf, (p, s2) => p.Expression(ref s2), AnsiSql.Parser.Tokens._COMMA, ref n, ref t, false, 1, int.MaxValue))) {
                    goto _2;
                }
                c.c.Sync();
                c.c.Commit();
                if (!c.c.MoveNext()) {
                    goto _1;
                }
                if (!(c.c.Value?.MλMatch(AnsiSql.Parser.Tokens._RPAR, this) ?? false)) {
                    MλFailed(c.c.Value);
                    goto _1;
                }
                MλMatched(c.c.Value);
                RPAR = c.c.Value;
                c.c.Save();
                avail &= ~1U;
                // _1N_2 keeps the partition value from before the attempt, so the fallback at _0
                // can restore it into _1N_3, which is the value passed to the factory.
                _1N_2 = _1N_3;
                c.c.Save();
                onDBPartitionNums = OnDBPartitionsClause(c.c.CreateFragment());
                if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(onDBPartitionNums)) {
                    c.c.Rollback();
                    goto _0;
                }
                c.c.Sync();
                c.c.Commit();
                _1N_3 = onDBPartitionNums;
                goto _3;
            }
            _0:
            if ((avail & 1U) == 0) {
                avail |= 1U;
                c.c.Restore();
                _1N_3 = _1N_2;
                goto _3;
            }
            c.c.Rollback();
            _1:
            c.c.Reset(ir);
            goto _end_;
            _2:
            c.c.Rollback();
            goto _1;
            _3:
                c.c.SyncParent();
            return CreateSystemContainer( USING, LPAR, n, t, RPAR, _1N_3);
            _end_:
            return null;
        }
        #endregion
        #region StorageGroup -> USING STOGROUP Name
        /// <summary>
        /// Matches USING, then STOGROUP, then a name, all of them required. Running out of tokens
        /// at either keyword falls through to _end_, and so does a mismatch, so any missing part
        /// returns null.
        /// </summary>
        protected virtual Db2StorageGroup StorageGroup(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            int ir = 0; Token USING = null;
            Token STOGROUP = null;
            SqlName name = null;
            SqlName _0N_1 = null;
            if (s.MλAlloc(ref c)) {
                ir = c.c.RootIndex;
                if (c.c.MoveNext()) {
                    if (!(c.c.Value?.MλMatch(AnsiSql.Parser.Tokens._USING, this) ?? false)) {
                        MλFailed(c.c.Value);
                        goto _end_;
                    }
                    MλMatched(c.c.Value);
                    USING = c.c.Value;
                    if (c.c.MoveNext()) {
                        if (!(c.c.Value?.MλMatch(Tokens._STOGROUP, this) ?? false)) {
                            MλFailed(c.c.Value);
                            goto _end_;
                        }
                        MλMatched(c.c.Value);
                        STOGROUP = c.c.Value;
                        c.c.Save();
                        Fragment<Token> f = c.c.CreateFragment();
                        name = Name(ref f);
                        if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(name)) {
                            c.c.Rollback();
                            goto _end_;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        _0N_1 = name;
                        goto _0;
                    }
                }
            }
            _end_:
            c.c.Reset(ir);
            goto _end___;
            _0:
                c.c.SyncParent();
            return CreateStorageGroup( USING, STOGROUP, _0N_1);
            _end___:
            return null;
        }
        #endregion
        #region SizeAttributes -> [Autoresize] [InitialSize] [IncreaseSize] [Maxsize]
        /// <summary>
        /// Tries each of the four optional size parts once, in the fixed order Autoresize,
        /// InitialSize, IncreaseSize, MaxSize. Each part has its own avail bit: 0b1000, 0b100, 0b10
        /// and 0b1. A part that fails is restored at its _r label, and parsing goes on with the
        /// next part. The rule succeeds only if at least one part was found.
        /// </summary>
        protected virtual Db2SizeAttributes SizeAttributes(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            uint avail = 0;
            int ir = 0;
            int _2off_22 = 0;
            Db2Autoresize _0N_1 = default;
            Db2Autoresize n = null;
            Db2InitialSize _1N_2 = default;
            Db2InitialSize t = null;
            Db2IncreaseSize _2N_3 = default;
            Db2IncreaseSize m = null;
            Slice<Token> _3Shard_4 = default;
            Db2Maxsize _3N_5 = default;
            Db2Maxsize o = null;
            // These copies hold the value each part had before its attempt. The _r labels copy
            // them back when that part fails.
            Db2Maxsize _4N_6 = _3N_5; Db2IncreaseSize _5N_7 = _2N_3; Db2InitialSize _6N_8 = _1N_2; Db2Autoresize _7N_9 = _0N_1;
            if (!s.MλAlloc(ref c))
                goto _r3;
            ir = c.c.RootIndex;
            // Each part takes two checkpoints. The inner one is rolled back when the sub-rule
            // fails. The outer one is the point its _r label restores to.
            c.c.Save();
            avail &= ~0b1000U; _7N_9 = _0N_1;
            c.c.Save();
            n = Autoresize(c.c.CreateFragment());
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n)) {
                c.c.Rollback();
                goto _r0;
            }
            c.c.Sync();
            c.c.Commit();
            _0N_1 = n;
            _0:
            c.c.Save();
            avail &= ~0b100U; _6N_8 = _1N_2;
            c.c.Save();
            t = InitialSize(c.c.CreateFragment());
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(t)) {
                c.c.Rollback();
                goto _r1;
            }
            c.c.Sync();
            c.c.Commit();
            _1N_2 = t;
            _1:
            c.c.Save();
            avail &= ~0b10U; _5N_7 = _2N_3;
            c.c.Save();
            m = IncreaseSize(c.c.CreateFragment());
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(m)) {
                c.c.Rollback();
                goto _r2;
            }
            c.c.Sync();
            c.c.Commit();
            _2N_3 = m;
            _2:
            _2off_22 = c.c.RootIndex + 1;
            c.c.Save();
            avail &= ~1U; _4N_6 = _3N_5;
            c.c.Save();
            o = MaxSize(c.c.CreateFragment());
            if (FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(o)) {
                c.c.Rollback();
                goto _r3;
            }
            c.c.Sync();
            c.c.Commit();
            _3N_5 = o;
            _3:
            c.c.CreateSlice( _2off_22, ref _3Shard_4);

            // When all four parts are null, control falls into the _r chain with every bit already
            // set. Each level then rolls back one outer checkpoint, four in total, before Reset
            // and a null result. For example, when only InitialSize matches, _1N_2 is non-null, so
            // the rule succeeds with the other three parts null.
            if(_0N_1 != null || _1N_2 != null || _2N_3 != null || _3N_5 != null) {
                goto _4;
            }
            _r3:
            if ((avail & 0b1U) == 0) {
                avail |= 1U;
                c.c.Restore(); _3N_5 = _4N_6;
                goto _3;
            }
            c.c.Rollback();
            _r2:
            if ((avail & 0b10U) == 0) {
                avail |= 0b10U;
                c.c.Restore(); _2N_3 = _5N_7;
                goto _2;
            }
            c.c.Rollback();
            _r1:
            if ((avail & 0b100U) == 0) {
                avail |= 0b100U;
                c.c.Restore(); _1N_2 = _6N_8;
                goto _1;
            }
            c.c.Rollback();
            _r0:
            if ((avail & 0b1000U) == 0) {
                avail |= 0b1000U;
                c.c.Restore(); _0N_1 = _7N_9;
                goto _0;
            }
            c.c.Rollback();
            c.c.Reset(ir);
            goto _end___;
            _4:
                c.c.SyncParent();
            return CreateSizeAttributes( _0N_1, _1N_2, _2N_3, _3N_5);
            _end___:
            return null;
        }
        #endregion
        #region Autoresize -> AUTORESIZE NO|YES
        /// <summary>
        /// Matches AUTORESIZE followed by NO or YES, and stores whichever of the two matched in
        /// YESNO. "AUTORESIZE YES" first fails on NO, then matches YES on the same token.
        /// </summary>
        protected virtual Db2Autoresize Autoresize(in Fragment<Token> s) {
            CursorForFragment<Token> c = default;
            uint avail = 0;
            int ir = 0;
            Token AUTORESIZE = null;
            Token _0N_1 = null;
            Token YESNO = _0N_1;
            if (!s.MλAlloc(ref c))
                goto _start_end;
            ir = c.c.RootIndex;
            if (!c.c.MoveNext()) {
                goto _end_;
            }
            if (!(c.c.Value?.MλMatch(Tokens._AUTORESIZE, this) ?? false)) {
                MλFailed(c.c.Value);
                goto _end_;
            }
            MλMatched(c.c.Value);
            AUTORESIZE = c.c.Value;
            // If no token follows AUTORESIZE, the rule fails before any checkpoint is taken, so it
            // resets without a Rollback.
            if (!c.c.MoveNext()) {
                goto _end_;
            }
            c.c.Save();
            avail &= ~1U;
            // As in ContainerItem, a failed first alternative jumps to _0 without moving the
            // cursor, so YES is tested against the same token.
            if (!(c.c.Value?.MλMatch(AnsiSql.Parser.Tokens._NO, this) ?? false)) {
                MλFailed(c.c.Value);
                goto _0;
            }
            MλMatched(c.c.Value);
            // NO and YES share this label, which records the matched token as the flag value.
            YES:
            YESNO = c.c.Value;
            goto _1;
            _0:
            if ((avail & 1U) == 0) {
                avail |= 1U;
                if (c.c.Value?.MλMatch(Tokens._YES, this) ?? false) {
                    MλMatched(c.c.Value);
                    goto YES;
                }
                MλFailed(c.c.Value);
            }
            // Neither NO nor YES matched: the checkpoint taken before the choice is rolled back,
            // and the rule fails.
            c.c.Rollback();
            _end_:
            c.c.Reset(ir);
            goto _end___;
            _start_end:
            c.c.Restore();
            goto _0;
            _1:
                c.c.SyncParent();
            return CreateAutoresize( AUTORESIZE, YESNO);
            _end___:
            return null;
        }
        #endregion
    }
}
