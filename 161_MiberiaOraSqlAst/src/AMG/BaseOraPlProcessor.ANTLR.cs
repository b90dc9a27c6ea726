/*
 * Matchers here test whether an AST node is one of the partition-argument, pipelined-clause,
 * streaming-clause, schema-implementation and error-item node types, and whether its properties
 * satisfy per-property sub-matchers. For each node type the property checks run in one fixed
 * order, and each step combines the results gathered so far. Match returns a single result and
 * stops at the first property that fails. MultiMatchCompound lazily enumerates every combination
 * of sub-results, handing each result on as the starting state for the next property.
 * GenerateMatchinePattern writes the same structure as text, joining property sub-patterns with
 * "&". An optional property matches only when the node's value being present agrees with the
 * OptionMatcher being Specified.
 */
namespace Miberia.Ora.Sql.Ast.AMG
{ 
	using System.Collections.Generic;
	using Zenletia.Common.Tools.Matching;

	public abstract partial class MatcherProcessor : BaseMatcherProcessor 
	{
		public partial class OraPlPartitionArgumentByMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// A node of any other type gives MatchResult.Fail. For OraPlPartitionArgumentBy,
			/// checking starts from a successful MatchResult and tests Argument, then Value. A
			/// failing sub-result is returned itself rather than a fresh Fail, so whatever that
			/// failure carries reaches the caller.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{				
				if (compound is OraPlPartitionArgumentBy c)
				{
					IMatchResult
						match = new MatchResult(true);
					var subMatch =
						ArgumentPropMatcher.MatchCompound(c.Argument);
					if (!subMatch.Success)
						return subMatch;
					// Combine folds the Argument result into the running match, so the final
					// result holds what both properties contributed.
					match = match.Combine(subMatch);
					subMatch =
						ValuePropMatcher.MatchCompound(c.Value);
					if (!subMatch.Success)
						return subMatch;
					match = match.Combine(subMatch);
					return match;
				}
				else
				return MatchResult.Fail;
			}
			
			/// <summary>
			/// The method is an iterator, so nothing runs until the caller enumerates it. Each
			/// Argument result seeds the Value matcher, and every Value result is yielded. For
			/// example, 2 Argument results that each allow 3 Value results give up to 6 yielded
			/// results. A node of another type yields an empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var 
						match = currBs;

