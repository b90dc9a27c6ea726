/*
 * Matches an OraAlterVarrayColProperties node through two child matchers, one for VarrrayItem and
 * one for Parameters, and both children are matched as compounds. Match checks VarrrayItem first
 * and reaches Parameters only if that succeeds, then combines both results. MultiMatchCompound
 * nests the Parameters loop inside the VarrrayItem loop, so every pairing of alternatives is
 * yielded. GenerateMatchinePattern joins the two field patterns with &.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
	partial class MatcherProcessor
	{
		public class OraAlterVarrayColPropertiesMatcher : BaseTypeMatcher
		{
			IMatcher VarrrayItemPropMatcher;
			IMatcher ParametersPropMatcher;
			
			public OraAlterVarrayColPropertiesMatcher(IMatcher VarrrayItemPropMatcher, IMatcher ParametersPropMatcher)
			{
				this.VarrrayItemPropMatcher = VarrrayItemPropMatcher;
				this.ParametersPropMatcher = ParametersPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraAlterVarrayColProperties)
				{
					OraAlterVarrayColProperties node = (OraAlterVarrayColProperties)compound;
					result = new MatchResult(true);
					IMatchResult 
					partialMatch = VarrrayItemPropMatcher.MatchCompound(node.VarrrayItem);
					// Returning here means the Parameters matcher is never called for a node whose
					// VarrrayItem fails.
					if (!partialMatch.Success)
						return partialMatch;
					result = result.Combine(partialMatch);
					partialMatch = ParametersPropMatcher.MatchCompound(node.Parameters);
					if (!partialMatch.Success)
						return partialMatch;
					result = result.Combine(partialMatch);
				}
				else
					result = MatchResult.Fail;
				return result;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound
			(
				ICompound compound,
				IMatchResult currBs,
				IMatchContext ctxt
			)
			{
				IMatchResult currPath = currBs;
				if (compound is OraAlterVarrayColProperties)
				{
					OraAlterVarrayColProperties node = (OraAlterVarrayColProperties)compound;
					foreach (IMatchResult xresult in VarrrayItemPropMatcher.MultiMatchCompound(node.VarrrayItem, currPath, ctxt))
					{
						currPath = xresult;
						
						// Each Parameters run starts from the VarrrayItem result of the current
						// outer iteration. With 2 outer and 2 inner alternatives, up to 4 paths
						// are yielded.
						foreach (IMatchResult xresult1 in ParametersPropMatcher.MultiMatchCompound(node.Parameters, currPath, ctxt))
						{
							currPath = xresult1;
							yield return currPath;
						}
					}
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraAlterVarrayColProperties _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.VarrrayItem` :");
				VarrrayItemPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// The & separates the field groups in the text, in the same order that Match
				// checks them.
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Parameters` :");
				ParametersPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
