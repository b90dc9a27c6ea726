/*
 * Parses the MODIFY PROFILE statement by recursive descent over token fragments. ModifyProfile
 * matches PROFILE and a name, then AsProfileOptions matches AS and a comma-separated list whose
 * items CreateProfileOption picks from eleven alternative rules, three of which (DefaultDatabase,
 * Password and QueryBand with its NotDefault suffix) are defined alongside. Each rule allocates a
 * cursor over its fragment and records the root index; on any mismatch it resets to that index and
 * returns null. Sub-rule calls are bracketed by Save, then Rollback on failure or Sync and Commit
 * on success, and SyncParent runs before every successful return. Optional keywords are handled by
 * saving a restore point, trying the longer form, and on failure restoring and retrying once
 * without the keyword.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using AnyTypeFailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableFailTest = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;

namespace Miberia.T12Data.Sql.Parser
{
    public partial class TdParser : SqlParser
    {

        /// <summary>
        /// Expects the fragment to start at PROFILE: the MODIFY token is not matched here but
        /// arrives as a parameter and is only forwarded to CreateModifyProfile. Returns null, with
        /// the cursor reset, if PROFILE, the name or the AS options fail to match.
        /// </summary>
        protected TdModifyProfile ModifyProfile(Zenletia.Parsers.Coco.Token modify, in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // ModifyProfile ::= MODIFY PROFILE Name AsProfileOptions
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> body = default;
            // Start position of the rule. Every failure path ends in Reset(m), so a failed attempt
            // leaves the cursor where it began and the caller can try something else.
            int m = 0;
            Zenletia.Parsers.Coco.Token p1 = null;
            SqlName p2 = null;
            SqlName p3 = null;
            TdAsProfileOptions p4 = null;
            TdAsProfileOptions p5 = null;
            // When no cursor can be allocated over the fragment, nothing is matched and control
            // falls through to the reset and the null return.
            if (s.MλAlloc(ref body))
            {
                m = body.c.RootIndex;
                if (body.c.MoveNext())
                {
                    // A null current token counts as a mismatch, the same as a wrong keyword.
                    if (body.c.Value is null
                      || !body.c.Value.MλMatch<RObjectType>(AnsiTokens._PROFILE, this, default(RObjectType)))
                    {
                        this.MλFailed(body.c.Value);
                    }
                    else
                    {
                        this.MλMatched(body.c.Value);
                        p1 = body.c.Value;
                        // Restore point for the Name attempt: Rollback discards it on failure, and
                        // Sync plus Commit keep the consumed tokens on success.
                        body.c.Save();
                        var fragment = body.c.CreateFragment();
                        p2 = this.Name(ref fragment);
                        if (AnyTypeFailTest.MλIsFail(p2))
                        {
                            body.c.Rollback();
                        }
                        else
                        {
                            body.c.Sync();
                            body.c.Commit();
                            p3 = p2;
                            body.c.Save();
                            // AsProfileOptions parses from where Name stopped, so Name must
                            // succeed and be committed first. Its fragment gets a fresh restore
                            // point of its own.
                            p4 = this.AsProfileOptions(body.c.CreateFragment());
                            if (AnyTypeFailTest.MλIsFail(p4))
                            {
                                body.c.Rollback();
                            }
                            else
                            {
                                body.c.Sync();
                                body.c.Commit();
                                p5 = p4;
                                body.c.SyncParent();
                                // Builds the node from the caller's MODIFY token, the PROFILE
                                // token, the name and the options list.
                                return this.CreateModifyProfile(modify, p1, p3, p5);
                            }
                        }
                    }
                }
            }
            // Reached from every failure branch above, including a failed PROFILE match, where no
            // Save is pending.
            body.c.Reset(m);
            return null;
        }

        /// <summary>
        /// Matches AS followed by the option list. Returns null only if AS is missing or Seq
        /// reports failure.
        /// </summary>
        protected TdAsProfileOptions AsProfileOptions(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // AsProfileOptions ::= AS [ ProfileOption { COMMA ProfileOption } ]
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> body = default;
            int m = 0;
            Zenletia.Parsers.Coco.Token p1 = null;
            System.Collections.Generic.IList<TdOption> p2 = null;
            System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> p3 = null;
            if (s.MλAlloc(ref body))
            {
                m = body.c.RootIndex;
                if (body.c.MoveNext())
                {
                    if (body.c.Value is null
                      || !body.c.Value.MλMatch<RObjectType>(AnsiTokens._AS, this, default(RObjectType)))
                    {
                        this.MλFailed(body.c.Value);
                    }
                    else
                    {
                        this.MλMatched(body.c.Value);
                        p1 = body.c.Value;
                        // Restore point for the whole list, so a failed Seq leaves the cursor just
                        // after AS before the final reset.
                        body.c.Save();
                        var fragment = body.c.CreateFragment();
                        // Seq drives the list: the lambda parses each item with
                        // CreateProfileOption on its own fragment, COMMA is the separator, and the
                        // options go to p2 and a token list to p3, both passed on to
                        // CreateAsProfileOptions. The bounds 0 and int.MaxValue are passed as the
                        // count range, in line with the optional, unbounded list in the rule
                        // above.
                        if (!NullableFailTest.MλIsFail(base.Seq<TdOption, TdParser>(this, ref fragment,
                                new BaseParser.SequenceElementParser<TdOption, TdParser>(
                                    (TdParser p, Fragment<Zenletia.Parsers.Coco.Token> element) => p.CreateProfileOption(in element)),
                                AnsiTokens._COMMA, ref p2, ref p3, false, 0, int.MaxValue)))
                        {
                            body.c.Sync();
                            body.c.Commit();
                            body.c.SyncParent();
                            return CreateAsProfileOptions(p1, p2, p3);
                        }
                        // Seq failed: drop the restore point. The reset below then undoes the AS
                        // token as well.
                        body.c.Rollback();
                    }
                }
            }
            body.c.Reset(m);
            return null;
        }

        /// <summary>
        /// Ordered choice over eleven option rules. Each alternative allocates a new cursor from
        /// the same fragment s, tries one rule and returns its node on the first success. A failed
        /// alternative is rolled back and reset to m before the next one is tried. Because the
        /// first success wins, an earlier alternative hides any later one that could match the same
        /// tokens, so reordering the alternatives can change which node is built. Returns null when
        /// all eleven fail.
        /// </summary>
        protected TdOption CreateProfileOption(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> body = default;
            int m = 0;
            // ProfileOption ::= Account
            if (s.MλAlloc(ref body))
            {
                // m is read again in each alternative because each one allocates its own cursor
                // from s.
                m = body.c.RootIndex;
                body.c.Save();
                var t1 = this.Account(body.c.CreateFragment());
                if (AnyTypeFailTest.MλIsFail(t1))
                {
                    body.c.Rollback();
                }
                else
                {
                    body.c.Sync();
                    body.c.Commit();
                    // The sub-rule's node is returned as the TdOption unchanged; nothing wraps it
                    // here.
                    var t2 = t1;
                    body.c.SyncParent();
                    return t2;
                }
            }
            // The reset runs after both the failure path and the no-cursor path, so the next
            // alternative starts from the same position as this one.
            body.c.Reset(m);
            // ProfileOption ::= DefaultMap
            if (s.MλAlloc(ref body))
            {
                m = body.c.RootIndex;
                body.c.Save();
                // Tried before DefaultDatabase, so when DefaultMap succeeds on the input,
                // DefaultDatabase is never attempted.
                var t3 = this.DefaultMap(body.c.CreateFragment());
                if (AnyTypeFailTest.MλIsFail(t3))
                {
                    body.c.Rollback();
                }
                else
                {
                    body.c.Sync();
                    body.c.Commit();
                    var t4 = t3;
                    body.c.SyncParent();
                    return t4;
                }
            }
            body.c.Reset(m);
            // ProfileOption ::= DefaultDatabase
            if (s.MλAlloc(ref body))
            {
                m = body.c.RootIndex;
                body.c.Save();
                // DefaultDatabase, defined below, needs DEFAULT DATABASE EQ followed by an
                // expression.
                var t5 = this.DefaultDatabase(body.c.CreateFragment());
                if (AnyTypeFailTest.MλIsFail(t5))
                {
                    body.c.Rollback();
                }
                else
                {
                    body.c.Sync();
                    body.c.Commit();
                    var t6 = t5;
                    body.c.SyncParent();
                    return t6;
                }
            }
            body.c.Reset(m);
            // ProfileOption ::= Spool
            if (s.MλAlloc(ref body))
            {
                m = body.c.RootIndex;
                body.c.Save();
                var t7 = this.Spool(body.c.CreateFragment());
                if (AnyTypeFailTest.MλIsFail(t7))
                {
                    body.c.Rollback();
                }
                else
                {
                    body.c.Sync();
                    body.c.Commit();
                    var t8 = t7;
                    body.c.SyncParent();
                    return t8;
                }
            }
            body.c.Reset(m);
            // ProfileOption ::= DatabaseTemporary
            if (s.MλAlloc(ref body))
            {
                m = body.c.RootIndex;
                body.c.Save();
                var t9 = this.DatabaseTemporary(body.c.CreateFragment());
                if (AnyTypeFailTest.MλIsFail(t9))
                {
                    body.c.Rollback();
                }
                else
                {
                    body.c.Sync();
                    body.c.Commit();
                    var t10 = t9;
                    body.c.SyncParent();
                    return t10;
                }
            }
            body.c.Reset(m);
            // ProfileOption ::= Password
            if (s.MλAlloc(ref body))
            {
                m = body.c.RootIndex;
                body.c.Save();
                // Password, defined below, handles its optional ATTRIBUTES keyword itself by
                // backtracking.
                var t11 = this.Password(body.c.CreateFragment());
                if (AnyTypeFailTest.MλIsFail(t11))
                {
                    body.c.Rollback();
                }
                else
                {
                    body.c.Sync();
                    body.c.Commit();
                    var t12 = t11;
                    body.c.SyncParent();
                    return t12;
                }
            }
            body.c.Reset(m);
            // ProfileOption ::= QueryBand
            if (s.MλAlloc(ref body))
            {
                m = body.c.RootIndex;
                body.c.Save();
                // Tried before IgnoreQueryBand. QueryBand below needs QUERY_BAND as its first
                // token and accepts a missing NotDefault suffix.
                var t13 = this.QueryBand(body.c.CreateFragment());
                if (AnyTypeFailTest.MλIsFail(t13))
                {
                    body.c.Rollback();
                }
                else
                {
                    body.c.Sync();
                    body.c.Commit();
                    var t14 = t13;
                    body.c.SyncParent();
                    return t14;
                }
            }
            body.c.Reset(m);
            // ProfileOption ::= IgnoreQueryBand
            if (s.MλAlloc(ref body))
            {
                m = body.c.RootIndex;
                body.c.Save();
                var t15 = this.IgnoreQueryBand(body.c.CreateFragment());
                if (AnyTypeFailTest.MλIsFail(t15))
                {
                    body.c.Rollback();
                }
                else
                {
                    body.c.Sync();
                    body.c.Commit();
                    var t16 = t15;
                    body.c.SyncParent();
                    return t16;
                }
            }
            body.c.Reset(m);
            // ProfileOption ::= Transform
            if (s.MλAlloc(ref body))
            {
                m = body.c.RootIndex;
                body.c.Save();
                var t17 = this.Transform(body.c.CreateFragment());
                if (AnyTypeFailTest.MλIsFail(t17))
                {
                    body.c.Rollback();
                }
                else
                {
                    body.c.Sync();
                    body.c.Commit();
                    var t18 = t17;
                    body.c.SyncParent();
                    return t18;
                }
            }
            body.c.Reset(m);
            // ProfileOption ::= CostProfile
            if (s.MλAlloc(ref body))
            {
                m = body.c.RootIndex;
                body.c.Save();
                var t19 = this.CostProfile(body.c.CreateFragment());
                if (AnyTypeFailTest.MλIsFail(t19))
                {
                    body.c.Rollback();
                }
                else
                {
                    body.c.Sync();
                    body.c.Commit();
                    var t20 = t19;
                    body.c.SyncParent();
                    return t20;
                }
            }
            body.c.Reset(m);
            // ProfileOption ::= Constraint
            if (s.MλAlloc(ref body))
            {
                m = body.c.RootIndex;
                body.c.Save();
                var t21 = this.Constraint(body.c.CreateFragment());
                if (AnyTypeFailTest.MλIsFail(t21))
                {
                    body.c.Rollback();
                }
                else
                {
                    body.c.Sync();
                    body.c.Commit();
                    var t22 = t21;
                    body.c.SyncParent();
                    return t22;
                }
            }
            // All eleven alternatives failed. The cursor is back at the start, and null tells Seq
            // that no option begins here.
            body.c.Reset(m);
            return null;
        }

        /// <summary>
        /// Matches the keywords DEFAULT, DATABASE and EQ one token at a time, then an Expression.
        /// Any mismatch drops through the nested ifs to the single reset at the end. For DEFAULT
        /// DATABASE = followed by an expression, CreateDefaultDatabase receives the three keyword
        /// tokens and the parsed expression.
        /// </summary>
        protected TdDefaultDatabase DefaultDatabase(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // DefaultDatabase ::= DEFAULT DATABASE EQ Expression
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> body = default;
            int m = 0;
            Zenletia.Parsers.Coco.Token p1 = null;
            Zenletia.Parsers.Coco.Token p2 = null;
            Zenletia.Parsers.Coco.Token p3 = null;
            SqlExpr p4 = null;
            SqlExpr p5 = null;
            if (s.MλAlloc(ref body))
            {
                m = body.c.RootIndex;
                if (body.c.MoveNext())
                {
                    if (body.c.Value is null
                      || !body.c.Value.MλMatch<RObjectType>(AnsiTokens._DEFAULT, this, default(RObjectType)))
                    {
                        this.MλFailed(body.c.Value);
                    }
                    else
                    {
                        this.MλMatched(body.c.Value);
                        p1 = body.c.Value;
                        // Each keyword step first needs another token. Running out of input counts
                        // as a mismatch, the same as a wrong token.
                        if (body.c.MoveNext())
                        {
                            if (body.c.Value is null
                              || !body.c.Value.MλMatch<RObjectType>(AnsiTokens._DATABASE, this, default(RObjectType)))
                            {
                                this.MλFailed(body.c.Value);
                            }
                            else
                            {
                                this.MλMatched(body.c.Value);
                                p2 = body.c.Value;
                                if (body.c.MoveNext())
                                {
                                    if (body.c.Value is null
                                      || !body.c.Value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType)))
                                    {
                                        this.MλFailed(body.c.Value);
                                    }
                                    else
                                    {
                                        this.MλMatched(body.c.Value);
                                        p3 = body.c.Value;
                                        // Only the Expression call needs a restore point; the
                                        // keywords before it are plain token moves that Reset(m)
                                        // undoes.
                                        body.c.Save();
                                        var fragment = body.c.CreateFragment();
                                        p4 = this.Expression(ref fragment);
                                        if (AnyTypeFailTest.MλIsFail(p4))
                                        {
                                            body.c.Rollback();
                                        }
                                        else
                                        {
                                            body.c.Sync();
                                            body.c.Commit();
                                            p5 = p4;
                                            body.c.SyncParent();
                                            return CreateDefaultDatabase(p1, p2, p3, p5);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            body.c.Reset(m);
            return null;
        }

        /// <summary>
        /// Matches PASSWORD, an optional ATTRIBUTES, EQ and an Expression by trying the longer form
        /// first. After PASSWORD a restore point is saved, and the loop tries EQ and Expression. If
        /// that pass fails while attributesSkipped is still false, the code restores to just after
        /// PASSWORD, clears p2 and tries once more without ATTRIBUTES. A second failure rolls back
        /// and resets, so at most two passes run.
        /// </summary>
        protected TdPassword Password(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // Password ::= PASSWORD [ ATTRIBUTES ] EQ Expression
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> body = default;
            // Becomes true once the pass without ATTRIBUTES has started, or when no pass with it
            // is possible. This limits the retry to a single one.
            bool attributesSkipped = false;
            // Tells the loop whether the next token should be tried as EQ. It is false when the
            // token after PASSWORD exists but is not ATTRIBUTES, so the first pass goes straight
            // to the retry.
            bool matchRest;
            int m = 0;
            Zenletia.Parsers.Coco.Token p1 = null;
            Zenletia.Parsers.Coco.Token p2 = null;
            Zenletia.Parsers.Coco.Token p3 = null;
            SqlExpr p4 = null;
            SqlExpr p5 = null;
            if (!s.MλAlloc(ref body))
            {
                matchRest = false;
            }
            else
            {
                m = body.c.RootIndex;
                if (!body.c.MoveNext())
                {
                    body.c.Reset(m);
                    return null;
                }
                // PASSWORD is matched against Tokens rather than the AnsiTokens alias used for the
                // other keywords.
                if (body.c.Value is null
                  || !body.c.Value.MλMatch<RObjectType>(Tokens._PASSWORD, this, default(RObjectType)))
                {
                    this.MλFailed(body.c.Value);
                    body.c.Reset(m);
                    return null;
                }
                this.MλMatched(body.c.Value);
                p1 = body.c.Value;
                // Restore point just after PASSWORD. The retry without ATTRIBUTES rewinds to it
                // with Restore, and the final Rollback discards it.
                body.c.Save();
                // No token after PASSWORD, so there is nothing to try as ATTRIBUTES and the pass
                // without it is marked as started. The loop then finds no EQ either and returns
                // null.
                if (!body.c.MoveNext())
                {
                    attributesSkipped = true;
                    matchRest = true;
                }
                else if (body.c.Value is null
                  || !body.c.Value.MλMatch<RObjectType>(AnsiTokens._ATTRIBUTES, this, default(RObjectType)))
                {
                    // The token is reported as failed even though the retry may still accept it as
                    // EQ. For example, PASSWORD = expr arrives here with EQ as the current token:
                    // the first pass is skipped, the retry restores to after PASSWORD and matches
                    // EQ and the expression, and CreatePassword is called with p2 null.
                    this.MλFailed(body.c.Value);
                    matchRest = false;
                }
                else
                {
                    this.MλMatched(body.c.Value);
                    p2 = body.c.Value;
                    matchRest = true;
                }
            }
            while (true)
            {
                // Tries EQ, then Expression, from wherever the cursor stands: after ATTRIBUTES on
                // the first pass, or after PASSWORD on the retry.
                if (matchRest && body.c.MoveNext())
                {
                    if (body.c.Value is null
                      || !body.c.Value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType)))
                    {
                        this.MλFailed(body.c.Value);
                    }
                    else
                    {
                        this.MλMatched(body.c.Value);
                        p3 = body.c.Value;
                        body.c.Save();
                        var fragment = body.c.CreateFragment();
                        p4 = this.Expression(ref fragment);
                        if (AnyTypeFailTest.MλIsFail(p4))
                        {
                            body.c.Rollback();
                        }
                        else
                        {
                            body.c.Sync();
                            body.c.Commit();
                            p5 = p4;
                            body.c.SyncParent();
                            return CreatePassword(p1, p2, p3, p5);
                        }
                    }
                }
                // First failure while the form without ATTRIBUTES is still untried. The cursor
                // rewinds to the saved point, and p2 is cleared so that an ATTRIBUTES token from
                // the failed pass is not passed to CreatePassword. If that pass had matched
                // ATTRIBUTES, the retry reads the same ATTRIBUTES token as the EQ candidate.
                if (!attributesSkipped)
                {
                    body.c.Restore();
                    attributesSkipped = true;
                    p2 = null;
                    matchRest = true;
                    continue;
                }
                // Second failure: discard the restore point taken after PASSWORD and return to the
                // rule's start.
                body.c.Rollback();
                body.c.Reset(m);
                return null;
            }
        }

        /// <summary>
        /// Matches QUERY_BAND, EQ and a Literal, and each missing part returns null at once after
        /// Reset(m). It then tries the optional NotDefault suffix. Unlike the required parts, a
        /// failed suffix still yields a node, with p6 null. For QUERY_BAND = literal (NOT DEFAULT),
        /// p6 holds the NotDefault node; with nothing after the literal, p6 stays null.
        /// </summary>
        protected TdQueryBand QueryBand(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // QueryBand ::= QUERY_BAND EQ Literal [ NotDefault ]
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> body = default;
            int m = 0;
            Zenletia.Parsers.Coco.Token p1 = null;
            Zenletia.Parsers.Coco.Token p2 = null;
            SqlLiteral p3 = null;
            SqlLiteral p4 = null;
            TdNotDefault p5 = null;
            TdNotDefault p6 = null;
            if (s.MλAlloc(ref body))
            {
                m = body.c.RootIndex;
                if (!body.c.MoveNext())
                {
                    body.c.Reset(m);
                    return null;
                }
                // QUERY_BAND, like PASSWORD, is matched against Tokens rather than AnsiTokens.
                if (body.c.Value is null
                  || !body.c.Value.MλMatch<RObjectType>(Tokens._QUERY_BAND, this, default(RObjectType)))
                {
                    this.MλFailed(body.c.Value);
                    body.c.Reset(m);
                    return null;
                }
                this.MλMatched(body.c.Value);
                p1 = body.c.Value;
                if (!body.c.MoveNext())
                {
                    body.c.Reset(m);
                    return null;
                }
                if (body.c.Value is null
                  || !body.c.Value.MλMatch<RObjectType>(AnsiTokens._EQ, this, default(RObjectType)))
                {
                    this.MλFailed(body.c.Value);
                    body.c.Reset(m);
                    return null;
                }
                this.MλMatched(body.c.Value);
                p2 = body.c.Value;
                body.c.Save();
                var fragment = body.c.CreateFragment();
                p3 = this.Literal(ref fragment);
                // Without a literal there is no node: drop the restore point and return to the
                // start.
                if (AnyTypeFailTest.MλIsFail(p3))
                {
                    body.c.Rollback();
                    body.c.Reset(m);
                    return null;
                }
                body.c.Sync();
                body.c.Commit();
                p4 = p3;
                // Save is called twice. The inner restore point belongs to the NotDefault attempt
                // and is used up by its Rollback or Commit. The outer one lets the Restore below
                // rewind to just after the literal when the suffix is absent.
                body.c.Save();
                body.c.Save();
                p5 = this.NotDefault(body.c.CreateFragment());
                if (AnyTypeFailTest.MλIsFail(p5))
                {
                    body.c.Rollback();
                }
                else
                {
                    body.c.Sync();
                    body.c.Commit();
                    p6 = p5;
                    body.c.SyncParent();
                    return CreateQueryBand(p1, p2, p4, p6);
                }
            }
            else
            {
                // No cursor could be allocated, so nothing was consumed and null is returned.
                body.c.Reset(m);
                return null;
            }
            // Reached only after the NotDefault attempt failed. This rewinds past any tokens the
            // attempt read and builds the node with p6 null, since the suffix is optional.
            body.c.Restore();
            body.c.SyncParent();
            return CreateQueryBand(p1, p2, p4, p6);
        }

        /// <summary>
        /// Matches LPAR, an optional NOT, DEFAULT and RPAR with the same two-pass backtracking as
        /// Password. After LPAR a restore point is saved, and the first pass includes NOT if it is
        /// present. A failed first pass restores to after LPAR and retries without NOT. For
        /// (DEFAULT) the first pass is skipped because DEFAULT is not NOT, and the retry calls
        /// CreateNotDefault with p2 null. For (NOT DEFAULT) the first pass succeeds with p2 set to
        /// the NOT token.
        /// </summary>
        protected TdNotDefault NotDefault(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // NotDefault ::= LPAR [ NOT ] DEFAULT RPAR
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> body = default;
            // True once the pass without NOT has started, so the retry happens at most once.
            bool notSkipped = false;
            // False when the token after LPAR exists but is not NOT, which sends control straight
            // to the retry.
            bool matchRest;
            int m = 0;
            Zenletia.Parsers.Coco.Token p1 = null;
            Zenletia.Parsers.Coco.Token p2 = null;
            Zenletia.Parsers.Coco.Token p3 = null;
            Zenletia.Parsers.Coco.Token p4 = null;
            if (!s.MλAlloc(ref body))
            {
                matchRest = false;
            }
            else
            {
                m = body.c.RootIndex;
                if (!body.c.MoveNext())
                {
                    body.c.Reset(m);
                    return null;
                }
                if (body.c.Value is null
                  || !body.c.Value.MλMatch<RObjectType>(AnsiTokens._LPAR, this, default(RObjectType)))
                {
                    this.MλFailed(body.c.Value);
                    body.c.Reset(m);
                    return null;
                }
                this.MλMatched(body.c.Value);
                p1 = body.c.Value;
                // Restore point just after LPAR, rewound to by the retry and discarded by the
                // final Rollback.
                body.c.Save();
                // Nothing follows LPAR: mark the pass without NOT as started. The loop then finds
                // no DEFAULT and returns null.
                if (!body.c.MoveNext())
                {
                    notSkipped = true;
                    matchRest = true;
                }
                else if (body.c.Value is null
                  || !body.c.Value.MλMatch<RObjectType>(AnsiTokens._NOT, this, default(RObjectType)))
                {
                    // In (DEFAULT) the DEFAULT token lands here and is reported as failed before
                    // the retry accepts it.
                    this.MλFailed(body.c.Value);
                    matchRest = false;
                }
                else
                {
                    this.MλMatched(body.c.Value);
                    p2 = body.c.Value;
                    matchRest = true;
                }
            }
            while (true)
            {
                // DEFAULT and RPAR are plain token matches here, with no sub-rule call, so no
                // inner restore point is needed.
                if (matchRest && body.c.MoveNext())
                {
                    if (body.c.Value is null
                      || !body.c.Value.MλMatch<RObjectType>(AnsiTokens._DEFAULT, this, default(RObjectType)))
                    {
                        this.MλFailed(body.c.Value);
                    }
                    else
                    {
                        this.MλMatched(body.c.Value);
                        p3 = body.c.Value;
                        if (body.c.MoveNext())
                        {
                            if (body.c.Value is null
                              || !body.c.Value.MλMatch<RObjectType>(AnsiTokens._RPAR, this, default(RObjectType)))
                            {
                                this.MλFailed(body.c.Value);
                            }
                            else
                            {
                                this.MλMatched(body.c.Value);
                                p4 = body.c.Value;
                                body.c.SyncParent();
                                return CreateNotDefault(p1, p2, p3, p4);
                            }
                        }
                    }
                }
                // Retry without NOT, with p2 cleared so that a NOT from the failed pass is not
                // kept. For (NOT x) the retry reads NOT as the DEFAULT candidate and fails, which
                // leads to the final rollback.
                if (!notSkipped)
                {
                    body.c.Restore();
                    notSkipped = true;
                    p2 = null;
                    matchRest = true;
                    continue;
                }
                // Second failure: discard the restore point taken after LPAR and return to the
                // rule's start.
                body.c.Rollback();
                body.c.Reset(m);
                return null;
            }
        }

    }
}
