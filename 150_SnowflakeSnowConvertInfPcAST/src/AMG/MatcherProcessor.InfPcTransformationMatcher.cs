/*
 * Checks whether an AST node is an InfPcTransformation whose properties satisfy a fixed set of
 * per-property matchers, and does so in two ways. Match walks the properties in a fixed order,
 * merges each sub-result into one accumulated result, and returns as soon as any sub-result fails.
 * MultiMatchCompound threads a current result through the same properties as nested enumerations,
 * so each alternative from one property's matcher is extended by every alternative of the next,
 * and only complete chains are yielded. Both methods read the matchers stored by the constructor.
 * For optional properties, both apply the same rule: a present value needs a specified matcher,
 * and an absent value needs an unspecified one.
 */
using System;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class InfPcTransformationMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Takes one matcher per node property. Name and Type get plain IMatcher arguments, the
            /// fourteen possibly absent values get OptionMatchers, and the nine list properties get
            /// ISeqMatchers, for twenty-five in all. Arguments are stored without any checks, and
            /// they are only used later, each time Match or MultiMatchCompound runs.
            /// </summary>
            public InfPcTransformationMatcher(IMatcher NamePropMatcher, IMatcher TypePropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher ObjectVersionPropMatcher, OptionMatcher ReusablePropMatcher, OptionMatcher IsVsamNormalizerPropMatcher, OptionMatcher RefSourceNamePropMatcher, OptionMatcher RefDbdNamePropMatcher, OptionMatcher TemplateIdPropMatcher, OptionMatcher TemplateNamePropMatcher, OptionMatcher ParentPropMatcher, OptionMatcher ParentTypePropMatcher, OptionMatcher VersionNumberPropMatcher, OptionMatcher ComponentVersionPropMatcher, OptionMatcher CrcValuePropMatcher, ISeqMatcher<InfPcGroup> GroupsPropMatcher, ISeqMatcher<InfPcSourceField> SourceFieldsPropMatcher, ISeqMatcher<InfPcTransformField> TransformFieldsPropMatcher, ISeqMatcher<InfPcNameValuePair> TableAttributesPropMatcher, ISeqMatcher<InfPcInitProp> InitPropsPropMatcher, ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher, ISeqMatcher<InfPcTransformFieldAttrDef> TransformFieldAttrDefsPropMatcher, ISeqMatcher<InfPcFieldDependency> FieldDependenciesPropMatcher, OptionMatcher FlatFilePropMatcher, ISeqMatcher<InfPcNamedElement> ExprMacroDependenciesPropMatcher)
            {
                // The this. prefix is required because each parameter has the same name as the
                // member it sets. Without the prefix the parameter would just be assigned to
                // itself and the member would stay unset.
                this.NamePropMatcher = NamePropMatcher;
                this.TypePropMatcher = TypePropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.ObjectVersionPropMatcher = ObjectVersionPropMatcher;
                this.ReusablePropMatcher = ReusablePropMatcher;
                this.IsVsamNormalizerPropMatcher = IsVsamNormalizerPropMatcher;
                this.RefSourceNamePropMatcher = RefSourceNamePropMatcher;
                this.RefDbdNamePropMatcher = RefDbdNamePropMatcher;
                this.TemplateIdPropMatcher = TemplateIdPropMatcher;
                this.TemplateNamePropMatcher = TemplateNamePropMatcher;
                this.ParentPropMatcher = ParentPropMatcher;
                this.ParentTypePropMatcher = ParentTypePropMatcher;
                this.VersionNumberPropMatcher = VersionNumberPropMatcher;
                this.ComponentVersionPropMatcher = ComponentVersionPropMatcher;
                this.CrcValuePropMatcher = CrcValuePropMatcher;
                // The ISeqMatcher arguments stored from here on, plus ExprMacroDependencies, are
                // later always called with a start index of 0. Each one is therefore handed its
                // property's list from the start.
                this.GroupsPropMatcher = GroupsPropMatcher;
                this.SourceFieldsPropMatcher = SourceFieldsPropMatcher;
                this.TransformFieldsPropMatcher = TransformFieldsPropMatcher;
                this.TableAttributesPropMatcher = TableAttributesPropMatcher;
                this.InitPropsPropMatcher = InitPropsPropMatcher;
                this.MetadataExtensionsPropMatcher = MetadataExtensionsPropMatcher;
                this.TransformFieldAttrDefsPropMatcher = TransformFieldAttrDefsPropMatcher;
                this.FieldDependenciesPropMatcher = FieldDependenciesPropMatcher;
                // FlatFile is the only optional value checked after the list properties. Its
                // matcher runs only once all eight earlier sequence matchers have succeeded.
                this.FlatFilePropMatcher = FlatFilePropMatcher;
                this.ExprMacroDependenciesPropMatcher = ExprMacroDependenciesPropMatcher;
            }
            /// <summary>
            /// Produces a single yes/no result. The order is Name, Type, thirteen optional values
            /// from Description to CrcValue, eight lists from Groups to FieldDependencies, then
            /// FlatFile, then ExprMacroDependencies. On failure it returns the failing sub-result
            /// itself, or MatchResult.Fail when an optional value's presence disagrees with its
            /// matcher. On success it returns all twenty-five sub-results merged in that order.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // A compound of any other type fails at once without any matcher being called.
                // This includes null, since a type test on null is false.
                if (!(compound is InfPcTransformation))
                {
                    return MatchResult.Fail;
                }
                // The cast cannot throw here, because the type test above has already passed.
                InfPcTransformation node = ((InfPcTransformation)(compound));
                // The accumulator starts as a bare success so that the first Combine, for Name,
                // has something to merge into.
                IMatchResult result = new MatchResult(true);
                // tmpResult is reused for every property. It holds one property's outcome only
                // until that outcome is tested and merged.
                IMatchResult tmpResult;
                // Name and Type are required, so their matchers are called directly on the value
                // with no presence test.
                tmpResult = NamePropMatcher.MatchCompound(node.Name);
                if ((!tmpResult.Success))
                {
                    // The sub-matcher's own failing result is returned unchanged, so any detail it
                    // carries reaches the caller. No later property is examined.
                    return tmpResult;
                }
                // The accumulator is replaced by what Combine returns, so each later step builds
                // on the merge of everything matched so far.
                result = result.Combine(tmpResult);
                // Type is examined only after Name has succeeded. A node failing both therefore
                // reports the Name failure.
                tmpResult = TypePropMatcher.MatchCompound(node.Type);
                if ((!tmpResult.Success))
                {
                    return tmpResult;
                }
                result = result.Combine(tmpResult);
                // Optional values follow a three-way rule. When the node has a Description and the
                // matcher is specified, the value is passed to the inner Matcher, and that result
                // decides this step.
                if ((node.Description.HasValue && DescriptionPropMatcher.Specified))
                {
                    // .Value is read only inside this branch, where HasValue has already been
                    // confirmed in the same condition.
                    tmpResult = DescriptionPropMatcher.Matcher.MatchCompound(node.Description.Value);
                }
                else
                {
                    // Both absent counts as a match. For example, a node with no Description
                    // tested against an unspecified DescriptionPropMatcher gets a fresh success
                    // here and moves on to ObjectVersion.
                    if ((!node.Description.HasValue && !DescriptionPropMatcher.Specified))
                    {
                        // This success carries nothing of its own. Merging it just keeps every
                        // optional property on the same test-and-combine path.
                        tmpResult = new MatchResult(true);
                    }
                    else
                    {
                        // Presence mismatch fails in either direction: Description present but
                        // matcher unspecified, or matcher specified but Description absent. The
                        // inner Matcher is not consulted in either case.
                        tmpResult = MatchResult.Fail;
                    }
                }
                // This one test handles both an inner matcher's failure and the presence mismatch
                // just above.
                if ((!tmpResult.Success))
                {
                    return tmpResult;
                }
                // After Description is merged, the accumulator holds the results for Name, Type
                // and Description.
                result = result.Combine(tmpResult);
                // ObjectVersion follows the same three-way rule, so an unspecified matcher never
                // accepts a node that carries an ObjectVersion.
                if ((node.ObjectVersion.HasValue && ObjectVersionPropMatcher.Specified))
                {
                    tmpResult = ObjectVersionPropMatcher.Matcher.MatchCompound(node.ObjectVersion.Value);
                }
                else
                {
                    if ((!node.ObjectVersion.HasValue && !ObjectVersionPropMatcher.Specified))
                    {
                        tmpResult = new MatchResult(true);
                    }
                    else
                    {
                        tmpResult = MatchResult.Fail;
                    }
                }
                if ((!tmpResult.Success))
                {
                    return tmpResult;
                }
                result = result.Combine(tmpResult);
                // Reusable uses the same rule. A matcher set that specifies a Reusable matcher
                // rejects any node whose Reusable has no value, even if every other property would
                // match.
                if ((node.Reusable.HasValue && ReusablePropMatcher.Specified))
                {
                    tmpResult = ReusablePropMatcher.Matcher.MatchCompound(node.Reusable.Value);
                }
                else
                {
                    if ((!node.Reusable.HasValue && !ReusablePropMatcher.Specified))
                    {
                        tmpResult = new MatchResult(true);
                    }
                    else
                    {
                        tmpResult = MatchResult.Fail;
                    }
                }
                if ((!tmpResult.Success))
                {
                    return tmpResult;
                }
                result = result.Combine(tmpResult);
                // IsVsamNormalizer is examined only after Reusable has passed. A node failing both
                // therefore reports the Reusable outcome, not this one.
                if ((node.IsVsamNormalizer.HasValue && IsVsamNormalizerPropMatcher.Specified))
                {
                    tmpResult = IsVsamNormalizerPropMatcher.Matcher.MatchCompound(node.IsVsamNormalizer.Value);
                }
                else
                {
                    if ((!node.IsVsamNormalizer.HasValue && !IsVsamNormalizerPropMatcher.Specified))
                    {
                        tmpResult = new MatchResult(true);
                    }
                    else
                    {
                        tmpResult = MatchResult.Fail;
                    }
                }
                if ((!tmpResult.Success))
                {
                    return tmpResult;
                }
                result = result.Combine(tmpResult);
                // RefSourceName: the inner matcher sees only the unwrapped value, never the
                // optional wrapper.
                if ((node.RefSourceName.HasValue && RefSourceNamePropMatcher.Specified))
                {
                    tmpResult = RefSourceNamePropMatcher.Matcher.MatchCompound(node.RefSourceName.Value);
                }
                else
                {
                    if ((!node.RefSourceName.HasValue && !RefSourceNamePropMatcher.Specified))
                    {
                        tmpResult = new MatchResult(true);
                    }
                    else
                    {
                        tmpResult = MatchResult.Fail;
                    }
                }
                if ((!tmpResult.Success))
                {
                    return tmpResult;
                }
                result = result.Combine(tmpResult);
                // Worked case: RefDbdName is absent and its matcher is unspecified. The first
                // condition is false and the second is true, so tmpResult becomes a success and
                // checking continues with TemplateId.
                if ((node.RefDbdName.HasValue && RefDbdNamePropMatcher.Specified))
                {
                    tmpResult = RefDbdNamePropMatcher.Matcher.MatchCompound(node.RefDbdName.Value);
                }
                else
                {
                    if ((!node.RefDbdName.HasValue && !RefDbdNamePropMatcher.Specified))
                    {
                        tmpResult = new MatchResult(true);
                    }
                    else
                    {
                        tmpResult = MatchResult.Fail;
                    }
                }
                if ((!tmpResult.Success))
                {
                    return tmpResult;
                }
                result = result.Combine(tmpResult);
                // TemplateId and TemplateName are checked independently. Specifying a matcher for
                // one places no requirement on the other.
                if ((node.TemplateId.HasValue && TemplateIdPropMatcher.Specified))
                {
                    tmpResult = TemplateIdPropMatcher.Matcher.MatchCompound(node.TemplateId.Value);
                }
                else
                {
                    if ((!node.TemplateId.HasValue && !TemplateIdPropMatcher.Specified))
                    {
                        tmpResult = new MatchResult(true);
                    }
                    else
                    {
                        tmpResult = MatchResult.Fail;
                    }
                }
                if ((!tmpResult.Success))
                {
                    return tmpResult;
                }
                result = result.Combine(tmpResult);
                // TemplateName is reached only when every property from Name through TemplateId
                // has matched.
                if ((node.TemplateName.HasValue && TemplateNamePropMatcher.Specified))
                {
                    tmpResult = TemplateNamePropMatcher.Matcher.MatchCompound(node.TemplateName.Value);
                }
                else
                {
                    if ((!node.TemplateName.HasValue && !TemplateNamePropMatcher.Specified))
                    {
                        tmpResult = new MatchResult(true);
                    }
                    else
                    {
                        tmpResult = MatchResult.Fail;
                    }
                }
                if ((!tmpResult.Success))
                {
                    return tmpResult;
                }
                result = result.Combine(tmpResult);
                // Parent and ParentType are separate optional values. A node may carry either,
                // both or neither, and each must agree with its own matcher's Specified flag.
                if ((node.Parent.HasValue && ParentPropMatcher.Specified))
                {
                    tmpResult = ParentPropMatcher.Matcher.MatchCompound(node.Parent.Value);
                }
                else
                {
                    if ((!node.Parent.HasValue && !ParentPropMatcher.Specified))
                    {
                        tmpResult = new MatchResult(true);
                    }
                    else
                    {
                        tmpResult = MatchResult.Fail;
                    }
                }
                if ((!tmpResult.Success))
                {
                    return tmpResult;
                }
                result = result.Combine(tmpResult);
                // ParentType: a mismatch here discards everything merged so far, because
                // MatchResult.Fail is returned instead of the accumulator.
                if ((node.ParentType.HasValue && ParentTypePropMatcher.Specified))
                {
                    tmpResult = ParentTypePropMatcher.Matcher.MatchCompound(node.ParentType.Value);
                }
                else
                {
                    if ((!node.ParentType.HasValue && !ParentTypePropMatcher.Specified))
                    {
                        tmpResult = new MatchResult(true);
                    }
                    else
                    {
                        tmpResult = MatchResult.Fail;
                    }
                }
                if ((!tmpResult.Success))
                {
                    return tmpResult;
                }
                result = result.Combine(tmpResult);
                // VersionNumber, ComponentVersion and CrcValue each get the same rule. There is no
                // branch where an unspecified matcher accepts a present value, so such a value
                // always fails.
                if ((node.VersionNumber.HasValue && VersionNumberPropMatcher.Specified))
                {
                    tmpResult = VersionNumberPropMatcher.Matcher.MatchCompound(node.VersionNumber.Value);
                }
                else
                {
                    if ((!node.VersionNumber.HasValue && !VersionNumberPropMatcher.Specified))
                    {
                        tmpResult = new MatchResult(true);
                    }
                    else
                    {
                        tmpResult = MatchResult.Fail;
                    }
                }
                if ((!tmpResult.Success))
                {
                    return tmpResult;
                }
                result = result.Combine(tmpResult);
                // ComponentVersion is checked on its own, whatever the VersionNumber outcome
                // contributed to the accumulator.
                if ((node.ComponentVersion.HasValue && ComponentVersionPropMatcher.Specified))
                {
                    tmpResult = ComponentVersionPropMatcher.Matcher.MatchCompound(node.ComponentVersion.Value);
                }
                else
                {
                    if ((!node.ComponentVersion.HasValue && !ComponentVersionPropMatcher.Specified))
                    {
                        tmpResult = new MatchResult(true);
                    }
                    else
                    {
                        tmpResult = MatchResult.Fail;
                    }
                }
                if ((!tmpResult.Success))
                {
                    return tmpResult;
                }
                result = result.Combine(tmpResult);
                // CrcValue is the last optional value before the lists. Passing it means all
                // thirteen optional values agreed with their matchers.
                if ((node.CrcValue.HasValue && CrcValuePropMatcher.Specified))
                {
                    tmpResult = CrcValuePropMatcher.Matcher.MatchCompound(node.CrcValue.Value);
                }
                else
                {
                    if ((!node.CrcValue.HasValue && !CrcValuePropMatcher.Specified))
                    {
                        tmpResult = new MatchResult(true);
                    }
                    else
                    {
                        tmpResult = MatchResult.Fail;
                    }
                }
                if ((!tmpResult.Success))
                {
                    return tmpResult;
                }
                result = result.Combine(tmpResult);
                // Lists have no presence rule. Each sequence matcher receives the whole property
                // list with start index 0, and this method gives an empty list no special case.
                tmpResult = GroupsPropMatcher.Match(0, node.Groups);
                if ((!tmpResult.Success))
                {
                    // A failing sequence match is returned as is, like the Name and Type failures,
                    // rather than being replaced by MatchResult.Fail.
                    return tmpResult;
                }
                result = result.Combine(tmpResult);
                // SourceFields is matched only after Groups has succeeded, so a failure here
                // implies Groups and everything before it matched.
                tmpResult = SourceFieldsPropMatcher.Match(0, node.SourceFields);
                if ((!tmpResult.Success))
                {
                    return tmpResult;
                }
                result = result.Combine(tmpResult);
                // TransformFields is handled exactly like the two lists before it: whole list,
                // start index 0, stop on failure.
                tmpResult = TransformFieldsPropMatcher.Match(0, node.TransformFields);
                if ((!tmpResult.Success))
                {
                    return tmpResult;
                }
                result = result.Combine(tmpResult);
                // TableAttributes is matched by its own ISeqMatcher over name/value pair elements.
                tmpResult = TableAttributesPropMatcher.Match(0, node.TableAttributes);
                if ((!tmpResult.Success))
                {
                    return tmpResult;
                }
                result = result.Combine(tmpResult);
                // InitProps: the sub-result is merged only on success, so a failure never reaches
                // the accumulator.
                tmpResult = InitPropsPropMatcher.Match(0, node.InitProps);
                if ((!tmpResult.Success))
                {
                    return tmpResult;
                }
                result = result.Combine(tmpResult);
                // MetadataExtensions continues the fixed list order. Changing this order changes
                // which failure a caller sees when several properties fail.
                tmpResult = MetadataExtensionsPropMatcher.Match(0, node.MetadataExtensions);
                if ((!tmpResult.Success))
                {
                    return tmpResult;
                }
                result = result.Combine(tmpResult);
                // TransformFieldAttrDefs is matched after MetadataExtensions and before
                // FieldDependencies.
                tmpResult = TransformFieldAttrDefsPropMatcher.Match(0, node.TransformFieldAttrDefs);
                if ((!tmpResult.Success))
                {
                    return tmpResult;
                }
                result = result.Combine(tmpResult);
                // FieldDependencies is the eighth and last list before FlatFile.
                tmpResult = FieldDependenciesPropMatcher.Match(0, node.FieldDependencies);
                if ((!tmpResult.Success))
                {
                    return tmpResult;
                }
                result = result.Combine(tmpResult);
                // FlatFile goes back to the optional-value rule, checked after all eight lists.
                if ((node.FlatFile.HasValue && FlatFilePropMatcher.Specified))
                {
                    tmpResult = FlatFilePropMatcher.Matcher.MatchCompound(node.FlatFile.Value);
                }
                else
                {
                    if ((!node.FlatFile.HasValue && !FlatFilePropMatcher.Specified))
                    {
                        tmpResult = new MatchResult(true);
                    }
                    else
                    {
                        // As with the earlier optional values, the mismatch failure here does not
                        // depend on anything matched before.
                        tmpResult = MatchResult.Fail;
                    }
                }
                if ((!tmpResult.Success))
                {
                    return tmpResult;
                }
                result = result.Combine(tmpResult);
                // ExprMacroDependencies is the final check, and its success completes the
                // accumulated result.
                tmpResult = ExprMacroDependenciesPropMatcher.Match(0, node.ExprMacroDependencies);
                if ((!tmpResult.Success))
                {
                    return tmpResult;
                }
                result = result.Combine(tmpResult);
                // Reached only when all twenty-five checks passed. The result is the bare starting
                // success merged with each of their results in order.
                return result;
            }
            /// <summary>
            /// Enumerates every way the node can match, starting from the partial result currBs and
            /// sharing ctxt with every sub-matcher. Each property's matcher yields all results that
            /// extend the current one, and each becomes the start for the next property, giving a
            /// depth-first product of alternatives. As an iterator it runs only while the caller
            /// enumerates, so the caller can stop after the first result.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // cbs holds the result being extended and is overwritten at every level. Each loop
                // body sets it from its own loop variable before anything uses it, so when control
                // returns to an outer loop its next item restores the correct value.
                IMatchResult cbs = currBs;
                // For a compound of another type, or null, the sequence is empty rather than
                // containing a failure value.
                if (!(compound is InfPcTransformation))
                {
                    yield break;
                }
                // The cast cannot throw, because the type test above has already passed.
                InfPcTransformation node = ((InfPcTransformation)(compound));
                // Name is the outermost loop. Each result it produces is carried through every
                // later property before the next Name result is tried.
                foreach (IMatchResult cbs_ in NamePropMatcher.MultiMatchCompound(node.Name, cbs, ctxt))
                {
                    cbs = cbs_;
                    // Type results are enumerated again for each Name result. For example, two
                    // Name results with three Type results each give up to six chains reaching
                    // Description.
                    foreach (IMatchResult cbs_1 in TypePropMatcher.MultiMatchCompound(node.Type, cbs, ctxt))
                    {
                        cbs = cbs_1;
                        System.Collections.Generic.IEnumerable<IMatchResult> tmp4;
                        // Optional values first choose which sequence to loop over. A present
                        // value with a specified matcher supplies that matcher's alternatives.
                        if ((node.Description.HasValue && DescriptionPropMatcher.Specified))
                        {
                            // The inner matcher receives the current cbs, so its alternatives
                            // extend what Name and Type produced.
                            tmp4 = DescriptionPropMatcher.Matcher.MultiMatchCompound(node.Description.Value, cbs, ctxt);
                        }
                        else
                        {
                            if ((!node.Description.HasValue && !DescriptionPropMatcher.Specified))
                            {
                                // When both are absent, the current result is passed on unchanged
                                // as a one-element sequence, so the next loop runs exactly once
                                // for it.
                                tmp4 = MatchResult.SingleElementSequence(cbs);
                            }
                            else
                            {
                                // A presence mismatch ends the whole enumeration, not just this
                                // branch. The test depends only on the node and the matcher, never
                                // on cbs, so it is false the first time control reaches here.
                                // Nothing has been yielded before that point, so the output is the
                                // same as simply yielding nothing.
                                yield break;
                            }
                        }
                        // Each Description alternative becomes cbs for the ObjectVersion step. If
                        // tmp4 is empty the body never runs and this chain yields nothing.
                        foreach (IMatchResult cbs_2 in tmp4)
                        {
                            cbs = cbs_2;
                            // Each level declares its own sequence variable inside the enclosing
                            // loop, so a fresh sequence is built for every incoming result.
                            System.Collections.Generic.IEnumerable<IMatchResult> tmp5;
                            if ((node.ObjectVersion.HasValue && ObjectVersionPropMatcher.Specified))
                            {
                                tmp5 = ObjectVersionPropMatcher.Matcher.MultiMatchCompound(node.ObjectVersion.Value, cbs, ctxt);
                            }
                            else
                            {
                                if ((!node.ObjectVersion.HasValue && !ObjectVersionPropMatcher.Specified))
                                {
                                    tmp5 = MatchResult.SingleElementSequence(cbs);
                                }
                                else
                                {
                                    yield break;
                                }
                            }
                            // Here the sequence variable is declared before cbs is set, which has
                            // no effect, because it is written only after the assignment.
                            foreach (IMatchResult cbs_3 in tmp5)
                            {
                                System.Collections.Generic.IEnumerable<IMatchResult> tmp7;
                                cbs = cbs_3;
                                if ((node.Reusable.HasValue && ReusablePropMatcher.Specified))
                                {
                                    tmp7 = ReusablePropMatcher.Matcher.MultiMatchCompound(node.Reusable.Value, cbs, ctxt);
                                }
                                else
                                {
                                    if ((!node.Reusable.HasValue && !ReusablePropMatcher.Specified))
                                    {
                                        tmp7 = MatchResult.SingleElementSequence(cbs);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                }
                                // Example: if ObjectVersion yields one result and Reusable's
                                // matcher yields two, this loop runs twice, and each pass explores
                                // IsVsamNormalizer and all deeper properties separately.
                                foreach (IMatchResult cbs_4 in tmp7)
                                {
                                    cbs = cbs_4;
                                    System.Collections.Generic.IEnumerable<IMatchResult> tmp8;
                                    if ((node.IsVsamNormalizer.HasValue && IsVsamNormalizerPropMatcher.Specified))
                                    {
                                        tmp8 = IsVsamNormalizerPropMatcher.Matcher.MultiMatchCompound(node.IsVsamNormalizer.Value, cbs, ctxt);
                                    }
                                    else
                                    {
                                        if ((!node.IsVsamNormalizer.HasValue && !IsVsamNormalizerPropMatcher.Specified))
                                        {
                                            tmp8 = MatchResult.SingleElementSequence(cbs);
                                        }
                                        else
                                        {
                                            // As with Description, this exit is reached only on
                                            // the first arrival at this level, before any result
                                            // for the node has been yielded.
                                            yield break;
                                        }
                                    }
                                    // IsVsamNormalizer alternatives feed the RefSourceName step
                                    // one at a time, so the number of chains multiplies at each
                                    // level.
                                    foreach (IMatchResult cbs_5 in tmp8)
                                    {
                                        cbs = cbs_5;
                                        System.Collections.Generic.IEnumerable<IMatchResult> tmp9;
                                        if ((node.RefSourceName.HasValue && RefSourceNamePropMatcher.Specified))
                                        {
                                            tmp9 = RefSourceNamePropMatcher.Matcher.MultiMatchCompound(node.RefSourceName.Value, cbs, ctxt);
                                        }
                                        else
                                        {
                                            if ((!node.RefSourceName.HasValue && !RefSourceNamePropMatcher.Specified))
                                            {
                                                tmp9 = MatchResult.SingleElementSequence(cbs);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                        }
                                        // RefSourceName loop. Every alternative bound so far is
                                        // carried in cbs and passed to RefDbdName's matcher.
                                        foreach (IMatchResult cbs_6 in tmp9)
                                        {
                                            cbs = cbs_6;
                                            System.Collections.Generic.IEnumerable<IMatchResult> tmp10;
                                            if ((node.RefDbdName.HasValue && RefDbdNamePropMatcher.Specified))
                                            {
                                                tmp10 = RefDbdNamePropMatcher.Matcher.MultiMatchCompound(node.RefDbdName.Value, cbs, ctxt);
                                            }
                                            else
                                            {
                                                if ((!node.RefDbdName.HasValue && !RefDbdNamePropMatcher.Specified))
                                                {
                                                    tmp10 = MatchResult.SingleElementSequence(cbs);
                                                }
                                                else
                                                {
                                                    yield break;
                                                }
                                            }
                                            // RefDbdName loop. As at the ObjectVersion level, the
                                            // sequence variable is declared before cbs is
                                            // assigned.
                                            foreach (IMatchResult cbs_7 in tmp10)
                                            {
                                                System.Collections.Generic.IEnumerable<IMatchResult> tmp11;
                                                cbs = cbs_7;
                                                if ((node.TemplateId.HasValue && TemplateIdPropMatcher.Specified))
                                                {
                                                    tmp11 = TemplateIdPropMatcher.Matcher.MultiMatchCompound(node.TemplateId.Value, cbs, ctxt);
                                                }
                                                else
                                                {
                                                    if ((!node.TemplateId.HasValue && !TemplateIdPropMatcher.Specified))
                                                    {
                                                        tmp11 = MatchResult.SingleElementSequence(cbs);
                                                    }
                                                    else
                                                    {
                                                        yield break;
                                                    }
                                                }
                                                // TemplateId loop. An empty result from TemplateId's
                                                // matcher prunes this whole subtree without
                                                // affecting sibling alternatives at outer levels.
                                                foreach (IMatchResult cbs_8 in tmp11)
                                                {
                                                    System.Collections.Generic.IEnumerable<IMatchResult> tmp12;
                                                    cbs = cbs_8;
                                                    if ((node.TemplateName.HasValue && TemplateNamePropMatcher.Specified))
                                                    {
                                                        tmp12 = TemplateNamePropMatcher.Matcher.MultiMatchCompound(node.TemplateName.Value, cbs, ctxt);
                                                    }
                                                    else
                                                    {
                                                        if ((!node.TemplateName.HasValue && !TemplateNamePropMatcher.Specified))
                                                        {
                                                            tmp12 = MatchResult.SingleElementSequence(cbs);
                                                        }
                                                        else
                                                        {
                                                            yield break;
                                                        }
                                                    }
                                                    // TemplateName loop. The results passed to Parent
                                                    // already reflect every property from Name to
                                                    // TemplateName.
                                                    foreach (IMatchResult cbs_9 in tmp12)
                                                    {
                                                        cbs = cbs_9;
                                                        System.Collections.Generic.IEnumerable<IMatchResult> tmp13;
                                                        if ((node.Parent.HasValue && ParentPropMatcher.Specified))
                                                        {
                                                            tmp13 = ParentPropMatcher.Matcher.MultiMatchCompound(node.Parent.Value, cbs, ctxt);
                                                        }
                                                        else
                                                        {
                                                            if ((!node.Parent.HasValue && !ParentPropMatcher.Specified))
                                                            {
                                                                tmp13 = MatchResult.SingleElementSequence(cbs);
                                                            }
                                                            else
                                                            {
                                                                yield break;
                                                            }
                                                        }
                                                        // Parent loop. Parent and ParentType are examined at
                                                        // separate levels, so each contributes its own
                                                        // alternatives.
                                                        foreach (IMatchResult cbs_10 in tmp13)
                                                        {
                                                            cbs = cbs_10;
                                                            System.Collections.Generic.IEnumerable<IMatchResult> tmp14;
                                                            if ((node.ParentType.HasValue && ParentTypePropMatcher.Specified))
                                                            {
                                                                tmp14 = ParentTypePropMatcher.Matcher.MultiMatchCompound(node.ParentType.Value, cbs, ctxt);
                                                            }
                                                            else
                                                            {
                                                                if ((!node.ParentType.HasValue && !ParentTypePropMatcher.Specified))
                                                                {
                                                                    tmp14 = MatchResult.SingleElementSequence(cbs);
                                                                }
                                                                else
                                                                {
                                                                    yield break;
                                                                }
                                                            }
                                                            // ParentType loop. Its results start the
                                                            // VersionNumber step.
                                                            foreach (IMatchResult cbs_11 in tmp14)
                                                            {
                                                                cbs = cbs_11;
                                                                System.Collections.Generic.IEnumerable<IMatchResult> tmp15;
                                                                if ((node.VersionNumber.HasValue && VersionNumberPropMatcher.Specified))
                                                                {
                                                                    tmp15 = VersionNumberPropMatcher.Matcher.MultiMatchCompound(node.VersionNumber.Value, cbs, ctxt);
                                                                }
                                                                else
                                                                {
                                                                    if ((!node.VersionNumber.HasValue && !VersionNumberPropMatcher.Specified))
                                                                    {
                                                                        tmp15 = MatchResult.SingleElementSequence(cbs);
                                                                    }
                                                                    else
                                                                    {
                                                                        yield break;
                                                                    }
                                                                }
                                                                // VersionNumber loop, followed by ComponentVersion
                                                                // and CrcValue under the same rule.
                                                                foreach (IMatchResult cbs_12 in tmp15)
                                                                {
                                                                    cbs = cbs_12;
                                                                    System.Collections.Generic.IEnumerable<IMatchResult> tmp16;
                                                                    if ((node.ComponentVersion.HasValue && ComponentVersionPropMatcher.Specified))
                                                                    {
                                                                        tmp16 = ComponentVersionPropMatcher.Matcher.MultiMatchCompound(node.ComponentVersion.Value, cbs, ctxt);
                                                                    }
                                                                    else
                                                                    {
                                                                        if ((!node.ComponentVersion.HasValue && !ComponentVersionPropMatcher.Specified))
                                                                        {
                                                                            tmp16 = MatchResult.SingleElementSequence(cbs);
                                                                        }
                                                                        else
                                                                        {
                                                                            yield break;
                                                                        }
                                                                    }
                                                                    // ComponentVersion loop. CrcValue is the last
                                                                    // optional value before the list properties.
                                                                    foreach (IMatchResult cbs_13 in tmp16)
                                                                    {
                                                                        cbs = cbs_13;
                                                                        System.Collections.Generic.IEnumerable<IMatchResult> tmp17;
                                                                        if ((node.CrcValue.HasValue && CrcValuePropMatcher.Specified))
                                                                        {
                                                                            tmp17 = CrcValuePropMatcher.Matcher.MultiMatchCompound(node.CrcValue.Value, cbs, ctxt);
                                                                        }
                                                                        else
                                                                        {
                                                                            if ((!node.CrcValue.HasValue && !CrcValuePropMatcher.Specified))
                                                                            {
                                                                                tmp17 = MatchResult.SingleElementSequence(cbs);
                                                                            }
                                                                            else
                                                                            {
                                                                                yield break;
                                                                            }
                                                                        }
                                                                        // CrcValue loop. From here the list matchers take
                                                                        // over, each called once for every incoming result.
                                                                        foreach (IMatchResult cbs_14 in tmp17)
                                                                        {
                                                                            cbs = cbs_14;
                                                                            // Lists use MultiMatch with start index 0. It yields
                                                                            // each result the sequence matcher produces for the
                                                                            // whole list on top of cbs, and no presence test
                                                                            // applies.
                                                                            foreach (IMatchResult cbs_15 in GroupsPropMatcher.MultiMatch(0, node.Groups, cbs, ctxt))
                                                                            {
                                                                                cbs = cbs_15;
                                                                                // SourceFields is enumerated once for each Groups
                                                                                // result, so alternatives from the two lists
                                                                                // combine.
                                                                                foreach (IMatchResult cbs_16 in SourceFieldsPropMatcher.MultiMatch(0, node.SourceFields, cbs, ctxt))
                                                                                {
                                                                                    cbs = cbs_16;
                                                                                    // TransformFields continues the same nesting; each
                                                                                    // of its results seeds TableAttributes.
                                                                                    foreach (IMatchResult cbs_17 in TransformFieldsPropMatcher.MultiMatch(0, node.TransformFields, cbs, ctxt))
                                                                                    {
                                                                                        cbs = cbs_17;
                                                                                        // TableAttributes alternatives are explored
                                                                                        // depth-first under the current TransformFields
                                                                                        // result.
                                                                                        foreach (IMatchResult cbs_18 in TableAttributesPropMatcher.MultiMatch(0, node.TableAttributes, cbs, ctxt))
                                                                                        {
                                                                                            cbs = cbs_18;
                                                                                            // InitProps: like every list level, an empty result
                                                                                            // from its matcher simply ends this branch.
                                                                                            foreach (IMatchResult cbs_19 in InitPropsPropMatcher.MultiMatch(0, node.InitProps, cbs, ctxt))
                                                                                            {
                                                                                                cbs = cbs_19;
                                                                                                // MetadataExtensions results feed
                                                                                                // TransformFieldAttrDefs.
                                                                                                foreach (IMatchResult cbs_20 in MetadataExtensionsPropMatcher.MultiMatch(0, node.MetadataExtensions, cbs, ctxt))
                                                                                                {
                                                                                                    cbs = cbs_20;
                                                                                                    // TransformFieldAttrDefs results feed
                                                                                                    // FieldDependencies, the last of the eight
                                                                                                    // consecutive lists.
                                                                                                    foreach (IMatchResult cbs_21 in TransformFieldAttrDefsPropMatcher.MultiMatch(0, node.TransformFieldAttrDefs, cbs, ctxt))
                                                                                                    {
                                                                                                        cbs = cbs_21;
                                                                                                        // FieldDependencies loop. After it, FlatFile goes
                                                                                                        // back to the optional-value rule.
                                                                                                        foreach (IMatchResult cbs_22 in FieldDependenciesPropMatcher.MultiMatch(0, node.FieldDependencies, cbs, ctxt))
                                                                                                        {
                                                                                                            cbs = cbs_22;
                                                                                                            System.Collections.Generic.IEnumerable<IMatchResult> tmp18;
                                                                                                            // FlatFile chooses its sequence in the same three
                                                                                                            // ways as the earlier optional values.
                                                                                                            if ((node.FlatFile.HasValue && FlatFilePropMatcher.Specified))
                                                                                                            {
                                                                                                                tmp18 = FlatFilePropMatcher.Matcher.MultiMatchCompound(node.FlatFile.Value, cbs, ctxt);
                                                                                                            }
                                                                                                            else
                                                                                                            {
                                                                                                                if ((!node.FlatFile.HasValue && !FlatFilePropMatcher.Specified))
                                                                                                                {
                                                                                                                    // Both absent: the FieldDependencies result passes
                                                                                                                    // through unchanged to ExprMacroDependencies.
                                                                                                                    tmp18 = MatchResult.SingleElementSequence(cbs);
                                                                                                                }
                                                                                                                else
                                                                                                                {
                                                                                                                    // This stop is reached only on first arrival at this
                                                                                                                    // level, before anything has been yielded.
                                                                                                                    yield break;
                                                                                                                }
                                                                                                            }
                                                                                                            // Each FlatFile alternative is extended by
                                                                                                            // ExprMacroDependencies, the innermost property.
                                                                                                            foreach (IMatchResult cbs_23 in tmp18)
                                                                                                            {
                                                                                                                cbs = cbs_23;
                                                                                                                // ExprMacroDependencies is the innermost loop. Each
                                                                                                                // of its results is a complete match of all
                                                                                                                // twenty-five properties.
                                                                                                                foreach (IMatchResult cbs_24 in ExprMacroDependenciesPropMatcher.MultiMatch(0, node.ExprMacroDependencies, cbs, ctxt))
                                                                                                                {
                                                                                                                    cbs = cbs_24;
                                                                                                                    // Only chains that passed every property reach this
                                                                                                                    // yield. Results come out one at a time, in
                                                                                                                    // depth-first order from Name down to
                                                                                                                    // ExprMacroDependencies.
                                                                                                                    yield return cbs;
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
    }
}
