/*
 * These nested matchers decide whether a Scala syntax-tree node is of one particular node type and
 * whether each of its properties satisfies a sub-matcher given to the constructor. Each class
 * supports three uses. Match returns a single result: it checks properties in declaration order,
 * stops at the first failure, and combines the successes. MultiMatchCompound lazily lists every
 * way the properties can match. It does this by passing the current bindings through nested loops,
 * one loop per property. GenerateMatchinePattern appends a textual pattern that wraps the
 * sub-matchers' own patterns. Optional properties use an OptionMatcher, whose Specified flag must
 * agree with whether the node actually holds a value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		/// <summary>
		/// Matches an SclArgAssignExpr1 whose three compound children, SimpleExpr, ParArgExprs and
		/// Expr, each satisfy the sub-matcher supplied for that property.
		/// </summary>
		public class SclArgAssignExpr1Matcher : BaseTypeMatcher
		{
			/// <summary>
			/// There is one sub-matcher per property, set in the constructor, and each is applied
			/// only to the child of the same name.
			/// </summary>
			private IMatcher SimpleExprPropMatcher;
			private IMatcher ParArgExprsPropMatcher;
			private IMatcher ExprPropMatcher;
	
			public SclArgAssignExpr1Matcher(IMatcher SimpleExprPropMatcher, IMatcher ParArgExprsPropMatcher, IMatcher ExprPropMatcher)
			{
				this.SimpleExprPropMatcher = SimpleExprPropMatcher;
				this.ParArgExprsPropMatcher = ParArgExprsPropMatcher;
				this.ExprPropMatcher = ExprPropMatcher;
			}
	
			/// <summary>
			/// The result starts as a plain success and is extended with each property's result in
			/// turn. A failing property is returned as is, so the properties after it are not
			/// examined. A node of any other type gives MatchResult.Fail.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SclArgAssignExpr1 _n) {
					IMatchResult _rs;
					_rs = new MatchResult(true);

					IMatchResult _simpleExpr;
					_simpleExpr = SimpleExprPropMatcher.MatchCompound(_n.SimpleExpr);
					if(!_simpleExpr.Success) {
						return _simpleExpr;
					}
					// Combine merges this property's successful result into the running result
					// before the next property is checked, so the final result carries the
					// contributions of all three properties.
					_rs = _rs.Combine(_simpleExpr);


					IMatchResult _parArgExprs;
					_parArgExprs = ParArgExprsPropMatcher.MatchCompound(_n.ParArgExprs);
					if(!_parArgExprs.Success) {
						return _parArgExprs;
					}
					_rs = _rs.Combine(_parArgExprs);


					IMatchResult _expr;
					_expr = ExprPropMatcher.MatchCompound(_n.Expr);
					if(!_expr.Success) {
						return _expr;
					}
					_rs = _rs.Combine(_expr);


					return _rs;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// This enumerates by backtracking. Each result from the SimpleExpr matcher seeds the
			/// ParArgExprs matcher, and each of those results seeds the Expr matcher. Every
			/// complete chain is yielded. For example, if SimpleExpr yields 2 results, ParArgExprs
			/// yields 1 for each, and Expr yields 3 for each, the caller sees 2 × 1 × 3 = 6
			/// results. A branch where any stage yields nothing contributes nothing. A node of the
			/// wrong type yields an empty sequence.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) { 
				var cbs = currBs;
				if(compound is SclArgAssignExpr1 _n) { 
			       	foreach(IMatchResult _bs_simpleExpr in SimpleExprPropMatcher.MultiMatchCompound(_n.SimpleExpr, cbs, ctxt)) 
			       	{ 
						// cbs is overwritten from this loop's own item before the inner matcher
						// runs. Values left in cbs by the inner loops of an earlier branch are
						// therefore replaced and never seed a different branch.
						cbs = _bs_simpleExpr;
			         	foreach(IMatchResult _bs_parArgExprs in ParArgExprsPropMatcher.MultiMatchCompound(_n.ParArgExprs, cbs, ctxt)) 
			         	{ 
							cbs = _bs_parArgExprs;
			           		foreach(IMatchResult _bs_expr in ExprPropMatcher.MultiMatchCompound(_n.Expr, cbs, ctxt)) 
			           		{ 
								cbs = _bs_expr;
				              	yield return cbs;
			           		}
						}
					}
				}
			}

			/// <summary>
			/// The pattern has the form (SclArgAssignExpr1 _: ((@`_.SimpleExpr`
			/// :P1)&amp;(@`_.ParArgExprs` :P2)&amp;(@`_.Expr` :P3))), where each P is the text
			/// appended by the matching sub-matcher. The property parts are joined with &amp;.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SclArgAssignExpr1 _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.SimpleExpr` :");
				this.SimpleExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ParArgExprs` :");
				this.ParArgExprsPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				this.ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				// These two closing parentheses balance the one opened before the type name and
				// the one opened after the colon. Editing either end means editing the other.
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an SclDoExpr1 by checking Expr, then Semi, then ConditionExpr. Semi is an atom
		/// rather than a compound, so it goes through the atom-matching calls.
		/// </summary>
		public class SclDoExpr1Matcher : BaseTypeMatcher
		{
			private IMatcher ExprPropMatcher;
			private IMatcher SemiPropMatcher;
			private IMatcher ConditionExprPropMatcher;
	
			public SclDoExpr1Matcher(IMatcher ExprPropMatcher, IMatcher SemiPropMatcher, IMatcher ConditionExprPropMatcher)
			{
				this.ExprPropMatcher = ExprPropMatcher;
				this.SemiPropMatcher = SemiPropMatcher;
				this.ConditionExprPropMatcher = ConditionExprPropMatcher;
			}
	
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SclDoExpr1 _n) {
					IMatchResult _rs;
					_rs = new MatchResult(true);

					IMatchResult _expr;
					_expr = ExprPropMatcher.MatchCompound(_n.Expr);
					if(!_expr.Success) {
						return _expr;
					}
					_rs = _rs.Combine(_expr);


					IMatchResult _semi;
					// Atoms use MatchAtom instead of MatchCompound. The success and failure
					// handling around the call is the same as for compound children.
					_semi = SemiPropMatcher.MatchAtom(_n.Semi);
					if(!_semi.Success) {
						return _semi;
					}
					_rs = _rs.Combine(_semi);


					IMatchResult _conditionExpr;
					_conditionExpr = ConditionExprPropMatcher.MatchCompound(_n.ConditionExpr);
					if(!_conditionExpr.Success) {
						return _conditionExpr;
					}
					_rs = _rs.Combine(_conditionExpr);


					return _rs;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// The stages run in the same order Match uses: Expr, Semi, ConditionExpr. Bindings
			/// produced while matching Expr are therefore already in cbs when Semi and
			/// ConditionExpr are tried.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) { 
				var cbs = currBs;
				if(compound is SclDoExpr1 _n) { 
			       	foreach(IMatchResult _bs_expr in ExprPropMatcher.MultiMatchCompound(_n.Expr, cbs, ctxt)) 
			       	{ 
						cbs = _bs_expr;
			         	// MultiMatchAtom is the atom counterpart of MultiMatchCompound. It takes
			         	// the current bindings and yields zero or more extended ones.
			         	foreach(IMatchResult _bs_semi in SemiPropMatcher.MultiMatchAtom(_n.Semi, cbs, ctxt)) 
			         	{ 
							cbs = _bs_semi;
			           		foreach(IMatchResult _bs_conditionExpr in ConditionExprPropMatcher.MultiMatchCompound(_n.ConditionExpr, cbs, ctxt)) 
			           		{ 
								cbs = _bs_conditionExpr;
				              	yield return cbs;
			           		}
						}
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SclDoExpr1 _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				this.ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Semi` :");
				this.SemiPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.ConditionExpr` :");
				this.ConditionExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an SclIdAssignExpr1. SimpleExpr is optional on the node, so its matcher is an
		/// OptionMatcher. Id is an atom and Expr is a required compound.
		/// </summary>
		public class SclIdAssignExpr1Matcher : BaseTypeMatcher
		{
			private OptionMatcher SimpleExprPropMatcher;
			private IMatcher IdPropMatcher;
			private IMatcher ExprPropMatcher;
	
			public SclIdAssignExpr1Matcher(OptionMatcher SimpleExprPropMatcher, IMatcher IdPropMatcher, IMatcher ExprPropMatcher)
			{
				this.SimpleExprPropMatcher = SimpleExprPropMatcher;
				this.IdPropMatcher = IdPropMatcher;
				this.ExprPropMatcher = ExprPropMatcher;
			}
	
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SclIdAssignExpr1 _n) {
					IMatchResult _rs;
					_rs = new MatchResult(true);

					IMatchResult _simpleExpr;
					// There are three cases for the optional child. If both the node value and the
					// pattern are present, the inner matcher decides. If both are absent, the
					// result is success. If they disagree, the result is failure. For example, a
					// pattern that specifies SimpleExpr fails on a node without one, and an
					// unspecified pattern fails on a node that has one.
					if (_n.SimpleExpr.HasValue && SimpleExprPropMatcher.Specified) {
				                _simpleExpr = SimpleExprPropMatcher.Matcher.MatchCompound(_n.SimpleExpr.Value);
					}
					else if (! _n.SimpleExpr.HasValue && !SimpleExprPropMatcher.Specified) {
					                // Success here contributes nothing to the combined result
					                // beyond confirming the absence. Id and Expr are still checked
					                // afterwards.
					                _simpleExpr = new MatchResult(true);
					}
					else
					{
					                _simpleExpr = MatchResult.Fail;
					}
					if(!_simpleExpr.Success) {
						return _simpleExpr;
					}
					_rs = _rs.Combine(_simpleExpr);


					IMatchResult _id;
					_id = IdPropMatcher.MatchAtom(_n.Id);
					if(!_id.Success) {
						return _id;
					}
					_rs = _rs.Combine(_id);


					IMatchResult _expr;
					_expr = ExprPropMatcher.MatchCompound(_n.Expr);
					if(!_expr.Success) {
						return _expr;
					}
					_rs = _rs.Combine(_expr);


					return _rs;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) { 
				var cbs = currBs;
				if(compound is SclIdAssignExpr1 _n) { 
					IEnumerable<IMatchResult> _candidates_simpleExpr;
					// The multi-match version applies the same three cases to choose a candidate
					// sequence before the nested loops start.
					if (_n.SimpleExpr.HasValue && SimpleExprPropMatcher.Specified) {
					        _candidates_simpleExpr = SimpleExprPropMatcher.Matcher.MultiMatchCompound(_n.SimpleExpr.Value, cbs, ctxt);
					}
					else if (! _n.SimpleExpr.HasValue && !SimpleExprPropMatcher.Specified) {
					        // When both sides are absent, the incoming bindings pass through as
					        // the only candidate, so Id and Expr still run exactly once from them.
					        _candidates_simpleExpr = MatchResult.SingleElementSequence(cbs);
					}
					else
					{
					        // When presence disagrees, the enumeration ends immediately and yields
					        // no results at all.
					        yield break;
					}

			       	foreach(IMatchResult _bs_simpleExpr in _candidates_simpleExpr) 
			       	{ 
						cbs = _bs_simpleExpr;
			         	foreach(IMatchResult _bs_id in IdPropMatcher.MultiMatchAtom(_n.Id, cbs, ctxt)) 
			         	{ 
							cbs = _bs_id;
			           		foreach(IMatchResult _bs_expr in ExprPropMatcher.MultiMatchCompound(_n.Expr, cbs, ctxt)) 
			           		{ 
								cbs = _bs_expr;
				              	yield return cbs;
			           		}
						}
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SclIdAssignExpr1 _");
				builder.Append(": (");
				builder.Append("(");
				// The optional property is written with the same @`_.Name` wrapper as required
				// ones. The OptionMatcher appends its own pattern text inside it.
				builder.Append("@`_.SimpleExpr` :");
				this.SimpleExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Id` :");
				this.IdPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				this.ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an SclReturnExpr1 whose only property, Expr, is optional and is checked with the
		/// same presence rule as the other OptionMatcher properties.
		/// </summary>
		public class SclReturnExpr1Matcher : BaseTypeMatcher
		{
			private OptionMatcher ExprPropMatcher;
	
			public SclReturnExpr1Matcher(OptionMatcher ExprPropMatcher)
			{
				this.ExprPropMatcher = ExprPropMatcher;
			}
	
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SclReturnExpr1 _n) {
					IMatchResult _rs;
					_rs = new MatchResult(true);

					IMatchResult _expr;
					// A return with a value matches only a specified Expr pattern that accepts
					// that value. A bare return matches only when the pattern leaves Expr
					// unspecified.
					if (_n.Expr.HasValue && ExprPropMatcher.Specified) {
				                _expr = ExprPropMatcher.Matcher.MatchCompound(_n.Expr.Value);
					}
					else if (! _n.Expr.HasValue && !ExprPropMatcher.Specified) {
					                _expr = new MatchResult(true);
					}
					else
					{
					                _expr = MatchResult.Fail;
					}
					if(!_expr.Success) {
						return _expr;
					}
					_rs = _rs.Combine(_expr);


					return _rs;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			/// <summary>
			/// With a single property there is one loop. Each candidate from the optional Expr
			/// becomes a final result, or the incoming bindings pass through once when both sides
			/// are absent.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) { 
				var cbs = currBs;
				if(compound is SclReturnExpr1 _n) { 
					IEnumerable<IMatchResult> _candidates_expr;
					if (_n.Expr.HasValue && ExprPropMatcher.Specified) {
					        _candidates_expr = ExprPropMatcher.Matcher.MultiMatchCompound(_n.Expr.Value, cbs, ctxt);
					}
					else if (! _n.Expr.HasValue && !ExprPropMatcher.Specified) {
					        _candidates_expr = MatchResult.SingleElementSequence(cbs);
					}
					else
					{
					        // On a presence mismatch the sequence is empty, which the caller sees
					        // the same way as a wrong node type.
					        yield break;
					}

					foreach (IMatchResult _bs_expr in _candidates_expr) 
					{ 
						cbs = _bs_expr;
				        yield return cbs;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SclReturnExpr1 _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				this.ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an SclThrowExpr1 by applying its sub-matcher to the required Expr child.
		/// </summary>
		public class SclThrowExpr1Matcher : BaseTypeMatcher
		{
			private IMatcher ExprPropMatcher;
	
			public SclThrowExpr1Matcher(IMatcher ExprPropMatcher)
			{
				this.ExprPropMatcher = ExprPropMatcher;
			}
	
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SclThrowExpr1 _n) {
					IMatchResult _rs;
					_rs = new MatchResult(true);

					IMatchResult _expr;
					_expr = ExprPropMatcher.MatchCompound(_n.Expr);
					if(!_expr.Success) {
						return _expr;
					}
					_rs = _rs.Combine(_expr);


					return _rs;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) { 
				var cbs = currBs;
				if(compound is SclThrowExpr1 _n) { 
			       	// Every result of the Expr matcher for this node is passed through unchanged
			       	// as a result of the whole node.
			       	foreach(IMatchResult _bs_expr in ExprPropMatcher.MultiMatchCompound(_n.Expr, cbs, ctxt)) 
			       	{ 
						cbs = _bs_expr;
				        yield return cbs;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SclThrowExpr1 _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				this.ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an SclWhileExpr1 by checking ConditionExpr first and then the loop Expr.
		/// </summary>
		public class SclWhileExpr1Matcher : BaseTypeMatcher
		{
			private IMatcher ConditionExprPropMatcher;
			private IMatcher ExprPropMatcher;
	
			public SclWhileExpr1Matcher(IMatcher ConditionExprPropMatcher, IMatcher ExprPropMatcher)
			{
				this.ConditionExprPropMatcher = ConditionExprPropMatcher;
				this.ExprPropMatcher = ExprPropMatcher;
			}
	
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SclWhileExpr1 _n) {
					IMatchResult _rs;
					_rs = new MatchResult(true);

					IMatchResult _conditionExpr;
					_conditionExpr = ConditionExprPropMatcher.MatchCompound(_n.ConditionExpr);
					if(!_conditionExpr.Success) {
						return _conditionExpr;
					}
					_rs = _rs.Combine(_conditionExpr);


					IMatchResult _expr;
					_expr = ExprPropMatcher.MatchCompound(_n.Expr);
					if(!_expr.Success) {
						return _expr;
					}
					_rs = _rs.Combine(_expr);


					return _rs;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) { 
				var cbs = currBs;
				if(compound is SclWhileExpr1 _n) { 
			       	// Each binding from the condition is tried against the body. If the condition
			       	// yields 2 results and the body accepts only one of them, exactly one result
			       	// is yielded.
			       	foreach(IMatchResult _bs_conditionExpr in ConditionExprPropMatcher.MultiMatchCompound(_n.ConditionExpr, cbs, ctxt)) 
			       	{ 
						cbs = _bs_conditionExpr;
			         	foreach(IMatchResult _bs_expr in ExprPropMatcher.MultiMatchCompound(_n.Expr, cbs, ctxt)) 
			         	{ 
							cbs = _bs_expr;
				          	yield return cbs;
						}
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SclWhileExpr1 _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.ConditionExpr` :");
				this.ConditionExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("&");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				this.ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an SclCatchClause through its CaseClauses child. That child is treated as one
		/// compound, and its own sub-matcher handles the individual cases.
		/// </summary>
		public class SclCatchClauseMatcher : BaseTypeMatcher
		{
			private IMatcher CaseClausesPropMatcher;
	
			public SclCatchClauseMatcher(IMatcher CaseClausesPropMatcher)
			{
				this.CaseClausesPropMatcher = CaseClausesPropMatcher;
			}
	
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SclCatchClause _n) {
					IMatchResult _rs;
					_rs = new MatchResult(true);

					IMatchResult _caseClauses;
					_caseClauses = CaseClausesPropMatcher.MatchCompound(_n.CaseClauses);
					if(!_caseClauses.Success) {
						return _caseClauses;
					}
					_rs = _rs.Combine(_caseClauses);


					return _rs;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) { 
				var cbs = currBs;
				if(compound is SclCatchClause _n) { 
			       	// Results from the CaseClauses matcher become this node's results one for one.
			       	foreach(IMatchResult _bs_caseClauses in CaseClausesPropMatcher.MultiMatchCompound(_n.CaseClauses, cbs, ctxt)) 
			       	{ 
						cbs = _bs_caseClauses;
				        yield return cbs;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SclCatchClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.CaseClauses` :");
				this.CaseClausesPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		/// <summary>
		/// Matches an SclFinallyClause through its single required Expr child.
		/// </summary>
		public class SclFinallyClauseMatcher : BaseTypeMatcher
		{
			private IMatcher ExprPropMatcher;
	
			public SclFinallyClauseMatcher(IMatcher ExprPropMatcher)
			{
				this.ExprPropMatcher = ExprPropMatcher;
			}
	
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SclFinallyClause _n) {
					IMatchResult _rs;
					_rs = new MatchResult(true);

					IMatchResult _expr;
					_expr = ExprPropMatcher.MatchCompound(_n.Expr);
					if(!_expr.Success) {
						return _expr;
					}
					_rs = _rs.Combine(_expr);


					return _rs;
				}
				else
				{
					return MatchResult.Fail;
				}
			}

			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt) { 
				var cbs = currBs;
				if(compound is SclFinallyClause _n) { 
			       	// Every result of the Expr matcher for this node is yielded in order, each one
			       	// replacing cbs before it is returned.
			       	foreach(IMatchResult _bs_expr in ExprPropMatcher.MultiMatchCompound(_n.Expr, cbs, ctxt)) 
			       	{ 
						cbs = _bs_expr;
				        yield return cbs;
					}
				}
			}

			public override void GenerateMatchinePattern(StringBuilder builder) {
				builder.Append("(");
				builder.Append("SclFinallyClause _");
				builder.Append(": (");
				builder.Append("(");
				builder.Append("@`_.Expr` :");
				this.ExprPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class SclTryExpr1Matcher : BaseTypeMatcher
		{
			/// <summary>
			/// TryClause is required, while CatchClause and FinallyClause are optional and so use
			/// OptionMatchers with the presence rule.
			/// </summary>
			private IMatcher TryClausePropMatcher;
			private OptionMatcher CatchClausePropMatcher;
			private OptionMatcher FinallyClausePropMatcher;
	
			public SclTryExpr1Matcher(IMatcher TryClausePropMatcher, OptionMatcher CatchClausePropMatcher, OptionMatcher FinallyClausePropMatcher)
			{
				this.TryClausePropMatcher = TryClausePropMatcher;
				this.CatchClausePropMatcher = CatchClausePropMatcher;
				this.FinallyClausePropMatcher = FinallyClausePropMatcher;
			}
	
			/// <summary>
			/// TryClause is checked first, then CatchClause, then FinallyClause, and the first
			/// failure is returned. For example, a pattern with CatchClause specified and
			/// FinallyClause unspecified accepts try … catch … but rejects try … catch … finally …,
			/// and it also rejects a try with no catch.
			/// </summary>
			public override IMatchResult Match(ICompound compound)
			{
				if(compound is SclTryExpr1 _n) {
					IMatchResult _rs;
					_rs = new MatchResult(true);

					IMatchResult _tryClause;
					_tryClause = TryClausePropMatcher.MatchCompound(_n.TryClause);
					if(!_tryClause.Success) {
						return _tryClause;
					}
					_rs = _rs.Combine(_tryClause);


					IMatchResult _catchClause;
					// For the catch clause, a present value matches only when the pattern
					// specifies it, an absent one only when the pattern does not, and any
					// disagreement fails.
					if (_n.CatchClause.HasValue && CatchClausePropMatcher.Specified) {
				                _catchClause = CatchClausePropMatcher.Matcher.MatchCompound(_n.CatchClause.Value);
					}
					else if (! _n.CatchClause.HasValue && !CatchClausePropMatcher.Specified) {
					                _catchClause = new MatchResult(true);
					}
					else
					{
					                _catchClause = MatchResult.Fail;
					}
					if(!_catchClause.Success) {
						return _catchClause;
					}
					_rs = _rs.Combine(_catchClause);


					IMatchResult _finallyClause;
					// The finally clause follows the same rule, checked separately, so the catch
					// and finally parts must each agree with the pattern on their own.
					if (_n.FinallyClause.HasValue && FinallyClausePropMatcher.Specified) {
				                _finallyClause = FinallyClausePropMatcher.Matcher.MatchCompound(_n.FinallyClause.Value);
					}
					else if (! _n.FinallyClause.HasValue && !FinallyClausePropMatcher.Specified) {
					                _finallyClause = new MatchResult(true);
					}
					else
					{
					                _finallyClause = MatchResult.Fail;
					}
					if(!_finallyClause.Success) {
						return _finallyClause;
					}
					_rs = _rs.Combine(_finallyClause);


					return _rs;
				}
				else
				{
					return MatchResult.Fail;
				}
			}
		}

	}
}
