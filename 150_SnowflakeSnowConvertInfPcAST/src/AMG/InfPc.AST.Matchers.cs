// WARNING. This file was auto-generated
namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Collections.Generic;
    using System.Text;

    public abstract partial class MatcherProcessor
          : BaseMatcherProcessor
    {
        /// <summary>
        /// Matcher for [Snowflake.SnowConvert.InfPc.AST.InfPcCommon.InfPcSession].
        /// </summary>
        public class InfPcSessionMatcher
              : BaseTypeMatcher
        {
            /// <summary>
            /// Required matcher for the session's Name. Match and MultiMatchCompound apply it to
            /// every InfPcSession they get, with no presence test, so its result alone decides the
            /// Name step.
            /// </summary>
            private IMatcher NamePropMatcher;

            /// <summary>
            /// Optional-property matcher. Specified tells whether the pattern expects a Description
            /// at all. Its inner Matcher runs only when both the pattern and the node have a value.
            /// A presence mismatch in either direction fails the node.
            /// </summary>
            private OptionMatcher DescriptionPropMatcher;

            /// <summary>
            /// Required matcher for Reusable. Like Name, it is applied with no presence test, as
            /// the third step of every match.
            /// </summary>
            private IMatcher ReusablePropMatcher;

            /// <summary>
            /// Optional matcher for IsValid, under the same presence rule as Description: both
            /// present means match the value, both absent means success, and any other combination
            /// means failure.
            /// </summary>
            private OptionMatcher IsValidPropMatcher;

            /// <summary>
            /// Required matcher for MappingName, applied unconditionally as the fifth step.
            /// </summary>
            private IMatcher MappingNamePropMatcher;

            /// <summary>
            /// Optional matcher for MappingVersion, under the presence rule shared by every
            /// OptionMatcher field.
            /// </summary>
            private OptionMatcher MappingVersionPropMatcher;

            /// <summary>
            /// Optional matcher for SortOrder. The node's value is unwrapped with .Value only after
            /// HasValue has been confirmed true.
            /// </summary>
            private OptionMatcher SortOrderPropMatcher;

            /// <summary>
            /// Optional matcher for Parent, checked before ParentType in every match.
            /// </summary>
            private OptionMatcher ParentPropMatcher;

            private OptionMatcher ParentTypePropMatcher;

            /// <summary>
            /// Optional matcher for VersionNumber. It is the last scalar optional before the first
            /// list property.
            /// </summary>
            private OptionMatcher VersionNumberPropMatcher;

            /// <summary>
            /// Sequence matcher for the Tasks list. It receives the whole list with start index 0,
            /// so it is responsible for matching from the first element onward, including when the
            /// list is empty.
            /// </summary>
            private ISeqMatcher<InfPcTask> TasksPropMatcher;

            /// <summary>
            /// Sequence matcher for SessTransformationInsts, called with start index 0 right after
            /// Tasks.
            /// </summary>
            private ISeqMatcher<InfPcSessTransformationInst> SessTransformationInstsPropMatcher;

            /// <summary>
            /// Optional matcher for ConfigReference. It is the only optional property that comes
            /// after the list properties in the matching order.
            /// </summary>
            private OptionMatcher ConfigReferencePropMatcher;

            /// <summary>
            /// Sequence matcher for SessionComponents. Its elements are InfPcSessionComponent
            /// nodes, the type handled by the second matcher class below.
            /// </summary>
            private ISeqMatcher<InfPcSessionComponent> SessionComponentsPropMatcher;

            private ISeqMatcher<InfPcSessionExtension> SessionExtensionsPropMatcher;

            /// <summary>
            /// Sequence matcher for the session's Attributes list, applied from index 0.
            /// </summary>
            private ISeqMatcher<InfPcAttribute> AttributesPropMatcher;

            /// <summary>
            /// Sequence matcher for MetadataExtensions. It is the final step in Match, in
            /// MultiMatchCompound and in the generated pattern.
            /// </summary>
            private ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher;

            /// <summary>
            /// Create a matcher for InfPcSession.
            /// </summary>
            public InfPcSessionMatcher(IMatcher NamePropMatcher, OptionMatcher DescriptionPropMatcher, IMatcher ReusablePropMatcher, OptionMatcher IsValidPropMatcher, IMatcher MappingNamePropMatcher, OptionMatcher MappingVersionPropMatcher, OptionMatcher SortOrderPropMatcher, OptionMatcher ParentPropMatcher, OptionMatcher ParentTypePropMatcher, OptionMatcher VersionNumberPropMatcher, ISeqMatcher<InfPcTask> TasksPropMatcher, ISeqMatcher<InfPcSessTransformationInst> SessTransformationInstsPropMatcher, OptionMatcher ConfigReferencePropMatcher, ISeqMatcher<InfPcSessionComponent> SessionComponentsPropMatcher, ISeqMatcher<InfPcSessionExtension> SessionExtensionsPropMatcher, ISeqMatcher<InfPcAttribute> AttributesPropMatcher, ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher)
            {
                // The constructor only stores each argument as given, with no checks. Every one
                // must be non-null before Match, MultiMatchCompound or GenerateMatchinePattern
                // runs, because those dereference the fields directly.
                this.NamePropMatcher = NamePropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.ReusablePropMatcher = ReusablePropMatcher;
                this.IsValidPropMatcher = IsValidPropMatcher;
                this.MappingNamePropMatcher = MappingNamePropMatcher;
                this.MappingVersionPropMatcher = MappingVersionPropMatcher;
                this.SortOrderPropMatcher = SortOrderPropMatcher;
                this.ParentPropMatcher = ParentPropMatcher;
                this.ParentTypePropMatcher = ParentTypePropMatcher;
                this.VersionNumberPropMatcher = VersionNumberPropMatcher;
                this.TasksPropMatcher = TasksPropMatcher;
                this.SessTransformationInstsPropMatcher = SessTransformationInstsPropMatcher;
                this.ConfigReferencePropMatcher = ConfigReferencePropMatcher;
                this.SessionComponentsPropMatcher = SessionComponentsPropMatcher;
                this.SessionExtensionsPropMatcher = SessionExtensionsPropMatcher;
                this.AttributesPropMatcher = AttributesPropMatcher;
                this.MetadataExtensionsPropMatcher = MetadataExtensionsPropMatcher;
            }
            
            /// <summary>
            /// Single-result match. It checks the node type, then runs each property matcher in the
            /// fixed field order and folds every success into one result with Combine. The first
            /// failing step ends the method and returns that step's own result, so later properties
            /// are never examined.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // A node of any other type fails outright. A null node also fails, because the is
                // test is false for null.
                if ((compound is InfPcSession))
                {
                    IMatchResult partialResult;
                    InfPcSession casted = ((InfPcSession)(compound));
                    // The run starts from a plain success so the first Combine has something to
                    // merge into. If every step succeeds, the returned value is this seed combined
                    // with all seventeen partial results.
                    result = new MatchResult(true);
                    // Name is checked first. The order matters: the first failing step's result is
                    // what the caller receives, and nothing after it runs.
                    partialResult = this.NamePropMatcher.MatchCompound(casted.Name);
                    // A failed partial result is returned as-is instead of a generic Fail. Any
                    // detail that the sub-matcher put in its result therefore reaches the caller.
                    if ((partialResult.Success == false))
                    {
                        return partialResult;
                    }
                    else
                    {
                        // On success the step's result is merged into the running result, so
                        // outcomes from earlier steps are carried forward to the end.
                        result = result.Combine(partialResult);
                    }
                    // Presence rule, traced: if the node has a Description and the pattern
                    // specifies one, the inner matcher decides. If neither has one, the step
                    // succeeds. If the node has a Description but Specified is false, or the
                    // reverse, the final else yields Fail.
                    if (((casted.Description.HasValue == true) 
                                && (this.DescriptionPropMatcher.Specified == true)))
                    {
                        partialResult = this.DescriptionPropMatcher.Matcher.MatchCompound(casted.Description.Value);
                    }
                    else if (((casted.Description.HasValue == false) 
                                && (this.DescriptionPropMatcher.Specified == false)))
                    {
                        // Both sides absent counts as a match that contributes only a bare success
                        // to the combined result.
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        // Only one side has a value, so the node cannot match this pattern,
                        // whatever the value is.
                        partialResult = MatchResult.Fail;
                    }
                    // The optional step's outcome goes through the same short-circuit as a
                    // required step.
                    if ((partialResult.Success == false))
                    {
                        return partialResult;
                    }
                    else
                    {
                        result = result.Combine(partialResult);
                    }
                    // Reusable is matched unconditionally, in the same way as Name.
                    partialResult = this.ReusablePropMatcher.MatchCompound(casted.Reusable);
                    if ((partialResult.Success == false))
                    {
                        return partialResult;
                    }
                    else
                    {
                        result = result.Combine(partialResult);
                    }
                    // IsValid follows the same three-way presence rule as Description.
                    if (((casted.IsValid.HasValue == true) 
                                && (this.IsValidPropMatcher.Specified == true)))
                    {
                        partialResult = this.IsValidPropMatcher.Matcher.MatchCompound(casted.IsValid.Value);
                    }
                    else if (((casted.IsValid.HasValue == false) 
                                && (this.IsValidPropMatcher.Specified == false)))
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if ((partialResult.Success == false))
                    {
                        return partialResult;
                    }
                    else
                    {
                        result = result.Combine(partialResult);
                    }
                    // MappingName is required, so its matcher runs as soon as the optional IsValid
                    // step has passed.
                    partialResult = this.MappingNamePropMatcher.MatchCompound(casted.MappingName);
                    if ((partialResult.Success == false))
                    {
                        return partialResult;
                    }
                    else
                    {
                        result = result.Combine(partialResult);
                    }
                    // MappingVersion uses the optional presence rule. For example, a node with no
                    // MappingVersion matched against a pattern that specifies one reaches the Fail
                    // branch.
                    if (((casted.MappingVersion.HasValue == true) 
                                && (this.MappingVersionPropMatcher.Specified == true)))
                    {
                        partialResult = this.MappingVersionPropMatcher.Matcher.MatchCompound(casted.MappingVersion.Value);
                    }
                    else if (((casted.MappingVersion.HasValue == false) 
                                && (this.MappingVersionPropMatcher.Specified == false)))
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if ((partialResult.Success == false))
                    {
                        return partialResult;
                    }
                    else
                    {
                        result = result.Combine(partialResult);
                    }
                    // SortOrder is checked with the same rule; .Value is read only inside the
                    // branch where HasValue is true.
                    if (((casted.SortOrder.HasValue == true) 
                                && (this.SortOrderPropMatcher.Specified == true)))
                    {
                        partialResult = this.SortOrderPropMatcher.Matcher.MatchCompound(casted.SortOrder.Value);
                    }
                    else if (((casted.SortOrder.HasValue == false) 
                                && (this.SortOrderPropMatcher.Specified == false)))
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if ((partialResult.Success == false))
                    {
                        return partialResult;
                    }
                    else
                    {
                        result = result.Combine(partialResult);
                    }
                    // Parent uses the optional presence rule.
                    if (((casted.Parent.HasValue == true) 
                                && (this.ParentPropMatcher.Specified == true)))
                    {
                        partialResult = this.ParentPropMatcher.Matcher.MatchCompound(casted.Parent.Value);
                    }
                    else if (((casted.Parent.HasValue == false) 
                                && (this.ParentPropMatcher.Specified == false)))
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if ((partialResult.Success == false))
                    {
                        return partialResult;
                    }
                    else
                    {
                        result = result.Combine(partialResult);
                    }
                    // ParentType is checked after Parent and is independent of it: each has its
                    // own presence test.
                    if (((casted.ParentType.HasValue == true) 
                                && (this.ParentTypePropMatcher.Specified == true)))
                    {
                        partialResult = this.ParentTypePropMatcher.Matcher.MatchCompound(casted.ParentType.Value);
                    }
                    else if (((casted.ParentType.HasValue == false) 
                                && (this.ParentTypePropMatcher.Specified == false)))
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if ((partialResult.Success == false))
                    {
                        return partialResult;
                    }
                    else
                    {
                        result = result.Combine(partialResult);
                    }
                    // VersionNumber is the last scalar optional before the list properties.
                    if (((casted.VersionNumber.HasValue == true) 
                                && (this.VersionNumberPropMatcher.Specified == true)))
                    {
                        partialResult = this.VersionNumberPropMatcher.Matcher.MatchCompound(casted.VersionNumber.Value);
                    }
                    else if (((casted.VersionNumber.HasValue == false) 
                                && (this.VersionNumberPropMatcher.Specified == false)))
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if ((partialResult.Success == false))
                    {
                        return partialResult;
                    }
                    else
                    {
                        result = result.Combine(partialResult);
                    }
                    // Tasks is handed to its sequence matcher as a whole list with start index 0.
                    // How an empty or long list fares is decided entirely by that matcher.
                    partialResult = this.TasksPropMatcher.Match(0, casted.Tasks);
                    if ((partialResult.Success == false))
                    {
                        return partialResult;
                    }
                    else
                    {
                        result = result.Combine(partialResult);
                    }
                    // SessTransformationInsts is matched from index 0 in the same way, and only
                    // after Tasks has succeeded.
                    partialResult = this.SessTransformationInstsPropMatcher.Match(0, casted.SessTransformationInsts);
                    if ((partialResult.Success == false))
                    {
                        return partialResult;
                    }
                    else
                    {
                        result = result.Combine(partialResult);
                    }
                    // ConfigReference returns to the optional presence rule after the two list
                    // steps.
                    if (((casted.ConfigReference.HasValue == true) 
                                && (this.ConfigReferencePropMatcher.Specified == true)))
                    {
                        partialResult = this.ConfigReferencePropMatcher.Matcher.MatchCompound(casted.ConfigReference.Value);
                    }
                    else if (((casted.ConfigReference.HasValue == false) 
                                && (this.ConfigReferencePropMatcher.Specified == false)))
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if ((partialResult.Success == false))
                    {
                        return partialResult;
                    }
                    else
                    {
                        result = result.Combine(partialResult);
                    }
                    // SessionComponents is matched as a sequence from its first element.
                    partialResult = this.SessionComponentsPropMatcher.Match(0, casted.SessionComponents);
                    if ((partialResult.Success == false))
                    {
                        return partialResult;
                    }
                    else
                    {
                        result = result.Combine(partialResult);
                    }
                    // SessionExtensions is matched as a sequence from index 0.
                    partialResult = this.SessionExtensionsPropMatcher.Match(0, casted.SessionExtensions);
                    if ((partialResult.Success == false))
                    {
                        return partialResult;
                    }
                    else
                    {
                        result = result.Combine(partialResult);
                    }
                    // Attributes is matched as a sequence from index 0.
                    partialResult = this.AttributesPropMatcher.Match(0, casted.Attributes);
                    if ((partialResult.Success == false))
                    {
                        return partialResult;
                    }
                    else
                    {
                        result = result.Combine(partialResult);
                    }
                    // MetadataExtensions is the last step. Reaching the Combine below means every
                    // property has matched.
                    partialResult = this.MetadataExtensionsPropMatcher.Match(0, casted.MetadataExtensions);
                    if ((partialResult.Success == false))
                    {
                        return partialResult;
                    }
                    else
                    {
                        result = result.Combine(partialResult);
                    }
                }
                else
                {
                    // Any node that is not an InfPcSession gets the shared failure value.
                    result = MatchResult.Fail;
                }
                // The combined result of all seventeen steps, or Fail from the type test. Step
                // failures returned earlier.
                return result;
            }

            /// <summary>
            /// Backtracking match. It lazily enumerates every result under which all properties
            /// match, starting from the incoming state currBs. Each property's alternatives drive a
            /// nested loop, so a later matcher runs once for each alternative produced by the
            /// earlier ones. Nothing runs until the caller starts enumerating.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // The incoming result seeds the chain. If the type test below fails, the iterator
                // ends without yielding, so the caller gets an empty sequence, not currBs.
                IMatchResult result = currBs;
                // Unlike Match, a wrong node type yields nothing here rather than a Fail value.
                if ((compound is InfPcSession))
                {
                    InfPcSession casted = ((InfPcSession)(compound));
                    // Outermost level: each way Name can match becomes a starting point for all
                    // the remaining properties.
                    foreach (IMatchResult middle in this.NamePropMatcher.MultiMatchCompound(casted.Name, result, ctxt))
                    {
                        // The current alternative is stored in result so that the next matcher
                        // call extends this alternative and not an earlier one. Each inner call
                        // reads result when it is made.
                        result = middle;
                        IEnumerable<IMatchResult> partialSequence7;
                        // Description uses the same presence rule as in Match, but here it chooses
                        // which sequence of alternatives to iterate.
                        if (((casted.Description.HasValue == true) 
                                    && (this.DescriptionPropMatcher.Specified == true)))
                        {
                            // When both sides have a value, the inner matcher supplies zero or
                            // more continuations built on the current result.
                            partialSequence7 = this.DescriptionPropMatcher.Matcher.MultiMatchCompound(casted.Description.Value, result, ctxt);
                        }
                        else if (((casted.Description.HasValue == false) 
                                    && (this.DescriptionPropMatcher.Specified == false)))
                        {
                            // When both sides are absent there is exactly one continuation: the
                            // current result unchanged.
                            partialSequence7 = MatchResult.SingleElementSequence(result);
                        }
                        else
                        {
                            // A presence mismatch ends the whole enumeration, not just this
                            // branch. The test depends only on the node and the pattern, not on
                            // result, so it gives the same answer on every pass. The first time it
                            // runs, nothing has been yielded yet, because yields happen only at
                            // the innermost level. A mismatch therefore means no results at all.
                            yield break;
                        }
                        // Each Description continuation is carried into the Reusable step.
                        foreach (IMatchResult middle19 in partialSequence7)
                        {
                            result = middle19;
                            // Reusable is required, so its matcher's alternatives are iterated
                            // directly.
                            foreach (IMatchResult middle17 in this.ReusablePropMatcher.MultiMatchCompound(casted.Reusable, result, ctxt))
                            {
                                result = middle17;
                                IEnumerable<IMatchResult> partialSequence6;
                                // IsValid gets the same optional handling: match the value, pass
                                // the result through, or end the enumeration.
                                if (((casted.IsValid.HasValue == true) 
                                            && (this.IsValidPropMatcher.Specified == true)))
                                {
                                    partialSequence6 = this.IsValidPropMatcher.Matcher.MultiMatchCompound(casted.IsValid.Value, result, ctxt);
                                }
                                else if (((casted.IsValid.HasValue == false) 
                                            && (this.IsValidPropMatcher.Specified == false)))
                                {
                                    // The result is passed through unchanged when neither side has
                                    // an IsValid.
                                    partialSequence6 = MatchResult.SingleElementSequence(result);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (IMatchResult middle15 in partialSequence6)
                                {
                                    result = middle15;
                                    // These two sequence variables are declared at this level and
                                    // assigned deeper inside, before each loop that reads them.
                                    // The later variables follow the same pattern.
                                    IEnumerable<IMatchResult> partialSequence5;
                                    IEnumerable<IMatchResult> partialSequence4;
                                    // MappingName alternatives are iterated directly because the
                                    // property is required.
                                    foreach (IMatchResult middle13 in this.MappingNamePropMatcher.MultiMatchCompound(casted.MappingName, result, ctxt))
                                    {
                                        result = middle13;
                                        IEnumerable<IMatchResult> partialSequence3;
                                        // The MappingVersion presence test selects the
                                        // continuations stored in partialSequence5.
                                        if (((casted.MappingVersion.HasValue == true) 
                                                    && (this.MappingVersionPropMatcher.Specified == true)))
                                        {
                                            partialSequence5 = this.MappingVersionPropMatcher.Matcher.MultiMatchCompound(casted.MappingVersion.Value, result, ctxt);
                                        }
                                        else if (((casted.MappingVersion.HasValue == false) 
                                                    && (this.MappingVersionPropMatcher.Specified == false)))
                                        {
                                            partialSequence5 = MatchResult.SingleElementSequence(result);
                                        }
                                        else
                                        {
                                            // A MappingVersion presence mismatch ends the
                                            // enumeration with no results, for the same reason as
                                            // for Description.
                                            yield break;
                                        }
                                        foreach (IMatchResult middle11 in partialSequence5)
                                        {
                                            result = middle11;
                                            IEnumerable<IMatchResult> partialSequence2;
                                            // SortOrder continuations go into partialSequence4,
                                            // which was declared one level up.
                                            if (((casted.SortOrder.HasValue == true) 
                                                        && (this.SortOrderPropMatcher.Specified == true)))
                                            {
                                                partialSequence4 = this.SortOrderPropMatcher.Matcher.MultiMatchCompound(casted.SortOrder.Value, result, ctxt);
                                            }
                                            else if (((casted.SortOrder.HasValue == false) 
                                                        && (this.SortOrderPropMatcher.Specified == false)))
                                            {
                                                partialSequence4 = MatchResult.SingleElementSequence(result);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                            // Each SortOrder continuation proceeds to the Parent
                                            // check.
                                            foreach (IMatchResult middle9 in partialSequence4)
                                            {
                                                result = middle9;
                                                // Parent follows the optional rule, and its
                                                // continuations are stored in partialSequence3.
                                                if (((casted.Parent.HasValue == true) 
                                                            && (this.ParentPropMatcher.Specified == true)))
                                                {
                                                    partialSequence3 = this.ParentPropMatcher.Matcher.MultiMatchCompound(casted.Parent.Value, result, ctxt);
                                                }
                                                else if (((casted.Parent.HasValue == false) 
                                                            && (this.ParentPropMatcher.Specified == false)))
                                                {
                                                    partialSequence3 = MatchResult.SingleElementSequence(result);
                                                }
                                                else
                                                {
                                                    yield break;
                                                }
                                                // Each Parent continuation proceeds to ParentType.
                                                foreach (IMatchResult middle8 in partialSequence3)
                                                {
                                                    result = middle8;
                                                    IEnumerable<IMatchResult> partialSequence1;
                                                    // ParentType continuations are stored in
                                                    // partialSequence2.
                                                    if (((casted.ParentType.HasValue == true) 
                                                                && (this.ParentTypePropMatcher.Specified == true)))
                                                    {
                                                        partialSequence2 = this.ParentTypePropMatcher.Matcher.MultiMatchCompound(casted.ParentType.Value, result, ctxt);
                                                    }
                                                    else if (((casted.ParentType.HasValue == false) 
                                                                && (this.ParentTypePropMatcher.Specified == false)))
                                                    {
                                                        partialSequence2 = MatchResult.SingleElementSequence(result);
                                                    }
                                                    else
                                                    {
                                                        yield break;
                                                    }
                                                    // Each ParentType continuation proceeds to
                                                    // VersionNumber.
                                                    foreach (IMatchResult middle6 in partialSequence2)
                                                    {
                                                        result = middle6;
                                                        // VersionNumber is the last optional before the
                                                        // lists, and its continuations go into
                                                        // partialSequence1.
                                                        if (((casted.VersionNumber.HasValue == true) 
                                                                    && (this.VersionNumberPropMatcher.Specified == true)))
                                                        {
                                                            partialSequence1 = this.VersionNumberPropMatcher.Matcher.MultiMatchCompound(casted.VersionNumber.Value, result, ctxt);
                                                        }
                                                        else if (((casted.VersionNumber.HasValue == false) 
                                                                    && (this.VersionNumberPropMatcher.Specified == false)))
                                                        {
                                                            partialSequence1 = MatchResult.SingleElementSequence(result);
                                                        }
                                                        else
                                                        {
                                                            yield break;
                                                        }
                                                        // From here on, the list properties and
                                                        // ConfigReference extend each surviving chain.
                                                        foreach (IMatchResult middle4 in partialSequence1)
                                                        {
                                                            result = middle4;
                                                            // The Tasks sequence matcher can offer several ways
                                                            // to match the list from index 0. Each way becomes a
                                                            // separate branch.
                                                            foreach (IMatchResult middle5 in this.TasksPropMatcher.MultiMatch(0, casted.Tasks, result, ctxt))
                                                            {
                                                                result = middle5;
                                                                // SessTransformationInsts alternatives extend each
                                                                // Tasks branch.
                                                                foreach (IMatchResult middle2 in this.SessTransformationInstsPropMatcher.MultiMatch(0, casted.SessTransformationInsts, result, ctxt))
                                                                {
                                                                    result = middle2;
                                                                    IEnumerable<IMatchResult> partialSequence;
                                                                    // The ConfigReference presence test runs once per
                                                                    // branch. A mismatch still means no results were
                                                                    // yielded before this point.
                                                                    if (((casted.ConfigReference.HasValue == true) 
                                                                                && (this.ConfigReferencePropMatcher.Specified == true)))
                                                                    {
                                                                        partialSequence = this.ConfigReferencePropMatcher.Matcher.MultiMatchCompound(casted.ConfigReference.Value, result, ctxt);
                                                                    }
                                                                    else if (((casted.ConfigReference.HasValue == false) 
                                                                                && (this.ConfigReferencePropMatcher.Specified == false)))
                                                                    {
                                                                        partialSequence = MatchResult.SingleElementSequence(result);
                                                                    }
                                                                    else
                                                                    {
                                                                        yield break;
                                                                    }
                                                                    // Each ConfigReference continuation proceeds to the
                                                                    // remaining lists.
                                                                    foreach (IMatchResult middle3 in partialSequence)
                                                                    {
                                                                        result = middle3;
                                                                        // SessionComponents alternatives extend each branch.
                                                                        foreach (IMatchResult middle10 in this.SessionComponentsPropMatcher.MultiMatch(0, casted.SessionComponents, result, ctxt))
                                                                        {
                                                                            result = middle10;
                                                                            // SessionExtensions alternatives extend each branch.
                                                                            foreach (IMatchResult middle12 in this.SessionExtensionsPropMatcher.MultiMatch(0, casted.SessionExtensions, result, ctxt))
                                                                            {
                                                                                result = middle12;
                                                                                // Attributes alternatives extend each branch.
                                                                                foreach (IMatchResult middle14 in this.AttributesPropMatcher.MultiMatch(0, casted.Attributes, result, ctxt))
                                                                                {
                                                                                    result = middle14;
                                                                                    // MetadataExtensions is the innermost level. Every
                                                                                    // alternative it produces is a full match of the
                                                                                    // node.
                                                                                    foreach (IMatchResult middle16 in this.MetadataExtensionsPropMatcher.MultiMatch(0, casted.MetadataExtensions, result, ctxt))
                                                                                    {
                                                                                        result = middle16;
                                                                                        // One result is yielded per complete chain of
                                                                                        // alternatives. For example, if Name gives 2
                                                                                        // alternatives and Tasks gives 3 for each of them,
                                                                                        // with every other step giving exactly one, the
                                                                                        // caller receives 6 results: all three Tasks
                                                                                        // variants for the first Name alternative, then all
                                                                                        // three for the second.
                                                                                        yield return result;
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
            /// Writes a text rendering of the whole pattern. Each property gets a clause naming its
            /// path, followed by the nested matcher's own text, and the clauses are joined by
            /// "&amp;" in the same order Match uses.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // The outer parenthesis, closed by the last Append, wraps the type name and the
                // bracketed clause list.
                builder.Append("(");
                // "_" is the placeholder that every property path below starts from, as in
                // "_.Name".
                builder.Append("InfPcSession _");
                // Opens the clause list. It is closed by the second-to-last Append.
                builder.Append(": (");
                builder.Append("(");
                // Each clause has the form "(@`_.Prop` :" + nested text + ")". If the nested
                // matcher writes X, this clause reads "(@`_.Name` :X)".
                builder.Append("@`_.Name` :");
                // The nested matcher appends its own text directly into the same builder, so
                // nested patterns appear inline.
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // A separator goes only between clauses. No "&" follows the last one.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Description` :");
                // Optional properties delegate to OptionMatcher, which writes its own text. This
                // method adds nothing about presence.
                DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Reusable` :");
                ReusablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IsValid` :");
                IsValidPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MappingName` :");
                MappingNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MappingVersion` :");
                MappingVersionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SortOrder` :");
                SortOrderPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Parent` :");
                ParentPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ParentType` :");
                ParentTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.VersionNumber` :");
                VersionNumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Tasks` :");
                // Sequence properties delegate to the sequence matcher's own text in the same way.
                TasksPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SessTransformationInsts` :");
                SessTransformationInstsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ConfigReference` :");
                ConfigReferencePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SessionComponents` :");
                SessionComponentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SessionExtensions` :");
                SessionExtensionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Attributes` :");
                AttributesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MetadataExtensions` :");
                // The last clause, MetadataExtensions. With nested text X, the full output ends
                // with "&(@`_.MetadataExtensions` :X)))".
                MetadataExtensionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the clause list opened after the type name.
                builder.Append(")");
                // Closes the outer parenthesis opened at the start.
                builder.Append(")");
            }
        }

        /// <summary>
        /// Matcher for [Snowflake.SnowConvert.InfPc.AST.ComponentMetadata.InfPcSessionComponent].
        /// </summary>
        public partial class InfPcSessionComponentMatcher
              : BaseTypeMatcher
        {
            /// <summary>
            /// Required matcher for the component's Type. It is applied first in every match of an
            /// InfPcSessionComponent.
            /// </summary>
            private IMatcher TypePropMatcher;

            /// <summary>
            /// Required matcher for RefObjectName, applied with no presence test.
            /// </summary>
            private IMatcher RefObjectNamePropMatcher;

            /// <summary>
            /// Required matcher for Reusable, separate from the session-level Reusable matcher
            /// above.
            /// </summary>
            private IMatcher ReusablePropMatcher;

            /// <summary>
            /// Optional matcher for IsNone. It follows the presence rule: both present means the
            /// inner matcher decides, both absent means success, and a mismatch means failure.
            /// </summary>
            private OptionMatcher IsNonePropMatcher;

            /// <summary>
            /// Optional matcher for Task. It is checked right after IsNone.
            /// </summary>
            private OptionMatcher TaskPropMatcher;

            /// <summary>
            /// Sequence matcher for ValuePairs, applied to the whole list from index 0.
            /// </summary>
            private ISeqMatcher<InfPcValuePair> ValuePairsPropMatcher;

            /// <summary>
            /// Sequence matcher for the component's Attributes, applied last.
            /// </summary>
            private ISeqMatcher<InfPcAttribute> AttributesPropMatcher;

            /// <summary>
            /// Create a matcher for InfPcSessionComponent.
            /// </summary>
            public InfPcSessionComponentMatcher(IMatcher TypePropMatcher, IMatcher RefObjectNamePropMatcher, IMatcher ReusablePropMatcher, OptionMatcher IsNonePropMatcher, OptionMatcher TaskPropMatcher, ISeqMatcher<InfPcValuePair> ValuePairsPropMatcher, ISeqMatcher<InfPcAttribute> AttributesPropMatcher)
            {
                // Stores the seven matchers unchanged, with no checks. Each must be non-null
                // before Match runs.
                this.TypePropMatcher = TypePropMatcher;
                this.RefObjectNamePropMatcher = RefObjectNamePropMatcher;
                this.ReusablePropMatcher = ReusablePropMatcher;
                this.IsNonePropMatcher = IsNonePropMatcher;
                this.TaskPropMatcher = TaskPropMatcher;
                this.ValuePairsPropMatcher = ValuePairsPropMatcher;
                this.AttributesPropMatcher = AttributesPropMatcher;
            }
            
            /// <summary>
            /// Single-result match for a component, built the same way as the session Match. The
            /// type test comes first, then the seven properties in field order. The first failing
            /// step's result is returned and no later step runs; successes are merged with Combine.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                // Non-component nodes, including null, take the Fail branch at the end.
                if ((compound is InfPcSessionComponent))
                {
                    IMatchResult partialResult;
                    InfPcSessionComponent casted = ((InfPcSessionComponent)(compound));
                    // Starts from a plain success so that each later step can be merged in with
                    // Combine.
                    result = new MatchResult(true);
                    // Type is checked first. A mismatch here skips all the other properties.
                    partialResult = this.TypePropMatcher.MatchCompound(casted.Type);
                    if ((partialResult.Success == false))
                    {
                        return partialResult;
                    }
                    else
                    {
                        result = result.Combine(partialResult);
                    }
                    // RefObjectName is checked second, under the same short-circuit.
                    partialResult = this.RefObjectNamePropMatcher.MatchCompound(casted.RefObjectName);
                    if ((partialResult.Success == false))
                    {
                        return partialResult;
                    }
                    else
                    {
                        result = result.Combine(partialResult);
                    }
                    partialResult = this.ReusablePropMatcher.MatchCompound(casted.Reusable);
                    if ((partialResult.Success == false))
                    {
                        return partialResult;
                    }
                    else
                    {
                        result = result.Combine(partialResult);
                    }
                    // IsNone presence rule, traced: a node with IsNone and a pattern with
                    // Specified true goes to the inner matcher. A node without IsNone and a
                    // pattern without it succeeds. Any mixed case fails.
                    if (((casted.IsNone.HasValue == true) 
                                && (this.IsNonePropMatcher.Specified == true)))
                    {
                        partialResult = this.IsNonePropMatcher.Matcher.MatchCompound(casted.IsNone.Value);
                    }
                    else if (((casted.IsNone.HasValue == false) 
                                && (this.IsNonePropMatcher.Specified == false)))
                    {
                        // Both sides absent contributes a bare success.
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        // Only one side has IsNone, so the component is rejected here.
                        partialResult = MatchResult.Fail;
                    }
                    if ((partialResult.Success == false))
                    {
                        return partialResult;
                    }
                    else
                    {
                        result = result.Combine(partialResult);
                    }
                    // Task uses the same optional rule. .Value is read only when HasValue is true.
                    if (((casted.Task.HasValue == true) 
                                && (this.TaskPropMatcher.Specified == true)))
                    {
                        partialResult = this.TaskPropMatcher.Matcher.MatchCompound(casted.Task.Value);
                    }
                    else if (((casted.Task.HasValue == false) 
                                && (this.TaskPropMatcher.Specified == false)))
                    {
                        partialResult = new MatchResult(true);
                    }
                    else
                    {
                        partialResult = MatchResult.Fail;
                    }
                    if ((partialResult.Success == false))
                    {
                        return partialResult;
                    }
                    else
                    {
                        result = result.Combine(partialResult);
                    }
                    // ValuePairs is given to its sequence matcher from index 0, so the whole list
                    // must satisfy that matcher.
                    partialResult = this.ValuePairsPropMatcher.Match(0, casted.ValuePairs);
                    if ((partialResult.Success == false))
                    {
                        return partialResult;
                    }
                    else
                    {
                        result = result.Combine(partialResult);
                    }
                    // Attributes is the last step. Success here means the returned result combines
                    // all seven steps.
                    partialResult = this.AttributesPropMatcher.Match(0, casted.Attributes);
                    if ((partialResult.Success == false))
                    {
                        return partialResult;
                    }
                    else
                    {
                        result = result.Combine(partialResult);
                    }
                }
                else
                {
                    // Any node that is not an InfPcSessionComponent gets the shared failure value.
                    result = MatchResult.Fail;
                }
                // Either the combined success from all steps or Fail from the type test. Step
                // failures returned earlier.
                return result;
            }
        }
    }
}
