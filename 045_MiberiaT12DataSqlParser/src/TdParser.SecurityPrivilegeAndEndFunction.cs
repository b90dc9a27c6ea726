/*
 * Adds backtracking rules to TdParser for four grammar pieces: the last options of a modify-user
 * statement, the extra security privileges CREATOR and OWNER, an END(...) function with an
 * optional IS clause, and functions named by the reserved keywords INDEX, LEFT or RIGHT. Each rule
 * gets a cursor from the incoming fragment, remembers its root index and tries alternatives in a
 * fixed order. Sub-rules get a fresh fragment after a Save, followed by Rollback on failure or by
 * Sync and Commit on success. Bit flags in a local uset record which branches of an optional or
 * alternative group were already tried, so each guarded branch is retried at most once. A
 * successful rule calls SyncParent before returning its node, and a failed rule resets to the root
 * index and returns null.
 */
namespace Miberia.T12Data.Sql.Parser
{
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Parsers.Coco;
    using Miberia.AnsiSql.AST;
    using Miberia.AnsiSql.Parser;
    using Miberia.T12Data.Sql.Ast;
    using System.Collections.Generic;

    public partial class TdParser :
        SqlParser
    {
        /// <summary>
        /// Ordered choice over eleven alternatives: DefaultJournalTable, DropDefaultJournalTable,
        /// TimeZone, Dateform, DefaultCharacterSet, DefaultRole, Profile, Transform, an inline
        /// [NOT] DBA, Constraint and ExportWidth. The first result that is not a fail is returned
        /// as is. Because the first success wins, reordering the alternatives changes which option
        /// a shared input prefix produces.
        /// </summary>
        protected TdOption ModifyUserLastOption(in Fragment<Token> s)
        {
            var b = new CursorForFragment<Token>();
            #pragma warning disable CS0219
            // Bit 1 marks that the optional NOT in the [NOT] DBA branch has been given up, so the
            // branch retries without NOT only once.
            var uset = 0u;
            var idx = 0;
            TdDefaultJournalTable arg0 = null, rslt0 = null;
            TdDropDefaultJournalTable arg1 = null, rslt1 = null;
            TdTimeZone arg2 = null, rslt2 = null;
            TdDateform arg3 = null, rslt3 = null;
            TdDefaultCharacterSet arg4 = null, rslt4 = null;
            TdDefaultRole arg5 = null, rslt5 = null;
            TdProfile arg6 = null, rslt6 = null;
            TdTransform arg7 = null, rslt7 = null;
            Token tok0 = null, tok1 = null;
            // tok2 keeps tok0's value from before NOT was consumed, so the NOT-less retry can put
            // tok0 back to null.
            Token tok2 = tok0;
            TdConstraint arg10 = null, rslt10 = null;
            TdExportWidth arg11 = null, rslt11 = null;
            if(s.MλAlloc(ref b))
            {
                // idx is the root index every failed alternative resets to, so each alternative
                // starts reading at the same token.
                idx = b.c!.RootIndex;
                #pragma warning restore CS0219
                // The pattern recurs for every sub-rule below. Save comes before the sub-rule gets
                // its own fragment. A failed result leads to Rollback, and a good one leads to
                // Sync then Commit before it is kept.
                b.c.Save();
                var f0 = b.c.CreateFragment();
                arg0 = DefaultJournalTable(in f0);
                if(arg0.MλIsFail())
                {
                    b.c.Rollback();
                }
                else
                {
                    b.c.Sync();
                    b.c.Commit();
                    rslt0 = arg0;
                    goto L0;
                }
            }
            /* ... | DROP DEFAULT JOURNAL TABLE */
            b.c!.Reset(idx);
            goto L1;
            // Shared success exit for the first alternative: SyncParent, then return the
            // sub-rule's node unchanged.
            L0: b.c.SyncParent();
            return rslt0;
            L1: if(s.MλAlloc(ref b))
            {
                idx = b.c!.RootIndex;
                b.c.Save();
                var f1 = b.c.CreateFragment();
                arg1 = DropDefaultJournalTable(in f1);
                if(arg1.MλIsFail())
                {
                    b.c.Rollback();
                }
                else
                {
                    b.c.Sync();
                    b.c.Commit();
                    rslt1 = arg1;
                    goto L2;
                }
            }
            /* ... | TIME ZONE ... */
            b.c!.Reset(idx);
            goto L3;
            L2: b.c.SyncParent();
            return rslt1;
            L3: if(s.MλAlloc(ref b))
            {
                idx = b.c!.RootIndex;
                b.c.Save();
                var f2 = b.c.CreateFragment();
                arg2 = TimeZone(in f2);
                if(arg2.MλIsFail())
                {
                    b.c.Rollback();
                }
                else
                {
                    b.c.Sync();
                    b.c.Commit();
                    rslt2 = arg2;
                    goto L4;
                }
            }
            /* ... | DATEFORM ... */
            b.c!.Reset(idx);
            goto L5;
            L4: b.c.SyncParent();
            return rslt2;
            L5: if(s.MλAlloc(ref b))
            {
                idx = b.c!.RootIndex;
                b.c.Save();
                var f3 = b.c.CreateFragment();
                arg3 = Dateform(in f3);
                if(arg3.MλIsFail())
                {
                    b.c.Rollback();
                }
                else
                {
                    b.c.Sync();
                    b.c.Commit();
                    rslt3 = arg3;
                    goto L6;
                }
            }
            /* ... | DEFAULT CHARACTER SET ... */
            b.c!.Reset(idx);
            goto L7;
            L6: b.c.SyncParent();
            return rslt3;
            L7: if(s.MλAlloc(ref b))
            {
                idx = b.c!.RootIndex;
                b.c.Save();
                var f4 = b.c.CreateFragment();
                arg4 = DefaultCharacterSet(in f4);
                if(arg4.MλIsFail())
                {
                    b.c.Rollback();
                }
                else
                {
                    b.c.Sync();
                    b.c.Commit();
                    rslt4 = arg4;
                    goto L8;
                }
            }
            /* ... | DEFAULT ROLE ... */
            b.c!.Reset(idx);
            goto L9;
            L8: b.c.SyncParent();
            return rslt4;
            L9: if(s.MλAlloc(ref b))
            {
                idx = b.c!.RootIndex;
                b.c.Save();
                var f5 = b.c.CreateFragment();
                arg5 = DefaultRole(in f5);
                if(arg5.MλIsFail())
                {
                    b.c.Rollback();
                }
                else
                {
                    b.c.Sync();
                    b.c.Commit();
                    rslt5 = arg5;
                    goto L10;
                }
            }
            /* ... | PROFILE ... */
            b.c!.Reset(idx);
            goto L11;
            L10: b.c.SyncParent();
            return rslt5;
            L11: if(s.MλAlloc(ref b))
            {
                idx = b.c!.RootIndex;
                b.c.Save();
                var f6 = b.c.CreateFragment();
                arg6 = Profile(in f6);
                if(arg6.MλIsFail())
                {
                    b.c.Rollback();
                }
                else
                {
                    b.c.Sync();
                    b.c.Commit();
                    rslt6 = arg6;
                    goto L12;
                }
            }
            /* ... | TRANSFORM ... */
            b.c!.Reset(idx);
            goto L13;
            L12: b.c.SyncParent();
            return rslt6;
            L13: if(s.MλAlloc(ref b))
            {
                idx = b.c!.RootIndex;
                b.c.Save();
                var f7 = b.c.CreateFragment();
                arg7 = Transform(in f7);
                if(arg7.MλIsFail())
                {
                    b.c.Rollback();
                }
                else
                {
                    b.c.Sync();
                    b.c.Commit();
                    rslt7 = arg7;
                    goto L14;
                }
            }
            /* ... | [NOT] DBA */
            b.c!.Reset(idx);
            goto L15;
            L14: b.c.SyncParent();
            return rslt7;
            // Inline [NOT] DBA. It first tries NOT followed by DBA, then goes via L17 back to the
            // Save point and tries DBA alone. For "NOT DBA", tok0 is NOT and tok1 is DBA. For
            // plain "DBA", the NOT test fails, the retry reads that same token as DBA, and tok0
            // stays null.
            L15: if(!s.MλAlloc(ref b)) goto L17;
            idx = b.c!.RootIndex;
            b.c.Save();
            // With no next token, the NOT part is marked as given up at once, so a failure at L16
            // abandons the branch instead of retrying.
            if(!b.c.MoveNext())
            {
                uset |= 1u;
            }
            else
            {
                // Clearing bit 1 allows exactly one retry without NOT if DBA does not follow.
                uset &= ~1u;
                tok2 = tok0;
                if((null != b.c.Value) && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NOT, this, default(RObjectType)))
                {
                    this.MλMatched(b.c.Value);
                    tok0 = b.c.Value;
                }
                else
                {
                    this.MλFailed(b.c.Value);
                    // A first token that is not NOT does not fail the branch; L17 restores and
                    // re-reads it as DBA.
                    goto L17;
                }
            }
            L16: if(b.c.MoveNext())
            {
                if((null != b.c.Value) && b.c.Value.MλMatch(Tokens._DBA, this, default(RObjectType)))
                {
                    this.MλMatched(b.c.Value);
                    tok1 = b.c.Value;
                    goto L18;
                }
                else this.MλFailed(b.c.Value);
            }
            // A clear bit means the NOT-less retry has not happened yet: restore to the Save
            // point, put tok0 back to its pre-NOT value and match DBA from there. A set bit means
            // both forms failed, so the branch is rolled back and reset, and the Constraint
            // alternative runs next.
            L17: if(0u == (uset & 1u))
            {
                b.c!.Restore();
                uset |= 1u;
                tok0 = tok2;
                goto L16;
            }
            b.c!.Rollback();
            b.c.Reset(idx);
            goto L19;
            L18: b.c.SyncParent();
            // Builds the option from the optional NOT token, null when absent, and the DBA token.
            return CreateNotDbaOption(tok0, tok1);
            /* ... | CONSTRAINT ... */
            L19: if(s.MλAlloc(ref b))
            {
                idx = b.c!.RootIndex;
                b.c.Save();
                var f11 = b.c.CreateFragment();
                arg10 = Constraint(in f11);
                if(arg10.MλIsFail())
                {
                    b.c.Rollback();
                }
                else
                {
                    b.c.Sync();
                    b.c.Commit();
                    rslt10 = arg10;
                    goto L20;
                }
            }
            /* ... | EXPORT_WIDTH ... */
            b.c!.Reset(idx);
            goto L21;
            L20: b.c.SyncParent();
            return rslt10;
            L21: if(s.MλAlloc(ref b))
            {
                idx = b.c!.RootIndex;
                b.c.Save();
                var f12 = b.c.CreateFragment();
                arg11 = ExportWidth(in f12);
                if(arg11.MλIsFail())
                {
                    b.c.Rollback();
                }
                else
                {
                    b.c.Sync();
                    b.c.Commit();
                    rslt11 = arg11;
                    goto L22;
                }
            }
            b.c!.Reset(idx);
            goto L23;
            L22: b.c.SyncParent();
            return rslt11;
            // Reached only after all eleven alternatives failed; null signals that no option
            // matched.
            L23: return null;
        }

