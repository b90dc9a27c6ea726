/*
 * Matches InfPcWorkflowVariable nodes on seven properties. Name and UserDefined go through plain
 * matchers, and Description, DataType, DefaultValue, IsPersistent and IsNull go through option
 * matchers. Match checks them once in declaration order and returns the first failing part, and
 * MultiMatchCompound enumerates every binding through seven nested loops. GenerateMatchinePattern
 * writes the same seven conditions joined by "&", and all three methods visit the properties in
 * the same order.
 */
namespace Snowflake.SnowConvert.InfPc.AST.AMG;

using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;

public partial class MatcherProcessor { 
  
  public class InfPcWorkflowVariableMatcher : BaseTypeMatcher {
    /// <summary>
    /// Name and UserDefined use plain matchers, so no presence check is made before calling them.
    /// </summary>
    IMatcher NamePropMatcher;
    OptionMatcher DescriptionPropMatcher;
    IMatcher UserDefinedPropMatcher;
    /// <summary>
    /// Each OptionMatcher carries a Specified flag and an inner Matcher, and the inner one is used
    /// only when the node's value is present and Specified is true.
    /// </summary>
    OptionMatcher DataTypePropMatcher;
    OptionMatcher DefaultValuePropMatcher;
    OptionMatcher IsPersistentPropMatcher;
    OptionMatcher IsNullPropMatcher;

    /// <summary>
    /// Parameter order follows the field order and the order of the checks below, Name first and
    /// IsNull last.
    /// </summary>
    public InfPcWorkflowVariableMatcher(IMatcher NamePropMatcher, OptionMatcher DescriptionPropMatcher, IMatcher UserDefinedPropMatcher, OptionMatcher DataTypePropMatcher, OptionMatcher DefaultValuePropMatcher, OptionMatcher IsPersistentPropMatcher, OptionMatcher IsNullPropMatcher) {
      this.NamePropMatcher = NamePropMatcher;
      this.DescriptionPropMatcher = DescriptionPropMatcher;
      this.UserDefinedPropMatcher = UserDefinedPropMatcher;
      this.DataTypePropMatcher = DataTypePropMatcher;
      this.DefaultValuePropMatcher = DefaultValuePropMatcher;
      this.IsPersistentPropMatcher = IsPersistentPropMatcher;
      this.IsNullPropMatcher = IsNullPropMatcher;
    }

    /// <summary>
    /// A node of another type returns Fail at once. Otherwise an initially successful result is
    /// combined with each part in turn.
    /// </summary>
    public override IMatchResult Match(Zenletia.Common.AST.ICompound compound){
      if (compound is not InfPcWorkflowVariable item)
        return MatchResult.Fail;
      IMatchResult result = new MatchResult(true);
      IMatchResult part = NamePropMatcher.MatchCompound(item.Name);
      if (!part.Success) return part;
      result = result.Combine(part);
      part = item.Description.HasValue && DescriptionPropMatcher.Specified ? DescriptionPropMatcher.Matcher.MatchCompound(item.Description.Value)
        : !item.Description.HasValue && !DescriptionPropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail;
      if (!part.Success) return part;
      result = result.Combine(part);
      part = UserDefinedPropMatcher.MatchCompound(item.UserDefined);
      if (!part.Success) return part;
      result = result.Combine(part);
      // A variable with a DataType value fails here if DataTypePropMatcher is not Specified, even
      // when every other property would match. A variable without one passes only if the matcher
      // is also not Specified.
      part = item.DataType.HasValue && DataTypePropMatcher.Specified ? DataTypePropMatcher.Matcher.MatchCompound(item.DataType.Value)
        : !item.DataType.HasValue && !DataTypePropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail;
      if (!part.Success) return part;
      result = result.Combine(part);
      part = item.DefaultValue.HasValue && DefaultValuePropMatcher.Specified ? DefaultValuePropMatcher.Matcher.MatchCompound(item.DefaultValue.Value)
        : !item.DefaultValue.HasValue && !DefaultValuePropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail;
      if (!part.Success) return part;
      result = result.Combine(part);
      part = item.IsPersistent.HasValue && IsPersistentPropMatcher.Specified ? IsPersistentPropMatcher.Matcher.MatchCompound(item.IsPersistent.Value)
        : !item.IsPersistent.HasValue && !IsPersistentPropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail;
      if (!part.Success) return part;
      result = result.Combine(part);
      // An unspecified IsNull matcher means the node must have no IsNull value; it does not mean
      // the check is skipped.
      part = item.IsNull.HasValue && IsNullPropMatcher.Specified ? IsNullPropMatcher.Matcher.MatchCompound(item.IsNull.Value)
        : !item.IsNull.HasValue && !IsNullPropMatcher.Specified ? new MatchResult(true) : MatchResult.Fail;
      if (!part.Success) return part;
      result = result.Combine(part);
      return result;
    }

