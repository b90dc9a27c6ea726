/*
 * Structural matchers for several SQL AST node types: each checks a node's type and then, where
 * the type has properties, checks them one by one against sub-matchers held in its fields. Match
 * returns a single result: it starts from a success, combines in each property's result in
 * declaration order, and returns the first failing result as it is. MultiMatchCompound instead
 * lazily enumerates every way the properties can match. It threads the result of one property into
 * the next, so later sub-matchers see earlier bindings, using one nested loop per property.
 * Optional properties go through an OptionMatcher, whose Specified flag must agree with whether
 * the node has a value before its inner Matcher is called. GenerateMatchinePattern writes the same
 * structure as text, joining property patterns with &.
 */
using System.Collections.Generic;
using PAstMatch = Zenletia.Common.Tools.Matching;
using PAst = Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
    [ExcludeFromCodeCoverage]
    public abstract partial class MatcherProcessor :
        PAstMatch.BaseMatcherProcessor
    {
        public partial class SfFileFormatNameMatcher : PAstMatch.BaseTypeMatcher
        {
            /// <summary>
            /// Yields each result in which FormatName, Assign and Literal all match, in that order;
            /// a node of another type yields nothing. FormatName and Assign are optional. Each is
            /// handed to its inner atom matcher only when the node has a value and the option
            /// matcher is Specified. When both lack it, the incoming result passes through
            /// unchanged, and any other pairing yields no results at all.
            /// </summary>
            public override IEnumerable<PAstMatch.IMatchResult>
                MultiMatchCompound
                    (PAst.ICompound compound,
                     PAstMatch.IMatchResult currBs,
                     PAstMatch.IMatchContext ctxt)
            {
                // cBs holds the latest result. Each nesting level overwrites it with a result from
                // the level above before passing it down, so the innermost matcher works on
                // bindings gathered from every earlier property.
                var cBs = currBs;
                if (compound is SfFileFormatName)
                {
                    var cT = (SfFileFormatName)compound;
                    IEnumerable<PAstMatch.IMatchResult> bs;
                    // With FormatName present and a pattern given, the atom matcher decides and
                    // may yield zero, one or several results for the current bindings.
                    if ( cT.FormatName.HasValue && FormatNamePropMatcher.Specified ) {
                        bs = FormatNamePropMatcher.Matcher.MultiMatchAtom( cT.FormatName.Value, cBs, ctxt );
                    } else if ( !cT.FormatName.HasValue && !FormatNamePropMatcher.Specified ) {
                        // Neither side has FormatName, so the loop below runs exactly once with
                        // the incoming result unchanged.
                        bs = PAstMatch.MatchResult.SingleElementSequence( cBs );
                    } else {
                        // The node and the option matcher disagree about FormatName, so the
                        // sequence ends before anything is yielded.
                        yield break;
                    }
                    foreach (var cBs1 in bs)
                    {
                        IEnumerable<PAstMatch.IMatchResult> bs1;
                        cBs = cBs1;
                        if ( cT.Assign.HasValue && AssignPropMatcher.Specified ) {
                            bs1 = AssignPropMatcher.Matcher.MultiMatchAtom( cT.Assign.Value, cBs, ctxt );
                        } else if ( !cT.Assign.HasValue && !AssignPropMatcher.Specified ) {
                            bs1 = PAstMatch.MatchResult.SingleElementSequence( cBs );
                        } else {
                            // break leaves the outer loop over FormatName results, and since
                            // nothing follows that loop the sequence ends. The mismatch depends
                            // only on the node and the option matcher, not on bindings, so it
                            // would recur for every outer result. It is met on the first pass,
                            // before any yield.
                            break;
                        }
                        foreach (var cBs2 in bs1)
                        {
                            cBs = cBs2;
                            // Literal is not optional: its matcher is called directly, and every
                            // result it yields for the current bindings is passed out. Example: if
                            // FormatName yields two results, Assign passes each through once, and
                            // Literal yields one for each, the method yields two results in
                            // FormatName order.
                            foreach (var cBs3 in LiteralPropMatcher.MultiMatchCompound(cT.Literal, cBs, ctxt))
                            {
                                cBs = cBs3;
                                yield return cBs;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes "(SfFileFormatName _: ((@`_.FormatName` :P1)&amp;(@`_.Assign`
            /// :P2)&amp;(@`_.Literal` :P3)))", where each P is the text appended by the matching
            /// sub-matcher. The three parentheses opened here and below are closed by the final
            /// three appends.
            /// </summary>
            public override void GenerateMatchinePattern
                (System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("SfFileFormatName _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FormatName` :");
                // The option matcher itself writes the FormatName pattern, not its inner Matcher,
                // and it is called whether or not it is Specified.
                this.FormatNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Assign` :");
                this.AssignPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Literal` :");
                this.LiteralPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches SfRetryLastClause nodes by type alone. No property is inspected, so the class
        /// holds no sub-matchers and adds no bindings.
        /// </summary>
        public class SfRetryLastClauseMatcher : PAstMatch.BaseTypeMatcher
        {
            public SfRetryLastClauseMatcher() { }
            
            public override PAstMatch.IMatchResult Match(PAst.ICompound compound)
            {
                // Returns a new success result for an SfRetryLastClause and the shared Fail result
                // for any other node.
                return (compound is SfRetryLastClause ? true : false) ? new PAstMatch.MatchResult(true) : PAstMatch.MatchResult.Fail;
            }
            
            /// <summary>
            /// Yields the incoming result once, unchanged, when the type fits, and nothing
            /// otherwise. Inside a parent's nested loops this leaves the number of alternatives as
            /// it was.
            /// </summary>
            public override IEnumerable<PAstMatch.IMatchResult>
                MultiMatchCompound
                    (PAst.ICompound compound,
                     PAstMatch.IMatchResult currBs,
                     PAstMatch.IMatchContext ctxt)
            {
                var cBs = currBs;
                if (compound is SfRetryLastClause)
                {
                    var cT = (SfRetryLastClause)compound;
                    yield return cBs;
                }
            }
            
            public override void GenerateMatchinePattern
                (System.Text.StringBuilder builder)
            {
                // Writes just "(SfRetryLastClause _)", with no property section after the type.
                builder.Append("(");
                builder.Append("SfRetryLastClause _");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches SfStageFileFormatOption nodes through their single Expression property, a
        /// compound checked by the matcher passed to the constructor.
        /// </summary>
        public class SfStageFileFormatOptionMatcher : PAstMatch.BaseTypeMatcher
        {
            private PAstMatch.IMatcher ExpressionPropMatcher;
            public SfStageFileFormatOptionMatcher(PAstMatch.IMatcher ExpressionPropMatcher)
            {
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }
            
            /// <summary>
            /// Starts from a success and combines it with the Expression result. A failing
            /// Expression result is returned itself rather than the shared Fail, so the caller gets
            /// exactly what the sub-matcher produced.
            /// </summary>
            public override PAstMatch.IMatchResult Match(PAst.ICompound compound)
            {
                if ( compound is SfStageFileFormatOption ) {
                    var cT = (SfStageFileFormatOption) compound;
                    PAstMatch.IMatchResult combinedResult = new PAstMatch.MatchResult(true);
                    PAstMatch.IMatchResult result_3 = this.ExpressionPropMatcher.MatchCompound(cT.Expression);
                    if ( !result_3.Success ) {
                        return result_3;
                    }
                    combinedResult = combinedResult.Combine(result_3);
                    return combinedResult;
		} else {
                    return PAstMatch.MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Passes on every result the Expression matcher yields, starting from the incoming
            /// bindings. If the Expression matcher yields nothing, this method yields nothing as
            /// well.
            /// </summary>
            public override IEnumerable<PAstMatch.IMatchResult>
                MultiMatchCompound
                    (PAst.ICompound compound,
                     PAstMatch.IMatchResult currBs,
                     PAstMatch.IMatchContext ctxt)
            {
                var cBs = currBs;
                if (compound is SfStageFileFormatOption)
                {
                    var cT = (SfStageFileFormatOption)compound;
                    foreach (var cBs3 in this.ExpressionPropMatcher.MultiMatchCompound(cT.Expression, cBs, ctxt))
                    {
                        cBs = cBs3;
                        yield return cBs;
                    }
                }
            }
            
            public override void GenerateMatchinePattern
                (System.Text.StringBuilder builder)
            {
                // Produces "(SfStageFileFormatOption _: ((@`_.Expression` :P)))", with P written
                // by the Expression matcher.
                builder.Append("(");
                builder.Append("SfStageFileFormatOption _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches SfStageQueryOptions nodes by their Options list, using a sequence matcher over
        /// SfStageQueryOption elements rather than a single-node matcher.
        /// </summary>
        public class SfStageQueryOptionsMatcher : PAstMatch.BaseTypeMatcher
        {
            private PAstMatch.ISeqMatcher<SfStageQueryOption> OptionsPropMatcher;
            public SfStageQueryOptionsMatcher(PAstMatch.ISeqMatcher<SfStageQueryOption> OptionsPropMatcher)
            {
                this.OptionsPropMatcher = OptionsPropMatcher;
            }
            
            public override PAstMatch.IMatchResult Match(PAst.ICompound compound)
            {
                if ( compound is SfStageQueryOptions ) {
                    var cT = (SfStageQueryOptions) compound;
                    PAstMatch.IMatchResult combinedResult = new PAstMatch.MatchResult(true);
                    // Sequence matching of cT.Options begins at position 0. A failing result is
                    // returned at once and is not combined.
                    PAstMatch.IMatchResult result_3 = this.OptionsPropMatcher.Match(0, cT.Options);
                    if ( !result_3.Success ) {
                        return result_3;
                    }
                    combinedResult = combinedResult.Combine(result_3);
                    return combinedResult;
		} else {
                    return PAstMatch.MatchResult.Fail;
                }
            }
            
            public override IEnumerable<PAstMatch.IMatchResult>
                MultiMatchCompound
                    (PAst.ICompound compound,
                     PAstMatch.IMatchResult currBs,
                     PAstMatch.IMatchContext ctxt)
            {
                var cBs = currBs;
                if (compound is SfStageQueryOptions)
                {
                    var cT = (SfStageQueryOptions)compound;
                    // Multi-matching of the list also begins at position 0, and each result the
                    // sequence matcher yields, with whatever bindings it carries, is passed
                    // straight out.
                    foreach (var cBs3 in this.OptionsPropMatcher.MultiMatch(0, cT.Options, cBs, ctxt))
                    {
                        cBs = cBs3;
                        yield return cBs;
                    }
                }
            }
            
            public override void GenerateMatchinePattern
                (System.Text.StringBuilder builder)
            {
                // Produces "(SfStageQueryOptions _: ((@`_.Options` :P)))", where P is the sequence
                // matcher's own pattern text.
                builder.Append("(");
                builder.Append("SfStageQueryOptions _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Options` :");
                this.OptionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches SfWhenClause nodes through their Expression property, checked as a compound by
        /// the constructor's matcher.
        /// </summary>
        public class SfWhenClauseMatcher : PAstMatch.BaseTypeMatcher
        {
            private PAstMatch.IMatcher ExpressionPropMatcher;
            public SfWhenClauseMatcher(PAstMatch.IMatcher ExpressionPropMatcher)
            {
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }
            
            /// <summary>
            /// Returns Fail for other node types. Otherwise it returns the Expression result
            /// directly on failure, or that result combined into a fresh success.
            /// </summary>
            public override PAstMatch.IMatchResult Match(PAst.ICompound compound)
            {
                if ( compound is SfWhenClause ) {
                    var cT = (SfWhenClause) compound;
                    PAstMatch.IMatchResult combinedResult = new PAstMatch.MatchResult(true);
                    PAstMatch.IMatchResult result_3 = this.ExpressionPropMatcher.MatchCompound(cT.Expression);
                    if ( !result_3.Success ) {
                        return result_3;
                    }
                    combinedResult = combinedResult.Combine(result_3);
                    return combinedResult;
		} else {
                    return PAstMatch.MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Each result the Expression matcher yields from the incoming bindings becomes one
            /// result here, in the same order.
            /// </summary>
            public override IEnumerable<PAstMatch.IMatchResult>
                MultiMatchCompound
                    (PAst.ICompound compound,
                     PAstMatch.IMatchResult currBs,
                     PAstMatch.IMatchContext ctxt)
            {
                var cBs = currBs;
                if (compound is SfWhenClause)
                {
                    var cT = (SfWhenClause)compound;
                    foreach (var cBs3 in this.ExpressionPropMatcher.MultiMatchCompound(cT.Expression, cBs, ctxt))
                    {
                        cBs = cBs3;
                        yield return cBs;
                    }
                }
            }
            
            public override void GenerateMatchinePattern
                (System.Text.StringBuilder builder)
            {
                // Produces "(SfWhenClause _: ((@`_.Expression` :P)))".
                builder.Append("(");
                builder.Append("SfWhenClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches SfCreateDcmProject nodes on four properties in this order: the optional
        /// OrReplace, the Dcm atom, the Name compound and the Clauses list of SfDcmClause elements.
        /// </summary>
        public class SfCreateDcmProjectMatcher : PAstMatch.BaseTypeMatcher
        {
            private PAstMatch.OptionMatcher OrReplacePropMatcher;
            private PAstMatch.IMatcher DcmPropMatcher;
            private PAstMatch.IMatcher NamePropMatcher;
            private PAstMatch.ISeqMatcher<SfDcmClause> ClausesPropMatcher;
            public SfCreateDcmProjectMatcher(PAstMatch.OptionMatcher OrReplacePropMatcher, PAstMatch.IMatcher DcmPropMatcher, PAstMatch.IMatcher NamePropMatcher, PAstMatch.ISeqMatcher<SfDcmClause> ClausesPropMatcher)
            {
                this.OrReplacePropMatcher = OrReplacePropMatcher;
                this.DcmPropMatcher = DcmPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.ClausesPropMatcher = ClausesPropMatcher;
            }
            
            /// <summary>
            /// Checks the properties in order and stops at the first failure, so later sub-matchers
            /// never run once an earlier one fails. OrReplace follows the option rule: a value with
            /// a Specified matcher runs the inner matcher, both absent count as success, and a
            /// mismatch fails. Example: a node without OrReplace, tested by an option that is
            /// Specified, fails at once, before Dcm is looked at.
            /// </summary>
            public override PAstMatch.IMatchResult Match(PAst.ICompound compound)
            {
                if ( compound is SfCreateDcmProject ) {
                    var cT = (SfCreateDcmProject) compound;
                    PAstMatch.IMatchResult combinedResult = new PAstMatch.MatchResult(true);
                    PAstMatch.IMatchResult result_1;
                    if ( cT.OrReplace.HasValue && OrReplacePropMatcher.Specified ) {
                        result_1 = this.OrReplacePropMatcher.Matcher.MatchCompound( cT.OrReplace.Value );
                    } else if ( !cT.OrReplace.HasValue && !OrReplacePropMatcher.Specified ) {
                        result_1 = new PAstMatch.MatchResult(true);
                    } else {
                        result_1 = PAstMatch.MatchResult.Fail;
                    }
                    if ( !result_1.Success ) {
                        return result_1;
                    }
                    combinedResult = combinedResult.Combine(result_1);
                    // Dcm goes to MatchAtom, while Name below goes to MatchCompound.
                    PAstMatch.IMatchResult result_3 = this.DcmPropMatcher.MatchAtom(cT.Dcm);
                    if ( !result_3.Success ) {
                        return result_3;
                    }
                    combinedResult = combinedResult.Combine(result_3);
                    PAstMatch.IMatchResult result_5 = this.NamePropMatcher.MatchCompound(cT.Name);
                    if ( !result_5.Success ) {
                        return result_5;
                    }
                    combinedResult = combinedResult.Combine(result_5);
                    // Clauses is matched by the sequence matcher from position 0 of the list.
                    PAstMatch.IMatchResult result_7 = this.ClausesPropMatcher.Match(0, cT.Clauses);
                    if ( !result_7.Success ) {
                        return result_7;
                    }
                    combinedResult = combinedResult.Combine(result_7);
                    return combinedResult;
		} else {
                    return PAstMatch.MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Enumerates every combination of OrReplace, Dcm, Name and Clauses results as nested
            /// loops, outermost first, and each yielded result carries bindings from all four.
            /// Example: OrReplace passes through once, Dcm yields two results, and Name and Clauses
            /// each yield one for every Dcm result, so two results are yielded in Dcm order.
            /// </summary>
            public override IEnumerable<PAstMatch.IMatchResult>
                MultiMatchCompound
                    (PAst.ICompound compound,
                     PAstMatch.IMatchResult currBs,
                     PAstMatch.IMatchContext ctxt)
            {
                var cBs = currBs;
                if (compound is SfCreateDcmProject)
                {
                    var cT = (SfCreateDcmProject)compound;
                    IEnumerable<PAstMatch.IMatchResult> bs;
                    if ( cT.OrReplace.HasValue && OrReplacePropMatcher.Specified ) {
                        bs = OrReplacePropMatcher.Matcher.MultiMatchCompound( cT.OrReplace.Value, cBs, ctxt );
                    } else if ( !cT.OrReplace.HasValue && !OrReplacePropMatcher.Specified ) {
                        bs = PAstMatch.MatchResult.SingleElementSequence( cBs );
                    } else {
                        // An OrReplace presence mismatch ends the sequence before any loop runs or
                        // anything is yielded.
                        yield break;
                    }
                    foreach (var cBs1 in bs)
                    {
                        cBs = cBs1;
                        foreach (var cBs3 in DcmPropMatcher.MultiMatchAtom(cT.Dcm, cBs, ctxt))
                        {
                            cBs = cBs3;
                            foreach (var cBs5 in NamePropMatcher.MultiMatchCompound(cT.Name, cBs, ctxt))
                            {
                                cBs = cBs5;
                                foreach (var cBs7 in this.ClausesPropMatcher.MultiMatch(0, cT.Clauses, cBs, ctxt))
                                {
                                    cBs = cBs7;
                                    yield return cBs;
                                }
                            }
                        }
                    }
                }
            }
            
            public override void GenerateMatchinePattern
                (System.Text.StringBuilder builder)
            {
                // Produces "(SfCreateDcmProject _: ((@`_.OrReplace` :P1)&(@`_.Dcm` :P2)&(@`_.Name`
                // :P3)&(@`_.Clauses` :P4)))", with the properties in the same order the match
                // methods check them.
                builder.Append("(");
                builder.Append("SfCreateDcmProject _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OrReplace` :");
                // The OrReplace option matcher writes its own pattern whether or not it is
                // Specified.
                OrReplacePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Dcm` :");
                this.DcmPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Clauses` :");
                this.ClausesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches SfDcmAfter nodes through their Predecessor property, checked as a compound.
        /// </summary>
        public class SfDcmAfterMatcher : PAstMatch.BaseTypeMatcher
        {
            private PAstMatch.IMatcher PredecessorPropMatcher;
            public SfDcmAfterMatcher(PAstMatch.IMatcher PredecessorPropMatcher)
            {
                this.PredecessorPropMatcher = PredecessorPropMatcher;
            }
            
            /// <summary>
            /// Type check first, then the Predecessor result: it is returned as it is when it
            /// fails, or combined into a fresh success when it passes.
            /// </summary>
            public override PAstMatch.IMatchResult Match(PAst.ICompound compound)
            {
                if ( compound is SfDcmAfter ) {
                    var cT = (SfDcmAfter) compound;
                    PAstMatch.IMatchResult combinedResult = new PAstMatch.MatchResult(true);
                    PAstMatch.IMatchResult result_3 = this.PredecessorPropMatcher.MatchCompound(cT.Predecessor);
                    if ( !result_3.Success ) {
                        return result_3;
                    }
                    combinedResult = combinedResult.Combine(result_3);
                    return combinedResult;
		} else {
                    return PAstMatch.MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Relays each Predecessor result for the incoming bindings. A node of another type
            /// yields nothing.
            /// </summary>
            public override IEnumerable<PAstMatch.IMatchResult>
                MultiMatchCompound
                    (PAst.ICompound compound,
                     PAstMatch.IMatchResult currBs,
                     PAstMatch.IMatchContext ctxt)
            {
                var cBs = currBs;
                if (compound is SfDcmAfter)
                {
                    var cT = (SfDcmAfter)compound;
                    foreach (var cBs3 in PredecessorPropMatcher.MultiMatchCompound(cT.Predecessor, cBs, ctxt))
                    {
                        cBs = cBs3;
                        yield return cBs;
                    }
                }
            }
            
            public override void GenerateMatchinePattern
                (System.Text.StringBuilder builder)
            {
                // Produces "(SfDcmAfter _: ((@`_.Predecessor` :P)))".
                builder.Append("(");
                builder.Append("SfDcmAfter _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Predecessor` :");
                this.PredecessorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches SfDcmAllowedValues nodes on AllowedValues, checked as an atom, and then Value,
        /// checked as a compound.
        /// </summary>
        public class SfDcmAllowedValuesMatcher : PAstMatch.BaseTypeMatcher
        {
            private PAstMatch.IMatcher AllowedValuesPropMatcher;
            private PAstMatch.IMatcher ValuePropMatcher;
            public SfDcmAllowedValuesMatcher(PAstMatch.IMatcher AllowedValuesPropMatcher, PAstMatch.IMatcher ValuePropMatcher)
            {
                this.AllowedValuesPropMatcher = AllowedValuesPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
            }
            
            /// <summary>
            /// AllowedValues is checked first, and Value is examined only when it succeeds. Both
            /// results are combined into the returned success.
            /// </summary>
            public override PAstMatch.IMatchResult Match(PAst.ICompound compound)
            {
                if ( compound is SfDcmAllowedValues ) {
                    var cT = (SfDcmAllowedValues) compound;
                    PAstMatch.IMatchResult combinedResult = new PAstMatch.MatchResult(true);
                    PAstMatch.IMatchResult result_2 = this.AllowedValuesPropMatcher.MatchAtom(cT.AllowedValues);
                    if ( !result_2.Success ) {
                        return result_2;
                    }
                    combinedResult = combinedResult.Combine(result_2);
                    PAstMatch.IMatchResult result_4 = this.ValuePropMatcher.MatchCompound(cT.Value);
                    if ( !result_4.Success ) {
                        return result_4;
                    }
                    combinedResult = combinedResult.Combine(result_4);
                    return combinedResult;
		} else {
                    return PAstMatch.MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Two nested loops: for each AllowedValues result, the Value matcher runs with that
            /// result's bindings, so the count of yielded results is the sum over AllowedValues
            /// results of the Value results for each.
            /// </summary>
            public override IEnumerable<PAstMatch.IMatchResult>
                MultiMatchCompound
                    (PAst.ICompound compound,
                     PAstMatch.IMatchResult currBs,
                     PAstMatch.IMatchContext ctxt)
            {
                var cBs = currBs;
                if (compound is SfDcmAllowedValues)
                {
                    var cT = (SfDcmAllowedValues)compound;
                    foreach (var cBs1 in this.AllowedValuesPropMatcher.MultiMatchAtom(cT.AllowedValues, cBs, ctxt))
                    {
                        cBs = cBs1;
                        foreach (var cBs3 in this.ValuePropMatcher.MultiMatchCompound(cT.Value, cBs, ctxt))
                        {
                            cBs = cBs3;
                            yield return cBs;
                        }
                    }
                }
            }
            
            public override void GenerateMatchinePattern
                (System.Text.StringBuilder builder)
            {
                // Produces "(SfDcmAllowedValues _: ((@`_.AllowedValues` :P1)&(@`_.Value` :P2)))".
                builder.Append("(");
                builder.Append("SfDcmAllowedValues _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AllowedValues` :");
                this.AllowedValuesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                this.ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matches SfDcmAsCopy nodes on Target (compound), Stage (atom) and the optional Dot (atom)
        /// and Qualifier (compound), in that order.
        /// </summary>
        public class SfDcmAsCopyMatcher : PAstMatch.BaseTypeMatcher
        {
            private PAstMatch.IMatcher TargetPropMatcher;
            private PAstMatch.IMatcher StagePropMatcher;
            private PAstMatch.OptionMatcher DotPropMatcher;
            private PAstMatch.OptionMatcher QualifierPropMatcher;
            public SfDcmAsCopyMatcher(PAstMatch.IMatcher TargetPropMatcher, PAstMatch.IMatcher StagePropMatcher, PAstMatch.OptionMatcher DotPropMatcher, PAstMatch.OptionMatcher QualifierPropMatcher)
            {
                this.TargetPropMatcher = TargetPropMatcher;
                this.StagePropMatcher = StagePropMatcher;
                this.DotPropMatcher = DotPropMatcher;
                this.QualifierPropMatcher = QualifierPropMatcher;
            }
            
            /// <summary>
            /// Target and Stage must match. Dot and Qualifier each follow the option rule: a value
            /// with a Specified matcher goes to the inner matcher, both absent count as success,
            /// and a mismatch fails. The first failure is returned, and later properties are not
            /// checked.
            /// </summary>
            public override PAstMatch.IMatchResult Match(PAst.ICompound compound)
            {
                if ( compound is SfDcmAsCopy ) {
                    var cT = (SfDcmAsCopy) compound;
                    PAstMatch.IMatchResult combinedResult = new PAstMatch.MatchResult(true);
                    PAstMatch.IMatchResult result_3 = this.TargetPropMatcher.MatchCompound(cT.Target);
                    if ( !result_3.Success ) {
                        return result_3;
                    }
                    combinedResult = combinedResult.Combine(result_3);
                    PAstMatch.IMatchResult result_5 = this.StagePropMatcher.MatchAtom(cT.Stage);
                    if ( !result_5.Success ) {
                        return result_5;
                    }
                    combinedResult = combinedResult.Combine(result_5);
                    PAstMatch.IMatchResult result_7;
                    if ( cT.Dot.HasValue && DotPropMatcher.Specified ) {
                        // The Dot value is handed to the option's inner matcher as an atom, while
                        // the Qualifier value below is handed over as a compound.
                        result_7 = this.DotPropMatcher.Matcher.MatchAtom( cT.Dot.Value );
                    } else if ( !cT.Dot.HasValue && !DotPropMatcher.Specified ) {
                        result_7 = new PAstMatch.MatchResult(true);
                    } else {
                        result_7 = PAstMatch.MatchResult.Fail;
                    }
                    if ( !result_7.Success ) {
                        return result_7;
                    }
                    combinedResult = combinedResult.Combine(result_7);
                    PAstMatch.IMatchResult result_9;
                    if ( cT.Qualifier.HasValue && QualifierPropMatcher.Specified ) {
                        result_9 = this.QualifierPropMatcher.Matcher.MatchCompound( cT.Qualifier.Value );
                    } else if ( !cT.Qualifier.HasValue && !QualifierPropMatcher.Specified ) {
                        result_9 = new PAstMatch.MatchResult(true);
                    } else {
                        result_9 = PAstMatch.MatchResult.Fail;
                    }
                    if ( !result_9.Success ) {
                        return result_9;
                    }
                    combinedResult = combinedResult.Combine(result_9);
                    return combinedResult;
		} else {
                    return PAstMatch.MatchResult.Fail;
                }
            }
            
            /// <summary>
            /// Four nested levels, Target outermost and Qualifier innermost, each fed the result of
            /// the level above. The Dot and Qualifier option checks sit inside the Target and Stage
            /// loops, so they are repeated for every outer result, although their outcome depends
            /// only on the node and the option matchers.
            /// </summary>
            public override IEnumerable<PAstMatch.IMatchResult>
                MultiMatchCompound
                    (PAst.ICompound compound,
                     PAstMatch.IMatchResult currBs,
                     PAstMatch.IMatchContext ctxt)
            {
                var cBs = currBs;
                if (compound is SfDcmAsCopy)
                {
                    var cT = (SfDcmAsCopy)compound;
                    foreach (var cBs1 in this.TargetPropMatcher.MultiMatchCompound(cT.Target, cBs, ctxt))
                    {
                        cBs = cBs1;
                        foreach (var cBs3 in this.StagePropMatcher.MultiMatchAtom(cT.Stage, cBs, ctxt))
                        {
                            cBs = cBs3;
                            IEnumerable<PAstMatch.IMatchResult> bs;
                            if ( cT.Dot.HasValue && DotPropMatcher.Specified ) {
                                bs = DotPropMatcher.Matcher.MultiMatchAtom( cT.Dot.Value, cBs, ctxt );
                            } else if ( !cT.Dot.HasValue && !DotPropMatcher.Specified ) {
                                bs = PAstMatch.MatchResult.SingleElementSequence( cBs );
                            } else {
                                // yield break ends the whole sequence, not just this pass over
                                // Target and Stage. The presence test gives the same answer on
                                // every pass, so a mismatch is met on the first one, before
                                // anything has been yielded.
                                yield break;
                            }
                            foreach (var cBs6 in bs)
                            {
                                IEnumerable<PAstMatch.IMatchResult> bs1;
                                cBs = cBs6;
                                if ( cT.Qualifier.HasValue && QualifierPropMatcher.Specified ) {
                                    bs1 = QualifierPropMatcher.Matcher.MultiMatchCompound( cT.Qualifier.Value, cBs, ctxt );
                                } else if ( !cT.Qualifier.HasValue && !QualifierPropMatcher.Specified ) {
                                    bs1 = PAstMatch.MatchResult.SingleElementSequence( cBs );
                                } else {
                                    // Same reasoning for Qualifier: this check is first reached
                                    // inside the first Dot result, before any yield, so ending the
                                    // sequence drops no match that could otherwise succeed.
                                    yield break;
                                }
                                foreach (var cBs9 in bs1)
                                {
                                    cBs = cBs9;
                                    yield return cBs;
                                }
                            }
                        }
                    }
                }
            }
            
            public override void GenerateMatchinePattern
                (System.Text.StringBuilder builder)
            {
                // Produces "(SfDcmAsCopy _: ((@`_.Target` :P1)&(@`_.Stage` :P2)&(@`_.Dot`
                // :P3)&(@`_.Qualifier` :P4)))".
                builder.Append("(");
                builder.Append("SfDcmAsCopy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Target` :");
                this.TargetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Stage` :");
                this.StagePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Dot` :");
                // Dot and Qualifier patterns come from the option matchers themselves and are
                // written whether or not those matchers are Specified.
                DotPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Qualifier` :");
                QualifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class SfDcmAsQueryMatcher : PAstMatch.BaseTypeMatcher
        {
            /// <summary>
            /// Checks the Query property of SfDcmAsQuery nodes as a compound.
            /// </summary>
            private PAstMatch.IMatcher QueryPropMatcher;
            public SfDcmAsQueryMatcher(PAstMatch.IMatcher QueryPropMatcher)
            {
                this.QueryPropMatcher = QueryPropMatcher;
            }
            
            /// <summary>
            /// Succeeds only for an SfDcmAsQuery whose Query matches, combining that result into a
            /// fresh success. A failing Query result is returned as it is, and any other node type
            /// gets Fail.
            /// </summary>
            public override PAstMatch.IMatchResult Match(PAst.ICompound compound)
            {
                if ( compound is SfDcmAsQuery ) {
                    var cT = (SfDcmAsQuery) compound;
                    PAstMatch.IMatchResult combinedResult = new PAstMatch.MatchResult(true);
                    PAstMatch.IMatchResult result_3 = this.QueryPropMatcher.MatchCompound(cT.Query);
                    if ( !result_3.Success ) {
                        return result_3;
                    }
                    combinedResult = combinedResult.Combine(result_3);
                    return combinedResult;
		} else {
                    return PAstMatch.MatchResult.Fail;
                }
            }
        }
    }
}
