/*
 * Parses sequence patterns from a token stream into AST nodes by recursive descent with
 * backtracking. Each public Parse method wraps one private production and succeeds only if that
 * production matches and no token is left over. Each private production takes a Fragment, tries
 * its parts or alternatives in order, and returns null on failure. Every nested attempt follows
 * the same cursor order: Save, create a fragment, call the sub-production, then Rollback on
 * failure or Sync and Commit on success. Successful returns call SyncParent, and failing returns
 * call Reset(rootIndex).
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Matchine.Runtime.Collections;

using AST=Snowflake.SnowConvert.Python.AST;
using Parsers=Zenletia.Parsers.Coco;
using FailTest=Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;
using MatcherOps=Zenletia.Matchine.Runtime.MatcherOps;
using Zenletia.Common.Tools.Parser;
namespace Snowflake.SnowConvert.Python.Parser
{
    public partial class PythonParser : BaseParser<AST.PySource>
    {
        /// <summary>
        /// Parser that parses enumerable tokens in CPUnderscore production.
        /// </summary>
        /// <param name="s">Value to parse</param>
        /// <returns>An AST node, PyCPUnderscoreNode if the parsing is succeeded or null.</returns>
        public AST.PyCPUnderscore ParseCPUnderscore(System.Collections.Generic.IEnumerable<Parsers.Token> s)
        {
            // Whole-input parse: CPUnderscore must match, and then MoveNext must find no further
            // token. An underscore token alone therefore succeeds, but one followed by any other
            // token returns null after Reset.
            CursorForEnum<Parsers.Token> c=default(CursorForEnum<Parsers.Token>);
            int rootIndex=0;
            AST.PyCPUnderscore r=null,t=null;
            if(AllocOps.MλAlloc(s,ref c))
            {
                rootIndex=c.c.RootIndex;
                c.c.Save();
                Fragment<Parsers.Token> f=c.c.CreateFragment();
                r=this.CPUnderscore(in f);
                if(FailTest.MλIsFail(r))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t=r;
                    // A leftover token means the production matched only a prefix of the input,
                    // which this entry point rejects.
                    if(!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return t;
                    }
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Matches exactly one token of kind Tokens._UNDERSCORE and builds the node from it. An
        /// empty fragment or any other token leads to Reset and null.
        /// </summary>
        private AST.PyCPUnderscore CPUnderscore(in Fragment<Parsers.Token> s)
        {
            var c=default(CursorForFragment<Parsers.Token>);
            var rootIndex=0;
            Parsers.Token __UNDERSCORE=null;
            if(s.MλAlloc(ref c))
            {
                rootIndex=c.c.RootIndex;
                if(c.c.MoveNext())
                {
                    // A null Value counts as a mismatch. MλFailed or MλMatched is called with the
                    // current token either way.
                    if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._UNDERSCORE,this,default(RObjectType)))
                        MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        __UNDERSCORE=c.c.Value;
                        c.c.SyncParent();
                        return CreateCPUnderscore(__UNDERSCORE);
                    }
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Parser that parses enumerable tokens in SequencePattern production.
        /// </summary>
        /// <param name="s">Value to parse</param>
        /// <returns>An AST node, PySequencePatternNode if the parsing is succeeded or null.</returns>
        public AST.PySequencePattern ParseSequencePattern(System.Collections.Generic.IEnumerable<Parsers.Token> s)
        {
            // Same whole-input wrapper as ParseCPUnderscore, here around SequencePattern.
            CursorForEnum<Parsers.Token> c=default(CursorForEnum<Parsers.Token>);
            int rootIndex=0;
            AST.PySequencePattern r=null,t=null;
            if(AllocOps.MλAlloc(s,ref c))
            {
                rootIndex=c.c.RootIndex;
                c.c.Save();
                Fragment<Parsers.Token> f=c.c.CreateFragment();
                r=this.SequencePattern(in f);
                if(FailTest.MλIsFail(r))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t=r;
                    if(!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return t;
                    }
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Ordered choice: the bracketed form is tried first, and the parenthesized form is tried
        /// only if the first fails. The first success wins, and either result is returned as
        /// PySequencePattern.
        /// </summary>
        private AST.PySequencePattern SequencePattern(in Fragment<Parsers.Token> s)
        {
            var c=default(CursorForFragment<Parsers.Token>);
            var rootIndex=0;
            AST.PyBMaybeSeqPattern r=null,t=null;
            Fragment<Parsers.Token> f;
            if(s.MλAlloc(ref c))
            {
                rootIndex=c.c.RootIndex;
                c.c.Save();
                f=c.c.CreateFragment();
                r=this.BMaybeSeqPattern(in f);
                if(FailTest.MλIsFail(r))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t=r;
                    c.c.SyncParent();
                    return t;
                }
            }
            // Reset to rootIndex before the second alternative, so it reads the fragment from its
            // first token rather than from where the failed bracket attempt stopped.
            c.c.Reset(rootIndex);
            AST.PyPOpenSeqPattern u=null,v=null;
            if(s.MλAlloc(ref c))
            {
                rootIndex=c.c.RootIndex;
                c.c.Save();
                f=c.c.CreateFragment();
                u=this.POpenSeqPattern(in f);
                if(FailTest.MλIsFail(u))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    v=u;
                    c.c.SyncParent();
                    return v;
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Matches LBRACKET, an optional MaybeSequencePattern, then RBRACKET. Bit 0 of nextIndex
        /// records whether the fallback without the optional part was already tried, which limits
        /// the loop to two attempts at the closing token.
        /// </summary>
        private AST.PyBMaybeSeqPattern BMaybeSeqPattern(in Fragment<Parsers.Token> s)
        {
            var c=default(CursorForFragment<Parsers.Token>);
            uint nextIndex=default(uint);
            var rootIndex=0;
            Parsers.Token __LBRACKET=null;
            AST.PyMaybeSequencePattern r=null;
            Parsers.Token u=null;
            AST.PyMaybeSequencePattern optional1=null;
            bool retry=true;
            bool matchClose=false;

            if(s.MλAlloc(ref c))
            {
                rootIndex=c.c.RootIndex;
                retry=false;
                if(c.c.MoveNext())
                {
                    if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._LBRACKET,this,default(RObjectType)))
                        MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        __LBRACKET=c.c.Value;
                        // Two Saves are taken here. The second pairs with the Rollback or Commit
                        // right after the inner parse. The first stays for the loop's Restore (the
                        // retry without the optional part) or for its final Rollback.
                        c.c.Save();
                        nextIndex&=~1u;
                        c.c.Save();
                        Fragment<Parsers.Token> g=c.c.CreateFragment();
                        r=this.MaybeSequencePattern(in g);
                        if(FailTest.MλIsFail(r))
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            optional1=r;
                            matchClose=true;
                        }
                        // retry is set whether or not the inner parse succeeded. After a failed
                        // inner parse matchClose stays false, so the first loop pass skips the
                        // closing check and goes straight to the fallback.
                        retry=true;
                    }
                }
            }
            // Trace: when the optional part does not parse, the first pass sets bit 0 and restores
            // to just after LBRACKET, and the second pass must then find RBRACKET. When the
            // optional part parses but RBRACKET does not follow, the second pass retries RBRACKET
            // right after LBRACKET. If LBRACKET itself did not match, retry is false and the loop
            // is skipped.
            while(retry)
            {
                if(matchClose && c.c.MoveNext())
                {
                    if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._RBRACKET,this,default(RObjectType)))
                        MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        u=c.c.Value;
                        c.c.SyncParent();
                        // The node gets the opening token, the inner node (null on the fallback
                        // pass) and the closing token.
                        return CreateBMaybeSeqPattern(__LBRACKET,optional1,u);
                    }
                }
                // Bit 0 already set means both passes missed the closing token, so the method
                // gives up and returns null.
                if((nextIndex & 1u)!=0u)
                {
                    c.c.Rollback();
                    break;
                }
                nextIndex|=1u;
                // Restore goes back to the first Save, just after the opening token. optional1 is
                // cleared so that a node from the abandoned path is not kept.
                c.c.Restore();
                optional1=null;
                matchClose=true;
            }
            c.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Same shape as BMaybeSeqPattern, with LPAR, an optional OpenSequencePattern, then RPAR.
        /// For example, if the inner parse fails, the second pass accepts RPAR directly after LPAR.
        /// </summary>
        private AST.PyPOpenSeqPattern POpenSeqPattern(in Fragment<Parsers.Token> s)
        {
            var c=default(CursorForFragment<Parsers.Token>);
            uint nextIndex=default(uint);
            var rootIndex=0;
            Parsers.Token __LPAR=null;
            AST.PyOpenSequencePattern r=null;
            Parsers.Token u=null;
            AST.PyOpenSequencePattern optional1=null;
            bool retry=true;
            bool matchClose=false;

            if(s.MλAlloc(ref c))
            {
                rootIndex=c.c.RootIndex;
                retry=false;
                if(c.c.MoveNext())
                {
                    if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._LPAR,this,default(RObjectType)))
                        MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        __LPAR=c.c.Value;
                        // Double Save for the same reason as in BMaybeSeqPattern: the inner Save
                        // belongs to the optional part, and the outer one to the loop's Restore or
                        // Rollback.
                        c.c.Save();
                        nextIndex&=~1u;
                        c.c.Save();
                        Fragment<Parsers.Token> g=c.c.CreateFragment();
                        r=this.OpenSequencePattern(in g);
                        if(FailTest.MλIsFail(r))
                            c.c.Rollback();
                        else
                        {
                            c.c.Sync();
                            c.c.Commit();
                            optional1=r;
                            matchClose=true;
                        }
                        retry=true;
                    }
                }
            }
            while(retry)
            {
                if(matchClose && c.c.MoveNext())
                {
                    if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._RPAR,this,default(RObjectType)))
                        MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        u=c.c.Value;
                        c.c.SyncParent();
                        return CreatePOpenSeqPattern(__LPAR,optional1,u);
                    }
                }
                if((nextIndex & 1u)!=0u)
                {
                    c.c.Rollback();
                    break;
                }
                nextIndex|=1u;
                // Fallback pass: go back to just after LPAR with no inner node, so only RPAR may
                // follow.
                c.c.Restore();
                optional1=null;
                matchClose=true;
            }
            c.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Parser that parses enumerable tokens in OpenSequencePattern production.
        /// </summary>
        /// <param name="s">Value to parse</param>
        /// <returns>An AST node, PyOpenSequencePatternNode if the parsing is succeeded or null.</returns>
        public AST.PyOpenSequencePattern ParseOpenSequencePattern(System.Collections.Generic.IEnumerable<Parsers.Token> s)
        {
            CursorForEnum<Parsers.Token> c=default(CursorForEnum<Parsers.Token>);
            int rootIndex=0;
            AST.PyOpenSequencePattern r=null,t=null;
            if(AllocOps.MλAlloc(s,ref c))
            {
                rootIndex=c.c.RootIndex;
                c.c.Save();
                Fragment<Parsers.Token> f=c.c.CreateFragment();
                r=this.OpenSequencePattern(in f);
                if(FailTest.MλIsFail(r))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t=r;
                    if(!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return t;
                    }
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Matches MaybeStarPattern, a required COMMA, then an optional MaybeSequencePattern. A
        /// failed first item, end of input or a non-comma token returns null after Reset, because
        /// the comma is mandatory here.
        /// </summary>
        private AST.PyOpenSequencePattern OpenSequencePattern(in Fragment<Parsers.Token> s)
        {
            var c=default(CursorForFragment<Parsers.Token>);
            uint nextIndex=default(uint);
            var rootIndex=0;
            AST.PyMaybeStarPattern r=null,t=null;
            Parsers.Token u=null;
            AST.PyMaybeSequencePattern v=null;
            AST.PyMaybeSequencePattern optional1=null;

            if(s.MλAlloc(ref c))
            {
                rootIndex=c.c.RootIndex;
                c.c.Save();
                Fragment<Parsers.Token> g=c.c.CreateFragment();
                r=this.MaybeStarPattern(in g);
                if(FailTest.MλIsFail(r))
                {
                    c.c.Rollback();
                    c.c.Reset(rootIndex);
                    return null;
                }
                c.c.Sync();
                c.c.Commit();
                t=r;
                if(!c.c.MoveNext())
                {
                    c.c.Reset(rootIndex);
                    return null;
                }
                if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._COMMA,this,default(RObjectType)))
                {
                    MλFailed(c.c.Value);
                    c.c.Reset(rootIndex);
                    return null;
                }
                MλMatched(c.c.Value);
                u=c.c.Value;
                // Same double Save as in the bracket forms. The inner Save pairs with the Rollback
                // or Commit of the optional tail, and the outer one with the later Restore.
                c.c.Save();
                nextIndex&=~1u;
                c.c.Save();
                g=c.c.CreateFragment();
                v=this.MaybeSequencePattern(in g);
                // If the tail parses, the node carries all three parts and is returned at once.
                if(FailTest.MλIsFail(v))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    optional1=v;
                    c.c.SyncParent();
                    return CreateOpenSequencePattern(t,u,optional1);
                }
            }
            // When the tail fails, bit 0 is still clear from the step after the comma, so control
            // falls through to Restore. The node is then built with a null tail: for x followed by
            // COMMA, the result holds x, the comma token and null.
            if((nextIndex & 1u)!=0u)
            {
                c.c.Rollback();
                c.c.Reset(rootIndex);
                return null;
            }
            nextIndex|=1u;
            c.c.Restore();
            optional1=null;
            c.c.SyncParent();
            return CreateOpenSequencePattern(t,u,optional1);
        }
        /// <summary>
        /// Parser that parses enumerable tokens in MaybeSequencePattern production.
        /// </summary>
        /// <param name="s">Value to parse</param>
        /// <returns>An AST node, PyMaybeSequencePatternNode if the parsing is succeeded or null.</returns>
        public AST.PyMaybeSequencePattern ParseMaybeSequencePattern(System.Collections.Generic.IEnumerable<Parsers.Token> s)
        {
            // Same whole-input wrapper, here around MaybeSequencePattern.
            CursorForEnum<Parsers.Token> c=default(CursorForEnum<Parsers.Token>);
            int rootIndex=0;
            AST.PyMaybeSequencePattern r=null,t=null;
            if(AllocOps.MλAlloc(s,ref c))
            {
                rootIndex=c.c.RootIndex;
                c.c.Save();
                Fragment<Parsers.Token> f=c.c.CreateFragment();
                r=this.MaybeSequencePattern(in f);
                if(FailTest.MλIsFail(r))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t=r;
                    if(!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return t;
                    }
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Matches MaybeStarPattern, then zero or more COMMA MaybeStarPattern pairs, then an
        /// optional trailing COMMA. Items are bound into u and separators into v, so n items end
        /// with n-1 commas in v.
        /// </summary>
        private AST.PyMaybeSequencePattern MaybeSequencePattern(in Fragment<Parsers.Token> s)
        {
            var c=default(CursorForFragment<Parsers.Token>);
            var nextIndex=0u;
            var rootIndex=0;
            AST.PyMaybeStarPattern r=null;
            IList<AST.PyMaybeStarPattern> u=null;
            IList<Parsers.Token> v=null;
            AST.PyMaybeStarPattern x=null;
            Parsers.Token optional1=null;
            // Snapshot of the u and v counts taken before each comma attempt. It is used to drop a
            // comma that was bound but not followed by an item.
            SequenceCounts2<int,int> o1=null;
            bool trailingFailed=true;

            if(s.MλAlloc(ref c))
            {
                rootIndex=c.c.RootIndex;
                c.c.Save();
                Fragment<Parsers.Token> g=c.c.CreateFragment();
                r=this.MaybeStarPattern(in g);
                if(FailTest.MλIsFail(r))
                {
                    c.c.Rollback();
                    c.c.Reset(rootIndex);
                    return null;
                }
                c.c.Sync();
                c.c.Commit();
                MatcherOps.AddBinding(ref u,r);
                // truncate is cleared only when the input runs out at the loop head. On the first
                // pass o1 is still null there, and the SetLength calls would fail on it.
                bool truncate=true;
                while(true)
                {
                    // Each pass Saves before reading the comma. The Rollback after the loop
                    // therefore returns to just before the token that ended the list.
                    c.c.Save();
                    if(!c.c.MoveNext())
                    {
                        truncate=false;
                        break;
                    }
                    // o1 is taken only after MoveNext succeeds, so it exists whenever truncate is
                    // still true after the loop.
                    o1=new SequenceCounts2<int,int>(u == null?0:u.Count, v == null?0:v.Count);
                    if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._COMMA,this,default(RObjectType)))
                    {
                        MλFailed(c.c.Value);
                        break;
                    }
                    MλMatched(c.c.Value);
                    MatcherOps.AddBinding(ref v,c.c.Value);
                    c.c.Save();
                    g=c.c.CreateFragment();
                    x=this.MaybeStarPattern(in g);
                    if(FailTest.MλIsFail(x))
                    {
                        c.c.Rollback();
                        break;
                    }
                    c.c.Sync();
                    c.c.Commit();
                    MatcherOps.AddBinding(ref u,x);
                    // The second Commit settles this pass's Save from the loop head once both
                    // comma and item are kept. The first Commit settles the item's own Save.
                    c.c.Commit();
                }
                // Example, a COMMA b COMMA at the end of input. The passes bind a, then the first
                // comma and b. The next pass binds the second comma, finds no item, and truncation
                // cuts u back to 2 and v back to 1 using o1 = (2,1).
                if(truncate)
                {
                    MatcherOps.SetLength(u,o1.maybePattern);
                    MatcherOps.SetLength(v,o1.commas);
                }
                // Rewind to before the token that ended the list, so a dropped comma can be read
                // again as the optional trailing comma. In the example, optional1 becomes that
                // second comma.
                c.c.Rollback();
                c.c.Save();
                // End of input right after the list is a success with no trailing comma. Bit 0 is
                // set and trailingFailed is cleared, so the fallback below is skipped.
                if(!c.c.MoveNext())
                {
                    nextIndex|=1u;
                    trailingFailed=false;
                }
                else
                {
                    nextIndex&=~1u;
                    if(c.c.Value is null || !c.c.Value.MλMatch(Tokens._COMMA,this,default(RObjectType)))
                        MλFailed(c.c.Value);
                    else
                    {
                        MλMatched(c.c.Value);
                        optional1=c.c.Value;
                        trailingFailed=false;
                    }
                }
            }
            // Reached when a non-comma token follows the list; bit 0 was cleared above. Restore
            // returns to the Save just before that token, leaving it for the caller, and the node
            // is built with optional1 null.
            if(trailingFailed)
            {
                if((nextIndex & 1u)!=0u)
                {
                    c.c.Rollback();
                    c.c.Reset(rootIndex);
                    return null;
                }
                c.c.Restore();
                nextIndex|=1u;
                optional1=null;
            }
            c.c.SyncParent();
            return CreateMaybeSequencePattern(u,v,optional1);
        }
        /// <summary>
        /// Parser that parses enumerable tokens in MaybeStarPattern production.
        /// </summary>
        /// <param name="s">Value to parse</param>
        /// <returns>An AST node, PyMaybeStarPatternNode if the parsing is succeeded or null.</returns>
        public AST.PyMaybeStarPattern ParseMaybeStarPattern(System.Collections.Generic.IEnumerable<Parsers.Token> s)
        {
            // Same whole-input wrapper, here around MaybeStarPattern.
            CursorForEnum<Parsers.Token> c=default(CursorForEnum<Parsers.Token>);
            int rootIndex=0;
            AST.PyMaybeStarPattern r=null,t=null;
            if(AllocOps.MλAlloc(s,ref c))
            {
                rootIndex=c.c.RootIndex;
                c.c.Save();
                Fragment<Parsers.Token> f=c.c.CreateFragment();
                r=this.MaybeStarPattern(in f);
                if(FailTest.MλIsFail(r))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t=r;
                    if(!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        return t;
                    }
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Ordered choice: MaybeSPattern (a StarPattern) is tried before MaybePattern (a plain
        /// Pattern), each from the fragment start. The result is null only if neither alternative
        /// matches.
        /// </summary>
        private AST.PyMaybeStarPattern MaybeStarPattern(in Fragment<Parsers.Token> s)
        {
            var c=default(CursorForFragment<Parsers.Token>);
            var rootIndex=0;
            AST.PyMaybeSPattern r=null,t=null;
            Fragment<Parsers.Token> f;
            if(s.MλAlloc(ref c))
            {
                rootIndex=c.c.RootIndex;
                c.c.Save();
                f=c.c.CreateFragment();
                r=this.MaybeSPattern(in f);
                if(FailTest.MλIsFail(r))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t=r;
                    c.c.SyncParent();
                    return t;
                }
            }
            // Reset before the second alternative so Pattern starts on the same first token that
            // StarPattern rejected.
            c.c.Reset(rootIndex);
            AST.PyMaybePattern u=null,v=null;
            if(s.MλAlloc(ref c))
            {
                rootIndex=c.c.RootIndex;
                c.c.Save();
                f=c.c.CreateFragment();
                u=this.MaybePattern(in f);
                if(FailTest.MλIsFail(u))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    v=u;
                    c.c.SyncParent();
                    return v;
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }
        /// <summary>
        /// Wraps a successful StarPattern through CreateMaybeSPattern. A failed StarPattern is
        /// rolled back and null is returned.
        /// </summary>
        private AST.PyMaybeSPattern MaybeSPattern(in Fragment<Parsers.Token> s)
        {
            var c=default(CursorForFragment<Parsers.Token>);
            var rootIndex=0;
            AST.PyStarPattern r=null,t=null;
            if(s.MλAlloc(ref c))
            {
                rootIndex=c.c.RootIndex;
                c.c.Save();
                Fragment<Parsers.Token> f=c.c.CreateFragment();
                r=this.StarPattern(in f);
                if(FailTest.MλIsFail(r))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t=r;
                    c.c.SyncParent();
                    return CreateMaybeSPattern(t);
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }

        /// <summary>
        /// Same single-child wrapper for Pattern, through CreateMaybePattern.
        /// </summary>
        private AST.PyMaybePattern MaybePattern(in Fragment<Parsers.Token> s)
        {
            var c=default(CursorForFragment<Parsers.Token>);
            var rootIndex=0;
            AST.PyPattern r=null,t=null;
            if(s.MλAlloc(ref c))
            {
                rootIndex=c.c.RootIndex;
                c.c.Save();
                Fragment<Parsers.Token> f=c.c.CreateFragment();
                r=this.Pattern(in f);
                if(FailTest.MλIsFail(r))
                    c.c.Rollback();
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    t=r;
                    c.c.SyncParent();
                    return CreateMaybePattern(t);
                }
            }
            c.c.Reset(rootIndex);
            return null;
        }
    }
}
