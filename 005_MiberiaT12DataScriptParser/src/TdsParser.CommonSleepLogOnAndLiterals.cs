/*
 * Recursive-descent rules that turn a token fragment into AST nodes for the SLEEP, TENACITY,
 * LOGON, DATAENCRYPTION and CONTINUEIF/INDICATORS statements, along with the literal helpers they
 * share. Every rule follows one pattern: it allocates a cursor over the fragment it is given,
 * records the cursor's root index, matches terminals in order, and hands each sub-rule a new
 * fragment created at the current cursor. Each sub-parse is bracketed by Save, then Rollback on
 * failure or Sync and Commit on success. Optional parts that fail are retried as absent, using a
 * bit mask and backup copies of the captured tokens. A failing rule calls Reset with the saved
 * root index and returns null; a succeeding rule calls SyncParent and then builds its result
 * through the matching Create method.
 */
namespace Miberia.T12Data.Script.Parser
{
    #pragma warning disable

    using System;
    using System.Linq;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;

    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Parser;

    using Zenletia.Parsers.Coco;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;

    using SnowFlake.Common.Script.Ast;
    using Miberia.T12Data.Script.Ast;
    using Miberia.T12Data.Sql.Ast;
    #pragma warning restore

    public partial class TdsParser : BaseParser<TdsSource>, SnowFlake.Common.Script.Ast.IScriptParser
    {
        //) common script statements
//[09] CommonSleep : SLEEP LiteralExpr;
//[10] CommonTenacity : TENACITY LiteralExpr;
//[11] CommonLogOn : LOGON ((TdpidValue)+ SLASH)? (StringLiteral)? (COMMA)? (StringLiteral)? (COMMA STRINGCON)?;

        //) Tdp-id value definition : used as COMMON LOGON operand
//[12] TdpidValue : NumberLiteral (POINT)? (COLON NumberLiteral)?;

        //) Common Tdp Definitions
//[13] StringLiteral : IDENT | STRINGCON;

//[14] NumberLiteral : IDENT | INTCON | REALCON;

        //) Continue IF or INDICATORS options
//[16] ContinueOrIndicators : INDICATORS | CONTINUEIF Expression;

//[19] CommonDataEncryption : DATAENCRYPTION (ON | OFF) ;
        protected virtual Miberia.T12Data.Script.Ast.TdsCommonSleep CommonSleep(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            // These locals are the cursor, the root index to rewind to, and the captured pieces of
            // the statement. They stay null until matched, and the node is built from sleep and e
            // only after both the keyword and the literal have succeeded.
            CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int i = 0;
            Zenletia.Parsers.Coco.Token sleep = null;
            TdsLiteralExpr seconds = null;
            TdsLiteralExpr e = null;


            // Accept alternative 1
            if (s.MλAlloc(ref c))
            {
                // Save root index to rewind at the end of the alternative
                i = c.c.RootIndex;

                // If MoveNext returns false, the SLEEP test is never made and control falls
                // through to the Reset below, so the rule returns null.
                if (c.c.MoveNext())
                {
                // Match terminal sleep-0
                    if ((c.c.Value == null ? Tokens._SLEEP != null: !c.c.Value.MλMatch(Tokens._SLEEP, this, default(RObjectType))))
                    {
                        // The test above counts a null current token as a mismatch whenever
                        // Tokens._SLEEP is non-null; otherwise MλMatch decides. A mismatch is
                        // reported through MλFailed and leaves the rule to fail.
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                    // The keyword token is kept so that CreateCommonSleep receives the SLEEP token
                    // itself together with its operand.
                    sleep = c.c.Value;
                    // Protect state before accepting the expension
                        c.c.Save();



                        // Accept expansion 1
                        {
                            // Accept : non-rule 'LiteralExpr'
                            Fragment<Zenletia.Parsers.Coco.Token> f = c.c.CreateFragment();
                            // LiteralExpr parses its own fragment, which starts right after SLEEP.
                            // Its result is checked with MλIsFail rather than compared with null.
                            seconds = this.LiteralExpr(f);
                            if ((Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(seconds)))
                            {
                                // Rollback answers the Save taken after SLEEP. A SLEEP with no
                                // literal after it therefore does not match, and the method
                                // returns null.
                                c.c.Rollback();
                            }
                            else
                            {
                                // Sync and Commit accept the sub-parse. e is assigned only on this
                                // path, so CreateCommonSleep never receives a keyword without its
                                // operand.
                                c.c.Sync();
                                c.c.Commit();
                                e = seconds;
                                goto Accepted0;
                            }
                        }
                    }
                }
            }

            // Every failure path above ends here. Reset rewinds to the root index taken at the
            // start, and the goto skips the success block.
            c.c.Reset(i);
            goto NotAccepted0;
            Accepted0:

            // Apply synchronization to parent container
            c.c.SyncParent();

            // On success, the node holds the SLEEP token and the LiteralExpr result. A bare SLEEP
            // never reaches this line.
            return this.CreateCommonSleep(sleep, e);
            NotAccepted0:
            return null;
        }

