/*
 * Matchers for Python syntax-tree node kinds, each pairing one node type with one sub-matcher per
 * property of that node. Match tests a single compound: it checks the runtime type, runs the
 * property matchers in a fixed order, returns the first failing result, and otherwise folds every
 * property result into one with Combine. MultiMatchCompound instead enumerates every way the
 * properties can match, threading the result-so-far through nested loops so each yielded result
 * carries the state produced by all properties. Optional properties go through an OptionMatcher
 * and match only when the node value's presence agrees with whether that matcher was specified.
 * GenerateMatchinePattern writes the same structure as text, with property clauses joined by '&'.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST
{
    namespace AMG
    {
        public abstract partial class MatcherProcessor:BaseMatcherProcessor
        {
            public partial class PyLambDefMatcher:BaseTypeMatcher
            {
                /// <summary>
                /// Single-result match for a PyLambDef: the optional LambdaParams must agree with
                /// LambdaParamsPropMatcher, then the required PyExpr must match; any other node
                /// type fails at once.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    // Type gate: a node of any other kind returns MatchResult.Fail without any
                    // property matcher being consulted.
                    if (compound is PyLambDef)
                    {
                        PyLambDef typedCompound = (PyLambDef)compound;
                        // Empty success result that each property's result is folded into; if both
                        // properties pass, it is what Match returns after two Combine calls.
                        var bs = new MatchResult(true);
                        IMatchResult bt;
                        // Value present and pattern specified: delegate to the option's inner
                        // matcher, using MatchCompound because LambdaParams is itself a compound
                        // node, unlike the atom-valued options elsewhere in this class.
                        if(typedCompound.LambdaParams.HasValue && LambdaParamsPropMatcher.Specified)
                        {
                            bt =  LambdaParamsPropMatcher.Matcher.MatchCompound(typedCompound.LambdaParams.Value);
                        }
                        else if(typedCompound.LambdaParams.HasValue == false && LambdaParamsPropMatcher.Specified == false)
                        {
                            bt =  new MatchResult(true);
                        }
                        else
                        {
                            bt =  MatchResult.Fail;
                        }
                        // Returns the failing result itself rather than MatchResult.Fail, and
                        // PyExpr is never tried once the parameters fail.
                        if(!bt.Success) return bt;
                        bs = bs.Combine(bt);
                        // PyExpr is required, so it needs no presence check and is matched
                        // directly.
                        bt = PyExprPropMatcher.MatchCompound(typedCompound.PyExpr);
                        if(!bt.Success) return bt;
                        bs = bs.Combine(bt);
                        return bs;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }

                /// <summary>
                /// Multi-result match: yields one result per combination of property matches, each
                /// built on currBs; a non-PyLambDef node yields an empty sequence rather than a
                /// Fail result.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    // bs is the state handed to each nested matcher; each level overwrites it with
                    // the result it is currently extending.
                    var bs = currBs;
                    if (compound is PyLambDef)
                    {
                        PyLambDef typedCompound = (PyLambDef)compound;
                        IEnumerable<IMatchResult> temp1;
                        if(typedCompound.LambdaParams.HasValue && LambdaParamsPropMatcher.Specified)
                        {
                            temp1 = LambdaParamsPropMatcher.Matcher.MultiMatchCompound(typedCompound.LambdaParams.Value, bs, ctxt);
                        }
                        else if(typedCompound.LambdaParams.HasValue == false && LambdaParamsPropMatcher.Specified == false)
                        {
                            // Absent and unspecified passes the incoming state through unchanged
                            // as the only candidate, so the PyExpr loop still runs once.
                            temp1 = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // Presence mismatch ends the sequence with nothing yielded.
                            yield break;
                        }

                        // For each way the parameters match, every way PyExpr matches from that
                        // state is yielded; if the parameters yield 2 states and PyExpr yields 3
                        // from each, 6 results come out.
                        foreach (var bs1 in temp1)
                        {
                            bs = bs1;
                            // bs is passed as an argument when this enumeration is created, so
                            // reassigning bs inside the loop does not change the state it started
                            // from.
                            foreach (var bs2 in PyExprPropMatcher.MultiMatchCompound(typedCompound.PyExpr, bs, ctxt))
                            {
                                bs = bs2;
                                yield return bs;
                            }
                        }
                    }
                }

                /// <summary>
                /// Writes the textual pattern "(PyLambDef _: ((@`_.LambdaParams`
                /// :L)&amp;(@`_.PyExpr` :E)))", where L and E are the text each sub-matcher appends
                /// for itself.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                     builder.Append("(");
                    builder.Append("PyLambDef _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.LambdaParams` :");
                    // The option wrapper writes its own text here, not its inner Matcher's.
                    LambdaParamsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    // '&' joins the per-property clauses, one clause per property in the same
                    // order Match checks them.
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.PyExpr` :");
                    PyExprPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    // The two closing parentheses balance the "(" before "PyLambDef _" and the "("
                    // in ": (".
                    builder.Append(")");
                    builder.Append(")");
                }
            }

            /// <summary>
            /// Matcher for a PyForIfClause, built from four property matchers: an optional Async
            /// atom, the StarTargets and FExpr compounds, and a sequence matcher over the IfFExpr
            /// list.
            /// </summary>
            public class PyForIfClauseMatcher:BaseTypeMatcher
            {
                /// <summary>
                /// Optional-property matcher: Specified tells whether the pattern constrains Async
                /// at all, and its Matcher is applied to the atom when it does.
                /// </summary>
                OptionMatcher AsyncPropMatcher;

                IMatcher StarTargetsPropMatcher;

                IMatcher FExprPropMatcher;

                /// <summary>
                /// Matches the clause's whole list of PyIfFExpr items at once rather than a single
                /// compound.
                /// </summary>
                ISeqMatcher<PyIfFExpr> IfFExprPropMatcher;
                /// <summary>
                /// Stores the four matchers as given; nothing is checked, so a null argument only
                /// shows up as a NullReferenceException when matching or generating the pattern.
                /// </summary>
                public PyForIfClauseMatcher(OptionMatcher AsyncPropMatcher, IMatcher StarTargetsPropMatcher, IMatcher FExprPropMatcher, ISeqMatcher<PyIfFExpr> IfFExprPropMatcher)
                {
                    this.AsyncPropMatcher = AsyncPropMatcher;
                    this.StarTargetsPropMatcher = StarTargetsPropMatcher;
                    this.FExprPropMatcher = FExprPropMatcher;
                    this.IfFExprPropMatcher = IfFExprPropMatcher;
                }

                /// <summary>
                /// Checks Async, StarTargets, FExpr and IfFExpr in that order and stops at the
                /// first failing result.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is PyForIfClause)
                    {
                        PyForIfClause typedCompound = (PyForIfClause)compound;
                        var bs = new MatchResult(true);
                        IMatchResult bt;
                        // Async present and specified: the inner matcher tests the atom with
                        // MatchAtom.
                        if(typedCompound.Async.HasValue && AsyncPropMatcher.Specified)
                        {
                            bt =  AsyncPropMatcher.Matcher.MatchAtom(typedCompound.Async.Value);
                        }
                        else if(typedCompound.Async.HasValue == false && AsyncPropMatcher.Specified == false)
                        {
                            bt =  new MatchResult(true);
                        }
                        else
                        {
                            // Async presence disagrees with the pattern, so the whole clause fails
                            // before StarTargets is looked at.
                            bt =  MatchResult.Fail;
                        }
                        if(!bt.Success) return bt;
                        bs = bs.Combine(bt);
                        bt = StarTargetsPropMatcher.MatchCompound(typedCompound.StarTargets);
                        if(!bt.Success) return bt;
                        bs = bs.Combine(bt);
                        bt = FExprPropMatcher.MatchCompound(typedCompound.FExpr);
                        if(!bt.Success) return bt;
                        bs = bs.Combine(bt);
                        // The IfFExpr list goes to the sequence matcher with 0 as its first
                        // argument, the same value the multi-match passes.
                        bt = IfFExprPropMatcher.Match(0, typedCompound.IfFExpr);
                        if(!bt.Success) return bt;
                        bs = bs.Combine(bt);
                        return bs;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }

                /// <summary>
                /// Multi-result version: four nested loops, one per property, so each yielded
                /// result is the state after all four properties have matched.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var bs = currBs;
                    if (compound is PyForIfClause)
                    {
                        PyForIfClause typedCompound = (PyForIfClause)compound;
                        IEnumerable<IMatchResult> temp1;
                        if(typedCompound.Async.HasValue && AsyncPropMatcher.Specified)
                        {
                            // Async present and specified: every atom match of the inner matcher
                            // becomes a starting state for the later properties.
                            temp1 = AsyncPropMatcher.Matcher.MultiMatchAtom(typedCompound.Async.Value, bs, ctxt);
                        }
                        else if(typedCompound.Async.HasValue == false && AsyncPropMatcher.Specified == false)
                        {
                            temp1 = MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            // Async presence mismatch yields nothing at all.
                            yield break;
                        }

                        // Nesting follows the same property order as Match, so later properties
                        // always start from the state produced by the earlier ones.
                        foreach (var bs1 in temp1)
                        {
                            bs = bs1;
                            foreach (var bs2 in StarTargetsPropMatcher.MultiMatchCompound(typedCompound.StarTargets, bs, ctxt))
                            {
                                bs = bs2;
                                foreach (var bs3 in FExprPropMatcher.MultiMatchCompound(typedCompound.FExpr, bs, ctxt))
                                {
                                    bs = bs3;
                                    // Innermost level: each result of the list matcher is a
                                    // complete match of the clause and is yielded as it arrives,
                                    // lazily.
                                    foreach (var bs4 in IfFExprPropMatcher.MultiMatch(0, typedCompound.IfFExpr, bs, ctxt))
                                    {
                                        bs = bs4;
                                        yield return bs;
                                    }
                                }
                            }
                        }
                    }
                }

                /// <summary>
                /// Writes "(PyForIfClause _: ((@`_.Async` :A)&amp;(@`_.StarTargets`
                /// :S)&amp;(@`_.FExpr` :F)&amp;(@`_.IfFExpr` :I)))", each letter being a
                /// sub-matcher's own text.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                     builder.Append("(");
                    builder.Append("PyForIfClause _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Async` :");
                    // Async is written through the OptionMatcher wrapper itself, not its inner
                    // Matcher.
                    AsyncPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.StarTargets` :");
                    StarTargetsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.FExpr` :");
                    FExprPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.IfFExpr` :");
                    IfFExprPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }

            /// <summary>
            /// Matcher for a PyForIfClauses node, whose only property is the ForIfClause list,
            /// matched by a sequence matcher.
            /// </summary>
            public class PyForIfClausesMatcher:BaseTypeMatcher
            {
                ISeqMatcher<PyForIfClause> ForIfClausePropMatcher;
                public PyForIfClausesMatcher(ISeqMatcher<PyForIfClause> ForIfClausePropMatcher)
                {
                    this.ForIfClausePropMatcher = ForIfClausePropMatcher;
                }

                /// <summary>
                /// The whole outcome comes from the sequence matcher; a failing result is returned
                /// as it is, and a success is folded into a fresh success result.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is PyForIfClauses)
                    {
                        PyForIfClauses typedCompound = (PyForIfClauses)compound;
                        var bs = new MatchResult(true);
                        IMatchResult bt;
                        bt = ForIfClausePropMatcher.Match(0, typedCompound.ForIfClause);
                        if(!bt.Success) return bt;
                        bs = bs.Combine(bt);
                        return bs;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }

                /// <summary>
                /// Passes each result of the sequence matcher straight through, so this yields
                /// exactly as many results as the list matcher does from currBs.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var bs = currBs;
                    if (compound is PyForIfClauses)
                    {
                        PyForIfClauses typedCompound = (PyForIfClauses)compound;
                        foreach (var bs1 in ForIfClausePropMatcher.MultiMatch(0, typedCompound.ForIfClause, bs, ctxt))
                        {
                            bs = bs1;
                            yield return bs;
                        }
                    }
                }

                /// <summary>
                /// Writes "(PyForIfClauses _: ((@`_.ForIfClause` :C)))"; with a single property
                /// there is no '&amp;'.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                     builder.Append("(");
                    builder.Append("PyForIfClauses _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.ForIfClause` :");
                    ForIfClausePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }

            /// <summary>
            /// Matcher for a PyGenExpAssign node with two required compound properties,
            /// AssignmentExpr and ForIfClauses.
            /// </summary>
            public class PyGenExpAssignMatcher:BaseTypeMatcher
            {
                IMatcher AssignmentExprPropMatcher;

                IMatcher ForIfClausesPropMatcher;
                public PyGenExpAssignMatcher(IMatcher AssignmentExprPropMatcher, IMatcher ForIfClausesPropMatcher)
                {
                    this.AssignmentExprPropMatcher = AssignmentExprPropMatcher;
                    this.ForIfClausesPropMatcher = ForIfClausesPropMatcher;
                }

                /// <summary>
                /// Matches AssignmentExpr first; ForIfClauses is tried only when it succeeds, and
                /// the first failing result is returned as is.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is PyGenExpAssign)
                    {
                        PyGenExpAssign typedCompound = (PyGenExpAssign)compound;
                        var bs = new MatchResult(true);
                        IMatchResult bt;
                        bt = AssignmentExprPropMatcher.MatchCompound(typedCompound.AssignmentExpr);
                        if(!bt.Success) return bt;
                        bs = bs.Combine(bt);
                        bt = ForIfClausesPropMatcher.MatchCompound(typedCompound.ForIfClauses);
                        if(!bt.Success) return bt;
                        bs = bs.Combine(bt);
                        return bs;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }

                /// <summary>
                /// Every AssignmentExpr match is extended by every ForIfClauses match made from it;
                /// a node of another type yields nothing.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var bs = currBs;
                    if (compound is PyGenExpAssign)
                    {
                        PyGenExpAssign typedCompound = (PyGenExpAssign)compound;
                        foreach (var bs1 in AssignmentExprPropMatcher.MultiMatchCompound(typedCompound.AssignmentExpr, bs, ctxt))
                        {
                            bs = bs1;
                            // Starts from bs as it stands right after the outer assignment, that
                            // is, the current AssignmentExpr result.
                            foreach (var bs2 in ForIfClausesPropMatcher.MultiMatchCompound(typedCompound.ForIfClauses, bs, ctxt))
                            {
                                bs = bs2;
                                yield return bs;
                            }
                        }
                    }
                }

                /// <summary>
                /// Writes "(PyGenExpAssign _: ((@`_.AssignmentExpr` :A)&amp;(@`_.ForIfClauses`
                /// :F)))".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                     builder.Append("(");
                    builder.Append("PyGenExpAssign _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.AssignmentExpr` :");
                    AssignmentExprPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.ForIfClauses` :");
                    ForIfClausesPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }

            /// <summary>
            /// Matcher for a PyGenExpExp node, pairing a required Expr with a required
            /// ForIfClauses.
            /// </summary>
            public class PyGenExpExpMatcher:BaseTypeMatcher
            {
                IMatcher ExprPropMatcher;

                IMatcher ForIfClausesPropMatcher;
                public PyGenExpExpMatcher(IMatcher ExprPropMatcher, IMatcher ForIfClausesPropMatcher)
                {
                    this.ExprPropMatcher = ExprPropMatcher;
                    this.ForIfClausesPropMatcher = ForIfClausesPropMatcher;
                }

                /// <summary>
                /// Matches Expr, then ForIfClauses, folding both into one result; the first failure
                /// ends the match.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is PyGenExpExp)
                    {
                        PyGenExpExp typedCompound = (PyGenExpExp)compound;
                        var bs = new MatchResult(true);
                        IMatchResult bt;
                        bt = ExprPropMatcher.MatchCompound(typedCompound.Expr);
                        if(!bt.Success) return bt;
                        bs = bs.Combine(bt);
                        bt = ForIfClausesPropMatcher.MatchCompound(typedCompound.ForIfClauses);
                        if(!bt.Success) return bt;
                        bs = bs.Combine(bt);
                        return bs;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }

                /// <summary>
                /// Two nested loops: for each Expr match, every ForIfClauses match from that state
                /// is yielded.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var bs = currBs;
                    if (compound is PyGenExpExp)
                    {
                        PyGenExpExp typedCompound = (PyGenExpExp)compound;
                        foreach (var bs1 in ExprPropMatcher.MultiMatchCompound(typedCompound.Expr, bs, ctxt))
                        {
                            bs = bs1;
                            foreach (var bs2 in ForIfClausesPropMatcher.MultiMatchCompound(typedCompound.ForIfClauses, bs, ctxt))
                            {
                                bs = bs2;
                                yield return bs;
                            }
                        }
                    }
                }

                /// <summary>
                /// Writes "(PyGenExpExp _: ((@`_.Expr` :E)&amp;(@`_.ForIfClauses` :F)))".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                     builder.Append("(");
                    builder.Append("PyGenExpExp _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Expr` :");
                    ExprPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.ForIfClauses` :");
                    ForIfClausesPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }

            /// <summary>
            /// Matcher for a PyIfFExpr node, whose single property FExpr is a compound.
            /// </summary>
            public class PyIfFExprMatcher:BaseTypeMatcher
            {
                IMatcher FExprPropMatcher;
                public PyIfFExprMatcher(IMatcher FExprPropMatcher)
                {
                    this.FExprPropMatcher = FExprPropMatcher;
                }

                /// <summary>
                /// The result is FExpr's match folded into a fresh success result, or FExpr's
                /// failing result unchanged.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is PyIfFExpr)
                    {
                        PyIfFExpr typedCompound = (PyIfFExpr)compound;
                        var bs = new MatchResult(true);
                        IMatchResult bt;
                        bt = FExprPropMatcher.MatchCompound(typedCompound.FExpr);
                        if(!bt.Success) return bt;
                        bs = bs.Combine(bt);
                        return bs;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }

                /// <summary>
                /// Yields each FExpr match made from currBs unchanged, so the result count equals
                /// FExpr's.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var bs = currBs;
                    if (compound is PyIfFExpr)
                    {
                        PyIfFExpr typedCompound = (PyIfFExpr)compound;
                        foreach (var bs1 in FExprPropMatcher.MultiMatchCompound(typedCompound.FExpr, bs, ctxt))
                        {
                            bs = bs1;
                            yield return bs;
                        }
                    }
                }

                /// <summary>
                /// With an inner pattern P this produces "(PyIfFExpr _: ((@`_.FExpr` :P)))": the
                /// outer "(" plus ": (" plus the clause's own "(" are closed by the three ")"
                /// appends.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                     builder.Append("(");
                    builder.Append("PyIfFExpr _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.FExpr` :");
                    FExprPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }

            /// <summary>
            /// Matcher for a PyMagicExpr node: a required Name atom and an optional Args atom.
            /// </summary>
            public class PyMagicExprMatcher:BaseTypeMatcher
            {
                IMatcher NamePropMatcher;

                OptionMatcher ArgsPropMatcher;
                public PyMagicExprMatcher(IMatcher NamePropMatcher, OptionMatcher ArgsPropMatcher)
                {
                    this.NamePropMatcher = NamePropMatcher;
                    this.ArgsPropMatcher = ArgsPropMatcher;
                }

                /// <summary>
                /// Name is matched first with MatchAtom; Args is looked at only when Name succeeds.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is PyMagicExpr)
                    {
                        PyMagicExpr typedCompound = (PyMagicExpr)compound;
                        var bs = new MatchResult(true);
                        IMatchResult bt;
                        bt = NamePropMatcher.MatchAtom(typedCompound.Name);
                        if(!bt.Success) return bt;
                        bs = bs.Combine(bt);
                        // Args present and specified: the option's inner matcher tests the atom.
                        if(typedCompound.Args.HasValue && ArgsPropMatcher.Specified)
                        {
                            bt =  ArgsPropMatcher.Matcher.MatchAtom(typedCompound.Args.Value);
                        }
                        else if(typedCompound.Args.HasValue == false && ArgsPropMatcher.Specified == false)
                        {
                            bt =  new MatchResult(true);
                        }
                        else
                        {
                            // Args presence disagrees with the pattern, so the node fails even
                            // though Name matched.
                            bt =  MatchResult.Fail;
                        }
                        if(!bt.Success) return bt;
                        bs = bs.Combine(bt);
                        return bs;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }

                /// <summary>
                /// Each Name match is extended by the Args options; a node of another type yields
                /// nothing.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var bs = currBs;
                    if (compound is PyMagicExpr)
                    {
                        PyMagicExpr typedCompound = (PyMagicExpr)compound;
                        foreach (var bs1 in NamePropMatcher.MultiMatchAtom(typedCompound.Name, bs, ctxt))
                        {
                            bs = bs1;
                            IEnumerable<IMatchResult> temp2;
                            // The Args check sits inside the Name loop and runs for each Name
                            // result, but it depends only on the node and the pattern, so every
                            // pass takes the same branch.
                            if(typedCompound.Args.HasValue && ArgsPropMatcher.Specified)
                            {
                                temp2 = ArgsPropMatcher.Matcher.MultiMatchAtom(typedCompound.Args.Value, bs, ctxt);
                            }
                            else if(typedCompound.Args.HasValue == false && ArgsPropMatcher.Specified == false)
                            {
                                temp2 = MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // break leaves the Name loop, and since nothing follows it the
                                // sequence ends; it is reached on the first Name result, so
                                // nothing is yielded.
                                break;
                            }

                            // Each Args state, or the passed-through Name state when Args is
                            // absent and unspecified, is a complete match.
                            foreach (var bs2 in temp2)
                            {
                                bs = bs2;
                                yield return bs;
                            }
                        }
                    }
                }

                /// <summary>
                /// Writes "(PyMagicExpr _: ((@`_.Name` :N)&amp;(@`_.Args` :A)))", with Args written
                /// by the option wrapper.
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                     builder.Append("(");
                    builder.Append("PyMagicExpr _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Name` :");
                    NamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Args` :");
                    ArgsPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }

            /// <summary>
            /// Matcher for a PyAssignmentExpr node: a Name atom followed by a compound Expr, both
            /// required.
            /// </summary>
            public class PyAssignmentExprMatcher:BaseTypeMatcher
            {
                IMatcher NamePropMatcher;

                IMatcher ExprPropMatcher;
                public PyAssignmentExprMatcher(IMatcher NamePropMatcher, IMatcher ExprPropMatcher)
                {
                    this.NamePropMatcher = NamePropMatcher;
                    this.ExprPropMatcher = ExprPropMatcher;
                }

                /// <summary>
                /// Name is checked with MatchAtom and Expr with MatchCompound; the first failing
                /// result is returned.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is PyAssignmentExpr)
                    {
                        PyAssignmentExpr typedCompound = (PyAssignmentExpr)compound;
                        var bs = new MatchResult(true);
                        IMatchResult bt;
                        bt = NamePropMatcher.MatchAtom(typedCompound.Name);
                        if(!bt.Success) return bt;
                        bs = bs.Combine(bt);
                        bt = ExprPropMatcher.MatchCompound(typedCompound.Expr);
                        if(!bt.Success) return bt;
                        bs = bs.Combine(bt);
                        return bs;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }

                /// <summary>
                /// For each Name match, every Expr match made from that state is yielded.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var bs = currBs;
                    if (compound is PyAssignmentExpr)
                    {
                        PyAssignmentExpr typedCompound = (PyAssignmentExpr)compound;
                        foreach (var bs1 in NamePropMatcher.MultiMatchAtom(typedCompound.Name, bs, ctxt))
                        {
                            bs = bs1;
                            foreach (var bs2 in ExprPropMatcher.MultiMatchCompound(typedCompound.Expr, bs, ctxt))
                            {
                                bs = bs2;
                                yield return bs;
                            }
                        }
                    }
                }

                /// <summary>
                /// Writes "(PyAssignmentExpr _: ((@`_.Name` :N)&amp;(@`_.Expr` :E)))".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                     builder.Append("(");
                    builder.Append("PyAssignmentExpr _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Name` :");
                    NamePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");
                    builder.Append("@`_.Expr` :");
                    ExprPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }

            /// <summary>
            /// Matcher for a PyNamedExprExpr node, whose single property is the compound Expr.
            /// </summary>
            public class PyNamedExprExprMatcher:BaseTypeMatcher
            {
                IMatcher ExprPropMatcher;
                public PyNamedExprExprMatcher(IMatcher ExprPropMatcher)
                {
                    this.ExprPropMatcher = ExprPropMatcher;
                }

                /// <summary>
                /// Fails on any other node type; otherwise the result is Expr's match folded into a
                /// fresh success result, or Expr's failing result.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is PyNamedExprExpr)
                    {
                        PyNamedExprExpr typedCompound = (PyNamedExprExpr)compound;
                        var bs = new MatchResult(true);
                        IMatchResult bt;
                        bt = ExprPropMatcher.MatchCompound(typedCompound.Expr);
                        if(!bt.Success) return bt;
                        bs = bs.Combine(bt);
                        return bs;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }

                /// <summary>
                /// Passes through every Expr match made from currBs.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var bs = currBs;
                    if (compound is PyNamedExprExpr)
                    {
                        PyNamedExprExpr typedCompound = (PyNamedExprExpr)compound;
                        foreach (var bs1 in ExprPropMatcher.MultiMatchCompound(typedCompound.Expr, bs, ctxt))
                        {
                            bs = bs1;
                            yield return bs;
                        }
                    }
                }

                /// <summary>
                /// Writes "(PyNamedExprExpr _: ((@`_.Expr` :E)))".
                /// </summary>
                public override void GenerateMatchinePattern(StringBuilder builder)
                {
                     builder.Append("(");
                    builder.Append("PyNamedExprExpr _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Expr` :");
                    ExprPropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }


            public partial class PyNamedExprNameMatcher:BaseTypeMatcher
            {
                /// <summary>
                /// Sub-matcher for the node's AssignmentExpr compound.
                /// </summary>
                IMatcher AssignmentExprPropMatcher;
                public PyNamedExprNameMatcher(IMatcher AssignmentExprPropMatcher)
                {
                    this.AssignmentExprPropMatcher = AssignmentExprPropMatcher;
                }

                /// <summary>
                /// Single-result match for a PyNamedExprName: any other node type fails, otherwise
                /// the outcome is AssignmentExpr's match folded into a fresh success result, or its
                /// failing result returned as is.
                /// </summary>
                public override IMatchResult Match(ICompound compound)
                {
                    if (compound is PyNamedExprName)
                    {
                        PyNamedExprName typedCompound = (PyNamedExprName)compound;
                        var bs = new MatchResult(true);
                        IMatchResult bt;
                        bt = AssignmentExprPropMatcher.MatchCompound(typedCompound.AssignmentExpr);
                        if(!bt.Success) return bt;
                        bs = bs.Combine(bt);
                        return bs;
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }
                }
            }
        }
    }
}
