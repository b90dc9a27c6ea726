/*
 * Tests whether an OraConditionalInsertClause node fits a pattern built from four property
 * matchers: Keyword, ConditionalItem, Else and SubQuery. Match checks these properties in that
 * order against one node and stops at the first one that fails, folding each success into a single
 * result with Combine. MultiMatchCompound makes the same walk lazily. It feeds every state yielded
 * for one property in as the starting state for the next, so it yields one state per combination
 * that survives all four. GenerateMatchinePattern writes the same four properties out as pattern
 * text, in the same order.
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
    public class OraConditionalInsertClauseMatcher : BaseTypeMatcher
    {
      /// <summary>
      /// Keyword, Else and SubQuery are optional on the node, so each uses an OptionMatcher whose
      /// Specified flag says whether the pattern expects that property. ConditionalItem goes
      /// through a sequence matcher instead.
      /// </summary>
      private OptionMatcher KeywordPropMatcher = null;
      private ISeqMatcher<OraConditionalInsertItem> ConditionalItemPropMatcher = null;
      private OptionMatcher ElsePropMatcher = null;
      private OptionMatcher SubQueryPropMatcher = null;
      public OraConditionalInsertClauseMatcher(OptionMatcher KeywordPropMatcher, ISeqMatcher<OraConditionalInsertItem> ConditionalItemPropMatcher, OptionMatcher ElsePropMatcher, OptionMatcher SubQueryPropMatcher)
      {
        this.KeywordPropMatcher = KeywordPropMatcher;
        this.ConditionalItemPropMatcher = ConditionalItemPropMatcher;
        this.ElsePropMatcher = ElsePropMatcher;
        this.SubQueryPropMatcher = SubQueryPropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        // A node of any other type fails at once, and no sub-matcher is called.
        if(compound is OraConditionalInsertClause)
        {
          IMatchResult childReport;          
          var  OraConditionalInsertClauseTarget = (compound as OraConditionalInsertClause);
          // Matching starts from a success and folds in each child result. Because the method
          // returns on the first failing child, later properties are never examined, and the order
          // Keyword, ConditionalItem, Else, SubQuery decides which failure the caller sees.
          result = new MatchResult(true);
          // For an optional property there are three cases. If it is present and specified, the
          // inner matcher decides. If it is absent and not specified, it counts as a success. Any
          // other mix fails: a node with no Keyword against a pattern that specifies one gives
          // MatchResult.Fail.
          if(OraConditionalInsertClauseTarget.Keyword.HasValue && KeywordPropMatcher.Specified){
            childReport = KeywordPropMatcher.Matcher.MatchAtom(OraConditionalInsertClauseTarget.Keyword.Value);
          } else if(!OraConditionalInsertClauseTarget.Keyword.HasValue && !KeywordPropMatcher.Specified){
            childReport = new MatchResult(true);
          } else {
            childReport = MatchResult.Fail;
          }
          if (!childReport.Success)
          {
            return childReport;
          }
          result = result.Combine(childReport);
          // The sequence matcher is started at index 0 of the ConditionalItem list.
          childReport = ConditionalItemPropMatcher.Match(0, OraConditionalInsertClauseTarget.ConditionalItem);
          if (!childReport.Success)
          {
            return childReport;
          }
          result = result.Combine(childReport);
          if(OraConditionalInsertClauseTarget.Else.HasValue && ElsePropMatcher.Specified){
            childReport = ElsePropMatcher.Matcher.MatchCompound(OraConditionalInsertClauseTarget.Else.Value);
          } else if(!OraConditionalInsertClauseTarget.Else.HasValue && !ElsePropMatcher.Specified){
            childReport = new MatchResult(true);
          } else {
            childReport = MatchResult.Fail;
          }
          if (!childReport.Success)
          {
            return childReport;
          }
          result = result.Combine(childReport);
          if(OraConditionalInsertClauseTarget.SubQuery.HasValue && SubQueryPropMatcher.Specified){
            childReport = SubQueryPropMatcher.Matcher.MatchCompound(OraConditionalInsertClauseTarget.SubQuery.Value);
          } else if(!OraConditionalInsertClauseTarget.SubQuery.HasValue && !SubQueryPropMatcher.Specified){
            childReport = new MatchResult(true);
          } else {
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
        // newBs carries the binding state down the nested loops. Each loop level reassigns it from
        // its own element before the next property is tried, so one branch does not see the
        // bindings of a sibling branch.
        IMatchResult newBs = currBs;
        if(compound is OraConditionalInsertClause)
        {
          var  ConditionalInsertClauseTarget = (compound as OraConditionalInsertClause);
          IEnumerable<IMatchResult> KeywordPropResult;
          // These presence checks depend only on the node and the matchers, not on any loop
          // variable. A mismatch here, or at the Else or SubQuery checks, therefore ends the whole
          // sequence before anything is yielded.
          if(ConditionalInsertClauseTarget.Keyword.HasValue && KeywordPropMatcher.Specified)
          {
            KeywordPropResult = KeywordPropMatcher.Matcher.MultiMatchAtom(ConditionalInsertClauseTarget.Keyword.Value, newBs, ctxt);
          } else if(!ConditionalInsertClauseTarget.Keyword.HasValue && !KeywordPropMatcher.Specified)
          {
            // When the property is absent and not specified, the incoming state is wrapped as a
            // one-element sequence, so the loop below still runs once and passes it on unchanged.
            KeywordPropResult = MatchResult.SingleElementSequence<IMatchResult>(newBs);
          } else { 
            yield break;
          }
          foreach(IMatchResult KeywordPropMatchResultElement in KeywordPropResult)
          {
            IEnumerable<IMatchResult> SubQueryPropResult;
            IEnumerable<IMatchResult> ElsePropResult;
            newBs = KeywordPropMatchResultElement;
            // Results multiply across the nesting. If Keyword yields 2 states and ConditionalItem
            // yields 3 for each, up to 6 states reach the Else step, and only those that also pass
            // Else and SubQuery are yielded.
            foreach(IMatchResult ConditionalItemPropMatchResultElement in ConditionalItemPropMatcher.MultiMatch(0, ConditionalInsertClauseTarget.ConditionalItem, newBs, ctxt))
            {
              newBs = ConditionalItemPropMatchResultElement;
              if(ConditionalInsertClauseTarget.Else.HasValue && ElsePropMatcher.Specified)
              {
                ElsePropResult = ElsePropMatcher.Matcher.MultiMatchCompound(ConditionalInsertClauseTarget.Else.Value, newBs, ctxt);
              } else if(!ConditionalInsertClauseTarget.Else.HasValue && !ElsePropMatcher.Specified)
              {
                ElsePropResult = MatchResult.SingleElementSequence<IMatchResult>(newBs);
              } else { 
                yield break;
              }
              foreach(IMatchResult ElsePropMatchResultElement in ElsePropResult)
              {
                newBs = ElsePropMatchResultElement;
                if(ConditionalInsertClauseTarget.SubQuery.HasValue && SubQueryPropMatcher.Specified)
                {
                  SubQueryPropResult = SubQueryPropMatcher.Matcher.MultiMatchCompound(ConditionalInsertClauseTarget.SubQuery.Value, newBs, ctxt);
                } else if(!ConditionalInsertClauseTarget.SubQuery.HasValue && !SubQueryPropMatcher.Specified)
                {
                  SubQueryPropResult = MatchResult.SingleElementSequence<IMatchResult>(newBs);
                } else { 
                  yield break;
                }
                foreach(IMatchResult SubQueryPropMatchResultElement in SubQueryPropResult)
                {
                  newBs = SubQueryPropMatchResultElement;
                  yield return newBs;
                }

              }

            }

          }
        }
      }
      
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        // The output has the shape "(OraConditionalInsertClause _: ((@`_.Keyword`
        // :K)&(@`_.ConditionalItem` :C)&(@`_.Else` :E)&(@`_.SubQuery` :S)))", where K, C, E and S
        // are the text each sub-matcher appends.
        builder.Append("(");
        builder.Append("OraConditionalInsertClause _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Keyword` :");
        KeywordPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.ConditionalItem` :");
        ConditionalItemPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Else` :");
        ElsePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.SubQuery` :");
        SubQueryPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
  }
}
