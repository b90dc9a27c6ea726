/*
 * Recognizes Python assignment statements and their right-hand sides in a token fragment and
 * builds AST nodes through the matching Create* factories. Assignment tries AssignName,
 * AssignSingle, AssignSingleSubs, AssignStar and AssignAugAssign in that order and returns the
 * first result that is not a failure. AnnotatedRhs likewise chooses between AnnotatedYield and
 * AnnotatedStars. Each rule follows one protocol: allocate a cursor over the incoming fragment,
 * record its RootIndex, wrap each sub-rule call in Save and then either Rollback on failure or
 * Sync plus Commit on success, and on overall failure Reset to the recorded index and return null.
 * Each success path calls SyncParent before the node is returned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;

using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using AST = Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.Parser
{
	public partial class PythonParser : BaseParser<AST.PySource>
	{
#pragma warning disable CS0168, CS0219

#line 1 "starparser.cs"
#line 1 "StarCrossParser.star"

    /// <summary>
    /// Matches one SEMICOLON token and wraps it with CreateSemiColon. It returns null when no
    /// cursor can be allocated, when the fragment has no next token, when that token is null, or
    /// when its kind differs. The method has a single alternative, so nothing here backtracks
    /// beyond resetting to the start index.
    /// </summary>
    private global::Snowflake.SnowConvert.Python.AST.PySemiColon SemiColon(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
    {
        // Starts as default and is filled by MλAlloc. The nested c.c member does all of the
        // movement and checkpointing below.
        global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
        // Start position of the attempt. The failure path resets to it after MoveNext has
        // advanced, so the caller can retry from the same token.
        int x1 = 0;
        /*alternatives*/
        /*alternative SemiColon$*/
            global::Zenletia.Parsers.Coco.Token A1 = null;
            // The token test runs only when MλAlloc supplies a cursor for s.
            if ((s.MλAlloc(ref c)))
            {
                x1 = c.c.RootIndex;
                /*check*/
                if ((c.c.MoveNext()))
                {
                    bool λ1;
                    // A null token is treated as a mismatch and still goes to MλFailed, with a
                    // null argument. In AssignName, AssignSingle and AssignSingleSubs a null token
                    // instead exits without calling MλFailed.
                    if (((c.c.Value) == (default(global::Zenletia.Parsers.Coco.Token))))
                    {
                        λ1 = (false);
                    }
                    else
                    {
                        λ1 = (c.c.Value).MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Snowflake.SnowConvert.Python.Parser.Tokens.SEMICOLON, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    }
                    // Each token test is reported to the parser: MλFailed on a mismatch, MλMatched
                    // on a match. The token is kept in A1 only when it matched.
                    if ((!(λ1)))
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        A1 = (c.c.Value);
                        // Jumps past the Reset to the success block, so the consumed semicolon
                        // stays consumed.
                        goto λ4;
                    }
                }
            }
            // Reached on every failure, including an empty fragment. It rewinds to the index saved
            // in x1 before the method returns null.
            c.c.Reset(x1);
            goto λ2;
            λ4:
            {
                // SyncParent runs before the node is built, the same as on every success exit in
                // these rules.
                c.c.SyncParent();
                return CreateSemiColon(A1);
            }
            λ2:	/*failed alternative SemiColon$*/
        return null;
    }

#line 121 "PythonParser.cs"
#pragma warning restore CS0168, CS0219    

#pragma warning disable CS0168, CS0219

