using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Script.Ast.AMG {
    /// <summary>
    /// Defines the custom matchers generated in the MatcherProcessor. These matchers solve MATCH operations
    /// from a more specific AST node, eliminating the verification of the object's properties.
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {
        #region TdsExportEjectMatcher
        public partial class TdsExportEjectMatcher : BaseTypeMatcher {
            /// <summary>
            /// Performs the matching process for a compound. Any matchers specific to the propeties are applied.
            /// </summary>
            /// <param name="compound">The compound to match.</param>
            /// <returns>
            /// A match result object defining if the object matched the specification being tested. If the
            /// raw results are needed, use IMatchResult.Bindings.
            /// </returns>
            public override IMatchResult Match(ICompound compound) {
                // A command of any other node type fails at once, before any property matcher
                // runs.
                if (compound is TdsExportEject) {
                    TdsExportEject typedCompound = (TdsExportEject)compound;
                    IMatchResult result = new MatchResult(true);
    
                    // An optional property matches under three rules. If the command has the value
                    // and the pattern specifies it, the inner matcher decides. If both lack it,
                    // the property succeeds with no bindings. Otherwise it fails, so a pattern
                    // that leaves Point unspecified rejects a command that has Point, and the
                    // reverse.
                    IMatchResult j = (typedCompound.Point.HasValue && PointPropMatcher.Specified)
                        ? PointPropMatcher.Matcher.MatchAtom(typedCompound.Point.Value)
                        : (!typedCompound.Point.HasValue && !PointPropMatcher.Specified)
                            ? new MatchResult(true)
                            : MatchResult.Fail;
                    // The first failing property is returned as is, so later properties are never
                    // tried and no partial bindings leak out of a failed match.
                    if (!j.Success) {
                        return j;
                    } else {
                        // Combine gathers each property's bindings into one result. The check
                        // order Point, Set, OnOrOff follows the order of the text from
                        // GenerateMatchinePattern.
                        result = result.Combine(j);
                    }
                    // Set follows the same both-present, both-absent or fail rule as Point.
                    j = (typedCompound.Set.HasValue && SetPropMatcher.Specified)
                        ? SetPropMatcher.Matcher.MatchAtom(typedCompound.Set.Value)
                        : (!typedCompound.Set.HasValue && !SetPropMatcher.Specified)
                            ? new MatchResult(true)
                            : MatchResult.Fail;
                    if (!j.Success) {
                        return j;
                    } else {
                        result = result.Combine(j);
                    }
                    // OnOrOff follows the same rule. It is the last property, so a success here
                    // completes the match.
                    j = (typedCompound.OnOrOff.HasValue && OnOrOffPropMatcher.Specified)
                        ? OnOrOffPropMatcher.Matcher.MatchAtom(typedCompound.OnOrOff.Value)
                        : (!typedCompound.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified)
                            ? new MatchResult(true)
                            : MatchResult.Fail;
                    if (!j.Success) {
                        return j;
                    } else {
                        result = result.Combine(j);
                    }
                    // This result holds the bindings of all three properties together.
                    return result;
                } else {
                    // A node of the wrong type gives Fail, not an exception, so callers can try
                    // several matchers on one node.
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Performs the matching process for a compound. Any matchers specific to the propeties are applied.
            /// Returns all the possible outcomes of the match operation using the provided collection as inital
            /// context with which bind variables might have been assigned.
            /// </summary>
            /// <param name="compound">The compound to match.</param>
            /// <param name="currBs">
            /// The intial context used to begin a match operation.
            /// </param>
            /// <returns>
            /// A sequence containing all the possible outcomes of the match operation.
            /// </returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // j carries the bindings built so far. Each nested level starts from the outcome
                // of the level above, so a variable bound while matching Point is seen while
                // matching Set and OnOrOff.
                IMatchResult j = currBs;
                // For a node of another type the iterator yields nothing, and an empty sequence
                // means no match. Match returns Fail for the same case.
                if (compound is TdsExportEject) {
                    TdsExportEject typedCompound = (TdsExportEject)compound;
                    // The empty array is the multi-match form of Fail and cuts off every outcome
                    // below this branch. SingleElementSequence passes the incoming bindings
                    // through unchanged when both sides lack the property.
                    IEnumerable<IMatchResult> enumerator = (typedCompound.Point.HasValue && PointPropMatcher.Specified)
                        ? PointPropMatcher.Matcher.MultiMatchAtom((typedCompound.Point.Value), j, ctxt)
                        : (!typedCompound.Point.HasValue && !PointPropMatcher.Specified)
                            ? MatchResult.SingleElementSequence(j)
                            : new IMatchResult[0];
                    // The nested loops form the cross product of the outcomes. For example, 2
                    // Point outcomes times 1 Set outcome times 3 OnOrOff outcomes gives 6 results.
                    // Because of yield, each one is produced only when the caller asks for it.
                    foreach (IMatchResult j3 in enumerator) {
                        j = j3;
                        // Set is matched once for each Point outcome, because its bindings depend
                        // on that outcome.
                        IEnumerable<IMatchResult> enumerator1 = (typedCompound.Set.HasValue && SetPropMatcher.Specified)
                            ? SetPropMatcher.Matcher.MultiMatchAtom((typedCompound.Set.Value), j, ctxt)
                            : (!typedCompound.Set.HasValue && !SetPropMatcher.Specified)
                                ? MatchResult.SingleElementSequence(j)
                                : new IMatchResult[0];
                        foreach (IMatchResult j4 in enumerator1) {
                            j = j4;
                            // OnOrOff is matched once for each combined Point and Set outcome.
                            IEnumerable<IMatchResult> enumerator2 = (typedCompound.OnOrOff.HasValue && OnOrOffPropMatcher.Specified)
                                ? OnOrOffPropMatcher.Matcher.MultiMatchAtom((typedCompound.OnOrOff.Value), j, ctxt)
                                : (!typedCompound.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified)
                                    ? MatchResult.SingleElementSequence(j)
                                    : new IMatchResult[0];
                            foreach (IMatchResult j5 in enumerator2) {
                                j = j5;
                                // Only outcomes that passed all three properties reach the caller.
                                yield return j;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Generates a matchine pattern for the TdsExportEjectMatcher which represents
            /// the object itself along with its specific properties expectations.
            /// </summary>
            /// <param name="builder">The side effect mechanism in charge of constructing the pattern.</param>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // The opening and closing parentheses must stay balanced. The text has the form
                // "(TdsExportEject _: ((@`_.Point` :<p>)&(@`_.Set` :<s>)&(@`_.OnOrOff` :<o>)))",
                // where each placeholder is written by that property's matcher.
                builder.Append("(");
                builder.Append("TdsExportEject _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                // The property matcher appends its own text straight into the same builder, so its
                // text sits between the parentheses of this property.
                PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // The "&" joins property clauses. It appears only between clauses, never after the
                // last one.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Set` :");
                SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OnOrOff` :");
                OnOrOffPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two closing parentheses match the "(" after ": " and the one before the
                // type name.
                builder.Append(")");
                builder.Append(")");
            }
            
        }
        #endregion

        #region TdsExportFileMatcher
        /// <summary>
        /// Matches a TdsExportFile node. Point is optional and File is required.
        /// </summary>
        public class TdsExportFileMatcher : BaseTypeMatcher {
            private OptionMatcher PointPropMatcher;
            private IMatcher FilePropMatcher;

            /// <summary>
            /// The fields are set only here and never changed, so one instance can be reused across
            /// matches.
            /// </summary>
            public TdsExportFileMatcher(OptionMatcher PointPropMatcher, IMatcher FilePropMatcher) {
                this.PointPropMatcher = PointPropMatcher;
                this.FilePropMatcher = FilePropMatcher;
            }

            /// <summary>
            /// Performs the matching process for a compound. Any matchers specific to the propeties are applied.
            /// </summary>
            /// <param name="compound">The compound to match.</param>
            /// <returns>
            /// A match result object defining if the object matched the specification being tested. If the
            /// raw results are needed, use IMatchResult.Bindings.
            /// </returns>
            public override IMatchResult Match(ICompound compound) {
                if (compound is TdsExportFile) {
                    TdsExportFile typedCompound = (TdsExportFile)compound;
                    IMatchResult result = new MatchResult(true);
    
                    // Point follows the rule that both are present, both are absent, or the match
                    // fails.
                    IMatchResult j = (typedCompound.Point.HasValue && PointPropMatcher.Specified)
                        ? PointPropMatcher.Matcher.MatchAtom(typedCompound.Point.Value)
                        : (!typedCompound.Point.HasValue && !PointPropMatcher.Specified)
                            ? new MatchResult(true)
                            : MatchResult.Fail;
                    if (!j.Success) {
                        return j;
                    } else {
                        result = result.Combine(j);
                    }
                    // File is always present on the node, so its matcher runs directly without a
                    // Specified check. MatchCompound is used because File is a compound node, not
                    // an atom.
                    j = FilePropMatcher.MatchCompound(typedCompound.File);
                    if (!j.Success) {
                        return j;
                    } else {
                        result = result.Combine(j);
                    }
                    // This result holds the bindings of Point and File.
                    return result;
                } else {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Performs the matching process for a compound. Any matchers specific to the propeties are applied.
            /// Returns all the possible outcomes of the match operation using the provided collection as inital
            /// context with which bind variables might have been assigned.
            /// </summary>
            /// <param name="compound">The compound to match.</param>
            /// <param name="currBs">
            /// The intial context used to begin a match operation.
            /// </param>
            /// <returns>
            /// A sequence containing all the possible outcomes of the match operation.
            /// </returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // result holds the bindings from Point and is passed on into the File match.
                IMatchResult result = currBs;
                if (compound is TdsExportFile) {
                    TdsExportFile typedCompound = (TdsExportFile)compound;
                    // The empty array means Point is present on only one side, so no outcome is
                    // yielded.
                    IEnumerable<IMatchResult> enumerator = (typedCompound.Point.HasValue && PointPropMatcher.Specified)
                        ? PointPropMatcher.Matcher.MultiMatchAtom((typedCompound.Point.Value), result, ctxt)
                        : (!typedCompound.Point.HasValue && !PointPropMatcher.Specified)
                            ? MatchResult.SingleElementSequence(result)
                            : new IMatchResult[0];
                    foreach (IMatchResult r1 in enumerator) {
                        result = r1;
                        // File is matched once for each Point outcome, starting from that
                        // outcome's bindings.
                        IEnumerable<IMatchResult> enumerator1 = FilePropMatcher.MultiMatchCompound(typedCompound.File, result, ctxt);
                        foreach (IMatchResult r2 in enumerator1) {
                            result = r2;
                            yield return result;
                        }
                    }
                }
            }

            /// <summary>
            /// Generates a matchine pattern for the TdsExportFileMatcher which represents
            /// the object itself along with its specific properties expectations.
            /// </summary>
            /// <param name="builder">The side effect mechanism in charge of constructing the pattern.</param>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // The text has the form "(TdsExportFile _: ((@`_.Point` :<p>)&(@`_.File` :<f>)))".
                builder.Append("(");
                builder.Append("TdsExportFile _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.File` :");
                FilePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            
        }
        #endregion

        #region TdsExportIndicDataMatcher
        /// <summary>
        /// Matches a TdsExportIndicData node. Point and DeferTransOrLimit are optional and File is
        /// required.
        /// </summary>
        public class TdsExportIndicDataMatcher : BaseTypeMatcher {
            private OptionMatcher PointPropMatcher;
            private OptionMatcher DeferTransOrLimitPropMatcher;
            private IMatcher FilePropMatcher;

            public TdsExportIndicDataMatcher(OptionMatcher PointPropMatcher, OptionMatcher DeferTransOrLimitPropMatcher, IMatcher FilePropMatcher) {
                this.PointPropMatcher = PointPropMatcher;
                this.DeferTransOrLimitPropMatcher = DeferTransOrLimitPropMatcher;
                this.FilePropMatcher = FilePropMatcher;
            }

            /// <summary>
            /// Performs the matching process for a compound. Any matchers specific to the propeties are applied.
            /// </summary>
            /// <param name="compound">The compound to match.</param>
            /// <returns>
            /// A match result object defining if the object matched the specification being tested. If the
            /// raw results are needed, use IMatchResult.Bindings.
            /// </returns>
            public override IMatchResult Match(ICompound compound) {
                if (compound is TdsExportIndicData) {
                    TdsExportIndicData typedCompound = (TdsExportIndicData)compound;
                    IMatchResult result = new MatchResult(true);
    
                    // Point uses the same optional rule as the other matchers.
                    IMatchResult j = (typedCompound.Point.HasValue && PointPropMatcher.Specified)
                        ? PointPropMatcher.Matcher.MatchAtom(typedCompound.Point.Value)
                        : (!typedCompound.Point.HasValue && !PointPropMatcher.Specified)
                            ? new MatchResult(true)
                            : MatchResult.Fail;
                    if (!j.Success) {
                        return j;
                    } else {
                        result = result.Combine(j);
                    }
                    // DeferTransOrLimit is a compound value, so it uses MatchCompound where Point
                    // uses MatchAtom. The rule for presence is the same.
                    j = (typedCompound.DeferTransOrLimit.HasValue && DeferTransOrLimitPropMatcher.Specified)
                        ? DeferTransOrLimitPropMatcher.Matcher.MatchCompound(typedCompound.DeferTransOrLimit.Value)
                        : (!typedCompound.DeferTransOrLimit.HasValue && !DeferTransOrLimitPropMatcher.Specified)
                            ? new MatchResult(true)
                            : MatchResult.Fail;
                    if (!j.Success) {
                        return j;
                    } else {
                        result = result.Combine(j);
                    }
                    // File is required and is checked last, so this costlier compound match runs
                    // only when both options have passed.
                    j = FilePropMatcher.MatchCompound(typedCompound.File);
                    if (!j.Success) {
                        return j;
                    } else {
                        result = result.Combine(j);
                    }
                    return result;
                } else {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Performs the matching process for a compound. Any matchers specific to the propeties are applied.
            /// Returns all the possible outcomes of the match operation using the provided collection as inital
            /// context with which bind variables might have been assigned.
            /// </summary>
            /// <param name="compound">The compound to match.</param>
            /// <param name="currBs">
            /// The intial context used to begin a match operation.
            /// </param>
            /// <returns>
            /// A sequence containing all the possible outcomes of the match operation.
            /// </returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // Bindings pass through in the order Point, then DeferTransOrLimit, then File.
                IMatchResult j = currBs;
                if (compound is TdsExportIndicData) {
                    TdsExportIndicData typedCompound = (TdsExportIndicData)compound;
                    IEnumerable<IMatchResult> enumerator = (typedCompound.Point.HasValue && PointPropMatcher.Specified)
                        ? PointPropMatcher.Matcher.MultiMatchAtom((typedCompound.Point.Value), j, ctxt)
                        : (!typedCompound.Point.HasValue && !PointPropMatcher.Specified)
                            ? MatchResult.SingleElementSequence(j)
                            : new IMatchResult[0];
                    foreach (IMatchResult j3 in enumerator) {
                        j = j3;
                        // DeferTransOrLimit uses MultiMatchCompound because its value is a
                        // compound node.
                        IEnumerable<IMatchResult> enumerator1 = (typedCompound.DeferTransOrLimit.HasValue && DeferTransOrLimitPropMatcher.Specified)
                            ? DeferTransOrLimitPropMatcher.Matcher.MultiMatchCompound(typedCompound.DeferTransOrLimit.Value, j, ctxt)
                            : (!typedCompound.DeferTransOrLimit.HasValue && !DeferTransOrLimitPropMatcher.Specified)
                                ? MatchResult.SingleElementSequence(j)
                                : new IMatchResult[0];
                        foreach (IMatchResult j4 in enumerator1) {
                            j = j4;
                            // Each File outcome starts from the bindings of one Point and
                            // DeferTransOrLimit pair.
                            IEnumerable<IMatchResult> enumerator2 = FilePropMatcher.MultiMatchCompound(typedCompound.File, j, ctxt);
                            foreach (IMatchResult j5 in enumerator2) {
                                j = j5;
                                yield return j;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Generates a matchine pattern for the TdsExportIndicDataMatcher which represents
            /// the object itself along with its specific properties expectations.
            /// </summary>
            /// <param name="builder">The side effect mechanism in charge of constructing the pattern.</param>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // The text has the form "(TdsExportIndicData _: ((@`_.Point`
                // :<p>)&(@`_.DeferTransOrLimit` :<d>)&(@`_.File` :<f>)))".
                builder.Append("(");
                builder.Append("TdsExportIndicData _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DeferTransOrLimit` :");
                DeferTransOrLimitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.File` :");
                FilePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            
        }
        #endregion

        #region TdsExportReportMatcher
        /// <summary>
        /// Matches a TdsExportReport node. Point, BomOrNoBom and EjectOrNoEject are optional and
        /// File is required.
        /// </summary>
        public class TdsExportReportMatcher : BaseTypeMatcher {
            private OptionMatcher PointPropMatcher;
            private OptionMatcher BomOrNoBomPropMatcher;
            private OptionMatcher EjectOrNoEjectPropMatcher;
            private IMatcher FilePropMatcher;

            public TdsExportReportMatcher(OptionMatcher PointPropMatcher, OptionMatcher BomOrNoBomPropMatcher, OptionMatcher EjectOrNoEjectPropMatcher, IMatcher FilePropMatcher) {
                this.PointPropMatcher = PointPropMatcher;
                this.BomOrNoBomPropMatcher = BomOrNoBomPropMatcher;
                this.EjectOrNoEjectPropMatcher = EjectOrNoEjectPropMatcher;
                this.FilePropMatcher = FilePropMatcher;
            }

            /// <summary>
            /// Performs the matching process for a compound. Any matchers specific to the propeties are applied.
            /// </summary>
            /// <param name="compound">The compound to match.</param>
            /// <returns>
            /// A match result object defining if the object matched the specification being tested. If the
            /// raw results are needed, use IMatchResult.Bindings.
            /// </returns>
            public override IMatchResult Match(ICompound compound) {
                if (compound is TdsExportReport) {
                    TdsExportReport typedCompound = (TdsExportReport)compound;
                    IMatchResult result = new MatchResult(true);
    
                    // Point uses the same optional rule as the other matchers.
                    IMatchResult j = (typedCompound.Point.HasValue && PointPropMatcher.Specified)
                        ? PointPropMatcher.Matcher.MatchAtom(typedCompound.Point.Value)
                        : (!typedCompound.Point.HasValue && !PointPropMatcher.Specified)
                            ? new MatchResult(true)
                            : MatchResult.Fail;
                    if (!j.Success) {
                        return j;
                    } else {
                        result = result.Combine(j);
                    }
                    // BomOrNoBom uses the same rule. A pattern that leaves it unspecified matches
                    // only a command without it.
                    j = (typedCompound.BomOrNoBom.HasValue && BomOrNoBomPropMatcher.Specified)
                        ? BomOrNoBomPropMatcher.Matcher.MatchAtom(typedCompound.BomOrNoBom.Value)
                        : (!typedCompound.BomOrNoBom.HasValue && !BomOrNoBomPropMatcher.Specified)
                            ? new MatchResult(true)
                            : MatchResult.Fail;
                    if (!j.Success) {
                        return j;
                    } else {
                        result = result.Combine(j);
                    }
                    // EjectOrNoEject uses the same rule.
                    j = (typedCompound.EjectOrNoEject.HasValue && EjectOrNoEjectPropMatcher.Specified)
                        ? EjectOrNoEjectPropMatcher.Matcher.MatchAtom(typedCompound.EjectOrNoEject.Value)
                        : (!typedCompound.EjectOrNoEject.HasValue && !EjectOrNoEjectPropMatcher.Specified)
                            ? new MatchResult(true)
                            : MatchResult.Fail;
                    if (!j.Success) {
                        return j;
                    } else {
                        result = result.Combine(j);
                    }
                    // File is required, so it is matched with no presence check.
                    j = FilePropMatcher.MatchCompound(typedCompound.File);
                    if (!j.Success) {
                        return j;
                    } else {
                        result = result.Combine(j);
                    }
                    return result;
                } else {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Performs the matching process for a compound. Any matchers specific to the propeties are applied.
            /// Returns all the possible outcomes of the match operation using the provided collection as inital
            /// context with which bind variables might have been assigned.
            /// </summary>
            /// <param name="compound">The compound to match.</param>
            /// <param name="currBs">
            /// The intial context used to begin a match operation.
            /// </param>
            /// <returns>
            /// A sequence containing all the possible outcomes of the match operation.
            /// </returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // The four nested levels carry bindings in the same order as Match and as the
                // pattern text.
                IMatchResult j = currBs;
                if (compound is TdsExportReport) {
                    TdsExportReport typedCompound = (TdsExportReport)compound;
                    IEnumerable<IMatchResult> enumerator = (typedCompound.Point.HasValue && PointPropMatcher.Specified)
                        ? PointPropMatcher.Matcher.MultiMatchAtom((typedCompound.Point.Value), j, ctxt)
                        : (!typedCompound.Point.HasValue && !PointPropMatcher.Specified)
                            ? MatchResult.SingleElementSequence(j)
                            : new IMatchResult[0];
                    foreach (IMatchResult j3 in enumerator) {
                        j = j3;
                        IEnumerable<IMatchResult> enumerator1 = (typedCompound.BomOrNoBom.HasValue && BomOrNoBomPropMatcher.Specified)
                            ? BomOrNoBomPropMatcher.Matcher.MultiMatchAtom((typedCompound.BomOrNoBom.Value), j, ctxt)
                            : (!typedCompound.BomOrNoBom.HasValue && !BomOrNoBomPropMatcher.Specified)
                                ? MatchResult.SingleElementSequence(j)
                                : new IMatchResult[0];
                        foreach (IMatchResult j4 in enumerator1) {
                            j = j4;
                            IEnumerable<IMatchResult> enumerator2 = (typedCompound.EjectOrNoEject.HasValue && EjectOrNoEjectPropMatcher.Specified)
                                ? EjectOrNoEjectPropMatcher.Matcher.MultiMatchAtom((typedCompound.EjectOrNoEject.Value), j, ctxt)
                                : (!typedCompound.EjectOrNoEject.HasValue && !EjectOrNoEjectPropMatcher.Specified)
                                    ? MatchResult.SingleElementSequence(j)
                                    : new IMatchResult[0];
                            foreach (IMatchResult j5 in enumerator2) {
                                j = j5;
                                // File is matched once for each combined outcome of the three
                                // options.
                                IEnumerable<IMatchResult> enumerator3 = FilePropMatcher.MultiMatchCompound(typedCompound.File, j, ctxt);
                                foreach (IMatchResult j6 in enumerator3) {
                                    j = j6;
                                    // Each yielded outcome holds the bindings of all four
                                    // properties.
                                    yield return j;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Generates a matchine pattern for the TdsExportReportMatcher which represents
            /// the object itself along with its specific properties expectations.
            /// </summary>
            /// <param name="builder">The side effect mechanism in charge of constructing the pattern.</param>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // The text has the form "(TdsExportReport _: ((@`_.Point` :<p>)&(@`_.BomOrNoBom`
                // :<b>)&(@`_.EjectOrNoEject` :<e>)&(@`_.File` :<f>)))".
                builder.Append("(");
                builder.Append("TdsExportReport _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.BomOrNoBom` :");
                BomOrNoBomPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.EjectOrNoEject` :");
                EjectOrNoEjectPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.File` :");
                FilePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            
        }
        #endregion

        #region TdsExportResetMatcher
        /// <summary>
        /// Matches a TdsExportReset node, whose only property is the optional Point.
        /// </summary>
        public class TdsExportResetMatcher : BaseTypeMatcher {
            private OptionMatcher PointPropMatcher;

            public TdsExportResetMatcher(OptionMatcher PointPropMatcher) {
                this.PointPropMatcher = PointPropMatcher;
            }

            /// <summary>
            /// Performs the matching process for a compound. Any matchers specific to the propeties are applied.
            /// </summary>
            /// <param name="compound">The compound to match.</param>
            /// <returns>
            /// A match result object defining if the object matched the specification being tested. If the
            /// raw results are needed, use IMatchResult.Bindings.
            /// </returns>
            public override IMatchResult Match(ICompound compound) {
                if (compound is TdsExportReset) {
                    TdsExportReset typedCompound = (TdsExportReset)compound;
                    IMatchResult result = new MatchResult(true);
    
                    IMatchResult j = (typedCompound.Point.HasValue && PointPropMatcher.Specified)
                        ? PointPropMatcher.Matcher.MatchAtom(typedCompound.Point.Value)
                        : (!typedCompound.Point.HasValue && !PointPropMatcher.Specified)
                            ? new MatchResult(true)
                            : MatchResult.Fail;
                    if (!j.Success) {
                        return j;
                    } else {
                        result = result.Combine(j);
                    }
                    // With a single property, this result is the Point result combined onto an
                    // empty success.
                    return result;
                } else {
                    return MatchResult.Fail;
                }
            }

            /// <summary>
            /// Performs the matching process for a compound. Any matchers specific to the propeties are applied.
            /// Returns all the possible outcomes of the match operation using the provided collection as inital
            /// context with which bind variables might have been assigned.
            /// </summary>
            /// <param name="compound">The compound to match.</param>
            /// <param name="currBs">
            /// The intial context used to begin a match operation.
            /// </param>
            /// <returns>
            /// A sequence containing all the possible outcomes of the match operation.
            /// </returns>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // result starts as the caller's bindings. If both sides lack Point, those bindings
                // are yielded unchanged as the single outcome.
                IMatchResult result = currBs;
                if (compound is TdsExportReset) {
                    TdsExportReset typedCompound = (TdsExportReset)compound;
                    IEnumerable<IMatchResult> enumerator = (typedCompound.Point.HasValue && PointPropMatcher.Specified)
                        ? PointPropMatcher.Matcher.MultiMatchAtom((typedCompound.Point.Value), result, ctxt)
                        : (!typedCompound.Point.HasValue && !PointPropMatcher.Specified)
                            ? MatchResult.SingleElementSequence(result)
                            : new IMatchResult[0];
                    foreach (IMatchResult r1 in enumerator) {
                        result = r1;
                        yield return result;
                    }
                }
            }

            /// <summary>
            /// Generates a matchine pattern for the TdsExportResetMatcher which represents
            /// the object itself along with its specific properties expectations.
            /// </summary>
            /// <param name="builder">The side effect mechanism in charge of constructing the pattern.</param>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // The text has the form "(TdsExportReset _: ((@`_.Point` :<p>)))".
                builder.Append("(");
                builder.Append("TdsExportReset _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            
        }
        #endregion

        #region TdsExportWithUserDefineNameMatcher
        public partial class TdsExportWithUserDefineNameMatcher : BaseTypeMatcher {
            /// <summary>
            /// Point and Equals are optional. Name and Filename are required.
            /// </summary>
            private OptionMatcher PointPropMatcher;
            private IMatcher NamePropMatcher;
            private OptionMatcher EqualsPropMatcher;
            private IMatcher FilenamePropMatcher;

            public TdsExportWithUserDefineNameMatcher(OptionMatcher PointPropMatcher, IMatcher NamePropMatcher, OptionMatcher EqualsPropMatcher, IMatcher FilenamePropMatcher) {
                this.PointPropMatcher = PointPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.EqualsPropMatcher = EqualsPropMatcher;
                this.FilenamePropMatcher = FilenamePropMatcher;
            }

            /// <summary>
            /// Performs the matching process for a compound. Any matchers specific to the propeties are applied.
            /// </summary>
            /// <param name="compound">The compound to match.</param>
            /// <returns>
            /// A match result object defining if the object matched the specification being tested. If the
            /// raw results are needed, use IMatchResult.Bindings.
            /// </returns>
            public override IMatchResult Match(ICompound compound) {
                if (compound is TdsExportWithUserDefineName) {
                    TdsExportWithUserDefineName typedCompound = (TdsExportWithUserDefineName)compound;
                    IMatchResult result = new MatchResult(true);
    
                    // Point uses the same optional rule as the other matchers.
                    IMatchResult j = (typedCompound.Point.HasValue && PointPropMatcher.Specified)
                        ? PointPropMatcher.Matcher.MatchAtom(typedCompound.Point.Value)
                        : (!typedCompound.Point.HasValue && !PointPropMatcher.Specified)
                            ? new MatchResult(true)
                            : MatchResult.Fail;
                    if (!j.Success) {
                        return j;
                    } else {
                        result = result.Combine(j);
                    }
                    // Name is required and is matched as an atom, unlike the compound File
                    // properties.
                    j = NamePropMatcher.MatchAtom(typedCompound.Name);
                    if (!j.Success) {
                        return j;
                    } else {
                        result = result.Combine(j);
                    }
                    // Equals uses the optional rule, so the presence of the equals sign must agree
                    // between the pattern and the command.
                    j = (typedCompound.Equals.HasValue && EqualsPropMatcher.Specified)
                        ? EqualsPropMatcher.Matcher.MatchAtom(typedCompound.Equals.Value)
                        : (!typedCompound.Equals.HasValue && !EqualsPropMatcher.Specified)
                            ? new MatchResult(true)
                            : MatchResult.Fail;
                    if (!j.Success) {
                        return j;
                    } else {
                        result = result.Combine(j);
                    }
                    // Filename is required and is matched as a compound.
                    j = FilenamePropMatcher.MatchCompound(typedCompound.Filename);
                    if (!j.Success) {
                        return j;
                    } else {
                        result = result.Combine(j);
                    }
                    // This result holds the bindings of Point, Name, Equals and Filename.
                    return result;
                } else {
                    return MatchResult.Fail;
                }
            }
        }
        #endregion
    }
}