    /// <summary>
    /// Each level takes the bindings of the previous one as its starting state; a node of another
    /// type yields nothing.
    /// </summary>
    public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt) {
      var bs = currBs;
      if (compound is InfPcWorkflowVariable item)
        foreach (var _1 in NamePropMatcher.MultiMatchCompound(item.Name, bs, ctxt)) {
          bs = _1;
          IEnumerable<IMatchResult> descriptionResults;
          // Each optional step picks one source of results. It uses the inner matcher's results
          // when both sides are present, a one-element sequence holding the current binding when
          // both are absent, and nothing at all on a presence mismatch.
          if (item.Description.HasValue && DescriptionPropMatcher.Specified)
            descriptionResults = DescriptionPropMatcher.Matcher.MultiMatchCompound(item.Description.Value, bs, ctxt);
          else if (!item.Description.HasValue && !DescriptionPropMatcher.Specified)
            descriptionResults = MatchResult.SingleElementSequence(bs);
          else
            yield break;
          foreach (var _2 in descriptionResults) {
            bs = _2;
            foreach (var _3 in UserDefinedPropMatcher.MultiMatchCompound(item.UserDefined, bs, ctxt)) {
              bs = _3;
              IEnumerable<IMatchResult> dataTypeResults;
              // A mismatch here ends the whole enumeration through yield break. No result is lost,
              // because the mismatch depends only on the node and the matcher, never on the
              // binding being extended.
              if (item.DataType.HasValue && DataTypePropMatcher.Specified)
                dataTypeResults = DataTypePropMatcher.Matcher.MultiMatchCompound(item.DataType.Value, bs, ctxt);
              else if (!item.DataType.HasValue && !DataTypePropMatcher.Specified)
                dataTypeResults = MatchResult.SingleElementSequence(bs);
              else
                yield break;
              foreach (var _4 in dataTypeResults) {
                bs = _4;
                IEnumerable<IMatchResult> defaultValueResults;
                if (item.DefaultValue.HasValue && DefaultValuePropMatcher.Specified)
                  defaultValueResults = DefaultValuePropMatcher.Matcher.MultiMatchCompound(item.DefaultValue.Value, bs, ctxt);
                else if (!item.DefaultValue.HasValue && !DefaultValuePropMatcher.Specified)
                  defaultValueResults = MatchResult.SingleElementSequence(bs);
                else
                  yield break;
                // Suppose DefaultValue yields two bindings and every other step yields one. Then
                // two results are yielded, and both carry the same Name, Description, UserDefined
                // and DataType bindings.
                foreach (var _5 in defaultValueResults) {
                  bs = _5;
                  IEnumerable<IMatchResult> isPersistentResults;
                  if (item.IsPersistent.HasValue && IsPersistentPropMatcher.Specified)
                    isPersistentResults = IsPersistentPropMatcher.Matcher.MultiMatchCompound(item.IsPersistent.Value, bs, ctxt);
                  else if (!item.IsPersistent.HasValue && !IsPersistentPropMatcher.Specified)
                    isPersistentResults = MatchResult.SingleElementSequence(bs);
                  else
                    yield break;
                  foreach (var _6 in isPersistentResults) {
                    bs = _6;
                    IEnumerable<IMatchResult> isNullResults;
                    if (item.IsNull.HasValue && IsNullPropMatcher.Specified)
                      isNullResults = IsNullPropMatcher.Matcher.MultiMatchCompound(item.IsNull.Value, bs, ctxt);
                    else if (!item.IsNull.HasValue && !IsNullPropMatcher.Specified)
                      isNullResults = MatchResult.SingleElementSequence(bs);
                    else
                      yield break;
                    foreach (var _7 in isNullResults) {
                      // bs is overwritten at every level before it is passed on, so each call
                      // receives the binding of its own enclosing loop.
                      bs = _7;
                      yield return bs;
                    }
                  }
                }
              }
            }
          }
        }
    }

    /// <summary>
    /// Writes "(InfPcWorkflowVariable _: (" and then seven "(@`_.Prop` :...)" groups joined by
    /// "&amp;", with each sub-matcher appending inside its own group, and ends with two closing
    /// parentheses.
    /// </summary>
    public override void GenerateMatchinePattern(System.Text.StringBuilder builder) {
      builder.Append("(");
      builder.Append("InfPcWorkflowVariable _");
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
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.UserDefined` :");
      UserDefinedPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.DataType` :");
      DataTypePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.DefaultValue` :");
      DefaultValuePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.IsPersistent` :");
      IsPersistentPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append("&");
      builder.Append("(");
      builder.Append("@`_.IsNull` :");
      IsNullPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      // The first ")" closes the group of conditions, and the second closes the one opened before
      // the type name.
      builder.Append(")");
      builder.Append(")");
    }
  }
  
}
