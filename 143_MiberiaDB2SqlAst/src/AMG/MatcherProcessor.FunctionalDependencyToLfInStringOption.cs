/*
 * Matches DB2 syntax-tree nodes against patterns, with one matcher class per node type, and each
 * class holds sub-matchers for its node's properties. Match tests a node once: it checks the
 * runtime type, runs each property matcher in field order, returns the first failing property
 * result unchanged, and otherwise folds every success into one result with Combine.
 * MultiMatchCompound is a lazy iterator that threads a running match state through nested loops,
 * one loop per property, so each yielded state is one way all properties matched together.
 * GenerateMatchinePattern writes the same structure out as pattern text.
 */
namespace Miberia.DB2.Sql.Ast.AMG
{
	using System.Collections.Generic;
	using System.Text;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Matching;
	using Miberia.AnsiSql.AST;

	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class Db2FunctionalDependencyMatcher : BaseTypeMatcher
		{
			public override IMatchResult Match(ICompound compound)
			{
				// Any other node type, and a null compound, makes the type test false, so Match
				// returns MatchResult.Fail.
				if (compound is Db2FunctionalDependency)
				{
					Db2FunctionalDependency node = (Db2FunctionalDependency)compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult firstResult;
					// FirstValue and SecondValue each carry a Kind tag that selects Value1 or
					// Value2. A property matches only when its Kind equals the Kind stored on its
					// property matcher, and then the value that Kind picks is matched. For
					// example, FirstValue.Kind 2 with FirstValuePropMatcher.Kind 2 matches Value2,
					// while FirstValue.Kind 1 against matcher Kind 2 fails at once. A Kind other
					// than 1 or 2 fails even when both sides agree.
					if (node.FirstValue.Kind == FirstValuePropMatcher.Kind)
					{
						if (node.FirstValue.Kind == 1)
							firstResult = FirstValuePropMatcher.Matcher.MatchCompound(node.FirstValue.Value1);
						else if (node.FirstValue.Kind == 2)
							firstResult = FirstValuePropMatcher.Matcher.MatchCompound(node.FirstValue.Value2);
						else
							firstResult = MatchResult.Fail;
					}
					else
					{
						firstResult = MatchResult.Fail;
					}
					// Returning here means SecondValue is never examined once FirstValue fails,
					// and the caller gets the failing result itself rather than a merged one.
					if (!firstResult.Success)
						return firstResult;
					// Combine folds this property's result into the running result, which started
					// above as a plain success.
					result = result.Combine(firstResult);
					IMatchResult secondResult;
					if (node.SecondValue.Kind == SecondValuePropMatcher.Kind)
					{
						if (node.SecondValue.Kind == 1)
							secondResult = SecondValuePropMatcher.Matcher.MatchCompound(node.SecondValue.Value1);
						else if (node.SecondValue.Kind == 2)
							secondResult = SecondValuePropMatcher.Matcher.MatchCompound(node.SecondValue.Value2);
						else
							secondResult = MatchResult.Fail;
					}
					else
					{
						secondResult = MatchResult.Fail;
					}
					if (!secondResult.Success)
						return secondResult;
					result = result.Combine(secondResult);
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Enumerates every joint match of FirstValue and then SecondValue. Each FirstValue
			/// result becomes the starting state passed to the SecondValue matcher, so whatever the
			/// first match recorded is visible when the second runs. A type mismatch or a
			/// FirstValue Kind mismatch yields nothing. As an iterator, none of this runs until the
			/// caller enumerates it.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current = currBs;
				if (compound is Db2FunctionalDependency)
				{
					Db2FunctionalDependency node = (Db2FunctionalDependency)compound;
					if (node.FirstValue.Kind == FirstValuePropMatcher.Kind)
					{
						IEnumerable<IMatchResult> firstResults;
						if (node.FirstValue.Kind == 1)
						{
							firstResults = FirstValuePropMatcher.Matcher.MultiMatchCompound(node.FirstValue.Value1, current, ctxt);
						}
						else if (node.FirstValue.Kind == 2)
						{
							firstResults = FirstValuePropMatcher.Matcher.MultiMatchCompound(node.FirstValue.Value2, current, ctxt);
						}
						else
						{
							// The Kinds agreed but are neither 1 nor 2, so the sequence ends with
							// no results.
							yield break;
						}

						foreach (var firstResult in firstResults)
						{
							current = firstResult;
							// SecondValue's Kind is checked inside the loop, after FirstValue has
							// produced a state. The check does not depend on firstResult, so on a
							// mismatch the break ends the whole enumeration.
							if (node.SecondValue.Kind == SecondValuePropMatcher.Kind)
							{
								IEnumerable<IMatchResult> secondResults;
								if (node.SecondValue.Kind == 1)
								{
									secondResults = SecondValuePropMatcher.Matcher.MultiMatchCompound(node.SecondValue.Value1, current, ctxt);
								}
								else if (node.SecondValue.Kind == 2)
								{
									secondResults = SecondValuePropMatcher.Matcher.MultiMatchCompound(node.SecondValue.Value2, current, ctxt);
								}
								else
								{
									// An unknown Kind also leaves the outer loop, so no further
									// FirstValue results are tried.
									break;
								}

								// Each SecondValue result already builds on the FirstValue state,
								// so it is yielded directly as the combined match.
								foreach (var secondResult in secondResults)
								{
									current = secondResult;
									yield return current;
								}
							}
							else
							{
								break;
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes text of the form (Db2FunctionalDependency _: ((@`_.FirstValue`
			/// :P1)&amp;(@`_.SecondValue` :P2))), where P1 and P2 are whatever the two property
			/// matchers append. The &amp; joins the property clauses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2FunctionalDependency _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.FirstValue` :");
				FirstValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SecondValue` :");
				SecondValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches Db2IgnoreZeroTrimNullsOption nodes by two atom properties, Keyword and Mode,
		/// each checked by a sub-matcher given to the constructor.
		/// </summary>
		public class Db2IgnoreZeroTrimNullsOptionMatcher : BaseTypeMatcher
		{
			private IMatcher KeywordPropMatcher;

			private IMatcher ModePropMatcher;

			public Db2IgnoreZeroTrimNullsOptionMatcher(IMatcher KeywordPropMatcher, IMatcher ModePropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.ModePropMatcher = ModePropMatcher;
			}

			/// <summary>
			/// Keyword is tested before Mode. If Keyword fails, Mode is never matched and the
			/// caller sees Keyword's failing result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2IgnoreZeroTrimNullsOption)
				{
					Db2IgnoreZeroTrimNullsOption node = (Db2IgnoreZeroTrimNullsOption)compound;
					IMatchResult result = new MatchResult(true);
					var propResult = KeywordPropMatcher.MatchAtom(node.Keyword);
					if (!propResult.Success)
						return propResult;
					result = result.Combine(propResult);
					propResult = ModePropMatcher.MatchAtom(node.Mode);
					if (!propResult.Success)
						return propResult;
					result = result.Combine(propResult);
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// The nested loops produce every combination of alternatives, with Mode matched from
			/// each Keyword state. If Keyword yields 2 states and Mode yields 3 from each, 6 states
			/// come out. An empty Keyword sequence yields none.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current = currBs;
				if (compound is Db2IgnoreZeroTrimNullsOption)
				{
					Db2IgnoreZeroTrimNullsOption node = (Db2IgnoreZeroTrimNullsOption)compound;
					foreach (var keywordResult in KeywordPropMatcher.MultiMatchAtom(node.Keyword, current, ctxt))
					{
						current = keywordResult;
						foreach (var modeResult in ModePropMatcher.MultiMatchAtom(node.Mode, current, ctxt))
						{
							current = modeResult;
							yield return current;
						}
					}
				}
			}

			/// <summary>
			/// For Keyword pattern K and Mode pattern M this appends (Db2IgnoreZeroTrimNullsOption
			/// _: ((@`_.Keyword` :K)&amp;(@`_.Mode` :M))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2IgnoreZeroTrimNullsOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Mode` :");
				ModePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Checks one property. Value is a compound, so it goes through MatchCompound and
		/// MultiMatchCompound rather than the atom calls.
		/// </summary>
		public class Db2ImportingOptionWithSeparatorMatcher : BaseTypeMatcher
		{
			private IMatcher ValuePropMatcher;

			public Db2ImportingOptionWithSeparatorMatcher(IMatcher ValuePropMatcher)
			{
				this.ValuePropMatcher = ValuePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2ImportingOptionWithSeparator)
				{
					Db2ImportingOptionWithSeparator node = (Db2ImportingOptionWithSeparator)compound;
					IMatchResult result = new MatchResult(true);
					var propResult = ValuePropMatcher.MatchCompound(node.Value);
					if (!propResult.Success)
						return propResult;
					result = result.Combine(propResult);
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Each Value result is passed out unchanged. A node of another type yields an empty
			/// sequence rather than a failure result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current = currBs;
				if (compound is Db2ImportingOptionWithSeparator)
				{
					Db2ImportingOptionWithSeparator node = (Db2ImportingOptionWithSeparator)compound;
					foreach (var valueResult in ValuePropMatcher.MultiMatchCompound(node.Value, current, ctxt))
					{
						current = valueResult;
						yield return current;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2ImportingOptionWithSeparator _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Items is a list of Db2Column, so it is checked by a sequence matcher that receives 0 and
		/// the whole list.
		/// </summary>
		public class Db2IncludeColumnsMatcher : BaseTypeMatcher
		{
			private ISeqMatcher<Db2Column> ItemsPropMatcher;

			public Db2IncludeColumnsMatcher(ISeqMatcher<Db2Column> ItemsPropMatcher)
			{
				this.ItemsPropMatcher = ItemsPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2IncludeColumns)
				{
					Db2IncludeColumns node = (Db2IncludeColumns)compound;
					IMatchResult result = new MatchResult(true);
					var propResult = ItemsPropMatcher.Match(0, node.Items);
					if (!propResult.Success)
						return propResult;
					result = result.Combine(propResult);
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current = currBs;
				if (compound is Db2IncludeColumns)
				{
					Db2IncludeColumns node = (Db2IncludeColumns)compound;
					// Every state the sequence matcher yields for Items is passed on as a complete
					// match of the node.
					foreach (var itemsResult in ItemsPropMatcher.MultiMatch(0, node.Items, current, ctxt))
					{
						current = itemsResult;
						yield return current;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2IncludeColumns _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Items` :");
				ItemsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Has the same shape as the ignore-zero matcher: Keyword and then Mode, both atoms, both
		/// required to succeed.
		/// </summary>
		public class Db2IncludeHeaderColumnNamesOptionMatcher : BaseTypeMatcher
		{
			private IMatcher KeywordPropMatcher;

			private IMatcher ModePropMatcher;

			public Db2IncludeHeaderColumnNamesOptionMatcher(IMatcher KeywordPropMatcher, IMatcher ModePropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.ModePropMatcher = ModePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2IncludeHeaderColumnNamesOption)
				{
					Db2IncludeHeaderColumnNamesOption node = (Db2IncludeHeaderColumnNamesOption)compound;
					IMatchResult result = new MatchResult(true);
					var propResult = KeywordPropMatcher.MatchAtom(node.Keyword);
					if (!propResult.Success)
						return propResult;
					result = result.Combine(propResult);
					propResult = ModePropMatcher.MatchAtom(node.Mode);
					if (!propResult.Success)
						return propResult;
					result = result.Combine(propResult);
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current = currBs;
				if (compound is Db2IncludeHeaderColumnNamesOption)
				{
					Db2IncludeHeaderColumnNamesOption node = (Db2IncludeHeaderColumnNamesOption)compound;
					// Mode is matched from each Keyword state, so the yielded states cover every
					// Keyword and Mode pairing the sub-matchers allow.
					foreach (var keywordResult in KeywordPropMatcher.MultiMatchAtom(node.Keyword, current, ctxt))
					{
						current = keywordResult;
						foreach (var modeResult in ModePropMatcher.MultiMatchAtom(node.Mode, current, ctxt))
						{
							current = modeResult;
							yield return current;
						}
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2IncludeHeaderColumnNamesOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Mode` :");
				ModePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Checks only the Mode atom of Db2IncludeHiddenOption nodes.
		/// </summary>
		public class Db2IncludeHiddenOptionMatcher : BaseTypeMatcher
		{
			private IMatcher ModePropMatcher;

			public Db2IncludeHiddenOptionMatcher(IMatcher ModePropMatcher)
			{
				this.ModePropMatcher = ModePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2IncludeHiddenOption)
				{
					Db2IncludeHiddenOption node = (Db2IncludeHiddenOption)compound;
					IMatchResult result = new MatchResult(true);
					var propResult = ModePropMatcher.MatchAtom(node.Mode);
					if (!propResult.Success)
						return propResult;
					result = result.Combine(propResult);
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current = currBs;
				if (compound is Db2IncludeHiddenOption)
				{
					Db2IncludeHiddenOption node = (Db2IncludeHiddenOption)compound;
					// A Mode matcher that yields nothing makes the whole enumeration empty.
					foreach (var modeResult in ModePropMatcher.MultiMatchAtom(node.Mode, current, ctxt))
					{
						current = modeResult;
						yield return current;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2IncludeHiddenOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Mode` :");
				ModePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// This node type has no properties checked here, so the type test is the whole match.
		/// </summary>
		public class Db2IncludeLongVarColumnsMatcher : BaseTypeMatcher
		{
			public Db2IncludeLongVarColumnsMatcher()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2IncludeLongVarColumns)
				{
					IMatchResult result = new MatchResult(true);
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current = currBs;
				if (compound is Db2IncludeLongVarColumns)
				{
					// Yields the incoming state unchanged, exactly once, because nothing new is
					// matched.
					yield return current;
				}
			}

			/// <summary>
			/// With no properties, the pattern is just (Db2IncludeLongVarColumns _).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2IncludeLongVarColumns _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Like the long-var matcher, this matches on node type alone and yields the incoming state
		/// once.
		/// </summary>
		public class Db2InputSequenceMatcher : BaseTypeMatcher
		{
			public Db2InputSequenceMatcher()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2InputSequence)
				{
					IMatchResult result = new MatchResult(true);
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current = currBs;
				if (compound is Db2InputSequence)
				{
					yield return current;
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2InputSequence _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches four properties in the order Lateral, ContinueHandler, DerivedTable, Options.
		/// The first two are optional and use OptionMatcher, whose Specified flag says whether the
		/// pattern expects a value.
		/// </summary>
		public class Db2LateralTableFactorMatcher : BaseTypeMatcher
		{
			private OptionMatcher LateralPropMatcher;

			private OptionMatcher ContinueHandlerPropMatcher;

			private IMatcher DerivedTablePropMatcher;

			private ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;

			public Db2LateralTableFactorMatcher(OptionMatcher LateralPropMatcher, OptionMatcher ContinueHandlerPropMatcher, IMatcher DerivedTablePropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
			{
				this.LateralPropMatcher = LateralPropMatcher;
				this.ContinueHandlerPropMatcher = ContinueHandlerPropMatcher;
				this.DerivedTablePropMatcher = DerivedTablePropMatcher;
				this.OptionsPropMatcher = OptionsPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2LateralTableFactor)
				{
					Db2LateralTableFactor node = (Db2LateralTableFactor)compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult propResult;
					// Presence must agree. If the value is present and the matcher is Specified,
					// the value is matched; if both are absent, the result is success; if only one
					// is present, the match fails. For example, a node without Lateral fails
					// against a pattern that specifies Lateral.
					if (node.Lateral.HasValue && LateralPropMatcher.Specified)
						propResult = LateralPropMatcher.Matcher.MatchAtom(node.Lateral.Value);
					else if (!node.Lateral.HasValue && !LateralPropMatcher.Specified)
						propResult = new MatchResult(true);
					else
						propResult = MatchResult.Fail;
					if (!propResult.Success)
						return propResult;
					result = result.Combine(propResult);
					// ContinueHandler follows the same presence rule, but it is a compound, so
					// MatchCompound is used where Lateral uses MatchAtom.
					if (node.ContinueHandler.HasValue && ContinueHandlerPropMatcher.Specified)
						propResult = ContinueHandlerPropMatcher.Matcher.MatchCompound(node.ContinueHandler.Value);
					else if (!node.ContinueHandler.HasValue && !ContinueHandlerPropMatcher.Specified)
						propResult = new MatchResult(true);
					else
						propResult = MatchResult.Fail;
					if (!propResult.Success)
						return propResult;
					result = result.Combine(propResult);
					propResult = DerivedTablePropMatcher.MatchCompound(node.DerivedTable);
					if (!propResult.Success)
						return propResult;
					result = result.Combine(propResult);
					// Options is a sequence, so it goes through the sequence matcher with 0 and
					// the whole list, like Items in the include-columns matcher.
					propResult = OptionsPropMatcher.Match(0, node.Options);
					if (!propResult.Success)
						return propResult;
					result = result.Combine(propResult);
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult current = currBs;
				if (compound is Db2LateralTableFactor)
				{
					Db2LateralTableFactor node = (Db2LateralTableFactor)compound;
					IEnumerable<IMatchResult> lateralResults;
					// When the property is absent on both sides, SingleElementSequence(current)
					// stands in as one success that passes the state on unchanged, which keeps the
					// loop nesting uniform. A presence mismatch ends the sequence with no results.
					if (node.Lateral.HasValue && LateralPropMatcher.Specified)
						lateralResults = LateralPropMatcher.Matcher.MultiMatchAtom(node.Lateral.Value, current, ctxt);
					else if (!node.Lateral.HasValue && !LateralPropMatcher.Specified)
						lateralResults = MatchResult.SingleElementSequence(current);
					else
						yield break;
					foreach (var lateralResult in lateralResults)
					{
						current = lateralResult;
						IEnumerable<IMatchResult> continueHandlerResults;
						// A ContinueHandler presence mismatch breaks out of the Lateral loop and
						// ends the enumeration, since the condition does not depend on
						// lateralResult.
						if (node.ContinueHandler.HasValue && ContinueHandlerPropMatcher.Specified)
							continueHandlerResults = ContinueHandlerPropMatcher.Matcher.MultiMatchCompound(node.ContinueHandler.Value, current, ctxt);
						else if (!node.ContinueHandler.HasValue && !ContinueHandlerPropMatcher.Specified)
							continueHandlerResults = MatchResult.SingleElementSequence(current);
						else
							break;
						foreach (var continueHandlerResult in continueHandlerResults)
						{
							current = continueHandlerResult;
							// Each deeper loop starts from the state produced by the loop around
							// it, so every yielded state reflects all four properties in order.
							foreach (var derivedTableResult in DerivedTablePropMatcher.MultiMatchCompound(node.DerivedTable, current, ctxt))
							{
								current = derivedTableResult;
								foreach (var optionsResult in OptionsPropMatcher.MultiMatch(0, node.Options, current, ctxt))
								{
									current = optionsResult;
									yield return current;
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// The two OptionMatcher fields write their own text for the Lateral and
			/// ContinueHandler clauses. The four clauses are joined with &amp; in the same order
			/// Match checks them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2LateralTableFactor _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Lateral` :");
				LateralPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ContinueHandler` :");
				ContinueHandlerPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.DerivedTable` :");
				DerivedTablePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Options` :");
				OptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class Db2LfInStringOptionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// This is the only sub-matcher; it is used for the Mode atom.
			/// </summary>
			private IMatcher ModePropMatcher;

			public Db2LfInStringOptionMatcher(IMatcher ModePropMatcher)
			{
				this.ModePropMatcher = ModePropMatcher;
			}

			/// <summary>
			/// Checks the type, then the Mode atom. A failed Mode check returns its result as is,
			/// and a success is combined into a fresh success result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2LfInStringOption)
				{
					Db2LfInStringOption node = (Db2LfInStringOption)compound;
					IMatchResult result = new MatchResult(true);
					var propResult = ModePropMatcher.MatchAtom(node.Mode);
					if (!propResult.Success)
						return propResult;
					result = result.Combine(propResult);
					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
		}
	}
}
