/*
 * Matches parsed T-SQL MERGE statement nodes against a pattern built from one matcher per node
 * property, and holds the per-property matchers for natural qualified joins. Match checks the
 * properties in a fixed order, stops at the first one that fails, and folds each success into one
 * combined result. MultiMatchCompound walks the same properties in the same order, feeding every
 * binding state from one property into the matcher for the next, so it yields every consistent
 * combination. GenerateMatchinePattern writes the pattern as text, in that same property order.
 * For an optional property, a present value needs a specified matcher, and an absent value needs
 * an unspecified one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class TSqlMergeStatementMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Returns the combined result of all property matches, or the first failing result, so
			/// the caller only sees success when every property agreed.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				// Any node that is not a MERGE statement fails at once, before any property
				// matcher runs.
				if(!(compound is TSqlMergeStatement)) return MatchResult.Fail;
				var @this = (TSqlMergeStatement)compound;
				// Starts as an empty success, and each property's result is combined into it in
				// turn.
				var result = new MatchResult(true);
				//WithCommonTableExpressions : Option`1
				IMatchResult propMatch;
				// Optional-property rule: value present and matcher specified delegates to the
				// inner matcher, both absent succeeds, and any mix (for example a TOP clause with
				// no TopClause pattern) fails.
				if(@this.WithCommonTableExpressions.HasValue && WithCommonTableExpressionsPropMatcher.Specified)
					propMatch = WithCommonTableExpressionsPropMatcher.Matcher.MatchCompound(@this.WithCommonTableExpressions.Value);
				else if(!@this.WithCommonTableExpressions.HasValue && !WithCommonTableExpressionsPropMatcher.Specified)
					propMatch = new MatchResult(true);
				else
					propMatch = MatchResult.Fail;
				// The failing result is returned as is, without the bindings gathered so far, and
				// the later properties are never tried.
				if(!propMatch.Success) return propMatch;
				result = result.Combine(propMatch);
				//TopClause : Option`1
				if(@this.TopClause.HasValue && TopClausePropMatcher.Specified)
					propMatch = TopClausePropMatcher.Matcher.MatchCompound(@this.TopClause.Value);
				else if(!@this.TopClause.HasValue && !TopClausePropMatcher.Specified)
					propMatch = new MatchResult(true);
				else
					propMatch = MatchResult.Fail;
				if(!propMatch.Success) return propMatch;
				result = result.Combine(propMatch);
				//Into : Option`1
				if(@this.Into.HasValue && IntoPropMatcher.Specified)
					propMatch = IntoPropMatcher.Matcher.MatchAtom(@this.Into.Value);
				else if(!@this.Into.HasValue && !IntoPropMatcher.Specified)
					propMatch = new MatchResult(true);
				else
					propMatch = MatchResult.Fail;
				// Into is the only optional property compared with MatchAtom rather than
				// MatchCompound, so its value is treated as a leaf, not a subtree.
				if(!propMatch.Success) return propMatch;
				result = result.Combine(propMatch);
				//Target : ICompound
				propMatch = TargetPropMatcher.MatchCompound(@this.Target);
				// Target has no presence check: its matcher is always applied directly to the
				// node's value.
				if(!propMatch.Success) return propMatch;
				result = result.Combine(propMatch);
				//WithMergeHint : Option`1
				if(@this.WithMergeHint.HasValue && WithMergeHintPropMatcher.Specified)
					propMatch = WithMergeHintPropMatcher.Matcher.MatchCompound(@this.WithMergeHint.Value);
				else if(!@this.WithMergeHint.HasValue && !WithMergeHintPropMatcher.Specified)
					propMatch = new MatchResult(true);
				else
					propMatch = MatchResult.Fail;
				if(!propMatch.Success) return propMatch;
				result = result.Combine(propMatch);
				//AsCorrelationName : Option`1
				if(@this.AsCorrelationName.HasValue && AsCorrelationNamePropMatcher.Specified)
					propMatch = AsCorrelationNamePropMatcher.Matcher.MatchCompound(@this.AsCorrelationName.Value);
				else if(!@this.AsCorrelationName.HasValue && !AsCorrelationNamePropMatcher.Specified)
					propMatch = new MatchResult(true);
				else
					propMatch = MatchResult.Fail;
				if(!propMatch.Success) return propMatch;
				result = result.Combine(propMatch);
				//MergeUsing : ICompound
				propMatch = MergeUsingPropMatcher.MatchCompound(@this.MergeUsing);
				if(!propMatch.Success) return propMatch;
				result = result.Combine(propMatch);
				//SearchCondition : ICompound
				propMatch = SearchConditionPropMatcher.MatchCompound(@this.SearchCondition);
				if(!propMatch.Success) return propMatch;
				result = result.Combine(propMatch);
				//MergeOperation : ISequence`1
				propMatch = MergeOperationPropMatcher.Match(0, @this.MergeOperation);
				// MergeOperation is a sequence, matched from index 0 so the whole list of
				// operations must fit the sequence pattern.
				if(!propMatch.Success) return propMatch;
				result = result.Combine(propMatch);
				//OutputClause : Option`1
				if(@this.OutputClause.HasValue && OutputClausePropMatcher.Specified)
					propMatch = OutputClausePropMatcher.Matcher.MatchCompound(@this.OutputClause.Value);
				else if(!@this.OutputClause.HasValue && !OutputClausePropMatcher.Specified)
					propMatch = new MatchResult(true);
				else
					propMatch = MatchResult.Fail;
				if(!propMatch.Success) return propMatch;
				result = result.Combine(propMatch);
				//OptionClause : Option`1
				if(@this.OptionClause.HasValue && OptionClausePropMatcher.Specified)
					propMatch = OptionClausePropMatcher.Matcher.MatchCompound(@this.OptionClause.Value);
				else if(!@this.OptionClause.HasValue && !OptionClausePropMatcher.Specified)
					propMatch = new MatchResult(true);
				else
					propMatch = MatchResult.Fail;
				if(!propMatch.Success) return propMatch;
				result = result.Combine(propMatch);
				// Holds the bindings of all properties, combined in property order.
				return result;
			}
			/// <summary>
			/// Lazily yields each way the whole node can match, starting from the binding state
			/// currBs and threading each property's results into the next property as its starting
			/// state.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// A non-MERGE node yields an empty sequence rather than a failure result.
				if(!(compound is TSqlMergeStatement)) yield break;
				TSqlMergeStatement @this = (TSqlMergeStatement)compound;
				//WithCommonTableExpressions : Option`1
				IEnumerable<IMatchResult> multiProcWithCommonTableExpressions;
				// A presence mismatch ends the whole enumeration. The presence checks at deeper
				// levels do not depend on earlier bindings, so a mismatch at any level stops on
				// the first pass, before anything is yielded.
				if(@this.WithCommonTableExpressions.HasValue && WithCommonTableExpressionsPropMatcher.Specified)
					multiProcWithCommonTableExpressions = WithCommonTableExpressionsPropMatcher.Matcher.MultiMatchCompound(@this.WithCommonTableExpressions.Value, currBs, ctxt);
				else if(!@this.WithCommonTableExpressions.HasValue && !WithCommonTableExpressionsPropMatcher.Specified)
					multiProcWithCommonTableExpressions = MatchResult.SingleElementSequence(currBs);
				else
					yield break;
				// Each binding produced for the CTE clause becomes the starting state for the TOP
				// clause, so later properties see names already bound by earlier ones.
				foreach(IMatchResult matchWithCommonTableExpressions in multiProcWithCommonTableExpressions)
				{
					//TopClause : Option`1
					IEnumerable<IMatchResult> multiProcTopClause;
					if(@this.TopClause.HasValue && TopClausePropMatcher.Specified)
						multiProcTopClause = TopClausePropMatcher.Matcher.MultiMatchCompound(@this.TopClause.Value, matchWithCommonTableExpressions, ctxt);
					else if(!@this.TopClause.HasValue && !TopClausePropMatcher.Specified)
						multiProcTopClause = MatchResult.SingleElementSequence(matchWithCommonTableExpressions);
					else
						yield break;
					foreach(IMatchResult matchTopClause in multiProcTopClause)
					{
						//Into : Option`1
						IEnumerable<IMatchResult> multiProcInto;
						if(@this.Into.HasValue && IntoPropMatcher.Specified)
							multiProcInto = IntoPropMatcher.Matcher.MultiMatchAtom(@this.Into.Value, matchTopClause, ctxt);
						else if(!@this.Into.HasValue && !IntoPropMatcher.Specified)
							multiProcInto = MatchResult.SingleElementSequence(matchTopClause);
						else
							yield break;
						foreach(IMatchResult matchInto in multiProcInto)
						{
							//Target : ICompound
							IEnumerable<IMatchResult> multiProcTarget;
							// Target is matched once per binding left after Into, so its
							// alternatives multiply with those of the earlier properties.
							multiProcTarget = TargetPropMatcher.MultiMatchCompound(@this.Target, matchInto, ctxt);
							foreach(IMatchResult matchTarget in multiProcTarget)
							{
								//WithMergeHint : Option`1
								IEnumerable<IMatchResult> multiProcWithMergeHint;
								// Same presence rule as the CTE clause, applied with the binding
								// chosen for Target.
								if(@this.WithMergeHint.HasValue && WithMergeHintPropMatcher.Specified)
									multiProcWithMergeHint = WithMergeHintPropMatcher.Matcher.MultiMatchCompound(@this.WithMergeHint.Value, matchTarget, ctxt);
								else if(!@this.WithMergeHint.HasValue && !WithMergeHintPropMatcher.Specified)
									multiProcWithMergeHint = MatchResult.SingleElementSequence(matchTarget);
								else
									yield break;
								foreach(IMatchResult matchWithMergeHint in multiProcWithMergeHint)
								{
									//AsCorrelationName : Option`1
									IEnumerable<IMatchResult> multiProcAsCorrelationName;
									if(@this.AsCorrelationName.HasValue && AsCorrelationNamePropMatcher.Specified)
										multiProcAsCorrelationName = AsCorrelationNamePropMatcher.Matcher.MultiMatchCompound(@this.AsCorrelationName.Value, matchWithMergeHint, ctxt);
									else if(!@this.AsCorrelationName.HasValue && !AsCorrelationNamePropMatcher.Specified)
										multiProcAsCorrelationName = MatchResult.SingleElementSequence(matchWithMergeHint);
									else
										yield break;
									foreach(IMatchResult matchAsCorrelationName in multiProcAsCorrelationName)
									{
										//MergeUsing : ICompound
										IEnumerable<IMatchResult> multiProcMergeUsing;
										// MergeUsing and SearchCondition are required properties:
										// each gets every binding coming from the level above,
										// with no presence check.
										multiProcMergeUsing = MergeUsingPropMatcher.MultiMatchCompound(@this.MergeUsing, matchAsCorrelationName, ctxt);
										foreach(IMatchResult matchMergeUsing in multiProcMergeUsing)
										{
											//SearchCondition : ICompound
											IEnumerable<IMatchResult> multiProcSearchCondition;
											multiProcSearchCondition = SearchConditionPropMatcher.MultiMatchCompound(@this.SearchCondition, matchMergeUsing, ctxt);
											foreach(IMatchResult matchSearchCondition in multiProcSearchCondition)
											{
												//MergeOperation : ISequence`1
												IEnumerable<IMatchResult> multiProcMergeOperation;
												// The sequence matcher starts at element 0 and may
												// produce several alternative bindings, for example
												// when a variable-length pattern can split the
												// operations in more than one way.
												multiProcMergeOperation = MergeOperationPropMatcher.MultiMatch(0, @this.MergeOperation, matchSearchCondition, ctxt);
												// With 2 Target alternatives and 3 MergeOperation
												// alternatives for each, up to 6 states reach the
												// output clause.
												foreach(IMatchResult matchMergeOperation in multiProcMergeOperation)
												{
													//OutputClause : Option`1
													IEnumerable<IMatchResult> multiProcOutputClause;
													// Optional output clause, checked with the same
													// presence rule as the other optional properties,
													// using the MergeOperation binding as its start
													// state.
													if(@this.OutputClause.HasValue && OutputClausePropMatcher.Specified)
														multiProcOutputClause = OutputClausePropMatcher.Matcher.MultiMatchCompound(@this.OutputClause.Value, matchMergeOperation, ctxt);
													else if(!@this.OutputClause.HasValue && !OutputClausePropMatcher.Specified)
														multiProcOutputClause = MatchResult.SingleElementSequence(matchMergeOperation);
													else
														yield break;
													foreach(IMatchResult matchOutputClause in multiProcOutputClause)
													{
														//OptionClause : Option`1
														IEnumerable<IMatchResult> multiProcOptionClause;
														// Last property in the chain; its results are the
														// node's final results.
														if(@this.OptionClause.HasValue && OptionClausePropMatcher.Specified)
															multiProcOptionClause = OptionClausePropMatcher.Matcher.MultiMatchCompound(@this.OptionClause.Value, matchOutputClause, ctxt);
														else if(!@this.OptionClause.HasValue && !OptionClausePropMatcher.Specified)
															multiProcOptionClause = MatchResult.SingleElementSequence(matchOutputClause);
														else
															yield break;
														foreach(IMatchResult matchOptionClause in multiProcOptionClause)
														{
															// Each yielded result has passed through every
															// property matcher, so it carries the bindings of
															// the whole statement.
															yield return matchOptionClause;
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
			}
			/// <summary>
			/// Appends the pattern text for this matcher, in the form (TSqlMergeStatement _:
			/// ((@`_.Prop` :...)&amp;(@`_.Prop` :...)...)), each property matcher writing its own
			/// part after its label.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				// Outer parenthesis opened here is closed by the last Append, so the whole pattern
				// nests as one unit inside a parent pattern.
				builder.Append("(");
				//Match Compound Type : TSqlMergeStatement
				builder.Append("TSqlMergeStatement _");
				// The colon after the type binds the property conjunction that follows to the node
				// named by the underscore.
				builder.Append(": (");
				// Opens the group that holds all property clauses, closed by the second-to-last
				// Append.
				builder.Append(@"(");
				//Match property Option`1 WithCommonTableExpressions
				builder.Append(@"@`_.WithCommonTableExpressions` :");
				WithCommonTableExpressionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				// An ampersand joins each pair of property groups, so eleven groups are joined by
				// ten of them and none follows the last.
				builder.Append(@"&");
				builder.Append(@"(");
				//Match property Option`1 TopClause
				builder.Append(@"@`_.TopClause` :");
				TopClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				//Match property Option`1 Into
				builder.Append(@"@`_.Into` :");
				IntoPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				//Match property ICompound Target
				builder.Append(@"@`_.Target` :");
				// Target's matcher writes its pattern directly, with no optional wrapper, matching
				// its direct use in Match.
				TargetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				//Match property Option`1 WithMergeHint
				builder.Append(@"@`_.WithMergeHint` :");
				WithMergeHintPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				//Match property Option`1 AsCorrelationName
				builder.Append(@"@`_.AsCorrelationName` :");
				AsCorrelationNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				//Match property ICompound MergeUsing
				builder.Append(@"@`_.MergeUsing` :");
				MergeUsingPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				//Match property ICompound SearchCondition
				builder.Append(@"@`_.SearchCondition` :");
				SearchConditionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				//Match property ISequence`1 MergeOperation
				builder.Append(@"@`_.MergeOperation` :");
				// The sequence matcher writes its own element pattern for the operation list.
				MergeOperationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				//Match property Option`1 OutputClause
				builder.Append(@"@`_.OutputClause` :");
				OutputClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@"&");
				builder.Append(@"(");
				//Match property Option`1 OptionClause
				builder.Append(@"@`_.OptionClause` :");
				// The last property group ends the list; the two closing parentheses below close
				// the property group and then the outer unit.
				OptionClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(@")");
				builder.Append(@")");
				builder.Append(")");
			}
		}
		public partial class TSqlNaturalQualifiedJoinMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// One option matcher for each property this join matcher checks, stored by the
			/// constructor and left unchanged after that.
			/// </summary>
			OptionMatcher PartitionByPropMatcher;
			OptionMatcher NaturalPropMatcher;
			OptionMatcher TypePropMatcher;
			OptionMatcher FirstKeywordPropMatcher;
			OptionMatcher TableReference2PropMatcher;
			OptionMatcher PartitionBy2PropMatcher;
			OptionMatcher SpecificationPropMatcher;
			/// <summary>
			/// Takes the seven property matchers in a fixed order and stores each in the field of
			/// the same name; callers must pass them in that order.
			/// </summary>
			public TSqlNaturalQualifiedJoinMatcher(OptionMatcher PartitionByPropMatcher,OptionMatcher NaturalPropMatcher,OptionMatcher TypePropMatcher,OptionMatcher FirstKeywordPropMatcher,OptionMatcher TableReference2PropMatcher,OptionMatcher PartitionBy2PropMatcher,OptionMatcher SpecificationPropMatcher)
			{
				this.PartitionByPropMatcher = PartitionByPropMatcher;
				this.NaturalPropMatcher = NaturalPropMatcher;
				this.TypePropMatcher = TypePropMatcher;
				this.FirstKeywordPropMatcher = FirstKeywordPropMatcher;
				this.TableReference2PropMatcher = TableReference2PropMatcher;
				this.PartitionBy2PropMatcher = PartitionBy2PropMatcher;
				this.SpecificationPropMatcher = SpecificationPropMatcher;
			}
		}
	}
}
