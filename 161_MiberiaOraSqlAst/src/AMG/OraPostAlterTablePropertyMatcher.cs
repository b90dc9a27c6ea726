/*
 * Matches an OraPostAlterTableProperty node in two steps. First its EnableDisable atom goes
 * through EnableDisablePropMatcher, then its Property field, a choice where Kind 1 holds an atom
 * and Kind 2 a compound. Match returns the result of the first step that fails, or the combination
 * of both. MultiMatchCompound runs the Property step once for each EnableDisable alternative and
 * yields every result. GenerateMatchinePattern joins both field patterns with &.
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
		public partial class OraPostAlterTablePropertyMatcher : BaseTypeMatcher
		{
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraPostAlterTableProperty)
				{
					OraPostAlterTableProperty node = (OraPostAlterTableProperty)compound;
					result = new MatchResult(true);
					
					IMatchResult 
					partialMatch = EnableDisablePropMatcher.MatchAtom(node.EnableDisable);
					if (!partialMatch.Success)
						return partialMatch;
					result = result.Combine(partialMatch);
					
					// Property must have the same Kind as PropertyPropMatcher. Kind 1 goes to
					// MatchAtom and Kind 2 to MatchCompound, because the two alternatives have
					// different shapes. A mismatch or any other Kind fails.
					if (node.Property.Kind == PropertyPropMatcher.Kind)
					{
						if (node.Property.Kind == 1)
							partialMatch = PropertyPropMatcher.Matcher.MatchAtom(node.Property.Value1);
						else if (node.Property.Kind == 2)
							partialMatch = PropertyPropMatcher.Matcher.MatchCompound(node.Property.Value2);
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
				if (compound is OraPostAlterTableProperty)
				{
					OraPostAlterTableProperty node = (OraPostAlterTableProperty)compound;
					// EnableDisable is an atom, so its alternatives come from MultiMatchAtom, and
					// each one becomes the starting currPath for the Property step.
					foreach (IMatchResult xresult in EnableDisablePropMatcher.MultiMatchAtom(node.EnableDisable, currPath, ctxt))
					{
						currPath = xresult;
						
						// The Kind check does not depend on the EnableDisable result. When it
						// fails, break leaves the loop on the first pass, so nothing is yielded.
						if (node.Property.Kind == PropertyPropMatcher.Kind)
						{
							if (node.Property.Kind == 1)
							{
								foreach (IMatchResult xresult1 in PropertyPropMatcher.Matcher.MultiMatchAtom(node.Property.Value1, currPath, ctxt))
								{
									currPath = xresult1;
									yield return currPath;
								}
							}
							else if (node.Property.Kind == 2)
							{
								foreach (IMatchResult xresult1 in PropertyPropMatcher.Matcher.MultiMatchCompound(node.Property.Value2, currPath, ctxt))
								{
									currPath = xresult1;
									yield return currPath;
								}
							}
							else
								break;
						}
						else
							break;
					}
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPostAlterTableProperty _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.EnableDisable` :");
				EnableDisablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Property` :");
				PropertyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
