/*
 * Parses the valid-time option of a temporal query clause from a token fragment into AST nodes,
 * backtracking over grammar alternatives. TimeOptionValidTime tries three alternatives in order,
 * calling ValidTimePeriodConstructor or PeriodLiteral for the period part and TimeOptionAsOf for
 * an optional trailing AS OF clause; TimeOptionAsOf in turn tries four AS OF forms. Each rule
 * allocates a cursor over the fragment it receives and records its RootIndex, then hands each
 * sub-rule a child fragment created at the cursor, keeping the result only when it is not a fail
 * value. Saved cursor marks are restored or rolled back on failure and committed on success, and a
 * local flags word records which optional or alternative branch has already been tried, so none is
 * attempted twice. A rule that matches calls SyncParent and builds its node through a Create
 * method; one that matches nothing returns null.
 */
using Zenletia.Common.Tools.Parser; using Zenletia.Matchine.Runtime; using Zenletia.Matchine.Runtime.Collections; using Zenletia.Matchine.Runtime.Matcher; using Ast = Miberia.T12Data.Sql.Ast; using Zenletia.Common.AST; using Miberia.AnsiSql.AST; using Miberia.AnsiSql.Parser;
using Zenletia.Parsers.Coco;
using System.Collections.Generic;
using FailMatcherOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

    namespace Miberia.T12Data.Sql.Parser {
        public partial class TdParser {
            #region TimeOptionValidTime
            /*
            TimeOptionValidTime
                : (_CURRENT | _SEQUENCED | _NONSEQUENCED)? _VALIDTIME ValidTimePeriodConstructor TimeOptionAsOf?
                | (_CURRENT | _SEQUENCED | _NONSEQUENCED)? _VALIDTIME PeriodLiteral? TimeOptionAsOf?
                | _NONTEMPORAL
                ;
            */
            #endregion
            protected virtual Ast.TdTimeOptionValidTime TimeOptionValidTime(in Fragment<Token> s) {
                // p_ is the one cursor used by all three alternatives; each alternative allocates
                // it again from s before its first token test.
                CursorForFragment<Token> p_;
                p_ = default(CursorForFragment<Token>);
                // π_ holds one bit per choice point so a retry never repeats a branch: in the
                // first alternative bits 2 and 4 mark SEQUENCED and NONSEQUENCED as tried, 8 marks
                // that the prefix keyword was skipped, and 1 that the optional AS OF was skipped;
                // the second alternative uses 64, 128, 256, 32 (period literal skipped) and 16 in
                // the same roles.
                uint π_ = 0u;
                // ψ0_ keeps the fragment's root index so a failed alternative can Reset the cursor
                // to where it began before the next alternative is tried.
                int ψ0_ = 0;
                Token fst_ = null;
                Token snd_ = null;

                AnsiSql.AST.SqlFunctionExpr sec_ = null;
                AnsiSql.AST.SqlFunctionExpr thr_ = null;

                Ast.TdTimeOptionAsOf fou_ = null;

                Ast.TdTimeOptionAsOf fif_ = null;
                // bk2_fif_ and bk0_fst_ are backups put back when an optional part is dropped, so
                // a value captured by a failed attempt does not reach the built node.
                Ast.TdTimeOptionAsOf bk2_fif_ = fif_;

                Token bk0_fst_ = fst_;

                if (!s.MλAlloc(ref p_))
                {
                    goto π0_;
                }
                ψ0_ = p_.c.RootIndex;
                // Marks the position before the optional prefix keyword so the no-prefix attempt
                // can return to it.
                p_.c.Save();
                // With no token at all there is no prefix to try: bit 8 is set as if the prefix
                // had been skipped and control goes to the VALIDTIME test, which then fails for
                // the same reason.
                if (!p_.c.MoveNext())
                {
                    p_.c.Restore();
                    π_ |= 8u;
                    goto π1_;
                }
                // 4294967287 is every bit but 8, 4294967291 every bit but 4 and 4294967293 every
                // bit but 2, so these three lines start the prefix keyword chain afresh.
                π_ &= 4294967287u;
                bk0_fst_ = fst_;
                π_ &= 4294967291u;
                π_ &= 4294967293u;
                // CURRENT is tried first; on a miss control jumps to π2_ to test SEQUENCED and
                // NONSEQUENCED against the same token.
                if (
                  p_.c.Value != null && p_.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CURRENT, this, default(RObjectType))
                  )
                {
                    this.MλMatched(p_.c.Value);
                }
                else
                {
                    this.MλFailed(p_.c.Value);
                    goto π2_;
                }
                // Common landing point for whichever prefix keyword matched; fst_ keeps that token
                // for the node.
                _0_:
                fst_ = p_.c.Value;
                // VALIDTIME must follow, either after a prefix keyword or, once bit 8 is set,
                // directly at the saved start.
                π1_:
                if (!p_.c.MoveNext())
                {
                    goto π3_;
                }
                if (
                  p_.c.Value != null && p_.c.Value.MλMatch<RObjectType>(Tokens._VALIDTIME, this, default(RObjectType))
                  )
                {
                    this.MλMatched(p_.c.Value);
                }
                else
                {
                    this.MλFailed(p_.c.Value);
                    goto π3_;
                }
                snd_ = p_.c.Value;
                // Marks the position before the period constructor so a failed sub-parse can be
                // rolled back to it.
                p_.c.Save();
                Fragment<Token> χ0_;
                // ValidTimePeriodConstructor parses a child fragment created at the cursor; on
                // success Sync brings this cursor in line with the child and Commit discards the
                // mark.
                χ0_ = p_.c.CreateFragment();
                sec_= this.ValidTimePeriodConstructor(χ0_);
                // A failed constructor ends this attempt at π3_, which either tries another prefix
                // choice or gives up on the alternative.
                if (FailMatcherOps.MλIsFail(sec_))
                {
                    p_.c.Rollback();
                    goto π3_;
                }
                p_.c.Sync();
                p_.c.Commit();
                thr_ = sec_;
                // Two marks are taken: the inner one is rolled back when TimeOptionAsOf fails, the
                // outer one is restored at π0_ to continue without the optional clause.
                p_.c.Save();
                // 4294967294 clears bit 1, leaving the skip branch at π0_ available.
                π_ &= 4294967294u;
                bk2_fif_ = fif_;
                p_.c.Save();
                Fragment<Token> χ1_;
                χ1_ = p_.c.CreateFragment();
                fou_= this.TimeOptionAsOf(χ1_);
                // A failed AS OF parse rolls back only its inner mark and falls through to π0_.
                if (FailMatcherOps.MλIsFail(fou_))
                {
                    p_.c.Rollback();
                }
                else
                {
                    p_.c.Sync();
                    p_.c.Commit();
                    fif_ = fou_;
                    goto π4_;
                }
                // On its first visit this sets bit 1, returns to the mark before the AS OF attempt
                // and succeeds without the clause, so a constructor with nothing after it still
                // matches with fif_ null.
                π0_:
                if ((π_ & 1u) == 0u)
                {
                    π_ |= 1u;
                    p_.c.Restore();
                    fif_ = bk2_fif_;
                    goto π4_;
                }
                else
                {
                    p_.c.Rollback();
                }
                // Reached when VALIDTIME or the constructor is missing. If bit 8 is set every
                // prefix choice is spent, so the mark is dropped and the alternative abandoned;
                // otherwise the cursor returns to the saved start and the remaining prefix choices
                // are tried.
                π3_:
                if ((π_ & 8u) != 0u)
                {
                    p_.c.Rollback();
                    goto π6_;
                }
                else
                {
                    p_.c.Restore();
                }
                // Each keyword test runs at most once per alternative because its bit is set
                // before the test; a match rejoins the common path at _0_.
                π2_:
                if ((π_ & 2u) == 0u)
                {
                    π_ |= 2u;
                    if (
                      p_.c.Value != null && p_.c.Value.MλMatch<RObjectType>(Tokens._SEQUENCED, this, default(RObjectType))
                      )
                    {
                        this.MλMatched(p_.c.Value);
                        goto _0_;
                    }
                    else
                    {
                        this.MλFailed(p_.c.Value);
                    }
                }
                if ((π_ & 4u) == 0u)
                {
                    π_ |= 4u;
                    if (
                      p_.c.Value != null && p_.c.Value.MλMatch<RObjectType>(Tokens._NONSEQUENCED, this, default(RObjectType))
                      )
                    {
                        this.MλMatched(p_.c.Value);
                        goto _0_;
                    }
                    else
                    {
                        this.MλFailed(p_.c.Value);
                    }
                }
                // After the keyword choices the prefix is treated as absent: bit 8 is set, the
                // cursor returns to the saved start, fst_ is reset from its backup and VALIDTIME
                // is tried at the first token.
                if ((π_ & 8u) == 0u)
                {
                    π_ |= 8u;
                    p_.c.Restore();
                    fst_ = bk0_fst_;
                    goto π1_;
                }
                else
                {
                    p_.c.Rollback();
                }
                // Resetting to the fragment root lets the second alternative start from the same
                // tokens.
                π6_:
                p_.c.Reset(ψ0_);
                goto π5_;
                // The node receives the prefix token or null, the VALIDTIME token, no period
                // literal, the AS OF clause or null, and the constructor expression.
                π4_:
                p_.c.SyncParent();
                return CreateTimeOptionValidTime(fst_, snd_, null, fif_, thr_);
                // The second alternative repeats the prefix and VALIDTIME logic with its own bits
                // and backups, but follows VALIDTIME with an optional PeriodLiteral instead of the
                // required constructor, so VALIDTIME with nothing after it matches here.
                π5_:
                Token fif0_ = null;
                Token sev_ = null;
                Ast.TdPeriodLiteral sev0_ = null;

                Ast.TdPeriodLiteral eig_ = null;
                Ast.TdTimeOptionAsOf nin_ = null;

                Ast.TdTimeOptionAsOf ten_ = null;
                Ast.TdTimeOptionAsOf bk4_ten_ = ten_;
                Ast.TdPeriodLiteral bk3_eig_ = eig_;

                Token bk1_fif0_ = fif0_;

                // χ0_ and χ1_ declared in the first alternative are reused for this alternative's
                // child fragments.
                if (!s.MλAlloc(ref p_))
                {
                    goto π7_;
                }
                ψ0_ = p_.c.RootIndex;
                p_.c.Save();
                if (!p_.c.MoveNext())
                {
                    p_.c.Restore();
                    π_ |= 256u;
                    goto π8_;
                }
                // 4294967039, 4294967167 and 4294967231 clear bits 256, 128 and 64, resetting the
                // prefix keyword chain for this alternative.
                π_ &= 4294967039u;
                bk1_fif0_ = fif0_;
                π_ &= 4294967167u;
                π_ &= 4294967231u;
                if (
                  p_.c.Value != null && p_.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CURRENT, this, default(RObjectType))
                  )
                {
                    this.MλMatched(p_.c.Value);
                }
                else
                {
                    this.MλFailed(p_.c.Value);
                    goto π9_;
                }
                _1_:
                fif0_ = p_.c.Value;
                π8_:
                if (!p_.c.MoveNext())
                {
                    goto π10_;
                }
                if (
                  p_.c.Value != null && p_.c.Value.MλMatch<RObjectType>(Tokens._VALIDTIME, this, default(RObjectType))
                  )
                {
                    this.MλMatched(p_.c.Value);
                }
                else
                {
                    this.MλFailed(p_.c.Value);
                    goto π10_;
                }
                sev_ = p_.c.Value;
                p_.c.Save();
                // 4294967263 clears bit 32, keeping the skip branch of the optional period literal
                // open at π11_.
                π_ &= 4294967263u;
                bk3_eig_ = eig_;
                p_.c.Save();
                χ0_ = p_.c.CreateFragment();
                sev0_= this.PeriodLiteral(χ0_);
                // A missing period literal is not fatal: π11_ restores the mark, resets eig_ and
                // continues at π13_ with the AS OF attempt.
                if (FailMatcherOps.MλIsFail(sev0_))
                {
                    p_.c.Rollback();
                    goto π11_;
                }
                p_.c.Sync();
                p_.c.Commit();
                eig_ = sev0_;
                // Both a parsed period literal and the skip path arrive here before the optional
                // AS OF clause.
                π13_:
                p_.c.Save();
                // 4294967279 clears bit 16 for the AS OF skip branch at π7_.
                π_ &= 4294967279u;
                bk4_ten_ = ten_;
                p_.c.Save();
                χ1_ = p_.c.CreateFragment();
                nin_= this.TimeOptionAsOf(χ1_);
                if (FailMatcherOps.MλIsFail(nin_))
                {
                    p_.c.Rollback();
                }
                else
                {
                    p_.c.Sync();
                    p_.c.Commit();
                    ten_ = nin_;
                    goto π14_;
                }
                // Same role as π0_ in the first alternative, keyed on bit 16 and restoring ten_.
                π7_:
                if ((π_ & 16u) == 0u)
                {
                    π_ |= 16u;
                    p_.c.Restore();
                    ten_ = bk4_ten_;
                    goto π14_;
                }
                else
                {
                    p_.c.Rollback();
                }
                // The first visit sets bit 32 and retries from the mark without a period literal;
                // once the bit is set the mark is dropped and control falls through to π10_.
                π11_:
                if ((π_ & 32u) == 0u)
                {
                    π_ |= 32u;
                    p_.c.Restore();
                    eig_ = bk3_eig_;
                    goto π13_;
                }
                else
                {
                    p_.c.Rollback();
                }
                // Same role as π3_ in the first alternative, keyed on bit 256.
                π10_:
                if ((π_ & 256u) != 0u)
                {
                    p_.c.Rollback();
                    goto π16_;
                }
                else
                {
                    p_.c.Restore();
                }
                π9_:
                if ((π_ & 64u) == 0u)
                {
                    π_ |= 64u;
                    if (
                      p_.c.Value != null && p_.c.Value.MλMatch<RObjectType>(Tokens._SEQUENCED, this, default(RObjectType))
                      )
                    {
                        this.MλMatched(p_.c.Value);
                        goto _1_;
                    }
                    else
                    {
                        this.MλFailed(p_.c.Value);
                    }
                }
                if ((π_ & 128u) == 0u)
                {
                    π_ |= 128u;
                    if (
                      p_.c.Value != null && p_.c.Value.MλMatch<RObjectType>(Tokens._NONSEQUENCED, this, default(RObjectType))
                      )
                    {
                        this.MλMatched(p_.c.Value);
                        goto _1_;
                    }
                    else
                    {
                        this.MλFailed(p_.c.Value);
                    }
                }
                if ((π_ & 256u) == 0u)
                {
                    π_ |= 256u;
                    p_.c.Restore();
                    fif0_ = bk1_fif0_;
                    goto π8_;
                }
                else
                {
                    p_.c.Rollback();
                }
                π16_:
                p_.c.Reset(ψ0_);
                goto π15_;
                // The node receives the prefix token or null, the VALIDTIME token, the period
                // literal or null, the AS OF clause or null, and no constructor.
                π14_:
                p_.c.SyncParent();
                return CreateTimeOptionValidTime(fif0_, sev_, eig_, ten_, null);
                // Third alternative: NONTEMPORAL alone, with no prefix, period or AS OF; an empty
                // fragment or any other first token resets the cursor and the method returns null.
                π15_:
                Token sta_ = null;
                if (s.MλAlloc(ref p_))
                {
                    ψ0_ = p_.c.RootIndex;
                    if (p_.c.MoveNext())
                    {
                        if (
                          p_.c.Value != null && p_.c.Value.MλMatch<RObjectType>(Tokens._NONTEMPORAL, this, default(RObjectType))
                          )
                        {
                            this.MλMatched(p_.c.Value);
                            sta_ = p_.c.Value;
                            goto π17_;
                        }
                        else
                        {
                            this.MλFailed(p_.c.Value);
                        }
                    }
                }
                p_.c.Reset(ψ0_);
                goto π18_;
                π17_:
                p_.c.SyncParent();
                // Only the first argument is set for the NONTEMPORAL form.
                return CreateTimeOptionValidTime(sta_, null, null, null, null);
                π18_:
                return null;
            }
            #region ValidTimePeriodConstructor
            /*
            ValidTimePeriodConstructor
                : _PERIOD <PosToken i %append> a=ArgumentList -> creator.CreateFunctionExpr(creator.CreateQualifiedNameExpr(i, null), a)
                ;
            */
            #endregion
            protected virtual AnsiSql.AST.SqlFunctionExpr ValidTimePeriodConstructor(in Fragment<Token> s) {
                CursorForFragment<Token> p_;
                p_ = default(CursorForFragment<Token>);
                int ψ0_ = 0;
                // i collects the PERIOD token through AddBinding and later becomes the qualified
                // name of the function expression.
                IList<Token> i = null;
                AnsiSql.AST.SqlArgumentList a = null;

                AnsiSql.AST.SqlArgumentList a0_ = null;

                if (s.MλAlloc(ref p_))
                {
                    ψ0_ = p_.c.RootIndex;
                    if (p_.c.MoveNext())
                    {
                        if (
                          p_.c.Value != null && p_.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._PERIOD, this, default(RObjectType))
                          )
                        {
                            this.MλMatched(p_.c.Value);
                        }
                        else
                        {
                            this.MλFailed(p_.c.Value);
                            goto π0_;
                        }
                        // The PERIOD token is bound before the argument list is parsed, so i is
                        // filled even on paths that later fail and return null.
                        MatcherOps.AddBinding(ref i, p_.c.Value);
                        p_.c.Save();
                        Fragment<Token> χ0_;
                        χ0_ = p_.c.CreateFragment();
                        // The argument list is required; if it fails the mark is rolled back, the
                        // cursor reset and null returned, so PERIOD alone is rejected.
                        a= this.ArgumentList(ref χ0_);
                        if (FailMatcherOps.MλIsFail(a))
                        {
                            p_.c.Rollback();
                            goto π0_;
                        }
                        p_.c.Sync();
                        p_.c.Commit();
                        a0_ = a;
                        goto π1_;
                    }
                }
                // Any failure, including an empty fragment or a first token other than PERIOD,
                // resets the cursor to the root index.
                π0_:
                p_.c.Reset(ψ0_);
                goto π2_;
                π1_:
                p_.c.SyncParent();
                // The name expression is built from the PERIOD token with a null second argument,
                // and a0_ supplies the parsed arguments.
                return CreateFunctionExpr(CreateQualifiedNameExpr(i, null), a0_);
                π2_:
                return null;
            }
            #region TimeOptionAsOf
            /*
            TimeOptionAsOf
                : _AS _OF d=DatetimeLiteral -> creator.CreateTimeOptionAsOf($0, $1, d, null, null)

                | _AS _OF d=DateTimeValueFunction -> creator.CreateTimeOptionAsOf($0, $1, d, null, null)

                | _AS _OF q=SubQuery i=Name? -> creator.CreateTimeOptionAsOf($0, $1, null, q, i)

                | _AS _OF e=Expression -> creator.CreateTimeOptionAsOf($0, $1, $e, null, null)
                ;
            */
            #endregion
            protected virtual Ast.TdTimeOptionAsOf TimeOptionAsOf(in Fragment<Token> s) {
                CursorForFragment<Token> p_;
                p_ = default(CursorForFragment<Token>);
                // π_ is used only by the subquery form, whose bit 1 marks that the optional
                // trailing name was skipped.
                uint π_ = 0u;
                int ψ0_ = 0;
                Token fst_ = null;
                Token snd_ = null;
                AnsiSql.AST.SqlLiteralExpr trd_ = null;
                // χ0_ is shared by all four forms for the sub-rule that follows AS OF.
                Fragment<Token> χ0_;
                χ0_ = default(Fragment<Token>);

                // First form: AS OF then a datetime literal. Forms are tried in order and the
                // first match wins, so tokens DatetimeLiteral accepts never reach the general
                // Expression form.
                if (s.MλAlloc(ref p_))
                {
                    ψ0_ = p_.c.RootIndex;
                    if (p_.c.MoveNext())
                    {
                        if (
                          p_.c.Value != null && p_.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType))
                          )
                        {
                            this.MλMatched(p_.c.Value);
                        }
                        else
                        {
                            this.MλFailed(p_.c.Value);
                            goto π0_;
                        }
                        fst_ = p_.c.Value;
                        if (p_.c.MoveNext())
                        {
                            if (
                              p_.c.Value != null && p_.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._OF, this, default(RObjectType))
                              )
                            {
                                this.MλMatched(p_.c.Value);
                            }
                            else
                            {
                                this.MλFailed(p_.c.Value);
                                goto π0_;
                            }
                            snd_ = p_.c.Value;
                            p_.c.Save();
                            χ0_ = p_.c.CreateFragment();
                            // Each sub-rule call follows one pattern: Save, parse a child
                            // fragment, then Sync and Commit on success or Rollback on failure.
                            trd_= this.DatetimeLiteral(ref χ0_);
                            if (FailMatcherOps.MλIsFail(trd_))
                            {
                                p_.c.Rollback();
                                goto π0_;
                            }
                            p_.c.Sync();
                            p_.c.Commit();
                            goto π1_;
                        }
                    }
                }
                // A failure at any step resets the cursor to the root index before the next form
                // is tried.
                π0_:
                p_.c.Reset(ψ0_);
                goto π2_;
                π1_:
                p_.c.SyncParent();
                // The literal fills the third argument; the subquery and name arguments stay null.
                return CreateTimeOptionAsOf(fst_, snd_, trd_, null, null);
                π2_:
                Token fst0_ = null;
                Token snd0_ = null;
                AnsiSql.AST.SqlDateTimeValueFunction snd1_ = null;

                // Second form: AS OF then a date-time value function, placed in the same third
                // argument as the literal.
                if (s.MλAlloc(ref p_))
                {
                    ψ0_ = p_.c.RootIndex;
                    if (p_.c.MoveNext())
                    {
                        if (
                          p_.c.Value != null && p_.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType))
                          )
                        {
                            this.MλMatched(p_.c.Value);
                        }
                        else
                        {
                            this.MλFailed(p_.c.Value);
                            goto π3_;
                        }
                        fst0_ = p_.c.Value;
                        if (p_.c.MoveNext())
                        {
                            if (
                              p_.c.Value != null && p_.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._OF, this, default(RObjectType))
                              )
                            {
                                this.MλMatched(p_.c.Value);
                            }
                            else
                            {
                                this.MλFailed(p_.c.Value);
                                goto π3_;
                            }
                            snd0_ = p_.c.Value;
                            p_.c.Save();
                            χ0_ = p_.c.CreateFragment();
                            snd1_= this.DateTimeValueFunction(ref χ0_);
                            if (FailMatcherOps.MλIsFail(snd1_))
                            {
                                p_.c.Rollback();
                                goto π3_;
                            }
                            p_.c.Sync();
                            p_.c.Commit();
                            goto π4_;
                        }
                    }
                }
                π3_:
                p_.c.Reset(ψ0_);
                goto π5_;
                π4_:
                p_.c.SyncParent();
                return CreateTimeOptionAsOf(fst0_, snd0_, snd1_, null, null);
                π5_:
                Token fst1_ = null;
                Token snd2_ = null;
                AnsiSql.AST.SqlSubQuery trd0_ = null;

                AnsiSql.AST.SqlName snd3_ = null;
                AnsiSql.AST.SqlName res0_ = null;
                AnsiSql.AST.SqlName bk0_res0_ = res0_;

                // Third form: AS OF then a subquery and an optional name.
                if (!s.MλAlloc(ref p_))
                {
                    goto π6_;
                }
                ψ0_ = p_.c.RootIndex;
                if (!p_.c.MoveNext())
                {
                    goto π7_;
                }
                if (
                  p_.c.Value != null && p_.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType))
                  )
                {
                    this.MλMatched(p_.c.Value);
                }
                else
                {
                    this.MλFailed(p_.c.Value);
                    goto π7_;
                }
                fst1_ = p_.c.Value;
                if (!p_.c.MoveNext())
                {
                    goto π7_;
                }
                if (
                  p_.c.Value != null && p_.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._OF, this, default(RObjectType))
                  )
                {
                    this.MλMatched(p_.c.Value);
                }
                else
                {
                    this.MλFailed(p_.c.Value);
                    goto π7_;
                }
                snd2_ = p_.c.Value;
                p_.c.Save();
                χ0_ = p_.c.CreateFragment();
                trd0_= this.SubQuery(ref χ0_);
                if (FailMatcherOps.MλIsFail(trd0_))
                {
                    p_.c.Rollback();
                    goto π7_;
                }
                p_.c.Sync();
                p_.c.Commit();
                // Outer mark for skipping the name, inner mark for undoing a failed Name parse;
                // 4294967294 clears bit 1 so the skip branch at π6_ stays open.
                p_.c.Save();
                π_ &= 4294967294u;
                bk0_res0_ = res0_;
                p_.c.Save();
                Fragment<Token> χ1_;
                χ1_ = p_.c.CreateFragment();
                snd3_= this.Name(ref χ1_);
                // When Name fails, control falls to π6_, whose first visit restores the outer
                // mark, resets res0_ and succeeds, so a subquery with no name still matches with a
                // null name.
                if (FailMatcherOps.MλIsFail(snd3_))
                {
                    p_.c.Rollback();
                }
                else
                {
                    p_.c.Sync();
                    p_.c.Commit();
                    res0_ = snd3_;
                    goto π8_;
                }
                π6_:
                if ((π_ & 1u) == 0u)
                {
                    π_ |= 1u;
                    p_.c.Restore();
                    res0_ = bk0_res0_;
                    goto π8_;
                }
                else
                {
                    p_.c.Rollback();
                }
                π7_:
                p_.c.Reset(ψ0_);
                goto π9_;
                π8_:
                p_.c.SyncParent();
                // Subquery and name fill the fourth and fifth arguments while the third stays
                // null.
                return CreateTimeOptionAsOf(fst1_, snd2_, null, trd0_, res0_);
                π9_:
                Token fst2_ = null;
                Token snd4_ = null;
                AnsiSql.AST.SqlExpr trd1_ = null;

                // Last form: AS OF then any expression, reached only when the three earlier forms
                // fail.
                if (s.MλAlloc(ref p_))
                {
                    ψ0_ = p_.c.RootIndex;
                    if (p_.c.MoveNext())
                    {
                        if (
                          p_.c.Value != null && p_.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._AS, this, default(RObjectType))
                          )
                        {
                            this.MλMatched(p_.c.Value);
                        }
                        else
                        {
                            this.MλFailed(p_.c.Value);
                            goto π10_;
                        }
                        fst2_ = p_.c.Value;
                        if (p_.c.MoveNext())
                        {
                            if (
                              p_.c.Value != null && p_.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._OF, this, default(RObjectType))
                              )
                            {
                                this.MλMatched(p_.c.Value);
                            }
                            else
                            {
                                this.MλFailed(p_.c.Value);
                                goto π10_;
                            }
                            snd4_ = p_.c.Value;
                            p_.c.Save();
                            χ0_ = p_.c.CreateFragment();
                            trd1_= this.Expression(ref χ0_);
                            if (FailMatcherOps.MλIsFail(trd1_))
                            {
                                p_.c.Rollback();
                                goto π10_;
                            }
                            p_.c.Sync();
                            p_.c.Commit();
                            goto π11_;
                        }
                    }
                }
                π10_:
                p_.c.Reset(ψ0_);
                goto π12_;
                π11_:
                p_.c.SyncParent();
                // The expression goes in the same third argument used by the literal and function
                // forms.
                return CreateTimeOptionAsOf(fst2_, snd4_, trd1_, null, null);
                π12_:
                return null;
            }
        }
    }
