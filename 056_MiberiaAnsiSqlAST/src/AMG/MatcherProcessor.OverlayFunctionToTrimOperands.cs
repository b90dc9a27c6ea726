/*
 * Structural matchers for SQL syntax tree nodes such as overlay, position, qualified-name, treat
 * and trim expressions. Each checks the node's runtime type and then hands every property to a
 * sub-matcher supplied at construction. Match returns one result: it stops at the first failing
 * property and otherwise folds the successes together with Combine. MultiMatchCompound is a lazy
 * depth-first search: nested loops walk each sub-matcher's alternative bindings in property order,
 * passing the current binding into the next property, so every yielded result carries all earlier
 * bindings. GenerateMatchinePattern writes a textual pattern with the same nesting by recursing
 * into each sub-matcher in that order.
 */
using System.Linq;
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
namespace Miberia.AnsiSql.AST.AMG
{
public abstract partial class MatcherProcessor : BaseMatcherProcessor {


 public partial class SqlOverlayFunctionMatcher : BaseTypeMatcher {

/// <summary>
/// Enumerates every binding under which the overlay node matches, checking Text, SubString,
/// StartPosition, ForClause and UsingClause in that order. The result of each level seeds the next.
/// Because the loops are nested, the number of results is the product of the alternatives at each
/// level; for example, two Text bindings each allowing three SubString bindings gives up to six
/// results. The sequence is lazy, so sub-matchers only run as the caller pulls results.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		var newBs_1 = currBs;
		// A node of any other type produces an empty sequence rather than a failure value.
		if (compound is SqlOverlayFunction)
		{
			var c = (SqlOverlayFunction)compound;
			foreach(var res_2 in this.TextPropMatcher.MultiMatchCompound(c.Text, newBs_1,ctxt))
			{
				newBs_1 = res_2;
				foreach(var res_3 in this.SubStringPropMatcher.MultiMatchCompound(c.SubString, newBs_1,ctxt))
				{
					newBs_1 = res_3;
					foreach(var res_4 in this.StartPositionPropMatcher.MultiMatchCompound(c.StartPosition, newBs_1,ctxt))
					{
						newBs_1 = res_4;
						IEnumerable<IMatchResult> tempIResult_5;
						// An optional clause matches only when the node's presence agrees with the
						// matcher's Specified flag. If both are present, the inner matcher runs on
						// the value. If both are absent, the current binding passes through
						// unchanged as a one-element sequence. Any other combination is a
						// mismatch.
						if(c.ForClause.HasValue && this.ForClausePropMatcher.Specified)
						{
							tempIResult_5 = this.ForClausePropMatcher.Matcher.MultiMatchCompound(c.ForClause.Value, newBs_1,ctxt);
						}
						else if(!c.ForClause.HasValue && !this.ForClausePropMatcher.Specified)
						{
							tempIResult_5 = MatchResult.SingleElementSequence(newBs_1);
						}
						else {
							// yield break ends the whole enumeration, not just this level. The
							// presence test depends only on the node and the matcher, never on the
							// binding, so it fails on the first pass before anything has been
							// yielded.
							yield break;
						}
						foreach(var res_6 in tempIResult_5)
						{
							newBs_1 = res_6;
							IEnumerable<IMatchResult> tempIResult_7;
							if(c.UsingClause.HasValue && this.UsingClausePropMatcher.Specified)
							{
								tempIResult_7 = this.UsingClausePropMatcher.Matcher.MultiMatchCompound(c.UsingClause.Value, newBs_1,ctxt);
							}
							else if(!c.UsingClause.HasValue && !this.UsingClausePropMatcher.Specified)
							{
								tempIResult_7 = MatchResult.SingleElementSequence(newBs_1);
							}
							else {
								// Same rule as the ForClause check above, applied to UsingClause;
								// a mismatch here also stops the entire sequence.
								yield break;
							}
							foreach(var res_8 in tempIResult_7)
							{
								newBs_1 = res_8;
								// Reaching this point means all five properties matched under one
								// consistent chain of bindings, and newBs_1 holds the accumulated
								// result.
								yield return newBs_1;
							}
						}
					}
				}
			}
		}
	}

/// <summary>
/// Appends "(SqlOverlayFunction _: (" and then one "(@`_.Prop` :" group per property, each filled
/// by its sub-matcher and joined with "&amp;". It closes with "))". The property order matches the
/// order used by MultiMatchCompound.
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("SqlOverlayFunction _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.Text` :");
		TextPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.SubString` :");
		SubStringPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.StartPosition` :");
		StartPositionPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.ForClause` :");
		ForClausePropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.UsingClause` :");
		UsingClausePropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}
}

 /// <summary>
 /// Matches a node with a single LengthUnit property through one compound sub-matcher.
 /// </summary>
 public class SqlOverlayUsingExpressionMatcher : BaseTypeMatcher {
private IMatcher LengthUnitPropMatcher;

public SqlOverlayUsingExpressionMatcher(IMatcher LengthUnitPropMatcher)
	{
		this.LengthUnitPropMatcher = LengthUnitPropMatcher;
	}

/// <summary>
/// Starts from a successful empty result and combines in the LengthUnit result. A failed sub-result
/// is returned as it is, so the caller sees the sub-matcher's own failure object rather than
/// MatchResult.Fail.
/// </summary>
public override IMatchResult Match(ICompound compound)
	{
		IMatchResult result;
		if (compound is SqlOverlayUsingExpression)
		{
			var t = (SqlOverlayUsingExpression)compound;
			result = new MatchResult(true);
			IMatchResult tempResult_9;
			tempResult_9 = this.LengthUnitPropMatcher.MatchCompound(t.LengthUnit);
			if (!tempResult_9.Success) 
			{
				return tempResult_9;
			}
			result = result.Combine(tempResult_9);
		}
		else
		{
			// Any other node type fails outright without consulting the sub-matcher.
			result = MatchResult.Fail;
		}
		return result;
	}

/// <summary>
/// Yields one result per LengthUnit binding, each extending currBs, and nothing for other node
/// types.
/// </summary>
public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		var newBs_10 = currBs;
		if (compound is SqlOverlayUsingExpression)
		{
			var t = (SqlOverlayUsingExpression)compound;
			foreach(var res_11 in this.LengthUnitPropMatcher.MultiMatchCompound(t.LengthUnit, newBs_10,ctxt))
			{
				newBs_10 = res_11;
				yield return newBs_10;
			}
		}
	}

