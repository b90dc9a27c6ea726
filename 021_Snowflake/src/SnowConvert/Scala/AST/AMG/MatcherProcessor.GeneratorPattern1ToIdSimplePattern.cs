/*
 * Structural matchers for Scala syntax-tree nodes: each one checks that a compound is its own node
 * type, then hands each property of the node to a sub-matcher, in a fixed order. Match returns one
 * combined result and stops at the first property that fails. MultiMatchCompound instead
 * enumerates every way the sub-matchers can succeed, passing the state from one property into the
 * next through nested loops. GenerateMatchinePattern writes the same structure as nested text by
 * recursing into each sub-matcher. For SclPattern2Id, an optional property on the node must agree
 * with whether a sub-matcher was specified for it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Snowflake.SnowConvert.Scala.AST;
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.SnowConvert.Scala.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class SclGeneratorPattern1Matcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks the node type, then Semi, Pattern1 and Expr in that order, so a failure on
            /// Semi means the other two sub-matchers are never called. The first failing property
            /// result is returned as it is, not replaced by MatchResult.Fail, so whatever it
            /// carries reaches the caller. A node of any other type returns MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // The type test guards the cast below; a node of another type, or a null compound,
                // goes to the failure branch because an is-test on null is false.
                if(compound is SclGeneratorPattern1)
                {
                    var il = (SclGeneratorPattern1)compound;
                    // Seeds the accumulation with a success; each passing property result is
                    // merged into it, so when all three pass, the returned value holds the merge
                    // of all three.
                    var res = new MatchResult(true);
                    // Declared with the interface type so it can hold whichever result each
                    // property sub-matcher returns.
                    var curr = null as IMatchResult;
                    // Semi is matched as an atom, while Pattern1 and Expr below are compounds, so
                    // each one goes through the matching entry point on its sub-matcher.
                    curr = this.SemiPropMatcher.MatchAtom(il.Semi);
                    if(!curr.Success)
                    {
                        return curr;
                    }
                    // The value returned by Combine is stored back into res, so the merged result
                    // of the properties checked so far builds up here.
                    res = res.Combine(curr);
                    curr = this.Pattern1PropMatcher.MatchCompound(il.Pattern1);
                    if(!curr.Success)
                    {
                        return curr;
                    }
                    res = res.Combine(curr);
                    // Expr is the last property checked, so it runs only after Semi and Pattern1
                    // have both passed.
                    curr = this.ExprPropMatcher.MatchCompound(il.Expr);
                    if(!curr.Success)
                    {
                        return curr;
                    }
                    res = res.Combine(curr);
                    return res;
                }
                else
                {
                    // Reached for any compound that is not an SclGeneratorPattern1, whatever its
                    // properties.
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Backtracking enumeration: each state produced for Semi becomes the starting state
            /// for Pattern1's enumeration, and each of those the starting state for Expr's, so
            /// every complete combination is yielded, depth first. Example: Semi yields 1 state,
            /// Pattern1 yields 2 from it, and Expr yields 1 from each, so two results come out. A
            /// node of another type yields nothing, because the body then ends without reaching a
            /// yield.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Working copy of the incoming state, overwritten at each nesting level with the
                // alternative being explored. Each inner enumeration receives the value this copy
                // holds when its foreach starts.
                var currBsCp = currBs;
                
                if(compound is SclGeneratorPattern1)
                {
                    var il = (SclGeneratorPattern1)compound;                    
                    foreach(var outCurr in this.SemiPropMatcher.MultiMatchAtom(il.Semi, currBsCp, ctxt))
                    {
                        // Overwriting the copy here is harmless across iterations: the next outer
                        // alternative overwrites it again before the inner enumerations are
                        // restarted.
                        currBsCp = outCurr;
                        foreach(var outCurr1 in this.Pattern1PropMatcher.MultiMatchCompound(il.Pattern1, currBsCp, ctxt))
                        {
                            currBsCp = outCurr1;
                            // Expr's enumeration starts from the state chosen for Pattern1, so any
                            // state that Pattern1 added is visible when Expr is matched.
                            foreach(var outCurr2 in this.ExprPropMatcher.MultiMatchCompound(il.Expr, currBsCp, ctxt))
                            {
                                currBsCp = outCurr2;
                                // Only states that passed all three properties are yielded; if any
                                // level produces no alternatives, that branch adds nothing.
                                yield return currBsCp;
                            }
                        }
                    }
                    yield break;
                }
            }
            /// <summary>
            /// Writes "(SclGeneratorPattern1 _: (", then one parenthesized clause per property
            /// joined with "&amp;", then two closing parentheses. Each clause names its property
            /// path as @`_.Prop` and is followed by the sub-matcher's own pattern, so nested
            /// matchers produce nested text.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclGeneratorPattern1 _");
                builder.Append(": (");
                
// Example: with sub-patterns A, B and C the output is "(SclGeneratorPattern1 _: ((@`_.Semi`
// :A)&(@`_.Pattern1` :B)&(@`_.Expr` :C)))".
builder.Append("(");
builder.Append("@`_.Semi` :");
SemiPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
// The "&" separators go only between clauses, so a property added here needs a separator on
// exactly one side.
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Pattern1` :");
Pattern1PropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Expr` :");
ExprPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
// Closes the clause group opened after the colon; with the next line, this balances the two
// parentheses opened at the start.
builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for SclBitNot nodes, which have one Expr property. The same shape repeats below
        /// for SclNegative, SclNot, SclPositive and SclPrefixSimpleExpr; only the node type and its
        /// name in the pattern text differ.
        /// </summary>
        public class SclBitNotMatcher : BaseTypeMatcher
        {
            
    /// <summary>
    /// Sub-matcher applied to the node's Expr; it is assigned only in the constructor.
    /// </summary>
    IMatcher ExprPropMatcher;
    public SclBitNotMatcher(IMatcher ExprPropMatcher)
    {
      this.ExprPropMatcher = ExprPropMatcher;
    }
    /// <summary>
    /// Succeeds only if the node is an SclBitNot and its Expr matches; a failing Expr result is
    /// passed back unchanged.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclBitNot)
                {
                    var il = (SclBitNot)compound;
                    // With a single property, the result is this success merged with the Expr
                    // result.
                    var res = new MatchResult(true);
                    var curr = null as IMatchResult;
                    curr = this.ExprPropMatcher.MatchCompound(il.Expr);
                    if(!curr.Success)
                    {
                        return curr;
                    }
                    res = res.Combine(curr);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Yields one result for each alternative the Expr sub-matcher produces from currBs. If
            /// there are no alternatives, or the node is of another type, the sequence is empty.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBsCp = currBs;
                
                if(compound is SclBitNot)
                {
                    var il = (SclBitNot)compound;                    
                    foreach(var outCurr in this.ExprPropMatcher.MultiMatchCompound(il.Expr, currBsCp, ctxt))
                    {
                        currBsCp = outCurr;
                        yield return currBsCp;
                    }
                    yield break;
                }
            }
            /// <summary>
            /// Example: with Expr sub-pattern E the text is "(SclBitNot _: ((@`_.Expr` :E)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclBitNot _");
                builder.Append(": (");
                
builder.Append("(");
builder.Append("@`_.Expr` :");
ExprPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Same single-Expr matching as SclBitNotMatcher, but it accepts only SclNegative nodes.
        /// </summary>
        public class SclNegativeMatcher : BaseTypeMatcher
        {
            
    IMatcher ExprPropMatcher;
    public SclNegativeMatcher(IMatcher ExprPropMatcher)
    {
      this.ExprPropMatcher = ExprPropMatcher;
    }
    /// <summary>
    /// Any other node type fails at once, even if it has an Expr that the sub-matcher would accept.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclNegative)
                {
                    var il = (SclNegative)compound;
                    var res = new MatchResult(true);
                    var curr = null as IMatchResult;
                    curr = this.ExprPropMatcher.MatchCompound(il.Expr);
                    if(!curr.Success)
                    {
                        return curr;
                    }
                    res = res.Combine(curr);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// The number of yielded results equals the number of alternatives from the Expr
            /// sub-matcher for an SclNegative node; for any other type it is zero.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBsCp = currBs;
                
                if(compound is SclNegative)
                {
                    var il = (SclNegative)compound;                    
                    foreach(var outCurr in this.ExprPropMatcher.MultiMatchCompound(il.Expr, currBsCp, ctxt))
                    {
                        currBsCp = outCurr;
                        yield return currBsCp;
                    }
                    yield break;
                }
            }
            /// <summary>
            /// Produces "(SclNegative _: ((@`_.Expr` :E)))" for Expr sub-pattern E.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclNegative _");
                builder.Append(": (");
                
builder.Append("(");
builder.Append("@`_.Expr` :");
ExprPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Single-Expr matcher for SclNot nodes, with the same short-circuit and enumeration rules
        /// as SclBitNotMatcher.
        /// </summary>
        public class SclNotMatcher : BaseTypeMatcher
        {
            
    IMatcher ExprPropMatcher;
    public SclNotMatcher(IMatcher ExprPropMatcher)
    {
      this.ExprPropMatcher = ExprPropMatcher;
    }
    /// <summary>
    /// A failing Expr result is returned as it is; a node of another type gets MatchResult.Fail.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclNot)
                {
                    var il = (SclNot)compound;
                    var res = new MatchResult(true);
                    var curr = null as IMatchResult;
                    curr = this.ExprPropMatcher.MatchCompound(il.Expr);
                    if(!curr.Success)
                    {
                        return curr;
                    }
                    res = res.Combine(curr);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Passes currBs into the Expr sub-matcher and yields each state it produces, without
            /// adding any of its own.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBsCp = currBs;
                
                if(compound is SclNot)
                {
                    var il = (SclNot)compound;                    
                    foreach(var outCurr in this.ExprPropMatcher.MultiMatchCompound(il.Expr, currBsCp, ctxt))
                    {
                        currBsCp = outCurr;
                        yield return currBsCp;
                    }
                    yield break;
                }
            }
            /// <summary>
            /// Produces "(SclNot _: ((@`_.Expr` :E)))" for Expr sub-pattern E.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclNot _");
                builder.Append(": (");
                
builder.Append("(");
builder.Append("@`_.Expr` :");
ExprPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Single-Expr matcher for SclPositive nodes.
        /// </summary>
        public class SclPositiveMatcher : BaseTypeMatcher
        {
            
    IMatcher ExprPropMatcher;
    public SclPositiveMatcher(IMatcher ExprPropMatcher)
    {
      this.ExprPropMatcher = ExprPropMatcher;
    }
    /// <summary>
    /// The type test is exact to the SclPositive type check; the result then depends only on the
    /// Expr sub-matcher.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclPositive)
                {
                    var il = (SclPositive)compound;
                    var res = new MatchResult(true);
                    var curr = null as IMatchResult;
                    curr = this.ExprPropMatcher.MatchCompound(il.Expr);
                    if(!curr.Success)
                    {
                        return curr;
                    }
                    res = res.Combine(curr);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Yields one state for each Expr alternative, or none if the node is not an
            /// SclPositive.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBsCp = currBs;
                
                if(compound is SclPositive)
                {
                    var il = (SclPositive)compound;                    
                    foreach(var outCurr in this.ExprPropMatcher.MultiMatchCompound(il.Expr, currBsCp, ctxt))
                    {
                        currBsCp = outCurr;
                        yield return currBsCp;
                    }
                    yield break;
                }
            }
            /// <summary>
            /// Produces "(SclPositive _: ((@`_.Expr` :E)))" for Expr sub-pattern E.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclPositive _");
                builder.Append(": (");
                
builder.Append("(");
builder.Append("@`_.Expr` :");
ExprPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Single-Expr matcher for SclPrefixSimpleExpr nodes.
        /// </summary>
        public class SclPrefixSimpleExprMatcher : BaseTypeMatcher
        {
            
    IMatcher ExprPropMatcher;
    public SclPrefixSimpleExprMatcher(IMatcher ExprPropMatcher)
    {
      this.ExprPropMatcher = ExprPropMatcher;
    }
    /// <summary>
    /// Succeeds only when the node is an SclPrefixSimpleExpr and its Expr is accepted by the
    /// sub-matcher.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclPrefixSimpleExpr)
                {
                    var il = (SclPrefixSimpleExpr)compound;
                    var res = new MatchResult(true);
                    var curr = null as IMatchResult;
                    curr = this.ExprPropMatcher.MatchCompound(il.Expr);
                    if(!curr.Success)
                    {
                        return curr;
                    }
                    res = res.Combine(curr);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Yields each state the Expr sub-matcher produces from currBs, or nothing for another
            /// node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBsCp = currBs;
                
                if(compound is SclPrefixSimpleExpr)
                {
                    var il = (SclPrefixSimpleExpr)compound;                    
                    foreach(var outCurr in this.ExprPropMatcher.MultiMatchCompound(il.Expr, currBsCp, ctxt))
                    {
                        currBsCp = outCurr;
                        yield return currBsCp;
                    }
                    yield break;
                }
            }
            /// <summary>
            /// Produces "(SclPrefixSimpleExpr _: ((@`_.Expr` :E)))" for Expr sub-pattern E.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclPrefixSimpleExpr _");
                builder.Append(": (");
                
builder.Append("(");
builder.Append("@`_.Expr` :");
ExprPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Two-property matcher for SclPattern1Id nodes: the Id atom first, then the TypePat
        /// compound, each with its own sub-matcher from the constructor.
        /// </summary>
        public class SclPattern1IdMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matched against the node's Id through MatchAtom, unlike TypePatPropMatcher, which
            /// receives a compound.
            /// </summary>
            IMatcher IdPropMatcher;
IMatcher TypePatPropMatcher;        
            public SclPattern1IdMatcher(IMatcher IdPropMatcher, IMatcher TypePatPropMatcher)
            {
                this.IdPropMatcher = IdPropMatcher;
this.TypePatPropMatcher = TypePatPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclPattern1Id)
                {
                    var il = (SclPattern1Id)compound;
                    var res = new MatchResult(true);
                    var curr = null as IMatchResult;
                    // Id is checked first; if it fails, TypePat is never examined and Id's failing
                    // result is returned.
                    curr = this.IdPropMatcher.MatchAtom(il.Id);
                    if(!curr.Success)
                    {
                        return curr;
                    }
                    res = res.Combine(curr);
                    curr = this.TypePatPropMatcher.MatchCompound(il.TypePat);
                    if(!curr.Success)
                    {
                        return curr;
                    }
                    // Reached only when both properties passed, so res holds both merged results.
                    res = res.Combine(curr);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// For each Id alternative, enumerates the TypePat alternatives starting from it. The
            /// total count is the sum over Id alternatives of their TypePat counts; for example, 2
            /// Id states with 3 and 0 TypePat states give 3 results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBsCp = currBs;
                
                if(compound is SclPattern1Id)
                {
                    var il = (SclPattern1Id)compound;                    
                    foreach(var outCurr in this.IdPropMatcher.MultiMatchAtom(il.Id, currBsCp, ctxt))
                    {
                        currBsCp = outCurr;
                        foreach(var outCurr1 in this.TypePatPropMatcher.MultiMatchCompound(il.TypePat, currBsCp, ctxt))
                        {
                            currBsCp = outCurr1;
                            yield return currBsCp;
                        }
                    }
                    yield break;
                }
            }
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclPattern1Id _");
                builder.Append(": (");
                
builder.Append("(");
builder.Append("@`_.Id` :");
IdPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.TypePat` :");
TypePatPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Single-property matcher that accepts SclPattern1Pattern2 nodes and delegates their
        /// Pattern2 compound.
        /// </summary>
        public class SclPattern1Pattern2Matcher : BaseTypeMatcher
        {
            
    IMatcher Pattern2PropMatcher;
    public SclPattern1Pattern2Matcher(IMatcher Pattern2PropMatcher)
    {
      this.Pattern2PropMatcher = Pattern2PropMatcher;
    }
    /// <summary>
    /// A failing Pattern2 result is returned as it is; any other node type gets MatchResult.Fail.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclPattern1Pattern2)
                {
                    var il = (SclPattern1Pattern2)compound;
                    var res = new MatchResult(true);
                    var curr = null as IMatchResult;
                    curr = this.Pattern2PropMatcher.MatchCompound(il.Pattern2);
                    if(!curr.Success)
                    {
                        return curr;
                    }
                    res = res.Combine(curr);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Yields each state the Pattern2 sub-matcher produces from currBs; an empty sequence
            /// if the node type differs.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBsCp = currBs;
                
                if(compound is SclPattern1Pattern2)
                {
                    var il = (SclPattern1Pattern2)compound;                    
                    foreach(var outCurr in this.Pattern2PropMatcher.MultiMatchCompound(il.Pattern2, currBsCp, ctxt))
                    {
                        currBsCp = outCurr;
                        yield return currBsCp;
                    }
                    yield break;
                }
            }
            /// <summary>
            /// Produces "(SclPattern1Pattern2 _: ((@`_.Pattern2` :P)))" for sub-pattern P.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclPattern1Pattern2 _");
                builder.Append(": (");
                
builder.Append("(");
builder.Append("@`_.Pattern2` :");
Pattern2PropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Single-property matcher for SclPattern1Underscore nodes; only their TypePat is compared.
        /// </summary>
        public class SclPattern1UnderscoreMatcher : BaseTypeMatcher
        {
            
    IMatcher TypePatPropMatcher;
    public SclPattern1UnderscoreMatcher(IMatcher TypePatPropMatcher)
    {
      this.TypePatPropMatcher = TypePatPropMatcher;
    }
    /// <summary>
    /// Succeeds exactly when the node has this type and its TypePat is accepted.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclPattern1Underscore)
                {
                    var il = (SclPattern1Underscore)compound;
                    var res = new MatchResult(true);
                    var curr = null as IMatchResult;
                    curr = this.TypePatPropMatcher.MatchCompound(il.TypePat);
                    if(!curr.Success)
                    {
                        return curr;
                    }
                    res = res.Combine(curr);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Yields each TypePat alternative from currBs, or nothing when the node is of another
            /// type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBsCp = currBs;
                
                if(compound is SclPattern1Underscore)
                {
                    var il = (SclPattern1Underscore)compound;                    
                    foreach(var outCurr in this.TypePatPropMatcher.MultiMatchCompound(il.TypePat, currBsCp, ctxt))
                    {
                        currBsCp = outCurr;
                        yield return currBsCp;
                    }
                    yield break;
                }
            }
            /// <summary>
            /// Produces "(SclPattern1Underscore _: ((@`_.TypePat` :T)))" for sub-pattern T.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclPattern1Underscore _");
                builder.Append(": (");
                
builder.Append("(");
builder.Append("@`_.TypePat` :");
TypePatPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matcher for SclPattern2Id nodes, whose Id is required while At and Pattern3 are
        /// optional. Each optional property pairs with an OptionMatcher. It matches when the value
        /// and the sub-matcher are both present and the sub-matcher accepts the value, or when both
        /// are absent.
        /// </summary>
        public class SclPattern2IdMatcher : BaseTypeMatcher
        {
            IMatcher IdPropMatcher;
/// <summary>
/// Its Specified flag tells whether a sub-matcher for At exists; its Matcher is used only when
/// Specified is true.
/// </summary>
OptionMatcher AtPropMatcher;
OptionMatcher Pattern3PropMatcher;        
            public SclPattern2IdMatcher(IMatcher IdPropMatcher, OptionMatcher AtPropMatcher, OptionMatcher Pattern3PropMatcher)
            {
                this.IdPropMatcher = IdPropMatcher;
this.AtPropMatcher = AtPropMatcher;
this.Pattern3PropMatcher = Pattern3PropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclPattern2Id)
                {
                    var il = (SclPattern2Id)compound;
                    var res = new MatchResult(true);
                    var curr = null as IMatchResult;
                    curr = this.IdPropMatcher.MatchAtom(il.Id);
                    if(!curr.Success)
                    {
                        return curr;
                    }
                    res = res.Combine(curr);
                    // Four cases: value present and matcher specified delegates to MatchAtom on
                    // the value; both absent succeeds; value without matcher, or matcher without
                    // value, fails. So a pattern that specifies At rejects nodes lacking one, and
                    // a pattern without At rejects nodes that have one.
                    curr = (il.At.HasValue && this.AtPropMatcher.Specified) ? this.AtPropMatcher.Matcher.MatchAtom(il.At.Value) : 
                            ((!il.At.HasValue && !this.AtPropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail);
                    if(!curr.Success)
                    {
                        return curr;
                    }
                    res = res.Combine(curr);
                    // Same rule for Pattern3, except that its value is a compound, so it goes
                    // through MatchCompound.
                    curr = (il.Pattern3.HasValue && this.Pattern3PropMatcher.Specified) ? this.Pattern3PropMatcher.Matcher.MatchCompound(il.Pattern3.Value) : 
                            ((!il.Pattern3.HasValue && !this.Pattern3PropMatcher.Specified) ? new MatchResult(true) : MatchResult.Fail);
                    if(!curr.Success)
                    {
                        return curr;
                    }
                    // Reached only when Id, At and Pattern3 have all passed under the rules above.
                    res = res.Combine(curr);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Uses the same four-case rule as Match for the optional properties. When both sides
            /// are absent, the current state stands in as the only alternative, so the nesting
            /// continues with its state unchanged.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBsCp = currBs;
                
                if(compound is SclPattern2Id)
                {
                    var il = (SclPattern2Id)compound;                    
                    foreach(var outCurr in this.IdPropMatcher.MultiMatchAtom(il.Id, currBsCp, ctxt))
                    {
                        currBsCp = outCurr;
                        IEnumerable<IMatchResult> outEnum1;
                        // This condition depends only on the node and the matcher, not on the Id
                        // alternative, so a mismatch would repeat for every alternative. The break
                        // leaves the Id loop, and the sequence ends with nothing yielded.
                        if(il.At.HasValue && this.AtPropMatcher.Specified) 
                            outEnum1 = this.AtPropMatcher.Matcher.MultiMatchAtom(il.At.Value, currBsCp, ctxt);
                        else if(!il.At.HasValue && !this.AtPropMatcher.Specified)
                            outEnum1 = MatchResult.SingleElementSequence(currBsCp);
                        else
                            break;
                        // Iterates either the At sub-matcher's alternatives or the single
                        // passed-through state.
                        foreach(var outCurr1 in outEnum1)
                        {
                            currBsCp = outCurr1;
                            IEnumerable<IMatchResult> outEnum2;
                            // A Pattern3 mismatch is first met before any result has been yielded,
                            // and it is the same for every state, so yield break ends the
                            // enumeration with nothing yielded.
                            if(il.Pattern3.HasValue && this.Pattern3PropMatcher.Specified) 
                                outEnum2 = this.Pattern3PropMatcher.Matcher.MultiMatchCompound(il.Pattern3.Value, currBsCp, ctxt);
                            else if(!il.Pattern3.HasValue && !this.Pattern3PropMatcher.Specified)
                                outEnum2 = MatchResult.SingleElementSequence(currBsCp);
                            else
                                yield break;
                            foreach(var outCurr2 in outEnum2)
                            {
                                currBsCp = outCurr2;
                                // Each yielded state has passed Id, At and Pattern3, or their
                                // agreed absence.
                                yield return currBsCp;
                            }
                        }
                    }
                    yield break;
                }
            }
            /// <summary>
            /// Example: "(SclPattern2Id _: ((@`_.Id` :I)&amp;(@`_.At` :A)&amp;(@`_.Pattern3`
            /// :P)))", where A and P are whatever the two OptionMatcher instances write.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclPattern2Id _");
                builder.Append(": (");
                
builder.Append("(");
builder.Append("@`_.Id` :");
IdPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.At` :");
AtPropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
builder.Append("&");
builder.Append("(");
builder.Append("@`_.Pattern3` :");
Pattern3PropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Single-property matcher for SclPattern2Pattern3 nodes, delegating their Pattern3
        /// compound.
        /// </summary>
        public class SclPattern2Pattern3Matcher : BaseTypeMatcher
        {
            
    IMatcher Pattern3PropMatcher;
    public SclPattern2Pattern3Matcher(IMatcher Pattern3PropMatcher)
    {
      this.Pattern3PropMatcher = Pattern3PropMatcher;
    }
    /// <summary>
    /// Returns the Pattern3 result when it fails; returns MatchResult.Fail for any other node type.
    /// </summary>
    public override IMatchResult Match(ICompound compound)
            {
                if(compound is SclPattern2Pattern3)
                {
                    var il = (SclPattern2Pattern3)compound;
                    var res = new MatchResult(true);
                    var curr = null as IMatchResult;
                    curr = this.Pattern3PropMatcher.MatchCompound(il.Pattern3);
                    if(!curr.Success)
                    {
                        return curr;
                    }
                    res = res.Combine(curr);
                    return res;
                }
                else
                {
                    return MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Yields each state the Pattern3 sub-matcher produces from currBs, or nothing for
            /// another node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var currBsCp = currBs;
                
                if(compound is SclPattern2Pattern3)
                {
                    var il = (SclPattern2Pattern3)compound;                    
                    foreach(var outCurr in this.Pattern3PropMatcher.MultiMatchCompound(il.Pattern3, currBsCp, ctxt))
                    {
                        currBsCp = outCurr;
                        yield return currBsCp;
                    }
                    yield break;
                }
            }
            /// <summary>
            /// Produces "(SclPattern2Pattern3 _: ((@`_.Pattern3` :P)))" for sub-pattern P.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SclPattern2Pattern3 _");
                builder.Append(": (");
                
builder.Append("(");
builder.Append("@`_.Pattern3` :");
Pattern3PropMatcher.GenerateMatchinePattern(builder);
builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class SclIdSimplePatternMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matchers for the Id and SimplePattern properties, assigned only by the
            /// constructor below.
            /// </summary>
            IMatcher IdPropMatcher;
IMatcher SimplePatternPropMatcher;        
            public SclIdSimplePatternMatcher(IMatcher IdPropMatcher, IMatcher SimplePatternPropMatcher)
            {
                this.IdPropMatcher = IdPropMatcher;
this.SimplePatternPropMatcher = SimplePatternPropMatcher;
            }

        }
    }
}
