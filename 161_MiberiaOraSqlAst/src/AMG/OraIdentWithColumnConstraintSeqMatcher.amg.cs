/*
 * Matches an OraIdentWithColumnConstraintSeq node by checking its Attribute and then its
 * InlineConstraintSequence, each with its own general matcher. There is no presence check, so both
 * properties are handed to their matchers every time. Match returns the first failing child result
 * or the combined success. MultiMatchCompound nests the two matchers, so every Attribute state is
 * tried against the InlineConstraintSequence matcher. GenerateMatchinePattern prints the pair.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Text;
namespace Miberia.Ora.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  { 
    public class OraIdentWithColumnConstraintSeqMatcher : BaseTypeMatcher
    {
      private IMatcher AttributePropMatcher = null;
      private IMatcher InlineConstraintSequencePropMatcher = null;
      public OraIdentWithColumnConstraintSeqMatcher(IMatcher AttributePropMatcher, IMatcher InlineConstraintSequencePropMatcher)
      {
        this.AttributePropMatcher = AttributePropMatcher;
        this.InlineConstraintSequencePropMatcher = InlineConstraintSequencePropMatcher;
      }
      public override IMatchResult Match(ICompound compound)
      {
        IMatchResult result;
        // A node of another type gives MatchResult.Fail here, and an empty sequence in
        // MultiMatchCompound.
        if(compound is OraIdentWithColumnConstraintSeq)
        {
          IMatchResult childReport;          
          var  OraIdentWithColumnConstraintSeqTarget = (compound as OraIdentWithColumnConstraintSeq);
          result = new MatchResult(true);
          childReport = AttributePropMatcher.MatchCompound(OraIdentWithColumnConstraintSeqTarget.Attribute);
          if (!childReport.Success)
          {
            return childReport;
          }
          result = result.Combine(childReport);
          // InlineConstraintSequence is matched as one compound through MatchCompound, not through
          // a sequence matcher with a start index.
          childReport = InlineConstraintSequencePropMatcher.MatchCompound(OraIdentWithColumnConstraintSeqTarget.InlineConstraintSequence);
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
        if(compound is OraIdentWithColumnConstraintSeq)
        {
          var  IdentWithColumnConstraintSeqTarget = (compound as OraIdentWithColumnConstraintSeq);
          // Evaluation is lazy. The second matcher runs only for Attribute states that are
          // actually yielded, and combinations after the point where the caller stops reading are
          // never computed.
          foreach(IMatchResult AttributePropMatchResultElement in AttributePropMatcher.MultiMatchCompound(IdentWithColumnConstraintSeqTarget.Attribute, newBs, ctxt))
          {
            newBs = AttributePropMatchResultElement;
            foreach(IMatchResult InlineConstraintSequencePropMatchResultElement in InlineConstraintSequencePropMatcher.MultiMatchCompound(IdentWithColumnConstraintSeqTarget.InlineConstraintSequence, newBs, ctxt))
              {
                newBs = InlineConstraintSequencePropMatchResultElement;
                yield return newBs;
              }
          }
        }
      }
      
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        // The output has the shape "(OraIdentWithColumnConstraintSeq _: ((@`_.Attribute`
        // :A)&(@`_.InlineConstraintSequence` :I)))".
        builder.Append("(");
        builder.Append("OraIdentWithColumnConstraintSeq _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.Attribute` :");
        AttributePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.InlineConstraintSequence` :");
        InlineConstraintSequencePropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
  }
}
