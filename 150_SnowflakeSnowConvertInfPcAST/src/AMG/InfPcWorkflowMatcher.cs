/*
 * Holds the sub-matchers for the properties of an InfPcWorkflow node: one IMatcher for Name,
 * fifteen OptionMatcher fields and ten ISeqMatcher fields. The constructor takes them in exactly
 * the field order and only stores them. Among the other matchers in this namespace, an
 * OptionMatcher pairs a Specified flag with an inner matcher that applies only when the property
 * is present. An ISeqMatcher matches a whole typed list from a start index.
 */
using Zenletia.Common.Tools.Matching;
using Snowflake.SnowConvert.InfPc.AST;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    public abstract partial class MatcherProcessor<P> 
        : BaseMatcherProcessor<P>
        where P : MatcherProcessor<P>, new()
    {
        public partial class InfPcWorkflowMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Name is not wrapped in an OptionMatcher, so unlike the fields below it has no
            /// Specified flag to reconcile with an absent value.
            /// </summary>
            IMatcher NamePropMatcher;
            /// <summary>
            /// The fifteen OptionMatcher fields run from here through SchedulerPropMatcher, one for
            /// each optional workflow property.
            /// </summary>
            OptionMatcher DescriptionPropMatcher;
            OptionMatcher ServerNamePropMatcher;
            OptionMatcher ServerDomainNamePropMatcher;
            OptionMatcher SuspensionEmailPropMatcher;
            OptionMatcher SchedulerNamePropMatcher;
            OptionMatcher ReusableSchedulerPropMatcher;
            OptionMatcher IsValidPropMatcher;
            OptionMatcher IsEnabledPropMatcher;
            OptionMatcher SuspendOnErrorPropMatcher;
            OptionMatcher TasksMustRunOnServerPropMatcher;
            OptionMatcher VersionNumberPropMatcher;
            OptionMatcher IsServicePropMatcher;
            OptionMatcher IsRunnableServicePropMatcher;
            OptionMatcher ServiceLevelNamePropMatcher;
            OptionMatcher SchedulerPropMatcher;
            /// <summary>
            /// Ten sequence matchers follow. Each is typed by the element kind of the list it
            /// matches, from InfPcTask through InfPcConWfRunInfo.
            /// </summary>
            ISeqMatcher<InfPcTask> TasksPropMatcher;
            ISeqMatcher<InfPcSession> SessionsPropMatcher;
            ISeqMatcher<InfPcWorklet> WorkletsPropMatcher;
            ISeqMatcher<InfPcTaskInstance> TaskInstancesPropMatcher;
            ISeqMatcher<InfPcWorkflowLink> WorkflowLinksPropMatcher;
            ISeqMatcher<InfPcWorkflowVariable> WorkflowVariablesPropMatcher;
            ISeqMatcher<InfPcWorkflowEvent> WorkflowEventsPropMatcher;
            ISeqMatcher<InfPcAttribute> AttributesPropMatcher;
            ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher;
            ISeqMatcher<InfPcConWfRunInfo> ConWfRunInfosPropMatcher;
            /// <summary>
            /// The parameters are positional and fifteen of them share the type OptionMatcher.
            /// Swapping two of them still compiles but binds a matcher to the wrong property, so
            /// callers must pass them in field order. No argument is checked for null.
            /// </summary>
            public InfPcWorkflowMatcher(
                IMatcher NamePropMatcher,
                OptionMatcher DescriptionPropMatcher,
                OptionMatcher ServerNamePropMatcher,
                OptionMatcher ServerDomainNamePropMatcher,
                OptionMatcher SuspensionEmailPropMatcher,
                OptionMatcher SchedulerNamePropMatcher,
                OptionMatcher ReusableSchedulerPropMatcher,
                OptionMatcher IsValidPropMatcher,
                OptionMatcher IsEnabledPropMatcher,
                OptionMatcher SuspendOnErrorPropMatcher,
                OptionMatcher TasksMustRunOnServerPropMatcher,
                OptionMatcher VersionNumberPropMatcher,
                OptionMatcher IsServicePropMatcher,
                OptionMatcher IsRunnableServicePropMatcher,
                OptionMatcher ServiceLevelNamePropMatcher,
                OptionMatcher SchedulerPropMatcher,
                ISeqMatcher<InfPcTask> TasksPropMatcher,
                ISeqMatcher<InfPcSession> SessionsPropMatcher,
                ISeqMatcher<InfPcWorklet> WorkletsPropMatcher,
                ISeqMatcher<InfPcTaskInstance> TaskInstancesPropMatcher,
                ISeqMatcher<InfPcWorkflowLink> WorkflowLinksPropMatcher,
                ISeqMatcher<InfPcWorkflowVariable> WorkflowVariablesPropMatcher,
                ISeqMatcher<InfPcWorkflowEvent> WorkflowEventsPropMatcher,
                ISeqMatcher<InfPcAttribute> AttributesPropMatcher,
                ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher,
                ISeqMatcher<InfPcConWfRunInfo> ConWfRunInfosPropMatcher): base()
            {
                // The assignments mirror the parameter list one to one. A new property therefore
                // needs a field, a parameter and an assignment, each in the matching position.
                this.NamePropMatcher = NamePropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.ServerNamePropMatcher = ServerNamePropMatcher;
                this.ServerDomainNamePropMatcher = ServerDomainNamePropMatcher;
                this.SuspensionEmailPropMatcher = SuspensionEmailPropMatcher;
                this.SchedulerNamePropMatcher = SchedulerNamePropMatcher;
                this.ReusableSchedulerPropMatcher = ReusableSchedulerPropMatcher;
                this.IsValidPropMatcher = IsValidPropMatcher;
                this.IsEnabledPropMatcher = IsEnabledPropMatcher;
                this.SuspendOnErrorPropMatcher = SuspendOnErrorPropMatcher;
                this.TasksMustRunOnServerPropMatcher = TasksMustRunOnServerPropMatcher;
                this.VersionNumberPropMatcher = VersionNumberPropMatcher;
                this.IsServicePropMatcher = IsServicePropMatcher;
                this.IsRunnableServicePropMatcher = IsRunnableServicePropMatcher;
                this.ServiceLevelNamePropMatcher = ServiceLevelNamePropMatcher;
                this.SchedulerPropMatcher = SchedulerPropMatcher;
                // From here on, the assignments store the ten sequence matchers.
                this.TasksPropMatcher = TasksPropMatcher;
                this.SessionsPropMatcher = SessionsPropMatcher;
                this.WorkletsPropMatcher = WorkletsPropMatcher;
                this.TaskInstancesPropMatcher = TaskInstancesPropMatcher;
                this.WorkflowLinksPropMatcher = WorkflowLinksPropMatcher;
                this.WorkflowVariablesPropMatcher = WorkflowVariablesPropMatcher;
                this.WorkflowEventsPropMatcher = WorkflowEventsPropMatcher;
                this.AttributesPropMatcher = AttributesPropMatcher;
                this.MetadataExtensionsPropMatcher = MetadataExtensionsPropMatcher;
                this.ConWfRunInfosPropMatcher = ConWfRunInfosPropMatcher;
            }
        }
        
   }
}
