/*
 * Matches InfPcWorkflowEvent nodes against a name matcher and an optional description matcher, and
 * renders the same two conditions as pattern text. Match checks them once and returns a single
 * result, while MultiMatchCompound yields every combined binding.
 */
namespace Snowflake.SnowConvert.InfPc.AST.AMG;

using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;

public partial class MatcherProcessor { 
  
  public class InfPcWorkflowEventMatcher : BaseTypeMatcher {
    IMatcher NamePropMatcher;
    OptionMatcher DescriptionPropMatcher;

    /// <summary>
    /// The description matcher is an OptionMatcher, and its Specified flag decides whether the node
    /// must have a description.
    /// </summary>
    public InfPcWorkflowEventMatcher(IMatcher NamePropMatcher, OptionMatcher DescriptionPropMatcher) {
      this.NamePropMatcher = NamePropMatcher;
      this.DescriptionPropMatcher = DescriptionPropMatcher;
    }

    /// <summary>
    /// Any other node type gets Fail. Otherwise a successful result is combined with the name part
    /// and then the description part, and the first failing part is returned as it is.
    /// </summary>
    public override IMatchResult Match(Zenletia.Common.AST.ICompound compound){
      if (compound is not InfPcWorkflowEvent item)
        return MatchResult.Fail;
      IMatchResult result = new MatchResult(true);
      IMatchResult part = NamePropMatcher.MatchCompound(item.Name);
      if (!part.Success) return part;
      result = result.Combine(part);
      // The description matches only when presence agrees. A value with a specified matcher is
      // matched by the inner matcher, and no value with an unspecified matcher succeeds. A value
      // with an unspecified matcher, or the reverse, fails.
      part = item.Description.HasValue && DescriptionPropMatcher.Specified ? DescriptionPropMatcher.Matcher.MatchCompound(item.Description.Value)
        : !item.Description.HasValue && !DescriptionPropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail;
      if (!part.Success) return part;
      result = result.Combine(part);
      return result;
    }

    /// <summary>
    /// Each binding from the name matcher becomes the starting state of the description step, so
    /// results come out depth first; a node of another type yields nothing.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
      var bs = currBs;
      if (compound is InfPcWorkflowEvent item)
        foreach (var _1 in NamePropMatcher.MultiMatchCompound(item.Name, bs, ctxt)) {
          bs = _1;
          IEnumerable<IMatchResult> descriptionResults;
          // A presence mismatch depends only on the node and the matcher, never on the binding, so
          // ending the whole sequence with yield break loses no result.
          if (item.Description.HasValue && DescriptionPropMatcher.Specified)
            descriptionResults = DescriptionPropMatcher.Matcher.MultiMatchCompound(item.Description.Value, bs, ctxt);
          else if (!item.Description.HasValue && !DescriptionPropMatcher.Specified)
            descriptionResults = MatchResult.SingleElementSequence(bs);
          else
            yield break;
          foreach (var _2 in descriptionResults) {
            bs = _2;
            yield return bs;
          }
        }
    }

    public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
      builder.Append("(");
      builder.Append("InfPcWorkflowEvent _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Name` :");
      NamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.Description` :");
      DescriptionPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");
      builder.Append(")");
    }
  }
  
}
