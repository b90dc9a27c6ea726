/*
 * Parses an ALTER TABLE statement: the caller has already matched ALTER, and this code matches
 * TABLE, a name, up to two optional memoptimize clauses, then runs of alter actions and trailing
 * post-action items. A post-action item is an ordered choice between ENABLE/DISABLE ALL
 * CONSTRAINTS, ENABLE/DISABLE followed by a property, and a general enable/disable clause, with
 * the first success kept. Each rule works on its own cursor over the fragment it receives, saves
 * the position before each sub-rule, rolls back on failure and commits on success. When a rule
 * cannot match, it resets to its start and returns null, and bit masks record which optional part
 * or keyword has already been retried so backtracking ends.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Ora.Sql.Ast;
using SC = Miberia.AnsiSql.Parser.Scanner;

namespace Miberia.Ora.Parser
{
    public partial class OraParser
    {
        /// <summary>
        /// Returns null unless at least one alter action or post-action item is found. When both
        /// lists come out empty, it first drops the second memoptimize clause and reruns the lists,
        /// then drops the first clause and reparses from there. This gives tokens first taken by a
        /// memoptimize clause another chance to be read by the action rules.
        /// </summary>
        protected override SqlAlterTableStatement AlterTableStatement(Zenletia.Parsers.Coco.Token alter, in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // Bit 1 set means the first memoptimize clause has already been dropped, and bit 0 set
            // means the second has; a clear bit means that fallback is still available.
            uint d = 0;
            int f = 0;
            int e = 0;
            Zenletia.Parsers.Coco.Token h = default(Zenletia.Parsers.Coco.Token);
            SqlName j = default(SqlName);
            SqlName g = default(SqlName);
            OraTableMemoptimize m = default(OraTableMemoptimize);
            OraTableMemoptimize o = default(OraTableMemoptimize);
            OraTableMemoptimize q = default(OraTableMemoptimize);
            OraTableMemoptimize s0 = default(OraTableMemoptimize);
            SqlAlterTableAction u = default(SqlAlterTableAction);
            System.Collections.Generic.IList<SqlAlterTableAction> t = default(System.Collections.Generic.IList<SqlAlterTableAction>);
            Zenletia.Matchine.Runtime.Collections.Slice<Zenletia.Parsers.Coco.Token> v = default(Zenletia.Matchine.Runtime.Collections.Slice<Zenletia.Parsers.Coco.Token>);
            OraPostAlterTableActionItem x = default(OraPostAlterTableActionItem);
            System.Collections.Generic.IList<OraPostAlterTableActionItem> w = default(System.Collections.Generic.IList<OraPostAlterTableActionItem>);
            int y = 0;
            int z = 0;

            // r1 and p1 hold the memoptimize values from before each attempt, so a fallback can
            // put them back.
            OraTableMemoptimize r1 = s0;
            OraTableMemoptimize p1 = o;

            if (!s.λAlloc(out c)) goto m6;

            f = c.RootIndex;

            if (!c.MoveNext()) goto m0;

            if (c.Value==null || !c.Value.λMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._TABLE, this))
            {
                λFailed(c.Value);
                goto m0;
            }

            λMatched(c.Value);

            h = c.Value;

            c.Save();

            j = Name(c.CreateFragment());

            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.λIsFail(j))
            {
                c.Rollback();
                goto m0;
            }

            c.Sync();
            c.Commit();

            g = j;

            c.Save();
            // Re-arms the fallback for the first memoptimize clause.
            d &= 0xfffffffdU;

            p1 = o;
            c.Save();

            // A failed first clause is not an error: control goes to the m1 fallback, which marks
            // the clause dropped, restores o and moves on to the second clause.
            m = TableMemoptimize(c.CreateFragment());

            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.λIsFail(m))
            {
                c.Rollback();
                goto m1;
            }

            c.Sync();
            c.Commit();

            o = m;

        m3:
            c.Save();
            // Cleared again here, so once the first clause is dropped, the second clause gets a
            // fresh try at the new position.
            d &= 0xfffffffeU;

            r1 = s0;
            c.Save();

            q = TableMemoptimize(c.CreateFragment());

            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.λIsFail(q))
            {
                c.Rollback();
                goto m2;
            }

            c.Sync();
            c.Commit();

            s0 = q;

        m4:

            z = t==null?0:t.Count;

            // Greedy loop: takes actions until one fails, rolling back only the failed attempt.
            while (true)
            {
                c.Save();

                u = AlterTableAction(c.CreateFragment());

                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.λIsFail(u))
                {
                    c.Rollback();
                    break;
                }

                c.Sync();
                c.Commit();

                Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref t,u);
                z = t==null?0:t.Count;
            }

            // Trims t back to the count recorded after the last successful action.
            Zenletia.Matchine.Runtime.MatcherOps.SetLength(t,z);

            e = c.RootIndex+1;

            y = w==null?0:w.Count;

            // Same greedy loop for post-action items.
            while (true)
            {
                c.Save();

                x = PostAlterTableActionItem(c.CreateFragment());

                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.λIsFail(x))
                {
                    c.Rollback();
                    break;
                }

                c.Sync();
                c.Commit();

                Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref w,x);

                c.CreateSlice(e, ref v);

                y = w==null?0:w.Count;
            }

            Zenletia.Matchine.Runtime.MatcherOps.SetLength(w,y);

            // Success needs at least one entry in either list. When nothing after the name is
            // accepted by either sub-rule, both lists stay null and the fallbacks below run.
            if (t!=null || w!=null) goto m5;

        // Second fallback: drop the second memoptimize clause, restore its earlier value in s0,
        // and rerun only the lists.
        m2:
            if ((d & 0x00000001U) == 0)
            {
                d |= 0x00000001U;

                c.Restore();
                s0 = r1;

                goto m4;
            }

            c.Rollback();

        // When that is spent, drop the first clause and parse the second clause again from just
        // after the name. With both clauses present and empty lists, this gives up to four runs of
        // the lists: both clauses, first only, second-at-first-position, then neither. After that
        // the method resets and returns null.
        m1:
            if ((d & 0x00000002U) == 0)
            {
                d |= 0x00000002U;

                c.Restore();
                o = p1;

                goto m3;
            }

            c.Rollback();

        m0:
            c.Reset(f);

            goto m6;


        m5:
            c.SyncParent();

            // o and s0 are passed even when a clause was dropped; in that case they hold the
            // values restored by the fallback.
            return CreateAlterTableStatement(alter,h,g,o,s0,t,w);

        m6:
            return null;
        }
        /// <summary>
        /// Ordered choice over three alternatives, where the first one to match wins. Each
        /// alternative allocates a fresh cursor from s and starts at its own root index, so a
        /// failed alternative leaves nothing consumed for the next, and the order decides which
        /// node type wins when more than one could match.
        /// </summary>
        protected virtual OraPostAlterTableActionItem PostAlterTableActionItem(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int d = 0;
            OraPostAlterTableAllConstraints f = default(OraPostAlterTableAllConstraints);
            OraPostAlterTableAllConstraints e = default(OraPostAlterTableAllConstraints);

            if (s.λAlloc(out c))
            {
                d = c.RootIndex;

                c.Save();

                f = PostAlterTableAllConstraints(c.CreateFragment());

                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.λIsFail(f))
                {
                    c.Rollback();
                    goto m0;
                }

                c.Sync();
                c.Commit();

                e = f;

                goto m1;

            }

            // Resets to this alternative's start before falling through to the next alternative.
            m0:
                c.Reset(d);

                goto m2;

            m1:
                c.SyncParent();

                return e;

            m2:
                OraPostAlterTableProperty h = default(OraPostAlterTableProperty);
                OraPostAlterTableProperty g = default(OraPostAlterTableProperty);

                if (s.λAlloc(out c))
                {
                    d = c.RootIndex;

                    c.Save();

                    h = PostAlterTableProperty(c.CreateFragment());

                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.λIsFail(h))
                    {
                        c.Rollback();
                        goto m3;
                    }

                    c.Sync();
                    c.Commit();

                    g = h;

                    goto m4;

                }

                m3:
                    c.Reset(d);

                    goto m5;

                m4:
                    c.SyncParent();

                    return g;

                m5:
                    OraEnableDisableClause j = default(OraEnableDisableClause);
                    OraEnableDisableClause i = default(OraEnableDisableClause);

                    if (s.λAlloc(out c))
                    {
                        d = c.RootIndex;

                        c.Save();

                        j = EnableDisableClause(c.CreateFragment());

                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.λIsFail(j))
                        {
                            c.Rollback();
                            goto m6;
                        }

                        c.Sync();
                        c.Commit();

                        i = j;

                        goto m7;

                    }

                    m6:
                        c.Reset(d);

                        goto m8;

                    m7:
                        c.SyncParent();

                        // Only this alternative wraps its result in a new node; the other two
                        // return their nodes directly.
                        return new OraPostAlterTableEnableDisableClause(i);

                    m8:
                        return null;
        }

        /// <summary>
        /// Matches ENABLE or DISABLE followed by ALL and then CONSTRAINTS, keeping all three tokens
        /// for the node. ENABLE is tried first; any later mismatch restores the cursor and tries
        /// DISABLE once, guarded by bit 0.
        /// </summary>
        protected virtual OraPostAlterTableAllConstraints PostAlterTableAllConstraints(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint d = 0;
            int f = 0;
            Zenletia.Parsers.Coco.Token e = default(Zenletia.Parsers.Coco.Token);
            Zenletia.Parsers.Coco.Token g = default(Zenletia.Parsers.Coco.Token);
            Zenletia.Parsers.Coco.Token i = default(Zenletia.Parsers.Coco.Token);

            if (!s.λAlloc(out c)) goto m0;

            f = c.RootIndex;

            if (!c.MoveNext()) goto m1;

            c.Save();

            d &= 0xfffffffeU;

            if (c.Value==null || !c.Value.λMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ENABLE, this))
            {
                λFailed(c.Value);
                goto m2;
            }

        m3:
            λMatched(c.Value);

            e = c.Value;

            // Running out of tokens after the first keyword counts as a mismatch, not as an error.
            if (!c.MoveNext()) goto m0;


            if (c.Value==null || !c.Value.λMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ALL, this))
            {
                λFailed(c.Value);
                goto m0;
            }

            λMatched(c.Value);

            g = c.Value;

            if (!c.MoveNext()) goto m0;


            if (c.Value==null || !c.Value.λMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._CONSTRAINTS, this))
            {
                λFailed(c.Value);
                goto m0;
            }

            λMatched(c.Value);

            i = c.Value;

            goto m4;

        // After, for example, ENABLE ALL followed by something other than CONSTRAINTS, the cursor
        // goes back to the position saved at the first keyword. The DISABLE try then fails, and
        // the method returns null.
        m0:
            c.Restore();

        m2:
            if ((d & 0x00000001U) == 0)
            {
                d |= 0x00000001U;


                if (c.Value==null || !c.Value.λMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DISABLE, this))
                {
                    λFailed(c.Value);
                }
                else
                {
                    goto m3;
                }
            }

            c.Rollback();

        m1:
            c.Reset(f);

            goto m6;


        m4:
            c.SyncParent();

            return CreatePostAlterTableAllConstraints(e,g,i);

        m6:
            return null;
        }

        /// <summary>
        /// Matches ENABLE or DISABLE followed by Property, whose result is a three-way choice. It
        /// succeeds only when at least one of the choice's three values is set.
        /// </summary>
        protected virtual OraPostAlterTableProperty PostAlterTableProperty(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint d = 0;
            int f = 0;
            Zenletia.Parsers.Coco.Token e = default(Zenletia.Parsers.Coco.Token);
            Zenletia.Common.AST.Choice<OraContainerMapDefaultKeyword,OraTableLock,OraAllTriggers> h = default(Zenletia.Common.AST.Choice<OraContainerMapDefaultKeyword,OraTableLock,OraAllTriggers>);
            Zenletia.Common.AST.Choice<OraContainerMapDefaultKeyword,OraTableLock,OraAllTriggers> g = default(Zenletia.Common.AST.Choice<OraContainerMapDefaultKeyword,OraTableLock,OraAllTriggers>);

            if (!s.λAlloc(out c)) goto m0;

            f = c.RootIndex;

            if (!c.MoveNext()) goto m1;

            c.Save();

            d &= 0xfffffffeU;

            if (c.Value==null || !c.Value.λMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._ENABLE, this))
            {
                λFailed(c.Value);
                goto m2;
            }

        m3:
            λMatched(c.Value);

            e = c.Value;

            c.Save();

            h = Property(c.CreateFragment());

            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.λIsFail(h))
            {
                c.Rollback();
                goto m0;
            }

            c.Sync();
            c.Commit();

            g = h;
            // A Property result with all three values null counts as no match and falls into the
            // DISABLE retry, just like a failed parse.
            if (g.Value1!=null || g.Value2!=null || g.Value3!=null)
            {
                goto m4;
            }

        m0:
            c.Restore();

        m2:
            if ((d & 0x00000001U) == 0)
            {
                d |= 0x00000001U;


                if (c.Value==null || !c.Value.λMatch<Zenletia.Matchine.Runtime.Matcher.RObjectType>(Tokens._DISABLE, this))
                {
                    λFailed(c.Value);
                }
                else
                {
                    goto m3;
                }
            }

            c.Rollback();

        m1:
            c.Reset(f);

            goto m6;


        m4:
            c.SyncParent();

            // e holds whichever of ENABLE or DISABLE matched.
            return CreatePostAlterTableProperty(e,g);

        m6:
            return null;
        }
    }
}
