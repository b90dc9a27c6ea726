/*
 * Turns InfPc AST nodes into matcher trees, with one method per node kind. Each method casts the
 * incoming compound to its concrete node type and converts every child field into a sub-matcher.
 * It then hands those sub-matchers, by position, to the matching Factory.Create…Matcher call.
 * Required fields go straight through PrepareTypeMatcher, optional fields are wrapped by
 * PrepareOptionTypeMatcher, and child lists go through PrepareCompoundSequenceTypeMatcher. The
 * same IPrepareContext is passed into every nested call, and C# evaluates the arguments left to
 * right, so the children of one node are prepared against the shared context in declaration order.
 * Each method is virtual, so a subclass can replace the preparation of one node kind while the
 * others stay as they are.
 */
using global::System;
using global::System.Linq;
using global::System.Collections.Generic;
using global::System.Collections.Immutable;
using global::Zenletia.Common.AST;
using global::Zenletia.Common.Tools.Matching;
namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        /// <summary>
        /// Builds the timer matcher from one required field and two optional ones. The cast demands
        /// an InfPcTimer, so any other compound throws InvalidCastException before any sub-matcher
        /// is prepared. Worked trace: a timer with StartOptions set and Recurring absent yields the
        /// arguments PrepareTypeMatcher(TimerType), PrepareOptionTypeMatcher(true, matcher for
        /// StartOptions) and PrepareOptionTypeMatcher(true, null).
        /// </summary>
        public virtual IMatcher PrepareTimerMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var x = (InfPcTimer)xP;
            // The optional slots never skip a factory argument. When HasValue is false, the inner
            // matcher is default(IMatcher), which is null for an interface, and that null still
            // goes through PrepareOptionTypeMatcher. Every call therefore passes the same number
            // of arguments, whatever fields are present.
            return Factory.CreateInfPcTimerMatcher(PrepareTypeMatcher(x.TimerType, ctxt),
                PrepareOptionTypeMatcher(true, x.StartOptions.HasValue ? PrepareTypeMatcher(x.StartOptions.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.Recurring.HasValue ? PrepareTypeMatcher(x.Recurring.Value, ctxt) : default(IMatcher)));
        }


        /// <summary>
        /// Passes 25 arguments: Name and Type as required matchers, 13 optional scalars, 8
        /// sequences, the optional FlatFile, and finally ExprMacroDependencies. FlatFile sits
        /// between two sequences, so the arguments are not grouped by kind. Adding or moving a
        /// field must follow the factory's parameter order exactly, or the matchers land in the
        /// wrong slots.
        /// </summary>
        public virtual IMatcher PrepareTransformationMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            // A null node fails here or at the first member access, so no partial matcher is ever
            // returned.
            var x = (InfPcTransformation)xP;
            return Factory.CreateInfPcTransformationMatcher(PrepareTypeMatcher(x.Name, ctxt),
                PrepareTypeMatcher(x.Type, ctxt),
                PrepareOptionTypeMatcher(true, x.Description.HasValue ? PrepareTypeMatcher(x.Description.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.ObjectVersion.HasValue ? PrepareTypeMatcher(x.ObjectVersion.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.Reusable.HasValue ? PrepareTypeMatcher(x.Reusable.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.IsVsamNormalizer.HasValue ? PrepareTypeMatcher(x.IsVsamNormalizer.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.RefSourceName.HasValue ? PrepareTypeMatcher(x.RefSourceName.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.RefDbdName.HasValue ? PrepareTypeMatcher(x.RefDbdName.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.TemplateId.HasValue ? PrepareTypeMatcher(x.TemplateId.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.TemplateName.HasValue ? PrepareTypeMatcher(x.TemplateName.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.Parent.HasValue ? PrepareTypeMatcher(x.Parent.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.ParentType.HasValue ? PrepareTypeMatcher(x.ParentType.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.VersionNumber.HasValue ? PrepareTypeMatcher(x.VersionNumber.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.ComponentVersion.HasValue ? PrepareTypeMatcher(x.ComponentVersion.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.CrcValue.HasValue ? PrepareTypeMatcher(x.CrcValue.Value, ctxt) : default(IMatcher)),
                PrepareCompoundSequenceTypeMatcher(x.Groups, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.SourceFields, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.TransformFields, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.TableAttributes, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.InitProps, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.MetadataExtensions, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.TransformFieldAttrDefs, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.FieldDependencies, ctxt),
                PrepareOptionTypeMatcher(true, x.FlatFile.HasValue ? PrepareTypeMatcher(x.FlatFile.Value, ctxt) : default(IMatcher)),
                PrepareCompoundSequenceTypeMatcher(x.ExprMacroDependencies, ctxt)
                );
        }


        /// <summary>
        /// Passes 25 arguments: four required fields, 20 optional ones, and the TransformFieldAttrs
        /// sequence last. Precision is required while Scale is optional, so a field node with no
        /// scale still gets a Scale slot, holding an option wrapper around null.
        /// </summary>
        public virtual IMatcher PrepareTransformFieldMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            // The cast fixes which properties exist. Renaming one on the node type breaks this
            // method at compile time rather than at match time.
            var x = (InfPcTransformField)xP;
            return Factory.CreateInfPcTransformFieldMatcher(PrepareTypeMatcher(x.Name, ctxt),
                PrepareTypeMatcher(x.DataType, ctxt),
                PrepareTypeMatcher(x.PortType, ctxt),
                PrepareTypeMatcher(x.Precision, ctxt),
                PrepareOptionTypeMatcher(true, x.Description.HasValue ? PrepareTypeMatcher(x.Description.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.Scale.HasValue ? PrepareTypeMatcher(x.Scale.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.PictureText.HasValue ? PrepareTypeMatcher(x.PictureText.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.DefaultValue.HasValue ? PrepareTypeMatcher(x.DefaultValue.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.Expression.HasValue ? PrepareTypeMatcher(x.Expression.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.ExpressionType.HasValue ? PrepareTypeMatcher(x.ExpressionType.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.ExpressionDescription.HasValue ? PrepareTypeMatcher(x.ExpressionDescription.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.FieldNumber.HasValue ? PrepareTypeMatcher(x.FieldNumber.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.RefSourceField.HasValue ? PrepareTypeMatcher(x.RefSourceField.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.MappletGroup.HasValue ? PrepareTypeMatcher(x.MappletGroup.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.RefField.HasValue ? PrepareTypeMatcher(x.RefField.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.RefTransformation.HasValue ? PrepareTypeMatcher(x.RefTransformation.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.RefInstanceType.HasValue ? PrepareTypeMatcher(x.RefInstanceType.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.SequenceGeneratorValue.HasValue ? PrepareTypeMatcher(x.SequenceGeneratorValue.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.Group.HasValue ? PrepareTypeMatcher(x.Group.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.OutputGroup.HasValue ? PrepareTypeMatcher(x.OutputGroup.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.IsSortKey.HasValue ? PrepareTypeMatcher(x.IsSortKey.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.SortDirection.HasValue ? PrepareTypeMatcher(x.SortDirection.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.IgnoreNullInputs.HasValue ? PrepareTypeMatcher(x.IgnoreNullInputs.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.IgnoreInCompare.HasValue ? PrepareTypeMatcher(x.IgnoreInCompare.Value, ctxt) : default(IMatcher)),
                PrepareCompoundSequenceTypeMatcher(x.TransformFieldAttrs, ctxt)
                );
        }


        /// <summary>
        /// Uses only scalar fields: Name, Type, DataType and Order are always prepared, while
        /// Description and DefaultValue are wrapped as options. Example: an attribute definition
        /// with a description but no default gives a real inner matcher in the fifth argument and
        /// null inside the sixth.
        /// </summary>
        public virtual IMatcher PrepareTransformFieldAttrDefMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var x = (InfPcTransformFieldAttrDef)xP;
            return Factory.CreateInfPcTransformFieldAttrDefMatcher(PrepareTypeMatcher(x.Name, ctxt),
                PrepareTypeMatcher(x.Type, ctxt),
                PrepareTypeMatcher(x.DataType, ctxt),
                PrepareTypeMatcher(x.Order, ctxt),
                PrepareOptionTypeMatcher(true, x.Description.HasValue ? PrepareTypeMatcher(x.Description.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.DefaultValue.HasValue ? PrepareTypeMatcher(x.DefaultValue.Value, ctxt) : default(IMatcher))
                );
        }


        /// <summary>
        /// Has no required scalar field, since both SInstanceName and TransformationType are
        /// optional. A node with neither set still produces a full matcher: two option wrappers
        /// around null plus the ResourceReferences sequence matcher.
        /// </summary>
        public virtual IMatcher PrepareTransformResourceRefMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var x = (InfPcTransformResourceRef)xP;
            return Factory.CreateInfPcTransformResourceRefMatcher(PrepareOptionTypeMatcher(true, x.SInstanceName.HasValue ? PrepareTypeMatcher(x.SInstanceName.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.TransformationType.HasValue ? PrepareTypeMatcher(x.TransformationType.Value, ctxt) : default(IMatcher)),
                PrepareCompoundSequenceTypeMatcher(x.ResourceReferences, ctxt)
                );
        }


        /// <summary>
        /// Name and Value are required, and three optional fields follow. The last argument closes
        /// the factory call on the same line, so a new field must be inserted before the final
        /// parenthesis.
        /// </summary>
        public virtual IMatcher PrepareValuePairMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            // Here Value is a required property of the node itself, not the unwrapping of an
            // option, unlike the x.Something.Value pattern on the optional lines below.
            var x = (InfPcValuePair)xP;
            return Factory.CreateInfPcValuePairMatcher(PrepareTypeMatcher(x.Name, ctxt),
                PrepareTypeMatcher(x.Value, ctxt),
                PrepareOptionTypeMatcher(true, x.CommentsOpt.HasValue ? PrepareTypeMatcher(x.CommentsOpt.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.ExecOrder.HasValue ? PrepareTypeMatcher(x.ExecOrder.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.ReverseAssignment.HasValue ? PrepareTypeMatcher(x.ReverseAssignment.Value, ctxt) : default(IMatcher)));
        }


        /// <summary>
        /// Passes 26 arguments: the required Name, 15 optional scalars, and then 10 sequences
        /// ending with ConWfRunInfos. The worklet method below mirrors most of this list but drops
        /// ConWfRunInfos and several scalars. A change here does not carry over to worklets
        /// automatically.
        /// </summary>
        public virtual IMatcher PrepareWorkflowMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var x = (InfPcWorkflow)xP;
            return Factory.CreateInfPcWorkflowMatcher(PrepareTypeMatcher(x.Name, ctxt),
                PrepareOptionTypeMatcher(true, x.Description.HasValue ? PrepareTypeMatcher(x.Description.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.ServerName.HasValue ? PrepareTypeMatcher(x.ServerName.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.ServerDomainName.HasValue ? PrepareTypeMatcher(x.ServerDomainName.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.SuspensionEmail.HasValue ? PrepareTypeMatcher(x.SuspensionEmail.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.SchedulerName.HasValue ? PrepareTypeMatcher(x.SchedulerName.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.ReusableScheduler.HasValue ? PrepareTypeMatcher(x.ReusableScheduler.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.IsValid.HasValue ? PrepareTypeMatcher(x.IsValid.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.IsEnabled.HasValue ? PrepareTypeMatcher(x.IsEnabled.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.SuspendOnError.HasValue ? PrepareTypeMatcher(x.SuspendOnError.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.TasksMustRunOnServer.HasValue ? PrepareTypeMatcher(x.TasksMustRunOnServer.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.VersionNumber.HasValue ? PrepareTypeMatcher(x.VersionNumber.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.IsService.HasValue ? PrepareTypeMatcher(x.IsService.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.IsRunnableService.HasValue ? PrepareTypeMatcher(x.IsRunnableService.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.ServiceLevelName.HasValue ? PrepareTypeMatcher(x.ServiceLevelName.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.Scheduler.HasValue ? PrepareTypeMatcher(x.Scheduler.Value, ctxt) : default(IMatcher)),
                PrepareCompoundSequenceTypeMatcher(x.Tasks, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.Sessions, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.Worklets, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.TaskInstances, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.WorkflowLinks, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.WorkflowVariables, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.WorkflowEvents, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.Attributes, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.MetadataExtensions, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.ConWfRunInfos, ctxt)
                );
        }


        /// <summary>
        /// The smallest shape in this group: one required Name and one optional Description, with
        /// no child sequences.
        /// </summary>
        public virtual IMatcher PrepareWorkflowEventMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var x = (InfPcWorkflowEvent)xP;
            return Factory.CreateInfPcWorkflowEventMatcher(PrepareTypeMatcher(x.Name, ctxt),
                PrepareOptionTypeMatcher(true, x.Description.HasValue ? PrepareTypeMatcher(x.Description.Value, ctxt) : default(IMatcher)));
        }


        /// <summary>
        /// FromTask and ToTask are both required, Condition is optional, and ExprMacroDependencies
        /// is prepared as a sequence. A link without a condition therefore still matches through an
        /// option wrapper around null rather than a missing argument.
        /// </summary>
        public virtual IMatcher PrepareWorkflowLinkMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var x = (InfPcWorkflowLink)xP;
            return Factory.CreateInfPcWorkflowLinkMatcher(PrepareTypeMatcher(x.FromTask, ctxt),
                PrepareTypeMatcher(x.ToTask, ctxt),
                PrepareOptionTypeMatcher(true, x.Condition.HasValue ? PrepareTypeMatcher(x.Condition.Value, ctxt) : default(IMatcher)),
                PrepareCompoundSequenceTypeMatcher(x.ExprMacroDependencies, ctxt)
                );
        }


        /// <summary>
        /// Required and optional fields are interleaved. UserDefined is required but sits between
        /// the optional Description and DataType. The third factory argument is therefore a plain
        /// type matcher, while the second and fourth are option wrappers.
        /// </summary>
        public virtual IMatcher PrepareWorkflowVariableMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var x = (InfPcWorkflowVariable)xP;
            return Factory.CreateInfPcWorkflowVariableMatcher(PrepareTypeMatcher(x.Name, ctxt),
                PrepareOptionTypeMatcher(true, x.Description.HasValue ? PrepareTypeMatcher(x.Description.Value, ctxt) : default(IMatcher)),
                PrepareTypeMatcher(x.UserDefined, ctxt),
                PrepareOptionTypeMatcher(true, x.DataType.HasValue ? PrepareTypeMatcher(x.DataType.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.DefaultValue.HasValue ? PrepareTypeMatcher(x.DefaultValue.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.IsPersistent.HasValue ? PrepareTypeMatcher(x.IsPersistent.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.IsNull.HasValue ? PrepareTypeMatcher(x.IsNull.Value, ctxt) : default(IMatcher)));
        }


        /// <summary>
        /// Reusable is required here, although the transformation method treats its Reusable as
        /// optional. The nine sequences follow the same order as the first nine in the workflow
        /// method, so the two stay aligned if both factories are edited together.
        /// </summary>
        public virtual IMatcher PrepareWorkletMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var x = (InfPcWorklet)xP;
            return Factory.CreateInfPcWorkletMatcher(PrepareTypeMatcher(x.Name, ctxt),
                PrepareOptionTypeMatcher(true, x.Description.HasValue ? PrepareTypeMatcher(x.Description.Value, ctxt) : default(IMatcher)),
                PrepareTypeMatcher(x.Reusable, ctxt),
                PrepareOptionTypeMatcher(true, x.IsValid.HasValue ? PrepareTypeMatcher(x.IsValid.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.Parent.HasValue ? PrepareTypeMatcher(x.Parent.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.ParentType.HasValue ? PrepareTypeMatcher(x.ParentType.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.VersionNumber.HasValue ? PrepareTypeMatcher(x.VersionNumber.Value, ctxt) : default(IMatcher)),
                PrepareCompoundSequenceTypeMatcher(x.Tasks, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.Sessions, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.Worklets, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.TaskInstances, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.WorkflowLinks, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.WorkflowVariables, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.WorkflowEvents, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.Attributes, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.MetadataExtensions, ctxt)
                );
        }


        /// <summary>
        /// Type and Text are both optional here, whereas the XML text method treats its Type and
        /// Text as required. An info node with neither set reduces to two null-wrapping options
        /// plus the XmlTexts sequence.
        /// </summary>
        public virtual IMatcher PrepareXmlInfoMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var x = (InfPcXmlInfo)xP;
            return Factory.CreateInfPcXmlInfoMatcher(PrepareOptionTypeMatcher(true, x.Type.HasValue ? PrepareTypeMatcher(x.Type.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.Text.HasValue ? PrepareTypeMatcher(x.Text.Value, ctxt) : default(IMatcher)),
                PrepareCompoundSequenceTypeMatcher(x.XmlTexts, ctxt));
        }


        /// <summary>
        /// Namespace is the only optional field. It sits between the two required ones, so the
        /// factory receives type matcher, option matcher, type matcher in that order.
        /// </summary>
        public virtual IMatcher PrepareXmlTextMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var x = (InfPcXmlText)xP;
            return Factory.CreateInfPcXmlTextMatcher(PrepareTypeMatcher(x.Type, ctxt),
                PrepareOptionTypeMatcher(true, x.Namespace.HasValue ? PrepareTypeMatcher(x.Namespace.Value, ctxt) : default(IMatcher)),
                PrepareTypeMatcher(x.Text, ctxt));
        }


        /// <summary>
        /// Consists only of six sequence matchers and has no scalar field. The result for a node
        /// with all-empty lists therefore depends only on how PrepareCompoundSequenceTypeMatcher
        /// treats empty sequences.
        /// </summary>
        public virtual IMatcher PrepareErpInfoMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var x = (InfPcErpInfo)xP;
            return Factory.CreateInfPcErpInfoMatcher(PrepareCompoundSequenceTypeMatcher(x.SapFunctions, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.SapStructures, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.SapPrograms, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.SapOutputPorts, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.SapVariables, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.SapProgramFlowObjects, ctxt));
        }


        /// <summary>
        /// Name and DsqInstName are required and wrap the two optional fields. Description and
        /// CodeBlockContent are prepared only when present, so an empty code block still
        /// contributes a CodeBlockContent slot holding null inside its option.
        /// </summary>
        public virtual IMatcher PrepareSapCodeBlockMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var x = (InfPcSapCodeBlock)xP;
            return Factory.CreateInfPcSapCodeBlockMatcher(PrepareTypeMatcher(x.Name, ctxt),
                PrepareOptionTypeMatcher(true, x.Description.HasValue ? PrepareTypeMatcher(x.Description.Value, ctxt) : default(IMatcher)),
                PrepareOptionTypeMatcher(true, x.CodeBlockContent.HasValue ? PrepareTypeMatcher(x.CodeBlockContent.Value, ctxt) : default(IMatcher)),
                PrepareTypeMatcher(x.DsqInstName, ctxt));
        }


        /// <summary>
        /// In x.Value.Value, the first Value is the node's optional property and the second unwraps
        /// it, so the inner PrepareTypeMatcher runs only when the option is set. ValueType stays
        /// required even when Value is absent. The nested FuncInstanceParamFlds list goes through
        /// the sequence preparer with the same context.
        /// </summary>
        public virtual IMatcher PrepareSapFuncInstanceParamMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            var x = (InfPcSapFuncInstanceParam)xP;
            return Factory.CreateInfPcSapFuncInstanceParamMatcher(PrepareTypeMatcher(x.Name, ctxt),
                PrepareTypeMatcher(x.Type, ctxt),
                PrepareOptionTypeMatcher(true, x.Value.HasValue ? PrepareTypeMatcher(x.Value.Value, ctxt) : default(IMatcher)),
                PrepareTypeMatcher(x.ValueType, ctxt),
                PrepareCompoundSequenceTypeMatcher(x.FuncInstanceParamFlds, ctxt));
        }


        /// <summary>
        /// Keeps the Name, optional Value and required ValueType pattern of the parameter method
        /// above but has no Type and no nested list. Example: a field with no value passes
        /// PrepareTypeMatcher(Name), PrepareOptionTypeMatcher(true, null) and
        /// PrepareTypeMatcher(ValueType).
        /// </summary>
        public virtual IMatcher PrepareSapFuncInstanceParamFldMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
        {
            // A node of any other type throws InvalidCastException, so a mismatched node never
            // yields a matcher.
            var x = (InfPcSapFuncInstanceParamFld)xP;
            return Factory.CreateInfPcSapFuncInstanceParamFldMatcher(PrepareTypeMatcher(x.Name, ctxt),
                PrepareOptionTypeMatcher(true, x.Value.HasValue ? PrepareTypeMatcher(x.Value.Value, ctxt) : default(IMatcher)),
                PrepareTypeMatcher(x.ValueType, ctxt));
        }
    }
}
