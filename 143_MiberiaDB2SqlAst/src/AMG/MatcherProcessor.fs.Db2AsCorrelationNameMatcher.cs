/*
 * Matches a Db2AsCorrelationName against three optional properties, Aas, CorrelationName and
 * ColumnNameList, each paired with an OptionMatcher. A property that has a value needs a Specified
 * option and is then handed to that option's inner matcher. A property with no value needs an
 * unspecified option and counts as a match, and any other pairing fails. Aas is matched as an atom
 * and the other two as compounds. Match stops at the first failure, while MultiMatchCompound nests
 * the three checks and threads the bindings from each into the next.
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
    public class Db2AsCorrelationNameMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Specified tells whether the pattern expects the property at all; Matcher is consulted only
      /// when it does.
      /// </summary>
      private OptionMatcher AasPropMatcher;

      private OptionMatcher CorrelationNamePropMatcher;

      private OptionMatcher ColumnNameListPropMatcher;

      public Db2AsCorrelationNameMatcher(OptionMatcher AasPropMatcher, OptionMatcher CorrelationNamePropMatcher, OptionMatcher ColumnNameListPropMatcher) {
        this.AasPropMatcher = AasPropMatcher;
        this.CorrelationNamePropMatcher = CorrelationNamePropMatcher;
        this.ColumnNameListPropMatcher = ColumnNameListPropMatcher;
      }

      public override IMatchResult Match(ICompound compound)
      {
        if (compound is Db2AsCorrelationName Db2AsCorrelationName)
        {
          IMatchResult result = new MatchResult(true);
          IMatchResult temp;
          // Example: if Aas is absent but AasPropMatcher is specified, the last branch is taken
          // and the match fails. If Aas is absent and the matcher is unspecified, the match
          // succeeds without any matcher being called.
          if (Db2AsCorrelationName.Aas.HasValue && this.AasPropMatcher.Specified)
          { temp = this.AasPropMatcher.Matcher.MatchAtom(Db2AsCorrelationName.Aas.Value); }
          else if (!Db2AsCorrelationName.Aas.HasValue && !this.AasPropMatcher.Specified)
          { temp = new MatchResult(true); }
          else
          { temp = MatchResult.Fail; }
          if (!temp.Success)
          { return temp; }
          // Combine merges this property's result into the running result; a failure has already
          // returned just above.
          result = result.Combine(temp);
          if (Db2AsCorrelationName.CorrelationName.HasValue && this.CorrelationNamePropMatcher.Specified)
          { temp = this.CorrelationNamePropMatcher.Matcher.MatchCompound(Db2AsCorrelationName.CorrelationName.Value); }
          else if (!Db2AsCorrelationName.CorrelationName.HasValue && !this.CorrelationNamePropMatcher.Specified)
          { temp = new MatchResult(true); }
          else
          { temp = MatchResult.Fail; }
          if (!temp.Success)
          { return temp; }
          result = result.Combine(temp);
          if (Db2AsCorrelationName.ColumnNameList.HasValue && this.ColumnNameListPropMatcher.Specified)
          { temp = this.ColumnNameListPropMatcher.Matcher.MatchCompound(Db2AsCorrelationName.ColumnNameList.Value); }
          else if (!Db2AsCorrelationName.ColumnNameList.HasValue && !this.ColumnNameListPropMatcher.Specified)
          { temp = new MatchResult(true); }
          else
          { temp = MatchResult.Fail; }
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
        if (compound is Db2AsCorrelationName Db2AsCorrelationName)
        {
          IEnumerable<IMatchResult> temp;
          // Follows the same presence rule as Match, but a pairing mismatch ends the sequence with
          // no results. In the no-value case the current bindings are passed through as a one-item
          // array.
          if (Db2AsCorrelationName.Aas.HasValue && this.AasPropMatcher.Specified)
          { temp = this.AasPropMatcher.Matcher.MultiMatchAtom(Db2AsCorrelationName.Aas.Value, result, ctxt); }
          else if (!Db2AsCorrelationName.Aas.HasValue && !this.AasPropMatcher.Specified)
          { temp = new[]{result};}
          else
          { yield break; }
          // Each binding set produced for Aas becomes the starting state for the CorrelationName
          // check.
          foreach (IMatchResult t0 in temp)
          {
            result = t0;
            IEnumerable<IMatchResult> temp1;
            // This presence check does not depend on the bindings, so if it fails it fails on the
            // first pass. The break then leaves the outer loop, and the method ends with nothing
            // yielded.
            if (Db2AsCorrelationName.CorrelationName.HasValue && this.CorrelationNamePropMatcher.Specified)
            { temp1 = this.CorrelationNamePropMatcher.Matcher.MultiMatchCompound(Db2AsCorrelationName.CorrelationName.Value, result, ctxt); }
            else if (!Db2AsCorrelationName.CorrelationName.HasValue && !this.CorrelationNamePropMatcher.Specified)
            { temp1 = new[]{result};}
            else
            { break; }
            foreach (IMatchResult t1 in temp1)
            {
              result = t1;
              IEnumerable<IMatchResult> temp2;
              if (Db2AsCorrelationName.ColumnNameList.HasValue && this.ColumnNameListPropMatcher.Specified)
              { temp2 = this.ColumnNameListPropMatcher.Matcher.MultiMatchCompound(Db2AsCorrelationName.ColumnNameList.Value, result, ctxt); }
              else if (!Db2AsCorrelationName.ColumnNameList.HasValue && !this.ColumnNameListPropMatcher.Specified)
              { temp2 = new[]{result};}
              else
              { yield break; }
              // Only results that passed all three properties are yielded, one for each
              // combination of child results.
              foreach (IMatchResult t2 in temp2)
              {
                result = t2;
                yield return result;
              }
            }
          }
        }
      }

      /// <summary>
      /// Writes (Db2AsCorrelationName _: ((@`_.Aas` :…)&amp;(@`_.CorrelationName`
      /// :…)&amp;(@`_.ColumnNameList` :…))), and each OptionMatcher writes its own part.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("Db2AsCorrelationName _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Aas` :");
        this.AasPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.CorrelationName` :");
        this.CorrelationNamePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ColumnNameList` :");
        this.ColumnNameListPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
  }
}
