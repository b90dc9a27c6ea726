/*
 * Matches a TSqlExecuteResultSetOption node by its optional Lpar atom, its ResultSetsItems
 * sequence and its optional Rpar atom, in that order. Match returns one combined result or the
 * first failure. MultiMatchCompound enumerates every way the three properties can match together,
 * with each nested loop feeding its result to the next. GenerateMatchinePattern prints the same
 * three properties as pattern text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;

namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public class TSqlExecuteResultSetOptionMatcher : BaseTypeMatcher
        {
            
              
              /// <summary>
              /// Lpar and Rpar use option matchers: the node's atom must be present exactly when
              /// the option is specified.
              /// </summary>
              private  OptionMatcher LparPropMatcher;
              /// <summary>
              /// Sequence matcher for the ResultSetsItems list, always invoked here with a start of
              /// 0.
              /// </summary>
              private  ISeqMatcher<TSqlResultSetsDefinitionItem> ResultSetsItemsPropMatcher;
              private  OptionMatcher RparPropMatcher;
             
            public TSqlExecuteResultSetOptionMatcher(  OptionMatcher LparPropMatcher,   ISeqMatcher<TSqlResultSetsDefinitionItem> ResultSetsItemsPropMatcher,   OptionMatcher RparPropMatcher)
            {
            this.LparPropMatcher = LparPropMatcher;            this.ResultSetsItemsPropMatcher = ResultSetsItemsPropMatcher;            this.RparPropMatcher = RparPropMatcher;            
            }
              
              
              
              /// <summary>
              /// Other node types get MatchResult.Fail. For example, for a node with both
              /// parentheses present, both options specified and items that match, the three
              /// successful results are combined into res in the order Lpar, items, Rpar.
              /// </summary>
              public override IMatchResult Match(ICompound compound)
              {
                if(compound is TSqlExecuteResultSetOption c)
                {
                var res = new MatchResult(true);
                IMatchResult nres;
                if(c.Lpar.HasValue && LparPropMatcher.Specified)
                {
                nres = LparPropMatcher.Matcher.MatchAtom(c.Lpar.Value);
                }
                else if(!c.Lpar.HasValue && !LparPropMatcher.Specified)
                { nres = new MatchResult(true); }
                else { return MatchResult.Fail; }
                if(!nres.Success)
                    return nres;
                res = res.Combine(nres);
                
                                // The sequence matcher receives the whole list from position 0, so
                                // how an empty list is handled is decided by that matcher, not
                                // here.
                                nres = ResultSetsItemsPropMatcher.Match(0, c.ResultSetsItems);
                if(!nres.Success)
                    return nres;
                res = res.Combine(nres);
                
                // Rpar is checked only after the items succeed, so an item failure is reported
                // ahead of a parenthesis mismatch.
                if(c.Rpar.HasValue && RparPropMatcher.Specified)
                {
                nres = RparPropMatcher.Matcher.MatchAtom(c.Rpar.Value);
                }
                else if(!c.Rpar.HasValue && !RparPropMatcher.Specified)
                { nres = new MatchResult(true); }
                else { return MatchResult.Fail; }
                if(!nres.Success)
                    return nres;
                res = res.Combine(nres);
                
                
                return res;
            }
                // Reached only for nodes that are not a TSqlExecuteResultSetOption.
                return MatchResult.Fail;
              }
              
              
		/// <summary>
		/// Yields nothing for other node types, and stops with no result when either parenthesis
		/// disagrees with its option.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var res = currBs;
			if(compound is TSqlExecuteResultSetOption c)
			{
								IEnumerable<IMatchResult> match1;
				if(c.Lpar.HasValue && LparPropMatcher.Specified)
				{
				match1 = LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, res, ctxt);
				}
				else if(!c.Lpar.HasValue && !LparPropMatcher.Specified)
				{ match1 = MatchResult.SingleElementSequence(res); }
				else { yield break; }
				
				foreach (var matchResult1 in match1)
				{
				res = matchResult1;
						// Each result from the sequence matcher is tried against Rpar separately,
						// so a list that can be matched in two ways may produce two final results.
						foreach (var matchResult2 in ResultSetsItemsPropMatcher.MultiMatch(0, c.ResultSetsItems, res, ctxt))
						{
						res = matchResult2;
								IEnumerable<IMatchResult> match3;
				// The Rpar check sits inside the item loop but depends only on the node and the
				// option. On a mismatch it fails on the first item result and ends the whole
				// enumeration.
				if(c.Rpar.HasValue && RparPropMatcher.Specified)
				{
				match3 = RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, res, ctxt);
				}
				else if(!c.Rpar.HasValue && !RparPropMatcher.Specified)
				{ match3 = MatchResult.SingleElementSequence(res); }
				else { yield break; }
				
				foreach (var matchResult3 in match3)
				{
				res = matchResult3;
				yield return res;
				}

					}
				}
			}
		}
              /// <summary>
              /// Output looks like (TSqlExecuteResultSetOption _: ((@`_.Lpar`
              /// :L)&amp;(@`_.ResultSetsItems` :S)&amp;(@`_.Rpar` :R))), where L, S and R are the
              /// text each sub-matcher appends.
              /// </summary>
              public override void GenerateMatchinePattern(StringBuilder builder)
              {
                builder.Append("(");
                builder.Append("TSqlExecuteResultSetOption _");
                builder.Append(": (");            builder.Append("(");              builder.Append("@`_.Lpar` :");              LparPropMatcher.GenerateMatchinePattern(builder);              builder.Append(")");           builder.Append("&");           builder.Append("(");              builder.Append("@`_.ResultSetsItems` :");              ResultSetsItemsPropMatcher.GenerateMatchinePattern(builder);              builder.Append(")");           builder.Append("&");           builder.Append("(");              builder.Append("@`_.Rpar` :");              RparPropMatcher.GenerateMatchinePattern(builder);              builder.Append(")");   builder.Append(")");
                builder.Append(")");
              }
        }
        
  }
}
