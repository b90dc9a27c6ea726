/*
 * Checks that a node is an OraConditionalInsertElse and that its ElseMultiInsert list fits a
 * sequence matcher over SqlInsertIntoBody items. Match gives a single result. MultiMatchCompound
 * yields every state the sequence matcher produces from the incoming one, and
 * GenerateMatchinePattern prints the pattern.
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
    public class OraConditionalInsertElseMatcher : BaseTypeMatcher
    {
      private ISeqMatcher<SqlInsertIntoBody> ElseMultiInsertPropMatcher = null;
      public OraConditionalInsertElseMatcher(ISeqMatcher<SqlInsertIntoBody> ElseMultiInsertPropMatcher)
      {
        this.ElseMultiInsertPropMatcher = ElseMultiInsertPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        // Any other node type gives MatchResult.Fail here; in MultiMatchCompound the same test
        // leaves the sequence empty.
        if(compound is OraConditionalInsertElse)
        {
          IMatchResult childReport;          
          var  OraConditionalInsertElseTarget = (compound as OraConditionalInsertElse);
          result = new MatchResult(true);
          // The sequence matcher starts at index 0. A failing child result is returned as it is; a
          // success is folded into the initial success with Combine.
          childReport = ElseMultiInsertPropMatcher.Match(0, OraConditionalInsertElseTarget.ElseMultiInsert);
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
        if(compound is OraConditionalInsertElse)
        {
          var  ConditionalInsertElseTarget = (compound as OraConditionalInsertElse);
          // States are passed through unchanged and lazily, one for each state the sequence
          // matcher yields.
          foreach(IMatchResult ElseMultiInsertPropMatchResultElement in ElseMultiInsertPropMatcher.MultiMatch(0, ConditionalInsertElseTarget.ElseMultiInsert, newBs, ctxt))
          {
            newBs = ElseMultiInsertPropMatchResultElement;
            yield return newBs;
          }
        }
      }
      
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        // The output has the shape "(OraConditionalInsertElse _: ((@`_.ElseMultiInsert` :S)))",
        // where S is appended by the sequence matcher.
        builder.Append("(");
        builder.Append("OraConditionalInsertElse _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.ElseMultiInsert` :");
        ElseMultiInsertPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
  }
}
