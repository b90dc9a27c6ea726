/*
 * Matches Spark SQL syntax-tree nodes against patterns built from one sub-matcher per node
 * property, and writes each pattern back out as text. Every matcher first checks the node's
 * runtime type and then visits its properties in a fixed order. Match returns a single combined
 * result and stops at the first property that fails. MultiMatchCompound threads the binding state
 * through nested enumerations, so that every result of one property's matcher becomes the starting
 * state for the next property. For an optional property, the node's HasValue must agree with the
 * OptionMatcher's Specified flag.
 */
#pragma warning disable CS0108, CS0219, CS8019
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Miberia.AnsiSql.AST;

#pragma warning disable CS1591


namespace Miberia.Spark.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class SparkLocalVariableSetMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Yields every binding state that matches both VariableName and Expression. Each name
			/// result seeds the expression matcher, so 2 name results with 3 expression results
			/// each give up to 6 yields. A compound of any other type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is SparkLocalVariableSet)
				{
					var c = (SparkLocalVariableSet)compound;
					foreach (var bc in VariableNamePropMatcher.MultiMatchCompound(c.VariableName, bs, ctxt))
					{
						// The outer loop reassigns bs on every pass, so the expression matcher
						// starts from this name result's bindings and not from states left over by
						// an earlier pass of the inner loop.
						bs = bc;
						foreach (var ba in ExpressionPropMatcher.MultiMatchCompound(c.Expression, bs, ctxt))
						{
							bs = ba;
							yield return bs;
						}
					}
				}
			}
			/// <summary>
			/// Emits the type name and then each property clause joined by "&amp;". With a name
			/// pattern N and an expression pattern E, the output is "(SparkLocalVariableSet _:
			/// ((@`_.VariableName` :N)&amp;(@`_.Expression` :E)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SparkLocalVariableSet _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.VariableName` :");
				VariableNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Expression` :");
				ExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a SparkLocalVariableSetParen through six properties in declaration order: four
		/// optional atom tokens, a compound VariablesNames and a SqlExpr sequence VariablesExpre.
		/// The order is the same in Match, MultiMatchCompound and the generated pattern.
		/// </summary>
		public class SparkLocalVariableSetParenMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Each OptionMatcher pairs a Specified flag with an inner Matcher that is used only
			/// when both the flag and the node's value are present.
			/// </summary>
			private OptionMatcher LparPropMatcher;
			private IMatcher VariablesNamesPropMatcher;
			private OptionMatcher RparPropMatcher;
			private OptionMatcher Lpar2PropMatcher;
			private ISeqMatcher<SqlExpr> VariablesExprePropMatcher;
			private OptionMatcher Rpar2PropMatcher;
			public SparkLocalVariableSetParenMatcher(OptionMatcher LparPropMatcher, IMatcher VariablesNamesPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher Lpar2PropMatcher, ISeqMatcher<SqlExpr> VariablesExprePropMatcher, OptionMatcher Rpar2PropMatcher)
			{
				this.LparPropMatcher = LparPropMatcher;
				this.VariablesNamesPropMatcher = VariablesNamesPropMatcher;
				this.RparPropMatcher = RparPropMatcher;
				this.Lpar2PropMatcher = Lpar2PropMatcher;
				this.VariablesExprePropMatcher = VariablesExprePropMatcher;
				this.Rpar2PropMatcher = Rpar2PropMatcher;
			}
			/// <summary>
			/// Single-shot match. It returns the first failing property result as soon as one
			/// appears, or the combination of all six results. A compound of the wrong type gives
			/// MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SparkLocalVariableSetParen)
				{
					var c = (SparkLocalVariableSetParen)compound;
					// Seeds the accumulator with an empty success, so the first Combine has
					// something to merge into.
					IMatchResult rb = new MatchResult(true);
					IMatchResult ra;
					// Presence rule for an optional token. If the token is present and the pattern
					// specifies it, the inner matcher decides. If both are absent, the step
					// succeeds with nothing bound. If the token is present but unspecified, or
					// absent but specified, the match fails.
					if (c.Lpar.HasValue && LparPropMatcher.Specified)
					{
						ra = LparPropMatcher.Matcher.MatchAtom(c.Lpar.Value);
					}
					else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
					{
						ra = new MatchResult(true);
					}
					else
					{
						ra = MatchResult.Fail;
					}
					if (!ra.Success)
					{
						// The failing result itself is returned, not rb, so bindings gathered from
						// earlier properties are dropped.
						return ra;
					}
					rb = rb.Combine(ra);
					ra = VariablesNamesPropMatcher.MatchCompound(c.VariablesNames);
					if (!ra.Success)
					{
						return ra;
					}
					rb = rb.Combine(ra);
					if (c.Rpar.HasValue && RparPropMatcher.Specified)
					{
						ra = RparPropMatcher.Matcher.MatchAtom(c.Rpar.Value);
					}
					else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
					{
						ra = new MatchResult(true);
					}
					else
					{
						ra = MatchResult.Fail;
					}
					if (!ra.Success)
					{
						return ra;
					}
					rb = rb.Combine(ra);
					if (c.Lpar2.HasValue && Lpar2PropMatcher.Specified)
					{
						ra = Lpar2PropMatcher.Matcher.MatchAtom(c.Lpar2.Value);
					}
					else if (!c.Lpar2.HasValue && !Lpar2PropMatcher.Specified)
					{
						ra = new MatchResult(true);
					}
					else
					{
						ra = MatchResult.Fail;
					}
					if (!ra.Success)
					{
						return ra;
					}
					rb = rb.Combine(ra);
					// The sequence matcher is started at index 0 of VariablesExpre.
					ra = VariablesExprePropMatcher.Match(0, c.VariablesExpre);
					if (!ra.Success)
					{
						return ra;
					}
					rb = rb.Combine(ra);
					if (c.Rpar2.HasValue && Rpar2PropMatcher.Specified)
					{
						ra = Rpar2PropMatcher.Matcher.MatchAtom(c.Rpar2.Value);
					}
					else if (!c.Rpar2.HasValue && !Rpar2PropMatcher.Specified)
					{
						ra = new MatchResult(true);
					}
					else
					{
						ra = MatchResult.Fail;
					}
					if (!ra.Success)
					{
						return ra;
					}
					rb = rb.Combine(ra);
					return rb;
				}
				return MatchResult.Fail;
			}
			/// <summary>
			/// Nests one enumeration per property in the same order as Match. A result is yielded
			/// only after all six properties have matched in turn, so the number of yields is the
			/// product of the alternatives each step gives for its incoming state.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is SparkLocalVariableSetParen)
				{
					var c = (SparkLocalVariableSetParen)compound;
					IEnumerable<IMatchResult> iter1;
					if (c.Lpar.HasValue && LparPropMatcher.Specified)
					{
						iter1 = LparPropMatcher.Matcher.MultiMatchAtom(c.Lpar.Value, bs, ctxt);
					}
					else if (!c.Lpar.HasValue && !LparPropMatcher.Specified)
					{
						// Passing bs through unchanged as a one-element sequence lets the next
						// nested loop run exactly once when the token is absent on both sides.
						iter1 = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						// Stops before any enumeration starts when Lpar's presence disagrees with
						// the pattern.
						yield break;
					}
					foreach (var bcb in iter1)
					{
						IEnumerable<IMatchResult> iterVar1;
						bs = bcb;
						foreach (var bca in VariablesNamesPropMatcher.MultiMatchCompound(c.VariablesNames, bs, ctxt))
						{
							IEnumerable<IMatchResult> iter3;
							bs = bca;
							if (c.Rpar.HasValue && RparPropMatcher.Specified)
							{
								iterVar1 = RparPropMatcher.Matcher.MultiMatchAtom(c.Rpar.Value, bs, ctxt);
							}
							else if (!c.Rpar.HasValue && !RparPropMatcher.Specified)
							{
								iterVar1 = MatchResult.SingleElementSequence(bs);
							}
							else
							{
								// This yield break ends the whole enumeration, not just this inner
								// loop. That is equivalent here because the Rpar check depends
								// only on the node and the matcher, not on bs, so it would fail on
								// every outer pass.
								yield break;
							}
							foreach (var bbz in iterVar1)
							{
								IEnumerable<IMatchResult> iter2;
								// From here on bs holds the state after Rpar. The later
								// assignments to bs overwrite it, and the enclosing loops reset it
								// on their next pass.
								bs = bbz;
								if (c.Lpar2.HasValue && Lpar2PropMatcher.Specified)
								{
									iter3 = Lpar2PropMatcher.Matcher.MultiMatchAtom(c.Lpar2.Value, bs, ctxt);
								}
								else if (!c.Lpar2.HasValue && !Lpar2PropMatcher.Specified)
								{
									iter3 = MatchResult.SingleElementSequence(bs);
								}
								else
								{
									// Same reasoning as for Rpar: the Lpar2 presence check does
									// not vary with bs, so ending the whole enumeration loses no
									// results.
									yield break;
								}
								foreach (var bcc in iter3)
								{
									bs = bcc;
									foreach (var bd in VariablesExprePropMatcher.MultiMatch(0, c.VariablesExpre, bs, ctxt))
									{
										bs = bd;
										if (c.Rpar2.HasValue && Rpar2PropMatcher.Specified)
										{
											iter2 = Rpar2PropMatcher.Matcher.MultiMatchAtom(c.Rpar2.Value, bs, ctxt);
										}
										else if (!c.Rpar2.HasValue && !Rpar2PropMatcher.Specified)
										{
											iter2 = MatchResult.SingleElementSequence(bs);
										}
										else
										{
											// The Rpar2 check is made once for each
											// expression-sequence result. Because it depends only
											// on the node, a mismatch would repeat on every pass,
											// so stopping the whole enumeration is equivalent.
											yield break;
										}
										foreach (var bce in iter2)
										{
											bs = bce;
											yield return bs;
										}
									}
								}
							}
						}
					}
				}
			}
			/// <summary>
			/// Writes all six property clauses, joined by "&amp;" in matching order, including the
			/// optional tokens. How an unspecified option prints is left to OptionMatcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SparkLocalVariableSetParen _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Lpar` :");
				LparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.VariablesNames` :");
				VariablesNamesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Rpar` :");
				RparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Lpar2` :");
				Lpar2PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.VariablesExpre` :");
				VariablesExprePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Rpar2` :");
				Rpar2PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a SparkMaskClause through a required compound Literal followed by an optional
		/// compound SparkUsingColumns.
		/// </summary>
		public class SparkMaskClauseMatcher : BaseTypeMatcher
		{
			private IMatcher LiteralPropMatcher;
			private OptionMatcher SparkUsingColumnsPropMatcher;
			public SparkMaskClauseMatcher(IMatcher LiteralPropMatcher, OptionMatcher SparkUsingColumnsPropMatcher)
			{
				this.LiteralPropMatcher = LiteralPropMatcher;
				this.SparkUsingColumnsPropMatcher = SparkUsingColumnsPropMatcher;
			}
			/// <summary>
			/// The Literal result is checked first. A failure there returns at once without looking
			/// at SparkUsingColumns.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SparkMaskClause)
				{
					var c = (SparkMaskClause)compound;
					IMatchResult rb = new MatchResult(true);
					IMatchResult ra;
					ra = LiteralPropMatcher.MatchCompound(c.Literal);
					if (!ra.Success)
					{
						return ra;
					}
					rb = rb.Combine(ra);
					// SparkUsingColumns holds a compound, so the inner matcher is called with
					// MatchCompound on the unwrapped Value, unlike the atom tokens of the paren
					// matcher.
					if (c.SparkUsingColumns.HasValue && SparkUsingColumnsPropMatcher.Specified)
					{
						ra = SparkUsingColumnsPropMatcher.Matcher.MatchCompound(c.SparkUsingColumns.Value);
					}
					else if (!c.SparkUsingColumns.HasValue && !SparkUsingColumnsPropMatcher.Specified)
					{
						ra = new MatchResult(true);
					}
					else
					{
						ra = MatchResult.Fail;
					}
					if (!ra.Success)
					{
						return ra;
					}
					rb = rb.Combine(ra);
					return rb;
				}
				return MatchResult.Fail;
			}
			/// <summary>
			/// Each Literal result seeds the SparkUsingColumns step. With the option absent on both
			/// sides, each Literal result is yielded once, unchanged.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is SparkMaskClause)
				{
					var c = (SparkMaskClause)compound;
					foreach (var bf in LiteralPropMatcher.MultiMatchCompound(c.Literal, bs, ctxt))
					{
						IEnumerable<IMatchResult> iter1;
						bs = bf;
						if (c.SparkUsingColumns.HasValue && SparkUsingColumnsPropMatcher.Specified)
						{
							iter1 = SparkUsingColumnsPropMatcher.Matcher.MultiMatchCompound(c.SparkUsingColumns.Value, bs, ctxt);
						}
						else if (!c.SparkUsingColumns.HasValue && !SparkUsingColumnsPropMatcher.Specified)
						{
							iter1 = MatchResult.SingleElementSequence(bs);
						}
						else
						{
							// The presence check depends only on the node and the pattern, so
							// leaving the whole enumeration here loses nothing the other Literal
							// results could have produced.
							yield break;
						}
						foreach (var bg in iter1)
						{
							bs = bg;
							yield return bs;
						}
					}
				}
			}
			/// <summary>
			/// For example, with the literal pattern L and the option pattern U, the output is
			/// "(SparkMaskClause _: ((@`_.Literal` :L)&amp;(@`_.SparkUsingColumns` :U)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SparkMaskClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Literal` :");
				LiteralPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.SparkUsingColumns` :");
				SparkUsingColumnsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a SparkName by its single Ident property, which is matched as an atom rather
		/// than a compound.
		/// </summary>
		public class SparkNameMatcher : BaseTypeMatcher
		{
			private IMatcher IdentPropMatcher;
			public SparkNameMatcher(IMatcher IdentPropMatcher)
			{
				this.IdentPropMatcher = IdentPropMatcher;
			}
			/// <summary>
			/// With one property, the result is either the failing Ident result or that result
			/// combined into an empty success.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SparkName)
				{
					var c = (SparkName)compound;
					IMatchResult rb = new MatchResult(true);
					IMatchResult ra;
					ra = IdentPropMatcher.MatchAtom(c.Ident);
					if (!ra.Success)
					{
						return ra;
					}
					rb = rb.Combine(ra);
					return rb;
				}
				return MatchResult.Fail;
			}
			/// <summary>
			/// Yields one binding state for each result of the Ident atom matcher. A node of
			/// another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is SparkName)
				{
					var c = (SparkName)compound;
					foreach (var bd in IdentPropMatcher.MultiMatchAtom(c.Ident, bs, ctxt))
					{
						bs = bd;
						yield return bs;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SparkName _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Ident` :");
				IdentPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a SparkOptimize through a required compound TableName and two optional
		/// compounds, WhereClause and ZOrder, in that order.
		/// </summary>
		public class SparkOptimizeMatcher : BaseTypeMatcher
		{
			private IMatcher TableNamePropMatcher;
			private OptionMatcher WhereClausePropMatcher;
			private OptionMatcher ZOrderPropMatcher;
			public SparkOptimizeMatcher(IMatcher TableNamePropMatcher, OptionMatcher WhereClausePropMatcher, OptionMatcher ZOrderPropMatcher)
			{
				this.TableNamePropMatcher = TableNamePropMatcher;
				this.WhereClausePropMatcher = WhereClausePropMatcher;
				this.ZOrderPropMatcher = ZOrderPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SparkOptimize)
				{
					var c = (SparkOptimize)compound;
					IMatchResult rb = new MatchResult(true);
					IMatchResult ra;
					ra = TableNamePropMatcher.MatchCompound(c.TableName);
					if (!ra.Success)
					{
						return ra;
					}
					rb = rb.Combine(ra);
					// Same presence rule as the other options. A node with a WHERE clause does not
					// match a pattern that leaves WhereClause unspecified.
					if (c.WhereClause.HasValue && WhereClausePropMatcher.Specified)
					{
						ra = WhereClausePropMatcher.Matcher.MatchCompound(c.WhereClause.Value);
					}
					else if (!c.WhereClause.HasValue && !WhereClausePropMatcher.Specified)
					{
						ra = new MatchResult(true);
					}
					else
					{
						ra = MatchResult.Fail;
					}
					if (!ra.Success)
					{
						return ra;
					}
					rb = rb.Combine(ra);
					// ZOrder is reached only after TableName and WhereClause have both succeeded.
					if (c.ZOrder.HasValue && ZOrderPropMatcher.Specified)
					{
						ra = ZOrderPropMatcher.Matcher.MatchCompound(c.ZOrder.Value);
					}
					else if (!c.ZOrder.HasValue && !ZOrderPropMatcher.Specified)
					{
						ra = new MatchResult(true);
					}
					else
					{
						ra = MatchResult.Fail;
					}
					if (!ra.Success)
					{
						return ra;
					}
					rb = rb.Combine(ra);
					return rb;
				}
				return MatchResult.Fail;
			}
			/// <summary>
			/// Three nested levels, TableName then WhereClause then ZOrder, each seeded with the
			/// state from the level before it.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is SparkOptimize)
				{
					var c = (SparkOptimize)compound;
					foreach (var be in TableNamePropMatcher.MultiMatchCompound(c.TableName, bs, ctxt))
					{
						IEnumerable<IMatchResult> iterVar3;
						bs = be;
						if (c.WhereClause.HasValue && WhereClausePropMatcher.Specified)
						{
							iterVar3 = WhereClausePropMatcher.Matcher.MultiMatchCompound(c.WhereClause.Value, bs, ctxt);
						}
						else if (!c.WhereClause.HasValue && !WhereClausePropMatcher.Specified)
						{
							iterVar3 = MatchResult.SingleElementSequence(bs);
						}
						else
						{
							// Ends the whole enumeration on a WhereClause presence mismatch. The
							// check is the same for every TableName result, so no results are
							// lost.
							yield break;
						}
						foreach (var bb in iterVar3)
						{
							IEnumerable<IMatchResult> iterVar2;
							bs = bb;
							if (c.ZOrder.HasValue && ZOrderPropMatcher.Specified)
							{
								iterVar2 = ZOrderPropMatcher.Matcher.MultiMatchCompound(c.ZOrder.Value, bs, ctxt);
							}
							else if (!c.ZOrder.HasValue && !ZOrderPropMatcher.Specified)
							{
								iterVar2 = MatchResult.SingleElementSequence(bs);
							}
							else
							{
								// As for WhereClause, the ZOrder presence check does not depend on
								// bs, so stopping here drops no results.
								yield break;
							}
							foreach (var ba in iterVar2)
							{
								bs = ba;
								yield return bs;
							}
						}
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SparkOptimize _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.TableName` :");
				TableNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.WhereClause` :");
				WhereClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ZOrder` :");
				ZOrderPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches a SparkOptions through its single OptionsList sequence of DDL options.
		/// </summary>
		public class SparkOptionsMatcher : BaseTypeMatcher
		{
			private ISeqMatcher<ISqlDdlOption> OptionsListPropMatcher;
			public SparkOptionsMatcher(ISeqMatcher<ISqlDdlOption> OptionsListPropMatcher)
			{
				this.OptionsListPropMatcher = OptionsListPropMatcher;
			}
			public override IMatchResult Match(ICompound compound)
			{
				if (compound is SparkOptions)
				{
					var c = (SparkOptions)compound;
					IMatchResult rb = new MatchResult(true);
					IMatchResult ra;
					// The sequence matcher starts at index 0, and its failure is passed straight
					// back to the caller.
					ra = OptionsListPropMatcher.Match(0, c.OptionsList);
					if (!ra.Success)
					{
						return ra;
					}
					rb = rb.Combine(ra);
					return rb;
				}
				return MatchResult.Fail;
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult bs = currBs;
				if (compound is SparkOptions)
				{
					var c = (SparkOptions)compound;
					// Each state produced by the sequence matcher for OptionsList is yielded as it
					// arrives.
					foreach (var ba in OptionsListPropMatcher.MultiMatch(0, c.OptionsList, bs, ctxt))
					{
						bs = ba;
						yield return bs;
					}
				}
			}
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SparkOptions _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.OptionsList` :");
				OptionsListPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class SparkParameterDeclarationValueMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Three of the four properties are optional and use OptionMatcher, while ColumnType
			/// takes a plain IMatcher and is always matched.
			/// </summary>
			private OptionMatcher ParameterModePropMatcher;
			private OptionMatcher NamePropMatcher;
			private IMatcher ColumnTypePropMatcher;
			private OptionMatcher DefaultClausePropMatcher;
			/// <summary>
			/// Stores the four property matchers in the same order as the parameters.
			/// </summary>
			public SparkParameterDeclarationValueMatcher(OptionMatcher ParameterModePropMatcher, OptionMatcher NamePropMatcher, IMatcher ColumnTypePropMatcher, OptionMatcher DefaultClausePropMatcher)
			{
				this.ParameterModePropMatcher = ParameterModePropMatcher;
				this.NamePropMatcher = NamePropMatcher;
				this.ColumnTypePropMatcher = ColumnTypePropMatcher;
				this.DefaultClausePropMatcher = DefaultClausePropMatcher;
			}
		}
	}

}
