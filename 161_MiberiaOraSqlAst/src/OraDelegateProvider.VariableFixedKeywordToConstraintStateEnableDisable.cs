/*
 * Gives the Oracle SQL delegate provider default handlers for a set of keyword, constraint,
 * constraint-state and audit-comment nodes, with one method per node type and visitor request
 * kind. Each handler carries a DelegateRequest attribute that pairs a number with a VisitorRequest
 * value, and every method sharing a number takes the same node type. Every body only passes the
 * same node and context on to the handler of the same request kind for a more general category:
 * Keyword, Compound, Constraint, ColumnInlineRefConstraint, OutOfLineRefConstraint or
 * ConstraintStateItem. A derived provider overrides single methods to act on one node type in one
 * phase, while the rest keep falling back to the general handler.
 */
namespace Miberia.Ora.Sql.Ast {
    using System;
    using Zenletia.Common.Text;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using static Zenletia.Common.Tools.DelegateProviderBase;
    using Miberia.AnsiSql.AST;

	/// <summary>
	/// Represents the base class for Any Object Type Delegate Providers.
    /// A Delegate Provider is an Implementation of a API-Directed Method-Call
    /// Visitor Pattern for a Visitor and an AST Object Model.
	/// </summary>
	///
	/// <remarks>
	/// The derived class should implement the virtual methods that reveals the needed
	/// translation actions.
	/// This Class was generated for Any Object Type and a Context-Sensitive Visitor Type.
	/// </remarks>
	public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext> {
        /// <summary>
        /// ExitNode handler for OraValuesIndicesPairsKeyword. Like every keyword handler here it
        /// holds no state of its own, so whatever it does comes from ExitNodeKeyword or from an
        /// override in a derived provider.
        /// </summary>
        [DelegateRequest(1320, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeValuesIndicesPairsKeyword(OraValuesIndicesPairsKeyword node, TContext ctx) {
			// Passing the node on unchanged lets the Keyword-level ExitNode logic treat this node
			// as a plain keyword. An override that skips this call removes that shared behaviour
			// for this node type only.
			this.ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// The five OraVariableFixedKeyword handlers share the attribute number 1321 and differ
		/// only in their VisitorRequest value. Each phase can therefore be overridden on its own
		/// without touching the other four.
		/// </summary>
		[DelegateRequest(1321, VisitorRequest.Visit)]
		protected virtual void VisitVariableFixedKeyword(OraVariableFixedKeyword node, TContext ctx) {
			// VisitKeyword receives the node as a keyword, and it is the one place where the
			// default Visit behaviour is shared by all five keyword node types in this group of
			// handlers.
			this.VisitKeyword(node, ctx);
		}

		/// <summary>
		/// BeforeChildren and AfterChildren are requests separate from EnterNode and ExitNode. Each
		/// is routed to its own Keyword counterpart and never to a handler for a different phase.
		/// </summary>
		[DelegateRequest(1321, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenVariableFixedKeyword(OraVariableFixedKeyword node, TContext ctx) {
			this.BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1321, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenVariableFixedKeyword(OraVariableFixedKeyword node, TContext ctx) {
			this.AfterChildrenKeyword(node, ctx);
		}

		/// <summary>
		/// Overriding only this EnterNode handler and calling base keeps the Keyword-level
		/// EnterNode work. The new step runs before or after that work depending on where the base
		/// call is placed.
		/// </summary>
		[DelegateRequest(1321, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeVariableFixedKeyword(OraVariableFixedKeyword node, TContext ctx) {
			this.EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(1321, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeVariableFixedKeyword(OraVariableFixedKeyword node, TContext ctx) {
			this.ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// The OraVisibleOrInvisibleKeyword handlers repeat the same forwarding under number 1322.
		/// Only the node type in the signature sets them apart from the 1321 group.
		/// </summary>
		[DelegateRequest(1322, VisitorRequest.Visit)]
		protected virtual void VisitVisibleOrInvisibleKeyword(OraVisibleOrInvisibleKeyword node, TContext ctx) {
			this.VisitKeyword(node, ctx);
		}

		[DelegateRequest(1322, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenVisibleOrInvisibleKeyword(OraVisibleOrInvisibleKeyword node, TContext ctx) {
			this.BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1322, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenVisibleOrInvisibleKeyword(OraVisibleOrInvisibleKeyword node, TContext ctx) {
			this.AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1322, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeVisibleOrInvisibleKeyword(OraVisibleOrInvisibleKeyword node, TContext ctx) {
			this.EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(1322, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeVisibleOrInvisibleKeyword(OraVisibleOrInvisibleKeyword node, TContext ctx) {
			this.ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// The OraXmlElementNameFormKeyword handlers, numbered 1323, follow the keyword pattern:
		/// each request kind maps one-to-one onto the generic keyword handler of that kind.
		/// </summary>
		[DelegateRequest(1323, VisitorRequest.Visit)]
		protected virtual void VisitXmlElementNameFormKeyword(OraXmlElementNameFormKeyword node, TContext ctx) {
			this.VisitKeyword(node, ctx);
		}

		[DelegateRequest(1323, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenXmlElementNameFormKeyword(OraXmlElementNameFormKeyword node, TContext ctx) {
			this.BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1323, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenXmlElementNameFormKeyword(OraXmlElementNameFormKeyword node, TContext ctx) {
			this.AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1323, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeXmlElementNameFormKeyword(OraXmlElementNameFormKeyword node, TContext ctx) {
			this.EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(1323, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeXmlElementNameFormKeyword(OraXmlElementNameFormKeyword node, TContext ctx) {
			this.ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// The OraXmlSerializeDocumentContentKeyword handlers, numbered 1324, give this keyword no
		/// special treatment by default. Only an override in a derived provider makes it behave
		/// differently from other keywords.
		/// </summary>
		[DelegateRequest(1324, VisitorRequest.Visit)]
		protected virtual void VisitXmlSerializeDocumentContentKeyword(OraXmlSerializeDocumentContentKeyword node, TContext ctx) {
			this.VisitKeyword(node, ctx);
		}

		[DelegateRequest(1324, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenXmlSerializeDocumentContentKeyword(OraXmlSerializeDocumentContentKeyword node, TContext ctx) {
			this.BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1324, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenXmlSerializeDocumentContentKeyword(OraXmlSerializeDocumentContentKeyword node, TContext ctx) {
			this.AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1324, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeXmlSerializeDocumentContentKeyword(OraXmlSerializeDocumentContentKeyword node, TContext ctx) {
			this.EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(1324, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeXmlSerializeDocumentContentKeyword(OraXmlSerializeDocumentContentKeyword node, TContext ctx) {
			this.ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// OraXmlTypesKeyword is the last keyword group here. Like the four keyword types above it,
		/// each of its five phases lands on the matching generic keyword handler.
		/// </summary>
		[DelegateRequest(1325, VisitorRequest.Visit)]
		protected virtual void VisitXmlTypesKeyword(OraXmlTypesKeyword node, TContext ctx) {
			this.VisitKeyword(node, ctx);
		}

		[DelegateRequest(1325, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenXmlTypesKeyword(OraXmlTypesKeyword node, TContext ctx) {
			this.BeforeChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1325, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenXmlTypesKeyword(OraXmlTypesKeyword node, TContext ctx) {
			this.AfterChildrenKeyword(node, ctx);
		}

		[DelegateRequest(1325, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeXmlTypesKeyword(OraXmlTypesKeyword node, TContext ctx) {
			this.EnterNodeKeyword(node, ctx);
		}

		[DelegateRequest(1325, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeXmlTypesKeyword(OraXmlTypesKeyword node, TContext ctx) {
			this.ExitNodeKeyword(node, ctx);
		}

		/// <summary>
		/// OraCommentOnAuditClause goes to the Compound handlers rather than the Keyword ones. It
		/// therefore shares its default behaviour with other compound nodes, such as
		/// OraConstraintState further down.
		/// </summary>
		[DelegateRequest(71, VisitorRequest.Visit)]
		protected virtual void VisitCommentOnAuditClause(OraCommentOnAuditClause node, TContext ctx) {
			// If a derived provider overrides VisitCompound, both VisitCommentOnAuditClause and
			// VisitConstraintState pick up that change through these forwarding calls, unless they
			// are overridden themselves.
			this.VisitCompound(node, ctx);
		}

		[DelegateRequest(71, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenCommentOnAuditClause(OraCommentOnAuditClause node, TContext ctx) {
			this.BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(71, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenCommentOnAuditClause(OraCommentOnAuditClause node, TContext ctx) {
			this.AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(71, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeCommentOnAuditClause(OraCommentOnAuditClause node, TContext ctx) {
			this.EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(71, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeCommentOnAuditClause(OraCommentOnAuditClause node, TContext ctx) {
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// OraConstraintReferences, OraScopeIs and OraWithRowID all forward to the
		/// ColumnInlineRefConstraint handlers. One override there changes all three node types in
		/// the matching phase.
		/// </summary>
		[DelegateRequest(72, VisitorRequest.Visit)]
		protected virtual void VisitConstraintReferences(OraConstraintReferences node, TContext ctx) {
			// The call compiles only because OraConstraintReferences converts to a type that
			// VisitColumnInlineRefConstraint accepts. Changing either node hierarchy can break
			// this forwarding at compile time.
			this.VisitColumnInlineRefConstraint(node, ctx);
		}

		[DelegateRequest(72, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenConstraintReferences(OraConstraintReferences node, TContext ctx) {
			this.BeforeChildrenColumnInlineRefConstraint(node, ctx);
		}

		[DelegateRequest(72, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenConstraintReferences(OraConstraintReferences node, TContext ctx) {
			this.AfterChildrenColumnInlineRefConstraint(node, ctx);
		}

		[DelegateRequest(72, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeConstraintReferences(OraConstraintReferences node, TContext ctx) {
			this.EnterNodeColumnInlineRefConstraint(node, ctx);
		}

		[DelegateRequest(72, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeConstraintReferences(OraConstraintReferences node, TContext ctx) {
			this.ExitNodeColumnInlineRefConstraint(node, ctx);
		}

		/// <summary>
		/// OraScopeIs has the same routing as OraConstraintReferences under its own number 73.
		/// Overriding these methods lets a provider treat scope clauses apart from the other
		/// column-inline reference constraints.
		/// </summary>
		[DelegateRequest(73, VisitorRequest.Visit)]
		protected virtual void VisitScopeIs(OraScopeIs node, TContext ctx) {
			this.VisitColumnInlineRefConstraint(node, ctx);
		}

		[DelegateRequest(73, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenScopeIs(OraScopeIs node, TContext ctx) {
			this.BeforeChildrenColumnInlineRefConstraint(node, ctx);
		}

		[DelegateRequest(73, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenScopeIs(OraScopeIs node, TContext ctx) {
			this.AfterChildrenColumnInlineRefConstraint(node, ctx);
		}

		[DelegateRequest(73, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeScopeIs(OraScopeIs node, TContext ctx) {
			this.EnterNodeColumnInlineRefConstraint(node, ctx);
		}

		[DelegateRequest(73, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeScopeIs(OraScopeIs node, TContext ctx) {
			this.ExitNodeColumnInlineRefConstraint(node, ctx);
		}

		/// <summary>
		/// OraWithRowID, numbered 74, is the third node type routed to ColumnInlineRefConstraint.
		/// An override of, say, EnterNodeWithRowID leaves the other two reference node types
		/// untouched.
		/// </summary>
		[DelegateRequest(74, VisitorRequest.Visit)]
		protected virtual void VisitWithRowID(OraWithRowID node, TContext ctx) {
			this.VisitColumnInlineRefConstraint(node, ctx);
		}

		[DelegateRequest(74, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenWithRowID(OraWithRowID node, TContext ctx) {
			this.BeforeChildrenColumnInlineRefConstraint(node, ctx);
		}

		[DelegateRequest(74, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenWithRowID(OraWithRowID node, TContext ctx) {
			this.AfterChildrenColumnInlineRefConstraint(node, ctx);
		}

		[DelegateRequest(74, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeWithRowID(OraWithRowID node, TContext ctx) {
			this.EnterNodeColumnInlineRefConstraint(node, ctx);
		}

		[DelegateRequest(74, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeWithRowID(OraWithRowID node, TContext ctx) {
			this.ExitNodeColumnInlineRefConstraint(node, ctx);
		}

		/// <summary>
		/// OraColumnInlineConstraint and OraColumnOutOfLineConstraint go straight to the generic
		/// Constraint handlers. That target is one level more general than the one the
		/// reference-constraint groups forward to.
		/// </summary>
		[DelegateRequest(75, VisitorRequest.Visit)]
		protected virtual void VisitColumnInlineConstraint(OraColumnInlineConstraint node, TContext ctx) {
			// An override of VisitConstraint reaches these two node types directly through these
			// calls. Whether it also reaches the reference-constraint groups depends on the
			// intermediate handlers those groups call.
			this.VisitConstraint(node, ctx);
		}

		[DelegateRequest(75, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenColumnInlineConstraint(OraColumnInlineConstraint node, TContext ctx) {
			this.BeforeChildrenConstraint(node, ctx);
		}

		[DelegateRequest(75, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenColumnInlineConstraint(OraColumnInlineConstraint node, TContext ctx) {
			this.AfterChildrenConstraint(node, ctx);
		}

		[DelegateRequest(75, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeColumnInlineConstraint(OraColumnInlineConstraint node, TContext ctx) {
			this.EnterNodeConstraint(node, ctx);
		}

		[DelegateRequest(75, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeColumnInlineConstraint(OraColumnInlineConstraint node, TContext ctx) {
			this.ExitNodeConstraint(node, ctx);
		}

		/// <summary>
		/// The out-of-line column constraint has five handlers under number 76. Each calls the
		/// Constraint handler with the same request kind, mirroring the inline group above.
		/// </summary>
		[DelegateRequest(76, VisitorRequest.Visit)]
		protected virtual void VisitColumnOutOfLineConstraint(OraColumnOutOfLineConstraint node, TContext ctx) {
			this.VisitConstraint(node, ctx);
		}

		[DelegateRequest(76, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenColumnOutOfLineConstraint(OraColumnOutOfLineConstraint node, TContext ctx) {
			this.BeforeChildrenConstraint(node, ctx);
		}

		[DelegateRequest(76, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenColumnOutOfLineConstraint(OraColumnOutOfLineConstraint node, TContext ctx) {
			this.AfterChildrenConstraint(node, ctx);
		}

		[DelegateRequest(76, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeColumnOutOfLineConstraint(OraColumnOutOfLineConstraint node, TContext ctx) {
			this.EnterNodeConstraint(node, ctx);
		}

		[DelegateRequest(76, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeColumnOutOfLineConstraint(OraColumnOutOfLineConstraint node, TContext ctx) {
			this.ExitNodeConstraint(node, ctx);
		}

		/// <summary>
		/// OraForeignKeyConstraint, OraRefConstraint and OraScopeForConstraint share the
		/// OutOfLineRefConstraint handlers, in the same way the inline reference group shares
		/// ColumnInlineRefConstraint.
		/// </summary>
		[DelegateRequest(77, VisitorRequest.Visit)]
		protected virtual void VisitForeignKeyConstraint(OraForeignKeyConstraint node, TContext ctx) {
			// Keeping this call in an override preserves the default out-of-line reference
			// handling. For example, an override that does its own work and then calls base runs
			// both for each foreign key node visited.
			this.VisitOutOfLineRefConstraint(node, ctx);
		}

		[DelegateRequest(77, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenForeignKeyConstraint(OraForeignKeyConstraint node, TContext ctx) {
			this.BeforeChildrenOutOfLineRefConstraint(node, ctx);
		}

		[DelegateRequest(77, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenForeignKeyConstraint(OraForeignKeyConstraint node, TContext ctx) {
			this.AfterChildrenOutOfLineRefConstraint(node, ctx);
		}

		[DelegateRequest(77, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeForeignKeyConstraint(OraForeignKeyConstraint node, TContext ctx) {
			this.EnterNodeOutOfLineRefConstraint(node, ctx);
		}

		[DelegateRequest(77, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeForeignKeyConstraint(OraForeignKeyConstraint node, TContext ctx) {
			this.ExitNodeOutOfLineRefConstraint(node, ctx);
		}

		/// <summary>
		/// OraRefConstraint, numbered 78, uses the same OutOfLineRefConstraint routing as the
		/// foreign key handlers, so by default the two behave identically.
		/// </summary>
		[DelegateRequest(78, VisitorRequest.Visit)]
		protected virtual void VisitRefConstraint(OraRefConstraint node, TContext ctx) {
			this.VisitOutOfLineRefConstraint(node, ctx);
		}

		[DelegateRequest(78, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenRefConstraint(OraRefConstraint node, TContext ctx) {
			this.BeforeChildrenOutOfLineRefConstraint(node, ctx);
		}

		[DelegateRequest(78, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenRefConstraint(OraRefConstraint node, TContext ctx) {
			this.AfterChildrenOutOfLineRefConstraint(node, ctx);
		}

		[DelegateRequest(78, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeRefConstraint(OraRefConstraint node, TContext ctx) {
			this.EnterNodeOutOfLineRefConstraint(node, ctx);
		}

		[DelegateRequest(78, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeRefConstraint(OraRefConstraint node, TContext ctx) {
			this.ExitNodeOutOfLineRefConstraint(node, ctx);
		}

		/// <summary>
		/// OraScopeForConstraint, numbered 79, is the third out-of-line reference node type. It
		/// inherits whatever the OutOfLineRefConstraint handlers do in each phase.
		/// </summary>
		[DelegateRequest(79, VisitorRequest.Visit)]
		protected virtual void VisitScopeForConstraint(OraScopeForConstraint node, TContext ctx) {
			this.VisitOutOfLineRefConstraint(node, ctx);
		}

		[DelegateRequest(79, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenScopeForConstraint(OraScopeForConstraint node, TContext ctx) {
			this.BeforeChildrenOutOfLineRefConstraint(node, ctx);
		}

		[DelegateRequest(79, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenScopeForConstraint(OraScopeForConstraint node, TContext ctx) {
			this.AfterChildrenOutOfLineRefConstraint(node, ctx);
		}

		[DelegateRequest(79, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeScopeForConstraint(OraScopeForConstraint node, TContext ctx) {
			this.EnterNodeOutOfLineRefConstraint(node, ctx);
		}

		[DelegateRequest(79, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeScopeForConstraint(OraScopeForConstraint node, TContext ctx) {
			this.ExitNodeOutOfLineRefConstraint(node, ctx);
		}

		/// <summary>
		/// OraConstraintState is routed as a compound node. Its items OraInitially,
		/// OraNotDeferrable and OraConstraintStateEnableDisable go to the ConstraintStateItem
		/// handlers instead.
		/// </summary>
		[DelegateRequest(80, VisitorRequest.Visit)]
		protected virtual void VisitConstraintState(OraConstraintState node, TContext ctx) {
			this.VisitCompound(node, ctx);
		}

		[DelegateRequest(80, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenConstraintState(OraConstraintState node, TContext ctx) {
			this.BeforeChildrenCompound(node, ctx);
		}

		[DelegateRequest(80, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenConstraintState(OraConstraintState node, TContext ctx) {
			this.AfterChildrenCompound(node, ctx);
		}

		[DelegateRequest(80, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeConstraintState(OraConstraintState node, TContext ctx) {
			this.EnterNodeCompound(node, ctx);
		}

		[DelegateRequest(80, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeConstraintState(OraConstraintState node, TContext ctx) {
			this.ExitNodeCompound(node, ctx);
		}

		/// <summary>
		/// OraInitially, numbered 81, sends each phase to the matching ConstraintStateItem handler.
		/// All three state-item node types here share one default per phase.
		/// </summary>
		[DelegateRequest(81, VisitorRequest.Visit)]
		protected virtual void VisitInitially(OraInitially node, TContext ctx) {
			// Because the item is forwarded and not treated as a compound, a change to
			// VisitCompound does not reach this node unless VisitConstraintStateItem itself leads
			// there.
			this.VisitConstraintStateItem(node, ctx);
		}

		[DelegateRequest(81, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenInitially(OraInitially node, TContext ctx) {
			this.BeforeChildrenConstraintStateItem(node, ctx);
		}

		[DelegateRequest(81, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenInitially(OraInitially node, TContext ctx) {
			this.AfterChildrenConstraintStateItem(node, ctx);
		}

		[DelegateRequest(81, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeInitially(OraInitially node, TContext ctx) {
			this.EnterNodeConstraintStateItem(node, ctx);
		}

		[DelegateRequest(81, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeInitially(OraInitially node, TContext ctx) {
			this.ExitNodeConstraintStateItem(node, ctx);
		}

		/// <summary>
		/// OraNotDeferrable, numbered 82, follows the state-item pattern. Overriding one of its
		/// handlers affects only OraNotDeferrable nodes in that phase.
		/// </summary>
		[DelegateRequest(82, VisitorRequest.Visit)]
		protected virtual void VisitNotDeferrable(OraNotDeferrable node, TContext ctx) {
			this.VisitConstraintStateItem(node, ctx);
		}

		[DelegateRequest(82, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenNotDeferrable(OraNotDeferrable node, TContext ctx) {
			this.BeforeChildrenConstraintStateItem(node, ctx);
		}

		[DelegateRequest(82, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenNotDeferrable(OraNotDeferrable node, TContext ctx) {
			this.AfterChildrenConstraintStateItem(node, ctx);
		}

		[DelegateRequest(82, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeNotDeferrable(OraNotDeferrable node, TContext ctx) {
			this.EnterNodeConstraintStateItem(node, ctx);
		}

		[DelegateRequest(82, VisitorRequest.ExitNode)]
		protected virtual void ExitNodeNotDeferrable(OraNotDeferrable node, TContext ctx) {
			this.ExitNodeConstraintStateItem(node, ctx);
		}

		/// <summary>
		/// The OraConstraintStateEnableDisable handlers, numbered 83, forward to
		/// ConstraintStateItem with the same request kind, like the two state items before them.
		/// </summary>
		[DelegateRequest(83, VisitorRequest.Visit)]
		protected virtual void VisitConstraintStateEnableDisable(OraConstraintStateEnableDisable node, TContext ctx) {
			this.VisitConstraintStateItem(node, ctx);
		}

		[DelegateRequest(83, VisitorRequest.BeforeChildren)]
		protected virtual void BeforeChildrenConstraintStateEnableDisable(OraConstraintStateEnableDisable node, TContext ctx) {
			this.BeforeChildrenConstraintStateItem(node, ctx);
		}

		[DelegateRequest(83, VisitorRequest.AfterChildren)]
		protected virtual void AfterChildrenConstraintStateEnableDisable(OraConstraintStateEnableDisable node, TContext ctx) {
			this.AfterChildrenConstraintStateItem(node, ctx);
		}

		[DelegateRequest(83, VisitorRequest.EnterNode)]
		protected virtual void EnterNodeConstraintStateEnableDisable(OraConstraintStateEnableDisable node, TContext ctx) {
			// The context is passed on unchanged, so EnterNodeConstraintStateItem works on the
			// same TContext object that the caller supplied to this handler.
			this.EnterNodeConstraintStateItem(node, ctx);
		}
	}
}
