/*
 * Extends the base SQL parser's post-function and post-argument rules with additional clause
 * forms. Each override tries a fixed, ordered list of alternatives against the fragment s and
 * returns the first one that succeeds, so the order of the blocks decides which rule wins when two
 * could match the same tokens. Every alternative follows the same protocol: allocate cursor cc
 * from s with MλAlloc, record cc.c.RootIndex in MλP, Save, and run a sub-rule on a fresh fragment
 * from CreateFragment. On failure it calls Rollback and then Reset(MλP) before the next
 * alternative; on success it calls Sync, Commit and SyncParent before returning. When nothing
 * matches, the call falls back to the base implementation.
 */
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using System.Xml;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.FailTest;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Sql.Parser
{
	public partial class TdParser : SqlParser
	{
		
		/// <summary>
		/// Tries an interval qualifier first, then EndIsFunction, and only then the base rule. Each
		/// attempt leaves the cursor either committed with a result or reset to the saved root
		/// index before the next one starts.
		/// </summary>
		protected override ISqlPostFunction PostFunction(in Fragment<Token> s)
        {
			// Filled by MλAlloc at each alternative and reused by both attempts, so all cursor
			// calls below act on whatever the latest successful allocation placed in cc.
			CursorForFragment<Token> cc=default(CursorForFragment<Token>);
			
            // Holds the root index captured right after a successful allocation; if the first
            // MλAlloc fails it is still 0 when Reset receives it.
            int MλP=0;
			
			// MF0 receives the raw sub-rule result, including a failed one, while MF1 is assigned
			// only in the branch where MλIsFail returned false; the method returns MF1, not MF0.
			SqlIntervalQualifier MF0=null;
            SqlIntervalQualifier MF1=null;
            // When no cursor can be allocated the whole block is skipped and control goes straight
            // to the Reset below.
            if(s.MλAlloc(ref cc)) { // Alloc
                MλP=cc.c.RootIndex; // Save
                // Marks the point that Rollback returns to if IntervalQualifier reports failure.
                cc.c.Save();
                // PlusExpr
                Fragment<Token> MF2=cc.c.CreateFragment();
                // Passed by ref, so IntervalQualifier may reassign MF2 itself, unlike the
                // sub-rules that take their fragment by in.
                MF0=this.IntervalQualifier(ref MF2);
                // Failure is detected through MλIsFail rather than a null check, so whatever that
                // test treats as failure sends the parse back to the saved point.
                if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(MF0))
                {
                    cc.c.Rollback(); // Backtracking
                }
                else
                {
                    // Sync comes before Commit on every success path in this file; the goto then
                    // skips the Reset so the consumed tokens stay consumed.
                    cc.c.Sync(); // Sync
                    cc.c.Commit(); // Commit
                    MF1=MF0;
                    goto MλL0;
                }
            }
            // Reached both when allocation fails and when IntervalQualifier fails, so the next
            // alternative always starts from the index in MλP.
            cc.c.Reset(MλP); // Reset
            goto MλL1;
            MλL0:;
            // Every successful return is preceded by SyncParent; the failing paths never call it.
            cc.c.SyncParent();
            return MF1;
            MλL1:;
            // Second alternative, tried only after the interval qualifier has been rejected and
            // the cursor reset.
            TdEndIsFunction MF3=null;
            TdEndIsFunction MF4=null;
            if(s.MλAlloc(ref cc)) { // Alloc
                MλP=cc.c.RootIndex; // Save
                cc.c.Save();
                // PlusExpr
                Fragment<Token> MF5=cc.c.CreateFragment();
                // EndIsFunction takes its fragment by in, so it cannot replace MF5.
                MF3=this.EndIsFunction(in MF5);
                if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(MF3))
                {
                    cc.c.Rollback(); // Backtracking
                }
                else
                {
                    cc.c.Sync(); // Sync
                    cc.c.Commit(); // Commit
                    MF4=MF3;
                    goto MλL2;
                }
            }
            cc.c.Reset(MλP); // Reset
            goto MλL3;
            MλL2:;
            cc.c.SyncParent();
            return MF4;
            MλL3:;
            // Receives the original s, so the base rule starts from the same input as the first
            // alternative here.
            return base.PostFunction(in s);
        }
