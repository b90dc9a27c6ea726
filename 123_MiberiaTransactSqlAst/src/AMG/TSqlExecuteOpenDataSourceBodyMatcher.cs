/*
 * Matches a TSqlExecuteOpenDataSourceBody node against per-property matchers, enumerating every
 * way its seven properties can match together, and renders the same structure as pattern text.
 * MultiMatchCompound threads one running result through the properties in a fixed order:
 * ReturnStatusName, Assign, ProviderName, InitString, ProcedureName, Parameters, ExecuteOptions.
 * Each nested loop takes the result yielded by the loop outside it, so a result reaches the caller
 * only after every property has matched on that branch. GenerateMatchinePattern writes the
 * properties in that same order.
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
        public partial class TSqlExecuteOpenDataSourceBodyMatcher : BaseTypeMatcher
        {
		/// <summary>
		/// Yields nothing for any other node type. Each yielded result is one complete combination:
		/// a property matcher yielding two results doubles the branches below it, and one yielding
		/// none prunes them.
		/// </summary>
		public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var res = currBs;
			if(compound is TSqlExecuteOpenDataSourceBody c)
			{
								IEnumerable<IMatchResult> match1;
				// An optional property goes to the inner matcher only when the node has a value
				// and the option is specified. When both are absent, the current result passes
				// through unchanged. Any mismatch between the two ends enumeration with no result.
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
					foreach (var matchResult3 in ProviderNamePropMatcher.MultiMatchCompound(c.ProviderName, res, ctxt))
					{
					res = matchResult3;
								foreach (var matchResult4 in InitStringPropMatcher.MultiMatchCompound(c.InitString, res, ctxt))
								{
								res = matchResult4;
										foreach (var matchResult5 in ProcedureNamePropMatcher.MultiMatchCompound(c.ProcedureName, res, ctxt))
										{
										res = matchResult5;
												// Both sequence properties are matched starting at
												// position 0.
												foreach (var matchResult6 in ParametersPropMatcher.MultiMatch(0, c.Parameters, res, ctxt))
												{
												res = matchResult6;
														foreach (var matchResult7 in ExecuteOptionsPropMatcher.MultiMatch(0, c.ExecuteOptions, res, ctxt))
														{
														res = matchResult7;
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
              public override void GenerateMatchinePattern(StringBuilder builder)
              {
                builder.Append("(");
                builder.Append("TSqlExecuteOpenDataSourceBody _");
                // Each property becomes a group of the form (@`_.Name` :sub-pattern), and the
                // groups are joined by &. For example, if ProviderName renders as P, its group
                // reads (@`_.ProviderName` :P).
                builder.Append(": (");            builder.Append("(");              builder.Append("@`_.ReturnStatusName` :");              ReturnStatusNamePropMatcher.GenerateMatchinePattern(builder);              builder.Append(")");           builder.Append("&");           builder.Append("(");              builder.Append("@`_.Assign` :");              AssignPropMatcher.GenerateMatchinePattern(builder);              builder.Append(")");           builder.Append("&");           builder.Append("(");              builder.Append("@`_.ProviderName` :");              ProviderNamePropMatcher.GenerateMatchinePattern(builder);              builder.Append(")");           builder.Append("&");           builder.Append("(");              builder.Append("@`_.InitString` :");              InitStringPropMatcher.GenerateMatchinePattern(builder);              builder.Append(")");           builder.Append("&");           builder.Append("(");              builder.Append("@`_.ProcedureName` :");              ProcedureNamePropMatcher.GenerateMatchinePattern(builder);              builder.Append(")");           builder.Append("&");           builder.Append("(");              builder.Append("@`_.Parameters` :");              ParametersPropMatcher.GenerateMatchinePattern(builder);              builder.Append(")");           builder.Append("&");           builder.Append("(");              builder.Append("@`_.ExecuteOptions` :");              ExecuteOptionsPropMatcher.GenerateMatchinePattern(builder);              builder.Append(")");   builder.Append(")");
                builder.Append(")");
              }
        }
        
  }
}
