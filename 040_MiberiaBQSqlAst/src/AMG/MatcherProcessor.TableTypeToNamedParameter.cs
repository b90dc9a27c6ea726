/*
 * Matches syntax-tree nodes of specific runtime types against patterns made of per-property
 * sub-matchers, and writes those patterns back out as text. Each matcher first tests the node's
 * type, then checks its properties in a fixed order, folding each property result into a starting
 * true result with Combine and returning the first failing property result unchanged.
 * MultiMatchCompound does the same lazily: the incoming binding state goes to the first property's
 * matcher, each result it yields is handed to the next property's matcher, and every complete
 * chain is yielded. Optional properties use an OptionMatcher, and the node value and the pattern
 * must be both present or both absent.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.BQ.Sql.Ast.AMG
{
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class BQTableTypeMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Stores the sequence matcher for the column declarations, the only property this
			/// matcher checks.
			/// </summary>
			public BQTableTypeMatcher(ISeqMatcher<SqlColumnDefinition> ColumnDeclarationPropMatcher) : base()
			{
				this.ColumnDeclarationPropMatcher = ColumnDeclarationPropMatcher;
			}
			/// <summary>
			/// Returns MatchResult.Fail for any other node type; for a BQTableType the result is a
			/// true result combined with the column-declaration match.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is BQTableType)
				{
					IMatchResult other;
					BQTableType val = (BQTableType)compound;
					result = new MatchResult(true);
					other = ColumnDeclarationPropMatcher.Match(0, val.ColumnDeclaration);
					// The failing sub-result is returned as it is rather than replaced by
					// MatchResult.Fail, so the caller sees exactly what the sequence matcher
					// reported.
					if (!other.Success)
					{
						return other;
					}
					result = result.Combine(other);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Yields one result for each way the column declarations match, each built on currBs;
			/// for a node of another type the sequence is empty, which is how this path signals no
			/// match.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is BQTableType)
				{
					BQTableType val = (BQTableType)compound;
					foreach (IMatchResult item in ColumnDeclarationPropMatcher.MultiMatch(0, val.ColumnDeclaration, bs, ctxt))
					{
						// The MultiMatch call was evaluated once with currBs, so overwriting bs
						// here changes nothing but the value yielded.
						bs = item;
						yield return bs;
					}
				}
			}
			/// <summary>
			/// With a column matcher that prints X, the output is (BQTableType _:
			/// ((@`_.ColumnDeclaration` :X))); the node is written as _ and each property pattern
			/// is prefixed with @`_.Name` :.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("BQTableType _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ColumnDeclaration` :");
				ColumnDeclarationPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a BQDropTableFunction by its optional IfExists value and then its FunctionName.
		/// </summary>
		public class BQDropTableFunctionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Specified tells whether the pattern expects an IfExists value at all; its Matcher is
			/// used only when both the pattern and the node have one.
			/// </summary>
			private OptionMatcher IfExistsPropMatcher;
			private IMatcher FunctionNamePropMatcher;
			public BQDropTableFunctionMatcher(OptionMatcher IfExistsPropMatcher, IMatcher FunctionNamePropMatcher) : base()
			{
				this.IfExistsPropMatcher = IfExistsPropMatcher;
				this.FunctionNamePropMatcher = FunctionNamePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is BQDropTableFunction)
				{
					IMatchResult other;
					BQDropTableFunction val = (BQDropTableFunction)compound;
					result = new MatchResult(true);
					// Both sides present: the node's value is compared by the wrapped matcher.
					if (val.IfExists.HasValue && IfExistsPropMatcher.Specified)
					{
						other = IfExistsPropMatcher.Matcher.MatchCompound(val.IfExists.Value);
					}
					else
					{
						// Here at most one side is present, and the double negation equals
						// HasValue || Specified, so exactly one present fails at once. A node with
						// IfExists set against a pattern without it fails; both absent is a
						// trivial success.
						if (!((!val.IfExists.HasValue) && (!IfExistsPropMatcher.Specified)))
						{
							return MatchResult.Fail;
						}
						other = new MatchResult(true);
					}
					if (!other.Success)
					{
						return other;
					}
					result = result.Combine(other);
					// The name is checked only after the optional part succeeded, so when both
					// fail the caller receives the IfExists failure.
					other = FunctionNamePropMatcher.MatchCompound(val.FunctionName);
					if (!other.Success)
					{
						return other;
					}
					result = result.Combine(other);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Chains the two properties lazily: each state produced by the IfExists step becomes
			/// the current state for the FunctionName matcher. If the first step yields 2 results
			/// and the name matcher yields 3 for each, 6 results come out.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult _bs = currBs;
				if (compound is BQDropTableFunction)
				{
					BQDropTableFunction val = (BQDropTableFunction)compound;
					IEnumerable<IMatchResult> enumerable3;
					if (val.IfExists.HasValue && IfExistsPropMatcher.Specified)
					{
						enumerable3 = IfExistsPropMatcher.Matcher.MultiMatchCompound(val.IfExists.Value, _bs, ctxt);
					}
					else
					{
						// Same presence rule as in Match without the double negation; a mismatch
						// ends the sequence with no results at all.
						if ((val.IfExists.HasValue) || (IfExistsPropMatcher.Specified))
						{
							yield break;
						}
						// With both sides absent, the incoming state passes through unchanged as
						// the only input to the name matcher.
						enumerable3 = MatchResult.SingleElementSequence(_bs);
					}
					foreach (IMatchResult outer in enumerable3)
					{
						// Each outer result replaces _bs before the inner call, so every name
						// match starts from that result and never from an earlier inner one.
						_bs = outer;
						foreach (IMatchResult inner in FunctionNamePropMatcher.MultiMatchCompound(val.FunctionName, _bs, ctxt))
						{
							_bs = inner;
							yield return _bs;
						}
					}
				}
			}
			/// <summary>
			/// With sub-patterns A and B this writes (BQDropTableFunction _: ((@`_.IfExists`
			/// :A)&amp;(@`_.FunctionName` :B))); &amp; joins property patterns in the order Match
			/// checks them.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("BQDropTableFunction _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.IfExists` :");
				// Called whether or not the option is Specified, so the OptionMatcher has to print
				// something for the absent case too.
				IfExistsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.FunctionName` :");
				FunctionNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a BQArrayLiteralExpr on an optional ArrayDefinition, then on its list of element
		/// expressions.
		/// </summary>
		public class BQArrayLiteralExprMatcher : BaseTypeMatcher
		{
			private OptionMatcher ArrayDefinitionPropMatcher;
			private ISeqMatcher<SqlExpr> ExpressionsPropMatcher;
			public BQArrayLiteralExprMatcher(OptionMatcher ArrayDefinitionPropMatcher, ISeqMatcher<SqlExpr> ExpressionsPropMatcher) : base()
			{
				this.ArrayDefinitionPropMatcher = ArrayDefinitionPropMatcher;
				this.ExpressionsPropMatcher = ExpressionsPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is BQArrayLiteralExpr)
				{
					IMatchResult other;
					BQArrayLiteralExpr val = (BQArrayLiteralExpr)compound;
					result = new MatchResult(true);
					// Both-or-neither rule: a pattern that specifies ArrayDefinition rejects a
					// node without one, and a pattern without it rejects a node that has one.
					if (val.ArrayDefinition.HasValue && ArrayDefinitionPropMatcher.Specified)
					{
						other = ArrayDefinitionPropMatcher.Matcher.MatchCompound(val.ArrayDefinition.Value);
					}
					else
					{
						if (!((!val.ArrayDefinition.HasValue) && (!ArrayDefinitionPropMatcher.Specified)))
						{
							return MatchResult.Fail;
						}
						other = new MatchResult(true);
					}
					if (!other.Success)
					{
						return other;
					}
					result = result.Combine(other);
					// The whole Expressions collection goes to the sequence matcher in one call,
					// with 0 as the starting argument as for the other sequence properties.
					other = ExpressionsPropMatcher.Match(0, val.Expressions);
					if (!other.Success)
					{
						return other;
					}
					result = result.Combine(other);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Expression-sequence matches are nested inside the ArrayDefinition results, so every
			/// yielded state was built on top of one ArrayDefinition result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult _bs = currBs;
				if (compound is BQArrayLiteralExpr)
				{
					BQArrayLiteralExpr val = (BQArrayLiteralExpr)compound;
					IEnumerable<IMatchResult> enumerable3;
					if (val.ArrayDefinition.HasValue && ArrayDefinitionPropMatcher.Specified)
					{
						enumerable3 = ArrayDefinitionPropMatcher.Matcher.MultiMatchCompound(val.ArrayDefinition.Value, _bs, ctxt);
					}
					else
					{
						// One side present and the other absent ends the sequence empty, the lazy
						// counterpart of MatchResult.Fail.
						if ((val.ArrayDefinition.HasValue) || (ArrayDefinitionPropMatcher.Specified))
						{
							yield break;
						}
						enumerable3 = MatchResult.SingleElementSequence(_bs);
					}
					foreach (IMatchResult outer in enumerable3)
					{
						_bs = outer;
						foreach (IMatchResult inner in ExpressionsPropMatcher.MultiMatch(0, val.Expressions, _bs, ctxt))
						{
							_bs = inner;
							yield return _bs;
						}
					}
				}
			}
			/// <summary>
			/// With sub-patterns A and B this writes (BQArrayLiteralExpr _: ((@`_.ArrayDefinition`
			/// :A)&amp;(@`_.Expressions` :B))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("BQArrayLiteralExpr _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ArrayDefinition` :");
				ArrayDefinitionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Expressions` :");
				ExpressionsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a BQBitStringLiteralExpr by its LiteralValue alone.
		/// </summary>
		public class BQBitStringLiteralExprMatcher : BaseTypeMatcher
		{
			private IMatcher LiteralValuePropMatcher;
			public BQBitStringLiteralExprMatcher(IMatcher LiteralValuePropMatcher) : base()
			{
				this.LiteralValuePropMatcher = LiteralValuePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is BQBitStringLiteralExpr)
				{
					IMatchResult other;
					BQBitStringLiteralExpr val = (BQBitStringLiteralExpr)compound;
					result = new MatchResult(true);
					// LiteralValue goes through MatchAtom, unlike the node-valued properties that
					// use MatchCompound; the multi-match path likewise uses MultiMatchAtom, and
					// the two must stay paired.
					other = LiteralValuePropMatcher.MatchAtom(val.LiteralValue);
					if (!other.Success)
					{
						return other;
					}
					result = result.Combine(other);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Yields each atom match of LiteralValue built on currBs, or nothing if the node has
			/// another type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is BQBitStringLiteralExpr)
				{
					BQBitStringLiteralExpr val = (BQBitStringLiteralExpr)compound;
					foreach (IMatchResult item in LiteralValuePropMatcher.MultiMatchAtom(val.LiteralValue, bs, ctxt))
					{
						bs = item;
						yield return bs;
					}
				}
			}
			/// <summary>
			/// Writes (BQBitStringLiteralExpr _: ((@`_.LiteralValue` :X))) where X is the
			/// sub-matcher's own text.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("BQBitStringLiteralExpr _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.LiteralValue` :");
				LiteralValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Same single-atom shape as the bit-string matcher, applied to BQBytesLiteralExpr nodes.
		/// </summary>
		public class BQBytesLiteralExprMatcher : BaseTypeMatcher
		{
			private IMatcher LiteralValuePropMatcher;
			public BQBytesLiteralExprMatcher(IMatcher LiteralValuePropMatcher) : base()
			{
				this.LiteralValuePropMatcher = LiteralValuePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is BQBytesLiteralExpr)
				{
					IMatchResult other;
					BQBytesLiteralExpr val = (BQBytesLiteralExpr)compound;
					result = new MatchResult(true);
					// A failing atom match is returned directly; otherwise it is combined into the
					// starting true result.
					other = LiteralValuePropMatcher.MatchAtom(val.LiteralValue);
					if (!other.Success)
					{
						return other;
					}
					result = result.Combine(other);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Lazily yields the atom matches of LiteralValue; another node type gives an empty
			/// sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is BQBytesLiteralExpr)
				{
					BQBytesLiteralExpr val = (BQBytesLiteralExpr)compound;
					foreach (IMatchResult item in LiteralValuePropMatcher.MultiMatchAtom(val.LiteralValue, bs, ctxt))
					{
						bs = item;
						yield return bs;
					}
				}
			}
			/// <summary>
			/// Writes (BQBytesLiteralExpr _: ((@`_.LiteralValue` :X))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("BQBytesLiteralExpr _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.LiteralValue` :");
				LiteralValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a BQCollateExpr by its Collate property, which is compared as a node rather than
		/// an atom.
		/// </summary>
		public class BQCollateExprMatcher : BaseTypeMatcher
		{
			private IMatcher CollatePropMatcher;
			public BQCollateExprMatcher(IMatcher CollatePropMatcher) : base()
			{
				this.CollatePropMatcher = CollatePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is BQCollateExpr)
				{
					IMatchResult other;
					BQCollateExpr val = (BQCollateExpr)compound;
					result = new MatchResult(true);
					// MatchCompound is used because Collate is handed over as a node; switching to
					// MatchAtom here would break symmetry with MultiMatchCompound below.
					other = CollatePropMatcher.MatchCompound(val.Collate);
					if (!other.Success)
					{
						return other;
					}
					result = result.Combine(other);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Yields each Collate match built on currBs, or nothing for another node type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is BQCollateExpr)
				{
					BQCollateExpr val = (BQCollateExpr)compound;
					foreach (IMatchResult item in CollatePropMatcher.MultiMatchCompound(val.Collate, bs, ctxt))
					{
						bs = item;
						yield return bs;
					}
				}
			}
			/// <summary>
			/// Writes (BQCollateExpr _: ((@`_.Collate` :X))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("BQCollateExpr _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Collate` :");
				CollatePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a BQDatetimeLiteral by its Literal value through the atom path.
		/// </summary>
		public class BQDatetimeLiteralMatcher : BaseTypeMatcher
		{
			private IMatcher LiteralPropMatcher;
			public BQDatetimeLiteralMatcher(IMatcher LiteralPropMatcher) : base()
			{
				this.LiteralPropMatcher = LiteralPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is BQDatetimeLiteral)
				{
					IMatchResult other;
					BQDatetimeLiteral val = (BQDatetimeLiteral)compound;
					result = new MatchResult(true);
					// The only property check; its failure is returned without being combined into
					// the starting result.
					other = LiteralPropMatcher.MatchAtom(val.Literal);
					if (!other.Success)
					{
						return other;
					}
					result = result.Combine(other);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Yields each atom match of Literal built on currBs, or nothing for another node type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is BQDatetimeLiteral)
				{
					BQDatetimeLiteral val = (BQDatetimeLiteral)compound;
					foreach (IMatchResult item in LiteralPropMatcher.MultiMatchAtom(val.Literal, bs, ctxt))
					{
						bs = item;
						yield return bs;
					}
				}
			}
			/// <summary>
			/// Writes (BQDatetimeLiteral _: ((@`_.Literal` :X))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("BQDatetimeLiteral _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Literal` :");
				LiteralPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a BQIntervalExpr on an optional Sign followed by its Expr.
		/// </summary>
		public class BQIntervalExprMatcher : BaseTypeMatcher
		{
			private OptionMatcher SignPropMatcher;
			private IMatcher ExprPropMatcher;
			public BQIntervalExprMatcher(OptionMatcher SignPropMatcher, IMatcher ExprPropMatcher) : base()
			{
				this.SignPropMatcher = SignPropMatcher;
				this.ExprPropMatcher = ExprPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is BQIntervalExpr)
				{
					IMatchResult other;
					BQIntervalExpr val = (BQIntervalExpr)compound;
					result = new MatchResult(true);
					// Sign is matched only when the node has one and the pattern specifies one; a
					// pattern without Sign matches only nodes without Sign.
					if (val.Sign.HasValue && SignPropMatcher.Specified)
					{
						other = SignPropMatcher.Matcher.MatchCompound(val.Sign.Value);
					}
					else
					{
						// Exactly one side present fails before Expr is looked at.
						if (!((!val.Sign.HasValue) && (!SignPropMatcher.Specified)))
						{
							return MatchResult.Fail;
						}
						other = new MatchResult(true);
					}
					if (!other.Success)
					{
						return other;
					}
					result = result.Combine(other);
					// Expr is always required and is checked only after the Sign step succeeded.
					other = ExprPropMatcher.MatchCompound(val.Expr);
					if (!other.Success)
					{
						return other;
					}
					result = result.Combine(other);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Expr matches are nested inside Sign results, so with 1 Sign result and 2 Expr
			/// matches, 2 states are yielded.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult _bs = currBs;
				if (compound is BQIntervalExpr)
				{
					BQIntervalExpr val = (BQIntervalExpr)compound;
					IEnumerable<IMatchResult> enumerable3;
					if (val.Sign.HasValue && SignPropMatcher.Specified)
					{
						enumerable3 = SignPropMatcher.Matcher.MultiMatchCompound(val.Sign.Value, _bs, ctxt);
					}
					else
					{
						// A Sign mismatch between node and pattern ends the sequence with no
						// results.
						if ((val.Sign.HasValue) || (SignPropMatcher.Specified))
						{
							yield break;
						}
						// Both absent: currBs is passed through unchanged as the only state for
						// the Expr matcher.
						enumerable3 = MatchResult.SingleElementSequence(_bs);
					}
					foreach (IMatchResult outer in enumerable3)
					{
						_bs = outer;
						foreach (IMatchResult inner in ExprPropMatcher.MultiMatchCompound(val.Expr, _bs, ctxt))
						{
							_bs = inner;
							yield return _bs;
						}
					}
				}
			}
			/// <summary>
			/// Writes (BQIntervalExpr _: ((@`_.Sign` :A)&amp;(@`_.Expr` :B))), with the Sign part
			/// printed even when unspecified.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("BQIntervalExpr _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Sign` :");
				SignPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a BQLiteralDataTypeExpression on two required atom properties, DataType and then
		/// Literal.
		/// </summary>
		public class BQLiteralDataTypeExpressionMatcher : BaseTypeMatcher
		{
			private IMatcher DataTypePropMatcher;
			private IMatcher LiteralPropMatcher;
			public BQLiteralDataTypeExpressionMatcher(IMatcher DataTypePropMatcher, IMatcher LiteralPropMatcher) : base()
			{
				this.DataTypePropMatcher = DataTypePropMatcher;
				this.LiteralPropMatcher = LiteralPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is BQLiteralDataTypeExpression)
				{
					IMatchResult other;
					BQLiteralDataTypeExpression val = (BQLiteralDataTypeExpression)compound;
					result = new MatchResult(true);
					// DataType is checked first; its failure is returned without looking at
					// Literal.
					other = DataTypePropMatcher.MatchAtom(val.DataType);
					if (!other.Success)
					{
						return other;
					}
					result = result.Combine(other);
					// Literal is reached only after DataType matched, and its result is folded in
					// the same way.
					other = LiteralPropMatcher.MatchAtom(val.Literal);
					if (!other.Success)
					{
						return other;
					}
					result = result.Combine(other);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Every DataType match is paired with every Literal match that follows from it, so 2
			/// and 3 matches give up to 6 yielded states.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is BQLiteralDataTypeExpression)
				{
					BQLiteralDataTypeExpression val = (BQLiteralDataTypeExpression)compound;
					foreach (IMatchResult outer in DataTypePropMatcher.MultiMatchAtom(val.DataType, bs, ctxt))
					{
						// Resetting bs from each outer result keeps Literal matches from building
						// on a previous inner result.
						bs = outer;
						foreach (IMatchResult inner in LiteralPropMatcher.MultiMatchAtom(val.Literal, bs, ctxt))
						{
							bs = inner;
							yield return bs;
						}
					}
				}
			}
			/// <summary>
			/// Writes (BQLiteralDataTypeExpression _: ((@`_.DataType` :A)&amp;(@`_.Literal` :B))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("BQLiteralDataTypeExpression _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.DataType` :");
				DataTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Literal` :");
				LiteralPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a BQMultipleQuotesLiteralExpr by its LiteralValue alone, in the same way as the
		/// other single-literal matchers.
		/// </summary>
		public class BQMultipleQuotesLiteralExprMatcher : BaseTypeMatcher
		{
			private IMatcher LiteralValuePropMatcher;
			public BQMultipleQuotesLiteralExprMatcher(IMatcher LiteralValuePropMatcher) : base()
			{
				this.LiteralValuePropMatcher = LiteralValuePropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is BQMultipleQuotesLiteralExpr)
				{
					IMatchResult other;
					BQMultipleQuotesLiteralExpr val = (BQMultipleQuotesLiteralExpr)compound;
					result = new MatchResult(true);
					// The atom match of LiteralValue decides the whole result: success combines
					// it, failure returns it directly.
					other = LiteralValuePropMatcher.MatchAtom(val.LiteralValue);
					if (!other.Success)
					{
						return other;
					}
					result = result.Combine(other);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			/// <summary>
			/// Yields each atom match of LiteralValue built on currBs, or nothing for another node
			/// type.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is BQMultipleQuotesLiteralExpr)
				{
					BQMultipleQuotesLiteralExpr val = (BQMultipleQuotesLiteralExpr)compound;
					foreach (IMatchResult item in LiteralValuePropMatcher.MultiMatchAtom(val.LiteralValue, bs, ctxt))
					{
						bs = item;
						yield return bs;
					}
				}
			}
			/// <summary>
			/// Writes (BQMultipleQuotesLiteralExpr _: ((@`_.LiteralValue` :X))).
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("BQMultipleQuotesLiteralExpr _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.LiteralValue` :");
				LiteralValuePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class BQNamedParameterMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Matcher for the Name property, set once by the constructor and not changed
			/// afterwards in the code shown.
			/// </summary>
			private IMatcher NamePropMatcher;
			public BQNamedParameterMatcher(IMatcher NamePropMatcher) : base()
			{
				this.NamePropMatcher = NamePropMatcher;
			}
		}
	}
}
