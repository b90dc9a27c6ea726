/*
 * Matches a TSqlExecuteSpExecSqlBody node against six property matchers, taken in the order
 * ReturnStatusName, Assign, ModuleName, Parameters, WithClause, ExecuteOptions. Match checks them
 * once, folding each success into a running result and returning the first failure unchanged.
 * MultiMatchCompound nests one loop per property, so every combination of property matches is
 * yielded as its own result. Optional properties go through option matchers, ModuleName goes
 * straight to its matcher, and the two lists go through sequence matchers started at position 0.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Security.AccessControl;

namespace Miberia.Transact.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        public partial class TSqlExecuteSpExecSqlBodyMatcher : BaseTypeMatcher
        {
            
              
              /// <summary>
              /// Option matchers for ReturnStatusName, Assign and WithClause. Each one fails the
              /// match when its Specified flag disagrees with whether the node has that value.
              /// </summary>
              private  OptionMatcher ReturnStatusNamePropMatcher;
              private  OptionMatcher AssignPropMatcher;
              /// <summary>
              /// ModuleName is matched with no presence check.
              /// </summary>
              private  IMatcher ModuleNamePropMatcher;
              /// <summary>
              /// Sequence matchers for the Parameters and ExecuteOptions lists.
              /// </summary>
              private  ISeqMatcher<TSqlExecuteArg> ParametersPropMatcher;
              private  OptionMatcher WithClausePropMatcher;
              private  ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher;
             
            /// <summary>
            /// Stores the given matchers without checks. A null matcher throws once a match reaches
            /// its property.
            /// </summary>
            public TSqlExecuteSpExecSqlBodyMatcher(  OptionMatcher ReturnStatusNamePropMatcher,   OptionMatcher AssignPropMatcher,   IMatcher ModuleNamePropMatcher,   ISeqMatcher<TSqlExecuteArg> ParametersPropMatcher,   OptionMatcher WithClausePropMatcher,   ISeqMatcher<SqlExecuteBodyOption> ExecuteOptionsPropMatcher)
            {
            this.ReturnStatusNamePropMatcher = ReturnStatusNamePropMatcher;            this.AssignPropMatcher = AssignPropMatcher;            this.ModuleNamePropMatcher = ModuleNamePropMatcher;            this.ParametersPropMatcher = ParametersPropMatcher;            this.WithClausePropMatcher = WithClausePropMatcher;            this.ExecuteOptionsPropMatcher = ExecuteOptionsPropMatcher;            
            }
              
              
              
              public override IMatchResult Match(ICompound compound)
              {
                if(compound is TSqlExecuteSpExecSqlBody c)
                {
                var res = new MatchResult(true);
                IMatchResult nres;
                // If the node has a ReturnStatusName but the option is unspecified, or the
                // reverse, the method returns MatchResult.Fail before any other property is
                // checked.
                if(c.ReturnStatusName.HasValue && ReturnStatusNamePropMatcher.Specified)
                {
                nres = ReturnStatusNamePropMatcher.Matcher.MatchCompound(c.ReturnStatusName.Value);
                }
                else if(!c.ReturnStatusName.HasValue && !ReturnStatusNamePropMatcher.Specified)
                { nres = new MatchResult(true); }
                else { return MatchResult.Fail; }
                if(!nres.Success)
                    return nres;
                res = res.Combine(nres);
                
                if(c.Assign.HasValue && AssignPropMatcher.Specified)
                {
                nres = AssignPropMatcher.Matcher.MatchAtom(c.Assign.Value);
                }
                else if(!c.Assign.HasValue && !AssignPropMatcher.Specified)
                { nres = new MatchResult(true); }
                else { return MatchResult.Fail; }
                if(!nres.Success)
                    return nres;
                res = res.Combine(nres);
                
                                nres = ModuleNamePropMatcher.MatchCompound(c.ModuleName);
                if(!nres.Success)
                    return nres;
                res = res.Combine(nres);
                
                                // Parameters and ExecuteOptions are matched from position 0, and
                                // their results are combined like any other property's.
                                nres = ParametersPropMatcher.Match(0, c.Parameters);
                if(!nres.Success)
                    return nres;
                res = res.Combine(nres);
                
                // WithClause is checked after Parameters, so a Parameters failure is returned
                // ahead of a WithClause mismatch.
                if(c.WithClause.HasValue && WithClausePropMatcher.Specified)
                {
                nres = WithClausePropMatcher.Matcher.MatchCompound(c.WithClause.Value);
                }
                else if(!c.WithClause.HasValue && !WithClausePropMatcher.Specified)
                { nres = new MatchResult(true); }
                else { return MatchResult.Fail; }
                if(!nres.Success)
                    return nres;
                res = res.Combine(nres);
                
                                nres = ExecuteOptionsPropMatcher.Match(0, c.ExecuteOptions);
                if(!nres.Success)
                    return nres;
                res = res.Combine(nres);
                
                
                return res;
            }
                // Reached only for nodes of another type.
                return MatchResult.Fail;
              }
              
              
		/// <summary>
		/// Yields nothing for other node types. For example, if ModuleName can match in two ways
		/// and every other property in one, two results come out, one per ModuleName branch.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var res = currBs;
			if(compound is TSqlExecuteSpExecSqlBody c)
			{
								IEnumerable<IMatchResult> match1;
				if(c.ReturnStatusName.HasValue && ReturnStatusNamePropMatcher.Specified)
				{
				match1 = ReturnStatusNamePropMatcher.Matcher.MultiMatchCompound(c.ReturnStatusName.Value, res, ctxt);
				}
				else if(!c.ReturnStatusName.HasValue && !ReturnStatusNamePropMatcher.Specified)
				{ match1 = MatchResult.SingleElementSequence(res); }
				else { yield break; }
				
				foreach (var matchResult1 in match1)
				{
				res = matchResult1;
						IEnumerable<IMatchResult> match2;
				// A mismatch here uses break, which leaves the ReturnStatusName loop. Because
				// nothing follows that loop, enumeration ends with no result.
				if(c.Assign.HasValue && AssignPropMatcher.Specified)
				{
				match2 = AssignPropMatcher.Matcher.MultiMatchAtom(c.Assign.Value, res, ctxt);
				}
				else if(!c.Assign.HasValue && !AssignPropMatcher.Specified)
				{ match2 = MatchResult.SingleElementSequence(res); }
				else { break; }
				
				foreach (var matchResult2 in match2)
				{
				res = matchResult2;
					foreach (var matchResult3 in ModuleNamePropMatcher.MultiMatchCompound(c.ModuleName, res, ctxt))
					{
					res = matchResult3;
							foreach (var matchResult4 in ParametersPropMatcher.MultiMatch(0, c.Parameters, res, ctxt))
							{
							res = matchResult4;
									IEnumerable<IMatchResult> match5;
				// The WithClause check depends only on the node and the option, so a mismatch
				// exits the whole method via yield break on the first Parameters result.
				if(c.WithClause.HasValue && WithClausePropMatcher.Specified)
				{
				match5 = WithClausePropMatcher.Matcher.MultiMatchCompound(c.WithClause.Value, res, ctxt);
				}
				else if(!c.WithClause.HasValue && !WithClausePropMatcher.Specified)
				{ match5 = MatchResult.SingleElementSequence(res); }
				else { yield break; }
				
				foreach (var matchResult5 in match5)
				{
				res = matchResult5;
						foreach (var matchResult6 in ExecuteOptionsPropMatcher.MultiMatch(0, c.ExecuteOptions, res, ctxt))
						{
						res = matchResult6;
						// Each yielded value is the result after ExecuteOptions, built by
						// threading the running result through all six properties on this branch.
						yield return res;
						}
				}

							}
					}
				}

				}
			}
		}
        }
        
  }
}
