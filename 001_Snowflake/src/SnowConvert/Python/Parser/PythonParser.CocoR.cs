/*
 * Matches Python primary expressions, function calls and backslash line continuations over a token
 * fragment, using ordered alternatives with backtracking. Each rule allocates a cursor from its
 * input fragment and records a root index to reset to when an alternative fails. Each sub-rule
 * gets a child fragment made at the current position: a match is followed by Sync and Commit, a
 * failure by Rollback. An optional element is tried first and, if something later fails, retried
 * as skipped; a bitmask of spent skip branches and a saved copy of the capture drive this. Primary
 * calls FuncCall and BackSlash, FuncCall calls BackSlash and BackSlashNlSeq, and success builds a
 * node through a Create* action while no match returns null.
 */
using System;
using System.Collections.Generic;

using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using AnyTypeButStructMatcherFactory = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using NullableMatcherFactory = Zenletia.Matchine.Runtime.FailTest.Nullable.MatcherOps;
using RuntimeMatcherOps = Zenletia.Matchine.Runtime.MatcherOps;

using Zenletia.Common.Tools.Parser;

using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.Parser
{

    public partial class PythonParser
    {

        #region 
        // Primary
        // : . Await? BackSlash? FuncCall BackSlash? ThereIsNewLine Tail*
        // | . Await? BackSlash? AtomElem ThereIsNewLine BackSlash? Tail*
        // | . Await? BackSlash? AtomElem BackSlash?
        // ;
        private PyFExpr Primary(in Fragment<Token> s)
        {
            // c is the working cursor, m the skip bitmask and e the root index for Reset.
            var c = default(CursorForFragment<Token>);
            // m gives each optional element its own bit: 0b111 for the first alternative, 0b111000
            // for the second, 0b111000000 for the third. Bits left set while backtracking one
            // alternative therefore never count as spent skips in the next.
            var m = default(uint);
            var e = default(int);

            // For each element, the first temp takes the sub-rule's raw result and the next one
            // keeps it once committed.
            PyAwait t0 = default;
            PyAwait t1 = default;
            Token t2 = default;
            Token t3 = default;
            PyFuncCall t4 = default;
            PyFuncCall t5 = default;
            Token t6 = default;
            Token t7 = default;
            bool t8 = default;
            bool t9 = default;
            PyTail t10 = default;
            IList<PyTail> t11 = default;
            int t12 = default;
            // cBS2, cBS1 and cAw1 hold the committed capture from before each optional element,
            // retaken just before each attempt, so a skip branch can put it back.
            Token cBS2 = t7;
            Token cBS1 = t3;
            PyAwait cAw1 = t1;

            if (!s.MλAlloc(ref c))
                goto ALT1c;
            // e lets Reset return the cursor to where this alternative began before the next one
            // is tried.
            e = c.c.RootIndex;
            // This outer Save is the point the skip branch Restores to; the inner Save before the
            // attempt is undone by Rollback on failure.
            c.c.Save();
            // Clearing the Await bit marks its skip branch as not yet taken.
            m &= ~0b100u;
            cAw1 = t1;
            // . Await?
            c.c.Save();
            var x0 = c.c.CreateFragment();
            t0 = Await(x0);
            // On failure the attempt is rolled back and ALT1a takes the skip branch, resuming at
            // NXT1a with no await.
            if (AnyTypeButStructMatcherFactory.MλIsFail(t0))
            { c.c.Rollback(); goto ALT1a; }
            c.c.Sync();
            c.c.Commit();
            t1 = t0;
        // The skip branch re-enters here with t1 restored, so the rest of the sequence runs the
        // same either way.
        NXT1a: ;
            // . BackSlash?
            c.c.Save();
            m &= ~0b010u;
            cBS1 = t3;
            c.c.Save();
            x0 = c.c.CreateFragment();
            t2 = BackSlash(x0);
            if (AnyTypeButStructMatcherFactory.MλIsFail(t2))
            { c.c.Rollback(); goto ALT1b; }
            c.c.Sync();
            c.c.Commit();
            t3 = t2;
        NXT1b: ;
            // . FuncCall
            c.c.Save();
            x0 = c.c.CreateFragment();
            // FuncCall is required. If it fails, ALT1b first retries with the preceding BackSlash
            // skipped, and only after that is the Await dropped.
            t4 = FuncCall(x0);
            if (AnyTypeButStructMatcherFactory.MλIsFail(t4))
            { c.c.Rollback(); goto ALT1b; }
            c.c.Sync();
            c.c.Commit();
            t5 = t4;
            // . BackSlash?
            c.c.Save();
            m &= ~0b001u;
            cBS2 = t7;
            c.c.Save();
            x0 = c.c.CreateFragment();
            t6 = BackSlash(x0);
            if (AnyTypeButStructMatcherFactory.MλIsFail(t6))
            { c.c.Rollback(); goto ALT1c; }
            c.c.Sync();
            c.c.Commit();
            t7 = t6;
        NXT1c: ;
            // ThereIsNewLine works on the cursor itself rather than a child fragment. Its result
            // becomes the flag that each Tail receives by ref and can update.
            t8 = ThereIsNewLine(ref c.c);
            // If the newline condition fails, ALT1c first retries with the trailing BackSlash
            // skipped.
            if (!AnyTypeButStructMatcherFactory.MλIsFail(t8))
            {
                t9 = t8;
                // . Tail*
                t12 = t11 != null ? t11.Count : 0;
                while (true)
                {
                    c.c.Save();
                    x0 = c.c.CreateFragment();
                    t10 = Tail(x0, ref t9);
                    if (AnyTypeButStructMatcherFactory.MλIsFail(t10))
                    {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    // t11 is passed by ref because it starts null, and its count is read again
                    // after each add.
                    RuntimeMatcherOps.AddBinding<PyTail, PyTail>(ref t11, t10);
                    t12 = t11 != null ? t11.Count : 0;
                }
                // Zero Tails is still a match, so this alternative succeeds whether or not any
                // Tail was collected.
                RuntimeMatcherOps.SetLength(t11, t12);
                goto ACT1;
            }
        // Backtracking cascade: each ALT label takes its element's skip branch once (bit clear:
        // set it, Restore, put the saved capture back, jump to the NXT point). Once the bit is
        // set, it rolls back the outer checkpoint and falls to the previous element's label. This
        // means an element that did match is still dropped when something after it fails.
        ALT1c: ;
            if ((m & 0b001u) == 0u)
            {
                m |= 0b001u;
                c.c.Restore();
                t7 = cBS2;
                goto NXT1c;
            }
            c.c.Rollback();
        ALT1b: ;
            if ((m & 0b010u) == 0u)
            {
                m |= 0b010u;
                c.c.Restore();
                t3 = cBS1;
                goto NXT1b;
            }
            c.c.Rollback();
        ALT1a: ;
            // Trace with no await or backslash: Await fails and sets 0b100, then skips to NXT1a.
            // BackSlash fails and sets 0b010, then skips to NXT1b. FuncCall matches. The trailing
            // BackSlash fails and sets 0b001, then skips to NXT1c, where ThereIsNewLine decides.
            if ((m & 0b100u) == 0u)
            {
                m |= 0b100u;
                c.c.Restore();
                t1 = cAw1;
                goto NXT1a;
            }
            c.c.Rollback();
            // All skip branches are spent, so the cursor is reset to e and the atom-based
            // alternatives are tried.
            c.c.Reset(e);
            goto ALT2;
        ACT1: ;
            // SyncParent is called only on the success paths, just before the semantic action.
            c.c.SyncParent();
            // t1, t3 and t7 are default when their optional element was skipped, and t11 is null
            // when no Tail was added.
            return CreatePrimaryFuncCall(t1, t3, t5, t7, t11);// semantic action
        ALT2: ;
            // | . Await? BackSlash? AtomElem ThereIsNewLine BackSlash? Tail*

            PyAwait t13 = default;
            PyAwait t14 = default;
            Token t15 = default;
            Token t16 = default;
            PyAtomElem t17 = default;
            PyAtomElem t18 = default;
            bool t19 = default;
            bool t20 = default;
            Token t21 = default;
            Token t22 = default;
            PyTail t23 = default;
            IList<PyTail> t24 = default;
            int t25 = default;
            Token cBS4 = t22;
            Token cBS3 = t16;
            PyAwait cAw2 = t14;

            if (!s.MλAlloc(ref c))
                goto ALT2c;
            e = c.c.RootIndex;
            c.c.Save();
            // This alternative uses its own three bits, so the first alternative's leftovers do
            // not block its skips.
            m &= ~0b100000u;
            cAw2 = t14;
            // . Await?
            c.c.Save();
            x0 = c.c.CreateFragment();
            t13 = Await(x0);
            if (AnyTypeButStructMatcherFactory.MλIsFail(t13))
            { c.c.Rollback(); goto ALT2a; }
            c.c.Sync();
            c.c.Commit();
            t14 = t13;
        NXT2a: ;
            // . BackSlash?
            c.c.Save();
            m &= ~0b010000u;
            cBS3 = t16;
            c.c.Save();
            x0 = c.c.CreateFragment();
            t15 = BackSlash(x0);
            if (AnyTypeButStructMatcherFactory.MλIsFail(t15))
            { c.c.Rollback(); goto ALT2b; }
            c.c.Sync();
            c.c.Commit();
            t16 = t15;
        NXT2b: ;
            // . AtomElem
            c.c.Save();
            x0 = c.c.CreateFragment();
            t17 = AtomElem(x0);
            if (AnyTypeButStructMatcherFactory.MλIsFail(t17))
            { c.c.Rollback(); goto ALT2b; }
            c.c.Sync();
            c.c.Commit();
            t18 = t17;
            // Here the newline check comes before the trailing BackSlash, and its failure goes to
            // ALT2b to retry with the leading BackSlash skipped.
            t19 = ThereIsNewLine(ref c.c);
            if (AnyTypeButStructMatcherFactory.MλIsFail(t19))
                goto ALT2b;
            t20 = t19;
            // . BackSlash?
            c.c.Save();
            m &= ~0b001000u;
            cBS4 = t22;
            c.c.Save();
            x0 = c.c.CreateFragment();
            // This overload takes the newline flag by ref. A backslash followed by the newline
            // condition sets it false, while the newline condition alone matches with a null token
            // and leaves the flag unchanged.
            t21 = BackSlash(x0, ref t20);
            if (AnyTypeButStructMatcherFactory.MλIsFail(t21))
            { c.c.Rollback(); goto ALT2c; }
            c.c.Sync();
            c.c.Commit();
            t22 = t21;
        NXT2c: ;
            // . Tail*
            t25 = t24 != null ? t24.Count : 0;
            while (true)
            {
                c.c.Save();
                x0 = c.c.CreateFragment();
                // Each Tail sees the flag as the trailing BackSlash left it.
                t23 = Tail(x0, ref t20);
                if (AnyTypeButStructMatcherFactory.MλIsFail(t23))
                {
                    c.c.Rollback();
                    break;
                }
                c.c.Sync();
                c.c.Commit();
                RuntimeMatcherOps.AddBinding<PyTail, PyTail>(ref t24, t23);
                t25 = t24 != null ? t24.Count : 0;
            }
            RuntimeMatcherOps.SetLength(t24, t25);
            goto ACT2;
        ALT2c: ;
            if ((m & 0b001000u) == 0u)
            {
                m |= 0b001000u;
                c.c.Restore();
                t22 = cBS4;
                goto NXT2c;
            }
            c.c.Rollback();
        ALT2b: ;
            if ((m & 0b010000u) == 0u)
            {
                m |= 0b010000u;
                c.c.Restore();
                t16 = cBS3;
                goto NXT2b;
            }
            c.c.Rollback();
        ALT2a: ;
            if ((m & 0b100000u) == 0u)
            {
                m |= 0b100000u;
                c.c.Restore();
                t14 = cAw2;
                goto NXT2a;
            }
            c.c.Rollback();
            c.c.Reset(e);
            goto ALT3;
        ACT2: ;
            c.c.SyncParent();
            // Same action as the third alternative, but here the tail list can hold entries.
            return CreatePrimaryAtomElem(t14, t16, t18, t22, t24);// semantic action
        ALT3: ;
            // | . Await? BackSlash? AtomElem BackSlash?

            PyAwait t26 = default;
            PyAwait t27 = default;
            Token t28 = default;
            Token t29 = default;
            PyAtomElem t30 = default;
            PyAtomElem t31 = default;
            Token t32 = default;
            Token t33 = default;
            Token cBS6 = t33;
            Token cBS5 = t29;
            PyAwait cAw3 = t27;

            if (!s.MλAlloc(ref c))
                goto ALT3c;
            e = c.c.RootIndex;
            c.c.Save();
            // The third alternative uses the highest three bits for Await, leading BackSlash and
            // trailing BackSlash.
            m &= ~0b100000000u;
            cAw3 = t27;
            // . Await?
            c.c.Save();
            x0 = c.c.CreateFragment();
            t26 = Await(x0);
            if (AnyTypeButStructMatcherFactory.MλIsFail(t26))
            { c.c.Rollback(); goto ALT3a; }
            c.c.Sync();
            c.c.Commit();
            t27 = t26;
        NXT3a: ;
            // . BackSlash?
            c.c.Save();
            m &= ~0b010000000u;
            cBS5 = t29;
            c.c.Save();
            x0 = c.c.CreateFragment();
            t28 = BackSlash(x0);
            if (AnyTypeButStructMatcherFactory.MλIsFail(t28))
            { c.c.Rollback(); goto ALT3b; }
            c.c.Sync();
            c.c.Commit();
            t29 = t28;
        NXT3b: ;
            // . AtomElem
            c.c.Save();
            x0 = c.c.CreateFragment();
            t30 = AtomElem(x0);
            if (AnyTypeButStructMatcherFactory.MλIsFail(t30))
            { c.c.Rollback(); goto ALT3b; }
            c.c.Sync();
            c.c.Commit();
            t31 = t30;
            // . BackSlash?
            c.c.Save();
            m &= ~0b001000000u;
            cBS6 = t33;
            c.c.Save();
            x0 = c.c.CreateFragment();
            t32 = BackSlash(x0);
            // A matched trailing BackSlash goes straight to the action. A failed one is rolled
            // back and falls into ALT3c, whose skip branch also ends at ACT3 because nothing
            // follows it.
            if (AnyTypeButStructMatcherFactory.MλIsFail(t32))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                t33 = t32;
                goto ACT3;
            }
        ALT3c: ;
            if ((m & 0b001000000u) == 0u)
            {
                m |= 0b001000000u;
                c.c.Restore();
                t33 = cBS6;
                goto ACT3;
            }
            c.c.Rollback();
        ALT3b: ;
            if ((m & 0b010000000u) == 0u)
            {
                m |= 0b010000000u;
                c.c.Restore();
                t29 = cBS5;
                goto NXT3b;
            }
            c.c.Rollback();
        ALT3a: ;
            if ((m & 0b100000000u) == 0u)
            {
                m |= 0b100000000u;
                c.c.Restore();
                t27 = cAw3;
                goto NXT3a;
            }
            c.c.Rollback();
            // Every alternative has failed: the cursor is reset and Primary returns null, which
            // the callers shown here test with MλIsFail.
            c.c.Reset(e);
            goto NOMATCH;
        ACT3: ;
            c.c.SyncParent();
            // This alternative has no newline check or Tail, so the tail list is passed as null.
            return CreatePrimaryAtomElem(t27, t29, t31, t33, null);// semantic action
        NOMATCH: ;
            // No match 
            return null;
        }
        // ./Primary
        #endregion
        #region 
        // FuncCall
        // : . Name BackSlash? HasBackSlashOrNotNewLine '(' Arguments? ')' BackSlashNlSeq?
        // ;
        private PyFuncCall FuncCall(in Fragment<Token> s)
        {
            // m uses 0b100 for BackSlash, 0b010 for Arguments and 0b001 for the trailing
            // BackSlashNlSeq.
            var c = default(CursorForFragment<Token>);
            var m = default(uint);
            var e = default(int);

            PyName t0 = default;
            PyName t1 = default;
            Token t2 = default;
            Token t3 = default;
            Token t4 = default;
            PyArguments t5 = default;
            PyArguments t6 = default;
            Token t7 = default;
            IList<Token> t8 = default;
            IList<Token> t9 = default;
            IList<Token> cNl = t9;
            PyArguments cArg = t6;
            Token cBS = t3;

            if (!s.MλAlloc(ref c))
                goto ALT3;
            e = c.c.RootIndex;
            c.c.Save();
            // . Name
            var x0 = c.c.CreateFragment();
            t0 = Name(x0);
            // Name is mandatory. Its failure goes to ALT0, which only resets and returns null,
            // with no skip branch to try.
            if (AnyTypeButStructMatcherFactory.MλIsFail(t0))
            { c.c.Rollback(); goto ALT0; }
            c.c.Sync();
            c.c.Commit();
            t1 = t0;
            // . BackSlash?
            c.c.Save();
            m &= ~0b100u;
            cBS = t3;
            c.c.Save();
            x0 = c.c.CreateFragment();
            t2 = BackSlash(x0);
            if (AnyTypeButStructMatcherFactory.MλIsFail(t2))
            { c.c.Rollback(); goto ALT1; }
            c.c.Sync();
            c.c.Commit();
            t3 = t2;
        NXT1: ;
            // HasBackSlashOrNotNewLine receives the backslash capture (default when skipped) and
            // must hold. After that the cursor advances to the token that has to be '('.
            if (NullableMatcherFactory.MλIsFail(HasBackSlashOrNotNewLine(ref c.c, t3)) || !c.c.MoveNext())
                goto ALT1;
            // . '('
            var isLpar = c.c.Value is not null
                && c.c.Value.MλMatch<RObjectType>(Tokens._LPAR, this, default(RObjectType));
            // A token that is not '(' is reported through MλFailed, and the sequence is retried
            // with the BackSlash skipped.
            if (!isLpar)
            {
                this.MλFailed(c.c.Value);
                goto ALT1;
            }
            this.MλMatched(c.c.Value);
            t4 = c.c.Value;
            // . Arguments?
            c.c.Save();
            m &= ~0b010u;
            cArg = t6;
            c.c.Save();
            x0 = c.c.CreateFragment();
            // Arguments is optional; on failure ALT2 skips it, and ')' is looked for directly
            // after '('.
            t5 = Arguments(x0);
            if (AnyTypeButStructMatcherFactory.MλIsFail(t5))
            { c.c.Rollback(); goto ALT2; }
            c.c.Sync();
            c.c.Commit();
            t6 = t5;
        NXT2: ;
            // . ')'
            if (!c.c.MoveNext())
                goto ALT2;
            var isRpar = c.c.Value is not null
                && c.c.Value.MλMatch<RObjectType>(Tokens._RPAR, this, default(RObjectType));
            if (!isRpar)
            {
                this.MλFailed(c.c.Value);
                goto ALT2;
            }
            this.MλMatched(c.c.Value);
            t7 = c.c.Value;
            // . BackSlashNlSeq?
            c.c.Save();
            m &= ~0b001u;
            cNl = t9;
            c.c.Save();
            x0 = c.c.CreateFragment();
            t8 = BackSlashNlSeq(x0);
            // Whether or not the trailing sequence matches, control reaches ACT0; on failure the
            // skip branch at ALT3 restores t9 to its earlier capture.
            if (AnyTypeButStructMatcherFactory.MλIsFail(t8))
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                t9 = t8;
                goto ACT0;
            }
        ALT3: ;
            if ((m & 0b001u) == 0u)
            {
                m |= 0b001u;
                c.c.Restore();
                t9 = cNl;
                goto ACT0;
            }
            c.c.Rollback();
        ALT2: ;
            if ((m & 0b010u) == 0u)
            {
                m |= 0b010u;
                c.c.Restore();
                t6 = cArg;
                goto NXT2;
            }
            c.c.Rollback();
        ALT1: ;
            if ((m & 0b100u) == 0u)
            {
                m |= 0b100u;
                c.c.Restore();
                t3 = cBS;
                goto NXT1;
            }
            c.c.Rollback();
        ALT0: ;
            c.c.Reset(e);
            goto NOMATCH;
        ACT0: ;
            c.c.SyncParent();
            // t3, t6 and t9 hold their restored earlier values when their optional element was
            // skipped.
            return CreateFuncCall(t1, t3, t4, t6, t7, t9);// semantic action
        NOMATCH: ;
            // No match 
            return null;
        }
        // ./FuncCall
        #endregion
        #region 
        // BackSlashNlSeq
        // : . ( BACKSLASH ThereIsNewLine )*
        // ;
        private IList<Token> BackSlashNlSeq(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var e = default(int);

            // t0 is the growing list of backslash tokens, and t1 the length to cut it back to.
            IList<Token> t0 = default;
            int t1 = default;

            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                // Each pass sets a checkpoint and reads one token, which must be BACKSLASH
                // followed by the newline condition; only a completed pass is committed.
                while (true)
                {
                    c.c.Save();
                    // When tokens run out, SetLength is skipped and control goes to NXT0, which
                    // rolls back that pass's checkpoint.
                    if (!c.c.MoveNext())
                        goto NXT0;
                    // The length is taken before the add, so a failed newline check lets SetLength
                    // drop the backslash just added. For example, after two full pairs t1 is 2, a
                    // third backslash makes Count 3, and the failed check trims the list back to
                    // 2.
                    t1 = t0 != null ? t0.Count : 0;
                    var isBackSlash = c.c.Value is not null
                        && c.c.Value.MλMatch<RObjectType>(Tokens._BACKSLASH, this, default(RObjectType));
                    if (!isBackSlash)
                    {
                        this.MλFailed(c.c.Value);
                        break;
                    }
                    this.MλMatched(c.c.Value);
                    RuntimeMatcherOps.AddBinding<Token, Token>(ref t0, c.c.Value);
                    // ThereIsNewLine receives the list collected so far.
                    if (AnyTypeButStructMatcherFactory.MλIsFail(ThereIsNewLine(ref c.c, t0)))
                        break;
                    c.c.Commit();
                }
                RuntimeMatcherOps.SetLength(t0, t1);
            NXT0: ;
                // The Save from the pass that ended the loop is never committed and is rolled back
                // here.
                c.c.Rollback();
            }
            else
            {
                c.c.Reset(e);
                goto NOMATCH;
            }
            c.c.SyncParent();
            // If no backslash was ever added, t0 is still null here; zero pairs is not treated as
            // a failure.
            return t0;// semantic action
        NOMATCH: ;
            // No match 
            return null;
        }

        // BackSlashNlSeq  isNewLine
        // : . ( BACKSLASH ThereIsNewLine<out isNewLine> )+
        // | . ANY MakeFalse<isNewLine>
        // ;
        private IList<Token> BackSlashNlSeq(in Fragment<Token> s, ref bool isNewLine)
        {
            var c = default(CursorForFragment<Token>);
            var m = default(uint);
            var e = default(int);

            IList<Token> t0 = default;
            int t1 = default;

            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                // Bit 0b1 records that at least one full pair matched, which makes this loop a
                // one-or-more repetition.
                m &= ~0b1u;
                while (true)
                {
                    c.c.Save();
                    if (!c.c.MoveNext())
                        goto NXT0;
                    t1 = t0 != null ? t0.Count : 0;
                    var isBackSlash = c.c.Value is not null
                        && c.c.Value.MλMatch<RObjectType>(Tokens._BACKSLASH, this, default(RObjectType));
                    if (!isBackSlash)
                    {
                        this.MλFailed(c.c.Value);
                        break;
                    }
                    this.MλMatched(c.c.Value);
                    RuntimeMatcherOps.AddBinding<Token, Token>(ref t0, c.c.Value);
                    // isNewLine is an out argument, so every ThereIsNewLine call writes it,
                    // including a failing one; the flag reflects the last call.
                    if (AnyTypeButStructMatcherFactory.MλIsFail(ThereIsNewLine(ref c.c, t0, out isNewLine)))
                        break;
                    m |= 0b1u;
                    c.c.Commit();
                }
                c.c.Rollback();
                RuntimeMatcherOps.SetLength(t0, t1);
                // With no complete pair, control falls to ALT0, which resets and tries the ANY
                // alternative.
                if ((m & 0b1u) != 0u)
                    goto ACT0;
            }
        ALT0: ;
            c.c.Reset(e);
            goto ALT1;
        // Tokens ran out: this succeeds if a pair had matched, and otherwise tries the ANY
        // alternative.
        NXT0: ;
            c.c.Rollback();
            if ((m & 0b1u) == 0u)
                goto ALT0;
        ACT0: ;
            c.c.SyncParent();
            return t0;// semantic action
        ALT1: ;
            // | . ANY MakeFalse<isNewLine>
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                // The fallback consumes exactly one token of any kind and applies MakeFalse to
                // isNewLine, returning null as its value.
                if (c.c.MoveNext() && !AnyTypeButStructMatcherFactory.MλIsFail(MakeFalse(ref isNewLine)))
                    goto ACT1;
            }
            c.c.Reset(e);
            goto NOMATCH;
        ACT1: ;
            c.c.SyncParent();
            return null;
        NOMATCH: ;
            // No match 
            return null;
        }
        // ./BackSlashNlSeq
        #endregion
        #region 
        // BackSlash
        // : . BACKSLASH ThereIsNewLine
        // ;
        private Token BackSlash(in Fragment<Token> s)
        {
            var c = default(CursorForFragment<Token>);
            var e = default(int);

            // t0 collects the single backslash so it can be passed to ThereIsNewLine, and its
            // first element is the result.
            IList<Token> t0 = default;

            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    var isBackSlash = c.c.Value is not null
                        && c.c.Value.MλMatch<RObjectType>(Tokens._BACKSLASH, this, default(RObjectType));
                    if (!isBackSlash)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        RuntimeMatcherOps.AddBinding<Token, Token>(ref t0, c.c.Value);
                        if (!AnyTypeButStructMatcherFactory.MλIsFail(ThereIsNewLine(ref c.c, t0)))
                            goto ACT0;
                    }
                }
            }
            // Any failure (no token, not a backslash, or no newline condition) resets the cursor
            // and returns null.
            c.c.Reset(e);
            goto NOMATCH;
        ACT0: ;
            c.c.SyncParent();
            return t0[0];
        NOMATCH: ;
            // No match 
            return null;
        }

        // BackSlash  isNewLine
        // : . BACKSLASH ThereIsNewLine SetValue<isNewLine, false>
        // | . ThereIsNewLine
        // ;
        private Token BackSlash(in Fragment<Token> s, ref bool isNewLine)
        {
            var c = default(CursorForFragment<Token>);
            var e = default(int);

            IList<Token> t0 = default;

            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                if (c.c.MoveNext())
                {
                    var isBackSlash = c.c.Value is not null
                        && c.c.Value.MλMatch<RObjectType>(Tokens._BACKSLASH, this, default(RObjectType));
                    if (!isBackSlash)
                    {
                        this.MλFailed(c.c.Value);
                    }
                    else
                    {
                        this.MλMatched(c.c.Value);
                        RuntimeMatcherOps.AddBinding<Token, Token>(ref t0, c.c.Value);
                        // Both the newline condition and SetValue must succeed, so isNewLine ends
                        // false on this path.
                        if (!AnyTypeButStructMatcherFactory.MλIsFail(ThereIsNewLine(ref c.c, t0))
                            && !AnyTypeButStructMatcherFactory.MλIsFail(SetValue(ref isNewLine, false)))
                            goto ACT0;
                    }
                }
            }
            c.c.Reset(e);
            goto ALT1;
        ACT0: ;
            c.c.SyncParent();
            return t0[0];
        ALT1: ;
            // | . ThereIsNewLine
            if (s.MλAlloc(ref c))
            {
                e = c.c.RootIndex;
                // The second alternative reads no token itself and succeeds on the newline
                // condition alone, returning null.
                if (!AnyTypeButStructMatcherFactory.MλIsFail(ThereIsNewLine(ref c.c)))
                    goto ACT1;
            }
            // Neither alternative matched, so the cursor is reset and null is returned.
            c.c.Reset(e);
            goto NOMATCH;
        ACT1: ;
            c.c.SyncParent();
            return null;
        NOMATCH: ;
            // No match 
            return null;
        }
        // ./BackSlash
        #endregion
    }
}
