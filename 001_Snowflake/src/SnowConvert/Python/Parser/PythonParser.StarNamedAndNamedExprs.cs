/*
 * Implements backtracking rules of a Python parser for comma-separated lists of starred or named
 * expressions, for `:=` assignment expressions and for their wrapper nodes, building each node
 * through a Create* factory. Each rule opens a cursor on its token fragment with MλAlloc and tries
 * its sub-rules in order. Each sub-rule call is bracketed by Save, then Sync and Commit on success
 * or Rollback on failure, and the rule calls SyncParent before building its node. A failed rule
 * calls Reset to its saved root index and returns null. The public Parse* methods run one rule
 * over a whole token sequence and keep the result only if no token is left over.
 */
namespace Snowflake.SnowConvert.Python.Parser
{
    using System;
    using System.Linq;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.Immutable;
    using Zenletia.Parsers.Coco;
    using Snowflake.SnowConvert.Python.AST;

    using PyToken = Zenletia.Parsers.Coco.Token;
    using Zenletia.Common.Tools.Parser;
    using SC = System.Collections;
    using MatchState = System.Int32;
    using Zenletia.Matchine.Runtime;
    using Zenletia.Matchine.Runtime.Collections;
    using Zenletia.Matchine.Runtime.Matcher;
    using Zenletia.Matchine.Runtime.FailTest.AnyTypeButStructMatch;
    using Zenletia.Matchine.Runtime.FailTest.Nullable;
    using MatcherOps = Zenletia.Matchine.Runtime.MatcherOps;
    using AST = Zenletia.Common.AST;


    public partial class PythonParser : BaseParser<PySource>
    {
        /// <summary>
        /// Wraps a starred operand (a StarBitwiseOr, such as `*rest`) in a PyStarExprStar node; if
        /// StarBitwiseOr fails, the cursor is reset and null returned.
        /// </summary>
        PyStarExprStar StarExprStar( in Fragment<PyToken> s )
        {
            
            CursorForFragment<PyToken> c = default(CursorForFragment<PyToken>);
            int savedIndex0 = 0;
            PyStarBitwiseOr starBitwiseOr0 = default(PyStarBitwiseOr);
            PyStarBitwiseOr starBitwiseOr1 = default(PyStarBitwiseOr);
    
            // When MλAlloc cannot open a cursor, the block is skipped and control falls straight
            // to Reset and a null result.
            if(s.MλAlloc(ref c))
            {
                // The root index is taken before anything is consumed, so Reset can put the cursor
                // back where this rule began if the alternative fails.
                savedIndex0 = c.c.RootIndex;
                c.c.Save();
                // The sub-rule parses its own fragment from the current position; Sync and Commit
                // keep its progress, and Rollback drops back to the save made just before.
                starBitwiseOr0 = StarBitwiseOr(c.c.CreateFragment());
                if(starBitwiseOr0.MλIsFail())
                { c.c.Rollback();}
                else
                { c.c.Sync(); c.c.Commit(); starBitwiseOr1 = starBitwiseOr0; goto _L0;}
    
            }
            c.c.Reset(savedIndex0);
            goto _L1;
    
            _L0:
            c.c.SyncParent();
            return CreateStarExprStar(starBitwiseOr1);
            _L1:
            
            return null;
        }

        /// <summary>
        /// Same shape as StarExprStar, but matches a plain Expr, called without the openedGroup
        /// flag, and wraps it in PyStarExprExpr.
        /// </summary>
        PyStarExprExpr StarExprExpr( in Fragment<PyToken> s )
        {
            
            CursorForFragment<PyToken> c = default(CursorForFragment<PyToken>);
            int savedIndex0 = 0;
            PyExpr expr0 = default(PyExpr);
            PyExpr expr1 = default(PyExpr);
    
            if(s.MλAlloc(ref c))
            {
                savedIndex0 = c.c.RootIndex;
                c.c.Save();
                expr0 = Expr(c.c.CreateFragment());
                if(expr0.MλIsFail())
                { c.c.Rollback();}
                else
                { c.c.Sync(); c.c.Commit(); expr1 = expr0; goto _L0;}
    
            }
            c.c.Reset(savedIndex0);
            goto _L1;
    
            _L0:
            c.c.SyncParent();
            return CreateStarExprExpr(expr1);
            _L1:
            
            return null;
        }

