/*
 * Matches an OraInsertColumnList by passing its InsertColumnList property to one general matcher,
 * after first testing the node type. Match returns the child result, or MatchResult.Fail for
 * another type. MultiMatchCompound passes through every state the inner matcher yields, and
 * GenerateMatchinePattern prints the pattern.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Text;
namespace Miberia.Ora.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  { 
    public class OraInsertColumnListMatcher : BaseTypeMatcher
    {
      private IMatcher InsertColumnListPropMatcher = null;
      public OraInsertColumnListMatcher(IMatcher InsertColumnListPropMatcher)
      {
        this.InsertColumnListPropMatcher = InsertColumnListPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if(compound is OraInsertColumnList)
        {
          IMatchResult childReport;          
          var  OraInsertColumnListTarget = (compound as OraInsertColumnList);
          result = new MatchResult(true);
          // A failing child result is returned as it is; a success is folded into the initial
          // success with Combine.
          childReport = InsertColumnListPropMatcher.MatchCompound(OraInsertColumnListTarget.InsertColumnList);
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
        if(compound is OraInsertColumnList)
        {
          var  InsertColumnListTarget = (compound as OraInsertColumnList);
          // Each state from the inner matcher is yielded unchanged. For a node of the wrong type
          // the sequence is empty.
          foreach(IMatchResult InsertColumnListPropMatchResultElement in InsertColumnListPropMatcher.MultiMatchCompound(InsertColumnListTarget.InsertColumnList, newBs, ctxt))
          {
            newBs = InsertColumnListPropMatchResultElement;
            yield return newBs;
          }
        }
      }
      
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        // The output has the shape "(OraInsertColumnList _: ((@`_.InsertColumnList` :L)))".
        builder.Append("(");
        builder.Append("OraInsertColumnList _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.InsertColumnList` :");
        InsertColumnListPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
  }
}
