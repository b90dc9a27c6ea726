/*
 * Matches a PgNestedQuery node against per-property patterns for Select, OrderBy, ResultOffset,
 * FetchFirstClause and OrderBy2, in that fixed order, and renders the pattern as text. Select is
 * always matched. The other four are optional and follow the same presence rule. Match merges
 * results and returns the first failing one. MultiMatchCompound nests one loop per property, so
 * each result from one matcher becomes the starting result for the next, and every full path
 * through all five is yielded. GenerateMatchinePattern joins the five property patterns with & in
 * the same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

using System.Collections.Generic;
using System.Text;

namespace Miberia.Pg.Sql.Ast.AMG;

abstract public partial class MatcherProcessor : BaseMatcherProcessor
{
  public partial class PgNestedQueryMatcher : BaseTypeMatcher
  {
    public override IMatchResult Match(ICompound compound)
    {
      IMatchResult mrs;

      if(compound is PgNestedQuery)
      {
         var _compound = (PgNestedQuery) compound;
         mrs = new MatchResult(true);
         IMatchResult mr;
                  
         //Match Select
         mr = this.SelectPropMatcher.MatchCompound(_compound.Select);
         // A failed Select returns that matcher's own result at once, so the optional properties
         // are never looked at.
         if (mr.Success) { mrs = mrs.Combine(mr); } else { return mr; }

         //Match OrderBy
         var orderBy = _compound.OrderBy;
         if (orderBy.HasValue && this.OrderByPropMatcher.Specified)
         {
            // The option must agree with the node: a present OrderBy with a specified pattern is
            // matched as a compound, absent with no pattern succeeds, and a present value without
            // a pattern or a pattern without a value fails.
            mr = this.OrderByPropMatcher.Matcher.MatchCompound(orderBy.Value);
         }
         else if (!orderBy.HasValue && !this.OrderByPropMatcher.Specified)
         {
            mr = new MatchResult(true);
         }
         else
         {
            mr = MatchResult.Fail;
         }
         // Each optional step either merges its success into mrs or returns its failure, so later
         // properties run only if every earlier one matched.
         if (mr.Success) { mrs = mrs.Combine(mr); } else { return mr; }

         //Match ResultOffset
         var resultOffset = _compound.ResultOffset;
         if (resultOffset.HasValue && this.ResultOffsetPropMatcher.Specified)
         {
            // Same presence rule as OrderBy. A pattern that specifies ResultOffset against a node
            // without one fails here.
            mr = this.ResultOffsetPropMatcher.Matcher.MatchCompound(resultOffset.Value);
         }
         else if (!resultOffset.HasValue && !this.ResultOffsetPropMatcher.Specified)
         {
            mr = new MatchResult(true);
         }
         else
         {
            mr = MatchResult.Fail;
         }
         if (mr.Success) { mrs = mrs.Combine(mr); } else { return mr; }

         //Match FetchFirstClause
         var fetchFirstClause = _compound.FetchFirstClause;
         if (fetchFirstClause.HasValue && this.FetchFirstClausePropMatcher.Specified)
         {
            // Same presence rule, applied to FetchFirstClause.
            mr = this.FetchFirstClausePropMatcher.Matcher.MatchCompound(fetchFirstClause.Value);
         }
         else if (!fetchFirstClause.HasValue && !this.FetchFirstClausePropMatcher.Specified)
         {
            mr = new MatchResult(true);
         }
         else
         {
            mr = MatchResult.Fail;
         }
         if (mr.Success) { mrs = mrs.Combine(mr); } else { return mr; }

         //Match OrderBy2
         if (_compound.OrderBy2.HasValue && this.OrderBy2PropMatcher.Specified)
         {
            // OrderBy2 is read straight from the node on each test rather than through a local,
            // but it follows the same three cases as the other optional properties.
            mr = this.OrderBy2PropMatcher.Matcher.MatchCompound(_compound.OrderBy2.Value);
         }
         else if (!_compound.OrderBy2.HasValue && !this.OrderBy2PropMatcher.Specified)
         {
            mr = new MatchResult(true);
         }
         else
         {
            mr = MatchResult.Fail;
         }
         if (mr.Success) { mrs = mrs.Combine(mr); } else { return mr; }

      }
      else
      {
         // A node that is not a PgNestedQuery fails without running any property matcher.
         mrs = MatchResult.Fail;
      }

      return mrs;
    }

	/// <summary>
	/// A node of another type yields an empty sequence. For a match, Select may produce several
	/// results. Each one seeds OrderBy, each OrderBy result seeds ResultOffset, and so on. With two
	/// Select results and one result at every later step, two results are yielded.
	/// </summary>
	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
    {
      IMatchResult cb = currBs;

      if(compound is PgNestedQuery)
      {
         var _compound = (PgNestedQuery) compound;
                  
         //Match Select
         foreach(var res1 in this.SelectPropMatcher.MultiMatchCompound(_compound.Select, cb, ctxt))
         {
            // cb is overwritten with the current outer result before the next matcher is called,
            // so each inner matcher starts from the bindings gathered on this path.
            cb = res1;
            IEnumerable<IMatchResult> orderByResults;
            var orderBy = _compound.OrderBy;
            if (orderBy.HasValue && this.OrderByPropMatcher.Specified)
            {
               orderByResults = this.OrderByPropMatcher.Matcher.MultiMatchCompound(orderBy.Value, cb, ctxt);
            }
            else if (!orderBy.HasValue && !this.OrderByPropMatcher.Specified)
            {
               // When OrderBy is absent and not specified, cb is fed unchanged into the next loop,
               // so the path goes on with no new bindings.
               orderByResults = MatchResult.SingleElementSequence(cb);
            }
            else
            {
               // A presence mismatch ends the entire enumeration, not just this branch. Since the
               // test does not depend on res1, this happens on the first Select result.
               yield break;
            }
            foreach (var res2 in orderByResults)
            {
               cb = res2;
               IEnumerable<IMatchResult> resultOffsetResults;
               var resultOffset = _compound.ResultOffset;
               if (resultOffset.HasValue && this.ResultOffsetPropMatcher.Specified)
               {
                  resultOffsetResults = this.ResultOffsetPropMatcher.Matcher.MultiMatchCompound(resultOffset.Value, cb, ctxt);
               }
               else if (!resultOffset.HasValue && !this.ResultOffsetPropMatcher.Specified)
               {
                  resultOffsetResults = MatchResult.SingleElementSequence(cb);
               }
               else
               {
                  // Same early end for a ResultOffset mismatch; any results already yielded for
                  // earlier paths stay with the caller.
                  yield break;
               }
               foreach (var res3 in resultOffsetResults)
               {
                  cb = res3;
                  IEnumerable<IMatchResult> fetchFirstClauseResults;
                  var fetchFirstClause = _compound.FetchFirstClause;
                  if (fetchFirstClause.HasValue && this.FetchFirstClausePropMatcher.Specified)
                  {
                     fetchFirstClauseResults = this.FetchFirstClausePropMatcher.Matcher.MultiMatchCompound(fetchFirstClause.Value, cb, ctxt);
                  }
                  else if (!fetchFirstClause.HasValue && !this.FetchFirstClausePropMatcher.Specified)
                  {
                     fetchFirstClauseResults = MatchResult.SingleElementSequence(cb);
                  }
                  else
                  {
                     // Same early end for a FetchFirstClause mismatch.
                     yield break;
                  }
                  foreach (var res4 in fetchFirstClauseResults)
                  {
                     cb = res4;
                     IEnumerable<IMatchResult> orderBy2Results;
                     if (_compound.OrderBy2.HasValue && this.OrderBy2PropMatcher.Specified)
                     {
                        orderBy2Results = this.OrderBy2PropMatcher.Matcher.MultiMatchCompound(_compound.OrderBy2.Value, cb, ctxt);
                     }
                     else if (!_compound.OrderBy2.HasValue && !this.OrderBy2PropMatcher.Specified)
                     {
                        orderBy2Results = MatchResult.SingleElementSequence(cb);
                     }
                     else
                     {
                        // Same early end for an OrderBy2 mismatch, the last optional property in
                        // the chain.
                        yield break;
                     }
                     foreach (var res5 in orderBy2Results)
                     {
                        cb = res5;
                         // Only a result that has passed all five properties is yielded.
                         yield return cb;
                     }
                  }
               }
            }
         }
      }

    }



    /// <summary>
    /// Prints (PgNestedQuery _: ((@`_.Select` :S)&amp;(@`_.OrderBy` :O)&amp;(@`_.ResultOffset`
    /// :R)&amp;(@`_.FetchFirstClause` :F)&amp;(@`_.OrderBy2` :O2))), with each letter replaced by
    /// the text its property matcher writes.
    /// </summary>
    public override void GenerateMatchinePattern(StringBuilder builder)
    {
		builder.Append("(");
		builder.Append("PgNestedQuery _"); 
		builder.Append(": (");
				builder.Append("(");
		builder.Append("@`_.Select` :"); 
		this.SelectPropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.OrderBy` :"); 
		this.OrderByPropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.ResultOffset` :"); 
		this.ResultOffsetPropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.FetchFirstClause` :"); 
		this.FetchFirstClausePropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.OrderBy2` :"); 
		this.OrderBy2PropMatcher.GenerateMatchinePattern(builder); 
				builder.Append(")");
		builder.Append(")");
		builder.Append(")");
    }
  }
}
