/*
 * Recognizes several table and column option clauses by walking a cursor over a token fragment
 * keyword by keyword, then building a node through a matching Create method once the whole
 * sequence matches. Each method records the cursor's root index on entry and resets to it when its
 * sequence fails. Most then return the type's default value, which callers test with MλIsFail
 * before trying another rule; AlterColumnAction instead hands its fragment to the base rule.
 * Nested rules get a fragment cut at the current position between Save and either Commit or
 * Rollback, and each success path calls SyncParent before returning. Two-way choices use bit 1 of
 * a local flag so the second choice is tried only once.
 */
using System;
using System.Collections.Immutable;
using Token = Zenletia.Parsers.Coco.Token;
using String = System.String;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;

namespace Miberia.RS.Sql.Parser
{
	#line hidden
	partial class RSParser
	#line default
	{
        /// <summary>
        /// Matches AUTO, then REFRESH, then either YES or NO, and passes the three matched tokens
        /// to CreateAutoRefreshMaterializedOption; any other sequence gives the default value.
        /// </summary>
        protected virtual Miberia.RS.Sql.Ast.RSAutoRefreshMaterializedOption AutoRefreshMaterializedOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // The cursor is filled by MλAlloc from the fragment; every step below reads and
            // advances it through c.c.
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            // Bit 1 records that the NO choice has been tried, which keeps the retry at L1 from
            // running twice.
            uint l = 0U;
            // Root index at entry, used by Reset on every failure path so the caller sees the
            // cursor where it started.
            Int32 p = 0;
            Token t = null;
            Token x = null;
            Token y = null;
            if (!s.MλAlloc(ref c)) goto L3;
            p = c.c.RootIndex;
            if (!c.c.MoveNext()) goto L2;
            // A missing token or any keyword other than AUTO ends the rule; MλFailed is called
            // first so the failed token is reported before the reset.
            if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.RS.Sql.Parser.Tokens._AUTO, this, default(Matcher.RObjectType))) { MλFailed(c.c.Value); goto L2;}
             MλMatched(c.c.Value);
            t = c.c.Value;
            if (!c.c.MoveNext()) goto L2;
            if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._REFRESH, this, default(Matcher.RObjectType))) { MλFailed(c.c.Value); goto L2;}
             MλMatched(c.c.Value);
            x = c.c.Value;
            if (!c.c.MoveNext()) goto L2;
            // Saved before the YES/NO choice so that a failed YES can be undone and the same token
            // tested against NO.
            c.c.Save();
            l &= ~1u;
            if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.RS.Sql.Parser.Tokens._YES, this, default(Matcher.RObjectType))) { MλFailed(c.c.Value); goto L1;}
             MλMatched(c.c.Value);
            // Both choices join here, so y holds whichever of YES or NO matched.
            L0: ;
            y = c.c.Value;
            goto L4;
            L1: ;
            // First failure of YES: set the bit and test the same token against NO; if NO also
            // fails the bit is already set and control falls through to the rollback.
            if ((l & 1u) == 0u)
            {
                l |= 1u;
                if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NO, this, default(Matcher.RObjectType))) { MλMatched(c.c.Value); goto L0; } else {MλFailed(c.c.Value);}
            }
            // Rollback pairs with the Save before the choice, and Reset then returns the cursor to
            // the root index.
            c.c.Rollback();
            L2: ;
            c.c.Reset(p);
            goto L5;
            L3: ;
            c.c.Restore();
            goto L1;
            L4: ;
            c.c.SyncParent();
            // For "AUTO REFRESH NO" this passes t = AUTO, x = REFRESH, y = NO.
            return CreateAutoRefreshMaterializedOption(t, x, y);
            L5: ;
            return default(Miberia.RS.Sql.Ast.RSAutoRefreshMaterializedOption);
        }
        /// <summary>
        /// Matches BACKUP followed by YES or NO, using the same save, try-YES, retry-NO pattern as
        /// AutoRefreshMaterializedOption; "BACKUP YES" gives t = BACKUP and x = YES.
        /// </summary>
        protected virtual Miberia.RS.Sql.Ast.RSBackUpOption BackUpOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            uint l = 0U;
            Int32 p = 0;
            Token t = null;
            Token x = null;
            if (!s.MλAlloc(ref c)) goto L3;
            p = c.c.RootIndex;
            if (!c.c.MoveNext()) goto L2;
            if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._BACKUP, this, default(Matcher.RObjectType))) { MλFailed(c.c.Value); goto L2;}
             MλMatched(c.c.Value);
            t = c.c.Value;
            if (!c.c.MoveNext()) goto L2;
            c.c.Save();
            l &= ~1u;
            if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.RS.Sql.Parser.Tokens._YES, this, default(Matcher.RObjectType))) { MλFailed(c.c.Value); goto L1;}
             MλMatched(c.c.Value);
            L0: ;
            x = c.c.Value;
            goto L4;
            L1: ;
            // The bit limits the NO test to one try, so two failed choices end in rollback and
            // reset instead of a loop.
            if ((l & 1u) == 0u)
            {
                l |= 1u;
                if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NO, this, default(Matcher.RObjectType))) { MλMatched(c.c.Value); goto L0; } else {MλFailed(c.c.Value);}
            }
            c.c.Rollback();
            L2: ;
            c.c.Reset(p);
            goto L5;
            L3: ;
            c.c.Restore();
            goto L1;
            L4: ;
            c.c.SyncParent();
            // Reached only after BACKUP and one of YES or NO matched.
            return CreateBackUpOption(t, x);
            L5: ;
            return default(Miberia.RS.Sql.Ast.RSBackUpOption);
        }

        /// <summary>
        /// Tries the ENCODE column action first and, when it fails, falls back to the inherited
        /// column actions.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlAlterColumnAction AlterColumnAction(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            Int32 l = 0;
            Miberia.AnsiSql.AST.SqlAlterColumnAction p = null;
            Miberia.AnsiSql.AST.SqlAlterColumnAction t = null;
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                c.c.Save();
                // The nested rule parses from the cursor's current position; a failed result is
                // detected with MλIsFail and undone with Rollback.
                p = AlterColumnEncode(c.c.CreateFragment());
                if (p.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    // Sync and Commit keep the tokens the nested rule consumed before control
                    // leaves through SyncParent.
                    c.c.Sync();
                    c.c.Commit();
                    t = p;
                    goto L0;
                }
            }
            // After the reset, the base rule receives the same fragment s, so it starts at the
            // tokens this method was given.
            c.c.Reset(l);
            goto L1;
            L0: ;
            c.c.SyncParent();
            return t;
            L1: ;
            return base.AlterColumnAction(s);
        }

        /// <summary>
        /// Wraps a successful EncodeOption result through CreateAlterColumnEncode; a failed option
        /// returns the default action, which AlterColumnAction treats as a failure.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlAlterColumnAction AlterColumnEncode(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            Int32 l = 0;
            Miberia.RS.Sql.Ast.RSEncodeColumnAttribute p = null;
            Miberia.RS.Sql.Ast.RSEncodeColumnAttribute t = null;
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                c.c.Save();
                p = EncodeOption(c.c.CreateFragment());
                if (p.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t = p;
                    goto L0;
                }
            }
            c.c.Reset(l);
            goto L1;
            L0: ;
            c.c.SyncParent();
            // t is non-null here, since this line is reached only after EncodeOption succeeded.
            return CreateAlterColumnEncode(t);
            L1: ;
            return default(Miberia.AnsiSql.AST.SqlAlterColumnAction);
        }

        /// <summary>
        /// Matches ALTER DISTKEY followed by a name parsed by Name; each failed step drops out of
        /// the nested ifs to the reset below.
        /// </summary>
        protected virtual Miberia.RS.Sql.Ast.RSAlterDistKey AlterDistKey(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            Int32 l = 0;
            Token p = null;
            Token t = null;
            Miberia.AnsiSql.AST.SqlName x = null;
            Miberia.AnsiSql.AST.SqlName y = null;
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALTER, this, default(Matcher.RObjectType)))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        p = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.RS.Sql.Parser.Tokens._DISTKEY, this, default(Matcher.RObjectType)))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                t = c.c.Value;
                                c.c.Save();
                                // The name is parsed by the nested rule from the token after
                                // DISTKEY.
                                x = Name(c.c.CreateFragment());
                                if (x.MλIsFail())
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    y = x;
                                    goto L0;
                                }
                            }
                        }
                    }
                }
            }
            // Any mismatch, missing token or failed name arrives here and restores the entry
            // position before returning the default.
            c.c.Reset(l);
            goto L1;
            L0: ;
            c.c.SyncParent();
            // For "ALTER DISTKEY col" this passes p = ALTER, t = DISTKEY and y = the name node for
            // col.
            return CreateAlterDistKey(p, t, y);
            L1: ;
            return default(Miberia.RS.Sql.Ast.RSAlterDistKey);
        }

        /// <summary>
        /// Matches ALTER and a distribution style option, followed by an optional DISTKEY name
        /// clause; only the ALTER and the style option are required.
        /// </summary>
        protected virtual Miberia.RS.Sql.Ast.RSAlterDiststyle AlterDiststyle(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            uint l = 0U;
            Int32 p = 0;
            Token t = null;
            Miberia.RS.Sql.Ast.RSDistStyleOption x = null;
            Miberia.RS.Sql.Ast.RSDistStyleOption y = null;
            Token z = null;
            Miberia.AnsiSql.AST.SqlName A = null;
            Miberia.AnsiSql.AST.SqlName B = null;
            (Miberia.AnsiSql.AST.SqlName columnName, Token tkdistkey) C = default;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                if (!c.c.MoveNext()) goto L0;
                if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALTER, this, default(Matcher.RObjectType)))
                {
                    MλFailed(c.c.Value);
                    goto L0;
                }

                MλMatched(c.c.Value);
                t = c.c.Value;
                c.c.Save();
                // The style option is required; its failure goes straight to the reset at L0.
                x = DistStyleOption(c.c.CreateFragment());
                if (x.MλIsFail())
                {
                    c.c.Rollback();
                    goto L0;
                }

                c.c.Sync();
                c.c.Commit();
                y = x;
                // Saved before the optional DISTKEY clause so a partial match can be undone.
                c.c.Save();
                // With no token left the optional clause is absent; the bit is set and the rule
                // succeeds with z and B still null.
                if (!c.c.MoveNext()){ l |= 1u; goto L1; }
                l &= ~1u;
                // B and z are still null here, so a failed clause restores them to null.
                C = new(B, z);
                if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.RS.Sql.Parser.Tokens._DISTKEY, this, default(Matcher.RObjectType)))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    z = c.c.Value;
                    c.c.Save();
                    A = Name(c.c.CreateFragment());
                    if (A.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        B = A;
                        goto L1;
                    }
                }
            }

            // The optional clause failed: restore the cursor to the saved point, put back the
            // snapshot values and succeed without the clause.
            if ((l & 1u) == 0u)
            {
                c.c.Restore();
                l |= 1u;
                B = C.columnName;
                z = C.tkdistkey;
                goto L1;
            }

            c.c.Rollback();
            L0: ;
            c.c.Reset(p);
            goto L2;
            L1: ;
            c.c.SyncParent();
            // For "ALTER <style> DISTKEY col", t = ALTER, y = the style option, z = DISTKEY and B
            // = col; without the clause z and B are null.
            return CreateAlterDiststyle(t, y, z, B);
            L2: ;
            return default(Miberia.RS.Sql.Ast.RSAlterDiststyle);
        }

        /// <summary>
        /// Matches ALTER, an optional COMPOUND, SORTKEY and a sort key value; if the path with
        /// COMPOUND fails it retries the same tokens without it.
        /// </summary>
        protected virtual Miberia.RS.Sql.Ast.RSAlterSortkey AlterSortkey(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            uint l = 0U;
            Int32 p = 0;
            Token t = null;
            Token x = null;
            Token y = null;
            Zenletia.Common.AST.Choice<Miberia.RS.Sql.Ast.RSAutoNoneKeyword, Miberia.AnsiSql.AST.SqlColumnNameList> z = default(Zenletia.Common.AST.Choice<Miberia.RS.Sql.Ast.RSAutoNoneKeyword, Miberia.AnsiSql.AST.SqlColumnNameList>);
            Zenletia.Common.AST.Choice<Miberia.RS.Sql.Ast.RSAutoNoneKeyword, Miberia.AnsiSql.AST.SqlColumnNameList> A = default(Zenletia.Common.AST.Choice<Miberia.RS.Sql.Ast.RSAutoNoneKeyword, Miberia.AnsiSql.AST.SqlColumnNameList>);
            // Holds the value x had before the COMPOUND attempt, so the retry can clear a COMPOUND
            // token that was matched.
            Token B = x;
            if (!s.MλAlloc(ref c)) goto L1;
            p = c.c.RootIndex;
            if (!c.c.MoveNext()) goto L2;
            if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALTER, this, default(Matcher.RObjectType)))
            {
                MλFailed(c.c.Value);
                goto L2;
            }

            MλMatched(c.c.Value);
            t = c.c.Value;
            // Saved before the optional COMPOUND so the retry can restart at the token after
            // ALTER.
            c.c.Save();
            if (!c.c.MoveNext())
            {
                l |= 1u;
            }
            else
            {

                l &= ~1u;
                B = x;
                // A token other than COMPOUND sends control to L1, which restores the cursor and
                // tests that same token as SORTKEY.
                if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.RS.Sql.Parser.Tokens._COMPOUND, this, default(Matcher.RObjectType)))
                {
                    MλFailed(c.c.Value);
                    goto L1;
                }

                MλMatched(c.c.Value);
                x = c.c.Value;
            }

            // Both the COMPOUND and the no-COMPOUND paths continue here.
            L0: ;
            if (c.c.MoveNext())
            {
                if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.RS.Sql.Parser.Tokens._SORTKEY, this, default(Matcher.RObjectType)))
                {
                    MλFailed(c.c.Value);
                }
                else
                {
                    MλMatched(c.c.Value);
                    y = c.c.Value;
                    c.c.Save();
                    z = AlterSortkeyValue(c.c.CreateFragment());
                    if (z.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        A = z;
                        // The value must hold one of its two alternatives; a choice with neither
                        // also counts as a failure.
                        if(A.HasValue1 || A.HasValue2) goto L3;
                    }
                }
            }

            L1: ;
            // First failure of the SORTKEY part: restore to the point after ALTER, mark the retry
            // and drop x, so "ALTER COMPOUND" followed by a bad value is retried as if COMPOUND
            // were absent.
            if ((l & 1u) == 0u)
            {
                c.c.Restore();
                l |= 1u;
                x = B;
                goto L0;
            }

            c.c.Rollback();
            L2: ;
            c.c.Reset(p);
            goto L4;
            L3: ;
            c.c.SyncParent();
            // For "ALTER COMPOUND SORTKEY AUTO", t = ALTER, x = COMPOUND, y = SORTKEY and A holds
            // the AUTO keyword node; without COMPOUND, x is null.
            return CreateAlterSortkey(t, x, y, A);
            L4: ;
            return default(Miberia.RS.Sql.Ast.RSAlterSortkey);
        }
        
        /// <summary>
        /// Returns either a NONE/AUTO keyword node or a column name list, trying the keyword first
        /// and the list only when no keyword matched.
        /// </summary>
        protected virtual Zenletia.Common.AST.Choice<Miberia.RS.Sql.Ast.RSAutoNoneKeyword, Miberia.AnsiSql.AST.SqlColumnNameList> AlterSortkeyValue(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            uint l = 0U;
            Int32 p = 0;
            Token t = null;
            if (!s.MλAlloc(ref c)) goto L3;
            p = c.c.RootIndex;
            if (!c.c.MoveNext()) goto L2;
            // Saved before the NONE/AUTO choice so a failed NONE can be undone before AUTO is
            // tried.
            c.c.Save();
            l &= ~1u;
            if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NONE, this, default(Matcher.RObjectType))) { MλFailed(c.c.Value); goto L1;}
             MλMatched(c.c.Value);
            L0: ;
            t = c.c.Value;
            goto L4;
            L1: ;
            // AUTO is tested once on the same token; after that the bit sends a second failure to
            // the rollback.
            if ((l & 1u) == 0u)
            {
                l |= 1u;
                if (c.c.Value is not null && c.c.Value.MλMatch(Miberia.RS.Sql.Parser.Tokens._AUTO, this, default(Matcher.RObjectType))) { MλMatched(c.c.Value); goto L0; } else {MλFailed(c.c.Value);}
            }
            c.c.Rollback();
            L2: ;
            c.c.Reset(p);
            goto L5;
            L3: ;
            c.c.Restore();
            goto L1;
            L4: ;
            c.c.SyncParent();
            // The keyword node becomes the first alternative of the returned choice.
            return CreateAutoNoneKeyword(t);
            L5: ;
            // The second alternative starts over with a fresh allocation from s, after the keyword
            // attempt has reset the cursor.
            Miberia.AnsiSql.AST.SqlColumnNameList @as = null;
            Miberia.AnsiSql.AST.SqlColumnNameList at = null;
            if (s.MλAlloc(ref c))
            {
                p = c.c.RootIndex;
                c.c.Save();
                // The column list is parsed by the nested rule; a failed result is detected with
                // MλIsFail and rolled back.
                @as = ColumnNameList(c.c.CreateFragment());
                if (@as.MλIsFail())
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    at = @as;
                    goto L6;
                }
            }
            c.c.Reset(p);
            goto L7;
            L6: ;
            c.c.SyncParent();
            // The column list becomes the second alternative of the returned choice.
            return at;
            L7: ;
            // The default choice is what AlterSortkey detects with MλIsFail and its
            // HasValue1/HasValue2 test.
            return default(Zenletia.Common.AST.Choice<Miberia.RS.Sql.Ast.RSAutoNoneKeyword, Miberia.AnsiSql.AST.SqlColumnNameList>);
        }

        /// <summary>
        /// Matches exactly ALTER ENCODE AUTO and passes the three tokens to CreateAlterEncodeAuto.
        /// </summary>
        protected virtual Miberia.RS.Sql.Ast.RSAlterEncodeAuto AlterEncodeAuto(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Token> c = default(CursorForFragment<Token>);
            Int32 l = 0;
            Token p = null;
            Token t = null;
            Token x = null;
            if (s.MλAlloc(ref c))
            {
                l = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._ALTER, this, default(Matcher.RObjectType)))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        p = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.RS.Sql.Parser.Tokens._ENCODE, this, default(Matcher.RObjectType)))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                t = c.c.Value;
                                if (c.c.MoveNext())
                                {
                                    if (c.c.Value is null || !c.c.Value.MλMatch(Miberia.RS.Sql.Parser.Tokens._AUTO, this, default(Matcher.RObjectType)))
                                    {
                                        MλFailed(c.c.Value);
                                    }
                                    else
                                    {
                                        MλMatched(c.c.Value);
                                        x = c.c.Value;
                                        // All three keywords matched; success skips the reset.
                                        goto L0;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Any missing token or mismatched keyword arrives here, resets to the entry position
            // and returns the default.
            c.c.Reset(l);
            goto L1;
            L0: ;
            c.c.SyncParent();
            return CreateAlterEncodeAuto(p, t, x);
            L1: ;
            return default(Miberia.RS.Sql.Ast.RSAlterEncodeAuto);
        }
    }
}
