/*
 * Builds show-option nodes from a token fragment and returns null when the tokens do not fit.
 * ShowSingleOption accepts either a literal expression or one token from a fixed list of keyword
 * kinds. ShowErrorOption expects an ERRORS or ERR keyword, then an argument and a literal that are
 * kept only as a pair. Both methods take a cursor from the fragment, record its root index in cp,
 * and back out of partial matches with Rollback, Restore or Reset to cp. A bit word called @switch
 * marks which alternatives have been tried, so a jump back to a retry label attempts each one at
 * most once.
 */
#pragma warning disable
#nullable disable

using System.Buffers;
using Zenletia.Common.AST;
using Zenletia.Parsers.Coco;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;
using static Miberia.Ora.Script.Parser.Tokens;
using Miberia.Ora.Script.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Ora.Script.Parser;

public partial class ScriptParser : Zenletia.Common.Tools.Parser.BaseParser<OrasSource>,
    SnowFlake.Common.Script.Ast.IScriptParser
{
    /// <summary>
    /// Tries a literal expression first, so a token that parses as a literal never reaches the
    /// keyword list. On success it syncs the cursor to its parent and wraps the literal or keyword
    /// token with CreateSingleShowOption; otherwise it returns null.
    /// </summary>
    protected OrasShowOption ShowSingleOption(
        in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
        // Bit i is set once keyword alternative i, from _BTI at bit 0 to _XQUERY at bit 28, has
        // been attempted; bits 29 to 31 are never touched.
        uint @switch = 0;
        // Root index saved right after allocation; the failure paths reset the cursor to it so the
        // caller's position is left as it was.
        int cp = default;
        OrasLiteralExpr lo = default;
        OrasLiteralExpr e5 = default;
        Fragment<Zenletia.Parsers.Coco.Token> e1;
        // First alternative: parse a literal expression on a child fragment created at the saved
        // point.
        if (s.MλAlloc(ref c))
        {
            cp = c.c.RootIndex;
            c.c.Save();
            e1 = c.c.CreateFragment();
            lo = LiteralExpr(in e1);
            // A failed literal undoes its saved point, and control falls through to the keyword
            // alternative.
            if (lo.MλIsFail())
                c.c.Rollback();
            else
            {
                // Sync and Commit keep the tokens the literal consumed, so SyncParent at L1 hands
                // the advanced position back to the parent.
                c.c.Sync();
                c.c.Commit();
                e5 = lo;
                goto L1;
            }
        }
        // Reached after a failed literal or a failed allocation; rewinds to cp before the keyword
        // alternative starts over.
        c.c.Reset(cp);
        goto L2;
    L1:
        c.c.SyncParent();
        return CreateSingleShowOption(e5);
    L2:
        Zenletia.Parsers.Coco.Token tl = default;
        // Second alternative: a fresh cursor allocation for matching a single keyword token.
        if (!s.MλAlloc(ref c))
        {
            goto L5;
        }
        cp = c.c.RootIndex;
        // With no token left there is nothing to match, so the cursor is reset to cp and null is
        // returned at L7.
        if (!c.c.MoveNext())
        {
            goto L4;
        }
        c.c.Save();
        // Clears bits 28 down to 0 so every keyword alternative after _ALL counts as untried
        // before the chain at L3 runs.
        @switch &= unchecked((uint)~(1 << 28));
        @switch &= unchecked((uint)~(1 << 27));
        @switch &= unchecked((uint)~(1 << 26));
        @switch &= unchecked((uint)~(1 << 25));
        @switch &= unchecked((uint)~(1 << 24));
        @switch &= unchecked((uint)~(1 << 23));
        @switch &= unchecked((uint)~(1 << 22));
        @switch &= unchecked((uint)~(1 << 21));
        @switch &= unchecked((uint)~(1 << 20));
        @switch &= unchecked((uint)~(1 << 19));
        @switch &= unchecked((uint)~(1 << 18));
        @switch &= unchecked((uint)~(1 << 17));
        @switch &= unchecked((uint)~(1 << 16));
        @switch &= unchecked((uint)~(1 << 15));
        @switch &= unchecked((uint)~(1 << 14));
        @switch &= unchecked((uint)~(1 << 13));
        @switch &= unchecked((uint)~(1 << 12));
        @switch &= unchecked((uint)~(1 << 11));
        @switch &= unchecked((uint)~(1 << 10));
        @switch &= unchecked((uint)~(1 << 9));
        @switch &= unchecked((uint)~(1 << 8));
        @switch &= unchecked((uint)~(1 << 7));
        @switch &= unchecked((uint)~(1 << 6));
        @switch &= unchecked((uint)~(1 << 5));
        @switch &= unchecked((uint)~(1 << 4));
        @switch &= unchecked((uint)~(1 << 3));
        @switch &= unchecked((uint)~(1 << 2));
        @switch &= unchecked((uint)~(1 << 1));
        @switch &= unchecked((uint)~(1 << 0));
        // _ALL is checked first and is not covered by @switch. A null Value counts as a mismatch,
        // but MλFailed is still called with it.
        if (c.c.Value == null ? false : c.c.Value.MλMatch(_ALL, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
        {
            MλMatched(c.c.Value);
        }
        else
        {
            MλFailed(c.c.Value);
            goto L3;
        }
    // Shared success point for every keyword alternative: the token that matched becomes the
    // result.
    L0:
        tl = c.c.Value;
        goto L6;
    // Walks the keyword kinds in fixed order, each guarded by its bit. For example, if the token
    // is _LNO, bits 0 to 5 get set by failed tries, bit 6 matches, and control jumps to L0.
    L3:
        if ((@switch & (1 << 0)) == 0)
        {
            // The bit is set before the match, so the alternative is not retried even if control
            // comes back to L3.
            @switch |= unchecked((uint)(1 << 0));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_BTI, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 1)) == 0)
        {
            @switch |= unchecked((uint)(1 << 1));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_BTITLE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 2)) == 0)
        {
            @switch |= unchecked((uint)(1 << 2));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_CON_ID, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 3)) == 0)
        {
            @switch |= unchecked((uint)(1 << 3));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_CON_NAME, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 4)) == 0)
        {
            @switch |= unchecked((uint)(1 << 4));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_EDITION, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 5)) == 0)
        {
            @switch |= unchecked((uint)(1 << 5));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_HISTORY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 6)) == 0)
        {
            @switch |= unchecked((uint)(1 << 6));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_LNO, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 7)) == 0)
        {
            @switch |= unchecked((uint)(1 << 7));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_LOBPREF, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 8)) == 0)
        {
            @switch |= unchecked((uint)(1 << 8));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_LOBPREFETCH, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 9)) == 0)
        {
            @switch |= unchecked((uint)(1 << 9));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_PDBS, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 10)) == 0)
        {
            @switch |= unchecked((uint)(1 << 10));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_PNO, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 11)) == 0)
        {
            @switch |= unchecked((uint)(1 << 11));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_REL, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 12)) == 0)
        {
            @switch |= unchecked((uint)(1 << 12));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_RELEASE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 13)) == 0)
        {
            @switch |= unchecked((uint)(1 << 13));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_REPF, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 14)) == 0)
        {
            @switch |= unchecked((uint)(1 << 14));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_REPFOOTER, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 15)) == 0)
        {
            @switch |= unchecked((uint)(1 << 15));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_REPH, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 16)) == 0)
        {
            @switch |= unchecked((uint)(1 << 16));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_REPHEADER, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 17)) == 0)
        {
            @switch |= unchecked((uint)(1 << 17));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_ROWREF, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 18)) == 0)
        {
            @switch |= unchecked((uint)(1 << 18));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_ROWREFETCH, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 19)) == 0)
        {
            @switch |= unchecked((uint)(1 << 19));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_SGA, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 20)) == 0)
        {
            @switch |= unchecked((uint)(1 << 20));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_SPOO, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 21)) == 0)
        {
            @switch |= unchecked((uint)(1 << 21));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_SPOOL, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 22)) == 0)
        {
            @switch |= unchecked((uint)(1 << 22));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_SQLCODE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 23)) == 0)
        {
            @switch |= unchecked((uint)(1 << 23));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_STATEMENTC, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 24)) == 0)
        {
            @switch |= unchecked((uint)(1 << 24));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_STATEMENTCACHE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 25)) == 0)
        {
            @switch |= unchecked((uint)(1 << 25));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_TTI, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 26)) == 0)
        {
            @switch |= unchecked((uint)(1 << 26));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_TTITLE, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 27)) == 0)
        {
            @switch |= unchecked((uint)(1 << 27));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_USER, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        if ((@switch & (1 << 28)) == 0)
        {
            @switch |= unchecked((uint)(1 << 28));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_XQUERY, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        // All 30 kinds (_ALL plus the 29 guarded ones) failed to match, so the saved point is
        // undone before rewinding to cp.
        c.c.Rollback();
    L4:
        c.c.Reset(cp);
        goto L7;
    L5:
        c.c.Restore();
        goto L3;
    L6:
        c.c.SyncParent();
        // Uses the keyword token itself as the option value, in the same way that L1 uses the
        // literal.
        return CreateSingleShowOption(tl);
    L7:
        return null;
    }

    /// <summary>
    /// Matches ERRORS or ERR, then tries an optional argument and an optional literal. The
    /// backtracking at L3 and L4 returns either both of these or neither; a lone argument or a lone
    /// literal is dropped and left unconsumed.
    /// </summary>
    protected OrasShowOption ShowErrorOption(
        in Fragment<Zenletia.Parsers.Coco.Token> s)
    {
        CursorForFragment<Zenletia.Parsers.Coco.Token> c = default;
        // Bit 2 marks that the ERR alternative was tried, bit 1 that the argument was dropped, and
        // bit 0 that the literal was dropped.
        uint @switch = 0;
        int cp = default;
        int s1 = default;
        Zenletia.Parsers.Coco.Token tl = default;
        OrasShowErrorOptionArgument fo = default;
        OrasShowErrorOptionArgument f1 = default;
        Slice<Zenletia.Parsers.Coco.Token> s2 = default;
        OrasLiteralExpr g0 = default;
        OrasLiteralExpr g1 = default;
        // g2 and g3 hold the values of g1 and f1 from before each optional parse, so a retry can
        // restore the earlier null instead of a partial result.
        OrasLiteralExpr g2 = g1;
        OrasShowErrorOptionArgument g3 = f1;
        if (!s.MλAlloc(ref c))
        {
            goto L3;
        }
        cp = c.c.RootIndex;
        // An empty fragment yields null after resetting to cp.
        if (!c.c.MoveNext())
        {
            goto L6;
        }
        c.c.Save();
        @switch &= unchecked((uint)~(1 << 2));
        // ERRORS is tried before ERR; L5 supplies ERR as the only fallback, guarded by bit 2.
        if (c.c.Value == null ? false : c.c.Value.MλMatch(_ERRORS, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
        {
            MλMatched(c.c.Value);
        }
        else
        {
            MλFailed(c.c.Value);
            goto L5;
        }
    // Keyword accepted and kept in tl; everything after this point is optional.
    L0:
        tl = c.c.Value;
        // This outer saved point covers the argument and the literal; L4 restores it when the
        // argument has to be dropped.
        c.c.Save();
        @switch &= unchecked((uint)~(1 << 1));
        g3 = f1;
        c.c.Save();
        Fragment<Zenletia.Parsers.Coco.Token> e5 = c.c.CreateFragment();
        // Parses the argument on a child fragment. On failure L4 drops it, leaving f1 null, and
        // goes on to the literal.
        fo = ShowErrorOptionArgument(in e5);
        if (fo.MλIsFail())
        {
            c.c.Rollback();
            goto L4;
        }
        c.c.Sync();
        c.c.Commit();
        f1 = fo;
    L1:
        s1 = c.c.RootIndex + 1;
        c.c.Save();
        @switch &= unchecked((uint)~(1 << 0));
        g2 = g1;
        c.c.Save();
        e5 = c.c.CreateFragment();
        // Parses the trailing literal; on failure L3 sets g1 back to its earlier value and goes on
        // to the check at L2.
        g0 = LiteralExpr(in e5);
        if (g0.MλIsFail())
        {
            c.c.Rollback();
            goto L3;
        }
        c.c.Sync();
        c.c.Commit();
        g1 = g0;
    L2:
        c.c.CreateSlice(s1, ref s2);
        // Accepts only when the argument and the literal are both present or both absent. For
        // example, with ERRORS then an argument and no literal, the check fails; L4 clears f1 and
        // the literal is retried at the argument's place, and once that is dropped both are null,
        // so only the keyword is returned.
        if (f1 == null == (g1 == null)) goto L7;
    // First retry: drop the literal once, restore the saved point, and test the pairing again.
    L3:
        if ((@switch & (1 << 0)) == 0)
        {
            // Setting bit 0 first means a second arrival here falls through to Rollback rather
            // than looping.
            @switch |= unchecked((uint)(1 << 0));
            c.c.Restore();
            g1 = g2;
            goto L2;
        }
        c.c.Rollback();
    L4:
        if ((@switch & (1 << 1)) == 0)
        {
            @switch |= unchecked((uint)(1 << 1));
            c.c.Restore();
            f1 = g3;
            goto L1;
        }
        // Both retries are used up, so both saved points opened after the keyword are undone
        // before the ERR alternative is considered.
        c.c.Rollback();
        c.c.Restore();
    L5:
        if ((@switch & (1 << 2)) == 0)
        {
            // Tried only once; if ERR matches, the optional part runs again from L0 with the same
            // logic.
            @switch |= unchecked((uint)(1 << 2));
            if (c.c.Value == null ? false : c.c.Value.MλMatch(_ERR, this, default(Zenletia.Matchine.Runtime.Matcher.RObjectType)))
            {
                MλMatched(c.c.Value);
                goto L0;
            }
            else
                MλFailed(c.c.Value);
        }
        // Neither keyword matched, so the saved point is undone and the cursor is rewound to cp
        // before returning null.
        c.c.Rollback();
    L6:
        c.c.Reset(cp);
        goto L8;
    L7:
        c.c.SyncParent();
        // f1 and g1 are either both null or both set at this point, which the check at L2
        // guarantees.
        return CreateShowErrorOption(tl, f1, g1);
    L8:
        return null;
    }
}