#line 1 "starparser.cs"
#line 1 "StarCrossParser.star"

    /// <summary>
    /// Ordered choice among five assignment forms. Each alternative is tried only after the
    /// previous one failed and its cursor was Reset to the recorded start. The first non-failing
    /// sub-result is returned unwrapped, so its runtime type tells the caller which form matched.
    /// Example: if AssignName fails and AssignSingle succeeds, AssignSingleSubs, AssignStar and
    /// AssignAugAssign are never called. Reordering the alternatives changes which node is produced
    /// when more than one form could match. The method returns null only after all five fail.
    /// </summary>
    private global::Snowflake.SnowConvert.Python.AST.PyAssignment Assignment(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
    {
        global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
        // Start index. It is overwritten by each alternative with the RootIndex of its own freshly
        // allocated cursor.
        int x1 = 0;
        /*alternatives*/
        /*alternative Assignment$/AssignName*/
            global::Snowflake.SnowConvert.Python.AST.PyAssignName A1 = default(global::Snowflake.SnowConvert.Python.AST.PyAssignName), A2 = default(global::Snowflake.SnowConvert.Python.AST.PyAssignName);
            // First alternative. If no cursor can be allocated, control goes to the Reset and on
            // to the next alternative.
            if ((s.MλAlloc(ref c)))
            {
                x1 = c.c.RootIndex;
                /*check*/
                c.c.Save();
                /*sliced*/
                {
                    // The sub-rule reads from a fragment created at the cursor's current position
                    // instead of from s directly.
                    global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f3 = c.c.CreateFragment();
                    A1 = this.AssignName(in f3);
                }
                // On failure, Rollback discards the checkpoint taken by Save, and control falls
                // through to the Reset and the next alternative.
                if ((global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyAssignName>(A1)))
                    c.c.Rollback();
                else
                {
                    // On success, Sync brings the cursor in line with what the sub-rule consumed,
                    // and Commit drops the checkpoint that Save pushed. This same three-step
                    // pattern wraps every sub-rule call in this document.
                    c.c.Sync();
                    c.c.Commit();
                    A2 = (A1);
                    goto λ5;
                }
            }
            c.c.Reset(x1);
            // Jumps over the success block to the label where the next alternative begins.
            goto λ57;
            λ5:
            {
                c.c.SyncParent();
                return (A2);
            }
            λ57:	/*failed alternative Assignment$/AssignName*/
            /*alternative Assignment$/AssignSingle*/
            global::Snowflake.SnowConvert.Python.AST.PyAssignSingle A3 = default(global::Snowflake.SnowConvert.Python.AST.PyAssignSingle), A4 = default(global::Snowflake.SnowConvert.Python.AST.PyAssignSingle);
            // Second alternative, reached only when AssignName failed. It repeats the same
            // allocate, slice, test and commit steps with AssignSingle.
            if ((s.MλAlloc(ref c)))
            {
                x1 = c.c.RootIndex;
                /*check*/
                c.c.Save();
                /*sliced*/
                {
                    global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f3 = c.c.CreateFragment();
                    A3 = this.AssignSingle(in f3);
                }
                if ((global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyAssignSingle>(A3)))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    A4 = (A3);
                    goto λ10;
                }
            }
            c.c.Reset(x1);
            goto λ58;
            λ10:
            {
                c.c.SyncParent();
                return (A4);
            }
            λ58:	/*failed alternative Assignment$/AssignSingle*/
            /*alternative Assignment$/AssignSingleSubs*/
            global::Snowflake.SnowConvert.Python.AST.PyAssignSingleSubs A5 = default(global::Snowflake.SnowConvert.Python.AST.PyAssignSingleSubs), A6 = default(global::Snowflake.SnowConvert.Python.AST.PyAssignSingleSubs);
            // Third alternative, AssignSingleSubs, tried after both AssignName and AssignSingle
            // failed.
            if ((s.MλAlloc(ref c)))
            {
                x1 = c.c.RootIndex;
                /*check*/
                c.c.Save();
                /*sliced*/
                {
                    global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f3 = c.c.CreateFragment();
                    A5 = this.AssignSingleSubs(in f3);
                }
                if ((global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyAssignSingleSubs>(A5)))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    A6 = (A5);
                    goto λ15;
                }
            }
            c.c.Reset(x1);
            goto λ59;
            λ15:
            {
                c.c.SyncParent();
                return (A6);
            }
            λ59:	/*failed alternative Assignment$/AssignSingleSubs*/
            /*alternative Assignment$/AssignStar*/
            global::Snowflake.SnowConvert.Python.AST.PyAssignStar A7 = default(global::Snowflake.SnowConvert.Python.AST.PyAssignStar), A8 = default(global::Snowflake.SnowConvert.Python.AST.PyAssignStar);
            // Fourth alternative, AssignStar. Its rule also requires the StopIfMatchToken check to
            // pass after its right-hand side.
            if ((s.MλAlloc(ref c)))
            {
                x1 = c.c.RootIndex;
                /*check*/
                c.c.Save();
                /*sliced*/
                {
                    global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f3 = c.c.CreateFragment();
                    A7 = this.AssignStar(in f3);
                }
                if ((global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyAssignStar>(A7)))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    A8 = (A7);
                    goto λ20;
                }
            }
            c.c.Reset(x1);
            goto λ60;
            λ20:
            {
                c.c.SyncParent();
                return (A8);
            }
            λ60:	/*failed alternative Assignment$/AssignStar*/
            /*alternative Assignment$/AssignAugAssign*/
            global::Snowflake.SnowConvert.Python.AST.PyAssignAugAssign A9 = default(global::Snowflake.SnowConvert.Python.AST.PyAssignAugAssign), A10 = default(global::Snowflake.SnowConvert.Python.AST.PyAssignAugAssign);
            // Last alternative, AssignAugAssign. Input that an earlier alternative already accepts
            // never reaches it.
            if ((s.MλAlloc(ref c)))
            {
                x1 = c.c.RootIndex;
                /*check*/
                c.c.Save();
                /*sliced*/
                {
                    global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f3 = c.c.CreateFragment();
                    A9 = this.AssignAugAssign(in f3);
                }
                if ((global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyAssignAugAssign>(A9)))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    A10 = (A9);
                    goto λ25;
                }
            }
            c.c.Reset(x1);
            goto λ61;
            λ25:
            {
                c.c.SyncParent();
                return (A10);
            }
            // All five alternatives failed, and each has already reset its cursor.
            λ61:	/*failed alternative Assignment$/AssignAugAssign*/
        return null;
    }

#line 197 "PythonParser.cs"
#pragma warning restore CS0168, CS0219    

#pragma warning disable CS0168, CS0219

