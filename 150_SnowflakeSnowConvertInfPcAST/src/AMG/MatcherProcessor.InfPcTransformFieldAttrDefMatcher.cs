/*
 * Matches tree nodes of type InfPcTransformFieldAttrDef against a pattern built from one
 * sub-matcher per property, in two ways. Match checks the properties one after another, combines
 * their results and stops at the first failure. MultiMatchCompound passes a binding state through
 * nested loops and lazily yields every combined state that satisfies all six properties. Name,
 * Type, DataType and Order are matched with no presence check. Description and DefaultValue must
 * agree in presence with their OptionMatcher before its inner matcher is consulted.
 * GenerateMatchinePattern writes the same six-part structure out as text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    public abstract partial class MatcherProcessor
        : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public class InfPcTransformFieldAttrDefMatcher
            : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Sub-matchers for the four properties that both matching methods call directly, with
            /// no HasValue check, so each of them must be set before either method runs.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher TypePropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher;
            private Zenletia.Common.Tools.Matching.IMatcher OrderPropMatcher;
            /// <summary>
            /// OptionMatcher pairs a Specified flag with an inner Matcher. Specified true demands
            /// the property be present on the node, Specified false demands it be absent, and
            /// Matcher is consulted only when both sides have a value.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher;
            private Zenletia.Common.Tools.Matching.OptionMatcher DefaultValuePropMatcher;

            /// <summary>
            /// Stores the six matchers as given; nothing is validated here, and they are only read
            /// afterwards by the matching and pattern methods.
            /// </summary>
            public InfPcTransformFieldAttrDefMatcher(IMatcher NamePropMatcher,
                IMatcher TypePropMatcher,
                IMatcher DataTypePropMatcher,
                IMatcher OrderPropMatcher,
                OptionMatcher DescriptionPropMatcher,
                OptionMatcher DefaultValuePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.TypePropMatcher = TypePropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.OrderPropMatcher = OrderPropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.DefaultValuePropMatcher = DefaultValuePropMatcher;
            }

            /// <summary>
            /// Returns one combined result. It starts from a fresh success, folds in each
            /// property's result with Combine in declaration order, and on the first failing
            /// property returns that failing result itself. The bindings gathered so far are
            /// therefore not part of a failed result.
            /// </summary>
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult r;
                // Any other node type fails outright, without any sub-matcher being called.
                if (compound is InfPcTransformFieldAttrDef)
                {
                    var c = (InfPcTransformFieldAttrDef)compound;
                    r = new MatchResult(true);
                    var mr = NamePropMatcher.MatchCompound(c.Name);
                    if (!mr.Success)
                    {
                        return mr;
                    }

                    r = r.Combine(mr);
                    mr = TypePropMatcher.MatchCompound(c.Type);
                    if (!mr.Success)
                    {
                        return mr;
                    }

                    r = r.Combine(mr);
                    mr = DataTypePropMatcher.MatchCompound(c.DataType);
                    if (!mr.Success)
                    {
                        return mr;
                    }

                    r = r.Combine(mr);
                    mr = OrderPropMatcher.MatchCompound(c.Order);
                    if (!mr.Success)
                    {
                        return mr;
                    }

                    r = r.Combine(mr);
                    // Presence must agree. If the node has a Description and the pattern specifies
                    // one, the inner matcher decides. If both lack it, the step succeeds and adds
                    // nothing. Otherwise it fails: for example, a node with no Description against
                    // a pattern that specifies one takes the Fail branch.
                    if (c.Description.HasValue && DescriptionPropMatcher.Specified)
                    {
                        mr = DescriptionPropMatcher.Matcher.MatchCompound(c.Description.Value);
                    }
                    else if (!c.Description.HasValue && !DescriptionPropMatcher.Specified)
                    {
                        mr = new MatchResult(true);
                    }
                    else
                    {
                        mr = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }

                    if (!mr.Success)
                    {
                        return mr;
                    }

                    r = r.Combine(mr);
                    // Same presence rule, applied to DefaultValue; this point is reached only if
                    // the first five properties all succeeded.
                    if (c.DefaultValue.HasValue && DefaultValuePropMatcher.Specified)
                    {
                        mr = DefaultValuePropMatcher.Matcher.MatchCompound(c.DefaultValue.Value);
                    }
                    else if (!c.DefaultValue.HasValue && !DefaultValuePropMatcher.Specified)
                    {
                        mr = new MatchResult(true);
                    }
                    else
                    {
                        mr = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }

                    if (!mr.Success)
                    {
                        return mr;
                    }

                    r = r.Combine(mr);
                }
                else
                {
                    r = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }

                return r;
            }

            /// <summary>
            /// Lazy, backtracking counterpart of Match. Each property matcher maps the current
            /// binding state to zero or more extended states, and the nested loops try every
            /// combination depth-first. For example, if Name yields 2 states, Type yields 3 for
            /// each, and the rest yield one, then 6 states come out. A node of another type yields
            /// nothing.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // v holds the state handed to the next inner matcher. Each loop overwrites v with
                // its current element, so when an inner loop runs out and the outer one advances,
                // v is reset to the outer element before the inner matchers run again.
                global::Zenletia.Common.Tools.Matching.IMatchResult v = currBs;
                if (compound is InfPcTransformFieldAttrDef)
                {
                    var c = (InfPcTransformFieldAttrDef)compound;
                    foreach (var bs in NamePropMatcher.MultiMatchCompound(c.Name, v, ctxt))
                    {
                        v = bs;
                        foreach (var bs0 in
                            TypePropMatcher.MultiMatchCompound(c
                            .Type,
                                v,
                                ctxt))
                        {
                            v = bs0;
                            foreach (var bs1 in
                                DataTypePropMatcher.MultiMatchCompound(c
                                .DataType,
                                    v,
                                    ctxt))
                            {
                                v = bs1;
                                foreach (var bs2 in
                                    OrderPropMatcher.MultiMatchCompound(c
                                    .Order,
                                        v,
                                        ctxt))
                                {
                                    v = bs2;
                                    System.Collections.Generic.IEnumerable<IMatchResult> bs3;
                                    if (c.Description.HasValue
                                        && DescriptionPropMatcher.Specified)
                                    {
                                        bs3 = DescriptionPropMatcher.Matcher.MultiMatchCompound(c.Description.Value, v, ctxt);
                                    }
                                    else if (!c.Description.HasValue && !DescriptionPropMatcher
                                        .Specified)
                                    {
                                        bs3 = MatchResult.SingleElementSequence(v);
                                    }
                                    else
                                    {
                                        // yield break ends the whole enumeration, not just this
                                        // branch. The condition depends only on the node and the
                                        // OptionMatcher, never on v, so every visit takes the same
                                        // path. The first visit comes before anything is yielded,
                                        // so a presence mismatch yields no results at all.
                                        yield break;
                                    }
                                    foreach (var bs3x in bs3)
                                    {
                                        v = bs3x;
                                        System.Collections.Generic.IEnumerable<IMatchResult> bs4;
                                        if (c.DefaultValue.HasValue
                                            && DefaultValuePropMatcher.Specified)
                                        {
                                            bs4 = DefaultValuePropMatcher.Matcher.MultiMatchCompound(c.DefaultValue.Value, v, ctxt);
                                        }
                                        else if (!c.DefaultValue.HasValue && !DefaultValuePropMatcher
                                            .Specified)
                                        {
                                            bs4 = MatchResult.SingleElementSequence(v);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach (var bs4x in bs4)
                                        {
                                            v = bs4x;
                                            // Only states that passed all six properties arrive
                                            // here. Each one is yielded as soon as it is found, so
                                            // a caller that stops early never triggers the
                                            // remaining combinations.
                                            yield return v;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the matcher as text of the form (InfPcTransformFieldAttrDef _: ((@`_.Name`
            /// :…)&amp;(@`_.Type` :…)&amp;…)). There is one parenthesized group per property, in
            /// the same order Match uses, joined by &amp;, so six groups get five separators. Each
            /// sub-matcher appends its own pattern in place.
            /// </summary>
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcTransformFieldAttrDef _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Type` :");
                TypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Order` :");
                OrderPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Description` :");
                DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DefaultValue` :");
                DefaultValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two close the ': (' group opened after the type name and then the
                // outermost '('.
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
