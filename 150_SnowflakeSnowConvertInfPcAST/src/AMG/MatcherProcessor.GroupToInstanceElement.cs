/*
 * Matchers for four AST node kinds (InfPcGroup, InfPcHashKey, InfPcInitProp and
 * InfPcInstanceElement) test whether a compound node has the expected runtime type and whether
 * each of its properties satisfies the sub-matcher held for that property. Match gives a single
 * result: it checks properties in a fixed order, folds each success into an accumulated result
 * with Combine, and stops at the first failure. MultiMatchCompound gives every way the node can
 * match by nesting one loop per property, so each property's candidates are tried against every
 * result produced by the properties before it. GenerateMatchinePattern writes the same checks, in
 * the same order, as a textual pattern. Optional properties share one rule everywhere: a present
 * value needs a specified option matcher, and an absent value needs an unspecified one.
 */
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class InfPcGroupMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Checks the properties in the order Name, Description, Order, Type, Expression. It
            /// returns the failing sub-result as soon as any check fails, so results gathered from
            /// earlier properties are dropped. Otherwise it returns the combination of all five
            /// results.
            /// </summary>
            override public IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult bs = default(IMatchResult);
                // A compound of any other type skips every property check and ends in
                // MatchResult.Fail at the bottom.
                if (compound is InfPcGroup)
                {
                    IMatchResult pm = default(IMatchResult);
                    InfPcGroup _ = (InfPcGroup)compound;
                    // Starts from a successful empty result so each property result can be folded
                    // in with Combine. With no properties combined yet, this is the value that
                    // would be returned.
                    bs = new MatchResult(true);
                    pm = NamePropMatcher.MatchCompound(_.Name);
                    if (!pm.Success)
                    {
                        // Returns the sub-matcher's own failed result rather than bs.
                        return pm;
                    }

                    bs = bs.Combine(pm);
                    // Optional property rule: value present and option specified, so the inner
                    // matcher decides. Both absent, so it succeeds with nothing to combine. Any
                    // mix fails. For example, a group with no Description matched against a
                    // pattern that specifies one lands in the else branch and fails.
                    if (_.Description.HasValue && DescriptionPropMatcher.Specified)
                    {
                        pm = DescriptionPropMatcher.Matcher.MatchCompound(_.Description.Value);
                    }

                    else if (!_.Description.HasValue && !DescriptionPropMatcher.Specified)
                    {
                        // An unspecified option matched against a missing value counts as success
                        // and contributes no bindings.
                        pm = new MatchResult(true);
                    }

                    else
                    {
                        pm = MatchResult.Fail;
                    }

                    if (!pm.Success)
                    {
                        return pm;
                    }

                    bs = bs.Combine(pm);
                    // Order and Type are matched without the optional presence check, so their
                    // values go straight to their matchers.
                    pm = OrderPropMatcher.MatchCompound(_.Order);
                    if (!pm.Success)
                    {
                        return pm;
                    }

                    bs = bs.Combine(pm);
                    pm = TypePropMatcher.MatchCompound(_.Type);
                    if (!pm.Success)
                    {
                        return pm;
                    }

                    bs = bs.Combine(pm);
                    // Same presence rule as Description, applied to Expression as the last
                    // property checked.
                    if (_.Expression.HasValue && ExpressionPropMatcher.Specified)
                    {
                        pm = ExpressionPropMatcher.Matcher.MatchCompound(_.Expression.Value);
                    }

                    else if (!_.Expression.HasValue && !ExpressionPropMatcher.Specified)
                    {
                        pm = new MatchResult(true);
                    }

                    else
                    {
                        pm = MatchResult.Fail;
                    }

                    if (!pm.Success)
                    {
                        return pm;
                    }

                    bs = bs.Combine(pm);
                }

                else
                {
                    bs = MatchResult.Fail;
                }

                // Holds either the combination of all five property results or MatchResult.Fail
                // for a compound of the wrong type.
                return bs;
            }

            /// <summary>
            /// Lazily yields every full match. Each nested loop takes one result from the previous
            /// property's matcher and passes it as the starting result into the next property's
            /// matcher, so the output is the cross product of the alternatives, threaded through
            /// mr. A compound of the wrong type yields an empty sequence, not a failure result.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // mr carries the result built so far. Each loop overwrites it with its current
                // candidate before descending.
                var mr = currBs;
                if (compound is InfPcGroup)
                {
                    InfPcGroup _ = (InfPcGroup)compound;
                    // If the Name matcher yields no results, the whole method yields nothing.
                    foreach (IMatchResult o1 in NamePropMatcher.MultiMatchCompound(_.Name, mr, ctxt))
                    {
                        System.Collections.Generic.IEnumerable<IMatchResult> resp;
                        // Reassigned on each outer iteration, so later properties build on this
                        // Name alternative and not on a stale one from a previous pass.
                        mr = o1;
                        // The presence-and-specified test depends only on the node and the option
                        // matcher, never on mr, so its outcome is the same on every outer
                        // iteration.
                        if (_.Description.HasValue && DescriptionPropMatcher.Specified)
                        {
                            resp = DescriptionPropMatcher.Matcher.MultiMatchCompound(_.Description.Value, mr, ctxt);
                        }

                        else if (!_.Description.HasValue && !DescriptionPropMatcher.Specified)
                        {
                            // When both sides lack a Description, the current result passes
                            // through unchanged as a one-element sequence.
                            resp = MatchResult.SingleElementSequence(mr);
                        }

                        else
                        {
                            // Because the mismatch is the same for every alternative, ending the
                            // whole iterator here gives the same output as skipping each
                            // alternative one by one: nothing is yielded.
                            yield break;
                        }

                        foreach (IMatchResult o2 in resp)
                        {
                            mr = o2;
                            // Order and Type take no presence check and feed their matchers
                            // directly, as they do in Match.
                            foreach (IMatchResult o3 in OrderPropMatcher.MultiMatchCompound(_.Order, mr, ctxt))
                            {
                                mr = o3;
                                foreach (IMatchResult o4 in TypePropMatcher.MultiMatchCompound(_.Type, mr, ctxt))
                                {
                                    mr = o4;
                                    System.Collections.Generic.IEnumerable<IMatchResult> resp1;
                                    if (_.Expression.HasValue && ExpressionPropMatcher.Specified)
                                    {
                                        resp1 = ExpressionPropMatcher.Matcher.MultiMatchCompound(_.Expression.Value, mr, ctxt);
                                    }

                                    else if (!_.Expression.HasValue && !ExpressionPropMatcher.Specified)
                                    {
                                        resp1 = MatchResult.SingleElementSequence(mr);
                                    }

                                    else
                                    {
                                        // Same whole-iterator stop as for Description. It can only
                                        // happen before anything has been yielded, because the
                                        // condition would already have held on the first pass.
                                        yield break;
                                    }

                                    foreach (IMatchResult o5 in resp1)
                                    {
                                        mr = o5;
                                        // Only results that passed all five properties reach this
                                        // point. Each is a separate alternative for the caller to
                                        // try.
                                        yield return mr;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the node's pattern as the type name bound to _, followed by one
            /// parenthesised, &amp;-joined clause per property, in the order Match uses. The result
            /// is "(InfPcGroup _: ((@`_.Name` :N)&amp;(@`_.Description` :D)&amp;(@`_.Order`
            /// :O)&amp;(@`_.Type` :T)&amp;(@`_.Expression` :E)))", where each letter is the text
            /// written by that property's matcher.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcGroup _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Description` :");
                // The option matcher writes its own text whether or not it is specified. No
                // presence rule is applied here.
                DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Order` :");
                OrderPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Type` :");
                TypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two parentheses close the ": (" clause list and the opening parenthesis of
                // the whole pattern.
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches InfPcHashKey nodes on a required Name and an optional Group, using the same
        /// single-result and all-results schemes as the group matcher.
        /// </summary>
        public class InfPcHashKeyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Applied to every InfPcHashKey's Name, with no presence check.
            /// </summary>
            private IMatcher NamePropMatcher;
            /// <summary>
            /// Option wrapper for Group. Its Specified flag must agree with whether the node has a
            /// Group value, or the match fails.
            /// </summary>
            private OptionMatcher GroupPropMatcher;

            /// <summary>
            /// Stores the sub-matchers as given. The instance holds no other state, so the same
            /// matcher can be run against many nodes.
            /// </summary>
            public InfPcHashKeyMatcher(IMatcher NamePropMatcher, OptionMatcher GroupPropMatcher) : base()
            {
                this.NamePropMatcher = NamePropMatcher;
                this.GroupPropMatcher = GroupPropMatcher;
            }

            /// <summary>
            /// Checks Name first and then Group. The first failing sub-result is returned as is;
            /// otherwise Name and Group results are combined onto a successful seed.
            /// </summary>
            override public IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult bs = default(IMatchResult);
                if (compound is InfPcHashKey)
                {
                    IMatchResult pm = default(IMatchResult);
                    InfPcHashKey _ = (InfPcHashKey)compound;
                    bs = new MatchResult(true);
                    pm = NamePropMatcher.MatchCompound(_.Name);
                    if (!pm.Success)
                    {
                        return pm;
                    }

                    bs = bs.Combine(pm);
                    // For example, a hash key with a Group value and a specified option delegates
                    // to the inner matcher. The same key against an unspecified option goes to the
                    // else branch and fails.
                    if (_.Group.HasValue && GroupPropMatcher.Specified)
                    {
                        pm = GroupPropMatcher.Matcher.MatchCompound(_.Group.Value);
                    }

                    else if (!_.Group.HasValue && !GroupPropMatcher.Specified)
                    {
                        pm = new MatchResult(true);
                    }

                    else
                    {
                        pm = MatchResult.Fail;
                    }

                    if (!pm.Success)
                    {
                        return pm;
                    }

                    bs = bs.Combine(pm);
                }

                else
                {
                    // A compound of another type fails outright, without running any property
                    // matcher.
                    bs = MatchResult.Fail;
                }

                return bs;
            }

            /// <summary>
            /// Yields, for each Name alternative, each Group alternative built on it. Nothing is
            /// yielded for a compound of another type or when the Group presence rule fails.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var mr = currBs;
                if (compound is InfPcHashKey)
                {
                    InfPcHashKey _ = (InfPcHashKey)compound;
                    foreach (IMatchResult o1 in NamePropMatcher.MultiMatchCompound(_.Name, mr, ctxt))
                    {
                        System.Collections.Generic.IEnumerable<IMatchResult> resp;
                        mr = o1;
                        if (_.Group.HasValue && GroupPropMatcher.Specified)
                        {
                            resp = GroupPropMatcher.Matcher.MultiMatchCompound(_.Group.Value, mr, ctxt);
                        }

                        else if (!_.Group.HasValue && !GroupPropMatcher.Specified)
                        {
                            // Both sides lack a Group, so the Name alternative passes through as
                            // the only candidate.
                            resp = MatchResult.SingleElementSequence(mr);
                        }

                        else
                        {
                            // The mismatch holds for every Name alternative, so stopping the whole
                            // enumeration drops no valid result.
                            yield break;
                        }

                        foreach (IMatchResult o2 in resp)
                        {
                            mr = o2;
                            yield return mr;
                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(InfPcHashKey _: ((@`_.Name` :N)&amp;(@`_.Group` :G)))", where N and G are
            /// written by the two sub-matchers.
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcHashKey _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Group` :");
                GroupPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        /// <summary>
        /// Matches InfPcInitProp nodes: Name and Value are required and matched directly, while
        /// Description and UserDefined are optional and follow the presence-and-specified rule.
        /// </summary>
        public class InfPcInitPropMatcher : BaseTypeMatcher
        {
            private IMatcher NamePropMatcher;
            private IMatcher ValuePropMatcher;
            /// <summary>
            /// The two option matchers are checked after both required properties, so a Name or
            /// Value failure is reported before any optional mismatch.
            /// </summary>
            private OptionMatcher DescriptionPropMatcher;
            private OptionMatcher UserDefinedPropMatcher;

            public InfPcInitPropMatcher(IMatcher NamePropMatcher, IMatcher ValuePropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher UserDefinedPropMatcher) : base()
            {
                this.NamePropMatcher = NamePropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.UserDefinedPropMatcher = UserDefinedPropMatcher;
            }

            /// <summary>
            /// Checks properties in the order Name, Value, Description, UserDefined and returns the
            /// first failing sub-result. If all four succeed, their results are combined in that
            /// order onto a successful seed.
            /// </summary>
            override public IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult bs = default(IMatchResult);
                if (compound is InfPcInitProp)
                {
                    IMatchResult pm = default(IMatchResult);
                    InfPcInitProp _ = (InfPcInitProp)compound;
                    bs = new MatchResult(true);
                    pm = NamePropMatcher.MatchCompound(_.Name);
                    if (!pm.Success)
                    {
                        return pm;
                    }

                    bs = bs.Combine(pm);
                    // Value gets no presence check. It is handed to its matcher even when Name has
                    // already bound something.
                    pm = ValuePropMatcher.MatchCompound(_.Value);
                    if (!pm.Success)
                    {
                        return pm;
                    }

                    bs = bs.Combine(pm);
                    if (_.Description.HasValue && DescriptionPropMatcher.Specified)
                    {
                        pm = DescriptionPropMatcher.Matcher.MatchCompound(_.Description.Value);
                    }

                    else if (!_.Description.HasValue && !DescriptionPropMatcher.Specified)
                    {
                        pm = new MatchResult(true);
                    }

                    else
                    {
                        pm = MatchResult.Fail;
                    }

                    if (!pm.Success)
                    {
                        return pm;
                    }

                    bs = bs.Combine(pm);
                    // UserDefined follows the same rule. For example, with UserDefined absent and
                    // the option specified, the else branch returns MatchResult.Fail.
                    if (_.UserDefined.HasValue && UserDefinedPropMatcher.Specified)
                    {
                        pm = UserDefinedPropMatcher.Matcher.MatchCompound(_.UserDefined.Value);
                    }

                    else if (!_.UserDefined.HasValue && !UserDefinedPropMatcher.Specified)
                    {
                        pm = new MatchResult(true);
                    }

                    else
                    {
                        pm = MatchResult.Fail;
                    }

                    if (!pm.Success)
                    {
                        return pm;
                    }

                    bs = bs.Combine(pm);
                }

                else
                {
                    // A compound that is not an InfPcInitProp fails outright, before any property
                    // is looked at.
                    bs = MatchResult.Fail;
                }

                return bs;
            }

            /// <summary>
            /// Four nested levels: Name, then Value within each Name alternative, then Description,
            /// then UserDefined. Each yielded result has passed all four, with every result seeded
            /// by the one before it.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var mr = currBs;
                if (compound is InfPcInitProp)
                {
                    InfPcInitProp _ = (InfPcInitProp)compound;
                    foreach (IMatchResult o1 in NamePropMatcher.MultiMatchCompound(_.Name, mr, ctxt))
                    {
                        // Declared outside the Value loop but reassigned on each pass before it is
                        // read, so no sequence carries over between alternatives.
                        System.Collections.Generic.IEnumerable<IMatchResult> resp;
                        mr = o1;
                        // Every Value alternative is tried against the current Name result before
                        // the optional properties are looked at.
                        foreach (IMatchResult o2 in ValuePropMatcher.MultiMatchCompound(_.Value, mr, ctxt))
                        {
                            mr = o2;
                            if (_.Description.HasValue && DescriptionPropMatcher.Specified)
                            {
                                resp = DescriptionPropMatcher.Matcher.MultiMatchCompound(_.Description.Value, mr, ctxt);
                            }

                            else if (!_.Description.HasValue && !DescriptionPropMatcher.Specified)
                            {
                                resp = MatchResult.SingleElementSequence(mr);
                            }

                            else
                            {
                                // Leaves the whole iterator. The condition does not depend on mr,
                                // so it would fail the same way for every Name and Value
                                // alternative.
                                yield break;
                            }

                            foreach (IMatchResult o3 in resp)
                            {
                                System.Collections.Generic.IEnumerable<IMatchResult> resp2;
                                mr = o3;
                                if (_.UserDefined.HasValue && UserDefinedPropMatcher.Specified)
                                {
                                    resp2 = UserDefinedPropMatcher.Matcher.MultiMatchCompound(_.UserDefined.Value, mr, ctxt);
                                }

                                else if (!_.UserDefined.HasValue && !UserDefinedPropMatcher.Specified)
                                {
                                    resp2 = MatchResult.SingleElementSequence(mr);
                                }

                                else
                                {
                                    // Same whole-iterator stop for a UserDefined mismatch. It is
                                    // reached before any result has been yielded.
                                    yield break;
                                }

                                foreach (IMatchResult o4 in resp2)
                                {
                                    mr = o4;
                                    yield return mr;
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Produces "(InfPcInitProp _: ((@`_.Name` :N)&amp;(@`_.Value`
            /// :V)&amp;(@`_.Description` :D)&amp;(@`_.UserDefined` :U)))".
            /// </summary>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcInitProp _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Value` :");
                ValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Description` :");
                DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UserDefined` :");
                UserDefinedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append(")");
                builder.Append(")");
            }
        }
        public partial class InfPcInstanceElementMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The only property matched with no presence check. Every InfPcInstanceElement's Name
            /// goes straight to it.
            /// </summary>
            private IMatcher NamePropMatcher;
            /// <summary>
            /// These nine option matchers cover the element's optional scalar properties. Each
            /// one's Specified flag must agree with whether the node has that value.
            /// </summary>
            private OptionMatcher DescriptionPropMatcher;
            private OptionMatcher TypePropMatcher;
            private OptionMatcher ReusablePropMatcher;
            private OptionMatcher TransformationTypePropMatcher;
            private OptionMatcher TransformationNamePropMatcher;
            private OptionMatcher DbdNamePropMatcher;
            private OptionMatcher AssociatedDsqPropMatcher;
            private OptionMatcher AssociatedDsqTypePropMatcher;
            private OptionMatcher InstanceIdPropMatcher;
            /// <summary>
            /// These four sequence matchers are given each list property from position 0.
            /// </summary>
            private ISeqMatcher<InfPcNameValuePair> TableAttributesPropMatcher;
            private ISeqMatcher<InfPcNamedElement> ExprMacroDependenciesPropMatcher;
            private ISeqMatcher<InfPcInitProp> InitPropsPropMatcher;
            private ISeqMatcher<InfPcNamedElement> AssociatedSourceInstancesPropMatcher;

            /// <summary>
            /// The arguments must follow this order. Nine of them are OptionMatcher wrappers, and
            /// the last four are sequence matchers typed by element.
            /// </summary>
            public InfPcInstanceElementMatcher(IMatcher NamePropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher TypePropMatcher, OptionMatcher ReusablePropMatcher, OptionMatcher TransformationTypePropMatcher, OptionMatcher TransformationNamePropMatcher, OptionMatcher DbdNamePropMatcher, OptionMatcher AssociatedDsqPropMatcher, OptionMatcher AssociatedDsqTypePropMatcher, OptionMatcher InstanceIdPropMatcher, ISeqMatcher<InfPcNameValuePair> TableAttributesPropMatcher, ISeqMatcher<InfPcNamedElement> ExprMacroDependenciesPropMatcher, ISeqMatcher<InfPcInitProp> InitPropsPropMatcher, ISeqMatcher<InfPcNamedElement> AssociatedSourceInstancesPropMatcher) : base()
            {
                this.NamePropMatcher = NamePropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.TypePropMatcher = TypePropMatcher;
                this.ReusablePropMatcher = ReusablePropMatcher;
                this.TransformationTypePropMatcher = TransformationTypePropMatcher;
                this.TransformationNamePropMatcher = TransformationNamePropMatcher;
                this.DbdNamePropMatcher = DbdNamePropMatcher;
                this.AssociatedDsqPropMatcher = AssociatedDsqPropMatcher;
                this.AssociatedDsqTypePropMatcher = AssociatedDsqTypePropMatcher;
                this.InstanceIdPropMatcher = InstanceIdPropMatcher;
                this.TableAttributesPropMatcher = TableAttributesPropMatcher;
                this.ExprMacroDependenciesPropMatcher = ExprMacroDependenciesPropMatcher;
                this.InitPropsPropMatcher = InitPropsPropMatcher;
                this.AssociatedSourceInstancesPropMatcher = AssociatedSourceInstancesPropMatcher;
            }

            /// <summary>
            /// Checks Name, then the nine optional properties in field order, then the four lists.
            /// It returns the first failing sub-result; otherwise all fourteen results are combined
            /// in that order onto a successful seed.
            /// </summary>
            override public IMatchResult Match(Zenletia.Common.AST.ICompound compound)
            {
                IMatchResult bs = default(IMatchResult);
                // A compound of any other type falls to the else branch and fails without running
                // any sub-matcher.
                if (compound is InfPcInstanceElement)
                {
                    IMatchResult pm = default(IMatchResult);
                    InfPcInstanceElement _ = (InfPcInstanceElement)compound;
                    bs = new MatchResult(true);
                    pm = NamePropMatcher.MatchCompound(_.Name);
                    if (!pm.Success)
                    {
                        return pm;
                    }

                    bs = bs.Combine(pm);
                    if (_.Description.HasValue && DescriptionPropMatcher.Specified)
                    {
                        pm = DescriptionPropMatcher.Matcher.MatchCompound(_.Description.Value);
                    }

                    else if (!_.Description.HasValue && !DescriptionPropMatcher.Specified)
                    {
                        pm = new MatchResult(true);
                    }

                    else
                    {
                        pm = MatchResult.Fail;
                    }

                    if (!pm.Success)
                    {
                        return pm;
                    }

                    bs = bs.Combine(pm);
                    // Type uses the same optional rule as Description. For example, a node with
                    // Type present matched against an unspecified TypePropMatcher fails here even
                    // though Name and Description passed.
                    if (_.Type.HasValue && TypePropMatcher.Specified)
                    {
                        pm = TypePropMatcher.Matcher.MatchCompound(_.Type.Value);
                    }

                    else if (!_.Type.HasValue && !TypePropMatcher.Specified)
                    {
                        pm = new MatchResult(true);
                    }

                    else
                    {
                        pm = MatchResult.Fail;
                    }

                    if (!pm.Success)
                    {
                        return pm;
                    }

                    bs = bs.Combine(pm);
                    // Reusable, TransformationType, TransformationName, DbdName, AssociatedDsq,
                    // AssociatedDsqType and InstanceId each repeat this three-way rule in turn.
                    // Any mismatch ends the match with the failure at that point.
                    if (_.Reusable.HasValue && ReusablePropMatcher.Specified)
                    {
                        pm = ReusablePropMatcher.Matcher.MatchCompound(_.Reusable.Value);
                    }

                    else if (!_.Reusable.HasValue && !ReusablePropMatcher.Specified)
                    {
                        pm = new MatchResult(true);
                    }

                    else
                    {
                        pm = MatchResult.Fail;
                    }

                    if (!pm.Success)
                    {
                        return pm;
                    }

                    bs = bs.Combine(pm);
                    if (_.TransformationType.HasValue && TransformationTypePropMatcher.Specified)
                    {
                        pm = TransformationTypePropMatcher.Matcher.MatchCompound(_.TransformationType.Value);
                    }

                    else if (!_.TransformationType.HasValue && !TransformationTypePropMatcher.Specified)
                    {
                        pm = new MatchResult(true);
                    }

                    else
                    {
                        pm = MatchResult.Fail;
                    }

                    if (!pm.Success)
                    {
                        return pm;
                    }

                    bs = bs.Combine(pm);
                    if (_.TransformationName.HasValue && TransformationNamePropMatcher.Specified)
                    {
                        pm = TransformationNamePropMatcher.Matcher.MatchCompound(_.TransformationName.Value);
                    }

                    else if (!_.TransformationName.HasValue && !TransformationNamePropMatcher.Specified)
                    {
                        pm = new MatchResult(true);
                    }

                    else
                    {
                        pm = MatchResult.Fail;
                    }

                    if (!pm.Success)
                    {
                        return pm;
                    }

                    bs = bs.Combine(pm);
                    if (_.DbdName.HasValue && DbdNamePropMatcher.Specified)
                    {
                        pm = DbdNamePropMatcher.Matcher.MatchCompound(_.DbdName.Value);
                    }

                    else if (!_.DbdName.HasValue && !DbdNamePropMatcher.Specified)
                    {
                        pm = new MatchResult(true);
                    }

                    else
                    {
                        pm = MatchResult.Fail;
                    }

                    if (!pm.Success)
                    {
                        return pm;
                    }

                    bs = bs.Combine(pm);
                    if (_.AssociatedDsq.HasValue && AssociatedDsqPropMatcher.Specified)
                    {
                        pm = AssociatedDsqPropMatcher.Matcher.MatchCompound(_.AssociatedDsq.Value);
                    }

                    else if (!_.AssociatedDsq.HasValue && !AssociatedDsqPropMatcher.Specified)
                    {
                        pm = new MatchResult(true);
                    }

                    else
                    {
                        pm = MatchResult.Fail;
                    }

                    if (!pm.Success)
                    {
                        return pm;
                    }

                    bs = bs.Combine(pm);
                    if (_.AssociatedDsqType.HasValue && AssociatedDsqTypePropMatcher.Specified)
                    {
                        pm = AssociatedDsqTypePropMatcher.Matcher.MatchCompound(_.AssociatedDsqType.Value);
                    }

                    else if (!_.AssociatedDsqType.HasValue && !AssociatedDsqTypePropMatcher.Specified)
                    {
                        pm = new MatchResult(true);
                    }

                    else
                    {
                        pm = MatchResult.Fail;
                    }

                    if (!pm.Success)
                    {
                        return pm;
                    }

                    bs = bs.Combine(pm);
                    if (_.InstanceId.HasValue && InstanceIdPropMatcher.Specified)
                    {
                        pm = InstanceIdPropMatcher.Matcher.MatchCompound(_.InstanceId.Value);
                    }

                    else if (!_.InstanceId.HasValue && !InstanceIdPropMatcher.Specified)
                    {
                        pm = new MatchResult(true);
                    }

                    else
                    {
                        pm = MatchResult.Fail;
                    }

                    if (!pm.Success)
                    {
                        return pm;
                    }

                    bs = bs.Combine(pm);
                    // The list matchers run only after every optional scalar has passed, so a
                    // scalar mismatch is reported before any list is examined.
                    pm = TableAttributesPropMatcher.Match(0, _.TableAttributes);
                    if (!pm.Success)
                    {
                        return pm;
                    }

                    bs = bs.Combine(pm);
                    // Uses the same starting position of 0 as the other list matchers, applied to
                    // the expression dependency list.
                    pm = ExprMacroDependenciesPropMatcher.Match(0, _.ExprMacroDependencies);
                    if (!pm.Success)
                    {
                        return pm;
                    }

                    bs = bs.Combine(pm);
                    pm = InitPropsPropMatcher.Match(0, _.InitProps);
                    if (!pm.Success)
                    {
                        return pm;
                    }

                    bs = bs.Combine(pm);
                    // The last check. Its success is the final result combined into bs before
                    // return.
                    pm = AssociatedSourceInstancesPropMatcher.Match(0, _.AssociatedSourceInstances);
                    if (!pm.Success)
                    {
                        return pm;
                    }

                    bs = bs.Combine(pm);
                }

                else
                {
                    // A wrong node type yields MatchResult.Fail, in the same way as the other
                    // matchers here.
                    bs = MatchResult.Fail;
                }

                return bs;
            }

        }
    }
}