#line 1 "starparser.cs"
#line 1 "StarCrossParser.star"

    /// <summary>
    /// Matches a Name, then a token of kind 55, then a TypeHint, all required, followed by an
    /// optional tail. For the tail it first tries BackSlash followed by AssignAnnotatedRhs. If that
    /// fails, it retries AssignAnnotatedRhs without a BackSlash. If that fails too, it still builds
    /// the node, with both the backslash token and the right-hand side null and the tokens after
    /// the TypeHint left unconsumed. A failure in any required part resets to x2 and returns null.
    /// </summary>
    private global::Snowflake.SnowConvert.Python.AST.PyAssignName AssignName(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
    {
        global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
        // Two-bit state for the optional tail. Bit 0 (value 1) records that the retry without
        // BackSlash has been used, and bit 1 (value 2) records that the empty-tail fallback has
        // been taken. Each bit is set at most once, which limits the tail to three attempts.
        uint x1 = 0u;
        // Start index used by the Reset on the failure path.
        int x2 = 0;
        global::Snowflake.SnowConvert.Python.AST.PyName A1 = default(global::Snowflake.SnowConvert.Python.AST.PyName), A2 = default(global::Snowflake.SnowConvert.Python.AST.PyName);
        global::Zenletia.Parsers.Coco.Token A3 = null;
        global::Snowflake.SnowConvert.Python.AST.PyTypeHint A4 = default(global::Snowflake.SnowConvert.Python.AST.PyTypeHint), A5 = default(global::Snowflake.SnowConvert.Python.AST.PyTypeHint);
        global::Zenletia.Parsers.Coco.Token A6 = null;
        global::Zenletia.Parsers.Coco.Token A7 = null;
        global::Snowflake.SnowConvert.Python.AST.PyAssignAnnotatedRhs A8 = default(global::Snowflake.SnowConvert.Python.AST.PyAssignAnnotatedRhs), A9 = default(global::Snowflake.SnowConvert.Python.AST.PyAssignAnnotatedRhs);
        // x3 and x4 keep the values A7 and A9 had before the tail, which are null here. Each
        // fallback copies them back so that a failed attempt leaves no partial result behind.
        global::Zenletia.Parsers.Coco.Token x3 = A7;
        global::Snowflake.SnowConvert.Python.AST.PyAssignAnnotatedRhs x4 = A9;
        /*alternatives*/
        /*alternative AssignName$Name_TypeHint_BackSlash_AssignAnnotatedRhs/Name*/
            if ((!s.MλAlloc(ref c)))
                goto λ14;
            x2 = c.c.RootIndex;
            /*match*/
            c.c.Save();
            {
                global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f4 = c.c.CreateFragment();
                // Name is required. Its failure goes to λ4, which resets and returns null.
                A1 = (Name(in f4));
            }
            if ((global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyName>(A1)))
            {
                c.c.Rollback();
                goto λ4;
            }
            c.c.Sync();
            c.c.Commit();
            A2 = (A1);
            /*match*/
            if ((!c.c.MoveNext()))
                goto λ4;
            // End of fragment or a null token fails the rule without a call to MλFailed.
            if (((c.c.Value) == (default(global::Zenletia.Parsers.Coco.Token))))
            {
                goto λ4;
            }
            // The token after the name must be of kind 55, the same kind that AssignSingle and
            // AssignSingleSubs require just before their TypeHint.
            if ((!((c.c.Value).MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(55, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))))
            {
                this.MλFailed(c.c.Value);
                goto λ4;
            }
            this.MλMatched(c.c.Value);
            A3 = (c.c.Value);
            /*match*/
            c.c.Save();
            {
                global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f4 = c.c.CreateFragment();
                // TypeHint is required, so a rule body that stops after the kind-55 token does not
                // match.
                A4 = (TypeHint(in f4));
            }
            if ((global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyTypeHint>(A4)))
            {
                c.c.Rollback();
                goto λ4;
            }
            c.c.Sync();
            c.c.Commit();
            A5 = (A4);
            // 4294967293u has every bit set except the value 2, so this line clears bit 1. A9 is
            // saved in x4. The Save that follows is the outer checkpoint for the whole tail, which
            // the later Restore returns to and the later Rollback discards.
            x1 &= 4294967293u;
            x4 = A9;
            /*opt*/
            c.c.Save();
            // 4294967294u clears bit 0, and x3 keeps A7 for the retry. The second Save is a
            // separate checkpoint used only by the BackSlash attempt.
            x1 &= 4294967294u;
            x3 = A7;
            c.c.Save();
            /*sliced*/
            {
                global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f4 = c.c.CreateFragment();
                // If BackSlash fails, its checkpoint is rolled back and control goes straight to
                // λ12, which runs the retry without a backslash.
                A6 = (BackSlash(in f4));
            }
            if ((global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<global::Zenletia.Parsers.Coco.Token>(A6)))
            {
                c.c.Rollback();
                goto λ12;
            }
            c.c.Sync();
            c.c.Commit();
            // The backslash token is recorded before the right-hand side is tried. If the
            // right-hand side then fails, λ12 puts x3 back into A7.
            A7 = (A6);
            /*match*/
            λ11:
            c.c.Save();
            /*sliced*/
            {
                global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f4 = c.c.CreateFragment();
                // This call runs after a matched BackSlash and again, through λ11, on the retry
                // without one. Success jumps to λ7 and builds the node.
                A8 = (AssignAnnotatedRhs(in f4));
            }
            if ((global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyAssignAnnotatedRhs>(A8)))
                c.c.Rollback();
            else
            {
                c.c.Sync();
                c.c.Commit();
                A9 = (A8);
                goto λ7;
            }
            // Fallback ladder. Example: for a name, the kind-55 token, a type hint, then EQUAL and
            // a right-hand side with no backslash, BackSlash fails, bit 0 is set, Restore returns
            // to the outer checkpoint, A7 is set back to null, and AssignAnnotatedRhs then matches
            // starting at the EQUAL token.
            λ12:
            /*opt*/
            if ((((int)(x1)) & 1) == 0)
            {
                // Setting bit 0 before the jump ensures the retry without BackSlash runs only
                // once. A second failure drops to the Rollback below.
                x1 |= 1u;
                c.c.Restore();
                A7 = (x3);
                goto λ11;
            }
            /*default rollback / check*/
            c.c.Rollback();
            /*match*/
            if ((((int)(x1)) & 2) == 0)
            {
                // Both tail attempts have failed and the outer checkpoint has been rolled back.
                // Bit 1 lets the node be built once with A9 restored from x4, so the rule still
                // succeeds without a right-hand side.
                x1 |= 2u;
                A9 = (x4);
                goto λ7;
            }
            // Reached when a required part fails. It rewinds to x2 and leaves through λ13 with
            // null.
            λ4:
            c.c.Reset(x2);
            goto λ13;
            λ14:
            if ((((int)(x1)) & 2) != 0)
                goto λ4;
            goto λ12;
            λ7:
            {
                c.c.SyncParent();
                // A7 (the backslash token) and A9 (the right-hand side) may each be null,
                // depending on which rung of the tail ladder succeeded.
                return CreateAssignName(A2, A3, A5, A7, A9);
            }
            λ13:	/*failed alternative AssignName$Name_TypeHint_BackSlash_AssignAnnotatedRhs/Name*/
        return null;
    }

#line 333 "PythonParser.cs"
#pragma warning restore CS0168, CS0219    

#pragma warning disable CS0168, CS0219

#line 1 "starparser.cs"
#line 1 "StarCrossParser.star"

    /// <summary>
    /// Matches a token of kind 61, a SingleTarget, a token of kind 62, a token of kind 55 and a
    /// TypeHint, all required, then an optional AssignAnnotatedRhs. A failure in any required part
    /// goes to λ7, which resets to x2 and returns null. A missing right-hand side still yields a
    /// node, with A9 null.
    /// </summary>
    private global::Snowflake.SnowConvert.Python.AST.PyAssignSingle AssignSingle(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
    {
        global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
        // Bit 0 records that the fallback for a missing right-hand side has been used.
        uint x1 = 0u;
        int x2 = 0;
        /*alternatives*/
        /*alternative AssignSingle$Equal_SingleTarget_Column_TypeHint_AssignAnnotatedRhs/Equal_SingleTarget_Column_TypeHint_AssignAnnotatedRhs*/
            global::Zenletia.Parsers.Coco.Token A1 = default(global::Zenletia.Parsers.Coco.Token);
            global::Snowflake.SnowConvert.Python.AST.PySingleTarget A2 = default(global::Snowflake.SnowConvert.Python.AST.PySingleTarget), A3 = default(global::Snowflake.SnowConvert.Python.AST.PySingleTarget);
            global::Zenletia.Parsers.Coco.Token A4 = default(global::Zenletia.Parsers.Coco.Token), A5 = default(global::Zenletia.Parsers.Coco.Token);
            global::Snowflake.SnowConvert.Python.AST.PyTypeHint A6 = default(global::Snowflake.SnowConvert.Python.AST.PyTypeHint), A7 = default(global::Snowflake.SnowConvert.Python.AST.PyTypeHint);
            global::Snowflake.SnowConvert.Python.AST.PyAssignAnnotatedRhs A8 = default(global::Snowflake.SnowConvert.Python.AST.PyAssignAnnotatedRhs), A9 = default(global::Snowflake.SnowConvert.Python.AST.PyAssignAnnotatedRhs);
            // Holds A9's value from before the optional part (null) so the fallback can put it
            // back.
            global::Snowflake.SnowConvert.Python.AST.PyAssignAnnotatedRhs x3 = A9;
            if ((s.MλAlloc(ref c)))
            {
                x2 = c.c.RootIndex;
                /*match*/
                if ((!c.c.MoveNext()))
                    goto λ7;
                if (((c.c.Value) == (default(global::Zenletia.Parsers.Coco.Token))))
                {
                    goto λ7;
                }
                // The opening token must be of kind 61. A mismatch is reported through MλFailed
                // before the rule fails.
                if ((!((c.c.Value).MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(61, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))))
                {
                    this.MλFailed(c.c.Value);
                    goto λ7;
                }
                this.MλMatched(c.c.Value);
                A1 = (c.c.Value);
                /*match*/
                c.c.Save();
                {
                    global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f5 = c.c.CreateFragment();
                    // The target follows the opening token directly and must match for the rule to
                    // go on.
                    A2 = (SingleTarget(in f5));
                }
                if ((global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PySingleTarget>(A2)))
                {
                    c.c.Rollback();
                    goto λ7;
                }
                c.c.Sync();
                c.c.Commit();
                A3 = (A2);
                /*match*/
                if ((!c.c.MoveNext()))
                    goto λ7;
                if (((c.c.Value) == (default(global::Zenletia.Parsers.Coco.Token))))
                {
                    goto λ7;
                }
                // A token of kind 62 must close the target before the kind-55 token.
                if ((!((c.c.Value).MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(62, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))))
                {
                    this.MλFailed(c.c.Value);
                    goto λ7;
                }
                this.MλMatched(c.c.Value);
                A4 = (c.c.Value);
                /*match*/
                if ((!c.c.MoveNext()))
                    goto λ7;
                if (((c.c.Value) == (default(global::Zenletia.Parsers.Coco.Token))))
                {
                    goto λ7;
                }
                if ((!((c.c.Value).MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(55, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))))
                {
                    this.MλFailed(c.c.Value);
                    goto λ7;
                }
                this.MλMatched(c.c.Value);
                A5 = (c.c.Value);
                /*match*/
                c.c.Save();
                {
                    global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f5 = c.c.CreateFragment();
                    // TypeHint is the last required part, and everything matched up to here is
                    // committed.
                    A6 = (TypeHint(in f5));
                }
                if ((global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyTypeHint>(A6)))
                {
                    c.c.Rollback();
                    goto λ7;
                }
                c.c.Sync();
                c.c.Commit();
                A7 = (A6);
                // Outer checkpoint for the optional right-hand side, taken before bit 0 is
                // cleared. The Save just after it belongs to the AssignAnnotatedRhs attempt
                // itself.
                c.c.Save();
                x1 &= 4294967294u;
                x3 = A9;
                /*match*/
                c.c.Save();
                {
                    global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f5 = c.c.CreateFragment();
                    // Optional right-hand side. Success jumps to λ3 with A9 set. Failure rolls
                    // back its own checkpoint and leaves the block.
                    A8 = (AssignAnnotatedRhs(in f5));
                }
                if ((global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyAssignAnnotatedRhs>(A8)))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    A9 = (A8);
                    goto λ3;
                }
            }
            // The right-hand side is absent or does not match. Bit 0 is set, Restore returns to
            // the checkpoint before the optional part, A9 is reset from x3, and the node is still
            // built. Example: if the token after the type hint is not EQUAL, the result has a null
            // right-hand side and that token is left for the caller.
            if ((((int)(x1)) & 1) == 0)
            {
                x1 |= 1u;
                c.c.Restore();
                A9 = (x3);
                goto λ3;
            }
            /*default rollback*/
            c.c.Rollback();
            // Landing point for any failure in the required parts. It resets and skips the success
            // block.
            λ7:	/*failed alternative AssignSingle$Equal_SingleTarget_Column_TypeHint_AssignAnnotatedRhs/Equal_SingleTarget_Column_TypeHint_AssignAnnotatedRhs*/
            c.c.Reset(x2);
            goto λ5;
            λ3:
            {
                c.c.SyncParent();
                // CreateAssignSingle gets the three matched tokens, the target and the type hint.
                // A9 is null when the optional right-hand side was absent.
                return CreateAssignSingle(A1, A3, A4, A5, A7, A9);
            }
            λ5:
        return null;
    }

#line 468 "PythonParser.cs"
#pragma warning restore CS0168, CS0219    

#pragma warning disable CS0168, CS0219

#line 1 "starparser.cs"
#line 1 "StarCrossParser.star"

    /// <summary>
    /// Same shape as AssignSingle but without the surrounding kind-61 and kind-62 tokens. It
    /// matches a SingleSubscriptAttributeTarget, a token of kind 55 and a TypeHint, all required,
    /// then an optional AssignAnnotatedRhs. A required failure goes to λ3, resets to x2 and returns
    /// null.
    /// </summary>
    private global::Snowflake.SnowConvert.Python.AST.PyAssignSingleSubs AssignSingleSubs(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
    {
        global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
        // Bit 0 records that the fallback for a missing right-hand side has been used.
        uint x1 = 0u;
        int x2 = 0;
        /*alternatives*/
        /*alternative AssignSingleSubs$SingleSubscriptAttributeTarget_Column_TypeHint_AssignAnnotatedRhs/SingleSubscriptAttributeTarget_Column_TypeHint_AssignAnnotatedRhs*/
            global::Snowflake.SnowConvert.Python.AST.PySingleSubscriptAttributeTarget A1 = default(global::Snowflake.SnowConvert.Python.AST.PySingleSubscriptAttributeTarget), A2 = default(global::Snowflake.SnowConvert.Python.AST.PySingleSubscriptAttributeTarget);
            global::Zenletia.Parsers.Coco.Token A3 = default(global::Zenletia.Parsers.Coco.Token);
            global::Snowflake.SnowConvert.Python.AST.PyTypeHint A4 = default(global::Snowflake.SnowConvert.Python.AST.PyTypeHint), A5 = default(global::Snowflake.SnowConvert.Python.AST.PyTypeHint);
            global::Snowflake.SnowConvert.Python.AST.PyAssignAnnotatedRhs A6 = default(global::Snowflake.SnowConvert.Python.AST.PyAssignAnnotatedRhs), A7 = default(global::Snowflake.SnowConvert.Python.AST.PyAssignAnnotatedRhs);
            global::Snowflake.SnowConvert.Python.AST.PyAssignAnnotatedRhs x3 = A7;
            if ((s.MλAlloc(ref c)))
            {
                x2 = c.c.RootIndex;
                /*match*/
                c.c.Save();
                {
                    global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f5 = c.c.CreateFragment();
                    A1 = (SingleSubscriptAttributeTarget(in f5));
                }
                if ((global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PySingleSubscriptAttributeTarget>(A1)))
                {
                    c.c.Rollback();
                    goto λ3;
                }
                c.c.Sync();
                c.c.Commit();
                A2 = (A1);
                /*match*/
                if ((!c.c.MoveNext()))
                    goto λ3;
                if (((c.c.Value) == (default(global::Zenletia.Parsers.Coco.Token))))
                {
                    goto λ3;
                }
                // The kind-55 token must directly follow the subscript or attribute target.
                if ((!((c.c.Value).MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(55, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType)))))
                {
                    this.MλFailed(c.c.Value);
                    goto λ3;
                }
                this.MλMatched(c.c.Value);
                A3 = (c.c.Value);
                /*match*/
                c.c.Save();
                {
                    global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f5 = c.c.CreateFragment();
                    A4 = (TypeHint(in f5));
                }
                if ((global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyTypeHint>(A4)))
                {
                    c.c.Rollback();
                    goto λ3;
                }
                c.c.Sync();
                c.c.Commit();
                A5 = (A4);
                // Outer checkpoint for the optional right-hand side. The inner Save below is taken
                // by the AssignAnnotatedRhs attempt.
                c.c.Save();
                x1 &= 4294967294u;
                x3 = A7;
                /*match*/
                c.c.Save();
                {
                    global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f5 = c.c.CreateFragment();
                    A6 = (AssignAnnotatedRhs(in f5));
                }
                if ((global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyAssignAnnotatedRhs>(A6)))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    A7 = (A6);
                    goto λ1;
                }
            }
            // Missing right-hand side: Restore returns to the outer checkpoint and A7 goes back to
            // null from x3, so the node is built without it.
            if ((((int)(x1)) & 1) == 0)
            {
                x1 |= 1u;
                c.c.Restore();
                A7 = (x3);
                goto λ1;
            }
            /*default rollback*/
            c.c.Rollback();
            λ3:	/*failed alternative AssignSingleSubs$SingleSubscriptAttributeTarget_Column_TypeHint_AssignAnnotatedRhs/SingleSubscriptAttributeTarget_Column_TypeHint_AssignAnnotatedRhs*/
            c.c.Reset(x2);
            goto λ5;
            λ1:
            {
                c.c.SyncParent();
                // A7 is null when no right-hand side matched.
                return CreateAssignSingleSubs(A2, A3, A5, A7);
            }
            λ5:
        return null;
    }