        /// <summary>
        /// Public entry point: parses StarNamedExprs from any token sequence through an
        /// enumerator-backed cursor and returns the node only when the rule used every token.
        /// </summary>
        public PyStarNamedExprs ParseStarNamedExprs( IEnumerable<PyToken> s )
        {
            CursorForEnum<PyToken> c = default(CursorForEnum<PyToken>);
            int savedIndex0 = 0;
            PyStarNamedExprs starNamedExprs0 = default(PyStarNamedExprs);
            PyStarNamedExprs starNamedExprs1 = default(PyStarNamedExprs);
        
            if(s.MλAlloc(ref c))
            {
                savedIndex0 = c.c.RootIndex;
                c.c.Save();
                starNamedExprs0 = StarNamedExprs(c.c.CreateFragment());
                if(starNamedExprs0.MλIsFail())
                { c.c.Rollback();}
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    starNamedExprs1 = starNamedExprs0;
                    // A token left after a successful match means trailing input, so the match is
                    // discarded. For `a, b )` the rule stops before `)`, this MoveNext finds it,
                    // and the method resets and returns null.
                    if(!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        goto _L0;
                    }
                }
        
            }
            c.c.Reset(savedIndex0);
            goto _L1;
        
            _L0:
            return starNamedExprs1;
            _L1:
            
            return null;
        }