        /// <summary>
        /// The single-token dialect keywords CREATOR and then OWNER are tried before the base rule.
        /// Only when neither is the next token does the method defer to base.SecurityPrivilege, so
        /// through this override those two keywords never reach the base rule.
        /// </summary>
        protected override SqlSecurityPrivilege SecurityPrivilege(in Fragment<Token> s)
        {
            var b = new CursorForFragment<Token>();
            #pragma warning disable CS0168
            var idx = 0;
            #pragma warning restore CS0168
            Token arg0 = null, rslt0 = null;
            Token arg1 = null, rslt1 = null;
            if(s.MλAlloc(ref b))
            {
                idx = b.c!.RootIndex;
                /* TdCreator = CREATOR */
                if(b.c.MoveNext())
                {
                    if((null != b.c.Value) && b.c.Value.MλMatch(Tokens._CREATOR, this, default(RObjectType)))
                    {
                        this.MλMatched(b.c.Value);
                        arg0 = b.c.Value;
                        goto L0;
                    }
                    else this.MλFailed(b.c.Value);
                }
            }
            // Reset to the root index so the OWNER test reads the same token the CREATOR test saw.
            b.c!.Reset(idx);
            goto L1;
            L0: rslt0 = arg0;
            b.c.SyncParent();
            return CreatePrivilegeCreator(rslt0);
            /* ... | TdOwner = OWNER */
            L1: if(s.MλAlloc(ref b))
            {
                idx = b.c!.RootIndex;
                if(b.c.MoveNext())
                {
                    if((null != b.c.Value) && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._OWNER, this, default(RObjectType)))
                    {
                        this.MλMatched(b.c.Value);
                        arg1 = b.c.Value;
                        goto L2;
                    }
                    else this.MλFailed(b.c.Value);
                }
            }
            b.c!.Reset(idx);
            goto L3;
            L2: rslt1 = arg1;
            b.c.SyncParent();
            return CreatePrivilegeOwner(rslt1);
            // The original fragment s is passed on, so the base rule starts from the fragment
            // itself rather than from this method's cursor.
            L3: return base.SecurityPrivilege(in s);
        }

        /* function = END LPAR expression RPAR [IS [^ | NOT] (UNTIL_CHANGED | UNTIL_CLOSED)] */
        protected virtual SqlExpr EndFunction(in Fragment<Token> s)
        {
            // END, LPAR, expression and RPAR are mandatory, and any miss leads through L0 to a
            // reset and null. After RPAR, EndIsFunction is attempted once. If it fails, the cursor
            // goes back to just after RPAR and the node is built with a null IS part. Example:
            // "END(x)" gives CreateEndFunction(END, LPAR, x, RPAR, null). "END(x) IS UNTIL_CLOSED"
            // passes EndIsFunction's node as the last argument instead.
            var b = new CursorForFragment<Token>();
            // Bit 1 records that the optional IS part has been given up, so L2 takes the skip path
            // only once.
            var uset = 0u;
            var idx = 0;
            Token tok0 = null, tok1 = null;
            SqlExpr arg0 = null, rslt0 = null;
            Token tok2 = null;
            TdEndIsFunction arg1 = null, rslt1 = null;
            // def1 is the value rslt1 falls back to when the optional part is skipped; it is null
            // here.
            TdEndIsFunction def1 = rslt1;
            if(s.MλAlloc(ref b))
            {
                idx = b.c!.RootIndex;
                /* END LPAR expression RPAR */
                if(b.c.MoveNext())
                {
                    if((null != b.c.Value) && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._END_, this, default(RObjectType)))
                    {
                        this.MλMatched(b.c.Value);
                        tok0 = b.c.Value;
                        if(b.c.MoveNext())
                        {
                            if((null != b.c.Value) && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType)))
                            {
                                this.MλMatched(b.c.Value);
                                tok1 = b.c.Value;
                                // Expression gets its own fragment after LPAR; a fail from it ends
                                // up at L0, so the whole function fails.
                                b.c.Save();
                                var f0 = b.c.CreateFragment();
                                arg0 = Expression(in f0);
                                if(arg0.MλIsFail())
                                {
                                    b.c.Rollback();
                                }
                                else
                                {
                                    b.c.Sync();
                                    b.c.Commit();
                                    rslt0 = arg0;
                                    if(b.c.MoveNext())
                                    {
                                        if((null != b.c.Value) && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType)))
                                        {
                                            this.MλMatched(b.c.Value);
                                            tok2 = b.c.Value;
                                            /* [IS ...] */
                                            b.c.Save();
                                            uset &= ~1u;
                                            def1 = rslt1;
                                            b.c.Save();
                                            var f1 = b.c.CreateFragment();
                                            arg1 = EndIsFunction(in f1);
                                            if(arg1.MλIsFail())
                                            {
                                                b.c.Rollback();
                                            }
                                            else
                                            {
                                                b.c.Sync();
                                                b.c.Commit();
                                                rslt1 = arg1;
                                                goto L1;
                                            }
                                            // A failed optional part goes to L2 instead of failing
                                            // the whole function.
                                            goto L2;
                                        }
                                        else this.MλFailed(b.c.Value);
                                    }
                                }
                            }
                            else this.MλFailed(b.c.Value);
                        }
                    }
                    else this.MλFailed(b.c.Value);
                }
                goto L0;
            }
            // The first time through, the optional part is marked skipped, the cursor returns to
            // after RPAR, and rslt1 takes the null default, so the function still succeeds.
            L2: if(0u == (uset & 1u))
            {
                uset |= 1u;
                b.c!.Restore();
                rslt1 = def1;
                goto L1;
            }
            b.c!.Rollback();
            // A mandatory part failed: reset to the root index and return null.
            L0: b.c!.Reset(idx);
            goto L3;
            L1: b.c!.SyncParent();
            // tok0, tok1 and tok2 are the END, LPAR and RPAR tokens; rslt0 is the inner expression
            // and rslt1 the IS clause or null.
            return CreateEndFunction(tok0, tok1, rslt0, tok2, rslt1);
            L3: return null;
        }

        /* function = (INDEX | LEFT | RIGHT) argument_list */
        protected virtual SqlExpr FunctionWithReservedKeyword(in Fragment<Token> s)
        {
            // The first token is tested against INDEX, then LEFT, then RIGHT, without advancing
            // between tests; bits 1 and 2 mark LEFT and RIGHT as tried. A matched keyword becomes
            // a name through CreateQualifiedNameExpr, and then ArgumentList must follow. Example:
            // LEFT followed by an argument list fails INDEX, matches LEFT at L2 and returns
            // CreateFunctionExpr(LEFT name, argument list).
            var b = new CursorForFragment<Token>();
            var uset = 0u;
            var idx = 0;
            // arg0 collects the matched keyword token as the name passed to
            // CreateQualifiedNameExpr.
            IList<Token> arg0 = null;
            SqlExpr arg1 = null, rslt1 = null;
            SqlArgumentList arg2 = null, rslt3 = null;
            if(!s.MλAlloc(ref b)) goto L1;
            idx = b.c!.RootIndex;
            // No token at all: reset to the root index and return null.
            if(!b.c.MoveNext()) goto L3;
            // Save before the keyword tests; L1 restores to it when the argument list fails.
            b.c.Save();
            // Clearing both bits lets the LEFT test and the RIGHT test each run once.
            uset &= ~2u;
            uset &= ~1u;
            if((null != b.c.Value) && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._INDEX, this, default(RObjectType)))
            {
                this.MλMatched(b.c.Value);
            }
            else
            {
                this.MλFailed(b.c.Value);
                // An INDEX mismatch goes on to the LEFT and RIGHT tests on the same token.
                goto L2;
            }
            // b.c.Value is still the matched keyword, because none of the keyword tests moved the
            // cursor.
            L0: Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Token, Token>(ref arg0, b.c!.Value);
            arg1 = CreateQualifiedNameExpr(arg0, null);
            // A fail from CreateQualifiedNameExpr skips the argument list and falls through to L1.
            if(!arg1.MλIsFail())
            {
                rslt1 = arg1;
                /* (ARGUMENTS) */
                b.c.Save();
                var f2 = b.c.CreateFragment();
                arg2 = ArgumentList(in f2);
                if(arg2.MλIsFail())
                {
                    b.c.Rollback();
                }
                else
                {
                    b.c.Sync();
                    b.c.Commit();
                    rslt3 = arg2;
                    goto L4;
                }
            }
            L1: b.c!.Restore();
            // Each remaining keyword is guarded by its bit and tried once. When both are used up,
            // the method rolls back, resets and returns null.
            L2: if(0u == (uset & 1u))
            {
                uset |= 1u;
                if((null != b.c!.Value) && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._LEFT, this, default(RObjectType)))
                {
                    this.MλMatched(b.c.Value);
                    goto L0;
                }
                else this.MλFailed(b.c.Value);
            }
            if(0u == (uset & 2u))
            {
                uset |= 2u;
                if((null != b.c!.Value) && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._RIGHT, this, default(RObjectType)))
                {
                    this.MλMatched(b.c.Value);
                    goto L0;
                }
                else this.MλFailed(b.c.Value);
            }
            b.c!.Rollback();
            L3: b.c!.Reset(idx);
            goto L5;
            L4: b.c.SyncParent();
            // arg1 is the keyword's name expression and rslt3 the parsed argument list.
            return CreateFunctionExpr(arg1, rslt3);
            L5: return null;
        }

        /* = IS [^ | NOT] (UNTIL_CHANGED | UNTIL_CLOSED) */
        protected virtual TdEndIsFunction EndIsFunction(in Fragment<Token> s)
        {
            // IS is required. The optional prefix is then tried as ^, then as NOT, then as absent,
            // and each choice needs UNTIL_CHANGED or UNTIL_CLOSED next. Bit 4 marks the prefix as
            // given up, bit 2 that NOT was tried and bit 1 that UNTIL_CLOSED was tried. Example:
            // "IS UNTIL_CLOSED" fails ^ and NOT, restores to after IS with tok2 null, fails
            // UNTIL_CHANGED and matches UNTIL_CLOSED, so tok3 is UNTIL_CLOSED.
            var b = new CursorForFragment<Token>();
            var uset = 0u;
            var idx = 0;
            Token tok0 = null;
            // def holds the null value tok2 falls back to when the prefix is skipped.
            Token tok2 = null; var def = tok2;
            Token tok3 = null;
            if(!s.MλAlloc(ref b)) goto L7;
            idx = b.c!.RootIndex;
            /* IS */
            if(!b.c.MoveNext()) goto L6;
            if((null != b.c.Value) && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._IS, this, default(RObjectType)))
            {
                this.MλMatched(b.c.Value);
                tok0 = b.c.Value;
            }
            else
            {
                this.MλFailed(b.c.Value);
                goto L6;
            }
            /* [^ | NOT] */
            b.c.Save();
            // Nothing follows IS: the prefix is marked absent, and the missing UNTIL token at L1
            // then ends in failure through L4.
            if(!b.c.MoveNext())
            {
                b.c.Restore();
                uset |= 4u;
                goto L1;
            }
            // Clearing the bits lets NOT be tried and lets the prefix be skipped later, once each.
            uset &= ~4u;
            def = tok2;
            uset &= ~2u;
            if((null != b.c.Value) && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CIRCUMFLEX, this, default(RObjectType)))
            {
                this.MλMatched(b.c.Value);
            }
            else
            {
                this.MλFailed(b.c.Value);
                // A token that is not ^ goes to the NOT test at L5.
                goto L5;
            }
            // tok2 keeps whichever of ^ or NOT matched.
            L0: tok2 = b.c!.Value;
            /* UNTIL_CHANGED | UNTIL_CLOSED */
            L1: if(!b.c!.MoveNext()) goto L4;
            b.c.Save();
            uset &= ~1u;
            if((null != b.c.Value) && b.c.Value.MλMatch(Tokens._UNTIL_CHANGED, this, default(RObjectType)))
            {
                this.MλMatched(b.c.Value);
            }
            else
            {
                this.MλFailed(b.c.Value);
                goto L3;
            }
            L2: tok3 = b.c!.Value;
            goto L8;
            // UNTIL_CLOSED is tested once, on the same token, after UNTIL_CHANGED fails.
            L3: if(0u == (uset & 1u))
            {
                uset |= 1u;
                if((null != b.c!.Value) && b.c.Value.MλMatch(Tokens._UNTIL_CLOSED, this, default(RObjectType)))
                {
                    this.MλMatched(b.c.Value);
                    goto L2;
                }
                else this.MλFailed(b.c.Value);
            }
            b.c!.Rollback();
            // If the prefix was already skipped, no choices remain and the rule fails. Otherwise
            // the cursor is restored to after IS and the next prefix choice is tried.
            L4: if(0u != (uset & 4u))
            {
                b.c!.Rollback();
                goto L6;
            }
            b.c!.Restore();
            // NOT is tried once; a match jumps to L0 to record it in tok2 and then read the UNTIL
            // keyword.
            L5: if(0u == (uset & 2u))
            {
                uset |= 2u;
                if((null != b.c!.Value) && b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._NOT, this, default(RObjectType)))
                {
                    this.MλMatched(b.c.Value);
                    goto L0;
                }
                else this.MλFailed(b.c.Value);
            }
            // The last choice drops the prefix: restore to after IS, put tok2 back to null and
            // read the UNTIL keyword from there.
            if(0u == (uset & 4u))
            {
                uset |= 4u;
                b.c!.Restore();
                tok2 = def;
                goto L1;
            }
            b.c!.Rollback();
            L6: b.c!.Reset(idx);
            goto L9;
            L7: b.c!.Restore();
            goto L3;
            L8: b.c.SyncParent();
            // tok0 is IS, tok2 is the ^ or NOT token or null, and tok3 is the UNTIL keyword; these
            // go to the three-argument CreateEndFunction.
            return CreateEndFunction(tok0, tok2, tok3);
            L9: return null;
        }
    }
}