#line 567 "PythonParser.cs"
#pragma warning restore CS0168, CS0219    

#pragma warning disable CS0168, CS0219

#line 1 "starparser.cs"
#line 1 "StarCrossParser.star"

    /// <summary>
    /// Matches one or more StarTargetsAssign, collected in order into A3, followed by a required
    /// AnnotatedRhs. The StopIfMatchToken check on token kind 60 must then not report a failure.
    /// Any failure resets to x1 and returns null, even when targets and right-hand side already
    /// matched.
    /// </summary>
    private global::Snowflake.SnowConvert.Python.AST.PyAssignStar AssignStar(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
    {
        global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
        int x1 = 0;
        /*alternatives*/
        /*alternative AssignStar$StarTargets_Assign$_StarTargets_Assign_$Equal_AnnotatedRhs*/
            global::Snowflake.SnowConvert.Python.AST.PyStarTargetsAssign A1 = default(global::Snowflake.SnowConvert.Python.AST.PyStarTargetsAssign), A2 = default(global::Snowflake.SnowConvert.Python.AST.PyStarTargetsAssign);
            // Starts null and is passed by ref to AddBinding. The count expressions below guard
            // against its still being null.
            System.Collections.Generic.IList<global::Snowflake.SnowConvert.Python.AST.PyStarTargetsAssign> A3 = default(System.Collections.Generic.IList<global::Snowflake.SnowConvert.Python.AST.PyStarTargetsAssign>);
            global::Snowflake.SnowConvert.Python.AST.PyStarTargetsAssign A4 = default(global::Snowflake.SnowConvert.Python.AST.PyStarTargetsAssign);
            global::Snowflake.SnowConvert.Python.AST.PyAnnotatedRhs A6 = default(global::Snowflake.SnowConvert.Python.AST.PyAnnotatedRhs), A7 = default(global::Snowflake.SnowConvert.Python.AST.PyAnnotatedRhs);
            // Number of entries in A3 after the latest successful addition, or 0 while A3 is null.
            int x2 = 0;
            if ((s.MλAlloc(ref c)))
            {
                x1 = c.c.RootIndex;
                /*match*/
                c.c.Save();
                {
                    global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f4 = c.c.CreateFragment();
                    // The first StarTargetsAssign is required. If it fails, the rule fails without
                    // running the loop.
                    A1 = (StarTargetsAssign(in f4));
                }
                if ((global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyStarTargetsAssign>(A1)))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    A2 = (A1);
                    global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding<global::Snowflake.SnowConvert.Python.AST.PyStarTargetsAssign, global::Snowflake.SnowConvert.Python.AST.PyStarTargetsAssign>(ref A3, A2);
                    x2 = ((A3) == (default(System.Collections.Generic.IList<global::Snowflake.SnowConvert.Python.AST.PyStarTargetsAssign>))) ? 0 : A3.Count;
                    /*matches$*/
                    while (true)
                    {
                        c.c.Save();
                        /*match*/
                        {
                            global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f5 = c.c.CreateFragment();
                            A4 = (StarTargetsAssign(in f5));
                        }
                        if ((global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyStarTargetsAssign>(A4)))
                        {
                            c.c.Rollback();
                            break;
                        }
                        c.c.Sync();
                        c.c.Commit();
                        global::Zenletia.Matchine.Runtime.MatcherOps.AddBinding<global::Snowflake.SnowConvert.Python.AST.PyStarTargetsAssign, global::Snowflake.SnowConvert.Python.AST.PyStarTargetsAssign>(ref A3, A4);
                        x2 = ((A3) == (default(System.Collections.Generic.IList<global::Snowflake.SnowConvert.Python.AST.PyStarTargetsAssign>))) ? 0 : A3.Count;
                    }
                    // Sets A3's length to x2, the count recorded after the last successful
                    // addition.
                    global::Zenletia.Matchine.Runtime.MatcherOps.SetLength(A3, x2);
                    /*check*/
                    c.c.Save();
                    {
                        global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f4 = c.c.CreateFragment();
                        // The right-hand side is required after the targets. Its failure falls
                        // through to the Reset.
                        A6 = (AnnotatedRhs(in f4));
                    }
                    if ((global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyAnnotatedRhs>(A6)))
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        A7 = (A6);
                        // StopIfMatchToken receives the cursor by ref together with token kind 60.
                        // Only a bool? result that is not a failure lets the node be built.
                        if ((!(global::Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps.MλIsFail<bool>(StopIfMatchToken(ref c.c, 60)))))
                            goto λ8;
                    }
                }
            }
            c.c.Reset(x1);
            goto λ21;
            λ8:
            {
                c.c.SyncParent();
                // A3 keeps the targets in the order they were matched.
                return CreateAssignStar(A3, A7);
            }
            λ21:	/*failed alternative AssignStar$StarTargets_Assign$_StarTargets_Assign_$Equal_AnnotatedRhs*/
        return null;
    }