        /// <summary>
        /// Parses TENACITY followed by a LiteralExpr, exactly as CommonSleep does. The keyword must
        /// be the first token and the literal must follow it; otherwise the cursor is reset to its
        /// root index and null is returned. On success, CreateCommonTenacity receives the keyword
        /// token and the literal.
        /// </summary>
        protected virtual Miberia.T12Data.Script.Ast.TdsCommonTenacity CommonTenacity(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int i = 0;
            Zenletia.Parsers.Coco.Token tenacity = null;
            TdsLiteralExpr hours = null;
            TdsLiteralExpr e = null;


            // Accept alternative 1
            if (s.MλAlloc(ref c))
            {
                // Save root index to rewind at the end of the alternative
                i = c.c.RootIndex;

                if (c.c.MoveNext())
                {
                // Match terminal tenacity-0
                    if ((c.c.Value == null ? Tokens._TENACITY != null: !c.c.Value.MλMatch(Tokens._TENACITY, this, default(RObjectType))))
                    {
                        // A first token other than TENACITY, or a null token while
                        // Tokens._TENACITY is set, is reported and ends the only alternative.
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                    tenacity = c.c.Value;
                    // Protect state before accepting the expension
                        c.c.Save();



                        // Accept expansion 1
                        {
                            // Accept : non-rule 'LiteralExpr'
                            Fragment<Zenletia.Parsers.Coco.Token> f = c.c.CreateFragment();
                            // The operand is parsed on a fragment created right after the keyword,
                            // and the result is judged by MλIsFail.
                            hours = this.LiteralExpr(f);
                            if ((Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(hours)))
                            {
                                // Rollback undoes the Save taken after TENACITY, so a keyword
                                // without a literal is not accepted.
                                c.c.Rollback();
                            }
                            else
                            {
                                c.c.Sync();
                                c.c.Commit();
                                e = hours;
                                goto Accepted0;
                            }
                        }
                    }
                }
            }

            // This is reached by every failure path. The cursor rewinds to the index saved at the
            // start before null is returned.
            c.c.Reset(i);
            goto NotAccepted0;
            Accepted0:

            // Apply synchronization to parent container
            c.c.SyncParent();

            // The operand is passed as e, which is set only when LiteralExpr succeeded.
            return this.CreateCommonTenacity(tenacity, e);
            NotAccepted0:
            return null;
        }

