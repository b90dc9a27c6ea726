/*
 * Matches DB2 syntax-tree nodes against patterns, with one matcher per node type: each first
 * checks the node's runtime type and then compares the node's properties, in a fixed order, using
 * sub-matchers passed to its constructor. Match gives a single answer: it merges each property's
 * result into a running result with Combine, and returns at the first property that fails.
 * MultiMatchCompound lazily yields every way the node can match. It nests one loop per property,
 * and each loop hands the binding state built so far to the next property's matcher. Optional
 * properties use an OptionMatcher and succeed only when the node's value and the pattern agree on
 * whether the value is present. GenerateMatchinePattern writes the same property order out as a
 * textual pattern.
 */
#pragma warning disable CS0162

namespace Miberia.DB2.Sql.Ast.AMG
{
	using System.Collections.Generic;
	using System.Text;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Tools.Matching;
	using Miberia.AnsiSql.AST;

	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class Db2TableFunctionExprMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Keeps the two sub-matchers: FunctionName is matched as a single compound, and Expr
			/// is matched as a sequence of SqlExpr items.
			/// </summary>
			public Db2TableFunctionExprMatcher(IMatcher FunctionNamePropMatcher,
				ISeqMatcher<SqlExpr> ExprPropMatcher)
			{
				this.FunctionNamePropMatcher = FunctionNamePropMatcher;
				this.ExprPropMatcher = ExprPropMatcher;
			}

			/// <summary>
			/// Returns MatchResult.Fail for any node that is not a Db2TableFunctionExpr. When a
			/// property fails, the result returned is that property's own failing result rather
			/// than MatchResult.Fail, so the caller sees why the match failed.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2TableFunctionExpr)
				{
					Db2TableFunctionExpr other = (Db2TableFunctionExpr) compound;
					// Starts from an empty successful result so that each property result has
					// something to be combined into. If there were no properties, this alone would
					// be returned.
					IMatchResult result = new MatchResult(true);
					IMatchResult propResult;
					propResult = FunctionNamePropMatcher.MatchCompound(other.FunctionName);
					if (!propResult.Success) { return propResult; }
					result = result.Combine(propResult);
					// The sequence matcher starts at position 0, so the pattern is applied to the
					// Expr list from its first element.
					propResult = ExprPropMatcher.Match(0, other.Expr);
					if (!propResult.Success) { return propResult; }
					result = result.Combine(propResult);

					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Yields every combination of the ways FunctionName and then Expr can match. For
			/// example, 2 name results, each followed by 3 Expr results, gives 6 yields. A node of
			/// another type yields an empty sequence instead of a failing result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is Db2TableFunctionExpr)
				{
					Db2TableFunctionExpr other = (Db2TableFunctionExpr) compound;
					foreach (IMatchResult propResult1 in FunctionNamePropMatcher.MultiMatchCompound(other.FunctionName, result, ctxt))
					{
						result = propResult1;
						// Passes the state reached by the current name match, so bindings made
						// while matching FunctionName are visible when Expr is matched and carry
						// into every result yielded.
						foreach (IMatchResult propResult2 in ExprPropMatcher.MultiMatch(0, other.Expr, result, ctxt))
						{
							result = propResult2;
							yield return result;
						}
					}
				}
			}

