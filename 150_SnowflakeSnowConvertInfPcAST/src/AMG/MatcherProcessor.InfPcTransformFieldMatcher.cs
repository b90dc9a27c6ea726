/*
 * Adds lazy multi-result matching and pattern text generation to the InfPcTransformField matcher,
 * covering 25 properties of the node. MultiMatchCompound nests one loop per property. Name,
 * DataType, PortType and Precision are matched directly, the next twenty go through OptionMatcher
 * presence checks, and TransformFieldAttrs is matched last by a sequence matcher. One
 * binding-state variable is passed inward, so each yielded state has passed all 25 property steps.
 * GenerateMatchinePattern lists the same properties in the same order as text, with each
 * sub-matcher writing its own part.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    public abstract partial class MatcherProcessor
        : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class InfPcTransformFieldMatcher
            : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Yields every binding state under which the node matches, one per combination of
            /// alternatives from the property matchers, without building them all up front. Because
            /// the loops nest in property order, results come out with Name varying slowest and
            /// TransformFieldAttrs fastest. A node of any other type yields nothing.
            /// </summary>
            public override global::System.Collections.Generic.IEnumerable<global::Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(global::Zenletia.Common.AST.ICompound compound, global::Zenletia.Common.Tools.Matching.IMatchResult currBs, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
            {
                // The caller's state is the starting point handed to the Name matcher. v is a
                // local that every later level reassigns.
                global::Zenletia.Common.Tools.Matching.IMatchResult v = currBs;
                if (compound is InfPcTransformField)
                {
                    var c = (InfPcTransformField)compound;
                    // Name is matched first, so if it produces no states, none of the other 24
                    // matchers is ever called.
                    foreach (var bs in NamePropMatcher.MultiMatchCompound(c.Name, v, ctxt))
                    {
                        // Reassigning v before descending is what carries the state inward: the
                        // DataType matcher receives this Name state. When the inner loops finish,
                        // the next Name alternative overwrites v, so nothing from the abandoned
                        // branch carries over.
                        v = bs;
                        // DataType, PortType and Precision are matched the same way, each against
                        // the state left by the property before it. Unlike the properties further
                        // down, they have no HasValue check.
                        foreach (var bs0 in
                            DataTypePropMatcher.MultiMatchCompound(c.DataType,
                                v,
                                ctxt))
                        {
                            v = bs0;
                            foreach (var bs1 in
                                PortTypePropMatcher.MultiMatchCompound(c.PortType,
                                    v,
                                    ctxt))
                            {
                                v = bs1;
                                // Precision is the last property matched without a presence check;
                                // every property after it goes through the OptionMatcher rule.
                                foreach (var bs2 in
                                    PrecisionPropMatcher.MultiMatchCompound(c.Precision,
                                        v,
                                        ctxt))
                                {
                                    v = bs2;
                                    // The sequence for this level is chosen again for each
                                    // incoming state, although the choice depends only on the node
                                    // and the OptionMatcher, never on v.
                                    System.Collections.Generic.IEnumerable<IMatchResult> bs3;
                                    // Presence rule for each optional property. If the node has
                                    // the value and the pattern specifies it, the inner matcher
                                    // decides and may yield several states. If neither has it, the
                                    // state passes through unchanged. Any other combination is a
                                    // mismatch.
                                    if (c.Description.HasValue
                                        && DescriptionPropMatcher.Specified)
                                    {
                                        bs3 = DescriptionPropMatcher.Matcher.MultiMatchCompound(c.Description.Value, v, ctxt);
                                    }
                                    else if (!c.Description.HasValue && !DescriptionPropMatcher
                                        .Specified)
                                    {
                                        // Worked case: a node with no Description, matched by a
                                        // pattern that leaves Description unspecified, produces a
                                        // one-element sequence holding the current v. The Scale
                                        // level then sees exactly the state Precision produced.
                                        bs3 = MatchResult.SingleElementSequence(v);
                                    }
                                    else
                                    {
                                        // yield break leaves the whole method, not only this loop.
                                        // All yields happen at the innermost level, past this
                                        // check, and the check's outcome never changes between
                                        // visits. So this branch is either taken on its first
                                        // visit, before any result has gone out, or never.
                                        yield break;
                                    }
                                    foreach (var bs3x in bs3)
                                    {
                                        v = bs3x;
                                        System.Collections.Generic.IEnumerable<IMatchResult> bs4;
                                        // Scale uses the same rule. Example: a node whose Scale
                                        // has a value, matched by a pattern with Scale
                                        // unspecified, falls to the else branch, and the whole
                                        // enumeration produces no states.
                                        if (c.Scale.HasValue
                                            && ScalePropMatcher.Specified)
                                        {
                                            bs4 = ScalePropMatcher.Matcher.MultiMatchCompound(c.Scale.Value, v, ctxt);
                                        }
                                        else if (!c.Scale.HasValue && !ScalePropMatcher
                                            .Specified)
                                        {
                                            bs4 = MatchResult.SingleElementSequence(v);
                                        }
                                        else
                                        {
                                            // This branch is reached only if Name through
                                            // Description each produced at least one state; when a
                                            // level produces none, the loops below it never run
                                            // and no later check is evaluated.
                                            yield break;
                                        }
                                        foreach (var bs4x in bs4)
                                        {
                                            v = bs4x;
                                            System.Collections.Generic.IEnumerable<IMatchResult> bs5;
                                            // PictureText is tried for each state Scale produced.
                                            // If the inner matcher yields two states for each of
                                            // two Scale states, four states go on to DefaultValue.
                                            if (c.PictureText.HasValue
                                                && PictureTextPropMatcher.Specified)
                                            {
                                                bs5 = PictureTextPropMatcher.Matcher.MultiMatchCompound(c.PictureText.Value, v, ctxt);
                                            }
                                            else if (!c.PictureText.HasValue && !PictureTextPropMatcher
                                                .Specified)
                                            {
                                                bs5 = MatchResult.SingleElementSequence(v);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                            foreach (var bs5x in bs5)
                                            {
                                                v = bs5x;
                                                System.Collections.Generic.IEnumerable<IMatchResult> bs6;
                                                // DefaultValue follows the same presence rule, so a
                                                // pattern that specifies it rejects every node
                                                // lacking one, whatever the earlier properties
                                                // matched.
                                                if (c.DefaultValue.HasValue
                                                    && DefaultValuePropMatcher.Specified)
                                                {
                                                    bs6 = DefaultValuePropMatcher.Matcher.MultiMatchCompound(c.DefaultValue.Value, v, ctxt);
                                                }
                                                else if (!c.DefaultValue.HasValue && !DefaultValuePropMatcher
                                                    .Specified)
                                                {
                                                    bs6 = MatchResult.SingleElementSequence(v);
                                                }
                                                else
                                                {
                                                    yield break;
                                                }
                                                foreach (var bs6x in bs6)
                                                {
                                                    v = bs6x;
                                                    System.Collections.Generic.IEnumerable<IMatchResult> bs7;
                                                    // Expression's inner matcher is called once for
                                                    // every state that reaches this level. For example,
                                                    // it is called 3 times if Name gave 3 states and
                                                    // every later level gave one.
                                                    if (c.Expression.HasValue
                                                        && ExpressionPropMatcher.Specified)
                                                    {
                                                        bs7 = ExpressionPropMatcher.Matcher.MultiMatchCompound(c.Expression.Value, v, ctxt);
                                                    }
                                                    else if (!c.Expression.HasValue && !ExpressionPropMatcher
                                                        .Specified)
                                                    {
                                                        bs7 = MatchResult.SingleElementSequence(v);
                                                    }
                                                    else
                                                    {
                                                        yield break;
                                                    }
                                                    foreach (var bs7x in bs7)
                                                    {
                                                        v = bs7x;
                                                        System.Collections.Generic.IEnumerable<IMatchResult> bs8;
                                                        // ExpressionType's presence is checked independently
                                                        // of Expression. A node with an ExpressionType but
                                                        // no Expression must match a pattern that leaves
                                                        // Expression unspecified and specifies
                                                        // ExpressionType.
                                                        if (c.ExpressionType.HasValue
                                                            && ExpressionTypePropMatcher.Specified)
                                                        {
                                                            bs8 = ExpressionTypePropMatcher.Matcher.MultiMatchCompound(c.ExpressionType.Value, v, ctxt);
                                                        }
                                                        else if (!c.ExpressionType.HasValue && !ExpressionTypePropMatcher
                                                            .Specified)
                                                        {
                                                            bs8 = MatchResult.SingleElementSequence(v);
                                                        }
                                                        else
                                                        {
                                                            yield break;
                                                        }
                                                        foreach (var bs8x in bs8)
                                                        {
                                                            v = bs8x;
                                                            System.Collections.Generic.IEnumerable<IMatchResult> bs9;
                                                            // A pattern that specifies ExpressionDescription for
                                                            // a node that lacks one ends the enumeration here,
                                                            // even though Expression and ExpressionType matched.
                                                            if (c.ExpressionDescription.HasValue
                                                                && ExpressionDescriptionPropMatcher.Specified)
                                                            {
                                                                bs9 = ExpressionDescriptionPropMatcher.Matcher.MultiMatchCompound(c.ExpressionDescription.Value, v, ctxt);
                                                            }
                                                            else if (!c.ExpressionDescription.HasValue && !ExpressionDescriptionPropMatcher
                                                                .Specified)
                                                            {
                                                                bs9 = MatchResult.SingleElementSequence(v);
                                                            }
                                                            else
                                                            {
                                                                yield break;
                                                            }
                                                            foreach (var bs9x in bs9)
                                                            {
                                                                v = bs9x;
                                                                System.Collections.Generic.IEnumerable<IMatchResult> bs10;
                                                                // When FieldNumber is absent on both sides, the
                                                                // pass-through sequence has exactly one element, so
                                                                // this level neither adds nor drops branches.
                                                                if (c.FieldNumber.HasValue
                                                                    && FieldNumberPropMatcher.Specified)
                                                                {
                                                                    bs10 = FieldNumberPropMatcher.Matcher.MultiMatchCompound(c.FieldNumber.Value, v, ctxt);
                                                                }
                                                                else if (!c.FieldNumber.HasValue && !FieldNumberPropMatcher
                                                                    .Specified)
                                                                {
                                                                    bs10 = MatchResult.SingleElementSequence(v);
                                                                }
                                                                else
                                                                {
                                                                    yield break;
                                                                }
                                                                foreach (var bs10x in bs10)
                                                                {
                                                                    v = bs10x;
                                                                    System.Collections.Generic.IEnumerable<IMatchResult> bs11;
                                                                    // Inner sequences here are enumerated only as the
                                                                    // caller pulls results. A caller that takes only the
                                                                    // first state never asks this level's sequence for a
                                                                    // second element.
                                                                    if (c.RefSourceField.HasValue
                                                                        && RefSourceFieldPropMatcher.Specified)
                                                                    {
                                                                        bs11 = RefSourceFieldPropMatcher.Matcher.MultiMatchCompound(c.RefSourceField.Value, v, ctxt);
                                                                    }
                                                                    else if (!c.RefSourceField.HasValue && !RefSourceFieldPropMatcher
                                                                        .Specified)
                                                                    {
                                                                        bs11 = MatchResult.SingleElementSequence(v);
                                                                    }
                                                                    else
                                                                    {
                                                                        yield break;
                                                                    }
                                                                    foreach (var bs11x in bs11)
                                                                    {
                                                                        v = bs11x;
                                                                        System.Collections.Generic.IEnumerable<IMatchResult> bs12;
                                                                        // Backtracking point: when every state below this
                                                                        // level is used up, the loop moves to the next
                                                                        // MappletGroup state and runs RefField and
                                                                        // everything after it again from that state.
                                                                        if (c.MappletGroup.HasValue
                                                                            && MappletGroupPropMatcher.Specified)
                                                                        {
                                                                            bs12 = MappletGroupPropMatcher.Matcher.MultiMatchCompound(c.MappletGroup.Value, v, ctxt);
                                                                        }
                                                                        else if (!c.MappletGroup.HasValue && !MappletGroupPropMatcher
                                                                            .Specified)
                                                                        {
                                                                            bs12 = MatchResult.SingleElementSequence(v);
                                                                        }
                                                                        else
                                                                        {
                                                                            yield break;
                                                                        }
                                                                        foreach (var bs12x in bs12)
                                                                        {
                                                                            v = bs12x;
                                                                            System.Collections.Generic.IEnumerable<IMatchResult> bs13;
                                                                            // Each level consumes the v set by the level
                                                                            // directly above it. Moving RefField to another
                                                                            // position would change which state its matcher
                                                                            // receives and the order in which results come out.
                                                                            if (c.RefField.HasValue
                                                                                && RefFieldPropMatcher.Specified)
                                                                            {
                                                                                bs13 = RefFieldPropMatcher.Matcher.MultiMatchCompound(c.RefField.Value, v, ctxt);
                                                                            }
                                                                            else if (!c.RefField.HasValue && !RefFieldPropMatcher
                                                                                .Specified)
                                                                            {
                                                                                bs13 = MatchResult.SingleElementSequence(v);
                                                                            }
                                                                            else
                                                                            {
                                                                                yield break;
                                                                            }
                                                                            foreach (var bs13x in bs13)
                                                                            {
                                                                                v = bs13x;
                                                                                System.Collections.Generic.IEnumerable<IMatchResult> bs14;
                                                                                // Two ways to end up with nothing differ here. If
                                                                                // the inner matcher yields no states, only this
                                                                                // branch empties and the outer loops go on to their
                                                                                // next alternatives. A presence mismatch instead
                                                                                // leaves the method through yield break.
                                                                                if (c.RefTransformation.HasValue
                                                                                    && RefTransformationPropMatcher.Specified)
                                                                                {
                                                                                    bs14 = RefTransformationPropMatcher.Matcher.MultiMatchCompound(c.RefTransformation.Value, v, ctxt);
                                                                                }
                                                                                else if (!c.RefTransformation.HasValue && !RefTransformationPropMatcher
                                                                                    .Specified)
                                                                                {
                                                                                    bs14 = MatchResult.SingleElementSequence(v);
                                                                                }
                                                                                else
                                                                                {
                                                                                    yield break;
                                                                                }
                                                                                foreach (var bs14x in bs14)
                                                                                {
                                                                                    v = bs14x;
                                                                                    System.Collections.Generic.IEnumerable<IMatchResult> bs15;
                                                                                    // Taken together, the twenty checks mean a pattern
                                                                                    // must specify exactly those optional properties
                                                                                    // that the node has a value for. One extra or one
                                                                                    // missing specification makes the whole match empty.
                                                                                    if (c.RefInstanceType.HasValue
                                                                                        && RefInstanceTypePropMatcher.Specified)
                                                                                    {
                                                                                        bs15 = RefInstanceTypePropMatcher.Matcher.MultiMatchCompound(c.RefInstanceType.Value, v, ctxt);
                                                                                    }
                                                                                    else if (!c.RefInstanceType.HasValue && !RefInstanceTypePropMatcher
                                                                                        .Specified)
                                                                                    {
                                                                                        bs15 = MatchResult.SingleElementSequence(v);
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        yield break;
                                                                                    }
                                                                                    foreach (var bs15x in bs15)
                                                                                    {
                                                                                        v = bs15x;
                                                                                        System.Collections.Generic.IEnumerable<IMatchResult> bs16;
                                                                                        // Trace: a node that has a SequenceGeneratorValue,
                                                                                        // matched by a pattern with it unspecified, goes to
                                                                                        // the else branch. MultiMatchCompound then yields
                                                                                        // nothing, even though fifteen earlier properties
                                                                                        // matched.
                                                                                        if (c.SequenceGeneratorValue.HasValue
                                                                                            && SequenceGeneratorValuePropMatcher.Specified)
                                                                                        {
                                                                                            bs16 = SequenceGeneratorValuePropMatcher.Matcher.MultiMatchCompound(c.SequenceGeneratorValue.Value, v, ctxt);
                                                                                        }
                                                                                        else if (!c.SequenceGeneratorValue.HasValue && !SequenceGeneratorValuePropMatcher
                                                                                            .Specified)
                                                                                        {
                                                                                            bs16 = MatchResult.SingleElementSequence(v);
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            yield break;
                                                                                        }
                                                                                        foreach (var bs16x in bs16)
                                                                                        {
                                                                                            v = bs16x;
                                                                                            System.Collections.Generic.IEnumerable<IMatchResult> bs17;
                                                                                            // Group is matched against the state carrying the
                                                                                            // bindings of all earlier properties, because v here
                                                                                            // is the latest element of the
                                                                                            // SequenceGeneratorValue loop.
                                                                                            if (c.Group.HasValue
                                                                                                && GroupPropMatcher.Specified)
                                                                                            {
                                                                                                bs17 = GroupPropMatcher.Matcher.MultiMatchCompound(c.Group.Value, v, ctxt);
                                                                                            }
                                                                                            else if (!c.Group.HasValue && !GroupPropMatcher
                                                                                                .Specified)
                                                                                            {
                                                                                                bs17 = MatchResult.SingleElementSequence(v);
                                                                                            }
                                                                                            else
                                                                                            {
                                                                                                yield break;
                                                                                            }
                                                                                            foreach (var bs17x in bs17)
                                                                                            {
                                                                                                v = bs17x;
                                                                                                System.Collections.Generic.IEnumerable<IMatchResult> bs18;
                                                                                                // OutputGroup is checked separately from Group; a
                                                                                                // node may carry one without the other, as long as
                                                                                                // the pattern specifies the same one.
                                                                                                if (c.OutputGroup.HasValue
                                                                                                    && OutputGroupPropMatcher.Specified)
                                                                                                {
                                                                                                    bs18 = OutputGroupPropMatcher.Matcher.MultiMatchCompound(c.OutputGroup.Value, v, ctxt);
                                                                                                }
                                                                                                else if (!c.OutputGroup.HasValue && !OutputGroupPropMatcher
                                                                                                    .Specified)
                                                                                                {
                                                                                                    bs18 = MatchResult.SingleElementSequence(v);
                                                                                                }
                                                                                                else
                                                                                                {
                                                                                                    yield break;
                                                                                                }
                                                                                                foreach (var bs18x in bs18)
                                                                                                {
                                                                                                    v = bs18x;
                                                                                                    System.Collections.Generic.IEnumerable<IMatchResult> bs19;
                                                                                                    // IsSortKey follows the same presence rule. With
                                                                                                    // both sides present, its inner matcher may still
                                                                                                    // yield no states, which empties only the current
                                                                                                    // branch.
                                                                                                    if (c.IsSortKey.HasValue
                                                                                                        && IsSortKeyPropMatcher.Specified)
                                                                                                    {
                                                                                                        bs19 = IsSortKeyPropMatcher.Matcher.MultiMatchCompound(c.IsSortKey.Value, v, ctxt);
                                                                                                    }
                                                                                                    else if (!c.IsSortKey.HasValue && !IsSortKeyPropMatcher
                                                                                                        .Specified)
                                                                                                    {
                                                                                                        bs19 = MatchResult.SingleElementSequence(v);
                                                                                                    }
                                                                                                    else
                                                                                                    {
                                                                                                        yield break;
                                                                                                    }
                                                                                                    foreach (var bs19x in bs19)
                                                                                                    {
                                                                                                        v = bs19x;
                                                                                                        System.Collections.Generic.IEnumerable<IMatchResult> bs20;
                                                                                                        // SortDirection is checked on its own rather than
                                                                                                        // together with IsSortKey, so its presence must
                                                                                                        // agree with the pattern whatever IsSortKey held.
                                                                                                        if (c.SortDirection.HasValue
                                                                                                            && SortDirectionPropMatcher.Specified)
                                                                                                        {
                                                                                                            bs20 = SortDirectionPropMatcher.Matcher.MultiMatchCompound(c.SortDirection.Value, v, ctxt);
                                                                                                        }
                                                                                                        else if (!c.SortDirection.HasValue && !SortDirectionPropMatcher
                                                                                                            .Specified)
                                                                                                        {
                                                                                                            bs20 = MatchResult.SingleElementSequence(v);
                                                                                                        }
                                                                                                        else
                                                                                                        {
                                                                                                            yield break;
                                                                                                        }
                                                                                                        foreach (var bs20x in bs20)
                                                                                                        {
                                                                                                            v = bs20x;
                                                                                                            System.Collections.Generic.IEnumerable<IMatchResult> bs21;
                                                                                                            // IgnoreNullInputs: when both sides lack a value,
                                                                                                            // the single-element sequence passes the state
                                                                                                            // through unchanged to the next level.
                                                                                                            if (c.IgnoreNullInputs.HasValue
                                                                                                                && IgnoreNullInputsPropMatcher.Specified)
                                                                                                            {
                                                                                                                bs21 = IgnoreNullInputsPropMatcher.Matcher.MultiMatchCompound(c.IgnoreNullInputs.Value, v, ctxt);
                                                                                                            }
                                                                                                            else if (!c.IgnoreNullInputs.HasValue && !IgnoreNullInputsPropMatcher
                                                                                                                .Specified)
                                                                                                            {
                                                                                                                bs21 = MatchResult.SingleElementSequence(v);
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                yield break;
                                                                                                            }
                                                                                                            foreach (var bs21x in bs21)
                                                                                                            {
                                                                                                                v = bs21x;
                                                                                                                System.Collections.Generic.IEnumerable<IMatchResult> bs22;
                                                                                                                // IgnoreInCompare is the last of the twenty optional
                                                                                                                // properties. A mismatch here still ends the
                                                                                                                // enumeration, after all nineteen before it were
                                                                                                                // satisfied.
                                                                                                                if (c.IgnoreInCompare.HasValue
                                                                                                                    && IgnoreInComparePropMatcher.Specified)
                                                                                                                {
                                                                                                                    bs22 = IgnoreInComparePropMatcher.Matcher.MultiMatchCompound(c.IgnoreInCompare.Value, v, ctxt);
                                                                                                                }
                                                                                                                else if (!c.IgnoreInCompare.HasValue && !IgnoreInComparePropMatcher
                                                                                                                    .Specified)
                                                                                                                {
                                                                                                                    bs22 = MatchResult.SingleElementSequence(v);
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    yield break;
                                                                                                                }
                                                                                                                foreach (var bs22x in bs22)
                                                                                                                {
                                                                                                                    v = bs22x;
                                                                                                                    // The TransformFieldAttrs collection is handed whole
                                                                                                                    // to the sequence matcher's MultiMatch, with 0 as
                                                                                                                    // the first argument. There is no presence check at
                                                                                                                    // this level, so how an empty collection matches is
                                                                                                                    // left to that matcher.
                                                                                                                    foreach (var bsz in
                                                                                                                        TransformFieldAttrsPropMatcher.MultiMatch(0,
                                                                                                                            c.TransformFieldAttrs,
                                                                                                                            v,
                                                                                                                            ctxt))
                                                                                                                    {
                                                                                                                        // Only here does anything leave the method. Each
                                                                                                                        // yielded state has passed the four direct matchers,
                                                                                                                        // the twenty presence checks and the sequence
                                                                                                                        // matcher, in that order.
                                                                                                                        v = bsz;
                                                                                                                        yield return v;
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
            /// Writes the matcher as text. It starts with '(InfPcTransformField _: (', adds one
            /// (@`_.Prop` :…) group per property joined by &amp;, and ends with two closing
            /// parentheses. The properties are in the same order MultiMatchCompound visits them, so
            /// 25 groups get 24 separators.
            /// </summary>
            public override void GenerateMatchinePattern(global::System.Text.StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcTransformField _");
                builder.Append(": (");
                // Each group opens its own parenthesis and labels the property path before the
                // sub-matcher appends its part. For example, '(@`_.Name` :' is followed by
                // whatever NamePropMatcher writes, then ')'.
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PortType` :");
                PortTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Precision` :");
                PrecisionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                // Optional properties are written by calling the OptionMatcher itself, not its
                // inner Matcher, whatever its Specified flag holds.
                builder.Append("@`_.Description` :");
                DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Scale` :");
                ScalePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PictureText` :");
                PictureTextPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DefaultValue` :");
                DefaultValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Expression` :");
                ExpressionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExpressionType` :");
                ExpressionTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExpressionDescription` :");
                ExpressionDescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FieldNumber` :");
                FieldNumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RefSourceField` :");
                RefSourceFieldPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MappletGroup` :");
                MappletGroupPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RefField` :");
                RefFieldPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RefTransformation` :");
                RefTransformationPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.RefInstanceType` :");
                RefInstanceTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SequenceGeneratorValue` :");
                SequenceGeneratorValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Group` :");
                GroupPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.OutputGroup` :");
                OutputGroupPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IsSortKey` :");
                IsSortKeyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SortDirection` :");
                SortDirectionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IgnoreNullInputs` :");
                IgnoreNullInputsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IgnoreInCompare` :");
                IgnoreInComparePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                // The TransformFieldAttrs group comes last, with no & after it, and is written by
                // the sequence matcher.
                builder.Append("@`_.TransformFieldAttrs` :");
                TransformFieldAttrsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These close the ': (' opened after the type name and then the outermost '('.
                builder.Append(")");
                builder.Append(")");
            }
        }
    }
}
