/*
 * Builds the pattern text for an InfPcWorkflow matcher by writing a fixed frame into a shared
 * StringBuilder and letting each property matcher append its own sub-pattern in place. The output
 * starts with "(InfPcWorkflow _: (". It then has one "(@`_.Prop` :" group per property, joined by
 * "&", and ends with two closing parentheses. Nothing is returned and the caller reads the builder
 * afterwards, so every sub-matcher must append to this same builder instance.
 */
namespace Snowflake.SnowConvert.InfPc.AST.AMG;

using Zenletia.Common.Tools.Matching;

public partial class MatcherProcessor { 
  
  public partial class InfPcWorkflowMatcher : BaseTypeMatcher {

    /// <summary>
    /// Properties are written in one fixed order, Name first and ConWfRunInfos last. Each group is
    /// opened before its sub-matcher writes and closed after, so a sub-pattern always sits between
    /// "@`_.Prop` :" and its own ")". For example, if the name matcher writes X, the text so far
    /// reads "(InfPcWorkflow _: ((@`_.Name` :X)".
    /// </summary>
    public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
      builder.Append("(");
      builder.Append("InfPcWorkflow _");
      // The "(" at the end of ": (" opens the group that holds all property conditions, and the
      // first of the two final ")" appends closes it.
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Name` :");
      NamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      // "&" is written only between groups, never after the last one, so a new property needs an
      // "&" before its group to keep the conjunction well formed.
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Description` :");
      DescriptionPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.ServerName` :");
      ServerNamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.ServerDomainName` :");
      ServerDomainNamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.SuspensionEmail` :");
      SuspensionEmailPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.SchedulerName` :");
      SchedulerNamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.ReusableScheduler` :");
      ReusableSchedulerPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.IsValid` :");
      IsValidPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.IsEnabled` :");
      IsEnabledPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.SuspendOnError` :");
      SuspendOnErrorPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.TasksMustRunOnServer` :");
      TasksMustRunOnServerPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.VersionNumber` :");
      VersionNumberPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.IsService` :");
      IsServicePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.IsRunnableService` :");
      IsRunnableServicePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.ServiceLevelName` :");
      ServiceLevelNamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Scheduler` :");
      SchedulerPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Tasks` :");
      TasksPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Sessions` :");
      SessionsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Worklets` :");
      WorkletsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.TaskInstances` :");
      TaskInstancesPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.WorkflowLinks` :");
      WorkflowLinksPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.WorkflowVariables` :");
      WorkflowVariablesPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.WorkflowEvents` :");
      WorkflowEventsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Attributes` :");
      AttributesPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.MetadataExtensions` :");
      MetadataExtensionsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.ConWfRunInfos` :");
      ConWfRunInfosPropMatcher.GenerateMatchinePattern(builder);
      // This closes the ConWfRunInfos group, and because it is the last group no "&" follows it.
      builder.Append(")");
      // This closes the condition group opened by ": (", and the next line closes the "(" written
      // before the type name; dropping either leaves the pattern unbalanced.
      builder.Append(")");
      builder.Append(")");
    }
  }
  
}
