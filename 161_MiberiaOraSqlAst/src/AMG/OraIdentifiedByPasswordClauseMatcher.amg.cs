/*
 * Matches an OraIdentifiedByPasswordClause whose Password is a two-way choice. The node's
 * Password.Kind must equal PasswordPropMatcher.Kind. Then Value1 (Kind 1) or Value2 (Kind 2) is
 * handed to PasswordPropMatcher.Matcher. Match gives one result, MultiMatchCompound yields every
 * state the inner matcher produces from the incoming one, and GenerateMatchinePattern prints the
 * pattern.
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
    public partial class OraIdentifiedByPasswordClauseMatcher : BaseTypeMatcher
    {
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        if(compound is OraIdentifiedByPasswordClause)
        {
          IMatchResult childReport;          
          var  OraIdentifiedByPasswordClauseTarget = (compound as OraIdentifiedByPasswordClause);
          result = new MatchResult(true);
          // The Kind test comes first: a node of Kind 2 against a matcher of Kind 1 fails without
          // the inner matcher being called. Only Kinds 1 and 2 select a value, so equal Kinds
          // outside that range still fail in the inner else.
          if(OraIdentifiedByPasswordClauseTarget.Password.Kind == PasswordPropMatcher.Kind)
          {
            if (OraIdentifiedByPasswordClauseTarget.Password.Kind == 1) {
              childReport = PasswordPropMatcher.Matcher.MatchCompound(OraIdentifiedByPasswordClauseTarget.Password.Value1);
            
            } else if (OraIdentifiedByPasswordClauseTarget.Password.Kind == 2) {
              childReport = PasswordPropMatcher.Matcher.MatchCompound(OraIdentifiedByPasswordClauseTarget.Password.Value2);
            
            } else {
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
        if(compound is OraIdentifiedByPasswordClause)
        {
          var  IdentifiedByPasswordClauseTarget = (compound as OraIdentifiedByPasswordClause);
          // When the node type or the Kind does not match, nothing is yielded, and the incoming
          // state is not passed on.
          if(IdentifiedByPasswordClauseTarget.Password.Kind == PasswordPropMatcher.Kind)
          {
            IEnumerable<IMatchResult> PasswordPropResult;
            if (IdentifiedByPasswordClauseTarget.Password.Kind == 1) {
              PasswordPropResult = PasswordPropMatcher.Matcher.MultiMatchCompound(IdentifiedByPasswordClauseTarget.Password.Value1, newBs, ctxt);
            
            } else if (IdentifiedByPasswordClauseTarget.Password.Kind == 2) {
              PasswordPropResult = PasswordPropMatcher.Matcher.MultiMatchCompound(IdentifiedByPasswordClauseTarget.Password.Value2, newBs, ctxt);
            
            } else {
              // For a Kind other than 1 or 2, the sequence ends empty.
              PasswordPropResult = default(IEnumerable<IMatchResult>);
              yield break;
            }
          
            // Each state from the chosen value's matcher is yielded unchanged.
            foreach(IMatchResult PasswordPropMatchResultElement in PasswordPropResult)
            {
              newBs = PasswordPropMatchResultElement;
              yield return newBs;
            }

          }
        }
        yield break;
      }
      
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        // The output has the shape "(OraIdentifiedByPasswordClause _: ((@`_.Password` :P)))",
        // where P is appended by PasswordPropMatcher.
        builder.Append("(");
        builder.Append("OraIdentifiedByPasswordClause _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Password` :");
        PasswordPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
  }
}
