/*
 * Builds matcher objects for the Pg* SQL syntax-tree nodes, with one virtual method per node kind,
 * covering constraints, cursors, privileges, prepared statements, expressions, loops, table
 * factors and lock modes. Each method casts the incoming ICompound to its concrete node type,
 * prepares a matcher for every child, and hands them positionally to the matching Factory method.
 * Required children go through PrepareTypeMatcher or PrepareAtomValueMatcher, optional ones
 * through PrepareOptionTypeMatcher, lists through PrepareCompoundSequenceTypeMatcher, and two-way
 * alternatives through PrepareChoiceTypeMatcher. The same ctxt is passed down every nested call,
 * so one context spans the whole recursive preparation of a tree.
 */
#nullable disable
using System;

using Zenletia.Common.AST;

using Zenletia.Common.Tools.Matching;

namespace Miberia.Pg.Sql.Ast.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor {

		/// <summary>
		/// The optional-child pattern used throughout works like this: when HasValue is false the
		/// inner matcher is null and PrepareOptionTypeMatcher receives null, so an absent clause
		/// still fills its argument slot. The leading true goes with children prepared by
		/// PrepareTypeMatcher and false with those prepared by PrepareAtomValueMatcher. Here
		/// ExcludeBody is a required list, while the index method, index parameters and predicate
		/// are optional.
		/// </summary>
		public virtual IMatcher PrepareExcludeConstraintDefinitionMatcher(ICompound xP, IPrepareContext ctxt) {
			// The direct cast throws InvalidCastException if another node type arrives, so each
			// node kind has to be routed to its own Prepare method.
			var xA = (PgExcludeConstraintDefinition)xP;
			// Arguments are positional and C# evaluates them left to right, so children are
			// prepared in the listed order with one shared ctxt; reordering them changes which
			// factory parameter each matcher fills.
			return Factory.CreatePgExcludeConstraintDefinitionMatcher(
				this.PrepareOptionTypeMatcher(true, xA.UsingIndexMethod.HasValue ? this.PrepareTypeMatcher(xA.UsingIndexMethod.Value, ctxt) : null),
				this.PrepareCompoundSequenceTypeMatcher(xA.ExcludeBody, ctxt),
				this.PrepareOptionTypeMatcher(true, xA.IndexParameters.HasValue ? this.PrepareTypeMatcher(xA.IndexParameters.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(true, xA.WherePredicate.HasValue ? this.PrepareTypeMatcher(xA.WherePredicate.Value, ctxt) : null)
			);
		}

		/// <summary>
		/// The parentheses are atom values wrapped as optional children with false, so a constraint
		/// without them still yields a matcher with null in those slots. Unique and ColumnList are
		/// always prepared.
		/// </summary>
		public virtual IMatcher PrepareUniqueConstraintDefinitionMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgUniqueConstraintDefinition)xP;
			return Factory.CreatePgUniqueConstraintDefinitionMatcher(
				this.PrepareTypeMatcher(xA.Unique, ctxt),
				this.PrepareOptionTypeMatcher(false, xA.Lpar.HasValue ? this.PrepareAtomValueMatcher(xA.Lpar.Value, ctxt) : null),
				this.PrepareCompoundSequenceTypeMatcher(xA.ColumnList, ctxt),
				this.PrepareOptionTypeMatcher(true, xA.OverlapsSpecification.HasValue ? this.PrepareTypeMatcher(xA.OverlapsSpecification.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(false, xA.Rpar.HasValue ? this.PrepareAtomValueMatcher(xA.Rpar.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(true, xA.IndexParameter.HasValue ? this.PrepareTypeMatcher(xA.IndexParameter.Value, ctxt) : null)
			);
		}

		/// <summary>
		/// The node has a single required child, IndexMethod, which is prepared and passed on
		/// unchanged.
		/// </summary>
		public virtual IMatcher PrepareUsingIndexMethodMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgUsingIndexMethod)xP;
			return Factory.CreatePgUsingIndexMethodMatcher(
				this.PrepareTypeMatcher(xA.IndexMethod, ctxt)
			);
		}

		/// <summary>
		/// Name is required; WithRoleOption is optional and becomes a null inner matcher when
		/// absent.
		/// </summary>
		public virtual IMatcher PrepareCreateUserMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgCreateUser)xP;
			return Factory.CreatePgCreateUserMatcher(
				this.PrepareTypeMatcher(xA.Name, ctxt),
				this.PrepareOptionTypeMatcher(true, xA.WithRoleOption.HasValue ? this.PrepareTypeMatcher(xA.WithRoleOption.Value, ctxt) : null)
			);
		}

