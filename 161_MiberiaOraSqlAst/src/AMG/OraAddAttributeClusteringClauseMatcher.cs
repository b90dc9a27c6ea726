/*
 * Matches an OraAddAttributeClusteringClause node by handing its single Attribute child to an
 * injected sub-matcher. Match gives one success-or-failure result. MultiMatchCompound yields every
 * alternative result the sub-matcher produces, starting from the caller's current result.
 * GenerateMatchinePattern writes the pattern as text by wrapping the sub-matcher's own text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using System;
using System.Collections.Generic;
using System.Text;

namespace Miberia.Ora.Sql.Ast.AMG
{
	partial class MatcherProcessor
	{
		public class OraAddAttributeClusteringClauseMatcher : BaseTypeMatcher
		{
			IMatcher AttributePropMatcher;
			
			public OraAddAttributeClusteringClauseMatcher(IMatcher AttributePropMatcher)
			{
				this.AttributePropMatcher = AttributePropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraAddAttributeClusteringClause)
				{
					OraAddAttributeClusteringClause node = (OraAddAttributeClusteringClause)compound;
					result = new MatchResult(true);
					IMatchResult 
					partialMatch = AttributePropMatcher.MatchCompound(node.Attribute);
					// A failed child result is returned as it is, so the caller gets the child's
					// failure value and not MatchResult.Fail.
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
				// Any other node type yields nothing, so the caller gets an empty enumeration and
				// no explicit failure value.
				if (compound is OraAddAttributeClusteringClause)
				{
					OraAddAttributeClusteringClause node = (OraAddAttributeClusteringClause)compound;
					foreach (IMatchResult xresult in AttributePropMatcher.MultiMatchCompound(node.Attribute, currPath, ctxt))
					{
						currPath = xresult;
						yield return currPath;
					}
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraAddAttributeClusteringClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Attribute` :");
				AttributePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
