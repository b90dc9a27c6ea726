/*
 * Recognises parts of a script grammar built from keyword tokens: trim and quote keywords, a
 * log-on statement with an optional leading point, exit and message clauses, and notify clauses
 * with either off or a priority mode. Each method opens a cursor on its token fragment with
 * MλAlloc and records the start index, so that Reset can undo a failed attempt. It then returns a
 * matched token, a node built by a Create method, or null. Keyword alternatives are tried in turn,
 * and bits in the local mask m ensure each one is tested at most once. Sub-rules get their own
 * fragment from CreateFragment and are checked with MλIsFail; a failure is followed by Rollback, a
 * success by Sync and Commit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Parser;
using Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using FailTest = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using AstF = Miberia.T12Data.Script.Ast;

namespace Miberia.T12Data.Script.Parser
{
    public partial class TdsParser : BaseParser<AstF.TdsSource>, SnowFlake.Common.Script.Ast.IScriptParser
    {
        /// <summary>
        /// Accepts exactly one token, NONE, LEADING, TRAILING or BOTH, and returns that token
        /// itself rather than a node. It returns null when none of the four match or no token is
        /// left.
        /// </summary>
        protected Token FLoadTrimSetRecordKeyword (in Fragment<Token> s)
        {
            CursorForFragment<Token> s3 = default(CursorForFragment<Token>);
            uint m = 0U;
            int sX = 0;
            Token t1 = null;
            if (!s.MλAlloc(ref s3)) { goto R0; }
            sX = s3.c.RootIndex;
            if (!s3.c.MoveNext ()) { goto Fail; }
            // The saved state is what Rollback discards once every keyword alternative has failed.
            s3.c.Save ();
            m &= ~(1U<<0);
            m &= ~(1U<<1);
            m &= ~(1U<<2);
            // NONE is tested inline; the F0 block below tests the other keywords against the same
            // current token.
            if (!(s3.c.Value != null && s3.c.Value.MλMatch<RObjectType>(Tokens._NONE, this, default(RObjectType)))) { MλFailed(s3.c.Value); goto F0; }
            MλMatched(s3.c.Value);
           L0: t1 = s3.c.Value;
            goto Ok;
           // Bits 0 to 2 guard LEADING, TRAILING and BOTH in that order. Each keyword is set as
           // tried before it is tested, so control passes through F0 at most once per keyword. For
           // example, a TRAILING token fails NONE, sets bit 0 and fails LEADING, then sets bit 1,
           // matches and jumps to L0.
           F0: if ((m & (1U<<0)) == 0)
            {
                m |= 1U<<0;
                if (s3.c.Value != null && s3.c.Value.MλMatch<RObjectType>(Tokens._LEADING, this, default(RObjectType))) { MλMatched(s3.c.Value); goto L0; }
                MλFailed(s3.c.Value);
            }
            if ((m & (1U<<1)) == 0)
            {
                m |= 1U<<1;
                if (s3.c.Value != null && s3.c.Value.MλMatch<RObjectType>(Tokens._TRAILING, this, default(RObjectType))) { MλMatched(s3.c.Value); goto L0; }
                MλFailed(s3.c.Value);
            }
            if ((m & (1U<<2)) == 0)
            {
                m |= 1U<<2;
                if (s3.c.Value != null && s3.c.Value.MλMatch<RObjectType>(Tokens._BOTH, this, default(RObjectType))) { MλMatched(s3.c.Value); goto L0; }
                MλFailed(s3.c.Value);
            }
            // Reached only when all four keywords failed; Reset then returns the cursor to the
            // index recorded at entry.
            s3.c.Rollback ();
           Fail: s3.c.Reset (sX); return null;
           R0: s3.c.Restore(); goto F0;
           // SyncParent is called only on success, passing the cursor's progress back to the
           // caller's fragment.
           Ok: s3.c.SyncParent (); return t1;
        }
        /// <summary>
        /// Same single-token scheme as the trim keyword rule, for NO, OPTIONAL or YES. Bit 0 guards
        /// OPTIONAL and bit 1 guards YES.
        /// </summary>
        protected Token FLoadQuoteSetRecordKeyword (in Fragment<Token> s)
        {
            CursorForFragment<Token> s3 = default(CursorForFragment<Token>);
            uint m = 0U;
            int sX = 0;
            Token t1 = null;
            if (!s.MλAlloc(ref s3)) { goto R0; }
            sX = s3.c.RootIndex;
            if (!s3.c.MoveNext ()) { goto Fail; }
            s3.c.Save ();
            m &= ~(1U<<0);
            m &= ~(1U<<1);
            if (!(s3.c.Value != null && s3.c.Value.MλMatch<RObjectType>(Tokens._NO, this, default(RObjectType)))) { MλFailed(s3.c.Value); goto F0; }
            MλMatched(s3.c.Value);
           L0: t1 = s3.c.Value;
            goto Ok;
           F0: if ((m & (1U<<0)) == 0)
            {
                m |= 1U<<0;
                if (s3.c.Value != null && s3.c.Value.MλMatch<RObjectType>(Tokens._OPTIONAL, this, default(RObjectType))) { MλMatched(s3.c.Value); goto L0; }
                MλFailed(s3.c.Value);
            }
            if ((m & (1U<<1)) == 0)
            {
                m |= 1U<<1;
                if (s3.c.Value != null && s3.c.Value.MλMatch<RObjectType>(Tokens._YES, this, default(RObjectType))) { MλMatched(s3.c.Value); goto L0; }
                MλFailed(s3.c.Value);
            }
            s3.c.Rollback ();
           Fail: s3.c.Reset (sX); return null;
           R0: s3.c.Restore(); goto F0;
           Ok: s3.c.SyncParent (); return t1;
        }
        /// <summary>
        /// Parses an optional POINT token followed by a CommonLogOn sub-rule, and wraps the
        /// sub-rule's result with CreateFLLogOn. The point token is passed into CommonLogOn and
        /// does not reach CreateFLLogOn directly.
        /// </summary>
        protected AstF.TdsFLLogOn FLoadLogOnStatement (in Fragment<Token> s)
        {
            CursorForFragment<Token> s3 = default(CursorForFragment<Token>);
            uint m = 0U;
            int sX = 0;
            Token t1 = null;
            AstF.TdsCommonLogOn f1 = null, fR = null;
            // tSyncPoint keeps the value t1 should return to when the point branch is dropped, so
            // the retry runs without a point.
            Token tSyncPoint = t1;
            if (!s.MλAlloc(ref s3)) { goto NoP; }
            sX = s3.c.RootIndex;
            s3.c.Save ();
            // With no token left, bit 0 is set so that a failed CommonLogOn at YesP goes straight
            // to failure instead of retrying.
            if (!s3.c.MoveNext ()) { m |= 1U<<0; goto YesP; }
            m &= ~(1U<<0);
            tSyncPoint = t1;
            if (!(s3.c.Value != null && s3.c.Value.MλMatch<RObjectType>(Tokens._POINT, this, default(RObjectType)))) { MλFailed(s3.c.Value); goto NoP; }
            MλMatched(s3.c.Value);
            t1 = s3.c.Value;
           YesP: s3.c.Save ();
            // CommonLogOn gets a fresh fragment plus t1, which is the POINT token or null. A
            // failure here falls through to NoP.
            f1 = CommonLogOn(s3.c.CreateFragment(), t1); if (FailTest.MatcherOps.MλIsFail (f1)) { s3.c.Rollback (); }
            else { s3.c.Sync (); s3.c.Commit (); fR = f1; goto Ok; }
           // With bit 0 still clear, the attempt with a point failed, either at the POINT test or
           // inside CommonLogOn. The cursor is restored and CommonLogOn is run once more with t1
           // null. Once bit 0 is set, a second failure ends the rule with null.
           NoP: if ((m & (1U<<0)) == 0)
            {
                s3.c.Restore(); m |= 1U<<0;
                t1 = tSyncPoint; goto YesP;
            }
            s3.c.Rollback ();
            s3.c.Reset (sX); return null;
           Ok: s3.c.SyncParent (); return CreateFLLogOn (fR);
        }
        /// <summary>
        /// Parses one of the keywords EXIT, EXIT64 or EXITEON, then a required IDENT, then an
        /// optional FLText. tPoint holds whichever exit keyword matched.
        /// </summary>
        protected AstF.TdsFLExit FLExit (in Fragment<Token> s)
        {
            CursorForFragment<Token> s3 = default(CursorForFragment<Token>);
            uint m = 0U;
            int sX = 0;
            Token tPoint = null, tIdent = null;
            AstF.TdsFLText fAlt1 = null, f_ = null;
            AstF.TdsFLText tSyncPoint = fAlt1;
            if (!s.MλAlloc(ref s3)) { goto Fail; }
            sX = s3.c.RootIndex;
            if (!s3.c.MoveNext ()) { goto Fail; }
            s3.c.Save ();
            m &= ~(1U<<0);
            m &= ~(1U<<1);
            if (!(s3.c.Value != null && s3.c.Value.MλMatch<RObjectType>(Tokens._EXIT, this, default(RObjectType)))) { MλFailed(s3.c.Value); goto F0; }
            MλMatched(s3.c.Value);
           L0: tPoint = s3.c.Value;
            // A missing or non-IDENT token after the keyword goes to R0, which restores the
            // cursor. F0 then tries the next untried exit keyword on the restored token.
            if (!s3.c.MoveNext ()) { goto R0; }
            if (!(s3.c.Value != null && s3.c.Value.MλMatch<RObjectType>(Tokens._IDENT, this, default(RObjectType)))) { MλFailed(s3.c.Value); goto R0; }
            MλMatched(s3.c.Value);
            tIdent = s3.c.Value;
            s3.c.Save ();
            m &= ~(1U<<2);
            tSyncPoint = fAlt1;
            s3.c.Save ();
            // FLText is optional. If it succeeds, the node is kept in fAlt1. If it fails, control
            // reaches NoT, which returns Ok with fAlt1 still null.
            f_ = FLText(s3.c.CreateFragment());
            if (FailTest.MatcherOps.MλIsFail (f_)) { s3.c.Rollback (); }
            else { s3.c.Sync (); s3.c.Commit (); fAlt1 = f_; goto Ok; }
           // Reached on a failed FLText; bit 2 lets this
           // fallback run once and then return Ok with fAlt1 null.
           NoT: if ((m & (1U<<2)) == 0)
            {
                s3.c.Restore();
                m |= 1U<<2;
                fAlt1 = tSyncPoint; goto Ok;
            }
            s3.c.Rollback ();
           R0: s3.c.Restore ();
           // Bit 0 guards EXIT64 and bit 1 guards EXITEON. Take the tokens EXITEON and then an
           // IDENT with no text after it. EXIT fails, EXIT64 fails, EXITEON matches and the IDENT
           // is read. FLText then fails, so the result is CreateFLExit(EXITEON, ident, null).
           F0: if ((m & (1U<<0)) == 0)
            {
                m |= 1U<<0;
                if (s3.c.Value != null && s3.c.Value.MλMatch<RObjectType>(Tokens._EXIT64, this, default(RObjectType))) { MλMatched(s3.c.Value); goto L0; }
                MλFailed(s3.c.Value);
            }
            if ((m & (1U<<1)) == 0)
            {
                m |= 1U<<1;
                if (s3.c.Value != null && s3.c.Value.MλMatch<RObjectType>(Tokens._EXITEON, this, default(RObjectType))) { MλMatched(s3.c.Value); goto L0; }
                MλFailed(s3.c.Value);
            }
            s3.c.Rollback ();
           Fail: s3.c.Reset (sX); return null;
           // fAlt1 is either the parsed text clause or null.
           Ok: s3.c.SyncParent (); return CreateFLExit (tPoint, tIdent, fAlt1);
        }
        /// <summary>
        /// Requires TEXT immediately followed by STRINGCON. There are no alternatives, so either
        /// token failing resets the cursor and returns null.
        /// </summary>
        protected AstF.TdsFLText FLText (in Fragment<Token> s)
        {
            CursorForFragment<Token> s3 = default(CursorForFragment<Token>);
            int sX = 0;
            Token tText = null, tStringCon = null;
            if (!s.MλAlloc(ref s3)) { goto Fail; }
            sX = s3.c.RootIndex;
            if (!s3.c.MoveNext ()) { goto Fail; }
            if (!(s3.c.Value != null && s3.c.Value.MλMatch<RObjectType>(Tokens._TEXT, this, default(RObjectType)))) { MλFailed(s3.c.Value); goto Fail; }
            MλMatched(s3.c.Value);
            tText = s3.c.Value;
            if (!s3.c.MoveNext ()) { goto Fail; }
            if (!(s3.c.Value != null && s3.c.Value.MλMatch<RObjectType>(Tokens._STRINGCON, this, default(RObjectType)))) { MλFailed(s3.c.Value); goto Fail; }
            MλMatched(s3.c.Value);
            tStringCon = s3.c.Value;
            goto Ok;
           Fail: s3.c.Reset (sX); return null;
           Ok: s3.c.SyncParent (); return CreateFLText (tText, tStringCon);
        }
        /// <summary>
        /// Parses MSG, MSG64 or MSGEON followed by a required STRINGCON. tMsg holds whichever
        /// keyword matched, and tStringCon64 holds the string for all three.
        /// </summary>
        protected AstF.TdsFLMsg FLMsg (in Fragment<Token> s)
        {
            CursorForFragment<Token> s3 = default(CursorForFragment<Token>);
            uint m = 0U;
            int sX = 0;
            Token tMsg = null, tStringCon64 = null;
            if (!s.MλAlloc(ref s3)) { goto R0; }
            sX = s3.c.RootIndex;
            if (!s3.c.MoveNext ()) { goto Fail; }
            s3.c.Save ();
            m &= ~(1U<<0);
            m &= ~(1U<<1);
            if (!(s3.c.Value != null && s3.c.Value.MλMatch<RObjectType>(Tokens._MSG, this, default(RObjectType)))) { MλFailed(s3.c.Value); goto F0; }
            MλMatched(s3.c.Value);
           L0: tMsg = s3.c.Value;
            // A missing string after the keyword goes to R0, which restores the cursor so the
            // remaining keyword alternatives can be tested.
            if (!s3.c.MoveNext ()) { goto R0; }
            if (!(s3.c.Value != null && s3.c.Value.MλMatch<RObjectType>(Tokens._STRINGCON, this, default(RObjectType)))) { MλFailed(s3.c.Value); goto R0; }
            MλMatched(s3.c.Value);
            tStringCon64 = s3.c.Value; goto Ok;
           R0: s3.c.Restore();
           // Bit 0 guards MSG64 and bit 1 guards MSGEON. A match jumps back to L0 to read the
           // string.
           F0: if ((m & (1U<<0)) == 0)
            {
                m |= 1U<<0;
                if (s3.c.Value != null && s3.c.Value.MλMatch<RObjectType>(Tokens._MSG64, this, default(RObjectType))) { MλMatched(s3.c.Value); goto L0; }
                MλFailed(s3.c.Value);
            }
            if ((m & (1U<<1)) == 0)
            {
                m |= 1U<<1;
                if (s3.c.Value != null && s3.c.Value.MλMatch<RObjectType>(Tokens._MSGEON, this, default(RObjectType))) { MλMatched(s3.c.Value); goto L0; }
                MλFailed(s3.c.Value);
            }
            s3.c.Rollback ();
           Fail: s3.c.Reset (sX); return null;
           Ok: s3.c.SyncParent (); return CreateFLMsg (tMsg, tStringCon64);
        }
        /// <summary>
        /// Tries two forms in order: NOTIFY OFF first, then NOTIFY followed by an FLNotifyMode.
        /// Both results go through CreateFLNotify, with either the OFF token or the mode node as
        /// the second argument.
        /// </summary>
        protected AstF.TdsFLNotify FLNotify (in Fragment<Token> s)
        {
            CursorForFragment<Token> s3 = default(CursorForFragment<Token>);
            int sX = 0;
            Token tNotify = null, tOff = null;
            // Every failure in the OFF form goes to F0, which resets to the start index and begins
            // the second form from the same input.
            if (!s.MλAlloc(ref s3)) { goto F0; }
            sX = s3.c.RootIndex;
            if (!s3.c.MoveNext ()) { goto F0; }
            if (!(s3.c.Value != null && s3.c.Value.MλMatch<RObjectType>(Tokens._NOTIFY, this, default(RObjectType)))) { MλFailed(s3.c.Value); goto F0; }
            MλMatched(s3.c.Value);
            tNotify = s3.c.Value;
            if (!s3.c.MoveNext ()) { goto F0; }
            if (!(s3.c.Value != null && s3.c.Value.MλMatch<RObjectType>(Tokens._OFF, this, default(RObjectType)))) { MλFailed(s3.c.Value); goto F0; }
            MλMatched(s3.c.Value);
            tOff = s3.c.Value;
            goto Ok;
           F0: s3.c.Reset (sX);
            Token tNotify1 = null;
            AstF.TdsFLNotifyMode f1 = null, fAlt2 = null;
            // The cursor is allocated again from the original fragment, so the second NOTIFY test
            // starts from the beginning of s.
            if (!s.MλAlloc(ref s3)) { goto F1; }
            sX = s3.c.RootIndex;
            if (!s3.c.MoveNext ()) { goto F1; }
            if (!(s3.c.Value != null && s3.c.Value.MλMatch<RObjectType>(Tokens._NOTIFY, this, default(RObjectType)))) { MλFailed(s3.c.Value); goto F1; }
            MλMatched(s3.c.Value);
            tNotify1 = s3.c.Value;
            s3.c.Save ();
            // If the mode sub-rule fails after NOTIFY matched, control reaches F1 and the whole
            // rule returns null.
            f1 = FLNotifyMode(s3.c.CreateFragment());
            if (FailTest.MatcherOps.MλIsFail (f1)) { s3.c.Rollback (); }
            else { s3.c.Sync (); s3.c.Commit (); fAlt2 = f1; goto Alt2; }
           F1: s3.c.Reset (sX); return null;
           Alt2: s3.c.SyncParent (); return CreateFLNotify (tNotify1, fAlt2);
           Ok: s3.c.SyncParent (); return CreateFLNotify (tNotify, tOff);
        }
        /// <summary>
        /// Parses either LOW followed by FLExitOrMsgOrQueue, or MEDIUM or HIGH followed by
        /// FLExitOrMsg. Only the LOW form allows a queue clause, since its choice type has three
        /// cases.
        /// </summary>
        protected AstF.TdsFLNotifyMode FLNotifyMode (in Fragment<Token> s)
        {
            CursorForFragment<Token> s3 = default(CursorForFragment<Token>);
            uint m = 0U;
            int sX = 0;
            Token tLow = null;
            Choice<AstF.TdsFLExit, AstF.TdsFLMsg, AstF.TdsFLQueue> f1 = default(Choice<AstF.TdsFLExit, AstF.TdsFLMsg, AstF.TdsFLQueue>);
            if (!s.MλAlloc(ref s3)) { goto F0; }
            sX = s3.c.RootIndex;
            if (!s3.c.MoveNext ()) { goto F0; }
            if (!(s3.c.Value != null && s3.c.Value.MλMatch<RObjectType>(Tokens._LOW, this, default(RObjectType)))) { MλFailed(s3.c.Value); goto F0; }
            MλMatched(s3.c.Value);
            tLow = s3.c.Value;
            s3.c.Save ();
            // On success the choice value in f1 goes directly to CreateFLNotifyLow.
            f1 = FLExitOrMsgOrQueue(s3.c.CreateFragment());
            if (FailTest.MatcherOps.MλIsFail (f1)) { s3.c.Rollback (); }
            else { s3.c.Sync (); s3.c.Commit (); goto AltLow; }
           // The LOW form failed, so the cursor is reset and the MEDIUM or HIGH form starts from
           // the same start index.
           F0: s3.c.Reset (sX);
            Token tMedium = null;
            Choice<AstF.TdsFLExit, AstF.TdsFLMsg> f3 = default(Choice<AstF.TdsFLExit, AstF.TdsFLMsg>);
            Choice<AstF.TdsFLExit, AstF.TdsFLMsg> fAlt2 = default(Choice<AstF.TdsFLExit, AstF.TdsFLMsg>);
            if (!s.MλAlloc(ref s3)) { goto F1; }
            sX = s3.c.RootIndex;
            if (!s3.c.MoveNext ()) { goto Fail; }
            s3.c.Save ();
            m &= ~(1U<<0);
            if (!(s3.c.Value != null && s3.c.Value.MλMatch<RObjectType>(Tokens._MEDIUM, this, default(RObjectType)))) { MλFailed(s3.c.Value); goto F2; }
            MλMatched(s3.c.Value);
           // tMedium holds the MEDIUM or HIGH token, whichever matched.
           L2: tMedium = s3.c.Value;
            s3.c.Save ();
            f3 = FLExitOrMsg(s3.c.CreateFragment());
            if (FailTest.MatcherOps.MλIsFail (f3)) { s3.c.Rollback (); }
            else { s3.c.Sync (); s3.c.Commit (); fAlt2 = f3; goto Alt2; }
           F1: s3.c.Restore();
           // Bit 0 makes sure HIGH is tested only once. Without it, a failed FLExitOrMsg after
           // HIGH would loop through L2 and F1 back to this test forever. Take HIGH followed by a
           // message clause: MEDIUM fails, bit 0 is set, HIGH matches, FLExitOrMsg succeeds, and
           // the result goes to CreateFLNotifyHighOrMedium.
           F2: if ((m & (1U<<0)) == 0)
            {
                m |= 1U<<0;
                if (s3.c.Value != null && s3.c.Value.MλMatch<RObjectType>(Tokens._HIGH, this, default(RObjectType))) { MλMatched(s3.c.Value); goto L2; }
                MλFailed(s3.c.Value);
            }
            s3.c.Rollback ();
           Fail: s3.c.Reset (sX); return null;
           // The same factory serves both MEDIUM and HIGH, which differ only in the keyword token
           // passed.
           Alt2: s3.c.SyncParent (); return CreateFLNotifyHighOrMedium (tMedium, fAlt2);
           AltLow: s3.c.SyncParent (); return CreateFLNotifyLow (tLow, f1);
        }
    }
}
