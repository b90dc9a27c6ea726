/*
 * Adds T-SQL parsing rules for transaction mark descriptions, COMMIT statements, FETCH targets,
 * @-prefixed names, dynamic-SQL variable references and the MAXDOP option of UPDATE STATISTICS.
 * Each rule receives a token fragment and allocates a cursor over it with MλAlloc, keeping the
 * root index in em. On failure a rule resets the cursor to em and returns default, which callers
 * detect with MatcherOps.MλIsFail. A sub-rule runs on a fragment created after Save; its failure
 * takes Rollback and its success takes Sync then Commit, and a full match ends with SyncParent
 * before a Create... factory builds the node. Alternatives are tried in written order and the
 * first success wins, while optional parts record in ee which fallbacks have already run.
 */
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
using Zenletia.Matchine.Runtime.Collections;
using R = Zenletia.Matchine.Runtime;
using Zenletia.Common.Tools.Parser;
using SqlA = Miberia.AnsiSql.AST;
using TSqlA = Miberia.Transact.Sql.Ast;
using mpe_1198508078 = (Miberia.AnsiSql.AST.SqlName name, Zenletia.Parsers.Coco.Token dot);
using mpe_data_2 = (Miberia.AnsiSql.AST.SqlOnOffKeyword onOffToken, Zenletia.Parsers.Coco.Token equalToken, Zenletia.Parsers.Coco.Token delayedDurabilityToken, Zenletia.Parsers.Coco.Token withToken);
namespace Miberia.Transact.Parser
{
    public partial class TSqlParser : Miberia.AnsiSql.Parser.SqlParser
    {
        #region Override productions
        /// <summary>
        /// Tries three alternatives in order: a single string-constant token turned into a literal
        /// expression, then NLiteralExpr, then AtNameExpr. The first that matches is returned, and
        /// if none matches the result is default. A leading string constant returns from the first
        /// branch, so NLiteralExpr is never called for it.
        /// </summary>
        protected virtual SqlA.SqlExpr TransactionMarkDescription(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c =new CursorForFragment<Zenletia.Parsers.Coco.Token>();
            var em=0;
            Fragment<Zenletia.Parsers.Coco.Token> mpe_5;
            // PAIRS LIST
            Zenletia.Parsers.Coco.Token mpe_2=null;
            if (s.MλAlloc(out c))
            {
                // em holds the cursor's root index so that each failed alternative can Reset to
                // the start before the next alternative is tried.
                em=c.c.RootIndex;
                {
                    // SIMPLE TOKEN or LITERAL
                    if (c.c.MoveNext()) { if (!c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._STRINGCON, this, default(RObjectType)))
                    { this.MλFailed(c.c.Value); } else { this.MλMatched(c.c.Value); mpe_2=c.c.Value; goto mpe_eend_1; }}
                    goto mpe_929;
                }
            }
        mpe_929:
            c.c.Reset(em);
            goto mpe_931;
        mpe_eend_1:
            c.c.SyncParent();
            return this.CreateLiteralExpression(this.CreateLiteral(mpe_2));
        mpe_931:
            ;
            // PAIRS LIST
            SqlA.SqlNLiteralExpr mpe_3=null;
            SqlA.SqlNLiteralExpr mpe_166917=null;
            if (s.MλAlloc(out c))
            {
                em=c.c.RootIndex;
                c.c.Save();
                {
                    mpe_5=c.c.CreateFragment();
                    // The nested rule reads a fragment taken after Save; failure rolls back, while
                    // Sync and Commit carry the consumed tokens to this cursor.
                    var mpe_4=this.NLiteralExpr(in mpe_5);
                    if (MatcherOps.MλIsFail(mpe_4))
                    { c.c.Rollback(); }
                    else
                    { c.c.Sync(); c.c.Commit(); mpe_3=mpe_4;goto mpe_931_positive;}
                    goto mpe_933;
                }
            mpe_931_positive:
                {
                    {goto mpe_935;}
                }
            }
        mpe_933:
            c.c.Reset(em);
            goto mpe_937;
        mpe_935:
            c.c.SyncParent();
            return mpe_166917=mpe_3;
        mpe_937:
            ;
            // PAIRS LIST
            SqlA.SqlExpr mpe_6=null;
            SqlA.SqlExpr mpe_251532=null;
            if (s.MλAlloc(out c))
            {
                em=c.c.RootIndex;
                c.c.Save();
                {
                    mpe_5=c.c.CreateFragment();
                    var mpe_7=this.AtNameExpr(in mpe_5);
                    if (MatcherOps.MλIsFail(mpe_7))
                    { c.c.Rollback(); }
                    else
                    { c.c.Sync(); c.c.Commit(); mpe_6=mpe_7;goto mpe_939_positive;}
                    goto mpe_941;
                }
            mpe_939_positive:
                {
                    {goto mpe_943;}
                }
            }
        mpe_941:
            c.c.Reset(em);
            goto mpe_945;
        mpe_943:
            c.c.SyncParent();
            return mpe_251532=mpe_6;
        mpe_945:
            ;
            // None of the three alternatives matched; default is the failure value that callers
            // test with MλIsFail.
            return default;
        }