/// <summary>
/// Tries each additional argument form in turn and returns the first success; the base rule runs
/// only when every block below has failed. Most blocks wrap one sub-rule, but some match tokens
/// directly or require two parts in sequence.
/// </summary>
protected override ISqlPostArgument PostArgument(in Fragment<Token> s)
        {
			CursorForFragment<Token> cc=default(CursorForFragment<Token>);
			
            // Flag word used only by the ASC/DESC alternative: the bit with value 2 records that
            // the DESC retry has been used, and the bit with value 1 records that the optional
            // NULLS clause fallback has been used.
            uint MλM=0;
			
            int MλP=0;
			
			TdWithError MF6=null;
            TdWithError MF7=null;
            // WithError is checked before every other form, so input it accepts never reaches the
            // later alternatives.
            if(s.MλAlloc(ref cc)) { // Alloc
                MλP=cc.c.RootIndex; // Save
                cc.c.Save();
                // PlusExpr
                Fragment<Token> MF8=cc.c.CreateFragment();
                MF6=this.WithError(in MF8);
                if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(MF6))
                {
                    cc.c.Rollback(); // Backtracking
                }
                else
                {
                    cc.c.Sync(); // Sync
                    cc.c.Commit(); // Commit
                    MF7=MF6;
                    goto MλL4;
                }
            }
            // Same reset-and-continue step as in every block; MλP still holds the index from this
            // block's allocation, or an earlier value if allocation failed.
            cc.c.Reset(MλP); // Reset
            goto MλL5;
            MλL4:;
            cc.c.SyncParent();
            return MF7;
            MλL5:;
            TdMapOption MF9=null;
            TdMapOption MF10=null;
            if(s.MλAlloc(ref cc)) { // Alloc
                MλP=cc.c.RootIndex; // Save
                cc.c.Save();
                // PlusExpr
                Fragment<Token> MF11=cc.c.CreateFragment();
                // MapOption, UsingNameValues and AccordingToXmlSchemaValuePostArgument are called
                // without this, unlike the other sub-rules, with the same effect on this instance.
                MF9=MapOption(in MF11);
                if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(MF9))
                {
                    cc.c.Rollback(); // Backtracking
                }
                else
                {
                    cc.c.Sync(); // Sync
                    cc.c.Commit(); // Commit
                    MF10=MF9;
                    goto MλL6;
                }
            }
            cc.c.Reset(MλP); // Reset
            goto MλL7;
            MλL6:;
            cc.c.SyncParent();
            return MF10;
            MλL7:;
            TdOptionOnNull MF12=null;
            TdOptionOnNull MF13=null;
            if(s.MλAlloc(ref cc)) { // Alloc
                MλP=cc.c.RootIndex; // Save
                cc.c.Save();
                // PlusExpr
                Fragment<Token> MF14=cc.c.CreateFragment();
                MF12=this.OptionOnNull(in MF14);
                if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(MF12))
                {
                    cc.c.Rollback(); // Backtracking
                }
                else
                {
                    cc.c.Sync(); // Sync
                    cc.c.Commit(); // Commit
                    MF13=MF12;
                    goto MλL8;
                }
            }
            cc.c.Reset(MλP); // Reset
            goto MλL9;
            MλL8:;
            cc.c.SyncParent();
            return MF13;
            MλL9:;
            SqlReturning MF15=null;
            SqlReturning MF16=null;
            if(s.MλAlloc(ref cc)) { // Alloc
                MλP=cc.c.RootIndex; // Save
                cc.c.Save();
                // PlusExpr
                Fragment<Token> MF17=cc.c.CreateFragment();
                // The returned SqlReturning is passed back as an ISqlPostArgument without
                // wrapping, as are the other single-rule results in this method.
                MF15=this.Returning(in MF17);
                if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(MF15))
                {
                    cc.c.Rollback(); // Backtracking
                }
                else
                {
                    cc.c.Sync(); // Sync
                    cc.c.Commit(); // Commit
                    MF16=MF15;
                    goto MλL10;
                }
            }
            cc.c.Reset(MλP); // Reset
            goto MλL11;
            MλL10:;
            cc.c.SyncParent();
            return MF16;
            MλL11:;
            TdAsDataType MF18=null;
            TdAsDataType MF19=null;
            if(s.MλAlloc(ref cc)) { // Alloc
                MλP=cc.c.RootIndex; // Save
                cc.c.Save();
                // PlusExpr
                Fragment<Token> MF20=cc.c.CreateFragment();
                MF18=this.AsDataType(in MF20);
                if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(MF18))
                {
                    cc.c.Rollback(); // Backtracking
                }
                else
                {
                    cc.c.Sync(); // Sync
                    cc.c.Commit(); // Commit
                    MF19=MF18;
                    goto MλL12;
                }
            }
            cc.c.Reset(MλP); // Reset
            goto MλL13;
            MλL12:;
            cc.c.SyncParent();
            return MF19;
            MλL13:;
            // MF21 will hold whichever of the two direction keywords matched; MF23 holds the
            // optional trailing clause and is null until NullsFirstLast succeeds.
            Token MF21=null;
            SqlNullsFirstLast MF22=null;
            SqlNullsFirstLast MF23=null;
            // Snapshot of MF23 used by the optional fallback to restore the local after a failed
            // NullsFirstLast attempt.
            SqlNullsFirstLast Mλ_8=MF23;
            if(!s.MλAlloc(ref cc)) // Alloc
            {
                // If no cursor can be allocated, the code resets and moves on to the next
                // alternative.
                goto MλL17;
            }
            MλP=cc.c.RootIndex; // Save
            // If no token is left, control jumps to the Reset without calling Save, so there is
            // nothing to roll back.
            if(!cc.c.MoveNext())
            {
                goto MλL17;
            }
            cc.c.Save(); // Save
            // Clears the value-2 bit so the DESC retry may run once: with MλM at 0, 0 & 0xfffffffd
            // stays 0.
            MλM&=0xfffffffd; // Mark
            bool Mλ_9=false;
            // A null token leaves Mλ_9 false, so it is treated as a mismatch and reported to
            // MλFailed.
            if(!(cc.c.Value is null))
            {
                Mλ_9=(cc.c.Value).MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ASC,this,default(RObjectType));
            }
            // On an ASC mismatch the error block below tests the same current token against DESC;
            // no MoveNext happens in between.
            if(!Mλ_9){
                this.MλFailed(cc.c.Value);
                goto MλL16;
            }
            this.MλMatched(cc.c.Value);
            // Both a matched ASC and a matched DESC continue from here, so the rest of the
            // alternative is shared by the two keywords.
            MλL14:;
            MF21=cc.c.Value; // Commit
            cc.c.Save(); // Save
            // Clears the value-1 bit so the optional fallback below can fire once for this
            // keyword.
            MλM&=0xfffffffe; // Mark
            // Takes the snapshot just before the attempt, so the fallback at the optional block
            // restores MF23 to this value, which is still null here.
            Mλ_8=MF23;
            cc.c.Save();
            // OptionalExpr
            Fragment<Token> MF24=cc.c.CreateFragment();
            // NullsFirstLast is optional: its success returns with MF23 set, its failure falls
            // into the optional block instead of failing the alternative.
            MF22=this.NullsFirstLast(ref MF24);
            if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(MF22))
            {
                cc.c.Rollback(); // Backtracking
            }
            else
            {
                cc.c.Sync(); // Sync
                cc.c.Commit(); // Commit
                MF23=MF22;
                goto MλL18;
            }
            MλL15:;
            // Optional
            if((MλM & 1)==0)
            {
                MλM|=1;
                cc.c.Restore();
                MF23=Mλ_8; // Refresh locals
                goto MλL18;
            }
            cc.c.Rollback(); cc.c.Restore(); // Backtracking
            MλL16:;
            // Error block
            if((MλM & 2)==0)
            {
                MλM|=2; // Error check has been consumed
                bool Mλ_10=false;
                if(!(cc.c.Value is null))
                {
                    Mλ_10=(cc.c.Value).MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._DESC,this,default(RObjectType));
                }
                // A DESC match reuses the ASC path from MλL14, so MF21 becomes the DESC token and
                // NullsFirstLast is tried next.
                if(Mλ_10){
                    this.MλMatched(cc.c.Value);
                    goto MλL14;
                }
                this.MλFailed(cc.c.Value);
            }
            // Reached when the token is neither ASC nor DESC: the Save from before the keyword
            // test is rolled back, then the cursor is reset to MλP.
            cc.c.Rollback();
            MλL17:;
            cc.c.Reset(MλP); // Reset
            goto MλL19;
            MλL18:;
            cc.c.SyncParent();
            // MF23 is null here whenever the optional clause was absent, so
            // CreateDirectionPostArgument must accept a missing NULLS part.
            return CreateDirectionPostArgument(ToAscDescKeyword(MF21), MF23);
            MλL19:;
            TdUsingNameValues MF29=null;
            TdUsingNameValues MF30=null;
            SqlExpr MF25=null;
            SqlExpr MF26=null;
            // Needs UsingNameValues followed by a UnaryExpression; only when both succeed does
            // control reach MλL20.
            if(s.MλAlloc(ref cc)) { // Alloc
                MλP=cc.c.RootIndex; // Save
                cc.c.Save();
                // PlusExpr
                Fragment<Token> MF31=cc.c.CreateFragment();
                MF29=UsingNameValues(in MF31);
                if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(MF29))
                {
                    cc.c.Rollback(); // Backtracking
                }
                else
                {
                    cc.c.Sync(); // Sync
                    cc.c.Commit(); // Commit
                    MF30=MF29;
                    cc.c.Save();
                    // PlusExpr
                    Fragment<Token> MF32=cc.c.CreateFragment();
                    // If this second part fails, control leaves both nested blocks and reaches
                    // Reset(MλP), the index taken before UsingNameValues, so nothing is returned
                    // from this alternative even though the first part was committed.
                    MF25=this.UnaryExpression(ref MF32);
                    if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(MF25))
                    {
                        cc.c.Rollback(); // Backtracking
                    }
                    else
                    {
                        cc.c.Sync(); // Sync
                        cc.c.Commit(); // Commit
                        MF26=MF25;
                        goto MλL20;
                    }
                }
            }
            cc.c.Reset(MλP); // Reset
            goto MλL21;
            MλL20:;
            cc.c.SyncParent();
            // MF30 and MF26 are both set on this path, because the label is reached only after
            // both sub-rules pass MλIsFail.
            return CreateUsingNameValuesPostArgument(MF30, MF26);
            MλL21:;
            SqlXmlPassingClause MF33=null;
            SqlXmlPassingClause MF34=null;
            if(s.MλAlloc(ref cc)) { // Alloc
                MλP=cc.c.RootIndex; // Save
                cc.c.Save();
                // PlusExpr
                Fragment<Token> MF35=cc.c.CreateFragment();
                // XmlPassingClause takes its fragment by ref, like IntervalQualifier and
                // UnaryExpression.
                MF33=this.XmlPassingClause(ref MF35);
                if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(MF33))
                {
                    cc.c.Rollback(); // Backtracking
                }
                else
                {
                    cc.c.Sync(); // Sync
                    cc.c.Commit(); // Commit
                    MF34=MF33;
                    goto MλL22;
                }
            }
            cc.c.Reset(MλP); // Reset
            goto MλL23;
            MλL22:;
            cc.c.SyncParent();
            return MF34;
            MλL23:;
            TdOnEmpty MF36=null;
            TdOnEmpty MF37=null;
            if(s.MλAlloc(ref cc)) { // Alloc
                MλP=cc.c.RootIndex; // Save
                cc.c.Save();
                // PlusExpr
                Fragment<Token> MF38=cc.c.CreateFragment();
                MF36=this.OnEmpty(in MF38);
                if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(MF36))
                {
                    cc.c.Rollback(); // Backtracking
                }
                else
                {
                    cc.c.Sync(); // Sync
                    cc.c.Commit(); // Commit
                    MF37=MF36;
                    goto MλL24;
                }
            }
            cc.c.Reset(MλP); // Reset
            goto MλL25;
            MλL24:;
            cc.c.SyncParent();
            return MF37;
            MλL25:;
            TdEncodingXml MF39=null;
            TdEncodingXml MF40=null;
            if(s.MλAlloc(ref cc)) { // Alloc
                MλP=cc.c.RootIndex; // Save
                cc.c.Save();
                // PlusExpr
                Fragment<Token> MF41=cc.c.CreateFragment();
                MF39=this.EncodingXml(in MF41);
                if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(MF39))
                {
                    cc.c.Rollback(); // Backtracking
                }
                else
                {
                    cc.c.Sync(); // Sync
                    cc.c.Commit(); // Commit
                    MF40=MF39;
                    goto MλL26;
                }
            }
            cc.c.Reset(MλP); // Reset
            goto MλL27;
            MλL26:;
            cc.c.SyncParent();
            return MF40;
            MλL27:;
            TdWithNoBom MF42=null;
            TdWithNoBom MF43=null;
            if(s.MλAlloc(ref cc)) { // Alloc
                MλP=cc.c.RootIndex; // Save
                cc.c.Save();
                // PlusExpr
                Fragment<Token> MF44=cc.c.CreateFragment();
                MF42=this.WithNoBom(in MF44);
                if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(MF42))
                {
                    cc.c.Rollback(); // Backtracking
                }
                else
                {
                    cc.c.Sync(); // Sync
                    cc.c.Commit(); // Commit
                    MF43=MF42;
                    goto MλL28;
                }
            }
            cc.c.Reset(MλP); // Reset
            goto MλL29;
            MλL28:;
            cc.c.SyncParent();
            return MF43;
            MλL29:;
            TdVersionChar MF45=null;
            TdVersionChar MF46=null;
            if(s.MλAlloc(ref cc)) { // Alloc
                MλP=cc.c.RootIndex; // Save
                cc.c.Save();
                // PlusExpr
                Fragment<Token> MF47=cc.c.CreateFragment();
                MF45=this.VersionChar(in MF47);
                if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(MF45))
                {
                    cc.c.Rollback(); // Backtracking
                }
                else
                {
                    cc.c.Sync(); // Sync
                    cc.c.Commit(); // Commit
                    MF46=MF45;
                    goto MλL30;
                }
            }
            cc.c.Reset(MλP); // Reset
            goto MλL31;
            MλL30:;
            cc.c.SyncParent();
            return MF46;
            MλL31:;
            TdXmlDeclaration MF48=null;
            TdXmlDeclaration MF49=null;
            if(s.MλAlloc(ref cc)) { // Alloc
                MλP=cc.c.RootIndex; // Save
                cc.c.Save();
                // PlusExpr
                Fragment<Token> MF50=cc.c.CreateFragment();
                MF48=this.XmlDeclaration(in MF50);
                if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(MF48))
                {
                    cc.c.Rollback(); // Backtracking
                }
                else
                {
                    cc.c.Sync(); // Sync
                    cc.c.Commit(); // Commit
                    MF49=MF48;
                    goto MλL32;
                }
            }
            cc.c.Reset(MλP); // Reset
            goto MλL33;
            MλL32:;
            cc.c.SyncParent();
            return MF49;
            MλL33:;
            TdIndent MF51=null;
            TdIndent MF52=null;
            if(s.MλAlloc(ref cc)) { // Alloc
                MλP=cc.c.RootIndex; // Save
                cc.c.Save();
                // PlusExpr
                Fragment<Token> MF53=cc.c.CreateFragment();
                MF51=this.Indent(in MF53);
                if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(MF51))
                {
                    cc.c.Rollback(); // Backtracking
                }
                else
                {
                    cc.c.Sync(); // Sync
                    cc.c.Commit(); // Commit
                    MF52=MF51;
                    goto MλL34;
                }
            }
            cc.c.Reset(MλP); // Reset
            goto MλL35;
            MλL34:;
            cc.c.SyncParent();
            return MF52;
            MλL35:;
            SqlXmlColumns MF54=null;
            SqlXmlColumns MF55=null;
            if(s.MλAlloc(ref cc)) { // Alloc
                MλP=cc.c.RootIndex; // Save
                cc.c.Save();
                // PlusExpr
                Fragment<Token> MF56=cc.c.CreateFragment();
                MF54=this.XmlColumns(ref MF56);
                if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(MF54))
                {
                    cc.c.Rollback(); // Backtracking
                }
                else
                {
                    cc.c.Sync(); // Sync
                    cc.c.Commit(); // Commit
                    MF55=MF54;
                    goto MλL36;
                }
            }
            cc.c.Reset(MλP); // Reset
            goto MλL37;
            MλL36:;
            cc.c.SyncParent();
            return MF55;
            MλL37:;
            TdPreserveOrStrip MF57=null;
            TdPreserveOrStrip MF58=null;
            if(s.MλAlloc(ref cc)) { // Alloc
                MλP=cc.c.RootIndex; // Save
                cc.c.Save();
                // PlusExpr
                Fragment<Token> MF59=cc.c.CreateFragment();
                MF57=this.PreserveOrStrip(in MF59);
                if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(MF57))
                {
                    cc.c.Rollback(); // Backtracking
                }
                else
                {
                    cc.c.Sync(); // Sync
                    cc.c.Commit(); // Commit
                    MF58=MF57;
                    goto MλL38;
                }
            }
            cc.c.Reset(MλP); // Reset
            goto MλL39;
            MλL38:;
            cc.c.SyncParent();
            return MF58;
            MλL39:;
            Token MF60=null;
            // Matches a single token against Tokens._WHITESPACE; there is no Save, so a mismatch
            // needs only MλFailed and the Reset below.
            if(s.MλAlloc(ref cc)) { // Alloc
                MλP=cc.c.RootIndex; // Save
                if(cc.c.MoveNext()){
                    bool Mλ_27=false;
                    if(!(cc.c.Value is null))
                    {
                        Mλ_27=(cc.c.Value).MλMatch<RObjectType>(Tokens._WHITESPACE,this,default(RObjectType));
                    }
                    if(!Mλ_27){
                        this.MλFailed(cc.c.Value);
                    }else{
                        this.MλMatched(cc.c.Value);
                        // The matched token itself becomes the argument's content; no sub-rule
                        // runs after it.
                        MF60=cc.c.Value; // Commit
                        goto MλL40;
                    }
                }
            }
            // Also reached when MoveNext finds no token, so an exhausted fragment simply moves on
            // to the next form.
            cc.c.Reset(MλP); // Backtracking
            goto MλL41;
            MλL40:;
            cc.c.SyncParent();
            // Only this path builds a post-argument from a raw whitespace token.
            return CreateWhitespacePostArgument(MF60);
            MλL41:;
            TdAccordingToXmlSchemaValuePostArgument MF63=null;
            TdAccordingToXmlSchemaValuePostArgument MF64=null;
            if(s.MλAlloc(ref cc)) { // Alloc
                MλP=cc.c.RootIndex; // Save
                cc.c.Save();
                // PlusExpr
                Fragment<Token> MF65=cc.c.CreateFragment();
                // The callee below returns null rather than a node when its keyword sequence does
                // not match, and the MλIsFail test here decides whether that counts as a failure.
                MF63=AccordingToXmlSchemaValuePostArgument(in MF65);
                if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(MF63))
                {
                    cc.c.Rollback(); // Backtracking
                }
                else
                {
                    cc.c.Sync(); // Sync
                    cc.c.Commit(); // Commit
                    MF64=MF63;
                    goto MλL42;
                }
            }
            cc.c.Reset(MλP); // Reset
            goto MλL43;
            MλL42:;
            cc.c.SyncParent();
            return MF64;
            MλL43:;
            Token MF66=null;
            SqlExpr MF69=null;
            SqlExpr MF70=null;
            // Requires the ELEMENT keyword followed by a UnaryExpression; either part failing
            // leads to the same Reset.
            if(s.MλAlloc(ref cc)) { // Alloc
                MλP=cc.c.RootIndex; // Save
                if(cc.c.MoveNext()){
                    bool Mλ_34=false;
                    if(!(cc.c.Value is null))
                    {
                        Mλ_34=(cc.c.Value).MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._ELEMENT,this,default(RObjectType));
                    }
                    if(!Mλ_34){
                        this.MλFailed(cc.c.Value);
                    }else{
                        this.MλMatched(cc.c.Value);
                        MF66=cc.c.Value;
                        // The Save is placed after the keyword, so Rollback on a failed expression
                        // undoes only the expression attempt; the Reset at MλL45 then rewinds past
                        // the keyword as well.
                        cc.c.Save();
                        // PlusExpr
                        Fragment<Token> MF71=cc.c.CreateFragment();
                        MF69=this.UnaryExpression(ref MF71);
                        if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(MF69))
                        {
                            cc.c.Rollback(); // Backtracking
                        }
                        else
                        {
                            cc.c.Sync(); // Sync
                            cc.c.Commit(); // Commit
                            MF70=MF69;
                            goto MλL44;
                        }
                    }
                }
            }
            cc.c.Reset(MλP); // Backtracking
            goto MλL45;
            MλL44:;
            cc.c.SyncParent();
            // MF66 is the ELEMENT token itself and MF70 the expression that followed it.
            return CreateElementExpressionPostArgument(MF66, MF70);
            MλL45:;
            TdNamespaceOrNo MF73=null;
            TdNamespaceOrNo MF74=null;
            if(s.MλAlloc(ref cc)) { // Alloc
                MλP=cc.c.RootIndex; // Save
                cc.c.Save();
                // PlusExpr
                Fragment<Token> MF75=cc.c.CreateFragment();
                // NamespaceOrNo is the last dialect form; if it fails, the base rule is the only
                // option left.
                MF73=this.NamespaceOrNo(in MF75);
                if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(MF73))
                {
                    cc.c.Rollback(); // Backtracking
                }
                else
                {
                    cc.c.Sync(); // Sync
                    cc.c.Commit(); // Commit
                    MF74=MF73;
                    goto MλL46;
                }
            }
            cc.c.Reset(MλP); // Reset
            goto MλL47;
            MλL46:;
            cc.c.SyncParent();
            return MF74;
            MλL47:;
            // Like PostFunction, the fallback gets the untouched s, not a fragment of the cursor.
            return base.PostArgument(in s);
        }
