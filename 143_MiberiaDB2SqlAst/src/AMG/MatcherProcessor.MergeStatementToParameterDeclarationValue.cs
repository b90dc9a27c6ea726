/*
 * Matchers that test DB2 syntax tree nodes against patterns, one class per node type, each
 * checking the node's runtime type first and then its properties in a fixed order. Match returns a
 * single result: it stops at the first property that fails and otherwise folds every property
 * result together with Combine. MultiMatchCompound passes the incoming binding result through each
 * property matcher in turn, so a later property starts from the bindings an earlier one produced,
 * and it yields every combination the nested matchers allow. GenerateMatchinePattern writes the
 * same structure as pattern text, the node type followed by its property clauses joined with
 * ampersands. An optional property matches only when the node's value presence agrees with the
 * option matcher's Specified flag.
 */
namespace Miberia.DB2.Sql.Ast.AMG
{
    using Zenletia.Common.Tools.Matching;
    using Zenletia.Common.AST;
    using System.Text;
    using Miberia.AnsiSql.AST;

    public abstract partial class MatcherProcessor:BaseMatcherProcessor
    {
		public partial class Db2MergeStatementMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Writes the merge statement pattern with eight property clauses, Into through
			/// IsolationLevel, each wrapped in its own parentheses and joined by ampersands; every
			/// clause delegates to that property's matcher to write its sub-pattern after the
			/// colon.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2MergeStatement _");
				// Opens the property list; it is closed by the next-to-last append below, and the
				// very last append closes the type clause opened first.
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Into` :");
				this.IntoPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Target` :");
				this.TargetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.AsCorrelationName` :");
				this.AsCorrelationNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.MergeUsing` :");
				this.MergeUsingPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SearchCondition` :");
				this.SearchConditionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.MergeOperation` :");
				this.MergeOperationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ElseIgnore` :");
				this.ElseIgnorePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.IsolationLevel` :");
				this.IsolationLevelPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a merge update specification by its optional PeriodClause and then its
		/// SetClauseList, and all three methods keep that same property order.
		/// </summary>
		public class Db2MergeUpdateSpecificationMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Its Specified flag has to agree with whether the node carries a period clause,
			/// otherwise the node cannot match.
			/// </summary>
			OptionMatcher PeriodClausePropMatcher;

			/// <summary>
			/// Applied to the whole SetClauseList, always starting at index 0.
			/// </summary>
			ISeqMatcher<SqlExpr> SetClauseListPropMatcher;

			public Db2MergeUpdateSpecificationMatcher(OptionMatcher PeriodClausePropMatcher, ISeqMatcher<SqlExpr> SetClauseListPropMatcher)
			{
				this.PeriodClausePropMatcher = PeriodClausePropMatcher;
				this.SetClauseListPropMatcher = SetClauseListPropMatcher;
			}

