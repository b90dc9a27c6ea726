/*
 * Matches a SqlCreateTypeOptionList by handing its Options collection, from index 0, to a sequence
 * matcher over SqlCreateTypeBaseOption items. Match returns the sequence result, combined into a
 * fresh success when it passes. MultiMatchCompound yields every result the sequence matcher
 * derives from currBs. A compound of any other type fails or yields nothing.
 * GenerateMatchinePattern writes the sequence pattern under @`_.Options`.
 */
namespace Miberia.AnsiSql.AST.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

public partial class MatcherProcessor : BaseMatcherProcessor
{
  public class SqlCreateTypeOptionListMatcher : BaseTypeMatcher
  {
    private ISeqMatcher<SqlCreateTypeBaseOption> OptionsPropMatcher;
    public SqlCreateTypeOptionListMatcher(ISeqMatcher<SqlCreateTypeBaseOption> OptionsPropMatcher)
    {
      this.OptionsPropMatcher = OptionsPropMatcher;
    }
    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult resBase;
      var thisValue = compound as SqlCreateTypeOptionList;
      if (thisValue != null)
      {
        resBase = new MatchResult(true);

        IMatchResult resProp;
        // If this fails, the sequence matcher's own result is returned unchanged instead of
        // MatchResult.Fail.
        resProp = OptionsPropMatcher.Match(0, thisValue.Options);

        if (!resProp.Success)
        {
            return resProp;
        }
        resBase = resBase.Combine(resProp);
      }
      else
      {
        resBase = MatchResult.Fail;
      }
      return resBase;
    }

    public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      IMatchResult resBase = currBs;
      var thisValue = compound as SqlCreateTypeOptionList;
      if (thisValue != null)
      {
        IEnumerable<IMatchResult> resProp;
        // Each result is one way the options fit the sequence pattern, and each one extends
        // currBs.
        resProp = OptionsPropMatcher.MultiMatch(0, thisValue.Options, resBase, ctxt);

        foreach (var res in resProp)
        {
          resBase = res;
          yield return resBase;
        }
      }
    }
    
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
      builder.Append("(");

      builder.Append("SqlCreateTypeOptionList _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Options` :");
      OptionsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");

      builder.Append(")");
    }
  }
}
