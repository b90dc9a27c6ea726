/*
 * Matches syntax-tree nodes of four node kinds against per-property sub-matchers, and renders each
 * matcher as a textual pattern. Each matcher class holds one sub-matcher per node property. Match,
 * where a class defines it, checks the properties in a fixed order and returns at the first
 * failure. MultiMatchCompound passes a current match result down through nested enumerations, so
 * every combination of sub-matcher results is yielded lazily, depth first. Optional properties
 * share one rule: a present value needs a specified option matcher, and an absent value needs an
 * unspecified one; any other pairing means failure or no results. GenerateMatchinePattern writes
 * the same properties, in the same order, as parenthesised clauses joined by '&'.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Containers;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.Tools.Builders;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    public abstract partial class MatcherProcessor
    : BaseMatcherProcessor
    {
        public partial class InfPcInstanceElementMatcher
        : BaseTypeMatcher
        {

            #region Methods
            /// <summary>
            /// overridden
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // curr holds the result that the next property level extends and is reassigned at
                // every level. Each nested call gets the value curr had when that call was made,
                // so sibling candidates never see each other's reassignments.
                IMatchResult curr = currBs;
                // For a node of any other type, or for null, the is test is false and the iterator
                // ends without yielding. The caller gets an empty sequence, not an error.
                if (compound is InfPcInstanceElement)
                {
                    var e = (InfPcInstanceElement)compound;
                    // Name is required. Each candidate from its matcher seeds the thirteen levels
                    // below, so alternatives multiply: 2 Name results, 3 TableAttributes results
                    // and 1 result at every other level give 6 yielded results.
                    foreach (var bs1 in NamePropMatcher.MultiMatchCompound(e.Name, curr, ctxt))
                    {
                        curr = bs1;
                        IEnumerable<IMatchResult> ieb1;
                        // Option rule: a present Description is tried only when its option matcher
                        // is specified, and an absent Description passes only when the matcher is
                        // unspecified. Each optional property below repeats this test.
                        if (e.Description.HasValue && DescriptionPropMatcher.Specified)
                        {
                            // Only the option's inner Matcher is asked to match, and it receives
                            // the unwrapped Description value.
                            ieb1 = DescriptionPropMatcher.Matcher.MultiMatchCompound(e.Description.Value, curr, ctxt);
                        }
                        else if (!e.Description.HasValue && !DescriptionPropMatcher.Specified)
                        {
                            // With nothing to match, the current result passes through unchanged
                            // as a one-element sequence, so the next level runs exactly once for
                            // it.
                            ieb1 = MatchResult.SingleElementSequence(curr);
                        }
                        else break;
                        // A presence mismatch reaches the break above, which leaves the Name loop
                        // and so ends the whole sequence. The test depends only on the node and
                        // the matcher, not on curr, so every other Name candidate would fail it as
                        // well.
                        foreach (var bs2 in ieb1)
                        {
                            IEnumerable<IMatchResult> ieb2;
                            // Each Description-level candidate becomes the base that the Type
                            // level extends.
                            curr = bs2;
                            if (e.Type.HasValue && TypePropMatcher.Specified)
                            {
                                ieb2 = TypePropMatcher.Matcher.MultiMatchCompound(e.Type.Value, curr, ctxt);
                            }
                            else if (!e.Type.HasValue && !TypePropMatcher.Specified)
                            {
                                ieb2 = MatchResult.SingleElementSequence(curr);
                            }
                            else yield break;
                            // The yield break above ends the whole enumeration, not just this
                            // branch. The presence test gives the same answer for every candidate
                            // and is met on the first path down, before anything is yielded, so no
                            // partial output escapes.
                            foreach (var bs3 in ieb2)
                            {
                                IEnumerable<IMatchResult> ieb3;
                                curr = bs3;
                                if (e.Reusable.HasValue && ReusablePropMatcher.Specified)
                                {
                                    // Reusable is unwrapped and handed to the option's inner
                                    // matcher, in the same way as the properties before it.
                                    ieb3 = ReusablePropMatcher.Matcher.MultiMatchCompound(e.Reusable.Value, curr, ctxt);
                                }
                                else if (!e.Reusable.HasValue && !ReusablePropMatcher.Specified)
                                {
                                    ieb3 = MatchResult.SingleElementSequence(curr);
                                }
                                else yield break;
                                foreach (var bs4 in ieb3)
                                {
                                    IEnumerable<IMatchResult> ieb4;
                                    curr = bs4;
                                    if (e.TransformationType.HasValue && TransformationTypePropMatcher.Specified)
                                    {
                                        // The ordering matters for bindings: TransformationType is
                                        // matched against a curr that already includes what Name
                                        // through Reusable produced.
                                        ieb4 = TransformationTypePropMatcher.Matcher.MultiMatchCompound(e.TransformationType.Value, curr, ctxt);
                                    }
                                    else if (!e.TransformationType.HasValue && !TransformationTypePropMatcher.Specified)
                                    {
                                        ieb4 = MatchResult.SingleElementSequence(curr);
                                    }
                                    else yield break;
                                    foreach (var bs5 in ieb4)
                                    {
                                        IEnumerable<IMatchResult> ieb5;
                                        curr = bs5;
                                        if (e.TransformationName.HasValue && TransformationNamePropMatcher.Specified)
                                        {
                                            ieb5 = TransformationNamePropMatcher.Matcher.MultiMatchCompound(e.TransformationName.Value, curr, ctxt);
                                        }
                                        else if (!e.TransformationName.HasValue && !TransformationNamePropMatcher.Specified)
                                        {
                                            ieb5 = MatchResult.SingleElementSequence(curr);
                                        }
                                        else yield break;
                                        foreach (var bs6 in ieb5)
                                        {
                                            IEnumerable<IMatchResult> ieb6;
                                            curr = bs6;
                                            // DbdName is checked only after all earlier optional
                                            // properties have agreed. A mismatch here ends the
                                            // sequence even though earlier levels succeeded.
                                            if (e.DbdName.HasValue && DbdNamePropMatcher.Specified)
                                            {
                                                ieb6 = DbdNamePropMatcher.Matcher.MultiMatchCompound(e.DbdName.Value, curr, ctxt);
                                            }
                                            else if (!e.DbdName.HasValue && !DbdNamePropMatcher.Specified)
                                            {
                                                ieb6 = MatchResult.SingleElementSequence(curr);
                                            }
                                            else yield break;
                                            foreach (var bs7 in ieb6)
                                            {
                                                IEnumerable<IMatchResult> ieb7;
                                                curr = bs7;
                                                if (e.AssociatedDsq.HasValue && AssociatedDsqPropMatcher.Specified)
                                                {
                                                    ieb7 = AssociatedDsqPropMatcher.Matcher.MultiMatchCompound(e.AssociatedDsq.Value, curr, ctxt);
                                                }
                                                else if (!e.AssociatedDsq.HasValue && !AssociatedDsqPropMatcher.Specified)
                                                {
                                                    ieb7 = MatchResult.SingleElementSequence(curr);
                                                }
                                                else yield break;
                                                foreach (var bs8 in ieb7)
                                                {
                                                    IEnumerable<IMatchResult> ieb8;
                                                    curr = bs8;
                                                    // AssociatedDsqType is tested independently of
                                                    // AssociatedDsq. A node may carry one without the
                                                    // other, and each must agree with its own matcher's
                                                    // Specified flag.
                                                    if (e.AssociatedDsqType.HasValue && AssociatedDsqTypePropMatcher.Specified)
                                                    {
                                                        ieb8 = AssociatedDsqTypePropMatcher.Matcher.MultiMatchCompound(e.AssociatedDsqType.Value, curr, ctxt);
                                                    }
                                                    else if (!e.AssociatedDsqType.HasValue && !AssociatedDsqTypePropMatcher.Specified)
                                                    {
                                                        ieb8 = MatchResult.SingleElementSequence(curr);
                                                    }
                                                    else yield break;
                                                    foreach (var bs9 in ieb8)
                                                    {
                                                        IEnumerable<IMatchResult> ieb9;
                                                        curr = bs9;
                                                        // InstanceId is the last optional property. The
                                                        // list-valued properties after it have no presence
                                                        // test.
                                                        if (e.InstanceId.HasValue && InstanceIdPropMatcher.Specified)
                                                        {
                                                            ieb9 = InstanceIdPropMatcher.Matcher.MultiMatchCompound(e.InstanceId.Value, curr, ctxt);
                                                        }
                                                        else if (!e.InstanceId.HasValue && !InstanceIdPropMatcher.Specified)
                                                        {
                                                            ieb9 = MatchResult.SingleElementSequence(curr);
                                                        }
                                                        else yield break;
                                                        foreach (var bs10 in ieb9)
                                                        {
                                                            curr = bs10;
                                                            // List properties go through MultiMatch, which
                                                            // receives the whole collection and a leading 0
                                                            // instead of the option rule. Whatever that matcher
                                                            // yields for an empty collection decides whether
                                                            // this level passes.
                                                            foreach (var bs11 in TableAttributesPropMatcher.MultiMatch(0, e.TableAttributes, curr, ctxt))
                                                            {
                                                                curr = bs11;
                                                                // ExprMacroDependencies is matched once for each
                                                                // TableAttributes result, so the two lists'
                                                                // alternatives combine.
                                                                foreach (var bs12 in ExprMacroDependenciesPropMatcher.MultiMatch(0, e.ExprMacroDependencies, curr, ctxt))
                                                                {
                                                                    curr = bs12;
                                                                    // InitProps extends each result from the dependency
                                                                    // level in the same way.
                                                                    foreach (var bs13 in InitPropsPropMatcher.MultiMatch(0, e.InitProps, curr, ctxt))
                                                                    {
                                                                        curr = bs13;
                                                                        foreach (var bs14 in AssociatedSourceInstancesPropMatcher.MultiMatch(0, e.AssociatedSourceInstances, curr, ctxt))
                                                                        {
                                                                            curr = bs14;
                                                                            // A result is yielded only after all fourteen levels
                                                                            // agree, and it carries everything added along this
                                                                            // path. The loops then resume at the innermost
                                                                            // level, so later alternatives appear in depth-first
                                                                            // order.
                                                                            yield return curr;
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
                        }
                    }
                }
            }
            /// <summary>
            /// overridden
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Writes a pattern of the form (InfPcInstanceElement _: ((@`_.Name`
                // :N)&(@`_.Description` :D)&...)), where each placeholder is whatever that
                // property's matcher appends. Clauses follow the same order as MultiMatchCompound.
                builder.Append("(");
                builder.Append("InfPcInstanceElement _");
                builder.Append(": (");
                builder.Append("(");
                // Each clause opens its parenthesis before the property label and closes it after
                // the sub-matcher writes, so a sub-pattern that contains '&' stays grouped under
                // its own property.
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // '&' is written only between clauses, never after the last one. That is why the
                // final clause is followed directly by the closing parentheses.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Description` :");
                // The option matcher is asked to render itself whether or not it is specified; how
                // an unspecified option is written is left to OptionMatcher.
                DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Type` :");
                TypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Reusable` :");
                ReusablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TransformationType` :");
                TransformationTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TransformationName` :");
                TransformationNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DbdName` :");
                DbdNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AssociatedDsq` :");
                AssociatedDsqPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AssociatedDsqType` :");
                AssociatedDsqTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InstanceId` :");
                InstanceIdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TableAttributes` :");
                // List-valued properties render through their matcher in the same way as
                // single-valued ones; only the label differs.
                TableAttributesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExprMacroDependencies` :");
                ExprMacroDependenciesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.InitProps` :");
                InitPropsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.AssociatedSourceInstances` :");
                AssociatedSourceInstancesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two parentheses close the clause group opened by ": (" and the outer group
                // opened first. Adding or removing a property clause must keep this balance.
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        /// <summary>
        /// Matches key-range nodes using one required Name sub-matcher and four optional
        /// properties, each checked through an OptionMatcher.
        /// </summary>
        public class InfPcKeyRangeMatcher
        : BaseTypeMatcher
        {
            /// <summary>
            /// Parameter order matches the order in which Match, MultiMatchCompound and
            /// GenerateMatchinePattern visit the properties.
            /// </summary>
            public InfPcKeyRangeMatcher(
                IMatcher NamePropMatcher,
                OptionMatcher StartRangePropMatcher,
                OptionMatcher EndRangePropMatcher,
                OptionMatcher SrcInstanceNamePropMatcher,
                OptionMatcher GroupPropMatcher
            )
            {
                this.NamePropMatcher = NamePropMatcher;
                this.StartRangePropMatcher = StartRangePropMatcher;
                this.EndRangePropMatcher = EndRangePropMatcher;
                this.SrcInstanceNamePropMatcher = SrcInstanceNamePropMatcher;
                this.GroupPropMatcher = GroupPropMatcher;
            }

            #region Fields
            /// <summary>
            /// Name is always matched, with no presence test.
            /// </summary>
            private IMatcher NamePropMatcher;
            /// <summary>
            /// Option matchers expose a Specified flag and, when it is set, an inner Matcher that
            /// is applied to the present value.
            /// </summary>
            private OptionMatcher StartRangePropMatcher;
            private OptionMatcher EndRangePropMatcher;
            private OptionMatcher SrcInstanceNamePropMatcher;
            private OptionMatcher GroupPropMatcher;
            #endregion
            #region Methods
            /// <summary>
            /// Single-result match. It starts from a successful result and folds in each property's
            /// sub-result with Combine, in declaration order.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr;
                if (compound is InfPcKeyRange)
                {
                    IMatchResult submr;
                    var e = (InfPcKeyRange)compound;
                    // The seed gives Combine a base, and it is what a matching node keeps if every
                    // property passes.
                    mr = new MatchResult(true);
                    // Match Name property of type IMatcher.
                    submr = this.NamePropMatcher.MatchCompound(e.Name);
                    // On failure the failed sub-result itself is returned, not mr. Whatever mr had
                    // combined so far is discarded, and later properties are never checked.
                    if (!submr.Success)
                        return submr;
                    mr = mr.Combine(submr);
                    // Match StartRange property of type OptionMatcher.
                    if (e.StartRange.HasValue && StartRangePropMatcher.Specified)
                    {
                        // This code calls only the option's inner Matcher, never the OptionMatcher
                        // itself.
                        submr = StartRangePropMatcher.Matcher.MatchCompound(e.StartRange.Value);
                    }
                    else if (!e.StartRange.HasValue && !StartRangePropMatcher.Specified)
                    {
                        // An absent value and an unspecified matcher agree, so this property
                        // contributes a plain success.
                        submr = new MatchResult(true);
                    }
                    else submr = MatchResult.Fail;
                    // A presence mismatch, such as StartRange being set while its matcher is
                    // unspecified, gives MatchResult.Fail, and the check below returns it at once.
                    if (!submr.Success)
                        return submr;
                    mr = mr.Combine(submr);
                    // Match EndRange property of type OptionMatcher.
                    if (e.EndRange.HasValue && EndRangePropMatcher.Specified)
                    {
                        submr = EndRangePropMatcher.Matcher.MatchCompound(e.EndRange.Value);
                    }
                    else if (!e.EndRange.HasValue && !EndRangePropMatcher.Specified)
                    {
                        submr = new MatchResult(true);
                    }
                    else submr = MatchResult.Fail;
                    // Example: EndRange is absent but EndRangePropMatcher is specified. The Fail
                    // branch is taken, and Match returns Fail here without looking at
                    // SrcInstanceName or Group.
                    if (!submr.Success)
                        return submr;
                    mr = mr.Combine(submr);
                    // Match SrcInstanceName property of type OptionMatcher.
                    if (e.SrcInstanceName.HasValue && SrcInstanceNamePropMatcher.Specified)
                    {
                        submr = SrcInstanceNamePropMatcher.Matcher.MatchCompound(e.SrcInstanceName.Value);
                    }
                    else if (!e.SrcInstanceName.HasValue && !SrcInstanceNamePropMatcher.Specified)
                    {
                        submr = new MatchResult(true);
                    }
                    else submr = MatchResult.Fail;
                    if (!submr.Success)
                        return submr;
                    // SrcInstanceName is combined before Group, so Group's result is folded onto
                    // everything matched so far.
                    mr = mr.Combine(submr);
                    // Match Group property of type OptionMatcher.
                    if (e.Group.HasValue && GroupPropMatcher.Specified)
                    {
                        submr = GroupPropMatcher.Matcher.MatchCompound(e.Group.Value);
                    }
                    else if (!e.Group.HasValue && !GroupPropMatcher.Specified)
                    {
                        submr = new MatchResult(true);
                    }
                    else submr = MatchResult.Fail;
                    if (!submr.Success)
                        return submr;
                    mr = mr.Combine(submr);
                }
                else mr = MatchResult.Fail;
                // Non-KeyRange input, including null, reaches this point as MatchResult.Fail. A
                // matching node returns the combined result of all five properties.
                return mr;
            }
            /// <summary>
            /// overridden
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Uses the same property order as Match but enumerates every combination lazily,
                // extending curr and passing ctxt down. The number of results is the product of
                // the counts at each level.
                IMatchResult curr = currBs;
                if (compound is InfPcKeyRange)
                {
                    var e = (InfPcKeyRange)compound;
                    // Name is a compound node, so it goes through MultiMatchCompound. Each of its
                    // results seeds the option levels below.
                    foreach (var bs1 in NamePropMatcher.MultiMatchCompound(e.Name, curr, ctxt))
                    {
                        curr = bs1;
                        IEnumerable<IMatchResult> ieb1;
                        if (e.StartRange.HasValue && StartRangePropMatcher.Specified)
                        {
                            ieb1 = StartRangePropMatcher.Matcher.MultiMatchCompound(e.StartRange.Value, curr, ctxt);
                        }
                        else if (!e.StartRange.HasValue && !StartRangePropMatcher.Specified)
                        {
                            ieb1 = MatchResult.SingleElementSequence(curr);
                        }
                        else break;
                        // The break above leaves the Name loop and so ends the method. It cannot
                        // cut off valid results, because the StartRange test does not depend on
                        // curr.
                        foreach (var bs2 in ieb1)
                        {
                            IEnumerable<IMatchResult> ieb2;
                            curr = bs2;
                            if (e.EndRange.HasValue && EndRangePropMatcher.Specified)
                            {
                                ieb2 = EndRangePropMatcher.Matcher.MultiMatchCompound(e.EndRange.Value, curr, ctxt);
                            }
                            else if (!e.EndRange.HasValue && !EndRangePropMatcher.Specified)
                            {
                                ieb2 = MatchResult.SingleElementSequence(curr);
                            }
                            else yield break;
                            // The yield break above likewise ends everything, since an EndRange
                            // mismatch would occur for every candidate.
                            foreach (var bs3 in ieb2)
                            {
                                IEnumerable<IMatchResult> ieb3;
                                curr = bs3;
                                if (e.SrcInstanceName.HasValue && SrcInstanceNamePropMatcher.Specified)
                                {
                                    ieb3 = SrcInstanceNamePropMatcher.Matcher.MultiMatchCompound(e.SrcInstanceName.Value, curr, ctxt);
                                }
                                else if (!e.SrcInstanceName.HasValue && !SrcInstanceNamePropMatcher.Specified)
                                {
                                    ieb3 = MatchResult.SingleElementSequence(curr);
                                }
                                else yield break;
                                foreach (var bs4 in ieb3)
                                {
                                    IEnumerable<IMatchResult> ieb4;
                                    curr = bs4;
                                    if (e.Group.HasValue && GroupPropMatcher.Specified)
                                    {
                                        ieb4 = GroupPropMatcher.Matcher.MultiMatchCompound(e.Group.Value, curr, ctxt);
                                    }
                                    else if (!e.Group.HasValue && !GroupPropMatcher.Specified)
                                    {
                                        ieb4 = MatchResult.SingleElementSequence(curr);
                                    }
                                    else yield break;
                                    foreach (var bs5 in ieb4)
                                    {
                                        curr = bs5;
                                        // Reached only when all five properties agree. Callers
                                        // pull results one at a time, so later combinations are
                                        // computed only if they are asked for.
                                        yield return curr;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// overridden
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Renders as (InfPcKeyRange _: ((@`_.Name` :N)&(@`_.StartRange` :S)&(@`_.EndRange`
                // :E)&(@`_.SrcInstanceName` :I)&(@`_.Group` :G))), where N through G are what each
                // matcher appends.
                builder.Append("(");
                builder.Append("InfPcKeyRange _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.StartRange` :");
                StartRangePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.EndRange` :");
                EndRangePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SrcInstanceName` :");
                SrcInstanceNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Group` :");
                GroupPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        /// <summary>
        /// Matches literal nodes. Their single Value property is matched with the atom calls
        /// MatchAtom and MultiMatchAtom rather than the compound ones.
        /// </summary>
        public class InfPcLiteralMatcher
        : BaseTypeMatcher
        {
            public InfPcLiteralMatcher(
                IMatcher ValuePropMatcher
            )
            {
                // This one sub-matcher decides the whole match, since the literal has no other
                // property.
                this.ValuePropMatcher = ValuePropMatcher;
            }

            #region Fields
            private IMatcher ValuePropMatcher;
            #endregion
            #region Methods
            /// <summary>
            /// Succeeds only for an InfPcLiteral whose Value the sub-matcher accepts. The result is
            /// the seed success combined with the Value result.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr;
                if (compound is InfPcLiteral)
                {
                    IMatchResult submr;
                    var e = (InfPcLiteral)compound;
                    mr = new MatchResult(true);
                    // Match Value property of type IMatcher.
                    submr = this.ValuePropMatcher.MatchAtom(e.Value);
                    // A failed value result is returned as-is, so the caller sees the
                    // sub-matcher's own failure.
                    if (!submr.Success)
                        return submr;
                    mr = mr.Combine(submr);
                }
                else mr = MatchResult.Fail;
                return mr;
            }
            /// <summary>
            /// overridden
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult curr = currBs;
                if (compound is InfPcLiteral)
                {
                    var e = (InfPcLiteral)compound;
                    // Yields one result for each result of the value matcher, each built on
                    // currBs. A node that is not a literal yields nothing.
                    foreach (var bs1 in ValuePropMatcher.MultiMatchAtom(e.Value, curr, ctxt))
                    {
                        curr = bs1;
                        yield return curr;
                    }
                }
            }
            /// <summary>
            /// overridden
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Example: with a value matcher that appends X, the output is (InfPcLiteral _:
                // ((@`_.Value` :X))).
                builder.Append("(");
                builder.Append("InfPcLiteral _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
            #endregion
        }
        public partial class InfPcMacroArgumentMatcher
        : BaseTypeMatcher
        {
            /// <summary>
            /// Takes the required Name matcher and four option matchers, stored in the order Match
            /// and MultiMatchCompound visit them: DataType, Precision, Scale, ArgOrder.
            /// </summary>
            public InfPcMacroArgumentMatcher(
                IMatcher NamePropMatcher,
                OptionMatcher DataTypePropMatcher,
                OptionMatcher PrecisionPropMatcher,
                OptionMatcher ScalePropMatcher,
                OptionMatcher ArgOrderPropMatcher
            )
            {
                this.NamePropMatcher = NamePropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.PrecisionPropMatcher = PrecisionPropMatcher;
                this.ScalePropMatcher = ScalePropMatcher;
                this.ArgOrderPropMatcher = ArgOrderPropMatcher;
            }

            #region Fields
            /// <summary>
            /// Name must always match. The four option matchers below each pair an optional
            /// property with a Specified flag.
            /// </summary>
            private IMatcher NamePropMatcher;
            private OptionMatcher DataTypePropMatcher;
            private OptionMatcher PrecisionPropMatcher;
            private OptionMatcher ScalePropMatcher;
            private OptionMatcher ArgOrderPropMatcher;
            #endregion
            #region Methods
            /// <summary>
            /// Checks Name, then DataType, Precision, Scale and ArgOrder, and returns the first
            /// failing sub-result as soon as one fails. Success means every property agreed.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult mr;
                if (compound is InfPcMacroArgument)
                {
                    IMatchResult submr;
                    var e = (InfPcMacroArgument)compound;
                    mr = new MatchResult(true);
                    // Match Name property of type IMatcher.
                    submr = this.NamePropMatcher.MatchCompound(e.Name);
                    // A failed Name result is returned directly, so none of the optional
                    // properties are checked.
                    if (!submr.Success)
                        return submr;
                    mr = mr.Combine(submr);
                    // Match DataType property of type OptionMatcher.
                    if (e.DataType.HasValue && DataTypePropMatcher.Specified)
                    {
                        submr = DataTypePropMatcher.Matcher.MatchCompound(e.DataType.Value);
                    }
                    else if (!e.DataType.HasValue && !DataTypePropMatcher.Specified)
                    {
                        submr = new MatchResult(true);
                    }
                    else submr = MatchResult.Fail;
                    if (!submr.Success)
                        return submr;
                    mr = mr.Combine(submr);
                    // Match Precision property of type OptionMatcher.
                    if (e.Precision.HasValue && PrecisionPropMatcher.Specified)
                    {
                        // Precision and Scale are tested independently. A node with Precision but
                        // no Scale matches only if PrecisionPropMatcher is specified and
                        // ScalePropMatcher is not.
                        submr = PrecisionPropMatcher.Matcher.MatchCompound(e.Precision.Value);
                    }
                    else if (!e.Precision.HasValue && !PrecisionPropMatcher.Specified)
                    {
                        submr = new MatchResult(true);
                    }
                    else submr = MatchResult.Fail;
                    if (!submr.Success)
                        return submr;
                    mr = mr.Combine(submr);
                    // Match Scale property of type OptionMatcher.
                    if (e.Scale.HasValue && ScalePropMatcher.Specified)
                    {
                        submr = ScalePropMatcher.Matcher.MatchCompound(e.Scale.Value);
                    }
                    else if (!e.Scale.HasValue && !ScalePropMatcher.Specified)
                    {
                        submr = new MatchResult(true);
                    }
                    else submr = MatchResult.Fail;
                    if (!submr.Success)
                        return submr;
                    mr = mr.Combine(submr);
                    // Match ArgOrder property of type OptionMatcher.
                    if (e.ArgOrder.HasValue && ArgOrderPropMatcher.Specified)
                    {
                        // ArgOrder is checked last, so a node that differs only in its ArgOrder
                        // presence still runs every earlier sub-matcher before failing.
                        submr = ArgOrderPropMatcher.Matcher.MatchCompound(e.ArgOrder.Value);
                    }
                    else if (!e.ArgOrder.HasValue && !ArgOrderPropMatcher.Specified)
                    {
                        submr = new MatchResult(true);
                    }
                    else submr = MatchResult.Fail;
                    if (!submr.Success)
                        return submr;
                    // mr now combines the seed with five successful sub-results.
                    mr = mr.Combine(submr);
                }
                else mr = MatchResult.Fail;
                // A non-argument node, or null, returns MatchResult.Fail.
                return mr;
            }
            /// <summary>
            /// overridden
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // Depth-first enumeration across Name and the four options. If Name gives 2
                // results and DataType gives 2 for each while the other levels pass through, 4
                // results are yielded, with DataType varying fastest.
                IMatchResult curr = currBs;
                if (compound is InfPcMacroArgument)
                {
                    var e = (InfPcMacroArgument)compound;
                    foreach (var bs1 in NamePropMatcher.MultiMatchCompound(e.Name, curr, ctxt))
                    {
                        curr = bs1;
                        IEnumerable<IMatchResult> ieb1;
                        if (e.DataType.HasValue && DataTypePropMatcher.Specified)
                        {
                            ieb1 = DataTypePropMatcher.Matcher.MultiMatchCompound(e.DataType.Value, curr, ctxt);
                        }
                        else if (!e.DataType.HasValue && !DataTypePropMatcher.Specified)
                        {
                            ieb1 = MatchResult.SingleElementSequence(curr);
                        }
                        else break;
                        // A DataType mismatch ends the whole sequence through the break above. The
                        // later yield break statements do the same for Precision, Scale and
                        // ArgOrder.
                        foreach (var bs2 in ieb1)
                        {
                            IEnumerable<IMatchResult> ieb2;
                            curr = bs2;
                            if (e.Precision.HasValue && PrecisionPropMatcher.Specified)
                            {
                                ieb2 = PrecisionPropMatcher.Matcher.MultiMatchCompound(e.Precision.Value, curr, ctxt);
                            }
                            else if (!e.Precision.HasValue && !PrecisionPropMatcher.Specified)
                            {
                                ieb2 = MatchResult.SingleElementSequence(curr);
                            }
                            else yield break;
                            // Scale is matched against a curr that already includes the Name,
                            // DataType and Precision results.
                            foreach (var bs3 in ieb2)
                            {
                                IEnumerable<IMatchResult> ieb3;
                                curr = bs3;
                                if (e.Scale.HasValue && ScalePropMatcher.Specified)
                                {
                                    ieb3 = ScalePropMatcher.Matcher.MultiMatchCompound(e.Scale.Value, curr, ctxt);
                                }
                                else if (!e.Scale.HasValue && !ScalePropMatcher.Specified)
                                {
                                    ieb3 = MatchResult.SingleElementSequence(curr);
                                }
                                else yield break;
                                foreach (var bs4 in ieb3)
                                {
                                    IEnumerable<IMatchResult> ieb4;
                                    curr = bs4;
                                    if (e.ArgOrder.HasValue && ArgOrderPropMatcher.Specified)
                                    {
                                        ieb4 = ArgOrderPropMatcher.Matcher.MultiMatchCompound(e.ArgOrder.Value, curr, ctxt);
                                    }
                                    else if (!e.ArgOrder.HasValue && !ArgOrderPropMatcher.Specified)
                                    {
                                        ieb4 = MatchResult.SingleElementSequence(curr);
                                    }
                                    else yield break;
                                    foreach (var bs5 in ieb4)
                                    {
                                        curr = bs5;
                                        // Each yielded result is the one produced at the ArgOrder
                                        // level, carrying whatever the earlier levels added to
                                        // curr.
                                        yield return curr;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            #endregion
        }
    }
}