/// <summary>
/// With a sub-pattern P the output is "(SqlOverlayUsingExpression _: ((@`_.LengthUnit` :P)))".
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("SqlOverlayUsingExpression _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.LengthUnit` :");
		LengthUnitPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}
}

 /// <summary>
 /// The Expr property is a sequence of SqlExpr, so it is matched by a sequence matcher rather than
 /// a single-node matcher.
 /// </summary>
 public class SqlParenthesizedExprMatcher : BaseTypeMatcher {
private ISeqMatcher<SqlExpr> ExprPropMatcher;

public SqlParenthesizedExprMatcher(ISeqMatcher<SqlExpr> ExprPropMatcher)
	{
		this.ExprPropMatcher = ExprPropMatcher;
	}

public override IMatchResult Match(ICompound compound)
	{
		IMatchResult result;
		if (compound is SqlParenthesizedExpr)
		{
			var t = (SqlParenthesizedExpr)compound;
			result = new MatchResult(true);
			IMatchResult tempResult_12;
			// Passes 0 as the first argument together with the whole Expr sequence; the same 0 is
			// used in MultiMatchCompound, so both paths treat the sequence the same way.
			tempResult_12 = this.ExprPropMatcher.Match(0, t.Expr);
			if (!tempResult_12.Success) 
			{
				return tempResult_12;
			}
			result = result.Combine(tempResult_12);
		}
		else
		{
			result = MatchResult.Fail;
		}
		return result;
	}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		var newBs_13 = currBs;
		if (compound is SqlParenthesizedExpr)
		{
			var t = (SqlParenthesizedExpr)compound;
			// Each alternative the sequence matcher finds for Expr becomes one result here,
			// extending currBs.
			foreach(var res_14 in this.ExprPropMatcher.MultiMatch(0, t.Expr, newBs_13,ctxt))
			{
				newBs_13 = res_14;
				yield return newBs_13;
			}
		}
	}

