/*
 * Matchers for several script statement node types test a compound against a pattern built from
 * per-property sub-matchers, in three ways. Match first checks the runtime type, then checks the
 * properties in a fixed order, returning the first failing sub-result or else all sub-results
 * folded together with Combine. MultiMatchCompound takes an incoming binding state, passes it
 * through each property's sub-matcher in the same order as nested lazy loops, and yields each
 * binding that survives every property. GenerateMatchinePattern writes a parenthesised text form
 * of the same pattern into a StringBuilder, recursing into each sub-matcher. Optional properties
 * match only when the node's value and the sub-matcher agree on being present, choice properties
 * only when their Kind agrees, and required properties always go to their matcher.
 */
namespace Miberia.T12Data.Script.Ast.AMG
{
    using System.Collections.Immutable;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Matching;
    using System.Diagnostics.CodeAnalysis;

    public abstract partial class MatcherProcessor :
    Zenletia.Common.Tools.Matching.BaseMatcherProcessor 
    {
        public partial class TdsExitOnDelayMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Returns a single yes/no result with no incoming bindings: Point, then Set, then
            /// ExitOnDelayParameter are checked in that order, and checking stops at the first
            /// property that fails.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                // Any compound that is not a TdsExitOnDelay, including a subtype-unrelated node,
                // goes straight to the Fail branch at the end.
                if (compound is TdsExitOnDelay)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult innerResult;
                    var specCompound = (TdsExitOnDelay)compound;
                    // Seeds the accumulator with a successful result so that Combine always has a
                    // left operand, even before any property has been checked.
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Optional-property rule: a value present on the node and a specified
                    // sub-matcher delegates to that matcher, both absent counts as success, and
                    // any mix of present and absent fails.
                    if (specCompound.Point.HasValue && PointPropMatcher.Specified)
                    {
                        innerResult = PointPropMatcher.Matcher.MatchAtom(specCompound.Point.Value);
                    }
                    else if (!specCompound.Point.HasValue && !PointPropMatcher.Specified)
                    {
                        // The property is missing on the node and the pattern does not ask for it,
                        // so this step neither constrains nor binds anything.
                        innerResult =  new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        // Covers both mismatches: the node has a Point the pattern leaves
                        // unspecified, or the pattern specifies one the node lacks.
                        innerResult =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // Returning innerResult rather than result means a caller sees the failing
                    // sub-result itself and not the partial combination built so far.
                    if (!innerResult.Success)
                    {
                        return innerResult;
                    }
                    // Only successful sub-results reach Combine, so result carries the merged
                    // outcome of every property checked so far.
                    result = result.Combine(innerResult);
                    if (specCompound.Set.HasValue && SetPropMatcher.Specified)
                    {
                        innerResult = SetPropMatcher.Matcher.MatchAtom(specCompound.Set.Value);
                    }
                    else if (!specCompound.Set.HasValue && !SetPropMatcher.Specified)
                    {
                        innerResult =  new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        innerResult =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!innerResult.Success)
                    {
                        return innerResult;
                    }
                    result = result.Combine(innerResult);
                    // Choice-property rule: the node's alternative, given by Kind, must equal the
                    // alternative the sub-matcher was built for, otherwise the match fails without
                    // looking at the value.
                    if (specCompound.ExitOnDelayParameter.Kind == ExitOnDelayParameterPropMatcher.Kind)
                    {
                        // Kind 1 holds an atom in Value1 and Kind 2 holds a compound in Value2, so
                        // each alternative is sent to the matching MatchAtom or MatchCompound
                        // call.
                        if (specCompound.ExitOnDelayParameter.Kind == 1)
                        {
                            innerResult = ExitOnDelayParameterPropMatcher.Matcher.MatchAtom(specCompound.ExitOnDelayParameter.Value1);
                        }
                        else if (specCompound.ExitOnDelayParameter.Kind == 2)
                        {
                            innerResult = ExitOnDelayParameterPropMatcher.Matcher.MatchCompound(specCompound.ExitOnDelayParameter.Value2);
                        }
else 
                        {
                            // Reached when both sides agree on a Kind other than 1 or 2, for
                            // example 0; such a value is treated as a failure rather than a match.
                            innerResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
else 
                    {
                        innerResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!innerResult.Success)
                    {
                        return innerResult;
                    }
                    result = result.Combine(innerResult);
                }
else 
                {
                    // A wrong node type fails here; a node of the right type always returns from
                    // inside the branch above, either early on a failure or with the combined
                    // result.
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

              /// <summary>
              /// Lazy enumerator of every binding state that extends currBs and satisfies all three
              /// properties; if the compound is not a TdsExitOnDelay, nothing is yielded.
              /// </summary>
              public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
              {
                // temp_bs holds the binding state currently being extended; each nested loop
                // overwrites it with its own candidate before building the next property's
                // sequence.
                Zenletia.Common.Tools.Matching.IMatchResult temp_bs = currBs;
                if (compound is TdsExitOnDelay)
                {
var specCompound = (TdsExitOnDelay)compound;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resultsPointProp;
                    if (specCompound.Point.HasValue && PointPropMatcher.Specified)
                    {
                        resultsPointProp = PointPropMatcher.Matcher.MultiMatchAtom(specCompound.Point.Value, temp_bs, ctxt);
                    }
                    else if (!specCompound.Point.HasValue && !PointPropMatcher.Specified)
                    {
                        // With the property absent on both sides, the current binding is handed on
                        // through SingleElementSequence so the chain continues with temp_bs
                        // instead of stopping.
                        resultsPointProp = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(temp_bs);
                    }
else 
                    {
                        // A presence mismatch on the first property yields no bindings at all.
                        yield break;
                    }
                    // Depth-first search over candidates: if Point yields 2 bindings and Set
                    // yields 3 for each, the innermost step runs up to 6 times, and results come
                    // out in order, finishing the first Point candidate before the second.
                    foreach (var innerResult in resultsPointProp)
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resultsSetProp;
                        // Each Point candidate becomes the starting binding for the Set step, so
                        // bindings made by Point are visible when Set is matched.
                        temp_bs = innerResult;
                        if (specCompound.Set.HasValue && SetPropMatcher.Specified)
                        {
                            resultsSetProp = SetPropMatcher.Matcher.MultiMatchAtom(specCompound.Set.Value, temp_bs, ctxt);
                        }
                        else if (!specCompound.Set.HasValue && !SetPropMatcher.Specified)
                        {
                            resultsSetProp = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(temp_bs);
                        }
else 
                        {
                            // The presence test does not depend on the loop variable, so when it
                            // fails it fails on the first Point candidate; breaking the outer loop
                            // then ends the enumeration with nothing yielded.
                            break;
                        }
                        foreach (var innerResult2 in resultsSetProp)
                        {
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resultsExitOnDelayParameterProp;
                            temp_bs = innerResult2;
                            // Same Kind agreement rule as in Match, applied separately to every
                            // binding produced by the Set step.
                            if (specCompound.ExitOnDelayParameter.Kind == ExitOnDelayParameterPropMatcher.Kind)
                            {
                                if (specCompound.ExitOnDelayParameter.Kind == 1)
                                {
                                    // Kind 1 is matched as an atom and Kind 2 as a compound,
                                    // matching the way Match handles Value1 and Value2.
                                    resultsExitOnDelayParameterProp = ExitOnDelayParameterPropMatcher.Matcher.MultiMatchAtom(specCompound.ExitOnDelayParameter.Value1, temp_bs, ctxt);
                                }
                                else if (specCompound.ExitOnDelayParameter.Kind == 2)
                                {
                                    resultsExitOnDelayParameterProp = ExitOnDelayParameterPropMatcher.Matcher.MultiMatchCompound(specCompound.ExitOnDelayParameter.Value2, temp_bs, ctxt);
                                }
else 
                                {
                                    // An agreed Kind other than 1 or 2 ends the whole enumeration,
                                    // including any remaining Point and Set candidates.
                                    yield break;
                                }

                            }
else 
                            {
                                // A Kind mismatch also stops the enumeration, even if earlier
                                // candidates might otherwise have gone on to produce other
                                // bindings.
                                yield break;
                            }
                            foreach (var innerResult3 in resultsExitOnDelayParameterProp)
                            {
                                temp_bs = innerResult3;
                                // Only bindings that have passed all three properties are yielded,
                                // and each one carries the state built up through the whole chain.
                                yield return temp_bs;
                            }
                        }
                    }
                }
              }

            /// <summary>
            /// For sub-patterns written as P, S and E, the output is "(TdsExitOnDelay _:
            /// ((@`_.Point` :P)&amp;(@`_.Set` :S)&amp;(@`_.ExitOnDelayParameter` :E)))", with
            /// properties in the same order that Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsExitOnDelay _");
                // Opens the group that holds the conjunction of property clauses; one of the
                // closing parentheses at the end matches it.
                builder.Append(":" + " (");
                builder.Append("(");
                // Each property clause names its path on the bound node "_", then lets the
                // sub-matcher append its own pattern text right after the colon.
                builder.Append("@`_.Point` :");PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // "&" joins property clauses, which matches the rule that every property must
                // match.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Set` :");SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExitOnDelayParameter` :");ExitOnDelayParameterPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }
        /// <summary>
        /// Matches TdsExitOnDelayOnParameter nodes on one optional compound-valued property,
        /// OnParameters.
        /// </summary>
        public class TdsExitOnDelayOnParameterMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
              /// <summary>
              /// Holds whether the pattern specifies OnParameters and, if it does, the matcher to
              /// use for its value; it is used for both the presence test and the delegation.
              /// </summary>
              private Zenletia.Common.Tools.Matching.OptionMatcher OnParametersPropMatcher;
              /// <summary>
              /// The matcher keeps the OptionMatcher it is given and does not copy it, so later
              /// changes to that object also change how this matcher behaves.
              /// </summary>
              public TdsExitOnDelayOnParameterMatcher( Zenletia.Common.Tools.Matching.OptionMatcher OnParametersPropMatcher)
              {
                  this.OnParametersPropMatcher = OnParametersPropMatcher;
              }

            /// <summary>
            /// Unlike Point-style properties, OnParameters holds a compound, so a present value
            /// goes to MatchCompound rather than MatchAtom.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TdsExitOnDelayOnParameter)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult innerResult;
                    var specCompound = (TdsExitOnDelayOnParameter)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Present on the node and specified in the pattern: the sub-matcher decides;
                    // both absent: success; any other combination: Fail.
                    if (specCompound.OnParameters.HasValue && OnParametersPropMatcher.Specified)
                    {
innerResult = OnParametersPropMatcher.Matcher.MatchCompound(specCompound.OnParameters.Value);
                    }
                    else if (!specCompound.OnParameters.HasValue && !OnParametersPropMatcher.Specified)
                    {
                        innerResult =  new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
else 
                    {
                        innerResult =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!innerResult.Success)
                    {
                        // With a single property, returning the failed sub-result here and
                        // returning it after Combine are the only two ways out of this branch.
                        return innerResult;
                    }
                    result = result.Combine(innerResult);
                }
else 
                {
                    // Any other node type fails.
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

              /// <summary>
              /// Yields each binding from the OnParameters sub-matcher that extends currBs, or
              /// currBs itself when the property is absent on both sides; yields nothing for
              /// another node type or on a presence mismatch.
              /// </summary>
              public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
              {
var temp_bs = currBs;
                if (compound is TdsExitOnDelayOnParameter)
                {
var specCompound = (TdsExitOnDelayOnParameter)compound;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resultsOnParametersProp;
                    if (specCompound.OnParameters.HasValue && OnParametersPropMatcher.Specified)
                    {
                        resultsOnParametersProp = OnParametersPropMatcher.Matcher.MultiMatchCompound(specCompound.OnParameters.Value, temp_bs, ctxt);
                    }
                    else if (!specCompound.OnParameters.HasValue && !OnParametersPropMatcher.Specified)
                    {
                        resultsOnParametersProp = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(temp_bs);
                    }
else 
                    {
                        // A presence mismatch gives an empty sequence instead of a failure value,
                        // which is how this method reports no match.
                        yield break;
                    }
                    foreach (var innerResult in resultsOnParametersProp)
                    {
                        temp_bs = innerResult;
                        // Yields the bindings as they come from the sub-matcher's sequence, in the
                        // same order and without any filtering.
                        yield return temp_bs;
                    }
                }
              }

            /// <summary>
            /// Produces "(TdsExitOnDelayOnParameter _: ((@`_.OnParameters` :X)))", where X is
            /// whatever the OptionMatcher writes.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsExitOnDelayOnParameter _");
                builder.Append(":" + " (");
                builder.Append("(");
                builder.Append("@`_.OnParameters` :");OnParametersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }
        /// <summary>
        /// Matches TdsExitOrQuit nodes on an optional atom Point followed by an optional compound
        /// Argument.
        /// </summary>
        public class TdsExitOrQuitMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
              /// <summary>
              /// Point holds an atom on the node, so this matcher's inner matcher is reached
              /// through MatchAtom and MultiMatchAtom.
              /// </summary>
              private Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
              /// <summary>
              /// Argument holds a compound, so its inner matcher is reached through MatchCompound
              /// and MultiMatchCompound.
              /// </summary>
              private Zenletia.Common.Tools.Matching.OptionMatcher ArgumentPropMatcher;
              public TdsExitOrQuitMatcher( Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher,  Zenletia.Common.Tools.Matching.OptionMatcher ArgumentPropMatcher)
              {
                  this.PointPropMatcher = PointPropMatcher;
                  this.ArgumentPropMatcher = ArgumentPropMatcher;
              }

            /// <summary>
            /// Checks Point before Argument; a Point failure returns at once and Argument is never
            /// looked at.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TdsExitOrQuit)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult innerResult;
                    var specCompound = (TdsExitOrQuit)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    if (specCompound.Point.HasValue && PointPropMatcher.Specified)
                    {
                        innerResult = PointPropMatcher.Matcher.MatchAtom(specCompound.Point.Value);
                    }
                    else if (!specCompound.Point.HasValue && !PointPropMatcher.Specified)
                    {
                        innerResult =  new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        innerResult =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!innerResult.Success)
                    {
                        return innerResult;
                    }
                    result = result.Combine(innerResult);
                    // Same presence rule as for Point, but a present Argument is handed to
                    // MatchCompound because the value is itself a node.
                    if (specCompound.Argument.HasValue && ArgumentPropMatcher.Specified)
                    {
                        innerResult = ArgumentPropMatcher.Matcher.MatchCompound(specCompound.Argument.Value);
                    }
                    else if (!specCompound.Argument.HasValue && !ArgumentPropMatcher.Specified)
                    {
                        innerResult =  new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        innerResult =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!innerResult.Success)
                    {
                        return innerResult;
                    }
                    result = result.Combine(innerResult);
                }
else 
                {
                    // Any node that is not a TdsExitOrQuit fails.
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

              /// <summary>
              /// Nested lazy search: every Point binding is passed into the Argument sub-matcher,
              /// and each binding that results is yielded.
              /// </summary>
              public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
              {
                Zenletia.Common.Tools.Matching.IMatchResult temp_bs = currBs;
                if (compound is TdsExitOrQuit)
                {
var specCompound = (TdsExitOrQuit)compound;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resultsPointProp;
                    if (specCompound.Point.HasValue && PointPropMatcher.Specified)
                    {
                        resultsPointProp = PointPropMatcher.Matcher.MultiMatchAtom(specCompound.Point.Value, temp_bs, ctxt);
                    }
                    else if (!specCompound.Point.HasValue && !PointPropMatcher.Specified)
                    {
                        resultsPointProp = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(temp_bs);
                    }
else 
                    {
                        // Presence mismatch on Point: empty sequence.
                        yield break;
                    }
                    foreach (var innerResult in resultsPointProp)
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resultsArgumentProp;
                        temp_bs = innerResult;
                        if (specCompound.Argument.HasValue && ArgumentPropMatcher.Specified)
                        {
                            resultsArgumentProp = ArgumentPropMatcher.Matcher.MultiMatchCompound(specCompound.Argument.Value, temp_bs, ctxt);
                        }
                        else if (!specCompound.Argument.HasValue && !ArgumentPropMatcher.Specified)
                        {
                            resultsArgumentProp = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(temp_bs);
                        }
else 
                        {
                            // The Argument presence test is the same for every Point candidate, so
                            // a mismatch ends the enumeration on the first candidate with nothing
                            // yielded.
                            break;
                        }
                        foreach (var innerResult2 in resultsArgumentProp)
                        {
                            temp_bs = innerResult2;
                            // A yielded binding has passed both Point and Argument, starting from
                            // the Point candidate it came from.
                            yield return temp_bs;
                        }
                    }
                }
              }

            /// <summary>
            /// Writes "(TdsExitOrQuit _: ((@`_.Point` :P)&amp;(@`_.Argument` :A)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsExitOrQuit _");
                builder.Append(":" + " (");
                builder.Append("(");
                builder.Append("@`_.Point` :");PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Argument` :");ArgumentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }
        /// <summary>
        /// Matches TdsExitOrQuitArguments nodes on a single choice property, Arguments, which has
        /// no absent case.
        /// </summary>
        public class TdsExitOrQuitArgumentsMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
              /// <summary>
              /// Unlike the OptionMatcher fields, this ChoiceMatcher carries a Kind that picks one
              /// alternative of the property, together with the matcher for that alternative.
              /// </summary>
              private Zenletia.Common.Tools.Matching.ChoiceMatcher ArgumentsPropMatcher;
              public TdsExitOrQuitArgumentsMatcher( Zenletia.Common.Tools.Matching.ChoiceMatcher ArgumentsPropMatcher)
              {
                  this.ArgumentsPropMatcher = ArgumentsPropMatcher;
              }

            /// <summary>
            /// Result depends only on the node type and on Kind agreement plus the chosen
            /// alternative's sub-match.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TdsExitOrQuitArguments)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult innerResult;
                    var specCompound = (TdsExitOrQuitArguments)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // If the node's Kind differs from the pattern's, the value is never inspected.
                    if (specCompound.Arguments.Kind == ArgumentsPropMatcher.Kind)
                    {
                        // Here the mapping is the reverse of ExitOnDelayParameter: Kind 1 is a
                        // compound in Value1 and Kind 2 an atom in Value2.
                        if (specCompound.Arguments.Kind == 1)
                        {
                            innerResult = ArgumentsPropMatcher.Matcher.MatchCompound(specCompound.Arguments.Value1);
                        }
                        else if (specCompound.Arguments.Kind == 2)
                        {
                            innerResult = ArgumentsPropMatcher.Matcher.MatchAtom(specCompound.Arguments.Value2);
                        }
else 
                        {
                            // Agreement on a Kind outside 1 and 2 is a failure.
                            innerResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
else 
                    {
                        innerResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!innerResult.Success)
                    {
                        return innerResult;
                    }
                    result = result.Combine(innerResult);
                }
else 
                {
                    // Any other node type fails.
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

              /// <summary>
              /// Yields the bindings from the chosen alternative's sub-matcher, starting from
              /// currBs.
              /// </summary>
              public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
              {
                Zenletia.Common.Tools.Matching.IMatchResult temp_bs = currBs;
                if (compound is TdsExitOrQuitArguments)
                {
var specCompound = (TdsExitOrQuitArguments)compound;
                    // No else branch: a Kind mismatch skips the block and the method finishes with
                    // nothing yielded, just as a yield break would.
                    if (specCompound.Arguments.Kind == ArgumentsPropMatcher.Kind)
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resultsArgumentsProp;
                        if (specCompound.Arguments.Kind == 1)
                        {
                            resultsArgumentsProp = ArgumentsPropMatcher.Matcher.MultiMatchCompound(specCompound.Arguments.Value1, temp_bs, ctxt);
                        }
                        else if (specCompound.Arguments.Kind == 2)
                        {
                            resultsArgumentsProp = ArgumentsPropMatcher.Matcher.MultiMatchAtom(specCompound.Arguments.Value2, temp_bs, ctxt);
                        }
else 
                        {
                            // Agreed Kind outside 1 and 2 also yields nothing.
                            yield break;
                        }

                        foreach (var innerResult in resultsArgumentsProp)
                        {
                            temp_bs = innerResult;
                            yield return temp_bs;
                        }
                    }
                }
              }

            /// <summary>
            /// Writes "(TdsExitOrQuitArguments _: ((@`_.Arguments` :C)))", where C is the
            /// ChoiceMatcher's own text.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsExitOrQuitArguments _");
                builder.Append(":" + " (");
                builder.Append("(");
                builder.Append("@`_.Arguments` :");ArgumentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }
        /// <summary>
        /// Matches TdsExportData nodes on an optional atom Point and a required compound File.
        /// </summary>
        public class TdsExportDataMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
              private Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
              /// <summary>
              /// A plain IMatcher with no presence flag, because File is always given to it without
              /// a HasValue test.
              /// </summary>
              private Zenletia.Common.Tools.Matching.IMatcher FilePropMatcher;
              public TdsExportDataMatcher( Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher,  Zenletia.Common.Tools.Matching.IMatcher FilePropMatcher)
              {
                  this.PointPropMatcher = PointPropMatcher;
                  this.FilePropMatcher = FilePropMatcher;
              }

            /// <summary>
            /// Point follows the optional rule; File is then always matched, so a node passes only
            /// if the File matcher accepts its File.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TdsExportData)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult innerResult;
                    var specCompound = (TdsExportData)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    if (specCompound.Point.HasValue && PointPropMatcher.Specified)
                    {
                        innerResult = PointPropMatcher.Matcher.MatchAtom(specCompound.Point.Value);
                    }
                    else if (!specCompound.Point.HasValue && !PointPropMatcher.Specified)
                    {
                        innerResult =  new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        innerResult =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!innerResult.Success)
                    {
                        return innerResult;
                    }
                    result = result.Combine(innerResult);
// File is passed straight to the matcher with no presence check, so what happens when File is null
// depends on that matcher.
innerResult = FilePropMatcher.MatchCompound(specCompound.File);
                    if (!innerResult.Success)
                    {
                        return innerResult;
                    }
                    result = result.Combine(innerResult);
                }
else 
                {
                    // Any other node type fails.
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

              /// <summary>
              /// For each Point binding, every File binding that extends it is yielded.
              /// </summary>
              public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
              {
                Zenletia.Common.Tools.Matching.IMatchResult temp_bs = currBs;
                if (compound is TdsExportData)
                {
var specCompound = (TdsExportData)compound;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resultsPointProp;
                    if (specCompound.Point.HasValue && PointPropMatcher.Specified)
                    {
                        resultsPointProp = PointPropMatcher.Matcher.MultiMatchAtom(specCompound.Point.Value, temp_bs, ctxt);
                    }
                    else if (!specCompound.Point.HasValue && !PointPropMatcher.Specified)
                    {
                        resultsPointProp = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(temp_bs);
                    }
else 
                    {
                        // Presence mismatch on Point: empty sequence.
                        yield break;
                    }
                    foreach (var innerResult in resultsPointProp)
                    {
                        temp_bs = innerResult;
                        // The File sub-sequence is built inside the loop, so each Point candidate
                        // gets its own File search starting from that candidate's binding.
                        foreach (var innerResult2 in FilePropMatcher.MultiMatchCompound(specCompound.File, temp_bs, ctxt))
                        {
                            temp_bs = innerResult2;
                            yield return temp_bs;
                        }
                    }
                }
              }

            /// <summary>
            /// Writes "(TdsExportData _: ((@`_.Point` :P)&amp;(@`_.File` :F)))"; File's clause
            /// comes from the IMatcher directly, not through an OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsExportData _");
                builder.Append(":" + " (");
                builder.Append("(");
                builder.Append("@`_.Point` :");PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.File` :");FilePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }
        /// <summary>
        /// Matches TdsExportDif nodes on three optional atoms, Point, BomOrNoBom and Datalabels,
        /// followed by a required compound File.
        /// </summary>
        public class TdsExportDifMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
              private Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
              private Zenletia.Common.Tools.Matching.OptionMatcher BomOrNoBomPropMatcher;
              private Zenletia.Common.Tools.Matching.OptionMatcher DatalabelsPropMatcher;
              /// <summary>
              /// Required File matcher with no presence flag; it is called directly, as in
              /// TdsExportDataMatcher.
              /// </summary>
              private Zenletia.Common.Tools.Matching.IMatcher FilePropMatcher;
              public TdsExportDifMatcher( Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher,  Zenletia.Common.Tools.Matching.OptionMatcher BomOrNoBomPropMatcher,  Zenletia.Common.Tools.Matching.OptionMatcher DatalabelsPropMatcher,  Zenletia.Common.Tools.Matching.IMatcher FilePropMatcher)
              {
                  this.PointPropMatcher = PointPropMatcher;
                  this.BomOrNoBomPropMatcher = BomOrNoBomPropMatcher;
                  this.DatalabelsPropMatcher = DatalabelsPropMatcher;
                  this.FilePropMatcher = FilePropMatcher;
              }

            /// <summary>
            /// Properties are checked in the order Point, BomOrNoBom, Datalabels, File, and the
            /// first failure is returned at once.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TdsExportDif)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult innerResult;
                    var specCompound = (TdsExportDif)compound;
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    if (specCompound.Point.HasValue && PointPropMatcher.Specified)
                    {
                        innerResult = PointPropMatcher.Matcher.MatchAtom(specCompound.Point.Value);
                    }
                    else if (!specCompound.Point.HasValue && !PointPropMatcher.Specified)
                    {
                        innerResult =  new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        innerResult =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!innerResult.Success)
                    {
                        return innerResult;
                    }
                    result = result.Combine(innerResult);
                    if (specCompound.BomOrNoBom.HasValue && BomOrNoBomPropMatcher.Specified)
                    {
                        // BomOrNoBom is an atom, so a present value goes to MatchAtom.
                        innerResult = BomOrNoBomPropMatcher.Matcher.MatchAtom(specCompound.BomOrNoBom.Value);
                    }
                    else if (!specCompound.BomOrNoBom.HasValue && !BomOrNoBomPropMatcher.Specified)
                    {
                        innerResult =  new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        innerResult =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!innerResult.Success)
                    {
                        return innerResult;
                    }
                    result = result.Combine(innerResult);
                    if (specCompound.Datalabels.HasValue && DatalabelsPropMatcher.Specified)
                    {
                        // Datalabels uses the same optional rule: both present delegates, both
                        // absent succeeds, a mix fails.
                        innerResult = DatalabelsPropMatcher.Matcher.MatchAtom(specCompound.Datalabels.Value);
                    }
                    else if (!specCompound.Datalabels.HasValue && !DatalabelsPropMatcher.Specified)
                    {
                        innerResult =  new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        innerResult =  Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!innerResult.Success)
                    {
                        return innerResult;
                    }
                    result = result.Combine(innerResult);
// Reached only after the three optional properties have passed; File is always checked here.
innerResult = FilePropMatcher.MatchCompound(specCompound.File);
                    if (!innerResult.Success)
                    {
                        return innerResult;
                    }
                    result = result.Combine(innerResult);
                }
else 
                {
                    // Any other node type fails.
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }

              /// <summary>
              /// Four nested lazy loops: a binding from each property is passed to the next, and
              /// only bindings that also pass File are yielded, in depth-first order.
              /// </summary>
              public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
              {
                Zenletia.Common.Tools.Matching.IMatchResult temp_bs = currBs;
                if (compound is TdsExportDif)
                {
var specCompound = (TdsExportDif)compound;
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resultsPointProp;
                    if (specCompound.Point.HasValue && PointPropMatcher.Specified)
                    {
                        resultsPointProp = PointPropMatcher.Matcher.MultiMatchAtom(specCompound.Point.Value, temp_bs, ctxt);
                    }
                    else if (!specCompound.Point.HasValue && !PointPropMatcher.Specified)
                    {
                        resultsPointProp = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(temp_bs);
                    }
else 
                    {
                        // A Point presence mismatch yields nothing.
                        yield break;
                    }
                    foreach (var innerResult in resultsPointProp)
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resultsBomOrNoBomProp;
                        temp_bs = innerResult;
                        if (specCompound.BomOrNoBom.HasValue && BomOrNoBomPropMatcher.Specified)
                        {
                            resultsBomOrNoBomProp = BomOrNoBomPropMatcher.Matcher.MultiMatchAtom(specCompound.BomOrNoBom.Value, temp_bs, ctxt);
                        }
                        else if (!specCompound.BomOrNoBom.HasValue && !BomOrNoBomPropMatcher.Specified)
                        {
                            resultsBomOrNoBomProp = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(temp_bs);
                        }
else 
                        {
                            // A BomOrNoBom presence mismatch does not depend on the candidate, so
                            // breaking on the first Point candidate leaves the enumeration empty.
                            break;
                        }
                        foreach (var innerResult2 in resultsBomOrNoBomProp)
                        {
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> resultsDatalabelsProp;
                            temp_bs = innerResult2;
                            if (specCompound.Datalabels.HasValue && DatalabelsPropMatcher.Specified)
                            {
                                resultsDatalabelsProp = DatalabelsPropMatcher.Matcher.MultiMatchAtom(specCompound.Datalabels.Value, temp_bs, ctxt);
                            }
                            else if (!specCompound.Datalabels.HasValue && !DatalabelsPropMatcher.Specified)
                            {
                                resultsDatalabelsProp = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(temp_bs);
                            }
else 
                            {
                                // A Datalabels presence mismatch ends the whole enumeration at
                                // once.
                                yield break;
                            }
                            foreach (var innerResult3 in resultsDatalabelsProp)
                            {
                                temp_bs = innerResult3;
                                // For example, 1 Point binding, 2 BomOrNoBom bindings, 1
                                // Datalabels binding each and 2 File bindings each give up to 4
                                // yielded results.
                                foreach (var innerResult4 in FilePropMatcher.MultiMatchCompound(specCompound.File, temp_bs, ctxt))
                                {
                                    temp_bs = innerResult4;
                                    yield return temp_bs;
                                }
                            }
                        }
                    }
                }
              }

