/*
 * Parses the T-SQL CREATE USER statement and its clauses from a token fragment into AST nodes.
 * CreateUser tries three forms in turn, each on a fresh cursor over the same fragment. The first
 * form requires an external-provider clause, the second requires WITHOUT LOGIN, and the third has
 * an optional FOR/FROM LOGIN clause; all three accept an optional WITH option list. Each rule
 * matches keywords token by token and reports every comparison through MλMatched or MλFailed. A
 * nested rule gets a fragment cut at the cursor, and its tokens are kept with Sync and Commit or
 * dropped with Rollback. On success a rule calls SyncParent and passes its captured tokens and
 * child nodes to a matching Create method; on failure it resets the cursor to its root index and
 * returns null.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.Tools.Parser;
using ParserMatcher = Zenletia.Matchine.Runtime.Matcher.RObjectType;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.Nullable;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : SqlParser
    {

        /// <summary>
        /// Matches FOR LOGIN name or FROM LOGIN name. Returns a node built from the leading
        /// keyword, the LOGIN token and the name, or null when neither form matches. For FROM LOGIN
        /// bob, the FOR test fails on FROM, so control jumps to the FROM check; that matches and
        /// loops back, and FROM becomes the leading token.
        /// </summary>
        protected virtual TSqlForOrFromLogin ForOrFromLogin(in Fragment<Token> s)
        {
            // Bit 1 records that the FROM alternative has already been tried. The jump back to the
            // loop label therefore happens at most once, and a second failure falls through to the
            // exit labels.
            var spin = 0uL;
            var c = default(CursorForFragment<Token>);
            // Cursor position at entry. Every failure path passes through Reset with this value
            // before returning null.
            var r_rootIndex_2 = 0;
            var t_pForToken_3 = default(Token);
            var t_p_ForOrFromLogin_0_loginToken_3 = default(Token);
            var t_p_ForOrFromLogin_0_nameLogin_3 = default(SqlName);
            var t_nameLogin_3 = default(SqlName);
            // MλAlloc binds the cursor to fragment s; from here on, tokens are read only through
            // c.c.
            if (!s.MλAlloc(ref c)) goto r_failure_5;
            r_rootIndex_2 = c.c.RootIndex;
            if (!(c.c.MoveNext())) goto r_failure_2;
            // Marks the first token's position before the keyword test; the Restore at r_failure_5
            // and the Rollback before the exit refer back to it.
            c.c.Save();
            spin &= ~(1uL);
            if (!(c.c.Value is not null && c.c.Value.MλMatch<ParserMatcher>(AnsiTokens._FOR, this, default(ParserMatcher))))
            {
                base.MλFailed(c.c.Value);
                goto r_failure_4;
            }
            base.MλMatched(c.c.Value);
        // Reached either straight after FOR matches or by the jump back from the FROM check, so
        // the token captured here is whichever of the two keywords matched.
        r_loop_r_atLeastOnce_4:
            t_pForToken_3 = c.c.Value;
            // Running out of tokens or a mismatch on LOGIN does not return at once. Control falls
            // through to r_failure_5, so the FROM branch can still get its single try when it has
            // not yet had one.
            if ((c.c.MoveNext()))
            {
                if (!(c.c.Value is not null && c.c.Value.MλMatch<ParserMatcher>(Tokens._LOGIN, this, default(ParserMatcher))))
                {
                    base.MλFailed(c.c.Value);
                }
                else
                {
                    base.MλMatched(c.c.Value);
                    t_p_ForOrFromLogin_0_loginToken_3 = c.c.Value;
                    c.c.Save();
                    // The login name is parsed from a fragment cut at the cursor. Sync then Commit
                    // keep what Name consumed; on failure the Rollback drops it and control falls
                    // on to the failure labels.
                    var f = c.c.CreateFragment();
                    t_p_ForOrFromLogin_0_nameLogin_3 = Name(ref f);
                    if (t_p_ForOrFromLogin_0_nameLogin_3.MλIsFail())
                    {
                        c.c.Rollback();
                    }
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        t_nameLogin_3 = t_p_ForOrFromLogin_0_nameLogin_3;
                        goto r_success_3;
                    }
                }
            }
        r_failure_5:
            c.c.Restore();
        // With FOR LOGIN followed by an unparseable name, bit 1 is still clear here. FROM is then
        // tested against the restored FOR token, which fails, so the method rolls back, resets and
        // returns null.
        r_failure_4:
            if ((spin & 1uL) == 0uL)
            {
                spin |= 1uL;
                if (c.c.Value is not null && c.c.Value.MλMatch<ParserMatcher>(AnsiTokens._FROM_, this, default(ParserMatcher)))
                {
                    base.MλMatched(c.c.Value);
                    goto r_loop_r_atLeastOnce_4;
                }
                else
                {
                    base.MλFailed(c.c.Value);
                }
            }
            c.c.Rollback();
        r_failure_2:
            c.c.Reset(r_rootIndex_2);
            goto r_failure_1;
        r_success_3:
            c.c.SyncParent();
            // The first argument may be either the FOR or the FROM token; nothing else in the call
            // records which keyword was used.
            return CreateForOrFromLogin(t_pForToken_3, t_p_ForOrFromLogin_0_loginToken_3, t_nameLogin_3);
        r_failure_1:
            return null;
        }
        /// <summary>
        /// Matches WITH followed by limited-option entries separated by commas. Returns a node
        /// holding the WITH token, the entries and the separating commas, or null when WITH is
        /// missing or the entry list fails.
        /// </summary>
        protected virtual TSqlWithLimitedOptions WithLimitedOptionsList(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var r_rootIndex_6 = 0;
            var t_WithToken_7 = default(Token);
            // Filled through ref by Seq: the parsed entries and, separately, the comma tokens
            // between them. Both stay at their null defaults unless Seq assigns them.
            var t_p_WithLimitedOptions_0_restToLimitedOptionsList_8 = default(IList<TSqlLimitedOptionsList>?);
            var t_p_WithLimitedOptions_0_restCommas_8 = default(IList<Token>?);
            // A failed allocation and an empty fragment both go straight to the reset and return
            // null.
            if (!s.MλAlloc(ref c)) goto r_failure_8;
            r_rootIndex_6 = c.c.RootIndex;
            if (!(c.c.MoveNext())) goto r_failure_8;
            if (!(c.c.Value is not null && c.c.Value.MλMatch<ParserMatcher>(AnsiTokens._WITH, this, default(ParserMatcher))))
            {
                base.MλFailed(c.c.Value);
                goto r_failure_8;
            }
            base.MλMatched(c.c.Value);
            t_WithToken_7 = c.c.Value;
            c.c.Save();
            var f = c.c.CreateFragment();
            // Seq calls LimitedOptionsList repeatedly, with _COMMA as the separator and the bounds
            // 1 and int.MaxValue. The lambda takes the parser as its parameter p rather than
            // capturing this.
            if (!Seq<TSqlLimitedOptionsList, TSqlParser>(this, ref f, (p, s2) => p.LimitedOptionsList(s2), AnsiTokens._COMMA, ref t_p_WithLimitedOptions_0_restToLimitedOptionsList_8, ref t_p_WithLimitedOptions_0_restCommas_8, false, 1, int.MaxValue).MλIsFail())
            {
                c.c.Sync();
                c.c.Commit();
                goto r_success_7;
            }
            // A failed entry list undoes the Save, resets to the entry position and returns null,
            // so the WITH token is not consumed either.
            c.c.Rollback();
        r_failure_8:
            c.c.Reset(r_rootIndex_6);
            goto r_failure_0;
        r_success_7:
            c.c.SyncParent();
            return CreateWithLimitedOptionsList(t_WithToken_7, t_p_WithLimitedOptions_0_restToLimitedOptionsList_8, t_p_WithLimitedOptions_0_restCommas_8);
        r_failure_0:
            return null;
        }
        /// <summary>
        /// Tries three forms of CREATE USER name in order and returns the first that succeeds: a
        /// required external-provider clause, a required WITHOUT LOGIN, and an optional FOR/FROM
        /// LOGIN. Each form may end with an optional WITH list. The third form accepts a bare
        /// CREATE USER name, so it comes last, after the two forms that require a clause have had
        /// their chance. Returns null when all three fail.
        /// </summary>
        protected virtual TSqlCreateUser CreateUser(in Fragment<Token> s)
        {
            // Each optional clause owns one bit: 1 and 2 for the WITH list in the first and second
            // forms, 8 for FOR/FROM LOGIN and 4 for the WITH list in the third. A set bit means
            // the clause has already been taken as absent, so a further failure there becomes a
            // real failure.
            var spin = 0uL;
            var c = default(CursorForFragment<Token>);
            // Shared by all three forms. Each form overwrites it after allocating its cursor, and
            // that form's failure path resets to it before the next form starts.
            var r_rootIndex_1 = 0;
            // Reused for every nested rule call; each call gets a fresh fragment cut at the
            // current cursor.
            var f = default(Fragment<Token>);

            // Variables are grouped by form. The t_p_ ones hold a rule's result before it is
            // accepted, and the plain t_ ones hold the accepted value passed to CreateCreateUser.
            var t_p_CreateUser_6_createToken_5 = default(Token);
            var t_p_CreateUser_6_userToken_5 = default(Token);
            var t_p_CreateUser_6_name1_5 = default(SqlName);
            var t_name1_5 = default(SqlName);
            var t_p_CreateUser_6_externalProviderOpt_5 = default(TSqlExternalProvider);
            var t_externalProviderOpt_5 = default(TSqlExternalProvider);
            var t_p_CreateUser_6_withLimitedOptions_5 = default(TSqlWithLimitedOptions);
            var t_withLimitedOptionsList_5 = default(TSqlWithLimitedOptions);
            // Value used when the optional WITH list is absent; it is set to null again just
            // before the attempt.
            var t_p_CreateUser_6_withLimitedOptionsList_5_out = t_withLimitedOptionsList_5;

            var t_p_CreateUser_6a_createToken_13 = default(Token);
            var t_p_CreateUser_6a_userToken_13 = default(Token);
            var t_p_CreateUser_6a_name1_13 = default(SqlName);
            var t_name1_13 = default(SqlName);
            var t_p_CreateUser_6a_withoutLoginOpt_13 = default(TSqlWithoutLogin);
            var t_withoutLoginOpt_13 = default(TSqlWithoutLogin);
            var t_p_CreateUser_6a_withLimitedOptions_13 = default(TSqlWithLimitedOptions);
            var t_withLimitedOptionsList_13 = default(TSqlWithLimitedOptions);
            var t_p_CreateUser_6a_withLimitedOptionsList_13_out = t_withLimitedOptionsList_13;

            var t_p_CreateUser_7_createToken_21 = default(Token);
            var t_p_CreateUser_7_userToken_21 = default(Token);
            var t_p_CreateUser_7_name1_21 = default(SqlName);
            var t_name1_21 = default(SqlName);
            var t_p_CreateUser_7_forOrFromLoginOpt_21 = default(TSqlForOrFromLogin);
            var t_forOrFromLoginOpt_21 = default(TSqlForOrFromLogin);
            var t_p_CreateUser_7_withLimitedOptions_21 = default(TSqlWithLimitedOptions);
            var t_withLimitedOptionsList_21 = default(TSqlWithLimitedOptions);
            var t_p_CreateUser_7_forOrFromLoginOpt_21_out = t_forOrFromLoginOpt_21;
            var t_p_CreateUser_7_withLimitedOptionsList_21_out = t_withLimitedOptionsList_21;

            // First form: CREATE USER name followed by a required external-provider clause.
            if (!s.MλAlloc(ref c)) goto r_failure_3_externalProviderOpt;
            r_rootIndex_1 = c.c.RootIndex;
            if (!(c.c.MoveNext())) goto r_failure_2_externalProviderOpt;
            if (!(c.c.Value is not null && c.c.Value.MλMatch<ParserMatcher>(AnsiTokens._CREATE, this, default(ParserMatcher))))
            {
                base.MλFailed(c.c.Value);
                goto r_failure_2_externalProviderOpt;
            }
            base.MλMatched(c.c.Value);
            t_p_CreateUser_6_createToken_5 = c.c.Value;
            if (!(c.c.MoveNext())) goto r_failure_2_externalProviderOpt;
            if (!(c.c.Value is not null && c.c.Value.MλMatch<ParserMatcher>(AnsiTokens._USER, this, default(ParserMatcher))))
            {
                base.MλFailed(c.c.Value);
                goto r_failure_2_externalProviderOpt;
            }
            base.MλMatched(c.c.Value);
            t_p_CreateUser_6_userToken_5 = c.c.Value;
            c.c.Save();
            // The user name is parsed from a fragment at the cursor; if it fails, the whole form
            // fails, because the name is required in every form.
            f = c.c.CreateFragment();
            t_p_CreateUser_6_name1_5 = Name(ref f);
            if (t_p_CreateUser_6_name1_5.MλIsFail())
            {
                c.c.Rollback();
                goto r_failure_2_externalProviderOpt;
            }
            c.c.Sync();
            c.c.Commit();
            t_name1_5 = t_p_CreateUser_6_name1_5;
            c.c.Save();
            f = c.c.CreateFragment();
            // Unlike the WITH list, a failed ExternalProvider fails this whole form, since that
            // clause is what sets this form apart from the other two.
            t_p_CreateUser_6_externalProviderOpt_5 = ExternalProvider(f);
            if (t_p_CreateUser_6_externalProviderOpt_5.MλIsFail())
            {
                c.c.Rollback();
                goto r_failure_2_externalProviderOpt;
            }
            c.c.Sync();
            c.c.Commit();
            t_externalProviderOpt_5 = t_p_CreateUser_6_externalProviderOpt_5;
            c.c.Save();
            // Clears bit 1 and primes the absent value before trying the optional WITH list.
            spin &= ~(1uL);
            t_p_CreateUser_6_withLimitedOptionsList_5_out = null;
            c.c.Save();
            f = c.c.CreateFragment();
            // If the list parses, it is kept and the form succeeds. If not, the Rollback drops the
            // attempt and control falls into r_failure_3_externalProviderOpt.
            t_p_CreateUser_6_withLimitedOptions_5 = WithLimitedOptionsList(f);
            if (t_p_CreateUser_6_withLimitedOptions_5.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                t_withLimitedOptionsList_5 = t_p_CreateUser_6_withLimitedOptions_5;
                goto r_success_5_externalProviderOpt;
            }
        r_failure_3_externalProviderOpt:
            if ((spin & 1uL) == 0uL)
            {
                spin |= 1uL;
                c.c.Restore();
                t_withLimitedOptionsList_5 = t_p_CreateUser_6_withLimitedOptionsList_5_out;
                goto r_success_5_externalProviderOpt;
            }
            c.c.Rollback();
        // Resets to the entry position before falling through to the next form, which allocates a
        // cursor on the same fragment again.
        r_failure_2_externalProviderOpt:
            c.c.Reset(r_rootIndex_1);
            goto r_failure_1_externalProviderOpt;
        r_success_5_externalProviderOpt:
            c.c.SyncParent();
            // As the three calls show, the fourth to sixth arguments carry the FOR/FROM LOGIN,
            // external-provider and WITHOUT LOGIN clauses. This form passes null for the two it
            // cannot fill.
            return CreateCreateUser(t_p_CreateUser_6_createToken_5, t_p_CreateUser_6_userToken_5, t_name1_5, null, t_externalProviderOpt_5, null, t_withLimitedOptionsList_5);
        r_failure_1_externalProviderOpt:

            if (!s.MλAlloc(ref c)) goto r_failure_3_withoutLoginOpt;
            r_rootIndex_1 = c.c.RootIndex;
            if (!(c.c.MoveNext())) goto r_failure_2_withoutLoginOpt;
            if (!(c.c.Value is not null && c.c.Value.MλMatch<ParserMatcher>(AnsiTokens._CREATE, this, default(ParserMatcher))))
            {
                base.MλFailed(c.c.Value);
                goto r_failure_2_withoutLoginOpt;
            }
            base.MλMatched(c.c.Value);
            t_p_CreateUser_6a_createToken_13 = c.c.Value;
            if (!(c.c.MoveNext())) goto r_failure_2_withoutLoginOpt;
            if (!(c.c.Value is not null && c.c.Value.MλMatch<ParserMatcher>(AnsiTokens._USER, this, default(ParserMatcher))))
            {
                base.MλFailed(c.c.Value);
                goto r_failure_2_withoutLoginOpt;
            }
            base.MλMatched(c.c.Value);
            t_p_CreateUser_6a_userToken_13 = c.c.Value;
            c.c.Save();
            f = c.c.CreateFragment();
            t_p_CreateUser_6a_name1_13 = Name(ref f);
            if (t_p_CreateUser_6a_name1_13.MλIsFail())
            {
                c.c.Rollback();
                goto r_failure_2_withoutLoginOpt;
            }
            c.c.Sync();
            c.c.Commit();
            t_name1_13 = t_p_CreateUser_6a_name1_13;
            c.c.Save();
            f = c.c.CreateFragment();
            // A missing WITHOUT LOGIN fails this form, and control passes on to the third form.
            t_p_CreateUser_6a_withoutLoginOpt_13 = WithoutLogin(f);
            if (t_p_CreateUser_6a_withoutLoginOpt_13.MλIsFail())
            {
                c.c.Rollback();
                goto r_failure_2_withoutLoginOpt;
            }
            c.c.Sync();
            c.c.Commit();
            t_withoutLoginOpt_13 = t_p_CreateUser_6a_withoutLoginOpt_13;
            c.c.Save();
            // Bit 2 is separate from bit 1, so the optional WITH list here gets its own
            // absent-once chance whatever happened in the first form.
            spin &= ~(2uL);
            t_p_CreateUser_6a_withLimitedOptionsList_13_out = null;
            c.c.Save();
            f = c.c.CreateFragment();
            t_p_CreateUser_6a_withLimitedOptions_13 = WithLimitedOptionsList(f);
            if (t_p_CreateUser_6a_withLimitedOptions_13.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                t_withLimitedOptionsList_13 = t_p_CreateUser_6a_withLimitedOptions_13;
                goto r_success_5_withoutLoginOpt;
            }
        r_failure_3_withoutLoginOpt:
            if ((spin & 2uL) == 0uL)
            {
                spin |= 2uL;
                c.c.Restore();
                t_withLimitedOptionsList_13 = t_p_CreateUser_6a_withLimitedOptionsList_13_out;
                goto r_success_5_withoutLoginOpt;
            }
            c.c.Rollback();
        r_failure_2_withoutLoginOpt:
            c.c.Reset(r_rootIndex_1);
            goto r_failure_1_withoutLoginOpt;
        r_success_5_withoutLoginOpt:
            c.c.SyncParent();
            // Only the WITHOUT LOGIN slot is filled; the FOR/FROM LOGIN and external-provider
            // slots are null.
            return CreateCreateUser(t_p_CreateUser_6a_createToken_13, t_p_CreateUser_6a_userToken_13, t_name1_13, null, null, t_withoutLoginOpt_13, t_withLimitedOptionsList_13);
        r_failure_1_withoutLoginOpt:

            if (!s.MλAlloc(ref c)) goto r_failure_3_forOrFromLoginOpt;
            r_rootIndex_1 = c.c.RootIndex;
            if (!(c.c.MoveNext())) goto r_failure_2_forOrFromLoginOpt;
            if (!(c.c.Value is not null && c.c.Value.MλMatch<ParserMatcher>(AnsiTokens._CREATE, this, default(ParserMatcher))))
            {
                base.MλFailed(c.c.Value);
                goto r_failure_2_forOrFromLoginOpt;
            }
            base.MλMatched(c.c.Value);
            t_p_CreateUser_7_createToken_21 = c.c.Value;
            if (!(c.c.MoveNext())) goto r_failure_2_forOrFromLoginOpt;
            if (!(c.c.Value is not null && c.c.Value.MλMatch<ParserMatcher>(AnsiTokens._USER, this, default(ParserMatcher))))
            {
                base.MλFailed(c.c.Value);
                goto r_failure_2_forOrFromLoginOpt;
            }
            base.MλMatched(c.c.Value);
            t_p_CreateUser_7_userToken_21 = c.c.Value;
            c.c.Save();
            f = c.c.CreateFragment();
            t_p_CreateUser_7_name1_21 = Name(ref f);
            if (t_p_CreateUser_7_name1_21.MλIsFail())
            {
                c.c.Rollback();
                goto r_failure_2_forOrFromLoginOpt;
            }
            c.c.Sync();
            c.c.Commit();
            t_name1_21 = t_p_CreateUser_7_name1_21;
            c.c.Save();
            // Bit 8 guards the optional FOR/FROM LOGIN clause; bit 4, cleared at the continue
            // label, guards the WITH list.
            spin &= ~(8uL);
            t_p_CreateUser_7_forOrFromLoginOpt_21_out = null;
            c.c.Save();
            f = c.c.CreateFragment();
            t_p_CreateUser_7_forOrFromLoginOpt_21 = ForOrFromLogin(f);
            if (t_p_CreateUser_7_forOrFromLoginOpt_21.MλIsFail())
            {
                c.c.Rollback();
                // A failed FOR/FROM LOGIN jumps to r_failure_4_forOrFromLoginOpt. That label
                // records the clause as absent and resumes at the continue label, so the WITH list
                // is tried either way.
                goto r_failure_4_forOrFromLoginOpt;
            }
            c.c.Sync();
            c.c.Commit();
            t_forOrFromLoginOpt_21 = t_p_CreateUser_7_forOrFromLoginOpt_21;
        // Both the matched path and the absent path for FOR/FROM LOGIN meet here, and bit 4 is
        // cleared on each arrival.
        r_continue_22_forOrFromLoginOpt:
            c.c.Save();
            spin &= ~(4uL);
            t_p_CreateUser_7_withLimitedOptionsList_21_out = null;
            c.c.Save();
            f = c.c.CreateFragment();
            t_p_CreateUser_7_withLimitedOptions_21 = WithLimitedOptionsList(f);
            if (t_p_CreateUser_7_withLimitedOptions_21.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                t_withLimitedOptionsList_21 = t_p_CreateUser_7_withLimitedOptions_21;
                goto r_success_5_forOrFromLoginOpt;
            }
        r_failure_3_forOrFromLoginOpt:
            if ((spin & 4uL) == 0uL)
            {
                spin |= 4uL;
                c.c.Restore();
                t_withLimitedOptionsList_21 = t_p_CreateUser_7_withLimitedOptionsList_21_out;
                goto r_success_5_forOrFromLoginOpt;
            }
            c.c.Rollback();
        r_failure_4_forOrFromLoginOpt:
            if ((spin & 8uL) == 0uL)
            {
                spin |= 8uL;
                c.c.Restore();
                t_forOrFromLoginOpt_21 = t_p_CreateUser_7_forOrFromLoginOpt_21_out;
                goto r_continue_22_forOrFromLoginOpt;
            }
            c.c.Rollback();
        r_failure_2_forOrFromLoginOpt:
            c.c.Reset(r_rootIndex_1);
            goto r_failure_1_forOrFromLoginOpt;
        r_success_5_forOrFromLoginOpt:
            c.c.SyncParent();
            // Fills the FOR/FROM LOGIN slot, which may be null, and leaves the external-provider
            // and WITHOUT LOGIN slots null.
            return CreateCreateUser(t_p_CreateUser_7_createToken_21, t_p_CreateUser_7_userToken_21, t_name1_21, t_forOrFromLoginOpt_21, null, null, t_withLimitedOptionsList_21);
        r_failure_1_forOrFromLoginOpt:
            return null;
        }
        /// <summary>
        /// Matches exactly the two tokens WITHOUT LOGIN; any mismatch or end of input resets to the
        /// entry position and returns null. WITHOUT comes from the ANSI token set and LOGIN from
        /// this parser's own Tokens.
        /// </summary>
        protected virtual TSqlWithoutLogin WithoutLogin(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var r_rootIndex_9 = 0;
            var t_WithoutToken_7 = default(Token);
            var t_LoginToken_7 = default(Token);
            if (!s.MλAlloc(ref c)) goto r_failure_0;
            r_rootIndex_9 = c.c.RootIndex;
            if (!(c.c.MoveNext())) goto r_failure_0;
            if (!(c.c.Value is not null && c.c.Value.MλMatch<ParserMatcher>(AnsiTokens._WITHOUT, this, default(ParserMatcher))))
            {
                base.MλFailed(c.c.Value);
                goto r_failure_0;
            }
            else
            {
                base.MλMatched(c.c.Value);
                {
                    t_WithoutToken_7 = c.c.Value;
                    if (!(c.c.MoveNext())) goto r_failure_0;
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<ParserMatcher>(Tokens._LOGIN, this, default(ParserMatcher))))
                    {
                        base.MλFailed(c.c.Value);
                        goto r_failure_0;
                    }
                    else
                    {
                        base.MλMatched(c.c.Value);
                        {
                            t_LoginToken_7 = c.c.Value;
                            goto r_success_2;
                        }
                    }
                }
            }
        r_failure_0:
            c.c.Reset(r_rootIndex_9);
            goto r_failure_1;
        r_success_2:
            c.c.SyncParent();
            return CreateWithoutLogin(t_WithoutToken_7, t_LoginToken_7);
        r_failure_1:
            return null;
        }
        /// <summary>
        /// Matches FOR or FROM followed by EXTERNAL PROVIDER, with the same one-retry FROM jump as
        /// ForOrFromLogin. Returns a node holding the three matched tokens.
        /// </summary>
        protected virtual TSqlExternalProvider ExternalProvider(in Fragment<Token> s)
        {
            var spin = 0uL;
            var c = default(CursorForFragment<Token>);
            var r_rootIndex_10 = 0;
            // Staging copies are filled as tokens match. All three are copied to the final
            // variables passed to CreateExternalProvider only once PROVIDER matches.
            var t_p_ExternalProvider_0_forToken_11 = default(Token);
            var t_p_ExternalProvider_0_extToken_11 = default(Token);
            var t_p_ExternalProvider_0_providerToken_11 = default(Token);
            var t_forToken_11 = default(Token);
            var t_extToken_11 = default(Token);
            var t_providerToken_11 = default(Token);
            if (!s.MλAlloc(ref c)) goto r_failure_13;
            r_rootIndex_10 = c.c.RootIndex;
            if (!(c.c.MoveNext())) goto r_failure_10;
            c.c.Save();
            spin &= ~(1uL);
            if (!(c.c.Value is not null && c.c.Value.MλMatch<ParserMatcher>(AnsiTokens._FOR, this, default(ParserMatcher))))
            {
                base.MλFailed(c.c.Value);
                goto r_failure_12;
            }
            base.MλMatched(c.c.Value);
        r_loop_r_atLeastOnce_12:
            t_p_ExternalProvider_0_forToken_11 = c.c.Value;
            // A missing or wrong EXTERNAL or PROVIDER token falls through to r_failure_13, which
            // restores the cursor and gives FROM its one try. Once FROM has been tried, the
            // Rollback and Reset lead to a null result.
            if ((c.c.MoveNext()))
            {
                if (!(c.c.Value is not null && c.c.Value.MλMatch<ParserMatcher>(AnsiTokens._EXTERNAL, this, default(ParserMatcher))))
                {
                    base.MλFailed(c.c.Value);
                }
                else
                {
                    base.MλMatched(c.c.Value);
                    {
                        t_p_ExternalProvider_0_extToken_11 = c.c.Value;
                        if ((c.c.MoveNext()))
                        {
                            if (!(c.c.Value is not null && c.c.Value.MλMatch<ParserMatcher>(Tokens._PROVIDER, this, default(ParserMatcher))))
                            {
                                base.MλFailed(c.c.Value);
                            }
                            else
                            {
                                base.MλMatched(c.c.Value);
                                {
                                    t_p_ExternalProvider_0_providerToken_11 = c.c.Value;
                                    t_forToken_11 = t_p_ExternalProvider_0_forToken_11;
                                    t_extToken_11 = t_p_ExternalProvider_0_extToken_11;
                                    t_providerToken_11 = t_p_ExternalProvider_0_providerToken_11;
                                    goto r_success_11;
                                }
                            }
                        }
                    }
                }
            }
        r_failure_13:
            c.c.Restore();
        r_failure_12:
            if ((spin & 1uL) == 0uL)
            {
                spin |= 1uL;
                if (c.c.Value is not null && c.c.Value.MλMatch<ParserMatcher>(AnsiTokens._FROM_, this, default(ParserMatcher)))
                {
                    base.MλMatched(c.c.Value);
                    goto r_loop_r_atLeastOnce_12;
                }
                else
                {
                    base.MλFailed(c.c.Value);
                }
            }
            c.c.Rollback();
        r_failure_10:
            c.c.Reset(r_rootIndex_10);
            goto r_failure_9;
        r_success_11:
            c.c.SyncParent();
            return CreateExternalProvider(t_forToken_11, t_extToken_11, t_providerToken_11);
        r_failure_9:
            return null;
        }
        /// <summary>
        /// Matches DEFAULT_SCHEMA = name and returns a node with the keyword, the = token and the
        /// name. There is no alternative, so any mismatch resets to the entry position and returns
        /// null.
        /// </summary>
        protected virtual TSqlDefaultSchemaName DefaultSchemaName(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var r_rootIndex_14 = 0;
            var t_defSchToken_15 = default(Token);
            var t_EqToken_15 = default(Token);
            var t_p_DefaultSchemaName_0_namedSs_15 = default(SqlName);
            var t_namedSs_15 = default(SqlName);
            if (!s.MλAlloc(ref c)) goto r_failure_16;
            r_rootIndex_14 = c.c.RootIndex;
            if (!(c.c.MoveNext())) goto r_failure_16;
            if (!(c.c.Value is not null && c.c.Value.MλMatch<ParserMatcher>(Tokens._DEFAULT_SCHEMA, this, default(ParserMatcher))))
            {
                base.MλFailed(c.c.Value);
                goto r_failure_16;
            }
            else
            {
                base.MλMatched(c.c.Value);
                {
                    t_defSchToken_15 = c.c.Value;
                    // Running out of tokens after DEFAULT_SCHEMA fails the rule, just as a wrong
                    // token does.
                    if (!(c.c.MoveNext())) goto r_failure_16;
                    if (!(c.c.Value is not null && c.c.Value.MλMatch<ParserMatcher>(AnsiTokens._EQ, this, default(ParserMatcher))))
                    {
                        base.MλFailed(c.c.Value);
                        goto r_failure_16;
                    }
                    else
                    {
                        base.MλMatched(c.c.Value);
                        {
                            t_EqToken_15 = c.c.Value;
                            c.c.Save();
                            {
                                // If Name fails, the Rollback runs and control leaves the nested
                                // blocks into r_failure_16, which resets and returns null.
                                var f = c.c.CreateFragment();
                                t_p_DefaultSchemaName_0_namedSs_15 = Name(ref f);
                                if (t_p_DefaultSchemaName_0_namedSs_15.MλIsFail())
                                {
                                    c.c.Rollback();
                                }
                                else
                                {
                                    c.c.Sync();
                                    c.c.Commit();
                                    t_namedSs_15 = t_p_DefaultSchemaName_0_namedSs_15;
                                    goto r_success_16;
                                }
                            }
                        }
                    }
                }
            }
        r_failure_16:
            c.c.Reset(r_rootIndex_14);
            goto r_failure_15;
        r_success_16:
            c.c.SyncParent();
            // The schema name reaches the factory only after Sync and Commit have kept the tokens
            // it consumed.
            return CreateDefaultSchemaName(t_defSchToken_15, t_EqToken_15, t_namedSs_15);
        r_failure_15:
            return null;
        }
    }
}
