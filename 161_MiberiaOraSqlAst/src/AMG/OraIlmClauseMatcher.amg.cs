/*
 * Matches an OraIlmClause through its single property, IndexIlmClauseChoice, which is a two-way
 * choice checked with a ChoiceMatcher. The node's Kind must equal the matcher's Kind. Then Value1
 * (Kind 1) or Value2 (Kind 2) is passed to the ChoiceMatcher's inner Matcher. Match gives one
 * result, MultiMatchCompound yields the inner matcher's states, and GenerateMatchinePattern prints
 * the pattern.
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
    public class OraIlmClauseMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// The Kind of this matcher says which alternative the pattern expects, and its Matcher is
      /// applied only to that alternative's value.
      /// </summary>
      private ChoiceMatcher IndexIlmClauseChoicePropMatcher = null;
      public OraIlmClauseMatcher(ChoiceMatcher IndexIlmClauseChoicePropMatcher)
      {
        this.IndexIlmClauseChoicePropMatcher = IndexIlmClauseChoicePropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if(compound is OraIlmClause)
        {
          IMatchResult childReport;          
          var  OraIlmClauseTarget = (compound as OraIlmClause);
          result = new MatchResult(true);
          // For example, a node of Kind 1 against a matcher of Kind 2 fails here without
          // delegating. With equal Kinds of 1 the result depends entirely on the inner matcher
          // applied to Value1.
          if(OraIlmClauseTarget.IndexIlmClauseChoice.Kind == IndexIlmClauseChoicePropMatcher.Kind)
          {
            if (OraIlmClauseTarget.IndexIlmClauseChoice.Kind == 1) {
              childReport = IndexIlmClauseChoicePropMatcher.Matcher.MatchCompound(OraIlmClauseTarget.IndexIlmClauseChoice.Value1);
            
            } else if (OraIlmClauseTarget.IndexIlmClauseChoice.Kind == 2) {
              childReport = IndexIlmClauseChoicePropMatcher.Matcher.MatchCompound(OraIlmClauseTarget.IndexIlmClauseChoice.Value2);
            
            } else {
              // Equal Kinds outside 1 and 2 select no value and fail.
              childReport = MatchResult.Fail;
            }
          
          }
          else
          {
              childReport = MatchResult.Fail;
          }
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
        if(compound is OraIlmClause)
        {
          var  IlmClauseTarget = (compound as OraIlmClause);
          // A Kind mismatch, like a wrong node type, yields nothing; the incoming state is dropped
          // rather than passed through.
          if(IlmClauseTarget.IndexIlmClauseChoice.Kind == IndexIlmClauseChoicePropMatcher.Kind)
          {
            IEnumerable<IMatchResult> IndexIlmClauseChoicePropResult;
            if (IlmClauseTarget.IndexIlmClauseChoice.Kind == 1) {
              IndexIlmClauseChoicePropResult = IndexIlmClauseChoicePropMatcher.Matcher.MultiMatchCompound(IlmClauseTarget.IndexIlmClauseChoice.Value1, newBs, ctxt);
            
            } else if (IlmClauseTarget.IndexIlmClauseChoice.Kind == 2) {
              IndexIlmClauseChoicePropResult = IndexIlmClauseChoicePropMatcher.Matcher.MultiMatchCompound(IlmClauseTarget.IndexIlmClauseChoice.Value2, newBs, ctxt);
            
            } else {
              // For a Kind other than 1 or 2, the sequence ends empty.
              IndexIlmClauseChoicePropResult = default(IEnumerable<IMatchResult>);
              yield break;
            }
          
            // Each state the inner matcher yields for the selected value is passed out as it is.
            foreach(IMatchResult IndexIlmClauseChoicePropMatchResultElement in IndexIlmClauseChoicePropResult)
            {
              newBs = IndexIlmClauseChoicePropMatchResultElement;
              yield return newBs;
            }

          }
        }
        yield break;
      }
      
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        // The output has the shape "(OraIlmClause _: ((@`_.IndexIlmClauseChoice` :X)))", where X
        // is the text the ChoiceMatcher appends.
        builder.Append("(");
        builder.Append("OraIlmClause _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.IndexIlmClauseChoice` :");
        IndexIlmClauseChoicePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
  }
}