        /// <summary>
        /// Matches one StarNamedExpr, then any number of comma-and-StarNamedExpr pairs, then an
        /// optional trailing comma and an optional BackSlash. The elements are gathered in exprs0
        /// and the separating commas in commas0.
        /// </summary>
        PyStarNamedExprs StarNamedExprs( in Fragment<PyToken> s )
        {
            
            CursorForFragment<PyToken> c = default(CursorForFragment<PyToken>);
            // Bit 2 records that the trailing-comma option has been taken as absent, and bit 1
            // that the BackSlash option has; a set bit stops that option from being chosen again.
            uint state0 = 0;
            int savedIndex0 = 0;
            PyStarNamedExpr starNamedExpr0 = default(PyStarNamedExpr), starNamedExpr1 = default(PyStarNamedExpr);
            IList<PyStarNamedExpr> exprs0 = null;
            IList<PyToken> commas0 = null;
            // backSlash1 ends up holding the trailing comma token and backSlash3 the BackSlash
            // result; backSlash2 and backSlash4 keep their earlier values so a backtrack can put
            // them back.
            PyToken backSlash0 = default(PyToken), backSlash1 = default(PyToken), backSlash2 = default(PyToken), backSlash3 = default(PyToken), backSlash4 = default(PyToken);
            // backTrack0 snapshots both list lengths in each loop pass, after that pass's comma is
            // read but before it is bound.
            SequenceCounts<int,int> backTrack0 = null;
            
            // With no cursor there is nothing to match. Control goes straight to the reset and a
            // null result.
            if(!s.MλAlloc(ref c))
            {
                goto _L4;
            }
            savedIndex0 = c.c.RootIndex;
            c.c.Save();
            // The first element is required; if it fails, control goes to Reset and null.
            starNamedExpr0 = StarNamedExpr(c.c.CreateFragment());
            if(starNamedExpr0.MλIsFail())
            {
                c.c.Rollback();
                goto _L4;
            }
            c.c.Sync();
            c.c.Commit();
            // AddBinding takes the list by ref because exprs0 starts out null.
            MatcherOps.AddBinding(ref exprs0, starNamedExpr0);
            for(;;)
            {
                // Each pass saves the position before its comma, so a pass that cannot finish is
                // undone as a whole at _L0.
                c.c.Save();
                if(!c.c.MoveNext())
                {
                    // Running out of tokens ends the list. The jump skips the truncation because
                    // this pass added nothing and has not yet set backTrack0.
                    goto _L0;
                }
                backTrack0 = new SequenceCounts<int,int>(exprs0 == null ? 0 : exprs0.Count, commas0 == null ? 0 : commas0.Count);
                // A null token or a token other than a comma ends the loop; nothing was added in
                // this pass, so the truncation below changes nothing.
                if(c.c.Value == null || !c.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType)))
                {
                    this.MλFailed(c.c.Value);
                    break;
                }
                else
                { this.MλMatched(c.c.Value); }
                MatcherOps.AddBinding(ref commas0, c.c.Value);
                c.c.Save();
                starNamedExpr1 = StarNamedExpr(c.c.CreateFragment());
                // A comma with no element after it is not part of the list. The pass stops, and
                // the comma is trimmed below and read again as a possible trailing comma.
                if(starNamedExpr1.MλIsFail())
                {
                    c.c.Rollback();
                    break;
                }
                else
                { c.c.Sync(); c.c.Commit(); MatcherOps.AddBinding(ref exprs0, starNamedExpr1); }
                // This Commit drops the pass's own save point, so the comma and element are kept
                // and the next pass starts after them.
                c.c.Commit();
            }
            // Truncating to the snapshot removes a comma bound in a pass that broke off. For `a,
            // b,` the third pass binds the last comma (commas0 count 2) and finds no element, so
            // commas0 goes back to 1 and exprs0 stays at 2.
            MatcherOps.SetLength(exprs0, backTrack0.exprs);
            MatcherOps.SetLength(commas0, backTrack0.commas);
            _L0:
            c.c.Rollback();
            c.c.Save();
            // Trailing-comma option: at end of input it is taken as absent by setting bit 2.
            if(!c.c.MoveNext())
            {
                state0 |= 2u;
            }
            else
            {
                state0 &= ~2u;
                backSlash2 = backSlash1;
                // A token other than a comma jumps to _L3, which goes back before that token and
                // carries on with the comma treated as absent.
                if(c.c.Value == null || !c.c.Value.MλMatch(Tokens._COMMA, this, default(RObjectType)))
                {
                    this.MλFailed(c.c.Value);
                    goto _L3;
                }
                else
                { this.MλMatched(c.c.Value); }
                // In the `a, b,` example, the final comma is stored here.
                backSlash1 = c.c.Value;
            }
            _L1:
            c.c.Save();
            // Bit 1 is cleared on every entry here, so the empty BackSlash choice is open again
            // after a backtrack through _L3.
            state0 &= ~1u;
            backSlash4 = backSlash3;
            c.c.Save();
            // BackSlash is tried last; on success the rule is complete.
            backSlash0 = BackSlash(c.c.CreateFragment());
            if(backSlash0.MλIsFail())
            {
                c.c.Rollback();
            }
            else
            {
                c.c.Sync();
                c.c.Commit();
                backSlash3 = backSlash0;
                goto _L5;
            }
            _L2:
            if((state0 & 1u) == 0)
            {
                state0 |= 1u;
                c.c.Restore();
                backSlash3 = backSlash4;
                goto _L5;
            }
            c.c.Rollback();
            _L3:
            if((state0 & 2u) == 0)
            {
                c.c.Restore();
                state0 |= 2u;
                backSlash1 = backSlash2;
                goto _L1;
            }
            c.c.Rollback();
            _L4:
            c.c.Reset(savedIndex0);
            goto _L6;
            _L5:
            c.c.SyncParent();
            // The node receives both lists and the two optional tokens; an option taken as absent
            // leaves its token at the default value.
            return CreateStarNamedExprs(exprs0, commas0, backSlash1, backSlash3);
            _L6:
            
            return null;
        }

        /// <summary>
        /// Ordered choice: the starred form (StarNameExprStar) is tried first, and only if it fails
        /// the named form (StarNameExprNamed). The winning node is returned as is, not wrapped
        /// again.
        /// </summary>
        PyStarNamedExpr StarNamedExpr( in Fragment<PyToken> s )
        {
            
            CursorForFragment<PyToken> c = default(CursorForFragment<PyToken>);
            int savedIndex0 = 0;
            PyStarNameExprStar starNameExprStar0 = default(PyStarNameExprStar);
            PyStarNameExprStar starNameExprStar1 = default(PyStarNameExprStar);
    
            if(s.MλAlloc(ref c))
            {
                savedIndex0 = c.c.RootIndex;
                c.c.Save();
                starNameExprStar0 = StarNameExprStar(c.c.CreateFragment());
                if(starNameExprStar0.MλIsFail())
                { c.c.Rollback();}
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    starNameExprStar1 = starNameExprStar0;
                    goto _L0;
                }
    
            }
            c.c.Reset(savedIndex0);
            goto _L1;
    
            _L0:
            c.c.SyncParent();
            return starNameExprStar1;
            _L1:
            
            PyStarNameExprNamed starNameExprNamed0 = default(PyStarNameExprNamed);
            PyStarNameExprNamed starNameExprNamed1 = default(PyStarNameExprNamed);
    
            // The second alternative opens a fresh cursor on the same fragment, so it starts from
            // the same token. For `x`, the `*` test fails and NamedExpr is then tried on `x`.
            if(s.MλAlloc(ref c))
            {
                savedIndex0 = c.c.RootIndex;
                c.c.Save();
                starNameExprNamed0 = StarNameExprNamed(c.c.CreateFragment());
                if(starNameExprNamed0.MλIsFail())
                { c.c.Rollback();}
                else
                { c.c.Sync(); c.c.Commit(); starNameExprNamed1 = starNameExprNamed0; goto _L2;}
    
            }
            c.c.Reset(savedIndex0);
            goto _L3;
    
            _L2:
            c.c.SyncParent();
            return starNameExprNamed1;
            _L3:
            
            return null;
        }

        /// <summary>
        /// Matches the same input as StarExprStar, a StarBitwiseOr, but builds a PyStarNameExprStar
        /// for the starred alternative of StarNamedExpr.
        /// </summary>
        PyStarNameExprStar StarNameExprStar( in Fragment<PyToken> s )
        {
            
            CursorForFragment<PyToken> c = default(CursorForFragment<PyToken>);
            int savedIndex0 = 0;
            PyStarBitwiseOr starBitwiseOr0 = default(PyStarBitwiseOr);
            PyStarBitwiseOr starBitwiseOr1 = default(PyStarBitwiseOr);
    
            if(s.MλAlloc(ref c))
            {
                savedIndex0 = c.c.RootIndex;
                c.c.Save();
                starBitwiseOr0 = StarBitwiseOr(c.c.CreateFragment());
                if(starBitwiseOr0.MλIsFail())
                { c.c.Rollback();}
                else
                { c.c.Sync(); c.c.Commit(); starBitwiseOr1 = starBitwiseOr0; goto _L0;}
    
            }
            c.c.Reset(savedIndex0);
            goto _L1;
    
            _L0:
            c.c.SyncParent();
            return CreateStarNameExprStar(starBitwiseOr1);
            _L1:
            
            return null;
        }

        /// <summary>
        /// Wraps a NamedExpr, parsed with openedGroup false, in the node for the named alternative
        /// of StarNamedExpr.
        /// </summary>
        PyStarNameExprNamed StarNameExprNamed( in Fragment<PyToken> s )
        {
            
            CursorForFragment<PyToken> c = default(CursorForFragment<PyToken>);
            int savedIndex0 = 0;
            PyNamedExpr namedExpr0 = default(PyNamedExpr);
            PyNamedExpr namedExpr1 = default(PyNamedExpr);
    
            if(s.MλAlloc(ref c))
            {
                savedIndex0 = c.c.RootIndex;
                c.c.Save();
                namedExpr0 = NamedExpr(c.c.CreateFragment());
                if(namedExpr0.MλIsFail())
                { c.c.Rollback();}
                else
                { c.c.Sync(); c.c.Commit(); namedExpr1 = namedExpr0; goto _L0;}
    
            }
            c.c.Reset(savedIndex0);
            goto _L1;
    
            _L0:
            c.c.SyncParent();
            return CreateStarNameExprNamed(namedExpr1);
            _L1:
            
            return null;
        }

        /// <summary>
        /// Matches a `*` token followed by a BitwiseOr operand, e.g. `*args`; the star token and
        /// the operand both go into the node.
        /// </summary>
        PyStarBitwiseOr StarBitwiseOr( in Fragment<PyToken> s )
        {
            
            CursorForFragment<PyToken> c = default(CursorForFragment<PyToken>);
            int savedIndex0 = 0;
            PyToken star0 = default(PyToken);
            PyFExpr fExpr0 = default(PyFExpr);
            PyFExpr fExpr1 = default(PyFExpr);
    
            if(s.MλAlloc(ref c))
            {
                savedIndex0 = c.c.RootIndex;
                // An empty fragment has no token to read, so control falls to Reset and null.
                if(c.c.MoveNext())
                {
                    // A null or non-star token fails at once, and BitwiseOr is not attempted.
                    if(c.c.Value == null || !c.c.Value.MλMatch(Tokens._STAR, this, default(RObjectType)))
                    { this.MλFailed(c.c.Value); goto _L0; }
                    else
                    { this.MλMatched(c.c.Value); star0 = c.c.Value; }
                    c.c.Save();
                    fExpr0 = BitwiseOr(c.c.CreateFragment());
                    if(fExpr0.MλIsFail())
                    { c.c.Rollback();}
                    else
                    { c.c.Sync(); c.c.Commit(); fExpr1 = fExpr0; goto _L1;}
    
                }
    
            }
            _L0:
            c.c.Reset(savedIndex0);
            goto _L2;
    
            _L1:
            c.c.SyncParent();
            return CreateStarBitwiseOr(star0, fExpr1);
            _L2:
            
            return null;
        }

        /// <summary>
        /// Public entry point for NamedExpr, with the same rule as the other Parse* methods: any
        /// token left over after the match gives null.
        /// </summary>
        public PyNamedExpr ParseNamedExpr( IEnumerable<PyToken> s )
        {
            CursorForEnum<PyToken> c = default(CursorForEnum<PyToken>);
            int savedIndex0 = 0;
            PyNamedExpr namedExpr0 = default(PyNamedExpr);
            PyNamedExpr namedExpr1 = default(PyNamedExpr);
        
            if(s.MλAlloc(ref c))
            {
                savedIndex0 = c.c.RootIndex;
                c.c.Save();
                namedExpr0 = NamedExpr(c.c.CreateFragment());
                if(namedExpr0.MλIsFail())
                { c.c.Rollback();}
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    namedExpr1 = namedExpr0;
                    if(!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        goto _L0;
                    }
                }
        
            }
            c.c.Reset(savedIndex0);
            goto _L1;
        
            _L0:
            return namedExpr1;
            _L1:
            
            return null;
        }

        /// <summary>
        /// Overload that parses with openedGroup false.
        /// </summary>
        PyNamedExpr NamedExpr( in Fragment<PyToken> s )
        {
            return NamedExpr(in s, false);
        }

        /// <summary>
        /// Ordered choice: an assignment expression is tried first, and otherwise a plain
        /// expression; openedGroup reaches only the plain-expression alternative.
        /// </summary>
        PyNamedExpr NamedExpr( in Fragment<PyToken> s, bool openedGroup )
        {
            
            CursorForFragment<PyToken> c = default(CursorForFragment<PyToken>);
            int savedIndex0 = 0;
            PyNamedExprName namedExprName0 = default(PyNamedExprName);
            PyNamedExprName namedExprName1 = default(PyNamedExprName);
    
            if(s.MλAlloc(ref c))
            {
                savedIndex0 = c.c.RootIndex;
                c.c.Save();
                namedExprName0 = NamedExprName(c.c.CreateFragment());
                if(namedExprName0.MλIsFail())
                { c.c.Rollback();}
                else
                { c.c.Sync(); c.c.Commit(); namedExprName1 = namedExprName0; goto _L0;}
    
            }
            c.c.Reset(savedIndex0);
            goto _L1;
    
            _L0:
            c.c.SyncParent();
            return namedExprName1;
            _L1:
            
            PyNamedExprExpr namedExprExpr0 = default(PyNamedExprExpr);
            PyNamedExprExpr namedExprExpr1 = default(PyNamedExprExpr);
    
            if(s.MλAlloc(ref c))
            {
                savedIndex0 = c.c.RootIndex;
                c.c.Save();
                // For `y := 1` the first alternative succeeds and this one is never tried. For `y
                // + 1`, AssignmentExpr fails at `+`, and this alternative starts again from `y`.
                namedExprExpr0 = NamedExprExpr(c.c.CreateFragment(), openedGroup);
                if(namedExprExpr0.MλIsFail())
                { c.c.Rollback();}
                else
                { c.c.Sync(); c.c.Commit(); namedExprExpr1 = namedExprExpr0; goto _L2;}
    
            }
            c.c.Reset(savedIndex0);
            goto _L3;
    
            _L2:
            c.c.SyncParent();
            return namedExprExpr1;
            _L3:
            
            return null;
        }

        /// <summary>
        /// Wraps a successful AssignmentExpr in a PyNamedExprName node; otherwise it resets and
        /// returns null.
        /// </summary>
        PyNamedExprName NamedExprName( in Fragment<PyToken> s )
        {
            
            CursorForFragment<PyToken> c = default(CursorForFragment<PyToken>);
            int savedIndex0 = 0;
            PyAssignmentExpr assignmentExpr0 = default(PyAssignmentExpr);
            PyAssignmentExpr assignmentExpr1 = default(PyAssignmentExpr);
    
            if(s.MλAlloc(ref c))
            {
                savedIndex0 = c.c.RootIndex;
                c.c.Save();
                assignmentExpr0 = AssignmentExpr(c.c.CreateFragment());
                if(assignmentExpr0.MλIsFail())
                { c.c.Rollback();}
                else
                { c.c.Sync(); c.c.Commit(); assignmentExpr1 = assignmentExpr0; goto _L0;}
    
            }
            c.c.Reset(savedIndex0);
            goto _L1;
    
            _L0:
            c.c.SyncParent();
            return CreateNamedExprName(assignmentExpr1);
            _L1:
            
            return null;
        }

        /// <summary>
        /// Overload that parses with openedGroup false.
        /// </summary>
        PyNamedExprExpr NamedExprExpr( in Fragment<PyToken> s )
        {
            return NamedExprExpr(in s, false);
        }

        /// <summary>
        /// Matches an Expr, passing openedGroup on. After the Expr is committed, StopIfMatchToken
        /// with token code 79 must not report failure; if it does, Reset abandons the Expr and null
        /// is returned.
        /// </summary>
        PyNamedExprExpr NamedExprExpr( in Fragment<PyToken> s, bool openedGroup )
        {
            
            CursorForFragment<PyToken> c = default(CursorForFragment<PyToken>);
            int savedIndex0 = 0;
            PyExpr expr0 = default(PyExpr);
            PyExpr expr1 = default(PyExpr);
    
            if(s.MλAlloc(ref c))
            {
                savedIndex0 = c.c.RootIndex;
                c.c.Save();
                expr0 = Expr(c.c.CreateFragment(), openedGroup);
                if(expr0.MλIsFail())
                { c.c.Rollback();}
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    expr1 = expr0;
                    if(!StopIfMatchToken(ref c.c, 79).MλIsFail())
                    { goto _L0; }
                }
    
            }
            c.c.Reset(savedIndex0);
            goto _L1;
    
            _L0:
            c.c.SyncParent();
            return CreateNamedExprExpr(expr1);
            _L1:
            
            return null;
        }

        /// <summary>
        /// Matches a Name, a walrus token and an Expr in sequence, e.g. `n := len(a)`, and puts all
        /// three into the node.
        /// </summary>
        PyAssignmentExpr AssignmentExpr( in Fragment<PyToken> s )
        {
            
            CursorForFragment<PyToken> c = default(CursorForFragment<PyToken>);
            int savedIndex0 = 0;
            PyName name0 = default(PyName);
            PyName name1 = default(PyName);
            PyToken walrus0 = default(PyToken);
            PyExpr expr0 = default(PyExpr);
            PyExpr expr1 = default(PyExpr);
    
            if(s.MλAlloc(ref c))
            {
                savedIndex0 = c.c.RootIndex;
                c.c.Save();
                name0 = Name(c.c.CreateFragment());
                if(name0.MλIsFail())
                { c.c.Rollback();}
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    name1 = name0;
                    // If the name is the last token, this test fails and control falls to Reset
                    // and null.
                    if(c.c.MoveNext())
                    {
                        // Any token other than the walrus, such as the `+` in `y + 1`, fails the
                        // rule at once.
                        if(c.c.Value == null || !c.c.Value.MλMatch(Tokens._WALRUS, this, default(RObjectType)))
                        { this.MλFailed(c.c.Value); goto _L0; }
                        else
                        { this.MλMatched(c.c.Value); walrus0 = c.c.Value; }
                        c.c.Save();
                        // The value Expr is parsed without the openedGroup flag.
                        expr0 = Expr(c.c.CreateFragment());
                        if(expr0.MλIsFail())
                        { c.c.Rollback();}
                        else
                        { c.c.Sync(); c.c.Commit(); expr1 = expr0; goto _L1;}
    
                    }
    
                }
    
            }
            _L0:
            c.c.Reset(savedIndex0);
            goto _L2;
    
            _L1:
            c.c.SyncParent();
            return CreateAssignmentExpr(name1, walrus0, expr1);
            _L2:
            
            return null;
        }

        /// <summary>
        /// Public entry point for the Exprs rule; like the other Parse* methods, it returns null
        /// unless every token is used.
        /// </summary>
        public PyExprs ParseExprs( IEnumerable<PyToken> s )
        {
            CursorForEnum<PyToken> c = default(CursorForEnum<PyToken>);
            int savedIndex0 = 0;
            PyExprs exprs0 = default(PyExprs);
            PyExprs exprs1 = default(PyExprs);
        
            if(s.MλAlloc(ref c))
            {
                savedIndex0 = c.c.RootIndex;
                c.c.Save();
                exprs0 = Exprs(c.c.CreateFragment());
                if(exprs0.MλIsFail())
                { c.c.Rollback();}
                else
                {
                    c.c.Sync();
                    c.c.Commit();
                    exprs1 = exprs0;
                    // Only an exhausted token sequence counts as success; otherwise control goes
                    // to Reset and null.
                    if(!c.c.MoveNext())
                    {
                        c.c.SyncParent();
                        goto _L0;
                    }
                }
        
            }
            c.c.Reset(savedIndex0);
            goto _L1;
        
            _L0:
            return exprs1;
            _L1:
            
            return null;
        }
    }
}
