/*
 * Parses several T12Data SQL grammar pieces as ordered choices over a token fragment: journal
 * modifier options, checksum integrity settings, a HAVING-or-QUALIFY clause, a view's column list,
 * cast targets and date data attributes. Each method gets a cursor from the fragment with MλAlloc.
 * It then tries its alternatives in a fixed order and returns the first one that succeeds, or null
 * when none does. Keyword alternatives step the cursor one token at a time and report each token
 * tested through MλMatched or MλFailed. Sub-rule alternatives Save the cursor, run the sub-rule on
 * a fragment created from it, and then either Rollback (when MλIsFail says it failed) or Sync and
 * Commit. Before the next alternative the cursor is Reset to the RootIndex recorded for the
 * previous one, and SyncParent runs before every successful return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser;

public partial class TdParser : SqlParser
{ 
    
    /// <summary>
    /// Tries four keyword forms in order: NO, DUAL, LOCAL, and NOT followed by LOCAL. Each form
    /// hands its matched token or tokens to its own Create factory, and the method returns null
    /// when none matches. The single-keyword forms begin with different tokens, so their order only
    /// sets how many tokens are tested before a match.
    /// </summary>
    private TdTableJournalModifierOption JournalAfterModifier(in Fragment<Token> s)
    {   CursorForFragment<Token> memo0 = default(CursorForFragment<Token>);
        int memo2 = default(int);
        Token out0 = default(Token);
        // MλAlloc prepares memo0 from the fragment; when it returns false the match is skipped and
        // control goes straight to the Reset below.
        if (s.MλAlloc(ref memo0))
        {
            // memo2 records where this alternative starts, so the failure path can Reset to it and
            // the next alternative starts from the same token.
            memo2 = memo0.c.RootIndex;
            if (memo0.c.MoveNext())
            {
                // A null token counts as a mismatch without calling MλMatch, but it still goes to
                // MλFailed; otherwise MλMatch's result is converted to bool to pick MλMatched or
                // MλFailed.
                if (memo0.c.Value == null ? false : Convert.ToBoolean(memo0.c.Value.MλMatch(Tokens._NO, this, new RObjectType()))) {
                    MλMatched(memo0.c.Value);
                    out0 = memo0.c.Value;
                    goto l23;
                } else { MλFailed(memo0.c.Value); }
            }
        }
        // Reached on every failure of this alternative, including when MλAlloc declined; it
        // rewinds the cursor before the DUAL attempt.
        memo0.c.Reset(memo2);
        goto l1;
        l23:;
        memo0.c.SyncParent();
        return CreateJournalNo(out0);
        
        l1:;
        Token out1 = default(Token);
        if (s.MλAlloc(ref memo0))
        {
            memo2 = memo0.c.RootIndex;
            if (memo0.c.MoveNext())
            {
                // DUAL is tested against the same first token that NO just failed on, because of
                // the Reset above.
                if (memo0.c.Value == null ? false : Convert.ToBoolean(memo0.c.Value.MλMatch(Tokens._DUAL, this, new RObjectType()))) {
                    MλMatched(memo0.c.Value);
                    out1 = memo0.c.Value;
                    goto l24;
                } else { MλFailed(memo0.c.Value); }
            }
        }
        memo0.c.Reset(memo2);
        goto l2;
        l24:;
        memo0.c.SyncParent();
        return CreateJournalDual(out1);
        
        l2:;
        Token out2 = default(Token);
        if (s.MλAlloc(ref memo0))
        {
            memo2 = memo0.c.RootIndex;
            if (memo0.c.MoveNext())
            {
                if (memo0.c.Value == null ? false : Convert.ToBoolean(memo0.c.Value.MλMatch(Tokens._LOCAL, this, new RObjectType()))) {
                    MλMatched(memo0.c.Value);
                    out2 = memo0.c.Value;
                    goto l25;
                } else { MλFailed(memo0.c.Value); }
            }
        }
        memo0.c.Reset(memo2);
        goto l3;
        l25:;
        memo0.c.SyncParent();
        // Plain LOCAL passes null as the second argument, while the NOT LOCAL form below passes
        // the NOT token there, so that argument is what separates the two forms.
        return CreateJournalLocal(out2, null);
        
        l3:;
        Token out3 = default(Token);
        // out3 will hold the NOT token and out4 the LOCAL token after it.
        Token out4 = default(Token);
        if (s.MλAlloc(ref memo0))
        {
            memo2 = memo0.c.RootIndex;
            if (memo0.c.MoveNext())
            {
                if (memo0.c.Value == null ? false : Convert.ToBoolean(memo0.c.Value.MλMatch(Tokens._NOT, this, new RObjectType()))) {
                    MλMatched(memo0.c.Value);
                    out3 = memo0.c.Value;
                    // NOT alone is not enough: if the next token is not LOCAL, the whole
                    // alternative fails and the Reset below moves the cursor back before NOT.
                    if (memo0.c.MoveNext())
                    {
                        if (memo0.c.Value == null ? false : Convert.ToBoolean(memo0.c.Value.MλMatch(Tokens._LOCAL, this, new RObjectType()))) {
                            MλMatched(memo0.c.Value);
                            out4 = memo0.c.Value;
                            goto l26;
                        } else { MλFailed(memo0.c.Value); }
                    }
                } else { MλFailed(memo0.c.Value); }
            }
        }
        memo0.c.Reset(memo2);
        goto l4;
        l26:;
        memo0.c.SyncParent();
        // The argument order is reversed relative to matching: the LOCAL token goes first and the
        // NOT token second.
        return CreateJournalLocal(out4, out3);
        
        l4:;
        
        // No form matched, so the caller gets null; this includes the case where MλAlloc declined
        // every alternative.
        return null;}
/// <summary>
/// Uses the same single-keyword ordered choice as JournalAfterModifier over ON, OFF, DEFAULT, NONE
/// and ALL, mapping each to its own CreateChechsumIntegrityChecking factory and returning null
/// otherwise. Each keyword is distinct, so the order only changes how many tests run. For example,
/// ALL is matched after four failed tests, each reported through MλFailed.
/// </summary>
private TdChecksumIntegrityCheckingOption ChecksumIntegrityChecking(in Fragment<Token> s)
    {   CursorForFragment<Token> memo0 = default(CursorForFragment<Token>);
        int memo2 = default(int);
        Token out0 = default(Token);
        if (s.MλAlloc(ref memo0))
        {
            memo2 = memo0.c.RootIndex;
            if (memo0.c.MoveNext())
            {
                if (memo0.c.Value == null ? false : Convert.ToBoolean(memo0.c.Value.MλMatch(Tokens._ON, this, new RObjectType()))) {
                    MλMatched(memo0.c.Value);
                    out0 = memo0.c.Value;
                    goto l10;
                } else { MλFailed(memo0.c.Value); }
            }
        }
        memo0.c.Reset(memo2);
        goto l1;
        l10:;
        memo0.c.SyncParent();
        return CreateChechsumIntegrityCheckingOn(out0);
        
        l1:;
        Token out1 = default(Token);
        if (s.MλAlloc(ref memo0))
        {
            memo2 = memo0.c.RootIndex;
            if (memo0.c.MoveNext())
            {
                if (memo0.c.Value == null ? false : Convert.ToBoolean(memo0.c.Value.MλMatch(Tokens._OFF, this, new RObjectType()))) {
                    MλMatched(memo0.c.Value);
                    out1 = memo0.c.Value;
                    goto l11;
                } else { MλFailed(memo0.c.Value); }
            }
        }
        memo0.c.Reset(memo2);
        goto l2;
        l11:;
        memo0.c.SyncParent();
        return CreateChechsumIntegrityCheckingOff(out1);
        
        l2:;
        Token out2 = default(Token);
        if (s.MλAlloc(ref memo0))
        {
            memo2 = memo0.c.RootIndex;
            if (memo0.c.MoveNext())
            {
                if (memo0.c.Value == null ? false : Convert.ToBoolean(memo0.c.Value.MλMatch(Tokens._DEFAULT, this, new RObjectType()))) {
                    MλMatched(memo0.c.Value);
                    out2 = memo0.c.Value;
                    goto l12;
                } else { MλFailed(memo0.c.Value); }
            }
        }
        memo0.c.Reset(memo2);
        goto l3;
        l12:;
        memo0.c.SyncParent();
        return CreateChechsumIntegrityCheckingDefault(out2);
        
        l3:;
        Token out3 = default(Token);
        if (s.MλAlloc(ref memo0))
        {
            memo2 = memo0.c.RootIndex;
            if (memo0.c.MoveNext())
            {
                if (memo0.c.Value == null ? false : Convert.ToBoolean(memo0.c.Value.MλMatch(Tokens._NONE, this, new RObjectType()))) {
                    MλMatched(memo0.c.Value);
                    out3 = memo0.c.Value;
                    goto l13;
                } else { MλFailed(memo0.c.Value); }
            }
        }
        memo0.c.Reset(memo2);
        goto l4;
        l13:;
        memo0.c.SyncParent();
        return CreateChechsumIntegrityCheckingNone(out3);
        
        l4:;
        Token out4 = default(Token);
        if (s.MλAlloc(ref memo0))
        {
            memo2 = memo0.c.RootIndex;
            if (memo0.c.MoveNext())
            {
                if (memo0.c.Value == null ? false : Convert.ToBoolean(memo0.c.Value.MλMatch(Tokens._ALL, this, new RObjectType()))) {
                    MλMatched(memo0.c.Value);
                    out4 = memo0.c.Value;
                    goto l14;
                } else { MλFailed(memo0.c.Value); }
            }
        }
        memo0.c.Reset(memo2);
        goto l5;
        l14:;
        memo0.c.SyncParent();
        return CreateChechsumIntegrityCheckingAll(out4);
        
        l5:;
        
        // None of the five keywords is next in the input.
        return null;}

    /// <summary>
    /// Tries the Having rule first and the Qualify rule second, each on a fresh fragment created
    /// after a Save. A result that MλIsFail marks as failed is rolled back; otherwise the cursor is
    /// synced and committed, and that clause is returned as a SqlSelectBodyClause. When input could
    /// satisfy both rules, Having wins. A null result means neither rule matched and the cursor was
    /// reset.
    /// </summary>
    protected virtual SqlSelectBodyClause HavingOrQualify(in Fragment<Token> s) { CursorForFragment<Token> memo0 = default(CursorForFragment<Token>); int memo2 = default(int); var memo3 = ((SqlHavingClause)(null)); SqlHavingClause memo1 = default(SqlHavingClause); var memo4 = ((SqlQualify)(null)); SqlQualify memo5 = default(SqlQualify); if(s.MλAlloc(ref memo0)) { memo2 = memo0.c.RootIndex; memo0.c.Save(); var fragment_4 = memo0.c.CreateFragment(); memo3 = this.Having(ref fragment_4); if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(memo3)) { memo0.c.Rollback(); } else { memo0.c.Sync(); memo0.c.Commit(); memo1 = memo3; goto l6; } } memo0.c.Reset(memo2); goto l1; l6: memo0.c.SyncParent(); return memo1; l1: if(s.MλAlloc(ref memo0)) { memo2 = memo0.c.RootIndex; memo0.c.Save(); var fragment_7 = memo0.c.CreateFragment(); memo4 = this.Qualify(ref fragment_7); if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(memo4)) { memo0.c.Rollback(); } else { memo0.c.Sync(); memo0.c.Commit(); memo5 = memo4; goto l7; } } memo0.c.Reset(memo2); goto l2; l7: memo0.c.SyncParent(); return memo5; l2: return null; }

    /// <summary>
    /// Overrides the base rule so that a view specification here is only a column name list. The
    /// list from ColumnNameList is returned unchanged on success; on failure the save is rolled
    /// back, the cursor is reset to its start, and the method returns null.
    /// </summary>
    protected override SqlViewSpecification ViewSpecification(in Fragment<Token> s) { CursorForFragment<Token> memo0 = default(CursorForFragment<Token>); int memo2 = default(int); var memo3 = ((SqlColumnNameList)(null)); SqlColumnNameList memo1 = default(SqlColumnNameList); if(s.MλAlloc(ref memo0)) { memo2 = memo0.c.RootIndex; memo0.c.Save(); TdParser miberiazα0 = this; var fragment_3 = memo0.c.CreateFragment(); memo3 = miberiazα0.ColumnNameList(ref fragment_3); if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(memo3)) { memo0.c.Rollback(); } else { memo0.c.Sync(); memo0.c.Commit(); memo1 = memo3; goto l3; } } memo0.c.Reset(memo2); goto l1; l3: memo0.c.SyncParent(); return memo1; l1: return null; }

    /// <summary>
    /// Ordered choice over four cast target forms: DateToDateCastTarget, ExpressionCastTarget,
    /// T12CastTargetType, and finally a plain Name wrapped by CreateCastTargetDomainName. The first
    /// three results are returned unchanged. The first success wins and the later forms are never
    /// tried, so reordering changes what input that fits several forms produces. Each failed
    /// attempt is rolled back and the cursor reset before the next; null means no form matched.
    /// </summary>
    protected override SqlCastTarget CastTarget(in Fragment<Token> s) { CursorForFragment<Token> memo0 = default(CursorForFragment<Token>); int memo2 = default(int); var memo3 = ((SqlCastTarget)(null)); SqlCastTarget memo1 = default(SqlCastTarget); var memo4 = ((SqlCastTarget)(null)); SqlCastTarget memo5 = default(SqlCastTarget); var memo6 = ((TdCastTargetType)(null)); TdCastTargetType memo7 = default(TdCastTargetType); var memo8 = ((SqlName)(null)); SqlName memo9 = default(SqlName); if(s.MλAlloc(ref memo0)) { memo2 = memo0.c.RootIndex; memo0.c.Save(); TdParser miberiazα1 = this; var fragment_12 = memo0.c.CreateFragment(); memo3 = miberiazα1.DateToDateCastTarget(in fragment_12); if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(memo3)) { memo0.c.Rollback(); } else { memo0.c.Sync(); memo0.c.Commit(); memo1 = memo3; goto l7; } } memo0.c.Reset(memo2); goto l1; l7: memo0.c.SyncParent(); return memo1; l1: if(s.MλAlloc(ref memo0)) { memo2 = memo0.c.RootIndex; memo0.c.Save(); TdParser miberiazα2 = this; var fragment_15 = memo0.c.CreateFragment(); memo4 = miberiazα2.ExpressionCastTarget(in fragment_15); if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(memo4)) { memo0.c.Rollback(); } else { memo0.c.Sync(); memo0.c.Commit(); memo5 = memo4; goto l8; } } memo0.c.Reset(memo2); goto l2; l8: memo0.c.SyncParent(); return memo5; l2: if(s.MλAlloc(ref memo0)) { memo2 = memo0.c.RootIndex; memo0.c.Save(); TdParser miberiazα3 = this; var fragment_18 = memo0.c.CreateFragment(); memo6 = miberiazα3.T12CastTargetType(in fragment_18); if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(memo6)) { memo0.c.Rollback(); } else { memo0.c.Sync(); memo0.c.Commit(); memo7 = memo6; goto l9; } } memo0.c.Reset(memo2); goto l3; l9: memo0.c.SyncParent(); return memo7; l3: if(s.MλAlloc(ref memo0)) { memo2 = memo0.c.RootIndex; memo0.c.Save(); TdParser miberiazα4 = this; var fragment_21 = memo0.c.CreateFragment(); memo8 = miberiazα4.Name(ref fragment_21); if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(memo8)) { memo0.c.Rollback(); } else { memo0.c.Sync(); memo0.c.Commit(); memo9 = memo8; goto l10; } } memo0.c.Reset(memo2); goto l4; l10: memo0.c.SyncParent(); return CreateCastTargetDomainName(memo9); l4: return null; }
         
         /// <summary>
         /// Parses a BuiltInType and then zero or more ColumnDefinitionOption results, collected in
         /// memo9 through MatcherOps.AddBinding while memo10 tracks the count. The loop stops at
         /// the first option that MλIsFail marks as failed, rolling back only that attempt, so the
         /// type and the earlier options stay consumed; SetLength is then called with memo10. memo9
         /// is assigned only through AddBinding, so with no options CreateT12CastTargetType
         /// receives null rather than a list. If BuiltInType fails, the method returns null.
         /// </summary>
         protected virtual TdCastTargetType T12CastTargetType(in Fragment<Token> s) { CursorForFragment<Token> memo0 = default(CursorForFragment<Token>); int memo2 = default(int); var memo3 = ((SqlDataType)(null)); SqlDataType memo1 = default(SqlDataType); var memo4 = ((ISqlColumnDefinitionOption)(null)); ISqlColumnDefinitionOption memo8 = default(ISqlColumnDefinitionOption); var memo7 = ((IList<ISqlColumnDefinitionOption>)(null)); IList<ISqlColumnDefinitionOption> memo9 = default(IList<ISqlColumnDefinitionOption>); int memo10 = default(int); if(s.MλAlloc(ref memo0)) { memo2 = memo0.c.RootIndex; memo0.c.Save(); var fragment_14 = memo0.c.CreateFragment(); memo3 = BuiltInType(in fragment_14); if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(memo3)) { memo0.c.Rollback(); } else { memo0.c.Sync(); memo0.c.Commit(); memo1 = memo3; memo10 = ((memo9==null)?0:memo9.Count); while(true) { memo0.c.Save(); TdParser miberiazα5 = this; var fragment_16 = memo0.c.CreateFragment(); memo8 = miberiazα5.ColumnDefinitionOption(ref fragment_16); if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(memo8)) { memo0.c.Rollback(); break; } else { memo0.c.Sync(); memo0.c.Commit(); MatcherOps.AddBinding(ref memo9, memo8); memo10 = ((memo9==null)?0:memo9.Count); } } MatcherOps.SetLength(memo9, memo10); goto l11; } } memo0.c.Reset(memo2); goto l1; l11: memo0.c.SyncParent(); return CreateT12CastTargetType(memo1, memo9); l1: return null; }

        /// <summary>
        /// Parses a UnaryExpression and passes it, as out5, to DatetimeFactorExpression, which
        /// continues from the cursor position after it. Both steps must succeed.
        /// CreateExpressionCastTarget wraps the second step's result, not the unary expression
        /// itself. If either step fails, the cursor is reset to memo2 and null is returned.
        /// </summary>
        protected virtual SqlCastTarget ExpressionCastTarget(in Fragment<Token> s) { CursorForFragment<Token> memo0 = default(CursorForFragment<Token>); int memo2 = default(int); var memo3 = ((SqlExpr)(null)); SqlExpr memo1 = default(SqlExpr); var memo4 = ((SqlExpr)(null)); SqlExpr memo5 = default(SqlExpr); var memo6 = ((SqlExpr)(null)); SqlExpr memo7 = default(SqlExpr); if(s.MλAlloc(ref memo0)) { memo2 = memo0.c.RootIndex; memo0.c.Save(); TdParser miberiazα6 = this; var fragment_10 = memo0.c.CreateFragment(); memo3 = miberiazα6.UnaryExpression(ref fragment_10); if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(memo3)) { memo0.c.Rollback(); } else { memo0.c.Sync(); memo0.c.Commit(); memo1 = memo3; memo0.c.Save(); TdParser miberiazα7 = this; var out5 = memo1; var fragment_12 = memo0.c.CreateFragment(); memo4 = miberiazα7.DatetimeFactorExpression(out5, ref fragment_12); if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(memo4)) { memo0.c.Rollback(); } else { memo0.c.Sync(); memo0.c.Commit(); memo5 = memo4; goto l12; } } } memo0.c.Reset(memo2); goto l1; l12: memo0.c.SyncParent(); return CreateExpressionCastTarget(memo5); l1: return null; }

        /// <summary>
        /// Has two alternatives. The first is DateTime, then an optional AtTimeZone, then an
        /// optional DateDataAttribute, passed to CreateDateCastTarget. The second is
        /// DateDataAttribute, then an optional DateTime and, only after one is found, an optional
        /// AtTimeZone, passed to CreateDateToDateCastTarget. memo11 keeps one flag per optional
        /// part (2, 1, 8, 4); the masks 4294967293, 4294967294, 4294967287 and 4294967291 equal
        /// ~2u, ~1u, ~8u and ~4u and clear each flag before its attempt. On failure the flag is set
        /// and the backup restored, so the part stays null. For example, an attribute followed by
        /// nothing DateTime accepts yields CreateDateToDateCastTarget(attribute, null, null).
        /// </summary>
        protected virtual SqlCastTarget DateToDateCastTarget(in Fragment<Token> s) { CursorForFragment<Token> memo0 = default(CursorForFragment<Token>); uint memo11 = 0; int memo2 = default(int); var memo3 = ((SqlDateTime)(null)); SqlDateTime memo8 = default(SqlDateTime); var memo4 = ((TdAtTimeZone)(null)); TdAtTimeZone memo9 = default(TdAtTimeZone); var memo5 = ((TdDataTypeAttribute)(null)); TdDataTypeAttribute memo10 = default(TdDataTypeAttribute); TdDataTypeAttribute memo15 = memo10; TdAtTimeZone memo12 = memo9; if(!s.MλAlloc(ref memo0)) { goto l21; } memo2 = memo0.c.RootIndex; memo0.c.Save(); TdParser miberiazα8 = this; var fragment_25 = memo0.c.CreateFragment(); memo3 = miberiazα8.DateTime(ref fragment_25); if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(memo3)) { memo0.c.Rollback(); goto l19; } memo0.c.Sync(); memo0.c.Commit(); memo8 = memo3; memo0.c.Save(); memo11 = (memo11&4294967293); memo12 = memo9; memo0.c.Save(); TdParser miberiazα9 = this; var fragment_28 = memo0.c.CreateFragment(); memo4 = miberiazα9.AtTimeZone(in fragment_28); if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(memo4)) { memo0.c.Rollback(); goto l22; } memo0.c.Sync(); memo0.c.Commit(); memo9 = memo4; l20: memo0.c.Save(); memo11 = (memo11&4294967294); memo15 = memo10; memo0.c.Save(); TdParser miberiazα10 = this; var fragment_30 = memo0.c.CreateFragment(); memo5 = miberiazα10.DateDataAttribute(in fragment_30); if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(memo5)) { memo0.c.Rollback(); } else { memo0.c.Sync(); memo0.c.Commit(); memo10 = memo5; goto l23; } l21: if(((memo11&1)==0)) { memo11 = (memo11|1); memo0.c.Restore(); memo10 = memo15; goto l23; } memo0.c.Rollback(); l22: if(((memo11&2)==0)) { memo11 = (memo11|2); memo0.c.Restore(); memo9 = memo12; goto l20; } memo0.c.Rollback(); l19: memo0.c.Reset(memo2); goto l13; l23: memo0.c.SyncParent(); return CreateDateCastTarget(memo8, memo9, memo10); l13:; var memo16 = ((TdDataTypeAttribute)(null)); TdDataTypeAttribute memo17 = default(TdDataTypeAttribute); var memo18 = ((SqlDateTime)(null)); SqlDateTime memo19 = default(SqlDateTime); var memo20 = ((TdAtTimeZone)(null)); TdAtTimeZone memo21 = default(TdAtTimeZone); TdAtTimeZone memo22 = memo21; SqlDateTime memo23 = memo19; if(!s.MλAlloc(ref memo0)) { goto l35; } memo2 = memo0.c.RootIndex; memo0.c.Save(); TdParser miberiazα11 = this; var fragment_33 = memo0.c.CreateFragment(); memo16 = miberiazα11.DateDataAttribute(in fragment_33); if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(memo16)) { memo0.c.Rollback(); goto l33; } memo0.c.Sync(); memo0.c.Commit(); memo17 = memo16; memo11 = (memo11&4294967287); memo23 = memo19; memo0.c.Save(); TdParser miberiazα12 = this; var fragment_35 = memo0.c.CreateFragment(); memo18 = miberiazα12.DateTime(ref fragment_35); if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(memo18)) { memo0.c.Rollback(); goto l32; } memo0.c.Sync(); memo0.c.Commit(); memo19 = memo18; memo0.c.Save(); memo11 = (memo11&4294967291); memo22 = memo21; memo0.c.Save(); TdParser miberiazα13 = this; var fragment_38 = memo0.c.CreateFragment(); memo20 = miberiazα13.AtTimeZone(in fragment_38); if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(memo20)) { memo0.c.Rollback(); } else { memo0.c.Sync(); memo0.c.Commit(); memo21 = memo20; goto l36; } l34: if(((memo11&4)==0)) { memo11 = (memo11|4); memo0.c.Restore(); memo21 = memo22; goto l36; } memo0.c.Rollback(); l32: if(((memo11&8)==0)) { memo11 = (memo11|8); memo19 = memo23; goto l36; } l33: memo0.c.Reset(memo2); goto l24; l35: if(((memo11&8)!=0)) { goto l33; } goto l34; l36: memo0.c.SyncParent(); return CreateDateToDateCastTarget(memo17, memo19, memo21); l24: return null; }

        /// <summary>
        /// Tries FormatDataTypeAttribute and then TitleDataTypeAttribute, returning whichever
        /// succeeds first as a TdDataTypeAttribute, or null with the cursor reset when neither
        /// does. DateToDateCastTarget calls it in both of its alternatives.
        /// </summary>
        protected virtual TdDataTypeAttribute DateDataAttribute(in Fragment<Token> s) { CursorForFragment<Token> memo0 = default(CursorForFragment<Token>); int memo2 = default(int); var memo3 = ((TdFormatDataTypeAttribute)(null)); TdFormatDataTypeAttribute memo1 = default(TdFormatDataTypeAttribute); var memo4 = ((TdTitleDataTypeAttribute)(null)); TdTitleDataTypeAttribute memo5 = default(TdTitleDataTypeAttribute); if(s.MλAlloc(ref memo0)) { memo2 = memo0.c.RootIndex; memo0.c.Save(); var fragment_9 = memo0.c.CreateFragment(); memo3 = FormatDataTypeAttribute(in fragment_9); if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(memo3)) { memo0.c.Rollback(); } else { memo0.c.Sync(); memo0.c.Commit(); memo1 = memo3; goto l39; } } memo0.c.Reset(memo2); goto l5; l39: memo0.c.SyncParent(); return memo1; l5: if(s.MλAlloc(ref memo0)) { memo2 = memo0.c.RootIndex; memo0.c.Save(); var fragment_12 = memo0.c.CreateFragment(); memo4 = TitleDataTypeAttribute(in fragment_12); if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(memo4)) { memo0.c.Rollback(); } else { memo0.c.Sync(); memo0.c.Commit(); memo5 = memo4; goto l40; } } memo0.c.Reset(memo2); goto l6; l40: memo0.c.SyncParent(); return memo5; l6: return null; }
}
