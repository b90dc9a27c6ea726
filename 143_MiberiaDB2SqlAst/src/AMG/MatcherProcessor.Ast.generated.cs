/*
 * Matches DB2 data-type AST nodes against patterns and writes each pattern back out as text. Each
 * matcher holds one sub-matcher per property of its node type. Match tests the node's runtime type
 * and then each property in declared order, stopping at the first failure. MultiMatchCompound
 * instead lists every way the whole node can match: it nests one loop per property and passes the
 * accumulated result from each property matcher to the next. Optional and choice properties must
 * have the same shape in the node and in the matcher before the inner matcher is called at all.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;



namespace Miberia.DB2.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class Db2ArrayDataTypeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			/// <summary>
			/// Yields nothing unless the node is a Db2ArrayDataType. Otherwise it feeds currBs into
			/// the DataType matcher, feeds each result of that into the Expr step, and feeds each
			/// result of that into the DataType2 step. Each yielded result has passed through all
			/// three in that order, so the count of results is the product of the alternatives
			/// found at each step.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var aggregatedResult = currBs;
				if (compound is Db2ArrayDataType)
				{
					var typedCompound = (Db2ArrayDataType)compound;
					foreach (var matchResult1 in DataTypePropMatcher.MultiMatchCompound(typedCompound.DataType, aggregatedResult, ctxt))
					{
						IEnumerable<IMatchResult> enumberable2;
						aggregatedResult = matchResult1;
						// An optional property goes to its inner matcher only when the node has a
						// value and the matcher was specified. When both are absent, the current
						// result passes through unchanged as a one-element sequence. Any other
						// combination ends the enumeration.
						if (typedCompound.Expr.HasValue && ExprPropMatcher.Specified)
						{ enumberable2 = ExprPropMatcher.Matcher.MultiMatchCompound(typedCompound.Expr.Value, aggregatedResult, ctxt); }
						else
						if (!typedCompound.Expr.HasValue && !ExprPropMatcher.Specified)
						{ enumberable2 = MatchResult.SingleElementSequence(aggregatedResult); }
						else
						{ break; }
						foreach (var matchResult3 in enumberable2)
						{
							IEnumerable<IMatchResult> enumberable4;
							aggregatedResult = matchResult3;
							// The presence check depends only on the node and this matcher, not on
							// the result flowing in. A mismatch would therefore fail the same way
							// for every outer result, so stopping the whole iterator with yield
							// break loses no matches.
							if (typedCompound.DataType2.HasValue && DataType2PropMatcher.Specified)
							{ enumberable4 = DataType2PropMatcher.Matcher.MultiMatchCompound(typedCompound.DataType2.Value, aggregatedResult, ctxt); }
							else
							if (!typedCompound.DataType2.HasValue && !DataType2PropMatcher.Specified)
							{ enumberable4 = MatchResult.SingleElementSequence(aggregatedResult); }
							else
							{ yield break; }
							foreach (var matchResult5 in enumberable4)
							{
								aggregatedResult = matchResult5;
								yield return aggregatedResult;
							}
						}
					}

				}
			}
			/// <summary>
			/// Writes the node type, then each property as a labelled sub-pattern joined with
			/// "&amp;", all inside parentheses. The property's own matcher fills in the text after
			/// each label.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2ArrayDataType _");
				builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.DataType` :");
					DataTypePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Expr` :");
					ExprPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.DataType2` :");
					DataType2PropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a Db2DistinctDataType on a required SourceDataType plus four optional
		/// properties: Not, Null, Check and CheckCondition. Each optional property is held in its
		/// own OptionMatcher.
		/// </summary>
		public class Db2DistinctDataTypeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			IMatcher SourceDataTypePropMatcher;
			OptionMatcher NotPropMatcher;
			OptionMatcher NullPropMatcher;
			OptionMatcher CheckPropMatcher;
			OptionMatcher CheckConditionPropMatcher;

			/// <summary>
			/// Only stores the five property matchers. Match, MultiMatchCompound and
			/// GenerateMatchinePattern read them, always in the same order.
			/// </summary>
			public Db2DistinctDataTypeMatcher(IMatcher SourceDataTypePropMatcher, OptionMatcher NotPropMatcher, OptionMatcher NullPropMatcher, OptionMatcher CheckPropMatcher, OptionMatcher CheckConditionPropMatcher) : base()
			{
				this.SourceDataTypePropMatcher = SourceDataTypePropMatcher;
				this.NotPropMatcher = NotPropMatcher;
				this.NullPropMatcher = NullPropMatcher;
				this.CheckPropMatcher = CheckPropMatcher;
				this.CheckConditionPropMatcher = CheckConditionPropMatcher;
			}

			/// <summary>
			/// Returns MatchResult.Fail for any other node type. Otherwise it checks
			/// SourceDataType, Not, Null, Check and CheckCondition in that order and returns as
			/// soon as one fails. For example, if the node has Not but the Not matcher is
			/// unspecified, Null, Check and CheckCondition are never examined.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult aggregatedResult;
				if (compound is Db2DistinctDataType)
				{
					IMatchResult singleMatchResult = MatchResult.Fail;
					var typedCompound = (Db2DistinctDataType)compound;
					// The running result starts as a bare success. Each passing property result is
					// then combined into it, so the returned value carries what every property
					// match contributed.
					aggregatedResult = new MatchResult(true);
					singleMatchResult = SourceDataTypePropMatcher.MatchCompound(typedCompound.SourceDataType);
					// On failure the property's own failing result is returned, not the combined
					// value. Anything gathered from earlier properties is dropped.
					if (!singleMatchResult.Success) return singleMatchResult; aggregatedResult = aggregatedResult.Combine(singleMatchResult);
					// Not, Null and Check are matched as atoms. CheckCondition is matched as a
					// compound. When neither the node nor the matcher has the property, a fresh
					// success stands in for it.
					if (typedCompound.Not.HasValue && NotPropMatcher.Specified)
					{ singleMatchResult = NotPropMatcher.Matcher.MatchAtom(typedCompound.Not.Value); }
					else
					if (!typedCompound.Not.HasValue && !NotPropMatcher.Specified)
					{ singleMatchResult = new MatchResult(true); }
					else
					{ singleMatchResult = MatchResult.Fail; }
					if (!singleMatchResult.Success) return singleMatchResult; aggregatedResult = aggregatedResult.Combine(singleMatchResult);
					if (typedCompound.Null.HasValue && NullPropMatcher.Specified)
					{ singleMatchResult = NullPropMatcher.Matcher.MatchAtom(typedCompound.Null.Value); }
					else
					if (!typedCompound.Null.HasValue && !NullPropMatcher.Specified)
					{ singleMatchResult = new MatchResult(true); }
					else
					{ singleMatchResult = MatchResult.Fail; }
					if (!singleMatchResult.Success) return singleMatchResult; aggregatedResult = aggregatedResult.Combine(singleMatchResult);
					if (typedCompound.Check.HasValue && CheckPropMatcher.Specified)
					{ singleMatchResult = CheckPropMatcher.Matcher.MatchAtom(typedCompound.Check.Value); }
					else
					if (!typedCompound.Check.HasValue && !CheckPropMatcher.Specified)
					{ singleMatchResult = new MatchResult(true); }
					else
					{ singleMatchResult = MatchResult.Fail; }
					if (!singleMatchResult.Success) return singleMatchResult; aggregatedResult = aggregatedResult.Combine(singleMatchResult);
					if (typedCompound.CheckCondition.HasValue && CheckConditionPropMatcher.Specified)
					{ singleMatchResult = CheckConditionPropMatcher.Matcher.MatchCompound(typedCompound.CheckCondition.Value); }
					else
					if (!typedCompound.CheckCondition.HasValue && !CheckConditionPropMatcher.Specified)
					{ singleMatchResult = new MatchResult(true); }
					else
					{ singleMatchResult = MatchResult.Fail; }
					if (!singleMatchResult.Success) return singleMatchResult; aggregatedResult = aggregatedResult.Combine(singleMatchResult);
				}
				else
				aggregatedResult = MatchResult.Fail;
				// This is reached only when every property succeeded, or with Fail when the node
				// type did not match.
				return aggregatedResult;
			}
			/// <summary>
			/// Works like Match but enumerates every result instead of stopping at the first.
			/// Example: if SourceDataType yields 2 results and CheckCondition yields 3 for each of
			/// them, while Not, Null and Check pass through, then 6 results are yielded. Each one
			/// is threaded from currBs through all five properties.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var aggregatedResult = currBs;
				if (compound is Db2DistinctDataType)
				{
					var typedCompound = (Db2DistinctDataType)compound;
					foreach (var matchResult1 in SourceDataTypePropMatcher.MultiMatchCompound(typedCompound.SourceDataType, aggregatedResult, ctxt))
					{
						IEnumerable<IMatchResult> enumberable2;
						aggregatedResult = matchResult1;
						// The first optional check sits inside the SourceDataType loop. A mismatch
						// here ends the outer loop, which is the last statement of the method, so
						// the sequence ends.
						if (typedCompound.Not.HasValue && NotPropMatcher.Specified)
						{ enumberable2 = NotPropMatcher.Matcher.MultiMatchAtom(typedCompound.Not.Value, aggregatedResult, ctxt); }
						else
						if (!typedCompound.Not.HasValue && !NotPropMatcher.Specified)
						{ enumberable2 = MatchResult.SingleElementSequence(aggregatedResult); }
						else
						{ break; }
						foreach (var matchResult3 in enumberable2)
						{
							IEnumerable<IMatchResult> enumberable4;
							aggregatedResult = matchResult3;
							// The presence mismatch tested here does not depend on the incoming
							// result. Ending the whole iterator gives the same outcome as skipping
							// each outer alternative one by one.
							if (typedCompound.Null.HasValue && NullPropMatcher.Specified)
							{ enumberable4 = NullPropMatcher.Matcher.MultiMatchAtom(typedCompound.Null.Value, aggregatedResult, ctxt); }
							else
							if (!typedCompound.Null.HasValue && !NullPropMatcher.Specified)
							{ enumberable4 = MatchResult.SingleElementSequence(aggregatedResult); }
							else
							{ yield break; }
							foreach (var matchResult5 in enumberable4)
							{
								IEnumerable<IMatchResult> enumberable6;
								aggregatedResult = matchResult5;
								if (typedCompound.Check.HasValue && CheckPropMatcher.Specified)
								{ enumberable6 = CheckPropMatcher.Matcher.MultiMatchAtom(typedCompound.Check.Value, aggregatedResult, ctxt); }
								else
								if (!typedCompound.Check.HasValue && !CheckPropMatcher.Specified)
								{ enumberable6 = MatchResult.SingleElementSequence(aggregatedResult); }
								else
								{ yield break; }
								foreach (var matchResult7 in enumberable6)
								{
									aggregatedResult = matchResult7;
									IEnumerable<IMatchResult> enumberable8;
									// CheckCondition is the innermost level. Every result yielded
									// below has passed all five property steps.
									if (typedCompound.CheckCondition.HasValue && CheckConditionPropMatcher.Specified)
									{ enumberable8 = CheckConditionPropMatcher.Matcher.MultiMatchCompound(typedCompound.CheckCondition.Value, aggregatedResult, ctxt); }
									else
									if (!typedCompound.CheckCondition.HasValue && !CheckConditionPropMatcher.Specified)
									{ enumberable8 = MatchResult.SingleElementSequence(aggregatedResult); }
									else
									{ yield break; }
									foreach (var matchResult9 in enumberable8)
									{
										aggregatedResult = matchResult9;
										yield return aggregatedResult;
									}
								}

							}
						}
					}

				}
			}
			/// <summary>
			/// Produces the same layout as the other matchers, with five labelled sub-patterns
			/// joined by "&amp;" in the order Match checks them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2DistinctDataType _");
				builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.SourceDataType` :");
					SourceDataTypePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Not` :");
					NotPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Null` :");
					NullPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.Check` :");
					CheckPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.CheckCondition` :");
					CheckConditionPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a Db2GraphicType whose two properties, Size and CcsiClause, are both optional. A
		/// node with neither property therefore matches a matcher with neither specified, giving a
		/// plain success.
		/// </summary>
		public class Db2GraphicTypeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			OptionMatcher SizePropMatcher;
			OptionMatcher CcsiClausePropMatcher;

			public Db2GraphicTypeMatcher(OptionMatcher SizePropMatcher, OptionMatcher CcsiClausePropMatcher) : base()
			{
				this.SizePropMatcher = SizePropMatcher;
				this.CcsiClausePropMatcher = CcsiClausePropMatcher;
			}

			/// <summary>
			/// Returns Fail for other node types. Otherwise it checks Size, then CcsiClause,
			/// combining successes and returning the first failing result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult aggregatedResult;
				if (compound is Db2GraphicType)
				{
					IMatchResult singleMatchResult = MatchResult.Fail;
					var typedCompound = (Db2GraphicType)compound;
					aggregatedResult = new MatchResult(true);
					if (typedCompound.Size.HasValue && SizePropMatcher.Specified)
					{ singleMatchResult = SizePropMatcher.Matcher.MatchCompound(typedCompound.Size.Value); }
					else
					if (!typedCompound.Size.HasValue && !SizePropMatcher.Specified)
					{ singleMatchResult = new MatchResult(true); }
					else
					{ singleMatchResult = MatchResult.Fail; }
					if (!singleMatchResult.Success) return singleMatchResult; aggregatedResult = aggregatedResult.Combine(singleMatchResult);
					if (typedCompound.CcsiClause.HasValue && CcsiClausePropMatcher.Specified)
					{ singleMatchResult = CcsiClausePropMatcher.Matcher.MatchCompound(typedCompound.CcsiClause.Value); }
					else
					if (!typedCompound.CcsiClause.HasValue && !CcsiClausePropMatcher.Specified)
					{ singleMatchResult = new MatchResult(true); }
					else
					{ singleMatchResult = MatchResult.Fail; }
					if (!singleMatchResult.Success) return singleMatchResult; aggregatedResult = aggregatedResult.Combine(singleMatchResult);
				}
				else
				aggregatedResult = MatchResult.Fail;
				return aggregatedResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var aggregatedResult = currBs;
				if (compound is Db2GraphicType)
				{
					var typedCompound = (Db2GraphicType)compound;
					IEnumerable<IMatchResult> enumberable1;
					// This first presence check runs before any loop. On a mismatch, yield break
					// ends the sequence with nothing yielded, and the CcsiClause matcher is never
					// consulted.
					if (typedCompound.Size.HasValue && SizePropMatcher.Specified)
					{ enumberable1 = SizePropMatcher.Matcher.MultiMatchCompound(typedCompound.Size.Value, aggregatedResult, ctxt); }
					else
					if (!typedCompound.Size.HasValue && !SizePropMatcher.Specified)
					{ enumberable1 = MatchResult.SingleElementSequence(aggregatedResult); }
					else
					{ yield break; }
					foreach (var matchResult2 in enumberable1)
					{
						IEnumerable<IMatchResult> enumberable3;
						aggregatedResult = matchResult2;
						// A CcsiClause mismatch breaks out of the only loop, which ends the
						// method. Results already yielded stay valid, but the same mismatch would
						// fail for every Size alternative anyway.
						if (typedCompound.CcsiClause.HasValue && CcsiClausePropMatcher.Specified)
						{ enumberable3 = CcsiClausePropMatcher.Matcher.MultiMatchCompound(typedCompound.CcsiClause.Value, aggregatedResult, ctxt); }
						else
						if (!typedCompound.CcsiClause.HasValue && !CcsiClausePropMatcher.Specified)
						{ enumberable3 = MatchResult.SingleElementSequence(aggregatedResult); }
						else
						{ break; }
						foreach (var matchResult4 in enumberable3)
						{
							aggregatedResult = matchResult4;
							yield return aggregatedResult;
						}
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2GraphicType _");
				builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Size` :");
					SizePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
					builder.Append("&");
					builder.Append("(");
					builder.Append("@`_.CcsiClause` :");
					CcsiClausePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a Db2LengthUnit through its one required property, Keyword, which is compared as
		/// an atom and not as a compound.
		/// </summary>
		public class Db2LengthUnitMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			IMatcher KeywordPropMatcher;

			public Db2LengthUnitMatcher(IMatcher KeywordPropMatcher) : base()
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
			}

			/// <summary>
			/// The result is the Keyword match combined onto an initial success, or the Keyword
			/// failure itself. Any other node type gives MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult aggregatedResult;
				if (compound is Db2LengthUnit)
				{
					IMatchResult singleMatchResult = MatchResult.Fail;
					var typedCompound = (Db2LengthUnit)compound;
					aggregatedResult = new MatchResult(true);
					singleMatchResult = KeywordPropMatcher.MatchAtom(typedCompound.Keyword);
					if (!singleMatchResult.Success) return singleMatchResult; aggregatedResult = aggregatedResult.Combine(singleMatchResult);
				}
				else
				aggregatedResult = MatchResult.Fail;
				return aggregatedResult;
			}
			/// <summary>
			/// Yields one result for each way the Keyword matcher accepts the keyword, starting
			/// from currBs. Any other node type yields an empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var aggregatedResult = currBs;
				if (compound is Db2LengthUnit)
				{
					var typedCompound = (Db2LengthUnit)compound;
					foreach (var matchResult1 in KeywordPropMatcher.MultiMatchAtom(typedCompound.Keyword, aggregatedResult, ctxt))
					{
						aggregatedResult = matchResult1;
						yield return aggregatedResult;
					}

				}
			}
			/// <summary>
			/// Worked output: the appends produce "(Db2LengthUnit _: ((@`_.Keyword` :", then the
			/// Keyword sub-pattern, then ")))". The three closing parentheses close the property
			/// group, the property list and the whole node.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2LengthUnit _");
				builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Keyword` :");
					KeywordPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a Db2LongDataType by delegating its one required compound property, DataType, to
		/// the stored matcher.
		/// </summary>
		public class Db2LongDataTypeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			IMatcher DataTypePropMatcher;

			public Db2LongDataTypeMatcher(IMatcher DataTypePropMatcher) : base()
			{
				this.DataTypePropMatcher = DataTypePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult aggregatedResult;
				if (compound is Db2LongDataType)
				{
					IMatchResult singleMatchResult = MatchResult.Fail;
					var typedCompound = (Db2LongDataType)compound;
					aggregatedResult = new MatchResult(true);
					singleMatchResult = DataTypePropMatcher.MatchCompound(typedCompound.DataType);
					if (!singleMatchResult.Success) return singleMatchResult; aggregatedResult = aggregatedResult.Combine(singleMatchResult);
				}
				else
				aggregatedResult = MatchResult.Fail;
				return aggregatedResult;
			}
			/// <summary>
			/// Every result comes straight from the DataType matcher, seeded with currBs. A
			/// non-matching node type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var aggregatedResult = currBs;
				if (compound is Db2LongDataType)
				{
					var typedCompound = (Db2LongDataType)compound;
					foreach (var matchResult1 in DataTypePropMatcher.MultiMatchCompound(typedCompound.DataType, aggregatedResult, ctxt))
					{
						aggregatedResult = matchResult1;
						yield return aggregatedResult;
					}

				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2LongDataType _");
				builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.DataType` :");
					DataTypePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a Db2ParenthesizedTypedColumnList by running a sequence matcher over its
		/// Columns, so a pattern can describe the whole column list instead of a single column.
		/// </summary>
		public class Db2ParenthesizedTypedColumnListMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			ISeqMatcher<Db2Column> ColumnsPropMatcher;

			public Db2ParenthesizedTypedColumnListMatcher(ISeqMatcher<Db2Column> ColumnsPropMatcher) : base()
			{
				this.ColumnsPropMatcher = ColumnsPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult aggregatedResult;
				if (compound is Db2ParenthesizedTypedColumnList)
				{
					IMatchResult singleMatchResult = MatchResult.Fail;
					var typedCompound = (Db2ParenthesizedTypedColumnList)compound;
					aggregatedResult = new MatchResult(true);
					// The sequence matcher starts at index 0 of Columns. Whether it must consume
					// the entire list is decided by the sequence matcher, not here.
					singleMatchResult = ColumnsPropMatcher.Match(0, typedCompound.Columns);
					if (!singleMatchResult.Success) return singleMatchResult; aggregatedResult = aggregatedResult.Combine(singleMatchResult);
				}
				else
				aggregatedResult = MatchResult.Fail;
				return aggregatedResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var aggregatedResult = currBs;
				if (compound is Db2ParenthesizedTypedColumnList)
				{
					var typedCompound = (Db2ParenthesizedTypedColumnList)compound;
					// Each way the sequence matcher can align with Columns from index 0 becomes
					// one result, threaded from currBs.
					foreach (var matchResult1 in ColumnsPropMatcher.MultiMatch(0, typedCompound.Columns, aggregatedResult, ctxt))
					{
						aggregatedResult = matchResult1;
						yield return aggregatedResult;
					}

				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2ParenthesizedTypedColumnList _");
				builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.Columns` :");
					ColumnsPropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a Db2RefType by delegating its required TypeName compound to the stored matcher.
		/// </summary>
		public class Db2RefTypeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			IMatcher TypeNamePropMatcher;

			public Db2RefTypeMatcher(IMatcher TypeNamePropMatcher) : base()
			{
				this.TypeNamePropMatcher = TypeNamePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult aggregatedResult;
				if (compound is Db2RefType)
				{
					IMatchResult singleMatchResult = MatchResult.Fail;
					var typedCompound = (Db2RefType)compound;
					aggregatedResult = new MatchResult(true);
					singleMatchResult = TypeNamePropMatcher.MatchCompound(typedCompound.TypeName);
					if (!singleMatchResult.Success) return singleMatchResult; aggregatedResult = aggregatedResult.Combine(singleMatchResult);
				}
				else
				aggregatedResult = MatchResult.Fail;
				return aggregatedResult;
			}
			/// <summary>
			/// Yields each TypeName match seeded with currBs, and nothing for other node types.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var aggregatedResult = currBs;
				if (compound is Db2RefType)
				{
					var typedCompound = (Db2RefType)compound;
					foreach (var matchResult1 in TypeNamePropMatcher.MultiMatchCompound(typedCompound.TypeName, aggregatedResult, ctxt))
					{
						aggregatedResult = matchResult1;
						yield return aggregatedResult;
					}

				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2RefType _");
				builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.TypeName` :");
					TypeNamePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a Db2RowDataType whose RowType holds one of two alternatives, told apart by
		/// Kind. The ChoiceMatcher carries the Kind it expects plus one inner matcher.
		/// </summary>
		public class Db2RowDataTypeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			ChoiceMatcher RowTypePropMatcher;

			public Db2RowDataTypeMatcher(ChoiceMatcher RowTypePropMatcher) : base()
			{
				this.RowTypePropMatcher = RowTypePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult aggregatedResult;
				if (compound is Db2RowDataType)
				{
					IMatchResult singleMatchResult = MatchResult.Fail;
					var typedCompound = (Db2RowDataType)compound;
					aggregatedResult = new MatchResult(true);
					// The node's Kind must equal the matcher's Kind before anything else is tried.
					// For example, a node with Kind 2 against a matcher with Kind 1 fails without
					// calling the inner matcher. With equal kinds, 1 selects Value1, 2 selects
					// Value2, and any other value fails.
					if (typedCompound.RowType.Kind == RowTypePropMatcher.Kind)
					{
						if (typedCompound.RowType.Kind == 1)
						{ singleMatchResult = RowTypePropMatcher.Matcher.MatchCompound(typedCompound.RowType.Value1); }
						else
						if (typedCompound.RowType.Kind == 2)
						{ singleMatchResult = RowTypePropMatcher.Matcher.MatchCompound(typedCompound.RowType.Value2); }
						else
						{ singleMatchResult = MatchResult.Fail; }
					}
					else
					{ singleMatchResult = MatchResult.Fail; }
					if (!singleMatchResult.Success) return singleMatchResult; aggregatedResult = aggregatedResult.Combine(singleMatchResult);
				}
				else
				aggregatedResult = MatchResult.Fail;
				return aggregatedResult;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var aggregatedResult = currBs;
				if (compound is Db2RowDataType)
				{
					var typedCompound = (Db2RowDataType)compound;
					// A Kind mismatch skips the body and yields nothing. It does the same job as
					// the Fail result in Match.
					if (typedCompound.RowType.Kind == RowTypePropMatcher.Kind)
					{
						IEnumerable<IMatchResult> enumberable1;
						// The same inner matcher gets Value1 or Value2 depending on Kind. A Kind
						// other than 1 or 2 ends the sequence with no results.
						if (typedCompound.RowType.Kind == 1)
						{ enumberable1 = RowTypePropMatcher.Matcher.MultiMatchCompound(typedCompound.RowType.Value1, aggregatedResult, ctxt); }
						else
						if (typedCompound.RowType.Kind == 2)
						{ enumberable1 = RowTypePropMatcher.Matcher.MultiMatchCompound(typedCompound.RowType.Value2, aggregatedResult, ctxt); }
						else
						{ yield break; }
						foreach (var matchResult1 in enumberable1)
						{
							aggregatedResult = matchResult1;
							yield return aggregatedResult;
						}
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2RowDataType _");
				builder.Append(": (");
					builder.Append("(");
					builder.Append("@`_.RowType` :");
					// The choice matcher writes its own sub-pattern, which carries its Kind and
					// alternative, into the RowType slot.
					RowTypePropMatcher.GenerateMatchinePattern(builder);
					builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class Db2SecurityLabelTypeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			/// <summary>
			/// The OptionMatcher instances for the SYSPROC and Dot properties. Each one records
			/// whether the property is specified and which matcher applies to it.
			/// </summary>
			OptionMatcher SYSPROCPropMatcher;
			OptionMatcher DotPropMatcher;
			/// <summary>
			/// Only stores the two option matchers. As elsewhere in this file, they are meant for
			/// the optional-property rule, where the node and the matcher must agree on presence.
			/// </summary>
			public Db2SecurityLabelTypeMatcher(OptionMatcher SYSPROCPropMatcher, OptionMatcher DotPropMatcher) : base()
			{
				this.SYSPROCPropMatcher = SYSPROCPropMatcher;
				this.DotPropMatcher = DotPropMatcher;
			}
		}
	}
}
