/*
 * Matches OraCastFunction nodes against a pattern made of four property matchers: two required
 * ones for the cast operand and the target, and two optional-clause matchers for the default and
 * format clauses. Match checks the properties in a fixed order and stops at the first failure.
 * MultiMatchCompound enumerates the binding results, passing each property's results on to the
 * next property. GenerateMatchinePattern writes the same structure out as pattern text. For both
 * optional clauses, the node's clause and the matcher's Specified flag must agree before anything
 * else is checked.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Ora.Sql.Ast.AMG
{
	#pragma warning disable CS1591
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public class OraCastFunctionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Required sub-matchers, applied to the node's CastOperand and Target on every
			/// type-matching call.
			/// </summary>
			IMatcher CastOperandPropMatcher;
			IMatcher TargetPropMatcher;
			/// <summary>
			/// Optional-clause matchers: Specified says whether the pattern expects the clause at
			/// all, and the inner Matcher is consulted only when the clause is also present on the
			/// node.
			/// </summary>
			OptionMatcher DefaultClausePropMatcher;
			OptionMatcher FmtClausePropMatcher;
			
			public OraCastFunctionMatcher (
				IMatcher CastOperandPropMatcher, 
				IMatcher TargetPropMatcher, 
				OptionMatcher DefaultClausePropMatcher, 
				OptionMatcher FmtClausePropMatcher)
			{
				this.CastOperandPropMatcher = CastOperandPropMatcher;
				this.TargetPropMatcher = TargetPropMatcher;
				this.DefaultClausePropMatcher = DefaultClausePropMatcher;
				this.FmtClausePropMatcher = FmtClausePropMatcher;
			}
			
			/// <summary>
			/// On failure this returns the first failing property's own result rather than
			/// MatchResult.Fail. On success it starts from a fresh success and folds in each
			/// property result with Combine. The `is` test also accepts subclasses of
			/// OraCastFunction.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraCastFunction)
				{
					IMatchResult itemResult;
					var realCompound = (OraCastFunction)compound;
					result = new MatchResult(true);
					itemResult = CastOperandPropMatcher.MatchCompound(realCompound.CastOperand);
					if (!itemResult.Success)
					{
						return itemResult;
					}
					result = result.Combine(itemResult);
					itemResult = TargetPropMatcher.MatchCompound(realCompound.Target);
					if (!itemResult.Success)
					{
						return itemResult;
					}
					result = result.Combine(itemResult);
					// Presence must agree: if the clause is present and specified, the inner
					// matcher decides; if it is absent and unspecified, that counts as success; a
					// node with a DefaultClause checked against a pattern without one, or the
					// reverse, fails.
					if (realCompound.DefaultClause.HasValue && this.DefaultClausePropMatcher.Specified)
					{
						itemResult = this.DefaultClausePropMatcher.Matcher.MatchCompound(realCompound.DefaultClause.Value);
					}
					else if (!realCompound.DefaultClause.HasValue && !this.DefaultClausePropMatcher.Specified)
					{
						itemResult = new MatchResult(true);
					}
					else
					{
						itemResult = MatchResult.Fail;
					}
					if (!itemResult.Success)
					{
						return itemResult;
					}
					result = result.Combine(itemResult);
					if (realCompound.FmtClause.HasValue && this.FmtClausePropMatcher.Specified)
					{
						itemResult = this.FmtClausePropMatcher.Matcher.MatchCompound(realCompound.FmtClause.Value);
					}
					else if (!realCompound.FmtClause.HasValue && !this.FmtClausePropMatcher.Specified)
					{
						itemResult = new MatchResult(true);
					}
					else
					{
						itemResult = MatchResult.Fail;
					}
					if (!itemResult.Success)
					{
						return itemResult;
					}
					result = result.Combine(itemResult);
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Lazily yields the binding results that satisfy all four properties, with one nested
			/// loop per property so each result from an earlier matcher becomes the input of the
			/// later ones; a node of another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is OraCastFunction)
				{
					var realCompound = (OraCastFunction)compound;
					foreach (var bs1 in CastOperandPropMatcher.MultiMatchCompound(realCompound.CastOperand, result, ctxt))
					{
						result = bs1;
						foreach (var bs2 in TargetPropMatcher.MultiMatchCompound(realCompound.Target, result, ctxt))
						{
							IEnumerable<IMatchResult> bs3;
							result = bs2;
							if (realCompound.DefaultClause.HasValue && this.DefaultClausePropMatcher.Specified)
							{
								bs3 = this.DefaultClausePropMatcher.Matcher.MultiMatchCompound(realCompound.DefaultClause.Value, result, ctxt);
							}
							else if (!realCompound.DefaultClause.HasValue && !this.DefaultClausePropMatcher.Specified)
							{
								bs3 = MatchResult.SingleElementSequence(result);
							}
							else
							{
								// Stopping the whole enumeration loses no results: the presence
								// test depends only on the node and this matcher, so it would fail
								// the same way for every earlier binding.
								yield break;
							}
							foreach (var bs4 in bs3)
							{
								IEnumerable<IMatchResult> bs5;
								result = bs4;
								if (realCompound.FmtClause.HasValue && this.FmtClausePropMatcher.Specified)
								{
									bs5 = this.FmtClausePropMatcher.Matcher.MultiMatchCompound(realCompound.FmtClause.Value, result, ctxt);
								}
								else if (!realCompound.FmtClause.HasValue && !this.FmtClausePropMatcher.Specified)
								{
									bs5 = MatchResult.SingleElementSequence(result);
								}
								else
								{
									yield break;
								}
								foreach (var bs6 in bs5)
								{
									result = bs6;
									yield return result;
								}
							}
						}
					}
				}
			}
			
			/// <summary>
			/// Writes properties in the same order Match checks them, giving `(OraCastFunction _:
			/// ((@`_.CastOperand` :A)&amp;(@`_.Target` :B)&amp;(@`_.DefaultClause`
			/// :C)&amp;(@`_.FmtClause` :D)))`, where A to D are whatever each sub-matcher appends.
			/// </summary>
			public override void GenerateMatchinePattern (System.Text.StringBuilder builder)
			{
				builder.Append("(");
				{
					builder.Append("OraCastFunction _");
					builder.Append(": (");
					{
						builder.Append("(");
						builder.Append("@`_.CastOperand` :");
						this.CastOperandPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					}
					builder.Append("&");
					{
						builder.Append("(");
						builder.Append("@`_.Target` :");
						this.TargetPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					}
					builder.Append("&");
					{
						builder.Append("(");
						builder.Append("@`_.DefaultClause` :");
						this.DefaultClausePropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					}
					builder.Append("&");
					{
						builder.Append("(");
						builder.Append("@`_.FmtClause` :");
						this.FmtClausePropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					}
					builder.Append(")");
				}
				builder.Append(")");
			}
		}
	}
}