/// <summary>
/// Matches the token sequence ACCORDING, TO, XMLSCHEMA, VALUE and then a full Expression, in that
/// order, each checked only after the previous one matched. Any mismatch, missing token or failed
/// expression sends control to Reset(MλP) and the method returns null. On success the four keyword
/// tokens and the expression are passed to CreateAccordingToXmlSchemaValuePostArgument.
/// </summary>
protected  TdAccordingToXmlSchemaValuePostArgument AccordingToXmlSchemaValuePostArgument(in Fragment<Token> s)
        {
			CursorForFragment<Token> cc=default(CursorForFragment<Token>);
			
            int MλP=0;
			
			Token MF0=null;
            Token MF1=null;
            Token MF2=null;
            Token MF3=null;
            SqlExpr MF4=null;
            // Receives the expression only after it passes MλIsFail, so the value handed to the
            // factory is never a failed result.
            SqlExpr Mλ_0=null;
            if(s.MλAlloc(ref cc)) { // Alloc
                MλP=cc.c.RootIndex; // Save
                // Each MoveNext that returns false drops out of every enclosing block without
                // further checks and ends at the Reset.
                if(cc.c.MoveNext()){
                    bool Mλ_1=false;
                    if(!(cc.c.Value is null))
                    {
                        Mλ_1=(cc.c.Value).MλMatch<RObjectType>(Tokens._ACCORDING,this,default(RObjectType));
                    }
                    if(!Mλ_1){
                        this.MλFailed(cc.c.Value);
                    }else{
                        this.MλMatched(cc.c.Value);
                        MF0=cc.c.Value;
                        if(cc.c.MoveNext()){
                            bool Mλ_2=false;
                            if(!(cc.c.Value is null))
                            {
                                // TO is resolved from the ANSI token set by its full name, while
                                // ACCORDING and XMLSCHEMA use the unqualified Tokens class.
                                Mλ_2=(cc.c.Value).MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._TO_,this,default(RObjectType));
                            }
                            if(!Mλ_2){
                                this.MλFailed(cc.c.Value);
                            }else{
                                this.MλMatched(cc.c.Value);
                                MF1=cc.c.Value;
                                if(cc.c.MoveNext()){
                                    bool Mλ_3=false;
                                    if(!(cc.c.Value is null))
                                    {
                                        Mλ_3=(cc.c.Value).MλMatch<RObjectType>(Tokens._XMLSCHEMA,this,default(RObjectType));
                                    }
                                    if(!Mλ_3){
                                        this.MλFailed(cc.c.Value);
                                    }else{
                                        this.MλMatched(cc.c.Value);
                                        MF2=cc.c.Value;
                                        if(cc.c.MoveNext()){
                                            bool Mλ_4=false;
                                            if(!(cc.c.Value is null))
                                            {
                                                Mλ_4=(cc.c.Value).MλMatch<RObjectType>(Miberia.AnsiSql.Parser.Tokens._VALUE,this,default(RObjectType));
                                            }
                                            if(!Mλ_4){
                                                this.MλFailed(cc.c.Value);
                                            }else{
                                                this.MλMatched(cc.c.Value);
                                                MF3=cc.c.Value;
                                                // The only Save in this method sits just before the
                                                // expression, so Rollback covers the expression
                                                // alone and the Reset below handles the keywords.
                                                cc.c.Save();
                                                // PlusExpr
                                                Fragment<Token> MF5=cc.c.CreateFragment();
                                                // Parses a full Expression here, where the ELEMENT
                                                // and USING alternatives use UnaryExpression.
                                                MF4=this.Expression(ref MF5);
                                                if(FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail(MF4))
                                                {
                                                    cc.c.Rollback(); // Backtracking
                                                }
                                                else
                                                {
                                                    cc.c.Sync(); // Sync
                                                    cc.c.Commit(); // Commit
                                                    Mλ_0=MF4;
                                                    goto MλL0;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Shared exit for every failed step, including a failed allocation, so the caller's
            // input is left at MλP.
            cc.c.Reset(MλP); // Backtracking
            goto MλL1;
            MλL0:;
            cc.c.SyncParent();
            // All five values are set on this path because MλL0 is reached only from the innermost
            // success branch.
            return CreateAccordingToXmlSchemaValuePostArgument(MF0, MF1, MF2, MF3, Mλ_0);
            MλL1:;
            // Null is the only failure value this method returns; callers test it with MλIsFail.
            return null;
        }
}
}
