#pragma warning disable 1591

namespace Miberia.Druid.Sql.Ast {
    using Zenletia.Common.Tools.Matching;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Collections.Immutable;
    using System.Collections;
    using System.Text;
    using Zenletia.Common.AST;
    
    
namespace AMG {
    /// <summary>
    /// PROCESSOR(Matchers) 
    /// </summary>
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor {
        
        /// <summary>
        /// GENERATED CLASS(DrFilteredAggregationMatcher) 
        /// </summary>
        public partial class DrFilteredAggregationMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            
            /// <summary>
            /// GENERATED METHOD(GenerateMatchinePattern) 
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // Builds the text "(DrFilteredAggregation _: ((@`_.OutputName` :A)&(@`_.FieldName`
                // :B)&(@`_.Aggregator` :C)&(@`_.Filter` :D)))", where A to D stand for whatever
                // each property matcher appends at that point. Every property clause gets its own
                // parentheses, and the clauses are joined by "&".
                builder.Append("(");
                builder.Append("DrFilteredAggregation _");
                builder.Append(": (");
                builder.Append("(");
                // The backquoted path names a property of the node bound to "_". The sub-matcher
                // writes into the same builder, so its text falls between this ":" and the ")"
                // that comes next.
                builder.Append("@`_.OutputName` :");
                this.OutputNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FieldName` :");
                this.FieldNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Aggregator` :");
                this.AggregatorPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Filter` :");
                this.FilterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closers pair with the "(" opened by ": (" and with the very first "(".
                // Removing either one leaves the pattern text unbalanced.
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// GENERATED CLASS(DrGranularityMatcher) 
        /// </summary>
        public class DrGranularityMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            
            /// <summary>
            /// GENERATED FIELD(PeriodPropMatcher) 
            /// </summary>
            private IMatcher PeriodPropMatcher;
            
            /// <summary>
            /// GENERATED FIELD(TimeZonePropMatcher) 
            /// </summary>
            private OptionMatcher TimeZonePropMatcher;
            
            /// <summary>
            /// GENERATED CONSTRUCTOR(DrGranularityMatcherParameterized) 
            /// </summary>
            public DrGranularityMatcher(IMatcher PeriodPropMatcher, OptionMatcher TimeZonePropMatcher) {
                // Keeps the period matcher and the option wrapper for the time zone exactly as
                // passed in. Nothing is checked here, so a null argument only surfaces later, when
                // Match or MultiMatchCompound calls into it.
                this.PeriodPropMatcher = PeriodPropMatcher;
                this.TimeZonePropMatcher = TimeZonePropMatcher;
            }
            
            /// <summary>
            /// GENERATED METHOD(Match) 
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // Single-result matching collects everything in resultState. It starts as a plain
                // success, and each property result that succeeds is merged into it with Combine.
                IMatchResult resultState;
                // A pattern-type check: any other compound type, and also null (since "is" is
                // false for null), skips every property test and goes straight to
                // MatchResult.Fail.
                if ((compound is DrGranularity)) {
                    IMatchResult cmpRes;
					DrGranularity drgranularity = ((DrGranularity)(compound));
                    // A neutral success to combine into, so the first property result has
                    // something to merge with.
                    resultState = new MatchResult(true);
					// Period is always tested before TimeZone. Because a failure returns at once,
					// TimeZone is never looked at when the period does not match.
					cmpRes = PeriodPropMatcher.MatchCompound(drgranularity.Period);
                    // The failing sub-result itself is returned, not MatchResult.Fail, and
                    // anything already gathered in resultState is dropped.
                    if ((cmpRes.Success == false)) {
                        return cmpRes;
                    }
                    resultState = resultState.Combine(cmpRes);
                    // Presence must agree in both directions. A node value plus a Specified
                    // pattern runs the inner matcher. No value plus an unspecified pattern
                    // succeeds. If the node has a time zone but the pattern leaves it unspecified,
                    // or the other way round, the result is Fail.
                    if (((drgranularity.TimeZone.HasValue && TimeZonePropMatcher.Specified) 
                                || ((drgranularity.TimeZone.HasValue == false) 
                                && (TimeZonePropMatcher.Specified == false)))) {
                        // Only in this branch does Value get read, and it is read only after
                        // HasValue has been checked.
                        if ((drgranularity.TimeZone.HasValue && TimeZonePropMatcher.Specified)) {
                            cmpRes = TimeZonePropMatcher.Matcher.MatchCompound(drgranularity.TimeZone.Value);
                        }
                        else {
                            // Both absent: this counts as success without consulting any inner
                            // matcher, so the Combine below adds only a neutral success.
                            cmpRes = new MatchResult(true);
                        }
                    }
                    else {
                        // One side has a time zone and the other does not. This falls to the
                        // shared failure check just below.
                        cmpRes = MatchResult.Fail;
                    }
                    if ((cmpRes.Success == false)) {
                        return cmpRes;
                    }
                    resultState = resultState.Combine(cmpRes);
                }
                else {
                    // Wrong node type. The caller gets Fail, with no property matcher having run.
                    resultState = MatchResult.Fail;
                }
                return resultState;
            }
            
            /// <summary>
            /// GENERATED METHOD(MultiMatchCompound) 
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // A lazy iterator: none of this runs until the caller enumerates. currBs is the
                // state that the first property matcher extends.
                IMatchResult currResult = currBs;
                // When the type does not match, the sequence is simply empty; no Fail element is
                // yielded, so callers must treat "no items" as no match.
                if ((compound is DrGranularity)) {
                    DrGranularity drgranularity = ((DrGranularity)(compound));
                    // Every alternative the period matcher produces becomes the starting state for
                    // the time zone step. For example, 2 period candidates each extended by 3 time
                    // zone candidates give the caller up to 6 results.
                    foreach (IMatchResult cb in PeriodPropMatcher.MultiMatchCompound(drgranularity.Period, currResult, ctxt)) {
                        System.Collections.Generic.IEnumerable<IMatchResult> cbs;
                        // This has to be set before the time zone step so that step extends this
                        // particular period candidate. On the next pass it is overwritten again
                        // with the next cb.
                        currResult = cb;
                        // Same presence rule as in Match. The condition reads only the node and
                        // the OptionMatcher, not cb, so it comes out the same on every pass of the
                        // loop.
                        if (((drgranularity.TimeZone.HasValue && TimeZonePropMatcher.Specified) 
                                    || ((drgranularity.TimeZone.HasValue == false) 
                                    && (TimeZonePropMatcher.Specified == false)))) {
                            if ((drgranularity.TimeZone.HasValue && TimeZonePropMatcher.Specified)) {
                                // The inner matcher receives the current period candidate as its
                                // base state, so any bindings it adds sit on top of that
                                // candidate's bindings.
                                cbs = TimeZonePropMatcher.Matcher.MultiMatchCompound(drgranularity.TimeZone.Value, currResult, ctxt);
                            }
                            else {
                                // When both sides lack a time zone, the period candidate passes
                                // through unchanged as a one-element sequence, so the period's
                                // alternatives are still yielded.
                                cbs = MatchResult.SingleElementSequence(currResult);
                            }
                        }
                        else {
                            // This leaves the outer foreach, not just this pass. Since the
                            // condition is the same on every pass, this happens on the first pass
                            // and the sequence ends with nothing yielded.
                            break;
                        }
                        // Each extension is handed out as soon as it is found. The next period
                        // alternative is only pulled from the outer enumerator once the caller
                        // asks for more.
                        foreach (IMatchResult cb0 in cbs) {
                            currResult = cb0;
                            yield return currResult;
                        }
                    }
                }
            }
            
            /// <summary>
            /// GENERATED METHOD(GenerateMatchinePattern) 
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // Produces "(DrGranularity _: ((@`_.Period` :P)&(@`_.TimeZone` :T)))". T is
                // whatever the OptionMatcher writes for itself, including when it is not
                // Specified.
                builder.Append("(");
                builder.Append("DrGranularity _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Period` :");
                this.PeriodPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TimeZone` :");
                this.TimeZonePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// GENERATED CLASS(DrGreaterThanFilterMatcher) 
        /// </summary>
        public class DrGreaterThanFilterMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            
            /// <summary>
            /// GENERATED FIELD(AggregationPropMatcher) 
            /// </summary>
            private IMatcher AggregationPropMatcher;
            
            /// <summary>
            /// GENERATED FIELD(ValuePropMatcher) 
            /// </summary>
            private IMatcher ValuePropMatcher;
            
            /// <summary>
            /// GENERATED CONSTRUCTOR(DrGreaterThanFilterMatcherParameterized) 
            /// </summary>
            public DrGreaterThanFilterMatcher(IMatcher AggregationPropMatcher, IMatcher ValuePropMatcher) {
                // Keeps the two required property matchers. Unlike the option-based matchers, both
                // the aggregation and the value must be present for a node to be tested.
                this.AggregationPropMatcher = AggregationPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
            }
            
            /// <summary>
            /// GENERATED METHOD(Match) 
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // Tests the aggregation first and then the value, returning the first failing
                // result, or a success combining both results.
                IMatchResult resultState;
                if ((compound is DrGreaterThanFilter)) {
                    IMatchResult cmpRes;
					DrGreaterThanFilter drgreaterthanfilter = ((DrGreaterThanFilter)(compound));
                    resultState = new MatchResult(true);
					// If the aggregation fails, the value matcher never runs, so any side effects
					// or cost it has are skipped.
					cmpRes = AggregationPropMatcher.MatchCompound(drgreaterthanfilter.Aggregation);
                    if ((cmpRes.Success == false)) {
                        return cmpRes;
                    }
                    resultState = resultState.Combine(cmpRes);
                    // Both properties are plain IMatcher fields, so there is no presence check:
                    // the value is handed to MatchCompound whatever it holds.
                    cmpRes = ValuePropMatcher.MatchCompound(drgreaterthanfilter.Value);
                    if ((cmpRes.Success == false)) {
                        return cmpRes;
                    }
                    resultState = resultState.Combine(cmpRes);
                }
                else {
                    // Any compound that is not DrGreaterThanFilter, null included, fails before
                    // either property matcher runs.
                    resultState = MatchResult.Fail;
                }
                return resultState;
            }
            
            /// <summary>
            /// GENERATED METHOD(MultiMatchCompound) 
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // The multi-result path is a lazy cross product of aggregation alternatives and
                // value alternatives, each value match built on top of its aggregation candidate.
                IMatchResult currResult = currBs;
                if ((compound is DrGreaterThanFilter)) {
                    DrGreaterThanFilter drgreaterthanfilter = ((DrGreaterThanFilter)(compound));
                    // Order of results: every value alternative for the first aggregation
                    // candidate comes before any result for the second.
                    foreach (IMatchResult cb in AggregationPropMatcher.MultiMatchCompound(drgreaterthanfilter.Aggregation, currResult, ctxt)) {
                        currResult = cb;
                        // currResult was just set to cb, so the value matcher extends this
                        // aggregation candidate and not a value result left over from the previous
                        // pass.
                        foreach (IMatchResult cb0 in ValuePropMatcher.MultiMatchCompound(drgreaterthanfilter.Value, currResult, ctxt)) {
                            currResult = cb0;
                            yield return currResult;
                        }
                    }
                }
            }
            
            /// <summary>
            /// GENERATED METHOD(GenerateMatchinePattern) 
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // Produces "(DrGreaterThanFilter _: ((@`_.Aggregation` :A)&(@`_.Value` :V)))". The
                // property order matches the order used in Match.
                builder.Append("(");
                builder.Append("DrGreaterThanFilter _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Aggregation` :");
                this.AggregationPropMatcher.GenerateMatchinePattern(builder);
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
        /// GENERATED CLASS(DrInFilterMatcher) 
        /// </summary>
        public class DrInFilterMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            
            /// <summary>
            /// GENERATED FIELD(DimensionPropMatcher) 
            /// </summary>
            private IMatcher DimensionPropMatcher;
            
            /// <summary>
            /// GENERATED FIELD(ValuesPropMatcher) 
            /// </summary>
            private ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ValuesPropMatcher;
            
            /// <summary>
            /// GENERATED CONSTRUCTOR(DrInFilterMatcherParameterized) 
            /// </summary>
            public DrInFilterMatcher(IMatcher DimensionPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ValuesPropMatcher) {
                // Values is a list property, so it gets an ISeqMatcher over SqlExpr rather than a
                // single-node IMatcher.
                this.DimensionPropMatcher = DimensionPropMatcher;
                this.ValuesPropMatcher = ValuesPropMatcher;
            }
            
            /// <summary>
            /// GENERATED METHOD(Match) 
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // The dimension is checked as a single node, and the values are then checked as a
                // whole sequence. The first failure is returned as is.
                IMatchResult resultState;
                if ((compound is DrInFilter)) {
                    IMatchResult cmpRes;
					DrInFilter drinfilter = ((DrInFilter)(compound));
                    resultState = new MatchResult(true);
					// The dimension comes first, so a dimension mismatch returns before the values
					// list is examined.
					cmpRes = DimensionPropMatcher.MatchCompound(drinfilter.Dimension);
                    if ((cmpRes.Success == false)) {
                        return cmpRes;
                    }
                    resultState = resultState.Combine(cmpRes);
					// The list goes to the sequence matcher's Match with 0 as its first argument.
					// MultiMatch below passes the same 0, so both paths start the sequence match
					// the same way.
					cmpRes = ValuesPropMatcher.Match(0, drinfilter.Values);
                    if ((cmpRes.Success == false)) {
                        return cmpRes;
                    }
                    resultState = resultState.Combine(cmpRes);
                }
                else {
                    // Only DrInFilter nodes are examined. Everything else, null included, fails.
                    resultState = MatchResult.Fail;
                }
                return resultState;
            }
            
