/*
 * Parsing routines for DROP column and table elements, ADD table elements, drop options, drop
 * behaviors and SET SESSION statements, all as part of SqlParser. Each routine allocates a cursor
 * over the token fragment it receives and records the cursor's root index. Each sub-rule is
 * wrapped in Save, a call on a new fragment, then Sync and Commit on success or Rollback on
 * failure. On success a routine calls SyncParent and builds its node through a Create factory;
 * otherwise it resets to the recorded index and returns null. Optional elements are tracked as
 * bits in __q, so a later failure can retry with the most recent optional element left out, and
 * ordered-choice routines return the first alternative that succeeds.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;

namespace Miberia.AnsiSql.Parser
{
    public partial class SqlParser : BaseParser<SqlSource>, ISqlParser
    {
        #region DROP TABLE
        /// <summary>
        /// Parses an optional COLUMN keyword, an optional IfNotExists clause, a required Name and a
        /// required DropBehavior, returning null when no combination lets the required parts match.
        /// Combinations are tried in this order: both optional parts, COLUMN only, IfNotExists
        /// only, then neither.
        /// </summary>
        protected virtual SqlDropColumnDefinition DropColumnDefinition(in Fragment<Token> s)
        {
            CursorForFragment<Token> p = default;

            // Bit 0x2 set means COLUMN has been skipped and bit 0x1 set means IfNotExists has been
            // skipped; a set bit stops the failure path from retrying that element again.
            uint __q = 0;
            // Root index at entry, used by the final Reset when every combination has failed.
            int __r = 0;
            Token t = null;
            SqlIfNotExists u = null;
            SqlIfNotExists v = null;
            SqlName w = null;
            SqlName x = null;
            SqlDropBehavior y = null;
            SqlDropBehavior z = null;
            // __f and __g snapshot v and t before each optional attempt, so a retry that skips the
            // element puts the earlier value back.
            SqlIfNotExists __f = v;
            Token __g = t;

            if (!s.MλAlloc(ref p)) goto __l_2;
            __r = p.c.RootIndex;
            // Save point for the COLUMN attempt; __l_3 either Restores it to retry without COLUMN
            // or Rolls it back when giving up.
            p.c.Save();

            // With no token left, COLUMN counts as already skipped, so the failure path will not
            // retry it, and parsing goes on at __l_0.
            if (!p.c.MoveNext())
            { __q |= 0x2u; goto __l_0; }
            __q &= unchecked(~0x2u);
            __g = t;

            // A mismatch jumps to __l_3, which retries with COLUMN left out; for tokens "c
            // CASCADE", COLUMN fails on "c", bit 0x2 is set, and t is reset from __g to null
            // before parsing resumes at __l_0.
            if (!(p.c.Value?.MλMatch<RObjectType>(Tokens._COLUMN, this, default(RObjectType)) ?? false))
            {
                this.MλFailed(p.c.Value);
                goto __l_3;
            }

            this.MλMatched(p.c.Value);
            t = p.c.Value;

        __l_0:;

            // Every arrival at __l_0, including the retry after COLUMN is dropped, clears bit 0x1,
            // so IfNotExists gets a fresh try in the new combination.
            p.c.Save();
            __q &= unchecked(~0x1u);
            __f = v;

            p.c.Save();

            Fragment<Token> __7;

            __7 = p.c.CreateFragment();
            // IfNotExists parses a new fragment taken at the cursor; on failure its save point is
            // rolled back and __l_2 decides whether to retry without it.
            u = @IfNotExists(__7);

            if (u.MλIsFail())
            {
                p.c.Rollback();
                goto __l_2;
            }

            p.c.Sync();
            p.c.Commit();

            v = u;

        // Name and DropBehavior are required; a failure of either goes to __l_2 and backtracks
        // through the optional parts instead of failing at once.
        __l_1:;

            p.c.Save();

            Fragment<Token> __8;

            __8 = p.c.CreateFragment();
            w = @Name(__8);

            if (w.MλIsFail())
            {
                p.c.Rollback();
                goto __l_2;
            }

            p.c.Sync();
            p.c.Commit();

            x = w;

            p.c.Save();

            Fragment<Token> __9;

            __9 = p.c.CreateFragment();
            y = @DropBehavior(__9);

            if (y.MλIsFail())
            {
                p.c.Rollback();
                goto __l_2;
            }

            p.c.Sync();
            p.c.Commit();

            z = y;

            goto __l_4;

        __l_2:;

            // First failure with IfNotExists included: mark it skipped, Restore the cursor, put v
            // back from __f and reparse from Name.
            if ((__q & 0x1u) == 0)
            {
                __q |= 0x1u;
                p.c.Restore();
                v = __f;
                goto __l_1;
            }

            // IfNotExists was already skipped, so this save point is abandoned and control falls
            // through to the COLUMN level.
            p.c.Rollback();

        __l_3:;

            // If COLUMN has not been skipped yet, everything after it is retried without it;
            // otherwise every combination has failed.
            if ((__q & 0x2u) == 0)
            {
                p.c.Restore();
                __q |= 0x2u;
                t = __g;
                goto __l_0;
            }

            p.c.Rollback();
            p.c.Reset( __r);
            goto __l_5;

        __l_4:;

            p.c.SyncParent();
            // t or v is null where its optional part was skipped, and CreateDropColumnDefinition
            // receives that null.
            return CreateDropColumnDefinition(t, v, x, z);

        __l_5:;

            return null;
        }

        /// <c>SqlAddTableElement</c> = <c>ADD</c> [ <c>ColumnKeyword</c> ]
        /// [ " <c>(</c> " ]
        /// <c>AddColumnElement</c>
        /// + " <c>,</c> " +1
        /// [ " <c>)</c> " ] .
        protected virtual SqlAddTableElement AddTableElementDefinition(in Fragment<Token> s)
        {
            CursorForFragment<Token> p = default;

            // Bit 0x4 marks ColumnKeyword as skipped, bit 0x2 marks "(" as skipped and bit 0x1
            // marks ")" as skipped.
            uint __q = 0;
            // __s is the root index at entry for the final Reset; __r is the slice start computed
            // after the element list.
            int __r = 0, __s = 0;
            Token t = null;
            SqlColumnKeyword u = null;
            SqlColumnKeyword v = null;
            Token h = null;
            IList<SqlAddColumnElement> w = null;
            IList<Token> x = null;
            Slice<Token> y = default;
            Token z = null;
            // __a, __b and __c snapshot z, h and v before the ")", "(" and ColumnKeyword attempts,
            // so a retry restores them.
            Token __a = z;
            Token __b = h;
            SqlColumnKeyword __c = v;

            if (!s.MλAlloc(ref p)) goto __l_3;
            __s = p.c.RootIndex;

            // ADD is required and comes before any save point, so a missing or mismatched token
            // goes straight to __l_6, which only resets the cursor.
            if (!p.c.MoveNext())
            { goto __l_6; }

            if (!(p.c.Value?.MλMatch<RObjectType>(Tokens._ADD, this, default(RObjectType)) ?? false))
            {
                this.MλFailed(p.c.Value);
                goto __l_6;
            }

            this.MλMatched(p.c.Value);
            t = p.c.Value;

            p.c.Save();
            // Clearing bit 0x4 lets a later failure retry the rule without ColumnKeyword.
            __q &= unchecked(~0x4u);

            __c = v;

            p.c.Save();

            Fragment<Token> __d;

            __d = p.c.CreateFragment();
            u = @ColumnKeyword(__d);

            if (u.MλIsFail())
            {
                p.c.Rollback();
                goto __l_5;
            }

            p.c.Sync();
            p.c.Commit();

            v = u;

        __l_0:;

            p.c.Save();

            // End of input where "(" could appear counts as a skip: bit 0x2 is set and the list is
            // parsed from __l_1.
            if (!p.c.MoveNext())
            { __q |= 0x2u; goto __l_1; }
            // Bit 0x2 is cleared on every pass through __l_0, including after ColumnKeyword is
            // dropped, so "(" is tried again in each combination.
            __q &= unchecked(~0x2u);
            __b = h;

            if (!(p.c.Value?.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType)) ?? false))
            {
                this.MλFailed(p.c.Value);
                goto __l_4;
            }

            this.MλMatched(p.c.Value);
            h = p.c.Value;

        __l_1:;

            p.c.Save();

            Fragment<Token> __e;

            __e = p.c.CreateFragment();
            // base.Seq parses one or more AddColumnElement items separated by COMMA (minimum 1,
            // maximum int.MaxValue), filling w with the elements and x with a token list.
            if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail(base.Seq<SqlAddColumnElement, SqlParser>(this, ref __e, (p2, s2) => p2.AddColumnElement(s2), Tokens._COMMA, ref w, ref x, false, 1, int.MaxValue)))
            {
                // A failed list goes to __l_7, which rolls back the list's save point and
                // continues at __l_4, passing over the ")" level that was never reached.
                goto __l_7;
            }

            p.c.Sync();
            p.c.Commit();

            // The slice start is one past the cursor's current root index.
            __r = p.c.RootIndex + 1;

            p.c.Save();

            // End of input where ")" could appear counts as skipping it, via bit 0x1.
            if (!p.c.MoveNext())
            { __q |= 0x1u; goto __l_2; }
            __q &= unchecked(~0x1u);
            __a = z;

            if (!(p.c.Value?.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType)) ?? false))
            {
                this.MλFailed(p.c.Value);
                goto __l_3;
            }

            this.MλMatched(p.c.Value);
            z = p.c.Value;

        __l_2:;

            p.c.CreateSlice( __r, ref y);

            // Parentheses must balance, with both present or both absent. For "ADD a, b )", h is
            // null and z is ")", so __l_3 retries without ")", resets z from __a to null, and the
            // second check passes with both null.
            if (h is not null && z is not null
                || (h is null && z is null)) goto __l_8;

        __l_3:;

            // Backtracking runs from the innermost optional part outward: ")", then "(", then
            // ColumnKeyword. Each level retries once with its element skipped, and otherwise rolls
            // back and falls through to the next level.
            if ((__q & 0x1u) == 0)
            {
                p.c.Restore();
                __q |= 0x1u;
                z = __a;
                goto __l_2;
            }

            p.c.Rollback();

        __l_4:;

            if ((__q & 0x2u) == 0)
            {
                p.c.Restore();
                __q |= 0x2u;
                h = __b;
                goto __l_1;
            }

            p.c.Rollback();

        __l_5:;

            // Retrying without ColumnKeyword resumes at __l_0, so "(" and ")" are tried again in
            // that combination.
            if ((__q & 0x4u) == 0)
            {
                __q |= 0x4u;
                p.c.Restore();
                v = __c;
                goto __l_0;
            }

            p.c.Rollback();

        __l_6:;

            // All combinations failed; the cursor returns to the entry index and the result is
            // null.
            p.c.Reset(__s);
            goto __l_9;

        __l_7:;

            p.c.Rollback();
            goto __l_4;

        __l_8:;

            p.c.SyncParent();
            // h and z are null when the list was written without parentheses.
            return CreateAddTableElementDefinition(t, v, h, w, x, z);

        __l_9:;

            return null;
        }

        /// <c>SqlAddColumnElement</c> =
        /// 1 <c>TablePeriodDefinition</c> ^
        /// 2 <c>AddColumnTableConstraintDefinition</c> ^
        /// <c>ColumnDefinition</c> .
        protected virtual SqlAddColumnElement AddColumnElement(in Fragment<Token> s)
        {
            CursorForFragment<Token> p = default;

            int __i = 0;
            SqlTablePeriodDefinition u = null;
            SqlTablePeriodDefinition v = null;

            // Each alternative reallocates the cursor from s and records its root index. A failed
            // alternative has its save point rolled back and the cursor reset to that index before
            // the next one is tried.
            if (s.MλAlloc(ref p))
            {
                __i = p.c.RootIndex;

                p.c.Save();
                var __3 = this.TablePeriodDefinition(p.c.CreateFragment());
                if (__3.MλIsFail())
                {
                    p.c.Rollback();
                }
                else
                {
                    p.c.Sync();
                    p.c.Commit();

                    v = __3;
                    goto __l_0;
                }
            }

            p.c.Reset(__i);
            goto __l_1;

        __l_0:;

            p.c.SyncParent();
            // The period definition is wrapped into an SqlAddColumnElement.
            return CreateAddColumnTableElement(v);

        __l_1:;

            SqlAddColumnElement w = null;
            SqlAddColumnElement x = null;

            if (s.MλAlloc(ref p))
            {
                __i = p.c.RootIndex;

                p.c.Save();
                var __4 = this.AddColumnTableConstraintDefinition(p.c.CreateFragment());
                if (__4.MλIsFail())
                {
                    p.c.Rollback();
                }
                else
                {
                    p.c.Sync();
                    p.c.Commit();

                    x = __4;
                    goto __l_2;
                }
            }

            p.c.Reset(__i);
            goto __l_3;

        __l_2:;

            p.c.SyncParent();
            // Returned without wrapping, since AddColumnTableConstraintDefinition already yields
            // an SqlAddColumnElement.
            return x;

        __l_3:;

            SqlColumnDefinition y = null;
            SqlColumnDefinition z = null;

            if (s.MλAlloc(ref p))
            {
                __i = p.c.RootIndex;

                p.c.Save();
                // ColumnDefinition is tried last and is called with false as its second argument.
                var __5 = this.ColumnDefinition(p.c.CreateFragment(), false);
                if (__5.MλIsFail())
                {
                    p.c.Rollback();
                }
                else
                {
                    p.c.Sync();
                    p.c.Commit();

                    z = __5;
                    goto __l_4;
                }
            }

            p.c.Reset(__i);
            goto __l_5;

        __l_4:;

            p.c.SyncParent();
            return CreateAddColumnTableElement(z);

        __l_5:;

            // Null when none of the three alternatives matched.
            return null;
        }

        /// <c>SqlAddColumnElement</c> =
        /// <c>TableConstraintDefinition</c> .
        protected virtual SqlAddColumnElement AddColumnTableConstraintDefinition(in Fragment<Token> s)
        {
            CursorForFragment<Token> p = default;

            int __j = 0;
            SqlTableConstraintDefinition u = null;
            SqlTableConstraintDefinition v = null;

            if (s.MλAlloc(ref p))
            {
                __j = p.c.RootIndex;

                p.c.Save();
                // The single alternative wraps the TableConstraintDefinition result with
                // CreateAddColumnTableElement, so it matches the node type of the other
                // AddColumnElement results.
                var __6 = this.TableConstraintDefinition(p.c.CreateFragment());
                if (__6.MλIsFail())
                {
                    p.c.Rollback();
                }
                else
                {
                    p.c.Sync();
                    p.c.Commit();

                    v = __6;
                    goto __l_0;
                }
            }

            p.c.Reset(__j);
            goto __l_1;

        __l_0:;

            p.c.SyncParent();
            return CreateAddColumnTableElement(v);

        __l_1:;

            return null;
        }

        /// <c>SqlDropTableElement</c> =
        /// 1 <c>DropTablePeriodDefinition</c> ^
        /// 2 <c>DropTableConstraintDefinition</c> ^
        /// 3 <c>DropSystemVersioningClause</c> ^
        /// <c>DropColumnDefinition</c> .
        protected virtual SqlDropTableElement DropTableElement(in Fragment<Token> s)
        {
            CursorForFragment<Token> p = default;

            int __k = 0;
            SqlDropTablePeriodDefinition u = null;
            SqlDropTablePeriodDefinition v = null;

            // Four alternatives are tried in fixed order and the first success is returned
            // unwrapped, so input matched by an earlier alternative never reaches the later ones.
            if (s.MλAlloc(ref p))
            {
                __k = p.c.RootIndex;

                p.c.Save();
                var __7 = this.DropTablePeriodDefinition(p.c.CreateFragment());
                if (__7.MλIsFail())
                {
                    p.c.Rollback();
                }
                else
                {
                    p.c.Sync();
                    p.c.Commit();

                    v = __7;
                    goto __l_0;
                }
            }

            // Reached when allocation fails or DropTablePeriodDefinition fails; the next
            // alternative starts from the recorded index.
            p.c.Reset(__k);
            goto __l_1;

        __l_0:;

            p.c.SyncParent();
            return v;

        __l_1:;

            SqlDropTableConstraintDefinition w = null;
            SqlDropTableConstraintDefinition x = null;

            if (s.MλAlloc(ref p))
            {
                __k = p.c.RootIndex;

                p.c.Save();
                var __8 = this.DropTableConstraintDefinition(p.c.CreateFragment());
                if (__8.MλIsFail())
                {
                    p.c.Rollback();
                }
                else
                {
                    p.c.Sync();
                    p.c.Commit();

                    x = __8;
                    goto __l_2;
                }
            }

            p.c.Reset(__k);
            goto __l_3;

        __l_2:;

            p.c.SyncParent();
            return x;

        __l_3:;

            SqlDropSystemVersioningClause y = null;
            SqlDropSystemVersioningClause z = null;

            if (s.MλAlloc(ref p))
            {
                __k = p.c.RootIndex;

                p.c.Save();
                var __9 = this.DropSystemVersioningClause(p.c.CreateFragment());
                if (__9.MλIsFail())
                {
                    p.c.Rollback();
                }
                else
                {
                    p.c.Sync();
                    p.c.Commit();

                    z = __9;
                    goto __l_4;
                }
            }

            p.c.Reset(__k);
            goto __l_5;

        __l_4:;

            p.c.SyncParent();
            return z;

        __l_5:;

            SqlDropColumnDefinition __0 = null;
            SqlDropColumnDefinition __1 = null;

            if (s.MλAlloc(ref p))
            {
                __k = p.c.RootIndex;

                p.c.Save();
                // DropColumnDefinition is the last alternative; if it fails too, the result is
                // null.
                var __2 = this.DropColumnDefinition(p.c.CreateFragment());
                if (__2.MλIsFail())
                {
                    p.c.Rollback();
                }
                else
                {
                    p.c.Sync();
                    p.c.Commit();

                    __1 = __2;
                    goto __l_6;
                }
            }

            p.c.Reset(__k);
            goto __l_7;

        __l_6:;

            p.c.SyncParent();
            return __1;

        __l_7:;

            return null;
        }

        /// <c>SqlDropTableOption</c> =
        /// 1 <c>PURGE</c> ^
        /// 2 FORCE ^
        /// 3 <c>DropBehavior</c> .
        protected virtual ISqlDropTableOption DropTableOption(in Fragment<Token> s)
        {
            CursorForFragment<Token> p = default;

            int __l = 0;
            Token u = null;

            // Allocates the cursor, records the root index, reads one token and matches PURGE. Any
            // failure falls through to the Reset below, with no save point to roll back.
            if (s.MλAlloc(ref p))
            { __l = p.c.RootIndex; if (p.c.MoveNext()) { if (!(p.c.Value?.MλMatch<RObjectType>(Tokens._PURGE, this, default(RObjectType)) ?? false)) { this.MλFailed(p.c.Value); } else { this.MλMatched(p.c.Value); u = p.c.Value; goto __l_0; } } }
            p.c.Reset( __l);
            goto __l_1;

        __l_0:;

            p.c.SyncParent();

            return CreatePurgeDropOption(u);

        __l_1:;

            Token v = null;

            // FORCE is tried the same way, only after PURGE failed and the cursor was reset.
            if (s.MλAlloc(ref p))
            { __l = p.c.RootIndex; if (p.c.MoveNext()) { if (!(p.c.Value?.MλMatch<RObjectType>(Tokens._FORCE, this, default(RObjectType)) ?? false)) { this.MλFailed(p.c.Value); } else { this.MλMatched(p.c.Value); v = p.c.Value; goto __l_2; } } }
            p.c.Reset( __l);
            goto __l_3;

        __l_2:;

            p.c.SyncParent();

            return CreateForceDropOption(v);

        __l_3:;

            SqlDropBehavior w = null;
            SqlDropBehavior x = null;

            if (s.MλAlloc(ref p))
            {
                __l = p.c.RootIndex;

                p.c.Save();
                // A DropBehavior result is returned directly as the ISqlDropTableOption.
                var __0 = this.DropBehavior(p.c.CreateFragment());
                if (__0.MλIsFail())
                {
                    p.c.Rollback();
                }
                else
                {
                    p.c.Sync();
                    p.c.Commit();

                    x = __0;
                    goto __l_4;
                }
            }

            p.c.Reset(__l);
            goto __l_5;

        __l_4:;

            p.c.SyncParent();
            return x;

        __l_5:;

            return null;
        }

        /// <c>SqlDropBehavior</c> =
        /// <c>DropBehavior</c> .
        protected virtual SqlDropBehavior DropBehavior(in Fragment<Token> s)
        {
            CursorForFragment<Token> p = default;

            int __m = 0;
            SqlDropBehavior u = null;
            SqlDropBehavior v = null;

            if (s.MλAlloc(ref p))
            {
                __m = p.c.RootIndex;

                p.c.Save();
                // Delegates with isEnableRecovery false, so calls through this overload never
                // reach the recovery branch of the two-argument overload.
                var __3 = this.DropBehavior(p.c.CreateFragment(), false);
                if (__3.MλIsFail())
                {
                    p.c.Rollback();
                }
                else
                {
                    p.c.Sync();
                    p.c.Commit();

                    v = __3;
                    goto __l_0;
                }
            }

            p.c.Reset(__m);
            goto __l_1;

        __l_0:;

            p.c.SyncParent();
            return v;

        __l_1:;

            return null;
        }

        /// <c>SqlDropBehavior</c> =
        /// 1 <c>CASCADE</c> ^
        /// 2 <c>RESTRICT</c> ^
        /// <c>SqlCascadeDropBehavior</c> .
        protected virtual SqlDropBehavior DropBehavior(in Fragment<Token> s, bool isEnableRecovery)
        {
            CursorForFragment<Token> p = default;

            int __n = 0;
            Token u = null;

            // CASCADE is tried first from a freshly allocated cursor.
            if (s.MλAlloc(ref p))
            { __n = p.c.RootIndex; if (p.c.MoveNext()) { if (!(p.c.Value?.MλMatch<RObjectType>(Tokens._CASCADE, this, default(RObjectType)) ?? false)) { this.MλFailed(p.c.Value); } else { this.MλMatched(p.c.Value); u = p.c.Value; goto __l_0; } } }
            p.c.Reset( __n);
            goto __l_1;

        __l_0:;

            p.c.SyncParent();

            return CreateCascadeDropBehavior(u);

        __l_1:;

            Token __0 = null;

            // RESTRICT is tried only after CASCADE failed and the cursor was reset.
            if (s.MλAlloc(ref p))
            { __n = p.c.RootIndex; if (p.c.MoveNext()) { if (!(p.c.Value?.MλMatch<RObjectType>(Tokens._RESTRICT, this, default(RObjectType)) ?? false)) { this.MλFailed(p.c.Value); } else { this.MλMatched(p.c.Value); __0 = p.c.Value; goto __l_2; } } }
            p.c.Reset( __n);
            goto __l_3;

        __l_2:;

            p.c.SyncParent();

            return CreateRestrictDropBehavior(__0);

        __l_3:;

            SqlCascadeDropBehavior   __1 = null;
            SqlCascadeDropBehavior   __2 = null;

            // Recovery runs only when the flag is true. It calls base.TryRecover with the original
            // fragment s, BeforeDropBehavior and SqlCascadeDropBehavior.Factory, and returns a
            // non-fail result without calling SyncParent.
            if (isEnableRecovery) {
                __1 = base.TryRecover<SqlCascadeDropBehavior  >(in s, BeforeDropBehavior, SqlCascadeDropBehavior  .Factory);
            if (!__1.MλIsFail()) { __2 = __1; return __2; } }

            // Null when neither keyword matched and recovery was off or failed.
            return null;
        }
        #endregion

        #region SET Session or Global
        /// <c>SqlSetSessionAbstract</c> =
        /// <c>SetSession</c> <c>SetSessionStatements</c> .
        protected virtual ISqlTopLevelStatement SetStatement(in Fragment<Token> s)
        {
            CursorForFragment<Token> p = default;

            int __l = 0;
            SqlSetSessionAbstract u = null;
            SqlSetSessionAbstract v = null;
            ISqlTopLevelStatement w = null;
            ISqlTopLevelStatement x = null;

            // SetSession must succeed before SetSessionStatements is tried. The parsed header v is
            // handed to SetSessionStatements together with a fragment taken after it.
            if (s.MλAlloc(ref p))
            {
                __l = p.c.RootIndex;

                p.c.Save();
                var __3 = this.SetSession(p.c.CreateFragment());
                if (__3.MλIsFail())
                {
                    p.c.Rollback();
                }
                else
                {
                    p.c.Sync();
                    p.c.Commit();

                    v = __3;

                    p.c.Save();
                    var __4 = this.SetSessionStatements(v, p.c.CreateFragment());
                    if (__4.MλIsFail())
                    {
                        p.c.Rollback();
                    }
                    else
                    {
                        p.c.Sync();
                        p.c.Commit();

                        x = __4;
                        goto __l_0;
                    }
                }
            }
            // Reached on allocation failure or when either step fails; only the failing step's
            // save point was rolled back, and then the cursor is reset to the index recorded at
            // entry.
            p.c.Reset( __l);
            goto __l_1;

        __l_0:;

            p.c.SyncParent();
            // The result is the statement from SetSessionStatements, not the SetSession header.
            return x;

        __l_1:;

            return null;
        }

        /// <summary>
        /// Matches SET followed by SESSION and passes both tokens to CreateSetSession.
        /// </summary>
        protected virtual SqlSetSessionAbstract SetSession(in Fragment<Token> s)
        {
            CursorForFragment<Token> p = default;

            int __l = 0;
            Token v = null;
            Token w = null;

            // The keywords are matched in one nested chain, so any missing token or mismatch falls
            // through to the Reset and returns null; for "SET GLOBAL", SET matches and the chain
            // then fails on the second token.
            if (s.MλAlloc(ref p))
            { __l = p.c.RootIndex; if (p.c.MoveNext()) { if (!(p.c.Value?.MλMatch<RObjectType>(Tokens._SET, this, default(RObjectType)) ?? false)) { this.MλFailed(p.c.Value); } else { this.MλMatched(p.c.Value); v = p.c.Value; if (p.c.MoveNext()) { if (!(p.c.Value?.MλMatch<RObjectType>(Tokens._SESSION, this, default(RObjectType)) ?? false)) { this.MλFailed(p.c.Value); } else { this.MλMatched(p.c.Value); w = p.c.Value; goto __l_0; } } } } }
            p.c.Reset( __l);
            goto __l_1;

        __l_0:;

            p.c.SyncParent();

            return CreateSetSession(v, w);

        __l_1:;

            return null;
        }
        #endregion

    }
}