			/// <summary>
			/// Writes "(Db2TableFunctionExpr _: ((@`_.FunctionName` :…)&amp;(@`_.Expr` :…)))", with
			/// each sub-matcher's own pattern in place of the dots. The three parentheses opened
			/// before the first property are closed by the last two Appends together with the first
			/// property's closing parenthesis.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2TableFunctionExpr _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.FunctionName` :");
				FunctionNamePropMatcher.GenerateMatchinePattern(builder);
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
		/// Matches a Db2TableFunctionReference on three properties in order: FunctionExpression,
		/// then the optional CardinalityClause, then the Options sequence.
		/// </summary>
		public class Db2TableFunctionReferenceMatcher : BaseTypeMatcher
		{
			IMatcher FunctionExpressionPropMatcher;
			/// <summary>
			/// Its Specified flag records whether the pattern expects a cardinality clause, and
			/// Matcher is the matcher used when it does.
			/// </summary>
			OptionMatcher CardinalityClausePropMatcher;
			ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher;
			public Db2TableFunctionReferenceMatcher(IMatcher FunctionExpressionPropMatcher,
				OptionMatcher CardinalityClausePropMatcher,
				ISeqMatcher<ISqlTableFactorOption> OptionsPropMatcher)
			{
				this.FunctionExpressionPropMatcher = FunctionExpressionPropMatcher;
				this.CardinalityClausePropMatcher = CardinalityClausePropMatcher;
				this.OptionsPropMatcher = OptionsPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2TableFunctionReference)
				{
					Db2TableFunctionReference other = (Db2TableFunctionReference) compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult propResult;
					propResult = FunctionExpressionPropMatcher.MatchCompound(other.FunctionExpression);
					if (!propResult.Success) { return propResult; }
					result = result.Combine(propResult);
					// There are four cases. If the node has a clause and the pattern specifies
					// one, the inner matcher decides. If both are absent, the property matches. If
					// only one side has it, the property fails. For example, a node with a clause
					// checked against an unspecified pattern fails here and returns before Options
					// is examined.
					if (other.CardinalityClause.HasValue && CardinalityClausePropMatcher.Specified)
					{
						propResult = CardinalityClausePropMatcher.Matcher
							.MatchCompound(other.CardinalityClause.Value);
					}
					else if (!other.CardinalityClause.HasValue && !CardinalityClausePropMatcher.Specified)
					{
						propResult = new MatchResult(true);
					}
					else
					{
						propResult = MatchResult.Fail;
					}
					if (!propResult.Success) { return propResult; }
					result = result.Combine(propResult);
					// Options is matched as a sequence starting at its first element.
					propResult = OptionsPropMatcher.Match(0, other.Options);
					if (!propResult.Success) { return propResult; }
					result = result.Combine(propResult);

					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Yields, for each FunctionExpression match, each CardinalityClause outcome, and for
			/// each of those, each Options match. The state is threaded through all three levels.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is Db2TableFunctionReference)
				{
					Db2TableFunctionReference other = (Db2TableFunctionReference) compound;
					foreach (IMatchResult propResult1 in FunctionExpressionPropMatcher.MultiMatchCompound(other.FunctionExpression, result, ctxt))
					{
						result = propResult1;
						IEnumerable<IMatchResult> enumerable1;
						// Whether the clause is present does not depend on the current iteration,
						// so a presence mismatch would be the same every time. The break leaves
						// the outer loop, and the method then yields nothing more.
						if (other.CardinalityClause.HasValue &&
								CardinalityClausePropMatcher.Specified)
						{
							enumerable1 = CardinalityClausePropMatcher.Matcher
								.MultiMatchCompound(other.CardinalityClause.Value, result, ctxt);
						}
						else if (!other.CardinalityClause.HasValue &&
								!CardinalityClausePropMatcher.Specified)
						{
							// When both the node and the pattern lack the clause, the current
							// state is passed through unchanged as a single result, so the Options
							// loop still runs once.
							enumerable1 = MatchResult.SingleElementSequence(result);
						}
						else
						{
							break;
						}
						foreach (IMatchResult propResult2 in enumerable1)
						{
							result = propResult2;
							foreach (IMatchResult propResult3 in OptionsPropMatcher.MultiMatch(0, other.Options, result, ctxt))
							{
								result = propResult3;
								yield return result;
							}
						}
					}
				}
			}

