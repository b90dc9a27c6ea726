/*
 * Matches Oracle SQL syntax-tree nodes, such as CONNECT BY, nested queries, ON/USING conditions,
 * ORDER BY and OVER analytic clauses, against structural patterns, with one matcher class per node
 * type. Each matcher holds one sub-matcher per node property, passed in through its constructor,
 * and exposes three operations. Match returns a single result by testing the properties in a fixed
 * order and stopping at the first failure. MultiMatchCompound lazily yields every possible result
 * by passing the running result into each property's sub-matcher in turn, and
 * GenerateMatchinePattern writes the pattern out as text. Optional properties go through an
 * OptionMatcher whose Specified flag must agree with whether the node actually has a value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{
		public partial class OraConnectByMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			/// <summary>
			/// Returns Fail for any node that is not an OraConnectBy. Otherwise it matches Nocycle
			/// and then Condition, and stops at the first failure by returning that failed result
			/// rather than the accumulated one. So Condition is never examined when Nocycle already
			/// fails.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is Miberia.Ora.Sql.Ast.OraConnectBy)
				{
					Miberia.Ora.Sql.Ast.OraConnectBy c = ((Miberia.Ora.Sql.Ast.OraConnectBy)(compound));
					// The accumulator starts as an empty success, so that Combine can fold each
					// property's result into it one at a time.
					Zenletia.Common.Tools.Matching.IMatchResult b = new Zenletia.Common.Tools.Matching.MatchResult(true);
					Zenletia.Common.Tools.Matching.IMatchResult r;
					// Nocycle is an optional atom. When the node has a value and the pattern
					// specifies one, MatchAtom compares them. When both sides leave it out, the
					// step is a trivial success. Any mismatch fails, for example a node with
					// Nocycle set checked against a pattern that leaves it unspecified.
					if ((c.Nocycle.HasValue && NocyclePropMatcher.Specified))
					{
						r = NocyclePropMatcher.Matcher.MatchAtom(c.Nocycle.Value);
					}
					else
					{
						// This is only reached when at least one side is missing, so it succeeds
						// only when both are missing.
						if ((!c.Nocycle.HasValue && !NocyclePropMatcher.Specified))
						{
							r = new Zenletia.Common.Tools.Matching.MatchResult(true);
						}
						else
						{
							r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
					}
					if (r.Success)
					{
						b = b.Combine(r);
					}
					else
					{
						return r;
					}
					// Condition is a required compound, so it is matched directly with no presence
					// check.
					if ((r = ConditionPropMatcher.MatchCompound(c.Condition)).Success)
					{
						b = b.Combine(r);
					}
					else
					{
						return r;
					}
					return b;
				}
				else
				{
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}

			/// <summary>
			/// Yields every result of matching the node, each one extending currBs. A node of
			/// another type yields an empty sequence, which is how failure looks in multi-match
			/// form. The nested loops feed each Nocycle result in as the starting result for
			/// Condition, so the output covers every Condition alternative for every Nocycle
			/// alternative, in that order.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				Zenletia.Common.Tools.Matching.IMatchResult b = currBs;
				if (compound is Miberia.Ora.Sql.Ast.OraConnectBy)
				{
					Miberia.Ora.Sql.Ast.OraConnectBy c = ((Miberia.Ora.Sql.Ast.OraConnectBy)(compound));
					System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> f2;
					if ((c.Nocycle.HasValue && NocyclePropMatcher.Specified))
					{
						f2 = NocyclePropMatcher.Matcher.MultiMatchAtom(c.Nocycle.Value, b, ctxt);
					}
					else
					{
						// This is the same presence test as in Match, written as "neither present
						// nor specified". A one-element sequence holding the incoming result makes
						// the loop below run exactly once with b unchanged.
						if (((c.Nocycle.HasValue || NocyclePropMatcher.Specified) == false))
						{
							f2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(b);
						}
						else
						{
							// A presence mismatch ends the enumeration with no results.
							yield break;
						}
					}
					foreach (Zenletia.Common.Tools.Matching.IMatchResult r in f2)
					{
						// b carries the result of the Nocycle step into the Condition matcher as
						// its starting point.
						b = r;
						foreach (Zenletia.Common.Tools.Matching.IMatchResult r2 in ConditionPropMatcher.MultiMatchCompound(c.Condition, b, ctxt))
						{
							b = r2;
							yield return b;
						}
					}
				}
			}

			/// <summary>
			/// Appends a pattern of the form (OraConnectBy _: ((@`_.Nocycle`
			/// :…)&amp;(@`_.Condition` :…))), letting each sub-matcher write its own part. Property
			/// sections are joined with &amp; and wrapped in parentheses that must stay balanced if
			/// a property is added.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraConnectBy _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Nocycle` :");
				NocyclePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Condition` :");
				ConditionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches OraNestedQuery nodes on four properties: a required Select compound, followed by
		/// the optional OrderBy, ResultOffset and FetchFirstClause compounds, each with its own
		/// presence check.
		/// </summary>
		public class OraNestedQueryMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			/// <summary>
			/// This is the required sub-matcher. Unlike the three OptionMatcher fields it has no
			/// Specified flag, so Select is matched on every call.
			/// </summary>
			private Zenletia.Common.Tools.Matching.IMatcher SelectPropMatcher;

			private Zenletia.Common.Tools.Matching.OptionMatcher OrderByPropMatcher;

			private Zenletia.Common.Tools.Matching.OptionMatcher ResultOffsetPropMatcher;

			private Zenletia.Common.Tools.Matching.OptionMatcher FetchFirstClausePropMatcher;

			/// <summary>
			/// Stores the four sub-matchers as given, without checking them.
			/// </summary>
			public OraNestedQueryMatcher(Zenletia.Common.Tools.Matching.IMatcher SelectPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OrderByPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher ResultOffsetPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher FetchFirstClausePropMatcher)
			{
				this.SelectPropMatcher = SelectPropMatcher;
				this.OrderByPropMatcher = OrderByPropMatcher;
				this.ResultOffsetPropMatcher = ResultOffsetPropMatcher;
				this.FetchFirstClausePropMatcher = FetchFirstClausePropMatcher;
			}

			/// <summary>
			/// Tests the properties in the order Select, OrderBy, ResultOffset, FetchFirstClause
			/// and returns the first failed result. Example: a query whose Select matches but which
			/// has no ORDER BY, checked against a pattern whose OrderBy is Specified, takes the
			/// Fail branch at OrderBy. It returns before ResultOffset is ever looked at.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is Miberia.Ora.Sql.Ast.OraNestedQuery)
				{
					Miberia.Ora.Sql.Ast.OraNestedQuery c = ((Miberia.Ora.Sql.Ast.OraNestedQuery)(compound));
					Zenletia.Common.Tools.Matching.IMatchResult b = new Zenletia.Common.Tools.Matching.MatchResult(true);
					Zenletia.Common.Tools.Matching.IMatchResult r;
					if ((r = SelectPropMatcher.MatchCompound(c.Select)).Success)
					{
						b = b.Combine(r);
					}
					else
					{
						return r;
					}
					// Same presence rule as the other optional properties. The value here is a
					// compound, so MatchCompound is used rather than MatchAtom.
					if ((c.OrderBy.HasValue && OrderByPropMatcher.Specified))
					{
						r = OrderByPropMatcher.Matcher.MatchCompound(c.OrderBy.Value);
					}
					else
					{
						if ((c.OrderBy.HasValue == false && OrderByPropMatcher.Specified == false))
						{
							r = new Zenletia.Common.Tools.Matching.MatchResult(true);
						}
						else
						{
							r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
					}
					if (r.Success)
					{
						b = b.Combine(r);
					}
					else
					{
						return r;
					}
					// ResultOffset follows the same presence rule and runs only after OrderBy has
					// succeeded.
					if ((c.ResultOffset.HasValue && ResultOffsetPropMatcher.Specified))
					{
						r = ResultOffsetPropMatcher.Matcher.MatchCompound(c.ResultOffset.Value);
					}
					else
					{
						if ((c.ResultOffset.HasValue == false && ResultOffsetPropMatcher.Specified == false))
						{
							r = new Zenletia.Common.Tools.Matching.MatchResult(true);
						}
						else
						{
							r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
					}
					if (r.Success)
					{
						b = b.Combine(r);
					}
					else
					{
						return r;
					}
					// FetchFirstClause is the last check. If it passes, b holds the combined
					// results of all four properties.
					if ((c.FetchFirstClause.HasValue && FetchFirstClausePropMatcher.Specified))
					{
						r = FetchFirstClausePropMatcher.Matcher.MatchCompound(c.FetchFirstClause.Value);
					}
					else
					{
						if ((c.FetchFirstClause.HasValue == false && FetchFirstClausePropMatcher.Specified == false))
						{
							r = new Zenletia.Common.Tools.Matching.MatchResult(true);
						}
						else
						{
							r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
					}
					if (r.Success)
					{
						b = b.Combine(r);
					}
					else
					{
						return r;
					}
					return b;
				}
				else
				{
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}

			/// <summary>
			/// Uses four nested loops, one per property, each starting from the result produced by
			/// the loop outside it. Every yielded result has therefore passed through all four
			/// sub-matchers.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				Zenletia.Common.Tools.Matching.IMatchResult b = currBs;
				if (compound is Miberia.Ora.Sql.Ast.OraNestedQuery)
				{
					Miberia.Ora.Sql.Ast.OraNestedQuery c = ((Miberia.Ora.Sql.Ast.OraNestedQuery)(compound));
					foreach (Zenletia.Common.Tools.Matching.IMatchResult r in SelectPropMatcher.MultiMatchCompound(c.Select, b, ctxt))
					{
						System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> f2;
						b = r;
						if ((c.OrderBy.HasValue && OrderByPropMatcher.Specified))
						{
							f2 = OrderByPropMatcher.Matcher.MultiMatchCompound(c.OrderBy.Value, b, ctxt);
						}
						else
						{
							if (((c.OrderBy.HasValue == false && OrderByPropMatcher.Specified == false)))
							{
								f2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(b);
							}
							else
							{
								// This ends the whole sequence, not just the current Select
								// alternative. The presence check does not depend on r, so every
								// other Select alternative would fail it in the same way, and it
								// triggers before anything has been yielded.
								yield break;
							}
						}
						foreach (Zenletia.Common.Tools.Matching.IMatchResult r2 in f2)
						{
							System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> f;
							b = r2;
							if ((c.ResultOffset.HasValue && ResultOffsetPropMatcher.Specified))
							{
								f = ResultOffsetPropMatcher.Matcher.MultiMatchCompound(c.ResultOffset.Value, b, ctxt);
							}
							else
							{
								if (((c.ResultOffset.HasValue == false && ResultOffsetPropMatcher.Specified == false)))
								{
									f = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(b);
								}
								else
								{
									// As with OrderBy, this condition is fixed for the node, so
									// ending the sequence here loses no results.
									yield break;
								}
							}
							foreach (Zenletia.Common.Tools.Matching.IMatchResult r3 in f)
							{
								System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> f3;
								b = r3;
								if ((c.FetchFirstClause.HasValue && FetchFirstClausePropMatcher.Specified))
								{
									f3 = FetchFirstClausePropMatcher.Matcher.MultiMatchCompound(c.FetchFirstClause.Value, b, ctxt);
								}
								else
								{
									if (((c.FetchFirstClause.HasValue == false && FetchFirstClausePropMatcher.Specified == false)))
									{
										f3 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(b);
									}
									else
									{
										// The same reasoning applies for FetchFirstClause: the
										// check fails on the first pass or never.
										yield break;
									}
								}
								foreach (Zenletia.Common.Tools.Matching.IMatchResult r4 in f3)
								{
									b = r4;
									yield return b;
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Writes the same pattern shape as the other matchers, with four &amp; joined sections
			/// in the order they are matched.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraNestedQuery _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Select` :");
				SelectPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.OrderBy` :");
				OrderByPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ResultOffset` :");
				ResultOffsetPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.FetchFirstClause` :");
				FetchFirstClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches OraOnConditionOrUsing nodes, whose Item holds one of two alternatives identified
		/// by Kind. The ChoiceMatcher carries the Kind the pattern expects, plus one sub-matcher
		/// that is applied to whichever value is present.
		/// </summary>
		public class OraOnConditionOrUsingMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.ChoiceMatcher ItemPropMatcher;

			public OraOnConditionOrUsingMatcher(Zenletia.Common.Tools.Matching.ChoiceMatcher ItemPropMatcher)
			{
				this.ItemPropMatcher = ItemPropMatcher;
			}

			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is Miberia.Ora.Sql.Ast.OraOnConditionOrUsing)
				{
					Miberia.Ora.Sql.Ast.OraOnConditionOrUsing c = ((Miberia.Ora.Sql.Ast.OraOnConditionOrUsing)(compound));
					Zenletia.Common.Tools.Matching.IMatchResult b = new Zenletia.Common.Tools.Matching.MatchResult(true);
					Zenletia.Common.Tools.Matching.IMatchResult r;
					// The node's Kind must equal the pattern's before the value is matched. Kind 1
					// reads Value1 and Kind 2 reads Value2. Any other Kind fails even when both
					// sides agree on it.
					if (c.Item.Kind == ItemPropMatcher.Kind)
					{
						if (c.Item.Kind == 1)
						{
							r = ItemPropMatcher.Matcher.MatchCompound(c.Item.Value1);
						}
						else
						{
							if (c.Item.Kind == 2)
							{
								r = ItemPropMatcher.Matcher.MatchCompound(c.Item.Value2);
							}
							else
							{
								r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
							}
						}
					}
					else
					{
						r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					// There is only one property, so the combined result returned below is the
					// item's result folded onto an empty success.
					if (r.Success)
					{
						b = b.Combine(r);
					}
					else
					{
						return r;
					}
					return b;
				}
				else
				{
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}

			/// <summary>
			/// A Kind mismatch yields nothing at all. Otherwise each result for the chosen value is
			/// passed through as it comes.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				Zenletia.Common.Tools.Matching.IMatchResult b = currBs;
				if (compound is Miberia.Ora.Sql.Ast.OraOnConditionOrUsing)
				{
					Miberia.Ora.Sql.Ast.OraOnConditionOrUsing c = ((Miberia.Ora.Sql.Ast.OraOnConditionOrUsing)(compound));
					if (c.Item.Kind == ItemPropMatcher.Kind)
					{
						System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> f2;
						if (c.Item.Kind == 1)
						{
							f2 = ItemPropMatcher.Matcher.MultiMatchCompound(c.Item.Value1, b, ctxt);
						}
						else
						{
							if (c.Item.Kind == 2)
							{
								f2 = ItemPropMatcher.Matcher.MultiMatchCompound(c.Item.Value2, b, ctxt);
							}
							else
							{
								// A Kind other than 1 or 2 yields nothing, mirroring the Fail
								// branch in Match.
								yield break;
							}
						}
						foreach (Zenletia.Common.Tools.Matching.IMatchResult r in f2)
						{
							b = r;
							yield return b;
						}
					}
				}
			}

			/// <summary>
			/// Writes a pattern with the single Item section, which the ChoiceMatcher fills in.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraOnConditionOrUsing _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Item` :");
				ItemPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches OraOrderBy nodes on an optional Siblings atom, then on the Columns list through
		/// a sequence matcher.
		/// </summary>
		public class OraOrderByMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.OptionMatcher SiblingsPropMatcher;

			/// <summary>
			/// The sequence matcher is typed to SqlOrderByValue elements and is given the whole
			/// Columns list rather than single items.
			/// </summary>
			private Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlOrderByValue> ColumnsPropMatcher;

			public OraOrderByMatcher(Zenletia.Common.Tools.Matching.OptionMatcher SiblingsPropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<Miberia.AnsiSql.AST.SqlOrderByValue> ColumnsPropMatcher)
			{
				this.SiblingsPropMatcher = SiblingsPropMatcher;
				this.ColumnsPropMatcher = ColumnsPropMatcher;
			}

			/// <summary>
			/// Siblings is checked first, with the same presence rule as Nocycle above, so Columns
			/// is never matched when the Siblings presence disagrees with the pattern.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is Miberia.Ora.Sql.Ast.OraOrderBy)
				{
					Miberia.Ora.Sql.Ast.OraOrderBy c = ((Miberia.Ora.Sql.Ast.OraOrderBy)(compound));
					Zenletia.Common.Tools.Matching.IMatchResult b = new Zenletia.Common.Tools.Matching.MatchResult(true);
					Zenletia.Common.Tools.Matching.IMatchResult r;
					if ((c.Siblings.HasValue && SiblingsPropMatcher.Specified))
					{
						r = SiblingsPropMatcher.Matcher.MatchAtom(c.Siblings.Value);
					}
					else
					{
						if ((c.Siblings.HasValue == false && SiblingsPropMatcher.Specified == false))
						{
							r = new Zenletia.Common.Tools.Matching.MatchResult(true);
						}
						else
						{
							r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
					}
					if (r.Success)
					{
						b = b.Combine(r);
					}
					else
					{
						return r;
					}
					// The 0 starts the sequence matcher at the first element of Columns.
					if ((r = ColumnsPropMatcher.Match(0, c.Columns)).Success)
					{
						b = b.Combine(r);
					}
					else
					{
						return r;
					}
					return b;
				}
				else
				{
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}

			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				Zenletia.Common.Tools.Matching.IMatchResult b = currBs;
				if (compound is Miberia.Ora.Sql.Ast.OraOrderBy)
				{
					Miberia.Ora.Sql.Ast.OraOrderBy c = ((Miberia.Ora.Sql.Ast.OraOrderBy)(compound));
					System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> f2;
					if ((c.Siblings.HasValue && SiblingsPropMatcher.Specified))
					{
						f2 = SiblingsPropMatcher.Matcher.MultiMatchAtom(c.Siblings.Value, b, ctxt);
					}
					else
					{
						// Equivalent to "both absent". Here the only surviving result is the
						// incoming one, unchanged.
						if (((c.Siblings.HasValue || SiblingsPropMatcher.Specified) == false))
						{
							f2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(b);
						}
						else
						{
							yield break;
						}
					}
					foreach (Zenletia.Common.Tools.Matching.IMatchResult r in f2)
					{
						b = r;
						// Enumerates each way the column sequence can match from index 0, each
						// starting from one Siblings result.
						foreach (Zenletia.Common.Tools.Matching.IMatchResult r2 in ColumnsPropMatcher.MultiMatch(0, c.Columns, b, ctxt))
						{
							b = r2;
							yield return b;
						}
					}
				}
			}

			/// <summary>
			/// Writes the Siblings section and then the Columns section, joined by &amp;.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraOrderBy _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Siblings` :");
				SiblingsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Columns` :");
				ColumnsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches OraOrderByClauseWithWindowingClause nodes: a required OrderByClause followed by
		/// an optional WindowingClause.
		/// </summary>
		public class OraOrderByClauseWithWindowingClauseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher OrderByClausePropMatcher;

			private Zenletia.Common.Tools.Matching.OptionMatcher WindowingClausePropMatcher;

			public OraOrderByClauseWithWindowingClauseMatcher(Zenletia.Common.Tools.Matching.IMatcher OrderByClausePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher WindowingClausePropMatcher)
			{
				this.OrderByClausePropMatcher = OrderByClausePropMatcher;
				this.WindowingClausePropMatcher = WindowingClausePropMatcher;
			}

			/// <summary>
			/// OrderByClause must match before the WindowingClause presence check runs. A failed
			/// OrderByClause result is returned as it is.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is Miberia.Ora.Sql.Ast.OraOrderByClauseWithWindowingClause)
				{
					Miberia.Ora.Sql.Ast.OraOrderByClauseWithWindowingClause c = ((Miberia.Ora.Sql.Ast.OraOrderByClauseWithWindowingClause)(compound));
					Zenletia.Common.Tools.Matching.IMatchResult b = new Zenletia.Common.Tools.Matching.MatchResult(true);
					Zenletia.Common.Tools.Matching.IMatchResult r;
					if ((r = OrderByClausePropMatcher.MatchCompound(c.OrderByClause)).Success)
					{
						b = b.Combine(r);
					}
					else
					{
						return r;
					}
					if ((c.WindowingClause.HasValue && WindowingClausePropMatcher.Specified))
					{
						r = WindowingClausePropMatcher.Matcher.MatchCompound(c.WindowingClause.Value);
					}
					else
					{
						if ((c.WindowingClause.HasValue == false && WindowingClausePropMatcher.Specified == false))
						{
							r = new Zenletia.Common.Tools.Matching.MatchResult(true);
						}
						else
						{
							r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
					}
					if (r.Success)
					{
						b = b.Combine(r);
					}
					else
					{
						return r;
					}
					return b;
				}
				else
				{
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}

			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				Zenletia.Common.Tools.Matching.IMatchResult b = currBs;
				if (compound is Miberia.Ora.Sql.Ast.OraOrderByClauseWithWindowingClause)
				{
					Miberia.Ora.Sql.Ast.OraOrderByClauseWithWindowingClause c = ((Miberia.Ora.Sql.Ast.OraOrderByClauseWithWindowingClause)(compound));
					// The outer loop walks the OrderByClause alternatives, and each one becomes
					// the starting result for the WindowingClause step.
					foreach (Zenletia.Common.Tools.Matching.IMatchResult r in OrderByClausePropMatcher.MultiMatchCompound(c.OrderByClause, b, ctxt))
					{
						System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> f2;
						b = r;
						if ((c.WindowingClause.HasValue && WindowingClausePropMatcher.Specified))
						{
							f2 = WindowingClausePropMatcher.Matcher.MultiMatchCompound(c.WindowingClause.Value, b, ctxt);
						}
						else
						{
							if (((c.WindowingClause.HasValue == false && WindowingClausePropMatcher.Specified == false)))
							{
								f2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(b);
							}
							else
							{
								// The presence check does not depend on r, so a mismatch here
								// means no OrderByClause alternative could succeed.
								yield break;
							}
						}
						foreach (Zenletia.Common.Tools.Matching.IMatchResult r2 in f2)
						{
							b = r2;
							yield return b;
						}
					}
				}
			}

			/// <summary>
			/// Writes two sections in match order: OrderByClause, then WindowingClause.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraOrderByClauseWithWindowingClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.OrderByClause` :");
				OrderByClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.WindowingClause` :");
				WindowingClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches OraOverAnalyticClause nodes on the single optional AnalaytiClause property. A
		/// node without this value matches only a pattern that leaves it unspecified, and the
		/// reverse also holds.
		/// </summary>
		public class OraOverAnalyticClauseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.OptionMatcher AnalaytiClausePropMatcher;

			public OraOverAnalyticClauseMatcher(Zenletia.Common.Tools.Matching.OptionMatcher AnalaytiClausePropMatcher)
			{
				this.AnalaytiClausePropMatcher = AnalaytiClausePropMatcher;
			}

			/// <summary>
			/// The result is either the sub-matcher's result folded onto an empty success, a
			/// trivial success when both sides are absent, or Fail.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is Miberia.Ora.Sql.Ast.OraOverAnalyticClause)
				{
					Miberia.Ora.Sql.Ast.OraOverAnalyticClause c = ((Miberia.Ora.Sql.Ast.OraOverAnalyticClause)(compound));
					Zenletia.Common.Tools.Matching.IMatchResult b = new Zenletia.Common.Tools.Matching.MatchResult(true);
					Zenletia.Common.Tools.Matching.IMatchResult r;
					if ((c.AnalaytiClause.HasValue && AnalaytiClausePropMatcher.Specified))
					{
						r = AnalaytiClausePropMatcher.Matcher.MatchCompound(c.AnalaytiClause.Value);
					}
					else
					{
						if ((c.AnalaytiClause.HasValue == false && AnalaytiClausePropMatcher.Specified == false))
						{
							r = new Zenletia.Common.Tools.Matching.MatchResult(true);
						}
						else
						{
							r = Zenletia.Common.Tools.Matching.MatchResult.Fail;
						}
					}
					if (r.Success)
					{
						b = b.Combine(r);
					}
					else
					{
						return r;
					}
					return b;
				}
				else
				{
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}

			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				Zenletia.Common.Tools.Matching.IMatchResult b = currBs;
				if (compound is Miberia.Ora.Sql.Ast.OraOverAnalyticClause)
				{
					Miberia.Ora.Sql.Ast.OraOverAnalyticClause c = ((Miberia.Ora.Sql.Ast.OraOverAnalyticClause)(compound));
					System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> f2;
					if ((c.AnalaytiClause.HasValue && AnalaytiClausePropMatcher.Specified))
					{
						f2 = AnalaytiClausePropMatcher.Matcher.MultiMatchCompound(c.AnalaytiClause.Value, b, ctxt);
					}
					else
					{
						// When both sides are absent, the sequence is a single result equal to
						// currBs.
						if (((c.AnalaytiClause.HasValue || AnalaytiClausePropMatcher.Specified) == false))
						{
							f2 = Zenletia.Common.Tools.Matching.MatchResult.SingleElementSequence(b);
						}
						else
						{
							yield break;
						}
					}
					foreach (Zenletia.Common.Tools.Matching.IMatchResult r in f2)
					{
						b = r;
						yield return b;
					}
				}
			}

			/// <summary>
			/// Writes one section for AnalaytiClause, keeping that property name as it appears on
			/// the node.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraOverAnalyticClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.AnalaytiClause` :");
				AnalaytiClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches OraOverAnalyticClauseExpr nodes through their single required OverAnalyticClause
		/// compound, with no presence check.
		/// </summary>
		public class OraOverAnalyticClauseExprMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher OverAnalyticClausePropMatcher;

			public OraOverAnalyticClauseExprMatcher(Zenletia.Common.Tools.Matching.IMatcher OverAnalyticClausePropMatcher)
			{
				this.OverAnalyticClausePropMatcher = OverAnalyticClausePropMatcher;
			}

			/// <summary>
			/// A failing inner match is returned as it is. A successful one is combined onto an
			/// empty success.
			/// </summary>
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is Miberia.Ora.Sql.Ast.OraOverAnalyticClauseExpr)
				{
					Miberia.Ora.Sql.Ast.OraOverAnalyticClauseExpr c = ((Miberia.Ora.Sql.Ast.OraOverAnalyticClauseExpr)(compound));
					Zenletia.Common.Tools.Matching.IMatchResult b = new Zenletia.Common.Tools.Matching.MatchResult(true);
					Zenletia.Common.Tools.Matching.IMatchResult r;
					if ((r = OverAnalyticClausePropMatcher.MatchCompound(c.OverAnalyticClause)).Success)
					{
						b = b.Combine(r);
					}
					else
					{
						return r;
					}
					return b;
				}
				else
				{
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}

			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				Zenletia.Common.Tools.Matching.IMatchResult b = currBs;
				if (compound is Miberia.Ora.Sql.Ast.OraOverAnalyticClauseExpr)
				{
					Miberia.Ora.Sql.Ast.OraOverAnalyticClauseExpr c = ((Miberia.Ora.Sql.Ast.OraOverAnalyticClauseExpr)(compound));
					// Passes each result of the inner matcher through, so this node adds no
					// alternatives of its own.
					foreach (Zenletia.Common.Tools.Matching.IMatchResult r in OverAnalyticClausePropMatcher.MultiMatchCompound(c.OverAnalyticClause, b, ctxt))
					{
						b = r;
						yield return b;
					}
				}
			}

			/// <summary>
			/// Writes one OverAnalyticClause section, using the pattern shape of the other
			/// matchers.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraOverAnalyticClauseExpr _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.OverAnalyticClause` :");
				OverAnalyticClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class OraOverWindowPartitionClauseMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			/// <summary>
			/// Optional sub-matcher for the WindowPartitionClause property; its Specified flag
			/// tells whether the pattern requires a value there.
			/// </summary>
			private Zenletia.Common.Tools.Matching.OptionMatcher WindowPartitionClausePropMatcher;

			/// <summary>
			/// Stores the given OptionMatcher without checking it.
			/// </summary>
			public OraOverWindowPartitionClauseMatcher(Zenletia.Common.Tools.Matching.OptionMatcher WindowPartitionClausePropMatcher)
			{
				this.WindowPartitionClausePropMatcher = WindowPartitionClausePropMatcher;
			}
		}
	}
}
