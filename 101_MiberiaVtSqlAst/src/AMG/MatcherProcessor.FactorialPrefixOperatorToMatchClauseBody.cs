/*
 * Matchers for several SQL syntax-tree node types, each nested in MatcherProcessor and built from
 * one sub-matcher per child property of its node. Match first checks the node's runtime type, then
 * tests the properties in a fixed order and folds each child result into one that starts as
 * success; the first failing child result is returned as-is. MultiMatchCompound threads a running
 * result through nested loops over each child's MultiMatch results and yields every full
 * combination. GenerateMatchinePattern writes a nested textual pattern made of the type name and
 * each property's sub-pattern. Optional properties go through an OptionMatcher, whose Specified
 * flag must agree with whether the node has a value.
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Vt.Sql.Ast.AMG
{
		public abstract partial class MatcherProcessor: BaseMatcherProcessor
		{
			/// <summary>
			/// Matches a VtFactorialPrefixOperator by handing its single Expr child to the
			/// sub-matcher supplied at construction.
			/// </summary>
			public class VtFactorialPrefixOperatorMatcher : BaseTypeMatcher
			{
				/// <summary>
				/// Compound matcher applied to the node's Expr property.
				/// </summary>
				IMatcher ExprPropMatcher;

				public VtFactorialPrefixOperatorMatcher(
					IMatcher ExprPropMatcher)
				{
					this.ExprPropMatcher = ExprPropMatcher;
				}

				public override IMatchResult Match(ICompound compound)
				{
					// Accumulated result; it becomes MatchResult.Fail when the node has another
					// type.
					IMatchResult Bs;
					if (compound is VtFactorialPrefixOperator)
					{
						IMatchResult b;					
						var VtFactorialPrefixOperator = (VtFactorialPrefixOperator) compound;
						// The accumulator starts as a bare success, so a node with no failing
						// child still yields a successful result.
						Bs = new MatchResult(true);
						
						b = ExprPropMatcher.MatchCompound(VtFactorialPrefixOperator.Expr);
						if (!b.Success)
						{
							// The child's failing result is returned directly and the accumulator
							// is dropped, so callers see the child's failure rather than a
							// combined one.
							return b;
						}
						Bs = Bs.Combine(b);
						
					}
					else
					{
						Bs = MatchResult.Fail;
					}

				return Bs;
				}

				/// <summary>
				/// Yields nothing when the node has another type, which the caller sees as no
				/// match; otherwise each Expr result, already built on currBs by the sub-matcher,
				/// is passed through unchanged.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					var b = currBs;
				
					if (compound is VtFactorialPrefixOperator)
					{			
						var VtFactorialPrefixOperator = (VtFactorialPrefixOperator) compound;
					
						foreach (var r2 in ExprPropMatcher.MultiMatchCompound(VtFactorialPrefixOperator.Expr,b,ctxt))
						{
							b = r2;
							yield return b;
						}
					}
				}

				/// <summary>
				/// For a child pattern P this writes "(VtFactorialPrefixOperator _: ((@`_.Expr`
				/// :P)))"; each property section is opened with "(" and closed right after its
				/// sub-pattern.
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("VtFactorialPrefixOperator _");
					builder.Append(": ("); builder.Append("(");
					builder.Append("@`_.Expr` :"); ExprPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			} //VtFactorialPrefixOperatorMatcher

			/// <summary>
			/// Matches a VtSquareRootOperator through its Expr child; the steps mirror
			/// VtFactorialPrefixOperatorMatcher, and only the type test and the pattern text
			/// differ.
			/// </summary>
			public class VtSquareRootOperatorMatcher : BaseTypeMatcher
			{
				IMatcher ExprPropMatcher;

				public VtSquareRootOperatorMatcher(
					IMatcher ExprPropMatcher)
				{
					this.ExprPropMatcher = ExprPropMatcher;
				}

				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult Bs;
					if (compound is VtSquareRootOperator)
					{
						IMatchResult b;					
						var VtSquareRootOperator = (VtSquareRootOperator) compound;
						Bs = new MatchResult(true);
						
						// A failing Expr result ends Match at once and is returned without the
						// accumulated success.
						b = ExprPropMatcher.MatchCompound(VtSquareRootOperator.Expr);
						if (!b.Success)
						{
							return b;
						}
						Bs = Bs.Combine(b);
						
					}
					else
					{
						Bs = MatchResult.Fail;
					}

				return Bs;
				}

				/// <summary>
				/// Only a VtSquareRootOperator can produce results; for any other node the
				/// enumeration is empty.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					var b = currBs;
				
					if (compound is VtSquareRootOperator)
					{			
						var VtSquareRootOperator = (VtSquareRootOperator) compound;
					
						foreach (var r2 in ExprPropMatcher.MultiMatchCompound(VtSquareRootOperator.Expr,b,ctxt))
						{
							b = r2;
							yield return b;
						}
					}
				}

				/// <summary>
				/// With child pattern P the output is "(VtSquareRootOperator _: ((@`_.Expr` :P)))".
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("VtSquareRootOperator _");
					builder.Append(": ("); builder.Append("(");
					builder.Append("@`_.Expr` :"); ExprPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			} //VtSquareRootOperatorMatcher

			/// <summary>
			/// Matches a VtLikePredicate across five properties in order: LeftExpr, Not,
			/// LikeOperator, RightExpr, EscapeSpecifier.
			/// </summary>
			public class VtLikePredicateMatcher : BaseTypeMatcher
			{
				IMatcher LeftExprPropMatcher;
				/// <summary>
				/// Not is optional on the node, so this OptionMatcher's Specified flag has to agree
				/// with whether Not has a value.
				/// </summary>
				OptionMatcher NotPropMatcher;
				IMatcher LikeOperatorPropMatcher;
				IMatcher RightExprPropMatcher;
				/// <summary>
				/// EscapeSpecifier is optional too and follows the same rule of agreement as Not.
				/// </summary>
				OptionMatcher EscapeSpecifierPropMatcher;

				public VtLikePredicateMatcher(
					IMatcher LeftExprPropMatcher, OptionMatcher NotPropMatcher, IMatcher LikeOperatorPropMatcher, IMatcher RightExprPropMatcher, OptionMatcher EscapeSpecifierPropMatcher)
				{
					this.LeftExprPropMatcher = LeftExprPropMatcher;
					this.NotPropMatcher = NotPropMatcher;
					this.LikeOperatorPropMatcher = LikeOperatorPropMatcher;
					this.RightExprPropMatcher = RightExprPropMatcher;
					this.EscapeSpecifierPropMatcher = EscapeSpecifierPropMatcher;
				}

				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult Bs;
					if (compound is VtLikePredicate)
					{
						IMatchResult b;					
						var VtLikePredicate = (VtLikePredicate) compound;
						Bs = new MatchResult(true);
						
						// LeftExpr is tested first, so a failure there skips all the later
						// properties.
						b = LeftExprPropMatcher.MatchCompound(VtLikePredicate.LeftExpr);
						if (!b.Success)
						{
							return b;
						}
						Bs = Bs.Combine(b);
						
						// Option rule: value present and matcher specified means the value is
						// matched; both absent means success; exactly one present means failure,
						// e.g. a node without Not against a specified Not matcher fails.
						if (VtLikePredicate.Not.HasValue && NotPropMatcher.Specified)
						{
							// Not and LikeOperator are matched as atoms, while the expression
							// properties are matched as compounds.
							b = NotPropMatcher.Matcher.MatchAtom(VtLikePredicate.Not.Value);
						}
						else if (!VtLikePredicate.Not.HasValue && !NotPropMatcher.Specified)
						{
							// A fresh success that adds nothing, so an absent, unspecified Not
							// leaves the accumulated result as it was.
							b = new MatchResult(true);
						}
						else
						{
							b = MatchResult.Fail;
						}
						if (!b.Success)
						{
							return b;
						}
						Bs = Bs.Combine(b);
						
						// LikeOperator is required, so its matcher is always run, even though its
						// value is an atom.
						b = LikeOperatorPropMatcher.MatchAtom(VtLikePredicate.LikeOperator);
						if (!b.Success)
						{
							return b;
						}
						Bs = Bs.Combine(b);
						
						b = RightExprPropMatcher.MatchCompound(VtLikePredicate.RightExpr);
						if (!b.Success)
						{
							return b;
						}
						Bs = Bs.Combine(b);
						
						// The same three-way option rule is applied to EscapeSpecifier, whose
						// value is matched as a compound.
						if (VtLikePredicate.EscapeSpecifier.HasValue && EscapeSpecifierPropMatcher.Specified)
						{
							b = EscapeSpecifierPropMatcher.Matcher.MatchCompound(VtLikePredicate.EscapeSpecifier.Value);
						}
						else if (!VtLikePredicate.EscapeSpecifier.HasValue && !EscapeSpecifierPropMatcher.Specified)
						{
							b = new MatchResult(true);
						}
						else
						{
							b = MatchResult.Fail;
						}
						if (!b.Success)
						{
							return b;
						}
						Bs = Bs.Combine(b);
						
					}
					else
					{
						Bs = MatchResult.Fail;
					}

				return Bs;
				}

				/// <summary>
				/// Enumerates every combination of child results in property order, each stage
				/// receiving the result reached so far, so later properties are matched in the
				/// context of earlier ones.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					// Running result threaded into each nested call; each loop overwrites it with
					// its current element before calling the next stage.
					var r = currBs;
				
					if (compound is VtLikePredicate)
					{			
						var VtLikePredicate = (VtLikePredicate) compound;
					
						foreach (var r0 in LeftExprPropMatcher.MultiMatchCompound(VtLikePredicate.LeftExpr,r,ctxt))
						{
							r = r0;
							IEnumerable<IMatchResult> r1s;
							// The check on Not does not depend on the LeftExpr result, so it gives
							// the same branch on every pass.
							if (VtLikePredicate.Not.HasValue && NotPropMatcher.Specified)
							{
								r1s = NotPropMatcher.Matcher.MultiMatchAtom(VtLikePredicate.Not.Value,r,ctxt);
							}
							else if (!VtLikePredicate.Not.HasValue && !NotPropMatcher.Specified)
							{
								// A one-element sequence holding the current result lets the loop
								// below run once without changing it when Not is absent on both
								// sides.
								r1s = new List<IMatchResult>{r}.ToArray();
							}
							else
							{
								// Leaves the LeftExpr loop; nothing follows it, so the whole
								// enumeration ends with no results.
								break;
							}
							foreach (var r1 in r1s)
							{
								r = r1;
								// Each LikeOperator alternative starts from the result produced
								// for the current Not alternative.
								foreach (var r2 in LikeOperatorPropMatcher.MultiMatchAtom(VtLikePredicate.LikeOperator,r,ctxt))
								{
									r = r2;
									foreach (var r3 in RightExprPropMatcher.MultiMatchCompound(VtLikePredicate.RightExpr,r,ctxt))
									{
										r = r3;
										IEnumerable<IMatchResult> r4s;
										// The same option rule for EscapeSpecifier, now inside the
										// innermost loop.
										if (VtLikePredicate.EscapeSpecifier.HasValue && EscapeSpecifierPropMatcher.Specified)
										{
											r4s = EscapeSpecifierPropMatcher.Matcher.MultiMatchCompound(VtLikePredicate.EscapeSpecifier.Value,r,ctxt);
										}
										else if (!VtLikePredicate.EscapeSpecifier.HasValue && !EscapeSpecifierPropMatcher.Specified)
										{
											r4s = new List<IMatchResult>{r}.ToArray();
										}
										else
										{
											// Ends the entire enumeration, not just this branch;
											// because the mismatch is the same for every
											// combination, no other branch could have succeeded
											// anyway.
											yield break;
										}
										foreach (var r4 in r4s)
										{
											r = r4;
											// Each yield is one complete binding of all five
											// properties.
											yield return r;
										}
									}
								}
							}
						}
					}
				}

				/// <summary>
				/// Property sections are joined with "&amp;", e.g. "(VtLikePredicate _:
				/// ((@`_.LeftExpr` :A)&amp;(@`_.Not` :B)&amp;...))"; the optional properties write
				/// through their OptionMatcher.
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("VtLikePredicate _");
					builder.Append(": ("); builder.Append("(");
					builder.Append("@`_.LeftExpr` :"); LeftExprPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
					builder.Append("&"); builder.Append("(");
					builder.Append("@`_.Not` :"); NotPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
					builder.Append("&"); builder.Append("(");
					builder.Append("@`_.LikeOperator` :"); LikeOperatorPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
					builder.Append("&"); builder.Append("(");
					builder.Append("@`_.RightExpr` :"); RightExprPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
					builder.Append("&"); builder.Append("(");
					builder.Append("@`_.EscapeSpecifier` :"); EscapeSpecifierPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			} //VtLikePredicateMatcher

			/// <summary>
			/// Matches a VtDefineBodyClauses by its Name and Condition children, both as compounds,
			/// in that order.
			/// </summary>
			public class VtDefineBodyClausesMatcher : BaseTypeMatcher
			{
				IMatcher NamePropMatcher;
				IMatcher ConditionPropMatcher;

				public VtDefineBodyClausesMatcher(
					IMatcher NamePropMatcher, IMatcher ConditionPropMatcher)
				{
					this.NamePropMatcher = NamePropMatcher;
					this.ConditionPropMatcher = ConditionPropMatcher;
				}

				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult Bs;
					if (compound is VtDefineBodyClauses)
					{
						IMatchResult b;					
						var VtDefineBodyClauses = (VtDefineBodyClauses) compound;
						Bs = new MatchResult(true);
						
						// Name is checked before Condition, so a Name failure is the one reported
						// even when Condition would also fail.
						b = NamePropMatcher.MatchCompound(VtDefineBodyClauses.Name);
						if (!b.Success)
						{
							return b;
						}
						Bs = Bs.Combine(b);
						
						b = ConditionPropMatcher.MatchCompound(VtDefineBodyClauses.Condition);
						if (!b.Success)
						{
							return b;
						}
						Bs = Bs.Combine(b);
						
					}
					else
					{
						Bs = MatchResult.Fail;
					}

				return Bs;
				}

				/// <summary>
				/// Two nested loops: each Name result seeds the Condition enumeration, and every
				/// pair reached is yielded.
				/// </summary>
				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					var b = currBs;
				
					if (compound is VtDefineBodyClauses)
					{			
						var VtDefineBodyClauses = (VtDefineBodyClauses) compound;
					
						foreach (var r0 in NamePropMatcher.MultiMatchCompound(VtDefineBodyClauses.Name,b,ctxt))
						{
							b = r0;
							foreach (var r1 in ConditionPropMatcher.MultiMatchCompound(VtDefineBodyClauses.Condition,b,ctxt))
							{
								b = r1;
								yield return b;
							}
						}
					}
				}

				/// <summary>
				/// Writes "(VtDefineBodyClauses _: ((@`_.Name` :N)&amp;(@`_.Condition` :C)))" for
				/// sub-patterns N and C.
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("VtDefineBodyClauses _");
					builder.Append(": ("); builder.Append("(");
					builder.Append("@`_.Name` :"); NamePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
					builder.Append("&"); builder.Append("(");
					builder.Append("@`_.Condition` :"); ConditionPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			} //VtDefineBodyClausesMatcher

			/// <summary>
			/// Matches a VtDefineEvent whose DefineClauses property is a sequence of
			/// VtDefineBodyClauses, using a sequence matcher instead of a single-node matcher.
			/// </summary>
			public class VtDefineEventMatcher : BaseTypeMatcher
			{
				/// <summary>
				/// Sequence matcher for the DefineClauses list; it is called with 0 plus the list
				/// both here and in MultiMatchCompound, so the two paths treat the list the same
				/// way.
				/// </summary>
				ISeqMatcher<VtDefineBodyClauses> DefineClausesPropMatcher;

				public VtDefineEventMatcher(
					ISeqMatcher<VtDefineBodyClauses> DefineClausesPropMatcher)
				{
					this.DefineClausesPropMatcher = DefineClausesPropMatcher;
				}

				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult Bs;
					if (compound is VtDefineEvent)
					{
						IMatchResult b;					
						var VtDefineEvent = (VtDefineEvent) compound;
						Bs = new MatchResult(true);
						
						// The sequence matcher's result decides the match, and on failure that
						// result is returned unchanged.
						b = DefineClausesPropMatcher.Match(0,VtDefineEvent.DefineClauses);
						if (!b.Success)
						{
							return b;
						}
						Bs = Bs.Combine(b);
						
					}
					else
					{
						Bs = MatchResult.Fail;
					}

				return Bs;
				}

				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					var b = currBs;
				
					if (compound is VtDefineEvent)
					{			
						var VtDefineEvent = (VtDefineEvent) compound;
					
						// Each result from the sequence matcher's MultiMatch, built on currBs, is
						// yielded as it arrives.
						foreach (var r2 in DefineClausesPropMatcher.MultiMatch(0,VtDefineEvent.DefineClauses,b,ctxt))
						{
							b = r2;
							yield return b;
						}
					}
				}

				/// <summary>
				/// The sequence matcher writes its own pattern inside the "@`_.DefineClauses` :"
				/// section.
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("VtDefineEvent _");
					builder.Append(": ("); builder.Append("(");
					builder.Append("@`_.DefineClauses` :"); DefineClausesPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			} //VtDefineEventMatcher

			/// <summary>
			/// Matches a VtLimitClause through an optional OffsetWithin followed by the required
			/// LimitValue and OverExpression.
			/// </summary>
			public class VtLimitClauseMatcher : BaseTypeMatcher
			{
				OptionMatcher OffsetWithinPropMatcher;
				IMatcher LimitValuePropMatcher;
				IMatcher OverExpressionPropMatcher;

				public VtLimitClauseMatcher(
					OptionMatcher OffsetWithinPropMatcher, IMatcher LimitValuePropMatcher, IMatcher OverExpressionPropMatcher)
				{
					this.OffsetWithinPropMatcher = OffsetWithinPropMatcher;
					this.LimitValuePropMatcher = LimitValuePropMatcher;
					this.OverExpressionPropMatcher = OverExpressionPropMatcher;
				}

				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult Bs;
					if (compound is VtLimitClause)
					{
						IMatchResult b;					
						var VtLimitClause = (VtLimitClause) compound;
						Bs = new MatchResult(true);
						
						// Option rule: a present OffsetWithin needs a specified matcher and an
						// absent one needs an unspecified matcher; any other pairing fails.
						if (VtLimitClause.OffsetWithin.HasValue && OffsetWithinPropMatcher.Specified)
						{
							b = OffsetWithinPropMatcher.Matcher.MatchCompound(VtLimitClause.OffsetWithin.Value);
						}
						else if (!VtLimitClause.OffsetWithin.HasValue && !OffsetWithinPropMatcher.Specified)
						{
							b = new MatchResult(true);
						}
						else
						{
							b = MatchResult.Fail;
						}
						if (!b.Success)
						{
							return b;
						}
						Bs = Bs.Combine(b);
						
						// LimitValue and OverExpression are required and are always matched as
						// compounds.
						b = LimitValuePropMatcher.MatchCompound(VtLimitClause.LimitValue);
						if (!b.Success)
						{
							return b;
						}
						Bs = Bs.Combine(b);
						
						b = OverExpressionPropMatcher.MatchCompound(VtLimitClause.OverExpression);
						if (!b.Success)
						{
							return b;
						}
						Bs = Bs.Combine(b);
						
					}
					else
					{
						Bs = MatchResult.Fail;
					}

				return Bs;
				}

				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					var b = currBs;
				
					if (compound is VtLimitClause)
					{			
						var VtLimitClause = (VtLimitClause) compound;
					
						// OffsetWithin comes first, so the option decision is made once, before
						// any loop starts.
						IEnumerable<IMatchResult> r0s;
						if (VtLimitClause.OffsetWithin.HasValue && OffsetWithinPropMatcher.Specified)
						{
							r0s = OffsetWithinPropMatcher.Matcher.MultiMatchCompound(VtLimitClause.OffsetWithin.Value,b,ctxt);
						}
						else if (!VtLimitClause.OffsetWithin.HasValue && !OffsetWithinPropMatcher.Specified)
						{
							// The unchanged current result wrapped as a single alternative, so an
							// absent OffsetWithin lets the later loops run exactly once.
							r0s = new List<IMatchResult>{b}.ToArray();
						}
						else
						{
							// A mismatch between the node's OffsetWithin and the matcher's
							// Specified flag gives an empty enumeration.
							yield break;
						}
						foreach (var r0 in r0s)
						{
							b = r0;
							foreach (var r1 in LimitValuePropMatcher.MultiMatchCompound(VtLimitClause.LimitValue,b,ctxt))
							{
								b = r1;
								foreach (var r2 in OverExpressionPropMatcher.MultiMatchCompound(VtLimitClause.OverExpression,b,ctxt))
								{
									b = r2;
									// Each yield binds OffsetWithin, LimitValue and OverExpression
									// together.
									yield return b;
								}
							}
						}
					}
				}

				/// <summary>
				/// Output shape: "(VtLimitClause _: ((@`_.OffsetWithin` :O)&amp;(@`_.LimitValue`
				/// :L)&amp;(@`_.OverExpression` :E)))".
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("VtLimitClause _");
					builder.Append(": ("); builder.Append("(");
					builder.Append("@`_.OffsetWithin` :"); OffsetWithinPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
					builder.Append("&"); builder.Append("(");
					builder.Append("@`_.LimitValue` :"); LimitValuePropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
					builder.Append("&"); builder.Append("(");
					builder.Append("@`_.OverExpression` :"); OverExpressionPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			} //VtLimitClauseMatcher

			/// <summary>
			/// Matches a VtMatchClause by passing its MatchBody child to a compound sub-matcher.
			/// </summary>
			public class VtMatchClauseMatcher : BaseTypeMatcher
			{
				IMatcher MatchBodyPropMatcher;

				public VtMatchClauseMatcher(
					IMatcher MatchBodyPropMatcher)
				{
					this.MatchBodyPropMatcher = MatchBodyPropMatcher;
				}

				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult Bs;
					if (compound is VtMatchClause)
					{
						IMatchResult b;					
						var VtMatchClause = (VtMatchClause) compound;
						Bs = new MatchResult(true);
						
						// The outcome depends only on MatchBody; a failure returns that child's
						// result.
						b = MatchBodyPropMatcher.MatchCompound(VtMatchClause.MatchBody);
						if (!b.Success)
						{
							return b;
						}
						Bs = Bs.Combine(b);
						
					}
					else
					{
						Bs = MatchResult.Fail;
					}

				return Bs;
				}

				public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
				{
					var b = currBs;
				
					if (compound is VtMatchClause)
					{			
						var VtMatchClause = (VtMatchClause) compound;
					
						// Each MatchBody result, built on currBs, is yielded in turn, and a
						// non-VtMatchClause node yields none.
						foreach (var r0 in MatchBodyPropMatcher.MultiMatchCompound(VtMatchClause.MatchBody,b,ctxt))
						{
							b = r0;
							yield return b;
						}
					}
				}

				/// <summary>
				/// Writes "(VtMatchClause _: ((@`_.MatchBody` :M)))" for sub-pattern M.
				/// </summary>
				public override void GenerateMatchinePattern(StringBuilder builder)
				{
					builder.Append("(");
					builder.Append("VtMatchClause _");
					builder.Append(": ("); builder.Append("(");
					builder.Append("@`_.MatchBody` :"); MatchBodyPropMatcher.GenerateMatchinePattern(builder); builder.Append(")");
					builder.Append(")");
					builder.Append(")");
				}
			} //VtMatchClauseMatcher

			public partial class VtMatchClauseBodyMatcher : BaseTypeMatcher
			{
				/// <summary>
				/// Partition is the only optional property of VtMatchClauseBody; OrderBy,
				/// DefineEvent, Pattern and MatchRule are required.
				/// </summary>
				OptionMatcher PartitionPropMatcher;
				IMatcher OrderByPropMatcher;
				IMatcher DefineEventPropMatcher;
				IMatcher PatternPropMatcher;
				IMatcher MatchRulePropMatcher;

				public VtMatchClauseBodyMatcher(
					OptionMatcher PartitionPropMatcher, IMatcher OrderByPropMatcher, IMatcher DefineEventPropMatcher, IMatcher PatternPropMatcher, IMatcher MatchRulePropMatcher)
				{
					this.PartitionPropMatcher = PartitionPropMatcher;
					this.OrderByPropMatcher = OrderByPropMatcher;
					this.DefineEventPropMatcher = DefineEventPropMatcher;
					this.PatternPropMatcher = PatternPropMatcher;
					this.MatchRulePropMatcher = MatchRulePropMatcher;
				}

				/// <summary>
				/// Runs the checks in the order Partition, OrderBy, DefineEvent, Pattern, MatchRule
				/// and stops at the first failure.
				/// </summary>
				public override IMatchResult Match(ICompound compound)
				{
					IMatchResult Bs;
					if (compound is VtMatchClauseBody)
					{
						IMatchResult b;					
						var VtMatchClauseBody = (VtMatchClauseBody) compound;
						Bs = new MatchResult(true);
						
						// A Partition on the node against an unspecified matcher, or the reverse,
						// fails before any required property is examined.
						if (VtMatchClauseBody.Partition.HasValue && PartitionPropMatcher.Specified)
						{
							b = PartitionPropMatcher.Matcher.MatchCompound(VtMatchClauseBody.Partition.Value);
						}
						else if (!VtMatchClauseBody.Partition.HasValue && !PartitionPropMatcher.Specified)
						{
							b = new MatchResult(true);
						}
						else
						{
							b = MatchResult.Fail;
						}
						if (!b.Success)
						{
							return b;
						}
						Bs = Bs.Combine(b);
						
						// The remaining four properties are all matched as compounds, each failure
						// returning that property's own result.
						b = OrderByPropMatcher.MatchCompound(VtMatchClauseBody.OrderBy);
						if (!b.Success)
						{
							return b;
						}
						Bs = Bs.Combine(b);
						
						b = DefineEventPropMatcher.MatchCompound(VtMatchClauseBody.DefineEvent);
						if (!b.Success)
						{
							return b;
						}
						Bs = Bs.Combine(b);
						
						b = PatternPropMatcher.MatchCompound(VtMatchClauseBody.Pattern);
						if (!b.Success)
						{
							return b;
						}
						Bs = Bs.Combine(b);
						
						b = MatchRulePropMatcher.MatchCompound(VtMatchClauseBody.MatchRule);
						if (!b.Success)
						{
							return b;
						}
						// Reached only when all five properties succeed; the folded result holds
						// every child's contribution.
						Bs = Bs.Combine(b);
						
					}
					else
					{
						Bs = MatchResult.Fail;
					}

				return Bs;
				}
			} //VtMatchClauseBodyMatcher
		}
}
