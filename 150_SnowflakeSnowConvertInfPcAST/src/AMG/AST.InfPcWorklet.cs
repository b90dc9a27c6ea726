/*
 * Holds the property matchers of the worklet matcher. Name and Reusable use plain matchers, and
 * the optional single-value properties use option matchers. Each list (tasks, sessions, worklets,
 * task instances, links, variables, events, attributes and metadata extensions) uses a sequence
 * matcher typed by its element.
 */
namespace Snowflake.SnowConvert.InfPc.AST.AMG;

using Zenletia.Common.Tools.Matching;

public partial class MatcherProcessor { 
  
  public partial class InfPcWorkletMatcher : BaseTypeMatcher {
    IMatcher NamePropMatcher;
    OptionMatcher DescriptionPropMatcher;
    IMatcher ReusablePropMatcher;
    OptionMatcher IsValidPropMatcher;
    OptionMatcher ParentPropMatcher;
    OptionMatcher ParentTypePropMatcher;
    OptionMatcher VersionNumberPropMatcher;
    ISeqMatcher<InfPcTask> TasksPropMatcher;
    ISeqMatcher<InfPcSession> SessionsPropMatcher;
    ISeqMatcher<InfPcWorklet> WorkletsPropMatcher;
    ISeqMatcher<InfPcTaskInstance> TaskInstancesPropMatcher;
    ISeqMatcher<InfPcWorkflowLink> WorkflowLinksPropMatcher;
    ISeqMatcher<InfPcWorkflowVariable> WorkflowVariablesPropMatcher;
    ISeqMatcher<InfPcWorkflowEvent> WorkflowEventsPropMatcher;
    ISeqMatcher<InfPcAttribute> AttributesPropMatcher;
    ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher;   
  }
  
}
