/*
 * Parses the partitioning option of a DB2 CREATE TABLE statement by hand-unrolled backtracking
 * over a token cursor. The entry method accepts PARTITION or PART followed by BY. It passes both
 * keyword tokens to an ordered choice between a SIZE form and a range form, and the range form
 * reads a parenthesized list of order directions and a parenthesized list of partition elements.
 * Each method allocates a cursor from its fragment and marks positions with Save. On success it
 * commits and calls SyncParent; on failure it rolls back or restores, resets to its root index and
 * returns null. Bits in the local l record which alternatives have been tried, so jumping back to
 * an earlier label cannot loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.Tools.Parser;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.DB2.Sql.Ast;
using MatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableMatcherOps = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using SqlTokens = Miberia.AnsiSql.Parser.Tokens;
namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser : SqlParser
    {
        /// <summary>
        /// Entry point. The first token must be PARTITION or, on the second try, PART, and BY must
        /// follow; the rest goes to PartitioningOptionValue with both keyword tokens. It returns
        /// null after resetting to the root index p when no token is left, neither keyword fits, BY
        /// is missing or the value fails.
        /// </summary>
        protected virtual ISqlCreateTableOption PartitioningOptionClause(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            // Bit 1 of l records that the PART alternative has already been tried, so the jump
            // from L2 back to L0 can happen at most once.
            uint l = 0;
            int p = default;
            Zenletia.Parsers.Coco.Token r = default;
            Zenletia.Parsers.Coco.Token t = default;
            ISqlCreateTableOption w = default;
            ISqlCreateTableOption q = default;
            if (!s.MλAlloc(ref c)) goto L1;
            p = c.c.RootIndex;
            // With no token there is nothing saved yet, so L3 only resets to p before returning
            // null.
            if (!c.c.MoveNext()) goto L3;
            // This saved point is what L1 restores before PART is tried, and what is discarded
            // once both keywords have failed.
            c.c.Save();
            l &= ~(uint)1;
            if (!(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._PARTITION, this, default(RObjectType))))
            {
                MλFailed(c.c.Value);
                goto L2;
            }
            MλMatched(c.c.Value);
        L0:
            r = c.c.Value;
            if (c.c.MoveNext())
            {
                if (!(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._BY, this, default(RObjectType))))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    t = c.c.Value;
                    c.c.Save();
                    // The child parses its own fragment. A failure rolls back only what the child
                    // consumed and then falls into L1.
                    w = PartitioningOptionValue(r, t, c.c.CreateFragment());
                    if ((MatcherOps.MλIsFail(w)))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        // On success the save taken after BY is committed, and L4 calls SyncParent
                        // before handing the option back.
                        c.c.Sync();
                        c.c.Commit();
                        q = w;
                        goto L4;
                    }
                }
            }
        L1:
            c.c.Restore();
        L2:
            if ((l & 1) == 0)
            {
                l |= 1;
                if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._PART, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    goto L0;
                }
                else
                    MλFailed(c.c.Value);
            }
            // Both keyword alternatives are exhausted, so the saved point is discarded and the
            // cursor is reset to the root index.
            c.c.Rollback();
        L3:
            c.c.Reset(p);
            goto L5;
        L4:
            c.c.SyncParent();
            return q;
        L5:
            return null;
        }
        /// <summary>
        /// Ordered choice between two forms. PartitionBySize is tried first on a fresh cursor.
        /// PartitioningClause is tried only if that attempt fails, and the first success is
        /// returned, otherwise null. Both forms receive the PARTITION/PART and BY tokens unchanged
        /// so the built option can keep them.
        /// </summary>
        protected virtual ISqlCreateTableOption PartitioningOptionValue(Zenletia.Parsers.Coco.Token partitionToken, Zenletia.Parsers.Coco.Token byToken, in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int l = default;
            ISqlCreateTableOption p = default;
            ISqlCreateTableOption r = default;
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                c.c.Save();
                p = PartitionBySize(partitionToken, byToken, c.c.CreateFragment());
                if ((MatcherOps.MλIsFail(p)))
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
            // Rewinds the first cursor to its root index before the range form gets its own
            // allocation.
            c.c.Reset(l);
            goto L1;
        L0:
            c.c.SyncParent();
            return r;
        L1:
            ISqlCreateTableOption t = default;
            ISqlCreateTableOption w = default;
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                c.c.Save();
                t = PartitioningClause(partitionToken, byToken, c.c.CreateFragment());
                if ((MatcherOps.MλIsFail(t)))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    w = t;
                    goto L2;
                }
            }
            c.c.Reset(l);
            goto L3;
        L2:
            c.c.SyncParent();
            return w;
        L3:
            return null;
        }
        /// <summary>
        /// Range form: an optional RANGE keyword followed by a required RangePartitionSpec. RANGE
        /// is tried first. If RANGE is absent, or the spec fails after it, the cursor is restored
        /// and the spec is parsed again without RANGE. So r reaches CreatePartitioningClause either
        /// as the RANGE token or as its default.
        /// </summary>
        protected virtual ISqlCreateTableOption PartitioningClause(Zenletia.Parsers.Coco.Token partitionToken, Zenletia.Parsers.Coco.Token byToken, in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            // Bit 1 of l marks that the no-RANGE alternative is in use, which stops L1 from
            // retrying a second time.
            uint l = 0;
            int p = default;
            Zenletia.Parsers.Coco.Token r = default;
            Db2RangePartitionSpec t = default;
            Db2RangePartitionSpec w = default;
            // q holds r's default, so the fallback can clear r after RANGE had already been
            // matched.
            Zenletia.Parsers.Coco.Token q = r;
            if (!s.MλAlloc(ref c)) goto L1;
            p = c.c.RootIndex;
            c.c.Save();
            // Out of tokens: the RANGE attempt is skipped and the spec is tried directly, with bit
            // 1 already set.
            if (!c.c.MoveNext())
            {
                l |= 1;
            }
            else
            {
                l &= ~(uint)1;
                q = r;
                if (!(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._RANGE, this, default(RObjectType))))
                {
                    MλFailed(c.c.Value);
                    goto L1;
                }
                MλMatched(c.c.Value);
                r = c.c.Value;
            }
        L0:
            c.c.Save();
            t = RangePartitionSpec(c.c.CreateFragment());
            if ((MatcherOps.MλIsFail(t)))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                w = t;
                goto L2;
            }
        // On the first failure with bit 1 clear, the cursor is restored to before RANGE, r is
        // cleared and the spec is retried. A second failure rolls back, resets to p and returns
        // null.
        L1:
            if ((l & 1) == 0)
            {
                c.c.Restore();
                l |= 1;
                r = q;
                goto L0;
            }
            c.c.Rollback();
            c.c.Reset(p);
            goto L3;
        L2:
            c.c.SyncParent();
            // partitionToken and byToken pass through unchanged; r is RANGE or its default, and w
            // is the parsed spec.
            return CreatePartitioningClause(partitionToken, byToken, r, w);
        L3:
            return null;
        }
        /// <summary>
        /// SIZE form: the SIZE keyword is required, and EVERY followed by a literal is optional.
        /// The optional part is dropped when EVERY is absent, when the expression fails, or when
        /// the expression is not a SqlLiteralExpr. In that case the cursor is restored to just
        /// after SIZE, and the option is built with the EVERY token and the literal at their
        /// defaults.
        /// </summary>
        protected virtual ISqlCreateTableOption PartitionBySize(Zenletia.Parsers.Coco.Token partitionToken, Zenletia.Parsers.Coco.Token byToken, in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            uint l = 0;
            int p = default;
            Zenletia.Parsers.Coco.Token r = default;
            Zenletia.Parsers.Coco.Token t = default;
            SqlExpr w = default;
            SqlLiteralExpr q = default;
            g<SqlLiteralExpr, Zenletia.Parsers.Coco.Token> u = default;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                // A missing or non-SIZE token goes to L0, which resets to p and returns null;
                // nothing has been saved yet, so there is nothing to roll back.
                if (!c.c.MoveNext()) goto L0;
                if (!(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._SIZE, this, default(RObjectType))))
                {
                    MλFailed(c.c.Value);
                    goto L0;
                }
                MλMatched(c.c.Value);
                r = c.c.Value;
                c.c.Save();
                // SIZE as the last token is accepted: bit 1 is set and the option is built without
                // EVERY.
                if (!c.c.MoveNext())
                {
                    l |= 1;
                    goto L1;
                }
                l &= ~(uint)1;
                // u is built from q and t before EVERY is tried, and the fallback reloads q and t
                // from its expr and tkevery fields.
                u = new g<SqlLiteralExpr, Zenletia.Parsers.Coco.Token>(q, t);
                if (!(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._EVERY, this, default(RObjectType))))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    t = c.c.Value;
                    c.c.Save();
                    Fragment<Zenletia.Parsers.Coco.Token> e = c.c.CreateFragment();
                    w = LiteralExpression(ref e);
                    if ((MatcherOps.MλIsFail(w)))
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        // A successful expression that is not a literal is not accepted here. It
                        // drops to the fallback below, which reloads t, already set to EVERY, and
                        // q from u.
                        if (w is SqlLiteralExpr literal)
                        {
                            q = literal;
                            goto L1;
                        }
                    }
                }
            }
            // With bit 1 clear, the optional EVERY part is abandoned: the cursor is restored to
            // the point saved after SIZE and the attempt is marked.
            if ((l & 1) == 0)
            {
                c.c.Restore();
                l |= 1;
                q = u.expr;
                t = u.tkevery;
                goto L1;
            }
            c.c.Rollback();
        L0:
            c.c.Reset(p);
            goto L2;
        L1:
            c.c.SyncParent();
            // Calls the five-argument overload with the SIZE token in r, the EVERY token in t and
            // the literal in q; the last two may be default.
            return PartitionBySize(partitionToken, byToken, r, t, q);
        L2:
            return null;
        }
        /// <summary>
        /// Parses two parenthesized, comma-separated lists in a fixed order: LPAR, order
        /// directions, RPAR, then LPAR, partition elements, RPAR. Any mismatch ends at L0, which
        /// resets to the root index l and returns null. Every bracket token, item list and
        /// separator list is passed to CreateRangePartitionSpec.
        /// </summary>
        protected virtual Db2RangePartitionSpec RangePartitionSpec(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            int l = default;
            Zenletia.Parsers.Coco.Token p = default;
            IList<SqlOrderDirection> r = default;
            IList<Zenletia.Parsers.Coco.Token> t = default;
            Zenletia.Parsers.Coco.Token w = default;
            Zenletia.Parsers.Coco.Token q = default;
            IList<Db2PartitionElement> u = default;
            IList<Zenletia.Parsers.Coco.Token> v = default;
            Zenletia.Parsers.Coco.Token x = default;
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (!(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._LPAR, this, default(RObjectType))))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        p = c.c.Value;
                        c.c.Save();
                        Fragment<Zenletia.Parsers.Coco.Token> e = c.c.CreateFragment();
                        // Seq fills r with the parsed directions and t with tokens by ref. If it
                        // fails, L2 rolls back the save taken just before the call.
                        if (NullableMatcherOps.MλIsFail(Seq(this, ref e, (Db2Parser parser, Fragment<Zenletia.Parsers.Coco.Token> s2) => parser.OrderDirection(ref s2), SqlTokens._COMMA, ref r, ref t, false, 1, int.MaxValue)))
                        {
                            goto L2;
                        }
                        // After this commit the save is consumed, so a later token mismatch goes
                        // to L0 directly with nothing to roll back.
                        c.c.Sync();
                        c.c.Commit();
                        if (c.c.MoveNext())
                        {
                            if (!(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._RPAR, this, default(RObjectType))))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                w = c.c.Value;
                                if (c.c.MoveNext())
                                {
                                    if (!(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._LPAR, this, default(RObjectType))))
                                    {
                                        MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(c.c.Value);
                                        q = c.c.Value;
                                        c.c.Save();
                                        e = c.c.CreateFragment();
                                        // The partition elements follow the same pattern,
                                        // collected into u and v; a failure here rolls back
                                        // through L1.
                                        if (NullableMatcherOps.MλIsFail(Seq(this, ref e, (Db2Parser parser, Fragment<Zenletia.Parsers.Coco.Token> s2) => parser.PartitionElement(in s2), SqlTokens._COMMA, ref u, ref v, false, 1, int.MaxValue)))
                                        {
                                            goto L1;
                                        }
                                        c.c.Sync();
                                        c.c.Commit();
                                        if (c.c.MoveNext())
                                        {
                                            if (!(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._RPAR, this, default(RObjectType))))
                                            {
                                                MλFailed(c.c.Value);
                                            }
                                            else
                                            {
                                                MλMatched(c.c.Value);
                                                x = c.c.Value;
                                                goto L3;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        // Shared failure exit. L1 and L2 differ only in which Seq failed; both roll back the
        // pending save and then join here.
        L0:
            c.c.Reset(l);
            goto L4;
        L1:
            c.c.Rollback();
            goto L0;
        L2:
            c.c.Rollback();
            goto L0;
        L3:
            c.c.SyncParent();
            return CreateRangePartitionSpec(p, r, t, w, q, u, v, x);
        L4:
            return null;
        }
        /// <summary>
        /// Parses one partition element: an optional prefix of PARTITION or PART plus
        /// NameOrNumericConstant, a required BoundarySpec, and an optional PartitionProperty. The
        /// prefix alternatives are tried in the order PARTITION, PART, none. If the boundary fails
        /// after a prefix, the cursor is restored and the next alternative is tried, so the element
        /// can still match with r and w at their defaults.
        /// </summary>
        protected virtual Db2PartitionElement PartitionElement(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
            // Bits of l: 4 means the no-prefix path has been entered, 2 means PART has been tried,
            // and 1 means the optional property has been given up.
            uint l = 0;
            int p = default;
            Zenletia.Parsers.Coco.Token r = default;
            SqlExpr t = default;
            SqlExpr w = default;
            Db2BoundarySpec q = default;
            Db2BoundarySpec u = default;
            Db2PartitionProperty v = default;
            Db2PartitionProperty x = default;
            Db2PartitionProperty y = x;
            h<SqlExpr, Zenletia.Parsers.Coco.Token> z = default;
            if (!s.MλAlloc(ref c)) goto L2;
            p = c.c.RootIndex;
            c.c.Save();
            // With no token left the prefix is skipped at once: the cursor is restored, bit 4 is
            // set and the boundary is parsed directly, with no alternative left if it fails.
            if (!c.c.MoveNext()) { c.c.Restore(); l |= 4; goto L1; }
            l &= ~(uint)4;
            // z is built from w and r before any prefix is matched, and the no-prefix path reloads
            // them from its partitionNameOrNumber and partitionToken fields.
            z = new h<SqlExpr, Zenletia.Parsers.Coco.Token>(w, r);
            l &= ~(uint)2;
            if (!(c.c.Value is not null && c.c.Value.MλMatch(SqlTokens._PARTITION, this, default(RObjectType))))
            {
                MλFailed(c.c.Value);
                goto L4;
            }
            MλMatched(c.c.Value);
        L0:
            r = c.c.Value;
            c.c.Save();
            // A prefix keyword without a following name or number fails that prefix, and control
            // moves to the next alternative at L4.
            t = NameOrNumericConstant(c.c.CreateFragment());
            if ((MatcherOps.MλIsFail(t)))
            {
                c.c.Rollback();
                goto L4;
            }
            c.c.Sync();
            c.c.Commit();
            w = t;
        L1:
            c.c.Save();
            q = BoundarySpec(c.c.CreateFragment());
            if ((MatcherOps.MλIsFail(q)))
            {
                c.c.Rollback();
                goto L3;
            }
            c.c.Sync();
            c.c.Commit();
            u = q;
            // This save is restored by L2 when PartitionProperty fails, so the element then ends
            // right after the boundary.
            c.c.Save();
            l &= ~(uint)1;
            y = x;
            c.c.Save();
            v = PartitionProperty(c.c.CreateFragment());
            if ((MatcherOps.MλIsFail(v)))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                x = v;
                goto L6;
            }
        // PartitionProperty failed. With bit 1 clear, the cursor is restored to just after the
        // boundary and the element is returned with x reset to its default y.
        L2:
            if ((l & 1) == 0)
            {
                l |= 1;
                c.c.Restore();
                x = y;
                goto L6;
            }
            c.c.Rollback();
        // The boundary failed. If bit 4 shows the no-prefix path was already taken, nothing is
        // left to try, so the cursor rolls back and null is returned. Otherwise it is restored to
        // before the prefix.
        L3:
            if ((l & 4) != 0)
            {
                c.c.Rollback();
                goto L5;
            }
            c.c.Restore();
        // Tries PART once, then the no-prefix path once. Example: for PART p1 followed by a bad
        // boundary, PARTITION fails, bit 2 is set, PART matches and p1 parses. The boundary then
        // fails, and with bit 4 still clear the cursor is restored and control lands here again.
        // Bit 4 is set, and the boundary is parsed from the start with r and w defaulted. A
        // further failure returns null.
        L4:
            if ((l & 2) == 0)
            {
                l |= 2;
                if (c.c.Value is not null && c.c.Value.MλMatch(Tokens._PART, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    goto L0;
                }
                else
                    MλFailed(c.c.Value);
            }
            if ((l & 4) == 0)
            {
                l |= 4;
                c.c.Restore();
                w = z.partitionNameOrNumber;
                r = z.partitionToken;
                goto L1;
            }
            c.c.Rollback();
        L5:
            c.c.Reset(p);
            goto L7;
        L6:
            c.c.SyncParent();
            // r and w are the prefix keyword and name, or their defaults; u is the boundary, and x
            // is the property or its default.
            return CreatePartitionElement(r, w, u, x);
        L7:
            return null;
        }
    }
}