public override void GenerateMatchinePattern(StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("SqlParenthesizedExpr _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.Expr` :");
		ExprPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}
}

 /// <summary>
 /// Matches Expr1 as a required compound, Using as an optional atom and CharLenghtUnit as an
 /// optional compound, in that order.
 /// </summary>
 public class SqlPositionExpressionMatcher : BaseTypeMatcher {
private IMatcher Expr1PropMatcher;
private OptionMatcher UsingPropMatcher;
private OptionMatcher CharLenghtUnitPropMatcher;

public SqlPositionExpressionMatcher(IMatcher Expr1PropMatcher, OptionMatcher UsingPropMatcher, OptionMatcher CharLenghtUnitPropMatcher)
	{
		this.Expr1PropMatcher = Expr1PropMatcher;
		this.UsingPropMatcher = UsingPropMatcher;
		this.CharLenghtUnitPropMatcher = CharLenghtUnitPropMatcher;
	}

public override IMatchResult Match(ICompound compound)
	{
		IMatchResult result;
		if (compound is SqlPositionExpression)
		{
			var t = (SqlPositionExpression)compound;
			result = new MatchResult(true);
			IMatchResult tempResult_15;
			tempResult_15 = this.Expr1PropMatcher.MatchCompound(t.Expr1);
			if (!tempResult_15.Success) 
			{
				return tempResult_15;
			}
			result = result.Combine(tempResult_15);
			// An optional property needs agreement between the node and the OptionMatcher. A
			// present value with a specified matcher is matched; an absent value with no matcher
			// succeeds trivially; a mismatch in either direction fails.
			if(t.Using.HasValue && this.UsingPropMatcher.Specified)
			{
				// Using is matched as an atom (MatchAtom), unlike the compound properties around
				// it.
				tempResult_15 = this.UsingPropMatcher.Matcher.MatchAtom(t.Using.Value);
			}
			else if(!t.Using.HasValue && !this.UsingPropMatcher.Specified)
			{
				tempResult_15 = new MatchResult(true);
			}
			else {
				return MatchResult.Fail;
			}
			// This check covers both branches; the trivial success from the "both absent" branch
			// always passes it.
			if (!tempResult_15.Success) 
			{
				return tempResult_15;
			}
			result = result.Combine(tempResult_15);
			if(t.CharLenghtUnit.HasValue && this.CharLenghtUnitPropMatcher.Specified)
			{
				tempResult_15 = this.CharLenghtUnitPropMatcher.Matcher.MatchCompound(t.CharLenghtUnit.Value);
			}
			else if(!t.CharLenghtUnit.HasValue && !this.CharLenghtUnitPropMatcher.Specified)
			{
				tempResult_15 = new MatchResult(true);
			}
			else {
				return MatchResult.Fail;
			}
			if (!tempResult_15.Success) 
			{
				return tempResult_15;
			}
			result = result.Combine(tempResult_15);
		}
		else
		{
			result = MatchResult.Fail;
		}
		return result;
	}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		var newBs_16 = currBs;
		if (compound is SqlPositionExpression)
		{
			var t = (SqlPositionExpression)compound;
			// Search order is Expr1 bindings outermost, then Using, then CharLenghtUnit, and each
			// inner matcher receives the binding produced by the level above.
			foreach(var res_17 in this.Expr1PropMatcher.MultiMatchCompound(t.Expr1, newBs_16,ctxt))
			{
				newBs_16 = res_17;
				IEnumerable<IMatchResult> tempIResult_18;
				if(t.Using.HasValue && this.UsingPropMatcher.Specified)
				{
					tempIResult_18 = this.UsingPropMatcher.Matcher.MultiMatchAtom(t.Using.Value, newBs_16,ctxt);
				}
				else if(!t.Using.HasValue && !this.UsingPropMatcher.Specified)
				{
					tempIResult_18 = MatchResult.SingleElementSequence(newBs_16);
				}
				else {
					// break leaves the Expr1 loop, and nothing follows that loop, so the sequence
					// ends empty, which has the same effect as the yield break used for
					// CharLenghtUnit below.
					break;
				}
				foreach(var res_19 in tempIResult_18)
				{
					newBs_16 = res_19;
					IEnumerable<IMatchResult> tempIResult_20;
					if(t.CharLenghtUnit.HasValue && this.CharLenghtUnitPropMatcher.Specified)
					{
						tempIResult_20 = this.CharLenghtUnitPropMatcher.Matcher.MultiMatchCompound(t.CharLenghtUnit.Value, newBs_16,ctxt);
					}
					else if(!t.CharLenghtUnit.HasValue && !this.CharLenghtUnitPropMatcher.Specified)
					{
						tempIResult_20 = MatchResult.SingleElementSequence(newBs_16);
					}
					else {
						// The presence test does not depend on the binding, so this mismatch is
						// hit on the first pass before any result is yielded.
						yield break;
					}
					foreach(var res_21 in tempIResult_20)
					{
						newBs_16 = res_21;
						yield return newBs_16;
					}
				}
			}
		}
	}

