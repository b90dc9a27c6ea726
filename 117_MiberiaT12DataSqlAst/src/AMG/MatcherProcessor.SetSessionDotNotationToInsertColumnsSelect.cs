using System.Linq;
using System.Text;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Sql.Ast.AMG {
    public abstract partial class MatcherProcessor : BaseMatcherProcessor {

        /// <summary>
        /// Class <c>TdSetSessionDotNotationMatcher</c> models a matcher for <c>TdSetSessionDotNotation</c> elements.
        /// </summary>
         public partial class TdSetSessionDotNotationMatcher : BaseTypeMatcher {

            /// <summary>
            /// Method <c>Match</c> returns a success result if the node at hand is
            /// of type <c>TdSetSessionDotNotation</c> and its properties match
            /// with alphabet symbols. This method DOES NOT GENERATE a symbol table when
            /// the node at hand succeeds. Listener variables are not assigned. Ambiguities
            /// may arise when used on the same node as a transformer.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // Properties are checked in declaration order and checking stops at the first one
                // that fails. The failing sub-result is returned as it is, not combined with
                // earlier successes, so callers see only the failure.
                IMatchResult Result;
                // Any other node type fails at once, and no property matcher runs.
                if (compound is TdSetSessionDotNotation) {
                    var castedNode = (TdSetSessionDotNotation)compound;
                    // This is the neutral starting result. Each property's successful result is
                    // folded into it with Combine, so the final result carries the contributions
                    // of every property.
                    Result = new MatchResult(true);
                    var PrevResult = SetSessionPropMatcher.MatchCompound(castedNode.SetSession);
                    if (!PrevResult.Success) return PrevResult;
                    Result = Result.Combine(PrevResult);
                    // NotationSequence is matched as an atom rather than a compound, so the
                    // subordinate matcher must accept atoms.
                    PrevResult = NotationSequencePropMatcher.MatchAtom(castedNode.NotationSequence);
                    if (!PrevResult.Success) return PrevResult;
                    Result = Result.Combine(PrevResult);
                } else { 
                    Result = MatchResult.Fail;
                }
                return Result;
            }

            /// <summary>
            /// Method <c>MultiMatchCompound</c> returns an iterator over the possible solutions
            /// emitted by the matcher. This method DOES NOT GENERATE a symbol table when
            /// the node at hand succeeds. Listener variables are not assigned. Ambiguities
            /// may arise when used on the same node as a transformer.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // This enumerates every combination of solutions. Each solution for SetSession
                // seeds the search over NotationSequence. For example, 2 SetSession solutions and
                // 3 NotationSequence solutions per seed give 6 results, yielded lazily in nested
                // order.
                IMatchResult Result = currBs;
                // When the node type differs, the sequence is empty rather than holding a failed
                // result.
                if (compound is TdSetSessionDotNotation) {
                    var castedNode = (TdSetSessionDotNotation)compound;
                    foreach (var setsessionpropmr in SetSessionPropMatcher.MultiMatchCompound(castedNode.SetSession, Result, ctxt)) {
                        // Result is reassigned to the outer solution before the inner search
                        // starts. Each inner enumeration therefore extends the current outer
                        // solution and never an inner result left over from an earlier pass.
                        Result = setsessionpropmr;
                        foreach (var notationsequencepropmr in NotationSequencePropMatcher.MultiMatchAtom(castedNode.NotationSequence, Result, ctxt)) {
                            Result = notationsequencepropmr;
                            yield return Result;
                        }
                    }
                }
            }

            /// <summary>
            /// Method <c>GenerateMatchinePattern</c> generates the corresponding
            /// Machine Pattern string for this matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // This writes "(TdSetSessionDotNotation _: ((@`_.SetSession`
                // :…)&(@`_.NotationSequence` :…)))". Properties are joined with "&" in the same
                // order Match checks them, and every "(" here is closed by one of the three
                // closing appends at the end.
                builder.Append(@"(");
                builder.Append(@"TdSetSessionDotNotation _");
                builder.Append(@": (");
                builder.Append(@"(");
                builder.Append(@"@`_.SetSession` :");
                SetSessionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.NotationSequence` :");
                NotationSequencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@")");
                builder.Append(@")");
            }
        }

        /// <summary>
        /// Class <c>TdSetSessionForIsolatedLoadingMatcher</c> models a matcher for <c>TdSetSessionForIsolatedLoading</c> elements.
        /// </summary>
         public class TdSetSessionForIsolatedLoadingMatcher : BaseTypeMatcher {

            /// <summary>
            /// Field <c>SetSessionPropMatcher</c> is a subordinate matcher for
            /// the <c>SetSession</c> property of the element type.
            /// <para><c>SetSession</c> property allows access to the element's
            /// <c>SetSession</c> sub-element</para>
            /// </summary>
            private IMatcher SetSessionPropMatcher;

            /// <summary>
            /// Field <c>NoPropMatcher</c> is a subordinate matcher for
            /// the <c>No</c> property of the element type.
            /// <para><c>No</c> property allows access to the element's
            /// <c>No</c> sub-element</para>
            /// </summary>
            private OptionMatcher NoPropMatcher;

            /// <summary>
            /// Field <c>ConcurrentPropMatcher</c> is a subordinate matcher for
            /// the <c>Concurrent</c> property of the element type.
            /// <para><c>Concurrent</c> property allows access to the element's
            /// <c>Concurrent</c> sub-element</para>
            /// </summary>
            private OptionMatcher ConcurrentPropMatcher;

            /// <summary>
            /// The constructor stores the subordinate matchers as given and does not check them for
            /// null.
            /// </summary>
            public TdSetSessionForIsolatedLoadingMatcher(IMatcher SetSessionPropMatcher, OptionMatcher NoPropMatcher, OptionMatcher ConcurrentPropMatcher) {
                this.SetSessionPropMatcher = SetSessionPropMatcher;
                this.NoPropMatcher = NoPropMatcher;
                this.ConcurrentPropMatcher = ConcurrentPropMatcher;
            }

            /// <summary>
            /// Method <c>Match</c> returns a success result if the node at hand is
            /// of type <c>TdSetSessionForIsolatedLoading</c> and its properties match
            /// with alphabet symbols. This method DOES NOT GENERATE a symbol table when
            /// the node at hand succeeds. Listener variables are not assigned. Ambiguities
            /// may arise when used on the same node as a transformer.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // Checking follows the order SetSession, then No, then Concurrent, and stops at
                // the first failing property.
                IMatchResult Result;
                if (compound is TdSetSessionForIsolatedLoading) {
                    var castedNode = (TdSetSessionForIsolatedLoading)compound;
                    Result = new MatchResult(true);
                    var PrevResult = SetSessionPropMatcher.MatchCompound(castedNode.SetSession);
                    if (!PrevResult.Success) return PrevResult;
                    Result = Result.Combine(PrevResult);
                    // This is the optional-property rule. A present value is matched only when the
                    // option matcher is Specified, and an absent value succeeds only when it is
                    // not Specified. Either mismatch fails. For example, No present with an
                    // unspecified matcher fails, and No absent with an unspecified matcher
                    // succeeds without calling any matcher.
                    if (castedNode.No.HasValue && NoPropMatcher.Specified) {
                        PrevResult = NoPropMatcher.Matcher.MatchAtom(castedNode.No.Value);
                    } else if (!castedNode.No.HasValue && !NoPropMatcher.Specified) {
                        // An absent value with an unspecified option counts as a success that adds
                        // nothing to the combined result.
                        PrevResult = new MatchResult(true);
                    } else {
                        PrevResult = MatchResult.Fail;
                    }
                    if (!PrevResult.Success) return PrevResult;
                    Result = Result.Combine(PrevResult);
                    // Concurrent follows the same presence and Specified rule as No.
                    if (castedNode.Concurrent.HasValue && ConcurrentPropMatcher.Specified) {
                        PrevResult = ConcurrentPropMatcher.Matcher.MatchAtom(castedNode.Concurrent.Value);
                    } else if (!castedNode.Concurrent.HasValue && !ConcurrentPropMatcher.Specified) {
                        PrevResult = new MatchResult(true);
                    } else {
                        PrevResult = MatchResult.Fail;
                    }
                    if (!PrevResult.Success) return PrevResult;
                    Result = Result.Combine(PrevResult);
                } else { 
                    Result = MatchResult.Fail;
                }
                return Result;
            }

            /// <summary>
            /// Method <c>MultiMatchCompound</c> returns an iterator over the possible solutions
            /// emitted by the matcher. This method DOES NOT GENERATE a symbol table when
            /// the node at hand succeeds. Listener variables are not assigned. Ambiguities
            /// may arise when used on the same node as a transformer.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // Solutions multiply across SetSession, No and Concurrent, each stage being seeded
                // with the current solution of the stage before it.
                IMatchResult Result = currBs;
                if (compound is TdSetSessionForIsolatedLoading) {
                    var castedNode = (TdSetSessionForIsolatedLoading)compound;
                    foreach (var setsessionpropmr in SetSessionPropMatcher.MultiMatchCompound(castedNode.SetSession, Result, ctxt)) {
                        Result = setsessionpropmr;
                        IEnumerable<IMatchResult> noPropMatcherMR;
                        // The presence and Specified rule from Match applies here too. A mismatch
                        // produces no solutions for this property instead of a failed result.
                        if (castedNode.No.HasValue && NoPropMatcher.Specified) {
                            noPropMatcherMR = NoPropMatcher.Matcher.MultiMatchAtom(castedNode.No.Value, Result, ctxt);
                        } else if (!castedNode.No.HasValue && !NoPropMatcher.Specified) {
                            // An absent value with an unspecified option passes the current
                            // solution through unchanged, as a single-element sequence, so the
                            // nesting still runs once.
                            noPropMatcherMR = MatchResult.SingleElementSequence(Result);
                        } else break;
                        foreach (var nopropmr in noPropMatcherMR) {
                            Result = nopropmr;
                            IEnumerable<IMatchResult> concurrentPropMatcherMR;
                            // Concurrent is resolved separately for each No solution, seeded with
                            // that solution.
                            if (castedNode.Concurrent.HasValue && ConcurrentPropMatcher.Specified) {
                                concurrentPropMatcherMR = ConcurrentPropMatcher.Matcher.MultiMatchAtom(castedNode.Concurrent.Value, Result, ctxt);
                            } else if (!castedNode.Concurrent.HasValue && !ConcurrentPropMatcher.Specified) {
                                concurrentPropMatcherMR = MatchResult.SingleElementSequence(Result);
                            } else yield break;
                            foreach (var concurrentpropmr in concurrentPropMatcherMR) {
                                Result = concurrentpropmr;
                                yield return Result;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Method <c>GenerateMatchinePattern</c> generates the corresponding
            /// Machine Pattern string for this matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // Pattern order is SetSession, No, Concurrent, matching the order in Match. The
                // option matchers write their own part whether or not they are Specified.
                builder.Append(@"(");
                builder.Append(@"TdSetSessionForIsolatedLoading _");
                builder.Append(@": (");
                builder.Append(@"(");
                builder.Append(@"@`_.SetSession` :");
                SetSessionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.No` :");
                NoPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.Concurrent` :");
                ConcurrentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@")");
                builder.Append(@")");
            }
        }

        /// <summary>
        /// Class <c>TdSetSessionFunctionTraceMatcher</c> models a matcher for <c>TdSetSessionFunctionTrace</c> elements.
        /// </summary>
         public class TdSetSessionFunctionTraceMatcher : BaseTypeMatcher {

            /// <summary>
            /// Field <c>SetSessionPropMatcher</c> is a subordinate matcher for
            /// the <c>SetSession</c> property of the element type.
            /// <para><c>SetSession</c> property allows access to the element's
            /// <c>SetSession</c> sub-element</para>
            /// </summary>
            private IMatcher SetSessionPropMatcher;

            /// <summary>
            /// Field <c>TraceOptionPropMatcher</c> is a subordinate matcher for
            /// the <c>TraceOption</c> property of the element type.
            /// <para><c>TraceOption</c> property allows access to the element's
            /// <c>TraceOption</c> sub-element</para>
            /// </summary>
            private IMatcher TraceOptionPropMatcher;

            /// <summary>
            /// The constructor stores both subordinate matchers and does not validate them.
            /// </summary>
            public TdSetSessionFunctionTraceMatcher(IMatcher SetSessionPropMatcher, IMatcher TraceOptionPropMatcher) {
                this.SetSessionPropMatcher = SetSessionPropMatcher;
                this.TraceOptionPropMatcher = TraceOptionPropMatcher;
            }

            /// <summary>
            /// Method <c>Match</c> returns a success result if the node at hand is
            /// of type <c>TdSetSessionFunctionTrace</c> and its properties match
            /// with alphabet symbols. This method DOES NOT GENERATE a symbol table when
            /// the node at hand succeeds. Listener variables are not assigned. Ambiguities
            /// may arise when used on the same node as a transformer.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // SetSession is checked before TraceOption, and the first failing sub-result is
                // returned as it is.
                IMatchResult Result;
                if (compound is TdSetSessionFunctionTrace) {
                    var castedNode = (TdSetSessionFunctionTrace)compound;
                    Result = new MatchResult(true);
                    var PrevResult = SetSessionPropMatcher.MatchCompound(castedNode.SetSession);
                    if (!PrevResult.Success) return PrevResult;
                    Result = Result.Combine(PrevResult);
                    // Unlike NotationSequence in the dot-notation matcher, TraceOption is matched
                    // as a compound.
                    PrevResult = TraceOptionPropMatcher.MatchCompound(castedNode.TraceOption);
                    if (!PrevResult.Success) return PrevResult;
                    Result = Result.Combine(PrevResult);
                } else { 
                    Result = MatchResult.Fail;
                }
                return Result;
            }

            /// <summary>
            /// Method <c>MultiMatchCompound</c> returns an iterator over the possible solutions
            /// emitted by the matcher. This method DOES NOT GENERATE a symbol table when
            /// the node at hand succeeds. Listener variables are not assigned. Ambiguities
            /// may arise when used on the same node as a transformer.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // Each SetSession solution seeds the TraceOption search, so the number of results
                // is the sum, over the SetSession solutions, of the TraceOption solutions found
                // for each.
                IMatchResult Result = currBs;
                if (compound is TdSetSessionFunctionTrace) {
                    var castedNode = (TdSetSessionFunctionTrace)compound;
                    foreach (var setsessionpropmr in SetSessionPropMatcher.MultiMatchCompound(castedNode.SetSession, Result, ctxt)) {
                        Result = setsessionpropmr;
                        foreach (var traceoptionpropmr in TraceOptionPropMatcher.MultiMatchCompound(castedNode.TraceOption, Result, ctxt)) {
                            Result = traceoptionpropmr;
                            yield return Result;
                        }
                    }
                }
            }

            /// <summary>
            /// Method <c>GenerateMatchinePattern</c> generates the corresponding
            /// Machine Pattern string for this matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // This writes "(TdSetSessionFunctionTrace _: ((@`_.SetSession`
                // :…)&(@`_.TraceOption` :…)))".
                builder.Append(@"(");
                builder.Append(@"TdSetSessionFunctionTrace _");
                builder.Append(@": (");
                builder.Append(@"(");
                builder.Append(@"@`_.SetSession` :");
                SetSessionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.TraceOption` :");
                TraceOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@")");
                builder.Append(@")");
            }
        }

        /// <summary>
        /// Class <c>TdSetTimeZoneMatcher</c> models a matcher for <c>TdSetTimeZone</c> elements.
        /// </summary>
         public class TdSetTimeZoneMatcher : BaseTypeMatcher {

            /// <summary>
            /// Field <c>TimeZoneValuePropMatcher</c> is a subordinate matcher for
            /// the <c>TimeZoneValue</c> property of the element type.
            /// <para><c>TimeZoneValue</c> property allows access to the element's
            /// <c>TimeZoneValue</c> sub-element</para>
            /// </summary>
            private IMatcher TimeZoneValuePropMatcher;

            public TdSetTimeZoneMatcher(IMatcher TimeZoneValuePropMatcher) {
                this.TimeZoneValuePropMatcher = TimeZoneValuePropMatcher;
            }

            /// <summary>
            /// Method <c>Match</c> returns a success result if the node at hand is
            /// of type <c>TdSetTimeZone</c> and its properties match
            /// with alphabet symbols. This method DOES NOT GENERATE a symbol table when
            /// the node at hand succeeds. Listener variables are not assigned. Ambiguities
            /// may arise when used on the same node as a transformer.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // With a single property, the result is either TimeZoneValue's own failure or the
                // neutral success combined with that property's result.
                IMatchResult Result;
                if (compound is TdSetTimeZone) {
                    var castedNode = (TdSetTimeZone)compound;
                    Result = new MatchResult(true);
                    var PrevResult = TimeZoneValuePropMatcher.MatchCompound(castedNode.TimeZoneValue);
                    if (!PrevResult.Success) return PrevResult;
                    Result = Result.Combine(PrevResult);
                } else { 
                    Result = MatchResult.Fail;
                }
                return Result;
            }

            /// <summary>
            /// Method <c>MultiMatchCompound</c> returns an iterator over the possible solutions
            /// emitted by the matcher. This method DOES NOT GENERATE a symbol table when
            /// the node at hand succeeds. Listener variables are not assigned. Ambiguities
            /// may arise when used on the same node as a transformer.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // The results are exactly TimeZoneValue's solutions, seeded with currBs. A
                // non-matching node type yields none.
                IMatchResult Result = currBs;
                if (compound is TdSetTimeZone) {
                    var castedNode = (TdSetTimeZone)compound;
                    foreach (var timezonevaluepropmr in TimeZoneValuePropMatcher.MultiMatchCompound(castedNode.TimeZoneValue, Result, ctxt)) {
                        Result = timezonevaluepropmr;
                        yield return Result;
                    }
                }
            }

            /// <summary>
            /// Method <c>GenerateMatchinePattern</c> generates the corresponding
            /// Machine Pattern string for this matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // This writes "(TdSetTimeZone _: ((@`_.TimeZoneValue` :…)))".
                builder.Append(@"(");
                builder.Append(@"TdSetTimeZone _");
                builder.Append(@": (");
                builder.Append(@"(");
                builder.Append(@"@`_.TimeZoneValue` :");
                TimeZoneValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@")");
                builder.Append(@")");
            }
        }

        /// <summary>
        /// Class <c>TdSetTimeZoneExprMatcher</c> models a matcher for <c>TdSetTimeZoneExpr</c> elements.
        /// </summary>
         public class TdSetTimeZoneExprMatcher : BaseTypeMatcher {

            /// <summary>
            /// Field <c>ExpressionPropMatcher</c> is a subordinate matcher for
            /// the <c>Expression</c> property of the element type.
            /// <para><c>Expression</c> property allows access to the element's
            /// <c>Expression</c> sub-element</para>
            /// </summary>
            private IMatcher ExpressionPropMatcher;

            public TdSetTimeZoneExprMatcher(IMatcher ExpressionPropMatcher) {
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }

            /// <summary>
            /// Method <c>Match</c> returns a success result if the node at hand is
            /// of type <c>TdSetTimeZoneExpr</c> and its properties match
            /// with alphabet symbols. This method DOES NOT GENERATE a symbol table when
            /// the node at hand succeeds. Listener variables are not assigned. Ambiguities
            /// may arise when used on the same node as a transformer.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // Expression is the only property checked, and it is matched as a compound.
                IMatchResult Result;
                if (compound is TdSetTimeZoneExpr) {
                    var castedNode = (TdSetTimeZoneExpr)compound;
                    Result = new MatchResult(true);
                    var PrevResult = ExpressionPropMatcher.MatchCompound(castedNode.Expression);
                    if (!PrevResult.Success) return PrevResult;
                    Result = Result.Combine(PrevResult);
                } else { 
                    Result = MatchResult.Fail;
                }
                return Result;
            }

            /// <summary>
            /// Method <c>MultiMatchCompound</c> returns an iterator over the possible solutions
            /// emitted by the matcher. This method DOES NOT GENERATE a symbol table when
            /// the node at hand succeeds. Listener variables are not assigned. Ambiguities
            /// may arise when used on the same node as a transformer.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // This passes through each Expression solution seeded with currBs, and yields
                // nothing for other node types.
                IMatchResult Result = currBs;
                if (compound is TdSetTimeZoneExpr) {
                    var castedNode = (TdSetTimeZoneExpr)compound;
                    foreach (var expressionpropmr in ExpressionPropMatcher.MultiMatchCompound(castedNode.Expression, Result, ctxt)) {
                        Result = expressionpropmr;
                        yield return Result;
                    }
                }
            }

            /// <summary>
            /// Method <c>GenerateMatchinePattern</c> generates the corresponding
            /// Machine Pattern string for this matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // This writes "(TdSetTimeZoneExpr _: ((@`_.Expression` :…)))".
                builder.Append(@"(");
                builder.Append(@"TdSetTimeZoneExpr _");
                builder.Append(@": (");
                builder.Append(@"(");
                builder.Append(@"@`_.Expression` :");
                ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@")");
                builder.Append(@")");
            }
        }

        /// <summary>
        /// Class <c>TdSetTimeZoneLocalMatcher</c> models a matcher for <c>TdSetTimeZoneLocal</c> elements.
        /// </summary>
         public class TdSetTimeZoneLocalMatcher : BaseTypeMatcher {

            /// <summary>
            /// There are no properties, so the node type alone decides the match.
            /// </summary>
            public TdSetTimeZoneLocalMatcher() {
            }

            /// <summary>
            /// Method <c>Match</c> returns a success result if the node at hand is
            /// of type <c>TdSetTimeZoneLocal</c> and its properties match
            /// with alphabet symbols. This method DOES NOT GENERATE a symbol table when
            /// the node at hand succeeds. Listener variables are not assigned. Ambiguities
            /// may arise when used on the same node as a transformer.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // Success depends only on the node type, and there is nothing to combine.
                IMatchResult Result;
                if (compound is TdSetTimeZoneLocal) {
                    var castedNode = (TdSetTimeZoneLocal)compound;
                    Result = new MatchResult(true);
                } else { 
                    Result = MatchResult.Fail;
                }
                return Result;
            }

            /// <summary>
            /// Method <c>MultiMatchCompound</c> returns an iterator over the possible solutions
            /// emitted by the matcher. This method DOES NOT GENERATE a symbol table when
            /// the node at hand succeeds. Listener variables are not assigned. Ambiguities
            /// may arise when used on the same node as a transformer.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // On a type match, currBs is yielded exactly once and unchanged. Otherwise the
                // sequence is empty.
                IMatchResult Result = currBs;
                if (compound is TdSetTimeZoneLocal) {
                    var castedNode = (TdSetTimeZoneLocal)compound;
                    yield return Result;
                } else yield break;
            }

            /// <summary>
            /// Method <c>GenerateMatchinePattern</c> generates the corresponding
            /// Machine Pattern string for this matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // With no properties, the pattern has no ": (...)" part. It is exactly
                // "(TdSetTimeZoneLocal _)".
                builder.Append(@"(");
                builder.Append(@"TdSetTimeZoneLocal _");
                builder.Append(@")");
            }
        }

        /// <summary>
        /// Class <c>TdSetTimeZoneStringMatcher</c> models a matcher for <c>TdSetTimeZoneString</c> elements.
        /// </summary>
         public class TdSetTimeZoneStringMatcher : BaseTypeMatcher {

            /// <summary>
            /// Field <c>SignPropMatcher</c> is a subordinate matcher for
            /// the <c>Sign</c> property of the element type.
            /// <para><c>Sign</c> property allows access to the element's
            /// <c>Sign</c> sub-element</para>
            /// </summary>
            private OptionMatcher SignPropMatcher;

            /// <summary>
            /// Field <c>TimeZoneStringPropMatcher</c> is a subordinate matcher for
            /// the <c>TimeZoneString</c> property of the element type.
            /// <para><c>TimeZoneString</c> property allows access to the element's
            /// <c>TimeZoneString</c> sub-element</para>
            /// </summary>
            private IMatcher TimeZoneStringPropMatcher;

            /// <summary>
            /// Sign is optional and wrapped in an OptionMatcher. TimeZoneString is required.
            /// </summary>
            public TdSetTimeZoneStringMatcher(OptionMatcher SignPropMatcher, IMatcher TimeZoneStringPropMatcher) {
                this.SignPropMatcher = SignPropMatcher;
                this.TimeZoneStringPropMatcher = TimeZoneStringPropMatcher;
            }

            /// <summary>
            /// Method <c>Match</c> returns a success result if the node at hand is
            /// of type <c>TdSetTimeZoneString</c> and its properties match
            /// with alphabet symbols. This method DOES NOT GENERATE a symbol table when
            /// the node at hand succeeds. Listener variables are not assigned. Ambiguities
            /// may arise when used on the same node as a transformer.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // Sign is checked before TimeZoneString, and checking stops at the first failure.
                IMatchResult Result;
                if (compound is TdSetTimeZoneString) {
                    var castedNode = (TdSetTimeZoneString)compound;
                    Result = new MatchResult(true);
                    IMatchResult PrevResult;
                    // A present Sign is matched only when the option is Specified, and an absent
                    // Sign succeeds only when it is not Specified. For example, a Sign present
                    // with an unspecified option fails before TimeZoneString is looked at.
                    if (castedNode.Sign.HasValue && SignPropMatcher.Specified) {
                        // The Sign value is matched as a compound, while TimeZoneString below is
                        // matched as an atom.
                        PrevResult = SignPropMatcher.Matcher.MatchCompound(castedNode.Sign.Value);
                    } else if (!castedNode.Sign.HasValue && !SignPropMatcher.Specified) {
                        PrevResult = new MatchResult(true);
                    } else {
                        PrevResult = MatchResult.Fail;
                    }
                    if (!PrevResult.Success) return PrevResult;
                    Result = Result.Combine(PrevResult);
                    PrevResult = TimeZoneStringPropMatcher.MatchAtom(castedNode.TimeZoneString);
                    if (!PrevResult.Success) return PrevResult;
                    Result = Result.Combine(PrevResult);
                } else { 
                    Result = MatchResult.Fail;
                }
                return Result;
            }

            /// <summary>
            /// Method <c>MultiMatchCompound</c> returns an iterator over the possible solutions
            /// emitted by the matcher. This method DOES NOT GENERATE a symbol table when
            /// the node at hand succeeds. Listener variables are not assigned. Ambiguities
            /// may arise when used on the same node as a transformer.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // Sign solutions seed the TimeZoneString search, and every combination is yielded.
                IMatchResult Result = currBs;
                if (compound is TdSetTimeZoneString) {
                    var castedNode = (TdSetTimeZoneString)compound;
                    IEnumerable<IMatchResult> signPropMatcherMR;
                    // A Sign presence or Specified mismatch ends the enumeration with no results.
                    if (castedNode.Sign.HasValue && SignPropMatcher.Specified) {
                        signPropMatcherMR = SignPropMatcher.Matcher.MultiMatchCompound(castedNode.Sign.Value, Result, ctxt);
                    } else if (!castedNode.Sign.HasValue && !SignPropMatcher.Specified) {
                        // An absent Sign with an unspecified option passes currBs through once, so
                        // the TimeZoneString search still runs.
                        signPropMatcherMR = MatchResult.SingleElementSequence(Result);
                    } else yield break;
                    foreach (var signpropmr in signPropMatcherMR) {
                        Result = signpropmr;
                        foreach (var timezonestringpropmr in TimeZoneStringPropMatcher.MultiMatchAtom(castedNode.TimeZoneString, Result, ctxt)) {
                            Result = timezonestringpropmr;
                            yield return Result;
                        }
                    }
                }
            }

            /// <summary>
            /// Method <c>GenerateMatchinePattern</c> generates the corresponding
            /// Machine Pattern string for this matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // This writes "(TdSetTimeZoneString _: ((@`_.Sign` :…)&(@`_.TimeZoneString`
                // :…)))". The Sign part is written even when the option is not Specified.
                builder.Append(@"(");
                builder.Append(@"TdSetTimeZoneString _");
                builder.Append(@": (");
                builder.Append(@"(");
                builder.Append(@"@`_.Sign` :");
                SignPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@"&");
                builder.Append(@"(");
                builder.Append(@"@`_.TimeZoneString` :");
                TimeZoneStringPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@")");
                builder.Append(@")");
            }
        }

        /// <summary>
        /// Class <c>TdSetTimeZoneUserMatcher</c> models a matcher for <c>TdSetTimeZoneUser</c> elements.
        /// </summary>
         public class TdSetTimeZoneUserMatcher : BaseTypeMatcher {

            /// <summary>
            /// There are no properties, so only the node type is tested.
            /// </summary>
            public TdSetTimeZoneUserMatcher() {
            }

            /// <summary>
            /// Method <c>Match</c> returns a success result if the node at hand is
            /// of type <c>TdSetTimeZoneUser</c> and its properties match
            /// with alphabet symbols. This method DOES NOT GENERATE a symbol table when
            /// the node at hand succeeds. Listener variables are not assigned. Ambiguities
            /// may arise when used on the same node as a transformer.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // Only the node type decides the result.
                IMatchResult Result;
                if (compound is TdSetTimeZoneUser) {
                    var castedNode = (TdSetTimeZoneUser)compound;
                    Result = new MatchResult(true);
                } else { 
                    Result = MatchResult.Fail;
                }
                return Result;
            }

            /// <summary>
            /// Method <c>MultiMatchCompound</c> returns an iterator over the possible solutions
            /// emitted by the matcher. This method DOES NOT GENERATE a symbol table when
            /// the node at hand succeeds. Listener variables are not assigned. Ambiguities
            /// may arise when used on the same node as a transformer.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // On a type match, this yields currBs exactly once and unchanged. Otherwise it
                // yields nothing.
                IMatchResult Result = currBs;
                if (compound is TdSetTimeZoneUser) {
                    var castedNode = (TdSetTimeZoneUser)compound;
                    yield return Result;
                } else yield break;
            }

            /// <summary>
            /// Method <c>GenerateMatchinePattern</c> generates the corresponding
            /// Machine Pattern string for this matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // The pattern is exactly "(TdSetTimeZoneUser _)".
                builder.Append(@"(");
                builder.Append(@"TdSetTimeZoneUser _");
                builder.Append(@")");
            }
        }

        /// <summary>
        /// Class <c>TdSSKeywordMatcher</c> models a matcher for <c>TdSSKeyword</c> elements.
        /// </summary>
         public class TdSSKeywordMatcher : BaseTypeMatcher {

            /// <summary>
            /// There are no properties, so only the node type is tested.
            /// </summary>
            public TdSSKeywordMatcher() {
            }

            /// <summary>
            /// Method <c>Match</c> returns a success result if the node at hand is
            /// of type <c>TdSSKeyword</c> and its properties match
            /// with alphabet symbols. This method DOES NOT GENERATE a symbol table when
            /// the node at hand succeeds. Listener variables are not assigned. Ambiguities
            /// may arise when used on the same node as a transformer.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // Only the node type decides the result.
                IMatchResult Result;
                if (compound is TdSSKeyword) {
                    var castedNode = (TdSSKeyword)compound;
                    Result = new MatchResult(true);
                } else { 
                    Result = MatchResult.Fail;
                }
                return Result;
            }

            /// <summary>
            /// Method <c>MultiMatchCompound</c> returns an iterator over the possible solutions
            /// emitted by the matcher. This method DOES NOT GENERATE a symbol table when
            /// the node at hand succeeds. Listener variables are not assigned. Ambiguities
            /// may arise when used on the same node as a transformer.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                // On a type match, this yields currBs exactly once and unchanged. Otherwise it
                // yields nothing.
                IMatchResult Result = currBs;
                if (compound is TdSSKeyword) {
                    var castedNode = (TdSSKeyword)compound;
                    yield return Result;
                } else yield break;
            }

            /// <summary>
            /// Method <c>GenerateMatchinePattern</c> generates the corresponding
            /// Machine Pattern string for this matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // The pattern is exactly "(TdSSKeyword _)".
                builder.Append(@"(");
                builder.Append(@"TdSSKeyword _");
                builder.Append(@")");
            }
        }

        /// <summary>
        /// Class <c>TdColumnNamesSequenceMatcher</c> models a matcher for <c>TdColumnNamesSequence</c> elements.
        /// </summary>
         public class TdColumnNamesSequenceMatcher : BaseTypeMatcher {

            /// <summary>
            /// Field <c>ColumnNamesPropMatcher</c> is a subordinate matcher for
            /// the <c>ColumnNames</c> property of the element type.
            /// <para><c>ColumnNames</c> property allows access to the element's
            /// <c>ColumnNames</c> sub-element</para>
            /// </summary>
            private ISeqMatcher<SqlExpr> ColumnNamesPropMatcher;

            /// <summary>
            /// The sequence matcher is typed on SqlExpr, so it handles the ColumnNames elements as
            /// SqlExpr items.
            /// </summary>
            public TdColumnNamesSequenceMatcher(ISeqMatcher<SqlExpr> ColumnNamesPropMatcher) {
                this.ColumnNamesPropMatcher = ColumnNamesPropMatcher;
            }

            /// <summary>
            /// Method <c>Match</c> returns a success result if the node at hand is
            /// of type <c>TdColumnNamesSequence</c> and its properties match
            /// with alphabet symbols. This method DOES NOT GENERATE a symbol table when
            /// the node at hand succeeds. Listener variables are not assigned. Ambiguities
            /// may arise when used on the same node as a transformer.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // The whole ColumnNames list is handed to the sequence matcher in a single call.
                IMatchResult Result;
                if (compound is TdColumnNamesSequence) {
                    var castedNode = (TdColumnNamesSequence)compound;
                    Result = new MatchResult(true);
                    // Matching starts at index 0, so the sequence pattern is applied from the
                    // first column name.
                    var PrevResult = ColumnNamesPropMatcher.Match(0, castedNode.ColumnNames);
                    if (!PrevResult.Success) return PrevResult;
                    Result = Result.Combine(PrevResult);
                } else { 
                    Result = MatchResult.Fail;
                }
                return Result;
            }

            /// <summary>
            /// Method <c>MultiMatchCompound</c> returns an iterator over the possible solutions
            /// emitted by the matcher. This method DOES NOT GENERATE a symbol table when
            /// the node at hand succeeds. Listener variables are not assigned. Ambiguities
            /// may arise when used on the same node as a transformer.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult Result = currBs;
                if (compound is TdColumnNamesSequence) {
                    var castedNode = (TdColumnNamesSequence)compound;
                    // The sequence matcher may find several ways to fit the list. Each of them is
                    // yielded, starting from index 0 and seeded with currBs.
                    foreach (var columnnamespropmr in ColumnNamesPropMatcher.MultiMatch(0, castedNode.ColumnNames, Result, ctxt)) {
                        Result = columnnamespropmr;
                        yield return Result;
                    }
                }
            }

            /// <summary>
            /// Method <c>GenerateMatchinePattern</c> generates the corresponding
            /// Machine Pattern string for this matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // This writes "(TdColumnNamesSequence _: ((@`_.ColumnNames` :…)))", and the
                // sequence matcher writes its own element pattern inside.
                builder.Append(@"(");
                builder.Append(@"TdColumnNamesSequence _");
                builder.Append(@": (");
                builder.Append(@"(");
                builder.Append(@"@`_.ColumnNames` :");
                ColumnNamesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@")");
                builder.Append(@")");
            }
        }

        /// <summary>
        /// Class <c>TdExpressionSequenceMatcher</c> models a matcher for <c>TdExpressionSequence</c> elements.
        /// </summary>
         public class TdExpressionSequenceMatcher : BaseTypeMatcher {

            /// <summary>
            /// Field <c>ExpressionsPropMatcher</c> is a subordinate matcher for
            /// the <c>Expressions</c> property of the element type.
            /// <para><c>Expressions</c> property allows access to the element's
            /// <c>Expressions</c> sub-element</para>
            /// </summary>
            private ISeqMatcher<SqlExpr> ExpressionsPropMatcher;

            /// <summary>
            /// The sequence matcher is typed on SqlExpr, matching the element type of Expressions.
            /// </summary>
            public TdExpressionSequenceMatcher(ISeqMatcher<SqlExpr> ExpressionsPropMatcher) {
                this.ExpressionsPropMatcher = ExpressionsPropMatcher;
            }

            /// <summary>
            /// Method <c>Match</c> returns a success result if the node at hand is
            /// of type <c>TdExpressionSequence</c> and its properties match
            /// with alphabet symbols. This method DOES NOT GENERATE a symbol table when
            /// the node at hand succeeds. Listener variables are not assigned. Ambiguities
            /// may arise when used on the same node as a transformer.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                // The whole Expressions list is handed to the sequence matcher in a single call.
                IMatchResult Result;
                if (compound is TdExpressionSequence) {
                    var castedNode = (TdExpressionSequence)compound;
                    Result = new MatchResult(true);
                    // Matching starts at index 0, the first expression in the list.
                    var PrevResult = ExpressionsPropMatcher.Match(0, castedNode.Expressions);
                    if (!PrevResult.Success) return PrevResult;
                    Result = Result.Combine(PrevResult);
                } else { 
                    Result = MatchResult.Fail;
                }
                return Result;
            }

            /// <summary>
            /// Method <c>MultiMatchCompound</c> returns an iterator over the possible solutions
            /// emitted by the matcher. This method DOES NOT GENERATE a symbol table when
            /// the node at hand succeeds. Listener variables are not assigned. Ambiguities
            /// may arise when used on the same node as a transformer.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult Result = currBs;
                if (compound is TdExpressionSequence) {
                    var castedNode = (TdExpressionSequence)compound;
                    // Every way the sequence matcher fits the list from index 0 is yielded, seeded
                    // with currBs.
                    foreach (var expressionspropmr in ExpressionsPropMatcher.MultiMatch(0, castedNode.Expressions, Result, ctxt)) {
                        Result = expressionspropmr;
                        yield return Result;
                    }
                }
            }

            /// <summary>
            /// Method <c>GenerateMatchinePattern</c> generates the corresponding
            /// Machine Pattern string for this matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                // This writes "(TdExpressionSequence _: ((@`_.Expressions` :…)))".
                builder.Append(@"(");
                builder.Append(@"TdExpressionSequence _");
                builder.Append(@": (");
                builder.Append(@"(");
                builder.Append(@"@`_.Expressions` :");
                ExpressionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(@")");
                builder.Append(@")");
                builder.Append(@")");
            }
        }

        /// <summary>
        /// Class <c>TdInsertColumnsSelectMatcher</c> models a matcher for <c>TdInsertColumnsSelect</c> elements.
        /// </summary>
         public partial class TdInsertColumnsSelectMatcher : BaseTypeMatcher {

            /// <summary>
            /// Field <c>ColumnNamesSequencePropMatcher</c> is a subordinate matcher for
            /// the <c>ColumnNamesSequence</c> property of the element type.
            /// <para><c>ColumnNamesSequence</c> property allows access to the element's
            /// <c>ColumnNamesSequence</c> sub-element</para>
            /// </summary>
            private OptionMatcher ColumnNamesSequencePropMatcher;

            /// <summary>
            /// Field <c>SelectPropMatcher</c> is a subordinate matcher for
            /// the <c>Select</c> property of the element type.
            /// <para><c>Select</c> property allows access to the element's
            /// <c>Select</c> sub-element</para>
            /// </summary>
            private IMatcher SelectPropMatcher;

            /// <summary>
            /// Field <c>LoggingErrorsPropMatcher</c> is a subordinate matcher for
            /// the <c>LoggingErrors</c> property of the element type.
            /// <para><c>LoggingErrors</c> property allows access to the element's
            /// <c>LoggingErrors</c> sub-element</para>
            /// </summary>
            private OptionMatcher LoggingErrorsPropMatcher;
        }
    }
}
