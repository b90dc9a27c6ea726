/*
 * Matchers test Druid query tree nodes (NOT/OR/regex/selector filters, ordering, post and sum
 * aggregations, overwrite clauses) against patterns built from per-property sub-matchers supplied
 * through constructors. The matchers offer up to three entry points. Match gives a single result
 * by checking the node's runtime type and then each property in declaration order.
 * MultiMatchCompound lazily yields every result the property matchers accept, threading the
 * running result from one property into the next. GenerateMatchinePattern writes a textual form of
 * the pattern, and optional properties go through OptionMatcher, whose Specified flag must agree
 * with whether the node's value is present.
 */
namespace Miberia.Druid.Sql.Ast.AMG {
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST.AMG;
    using System.Collections;
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Diagnostics.CodeAnalysis;
    using System.Text.RegularExpressions;
    using System.Collections.Immutable;
    
    
    /// <summary>
    /// This is a class holding the match operations for the Druid model of objects
    /// </summary>
    ///<remarks>Any modification to the file will be regenerated</remarks>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {
        public partial class DrNotFilterMatcher : BaseTypeMatcher {
            /// <summary>
            /// Yields nothing for nodes that are not DrNotFilter. Otherwise it hands the incoming
            /// result to the field matcher and re-yields each result that matcher produces, so the
            /// sequence is empty when the field has no match. As an iterator, none of this runs
            /// until the caller enumerates.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                    IMatchResult curr  =  currBs;
                    
                    //Following figures out if we are an instance of the right compound type, then we pull the compound's corresponding property component into this
                    if(compound is DrNotFilter @_) {
                        foreach(var bs2 in FieldPropMatcher.MultiMatchCompound(_.Field, curr, ctxt)) {
                        // With a single property nothing later reads curr; it is reassigned only
                        // so that the yielded value is the field matcher's own result.
                        curr = bs2;
                                        yield return curr;
                        }
                    }
                }
        
            /// <summary>
            /// For a field pattern P this writes (DrNotFilter _: ((@`_.Field` :P))); the three
            /// closing appends after the field balance the three opening parentheses written before
            /// it.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                    builder.Append("(");
                    
