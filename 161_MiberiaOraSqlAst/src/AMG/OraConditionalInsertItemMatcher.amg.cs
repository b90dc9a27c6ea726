/*
 * Matches an OraConditionalInsertItem in two steps: its Condition with a general matcher, then its
 * MultiInsert list with a sequence matcher over SqlInsertIntoBody. Match stops at the first
 * property that fails. MultiMatchCompound chains the two, running the list matcher once for each
 * state the Condition matcher yields. GenerateMatchinePattern writes both properties joined by
 * "&".
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Text;
namespace Miberia.Ora.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  { 
    public class OraConditionalInsertItemMatcher : BaseTypeMatcher
    {
      private IMatcher ConditionPropMatcher = null;
      private ISeqMatcher<SqlInsertIntoBody> MultiInsertPropMatcher = null;
      public OraConditionalInsertItemMatcher(IMatcher ConditionPropMatcher, ISeqMatcher<SqlInsertIntoBody> MultiInsertPropMatcher)
      {
        this.ConditionPropMatcher = ConditionPropMatcher;
        this.MultiInsertPropMatcher = MultiInsertPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        // Any other node type fails without calling either sub-matcher.
        if(compound is OraConditionalInsertItem)
        {
          IMatchResult childReport;          
          var  OraConditionalInsertItemTarget = (compound as OraConditionalInsertItem);
          result = new MatchResult(true);
          // Condition is checked first. When both properties would fail, the Condition failure is
          // the one returned.
          childReport = ConditionPropMatcher.MatchCompound(OraConditionalInsertItemTarget.Condition);
          if (!childReport.Success)
          {
            return childReport;
          }
          result = result.Combine(childReport);
          // The sequence matcher starts at index 0 of the MultiInsert list.
          childReport = MultiInsertPropMatcher.Match(0, OraConditionalInsertItemTarget.MultiInsert);
          if (!childReport.Success)
          {
            return childReport;
          }
          result = result.Combine(childReport);
        } else
        {
          result = MatchResult.Fail;
        }
        return result;
      }
      
      public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
      {
        IMatchResult newBs = currBs;
        if(compound is OraConditionalInsertItem)
        {
          var  ConditionalInsertItemTarget = (compound as OraConditionalInsertItem);
          // Each Condition state becomes the starting state for the MultiInsert matcher. For
          // example, 2 Condition states with 2 list states each give up to 4 yielded states, and a
          // Condition state with no list match adds none.
          foreach(IMatchResult ConditionPropMatchResultElement in ConditionPropMatcher.MultiMatchCompound(ConditionalInsertItemTarget.Condition, newBs, ctxt))
          {
            newBs = ConditionPropMatchResultElement;
            foreach(IMatchResult MultiInsertPropMatchResultElement in MultiInsertPropMatcher.MultiMatch(0, ConditionalInsertItemTarget.MultiInsert, newBs, ctxt))
              {
                newBs = MultiInsertPropMatchResultElement;
                yield return newBs;
              }
          }
        }
      }
      
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        // The output has the shape "(OraConditionalInsertItem _: ((@`_.Condition`
        // :C)&(@`_.MultiInsert` :M)))".
        builder.Append("(");
        builder.Append("OraConditionalInsertItem _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Condition` :");
        ConditionPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.MultiInsert` :");
        MultiInsertPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
  }
}
