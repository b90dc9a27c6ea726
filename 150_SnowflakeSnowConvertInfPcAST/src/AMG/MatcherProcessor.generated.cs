/*
 * Builds pattern matchers over an InfPc syntax tree, where each node kind has a matcher type that
 * first tests a node's type and then its properties one after another. The constructor fills a
 * table that maps node-kind constants to preparation functions, so a caller holding a node kind
 * can look up the function that turns a compound pattern and a prepare context into an IMatcher.
 * Each matcher has three operations. Match returns one result and stops at the first failing
 * property. MultiMatchCompound yields every way the properties can match, passing the accumulated
 * result from one property to the next. GenerateMatchinePattern writes the matcher back out as
 * pattern text.
 */
using Zenletia.Common.Tools.Matching;
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using System.Text;

namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// The factory is created with each processor and exposed as a public field, so every
        /// caller holding this processor works with the same factory instance.
        /// </summary>
        public ASTMatcherFactory Factory = new ASTMatcherFactory();

        public MatcherProcessor()
        {
            // The table is an array indexed directly by the InfPcConstants values, so each
            // constant used below must be smaller than 89, or the constructor throws
            // IndexOutOfRangeException; an index that gets no assignment holds null.
            functions = new Func<ICompound, IPrepareContext, IMatcher>[89];
            // Each entry is a plain assignment, so if two constants shared a value, the later
            // assignment would replace the earlier function.
            functions[InfPcConstants.Attribute] = PrepareAttributeMatcher;
            functions[InfPcConstants.Config] = PrepareConfigMatcher;
            functions[InfPcConstants.ConfigReference] = PrepareConfigReferenceMatcher;
            functions[InfPcConstants.ConnectionReference] = PrepareConnectionReferenceMatcher;
            functions[InfPcConstants.Connector] = PrepareConnectorMatcher;
            functions[InfPcConstants.ConWfRunInfo] = PrepareConWfRunInfoMatcher;
            functions[InfPcConstants.Custom] = PrepareCustomMatcher;
            functions[InfPcConstants.DailyFrequency] = PrepareDailyFrequencyMatcher;
            functions[InfPcConstants.EndOptions] = PrepareEndOptionsMatcher;
            functions[InfPcConstants.ErpSrcInfo] = PrepareErpSrcInfoMatcher;
            functions[InfPcConstants.ExprMacro] = PrepareExprMacroMatcher;
            functions[InfPcConstants.FieldDependency] = PrepareFieldDependencyMatcher;
            functions[InfPcConstants.Filter] = PrepareFilterMatcher;
            functions[InfPcConstants.FlatFile] = PrepareFlatFileMatcher;
            functions[InfPcConstants.Folder] = PrepareFolderMatcher;
            functions[InfPcConstants.Group] = PrepareGroupMatcher;
            functions[InfPcConstants.HashKey] = PrepareHashKeyMatcher;
            functions[InfPcConstants.InitProp] = PrepareInitPropMatcher;
            functions[InfPcConstants.InstanceElement] = PrepareInstanceElementMatcher;
            functions[InfPcConstants.KeyRange] = PrepareKeyRangeMatcher;
            functions[InfPcConstants.Literal] = PrepareLiteralMatcher;
            functions[InfPcConstants.MacroArgument] = PrepareMacroArgumentMatcher;
            functions[InfPcConstants.MapDependency] = PrepareMapDependencyMatcher;
            functions[InfPcConstants.Mapping] = PrepareMappingMatcher;
            functions[InfPcConstants.MappingVariable] = PrepareMappingVariableMatcher;
            functions[InfPcConstants.Mapplet] = PrepareMappletMatcher;
            functions[InfPcConstants.MetadataExtension] = PrepareMetadataExtensionMatcher;
            functions[InfPcConstants.NamedElement] = PrepareNamedElementMatcher;
            functions[InfPcConstants.NameValuePair] = PrepareNameValuePairMatcher;
            functions[InfPcConstants.Partition] = PreparePartitionMatcher;
            functions[InfPcConstants.Powrmart] = PreparePowrmartMatcher;
            functions[InfPcConstants.Recurring] = PrepareRecurringMatcher;
            functions[InfPcConstants.Repeat] = PrepareRepeatMatcher;
            functions[InfPcConstants.Repository] = PrepareRepositoryMatcher;
            functions[InfPcConstants.ResourceReference] = PrepareResourceReferenceMatcher;
            functions[InfPcConstants.ScheduleInfo] = PrepareScheduleInfoMatcher;
            functions[InfPcConstants.ScheduleOptions] = PrepareScheduleOptionsMatcher;
            functions[InfPcConstants.Scheduler] = PrepareSchedulerMatcher;
            functions[InfPcConstants.SeblJoin] = PrepareSeblJoinMatcher;
            functions[InfPcConstants.SeblLink] = PrepareSeblLinkMatcher;
            functions[InfPcConstants.SeblMvLink] = PrepareSeblMvLinkMatcher;
            functions[InfPcConstants.SeblMvLinkRel] = PrepareSeblMvLinkRelMatcher;
            functions[InfPcConstants.SeblSrcInfo] = PrepareSeblSrcInfoMatcher;
            functions[InfPcConstants.Session] = PrepareSessionMatcher;
            functions[InfPcConstants.SessionComponent] = PrepareSessionComponentMatcher;
            functions[InfPcConstants.SessionExtension] = PrepareSessionExtensionMatcher;
            functions[InfPcConstants.SessTransformationGroup] = PrepareSessTransformationGroupMatcher;
            functions[InfPcConstants.SessTransformationInst] = PrepareSessTransformationInstMatcher;
            functions[InfPcConstants.Shortcut] = PrepareShortcutMatcher;
            functions[InfPcConstants.SourceElement] = PrepareSourceElementMatcher;
            functions[InfPcConstants.SourceField] = PrepareSourceFieldMatcher;
            functions[InfPcConstants.StartOptions] = PrepareStartOptionsMatcher;
            functions[InfPcConstants.Target] = PrepareTargetMatcher;
            functions[InfPcConstants.TargetField] = PrepareTargetFieldMatcher;
            functions[InfPcConstants.TargetIndex] = PrepareTargetIndexMatcher;
            functions[InfPcConstants.TargetLoadOrder] = PrepareTargetLoadOrderMatcher;
            functions[InfPcConstants.Task] = PrepareTaskMatcher;
            functions[InfPcConstants.TaskInstance] = PrepareTaskInstanceMatcher;
            functions[InfPcConstants.Timer] = PrepareTimerMatcher;
            functions[InfPcConstants.Transformation] = PrepareTransformationMatcher;
            functions[InfPcConstants.TransformField] = PrepareTransformFieldMatcher;
            functions[InfPcConstants.TransformFieldAttrDef] = PrepareTransformFieldAttrDefMatcher;
            functions[InfPcConstants.TransformResourceRef] = PrepareTransformResourceRefMatcher;
            functions[InfPcConstants.ValuePair] = PrepareValuePairMatcher;
            functions[InfPcConstants.Workflow] = PrepareWorkflowMatcher;
            functions[InfPcConstants.WorkflowEvent] = PrepareWorkflowEventMatcher;
            functions[InfPcConstants.WorkflowLink] = PrepareWorkflowLinkMatcher;
            functions[InfPcConstants.WorkflowVariable] = PrepareWorkflowVariableMatcher;
            functions[InfPcConstants.Worklet] = PrepareWorkletMatcher;
            functions[InfPcConstants.XmlInfo] = PrepareXmlInfoMatcher;
            functions[InfPcConstants.XmlText] = PrepareXmlTextMatcher;

            // The ERP and SAP entries go into the same table under the same size limit as the
            // entries above.
            functions[InfPcConstants.ErpInfo] = PrepareErpInfoMatcher;
            functions[InfPcConstants.SapCodeBlock] = PrepareSapCodeBlockMatcher;
            functions[InfPcConstants.SapFuncInstanceParam] = PrepareSapFuncInstanceParamMatcher;
            functions[InfPcConstants.SapFuncInstanceParamFld] = PrepareSapFuncInstanceParamFldMatcher;
            functions[InfPcConstants.SapFuncParam] = PrepareSapFuncParamMatcher;
            functions[InfPcConstants.SapFunction] = PrepareSapFunctionMatcher;
            functions[InfPcConstants.SapFunctionInstance] = PrepareSapFunctionInstanceMatcher;
            functions[InfPcConstants.SapOutputPort] = PrepareSapOutputPortMatcher;
            functions[InfPcConstants.SapProgram] = PrepareSapProgramMatcher;
            functions[InfPcConstants.SapProgramFlowObject] = PrepareSapProgramFlowObjectMatcher;
            functions[InfPcConstants.SapStructure] = PrepareSapStructureMatcher;
            functions[InfPcConstants.SapStructureField] = PrepareSapStructureFieldMatcher;
            functions[InfPcConstants.SapTableInstanceParam] = PrepareSapTableInstanceParamMatcher;
            functions[InfPcConstants.SapTableParam] = PrepareSapTableParamMatcher;
            functions[InfPcConstants.SapVariable] = PrepareSapVariableMatcher;
        }

        /// <summary>
        /// Matches an InfPcAttribute node. Name and Value are required properties, each checked by
        /// its own matcher. PartitionName is optional and is checked through an OptionMatcher,
        /// which records whether the pattern specified it.
        /// </summary>
        public class InfPcAttributeMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Name and Value always hold something to match. PartitionName may be absent on the
            /// node (HasValue) and may be left out of the pattern (Specified), and the two flags
            /// are compared before any matching.
            /// </summary>
            private IMatcher NamePropMatcher;
            private IMatcher ValuePropMatcher;
            private OptionMatcher PartitionNamePropMatcher;

            public InfPcAttributeMatcher(
                IMatcher NamePropMatcher,
                IMatcher ValuePropMatcher,
                OptionMatcher PartitionNamePropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.ValuePropMatcher = ValuePropMatcher;
                this.PartitionNamePropMatcher = PartitionNamePropMatcher;
            }

            /// <summary>
            /// Returns MatchResult.Fail for any compound that is not an InfPcAttribute. Otherwise
            /// it starts from a successful result and combines the result of each property in the
            /// order Name, Value, PartitionName.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                IMatchResult result;
                if( compound is InfPcAttribute)
                {
                    var typedCompound = ((InfPcAttribute)compound);
                    result = new MatchResult(true);
                    // A failing property returns its own result at once, so later properties are
                    // never tried and nothing is combined with the failure.
                    var _tmp_0 = NamePropMatcher.MatchCompound((ICompound)typedCompound.Name);
                    if(!_tmp_0.Success)
                    {
                        return _tmp_0;
                    }
                    // Combine merges the property's result into the running result, which keeps
                    // what earlier properties contributed.
                    result = result.Combine(_tmp_0);
                    var _tmp_1 = ValuePropMatcher.MatchCompound((ICompound)typedCompound.Value);
                    if(!_tmp_1.Success)
                    {
                        return _tmp_1;
                    }
                    result = result.Combine(_tmp_1);
                    IMatchResult _tmp_2;
                    // The optional property matches only when node and pattern agree on presence.
                    // If PartitionName is present and specified, the inner matcher runs on the
                    // value. If it is absent and not specified, the step succeeds. If it is
                    // present but not specified, or absent but specified, the step fails.
                    if((typedCompound.PartitionName.HasValue && PartitionNamePropMatcher.Specified))
                    {
                        _tmp_2 = PartitionNamePropMatcher.Matcher.MatchCompound(typedCompound.PartitionName.Value);
                    }
                    else if(!(typedCompound.PartitionName.HasValue || PartitionNamePropMatcher.Specified))
                    {
                        _tmp_2 = new MatchResult(true);
                    }
                    else
                    {
                        _tmp_2 = MatchResult.Fail;
                    }
                    if(!_tmp_2.Success)
                    {
                        return _tmp_2;
                    }
                    result = result.Combine(_tmp_2);
                }
                else
                {
                    result = MatchResult.Fail;
                }
                return result;
            }

            /// <summary>
            /// Enumerates every successful match instead of only the first, starting from the state
            /// passed in as currBs. A compound of any other type yields nothing.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                var result = currBs;
                if( compound is InfPcAttribute)
                {
                    var typedCompound = ((InfPcAttribute)compound);
                    // Nesting the loops feeds each Name alternative into the Value matcher. For
                    // example, if Name yields 2 results and Value yields 3 for each of them, up to
                    // 6 results reach the PartitionName step.
                    foreach(var _tmp_3 in NamePropMatcher.MultiMatchCompound((ICompound)typedCompound.Name, result, ctxt))
                    {
                        // result is reassigned on each pass, so the value passed inward is always
                        // the current alternative from the enclosing loop.
                        result = _tmp_3;
                        foreach(var _tmp_4 in ValuePropMatcher.MultiMatchCompound((ICompound)typedCompound.Value, result, ctxt))
                        {
                            result = _tmp_4;
                            System.Collections.Generic.IEnumerable<IMatchResult> _tmp_5;
                            // Uses the same presence rule as Match. When neither side has the
                            // option, the current result is passed through as a one-element
                            // sequence, so the combination from Name and Value is still yielded.
                            if((typedCompound.PartitionName.HasValue && PartitionNamePropMatcher.Specified))
                            {
                                _tmp_5 = PartitionNamePropMatcher.Matcher.MultiMatchCompound(typedCompound.PartitionName.Value, result, ctxt);
                            }
                            else if(!(typedCompound.PartitionName.HasValue || PartitionNamePropMatcher.Specified))
                            {
                                _tmp_5 = MatchResult.SingleElementSequence(result);
                            }
                            else
                            {
                                // The presence mismatch depends only on the node and the pattern,
                                // not on which Name or Value alternative is current. Ending the
                                // whole enumeration here therefore drops no result that a later
                                // alternative could have produced.
                                yield break;
                            }
                            foreach(var _tmp_6 in _tmp_5)
                            {
                                result = _tmp_6;
                                yield return result;
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the matcher as pattern text: each property appears as "@`_.Prop` :" followed
            /// by its sub-pattern, and the properties are joined by "&amp;". With sub-patterns A, B
            /// and C, the output is "(InfPcAttribute _: ((@`_.Name` :A)&amp;(@`_.Value`
            /// :B)&amp;(@`_.PartitionName` :C)))".
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                builder.Append("(");
                    builder.Append("InfPcAttribute _");
                    builder.Append(": (");
                    builder.Append("(");builder.Append("@`_.Name` :"); NamePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                    builder.Append("&");
                    builder.Append("(");builder.Append("@`_.Value` :"); ValuePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                    builder.Append("&");
                    // The OptionMatcher writes its own pattern text here, with no HasValue or
                    // Specified check, unlike in the two matching methods.
                    builder.Append("(");builder.Append("@`_.PartitionName` :"); PartitionNamePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
                    builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class InfPcConfigMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// An InfPcConfig pattern has a required Name, three optional properties (Description,
            /// IsDefault and VersionNumber), each held in an OptionMatcher, and an Attributes list
            /// whose InfPcAttribute elements are matched through a sequence matcher.
            /// </summary>
            private IMatcher NamePropMatcher;
            private OptionMatcher DescriptionPropMatcher;
            private OptionMatcher IsDefaultPropMatcher;
            private OptionMatcher VersionNumberPropMatcher;
            /// <summary>
            /// ISeqMatcher is typed to InfPcAttribute, so its sequence matching works on elements
            /// of the same node kind that InfPcAttributeMatcher handles.
            /// </summary>
            private ISeqMatcher<InfPcAttribute> AttributesPropMatcher;
            public InfPcConfigMatcher(
                IMatcher NamePropMatcher,
                OptionMatcher DescriptionPropMatcher,
                OptionMatcher IsDefaultPropMatcher,
                OptionMatcher VersionNumberPropMatcher,
                ISeqMatcher<InfPcAttribute> AttributesPropMatcher)
            {
                // The constructor stores each matcher as given, with no null check, in the same
                // order as its parameters.
                this.NamePropMatcher = NamePropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.IsDefaultPropMatcher = IsDefaultPropMatcher;
                this.VersionNumberPropMatcher = VersionNumberPropMatcher;
                this.AttributesPropMatcher = AttributesPropMatcher;
            }
        }
    }
}