/// <summary>
/// Writes the three property groups joined by "&amp;" in Expr1, Using, CharLenghtUnit order; the
/// OptionMatcher fields write their own sub-patterns.
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("SqlPositionExpression _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.Expr1` :");
		Expr1PropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.Using` :");
		UsingPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.CharLenghtUnit` :");
		CharLenghtUnitPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}
}

 /// <summary>
 /// Matches a two-part name: Left and Right are each checked by their own compound sub-matcher,
 /// with Left first.
 /// </summary>
 public class SqlQualifiedNameExprMatcher : BaseTypeMatcher {
private IMatcher LeftPropMatcher;
private IMatcher RightPropMatcher;

public SqlQualifiedNameExprMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
	{
		this.LeftPropMatcher = LeftPropMatcher;
		this.RightPropMatcher = RightPropMatcher;
	}

public override IMatchResult Match(ICompound compound)
	{
		IMatchResult result;
		if (compound is SqlQualifiedNameExpr)
		{
			var t = (SqlQualifiedNameExpr)compound;
			result = new MatchResult(true);
			IMatchResult tempResult_22;
			// Left is checked first and a failure returns immediately, so RightPropMatcher runs
			// only when Left has matched.
			tempResult_22 = this.LeftPropMatcher.MatchCompound(t.Left);
			if (!tempResult_22.Success) 
			{
				return tempResult_22;
			}
			result = result.Combine(tempResult_22);
			tempResult_22 = this.RightPropMatcher.MatchCompound(t.Right);
			if (!tempResult_22.Success) 
			{
				return tempResult_22;
			}
			result = result.Combine(tempResult_22);
		}
		else
		{
			result = MatchResult.Fail;
		}
		return result;
	}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		var newBs_23 = currBs;
		if (compound is SqlQualifiedNameExpr)
		{
			var t = (SqlQualifiedNameExpr)compound;
			// Each Left binding is carried into the Right search; if Left yields two bindings and
			// Right yields three for each, six results come out in Left-major order.
			foreach(var res_24 in this.LeftPropMatcher.MultiMatchCompound(t.Left, newBs_23,ctxt))
			{
				newBs_23 = res_24;
				foreach(var res_25 in this.RightPropMatcher.MultiMatchCompound(t.Right, newBs_23,ctxt))
				{
					newBs_23 = res_25;
					yield return newBs_23;
				}
			}
		}
	}

