/*
 * Structural matchers for three DTSX node kinds, plus the fields and constructor of a fourth. Each
 * matcher first tests a node's type, then tests its properties against sub-matchers supplied at
 * construction. Every full matcher has the same three parts. Match returns one result, combining
 * bindings property by property. MultiMatchCompound enumerates every way the properties can match
 * by threading the running result through nested loops. GenerateMatchinePattern writes a textual
 * pattern in the same property order. Optional properties use OptionMatcher, where the node's
 * value and the matcher's Specified flag must agree on presence.
 */
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Dtsx.AST.AMG {
    public abstract partial class MatcherProcessor: BaseMatcherProcessor {
        public partial class DtsxReferenceMetadataMatcher : BaseTypeMatcher {
            /// <summary>
            /// Stores the sequence matcher for the node's Columns collection; Match and
            /// MultiMatchCompound below read only this one sub-matcher.
            /// </summary>
            public DtsxReferenceMetadataMatcher(ISeqMatcher<DtsxReferenceColumn> ColumnsPropMatcher) {
                this.ColumnsPropMatcher = ColumnsPropMatcher;
            }
            /// <summary>
            /// Succeeds only when the compound is a DtsxReferenceMetadata and its Columns match.
            /// The result starts as a bare success so that Combine adds the column bindings onto an
            /// empty base.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is DtsxReferenceMetadata) {
                    var _ = (DtsxReferenceMetadata)compound;
                    // Starting from a plain success means a node with no constraints beyond its
                    // type still yields a usable result to combine into.
                    var matchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Index 0 makes the sequence matcher start at the first element, so the
                    // pattern is checked against the whole column list rather than a tail of it.
                    var subMatchResult = ColumnsPropMatcher.Match(0, _.Columns);
                    // The failing sub-result is returned as is rather than replaced with
                    // MatchResult.Fail, so whatever the sequence matcher reports on failure
                    // reaches the caller unchanged.
                    if (!subMatchResult.Success) {
                        return subMatchResult;
                    }
                    // Combine merges the column bindings into the running result; with one
                    // property, this is the final answer.
                    matchResult = matchResult.Combine(subMatchResult);
                    return matchResult;
                } 
                else {
                    // Any other node type fails outright without touching the column matcher. This
                    // includes a null compound, since the is test is false for null.
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Backtracking variant of Match. It yields each alternative binding set the column
            /// matcher finds, each built on currBs, the bindings the caller has already collected.
            /// An empty sequence means no match.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult matchResult = currBs;
                if (compound is DtsxReferenceMetadata) {
                    var _ = (DtsxReferenceMetadata)compound;
                    // The running result is passed in so the column matcher can check against and
                    // extend earlier bindings; each alternative it produces is yielded straight
                    // on.
                    foreach (var m in ColumnsPropMatcher.MultiMatch(0, _.Columns, matchResult, ctxt)) {
                        matchResult = m;
                        yield return matchResult;
                    }
                } 
                else {
                    // A type mismatch yields nothing, which callers see as no match rather than as
                    // an error.
                    yield break;
                }
            }
            /// <summary>
            /// Writes the textual form of this matcher. If the column matcher writes X, the output
            /// is (DtsxReferenceMetadata _: ((@`_.Columns` :X))), with three parentheses opened
            /// before X and three closed after it.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("DtsxReferenceMetadata _");
                builder.Append(": (");
                builder.Append("(");
                // The backquoted path labels which member the nested pattern applies to; the
                // sub-matcher appends its own text directly after the colon.
                builder.Append("@`_.Columns` :");
                ColumnsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a DtsxScriptProject node against two sequence matchers for its collections and
        /// eight option matchers for its single-valued properties, checking them in field order.
        /// </summary>
        public class DtsxScriptProjectMatcher : BaseTypeMatcher {
            /// <summary>
            /// Applied to ProjectItems and Breakpoints from index 0; Match requires both to succeed
            /// before any optional property is examined.
            /// </summary>
            ISeqMatcher<DtsxScriptProjectProjectItem> ProjectItemsPropMatcher;
            ISeqMatcher<DtsxScriptProjectBreakpoint> BreakpointsPropMatcher;
            /// <summary>
            /// Each OptionMatcher pairs a Specified flag with an inner Matcher; the flag must agree
            /// with whether the node's property HasValue.
            /// </summary>
            OptionMatcher BinaryItemPropMatcher;
            OptionMatcher NamePropMatcher;
            OptionMatcher VSTAMajorVersionPropMatcher;
            OptionMatcher VSTAMinorVersionPropMatcher;
            OptionMatcher LanguagePropMatcher;
            OptionMatcher EntryPointPropMatcher;
            OptionMatcher ReadOnlyVariablesPropMatcher;
            OptionMatcher ReadWriteVariablesPropMatcher;

            /// <summary>
            /// Each argument is stored in the field of the same name. Eight parameters share the
            /// type OptionMatcher, so swapping two still compiles but checks a property with
            /// another property's matcher. Callers must keep this positional order.
            /// </summary>
            public DtsxScriptProjectMatcher(ISeqMatcher<DtsxScriptProjectProjectItem> ProjectItemsPropMatcher, ISeqMatcher<DtsxScriptProjectBreakpoint> BreakpointsPropMatcher, OptionMatcher BinaryItemPropMatcher, OptionMatcher NamePropMatcher, OptionMatcher VSTAMajorVersionPropMatcher, OptionMatcher VSTAMinorVersionPropMatcher, OptionMatcher LanguagePropMatcher, OptionMatcher EntryPointPropMatcher, OptionMatcher ReadOnlyVariablesPropMatcher, OptionMatcher ReadWriteVariablesPropMatcher) {
                this.ProjectItemsPropMatcher = ProjectItemsPropMatcher;
                this.BreakpointsPropMatcher = BreakpointsPropMatcher;
                this.BinaryItemPropMatcher = BinaryItemPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
                this.VSTAMajorVersionPropMatcher = VSTAMajorVersionPropMatcher;
                this.VSTAMinorVersionPropMatcher = VSTAMinorVersionPropMatcher;
                this.LanguagePropMatcher = LanguagePropMatcher;
                this.EntryPointPropMatcher = EntryPointPropMatcher;
                this.ReadOnlyVariablesPropMatcher = ReadOnlyVariablesPropMatcher;
                this.ReadWriteVariablesPropMatcher = ReadWriteVariablesPropMatcher;
            }
            /// <summary>
            /// Short-circuits on the first failing property and returns that property's result, so
            /// later properties are never evaluated. On success, all ten sub-results are merged by
            /// Combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is DtsxScriptProject) {
                    var _ = (DtsxScriptProject)compound;
                    // Base success that each property's result is combined into, in the order
                    // checked.
                    var matchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    var subMatchResult = ProjectItemsPropMatcher.Match(0, _.ProjectItems);
                    if (!subMatchResult.Success) {
                        return subMatchResult;
                    }
                    matchResult = matchResult.Combine(subMatchResult);
                    subMatchResult = BreakpointsPropMatcher.Match(0, _.Breakpoints);
                    if (!subMatchResult.Success) {
                        return subMatchResult;
                    }
                    matchResult = matchResult.Combine(subMatchResult);
                    // An optional property has four cases. If the value is present and the matcher
                    // specified, the inner matcher decides. If both are absent, the check succeeds
                    // with no bindings. If only one side is present, it fails. For example, a
                    // project with BinaryItem set fails against a matcher built with BinaryItem
                    // unspecified.
                    if (_.BinaryItem.HasValue && BinaryItemPropMatcher.Specified) {
                        subMatchResult = BinaryItemPropMatcher.Matcher.MatchCompound(_.BinaryItem.Value);
                    }
                    else if (!_.BinaryItem.HasValue && !BinaryItemPropMatcher.Specified) {
                        // Both sides absent counts as agreement, so an unset property matches a
                        // matcher that asks for nothing.
                        subMatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else {
                        subMatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subMatchResult.Success) {
                        return subMatchResult;
                    }
                    matchResult = matchResult.Combine(subMatchResult);
                    // Name follows the same presence rule as BinaryItem; the same block repeats
                    // for each remaining optional property below.
                    if (_.Name.HasValue && NamePropMatcher.Specified) {
                        subMatchResult = NamePropMatcher.Matcher.MatchCompound(_.Name.Value);
                    }
                    else if (!_.Name.HasValue && !NamePropMatcher.Specified) {
                        subMatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else {
                        subMatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subMatchResult.Success) {
                        return subMatchResult;
                    }
                    matchResult = matchResult.Combine(subMatchResult);
                    // The major and minor version numbers are checked separately, so a pattern can
                    // constrain one and require the other to be absent.
                    if (_.VSTAMajorVersion.HasValue && VSTAMajorVersionPropMatcher.Specified) {
                        subMatchResult = VSTAMajorVersionPropMatcher.Matcher.MatchCompound(_.VSTAMajorVersion.Value);
                    }
                    else if (!_.VSTAMajorVersion.HasValue && !VSTAMajorVersionPropMatcher.Specified) {
                        subMatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else {
                        subMatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subMatchResult.Success) {
                        return subMatchResult;
                    }
                    matchResult = matchResult.Combine(subMatchResult);
                    if (_.VSTAMinorVersion.HasValue && VSTAMinorVersionPropMatcher.Specified) {
                        subMatchResult = VSTAMinorVersionPropMatcher.Matcher.MatchCompound(_.VSTAMinorVersion.Value);
                    }
                    else if (!_.VSTAMinorVersion.HasValue && !VSTAMinorVersionPropMatcher.Specified) {
                        subMatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else {
                        subMatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subMatchResult.Success) {
                        return subMatchResult;
                    }
                    matchResult = matchResult.Combine(subMatchResult);
                    // Language is checked only after both version properties have passed.
                    if (_.Language.HasValue && LanguagePropMatcher.Specified) {
                        subMatchResult = LanguagePropMatcher.Matcher.MatchCompound(_.Language.Value);
                    }
                    else if (!_.Language.HasValue && !LanguagePropMatcher.Specified) {
                        subMatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else {
                        subMatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subMatchResult.Success) {
                        return subMatchResult;
                    }
                    matchResult = matchResult.Combine(subMatchResult);
                    if (_.EntryPoint.HasValue && EntryPointPropMatcher.Specified) {
                        subMatchResult = EntryPointPropMatcher.Matcher.MatchCompound(_.EntryPoint.Value);
                    }
                    else if (!_.EntryPoint.HasValue && !EntryPointPropMatcher.Specified) {
                        subMatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else {
                        subMatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subMatchResult.Success) {
                        return subMatchResult;
                    }
                    matchResult = matchResult.Combine(subMatchResult);
                    // ReadOnlyVariables and ReadWriteVariables are independent options; one being
                    // set does not excuse the other's presence mismatch.
                    if (_.ReadOnlyVariables.HasValue && ReadOnlyVariablesPropMatcher.Specified) {
                        subMatchResult = ReadOnlyVariablesPropMatcher.Matcher.MatchCompound(_.ReadOnlyVariables.Value);
                    }
                    else if (!_.ReadOnlyVariables.HasValue && !ReadOnlyVariablesPropMatcher.Specified) {
                        subMatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else {
                        subMatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subMatchResult.Success) {
                        return subMatchResult;
                    }
                    matchResult = matchResult.Combine(subMatchResult);
                    if (_.ReadWriteVariables.HasValue && ReadWriteVariablesPropMatcher.Specified) {
                        subMatchResult = ReadWriteVariablesPropMatcher.Matcher.MatchCompound(_.ReadWriteVariables.Value);
                    }
                    else if (!_.ReadWriteVariables.HasValue && !ReadWriteVariablesPropMatcher.Specified) {
                        subMatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else {
                        subMatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subMatchResult.Success) {
                        return subMatchResult;
                    }
                    // Every check passed, so the combined result carries bindings from all ten
                    // properties, in the order they were tested.
                    matchResult = matchResult.Combine(subMatchResult);
                    return matchResult;
                } 
                else {
                    // Wrong node type; none of the ten sub-matchers is consulted.
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Enumerates every consistent way all ten properties can match, as a depth-first
            /// search. Each loop level takes one alternative from its property's matcher and hands
            /// the running result to the next level. For example, 2 ProjectItems alternatives, each
            /// with 3 Breakpoints alternatives, give 6 results when every option level passes its
            /// input through once.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult matchResult = currBs;
                if (compound is DtsxScriptProject) {
                    var _ = (DtsxScriptProject)compound;
                    // Outer loop: each ProjectItems alternative becomes the starting bindings for
                    // the Breakpoints search.
                    foreach (var m in ProjectItemsPropMatcher.MultiMatch(0, _.ProjectItems, matchResult, ctxt)) {
                        matchResult = m;
                        // Breakpoints is matched against the bindings from the current
                        // ProjectItems alternative, so only alternatives consistent with that
                        // choice come back.
                        foreach (var m_1 in BreakpointsPropMatcher.MultiMatch(0, _.Breakpoints, matchResult, ctxt)) {
                            matchResult = m_1;
                                IEnumerable<IMatchResult> mc;
                            // Unlike Match, the presence check here chooses a sequence rather than
                            // a single result. It either delegates to the inner matcher or, when
                            // both sides are absent, yields a one-element sequence holding the
                            // current result unchanged.
                            if (_.BinaryItem.HasValue && BinaryItemPropMatcher.Specified) {
                                mc = BinaryItemPropMatcher.Matcher.MultiMatchCompound(_.BinaryItem.Value, matchResult, ctxt);
                            }
                            else if (!_.BinaryItem.HasValue && !BinaryItemPropMatcher.Specified) {
                                // Passing matchResult through untouched keeps the bindings from
                                // the outer levels for the next property.
                                mc = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(matchResult);
                            }
                            else {
                                // A presence mismatch ends the whole enumeration. The check
                                // depends only on the node and the matcher, not on the bindings,
                                // so every pass gives the same answer. No alternative that could
                                // have succeeded is skipped.
                                yield break;
                            }
                            // matchResult is overwritten at each level, and each inner level reads
                            // the value its enclosing loop just set, so bindings accumulate from
                            // outer to inner.
                            foreach (var m_2 in mc) {
                                matchResult = m_2;
                                IEnumerable<IMatchResult> mj;
                                if (_.Name.HasValue && NamePropMatcher.Specified) {
                                    // The current matchResult is passed by value when the sequence
                                    // is created, so reassigning the variable in deeper loops does
                                    // not change the starting point of this sequence.
                                    mj = NamePropMatcher.Matcher.MultiMatchCompound(_.Name.Value, matchResult, ctxt);
                                }
                                else if (!_.Name.HasValue && !NamePropMatcher.Specified) {
                                    mj = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(matchResult);
                                }
                                else {
                                    yield break;
                                }
                                foreach (var m_3 in mj) {
                                    matchResult = m_3;
                                IEnumerable<IMatchResult> me, md;
                                    if (_.VSTAMajorVersion.HasValue && VSTAMajorVersionPropMatcher.Specified) {
                                        // The major-version sequence is rebuilt for each Name
                                        // alternative, from the bindings that alternative
                                        // produced.
                                        me = VSTAMajorVersionPropMatcher.Matcher.MultiMatchCompound(_.VSTAMajorVersion.Value, matchResult, ctxt);
                                    }
                                    else if (!_.VSTAMajorVersion.HasValue && !VSTAMajorVersionPropMatcher.Specified) {
                                        me = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(matchResult);
                                    }
                                    else {
                                        yield break;
                                    }
                                    foreach (var m_4 in me) {
                                        matchResult = m_4;
                                        IEnumerable<IMatchResult> mf, mg;
                                        if (_.VSTAMinorVersion.HasValue && VSTAMinorVersionPropMatcher.Specified) {
                                            // The minor-version sequence is rebuilt for each
                                            // major-version alternative.
                                            md = VSTAMinorVersionPropMatcher.Matcher.MultiMatchCompound(_.VSTAMinorVersion.Value, matchResult, ctxt);
                                        }
                                        else if (!_.VSTAMinorVersion.HasValue && !VSTAMinorVersionPropMatcher.Specified) {
                                            // Both minor-version sides are absent: one
                                            // pass-through result, so this level neither
                                            // multiplies nor removes alternatives.
                                            md = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(matchResult);
                                        }
                                        else {
                                            yield break;
                                        }
                                        foreach (var m_5 in md) {
                                            matchResult = m_5;
                                            if (_.Language.HasValue && LanguagePropMatcher.Specified) {
                                                // Language is matched against the bindings
                                                // accumulated through the minor-version level.
                                                mf = LanguagePropMatcher.Matcher.MultiMatchCompound(_.Language.Value, matchResult, ctxt);
                                            }
                                            else if (!_.Language.HasValue && !LanguagePropMatcher.Specified) {
                                                mf = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(matchResult);
                                            }
                                            else {
                                                yield break;
                                            }
                                            foreach (var m_6 in mf) {
                                                matchResult = m_6;
                                            IEnumerable<IMatchResult> mh, mi;
                                                if (_.EntryPoint.HasValue && EntryPointPropMatcher.Specified) {
                                                    // EntryPoint follows the same pattern, seeded with
                                                    // the current Language alternative.
                                                    mg = EntryPointPropMatcher.Matcher.MultiMatchCompound(_.EntryPoint.Value, matchResult, ctxt);
                                                }
                                                else if (!_.EntryPoint.HasValue && !EntryPointPropMatcher.Specified) {
                                                    mg = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(matchResult);
                                                }
                                                else {
                                                    yield break;
                                                }
                                                foreach (var m_7 in mg) {
                                                    matchResult = m_7;
                                                    if (_.ReadOnlyVariables.HasValue && ReadOnlyVariablesPropMatcher.Specified) {
                                                        // ReadOnlyVariables is matched inside the EntryPoint
                                                        // loop, so every EntryPoint alternative is tried
                                                        // with it.
                                                        mh = ReadOnlyVariablesPropMatcher.Matcher.MultiMatchCompound(_.ReadOnlyVariables.Value, matchResult, ctxt);
                                                    }
                                                    else if (!_.ReadOnlyVariables.HasValue && !ReadOnlyVariablesPropMatcher.Specified) {
                                                        mh = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(matchResult);
                                                    }
                                                    else {
                                                        yield break;
                                                    }
                                                    foreach (var m_8 in mh) {
                                                        matchResult = m_8;
                                                        if (_.ReadWriteVariables.HasValue && ReadWriteVariablesPropMatcher.Specified) {
                                                            // ReadWriteVariables is the innermost property; its
                                                            // alternatives are the final candidates.
                                                            mi = ReadWriteVariablesPropMatcher.Matcher.MultiMatchCompound(_.ReadWriteVariables.Value, matchResult, ctxt);
                                                        }
                                                        else if (!_.ReadWriteVariables.HasValue && !ReadWriteVariablesPropMatcher.Specified) {
                                                            mi = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(matchResult);
                                                        }
                                                        else {
                                                            yield break;
                                                        }
                                                        // Only the innermost level yields, so a result
                                                        // reaches the caller only after all ten properties
                                                        // have matched along one path.
                                                        foreach (var m_9 in mi) {
                                                            matchResult = m_9;
                                                            yield return matchResult;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                } 
                else {
                    // Wrong node type: the sequence is empty.
                    yield break;
                }
            }
            /// <summary>
            /// Emits the ten property patterns, joined by &amp; in the order Match checks them,
            /// wrapped as (DtsxScriptProject _: ( ... )). Each OptionMatcher writes its own text
            /// after its label.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("DtsxScriptProject _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ProjectItems` :");
                ProjectItemsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // An & appears only between property groups, so ten groups produce nine
                // separators. Adding a property means adding both a separator and a group.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Breakpoints` :");
                BreakpointsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.BinaryItem` :");
                BinaryItemPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.VSTAMajorVersion` :");
                VSTAMajorVersionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.VSTAMinorVersion` :");
                VSTAMinorVersionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Language` :");
                LanguagePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.EntryPoint` :");
                EntryPointPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ReadOnlyVariables` :");
                ReadOnlyVariablesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ReadWriteVariables` :");
                ReadWriteVariablesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the property list and the outer group opened at the start, balancing the
                // two opened before the first property.
                builder.Append(")");
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matches a DtsxScriptProjectBinaryItem by its TextContents, which has a plain matcher,
        /// and by its optional Name.
        /// </summary>
        public class DtsxScriptProjectBinaryItemMatcher : BaseTypeMatcher {
            /// <summary>
            /// TextContents has no presence check; the property goes straight to this matcher's
            /// MatchCompound.
            /// </summary>
            IMatcher TextContentsPropMatcher;
            OptionMatcher NamePropMatcher;

            public DtsxScriptProjectBinaryItemMatcher(IMatcher TextContentsPropMatcher, OptionMatcher NamePropMatcher) {
                this.TextContentsPropMatcher = TextContentsPropMatcher;
                this.NamePropMatcher = NamePropMatcher;
            }
            /// <summary>
            /// Same short-circuit shape as the project matcher: TextContents first, then the Name
            /// presence rule, merging both on success.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (compound is DtsxScriptProjectBinaryItem) {
                    var _ = (DtsxScriptProjectBinaryItem)compound;
                    var matchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    // Checked first, so a TextContents failure returns before Name is examined.
                    var subMatchResult = TextContentsPropMatcher.MatchCompound(_.TextContents);
                    if (!subMatchResult.Success) {
                        return subMatchResult;
                    }
                    matchResult = matchResult.Combine(subMatchResult);
                    // Name must be present exactly when its matcher is Specified; either mismatch
                    // fails.
                    if (_.Name.HasValue && NamePropMatcher.Specified) {
                        subMatchResult = NamePropMatcher.Matcher.MatchCompound(_.Name.Value);
                    }
                    else if (!_.Name.HasValue && !NamePropMatcher.Specified) {
                        subMatchResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else {
                        subMatchResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!subMatchResult.Success) {
                        return subMatchResult;
                    }
                    matchResult = matchResult.Combine(subMatchResult);
                    return matchResult;
                } 
                else {
                    return Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
            }
            /// <summary>
            /// Two nested levels. Each TextContents alternative is extended by the Name step,
            /// giving one result per successful pair.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult matchResult = currBs;
                if (compound is DtsxScriptProjectBinaryItem) {
                    var _ = (DtsxScriptProjectBinaryItem)compound;
                    // The caller's bindings seed the TextContents search, so its alternatives stay
                    // consistent with what has already been bound.
                    foreach (var m in TextContentsPropMatcher.MultiMatchCompound(_.TextContents, matchResult, ctxt)) {
                        matchResult = m;
                            IEnumerable<IMatchResult> md;
                        if (_.Name.HasValue && NamePropMatcher.Specified) {
                            md = NamePropMatcher.Matcher.MultiMatchCompound(_.Name.Value, matchResult, ctxt);
                        }
                        else if (!_.Name.HasValue && !NamePropMatcher.Specified) {
                            md = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(matchResult);
                        }
                        else {
                            // A Name presence mismatch does not depend on the bindings, so it
                            // stops the enumeration on the first pass.
                            yield break;
                        }
                        foreach (var m_1 in md) {
                            matchResult = m_1;
                            yield return matchResult;
                        }
                    }
                } 
                else {
                    yield break;
                }
            }
            /// <summary>
            /// Writes (DtsxScriptProjectBinaryItem _: ((@`_.TextContents` :T)&amp;(@`_.Name` :N)))
            /// when the sub-matchers write T and N.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("DtsxScriptProjectBinaryItem _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.TextContents` :");
                TextContentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class DtsxScriptProjectBreakpointMatcher : BaseTypeMatcher {
            /// <summary>
            /// Holds one OptionMatcher for each optional breakpoint property, eleven in all; unlike
            /// the project matcher, there are no sequence matchers here.
            /// </summary>
            OptionMatcher NamePropMatcher;
            OptionMatcher EnabledPropMatcher;
            OptionMatcher FunctionPropMatcher;
            OptionMatcher FilePropMatcher;
            OptionMatcher LinePropMatcher;
            OptionMatcher ColumnPropMatcher;
            OptionMatcher ConditionPropMatcher;
            OptionMatcher ConditionTypePropMatcher;
            OptionMatcher LanguagePropMatcher;
            OptionMatcher HitCountPropMatcher;
            OptionMatcher HitCountTypePropMatcher;

            /// <summary>
            /// Each argument is stored in the field of the same name. All eleven parameters are
            /// OptionMatcher, so a caller that swaps two still compiles but attaches a matcher to
            /// the wrong property; argument order must follow this list.
            /// </summary>
            public DtsxScriptProjectBreakpointMatcher(OptionMatcher NamePropMatcher, OptionMatcher EnabledPropMatcher, OptionMatcher FunctionPropMatcher, OptionMatcher FilePropMatcher, OptionMatcher LinePropMatcher, OptionMatcher ColumnPropMatcher, OptionMatcher ConditionPropMatcher, OptionMatcher ConditionTypePropMatcher, OptionMatcher LanguagePropMatcher, OptionMatcher HitCountPropMatcher, OptionMatcher HitCountTypePropMatcher) {
                this.NamePropMatcher = NamePropMatcher;
                this.EnabledPropMatcher = EnabledPropMatcher;
                this.FunctionPropMatcher = FunctionPropMatcher;
                this.FilePropMatcher = FilePropMatcher;
                this.LinePropMatcher = LinePropMatcher;
                this.ColumnPropMatcher = ColumnPropMatcher;
                this.ConditionPropMatcher = ConditionPropMatcher;
                this.ConditionTypePropMatcher = ConditionTypePropMatcher;
                this.LanguagePropMatcher = LanguagePropMatcher;
                this.HitCountPropMatcher = HitCountPropMatcher;
                this.HitCountTypePropMatcher = HitCountTypePropMatcher;
            }
        }
    }
}
