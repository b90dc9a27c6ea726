/*
 * Matches SQL AST nodes against per-property matchers, nested inside MatcherProcessor. For each
 * node type, Match checks the runtime type, then tests the properties in a fixed order, returning
 * either the first failing property's result or all results combined. MultiMatchCompound walks the
 * same properties as nested loops, feeding each partial result into the next property's matcher so
 * that every combination of alternatives is yielded. Optional properties pair a nullable value
 * with an OptionMatcher: if both are present the matcher is called, if both are absent the
 * property succeeds, and any mismatch fails. GenerateMatchinePattern writes the same property
 * order as text.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast.AMG
{
	#region MatcherProcessor
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		#region PgDropProcedureMatcher
public partial class PgDropProcedureMatcher : BaseTypeMatcher
{
	/// <summary>
	/// Returns MatchResult.Fail for any other node type. On the right type, res begins as a
	/// successful result and absorbs each property's result through Combine. The first failing
	/// property's own result is returned directly, so the bindings gathered so far are not returned
	/// with it.
	/// </summary>
	public override IMatchResult Match(ICompound compound)
	{
		IMatchResult res;
		if (compound is PgDropProcedure)
		{
			PgDropProcedure ast = (PgDropProcedure)compound;
			res = new MatchResult(true);
			// ProcedureStart is required, so its matcher is called with the property value
			// unconditionally.
			var PropMatch = ProcedureStartPropMatcher.MatchCompound(ast.ProcedureStart);
			if (!PropMatch.Success) return PropMatch;
			res = res.Combine(PropMatch);
			// Optional property rule: IfExists absent while IfExistsPropMatcher.Specified is true
			// (or present while it is false) falls to the else branch and fails. Both absent
			// counts as success without calling any matcher.
			if (ast.IfExists.HasValue && IfExistsPropMatcher.Specified)
			{
				PropMatch = IfExistsPropMatcher.Matcher.MatchCompound(ast.IfExists.Value);
			}
			else if (!ast.IfExists.HasValue && !IfExistsPropMatcher.Specified)
			{
				PropMatch = new MatchResult(true);
			}
			else
			{
				PropMatch = MatchResult.Fail;
			}
			if (!PropMatch.Success) return PropMatch;
			res = res.Combine(PropMatch);
			// Sequence properties are handed over whole, with a start index of 0.
			PropMatch = ProcedureNamesPropMatcher.Match(0, ast.ProcedureNames);
			if (!PropMatch.Success) return PropMatch;
			res = res.Combine(PropMatch);
			PropMatch = ArgumentsPropMatcher.Match(0, ast.Arguments);
			if (!PropMatch.Success) return PropMatch;
			res = res.Combine(PropMatch);
			if (ast.DropBehavior.HasValue && DropBehaviorPropMatcher.Specified)
			{
				PropMatch = DropBehaviorPropMatcher.Matcher.MatchCompound(ast.DropBehavior.Value);
			}
			else if (!ast.DropBehavior.HasValue && !DropBehaviorPropMatcher.Specified)
			{
				PropMatch = new MatchResult(true);
			}
			else
			{
				PropMatch = MatchResult.Fail;
			}
			if (!PropMatch.Success) return PropMatch;
			res = res.Combine(PropMatch);
		}
		else
		{
			res = MatchResult.Fail;
		}
		return res;
	}
	/// <summary>
	/// Unlike Match, a node of another type yields an empty sequence rather than a Fail result.
	/// Each property matcher receives the current partial result and may yield several extended
	/// results, and each loop level passes one of them to the next property. If ProcedureStart
	/// yields 2 results, ProcedureNames yields 3 for each, and the rest yield one each, then 6
	/// results reach the final yield.
	/// </summary>
	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult partialResults = currBs;
		if (compound is PgDropProcedure)
		{
			PgDropProcedure ast = (PgDropProcedure)compound;
			foreach (var newRes0 in ProcedureStartPropMatcher.MultiMatchCompound(ast.ProcedureStart, partialResults, ctxt))
			{
				// partialResults is reassigned at the top of every iteration. An inner loop
				// therefore always starts from the outer loop's current result, even though the
				// previous inner loop left its last value in this variable.
				partialResults = newRes0;
				IEnumerable<IMatchResult> theNewResults1;
				if (ast.IfExists.HasValue && IfExistsPropMatcher.Specified)
				{
					theNewResults1 = IfExistsPropMatcher.Matcher.MultiMatchCompound(ast.IfExists.Value, partialResults, ctxt);
				}
				else if (!ast.IfExists.HasValue && !IfExistsPropMatcher.Specified)
				{
					theNewResults1 = MatchResult.SingleElementSequence(partialResults);
				}
				else
				{
					// yield break ends the whole enumeration, not just this branch. The presence
					// check reads only the node and the option matcher, never partialResults, so a
					// mismatch is hit on the first outer iteration and nothing at all is yielded.
					yield break;
				}
				foreach (var newRes1 in theNewResults1)
				{
					partialResults = newRes1;
					foreach (var newRes2 in ProcedureNamesPropMatcher.MultiMatch(0, ast.ProcedureNames, partialResults, ctxt))
					{
						partialResults = newRes2;
						foreach (var newRes3 in ArgumentsPropMatcher.MultiMatch(0, ast.Arguments, partialResults, ctxt))
						{
							partialResults = newRes3;
							IEnumerable<IMatchResult> theNewResults4;
							if (ast.DropBehavior.HasValue && DropBehaviorPropMatcher.Specified)
							{
								theNewResults4 = DropBehaviorPropMatcher.Matcher.MultiMatchCompound(ast.DropBehavior.Value, partialResults, ctxt);
							}
							else if (!ast.DropBehavior.HasValue && !DropBehaviorPropMatcher.Specified)
							{
								theNewResults4 = MatchResult.SingleElementSequence(partialResults);
							}
							else
							{
								yield break;
							}
							foreach (var newRes4 in theNewResults4)
							{
								partialResults = newRes4;
								// Only results that passed every property reach this point. Each
								// is yielded lazily, so later combinations are computed only while
								// the caller keeps enumerating.
								yield return partialResults;
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Builds the textual form. For each property the sub-matcher appends its own pattern after an
	/// @`_.Name` : label, and the parts are joined with &amp;. The order matches Match and
	/// MultiMatchCompound, so reordering one of the three without the others makes the text
	/// disagree with the checks.
	/// </summary>
	public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("PgDropProcedure _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.ProcedureStart` :");
		ProcedureStartPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.IfExists` :");
		IfExistsPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.ProcedureNames` :");
		ProcedureNamesPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.Arguments` :");
		ArgumentsPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.DropBehavior` :");
		DropBehaviorPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}
}
		#endregion
		#region PgExprByQueryMatcher
/// <summary>
/// Matches PgExprByQuery with three required properties: Keyword as an atom, then Subquery and
/// AsClause as compounds.
/// </summary>
public class PgExprByQueryMatcher : BaseTypeMatcher
{
	private IMatcher KeywordPropMatcher;
	private IMatcher SubqueryPropMatcher;
	private IMatcher AsClausePropMatcher;
	/// <summary>
	/// Each argument is the matcher for the property of the same name. All three methods use them
	/// in Keyword, Subquery, AsClause order.
	/// </summary>
	public PgExprByQueryMatcher(IMatcher KeywordPropMatcher, IMatcher SubqueryPropMatcher, IMatcher AsClausePropMatcher)
	{
		this.KeywordPropMatcher = KeywordPropMatcher;
		this.SubqueryPropMatcher = SubqueryPropMatcher;
		this.AsClausePropMatcher = AsClausePropMatcher;
	}
	public override IMatchResult Match(ICompound compound)
	{
		IMatchResult res;
		if (compound is PgExprByQuery)
		{
			PgExprByQuery ast = (PgExprByQuery)compound;
			res = new MatchResult(true);
			// Keyword goes through MatchAtom, while the other two properties use MatchCompound.
			var PropMatch = KeywordPropMatcher.MatchAtom(ast.Keyword);
			if (!PropMatch.Success) return PropMatch;
			res = res.Combine(PropMatch);
			PropMatch = SubqueryPropMatcher.MatchCompound(ast.Subquery);
			if (!PropMatch.Success) return PropMatch;
			res = res.Combine(PropMatch);
			PropMatch = AsClausePropMatcher.MatchCompound(ast.AsClause);
			if (!PropMatch.Success) return PropMatch;
			res = res.Combine(PropMatch);
		}
		else
		{
			res = MatchResult.Fail;
		}
		return res;
	}
	/// <summary>
	/// Three nested loops, one per required property. There are no option checks here, so the
	/// sequence ends early only when some property matcher yields nothing.
	/// </summary>
	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult partialResults = currBs;
		if (compound is PgExprByQuery)
		{
			PgExprByQuery ast = (PgExprByQuery)compound;
			foreach (var newRes0 in KeywordPropMatcher.MultiMatchAtom(ast.Keyword, partialResults, ctxt))
			{
				partialResults = newRes0;
				foreach (var newRes1 in SubqueryPropMatcher.MultiMatchCompound(ast.Subquery, partialResults, ctxt))
				{
					partialResults = newRes1;
					foreach (var newRes2 in AsClausePropMatcher.MultiMatchCompound(ast.AsClause, partialResults, ctxt))
					{
						partialResults = newRes2;
						yield return partialResults;
					}
				}
			}
		}
	}
	public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("PgExprByQuery _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.Keyword` :");
		KeywordPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.Subquery` :");
		SubqueryPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.AsClause` :");
		AsClausePropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}
}
		#endregion
		#region PgForLockingClauseMatcher
/// <summary>
/// Matches PgForLockingClause in this order: required LockStrength, optional Of (an atom), optional
/// Expr, the NameSequence list from index 0, and optional WaitOption.
/// </summary>
public class PgForLockingClauseMatcher : BaseTypeMatcher
{
	private IMatcher LockStrengthPropMatcher;
	private OptionMatcher OfPropMatcher;
	private OptionMatcher ExprPropMatcher;
	/// <summary>
	/// Sequence matcher over SqlName elements, called with a start index of 0 on NameSequence.
	/// </summary>
	private ISeqMatcher<SqlName> NameSequencePropMatcher;
	private OptionMatcher WaitOptionPropMatcher;
	public PgForLockingClauseMatcher(IMatcher LockStrengthPropMatcher, OptionMatcher OfPropMatcher, OptionMatcher ExprPropMatcher, ISeqMatcher<SqlName> NameSequencePropMatcher, OptionMatcher WaitOptionPropMatcher)
	{
		this.LockStrengthPropMatcher = LockStrengthPropMatcher;
		this.OfPropMatcher = OfPropMatcher;
		this.ExprPropMatcher = ExprPropMatcher;
		this.NameSequencePropMatcher = NameSequencePropMatcher;
		this.WaitOptionPropMatcher = WaitOptionPropMatcher;
	}
	public override IMatchResult Match(ICompound compound)
	{
		IMatchResult res;
		if (compound is PgForLockingClause)
		{
			PgForLockingClause ast = (PgForLockingClause)compound;
			res = new MatchResult(true);
			var PropMatch = LockStrengthPropMatcher.MatchCompound(ast.LockStrength);
			if (!PropMatch.Success) return PropMatch;
			res = res.Combine(PropMatch);
			// Of is optional and atomic, so the present branch calls MatchAtom on its Value. The
			// other optional properties in this class call MatchCompound.
			if (ast.Of.HasValue && OfPropMatcher.Specified)
			{
				PropMatch = OfPropMatcher.Matcher.MatchAtom(ast.Of.Value);
			}
			else if (!ast.Of.HasValue && !OfPropMatcher.Specified)
			{
				PropMatch = new MatchResult(true);
			}
			else
			{
				PropMatch = MatchResult.Fail;
			}
			if (!PropMatch.Success) return PropMatch;
			res = res.Combine(PropMatch);
			if (ast.Expr.HasValue && ExprPropMatcher.Specified)
			{
				PropMatch = ExprPropMatcher.Matcher.MatchCompound(ast.Expr.Value);
			}
			else if (!ast.Expr.HasValue && !ExprPropMatcher.Specified)
			{
				PropMatch = new MatchResult(true);
			}
			else
			{
				PropMatch = MatchResult.Fail;
			}
			if (!PropMatch.Success) return PropMatch;
			res = res.Combine(PropMatch);
			// Passes the full NameSequence list with start index 0, and the sequence matcher's
			// result is treated like any other property result.
			PropMatch = NameSequencePropMatcher.Match(0, ast.NameSequence);
			if (!PropMatch.Success) return PropMatch;
			res = res.Combine(PropMatch);
			if (ast.WaitOption.HasValue && WaitOptionPropMatcher.Specified)
			{
				PropMatch = WaitOptionPropMatcher.Matcher.MatchCompound(ast.WaitOption.Value);
			}
			else if (!ast.WaitOption.HasValue && !WaitOptionPropMatcher.Specified)
			{
				PropMatch = new MatchResult(true);
			}
			else
			{
				PropMatch = MatchResult.Fail;
			}
			if (!PropMatch.Success) return PropMatch;
			res = res.Combine(PropMatch);
		}
		else
		{
			res = MatchResult.Fail;
		}
		return res;
	}
	/// <summary>
	/// Five levels of nesting mirror the five properties checked in Match. Each of the three option
	/// checks sits inside the loops above it and ends the whole sequence on a present/absent
	/// mismatch.
	/// </summary>
	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult partialResults = currBs;
		if (compound is PgForLockingClause)
		{
			PgForLockingClause ast = (PgForLockingClause)compound;
			foreach (var newRes0 in LockStrengthPropMatcher.MultiMatchCompound(ast.LockStrength, partialResults, ctxt))
			{
				partialResults = newRes0;
				IEnumerable<IMatchResult> theNewResults1;
				if (ast.Of.HasValue && OfPropMatcher.Specified)
				{
					theNewResults1 = OfPropMatcher.Matcher.MultiMatchAtom(ast.Of.Value, partialResults, ctxt);
				}
				else if (!ast.Of.HasValue && !OfPropMatcher.Specified)
				{
					theNewResults1 = MatchResult.SingleElementSequence(partialResults);
				}
				else
				{
					yield break;
				}
				foreach (var newRes1 in theNewResults1)
				{
					partialResults = newRes1;
					IEnumerable<IMatchResult> theNewResults2;
					if (ast.Expr.HasValue && ExprPropMatcher.Specified)
					{
						theNewResults2 = ExprPropMatcher.Matcher.MultiMatchCompound(ast.Expr.Value, partialResults, ctxt);
					}
					else if (!ast.Expr.HasValue && !ExprPropMatcher.Specified)
					{
						theNewResults2 = MatchResult.SingleElementSequence(partialResults);
					}
					else
					{
						yield break;
					}
					foreach (var newRes2 in theNewResults2)
					{
						partialResults = newRes2;
						foreach (var newRes3 in NameSequencePropMatcher.MultiMatch(0, ast.NameSequence, partialResults, ctxt))
						{
							partialResults = newRes3;
							IEnumerable<IMatchResult> theNewResults4;
							if (ast.WaitOption.HasValue && WaitOptionPropMatcher.Specified)
							{
								theNewResults4 = WaitOptionPropMatcher.Matcher.MultiMatchCompound(ast.WaitOption.Value, partialResults, ctxt);
							}
							else if (!ast.WaitOption.HasValue && !WaitOptionPropMatcher.Specified)
							{
								theNewResults4 = MatchResult.SingleElementSequence(partialResults);
							}
							else
							{
								yield break;
							}
							foreach (var newRes4 in theNewResults4)
							{
								partialResults = newRes4;
								yield return partialResults;
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Emits (PgForLockingClause _: ((@`_.LockStrength` :L)&amp;(@`_.Of` :O)&amp;(@`_.Expr`
	/// :E)&amp;(@`_.NameSequence` :N)&amp;(@`_.WaitOption` :W))), where each letter stands for
	/// whatever that sub-matcher appends. Option matchers are asked for their pattern like the
	/// others.
	/// </summary>
	public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("PgForLockingClause _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.LockStrength` :");
		LockStrengthPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.Of` :");
		OfPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.Expr` :");
		ExprPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.NameSequence` :");
		NameSequencePropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.WaitOption` :");
		WaitOptionPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}
}
		#endregion
		#region PgForQueryOrExecuteMatcher
/// <summary>
/// Wraps a single property, so Match and MultiMatchCompound reduce to one delegated call behind the
/// type check.
/// </summary>
public class PgForQueryOrExecuteMatcher : BaseTypeMatcher
{
	private IMatcher ForQueryOrExecutePropMatcher;
	public PgForQueryOrExecuteMatcher(IMatcher ForQueryOrExecutePropMatcher)
	{
		this.ForQueryOrExecutePropMatcher = ForQueryOrExecutePropMatcher;
	}
	public override IMatchResult Match(ICompound compound)
	{
		IMatchResult res;
		if (compound is PgForQueryOrExecute)
		{
			PgForQueryOrExecute ast = (PgForQueryOrExecute)compound;
			res = new MatchResult(true);
			var PropMatch = ForQueryOrExecutePropMatcher.MatchCompound(ast.ForQueryOrExecute);
			if (!PropMatch.Success) return PropMatch;
			res = res.Combine(PropMatch);
		}
		else
		{
			res = MatchResult.Fail;
		}
		return res;
	}
	/// <summary>
	/// Each result from the property matcher is passed straight through, and a node of the wrong
	/// type yields nothing.
	/// </summary>
	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult partialResults = currBs;
		if (compound is PgForQueryOrExecute)
		{
			PgForQueryOrExecute ast = (PgForQueryOrExecute)compound;
			foreach (var newRes0 in ForQueryOrExecutePropMatcher.MultiMatchCompound(ast.ForQueryOrExecute, partialResults, ctxt))
			{
				partialResults = newRes0;
				yield return partialResults;
			}
		}
	}
	/// <summary>
	/// With a sub-pattern X the output is (PgForQueryOrExecute _: ((@`_.ForQueryOrExecute` :X))).
	/// </summary>
	public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("PgForQueryOrExecute _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.ForQueryOrExecute` :");
		ForQueryOrExecutePropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}
}
		#endregion
		#region PgForRangeBodyMatcher
/// <summary>
/// Matches PgForRangeBody: an optional Reverse atom, required LeftExpr and RightExpr, and an
/// optional ByExpr.
/// </summary>
public class PgForRangeBodyMatcher : BaseTypeMatcher
{
	private OptionMatcher ReversePropMatcher;
	private IMatcher LeftExprPropMatcher;
	private IMatcher RightExprPropMatcher;
	private OptionMatcher ByExprPropMatcher;
	public PgForRangeBodyMatcher(OptionMatcher ReversePropMatcher, IMatcher LeftExprPropMatcher, IMatcher RightExprPropMatcher, OptionMatcher ByExprPropMatcher)
	{
		this.ReversePropMatcher = ReversePropMatcher;
		this.LeftExprPropMatcher = LeftExprPropMatcher;
		this.RightExprPropMatcher = RightExprPropMatcher;
		this.ByExprPropMatcher = ByExprPropMatcher;
	}
	public override IMatchResult Match(ICompound compound)
	{
		IMatchResult res;
		if (compound is PgForRangeBody)
		{
			PgForRangeBody ast = (PgForRangeBody)compound;
			res = new MatchResult(true);
			// Declared on its own because the first property here is optional, so no matcher call
			// can initialise it in its declaration.
			IMatchResult PropMatch;
			if (ast.Reverse.HasValue && ReversePropMatcher.Specified)
			{
				PropMatch = ReversePropMatcher.Matcher.MatchAtom(ast.Reverse.Value);
			}
			else if (!ast.Reverse.HasValue && !ReversePropMatcher.Specified)
			{
				PropMatch = new MatchResult(true);
			}
			else
			{
				PropMatch = MatchResult.Fail;
			}
			if (!PropMatch.Success) return PropMatch;
			res = res.Combine(PropMatch);
			PropMatch = LeftExprPropMatcher.MatchCompound(ast.LeftExpr);
			if (!PropMatch.Success) return PropMatch;
			res = res.Combine(PropMatch);
			PropMatch = RightExprPropMatcher.MatchCompound(ast.RightExpr);
			if (!PropMatch.Success) return PropMatch;
			res = res.Combine(PropMatch);
			if (ast.ByExpr.HasValue && ByExprPropMatcher.Specified)
			{
				PropMatch = ByExprPropMatcher.Matcher.MatchCompound(ast.ByExpr.Value);
			}
			else if (!ast.ByExpr.HasValue && !ByExprPropMatcher.Specified)
			{
				PropMatch = new MatchResult(true);
			}
			else
			{
				PropMatch = MatchResult.Fail;
			}
			if (!PropMatch.Success) return PropMatch;
			res = res.Combine(PropMatch);
		}
		else
		{
			res = MatchResult.Fail;
		}
		return res;
	}
	public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		IMatchResult partialResults = currBs;
		if (compound is PgForRangeBody)
		{
			PgForRangeBody ast = (PgForRangeBody)compound;
			// The Reverse check runs before any loop, so a mismatch ends the enumeration at once
			// with no results and without consulting LeftExpr or RightExpr.
			IEnumerable<IMatchResult> theNewResults0;
			if (ast.Reverse.HasValue && ReversePropMatcher.Specified)
			{
				theNewResults0 = ReversePropMatcher.Matcher.MultiMatchAtom(ast.Reverse.Value, partialResults, ctxt);
			}
			else if (!ast.Reverse.HasValue && !ReversePropMatcher.Specified)
			{
				theNewResults0 = MatchResult.SingleElementSequence(partialResults);
			}
			else
			{
				yield break;
			}
			foreach (var newRes0 in theNewResults0)
			{
				partialResults = newRes0;
				foreach (var newRes1 in LeftExprPropMatcher.MultiMatchCompound(ast.LeftExpr, partialResults, ctxt))
				{
					partialResults = newRes1;
					foreach (var newRes2 in RightExprPropMatcher.MultiMatchCompound(ast.RightExpr, partialResults, ctxt))
					{
						partialResults = newRes2;
						IEnumerable<IMatchResult> theNewResults3;
						// The ByExpr check is repeated for every RightExpr result but gives the
						// same answer each time, because it reads only the node and the option
						// matcher.
						if (ast.ByExpr.HasValue && ByExprPropMatcher.Specified)
						{
							theNewResults3 = ByExprPropMatcher.Matcher.MultiMatchCompound(ast.ByExpr.Value, partialResults, ctxt);
						}
						else if (!ast.ByExpr.HasValue && !ByExprPropMatcher.Specified)
						{
							theNewResults3 = MatchResult.SingleElementSequence(partialResults);
						}
						else
						{
							yield break;
						}
						foreach (var newRes3 in theNewResults3)
						{
							partialResults = newRes3;
							yield return partialResults;
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Four labelled parts in Match order: Reverse, LeftExpr, RightExpr, ByExpr, joined with &amp;
	/// inside the outer type pattern.
	/// </summary>
	public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("PgForRangeBody _");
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
		builder.Append(")");
		builder.Append(")");
	}
}
		#endregion
		#region PgForTypeClauseMatcher
public partial class PgForTypeClauseMatcher : BaseTypeMatcher
{
	private IMatcher NamePropMatcher;
}
		#endregion
	}
	#endregion
}
