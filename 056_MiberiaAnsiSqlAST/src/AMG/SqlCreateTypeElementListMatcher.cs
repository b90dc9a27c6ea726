/*
 * Matches a SqlCreateTypeElementList by running a sequence matcher over its Elements collection,
 * starting at index 0. Match produces a single result. MultiMatchCompound yields every result the
 * sequence matcher builds from currBs. A compound of any other type fails in Match and yields
 * nothing in MultiMatchCompound. GenerateMatchinePattern labels the sequence pattern with
 * @`_.Elements`.
 */
namespace Miberia.AnsiSql.AST.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

public partial class MatcherProcessor : BaseMatcherProcessor
{
  public class SqlCreateTypeElementListMatcher : BaseTypeMatcher
  {
    private ISeqMatcher<SqlCreateTypeElement> ElementsPropMatcher;
    public SqlCreateTypeElementListMatcher(ISeqMatcher<SqlCreateTypeElement> ElementsPropMatcher)
    {
      this.ElementsPropMatcher = ElementsPropMatcher;
    }
    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult resBase;
      var thisValue = compound as SqlCreateTypeElementList;
      if (thisValue != null)
      {
        resBase = new MatchResult(true);

        IMatchResult resProp;
        // The 0 is the index in Elements where the sequence matcher starts. If it fails, its own
        // result is returned rather than MatchResult.Fail.
        resProp = ElementsPropMatcher.Match(0, thisValue.Elements);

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
      var thisValue = compound as SqlCreateTypeElementList;
      if (thisValue != null)
      {
        IEnumerable<IMatchResult> resProp;
        // Each alternative way the sequence matcher fits the elements comes back as a separate
        // result that extends currBs.
        resProp = ElementsPropMatcher.MultiMatch(0, thisValue.Elements, resBase, ctxt);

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

      builder.Append("SqlCreateTypeElementList _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.Elements` :");
      ElementsPropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");

      builder.Append(")");
    }
  }
}
