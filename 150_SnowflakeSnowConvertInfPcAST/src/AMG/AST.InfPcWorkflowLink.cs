/*
 * Matches InfPcWorkflowLink nodes on source task, target task, optional condition and the list of
 * expression macro dependencies, in that order, and writes the same conditions as pattern text.
 * Match stops at the first failing property. MultiMatchCompound nests one loop per property so
 * that each binding from an earlier property seeds the next, and it yields only bindings that pass
 * all four.
 */
namespace Snowflake.SnowConvert.InfPc.AST.AMG;

using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;

public partial class MatcherProcessor { 
  
  public class InfPcWorkflowLinkMatcher : BaseTypeMatcher {
    IMatcher FromTaskPropMatcher;
    IMatcher ToTaskPropMatcher;
    OptionMatcher ConditionPropMatcher;
    /// <summary>
    /// This property is a list, unlike the other three, so it uses a sequence matcher typed by the
    /// element type InfPcNamedElement instead of a single-node matcher.
    /// </summary>
    ISeqMatcher<InfPcNamedElement> ExprMacroDependenciesPropMatcher;

    public InfPcWorkflowLinkMatcher(IMatcher FromTaskPropMatcher, IMatcher ToTaskPropMatcher, OptionMatcher ConditionPropMatcher, ISeqMatcher<InfPcNamedElement> ExprMacroDependenciesPropMatcher) {
      this.FromTaskPropMatcher = FromTaskPropMatcher;
      this.ToTaskPropMatcher = ToTaskPropMatcher;
      this.ConditionPropMatcher = ConditionPropMatcher;
      this.ExprMacroDependenciesPropMatcher = ExprMacroDependenciesPropMatcher;
    }

    /// <summary>
    /// Once a part fails, later properties are not evaluated and the failing part itself is
    /// returned.
    /// </summary>
    public override IMatchResult Match(Zenletia.Common.AST.ICompound compound){
      if (compound is not InfPcWorkflowLink item)
        return MatchResult.Fail;
      IMatchResult result = new MatchResult(true);
      IMatchResult part = FromTaskPropMatcher.MatchCompound(item.FromTask);
      if (!part.Success) return part;
      result = result.Combine(part);
      part = ToTaskPropMatcher.MatchCompound(item.ToTask);
      if (!part.Success) return part;
      result = result.Combine(part);
      // A condition value needs a specified matcher and a missing condition needs an unspecified
      // one; any mismatch gives Fail.
      part = item.Condition.HasValue && ConditionPropMatcher.Specified ? ConditionPropMatcher.Matcher.MatchCompound(item.Condition.Value)
        : !item.Condition.HasValue && !ConditionPropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail;
      if (!part.Success) return part;
      result = result.Combine(part);
      // The sequence matcher receives 0 together with the whole dependency list.
      part = ExprMacroDependenciesPropMatcher.Match(0, item.ExprMacroDependencies);
      if (!part.Success) return part;
      result = result.Combine(part);
      return result;
    }

    /// <summary>
    /// Suppose the FromTask matcher yields two bindings and every later step yields exactly one for
    /// each. Then two results come out, in FromTask order.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
      var bs = currBs;
      if (compound is InfPcWorkflowLink item)
        foreach (var _1 in FromTaskPropMatcher.MultiMatchCompound(item.FromTask, bs, ctxt)) {
          bs = _1;
          foreach (var _2 in ToTaskPropMatcher.MultiMatchCompound(item.ToTask, bs, ctxt)) {
            bs = _2;
            IEnumerable<IMatchResult> conditionResults;
            if (item.Condition.HasValue && ConditionPropMatcher.Specified)
              conditionResults = ConditionPropMatcher.Matcher.MultiMatchCompound(item.Condition.Value, bs, ctxt);
            else if (!item.Condition.HasValue && !ConditionPropMatcher.Specified)
              conditionResults = MatchResult.SingleElementSequence(bs);
            else
              yield break;
            foreach (var _3 in conditionResults) {
              // bs is reset at every level before it is passed down, so a value left by a deeper
              // loop never reaches a sibling call.
              bs = _3;
              foreach (var _4 in ExprMacroDependenciesPropMatcher.MultiMatch(0, item.ExprMacroDependencies, bs, ctxt)) {
                bs = _4;
                yield return bs;
              }
            }
          }
        }
    }

    public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
      builder.Append("(");
      builder.Append("InfPcWorkflowLink _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.FromTask` :");
      FromTaskPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.ToTask` :");
      ToTaskPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Condition` :");
      ConditionPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.ExprMacroDependencies` :");
      // The sequence matcher writes the pattern for the whole list inside this one group.
      ExprMacroDependenciesPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }
  
}
