/*
 * Matches Oracle SQL syntax-tree nodes against patterns, using one nested matcher class per node
 * type, each holding one sub-matcher per node property. Match checks the node's runtime type, then
 * runs the property sub-matchers in declaration order. It returns the first failing sub-result
 * unchanged, and otherwise folds every success into one result with Combine. MultiMatchCompound
 * does the same lazily with nested loops: each property's candidates are seeded with the result
 * reached by the previous property, so a yielded value is built from the whole chain. Optional
 * properties match only when the node's presence agrees with whether the pattern specifies them,
 * and choice properties only when both sides carry the same Kind. GenerateMatchinePattern writes
 * each matcher back out as text, joining property sub-patterns with '&'.
 */
using System.Collections;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.Ora.Sql.Ast;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG {

    public abstract partial class MatcherProcessor:BaseMatcherProcessor {

        public partial class OraJobClauseMatcher : BaseTypeMatcher {

            /// <summary>
            /// Single-property check: a node that is not an OraJobClause fails at once; otherwise
            /// the outcome is the ParenthesizedExpr sub-match, combined into an initial success.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (!(compound is OraJobClause)) {
                    return MatchResult.Fail;
                }

                OraJobClause oraJobClause = (OraJobClause)compound;
                // Starts from a plain success so Combine has something to fold into, which also
                // makes a matcher with no failing property return success.
                IMatchResult result = new MatchResult(true);

                IMatchResult resParenthesizedExprPropMatcher = ParenthesizedExprPropMatcher.MatchCompound(oraJobClause.ParenthesizedExpr);
                if (!resParenthesizedExprPropMatcher.Success) {
                    // The failing sub-result is returned itself rather than MatchResult.Fail, so
                    // whatever the sub-matcher reports reaches the caller unchanged.
                    return resParenthesizedExprPropMatcher;
                }
                result = result.Combine(resParenthesizedExprPropMatcher);

                return result;
            }

            /// <summary>
            /// Yields one result for each way ParenthesizedExpr can match, each seeded with currBs;
            /// a node of another type yields nothing instead of a failure value.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult current = currBs;
                if (compound is OraJobClause) {
                    var oraJobClause = (OraJobClause)compound;


                    foreach (var IMatchResultparenthesizedExprItem in ParenthesizedExprPropMatcher.MultiMatchCompound(oraJobClause.ParenthesizedExpr, current, ctxt)) {
                        current = IMatchResultparenthesizedExprItem;
                        yield return current;
                    }
                }
            }

            /// <summary>
            /// Emits '(OraJobClause _: ((@`_.ParenthesizedExpr` :', then the sub-matcher's own
            /// pattern, then ')))'; the three closing parentheses balance the three opened before
            /// the sub-pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraJobClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.ParenthesizedExpr` :");
                ParenthesizedExprPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches an OraLogfileNologfileClause on three properties, a required atom and two
        /// optional compounds, all of which must agree for a match.
        /// </summary>
        public class OraLogfileNologfileClauseMatcher : BaseTypeMatcher {

            /// <summary>
            /// Applied to the clause's LogfileNologfile value through MatchAtom and MultiMatchAtom,
            /// so it is treated as an atom, not a compound.
            /// </summary>
            private IMatcher LogfileNologfilePropMatcher;

            /// <summary>
            /// Specified tells whether the pattern expects a LabelNameColon; only when it does is
            /// Matcher used to check the node's value.
            /// </summary>
            private OptionMatcher LabelNameColonPropMatcher;

            private OptionMatcher LogFileNamePropMatcher;

            /// <summary>
            /// Stores the three sub-matchers as given; the parameter order is also the order in
            /// which Match and MultiMatchCompound check the properties.
            /// </summary>
            public OraLogfileNologfileClauseMatcher(IMatcher LogfileNologfilePropMatcher, OptionMatcher LabelNameColonPropMatcher, OptionMatcher LogFileNamePropMatcher) {
                this.LogfileNologfilePropMatcher = LogfileNologfilePropMatcher;
                this.LabelNameColonPropMatcher = LabelNameColonPropMatcher;
                this.LogFileNamePropMatcher = LogFileNamePropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                if (!(compound is OraLogfileNologfileClause)) {
                    return MatchResult.Fail;
                }

                OraLogfileNologfileClause oraLogfileNologfileClause = (OraLogfileNologfileClause)compound;
                IMatchResult result = new MatchResult(true);

                // Checked first, so a failure here returns before either optional property is
                // looked at.
                IMatchResult resLogfileNologfilePropMatcher = LogfileNologfilePropMatcher.MatchAtom(oraLogfileNologfileClause.LogfileNologfile);
                if (!resLogfileNologfilePropMatcher.Success) {
                    return resLogfileNologfilePropMatcher;
                }
                result = result.Combine(resLogfileNologfilePropMatcher);

                IMatchResult resLabelNameColonPropMatcher;

                // Three-way rule for an optional property: present and specified delegates to the
                // sub-matcher, absent and unspecified counts as success, and a mismatch either way
                // fails. For example, a clause that has a label, checked against a pattern that
                // leaves the label unspecified, fails here.
                if (oraLogfileNologfileClause.LabelNameColon.HasValue && LabelNameColonPropMatcher.Specified) {
                    resLabelNameColonPropMatcher = LabelNameColonPropMatcher.Matcher.MatchCompound(oraLogfileNologfileClause.LabelNameColon.Value);
                }
                else if (!oraLogfileNologfileClause.LabelNameColon.HasValue && !LabelNameColonPropMatcher.Specified) {
                    resLabelNameColonPropMatcher = new MatchResult(true);
                }
                else {
                    resLabelNameColonPropMatcher = MatchResult.Fail;
                }
                if (!resLabelNameColonPropMatcher.Success) {
                    return resLabelNameColonPropMatcher;
                }
                result = result.Combine(resLabelNameColonPropMatcher);

                IMatchResult resLogFileNamePropMatcher;

                // Same presence rule for LogFileName, reached only after LogfileNologfile and the
                // label have both passed.
                if (oraLogfileNologfileClause.LogFileName.HasValue && LogFileNamePropMatcher.Specified) {
                    resLogFileNamePropMatcher = LogFileNamePropMatcher.Matcher.MatchCompound(oraLogfileNologfileClause.LogFileName.Value);
                }
                else if (!oraLogfileNologfileClause.LogFileName.HasValue && !LogFileNamePropMatcher.Specified) {
                    resLogFileNamePropMatcher = new MatchResult(true);
                }
                else {
                    resLogFileNamePropMatcher = MatchResult.Fail;
                }
                if (!resLogFileNamePropMatcher.Success) {
                    return resLogFileNamePropMatcher;
                }
                result = result.Combine(resLogFileNamePropMatcher);

                return result;
            }

            /// <summary>
            /// Enumerates every combination lazily. For each LogfileNologfile result it takes each
            /// label result built on it, and for each of those every file-name result built on
            /// that. If LogfileNologfile yields two results and each optional property yields one,
            /// two results come out.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult current = currBs;
                if (compound is OraLogfileNologfileClause) {
                    var oraLogfileNologfileClause = (OraLogfileNologfileClause)compound;


                    foreach (var IMatchResultlogfileNologfileItem in LogfileNologfilePropMatcher.MultiMatchAtom(oraLogfileNologfileClause.LogfileNologfile, current, ctxt)) {
                        current = IMatchResultlogfileNologfileItem;

                        IEnumerable<IMatchResult> labelNameColonItems;
                        // A presence mismatch on the label leaves the outer loop via break;
                        // nothing follows that loop, so the enumeration ends with no further
                        // results.
                        if (oraLogfileNologfileClause.LabelNameColon.HasValue && LabelNameColonPropMatcher.Specified)
                            labelNameColonItems = LabelNameColonPropMatcher.Matcher.MultiMatchCompound(oraLogfileNologfileClause.LabelNameColon.Value, current, ctxt);
                        else if (!oraLogfileNologfileClause.LabelNameColon.HasValue && !LabelNameColonPropMatcher.Specified)
                            labelNameColonItems = MatchResult.SingleElementSequence(current);
                        else
                            break;

                        // When both sides lack the label, SingleElementSequence passes current,
                        // the LogfileNologfile result, through unchanged as the only candidate.
                        foreach (var IMatchResultlabelNameColonItem in labelNameColonItems) {
                            current = IMatchResultlabelNameColonItem;

                            IEnumerable<IMatchResult> logFileNameItems;
                            // A mismatch on LogFileName ends the whole enumeration with yield
                            // break, so any remaining outer candidates are not tried.
                            if (oraLogfileNologfileClause.LogFileName.HasValue && LogFileNamePropMatcher.Specified)
                                logFileNameItems = LogFileNamePropMatcher.Matcher.MultiMatchCompound(oraLogfileNologfileClause.LogFileName.Value, current, ctxt);
                            else if (!oraLogfileNologfileClause.LogFileName.HasValue && !LogFileNamePropMatcher.Specified)
                                logFileNameItems = MatchResult.SingleElementSequence(current);
                            else
                                yield break;

                            foreach (var IMatchResultlogFileNameItem in logFileNameItems) {
                                current = IMatchResultlogFileNameItem;

                                // Each yielded value comes from the innermost step, which was
                                // seeded with the label result, itself seeded with the
                                // LogfileNologfile result.
                                yield return current;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Produces '(OraLogfileNologfileClause _: ((@`_.LogfileNologfile`
            /// :…)&amp;(@`_.LabelNameColon` :…)&amp;(@`_.LogFileName` :…)))', with each ellipsis
            /// filled by the corresponding sub-matcher in the same order Match checks them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraLogfileNologfileClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LogfileNologfile` :");
                LogfileNologfilePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LabelNameColon` :");
                LabelNameColonPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.LogFileName` :");
                LogFileNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches an OraOpaqueFormatSpec by running a sequence matcher over its OpaqueFormat items
        /// of type IOraOpaqueFormat.
        /// </summary>
        public class OraOpaqueFormatSpecMatcher : BaseTypeMatcher {

            private ISeqMatcher<IOraOpaqueFormat> OpaqueFormatPropMatcher;

            public OraOpaqueFormatSpecMatcher(ISeqMatcher<IOraOpaqueFormat> OpaqueFormatPropMatcher) {
                this.OpaqueFormatPropMatcher = OpaqueFormatPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                if (!(compound is OraOpaqueFormatSpec)) {
                    return MatchResult.Fail;
                }

                OraOpaqueFormatSpec oraOpaqueFormatSpec = (OraOpaqueFormatSpec)compound;
                IMatchResult result = new MatchResult(true);

                // The 0 is the start position handed to the sequence matcher, so matching begins
                // at the first OpaqueFormat item.
                IMatchResult resOpaqueFormatPropMatcher = OpaqueFormatPropMatcher.Match(0, oraOpaqueFormatSpec.OpaqueFormat);
                if (!resOpaqueFormatPropMatcher.Success) {
                    return resOpaqueFormatPropMatcher;
                }
                result = result.Combine(resOpaqueFormatPropMatcher);

                return result;
            }

            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult current = currBs;
                if (compound is OraOpaqueFormatSpec) {
                    var oraOpaqueFormatSpec = (OraOpaqueFormatSpec)compound;


                    // MultiMatch also starts at position 0 and may yield several results; each is
                    // passed through as it arrives, seeded with currBs.
                    foreach (var IMatchResultopaqueFormatItem in OpaqueFormatPropMatcher.MultiMatch(0, oraOpaqueFormatSpec.OpaqueFormat, current, ctxt)) {
                        current = IMatchResultopaqueFormatItem;
                        yield return current;
                    }
                }
            }

            /// <summary>
            /// Writes '(OraOpaqueFormatSpec _: ((@`_.OpaqueFormat` :', the sequence matcher's
            /// pattern, and ')))'.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraOpaqueFormatSpec _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.OpaqueFormat` :");
                OpaqueFormatPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches an OraRecordFormatInfo on an optional leading spec, a two-way record choice and
        /// an optional trailing spec, checked in that order.
        /// </summary>
        public class OraRecordFormatInfoMatcher : BaseTypeMatcher {

            private OptionMatcher LeadingSpecOptionPropMatcher;

            /// <summary>
            /// Kind on this ChoiceMatcher names the alternative the pattern expects; the node's
            /// RecordOption must carry the same Kind to match.
            /// </summary>
            private ChoiceMatcher RecordOptionPropMatcher;

            private OptionMatcher SpecOptionPropMatcher;

            public OraRecordFormatInfoMatcher(OptionMatcher LeadingSpecOptionPropMatcher, ChoiceMatcher RecordOptionPropMatcher, OptionMatcher SpecOptionPropMatcher) {
                this.LeadingSpecOptionPropMatcher = LeadingSpecOptionPropMatcher;
                this.RecordOptionPropMatcher = RecordOptionPropMatcher;
                this.SpecOptionPropMatcher = SpecOptionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                if (!(compound is OraRecordFormatInfo)) {
                    return MatchResult.Fail;
                }

                OraRecordFormatInfo oraRecordFormatInfo = (OraRecordFormatInfo)compound;
                IMatchResult result = new MatchResult(true);

                IMatchResult resLeadingSpecOptionPropMatcher;

                // Presence rule: both present delegates, both absent succeeds, and any mismatch
                // fails before RecordOption is examined.
                if (oraRecordFormatInfo.LeadingSpecOption.HasValue && LeadingSpecOptionPropMatcher.Specified) {
                    resLeadingSpecOptionPropMatcher = LeadingSpecOptionPropMatcher.Matcher.MatchCompound(oraRecordFormatInfo.LeadingSpecOption.Value);
                }
                else if (!oraRecordFormatInfo.LeadingSpecOption.HasValue && !LeadingSpecOptionPropMatcher.Specified) {
                    resLeadingSpecOptionPropMatcher = new MatchResult(true);
                }
                else {
                    resLeadingSpecOptionPropMatcher = MatchResult.Fail;
                }
                if (!resLeadingSpecOptionPropMatcher.Success) {
                    return resLeadingSpecOptionPropMatcher;
                }
                result = result.Combine(resLeadingSpecOptionPropMatcher);

                IMatchResult resRecordOptionPropMatcher;

                // Kinds must agree first. With equal Kind 1 the sub-matcher sees Value1, with Kind
                // 2 it sees Value2, and any other Kind fails even when both sides agree on it.
                if (oraRecordFormatInfo.RecordOption.Kind == RecordOptionPropMatcher.Kind) {
                    if (oraRecordFormatInfo.RecordOption.Kind == 1) {
                        resRecordOptionPropMatcher = RecordOptionPropMatcher.Matcher.MatchCompound(oraRecordFormatInfo.RecordOption.Value1);
                    }
                    else if (oraRecordFormatInfo.RecordOption.Kind == 2) {
                        resRecordOptionPropMatcher = RecordOptionPropMatcher.Matcher.MatchCompound(oraRecordFormatInfo.RecordOption.Value2);
                    }
                    else {
                        resRecordOptionPropMatcher = MatchResult.Fail;
                    }
                }
                else {
                    resRecordOptionPropMatcher = MatchResult.Fail;
                }
                if (!resRecordOptionPropMatcher.Success) {
                    return resRecordOptionPropMatcher;
                }
                result = result.Combine(resRecordOptionPropMatcher);

                IMatchResult resSpecOptionPropMatcher;

                // The trailing SpecOption follows the same presence rule as LeadingSpecOption and
                // is reached only after RecordOption has matched.
                if (oraRecordFormatInfo.SpecOption.HasValue && SpecOptionPropMatcher.Specified) {
                    resSpecOptionPropMatcher = SpecOptionPropMatcher.Matcher.MatchCompound(oraRecordFormatInfo.SpecOption.Value);
                }
                else if (!oraRecordFormatInfo.SpecOption.HasValue && !SpecOptionPropMatcher.Specified) {
                    resSpecOptionPropMatcher = new MatchResult(true);
                }
                else {
                    resSpecOptionPropMatcher = MatchResult.Fail;
                }
                if (!resSpecOptionPropMatcher.Success) {
                    return resSpecOptionPropMatcher;
                }
                result = result.Combine(resSpecOptionPropMatcher);

                return result;
            }

            /// <summary>
            /// Three nested levels, one per property in declaration order. A leading-spec presence
            /// mismatch ends the enumeration with yield break before any loop starts.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult current = currBs;
                if (compound is OraRecordFormatInfo) {
                    var oraRecordFormatInfo = (OraRecordFormatInfo)compound;

                    IEnumerable<IMatchResult> leadingSpecOptionItems;
                    if (oraRecordFormatInfo.LeadingSpecOption.HasValue && LeadingSpecOptionPropMatcher.Specified)
                        leadingSpecOptionItems = LeadingSpecOptionPropMatcher.Matcher.MultiMatchCompound(oraRecordFormatInfo.LeadingSpecOption.Value, current, ctxt);
                    else if (!oraRecordFormatInfo.LeadingSpecOption.HasValue && !LeadingSpecOptionPropMatcher.Specified)
                        leadingSpecOptionItems = MatchResult.SingleElementSequence(current);
                    else
                        yield break;

                    foreach (var IMatchResultleadingSpecOptionItem in leadingSpecOptionItems) {
                        current = IMatchResultleadingSpecOptionItem;

                        // Kind agreement does not depend on the leading-spec result but is tested
                        // inside the loop; a mismatch breaks out on the first candidate, so
                        // nothing is yielded.
                        if (oraRecordFormatInfo.RecordOption.Kind != RecordOptionPropMatcher.Kind)
                            break;

                        IEnumerable<IMatchResult> recordOptionItems;
                        // Kind 1 and 2 select Value1 or Value2; any other kind leaves through
                        // break with no results, which agrees with what Match returns for it.
                        if (oraRecordFormatInfo.RecordOption.Kind == 1)
                            recordOptionItems = RecordOptionPropMatcher.Matcher.MultiMatchCompound(oraRecordFormatInfo.RecordOption.Value1, current, ctxt);
                        else if (oraRecordFormatInfo.RecordOption.Kind == 2)
                            recordOptionItems = RecordOptionPropMatcher.Matcher.MultiMatchCompound(oraRecordFormatInfo.RecordOption.Value2, current, ctxt);
                        else
                            break;

                        foreach (var IMatchResultrecordOptionItem in recordOptionItems) {
                            current = IMatchResultrecordOptionItem;

                            IEnumerable<IMatchResult> specOptionItems;
                            // A SpecOption presence mismatch stops the whole enumeration with
                            // yield break, including any leading-spec or record candidates not yet
                            // tried.
                            if (oraRecordFormatInfo.SpecOption.HasValue && SpecOptionPropMatcher.Specified)
                                specOptionItems = SpecOptionPropMatcher.Matcher.MultiMatchCompound(oraRecordFormatInfo.SpecOption.Value, current, ctxt);
                            else if (!oraRecordFormatInfo.SpecOption.HasValue && !SpecOptionPropMatcher.Specified)
                                specOptionItems = MatchResult.SingleElementSequence(current);
                            else
                                yield break;

                            foreach (var IMatchResultspecOptionItem in specOptionItems) {
                                current = IMatchResultspecOptionItem;

                                yield return current;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Produces '(OraRecordFormatInfo _: ((@`_.LeadingSpecOption`
            /// :…)&amp;(@`_.RecordOption` :…)&amp;(@`_.SpecOption` :…)))', filling each part from
            /// the matching sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraRecordFormatInfo _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.LeadingSpecOption` :");
                LeadingSpecOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RecordOption` :");
                RecordOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SpecOption` :");
                SpecOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches an OraTerminatedBy whose Value is a two-way choice: Kind 1 carries an atom and
        /// Kind 2 a compound.
        /// </summary>
        public class OraTerminatedByMatcher : BaseTypeMatcher {

            /// <summary>
            /// One ChoiceMatcher serves both alternatives: its Kind picks the branch, and its
            /// Matcher is used as an atom matcher for Kind 1 and as a compound matcher for Kind 2.
            /// </summary>
            private ChoiceMatcher ValuePropMatcher;

            public OraTerminatedByMatcher(ChoiceMatcher ValuePropMatcher) {
                this.ValuePropMatcher = ValuePropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                if (!(compound is OraTerminatedBy)) {
                    return MatchResult.Fail;
                }

                OraTerminatedBy oraTerminatedBy = (OraTerminatedBy)compound;
                IMatchResult result = new MatchResult(true);

                IMatchResult resValuePropMatcher;

                // Kind is compared first. With equal Kind 1, Value1 goes to MatchAtom; with Kind
                // 2, Value2 goes to MatchCompound; anything else fails.
                if (oraTerminatedBy.Value.Kind == ValuePropMatcher.Kind) {
                    if (oraTerminatedBy.Value.Kind == 1) {
                        resValuePropMatcher = ValuePropMatcher.Matcher.MatchAtom(oraTerminatedBy.Value.Value1);
                    }
                    else if (oraTerminatedBy.Value.Kind == 2) {
                        resValuePropMatcher = ValuePropMatcher.Matcher.MatchCompound(oraTerminatedBy.Value.Value2);
                    }
                    else {
                        resValuePropMatcher = MatchResult.Fail;
                    }
                }
                else {
                    resValuePropMatcher = MatchResult.Fail;
                }
                if (!resValuePropMatcher.Success) {
                    return resValuePropMatcher;
                }
                result = result.Combine(resValuePropMatcher);

                return result;
            }

            /// <summary>
            /// The if chain has no final else, so a Kind mismatch, or an agreed Kind other than 1
            /// or 2, simply yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult current = currBs;
                if (compound is OraTerminatedBy) {
                    var oraTerminatedBy = (OraTerminatedBy)compound;
                    if (oraTerminatedBy.Value.Kind == ValuePropMatcher.Kind) {
                        if (oraTerminatedBy.Value.Kind == 1)
                            foreach (var IMatchResultvalueValue1Item in ValuePropMatcher.Matcher.MultiMatchAtom(oraTerminatedBy.Value.Value1, current, ctxt)) {
                                current = IMatchResultvalueValue1Item;

                                yield return current;
                            }
                        else if (oraTerminatedBy.Value.Kind == 2)
                            foreach (var IMatchResultvalueValue2Item in ValuePropMatcher.Matcher.MultiMatchCompound(oraTerminatedBy.Value.Value2, current, ctxt)) {
                                current = IMatchResultvalueValue2Item;

                                yield return current;
                            }
                    }
                }
            }

            /// <summary>
            /// Writes '(OraTerminatedBy _: ((@`_.Value` :', the choice matcher's pattern, and
            /// ')))'.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraTerminatedBy _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches an OraVersionClause on an optional Equal atom followed by a required
        /// VersionOption compound.
        /// </summary>
        public class OraVersionClauseMatcher : BaseTypeMatcher {

            private OptionMatcher EqualPropMatcher;

            private IMatcher VersionOptionPropMatcher;

            public OraVersionClauseMatcher(OptionMatcher EqualPropMatcher, IMatcher VersionOptionPropMatcher) {
                this.EqualPropMatcher = EqualPropMatcher;
                this.VersionOptionPropMatcher = VersionOptionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                if (!(compound is OraVersionClause)) {
                    return MatchResult.Fail;
                }

                OraVersionClause oraVersionClause = (OraVersionClause)compound;
                IMatchResult result = new MatchResult(true);

                IMatchResult resEqualPropMatcher;

                // Equal is matched as an atom; a presence mismatch fails here before VersionOption
                // is checked.
                if (oraVersionClause.Equal.HasValue && EqualPropMatcher.Specified) {
                    resEqualPropMatcher = EqualPropMatcher.Matcher.MatchAtom(oraVersionClause.Equal.Value);
                }
                else if (!oraVersionClause.Equal.HasValue && !EqualPropMatcher.Specified) {
                    resEqualPropMatcher = new MatchResult(true);
                }
                else {
                    resEqualPropMatcher = MatchResult.Fail;
                }
                if (!resEqualPropMatcher.Success) {
                    return resEqualPropMatcher;
                }
                result = result.Combine(resEqualPropMatcher);

                // VersionOption is required, so it is always matched once the Equal check has
                // passed.
                IMatchResult resVersionOptionPropMatcher = VersionOptionPropMatcher.MatchCompound(oraVersionClause.VersionOption);
                if (!resVersionOptionPropMatcher.Success) {
                    return resVersionOptionPropMatcher;
                }
                result = result.Combine(resVersionOptionPropMatcher);

                return result;
            }

            /// <summary>
            /// Both branches end in the same VersionOption loop. When Equal is present, its results
            /// seed that loop; when both sides lack Equal, currBs seeds it directly. A presence
            /// mismatch enters neither branch and yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult current = currBs;
                if (compound is OraVersionClause) {
                    var oraVersionClause = (OraVersionClause)compound;
                    if (oraVersionClause.Equal.HasValue && EqualPropMatcher.Specified)
                        foreach (var IMatchResultequalItem in EqualPropMatcher.Matcher.MultiMatchAtom(oraVersionClause.Equal.Value, current, ctxt)) {
                            current = IMatchResultequalItem;

                            // current here is the Equal result, so every VersionOption candidate
                            // builds on what Equal matched.
                            foreach (var IMatchResultversionOptionItem in VersionOptionPropMatcher.MultiMatchCompound(oraVersionClause.VersionOption, current, ctxt)) {
                                current = IMatchResultversionOptionItem;
                                yield return current;
                            }
                        }
                    else if (!oraVersionClause.Equal.HasValue && !EqualPropMatcher.Specified)
                        foreach (var IMatchResultversionOptionItem in VersionOptionPropMatcher.MultiMatchCompound(oraVersionClause.VersionOption, current, ctxt)) {
                            current = IMatchResultversionOptionItem;

                            yield return current;
                        }
                }
            }

            /// <summary>
            /// Produces '(OraVersionClause _: ((@`_.Equal` :…)&amp;(@`_.VersionOption` :…)))', with
            /// each part filled by its sub-matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraVersionClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Equal` :");
                EqualPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.VersionOption` :");
                VersionOptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches an OraVersionString by handing its Version compound to a single sub-matcher.
        /// </summary>
        public class OraVersionStringMatcher : BaseTypeMatcher {

            private IMatcher VersionPropMatcher;

            public OraVersionStringMatcher(IMatcher VersionPropMatcher) {
                this.VersionPropMatcher = VersionPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                if (!(compound is OraVersionString)) {
                    return MatchResult.Fail;
                }

                OraVersionString oraVersionString = (OraVersionString)compound;
                IMatchResult result = new MatchResult(true);

                // The Version sub-match decides the outcome alone: it is returned as-is on failure
                // and combined into the initial success otherwise.
                IMatchResult resVersionPropMatcher = VersionPropMatcher.MatchCompound(oraVersionString.Version);
                if (!resVersionPropMatcher.Success) {
                    return resVersionPropMatcher;
                }
                result = result.Combine(resVersionPropMatcher);

                return result;
            }

            /// <summary>
            /// Each Version candidate is yielded in turn, seeded with currBs; a node of another
            /// type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult current = currBs;
                if (compound is OraVersionString) {
                    var oraVersionString = (OraVersionString)compound;
                    foreach (var IMatchResultversionItem in VersionPropMatcher.MultiMatchCompound(oraVersionString.Version, current, ctxt)) {
                        current = IMatchResultversionItem;
                        yield return current;
                    }
                }
            }

            /// <summary>
            /// For a sub-pattern P this writes '(OraVersionString _: ((@`_.Version` :P)))'.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraVersionString _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Version` :");
                VersionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        /// <summary>
        /// Matches an OraWorkeridClause by its Number, which is matched as a compound rather than
        /// an atom.
        /// </summary>
        public class OraWorkeridClauseMatcher : BaseTypeMatcher {

            private IMatcher NumberPropMatcher;

            public OraWorkeridClauseMatcher(IMatcher NumberPropMatcher) {
                this.NumberPropMatcher = NumberPropMatcher;
            }

            public override IMatchResult Match(ICompound compound) {
                if (!(compound is OraWorkeridClause)) {
                    return MatchResult.Fail;
                }

                OraWorkeridClause oraWorkeridClause = (OraWorkeridClause)compound;
                IMatchResult result = new MatchResult(true);

                // The Number sub-match alone decides success; a failing result is passed back
                // unchanged.
                IMatchResult resNumberPropMatcher = NumberPropMatcher.MatchCompound(oraWorkeridClause.Number);
                if (!resNumberPropMatcher.Success) {
                    return resNumberPropMatcher;
                }
                result = result.Combine(resNumberPropMatcher);

                return result;
            }

            /// <summary>
            /// Yields each Number candidate seeded with currBs, and nothing when the node is not an
            /// OraWorkeridClause.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
                IMatchResult current = currBs;
                if (compound is OraWorkeridClause) {
                    var oraWorkeridClause = (OraWorkeridClause)compound;
                    foreach (var IMatchResultnumberItem in NumberPropMatcher.MultiMatchCompound(oraWorkeridClause.Number, current, ctxt)) {
                        current = IMatchResultnumberItem;
                        yield return current;
                    }
                }
            }

            /// <summary>
            /// Writes '(OraWorkeridClause _: ((@`_.Number` :', the Number sub-matcher's pattern,
            /// and ')))'.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder) {
                builder.Append("(");
                builder.Append("OraWorkeridClause _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Number` :");
                NumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }

        }

        public partial class OraXmlTagMatcher : BaseTypeMatcher {

            /// <summary>
            /// Applied to the tag's Literal value as an atom, through MatchAtom.
            /// </summary>
            private IMatcher LiteralPropMatcher;

            public OraXmlTagMatcher(IMatcher LiteralPropMatcher) {
                this.LiteralPropMatcher = LiteralPropMatcher;
            }

            /// <summary>
            /// Type check first, then the Literal atom match; its failing result is returned as-is,
            /// and a success is combined into a fresh success result.
            /// </summary>
            public override IMatchResult Match(ICompound compound) {
                if (!(compound is OraXmlTag)) {
                    return MatchResult.Fail;
                }

                OraXmlTag oraXmlTag = (OraXmlTag)compound;
                IMatchResult result = new MatchResult(true);

                IMatchResult resLiteralPropMatcher = LiteralPropMatcher.MatchAtom(oraXmlTag.Literal);
                if (!resLiteralPropMatcher.Success) {
                    return resLiteralPropMatcher;
                }
                result = result.Combine(resLiteralPropMatcher);

                return result;
            }

        }

    }

}