            builder.Append("DrNotFilter _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Field` :");
                        FieldPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
                }
        
        
        }
        
        /// <summary>
        /// Matches DrOrderByAsc nodes by delegating their one Dimension property to the matcher
        /// given at construction. The descending matcher below has the same shape and differs only
        /// in the node type it tests and names.
        /// </summary>
        public class DrOrderByAscMatcher : BaseTypeMatcher {
            /// <summary>
            /// Sub-matcher for the Dimension property; once the type test passes, its verdict alone
            /// decides the outcome.
            /// </summary>
            IMatcher DimensionPropMatcher;
            public DrOrderByAscMatcher(IMatcher DimensionPropMatcher) {
                    this.DimensionPropMatcher = DimensionPropMatcher;
                }
        
            /// <summary>
            /// Any other node type gives MatchResult.Fail; a DrOrderByAsc starts from a successful
            /// result that the Dimension result is folded into.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                    
                    //Couldn't pass any of the match checks until reaching a successful one; so, we are not an instance of the compound we need to match
                    if(compound is DrOrderByAsc) {
                        var _ = (DrOrderByAsc) compound;
                        // Starting from success means a node whose properties all match returns a
                        // success that carries every folded-in property result.
                        IMatchResult result = new MatchResult(true);
                        var _Match0Result = DimensionPropMatcher.MatchCompound(_.Dimension);
                        // A failed property result is returned as it is rather than replaced by
                        // MatchResult.Fail, so the caller receives the sub-matcher's own failure
                        // object.
                        if (!_Match0Result.Success) return _Match0Result;
                        // Combine merges the property result into the running one; the two- and
                        // three-property matchers below fold in each success the same way, in
                        // order.
                        result = result.Combine(_Match0Result);
                            return result;
                    } else
                        return MatchResult.Fail;
                }
            
            /// <summary>
            /// Uses the same iterator scheme as the not-filter matcher: each result the Dimension
            /// matcher yields, starting from currBs, is passed straight on.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                    IMatchResult curr  =  currBs;
                    
                    //Following figures out if we are an instance of the right compound type, then we pull the compound's corresponding property component into this
                    if(compound is DrOrderByAsc @_) {
                        foreach(var bs2 in DimensionPropMatcher.MultiMatchCompound(_.Dimension, curr, ctxt)) {
                        curr = bs2;
                                        yield return curr;
                        }
                    }
                }
        
            /// <summary>
            /// For a dimension pattern D this writes (DrOrderByAsc _: ((@`_.Dimension` :D))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                    builder.Append("(");
                    
            builder.Append("DrOrderByAsc _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Dimension` :");
                        DimensionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
                }
        
        
        }
        
        /// <summary>
        /// Counterpart of the ascending matcher for DrOrderByDesc nodes; everything except the type
        /// test and the type name in the pattern text is identical.
        /// </summary>
        public class DrOrderByDescMatcher : BaseTypeMatcher {
            /// <summary>
            /// Sub-matcher for the Dimension of a descending order-by.
            /// </summary>
            IMatcher DimensionPropMatcher;
            public DrOrderByDescMatcher(IMatcher DimensionPropMatcher) {
                    this.DimensionPropMatcher = DimensionPropMatcher;
                }
        
            /// <summary>
            /// A DrOrderByAsc node fails here through the else branch, since only DrOrderByDesc
            /// passes the type test.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                    
                    //Couldn't pass any of the match checks until reaching a successful one; so, we are not an instance of the compound we need to match
                    if(compound is DrOrderByDesc) {
                        var _ = (DrOrderByDesc) compound;
                        IMatchResult result = new MatchResult(true);
                        var _Match0Result = DimensionPropMatcher.MatchCompound(_.Dimension);
                        // The Dimension failure is returned directly, so no partially combined
                        // result escapes.
                        if (!_Match0Result.Success) return _Match0Result;
                        result = result.Combine(_Match0Result);
                            return result;
                    } else
                        return MatchResult.Fail;
                }
            
            /// <summary>
            /// Produces one result per Dimension match; zero Dimension matches means an empty
            /// sequence, not a failure object.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                    IMatchResult curr  =  currBs;
                    
                    //Following figures out if we are an instance of the right compound type, then we pull the compound's corresponding property component into this
                    if(compound is DrOrderByDesc @_) {
                        foreach(var bs2 in DimensionPropMatcher.MultiMatchCompound(_.Dimension, curr, ctxt)) {
                        curr = bs2;
                                        yield return curr;
                        }
                    }
                }
        
            /// <summary>
            /// Only the type name differs from the ascending pattern text, so the two are told
            /// apart by it.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                    builder.Append("(");
                    
            builder.Append("DrOrderByDesc _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Dimension` :");
                        DimensionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
                }
        
        
        }
        
        /// <summary>
        /// Matches DrOrFilter nodes. Their Fields property is a sequence of DrFilter, so the
        /// matcher holds an ISeqMatcher over DrFilter rather than a plain IMatcher.
        /// </summary>
        public class DrOrFilterMatcher : BaseTypeMatcher {
            /// <summary>
            /// Sequence sub-matcher applied to the whole Fields list rather than to each element
            /// separately.
            /// </summary>
            ISeqMatcher<DrFilter> FieldsPropMatcher;
            public DrOrFilterMatcher(ISeqMatcher<DrFilter> FieldsPropMatcher) {
                    this.FieldsPropMatcher = FieldsPropMatcher;
                }
        
            /// <summary>
            /// Type test first, then one sequence match over Fields; that sequence result alone
            /// decides success.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                    
                    //Couldn't pass any of the match checks until reaching a successful one; so, we are not an instance of the compound we need to match
                    if(compound is DrOrFilter) {
                        var _ = (DrOrFilter) compound;
                        IMatchResult result = new MatchResult(true);
                        // Index 0 makes the sequence matcher start at the first element of Fields;
                        // how much of the list it must consume is left to that matcher.
                        var _Match0Result = FieldsPropMatcher.Match(0, _.Fields);
                        if (!_Match0Result.Success) return _Match0Result;
                        result = result.Combine(_Match0Result);
                            return result;
                    } else
                        return MatchResult.Fail;
                }
            
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                    IMatchResult curr  =  currBs;
                    
                    //Following figures out if we are an instance of the right compound type, then we pull the compound's corresponding property component into this
                    if(compound is DrOrFilter @_) {
                        // The multi-match form also starts at index 0 and can yield several
                        // results, one for each way the sequence matcher fits the Fields list.
                        foreach(var bs2 in FieldsPropMatcher.MultiMatch(0, _.Fields, curr, ctxt)) {
                        curr = bs2;
                                        yield return curr;
                        }
                    }
                }
        
            /// <summary>
            /// Writes the type header and parentheses around whatever text the sequence matcher
            /// produces for its element patterns.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                    builder.Append("(");
                    
            builder.Append("DrOrFilter _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Fields` :");
                        // All element pattern text, including any separators between elements,
                        // comes from the sequence matcher.
                        FieldsPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
                }
        
        
        }
        
        /// <summary>
        /// Matches DrPostAggregation nodes on two required properties, OutputName then Expression.
        /// </summary>
        public class DrPostAggregationMatcher : BaseTypeMatcher {
            /// <summary>
            /// Sub-matcher for OutputName; it runs first in both Match and MultiMatchCompound.
            /// </summary>
            IMatcher OutputNamePropMatcher;
            /// <summary>
            /// Sub-matcher for Expression; it only runs after OutputName has matched.
            /// </summary>
            IMatcher ExpressionPropMatcher;
            public DrPostAggregationMatcher(IMatcher OutputNamePropMatcher, IMatcher ExpressionPropMatcher) {
                    this.OutputNamePropMatcher = OutputNamePropMatcher;
                    this.ExpressionPropMatcher = ExpressionPropMatcher;
                }
        
            /// <summary>
            /// Properties are checked left to right with an early return. If OutputName fails,
            /// Expression is never examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                    
                    //Couldn't pass any of the match checks until reaching a successful one; so, we are not an instance of the compound we need to match
                    if(compound is DrPostAggregation) {
                        var _ = (DrPostAggregation) compound;
                        IMatchResult result = new MatchResult(true);
                        var _Match0Result = OutputNamePropMatcher.MatchCompound(_.OutputName);
                        if (!_Match0Result.Success) return _Match0Result;
                        result = result.Combine(_Match0Result);
                        // Reached only after OutputName succeeded and was folded into result.
                        var _Match1Result = ExpressionPropMatcher.MatchCompound(_.Expression);
                        if (!_Match1Result.Success) return _Match1Result;
                        result = result.Combine(_Match1Result);
                            return result;
                    } else
                        return MatchResult.Fail;
                }
            
            /// <summary>
            /// Two nested loops form a depth-first product. For each OutputName result, the
            /// Expression matcher starts from that result rather than from currBs. For example, 2
            /// OutputName results each giving 3 Expression results yield 6 results, all three for
            /// the first OutputName before any for the second.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                    IMatchResult curr  =  currBs;
                    
                    //Following figures out if we are an instance of the right compound type, then we pull the compound's corresponding property component into this
                    if(compound is DrPostAggregation @_) {
                        foreach(var bs2 in OutputNamePropMatcher.MultiMatchCompound(_.OutputName, curr, ctxt)) {
                        // curr must be set before the inner call, because the Expression matcher
                        // receives curr as its starting result.
                        curr = bs2;
                            foreach(var bs3 in ExpressionPropMatcher.MultiMatchCompound(_.Expression, curr, ctxt)) {
                            // Reassigning curr here does not leak into the next outer pass,
                            // because the outer loop resets curr to the next OutputName result
                            // first.
                            curr = bs3;
                                        yield return curr;
                                }
                        }
                    }
                }
        
            /// <summary>
            /// Two properties are joined by &amp;, giving (DrPostAggregation _: ((@`_.OutputName`
            /// :O)&amp;(@`_.Expression` :E))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                    builder.Append("(");
                    
            builder.Append("DrPostAggregation _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.OutputName` :");
                        OutputNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Expression` :");
                        ExpressionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
                }
        
        
        }
        
        /// <summary>
        /// Checks DrRegexFilter nodes on Dimension and then Pattern. Pattern is handed to a
        /// sub-matcher like any other property value and is not compiled or run as a regular
        /// expression here.
        /// </summary>
        public class DrRegexFilterMatcher : BaseTypeMatcher {
            /// <summary>
            /// Sub-matcher for the filtered Dimension.
            /// </summary>
            IMatcher DimensionPropMatcher;
            /// <summary>
            /// Sub-matcher for the Pattern property, which is compared as a subtree.
            /// </summary>
            IMatcher PatternPropMatcher;
            public DrRegexFilterMatcher(IMatcher DimensionPropMatcher, IMatcher PatternPropMatcher) {
                    this.DimensionPropMatcher = DimensionPropMatcher;
                    this.PatternPropMatcher = PatternPropMatcher;
                }
        
            /// <summary>
            /// Returns the first failing property's result, or the combined successes of both.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                    
                    //Couldn't pass any of the match checks until reaching a successful one; so, we are not an instance of the compound we need to match
                    if(compound is DrRegexFilter) {
                        var _ = (DrRegexFilter) compound;
                        IMatchResult result = new MatchResult(true);
                        var _Match0Result = DimensionPropMatcher.MatchCompound(_.Dimension);
                        if (!_Match0Result.Success) return _Match0Result;
                        result = result.Combine(_Match0Result);
                        // The Pattern check runs only if Dimension matched, so a node is never
                        // partly accepted.
                        var _Match1Result = PatternPropMatcher.MatchCompound(_.Pattern);
                        if (!_Match1Result.Success) return _Match1Result;
                        result = result.Combine(_Match1Result);
                            return result;
                    } else
                        return MatchResult.Fail;
                }
            
            /// <summary>
            /// Nested like the post-aggregation matcher: each Pattern match is tried from the
            /// result of the Dimension match that preceded it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                    IMatchResult curr  =  currBs;
                    
                    //Following figures out if we are an instance of the right compound type, then we pull the compound's corresponding property component into this
                    if(compound is DrRegexFilter @_) {
                        foreach(var bs2 in DimensionPropMatcher.MultiMatchCompound(_.Dimension, curr, ctxt)) {
                        curr = bs2;
                            foreach(var bs3 in PatternPropMatcher.MultiMatchCompound(_.Pattern, curr, ctxt)) {
                            curr = bs3;
                                        yield return curr;
                                }
                        }
                    }
                }
        
            /// <summary>
            /// The &amp; between the two property sections means both must match, in line with the
            /// nested loops above.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                    builder.Append("(");
                    
            builder.Append("DrRegexFilter _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Dimension` :");
                        DimensionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Pattern` :");
                        PatternPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
                }
        
        
        }
        
        /// <summary>
        /// Same two-property layout for DrSelectorFilter nodes: Dimension, then Value.
        /// </summary>
        public class DrSelectorFilterMatcher : BaseTypeMatcher {
            /// <summary>
            /// Sub-matcher for the Dimension being selected on.
            /// </summary>
            IMatcher DimensionPropMatcher;
            /// <summary>
            /// Sub-matcher for the Value compared against that Dimension.
            /// </summary>
            IMatcher ValuePropMatcher;
            public DrSelectorFilterMatcher(IMatcher DimensionPropMatcher, IMatcher ValuePropMatcher) {
                    this.DimensionPropMatcher = DimensionPropMatcher;
                    this.ValuePropMatcher = ValuePropMatcher;
                }
        
            /// <summary>
            /// If Dimension matches but Value fails, the Value failure is returned and the
            /// Dimension success already folded into result is discarded.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                    
                    //Couldn't pass any of the match checks until reaching a successful one; so, we are not an instance of the compound we need to match
                    if(compound is DrSelectorFilter) {
                        var _ = (DrSelectorFilter) compound;
                        IMatchResult result = new MatchResult(true);
                        var _Match0Result = DimensionPropMatcher.MatchCompound(_.Dimension);
                        if (!_Match0Result.Success) return _Match0Result;
                        result = result.Combine(_Match0Result);
                        var _Match1Result = ValuePropMatcher.MatchCompound(_.Value);
                        if (!_Match1Result.Success) return _Match1Result;
                        result = result.Combine(_Match1Result);
                            return result;
                    } else
                        return MatchResult.Fail;
                }
            
            /// <summary>
            /// Yields every Dimension/Value combination in depth-first order; the sequence is empty
            /// if either property has no match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                    IMatchResult curr  =  currBs;
                    
                    //Following figures out if we are an instance of the right compound type, then we pull the compound's corresponding property component into this
                    if(compound is DrSelectorFilter @_) {
                        foreach(var bs2 in DimensionPropMatcher.MultiMatchCompound(_.Dimension, curr, ctxt)) {
                        curr = bs2;
                            foreach(var bs3 in ValuePropMatcher.MultiMatchCompound(_.Value, curr, ctxt)) {
                            curr = bs3;
                                        yield return curr;
                                }
                        }
                    }
                }
        
            /// <summary>
            /// For patterns D and V this writes (DrSelectorFilter _: ((@`_.Dimension`
            /// :D)&amp;(@`_.Value` :V))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                    builder.Append("(");
                    
            builder.Append("DrSelectorFilter _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Dimension` :");
                        DimensionPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Value` :");
                        ValuePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
                }
        
        
        }
        
        /// <summary>
        /// OutputName is required, but FieldName is optional on the node, so its matcher is an
        /// OptionMatcher that records whether the pattern gave a field-name sub-pattern at all.
        /// </summary>
        public class DrSumAggregationMatcher : BaseTypeMatcher {
            IMatcher OutputNamePropMatcher;
            /// <summary>
            /// Specified tells whether a FieldName sub-pattern exists; Matcher is used only when
            /// Specified is true.
            /// </summary>
            OptionMatcher FieldNamePropMatcher;
            public DrSumAggregationMatcher(IMatcher OutputNamePropMatcher, OptionMatcher FieldNamePropMatcher) {
                    this.OutputNamePropMatcher = OutputNamePropMatcher;
                    this.FieldNamePropMatcher = FieldNamePropMatcher;
                }
        
            public override IMatchResult Match(ICompound compound) {
                    
                    //Couldn't pass any of the match checks until reaching a successful one; so, we are not an instance of the compound we need to match
                    if(compound is DrSumAggregation) {
                        var _ = (DrSumAggregation) compound;
                        IMatchResult result = new MatchResult(true);
                        var _Match0Result = OutputNamePropMatcher.MatchCompound(_.OutputName);
                        if (!_Match0Result.Success) return _Match0Result;
                        result = result.Combine(_Match0Result);
                        // Presence must agree. A present value with a specified matcher runs the
                        // sub-match, and an absent value with an unspecified matcher counts as
                        // success. Either mixed case fails outright, so a pattern naming a field
                        // never matches a node without one, nor the reverse.
                        if (_.FieldName.HasValue && FieldNamePropMatcher.Specified) {
                            // FieldName.Value is read only in this branch, where HasValue is
                            // already known to be true.
                            var _Match1Result = FieldNamePropMatcher.Matcher.MatchCompound(_.FieldName.Value);
                            if (!_Match1Result.Success) return _Match1Result;
                            result = result.Combine(_Match1Result);
                        }
                        else if (!_.FieldName.HasValue && !FieldNamePropMatcher.Specified)
                            result = result.Combine(new MatchResult(true));
                        else 
                            return MatchResult.Fail;
                            // Reached only when OutputName matched and the FieldName agreement
                            // check succeeded.
                            return result;
                    } else
                        return MatchResult.Fail;
                }
            
            /// <summary>
            /// OutputName results drive the outer loop, and FieldName is then matched or passed
            /// through for each of them.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                    IMatchResult curr  =  currBs;
                    
                    //Following figures out if we are an instance of the right compound type, then we pull the compound's corresponding property component into this
                    if(compound is DrSumAggregation @_) {
                        foreach(var bs2 in OutputNamePropMatcher.MultiMatchCompound(_.OutputName, curr, ctxt)) {
                        curr = bs2;
                            // The presence test does not depend on the OutputName result, so every
                            // outer pass takes the same branch. In the mixed case, break leaves
                            // the outer loop and ends the sequence with nothing yielded, which
                            // matches failing on every pass.
                            if (_.FieldName.HasValue && FieldNamePropMatcher.Specified) {
                                foreach(var bs3 in FieldNamePropMatcher.Matcher.MultiMatchCompound(_.FieldName.Value, curr, ctxt)) {
                            curr = bs3;
                                        // Each FieldName match is yielded as a full result for
                                        // this node.
                                        yield return curr;
                                }
                            }
                            else if (!_.FieldName.HasValue && !FieldNamePropMatcher.Specified)
                                yield return curr;
                            else 
                                break;
                        }
                    }
                }
        
            /// <summary>
            /// The FieldName section is always written; the OptionMatcher supplies its own text for
            /// it, whether or not it is specified.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                    builder.Append("(");
                    
            builder.Append("DrSumAggregation _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.OutputName` :");
                        OutputNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.FieldName` :");
                        FieldNamePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
                }
        
        
        }
        
        /// <summary>
        /// All three properties of DrOverwriteClause are optional, and each has an OptionMatcher.
        /// All and Where are matched as atoms, while Predicate is matched as a compound.
        /// </summary>
        public class DrOverwriteClauseMatcher : BaseTypeMatcher {
            /// <summary>
            /// Optional matcher for All; when specified, its Matcher is applied through MatchAtom.
            /// </summary>
            OptionMatcher AllPropMatcher;
            /// <summary>
            /// Optional matcher for Where, also applied as an atom.
            /// </summary>
            OptionMatcher WherePropMatcher;
            /// <summary>
            /// Optional matcher for the Predicate subtree, applied through MatchCompound.
            /// </summary>
            OptionMatcher PredicatePropMatcher;
            public DrOverwriteClauseMatcher(OptionMatcher AllPropMatcher, OptionMatcher WherePropMatcher, OptionMatcher PredicatePropMatcher) {
                    this.AllPropMatcher = AllPropMatcher;
                    this.WherePropMatcher = WherePropMatcher;
                    this.PredicatePropMatcher = PredicatePropMatcher;
                }
        
            /// <summary>
            /// Applies the presence-agreement rule to All, Where and Predicate in turn and stops at
            /// the first mismatch or failed sub-match. For example, a node with All set checked
            /// against a pattern whose All matcher is unspecified fails at once, without looking at
            /// Where or Predicate.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                    
                    //Couldn't pass any of the match checks until reaching a successful one; so, we are not an instance of the compound we need to match
                    if(compound is DrOverwriteClause) {
                        var _ = (DrOverwriteClause) compound;
                        IMatchResult result = new MatchResult(true);
                        if (_.All.HasValue && AllPropMatcher.Specified) {
                            // All's value goes through MatchAtom, unlike Predicate below, which is
                            // matched as a compound.
                            var _Match0Result = AllPropMatcher.Matcher.MatchAtom(_.All.Value);
                            if (!_Match0Result.Success) return _Match0Result;
                            result = result.Combine(_Match0Result);
                        }
                        else if (!_.All.HasValue && !AllPropMatcher.Specified)
                            result = result.Combine(new MatchResult(true));
                        else 
                            return MatchResult.Fail;
                        // Where is checked only after All either matched or was absent on both
                        // sides.
                        if (_.Where.HasValue && WherePropMatcher.Specified) {
                            var _Match1Result = WherePropMatcher.Matcher.MatchAtom(_.Where.Value);
                            if (!_Match1Result.Success) return _Match1Result;
                            result = result.Combine(_Match1Result);
                        }
                        else if (!_.Where.HasValue && !WherePropMatcher.Specified)
                            result = result.Combine(new MatchResult(true));
                        else 
                            return MatchResult.Fail;
                        // Predicate is the last check; passing it means every optional property
                        // agreed with the pattern.
                        if (_.Predicate.HasValue && PredicatePropMatcher.Specified) {
                            var _Match2Result = PredicatePropMatcher.Matcher.MatchCompound(_.Predicate.Value);
                            if (!_Match2Result.Success) return _Match2Result;
                            result = result.Combine(_Match2Result);
                        }
                        else if (!_.Predicate.HasValue && !PredicatePropMatcher.Specified)
                            result = result.Combine(new MatchResult(true));
                        else 
                            return MatchResult.Fail;
                            // Both-absent properties each folded in a plain success, so a clause
                            // with nothing set matches a pattern with nothing specified.
                            return result;
                    } else
                        return MatchResult.Fail;
                }
            
            /// <summary>
            /// Expands the three optional properties into nested branches. For All and then Where,
            /// the both-present case loops over the sub-matcher's results and the both-absent case
            /// passes curr on unchanged. Predicate then decides what is yielded. With 2 All
            /// results, 1 Where result and 3 Predicate results, 6 results come out.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                    IMatchResult curr  =  currBs;
                    
                    //Following figures out if we are an instance of the right compound type, then we pull the compound's corresponding property component into this
                    if(compound is DrOverwriteClause @_) {
                        // If All's presence and its matcher's Specified flag disagree, neither
                        // this branch nor the both-absent branch runs, and the iterator ends
                        // without yielding.
                        if (_.All.HasValue && AllPropMatcher.Specified) {
                                foreach(var bs2 in AllPropMatcher.Matcher.MultiMatchAtom(_.All.Value, curr, ctxt)) {
                                curr = bs2;
                                    // Where is checked inside each All result. A Where mismatch
                                    // hits yield break, which ends the whole sequence rather than
                                    // just this All candidate; nothing is lost, because the check
                                    // does not depend on the candidate.
                                    if (_.Where.HasValue && WherePropMatcher.Specified) {
                                foreach(var bs3 in WherePropMatcher.Matcher.MultiMatchAtom(_.Where.Value, curr, ctxt)) {
                            curr = bs3;
                                        // Predicate follows the same three-way rule; when it is
                                        // absent on both sides, the current All/Where result is
                                        // yielded once as it stands.
                                        if (_.Predicate.HasValue && PredicatePropMatcher.Specified) {
                                foreach(var bs4 in PredicatePropMatcher.Matcher.MultiMatchCompound(_.Predicate.Value, curr, ctxt)) {
                            curr = bs4;
                                        // Every yield here carries results from All, Where and
                                        // Predicate, each built from the previous one through
                                        // curr.
                                        yield return curr;
                                }
                                }
                            else if (!_.Predicate.HasValue && !PredicatePropMatcher.Specified)
                                            yield return curr;
                                        else 
                                            yield break;
                                }
                                }
                            else if (!_.Where.HasValue && !WherePropMatcher.Specified) {
                                        // Where is absent from both node and pattern, so Predicate
                                        // is matched straight from the current All result.
                                        if (_.Predicate.HasValue && PredicatePropMatcher.Specified) {
                                foreach(var bs3 in PredicatePropMatcher.Matcher.MultiMatchCompound(_.Predicate.Value, curr, ctxt)) {
                            curr = bs3;
                                        yield return curr;
                                }
                                }
                            else if (!_.Predicate.HasValue && !PredicatePropMatcher.Specified)
                                            yield return curr;
                                        else 
                                            yield break;
                                }
                            else 
                                yield break;
                                }
                        }
                        else if (!_.All.HasValue && !AllPropMatcher.Specified) {
                                    // All is absent on both sides, so Where and Predicate are
                                    // handled as in the branch above but start from currBs, and
                                    // the loop variables are numbered one lower.
                                    if (_.Where.HasValue && WherePropMatcher.Specified) {
                                foreach(var bs2 in WherePropMatcher.Matcher.MultiMatchAtom(_.Where.Value, curr, ctxt)) {
                                curr = bs2;
                                    if (_.Predicate.HasValue && PredicatePropMatcher.Specified) {
                                foreach(var bs3 in PredicatePropMatcher.Matcher.MultiMatchCompound(_.Predicate.Value, curr, ctxt)) {
                            curr = bs3;
                                        yield return curr;
                                }
                                }
                            else if (!_.Predicate.HasValue && !PredicatePropMatcher.Specified)
                                            yield return curr;
                                        else 
                                            yield break;
                                }
                                }
                            else if (!_.Where.HasValue && !WherePropMatcher.Specified) {
                                        // Only Predicate can still vary here. When it is also
                                        // absent on both sides, currBs itself is yielded once, so
                                        // a pattern with all three options unspecified matches a
                                        // bare clause exactly once.
                                        if (_.Predicate.HasValue && PredicatePropMatcher.Specified) {
                                foreach(var bs2 in PredicatePropMatcher.Matcher.MultiMatchCompound(_.Predicate.Value, curr, ctxt)) {
                            curr = bs2;
                                        yield return curr;
                                }
                                }
                            else if (!_.Predicate.HasValue && !PredicatePropMatcher.Specified)
                                            yield return curr;
                                        else 
                                            yield break;
                                }
                            else 
                                yield break;
                                }
                    }
                }
        
            /// <summary>
            /// Writes three &amp;-joined sections in the same order the properties are matched:
            /// All, Where, Predicate.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                    builder.Append("(");
                    
            builder.Append("DrOverwriteClause _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.All` :");
                        AllPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Where` :");
                        WherePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.Predicate` :");
                        PredicatePropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
                }
        
        
        }
        
        public partial class DrReplaceStatementMatcher : BaseTypeMatcher {
            /// <summary>
            /// Sub-matchers for a DrReplaceStatement's properties. InsertionTarget, Overwrite,
            /// Values and PartitionedBy take a plain IMatcher, while ClusteredBy uses
            /// OptionMatcher, like the optional properties above.
            /// </summary>
            IMatcher InsertionTargetPropMatcher;
            IMatcher OverwritePropMatcher;
            IMatcher ValuesPropMatcher;
            IMatcher PartitionedByPropMatcher;
            /// <summary>
            /// As with the other OptionMatcher fields, Specified marks whether a ClusteredBy
            /// sub-pattern was given.
            /// </summary>
            OptionMatcher ClusteredByPropMatcher;
            /// <summary>
            /// Stores each sub-matcher in its field unchanged; the parameter names match the field
            /// names, so the this. prefix is what tells them apart.
            /// </summary>
            public DrReplaceStatementMatcher(IMatcher InsertionTargetPropMatcher, IMatcher OverwritePropMatcher, IMatcher ValuesPropMatcher, IMatcher PartitionedByPropMatcher, OptionMatcher ClusteredByPropMatcher) {
                    this.InsertionTargetPropMatcher = InsertionTargetPropMatcher;
                    this.OverwritePropMatcher = OverwritePropMatcher;
                    this.ValuesPropMatcher = ValuesPropMatcher;
                    this.PartitionedByPropMatcher = PartitionedByPropMatcher;
                    this.ClusteredByPropMatcher = ClusteredByPropMatcher;
                }
        }
    }
}
