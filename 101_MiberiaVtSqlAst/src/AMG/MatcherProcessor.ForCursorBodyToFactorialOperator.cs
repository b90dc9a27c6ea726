/*
 * Tree-pattern matchers for several SQL AST node kinds: a for-cursor body, a for-range body, four
 * two-operand operators (division, equal-variant, exclusive-or, exponentiation) and three
 * one-operand operators (absolute, cube root, factorial). Each matcher holds one sub-matcher per
 * node property, and every method visits the properties in the same fixed order. Match checks the
 * node's runtime type, runs each property's sub-matcher, stops at the first failure, and otherwise
 * folds the successful results together. MultiMatchCompound does the same lazily with nested
 * loops, passing each partial result into the next property's matcher so that all alternatives are
 * enumerated. GenerateMatchinePattern writes the same structure as pattern text.
 */
namespace Miberia.Vt.Sql.Ast.AMG;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Miberia.AnsiSql.AST;

	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class VtForCursorBodyMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Stores the cursor-name sub-matcher and the option matcher for the optional Arguments
			/// property; both are dereferenced later without null checks, so a null argument only
			/// fails once matching starts.
			/// </summary>
			public VtForCursorBodyMatcher
				(IMatcher CursorNamePropMatcher,OptionMatcher ArgumentsPropMatcher)
			{
				this.CursorNamePropMatcher = CursorNamePropMatcher;
				this.ArgumentsPropMatcher = ArgumentsPropMatcher;
			}
			
			/// <summary>
			/// A compound of any other type gives Fail, and so does a null compound, because a null
			/// reference never satisfies the is test.
			/// </summary>
			public override IMatchResult Match(
				Zenletia.Common.AST.ICompound compound)
			{
				if(compound is VtForCursorBody)
				{
					IMatchResult res;
					IMatchResult propRes;
					var node = (VtForCursorBody) compound;
					// Matching starts from an empty success, and each property's result is
					// combined into it, so a node whose properties all succeed returns the merge
					// of their results.
					res = new MatchResult(true);
					/*CursorName*/
					propRes = CursorNamePropMatcher.MatchCompound(node.CursorName);
					// On failure the property's own result is returned rather than the generic
					// Fail, and the Arguments property is then never examined.
					if (!propRes.Success)
						return propRes;
					res = res.Combine(propRes);
					
					/*Arguments*/
					if (node.Arguments.HasValue && ArgumentsPropMatcher.Specified)
						propRes = ArgumentsPropMatcher.Matcher.MatchCompound(node.Arguments.Value);
					else if (!node.Arguments.HasValue && !ArgumentsPropMatcher.Specified)
						propRes = new MatchResult(true);
					else
						return MatchResult.Fail;
					// Arguments is optional, which gives three cases: the node has arguments and
					// the pattern specifies a matcher, so that matcher decides; both are absent,
					// which is a plain success; or exactly one side is present, which fails at
					// once. For example, a pattern with no Arguments matcher never matches a
					// cursor body that carries arguments.
					if (!propRes.Success)
						return propRes;
					res = res.Combine(propRes);
					
					return res;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// A lazy iterator that yields every way the node can match, each result extending
			/// currBs; a node of another type yields an empty sequence rather than a failure value.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				Zenletia.Common.AST.ICompound compound,
				IMatchResult currBs, IMatchContext ctxt)
			{
				// resBs is the running result that is passed down into each nested property
				// matcher, so later properties are matched against what earlier ones produced.
				IMatchResult resBs = currBs;
				
				if(compound is VtForCursorBody)
				{
					var node = (VtForCursorBody) compound;
					/*CursorName*/
					foreach (var res1 in CursorNamePropMatcher.MultiMatchCompound(node.CursorName, resBs, ctxt))
					{
						// For each cursor-name alternative the Arguments step restarts from that
						// alternative. If the cursor name yields results A and B, Arguments is
						// enumerated twice: once from A and once from B.
						resBs = res1;
						/*Arguments*/
						IEnumerable<IMatchResult> enumerator;
						// These are the same three option cases as in Match. SingleElementSequence
						// passes the current result through unchanged when both sides are absent.
						// The yield break on a mismatch ends the whole sequence; the test depends
						// only on the node and the matcher, so it fails on the first alternative,
						// before anything has been yielded.
						if (node.Arguments.HasValue && ArgumentsPropMatcher.Specified)
							enumerator = ArgumentsPropMatcher.Matcher.MultiMatchCompound(node.Arguments.Value, resBs, ctxt);
						else if (!node.Arguments.HasValue && !ArgumentsPropMatcher.Specified)
							enumerator = MatchResult.SingleElementSequence(resBs);
						else
							yield break;
						foreach(var childRes in enumerator)
						{
							resBs = childRes;
							// Each full result is yielded as it stands, so callers receive
							// alternatives in cursor-name-major order.
							yield return resBs;
						}
					}
				}
			}
			
			/// <summary>
			/// Writes the pattern in property order. With sub-patterns C and A it produces
			/// "(VtForCursorBody _: ((@`_.CursorName` :C)&amp;(@`_.Arguments` :A)))", and the
			/// option matcher writes its own text even when it is unspecified.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("VtForCursorBody _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.CursorName` :");
				CursorNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Arguments` :");
				ArgumentsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("))");
			}
		}
		/// <summary>
		/// Matches a for-range body with four properties: Reverse and ByExpr are optional, and
		/// LeftExpr and RightExpr are required.
		/// </summary>
		public class VtForRangeBodyMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Reverse is matched as an atom (MatchAtom / MultiMatchAtom), whereas every other
			/// property in this file is matched as a compound.
			/// </summary>
			private OptionMatcher ReversePropMatcher;
			private IMatcher LeftExprPropMatcher;
			private IMatcher RightExprPropMatcher;
			private OptionMatcher ByExprPropMatcher;
			
			public VtForRangeBodyMatcher
				(OptionMatcher ReversePropMatcher,IMatcher LeftExprPropMatcher,IMatcher RightExprPropMatcher,OptionMatcher ByExprPropMatcher)
			{
				this.ReversePropMatcher = ReversePropMatcher;
				this.LeftExprPropMatcher = LeftExprPropMatcher;
				this.RightExprPropMatcher = RightExprPropMatcher;
				this.ByExprPropMatcher = ByExprPropMatcher;
			}
			
			/// <summary>
			/// The order is Reverse, LeftExpr, RightExpr, ByExpr, and the first failing property
			/// ends the match, so later sub-matchers are not run.
			/// </summary>
			public override IMatchResult Match(
				Zenletia.Common.AST.ICompound compound)
			{
				if(compound is VtForRangeBody)
				{
					IMatchResult res;
					IMatchResult propRes;
					var node = (VtForRangeBody) compound;
					res = new MatchResult(true);
					/*Reverse*/
				/*Condition 'Option' 'Reverse'*/
					if (node.Reverse.HasValue && ReversePropMatcher.Specified)
						propRes = ReversePropMatcher.Matcher.MatchAtom(node.Reverse.Value);
					else if (!node.Reverse.HasValue && !ReversePropMatcher.Specified)
						propRes = new MatchResult(true);
					else
						return MatchResult.Fail;
	
					// propRes here comes from the three-way option rule for Reverse, where a
					// presence mismatch has already returned Fail.
					if (!propRes.Success)
						return propRes;
					res = res.Combine(propRes);
					
					/*LeftExpr*/
					propRes = LeftExprPropMatcher.MatchCompound(node.LeftExpr);
					if (!propRes.Success)
						return propRes;
					res = res.Combine(propRes);
					
					/*RightExpr*/
					propRes = RightExprPropMatcher.MatchCompound(node.RightExpr);
					if (!propRes.Success)
						return propRes;
					res = res.Combine(propRes);
					
					/*ByExpr*/
				/*Condition 'Option' 'ByExpr'*/
					if (node.ByExpr.HasValue && ByExprPropMatcher.Specified)
						propRes = ByExprPropMatcher.Matcher.MatchCompound(node.ByExpr.Value);
					else if (!node.ByExpr.HasValue && !ByExprPropMatcher.Specified)
						propRes = new MatchResult(true);
					else
						return MatchResult.Fail;
	
					// ByExpr follows the same option rule. A range without a step passes only when
					// the pattern also leaves ByExpr unspecified.
					if (!propRes.Success)
						return propRes;
					res = res.Combine(propRes);
					
					return res;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// Four nested levels, so the number of yielded results is at most the product of the
			/// alternatives at each level. For example, 1 Reverse × 2 LeftExpr × 2 RightExpr × 1
			/// ByExpr gives up to 4.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				Zenletia.Common.AST.ICompound compound,
				IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult resBs = currBs;
				
				if(compound is VtForRangeBody)
				{
					var node = (VtForRangeBody) compound;
					/*Reverse*/
					/*Condition 'Option' 'Reverse'*/
					IEnumerable<IMatchResult> enumerator;
					// A Reverse presence mismatch is caught before any sub-matcher is enumerated,
					// which gives an empty sequence.
					if (node.Reverse.HasValue && ReversePropMatcher.Specified)
						enumerator = ReversePropMatcher.Matcher.MultiMatchAtom(node.Reverse.Value, resBs, ctxt);
					else if (!node.Reverse.HasValue && !ReversePropMatcher.Specified)
						enumerator = MatchResult.SingleElementSequence(resBs);
					else
						yield break;
					// foreach evaluates enumerator only once, so reassigning the same variable at
					// the ByExpr step does not disturb this loop.
					foreach (var res1 in enumerator)
					{
						resBs = res1;
						/*LeftExpr*/
						foreach (var res2 in LeftExprPropMatcher.MultiMatchCompound(node.LeftExpr, resBs, ctxt))
						{
							// Each LeftExpr alternative starts from the Reverse result chosen by
							// the enclosing loop.
							resBs = res2;
							/*RightExpr*/
							foreach (var res3 in RightExprPropMatcher.MultiMatchCompound(node.RightExpr, resBs, ctxt))
							{
								// Each RightExpr alternative builds on the LeftExpr result of the
								// enclosing iteration.
								resBs = res3;
								/*ByExpr*/
								/*Condition 'Option' 'ByExpr'*/
								if (node.ByExpr.HasValue && ByExprPropMatcher.Specified)
									enumerator = ByExprPropMatcher.Matcher.MultiMatchCompound(node.ByExpr.Value, resBs, ctxt);
								else if (!node.ByExpr.HasValue && !ByExprPropMatcher.Specified)
									enumerator = MatchResult.SingleElementSequence(resBs);
								else
									yield break;
								// The ByExpr enumerator is rebuilt from resBs for every RightExpr
								// alternative. A ByExpr mismatch stops all four loops, and as with
								// Reverse this can only happen on the first arrival here, before
								// any yield.
								foreach(var childRes in enumerator)
								{
									resBs = childRes;
									yield return resBs;
								}
							}
						}
					}
				}
			}
			
			/// <summary>
			/// Writes four property sections joined by "&amp;", in the same order as matching, with
			/// each option matcher supplying its own text.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("VtForRangeBody _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Reverse` :");
				ReversePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.LeftExpr` :");
				LeftExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.RightExpr` :");
				RightExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ByExpr` :");
				ByExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("))");
			}
		}
		/// <summary>
		/// Matches a division node by its two required operands, Left and Right.
		/// </summary>
		public class VtDivisionOperatorMatcher : BaseTypeMatcher
		{
			private IMatcher LeftPropMatcher;
			private IMatcher RightPropMatcher;
			
			public VtDivisionOperatorMatcher
				(IMatcher LeftPropMatcher,IMatcher RightPropMatcher)
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}
			
			/// <summary>
			/// Right is matched only after Left succeeds, and a failing Left result is returned as
			/// it is.
			/// </summary>
			public override IMatchResult Match(
				Zenletia.Common.AST.ICompound compound)
			{
				if(compound is VtDivisionOperator)
				{
					IMatchResult res;
					IMatchResult propRes;
					var node = (VtDivisionOperator) compound;
					res = new MatchResult(true);
					/*Left*/
					propRes = LeftPropMatcher.MatchCompound(node.Left);
					if (!propRes.Success)
						return propRes;
					res = res.Combine(propRes);
					
					/*Right*/
					propRes = RightPropMatcher.MatchCompound(node.Right);
					if (!propRes.Success)
						return propRes;
					res = res.Combine(propRes);
					
					return res;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			/// <summary>
			/// Yields every Left/Right pair in Left-major order. With 2 Left results and 3 Right
			/// results per Left, up to 6 results come out, each built on its Left result.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				Zenletia.Common.AST.ICompound compound,
				IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult resBs = currBs;
				
				if(compound is VtDivisionOperator)
				{
					var node = (VtDivisionOperator) compound;
					/*Left*/
					foreach (var res1 in LeftPropMatcher.MultiMatchCompound(node.Left, resBs, ctxt))
					{
						resBs = res1;
						/*Right*/
						foreach (var res2 in RightPropMatcher.MultiMatchCompound(node.Right, resBs, ctxt))
						{
							resBs = res2;
							yield return resBs;
						}
					}
				}
			}
			
			/// <summary>
			/// For sub-patterns L and R this writes "(VtDivisionOperator _: ((@`_.Left`
			/// :L)&amp;(@`_.Right` :R)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("VtDivisionOperator _");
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
				builder.Append("))");
			}
		}
		/// <summary>
		/// Matches an equal-variant node by its Left and Right operands.
		/// </summary>
		public class VtEqualVariantOperatorMatcher : BaseTypeMatcher
		{
			private IMatcher LeftPropMatcher;
			private IMatcher RightPropMatcher;
			
			public VtEqualVariantOperatorMatcher
				(IMatcher LeftPropMatcher,IMatcher RightPropMatcher)
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}
			
			public override IMatchResult Match(
				Zenletia.Common.AST.ICompound compound)
			{
				// The type test is what tells this matcher apart from the other two-operand
				// matchers: a node with the same Left/Right shape but another type gives Fail.
				if(compound is VtEqualVariantOperator)
				{
					IMatchResult res;
					IMatchResult propRes;
					var node = (VtEqualVariantOperator) compound;
					res = new MatchResult(true);
					/*Left*/
					propRes = LeftPropMatcher.MatchCompound(node.Left);
					if (!propRes.Success)
						return propRes;
					res = res.Combine(propRes);
					
					/*Right*/
					propRes = RightPropMatcher.MatchCompound(node.Right);
					if (!propRes.Success)
						return propRes;
					res = res.Combine(propRes);
					
					return res;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				Zenletia.Common.AST.ICompound compound,
				IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult resBs = currBs;
				
				// A node of another type yields nothing, so no result passes through it.
				if(compound is VtEqualVariantOperator)
				{
					var node = (VtEqualVariantOperator) compound;
					/*Left*/
					foreach (var res1 in LeftPropMatcher.MultiMatchCompound(node.Left, resBs, ctxt))
					{
						resBs = res1;
						/*Right*/
						foreach (var res2 in RightPropMatcher.MultiMatchCompound(node.Right, resBs, ctxt))
						{
							// Each Right result already carries the Left result it was built from,
							// because resBs was handed into the Right matcher.
							resBs = res2;
							yield return resBs;
						}
					}
				}
			}
			
			/// <summary>
			/// The output differs from the other two-operand patterns only in the type name written
			/// first.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("VtEqualVariantOperator _");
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
				builder.Append("))");
			}
		}
		/// <summary>
		/// Matches an exclusive-or node by its Left and Right operands.
		/// </summary>
		public class VtExclusiveOrOperatorMatcher : BaseTypeMatcher
		{
			private IMatcher LeftPropMatcher;
			private IMatcher RightPropMatcher;
			
			public VtExclusiveOrOperatorMatcher
				(IMatcher LeftPropMatcher,IMatcher RightPropMatcher)
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}
			
			public override IMatchResult Match(
				Zenletia.Common.AST.ICompound compound)
			{
				// The order matters only for which failure is reported: if both operands fail, the
				// caller receives Left's result.
				if(compound is VtExclusiveOrOperator)
				{
					IMatchResult res;
					IMatchResult propRes;
					var node = (VtExclusiveOrOperator) compound;
					res = new MatchResult(true);
					/*Left*/
					propRes = LeftPropMatcher.MatchCompound(node.Left);
					if (!propRes.Success)
						return propRes;
					res = res.Combine(propRes);
					
					/*Right*/
					propRes = RightPropMatcher.MatchCompound(node.Right);
					if (!propRes.Success)
						return propRes;
					res = res.Combine(propRes);
					
					return res;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				Zenletia.Common.AST.ICompound compound,
				IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult resBs = currBs;
				
				// The Right enumeration is restarted from scratch for each Left alternative, not
				// shared between them.
				if(compound is VtExclusiveOrOperator)
				{
					var node = (VtExclusiveOrOperator) compound;
					/*Left*/
					foreach (var res1 in LeftPropMatcher.MultiMatchCompound(node.Left, resBs, ctxt))
					{
						resBs = res1;
						/*Right*/
						foreach (var res2 in RightPropMatcher.MultiMatchCompound(node.Right, resBs, ctxt))
						{
							resBs = res2;
							yield return resBs;
						}
					}
				}
			}
			
			/// <summary>
			/// Left is always written before Right, the same order the match methods use.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("VtExclusiveOrOperator _");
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
				builder.Append("))");
			}
		}
		/// <summary>
		/// Matches an exponentiation node by its Left and Right operands.
		/// </summary>
		public class VtExponentiationOperatorMatcher : BaseTypeMatcher
		{
			private IMatcher LeftPropMatcher;
			private IMatcher RightPropMatcher;
			
			public VtExponentiationOperatorMatcher
				(IMatcher LeftPropMatcher,IMatcher RightPropMatcher)
			{
				this.LeftPropMatcher = LeftPropMatcher;
				this.RightPropMatcher = RightPropMatcher;
			}
			
			public override IMatchResult Match(
				Zenletia.Common.AST.ICompound compound)
			{
				// The structure is the same as in the other two-operand matchers; a success is the
				// merge of both operand results, combined Left first.
				if(compound is VtExponentiationOperator)
				{
					IMatchResult res;
					IMatchResult propRes;
					var node = (VtExponentiationOperator) compound;
					res = new MatchResult(true);
					/*Left*/
					propRes = LeftPropMatcher.MatchCompound(node.Left);
					if (!propRes.Success)
						return propRes;
					res = res.Combine(propRes);
					
					/*Right*/
					propRes = RightPropMatcher.MatchCompound(node.Right);
					if (!propRes.Success)
						return propRes;
					res = res.Combine(propRes);
					
					return res;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				Zenletia.Common.AST.ICompound compound,
				IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult resBs = currBs;
				
				// If either operand matcher yields nothing, the whole sequence is empty.
				if(compound is VtExponentiationOperator)
				{
					var node = (VtExponentiationOperator) compound;
					/*Left*/
					foreach (var res1 in LeftPropMatcher.MultiMatchCompound(node.Left, resBs, ctxt))
					{
						resBs = res1;
						/*Right*/
						foreach (var res2 in RightPropMatcher.MultiMatchCompound(node.Right, resBs, ctxt))
						{
							resBs = res2;
							yield return resBs;
						}
					}
				}
			}
			
			/// <summary>
			/// For sub-patterns L and R this writes "(VtExponentiationOperator _: ((@`_.Left`
			/// :L)&amp;(@`_.Right` :R)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("VtExponentiationOperator _");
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
				builder.Append("))");
			}
		}
		/// <summary>
		/// Matches an absolute node by its single Expr operand.
		/// </summary>
		public class VtAbsoluteOperatorMatcher : BaseTypeMatcher
		{
			private IMatcher ExprPropMatcher;
			
			public VtAbsoluteOperatorMatcher
				(IMatcher ExprPropMatcher)
			{
				this.ExprPropMatcher = ExprPropMatcher;
			}
			
			public override IMatchResult Match(
				Zenletia.Common.AST.ICompound compound)
			{
				// With one property, success means the empty starting success combined with the
				// Expr result, and failure returns Expr's own failing result.
				if(compound is VtAbsoluteOperator)
				{
					IMatchResult res;
					IMatchResult propRes;
					var node = (VtAbsoluteOperator) compound;
					res = new MatchResult(true);
					/*Expr*/
					propRes = ExprPropMatcher.MatchCompound(node.Expr);
					if (!propRes.Success)
						return propRes;
					res = res.Combine(propRes);
					
					return res;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				Zenletia.Common.AST.ICompound compound,
				IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult resBs = currBs;
				
				// The sequence yields the Expr matcher's results one for one, in the same order,
				// with no extra filtering.
				if(compound is VtAbsoluteOperator)
				{
					var node = (VtAbsoluteOperator) compound;
					/*Expr*/
					foreach (var res1 in ExprPropMatcher.MultiMatchCompound(node.Expr, resBs, ctxt))
					{
						resBs = res1;
						yield return resBs;
					}
				}
			}
			
			/// <summary>
			/// The single section has no "&amp;" separator.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("VtAbsoluteOperator _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("))");
			}
		}
		/// <summary>
		/// Matches a cube-root node by its single Expr operand.
		/// </summary>
		public class VtCubeRootOperatorMatcher : BaseTypeMatcher
		{
			private IMatcher ExprPropMatcher;
			
			public VtCubeRootOperatorMatcher
				(IMatcher ExprPropMatcher)
			{
				this.ExprPropMatcher = ExprPropMatcher;
			}
			
			public override IMatchResult Match(
				Zenletia.Common.AST.ICompound compound)
			{
				// A node of another one-operand type, such as an absolute node, gives Fail here
				// even when its Expr would match.
				if(compound is VtCubeRootOperator)
				{
					IMatchResult res;
					IMatchResult propRes;
					var node = (VtCubeRootOperator) compound;
					res = new MatchResult(true);
					/*Expr*/
					propRes = ExprPropMatcher.MatchCompound(node.Expr);
					if (!propRes.Success)
						return propRes;
					res = res.Combine(propRes);
					
					return res;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				Zenletia.Common.AST.ICompound compound,
				IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult resBs = currBs;
				
				// Expr matching continues from currBs, so earlier bindings in the caller's pattern
				// reach this operand.
				if(compound is VtCubeRootOperator)
				{
					var node = (VtCubeRootOperator) compound;
					/*Expr*/
					foreach (var res1 in ExprPropMatcher.MultiMatchCompound(node.Expr, resBs, ctxt))
					{
						resBs = res1;
						yield return resBs;
					}
				}
			}
			
			/// <summary>
			/// Writes "(VtCubeRootOperator _: ((@`_.Expr` :E)))" for sub-pattern E.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("VtCubeRootOperator _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("))");
			}
		}
		/// <summary>
		/// Matches a factorial node by its single Expr operand.
		/// </summary>
		public class VtFactorialOperatorMatcher : BaseTypeMatcher
		{
			private IMatcher ExprPropMatcher;
			
			public VtFactorialOperatorMatcher
				(IMatcher ExprPropMatcher)
			{
				this.ExprPropMatcher = ExprPropMatcher;
			}
			
			public override IMatchResult Match(
				Zenletia.Common.AST.ICompound compound)
			{
				// Like the other one-operand matchers, success depends only on the node type and
				// on Expr.
				if(compound is VtFactorialOperator)
				{
					IMatchResult res;
					IMatchResult propRes;
					var node = (VtFactorialOperator) compound;
					res = new MatchResult(true);
					/*Expr*/
					propRes = ExprPropMatcher.MatchCompound(node.Expr);
					if (!propRes.Success)
						return propRes;
					res = res.Combine(propRes);
					
					return res;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
			public override IEnumerable<IMatchResult> MultiMatchCompound(
				Zenletia.Common.AST.ICompound compound,
				IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult resBs = currBs;
				
				// Any other type gives an empty sequence, which callers see as no alternatives
				// rather than as an error.
				if(compound is VtFactorialOperator)
				{
					var node = (VtFactorialOperator) compound;
					/*Expr*/
					foreach (var res1 in ExprPropMatcher.MultiMatchCompound(node.Expr, resBs, ctxt))
					{
						resBs = res1;
						yield return resBs;
					}
				}
			}
			
			/// <summary>
			/// For sub-pattern E this writes "(VtFactorialOperator _: ((@`_.Expr` :E)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("VtFactorialOperator _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("))");
			}
		}
	}
