/*
 * Matches parsed script statements of six node kinds against pattern matchers, one property at a
 * time. Each matcher class keeps one sub-matcher per node property. A property that may be absent
 * is paired with an OptionMatcher, and its Specified flag must agree with the property's HasValue.
 * Match visits the properties in a fixed order, folds each success into one result with Combine,
 * and returns the first failure it meets. MultiMatchCompound walks the same properties lazily,
 * passing a running result through nested loops and yielding every combination the sub-matchers
 * allow. GenerateMatchinePattern writes a text pattern that lists the same properties in the same
 * order.
 */
namespace Miberia.T12Data.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class TdsHeadingMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Gives a single yes/no answer for a TdsHeading. It checks Point, Set, HeadingOrHead
            /// and Argument in that order, and each step can stop the whole match. A success is the
            /// Combine of a fresh success with every property's result. A failure is the first
            /// failing property's own result, so anything gathered from earlier properties is
            /// dropped.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                // The type test comes first because every property read below needs the cast. Any
                // other compound, including one of a related statement type, falls through to the
                // Fail branch.
                if (compound is TdsHeading)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult rest;
                    TdsHeading TdsHeadingCompound = ((TdsHeading)(compound));
                    // Starts as a plain success, so Combine has something to fold each property's
                    // result into. With no property work at all, this is what the method would
                    // return.
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Presence rule for an optional property: it passes this gate only when the
                    // node has a Point and the OptionMatcher is Specified, or when neither is
                    // true. For example, a heading with a Point checked against an unspecified
                    // PointPropMatcher goes straight to Fail, and Set, HeadingOrHead and Argument
                    // are never looked at.
                    if (((TdsHeadingCompound.Point.HasValue && this.PointPropMatcher.Specified) 
                                || (!(TdsHeadingCompound.Point.HasValue) 
                                && (this.PointPropMatcher.Specified == false))))
                    {
                        if ((TdsHeadingCompound.Point.HasValue && this.PointPropMatcher.Specified))
                        {
                            // Point is an atom-valued property, so its inner matcher is asked
                            // through MatchAtom with the unwrapped value rather than through
                            // MatchCompound.
                            rest = this.PointPropMatcher.Matcher.MatchAtom(TdsHeadingCompound.Point.Value);
                        }
                        else if ((!(TdsHeadingCompound.Point.HasValue) 
                                    && (this.PointPropMatcher.Specified == false)))
                        {
                            // A missing Point against an unspecified matcher counts as agreement.
                            // It contributes a bare success and inspects nothing.
                            rest = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    else
                    {
                        // Reached when presence and Specified disagree, in either direction: a
                        // value is present but no matcher is given, or a matcher is given but the
                        // node has no value.
                        rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // Stops at the first failing property and hands back that property's own
                    // result instead of the combined one. Later properties are never matched,
                    // which keeps their sub-matchers from running on a node that has already
                    // failed.
                    if ((rest.Success == false))
                    {
                        return rest;
                    }
                    // Folds the Point outcome into the running result before Set is examined, so
                    // the final result reflects the properties in declaration order.
                    result = result.Combine(rest);
                    // Set follows the same presence rule as Point. A Set present on only one side
                    // fails here, even if Point matched.
                    if (((TdsHeadingCompound.Set.HasValue && this.SetPropMatcher.Specified) 
                                || (!(TdsHeadingCompound.Set.HasValue) 
                                && (this.SetPropMatcher.Specified == false))))
                    {
                        if ((TdsHeadingCompound.Set.HasValue && this.SetPropMatcher.Specified))
                        {
                            // Set, like Point, is an atom value and is matched with MatchAtom.
                            rest = this.SetPropMatcher.Matcher.MatchAtom(TdsHeadingCompound.Set.Value);
                        }
                        else if ((!(TdsHeadingCompound.Set.HasValue) 
                                    && (this.SetPropMatcher.Specified == false)))
                        {
                            rest = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    else
                    {
                        rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if ((rest.Success == false))
                    {
                        return rest;
                    }
                    result = result.Combine(rest);
                    // HeadingOrHead has no presence gate. The field is a plain matcher, so the
                    // property is treated as always there and is passed straight to MatchAtom.
                    rest = this.HeadingOrHeadPropMatcher.MatchAtom(TdsHeadingCompound.HeadingOrHead);
                    if ((rest.Success == false))
                    {
                        return rest;
                    }
                    result = result.Combine(rest);
                    // Argument is optional under the same rule, but its value is a compound node.
                    // The inner matcher is therefore called with MatchCompound, which lets
                    // patterns reach into the argument's own structure.
                    if (((TdsHeadingCompound.Argument.HasValue && this.ArgumentPropMatcher.Specified) 
                                || (!(TdsHeadingCompound.Argument.HasValue) 
                                && (this.ArgumentPropMatcher.Specified == false))))
                    {
                        if ((TdsHeadingCompound.Argument.HasValue && this.ArgumentPropMatcher.Specified))
                        {
                            // Only this branch descends into a child node. An argument that fails
                            // its nested pattern makes the whole heading fail at the check that
                            // follows.
                            rest = this.ArgumentPropMatcher.Matcher.MatchCompound(TdsHeadingCompound.Argument.Value);
                        }
                        else if ((!(TdsHeadingCompound.Argument.HasValue) 
                                    && (this.ArgumentPropMatcher.Specified == false)))
                        {
                            rest = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    else
                    {
                        rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if ((rest.Success == false))
                    {
                        return rest;
                    }
                    result = result.Combine(rest);
                }
                else
                {
                    // A node of any other type is not a heading and fails without any property
                    // being examined.
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                // On success this is the accumulated Combine of all four property results.
                // Failures never reach this line, because they return early.
                return result;
            }
            
            /// <summary>
            /// Lazy, multi-result counterpart of Match. It starts from the caller's currBs and
            /// yields one result for each way all four properties can match together. The nesting
            /// order is Point, then Set, then HeadingOrHead, then Argument, so results come out
            /// grouped by the Point alternative first. For example, 2 Point results, 1 Set result,
            /// 3 HeadingOrHead results and 1 Argument result yield 6 results. A non-heading node,
            /// or any failing property, yields nothing.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // bs is the result being carried forward. Each nested call receives the value bs
                // had when the call was made, so each alternative is extended from the result it
                // came from.
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                // Without this type test the iterator ends at once and produces an empty sequence.
                // Callers treat that as no match, not as an error.
                if (compound is TdsHeading)
                {
                    TdsHeading TdsHeadingCompound = ((TdsHeading)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> rest;
                    // Same presence rule as in Match. Here a disagreement ends the enumeration
                    // instead of returning a Fail result.
                    if (((TdsHeadingCompound.Point.HasValue && this.PointPropMatcher.Specified) 
                                || (!(TdsHeadingCompound.Point.HasValue) 
                                && (this.PointPropMatcher.Specified == false))))
                    {
                        if ((TdsHeadingCompound.Point.HasValue && this.PointPropMatcher.Specified))
                        {
                            // The inner matcher may return zero, one or several results for the
                            // Point atom, and each of them becomes a separate branch below.
                            rest = this.PointPropMatcher.Matcher.MultiMatchAtom(TdsHeadingCompound.Point.Value, bs, ctxt);
                        }
                        else if ((!(TdsHeadingCompound.Point.HasValue) 
                                    && (this.PointPropMatcher.Specified == false)))
                        {
                            // With nothing to match, the incoming bs is wrapped as a one-item
                            // sequence, so the loop below runs exactly once and carries currBs
                            // forward unchanged.
                            rest = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            yield break;
                        }
                    }
                    else
                    {
                        // yield break on a presence mismatch gives the caller an empty sequence,
                        // which is the multi-match form of Fail.
                        yield break;
                    }
                    // Each Point alternative is extended on its own. An empty rest means the loop
                    // never runs and the method yields nothing.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult rest1 in rest)
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> rest2;
                        // Resets bs to this Point alternative. The inner loops overwrote bs during
                        // the previous alternative, so without this reset the next branch would
                        // start from a stale result.
                        bs = rest1;
                        // The Set presence check sits inside the loop but does not depend on
                        // rest1, so it gives the same outcome on every pass.
                        if (((TdsHeadingCompound.Set.HasValue && this.SetPropMatcher.Specified) 
                                    || (!(TdsHeadingCompound.Set.HasValue) 
                                    && (this.SetPropMatcher.Specified == false))))
                        {
                            if ((TdsHeadingCompound.Set.HasValue && this.SetPropMatcher.Specified))
                            {
                                // Set is matched from the bs produced by the current Point
                                // alternative. Each Set result therefore already includes what
                                // Point contributed.
                                rest2 = this.SetPropMatcher.Matcher.MultiMatchAtom(TdsHeadingCompound.Set.Value, bs, ctxt);
                            }
                            else if ((!(TdsHeadingCompound.Set.HasValue) 
                                        && (this.SetPropMatcher.Specified == false)))
                            {
                                rest2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // break leaves the Point loop, and because nothing follows that
                                // loop the iterator ends. The check fails on the first pass,
                                // before anything has been yielded, so the caller sees an empty
                                // sequence.
                                break;
                            }
                        }
                        else
                        {
                            // Same exit as the branch above, for a Set that is present without a
                            // matcher or specified but missing.
                            break;
                        }
                        // Each Set alternative becomes the starting point for HeadingOrHead.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult rest3 in rest2)
                        {
                            // Resets bs for the same reason as in the Point loop: later loops
                            // change it.
                            bs = rest3;
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> rest4;
                            // HeadingOrHead is always matched, with no presence check, and each
                            // alternative it returns is extended independently.
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult rest5 in this.HeadingOrHeadPropMatcher.MultiMatchAtom(TdsHeadingCompound.HeadingOrHead, bs, ctxt))
                            {
                                bs = rest5;
                                // The Argument presence check also ignores the current
                                // alternative. A mismatch is found on the very first combination
                                // and ends the whole enumeration, with no partial results.
                                if (((TdsHeadingCompound.Argument.HasValue && this.ArgumentPropMatcher.Specified) 
                                            || (!(TdsHeadingCompound.Argument.HasValue) 
                                            && (this.ArgumentPropMatcher.Specified == false))))
                                {
                                    if ((TdsHeadingCompound.Argument.HasValue && this.ArgumentPropMatcher.Specified))
                                    {
                                        // The argument is a child node, so MultiMatchCompound is
                                        // used. This may itself yield several results per incoming
                                        // bs.
                                        rest4 = this.ArgumentPropMatcher.Matcher.MultiMatchCompound(TdsHeadingCompound.Argument.Value, bs, ctxt);
                                    }
                                    else if ((!(TdsHeadingCompound.Argument.HasValue) 
                                                && (this.ArgumentPropMatcher.Specified == false)))
                                    {
                                        // An absent, unspecified Argument passes the current bs
                                        // through unchanged, so the combination built so far is
                                        // yielded as it is.
                                        rest4 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                                    }
                                    else
                                    {
                                        // yield break here stops every enclosing loop at once, not
                                        // just the current HeadingOrHead alternative.
                                        yield break;
                                    }
                                }
                                else
                                {
                                    yield break;
                                }
                                // Every Argument result here is a full combination across all four
                                // properties. Each one is yielded as soon as it is built, so the
                                // caller can stop early without the remaining alternatives being
                                // computed.
                                foreach (Zenletia.Common.Tools.Matching.IMatchResult rest6 in rest4)
                                {
                                    bs = rest6;
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the heading pattern as text in the form (TdsHeading _: ((@`_.Point`
            /// :P)&amp;(@`_.Set` :S)&amp;(@`_.HeadingOrHead` :H)&amp;(@`_.Argument` :A))), where
            /// each letter is the text its sub-matcher appends. Properties are listed in the same
            /// order Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                // The underscore names the matched node, and the @`_.Property` prefixes below
                // refer back to it.
                builder.Append("TdsHeading _");
                builder.Append(": (");
                builder.Append("(");
                // Each property clause is wrapped in its own parentheses, so a sub-matcher's text
                // cannot spill into the next clause.
                builder.Append("@`_.Point` :");
                // Delegates to the option matcher, which writes its own form whether or not it is
                // Specified.
                this.PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // & joins the property clauses, since all of them must hold for the node to match.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Set` :");
                this.SetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.HeadingOrHead` :");
                this.HeadingOrHeadPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Argument` :");
                this.ArgumentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the property group opened after the colon.
                builder.Append(")");
                // Closes the outer parenthesis opened at the start, so every pattern this method
                // writes is balanced.
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matcher for TdsHelp nodes. It has a single optional Point property, so one presence
        /// check decides both type and property matching.
        /// </summary>
        public class TdsHelpMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Stores the given option matcher. Match and MultiMatchCompound dereference it on
            /// every call, so it must not be null.
            /// </summary>
            public TdsHelpMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
            }
            
            /// <summary>
            /// Pairs with TdsHelp.Point. Its Specified flag must agree with whether the node has a
            /// Point.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
            
            /// <summary>
            /// Succeeds only for a TdsHelp whose Point agrees with PointPropMatcher. When both are
            /// present, it also requires the atom matcher to accept the value.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TdsHelp)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult rest;
                    TdsHelp TdsHelpCompound = ((TdsHelp)(compound));
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Presence rule: a Point on one side only fails. For example, a help node with
                    // no Point against a Specified matcher fails here.
                    if (((TdsHelpCompound.Point.HasValue && this.PointPropMatcher.Specified) 
                                || (!(TdsHelpCompound.Point.HasValue) 
                                && (this.PointPropMatcher.Specified == false))))
                    {
                        if ((TdsHelpCompound.Point.HasValue && this.PointPropMatcher.Specified))
                        {
                            rest = this.PointPropMatcher.Matcher.MatchAtom(TdsHelpCompound.Point.Value);
                        }
                        else if ((!(TdsHelpCompound.Point.HasValue) 
                                    && (this.PointPropMatcher.Specified == false)))
                        {
                            // Neither side has a Point, so the node matches on its type alone.
                            rest = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    else
                    {
                        // The presence mismatch case, which produces Fail without calling any
                        // inner matcher.
                        rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // Returns the failure result as it is. Since Point is the only property, the
                    // Combine below runs only on success.
                    if ((rest.Success == false))
                    {
                        return rest;
                    }
                    result = result.Combine(rest);
                }
                else
                {
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                // Either the combined success or Fail for a node of another type.
                return result;
            }
            
            /// <summary>
            /// Yields one result for each Point alternative. For a help node with no Point and an
            /// unspecified matcher, that is exactly one result: currBs itself.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                if (compound is TdsHelp)
                {
                    TdsHelp TdsHelpCompound = ((TdsHelp)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> rest;
                    if (((TdsHelpCompound.Point.HasValue && this.PointPropMatcher.Specified) 
                                || (!(TdsHelpCompound.Point.HasValue) 
                                && (this.PointPropMatcher.Specified == false))))
                    {
                        if ((TdsHelpCompound.Point.HasValue && this.PointPropMatcher.Specified))
                        {
                            rest = this.PointPropMatcher.Matcher.MultiMatchAtom(TdsHelpCompound.Point.Value, bs, ctxt);
                        }
                        else if ((!(TdsHelpCompound.Point.HasValue) 
                                    && (this.PointPropMatcher.Specified == false)))
                        {
                            // Wrapping bs lets the loop below run once, so the unchanged incoming
                            // result is yielded.
                            rest = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            yield break;
                        }
                    }
                    else
                    {
                        yield break;
                    }
                    // Each alternative from the Point matcher is a complete match for this node,
                    // because there are no other properties to extend it with.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult rest1 in rest)
                    {
                        bs = rest1;
                        // Results are yielded one at a time as the inner sequence produces them.
                        yield return bs;
                    }
                }
            }

            /// <summary>
            /// Writes (TdsHelp _: ((@`_.Point` :P))), where P is the option matcher's own text. It
            /// has the same shape as the other patterns but with a single clause.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsHelp _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                this.PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matcher for TdsIf nodes: an optional Point followed by two required compound properties,
        /// Conditions and Instruction.
        /// </summary>
        public class TdsIfMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Conditions and Instruction get plain matchers, not OptionMatchers, because the code
            /// below matches them with no presence check.
            /// </summary>
            public TdsIfMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, Zenletia.Common.Tools.Matching.IMatcher ConditionsPropMatcher, Zenletia.Common.Tools.Matching.IMatcher InstructionPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.ConditionsPropMatcher = ConditionsPropMatcher;
                this.InstructionPropMatcher = InstructionPropMatcher;
            }
            
            /// <summary>
            /// Option matcher for the optional Point atom. It follows the Specified/HasValue
            /// agreement rule.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
            
            /// <summary>
            /// Matched against the Conditions child node.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ConditionsPropMatcher;
            
            /// <summary>
            /// Matched against the Instruction child node, and only after Conditions has succeeded.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher InstructionPropMatcher;
            
            /// <summary>
            /// Checks Point, then Conditions, then Instruction, stopping at the first failure and
            /// returning that failure's own result.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TdsIf)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult rest;
                    TdsIf TdsIfCompound = ((TdsIf)(compound));
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Same presence rule as the other matchers. A Point on only one side fails
                    // before the conditions are looked at.
                    if (((TdsIfCompound.Point.HasValue && this.PointPropMatcher.Specified) 
                                || (!(TdsIfCompound.Point.HasValue) 
                                && (this.PointPropMatcher.Specified == false))))
                    {
                        if ((TdsIfCompound.Point.HasValue && this.PointPropMatcher.Specified))
                        {
                            rest = this.PointPropMatcher.Matcher.MatchAtom(TdsIfCompound.Point.Value);
                        }
                        else if ((!(TdsIfCompound.Point.HasValue) 
                                    && (this.PointPropMatcher.Specified == false)))
                        {
                            rest = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    else
                    {
                        rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if ((rest.Success == false))
                    {
                        return rest;
                    }
                    result = result.Combine(rest);
                    // Conditions is matched as a compound with no presence gate, so this matcher
                    // is always called for a TdsIf that got past Point.
                    rest = this.ConditionsPropMatcher.MatchCompound(TdsIfCompound.Conditions);
                    if ((rest.Success == false))
                    {
                        return rest;
                    }
                    result = result.Combine(rest);
                    // Instruction is examined only when Point and Conditions have both matched. A
                    // failing condition pattern means the instruction matcher never runs.
                    rest = this.InstructionPropMatcher.MatchCompound(TdsIfCompound.Instruction);
                    if ((rest.Success == false))
                    {
                        return rest;
                    }
                    result = result.Combine(rest);
                }
                else
                {
                    // Other node types fail on the type test.
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Lazy form: nested loops over Point, Conditions and Instruction alternatives, each
            /// starting from the result of the loop around it.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                if (compound is TdsIf)
                {
                    TdsIf TdsIfCompound = ((TdsIf)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> rest;
                    if (((TdsIfCompound.Point.HasValue && this.PointPropMatcher.Specified) 
                                || (!(TdsIfCompound.Point.HasValue) 
                                && (this.PointPropMatcher.Specified == false))))
                    {
                        if ((TdsIfCompound.Point.HasValue && this.PointPropMatcher.Specified))
                        {
                            rest = this.PointPropMatcher.Matcher.MultiMatchAtom(TdsIfCompound.Point.Value, bs, ctxt);
                        }
                        else if ((!(TdsIfCompound.Point.HasValue) 
                                    && (this.PointPropMatcher.Specified == false)))
                        {
                            // An absent, unspecified Point passes currBs through as the only
                            // alternative.
                            rest = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            yield break;
                        }
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult rest1 in rest)
                    {
                        bs = rest1;
                        // Conditions may produce several alternatives for each Point result, and
                        // each one is extended through Instruction separately.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult rest3 in this.ConditionsPropMatcher.MultiMatchCompound(TdsIfCompound.Conditions, bs, ctxt))
                        {
                            bs = rest3;
                            // Instruction is matched from the bs left by the current Conditions
                            // alternative.
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult rest4 in this.InstructionPropMatcher.MultiMatchCompound(TdsIfCompound.Instruction, bs, ctxt))
                            {
                                bs = rest4;
                                // Each yielded result covers all three properties. An empty inner
                                // sequence at any level just yields nothing for that branch.
                                yield return bs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (TdsIf _: ((@`_.Point` :P)&amp;(@`_.Conditions` :C)&amp;(@`_.Instruction`
            /// :I))), in the order the properties are matched.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsIf _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                this.PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Conditions` :");
                this.ConditionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Instruction` :");
                this.InstructionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matcher for TdsImportData nodes. It has three optional properties, Point, DeferCols and
        /// DeferLimit, and a required File.
        /// </summary>
        public class TdsImportDataMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Each OptionMatcher pairs with the node property of the same name. The File matcher
            /// has no presence check.
            /// </summary>
            public TdsImportDataMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DeferColsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DeferLimitPropMatcher, Zenletia.Common.Tools.Matching.IMatcher FilePropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.DeferColsPropMatcher = DeferColsPropMatcher;
                this.DeferLimitPropMatcher = DeferLimitPropMatcher;
                this.FilePropMatcher = FilePropMatcher;
            }
            
            private Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
            
            /// <summary>
            /// DeferCols holds a compound value, so its option matcher's inner matcher is called
            /// with MatchCompound.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher DeferColsPropMatcher;
            
            /// <summary>
            /// DeferLimit is also a compound-valued optional property, checked after DeferCols.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher DeferLimitPropMatcher;
            
            private Zenletia.Common.Tools.Matching.IMatcher FilePropMatcher;
            
            /// <summary>
            /// Checks Point, DeferCols, DeferLimit and File in that order and returns the first
            /// failure as it is. A full success is the Combine of all four results.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TdsImportData)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult rest;
                    TdsImportData TdsImportDataCompound = ((TdsImportData)(compound));
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Presence rule for Point, the same as in every matcher here.
                    if (((TdsImportDataCompound.Point.HasValue && this.PointPropMatcher.Specified) 
                                || (!(TdsImportDataCompound.Point.HasValue) 
                                && (this.PointPropMatcher.Specified == false))))
                    {
                        if ((TdsImportDataCompound.Point.HasValue && this.PointPropMatcher.Specified))
                        {
                            rest = this.PointPropMatcher.Matcher.MatchAtom(TdsImportDataCompound.Point.Value);
                        }
                        else if ((!(TdsImportDataCompound.Point.HasValue) 
                                    && (this.PointPropMatcher.Specified == false)))
                        {
                            rest = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    else
                    {
                        rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if ((rest.Success == false))
                    {
                        return rest;
                    }
                    result = result.Combine(rest);
                    // DeferCols uses the same presence rule. For example, a node with DeferCols
                    // set, checked against an unspecified DeferColsPropMatcher, fails here even
                    // though Point matched.
                    if (((TdsImportDataCompound.DeferCols.HasValue && this.DeferColsPropMatcher.Specified) 
                                || (!(TdsImportDataCompound.DeferCols.HasValue) 
                                && (this.DeferColsPropMatcher.Specified == false))))
                    {
                        if ((TdsImportDataCompound.DeferCols.HasValue && this.DeferColsPropMatcher.Specified))
                        {
                            // Unlike Point, the DeferCols value is a node, so MatchCompound is
                            // used.
                            rest = this.DeferColsPropMatcher.Matcher.MatchCompound(TdsImportDataCompound.DeferCols.Value);
                        }
                        else if ((!(TdsImportDataCompound.DeferCols.HasValue) 
                                    && (this.DeferColsPropMatcher.Specified == false)))
                        {
                            rest = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    else
                    {
                        rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if ((rest.Success == false))
                    {
                        return rest;
                    }
                    result = result.Combine(rest);
                    // DeferLimit's presence check runs only after DeferCols has succeeded.
                    if (((TdsImportDataCompound.DeferLimit.HasValue && this.DeferLimitPropMatcher.Specified) 
                                || (!(TdsImportDataCompound.DeferLimit.HasValue) 
                                && (this.DeferLimitPropMatcher.Specified == false))))
                    {
                        if ((TdsImportDataCompound.DeferLimit.HasValue && this.DeferLimitPropMatcher.Specified))
                        {
                            // The nested compound match on DeferLimit can still fail the whole
                            // import even when every presence check agrees.
                            rest = this.DeferLimitPropMatcher.Matcher.MatchCompound(TdsImportDataCompound.DeferLimit.Value);
                        }
                        else if ((!(TdsImportDataCompound.DeferLimit.HasValue) 
                                    && (this.DeferLimitPropMatcher.Specified == false)))
                        {
                            rest = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    else
                    {
                        rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if ((rest.Success == false))
                    {
                        return rest;
                    }
                    result = result.Combine(rest);
                    // File is required and is checked last. Its matcher runs only when all three
                    // optional properties agree.
                    rest = this.FilePropMatcher.MatchCompound(TdsImportDataCompound.File);
                    if ((rest.Success == false))
                    {
                        return rest;
                    }
                    result = result.Combine(rest);
                }
                else
                {
                    // Non-import nodes fail on the type test.
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// Lazy form that nests Point, DeferCols, DeferLimit and File. Results are yielded for
            /// every combination of alternatives, grouped by Point first.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                if (compound is TdsImportData)
                {
                    TdsImportData TdsImportDataCompound = ((TdsImportData)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> rest;
                    if (((TdsImportDataCompound.Point.HasValue && this.PointPropMatcher.Specified) 
                                || (!(TdsImportDataCompound.Point.HasValue) 
                                && (this.PointPropMatcher.Specified == false))))
                    {
                        if ((TdsImportDataCompound.Point.HasValue && this.PointPropMatcher.Specified))
                        {
                            // Point alternatives start from currBs.
                            rest = this.PointPropMatcher.Matcher.MultiMatchAtom(TdsImportDataCompound.Point.Value, bs, ctxt);
                        }
                        else if ((!(TdsImportDataCompound.Point.HasValue) 
                                    && (this.PointPropMatcher.Specified == false)))
                        {
                            rest = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            yield break;
                        }
                    }
                    else
                    {
                        yield break;
                    }
                    // Each Point alternative is extended through the remaining three properties.
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult rest1 in rest)
                    {
                        System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> rest2;
                        // Resets bs to the current Point alternative, because the inner loops
                        // changed it.
                        bs = rest1;
                        // This check does not depend on rest1, so a mismatch is found on the first
                        // pass, before anything is yielded.
                        if (((TdsImportDataCompound.DeferCols.HasValue && this.DeferColsPropMatcher.Specified) 
                                    || (!(TdsImportDataCompound.DeferCols.HasValue) 
                                    && (this.DeferColsPropMatcher.Specified == false))))
                        {
                            if ((TdsImportDataCompound.DeferCols.HasValue && this.DeferColsPropMatcher.Specified))
                            {
                                rest2 = this.DeferColsPropMatcher.Matcher.MultiMatchCompound(TdsImportDataCompound.DeferCols.Value, bs, ctxt);
                            }
                            else if ((!(TdsImportDataCompound.DeferCols.HasValue) 
                                        && (this.DeferColsPropMatcher.Specified == false)))
                            {
                                rest2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                            }
                            else
                            {
                                // Exiting the Point loop ends the iterator, because no code
                                // follows it.
                                break;
                            }
                        }
                        else
                        {
                            // Same exit for a DeferCols present on only one side.
                            break;
                        }
                        // Each DeferCols alternative is extended on its own.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult rest3 in rest2)
                        {
                            bs = rest3;
                            System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> rest4;
                            // DeferLimit presence check. Like the others, it is independent of the
                            // current alternative.
                            if (((TdsImportDataCompound.DeferLimit.HasValue && this.DeferLimitPropMatcher.Specified) 
                                        || (!(TdsImportDataCompound.DeferLimit.HasValue) 
                                        && (this.DeferLimitPropMatcher.Specified == false))))
                            {
                                if ((TdsImportDataCompound.DeferLimit.HasValue && this.DeferLimitPropMatcher.Specified))
                                {
                                    rest4 = this.DeferLimitPropMatcher.Matcher.MultiMatchCompound(TdsImportDataCompound.DeferLimit.Value, bs, ctxt);
                                }
                                else if ((!(TdsImportDataCompound.DeferLimit.HasValue) 
                                            && (this.DeferLimitPropMatcher.Specified == false)))
                                {
                                    rest4 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                                }
                                else
                                {
                                    // yield break ends every enclosing loop, so a DeferLimit
                                    // mismatch yields no results at all.
                                    yield break;
                                }
                            }
                            else
                            {
                                // Same exit for the other direction of the DeferLimit mismatch.
                                yield break;
                            }
                            foreach (Zenletia.Common.Tools.Matching.IMatchResult rest5 in rest4)
                            {
                                bs = rest5;
                                // File is matched for every DeferLimit alternative, and each File
                                // result is a complete four-property match.
                                foreach (Zenletia.Common.Tools.Matching.IMatchResult rest6 in this.FilePropMatcher.MultiMatchCompound(TdsImportDataCompound.File, bs, ctxt))
                                {
                                    bs = rest6;
                                    // Each combination is yielded as soon as it is built.
                                    yield return bs;
                                }
                            }
                        }
                    }
                }
            }
            
            /// <summary>
            /// Writes (TdsImportData _: ((@`_.Point` :P)&amp;(@`_.DeferCols`
            /// :D)&amp;(@`_.DeferLimit` :L)&amp;(@`_.File` :F))), in match order.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsImportData _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                this.PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DeferCols` :");
                this.DeferColsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DeferLimit` :");
                this.DeferLimitPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.File` :");
                this.FilePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        /// <summary>
        /// Matcher for TdsImportFile nodes: an optional Point and a required File compound.
        /// </summary>
        public class TdsImportFileMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// The File matcher is a plain IMatcher because File is matched without a presence
            /// check.
            /// </summary>
            public TdsImportFileMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, Zenletia.Common.Tools.Matching.IMatcher FilePropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.FilePropMatcher = FilePropMatcher;
            }
            
            private Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
            
            private Zenletia.Common.Tools.Matching.IMatcher FilePropMatcher;
            
            /// <summary>
            /// Checks Point, then File, and returns the first failure as it is.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TdsImportFile)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult rest;
                    TdsImportFile TdsImportFileCompound = ((TdsImportFile)(compound));
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Presence rule for Point. A disagreement fails before File is examined.
                    if (((TdsImportFileCompound.Point.HasValue && this.PointPropMatcher.Specified) 
                                || (!(TdsImportFileCompound.Point.HasValue) 
                                && (this.PointPropMatcher.Specified == false))))
                    {
                        if ((TdsImportFileCompound.Point.HasValue && this.PointPropMatcher.Specified))
                        {
                            rest = this.PointPropMatcher.Matcher.MatchAtom(TdsImportFileCompound.Point.Value);
                        }
                        else if ((!(TdsImportFileCompound.Point.HasValue) 
                                    && (this.PointPropMatcher.Specified == false)))
                        {
                            rest = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    else
                    {
                        rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if ((rest.Success == false))
                    {
                        return rest;
                    }
                    result = result.Combine(rest);
                    // File is matched only after Point has succeeded.
                    rest = this.FilePropMatcher.MatchCompound(TdsImportFileCompound.File);
                    if ((rest.Success == false))
                    {
                        return rest;
                    }
                    result = result.Combine(rest);
                }
                else
                {
                    // Other node types fail on the type test.
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return result;
            }
            
            /// <summary>
            /// For each Point alternative, yields every File alternative that extends it.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
                if (compound is TdsImportFile)
                {
                    TdsImportFile TdsImportFileCompound = ((TdsImportFile)(compound));
                    System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> rest;
                    if (((TdsImportFileCompound.Point.HasValue && this.PointPropMatcher.Specified) 
                                || (!(TdsImportFileCompound.Point.HasValue) 
                                && (this.PointPropMatcher.Specified == false))))
                    {
                        if ((TdsImportFileCompound.Point.HasValue && this.PointPropMatcher.Specified))
                        {
                            // Point alternatives start from the caller's currBs.
                            rest = this.PointPropMatcher.Matcher.MultiMatchAtom(TdsImportFileCompound.Point.Value, bs, ctxt);
                        }
                        else if ((!(TdsImportFileCompound.Point.HasValue) 
                                    && (this.PointPropMatcher.Specified == false)))
                        {
                            // An absent, unspecified Point passes currBs through once.
                            rest = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(bs);
                        }
                        else
                        {
                            yield break;
                        }
                    }
                    else
                    {
                        yield break;
                    }
                    foreach (Zenletia.Common.Tools.Matching.IMatchResult rest1 in rest)
                    {
                        bs = rest1;
                        // Each File result is a full match for this node, so it is yielded
                        // straight away.
                        foreach (Zenletia.Common.Tools.Matching.IMatchResult rest2 in this.FilePropMatcher.MultiMatchCompound(TdsImportFileCompound.File, bs, ctxt))
                        {
                            bs = rest2;
                            yield return bs;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes (TdsImportFile _: ((@`_.Point` :P)&amp;(@`_.File` :F))).
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsImportFile _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                this.PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.File` :");
                this.FilePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        
        public partial class TdsImportIndicDataMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Same shape as TdsImportDataMatcher, plus a TotCols option matcher that is checked
            /// between DeferCols and DeferLimit.
            /// </summary>
            public TdsImportIndicDataMatcher(Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DeferColsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TotColsPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher DeferLimitPropMatcher, Zenletia.Common.Tools.Matching.IMatcher FilePropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.DeferColsPropMatcher = DeferColsPropMatcher;
                this.TotColsPropMatcher = TotColsPropMatcher;
                this.DeferLimitPropMatcher = DeferLimitPropMatcher;
                this.FilePropMatcher = FilePropMatcher;
            }
            
            private Zenletia.Common.Tools.Matching.OptionMatcher PointPropMatcher;
            
            private Zenletia.Common.Tools.Matching.OptionMatcher DeferColsPropMatcher;
            
            /// <summary>
            /// Pairs with TdsImportIndicData.TotCols, a compound-valued optional property, under
            /// the Specified/HasValue agreement rule.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher TotColsPropMatcher;
            
            private Zenletia.Common.Tools.Matching.OptionMatcher DeferLimitPropMatcher;
            
            private Zenletia.Common.Tools.Matching.IMatcher FilePropMatcher;
            
            /// <summary>
            /// Checks Point, DeferCols, TotCols, DeferLimit and File in that order. It returns the
            /// first failing result as it is, or the Combine of all five on success.
            /// </summary>
            public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                Zenletia.Common.Tools.Matching.IMatchResult result;
                if (compound is TdsImportIndicData)
                {
                    Zenletia.Common.Tools.Matching.IMatchResult rest;
                    TdsImportIndicData TdsImportIndicDataCompound = ((TdsImportIndicData)(compound));
                    result = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Presence rule for Point, the same as in the other matchers.
                    if (((TdsImportIndicDataCompound.Point.HasValue && this.PointPropMatcher.Specified) 
                                || (!(TdsImportIndicDataCompound.Point.HasValue) 
                                && (this.PointPropMatcher.Specified == false))))
                    {
                        if ((TdsImportIndicDataCompound.Point.HasValue && this.PointPropMatcher.Specified))
                        {
                            rest = this.PointPropMatcher.Matcher.MatchAtom(TdsImportIndicDataCompound.Point.Value);
                        }
                        else if ((!(TdsImportIndicDataCompound.Point.HasValue) 
                                    && (this.PointPropMatcher.Specified == false)))
                        {
                            rest = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    else
                    {
                        rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if ((rest.Success == false))
                    {
                        return rest;
                    }
                    result = result.Combine(rest);
                    // The DeferCols presence check runs only after Point has succeeded.
                    if (((TdsImportIndicDataCompound.DeferCols.HasValue && this.DeferColsPropMatcher.Specified) 
                                || (!(TdsImportIndicDataCompound.DeferCols.HasValue) 
                                && (this.DeferColsPropMatcher.Specified == false))))
                    {
                        if ((TdsImportIndicDataCompound.DeferCols.HasValue && this.DeferColsPropMatcher.Specified))
                        {
                            rest = this.DeferColsPropMatcher.Matcher.MatchCompound(TdsImportIndicDataCompound.DeferCols.Value);
                        }
                        else if ((!(TdsImportIndicDataCompound.DeferCols.HasValue) 
                                    && (this.DeferColsPropMatcher.Specified == false)))
                        {
                            rest = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    else
                    {
                        rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if ((rest.Success == false))
                    {
                        return rest;
                    }
                    result = result.Combine(rest);
                    // TotCols uses the same rule. For example, a node without TotCols checked
                    // against a Specified TotColsPropMatcher fails here, and DeferLimit and File
                    // are not examined.
                    if (((TdsImportIndicDataCompound.TotCols.HasValue && this.TotColsPropMatcher.Specified) 
                                || (!(TdsImportIndicDataCompound.TotCols.HasValue) 
                                && (this.TotColsPropMatcher.Specified == false))))
                    {
                        if ((TdsImportIndicDataCompound.TotCols.HasValue && this.TotColsPropMatcher.Specified))
                        {
                            // TotCols holds a compound value, so the inner matcher is called with
                            // MatchCompound.
                            rest = this.TotColsPropMatcher.Matcher.MatchCompound(TdsImportIndicDataCompound.TotCols.Value);
                        }
                        else if ((!(TdsImportIndicDataCompound.TotCols.HasValue) 
                                    && (this.TotColsPropMatcher.Specified == false)))
                        {
                            rest = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    else
                    {
                        rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if ((rest.Success == false))
                    {
                        return rest;
                    }
                    result = result.Combine(rest);
                    // DeferLimit comes after TotCols here, unlike TdsImportDataMatcher, where it
                    // directly follows DeferCols.
                    if (((TdsImportIndicDataCompound.DeferLimit.HasValue && this.DeferLimitPropMatcher.Specified) 
                                || (!(TdsImportIndicDataCompound.DeferLimit.HasValue) 
                                && (this.DeferLimitPropMatcher.Specified == false))))
                    {
                        if ((TdsImportIndicDataCompound.DeferLimit.HasValue && this.DeferLimitPropMatcher.Specified))
                        {
                            rest = this.DeferLimitPropMatcher.Matcher.MatchCompound(TdsImportIndicDataCompound.DeferLimit.Value);
                        }
                        else if ((!(TdsImportIndicDataCompound.DeferLimit.HasValue) 
                                    && (this.DeferLimitPropMatcher.Specified == false)))
                        {
                            rest = new Zenletia.Common.Tools.Matching.MatchResult(true);
                        }
                        else
                        {
                            rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                        }
                    }
                    else
                    {
                        rest = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if ((rest.Success == false))
                    {
                        return rest;
                    }
                    result = result.Combine(rest);
                    // File is required and checked last, after all four optional properties agree.
                    rest = this.FilePropMatcher.MatchCompound(TdsImportIndicDataCompound.File);
                    if ((rest.Success == false))
                    {
                        return rest;
                    }
                    result = result.Combine(rest);
                }
                else
                {
                    // Other node types fail on the type test.
                    result = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                // Either the combined success of all five properties or Fail for a node of another
                // type.
                return result;
            }
        }
    }
}
