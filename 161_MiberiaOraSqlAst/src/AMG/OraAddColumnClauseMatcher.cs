/*
 * Matches an OraAddColumnClause node field by field, in this order: optional Lpar, the Columns
 * sequence, optional Rpar, the Properties sequence and optional OutOfLinePartStorage. Optional
 * fields use OptionMatcher, whose Specified flag must agree with whether the node has a value.
 * Sequences go through ISeqMatcher with 0 as the first argument. Match stops at the first field
 * that fails and otherwise combines all the partial results. MultiMatchCompound nests one loop per
 * field, so every combination of alternatives is yielded, and each inner loop starts from the
 * result of the loop around it.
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
		public class OraAddColumnClauseMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Option matchers are read only through Specified and Matcher: a field with a value
			/// needs Specified and is checked by Matcher, and an absent field needs Specified to be
			/// false.
			/// </summary>
			OptionMatcher LparPropMatcher;
			ISeqMatcher<ISqlTableElement> ColumnsPropMatcher;
			OptionMatcher RparPropMatcher;
			ISeqMatcher<OraColumnProperty> PropertiesPropMatcher;
			OptionMatcher OutOfLinePartStoragePropMatcher;
			
			public OraAddColumnClauseMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<ISqlTableElement
			> ColumnsPropMatcher, OptionMatcher RparPropMatcher, ISeqMatcher<OraColumnProperty> 
			PropertiesPropMatcher, OptionMatcher OutOfLinePartStoragePropMatcher)
			{
				this.LparPropMatcher = LparPropMatcher;
				this.ColumnsPropMatcher = ColumnsPropMatcher;
				this.RparPropMatcher = RparPropMatcher;
				this.PropertiesPropMatcher = PropertiesPropMatcher;
				this.OutOfLinePartStoragePropMatcher = OutOfLinePartStoragePropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraAddColumnClause)
				{
					OraAddColumnClause node = (OraAddColumnClause)compound;
					result = new MatchResult(true);
					IMatchResult 
					partialMatch = null;
					// Presence must agree on both sides. If Lpar is present and specified, the
					// atom matcher runs. If both are absent, the step succeeds. If only one side
					// has it, the step fails; for example, a node without Lpar against a specified
					// Lpar pattern fails here.
					if (node.Lpar.HasValue && LparPropMatcher.Specified)
						partialMatch = LparPropMatcher.Matcher.MatchAtom(node.Lpar.Value);
					else if (!node.Lpar.HasValue && !LparPropMatcher.Specified)
						partialMatch = new MatchResult(true);
					else
						partialMatch = MatchResult.Fail;
					if (!partialMatch.Success)
						return partialMatch;
					result = result.Combine(partialMatch);
					partialMatch = ColumnsPropMatcher.Match(
					0,
					node.Columns
					);
					if (!partialMatch.Success)
						return partialMatch;
					result = result.Combine(partialMatch);
					if (node.Rpar.HasValue && RparPropMatcher.Specified)
						partialMatch = RparPropMatcher.Matcher.MatchAtom(node.Rpar.Value);
					else if (!node.Rpar.HasValue && !RparPropMatcher.Specified)
						partialMatch = new MatchResult(true);
					else
						partialMatch = MatchResult.Fail;
					if (!partialMatch.Success)
						return partialMatch;
					result = result.Combine(partialMatch);
					partialMatch = PropertiesPropMatcher.Match(
					0,
					node.Properties
					);
					if (!partialMatch.Success)
						return partialMatch;
					result = result.Combine(partialMatch);
					// OutOfLinePartStorage is a compound, so its matcher is called through
					// MatchCompound, while the parentheses above use MatchAtom.
					if (node.OutOfLinePartStorage.HasValue && OutOfLinePartStoragePropMatcher.Specified)
						partialMatch = OutOfLinePartStoragePropMatcher.Matcher.MatchCompound(node.OutOfLinePartStorage.Value);
					else if (!node.OutOfLinePartStorage.HasValue && !OutOfLinePartStoragePropMatcher.Specified)
						partialMatch = new MatchResult(true);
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
				if (compound is OraAddColumnClause)
				{
					OraAddColumnClause node = (OraAddColumnClause)compound;
					IEnumerable<IMatchResult> xresults;
					// A presence mismatch ends the whole enumeration with no results. When both
					// sides are absent, a one-element sequence carries currPath through unchanged,
					// so the loop below still runs once.
					if (node.Lpar.HasValue && LparPropMatcher.Specified)
						xresults = LparPropMatcher.Matcher.MultiMatchAtom(node.Lpar.Value, currPath, ctxt);
					else if (!node.Lpar.HasValue && !LparPropMatcher.Specified)
						xresults = MatchResult.SingleElementSequence(currPath);
					else
						yield break;
					foreach(IMatchResult xresult in xresults)
					{
						currPath = xresult;
						
						// Every Columns alternative is tried from each Lpar result, so the count
						// of paths multiplies. For example, 2 Lpar results and 3 Columns results
						// give up to 6 paths going on to Rpar.
						foreach (IMatchResult xresult1 in ColumnsPropMatcher.MultiMatch
						(
						0,
						node.Columns,
						currPath,
						ctxt
						))
						{
							currPath = xresult1;
							IEnumerable<IMatchResult> xresults2;
							// Here yield break ends the entire enumeration, not just this loop.
							// The presence check does not depend on currPath, so it would give the
							// same answer for every other outer alternative.
							if (node.Rpar.HasValue && RparPropMatcher.Specified)
								xresults2 = RparPropMatcher.Matcher.MultiMatchAtom(node.Rpar.Value, currPath, ctxt);
							else if (!node.Rpar.HasValue && !RparPropMatcher.Specified)
								xresults2 = MatchResult.SingleElementSequence(currPath);
							else
								yield break;
							foreach(IMatchResult xresult2 in xresults2)
							{
								currPath = xresult2;
								
								foreach (IMatchResult xresult3 in PropertiesPropMatcher.MultiMatch
								(
								0,
								node.Properties,
								currPath,
								ctxt
								))
								{
									currPath = xresult3;
									IEnumerable<IMatchResult> xresults4;
									if (node.OutOfLinePartStorage.HasValue && OutOfLinePartStoragePropMatcher.Specified)
										xresults4 = OutOfLinePartStoragePropMatcher.Matcher.MultiMatchCompound(node.OutOfLinePartStorage.Value, currPath, ctxt);
									else if (!node.OutOfLinePartStorage.HasValue && !OutOfLinePartStoragePropMatcher.Specified)
										xresults4 = MatchResult.SingleElementSequence(currPath);
									else
										yield break;
									foreach(IMatchResult xresult4 in xresults4)
									{
										currPath = xresult4;
										// Only paths that got through all five fields reach this
										// yield.
										yield return currPath;
									}
								}
							}
						}
					}
				}
			}
			
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// The text has the form (OraAddColumnClause _: ((@`_.Lpar` :…)&(@`_.Columns`
				// :…)&…)), with one parenthesised group per field, in the same order that Match
				// checks them.
				builder.Append("(");
				builder.Append("OraAddColumnClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Lpar` :");
				LparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Columns` :");
				ColumnsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Rpar` :");
				RparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Properties` :");
				PropertiesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OutOfLinePartStorage` :");
				OutOfLinePartStoragePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