#line 758 "PythonParser.cs"
#pragma warning restore CS0168, CS0219    

#pragma warning disable CS0168, CS0219

#line 1 "starparser.cs"
#line 1 "StarCrossParser.star"

    /// <summary>
    /// Matches a SingleTarget, an AugAssign and an AnnotatedRhs, each required. The checks are
    /// nested, so a failure at any depth rolls back its own checkpoint and falls out to the single
    /// Reset and null return.
    /// </summary>
    private global::Snowflake.SnowConvert.Python.AST.PyAssignAugAssign AssignAugAssign(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
    {
        global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
        int x1 = 0;
        /*alternatives*/
        /*alternative AssignAugAssign$SingleTarget_AugAssign_AnnotatedRhs/SingleTarget_AugAssign_AnnotatedRhs*/
            global::Snowflake.SnowConvert.Python.AST.PySingleTarget A1 = default(global::Snowflake.SnowConvert.Python.AST.PySingleTarget), A2 = default(global::Snowflake.SnowConvert.Python.AST.PySingleTarget);
            global::Snowflake.SnowConvert.Python.AST.PyAugAssign A3 = default(global::Snowflake.SnowConvert.Python.AST.PyAugAssign), A4 = default(global::Snowflake.SnowConvert.Python.AST.PyAugAssign);
            global::Snowflake.SnowConvert.Python.AST.PyAnnotatedRhs A5 = default(global::Snowflake.SnowConvert.Python.AST.PyAnnotatedRhs), A6 = default(global::Snowflake.SnowConvert.Python.AST.PyAnnotatedRhs);
            if ((s.MλAlloc(ref c)))
            {
                x1 = c.c.RootIndex;
                /*match*/
                c.c.Save();
                {
                    global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f3 = c.c.CreateFragment();
                    // The target is parsed first. If it fails, neither AugAssign nor AnnotatedRhs
                    // is attempted.
                    A1 = (SingleTarget(in f3));
                }
                if ((global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PySingleTarget>(A1)))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    A2 = (A1);
                    /*match*/
                    c.c.Save();
                    {
                        global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f3 = c.c.CreateFragment();
                        // AugAssign is a sub-rule returning a node rather than a single token, so
                        // it goes through the same Save, Rollback or Commit handling as the other
                        // sub-rules.
                        A3 = (AugAssign(in f3));
                    }
                    if ((global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyAugAssign>(A3)))
                        c.c.Rollback();
                    else
                    {
                        c.c.Sync();
                        c.c.Commit();
                        A4 = (A3);
                        /*match*/
                        c.c.Save();
                        {
                            global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f3 = c.c.CreateFragment();
                            // The right-hand side must follow the operator. Without it, the target
                            // and operator already matched are undone by the Reset.
                            A5 = (AnnotatedRhs(in f3));
                        }
                        if ((global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyAnnotatedRhs>(A5)))
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            A6 = (A5);
                            goto λ2;
                        }
                    }
                }
            }
            c.c.Reset(x1);
            goto λ5;
            λ2:
            {
                c.c.SyncParent();
                // Built only after all three parts have matched and been committed.
                return CreateAssignAugAssign(A2, A4, A6);
            }
            λ5:	/*failed alternative AssignAugAssign$SingleTarget_AugAssign_AnnotatedRhs/SingleTarget_AugAssign_AnnotatedRhs*/
        return null;
    }

