/*
 * Parses dialect-specific SQL by backtracking over a token cursor. It handles runs of adjacent
 * string or hex-byte literals that form an implicit concatenation, including a Unicode-escape
 * form, and table constraint definitions that may carry a temporal time option. Each rule
 * allocates a cursor over its input fragment and saves a position before every sub-rule. It rolls
 * back when the sub-rule returns a failure value, and commits and syncs when it succeeds. On
 * success it syncs the parent and calls a Create factory; it returns null when no alternative
 * matches. Bits of a local flag word record which optional parts have already been dropped, so
 * each fallback is taken at most once.
 */
namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : Miberia.AnsiSql.Parser.SqlParser
    {
        /// <summary>
        /// Tries two alternatives over the same tokens. The first collects adjacent elements and
        /// succeeds only when there are at least two, the first is a character string literal
        /// starting with U&amp;, and a Unicode escape specifier follows; it returns
        /// CreateUnicodeConcatenation. Otherwise the cursor is reset and the elements are collected
        /// again. The second alternative needs only two or more elements and returns
        /// CreateImplicitConcatenation. For example, 'ab' 'cd' yields a plain concatenation, while
        /// a lone 'ab' yields null.
        /// </summary>
        protected virtual Miberia.T12Data.Sql.Ast.TdImplicitConcatenation ImplicitConcatenation(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> b = default(Zenletia.Matchine.Runtime.CursorForFragment <Zenletia.Parsers.Coco.Token>);
            System.UInt32 c = 0;
            int d = 0;
            int e = 0;
            Zenletia.Matchine.Runtime.Collections.Slice<Zenletia.Parsers.Coco.Token> f = default(Zenletia.Matchine.Runtime.Collections.Slice<Zenletia.Parsers.Coco.Token>);
            Miberia.AnsiSql.AST.SqlExpr h = null;
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlExpr> i = null;
            Miberia.AnsiSql.AST.SqlUnicodeEscapeSpecifier l = null;
            Miberia.AnsiSql.AST.SqlUnicodeEscapeSpecifier m = null;
            int n = 0;
            Miberia.T12Data.Sql.Ast.TdCharacterStringLiteral o = default(Miberia.T12Data.Sql.Ast.TdCharacterStringLiteral);
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> p = default(Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>);
            // If no cursor can be allocated, the Unicode alternative is skipped and control
            // reaches the reset before the plain alternative.
            if (s.MλAlloc(ref b))
            {
                // e is the start position that both alternatives reset to when they give up.
                e = b.c.RootIndex;
                // 4294967294 has every bit set except the lowest, so this clears flag 1, which
                // later shows whether any element matched in this alternative.
                c = (c & 4294967294);
                // d marks where the slice f of matched tokens begins, one past the root index.
                d = (b.c.RootIndex+1);
                n = ((i == null)?0:i.Count);
            // Each pass parses one more element in a fresh fragment. The first failure rolls the
            // cursor back to before that attempt and leaves the loop, so a trailing token that is
            // not a literal stays unconsumed.
            SqlExprRepetition5:
                {
                    b.c.Save();
                    Miberia.T12Data.Sql.Parser.TdParser ab = this;
                    p = b.c.CreateFragment();
                    h = ab.ImplicitConcatenationElement(in p);
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(h))
                    {
                        b.c.Rollback();
                        goto SqlExprRepetition6;
                    }
                    b.c.Sync();
                    b.c.Commit();
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlExpr>(ref i, h);
                    c = (c | 1);
                    b.c.CreateSlice(d, ref f);
                }
                // n is the count after the last successful element; SetLength uses it below.
                n = ((i == null)?0:i.Count);
                goto SqlExprRepetition5;
            // Flag 1 is set only if at least one element matched, so an empty run skips straight
            // to the reset.
            SqlExprRepetition6:
                if ((c & 1) != 0)
                {
                    // Trims i to the count recorded after the last successful element.
                    Zenletia.Matchine.Runtime.MatcherOps.SetLength(i, n);
                    // A single element is not a concatenation, so one literal on its own falls
                    // through to the reset below.
                    if ((i.Count >= 2))
                    {
                        o = i[0] as Miberia.T12Data.Sql.Ast.TdCharacterStringLiteral;
                        if ((null != o))
                        {
                            // string.StartsWith(string) compares with the current culture and is
                            // case-sensitive, so only an uppercase U& prefix selects the Unicode
                            // form.
                            if (o.Literal.Text.StartsWith(@"U&"))
                            {
                                b.c.Save();
                                Miberia.T12Data.Sql.Parser.TdParser ak = this;
                                p = b.c.CreateFragment();
                                // The escape specifier is required for this form. If it is absent
                                // the cursor rolls back and control falls through, so a U& run
                                // without one is parsed again below as a plain concatenation.
                                l = ak.UnicodeEscapeSpecifier(ref p);
                                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l))
                                {
                                    b.c.Rollback();
                                }
                                else
                                {
                                    b.c.Sync();
                                    b.c.Commit();
                                    m = l;
                                    goto Option1;
                                }
                            }
                        }
                    }
                }
            }
            // Reached whenever the Unicode form does not apply. The reset to e makes the second
            // alternative reread the same tokens from the start.
            b.c.Reset(e);
            goto Option2;
        Option1:
            b.c.SyncParent();
            // i holds every element, including the leading U& literal, and m holds the escape
            // specifier.
            return this.CreateUnicodeConcatenation(i, m);
        Option2:
            Zenletia.Matchine.Runtime.Collections.Slice<Zenletia.Parsers.Coco.Token> q = default(Zenletia.Matchine.Runtime.Collections.Slice<Zenletia.Parsers.Coco.Token>);
            Miberia.AnsiSql.AST.SqlExpr r = null;
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlExpr> t = null;
            int u = 0;
            if (s.MλAlloc(ref b))
            {
                e = b.c.RootIndex;
                // Clears flag 2, this alternative's counterpart of flag 1; 4294967293 has every
                // bit set except that one.
                c = (c & 4294967293);
                d = (b.c.RootIndex+1);
                u = ((t == null)?0:t.Count);
            // Same collecting loop as above, this time into t, stopping at the first token that is
            // not an element.
            SqlExprRepetition7:
                {
                    b.c.Save();
                    Miberia.T12Data.Sql.Parser.TdParser als = this;
                    p = b.c.CreateFragment();
                    r = als.ImplicitConcatenationElement(in p);
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(r))
                    {
                        b.c.Rollback();
                        goto SqlExprRepetition8;
                    }
                    b.c.Sync();
                    b.c.Commit();
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.AnsiSql.AST.SqlExpr, Miberia.AnsiSql.AST.SqlExpr>(ref t, r);
                    c = (c | 2);
                    b.c.CreateSlice(d, ref q);
                }
                u = ((t == null)?0:t.Count);
                goto SqlExprRepetition7;
            SqlExprRepetition8:
                if ((c & 2) != 0)
                {
                    Zenletia.Matchine.Runtime.MatcherOps.SetLength(t, u);
                    // Two or more elements suffice here; no prefix or escape specifier is checked.
                    if ((t.Count >= 2))
                        goto Option3;
                }
            }
            // No run of at least two elements was found, so the cursor returns to e and the rule
            // yields null.
            b.c.Reset(e);
            goto __ConcRes1;
        Option3:
            b.c.SyncParent();
            return this.CreateImplicitConcatenation(t);
        __ConcRes1:
            return null;
        }
        /// <summary>
        /// Parses one concatenation element. A hexadecimal byte literal is tried first and, failing
        /// that, a character string literal called with false; the first that matches is returned,
        /// otherwise null. Because the hex form is tried first, tokens that both rules would accept
        /// come back as a hex byte literal.
        /// </summary>
        protected virtual Miberia.AnsiSql.AST.SqlExpr ImplicitConcatenationElement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> b = default(Zenletia.Matchine.Runtime.CursorForFragment <Zenletia.Parsers.Coco.Token>);
            int c = 0;
            Miberia.AnsiSql.AST.SqlExpr d = null;
            Miberia.AnsiSql.AST.SqlExpr e = null;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f = default(Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>);
            if (s.MλAlloc(ref b))
            {
                c = b.c.RootIndex;
                b.c.Save();
                f = b.c.CreateFragment();
                d = HexadecimalByteLiteral(in f);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(d))
                {
                    b.c.Rollback();
                    goto Option1;
                }
                b.c.Sync();
                b.c.Commit();
                e = d;
                goto Option2;
            }
            // Allocation failure here skips the hex attempt but still lets the string-literal
            // attempt run.
            b.c.Reset(c);
            goto Option3;
        Option1:
            b.c.Reset(c);
            goto Option3;
        Option2:
            b.c.SyncParent();
            return e;
        Option3:
            Miberia.AnsiSql.AST.SqlExpr h = null;
            Miberia.AnsiSql.AST.SqlExpr i = null;
            if (s.MλAlloc(ref b))
            {
                c = b.c.RootIndex;
                b.c.Save();
                Miberia.T12Data.Sql.Parser.TdParser ai = this;
                f = b.c.CreateFragment();
                h = ai.CharacterStringLiteral(in f, false);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(h))
                {
                    b.c.Rollback();
                    goto Option5;
                }
                b.c.Sync();
                b.c.Commit();
                i = h;
                goto Option6;
            }
            b.c.Reset(c);
            goto Option7;
        Option5:
            b.c.Reset(c);
            goto __ConcRes2;
        Option6:
            b.c.SyncParent();
            return i;
        Option7:
        __ConcRes2:
            return null;
        }
        /// <summary>
        /// Parses an optional constraint name definition, an optional time option expression, a
        /// required table constraint and an optional constraint characteristics entry, in that
        /// order. Flags 4, 2 and 1 of c mark that the name, the time option and the characteristics
        /// have been dropped. When the table constraint fails, the rule first drops the time
        /// option, then the name, and returns null once both drops are used.
        /// </summary>
        protected override Miberia.AnsiSql.AST.SqlTableConstraintDefinition TableConstraintDefinition(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> b = default(Zenletia.Matchine.Runtime.CursorForFragment <Zenletia.Parsers.Coco.Token>);
            System.UInt32 c = 0;
            int d = 0;
            Miberia.AnsiSql.AST.SqlConstraintNameDefinition e = null;
            Miberia.AnsiSql.AST.SqlConstraintNameDefinition f = null;
            Miberia.T12Data.Sql.Ast.TdTimeOptionExpression h = null;
            Miberia.T12Data.Sql.Ast.TdTimeOptionExpression i = null;
            Miberia.AnsiSql.AST.SqlTableConstraint l = null;
            Miberia.AnsiSql.AST.SqlTableConstraint m = null;
            Miberia.AnsiSql.AST.ISqlConstraintCharacteristics n = null;
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.ISqlConstraintCharacteristics> o = null;
            int p = 0;
            // q and r keep the starting null values of i and f, used to reset them when their
            // optional part is dropped.
            Miberia.T12Data.Sql.Ast.TdTimeOptionExpression q = i;
            Miberia.AnsiSql.AST.SqlConstraintNameDefinition r = f;
            if (!(s.MλAlloc(ref b)))
            goto NullableOption1;
            // d is the position the rule resets to before returning null.
            d = b.c.RootIndex;
            b.c.Save();
            // 4294967291 has every bit set except 4, so this clears the name flag.
            c = (c & 4294967291);
            r = f;
            b.c.Save();
            Miberia.T12Data.Sql.Parser.TdParser u = this;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> t = b.c.CreateFragment();
            e = u.ConstraintNameDefinition(ref t);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(e))
            {
                b.c.Rollback();
                // A missing name is not an error. NullableOption2 restores the position, nulls f
                // and continues with the time option.
                goto NullableOption2;
            }
            b.c.Sync();
            b.c.Commit();
            f = e;
        NullableOption4:
            b.c.Save();
            c = (c & 4294967293);
            q = i;
            b.c.Save();
            Miberia.T12Data.Sql.Parser.TdParser v = this;
            t = b.c.CreateFragment();
            // The time option is optional in the same way. On failure, NullableOption3 restores
            // the position and nulls i before the table constraint is tried.
            h = v.TimeOptionExpression(in t);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(h))
            {
                b.c.Rollback();
                goto NullableOption3;
            }
            b.c.Sync();
            b.c.Commit();
            i = h;
        NullableOption5:
            b.c.Save();
            Miberia.T12Data.Sql.Parser.TdParser ac = this;
            t = b.c.CreateFragment();
            // The table constraint is required. Its failure goes to NullableOption3, which drops
            // the time option and retries; if that was already done, control falls through to
            // NullableOption2, which drops the name.
            l = ac.TableConstraint(ref t);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(l))
            {
                b.c.Rollback();
                goto NullableOption3;
            }
            b.c.Sync();
            b.c.Commit();
            m = l;
            b.c.Save();
            c = (c & 4294967294);
            // p records the list length before the characteristics attempt, so SetLength can put
            // the list back to that length when the attempt is dropped.
            p = ((o == null)?0:o.Count);
            b.c.Save();
            Miberia.T12Data.Sql.Parser.TdParser al = this;
            t = b.c.CreateFragment();
            // At most one characteristics entry is parsed here, and it is the only way o gets an
            // entry; otherwise o stays null.
            n = al.ConstraintCharacteristics(ref t);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(n))
            {
                b.c.Rollback();
            }
            else
            {
                b.c.Sync();
                b.c.Commit();
                Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.AnsiSql.AST.ISqlConstraintCharacteristics, Miberia.AnsiSql.AST.ISqlConstraintCharacteristics>(ref o, n);
                goto Option4;
            }
        // Reached when the characteristics attempt fails. The first time, flag 1 is set, the
        // position restored and o's length put back, and the definition is still built from what
        // matched.
        NullableOption1:
            if ((c & 1) == 0)
            {
                c = (c | 1);
                b.c.Restore();
                Zenletia.Matchine.Runtime.MatcherOps.SetLength(o, p);
                goto Option4;
            }
            b.c.Rollback();
        // First fallback: drop the time option, reset i to null and retry the table constraint. If
        // this was already done, roll back and try dropping the name.
        NullableOption3:
            if ((c & 2) == 0)
            {
                c = (c | 2);
                b.c.Restore();
                i = q;
                goto NullableOption5;
            }
            b.c.Rollback();
        // Second fallback: drop the name, reset f and rerun from the time option. If the name was
        // already dropped, the rule resets to d and fails with null.
        NullableOption2:
            if ((c & 4) == 0)
            {
                c = (c | 4);
                b.c.Restore();
                f = r;
                goto NullableOption4;
            }
            b.c.Rollback();
            b.c.Reset(d);
            goto Option5;
        Option4:
            b.c.SyncParent();
            // A parsed time option selects the temporal factory. f is null when the name was
            // dropped, and o is null when no characteristics matched.
            if (null == i)
            {
                return this.CreateTableConstraintDefinition(f, m, o);
            }
            else
            {
                return this.CreateTemporalTableConstraintDefinition(f, i, m, o);
            }
        Option5:
            return null;
        }
        /// <summary>
        /// Has two alternatives. The first is a time option qualifier, optionally followed by _AND
        /// and a second qualifier, giving CreateTimeOptionExpression(first, and-token, second,
        /// null). The second is a TdTimeOptionAsOf alone, giving CreateTimeOptionExpression with
        /// three nulls and that node. If the first qualifier fails, the cursor resets to d and the
        /// second alternative is tried. A lone qualifier leaves the token and second qualifier
        /// null.
        /// </summary>
        protected virtual Miberia.T12Data.Sql.Ast.TdTimeOptionExpression TimeOptionExpression(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> b = default(Zenletia.Matchine.Runtime.CursorForFragment <Zenletia.Parsers.Coco.Token>);
            System.UInt32 c = 0;
            int d = 0;
            Miberia.T12Data.Sql.Ast.TdTimeOptionQualifier e = null;
            Miberia.T12Data.Sql.Ast.TdTimeOptionQualifier f = null;
            Zenletia.Parsers.Coco.Token h = null;
            Miberia.T12Data.Sql.Ast.TdTimeOptionQualifier i = null;
            Miberia.T12Data.Sql.Ast.TdTimeOptionQualifier l = null;
            br<Miberia.T12Data.Sql.Ast.TdTimeOptionQualifier, Zenletia.Parsers.Coco.Token> m = null;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> n = default(Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>);
            if (s.MλAlloc(ref b))
            {
                d = b.c.RootIndex;
                b.c.Save();
                Miberia.T12Data.Sql.Parser.TdParser r = this;
                n = b.c.CreateFragment();
                e = r.TimeOptionQualifier(in n);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(e))
                {
                    b.c.Rollback();
                    goto Option1;
                }
                b.c.Sync();
                b.c.Commit();
                f = e;
                b.c.Save();
                // With no token after the first qualifier, the expression is built from that
                // qualifier alone, with h and l still null.
                if (!(b.c.MoveNext()))
            goto Option2;
                // Clears flag 1, which marks the optional _AND part as dropped.
                c = (c & 4294967294);
                m = new br<Miberia.T12Data.Sql.Ast.TdTimeOptionQualifier, Zenletia.Parsers.Coco.Token>(l, h);
            // A null current token counts as a mismatch, since that branch always reports failure.
            Terminal2:
                if (null == b.c.Value)
                {
                    _ = Miberia.AnsiSql.Parser.Tokens._AND;
                    if (!(false))
                    {
                        this.MλFailed(b.c.Value);
                        goto Terminal3;
                    }
                }
                else
                {
                    if (!(b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._AND, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                    {
                        this.MλFailed(b.c.Value);
                        goto Terminal3;
                    }
                }
                this.MλMatched(b.c.Value);
                // h keeps the _AND token, which is passed to the factory.
                h = b.c.Value;
                b.c.Save();
                Miberia.T12Data.Sql.Parser.TdParser af = this;
                n = b.c.CreateFragment();
                // Once _AND has matched, the second qualifier is required. If it fails, the whole
                // _AND part is dropped rather than just the qualifier.
                i = af.TimeOptionQualifier(in n);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(i))
                {
                    b.c.Rollback();
                    goto Terminal3;
                }
                b.c.Sync();
                b.c.Commit();
                l = i;
                goto Option2;
            }
        // On the first failure of the _AND part, the position is restored and l and h return to
        // their pre-attempt values, so the result carries only the first qualifier.
        Terminal3:
            if ((c & 1) == 0)
            {
                b.c.Restore();
                c = (c | 1);
                l = m.vt;
                h = m.tka;
                goto Option2;
            }
            b.c.Rollback();
        // Resets so the TdTimeOptionAsOf alternative starts from the same position as the
        // qualifier attempt.
        Option1:
            b.c.Reset(d);
            goto Option3;
        Option2:
            b.c.SyncParent();
            return this.CreateTimeOptionExpression(f, h, l, null);
        Option3:
            Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf o = null;
            Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf p = null;
            if (s.MλAlloc(ref b))
            {
                d = b.c.RootIndex;
                b.c.Save();
                Miberia.T12Data.Sql.Parser.TdParser aq = this;
                n = b.c.CreateFragment();
                o = aq.TimeOptionAsOf(in n);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(o))
                {
                    b.c.Rollback();
                    goto Option4;
                }
                b.c.Sync();
                b.c.Commit();
                p = o;
                goto Option5;
            }
            b.c.Reset(d);
            goto Option6;
        Option4:
            b.c.Reset(d);
            goto __ConcRes3;
        Option5:
            b.c.SyncParent();
            return this.CreateTimeOptionExpression(null,null,null, p);
        Option6:
        __ConcRes3:
            return null;
        }
        /// <summary>
        /// Ordered choice: a transaction-time option is tried first, then a valid-time option from
        /// the same position. The first match is returned, otherwise null.
        /// </summary>
        protected virtual Miberia.T12Data.Sql.Ast.TdTimeOptionQualifier TimeOptionQualifier(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> b = default(Zenletia.Matchine.Runtime.CursorForFragment <Zenletia.Parsers.Coco.Token>);
            int c = 0;
            Miberia.T12Data.Sql.Ast.TdTimeOptionTransactionTime d = null;
            Miberia.T12Data.Sql.Ast.TdTimeOptionTransactionTime e = null;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f = default(Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>);
            if (s.MλAlloc(ref b))
            {
                c = b.c.RootIndex;
                b.c.Save();
                Miberia.T12Data.Sql.Parser.TdParser l = this;
                f = b.c.CreateFragment();
                d = l.TimeOptionTransactionTime(in f);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(d))
                {
                    b.c.Rollback();
                    goto Option1;
                }
                b.c.Sync();
                b.c.Commit();
                e = d;
                goto Option2;
            }
            b.c.Reset(c);
            goto Option3;
        Option1:
            b.c.Reset(c);
            goto Option3;
        Option2:
            b.c.SyncParent();
            return e;
        Option3:
            Miberia.T12Data.Sql.Ast.TdTimeOptionValidTime h = null;
            Miberia.T12Data.Sql.Ast.TdTimeOptionValidTime i = null;
            if (s.MλAlloc(ref b))
            {
                c = b.c.RootIndex;
                b.c.Save();
                Miberia.T12Data.Sql.Parser.TdParser m = this;
                f = b.c.CreateFragment();
                h = m.TimeOptionValidTime(in f);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(h))
                {
                    b.c.Rollback();
                    goto Option5;
                }
                b.c.Sync();
                b.c.Commit();
                i = h;
                goto Option6;
            }
            b.c.Reset(c);
            goto Option7;
        Option5:
            b.c.Reset(c);
            goto __ConcRes4;
        Option6:
            b.c.SyncParent();
            return i;
        Option7:
        __ConcRes4:
            return null;
        }
        /// <summary>
        /// Parses an optional prefix token (_CURRENT, _SEQUENCED or _NONSEQUENCED), the required
        /// _TRANSACTIONTIME token and an optional TdTimeOptionAsOf, and returns
        /// CreateTimeOptionTransactionTime(prefix, transaction-time token, as-of). Flags in c track
        /// what has been tried: 2 for _SEQUENCED, 4 for _NONSEQUENCED, 8 for the no-prefix form,
        /// and 1 for dropping the as-of part. For example, a _CURRENT token then _TRANSACTIONTIME
        /// gives e as the prefix, f as the keyword and i as null.
        /// </summary>
        protected virtual Miberia.T12Data.Sql.Ast.TdTimeOptionTransactionTime TimeOptionTransactionTime(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> b = default(Zenletia.Matchine.Runtime.CursorForFragment <Zenletia.Parsers.Coco.Token>);
            System.UInt32 c = 0;
            int d = 0;
            Zenletia.Parsers.Coco.Token e = null;
            Zenletia.Parsers.Coco.Token f = null;
            Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf h = null;
            Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf i = null;
            Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf l = i;
            Zenletia.Parsers.Coco.Token m = e;
            if (!(s.MλAlloc(ref b)))
            goto Terminal16;
            d = b.c.RootIndex;
            b.c.Save();
            // With no first token, the prefix is marked absent through flag 8. The
            // _TRANSACTIONTIME check that follows also finds no token, so the rule returns null.
            if (!(b.c.MoveNext()))
            {
                b.c.Restore();
                c = (c | 8);
                goto Option9;
            }
            // Clears flags 8, 4 and 2, since each mask has every bit set except that one. m keeps
            // e's starting null for when the prefix is dropped.
            c = (c & 4294967287);
            m = e;
            c = (c & 4294967291);
            c = (c & 4294967293);
        // The prefix alternatives are tried in order, starting with _CURRENT on the current token.
        Terminal12:
            if (null == b.c.Value)
            {
                _ = Miberia.AnsiSql.Parser.Tokens._CURRENT;
                if (!(false))
                {
                    this.MλFailed(b.c.Value);
                    goto Terminal13;
                }
            }
            else
            {
                if (!(b.c.Value.MλMatch(Miberia.AnsiSql.Parser.Tokens._CURRENT, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                {
                    this.MλFailed(b.c.Value);
                    goto Terminal13;
                }
            }
            this.MλMatched(b.c.Value);
        // Every matched prefix token lands here and is kept in e.
        Option4:
            e = b.c.Value;
        // _TRANSACTIONTIME must be the next token; running out of tokens is treated like a
        // mismatch.
        Option9:
            if (!(b.c.MoveNext()))
        goto Option10;
        Terminal15:
            if (null == b.c.Value)
            {
                _ = Miberia.T12Data.Sql.Parser.Tokens._TRANSACTIONTIME;
                if (!(false))
                {
                    this.MλFailed(b.c.Value);
                    goto Option10;
                }
            }
            else
            {
                if (!(b.c.Value.MλMatch(Miberia.T12Data.Sql.Parser.Tokens._TRANSACTIONTIME, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                {
                    this.MλFailed(b.c.Value);
                    goto Option10;
                }
            }
            this.MλMatched(b.c.Value);
            // f keeps the _TRANSACTIONTIME token for the factory.
            f = b.c.Value;
            b.c.Save();
            c = (c & 4294967294);
            l = i;
            b.c.Save();
            Miberia.T12Data.Sql.Parser.TdParser al = this;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> o = b.c.CreateFragment();
            // The as-of part is optional and is parsed in its own fragment after the keyword.
            h = al.TimeOptionAsOf(in o);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(h))
            {
                b.c.Rollback();
                goto Terminal16;
            }
            b.c.Sync();
            b.c.Commit();
            i = h;
            goto Option11;
        // When the as-of part fails, the position is restored and i reset to null, and the result
        // is built without it.
        Terminal16:
            if ((c & 1) == 0)
            {
                b.c.Restore();
                c = (c | 1);
                i = l;
                goto Option11;
            }
            b.c.Rollback();
        // _TRANSACTIONTIME did not follow. If the no-prefix form was already tried (flag 8), the
        // rule fails; otherwise the position is restored and the remaining prefix tokens are
        // tried.
        Option10:
            if ((c & 8) != 0)
            {
                b.c.Rollback();
                goto Terminal17;
            }
            b.c.Restore();
        // _SEQUENCED and then _NONSEQUENCED are tested against the current token without moving
        // the cursor, each at most once, as its flag shows.
        Terminal13:
            if ((c & 2) == 0)
            {
                c = (c | 2);
                if (null == b.c.Value)
                {
                    _ = Miberia.T12Data.Sql.Parser.Tokens._SEQUENCED;
                    if (!(false))
                    {
                        this.MλFailed(b.c.Value);
                        goto Terminal14;
                    }
                }
                else
                {
                    if (!(b.c.Value.MλMatch(Miberia.T12Data.Sql.Parser.Tokens._SEQUENCED, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                    {
                        this.MλFailed(b.c.Value);
                        goto Terminal14;
                    }
                }
                this.MλMatched(b.c.Value);
                goto Option4;
            Terminal14:;
            }
            if ((c & 4) == 0)
            {
                c = (c | 4);
                if (null == b.c.Value)
                {
                    _ = Miberia.T12Data.Sql.Parser.Tokens._NONSEQUENCED;
                    if (!(false))
                    {
                        this.MλFailed(b.c.Value);
                        goto Terminal18;
                    }
                }
                else
                {
                    if (!(b.c.Value.MλMatch(Miberia.T12Data.Sql.Parser.Tokens._NONSEQUENCED, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType))))
                    {
                        this.MλFailed(b.c.Value);
                        goto Terminal18;
                    }
                }
                this.MλMatched(b.c.Value);
                goto Option4;
            Terminal18:;
            }
            // After every prefix token has failed, flag 8 is set and _TRANSACTIONTIME is tried
            // with no prefix, with e reset to null.
            if ((c & 8) == 0)
            {
                c = (c | 8);
                b.c.Restore();
                e = m;
                goto Option9;
            }
            b.c.Rollback();
        // No form matched, so the cursor returns to d and the rule yields null.
        Terminal17:
            b.c.Reset(d);
            goto Option12;
        Option11:
            b.c.SyncParent();
            return this.CreateTimeOptionTransactionTime(e, f, i);
        Option12:
            return null;
        }
    }
}
