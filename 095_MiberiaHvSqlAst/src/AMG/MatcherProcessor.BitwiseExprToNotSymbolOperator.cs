/*
 * Matchers for several Hv AST node kinds. Each one tests the node's runtime type and then hands
 * each property, in a fixed order, to a child matcher. Match returns a single result: it stops at
 * the first failing property and otherwise folds the successes together with Combine.
 * MultiMatchCompound lazily lists every way the node can match by nesting one loop per property,
 * so each property is matched starting from the result the previous property produced.
 * GenerateMatchinePattern writes the same structure as pattern text. HvDescribeTableMatcher also
 * handles optional properties, which match only when the node's value and the matcher's Specified
 * flag are present together or absent together.
 */
using System.Text;
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Hv.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class HvDescribeTableMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Starts from an empty success, MatchResult(true), and checks Specified, TableName,
			/// PartitionClause and ColumnName in that order, combining each success into the
			/// result. When a property fails, that property's own failing result is returned and
			/// later properties are not examined. A node that is not an HvDescribeTable gives
			/// MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is HvDescribeTable)
				{
					IMatchResult auxResult;
					HvDescribeTable typedYaccCompound = (HvDescribeTable)compound;
					result = new MatchResult(true);
					// Optional-property rule: a present value with a specified matcher is
					// delegated, an absent value with an unspecified matcher succeeds without
					// binding anything, and any other pairing fails. For example, a node with no
					// Specified value checked against a matcher whose Specified flag is set gives
					// Fail. Specified is matched as an atom, while PartitionClause and ColumnName
					// are matched as compounds.
					if (typedYaccCompound.Specified.HasValue && SpecifiedPropMatcher.Specified)
					 	auxResult = SpecifiedPropMatcher.Matcher.MatchAtom(typedYaccCompound.Specified.Value);
					else if (!typedYaccCompound.Specified.HasValue && !SpecifiedPropMatcher.Specified)
						auxResult = new MatchResult(true);
					else
						auxResult = MatchResult.Fail;
					if (!auxResult.Success)
						return (auxResult);
					result = result.Combine(auxResult);
					// TableName is read directly rather than through HasValue/Value, so it goes to
					// its matcher with no Specified check.
					auxResult = TableNamePropMatcher.MatchCompound(typedYaccCompound.TableName);
					if (!auxResult.Success)
						return (auxResult);
					result = result.Combine(auxResult);
					if (typedYaccCompound.PartitionClause.HasValue && PartitionClausePropMatcher.Specified)
					 	auxResult = PartitionClausePropMatcher.Matcher.MatchCompound(typedYaccCompound.PartitionClause.Value);
					else if (!typedYaccCompound.PartitionClause.HasValue && !PartitionClausePropMatcher.Specified)
						auxResult = new MatchResult(true);
					else
						auxResult = MatchResult.Fail;
					if (!auxResult.Success)
						return (auxResult);
					result = result.Combine(auxResult);
					if (typedYaccCompound.ColumnName.HasValue && ColumnNamePropMatcher.Specified)
					 	auxResult = ColumnNamePropMatcher.Matcher.MatchCompound(typedYaccCompound.ColumnName.Value);
					else if (!typedYaccCompound.ColumnName.HasValue && !ColumnNamePropMatcher.Specified)
						auxResult = new MatchResult(true);
					else
						auxResult = MatchResult.Fail;
					if (!auxResult.Success)
						return (auxResult);
					result = result.Combine(auxResult);
				}
				else
					result = MatchResult.Fail;
				return (result);
			}
		
			/// <summary>
			/// Lazily yields every way this node can match, each result extending currBs. Because
			/// the loops are nested, the number of results is the product of each property's count.
			/// For example, two TableName results and three ColumnName results, with one result for
			/// each other property, give six results. The sequence is empty when the type differs,
			/// when an optional property is mismatched, or when any property yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				// res carries the binding state down to the next property. Each loop reloads it
				// from its own loop variable before going deeper, so each alternative starts from
				// its parent level's result and not from a sibling's.
				IMatchResult res = currBs;
				if (compound is HvDescribeTable)
				{
					HvDescribeTable typedYaccCompound = (HvDescribeTable)compound;
					 IEnumerable<IMatchResult> results;
					// Applies the same three-way rule as Match. On a mismatch, yield break ends
					// the whole sequence. When both sides are absent, the current result passes
					// through unchanged as a one-element sequence.
					if (typedYaccCompound.Specified.HasValue && this.SpecifiedPropMatcher.Specified)
					 	results = this.SpecifiedPropMatcher.Matcher.MultiMatchAtom(typedYaccCompound.Specified.Value, res, ctxt);
					else if (!typedYaccCompound.Specified.HasValue && !SpecifiedPropMatcher.Specified)
						results = MatchResult.SingleElementSequence(res);
					else
						yield break;
					// foreach reads results once, when the loop starts. Assigning results again
					// later for PartitionClause and ColumnName does not change the sequence this
					// loop is walking.
					foreach (IMatchResult specifiedResult in results)
					{
						res = specifiedResult;
						// TableName is matched starting from the current Specified result, so it
						// sees any bindings Specified made.
						foreach (IMatchResult tableNameResult in this.TableNamePropMatcher.MultiMatchCompound(typedYaccCompound.TableName, res, ctxt))
						{
							res = tableNameResult;
							// This test depends only on the node and the matcher and never on res,
							// so if the yield break is reached, it is reached on the first pass,
							// before anything has been yielded.
							if (typedYaccCompound.PartitionClause.HasValue && this.PartitionClausePropMatcher.Specified)
							 	results = this.PartitionClausePropMatcher.Matcher.MultiMatchCompound(typedYaccCompound.PartitionClause.Value, res, ctxt);
							else if (!typedYaccCompound.PartitionClause.HasValue && !PartitionClausePropMatcher.Specified)
								results = MatchResult.SingleElementSequence(res);
							else
								yield break;
							foreach (IMatchResult partitionClauseResult in results)
							{
								res = partitionClauseResult;
								if (typedYaccCompound.ColumnName.HasValue && this.ColumnNamePropMatcher.Specified)
								 	results = this.ColumnNamePropMatcher.Matcher.MultiMatchCompound(typedYaccCompound.ColumnName.Value, res, ctxt);
								else if (!typedYaccCompound.ColumnName.HasValue && !ColumnNamePropMatcher.Specified)
									results = MatchResult.SingleElementSequence(res);
								else
									yield break;
								// At this depth all four properties have matched, so each
								// ColumnName result is a complete match. Enumeration resumes here
								// when the caller asks for the next result.
								foreach (IMatchResult columnNameResult in results)
								{
									res = columnNameResult;
									yield return (res);
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes the node type with _ standing for the node, followed by one parenthesized
			/// "@`_.Prop` :" group per property, joined by &amp;. Each property matcher writes its
			/// own pattern inline. For optional properties the wrapper itself is asked to write,
			/// not its inner Matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvDescribeTable _"); //appending the type
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Specified` :");
				SpecifiedPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TableName` :");
				TableNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.PartitionClause` :");
				PartitionClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ColumnName` :");
				ColumnNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// Closes the property list and then the whole node pattern. The opening and
				// closing brackets must stay balanced, because this text may sit inside an
				// enclosing pattern.
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an HvBitwiseExpr by its Left operand and then its Right operand. The Div,
		/// DoubleEql, Equal and Regexp matchers below have the same shape and differ only in the
		/// node type tested and the name written into the pattern.
		/// </summary>
		public class HvBitwiseExprMatcher: BaseTypeMatcher
		{
			private IMatcher LeftPropMatcher;
			private IMatcher RightPropMatcher;
			
			/// <summary>
			/// The child matchers are fixed here. Neither argument is checked, so a null matcher
			/// only shows up when a match or pattern call uses it.
			/// </summary>
			public HvBitwiseExprMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher): base()
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}
			
			/// <summary>
			/// Left is checked first. If Left fails, its failing result is returned and Right is
			/// never evaluated.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is HvBitwiseExpr)
				{
					IMatchResult auxResult;
					HvBitwiseExpr typedYaccCompound = (HvBitwiseExpr)compound;
					result = new MatchResult(true);
					auxResult = LeftPropMatcher.MatchCompound(typedYaccCompound.Left);
					if (!auxResult.Success)
						return (auxResult);
					result = result.Combine(auxResult);
					auxResult = RightPropMatcher.MatchCompound(typedYaccCompound.Right);
					if (!auxResult.Success)
						return (auxResult);
					result = result.Combine(auxResult);
				}
				else
					result = MatchResult.Fail;
				return (result);
			}
		
			/// <summary>
			/// For each Left result, Right is enumerated starting from that result, so Right sees
			/// the bindings Left made. For example, if Left yields two results and Right yields one
			/// for the first and none for the second, one result comes out.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if (compound is HvBitwiseExpr)
				{
					HvBitwiseExpr typedYaccCompound = (HvBitwiseExpr)compound;
					foreach (IMatchResult leftResult in this.LeftPropMatcher.MultiMatchCompound(typedYaccCompound.Left, res, ctxt))
					{
						res = leftResult;
						foreach (IMatchResult rightResult in this.RightPropMatcher.MultiMatchCompound(typedYaccCompound.Right, res, ctxt))
						{
							res = rightResult;
							yield return (res);
						}
					}
				}
			}
			/// <summary>
			/// With child patterns L and R, this writes "(HvBitwiseExpr _: ((@`_.Left`
			/// :L)&amp;(@`_.Right` :R)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvBitwiseExpr _"); //appending the type
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Left` :");
				LeftPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Right` :");
				RightPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an HvCursorNameAttribute. Name is matched as a compound and Keyword as an atom,
		/// so the Keyword matcher must accept atom values.
		/// </summary>
		public class HvCursorNameAttributeMatcher: BaseTypeMatcher
		{
			private IMatcher NamePropMatcher;
			private IMatcher KeywordPropMatcher;
			
			public HvCursorNameAttributeMatcher(IMatcher NamePropMatcher, IMatcher KeywordPropMatcher): base()
			{
				this.NamePropMatcher = NamePropMatcher;
				this.KeywordPropMatcher = KeywordPropMatcher;
			}
			
			/// <summary>
			/// Name is checked before Keyword, and a failing Name returns at once without checking
			/// Keyword.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is HvCursorNameAttribute)
				{
					IMatchResult auxResult;
					HvCursorNameAttribute typedYaccCompound = (HvCursorNameAttribute)compound;
					result = new MatchResult(true);
					auxResult = NamePropMatcher.MatchCompound(typedYaccCompound.Name);
					if (!auxResult.Success)
						return (auxResult);
					result = result.Combine(auxResult);
					// Keyword goes through MatchAtom rather than MatchCompound because it is an
					// atom value, not a subtree.
					auxResult = KeywordPropMatcher.MatchAtom(typedYaccCompound.Keyword);
					if (!auxResult.Success)
						return (auxResult);
					result = result.Combine(auxResult);
				}
				else
					result = MatchResult.Fail;
				return (result);
			}
		
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if (compound is HvCursorNameAttribute)
				{
					HvCursorNameAttribute typedYaccCompound = (HvCursorNameAttribute)compound;
					foreach (IMatchResult nameResult in this.NamePropMatcher.MultiMatchCompound(typedYaccCompound.Name, res, ctxt))
					{
						res = nameResult;
						// Keyword alternatives come from MultiMatchAtom and start from each Name
						// result. Every Name/Keyword pair that succeeds is yielded.
						foreach (IMatchResult keywordResult in this.KeywordPropMatcher.MultiMatchAtom(typedYaccCompound.Keyword, res, ctxt))
						{
							res = keywordResult;
							yield return (res);
						}
					}
				}
			}
			/// <summary>
			/// Writes "(HvCursorNameAttribute _: ((@`_.Name` :N)&amp;(@`_.Keyword` :K)))", where N
			/// and K are the child patterns.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvCursorNameAttribute _"); //appending the type
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Same operand-by-operand matching as HvBitwiseExprMatcher, tested against HvDivExpr.
		/// </summary>
		public class HvDivExprMatcher: BaseTypeMatcher
		{
			private IMatcher LeftPropMatcher;
			private IMatcher RightPropMatcher;
			
			public HvDivExprMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher): base()
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is HvDivExpr)
				{
					IMatchResult auxResult;
					HvDivExpr typedYaccCompound = (HvDivExpr)compound;
					result = new MatchResult(true);
					// A failing Left result is returned unchanged, so the caller sees the
					// operand's own failure.
					auxResult = LeftPropMatcher.MatchCompound(typedYaccCompound.Left);
					if (!auxResult.Success)
						return (auxResult);
					result = result.Combine(auxResult);
					auxResult = RightPropMatcher.MatchCompound(typedYaccCompound.Right);
					if (!auxResult.Success)
						return (auxResult);
					result = result.Combine(auxResult);
				}
				else
					result = MatchResult.Fail;
				return (result);
			}
		
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if (compound is HvDivExpr)
				{
					HvDivExpr typedYaccCompound = (HvDivExpr)compound;
					// Right is re-enumerated once for every Left result, so the total is the sum
					// over Left results of the Right results for each.
					foreach (IMatchResult leftResult in this.LeftPropMatcher.MultiMatchCompound(typedYaccCompound.Left, res, ctxt))
					{
						res = leftResult;
						foreach (IMatchResult rightResult in this.RightPropMatcher.MultiMatchCompound(typedYaccCompound.Right, res, ctxt))
						{
							res = rightResult;
							yield return (res);
						}
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvDivExpr _"); //appending the type
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Left` :");
				LeftPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Right` :");
				RightPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Same Left-then-Right matching, tested against HvDoubleEqlExpr.
		/// </summary>
		public class HvDoubleEqlExprMatcher: BaseTypeMatcher
		{
			private IMatcher LeftPropMatcher;
			private IMatcher RightPropMatcher;
			
			public HvDoubleEqlExprMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher): base()
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is HvDoubleEqlExpr)
				{
					IMatchResult auxResult;
					HvDoubleEqlExpr typedYaccCompound = (HvDoubleEqlExpr)compound;
					result = new MatchResult(true);
					auxResult = LeftPropMatcher.MatchCompound(typedYaccCompound.Left);
					if (!auxResult.Success)
						return (auxResult);
					result = result.Combine(auxResult);
					auxResult = RightPropMatcher.MatchCompound(typedYaccCompound.Right);
					if (!auxResult.Success)
						return (auxResult);
					result = result.Combine(auxResult);
				}
				else
					result = MatchResult.Fail;
				return (result);
			}
		
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if (compound is HvDoubleEqlExpr)
				{
					HvDoubleEqlExpr typedYaccCompound = (HvDoubleEqlExpr)compound;
					// Right starts from each Left result, so bindings flow from left to right.
					foreach (IMatchResult leftResult in this.LeftPropMatcher.MultiMatchCompound(typedYaccCompound.Left, res, ctxt))
					{
						res = leftResult;
						foreach (IMatchResult rightResult in this.RightPropMatcher.MultiMatchCompound(typedYaccCompound.Right, res, ctxt))
						{
							res = rightResult;
							yield return (res);
						}
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvDoubleEqlExpr _"); //appending the type
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Left` :");
				LeftPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Right` :");
				RightPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Same Left-then-Right matching, tested against HvEqualExpr.
		/// </summary>
		public class HvEqualExprMatcher: BaseTypeMatcher
		{
			private IMatcher LeftPropMatcher;
			private IMatcher RightPropMatcher;
			
			public HvEqualExprMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher): base()
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is HvEqualExpr)
				{
					IMatchResult auxResult;
					HvEqualExpr typedYaccCompound = (HvEqualExpr)compound;
					result = new MatchResult(true);
					auxResult = LeftPropMatcher.MatchCompound(typedYaccCompound.Left);
					if (!auxResult.Success)
						return (auxResult);
					result = result.Combine(auxResult);
					auxResult = RightPropMatcher.MatchCompound(typedYaccCompound.Right);
					if (!auxResult.Success)
						return (auxResult);
					result = result.Combine(auxResult);
				}
				else
					result = MatchResult.Fail;
				return (result);
			}
		
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if (compound is HvEqualExpr)
				{
					HvEqualExpr typedYaccCompound = (HvEqualExpr)compound;
					// Each successful Left/Right pair is yielded as one result.
					foreach (IMatchResult leftResult in this.LeftPropMatcher.MultiMatchCompound(typedYaccCompound.Left, res, ctxt))
					{
						res = leftResult;
						foreach (IMatchResult rightResult in this.RightPropMatcher.MultiMatchCompound(typedYaccCompound.Right, res, ctxt))
						{
							res = rightResult;
							yield return (res);
						}
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvEqualExpr _"); //appending the type
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Left` :");
				LeftPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Right` :");
				RightPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Same Left-then-Right matching, tested against HvRegexp. Both operands are matched as
		/// compounds.
		/// </summary>
		public class HvRegexpMatcher: BaseTypeMatcher
		{
			private IMatcher LeftPropMatcher;
			private IMatcher RightPropMatcher;
			
			public HvRegexpMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher): base()
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is HvRegexp)
				{
					IMatchResult auxResult;
					HvRegexp typedYaccCompound = (HvRegexp)compound;
					result = new MatchResult(true);
					auxResult = LeftPropMatcher.MatchCompound(typedYaccCompound.Left);
					if (!auxResult.Success)
						return (auxResult);
					result = result.Combine(auxResult);
					auxResult = RightPropMatcher.MatchCompound(typedYaccCompound.Right);
					if (!auxResult.Success)
						return (auxResult);
					result = result.Combine(auxResult);
				}
				else
					result = MatchResult.Fail;
				return (result);
			}
		
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if (compound is HvRegexp)
				{
					HvRegexp typedYaccCompound = (HvRegexp)compound;
					// Nothing is yielded for a node of any other type, because the loops are never
					// reached.
					foreach (IMatchResult leftResult in this.LeftPropMatcher.MultiMatchCompound(typedYaccCompound.Left, res, ctxt))
					{
						res = leftResult;
						foreach (IMatchResult rightResult in this.RightPropMatcher.MultiMatchCompound(typedYaccCompound.Right, res, ctxt))
						{
							res = rightResult;
							yield return (res);
						}
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvRegexp _"); //appending the type
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Left` :");
				LeftPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Right` :");
				RightPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Same Name/Keyword matching as HvCursorNameAttributeMatcher, tested against
		/// HvTypeAttributeAccess. Keyword is again matched as an atom.
		/// </summary>
		public class HvTypeAttributeAccessMatcher: BaseTypeMatcher
		{
			private IMatcher NamePropMatcher;
			private IMatcher KeywordPropMatcher;
			
			public HvTypeAttributeAccessMatcher(IMatcher NamePropMatcher, IMatcher KeywordPropMatcher): base()
			{
				this.NamePropMatcher = NamePropMatcher;
				this.KeywordPropMatcher = KeywordPropMatcher;
			}
			
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is HvTypeAttributeAccess)
				{
					IMatchResult auxResult;
					HvTypeAttributeAccess typedYaccCompound = (HvTypeAttributeAccess)compound;
					result = new MatchResult(true);
					auxResult = NamePropMatcher.MatchCompound(typedYaccCompound.Name);
					if (!auxResult.Success)
						return (auxResult);
					result = result.Combine(auxResult);
					// Keyword is checked only after Name succeeds. Its result is combined into the
					// total only when it also succeeds.
					auxResult = KeywordPropMatcher.MatchAtom(typedYaccCompound.Keyword);
					if (!auxResult.Success)
						return (auxResult);
					result = result.Combine(auxResult);
				}
				else
					result = MatchResult.Fail;
				return (result);
			}
		
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if (compound is HvTypeAttributeAccess)
				{
					HvTypeAttributeAccess typedYaccCompound = (HvTypeAttributeAccess)compound;
					foreach (IMatchResult nameResult in this.NamePropMatcher.MultiMatchCompound(typedYaccCompound.Name, res, ctxt))
					{
						res = nameResult;
						// MultiMatchAtom is used here, matching how Match calls MatchAtom for the
						// same property.
						foreach (IMatchResult keywordResult in this.KeywordPropMatcher.MultiMatchAtom(typedYaccCompound.Keyword, res, ctxt))
						{
							res = keywordResult;
							yield return (res);
						}
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvTypeAttributeAccess _"); //appending the type
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Keyword` :");
				KeywordPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an HvNotSymbolOperator through its single Expr property.
		/// </summary>
		public class HvNotSymbolOperatorMatcher: BaseTypeMatcher
		{
			private IMatcher ExprPropMatcher;
			
			public HvNotSymbolOperatorMatcher(IMatcher ExprPropMatcher): base()
			{
				this.ExprPropMatcher = ExprPropMatcher;
			}
			
			/// <summary>
			/// With one property, the result is either Expr's failing result, Fail for another node
			/// type, or a success combined with Expr's result.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is HvNotSymbolOperator)
				{
					IMatchResult auxResult;
					HvNotSymbolOperator typedYaccCompound = (HvNotSymbolOperator)compound;
					result = new MatchResult(true);
					auxResult = ExprPropMatcher.MatchCompound(typedYaccCompound.Expr);
					if (!auxResult.Success)
						return (auxResult);
					result = result.Combine(auxResult);
				}
				else
					result = MatchResult.Fail;
				return (result);
			}
		
			/// <summary>
			/// Yields exactly one result for each Expr result. An Expr with no matches gives an
			/// empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult res = currBs;
				if (compound is HvNotSymbolOperator)
				{
					HvNotSymbolOperator typedYaccCompound = (HvNotSymbolOperator)compound;
					foreach (IMatchResult exprResult in this.ExprPropMatcher.MultiMatchCompound(typedYaccCompound.Expr, res, ctxt))
					{
						res = exprResult;
						yield return (res);
					}
				}
			}
			/// <summary>
			/// With child pattern E, this writes "(HvNotSymbolOperator _: ((@`_.Expr` :E)))". There
			/// is a single group and no &amp; joiner.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("HvNotSymbolOperator _"); //appending the type
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
	}
}
