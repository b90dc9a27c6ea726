/*
 * Matchers that test InfPc syntax-tree nodes against one sub-matcher per node property, and that
 * write each matcher back out as a textual pattern. The map dependency, mapping and mapping
 * variable matchers take their sub-matchers through the constructor and keep them in fields for
 * the matcher's lifetime. Match first checks the node's runtime type, then runs the sub-matchers
 * in a fixed property order, stops at the first failure and otherwise folds every partial result
 * into one. MultiMatchCompound walks the same properties lazily through nested loops, feeding each
 * partial result into the next sub-matcher and yielding every complete combination.
 * GenerateMatchinePattern appends the same properties, joined by '&'.
 */
namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class InfPcMacroArgumentMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Writes the pattern for a macro argument node by having each property's sub-matcher
            /// append its own text between fixed delimiters. If every sub-matcher wrote X, the
            /// builder would gain "(InfPcMacroArgument _: ((@`_.Name` :X)&amp;(@`_.DataType`
            /// :X)&amp;(@`_.Precision` :X)&amp;(@`_.Scale` :X)&amp;(@`_.ArgOrder` :X)))". The
            /// method only appends to the builder, so a caller can place this text inside a larger
            /// pattern.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // This parenthesis and the one written last enclose the whole pattern, so a parent
                // pattern that embeds it with '&' keeps it as a single term.
                builder.Append("(");
                // The node is named `_`, and each property clause below refers to it as
                // `_.Property`.
                builder.Append("InfPcMacroArgument _");
                builder.Append(": (");
                // Each property clause gets its own parentheses because a sub-matcher can be a
                // type matcher whose output holds '&' too; without them a nested clause would run
                // into its neighbours.
                builder.Append("(");
                builder.Append("@`_.Name` :"); 
                // The sub-matcher appends its text straight after the label, with no separator
                // added here.
                NamePropMatcher.GenerateMatchinePattern(builder); 
                builder.Append(")");
                // '&' joins the property clauses, so in the pattern all five properties must hold
                // together.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :"); 
                DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Precision` :"); 
                PrecisionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Scale` :"); 
                ScalePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ArgOrder` :"); 
                ArgOrderPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the group opened by ": (", then the outer parenthesis opened at the
                // start.
                builder.Append(")");
                builder.Append(")");
            }

            
        }


        /// <summary>
        /// Matches an InfPcMapDependency node by testing its four properties with four required
        /// sub-matchers. No property is optional here, so each sub-matcher is called on every node
        /// that passes the type test.
        /// </summary>
        public class InfPcMapDependencyMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// The four sub-matchers are plain IMatcher values, unlike the OptionMatcher fields
            /// further down, so no presence check comes before they run. Match, MultiMatchCompound
            /// and GenerateMatchinePattern all use them in the same order: FromInstance,
            /// FromInstanceType, ToInstance, ToInstanceType.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher FromInstancePropMatcher; 
            private Zenletia.Common.Tools.Matching.IMatcher FromInstanceTypePropMatcher; 
            private Zenletia.Common.Tools.Matching.IMatcher ToInstancePropMatcher; 
            private Zenletia.Common.Tools.Matching.IMatcher ToInstanceTypePropMatcher; 

            /// <summary>
            /// Stores the given sub-matchers without copying or checking them. A null argument
            /// stays in its field and is only dereferenced when a match or pattern method first
            /// uses it.
            /// </summary>
            public InfPcMapDependencyMatcher(Zenletia.Common.Tools.Matching.IMatcher FromInstancePropMatcher,Zenletia.Common.Tools.Matching.IMatcher FromInstanceTypePropMatcher,Zenletia.Common.Tools.Matching.IMatcher ToInstancePropMatcher,Zenletia.Common.Tools.Matching.IMatcher ToInstanceTypePropMatcher)
            {
                this.FromInstancePropMatcher = FromInstancePropMatcher;
                this.FromInstanceTypePropMatcher = FromInstanceTypePropMatcher;
                this.ToInstancePropMatcher = ToInstancePropMatcher;
                this.ToInstanceTypePropMatcher = ToInstanceTypePropMatcher;
            }

            /// <summary>
            /// Returns a single combined result for the node, or the first failure met. Properties
            /// are tested in a fixed order, so a node that fails on FromInstance never reaches the
            /// later sub-matchers.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retval;
                // The type test rejects every other compound, and null as well, since an `is` test
                // on null is false. Those inputs get MatchResult.Fail rather than an exception.
                if (compound is InfPcMapDependency)
                {
                    InfPcMapDependency c = 
                        (InfPcMapDependency) compound;
                    // The running result starts as an empty success so that the first Combine has
                    // a base to fold into.
                    retval = new Zenletia.Common.Tools.Matching.MatchResult(true); 
                    
                    IMatchResult partialResult;
                    partialResult = FromInstancePropMatcher.MatchCompound(c.FromInstance); 
                    // On failure the sub-matcher's own failing result goes back to the caller
                    // unchanged rather than MatchResult.Fail, and no later property is tested.
                    if (!partialResult.Success) return partialResult; 
                    // Combine folds this property's result into the running one; the value
                    // returned at the end is the fold of all four partial results.
                    retval = retval.Combine(partialResult); 
                    
                    partialResult = FromInstanceTypePropMatcher.MatchCompound(c.FromInstanceType); 
                    if (!partialResult.Success) return partialResult; 
                    retval = retval.Combine(partialResult); 
                    
                    partialResult = ToInstancePropMatcher.MatchCompound(c.ToInstance); 
                    if (!partialResult.Success) return partialResult; 
                    retval = retval.Combine(partialResult); 
                    
                    partialResult = ToInstanceTypePropMatcher.MatchCompound(c.ToInstanceType); 
                    if (!partialResult.Success) return partialResult; 
                    retval = retval.Combine(partialResult); 
                    
                }
                else
                {
                    retval = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return retval;
            }

            /// <summary>
            /// Lazy iterator that lists every way the node can match, starting from the results
            /// bound so far in currBs. Nothing runs until the caller enumerates. Each nested loop
            /// passes its current partial result into the next sub-matcher, so later properties are
            /// matched under the bindings of earlier ones.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var retval = currBs;
                // A node of any other type, or null, produces an empty sequence instead of a
                // failure result, since the iterator then ends without yielding.
                if (compound is InfPcMapDependency)
                {
                    InfPcMapDependency c = 
                        (InfPcMapDependency) compound;
                    
                    // The loops nest in the same property order as Match. If FromInstance had 2
                    // matches, ToInstance had 3 and the other two had 1 each, 2 × 1 × 3 × 1 = 6
                    // results would be yielded, in depth-first order.
                    foreach (var fromInstanceResult in FromInstancePropMatcher.MultiMatchCompound(c.FromInstance, retval, ctxt))
                    {
                        // retval is reassigned on each outer pass, so the inner sub-matchers
                        // always start from the current outer result and not from a value left
                        // over from an earlier inner pass.
                        retval = fromInstanceResult; 
                        
                        foreach (var fromInstanceTypeResult in FromInstanceTypePropMatcher.MultiMatchCompound(c.FromInstanceType, retval, ctxt))
                        {
                            retval = fromInstanceTypeResult; 
                            
                            foreach (var toInstanceResult in ToInstancePropMatcher.MultiMatchCompound(c.ToInstance, retval, ctxt))
                            {
                                retval = toInstanceResult; 
                                
                                foreach (var toInstanceTypeResult in ToInstanceTypePropMatcher.MultiMatchCompound(c.ToInstanceType, retval, ctxt))
                                {
                                    retval = toInstanceTypeResult; 
                                    
                                    // A result is yielded only after all four properties have
                                    // matched along this path; a sub-matcher that yields nothing
                                    // cuts off every deeper combination on that path.
                                    yield return retval; 
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the pattern for a map dependency node. With each sub-matcher writing X, this
            /// appends "(InfPcMapDependency _: ((@`_.FromInstance` :X)&amp;(@`_.FromInstanceType`
            /// :X)&amp;(@`_.ToInstance` :X)&amp;(@`_.ToInstanceType` :X)))", listing the properties
            /// in the order Match tests them.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcMapDependency _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.FromInstance` :"); 
                FromInstancePropMatcher.GenerateMatchinePattern(builder); 
                builder.Append(")");
                // The '&' separators sit between clauses only, so for four properties there are
                // three of them and none trails.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FromInstanceType` :"); 
                FromInstanceTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ToInstance` :"); 
                ToInstancePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ToInstanceType` :"); 
                ToInstanceTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the clause group, then the outer parenthesis.
                builder.Append(")");
                builder.Append(")");
            }

            
        }


        /// <summary>
        /// Matches an InfPcMapping node through three kinds of sub-matcher: a required one for
        /// Name, OptionMatcher values for the six properties that may be absent, and sequence
        /// matchers for the eight list properties. Match, MultiMatchCompound and
        /// GenerateMatchinePattern all walk them in the order of the fields.
        /// </summary>
        public class InfPcMappingMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Name is the only required scalar property, so it is matched directly with no
            /// presence check.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher; 
            /// <summary>
            /// The OptionMatcher fields carry both a Specified flag and an inner Matcher. Match and
            /// MultiMatchCompound read Specified to decide whether the node's property must be
            /// present, and run the inner Matcher only when it is.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher; 
            private Zenletia.Common.Tools.Matching.OptionMatcher ObjectVersionPropMatcher; 
            private Zenletia.Common.Tools.Matching.OptionMatcher IsValidPropMatcher; 
            private Zenletia.Common.Tools.Matching.OptionMatcher IsProfileMappingPropMatcher; 
            private Zenletia.Common.Tools.Matching.OptionMatcher VersionNumberPropMatcher; 
            private Zenletia.Common.Tools.Matching.OptionMatcher CrcValuePropMatcher; 
            /// <summary>
            /// Each sequence matcher is typed by its element type and is applied to the whole list
            /// property of the node.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcTransformation> TransformationsPropMatcher; 
            private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcInstanceElement> InstancesPropMatcher; 
            private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcConnector> ConnectorsPropMatcher; 
            private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcMapDependency> MapDependenciesPropMatcher; 
            private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcTargetLoadOrder> TargetLoadOrdersPropMatcher; 
            private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcErpInfo> ErpInfosPropMatcher; 
            private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher; 
            private Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcMappingVariable> MappingVariablesPropMatcher; 

            /// <summary>
            /// Stores the fifteen sub-matchers as given. The parameter order follows the field
            /// order, which is also the order in which properties are matched and printed.
            /// </summary>
            public InfPcMappingMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher ObjectVersionPropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher IsValidPropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher IsProfileMappingPropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher VersionNumberPropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher CrcValuePropMatcher,Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcTransformation> TransformationsPropMatcher,Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcInstanceElement> InstancesPropMatcher,Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcConnector> ConnectorsPropMatcher,Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcMapDependency> MapDependenciesPropMatcher,Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcTargetLoadOrder> TargetLoadOrdersPropMatcher,Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcErpInfo> ErpInfosPropMatcher,Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher,Zenletia.Common.Tools.Matching.ISeqMatcher<InfPcMappingVariable> MappingVariablesPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.ObjectVersionPropMatcher = ObjectVersionPropMatcher;
                this.IsValidPropMatcher = IsValidPropMatcher;
                this.IsProfileMappingPropMatcher = IsProfileMappingPropMatcher;
                this.VersionNumberPropMatcher = VersionNumberPropMatcher;
                this.CrcValuePropMatcher = CrcValuePropMatcher;
                this.TransformationsPropMatcher = TransformationsPropMatcher;
                this.InstancesPropMatcher = InstancesPropMatcher;
                this.ConnectorsPropMatcher = ConnectorsPropMatcher;
                this.MapDependenciesPropMatcher = MapDependenciesPropMatcher;
                this.TargetLoadOrdersPropMatcher = TargetLoadOrdersPropMatcher;
                this.ErpInfosPropMatcher = ErpInfosPropMatcher;
                this.MetadataExtensionsPropMatcher = MetadataExtensionsPropMatcher;
                this.MappingVariablesPropMatcher = MappingVariablesPropMatcher;
            }

            /// <summary>
            /// Returns a single combined result for the mapping, or the first failure met. Name
            /// comes first, then the six optional properties, then the eight list properties.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult retval;
                if (compound is InfPcMapping)
                {
                    InfPcMapping c = 
                        (InfPcMapping) compound;
                    // Starts from an empty success so that each later partial result can be
                    // combined into it.
                    retval = new Zenletia.Common.Tools.Matching.MatchResult(true); 
                    
                    IMatchResult partialResult;
                    partialResult = NamePropMatcher.MatchCompound(c.Name); 
                    // A failed name is returned as is, and none of the other fourteen properties
                    // is examined.
                    if (!partialResult.Success) return partialResult; 
                    retval = retval.Combine(partialResult); 
                    
                    // The optional property and its matcher must agree. Present with a specified
                    // matcher runs the inner matcher; absent with no matcher specified counts as
                    // success; either mismatch fails. For example, a mapping without a Description
                    // matched by an unspecified DescriptionPropMatcher passes this step, but the
                    // same mapping fails if the matcher is specified.
                    if (c.Description.HasValue && DescriptionPropMatcher.Specified) 
                    {
                        // Value is read only after HasValue has been checked, so the inner matcher
                        // never sees an absent property.
                        partialResult = DescriptionPropMatcher.Matcher.MatchCompound(c.Description.Value);
                    }
                    else if (!c.Description.HasValue && ! DescriptionPropMatcher.Specified)
                    {
                        // Absence that the matcher also leaves unspecified adds an empty success,
                        // so Combine below leaves the running result as it was.
                        partialResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        // A property present without a specified matcher, or specified but absent,
                        // fails the whole mapping at the check below.
                        partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!partialResult.Success) return partialResult; 
                    retval = retval.Combine(partialResult); 
                    
                    // The same presence rule as for Description, applied to ObjectVersion; the
                    // remaining optional properties follow the same shape.
                    if (c.ObjectVersion.HasValue && ObjectVersionPropMatcher.Specified) 
                    {
                        partialResult = ObjectVersionPropMatcher.Matcher.MatchCompound(c.ObjectVersion.Value);
                    }
                    else if (!c.ObjectVersion.HasValue && ! ObjectVersionPropMatcher.Specified)
                    {
                        partialResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!partialResult.Success) return partialResult; 
                    retval = retval.Combine(partialResult); 
                    
                    if (c.IsValid.HasValue && IsValidPropMatcher.Specified) 
                    {
                        partialResult = IsValidPropMatcher.Matcher.MatchCompound(c.IsValid.Value);
                    }
                    else if (!c.IsValid.HasValue && ! IsValidPropMatcher.Specified)
                    {
                        partialResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!partialResult.Success) return partialResult; 
                    retval = retval.Combine(partialResult); 
                    
                    if (c.IsProfileMapping.HasValue && IsProfileMappingPropMatcher.Specified) 
                    {
                        partialResult = IsProfileMappingPropMatcher.Matcher.MatchCompound(c.IsProfileMapping.Value);
                    }
                    else if (!c.IsProfileMapping.HasValue && ! IsProfileMappingPropMatcher.Specified)
                    {
                        partialResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!partialResult.Success) return partialResult; 
                    retval = retval.Combine(partialResult); 
                    
                    if (c.VersionNumber.HasValue && VersionNumberPropMatcher.Specified) 
                    {
                        partialResult = VersionNumberPropMatcher.Matcher.MatchCompound(c.VersionNumber.Value);
                    }
                    else if (!c.VersionNumber.HasValue && ! VersionNumberPropMatcher.Specified)
                    {
                        partialResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!partialResult.Success) return partialResult; 
                    retval = retval.Combine(partialResult); 
                    
                    if (c.CrcValue.HasValue && CrcValuePropMatcher.Specified) 
                    {
                        partialResult = CrcValuePropMatcher.Matcher.MatchCompound(c.CrcValue.Value);
                    }
                    else if (!c.CrcValue.HasValue && ! CrcValuePropMatcher.Specified)
                    {
                        partialResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
                    }
                    else
                    {
                        partialResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                    }
                    if (!partialResult.Success) return partialResult; 
                    retval = retval.Combine(partialResult); 
                    
                    // The list properties are matched by their sequence matchers, each called with
                    // 0 and the node's whole list, and the first failing list ends the match.
                    partialResult = TransformationsPropMatcher.Match(0, c.Transformations); 
                    if (!partialResult.Success) return partialResult; 
                    retval = retval.Combine(partialResult); 
                    
                    partialResult = InstancesPropMatcher.Match(0, c.Instances); 
                    if (!partialResult.Success) return partialResult; 
                    retval = retval.Combine(partialResult); 
                    
                    partialResult = ConnectorsPropMatcher.Match(0, c.Connectors); 
                    if (!partialResult.Success) return partialResult; 
                    retval = retval.Combine(partialResult); 
                    
                    partialResult = MapDependenciesPropMatcher.Match(0, c.MapDependencies); 
                    if (!partialResult.Success) return partialResult; 
                    retval = retval.Combine(partialResult); 
                    
                    partialResult = TargetLoadOrdersPropMatcher.Match(0, c.TargetLoadOrders); 
                    if (!partialResult.Success) return partialResult; 
                    retval = retval.Combine(partialResult); 
                    
                    partialResult = ErpInfosPropMatcher.Match(0, c.ErpInfos); 
                    if (!partialResult.Success) return partialResult; 
                    retval = retval.Combine(partialResult); 
                    
                    partialResult = MetadataExtensionsPropMatcher.Match(0, c.MetadataExtensions); 
                    if (!partialResult.Success) return partialResult; 
                    retval = retval.Combine(partialResult); 
                    
                    partialResult = MappingVariablesPropMatcher.Match(0, c.MappingVariables); 
                    if (!partialResult.Success) return partialResult; 
                    // After the last list property, retval holds the fold of all fifteen partial
                    // results.
                    retval = retval.Combine(partialResult); 
                    
                }
                else
                {
                    // Any compound that is not an InfPcMapping, null included, fails without any
                    // sub-matcher being called.
                    retval = Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                return retval;
            }

            /// <summary>
            /// Lazy iterator over every way the mapping can match, starting from currBs. It nests
            /// one loop per property in the same order as Match, so the number of yielded results
            /// is the product of the counts that each sub-matcher yields along each path.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var retval = currBs;
                if (compound is InfPcMapping)
                {
                    InfPcMapping c = 
                        (InfPcMapping) compound;
                    
                    // The name loop is the outermost one; each name result becomes the input for
                    // all of the deeper properties.
                    foreach (var nameResult in NamePropMatcher.MultiMatchCompound(c.Name, retval, ctxt))
                    {
                        retval = nameResult; 
                        
                        // subSeq holds the alternatives for Description, so that the present and
                        // absent cases can feed the same loop below.
                        IEnumerable<IMatchResult> subSeq;
                        // The presence test depends only on the node and the matcher, not on
                        // retval, so it comes out the same on every name result.
                        if (c.Description.HasValue && DescriptionPropMatcher.Specified)
                        {
                            subSeq = DescriptionPropMatcher.Matcher.MultiMatchCompound(c.Description.Value, retval, ctxt);
                        }
                        else if (!c.Description.HasValue && ! DescriptionPropMatcher.Specified)
                        {
                            // When the property is absent and no matcher is specified, the current
                            // result is wrapped as a one-element sequence so that the next loop
                            // still runs once and carries it forward unchanged.
                            subSeq = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(retval);
                        }
                        else
                        {
                            // Leaving the name loop ends the iterator, since nothing follows that
                            // loop. The presence test is the same on every pass, so a mismatch is
                            // met on the first name result and the sequence ends empty.
                            break;
                        }
                        
                        foreach (var descriptionResult in subSeq)
                        {
                            retval = descriptionResult; 
                            
                            IEnumerable<IMatchResult> subSeq2;
                            if (c.ObjectVersion.HasValue && ObjectVersionPropMatcher.Specified)
                            {
                                subSeq2 = ObjectVersionPropMatcher.Matcher.MultiMatchCompound(c.ObjectVersion.Value, retval, ctxt);
                            }
                            else if (!c.ObjectVersion.HasValue && ! ObjectVersionPropMatcher.Specified)
                            {
                                subSeq2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(retval);
                            }
                            else
                            {
                                // A presence mismatch ends the whole iterator. As with
                                // Description, it is found on the first pass through this level,
                                // before anything has been yielded.
                                yield break;
                            }
                            
                            // Each ObjectVersion alternative restarts the deeper loops from its
                            // own result.
                            foreach (var objectVersionResult in subSeq2)
                            {
                                retval = objectVersionResult; 
                                
                                IEnumerable<IMatchResult> subSeq3;
                                if (c.IsValid.HasValue && IsValidPropMatcher.Specified)
                                {
                                    subSeq3 = IsValidPropMatcher.Matcher.MultiMatchCompound(c.IsValid.Value, retval, ctxt);
                                }
                                else if (!c.IsValid.HasValue && ! IsValidPropMatcher.Specified)
                                {
                                    subSeq3 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(retval);
                                }
                                else
                                {
                                    yield break;
                                }
                                
                                foreach (var isValidResult in subSeq3)
                                {
                                    retval = isValidResult; 
                                    
                                    IEnumerable<IMatchResult> subSeq4;
                                    // The IsProfileMapping check follows the same three-way rule;
                                    // VersionNumber and CrcValue below do too.
                                    if (c.IsProfileMapping.HasValue && IsProfileMappingPropMatcher.Specified)
                                    {
                                        subSeq4 = IsProfileMappingPropMatcher.Matcher.MultiMatchCompound(c.IsProfileMapping.Value, retval, ctxt);
                                    }
                                    else if (!c.IsProfileMapping.HasValue && ! IsProfileMappingPropMatcher.Specified)
                                    {
                                        subSeq4 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(retval);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    
                                    foreach (var isProfileMappingResult in subSeq4)
                                    {
                                        retval = isProfileMappingResult; 
                                        
                                        IEnumerable<IMatchResult> subSeq5;
                                        if (c.VersionNumber.HasValue && VersionNumberPropMatcher.Specified)
                                        {
                                            subSeq5 = VersionNumberPropMatcher.Matcher.MultiMatchCompound(c.VersionNumber.Value, retval, ctxt);
                                        }
                                        else if (!c.VersionNumber.HasValue && ! VersionNumberPropMatcher.Specified)
                                        {
                                            subSeq5 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(retval);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        
                                        foreach (var versionNumberResult in subSeq5)
                                        {
                                            retval = versionNumberResult; 
                                            
                                            IEnumerable<IMatchResult> subSeq6;
                                            if (c.CrcValue.HasValue && CrcValuePropMatcher.Specified)
                                            {
                                                subSeq6 = CrcValuePropMatcher.Matcher.MultiMatchCompound(c.CrcValue.Value, retval, ctxt);
                                            }
                                            else if (!c.CrcValue.HasValue && ! CrcValuePropMatcher.Specified)
                                            {
                                                subSeq6 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(retval);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                            
                                            // The CrcValue loop is the last optional property;
                                            // below it only the eight list properties remain.
                                            foreach (var crcValueResult in subSeq6)
                                            {
                                                retval = crcValueResult; 
                                                
                                                // The list properties are matched with each sequence
                                                // matcher's MultiMatch, starting at 0 with the
                                                // result reached so far, so a list that can be
                                                // matched in several ways multiplies the yielded
                                                // combinations.
                                                foreach (var transformationsResult in TransformationsPropMatcher.MultiMatch(0, c.Transformations, retval, ctxt))
                                                {
                                                    retval = transformationsResult; 
                                                    
                                                    foreach (var instancesResult in InstancesPropMatcher.MultiMatch(0, c.Instances, retval, ctxt))
                                                    {
                                                        retval = instancesResult; 
                                                        
                                                        foreach (var connectorsResult in ConnectorsPropMatcher.MultiMatch(0, c.Connectors, retval, ctxt))
                                                        {
                                                            retval = connectorsResult; 
                                                            
                                                            // MapDependencies elements are InfPcMapDependency
                                                            // nodes, so the sequence matcher here may hand them
                                                            // to an InfPcMapDependencyMatcher like the one
                                                            // above.
                                                            foreach (var mapDependenciesResult in MapDependenciesPropMatcher.MultiMatch(0, c.MapDependencies, retval, ctxt))
                                                            {
                                                                retval = mapDependenciesResult; 
                                                                
                                                                foreach (var targetLoadOrdersResult in TargetLoadOrdersPropMatcher.MultiMatch(0, c.TargetLoadOrders, retval, ctxt))
                                                                {
                                                                    retval = targetLoadOrdersResult; 
                                                                    
                                                                    foreach (var erpInfosResult in ErpInfosPropMatcher.MultiMatch(0, c.ErpInfos, retval, ctxt))
                                                                    {
                                                                        retval = erpInfosResult; 
                                                                        
                                                                        foreach (var metadataExtensionsResult in MetadataExtensionsPropMatcher.MultiMatch(0, c.MetadataExtensions, retval, ctxt))
                                                                        {
                                                                            retval = metadataExtensionsResult; 
                                                                            
                                                                            // MappingVariables is the innermost loop; every
                                                                            // result it produces has passed all fifteen
                                                                            // properties.
                                                                            foreach (var mappingVariablesResult in MappingVariablesPropMatcher.MultiMatch(0, c.MappingVariables, retval, ctxt))
                                                                            {
                                                                                retval = mappingVariablesResult; 
                                                                                
                                                                                // A result is yielded only when every property has
                                                                                // matched along the current path.
                                                                                yield return retval; 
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
            /// Writes the pattern for a mapping node, with one '&amp;'-joined clause for each of
            /// the fifteen properties, in the order of the fields. Optional and sequence matchers
            /// append their own text here, just as the required Name matcher does.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                builder.Append("InfPcMapping _");
                builder.Append(": (");
                builder.Append("(");
                // As in the other patterns, each clause is labelled with the property path under
                // the node name `_`.
                builder.Append("@`_.Name` :"); 
                NamePropMatcher.GenerateMatchinePattern(builder); 
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                // The OptionMatcher writes its own text here, so an unspecified option still gets
                // a clause in the pattern.
                builder.Append("@`_.Description` :"); 
                DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ObjectVersion` :"); 
                ObjectVersionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IsValid` :"); 
                IsValidPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.IsProfileMapping` :"); 
                IsProfileMappingPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.VersionNumber` :"); 
                VersionNumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.CrcValue` :"); 
                CrcValuePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                // The list properties begin here; each sequence matcher appends its text inside
                // the clause parentheses.
                builder.Append("@`_.Transformations` :"); 
                TransformationsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Instances` :"); 
                InstancesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Connectors` :"); 
                ConnectorsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MapDependencies` :"); 
                MapDependenciesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.TargetLoadOrders` :"); 
                TargetLoadOrdersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ErpInfos` :"); 
                ErpInfosPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MetadataExtensions` :"); 
                MetadataExtensionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MappingVariables` :"); 
                MappingVariablesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the group of fifteen clauses, then the outer parenthesis.
                builder.Append(")");
                builder.Append(")");
            }

            
        }


        public partial class InfPcMappingVariableMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Name, DataType and Precision are required sub-matchers; the other seven are
            /// OptionMatcher values, which follow the present-or-absent rule used for mappings.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher; 
            private Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher; 
            private Zenletia.Common.Tools.Matching.IMatcher PrecisionPropMatcher; 
            /// <summary>
            /// Description, Scale, DefaultValue, AggFunction, UserDefined, IsParam and
            /// IsExpressionVariable may each be absent from a mapping variable, and a matcher for
            /// them has to say through Specified whether it expects the property.
            /// </summary>
            private Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher; 
            private Zenletia.Common.Tools.Matching.OptionMatcher ScalePropMatcher; 
            private Zenletia.Common.Tools.Matching.OptionMatcher DefaultValuePropMatcher; 
            private Zenletia.Common.Tools.Matching.OptionMatcher AggFunctionPropMatcher; 
            private Zenletia.Common.Tools.Matching.OptionMatcher UserDefinedPropMatcher; 
            private Zenletia.Common.Tools.Matching.OptionMatcher IsParamPropMatcher; 
            private Zenletia.Common.Tools.Matching.OptionMatcher IsExpressionVariablePropMatcher; 

            /// <summary>
            /// Stores the ten sub-matchers as given, required ones first and then the optional
            /// ones, in the same order as the fields.
            /// </summary>
            public InfPcMappingVariableMatcher(Zenletia.Common.Tools.Matching.IMatcher NamePropMatcher,Zenletia.Common.Tools.Matching.IMatcher DataTypePropMatcher,Zenletia.Common.Tools.Matching.IMatcher PrecisionPropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher DescriptionPropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher ScalePropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher DefaultValuePropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher AggFunctionPropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher UserDefinedPropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher IsParamPropMatcher,Zenletia.Common.Tools.Matching.OptionMatcher IsExpressionVariablePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.DataTypePropMatcher = DataTypePropMatcher;
                this.PrecisionPropMatcher = PrecisionPropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.ScalePropMatcher = ScalePropMatcher;
                this.DefaultValuePropMatcher = DefaultValuePropMatcher;
                this.AggFunctionPropMatcher = AggFunctionPropMatcher;
                this.UserDefinedPropMatcher = UserDefinedPropMatcher;
                this.IsParamPropMatcher = IsParamPropMatcher;
                this.IsExpressionVariablePropMatcher = IsExpressionVariablePropMatcher;
            }
        }
    }
}
