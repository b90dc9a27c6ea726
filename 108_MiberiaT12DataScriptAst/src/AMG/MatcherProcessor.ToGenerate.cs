/*
 * Type-specific matchers for TdsML syntax-tree nodes: each checks that a compound is of one node
 * type, then hands each of its properties to a matcher supplied at construction. Match gives one
 * pass/fail result. It starts from a success and combines the property results in order, stopping
 * at the first failure. MultiMatchCompound is a lazy iterator that threads the incoming binding
 * state through the property matchers one after another and yields every resulting state, so one
 * node can produce several alternatives or none. GenerateMatchinePattern appends a textual pattern
 * of the node type and its property sub-patterns to a shared StringBuilder.
 */
namespace Miberia.T12Data.Script.Ast.AMG
{
	using System.Collections.Generic;
	using System.Text;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Matching;

	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class TdsMLLeadingOrTrailingMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Yields one state for each result the keyword matcher produces from currBs. A
			/// compound of another type, or null, yields nothing, because the iterator then ends
			/// without reaching a yield.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// auxBs holds the latest binding state, and each result from the property matcher
				// replaces it before being yielded.
				IMatchResult auxBs = currBs;

				if (compound is TdsMLLeadingOrTrailing)
				{
					TdsMLLeadingOrTrailing c = (TdsMLLeadingOrTrailing)compound;

					foreach (IMatchResult resLeadingOrTrailingKeyword in LeadingOrTrailingKeywordPropMatcher.MultiMatchAtom(c.LeadingOrTrailingKeyword, auxBs, ctxt))
					{
						auxBs = resLeadingOrTrailingKeyword;

						yield return auxBs;
					}

					yield break;
				}
			}

			/// <summary>
			/// Writes "(TdsMLLeadingOrTrailing _: ((@`_.LeadingOrTrailingKeyword` :P)))", where P
			/// is whatever the keyword matcher appends. The inner braces only group code and add
			/// nothing to the output.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				{
					builder.Append("TdsMLLeadingOrTrailing _");
					builder.Append(": (");
					builder.Append("(");
					{
						builder.Append("@`_.LeadingOrTrailingKeyword` :");
						this.LeadingOrTrailingKeywordPropMatcher.GenerateMatchinePattern(builder);
					}
					builder.Append(")");
					builder.Append(")");
				}
				builder.Append(")");
			}
		}

		public class TdsMLLogDataMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Optional matcher for Point: Specified says whether the pattern constrains Point at
			/// all, and its Matcher is consulted only when Point is present on both sides.
			/// </summary>
			private OptionMatcher PointPropMatcher = null;

			public TdsMLLogDataMatcher(OptionMatcher PointPropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
			}

			/// <summary>
			/// Point is judged by presence before value. If the node has a Point and the pattern
			/// specifies one, the inner matcher decides. If both lack it, the match succeeds. Any
			/// one-sided case fails: a node without Point against a matcher that specifies one
			/// gives MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;

				if (compound is TdsMLLogData)
				{
					TdsMLLogData c = (TdsMLLogData)compound;

					res = new MatchResult(true);
					IMatchResult pointRes;

					if (c.Point.HasValue && PointPropMatcher.Specified)
					{
						pointRes = PointPropMatcher.Matcher.MatchAtom(c.Point.Value);
					}
					else
					{
						if (!c.Point.HasValue && !PointPropMatcher.Specified)
						{
							// propiedades nulas
							pointRes = new MatchResult(true);
						}
						else
						{
							pointRes = MatchResult.Fail;
						}
					}

					// A failed property result is returned as is, skipping the Combine. On success
					// it is merged into the running result that started as new MatchResult(true).
					if (!pointRes.Success)
						return pointRes;
					res = res.Combine(pointRes);


				}
				else
				{
					// Any compound that is not a TdsMLLogData, including null since the is test is
					// false for null, ends here as a failure.
					res = MatchResult.Fail;
				}

				return res;
			}

			/// <summary>
			/// Mirrors Match but works on binding states. With Point on both sides it yields every
			/// state the inner matcher derives from currBs. With Point absent on both sides it
			/// yields currBs once, unchanged. A one-sided Point yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;

				if (compound is TdsMLLogData)
				{
					TdsMLLogData c = (TdsMLLogData)compound;

					IEnumerable<IMatchResult> sequence;

					if (c.Point.HasValue && PointPropMatcher.Specified)
					{
						sequence = PointPropMatcher.Matcher.MultiMatchAtom(c.Point.Value, auxBs, ctxt);
					}
					else
					{
						// Reached only when the two are not both present, so this is true exactly
						// when one side has a Point and the other does not.
						if (c.Point.HasValue || PointPropMatcher.Specified)
						{
							yield break;
						}

						// Both absent: the incoming state passes through as the single result, so
						// an enclosing matcher can go on from it.
						sequence = MatchResult.SingleElementSequence(auxBs);
					}

					foreach (IMatchResult resPoint in sequence)
					{
						auxBs = resPoint;

						yield return auxBs;
					}

					yield break;
				}
			}

			/// <summary>
			/// Produces "(TdsMLLogData _: ((@`_.Point` :P)))", with P appended by the
			/// OptionMatcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				{
					builder.Append("TdsMLLogData _");
					builder.Append(": (");
					builder.Append("(");
					{
						builder.Append("@`_.Point` :");
						this.PointPropMatcher.GenerateMatchinePattern(builder);
					}
					builder.Append(")");
					builder.Append(")");
				}
				builder.Append(")");
			}
		}

		/// <summary>
		/// Same optional-Point rules as TdsMLLogDataMatcher, applied to TdsMLLogMech nodes: present
		/// on both sides delegates, absent on both succeeds, one-sided fails.
		/// </summary>
		public class TdsMLLogMechMatcher : BaseTypeMatcher
		{
			private OptionMatcher PointPropMatcher = null;

			public TdsMLLogMechMatcher(OptionMatcher PointPropMatcher)
			{
				this.PointPropMatcher = PointPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;

				if (compound is TdsMLLogMech)
				{
					TdsMLLogMech c = (TdsMLLogMech)compound;

					res = new MatchResult(true);
					IMatchResult pointRes;

					// Only the both-present case calls the inner matcher, so MatchAtom is never
					// given a missing Point value.
					if (c.Point.HasValue && PointPropMatcher.Specified)
					{
						pointRes = PointPropMatcher.Matcher.MatchAtom(c.Point.Value);
					}
					else
					{
						if (!c.Point.HasValue && !PointPropMatcher.Specified)
						{
							// propiedades nulas
							pointRes = new MatchResult(true);
						}
						else
						{
							pointRes = MatchResult.Fail;
						}
					}

					if (!pointRes.Success)
						return pointRes;
					res = res.Combine(pointRes);


				}
				else
				{
					res = MatchResult.Fail;
				}

				return res;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;

				if (compound is TdsMLLogMech)
				{
					TdsMLLogMech c = (TdsMLLogMech)compound;

					IEnumerable<IMatchResult> sequence;

					if (c.Point.HasValue && PointPropMatcher.Specified)
					{
						sequence = PointPropMatcher.Matcher.MultiMatchAtom(c.Point.Value, auxBs, ctxt);
					}
					else
					{
						// One side has a Point and the other lacks it, so the iterator stops
						// without yielding any state.
						if (c.Point.HasValue || PointPropMatcher.Specified)
						{
							yield break;
						}

						sequence = MatchResult.SingleElementSequence(auxBs);
					}

					foreach (IMatchResult resPoint in sequence)
					{
						auxBs = resPoint;

						yield return auxBs;
					}

					yield break;
				}
			}

			/// <summary>
			/// Produces "(TdsMLLogMech _: ((@`_.Point` :P)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				{
					builder.Append("TdsMLLogMech _");
					builder.Append(": (");
					builder.Append("(");
					{
						builder.Append("@`_.Point` :");
						this.PointPropMatcher.GenerateMatchinePattern(builder);
					}
					builder.Append(")");
					builder.Append(")");
				}
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a TdsMLLogOff by its single compound property LogOff. There is no presence check
		/// here as with Point: c.LogOff goes straight to the property matcher's MatchCompound.
		/// </summary>
		public class TdsMLLogOffMatcher : BaseTypeMatcher
		{
			private IMatcher LogOffPropMatcher = null;

			public TdsMLLogOffMatcher(IMatcher LogOffPropMatcher)
			{
				this.LogOffPropMatcher = LogOffPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;

				if (compound is TdsMLLogOff)
				{
					TdsMLLogOff c = (TdsMLLogOff)compound;

					res = new MatchResult(true);
					IMatchResult logOffRes = this.LogOffPropMatcher.MatchCompound(c.LogOff);
					if (!logOffRes.Success)
						return logOffRes;
					res = res.Combine(logOffRes);


				}
				else
				{
					res = MatchResult.Fail;
				}

				return res;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;

				if (compound is TdsMLLogOff)
				{
					TdsMLLogOff c = (TdsMLLogOff)compound;

					// Results of the LogOff matcher pass through one by one, so this yields
					// exactly as many states as that matcher produces from currBs, and none if it
					// produces none.
					foreach (IMatchResult resLogOff in this.LogOffPropMatcher.MultiMatchCompound(c.LogOff, auxBs, ctxt))
					{
						auxBs = resLogOff;

						yield return auxBs;
					}

					yield break;
				}
			}

			/// <summary>
			/// Produces "(TdsMLLogOff _: ((@`_.LogOff` :P)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				{
					builder.Append("TdsMLLogOff _");
					builder.Append(": (");
					builder.Append("(");
					{
						builder.Append("@`_.LogOff` :");
						this.LogOffPropMatcher.GenerateMatchinePattern(builder);
					}
					builder.Append(")");
					builder.Append(")");
				}
				builder.Append(")");
			}
		}

		/// <summary>
		/// Same shape as TdsMLLogOffMatcher, for TdsMLLogOn nodes and their compound property
		/// LogOn.
		/// </summary>
		public class TdsMLLogOnMatcher : BaseTypeMatcher
		{
			private IMatcher LogOnPropMatcher = null;

			public TdsMLLogOnMatcher(IMatcher LogOnPropMatcher)
			{
				this.LogOnPropMatcher = LogOnPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;

				if (compound is TdsMLLogOn)
				{
					TdsMLLogOn c = (TdsMLLogOn)compound;

					res = new MatchResult(true);
					IMatchResult logOnRes = this.LogOnPropMatcher.MatchCompound(c.LogOn);
					if (!logOnRes.Success)
						return logOnRes;
					res = res.Combine(logOnRes);


				}
				else
				{
					res = MatchResult.Fail;
				}

				return res;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;

				if (compound is TdsMLLogOn)
				{
					TdsMLLogOn c = (TdsMLLogOn)compound;

					// Every state from the LogOn matcher is yielded in its order. A non-TdsMLLogOn
					// compound skips this block and yields nothing.
					foreach (IMatchResult resLogOn in this.LogOnPropMatcher.MultiMatchCompound(c.LogOn, auxBs, ctxt))
					{
						auxBs = resLogOn;

						yield return auxBs;
					}

					yield break;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				{
					builder.Append("TdsMLLogOn _");
					builder.Append(": (");
					builder.Append("(");
					{
						builder.Append("@`_.LogOn` :");
						this.LogOnPropMatcher.GenerateMatchinePattern(builder);
					}
					builder.Append(")");
					builder.Append(")");
				}
				builder.Append(")");
			}
		}

		/// <summary>
		/// Same shape again, for TdsMLLogTable nodes and their compound property LogTable.
		/// </summary>
		public class TdsMLLogTableMatcher : BaseTypeMatcher
		{
			private IMatcher LogTablePropMatcher = null;

			public TdsMLLogTableMatcher(IMatcher LogTablePropMatcher)
			{
				this.LogTablePropMatcher = LogTablePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;

				if (compound is TdsMLLogTable)
				{
					TdsMLLogTable c = (TdsMLLogTable)compound;

					res = new MatchResult(true);
					IMatchResult logTableRes = this.LogTablePropMatcher.MatchCompound(c.LogTable);
					if (!logTableRes.Success)
						return logTableRes;
					res = res.Combine(logTableRes);


				}
				else
				{
					res = MatchResult.Fail;
				}

				return res;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;

				if (compound is TdsMLLogTable)
				{
					TdsMLLogTable c = (TdsMLLogTable)compound;

					// Passes through each LogTable state started from currBs.
					foreach (IMatchResult resLogTable in this.LogTablePropMatcher.MultiMatchCompound(c.LogTable, auxBs, ctxt))
					{
						auxBs = resLogTable;

						yield return auxBs;
					}

					yield break;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				{
					builder.Append("TdsMLLogTable _");
					builder.Append(": (");
					builder.Append("(");
					{
						builder.Append("@`_.LogTable` :");
						this.LogTablePropMatcher.GenerateMatchinePattern(builder);
					}
					builder.Append(")");
					builder.Append(")");
				}
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches two atom properties in a fixed order: ExitKeyword, then Value.
		/// </summary>
		public class TdsMLMsgMatcher : BaseTypeMatcher
		{
			private IMatcher ExitKeywordPropMatcher = null;
			private IMatcher ValuePropMatcher = null;

			public TdsMLMsgMatcher(IMatcher ExitKeywordPropMatcher, IMatcher ValuePropMatcher)
			{
				this.ExitKeywordPropMatcher = ExitKeywordPropMatcher;
				this.ValuePropMatcher = ValuePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;

				if (compound is TdsMLMsg)
				{
					TdsMLMsg c = (TdsMLMsg)compound;

					res = new MatchResult(true);
					// ExitKeyword is checked first. If it fails, that result is returned and Value
					// is never examined.
					IMatchResult exitKeywordRes = this.ExitKeywordPropMatcher.MatchAtom(c.ExitKeyword);
					if (!exitKeywordRes.Success)
						return exitKeywordRes;
					res = res.Combine(exitKeywordRes);
					IMatchResult valueRes = this.ValuePropMatcher.MatchAtom(c.Value);
					if (!valueRes.Success)
						return valueRes;
					res = res.Combine(valueRes);


				}
				else
				{
					res = MatchResult.Fail;
				}

				return res;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;

				if (compound is TdsMLMsg)
				{
					TdsMLMsg c = (TdsMLMsg)compound;

					// The nested loops give every combination. Each ExitKeyword state becomes the
					// starting state for matching Value, so 2 keyword states with 3 value states
					// each yield 6 states, grouped by keyword state.
					foreach (IMatchResult resExitKeyword in this.ExitKeywordPropMatcher.MultiMatchAtom(c.ExitKeyword, auxBs, ctxt))
					{
						auxBs = resExitKeyword;

						// The Value sequence receives auxBs as it stands here, the current keyword
						// state. Assigning auxBs inside the inner loop does not change the state
						// that sequence was started from.
						foreach (IMatchResult resValue in this.ValuePropMatcher.MultiMatchAtom(c.Value, auxBs, ctxt))
						{
							auxBs = resValue;

							yield return auxBs;
						}
					}

					yield break;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				{
					builder.Append("TdsMLMsg _");
					builder.Append(": (");
					builder.Append("(");
					{
						builder.Append("@`_.ExitKeyword` :");
						this.ExitKeywordPropMatcher.GenerateMatchinePattern(builder);
					}
					builder.Append(")");
					// The two property sub-patterns are joined with "&", giving "(TdsMLMsg _:
					// ((@`_.ExitKeyword` :A)&(@`_.Value` :B)))".
					builder.Append("&");
					builder.Append("(");
					{
						builder.Append("@`_.Value` :");
						this.ValuePropMatcher.GenerateMatchinePattern(builder);
					}
					builder.Append(")");
					builder.Append(")");
				}
				builder.Append(")");
			}
		}

		public class TdsMLNotifyMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Two-way choice for Mode: Kind names the alternative the pattern expects, and Matcher
			/// matches the value of that alternative.
			/// </summary>
			private ChoiceMatcher ModePropMatcher = null;

			public TdsMLNotifyMatcher(ChoiceMatcher ModePropMatcher)
			{
				this.ModePropMatcher = ModePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;

				if (compound is TdsMLNotify)
				{
					TdsMLNotify c = (TdsMLNotify)compound;

					res = new MatchResult(true);
					IMatchResult modeRes;
					// The kinds must agree before any value is looked at. Kind 1 carries an atom
					// in Value1 and Kind 2 a compound in Value2, so each goes to MatchAtom or
					// MatchCompound accordingly. Any other kind fails, even when both sides share
					// it.
					if (c.Mode.Kind == this.ModePropMatcher.Kind)
					{
						if (c.Mode.Kind == 1)
						{
							modeRes = this.ModePropMatcher.Matcher.MatchAtom(c.Mode.Value1);
						}
						else if (c.Mode.Kind == 2)
						{
							modeRes = this.ModePropMatcher.Matcher.MatchCompound(c.Mode.Value2);
						}
						else
						{
							modeRes = MatchResult.Fail;
						}
					}
					else
					{
						modeRes = MatchResult.Fail;
					}

					if (!modeRes.Success)
						return modeRes;
					res = res.Combine(modeRes);


				}
				else
				{
					res = MatchResult.Fail;
				}

				return res;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;

				if (compound is TdsMLNotify)
				{
					TdsMLNotify c = (TdsMLNotify)compound;

					// On a Kind mismatch the iterator ends without yielding, which the caller sees
					// as no match from this node.
					if (c.Mode.Kind == this.ModePropMatcher.Kind)
					{
						IEnumerable<IMatchResult> sequence;
						if (c.Mode.Kind == 1)
						{
							sequence = this.ModePropMatcher.Matcher.MultiMatchAtom(c.Mode.Value1, auxBs, ctxt);
						}
						else if (c.Mode.Kind == 2)
						{
							sequence = this.ModePropMatcher.Matcher.MultiMatchCompound(c.Mode.Value2, auxBs, ctxt);
						}
						else
						{
							// A shared Kind other than 1 or 2 also yields nothing.
							yield break;
						}

						foreach (IMatchResult resMode in sequence)
						{
							auxBs = resMode;

							yield return auxBs;
						}

						yield break;
					}
				}
			}

			/// <summary>
			/// Produces "(TdsMLNotify _: ((@`_.Mode` :P)))", with P appended by the ChoiceMatcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				{
					builder.Append("TdsMLNotify _");
					builder.Append(": (");
					builder.Append("(");
					{
						builder.Append("@`_.Mode` :");
						this.ModePropMatcher.GenerateMatchinePattern(builder);
					}
					builder.Append(")");
					builder.Append(")");
				}
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a keyword atom followed by a two-way choice whose alternatives are both
		/// compounds.
		/// </summary>
		public class TdsMLNotifyHighOrMediumMatcher : BaseTypeMatcher
		{
			private IMatcher HighOrMediumKeywordPropMatcher = null;
			private ChoiceMatcher ExitOrMsgPropMatcher = null;

			public TdsMLNotifyHighOrMediumMatcher(IMatcher HighOrMediumKeywordPropMatcher, ChoiceMatcher ExitOrMsgPropMatcher)
			{
				this.HighOrMediumKeywordPropMatcher = HighOrMediumKeywordPropMatcher;
				this.ExitOrMsgPropMatcher = ExitOrMsgPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;

				if (compound is TdsMLNotifyHighOrMedium)
				{
					TdsMLNotifyHighOrMedium c = (TdsMLNotifyHighOrMedium)compound;

					res = new MatchResult(true);
					IMatchResult highOrMediumKeywordRes = this.HighOrMediumKeywordPropMatcher.MatchAtom(c.HighOrMediumKeyword);
					if (!highOrMediumKeywordRes.Success)
						return highOrMediumKeywordRes;
					res = res.Combine(highOrMediumKeywordRes);
					IMatchResult exitOrMsgRes;
					// Same Kind rule as TdsMLNotifyMatcher, except that both Value1 and Value2 go
					// through MatchCompound.
					if (c.ExitOrMsg.Kind == this.ExitOrMsgPropMatcher.Kind)
					{
						if (c.ExitOrMsg.Kind == 1)
						{
							exitOrMsgRes = this.ExitOrMsgPropMatcher.Matcher.MatchCompound(c.ExitOrMsg.Value1);
						}
						else if (c.ExitOrMsg.Kind == 2)
						{
							exitOrMsgRes = this.ExitOrMsgPropMatcher.Matcher.MatchCompound(c.ExitOrMsg.Value2);
						}
						else
						{
							exitOrMsgRes = MatchResult.Fail;
						}
					}
					else
					{
						exitOrMsgRes = MatchResult.Fail;
					}

					if (!exitOrMsgRes.Success)
						return exitOrMsgRes;
					res = res.Combine(exitOrMsgRes);


				}
				else
				{
					res = MatchResult.Fail;
				}

				return res;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;

				if (compound is TdsMLNotifyHighOrMedium)
				{
					TdsMLNotifyHighOrMedium c = (TdsMLNotifyHighOrMedium)compound;

					// Each keyword state is the starting point for matching the ExitOrMsg choice.
					// Results are yielded as keyword state times choice states, as with TdsMLMsg.
					foreach (IMatchResult resHighOrMediumKeyword in this.HighOrMediumKeywordPropMatcher.MultiMatchAtom(c.HighOrMediumKeyword, auxBs, ctxt))
					{
						auxBs = resHighOrMediumKeyword;

						IEnumerable<IMatchResult> sequence;
						if (c.ExitOrMsg.Kind == this.ExitOrMsgPropMatcher.Kind)
						{
							if (c.ExitOrMsg.Kind == 1)
							{
								sequence = this.ExitOrMsgPropMatcher.Matcher.MultiMatchCompound(c.ExitOrMsg.Value1, auxBs, ctxt);
							}
							else if (c.ExitOrMsg.Kind == 2)
							{
								sequence = this.ExitOrMsgPropMatcher.Matcher.MultiMatchCompound(c.ExitOrMsg.Value2, auxBs, ctxt);
							}
							else
							{
								// break leaves the outer keyword loop, not just this branch. The
								// Kind test does not depend on the keyword state and runs before
								// any yield in the first pass, so an unknown Kind yields nothing
								// at all.
								break;
							}
						}
						else
						{
							// A Kind mismatch likewise ends the whole iteration on its first pass,
							// so no state is yielded.
							break;
						}

						foreach (IMatchResult resExitOrMsg in sequence)
						{
							auxBs = resExitOrMsg;

							yield return auxBs;
						}
					}

					yield break;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				{
					builder.Append("TdsMLNotifyHighOrMedium _");
					builder.Append(": (");
					builder.Append("(");
					{
						builder.Append("@`_.HighOrMediumKeyword` :");
						this.HighOrMediumKeywordPropMatcher.GenerateMatchinePattern(builder);
					}
					builder.Append(")");
					// Produces "(TdsMLNotifyHighOrMedium _: ((@`_.HighOrMediumKeyword`
					// :A)&(@`_.ExitOrMsg` :B)))".
					builder.Append("&");
					builder.Append("(");
					{
						builder.Append("@`_.ExitOrMsg` :");
						this.ExitOrMsgPropMatcher.GenerateMatchinePattern(builder);
					}
					builder.Append(")");
					builder.Append(")");
				}
				builder.Append(")");
			}
		}

		public class TdsMLNotifyLowMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Choice matcher for the single property ExitOrMsgOrQueque. Both of its alternatives
			/// are compounds.
			/// </summary>
			private ChoiceMatcher ExitOrMsgOrQuequePropMatcher = null;

			public TdsMLNotifyLowMatcher(ChoiceMatcher ExitOrMsgOrQuequePropMatcher)
			{
				this.ExitOrMsgOrQuequePropMatcher = ExitOrMsgOrQuequePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;

				if (compound is TdsMLNotifyLow)
				{
					TdsMLNotifyLow c = (TdsMLNotifyLow)compound;

					res = new MatchResult(true);
					IMatchResult exitOrMsgOrQuequeRes;
					// Kind 1 and Kind 2 both go through MatchCompound, on Value1 and Value2
					// respectively. A kind mismatch or any other kind gives MatchResult.Fail.
					if (c.ExitOrMsgOrQueque.Kind == this.ExitOrMsgOrQuequePropMatcher.Kind)
					{
						if (c.ExitOrMsgOrQueque.Kind == 1)
						{
							exitOrMsgOrQuequeRes = this.ExitOrMsgOrQuequePropMatcher.Matcher.MatchCompound(c.ExitOrMsgOrQueque.Value1);
						}
						else if (c.ExitOrMsgOrQueque.Kind == 2)
						{
							exitOrMsgOrQuequeRes = this.ExitOrMsgOrQuequePropMatcher.Matcher.MatchCompound(c.ExitOrMsgOrQueque.Value2);
						}
						else
						{
							exitOrMsgOrQuequeRes = MatchResult.Fail;
						}
					}
					else
					{
						exitOrMsgOrQuequeRes = MatchResult.Fail;
					}

					if (!exitOrMsgOrQuequeRes.Success)
						return exitOrMsgOrQuequeRes;
					res = res.Combine(exitOrMsgOrQuequeRes);


				}
				else
				{
					res = MatchResult.Fail;
				}

				return res;
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;

				if (compound is TdsMLNotifyLow)
				{
					TdsMLNotifyLow c = (TdsMLNotifyLow)compound;

					// A Kind mismatch skips this block, so the iterator yields nothing.
					if (c.ExitOrMsgOrQueque.Kind == this.ExitOrMsgOrQuequePropMatcher.Kind)
					{
						IEnumerable<IMatchResult> sequence;
						if (c.ExitOrMsgOrQueque.Kind == 1)
						{
							sequence = this.ExitOrMsgOrQuequePropMatcher.Matcher.MultiMatchCompound(c.ExitOrMsgOrQueque.Value1, auxBs, ctxt);
						}
						else if (c.ExitOrMsgOrQueque.Kind == 2)
						{
							sequence = this.ExitOrMsgOrQuequePropMatcher.Matcher.MultiMatchCompound(c.ExitOrMsgOrQueque.Value2, auxBs, ctxt);
						}
						else
						{
							// An unknown Kind shared by node and pattern ends the iteration
							// without results.
							yield break;
						}

						foreach (IMatchResult resExitOrMsgOrQueque in sequence)
						{
							auxBs = resExitOrMsgOrQueque;

							yield return auxBs;
						}

						yield break;
					}
				}
			}

			/// <summary>
			/// Produces "(TdsMLNotifyLow _: ((@`_.ExitOrMsgOrQueque` :P)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				{
					builder.Append("TdsMLNotifyLow _");
					builder.Append(": (");
					builder.Append("(");
					{
						builder.Append("@`_.ExitOrMsgOrQueque` :");
						this.ExitOrMsgOrQuequePropMatcher.GenerateMatchinePattern(builder);
					}
					builder.Append(")");
					builder.Append(")");
				}
				builder.Append(")");
			}
		}

		public partial class TdsMLNullIfExpressionMatcher : BaseTypeMatcher
		{
			private IMatcher ConditionPropMatcher = null;

			public TdsMLNullIfExpressionMatcher(IMatcher ConditionPropMatcher)
			{
				this.ConditionPropMatcher = ConditionPropMatcher;
			}

			/// <summary>
			/// Matches a TdsMLNullIfExpression by its Condition compound alone. Any other compound,
			/// or null, gives MatchResult.Fail, and a failing Condition result is returned
			/// unchanged.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult res;

				if (compound is TdsMLNullIfExpression)
				{
					TdsMLNullIfExpression c = (TdsMLNullIfExpression)compound;

					res = new MatchResult(true);
					IMatchResult conditionRes = this.ConditionPropMatcher.MatchCompound(c.Condition);
					if (!conditionRes.Success)
						return conditionRes;
					res = res.Combine(conditionRes);


				}
				else
				{
					res = MatchResult.Fail;
				}

				return res;
			}
		}
	}
}