#line 856 "PythonParser.cs"
#pragma warning restore CS0168, CS0219    

#pragma warning disable CS0168, CS0219

#line 1 "starparser.cs"
#line 1 "StarCrossParser.star"

    /// <summary>
    /// Matches an EQUAL token followed by a required AnnotatedRhs. AssignName, AssignSingle and
    /// AssignSingleSubs use it for their optional tail. If nothing follows the EQUAL token, this
    /// rule fails and those callers fall back to a null right-hand side.
    /// </summary>
    private global::Snowflake.SnowConvert.Python.AST.PyAssignAnnotatedRhs AssignAnnotatedRhs(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
    {
        global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
        int x1 = 0;
        /*alternatives*/
        /*alternative AssignAnnotatedRhs$Equal_AnnotatedRhs/Equal_AnnotatedRhs*/
            global::Zenletia.Parsers.Coco.Token A1 = default(global::Zenletia.Parsers.Coco.Token);
            global::Snowflake.SnowConvert.Python.AST.PyAnnotatedRhs A2 = default(global::Snowflake.SnowConvert.Python.AST.PyAnnotatedRhs), A3 = default(global::Snowflake.SnowConvert.Python.AST.PyAnnotatedRhs);
            if ((s.MλAlloc(ref c)))
            {
                x1 = c.c.RootIndex;
                /*check*/
                if ((c.c.MoveNext()))
                {
                    bool λ2;
                    // As in SemiColon, a null token counts as a mismatch and is reported through
                    // MλFailed.
                    if (((c.c.Value) == (default(global::Zenletia.Parsers.Coco.Token))))
                    {
                        λ2 = (false);
                    }
                    else
                    {
                        λ2 = (c.c.Value).MλMatch<global::Zenletia.Matchine.Runtime.Matcher.RObjectType>(global::Snowflake.SnowConvert.Python.Parser.Tokens.EQUAL, this, default(global::Zenletia.Matchine.Runtime.Matcher.RObjectType));
                    }
                    if ((!(λ2)))
                        this.MλFailed(c.c.Value);
                    else
                    {
                        this.MλMatched(c.c.Value);
                        A1 = (c.c.Value);
                        /*match*/
                        c.c.Save();
                        {
                            global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f3 = c.c.CreateFragment();
                            // Failure here resets to x1, so the EQUAL token matched just before
                            // does not stay consumed.
                            A2 = (AnnotatedRhs(in f3));
                        }
                        if ((global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyAnnotatedRhs>(A2)))
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            A3 = (A2);
                            goto λ4;
                        }
                    }
                }
            }
            c.c.Reset(x1);
            goto λ7;
            λ4:
            {
                c.c.SyncParent();
                // A1 is the EQUAL token itself, kept alongside the parsed right-hand side.
                return CreateAssignAnnotatedRhs(A1, A3);
            }
            λ7:	/*failed alternative AssignAnnotatedRhs$Equal_AnnotatedRhs/Equal_AnnotatedRhs*/
        return null;
    }

