/*
 * Pattern matchers that each test one syntax-tree node type and then match its properties against
 * sub-matchers supplied at construction. Match gives one result: it checks the runtime type,
 * matches the properties in declaration order, folds each success into finalRes with Combine, and
 * returns the first failing result unchanged. MultiMatchCompound instead yields every successful
 * combination by nesting one enumeration per property, each fed the result reached by the
 * properties before it. GenerateMatchinePattern writes the same structure as text: a type tag,
 * then each property's own pattern joined with "&".
 */
#pragma warning disable 1591
namespace Miberia.Ora.Sql.Ast.AMG
{
    using System.Collections.Generic;
    using System.Text;
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class OraFetchHostCursorMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Yields one result per result of the HostCursorVariable sub-matcher, each started
            /// from currBs. A node of any other type yields nothing rather than a failure value.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult finalRes = currBs;
                if (compound is OraFetchHostCursor)
                {
                    var compound_1 = (OraFetchHostCursor)compound;
                    // Passing finalRes as the base lets the sub-matcher build on whatever currBs
                    // already carries instead of starting empty.
                    foreach (var HostCursorVariablePropRes in HostCursorVariablePropMatcher.MultiMatchCompound(compound_1.HostCursorVariable, finalRes, ctxt))
                    {
                        finalRes = HostCursorVariablePropRes;
                        yield return finalRes;
                    }
                }
            }

            /// <summary>
            /// Writes "(OraFetchHostCursor _: ((@`_.HostCursorVariable` :" followed by the
            /// sub-matcher's own pattern and ")))". With only one property there is no "&amp;"
            /// joiner.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraFetchHostCursor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.HostCursorVariable` :");
                HostCursorVariablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        } // class OraFetchHostCursorMatcher
        
        /// <summary>
        /// Matches nodes whose UnitKind is optional and compared as an atom, and whose UnitName is
        /// compared as a compound.
        /// </summary>
        public class OraPlAccessorMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Specified on this wrapper says whether the pattern expects a UnitKind; Matcher is
            /// used only when both the pattern and the node have one.
            /// </summary>
            OptionMatcher UnitKindPropMatcher;
            IMatcher UnitNamePropMatcher;
        
            /// <summary>
            /// Stores the two sub-matchers without checking them; any null one fails only later,
            /// when it is first used.
            /// </summary>
            public OraPlAccessorMatcher(OptionMatcher UnitKindPropMatcher, IMatcher UnitNamePropMatcher)
            {
                this.UnitKindPropMatcher = UnitKindPropMatcher;
                this.UnitNamePropMatcher = UnitNamePropMatcher;
            }
            
            /// <summary>
            /// Returns the first failing property result itself, not MatchResult.Fail, so the
            /// caller sees the failure reported by that property's matcher.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult finalRes;
                if (compound is OraPlAccessor)
                {
                    IMatchResult UnitKindPropRes;
                    OraPlAccessor compound_1 = (OraPlAccessor)compound;
                    finalRes = new MatchResult(true);
                    // Four cases are possible: node value present and pattern specified runs the
                    // atom matcher; both absent counts as success; a value with no pattern or a
                    // pattern with no value fails. So an unspecified UnitKind pattern means "must
                    // be absent", not "anything goes".
                    if (compound_1.UnitKind.HasValue && UnitKindPropMatcher.Specified)
                    {
                        UnitKindPropRes = UnitKindPropMatcher.Matcher.MatchAtom(compound_1.UnitKind.Value);
                    }
                    else if (!compound_1.UnitKind.HasValue && !UnitKindPropMatcher.Specified)
                    {
                        UnitKindPropRes = new MatchResult(true);
                    } 
                    else
                    {
                        UnitKindPropRes = MatchResult.Fail;
                    }
            
                    // Exiting here skips the UnitName check entirely once UnitKind has failed.
                    if (!UnitKindPropRes.Success)
                    {
                        return UnitKindPropRes;
                    }
            
                    // Combine folds the UnitKind result into the running success before the name
                    // is tried, so the returned result carries both properties.
                    finalRes = finalRes.Combine(UnitKindPropRes);
                    // UnitName is not optional, so its matcher is called directly on the property
                    // with no presence check.
                    var UnitNamePropRes = UnitNamePropMatcher.MatchCompound(compound_1.UnitName);
                    if (!UnitNamePropRes.Success)
                    {
                        return UnitNamePropRes;
                    }
            
                    finalRes = finalRes.Combine(UnitNamePropRes);
                }
                else
                {
                    finalRes = MatchResult.Fail;
                }
                
                return finalRes;
            }
            
            /// <summary>
            /// Enumerates lazily: each UnitKind result is extended by every UnitName result built
            /// on it. For example, 1 kind result with 2 name results yields 2 results; an empty set
            /// at either level yields none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult finalRes = currBs;
                if (compound is OraPlAccessor)
                {
                    var compound_1 = (OraPlAccessor)compound;
                    IEnumerable<IMatchResult> UnitKindPropMatchSet;
                    // Same presence rule as in Match. The both-absent case wraps the incoming
                    // finalRes in a one-item sequence, so the name loop still runs once with the
                    // unchanged base.
                    if (compound_1.UnitKind.HasValue && UnitKindPropMatcher.Specified)
                    {
                        UnitKindPropMatchSet = UnitKindPropMatcher.Matcher.MultiMatchAtom(compound_1.UnitKind.Value, finalRes, ctxt);
                    }
                    else if (!compound_1.UnitKind.HasValue && !UnitKindPropMatcher.Specified)
                    {
                        UnitKindPropMatchSet = MatchResult.SingleElementSequence(finalRes);
                    }
                    else
                    {
                        // A presence mismatch ends the whole enumeration before anything is
                        // yielded.
                        yield break;
                    }
            
                    // finalRes is reset from the outer result on every pass, so what the inner
                    // loop last assigned does not leak into the next UnitKind alternative.
                    foreach(var UnitKindPropRes in UnitKindPropMatchSet)
                    {
                        finalRes = UnitKindPropRes;
            
                        // The UnitName matcher receives the UnitKind result as its base, which is
                        // how results gathered for the first property reach the second.
                        foreach(var UnitNamePropRes in UnitNamePropMatcher.MultiMatchCompound(compound_1.UnitName, finalRes, ctxt))
                        {
                            finalRes = UnitNamePropRes;
                            yield return finalRes;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(OraPlAccessor _: ((@`_.UnitKind` :", then the option pattern, then
            /// ")&amp;(@`_.UnitName` :", the name pattern, and ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlAccessor _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.UnitKind` :");
                this.UnitKindPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins the property sub-patterns, and the order follows the order in which
                // Match checks them.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UnitName` :");
                UnitNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        } // class OraPlAccessorMatcher
        
        /// <summary>
        /// Matches an assignment node through two required properties, the target first and then
        /// the expression, each passed to its own compound matcher.
        /// </summary>
        public class OraPlAssignmentStatementMatcher : BaseTypeMatcher
        {
            IMatcher AssigmentTargetPropMatcher;
            IMatcher ExpressionPropMatcher;
        
            public OraPlAssignmentStatementMatcher(IMatcher AssigmentTargetPropMatcher, IMatcher ExpressionPropMatcher)
            {
                this.AssigmentTargetPropMatcher = AssigmentTargetPropMatcher;
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }
            
            /// <summary>
            /// The target is checked before the expression, so a node failing both reports the
            /// target's failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult finalRes;
                if (compound is OraPlAssignmentStatement)
                {
                    OraPlAssignmentStatement compound_1 = (OraPlAssignmentStatement)compound;
                    finalRes = new MatchResult(true);
                    // The property name AssigmentTarget is used as declared on the node type, and
                    // the generated pattern uses the same spelling.
                    var AssigmentTargetPropRes = AssigmentTargetPropMatcher.MatchCompound(compound_1.AssigmentTarget);
                    if (!AssigmentTargetPropRes.Success)
                    {
                        return AssigmentTargetPropRes;
                    }
            
                    // The running result starts as new MatchResult(true) so that Combine has a
                    // successful base before the first property is folded in.
                    finalRes = finalRes.Combine(AssigmentTargetPropRes);
                    var ExpressionPropRes = ExpressionPropMatcher.MatchCompound(compound_1.Expression);
                    if (!ExpressionPropRes.Success)
                    {
                        return ExpressionPropRes;
                    }
            
                    finalRes = finalRes.Combine(ExpressionPropRes);
                }
                else
                {
                    finalRes = MatchResult.Fail;
                }
                
                return finalRes;
            }
            
            /// <summary>
            /// Yields the product of target and expression alternatives: 2 target results with 3
            /// expression results each gives 6 yields, in target-major order.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult finalRes = currBs;
                if (compound is OraPlAssignmentStatement)
                {
                    var compound_1 = (OraPlAssignmentStatement)compound;
                    // The outer enumeration starts from currBs, and every expression enumeration
                    // starts from the target result that produced it.
                    foreach(var AssigmentTargetPropRes in AssigmentTargetPropMatcher.MultiMatchCompound(compound_1.AssigmentTarget, finalRes, ctxt))
                    {
                        finalRes = AssigmentTargetPropRes;
            
                        foreach(var ExpressionPropRes in ExpressionPropMatcher.MultiMatchCompound(compound_1.Expression, finalRes, ctxt))
                        {
                            finalRes = ExpressionPropRes;
                            yield return finalRes;
                        }
                    }
                }
            }

            /// <summary>
            /// Output has the form "(OraPlAssignmentStatement _: ((@`_.AssigmentTarget`
            /// :T)&amp;(@`_.Expression` :E)))", where T and E are written by the two sub-matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlAssignmentStatement _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AssigmentTarget` :");
                this.AssigmentTargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        } // class OraPlAssignmentStatementMatcher
        
        /// <summary>
        /// Matches a between-style bounds clause through its two required bounds, checked lower
        /// first.
        /// </summary>
        public class OraPlBoundsClauseBetweenMatcher : BaseTypeMatcher
        {
            IMatcher LowerBoundPropMatcher;
            IMatcher UpperBoundPropMatcher;
        
            public OraPlBoundsClauseBetweenMatcher(IMatcher LowerBoundPropMatcher, IMatcher UpperBoundPropMatcher)
            {
                this.LowerBoundPropMatcher = LowerBoundPropMatcher;
                this.UpperBoundPropMatcher = UpperBoundPropMatcher;
            }
            
            /// <summary>
            /// A type check failure returns MatchResult.Fail; otherwise the first bound that fails
            /// is returned as is, and only a full success is combined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult finalRes;
                if (compound is OraPlBoundsClauseBetween)
                {
                    OraPlBoundsClauseBetween compound_1 = (OraPlBoundsClauseBetween)compound;
                    finalRes = new MatchResult(true);
                    var LowerBoundPropRes = LowerBoundPropMatcher.MatchCompound(compound_1.LowerBound);
                    if (!LowerBoundPropRes.Success)
                    {
                        return LowerBoundPropRes;
                    }
            
                    finalRes = finalRes.Combine(LowerBoundPropRes);
                    var UpperBoundPropRes = UpperBoundPropMatcher.MatchCompound(compound_1.UpperBound);
                    if (!UpperBoundPropRes.Success)
                    {
                        return UpperBoundPropRes;
                    }
            
                    finalRes = finalRes.Combine(UpperBoundPropRes);
                }
                else
                {
                    finalRes = MatchResult.Fail;
                }
                
                return finalRes;
            }
            
            /// <summary>
            /// Each lower-bound result seeds a fresh upper-bound enumeration, so both bounds must
            /// succeed on a shared running result before anything is yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult finalRes = currBs;
                if (compound is OraPlBoundsClauseBetween)
                {
                    var compound_1 = (OraPlBoundsClauseBetween)compound;
                    foreach(var LowerBoundPropRes in LowerBoundPropMatcher.MultiMatchCompound(compound_1.LowerBound, finalRes, ctxt))
                    {
                        finalRes = LowerBoundPropRes;
            
                        foreach(var UpperBoundPropRes in UpperBoundPropMatcher.MultiMatchCompound(compound_1.UpperBound, finalRes, ctxt))
                        {
                            finalRes = UpperBoundPropRes;
                            yield return finalRes;
                        }
                    }
                }
            }

            /// <summary>
            /// Same layout as the other two-property patterns, with the labels "@`_.LowerBound`"
            /// and "@`_.UpperBound`".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlBoundsClauseBetween _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LowerBound` :");
                this.LowerBoundPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UpperBound` :");
                UpperBoundPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        } // class OraPlBoundsClauseBetweenMatcher
        
        /// <summary>
        /// Matches an indices bounds clause: a required Collection and an optional BetweenNode,
        /// which is matched as a compound when present.
        /// </summary>
        public class OraPlBoundsClauseIndicesMatcher : BaseTypeMatcher
        {
            IMatcher CollectionPropMatcher;
            /// <summary>
            /// Wrapping the between matcher in an OptionMatcher lets the pattern demand either a
            /// specific between clause or its absence.
            /// </summary>
            OptionMatcher BetweenNodePropMatcher;
        
            public OraPlBoundsClauseIndicesMatcher(IMatcher CollectionPropMatcher, OptionMatcher BetweenNodePropMatcher)
            {
                this.CollectionPropMatcher = CollectionPropMatcher;
                this.BetweenNodePropMatcher = BetweenNodePropMatcher;
            }
            
            /// <summary>
            /// The Collection is checked first; BetweenNode is examined only after Collection has
            /// succeeded.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult finalRes;
                if (compound is OraPlBoundsClauseIndices)
                {
                    IMatchResult BetweenNodePropRes;
                    OraPlBoundsClauseIndices compound_1 = (OraPlBoundsClauseIndices)compound;
                    finalRes = new MatchResult(true);
                    var CollectionPropRes = CollectionPropMatcher.MatchCompound(compound_1.Collection);
                    if (!CollectionPropRes.Success)
                    {
                        return CollectionPropRes;
                    }
            
                    finalRes = finalRes.Combine(CollectionPropRes);
                    // Same four-case presence rule as for optional UnitKind, except that the
                    // present value goes to MatchCompound rather than MatchAtom.
                    if (compound_1.BetweenNode.HasValue && BetweenNodePropMatcher.Specified)
                    {
                        BetweenNodePropRes = BetweenNodePropMatcher.Matcher.MatchCompound(compound_1.BetweenNode.Value);
                    }
                    else if (!compound_1.BetweenNode.HasValue && !BetweenNodePropMatcher.Specified)
                    {
                        BetweenNodePropRes = new MatchResult(true);
                    } 
                    else
                    {
                        BetweenNodePropRes = MatchResult.Fail;
                    }
            
                    if (!BetweenNodePropRes.Success)
                    {
                        return BetweenNodePropRes;
                    }
            
                    finalRes = finalRes.Combine(BetweenNodePropRes);
                }
                else
                {
                    finalRes = MatchResult.Fail;
                }
                
                return finalRes;
            }
            
            /// <summary>
            /// Nests the optional BetweenNode enumeration inside the Collection enumeration, so
            /// each collection alternative is extended by zero or more between alternatives.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult finalRes = currBs;
                if (compound is OraPlBoundsClauseIndices)
                {
                    var compound_1 = (OraPlBoundsClauseIndices)compound;
                    foreach(var CollectionPropRes in CollectionPropMatcher.MultiMatchCompound(compound_1.Collection, finalRes, ctxt))
                    {
                        finalRes = CollectionPropRes;
                        IEnumerable<IMatchResult> BetweenNodePropMatchSet;
                        // The presence test is made again for each collection result, although its
                        // outcome does not depend on that result.
                        if (compound_1.BetweenNode.HasValue && BetweenNodePropMatcher.Specified)
                        {
                            BetweenNodePropMatchSet = BetweenNodePropMatcher.Matcher.MultiMatchCompound(compound_1.BetweenNode.Value, finalRes, ctxt);
                        }
                        else if (!compound_1.BetweenNode.HasValue && !BetweenNodePropMatcher.Specified)
                        {
                            BetweenNodePropMatchSet = MatchResult.SingleElementSequence(finalRes);
                        }
                        else
                        {
                            // Because the presence mismatch does not depend on the collection
                            // result, break fires on the first pass and the method yields nothing.
                            break;
                        }
            
                        // In the both-absent case this sequence holds just the collection result,
                        // which is then yielded unchanged.
                        foreach(var BetweenNodePropRes in BetweenNodePropMatchSet)
                        {
                            finalRes = BetweenNodePropRes;
                            yield return finalRes;
                        }
                    }
                }
            }

            /// <summary>
            /// The BetweenNode option matcher writes its own pattern after the "@`_.BetweenNode` :"
            /// label, so the text shows whether a between clause is expected.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlBoundsClauseIndices _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Collection` :");
                this.CollectionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.BetweenNode` :");
                BetweenNodePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        } // class OraPlBoundsClauseIndicesMatcher
        
        /// <summary>
        /// Same two-bound structure as the between matcher, applied to nodes of the lower/upper
        /// bounds clause type.
        /// </summary>
        public class OraPlBoundsClauseLowerUpperMatcher : BaseTypeMatcher
        {
            IMatcher LowerBoundPropMatcher;
            IMatcher UpperBoundPropMatcher;
        
            public OraPlBoundsClauseLowerUpperMatcher(IMatcher LowerBoundPropMatcher, IMatcher UpperBoundPropMatcher)
            {
                this.LowerBoundPropMatcher = LowerBoundPropMatcher;
                this.UpperBoundPropMatcher = UpperBoundPropMatcher;
            }
            
            /// <summary>
            /// Lower bound first, then upper bound, with early return of the failing result and
            /// Combine on each success.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult finalRes;
                if (compound is OraPlBoundsClauseLowerUpper)
                {
                    OraPlBoundsClauseLowerUpper compound_1 = (OraPlBoundsClauseLowerUpper)compound;
                    finalRes = new MatchResult(true);
                    var LowerBoundPropRes = LowerBoundPropMatcher.MatchCompound(compound_1.LowerBound);
                    if (!LowerBoundPropRes.Success)
                    {
                        return LowerBoundPropRes;
                    }
            
                    finalRes = finalRes.Combine(LowerBoundPropRes);
                    var UpperBoundPropRes = UpperBoundPropMatcher.MatchCompound(compound_1.UpperBound);
                    if (!UpperBoundPropRes.Success)
                    {
                        return UpperBoundPropRes;
                    }
            
                    finalRes = finalRes.Combine(UpperBoundPropRes);
                }
                else
                {
                    finalRes = MatchResult.Fail;
                }
                
                return finalRes;
            }
            
            /// <summary>
            /// Yields every pairing of lower and upper alternatives that shares one running result;
            /// an empty lower set yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult finalRes = currBs;
                if (compound is OraPlBoundsClauseLowerUpper)
                {
                    var compound_1 = (OraPlBoundsClauseLowerUpper)compound;
                    foreach(var LowerBoundPropRes in LowerBoundPropMatcher.MultiMatchCompound(compound_1.LowerBound, finalRes, ctxt))
                    {
                        finalRes = LowerBoundPropRes;
            
                        foreach(var UpperBoundPropRes in UpperBoundPropMatcher.MultiMatchCompound(compound_1.UpperBound, finalRes, ctxt))
                        {
                            finalRes = UpperBoundPropRes;
                            yield return finalRes;
                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(OraPlBoundsClauseLowerUpper _: ((@`_.LowerBound` :L)&amp;(@`_.UpperBound`
            /// :U)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlBoundsClauseLowerUpper _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LowerBound` :");
                this.LowerBoundPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UpperBound` :");
                UpperBoundPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        } // class OraPlBoundsClauseLowerUpperMatcher
        
        /// <summary>
        /// Matches a values bounds clause through its single required Collection property.
        /// </summary>
        public class OraPlBoundsClauseValuesMatcher : BaseTypeMatcher
        {
            IMatcher CollectionPropMatcher;
        
            public OraPlBoundsClauseValuesMatcher(IMatcher CollectionPropMatcher)
            {
                this.CollectionPropMatcher = CollectionPropMatcher;
            }
            
            /// <summary>
            /// The result is the Collection result combined into a fresh success, or that result
            /// itself when it fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult finalRes;
                if (compound is OraPlBoundsClauseValues)
                {
                    OraPlBoundsClauseValues compound_1 = (OraPlBoundsClauseValues)compound;
                    finalRes = new MatchResult(true);
                    var CollectionPropRes = CollectionPropMatcher.MatchCompound(compound_1.Collection);
                    if (!CollectionPropRes.Success)
                    {
                        return CollectionPropRes;
                    }
            
                    finalRes = finalRes.Combine(CollectionPropRes);
                }
                else
                {
                    finalRes = MatchResult.Fail;
                }
                
                return finalRes;
            }
            
            /// <summary>
            /// Passes each Collection alternative straight through, so the number of yields equals
            /// the number of Collection results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult finalRes = currBs;
                if (compound is OraPlBoundsClauseValues)
                {
                    var compound_1 = (OraPlBoundsClauseValues)compound;
                    foreach(var CollectionPropRes in CollectionPropMatcher.MultiMatchCompound(compound_1.Collection, finalRes, ctxt))
                    {
                        finalRes = CollectionPropRes;
                        yield return finalRes;
                    }
                }
            }

            /// <summary>
            /// With one property the pattern has no "&amp;": "(OraPlBoundsClauseValues _:
            /// ((@`_.Collection` :C)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("OraPlBoundsClauseValues _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Collection` :");
                CollectionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        } // class OraPlBoundsClauseValuesMatcher
        
        public partial class OraPlCDeclarationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// StartClause is a two-way choice. Its matcher carries the alternative the pattern
            /// expects, and the node must hold that same alternative.
            /// </summary>
            ChoiceMatcher StartClausePropMatcher;
            /// <summary>
            /// Name1, Name2, Language, AgentIn, WithContext and ParametersClause are optional
            /// properties. Each follows the rule that a value matches only a specified pattern and
            /// an absent value matches only an unspecified one.
            /// </summary>
            OptionMatcher Name1PropMatcher;
            IMatcher LibraryPropMatcher;
            OptionMatcher Name2PropMatcher;
            OptionMatcher LanguagePropMatcher;
            OptionMatcher AgentInPropMatcher;
            OptionMatcher WithContextPropMatcher;
            OptionMatcher ParametersClausePropMatcher;
        
            /// <summary>
            /// The parameter order follows the order in which Match checks the properties:
            /// StartClause, Name1, Library, Name2, Language, AgentIn, WithContext,
            /// ParametersClause.
            /// </summary>
            public OraPlCDeclarationMatcher(ChoiceMatcher StartClausePropMatcher, OptionMatcher Name1PropMatcher, IMatcher LibraryPropMatcher, OptionMatcher Name2PropMatcher, OptionMatcher LanguagePropMatcher, OptionMatcher AgentInPropMatcher, OptionMatcher WithContextPropMatcher, OptionMatcher ParametersClausePropMatcher)
            {
                this.StartClausePropMatcher = StartClausePropMatcher;
                this.Name1PropMatcher = Name1PropMatcher;
                this.LibraryPropMatcher = LibraryPropMatcher;
                this.Name2PropMatcher = Name2PropMatcher;
                this.LanguagePropMatcher = LanguagePropMatcher;
                this.AgentInPropMatcher = AgentInPropMatcher;
                this.WithContextPropMatcher = WithContextPropMatcher;
                this.ParametersClausePropMatcher = ParametersClausePropMatcher;
            }
            
            /// <summary>
            /// Checks eight properties in sequence and stops at the first failure, so later
            /// properties are never examined once an earlier one fails. Library is the only
            /// property matched without a presence or choice test.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult finalRes;
                if (compound is OraPlCDeclaration)
                {
                    IMatchResult StartClausePropRes;
                    OraPlCDeclaration compound_1 = (OraPlCDeclaration)compound;
                    finalRes = new MatchResult(true);
                    // The alternative held by the node must equal the matcher's Kind before any
                    // value is compared, so a pattern for one alternative never matches the other.
                    if (compound_1.StartClause.Kind == StartClausePropMatcher.Kind)
                    {
                        // Value1 is compared as a compound and Value2 as an atom. Any other kind
                        // falls to the Fail branch.
                        if (compound_1.StartClause.Kind == ChoiceKind.Value1)
                        {
                            StartClausePropRes = StartClausePropMatcher.Matcher.MatchCompound(compound_1.StartClause.Value1);
                        }
                        else if (compound_1.StartClause.Kind == ChoiceKind.Value2)
                        {
                            StartClausePropRes = StartClausePropMatcher.Matcher.MatchAtom(compound_1.StartClause.Value2);
                        }
                        else
                        {
                            StartClausePropRes = MatchResult.Fail;
                        }
                    }
                    else
                    {
                        StartClausePropRes = MatchResult.Fail;
                    }
            
                    // When StartClause fails, its result comes back directly and none of the name,
                    // library or clause properties are looked at.
                    if (!StartClausePropRes.Success)
                    {
                        return StartClausePropRes;
                    }
            
                    finalRes = finalRes.Combine(StartClausePropRes);
                    IMatchResult Name1PropRes;
                    // For example, a node with Name1 present and a pattern whose Name1 is
                    // unspecified reaches the else branch and fails. With both absent, the check
                    // yields new MatchResult(true) and matching moves on to Library.
                    if (compound_1.Name1.HasValue && Name1PropMatcher.Specified)
                    {
                        Name1PropRes = Name1PropMatcher.Matcher.MatchCompound(compound_1.Name1.Value);
                    }
                    else if (!compound_1.Name1.HasValue && !Name1PropMatcher.Specified)
                    {
                        Name1PropRes = new MatchResult(true);
                    } 
                    else
                    {
                        Name1PropRes = MatchResult.Fail;
                    }
            
                    if (!Name1PropRes.Success)
                    {
                        return Name1PropRes;
                    }
            
                    finalRes = finalRes.Combine(Name1PropRes);
                    // Library is required, so its matcher is applied directly, just as for the
                    // required properties of the other matchers.
                    var LibraryPropRes = LibraryPropMatcher.MatchCompound(compound_1.Library);
                    if (!LibraryPropRes.Success)
                    {
                        return LibraryPropRes;
                    }
            
                    finalRes = finalRes.Combine(LibraryPropRes);
                    IMatchResult Name2PropRes;
                    if (compound_1.Name2.HasValue && Name2PropMatcher.Specified)
                    {
                        Name2PropRes = Name2PropMatcher.Matcher.MatchCompound(compound_1.Name2.Value);
                    }
                    else if (!compound_1.Name2.HasValue && !Name2PropMatcher.Specified)
                    {
                        Name2PropRes = new MatchResult(true);
                    } 
                    else
                    {
                        Name2PropRes = MatchResult.Fail;
                    }
            
                    if (!Name2PropRes.Success)
                    {
                        return Name2PropRes;
                    }
            
                    finalRes = finalRes.Combine(Name2PropRes);
                    IMatchResult LanguagePropRes;
                    if (compound_1.Language.HasValue && LanguagePropMatcher.Specified)
                    {
                        LanguagePropRes = LanguagePropMatcher.Matcher.MatchCompound(compound_1.Language.Value);
                    }
                    else if (!compound_1.Language.HasValue && !LanguagePropMatcher.Specified)
                    {
                        LanguagePropRes = new MatchResult(true);
                    } 
                    else
                    {
                        LanguagePropRes = MatchResult.Fail;
                    }
            
                    if (!LanguagePropRes.Success)
                    {
                        return LanguagePropRes;
                    }
            
                    finalRes = finalRes.Combine(LanguagePropRes);
                    IMatchResult AgentInPropRes;
                    if (compound_1.AgentIn.HasValue && AgentInPropMatcher.Specified)
                    {
                        AgentInPropRes = AgentInPropMatcher.Matcher.MatchCompound(compound_1.AgentIn.Value);
                    }
                    else if (!compound_1.AgentIn.HasValue && !AgentInPropMatcher.Specified)
                    {
                        AgentInPropRes = new MatchResult(true);
                    } 
                    else
                    {
                        AgentInPropRes = MatchResult.Fail;
                    }
            
                    if (!AgentInPropRes.Success)
                    {
                        return AgentInPropRes;
                    }
            
                    finalRes = finalRes.Combine(AgentInPropRes);
                    IMatchResult WithContextPropRes;
                    if (compound_1.WithContext.HasValue && WithContextPropMatcher.Specified)
                    {
                        WithContextPropRes = WithContextPropMatcher.Matcher.MatchCompound(compound_1.WithContext.Value);
                    }
                    else if (!compound_1.WithContext.HasValue && !WithContextPropMatcher.Specified)
                    {
                        WithContextPropRes = new MatchResult(true);
                    } 
                    else
                    {
                        WithContextPropRes = MatchResult.Fail;
                    }
            
                    if (!WithContextPropRes.Success)
                    {
                        return WithContextPropRes;
                    }
            
                    finalRes = finalRes.Combine(WithContextPropRes);
                    IMatchResult ParametersClausePropRes;
                    // ParametersClause is the last property checked. Only after it succeeds does
                    // finalRes hold the combination of all eight property results.
                    if (compound_1.ParametersClause.HasValue && ParametersClausePropMatcher.Specified)
                    {
                        ParametersClausePropRes = ParametersClausePropMatcher.Matcher.MatchCompound(compound_1.ParametersClause.Value);
                    }
                    else if (!compound_1.ParametersClause.HasValue && !ParametersClausePropMatcher.Specified)
                    {
                        ParametersClausePropRes = new MatchResult(true);
                    } 
                    else
                    {
                        ParametersClausePropRes = MatchResult.Fail;
                    }
            
                    if (!ParametersClausePropRes.Success)
                    {
                        return ParametersClausePropRes;
                    }
            
                    finalRes = finalRes.Combine(ParametersClausePropRes);
                }
                else
                {
                    finalRes = MatchResult.Fail;
                }
                
                // A non-matching node type returns MatchResult.Fail. A matching one returns either
                // the combined success or the first failing property result from the early returns
                // above.
                return finalRes;
            }
       }
    }
}
#pragma warning restore 1591
