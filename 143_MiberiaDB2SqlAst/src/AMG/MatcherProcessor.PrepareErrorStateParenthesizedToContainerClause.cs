/*
 * Turns DB2 SQL syntax-tree nodes into matcher objects, with one virtual method per node kind that
 * takes the node as a general ICompound plus a shared prepare context. Each method casts the node
 * to its concrete DB2 type, prepares a matcher for each child in field order, and passes those
 * matchers to the matching Create method on Factory. Compound children go through
 * PrepareTypeMatcher, atom children through PrepareAtomValueMatcher and lists through
 * PrepareCompoundSequenceTypeMatcher. Optional children are wrapped by PrepareOptionTypeMatcher,
 * so the resulting matcher tree mirrors the node tree. The same ctxt is handed to every child
 * call, and C# evaluates arguments left to right, so children are prepared in the order they
 * appear in each call.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Allows to define the way each element is prepared to be matched
    /// </summary>
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
		/// <summary>
		/// Builds a four-slot matcher: two optional atom parts read from SqlState and Value, then
		/// StateCode and Expr as required compound children. When an optional part has no value,
		/// null goes into PrepareOptionTypeMatcher instead of the slot being dropped, so the
		/// factory gets four arguments in fixed positions either way. The cast to
		/// Db2ErrorStateWithParenthesizedCondition throws InvalidCastException if another node kind
		/// is routed here.
		/// </summary>
		public virtual IMatcher PrepareErrorStateWithParenthesizedConditionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			return this.Factory.CreateDb2ErrorStateWithParenthesizedConditionMatcher(this.PrepareOptionTypeMatcher(false, ((Db2ErrorStateWithParenthesizedCondition)xP).SqlState.HasValue ? this.PrepareAtomValueMatcher((Atom)((Db2ErrorStateWithParenthesizedCondition)xP).SqlState.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, ((Db2ErrorStateWithParenthesizedCondition)xP).Value.HasValue ? this.PrepareAtomValueMatcher((Atom)((Db2ErrorStateWithParenthesizedCondition)xP).Value.Value, ctxt) : null), this.PrepareTypeMatcher((ICompound)((Db2ErrorStateWithParenthesizedCondition)xP).StateCode, ctxt), this.PrepareTypeMatcher((ICompound)((Db2ErrorStateWithParenthesizedCondition)xP).Expr, ctxt));
		}

		public virtual IMatcher PrepareSpecificConditionNameMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// ConditionName is the only child and is required.
			return this.Factory.CreateDb2SpecificConditionNameMatcher(this.PrepareTypeMatcher((ICompound)((Db2SpecificConditionName)xP).ConditionName, ctxt));
		}

		public virtual IMatcher PrepareSpecificConditionSqlStateMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// SqlStateBody is handed whole to the sequence helper rather than being prepared
			// element by element here.
			return this.Factory.CreateDb2SpecificConditionSqlStateMatcher(this.PrepareCompoundSequenceTypeMatcher(((Db2SpecificConditionSqlState)xP).SqlStateBody, ctxt));
		}

		/// <summary>
		/// In every method of this class, the flag passed to PrepareOptionTypeMatcher follows the
		/// child's kind. It is true where the optional child is a compound prepared by
		/// PrepareTypeMatcher, and false where it is an atom prepared by PrepareAtomValueMatcher.
		/// Keep that pairing when adding optional fields. Here ColumnList and IncludeColumns are
		/// optional compounds and Values is required.
		/// </summary>
		public virtual IMatcher PrepareInsertIntoValuesMatcher(ICompound xP, IPrepareContext ctxt)
		{
			return this.Factory.CreateDb2InsertIntoValuesMatcher(this.PrepareOptionTypeMatcher(true, ((Db2InsertIntoValues)xP).ColumnList.HasValue ? this.PrepareTypeMatcher((ICompound)((Db2InsertIntoValues)xP).ColumnList.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, ((Db2InsertIntoValues)xP).IncludeColumns.HasValue ? this.PrepareTypeMatcher((ICompound)((Db2InsertIntoValues)xP).IncludeColumns.Value, ctxt) : null), this.PrepareTypeMatcher((ICompound)((Db2InsertIntoValues)xP).Values, ctxt));
		}

		public virtual IMatcher PrepareInsertionQueryTargetMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// Query is the single required child.
			return this.Factory.CreateDb2InsertionQueryTargetMatcher(this.PrepareTypeMatcher((ICompound)((Db2InsertionQueryTarget)xP).Query, ctxt));
		}

		public virtual IMatcher PrepareInsertStatementMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// Factory argument order is InsertStart, Body, then the optional IsolationClause,
			// matching the node's field order.
			return this.Factory.CreateDb2InsertStatementMatcher(this.PrepareTypeMatcher((ICompound)((Db2InsertStatement)xP).InsertStart, ctxt), this.PrepareTypeMatcher((ICompound)((Db2InsertStatement)xP).Body, ctxt), this.PrepareOptionTypeMatcher(true, ((Db2InsertStatement)xP).IsolationClause.HasValue ? this.PrepareTypeMatcher((ICompound)((Db2InsertStatement)xP).IsolationClause.Value, ctxt) : null));
		}

		/// <summary>
		/// Required Left, optional atom Alias, required Right, in that order both on the node and
		/// in the factory call. For a node with Left a, no Alias and Right b, the factory receives
		/// (matcher(a), option(false, null), matcher(b)).
		/// </summary>
		public virtual IMatcher PrepareDiffBMatcher(ICompound xP, IPrepareContext ctxt)
		{
			return this.Factory.CreateDb2DiffBMatcher(this.PrepareTypeMatcher((ICompound)((Db2DiffB)xP).Left, ctxt), this.PrepareOptionTypeMatcher(false, ((Db2DiffB)xP).Alias.HasValue ? this.PrepareAtomValueMatcher((Atom)((Db2DiffB)xP).Alias.Value, ctxt) : null), this.PrepareTypeMatcher((ICompound)((Db2DiffB)xP).Right, ctxt));
		}

		/// <summary>
		/// Like PrepareDiffBMatcher and the three LtEq and GtEq methods around it, this repeats the
		/// Left, Alias, Right pattern. A change to that pattern has to be repeated in all five to
		/// keep them consistent.
		/// </summary>
		public virtual IMatcher PrepareGtEqBMatcher(ICompound xP, IPrepareContext ctxt)
		{
			return this.Factory.CreateDb2GtEqBMatcher(this.PrepareTypeMatcher((ICompound)((Db2GtEqB)xP).Left, ctxt), this.PrepareOptionTypeMatcher(false, ((Db2GtEqB)xP).Alias.HasValue ? this.PrepareAtomValueMatcher((Atom)((Db2GtEqB)xP).Alias.Value, ctxt) : null), this.PrepareTypeMatcher((ICompound)((Db2GtEqB)xP).Right, ctxt));
		}

		public virtual IMatcher PrepareGtEqCMatcher(ICompound xP, IPrepareContext ctxt)
		{
			return this.Factory.CreateDb2GtEqCMatcher(this.PrepareTypeMatcher((ICompound)((Db2GtEqC)xP).Left, ctxt), this.PrepareOptionTypeMatcher(false, ((Db2GtEqC)xP).Alias.HasValue ? this.PrepareAtomValueMatcher((Atom)((Db2GtEqC)xP).Alias.Value, ctxt) : null), this.PrepareTypeMatcher((ICompound)((Db2GtEqC)xP).Right, ctxt));
		}

		public virtual IMatcher PrepareLtEqBMatcher(ICompound xP, IPrepareContext ctxt)
		{
			return this.Factory.CreateDb2LtEqBMatcher(this.PrepareTypeMatcher((ICompound)((Db2LtEqB)xP).Left, ctxt), this.PrepareOptionTypeMatcher(false, ((Db2LtEqB)xP).Alias.HasValue ? this.PrepareAtomValueMatcher((Atom)((Db2LtEqB)xP).Alias.Value, ctxt) : null), this.PrepareTypeMatcher((ICompound)((Db2LtEqB)xP).Right, ctxt));
		}

		public virtual IMatcher PrepareLtEqCMatcher(ICompound xP, IPrepareContext ctxt)
		{
			return this.Factory.CreateDb2LtEqCMatcher(this.PrepareTypeMatcher((ICompound)((Db2LtEqC)xP).Left, ctxt), this.PrepareOptionTypeMatcher(false, ((Db2LtEqC)xP).Alias.HasValue ? this.PrepareAtomValueMatcher((Atom)((Db2LtEqC)xP).Alias.Value, ctxt) : null), this.PrepareTypeMatcher((ICompound)((Db2LtEqC)xP).Right, ctxt));
		}

		public virtual IMatcher PreparePrepareInputClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// Into is the single required compound child.
			return this.Factory.CreateDb2PrepareInputClauseMatcher(this.PrepareTypeMatcher((ICompound)((Db2PrepareInputClause)xP).Into, ctxt));
		}

		public virtual IMatcher PreparePrepareOutputClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// The optional atom Output comes before the required Into in the factory call.
			return this.Factory.CreateDb2PrepareOutputClauseMatcher(this.PrepareOptionTypeMatcher(false, ((Db2PrepareOutputClause)xP).Output.HasValue ? this.PrepareAtomValueMatcher((Atom)((Db2PrepareOutputClause)xP).Output.Value, ctxt) : null), this.PrepareTypeMatcher((ICompound)((Db2PrepareOutputClause)xP).Into, ctxt));
		}

		public virtual IMatcher PreparePrepareStatementMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// Fills five slots: the required StatementName, then optional Output, Input, From and
			// StatementVariable. From is the only atom among the optional slots, so it alone is
			// wrapped with false.
			return (IMatcher)this.Factory.CreateDb2PrepareStatementMatcher((IMatcher)this.PrepareTypeMatcher((ICompound)((Db2PrepareStatement)xP).StatementName, ctxt), this.PrepareOptionTypeMatcher(true, (IMatcher)(((Db2PrepareStatement)xP).Output.HasValue ? this.PrepareTypeMatcher((ICompound)((Db2PrepareStatement)xP).Output.Value, ctxt) : null)), this.PrepareOptionTypeMatcher(true, (IMatcher)(((Db2PrepareStatement)xP).Input.HasValue ? this.PrepareTypeMatcher((ICompound)((Db2PrepareStatement)xP).Input.Value, ctxt) : null)), this.PrepareOptionTypeMatcher(false, (IMatcher)(((Db2PrepareStatement)xP).From.HasValue ? this.PrepareAtomValueMatcher((Atom)((Db2PrepareStatement)xP).From.Value, ctxt) : null)), this.PrepareOptionTypeMatcher(true, (IMatcher)(((Db2PrepareStatement)xP).StatementVariable.HasValue ? this.PrepareTypeMatcher((ICompound)((Db2PrepareStatement)xP).StatementVariable.Value, ctxt) : null)));
		}

		/// <summary>
		/// Db2Autonomus supplies no children, so the factory is called without arguments. The cast
		/// still throws if a node of another type arrives.
		/// </summary>
		public virtual IMatcher PrepareAutonomusMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var parameterInfo = (Db2Autonomus)xP;
			return (IMatcher)this.Factory.CreateDb2AutonomusMatcher();
		}

		public virtual IMatcher PrepareCommitOnReturnMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// YesOrNo is a required atom, so no option wrapper is used.
			return (IMatcher)this.Factory.CreateDb2CommitOnReturnMatcher((IMatcher)this.PrepareAtomValueMatcher((Atom)((Db2CommitOnReturn)xP).YesOrNo, ctxt));
		}

		public virtual IMatcher PrepareDataFilterMatcher(ICompound xP, IPrepareContext ctxt)
		{
			return (IMatcher)this.Factory.CreateDb2DataFilterMatcher((IMatcher)this.PrepareTypeMatcher((ICompound)((Db2DataFilter)xP).Expr, ctxt));
		}

		public virtual IMatcher PrepareDispatchClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			return (IMatcher)this.Factory.CreateDb2DispatchClauseMatcher((IMatcher)this.PrepareTypeMatcher((ICompound)((Db2DispatchClause)xP).DispatchClause, ctxt));
		}

		public virtual IMatcher PrepareExploitationRuleMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// Three required compound children, passed in the order ParameterName,
			// SearchMethodName, ParameterNames.
			return (IMatcher)this.Factory.CreateDb2ExploitationRuleMatcher((IMatcher)this.PrepareTypeMatcher((ICompound)((Db2ExploitationRule)xP).ParameterName, ctxt), (IMatcher)this.PrepareTypeMatcher((ICompound)((Db2ExploitationRule)xP).SearchMethodName, ctxt), (IMatcher)this.PrepareTypeMatcher((ICompound)((Db2ExploitationRule)xP).ParameterNames, ctxt));
		}

		public virtual IMatcher PrepareExpressionAsMatcher(ICompound xP, IPrepareContext ctxt)
		{
			return (IMatcher)this.Factory.CreateDb2ExpressionAsMatcher((IMatcher)this.PrepareTypeMatcher((ICompound)((Db2ExpressionAs)xP).ExpressionName, ctxt));
		}

		public virtual IMatcher PrepareExternalActionMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// The single optional atom No is always wrapped, so the factory receives one argument
			// whether No is present or not.
			return (IMatcher)this.Factory.CreateDb2ExternalActionMatcher(this.PrepareOptionTypeMatcher(false, (IMatcher)(((Db2ExternalAction)xP).No.HasValue ? this.PrepareAtomValueMatcher((Atom)((Db2ExternalAction)xP).No.Value, ctxt) : null)));
		}

		public virtual IMatcher PrepareIndexExploitationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// Mixes all three child forms: the optional atom EXACT, the required compound
			// ExtensionName and the ExploitationRule list.
			return (IMatcher)this.Factory.CreateDb2IndexExploitationMatcher(this.PrepareOptionTypeMatcher(false, (IMatcher)(((Db2IndexExploitation)xP).EXACT.HasValue ? this.PrepareAtomValueMatcher((Atom)((Db2IndexExploitation)xP).EXACT.Value, ctxt) : null)), (IMatcher)this.PrepareTypeMatcher((ICompound)((Db2IndexExploitation)xP).ExtensionName, ctxt), this.PrepareCompoundSequenceTypeMatcher(((Db2IndexExploitation)xP).ExploitationRule, ctxt));
		}

		public virtual IMatcher PrepareInheritIsolationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// WithWithout is a required atom.
			return (IMatcher)this.Factory.CreateDb2InheritIsolationMatcher((IMatcher)this.PrepareAtomValueMatcher((Atom)((Db2InheritIsolation)xP).WithWithout, ctxt));
		}

		/// <summary>
		/// Like PrepareAutonomusMatcher, the node supplies no children; only the cast depends on
		/// xP.
		/// </summary>
		public virtual IMatcher PrepareInheritSpecialMatcher(ICompound xP, IPrepareContext ctxt)
		{
			var parameterInfo = (Db2InheritSpecial)xP;
			return this.Factory.CreateDb2InheritSpecialMatcher();
		}

		public virtual IMatcher PrepareNullCallMatcher(ICompound xP, IPrepareContext ctxt)
		{
			return this.Factory.CreateDb2NullCallMatcher(this.PrepareOptionTypeMatcher(false, ((Db2NullCall)xP).Not.HasValue ? this.PrepareAtomValueMatcher((Atom)((Db2NullCall)xP).Not.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareParallelClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			return this.Factory.CreateDb2ParallelClauseMatcher(this.PrepareAtomValueMatcher((Atom)((Db2ParallelClause)xP).AllowDisallow, ctxt));
		}

		public virtual IMatcher PrepareParameterCcsidMatcher(ICompound xP, IPrepareContext ctxt)
		{
			return this.Factory.CreateDb2ParameterCcsidMatcher(this.PrepareTypeMatcher((ICompound)((Db2ParameterCcsid)xP).Ccsid, ctxt));
		}

		/// <summary>
		/// ComparisonExpressions is a two-way choice. Its Kind is passed as an int, and only the
		/// alternative that Kind selects is prepared. Kind 1 prepares Value1, while any other
		/// value, for example 2, prepares Value2, so the unselected alternative is never read. The
		/// DataFilterOptions list follows as the last argument.
		/// </summary>
		public virtual IMatcher PreparePredicateSpecificationMatcher(ICompound xP, IPrepareContext ctxt)
		{
			return (IMatcher)this.Factory.CreateDb2PredicateSpecificationMatcher((IMatcher)this.PrepareAtomValueMatcher((Atom)((Db2PredicateSpecification)xP).ComparisonOperator, ctxt), this.PrepareChoiceTypeMatcher((int)((Db2PredicateSpecification)xP).ComparisonExpressions.Kind, (IMatcher)(((Db2PredicateSpecification)xP).ComparisonExpressions.Kind == 1 ? this.PrepareTypeMatcher((ICompound)((Db2PredicateSpecification)xP).ComparisonExpressions.Value1, ctxt) : this.PrepareTypeMatcher((ICompound)((Db2PredicateSpecification)xP).ComparisonExpressions.Value2, ctxt))), this.PrepareCompoundSequenceTypeMatcher(((Db2PredicateSpecification)xP).DataFilterOptions, ctxt));
		}

		public virtual IMatcher PrepareSecuredClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			return (IMatcher)this.Factory.CreateDb2SecuredClauseMatcher(this.PrepareOptionTypeMatcher(false, (IMatcher)(((Db2SecuredClause)xP).Not.HasValue ? this.PrepareAtomValueMatcher((Atom)((Db2SecuredClause)xP).Not.Value, ctxt) : null)));
		}

		public virtual IMatcher PrepareIsolationClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// The required WithIsolationLevel comes first, then the optional compound
			// RequestClause.
			return (IMatcher)this.Factory.CreateDb2IsolationClauseMatcher((IMatcher)this.PrepareTypeMatcher((ICompound)((Db2IsolationClause)xP).WithIsolationLevel, ctxt), this.PrepareOptionTypeMatcher(true, (IMatcher)(((Db2IsolationClause)xP).RequestClause.HasValue ? this.PrepareTypeMatcher((ICompound)((Db2IsolationClause)xP).RequestClause.Value, ctxt) : null)));
		}

		public virtual IMatcher PrepareOptimizeClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// RowCount is prepared as a compound and RowRows as an atom, in that order.
			return (IMatcher)this.Factory.CreateDb2OptimizeClauseMatcher((IMatcher)this.PrepareTypeMatcher((ICompound)((Db2OptimizeClause)xP).RowCount, ctxt), (IMatcher)this.PrepareAtomValueMatcher((Atom)((Db2OptimizeClause)xP).RowRows, ctxt));
		}

		public virtual IMatcher PrepareReadOnlyClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			return (IMatcher)this.Factory.CreateDb2ReadOnlyClauseMatcher((IMatcher)this.PrepareAtomValueMatcher((Atom)((Db2ReadOnlyClause)xP).ReadFecth, ctxt));
		}

		/// <summary>
		/// Lpar, SelectBody and Rpar are read through Db2Select, while OrderBy, ResultOffset and
		/// FetchFirstClause are read through SqlSetQuery, so xP must be castable to both types.
		/// Factory arguments run: optional Lpar, body, the three optional compound clauses, then
		/// optional Rpar. A select with no parentheses still fills the first and last slots with
		/// option(false, null).
		/// </summary>
		public virtual IMatcher PrepareSelectMatcher(ICompound xP, IPrepareContext ctxt)
		{
			return this.Factory.CreateDb2SelectMatcher(this.PrepareOptionTypeMatcher(false, ((Db2Select)xP).Lpar.HasValue ? this.PrepareAtomValueMatcher((Atom)((Db2Select)xP).Lpar.Value, ctxt) : null), this.PrepareTypeMatcher((ICompound)((Db2Select)xP).SelectBody, ctxt), this.PrepareOptionTypeMatcher(true, ((SqlSetQuery)xP).OrderBy.HasValue ? this.PrepareTypeMatcher((ICompound)((SqlSetQuery)xP).OrderBy.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, ((SqlSetQuery)xP).ResultOffset.HasValue ? this.PrepareTypeMatcher((ICompound)((SqlSetQuery)xP).ResultOffset.Value, ctxt) : null), this.PrepareOptionTypeMatcher(true, ((SqlSetQuery)xP).FetchFirstClause.HasValue ? this.PrepareTypeMatcher((ICompound)((SqlSetQuery)xP).FetchFirstClause.Value, ctxt) : null), this.PrepareOptionTypeMatcher(false, ((Db2Select)xP).Rpar.HasValue ? this.PrepareAtomValueMatcher((Atom)((Db2Select)xP).Rpar.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareUpdateClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// The optional atom Of comes before the Columns list.
			return this.Factory.CreateDb2UpdateClauseMatcher(this.PrepareOptionTypeMatcher(false, ((Db2UpdateClause)xP).Of.HasValue ? this.PrepareAtomValueMatcher((Atom)((Db2UpdateClause)xP).Of.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher(((Db2UpdateClause)xP).Columns, ctxt));
		}

		public virtual IMatcher PrepareValuesClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// The ValuesRow list comes first, then the optional compound IntoClause.
			return this.Factory.CreateDb2ValuesClauseMatcher(this.PrepareCompoundSequenceTypeMatcher(((Db2ValuesClause)xP).ValuesRow, ctxt), this.PrepareOptionTypeMatcher(true, ((Db2ValuesClause)xP).IntoClause.HasValue ? this.PrepareTypeMatcher((ICompound)((Db2ValuesClause)xP).IntoClause.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareValuesRowMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// Uses the same bracket pattern as PrepareSelectMatcher. The optional atoms Lpar and
			// Rpar surround the Exprs list, and each keeps its slot when absent.
			return this.Factory.CreateDb2ValuesRowMatcher(this.PrepareOptionTypeMatcher(false, ((Db2ValuesRow)xP).Lpar.HasValue ? this.PrepareAtomValueMatcher((Atom)((Db2ValuesRow)xP).Lpar.Value, ctxt) : null), this.PrepareCompoundSequenceTypeMatcher(((Db2ValuesRow)xP).Exprs, ctxt), this.PrepareOptionTypeMatcher(false, ((Db2ValuesRow)xP).Rpar.HasValue ? this.PrepareAtomValueMatcher((Atom)((Db2ValuesRow)xP).Rpar.Value, ctxt) : null));
		}

		public virtual IMatcher PrepareSetVariableMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// Elements is a list and is handed whole to the sequence helper.
			return this.Factory.CreateDb2SetVariableMatcher(this.PrepareCompoundSequenceTypeMatcher(((Db2SetVariable)xP).Elements, ctxt));
		}

		public virtual IMatcher PrepareSetVariableElementMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// Both sides are required compounds, prepared left side first.
			return this.Factory.CreateDb2SetVariableElementMatcher(this.PrepareTypeMatcher((ICompound)((Db2SetVariableElement)xP).LeftValue, ctxt), this.PrepareTypeMatcher((ICompound)((Db2SetVariableElement)xP).RightValue, ctxt));
		}

		public virtual IMatcher PrepareAutoresizeMatcher(ICompound xP, IPrepareContext ctxt)
		{
			return this.Factory.CreateDb2AutoresizeMatcher(this.PrepareAtomValueMatcher((Atom)((Db2Autoresize)xP).Keyword, ctxt));
		}

		public virtual IMatcher PrepareBufferPoolMatcher(ICompound xP, IPrepareContext ctxt)
		{
			return this.Factory.CreateDb2BufferPoolMatcher(this.PrepareTypeMatcher((ICompound)((Db2BufferPool)xP).BufferPoolName, ctxt));
		}

		public virtual IMatcher PrepareContainerClauseMatcher(ICompound xP, IPrepareContext ctxt)
		{
			// Containers is a list, prepared through the sequence helper like the other
			// list-valued fields above.
			return this.Factory.CreateDb2ContainerClauseMatcher(this.PrepareCompoundSequenceTypeMatcher(((Db2ContainerClause)xP).Containers, ctxt));
		}
	}
}