        /// <summary>
        /// Parses LOGON followed by five optional parts: a group of one or more TdpidValue entries
        /// ending in SLASH, a system string, a comma, an account string, and a trailing COMMA
        /// STRINGCON pair. Each optional part is tried first; if it fails, the state saved before
        /// it is restored and parsing continues as if the part were absent. The point token is not
        /// parsed here and is passed straight to CreateCommonLogOn.
        /// </summary>
        protected virtual Miberia.T12Data.Script.Ast.TdsCommonLogOn CommonLogOn(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s, Zenletia.Parsers.Coco.Token point)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            // l is a bit mask. 32 marks the tdpid/slash group as dropped, 16 means at least one
            // TdpidValue matched, 8 marks system as dropped, 4 the first comma, 2 the account, and
            // 1 the trailing comma2/acctid pair. A set drop bit stops a fall-back label from
            // retrying the same part twice.
            uint l = 0u;
            int i = 0;
            Zenletia.Parsers.Coco.Token logon = null;
            TdsTdpidValue tdpid = null;
            IList<TdsTdpidValue> t = null;
            Zenletia.Parsers.Coco.Token slash = null;
            Zenletia.Parsers.Coco.Token systemValue = null;
            Zenletia.Parsers.Coco.Token system = null;
            Zenletia.Parsers.Coco.Token comma = null;
            Zenletia.Parsers.Coco.Token accountValue = null;
            Zenletia.Parsers.Coco.Token account = null;
            Zenletia.Parsers.Coco.Token comma2 = null;
            Zenletia.Parsers.Coco.Token acctid = null;
            // acctidState and the Backup locals hold each captured token as it was before its
            // optional part was tried. A part that is retried as absent can then put its variables
            // back.
            var acctidState = new { acctid, comma2 };
            Zenletia.Parsers.Coco.Token accountBackup = account;
            Zenletia.Parsers.Coco.Token commaBackup = comma;
            Zenletia.Parsers.Coco.Token systemBackup = system;
            // count holds how many tdpid values have been bound so far. It is the length handed to
            // SetLength after the loop.
            int count = 0;
            Zenletia.Parsers.Coco.Token slashBackup = slash;
            Fragment<Zenletia.Parsers.Coco.Token> f;

            // Accept alternative 0
            if (s.MλAlloc(ref c))
            {
                // Save root index to rewind at the end of the alternative
                i = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                // Match terminal logon-0
                    if ((c.c.Value == null ? Tokens._LOGON != null: !c.c.Value.MλMatch(Tokens._LOGON, this, default(RObjectType))))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        logon = c.c.Value;
                        // Protect state in case we mess up later
                        c.c.Save();
                        // The Save just above marks the position right after LOGON.
                        // NotAcceptedSlash restores to it when the whole tdpid group has to be
                        // dropped.
                        l &= ~(32u);
                        slashBackup = slash;
                        l &= ~(16u);
                        // Accept at least one match of 'tdpid-0'
                        count = ((t == null) ? (0) : (t.Count));
                        // This greedy loop calls TdpidValue until it fails. Each success is
                        // committed and appended to t by AddBinding, and the failing attempt is
                        // rolled back so its tokens remain for the SLASH test.
                        while(true)
                        {
                            // Protect parsing state
                            c.c.Save();

                            // Accept : non-rule 'TdpidValue'
                            f = c.c.CreateFragment();
                            tdpid = this.TdpidValue(f);
                            if ((Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(tdpid)))
                            {
                                c.c.Rollback();
                                break;
                            }

                            // Accept state
                            c.c.Sync();
                            c.c.Commit();
                            Zenletia.Matchine.Runtime.MatcherOps.AddBinding(ref t, tdpid);
                            l |= 16u;
                            count = ((t == null) ? (0) : (t.Count));
                        }

                        // With zero values matched, the one-or-more requirement of the group is
                        // not met, so the group is dropped at once.
                        if ((l & 16u) == 0u)
                        {
                            goto NotAcceptedSlash;
                        }
                        // SetLength receives the count taken after the last successful AddBinding.
                        Zenletia.Matchine.Runtime.MatcherOps.SetLength(t, count);

                        // Accept terminal '/-0'
                        if (!c.c.MoveNext())
                        {
                            // The group also fails when no token follows the values.
                            goto NotAcceptedSlash;
                        }
                        if ((c.c.Value == null ? Tokens._SLASH != null: !c.c.Value.MλMatch(Tokens._SLASH, this, default(RObjectType))))
                        {
                            MλFailed(c.c.Value);
                            // Example: for LOGON user,pw, the token user parses as a TdpidValue
                            // because an IDENT is a NumberLiteral. The next token is COMMA, not
                            // SLASH, so control jumps to the fall-back, t is cleared, and user is
                            // read again as the system string.
                            goto NotAcceptedSlash;
                        }
                        MλMatched(c.c.Value);
                        slash = c.c.Value;

                    AcceptSystem:
                        // Protect state before accepting zero or one 'system-0'
                        c.c.Save();
                        // Save is called twice here. The Rollback below answers the inner Save
                        // after a failed StringLiteral; the Restore in NotAcceptedSystem goes back
                        // to the outer one.
                        l &= ~(8u);
                        systemBackup = system;
                        c.c.Save();
                        f = c.c.CreateFragment();
                        // The system string may be either an IDENT or a STRINGCON token, because
                        // that is what StringLiteral accepts.
                        systemValue = this.StringLiteral(f);
                        if ((Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(systemValue)))
                        {
                            c.c.Rollback();
                            goto NotAcceptedSystem;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        system = systemValue;

                    AcceptComma:
                        // Protect state before accepting zero or one 'comma-0'
                        c.c.Save();
                        if (!c.c.MoveNext())
                        {
                            // Running out of tokens before the first comma marks the comma absent
                            // and carries on. For LOGON host/user, this leaves comma, account and
                            // acctid all null.
                            l |= 4u;
                        }
                        else
                        {
                            l &= ~(4u);
                            commaBackup = comma;
                            if ((c.c.Value == null ? Tokens._COMMA != null: !c.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType))))
                            {
                                MλFailed(c.c.Value);
                                // A token other than COMMA sends control to the fall-back, which
                                // restores and continues with the comma absent. For LOGON u pw, u
                                // becomes the system string and pw the account.
                                goto NotAcceptedComma;
                            }
                            MλMatched(c.c.Value);
                            comma = c.c.Value;
                        }