				if (compound is OraPlPartitionArgumentBy c)
				{
					foreach (var gArgument in ArgumentPropMatcher.MultiMatchCompound(c.Argument, match, ctxt))
					{
						// The inner Value search must start from this Argument result, so that
						// what Argument contributed is carried into the Value step.
						match = gArgument;
						foreach (var gValue in ValuePropMatcher.MultiMatchCompound(c.Value, match, ctxt))
						{
							match = gValue;
							yield return match;
						}
					}
				}
				yield break;
			}

			
			/// <summary>
			/// For this type the text written has the shape "(OraPlPartitionArgumentBy _:
			/// ((@`_.Argument` :…)&amp;(@`_.Value` :…)))". Each sub-matcher writes its own pattern
			/// in place of the ellipsis.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPlPartitionArgumentBy _");
				builder.Append(": (");
				// Each property appears in parentheses as "@`_.Name` :" followed by its
				// sub-pattern, and the parts are joined by "&". The order is the same as in Match.
				builder.Append("(");builder.Append("@`_.Argument` :");ArgumentPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append("&");builder.Append("(");builder.Append("@`_.Value` :");ValuePropMatcher.GenerateMatchinePattern(builder);builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// OraPlPartitionArgumentByAny has no properties here, so the type test alone decides the
		/// match.
		/// </summary>
		public class OraPlPartitionArgumentByAnyMatcher : BaseTypeMatcher
		{
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{				
				if (compound is OraPlPartitionArgumentByAny c)
				{
					IMatchResult
						match = new MatchResult(true);
					return match;
				}
				else
				return MatchResult.Fail;
			}
			

			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var 
						match = currBs;

				if (compound is OraPlPartitionArgumentByAny c)
				{
					// The incoming result is yielded unchanged and exactly once, because no
					// property adds anything to it.
					yield return match;
				}
				yield break;
			}

			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPlPartitionArgumentByAny _");
				builder.Append(")");
			}
		}
		/// <summary>
		/// The three properties are checked in this order: the Keyword atom, the Column sequence,
		/// then the optional StreamingClause.
		/// </summary>
		public class OraPlPartitionArgumentByHashRangeMatcher : BaseTypeMatcher
		{
			IMatcher KeywordPropMatcher;
			ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ColumnPropMatcher;
			/// <summary>
			/// Specified on this OptionMatcher states whether the pattern expects a streaming
			/// clause at all. When it is set, Matcher checks the clause's value.
			/// </summary>
			OptionMatcher StreamingClausePropMatcher;
			public OraPlPartitionArgumentByHashRangeMatcher(IMatcher KeywordPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ColumnPropMatcher, OptionMatcher StreamingClausePropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.ColumnPropMatcher = ColumnPropMatcher;
				this.StreamingClausePropMatcher = StreamingClausePropMatcher;
			}
			/// <summary>
			/// Keyword is tested with MatchAtom, not MatchCompound. Column is handed to a sequence
			/// matcher. The first property that fails ends the check.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{				
				if (compound is OraPlPartitionArgumentByHashRange c)
				{
					IMatchResult
						match = new MatchResult(true);
					var subMatch =
						KeywordPropMatcher.MatchAtom(c.Keyword);
					if (!subMatch.Success)
						return subMatch;
					match = match.Combine(subMatch);
					// The sequence matcher starts at index 0 of the node's Column collection.
					subMatch =
						ColumnPropMatcher.Match(0, c.Column);
					if (!subMatch.Success)
						return subMatch;
					match = match.Combine(subMatch);
					// There are three cases. If the clause is present and Specified is set, the
					// inner matcher decides. If the clause is absent and Specified is clear, the
					// step succeeds. Any mismatch fails. For example, a node with no streaming
					// clause against a pattern that specifies one gives MatchResult.Fail.
					subMatch =
						(c.StreamingClause.HasValue && StreamingClausePropMatcher.Specified) ? StreamingClausePropMatcher.Matcher.MatchCompound(c.StreamingClause.Value)
						: 
						(!c.StreamingClause.HasValue && !StreamingClausePropMatcher.Specified) ? new MatchResult(true)
						: 
						MatchResult.Fail;
					if (!subMatch.Success)
						return subMatch;
					match = match.Combine(subMatch);
					return match;
				}
				else
				return MatchResult.Fail;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var 
						match = currBs;

				if (compound is OraPlPartitionArgumentByHashRange c)
				{
					foreach (var gKeyword in KeywordPropMatcher.MultiMatchAtom(c.Keyword, match, ctxt))
					{
						match = gKeyword;
						// Each Keyword result seeds the Column sequence search, and each Column
						// result then seeds the StreamingClause step.
						foreach (var gColumn in ColumnPropMatcher.MultiMatch(0, c.Column, match, ctxt))
						{
							match = gColumn;
							// These are the same three cases as in Match. SingleElementSequence
							// passes the current result through once when both sides say the
							// clause is absent. The empty sequence drops this branch, so nothing
							// is yielded for it.
							foreach (var gStreamingClause in
								(c.StreamingClause.HasValue && StreamingClausePropMatcher.Specified) ? StreamingClausePropMatcher.Matcher.MultiMatchCompound(c.StreamingClause.Value, match, ctxt)
								: 
								(!c.StreamingClause.HasValue && !StreamingClausePropMatcher.Specified) ? MatchResult.SingleElementSequence(match)
								: 
								System.Linq.Enumerable.Empty<IMatchResult>())
							{
								match = gStreamingClause;
								yield return match;
							}
						}
					}
				}
				yield break;
			}

			
			/// <summary>
			/// The output lists Keyword, Column and StreamingClause in the order they are matched.
			/// The OptionMatcher writes its own pattern text for the optional clause.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPlPartitionArgumentByHashRange _");
				builder.Append(": (");
				builder.Append("(");builder.Append("@`_.Keyword` :");KeywordPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append("&");builder.Append("(");builder.Append("@`_.Column` :");ColumnPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append("&");builder.Append("(");builder.Append("@`_.StreamingClause` :");StreamingClausePropMatcher.GenerateMatchinePattern(builder);builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// OraPlPartitionArgumentByValueColumn has one property, Column, which is matched as a
		/// compound and not as a sequence.
		/// </summary>
		public class OraPlPartitionArgumentByValueColumnMatcher : BaseTypeMatcher
		{
			IMatcher ColumnPropMatcher;
			public OraPlPartitionArgumentByValueColumnMatcher(IMatcher ColumnPropMatcher)
			{
				this.ColumnPropMatcher = ColumnPropMatcher;
			}
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{				
				if (compound is OraPlPartitionArgumentByValueColumn c)
				{
					IMatchResult
						match = new MatchResult(true);
					var subMatch =
						ColumnPropMatcher.MatchCompound(c.Column);
					if (!subMatch.Success)
						return subMatch;
					match = match.Combine(subMatch);
					return match;
				}
				else
				return MatchResult.Fail;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var 
						match = currBs;

				if (compound is OraPlPartitionArgumentByValueColumn c)
				{
					// Each result from the Column matcher is yielded as it is, so the number of
					// results equals what that matcher produces.
					foreach (var gColumn in ColumnPropMatcher.MultiMatchCompound(c.Column, match, ctxt))
					{
						match = gColumn;
						yield return match;
					}
				}
				yield break;
			}

			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPlPartitionArgumentByValueColumn _");
				builder.Append(": (");
				builder.Append("(");builder.Append("@`_.Column` :");ColumnPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Both properties of OraPlPipelinedClause are optional, and each is paired with its own
		/// OptionMatcher.
		/// </summary>
		public class OraPlPipelinedClauseMatcher : BaseTypeMatcher
		{
			OptionMatcher RowTablePolymorphicPropMatcher;
			OptionMatcher UsingSchemaImplementationPropMatcher;
			public OraPlPipelinedClauseMatcher(OptionMatcher RowTablePolymorphicPropMatcher, OptionMatcher UsingSchemaImplementationPropMatcher)
			{
				this.RowTablePolymorphicPropMatcher = RowTablePolymorphicPropMatcher;
				this.UsingSchemaImplementationPropMatcher = UsingSchemaImplementationPropMatcher;
			}
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{				
				if (compound is OraPlPipelinedClause c)
				{
					IMatchResult
						match = new MatchResult(true);
					// RowTablePolymorphic follows the present/Specified rule: both present goes to
					// the inner matcher, both absent succeeds, and a mismatch fails. This check
					// runs before UsingSchemaImplementation, so a failure here returns before the
					// second property is looked at.
					var subMatch =
						(c.RowTablePolymorphic.HasValue && RowTablePolymorphicPropMatcher.Specified) ? RowTablePolymorphicPropMatcher.Matcher.MatchCompound(c.RowTablePolymorphic.Value)
						: 
						(!c.RowTablePolymorphic.HasValue && !RowTablePolymorphicPropMatcher.Specified) ? new MatchResult(true)
						: 
						MatchResult.Fail;
					if (!subMatch.Success)
						return subMatch;
					match = match.Combine(subMatch);
					// UsingSchemaImplementation follows the same rule. If the node has this clause
					// but the pattern leaves it unspecified, the match fails even when
					// RowTablePolymorphic matched.
					subMatch =
						(c.UsingSchemaImplementation.HasValue && UsingSchemaImplementationPropMatcher.Specified) ? UsingSchemaImplementationPropMatcher.Matcher.MatchCompound(c.UsingSchemaImplementation.Value)
						: 
						(!c.UsingSchemaImplementation.HasValue && !UsingSchemaImplementationPropMatcher.Specified) ? new MatchResult(true)
						: 
						MatchResult.Fail;
					if (!subMatch.Success)
						return subMatch;
					match = match.Combine(subMatch);
					return match;
				}
				else
				return MatchResult.Fail;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var 
						match = currBs;

				if (compound is OraPlPipelinedClause c)
				{
					// When the RowTablePolymorphic branch yields nothing, the
					// UsingSchemaImplementation sequence is never built for it. When both
					// optionals are absent and unspecified, currBs comes out exactly once.
					foreach (var gRowTablePolymorphic in
						(c.RowTablePolymorphic.HasValue && RowTablePolymorphicPropMatcher.Specified) ? RowTablePolymorphicPropMatcher.Matcher.MultiMatchCompound(c.RowTablePolymorphic.Value, match, ctxt)
						: 
						(!c.RowTablePolymorphic.HasValue && !RowTablePolymorphicPropMatcher.Specified) ? MatchResult.SingleElementSequence(match)
						: 
						System.Linq.Enumerable.Empty<IMatchResult>())
					{
						match = gRowTablePolymorphic;
						foreach (var gUsingSchemaImplementation in
							(c.UsingSchemaImplementation.HasValue && UsingSchemaImplementationPropMatcher.Specified) ? UsingSchemaImplementationPropMatcher.Matcher.MultiMatchCompound(c.UsingSchemaImplementation.Value, match, ctxt)
							: 
							(!c.UsingSchemaImplementation.HasValue && !UsingSchemaImplementationPropMatcher.Specified) ? MatchResult.SingleElementSequence(match)
							: 
							System.Linq.Enumerable.Empty<IMatchResult>())
						{
							// Every result yielded already carries the decisions for both optional
							// properties.
							match = gUsingSchemaImplementation;
							yield return match;
						}
					}
				}
				yield break;
			}

			
			/// <summary>
			/// The pattern text holds the two optional sub-patterns, joined by "&amp;", in match
			/// order.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPlPipelinedClause _");
				builder.Append(": (");
				builder.Append("(");builder.Append("@`_.RowTablePolymorphic` :");RowTablePolymorphicPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append("&");builder.Append("(");builder.Append("@`_.UsingSchemaImplementation` :");UsingSchemaImplementationPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// OraPlRowTablePolymorphic has one property, Keyword, tested as an atom.
		/// </summary>
		public class OraPlRowTablePolymorphicMatcher : BaseTypeMatcher
		{
			IMatcher KeywordPropMatcher;
			public OraPlRowTablePolymorphicMatcher(IMatcher KeywordPropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
			}
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{				
				if (compound is OraPlRowTablePolymorphic c)
				{
					IMatchResult
						match = new MatchResult(true);
					var subMatch =
						KeywordPropMatcher.MatchAtom(c.Keyword);
					if (!subMatch.Success)
						return subMatch;
					match = match.Combine(subMatch);
					return match;
				}
				else
				return MatchResult.Fail;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var 
						match = currBs;

				if (compound is OraPlRowTablePolymorphic c)
				{
					// Each Keyword atom result that fits the current bindings is yielded once.
					foreach (var gKeyword in KeywordPropMatcher.MultiMatchAtom(c.Keyword, match, ctxt))
					{
						match = gKeyword;
						yield return match;
					}
				}
				yield break;
			}

			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPlRowTablePolymorphic _");
				builder.Append(": (");
				builder.Append("(");builder.Append("@`_.Keyword` :");KeywordPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// OraPlStreamingClause has three properties, checked in this order: the Keyword atom, the
		/// Expr compound, then the Column sequence.
		/// </summary>
		public class OraPlStreamingClauseMatcher : BaseTypeMatcher
		{
			IMatcher KeywordPropMatcher;
			IMatcher ExprPropMatcher;
			ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ColumnPropMatcher;
			public OraPlStreamingClauseMatcher(IMatcher KeywordPropMatcher, IMatcher ExprPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ColumnPropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.ExprPropMatcher = ExprPropMatcher;
				this.ColumnPropMatcher = ColumnPropMatcher;
			}
			/// <summary>
			/// All three properties must succeed. A failing Keyword means Expr and Column are never
			/// examined.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{				
				if (compound is OraPlStreamingClause c)
				{
					IMatchResult
						match = new MatchResult(true);
					var subMatch =
						KeywordPropMatcher.MatchAtom(c.Keyword);
					if (!subMatch.Success)
						return subMatch;
					match = match.Combine(subMatch);
					subMatch =
						ExprPropMatcher.MatchCompound(c.Expr);
					if (!subMatch.Success)
						return subMatch;
					match = match.Combine(subMatch);
					// Column is matched as a sequence starting at index 0. This mirrors the Column
					// handling of the hash/range matcher.
					subMatch =
						ColumnPropMatcher.Match(0, c.Column);
					if (!subMatch.Success)
						return subMatch;
					match = match.Combine(subMatch);
					return match;
				}
				else
				return MatchResult.Fail;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var 
						match = currBs;

				if (compound is OraPlStreamingClause c)
				{
					// The loops nest three deep. A result is yielded for each path that survives
					// the Keyword, then Expr, then Column search, with each stage starting from
					// the previous stage's result.
					foreach (var gKeyword in KeywordPropMatcher.MultiMatchAtom(c.Keyword, match, ctxt))
					{
						match = gKeyword;
						foreach (var gExpr in ExprPropMatcher.MultiMatchCompound(c.Expr, match, ctxt))
						{
							match = gExpr;
							foreach (var gColumn in ColumnPropMatcher.MultiMatch(0, c.Column, match, ctxt))
							{
								match = gColumn;
								yield return match;
							}
						}
					}
				}
				yield break;
			}

			
			/// <summary>
			/// The pattern joins Keyword, Expr and Column sub-patterns with "&amp;", following the
			/// matching order.
			/// </summary>
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPlStreamingClause _");
				builder.Append(": (");
				builder.Append("(");builder.Append("@`_.Keyword` :");KeywordPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append("&");builder.Append("(");builder.Append("@`_.Expr` :");ExprPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");builder.Append("&");builder.Append("(");builder.Append("@`_.Column` :");ColumnPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// OraPlUsingSchemaImplementation has one compound property, SchemaImplementation.
		/// </summary>
		public class OraPlUsingSchemaImplementationMatcher : BaseTypeMatcher
		{
			IMatcher SchemaImplementationPropMatcher;
			public OraPlUsingSchemaImplementationMatcher(IMatcher SchemaImplementationPropMatcher)
			{
				this.SchemaImplementationPropMatcher = SchemaImplementationPropMatcher;
			}
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{				
				if (compound is OraPlUsingSchemaImplementation c)
				{
					IMatchResult
						match = new MatchResult(true);
					var subMatch =
						SchemaImplementationPropMatcher.MatchCompound(c.SchemaImplementation);
					if (!subMatch.Success)
						return subMatch;
					match = match.Combine(subMatch);
					return match;
				}
				else
				return MatchResult.Fail;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var 
						match = currBs;

				if (compound is OraPlUsingSchemaImplementation c)
				{
					// Each SchemaImplementation result is yielded directly, with currBs as the
					// starting state.
					foreach (var gSchemaImplementation in SchemaImplementationPropMatcher.MultiMatchCompound(c.SchemaImplementation, match, ctxt))
					{
						match = gSchemaImplementation;
						yield return match;
					}
				}
				yield break;
			}

			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPlUsingSchemaImplementation _");
				builder.Append(": (");
				builder.Append("(");builder.Append("@`_.SchemaImplementation` :");SchemaImplementationPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// OraPlItemMemberError is matched by its PlItemList property alone, which is treated as a
		/// single compound.
		/// </summary>
		public class OraPlItemMemberErrorMatcher : BaseTypeMatcher
		{
			IMatcher PlItemListPropMatcher;
			public OraPlItemMemberErrorMatcher(IMatcher PlItemListPropMatcher)
			{
				this.PlItemListPropMatcher = PlItemListPropMatcher;
			}
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{				
				if (compound is OraPlItemMemberError c)
				{
					IMatchResult
						match = new MatchResult(true);
					var subMatch =
						PlItemListPropMatcher.MatchCompound(c.PlItemList);
					if (!subMatch.Success)
						return subMatch;
					match = match.Combine(subMatch);
					return match;
				}
				else
				return MatchResult.Fail;
			}
			
			public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var 
						match = currBs;

				if (compound is OraPlItemMemberError c)
				{
					// The number of results equals what the PlItemList matcher yields for this
					// node with the current bindings.
					foreach (var gPlItemList in PlItemListPropMatcher.MultiMatchCompound(c.PlItemList, match, ctxt))
					{
						match = gPlItemList;
						yield return match;
					}
				}
				yield break;
			}

			
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("OraPlItemMemberError _");
				builder.Append(": (");
				builder.Append("(");builder.Append("@`_.PlItemList` :");PlItemListPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class OraPlAssociateArrayIndexByClauseMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// This field holds the matcher for the clause's DataType property, supplied through
			/// the constructor.
			/// </summary>
			IMatcher DataTypePropMatcher;
			public OraPlAssociateArrayIndexByClauseMatcher(IMatcher DataTypePropMatcher)
			{
				this.DataTypePropMatcher = DataTypePropMatcher;
			}
			/// <summary>
			/// OraPlAssociateArrayIndexByClause is matched by its DataType compound alone. A
			/// failing DataType sub-result is returned as is, and any other node type gives
			/// MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{				
				if (compound is OraPlAssociateArrayIndexByClause c)
				{
					IMatchResult
						match = new MatchResult(true);
					var subMatch =
						DataTypePropMatcher.MatchCompound(c.DataType);
					if (!subMatch.Success)
						return subMatch;
					match = match.Combine(subMatch);
					return match;
				}
				else
				return MatchResult.Fail;
			}
		}
	}
}
