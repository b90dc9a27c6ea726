/*
 * Matches an OraAddConstraint node whose Constraint field is a two-way choice: Kind 1 holds Value1
 * and Kind 2 holds Value2. A ChoiceMatcher carries the Kind the pattern expects and one matcher
 * for that alternative. Both Match and MultiMatchCompound require the node's Kind to equal the
 * pattern's Kind before they look at any value. GenerateMatchinePattern prints the choice matcher
 * inside the node's pattern text.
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
		public class OraAddConstraintMatcher : BaseTypeMatcher
		{
			ChoiceMatcher ConstraintPropMatcher;
			
			public OraAddConstraintMatcher(ChoiceMatcher ConstraintPropMatcher)
			{
				this.ConstraintPropMatcher = ConstraintPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraAddConstraint)
				{
					OraAddConstraint node = (OraAddConstraint)compound;
					result = new MatchResult(true);
					
					IMatchResult partialMatch;
					// The Kinds must be equal first. A node of Kind 2 against a pattern of Kind 1
					// fails without the inner matcher being called, and any Kind other than 1 or 2
					// also fails.
					if (node.Constraint.Kind == ConstraintPropMatcher.Kind)
					{
						// Both alternatives are compounds, so MatchCompound is used for either
						// one.
						if (node.Constraint.Kind == 1)
							partialMatch = ConstraintPropMatcher.Matcher.MatchCompound(node.Constraint.Value1);
						else if (node.Constraint.Kind == 2)
							partialMatch = ConstraintPropMatcher.Matcher.MatchCompound(node.Constraint.Value2);
						else
							partialMatch = MatchResult.Fail;
					}
					else
						partialMatch = MatchResult.Fail;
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
				if (compound is OraAddConstraint)
				{
					OraAddConstraint node = (OraAddConstraint)compound;
					
					// A mismatched or unknown Kind falls through every branch, so the enumeration
					// yields nothing.
					if (node.Constraint.Kind == ConstraintPropMatcher.Kind)
					{
						if (node.Constraint.Kind == 1)
						{
							foreach (IMatchResult xresult in ConstraintPropMatcher.Matcher.MultiMatchCompound(node.Constraint.Value1, currPath, ctxt))
							{
								currPath = xresult;
								yield return currPath;
							}
						}
						else if (node.Constraint.Kind == 2)
						{
							foreach (IMatchResult xresult in ConstraintPropMatcher.Matcher.MultiMatchCompound(node.Constraint.Value2, currPath, ctxt))
							{
								currPath = xresult;
								yield return currPath;
							}
						}
					}
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraAddConstraint _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Constraint` :");
				ConstraintPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
