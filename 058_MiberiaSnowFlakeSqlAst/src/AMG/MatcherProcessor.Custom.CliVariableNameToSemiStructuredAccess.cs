/*
 * Matchers that test Snowflake SQL syntax-tree nodes against patterns built from one sub-matcher
 * per node property, each nested in MatcherProcessor. Each matcher first checks the node's runtime
 * type, then hands each property to its sub-matcher in a fixed order. Match stops at the first
 * failing property and otherwise combines every property result. MultiMatchCompound threads a
 * binding result through nested loops and lazily yields every combined binding. Optional
 * properties use an OptionMatcher whose Specified flag must agree with whether the node's value is
 * present, and GenerateMatchinePattern writes a textual form of the same pattern in the same
 * property order.
 */
using System.Text;
using Zenletia.Common.Tools.Matching;


namespace Miberia.SnowFlake.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{

		public partial class SfCliVariableNameExprMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Yields one binding per result of NamePropMatcher on the node's Name atom, each built
			/// on currBs; a node of any other type yields an empty sequence rather than a failure
			/// value.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is SfCliVariableNameExpr node)
				{
					foreach (var item in this.NamePropMatcher.MultiMatchAtom(node.Name, bs, ctxt))
					{
						bs = item;
						yield return bs;
					}
				}
			}

			/// <summary>
			/// Writes "(SfCliVariableNameExpr _: ((@`_.Name` :" then the Name sub-pattern, then
			/// ")))"; the three closing parentheses balance the three opened before the
			/// sub-pattern.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfCliVariableNameExpr _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Name` :");
				NamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Matches an SfDecfloatLiteral node by testing its Literal atom with the single
		/// sub-matcher given to the constructor.
		/// </summary>
		public class SfDecfloatLiteralMatcher: BaseTypeMatcher
		{
			private IMatcher LiteralPropMatcher;

			/// <summary>
			/// Stores the sub-matcher as given; nothing here checks it for null.
			/// </summary>
			public SfDecfloatLiteralMatcher(IMatcher LiteralPropMatcher)
			{
				this.LiteralPropMatcher = LiteralPropMatcher;
			}

			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult res;
				if (compound is SfDecfloatLiteral node)
				{
					// Seed with a success so that Combine has a starting value before any property
					// is checked.
					res = new MatchResult(true);
					IMatchResult r;

					r = LiteralPropMatcher.MatchAtom(node.Literal);

					// A failing property result is returned as is, not the combined res, so the
					// caller sees the sub-matcher's own failure.
					if (!r.Success)
					{
						return r;
					}

					res = res.Combine(r);
				}
				else
				{
					// Any other node type fails without consulting the sub-matcher.
					res = MatchResult.Fail;
				}
				return res;
			}

			/// <summary>
			/// Lazy: nothing runs until the caller enumerates. Each Literal binding the sub-matcher
			/// produces from currBs is yielded in turn, and a node that is not an SfDecfloatLiteral
			/// yields nothing.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is SfDecfloatLiteral node)
				{
					// Literal is an atom, so the sub-matcher is driven through MultiMatchAtom;
					// zero bindings from it means zero results here.
					foreach (var item in this.LiteralPropMatcher.MultiMatchAtom(node.Literal, bs, ctxt))
					{
						bs = item;
						yield return bs;
					}
				}
			}

			/// <summary>
			/// Produces "(SfDecfloatLiteral _: ((@`_.Literal` :X)))", where X is the text the
			/// Literal sub-matcher appends.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfDecfloatLiteral _");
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
		/// Same single-property shape as SfDecfloatLiteralMatcher, applied to the Value atom of an
		/// SfDollarQuotedStringExpr.
		/// </summary>
		public class SfDollarQuotedStringExprMatcher: BaseTypeMatcher
		{
			private IMatcher ValuePropMatcher;

			public SfDollarQuotedStringExprMatcher(IMatcher ValuePropMatcher)
			{
				this.ValuePropMatcher = ValuePropMatcher;
			}

			/// <summary>
			/// Fails for other node types; otherwise succeeds only when ValuePropMatcher.MatchAtom
			/// succeeds on node.Value, and returns that failure unchanged when it does not.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult res;
				if (compound is SfDollarQuotedStringExpr node)
				{
					res = new MatchResult(true);
					IMatchResult r;

					r = ValuePropMatcher.MatchAtom(node.Value);

					if (!r.Success)
					{
						return r;
					}

					res = res.Combine(r);
				}
				else
				{
					res = MatchResult.Fail;
				}
				return res;
			}

			/// <summary>
			/// Yields each binding the Value sub-matcher produces from currBs, in the sub-matcher's
			/// order.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is SfDollarQuotedStringExpr node)
				{
					foreach (var item in this.ValuePropMatcher.MultiMatchAtom(node.Value, bs, ctxt))
					{
						bs = item;
						yield return bs;
					}
				}
			}

			/// <summary>
			/// Output is "(SfDollarQuotedStringExpr _: ((@`_.Value` :X)))" with X from the Value
			/// sub-matcher.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfDollarQuotedStringExpr _");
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
		/// Matches an SfLambdaExpression over four properties in the fixed order Lpar, Parameters,
		/// Rpar, Body; Lpar and Rpar are optional atoms, Parameters is a sequence and Body is a
		/// compound.
		/// </summary>
		public class SfLambdaExpressionMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Specified says whether the pattern expects an Lpar; its inner Matcher is used only
			/// when both the pattern and the node have one.
			/// </summary>
			private OptionMatcher LparPropMatcher;
			/// <summary>
			/// Sequence matcher over the SqlExpr parameter list, always started at index 0.
			/// </summary>
			private ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ParametersPropMatcher;
			private OptionMatcher RparPropMatcher;
			private IMatcher BodyPropMatcher;

			public SfLambdaExpressionMatcher(OptionMatcher LparPropMatcher, ISeqMatcher<Miberia.AnsiSql.AST.SqlExpr> ParametersPropMatcher, OptionMatcher RparPropMatcher, IMatcher BodyPropMatcher)
			{
				this.LparPropMatcher = LparPropMatcher;
				this.ParametersPropMatcher = ParametersPropMatcher;
				this.RparPropMatcher = RparPropMatcher;
				this.BodyPropMatcher = BodyPropMatcher;
			}

			/// <summary>
			/// Each property is checked only if all earlier ones succeeded; the first failing
			/// sub-result ends the method and is what gets returned.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult res;
				if (compound is SfLambdaExpression node)
				{
					res = new MatchResult(true);
					IMatchResult r;
					if (node.Lpar.HasValue && LparPropMatcher.Specified)
					{
						// Present on both sides: delegate to the inner atom matcher.
						r = LparPropMatcher.Matcher.MatchAtom(node.Lpar.Value);
					}
					else if (!node.Lpar.HasValue && !LparPropMatcher.Specified)
					{
						// Absent on both sides counts as a plain success and adds nothing to the
						// combined result.
						r = new MatchResult(true);
					}
					else
					{
						// Pattern and node disagree on presence, for example the pattern specifies
						// Lpar but the lambda has none, so the whole match fails.
						r = MatchResult.Fail;
					}

					if (!r.Success)
					{
						return r;
					}

					res = res.Combine(r);
					// Index 0 asks the sequence matcher to match the Parameters list from its
					// first element.
					r = ParametersPropMatcher.Match(0, node.Parameters);

					if (!r.Success)
					{
						return r;
					}

					res = res.Combine(r);
					if (node.Rpar.HasValue && RparPropMatcher.Specified)
					{
						r = RparPropMatcher.Matcher.MatchAtom(node.Rpar.Value);
					}
					else if (!node.Rpar.HasValue && !RparPropMatcher.Specified)
					{
						r = new MatchResult(true);
					}
					else
					{
						r = MatchResult.Fail;
					}

					if (!r.Success)
					{
						return r;
					}

					res = res.Combine(r);
					// Body is a compound node, so it goes through MatchCompound rather than
					// MatchAtom.
					r = BodyPropMatcher.MatchCompound(node.Body);

					if (!r.Success)
					{
						return r;
					}

					res = res.Combine(r);
				}
				else
				{
					res = MatchResult.Fail;
				}
				return res;
			}

			/// <summary>
			/// Enumerates the product of alternatives: for each Lpar binding, each Parameters
			/// binding built on it, then Rpar, then Body. For example, 2 Lpar bindings that each
			/// allow 3 Parameters bindings, with one Rpar and one Body binding apiece, yield 6
			/// results.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is SfLambdaExpression node)
				{
					System.Collections.Generic.IEnumerable<IMatchResult> LparPropBsSource;
					if (node.Lpar.HasValue && LparPropMatcher.Specified)
					{
						LparPropBsSource = this.LparPropMatcher.Matcher.MultiMatchAtom(node.Lpar.Value, bs, ctxt);
					}
					else if (!node.Lpar.HasValue && !LparPropMatcher.Specified)
					{
						// Passes the incoming binding through unchanged as the single path, so the
						// loops below still run once.
						LparPropBsSource = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						// A presence mismatch ends the sequence before anything is yielded.
						yield break;
					}

					foreach (var LparPropBs in LparPropBsSource)
					{
						// bs is reassigned at every level; each inner source is created right
						// after its enclosing item is stored, so it always starts from that item's
						// binding.
						bs = LparPropBs;
						// Each Parameters alternative is a separate branch; all later properties
						// are tried once per branch.
						foreach (var ParametersPropBs in this.ParametersPropMatcher.MultiMatch(0, node.Parameters, bs, ctxt))
						{
							bs = ParametersPropBs;
							System.Collections.Generic.IEnumerable<IMatchResult> RparPropBsSource;
							if (node.Rpar.HasValue && RparPropMatcher.Specified)
							{
								RparPropBsSource = this.RparPropMatcher.Matcher.MultiMatchAtom(node.Rpar.Value, bs, ctxt);
							}
							else if (!node.Rpar.HasValue && !RparPropMatcher.Specified)
							{
								RparPropBsSource = MatchResult.SingleElementSequence(bs);
							}
							else
							{
								// The Rpar check depends only on the node and the pattern, not on
								// bs, so a mismatch is hit on the first pass through here, before
								// any result has been yielded, and ends the whole sequence.
								yield break;
							}

							foreach (var RparPropBs in RparPropBsSource)
							{
								bs = RparPropBs;
								// Only bindings that reach the Body level have passed all four
								// properties, so only these are yielded.
								foreach (var BodyPropBs in this.BodyPropMatcher.MultiMatchCompound(node.Body, bs, ctxt))
								{
									bs = BodyPropBs;
									yield return bs;
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Properties are written in match order, each wrapped as "(@`_.Prop` :X)" and joined
			/// by "&amp;", giving "(SfLambdaExpression _: ((@`_.Lpar` :A)&amp;(@`_.Parameters`
			/// :B)&amp;(@`_.Rpar` :C)&amp;(@`_.Body` :D)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfLambdaExpression _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Lpar` :");
				LparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Parameters` :");
				ParametersPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Rpar` :");
				RparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Body` :");
				BodyPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		/// <summary>
		/// Single-property matcher for the Value atom of an SfMultiLineLiteralExpr, built like
		/// SfDollarQuotedStringExprMatcher.
		/// </summary>
		public class SfMultiLineLiteralExprMatcher: BaseTypeMatcher
		{
			private IMatcher ValuePropMatcher;

			public SfMultiLineLiteralExprMatcher(IMatcher ValuePropMatcher)
			{
				this.ValuePropMatcher = ValuePropMatcher;
			}

			/// <summary>
			/// Fails on other node types; otherwise the outcome is that of
			/// ValuePropMatcher.MatchAtom, combined onto an initial success when it succeeds.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult res;
				if (compound is SfMultiLineLiteralExpr node)
				{
					res = new MatchResult(true);
					IMatchResult r;

					r = ValuePropMatcher.MatchAtom(node.Value);

					if (!r.Success)
					{
						return r;
					}

					res = res.Combine(r);
				}
				else
				{
					res = MatchResult.Fail;
				}
				return res;
			}

			/// <summary>
			/// One yielded binding per Value binding from the sub-matcher, each extending currBs.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is SfMultiLineLiteralExpr node)
				{
					foreach (var item in this.ValuePropMatcher.MultiMatchAtom(node.Value, bs, ctxt))
					{
						bs = item;
						yield return bs;
					}
				}
			}

			/// <summary>
			/// Output is "(SfMultiLineLiteralExpr _: ((@`_.Value` :X)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfMultiLineLiteralExpr _");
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
		/// Matches an SfPeriodLiteral through an optional Lpar atom, an optional compound
		/// ElementType, an optional Rpar atom and a required Literal atom, in that order.
		/// </summary>
		public class SfPeriodLiteralMatcher: BaseTypeMatcher
		{
			private OptionMatcher LparPropMatcher;
			/// <summary>
			/// Unlike the two paren options, this option's inner matcher is applied with
			/// MatchCompound.
			/// </summary>
			private OptionMatcher ElementTypePropMatcher;
			private OptionMatcher RparPropMatcher;
			private IMatcher LiteralPropMatcher;

			public SfPeriodLiteralMatcher(OptionMatcher LparPropMatcher, OptionMatcher ElementTypePropMatcher, OptionMatcher RparPropMatcher, IMatcher LiteralPropMatcher)
			{
				this.LparPropMatcher = LparPropMatcher;
				this.ElementTypePropMatcher = ElementTypePropMatcher;
				this.RparPropMatcher = RparPropMatcher;
				this.LiteralPropMatcher = LiteralPropMatcher;
			}

			/// <summary>
			/// Same presence rule per option as the lambda matcher: both present delegates, both
			/// absent succeeds, otherwise fail; the first failure is returned.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult res;
				if (compound is SfPeriodLiteral node)
				{
					res = new MatchResult(true);
					IMatchResult r;
					if (node.Lpar.HasValue && LparPropMatcher.Specified)
					{
						r = LparPropMatcher.Matcher.MatchAtom(node.Lpar.Value);
					}
					else if (!node.Lpar.HasValue && !LparPropMatcher.Specified)
					{
						r = new MatchResult(true);
					}
					else
					{
						r = MatchResult.Fail;
					}

					if (!r.Success)
					{
						return r;
					}

					res = res.Combine(r);
					// ElementType is a compound, so its Value goes through MatchCompound.
					if (node.ElementType.HasValue && ElementTypePropMatcher.Specified)
					{
						r = ElementTypePropMatcher.Matcher.MatchCompound(node.ElementType.Value);
					}
					else if (!node.ElementType.HasValue && !ElementTypePropMatcher.Specified)
					{
						r = new MatchResult(true);
					}
					else
					{
						r = MatchResult.Fail;
					}

					if (!r.Success)
					{
						return r;
					}

					res = res.Combine(r);
					if (node.Rpar.HasValue && RparPropMatcher.Specified)
					{
						r = RparPropMatcher.Matcher.MatchAtom(node.Rpar.Value);
					}
					else if (!node.Rpar.HasValue && !RparPropMatcher.Specified)
					{
						r = new MatchResult(true);
					}
					else
					{
						r = MatchResult.Fail;
					}

					if (!r.Success)
					{
						return r;
					}

					res = res.Combine(r);
					// Literal is not optional and is matched once all three options have passed.
					r = LiteralPropMatcher.MatchAtom(node.Literal);

					if (!r.Success)
					{
						return r;
					}

					res = res.Combine(r);
				}
				else
				{
					res = MatchResult.Fail;
				}
				return res;
			}

			/// <summary>
			/// Nested enumeration over Lpar, ElementType, Rpar and Literal bindings, each level
			/// starting from the binding of the level above.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is SfPeriodLiteral node)
				{
					System.Collections.Generic.IEnumerable<IMatchResult> LparPropBsSource;
					if (node.Lpar.HasValue && LparPropMatcher.Specified)
					{
						LparPropBsSource = this.LparPropMatcher.Matcher.MultiMatchAtom(node.Lpar.Value, bs, ctxt);
					}
					else if (!node.Lpar.HasValue && !LparPropMatcher.Specified)
					{
						LparPropBsSource = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						yield break;
					}

					// Each Lpar alternative opens its own branch; with both parens absent there is
					// exactly one.
					foreach (var LparPropBs in LparPropBsSource)
					{
						bs = LparPropBs;
						System.Collections.Generic.IEnumerable<IMatchResult> ElementTypePropBsSource;
						if (node.ElementType.HasValue && ElementTypePropMatcher.Specified)
						{
							ElementTypePropBsSource = this.ElementTypePropMatcher.Matcher.MultiMatchCompound(node.ElementType.Value, bs, ctxt);
						}
						else if (!node.ElementType.HasValue && !ElementTypePropMatcher.Specified)
						{
							ElementTypePropBsSource = MatchResult.SingleElementSequence(bs);
						}
						else
						{
							// This break leaves the Lpar loop and the method then ends, so an
							// ElementType presence mismatch yields nothing, the same outcome as
							// the yield break used for Lpar and Rpar.
							break;
						}

						foreach (var ElementTypePropBs in ElementTypePropBsSource)
						{
							bs = ElementTypePropBs;
							System.Collections.Generic.IEnumerable<IMatchResult> RparPropBsSource;
							if (node.Rpar.HasValue && RparPropMatcher.Specified)
							{
								RparPropBsSource = this.RparPropMatcher.Matcher.MultiMatchAtom(node.Rpar.Value, bs, ctxt);
							}
							else if (!node.Rpar.HasValue && !RparPropMatcher.Specified)
							{
								RparPropBsSource = MatchResult.SingleElementSequence(bs);
							}
							else
							{
								// The Rpar mismatch does not depend on bs, so it stops the
								// sequence on the first pass before anything is yielded.
								yield break;
							}

							foreach (var RparPropBs in RparPropBsSource)
							{
								bs = RparPropBs;
								// Each Literal binding is a complete match of all four properties
								// and is yielded to the caller.
								foreach (var LiteralPropBs in this.LiteralPropMatcher.MultiMatchAtom(node.Literal, bs, ctxt))
								{
									bs = LiteralPropBs;
									yield return bs;
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// Emits "(SfPeriodLiteral _: ((@`_.Lpar` :A)&amp;(@`_.ElementType` :B)&amp;(@`_.Rpar`
			/// :C)&amp;(@`_.Literal` :D)))", in the order Match uses.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfPeriodLiteral _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Lpar` :");
				LparPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ElementType` :");
				ElementTypePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Rpar` :");
				RparPropMatcher.GenerateMatchinePattern(builder);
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
		/// Matches an SfSelectAsterisk: a required Asterisk compound followed by the optional
		/// ExcludeClause, ReplaceClause and RenameClause compounds.
		/// </summary>
		public class SfSelectAsteriskMatcher: BaseTypeMatcher
		{
			/// <summary>
			/// Required property, so it uses a plain IMatcher rather than an OptionMatcher.
			/// </summary>
			private IMatcher AsteriskPropMatcher;
			private OptionMatcher ExcludeClausePropMatcher;
			private OptionMatcher ReplaceClausePropMatcher;
			private OptionMatcher RenameClausePropMatcher;

			public SfSelectAsteriskMatcher(IMatcher AsteriskPropMatcher, OptionMatcher ExcludeClausePropMatcher, OptionMatcher ReplaceClausePropMatcher, OptionMatcher RenameClausePropMatcher)
			{
				this.AsteriskPropMatcher = AsteriskPropMatcher;
				this.ExcludeClausePropMatcher = ExcludeClausePropMatcher;
				this.ReplaceClausePropMatcher = ReplaceClausePropMatcher;
				this.RenameClausePropMatcher = RenameClausePropMatcher;
			}

			/// <summary>
			/// Asterisk is checked first; each clause then passes only when the pattern and the
			/// node agree on its presence and, if present, its inner matcher succeeds.
			/// </summary>
			public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				IMatchResult res;
				if (compound is SfSelectAsterisk node)
				{
					res = new MatchResult(true);
					IMatchResult r;

					// Asterisk is a compound node, matched with MatchCompound.
					r = AsteriskPropMatcher.MatchCompound(node.Asterisk);

					if (!r.Success)
					{
						return r;
					}

					res = res.Combine(r);
					if (node.ExcludeClause.HasValue && ExcludeClausePropMatcher.Specified)
					{
						r = ExcludeClausePropMatcher.Matcher.MatchCompound(node.ExcludeClause.Value);
					}
					else if (!node.ExcludeClause.HasValue && !ExcludeClausePropMatcher.Specified)
					{
						r = new MatchResult(true);
					}
					else
					{
						// ExcludeClause present on only one side fails the match; the two later
						// clauses follow the same rule.
						r = MatchResult.Fail;
					}

					if (!r.Success)
					{
						return r;
					}

					res = res.Combine(r);
					if (node.ReplaceClause.HasValue && ReplaceClausePropMatcher.Specified)
					{
						r = ReplaceClausePropMatcher.Matcher.MatchCompound(node.ReplaceClause.Value);
					}
					else if (!node.ReplaceClause.HasValue && !ReplaceClausePropMatcher.Specified)
					{
						r = new MatchResult(true);
					}
					else
					{
						r = MatchResult.Fail;
					}

					if (!r.Success)
					{
						return r;
					}

					res = res.Combine(r);
					if (node.RenameClause.HasValue && RenameClausePropMatcher.Specified)
					{
						r = RenameClausePropMatcher.Matcher.MatchCompound(node.RenameClause.Value);
					}
					else if (!node.RenameClause.HasValue && !RenameClausePropMatcher.Specified)
					{
						r = new MatchResult(true);
					}
					else
					{
						r = MatchResult.Fail;
					}

					if (!r.Success)
					{
						return r;
					}

					res = res.Combine(r);
				}
				else
				{
					res = MatchResult.Fail;
				}
				return res;
			}

			/// <summary>
			/// Every Asterisk binding fans out through the three clause levels, and results are
			/// yielded only at the innermost RenameClause level.
			/// </summary>
			public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				var bs = currBs;
				if (compound is SfSelectAsterisk node)
				{
					// Asterisk alternatives form the outermost branches; a clause that is absent
					// on both sides keeps the branch count unchanged.
					foreach (var AsteriskPropBs in this.AsteriskPropMatcher.MultiMatchCompound(node.Asterisk, bs, ctxt))
					{
						bs = AsteriskPropBs;
						System.Collections.Generic.IEnumerable<IMatchResult> ExcludeClausePropBsSource;
						if (node.ExcludeClause.HasValue && ExcludeClausePropMatcher.Specified)
						{
							ExcludeClausePropBsSource = this.ExcludeClausePropMatcher.Matcher.MultiMatchCompound(node.ExcludeClause.Value, bs, ctxt);
						}
						else if (!node.ExcludeClause.HasValue && !ExcludeClausePropMatcher.Specified)
						{
							ExcludeClausePropBsSource = MatchResult.SingleElementSequence(bs);
						}
						else
						{
							// Leaves the Asterisk loop, after which the method ends, so an
							// ExcludeClause presence mismatch produces no results.
							break;
						}

						foreach (var ExcludeClausePropBs in ExcludeClausePropBsSource)
						{
							bs = ExcludeClausePropBs;
							System.Collections.Generic.IEnumerable<IMatchResult> ReplaceClausePropBsSource;
							if (node.ReplaceClause.HasValue && ReplaceClausePropMatcher.Specified)
							{
								ReplaceClausePropBsSource = this.ReplaceClausePropMatcher.Matcher.MultiMatchCompound(node.ReplaceClause.Value, bs, ctxt);
							}
							else if (!node.ReplaceClause.HasValue && !ReplaceClausePropMatcher.Specified)
							{
								ReplaceClausePropBsSource = MatchResult.SingleElementSequence(bs);
							}
							else
							{
								// The ReplaceClause mismatch does not depend on bs, so it ends the
								// sequence on the first pass with nothing yielded.
								yield break;
							}

							foreach (var ReplaceClausePropBs in ReplaceClausePropBsSource)
							{
								bs = ReplaceClausePropBs;
								System.Collections.Generic.IEnumerable<IMatchResult> RenameClausePropBsSource;
								if (node.RenameClause.HasValue && RenameClausePropMatcher.Specified)
								{
									RenameClausePropBsSource = this.RenameClausePropMatcher.Matcher.MultiMatchCompound(node.RenameClause.Value, bs, ctxt);
								}
								else if (!node.RenameClause.HasValue && !RenameClausePropMatcher.Specified)
								{
									RenameClausePropBsSource = MatchResult.SingleElementSequence(bs);
								}
								else
								{
									// The same holds for RenameClause: a mismatch here stops all
									// remaining branches too.
									yield break;
								}

								// Each binding here has passed the Asterisk and all three clauses.
								foreach (var RenameClausePropBs in RenameClausePropBsSource)
								{
									bs = RenameClausePropBs;
									yield return bs;
								}
							}
						}
					}
				}
			}

			/// <summary>
			/// The four properties are written in match order and joined by "&amp;", starting
			/// "(SfSelectAsterisk _: ((@`_.Asterisk` :A)&amp;(@`_.ExcludeClause` :B)&amp;".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("SfSelectAsterisk _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Asterisk` :");
				AsteriskPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ExcludeClause` :");
				ExcludeClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ReplaceClause` :");
				ReplaceClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.RenameClause` :");
				RenameClausePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}

		public partial class SfSemiStructuredAccessExpressionMatcher: BaseTypeMatcher
		{
			private IMatcher ExpressionPropMatcher;
			private IMatcher MemberNamePropMatcher;

			/// <summary>
			/// Stores both property sub-matchers as given, without null checks.
			/// </summary>
			public SfSemiStructuredAccessExpressionMatcher(IMatcher ExpressionPropMatcher, IMatcher MemberNamePropMatcher)
			{
				this.ExpressionPropMatcher = ExpressionPropMatcher;
				this.MemberNamePropMatcher = MemberNamePropMatcher;
			}
		}
	}
}
