/*
 * Defines pattern matchers for several SQL JSON syntax nodes: ON-behavior variants, the common
 * JSON API syntax, JSON arguments, and input and passing clauses. Each matcher is nested in
 * MatcherProcessor, derives from BaseTypeMatcher, and offers three views of one pattern. Match
 * tests a compound once and folds per-property results with Combine. MultiMatchCompound lazily
 * enumerates every binding state reached by threading the caller's state through each property
 * matcher in declaration order. GenerateMatchinePattern writes the same pattern as text. Optional
 * properties share one presence rule: the node's value and the matcher's Specified flag must both
 * be present or both absent, otherwise the match fails.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.AnsiSql.AST.AMG {

    public abstract partial class MatcherProcessor : BaseMatcherProcessor {

        public partial class SqlWithConditionalUnconditionalArrayMatcher : BaseTypeMatcher {

            /// <summary>
            /// Returns MatchResult.Fail when the compound is not a
            /// SqlWithConditionalUnconditionalArray. Otherwise it starts from a success and
            /// combines the ConKeyword result, then the Array result. The first failing partial is
            /// returned unchanged, so the caller gets that sub-result rather than the accumulated
            /// one.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound) is SqlWithConditionalUnconditionalArray) {
                    SqlWithConditionalUnconditionalArray obj = ((SqlWithConditionalUnconditionalArray)compound);
                    // Neutral starting success that each passing property result is folded into
                    // with Combine.
                    result = new MatchResult(true);
                    IMatchResult partial;
                    // match a property
                    if (((obj.ConKeyword.HasValue) && ConKeywordPropMatcher.Specified) || ((!(obj.ConKeyword.HasValue)) && (!ConKeywordPropMatcher.Specified))) {
                        if ((obj.ConKeyword.HasValue) && ConKeywordPropMatcher.Specified) {
                            // When both are present the keyword value is an atom, so it goes
                            // through MatchAtom rather than MatchCompound.
                            partial = ConKeywordPropMatcher.Matcher.MatchAtom((obj.ConKeyword.Value));
                        } else {
                            // When both are absent the property counts as a plain success and
                            // contributes no bindings of its own.
                            partial = new MatchResult(true);
                        }
                    } else {
                        partial = MatchResult.Fail;
                    }
                    // Stops at the first failure, so Array is never examined once ConKeyword has
                    // failed.
                    if (!partial.Success)
                        return partial;
                    result = result.Combine(partial);
                    // match a property
                    if (((obj.Array.HasValue) && ArrayPropMatcher.Specified) || ((!(obj.Array.HasValue)) && (!ArrayPropMatcher.Specified))) {
                        if ((obj.Array.HasValue) && ArrayPropMatcher.Specified) {
                            partial = ArrayPropMatcher.Matcher.MatchAtom((obj.Array.Value));
                        } else {
                            partial = new MatchResult(true);
                        }
                    } else {
                        partial = MatchResult.Fail;
                    }
                    if (!partial.Success)
                        return partial;
                    result = result.Combine(partial);
                } else {
                    return MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields every binding state produced by chaining ConKeyword, then Array, starting
            /// from currBs; a compound of another type yields nothing. Each ConKeyword result
            /// becomes the starting state for the Array matcher. The output is therefore the
            /// ConKeyword alternatives fanned out by their Array alternatives: for example, 2
            /// keyword bindings with one Array binding each yield 2 states.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult current = currBs;
                if ((compound) is SqlWithConditionalUnconditionalArray) {
                    SqlWithConditionalUnconditionalArray obj = ((SqlWithConditionalUnconditionalArray)compound);
                    IEnumerable<IMatchResult> partial;
                    // match a property
                    if (((obj.ConKeyword.HasValue) && ConKeywordPropMatcher.Specified) || ((!(obj.ConKeyword.HasValue)) && (!ConKeywordPropMatcher.Specified))) {
                        if ((obj.ConKeyword.HasValue) && ConKeywordPropMatcher.Specified) {
                            partial = ConKeywordPropMatcher.Matcher.MultiMatchAtom((obj.ConKeyword.Value), current, ctxt);
                        } else {
                            // When both sides are absent, the incoming state passes through
                            // unchanged as a one-element sequence, so the loop below still runs
                            // exactly once.
                            partial = MatchResult.SingleElementSequence(current);
                        }
                    } else {
                        // A presence mismatch on the first property ends the enumeration with no
                        // results.
                        yield break;
                    }
                    // Reassigning partial inside this loop does not disturb it, because foreach
                    // already holds the enumerator of the sequence it started with. The inner loop
                    // enumerates the newly assigned sequence.
                    foreach(var partialResult1 in partial) {
                        current = partialResult1;
                        // match a property
                        if (((obj.Array.HasValue) && ArrayPropMatcher.Specified) || ((!(obj.Array.HasValue)) && (!ArrayPropMatcher.Specified))) {
                            if ((obj.Array.HasValue) && ArrayPropMatcher.Specified) {
                                partial = ArrayPropMatcher.Matcher.MultiMatchAtom((obj.Array.Value), current, ctxt);
                            } else {
                                partial = MatchResult.SingleElementSequence(current);
                            }
                        } else {
                            // The Array presence check does not depend on current, so if it fails
                            // for one keyword binding it fails for all of them. break leaves the
                            // outer loop and the iterator ends with nothing yielded.
                            break;
                        }
                        foreach(var partialResult2 in partial) {
                            current = partialResult2;
                            // Results stream out as the caller pulls them, so later ConKeyword
                            // alternatives are only computed if the caller keeps enumerating.
                            yield return current;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the type name bound to _, then each property as @ and its path, a colon, and
            /// the sub-matcher's own pattern, with properties joined by &amp;. For example, if the
            /// two sub-matchers wrote A and B, the output is (SqlWithConditionalUnconditionalArray
            /// _: ((@`_.ConKeyword` :A)&amp;(@`_.Array` :B))).
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlWithConditionalUnconditionalArray _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ConKeyword` :");
                ConKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Array` :");
                ArrayPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlWithoutArray node by its single optional Array property.
        /// </summary>
        public class SqlWithoutArrayMatcher : BaseTypeMatcher {
            /// <summary>
            /// Carries the Array sub-matcher together with a Specified flag; a Specified of false
            /// means the pattern requires the node to have no Array.
            /// </summary>
            private OptionMatcher ArrayPropMatcher;

            public SqlWithoutArrayMatcher(OptionMatcher ArrayPropMatcher) {
                this.ArrayPropMatcher = ArrayPropMatcher;
            }

            /// <summary>
            /// Wrong type gives MatchResult.Fail. Otherwise the Array presence rule decides: both
            /// present delegates to MatchAtom, both absent succeeds, and a mismatch fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound) is SqlWithoutArray) {
                    SqlWithoutArray obj = ((SqlWithoutArray)compound);
                    result = new MatchResult(true);
                    IMatchResult partial;
                    // match a property
                    if (((obj.Array.HasValue) && ArrayPropMatcher.Specified) || ((!(obj.Array.HasValue)) && (!ArrayPropMatcher.Specified))) {
                        if ((obj.Array.HasValue) && ArrayPropMatcher.Specified) {
                            partial = ArrayPropMatcher.Matcher.MatchAtom((obj.Array.Value));
                        } else {
                            partial = new MatchResult(true);
                        }
                    } else {
                        partial = MatchResult.Fail;
                    }
                    if (!partial.Success)
                        return partial;
                    result = result.Combine(partial);
                } else {
                    return MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields the Array matcher's results started from currBs, or currBs itself once when
            /// Array is absent on both sides. It yields nothing on a presence mismatch or a wrong
            /// node type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult current = currBs;
                if ((compound) is SqlWithoutArray) {
                    SqlWithoutArray obj = ((SqlWithoutArray)compound);
                    IEnumerable<IMatchResult> partial;
                    // match a property
                    if (((obj.Array.HasValue) && ArrayPropMatcher.Specified) || ((!(obj.Array.HasValue)) && (!ArrayPropMatcher.Specified))) {
                        if ((obj.Array.HasValue) && ArrayPropMatcher.Specified) {
                            partial = ArrayPropMatcher.Matcher.MultiMatchAtom((obj.Array.Value), current, ctxt);
                        } else {
                            partial = MatchResult.SingleElementSequence(current);
                        }
                    } else {
                        yield break;
                    }
                    foreach(var partialResult1 in partial) {
                        current = partialResult1;
                        yield return current;
                    }
                }
            }

            /// <summary>
            /// Produces (SqlWithoutArray _: ((@`_.Array` :P))), where P is whatever the Array
            /// option matcher writes.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlWithoutArray _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Array` :");
                ArrayPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlDefaultExprBehavior by its required ValueExpression child.
        /// </summary>
        public class SqlDefaultExprBehaviorMatcher : BaseTypeMatcher {
            /// <summary>
            /// Applied to a contained compound rather than an atom, so it is called through
            /// MatchCompound and MultiMatchCompound.
            /// </summary>
            private IMatcher ValueExpressionPropMatcher;

            public SqlDefaultExprBehaviorMatcher(IMatcher ValueExpressionPropMatcher) {
                this.ValueExpressionPropMatcher = ValueExpressionPropMatcher;
            }

            /// <summary>
            /// ValueExpression is required, so there is no presence check. The child always goes to
            /// the sub-matcher, and that sub-matcher's failure becomes this matcher's result.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound) is SqlDefaultExprBehavior) {
                    SqlDefaultExprBehavior obj = ((SqlDefaultExprBehavior)compound);
                    result = new MatchResult(true);
                    IMatchResult partial;
                    // match a containment property
                    partial = ValueExpressionPropMatcher.MatchCompound((obj.ValueExpression));
                    if (!partial.Success)
                        return partial;
                    result = result.Combine(partial);
                } else {
                    return MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Forwards each binding state the ValueExpression matcher produces from currBs; if
            /// that matcher yields none, this one yields none.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult current = currBs;
                if ((compound) is SqlDefaultExprBehavior) {
                    SqlDefaultExprBehavior obj = ((SqlDefaultExprBehavior)compound);
                    IEnumerable<IMatchResult> partial;
                    // match a property
                    partial = ValueExpressionPropMatcher.MultiMatchCompound((obj.ValueExpression), current, ctxt);
                    foreach(var partialResult1 in partial) {
                        current = partialResult1;
                        yield return current;
                    }
                }
            }

            /// <summary>
            /// Produces (SqlDefaultExprBehavior _: ((@`_.ValueExpression` :P))), with P written by
            /// the child matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlDefaultExprBehavior _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ValueExpression` :");
                ValueExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SqlEmptyArrayBehavior nodes by type alone, since the pattern has no properties
        /// to check.
        /// </summary>
        public class SqlEmptyArrayBehaviorMatcher : BaseTypeMatcher {

            public SqlEmptyArrayBehaviorMatcher() { }

            /// <summary>
            /// Success depends only on the runtime type, so any SqlEmptyArrayBehavior instance
            /// matches and any other compound fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound) is SqlEmptyArrayBehavior) {
                    SqlEmptyArrayBehavior obj = ((SqlEmptyArrayBehavior)compound);
                    result = new MatchResult(true);
                } else {
                    return MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields currBs exactly once for a matching type, because nothing new is bound, and
            /// yields nothing otherwise.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult current = currBs;
                if ((compound) is SqlEmptyArrayBehavior) {
                    SqlEmptyArrayBehavior obj = ((SqlEmptyArrayBehavior)compound);
                    yield return current;
                } else {
                    yield break;
                }
            }

            /// <summary>
            /// A type-only pattern has no property list, so the text is just the type name and the
            /// bound variable in parentheses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlEmptyArrayBehavior _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for SqlEmptyBehavior; it follows the same single-check shape as the
        /// empty-array matcher above.
        /// </summary>
        public class SqlEmptyBehaviorMatcher : BaseTypeMatcher {

            public SqlEmptyBehaviorMatcher() { }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound) is SqlEmptyBehavior) {
                    SqlEmptyBehavior obj = ((SqlEmptyBehavior)compound);
                    result = new MatchResult(true);
                } else {
                    return MatchResult.Fail;
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult current = currBs;
                // A match passes the caller's state through untouched; a mismatch yields an empty
                // sequence, which prunes this branch of the caller's search.
                if ((compound) is SqlEmptyBehavior) {
                    SqlEmptyBehavior obj = ((SqlEmptyBehavior)compound);
                    yield return current;
                } else {
                    yield break;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlEmptyBehavior _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for SqlEmptyObjectBehavior nodes.
        /// </summary>
        public class SqlEmptyObjectBehaviorMatcher : BaseTypeMatcher {

            public SqlEmptyObjectBehaviorMatcher() { }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound) is SqlEmptyObjectBehavior) {
                    SqlEmptyObjectBehavior obj = ((SqlEmptyObjectBehavior)compound);
                    result = new MatchResult(true);
                } else {
                    return MatchResult.Fail;
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult current = currBs;
                if ((compound) is SqlEmptyObjectBehavior) {
                    SqlEmptyObjectBehavior obj = ((SqlEmptyObjectBehavior)compound);
                    yield return current;
                } else {
                    yield break;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlEmptyObjectBehavior _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Type-only matcher for SqlErrorBehavior nodes.
        /// </summary>
        public class SqlErrorBehaviorMatcher : BaseTypeMatcher {

            public SqlErrorBehaviorMatcher() { }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound) is SqlErrorBehavior) {
                    SqlErrorBehavior obj = ((SqlErrorBehavior)compound);
                    result = new MatchResult(true);
                } else {
                    return MatchResult.Fail;
                }
                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult current = currBs;
                // As with the other type-only matchers, exactly one state is yielded on success
                // and none on a type mismatch.
                if ((compound) is SqlErrorBehavior) {
                    SqlErrorBehavior obj = ((SqlErrorBehavior)compound);
                    yield return current;
                } else {
                    yield break;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlErrorBehavior _");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlJsonAPICommonSyntax by a required ContextItem, followed by four optional
        /// properties checked in a fixed order.
        /// </summary>
        public class SqlJsonAPICommonSyntaxMatcher : BaseTypeMatcher {
            /// <summary>
            /// The only required property; the other four fields are option matchers whose
            /// Specified flag feeds the presence rule.
            /// </summary>
            private IMatcher ContextItemPropMatcher;
            /// <summary>
            /// Comma holds an atom value and is matched with MatchAtom or MultiMatchAtom. The three
            /// optional properties after it hold compounds and go through the compound entry
            /// points.
            /// </summary>
            private OptionMatcher CommaPropMatcher;
            private OptionMatcher JsonPathSpecificationPropMatcher;
            private OptionMatcher AsJsonTablePathNamePropMatcher;
            private OptionMatcher PassingClausePropMatcher;

            public SqlJsonAPICommonSyntaxMatcher(IMatcher ContextItemPropMatcher, OptionMatcher CommaPropMatcher, OptionMatcher JsonPathSpecificationPropMatcher, OptionMatcher AsJsonTablePathNamePropMatcher, OptionMatcher PassingClausePropMatcher) {
                this.ContextItemPropMatcher = ContextItemPropMatcher;
                this.CommaPropMatcher = CommaPropMatcher;
                this.JsonPathSpecificationPropMatcher = JsonPathSpecificationPropMatcher;
                this.AsJsonTablePathNamePropMatcher = AsJsonTablePathNamePropMatcher;
                this.PassingClausePropMatcher = PassingClausePropMatcher;
            }

            /// <summary>
            /// Checks ContextItem, Comma, JsonPathSpecification, AsJsonTablePathName and
            /// PassingClause in that order and returns at the first failure. For example, suppose
            /// ContextItem matches, Comma is absent on both sides, and the node has a
            /// JsonPathSpecification but the pattern leaves it unspecified. Then the third check
            /// returns MatchResult.Fail, and the last two properties are never evaluated.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound) is SqlJsonAPICommonSyntax) {
                    SqlJsonAPICommonSyntax obj = ((SqlJsonAPICommonSyntax)compound);
                    result = new MatchResult(true);
                    IMatchResult partial;
                    // match a containment property
                    partial = ContextItemPropMatcher.MatchCompound((obj.ContextItem));
                    if (!partial.Success)
                        return partial;
                    result = result.Combine(partial);
                    // match a property
                    if (((obj.Comma.HasValue) && CommaPropMatcher.Specified) || ((!(obj.Comma.HasValue)) && (!CommaPropMatcher.Specified))) {
                        if ((obj.Comma.HasValue) && CommaPropMatcher.Specified) {
                            partial = CommaPropMatcher.Matcher.MatchAtom((obj.Comma.Value));
                        } else {
                            partial = new MatchResult(true);
                        }
                    } else {
                        partial = MatchResult.Fail;
                    }
                    if (!partial.Success)
                        return partial;
                    result = result.Combine(partial);
                    // match a potential sequence declaration-reference
                    if (((obj.JsonPathSpecification.HasValue) && JsonPathSpecificationPropMatcher.Specified) || ((!(obj.JsonPathSpecification.HasValue)) && (!JsonPathSpecificationPropMatcher.Specified))) {
                        if ((obj.JsonPathSpecification.HasValue) && JsonPathSpecificationPropMatcher.Specified) {
                            partial = JsonPathSpecificationPropMatcher.Matcher.MatchCompound((obj.JsonPathSpecification.Value));
                        } else {
                            partial = new MatchResult(true);
                        }
                    } else {
                        partial = MatchResult.Fail;
                    }
                    if (!partial.Success)
                        return partial;
                    result = result.Combine(partial);
                    // match a potential sequence declaration-reference
                    if (((obj.AsJsonTablePathName.HasValue) && AsJsonTablePathNamePropMatcher.Specified) || ((!(obj.AsJsonTablePathName.HasValue)) && (!AsJsonTablePathNamePropMatcher.Specified))) {
                        if ((obj.AsJsonTablePathName.HasValue) && AsJsonTablePathNamePropMatcher.Specified) {
                            partial = AsJsonTablePathNamePropMatcher.Matcher.MatchCompound((obj.AsJsonTablePathName.Value));
                        } else {
                            partial = new MatchResult(true);
                        }
                    } else {
                        partial = MatchResult.Fail;
                    }
                    if (!partial.Success)
                        return partial;
                    result = result.Combine(partial);
                    // match a potential sequence declaration-reference
                    if (((obj.PassingClause.HasValue) && PassingClausePropMatcher.Specified) || ((!(obj.PassingClause.HasValue)) && (!PassingClausePropMatcher.Specified))) {
                        if ((obj.PassingClause.HasValue) && PassingClausePropMatcher.Specified) {
                            partial = PassingClausePropMatcher.Matcher.MatchCompound((obj.PassingClause.Value));
                        } else {
                            partial = new MatchResult(true);
                        }
                    } else {
                        partial = MatchResult.Fail;
                    }
                    if (!partial.Success)
                        return partial;
                    result = result.Combine(partial);
                } else {
                    return MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Depth-first search over five nested loops. Each level takes a state from the level
            /// above and asks its property matcher for continuations, and only states that survive
            /// all five levels are yielded. Example: 2 ContextItem bindings, 1 Comma binding each,
            /// 3 JsonPathSpecification bindings each, and the last two absent on both sides give 2
            /// × 1 × 3 × 1 × 1 = 6 yielded states.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult current = currBs;
                if ((compound) is SqlJsonAPICommonSyntax) {
                    SqlJsonAPICommonSyntax obj = ((SqlJsonAPICommonSyntax)compound);
                    IEnumerable<IMatchResult> partial;
                    // match a property
                    partial = ContextItemPropMatcher.MultiMatchCompound((obj.ContextItem), current, ctxt);
                    foreach(var partialResult1 in partial) {
                        current = partialResult1;
                        // match a property
                        if (((obj.Comma.HasValue) && CommaPropMatcher.Specified) || ((!(obj.Comma.HasValue)) && (!CommaPropMatcher.Specified))) {
                            if ((obj.Comma.HasValue) && CommaPropMatcher.Specified) {
                                partial = CommaPropMatcher.Matcher.MultiMatchAtom((obj.Comma.Value), current, ctxt);
                            } else {
                                partial = MatchResult.SingleElementSequence(current);
                            }
                        } else {
                            // Comma's presence check is independent of the current state, so a
                            // mismatch here would repeat for every ContextItem binding. break
                            // leaves the outer loop and ends enumeration, the same outcome as the
                            // yield break statements below.
                            break;
                        }
                        foreach(var partialResult2 in partial) {
                            current = partialResult2;
                            // match a sequence declaration-reference
                            if (((obj.JsonPathSpecification.HasValue) && JsonPathSpecificationPropMatcher.Specified) || ((!(obj.JsonPathSpecification.HasValue)) && (!JsonPathSpecificationPropMatcher.Specified))) {
                                if ((obj.JsonPathSpecification.HasValue) && JsonPathSpecificationPropMatcher.Specified) {
                                    partial = JsonPathSpecificationPropMatcher.Matcher.MultiMatchCompound((obj.JsonPathSpecification.Value), current, ctxt);
                                } else {
                                    partial = MatchResult.SingleElementSequence(current);
                                }
                            } else {
                                // Ends the whole iterator, not just this loop, so no further
                                // ContextItem or Comma alternatives are tried. Because the check
                                // ignores current, none of those alternatives could pass it
                                // anyway.
                                yield break;
                            }
                            foreach(var partialResult3 in partial) {
                                current = partialResult3;
                                // match a sequence declaration-reference
                                if (((obj.AsJsonTablePathName.HasValue) && AsJsonTablePathNamePropMatcher.Specified) || ((!(obj.AsJsonTablePathName.HasValue)) && (!AsJsonTablePathNamePropMatcher.Specified))) {
                                    if ((obj.AsJsonTablePathName.HasValue) && AsJsonTablePathNamePropMatcher.Specified) {
                                        partial = AsJsonTablePathNamePropMatcher.Matcher.MultiMatchCompound((obj.AsJsonTablePathName.Value), current, ctxt);
                                    } else {
                                        // Absent on both sides: the state found so far flows
                                        // unchanged into the PassingClause level.
                                        partial = MatchResult.SingleElementSequence(current);
                                    }
                                } else {
                                    yield break;
                                }
                                foreach(var partialResult4 in partial) {
                                    current = partialResult4;
                                    // match a sequence declaration-reference
                                    if (((obj.PassingClause.HasValue) && PassingClausePropMatcher.Specified) || ((!(obj.PassingClause.HasValue)) && (!PassingClausePropMatcher.Specified))) {
                                        if ((obj.PassingClause.HasValue) && PassingClausePropMatcher.Specified) {
                                            partial = PassingClausePropMatcher.Matcher.MultiMatchCompound((obj.PassingClause.Value), current, ctxt);
                                        } else {
                                            // Pass-through for the innermost level, so a pattern
                                            // with no passing clause still yields the state
                                            // reached after AsJsonTablePathName.
                                            partial = MatchResult.SingleElementSequence(current);
                                        }
                                    } else {
                                        yield break;
                                    }
                                    foreach(var partialResult5 in partial) {
                                        current = partialResult5;
                                        // A state is only yielded after all five properties have
                                        // accepted it in sequence.
                                        yield return current;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Emits the five properties in the order the matchers check them, joined with &amp;,
            /// with each property's text delegated to its own sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlJsonAPICommonSyntax _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ContextItem` :");
                ContextItemPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Comma` :");
                CommaPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.JsonPathSpecification` :");
                JsonPathSpecificationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AsJsonTablePathName` :");
                AsJsonTablePathNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PassingClause` :");
                PassingClausePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a SqlJsonArgument by two required children, ValueExpression then Identifier.
        /// </summary>
        public class SqlJsonArgumentMatcher : BaseTypeMatcher {
            private IMatcher ValueExpressionPropMatcher;
            private IMatcher IdentifierPropMatcher;

            public SqlJsonArgumentMatcher(IMatcher ValueExpressionPropMatcher, IMatcher IdentifierPropMatcher) {
                this.ValueExpressionPropMatcher = ValueExpressionPropMatcher;
                this.IdentifierPropMatcher = IdentifierPropMatcher;
            }

            /// <summary>
            /// No optional properties here, so there are no presence checks. Both children go to
            /// their sub-matchers, and the first failure is returned as is.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound) is SqlJsonArgument) {
                    SqlJsonArgument obj = ((SqlJsonArgument)compound);
                    result = new MatchResult(true);
                    IMatchResult partial;
                    // match a containment property
                    partial = ValueExpressionPropMatcher.MatchCompound((obj.ValueExpression));
                    if (!partial.Success)
                        return partial;
                    result = result.Combine(partial);
                    // match a containment property
                    partial = IdentifierPropMatcher.MatchCompound((obj.Identifier));
                    if (!partial.Success)
                        return partial;
                    result = result.Combine(partial);
                } else {
                    return MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Chains the two required children: each ValueExpression binding seeds the Identifier
            /// matcher. For example, 2 ValueExpression bindings with 2 Identifier bindings each
            /// give 4 yielded states, and zero bindings at either level yield nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult current = currBs;
                if ((compound) is SqlJsonArgument) {
                    SqlJsonArgument obj = ((SqlJsonArgument)compound);
                    IEnumerable<IMatchResult> partial;
                    // match a property
                    partial = ValueExpressionPropMatcher.MultiMatchCompound((obj.ValueExpression), current, ctxt);
                    foreach(var partialResult1 in partial) {
                        current = partialResult1;
                        // match a property
                        partial = IdentifierPropMatcher.MultiMatchCompound((obj.Identifier), current, ctxt);
                        foreach(var partialResult2 in partial) {
                            current = partialResult2;
                            yield return current;
                        }
                    }
                }
            }

            /// <summary>
            /// Produces (SqlJsonArgument _: ((@`_.ValueExpression` :A)&amp;(@`_.Identifier` :B))),
            /// with A and B written by the child matchers.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlJsonArgument _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ValueExpression` :");
                ValueExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Identifier` :");
                IdentifierPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches SqlJsonInputClause nodes by type alone; no properties are inspected.
        /// </summary>
        public class SqlJsonInputClauseMatcher : BaseTypeMatcher {

            public SqlJsonInputClauseMatcher() { }

            public override IMatchResult Match(ICompound compound) {
                IMatchResult result;
                if ((compound) is SqlJsonInputClause) {
                    SqlJsonInputClause obj = ((SqlJsonInputClause)compound);
                    result = new MatchResult(true);
                } else {
                    return MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Yields currBs once for a SqlJsonInputClause and nothing for any other compound.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult current = currBs;
                if ((compound) is SqlJsonInputClause) {
                    SqlJsonInputClause obj = ((SqlJsonInputClause)compound);
                    yield return current;
                } else {
                    yield break;
                }
            }

            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("SqlJsonInputClause _");
                builder.Append(")");
            }
        }

        public partial class SqlJsonPassingClauseMatcher : BaseTypeMatcher {
            /// <summary>
            /// Sequence matcher for the Arguments list; its generic parameter ties it to
            /// SqlJsonArgument elements.
            /// </summary>
            private ISeqMatcher<SqlJsonArgument> ArgumentsPropMatcher;

            /// <summary>
            /// Only stores the arguments matcher; it performs no checks on it.
            /// </summary>
            public SqlJsonPassingClauseMatcher(ISeqMatcher<SqlJsonArgument> ArgumentsPropMatcher) {
                this.ArgumentsPropMatcher = ArgumentsPropMatcher;
            }
        }
    }
}