#line 955 "PythonParser.cs"
#pragma warning restore CS0168, CS0219    

#pragma warning disable CS0168, CS0219

#line 1 "starparser.cs"
#line 1 "StarCrossParser.star"

    /// <summary>
    /// Ordered choice between AnnotatedYield and AnnotatedStars. The chosen node is returned
    /// unwrapped, with AnnotatedYield tried first. AssignStar, AssignAugAssign and
    /// AssignAnnotatedRhs all get their right-hand side from here, and it returns null when both
    /// alternatives fail.
    /// </summary>
    private global::Snowflake.SnowConvert.Python.AST.PyAnnotatedRhs AnnotatedRhs(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
    {
        global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
        int x1 = 0;
        /*alternatives*/
        /*alternative AnnotatedRhs$AnnotatedYield/AnnotatedYield*/
            global::Snowflake.SnowConvert.Python.AST.PyAnnotatedYield A1 = default(global::Snowflake.SnowConvert.Python.AST.PyAnnotatedYield), A2 = default(global::Snowflake.SnowConvert.Python.AST.PyAnnotatedYield);
            if ((s.MλAlloc(ref c)))
            {
                x1 = c.c.RootIndex;
                /*check*/
                c.c.Save();
                /*sliced*/
                {
                    global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f3 = c.c.CreateFragment();
                    A1 = this.AnnotatedYield(in f3);
                }
                if ((global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyAnnotatedYield>(A1)))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    A2 = (A1);
                    goto λ5;
                }
            }
            c.c.Reset(x1);
            goto λ8;
            λ5:
            {
                c.c.SyncParent();
                return (A2);
            }
            λ8:	/*failed alternative AnnotatedRhs$AnnotatedYield/AnnotatedYield*/
            /*alternative AnnotatedRhs$AnnotatedStars/AnnotatedStars*/
            global::Snowflake.SnowConvert.Python.AST.PyAnnotatedStars A3 = default(global::Snowflake.SnowConvert.Python.AST.PyAnnotatedStars), A4 = default(global::Snowflake.SnowConvert.Python.AST.PyAnnotatedStars);
            // Second alternative, tried only after AnnotatedYield failed and the cursor was reset
            // to the start index.
            if ((s.MλAlloc(ref c)))
            {
                x1 = c.c.RootIndex;
                /*check*/
                c.c.Save();
                /*sliced*/
                {
                    global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f3 = c.c.CreateFragment();
                    A3 = this.AnnotatedStars(in f3);
                }
                if ((global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyAnnotatedStars>(A3)))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    A4 = (A3);
                    goto λ10;
                }
            }
            c.c.Reset(x1);
            goto λ62;
            λ10:
            {
                c.c.SyncParent();
                return (A4);
            }
            λ62:	/*failed alternative AnnotatedRhs$AnnotatedStars/AnnotatedStars*/
        return null;
    }