			/// <summary>
			/// Joins the three property patterns with "&amp;" in the same order that Match checks
			/// them. The OptionMatcher writes its own pattern, whether or not a clause is
			/// specified.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2TableFunctionReference _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.FunctionExpression` :");
				FunctionExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.CardinalityClause` :");
				CardinalityClausePropMatcher.GenerateMatchinePattern(builder);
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
		/// <summary>
		/// Matches a Db2TimeDelimOption by matching its single Value property as a compound.
		/// </summary>
		public class Db2TimeDelimOptionMatcher : BaseTypeMatcher
		{
			IMatcher ValuePropMatcher;
			public Db2TimeDelimOptionMatcher(IMatcher ValuePropMatcher)
			{
				this.ValuePropMatcher = ValuePropMatcher;
			}

			/// <summary>
			/// The result is Fail for another node type, the Value matcher's failing result if
			/// Value fails, and otherwise that result combined into an empty success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2TimeDelimOption)
				{
					Db2TimeDelimOption other = (Db2TimeDelimOption) compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult propResult;
					propResult = ValuePropMatcher.MatchCompound(other.Value);
					if (!propResult.Success) { return propResult; }
					result = result.Combine(propResult);

					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Yields each result of the Value matcher directly, each one built on the incoming
			/// state currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is Db2TimeDelimOption)
				{
					Db2TimeDelimOption other = (Db2TimeDelimOption) compound;
					foreach (IMatchResult propResult1 in ValuePropMatcher.MultiMatchCompound(other.Value, result, ctxt))
					{
						result = propResult1;
						yield return result;
					}
				}
			}

			/// <summary>
			/// Writes "(Db2TimeDelimOption _: ((@`_.Value` :…)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2TimeDelimOption _");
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
		/// Has the same structure as the TimeDelim matcher; only the node type tested and the type
		/// name written into the pattern differ.
		/// </summary>
		public class Db2TimeFormatOptionMatcher : BaseTypeMatcher
		{
			IMatcher ValuePropMatcher;
			public Db2TimeFormatOptionMatcher(IMatcher ValuePropMatcher)
			{
				this.ValuePropMatcher = ValuePropMatcher;
			}

			/// <summary>
			/// Value is compared as a compound; the node has no other property to check.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2TimeFormatOption)
				{
					Db2TimeFormatOption other = (Db2TimeFormatOption) compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult propResult;
					propResult = ValuePropMatcher.MatchCompound(other.Value);
					if (!propResult.Success) { return propResult; }
					result = result.Combine(propResult);

					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Yields one result for each way Value matches, starting from currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is Db2TimeFormatOption)
				{
					Db2TimeFormatOption other = (Db2TimeFormatOption) compound;
					foreach (IMatchResult propResult1 in ValuePropMatcher.MultiMatchCompound(other.Value, result, ctxt))
					{
						result = propResult1;
						yield return result;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2TimeFormatOption _");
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
		/// Compares Keyword and Mode as atoms, using MatchAtom and MultiMatchAtom instead of the
		/// compound calls the other matchers use.
		/// </summary>
		public class Db2TimeRoundNanosOrTimeExtraZerosOptionMatcher : BaseTypeMatcher
		{
			IMatcher KeywordPropMatcher;
			IMatcher ModePropMatcher;
			public Db2TimeRoundNanosOrTimeExtraZerosOptionMatcher(IMatcher KeywordPropMatcher,
				IMatcher ModePropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.ModePropMatcher = ModePropMatcher;
			}

			/// <summary>
			/// Keyword is checked first; if it fails, Mode is never examined and Keyword's failing
			/// result is returned.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2TimeRoundNanosOrTimeExtraZerosOption)
				{
					Db2TimeRoundNanosOrTimeExtraZerosOption other = (Db2TimeRoundNanosOrTimeExtraZerosOption) compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult propResult;
					propResult = KeywordPropMatcher.MatchAtom(other.Keyword);
					if (!propResult.Success) { return propResult; }
					result = result.Combine(propResult);
					propResult = ModePropMatcher.MatchAtom(other.Mode);
					if (!propResult.Success) { return propResult; }
					result = result.Combine(propResult);

					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// For each Keyword match, yields every Mode match that starts from the state that
			/// Keyword match produced.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is Db2TimeRoundNanosOrTimeExtraZerosOption)
				{
					Db2TimeRoundNanosOrTimeExtraZerosOption other = (Db2TimeRoundNanosOrTimeExtraZerosOption) compound;
					foreach (IMatchResult propResult1 in KeywordPropMatcher.MultiMatchAtom(other.Keyword, result, ctxt))
					{
						result = propResult1;
						foreach (IMatchResult propResult2 in ModePropMatcher.MultiMatchAtom(other.Mode, result, ctxt))
						{
							result = propResult2;
							yield return result;
						}
					}
				}
			}

			/// <summary>
			/// Writes the Keyword and Mode sub-patterns joined by "&amp;" inside the
			/// Db2TimeRoundNanosOrTimeExtraZerosOption wrapper.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2TimeRoundNanosOrTimeExtraZerosOption _");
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
		/// Matches a Db2TimestampFormatOption on its single Value property, compared as a compound.
		/// </summary>
		public class Db2TimestampFormatOptionMatcher : BaseTypeMatcher
		{
			IMatcher ValuePropMatcher;
			public Db2TimestampFormatOptionMatcher(IMatcher ValuePropMatcher)
			{
				this.ValuePropMatcher = ValuePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2TimestampFormatOption)
				{
					Db2TimestampFormatOption other = (Db2TimestampFormatOption) compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult propResult;
					propResult = ValuePropMatcher.MatchCompound(other.Value);
					if (!propResult.Success) { return propResult; }
					result = result.Combine(propResult);

					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Yields each result of the Value matcher directly, each one built on currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is Db2TimestampFormatOption)
				{
					Db2TimestampFormatOption other = (Db2TimestampFormatOption) compound;
					foreach (IMatchResult propResult1 in ValuePropMatcher.MultiMatchCompound(other.Value, result, ctxt))
					{
						result = propResult1;
						yield return result;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2TimestampFormatOption _");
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
		/// Matches a Db2TrimBlanksOption on its single Mode property, which is compared as an atom.
		/// </summary>
		public class Db2TrimBlanksOptionMatcher : BaseTypeMatcher
		{
			IMatcher ModePropMatcher;
			public Db2TrimBlanksOptionMatcher(IMatcher ModePropMatcher)
			{
				this.ModePropMatcher = ModePropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2TrimBlanksOption)
				{
					Db2TrimBlanksOption other = (Db2TrimBlanksOption) compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult propResult;
					propResult = ModePropMatcher.MatchAtom(other.Mode);
					if (!propResult.Success) { return propResult; }
					result = result.Combine(propResult);

					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Yields each atom match of Mode, starting from currBs.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is Db2TrimBlanksOption)
				{
					Db2TrimBlanksOption other = (Db2TrimBlanksOption) compound;
					foreach (IMatchResult propResult1 in ModePropMatcher.MultiMatchAtom(other.Mode, result, ctxt))
					{
						result = propResult1;
						yield return result;
					}
				}
			}

			/// <summary>
			/// Writes "(Db2TrimBlanksOption _: ((@`_.Mode` :…)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2TrimBlanksOption _");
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
		/// Matches the node on two atom properties, Keyword and then Mode, in the same way as the
		/// TimeRoundNanos matcher.
		/// </summary>
		public class Db2TruncStringTrucateStringOptionMatcher : BaseTypeMatcher
		{
			IMatcher KeywordPropMatcher;
			IMatcher ModePropMatcher;
			public Db2TruncStringTrucateStringOptionMatcher(IMatcher KeywordPropMatcher,
				IMatcher ModePropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.ModePropMatcher = ModePropMatcher;
			}

			/// <summary>
			/// Keyword is checked before Mode; the first failure is returned and the later property
			/// is skipped.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2TruncStringTrucateStringOption)
				{
					Db2TruncStringTrucateStringOption other = (Db2TruncStringTrucateStringOption) compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult propResult;
					propResult = KeywordPropMatcher.MatchAtom(other.Keyword);
					if (!propResult.Success) { return propResult; }
					result = result.Combine(propResult);
					propResult = ModePropMatcher.MatchAtom(other.Mode);
					if (!propResult.Success) { return propResult; }
					result = result.Combine(propResult);

					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// The nested loops mean each yielded result carries the bindings from both the Keyword
			/// and the Mode atom matches.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is Db2TruncStringTrucateStringOption)
				{
					Db2TruncStringTrucateStringOption other = (Db2TruncStringTrucateStringOption) compound;
					foreach (IMatchResult propResult1 in KeywordPropMatcher.MultiMatchAtom(other.Keyword, result, ctxt))
					{
						result = propResult1;
						foreach (IMatchResult propResult2 in ModePropMatcher.MultiMatchAtom(other.Mode, result, ctxt))
						{
							result = propResult2;
							yield return result;
						}
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2TruncStringTrucateStringOption _");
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
		/// Matches a Db2TypedTableOption on two optional properties, TableHierarchy and then
		/// TypedElement, each governed by its own OptionMatcher.
		/// </summary>
		public class Db2TypedTableOptionMatcher : BaseTypeMatcher
		{
			OptionMatcher TableHierarchyPropMatcher;
			OptionMatcher TypedElementPropMatcher;
			public Db2TypedTableOptionMatcher(OptionMatcher TableHierarchyPropMatcher,
				OptionMatcher TypedElementPropMatcher)
			{
				this.TableHierarchyPropMatcher = TableHierarchyPropMatcher;
				this.TypedElementPropMatcher = TypedElementPropMatcher;
			}

			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2TypedTableOption)
				{
					Db2TypedTableOption other = (Db2TypedTableOption) compound;
					IMatchResult result = new MatchResult(true);
					IMatchResult propResult;
					// Uses the same four-way presence rule as the cardinality clause. If the
					// node's TableHierarchy presence and the pattern's Specified flag disagree,
					// the match fails before TypedElement is looked at.
					if (other.TableHierarchy.HasValue && TableHierarchyPropMatcher.Specified)
					{
						propResult = TableHierarchyPropMatcher.Matcher
							.MatchCompound(other.TableHierarchy.Value);
					}
					else if (!other.TableHierarchy.HasValue && !TableHierarchyPropMatcher.Specified)
					{
						propResult = new MatchResult(true);
					}
					else
					{
						propResult = MatchResult.Fail;
					}
					if (!propResult.Success) { return propResult; }
					result = result.Combine(propResult);
					// Applies the same rule to TypedElement. The match succeeds only when both
					// optional properties agree with the pattern on presence and, where present,
					// match.
					if (other.TypedElement.HasValue && TypedElementPropMatcher.Specified)
					{
						propResult = TypedElementPropMatcher.Matcher
							.MatchCompound(other.TypedElement.Value);
					}
					else if (!other.TypedElement.HasValue && !TypedElementPropMatcher.Specified)
					{
						propResult = new MatchResult(true);
					}
					else
					{
						propResult = MatchResult.Fail;
					}
					if (!propResult.Success) { return propResult; }
					result = result.Combine(propResult);

					return result;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// Each optional property produces either its matcher's results, or the unchanged state
			/// as a single result when both sides lack the value. These are enumerated in two
			/// nested levels.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is Db2TypedTableOption)
				{
					Db2TypedTableOption other = (Db2TypedTableOption) compound;
					IEnumerable<IMatchResult> enumerable1;
					if (other.TableHierarchy.HasValue && TableHierarchyPropMatcher.Specified)
					{
						enumerable1 = TableHierarchyPropMatcher.Matcher
							.MultiMatchCompound(other.TableHierarchy.Value, result, ctxt);
					}
					else if (!other.TableHierarchy.HasValue && !TableHierarchyPropMatcher.Specified)
					{
						enumerable1 = MatchResult.SingleElementSequence(result);
					}
					else
					{
						// A presence mismatch on TableHierarchy ends the enumeration before any
						// result is yielded.
						yield break;
					}
					foreach (IMatchResult propResult1 in enumerable1)
					{
						result = propResult1;
						IEnumerable<IMatchResult> enumerable2;
						if (other.TypedElement.HasValue && TypedElementPropMatcher.Specified)
						{
							enumerable2 = TypedElementPropMatcher.Matcher.MultiMatchCompound(other.TypedElement.Value, result, ctxt);
						}
						else if (!other.TypedElement.HasValue && !TypedElementPropMatcher.Specified)
						{
							enumerable2 = MatchResult.SingleElementSequence(result);
						}
						else
						{
							// A presence mismatch on TypedElement leaves the loop over
							// TableHierarchy results. Because presence is the same on every
							// iteration, no results are yielded at all.
							break;
						}
						foreach (IMatchResult propResult2 in enumerable2)
						{
							result = propResult2;
							yield return result;
						}
					}
				}
			}

			/// <summary>
			/// Writes the TableHierarchy and TypedElement option patterns joined by "&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("Db2TypedTableOption _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TableHierarchy` :");
				TableHierarchyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.TypedElement` :");
				TypedElementPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class Db2WaitForOutcomeMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Takes no sub-matchers, because no properties of the node are compared.
			/// </summary>
			public Db2WaitForOutcomeMatcher()
			{
			}

			/// <summary>
			/// Succeeds with an empty result for any Db2WaitForOutcome, whatever its contents, and
			/// fails for every other node type.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is Db2WaitForOutcome)
				{
					Db2WaitForOutcome other = (Db2WaitForOutcome) compound;
					IMatchResult result = new MatchResult(true);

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
