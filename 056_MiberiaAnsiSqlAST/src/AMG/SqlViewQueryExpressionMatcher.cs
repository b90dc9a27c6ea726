/*
 * Matches a SqlViewQueryExpression by delegating its QueryExpression compound to the matcher
 * passed to the constructor. It returns the inner failure unchanged, or a success combined from
 * the inner result; a compound of any other type gets MatchResult.Fail.
 */
namespace Miberia.AnsiSql.AST.AMG;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

public partial class MatcherProcessor : BaseMatcherProcessor
{
  public partial class SqlViewQueryExpressionMatcher : BaseTypeMatcher
  {
    /// <summary>
    /// Set once in the constructor and used on every Match call.
    /// </summary>
    private IMatcher QueryExpressionPropMatcher;
    public SqlViewQueryExpressionMatcher(IMatcher QueryExpressionPropMatcher)
    {
      this.QueryExpressionPropMatcher = QueryExpressionPropMatcher;
    }
    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult resBase;
      var thisValue = compound as SqlViewQueryExpression;
      if (thisValue != null)
      {
        resBase = new MatchResult(true);

        IMatchResult resProp;
        resProp = QueryExpressionPropMatcher.MatchCompound(thisValue.QueryExpression);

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
  }
}
