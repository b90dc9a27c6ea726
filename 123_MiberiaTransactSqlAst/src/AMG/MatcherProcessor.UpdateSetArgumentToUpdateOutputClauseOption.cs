/*
 * Matches T-SQL UPDATE syntax-tree nodes against patterns built from child matchers, one matcher
 * class per node type. Each matcher first checks the node's runtime type, then hands each property
 * to its own child matcher in a fixed order: the set-element name, the statement's start and TOP
 * clause, target, SET clause and options, and so on. Match returns a single result, combining the
 * property results and stopping at the first failure. MultiMatchCompound uses nested foreach loops
 * to yield every combination of property bindings, passing each partial result on as the starting
 * state for the next property. GenerateMatchinePattern writes the same structure out as text, with
 * the properties joined by '&'.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Transact.Sql.Ast.AMG
{
  #region Model Matchers

  public abstract partial class MatcherProcessor : BaseMatcherProcessor
  {

	public partial class TSqlUpdateSetArgumentElementMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Yields one result for each way the Name matcher and then the Argument matcher can
		/// succeed. Each Name result becomes the starting state for the Argument matcher, so an
		/// Argument result carries both bindings. If the node is not a
		/// TSqlUpdateSetArgumentElement, nothing is yielded.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult res = currBs;

			if (compound is TSqlUpdateSetArgumentElement)
			{
				TSqlUpdateSetArgumentElement typedCompound = (TSqlUpdateSetArgumentElement) compound;


				// The outer loop picks one Name binding; the inner loop tries every Argument
				// binding under it, which gives backtracking across both properties.
				foreach(var bn in NamePropMatcher.MultiMatchCompound(typedCompound.Name, res, ctxt))
				{
					res = bn;
					foreach(var bo in ArgumentPropMatcher.MultiMatchCompound(typedCompound.Argument, res, ctxt))
					{
						res = bo;
						yield return res;
					}
				}
				yield break; 
			}
		}
		/// <summary>
		/// Writes "(TSqlUpdateSetArgumentElement _: ((@`_.Name` :N)&amp;(@`_.Argument` :A)))",
		/// where N and A are the texts the child matchers append in place. The nesting and property
		/// order match those used by MultiMatchCompound.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("TSqlUpdateSetArgumentElement _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Name` :");
			this.NamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Argument` :");
			this.ArgumentPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	
	/// <summary>
	/// Matches a SET element made of a name, an assignment operator and an expression. The operator
	/// is matched as an atom, while the name and expression are matched as compounds.
	/// </summary>
	public class TSqlUpdateSetExprElementMatcher : BaseTypeMatcher
	{
		IMatcher NamePropMatcher;
		IMatcher AssignmentOperatorPropMatcher;
		IMatcher ExprPropMatcher;
		public TSqlUpdateSetExprElementMatcher(IMatcher NamePropMatcher, IMatcher AssignmentOperatorPropMatcher, IMatcher ExprPropMatcher)
		{
			this.NamePropMatcher = NamePropMatcher;
			this.AssignmentOperatorPropMatcher = AssignmentOperatorPropMatcher;
			this.ExprPropMatcher = ExprPropMatcher;
		}
		/// <summary>
		/// Matches Name, then AssignmentOperator, then Expr, and merges each success into a result
		/// that starts out successful. For example, if Name succeeds but the operator fails, the
		/// operator's own failing result is returned and Expr is never examined.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult res;
			if (compound is TSqlUpdateSetExprElement)
			{
				TSqlUpdateSetExprElement typedCompound = (TSqlUpdateSetExprElement) compound;
				res = new MatchResult(true);
				var oa = this.NamePropMatcher.MatchCompound(typedCompound.Name);
				// Returns the child's own failure result rather than MatchResult.Fail, so callers
				// get whatever that child reported.
				if(!oa.Success) return oa;
				res = res.Combine(oa);
				// AssignmentOperator is matched with MatchAtom, not MatchCompound, so its matcher
				// must support atom matching.
				var ob = this.AssignmentOperatorPropMatcher.MatchAtom(typedCompound.AssignmentOperator);
				if(!ob.Success) return ob;
				res = res.Combine(ob);
				var oc = this.ExprPropMatcher.MatchCompound(typedCompound.Expr);
				if(!oc.Success) return oc;
				res = res.Combine(oc);
			}
			else
			{
				res = MatchResult.Fail;
			}
			return res;
		}
		
		/// <summary>
		/// Three nested loops over Name, AssignmentOperator and Expr. Every yielded result is one
		/// full binding of all three, built on currBs. A node of another type yields nothing.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult res = currBs;

			if (compound is TSqlUpdateSetExprElement)
			{
				TSqlUpdateSetExprElement typedCompound = (TSqlUpdateSetExprElement) compound;


				foreach(var oa in NamePropMatcher.MultiMatchCompound(typedCompound.Name, res, ctxt))
				{
					res = oa;
					foreach(var ob in AssignmentOperatorPropMatcher.MultiMatchAtom(typedCompound.AssignmentOperator, res, ctxt))
					{
						res = ob;
						foreach(var oc in ExprPropMatcher.MultiMatchCompound(typedCompound.Expr, res, ctxt))
						{
							res = oc;
							yield return res;
						}
					}
				}
				yield break; 
			}
		}
		/// <summary>
		/// Same pattern layout as the other matchers, with three '&amp;'-joined property groups in
		/// the order Name, AssignmentOperator, Expr.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("TSqlUpdateSetExprElement _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Name` :");
			this.NamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.AssignmentOperator` :");
			this.AssignmentOperatorPropMatcher.GenerateMatchinePattern(builder);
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
	/// Matches a whole UPDATE statement: start, optional TOP clause, target table sequence, SET
	/// clause and update option sequence.
	/// </summary>
	public class TSqlUpdateStatementMatcher : BaseTypeMatcher
	{
		IMatcher UpdateStartPropMatcher;
		/// <summary>
		/// The optional TOP clause only matches when its presence on the node agrees with
		/// Specified. Present with Specified uses the inner Matcher; absent with not Specified
		/// succeeds without binding anything; any other pairing fails.
		/// </summary>
		OptionMatcher TopClausePropMatcher;
		/// <summary>
		/// Sequence matchers are given a start index and the whole list; both calls below start at
		/// 0.
		/// </summary>
		ISeqMatcher<AnsiSql.AST.ISqlUpdateTarget> TargetTablePropMatcher;
		IMatcher SetClausePropMatcher;
		ISeqMatcher<AnsiSql.AST.SqlUpdateOption> UpdateOptionsPropMatcher;
		public TSqlUpdateStatementMatcher(IMatcher UpdateStartPropMatcher, OptionMatcher TopClausePropMatcher, ISeqMatcher<AnsiSql.AST.ISqlUpdateTarget> TargetTablePropMatcher, IMatcher SetClausePropMatcher, ISeqMatcher<AnsiSql.AST.SqlUpdateOption> UpdateOptionsPropMatcher)
		{
			this.UpdateStartPropMatcher = UpdateStartPropMatcher;
			this.TopClausePropMatcher = TopClausePropMatcher;
			this.TargetTablePropMatcher = TargetTablePropMatcher;
			this.SetClausePropMatcher = SetClausePropMatcher;
			this.UpdateOptionsPropMatcher = UpdateOptionsPropMatcher;
		}
		/// <summary>
		/// Checks the five properties in declaration order and returns at the first failure. When
		/// all succeed, the combined result holds every binding.
		/// </summary>
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult res;
			if (compound is TSqlUpdateStatement)
			{
				TSqlUpdateStatement typedCompound = (TSqlUpdateStatement) compound;
				res = new MatchResult(true);
				var oa = this.UpdateStartPropMatcher.MatchCompound(typedCompound.UpdateStart);
				if(!oa.Success) return oa;
				res = res.Combine(oa);
				// Example: a statement without TOP checked against a pattern whose TOP is
				// Specified reaches the else branch, and the match fails.
				if(typedCompound.TopClause.HasValue && TopClausePropMatcher.Specified)
					oa = this.TopClausePropMatcher.Matcher.MatchCompound(typedCompound.TopClause.Value);
				else if(!typedCompound.TopClause.HasValue && !this.TopClausePropMatcher.Specified)
					oa = new MatchResult(true);
				else
					oa = MatchResult.Fail;
				if(!oa.Success) return oa;
				res = res.Combine(oa);
				// Index 0 hands the whole TargetTable list to the sequence matcher.
				oa = this.TargetTablePropMatcher.Match(0, typedCompound.TargetTable);
				if(!oa.Success) return oa;
				res = res.Combine(oa);
				oa = this.SetClausePropMatcher.MatchCompound(typedCompound.SetClause);
				if(!oa.Success) return oa;
				res = res.Combine(oa);
				oa = this.UpdateOptionsPropMatcher.Match(0, typedCompound.UpdateOptions);
				if(!oa.Success) return oa;
				res = res.Combine(oa);
			}
			else
			{
				res = MatchResult.Fail;
			}
			return res;
		}
		
		/// <summary>
		/// Enumerates every combination of bindings across the five properties. The TOP clause
		/// contributes either the inner matcher's alternatives or a single pass-through of the
		/// current result.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult res = currBs;

			if (compound is TSqlUpdateStatement)
			{
				TSqlUpdateStatement typedCompound = (TSqlUpdateStatement) compound;


				foreach(var oa in UpdateStartPropMatcher.MultiMatchCompound(typedCompound.UpdateStart, res, ctxt))
				{
					res = oa;
					IEnumerable<IMatchResult> ProdoaEnu;
					// When presence and Specified disagree, the loop over UpdateStart bindings
					// ends. The check does not depend on those bindings, so later iterations would
					// fail the same way and no alternatives are lost.
					if(typedCompound.TopClause.HasValue && TopClausePropMatcher.Specified)
						ProdoaEnu = TopClausePropMatcher.Matcher.MultiMatchCompound(typedCompound.TopClause.Value, res, ctxt);
					else if(!typedCompound.TopClause.HasValue && !TopClausePropMatcher.Specified)
						ProdoaEnu = MatchResult.SingleElementSequence(res);
					else
						break;

					// Each TOP alternative feeds the target-table sequence matcher, which in turn
					// feeds the SET clause and then the options. Only fully matched combinations
					// reach yield return.
					foreach(var prod_oa in ProdoaEnu)
					{
						res = prod_oa;
						foreach(var oa_oa in TargetTablePropMatcher.MultiMatch(0, typedCompound.TargetTable, res, ctxt))
						{
							res = oa_oa;
							foreach(var oa_oc in SetClausePropMatcher.MultiMatchCompound(typedCompound.SetClause, res, ctxt))
							{
								res = oa_oc;
								foreach(var oa_od in UpdateOptionsPropMatcher.MultiMatch(0, typedCompound.UpdateOptions, res, ctxt))
								{
									res = oa_od;
									yield return res;
								}
							}
						}
					}
				}
				yield break; 
			}
		}
		/// <summary>
		/// Emits all five property groups, including the TOP clause through OptionMatcher's own
		/// pattern text, so an absent or unspecified option still takes up a slot.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("TSqlUpdateStatement _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.UpdateStart` :");
			this.UpdateStartPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.TopClause` :");
			this.TopClausePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.TargetTable` :");
			this.TargetTablePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.SetClause` :");
			this.SetClausePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.UpdateOptions` :");
			this.UpdateOptionsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	
	/// <summary>
	/// Matches an UPDATE target given by name, with an optional hint clause and an optional
	/// correlation name. Both options follow the same presence-versus-Specified rule as the
	/// statement's TOP clause.
	/// </summary>
	public class TSqlUpdateTargetNameMatcher : BaseTypeMatcher
	{
		IMatcher NameTargetPropMatcher;
		OptionMatcher HintClausePropMatcher;
		OptionMatcher AsCorrelationNamePropMatcher;
		public TSqlUpdateTargetNameMatcher(IMatcher NameTargetPropMatcher, OptionMatcher HintClausePropMatcher, OptionMatcher AsCorrelationNamePropMatcher)
		{
			this.NameTargetPropMatcher = NameTargetPropMatcher;
			this.HintClausePropMatcher = HintClausePropMatcher;
			this.AsCorrelationNamePropMatcher = AsCorrelationNamePropMatcher;
		}
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult res;
			if (compound is TSqlUpdateTargetName)
			{
				TSqlUpdateTargetName typedCompound = (TSqlUpdateTargetName) compound;
				res = new MatchResult(true);
				var oa = this.NameTargetPropMatcher.MatchCompound(typedCompound.NameTarget);
				if(!oa.Success) return oa;
				res = res.Combine(oa);
				// Hint clause: a present value needs a Specified matcher, an absent value needs an
				// unspecified one, and any other pairing fails.
				if(typedCompound.HintClause.HasValue && HintClausePropMatcher.Specified)
					oa = this.HintClausePropMatcher.Matcher.MatchCompound(typedCompound.HintClause.Value);
				else if(!typedCompound.HintClause.HasValue && !this.HintClausePropMatcher.Specified)
					oa = new MatchResult(true);
				else
					oa = MatchResult.Fail;
				if(!oa.Success) return oa;
				res = res.Combine(oa);
				// The same rule applies to the correlation name, so a target with an alias fails
				// against a pattern that leaves the alias unspecified.
				if(typedCompound.AsCorrelationName.HasValue && AsCorrelationNamePropMatcher.Specified)
					oa = this.AsCorrelationNamePropMatcher.Matcher.MatchCompound(typedCompound.AsCorrelationName.Value);
				else if(!typedCompound.AsCorrelationName.HasValue && !this.AsCorrelationNamePropMatcher.Specified)
					oa = new MatchResult(true);
				else
					oa = MatchResult.Fail;
				if(!oa.Success) return oa;
				res = res.Combine(oa);
			}
			else
			{
				res = MatchResult.Fail;
			}
			return res;
		}
		
		/// <summary>
		/// Nested enumeration over NameTarget, then HintClause, then AsCorrelationName. Each
		/// optional property that is absent and unspecified adds exactly one pass-through step.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult res = currBs;

			if (compound is TSqlUpdateTargetName)
			{
				TSqlUpdateTargetName typedCompound = (TSqlUpdateTargetName) compound;


				foreach(var oa in NameTargetPropMatcher.MultiMatchCompound(typedCompound.NameTarget, res, ctxt))
				{
					res = oa;
					IEnumerable<IMatchResult> ProdoaEnu;
					// A mismatch here leaves the NameTarget loop, and nothing further is yielded.
					if(typedCompound.HintClause.HasValue && HintClausePropMatcher.Specified)
						ProdoaEnu = HintClausePropMatcher.Matcher.MultiMatchCompound(typedCompound.HintClause.Value, res, ctxt);
					else if(!typedCompound.HintClause.HasValue && !HintClausePropMatcher.Specified)
						ProdoaEnu = MatchResult.SingleElementSequence(res);
					else
						break;

					foreach(var prod_oa in ProdoaEnu)
					{
						res = prod_oa;
						IEnumerable<IMatchResult> Prodoa_Enu;
						// A mismatch here ends the whole enumeration. Because the condition
						// depends only on the node and the matcher, every iteration would reach
						// the same outcome.
						if(typedCompound.AsCorrelationName.HasValue && AsCorrelationNamePropMatcher.Specified)
							Prodoa_Enu = AsCorrelationNamePropMatcher.Matcher.MultiMatchCompound(typedCompound.AsCorrelationName.Value, res, ctxt);
						else if(!typedCompound.AsCorrelationName.HasValue && !AsCorrelationNamePropMatcher.Specified)
							Prodoa_Enu = MatchResult.SingleElementSequence(res);
						else
							yield break;

						foreach(var prod_oa_Elem in Prodoa_Enu)
						{
							res = prod_oa_Elem;
							yield return res;
						}
					}
				}
				yield break; 
			}
		}
		/// <summary>
		/// The pattern lists NameTarget, HintClause and AsCorrelationName in the order they are
		/// matched.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("TSqlUpdateTargetName _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.NameTarget` :");
			this.NameTargetPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.HintClause` :");
			this.HintClausePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.AsCorrelationName` :");
			this.AsCorrelationNamePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	/// <summary>
	/// Matches a limited table-hint clause by passing its Hints list, starting at index 0, to a
	/// sequence matcher. Whether an empty list matches depends on that sequence matcher.
	/// </summary>
	public class TSqlWithTableHintLimitedClauseMatcher : BaseTypeMatcher
	{
		ISeqMatcher<TSqlTableHintLimited> HintsPropMatcher;
		public TSqlWithTableHintLimitedClauseMatcher(ISeqMatcher<TSqlTableHintLimited> HintsPropMatcher)
		{
			this.HintsPropMatcher = HintsPropMatcher;
		}
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult res;
			if (compound is TSqlWithTableHintLimitedClause)
			{
				TSqlWithTableHintLimitedClause typedCompound = (TSqlWithTableHintLimitedClause) compound;
				res = new MatchResult(true);
				var oa = this.HintsPropMatcher.Match(0, typedCompound.Hints);
				if(!oa.Success) return oa;
				res = res.Combine(oa);
			}
			else
			{
				res = MatchResult.Fail;
			}
			return res;
		}
		
		/// <summary>
		/// Yields each binding the sequence matcher produces for the hint list, each built on
		/// currBs.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult res = currBs;

			if (compound is TSqlWithTableHintLimitedClause)
			{
				TSqlWithTableHintLimitedClause typedCompound = (TSqlWithTableHintLimitedClause) compound;


				foreach(var oa in HintsPropMatcher.MultiMatch(0, typedCompound.Hints, res, ctxt))
				{
					res = oa;
					yield return res;
				}
				yield break; 
			}
		}
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("TSqlWithTableHintLimitedClause _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Hints` :");
			this.HintsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}
	
	/// <summary>
	/// Wraps the matching of a single OptionClause property, so the result is whatever the child
	/// matcher returns on a node of the right type.
	/// </summary>
	public class TSqlUpdateOptionsClauseOptionMatcher : BaseTypeMatcher
	{
		IMatcher OptionClausePropMatcher;
		public TSqlUpdateOptionsClauseOptionMatcher(IMatcher OptionClausePropMatcher)
		{
			this.OptionClausePropMatcher = OptionClausePropMatcher;
		}
		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult res;
			if (compound is TSqlUpdateOptionsClauseOption)
			{
				TSqlUpdateOptionsClauseOption typedCompound = (TSqlUpdateOptionsClauseOption) compound;
				res = new MatchResult(true);
				var oa = this.OptionClausePropMatcher.MatchCompound(typedCompound.OptionClause);
				if(!oa.Success) return oa;
				res = res.Combine(oa);
			}
			else
			{
				res = MatchResult.Fail;
			}
			return res;
		}
		
		/// <summary>
		/// Passes each OptionClause binding straight through; a node of another type yields
		/// nothing.
		/// </summary>
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			IMatchResult res = currBs;

			if (compound is TSqlUpdateOptionsClauseOption)
			{
				TSqlUpdateOptionsClauseOption typedCompound = (TSqlUpdateOptionsClauseOption) compound;


				foreach(var oa in OptionClausePropMatcher.MultiMatchCompound(typedCompound.OptionClause, res, ctxt))
				{
					res = oa;
					yield return res;
				}
				yield break; 
			}
		}
		/// <summary>
		/// Writes the single OptionClause group inside the usual typed wrapper.
		/// </summary>
		public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
		{
			builder.Append("(");
			builder.Append("TSqlUpdateOptionsClauseOption _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.OptionClause` :");
			this.OptionClausePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		}
	}

	public partial class TSqlUpdateOutputClauseOptionMatcher : BaseTypeMatcher
	{
		/// <summary>
		/// Child matcher for the OutputClause property, set once by the constructor.
		/// </summary>
		IMatcher OutputClausePropMatcher;
		public TSqlUpdateOutputClauseOptionMatcher(IMatcher OutputClausePropMatcher)
		{
			this.OutputClausePropMatcher = OutputClausePropMatcher;
		}
	}
  }

  #endregion
}
