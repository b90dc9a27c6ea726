using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Script.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
	/// <summary>
	/// Represents a matcher used to process objects of type <see cref="TdsMLNullIfExpression"/>
	/// </summary>
	public partial class TdsMLNullIfExpressionMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Resulting Multimatch function for type <see cref="TdsMLNullIfExpression"/>
		/// </summary>
		/// <param name="compound">Compound to be matched</param>
		/// <param name="currBs">Current match result to aggregate</param>
		/// <param name="ctxt">Context of the match</param>
		/// <returns></returns>
		public override IEnumerable<IMatchResult> MultiMatchCompound(
			global::Zenletia.Common.AST.ICompound compound
			, global::Zenletia.Common.Tools.Matching.IMatchResult currBs
			, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
		{
			// currBs is the binding built by enclosing matchers. Every yielded result extends it
			// rather than starting fresh.
			IMatchResult res = currBs;
			// Only a TdsMLNullIfExpression can match. Any other node yields nothing.
			if (compound is TdsMLNullIfExpression matchCompound)
			{
				// Condition is the only property matched, and every match of it is yielded as a
				// separate result.
				foreach(IMatchResult condResult in ConditionPropMatcher.MultiMatchCompound(matchCompound.Condition, res, ctxt))
				{
					res = condResult;
					yield return res;
				}
			}
		}
		/// <summary>
		/// Generate the machinery for the pattern matching
		/// </summary>
		/// <param name="builder"></param>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			// Gives "(TdsMLNullIfExpression _: ((@`_.Condition` :" followed by the condition
			// pattern and ")))". The parentheses must stay balanced with the opening appends.
			builder.Append("(");
			builder.Append("TdsMLNullIfExpression _");
			builder.Append(": ");
			builder.Append("(");
			builder.Append("(");
			builder.Append("@`_.Condition` :");
			ConditionPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Represents a matcher used to process objects of type <see cref="TdsMLNullsOrBlanks"/>
	/// </summary>
	public class TdsMLNullsOrBlanksMatcher : BaseTypeMatcher
	{
		private IMatcher NullsOrBlanksKeywordPropMatcher;
		/// <summary>
		/// Constructor receiving the matchers for the properties
		/// </summary>
		/// <param name="NullsOrBlanksKeywordPropMatcher">Matcher for property NullsOrBlanksKeyword</param>
public TdsMLNullsOrBlanksMatcher( IMatcher  NullsOrBlanksKeywordPropMatcher  )
		{
			this.NullsOrBlanksKeywordPropMatcher = NullsOrBlanksKeywordPropMatcher;
		}
		/// <summary>
		/// Resulting Match function for type <see cref="TdsMLNullsOrBlanks"/>
		/// </summary>
		/// <param name="compound">Compound to be matched</param>
		/// <returns></returns>
		public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(
			global::Zenletia.Common.AST.ICompound compound)
		{
			if (compound is TdsMLNullsOrBlanks matchCompound)
			{
				// Starts from an empty success so that Combine has a base to add the keyword
				// result to.
				IMatchResult res = new MatchResult(true);
				IMatchResult resNullsOrBlanksKeyword = NullsOrBlanksKeywordPropMatcher.MatchAtom(matchCompound.NullsOrBlanksKeyword);
				if (!resNullsOrBlanksKeyword.Success)			
				{
					return resNullsOrBlanksKeyword;
				}
				
				res = res.Combine(resNullsOrBlanksKeyword);
				return res;
			}
			else
			{
				return MatchResult.Fail;
			}
		}
		/// <summary>
		/// Resulting Multimatch function for type <see cref="TdsMLNullsOrBlanks"/>
		/// </summary>
		/// <param name="compound">Compound to be matched</param>
		/// <param name="currBs">Current match result to aggregate</param>
		/// <param name="ctxt">Context of the match</param>
		/// <returns></returns>
		public override IEnumerable<IMatchResult> MultiMatchCompound(
			global::Zenletia.Common.AST.ICompound compound
			, global::Zenletia.Common.Tools.Matching.IMatchResult currBs
			, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
		{
			IMatchResult res = currBs;
			if (compound is TdsMLNullsOrBlanks matchCompound)
			{
				// NullsOrBlanksKeyword is matched as an atom. Each possible binding is yielded as
				// a separate result.
				foreach (IMatchResult NullsOrBlanksKeywordResult in NullsOrBlanksKeywordPropMatcher.MultiMatchAtom(matchCompound.NullsOrBlanksKeyword, res, ctxt))
				{
					res = NullsOrBlanksKeywordResult;
					yield return res;
				}
			}
		}
		/// <summary>
		/// Generate the machinery for the pattern matching
		/// </summary>
		/// <param name="builder"></param>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			// The single-property form gives "(TdsMLNullsOrBlanks _: ((@`_.NullsOrBlanksKeyword`
			// :" followed by the sub-pattern and ")))".
			builder.Append("(");
			builder.Append("TdsMLNullsOrBlanks _");
			builder.Append(": ");
			builder.Append("(");
			builder.Append("(");
			builder.Append("@`_.NullsOrBlanksKeyword` :");
			NullsOrBlanksKeywordPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Represents a matcher used to process objects of type <see cref="TdsMloadUnit"/>
	/// </summary>
	public class TdsMloadUnitMatcher : BaseTypeMatcher
	{
		private ISeqMatcher<global::SnowFlake.Common.Script.Ast.IScriptStat> StatsPropMatcher;
		/// <summary>
		/// Constructor receiving the matchers for the properties
		/// </summary>
		/// <param name="StatsPropMatcher">Matcher for property Stats</param>
public TdsMloadUnitMatcher( ISeqMatcher<global::SnowFlake.Common.Script.Ast.IScriptStat>  StatsPropMatcher  )
		{
			this.StatsPropMatcher = StatsPropMatcher;
		}
		/// <summary>
		/// Resulting Match function for type <see cref="TdsMloadUnit"/>
		/// </summary>
		/// <param name="compound">Compound to be matched</param>
		/// <returns></returns>
		public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(
			global::Zenletia.Common.AST.ICompound compound)
		{
			if (compound is TdsMloadUnit matchCompound)
			{
				IMatchResult res = new MatchResult(true);
				// Stats is matched from index 0, covering the list of script statements from the
				// start.
				IMatchResult resStats = StatsPropMatcher.Match(0, matchCompound.Stats);
				if (!resStats.Success)			
				{
					return resStats;
				}
				
				res = res.Combine(resStats);
				return res;
			}
			else
			{
				return MatchResult.Fail;
			}
		}
		/// <summary>
		/// Resulting Multimatch function for type <see cref="TdsMloadUnit"/>
		/// </summary>
		/// <param name="compound">Compound to be matched</param>
		/// <param name="currBs">Current match result to aggregate</param>
		/// <param name="ctxt">Context of the match</param>
		/// <returns></returns>
		public override IEnumerable<IMatchResult> MultiMatchCompound(
			global::Zenletia.Common.AST.ICompound compound
			, global::Zenletia.Common.Tools.Matching.IMatchResult currBs
			, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
		{
			IMatchResult res = currBs;
			if (compound is TdsMloadUnit matchCompound)
			{
				// Each way the statement sequence can match is yielded in turn, each one extending
				// currBs.
				foreach (IMatchResult StatsResult in StatsPropMatcher.MultiMatch(0, matchCompound.Stats, res, ctxt))
				{
					res = StatsResult;
					yield return res;
				}
			}
		}
		/// <summary>
		/// Generate the machinery for the pattern matching
		/// </summary>
		/// <param name="builder"></param>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("TdsMloadUnit _");
			builder.Append(": ");
			builder.Append("(");
			builder.Append("(");
			builder.Append("@`_.Stats` :");
			StatsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Represents a matcher used to process objects of type <see cref="TdsMLPauseAcquisition"/>
	/// </summary>
	public class TdsMLPauseAcquisitionMatcher : BaseTypeMatcher
	{
		private OptionMatcher PointPropMatcher;
		/// <summary>
		/// Constructor receiving the matchers for the properties
		/// </summary>
		/// <param name="PointPropMatcher">Matcher for property Point</param>
public TdsMLPauseAcquisitionMatcher( OptionMatcher  PointPropMatcher  )
		{
			this.PointPropMatcher = PointPropMatcher;
		}
		/// <summary>
		/// Resulting Match function for type <see cref="TdsMLPauseAcquisition"/>
		/// </summary>
		/// <param name="compound">Compound to be matched</param>
		/// <returns></returns>
		public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(
			global::Zenletia.Common.AST.ICompound compound)
		{
			if (compound is TdsMLPauseAcquisition matchCompound)
			{
				IMatchResult res = new MatchResult(true);
				IMatchResult resPoint;
				// An optional property matches only when its presence agrees with the pattern.
				// Present in both means the inner matcher decides. Absent in both is an empty
				// success. Present in only one of them fails.
				if (matchCompound.Point.HasValue && PointPropMatcher.Specified)
				{
					resPoint = PointPropMatcher.Matcher.MatchAtom(matchCompound.Point.Value);
				}
				else if(!matchCompound.Point.HasValue && !PointPropMatcher.Specified)
				{
					resPoint = new MatchResult(true);
				}
				else
				{
					resPoint = MatchResult.Fail;
				}
				if (!resPoint.Success)
				{
					return resPoint;
				}
				
				res = res.Combine(resPoint);
				return res;
			}
			else
			{
				return MatchResult.Fail;
			}
		}
		/// <summary>
		/// Resulting Multimatch function for type <see cref="TdsMLPauseAcquisition"/>
		/// </summary>
		/// <param name="compound">Compound to be matched</param>
		/// <param name="currBs">Current match result to aggregate</param>
		/// <param name="ctxt">Context of the match</param>
		/// <returns></returns>
		public override IEnumerable<IMatchResult> MultiMatchCompound(
			global::Zenletia.Common.AST.ICompound compound
			, global::Zenletia.Common.Tools.Matching.IMatchResult currBs
			, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
		{
			IMatchResult res = currBs;
			if (compound is TdsMLPauseAcquisition matchCompound)
			{
				IEnumerable<IMatchResult> Pointerator;
				// Same presence rule as Match, except that a mismatch ends the enumeration with no
				// results. When both are absent, the incoming result passes through once
				// unchanged.
				if (matchCompound.Point.HasValue && PointPropMatcher.Specified)
				{
					Pointerator = PointPropMatcher.Matcher.MultiMatchAtom(matchCompound.Point.Value, res, ctxt);
				}
				else if (matchCompound.Point.HasValue || PointPropMatcher.Specified)
				{
					// A presence mismatch between node and pattern means there is no match at all,
					// so the sequence is empty.
					yield break;
				}
				else
				{
					// Point is absent in both node and pattern, so the binding so far is passed on
					// unchanged as a single result.
					Pointerator = MatchResult.SingleElementSequence(res);
				}
				foreach (IMatchResult PointResult in Pointerator)
				{
					res = PointResult;
					yield return res;
				}
			}
		}
		/// <summary>
		/// Generate the machinery for the pattern matching
		/// </summary>
		/// <param name="builder"></param>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("TdsMLPauseAcquisition _");
			builder.Append(": ");
			builder.Append("(");
			builder.Append("(");
			builder.Append("@`_.Point` :");
			PointPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Represents a matcher used to process objects of type <see cref="TdsMLQueue"/>
	/// </summary>
	public class TdsMLQueueMatcher : BaseTypeMatcher
	{
		private OptionMatcher ValuePropMatcher;
		/// <summary>
		/// Constructor receiving the matchers for the properties
		/// </summary>
		/// <param name="ValuePropMatcher">Matcher for property Value</param>
public TdsMLQueueMatcher( OptionMatcher  ValuePropMatcher  )
		{
			this.ValuePropMatcher = ValuePropMatcher;
		}
		/// <summary>
		/// Resulting Match function for type <see cref="TdsMLQueue"/>
		/// </summary>
		/// <param name="compound">Compound to be matched</param>
		/// <returns></returns>
		public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(
			global::Zenletia.Common.AST.ICompound compound)
		{
			if (compound is TdsMLQueue matchCompound)
			{
				IMatchResult res = new MatchResult(true);
				IMatchResult resValue;
				if (matchCompound.Value.HasValue && ValuePropMatcher.Specified)
				{
					// Value is a compound, so it uses MatchCompound rather than MatchAtom.
					resValue = ValuePropMatcher.Matcher.MatchCompound(matchCompound.Value.Value);
				}
				else if(!matchCompound.Value.HasValue && !ValuePropMatcher.Specified)
				{
					resValue = new MatchResult(true);
				}
				else
				{
					resValue = MatchResult.Fail;
				}
				if (!resValue.Success)
				{
					return resValue;
				}
				
				res = res.Combine(resValue);
				return res;
			}
			else
			{
				return MatchResult.Fail;
			}
		}
		/// <summary>
		/// Resulting Multimatch function for type <see cref="TdsMLQueue"/>
		/// </summary>
		/// <param name="compound">Compound to be matched</param>
		/// <param name="currBs">Current match result to aggregate</param>
		/// <param name="ctxt">Context of the match</param>
		/// <returns></returns>
		public override IEnumerable<IMatchResult> MultiMatchCompound(
			global::Zenletia.Common.AST.ICompound compound
			, global::Zenletia.Common.Tools.Matching.IMatchResult currBs
			, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
		{
			IMatchResult res = currBs;
			if (compound is TdsMLQueue matchCompound)
			{
				IEnumerable<IMatchResult> Valuerator;
				if (matchCompound.Value.HasValue && ValuePropMatcher.Specified)
				{
					Valuerator = ValuePropMatcher.Matcher.MultiMatchCompound(matchCompound.Value.Value, res, ctxt);
				}
				else if (matchCompound.Value.HasValue || ValuePropMatcher.Specified)
				{
					yield break;
				}
				else
				{
					Valuerator = MatchResult.SingleElementSequence(res);
				}
				foreach (IMatchResult ValueResult in Valuerator)
				{
					res = ValueResult;
					yield return res;
				}
			}
		}
		/// <summary>
		/// Generate the machinery for the pattern matching
		/// </summary>
		/// <param name="builder"></param>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("TdsMLQueue _");
			builder.Append(": ");
			builder.Append("(");
			builder.Append("(");
			builder.Append("@`_.Value` :");
			ValuePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Represents a matcher used to process objects of type <see cref="TdsMLQuit"/>
	/// </summary>
	public class TdsMLQuitMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Constructor 
		/// </summary>
		public TdsMLQuitMatcher()
		{
		}
		/// <summary>
		/// Resulting Match function for type <see cref="TdsMLQuit"/>
		/// </summary>
		/// <param name="compound">Compound to be matched</param>
		/// <returns></returns>
		public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(
			global::Zenletia.Common.AST.ICompound compound)
		{
			// TdsMLQuit has no properties, so the type test alone decides the match.
			if (compound is TdsMLQuit matchCompound)
			{
				IMatchResult res = new MatchResult(true);
				return res;
			}
			else
			{
				return MatchResult.Fail;
			}
		}
		/// <summary>
		/// Resulting Multimatch function for type <see cref="TdsMLQuit"/>
		/// </summary>
		/// <param name="compound">Compound to be matched</param>
		/// <param name="currBs">Current match result to aggregate</param>
		/// <param name="ctxt">Context of the match</param>
		/// <returns></returns>
		public override IEnumerable<IMatchResult> MultiMatchCompound(
			global::Zenletia.Common.AST.ICompound compound
			, global::Zenletia.Common.Tools.Matching.IMatchResult currBs
			, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
		{
			IMatchResult res = currBs;
			// Yields the incoming binding exactly once on a type match and nothing otherwise.
			if (compound is TdsMLQuit matchCompound)
			{
				yield return res;
			} else
			{
				yield break;
			}
		}
		/// <summary>
		/// Generate the machinery for the pattern matching
		/// </summary>
		/// <param name="builder"></param>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			// With no properties, the pattern omits the ": (...)" part and is just "(TdsMLQuit
			// _)".
			builder.Append("(");
			builder.Append("TdsMLQuit _");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Represents a matcher used to process objects of type <see cref="TdsMLReleaseMLoad"/>
	/// </summary>
	public class TdsMLReleaseMLoadMatcher : BaseTypeMatcher
	{
		private OptionMatcher PointPropMatcher;
		private ISeqMatcher<TdsTableName> TableNamesPropMatcher;
		private OptionMatcher InPropMatcher;
		private OptionMatcher ApplyPropMatcher;
		/// <summary>
		/// Constructor receiving the matchers for the properties
		/// </summary>
		/// <param name="PointPropMatcher">Matcher for property Point</param>
		/// <param name="TableNamesPropMatcher">Matcher for property TableNames</param>
		/// <param name="InPropMatcher">Matcher for property In</param>
		/// <param name="ApplyPropMatcher">Matcher for property Apply</param>
public TdsMLReleaseMLoadMatcher( OptionMatcher  PointPropMatcher , ISeqMatcher<TdsTableName>  TableNamesPropMatcher , OptionMatcher  InPropMatcher , OptionMatcher  ApplyPropMatcher  )
		{
			this.PointPropMatcher = PointPropMatcher;
			this.TableNamesPropMatcher = TableNamesPropMatcher;
			this.InPropMatcher = InPropMatcher;
			this.ApplyPropMatcher = ApplyPropMatcher;
		}
		/// <summary>
		/// Resulting Match function for type <see cref="TdsMLReleaseMLoad"/>
		/// </summary>
		/// <param name="compound">Compound to be matched</param>
		/// <returns></returns>
		public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(
			global::Zenletia.Common.AST.ICompound compound)
		{
			// Any node of another type fails at once, without consulting the property matchers.
			if (compound is TdsMLReleaseMLoad matchCompound)
			{
				IMatchResult res = new MatchResult(true);
				IMatchResult resPoint;
				if (matchCompound.Point.HasValue && PointPropMatcher.Specified)
				{
					resPoint = PointPropMatcher.Matcher.MatchAtom(matchCompound.Point.Value);
				}
				else if(!matchCompound.Point.HasValue && !PointPropMatcher.Specified)
				{
					resPoint = new MatchResult(true);
				}
				else
				{
					resPoint = MatchResult.Fail;
				}
				if (!resPoint.Success)
				{
					return resPoint;
				}
				
				res = res.Combine(resPoint);
				// Sequence matchers are started at index 0, so the pattern is matched against the
				// whole TableNames list from its first element.
				IMatchResult resTableNames = TableNamesPropMatcher.Match(0, matchCompound.TableNames);
				// Properties are checked in declaration order. The first failing sub-result is
				// returned as is, so later properties are not evaluated.
				if (!resTableNames.Success)			
				{
					return resTableNames;
				}
				
				res = res.Combine(resTableNames);
				IMatchResult resIn;
				if (matchCompound.In.HasValue && InPropMatcher.Specified)
				{
					resIn = InPropMatcher.Matcher.MatchAtom(matchCompound.In.Value);
				}
				else if(!matchCompound.In.HasValue && !InPropMatcher.Specified)
				{
					resIn = new MatchResult(true);
				}
				else
				{
					resIn = MatchResult.Fail;
				}
				if (!resIn.Success)
				{
					return resIn;
				}
				
				// Combine accumulates the successful sub-results on top of the initial empty
				// success.
				res = res.Combine(resIn);
				IMatchResult resApply;
				if (matchCompound.Apply.HasValue && ApplyPropMatcher.Specified)
				{
					resApply = ApplyPropMatcher.Matcher.MatchAtom(matchCompound.Apply.Value);
				}
				else if(!matchCompound.Apply.HasValue && !ApplyPropMatcher.Specified)
				{
					resApply = new MatchResult(true);
				}
				else
				{
					resApply = MatchResult.Fail;
				}
				if (!resApply.Success)
				{
					return resApply;
				}
				
				res = res.Combine(resApply);
				return res;
			}
			else
			{
				return MatchResult.Fail;
			}
		}
		/// <summary>
		/// Resulting Multimatch function for type <see cref="TdsMLReleaseMLoad"/>
		/// </summary>
		/// <param name="compound">Compound to be matched</param>
		/// <param name="currBs">Current match result to aggregate</param>
		/// <param name="ctxt">Context of the match</param>
		/// <returns></returns>
		public override IEnumerable<IMatchResult> MultiMatchCompound(
			global::Zenletia.Common.AST.ICompound compound
			, global::Zenletia.Common.Tools.Matching.IMatchResult currBs
			, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
		{
			IMatchResult res = currBs;
			// A node of another type produces an empty sequence, which is the multi-match form of
			// failure.
			if (compound is TdsMLReleaseMLoad matchCompound)
			{
				IEnumerable<IMatchResult> Pointerator;
				if (matchCompound.Point.HasValue && PointPropMatcher.Specified)
				{
					Pointerator = PointPropMatcher.Matcher.MultiMatchAtom(matchCompound.Point.Value, res, ctxt);
				}
				else if (matchCompound.Point.HasValue || PointPropMatcher.Specified)
				{
					yield break;
				}
				else
				{
					Pointerator = MatchResult.SingleElementSequence(res);
				}
				// Results are the cross product of every Point, TableNames, In and Apply result,
				// in that order. Each level is seeded with the result produced by the level above
				// it. For example, 2 Point results times 3 TableNames results, with single In and
				// Apply results, give 6 yields.
				foreach (IMatchResult PointResult in Pointerator)
				{
					res = PointResult;
					// res is reassigned before each deeper call, so every inner matcher extends
					// the current partial binding and not a stale one from an earlier sibling.
					foreach (IMatchResult TableNamesResult in TableNamesPropMatcher.MultiMatch(0, matchCompound.TableNames, res, ctxt))
					{
						res = TableNamesResult;
						IEnumerable<IMatchResult> Inerator;
						if (matchCompound.In.HasValue && InPropMatcher.Specified)
						{
							Inerator = InPropMatcher.Matcher.MultiMatchAtom(matchCompound.In.Value, res, ctxt);
						}
						else if (matchCompound.In.HasValue || InPropMatcher.Specified)
						{
							// This yield break ends the whole enumeration, not just this
							// TableNames branch. The In presence test does not depend on res, so
							// it fails on the first pass, before anything has been yielded.
							yield break;
						}
						else
						{
							Inerator = MatchResult.SingleElementSequence(res);
						}
						foreach (IMatchResult InResult in Inerator)
						{
							res = InResult;
							IEnumerable<IMatchResult> Applyerator;
							if (matchCompound.Apply.HasValue && ApplyPropMatcher.Specified)
							{
								Applyerator = ApplyPropMatcher.Matcher.MultiMatchAtom(matchCompound.Apply.Value, res, ctxt);
							}
							else if (matchCompound.Apply.HasValue || ApplyPropMatcher.Specified)
							{
								// As with In, an Apply presence mismatch is fixed for this node,
								// so stopping all enumeration here yields no partial results.
								yield break;
							}
							else
							{
								Applyerator = MatchResult.SingleElementSequence(res);
							}
							foreach (IMatchResult ApplyResult in Applyerator)
							{
								res = ApplyResult;
								yield return res;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Generate the machinery for the pattern matching
		/// </summary>
		/// <param name="builder"></param>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			// Writes the pattern as text. Each property is written as "(@`_.Name` :" followed by
			// its sub-pattern and ")", and properties are joined by "&". The whole list is wrapped
			// as "(Type _: (...))", giving for example "(TdsMLReleaseMLoad _: ((@`_.Point`
			// :...)&(@`_.TableNames` :...)&...))".
			builder.Append("(");
			builder.Append("TdsMLReleaseMLoad _");
			builder.Append(": ");
			builder.Append("(");
			builder.Append("(");
			builder.Append("@`_.Point` :");
			PointPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.TableNames` :");
			TableNamesPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.In` :");
			InPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Apply` :");
			ApplyPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Represents a matcher used to process objects of type <see cref="TdsMLRouteMessages"/>
	/// </summary>
	public class TdsMLRouteMessagesMatcher : BaseTypeMatcher
	{
		private OptionMatcher PointPropMatcher;
		private ChoiceMatcher ToFileOrEchoOptionsPropMatcher;
		/// <summary>
		/// Constructor receiving the matchers for the properties
		/// </summary>
		/// <param name="PointPropMatcher">Matcher for property Point</param>
		/// <param name="ToFileOrEchoOptionsPropMatcher">Matcher for property ToFileOrEchoOptions</param>
public TdsMLRouteMessagesMatcher( OptionMatcher  PointPropMatcher , ChoiceMatcher  ToFileOrEchoOptionsPropMatcher  )
		{
			this.PointPropMatcher = PointPropMatcher;
			this.ToFileOrEchoOptionsPropMatcher = ToFileOrEchoOptionsPropMatcher;
		}
		/// <summary>
		/// Resulting Match function for type <see cref="TdsMLRouteMessages"/>
		/// </summary>
		/// <param name="compound">Compound to be matched</param>
		/// <returns></returns>
		public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(
			global::Zenletia.Common.AST.ICompound compound)
		{
			if (compound is TdsMLRouteMessages matchCompound)
			{
				IMatchResult res = new MatchResult(true);
				IMatchResult resPoint;
				if (matchCompound.Point.HasValue && PointPropMatcher.Specified)
				{
					resPoint = PointPropMatcher.Matcher.MatchAtom(matchCompound.Point.Value);
				}
				else if(!matchCompound.Point.HasValue && !PointPropMatcher.Specified)
				{
					resPoint = new MatchResult(true);
				}
				else
				{
					resPoint = MatchResult.Fail;
				}
				if (!resPoint.Success)
				{
					return resPoint;
				}
				
				res = res.Combine(resPoint);
				IMatchResult resToFileOrEchoOptions;
				// The Kind check comes first so that Value1 or Value2 is read only for the
				// alternative that the node actually holds.
				if (matchCompound.ToFileOrEchoOptions.Kind == ToFileOrEchoOptionsPropMatcher.Kind)
				{
					if (matchCompound.ToFileOrEchoOptions.Kind == 1)
					{
						resToFileOrEchoOptions = ToFileOrEchoOptionsPropMatcher.Matcher.MatchCompound(matchCompound.ToFileOrEchoOptions.Value1);
					}
					else if (matchCompound.ToFileOrEchoOptions.Kind == 2)
					{
						resToFileOrEchoOptions = ToFileOrEchoOptionsPropMatcher.Matcher.MatchCompound(matchCompound.ToFileOrEchoOptions.Value2);
					}
					else
					{
						resToFileOrEchoOptions = MatchResult.Fail;
					}
				}
				else
				{
					resToFileOrEchoOptions = MatchResult.Fail;
				}
				if (!resToFileOrEchoOptions.Success)
				{
					return resToFileOrEchoOptions;
				}
				
				res = res.Combine(resToFileOrEchoOptions);
				return res;
			}
			else
			{
				return MatchResult.Fail;
			}
		}
		/// <summary>
		/// Resulting Multimatch function for type <see cref="TdsMLRouteMessages"/>
		/// </summary>
		/// <param name="compound">Compound to be matched</param>
		/// <param name="currBs">Current match result to aggregate</param>
		/// <param name="ctxt">Context of the match</param>
		/// <returns></returns>
		public override IEnumerable<IMatchResult> MultiMatchCompound(
			global::Zenletia.Common.AST.ICompound compound
			, global::Zenletia.Common.Tools.Matching.IMatchResult currBs
			, global::Zenletia.Common.Tools.Matching.IMatchContext ctxt)
		{
			IMatchResult res = currBs;
			if (compound is TdsMLRouteMessages matchCompound)
			{
				IEnumerable<IMatchResult> Pointerator;
				if (matchCompound.Point.HasValue && PointPropMatcher.Specified)
				{
					Pointerator = PointPropMatcher.Matcher.MultiMatchAtom(matchCompound.Point.Value, res, ctxt);
				}
				else if (matchCompound.Point.HasValue || PointPropMatcher.Specified)
				{
					yield break;
				}
				else
				{
					Pointerator = MatchResult.SingleElementSequence(res);
				}
				foreach (IMatchResult PointResult in Pointerator)
				{
					res = PointResult;
					IEnumerable<IMatchResult> ToFileOrEchoOptionsterator;
					// The choice must have the same Kind on the node and in the pattern. Kind 1
					// reads Value1 and kind 2 reads Value2, both as compounds.
					if (matchCompound.ToFileOrEchoOptions.Kind == ToFileOrEchoOptionsPropMatcher.Kind)
					{
						if (matchCompound.ToFileOrEchoOptions.Kind == 1)
						{
							ToFileOrEchoOptionsterator = ToFileOrEchoOptionsPropMatcher.Matcher.MultiMatchCompound(matchCompound.ToFileOrEchoOptions.Value1, res, ctxt);
		
						}
						else if (matchCompound.ToFileOrEchoOptions.Kind == 2)
						{
							ToFileOrEchoOptionsterator = ToFileOrEchoOptionsPropMatcher.Matcher.MultiMatchCompound(matchCompound.ToFileOrEchoOptions.Value2, res, ctxt);
		
						}
						else
						{
							// Reaching this break means the node's choice kind is neither 1 nor 2.
							// Leaving the Point loop ends the whole sequence, the same as a failed
							// Match.
							break;
						}
					}
					else
					{
						// The node's choice kind differs from the kind this pattern expects, so no
						// match can exist. The break stops the enumeration rather than trying the
						// next Point result, because the kind does not depend on Point.
						break;
					}
					foreach (IMatchResult ToFileOrEchoOptionsResult in ToFileOrEchoOptionsterator)
					{
						res = ToFileOrEchoOptionsResult;
						yield return res;
					}
				}
			}
		}
		/// <summary>
		/// Generate the machinery for the pattern matching
		/// </summary>
		/// <param name="builder"></param>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			// Point and ToFileOrEchoOptions are written in the same order as they are matched,
			// separated by "&".
			builder.Append("(");
			builder.Append("TdsMLRouteMessages _");
			builder.Append(": ");
			builder.Append("(");
			builder.Append("(");
			builder.Append("@`_.Point` :");
			PointPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.ToFileOrEchoOptions` :");
			ToFileOrEchoOptionsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	/// <summary>
	/// Represents a matcher used to process objects of type <see cref="TdsMLSessions"/>
	/// </summary>
	public partial class TdsMLSessionsMatcher : BaseTypeMatcher
	{
		private ChoiceMatcher MaxPropMatcher;
		private OptionMatcher MinPropMatcher;
		/// <summary>
		/// Constructor receiving the matchers for the properties
		/// </summary>
		/// <param name="MaxPropMatcher">Matcher for property Max</param>
		/// <param name="MinPropMatcher">Matcher for property Min</param>
public TdsMLSessionsMatcher( ChoiceMatcher  MaxPropMatcher , OptionMatcher  MinPropMatcher  )
		{
			this.MaxPropMatcher = MaxPropMatcher;
			this.MinPropMatcher = MinPropMatcher;
		}
		/// <summary>
		/// Resulting Match function for type <see cref="TdsMLSessions"/>
		/// </summary>
		/// <param name="compound">Compound to be matched</param>
		/// <returns></returns>
		public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(
			global::Zenletia.Common.AST.ICompound compound)
		{
			if (compound is TdsMLSessions matchCompound)
			{
				IMatchResult res = new MatchResult(true);
				IMatchResult resMax;
				// The Max choice matches only when the node and the pattern hold the same kind.
				// Kind 1 is matched as a compound and kind 2 as an atom. Any other kind fails.
				if (matchCompound.Max.Kind == MaxPropMatcher.Kind)
				{
					if (matchCompound.Max.Kind == 1)
					{
						resMax = MaxPropMatcher.Matcher.MatchCompound(matchCompound.Max.Value1);
					}
					else if (matchCompound.Max.Kind == 2)
					{
						resMax = MaxPropMatcher.Matcher.MatchAtom(matchCompound.Max.Value2);
					}
					else
					{
						resMax = MatchResult.Fail;
					}
				}
				else
				{
					resMax = MatchResult.Fail;
				}
				if (!resMax.Success)
				{
					return resMax;
				}
				
				res = res.Combine(resMax);
				IMatchResult resMin;
				// Min follows the optional rule: both present defers to the inner matcher, both
				// absent succeeds, and one present fails.
				if (matchCompound.Min.HasValue && MinPropMatcher.Specified)
				{
					resMin = MinPropMatcher.Matcher.MatchCompound(matchCompound.Min.Value);
				}
				else if(!matchCompound.Min.HasValue && !MinPropMatcher.Specified)
				{
					resMin = new MatchResult(true);
				}
				else
				{
					resMin = MatchResult.Fail;
				}
				if (!resMin.Success)
				{
					return resMin;
				}
				
				res = res.Combine(resMin);
				return res;
			}
			else
			{
				return MatchResult.Fail;
			}
		}
	}
}
