/*
 * Matches Spark SQL syntax nodes (delete statements, lateral views, plain and parenthesised local
 * variable sets, and mask clauses) against patterns assembled from sub-matchers passed to each
 * constructor. Each matcher first checks the node's runtime type, then hands the node's properties
 * to the sub-matchers in a fixed order. The Match overrides build one combined result and stop at
 * the first failing property. The MultiMatchCompound overrides lazily enumerate every way the
 * sub-matchers can succeed, feeding each partial result into the next property's matcher.
 * GenerateMatchinePattern writes the same properties, in the same order, as a textual pattern.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;
using Miberia.AnsiSql.AST;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Snowflake.CodeModeling.Spark.Sql.AST.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
	public partial class SparkDeleteStatementMatcher : BaseTypeMatcher
	{
		// The members and constructor as in 062's SparkDeleteStatementMatcher; the first commit holds only its methods here.
		private OptionMatcher FromClausePropMatcher;
		/// <summary>
		/// Each OptionMatcher carries a Specified flag and an inner Matcher; Specified has to agree
		/// with whether the statement actually has that optional part, or no result is produced.
		/// </summary>
		private OptionMatcher WherePropMatcher;
		private OptionMatcher UsingPropMatcher;
		private OptionMatcher ConcatPropMatcher;
		/// <summary>
		/// The parameter order (FromClause, Where, Using, Concat) is the order in which
		/// MultiMatchCompound and GenerateMatchinePattern visit the properties.
		/// </summary>
		public SparkDeleteStatementMatcher(OptionMatcher FromClausePropMatcher, OptionMatcher WherePropMatcher, OptionMatcher UsingPropMatcher, OptionMatcher ConcatPropMatcher)
		{
			this.FromClausePropMatcher = FromClausePropMatcher;
			this.WherePropMatcher = WherePropMatcher;
			this.UsingPropMatcher = UsingPropMatcher;
			this.ConcatPropMatcher = ConcatPropMatcher;
		}

		/// <summary>
		/// Returns a lazy sequence with one result for each combination of property matches; currBs
		/// is the result built so far, so earlier bindings reach every sub-matcher. Nothing runs
		/// until the caller enumerates, and a caller that stops after the first result skips the
		/// remaining combinations.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound( ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			// temp variable to store the current match result
			var matchResult = currBs;

			// Any other node type gives an empty sequence rather than a failed result.
			if ( compound is SparkDeleteStatement )
			{
				var cast = (SparkDeleteStatement) compound;

				IEnumerable<IMatchResult> matchRes;
				// Optional-part rule: a present part with a specified matcher is delegated, an
				// absent part with an unspecified matcher passes through, and any other pairing
				// means no match.
				if ( cast.FromClause.HasValue && this.FromClausePropMatcher.Specified ) {
					matchRes = this.FromClausePropMatcher.Matcher.MultiMatchCompound( cast.FromClause.Value, matchResult, ctxt );
				} else if ( !cast.FromClause.HasValue && !this.FromClausePropMatcher.Specified ) {
					// An absent, unspecified part adds no bindings, so the incoming result is
					// wrapped as the single candidate and the nesting below stays the same.
					matchRes = MatchResult.SingleElementSequence(matchResult);
				} else {
					// Reached before anything is yielded, so the whole sequence is empty.
					yield break;
				}
				foreach ( var fromResult in matchRes )
				{
					// Rebinding here lets the Where matcher see the FromClause bindings; each new
					// outer iteration resets it, so bindings from a discarded branch never leak
					// into the next one.
					matchResult = fromResult;
					IEnumerable<IMatchResult> matchResCurr;
					if (cast.Where.HasValue && this.WherePropMatcher.Specified ) {
						matchResCurr = this.WherePropMatcher.Matcher.MultiMatchCompound(cast.Where.Value, matchResult, ctxt );
					} else if ( !cast.Where.HasValue && !this.WherePropMatcher.Specified ) {
						matchResCurr = MatchResult.SingleElementSequence(matchResult);
					} else {
						// This ends the whole iterator, not just this branch. The condition
						// depends only on the node and the matcher, never on fromResult, so every
						// FromClause result would fail the same way.
						yield break;
					}
					foreach ( var whereResult in matchResCurr )
					{
						matchResult = whereResult;
						IEnumerable<IMatchResult> usingResults;
						if (cast.Using.HasValue && this.UsingPropMatcher.Specified ) {
							// Example: if the FromClause matcher yields 2 results and the Where
							// matcher yields 1 for each, a specified Using matcher is run twice,
							// once per accumulated result.
							usingResults = this.UsingPropMatcher.Matcher.MultiMatchCompound(cast.Using.Value, matchResult, ctxt );
						} else if ( !cast.Using.HasValue && !this.UsingPropMatcher.Specified ) {
							usingResults = MatchResult.SingleElementSequence(matchResult);
						} else {
							// Like the Where check, this can only fire on the first pass, because
							// its outcome is the same for every incoming result.
							yield break;
						}
						foreach ( var usingResult in usingResults )
						{
							matchResult = usingResult;
							IEnumerable<IMatchResult> concatResults;
							if ( cast.Concat.HasValue && this.ConcatPropMatcher.Specified ) {
								concatResults = this.ConcatPropMatcher.Matcher.MultiMatchCompound( cast.Concat.Value, matchResult, ctxt );
							} else if ( !cast.Concat.HasValue && !this.ConcatPropMatcher.Specified ) {
								concatResults = MatchResult.SingleElementSequence(matchResult);
							} else {
								yield break;
							}
							foreach ( var concatResult in concatResults )
							{
								matchResult = concatResult;
								// Each yielded result has passed all four properties in order.
								// Continuing from the example, with Concat absent and unspecified,
								// 2 results come out.
								yield return matchResult;
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Writes "(SparkDeleteStatement _: (" followed by one "(@`_.Prop` :pattern)" clause per
		/// property, joined by "&amp;", then closes both parentheses; each sub-matcher appends its
		/// own pattern in place.
		/// </summary>
		public override void GenerateMatchinePattern( StringBuilder builder )
		{
			builder.Append("(");
			builder.Append( "SparkDeleteStatement" );
			builder.Append(" ");
			builder.Append("_");
			builder.Append( ": (" );
			builder.Append( "(" );
			builder.Append( "@`_.FromClause`" );
			builder.Append( " :" );
			this.FromClausePropMatcher.GenerateMatchinePattern( builder );
			builder.Append( ")" );
			// "&" goes only between clauses, so the last clause is followed directly by the
			// closing parentheses.
			builder.Append( "&" );
			builder.Append( "(" );
			builder.Append( "@`_.Where`" );
			builder.Append( " :" );
			this.WherePropMatcher.GenerateMatchinePattern( builder );
			builder.Append( ")" );
			builder.Append( "&" );
			builder.Append( "(" );
			builder.Append( "@`_.Using`" );
			builder.Append( " :" );
			this.UsingPropMatcher.GenerateMatchinePattern( builder );
			builder.Append( ")" );
			builder.Append( "&" );
			builder.Append( "(" );
			builder.Append( "@`_.Concat`" );
			builder.Append( " :" );
			this.ConcatPropMatcher.GenerateMatchinePattern( builder );
			builder.Append( ")" );
			builder.Append( ")" );
			builder.Append(")");
		}

	}
		/// <summary>
		/// Matches a lateral view node: Outer is optional and matched as an atom, GeneratorFunction
		/// is required, TableAlias is optional, and Columns is a sequence of SqlAsClause matched
		/// from its start.
		/// </summary>
		public class SparkLateralViewMatcher : BaseTypeMatcher
	{

		private OptionMatcher OuterPropMatcher;
		private IMatcher GeneratorFunctionPropMatcher;
		private OptionMatcher TableAliasPropMatcher;
		private ISeqMatcher<SqlAsClause> ColumnsPropMatcher;

		public SparkLateralViewMatcher( OptionMatcher OuterPropMatcher, IMatcher GeneratorFunctionPropMatcher, OptionMatcher TableAliasPropMatcher, ISeqMatcher<SqlAsClause> ColumnsPropMatcher )
		{
			this.OuterPropMatcher = OuterPropMatcher;
			this.GeneratorFunctionPropMatcher = GeneratorFunctionPropMatcher;
			this.TableAliasPropMatcher = TableAliasPropMatcher;
			this.ColumnsPropMatcher = ColumnsPropMatcher;
		}
		
		/// <summary>
		/// Starts from a successful result and combines each property's result in turn. At the
		/// first failure it returns that failing result itself, so the caller sees which check
		/// failed and later properties are never examined.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult matchResult;
			if ( compound is SparkLateralView )
			{
				var cast = (SparkLateralView) compound;
				matchResult = new MatchResult(true);
			
				IMatchResult currentMatchResult;
				if ( cast.Outer.HasValue && this.OuterPropMatcher.Specified ) {
					// Outer is an atom value, so it goes through MatchAtom instead of
					// MatchCompound.
					currentMatchResult = this.OuterPropMatcher.Matcher.MatchAtom(cast.Outer.Value);
				} else if ( !cast.Outer.HasValue && !this.OuterPropMatcher.Specified ) {
					currentMatchResult = new MatchResult(true);
				} else {
					// failed
					currentMatchResult = MatchResult.Fail;
				}
				
				if ( !currentMatchResult.Success )
				{
					// abort combination
					return currentMatchResult;
				}
				
				matchResult = matchResult.Combine(currentMatchResult);
				
				// GeneratorFunction has no presence check; it is always handed to its matcher.
				currentMatchResult = this.GeneratorFunctionPropMatcher.MatchCompound(cast.GeneratorFunction) ;
				
				if ( !currentMatchResult.Success )
				{
					// abort combination
					return currentMatchResult;
				}
				
				matchResult = matchResult.Combine(currentMatchResult);
				
				if ( cast.TableAlias.HasValue && this.TableAliasPropMatcher.Specified ) {
					currentMatchResult = this.TableAliasPropMatcher.Matcher.MatchCompound(cast.TableAlias.Value);
				} else if ( !cast.TableAlias.HasValue && !this.TableAliasPropMatcher.Specified ) {
					currentMatchResult = new MatchResult(true);
				} else {
					// failed
					currentMatchResult = MatchResult.Fail;
				}
				
				if ( !currentMatchResult.Success )
				{
					// abort combination
					return currentMatchResult;
				}
				
				matchResult = matchResult.Combine(currentMatchResult);
				
				// The Columns sequence matcher starts at index 0 of the node's column list.
				currentMatchResult = this.ColumnsPropMatcher.Match(0, cast.Columns) ;
				
				if ( !currentMatchResult.Success )
				{
					// abort combination
					return currentMatchResult;
				}
				
				matchResult = matchResult.Combine(currentMatchResult);
				
			}
			else
			{
				// A node of any other type fails instead of throwing on the cast.
				matchResult = MatchResult.Fail;
			}
			return matchResult;
		}
		
		/// <summary>
		/// Same property order as Match, but every alternative is enumerated. Example: 1 Outer
		/// result, 2 generator matches, 1 alias result and 3 column matchings give 6 yielded
		/// results; if any step yields nothing, nothing is yielded for that branch.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound( ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			// temp variable to store the current match result
			var matchResult = currBs;

			if ( compound is SparkLateralView )
			{
				var cast = (SparkLateralView) compound;

				IEnumerable<IMatchResult> outerResults;
				if ( cast.Outer.HasValue && this.OuterPropMatcher.Specified ) {
					outerResults = this.OuterPropMatcher.Matcher.MultiMatchAtom( cast.Outer.Value, matchResult, ctxt );
				} else if ( !cast.Outer.HasValue && !this.OuterPropMatcher.Specified ) {
					outerResults = MatchResult.SingleElementSequence(matchResult);
				} else {
					// Outer paired wrongly: the sequence ends before anything is yielded.
					yield break;
				}
				foreach ( var outerResult in outerResults )
				{
					matchResult = outerResult;
					foreach ( var generatorResult in this.GeneratorFunctionPropMatcher.MultiMatchCompound( cast.GeneratorFunction, matchResult, ctxt ) )
					{
						matchResult = generatorResult;
						IEnumerable<IMatchResult> matchRes;
						if ( cast.TableAlias.HasValue && this.TableAliasPropMatcher.Specified ) {
							matchRes = this.TableAliasPropMatcher.Matcher.MultiMatchCompound( cast.TableAlias.Value, matchResult, ctxt );
						} else if ( !cast.TableAlias.HasValue && !this.TableAliasPropMatcher.Specified ) {
							matchRes = MatchResult.SingleElementSequence(matchResult);
						} else {
							// Stops the entire enumeration; the TableAlias pairing is fixed per
							// node and matcher, so no other branch could get past it either.
							yield break;
						}
						foreach ( var aliasResult in matchRes )
						{
							matchResult = aliasResult;
							// A sequence matcher may succeed in several ways on one list, and each
							// way becomes its own result.
							foreach ( var columnsResult in this.ColumnsPropMatcher.MultiMatch(0, cast.Columns, matchResult, ctxt) )
							{
								matchResult = columnsResult;
								yield return matchResult;
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Same layout as the other patterns: the type name, then "_: (" and four "&amp;"-joined
		/// property clauses; the Columns clause is written by the sequence matcher.
		/// </summary>
		public override void GenerateMatchinePattern( StringBuilder builder )
		{
			builder.Append("(");
			builder.Append( "SparkLateralView" );
			builder.Append(" ");
			builder.Append("_");
			builder.Append( ": (" );
			builder.Append( "(" );
			builder.Append( "@`_.Outer`" );
			builder.Append( " :" );
			this.OuterPropMatcher.GenerateMatchinePattern( builder );
			builder.Append( ")" );
			builder.Append( "&" );
			builder.Append( "(" );
			builder.Append( "@`_.GeneratorFunction`" );
			builder.Append( " :" );
			this.GeneratorFunctionPropMatcher.GenerateMatchinePattern( builder );
			builder.Append( ")" );
			builder.Append( "&" );
			builder.Append( "(" );
			builder.Append( "@`_.TableAlias`" );
			builder.Append( " :" );
			this.TableAliasPropMatcher.GenerateMatchinePattern( builder );
			builder.Append( ")" );
			builder.Append( "&" );
			builder.Append( "(" );
			builder.Append( "@`_.Columns`" );
			builder.Append( " :" );
			this.ColumnsPropMatcher.GenerateMatchinePattern( builder );
			builder.Append( ")" );
			builder.Append( ")" );
			builder.Append(")");
		}

	}
		/// <summary>
		/// Both properties are required, so there are no option pairing checks and no early pairing
		/// failure.
		/// </summary>
		public class SparkLocalVariableSetMatcher : BaseTypeMatcher
	{

		private IMatcher VariableNamePropMatcher;
		private IMatcher ExpressionPropMatcher;

		public SparkLocalVariableSetMatcher( IMatcher VariableNamePropMatcher, IMatcher ExpressionPropMatcher )
		{
			this.VariableNamePropMatcher = VariableNamePropMatcher;
			this.ExpressionPropMatcher = ExpressionPropMatcher;
		}
		
		/// <summary>
		/// VariableName is checked before Expression; if the name fails, the expression matcher is
		/// never called, and the name's failing result is returned.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult matchResult;
			if ( compound is SparkLocalVariableSet )
			{
				var cast = (SparkLocalVariableSet) compound;
				matchResult = new MatchResult(true);
			
				IMatchResult currentMatchResult;
				currentMatchResult = this.VariableNamePropMatcher.MatchCompound(cast.VariableName) ;
				
				if ( !currentMatchResult.Success )
				{
					// abort combination
					return currentMatchResult;
				}
				
				matchResult = matchResult.Combine(currentMatchResult);
				
				currentMatchResult = this.ExpressionPropMatcher.MatchCompound(cast.Expression) ;
				
				if ( !currentMatchResult.Success )
				{
					// abort combination
					return currentMatchResult;
				}
				
				// Reached only when both properties succeeded, so the returned result holds the
				// bindings of both.
				matchResult = matchResult.Combine(currentMatchResult);
				
			}
			else
			{
				matchResult = MatchResult.Fail;
			}
			return matchResult;
		}
		
		/// <summary>
		/// Example: 2 ways to match the name and 3 ways to match the expression for each give 6
		/// results. The expression matcher receives the name bindings, so a later property can be
		/// constrained by an earlier one.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound( ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			// temp variable to store the current match result
			var matchResult = currBs;

			if ( compound is SparkLocalVariableSet )
			{
				var cast = (SparkLocalVariableSet) compound;

				foreach ( var nameResult in this.VariableNamePropMatcher.MultiMatchCompound( cast.VariableName, matchResult, ctxt ) )
				{
					matchResult = nameResult;
					foreach ( var expressionResult in this.ExpressionPropMatcher.MultiMatchCompound( cast.Expression, matchResult, ctxt ) )
					{
						matchResult = expressionResult;
						yield return matchResult;
					}
				}
			}
		}
		
		/// <summary>
		/// With sub-patterns X and Y this writes "(SparkLocalVariableSet _: ((@`_.VariableName`
		/// :X)&amp;(@`_.Expression` :Y)))".
		/// </summary>
		public override void GenerateMatchinePattern( StringBuilder builder )
		{
			builder.Append("(");
			builder.Append( "SparkLocalVariableSet" );
			builder.Append(" ");
			builder.Append("_");
			builder.Append( ": (" );
			builder.Append( "(" );
			builder.Append( "@`_.VariableName`" );
			builder.Append( " :" );
			this.VariableNamePropMatcher.GenerateMatchinePattern( builder );
			builder.Append( ")" );
			builder.Append( "&" );
			builder.Append( "(" );
			builder.Append( "@`_.Expression`" );
			builder.Append( " :" );
			this.ExpressionPropMatcher.GenerateMatchinePattern( builder );
			builder.Append( ")" );
			builder.Append( ")" );
			builder.Append(")");
		}

	}
		/// <summary>
		/// Six properties in source order: optional atoms Lpar and Rpar around the required
		/// VariablesNames, then optional atoms Lpar2 and Rpar2 around the VariablesExpre expression
		/// sequence.
		/// </summary>
		public class SparkLocalVariableSetParenMatcher : BaseTypeMatcher
	{

		private OptionMatcher LparPropMatcher;
		private IMatcher VariablesNamesPropMatcher;
		private OptionMatcher RparPropMatcher;
		private OptionMatcher Lpar2PropMatcher;
		private ISeqMatcher<SqlExpr> VariablesExprePropMatcher;
		private OptionMatcher Rpar2PropMatcher;

		public SparkLocalVariableSetParenMatcher( OptionMatcher LparPropMatcher, IMatcher VariablesNamesPropMatcher, OptionMatcher RparPropMatcher, OptionMatcher Lpar2PropMatcher, ISeqMatcher<SqlExpr> VariablesExprePropMatcher, OptionMatcher Rpar2PropMatcher )
		{
			this.LparPropMatcher = LparPropMatcher;
			this.VariablesNamesPropMatcher = VariablesNamesPropMatcher;
			this.RparPropMatcher = RparPropMatcher;
			this.Lpar2PropMatcher = Lpar2PropMatcher;
			this.VariablesExprePropMatcher = VariablesExprePropMatcher;
			this.Rpar2PropMatcher = Rpar2PropMatcher;
		}
		
		/// <summary>
		/// Properties are checked strictly in declaration order, and the first failure is returned
		/// at once; a wrongly paired Lpar fails even if everything after it would match.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult matchResult;
			if ( compound is SparkLocalVariableSetParen )
			{
				var cast = (SparkLocalVariableSetParen) compound;
				matchResult = new MatchResult(true);
			
				IMatchResult currentMatchResult;
				if ( cast.Lpar.HasValue && this.LparPropMatcher.Specified ) {
					currentMatchResult = this.LparPropMatcher.Matcher.MatchAtom(cast.Lpar.Value);
				} else if ( !cast.Lpar.HasValue && !this.LparPropMatcher.Specified ) {
					currentMatchResult = new MatchResult(true);
				} else {
					// failed
					currentMatchResult = MatchResult.Fail;
				}
				
				if ( !currentMatchResult.Success )
				{
					// abort combination
					return currentMatchResult;
				}
				
				matchResult = matchResult.Combine(currentMatchResult);
				
				// VariablesNames is required and matched as a compound, with no presence check.
				currentMatchResult = this.VariablesNamesPropMatcher.MatchCompound(cast.VariablesNames) ;
				
				if ( !currentMatchResult.Success )
				{
					// abort combination
					return currentMatchResult;
				}
				
				matchResult = matchResult.Combine(currentMatchResult);
				
				if ( cast.Rpar.HasValue && this.RparPropMatcher.Specified ) {
					currentMatchResult = this.RparPropMatcher.Matcher.MatchAtom(cast.Rpar.Value);
				} else if ( !cast.Rpar.HasValue && !this.RparPropMatcher.Specified ) {
					currentMatchResult = new MatchResult(true);
				} else {
					// failed
					currentMatchResult = MatchResult.Fail;
				}
				
				if ( !currentMatchResult.Success )
				{
					// abort combination
					return currentMatchResult;
				}
				
				matchResult = matchResult.Combine(currentMatchResult);
				
				if ( cast.Lpar2.HasValue && this.Lpar2PropMatcher.Specified ) {
					currentMatchResult = this.Lpar2PropMatcher.Matcher.MatchAtom(cast.Lpar2.Value);
				} else if ( !cast.Lpar2.HasValue && !this.Lpar2PropMatcher.Specified ) {
					currentMatchResult = new MatchResult(true);
				} else {
					// failed
					currentMatchResult = MatchResult.Fail;
				}
				
				if ( !currentMatchResult.Success )
				{
					// abort combination
					return currentMatchResult;
				}
				
				matchResult = matchResult.Combine(currentMatchResult);
				
				// The expression list is matched from index 0 by the sequence matcher, between the
				// two optional Lpar2 and Rpar2 checks.
				currentMatchResult = this.VariablesExprePropMatcher.Match(0, cast.VariablesExpre) ;
				
				if ( !currentMatchResult.Success )
				{
					// abort combination
					return currentMatchResult;
				}
				
				matchResult = matchResult.Combine(currentMatchResult);
				
				if ( cast.Rpar2.HasValue && this.Rpar2PropMatcher.Specified ) {
					currentMatchResult = this.Rpar2PropMatcher.Matcher.MatchAtom(cast.Rpar2.Value);
				} else if ( !cast.Rpar2.HasValue && !this.Rpar2PropMatcher.Specified ) {
					currentMatchResult = new MatchResult(true);
				} else {
					// failed
					currentMatchResult = MatchResult.Fail;
				}
				
				if ( !currentMatchResult.Success )
				{
					// abort combination
					return currentMatchResult;
				}
				
				matchResult = matchResult.Combine(currentMatchResult);
				
			}
			else
			{
				matchResult = MatchResult.Fail;
			}
			return matchResult;
		}
		
		/// <summary>
		/// Six nested levels, one per property. A result is yielded only at the innermost level,
		/// after all six have matched along the same chain of accumulated results.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound( ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			// temp variable to store the current match result
			var matchResult = currBs;

			if ( compound is SparkLocalVariableSetParen )
			{
				var cast = (SparkLocalVariableSetParen) compound;

				IEnumerable<IMatchResult> lparResults;
				if ( cast.Lpar.HasValue && this.LparPropMatcher.Specified ) {
					lparResults = this.LparPropMatcher.Matcher.MultiMatchAtom( cast.Lpar.Value, matchResult, ctxt );
				} else if ( !cast.Lpar.HasValue && !this.LparPropMatcher.Specified ) {
					lparResults = MatchResult.SingleElementSequence(matchResult);
				} else {
					// A wrong Lpar pairing ends the sequence before any sub-matcher runs.
					yield break;
				}
				foreach ( var lparResult in lparResults )
				{
					matchResult = lparResult;
					foreach ( var namesResult in this.VariablesNamesPropMatcher.MultiMatchCompound( cast.VariablesNames, matchResult, ctxt ) )
					{
						matchResult = namesResult;
						IEnumerable<IMatchResult> rparResults;
						if ( cast.Rpar.HasValue && this.RparPropMatcher.Specified ) {
							rparResults = this.RparPropMatcher.Matcher.MultiMatchAtom( cast.Rpar.Value, matchResult, ctxt );
						} else if ( !cast.Rpar.HasValue && !this.RparPropMatcher.Specified ) {
							rparResults = MatchResult.SingleElementSequence(matchResult);
						} else {
							// This and the two later checks end the whole iterator, not just the
							// current branch; their outcome is fixed by the node and the matchers,
							// so no other branch could pass them.
							yield break;
						}
						foreach ( var rparResult in rparResults )
						{
							matchResult = rparResult;
							IEnumerable<IMatchResult> lpar2Results;
							if ( cast.Lpar2.HasValue && this.Lpar2PropMatcher.Specified ) {
								lpar2Results = this.Lpar2PropMatcher.Matcher.MultiMatchAtom( cast.Lpar2.Value, matchResult, ctxt );
							} else if ( !cast.Lpar2.HasValue && !this.Lpar2PropMatcher.Specified ) {
								lpar2Results = MatchResult.SingleElementSequence(matchResult);
							} else {
								yield break;
							}
							foreach ( var lpar2Result in lpar2Results )
							{
								matchResult = lpar2Result;
								// Each way the expression sequence can match is explored
								// separately, and each carries its own bindings into the Rpar2
								// check.
								foreach ( var exprResult in this.VariablesExprePropMatcher.MultiMatch(0, cast.VariablesExpre, matchResult, ctxt) )
								{
									matchResult = exprResult;
									IEnumerable<IMatchResult> rpar2Results;
									if ( cast.Rpar2.HasValue && this.Rpar2PropMatcher.Specified ) {
										rpar2Results = this.Rpar2PropMatcher.Matcher.MultiMatchAtom( cast.Rpar2.Value, matchResult, ctxt );
									} else if ( !cast.Rpar2.HasValue && !this.Rpar2PropMatcher.Specified ) {
										rpar2Results = MatchResult.SingleElementSequence(matchResult);
									} else {
										yield break;
									}
									foreach ( var rpar2Result in rpar2Results )
									{
										matchResult = rpar2Result;
										yield return matchResult;
									}
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Writes six "&amp;"-joined clauses inside "(SparkLocalVariableSetParen _: (...))", in the
		/// same order Match and MultiMatchCompound use.
		/// </summary>
		public override void GenerateMatchinePattern( StringBuilder builder )
		{
			builder.Append("(");
			builder.Append( "SparkLocalVariableSetParen" );
			builder.Append(" ");
			builder.Append("_");
			builder.Append( ": (" );
			builder.Append( "(" );
			builder.Append( "@`_.Lpar`" );
			builder.Append( " :" );
			this.LparPropMatcher.GenerateMatchinePattern( builder );
			builder.Append( ")" );
			builder.Append( "&" );
			builder.Append( "(" );
			builder.Append( "@`_.VariablesNames`" );
			builder.Append( " :" );
			this.VariablesNamesPropMatcher.GenerateMatchinePattern( builder );
			builder.Append( ")" );
			builder.Append( "&" );
			builder.Append( "(" );
			builder.Append( "@`_.Rpar`" );
			builder.Append( " :" );
			this.RparPropMatcher.GenerateMatchinePattern( builder );
			builder.Append( ")" );
			builder.Append( "&" );
			builder.Append( "(" );
			builder.Append( "@`_.Lpar2`" );
			builder.Append( " :" );
			this.Lpar2PropMatcher.GenerateMatchinePattern( builder );
			builder.Append( ")" );
			builder.Append( "&" );
			builder.Append( "(" );
			builder.Append( "@`_.VariablesExpre`" );
			builder.Append( " :" );
			this.VariablesExprePropMatcher.GenerateMatchinePattern( builder );
			builder.Append( ")" );
			builder.Append( "&" );
			builder.Append( "(" );
			builder.Append( "@`_.Rpar2`" );
			builder.Append( " :" );
			this.Rpar2PropMatcher.GenerateMatchinePattern( builder );
			builder.Append( ")" );
			builder.Append( ")" );
			builder.Append(")");
		}

	}
		public partial class SparkMaskClauseMatcher : BaseTypeMatcher
	{

		/// <summary>
		/// Literal is required; SparkUsingColumns is optional and follows the same pairing rule as
		/// the other optional properties.
		/// </summary>
		private IMatcher LiteralPropMatcher;
		private OptionMatcher SparkUsingColumnsPropMatcher;

		public SparkMaskClauseMatcher( IMatcher LiteralPropMatcher, OptionMatcher SparkUsingColumnsPropMatcher )
		{
			this.LiteralPropMatcher = LiteralPropMatcher;
			this.SparkUsingColumnsPropMatcher = SparkUsingColumnsPropMatcher;
		}
		
		/// <summary>
		/// Literal is matched first; if it fails, its result is returned and SparkUsingColumns is
		/// never examined.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult matchResult;
			if ( compound is SparkMaskClause )
			{
				var cast = (SparkMaskClause) compound;
				matchResult = new MatchResult(true);
			
				IMatchResult currentMatchResult;
				currentMatchResult = this.LiteralPropMatcher.MatchCompound(cast.Literal) ;
				
				if ( !currentMatchResult.Success )
				{
					// abort combination
					return currentMatchResult;
				}
				
				matchResult = matchResult.Combine(currentMatchResult);
				
				// Both present and specified: the value is matched as a compound. Both absent:
				// counts as success. Any other pairing gives MatchResult.Fail.
				if ( cast.SparkUsingColumns.HasValue && this.SparkUsingColumnsPropMatcher.Specified ) {
					currentMatchResult = this.SparkUsingColumnsPropMatcher.Matcher.MatchCompound(cast.SparkUsingColumns.Value);
				} else if ( !cast.SparkUsingColumns.HasValue && !this.SparkUsingColumnsPropMatcher.Specified ) {
					currentMatchResult = new MatchResult(true);
				} else {
					// failed
					currentMatchResult = MatchResult.Fail;
				}
				
				if ( !currentMatchResult.Success )
				{
					// abort combination
					return currentMatchResult;
				}
				
				matchResult = matchResult.Combine(currentMatchResult);
				
			}
			else
			{
				matchResult = MatchResult.Fail;
			}
			return matchResult;
		}
		
		/// <summary>
		/// Yields one result per Literal match, multiplied by the SparkUsingColumns matches for
		/// each; when SparkUsingColumns is absent and unspecified, the count equals the number of
		/// Literal matches.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound( ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			// temp variable to store the current match result
			var matchResult = currBs;

			if ( compound is SparkMaskClause )
			{
				var cast = (SparkMaskClause) compound;

				foreach ( var literalResult in this.LiteralPropMatcher.MultiMatchCompound( cast.Literal, matchResult, ctxt ) )
				{
					matchResult = literalResult;
					IEnumerable<IMatchResult> usingColumnsResults;
					if ( cast.SparkUsingColumns.HasValue && this.SparkUsingColumnsPropMatcher.Specified ) {
						usingColumnsResults = this.SparkUsingColumnsPropMatcher.Matcher.MultiMatchCompound( cast.SparkUsingColumns.Value, matchResult, ctxt );
					} else if ( !cast.SparkUsingColumns.HasValue && !this.SparkUsingColumnsPropMatcher.Specified ) {
						usingColumnsResults = MatchResult.SingleElementSequence(matchResult);
					} else {
						// Ends the whole sequence; since the pairing does not depend on
						// literalResult, every Literal result would fail here alike.
						yield break;
					}
					foreach ( var usingColumnsResult in usingColumnsResults )
					{
						matchResult = usingColumnsResult;
						yield return matchResult;
					}
				}
			}
		}
		
		/// <summary>
		/// With sub-patterns X and Y this writes "(SparkMaskClause _: ((@`_.Literal`
		/// :X)&amp;(@`_.SparkUsingColumns` :Y)))".
		/// </summary>
		public override void GenerateMatchinePattern( StringBuilder builder )
		{
			builder.Append("(");
			builder.Append( "SparkMaskClause" );
			builder.Append(" ");
			builder.Append("_");
			builder.Append( ": (" );
			builder.Append( "(" );
			builder.Append( "@`_.Literal`" );
			builder.Append( " :" );
			this.LiteralPropMatcher.GenerateMatchinePattern( builder );
			builder.Append( ")" );
			builder.Append( "&" );
			builder.Append( "(" );
			builder.Append( "@`_.SparkUsingColumns`" );
			builder.Append( " :" );
			this.SparkUsingColumnsPropMatcher.GenerateMatchinePattern( builder );
			builder.Append( ")" );
			builder.Append( ")" );
			builder.Append(")");
		}

	}
	}
}
