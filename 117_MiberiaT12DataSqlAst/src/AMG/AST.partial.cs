/*
 * Matchers for several syntax-tree node types, each nested in MatcherProcessor and derived from
 * BaseTypeMatcher, holding one sub-matcher per node property. Required compound properties use an
 * IMatcher, optional ones an OptionMatcher whose Specified flag says whether the pattern expects a
 * value, and list properties an ISeqMatcher. Match gives one yes/no answer by combining the
 * bindings of each property in a fixed order and stopping at the first failure. MultiMatchCompound
 * threads the caller's bindings through nested loops, one per property, and lazily yields every
 * complete combination. GenerateMatchinePattern writes the pattern as text by recursing into the
 * property matchers in the same order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace  Miberia.T12Data.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor
       : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
  {
    public partial class TdAlterPartitioningPartitionMatcher
      : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {

      /// <summary>
      /// Enumerates every match of a TdAlterPartitioningPartition node by visiting Lpar,
      /// PartitioningLevel, Rpar and FirstWith in that order, each nested loop handing its bindings
      /// to the next matcher, so a yielded result carries the bindings of all four; a compound of
      /// any other type yields nothing.
      /// </summary>
      public override IEnumerable<IMatchResult>
      MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        // bindings is overwritten from each loop variable before the next matcher is called, so
        // every inner step starts from the alternative currently chosen by the loop around it
        // rather than from whatever an earlier sibling alternative left behind.
        var bindings = currBs;
        if (compound is TdAlterPartitioningPartition)
        {
          TdAlterPartitioningPartition node = (TdAlterPartitioningPartition)compound;
          IEnumerable<IMatchResult> LparMatches;
          // Optional-property rule: a present value with a specified matcher is delegated to that
          // matcher; an absent value with an unspecified matcher passes once with the bindings
          // unchanged; a present value against an unspecified matcher, or the reverse, ends the
          // enumeration. These checks depend only on the node and the pattern, so such a mismatch
          // appears on the first pass, before anything is yielded.
          if ((node.Lpar.HasValue && LparPropMatcher.Specified))
            LparMatches = LparPropMatcher.Matcher.MultiMatchAtom(node.Lpar.Value,
              bindings, ctxt);
          else if ((!node.Lpar.HasValue && !LparPropMatcher.Specified))
            LparMatches = MatchResult.SingleElementSequence(bindings);
          else yield break;
          foreach (var LparMatch in LparMatches)
          {
            bindings = LparMatch;
            // The sequence matcher may produce zero, one or many alternatives for the list; each
            // one drives a fresh evaluation of the Rpar and FirstWith steps below, and zero
            // alternatives means no result at all.
            foreach (var PartitioningLevelMatch in PartitioningLevelPropMatcher.MultiMatch(0, node.PartitioningLevel, bindings, ctxt))
            {
              bindings = PartitioningLevelMatch;
              IEnumerable<IMatchResult> RparMatches;
              if ((node.Rpar.HasValue && RparPropMatcher.Specified))
                RparMatches = RparPropMatcher.Matcher.MultiMatchAtom(node.Rpar.Value,
                  bindings, ctxt);
              else if ((!node.Rpar.HasValue && !RparPropMatcher.Specified))
                RparMatches = MatchResult.SingleElementSequence(bindings);
              else yield break;
          foreach (var RparMatch in RparMatches)
          {
            bindings = RparMatch;
              IEnumerable<IMatchResult> FirstWithMatches;
              if ((node.FirstWith.HasValue && FirstWithPropMatcher.Specified))
                FirstWithMatches = FirstWithPropMatcher.Matcher.MultiMatchCompound(node.FirstWith.Value,
                  bindings, ctxt);
              else if ((!node.FirstWith.HasValue && !FirstWithPropMatcher.Specified))
                FirstWithMatches = MatchResult.SingleElementSequence(bindings);
              else yield break;
          foreach (var FirstWithMatch in FirstWithMatches)
          {
            bindings = FirstWithMatch;
            // Reached only when all four properties have matched along the current path through
            // the loops.
            yield return bindings;
          }
          }
            }
          }
        }
      }
      /// <summary>
      /// Writes the pattern as text with the four property sub-patterns joined by '&amp;'; with
      /// sub-patterns A, B, C and D the output is (TdAlterPartitioningPartition _: ((@`_.Lpar`
      /// :A)&amp;(@`_.PartitioningLevel` :B)&amp;(@`_.Rpar` :C)&amp;(@`_.FirstWith` :D))).
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdAlterPartitioningPartition _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Lpar`");
        builder.Append(" :");
        LparPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.PartitioningLevel`");
        builder.Append(" :");
        PartitioningLevelPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Rpar`");
        builder.Append(" :");
        RparPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.FirstWith`");
        builder.Append(" :");
        FirstWithPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches TdDropRangeExpression nodes on a required RangeExpression and an optional
    /// AddRangeExpression.
    /// </summary>
    public class TdDropRangeExpressionMatcher
      : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {

      /// <summary>
      /// Always applied, because RangeExpression is matched without any presence check.
      /// </summary>
      IMatcher RangeExpressionPropMatcher;
      /// <summary>
      /// Its Specified flag must agree with whether the node has an AddRangeExpression; otherwise
      /// matching fails.
      /// </summary>
      OptionMatcher AddRangeExpressionPropMatcher;


      public TdDropRangeExpressionMatcher (IMatcher RangeExpressionPropMatcher, OptionMatcher AddRangeExpressionPropMatcher)
      {
        this.RangeExpressionPropMatcher = RangeExpressionPropMatcher;
        this.AddRangeExpressionPropMatcher = AddRangeExpressionPropMatcher;
      }
      /// <summary>
      /// Starts from an empty success and combines the bindings of RangeExpression, then of
      /// AddRangeExpression. A failing RangeExpression result is returned unchanged instead of
      /// MatchResult.Fail.
      /// </summary>
      public override IMatchResult
      Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is TdDropRangeExpression)
        {
          TdDropRangeExpression node = (TdDropRangeExpression)compound;
          IMatchResult bindings;
          IMatchResult m;
          result = new MatchResult(true);
          m = RangeExpressionPropMatcher.MatchCompound(node.RangeExpression);
          if (!m.Success) return m; else result = result.Combine(m);
          // Example: a node without AddRangeExpression against a pattern whose option is specified
          // falls to the last branch and gives MatchResult.Fail.
          if (node.AddRangeExpression.HasValue && AddRangeExpressionPropMatcher.Specified)
            bindings = AddRangeExpressionPropMatcher.Matcher.MatchCompound(node.AddRangeExpression.Value);
          else if (!node.AddRangeExpression.HasValue && !AddRangeExpressionPropMatcher.Specified)
            bindings = new MatchResult(true);
          else bindings = MatchResult.Fail;
          if (!bindings.Success) return bindings; else result = result.Combine(bindings);
        }
        else
          result = MatchResult.Fail;
        return result;
      }

      /// <summary>
      /// Yields one result for each pairing of a RangeExpression alternative with an
      /// AddRangeExpression alternative, starting from the caller's bindings.
      /// </summary>
      public override IEnumerable<IMatchResult>
      MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var bindings = currBs;
        if (compound is TdDropRangeExpression)
        {
          TdDropRangeExpression node = (TdDropRangeExpression)compound;
          foreach (var RangeExpressionMatch in RangeExpressionPropMatcher.MultiMatchCompound(node.RangeExpression, bindings, ctxt))
          {
            bindings = RangeExpressionMatch;
            IEnumerable<IMatchResult> AddRangeExpressionMatches;
            // On a presence mismatch, the unnumbered else break leaves the RangeExpression loop,
            // so the method ends and yields nothing more even if other RangeExpression
            // alternatives remain.
            if ((node.AddRangeExpression.HasValue && AddRangeExpressionPropMatcher.Specified))
              AddRangeExpressionMatches = AddRangeExpressionPropMatcher.Matcher.MultiMatchCompound(node.AddRangeExpression.Value,
                bindings, ctxt);
            else if ((!node.AddRangeExpression.HasValue && !AddRangeExpressionPropMatcher.Specified))
              AddRangeExpressionMatches = MatchResult.SingleElementSequence(bindings);
            else break;
            foreach (var AddRangeExpressionMatch in AddRangeExpressionMatches)
            {
              bindings = AddRangeExpressionMatch;
              yield return bindings;
            }
          }
        }
      }
      /// <summary>
      /// With sub-patterns R and A this writes (TdDropRangeExpression _: ((@`_.RangeExpression`
      /// :R)&amp;(@`_.AddRangeExpression` :A))).
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdDropRangeExpression _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.RangeExpression`");
        builder.Append(" :");
        RangeExpressionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.AddRangeExpression`");
        builder.Append(" :");
        AddRangeExpressionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches TdNotPartitioned nodes on their type alone; the class holds no property matchers.
    /// </summary>
    public class TdNotPartitionedMatcher
      : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {

      /// <summary>
      /// Succeeds with empty bindings when the compound is a TdNotPartitioned and fails for any
      /// other type.
      /// </summary>
      public override IMatchResult
      Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is TdNotPartitioned)
        {
          TdNotPartitioned node = (TdNotPartitioned)compound;
          result = new MatchResult(true);
        }
        else
          result = MatchResult.Fail;
        return result;
      }

      public override IEnumerable<IMatchResult>
      MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var bindings = currBs;
        if (compound is TdNotPartitioned)
        {
          TdNotPartitioned node = (TdNotPartitioned)compound;
            // Yields the caller's bindings unchanged exactly once, so this node adds no bindings
            // to a multi-match.
            yield return bindings;
          }
        
      }
      /// <summary>
      /// Writes (TdNotPartitioned _) with no property part, since nothing beyond the type is
      /// tested.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdNotPartitioned _");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches TdAlterTableAddNormalize nodes through their one required Normalize property.
    /// </summary>
    public class TdAlterTableAddNormalizeMatcher
      : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {

      IMatcher NormalizePropMatcher;


      public TdAlterTableAddNormalizeMatcher (IMatcher NormalizePropMatcher)
      {
        this.NormalizePropMatcher = NormalizePropMatcher;
      }
      /// <summary>
      /// The result is the empty success combined with the Normalize result; a failing Normalize
      /// result is returned as is.
      /// </summary>
      public override IMatchResult
      Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is TdAlterTableAddNormalize)
        {
          TdAlterTableAddNormalize node = (TdAlterTableAddNormalize)compound;
          IMatchResult m;
          result = new MatchResult(true);
          m = NormalizePropMatcher.MatchCompound(node.Normalize);
          if (!m.Success) return m; else result = result.Combine(m);
        }
        else
          result = MatchResult.Fail;
        return result;
      }

      /// <summary>
      /// Yields exactly the alternatives the Normalize matcher produces from the caller's bindings,
      /// one for one.
      /// </summary>
      public override IEnumerable<IMatchResult>
      MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var bindings = currBs;
        if (compound is TdAlterTableAddNormalize)
        {
          TdAlterTableAddNormalize node = (TdAlterTableAddNormalize)compound;
          foreach (var NormalizeMatch in NormalizePropMatcher.MultiMatchCompound(node.Normalize, bindings, ctxt))
          {
            bindings = NormalizeMatch;
            yield return bindings;
          }
        }
      }
      /// <summary>
      /// With sub-pattern N this writes (TdAlterTableAddNormalize _: ((@`_.Normalize` :N))).
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdAlterTableAddNormalize _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Normalize`");
        builder.Append(" :");
        NormalizePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches TdAlterOptionsAddColumnName nodes on five properties: optional Keyword, Lpar, Rpar
    /// and NodeValue, and a ColumnValue list.
    /// </summary>
    public class TdAlterOptionsAddColumnNameMatcher
      : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {

      OptionMatcher KeywordPropMatcher;
      OptionMatcher LparPropMatcher;
      /// <summary>
      /// Matches the ColumnValue list of SqlTableElement items and is applied with no presence
      /// check.
      /// </summary>
      ISeqMatcher<SqlTableElement> ColumnValuePropMatcher;
      OptionMatcher RparPropMatcher;
      OptionMatcher NodeValuePropMatcher;


      /// <summary>
      /// Parameters follow the same property order used by Match, MultiMatchCompound and the
      /// generated pattern.
      /// </summary>
      public TdAlterOptionsAddColumnNameMatcher (OptionMatcher KeywordPropMatcher, OptionMatcher LparPropMatcher, ISeqMatcher<SqlTableElement> ColumnValuePropMatcher, OptionMatcher RparPropMatcher, OptionMatcher NodeValuePropMatcher)
      {
        this.KeywordPropMatcher = KeywordPropMatcher;
        this.LparPropMatcher = LparPropMatcher;
        this.ColumnValuePropMatcher = ColumnValuePropMatcher;
        this.RparPropMatcher = RparPropMatcher;
        this.NodeValuePropMatcher = NodeValuePropMatcher;
      }
      /// <summary>
      /// Checks Keyword, Lpar, ColumnValue, Rpar and NodeValue in that order, combining each
      /// success into result and returning at the first failure. Lpar and Rpar are matched with
      /// MatchAtom, while Keyword and NodeValue are matched with MatchCompound.
      /// </summary>
      public override IMatchResult
      Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is TdAlterOptionsAddColumnName)
        {
          TdAlterOptionsAddColumnName node = (TdAlterOptionsAddColumnName)compound;
          IMatchResult bindings;
          result = new MatchResult(true);
          if (node.Keyword.HasValue && KeywordPropMatcher.Specified)
            bindings = KeywordPropMatcher.Matcher.MatchCompound(node.Keyword.Value);
          else if (!node.Keyword.HasValue && !KeywordPropMatcher.Specified)
            bindings = new MatchResult(true);
          else bindings = MatchResult.Fail;
          // Returning here skips the later properties, so their matchers are never run once an
          // earlier property fails.
          if (!bindings.Success) return bindings; else result = result.Combine(bindings);
          if (node.Lpar.HasValue && LparPropMatcher.Specified)
            bindings = LparPropMatcher.Matcher.MatchAtom(node.Lpar.Value);
          else if (!node.Lpar.HasValue && !LparPropMatcher.Specified)
            bindings = new MatchResult(true);
          else bindings = MatchResult.Fail;
          if (!bindings.Success) return bindings; else result = result.Combine(bindings);
          // The list always goes through the sequence matcher; an empty list passes or fails as
          // that matcher decides.
          bindings = ColumnValuePropMatcher.Match(0, node.ColumnValue);
          if (!bindings.Success) return bindings; else result = result.Combine(bindings);
          if (node.Rpar.HasValue && RparPropMatcher.Specified)
            bindings = RparPropMatcher.Matcher.MatchAtom(node.Rpar.Value);
          else if (!node.Rpar.HasValue && !RparPropMatcher.Specified)
            bindings = new MatchResult(true);
          else bindings = MatchResult.Fail;
          if (!bindings.Success) return bindings; else result = result.Combine(bindings);
          if (node.NodeValue.HasValue && NodeValuePropMatcher.Specified)
            bindings = NodeValuePropMatcher.Matcher.MatchCompound(node.NodeValue.Value);
          else if (!node.NodeValue.HasValue && !NodeValuePropMatcher.Specified)
            bindings = new MatchResult(true);
          else bindings = MatchResult.Fail;
          if (!bindings.Success) return bindings; else result = result.Combine(bindings);
        }
        else
          result = MatchResult.Fail;
        return result;
      }

      public override IEnumerable<IMatchResult>
      MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var bindings = currBs;
        if (compound is TdAlterOptionsAddColumnName)
        {
          TdAlterOptionsAddColumnName node = (TdAlterOptionsAddColumnName)compound;
          // Five nested loops, one per property, each starting from the bindings chosen by the
          // loop around it. A presence mismatch on Keyword, Rpar or NodeValue stops the method
          // through yield break; one on Lpar uses break to leave the Keyword loop, which also ends
          // the method.
          IEnumerable<IMatchResult> KeywordMatches;
          if ((node.Keyword.HasValue && KeywordPropMatcher.Specified))
            KeywordMatches = KeywordPropMatcher.Matcher.MultiMatchCompound(node.Keyword.Value,
              bindings, ctxt);
          else if ((!node.Keyword.HasValue && !KeywordPropMatcher.Specified))
            KeywordMatches = MatchResult.SingleElementSequence(bindings);
          else yield break;
          foreach (var KeywordMatch in KeywordMatches)
          {
            bindings = KeywordMatch;
            IEnumerable<IMatchResult> LparMatches;
            if ((node.Lpar.HasValue && LparPropMatcher.Specified))
              LparMatches = LparPropMatcher.Matcher.MultiMatchAtom(node.Lpar.Value,
                bindings, ctxt);
            else if ((!node.Lpar.HasValue && !LparPropMatcher.Specified))
              LparMatches = MatchResult.SingleElementSequence(bindings);
            else break;
            foreach (var LparMatch in LparMatches)
            {
              bindings = LparMatch;
              // Each ColumnValue alternative restarts the Rpar and NodeValue steps from its own
              // bindings.
              foreach (var ColumnValueMatch in ColumnValuePropMatcher.MultiMatch(0, node.ColumnValue, bindings, ctxt))
              {
                bindings = ColumnValueMatch;
                IEnumerable<IMatchResult> RparMatches;
                if ((node.Rpar.HasValue && RparPropMatcher.Specified))
                  RparMatches = RparPropMatcher.Matcher.MultiMatchAtom(node.Rpar.Value,
                    bindings, ctxt);
                else if ((!node.Rpar.HasValue && !RparPropMatcher.Specified))
                  RparMatches = MatchResult.SingleElementSequence(bindings);
                else yield break;
            foreach (var RparMatch in RparMatches)
            {
              bindings = RparMatch;
                IEnumerable<IMatchResult> NodeValueMatches;
                if ((node.NodeValue.HasValue && NodeValuePropMatcher.Specified))
                  NodeValueMatches = NodeValuePropMatcher.Matcher.MultiMatchCompound(node.NodeValue.Value,
                    bindings, ctxt);
                else if ((!node.NodeValue.HasValue && !NodeValuePropMatcher.Specified))
                  NodeValueMatches = MatchResult.SingleElementSequence(bindings);
                else yield break;
            foreach (var NodeValueMatch in NodeValueMatches)
            {
              bindings = NodeValueMatch;
              // Each yielded result holds the bindings accumulated through all five properties
              // along this path.
              yield return bindings;
            }
            }
              }
            }
          }
        }
      }
      /// <summary>
      /// Writes the five property sub-patterns in order, joined by '&amp;', inside
      /// (TdAlterOptionsAddColumnName _: (...)).
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdAlterOptionsAddColumnName _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Keyword`");
        builder.Append(" :");
        KeywordPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Lpar`");
        builder.Append(" :");
        LparPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ColumnValue`");
        builder.Append(" :");
        ColumnValuePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Rpar`");
        builder.Append(" :");
        RparPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.NodeValue`");
        builder.Append(" :");
        NodeValuePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    /// <summary>
    /// Matches TdAlterOptionsAddColumnNameConstraint nodes by their ColumnNames list alone.
    /// </summary>
    public class TdAlterOptionsAddColumnNameConstraintMatcher
      : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {

      /// <summary>
      /// Sequence matcher for the list of SqlName items.
      /// </summary>
      ISeqMatcher<SqlName> ColumnNamesPropMatcher;


      public TdAlterOptionsAddColumnNameConstraintMatcher (ISeqMatcher<SqlName> ColumnNamesPropMatcher)
      {
        this.ColumnNamesPropMatcher = ColumnNamesPropMatcher;
      }
      public override IMatchResult
      Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is TdAlterOptionsAddColumnNameConstraint)
        {
          TdAlterOptionsAddColumnNameConstraint node = (TdAlterOptionsAddColumnNameConstraint)compound;
          IMatchResult m;
          result = new MatchResult(true);
          // The whole result comes from the sequence matcher; on failure its own result is
          // returned, otherwise it is combined with the empty success.
          m = ColumnNamesPropMatcher.Match(0, node.ColumnNames);
          if (!m.Success) return m; else result = result.Combine(m);
        }
        else
          result = MatchResult.Fail;
        return result;
      }

      public override IEnumerable<IMatchResult>
      MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        var bindings = currBs;
        if (compound is TdAlterOptionsAddColumnNameConstraint)
        {
          TdAlterOptionsAddColumnNameConstraint node = (TdAlterOptionsAddColumnNameConstraint)compound;
          // Yields each alternative the sequence matcher produces from the caller's bindings, with
          // nothing added.
          foreach (var ColumnNamesMatch in ColumnNamesPropMatcher.MultiMatch(0, node.ColumnNames, bindings, ctxt))
          {
            bindings = ColumnNamesMatch;
            yield return bindings;
          }
        }
      }
      /// <summary>
      /// With list sub-pattern L this writes (TdAlterOptionsAddColumnNameConstraint _:
      /// ((@`_.ColumnNames` :L))).
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("TdAlterOptionsAddColumnNameConstraint _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.ColumnNames`");
        builder.Append(" :");
        ColumnNamesPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
    public partial class TdAlterOptionsDropCheckMatcher
      : Zenletia.Common.Tools.Matching.BaseTypeMatcher
    {

      /// <summary>
      /// Both properties are optional, so each Specified flag must agree with whether the node has
      /// a value.
      /// </summary>
      OptionMatcher ConstraintPropMatcher;
      OptionMatcher NamePropMatcher;


      public TdAlterOptionsDropCheckMatcher (OptionMatcher ConstraintPropMatcher, OptionMatcher NamePropMatcher)
      {
        this.ConstraintPropMatcher = ConstraintPropMatcher;
        this.NamePropMatcher = NamePropMatcher;
      }
      /// <summary>
      /// Checks Constraint with MatchAtom and then Name with MatchCompound, applying the
      /// optional-property rule to each. The result combines both successes; a presence mismatch on
      /// either gives MatchResult.Fail.
      /// </summary>
      public override IMatchResult
      Match(ICompound compound)
      {
        IMatchResult result;
        if (compound is TdAlterOptionsDropCheck)
        {
          TdAlterOptionsDropCheck node = (TdAlterOptionsDropCheck)compound;
          IMatchResult bindings;
          result = new MatchResult(true);
          if (node.Constraint.HasValue && ConstraintPropMatcher.Specified)
            bindings = ConstraintPropMatcher.Matcher.MatchAtom(node.Constraint.Value);
          else if (!node.Constraint.HasValue && !ConstraintPropMatcher.Specified)
            bindings = new MatchResult(true);
          else bindings = MatchResult.Fail;
          if (!bindings.Success) return bindings; else result = result.Combine(bindings);
          // Runs only when Constraint succeeded, because a failure there has already returned.
          if (node.Name.HasValue && NamePropMatcher.Specified)
            bindings = NamePropMatcher.Matcher.MatchCompound(node.Name.Value);
          else if (!node.Name.HasValue && !NamePropMatcher.Specified)
            bindings = new MatchResult(true);
          else bindings = MatchResult.Fail;
          if (!bindings.Success) return bindings; else result = result.Combine(bindings);
        }
        else
          result = MatchResult.Fail;
        return result;
      }
    }
  }
}
