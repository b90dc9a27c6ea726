/*
 * Parses del-target syntax from a token stream by recursive descent with backtracking: a bare
 * name, one parenthesized target, or a comma-separated target list inside parentheses or brackets.
 * Each rule method opens a cursor on the fragment it is given and saves a position. It then calls
 * a sub-rule on a child fragment. On failure it rolls back to the saved mark; on success it syncs,
 * commits and syncs the parent, and before returning null it resets to its start index. DelTAtom
 * chooses among the atom forms, and DelTargets builds the comma list used by the bracketed forms
 * and by the ParseDelTargets entry point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.Tools.Parser;
using Zenletia.Matchine.Runtime;
using Zenletia.Matchine.Runtime.Collections;
using Zenletia.Matchine.Runtime.Matcher;
using Zenletia.Parsers.Coco;
using FailTestOps = Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch.MatcherOps;

using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.Parser
{
    public partial class PythonParser : Zenletia.Common.Tools.Parser.BaseParser<PySource>
    {
        /// <summary>
        /// Ordered choice: DelTName, then DelTAtomTarget, then DelTAtomTargets, returning the first
        /// success. The order matters: "( T )" is taken by the single-target rule before the list
        /// rule, while for "( T , T )" the single-target rule fails at the comma and the list rule
        /// gets its turn.
        /// </summary>
        private PyDelTAtom DelTAtom(in Fragment<Token> s) {
            var cursor = default(CursorForFragment<Token>);
            var spos = 0;
            // Every alternative allocates its cursor on the same input fragment and begins at
            // spos, so a failed alternative leaves no tokens consumed.
            if (s.MλAlloc(ref cursor))
            {
                spos = cursor.c.RootIndex;
                // The saved mark lets Rollback undo whatever the sub-rule consumed.
                cursor.c.Save();
                var r1 = cursor.c.CreateFragment();
                var r2 = DelTName(in r1);
                if (FailTestOps.MλIsFail(r2)) cursor.c.Rollback();
                else
                {
                    // Copies the child fragment's position into this cursor, drops the saved mark
                    // and passes the position up to the caller's fragment; without SyncParent the
                    // caller would still stand before the matched tokens.
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return r2;
                }
            }
            // Resets to the start index so the next alternative reads the same tokens.
            cursor.c.Reset(spos);

            if (s.MλAlloc(ref cursor))
            {
                spos = cursor.c.RootIndex;
                cursor.c.Save();
                var r1 = cursor.c.CreateFragment();
                var r4 = DelTAtomTarget(in r1);
                if (FailTestOps.MλIsFail(r4)) cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return r4;
                }
            }
            cursor.c.Reset(spos);

            if (s.MλAlloc(ref cursor))
            {
                spos = cursor.c.RootIndex;
                cursor.c.Save();
                var r1 = cursor.c.CreateFragment();
                var r6 = DelTAtomTargets(in r1);
                if (FailTestOps.MλIsFail(r6)) cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return r6;
                }
            }
            cursor.c.Reset(spos);
    
            // Null tells the caller that none of the three forms matched.
            return null;
        }
        
        /// <summary>
        /// Matches one Name and wraps it with CreateDelTName; nothing after the name is consumed.
        /// </summary>
        private PyDelTName DelTName(in Fragment<Token> s) {
            var cursor = default(CursorForFragment<Token>);
            var spos = 0;
            if (s.MλAlloc(ref cursor))
            {
                spos = cursor.c.RootIndex;
                cursor.c.Save();
                var r1 = cursor.c.CreateFragment();
                var r2 = Name(in r1);
                if (FailTestOps.MλIsFail(r2)) cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return CreateDelTName(r2);
                }
            }
            cursor.c.Reset(spos);
    
            return null;
        }
        
        /// <summary>
        /// Entry point over a plain token sequence (CursorForEnum rather than a fragment cursor);
        /// it uses the same save/rollback steps and returns the DelTargets result or null.
        /// </summary>
        private PyDelTargets ParseDelTargets(IEnumerable<Token> s) {
            var cursor = default(CursorForEnum<Token>);
            var spos = 0;
            if (s.MλAlloc(ref cursor))
            {
                spos = cursor.c.RootIndex;
                cursor.c.Save();
                var r1 = cursor.c.CreateFragment();
                var r2 = DelTargets(in r1);
                if (FailTestOps.MλIsFail(r2)) cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return r2;
                }
            }
            cursor.c.Reset(spos);
    
            return null;
        }
        
        /// <summary>
        /// Matches DelTarget (',' DelTarget)* with an optional trailing comma. v1 collects the
        /// targets, v3 the separating commas and v6 the trailing comma. Only a failing first target
        /// makes it return null.
        /// </summary>
        private PyDelTargets DelTargets(in Fragment<Token> s) {
            var cursor = default(CursorForFragment<Token>);
            var spos = 0;
            IList<PyDelTarget> v1 = null;
            IList<Token> v3 = null;
            var v6 = default(Token);
            SequenceCounts<int, int> counts = null;
            if (s.MλAlloc(ref cursor))
            {
                spos = cursor.c.RootIndex;
                cursor.c.Save();
                var r1 = cursor.c.CreateFragment();
                var v2 = DelTarget(in r1);
                // The first target is required; without it the whole list fails and the cursor
                // returns to spos.
                if (FailTestOps.MλIsFail(v2))
                {
                    cursor.c.Rollback();
                    cursor.c.Reset(spos);
                    return null;
                }
                cursor.c.Sync();
                cursor.c.Commit();
                MatcherOps.AddBinding(ref v1, v2);
                var reachedEnd = false;
                // Each pass tries one comma followed by one target; the Save at the top of the
                // pass lets a half-finished pass be undone.
                while (true)
                {
                    cursor.c.Save();
                    // End of input ends the list with nothing to trim, so reachedEnd skips the
                    // trimming below.
                    if (!cursor.c.MoveNext())
                    {
                        reachedEnd = true;
                        break;
                    }
                    // Records the list sizes before this pass adds a comma, so a pass that matches
                    // a comma but no target can be cut back to these sizes.
                    counts = new SequenceCounts<int, int>(v1 == null ? 0 : v1.Count, v3 == null ? 0 : v3.Count);
                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType))))
                    {
                        this.MλFailed(cursor.c.Value);
                        break;
                    }
                    this.MλMatched(cursor.c.Value);
                    MatcherOps.AddBinding(ref v3, cursor.c.Value);
                    cursor.c.Save();
                    var r4 = cursor.c.CreateFragment();
                    var v5 = DelTarget(in r4);
                    // The comma has no target after it: the inner mark is rolled back and the loop
                    // ends, leaving that comma in v3 until the trimming below.
                    if (FailTestOps.MλIsFail(v5))
                    {
                        cursor.c.Rollback();
                        break;
                    }
                    cursor.c.Sync();
                    cursor.c.Commit();
                    MatcherOps.AddBinding(ref v1, v5);
                    // The second Commit drops the pass's outer Save once both the comma and the
                    // target have matched.
                    cursor.c.Commit();
                }
                // counts is always set on this path, because every exit other than end of input
                // comes after the snapshot. Trace "T , T , )": the first pass gives v1=[T,T],
                // v3=[,]; the second pass records (2,1), adds a comma, and DelTarget fails at ")",
                // so v3 is cut back to one comma.
                if (!reachedEnd)
                {
                    MatcherOps.SetLength(v1, counts.exprs);
                    MatcherOps.SetLength(v3, counts.commas);
                }
                // Returns to the last pass's outer mark, just after the last complete target, so a
                // dangling comma is read again below as the trailing comma.
                cursor.c.Rollback();
                cursor.c.Save();
                if (!cursor.c.MoveNext())
                {
                    cursor.c.SyncParent();
                    return CreateDelTargets(v1, v3, v6);
                }
                // A trailing comma is kept apart in v6 and not counted among the separators in v3.
                if (cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType)))
                {
                    this.MλMatched(cursor.c.Value);
                    v6 = cursor.c.Value;
                    cursor.c.SyncParent();
                    return CreateDelTargets(v1, v3, v6);
                }
                this.MλFailed(cursor.c.Value);
            }
            // The next token is not a comma, so Restore puts it back for the caller and the list
            // is returned without a trailing comma.
            cursor.c.Restore();
            cursor.c.SyncParent();
            return CreateDelTargets(v1, v3, v6);
        }
        
        /// <summary>
        /// Matches '(' DelTarget ')' as one parenthesized target; any mismatch resets to spos and
        /// returns null. Because DelTAtom tries it before DelTAtomTargets, "( T )" becomes this
        /// node and never a one-element list.
        /// </summary>
        private PyDelTAtomTarget DelTAtomTarget(in Fragment<Token> s) {
            var cursor = default(CursorForFragment<Token>);
            var spos = 0;
            var v1 = default(Token);
            var v2 = default(PyDelTarget);
            var v3 = default(PyDelTarget);
            var v4 = default(Token);
            if (s.MλAlloc(ref cursor))
            {
                spos = cursor.c.RootIndex;
                if (cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType))))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        v1 = cursor.c.Value;
                        cursor.c.Save();
                        var r3 = cursor.c.CreateFragment();
                        var r4 = DelTarget(in r3);
                        if (FailTestOps.MλIsFail(r4)) cursor.c.Rollback();
                        else
                        {
                            cursor.c.Sync();
                            cursor.c.Commit();
                            v2 = r4;
                            v3 = v2;
                            if (cursor.c.MoveNext())
                            {
                                if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType))))
                                {
                                    // Any token other than ')' after the target fails the match,
                                    // which falls through to the reset below.
                                    this.MλFailed(cursor.c.Value);
                                }
                                else
                                {
                                    this.MλMatched(cursor.c.Value);
                                    v4 = cursor.c.Value;
                                    cursor.c.SyncParent();
                                    return CreateDelAtomTarget(v1, v3, v4);
                                }
                            }
                        }
                    }
                }
            }
            cursor.c.Reset(spos);
    
            return null;
        }
        
        /// <summary>
        /// Tries the parenthesized list first, then the bracketed one, each starting from spos.
        /// </summary>
        private PyDelTAtomTargets DelTAtomTargets(in Fragment<Token> s) {
            var cursor = default(CursorForFragment<Token>);
            var spos = 0;
            if (s.MλAlloc(ref cursor))
            {
                spos = cursor.c.RootIndex;
                cursor.c.Save();
                var r1 = cursor.c.CreateFragment();
                var r2 = DelTAtomTargetsP(in r1);
                if (FailTestOps.MλIsFail(r2)) cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return r2;
                }
            }
            cursor.c.Reset(spos);

            if (s.MλAlloc(ref cursor))
            {
                spos = cursor.c.RootIndex;
                cursor.c.Save();
                var r1 = cursor.c.CreateFragment();
                var r4 = DelTAtomTargetsB(in r1);
                if (FailTestOps.MλIsFail(r4)) cursor.c.Rollback();
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    cursor.c.SyncParent();
                    return r4;
                }
            }
            cursor.c.Reset(spos);
    
            return null;
        }
        
        /// <summary>
        /// Matches '(' [DelTargets] ')'. Bit 1 of mask records whether the fallback without an
        /// inner list has been tried, which allows at most two attempts to find ')'.
        /// </summary>
        private PyDelTAtomTargetsP DelTAtomTargetsP(in Fragment<Token> s) {
            var cursor = default(CursorForFragment<Token>);
            uint mask = 0;
            var spos = 0;
            var v1 = default(Token);
            var v2 = default(PyDelTargets);
            var v3 = default(PyDelTargets);
            var v4 = default(Token);
            // v5 keeps the value v3 had before the list (null), so the fallback can drop a list
            // that was parsed.
            var v5 = v3;
            var tryClose = false;
            if (s.MλAlloc(ref cursor))
            {
                spos = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(spos);
                    return null;
                }
                if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._LPAR, this, default(RObjectType))))
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(spos);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                v1 = cursor.c.Value;
                // This outer mark is the position right after '('; the fallback restores to it.
                cursor.c.Save();
                mask &= ~1U;
                v5 = v3;
                cursor.c.Save();
                var r2 = cursor.c.CreateFragment();
                var r3 = DelTargets(in r2);
                if (FailTestOps.MλIsFail(r3))
                {
                    // DelTargets failed, as it does on "( )"; tryClose stays false, so the loop
                    // goes straight to the fallback.
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    v2 = r3;
                    v3 = v2;
                    tryClose = true;
                }
            }
            while (true)
            {
                // Trace "( )": the first pass skips this check, sets the bit, restores to just
                // after '(', clears v3 and tries again, and MoveNext then reads ')', so a node
                // with no targets is built. For "( T x" the list parses, but 'x' is not ')'. The
                // fallback then expects ')' at T and fails, and because the bit is already set the
                // loop ends.
                if (tryClose && cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._RPAR, this, default(RObjectType))))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        v4 = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateDelTAtomTargetsP(v1, v3, v4);
                    }
                }
                if ((mask & 1U) != 0) break;
                mask |= 1U;
                cursor.c.Restore();
                v3 = v5;
                tryClose = true;
            }
            // Drops the outer mark and goes back to the start index so the caller can try the
            // bracketed form.
            cursor.c.Rollback();
            cursor.c.Reset(spos);
    
            return null;
        }
        
        /// <summary>
        /// Mirrors DelTAtomTargetsP with '[' and ']', including the two-attempt mask logic, so "[
        /// ]" yields a node with no targets.
        /// </summary>
        private PyDelTAtomTargetsB DelTAtomTargetsB(in Fragment<Token> s) {
            var cursor = default(CursorForFragment<Token>);
            uint mask = 0;
            var spos = 0;
            var v1 = default(Token);
            var v2 = default(PyDelTargets);
            var v3 = default(PyDelTargets);
            var v4 = default(Token);
            var v5 = v3;
            var tryClose = false;
            if (s.MλAlloc(ref cursor))
            {
                spos = cursor.c.RootIndex;
                if (!cursor.c.MoveNext())
                {
                    cursor.c.Reset(spos);
                    return null;
                }
                if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._LBRACKET, this, default(RObjectType))))
                {
                    this.MλFailed(cursor.c.Value);
                    cursor.c.Reset(spos);
                    return null;
                }
                this.MλMatched(cursor.c.Value);
                v1 = cursor.c.Value;
                cursor.c.Save();
                mask &= ~1U;
                v5 = v3;
                cursor.c.Save();
                var r2 = cursor.c.CreateFragment();
                var r3 = DelTargets(in r2);
                if (FailTestOps.MλIsFail(r3))
                {
                    cursor.c.Rollback();
                }
                else
                {
                    cursor.c.Sync();
                    cursor.c.Commit();
                    v2 = r3;
                    v3 = v2;
                    tryClose = true;
                }
            }
            while (true)
            {
                if (tryClose && cursor.c.MoveNext())
                {
                    if (!(cursor.c.Value != null && cursor.c.Value.MλMatch(Tokens._RBRACKET, this, default(RObjectType))))
                    {
                        this.MλFailed(cursor.c.Value);
                    }
                    else
                    {
                        this.MλMatched(cursor.c.Value);
                        v4 = cursor.c.Value;
                        cursor.c.SyncParent();
                        return CreateDelTAtomTargetsB(v1, v3, v4);
                    }
                }
                if ((mask & 1U) != 0) break;
                mask |= 1U;
                cursor.c.Restore();
                v3 = v5;
                tryClose = true;
            }
            cursor.c.Rollback();
            cursor.c.Reset(spos);
    
            return null;
        }
        
    }
}