        /// <summary>
        /// Parses COMMIT, an optional TRANSACTION, TRAN or WORK, an optional @-name or plain name,
        /// and an optional WITH DELAYED_DURABILITY = on/off clause. Only COMMIT is required, and
        /// every dropped part reaches CreateCommitTransaction as null. For COMMIT TRAN t1,
        /// TRANSACTION fails on TRAN, the TRAN fallback matches, t1 becomes the name, and the end
        /// of input ends the statement.
        /// </summary>
        protected TSqlA.TSqlCommitTransaction CommitTransaction(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c =new CursorForFragment<Zenletia.Parsers.Coco.Token>();
            // ee bits: 16 marks the keyword after COMMIT as skipped, 8 and 4 mark that WORK and
            // TRAN have been tried, 2 that the name was dropped, and 1 that the WITH clause is
            // absent or dropped.
            uint ee=0;
            var em=0;
            // LOCALS
            Zenletia.Parsers.Coco.Token mpe_8=null;
            Zenletia.Parsers.Coco.Token workToken=null;
            SqlA.SqlName mpe_9=null;
            SqlA.SqlName transactionName=null;
            Zenletia.Parsers.Coco.Token withToken=null;
            Zenletia.Parsers.Coco.Token delayOptionToken=null;
            Zenletia.Parsers.Coco.Token equalToken=null;
            SqlA.SqlOnOffKeyword mpe_10=null;
            SqlA.SqlOnOffKeyword statusValue=null;
            mpe_data_2 mpe_11=default;
            // mpe_12 and mpe_13 keep the earlier values of transactionName and workToken (both
            // null) to restore when those parts are dropped.
            SqlA.SqlName mpe_12=transactionName;
            Zenletia.Parsers.Coco.Token mpe_13=workToken;
            Fragment<Zenletia.Parsers.Coco.Token> mpe_14;
            // PHRASE LIST
            if (!s.MλAlloc(out c)) goto mpe_953;
            em=c.c.RootIndex;
            // SIMPLE TOKEN or LITERAL
            if(c.c.MoveNext()) { if(!c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMIT, this, default(RObjectType)))
            { this.MλFailed(c.c.Value); goto mpe_953; } else { this.MλMatched(c.c.Value); mpe_8=c.c.Value; }} else goto mpe_953;
            // Save comes before reading the token after COMMIT, so that read can be undone when no
            // keyword matches or no token follows.
            c.c.Save();
            // With nothing after COMMIT, the keyword part is marked as skipped through bit 16 and
            // parsing goes straight to the optional name.
            if(c.c.MoveNext()) {}else{ c.c.Restore(); ee|=16; goto mpe_949; }
            ee &= ~16U;
            mpe_13=workToken;
            ee &= ~8U;
            ee &= ~4U;
            // SIMPLE TOKEN or LITERAL
            if(!c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TRANSACTION, this, default(RObjectType)))
            { this.MλFailed(c.c.Value); goto mpe_951; } else { this.MλMatched(c.c.Value); }
        mpe_947:
            workToken=c.c.Value;
        mpe_949:
            c.c.Save();
            ee &= ~2U;
            mpe_12=transactionName;
            c.c.Save();
            mpe_14=c.c.CreateFragment();
            // The name is optional; a failure goes to mpe_957, which drops the name and continues
            // with the WITH check.
            mpe_9=this.AtNameOrName(in mpe_14);
            if (MatcherOps.MλIsFail(mpe_9))
            { c.c.Rollback(); goto mpe_957; }
            c.c.Sync(); c.c.Commit(); transactionName=mpe_9;
        mpe_955:
            c.c.Save();
            // When no token follows, bit 1 is set and the statement ends without a WITH clause.
            if(c.c.MoveNext()) {}else{ ee|=1; goto mpe_959; }
            ee &= ~1U;
            // The WITH-clause locals are captured before any of them is assigned, so mpe_961 can
            // put them back.
            mpe_11=(statusValue, equalToken, delayOptionToken, withToken);
            // SIMPLE TOKEN or LITERAL
            if(!c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._WITH, this, default(RObjectType)))
            { this.MλFailed(c.c.Value); goto mpe_961; } else { this.MλMatched(c.c.Value); withToken=c.c.Value; }
            // SIMPLE TOKEN or LITERAL
            if(c.c.MoveNext()) { if(!c.c.Value.MλMatch<RObjectType>(Tokens._DELAYED_DURABILITY, this, default(RObjectType)))
            { this.MλFailed(c.c.Value); goto mpe_961; } else { this.MλMatched(c.c.Value); delayOptionToken=c.c.Value; }} else goto mpe_961;
            // SIMPLE TOKEN or LITERAL
            if(c.c.MoveNext()) { if(!c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType)))
            { this.MλFailed(c.c.Value); goto mpe_961; } else { this.MλMatched(c.c.Value); equalToken=c.c.Value; }} else goto mpe_961;
            c.c.Save();
            mpe_14=c.c.CreateFragment();
            mpe_10=this.OnOffKeyword(in mpe_14);
            if (MatcherOps.MλIsFail(mpe_10))
            { c.c.Rollback(); goto mpe_961; }
            c.c.Sync(); c.c.Commit(); statusValue=mpe_10;
            goto mpe_959;
        // Any partial WITH clause is dropped: the cursor is restored, the four locals return to
        // their snapshot, and the statement still succeeds. For COMMIT TRAN t1 WITH
        // DELAYED_DURABILITY = x, if OnOffKeyword fails on x, the result keeps TRAN and t1 with no
        // WITH parts.
        mpe_961:
            // CUT OR RESTORE
            if ((ee & 1U) == 0U)
            {
                c.c.Restore();
                ee |= 1U;
                statusValue=mpe_11.onOffToken;
                equalToken=mpe_11.equalToken;
                delayOptionToken=mpe_11.delayedDurabilityToken;
                withToken=mpe_11.withToken;
                goto mpe_959;
            }
            c.c.Rollback();
        mpe_957:
            // CUT OR RESTORE
            if ((ee & 2U) == 0U)
            {
                ee |= 2U;
                c.c.Restore();
                transactionName=mpe_12;
                goto mpe_955;
            }
            c.c.Rollback();
            // Bit 16 means the keyword part was already skipped, so there is no keyword fallback
            // left and the whole statement fails.
            if ((ee & 16U) != 0U)
            {
                c.c.Rollback();
                goto mpe_953;
            }
            c.c.Restore();
        // Fallback chain for the token after COMMIT: it is tried as TRAN and then as WORK, each
        // once, and a match resumes at mpe_947.
        mpe_951:
            if ((ee & 4U) == 0U)
            {
                ee |= 4U;
                if(c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TRAN, this, default(RObjectType)))
                { this.MλMatched(c.c.Value); goto mpe_947; }
                this.MλFailed(c.c.Value);
            }
            if ((ee & 8U) == 0U)
            {
                ee |= 8U;
                if(c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._WORK, this, default(RObjectType)))
                { this.MλMatched(c.c.Value); goto mpe_947; }
                this.MλFailed(c.c.Value);
            }
            // If no keyword matched, the keyword part is treated as absent: the cursor is
            // restored, workToken is reset, and the same token is offered to the name instead.
            // COMMIT t1 therefore yields a null workToken with t1 as the name.
            if ((ee & 16U) == 0U)
            {
                ee |= 16U;
                c.c.Restore();
                workToken=mpe_13;
                goto mpe_949;
            }
            c.c.Rollback();
        // Failure exit: the cursor is reset to em and default is returned, so the caller sees no
        // COMMIT statement.
        mpe_953:
            c.c.Reset(em);
            return default;
        mpe_959:
            c.c.SyncParent();
            return this.CreateCommitTransaction(mpe_8, workToken, transactionName, withToken, delayOptionToken, equalToken, statusValue);
        }

        /// <summary>
        /// Overrides the base rule with a form made of a Reference followed directly by an AtName.
        /// If either part fails, the cursor is reset and base.FetchReference is tried, so the
        /// inherited forms are still accepted.
        /// </summary>
        protected override SqlA.SqlFetchReference FetchReference(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c =new CursorForFragment<Zenletia.Parsers.Coco.Token>();
            var em=0;
            // LOCALS
            SqlA.SqlReference mpe_17=null;
            SqlA.SqlReference mpe_18=null;
            SqlA.SqlName mpe_19=null;
            SqlA.SqlName mpe_20=null;
            Fragment<Zenletia.Parsers.Coco.Token> mpe_56;
            // PHRASE LIST
            if (s.MλAlloc(out c))
            {
                em=c.c.RootIndex;
                c.c.Save();
                {
                    mpe_56=c.c.CreateFragment();
                    var mpe_21=this.Reference(in mpe_56);
                    if (MatcherOps.MλIsFail(mpe_21))
                    { c.c.Rollback(); }
                    else
                    { c.c.Sync(); c.c.Commit(); mpe_17=mpe_21;goto mpe_963_positive;}
                    goto mpe_965;
                }
            mpe_963_positive:
                {
                    mpe_18=mpe_17;
                    c.c.Save();
                    {
                        mpe_56=c.c.CreateFragment();
                        // The AtName is required in this form; if it fails, the Reference already
                        // matched is discarded too, because the cursor is reset to em.
                        var mpe_22=this.AtName(in mpe_56);
                        if (MatcherOps.MλIsFail(mpe_22))
                        { c.c.Rollback(); }
                        else
                        { c.c.Sync(); c.c.Commit(); mpe_19=mpe_22;goto mpe_967_positive;}
                        goto mpe_965;
                    }
                }
            mpe_967_positive:
                {
                    mpe_20=mpe_19;
                    {goto mpe_971;}
                }
            }
        mpe_965:
            c.c.Reset(em);
            goto mpe_975;
        mpe_971:
            c.c.SyncParent();
            // The AtName is wrapped as a simple value specification name before
            // CreateFetchReference builds the node.
            return this.CreateFetchReference(mpe_18, this.CreateSimpleValueSpecificationName(mpe_20));
        mpe_975:
            ;
            return base.FetchReference(s);
        }

        /// <summary>
        /// Parses an ATIDENT token, optionally followed by a dot and a Name. If no token follows,
        /// or the dot or the Name is missing, the suffix is dropped and only the ATIDENT is kept.
        /// The rule therefore fails only when the first token is not ATIDENT. ATIDENT DOT Name
        /// passes all three parts to CreateAtName, while ATIDENT followed by a comma leaves
        /// dotToken and name null.
        /// </summary>
        protected virtual SqlA.SqlName AtName(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c =new CursorForFragment<Zenletia.Parsers.Coco.Token>();
            uint ee=0;
            var em=0;
            // LOCALS
            Zenletia.Parsers.Coco.Token mpe_23=null;
            Zenletia.Parsers.Coco.Token dotToken=null;
            SqlA.SqlName mpe_24=null;
            SqlA.SqlName name=null;
            mpe_1198508078 mpe_25=default;
            Fragment<Zenletia.Parsers.Coco.Token> mpe_52;
            // PHRASE LIST
            if (!s.MλAlloc(out c)) goto mpe_979;
            em=c.c.RootIndex;
            // SIMPLE TOKEN or LITERAL
            if(c.c.MoveNext()) { if(!c.c.Value.MλMatch<RObjectType>(Tokens._ATIDENT, this, default(RObjectType)))
            { this.MλFailed(c.c.Value); goto mpe_979; } else { this.MλMatched(c.c.Value); mpe_23=c.c.Value; }} else goto mpe_979;
            c.c.Save();
            // End of input right after the ATIDENT sets bit 1 and ends the match with no suffix.
            if(c.c.MoveNext()) {}else{ ee|=1; goto mpe_985; }
            ee &= ~1U;
            // Captures name and dot while both are still null, so a failed suffix can put them
            // back.
            mpe_25=(name, dotToken);
            // SIMPLE TOKEN or LITERAL
            if(!c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DOT, this, default(RObjectType)))
            { this.MλFailed(c.c.Value); goto mpe_983; } else { this.MλMatched(c.c.Value); dotToken=c.c.Value; }
            c.c.Save();
            mpe_52=c.c.CreateFragment();
            mpe_24=this.Name(in mpe_52);
            if (MatcherOps.MλIsFail(mpe_24))
            { c.c.Rollback(); goto mpe_983; }
            c.c.Sync(); c.c.Commit(); name=mpe_24;
            goto mpe_985;
        mpe_983:
            // CUT OR RESTORE
            if ((ee & 1U) == 0U)
            {
                c.c.Restore();
                ee |= 1U;
                name=mpe_25.name;
                dotToken=mpe_25.dot;
                goto mpe_985;
            }
            c.c.Rollback();
        mpe_979:
            c.c.Reset(em);
            return default;
        mpe_985:
            c.c.SyncParent();
            return this.CreateAtName(mpe_23, dotToken, name);
        }

        /// <summary>
        /// Matches exactly one ATIDENT token and wraps it as an expression; any other first token
        /// resets the cursor and returns default.
        /// </summary>
        protected virtual SqlA.SqlExpr AtNameExpr(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c =new CursorForFragment<Zenletia.Parsers.Coco.Token>();
            var em=0;
            // LOCALS
            Zenletia.Parsers.Coco.Token mpe_29=null;
            // SIMPLE TOKEN or LITERAL
            if (s.MλAlloc(out c))
            {
                em=c.c.RootIndex;
                if(c.c.MoveNext()) { if(!c.c.Value.MλMatch<RObjectType>(Tokens._ATIDENT, this, default(RObjectType)))
                { this.MλFailed(c.c.Value); } else { this.MλMatched(c.c.Value); mpe_29=c.c.Value; goto mpe_989; }}
            }
            goto mpe_991;
        mpe_989:
            c.c.SyncParent();
            return this.CreateAtNameExpr(mpe_29);
        mpe_991:
            c.c.Reset(em);
            return default;
        }

        /// <summary>
        /// Tries AtName first and Name second, returning the first success or default. AtName's
        /// suffix is optional, so it accepts any leading ATIDENT, and Name is reached only for
        /// other first tokens.
        /// </summary>
        protected virtual SqlA.SqlName AtNameOrName(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c =new CursorForFragment<Zenletia.Parsers.Coco.Token>();
            var em=0;
            // LOCALS
            SqlA.SqlName mpe_30=null;
            SqlA.SqlName mpe_31=null;
            Fragment<Zenletia.Parsers.Coco.Token> mpe_56;
            // PHRASE LIST
            if (s.MλAlloc(out c))
            {
                em=c.c.RootIndex;
                c.c.Save();
                {
                    mpe_56=c.c.CreateFragment();
                    var mpe_32=this.AtName(in mpe_56);
                    if (MatcherOps.MλIsFail(mpe_32))
                    { c.c.Rollback(); }
                    else
                    { c.c.Sync(); c.c.Commit(); mpe_30=mpe_32;goto mpe_993;}
                    goto mpe_995;
                mpe_993:
                    {goto mpe_997;}
                }
            }
        mpe_995:
            goto mpe_999;
        mpe_997:
            c.c.SyncParent();
            return mpe_31=mpe_30;
        mpe_999:
            ;
            // The cursor is reset to em before the Name alternative, so that alternative starts
            // from the fragment's first token.
            c.c.Reset(em);
            // PAIRS LIST
            SqlA.SqlName mpe_33=null;
            SqlA.SqlName mpe_249234=null;
            if (s.MλAlloc(out c))
            {
                em=c.c.RootIndex;
                c.c.Save();
                {
                    mpe_56=c.c.CreateFragment();
                    var mpe_34=this.Name(in mpe_56);
                    if (MatcherOps.MλIsFail(mpe_34))
                    { c.c.Rollback(); }
                    else
                    { c.c.Sync(); c.c.Commit(); mpe_33=mpe_34;goto mpe_1001_positive;}
                    goto mpe_1003;
                }
            mpe_1001_positive:
                {
                    {goto mpe_1005;}
                }
            }
        mpe_1003:
            c.c.Reset(em);
            goto mpe_1007;
        mpe_1005:
            c.c.SyncParent();
            return mpe_249234=mpe_33;
        mpe_1007:
            ;
            return default;
        }

        protected override SqlA.SqlDynamicSqlVarRef DynamicSqlVarRef(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c =new CursorForFragment<Zenletia.Parsers.Coco.Token>();
            var em=0;
            // LOCALS
            Zenletia.Parsers.Coco.Token mpe_35=null;
            Zenletia.Parsers.Coco.Token mpe_36=null;
            SqlA.SqlName mpe_37=null;
            SqlA.SqlName mpe_38=null;
            Zenletia.Parsers.Coco.Token mpe_39=null;
            Zenletia.Parsers.Coco.Token mpe_40=null;
            Fragment<Zenletia.Parsers.Coco.Token> mpe_52;
            // PHRASE LIST
            if (this.IsDynamicSqlContext) {
            // PHRASE LIST
            if (s.MλAlloc(out c))
            {
                em=c.c.RootIndex;
                // SIMPLE TOKEN or LITERAL
                if(c.c.MoveNext()) { if(!c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LT, this, default(RObjectType)))
                { this.MλFailed(c.c.Value); goto mpe_1011; } else { this.MλMatched(c.c.Value); mpe_35=c.c.Value; }} else goto mpe_1011;
                // SIMPLE TOKEN or LITERAL
                if(c.c.MoveNext()) { if(!c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LT, this, default(RObjectType)))
                { this.MλFailed(c.c.Value); goto mpe_1011; } else { this.MλMatched(c.c.Value); mpe_36=c.c.Value; }} else goto mpe_1011;
                c.c.Save();
                {
                    mpe_52=c.c.CreateFragment();
                    var mpe_41=this.AtNameOrName(in mpe_52);
                    if (MatcherOps.MλIsFail(mpe_41))
                    { c.c.Rollback(); }
                    else
                    { c.c.Sync(); c.c.Commit(); mpe_37=mpe_41;goto mpe_1009_positive;}
                    goto mpe_1011;
                }
            mpe_1009_positive:
                {
                    mpe_38=mpe_37;
                    // SIMPLE TOKEN or LITERAL
                    if(c.c.MoveNext()) { if(!c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._GT, this, default(RObjectType)))
                    { this.MλFailed(c.c.Value); goto mpe_1011; } else { this.MλMatched(c.c.Value); mpe_39=c.c.Value; }} else goto mpe_1011;
                    // SIMPLE TOKEN or LITERAL
                    if(c.c.MoveNext()) { if(!c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._GT, this, default(RObjectType)))
                    { this.MλFailed(c.c.Value); goto mpe_1011; } else { this.MλMatched(c.c.Value); mpe_40=c.c.Value; }} else goto mpe_1011;
                    {goto mpe_1014;}
                }
            }
        mpe_1011:
            c.c.Reset(em);
            goto mpe_1017;
        mpe_1014:
            c.c.SyncParent();
            return this.CreateDynamicSqlVarRef(mpe_35, mpe_36, mpe_38, mpe_39, mpe_40);
            }
        mpe_1017:
            ;
            return default;
        }

        /// <summary>
        /// Parses an optional leading comma, then MAXDOP, =, and an Expression. The first attempt
        /// requires the comma; on any failure before the Expression succeeds, the cursor is
        /// restored and the sequence is retried once without the comma. Both the comma form and the
        /// bare MAXDOP form are accepted, with commaToken null in the second case.
        /// </summary>
        protected virtual TSqlA.TSqlUpdateStatisticsWithMaxop UpdateStatisticsWithMaxop(in Fragment<Zenletia.Parsers.Coco.Token> s)
        {
            CursorForFragment<Zenletia.Parsers.Coco.Token> c =new CursorForFragment<Zenletia.Parsers.Coco.Token>();
            uint ee=0;
            var em=0;
            // LOCALS
            Zenletia.Parsers.Coco.Token mpe_42=null;
            Zenletia.Parsers.Coco.Token commaToken=null;
            Zenletia.Parsers.Coco.Token mpe_44=null;
            SqlA.SqlExpr mpe_45=null;
            SqlA.SqlExpr MaxDopExpr=null;
            // mpe_46 keeps the null commaToken so that it can be restored when the comma is
            // dropped.
            Zenletia.Parsers.Coco.Token mpe_46=commaToken;
            Fragment<Zenletia.Parsers.Coco.Token> mpe_53;
            // PHRASE LIST
            if (!s.MλAlloc(out c)) goto mpe_1027;
            em=c.c.RootIndex;
            c.c.Save();
            // An empty fragment sets bit 1, so the no-comma retry is skipped and the MAXDOP read
            // fails straight into the failure exit.
            if(c.c.MoveNext()) {}else{ ee|=1; goto mpe_1019; }
            ee &= ~1U;
            // SIMPLE TOKEN or LITERAL
            mpe_46=commaToken;
            if(!c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType)))
            { this.MλFailed(c.c.Value); goto mpe_1023; } else { this.MλMatched(c.c.Value); commaToken=c.c.Value; }
        mpe_1019:
            // SIMPLE TOKEN or LITERAL
            if(c.c.MoveNext()) { if(!c.c.Value.MλMatch<RObjectType>(Tokens._MAXDOP, this, default(RObjectType)))
            { this.MλFailed(c.c.Value); goto mpe_1023; } else { this.MλMatched(c.c.Value); mpe_42=c.c.Value; }} else goto mpe_1023;
            // SIMPLE TOKEN or LITERAL
            if(c.c.MoveNext()) { if(!c.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._EQ, this, default(RObjectType)))
            { this.MλFailed(c.c.Value); goto mpe_1023; } else { this.MλMatched(c.c.Value); mpe_44=c.c.Value; }} else goto mpe_1023;
            c.c.Save();
            mpe_53=c.c.CreateFragment();
            mpe_45=this.Expression(in mpe_53);
            if (MatcherOps.MλIsFail(mpe_45))
            { c.c.Rollback(); goto mpe_1023; }
            c.c.Sync(); c.c.Commit(); MaxDopExpr=mpe_45;
            goto mpe_1025;
        // The retry without the comma runs only while bit 1 is clear and then sets that bit, so a
        // second failure rolls back and returns default.
        mpe_1023:
            // CUT OR RESTORE
            if ((ee & 1U) == 0U)
            {
                c.c.Restore();
                ee |= 1U;
                commaToken=mpe_46;
                goto mpe_1019;
            }
            c.c.Rollback();
        mpe_1027:
            c.c.Reset(em);
            return default;
        mpe_1025:
            c.c.SyncParent();
            return this.CreateUpdateStatisticsWithMaxop(commaToken, mpe_42, mpe_44, MaxDopExpr);
        }
        #endregion Override productions
    }
}