            /// <summary>
            /// GENERATED METHOD(MultiMatchCompound) 
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // A lazy product of dimension alternatives and sequence-match alternatives over
                // Values. If the type does not match, nothing is yielded.
                IMatchResult currResult = currBs;
                if ((compound is DrInFilter)) {
                    DrInFilter drinfilter = ((DrInFilter)(compound));
                    foreach (IMatchResult cb in DimensionPropMatcher.MultiMatchCompound(drinfilter.Dimension, currResult, ctxt)) {
                        currResult = cb;
                        // The sequence matcher gets the current dimension candidate as its base
                        // state, so list bindings build on the dimension bindings.
                        foreach (IMatchResult cb0 in ValuesPropMatcher.MultiMatch(0, drinfilter.Values, currResult, ctxt)) {
                            currResult = cb0;
                            yield return currResult;
                        }
                    }
                }
            }
            
            /// <summary>
            /// GENERATED METHOD(GenerateMatchinePattern) 
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // Produces "(DrInFilter _: ((@`_.Dimension` :D)&(@`_.Values` :S)))", where S is
                // the sequence matcher's own pattern text.
                builder.Append("(");
                builder.Append("DrInFilter _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Dimension` :");
                this.DimensionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Values` :");
                this.ValuesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// GENERATED CLASS(DrInsensitiveContainsFilterMatcher) 
        /// </summary>
        public class DrInsensitiveContainsFilterMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            
            /// <summary>
            /// GENERATED FIELD(DimensionPropMatcher) 
            /// </summary>
            private IMatcher DimensionPropMatcher;
            
            /// <summary>
            /// GENERATED FIELD(PatternPropMatcher) 
            /// </summary>
            private IMatcher PatternPropMatcher;
            
            /// <summary>
            /// GENERATED FIELD(EscapePropMatcher) 
            /// </summary>
            private IMatcher EscapePropMatcher;
            
            /// <summary>
            /// GENERATED CONSTRUCTOR(DrInsensitiveContainsFilterMatcherParameterized) 
            /// </summary>
            public DrInsensitiveContainsFilterMatcher(IMatcher DimensionPropMatcher, IMatcher PatternPropMatcher, IMatcher EscapePropMatcher) {
                // All three properties are required here, including Escape, which is a plain
                // IMatcher and not an OptionMatcher.
                this.DimensionPropMatcher = DimensionPropMatcher;
                this.PatternPropMatcher = PatternPropMatcher;
                this.EscapePropMatcher = EscapePropMatcher;
            }
            
            /// <summary>
            /// GENERATED METHOD(Match) 
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // Checks dimension, then pattern, then escape, returning the first failing result,
                // or the combination of all three successes.
                IMatchResult resultState;
                if ((compound is DrInsensitiveContainsFilter)) {
                    IMatchResult cmpRes;
					DrInsensitiveContainsFilter drinsensitivecontainsfilter = ((DrInsensitiveContainsFilter)(compound));
                    resultState = new MatchResult(true);
					// The order is Dimension, Pattern, Escape. Any change here should be mirrored
					// in MultiMatchCompound and GenerateMatchinePattern so all three stay in step.
					cmpRes = DimensionPropMatcher.MatchCompound(drinsensitivecontainsfilter.Dimension);
                    if ((cmpRes.Success == false)) {
                        return cmpRes;
                    }
                    resultState = resultState.Combine(cmpRes);
					cmpRes = PatternPropMatcher.MatchCompound(drinsensitivecontainsfilter.Pattern);
                    if ((cmpRes.Success == false)) {
                        return cmpRes;
                    }
                    resultState = resultState.Combine(cmpRes);
					// There is no HasValue guard, so the Escape value is passed to MatchCompound
					// as it is. Whatever it holds, deciding whether it matches is left to
					// EscapePropMatcher.
					cmpRes = EscapePropMatcher.MatchCompound(drinsensitivecontainsfilter.Escape);
                    if ((cmpRes.Success == false)) {
                        return cmpRes;
                    }
                    resultState = resultState.Combine(cmpRes);
                }
                else {
                    // Wrong node type: fails without touching any property matcher.
                    resultState = MatchResult.Fail;
                }
                return resultState;
            }
            
            /// <summary>
            /// GENERATED METHOD(MultiMatchCompound) 
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // Three nested loops give a product of three sets of alternatives. For example, 1
                // dimension, 2 pattern and 2 escape alternatives give up to 4 yielded results.
                IMatchResult currResult = currBs;
                if ((compound is DrInsensitiveContainsFilter)) {
                    DrInsensitiveContainsFilter drinsensitivecontainsfilter = ((DrInsensitiveContainsFilter)(compound));
                    // Each level sets currResult before descending, so a deeper matcher always
                    // extends the candidate picked at the level above.
                    foreach (IMatchResult cb in DimensionPropMatcher.MultiMatchCompound(drinsensitivecontainsfilter.Dimension, currResult, ctxt)) {
                        currResult = cb;
                        foreach (IMatchResult cb0 in PatternPropMatcher.MultiMatchCompound(drinsensitivecontainsfilter.Pattern, currResult, ctxt)) {
                            currResult = cb0;
                            // The escape matcher runs once for each dimension and pattern pair.
                            // Its results are the only ones yielded to the caller.
                            foreach (IMatchResult cb1 in EscapePropMatcher.MultiMatchCompound(drinsensitivecontainsfilter.Escape, currResult, ctxt)) {
                                currResult = cb1;
                                yield return currResult;
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// GENERATED METHOD(GenerateMatchinePattern) 
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // Produces "(DrInsensitiveContainsFilter _: ((@`_.Dimension` :D)&(@`_.Pattern`
                // :P)&(@`_.Escape` :E)))", with the three clauses in the same order as in Match.
                builder.Append("(");
                builder.Append("DrInsensitiveContainsFilter _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Dimension` :");
                this.DimensionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Pattern` :");
                this.PatternPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Escape` :");
                this.EscapePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// GENERATED CLASS(DrIntervalMatcher) 
        /// </summary>
        public class DrIntervalMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            
            /// <summary>
            /// GENERATED FIELD(StartPropMatcher) 
            /// </summary>
            private IMatcher StartPropMatcher;
            
