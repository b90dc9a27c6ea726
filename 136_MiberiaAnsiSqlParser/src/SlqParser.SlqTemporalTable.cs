/*
 * Recursive-descent rules on SqlParser turn a token fragment into AST nodes for XML table columns
 * and their options, the XMLTABLE call, and update options. Each rule allocates a cursor over its
 * input fragment and records the root index. It then tries its alternatives in a fixed order,
 * running each sub-rule on a fragment created from the cursor and bracketing it with Save, then
 * Rollback on failure or Sync and Commit on success. If no alternative matches, the rule calls
 * Reset and returns null, which the calling rule tests with MλIsFail. Otherwise it calls
 * SyncParent and returns either the sub-result or a node built by a Create factory.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Parsers.Coco;

namespace Miberia.AnsiSql.Parser
{
	public partial class SqlParser
	{
        /// <summary>
        /// Ordered choice between an ordinality column and a regular column definition. The first
        /// alternative that succeeds is returned as is, without wrapping. If both fail, the result
        /// is null. Because the first success returns at once, swapping the two blocks would change
        /// which node is produced whenever both could match the same tokens.
        /// </summary>
        protected virtual SqlXmlColumnElement XmlColumnElement(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f;
            int n;
            SqlXmlColumnForOrdinality xo, tXO;
            SqlXmlRegularColumnDefinition xd, tXD;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            n = 0;
            xo = null;
            tXO = null;
            xd = null;
            tXD = null;

            if (s.MλAlloc(ref c))
            {
                // The root index is kept in n so that the Reset calls below rewind to it, both
                // before the next alternative is tried and before a failed return.
                n = c.c.RootIndex;
                // Save comes before the fragment is created, so the sub-rule reads from the
                // current position and its outcome can be undone with Rollback or kept with Sync
                // and Commit.
                c.c.Save();
                f = c.c.CreateFragment();
                tXO = XmlColumnForOrdinality(in f);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlXmlColumnForOrdinality>(tXO))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    xo = tXO;
                    // Jumping past the second alternative makes this an ordered choice, so later
                    // alternatives are never tried once one has matched.
                    goto L3;
                }
            }
            // Rewinding here makes the second alternative start from the same token as the first,
            // however far the failed attempt advanced.
            c.c.Reset(n);

            if (s.MλAlloc(ref c))
            {
                n = c.c.RootIndex;
                c.c.Save();
                f = c.c.CreateFragment();
                tXD = XmlRegularColumnDefinition(in f);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlXmlRegularColumnDefinition>(tXD))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    xd = tXD;
                    goto L54;
                }
            }
            c.c.Reset(n);
            // Null is the failure signal; callers pass the result to MλIsFail rather than using it
            // directly.
            return null;
        // Every successful exit in these rules calls SyncParent before returning, while every
        // failing exit calls Reset instead.
        L3:
            c.c.SyncParent();
            return xo;
        L54:
            c.c.SyncParent();
            return xd;
        }

        /// <summary>
        /// Matches a Name followed by the FOR and ORDINALITY tokens. For input such as id FOR
        /// ORDINALITY, Name takes id, then the two keyword tokens are matched, and all three parts
        /// are passed to CreateXmlColumnForOrdinality.
        /// </summary>
        protected virtual SqlXmlColumnForOrdinality XmlColumnForOrdinality(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f;
            int n;
            SqlName ct, tCT;
            Token tFor, tOrdinality;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            n = 0;
            ct = null;
            tCT = null;
            tFor = null;
            tOrdinality = null;

            if (s.MλAlloc(ref c))
            {
                n = c.c.RootIndex;
                c.c.Save();
                f = c.c.CreateFragment();
                tCT = Name(in f);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlName>(tCT))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    ct = tCT;
                    // When MoveNext finds no further token, control falls through to Reset and
                    // null without calling MλFailed. So running out of input is not reported as a
                    // mismatch.
                    if (c.c.MoveNext())
                    {
                        // A null token or a different token kind is reported through MλFailed and
                        // ends the rule with no partial node, even though Name already succeeded.
                        if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._FOR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            tFor = c.c.Value;
                            if (c.c.MoveNext())
                            {
                                if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._ORDINALITY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                                {
                                    MλFailed(c.c.Value);
                                }
                                else
                                {
                                    MλMatched(c.c.Value);
                                    tOrdinality = c.c.Value;
                                    goto L1;
                                }
                            }
                        }
                    }
                }
            }
            c.c.Reset(n);
            return null;
        L1:
            c.c.SyncParent();
            // Both keyword tokens are passed along with the name, so the node receives the matched
            // tokens as well as the column name.
            return CreateXmlColumnForOrdinality(ct, tFor, tOrdinality);
        }

        /// <summary>
        /// Ordered choice for one column option: the PATH form is tried first, then the DEFAULT
        /// form. Each success is returned under its own label without wrapping.
        /// </summary>
        protected virtual SqlXmlRegularColumnDefinitionOption XmlRegularColumnDefinitionOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f;
            int n;
            SqlXmlRegularColumnsDefinitionPath xo, tXO;
            SqlXmlRegularColumnDefinitionDefault xd, tXD;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            n = 0;
            xo = null;
            tXO = null;
            xd = null;
            tXD = null;

            if (s.MλAlloc(ref c))
            {
                n = c.c.RootIndex;
                c.c.Save();
                f = c.c.CreateFragment();
                tXO = XmlRegularColumnsDefinitionPath(in f);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlXmlRegularColumnsDefinitionPath>(tXO))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    xo = tXO;
                    goto L2;
                }
            }
            // The position is rewound so the DEFAULT alternative starts at the same token the PATH
            // attempt started from.
            c.c.Reset(n);

            if (s.MλAlloc(ref c))
            {
                n = c.c.RootIndex;
                c.c.Save();
                f = c.c.CreateFragment();
                tXD = XmlRegularColumnDefinitionDefault(in f);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlXmlRegularColumnDefinitionDefault>(tXD))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    xd = tXD;
                    goto L3;
                }
            }
            c.c.Reset(n);
            return null;
        L2:
            c.c.SyncParent();
            return xo;
        L3:
            c.c.SyncParent();
            return xd;
        }

        /// <summary>
        /// Matches the PATH token followed by an Expression. The keyword is tested directly on the
        /// cursor, so no Save is needed before it; only the expression sub-rule is bracketed.
        /// </summary>
        protected virtual SqlXmlRegularColumnsDefinitionPath XmlRegularColumnsDefinitionPath(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f;
            int n;
            Token tPath;
            SqlExpr ce, tCE;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            n = 0;
            tPath = null;
            ce = null;
            tCE = null;

            if (s.MλAlloc(ref c))
            {
                n = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._PATH, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        tPath = c.c.Value;
                        // If the expression fails, Rollback undoes only the expression attempt.
                        // The Reset to n that follows then also gives back the PATH token, so the
                        // caller sees nothing consumed.
                        c.c.Save();
                        f = c.c.CreateFragment();
                        tCE = Expression(in f);
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlExpr>(tCE))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            ce = tCE;
                            goto L5;
                        }
                    }
                }
            }
            c.c.Reset(n);
            return null;
        L5:
            c.c.SyncParent();
            // The PATH token is passed to the factory together with the expression.
            return CreateXmlRegularColumnsDefinitionPath(tPath, ce);
        }

        /// <summary>
        /// Wraps DefaultClause: a matched clause is passed to
        /// CreateXmlRegularColumnDefinitionDefault, and a failed clause makes this rule return
        /// null.
        /// </summary>
        protected virtual SqlXmlRegularColumnDefinitionDefault XmlRegularColumnDefinitionDefault(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f;
            int n;
            SqlDefaultClause cd, tCD;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            n = 0;
            cd = null;
            tCD = null;

            if (s.MλAlloc(ref c))
            {
                n = c.c.RootIndex;
                c.c.Save();
                f = c.c.CreateFragment();
                tCD = DefaultClause(in f);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlDefaultClause>(tCD))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    cd = tCD;
                    goto L7;
                }
            }
            c.c.Reset(n);
            return null;
        L7:
            c.c.SyncParent();
            return CreateXmlRegularColumnDefinitionDefault(cd);
        }

        /// <summary>
        /// Matches one ColumnDefinition followed by zero or more column options, collected into
        /// hcco. The loop places no limit on repeats, order or duplicates.
        /// </summary>
        protected virtual SqlXmlRegularColumnDefinition XmlRegularColumnDefinition(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f;
            int n;
            SqlColumnDefinition cc, tCC;
            SqlXmlRegularColumnDefinitionOption cco;
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlXmlRegularColumnDefinitionOption> hcco;
            int idx;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            n = 0;
            cc = null;
            tCC = null;
            cco = null;
            hcco = null;
            idx = 0;

            if (s.MλAlloc(ref c))
            {
                n = c.c.RootIndex;
                c.c.Save();
                f = c.c.CreateFragment();
                tCC = ColumnDefinition(in f, false);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlColumnDefinition>(tCC))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    cc = tCC;
                    // idx tracks how many options have been kept so far; it stays 0 while hcco is
                    // still null.
                    idx = hcco == null ? 0 : hcco.Count;
                    // Each pass tries one more option at the current position and stops at the
                    // first failure. For a column followed by a PATH option and then a DEFAULT
                    // option, the first pass gives idx 1, the second gives idx 2, and the third
                    // fails and breaks.
                    while (true)
                    {
                        c.c.Save();
                        f = c.c.CreateFragment();
                        cco = XmlRegularColumnDefinitionOption(in f);
                        // Rollback on the failed attempt leaves the tokens after the last kept
                        // option unread, so they remain available to the caller.
                        if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlXmlRegularColumnDefinitionOption>(cco)) { c.c.Rollback(); break; }
                        c.c.Sync();
                        c.c.Commit();
                        // hcco is passed by ref because it starts as null and is filled only by
                        // AddBinding.
                        Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.AnsiSql.AST.SqlXmlRegularColumnDefinitionOption, Miberia.AnsiSql.AST.SqlXmlRegularColumnDefinitionOption>(ref hcco, cco);
                        idx = hcco == null ? 0 : hcco.Count;
                    }
                    // SetLength receives the count of kept options, which is 2 in the example
                    // above. With no options, hcco is still null and idx is 0.
                    Zenletia.Matchine.Runtime.MatcherOps.SetLength<Miberia.AnsiSql.AST.SqlXmlRegularColumnDefinitionOption>(hcco, idx);
                    goto L49_7;
                }
            }
            c.c.Reset(n);
            return null;
        L49_7:
            c.c.SyncParent();
            // With zero options, hcco reaches the factory as null rather than as an empty list.
            return CreateXmlRegularColumnDefinition(cc, hcco);
        }

        /// <summary>
        /// Matches XMLTABLE, a left parenthesis, an optional namespaces declaration followed by a
        /// comma, an Expression, zero or more options, and a right parenthesis. The optional prefix
        /// is handled in two passes. Bit 0 of a is clear on the first pass, which tries the prefix.
        /// Any later failure jumps to L33, which sets the bit and retries from L34 without the
        /// prefix. A second failure gives up.
        /// </summary>
        protected virtual SqlXmlTableFunction XmlTableFunction(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f;
            uint a;
            int n, pos;
            Token tXT, tL;
            SqlXmlNamespacesDeclaration c1, tC1;
            Token tkComma;
            SqlExpr ce, tCE;
            SqlXmlTableFunctionOptions cct;
            System.Collections.Generic.IList<Miberia.AnsiSql.AST.SqlXmlTableFunctionOptions> hcct;
            Token tR;
            bn<Token, SqlXmlNamespacesDeclaration> m;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            a = 0;
            n = 0;
            pos = 0;
            tXT = null;
            tL = null;
            c1 = null;
            tC1 = null;
            tkComma = null;
            ce = null;
            tCE = null;
            cct = null;
            hcct = null;
            tR = null;
            m = null;

            if (!s.MλAlloc(ref c))
            {
                goto L33;
            }
            n = c.c.RootIndex;
            if (!c.c.MoveNext())
            {
                goto L63;
            }
            // A missing or wrong first token goes to L63, which skips the retry at L33 because no
            // choice has been made yet.
            if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._XMLTABLE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλFailed(c.c.Value);
                goto L63;
            }
            MλMatched(c.c.Value);
            tXT = c.c.Value;
            if (!c.c.MoveNext())
            {
                goto L63;
            }
            if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._LPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλFailed(c.c.Value);
                goto L63;
            }
            MλMatched(c.c.Value);
            tL = c.c.Value;
            // This Save marks the point just after the left parenthesis. The Restore or Rollback
            // at L33 is paired with it, and it stays separate from the inner Save that brackets
            // the namespaces sub-rule.
            c.c.Save();
            a &= ~1U;
            // m is built from the values tkComma and c1 hold before the prefix is tried. L33 reads
            // them back from m, so a failed first pass does not leak its namespaces declaration or
            // comma into the retry.
            m = new bn<Token, SqlXmlNamespacesDeclaration>(tkComma, c1);

            c.c.Save();
            f = c.c.CreateFragment();
            // The namespaces declaration is tried first. If it fails, Rollback undoes only this
            // attempt and control goes to L33 for the pass without it.
            tC1 = XmlNamespacesDeclaration(in f);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlXmlNamespacesDeclaration>(tC1))
            {
                c.c.Rollback();
                goto L33;
            }
            c.c.Sync();
            c.c.Commit();
            c1 = tC1;
            if (!c.c.MoveNext())
            {
                goto L33;
            }
            // After a namespaces declaration, a comma is required. Without one, the first pass is
            // abandoned and the retry parses from the left parenthesis with no prefix.
            if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._COMMA, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλFailed(c.c.Value);
                goto L33;
            }
            MλMatched(c.c.Value);
            tkComma = c.c.Value;

        // Both passes continue here. On the first pass, the cursor stands after the comma; on the
        // retry, it stands at the position Restore returned to.
        L34:
            c.c.Save();
            f = c.c.CreateFragment();
            tCE = Expression(in f);
            if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlExpr>(tCE))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                ce = tCE;

                // Same collection pattern as the column options: pos starts at 0, grows with each
                // kept option, and hcct stays null when none match.
                pos = hcct == null ? 0 : hcct.Count;
                while (true)
                {
                    c.c.Save();
                    f = c.c.CreateFragment();
                    cct = XmlTableFunctionOptions(in f);
                    if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlXmlTableFunctionOptions>(cct)) { c.c.Rollback(); break; }
                    c.c.Sync();
                    c.c.Commit();
                    Zenletia.Matchine.Runtime.MatcherOps.AddBinding<Miberia.AnsiSql.AST.SqlXmlTableFunctionOptions, Miberia.AnsiSql.AST.SqlXmlTableFunctionOptions>(ref hcct, cct);
                    pos = hcct == null ? 0 : hcct.Count;
                }
                Zenletia.Matchine.Runtime.MatcherOps.SetLength<Miberia.AnsiSql.AST.SqlXmlTableFunctionOptions>(hcct, pos);

                // A missing right parenthesis also reaches L33. So on the first pass, a complete
                // namespaces prefix is still dropped and the whole tail is reparsed without it.
                if (c.c.MoveNext())
                {
                    if (c.c.Value is null || !c.c.Value.MλMatch(Tokens._RPAR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        tR = c.c.Value;
                        goto L64;
                    }
                }
            }

        L33:
            if ((a & 1U) == 0)
            {
                a |= 1U;
                c.c.Restore();
                tkComma = m.tkc;
                c1 = m.namespaceDec;
                goto L34;
            }
            // Reached only on the second failure. Rollback is followed by Reset to the root index,
            // so the caller sees nothing consumed.
            c.c.Rollback();
        L63:
            c.c.Reset(n);
            return null;
        L64:
            c.c.SyncParent();
            // c1 and tkComma are whatever the successful pass left. After a retry, they hold the
            // values read back from m.
            return CreateXmlTableFunction(tXT, tL, c1, tkComma, ce, hcct, tR);
        }

        /// <summary>
        /// Ordered choice among three update options: the WHERE form, then the FROM form, then a
        /// third alternative. Each attempt starts from the root index after a Reset, and the first
        /// success is returned.
        /// </summary>
        protected virtual SqlUpdateOption UpdateOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f;
            int n;
            SqlUpdateOption uo, tUO;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            n = 0;
            uo = null;
            tUO = null;

            if (s.MλAlloc(ref c))
            {
                n = c.c.RootIndex;
                c.c.Save();
                f = c.c.CreateFragment();
                tUO = UpdateWhereOption(in f);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlUpdateOption>(tUO))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    uo = tUO;
                    goto L60;
                }
            }
            // Rewinding lets the FROM alternative start at the same token the WHERE attempt
            // started from.
            c.c.Reset(n);

            if (s.MλAlloc(ref c))
            {
                n = c.c.RootIndex;
                c.c.Save();
                f = c.c.CreateFragment();
                tUO = UpdateFromClause(in f);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlUpdateOption>(tUO))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    uo = tUO;
                    goto L61;
                }
            }
            c.c.Reset(n);

            if (s.MλAlloc(ref c))
            {
                n = c.c.RootIndex;
                c.c.Save();
                f = c.c.CreateFragment();
                tUO = UpdateOptionWithRecovery(in f);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlUpdateOption>(tUO))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    uo = tUO;
                    goto L62;
                }
            }
            c.c.Reset(n);
            return null;
        // The three success labels do the same thing; each returns the matched option after
        // SyncParent.
        L60:
            c.c.SyncParent();
            return uo;
        L61:
            c.c.SyncParent();
            return uo;
        L62:
            c.c.SyncParent();
            return uo;
        }

        protected virtual SqlUpdateOption UpdateOptionWithRecovery(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            return null;
        }

        /// <summary>
        /// Wraps WhereClause: a matched clause is turned into an update option by
        /// CreateUpdateWhereOption, and a failed clause makes this rule return null.
        /// </summary>
        protected virtual SqlUpdateOption UpdateWhereOption(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f;
            int n;
            SqlWhereClause cw, tCW;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            n = 0;
            cw = null;
            tCW = null;

            if (s.MλAlloc(ref c))
            {
                n = c.c.RootIndex;
                c.c.Save();
                f = c.c.CreateFragment();
                tCW = WhereClause(in f);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlWhereClause>(tCW))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    cw = tCW;
                    goto L39;
                }
            }
            c.c.Reset(n);
            return null;
        L39:
            c.c.SyncParent();
            return CreateUpdateWhereOption(cw);
        }

        /// <summary>
        /// Wraps From in the same way: a matched FROM clause becomes an update option through
        /// CreateUpdateFromClause, and a failed clause makes this rule return null.
        /// </summary>
        protected virtual SqlUpdateOption UpdateFromClause(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> f;
            int n;
            SqlFromClause cf, tCF;
            c = default(Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>);
            n = 0;
            cf = null;
            tCF = null;

            if (s.MλAlloc(ref c))
            {
                n = c.c.RootIndex;
                c.c.Save();
                f = c.c.CreateFragment();
                tCF = From(in f);
                if (Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Miberia.AnsiSql.AST.SqlFromClause>(tCF))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    cf = tCF;
                    goto L61;
                }
            }
            c.c.Reset(n);
            return null;
        L61:
            c.c.SyncParent();
            return CreateUpdateFromClause(cf);
        }
	}
}
