/*
 * Extends the ANSI SQL parser with Hv-specific table-constraint rules: check, unique and
 * foreign-key constraints that may end in an ENABLE or DISABLE clause, where DISABLE takes
 * optional NOVALIDATE and RELY/NORELY keywords. Each rule walks a token fragment with a cursor,
 * matches keyword tokens one at a time, and hands sub-phrases to other rule methods through child
 * fragments, keeping a child's progress only when that child does not fail. Optional parts are
 * handled by saving the cursor, trying the part, and on failure restoring both the position and
 * the tokens it captured, with bits of a local state word recording which optional parts have
 * already been given up. A successful rule passes its tokens and sub-nodes to a matching Create
 * method; a failed rule resets the cursor to its root and returns null.
 */
using System;
using System.Collections.Generic;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;   
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.FailTest;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Parser;
using Miberia.AnsiSql.Parser;
using Miberia.Hv.Sql.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Hv.Sql.Parser
{
    public partial class HvParser : SqlParser
    {
    
    #line hidden
                            
                    /// <summary>
                    /// Parses either an ENABLE option or a DISABLE option, trying ENABLE first; the
                    /// first alternative that does not fail is returned, and null is returned when
                    /// neither matches. Because DisableOption may also consume NOVALIDATE and
                    /// RELY/NORELY, the result can cover several tokens.
                    /// </summary>
                    protected virtual HvEnableOrDisable EnableDisableOption(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cf;
            cf = default;
            int root = 0;
            HvEnableOption enableResult = default;
            HvEnableOption enable = default;
            // MλAlloc binds the cursor to the incoming fragment; root keeps the starting index so
            // a failed alternative can Reset back to it before the next one is tried.
            if (s.MλAlloc(ref cf))
            {
                root = cf.c.RootIndex;
                // The Save before the child fragment gives the Rollback below a point to return to
                // when EnableOption fails.
                cf.c.Save();
                {
                    Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
                    fragment = cf.c.CreateFragment();
                    enableResult = this.EnableOption(fragment);
                }
                if (enableResult.MλIsFail())
                    cf.c.Rollback();
                else
                {
                    // On success the save point is committed rather than rolled back, and
                    // SyncParent at lb passes the cursor state up to the caller's fragment before
                    // returning.
                    cf.c.Sync();
                    cf.c.Commit();
                    enable = enableResult;
                    goto lb;
                }
            }
            // Reached when ENABLE did not match; resetting to root makes the DISABLE alternative
            // start from the same token the ENABLE attempt started from.
            cf.c.Reset(root);
            goto l;
            lb: cf.c.SyncParent();
            return enable;
            l: ;
            HvDisableOption disableResult = default;
            HvDisableOption disable = default;
            // Second alternative, built like the first. For input "DISABLE RELY" the ENABLE
            // attempt fails on the first token and this attempt returns the node built by
            // DisableOption.
            if (s.MλAlloc(ref cf))
            {
                root = cf.c.RootIndex;
                cf.c.Save();
                {
                    Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
                    fragment = cf.c.CreateFragment();
                    disableResult = this.DisableOption(fragment);
                }
                if (disableResult.MλIsFail())
                    cf.c.Rollback();
                else
                {
                    cf.c.Sync();
                    cf.c.Commit();
                    disable = disableResult;
                    goto lc;
                }
            }
            cf.c.Reset(root);
            goto le;
            lc: cf.c.SyncParent();
            return disable;
            le: ;
            // Null is the failure result that the calling rules test with MλIsFail.
            return null;
        }
        
        /// <summary>
        /// Matches exactly one ENABLE keyword token and builds the option node from it; any other
        /// token, or an empty fragment, resets the cursor and yields null.
        /// </summary>
        protected virtual HvEnableOption EnableOption(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cf;
            cf = default;
            int root = 0;
            Zenletia.Parsers.Coco.Token enableToken = default;
            if (s.MλAlloc(ref cf))
            {
                root = cf.c.RootIndex;
                if (cf.c.MoveNext())
                {
                    // The null check comes first so an absent token counts as a mismatch; MλFailed
                    // and MλMatched report the outcome of each keyword test to this parser.
                    if ((cf.c.Value is not null && cf.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ENABLE, this, default(RObjectType))) is false)
                    {
                        this.MλFailed(cf.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cf.c.Value);
                        enableToken = cf.c.Value;
                        goto ld;
                    }
                }
            }
            cf.c.Reset(root);
            goto la;
            ld: cf.c.SyncParent();
            return this.CreateEnableOption(enableToken);
            la: ;
            return null;
        }
        
        /// <summary>
        /// Parses DISABLE followed by an optional NOVALIDATE and then an optional RELY or NORELY.
        /// Only DISABLE is required; an optional keyword that does not match is given up and the
        /// cursor goes back to before it, leaving that token for the caller.
        /// </summary>
        protected virtual HvDisableOption DisableOption(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cf;
            cf = default;
            // Bit 4 marks NOVALIDATE as absent or given up, bit 2 marks the RELY/NORELY part as
            // given up, and bit 1 records that the NORELY alternative has already been tried for
            // the current token.
            uint state = default;
            int root = 0;
            Zenletia.Parsers.Coco.Token disableToken = default;
            Zenletia.Parsers.Coco.Token relyToken = default;
            Zenletia.Parsers.Coco.Token novalidateToken = default;
            // The backups hold the token values from before each optional part, so abandoning a
            // part also clears what it captured.
            var relyBackup = relyToken;
            var novalidateBackup = novalidateToken;
            {
                if (!s.MλAlloc(ref cf))
                {
                    goto L5;
                }
                root = cf.c.RootIndex;
                if (!cf.c.MoveNext())
                {
                    goto L4;
                }
                if ((cf.c.Value is not null && cf.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DISABLE, this, default(RObjectType))) is false)
                {
                    this.MλFailed(cf.c.Value);
                    goto L4;
                }
                this.MλMatched(cf.c.Value);
                disableToken = cf.c.Value;
                // Save marks the position just after DISABLE, which L3 restores when the next
                // token is not NOVALIDATE.
                cf.c.Save();
                if (!cf.c.MoveNext())
                {
                    // With no token after DISABLE, NOVALIDATE is treated as absent; the RELY step
                    // at L0 then also finds the end and the rule succeeds with DISABLE alone.
                    state |= 4u;
                }
                else
                {
                    state &= ~4u;
                    novalidateBackup = novalidateToken;
                    // The NOVALIDATE token is referenced through Tokens here, while the others use
                    // Miberia.AnsiSql.Parser.Tokens.
                    if ((cf.c.Value is not null && cf.c.Value.MλMatch<RObjectType>(Tokens._NOVALIDATE, this, default(RObjectType))) is false)
                    {
                        this.MλFailed(cf.c.Value);
                        goto L3;
                    }
                    this.MλMatched(cf.c.Value);
                    novalidateToken = cf.c.Value;
                }
                // L0 is the RELY/NORELY step, entered either after NOVALIDATE matched or after it
                // was given up.
                L0:
                cf.c.Save();
                if (!cf.c.MoveNext())
                {
                    // Running out of tokens here is not an error: the RELY/NORELY part is simply
                    // absent and the rule succeeds.
                    cf.c.Restore();
                    state |= 2u;
                    goto L6;
                }
                state &= ~2u;
                relyBackup = relyToken;
                // Clearing bit 1 lets L2 offer this same token to NORELY once before the whole
                // part is given up.
                state &= ~1u;
                if ((cf.c.Value is not null && cf.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RELY, this, default(RObjectType))) is false)
                {
                    this.MλFailed(cf.c.Value);
                    goto L2;
                }
                this.MλMatched(cf.c.Value);
                // relyToken stores whichever of RELY or NORELY matched, so the node built later
                // receives the actual keyword token in that slot.
                L1:
                relyToken = cf.c.Value;
                goto L6;
                // L2 first offers the token to NORELY; if that also fails and the part has not
                // been given up yet, the cursor is restored and the rule succeeds without it.
                // Example: for "DISABLE NOVALIDATE X", X matches neither keyword, so the result
                // holds DISABLE and NOVALIDATE and X stays unread.
                L2:
                if ((state & 0x1) == 0)
                {
                    state |= 1u;
                    if ((cf.c.Value is not null && cf.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._NORELY, this, default(RObjectType))) is not false)
                    {
                        this.MλMatched(cf.c.Value);
                        goto L1;
                    }
                    this.MλFailed(cf.c.Value);
                }
                if ((state & 2) == 0)
                {
                    state |= 2u;
                    cf.c.Restore();
                    relyToken = relyBackup;
                    goto L6;
                }
                cf.c.Rollback();
                // L3 handles a token after DISABLE that is not NOVALIDATE: the cursor returns to
                // just after DISABLE, novalidateToken is cleared and the same token is offered to
                // the RELY/NORELY step. For "DISABLE RELY", RELY fails as NOVALIDATE here and then
                // matches at L0.
                L3:
                if ((state & 4) == 0)
                {
                    cf.c.Restore();
                    state |= 4u;
                    novalidateToken = novalidateBackup;
                    goto L0;
                }
                cf.c.Rollback();
                // L4 is the failure exit taken when DISABLE itself is missing or there is no token
                // at all.
                L4:
                cf.c.Reset(root);
                goto l;
                L5:
                if ((state & 2) == 0)
                {
                    cf.c.Restore();
                    goto L2;
                }
                cf.c.Rollback();
                goto L3;
                // L6 is the single success exit; SyncParent passes the final position up before
                // the node is built from the three tokens, of which the last two may be null.
                L6:
                cf.c.SyncParent();
                return this.CreateDisableOption(disableToken, novalidateToken, relyToken);
                l: ;
                return null;
            }
        }
        
    #line default
        
    #line hidden
                            
                    /// <summary>
                    /// Overrides the ANSI unique constraint: a unique specification, then an
                    /// optional parenthesized part holding one or more comma-separated column name
                    /// elements, an optional without-overlap specification and a closing
                    /// parenthesis, followed by an optional DISABLE option. The disable option is
                    /// only tried after the closing parenthesis has matched.
                    /// </summary>
                    protected override SqlTableConstraint UniqueConstraintDefinition(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cf;
            cf = default;
            // Bit 4 marks the parenthesized part as absent or given up, bit 2 the without-overlap
            // specification, and bit 1 the disable option.
            uint state = default;
            int root = 0;
            SqlUniqueSpecification uniqueResult = default;
            SqlUniqueSpecification unique = default;
            Zenletia.Parsers.Coco.Token lpar = default;
            System.Collections.Generic.IList<SqlColumnNameElement> elements = default;
            System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token> commas = default;
            SqlWithoutOverlapSpecification withoutOverlapResult = default;
            SqlWithoutOverlapSpecification withoutOverlap = default;
            Zenletia.Parsers.Coco.Token rpar = default;
            HvDisableOption disableResult = default;
            HvDisableOption disable = default;
            var disableBackup = disable;
            var withoutOverlapBackup = withoutOverlap;
            // The anonymous backup snapshots the four values captured by the parenthesized part so
            // that giving up that part restores them all at once; it starts with defaults and is
            // refreshed just before LPAR is tested.
            var backup = 
                new { 
                rpar = default(Zenletia.Parsers.Coco.Token), 
                commas = default(System.Collections.Generic.IList<Zenletia.Parsers.Coco.Token>), 
                ele = default(System.Collections.Generic.IList<SqlColumnNameElement>), 
                lpar = default(Zenletia.Parsers.Coco.Token) 
                }
            ;
            {
                if (!s.MλAlloc(ref cf))
                {
                    goto L6;
                }
                root = cf.c.RootIndex;
                cf.c.Save();
                // The unique specification is the only required part; if it fails the rule goes
                // straight to L4 and returns null.
                uniqueResult = this.UniqueSpecification(cf.c.CreateFragment());
                if (uniqueResult.MλIsFail())
                {
                    cf.c.Rollback();
                    goto L4;
                }
                cf.c.Sync();
                cf.c.Commit();
                unique = uniqueResult;
                cf.c.Save();
                // Reaching the end after the unique specification is a success with every optional
                // part absent.
                if (!cf.c.MoveNext())
                {
                    cf.c.Restore();
                    state |= 4u;
                    goto L7;
                }
                state &= ~4u;
                backup = 
                    new { 
                    rpar = rpar, 
                    commas = commas, 
                    ele = elements, 
                    lpar = lpar 
                    }
                ;
                if ((cf.c.Value is not null && cf.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))) is false)
                {
                    this.MλFailed(cf.c.Value);
                    goto L3;
                }
                this.MλMatched(cf.c.Value);
                lpar = cf.c.Value;
                cf.c.Save();
                {
                    Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
                    fragment = cf.c.CreateFragment();
                    // Seq collects ColumnNameElement items separated by COMMA tokens into elements
                    // and commas, with the bounds 1 and int.MaxValue; a failure jumps to L5, which
                    // drops this save point and abandons the whole parenthesized part.
                    if (Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(base.Seq<SqlColumnNameElement, HvParser>(this, ref fragment, (parser, elementFragment) => parser.ColumnNameElement(elementFragment), Miberia.AnsiSql.Parser.Tokens._COMMA, ref elements, ref commas, false, 1, int.MaxValue)))
                    {
                        goto L5;
                    }
                }
                cf.c.Sync();
                cf.c.Commit();
                // Two saves are taken: the outer one is the position after the column list that L2
                // restores, and the inner one is rolled back if WithoutOverlapSpecification fails.
                cf.c.Save();
                state &= ~2u;
                withoutOverlapBackup = withoutOverlap;
                cf.c.Save();
                {
                    Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
                    fragment = cf.c.CreateFragment();
                    withoutOverlapResult = this.WithoutOverlapSpecification(fragment);
                }
                if (withoutOverlapResult.MλIsFail())
                {
                    cf.c.Rollback();
                    goto L2;
                }
                cf.c.Sync();
                cf.c.Commit();
                withoutOverlap = withoutOverlapResult;
                // L0 expects the closing parenthesis; it is reached once with the without-overlap
                // specification and, if RPAR then fails, once more without it.
                L0:
                if (!cf.c.MoveNext())
                {
                    goto L2;
                }
                if ((cf.c.Value is not null && cf.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))) is false)
                {
                    this.MλFailed(cf.c.Value);
                    goto L2;
                }
                this.MλMatched(cf.c.Value);
                rpar = cf.c.Value;
                // Same pattern for the optional disable option: the outer save is the position
                // after RPAR that L1 restores when DisableOption fails.
                cf.c.Save();
                state &= ~1u;
                disableBackup = disable;
                cf.c.Save();
                {
                    Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
                    fragment = cf.c.CreateFragment();
                    disableResult = this.DisableOption(fragment);
                }
                if (disableResult.MλIsFail())
                    cf.c.Rollback();
                else
                {
                    cf.c.Sync();
                    cf.c.Commit();
                    disable = disableResult;
                    goto L7;
                }
                // L1 gives up the disable option, restores the position after RPAR and still
                // succeeds.
                L1:
                if ((state & 0x1) == 0)
                {
                    state |= 1u;
                    cf.c.Restore();
                    disable = disableBackup;
                    goto L7;
                }
                cf.c.Rollback();
                // L2 retries RPAR without the without-overlap specification; when that was already
                // given up, the parenthesized part is abandoned at L3.
                L2:
                if ((state & 2) == 0)
                {
                    state |= 2u;
                    cf.c.Restore();
                    withoutOverlap = withoutOverlapBackup;
                    goto L0;
                }
                cf.c.Rollback();
                // L3 restores the position right after the unique specification and the snapshot
                // values, then succeeds with only the unique specification. Example: for a unique
                // specification followed by "(a, b" with no closing parenthesis, RPAR fails twice
                // and the opening parenthesis is left unread.
                L3:
                if ((state & 4) == 0)
                {
                    state |= 4u;
                    cf.c.Restore();
                    {
                        rpar = backup.rpar;
                        commas = backup.commas;
                        elements = backup.ele;
                        lpar = backup.lpar;
                    }
                    goto L7;
                }
                cf.c.Rollback();
                // L4 is the failure exit, reached when the unique specification fails.
                L4:
                cf.c.Reset(root);
                goto l;
                L5:
                cf.c.Rollback();
                goto L3;
                L6:
                if ((state & 4) == 0)
                {
                    cf.c.Restore();
                    goto L1;
                }
                cf.c.Rollback();
                goto L4;
                // L7 is the success exit; the factory receives every captured value, with unused
                // optional parts left null or at their defaults.
                L7:
                cf.c.SyncParent();
                return this.CreateUniqueConstraintDefinitionDisableOption(unique, lpar, elements, commas, withoutOverlap, rpar, disable);
                l: ;
                return null;
            }
        }
        
        /// <summary>
        /// Overrides the ANSI foreign-key rule: FOREIGN KEY, an opening parenthesis, a name list,
        /// an optional comma with a reference period specification, a closing parenthesis and a
        /// references specification are parsed in order, and an optional DISABLE option may follow.
        /// Every part except the period part and the disable option is required; a failure in a
        /// required part resets to root and returns null.
        /// </summary>
        protected override SqlReferentialConstraintDefinition ReferentialConstraintDefinition(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cf;
            cf = default;
            // Bit 2 marks the comma-and-period part as absent or given up, and bit 1 the disable
            // option.
            uint state = default;
            int root = 0;
            Zenletia.Parsers.Coco.Token foreignToken = default;
            Zenletia.Parsers.Coco.Token keyToken = default;
            Zenletia.Parsers.Coco.Token lpar = default;
            SqlNameList nameListResult = default;
            SqlNameList nameList = default;
            Zenletia.Parsers.Coco.Token comma = default;
            SqlReferencePeriodSpecification periodResult = default;
            SqlReferencePeriodSpecification referencesPeriod = default;
            Zenletia.Parsers.Coco.Token rpar = default;
            SqlReferencesSpecification referencesResult = default;
            SqlReferencesSpecification references = default;
            HvDisableOption disableResult = default;
            HvDisableOption disable = default;
            var disableBackup = disable;
            var backup = 
                new { 
                referencesPeriod = default(SqlReferencePeriodSpecification), 
                comma = default(Zenletia.Parsers.Coco.Token) 
                }
            ;
            {
                if (!s.MλAlloc(ref cf))
                {
                    goto L1;
                }
                root = cf.c.RootIndex;
                if (!cf.c.MoveNext())
                {
                    goto L3;
                }
                if ((cf.c.Value is not null && cf.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._FOREIGN, this, default(RObjectType))) is false)
                {
                    this.MλFailed(cf.c.Value);
                    goto L3;
                }
                this.MλMatched(cf.c.Value);
                foreignToken = cf.c.Value;
                if (!cf.c.MoveNext())
                {
                    goto L3;
                }
                if ((cf.c.Value is not null && cf.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._KEY, this, default(RObjectType))) is false)
                {
                    this.MλFailed(cf.c.Value);
                    goto L3;
                }
                this.MλMatched(cf.c.Value);
                keyToken = cf.c.Value;
                if (!cf.c.MoveNext())
                {
                    goto L3;
                }
                if ((cf.c.Value is not null && cf.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))) is false)
                {
                    this.MλFailed(cf.c.Value);
                    goto L3;
                }
                this.MλMatched(cf.c.Value);
                lpar = cf.c.Value;
                cf.c.Save();
                nameListResult = this.NameList(cf.c.CreateFragment());
                if (nameListResult.MλIsFail())
                {
                    cf.c.Rollback();
                    goto L3;
                }
                cf.c.Sync();
                cf.c.Commit();
                nameList = nameListResult;
                // This save is the position after the name list; L2 restores it to retry the
                // closing parenthesis without the optional period part.
                cf.c.Save();
                if (!cf.c.MoveNext())
                {
                    // Setting bit 2 here means that running out of tokens after the name list
                    // leads through L0 and L2 to a null result, since RPAR is required.
                    state |= 2u;
                }
                else
                {
                    state &= ~2u;
                    backup = 
                        new { 
                        referencesPeriod = referencesPeriod, 
                        comma = comma 
                        }
                    ;
                    if ((cf.c.Value is not null && cf.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._COMMA, this, default(RObjectType))) is false)
                    {
                        this.MλFailed(cf.c.Value);
                        goto L2;
                    }
                    this.MλMatched(cf.c.Value);
                    comma = cf.c.Value;
                    cf.c.Save();
                    {
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
                        fragment = cf.c.CreateFragment();
                        periodResult = this.ReferencePeriodSpecification(fragment);
                    }
                    if (periodResult.MλIsFail())
                    {
                        cf.c.Rollback();
                        goto L2;
                    }
                    cf.c.Sync();
                    cf.c.Commit();
                    referencesPeriod = periodResult;
                }
                // L0 expects RPAR; a mismatch goes to L2, which retries once without the period
                // part and otherwise fails the rule.
                L0:
                if (!cf.c.MoveNext())
                {
                    goto L2;
                }
                if ((cf.c.Value is not null && cf.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))) is false)
                {
                    this.MλFailed(cf.c.Value);
                    goto L2;
                }
                this.MλMatched(cf.c.Value);
                rpar = cf.c.Value;
                cf.c.Save();
                {
                    Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
                    fragment = cf.c.CreateFragment();
                    // The references specification after RPAR is required; its failure also goes
                    // to L2 and so can trigger the retry without the period part.
                    referencesResult = this.ReferencesSpecification(fragment);
                }
                if (referencesResult.MλIsFail())
                {
                    cf.c.Rollback();
                    goto L2;
                }
                cf.c.Sync();
                cf.c.Commit();
                references = referencesResult;
                cf.c.Save();
                state &= ~1u;
                disableBackup = disable;
                cf.c.Save();
                {
                    Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
                    fragment = cf.c.CreateFragment();
                    disableResult = this.DisableOption(fragment);
                }
                if (disableResult.MλIsFail())
                    cf.c.Rollback();
                else
                {
                    cf.c.Sync();
                    cf.c.Commit();
                    disable = disableResult;
                    goto L4;
                }
                // L1 drops a disable option that did not parse and succeeds with the position
                // after the references specification.
                L1:
                if ((state & 0x1) == 0)
                {
                    state |= 1u;
                    cf.c.Restore();
                    disable = disableBackup;
                    goto L4;
                }
                cf.c.Rollback();
                // L2 is where the comma and period are given up. Example: if the name list stops
                // before a comma and the period rule then fails, the cursor returns to after the
                // name list and RPAR is tested against that comma, so the rule returns null.
                L2:
                if ((state & 2) == 0)
                {
                    cf.c.Restore();
                    state |= 2u;
                    {
                        referencesPeriod = backup.referencesPeriod;
                        comma = backup.comma;
                    }
                    goto L0;
                }
                cf.c.Rollback();
                // L3 is the failure exit: the cursor goes back to root and null is returned.
                L3:
                cf.c.Reset(root);
                goto l;
                // L4 is the success exit; comma and referencesPeriod are null when the period part
                // was given up, and disable is null when no DISABLE option followed.
                L4:
                cf.c.SyncParent();
                return this.CreateReferentialConstraintDefinitionDisableOption(foreignToken, keyToken, lpar, nameList, comma, referencesPeriod, rpar, references, disable);
                l: ;
                return null;
            }
        }
        
    #line default

    #line hidden
                            
                    /// <summary>
                    /// Overrides the ANSI check constraint: CHECK, an opening parenthesis, a search
                    /// condition and a closing parenthesis are required, followed by an optional
                    /// ENABLE or DISABLE option parsed by EnableDisableOption, and the result is
                    /// built with the Hv-specific check constraint factory.
                    /// </summary>
                    protected override SqlCheckConstraintDefinition CheckConstraintDefinition(in Fragment<Token> s)
        {
            Zenletia.Matchine.Runtime.CursorForFragment<Zenletia.Parsers.Coco.Token> cf;
            cf = default;
            // Only bit 1 is used, marking the enable/disable option as given up.
            uint state = default;
            int root = 0;
            Zenletia.Parsers.Coco.Token checkToken = default;
            Zenletia.Parsers.Coco.Token lpar = default;
            SqlSearchCondition conditionResult = default;
            SqlSearchCondition condition = default;
            Zenletia.Parsers.Coco.Token rpar = default;
            HvEnableOrDisable optionResult = default;
            HvEnableOrDisable option = default;
            var optionBackup = option;
            {
                if (s.MλAlloc(ref cf))
                {
                    root = cf.c.RootIndex;
                    if (!cf.c.MoveNext())
                    {
                        goto L0;
                    }
                    if ((cf.c.Value is not null && cf.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._CHECK, this, default(RObjectType))) is false)
                    {
                        this.MλFailed(cf.c.Value);
                        goto L0;
                    }
                    this.MλMatched(cf.c.Value);
                    checkToken = cf.c.Value;
                    if (!cf.c.MoveNext())
                    {
                        goto L0;
                    }
                    if ((cf.c.Value is not null && cf.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._LPAR, this, default(RObjectType))) is false)
                    {
                        this.MλFailed(cf.c.Value);
                        goto L0;
                    }
                    this.MλMatched(cf.c.Value);
                    lpar = cf.c.Value;
                    cf.c.Save();
                    {
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
                        fragment = cf.c.CreateFragment();
                        conditionResult = this.SearchCondition(fragment);
                    }
                    if (conditionResult.MλIsFail())
                    {
                        cf.c.Rollback();
                        goto L0;
                    }
                    cf.c.Sync();
                    cf.c.Commit();
                    condition = conditionResult;
                    if (!cf.c.MoveNext())
                    {
                        goto L0;
                    }
                    if ((cf.c.Value is not null && cf.c.Value.MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._RPAR, this, default(RObjectType))) is false)
                    {
                        this.MλFailed(cf.c.Value);
                        goto L0;
                    }
                    this.MλMatched(cf.c.Value);
                    rpar = cf.c.Value;
                    // The outer save is the position after RPAR; if the option fails, the code
                    // after this block restores it, so a trailing token that is neither ENABLE nor
                    // DISABLE is left for the caller.
                    cf.c.Save();
                    state &= ~1u;
                    optionBackup = option;
                    cf.c.Save();
                    {
                        Zenletia.Matchine.Runtime.Collections.Fragment<Zenletia.Parsers.Coco.Token> fragment;
                        fragment = cf.c.CreateFragment();
                        optionResult = this.EnableDisableOption(fragment);
                    }
                    if (optionResult.MλIsFail())
                        cf.c.Rollback();
                    else
                    {
                        cf.c.Sync();
                        cf.c.Commit();
                        option = optionResult;
                        goto l2;
                    }
                }
                // Reached when the option did not parse; the rule still succeeds, with option
                // reset to its backup, which is null at this point.
                if ((state & 1u) == 0)
                {
                    state |= 1u;
                    cf.c.Restore();
                    option = optionBackup;
                    goto l2;
                }
                cf.c.Rollback();
                // L0 is the failure exit for any missing required token or a failed search
                // condition.
                L0:
                cf.c.Reset(root);
                goto l;
                // l2 is the success exit; SyncParent passes the final position up before the check
                // constraint node is built.
                l2:
                cf.c.SyncParent();
                return this.CreateHvCheckConstraintDefinition(checkToken, lpar, condition, rpar, option);
                l: ;
                return null;
            }
        }
    }
}
