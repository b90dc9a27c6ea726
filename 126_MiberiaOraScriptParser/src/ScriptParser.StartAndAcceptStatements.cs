/*
 * Parses the ACCEPT and START top-level commands, their option lists and a position keyword, as
 * backtracking matchers over a token fragment. Each method opens a cursor on the incoming fragment
 * and brackets each attempt with Save, then Commit, Rollback or Restore. It tries its keyword
 * alternatives in a fixed order and, on success, syncs the cursor to its parent and builds a node
 * through a Create method. On failure it resets the cursor to the start index and returns null.
 * AcceptStatement parses a literal and then calls AcceptOption repeatedly, which in turn tries the
 * data-type, format, default, prompt and hide options in that order. The bits in t record which
 * alternatives have already been tried, so each one is attempted at most once.
 */
using System.Collections;
using System.Collections.Generic;

using Zenletia.Common.Tools.Parser;

using msa = Miberia.Ora.Script.Ast;

using Zenletia.Matchine.Runtime; using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher; using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
using Zenletia.Parsers.Coco; using System.ComponentModel.Composition; using SnowFlake.Common.Script.Ast;
using Miberia.Ora.Script.Ast;

using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
using Token = Zenletia.Parsers.Coco.Token;


namespace Miberia.Ora.Script.Parser
{
    public partial class ScriptParser : BaseParser<OrasSource>
        , IScriptParser
    {
        /// <summary>
        /// Matches exactly one token that is L, LEFT, C, CENTER, CENTRE, R or RIGHT, tried in that
        /// order, and passes that token to CreatePositionKeyword. If the fragment has no token, the
        /// cursor is reset to x and null is returned.
        /// </summary>
        protected virtual OrasPositionKeyword PositionKeyword(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            uint t = 0u;
            int x = default; Token ao = default;
            if (!s.MλAlloc(ref c)) goto lnil_1;
            x = c.RootIndex;
            if (!c.MoveNext()) goto lnil_2;
            c.Save();
            // t starts at zero, so these clears change nothing here. Each bit later marks one
            // fallback alternative as already tried.
            t &= ~32u; t &= ~16u; t &= ~8u; t &= ~4u; t &= ~2u; t &= ~1u;
            if (!(c.Value!=null ? c.Value.MλMatch(Tokens._L, this) 
                : (_=Tokens._L)==null))
            { MλFailed(c.Value); goto lnil_3; }
            MλMatched(c.Value);
    // This is the shared landing point for every alternative that matched; c.Value is then the
    // keyword token.
    lnil_0:;
            ao=c.Value;
            goto lsucc_;
    lnil_3:;
            // Each fallback is guarded by its own bit, so it runs at most once before the method
            // gives up.
            if ((t&1u)==0u) { t|=1u;
            if (c.Value!=null ? c.Value.MλMatch(Tokens._LEFT, this) 
                : (_=Tokens._LEFT)==null)
            { MλMatched(c.Value); goto lnil_0; }
            MλFailed(c.Value); }
            if ((t&2u)==0u) { t|=2u;
            if (c.Value!=null ? c.Value.MλMatch(Tokens._C, this) 
                : (_=Tokens._C)==null)
            { MλMatched(c.Value); goto lnil_0; }
            MλFailed(c.Value); }
            if ((t&4u)==0u) { t|=4u;
            if (c.Value!=null ? c.Value.MλMatch(Tokens._CENTER, this) 
                : (_=Tokens._CENTER)==null)
            { MλMatched(c.Value); goto lnil_0; }
            MλFailed(c.Value); }
            if ((t&8u)==0u) { t|=8u;
            if (c.Value!=null ? c.Value.MλMatch(Tokens._CENTRE, this) 
                : (_=Tokens._CENTRE)==null)
            { MλMatched(c.Value); goto lnil_0; }
            MλFailed(c.Value); }
            if ((t&16u)==0u) { t|=16u;
            if (c.Value!=null ? c.Value.MλMatch(Tokens._R, this) 
                : (_=Tokens._R)==null)
            { MλMatched(c.Value); goto lnil_0; }
            MλFailed(c.Value); }
            if ((t&32u)==0u) { t|=32u;
            if (c.Value!=null ? c.Value.MλMatch(Tokens._RIGHT, this) 
                : (_=Tokens._RIGHT)==null)
            { MλMatched(c.Value); goto lnil_0; }
            MλFailed(c.Value); }
            // No alternative matched: the saved position is undone and the cursor is reset to x,
            // leaving the input unconsumed for the caller.
            c.Rollback();
    lnil_2:; c.Reset(x); goto lfail;
    lnil_1:; c.Restore(); goto lnil_3;
            lsucc_:;
            c.SyncParent(); return CreatePositionKeyword( ao);
    lfail:;
            return null;
        }
        /// <summary>
        /// Matches START, AT or DOUBLEAT followed by one or more tokens of kind 20005. For example,
        /// START followed by two such tokens gives ao as the keyword and ap as a two-item list.
        /// </summary>
        protected IOrasScriptTopLevelCommand StartStatement(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            uint t = 0u;
            int x = default; Token ao = default; IList<Token> ap = default; int aq = default;
            if (!s.MλAlloc(ref c)) goto lnil_1;
            x = c.RootIndex;
            if (!c.MoveNext()) goto lnil_2;
            c.Save();
            t &= ~4u; t &= ~2u;
            if (!(c.Value!=null ? c.Value.MλMatch(Tokens._START, this) 
                : (_=Tokens._START)==null))
            { MλFailed(c.Value); goto lnil_3; }
            MλMatched(c.Value);
    lnil_0:;
            ao=c.Value;
            t &= ~1u;
            // Each pass saves the cursor before MoveNext, so a token that does not match can be
            // rolled back without losing earlier arguments.
            for( ; true;  ) {
            c.Save();
            if (!c.MoveNext()) goto lnil_4;
            aq = ap==null? 0 : ap.Count;
            if (!(c.Value!=null ? c.Value.MλMatch(20005, this) 
                : (_=20005)==null))
            { MλFailed(c.Value); break; }
            MλMatched(c.Value);
            MatcherOps.AddBinding(ref ap, c.Value);
            // Bit 1 records that at least one argument was bound; success depends on it.
            t|=1u;
            c.Commit();
            }
            // Binding happens only after a match, so trimming to aq keeps every matched argument
            // and discards only the rolled-back lookahead.
            c.Rollback(); MatcherOps.SetLength(ap, aq);
            // With no argument, control falls into lnil_1, which restores the cursor and tries the
            // untried keywords. For example, START with nothing after it then tests AT and
            // DOUBLEAT at the same spot, and the method fails.
            if ((t&1u)!=0u) goto lsucc_;
    lnil_1:; c.Restore(); goto lnil_3;
    lnil_3:;
            if ((t&2u)==0u) { t|=2u;
            if (c.Value!=null ? c.Value.MλMatch(Tokens._AT, this) 
                : (_=Tokens._AT)==null)
            { MλMatched(c.Value); goto lnil_0; }
            MλFailed(c.Value); }
            if ((t&4u)==0u) { t|=4u;
            if (c.Value!=null ? c.Value.MλMatch(Tokens._DOUBLEAT, this) 
                : (_=Tokens._DOUBLEAT)==null)
            { MλMatched(c.Value); goto lnil_0; }
            MλFailed(c.Value); }
            c.Rollback();
    lnil_2:; c.Reset(x); goto lfail;
    // End of input inside the loop ends the argument list. The statement still succeeds if bit 1
    // shows at least one argument.
    lnil_4:; c.Rollback();
            if((t&1u)==0u) goto lnil_1;
            lsucc_:;
            c.SyncParent(); return CreateStart(ao, ap);
    lfail:;
            return null;
        }
        /// <summary>
        /// Matches ACCEPT or ACC, then a required literal expression, then zero or more accept
        /// options.
        /// </summary>
        protected IOrasScriptTopLevelCommand AcceptStatement(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            uint t = 0u;
            int x = default; Token ao = default; OrasLiteralExpr ap = default; OrasLiteralExpr aq = default; OrasAcceptOption ar = default; IList<OrasAcceptOption> @as = default; int at = default;
            if (!s.MλAlloc(ref c)) goto lnil_1;
            x = c.RootIndex;
            if (!c.MoveNext()) goto lnil_2;
            c.Save();
            t &= ~1u;
            if (!(c.Value!=null ? c.Value.MλMatch(Tokens._ACCEPT, this) 
                : (_=Tokens._ACCEPT)==null))
            { MλFailed(c.Value); goto lnil_3; }
            MλMatched(c.Value);
    lnil_0:;
            ao=c.Value;
                c.Save();
                // The literal is required. If it fails, lnil_1 restores the cursor and tries the
                // ACC alternative once, after which the method fails.
                ap=LiteralExpr( c.CreateFragment());
                if (ap.MλIsFail()) { c.Rollback(); goto lnil_1; } c.Sync(); c.Commit(); aq=ap;
                at = @as==null? 0 : @as.Count;
                while(true)
                {
                    // Each option attempt is saved on its own, so a failed AcceptOption rolls back
                    // only its tokens. The loop stops at the first failure.
                    c.Save();
                    ar=AcceptOption( c.CreateFragment());
                    if (ar.MλIsFail()) { c.Rollback();break; } c.Sync(); c.Commit();
                    MatcherOps.AddBinding(ref @as, ar); at = @as==null? 0 : @as.Count;
                }
                MatcherOps.SetLength(@as, at); goto lsucc_;
    lnil_1:; c.Restore(); goto lnil_3;
    lnil_3:;
            if ((t&1u)==0u) { t|=1u;
            if (c.Value!=null ? c.Value.MλMatch(Tokens._ACC, this) 
                : (_=Tokens._ACC)==null)
            { MλMatched(c.Value); goto lnil_0; }
            MλFailed(c.Value); }
            c.Rollback();
    lnil_2:; c.Reset(x); goto lfail;
            lsucc_:;
            // AddBinding runs only on a match, so @as is still its default value when no option
            // followed the literal.
            c.SyncParent(); return CreateAccept(ao, aq, @as);
    lfail:;
            return null;
        }

        /// <summary>
        /// Ordered choice among five option forms, and the first to succeed is returned. Every
        /// failed branch resets the cursor to x before the next branch starts.
        /// </summary>
        protected virtual OrasAcceptOption AcceptOption(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            uint t = 0u;
            int x = default; OrasDataTypeOption ao = default; OrasDataTypeOption ap = default;
            if (s.MλAlloc(ref c))
            {
                x=c.RootIndex;
            c.Save();
            ao=AcceptDataTypeOption( c.CreateFragment());
            if (ao.MλIsFail()) { c.Rollback(); goto lnil_0; } c.Sync(); c.Commit(); ap=ao; goto lsucc_;
            }
    lnil_0:; c.Reset(x); goto lnil_1;
    lsucc_:;
            c.SyncParent(); return ap;
    lnil_1:;
            // This is the second alternative, tried only after the data-type option failed.
            OrasAcceptFormatOption aq = default; OrasAcceptFormatOption ar = default;
            if (s.MλAlloc(ref c))
            {
                x=c.RootIndex;
            c.Save();
            aq=CreateAcceptFormatOption( c.CreateFragment());
            if (aq.MλIsFail()) { c.Rollback(); goto lnil_2; } c.Sync(); c.Commit(); ar=aq; goto lsucc_0;
            }
    lnil_2:; c.Reset(x); goto lnil_3;
    lsucc_0:;
            c.SyncParent(); return ar;
    lnil_3:;
            // DEFAULT or DEF followed by a required literal. For example, DEFAULT 5 yields
            // CreateDefault with the DEFAULT token and the literal 5.
            Token @as = default; OrasLiteralExpr at = default; OrasLiteralExpr au = default;
            if (!s.MλAlloc(ref c)) goto lnil_4;
            x = c.RootIndex;
            if (!c.MoveNext()) goto lnil_5;
            c.Save();
            t &= ~1u;
            if (!(c.Value!=null ? c.Value.MλMatch(Tokens._DEFAULT, this) 
                : (_=Tokens._DEFAULT)==null))
            { MλFailed(c.Value); goto lnil_6; }
            MλMatched(c.Value);
    lnil_7:;
            @as=c.Value;
            c.Save();
            at=LiteralExpr( c.CreateFragment());
            // If the literal fails, lnil_4 restores the cursor and DEF is tried. Once both
            // keywords are spent, the cursor is reset and the prompt alternative follows.
            if (at.MλIsFail()) { c.Rollback(); goto lnil_4; } c.Sync(); c.Commit(); au=at; goto lsucc_1;
    lnil_4:; c.Restore();
    lnil_6:;
            if ((t&1u)==0u) { t|=1u;
            if (c.Value!=null ? c.Value.MλMatch(Tokens._DEF, this) 
                : (_=Tokens._DEF)==null)
            { MλMatched(c.Value); goto lnil_7; }
            MλFailed(c.Value); }
            c.Rollback();
    lnil_5:; c.Reset(x); goto lnil_10;
    lsucc_1:;
            c.SyncParent(); return CreateDefault( @as, au);
    lnil_10:;
            OrasPromptOption av = default; OrasPromptOption aw = default;
            if (s.MλAlloc(ref c))
            {
                x=c.RootIndex;
            c.Save();
            av=PromptOption( c.CreateFragment());
            if (av.MλIsFail()) { c.Rollback(); goto lnil_8; } c.Sync(); c.Commit(); aw=av; goto lsucc_2;
            }
    lnil_8:; c.Reset(x); goto lnil_9;
    lsucc_2:;
            c.SyncParent(); return aw;
    lnil_9:;
            // The last alternative is a single HIDE token; failure here makes the whole method
            // return null.
            Token ax = default;
            if (s.MλAlloc(ref c))
            {
                x=c.RootIndex;
            if (!c.MoveNext()) goto lfail_0;
            if (!(c.Value!=null ? c.Value.MλMatch(Tokens._HIDE, this) 
                : (_=Tokens._HIDE)==null))
            { MλFailed(c.Value) ;goto lfail_0; } MλMatched(c.Value); ax=c.Value;
            goto lsucc_3;
            }
            lfail_0:; c.Reset(x); goto lfail;
            lsucc_3:;
            c.SyncParent(); return CreateHideOption( ax);
    lfail:;
            return null;
        }

        /// <summary>
        /// Matches one data-type keyword token out of six alternatives, tried in order from
        /// BINARY_DOUBLE to NUMBER.
        /// </summary>
        protected virtual OrasDataTypeOption AcceptDataTypeOption(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            uint t = 0u;
            int x = default; Token ao = default;
            if (!s.MλAlloc(ref c)) goto lnil_1;
            x = c.RootIndex;
            if (!c.MoveNext()) goto lnil_2;
            c.Save();
            t &= ~16u; t &= ~8u; t &= ~4u; t &= ~2u; t &= ~1u;
            if (!(c.Value!=null ? c.Value.MλMatch(Tokens._BINARY_DOUBLE, this) 
                : (_=Tokens._BINARY_DOUBLE)==null))
            { MλFailed(c.Value); goto lnil_3; }
            MλMatched(c.Value);
    lnil_0:;
            ao=c.Value;
            goto lsucc_;
    lnil_3:;
            if ((t&1u)==0u) { t|=1u;
            if (c.Value!=null ? c.Value.MλMatch(Tokens._BINARY_FLOAT, this) 
                : (_=Tokens._BINARY_FLOAT)==null)
            { MλMatched(c.Value); goto lnil_0; }
            MλFailed(c.Value); }
            if ((t&2u)==0u) { t|=2u;
            if (c.Value!=null ? c.Value.MλMatch(Tokens._CHAR, this) 
                : (_=Tokens._CHAR)==null)
            { MλMatched(c.Value); goto lnil_0; }
            MλFailed(c.Value); }
            if ((t&4u)==0u) { t|=4u;
            if (c.Value!=null ? c.Value.MλMatch(Tokens._DATE, this) 
                : (_=Tokens._DATE)==null)
            { MλMatched(c.Value); goto lnil_0; }
            MλFailed(c.Value); }
            if ((t&8u)==0u) { t|=8u;
            if (c.Value!=null ? c.Value.MλMatch(Tokens._NUM, this) 
                : (_=Tokens._NUM)==null)
            { MλMatched(c.Value); goto lnil_0; }
            MλFailed(c.Value); }
            if ((t&16u)==0u) { t|=16u;
            if (c.Value!=null ? c.Value.MλMatch(Tokens._NUMBER, this) 
                : (_=Tokens._NUMBER)==null)
            { MλMatched(c.Value); goto lnil_0; }
            MλFailed(c.Value); }
            c.Rollback();
    lnil_2:; c.Reset(x); goto lfail;
    lnil_1:; c.Restore(); goto lnil_3;
            lsucc_:;
            c.SyncParent(); return CreateAcceptDataTypeOption( ao);
    lfail:;
            return null;
        }

        /// <summary>
        /// Parses a FormatClause and wraps it through the same-named overload that takes the
        /// clause. If FormatClause fails, the cursor is reset to its start index and null is
        /// returned.
        /// </summary>
        protected virtual OrasAcceptFormatOption CreateAcceptFormatOption(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            int t = default; OrasFormatClause x = default; OrasFormatClause ao = default;
            if (s.MλAlloc(ref c))
            {
                t=c.RootIndex;
            c.Save();
            x=FormatClause( c.CreateFragment());
            if (x.MλIsFail()) { c.Rollback(); goto lnil_0; } c.Sync(); c.Commit(); ao=x; goto lsucc_;
            }
    lnil_0:; c.Reset(t); goto lnil_1;
    lsucc_:;
            c.SyncParent(); return CreateAcceptFormatOption( ao);
    lnil_1:;
            return null;
        }
        /// <summary>
        /// Matches an optional PromptClause followed by an optional NOPROMPT or NOPR, and succeeds
        /// only if at least one of them is present. Bit 4 marks the retry with the clause left out,
        /// bit 2 marks the keyword treated as absent, and bit 1 marks NOPR as tried.
        /// </summary>
        protected virtual OrasPromptOption PromptOption(in Fragment<Token> s)
        {
            var c = new CursorForFragment<Token>();
            uint t = 0u;
            int x = default; int ao = default; OrasAcceptPromptClause ap = default; OrasAcceptPromptClause aq = default; Slice<Token> ar = default;Token @as = null; Token at = @as; OrasAcceptPromptClause au = aq;
             if (!s.MλAlloc(ref c)) goto lnil_0;
            ao=c.RootIndex;
            c.Save();
            t &= ~4u; au=aq;
            c.Save();
            ap=PromptClause( c.CreateFragment());
            if (ap.MλIsFail()) { c.Rollback(); goto lnil_2; } c.Sync(); c.Commit(); aq=ap;
    lnil_1:;
            x=c.RootIndex+1;
            c.Save();
            // At end of input the keyword part is empty. Setting bit 2 makes a later failure skip
            // the keyword alternatives and go straight to the clause retry.
            if (!c.MoveNext()) { c.Restore(); t|=2u; goto lnil_3; } t &= ~2u; at=@as; t &= ~1u;
            if (!(c.Value!=null ? c.Value.MλMatch(Tokens._NOPROMPT, this) 
                : (_=Tokens._NOPROMPT)==null))
            { MλFailed(c.Value); goto lnil_4; }
            MλMatched(c.Value);
    lnil_5:;
            @as=c.Value;
    lnil_3:;
            c.CreateSlice(x, ref ar);
            // For example, NOPR alone: PromptClause fails, lnil_2 sets bit 4 and retries with aq
            // null, NOPROMPT fails, NOPR matches, and @as makes this test pass.
            if (aq!=null || @as!=null) goto lsucc_;
    // Neither part was found. If the keyword was already treated as absent, the lookahead is
    // rolled back and the clause retry is tried next.
    lnil_0:; if ((t&2u)!=0u) { c.Rollback(); goto lnil_2; }
            c.Restore();
    lnil_4:; if ((t&1u)==0u) { t|=1u;
            if (c.Value!=null ? c.Value.MλMatch(Tokens._NOPR, this) 
                : (_=Tokens._NOPR)==null)
            { MλMatched(c.Value); goto lnil_5; }
            MλFailed(c.Value); }
            if ((t&2u)==0u) { t|=2u; c.Restore(); @as=at;goto lnil_3; }
            c.Rollback(); goto lnil_2;
    // The first time here, the whole sequence is retried without PromptClause; the second time,
    // the cursor is reset to ao and null is returned.
    lnil_2:; if ((t&4u)==0u) { t|=4u;
            c.Restore(); aq=au;goto lnil_1; }
            c.Rollback(); c.Reset(ao); goto lfail;
            lsucc_:;
            c.SyncParent(); return CreatePromptOption( aq, @as);
    lfail:;
            return null;
        }
    }
}
