/*
 * Decides whether one AST node is an InfPcSourceField whose properties all satisfy a pattern of
 * sub-matchers. The constructor stores one sub-matcher per property, and Match reads them in a
 * fixed order: first the type test, then Name, then the 26 optional properties, then the
 * SourceFields and FieldAttributes sequences. Each successful sub-result is folded into a running
 * result with Combine. The first failing sub-result is returned as it is, so no later property is
 * examined.
 */
#pragma warning disable
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
namespace Snowflake.RalleRen.InfPc.AST.AMG
{
    [ExcludeFromCodeCoverage]
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Pattern for a single InfPcSourceField node. It keeps one field per node property, and
        /// Match pairs each field with the property of the same name, so adding a node property
        /// means adding a field, a constructor parameter, an assignment and a check in Match.
        /// </summary>
        public class InfPcSourceFieldMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Name is the one scalar property held as a plain IMatcher rather than an
            /// OptionMatcher, so Match always runs it with no presence test on the node's value.
            /// </summary>
            IMatcher NamePropMatcher;
            /// <summary>
            /// Each OptionMatcher carries a Specified flag and an inner Matcher, and Match reads
            /// both. Specified states whether the pattern expects the matching node property to
            /// have a value at all, and the inner Matcher is used only when both sides have one.
            /// </summary>
            OptionMatcher BusinessNamePropMatcher;
            OptionMatcher DescriptionPropMatcher;
            OptionMatcher DataTypePropMatcher;
            OptionMatcher KeyTypePropMatcher;
            OptionMatcher PrecisionPropMatcher;
            OptionMatcher ScalePropMatcher;
            OptionMatcher NullablePropMatcher;
            OptionMatcher UsagePropMatcher;
            OptionMatcher UsageFlagsPropMatcher;
            OptionMatcher LevelPropMatcher;
            OptionMatcher FieldTypePropMatcher;
            OptionMatcher PictureTextPropMatcher;
            OptionMatcher OccursPropMatcher;
            OptionMatcher RedefinesPropMatcher;
            OptionMatcher ReferencedTablePropMatcher;
            OptionMatcher ReferencedFieldPropMatcher;
            OptionMatcher ReferencedDbdPropMatcher;
            OptionMatcher OffsetPropMatcher;
            OptionMatcher LengthPropMatcher;
            OptionMatcher PhysicalOffsetPropMatcher;
            OptionMatcher PhysicalLengthPropMatcher;
            OptionMatcher FieldNumberPropMatcher;
            OptionMatcher FieldPropertyPropMatcher;
            OptionMatcher HiddenPropMatcher;
            OptionMatcher GroupPropMatcher;
            OptionMatcher ShiftStatePropMatcher;
            /// <summary>
            /// The two sequence matchers receive the whole collection from the node rather than a
            /// single value, and Match starts each one at index 0.
            /// </summary>
            ISeqMatcher<InfPcSourceField> SourceFieldsPropMatcher;
            ISeqMatcher<InfPcNameValuePair> FieldAttributesPropMatcher;

