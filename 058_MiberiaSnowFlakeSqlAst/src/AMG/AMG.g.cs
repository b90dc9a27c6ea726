using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Miberia.SnowFlake.Sql.Ast.AMG
{
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
  /// <summary>
  /// Matcher for items of type <see cref="Miberia.SnowFlake.Sql.Ast.SfSemiStructuredAccessExpression"/>
  /// </summary>
  public partial class SfSemiStructuredAccessExpressionMatcher : BaseTypeMatcher
  {
    public override IMatchResult Match(ICompound compound)
    {

      if (compound is Miberia.SnowFlake.Sql.Ast.SfSemiStructuredAccessExpression)
      {
        IMatchResult partialMatch;
        Miberia.SnowFlake.Sql.Ast.SfSemiStructuredAccessExpression asSfSemiStructuredAccessExpression = 
          (Miberia.SnowFlake.Sql.Ast.SfSemiStructuredAccessExpression)compound;

        IMatchResult result = new MatchResult(true);
        partialMatch = this.ExpressionPropMatcher.MatchCompound(asSfSemiStructuredAccessExpression.Expression);
        if (!partialMatch.Success) return partialMatch;
        result = result.Combine(partialMatch);
        partialMatch = this.MemberNamePropMatcher.MatchCompound(asSfSemiStructuredAccessExpression.MemberName);
        if (!partialMatch.Success) return partialMatch;
        result = result.Combine(partialMatch);

        return result;
      }
      else
      {
        return MatchResult.Fail;
      }
    }

    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                                                                 IMatchResult currBs,
                                                                 IMatchContext ctxt)
    {
      var bs = currBs;

      if (compound is Miberia.SnowFlake.Sql.Ast.SfSemiStructuredAccessExpression)
      {
        Miberia.SnowFlake.Sql.Ast.SfSemiStructuredAccessExpression asSfSemiStructuredAccessExpression = 
          (Miberia.SnowFlake.Sql.Ast.SfSemiStructuredAccessExpression)compound;

        foreach (var partial1 in this.ExpressionPropMatcher.MultiMatchCompound(asSfSemiStructuredAccessExpression.Expression, 
                                                                                bs, 
                                                                                ctxt))
        {
          bs = partial1;
          foreach (var partial2 in this.MemberNamePropMatcher.MultiMatchCompound(asSfSemiStructuredAccessExpression.MemberName, 
                                                                                  bs, 
                                                                                  ctxt))
          {
            bs = partial2;
            yield return bs;
          }
        }
      }
    }

    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("SfSemiStructuredAccessExpression _");

      builder.Append(": (");

      builder.Append("(");
      builder.Append("@`_.Expression` :");
      this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");

      builder.Append("&");

      builder.Append("(");
      builder.Append("@`_.MemberName` :");
      this.MemberNamePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");

      builder.Append(")");

      builder.Append(")");
    }

  }

  /// <summary>
  /// Matcher for items of type <see cref="Miberia.SnowFlake.Sql.Ast.SfSpreadExpression"/>
  /// </summary>
  public class SfSpreadExpressionMatcher : BaseTypeMatcher
  {
    private IMatcher ExpressionPropMatcher;
    public SfSpreadExpressionMatcher(IMatcher ExpressionPropMatcher)
    {
      this.ExpressionPropMatcher  = ExpressionPropMatcher;
    }

    public override IMatchResult Match(ICompound compound)
    {

      if (compound is Miberia.SnowFlake.Sql.Ast.SfSpreadExpression)
      {
        IMatchResult partialMatch;
        Miberia.SnowFlake.Sql.Ast.SfSpreadExpression asSfSpreadExpression = 
          (Miberia.SnowFlake.Sql.Ast.SfSpreadExpression)compound;

        IMatchResult result = new MatchResult(true);
        partialMatch = this.ExpressionPropMatcher.MatchCompound(asSfSpreadExpression.Expression);
        if (!partialMatch.Success) return partialMatch;
        result = result.Combine(partialMatch);

        return result;
      }
      else
      {
        return MatchResult.Fail;
      }
    }

    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                                                                 IMatchResult currBs,
                                                                 IMatchContext ctxt)
    {
      var bs = currBs;

      if (compound is Miberia.SnowFlake.Sql.Ast.SfSpreadExpression)
      {
        Miberia.SnowFlake.Sql.Ast.SfSpreadExpression asSfSpreadExpression = 
          (Miberia.SnowFlake.Sql.Ast.SfSpreadExpression)compound;

        foreach (var partial1 in this.ExpressionPropMatcher.MultiMatchCompound(asSfSpreadExpression.Expression, 
                                                                                bs, 
                                                                                ctxt))
        {
          bs = partial1;
          yield return bs;
        }
      }
    }

    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("SfSpreadExpression _");

      builder.Append(": (");

      builder.Append("(");
      builder.Append("@`_.Expression` :");
      this.ExpressionPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");

      builder.Append(")");

      builder.Append(")");
    }

  }

  /// <summary>
  /// Matcher for items of type <see cref="Miberia.SnowFlake.Sql.Ast.SfValueExpressionInterval"/>
  /// </summary>
  public class SfValueExpressionIntervalMatcher : BaseTypeMatcher
  {
    private IMatcher ValueExpressionPrimaryPropMatcher;
    private IMatcher IntervalQualifierPropMatcher;
    public SfValueExpressionIntervalMatcher(IMatcher ValueExpressionPrimaryPropMatcher,
                                            IMatcher IntervalQualifierPropMatcher)
    {
      this.ValueExpressionPrimaryPropMatcher  = ValueExpressionPrimaryPropMatcher;
      this.IntervalQualifierPropMatcher  = IntervalQualifierPropMatcher;
    }

    public override IMatchResult Match(ICompound compound)
    {

      if (compound is Miberia.SnowFlake.Sql.Ast.SfValueExpressionInterval)
      {
        IMatchResult partialMatch;
        Miberia.SnowFlake.Sql.Ast.SfValueExpressionInterval asSfValueExpressionInterval = 
          (Miberia.SnowFlake.Sql.Ast.SfValueExpressionInterval)compound;

        IMatchResult result = new MatchResult(true);
        partialMatch = this.ValueExpressionPrimaryPropMatcher.MatchCompound(asSfValueExpressionInterval.ValueExpressionPrimary);
        if (!partialMatch.Success) return partialMatch;
        result = result.Combine(partialMatch);
        partialMatch = this.IntervalQualifierPropMatcher.MatchCompound(asSfValueExpressionInterval.IntervalQualifier);
        if (!partialMatch.Success) return partialMatch;
        result = result.Combine(partialMatch);

        return result;
      }
      else
      {
        return MatchResult.Fail;
      }
    }

    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                                                                 IMatchResult currBs,
                                                                 IMatchContext ctxt)
    {
      var bs = currBs;

      if (compound is Miberia.SnowFlake.Sql.Ast.SfValueExpressionInterval)
      {
        Miberia.SnowFlake.Sql.Ast.SfValueExpressionInterval asSfValueExpressionInterval = 
          (Miberia.SnowFlake.Sql.Ast.SfValueExpressionInterval)compound;

        foreach (var partial1 in this.ValueExpressionPrimaryPropMatcher.MultiMatchCompound(asSfValueExpressionInterval.ValueExpressionPrimary, 
                                                                                            bs, 
                                                                                            ctxt))
        {
          bs = partial1;
          foreach (var partial2 in this.IntervalQualifierPropMatcher.MultiMatchCompound(asSfValueExpressionInterval.IntervalQualifier, 
                                                                                         bs, 
                                                                                         ctxt))
          {
            bs = partial2;
            yield return bs;
          }
        }
      }
    }

    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("SfValueExpressionInterval _");

      builder.Append(": (");

      builder.Append("(");
      builder.Append("@`_.ValueExpressionPrimary` :");
      this.ValueExpressionPrimaryPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");

      builder.Append("&");

      builder.Append("(");
      builder.Append("@`_.IntervalQualifier` :");
      this.IntervalQualifierPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");

      builder.Append(")");

      builder.Append(")");
    }

  }

  /// <summary>
  /// Matcher for items of type <see cref="Miberia.SnowFlake.Sql.Ast.SfDataTypeSize"/>
  /// </summary>
  public class SfDataTypeSizeMatcher : BaseTypeMatcher
  {
    private IMatcher PrecisionPropMatcher;
    public SfDataTypeSizeMatcher(IMatcher PrecisionPropMatcher)
    {
      this.PrecisionPropMatcher  = PrecisionPropMatcher;
    }

    public override IMatchResult Match(ICompound compound)
    {

      if (compound is Miberia.SnowFlake.Sql.Ast.SfDataTypeSize)
      {
        IMatchResult partialMatch;
        Miberia.SnowFlake.Sql.Ast.SfDataTypeSize asSfDataTypeSize = 
          (Miberia.SnowFlake.Sql.Ast.SfDataTypeSize)compound;

        IMatchResult result = new MatchResult(true);
        partialMatch = this.PrecisionPropMatcher.MatchCompound(asSfDataTypeSize.Precision);
        if (!partialMatch.Success) return partialMatch;
        result = result.Combine(partialMatch);

        return result;
      }
      else
      {
        return MatchResult.Fail;
      }
    }

    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                                                                 IMatchResult currBs,
                                                                 IMatchContext ctxt)
    {
      var bs = currBs;

      if (compound is Miberia.SnowFlake.Sql.Ast.SfDataTypeSize)
      {
        Miberia.SnowFlake.Sql.Ast.SfDataTypeSize asSfDataTypeSize = 
          (Miberia.SnowFlake.Sql.Ast.SfDataTypeSize)compound;

        foreach (var partial1 in this.PrecisionPropMatcher.MultiMatchCompound(asSfDataTypeSize.Precision, 
                                                                               bs, 
                                                                               ctxt))
        {
          bs = partial1;
          yield return bs;
        }
      }
    }

    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("SfDataTypeSize _");

      builder.Append(": (");

      builder.Append("(");
      builder.Append("@`_.Precision` :");
      this.PrecisionPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");

      builder.Append(")");

      builder.Append(")");
    }

  }

  /// <summary>
  /// Matcher for items of type <see cref="Miberia.SnowFlake.Sql.Ast.SfLtrim"/>
  /// </summary>
  public class SfLtrimMatcher : BaseTypeMatcher
  {
    private IMatcher SourcePropMatcher;
    private OptionMatcher CommaPropMatcher;
    private OptionMatcher CharacterPropMatcher;
    public SfLtrimMatcher(IMatcher SourcePropMatcher,
                          OptionMatcher CommaPropMatcher,
                          OptionMatcher CharacterPropMatcher)
    {
      this.SourcePropMatcher  = SourcePropMatcher;
      this.CommaPropMatcher  = CommaPropMatcher;
      this.CharacterPropMatcher  = CharacterPropMatcher;
    }

    public override IMatchResult Match(ICompound compound)
    {

      if (compound is Miberia.SnowFlake.Sql.Ast.SfLtrim)
      {
        IMatchResult partialMatch;
        Miberia.SnowFlake.Sql.Ast.SfLtrim asSfLtrim = 
          (Miberia.SnowFlake.Sql.Ast.SfLtrim)compound;

        IMatchResult result = new MatchResult(true);
        partialMatch = this.SourcePropMatcher.MatchCompound(asSfLtrim.Source);
        if (!partialMatch.Success) return partialMatch;
        result = result.Combine(partialMatch);
        if (asSfLtrim.Comma.HasValue && this.CommaPropMatcher.Specified)
        {
          partialMatch = this.CommaPropMatcher.Matcher.MatchAtom(asSfLtrim.Comma.Value);
        }
        else if (!asSfLtrim.Comma.HasValue && !this.CommaPropMatcher.Specified)
        {
          partialMatch = new MatchResult(true);
        }
        else
        {
          partialMatch = MatchResult.Fail;
        }
        if (!partialMatch.Success) return partialMatch;
        result = result.Combine(partialMatch);
        if (asSfLtrim.Character.HasValue && this.CharacterPropMatcher.Specified)
        {
          partialMatch = this.CharacterPropMatcher.Matcher.MatchCompound(asSfLtrim.Character.Value);
        }
        else if (!asSfLtrim.Character.HasValue && !this.CharacterPropMatcher.Specified)
        {
          partialMatch = new MatchResult(true);
        }
        else
        {
          partialMatch = MatchResult.Fail;
        }
        if (!partialMatch.Success) return partialMatch;
        result = result.Combine(partialMatch);

        return result;
      }
      else
      {
        return MatchResult.Fail;
      }
    }

    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                                                                 IMatchResult currBs,
                                                                 IMatchContext ctxt)
    {
      var bs = currBs;

      if (compound is Miberia.SnowFlake.Sql.Ast.SfLtrim)
      {
        Miberia.SnowFlake.Sql.Ast.SfLtrim asSfLtrim = 
          (Miberia.SnowFlake.Sql.Ast.SfLtrim)compound;
        IEnumerable<IMatchResult> partialMatches;

        foreach (var partial1 in this.SourcePropMatcher.MultiMatchCompound(asSfLtrim.Source, 
                                                                            bs, 
                                                                            ctxt))
        {
          bs = partial1;
          if (asSfLtrim.Comma.HasValue && this.CommaPropMatcher.Specified)
          {
            partialMatches = this.CommaPropMatcher.Matcher.MultiMatchAtom(asSfLtrim.Comma.Value, 
                                                                          bs, 
                                                                          ctxt);
          }
          else if (!asSfLtrim.Comma.HasValue && !this.CommaPropMatcher.Specified)
          {
            partialMatches = MatchResult.SingleElementSequence(bs);
          }
          else
          {
            break;
          }
          foreach (var partial2 in partialMatches)
          {
            bs = partial2;
            if (asSfLtrim.Character.HasValue && this.CharacterPropMatcher.Specified)
            {
              partialMatches = this.CharacterPropMatcher.Matcher.MultiMatchCompound(asSfLtrim.Character.Value, 
                                                                                    bs, 
                                                                                    ctxt);
            }
            else if (!asSfLtrim.Character.HasValue && !this.CharacterPropMatcher.Specified)
            {
              partialMatches = MatchResult.SingleElementSequence(bs);
            }
            else
            {
              yield break;
            }
            foreach (var partial3 in partialMatches)
            {
              bs = partial3;
              yield return bs;
            }
          }
        }
      }
    }

    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("SfLtrim _");

      builder.Append(": (");

      builder.Append("(");
      builder.Append("@`_.Source` :");
      this.SourcePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");

      builder.Append("&");

      builder.Append("(");
      builder.Append("@`_.Comma` :");
      this.CommaPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");

      builder.Append("&");

      builder.Append("(");
      builder.Append("@`_.Character` :");
      this.CharacterPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");

      builder.Append(")");

      builder.Append(")");
    }

  }

  /// <summary>
  /// Matcher for items of type <see cref="Miberia.SnowFlake.Sql.Ast.SfRtrim"/>
  /// </summary>
  public class SfRtrimMatcher : BaseTypeMatcher
  {
    private IMatcher SourcePropMatcher;
    private OptionMatcher CommaPropMatcher;
    private OptionMatcher CharacterPropMatcher;
    public SfRtrimMatcher(IMatcher SourcePropMatcher,
                          OptionMatcher CommaPropMatcher,
                          OptionMatcher CharacterPropMatcher)
    {
      this.SourcePropMatcher  = SourcePropMatcher;
      this.CommaPropMatcher  = CommaPropMatcher;
      this.CharacterPropMatcher  = CharacterPropMatcher;
    }

    public override IMatchResult Match(ICompound compound)
    {

      if (compound is Miberia.SnowFlake.Sql.Ast.SfRtrim)
      {
        IMatchResult partialMatch;
        Miberia.SnowFlake.Sql.Ast.SfRtrim asSfRtrim = 
          (Miberia.SnowFlake.Sql.Ast.SfRtrim)compound;

        IMatchResult result = new MatchResult(true);
        partialMatch = this.SourcePropMatcher.MatchCompound(asSfRtrim.Source);
        if (!partialMatch.Success) return partialMatch;
        result = result.Combine(partialMatch);
        if (asSfRtrim.Comma.HasValue && this.CommaPropMatcher.Specified)
        {
          partialMatch = this.CommaPropMatcher.Matcher.MatchAtom(asSfRtrim.Comma.Value);
        }
        else if (!asSfRtrim.Comma.HasValue && !this.CommaPropMatcher.Specified)
        {
          partialMatch = new MatchResult(true);
        }
        else
        {
          partialMatch = MatchResult.Fail;
        }
        if (!partialMatch.Success) return partialMatch;
        result = result.Combine(partialMatch);
        if (asSfRtrim.Character.HasValue && this.CharacterPropMatcher.Specified)
        {
          partialMatch = this.CharacterPropMatcher.Matcher.MatchCompound(asSfRtrim.Character.Value);
        }
        else if (!asSfRtrim.Character.HasValue && !this.CharacterPropMatcher.Specified)
        {
          partialMatch = new MatchResult(true);
        }
        else
        {
          partialMatch = MatchResult.Fail;
        }
        if (!partialMatch.Success) return partialMatch;
        result = result.Combine(partialMatch);

        return result;
      }
      else
      {
        return MatchResult.Fail;
      }
    }

    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound,
                                                                 IMatchResult currBs,
                                                                 IMatchContext ctxt)
    {
      var bs = currBs;

      if (compound is Miberia.SnowFlake.Sql.Ast.SfRtrim)
      {
        Miberia.SnowFlake.Sql.Ast.SfRtrim asSfRtrim = 
          (Miberia.SnowFlake.Sql.Ast.SfRtrim)compound;
        IEnumerable<IMatchResult> partialMatches;

        foreach (var partial1 in this.SourcePropMatcher.MultiMatchCompound(asSfRtrim.Source, 
                                                                            bs, 
                                                                            ctxt))
        {
          bs = partial1;
          if (asSfRtrim.Comma.HasValue && this.CommaPropMatcher.Specified)
          {
            partialMatches = this.CommaPropMatcher.Matcher.MultiMatchAtom(asSfRtrim.Comma.Value, 
                                                                          bs, 
                                                                          ctxt);
          }
          else if (!asSfRtrim.Comma.HasValue && !this.CommaPropMatcher.Specified)
          {
            partialMatches = MatchResult.SingleElementSequence(bs);
          }
          else
          {
            break;
          }
          foreach (var partial2 in partialMatches)
          {
            bs = partial2;
            if (asSfRtrim.Character.HasValue && this.CharacterPropMatcher.Specified)
            {
              partialMatches = this.CharacterPropMatcher.Matcher.MultiMatchCompound(asSfRtrim.Character.Value, 
                                                                                    bs, 
                                                                                    ctxt);
            }
            else if (!asSfRtrim.Character.HasValue && !this.CharacterPropMatcher.Specified)
            {
              partialMatches = MatchResult.SingleElementSequence(bs);
            }
            else
            {
              yield break;
            }
            foreach (var partial3 in partialMatches)
            {
              bs = partial3;
              yield return bs;
            }
          }
        }
      }
    }

    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");
      builder.Append("SfRtrim _");

      builder.Append(": (");

      builder.Append("(");
      builder.Append("@`_.Source` :");
      this.SourcePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");

      builder.Append("&");

      builder.Append("(");
      builder.Append("@`_.Comma` :");
      this.CommaPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");

      builder.Append("&");

      builder.Append("(");
      builder.Append("@`_.Character` :");
      this.CharacterPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");

      builder.Append(")");

      builder.Append(")");
    }

  }

  /// <summary>
  /// Matcher for items of type <see cref="Miberia.SnowFlake.Sql.Ast.SfSampleClause"/>
  /// </summary>
  public partial class SfSampleClauseMatcher : BaseTypeMatcher
  {
    private OptionMatcher SamplingMethodPropMatcher;
    private OptionMatcher WithPropMatcher;
    private OptionMatcher ReplacementPropMatcher;
    private OptionMatcher RandomizedPropMatcher;
    private OptionMatcher AllocationPropMatcher;
    private IMatcher SampleValuePropMatcher;
    private OptionMatcher SeedPropMatcher;
    public SfSampleClauseMatcher(OptionMatcher SamplingMethodPropMatcher,
                                  OptionMatcher WithPropMatcher,
                                  OptionMatcher ReplacementPropMatcher,
                                  OptionMatcher RandomizedPropMatcher,
                                  OptionMatcher AllocationPropMatcher,
                                  IMatcher SampleValuePropMatcher,
                                  OptionMatcher SeedPropMatcher)
    {
      this.SamplingMethodPropMatcher  = SamplingMethodPropMatcher;
      this.WithPropMatcher  = WithPropMatcher;
      this.ReplacementPropMatcher  = ReplacementPropMatcher;
      this.RandomizedPropMatcher  = RandomizedPropMatcher;
      this.AllocationPropMatcher  = AllocationPropMatcher;
      this.SampleValuePropMatcher  = SampleValuePropMatcher;
      this.SeedPropMatcher  = SeedPropMatcher;
    }

    public override IMatchResult Match(ICompound compound)
    {

      if (compound is Miberia.SnowFlake.Sql.Ast.SfSampleClause)
      {
        IMatchResult partialMatch;
        Miberia.SnowFlake.Sql.Ast.SfSampleClause asSfSampleClause = 
          (Miberia.SnowFlake.Sql.Ast.SfSampleClause)compound;

        IMatchResult result = new MatchResult(true);
        if (asSfSampleClause.SamplingMethod.HasValue && this.SamplingMethodPropMatcher.Specified)
        {
          partialMatch = this.SamplingMethodPropMatcher.Matcher.MatchAtom(asSfSampleClause.SamplingMethod.Value);
        }
        else if (!asSfSampleClause.SamplingMethod.HasValue && !this.SamplingMethodPropMatcher.Specified)
        {
          partialMatch = new MatchResult(true);
        }
        else
        {
          partialMatch = MatchResult.Fail;
        }
        if (!partialMatch.Success) return partialMatch;
        result = result.Combine(partialMatch);
        if (asSfSampleClause.With.HasValue && this.WithPropMatcher.Specified)
        {
          partialMatch = this.WithPropMatcher.Matcher.MatchAtom(asSfSampleClause.With.Value);
        }
        else if (!asSfSampleClause.With.HasValue && !this.WithPropMatcher.Specified)
        {
          partialMatch = new MatchResult(true);
        }
        else
        {
          partialMatch = MatchResult.Fail;
        }
        if (!partialMatch.Success) return partialMatch;
        result = result.Combine(partialMatch);
        if (asSfSampleClause.Replacement.HasValue && this.ReplacementPropMatcher.Specified)
        {
          partialMatch = this.ReplacementPropMatcher.Matcher.MatchAtom(asSfSampleClause.Replacement.Value);
        }
        else if (!asSfSampleClause.Replacement.HasValue && !this.ReplacementPropMatcher.Specified)
        {
          partialMatch = new MatchResult(true);
        }
        else
        {
          partialMatch = MatchResult.Fail;
        }
        if (!partialMatch.Success) return partialMatch;
        result = result.Combine(partialMatch);
        if (asSfSampleClause.Randomized.HasValue && this.RandomizedPropMatcher.Specified)
        {
          partialMatch = this.RandomizedPropMatcher.Matcher.MatchAtom(asSfSampleClause.Randomized.Value);
        }
        else if (!asSfSampleClause.Randomized.HasValue && !this.RandomizedPropMatcher.Specified)
        {
          partialMatch = new MatchResult(true);
        }
        else
        {
          partialMatch = MatchResult.Fail;
        }
        if (!partialMatch.Success) return partialMatch;
        result = result.Combine(partialMatch);
        if (asSfSampleClause.Allocation.HasValue && this.AllocationPropMatcher.Specified)
        {
          partialMatch = this.AllocationPropMatcher.Matcher.MatchAtom(asSfSampleClause.Allocation.Value);
        }
        else if (!asSfSampleClause.Allocation.HasValue && !this.AllocationPropMatcher.Specified)
        {
          partialMatch = new MatchResult(true);
        }
        else
        {
          partialMatch = MatchResult.Fail;
        }
        if (!partialMatch.Success) return partialMatch;
        result = result.Combine(partialMatch);
        partialMatch = this.SampleValuePropMatcher.MatchCompound(asSfSampleClause.SampleValue);
        if (!partialMatch.Success) return partialMatch;
        result = result.Combine(partialMatch);
        if (asSfSampleClause.Seed.HasValue && this.SeedPropMatcher.Specified)
        {
          partialMatch = this.SeedPropMatcher.Matcher.MatchCompound(asSfSampleClause.Seed.Value);
        }
        else if (!asSfSampleClause.Seed.HasValue && !this.SeedPropMatcher.Specified)
        {
          partialMatch = new MatchResult(true);
        }
        else
        {
          partialMatch = MatchResult.Fail;
        }
        if (!partialMatch.Success) return partialMatch;
        result = result.Combine(partialMatch);

        return result;
      }
      else
      {
        return MatchResult.Fail;
      }
    }
  }
}

}