		public virtual IMatcher PrepareWithViewParametersMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgWithViewParameters)xP;
			return Factory.CreatePgWithViewParametersMatcher(
				this.PrepareTypeMatcher(xA.ArgumentList, ctxt)
			);
		}

		/// <summary>
		/// The eight arguments follow the declaration's parts in order: optional DECLARE atom,
		/// required cursor name, optional properties and arguments, optional FOR and IS atoms,
		/// optional query or name, and optional updatability clause. FOR and IS each have their own
		/// slot and are checked independently.
		/// </summary>
		public virtual IMatcher PrepareCursorDeclareMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgCursorDeclare)xP;
			return Factory.CreatePgCursorDeclareMatcher(
				this.PrepareOptionTypeMatcher(false, xA.Declare.HasValue ? this.PrepareAtomValueMatcher(xA.Declare.Value, ctxt) : null),
				this.PrepareTypeMatcher(xA.CursorName, ctxt),
				this.PrepareOptionTypeMatcher(true, xA.CursorProperties.HasValue ? this.PrepareTypeMatcher(xA.CursorProperties.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(true, xA.Arguments.HasValue ? this.PrepareTypeMatcher(xA.Arguments.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(false, xA.For.HasValue ? this.PrepareAtomValueMatcher(xA.For.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(false, xA.Is.HasValue ? this.PrepareAtomValueMatcher(xA.Is.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(true, xA.SetQueryOrName.HasValue ? this.PrepareTypeMatcher(xA.SetQueryOrName.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(true, xA.UpdatabilityClause.HasValue ? this.PrepareTypeMatcher(xA.UpdatabilityClause.Value, ctxt) : null)
			);
		}

		/// <summary>
		/// CursorName and ForQueryOrExecute are required; Scrollability and Using are optional
		/// typed children passed with true.
		/// </summary>
		public virtual IMatcher PrepareCursorOpenMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgCursorOpen)xP;
			return Factory.CreatePgCursorOpenMatcher(
				this.PrepareTypeMatcher(xA.CursorName, ctxt),
				this.PrepareOptionTypeMatcher(true, xA.Scrollability.HasValue ? this.PrepareTypeMatcher(xA.Scrollability.Value, ctxt) : null),
				this.PrepareTypeMatcher(xA.ForQueryOrExecute, ctxt),
				this.PrepareOptionTypeMatcher(true, xA.Using.HasValue ? this.PrepareTypeMatcher(xA.Using.Value, ctxt) : null)
			);
		}

		/// <summary>
		/// Only CursorName is required; the bound value and Using are optional and become null
		/// inner matchers when absent.
		/// </summary>
		public virtual IMatcher PrepareCursorOpenBoundMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgCursorOpenBound)xP;
			return Factory.CreatePgCursorOpenBoundMatcher(
				this.PrepareTypeMatcher(xA.CursorName, ctxt),
				this.PrepareOptionTypeMatcher(true, xA.CursorValue.HasValue ? this.PrepareTypeMatcher(xA.CursorValue.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(true, xA.Using.HasValue ? this.PrepareTypeMatcher(xA.Using.Value, ctxt) : null)
			);
		}

		/// <summary>
		/// PrepareChoiceTypeMatcher receives the Kind as an int plus a matcher for the chosen
		/// branch only. Kind Value1 prepares Value1 and every other Kind prepares Value2, so for
		/// Kind Value2 the call gets (int)ChoiceKind.Value2 and a matcher built from Value2.
		/// </summary>
		public virtual IMatcher PrepareCursorOpenBoundValueMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgCursorOpenBoundValue)xP;
			return Factory.CreatePgCursorOpenBoundValueMatcher(
				this.PrepareChoiceTypeMatcher((int)xA.Expression.Kind, xA.Expression.Kind == ChoiceKind.Value1 ? this.PrepareTypeMatcher(xA.Expression.Value1, ctxt) : this.PrepareTypeMatcher(xA.Expression.Value2, ctxt))
			);
		}

		/// <summary>
		/// Alias is an atom value rather than a compound, so it goes through
		/// PrepareAtomValueMatcher.
		/// </summary>
		public virtual IMatcher PrepareReferenceMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgReference)xP;
			return Factory.CreatePgReferenceMatcher(
				this.PrepareAtomValueMatcher(xA.Alias, ctxt)
			);
		}

		/// <summary>
		/// The action keyword is a required atom; NameList is an optional typed child.
		/// </summary>
		public virtual IMatcher PrepareActionValueMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgActionValue)xP;
			return Factory.CreatePgActionValueMatcher(
				this.PrepareAtomValueMatcher(xA.ActionKeyword, ctxt),
				this.PrepareOptionTypeMatcher(true, xA.NameList.HasValue ? this.PrepareTypeMatcher(xA.NameList.Value, ctxt) : null)
			);
		}

		/// <summary>
		/// The Privileges keyword atom is optional and passed with false; NameList is required.
		/// </summary>
		public virtual IMatcher PrepareAllPrivilegesMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgAllPrivileges)xP;
			return Factory.CreatePgAllPrivilegesMatcher(
				this.PrepareOptionTypeMatcher(false, xA.Privileges.HasValue ? this.PrepareAtomValueMatcher(xA.Privileges.Value, ctxt) : null),
				this.PrepareTypeMatcher(xA.NameList, ctxt)
			);
		}

		public virtual IMatcher PrepareAllSchemaPrivilegesObjectMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgAllSchemaPrivilegesObject)xP;
			return Factory.CreatePgAllSchemaPrivilegesObjectMatcher(
				this.PrepareAtomValueMatcher(xA.Object, ctxt)
			);
		}

		/// <summary>
		/// No child matchers are passed here, so the factory call takes no arguments; the cast
		/// still checks the node type first. Several keyword-only nodes below follow the same
		/// shape.
		/// </summary>
		public virtual IMatcher PrepareAlterSystemPrivilegeMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgAlterSystemPrivilege)xP;
			return Factory.CreatePgAlterSystemPrivilegeMatcher(
			);
		}

		public virtual IMatcher PrepareForeignDataWrapperPrivilegesMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgForeignDataWrapperPrivileges)xP;
			return Factory.CreatePgForeignDataWrapperPrivilegesMatcher(
			);
		}

		public virtual IMatcher PrepareForeignServerPrivilegesMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgForeignServerPrivileges)xP;
			return Factory.CreatePgForeignServerPrivilegesMatcher(
			);
		}

		/// <summary>
		/// The node has one required child, RoleSpecification, prepared as a typed matcher.
		/// </summary>
		public virtual IMatcher PrepareGrantedByBodyMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgGrantedByBody)xP;
			return Factory.CreatePgGrantedByBodyMatcher(
				this.PrepareTypeMatcher(xA.RoleSpecification, ctxt)
			);
		}

		public virtual IMatcher PrepareGroupRoleNameMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgGroupRoleName)xP;
			return Factory.CreatePgGroupRoleNameMatcher(
				this.PrepareTypeMatcher(xA.RoleName, ctxt)
			);
		}

		public virtual IMatcher PrepareLargeObjectPrivilegesMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgLargeObjectPrivileges)xP;
			return Factory.CreatePgLargeObjectPrivilegesMatcher(
			);
		}

		/// <summary>
		/// Unlike the wrapper above, this node's RoleSpecification child is an atom value and goes
		/// through PrepareAtomValueMatcher.
		/// </summary>
		public virtual IMatcher PrepareRoleSpecificationMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgRoleSpecification)xP;
			return Factory.CreatePgRoleSpecificationMatcher(
				this.PrepareAtomValueMatcher(xA.RoleSpecification, ctxt)
			);
		}

		public virtual IMatcher PrepareWithAdminOptionMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgWithAdminOption)xP;
			return Factory.CreatePgWithAdminOptionMatcher(
			);
		}

		/// <summary>
		/// All three children are optional: the Prepare and All keyword atoms use false, and Name
		/// uses true. Absent children reach the factory as option matchers over null.
		/// </summary>
		public virtual IMatcher PrepareDeallocatePreparedMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgDeallocatePrepared)xP;
			return Factory.CreatePgDeallocatePreparedMatcher(
				this.PrepareOptionTypeMatcher(false, xA.Prepare.HasValue ? this.PrepareAtomValueMatcher(xA.Prepare.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(true, xA.Name.HasValue ? this.PrepareTypeMatcher(xA.Name.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(false, xA.All.HasValue ? this.PrepareAtomValueMatcher(xA.All.Value, ctxt) : null)
			);
		}

		/// <summary>
		/// StatementName and Statement are required and surround four optional children; the From
		/// and Aas keyword atoms use false, the statement variable and data types use true.
		/// </summary>
		public virtual IMatcher PreparePrepareStatementMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgPrepareStatement)xP;
			return Factory.CreatePgPrepareStatementMatcher(
				this.PrepareTypeMatcher(xA.StatementName, ctxt),
				this.PrepareOptionTypeMatcher(false, xA.From.HasValue ? this.PrepareAtomValueMatcher(xA.From.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(true, xA.StatementVariable.HasValue ? this.PrepareTypeMatcher(xA.StatementVariable.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(true, xA.DataTypes.HasValue ? this.PrepareTypeMatcher(xA.DataTypes.Value, ctxt) : null),
				this.PrepareOptionTypeMatcher(false, xA.Aas.HasValue ? this.PrepareAtomValueMatcher(xA.Aas.Value, ctxt) : null),
				this.PrepareTypeMatcher(xA.Statement, ctxt)
			);
		}

		/// <summary>
		/// Type is an atom value while Expr is a compound, so they go through different preparation
		/// methods.
		/// </summary>
		public virtual IMatcher PrepareFunctionCastMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgFunctionCast)xP;
			return Factory.CreatePgFunctionCastMatcher(
				this.PrepareAtomValueMatcher(xA.Type, ctxt),
				this.PrepareTypeMatcher(xA.Expr, ctxt)
			);
		}

		/// <summary>
		/// The optional Not atom lets one matcher shape cover both the negated and plain forms;
		/// Expression is required.
		/// </summary>
		public virtual IMatcher PrepareIsDistinctFromMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgIsDistinctFrom)xP;
			return Factory.CreatePgIsDistinctFromMatcher(
				this.PrepareOptionTypeMatcher(false, xA.Not.HasValue ? this.PrepareAtomValueMatcher(xA.Not.Value, ctxt) : null),
				this.PrepareTypeMatcher(xA.Expression, ctxt)
			);
		}

		/// <summary>
		/// Both bounds are required children, prepared lower first and then upper, matching the
		/// factory's parameter order.
		/// </summary>
		public virtual IMatcher PrepareLowerUpperSubscriptMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgLowerUpperSubscript)xP;
			return Factory.CreatePgLowerUpperSubscriptMatcher(
				this.PrepareTypeMatcher(xA.LowerSubcript, ctxt),
				this.PrepareTypeMatcher(xA.UpperSubcript, ctxt)
			);
		}

		public virtual IMatcher PrepareVariadicFunctionExprMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgVariadicFunctionExpr)xP;
			return Factory.CreatePgVariadicFunctionExprMatcher(
				this.PrepareTypeMatcher(xA.Array, ctxt)
			);
		}

		/// <summary>
		/// Target, Expression and Loop are required; FirstLabel and SliceClause are optional and
		/// become null inner matchers when absent.
		/// </summary>
		public virtual IMatcher PrepareForeachMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgForeach)xP;
			return Factory.CreatePgForeachMatcher(
				this.PrepareOptionTypeMatcher(true, xA.FirstLabel.HasValue ? this.PrepareTypeMatcher(xA.FirstLabel.Value, ctxt) : null),
				this.PrepareTypeMatcher(xA.Target, ctxt),
				this.PrepareOptionTypeMatcher(true, xA.SliceClause.HasValue ? this.PrepareTypeMatcher(xA.SliceClause.Value, ctxt) : null),
				this.PrepareTypeMatcher(xA.Expression, ctxt),
				this.PrepareTypeMatcher(xA.Loop, ctxt)
			);
		}

		public virtual IMatcher PrepareSliceClauseMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgSliceClause)xP;
			return Factory.CreatePgSliceClauseMatcher(
				this.PrepareTypeMatcher(xA.Number, ctxt)
			);
		}

		/// <summary>
		/// Only and Multiply are optional keyword atoms passed with false. Options is prepared as a
		/// sequence rather than as an option, so it has no null case here.
		/// </summary>
		public virtual IMatcher PrepareTableOrQueryFactorMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgTableOrQueryFactor)xP;
			return Factory.CreatePgTableOrQueryFactorMatcher(
				this.PrepareOptionTypeMatcher(false, xA.Only.HasValue ? this.PrepareAtomValueMatcher(xA.Only.Value, ctxt) : null),
				this.PrepareTypeMatcher(xA.TableOrQuery, ctxt),
				this.PrepareOptionTypeMatcher(false, xA.Multiply.HasValue ? this.PrepareAtomValueMatcher(xA.Multiply.Value, ctxt) : null),
				this.PrepareCompoundSequenceTypeMatcher(xA.Options, ctxt)
			);
		}

		/// <summary>
		/// The only child, ColumnList, is optional; when it is absent the factory receives an
		/// option matcher over null.
		/// </summary>
		public virtual IMatcher PrepareInsertValuesDefaultValuesMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgInsertValuesDefaultValues)xP;
			return Factory.CreatePgInsertValuesDefaultValuesMatcher(
				this.PrepareOptionTypeMatcher(true, xA.ColumnList.HasValue ? this.PrepareTypeMatcher(xA.ColumnList.Value, ctxt) : null)
			);
		}

		/// <summary>
		/// This lock-mode node and the five after it carry no children: each casts to its own type
		/// and calls a factory method that takes no arguments.
		/// </summary>
		public virtual IMatcher PrepareAccessExclusiveMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgAccessExclusive)xP;
			return Factory.CreatePgAccessExclusiveMatcher(
			);
		}

		public virtual IMatcher PrepareAccessShareMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgAccessShare)xP;
			return Factory.CreatePgAccessShareMatcher(
			);
		}

		public virtual IMatcher PrepareExclusiveMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgExclusive)xP;
			return Factory.CreatePgExclusiveMatcher(
			);
		}

		public virtual IMatcher PrepareRowExclusiveMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgRowExclusive)xP;
			return Factory.CreatePgRowExclusiveMatcher(
			);
		}

		public virtual IMatcher PrepareRowShareMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgRowShare)xP;
			return Factory.CreatePgRowShareMatcher(
			);
		}

		public virtual IMatcher PrepareShareMatcher(ICompound xP, IPrepareContext ctxt) {
			var xA = (PgShare)xP;
			return Factory.CreatePgShareMatcher(
			);
		}
	}
	#nullable disable
}
