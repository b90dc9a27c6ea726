/*
 * Defines structural matchers for four AST node kinds: a link, a multi-value link, a relation
 * between multi-value links, and a source-info node that holds lists of joins, links, multi-value
 * links and relations. Each matcher keeps one sub-matcher per node property and offers three
 * operations that visit the properties in the same fixed order. Match tests a node once and folds
 * the property results into one. MultiMatchCompound lazily enumerates every combination of
 * bindings by nesting one loop per property. GenerateMatchinePattern writes a textual pattern by
 * recursing into the same sub-matchers. Optional properties go through an OptionMatcher, whose
 * Specified flag must agree with whether the node's value is present.
 */
namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using Snowflake.SnowConvert.InfPc.AST;
    using System.Collections;
    using System.Collections.Generic;
    using System.Text;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class InfPcSeblLinkMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Stores one sub-matcher per property of the link node. Nine are plain matchers, while
            /// PrimaryId takes an OptionMatcher because that property may be absent on the node.
            /// The order in which properties are tested is fixed by Match and MultiMatchCompound,
            /// not by the order of these parameters.
            /// </summary>
            public InfPcSeblLinkMatcher(IMatcher NamePropMatcher, IMatcher ParentBcPropMatcher, IMatcher ChildBcPropMatcher, IMatcher DestBcBaseTablePropMatcher, IMatcher SrcColPropMatcher, IMatcher DestColPropMatcher, IMatcher InterChildColPropMatcher, IMatcher InterParentColPropMatcher, IMatcher InterTablePropMatcher, OptionMatcher PrimaryIdPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.ParentBcPropMatcher = ParentBcPropMatcher;
                this.ChildBcPropMatcher = ChildBcPropMatcher;
                this.DestBcBaseTablePropMatcher = DestBcBaseTablePropMatcher;
                this.SrcColPropMatcher = SrcColPropMatcher;
                this.DestColPropMatcher = DestColPropMatcher;
                this.InterChildColPropMatcher = InterChildColPropMatcher;
                this.InterParentColPropMatcher = InterParentColPropMatcher;
                this.InterTablePropMatcher = InterTablePropMatcher;
                this.PrimaryIdPropMatcher = PrimaryIdPropMatcher;
            }
            /// <summary>
            /// Tests a single link node with no prior bindings, checking Name, ParentBc, ChildBc,
            /// DestBcBaseTable, SrcCol, DestCol, InterChildCol, InterParentCol, InterTable and then
            /// PrimaryId. It stops at the first property that fails.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is InfPcSeblLink)
                {
                    IMatchResult matchResult;
                    InfPcSeblLink matchee = (InfPcSeblLink)compound;
                    // Starts from a successful empty result so that each property's result can be
                    // folded in with Combine. A node whose every property matches returns the
                    // combination of all ten results.
                    result = new MatchResult(true);
                    matchResult = NamePropMatcher.MatchCompound(matchee.Name);
                    // Returns the failing sub-result itself, not the shared Fail value, and skips
                    // every later property. For example, if ParentBc fails, the ChildBc through
                    // PrimaryId matchers never run.
                    if(!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);
                    matchResult = ParentBcPropMatcher.MatchCompound(matchee.ParentBc);
                    if(!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);
                    matchResult = ChildBcPropMatcher.MatchCompound(matchee.ChildBc);
                    if(!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);
                    matchResult = DestBcBaseTablePropMatcher.MatchCompound(matchee.DestBcBaseTable);
                    if(!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);
                    matchResult = SrcColPropMatcher.MatchCompound(matchee.SrcCol);
                    if(!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);
                    matchResult = DestColPropMatcher.MatchCompound(matchee.DestCol);
                    if(!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);
                    matchResult = InterChildColPropMatcher.MatchCompound(matchee.InterChildCol);
                    if(!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);
                    matchResult = InterParentColPropMatcher.MatchCompound(matchee.InterParentCol);
                    if(!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);
                    matchResult = InterTablePropMatcher.MatchCompound(matchee.InterTable);
                    if(!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);
                    // Optional PrimaryId has three cases. If the node has a value and the matcher
                    // is specified, the inner matcher tests that value. If neither has one, the
                    // result is a plain success. Any mismatch fails; for example, a node with a
                    // PrimaryId against an unspecified option fails.
                    if(matchee.PrimaryId != null && PrimaryIdPropMatcher.Specified)
                        matchResult = PrimaryIdPropMatcher.Matcher.MatchCompound(matchee.PrimaryId.Value);
                    else if(matchee.PrimaryId == null && !PrimaryIdPropMatcher.Specified)
                        matchResult = new MatchResult(true);
                    else matchResult = MatchResult.Fail;
                    if(!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);
                }
                else result = MatchResult.Fail;
                return result;
            }
            /// <summary>
            /// Yields every combination of bindings under which all ten properties match, extending
            /// currBs step by step. Each property's enumeration runs once per binding produced by
            /// the property before it, so the total count is the product of the per-level counts.
            /// For example, two Name matches and three ParentBc matches per Name give six paths
            /// into ChildBc.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // This single variable carries the bindings down the nest. Each level overwrites
                // it with its own match before starting the next level.
                IMatchResult bindings = currBs;
                if(compound is InfPcSeblLink)
                {
                    InfPcSeblLink matchee = (InfPcSeblLink)compound;
                    foreach(IMatchResult NamePropMatch in NamePropMatcher.MultiMatchCompound(matchee.Name, bindings, ctxt))
                    {
                        // The assignment must come before the inner call, because the inner
                        // matcher receives bindings as an argument. That value is fixed when the
                        // call is made, so later reassignments at deeper levels do not alter an
                        // enumeration already started.
                        bindings = NamePropMatch;
                        foreach(IMatchResult ParentBcPropMatch in ParentBcPropMatcher.MultiMatchCompound(matchee.ParentBc, bindings, ctxt))
                        {
                            bindings = ParentBcPropMatch;
                            foreach(IMatchResult ChildBcPropMatch in ChildBcPropMatcher.MultiMatchCompound(matchee.ChildBc, bindings, ctxt))
                            {
                                bindings = ChildBcPropMatch;
                                foreach(IMatchResult DestBcBaseTablePropMatch in DestBcBaseTablePropMatcher.MultiMatchCompound(matchee.DestBcBaseTable, bindings, ctxt))
                                {
                                    bindings = DestBcBaseTablePropMatch;
                                    foreach(IMatchResult SrcColPropMatch in SrcColPropMatcher.MultiMatchCompound(matchee.SrcCol, bindings, ctxt))
                                    {
                                        bindings = SrcColPropMatch;
                                        foreach(IMatchResult DestColPropMatch in DestColPropMatcher.MultiMatchCompound(matchee.DestCol, bindings, ctxt))
                                        {
                                            bindings = DestColPropMatch;
                                            foreach(IMatchResult InterChildColPropMatch in InterChildColPropMatcher.MultiMatchCompound(matchee.InterChildCol, bindings, ctxt))
                                            {
                                                bindings = InterChildColPropMatch;
                                                foreach(IMatchResult InterParentColPropMatch in InterParentColPropMatcher.MultiMatchCompound(matchee.InterParentCol, bindings, ctxt))
                                                {
                                                    bindings = InterParentColPropMatch;
                                                    foreach(IMatchResult InterTablePropMatch in InterTablePropMatcher.MultiMatchCompound(matchee.InterTable, bindings, ctxt))
                                                    {
                                                        bindings = InterTablePropMatch;
                                                        IEnumerable<IMatchResult> primaryIdMatches;
                                                        // The same three-way option rule as in Match,
                                                        // applied per incoming binding. A mismatch ends the
                                                        // whole enumeration with yield break. Because the
                                                        // mismatch does not depend on bindings, it happens
                                                        // on the first path, before anything is yielded.
                                                        if(matchee.PrimaryId != null && PrimaryIdPropMatcher.Specified)
                                                            primaryIdMatches = PrimaryIdPropMatcher.Matcher.MultiMatchCompound(matchee.PrimaryId.Value, bindings, ctxt);
                                                        else if(matchee.PrimaryId == null && !PrimaryIdPropMatcher.Specified)
                                                            primaryIdMatches = MatchResult.SingleElementSequence(bindings);
                                                        else yield break;
                                                        foreach(IMatchResult primaryIdMatch in primaryIdMatches)
                                                        {
                                                            bindings = primaryIdMatch;
                                                            // Each fully extended binding set is handed to the
                                                            // caller as soon as it is found, so a caller that
                                                            // stops early prevents the remaining combinations
                                                            // from being computed.
                                                            yield return bindings;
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
            }
            /// <summary>
            /// Writes the pattern as "(InfPcSeblLink _: (" followed by one "(@`_.Prop` :" group per
            /// property, each closed by ")" and joined with "&amp;", and finally "))". Each group's
            /// body comes from that property's sub-matcher, appended in place to the same builder.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcSeblLink _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ParentBc` :");
                ParentBcPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ChildBc` :");
                ChildBcPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DestBcBaseTable` :");
                DestBcBaseTablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SrcCol` :");
                SrcColPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DestCol` :");
                DestColPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InterChildCol` :");
                InterChildColPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InterParentCol` :");
                InterParentColPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InterTable` :");
                InterTablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PrimaryId` :");
                PrimaryIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a multi-value link node on BcName, MvLink, DestLink, DestBc and SrcField, and on
        /// an optional PrimaryId, in that order. It uses the same short-circuit, nesting and
        /// pattern layout as the link matcher.
        /// </summary>
        public class InfPcSeblMvLinkMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Set only by the constructor and read by all three operations. Each field matches the
            /// node property of the same name minus the PropMatcher suffix.
            /// </summary>
            private IMatcher BcNamePropMatcher;
            private IMatcher MvLinkPropMatcher;
            private IMatcher DestLinkPropMatcher;
            private IMatcher DestBcPropMatcher;
            private IMatcher SrcFieldPropMatcher;
            /// <summary>
            /// Wrapped in an OptionMatcher so that presence or absence of the node's PrimaryId can
            /// be checked against the Specified flag before any inner matching.
            /// </summary>
            private OptionMatcher PrimaryIdPropMatcher;
            public InfPcSeblMvLinkMatcher(IMatcher BcNamePropMatcher, IMatcher MvLinkPropMatcher, IMatcher DestLinkPropMatcher, IMatcher DestBcPropMatcher, IMatcher SrcFieldPropMatcher, OptionMatcher PrimaryIdPropMatcher)
            {
                this.BcNamePropMatcher = BcNamePropMatcher;
                this.MvLinkPropMatcher = MvLinkPropMatcher;
                this.DestLinkPropMatcher = DestLinkPropMatcher;
                this.DestBcPropMatcher = DestBcPropMatcher;
                this.SrcFieldPropMatcher = SrcFieldPropMatcher;
                this.PrimaryIdPropMatcher = PrimaryIdPropMatcher;
            }
            /// <summary>
            /// Returns the first failing property's own result, or the combination of all six
            /// results when every property matches. A compound of any other type fails at once.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is InfPcSeblMvLink)
                {
                    IMatchResult matchResult;
                    InfPcSeblMvLink matchee = (InfPcSeblMvLink)compound;
                    result = new MatchResult(true);
                    matchResult = BcNamePropMatcher.MatchCompound(matchee.BcName);
                    if(!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);
                    matchResult = MvLinkPropMatcher.MatchCompound(matchee.MvLink);
                    if(!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);
                    matchResult = DestLinkPropMatcher.MatchCompound(matchee.DestLink);
                    if(!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);
                    matchResult = DestBcPropMatcher.MatchCompound(matchee.DestBc);
                    if(!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);
                    matchResult = SrcFieldPropMatcher.MatchCompound(matchee.SrcField);
                    if(!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);
                    // Both present: the inner matcher tests the PrimaryId value. Both absent:
                    // success. One present without the other: Fail.
                    if(matchee.PrimaryId != null && PrimaryIdPropMatcher.Specified)
                        matchResult = PrimaryIdPropMatcher.Matcher.MatchCompound(matchee.PrimaryId.Value);
                    else if(matchee.PrimaryId == null && !PrimaryIdPropMatcher.Specified)
                        matchResult = new MatchResult(true);
                    else matchResult = MatchResult.Fail;
                    if(!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);
                }
                else result = MatchResult.Fail;
                return result;
            }
            /// <summary>
            /// Enumerates binding combinations across the six properties, nesting the five plain
            /// properties in declaration order and handling PrimaryId innermost. Results are
            /// produced lazily as each full path completes.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bindings = currBs;
                if(compound is InfPcSeblMvLink)
                {
                    InfPcSeblMvLink matchee = (InfPcSeblMvLink)compound;
                    foreach(IMatchResult BcNamePropMatch in BcNamePropMatcher.MultiMatchCompound(matchee.BcName, bindings, ctxt))
                    {
                        bindings = BcNamePropMatch;
                        foreach(IMatchResult MvLinkPropMatch in MvLinkPropMatcher.MultiMatchCompound(matchee.MvLink, bindings, ctxt))
                        {
                            bindings = MvLinkPropMatch;
                            foreach(IMatchResult DestLinkPropMatch in DestLinkPropMatcher.MultiMatchCompound(matchee.DestLink, bindings, ctxt))
                            {
                                bindings = DestLinkPropMatch;
                                foreach(IMatchResult DestBcPropMatch in DestBcPropMatcher.MultiMatchCompound(matchee.DestBc, bindings, ctxt))
                                {
                                    bindings = DestBcPropMatch;
                                    foreach(IMatchResult SrcFieldPropMatch in SrcFieldPropMatcher.MultiMatchCompound(matchee.SrcField, bindings, ctxt))
                                    {
                                        bindings = SrcFieldPropMatch;
                                        // The option rule is evaluated once per binding reaching
                                        // this depth. A presence mismatch stops the entire
                                        // sequence rather than skipping just this path.
                                        IEnumerable<IMatchResult> primaryIdMatches;
                                        if(matchee.PrimaryId != null && PrimaryIdPropMatcher.Specified)
                                            primaryIdMatches = PrimaryIdPropMatcher.Matcher.MultiMatchCompound(matchee.PrimaryId.Value, bindings, ctxt);
                                        else if(matchee.PrimaryId == null && !PrimaryIdPropMatcher.Specified)
                                            primaryIdMatches = MatchResult.SingleElementSequence(bindings);
                                        else yield break;
                                        foreach(IMatchResult primaryIdMatch in primaryIdMatches)
                                        {
                                            bindings = primaryIdMatch;
                                            yield return bindings;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Emits "(InfPcSeblMvLink _: (" then the BcName, MvLink, DestLink, DestBc, SrcField
            /// and PrimaryId groups joined by "&amp;", then "))". The PrimaryId group's text comes
            /// from the OptionMatcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcSeblMvLink _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.BcName` :");
                BcNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MvLink` :");
                MvLinkPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DestLink` :");
                DestLinkPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DestBc` :");
                DestBcPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SrcField` :");
                SrcFieldPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PrimaryId` :");
                PrimaryIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches a relation node whose two multi-value link references are both optional and
        /// whose Field property is required. The option checks run first, so a presence mismatch
        /// fails before Field is examined.
        /// </summary>
        public class InfPcSeblMvLinkRelMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Both link references use OptionMatcher because either may be missing on the node.
            /// Each is checked independently with the same present/absent agreement rule.
            /// </summary>
            private OptionMatcher SrcMvLinkPropMatcher;
            private OptionMatcher DestMvLinkPropMatcher;
            private IMatcher FieldPropMatcher;
            public InfPcSeblMvLinkRelMatcher(OptionMatcher SrcMvLinkPropMatcher, OptionMatcher DestMvLinkPropMatcher, IMatcher FieldPropMatcher)
            {
                this.SrcMvLinkPropMatcher = SrcMvLinkPropMatcher;
                this.DestMvLinkPropMatcher = DestMvLinkPropMatcher;
                this.FieldPropMatcher = FieldPropMatcher;
            }
            /// <summary>
            /// Tests SrcMvLink, then DestMvLink, then Field, folding each success into the result
            /// and returning early on the first failure.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is InfPcSeblMvLinkRel)
                {
                    IMatchResult matchResult;
                    InfPcSeblMvLinkRel matchee = (InfPcSeblMvLinkRel)compound;
                    result = new MatchResult(true);
                    // For example, a node with SrcMvLink set against a specified option delegates
                    // to the inner matcher on the value. The same node against an unspecified
                    // option yields Fail here, and neither DestMvLink nor Field is tested.
                    if(matchee.SrcMvLink != null && SrcMvLinkPropMatcher.Specified)
                        matchResult = SrcMvLinkPropMatcher.Matcher.MatchCompound(matchee.SrcMvLink.Value);
                    else if(matchee.SrcMvLink == null && !SrcMvLinkPropMatcher.Specified)
                        matchResult = new MatchResult(true);
                    else matchResult = MatchResult.Fail;
                    if(!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);
                    // Same agreement rule as SrcMvLink. It is reached only when SrcMvLink has
                    // already succeeded.
                    if(matchee.DestMvLink != null && DestMvLinkPropMatcher.Specified)
                        matchResult = DestMvLinkPropMatcher.Matcher.MatchCompound(matchee.DestMvLink.Value);
                    else if(matchee.DestMvLink == null && !DestMvLinkPropMatcher.Specified)
                        matchResult = new MatchResult(true);
                    else matchResult = MatchResult.Fail;
                    if(!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);
                    // Field is the only required property and is checked last, after both optional
                    // references.
                    matchResult = FieldPropMatcher.MatchCompound(matchee.Field);
                    if(!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);
                }
                else result = MatchResult.Fail;
                return result;
            }
            /// <summary>
            /// Enumerates bindings across SrcMvLink, DestMvLink and Field in that order. Both
            /// optional levels fall back to passing the current bindings through as a single
            /// element when the value and the option are both absent.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bindings = currBs;
                if(compound is InfPcSeblMvLinkRel)
                {
                    InfPcSeblMvLinkRel matchee = (InfPcSeblMvLinkRel)compound;
                    IEnumerable<IMatchResult> srcMvLinkMatches;
                    // This check runs before any enumeration. If the SrcMvLink option mismatches,
                    // the method yields nothing at all.
                    if(matchee.SrcMvLink != null && SrcMvLinkPropMatcher.Specified)
                        srcMvLinkMatches = SrcMvLinkPropMatcher.Matcher.MultiMatchCompound(matchee.SrcMvLink.Value, bindings, ctxt);
                    else if(matchee.SrcMvLink == null && !SrcMvLinkPropMatcher.Specified)
                        srcMvLinkMatches = MatchResult.SingleElementSequence(bindings);
                    else yield break;
                    foreach(IMatchResult srcMvLinkMatch in srcMvLinkMatches)
                    {
                        bindings = srcMvLinkMatch;
                        IEnumerable<IMatchResult> destMvLinkMatches;
                        // Evaluated inside the SrcMvLink loop. Because the outcome does not depend
                        // on the bindings, a mismatch happens on the first pass, before any result
                        // is yielded, and ends the sequence.
                        if(matchee.DestMvLink != null && DestMvLinkPropMatcher.Specified)
                            destMvLinkMatches = DestMvLinkPropMatcher.Matcher.MultiMatchCompound(matchee.DestMvLink.Value, bindings, ctxt);
                        else if(matchee.DestMvLink == null && !DestMvLinkPropMatcher.Specified)
                            destMvLinkMatches = MatchResult.SingleElementSequence(bindings);
                        else yield break;
                        foreach(IMatchResult destMvLinkMatch in destMvLinkMatches)
                        {
                            bindings = destMvLinkMatch;
                            // Field is enumerated once for every binding that survives both
                            // optional levels, and each Field match is yielded directly.
                            foreach(IMatchResult FieldPropMatch in FieldPropMatcher.MultiMatchCompound(matchee.Field, bindings, ctxt))
                            {
                                bindings = FieldPropMatch;
                                yield return bindings;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// For instance, this produces "(InfPcSeblMvLinkRel _: ((@`_.SrcMvLink` :" followed by
            /// the source option's text, then ")&amp;(@`_.DestMvLink` :" with the destination
            /// option's text, then ")&amp;(@`_.Field` :" with the field text, then ")))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcSeblMvLinkRel _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.SrcMvLink` :");
                SrcMvLinkPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DestMvLink` :");
                DestMvLinkPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Field` :");
                FieldPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches the source-info node by applying a sequence matcher to each of its four list
        /// properties: Joins, Links, MvLinks and MvLinkRels. Each list can therefore be constrained
        /// by length, order or element patterns, as its sequence matcher decides.
        /// </summary>
        public class InfPcSeblSrcInfoMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Typed sequence matchers, one per list, each bound to the element type of the list it
            /// matches.
            /// </summary>
            private ISeqMatcher<InfPcSeblJoin> JoinsPropMatcher;
            private ISeqMatcher<InfPcSeblLink> LinksPropMatcher;
            private ISeqMatcher<InfPcSeblMvLink> MvLinksPropMatcher;
            private ISeqMatcher<InfPcSeblMvLinkRel> MvLinkRelsPropMatcher;
            public InfPcSeblSrcInfoMatcher(ISeqMatcher<InfPcSeblJoin> JoinsPropMatcher, ISeqMatcher<InfPcSeblLink> LinksPropMatcher, ISeqMatcher<InfPcSeblMvLink> MvLinksPropMatcher, ISeqMatcher<InfPcSeblMvLinkRel> MvLinkRelsPropMatcher)
            {
                this.JoinsPropMatcher = JoinsPropMatcher;
                this.LinksPropMatcher = LinksPropMatcher;
                this.MvLinksPropMatcher = MvLinksPropMatcher;
                this.MvLinkRelsPropMatcher = MvLinkRelsPropMatcher;
            }
            /// <summary>
            /// Passes each list with 0 as the leading argument, the same value MultiMatchCompound
            /// uses. It stops at the first list whose match fails and returns that failure as is.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if(compound is InfPcSeblSrcInfo)
                {
                    IMatchResult matchResult;
                    InfPcSeblSrcInfo matchee = (InfPcSeblSrcInfo)compound;
                    result = new MatchResult(true);
                    // Joins is checked first. A failure here means Links, MvLinks and MvLinkRels
                    // are never inspected.
                    matchResult = JoinsPropMatcher.Match(0, matchee.Joins);
                    if(!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);
                    matchResult = LinksPropMatcher.Match(0, matchee.Links);
                    if(!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);
                    matchResult = MvLinksPropMatcher.Match(0, matchee.MvLinks);
                    if(!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);
                    matchResult = MvLinkRelsPropMatcher.Match(0, matchee.MvLinkRels);
                    if(!matchResult.Success) return matchResult;
                    result = result.Combine(matchResult);
                }
                else result = MatchResult.Fail;
                return result;
            }
            /// <summary>
            /// Nests one MultiMatch enumeration per list in the order Joins, Links, MvLinks,
            /// MvLinkRels. Each inner list is matched once for every binding set the lists before
            /// it produced.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult bindings = currBs;
                if(compound is InfPcSeblSrcInfo)
                {
                    InfPcSeblSrcInfo matchee = (InfPcSeblSrcInfo)compound;
                    // Each sequence matcher receives the bindings reached so far plus the shared
                    // context, so variables bound while matching Joins constrain how Links can
                    // match.
                    foreach(IMatchResult JoinsPropMatch in JoinsPropMatcher.MultiMatch(0, matchee.Joins, bindings, ctxt))
                    {
                        bindings = JoinsPropMatch;
                        foreach(IMatchResult LinksPropMatch in LinksPropMatcher.MultiMatch(0, matchee.Links, bindings, ctxt))
                        {
                            bindings = LinksPropMatch;
                            foreach(IMatchResult MvLinksPropMatch in MvLinksPropMatcher.MultiMatch(0, matchee.MvLinks, bindings, ctxt))
                            {
                                bindings = MvLinksPropMatch;
                                foreach(IMatchResult MvLinkRelsPropMatch in MvLinkRelsPropMatcher.MultiMatch(0, matchee.MvLinkRels, bindings, ctxt))
                                {
                                    bindings = MvLinkRelsPropMatch;
                                    yield return bindings;
                                }
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Emits "(InfPcSeblSrcInfo _: (" followed by the Joins, Links, MvLinks and MvLinkRels
            /// groups joined by "&amp;", then "))". Each group's body comes from the list's
            /// sequence matcher.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcSeblSrcInfo _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Joins` :");
                JoinsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Links` :");
                LinksPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MvLinks` :");
                MvLinksPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MvLinkRels` :");
                MvLinkRelsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
