/*
 * Matches a SqlCreateTypeSubtypeClause by delegating its SuperType compound to the matcher passed
 * to the constructor. Match produces one result: the inner failure, or a success combined from the
 * inner result. MultiMatchCompound yields each inner result built on currBs. A compound of any
 * other type fails or yields nothing. GenerateMatchinePattern writes the inner pattern under
 * @`_.SuperType`.
 */
namespace Miberia.AnsiSql.AST.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Collections.Generic;
using System.Text;

public partial class MatcherProcessor : BaseMatcherProcessor
{
  public class SqlCreateTypeSubtypeClauseMatcher : BaseTypeMatcher
  {
    private IMatcher SuperTypePropMatcher;
    public SqlCreateTypeSubtypeClauseMatcher(IMatcher SuperTypePropMatcher)
    {
      this.SuperTypePropMatcher = SuperTypePropMatcher;
    }
    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult resBase;
      var thisValue = compound as SqlCreateTypeSubtypeClause;
      if (thisValue != null)
      {
        resBase = new MatchResult(true);

        IMatchResult resProp;
        // SuperType has no presence check here; it is handed to the matcher as it stands.
        resProp = SuperTypePropMatcher.MatchCompound(thisValue.SuperType);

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
      var thisValue = compound as SqlCreateTypeSubtypeClause;
      if (thisValue != null)
      {
        IEnumerable<IMatchResult> resProp;
        // Results come out in the order the SuperType matcher enumerates them.
        resProp = SuperTypePropMatcher.MultiMatchCompound(thisValue.SuperType, resBase, ctxt);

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

      builder.Append("SqlCreateTypeSubtypeClause _");
      builder.Append(": (");
      builder.Append("(");
      builder.Append("@`_.SuperType` :");
      SuperTypePropMatcher.GenerateMatchinePattern(builder);
      builder.Append(")");
      builder.Append(")");

      builder.Append(")");
    }
  }
}
