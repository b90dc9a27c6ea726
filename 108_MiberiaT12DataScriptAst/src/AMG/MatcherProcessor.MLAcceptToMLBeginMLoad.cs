/*
 * Matches syntax tree nodes of several statement kinds against patterns built from per-property
 * sub-matchers, in two modes. Match checks the node type, then each property in a fixed order,
 * stops at the first failing sub-match, and otherwise folds every success together with Combine.
 * MultiMatchCompound instead threads the current binding result through nested loops, one level
 * per property, and yields every combination the sub-matchers allow, so a caller can walk through
 * alternatives. Optional properties pair an OptionMatcher with a nullable node value and must
 * agree on presence. GenerateMatchinePattern renders the same property order as a textual pattern.
 */
namespace Miberia.T12Data.Script.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {

        /// <summary>
        /// Matches an accept node by its optional Point, its Variables sequence, its optional From
        /// and its two-way FileOrEnvironment choice, checked in that order.
        /// </summary>
        public class TdsMLAcceptMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Optional matcher for Point; when its Specified flag is false it only accepts nodes
            /// whose Point is absent.
            /// </summary>
            private OptionMatcher PointPropMatcher;

            /// <summary>
            /// Sequence matcher applied to the whole Variables list, starting at position 0.
            /// </summary>
            private ISeqMatcher<TdsSingleAccess> VariablesPropMatcher;

            /// <summary>
            /// Same presence rule as PointPropMatcher, applied to From.
            /// </summary>
            private OptionMatcher FromPropMatcher;

            /// <summary>
            /// Choice matcher whose Kind must equal the node's FileOrEnvironment.Kind; its single
            /// Matcher is used for whichever branch value that kind selects.
            /// </summary>
            private ChoiceMatcher FileOrEnvironmentPropMatcher;

            /// <summary>
            /// Stores the four sub-matchers as given; nothing is checked here, so a null argument
            /// only surfaces when Match, MultiMatchCompound or GenerateMatchinePattern dereferences
            /// it.
            /// </summary>
            public TdsMLAcceptMatcher(OptionMatcher PointPropMatcher, ISeqMatcher<TdsSingleAccess> VariablesPropMatcher, OptionMatcher FromPropMatcher, ChoiceMatcher FileOrEnvironmentPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.VariablesPropMatcher = VariablesPropMatcher;
                this.FromPropMatcher = FromPropMatcher;
                this.FileOrEnvironmentPropMatcher = FileOrEnvironmentPropMatcher;
            }