public override void GenerateMatchinePattern(StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("SqlQualifiedNameExpr _");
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
 /// Wraps a single Literal property, matched as a compound.
 /// </summary>
 public class SqlRowValueExpressionLiteralMatcher : BaseTypeMatcher {
private IMatcher LiteralPropMatcher;

public SqlRowValueExpressionLiteralMatcher(IMatcher LiteralPropMatcher)
	{
		this.LiteralPropMatcher = LiteralPropMatcher;
	}

public override IMatchResult Match(ICompound compound)
	{
		IMatchResult result;
		if (compound is SqlRowValueExpressionLiteral)
		{
			var t = (SqlRowValueExpressionLiteral)compound;
			result = new MatchResult(true);
			IMatchResult tempResult_26;
			// The match outcome is decided entirely by LiteralPropMatcher once the type check
			// passes.
			tempResult_26 = this.LiteralPropMatcher.MatchCompound(t.Literal);
			if (!tempResult_26.Success) 
			{
				return tempResult_26;
			}
			result = result.Combine(tempResult_26);
		}
		else
		{
			result = MatchResult.Fail;
		}
		return result;
	}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		var newBs_27 = currBs;
		if (compound is SqlRowValueExpressionLiteral)
		{
			var t = (SqlRowValueExpressionLiteral)compound;
			// Forwards every Literal binding unchanged except for the newBs_27 bookkeeping; other
			// node types yield nothing.
			foreach(var res_28 in this.LiteralPropMatcher.MultiMatchCompound(t.Literal, newBs_27,ctxt))
			{
				newBs_27 = res_28;
				yield return newBs_27;
			}
		}
	}

public override void GenerateMatchinePattern(StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("SqlRowValueExpressionLiteral _");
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
 /// Matches a node whose only property, Name, is an atom rather than a compound node.
 /// </summary>
 public class SqlSingleNameExprMatcher : BaseTypeMatcher {
private IMatcher NamePropMatcher;

public SqlSingleNameExprMatcher(IMatcher NamePropMatcher)
	{
		this.NamePropMatcher = NamePropMatcher;
	}

public override IMatchResult Match(ICompound compound)
	{
		IMatchResult result;
		if (compound is SqlSingleNameExpr)
		{
			var t = (SqlSingleNameExpr)compound;
			result = new MatchResult(true);
			IMatchResult tempResult_29;
			// MatchAtom is used because Name is an atom, and MultiMatchAtom below follows the same
			// choice.
			tempResult_29 = this.NamePropMatcher.MatchAtom(t.Name);
			if (!tempResult_29.Success) 
			{
				return tempResult_29;
			}
			result = result.Combine(tempResult_29);
		}
		else
		{
			result = MatchResult.Fail;
		}
		return result;
	}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		var newBs_30 = currBs;
		if (compound is SqlSingleNameExpr)
		{
			var t = (SqlSingleNameExpr)compound;
			foreach(var res_31 in this.NamePropMatcher.MultiMatchAtom(t.Name, newBs_30,ctxt))
			{
				newBs_30 = res_31;
				yield return newBs_30;
			}
		}
	}

/// <summary>
/// For a sub-pattern P the output is "(SqlSingleNameExpr _: ((@`_.Name` :P)))".
/// </summary>
public override void GenerateMatchinePattern(StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("SqlSingleNameExpr _");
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
 /// Matches Expr and then Name, both as compounds; unlike SqlSingleNameExprMatcher, Name here goes
 /// through MatchCompound.
 /// </summary>
 public class SqlTreatExprMatcher : BaseTypeMatcher {
private IMatcher ExprPropMatcher;
private IMatcher NamePropMatcher;

public SqlTreatExprMatcher(IMatcher ExprPropMatcher, IMatcher NamePropMatcher)
	{
		this.ExprPropMatcher = ExprPropMatcher;
		this.NamePropMatcher = NamePropMatcher;
	}

public override IMatchResult Match(ICompound compound)
	{
		IMatchResult result;
		if (compound is SqlTreatExpr)
		{
			var t = (SqlTreatExpr)compound;
			result = new MatchResult(true);
			IMatchResult tempResult_32;
			// A failure in Expr stops the check before NamePropMatcher is called.
			tempResult_32 = this.ExprPropMatcher.MatchCompound(t.Expr);
			if (!tempResult_32.Success) 
			{
				return tempResult_32;
			}
			result = result.Combine(tempResult_32);
			tempResult_32 = this.NamePropMatcher.MatchCompound(t.Name);
			if (!tempResult_32.Success) 
			{
				return tempResult_32;
			}
			result = result.Combine(tempResult_32);
		}
		else
		{
			result = MatchResult.Fail;
		}
		return result;
	}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		var newBs_33 = currBs;
		if (compound is SqlTreatExpr)
		{
			var t = (SqlTreatExpr)compound;
			// Name bindings are searched separately under each Expr binding, so a Name match may
			// depend on what Expr bound.
			foreach(var res_34 in this.ExprPropMatcher.MultiMatchCompound(t.Expr, newBs_33,ctxt))
			{
				newBs_33 = res_34;
				foreach(var res_35 in this.NamePropMatcher.MultiMatchCompound(t.Name, newBs_33,ctxt))
				{
					newBs_33 = res_35;
					yield return newBs_33;
				}
			}
		}
	}

public override void GenerateMatchinePattern(StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("SqlTreatExpr _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.Expr` :");
		ExprPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append("&");
		builder.Append("(");
		builder.Append("@`_.Name` :");
		NamePropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}
}

 /// <summary>
 /// Delegates the whole trim argument list to one matcher for its Operands compound.
 /// </summary>
 public class SqlTrimFunctionMatcher : BaseTypeMatcher {
private IMatcher OperandsPropMatcher;

public SqlTrimFunctionMatcher(IMatcher OperandsPropMatcher)
	{
		this.OperandsPropMatcher = OperandsPropMatcher;
	}

public override IMatchResult Match(ICompound compound)
	{
		IMatchResult result;
		if (compound is SqlTrimFunction)
		{
			var t = (SqlTrimFunction)compound;
			result = new MatchResult(true);
			IMatchResult tempResult_36;
			// A successful result is combined onto a fresh success, so the returned value carries
			// whatever the Operands matcher bound.
			tempResult_36 = this.OperandsPropMatcher.MatchCompound(t.Operands);
			if (!tempResult_36.Success) 
			{
				return tempResult_36;
			}
			result = result.Combine(tempResult_36);
		}
		else
		{
			result = MatchResult.Fail;
		}
		return result;
	}

public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
	{
		var newBs_37 = currBs;
		if (compound is SqlTrimFunction)
		{
			var t = (SqlTrimFunction)compound;
			// Yields one result per Operands binding, each extending currBs.
			foreach(var res_38 in this.OperandsPropMatcher.MultiMatchCompound(t.Operands, newBs_37,ctxt))
			{
				newBs_37 = res_38;
				yield return newBs_37;
			}
		}
	}

public override void GenerateMatchinePattern(StringBuilder builder)
	{
		builder.Append("(");
		builder.Append("SqlTrimFunction _");
		builder.Append(": (");
		builder.Append("(");
		builder.Append("@`_.Operands` :");
		OperandsPropMatcher.GenerateMatchinePattern(builder);
		builder.Append(")");
		builder.Append(")");
		builder.Append(")");
	}
}

 public partial class SqlTrimOperandsMatcher : BaseTypeMatcher {
/// <summary>
/// Optional, following the same presence rule as the other optional properties: the node's
/// Specification and this matcher's Specified flag must agree.
/// </summary>
private OptionMatcher SpecificationPropMatcher;
private IMatcher SourcePropMatcher;

public SqlTrimOperandsMatcher(OptionMatcher SpecificationPropMatcher, IMatcher SourcePropMatcher)
	{
		this.SpecificationPropMatcher = SpecificationPropMatcher;
		this.SourcePropMatcher = SourcePropMatcher;
	}

public override IMatchResult Match(ICompound compound)
	{
		IMatchResult result;
		if (compound is SqlTrimOperands)
		{
			var t = (SqlTrimOperands)compound;
			result = new MatchResult(true);
			IMatchResult tempResult_39;
			// The optional Specification is settled before Source, so a presence mismatch fails
			// without ever calling SourcePropMatcher.
			if(t.Specification.HasValue && this.SpecificationPropMatcher.Specified)
			{
				tempResult_39 = this.SpecificationPropMatcher.Matcher.MatchCompound(t.Specification.Value);
			}
			else if(!t.Specification.HasValue && !this.SpecificationPropMatcher.Specified)
			{
				tempResult_39 = new MatchResult(true);
			}
			else {
				return MatchResult.Fail;
			}
			if (!tempResult_39.Success) 
			{
				return tempResult_39;
			}
			result = result.Combine(tempResult_39);
			// Source is required and is always matched when Specification has passed; its failure
			// result is returned directly.
			tempResult_39 = this.SourcePropMatcher.MatchCompound(t.Source);
			if (!tempResult_39.Success) 
			{
				return tempResult_39;
			}
			result = result.Combine(tempResult_39);
		}
		else
		{
			// Non-trim-operand nodes fail without any property being examined.
			result = MatchResult.Fail;
		}
		return result;
	}
}
 }
}
