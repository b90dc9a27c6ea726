/*
 * Checks AST nodes of several statement and parameter shapes against matchers supplied for each of
 * their properties, and can enumerate every way a node matches. Match first narrows the node by
 * type, then tests the properties in a fixed order and stops at the first one that fails; each
 * success is folded into a result that starts as a plain success. MultiMatchCompound passes the
 * caller's result state through nested loops, so each later property is matched under every state
 * the earlier ones produced, and results are yielded lazily. Optional properties are paired with
 * an OptionMatcher, and choice properties with a ChoiceMatcher whose Kind must equal the node's.
 * Where GenerateMatchinePattern is present, it writes the properties in that same order as a
 * parenthesised pattern text.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Script.Ast.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class TdsSkipLineParametersMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Returns one result for the node: a failure if it is not a TdsSkipLineParameters or
            /// its Parameters choice does not fit, otherwise the seed success combined with the
            /// Parameters sub-result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // The type pattern is false for any other compound type and also for null, so both
                // end as MatchResult.Fail before any property is read.
                if (!(compound is TdsSkipLineParameters t))
                {
                    return MatchResult.Fail;
                }

                // Seed result that each successful property result is combined into.
                IMatchResult comp = new MatchResult(true);
                IMatchResult prop;
                // The node's active alternative must be the one the matcher was built for. For
                // example, if the node holds Value2 but ParametersPropMatcher.Kind is Value1, this
                // fails without calling any sub-matcher.
                if (t.Parameters.Kind == ParametersPropMatcher.Kind)
                {
                    if (t.Parameters.Kind == ChoiceKind.Value1)
                    {
                        // Value1 is passed to the atom entry point of the sub-matcher.
                        prop = ParametersPropMatcher.Matcher.MatchAtom(t.Parameters.Value1);
                    }
                    else if (t.Parameters.Kind == ChoiceKind.Value2)
                    {
                        // Value2 is passed to the compound entry point instead.
                        prop = ParametersPropMatcher.Matcher.MatchCompound(t.Parameters.Value2);
                    }
                    else
                    {
                        // Any kind other than Value1 or Value2 fails, even when the two kinds are
                        // equal.
                        prop = MatchResult.Fail;
                    }
                }
                else
                {
                    prop = MatchResult.Fail;
                }

                // The failing sub-result is returned as it is, not replaced by MatchResult.Fail,
                // so the caller sees what the sub-matcher produced.
                if (!prop.Success)
                {
                    return prop;
                }
                comp = comp.Combine(prop);
                return comp;
            }

            /// <summary>
            /// Lazily yields every result the Parameters sub-matcher produces when it starts from
            /// currBs. A wrong node type or a kind mismatch yields an empty sequence rather than a
            /// failure result.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult comp = currBs;
                // The type test and the kind check are combined, so a kind mismatch ends the
                // sequence just as a wrong node type does.
                if (!(compound is TdsSkipLineParameters t) || t.Parameters.Kind != ParametersPropMatcher.Kind)
                {
                    yield break;
                }

                IEnumerable<IMatchResult> matches;
                if (t.Parameters.Kind == ChoiceKind.Value1)
                {
                    matches = ParametersPropMatcher.Matcher.MultiMatchAtom(t.Parameters.Value1, comp, ctxt);
                }
                else if (t.Parameters.Kind == ChoiceKind.Value2)
                {
                    matches = ParametersPropMatcher.Matcher.MultiMatchCompound(t.Parameters.Value2, comp, ctxt);
                }
                else
                {
                    // Any kind other than Value1 or Value2 produces no results.
                    yield break;
                }

                // Each alternative from the sub-matcher is passed through unchanged. The sequence
                // is as long as the one the sub-matcher returns.
                foreach (IMatchResult bs in matches)
                {
                    comp = bs;
                    yield return comp;
                }
            }

            /// <summary>
            /// Writes "(TdsSkipLineParameters _: ((@`_.Parameters` :" followed by the choice
            /// matcher's own pattern and then ")))", so the three closing parentheses balance the
            /// three opened before the sub-pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsSkipLineParameters _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Parameters` :");
                ParametersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsStatementIndependence node by its three optional atom properties, Point,
        /// Set and OnOrOff. Each property is tested by its own OptionMatcher, in that order.
        /// </summary>
        public class TdsStatementIndependenceMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Each OptionMatcher says whether a value is expected (Specified) and, if so, which
            /// matcher tests it. A property matches only when the node's presence agrees with
            /// Specified.
            /// </summary>
            private OptionMatcher PointPropMatcher;
            private OptionMatcher SetPropMatcher;
            private OptionMatcher OnOrOffPropMatcher;

            public TdsStatementIndependenceMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher OnOrOffPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.SetPropMatcher = SetPropMatcher;
                this.OnOrOffPropMatcher = OnOrOffPropMatcher;
            }

            /// <summary>
            /// Single-result match. It stops at the first property whose result is unsuccessful, so
            /// matchers for later properties are not run after an earlier failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TdsStatementIndependence t))
                {
                    return MatchResult.Fail;
                }

                IMatchResult comp = new MatchResult(true);
                IMatchResult prop1;
                // There are four cases. Value present and matcher specified: the sub-matcher
                // decides. Both absent: success. Value present but matcher not specified, or the
                // reverse: failure.
                if (t.Point.HasValue && PointPropMatcher.Specified)
                {
                    prop1 = PointPropMatcher.Matcher.MatchAtom(t.Point.Value);
                }
                else if (!t.Point.HasValue && !PointPropMatcher.Specified)
                {
                    // A property that is absent on both sides counts as a match and adds a plain
                    // success to the combined result.
                    prop1 = new MatchResult(true);
                }
                else
                {
                    // A presence mismatch fails directly, for example a node with a Point value
                    // checked against an unspecified Point matcher.
                    prop1 = MatchResult.Fail;
                }
                // Returning here keeps Set and OnOrOff from being evaluated once Point has failed.
                if (!prop1.Success)
                {
                    return prop1;
                }
                comp = comp.Combine(prop1);

                // Set follows the same four-case rule as Point, applied to the result accumulated
                // so far.
                IMatchResult prop2;
                if (t.Set.HasValue && SetPropMatcher.Specified)
                {
                    prop2 = SetPropMatcher.Matcher.MatchAtom(t.Set.Value);
                }
                else if (!t.Set.HasValue && !SetPropMatcher.Specified)
                {
                    prop2 = new MatchResult(true);
                }
                else
                {
                    prop2 = MatchResult.Fail;
                }
                if (!prop2.Success)
                {
                    return prop2;
                }
                comp = comp.Combine(prop2);

                // OnOrOff is the last property, so its success completes the combined result.
                IMatchResult prop3;
                if (t.OnOrOff.HasValue && OnOrOffPropMatcher.Specified)
                {
                    prop3 = OnOrOffPropMatcher.Matcher.MatchAtom(t.OnOrOff.Value);
                }
                else if (!t.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified)
                {
                    prop3 = new MatchResult(true);
                }
                else
                {
                    prop3 = MatchResult.Fail;
                }
                if (!prop3.Success)
                {
                    return prop3;
                }
                comp = comp.Combine(prop3);
                return comp;
            }

            /// <summary>
            /// Enumerates every combination of Point, Set and OnOrOff results. Each later
            /// sub-matcher starts from the state yielded by the one before, so the total count is
            /// the sum, over each Point result, of the Set results times the OnOrOff results
            /// reached from it.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult comp = currBs;
                if (!(compound is TdsStatementIndependence t))
                {
                    yield break;
                }

                IEnumerable<IMatchResult> pointMatches;
                // A specified Point matcher may branch into several results, each continuing from
                // currBs.
                if (t.Point.HasValue && PointPropMatcher.Specified)
                {
                    pointMatches = PointPropMatcher.Matcher.MultiMatchAtom(t.Point.Value, comp, ctxt);
                }
                else if (!t.Point.HasValue && !PointPropMatcher.Specified)
                {
                    // When Point is absent on both sides, the current state passes on unchanged as
                    // a one-element sequence, so the loops below still run exactly once at this
                    // level.
                    pointMatches = MatchResult.SingleElementSequence(comp);
                }
                else
                {
                    // A Point presence mismatch ends the enumeration with no results.
                    yield break;
                }

                // comp is overwritten with each Point result, so the Set matching below is seeded
                // with that result rather than with currBs.
                foreach (IMatchResult bs1 in pointMatches)
                {
                    comp = bs1;
                    IEnumerable<IMatchResult> setMatches;
                    if (t.Set.HasValue && SetPropMatcher.Specified)
                    {
                        setMatches = SetPropMatcher.Matcher.MultiMatchAtom(t.Set.Value, comp, ctxt);
                    }
                    else if (!t.Set.HasValue && !SetPropMatcher.Specified)
                    {
                        setMatches = MatchResult.SingleElementSequence(comp);
                    }
                    else
                    {
                        // This check does not depend on bs1. If Set has a presence mismatch, the
                        // break happens on the first Point result, before anything is yielded, so
                        // the whole sequence is empty.
                        yield break;
                    }

                    // Each Set result in turn becomes the state handed to the OnOrOff matcher.
                    foreach (IMatchResult bs2 in setMatches)
                    {
                        comp = bs2;
                        IEnumerable<IMatchResult> onOrOffMatches;
                        if (t.OnOrOff.HasValue && OnOrOffPropMatcher.Specified)
                        {
                            onOrOffMatches = OnOrOffPropMatcher.Matcher.MultiMatchAtom(t.OnOrOff.Value, comp, ctxt);
                        }
                        else if (!t.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified)
                        {
                            onOrOffMatches = MatchResult.SingleElementSequence(comp);
                        }
                        else
                        {
                            // Like the Set case, an OnOrOff presence mismatch happens before the
                            // first yield and so yields nothing overall.
                            yield break;
                        }

                        // Only complete chains, in which all three properties matched, reach the
                        // caller. Each one is the final state of that chain.
                        foreach (IMatchResult bs3 in onOrOffMatches)
                        {
                            comp = bs3;
                            yield return comp;
                        }
                    }
                }
            }

            /// <summary>
            /// Writes "(TdsStatementIndependence _: ((@`_.Point` :P)&amp;(@`_.Set`
            /// :S)&amp;(@`_.OnOrOff` :O)))", where P, S and O are the texts written by the three
            /// option matchers. The property order matches the order used for matching.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsStatementIndependence _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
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
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsStatementSColon node by its required Statement compound and its optional
        /// Semicolon atom.
        /// </summary>
        public class TdsStatementSColonMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Statement is not optional, so a plain IMatcher is used with no presence check.
            /// </summary>
            private IMatcher StatementPropMatcher;
            private OptionMatcher SemicolonPropMatcher;

            public TdsStatementSColonMatcher(IMatcher StatementPropMatcher, OptionMatcher SemicolonPropMatcher)
            {
                this.StatementPropMatcher = StatementPropMatcher;
                this.SemicolonPropMatcher = SemicolonPropMatcher;
            }

            /// <summary>
            /// The Statement result is checked first. A failure there is returned before the
            /// Semicolon matcher is consulted.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TdsStatementSColon t))
                {
                    return MatchResult.Fail;
                }

                IMatchResult comp = new MatchResult(true);
                // Statement is always matched as a compound, with no Specified flag involved.
                IMatchResult prop = StatementPropMatcher.MatchCompound(t.Statement);
                if (!prop.Success)
                {
                    return prop;
                }
                comp = comp.Combine(prop);

                // Semicolon uses the same four-case presence rule as the option properties in the
                // classes above.
                if (t.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                {
                    prop = SemicolonPropMatcher.Matcher.MatchAtom(t.Semicolon.Value);
                }
                else if (!t.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                {
                    prop = new MatchResult(true);
                }
                else
                {
                    prop = MatchResult.Fail;
                }
                if (!prop.Success)
                {
                    // At this point prop is the Semicolon result; the Statement result was already
                    // combined into comp.
                    return prop;
                }
                comp = comp.Combine(prop);
                return comp;
            }

            /// <summary>
            /// Enumerates each Statement result and then each Semicolon result reachable from it,
            /// yielding the final state of every complete pair.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult comp = currBs;
                if (!(compound is TdsStatementSColon t))
                {
                    yield break;
                }

                // The Statement matcher is seeded with currBs, and every state it yields becomes
                // the seed for the Semicolon step.
                foreach (IMatchResult bs1 in StatementPropMatcher.MultiMatchCompound(t.Statement, comp, ctxt))
                {
                    comp = bs1;
                    IEnumerable<IMatchResult> semicolonMatches;
                    if (t.Semicolon.HasValue && SemicolonPropMatcher.Specified)
                    {
                        semicolonMatches = SemicolonPropMatcher.Matcher.MultiMatchAtom(t.Semicolon.Value, comp, ctxt);
                    }
                    else if (!t.Semicolon.HasValue && !SemicolonPropMatcher.Specified)
                    {
                        semicolonMatches = MatchResult.SingleElementSequence(comp);
                    }
                    else
                    {
                        // A Semicolon presence mismatch is found on the first Statement result. If
                        // the Statement sequence is non-empty, the enumeration then ends with no
                        // results.
                        yield break;
                    }

                    foreach (IMatchResult bs2 in semicolonMatches)
                    {
                        comp = bs2;
                        yield return comp;
                    }
                }
            }

            /// <summary>
            /// Writes "(TdsStatementSColon _: ((@`_.Statement` :X)&amp;(@`_.Semicolon` :Y)))",
            /// where X comes from the plain matcher and Y from the option matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsStatementSColon _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Statement` :");
                StatementPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Semicolon` :");
                SemicolonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsSuppress node by the optional properties Point, Set, OnOrOff and
        /// Parameters, tested in that order. Parameters is the only compound among them.
        /// </summary>
        public class TdsSuppressMatcher : BaseTypeMatcher
        {
            private OptionMatcher PointPropMatcher;
            private OptionMatcher SetPropMatcher;
            private OptionMatcher OnOrOffPropMatcher;
            /// <summary>
            /// Wraps the matcher for the optional Parameters compound, which is tested through
            /// MatchCompound and MultiMatchCompound rather than the atom entry points.
            /// </summary>
            private OptionMatcher ParametersPropMatcher;

            public TdsSuppressMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher OnOrOffPropMatcher, OptionMatcher ParametersPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.SetPropMatcher = SetPropMatcher;
                this.OnOrOffPropMatcher = OnOrOffPropMatcher;
                this.ParametersPropMatcher = ParametersPropMatcher;
            }

            /// <summary>
            /// Single-result match across the four properties. The first failing property's own
            /// result is returned, and no later property is tested.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TdsSuppress t))
                {
                    return MatchResult.Fail;
                }

                IMatchResult comp = new MatchResult(true);
                IMatchResult prop1;
                if (t.Point.HasValue && PointPropMatcher.Specified)
                {
                    prop1 = PointPropMatcher.Matcher.MatchAtom(t.Point.Value);
                }
                else if (!t.Point.HasValue && !PointPropMatcher.Specified)
                {
                    prop1 = new MatchResult(true);
                }
                else
                {
                    prop1 = MatchResult.Fail;
                }
                // A Point failure returns before the other three properties are looked at.
                if (!prop1.Success)
                {
                    return prop1;
                }
                comp = comp.Combine(prop1);

                IMatchResult prop2;
                if (t.Set.HasValue && SetPropMatcher.Specified)
                {
                    prop2 = SetPropMatcher.Matcher.MatchAtom(t.Set.Value);
                }
                else if (!t.Set.HasValue && !SetPropMatcher.Specified)
                {
                    prop2 = new MatchResult(true);
                }
                else
                {
                    prop2 = MatchResult.Fail;
                }
                if (!prop2.Success)
                {
                    return prop2;
                }
                comp = comp.Combine(prop2);

                IMatchResult prop3;
                if (t.OnOrOff.HasValue && OnOrOffPropMatcher.Specified)
                {
                    prop3 = OnOrOffPropMatcher.Matcher.MatchAtom(t.OnOrOff.Value);
                }
                else if (!t.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified)
                {
                    prop3 = new MatchResult(true);
                }
                else
                {
                    prop3 = MatchResult.Fail;
                }
                if (!prop3.Success)
                {
                    return prop3;
                }
                comp = comp.Combine(prop3);

                IMatchResult prop4;
                // Parameters follows the same presence rule as the atoms, but its value is a
                // compound.
                if (t.Parameters.HasValue && ParametersPropMatcher.Specified)
                {
                    // Uses the compound entry point because Parameters holds a node, not an atom.
                    prop4 = ParametersPropMatcher.Matcher.MatchCompound(t.Parameters.Value);
                }
                else if (!t.Parameters.HasValue && !ParametersPropMatcher.Specified)
                {
                    prop4 = new MatchResult(true);
                }
                else
                {
                    prop4 = MatchResult.Fail;
                }
                if (!prop4.Success)
                {
                    return prop4;
                }
                // Reached only when all four properties succeeded. comp now holds the seed
                // combined with four sub-results.
                comp = comp.Combine(prop4);
                return comp;
            }

            /// <summary>
            /// Enumerates nested Point, Set, OnOrOff and Parameters results, four levels deep, each
            /// seeded with the state from the level above. Only full four-property chains are
            /// yielded.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult comp = currBs;
                if (!(compound is TdsSuppress t))
                {
                    yield break;
                }

                IEnumerable<IMatchResult> pointMatches;
                if (t.Point.HasValue && PointPropMatcher.Specified)
                {
                    pointMatches = PointPropMatcher.Matcher.MultiMatchAtom(t.Point.Value, comp, ctxt);
                }
                else if (!t.Point.HasValue && !PointPropMatcher.Specified)
                {
                    pointMatches = MatchResult.SingleElementSequence(comp);
                }
                else
                {
                    // A Point presence mismatch produces an empty sequence.
                    yield break;
                }

                foreach (IMatchResult bs1 in pointMatches)
                {
                    comp = bs1;
                    IEnumerable<IMatchResult> setMatches;
                    if (t.Set.HasValue && SetPropMatcher.Specified)
                    {
                        setMatches = SetPropMatcher.Matcher.MultiMatchAtom(t.Set.Value, comp, ctxt);
                    }
                    else if (!t.Set.HasValue && !SetPropMatcher.Specified)
                    {
                        setMatches = MatchResult.SingleElementSequence(comp);
                    }
                    else
                    {
                        // A Set presence mismatch is independent of the Point result, so the
                        // enumeration ends on the first Point result.
                        yield break;
                    }

                    foreach (IMatchResult bs2 in setMatches)
                    {
                        comp = bs2;
                        IEnumerable<IMatchResult> onOrOffMatches;
                        if (t.OnOrOff.HasValue && OnOrOffPropMatcher.Specified)
                        {
                            onOrOffMatches = OnOrOffPropMatcher.Matcher.MultiMatchAtom(t.OnOrOff.Value, comp, ctxt);
                        }
                        else if (!t.OnOrOff.HasValue && !OnOrOffPropMatcher.Specified)
                        {
                            onOrOffMatches = MatchResult.SingleElementSequence(comp);
                        }
                        else
                        {
                            // The same applies to OnOrOff: a mismatch ends the enumeration at the
                            // first pass through this level.
                            yield break;
                        }

                        foreach (IMatchResult bs3 in onOrOffMatches)
                        {
                            comp = bs3;
                            IEnumerable<IMatchResult> parametersMatches;
                            if (t.Parameters.HasValue && ParametersPropMatcher.Specified)
                            {
                                // Parameters is enumerated through the compound entry point,
                                // seeded with the OnOrOff state reached so far.
                                parametersMatches = ParametersPropMatcher.Matcher.MultiMatchCompound(t.Parameters.Value, comp, ctxt);
                            }
                            else if (!t.Parameters.HasValue && !ParametersPropMatcher.Specified)
                            {
                                parametersMatches = MatchResult.SingleElementSequence(comp);
                            }
                            else
                            {
                                // A Parameters presence mismatch ends the enumeration at the
                                // innermost level.
                                yield break;
                            }

                            // Each Parameters result is the final state of one complete
                            // four-property chain.
                            foreach (IMatchResult bs4 in parametersMatches)
                            {
                                comp = bs4;
                                yield return comp;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the four properties in matching order, each as "(@`_.Name` :pattern)", joined
            /// by "&amp;" and wrapped in "(TdsSuppress _: (" and "))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsSuppress _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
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
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Parameters` :");
                ParametersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a TdsSuppressParameters node whose single Parameters property is a two-way
        /// choice between an atom (Value1) and a compound (Value2).
        /// </summary>
        public class TdsSuppressParametersMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Holds the expected alternative in Kind and the matcher for that alternative in
            /// Matcher.
            /// </summary>
            private ChoiceMatcher ParametersPropMatcher;

            public TdsSuppressParametersMatcher(ChoiceMatcher ParametersPropMatcher)
            {
                this.ParametersPropMatcher = ParametersPropMatcher;
            }

            /// <summary>
            /// Single-result match. It fails on a wrong node type, on a kind different from
            /// ParametersPropMatcher.Kind, or when the sub-matcher fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TdsSuppressParameters t))
                {
                    return MatchResult.Fail;
                }

                IMatchResult comp = new MatchResult(true);
                IMatchResult prop;
                // For example, with a matcher built for Value1 and a node holding Value1, the atom
                // is passed to the sub-matcher. If the node held Value2, this would fail at once.
                if (t.Parameters.Kind == ParametersPropMatcher.Kind)
                {
                    if (t.Parameters.Kind == ChoiceKind.Value1)
                    {
                        prop = ParametersPropMatcher.Matcher.MatchAtom(t.Parameters.Value1);
                    }
                    else if (t.Parameters.Kind == ChoiceKind.Value2)
                    {
                        prop = ParametersPropMatcher.Matcher.MatchCompound(t.Parameters.Value2);
                    }
                    else
                    {
                        // Any kind other than Value1 or Value2 fails, even when it equals the
                        // matcher's Kind.
                        prop = MatchResult.Fail;
                    }
                }
                else
                {
                    prop = MatchResult.Fail;
                }

                if (!prop.Success)
                {
                    // The sub-matcher's own failing result goes back to the caller.
                    return prop;
                }
                comp = comp.Combine(prop);
                return comp;
            }

            /// <summary>
            /// Yields the sub-matcher's results for the active alternative, seeded with currBs. A
            /// wrong node type or a kind mismatch yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult comp = currBs;
                // Reading t.Parameters after || is valid only because the type test succeeded;
                // when it fails, the second operand is not evaluated.
                if (!(compound is TdsSuppressParameters t) || t.Parameters.Kind != ParametersPropMatcher.Kind)
                {
                    yield break;
                }

                IEnumerable<IMatchResult> matches;
                if (t.Parameters.Kind == ChoiceKind.Value1)
                {
                    matches = ParametersPropMatcher.Matcher.MultiMatchAtom(t.Parameters.Value1, comp, ctxt);
                }
                else if (t.Parameters.Kind == ChoiceKind.Value2)
                {
                    matches = ParametersPropMatcher.Matcher.MultiMatchCompound(t.Parameters.Value2, comp, ctxt);
                }
                else
                {
                    yield break;
                }

                // Results are passed through one for one, in the order the sub-matcher yields
                // them.
                foreach (IMatchResult bs in matches)
                {
                    comp = bs;
                    yield return comp;
                }
            }

            /// <summary>
            /// Writes "(TdsSuppressParameters _: ((@`_.Parameters` :" followed by the choice
            /// matcher's pattern and ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsSuppressParameters _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Parameters` :");
                ParametersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TdsTdpMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Point and Set are optional atoms. Tdpid is an optional compound and is tested
            /// through the compound entry points.
            /// </summary>
            private OptionMatcher PointPropMatcher;
            private OptionMatcher SetPropMatcher;
            private OptionMatcher TdpidPropMatcher;

            /// <summary>
            /// Stores the three option matchers, which Match and MultiMatchCompound consult in the
            /// order Point, Set, Tdpid.
            /// </summary>
            public TdsTdpMatcher(OptionMatcher PointPropMatcher, OptionMatcher SetPropMatcher, OptionMatcher TdpidPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.SetPropMatcher = SetPropMatcher;
                this.TdpidPropMatcher = TdpidPropMatcher;
            }

            /// <summary>
            /// Single-result match for TdsTdp nodes. It fails at the first property whose presence
            /// or sub-match does not fit, and returns that property's result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if (!(compound is TdsTdp t))
                {
                    return MatchResult.Fail;
                }

                IMatchResult comp = new MatchResult(true);
                IMatchResult prop1;
                if (t.Point.HasValue && PointPropMatcher.Specified)
                {
                    prop1 = PointPropMatcher.Matcher.MatchAtom(t.Point.Value);
                }
                else if (!t.Point.HasValue && !PointPropMatcher.Specified)
                {
                    prop1 = new MatchResult(true);
                }
                else
                {
                    prop1 = MatchResult.Fail;
                }
                if (!prop1.Success)
                {
                    return prop1;
                }
                comp = comp.Combine(prop1);

                IMatchResult prop2;
                if (t.Set.HasValue && SetPropMatcher.Specified)
                {
                    prop2 = SetPropMatcher.Matcher.MatchAtom(t.Set.Value);
                }
                else if (!t.Set.HasValue && !SetPropMatcher.Specified)
                {
                    prop2 = new MatchResult(true);
                }
                else
                {
                    prop2 = MatchResult.Fail;
                }
                if (!prop2.Success)
                {
                    return prop2;
                }
                comp = comp.Combine(prop2);

                IMatchResult prop3;
                // Tdpid uses the same four-case presence rule: both present, so match; both
                // absent, so succeed; otherwise fail.
                if (t.Tdpid.HasValue && TdpidPropMatcher.Specified)
                {
                    // Tdpid holds a compound, so MatchCompound is used here, unlike MatchAtom for
                    // Point and Set.
                    prop3 = TdpidPropMatcher.Matcher.MatchCompound(t.Tdpid.Value);
                }
                else if (!t.Tdpid.HasValue && !TdpidPropMatcher.Specified)
                {
                    prop3 = new MatchResult(true);
                }
                else
                {
                    prop3 = MatchResult.Fail;
                }
                if (!prop3.Success)
                {
                    return prop3;
                }
                // Reached only after all three properties succeeded. The combined result is the
                // seed plus the three sub-results.
                comp = comp.Combine(prop3);
                return comp;
            }

            /// <summary>
            /// Enumerates Point, then Set, then Tdpid results, each seeded with the state produced
            /// by the level above, and yields only chains in which all three matched.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult comp = currBs;
                if (!(compound is TdsTdp t))
                {
                    yield break;
                }

                IEnumerable<IMatchResult> pointMatches;
                if (t.Point.HasValue && PointPropMatcher.Specified)
                {
                    pointMatches = PointPropMatcher.Matcher.MultiMatchAtom(t.Point.Value, comp, ctxt);
                }
                else if (!t.Point.HasValue && !PointPropMatcher.Specified)
                {
                    pointMatches = MatchResult.SingleElementSequence(comp);
                }
                else
                {
                    // A Point presence mismatch makes the whole enumeration empty.
                    yield break;
                }

                foreach (IMatchResult bs1 in pointMatches)
                {
                    comp = bs1;
                    IEnumerable<IMatchResult> setMatches;
                    if (t.Set.HasValue && SetPropMatcher.Specified)
                    {
                        setMatches = SetPropMatcher.Matcher.MultiMatchAtom(t.Set.Value, comp, ctxt);
                    }
                    else if (!t.Set.HasValue && !SetPropMatcher.Specified)
                    {
                        setMatches = MatchResult.SingleElementSequence(comp);
                    }
                    else
                    {
                        // A Set presence mismatch does not depend on the Point result, so it ends
                        // the enumeration on the first pass before any yield.
                        yield break;
                    }

                    foreach (IMatchResult bs2 in setMatches)
                    {
                        comp = bs2;
                        IEnumerable<IMatchResult> tdpidMatches;
                        if (t.Tdpid.HasValue && TdpidPropMatcher.Specified)
                        {
                            // Tdpid is enumerated as a compound, seeded with the state reached
                            // after Set.
                            tdpidMatches = TdpidPropMatcher.Matcher.MultiMatchCompound(t.Tdpid.Value, comp, ctxt);
                        }
                        else if (!t.Tdpid.HasValue && !TdpidPropMatcher.Specified)
                        {
                            tdpidMatches = MatchResult.SingleElementSequence(comp);
                        }
                        else
                        {
                            // A Tdpid presence mismatch also ends the enumeration on the first
                            // pass.
                            yield break;
                        }

                        // Each Tdpid result is the final state of one complete Point–Set–Tdpid
                        // chain and is yielded as it is.
                        foreach (IMatchResult bs3 in tdpidMatches)
                        {
                            comp = bs3;
                            yield return comp;
                        }
                    }
                }
            }
        }
    }
}