            /// <summary>
            /// Returns the first failing sub-match unchanged, so the caller sees that specific
            /// failure rather than a generic one; only when all four properties pass does it return
            /// the combined result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // Any other node type fails outright without touching the sub-matchers.
                if (compound is TdsMLAccept _)
                {
                    IMatchResult submatch;
                    TdsMLAccept nodeCompound = ((TdsMLAccept)(compound));
                    // Starting point that each successful property result is combined into.
                    result = new MatchResult(true);
                    // Presence rule for an optional property: if both the node value and the
                    // pattern are present, the inner matcher decides; if exactly one is present,
                    // the match fails; if both are absent, it succeeds. For example, a node with
                    // no Point against a pattern whose PointPropMatcher.Specified is true fails at
                    // the check below.
                    if (((nodeCompound.Point.HasValue && this.PointPropMatcher.Specified)))
                    {
                        submatch = this.PointPropMatcher.Matcher.MatchAtom(nodeCompound.Point.Value);
                    }
                    else
                    {
                        // Reached when at least one side is absent, so this test is true exactly
                        // when the two sides disagree.
                        if (((nodeCompound.Point.HasValue || this.PointPropMatcher.Specified)))
                        {
                            return MatchResult.Fail;
                        }

                        // Neither side has a Point, which matches trivially with a fresh
                        // successful result.
                        submatch = new MatchResult(true);
                    }

                    // Stops here so later properties are never examined after a failure; the same
                    // check follows every property below.
                    if ((!submatch.Success))
                    {
                        return submatch;
                    }

                    // Each success is merged into the running result in property order: Point,
                    // then Variables, then From, then FileOrEnvironment.
                    result = result.Combine(submatch);
                    // The sequence matcher receives the full list and a start index of 0, so
                    // matching begins at the first variable.
                    submatch = this.VariablesPropMatcher.Match(0, nodeCompound.Variables);
                    if ((!submatch.Success))
                    {
                        return submatch;
                    }

                    result = result.Combine(submatch);
                    // From follows the same both-present, one-present, none-present rule as Point.
                    if (((nodeCompound.From.HasValue && this.FromPropMatcher.Specified)))
                    {
                        submatch = this.FromPropMatcher.Matcher.MatchAtom(nodeCompound.From.Value);
                    }
                    else
                    {
                        if (((nodeCompound.From.HasValue || this.FromPropMatcher.Specified)))
                        {
                            return MatchResult.Fail;
                        }

                        submatch = new MatchResult(true);
                    }

                    if ((!submatch.Success))
                    {
                        return submatch;
                    }

                    result = result.Combine(submatch);
                    // A differing Kind fails before any branch matcher runs, e.g. a node of kind 2
                    // against a choice of kind 1.
                    if ((nodeCompound.FileOrEnvironment.Kind == this.FileOrEnvironmentPropMatcher.Kind))
                    {
                        // Kind 1 selects Value1 and kind 2 selects Value2; both go through the
                        // same Matcher held by the choice.
                        if ((nodeCompound.FileOrEnvironment.Kind == 1))
                        {
                            submatch = this.FileOrEnvironmentPropMatcher.Matcher.MatchCompound(nodeCompound.FileOrEnvironment.Value1);
                        }
                        else
                        {
                            if ((nodeCompound.FileOrEnvironment.Kind == 2))
                            {
                                submatch = this.FileOrEnvironmentPropMatcher.Matcher.MatchCompound(nodeCompound.FileOrEnvironment.Value2);
                            }
                            else
                            {
                                // The kinds agree but are neither 1 nor 2, so there is no branch
                                // value to match and the node fails.
                                return MatchResult.Fail;
                            }
                        }
                    }
                    else
                    {
                        return MatchResult.Fail;
                    }

                    if ((!submatch.Success))
                    {
                        return submatch;
                    }

                    result = result.Combine(submatch);
                }
                else
                {
                    // Nodes that are not accept nodes fail.
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Enumerates every binding result under which the node matches, starting from currBs.
            /// A node of another type, or any presence or kind mismatch, yields nothing at all.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Holds the binding state passed to the next nested level; each loop reassigns it
                // to the result produced by the level above before descending.
                IMatchResult newSbs = currBs;
                if (compound is TdsMLAccept _)
                {
                    TdsMLAccept nodeCompound = ((TdsMLAccept)(compound));
                    IEnumerable<IMatchResult> submatchs;
                    // Same presence rule as Match, but a matching Point produces a sequence of
                    // alternatives instead of one result.
                    if (((nodeCompound.Point.HasValue && this.PointPropMatcher.Specified)))
                    {
                        submatchs = this.PointPropMatcher.Matcher.MultiMatchAtom(nodeCompound.Point.Value, newSbs, ctxt);
                    }
                    else
                    {
                        // yield break ends the whole enumeration, not just this branch.
                        if (((nodeCompound.Point.HasValue || this.PointPropMatcher.Specified)))
                        {
                            yield break;
                        }

                        // With no Point on either side, the current bindings pass through as the
                        // only alternative.
                        submatchs = MatchResult.SingleElementSequence(newSbs);
                    }

                    // Each alternative for Point is extended by every alternative for Variables,
                    // then From, then FileOrEnvironment. For example, with 2 Point results and 3
                    // Variables results for each, the From level is reached 6 times.
                    foreach (IMatchResult pmatch in submatchs)
                    {
                        IEnumerable<IMatchResult> submatchs_1;
                        newSbs = pmatch;
                        // Starts sequence matching at index 0 with the bindings from the Point
                        // level; if it produces no alternatives, nothing below runs and nothing is
                        // yielded for this Point alternative.
                        foreach (IMatchResult pmatch_1 in this.VariablesPropMatcher.MultiMatch(0, nodeCompound.Variables, newSbs, ctxt))
                        {
                            newSbs = pmatch_1;
                            if (((nodeCompound.From.HasValue && this.FromPropMatcher.Specified)))
                            {
                                submatchs_1 = this.FromPropMatcher.Matcher.MultiMatchAtom(nodeCompound.From.Value, newSbs, ctxt);
                            }
                            else
                            {
                                if (((nodeCompound.From.HasValue || this.FromPropMatcher.Specified)))
                                {
                                    // The presence test does not depend on the loop variables. A
                                    // mismatch is therefore found the first time this line is
                                    // reached, before anything has been yielded, and the
                                    // enumeration ends empty.
                                    yield break;
                                }

                                submatchs_1 = MatchResult.SingleElementSequence(newSbs);
                            }

                            foreach (IMatchResult smatch in submatchs_1)
                            {
                                IEnumerable<IMatchResult> submatchs_2;
                                newSbs = smatch;
                                // The kind and branch checks mirror Match; a mismatch again ends
                                // the whole enumeration through yield break.
                                if ((nodeCompound.FileOrEnvironment.Kind == this.FileOrEnvironmentPropMatcher.Kind))
                                {
                                    if ((nodeCompound.FileOrEnvironment.Kind == 1))
                                    {
                                        submatchs_2 = this.FileOrEnvironmentPropMatcher.Matcher.MultiMatchCompound(nodeCompound.FileOrEnvironment.Value1, newSbs, ctxt);
                                    }
                                    else
                                    {
                                        if ((nodeCompound.FileOrEnvironment.Kind == 2))
                                        {
                                            submatchs_2 = this.FileOrEnvironmentPropMatcher.Matcher.MultiMatchCompound(nodeCompound.FileOrEnvironment.Value2, newSbs, ctxt);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                    }
                                }
                                else
                                {
                                    yield break;
                                }

                                // Every alternative from the selected branch is yielded as a
                                // complete match of the node.
                                foreach (IMatchResult smatch_1 in submatchs_2)
                                {
                                    newSbs = smatch_1;
                                    yield return newSbs;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the pattern as text: the type name with a discard binding, then each property
            /// as "(@`_.Name` :" plus the sub-matcher's own pattern and ")". The properties are
            /// joined by "&amp;" in the same order Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // Outer parentheses wrap the whole pattern; the final two appends close the
                // property group and then this one.
                builder.Append("(");
                builder.Append("TdsMLAccept _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                this.PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Variables` :");
                this.VariablesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.From` :");
                this.FromPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FileOrEnvironment` :");
                this.FileOrEnvironmentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches an environment-style accept node by its Environment, Variable and VariableName,
        /// each a required property matched as an atom in that order.
        /// </summary>
        public class TdsMLAcceptEnvironmentMatcher : BaseTypeMatcher
        {

            private IMatcher EnvironmentPropMatcher;

            private IMatcher VariablePropMatcher;

            private IMatcher VariableNamePropMatcher;

            public TdsMLAcceptEnvironmentMatcher(IMatcher EnvironmentPropMatcher, IMatcher VariablePropMatcher, IMatcher VariableNamePropMatcher)
            {
                this.EnvironmentPropMatcher = EnvironmentPropMatcher;
                this.VariablePropMatcher = VariablePropMatcher;
                this.VariableNamePropMatcher = VariableNamePropMatcher;
            }

            /// <summary>
            /// Each property must match; the first failure is returned as it is, and later
            /// properties are not tried.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdsMLAcceptEnvironment _)
                {
                    IMatchResult submatch;
                    TdsMLAcceptEnvironment nodeCompound = ((TdsMLAcceptEnvironment)(compound));
                    result = new MatchResult(true);
                    // There is no optional handling here; every property is always passed to its
                    // matcher.
                    submatch = this.EnvironmentPropMatcher.MatchAtom(nodeCompound.Environment);
                    if ((!submatch.Success))
                    {
                        return submatch;
                    }

                    result = result.Combine(submatch);
                    submatch = this.VariablePropMatcher.MatchAtom(nodeCompound.Variable);
                    if ((!submatch.Success))
                    {
                        return submatch;
                    }

                    result = result.Combine(submatch);
                    submatch = this.VariableNamePropMatcher.MatchAtom(nodeCompound.VariableName);
                    if ((!submatch.Success))
                    {
                        return submatch;
                    }

                    result = result.Combine(submatch);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Three nested loops expand every combination of the alternatives for Environment,
            /// Variable and VariableName, each level starting from the bindings chosen above it. If
            /// any level yields nothing, that path contributes no results.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult newSbs = currBs;
                if (compound is TdsMLAcceptEnvironment _)
                {
                    TdsMLAcceptEnvironment nodeCompound = ((TdsMLAcceptEnvironment)(compound));
                    foreach (IMatchResult pmatch in this.EnvironmentPropMatcher.MultiMatchAtom(nodeCompound.Environment, newSbs, ctxt))
                    {
                        newSbs = pmatch;
                        foreach (IMatchResult pmatch_1 in this.VariablePropMatcher.MultiMatchAtom(nodeCompound.Variable, newSbs, ctxt))
                        {
                            newSbs = pmatch_1;
                            foreach (IMatchResult smatch in this.VariableNamePropMatcher.MultiMatchAtom(nodeCompound.VariableName, newSbs, ctxt))
                            {
                                newSbs = smatch;
                                yield return newSbs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Same textual layout as the accept matcher, with three properties joined by "&amp;".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsMLAcceptEnvironment _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Environment` :");
                this.EnvironmentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Variable` :");
                this.VariablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.VariableName` :");
                this.VariableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a file-style accept node by its required FileId, matched as a compound, and its
        /// optional Ignore.
        /// </summary>
        public class TdsMLAcceptFileMatcher : BaseTypeMatcher
        {

            private IMatcher FileIdPropMatcher;

            /// <summary>
            /// Presence must agree with the node's Ignore, as with the optional properties in the
            /// accept matcher.
            /// </summary>
            private OptionMatcher IgnorePropMatcher;

            public TdsMLAcceptFileMatcher(IMatcher FileIdPropMatcher, OptionMatcher IgnorePropMatcher)
            {
                this.FileIdPropMatcher = FileIdPropMatcher;
                this.IgnorePropMatcher = IgnorePropMatcher;
            }

            /// <summary>
            /// FileId is checked before Ignore, so a failing FileId is returned even when Ignore
            /// would also fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdsMLAcceptFile _)
                {
                    IMatchResult submatch;
                    TdsMLAcceptFile nodeCompound = ((TdsMLAcceptFile)(compound));
                    result = new MatchResult(true);
                    submatch = this.FileIdPropMatcher.MatchCompound(nodeCompound.FileId);
                    if ((!submatch.Success))
                    {
                        return submatch;
                    }

                    result = result.Combine(submatch);
                    // If both sides are present, the inner matcher decides; if one is present, the
                    // match fails; if neither is present, it succeeds.
                    if (((nodeCompound.Ignore.HasValue && this.IgnorePropMatcher.Specified)))
                    {
                        submatch = this.IgnorePropMatcher.Matcher.MatchCompound(nodeCompound.Ignore.Value);
                    }
                    else
                    {
                        if (((nodeCompound.Ignore.HasValue || this.IgnorePropMatcher.Specified)))
                        {
                            return MatchResult.Fail;
                        }

                        // Neither the node nor the pattern has an Ignore, so this property matches
                        // trivially.
                        submatch = new MatchResult(true);
                    }

                    if ((!submatch.Success))
                    {
                        return submatch;
                    }

                    result = result.Combine(submatch);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// For each FileId alternative, expands the Ignore alternatives and yields each
            /// resulting binding.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult newSbs = currBs;
                if (compound is TdsMLAcceptFile _)
                {
                    TdsMLAcceptFile nodeCompound = ((TdsMLAcceptFile)(compound));
                    foreach (IMatchResult pmatch in this.FileIdPropMatcher.MultiMatchCompound(nodeCompound.FileId, newSbs, ctxt))
                    {
                        IEnumerable<IMatchResult> submatchs;
                        newSbs = pmatch;
                        if (((nodeCompound.Ignore.HasValue && this.IgnorePropMatcher.Specified)))
                        {
                            submatchs = this.IgnorePropMatcher.Matcher.MultiMatchCompound(nodeCompound.Ignore.Value, newSbs, ctxt);
                        }
                        else
                        {
                            if (((nodeCompound.Ignore.HasValue || this.IgnorePropMatcher.Specified)))
                            {
                                // break leaves the FileId loop, and since nothing follows it the
                                // enumeration ends. The test is the same on every iteration, so it
                                // triggers on the first pass, before any yield.
                                break;
                            }

                            submatchs = MatchResult.SingleElementSequence(newSbs);
                        }

                        foreach (IMatchResult smatch in submatchs)
                        {
                            newSbs = smatch;
                            yield return newSbs;
                        }
                    }
                }
            }

            /// <summary>
            /// Pattern text lists FileId and then Ignore, joined by "&amp;".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsMLAcceptFile _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FileId` :");
                this.FileIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Ignore` :");
                this.IgnorePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node by a single property, AmpcheckKeyword, matched as an atom; the result is
        /// either that sub-match's failure or the combined success.
        /// </summary>
        public class TdsMLAmpCheckMatcher : BaseTypeMatcher
        {

            private IMatcher AmpcheckKeywordPropMatcher;

            public TdsMLAmpCheckMatcher(IMatcher AmpcheckKeywordPropMatcher)
            {
                this.AmpcheckKeywordPropMatcher = AmpcheckKeywordPropMatcher;
            }

            /// <summary>
            /// With one property, the node matches exactly when the keyword matcher accepts
            /// AmpcheckKeyword.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdsMLAmpCheck _)
                {
                    IMatchResult submatch;
                    TdsMLAmpCheck nodeCompound = ((TdsMLAmpCheck)(compound));
                    result = new MatchResult(true);
                    submatch = this.AmpcheckKeywordPropMatcher.MatchAtom(nodeCompound.AmpcheckKeyword);
                    if ((!submatch.Success))
                    {
                        return submatch;
                    }

                    result = result.Combine(submatch);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Yields each alternative from the keyword matcher unchanged, or nothing when the node
            /// is another type.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult newSbs = currBs;
                if (compound is TdsMLAmpCheck _)
                {
                    TdsMLAmpCheck nodeCompound = ((TdsMLAmpCheck)(compound));
                    foreach (IMatchResult smatch in this.AmpcheckKeywordPropMatcher.MultiMatchAtom(nodeCompound.AmpcheckKeyword, newSbs, ctxt))
                    {
                        newSbs = smatch;
                        yield return newSbs;
                    }
                }
            }

            /// <summary>
            /// For a keyword matcher whose own text is K, this produces "(TdsMLAmpCheck _:
            /// ((@`_.AmpcheckKeyword` :K)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsMLAmpCheck _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.AmpcheckKeyword` :");
                this.AmpcheckKeywordPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a node by a required Name, matched as an atom, and an optional InitString,
        /// matched as a compound when present on both sides.
        /// </summary>
        public class TdsMLAxsmodMatcher : BaseTypeMatcher
        {

            private IMatcher NamePropMatcher;

            /// <summary>
            /// Specified must agree with whether the node has an InitString.
            /// </summary>
            private OptionMatcher InitStringPropMatcher;

            public TdsMLAxsmodMatcher(IMatcher NamePropMatcher, OptionMatcher InitStringPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.InitStringPropMatcher = InitStringPropMatcher;
            }

            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdsMLAxsmod _)
                {
                    IMatchResult submatch;
                    TdsMLAxsmod nodeCompound = ((TdsMLAxsmod)(compound));
                    result = new MatchResult(true);
                    submatch = this.NamePropMatcher.MatchAtom(nodeCompound.Name);
                    if ((!submatch.Success))
                    {
                        return submatch;
                    }

                    result = result.Combine(submatch);
                    // For example, a node with an InitString against an unspecified option fails
                    // at the check below.
                    if (((nodeCompound.InitString.HasValue && this.InitStringPropMatcher.Specified)))
                    {
                        submatch = this.InitStringPropMatcher.Matcher.MatchCompound(nodeCompound.InitString.Value);
                    }
                    else
                    {
                        if (((nodeCompound.InitString.HasValue || this.InitStringPropMatcher.Specified)))
                        {
                            return MatchResult.Fail;
                        }

                        submatch = new MatchResult(true);
                    }

                    if ((!submatch.Success))
                    {
                        return submatch;
                    }

                    result = result.Combine(submatch);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Uses the same Name-then-InitString nesting as the file accept matcher, with break to
            /// end the enumeration on a presence mismatch.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult newSbs = currBs;
                if (compound is TdsMLAxsmod _)
                {
                    TdsMLAxsmod nodeCompound = ((TdsMLAxsmod)(compound));
                    foreach (IMatchResult pmatch in this.NamePropMatcher.MultiMatchAtom(nodeCompound.Name, newSbs, ctxt))
                    {
                        IEnumerable<IMatchResult> submatchs;
                        newSbs = pmatch;
                        if (((nodeCompound.InitString.HasValue && this.InitStringPropMatcher.Specified)))
                        {
                            submatchs = this.InitStringPropMatcher.Matcher.MultiMatchCompound(nodeCompound.InitString.Value, newSbs, ctxt);
                        }
                        else
                        {
                            if (((nodeCompound.InitString.HasValue || this.InitStringPropMatcher.Specified)))
                            {
                                // The presence test is the same on every pass, so this ends the
                                // enumeration before any result is yielded.
                                break;
                            }

                            submatchs = MatchResult.SingleElementSequence(newSbs);
                        }

                        foreach (IMatchResult smatch in submatchs)
                        {
                            newSbs = smatch;
                            yield return newSbs;
                        }
                    }
                }
            }

            /// <summary>
            /// Pattern text lists Name and then InitString.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsMLAxsmod _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InitString` :");
                this.InitStringPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a begin-delete node by an optional Point, a required TableName and an optional
        /// BeginOption, in that order.
        /// </summary>
        public class TdsMLBeginDeleteMLoadMatcher : BaseTypeMatcher
        {

            private OptionMatcher PointPropMatcher;

            private IMatcher TableNamePropMatcher;

            /// <summary>
            /// A single optional BeginOption rather than a sequence, unlike the sequence of options
            /// used by the begin matcher below.
            /// </summary>
            private OptionMatcher BeginOptionPropMatcher;

            public TdsMLBeginDeleteMLoadMatcher(OptionMatcher PointPropMatcher, IMatcher TableNamePropMatcher, OptionMatcher BeginOptionPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.TableNamePropMatcher = TableNamePropMatcher;
                this.BeginOptionPropMatcher = BeginOptionPropMatcher;
            }

            /// <summary>
            /// Point and BeginOption use the presence rule; TableName, between them, is always
            /// matched as a compound.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if (compound is TdsMLBeginDeleteMLoad _)
                {
                    IMatchResult submatch;
                    TdsMLBeginDeleteMLoad nodeCompound = ((TdsMLBeginDeleteMLoad)(compound));
                    result = new MatchResult(true);
                    if (((nodeCompound.Point.HasValue && this.PointPropMatcher.Specified)))
                    {
                        submatch = this.PointPropMatcher.Matcher.MatchAtom(nodeCompound.Point.Value);
                    }
                    else
                    {
                        if (((nodeCompound.Point.HasValue || this.PointPropMatcher.Specified)))
                        {
                            return MatchResult.Fail;
                        }

                        submatch = new MatchResult(true);
                    }

                    if ((!submatch.Success))
                    {
                        return submatch;
                    }

                    result = result.Combine(submatch);
                    // Reached only when Point passed; a failing TableName is returned, and
                    // BeginOption is not examined.
                    submatch = this.TableNamePropMatcher.MatchCompound(nodeCompound.TableName);
                    if ((!submatch.Success))
                    {
                        return submatch;
                    }

                    result = result.Combine(submatch);
                    if (((nodeCompound.BeginOption.HasValue && this.BeginOptionPropMatcher.Specified)))
                    {
                        submatch = this.BeginOptionPropMatcher.Matcher.MatchCompound(nodeCompound.BeginOption.Value);
                    }
                    else
                    {
                        if (((nodeCompound.BeginOption.HasValue || this.BeginOptionPropMatcher.Specified)))
                        {
                            return MatchResult.Fail;
                        }

                        submatch = new MatchResult(true);
                    }

                    if ((!submatch.Success))
                    {
                        return submatch;
                    }

                    result = result.Combine(submatch);
                }
                else
                {
                    result = MatchResult.Fail;
                }

                return result;
            }

            /// <summary>
            /// Expands the Point, TableName and BeginOption alternatives in turn, yielding each
            /// full combination.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult newSbs = currBs;
                if (compound is TdsMLBeginDeleteMLoad _)
                {
                    TdsMLBeginDeleteMLoad nodeCompound = ((TdsMLBeginDeleteMLoad)(compound));
                    IEnumerable<IMatchResult> submatchs;
                    if (((nodeCompound.Point.HasValue && this.PointPropMatcher.Specified)))
                    {
                        submatchs = this.PointPropMatcher.Matcher.MultiMatchAtom(nodeCompound.Point.Value, newSbs, ctxt);
                    }
                    else
                    {
                        if (((nodeCompound.Point.HasValue || this.PointPropMatcher.Specified)))
                        {
                            yield break;
                        }

                        submatchs = MatchResult.SingleElementSequence(newSbs);
                    }

                    foreach (IMatchResult pmatch in submatchs)
                    {
                        IEnumerable<IMatchResult> submatchs_1;
                        newSbs = pmatch;
                        // Every TableName alternative is tried from the bindings of the current
                        // Point alternative.
                        foreach (IMatchResult pmatch_1 in this.TableNamePropMatcher.MultiMatchCompound(nodeCompound.TableName, newSbs, ctxt))
                        {
                            newSbs = pmatch_1;
                            if (((nodeCompound.BeginOption.HasValue && this.BeginOptionPropMatcher.Specified)))
                            {
                                submatchs_1 = this.BeginOptionPropMatcher.Matcher.MultiMatchCompound(nodeCompound.BeginOption.Value, newSbs, ctxt);
                            }
                            else
                            {
                                // Like the Point check, this ends the whole enumeration; it runs
                                // before the first yield, so it cannot cut off results already
                                // produced.
                                if (((nodeCompound.BeginOption.HasValue || this.BeginOptionPropMatcher.Specified)))
                                {
                                    yield break;
                                }

                                submatchs_1 = MatchResult.SingleElementSequence(newSbs);
                            }

                            foreach (IMatchResult smatch in submatchs_1)
                            {
                                newSbs = smatch;
                                yield return newSbs;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the three properties in the same order Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("TdsMLBeginDeleteMLoad _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Point` :");
                this.PointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableName` :");
                this.TableNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.BeginOption` :");
                this.BeginOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class TdsMLBeginMLoadMatcher : BaseTypeMatcher
        {

            /// <summary>
            /// Optional sub-matchers for Point, Import and NoDrop, each with its own Specified
            /// flag.
            /// </summary>
            private OptionMatcher PointPropMatcher;

            private OptionMatcher ImportPropMatcher;

            private OptionMatcher NoDropPropMatcher;

            /// <summary>
            /// Table names and begin options are matched as sequences of TdsTableName and
            /// TdsMLBeginOption, unlike the single TableName and BeginOption of the begin-delete
            /// matcher.
            /// </summary>
            private ISeqMatcher<TdsTableName> TableNamesPropMatcher;

            private ISeqMatcher<TdsMLBeginOption> BeginOptionPropMatcher;

            /// <summary>
            /// Only stores the five sub-matchers; none of them is validated here.
            /// </summary>
            public TdsMLBeginMLoadMatcher(OptionMatcher PointPropMatcher, OptionMatcher ImportPropMatcher, OptionMatcher NoDropPropMatcher, ISeqMatcher<TdsTableName> TableNamesPropMatcher, ISeqMatcher<TdsMLBeginOption> BeginOptionPropMatcher)
            {
                this.PointPropMatcher = PointPropMatcher;
                this.ImportPropMatcher = ImportPropMatcher;
                this.NoDropPropMatcher = NoDropPropMatcher;
                this.TableNamesPropMatcher = TableNamesPropMatcher;
                this.BeginOptionPropMatcher = BeginOptionPropMatcher;
            }
        }
    }
}