                    AcceptAccount:
                        // Protect state before accepting zero or one 'account-0'
                        c.c.Save();
                        // The account is handled like the system string: bit 2 is cleared, the old
                        // value is backed up, and StringLiteral is tried inside its own Save.
                        l &= ~(2u);
                        accountBackup = account;
                        c.c.Save();
                        f = c.c.CreateFragment();
                        accountValue = this.StringLiteral(f);
                        if ((Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(accountValue)))
                        {
                            c.c.Rollback();
                            goto NotAcceptedAccount;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        account = accountValue;

                    AcceptAcctid:
                        // Protect state before accepting zero or one 'comma2-0 acctid-0'
                        c.c.Save();
                        if (!c.c.MoveNext())
                        {
                            // With no tokens left, the trailing pair is absent and the statement
                            // is accepted as it stands.
                            l |= 1u;
                            goto Accepted0;
                        }
                        l &= ~(1u);
                        // The snapshot taken here lets the code below put acctid and comma2 back
                        // if the pair only half matches.
                        acctidState = new { acctid, comma2 };
                        if ((c.c.Value == null ? Tokens._COMMA != null: !c.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType))))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                            comma2 = c.c.Value;
                            if (c.c.MoveNext())
                            {
                                // After comma2, the value must be a STRINGCON token. An IDENT is
                                // not accepted here, unlike for the system and account strings.
                                if ((c.c.Value == null ? Tokens._STRINGCON != null: !c.c.Value.MλMatch(Tokens._STRINGCON, this, default(RObjectType))))
                                {
                                    MλFailed(c.c.Value);
                                }
                                else
                                {
                                    MλMatched(c.c.Value);
                                    acctid = c.c.Value;
                                    goto Accepted0;
                                }
                            }
                        }

                        // Rewind position of parser and rollback changes in tree nodes.Find longest match.
                        if ((l & 1u) == 0u)
                        {
                            // When COMMA STRINGCON does not fully match, Restore rewinds to before
                            // comma2. The pair is marked absent, the snapshot values are put back,
                            // and the statement is accepted without consuming the tokens from that
                            // comma on.
                            c.c.Restore();
                            l |= 1u;
                            acctid = acctidState.acctid;
                            comma2 = acctidState.comma2;
                            goto Accepted0;
                        }
                        c.c.Rollback();

                    NotAcceptedAccount:
                        if ((l & 2u) == 0u)
                        {
                            // Each fall-back label is entered by a goto only while its bit is
                            // clear. It sets the bit, restores the outer Save, puts the token back
                            // from its backup, and resumes at the next optional part. As a result,
                            // once LOGON matches, every optional part ends up either matched or
                            // treated as absent.
                            l |= 2u;
                            c.c.Restore();
                            account = accountBackup;
                            goto AcceptAcctid;
                        }
                        c.c.Rollback();

                    NotAcceptedComma:
                        if ((l & 4u) == 0u)
                        {
                            c.c.Restore();
                            l |= 4u;
                            // comma returns to its value from before the attempt, so a failed
                            // non-comma token is never passed to CreateCommonLogOn.
                            comma = commaBackup;
                            goto AcceptAccount;
                        }
                        c.c.Rollback();

                    NotAcceptedSystem:
                        if ((l & 8u) == 0u)
                        {
                            l |= 8u;
                            c.c.Restore();
                            system = systemBackup;
                            goto AcceptComma;
                        }
                        c.c.Rollback();

                    NotAcceptedSlash:
                        if ((l & 32u) == 0u)
                        {
                            l |= 32u;
                            c.c.Restore();
                            slash = slashBackup;
                            // Clearing t discards any TdpidValue entries gathered before the group
                            // failed, so they cannot reach the node without their SLASH.
                            t = null;
                            goto AcceptSystem;
                        }
                        c.c.Rollback();
                    }
                }
            }

            c.c.Reset(i);
            goto NotAccepted0;
            Accepted0:

            // Apply synchronization to parent container
            c.c.SyncParent();

            // All captured tokens go to CreateCommonLogOn, and any part treated as absent is
            // passed as null.
            return this.CreateCommonLogOn(point, logon, t, slash, system, comma, account, comma2, acctid);
            NotAccepted0:
            return null;
        }

        /// <summary>
        /// Parses one NumberLiteral index, then an optional POINT, then an optional COLON
        /// NumberLiteral port. Only a missing first NumberLiteral makes it fail. The POINT and the
        /// port fall back to absent in the same way as the LOGON options, using bits 2 and 1 of l.
        /// </summary>
        protected TdsTdpidValue TdpidValue(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint l = 0u;
            int i = 0;
            Zenletia.Parsers.Coco.Token num = null;
            Zenletia.Parsers.Coco.Token index = null;
            Zenletia.Parsers.Coco.Token point = null;
            Zenletia.Parsers.Coco.Token colon = null;
            Zenletia.Parsers.Coco.Token portValue = null;
            Zenletia.Parsers.Coco.Token port = null;
            // portState is the snapshot used to put port and colon back if COLON matches but no
            // number follows it.
            var portState = new { port, colon };
            Zenletia.Parsers.Coco.Token pointBackup = point;
            Fragment<Zenletia.Parsers.Coco.Token> f;

            // Accept alternative 0
            if (s.MλAlloc(ref c))
            {
                // Save root index to rewind at the end of the alternative
                i = c.c.RootIndex;
                // Protect state before accepting the expension
                c.c.Save();

                // Accept : non-rule 'NumberLiteral'
                f = c.c.CreateFragment();
                // The index is required. If NumberLiteral fails, the Rollback below leads to the
                // Reset, and the method returns null.
                num = this.NumberLiteral(f);
                if ((Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(num)))
                {
                    c.c.Rollback();
                }
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    index = num;

                    // Accept terminal 'point-0'.ZeroOrOne
                    c.c.Save();
                    if (!c.c.MoveNext())
                    {
                        // No token after the index marks POINT absent. Control then falls into
                        // AcceptPort, where MoveNext finds no token either, and the value is
                        // accepted.
                        l |= 2u;
                    }
                    else
                    {
                        l &= ~(2u);
                        pointBackup = point;
                        if ((c.c.Value == null ? Tokens._POINT != null: !c.c.Value.MλMatch(Tokens._POINT, this, default(RObjectType))))
                        {
                            MλFailed(c.c.Value);
                            // A token other than POINT is not consumed. NotAcceptedPoint restores
                            // to the Save above and continues at AcceptPort with point left null.
                            goto NotAcceptedPoint;
                        }
                        MλMatched(c.c.Value);
                        point = c.c.Value;
                    }

                AcceptPort:
                    // Protect state before accepting zero or one 'colon-0 port-0'
                    c.c.Save();
                    if (!c.c.MoveNext())
                    {
                        l |= 1u;
                        goto Accepted0;
                    }
                    l &= ~(1u);
                    portState = new { port, colon };
                    // Example: inside LOGON host/user, the token after host is SLASH. Both the
                    // POINT and COLON tests fail against it and are undone, so only index is set
                    // and SLASH is left for CommonLogOn.
                    if ((c.c.Value == null ? Tokens._COLON != null: !c.c.Value.MλMatch(Tokens._COLON, this, default(RObjectType))))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        colon = c.c.Value;
                        // Protect state before accepting the expension
                        c.c.Save();

                        // Accept : non-rule 'NumberLiteral'
                        f = c.c.CreateFragment();
                        // The port must itself be a NumberLiteral. A COLON with no number after it
                        // is undone together with the number attempt.
                        portValue = this.NumberLiteral(f);
                        if ((Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(portValue)))
                        {
                            c.c.Rollback();
                        }
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            port = portValue;
                            goto Accepted0;
                        }
                    }

                    // Rewind position of parser and rollback changes in tree nodes.Find longest match.
                    if ((l & 1u) == 0u)
                    {
                        // This restore undoes the colon attempt, so the value is accepted without
                        // a port and the cursor sits right after the index or POINT.
                        c.c.Restore();
                        l |= 1u;
                        port = portState.port;
                        colon = portState.colon;
                        goto Accepted0;
                    }
                    c.c.Rollback();

                NotAcceptedPoint:
                    if ((l & 2u) == 0u)
                    {
                        c.c.Restore();
                        l |= 2u;
                        point = pointBackup;
                        goto AcceptPort;
                    }
                    c.c.Rollback();
                }
            }

            c.c.Reset(i);
            goto NotAccepted0;
            Accepted0:

            // Apply synchronization to parent container
            c.c.SyncParent();

            // point, colon and port stay null unless their parts matched.
            return this.CreateTdpidValue(index, point, colon, port);
            NotAccepted0:
            return null;
        }

        /// <summary>
        /// Accepts a single IDENT or STRINGCON token and returns that token itself, not a node. A
        /// null result means the fragment was empty or the token was neither kind.
        /// </summary>
        protected Zenletia.Parsers.Coco.Token StringLiteral(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint l = 0u;
            int i = 0;
            Zenletia.Parsers.Coco.Token ident = null;


            // Accept alternative 0
            if (s.MλAlloc(ref c))
            {
                // Save root index to rewind at the end of the alternative
                i = c.c.RootIndex;
                //Accept terminal 'ident-0' or 'stringcon-0'
                if((c.c.MoveNext()))
            {
                // Protect state in case we mess up later
                c.c.Save();
                // Bit 1 records that the STRINGCON alternative has been tried, so the _p0_ branch
                // runs it only once.
                l &= ~(1u);
                if ((c.c.Value == null ? Tokens._IDENT != null: !c.c.Value.MλMatch(Tokens._IDENT, this, default(RObjectType))))
                {
                    MλFailed(c.c.Value);
                    goto _p0_;
                }
                MλMatched(c.c.Value);
            // _q0_ is shared by both alternatives, so ident also holds the token when the
            // STRINGCON alternative matched.
            _q0_:
                ident = c.c.Value;
                goto Accepted0;
            _p0_:
                // Expand Choice.
                    if ((l == 0u))
                {
                        l |= 1u;
                        if ((c.c.Value == null ? Tokens._STRINGCON != null: !c.c.Value.MλMatch(Tokens._STRINGCON, this, default(RObjectType))))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        goto _q0_;
                    }
                }
                // Neither kind matched. Rollback answers the Save above, and the Reset that
                // follows rewinds to the root index.
                c.c.Rollback();
            }
            }

            c.c.Reset(i);
            goto NotAccepted0;
            Accepted0:

            // Apply synchronization to parent container
            c.c.SyncParent();

            return ident;
            NotAccepted0:
            return null;
        }

        /// <summary>
        /// Accepts a single IDENT, INTCON or REALCON token, tested in that order, and returns the
        /// token itself. It returns null if the fragment is empty or none of the three kinds
        /// matches.
        /// </summary>
        protected Zenletia.Parsers.Coco.Token NumberLiteral(in Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint l = 0u;
            int i = 0;
            Zenletia.Parsers.Coco.Token ident = null;


            // Accept alternative 0
            if (s.MλAlloc(ref c))
            {
                // Save root index to rewind at the end of the alternative
                i = c.c.RootIndex;
                //Accept terminal 'ident-0', 'intcon-0' or 'realcon-0'
                if((c.c.MoveNext()))
            {
                // Protect state in case we mess up later
                c.c.Save();
                // Bits 1 and 2 mark the INTCON and REALCON alternatives as tried, so each is
                // tested at most once.
                l &= ~(2u);
                l &= ~(1u);
                if ((c.c.Value == null ? Tokens._IDENT != null: !c.c.Value.MλMatch(Tokens._IDENT, this, default(RObjectType))))
                {
                    MλFailed(c.c.Value);
                    goto _p0_;
                }
                MλMatched(c.c.Value);
            // The three alternatives share this label, so ident holds whichever token kind
            // matched.
            _q0_:
                ident = c.c.Value;
                goto Accepted0;
            _p0_:
                // Expand Choice.
                    if ((l == 0u))
                {
                        l |= 1u;
                        if ((c.c.Value == null ? Tokens._INTCON != null: !c.c.Value.MλMatch(Tokens._INTCON, this, default(RObjectType))))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        goto _q0_;
                    }
                }
                // Expand Choice.
                    if (((l & 2u) == 0u))
                {
                        // REALCON is tested only after both IDENT and INTCON have failed, because
                        // each successful match jumps straight to _q0_.
                        l |= 2u;
                        if ((c.c.Value == null ? Tokens._REALCON != null: !c.c.Value.MλMatch(Tokens._REALCON, this, default(RObjectType))))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        goto _q0_;
                    }
                }
                // None of the three kinds matched, so the Save is rolled back before the Reset
                // below.
                c.c.Rollback();
            }
            }

            c.c.Reset(i);
            goto NotAccepted0;
            Accepted0:

            // Apply synchronization to parent container
            c.c.SyncParent();

            return ident;
            NotAccepted0:
            return null;
        }

        /// <summary>
        /// Tries INDICATORS first. If that fails, it resets and makes a second, separate attempt on
        /// the same fragment: CONTINUEIF followed by an Expression. Both results are wrapped by
        /// CreateContinueIfOrIndicators; the first as a keyword made by ToKeyword, the second as a
        /// node made by CreateContinueIf.
        /// </summary>
        protected TdsContinueIfOrIndicators ContinueOrIndicators(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            int i = 0;
            Zenletia.Parsers.Coco.Token indicators = null;

            // Accept alternative 0
            if (s.MλAlloc(ref c))
            {
                // Save root index to rewind at the end of the alternative
                i = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                // Match terminal indicators-0
                    if ((c.c.Value == null ? Tokens._INDICATORS != null: !c.c.Value.MλMatch(Tokens._INDICATORS, this, default(RObjectType))))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                        indicators = c.c.Value;
                        goto Accepted0;
                    }
                }
            }

            // Resetting to the root index lets alternative 1 start again from the first token of
            // the fragment.
            c.c.Reset(i);
            goto NotAccepted0;
            Accepted0:

            // Apply synchronization to parent container
            c.c.SyncParent();

            // Only the INDICATORS path reaches this return, and it passes the token through
            // ToKeyword.
            return this.CreateContinueIfOrIndicators(this.ToKeyword(indicators));
            NotAccepted0:
            // Accept alternative 1
            {
                Zenletia.Parsers.Coco.Token continueif = null;
                TdsExpr expr = null;
                TdsExpr e = null;

                // Alternative 1 allocates its cursor from s again, after the cursor of alternative
                // 0 has been reset.
                if (s.MλAlloc(ref c))
                {
                    // Save root index to rewind at the end of the alternative
                    i = c.c.RootIndex;
                    if (c.c.MoveNext())
                    {
                    // Match terminal continueif-0
                        if ((c.c.Value == null ? Tokens._CONTINUEIF != null: !c.c.Value.MλMatch(Tokens._CONTINUEIF, this, default(RObjectType))))
                        {
                            MλFailed(c.c.Value);
                        }
                        else
                        {
                            MλMatched(c.c.Value);
                        continueif = c.c.Value;
                    // Protect state before accepting the expension
                            c.c.Save();



                            // Accept expansion 1
                            {
                                // Accept : non-rule 'Expression'
                                Fragment<Zenletia.Parsers.Coco.Token> f = c.c.CreateFragment();
                                // Expression parses its own fragment after CONTINUEIF. If it
                                // fails, the Rollback means a bare CONTINUEIF is not accepted.
                                expr = this.Expression(f);
                                if ((Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(expr)))
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    e = expr;
                                    goto Accepted1;
                                }
                            }
                        }
                    }
                }

                c.c.Reset(i);
                goto NotAccepted1;
                Accepted1:

                // Apply synchronization to parent container
                c.c.SyncParent();

                // e is set only when Expression succeeded, so CreateContinueIf always receives
                // both the keyword and its condition.
                return this.CreateContinueIfOrIndicators(this.CreateContinueIf(continueif, e));
                NotAccepted1:;
            }
            // Null here means neither INDICATORS nor CONTINUEIF with an Expression matched.
            return null;
        }

        /// <summary>
        /// Parses DATAENCRYPTION followed by either ON or OFF. on holds whichever of the two tokens
        /// matched. The method returns null if the keyword is missing, if nothing follows it, or if
        /// the next token is neither ON nor OFF.
        /// </summary>
        protected TdsCommonDataEncryption CommonDataEncryption(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c;
            c = default(CursorForFragment<Zenletia.Parsers.Coco.Token>);
            uint l = 0u;
            int i = 0;
            Zenletia.Parsers.Coco.Token dataencryption = null;
            Zenletia.Parsers.Coco.Token on = null;


            // Accept alternative 0
            if (s.MλAlloc(ref c))
            {
                // Save root index to rewind at the end of the alternative
                i = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                // Match terminal dataencryption-0
                    if ((c.c.Value == null ? Tokens._DATAENCRYPTION != null: !c.c.Value.MλMatch(Tokens._DATAENCRYPTION, this, default(RObjectType))))
                    {
                        MλFailed(c.c.Value);
                    }
                    else
                    {
                        MλMatched(c.c.Value);
                    dataencryption = c.c.Value;
                        // With no token after DATAENCRYPTION, control falls to the Reset and the
                        // method returns null, because the switch value is required.
                        if (c.c.MoveNext())
                        {
                        // Protect state in case we mess up later
                            c.c.Save();
                            // Bit 1 marks the OFF alternative as tried, so _p1_ tests it only
                            // once.
                            l &= ~(1u);
                            if ((c.c.Value == null ? Tokens._ON != null: !c.c.Value.MλMatch(Tokens._ON, this, default(RObjectType))))
                        {
                            MλFailed(c.c.Value);
                            goto _p1_;
                        }
                        MλMatched(c.c.Value);
                    _q1_:
                            on = c.c.Value;
                        goto Accepted1;
                    _p1_:
                        // Expand Choice.
                            if ((l == 0u))
                        {
                                l |= 1u;
                                if ((c.c.Value == null ? Tokens._OFF != null: !c.c.Value.MλMatch(Tokens._OFF, this, default(RObjectType))))
                            {
                                MλFailed(c.c.Value);
                            }
                            else
                            {
                                MλMatched(c.c.Value);
                                goto _q1_;
                            }
                        }
                        // Neither ON nor OFF matched. Rollback answers the Save above, and the
                        // Reset that follows rewinds past DATAENCRYPTION.
                        c.c.Rollback();
                        }
                    }
                }
            }

            c.c.Reset(i);
            goto NotAccepted1;
            Accepted1:

            // Apply synchronization to parent container
            c.c.SyncParent();

            // Both tokens are passed to CreateCommonDataEncryption, and the choice between ON and
            // OFF is carried by the kind of token held in on.
            return this.CreateCommonDataEncryption(dataencryption, on);
            NotAccepted1:
            return null;
        }
    }
}