            /// <summary>
            /// Writes "(TdsExportDif _: ((@`_.Point` :P)&amp;(@`_.BomOrNoBom`
            /// :B)&amp;(@`_.Datalabels` :D)&amp;(@`_.File` :F)))", in the same property order that
            /// the matching code uses.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsExportDif _");
                builder.Append(":" + " (");
                builder.Append("(");
                builder.Append("@`_.Point` :");PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.BomOrNoBom` :");BomOrNoBomPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Datalabels` :");DatalabelsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.File` :");FilePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }
        public partial class TdsExportEjectMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
              /// <summary>
              /// Optional Point sub-matcher, kept alongside the Set and OnOrOff sub-matchers, which
              /// are also optional.
              /// </summary>
              private Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
              private Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher;
              private Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher;
              /// <summary>
              /// Stores the three OptionMatchers as given; each one decides both whether its
              /// property must be present and how a present value is matched.
              /// </summary>
              public TdsExportEjectMatcher( Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher,  Zenletia.Common.Tools.Matching.OptionMatcher SetPropMatcher,  Zenletia.Common.Tools.Matching.OptionMatcher OnOrOffPropMatcher)
              {
                  this.PointPropMatcher = PointPropMatcher;
                  this.SetPropMatcher = SetPropMatcher;
                  this.OnOrOffPropMatcher = OnOrOffPropMatcher;
              }

        }
    }
}
