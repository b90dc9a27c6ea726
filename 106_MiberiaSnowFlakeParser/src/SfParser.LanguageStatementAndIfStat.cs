/*
 * Implements four parser rules for SnowFlake scripting: exception conditions, language statements,
 * IF statements and a required trailing semicolon. Most are an ordered choice of alternatives,
 * each tried from the same start index. Every rule uses the same cursor protocol: MλAlloc opens a
 * cursor over the fragment s, and RootIndex records where the rule starts. Save and Rollback
 * bracket each sub-rule call, Sync and Commit keep a successful one, Reset rewinds before the next
 * alternative, and SyncParent runs on each success path before the node is built. IfStat calls
 * LanguageStatement for each body statement, LanguageStatement ends with Semicolon, and each rule
 * returns null when nothing matches.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.SnowFlake.Sql.Ast;
using SnowFlake.Common.Script.Ast;
using System.Collections.Generic;

using EachFragment = Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token>;
using EachCursor = Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token>;

namespace Miberia.SnowFlake.Parser
{
    public partial class SfParser : AnsiSql.Parser.SqlParser
    {

        /// <summary>
        /// Tries four alternatives in order and returns the first that fits. They are one of the
        /// tokens OTHERS, SQLEXCEPTION or SQLWARNING; the single token OTHER; NOT followed by
        /// FOUND; and finally an ErrorCondition followed by any number of OrException parts. Each
        /// alternative restarts from the index kept in m0_0_, and null is returned when none
        /// matches.
        /// </summary>
        protected override SqlExceptionCondition ExceptionCondition(in Fragment<Token> s)
        {
            CursorForFragment<Token> c;
            Token tkGENERIC = null;
            // Bit flags for the fallback tokens of the first alternative: 0x01 for SQLEXCEPTION
            // and 0x02 for SQLWARNING, so each is tested at most once.
            uint mfOp = 0;
            // Index where the current alternative starts; Reset returns to it before the next
            // alternative is tried.
            int m0_0_ = 0;
            #region Opt
            if (!s.MλAlloc(out c))
                goto restoreOpt;
            m0_0_ = c.c.RootIndex;
            if (!c.c.MoveNext())
                goto failedOpt;
            c.c.Save();
            // Clearing both bits lets the retFalse block test SQLEXCEPTION and SQLWARNING against
            // this same token after OTHERS fails.
            mfOp &= ~0x02u;
            mfOp &= ~0x01u;
            if (!c.c.Value.MλMatch<RObjectType>(Tokens._OTHERS, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
                goto retFalse;
            }
            MλMatched(c.c.Value);
        retTrue:
            tkGENERIC = c.c.Value;
            goto sucessOptOne;
        // The fallbacks test the current token without moving the cursor, because the three
        // keywords are alternatives for one position. For input SQLWARNING, OTHERS fails, bit 0x01
        // is set and SQLEXCEPTION fails, then bit 0x02 is set, SQLWARNING matches and control
        // jumps back to retTrue.
        retFalse:
            if ((mfOp & 0x01u) == 0)
            {
                mfOp |= 0x01u;
                if (c.c.Value.MλMatch<RObjectType>(Tokens._SQLEXCEPTION, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    goto retTrue;
                }
                else
                    MλFailed(c.c.Value);
            }
            if ((mfOp & 0x02u) == 0)
            {
                mfOp |= 0x02u;
                if (c.c.Value.MλMatch<RObjectType>(Tokens._SQLWARNING, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    goto retTrue;
                }
                else
                    MλFailed(c.c.Value);
            }
            // Reached when all three keywords fail; the Save taken after MoveNext is undone before
            // the cursor is rewound to the start.
            c.c.Rollback();
        failedOpt:
            c.c.Reset(m0_0_);
            goto failedOptOne;
        restoreOpt:
            c.c.Restore();
            goto retFalse;
        sucessOptOne:
            c.c.SyncParent();
            return CreateConditionValue(tkGENERIC);
        failedOptOne:;
            #endregion
            // Second alternative: the single token OTHER, turned into a condition value the same
            // way as the first.
            Token tkCONTINUEHANDLER = null;
            if (s.MλAlloc(out c))
            {
                m0_0_ = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value.MλMatch<RObjectType>(Tokens._OTHER, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        tkCONTINUEHANDLER = c.c.Value;
                        goto retLabelFalse;
                    }
                    MλFailed(c.c.Value);
                }
            }
            // Rewinds so the NOT FOUND alternative starts on the same token that OTHER was tested
            // against.
            c.c.Reset(m0_0_);
            goto retLabelObj;
        retLabelFalse:
            c.c.SyncParent();
            return CreateConditionValue(tkCONTINUEHANDLER);
        retLabelObj:;
            // The third alternative needs NOT and FOUND as consecutive tokens; NOT alone falls
            // through to the reset.
            Token tNOT = null;
            Token tFOUND = null;
            if (s.MλAlloc(out c))
            {
                m0_0_ = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value.MλMatch<RObjectType>(Tokens._NOT, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        tNOT = c.c.Value;
                        if (c.c.MoveNext())
                        {
                            if (c.c.Value.MλMatch<RObjectType>(Tokens._FOUND, this, default(RObjectType)))
                            {
                                MλMatched(c.c.Value);
                                tFOUND = c.c.Value;
                                goto retFalse2;
                            }
                            MλFailed(c.c.Value);
                        }
                    }
                    else
                        MλFailed(c.c.Value);
                }
            }
            c.c.Reset(m0_0_);
            goto retElse;
        retFalse2:
            c.c.SyncParent();
            return CreateExceptionNotFound(tNOT, tFOUND);
        retElse:
            ISqlExceptionValue choice = null;
            ISqlExceptionValue elements = null;
            SqlOrException subRuleCall_4 = null;
            // Collects the matched OrException parts; it starts null and is only filled through
            // AddBinding by reference.
            IList<SqlOrException> subRule1SuccessList5 = default;
            int subRule1Position6 = 0;
            if (s.MλAlloc(out c))
            {
                m0_0_ = c.c.RootIndex;
                c.c.Save();
                choice = ErrorCondition(c.c.CreateFragment());
                if (MatcherOps.MλIsFail(choice))
                {
                    c.c.Rollback();
                    goto failed;
                }
                else
                    c.c.Sync();
                c.c.Commit();
                elements = choice;
                // Count recorded after each committed repetition; SetLength later cuts the list
                // back to this count.
                subRule1Position6 = (subRule1SuccessList5 == null) ? 0 : subRule1SuccessList5.Count;
                do
                {
                    c.c.Save();
                    subRuleCall_4 = OrException(c.c.CreateFragment());
                    if (MatcherOps.MλIsFail(subRuleCall_4))
                    {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    MatcherOps.AddBinding(ref subRule1SuccessList5, subRuleCall_4);
                    subRule1Position6 = (subRule1SuccessList5 == null) ? 0 : subRule1SuccessList5.Count;
                    continue;
                }
                while (true);
                // Trims the list to the count taken after the last successful repetition.
                MatcherOps.SetLength(subRule1SuccessList5, subRule1Position6);
                goto successfull;
            }
        failed:
            c.c.Reset(m0_0_);
            goto fail;
        successfull:
            c.c.SyncParent();
            // The list is still null here when no OrException part matched, because AddBinding was
            // never called.
            return CreateExceptionOrSequence(elements, subRule1SuccessList5);
        fail:
            return null;
        }



        /// <summary>
        /// Parses one statement of a script body by trying, in order: a lone semicolon as an empty
        /// statement, a compound statement with an optional semicolon, a query with an optional
        /// semicolon, and any other Statement that must be closed by Semicolon. The follow set is
        /// passed only to Statement. Returns null when none matches.
        /// </summary>
        protected override ISqlStatement LanguageStatement(in EachFragment s, FollowSet follow)
        {
            EachCursor c;
            // Bits 0x01 and 0x02 record that the optional-semicolon fallback of the compound and
            // query alternatives has run, so each fallback runs at most once.
            uint mfOp = 0;
            Token semicolon = null, subRuleCall_1, subRule1_3;
            int subRule2Position0 = 0;
            #region SubRules
            subRule1_3 = null;
            // subRuleCall_1 keeps semicolon's value from before a semicolon is tried, so a failed
            // match can put it back; here both are null.
            subRuleCall_1 = semicolon;
            if (s.MλAlloc(out c))
            {
                subRule2Position0 = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    if (c.c.Value.MλMatch<RObjectType>(Tokens._SCOLON, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        subRule1_3 = c.c.Value;
                        goto successful7;
                    }
                    MλFailed(c.c.Value);
                }
            }
            c.c.Reset(subRule2Position0);
            goto failed9;
        successful7:;
            c.c.SyncParent();
            return CreateEmptyStatement(subRule1_3);
        failed9:;
            #endregion
            #region get domain part.
            SqlCompoundStat choice_12, subRuleCall_10, subRuleCall_11 = null;
            if (s.MλAlloc(out c))
            {
                subRule2Position0 = c.c.RootIndex;
                c.c.Save();
                subRuleCall_10 = CompoundStat(c.c.CreateFragment());
                if (MatcherOps.MλIsFail(subRuleCall_10))
                {
                    c.c.Rollback();
                    goto failed13;
                }
                else
                    c.c.Sync();
                c.c.Commit();
                subRuleCall_11 = subRuleCall_10;
                // The semicolon after CompoundStat is optional: end of input succeeds at once with
                // semicolon null, and a token that is not a semicolon is handed back.
                c.c.Save();
                if (!c.c.MoveNext())
                {
                    mfOp |= 0x01u;
                    goto successful14;
                }
                mfOp &= ~0x01u;
                subRuleCall_1 = semicolon;
                if (c.c.Value.MλMatch<RObjectType>(Tokens._SCOLON, this, default(RObjectType)))
                {
                    MλMatched(c.c.Value);
                    semicolon = c.c.Value;
                    goto successful14;
                }
                else
                    MλFailed(c.c.Value);
            }
            // Reached when the token after CompoundStat is not a semicolon. Restore takes back the
            // token read by MoveNext, the flag blocks a second pass, and the statement succeeds
            // with semicolon reset to its earlier value. A compound statement followed directly by
            // another statement thus leaves that statement's first token unconsumed.
            if ((mfOp & 0x01u) == 0)
            {
                c.c.Restore();
                mfOp |= 0x01u;
                semicolon = subRuleCall_1;
                goto successful14;
            }
            c.c.Rollback();
        failed13:
            c.c.Reset(subRule2Position0);
            goto failed15;
        successful14:
            c.c.SyncParent();
            choice_12 = subRuleCall_11;
            return CreateLanguageStatement(choice_12, semicolon);
        failed15:;
            #endregion
            #region get more
            ISqlQuery subRuleCall_16;
            ISqlStatement choice_15, subRuleCall_17, subRuleCall_18 = null;
            if (s.MλAlloc(out c))
            {
                subRule2Position0 = c.c.RootIndex;
                c.c.Save();
                subRuleCall_16 = Query(c.c.CreateFragment());
                if (MatcherOps.MλIsFail(subRuleCall_16))
                {
                    c.c.Rollback();
                    goto failed20;
                }
                else
                    c.c.Sync();
                c.c.Commit();
                {
                    var choiceCache21s = subRuleCall_16;
                    // A null Query result also counts as failure here, in addition to the MλIsFail
                    // test.
                    if (!ReferenceEquals(choiceCache21s, null))
                        subRuleCall_17 = subRuleCall_16;
                    else
                        goto failed20;
                    subRuleCall_18 = subRuleCall_17;
                    c.c.Save();
                    if (!c.c.MoveNext())
                    {
                        mfOp |= 0x02u;
                        goto successful22;
                    }
                    mfOp &= ~0x02u;
                    subRuleCall_1 = semicolon;
                    if (c.c.Value.MλMatch<RObjectType>(Tokens._SCOLON, this, default(RObjectType)))
                    {
                        MλMatched(c.c.Value);
                        semicolon = c.c.Value;
                        goto successful22;
                    }
                    MλFailed(c.c.Value);
                }
            }
            // Same optional-semicolon fallback as for compound statements, tracked with bit 0x02
            // so the two alternatives do not share a flag.
            if ((mfOp & 0x02u) == 0)
            {
                c.c.Restore();
                mfOp |= 0x02u;
                semicolon = subRuleCall_1;
                goto successful22;
            }
            c.c.Rollback();
        failed20:
            c.c.Reset(subRule2Position0);
            goto failed23;
        successful22:
            c.c.SyncParent();
            choice_15 = subRuleCall_18;
            return CreateLanguageStatement(choice_15, semicolon);
        failed23:;
            #endregion
            #region Others
            // Last alternative: Statement gets the follow set, and Semicolon then requires the
            // closing semicolon and wraps the statement itself, so its result is returned as is.
            ISqlStatement subRuleCall_27, subRuleCall_28, choice_26;
            SfStat subRuleCall_30, subRuleCall_31;
            if (s.MλAlloc(out c))
            {
                subRule2Position0 = c.c.RootIndex;
                c.c.Save();
                subRuleCall_27 = Statement(c.c.CreateFragment(), follow);
                if (MatcherOps.MλIsFail(subRuleCall_27))
                {
                    c.c.Rollback();
                    goto failed32;
                }
                else
                    c.c.Sync();
                c.c.Commit();
                subRuleCall_28 = subRuleCall_27;
                c.c.Save();
                subRuleCall_30 = Semicolon(c.c.CreateFragment(), subRuleCall_28);
                if (MatcherOps.MλIsFail(subRuleCall_30))
                {
                    c.c.Rollback();
                    goto failed32;
                }
                else
                    c.c.Sync();
                c.c.Commit();
                subRuleCall_31 = subRuleCall_30;
                choice_26 = subRuleCall_31;
                goto successful35;
            }
        failed32:
            c.c.Reset(subRule2Position0);
            goto failed33;
        successful35:
            c.c.SyncParent();
            return choice_26;
        failed33:
            #endregion
            return null;
        }

        /// <summary>
        /// Parses IF condition THEN, zero or more body statements, zero or more ElseIf parts, an
        /// optional Else, and END IF. If this pattern fails at any step, the rule is retried
        /// through TryRecover with IfStatRecovery and SqlIfStatement.Factory, and null is returned
        /// if recovery fails too.
        /// </summary>
        protected override SqlBaseIf IfStat(in EachFragment s)
        {
            EachCursor c;
            Token ifTk = null, then = null;

            SqlExpr cond = null;
            IList<ISqlStatement> bodyStem = null;
            SqlElseIf elseIf = null;
            IList<SqlElseIf> elsifPart = null;
            SqlElse elsePart = null;
            Token endIfTk = null, tkIf2 = null;

            // Bit 0x01 marks that END IF has been tried without an Else part, so the END IF check
            // runs at most twice.
            uint mfOp = 0;
            // Start index of the whole rule, and the counts of ElseIf parts and body statements
            // recorded after each committed repetition.
            int subRule1Position6 = 0, subRule2Position8 = 0, subRule1Position9 = 0;
            if (!s.MλAlloc(out c))
                goto noLastTk;
            subRule1Position6 = c.c.RootIndex;
            if (!c.c.MoveNext())
                goto retLabel;
            if (!c.c.Value.MλMatch<RObjectType>(Tokens._IF_, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
                goto retLabel;
            }
            MλMatched(c.c.Value);
            ifTk = c.c.Value;
            c.c.Save();
            cond = Expression(c.c.CreateFragment());
            if (MatcherOps.MλIsFail(cond))
            {
                c.c.Rollback();
                goto retLabel;
            }
            else
                c.c.Sync();
            c.c.Commit();
            if (!c.c.MoveNext())
                goto retLabel;
            if (!c.c.Value.MλMatch<RObjectType>(Tokens._THEN, this, default(RObjectType)))
            {
                MλFailed(c.c.Value);
                goto retLabel;
            }
            MλMatched(c.c.Value);
            then = c.c.Value;
            // Body statements are parsed by LanguageStatement with IfBodyFollow as the follow set
            // until one fails; an empty body is accepted.
            subRule1Position9 = (bodyStem == null) ? 0 : bodyStem.Count;
            do
            {
                c.c.Save();
                var sfnLanguageStatementResult10 = LanguageStatement(c.c.CreateFragment(), IfBodyFollow);
                if (MatcherOps.MλIsFail(sfnLanguageStatementResult10))
                {
                    c.c.Rollback();
                    break;
                }
                c.c.Sync();
                c.c.Commit();
                MatcherOps.AddBinding(ref bodyStem, sfnLanguageStatementResult10);
                subRule1Position9 = (bodyStem == null) ? 0 : bodyStem.Count;
                continue;
            }
            while (true);
            MatcherOps.SetLength(bodyStem, subRule1Position9);
            // ElseIf parts repeat the same way; elsifPart stays null when none matches.
            subRule2Position8 = (elsifPart == null) ? 0 : elsifPart.Count;
            do
            {
                c.c.Save();
                elseIf = ElseIf(c.c.CreateFragment());
                if (MatcherOps.MλIsFail(elseIf))
                {
                    c.c.Rollback();
                    break;
                }
                c.c.Sync();
                c.c.Commit();
                MatcherOps.AddBinding(ref elsifPart, elseIf);
                subRule2Position8 = (elsifPart == null) ? 0 : elsifPart.Count;
                continue;
            }
            while (true);
            MatcherOps.SetLength(elsifPart, subRule2Position8);
            // Two Saves are taken: the outer one marks the position before the optional Else, the
            // inner one brackets the Else call itself.
            c.c.Save();
            mfOp &= ~0x01u;
            c.c.Save();
            elsePart = Else(c.c.CreateFragment());
            if (MatcherOps.MλIsFail(elsePart))
            {
                c.c.Rollback();
                // A failed Else jumps to noLastTk, which restores to the outer save and tries END
                // IF without it.
                goto noLastTk;
            }
            else
                c.c.Sync();
            c.c.Commit();
        // Requires END then IF as the next two tokens; any mismatch falls through to noLastTk.
        preSuccessful:
            if (c.c.MoveNext())
            {
                if (!c.c.Value.MλMatch<RObjectType>(Tokens._END_, this, default(RObjectType)))
                    MλFailed(c.c.Value);
                else
                {
                    MλMatched(c.c.Value);
                    endIfTk = c.c.Value;
                    if (c.c.MoveNext())
                    {
                        if (!c.c.Value.MλMatch<RObjectType>(Tokens._IF_, this, default(RObjectType)))
                            MλFailed(c.c.Value);
                        else
                        {
                            MλMatched(c.c.Value);
                            tkIf2 = c.c.Value;
                            goto successful;
                        }
                    }
                }
            }
        // The first failure here restores the position from before the Else attempt, drops
        // elsePart and retries END IF once; a second failure rolls back and resets to the rule
        // start. For IF x THEN a; END IF, Else fails, this block runs once, and END IF then
        // matches with elsePart null.
        noLastTk:
            if ((mfOp & 0x01u) == 0)
            {
                mfOp |= 0x01u;
                c.c.Restore();
                elsePart = null;
                goto preSuccessful;
            }
            c.c.Rollback();
        retLabel:   ;
            c.c.Reset(subRule1Position6);
            goto failed;
        successful:;
            c.c.SyncParent();
            return CreateIfStatement(ifTk, cond, then, bodyStem, elsifPart, elsePart, endIfTk, tkIf2);
        failed: ;
            // Reached after the normal pattern fails at any step.
            SqlIfStatement result = null;



            SqlIfStatement result1 = null;

            // TryRecover is given the original fragment s rather than the cursor used by the
            // failed attempt.
            result = TryRecover(in s, IfStatRecovery,
                SqlIfStatement.Factory);
            if (!MatcherOps.MλIsFail(result))
            {
                result1 = result;
                return result1;
            }
            return null;
        }

        /// <summary>
        /// Requires a semicolon after an already parsed statement through EXPECT with
        /// SemicolonExpect, and on success wraps stat and that token with CreateLanguageStatement.
        /// On failure the cursor is reset and null is returned, so LanguageStatement's last
        /// alternative fails as well.
        /// </summary>
        private SfStat Semicolon(in EachFragment s, ISqlStatement stat)
        {
            EachCursor c;
            int subRule0Position0 = 0;
            Token matchedToken1 = null;
            if (s.MλAlloc(out c))
            {
                subRule0Position0 = c.c.RootIndex;
                var matchedToken = EXPECT(ref c.c, SemicolonExpect);
                if (!MatcherOps.MλIsFail(matchedToken))
                {
                    matchedToken1 = matchedToken;
                    goto retTrue;
                }
            }
            c.c.Reset(subRule0Position0);
            goto retFalse;
        retTrue:
            c.c.SyncParent();
            return CreateLanguageStatement(stat, matchedToken1);
        retFalse:
            return null;
        }


    }
}
