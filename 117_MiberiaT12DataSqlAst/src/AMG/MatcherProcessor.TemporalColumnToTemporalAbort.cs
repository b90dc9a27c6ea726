// *****GENERATED*** FILE. DO NOT MODIFY***

#pragma warning disable 0168, 1591
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using AST = Zenletia.Common.AST;

namespace Miberia.T12Data.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		/// <summary>
		/// Matches a TdTemporalColumn node against five property matchers, checked in the order
		/// ColumnIdent, PeriodType, NotNull, Aas, Time, with NotNull and Aas treated as optional
		/// properties.
		/// </summary>
		public class TdTemporalColumnMatcher : BaseTypeMatcher
		{
			private IMatcher ColumnIdentPropMatcher;
			private IMatcher PeriodTypePropMatcher;
			/// <summary>
			/// An OptionMatcher carries a Specified flag and, when specified, an inner Matcher; the
			/// methods below read both to decide whether the optional NotNull property must be
			/// present or absent.
			/// </summary>
			private OptionMatcher NotNullPropMatcher;
			private OptionMatcher AasPropMatcher;
			private IMatcher TimePropMatcher;

			/// <summary>
			/// Stores the matchers as given; nothing is checked for null here, so a null argument
			/// only surfaces later when Match, MultiMatchCompound or GenerateMatchinePattern
			/// dereferences it.
			/// </summary>
			public TdTemporalColumnMatcher(IMatcher ColumnIdentPropMatcher, IMatcher PeriodTypePropMatcher, OptionMatcher NotNullPropMatcher, OptionMatcher AasPropMatcher, IMatcher TimePropMatcher)
			{
				this.ColumnIdentPropMatcher = ColumnIdentPropMatcher;
				this.PeriodTypePropMatcher = PeriodTypePropMatcher;
				this.NotNullPropMatcher = NotNullPropMatcher;
				this.AasPropMatcher = AasPropMatcher;
				this.TimePropMatcher = TimePropMatcher;
			}

			/// <summary>
			/// Single-result match: any node that is not a TdTemporalColumn fails at once,
			/// otherwise each property is matched in turn and the successful results are folded
			/// together with Combine.
			/// </summary>
			public override IMatchResult Match(AST.ICompound compound)
			{
				if (compound is TdTemporalColumn)
				{
					var c = (TdTemporalColumn)compound;
					// Starts from an empty success so that Combine can accumulate whatever each
					// property match contributes, one step at a time.
					var ret = new MatchResult(true);
					var inner = ColumnIdentPropMatcher.MatchCompound(c.ColumnIdent);
					if (!inner.Success)
					{
						// Returns the failing inner result itself rather than MatchResult.Fail, so
						// the caller sees exactly what the property matcher produced, and the
						// later properties are never tried.
						return inner;
					}
					ret = ret.Combine(inner);
					inner = PeriodTypePropMatcher.MatchCompound(c.PeriodType);
					if (!inner.Success)
					{
						return inner;
					}
					ret = ret.Combine(inner);
					// Optional rule: a present value with a specified matcher is delegated; an
					// absent value with an unspecified matcher succeeds with nothing added; any
					// mismatch fails. For example, NotNull absent but a NotNull matcher specified
					// lands in the else branch and fails.
					if (c.NotNull.HasValue && this.NotNullPropMatcher.Specified)
					{
						inner = NotNullPropMatcher.Matcher.MatchCompound(c.NotNull.Value);
					}
					else if (!c.NotNull.HasValue && !this.NotNullPropMatcher.Specified)
					{
						inner = new MatchResult(true);
					}
					else
					{
						// Reached when exactly one of value and matcher is present, so the whole
						// node fails without trying Aas or Time.
						return MatchResult.Fail;
					}
					if (!inner.Success)
					{
						return inner;
					}
					ret = ret.Combine(inner);
					if (c.Aas.HasValue && this.AasPropMatcher.Specified)
					{
						// Aas holds an atom rather than a compound, so its inner matcher is called
						// through MatchAtom.
						inner = AasPropMatcher.Matcher.MatchAtom(c.Aas.Value);
					}
					else if (!c.Aas.HasValue && !this.AasPropMatcher.Specified)
					{
						inner = new MatchResult(true);
					}
					else
					{
						return MatchResult.Fail;
					}
					if (!inner.Success)
					{
						return inner;
					}
					ret = ret.Combine(inner);
					inner = TimePropMatcher.MatchCompound(c.Time);
					if (!inner.Success)
					{
						return inner;
					}
					ret = ret.Combine(inner);
					return ret;
				}

				return MatchResult.Fail;
			}

			/// <summary>
			/// Enumerates every way the node can match, threading the bindings from one property
			/// into the next; each nested loop is one property, so alternatives multiply. If
			/// ColumnIdent yields 2 results and PeriodType yields 3 for each, up to 6 binding sets
			/// reach NotNull.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult cs;
				if (compound is TdTemporalColumn)
				{
					var c = (TdTemporalColumn)compound;
					IEnumerable<IMatchResult> ret;
					// The first property receives the caller's currBs directly; every later
					// property receives the cs produced by the level above it.
					foreach (var bs in ColumnIdentPropMatcher.MultiMatchCompound(c.ColumnIdent, currBs, ctxt))
					{
						cs = bs;
						foreach (var bt in PeriodTypePropMatcher.MultiMatchCompound(c.PeriodType, cs, ctxt))
						{
							cs = bt;
							// Same presence rule as in Match, but in sequence form: delegating
							// produces possibly many results, while the absent-and-unspecified
							// case passes the current bindings through unchanged as a one-element
							// sequence.
							if (c.NotNull.HasValue && NotNullPropMatcher.Specified)
							{
								ret = NotNullPropMatcher.Matcher.MultiMatchCompound(c.NotNull.Value, cs, ctxt);
							}
							else if (!c.NotNull.HasValue && !this.NotNullPropMatcher.Specified)
							{
								ret = MatchResult.SingleElementSequence(cs);
							}
							else
							{
								// yield break ends the whole enumeration, not just this branch;
								// the presence check depends only on c and the matcher's Specified
								// flag, so it would fail the same way for every other alternative
								// too.
								yield break;
							}

							// ret is reassigned inside this loop for Aas, but foreach already
							// holds the enumerator it started with, so the NotNull iteration keeps
							// going over its own results.
							foreach (var ca in ret)
							{
								cs = ca;
								if (c.Aas.HasValue && AasPropMatcher.Specified)
								{
									ret = AasPropMatcher.Matcher.MultiMatchAtom(c.Aas.Value, cs, ctxt);
								}
								else if (!c.Aas.HasValue && !this.AasPropMatcher.Specified)
								{
									ret = MatchResult.SingleElementSequence(cs);
								}
								else
								{
									// A presence mismatch on Aas likewise ends the enumeration,
									// because it cannot be resolved by any other binding set.
									yield break;
								}

								foreach (var cb in ret)
								{
									cs = cb;
									foreach (var cc in TimePropMatcher.MultiMatchCompound(c.Time, cs, ctxt))
									{
										cs = cc;
										// Each binding set that survives all five properties is
										// yielded as one complete match.
										yield return cs;
									}
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes the textual pattern form of this matcher: the type name bound to _, followed
			/// by one parenthesised `@`_.Property` :` clause per property joined with &amp;, each
			/// filled in by that property's own matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdTemporalColumn _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ColumnIdent` :");
				ColumnIdentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.PeriodType` :");
				PeriodTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.NotNull` :");
				NotNullPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Aas` :");
				AasPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Time` :");
				TimePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a TdSysExecSqlCall by delegating its single RoutineInvocation property.
		/// </summary>
		public class TdSysExecSqlCallMatcher : BaseTypeMatcher
		{
			private IMatcher RoutineInvocationPropMatcher;

			public TdSysExecSqlCallMatcher(IMatcher RoutineInvocationPropMatcher)
			{
				this.RoutineInvocationPropMatcher = RoutineInvocationPropMatcher;
			}

			/// <summary>
			/// A non-TdSysExecSqlCall node fails; otherwise the outcome depends entirely on the
			/// RoutineInvocation match, whose failing result is returned unchanged.
			/// </summary>
			public override IMatchResult Match(AST.ICompound compound)
			{
				if (compound is TdSysExecSqlCall)
				{
					var c = (TdSysExecSqlCall)compound;
					var ret = new MatchResult(true);
					var inner = RoutineInvocationPropMatcher.MatchCompound(c.RoutineInvocation);
					if (!inner.Success)
					{
						return inner;
					}
					ret = ret.Combine(inner);
					return ret;
				}

				return MatchResult.Fail;
			}

			/// <summary>
			/// Yields one binding set for each result of the RoutineInvocation matcher, and nothing
			/// when the node is of another type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult cs;
				if (compound is TdSysExecSqlCall)
				{
					var c = (TdSysExecSqlCall)compound;
					cs = currBs;
					foreach (var bs in RoutineInvocationPropMatcher.MultiMatchCompound(c.RoutineInvocation, cs, ctxt))
					{
						cs = bs;
						yield return cs;
					}
				}
			}

			/// <summary>
			/// Emits the same pattern shape as the other matchers, here with just the one property
			/// clause.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdSysExecSqlCall _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.RoutineInvocation` :");
				RoutineInvocationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a TdStorageFormat whose two properties, BinaryOption and DatasetStorageFormat,
		/// are both optional atoms.
		/// </summary>
		public class TdStorageFormatMatcher : BaseTypeMatcher
		{
			private OptionMatcher BinaryOptionPropMatcher;
			private OptionMatcher DatasetStorageFormatPropMatcher;

			public TdStorageFormatMatcher(OptionMatcher BinaryOptionPropMatcher, OptionMatcher DatasetStorageFormatPropMatcher)
			{
				this.BinaryOptionPropMatcher = BinaryOptionPropMatcher;
				this.DatasetStorageFormatPropMatcher = DatasetStorageFormatPropMatcher;
			}

			/// <summary>
			/// Applies the optional presence rule to each property in turn; a presence mismatch or
			/// a failing inner atom match stops the check before the next property is looked at.
			/// </summary>
			public override IMatchResult Match(AST.ICompound compound)
			{
				if (compound is TdStorageFormat)
				{
					var c = (TdStorageFormat)compound;
					var ret = new MatchResult(true);
					IMatchResult inner;
					// Both values are atoms, so the inner matchers are called through MatchAtom; a
					// value present here with no matcher specified fails below.
					if (c.BinaryOption.HasValue && BinaryOptionPropMatcher.Specified)
					{
						inner = BinaryOptionPropMatcher.Matcher.MatchAtom(c.BinaryOption.Value);
					}
					else if (!c.BinaryOption.HasValue && !this.BinaryOptionPropMatcher.Specified)
					{
						inner = new MatchResult(true);
					}
					else
					{
						return MatchResult.Fail;
					}
					if (!inner.Success)
					{
						return inner;
					}
					ret = ret.Combine(inner);
					if (c.DatasetStorageFormat.HasValue && DatasetStorageFormatPropMatcher.Specified)
					{
						inner = DatasetStorageFormatPropMatcher.Matcher.MatchAtom(c.DatasetStorageFormat.Value);
					}
					else if (!c.DatasetStorageFormat.HasValue && !this.DatasetStorageFormatPropMatcher.Specified)
					{
						inner = new MatchResult(true);
					}
					else
					{
						return MatchResult.Fail;
					}
					if (!inner.Success)
					{
						return inner;
					}
					ret = ret.Combine(inner);
					return ret;
				}

				return MatchResult.Fail;
			}

			/// <summary>
			/// Sequence form of Match: the BinaryOption results feed DatasetStorageFormat, and
			/// every combined binding set is yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult cs;
				if (compound is TdStorageFormat)
				{
					var c = (TdStorageFormat)compound;
					cs = currBs;
					IEnumerable<IMatchResult> ret;
					if (c.BinaryOption.HasValue && BinaryOptionPropMatcher.Specified)
					{
						ret = BinaryOptionPropMatcher.Matcher.MultiMatchAtom(c.BinaryOption.Value, cs, ctxt);
					}
					else if (!c.BinaryOption.HasValue && !this.BinaryOptionPropMatcher.Specified)
					{
						ret = MatchResult.SingleElementSequence(cs);
					}
					else
					{
						// A BinaryOption presence mismatch yields no results at all.
						yield break;
					}

					foreach (var bs in ret)
					{
						cs = bs;
						if (c.DatasetStorageFormat.HasValue && DatasetStorageFormatPropMatcher.Specified)
						{
							ret = DatasetStorageFormatPropMatcher.Matcher.MultiMatchAtom(c.DatasetStorageFormat.Value, cs, ctxt);
						}
						else if (!c.DatasetStorageFormat.HasValue && !this.DatasetStorageFormatPropMatcher.Specified)
						{
							ret = MatchResult.SingleElementSequence(cs);
						}
						else
						{
							// break leaves the loop over the BinaryOption results, and with no
							// statements after that loop the enumeration ends without any further
							// results.
							break;
						}

						foreach (var bt in ret)
						{
							cs = bt;
							yield return cs;
						}
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdStorageFormat _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.BinaryOption` :");
				BinaryOptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DatasetStorageFormat` :");
				DatasetStorageFormatPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Leaf matcher with no properties: the node's type is the only thing checked.
		/// </summary>
		public class TdStatisticsKeywordMatcher : BaseTypeMatcher
		{
			public TdStatisticsKeywordMatcher()
			{
			}

			/// <summary>
			/// Any TdStatisticsKeyword succeeds with an empty result; any other node fails.
			/// </summary>
			public override IMatchResult Match(AST.ICompound compound)
			{
				if (compound is TdStatisticsKeyword)
				{
					var c = (TdStatisticsKeyword)compound;
					var ret = new MatchResult(true);
					return ret;
				}

				return MatchResult.Fail;
			}

			/// <summary>
			/// Yields the incoming bindings unchanged exactly once for a TdStatisticsKeyword, and
			/// nothing otherwise.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult cs;
				if (compound is TdStatisticsKeyword)
				{
					var c = (TdStatisticsKeyword)compound;
					cs = currBs;
					yield return cs;
				}
			}

			/// <summary>
			/// A leaf pattern has no property clauses, just the type name bound to _.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdStatisticsKeyword _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Leaf matcher for TdStatKeyword, following the same type-only rules as the statistics
		/// keyword matcher.
		/// </summary>
		public class TdStatKeywordMatcher : BaseTypeMatcher
		{
			public TdStatKeywordMatcher()
			{
			}

			public override IMatchResult Match(AST.ICompound compound)
			{
				if (compound is TdStatKeyword)
				{
					var c = (TdStatKeyword)compound;
					var ret = new MatchResult(true);
					return ret;
				}

				return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult cs;
				if (compound is TdStatKeyword)
				{
					var c = (TdStatKeyword)compound;
					cs = currBs;
					yield return cs;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdStatKeyword _");
				builder.Append(")");
			}
		}

		public partial class TdShowStatisticsQCDMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Enumerates matches over nine properties in the order InXmlOption, Statistics,
			/// ValuesSequence, IndexAll, CollectOnTemporary, Id, ForQuery, SampleId, UsingModified.
			/// The optional ones follow the presence rule, and the required ones, Statistics,
			/// CollectOnTemporary and Id, are always delegated.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult cs;
				if (compound is TdShowStatisticsQCD)
				{
					var c = (TdShowStatisticsQCD)compound;
					IEnumerable<IMatchResult> ret;
					// The first option is checked before any loop, so a mismatch here yields
					// nothing, and a match starts from the caller's currBs.
					if (c.InXmlOption.HasValue && InXmlOptionPropMatcher.Specified)
					{
						ret = this.InXmlOptionPropMatcher.Matcher.MultiMatchCompound(c.InXmlOption.Value, currBs, ctxt);
					}
					else if (!c.InXmlOption.HasValue && !this.InXmlOptionPropMatcher.Specified)
					{
						ret = MatchResult.SingleElementSequence(currBs);
					}
					else
					{
						yield break;
					}

					foreach (var cd in ret)
					{
						cs = cd;
						foreach (var ce in this.StatisticsPropMatcher.MultiMatchCompound(c.Statistics, cs, ctxt))
						{
							cs = ce;
							// Separate sequence variables such as @do, @in and no hold the next
							// option's results; ret is also reused for IndexAll and SampleId while
							// outer loops keep their own enumerators.
							IEnumerable<IMatchResult> @do;
							if (c.ValuesSequence.HasValue && ValuesSequencePropMatcher.Specified)
							{
								@do = ValuesSequencePropMatcher.Matcher.MultiMatchCompound(c.ValuesSequence.Value, cs, ctxt);
							}
							else if (!c.ValuesSequence.HasValue && !this.ValuesSequencePropMatcher.Specified)
							{
								@do = MatchResult.SingleElementSequence(cs);
							}
							else
							{
								// A presence mismatch at any optional level ends the whole
								// enumeration, since it depends only on the node and the matcher's
								// Specified flag.
								yield break;
							}

							foreach (var uc in @do)
							{
								cs = uc;
								if (c.IndexAll.HasValue && IndexAllPropMatcher.Specified)
								{
									ret = IndexAllPropMatcher.Matcher.MultiMatchCompound(c.IndexAll.Value, cs, ctxt);
								}
								else if (!c.IndexAll.HasValue && !this.IndexAllPropMatcher.Specified)
								{
									ret = MatchResult.SingleElementSequence(cs);
								}
								else
								{
									yield break;
								}

								foreach (var to in ret)
								{
									cs = to;
									// CollectOnTemporary is a required property, so it is matched
									// directly with no presence check.
									foreach (var ss in this.CollectOnTemporaryPropMatcher.MultiMatchCompound(c.CollectOnTemporary, cs, ctxt))
									{
										cs = ss;
										IEnumerable<IMatchResult> @in;
										foreach (var sr in this.IdPropMatcher.MultiMatchCompound(c.Id, cs, ctxt))
										{
											cs = sr;
											if (c.ForQuery.HasValue && ForQueryPropMatcher.Specified)
											{
												@in = ForQueryPropMatcher.Matcher.MultiMatchCompound(c.ForQuery.Value, cs, ctxt);
											}
											else if (!c.ForQuery.HasValue && !this.ForQueryPropMatcher.Specified)
											{
												@in = MatchResult.SingleElementSequence(cs);
											}
											else
											{
												yield break;
											}

											foreach (var ru in @in)
											{
												cs = ru;
												if (c.SampleId.HasValue && SampleIdPropMatcher.Specified)
												{
													ret = SampleIdPropMatcher.Matcher.MultiMatchCompound(c.SampleId.Value, cs, ctxt);
												}
												else if (!c.SampleId.HasValue && !this.SampleIdPropMatcher.Specified)
												{
													ret = MatchResult.SingleElementSequence(cs);
												}
												else
												{
													yield break;
												}

												foreach (var kw in ret)
												{
													cs = kw;
													IEnumerable<IMatchResult> no;
													if (c.UsingModified.HasValue && UsingModifiedPropMatcher.Specified)
													{
														no = UsingModifiedPropMatcher.Matcher.MultiMatchCompound(c.UsingModified.Value, cs, ctxt);
													}
													else if (!c.UsingModified.HasValue && !this.UsingModifiedPropMatcher.Specified)
													{
														no = MatchResult.SingleElementSequence(cs);
													}
													else
													{
														yield break;
													}

													foreach (var on in no)
													{
														cs = on;
														// Only binding sets that pass all nine properties
														// are yielded, one per combination of alternatives.
														yield return cs;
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
			/// Writes one clause per property, in the same order in which MultiMatchCompound checks
			/// them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdShowStatisticsQCD _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.InXmlOption` :");
				InXmlOptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Statistics` :");
				StatisticsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ValuesSequence` :");
				ValuesSequencePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.IndexAll` :");
				IndexAllPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CollectOnTemporary` :");
				CollectOnTemporaryPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Id` :");
				IdPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ForQuery` :");
				ForQueryPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SampleId` :");
				SampleIdPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.UsingModified` :");
				UsingModifiedPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Leaf matcher for TdUsingModified: a type check only, with no properties to match.
		/// </summary>
		public class TdUsingModifiedMatcher : BaseTypeMatcher
		{
			public TdUsingModifiedMatcher()
			{
			}

			public override IMatchResult Match(AST.ICompound compound)
			{
				if (compound is TdUsingModified)
				{
					var c = (TdUsingModified)compound;
					var ret = new MatchResult(true);
					return ret;
				}

				return MatchResult.Fail;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult cs;
				if (compound is TdUsingModified)
				{
					var c = (TdUsingModified)compound;
					cs = currBs;
					yield return cs;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdUsingModified _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a TdTemporalAbort, which has an optional TimeOptionExpression followed by a
		/// required Abort.
		/// </summary>
		public class TdTemporalAbortMatcher : BaseTypeMatcher
		{
			private OptionMatcher TimeOptionExpressionPropMatcher;
			private IMatcher AbortPropMatcher;

			public TdTemporalAbortMatcher(OptionMatcher TimeOptionExpressionPropMatcher, IMatcher AbortPropMatcher)
			{
				this.TimeOptionExpressionPropMatcher = TimeOptionExpressionPropMatcher;
				this.AbortPropMatcher = AbortPropMatcher;
			}

			/// <summary>
			/// The optional expression is checked first; only if it matches does Abort get tried,
			/// and the first failing inner result is returned as it is.
			/// </summary>
			public override IMatchResult Match(AST.ICompound compound)
			{
				if (compound is TdTemporalAbort)
				{
					var c = (TdTemporalAbort)compound;
					var ret = new MatchResult(true);
					IMatchResult inner;
					// A present expression with a specified matcher is delegated, and both absent
					// succeeds with nothing added. A present expression without a matcher, or the
					// reverse, fails the node.
					if (c.TimeOptionExpression.HasValue && TimeOptionExpressionPropMatcher.Specified)
					{
						inner = TimeOptionExpressionPropMatcher.Matcher.MatchCompound(c.TimeOptionExpression.Value);
					}
					else if (!c.TimeOptionExpression.HasValue && !this.TimeOptionExpressionPropMatcher.Specified)
					{
						inner = new MatchResult(true);
					}
					else
					{
						return MatchResult.Fail;
					}
					if (!inner.Success)
					{
						return inner;
					}
					ret = ret.Combine(inner);
					inner = AbortPropMatcher.MatchCompound(c.Abort);
					if (!inner.Success)
					{
						return inner;
					}
					ret = ret.Combine(inner);
					return ret;
				}

				return MatchResult.Fail;
			}

			/// <summary>
			/// Threads the bindings from TimeOptionExpression into Abort and yields every
			/// combination; if the first gives 2 results and Abort gives 1 for each, 2 binding sets
			/// are yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult cs;
				if (compound is TdTemporalAbort)
				{
					var c = (TdTemporalAbort)compound;
					cs = currBs;
					IEnumerable<IMatchResult> ret;
					if (c.TimeOptionExpression.HasValue && TimeOptionExpressionPropMatcher.Specified)
					{
						ret = TimeOptionExpressionPropMatcher.Matcher.MultiMatchCompound(c.TimeOptionExpression.Value, cs, ctxt);
					}
					else if (!c.TimeOptionExpression.HasValue && !this.TimeOptionExpressionPropMatcher.Specified)
					{
						ret = MatchResult.SingleElementSequence(cs);
					}
					else
					{
						yield break;
					}

					// In the absent-and-unspecified case, ret holds just the incoming bindings, so
					// Abort is matched exactly once against currBs.
					foreach (var by in ret)
					{
						cs = by;
						foreach (var bt in AbortPropMatcher.MultiMatchCompound(c.Abort, cs, ctxt))
						{
							cs = bt;
							yield return cs;
						}
					}
				}
			}

			/// <summary>
			/// Emits the pattern with the TimeOptionExpression clause before the Abort clause,
			/// matching the order in which the properties are checked.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("TdTemporalAbort _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TimeOptionExpression` :");
				TimeOptionExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Abort` :");
				AbortPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