            /// <summary>
            /// Parameters arrive in the same order as the fields and are stored unchanged. No
            /// argument is checked for null here, so a null matcher only surfaces as an exception
            /// when Match reaches the property that uses it.
            /// </summary>
            public InfPcSourceFieldMatcher(IMatcher NamePropMatcher
                                           , OptionMatcher BusinessNamePropMatcher
                                           , OptionMatcher DescriptionPropMatcher
                                           , OptionMatcher DataTypePropMatcher
                                           , OptionMatcher KeyTypePropMatcher
                                           , OptionMatcher PrecisionPropMatcher
                                           , OptionMatcher ScalePropMatcher
                                           , OptionMatcher NullablePropMatcher
                                           , OptionMatcher UsagePropMatcher
                                           , OptionMatcher UsageFlagsPropMatcher
                                           , OptionMatcher LevelPropMatcher
                                           , OptionMatcher FieldTypePropMatcher
                                           , OptionMatcher PictureTextPropMatcher
                                           , OptionMatcher OccursPropMatcher
                                           , OptionMatcher RedefinesPropMatcher
                                           , OptionMatcher ReferencedTablePropMatcher
                                           , OptionMatcher ReferencedFieldPropMatcher
                                           , OptionMatcher ReferencedDbdPropMatcher
                                           , OptionMatcher OffsetPropMatcher
                                           , OptionMatcher LengthPropMatcher
                                           , OptionMatcher PhysicalOffsetPropMatcher
                                           , OptionMatcher PhysicalLengthPropMatcher
                                           , OptionMatcher FieldNumberPropMatcher
                                           , OptionMatcher FieldPropertyPropMatcher
                                           , OptionMatcher HiddenPropMatcher
                                           , OptionMatcher GroupPropMatcher
                                           , OptionMatcher ShiftStatePropMatcher
                                           , ISeqMatcher<InfPcSourceField> SourceFieldsPropMatcher
                                           , ISeqMatcher<InfPcNameValuePair> FieldAttributesPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.BusinessNamePropMatcher = BusinessNamePropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.KeyTypePropMatcher = KeyTypePropMatcher;
                this.PrecisionPropMatcher = PrecisionPropMatcher;
                this.ScalePropMatcher = ScalePropMatcher;
                this.NullablePropMatcher = NullablePropMatcher;
                this.UsagePropMatcher = UsagePropMatcher;
                this.UsageFlagsPropMatcher = UsageFlagsPropMatcher;
                this.LevelPropMatcher = LevelPropMatcher;
                this.FieldTypePropMatcher = FieldTypePropMatcher;
                this.PictureTextPropMatcher = PictureTextPropMatcher;
                this.OccursPropMatcher = OccursPropMatcher;
                this.RedefinesPropMatcher = RedefinesPropMatcher;
                this.ReferencedTablePropMatcher = ReferencedTablePropMatcher;
                this.ReferencedFieldPropMatcher = ReferencedFieldPropMatcher;
                this.ReferencedDbdPropMatcher = ReferencedDbdPropMatcher;
                this.OffsetPropMatcher = OffsetPropMatcher;
                this.LengthPropMatcher = LengthPropMatcher;
                this.PhysicalOffsetPropMatcher = PhysicalOffsetPropMatcher;
                this.PhysicalLengthPropMatcher = PhysicalLengthPropMatcher;
                this.FieldNumberPropMatcher = FieldNumberPropMatcher;
                this.FieldPropertyPropMatcher = FieldPropertyPropMatcher;
                this.HiddenPropMatcher = HiddenPropMatcher;
                this.GroupPropMatcher = GroupPropMatcher;
                this.ShiftStatePropMatcher = ShiftStatePropMatcher;
                this.SourceFieldsPropMatcher = SourceFieldsPropMatcher;
                this.FieldAttributesPropMatcher = FieldAttributesPropMatcher;
            }
            /// <summary>
            /// Returns a failure for any node that is not an InfPcSourceField. Otherwise it returns
            /// either the first failing sub-result or the combination of all sub-results, built up
            /// in field order.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // The is test is false for null as well as for any other node type, so a null
                // compound falls through to the failure branch rather than throwing.
                if (compound is InfPcSourceField)
                {
                    InfPcSourceField target = ((InfPcSourceField)compound);
                    // The running result starts as a success so that Combine has something to fold
                    // into. A node whose every check passes ends as this seed combined with each
                    // sub-result in turn.
                    result = new MatchResult(true);
                    IMatchResult temp;
                    // Name is passed to MatchCompound directly, so its sub-matcher must itself
                    // handle whatever value a node holds there.
                    temp = NamePropMatcher.MatchCompound(target.Name);
                    // The failing sub-result is returned by itself, not combined with what was
                    // gathered so far, so a caller sees only the failure of the first property
                    // that did not match.
                    if (!temp.Success)
                        return temp;
                    // Combine is applied only after a success, so the running result never absorbs
                    // a failed sub-result.
                    result = result.Combine(temp);
                    // Option rule, used for every optional property below. If the node has a value
                    // and the pattern is specified, the inner matcher decides. If neither has one,
                    // the check succeeds without calling any matcher. Any mismatch fails: a node
                    // with a BusinessName tested against an unspecified pattern fails, and so does
                    // a node without one tested against a specified pattern.
                    if (target.BusinessName.HasValue && BusinessNamePropMatcher.Specified)
                        temp = BusinessNamePropMatcher.Matcher.MatchCompound(target.BusinessName.Value);
                    else if (!target.BusinessName.HasValue && !BusinessNamePropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    // A BusinessName failure stops the method here, so Description and every later
                    // property go unexamined for this node.
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    // Description follows the same three-way option rule. Only the shared Fail
                    // value is returned when presence differs, so a caller cannot tell which side
                    // lacked the value.
                    if (target.Description.HasValue && DescriptionPropMatcher.Specified)
                        temp = DescriptionPropMatcher.Matcher.MatchCompound(target.Description.Value);
                    else if (!target.Description.HasValue && !DescriptionPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    // DataType is checked before Precision and Scale. A node whose data type
                    // already fails therefore never reaches the numeric sub-matchers.
                    if (target.DataType.HasValue && DataTypePropMatcher.Specified)
                        temp = DataTypePropMatcher.Matcher.MatchCompound(target.DataType.Value);
                    else if (!target.DataType.HasValue && !DataTypePropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    // KeyType has the same presence rule: leaving the pattern unspecified requires
                    // the node to have no KeyType, rather than accepting any value.
                    if (target.KeyType.HasValue && KeyTypePropMatcher.Specified)
                        temp = KeyTypePropMatcher.Matcher.MatchCompound(target.KeyType.Value);
                    else if (!target.KeyType.HasValue && !KeyTypePropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    // Precision and Scale are checked independently. For example, a pattern
                    // specifying only Precision fails on a node that also has a Scale, because an
                    // unspecified ScalePropMatcher demands absence.
                    if (target.Precision.HasValue && PrecisionPropMatcher.Specified)
                        temp = PrecisionPropMatcher.Matcher.MatchCompound(target.Precision.Value);
                    else if (!target.Precision.HasValue && !PrecisionPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    if (target.Scale.HasValue && ScalePropMatcher.Specified)
                        temp = ScalePropMatcher.Matcher.MatchCompound(target.Scale.Value);
                    else if (!target.Scale.HasValue && !ScalePropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    // Nullable is passed to the inner matcher as its unwrapped Value, so the inner
                    // matcher never receives the missing case; that case is settled by the
                    // branches below.
                    if (target.Nullable.HasValue && NullablePropMatcher.Specified)
                        temp = NullablePropMatcher.Matcher.MatchCompound(target.Nullable.Value);
                    else if (!target.Nullable.HasValue && !NullablePropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    // Usage and UsageFlags are separate node properties with separate option
                    // matchers, so each needs its own presence agreement.
                    if (target.Usage.HasValue && UsagePropMatcher.Specified)
                        temp = UsagePropMatcher.Matcher.MatchCompound(target.Usage.Value);
                    else if (!target.Usage.HasValue && !UsagePropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    if (target.UsageFlags.HasValue && UsageFlagsPropMatcher.Specified)
                        temp = UsageFlagsPropMatcher.Matcher.MatchCompound(target.UsageFlags.Value);
                    else if (!target.UsageFlags.HasValue && !UsageFlagsPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    // Level, FieldType and PictureText follow in that order. Reordering these
                    // blocks changes which failure is reported first, but not whether the node
                    // matches as a whole.
                    if (target.Level.HasValue && LevelPropMatcher.Specified)
                        temp = LevelPropMatcher.Matcher.MatchCompound(target.Level.Value);
                    else if (!target.Level.HasValue && !LevelPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    if (target.FieldType.HasValue && FieldTypePropMatcher.Specified)
                        temp = FieldTypePropMatcher.Matcher.MatchCompound(target.FieldType.Value);
                    else if (!target.FieldType.HasValue && !FieldTypePropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    if (target.PictureText.HasValue && PictureTextPropMatcher.Specified)
                        temp = PictureTextPropMatcher.Matcher.MatchCompound(target.PictureText.Value);
                    else if (!target.PictureText.HasValue && !PictureTextPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    // Occurs and Redefines are optional values on the node like the others. Here
                    // too, an unspecified pattern matches only when the node lacks the value.
                    if (target.Occurs.HasValue && OccursPropMatcher.Specified)
                        temp = OccursPropMatcher.Matcher.MatchCompound(target.Occurs.Value);
                    else if (!target.Occurs.HasValue && !OccursPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    if (target.Redefines.HasValue && RedefinesPropMatcher.Specified)
                        temp = RedefinesPropMatcher.Matcher.MatchCompound(target.Redefines.Value);
                    else if (!target.Redefines.HasValue && !RedefinesPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    // ReferencedTable, ReferencedField and ReferencedDbd are checked one after
                    // another. Each is compared independently, with nothing linking the three.
                    if (target.ReferencedTable.HasValue && ReferencedTablePropMatcher.Specified)
                        temp = ReferencedTablePropMatcher.Matcher.MatchCompound(target.ReferencedTable.Value);
                    else if (!target.ReferencedTable.HasValue && !ReferencedTablePropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    if (target.ReferencedField.HasValue && ReferencedFieldPropMatcher.Specified)
                        temp = ReferencedFieldPropMatcher.Matcher.MatchCompound(target.ReferencedField.Value);
                    else if (!target.ReferencedField.HasValue && !ReferencedFieldPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    if (target.ReferencedDbd.HasValue && ReferencedDbdPropMatcher.Specified)
                        temp = ReferencedDbdPropMatcher.Matcher.MatchCompound(target.ReferencedDbd.Value);
                    else if (!target.ReferencedDbd.HasValue && !ReferencedDbdPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    // Offset and Length are checked before PhysicalOffset and PhysicalLength. All
                    // four are separate option checks, and no value is computed from another.
                    if (target.Offset.HasValue && OffsetPropMatcher.Specified)
                        temp = OffsetPropMatcher.Matcher.MatchCompound(target.Offset.Value);
                    else if (!target.Offset.HasValue && !OffsetPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    if (target.Length.HasValue && LengthPropMatcher.Specified)
                        temp = LengthPropMatcher.Matcher.MatchCompound(target.Length.Value);
                    else if (!target.Length.HasValue && !LengthPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    if (target.PhysicalOffset.HasValue && PhysicalOffsetPropMatcher.Specified)
                        temp = PhysicalOffsetPropMatcher.Matcher.MatchCompound(target.PhysicalOffset.Value);
                    else if (!target.PhysicalOffset.HasValue && !PhysicalOffsetPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    if (target.PhysicalLength.HasValue && PhysicalLengthPropMatcher.Specified)
                        temp = PhysicalLengthPropMatcher.Matcher.MatchCompound(target.PhysicalLength.Value);
                    else if (!target.PhysicalLength.HasValue && !PhysicalLengthPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    // FieldNumber and FieldProperty use the same presence-plus-inner-matcher rule
                    // as every other OptionMatcher.
                    if (target.FieldNumber.HasValue && FieldNumberPropMatcher.Specified)
                        temp = FieldNumberPropMatcher.Matcher.MatchCompound(target.FieldNumber.Value);
                    else if (!target.FieldNumber.HasValue && !FieldNumberPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    if (target.FieldProperty.HasValue && FieldPropertyPropMatcher.Specified)
                        temp = FieldPropertyPropMatcher.Matcher.MatchCompound(target.FieldProperty.Value);
                    else if (!target.FieldProperty.HasValue && !FieldPropertyPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    // Hidden and Group are handled like the other options. An absent value on both
                    // sides counts as a match without calling any matcher.
                    if (target.Hidden.HasValue && HiddenPropMatcher.Specified)
                        temp = HiddenPropMatcher.Matcher.MatchCompound(target.Hidden.Value);
                    else if (!target.Hidden.HasValue && !HiddenPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    if (target.Group.HasValue && GroupPropMatcher.Specified)
                        temp = GroupPropMatcher.Matcher.MatchCompound(target.Group.Value);
                    else if (!target.Group.HasValue && !GroupPropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    // ShiftState is the last optional property. Once it passes, every one of the
                    // 26 option checks and the Name check has succeeded.
                    if (target.ShiftState.HasValue && ShiftStatePropMatcher.Specified)
                        temp = ShiftStatePropMatcher.Matcher.MatchCompound(target.ShiftState.Value);
                    else if (!target.ShiftState.HasValue && !ShiftStatePropMatcher.Specified)
                        temp = new MatchResult(true);
                    else
                        temp = MatchResult.Fail;
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    // The child fields share the target's node type, so this sequence matcher is
                    // where a pattern reaches into nested source fields. The collection is passed
                    // without a null or presence test, so empty or missing children are left to
                    // the sequence matcher to judge.
                    temp = SourceFieldsPropMatcher.Match(0, target.SourceFields);
                    if (!temp.Success)
                        return temp;
                    result = result.Combine(temp);
                    // FieldAttributes is matched last and likewise starts at position 0. A failure
                    // here discards everything accumulated above, even though every earlier
                    // property matched.
                    temp = FieldAttributesPropMatcher.Match(0, target.FieldAttributes);
                    if (!temp.Success)
                        return temp;
                    // After this step, result holds the combination of the seed success and all 29
                    // successful sub-results.
                    result = result.Combine(temp);
                }
                else
                {
                    // Non-matching node types fail with the shared Fail value and no detail,
                    // leaving the caller free to try another matcher.
                    result = MatchResult.Fail;
                }
                // Either the combined success or the type-test failure. Property failures never
                // reach this line because they return early.
                return result;
            }
        }
    }
}
#pragma warning restore
