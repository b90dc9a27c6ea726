/*
 * Matches OraJsonArrayAggFunction nodes on seven properties in a fixed order: Expr is required,
 * and Format, Json, OrderBy, OnNullClause, ReturningClause and Strict are optional. Format, Json
 * and Strict hold atoms and use the atom variants of the matcher calls; the rest are compounds.
 * Match returns at the first failure. MultiMatchCompound passes each binding result through one
 * nested stage per property. GenerateMatchinePattern prints the same seven properties in the same
 * order.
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
		public partial class OraJsonArrayAggFunctionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Checks Expr first, then each optional property in turn. It returns the first failing
			/// result unchanged; if everything passes, it returns a fresh success combined with all
			/// seven property results.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				IMatchResult result;
				if (compound is OraJsonArrayAggFunction)
				{
					IMatchResult itemResult;
					var realCompound = (OraJsonArrayAggFunction)compound;
					result = new MatchResult(true);
					itemResult = ExprPropMatcher.MatchCompound(realCompound.Expr);
					if (!itemResult.Success)
					{
						return itemResult;
					}
					result = result.Combine(itemResult);
					// Presence must agree: a Format value together with a Specified matcher goes
					// to MatchAtom; no value and no Specified matcher counts as success; any other
					// pairing fails.
					if (realCompound.Format.HasValue && this.FormatPropMatcher.Specified)
					{
						itemResult = this.FormatPropMatcher.Matcher.MatchAtom(realCompound.Format.Value);
					}
					else if (!realCompound.Format.HasValue && !this.FormatPropMatcher.Specified)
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
					// Json follows the same atom-valued rule as Format.
					if (realCompound.Json.HasValue && this.JsonPropMatcher.Specified)
					{
						itemResult = this.JsonPropMatcher.Matcher.MatchAtom(realCompound.Json.Value);
					}
					else if (!realCompound.Json.HasValue && !this.JsonPropMatcher.Specified)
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
					// OrderBy holds a compound, so its inner matcher is called through
					// MatchCompound; the presence rule is unchanged.
					if (realCompound.OrderBy.HasValue && this.OrderByPropMatcher.Specified)
					{
						itemResult = this.OrderByPropMatcher.Matcher.MatchCompound(realCompound.OrderBy.Value);
					}
					else if (!realCompound.OrderBy.HasValue && !this.OrderByPropMatcher.Specified)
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
					// Strict is the last atom-valued property; passing it completes the seven-step
					// chain.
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
				}
				else
				{
					result = MatchResult.Fail;
				}
				return result;
			}
			
			/// <summary>
			/// Yields lazily through seven nested stages, each fed by the results of the stage
			/// before it. For example, 2 Expr results with 1 result per later stage give 2 yields,
			/// and a stage that yields nothing drops that branch. A node of another type yields
			/// nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult result = currBs;
				if (compound is OraJsonArrayAggFunction)
				{
					var realCompound = (OraJsonArrayAggFunction)compound;
					foreach (var bs1 in ExprPropMatcher.MultiMatchCompound(realCompound.Expr, result, ctxt))
					{
						result = bs1;
						IEnumerable<IMatchResult> bs2;
						if (realCompound.Format.HasValue && this.FormatPropMatcher.Specified)
						{
							bs2 = this.FormatPropMatcher.Matcher.MultiMatchAtom(realCompound.Format.Value, result, ctxt);
						}
						else if (!realCompound.Format.HasValue && !this.FormatPropMatcher.Specified)
						{
							bs2 = MatchResult.SingleElementSequence(result);
						}
						else
						{
							// A presence mismatch ends the whole enumeration, but no results are
							// lost, because the mismatch depends only on the node and the matcher
							// and would repeat for every earlier binding.
							yield break;
						}
						foreach (var bs3 in bs2)
						{
							IEnumerable<IMatchResult> bs4;
							result = bs3;
							if (realCompound.Json.HasValue && this.JsonPropMatcher.Specified)
							{
								bs4 = this.JsonPropMatcher.Matcher.MultiMatchAtom(realCompound.Json.Value, result, ctxt);
							}
							else if (!realCompound.Json.HasValue && !this.JsonPropMatcher.Specified)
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
								if (realCompound.OrderBy.HasValue && this.OrderByPropMatcher.Specified)
								{
									bs6 = this.OrderByPropMatcher.Matcher.MultiMatchCompound(realCompound.OrderBy.Value, result, ctxt);
								}
								else if (!realCompound.OrderBy.HasValue && !this.OrderByPropMatcher.Specified)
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
									if (realCompound.OnNullClause.HasValue && this.OnNullClausePropMatcher.Specified)
									{
										bs8 = this.OnNullClausePropMatcher.Matcher.MultiMatchCompound(realCompound.OnNullClause.Value, result, ctxt);
									}
									else if (!realCompound.OnNullClause.HasValue && !this.OnNullClausePropMatcher.Specified)
									{
										bs8 = MatchResult.SingleElementSequence(result);
									}
									else
									{
										yield break;
									}
									foreach (var bs9 in bs8)
									{
										IEnumerable<IMatchResult> bs10;
										result = bs9;
										if (realCompound.ReturningClause.HasValue && this.ReturningClausePropMatcher.Specified)
										{
											bs10 = this.ReturningClausePropMatcher.Matcher.MultiMatchCompound(realCompound.ReturningClause.Value, result, ctxt);
										}
										else if (!realCompound.ReturningClause.HasValue && !this.ReturningClausePropMatcher.Specified)
										{
											bs10 = MatchResult.SingleElementSequence(result);
										}
										else
										{
											yield break;
										}
										foreach (var bs11 in bs10)
										{
											IEnumerable<IMatchResult> bs12;
											result = bs11;
											if (realCompound.Strict.HasValue && this.StrictPropMatcher.Specified)
											{
												bs12 = this.StrictPropMatcher.Matcher.MultiMatchAtom(realCompound.Strict.Value, result, ctxt);
											}
											else if (!realCompound.Strict.HasValue && !this.StrictPropMatcher.Specified)
											{
												bs12 = MatchResult.SingleElementSequence(result);
											}
											else
											{
												yield break;
											}
											// Only results that survive the Strict stage, and so
											// every earlier stage, are handed to the caller.
											foreach (var bs13 in bs12)
											{
												result = bs13;
												yield return result;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			
			/// <summary>
			/// Emits `(OraJsonArrayAggFunction _: ((@`_.Expr` :…)&amp;(@`_.Format`
			/// :…)&amp;…&amp;(@`_.Strict` :…)))`, joining the seven parenthesised property parts
			/// with `&amp;` in the same order Match uses.
			/// </summary>
			public override void GenerateMatchinePattern (System.Text.StringBuilder builder)
			{
				builder.Append("(");
				{
					builder.Append("OraJsonArrayAggFunction _");
					builder.Append(": (");
					{
						builder.Append("(");
						builder.Append("@`_.Expr` :");
						this.ExprPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					}
					builder.Append("&");
					{
						builder.Append("(");
						builder.Append("@`_.Format` :");
						this.FormatPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					}
					builder.Append("&");
					{
						builder.Append("(");
						builder.Append("@`_.Json` :");
						this.JsonPropMatcher.GenerateMatchinePattern(builder);
						builder.Append(")");
					}
					builder.Append("&");
					{
						builder.Append("(");
						builder.Append("@`_.OrderBy` :");
						this.OrderByPropMatcher.GenerateMatchinePattern(builder);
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
					builder.Append(")");
				}
				builder.Append(")");
			}
		}
	}
}
