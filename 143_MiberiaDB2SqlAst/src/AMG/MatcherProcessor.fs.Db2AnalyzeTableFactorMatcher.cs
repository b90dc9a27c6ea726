/*
 * Matches a Db2AnalyzeTableFactor by testing its Name, StringValue and Options, in that order,
 * with three child matchers supplied to the constructor. Match stops at the first failing child
 * and returns that child's failed result; otherwise it merges the successes with Combine.
 * MultiMatchCompound nests the three children so each one starts from the bindings left by the one
 * before. GenerateMatchinePattern writes the same three tests as a text conjunction.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

#nullable enable

namespace Miberia.DB2.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
    public class Db2AnalyzeTableFactorMatcher : BaseTypeMatcher
    {
      private IMatcher NamePropMatcher;

      private IMatcher StringValuePropMatcher;

      /// <summary>
      /// Matches the Options list as a sequence rather than as a single compound.
      /// </summary>
      private ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;

      public Db2AnalyzeTableFactorMatcher(IMatcher NamePropMatcher, IMatcher StringValuePropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher) {
        this.NamePropMatcher = NamePropMatcher;
        this.StringValuePropMatcher = StringValuePropMatcher;
        this.OptionsPropMatcher = OptionsPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is Db2AnalyzeTableFactor Db2AnalyzeTableFactor)
        {
          IMatchResult result = new MatchResult(true);
          IMatchResult temp;
          temp = this.NamePropMatcher.MatchCompound(Db2AnalyzeTableFactor.Name);
          // Returning early keeps the later children from running once the match is already lost.
          if (!temp.Success)
          { return temp; }
          result = result.Combine(temp);
          temp = this.StringValuePropMatcher.MatchCompound(Db2AnalyzeTableFactor.StringValue);
          if (!temp.Success)
          { return temp; }
          result = result.Combine(temp);
          // Index 0 makes the sequence match start at the first option.
          temp = this.OptionsPropMatcher.Match(0, Db2AnalyzeTableFactor.Options);
          if (!temp.Success)
          { return temp; }
          result = result.Combine(temp);
          return result;
        }
        else
        { return MatchResult.Fail; }
      }

      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult result = currBs;
        if (compound is Db2AnalyzeTableFactor Db2AnalyzeTableFactor)
        {
          // One result is yielded for each path through the nested loops. If Name yields 2
          // results, StringValue yields 1 for each, and Options yields 3 for each, then 6 results
          // come out. Any stage that yields nothing cuts its path off.
          foreach (IMatchResult t0 in this.NamePropMatcher.MultiMatchCompound(Db2AnalyzeTableFactor.Name, result, ctxt))
          {
            result = t0;
            foreach (IMatchResult t1 in this.StringValuePropMatcher.MultiMatchCompound(Db2AnalyzeTableFactor.StringValue, result, ctxt))
            {
              result = t1;
              foreach (IMatchResult t2 in this.OptionsPropMatcher.MultiMatch(0, Db2AnalyzeTableFactor.Options, result, ctxt))
              {
                result = t2;
                yield return result;
              }
            }
          }
        }
      }

      /// <summary>
      /// Writes text of the shape (Db2AnalyzeTableFactor _: ((@`_.Name` :…)&amp;(@`_.StringValue`
      /// :…)&amp;(@`_.Options` :…))), and each child matcher fills in its own part.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("Db2AnalyzeTableFactor _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Name` :");
        this.NamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.StringValue` :");
        this.StringValuePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Options` :");
        this.OptionsPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
  }
}