#line 1039 "PythonParser.cs"
#pragma warning restore CS0168, CS0219    

#pragma warning disable CS0168, CS0219

#line 1 "starparser.cs"
#line 1 "StarCrossParser.star"

    /// <summary>
    /// Wraps a YieldExpr in a PyAnnotatedYield node. It fails exactly when YieldExpr fails, and
    /// then resets to x1 and returns null.
    /// </summary>
    private global::Snowflake.SnowConvert.Python.AST.PyAnnotatedYield AnnotatedYield(in global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> s)
    {
        global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token> c = default(global::Zenletia.Matchine.Runtime.CursorForFragment<global::Zenletia.Parsers.Coco.Token>);
        int x1 = 0;
        /*alternatives*/
        /*alternative AnnotatedYield$YieldExpr/YieldExpr*/
            global::Snowflake.SnowConvert.Python.AST.PyYieldExpr A1 = default(global::Snowflake.SnowConvert.Python.AST.PyYieldExpr), A2 = default(global::Snowflake.SnowConvert.Python.AST.PyYieldExpr);
            if ((s.MλAlloc(ref c)))
            {
                x1 = c.c.RootIndex;
                /*check*/
                c.c.Save();
                /*sliced*/
                {
                    global::Zenletia.Matchine.Runtime.Collections.Fragment<global::Zenletia.Parsers.Coco.Token> f3 = c.c.CreateFragment();
                    A1 = this.YieldExpr(in f3);
                }
                if ((global::Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps.MλIsFail<Snowflake.SnowConvert.Python.AST.PyYieldExpr>(A1)))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    A2 = (A1);
                    goto λ5;
                }
            }
            c.c.Reset(x1);
            goto λ21;
            λ5:
            {
                c.c.SyncParent();
                // Built only after YieldExpr succeeded and its tokens were committed.
                return CreateAnnotatedYield(A2);
            }
            λ21:	/*failed alternative AnnotatedYield$YieldExpr/YieldExpr*/
        return null;
    }

#line 1084 "PythonParser.cs"
#pragma warning restore CS0168, CS0219    
	}
}
