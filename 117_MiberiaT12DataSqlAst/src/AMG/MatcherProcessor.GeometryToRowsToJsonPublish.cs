/*
 * Matchers for several SQL syntax-tree node kinds, each checking that a compound is of its node
 * type and then testing the node's properties in a fixed order against sub-matchers supplied from
 * outside. Match gives one combined result and stops at the first property that fails.
 * MultiMatchCompound threads an incoming result through every sub-matcher and lazily yields each
 * combination of alternatives that survives. GenerateMatchinePattern writes a textual pattern
 * built from the node name and each property's sub-pattern, joined with '&'. An optional property
 * matches only when the node's value and the matcher's Specified flag are both present or both
 * absent.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using System.Text;
using System.Collections.Generic;
    
namespace Miberia.T12Data.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		#region TdGeometryToRows
		public partial class TdGeometryToRowsMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matches a single node with no incoming state: it starts from a fresh success and
			/// folds in each property's result in the order OnExpression, UsingNameValues,
			/// AsClause, ColumnNameList.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				// Any compound of another type fails at once, before any property matcher is
				// consulted.
				if (compound is TdGeometryToRows)
				{
					var compoundNode = (TdGeometryToRows)compound;

					// The accumulator starts as a success, so a node whose property checks all
					// pass returns this value combined with each sub-result.
					var overallResult = new MatchResult(true);

					// Each optional property below follows the same three-way rule. Value present
					// and matcher specified delegates to the sub-matcher. Both absent counts as
					// success. Any mismatch, such as a value present but no matcher specified,
					// fails. A failing result is returned as is, and later properties are not
					// examined.
					IMatchResult matchResult;
					// Example: a node with no ON expression checked against a matcher that leaves
					// OnExpression unspecified takes the second branch and succeeds without
					// calling any sub-matcher.
					if (compoundNode.OnExpression.HasValue && OnExpressionPropMatcher.Specified)
					{
						matchResult = OnExpressionPropMatcher.Matcher.MatchCompound(compoundNode.OnExpression.Value);
					}
					
					else if (!compoundNode.OnExpression.HasValue && !OnExpressionPropMatcher.Specified)
					{
						matchResult = new MatchResult(true);
					}
					
					else
					{
						matchResult = MatchResult.Fail;
					}if (!matchResult.Success) { return matchResult; } overallResult = overallResult.Combine(matchResult);
					if (compoundNode.UsingNameValues.HasValue && UsingNameValuesPropMatcher.Specified)
					{
						matchResult = UsingNameValuesPropMatcher.Matcher.MatchCompound(compoundNode.UsingNameValues.Value);
					}
					
					else if (!compoundNode.UsingNameValues.HasValue && !UsingNameValuesPropMatcher.Specified)
					{
						matchResult = new MatchResult(true);
					}
					
					else
					{
						matchResult = MatchResult.Fail;
					}if (!matchResult.Success) { return matchResult; } overallResult = overallResult.Combine(matchResult);
					// AsClause has no presence check here and is always handed to its matcher,
					// even when the optional properties around it are absent.
					matchResult = this.AsClausePropMatcher.MatchCompound(compoundNode.AsClause);
					if (!matchResult.Success) { return matchResult; } overallResult = overallResult.Combine(matchResult);
					if (compoundNode.ColumnNameList.HasValue && ColumnNameListPropMatcher.Specified)
					{
						matchResult = ColumnNameListPropMatcher.Matcher.MatchCompound(compoundNode.ColumnNameList.Value);
					}
					
					else if (!compoundNode.ColumnNameList.HasValue && !ColumnNameListPropMatcher.Specified)
					{
						matchResult = new MatchResult(true);
					}
					
					else
					{
						matchResult = MatchResult.Fail;
					}if (!matchResult.Success) { return matchResult; } overallResult = overallResult.Combine(matchResult);
					// Reached only when all four property checks succeeded, so the returned result
					// carries every combined sub-result.
					return overallResult;
				}
				else
				{
					// Matching is by node type first, so a wrong type yields the shared failure
					// value rather than a partial result.
					return MatchResult.Fail;
				}
			}
	
			/// <summary>
			/// Backtracking form of Match: it extends the caller's result currBs through each
			/// property in the same order and yields every combination the sub-matchers accept,
			/// evaluated lazily as the caller enumerates.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// matchResult carries the current branch's state down the nested loops. Each loop
				// level overwrites it with the alternative it is exploring.
				IMatchResult matchResult = currBs;

				IEnumerable<IMatchResult> matchResultSeq;
				// A compound of another type produces an empty sequence, which is the multi-match
				// form of failure.
				if (compound is TdGeometryToRows)
				{
					var compoundNode = (TdGeometryToRows)compound;

					// Same presence rule as in Match, but a success here is a sequence of
					// alternatives rather than one result.
					if (compoundNode.OnExpression.HasValue && OnExpressionPropMatcher.Specified)
					{
						matchResultSeq = OnExpressionPropMatcher.Matcher.MultiMatchCompound(compoundNode.OnExpression.Value, matchResult, ctxt);
					}
					
					else if (!compoundNode.OnExpression.HasValue && !OnExpressionPropMatcher.Specified)
					{
						// With both sides absent, the branch continues with the incoming result
						// unchanged, wrapped as a one-element sequence.
						matchResultSeq = MatchResult.SingleElementSequence(matchResult);
					}
					
					else
					{
						// A presence mismatch ends the whole enumeration, so no results are
						// yielded.
						yield break;
					}foreach (var bs in matchResultSeq)
					{
						// Each alternative from OnExpression becomes the starting state for the
						// remaining properties.
						matchResult = bs;
						
					// Reassigning matchResultSeq here does not disturb the outer foreach, which
					// already holds its own enumerator. The presence test depends only on the node
					// and the matcher, so it gives the same outcome on every iteration.
					if (compoundNode.UsingNameValues.HasValue && UsingNameValuesPropMatcher.Specified)
					{
						matchResultSeq = UsingNameValuesPropMatcher.Matcher.MultiMatchCompound(compoundNode.UsingNameValues.Value, matchResult, ctxt);
					}
					
					else if (!compoundNode.UsingNameValues.HasValue && !UsingNameValuesPropMatcher.Specified)
					{
						matchResultSeq = MatchResult.SingleElementSequence(matchResult);
					}
					
					else
					{
						// Because the presence test is the same on every pass, this exit can only
						// happen on the first outer alternative, before anything is yielded.
						yield break;
					}foreach (var bs0 in matchResultSeq)
					{
						matchResult = bs0;
						// AsClause is matched unconditionally, and each of its alternatives is
						// explored in turn.
						foreach (var bs2 in this.AsClausePropMatcher.MultiMatchCompound(compoundNode.AsClause, matchResult, ctxt))
						{
							matchResult = bs2;
							
							if (compoundNode.ColumnNameList.HasValue && ColumnNameListPropMatcher.Specified)
							{
								matchResultSeq = ColumnNameListPropMatcher.Matcher.MultiMatchCompound(compoundNode.ColumnNameList.Value, matchResult, ctxt);
							}
							
							else if (!compoundNode.ColumnNameList.HasValue && !ColumnNameListPropMatcher.Specified)
							{
								matchResultSeq = MatchResult.SingleElementSequence(matchResult);
							}
							
							else
							{
								// yield break leaves the iterator itself, not just this loop, so a
								// ColumnNameList mismatch stops every pending branch.
								yield break;
							}foreach (var bs14 in matchResultSeq)
							{
								matchResult = bs14;


						
								// One result is yielded per surviving path. If OnExpression gave 2
								// alternatives, UsingNameValues 1, AsClause 3 and ColumnNameList
								// 1, up to 6 results come out.
								yield return matchResult;
						
							}
						}}}}
			}

			/// <summary>
			/// Writes the node's pattern text, wrapping each property's sub-pattern as (@`_.Name`
			/// :sub) and joining the parts with '&amp;' inside one extra pair of parentheses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdGeometryToRows _");
				// The outer "(" opens the property group and the inner "(" opens the first
				// property. The closing ")" calls below must stay balanced with these opening
				// ones.
				builder.Append(": (");builder.Append("(");
				builder.Append("@`_.OnExpression`"); builder.Append(" :");
				OnExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append("&");builder.Append("(");
				builder.Append("@`_.UsingNameValues`"); builder.Append(" :");
				UsingNameValuesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append("&");builder.Append("(");
				builder.Append("@`_.AsClause`"); builder.Append(" :");
				AsClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append("&");builder.Append("(");
				builder.Append("@`_.ColumnNameList`"); builder.Append(" :");
				ColumnNameListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append(")");
				builder.Append(")");
			}
		}

		#endregion
		#region TdHashampFunction
		/// <summary>
		/// Matcher for TdHashampFunction nodes. It holds two optional property matchers and applies
		/// the same presence rule to Value and then MapOption.
		/// </summary>
		public class TdHashampFunctionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Both fields are OptionMatcher, so their Specified flag decides whether a node's
			/// missing property counts as a match.
			/// </summary>
			OptionMatcher ValuePropMatcher;
			OptionMatcher MapOptionPropMatcher;
			
			public TdHashampFunctionMatcher(
			OptionMatcher ValuePropMatcher , OptionMatcher MapOptionPropMatcher )
			{
				this.ValuePropMatcher = ValuePropMatcher;
				this.MapOptionPropMatcher = MapOptionPropMatcher;
			}
			
			/// <summary>
			/// Checks Value first and MapOption second. A failing Value returns that result without
			/// looking at MapOption.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdHashampFunction)
				{
					var compoundNode = (TdHashampFunction)compound;

					var overallResult = new MatchResult(true);

					IMatchResult matchResult;
					// Example: Value present but ValuePropMatcher not specified falls through to
					// the final branch and fails the whole match.
					if (compoundNode.Value.HasValue && ValuePropMatcher.Specified)
					{
						matchResult = ValuePropMatcher.Matcher.MatchCompound(compoundNode.Value.Value);
					}
					
					else if (!compoundNode.Value.HasValue && !ValuePropMatcher.Specified)
					{
						matchResult = new MatchResult(true);
					}
					
					else
					{
						matchResult = MatchResult.Fail;
					}if (!matchResult.Success) { return matchResult; } overallResult = overallResult.Combine(matchResult);
					if (compoundNode.MapOption.HasValue && MapOptionPropMatcher.Specified)
					{
						matchResult = MapOptionPropMatcher.Matcher.MatchCompound(compoundNode.MapOption.Value);
					}
					
					else if (!compoundNode.MapOption.HasValue && !MapOptionPropMatcher.Specified)
					{
						matchResult = new MatchResult(true);
					}
					
					else
					{
						matchResult = MatchResult.Fail;
					}if (!matchResult.Success) { return matchResult; } overallResult = overallResult.Combine(matchResult);
					return overallResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
	
			/// <summary>
			/// Lazily yields each combination of Value and MapOption alternatives, continuing from
			/// the caller's result currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult matchResult = currBs;

				IEnumerable<IMatchResult> matchResultSeq;
				if (compound is TdHashampFunction)
				{
					var compoundNode = (TdHashampFunction)compound;

					if (compoundNode.Value.HasValue && ValuePropMatcher.Specified)
					{
						matchResultSeq = ValuePropMatcher.Matcher.MultiMatchCompound(compoundNode.Value.Value, matchResult, ctxt);
					}
					
					else if (!compoundNode.Value.HasValue && !ValuePropMatcher.Specified)
					{
						matchResultSeq = MatchResult.SingleElementSequence(matchResult);
					}
					
					else
					{
						// A Value presence mismatch ends the sequence before any result is
						// produced.
						yield break;
					}foreach (var bs in matchResultSeq)
					{
						matchResult = bs;
						
						// Runs once for each Value alternative, with matchResult already holding
						// that alternative's state.
						if (compoundNode.MapOption.HasValue && MapOptionPropMatcher.Specified)
						{
							matchResultSeq = MapOptionPropMatcher.Matcher.MultiMatchCompound(compoundNode.MapOption.Value, matchResult, ctxt);
						}
						
						else if (!compoundNode.MapOption.HasValue && !MapOptionPropMatcher.Specified)
						{
							matchResultSeq = MatchResult.SingleElementSequence(matchResult);
						}
						
						else
						{
							yield break;
						}foreach (var bs1 in matchResultSeq)
						{
							matchResult = bs1;


						
							yield return matchResult;
						
						}}}
			}

			/// <summary>
			/// Produces "(TdHashampFunction _: ((@`_.Value` :V)&amp;(@`_.MapOption` :M)))", where V
			/// and M are the sub-matchers' own pattern text.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdHashampFunction _");
				builder.Append(": (");builder.Append("(");
				builder.Append("@`_.Value`"); builder.Append(" :");
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append("&");builder.Append("(");
				builder.Append("@`_.MapOption`"); builder.Append(" :");
				MapOptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append(")");
				builder.Append(")");
			}
		}

		#endregion
		#region TdHashbakampFunction
		/// <summary>
		/// Matcher for TdHashbakampFunction nodes, built the same way as the TdHashampFunction
		/// matcher: two optional properties, Value then MapOption, under the same presence rule.
		/// </summary>
		public class TdHashbakampFunctionMatcher : BaseTypeMatcher
		{
			OptionMatcher ValuePropMatcher;
			OptionMatcher MapOptionPropMatcher;
			
			public TdHashbakampFunctionMatcher(
			OptionMatcher ValuePropMatcher , OptionMatcher MapOptionPropMatcher )
			{
				this.ValuePropMatcher = ValuePropMatcher;
				this.MapOptionPropMatcher = MapOptionPropMatcher;
			}
			
			/// <summary>
			/// Returns the first failing property result, or the success accumulator combined with
			/// both sub-results.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is TdHashbakampFunction)
				{
					var compoundNode = (TdHashbakampFunction)compound;

					var overallResult = new MatchResult(true);

					IMatchResult matchResult;
					if (compoundNode.Value.HasValue && ValuePropMatcher.Specified)
					{
						matchResult = ValuePropMatcher.Matcher.MatchCompound(compoundNode.Value.Value);
					}
					
					else if (!compoundNode.Value.HasValue && !ValuePropMatcher.Specified)
					{
						matchResult = new MatchResult(true);
					}
					
					else
					{
						matchResult = MatchResult.Fail;
					}if (!matchResult.Success) { return matchResult; } overallResult = overallResult.Combine(matchResult);
					if (compoundNode.MapOption.HasValue && MapOptionPropMatcher.Specified)
					{
						matchResult = MapOptionPropMatcher.Matcher.MatchCompound(compoundNode.MapOption.Value);
					}
					
					else if (!compoundNode.MapOption.HasValue && !MapOptionPropMatcher.Specified)
					{
						matchResult = new MatchResult(true);
					}
					
					else
					{
						matchResult = MatchResult.Fail;
					}if (!matchResult.Success) { return matchResult; } overallResult = overallResult.Combine(matchResult);
					return overallResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
	
			/// <summary>
			/// Nested loops give the cross product of Value and MapOption alternatives, each
			/// continuing from currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult matchResult = currBs;

				IEnumerable<IMatchResult> matchResultSeq;
				if (compound is TdHashbakampFunction)
				{
					var compoundNode = (TdHashbakampFunction)compound;

					if (compoundNode.Value.HasValue && ValuePropMatcher.Specified)
					{
						matchResultSeq = ValuePropMatcher.Matcher.MultiMatchCompound(compoundNode.Value.Value, matchResult, ctxt);
					}
					
					else if (!compoundNode.Value.HasValue && !ValuePropMatcher.Specified)
					{
						matchResultSeq = MatchResult.SingleElementSequence(matchResult);
					}
					
					else
					{
						yield break;
					}foreach (var bs in matchResultSeq)
					{
						matchResult = bs;
						
						if (compoundNode.MapOption.HasValue && MapOptionPropMatcher.Specified)
						{
							matchResultSeq = MapOptionPropMatcher.Matcher.MultiMatchCompound(compoundNode.MapOption.Value, matchResult, ctxt);
						}
						
						else if (!compoundNode.MapOption.HasValue && !MapOptionPropMatcher.Specified)
						{
							matchResultSeq = MatchResult.SingleElementSequence(matchResult);
						}
						
						else
						{
							yield break;
						}foreach (var bs1 in matchResultSeq)
						{
							matchResult = bs1;


						
							yield return matchResult;
						
						}}}
			}

			/// <summary>
			/// The pattern differs from the TdHashampFunction one only in the node name written
			/// first.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdHashbakampFunction _");
				builder.Append(": (");builder.Append("(");
				builder.Append("@`_.Value`"); builder.Append(" :");
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append("&");builder.Append("(");
				builder.Append("@`_.MapOption`"); builder.Append(" :");
				MapOptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append(")");
				builder.Append(")");
			}
		}

		#endregion
		#region TdHashByMatcher
		/// <summary>
		/// Matcher for TdHashBy nodes, whose single property Columns is a list of SqlName matched
		/// by a sequence matcher.
		/// </summary>
		public class TdHashByMatcher : BaseTypeMatcher
		{
			ISeqMatcher<SqlName> ColumnsPropMatcher;
			public TdHashByMatcher(ISeqMatcher<SqlName> ColumnsPropMatcher)
			{
				this.ColumnsPropMatcher = ColumnsPropMatcher;
				
				  
			}

			public override IMatchResult Match(ICompound compound)

			{
				if (compound is TdHashBy)
				{
					var compoundNode = (TdHashBy)compound;

					var overallResult = new MatchResult(true);

					IMatchResult matchResult;
										
					// The sequence matcher receives the whole Columns list with a starting
					// position of 0, and its result decides the match.
					matchResult = ColumnsPropMatcher.Match(0, compoundNode.Columns);
					if (!matchResult.Success) { return matchResult; } overallResult = overallResult.Combine(matchResult);

					return overallResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
	
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
			
				IMatchResult matchResult = currBs;

				
				if (compound is TdHashBy)
				{
					var compoundNode = (TdHashBy)compound;


					// Each alternative the sequence matcher produces for the column list is
					// yielded directly, since Columns is the only property.
					foreach (var bs in ColumnsPropMatcher.MultiMatch(0, compoundNode.Columns, matchResult, ctxt))					{
						matchResult = bs;


					
						yield return matchResult;
					
					}
				}
			}

			/// <summary>
			/// Produces "(TdHashBy _: ((@`_.Columns` :S)))", where S is the sequence matcher's
			/// pattern text.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdHashBy _");
				builder.Append(": (");builder.Append("(");
				builder.Append("@`_.Columns`"); builder.Append(" :");
				ColumnsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append(")");
				builder.Append(")");
			}
		}

		#endregion
		#region TdJsonAggOrComposeMatcher
		/// <summary>
		/// Matcher for TdJsonAggOrCompose nodes. It checks the atom Alias first, then the ParamList
		/// sequence from position 0, then the optional ReturnsClause.
		/// </summary>
		public class TdJsonAggOrComposeMatcher : BaseTypeMatcher
		{
			IMatcher AliasPropMatcher;
			ISeqMatcher<TdParamFormatAsName> ParamListPropMatcher;
			OptionMatcher ReturnsClausePropMatcher;
			public TdJsonAggOrComposeMatcher(IMatcher AliasPropMatcher,  ISeqMatcher<TdParamFormatAsName> ParamListPropMatcher, OptionMatcher ReturnsClausePropMatcher)
			{
				this.AliasPropMatcher = AliasPropMatcher;
				this.ParamListPropMatcher = ParamListPropMatcher;
				this.ReturnsClausePropMatcher = ReturnsClausePropMatcher;
				
				  
			}

			public override IMatchResult Match(ICompound compound)

			{
				if (compound is TdJsonAggOrCompose)
				{
					var compoundNode = (TdJsonAggOrCompose)compound;

					var overallResult = new MatchResult(true);

					IMatchResult matchResult;
										
					// Alias goes through the atom path rather than MatchCompound, and a failure
					// here returns before the parameter list is examined.
					matchResult = this.AliasPropMatcher.MatchAtom(compoundNode.Alias);
					if (!matchResult.Success) { return matchResult; } overallResult = overallResult.Combine(matchResult);
					
					// ParamList is matched as a sequence of TdParamFormatAsName starting at index
					// 0.
					matchResult = ParamListPropMatcher.Match(0, compoundNode.ParamList);
					if (!matchResult.Success) { return matchResult; } overallResult = overallResult.Combine(matchResult);
					// ReturnsClause follows the presence rule: value present with matcher
					// specified delegates, both absent succeeds, and anything else fails.
					if (compoundNode.ReturnsClause.HasValue && ReturnsClausePropMatcher.Specified)
					{
						matchResult = ReturnsClausePropMatcher.Matcher.MatchCompound(compoundNode.ReturnsClause.Value);
					}
					
					else if (!compoundNode.ReturnsClause.HasValue && !ReturnsClausePropMatcher.Specified)
					{
						matchResult = new MatchResult(true);
					}
					
					else
					{
						matchResult = MatchResult.Fail;
					}if (!matchResult.Success) { return matchResult; } overallResult = overallResult.Combine(matchResult);
					return overallResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
	
			/// <summary>
			/// Explores Alias alternatives, then ParamList alternatives for each of them, then
			/// ReturnsClause alternatives, yielding every full combination in that order.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
			
				IMatchResult matchResult = currBs;

				IEnumerable<IMatchResult> matchResultSeq;
				if (compound is TdJsonAggOrCompose)
				{
					var compoundNode = (TdJsonAggOrCompose)compound;

					// Each atom-level alternative for Alias becomes the state passed into the
					// parameter-list matcher.
					foreach (var bs in this.AliasPropMatcher.MultiMatchAtom(compoundNode.Alias, matchResult, ctxt))
					{
						matchResult = bs;
						foreach (var bs1 in ParamListPropMatcher.MultiMatch(0, compoundNode.ParamList, matchResult, ctxt))					{
							matchResult = bs1;
							
							if (compoundNode.ReturnsClause.HasValue && ReturnsClausePropMatcher.Specified)
							{
								matchResultSeq = ReturnsClausePropMatcher.Matcher.MultiMatchCompound(compoundNode.ReturnsClause.Value, matchResult, ctxt);
							}
							
							else if (!compoundNode.ReturnsClause.HasValue && !ReturnsClausePropMatcher.Specified)
							{
								matchResultSeq = MatchResult.SingleElementSequence(matchResult);
							}
							
							else
							{
								// A ReturnsClause presence mismatch ends the iterator on the first
								// pass, so nothing is yielded.
								yield break;
							}foreach (var bs3 in matchResultSeq)
							{
								matchResult = bs3;


						
								yield return matchResult;
						
							}}}}
			}

			/// <summary>
			/// The pattern lists Alias, ParamList and ReturnsClause in the same order the match
			/// methods check them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdJsonAggOrCompose _");
				builder.Append(": (");builder.Append("(");
				builder.Append("@`_.Alias`"); builder.Append(" :");
				AliasPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append("&");builder.Append("(");
				builder.Append("@`_.ParamList`"); builder.Append(" :");
				ParamListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append("&");builder.Append("(");
				builder.Append("@`_.ReturnsClause`"); builder.Append(" :");
				ReturnsClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append(")");
				builder.Append(")");
			}
		}

		#endregion
		#region TdJsonGetValueFunctionMatcher
		/// <summary>
		/// Matcher for TdJsonGetValueFunction nodes. All three properties, JsonObject, JsonPath and
		/// AsDataType, are required, and each is matched as a compound with no presence check.
		/// </summary>
		public class TdJsonGetValueFunctionMatcher : BaseTypeMatcher
		{
			IMatcher JsonObjectPropMatcher;
			IMatcher JsonPathPropMatcher;
			IMatcher AsDataTypePropMatcher;
			public TdJsonGetValueFunctionMatcher(IMatcher JsonObjectPropMatcher,  IMatcher JsonPathPropMatcher,  IMatcher AsDataTypePropMatcher)
			{
				this.JsonObjectPropMatcher = JsonObjectPropMatcher;
				this.JsonPathPropMatcher = JsonPathPropMatcher;
				this.AsDataTypePropMatcher = AsDataTypePropMatcher;
				
			}

			/// <summary>
			/// Checks the properties in a fixed order, JsonObject, JsonPath, AsDataType, and
			/// returns the first failing result unchanged.
			/// </summary>
			public override IMatchResult Match(ICompound compound)

			{
				if (compound is TdJsonGetValueFunction)
				{
					var compoundNode = (TdJsonGetValueFunction)compound;

					var overallResult = new MatchResult(true);

					IMatchResult matchResult;
					matchResult = this.JsonObjectPropMatcher.MatchCompound(compoundNode.JsonObject);
					if (!matchResult.Success) { return matchResult; } overallResult = overallResult.Combine(matchResult);
					
					matchResult = this.JsonPathPropMatcher.MatchCompound(compoundNode.JsonPath);
					if (!matchResult.Success) { return matchResult; } overallResult = overallResult.Combine(matchResult);
					
					matchResult = this.AsDataTypePropMatcher.MatchCompound(compoundNode.AsDataType);
					if (!matchResult.Success) { return matchResult; } overallResult = overallResult.Combine(matchResult);
					return overallResult;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
	
			/// <summary>
			/// Three nested loops give the cross product of the three properties' alternatives. For
			/// example, 2 JsonObject, 3 JsonPath and 1 AsDataType alternatives yield up to 6
			/// results.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult matchResult = currBs;


				// Unlike the optional-property matchers, this method has no early exit besides the
				// type check. A sub-matcher that yields nothing simply empties its branch.
				if (compound is TdJsonGetValueFunction)
				{
					var compoundNode = (TdJsonGetValueFunction)compound;

					foreach (var bs in this.JsonObjectPropMatcher.MultiMatchCompound(compoundNode.JsonObject, matchResult, ctxt))
					{
						matchResult = bs;
						foreach (var bs0 in this.JsonPathPropMatcher.MultiMatchCompound(compoundNode.JsonPath, matchResult, ctxt))
						{
							matchResult = bs0;
							foreach (var bs1 in this.AsDataTypePropMatcher.MultiMatchCompound(compoundNode.AsDataType, matchResult, ctxt))
							{
								matchResult = bs1;


						
								yield return matchResult;
						
						}}}
				}
			}

			/// <summary>
			/// Each required property still gets its own (@`_.Name` :sub) group, and the groups are
			/// joined with '&amp;'.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdJsonGetValueFunction _");
				builder.Append(": (");builder.Append("(");
				builder.Append("@`_.JsonObject`"); builder.Append(" :");
				JsonObjectPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append("&");builder.Append("(");
				builder.Append("@`_.JsonPath`"); builder.Append(" :");
				JsonPathPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append("&");builder.Append("(");
				builder.Append("@`_.AsDataType`"); builder.Append(" :");
				AsDataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");builder.Append(")");
				builder.Append(")");
			}
		}

		#endregion
		#region TdJsonPublishMatcher
		public partial class TdJsonPublishMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Three of the four property matchers are OptionMatcher and are held with their
			/// Specified flag. AsClause is a plain IMatcher.
			/// </summary>
			OptionMatcher OnExpressionPropMatcher;
			OptionMatcher UsingNameValuesPropMatcher;
			IMatcher AsClausePropMatcher;
			OptionMatcher ColumnNameListPropMatcher;
		
			/// <summary>
			/// Stores the four property matchers in the order OnExpression, UsingNameValues,
			/// AsClause, ColumnNameList.
			/// </summary>
			public TdJsonPublishMatcher(OptionMatcher OnExpressionPropMatcher, OptionMatcher UsingNameValuesPropMatcher, IMatcher AsClausePropMatcher, OptionMatcher ColumnNameListPropMatcher)
			{
				this.OnExpressionPropMatcher = OnExpressionPropMatcher;
				this.UsingNameValuesPropMatcher = UsingNameValuesPropMatcher;
				this.AsClausePropMatcher = AsClausePropMatcher;
				this.ColumnNameListPropMatcher = ColumnNameListPropMatcher;
			}
		}

		#endregion
	}	
}
