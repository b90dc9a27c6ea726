/*
 * Matches a Db2SecurityLabelType by two optional properties, SYSPROC and Dot, each checked against
 * a prop matcher that exposes Specified and an inner Matcher. For each property, a present value
 * needs a Specified matcher and is matched as an atom, an absent value needs an unspecified one,
 * and any other pairing fails. Match returns at the first failure. MultiMatchCompound runs SYSPROC
 * first and feeds every binding set it yields into the Dot check.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;

#nullable enable

namespace Miberia.DB2.Sql.Ast.AMG
{
  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {
    public partial class Db2SecurityLabelTypeMatcher : BaseTypeMatcher
    {
      public override IMatchResult Match(ICompound compound)
      {
        if (compound is Db2SecurityLabelType Db2SecurityLabel)
        {
          IMatchResult result = new MatchResult(true);
          IMatchResult temp;
          // Example: if SYSPROC is present and SYSPROCPropMatcher is specified, the value goes to
          // the inner matcher. If SYSPROC is present but the matcher is unspecified, the match
          // fails at once.
          if (Db2SecurityLabel.SYSPROC.HasValue && this.SYSPROCPropMatcher.Specified)
          { temp = this.SYSPROCPropMatcher.Matcher.MatchAtom(Db2SecurityLabel.SYSPROC.Value); }
          else if (!Db2SecurityLabel.SYSPROC.HasValue && !this.SYSPROCPropMatcher.Specified)
          { temp = new MatchResult(true); }
          else
          { temp = MatchResult.Fail; }
          if (!temp.Success)
          { return temp; }
          result = result.Combine(temp);
          // Dot is checked only after SYSPROC has succeeded.
          if (Db2SecurityLabel.Dot.HasValue && this.DotPropMatcher.Specified)
          { temp = this.DotPropMatcher.Matcher.MatchAtom(Db2SecurityLabel.Dot.Value); }
          else if (!Db2SecurityLabel.Dot.HasValue && !this.DotPropMatcher.Specified)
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
        if (compound is Db2SecurityLabelType Db2SecurityLabel)
        {
          IEnumerable<IMatchResult> temp;
          // A pairing mismatch ends the sequence with no results. The no-value case passes the
          // current bindings on unchanged.
          if (Db2SecurityLabel.SYSPROC.HasValue && this.SYSPROCPropMatcher.Specified)
          { temp = this.SYSPROCPropMatcher.Matcher.MultiMatchAtom(Db2SecurityLabel.SYSPROC.Value, result, ctxt); }
          else if (!Db2SecurityLabel.SYSPROC.HasValue && !this.SYSPROCPropMatcher.Specified)
          { temp = new[]{result};}
          else
          { yield break; }
          foreach (IMatchResult t0 in temp)
          {
            result = t0;
            IEnumerable<IMatchResult> temp1;
            // This check does not depend on the bindings from SYSPROC, so a mismatch shows on the
            // first pass. The break then ends the method with nothing yielded.
            if (Db2SecurityLabel.Dot.HasValue && this.DotPropMatcher.Specified)
            { temp1 = this.DotPropMatcher.Matcher.MultiMatchAtom(Db2SecurityLabel.Dot.Value, result, ctxt); }
            else if (!Db2SecurityLabel.Dot.HasValue && !this.DotPropMatcher.Specified)
            { temp1 = new[]{result};}
            else
            { break; }
            foreach (IMatchResult t1 in temp1)
            {
              result = t1;
              yield return result;
            }
          }
        }
      }

      /// <summary>
      /// Writes (Db2SecurityLabelType _: ((@`_.SYSPROC` :…)&amp;(@`_.Dot` :…))), and each
      /// property's matcher fills in its own part.
      /// </summary>
      public override void GenerateMatchinePattern(StringBuilder builder)
      {
        builder.Append("(");
        builder.Append("Db2SecurityLabelType _");
        builder.Append(": (");
        builder.Append("(");
        builder.Append("@`_.SYSPROC` :");
        this.SYSPROCPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append("&");
        builder.Append("(");
        builder.Append("@`_.Dot` :");
        this.DotPropMatcher.GenerateMatchinePattern(builder);
        builder.Append(")");
        builder.Append(")");
        builder.Append(")");
      }
    }
  }
}
