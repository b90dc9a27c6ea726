/*
 * Matches OraJsonObjectAggFunction nodes using one required matcher for Entry and four
 * optional-clause matchers for OnNullClause, ReturningClause, Strict and WithUniqueKeysClause.
 * Match walks the five properties in that order and returns at the first failure.
 * MultiMatchCompound nests one loop per property so every binding result flows through all later
 * stages. GenerateMatchinePattern prints the same five properties in the same order. Each optional
 * property first requires its presence on the node to agree with the matcher's Specified flag.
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
		public class OraJsonObjectAggFunctionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Required matcher, applied to Entry on every type-matching call.
			/// </summary>
			IMatcher EntryPropMatcher;
			/// <summary>
			/// Each pairs a Specified flag with an inner Matcher. Strict is atom-valued, so its
			/// matcher is reached through MatchAtom and MultiMatchAtom instead of the compound
			/// variants.
			/// </summary>
			OptionMatcher OnNullClausePropMatcher;
			OptionMatcher ReturningClausePropMatcher;
			OptionMatcher StrictPropMatcher;
			OptionMatcher WithUniqueKeysClausePropMatcher;
			
			public OraJsonObjectAggFunctionMatcher (
				IMatcher EntryPropMatcher, 
				OptionMatcher OnNullClausePropMatcher, 
				OptionMatcher ReturningClausePropMatcher, 
				OptionMatcher StrictPropMatcher, 
				OptionMatcher WithUniqueKeysClausePropMatcher)
			{
				this.EntryPropMatcher = EntryPropMatcher;
				this.OnNullClausePropMatcher = OnNullClausePropMatcher;
				this.ReturningClausePropMatcher = ReturningClausePropMatcher;
				this.StrictPropMatcher = StrictPropMatcher;
				this.WithUniqueKeysClausePropMatcher = WithUniqueKeysClausePropMatcher;
			}
			
			/// <summary>
			/// Uses a short-circuit chain: the first failing property result is returned unchanged,
			/// so later properties are never checked. When every check passes, the result is a
			/// fresh success combined with each property result in order.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraJsonObjectAggFunction)
				{
					IMatchResult itemResult;
					var realCompound = (OraJsonObjectAggFunction)compound;
					result = new MatchResult(true);
					itemResult = EntryPropMatcher.MatchCompound(realCompound.Entry);
					if (!itemResult.Success)
					{
						return itemResult;
					}
					result = result.Combine(itemResult);
					// Example: a node with an OnNullClause against a matcher whose
					// OnNullClausePropMatcher is not Specified lands in the else branch and fails,
					// even though no inner matcher ran.
					if (realCompound.OnNullClause.HasValue && this.OnNullClausePropMatcher.Specified)
					{
						itemResult = this.OnNullClausePropMatcher.Matcher.MatchCompound(realCompound.OnNullClause.Value);
					}
					else if (!realCompound.OnNullClause.HasValue && !this.OnNullClausePropMatcher.Specified)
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
					if (realCompound.ReturningClause.HasValue && this.ReturningClausePropMatcher.Specified)
					{
						itemResult = this.ReturningClausePropMatcher.Matcher.MatchCompound(realCompound.ReturningClause.Value);
					}
					else if (!realCompound.ReturningClause.HasValue && !this.ReturningClausePropMatcher.Specified)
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
					// The presence rule is the same here, but the value is passed as an atom.
					if (realCompound.Strict.HasValue && this.StrictPropMatcher.Specified)
					{
						itemResult = this.StrictPropMatcher.Matcher.MatchAtom(realCompound.Strict.Value);
					}
					else if (!realCompound.Strict.HasValue && !this.StrictPropMatcher.Specified)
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
					if (realCompound.WithUniqueKeysClause.HasValue && this.WithUniqueKeysClausePropMatcher.Specified)
					{
						itemResult = this.WithUniqueKeysClausePropMatcher.Matcher.MatchCompound(realCompound.WithUniqueKeysClause.Value);
					}
					else if (!realCompound.WithUniqueKeysClause.HasValue && !this.WithUniqueKeysClausePropMatcher.Specified)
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
			/// Lazily yields the binding results that pass all five stages. If Entry yields 2
			/// results and the OnNullClause stage yields 3 for each of them, up to 6 results reach
			/// the ReturningClause stage. A node of another type yields nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is OraJsonObjectAggFunction)
				{
					var realCompound = (OraJsonObjectAggFunction)compound;
					foreach (var bs1 in EntryPropMatcher.MultiMatchCompound(realCompound.Entry, result, ctxt))
					{
						result = bs1;
						IEnumerable<IMatchResult> bs2;
						if (realCompound.OnNullClause.HasValue && this.OnNullClausePropMatcher.Specified)
						{
							bs2 = this.OnNullClausePropMatcher.Matcher.MultiMatchCompound(realCompound.OnNullClause.Value, result, ctxt);
						}
						else if (!realCompound.OnNullClause.HasValue && !this.OnNullClausePropMatcher.Specified)
						{
							bs2 = MatchResult.SingleElementSequence(result);
						}
						else
						{
							// Ending the entire enumeration is equivalent to skipping, because the
							// presence mismatch depends only on the node and the matcher, not on
							// the binding carried in.
							yield break;
						}
						foreach (var bs3 in bs2)
						{
							IEnumerable<IMatchResult> bs4;
							result = bs3;
							if (realCompound.ReturningClause.HasValue && this.ReturningClausePropMatcher.Specified)
							{
								bs4 = this.ReturningClausePropMatcher.Matcher.MultiMatchCompound(realCompound.ReturningClause.Value, result, ctxt);
							}
							else if (!realCompound.ReturningClause.HasValue && !this.ReturningClausePropMatcher.Specified)
							{
								bs4 = MatchResult.SingleElementSequence(result);
							}
							else
							{
								yield break;
							}
							foreach (var bs5 in bs4)
							{
								IEnumerable<IMatchResult> bs6;
								result = bs5;
								if (realCompound.Strict.HasValue && this.StrictPropMatcher.Specified)
								{
									bs6 = this.StrictPropMatcher.Matcher.MultiMatchAtom(realCompound.Strict.Value, result, ctxt);
								}
								else if (!realCompound.Strict.HasValue && !this.StrictPropMatcher.Specified)
								{
									bs6 = MatchResult.SingleElementSequence(result);
								}
								else
								{
									yield break;
								}
								foreach (var bs7 in bs6)
								{
									IEnumerable<IMatchResult> bs8;
									result = bs7;
									if (realCompound.WithUniqueKeysClause.HasValue && this.WithUniqueKeysClausePropMatcher.Specified)
									{
										bs8 = this.WithUniqueKeysClausePropMatcher.Matcher.MultiMatchCompound(realCompound.WithUniqueKeysClause.Value, result, ctxt);
									}
									else if (!realCompound.WithUniqueKeysClause.HasValue && !this.WithUniqueKeysClausePropMatcher.Specified)
									{
										bs8 = MatchResult.SingleElementSequence(result);
									}
									else
									{
										yield break;
									}
									// Only results that came through the WithUniqueKeysClause
									// stage, and so through every earlier stage too, are yielded
									// to the caller.
									foreach (var bs9 in bs8)
									{
										result = bs9;
										yield return result;
									}
								}
							}
						}
					}
				}
			}
			
			/// <summary>
			/// Emits `(OraJsonObjectAggFunction _: ((@`_.Entry` :…)&amp;(@`_.OnNullClause`
			/// :…)&amp;(@`_.ReturningClause` :…)&amp;(@`_.Strict`
			/// :…)&amp;(@`_.WithUniqueKeysClause` :…)))`, with each sub-matcher writing its own
			/// part after its colon.
			/// </summary>
			public override void GenerateMatchinePattern (System.Text.StringBuilder builder)
			{
				builder.Append("(");
				{
					builder.Append("OraJsonObjectAggFunction _");
					builder.Append(": (");
					{
						builder.Append("(");
						builder.Append("@`_.Entry` :");
						this.EntryPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					}
					builder.Append("&");
					{
						builder.Append("(");
						builder.Append("@`_.OnNullClause` :");
						this.OnNullClausePropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					}
					builder.Append("&");
					{
						builder.Append("(");
						builder.Append("@`_.ReturningClause` :");
						this.ReturningClausePropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					}
					builder.Append("&");
					{
						builder.Append("(");
						builder.Append("@`_.Strict` :");
						this.StrictPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					}
					builder.Append("&");
					{
						builder.Append("(");
						builder.Append("@`_.WithUniqueKeysClause` :");
						this.WithUniqueKeysClausePropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					}
					builder.Append(")");
				}
				builder.Append(")");
			}
		}
	}
}