			/// <summary>
			/// Returns Fail for any other node type, the first failing property result as it is, or
			/// a success result combined from both property results.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is Db2MergeUpdateSpecification)
				{
					IMatchResult PeriodClausePropResult;
					Db2MergeUpdateSpecification node = (Db2MergeUpdateSpecification)compound;
					result = new MatchResult(true);
					// Three cases: value present and matcher Specified matches the value itself;
					// value absent and matcher not Specified succeeds; any disagreement fails, so
					// a node with a period clause fails against an unspecified option and a node
					// without one fails against a specified option.
					if (node.PeriodClause.HasValue && this.PeriodClausePropMatcher.Specified)
					{
						PeriodClausePropResult = this.PeriodClausePropMatcher.Matcher.MatchCompound(node.PeriodClause.Value);
					}
					else if (!node.PeriodClause.HasValue && !this.PeriodClausePropMatcher.Specified)
					{
						PeriodClausePropResult = new MatchResult(true);
					}
					else
					{
						PeriodClausePropResult = MatchResult.Fail;
					}
					// The failing result is returned unchanged instead of being combined, so the
					// caller sees exactly what the property matcher reported.
					if (!PeriodClausePropResult.Success)
					{
						return PeriodClausePropResult;
					}
					result = result.Combine(PeriodClausePropResult);
					// The same variable now holds the SetClauseList result, and it is reached only
					// after the period clause check has succeeded.
					PeriodClausePropResult = this.SetClauseListPropMatcher.Match(0, node.SetClauseList);
					if (!PeriodClausePropResult.Success)
					{
						return PeriodClausePropResult;
					}
					result = result.Combine(PeriodClausePropResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			/// <summary>
			/// Yields no results when the node is of another type; otherwise yields every binding
			/// that satisfies both properties, in order.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				if (compound is Db2MergeUpdateSpecification)
				{
					Db2MergeUpdateSpecification node = (Db2MergeUpdateSpecification)compound;
					IMatchResult nexts;
					Zenletia.Common.AST.Option<Db2ForPeriodClause> periodClause = node.PeriodClause;
					System.Collections.Generic.IEnumerable<IMatchResult> PeriodClausePropResult;
					// Present and Specified: the period clause value is matched against the
					// incoming bindings, which may give several results.
					if (periodClause.HasValue && this.PeriodClausePropMatcher.Specified)
					{
						Zenletia.Common.AST.Option<Db2ForPeriodClause> presentPeriodClause = node.PeriodClause;
						PeriodClausePropResult = this.PeriodClausePropMatcher.Matcher.MultiMatchCompound(presentPeriodClause.Value, currBs, ctxt);
					}
					else
					{
						Zenletia.Common.AST.Option<Db2ForPeriodClause> absentPeriodClause = node.PeriodClause;
						if (!absentPeriodClause.HasValue && !this.PeriodClausePropMatcher.Specified)
						{
							// Absent and unspecified: the incoming bindings pass through as one
							// result, so the set clause list is still matched.
							PeriodClausePropResult = MatchResult.SingleElementSequence(currBs);
						}
						else
						{
							// Presence and Specified disagree, so the sequence ends empty, the
							// multi-match counterpart of Fail in Match.
							yield break;
						}
					}
					// The enumerators are driven by hand inside try/finally, so both are disposed
					// even when the consumer stops enumerating early; the inner one is disposed at
					// the end of each outer step.
					System.Collections.Generic.IEnumerator<IMatchResult> PeriodClausePropResultEnum = PeriodClausePropResult.GetEnumerator();
					try
					{
						while (PeriodClausePropResultEnum.MoveNext())
						{
							nexts = PeriodClausePropResultEnum.Current;
							// Each period clause result becomes the starting binding for the set
							// clause list; if the period clause gives 2 results and the list gives
							// 3 for each, 6 results are yielded.
							System.Collections.Generic.IEnumerator<IMatchResult> SetClauseListPropResultEnum = this.SetClauseListPropMatcher.MultiMatch(0, node.SetClauseList, nexts, ctxt).GetEnumerator();
							try
							{
								while (SetClauseListPropResultEnum.MoveNext())
								{
									nexts = SetClauseListPropResultEnum.Current;
									yield return nexts;
								}
							}
							finally
							{
								if (SetClauseListPropResultEnum != null)
								{
									SetClauseListPropResultEnum.Dispose();
								}
							}
						}
					}
					finally
					{
						if (PeriodClausePropResultEnum != null)
						{
							PeriodClausePropResultEnum.Dispose();
						}
					}
				}
			}

			/// <summary>
			/// Writes the pattern with the PeriodClause clause before the SetClauseList clause,
			/// matching the order used while matching.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2MergeUpdateSpecification _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.PeriodClause` :");
				this.PeriodClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SetClauseList` :");
				this.SetClauseListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a meridian delimiter option node by its single Value property.
		/// </summary>
		public class Db2MeridianDelimOptionMatcher: BaseTypeMatcher
		{
			IMatcher ValuePropMatcher;

			public Db2MeridianDelimOptionMatcher(IMatcher ValuePropMatcher)
			{
				this.ValuePropMatcher = ValuePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is Db2MeridianDelimOption)
				{
					IMatchResult ValuePropResult;
					Db2MeridianDelimOption node = (Db2MeridianDelimOption)compound;
					result = new MatchResult(true);
					// Value goes through MatchCompound, unlike the Mode and Keyword properties
					// further down, which go through MatchAtom.
					ValuePropResult = this.ValuePropMatcher.MatchCompound(node.Value);
					if (!ValuePropResult.Success)
					{
						return ValuePropResult;
					}
					result = result.Combine(ValuePropResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// Starts from the caller's bindings, so every result yielded below extends currBs.
				IMatchResult nexts = currBs;
				if (compound is Db2MeridianDelimOption)
				{
					Db2MeridianDelimOption node = (Db2MeridianDelimOption)compound;
					// Each result of the Value matcher is yielded unchanged; a node of another
					// type yields nothing.
					System.Collections.Generic.IEnumerator<IMatchResult> ValuePropResultEnum = this.ValuePropMatcher.MultiMatchCompound(node.Value, nexts, ctxt).GetEnumerator();
					try
					{
						while (ValuePropResultEnum.MoveNext())
						{
							nexts = ValuePropResultEnum.Current;
							yield return nexts;
						}
					}
					finally
					{
						if (ValuePropResultEnum != null)
						{
							ValuePropResultEnum.Dispose();
						}
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2MeridianDelimOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Value` :");
				this.ValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a nested table expression by its Query, then by its Options sequence.
		/// </summary>
		public class Db2NestedTableExpressionMatcher: BaseTypeMatcher
		{
			IMatcher QueryPropMatcher;

			ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;

			public Db2NestedTableExpressionMatcher(IMatcher QueryPropMatcher, ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
			{
				this.QueryPropMatcher = QueryPropMatcher;
				this.OptionsPropMatcher = OptionsPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is Db2NestedTableExpression)
				{
					IMatchResult QueryPropResult;
					Db2NestedTableExpression node = (Db2NestedTableExpression)compound;
					result = new MatchResult(true);
					// Options is checked only if Query has already matched.
					QueryPropResult = this.QueryPropMatcher.MatchCompound(node.Query);
					if (!QueryPropResult.Success)
					{
						return QueryPropResult;
					}
					result = result.Combine(QueryPropResult);
					// The Query result variable is reused for the Options result; the options
					// sequence is matched from index 0.
					QueryPropResult = this.OptionsPropMatcher.Match(0, node.Options);
					if (!QueryPropResult.Success)
					{
						return QueryPropResult;
					}
					result = result.Combine(QueryPropResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult nexts = currBs;
				if (compound is Db2NestedTableExpression)
				{
					Db2NestedTableExpression node = (Db2NestedTableExpression)compound;
					System.Collections.Generic.IEnumerator<IMatchResult> QueryPropResultEnum = this.QueryPropMatcher.MultiMatchCompound(node.Query, nexts, ctxt).GetEnumerator();
					try
					{
						while (QueryPropResultEnum.MoveNext())
						{
							nexts = QueryPropResultEnum.Current;
							// For each Query binding the options sequence is matched afresh from
							// index 0, starting from that binding, so one Query result can lead to
							// several yielded results.
							System.Collections.Generic.IEnumerator<IMatchResult> OptionsPropResultEnum = this.OptionsPropMatcher.MultiMatch(0, node.Options, nexts, ctxt).GetEnumerator();
							try
							{
								while (OptionsPropResultEnum.MoveNext())
								{
									nexts = OptionsPropResultEnum.Current;
									yield return nexts;
								}
							}
							finally
							{
								if (OptionsPropResultEnum != null)
								{
									OptionsPropResultEnum.Dispose();
								}
							}
						}
					}
					finally
					{
						if (QueryPropResultEnum != null)
						{
							QueryPropResultEnum.Dispose();
						}
					}
				}
			}

			/// <summary>
			/// Writes the Query clause and then the Options clause, joined by an ampersand.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2NestedTableExpression _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Query` :");
				this.QueryPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Options` :");
				this.OptionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a no-log option node by its Mode property.
		/// </summary>
		public class Db2NoLogOptionMatcher: BaseTypeMatcher
		{
			IMatcher ModePropMatcher;

			public Db2NoLogOptionMatcher(IMatcher ModePropMatcher)
			{
				this.ModePropMatcher = ModePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is Db2NoLogOption)
				{
					IMatchResult ModePropResult;
					Db2NoLogOption node = (Db2NoLogOption)compound;
					result = new MatchResult(true);
					// Mode is matched as an atom rather than as a compound node.
					ModePropResult = this.ModePropMatcher.MatchAtom(node.Mode);
					if (!ModePropResult.Success)
					{
						return ModePropResult;
					}
					result = result.Combine(ModePropResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult nexts = currBs;
				if (compound is Db2NoLogOption)
				{
					Db2NoLogOption node = (Db2NoLogOption)compound;
					// Atom multi-matching on Mode, starting from the caller's bindings; every
					// result is yielded unchanged.
					System.Collections.Generic.IEnumerator<IMatchResult> ModePropResultEnum = this.ModePropMatcher.MultiMatchAtom(node.Mode, nexts, ctxt).GetEnumerator();
					try
					{
						while (ModePropResultEnum.MoveNext())
						{
							nexts = ModePropResultEnum.Current;
							yield return nexts;
						}
					}
					finally
					{
						if (ModePropResultEnum != null)
						{
							ModePropResultEnum.Dispose();
						}
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2NoLogOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Mode` :");
				this.ModePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a node that has no properties, so its type alone decides.
		/// </summary>
		public class Db2NoWaitMatcher: BaseTypeMatcher
		{
			public Db2NoWaitMatcher()
			{
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is Db2NoWait)
				{
					// Any Db2NoWait instance succeeds with a plain success result and nothing
					// combined into it.
					result = new MatchResult(true);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult nexts = currBs;
				if (compound is Db2NoWait)
				{
					// Yields the incoming bindings unchanged exactly once, adding no bindings of
					// its own; any other type yields nothing.
					yield return nexts;
				}
			}

			/// <summary>
			/// With no properties the pattern has no property list, giving just "(Db2NoWait _)".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2NoWait _");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a node with two compound properties, Init and then End_.
		/// </summary>
		public class Db2NToNArgumentMatcher: BaseTypeMatcher
		{
			IMatcher InitPropMatcher;

			IMatcher End_PropMatcher;

			public Db2NToNArgumentMatcher(IMatcher InitPropMatcher, IMatcher End_PropMatcher)
			{
				this.InitPropMatcher = InitPropMatcher;
				this.End_PropMatcher = End_PropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is Db2NToNArgument)
				{
					IMatchResult InitPropResult;
					Db2NToNArgument node = (Db2NToNArgument)compound;
					result = new MatchResult(true);
					InitPropResult = this.InitPropMatcher.MatchCompound(node.Init);
					if (!InitPropResult.Success)
					{
						return InitPropResult;
					}
					result = result.Combine(InitPropResult);
					// End_ is tried only after Init succeeded, and the variable named for Init now
					// holds the End_ result.
					InitPropResult = this.End_PropMatcher.MatchCompound(node.End_);
					if (!InitPropResult.Success)
					{
						return InitPropResult;
					}
					result = result.Combine(InitPropResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult nexts = currBs;
				if (compound is Db2NToNArgument)
				{
					Db2NToNArgument node = (Db2NToNArgument)compound;
					System.Collections.Generic.IEnumerator<IMatchResult> InitPropResultEnum = this.InitPropMatcher.MultiMatchCompound(node.Init, nexts, ctxt).GetEnumerator();
					try
					{
						while (InitPropResultEnum.MoveNext())
						{
							nexts = InitPropResultEnum.Current;
							// Every Init binding is extended by matching End_; if Init yields 2
							// results and End_ yields 1 for each, 2 results come out.
							System.Collections.Generic.IEnumerator<IMatchResult> End_PropResultEnum = this.End_PropMatcher.MultiMatchCompound(node.End_, nexts, ctxt).GetEnumerator();
							try
							{
								while (End_PropResultEnum.MoveNext())
								{
									nexts = End_PropResultEnum.Current;
									yield return nexts;
								}
							}
							finally
							{
								if (End_PropResultEnum != null)
								{
									End_PropResultEnum.Dispose();
								}
							}
						}
					}
					finally
					{
						if (InitPropResultEnum != null)
						{
							InitPropResultEnum.Dispose();
						}
					}
				}
			}

			/// <summary>
			/// With sub-patterns X and Y this writes "(Db2NToNArgument _: ((@`_.Init`
			/// :X)&amp;(@`_.End_` :Y)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2NToNArgument _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Init` :");
				this.InitPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.End_` :");
				this.End_PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches a null value option node by its Keyword property.
		/// </summary>
		public class Db2NullValueOptionMatcher: BaseTypeMatcher
		{
			IMatcher KeywordPropMatcher;

			public Db2NullValueOptionMatcher(IMatcher KeywordPropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is Db2NullValueOption)
				{
					IMatchResult KeywordPropResult;
					Db2NullValueOption node = (Db2NullValueOption)compound;
					result = new MatchResult(true);
					// Keyword is matched as an atom, in the same way as Mode in the no-log option
					// matcher.
					KeywordPropResult = this.KeywordPropMatcher.MatchAtom(node.Keyword);
					if (!KeywordPropResult.Success)
					{
						return KeywordPropResult;
					}
					result = result.Combine(KeywordPropResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult nexts = currBs;
				if (compound is Db2NullValueOption)
				{
					Db2NullValueOption node = (Db2NullValueOption)compound;
					// Each binding from the Keyword atom match is yielded unchanged; a node of
					// another type yields nothing.
					System.Collections.Generic.IEnumerator<IMatchResult> KeywordPropResultEnum = this.KeywordPropMatcher.MultiMatchAtom(node.Keyword, nexts, ctxt).GetEnumerator();
					try
					{
						while (KeywordPropResultEnum.MoveNext())
						{
							nexts = KeywordPropResultEnum.Current;
							yield return nexts;
						}
					}
					finally
					{
						if (KeywordPropResultEnum != null)
						{
							KeywordPropResultEnum.Dispose();
						}
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2NullValueOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				this.KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an ORDER OF table designator node by its TableDesignator property.
		/// </summary>
		public class Db2OrderOfTableDesignatorMatcher: BaseTypeMatcher
		{
			IMatcher TableDesignatorPropMatcher;

			public Db2OrderOfTableDesignatorMatcher(IMatcher TableDesignatorPropMatcher)
			{
				this.TableDesignatorPropMatcher = TableDesignatorPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is Db2OrderOfTableDesignator)
				{
					IMatchResult TableDesignatorPropResult;
					Db2OrderOfTableDesignator node = (Db2OrderOfTableDesignator)compound;
					result = new MatchResult(true);
					// TableDesignator is matched as a compound node, and its result decides the
					// whole match.
					TableDesignatorPropResult = this.TableDesignatorPropMatcher.MatchCompound(node.TableDesignator);
					if (!TableDesignatorPropResult.Success)
					{
						return TableDesignatorPropResult;
					}
					result = result.Combine(TableDesignatorPropResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}

			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult nexts = currBs;
				if (compound is Db2OrderOfTableDesignator)
				{
					Db2OrderOfTableDesignator node = (Db2OrderOfTableDesignator)compound;
					// Every binding from the TableDesignator matcher is yielded unchanged,
					// starting from the caller's bindings.
					System.Collections.Generic.IEnumerator<IMatchResult> TableDesignatorPropResultEnum = this.TableDesignatorPropMatcher.MultiMatchCompound(node.TableDesignator, nexts, ctxt).GetEnumerator();
					try
					{
						while (TableDesignatorPropResultEnum.MoveNext())
						{
							nexts = TableDesignatorPropResultEnum.Current;
							yield return nexts;
						}
					}
					finally
					{
						if (TableDesignatorPropResultEnum != null)
						{
							TableDesignatorPropResultEnum.Dispose();
						}
					}
				}
			}

			/// <summary>
			/// Writes a single property clause for TableDesignator inside the type clause.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2OrderOfTableDesignator _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TableDesignator` :");
				this.TableDesignatorPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class Db2ParameterDeclarationValueMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// ParameterMode, Name and DefaultClause are optional properties held as option
			/// matchers, while ColumnType is held as a plain matcher.
			/// </summary>
			OptionMatcher ParameterModePropMatcher;

			OptionMatcher NamePropMatcher;

			IMatcher ColumnTypePropMatcher;

			OptionMatcher DefaultClausePropMatcher;

			/// <summary>
			/// Stores the four property matchers in the order ParameterMode, Name, ColumnType,
			/// DefaultClause.
			/// </summary>
			public Db2ParameterDeclarationValueMatcher(OptionMatcher ParameterModePropMatcher, OptionMatcher NamePropMatcher, IMatcher ColumnTypePropMatcher, OptionMatcher DefaultClausePropMatcher)
			{
				this.ParameterModePropMatcher = ParameterModePropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.ColumnTypePropMatcher = ColumnTypePropMatcher;
				this.DefaultClausePropMatcher = DefaultClausePropMatcher;
			}
		}
	}
}