            /// <summary>
            /// GENERATED FIELD(EndPropMatcher) 
            /// </summary>
            private IMatcher EndPropMatcher;
            
            /// <summary>
            /// GENERATED CONSTRUCTOR(DrIntervalMatcherParameterized) 
            /// </summary>
            public DrIntervalMatcher(IMatcher StartPropMatcher, IMatcher EndPropMatcher) {
                // Keeps the matchers for the two interval bounds. Both are required and are always
                // tested together.
                this.StartPropMatcher = StartPropMatcher;
                this.EndPropMatcher = EndPropMatcher;
            }
            
            /// <summary>
            /// GENERATED METHOD(Match) 
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // Start is matched before End. The first failing result is returned unchanged, or
                // both successes are combined.
                IMatchResult resultState;
                if ((compound is DrInterval)) {
                    IMatchResult cmpRes;
					DrInterval drinterval = ((DrInterval)(compound));
                    resultState = new MatchResult(true);
					// A failing start bound ends matching here, so the end bound is never
					// evaluated for that node.
					cmpRes = StartPropMatcher.MatchCompound(drinterval.Start);
                    if ((cmpRes.Success == false)) {
                        return cmpRes;
                    }
                    resultState = resultState.Combine(cmpRes);
					// The end bound is reached only after the start has succeeded. Its result is
					// combined on top of the start's result.
					cmpRes = EndPropMatcher.MatchCompound(drinterval.End);
                    if ((cmpRes.Success == false)) {
                        return cmpRes;
                    }
                    resultState = resultState.Combine(cmpRes);
                }
                else {
                    // Anything that is not a DrInterval fails.
                    resultState = MatchResult.Fail;
                }
                return resultState;
            }
            
            /// <summary>
            /// GENERATED METHOD(MultiMatchCompound) 
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // Lazy enumeration of start and end pairs. Each end alternative is built on the
                // start candidate chosen in the outer loop.
                IMatchResult currResult = currBs;
                if ((compound is DrInterval)) {
                    DrInterval drinterval = ((DrInterval)(compound));
                    // If the start matcher yields nothing, the inner loop never runs and the whole
                    // sequence is empty.
                    foreach (IMatchResult cb in StartPropMatcher.MultiMatchCompound(drinterval.Start, currResult, ctxt)) {
                        currResult = cb;
                        foreach (IMatchResult cb0 in EndPropMatcher.MultiMatchCompound(drinterval.End, currResult, ctxt)) {
                            currResult = cb0;
                            yield return currResult;
                        }
                    }
                }
            }
            
            /// <summary>
            /// GENERATED METHOD(GenerateMatchinePattern) 
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // Produces "(DrInterval _: ((@`_.Start` :S)&(@`_.End` :E)))".
                builder.Append("(");
                builder.Append("DrInterval _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Start` :");
                this.StartPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.End` :");
                this.EndPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// GENERATED CLASS(DrJavascriptAggregationMatcher) 
        /// </summary>
        public class DrJavascriptAggregationMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            
            /// <summary>
            /// GENERATED FIELD(OutputNamePropMatcher) 
            /// </summary>
            private IMatcher OutputNamePropMatcher;
            
            /// <summary>
            /// GENERATED FIELD(FieldNamePropMatcher) 
            /// </summary>
            private OptionMatcher FieldNamePropMatcher;
            
            /// <summary>
            /// GENERATED CONSTRUCTOR(DrJavascriptAggregationMatcherParameterized) 
            /// </summary>
            public DrJavascriptAggregationMatcher(IMatcher OutputNamePropMatcher, OptionMatcher FieldNamePropMatcher) {
                // OutputName is required, while FieldName is optional, wrapped in an OptionMatcher
                // whose Specified flag must agree with the node.
                this.OutputNamePropMatcher = OutputNamePropMatcher;
                this.FieldNamePropMatcher = FieldNamePropMatcher;
            }
            
            /// <summary>
            /// GENERATED METHOD(Match) 
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // Matches the required OutputName first, then applies the presence rule to
                // FieldName. The first failure is returned as is.
                IMatchResult resultState;
                if ((compound is DrJavascriptAggregation)) {
                    IMatchResult cmpRes;
					DrJavascriptAggregation drjavascriptaggregation = ((DrJavascriptAggregation)(compound));
                    resultState = new MatchResult(true);
					// The output name is matched before FieldName's presence is examined, so a
					// name mismatch fails even when the FieldName presence would also fail.
					cmpRes = OutputNamePropMatcher.MatchCompound(drjavascriptaggregation.OutputName);
                    if ((cmpRes.Success == false)) {
                        return cmpRes;
                    }
                    resultState = resultState.Combine(cmpRes);
                    // If the node has a FieldName and the pattern is Specified, the inner matcher
                    // compares the values. If neither has one, the result is success. If, say, the
                    // node has no FieldName but the pattern is Specified, the result is Fail.
                    if (((drjavascriptaggregation.FieldName.HasValue && FieldNamePropMatcher.Specified) 
                                || ((drjavascriptaggregation.FieldName.HasValue == false) 
                                && (FieldNamePropMatcher.Specified == false)))) {
                        if ((drjavascriptaggregation.FieldName.HasValue && FieldNamePropMatcher.Specified)) {
                            // This is the only branch that reads FieldName.Value, and it is
                            // guarded by HasValue above.
                            cmpRes = FieldNamePropMatcher.Matcher.MatchCompound(drjavascriptaggregation.FieldName.Value);
                        }
                        else {
                            // Both absent counts as success. Combining it below adds nothing
                            // beyond a neutral success.
                            cmpRes = new MatchResult(true);
                        }
                    }
                    else {
                        // A mismatch in presence. The check just below returns this Fail to the
                        // caller.
                        cmpRes = MatchResult.Fail;
                    }
                    if ((cmpRes.Success == false)) {
                        return cmpRes;
                    }
                    resultState = resultState.Combine(cmpRes);
                }
                else {
                    // Wrong node type: nothing is compared.
                    resultState = MatchResult.Fail;
                }
                return resultState;
            }
            
            /// <summary>
            /// GENERATED METHOD(MultiMatchCompound) 
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // Lazy matching with one alternative set per property. For each OutputName
                // candidate, the FieldName step either extends it, passes it through, or stops the
                // sequence.
                IMatchResult currResult = currBs;
                if ((compound is DrJavascriptAggregation)) {
                    DrJavascriptAggregation drjavascriptaggregation = ((DrJavascriptAggregation)(compound));
                    // Each OutputName alternative becomes the base state for the FieldName step,
                    // so results come out grouped by output name candidate.
                    foreach (IMatchResult cb in OutputNamePropMatcher.MultiMatchCompound(drjavascriptaggregation.OutputName, currResult, ctxt)) {
                        System.Collections.Generic.IEnumerable<IMatchResult> cbs;
                        currResult = cb;
                        if (((drjavascriptaggregation.FieldName.HasValue && FieldNamePropMatcher.Specified) 
                                    || ((drjavascriptaggregation.FieldName.HasValue == false) 
                                    && (FieldNamePropMatcher.Specified == false)))) {
                            if ((drjavascriptaggregation.FieldName.HasValue && FieldNamePropMatcher.Specified)) {
                                cbs = FieldNamePropMatcher.Matcher.MultiMatchCompound(drjavascriptaggregation.FieldName.Value, currResult, ctxt);
                            }
                            else {
                                // Both lack a FieldName, so the current candidate is yielded once,
                                // unchanged.
                                cbs = MatchResult.SingleElementSequence(currResult);
                            }
                        }
                        else {
                            // Leaves the outer loop. The presence check does not depend on the
                            // candidate, so a mismatch means no results at all.
                            break;
                        }
                        // Passes every FieldName extension straight to the caller as soon as it is
                        // produced.
                        foreach (IMatchResult cb0 in cbs) {
                            currResult = cb0;
                            yield return currResult;
                        }
                    }
                }
            }
            
            /// <summary>
            /// GENERATED METHOD(GenerateMatchinePattern) 
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // Produces "(DrJavascriptAggregation _: ((@`_.OutputName` :O)&(@`_.FieldName`
                // :F)))", where F is the OptionMatcher's own text.
                builder.Append("(");
                builder.Append("DrJavascriptAggregation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OutputName` :");
                this.OutputNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FieldName` :");
                this.FieldNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// GENERATED CLASS(DrLatestAggregationMatcher) 
        /// </summary>
        public class DrLatestAggregationMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            
            /// <summary>
            /// GENERATED FIELD(OutputNamePropMatcher) 
            /// </summary>
            private IMatcher OutputNamePropMatcher;
            
            /// <summary>
            /// GENERATED FIELD(FieldNamePropMatcher) 
            /// </summary>
            private OptionMatcher FieldNamePropMatcher;
            
            /// <summary>
            /// GENERATED CONSTRUCTOR(DrLatestAggregationMatcherParameterized) 
            /// </summary>
            public DrLatestAggregationMatcher(IMatcher OutputNamePropMatcher, OptionMatcher FieldNamePropMatcher) {
                // Same shape as the JavaScript aggregation matcher: OutputName is required and
                // FieldName is optional through an OptionMatcher.
                this.OutputNamePropMatcher = OutputNamePropMatcher;
                this.FieldNamePropMatcher = FieldNamePropMatcher;
            }
            
            /// <summary>
            /// GENERATED METHOD(Match) 
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // The type check comes first, then OutputName, then the FieldName presence rule.
                // Each failure returns its own result.
                IMatchResult resultState;
                if ((compound is DrLatestAggregation)) {
                    IMatchResult cmpRes;
					DrLatestAggregation drlatestaggregation = ((DrLatestAggregation)(compound));
                    resultState = new MatchResult(true);
					// An OutputName mismatch returns here, and the FieldName presence is never
					// checked.
					cmpRes = OutputNamePropMatcher.MatchCompound(drlatestaggregation.OutputName);
                    if ((cmpRes.Success == false)) {
                        return cmpRes;
                    }
                    resultState = resultState.Combine(cmpRes);
                    // The four presence cases: present and Specified runs the inner matcher,
                    // absent and unspecified succeeds, and either mixed case fails.
                    if (((drlatestaggregation.FieldName.HasValue && FieldNamePropMatcher.Specified) 
                                || ((drlatestaggregation.FieldName.HasValue == false) 
                                && (FieldNamePropMatcher.Specified == false)))) {
                        if ((drlatestaggregation.FieldName.HasValue && FieldNamePropMatcher.Specified)) {
                            // The inner matcher gets the unwrapped FieldName value, not the
                            // optional wrapper.
                            cmpRes = FieldNamePropMatcher.Matcher.MatchCompound(drlatestaggregation.FieldName.Value);
                        }
                        else {
                            cmpRes = new MatchResult(true);
                        }
                    }
                    else {
                        // The presence did not agree. This Fail is caught by the success check
                        // just below.
                        cmpRes = MatchResult.Fail;
                    }
                    if ((cmpRes.Success == false)) {
                        return cmpRes;
                    }
                    resultState = resultState.Combine(cmpRes);
                }
                else {
                    // Only DrLatestAggregation nodes can match.
                    resultState = MatchResult.Fail;
                }
                return resultState;
            }
            
            /// <summary>
            /// GENERATED METHOD(MultiMatchCompound) 
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // The lazy counterpart of Match. Nothing is yielded for a different node type or
                // for a FieldName presence mismatch.
                IMatchResult currResult = currBs;
                if ((compound is DrLatestAggregation)) {
                    DrLatestAggregation drlatestaggregation = ((DrLatestAggregation)(compound));
                    // OutputName alternatives drive the outer loop. Each one is extended by the
                    // FieldName step before the next is requested.
                    foreach (IMatchResult cb in OutputNamePropMatcher.MultiMatchCompound(drlatestaggregation.OutputName, currResult, ctxt)) {
                        System.Collections.Generic.IEnumerable<IMatchResult> cbs;
                        currResult = cb;
                        if (((drlatestaggregation.FieldName.HasValue && FieldNamePropMatcher.Specified) 
                                    || ((drlatestaggregation.FieldName.HasValue == false) 
                                    && (FieldNamePropMatcher.Specified == false)))) {
                            if ((drlatestaggregation.FieldName.HasValue && FieldNamePropMatcher.Specified)) {
                                cbs = FieldNamePropMatcher.Matcher.MultiMatchCompound(drlatestaggregation.FieldName.Value, currResult, ctxt);
                            }
                            else {
                                // Wraps the unchanged candidate so the inner foreach below can
                                // treat this case like a matcher's result sequence.
                                cbs = MatchResult.SingleElementSequence(currResult);
                            }
                        }
                        else {
                            // Exits the outer loop on a presence mismatch, which ends the sequence
                            // on the first pass.
                            break;
                        }
                        foreach (IMatchResult cb0 in cbs) {
                            currResult = cb0;
                            yield return currResult;
                        }
                    }
                }
            }
            
            /// <summary>
            /// GENERATED METHOD(GenerateMatchinePattern) 
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // Produces "(DrLatestAggregation _: ((@`_.OutputName` :O)&(@`_.FieldName` :F)))".
                builder.Append("(");
                builder.Append("DrLatestAggregation _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OutputName` :");
                this.OutputNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FieldName` :");
                this.FieldNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// GENERATED CLASS(DrLessThanFilterMatcher) 
        /// </summary>
        public class DrLessThanFilterMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            
            /// <summary>
            /// GENERATED FIELD(AggregationPropMatcher) 
            /// </summary>
            private IMatcher AggregationPropMatcher;
            
            /// <summary>
            /// GENERATED FIELD(ValuePropMatcher) 
            /// </summary>
            private IMatcher ValuePropMatcher;
            
            /// <summary>
            /// GENERATED CONSTRUCTOR(DrLessThanFilterMatcherParameterized) 
            /// </summary>
            public DrLessThanFilterMatcher(IMatcher AggregationPropMatcher, IMatcher ValuePropMatcher) {
                // Keeps the matchers for the aggregation and the value. Both properties are
                // required, mirroring DrGreaterThanFilterMatcher.
                this.AggregationPropMatcher = AggregationPropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
            }
            
            /// <summary>
            /// GENERATED METHOD(Match) 
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // Matches the aggregation and then the value. Only when both succeed is the
                // combined result returned.
                IMatchResult resultState;
                if ((compound is DrLessThanFilter)) {
                    IMatchResult cmpRes;
					DrLessThanFilter drlessthanfilter = ((DrLessThanFilter)(compound));
                    resultState = new MatchResult(true);
					// A failing aggregation returns at once, and its own result goes to the
					// caller.
					cmpRes = AggregationPropMatcher.MatchCompound(drlessthanfilter.Aggregation);
                    if ((cmpRes.Success == false)) {
                        return cmpRes;
                    }
                    resultState = resultState.Combine(cmpRes);
                    // The value is matched without any presence check and combined after the
                    // aggregation's result.
                    cmpRes = ValuePropMatcher.MatchCompound(drlessthanfilter.Value);
                    if ((cmpRes.Success == false)) {
                        return cmpRes;
                    }
                    resultState = resultState.Combine(cmpRes);
                }
                else {
                    // Any compound other than DrLessThanFilter fails before either property is
                    // examined.
                    resultState = MatchResult.Fail;
                }
                return resultState;
            }
            
            /// <summary>
            /// GENERATED METHOD(MultiMatchCompound) 
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // A lazy product of aggregation and value alternatives. An empty outer sequence
                // means nothing is yielded.
                IMatchResult currResult = currBs;
                if ((compound is DrLessThanFilter)) {
                    DrLessThanFilter drlessthanfilter = ((DrLessThanFilter)(compound));
                    // Each aggregation candidate is fully extended by the value matcher before the
                    // next candidate is pulled.
                    foreach (IMatchResult cb in AggregationPropMatcher.MultiMatchCompound(drlessthanfilter.Aggregation, currResult, ctxt)) {
                        currResult = cb;
                        foreach (IMatchResult cb0 in ValuePropMatcher.MultiMatchCompound(drlessthanfilter.Value, currResult, ctxt)) {
                            currResult = cb0;
                            yield return currResult;
                        }
                    }
                }
            }
            
            /// <summary>
            /// GENERATED METHOD(GenerateMatchinePattern) 
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // Produces "(DrLessThanFilter _: ((@`_.Aggregation` :A)&(@`_.Value` :V)))".
                builder.Append("(");
                builder.Append("DrLessThanFilter _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Aggregation` :");
                this.AggregationPropMatcher.GenerateMatchinePattern(builder);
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
        /// GENERATED CLASS(DrLikeFilterMatcher) 
        /// </summary>
        public partial class DrLikeFilterMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher {
            
            /// <summary>
            /// GENERATED FIELD(DimensionPropMatcher) 
            /// </summary>
            private IMatcher DimensionPropMatcher;
            
            /// <summary>
            /// GENERATED FIELD(PatternPropMatcher) 
            /// </summary>
            private IMatcher PatternPropMatcher;
            
            /// <summary>
            /// GENERATED FIELD(EscapePropMatcher) 
            /// </summary>
            private OptionMatcher EscapePropMatcher;
            
            /// <summary>
            /// GENERATED CONSTRUCTOR(DrLikeFilterMatcherParameterized) 
            /// </summary>
            public DrLikeFilterMatcher(IMatcher DimensionPropMatcher, IMatcher PatternPropMatcher, OptionMatcher EscapePropMatcher) {
                // Keeps the dimension and pattern matchers, which are required, and the escape
                // matcher, which is optional. Escape is an OptionMatcher here, unlike the plain
                // IMatcher that DrInsensitiveContainsFilterMatcher uses for its Escape, so its
                // presence has to agree with Specified.
                this.DimensionPropMatcher = DimensionPropMatcher;
                this.PatternPropMatcher = PatternPropMatcher;
                this.EscapePropMatcher = EscapePropMatcher;
            }
        }
    }
}
}
