/*
 * Connects PostgreSQL-specific AST node types to the visitor framework. Each node type has a
 * private nested class derived from AstDelegate<TNode, TContext> that overrides five hooks: Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode. Each hook passes the node and context,
 * unchanged, to the matching method on the owning PgDelegateProvider. The AstDelegate base decides
 * when each hook runs; a delegate only routes the call. Two node types, PgSimpleDataType and
 * PgUpdateTargetName, are cast to their Sql counterparts before forwarding, so they reach the
 * owner's hooks for SqlSimpleDataType and SqlUpdateTargetName.
 */
namespace Miberia.Pg.Sql.Ast {
	using System.Collections.Immutable;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	using Miberia.AnsiSql.AST;

	public abstract partial class PgDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext> {
		#region Delegates

		// BitStringLiteralDelegate: PgBitStringLiteral
		private class BitStringLiteralDelegate : AstDelegate<PgBitStringLiteral, TContext> {
			/// <summary>
			/// Provider that receives every forwarded hook call. It is set once in the constructor
			/// and never reassigned, so one delegate instance always reports to the same provider.
			/// </summary>
			private readonly PgDelegateProvider<TContext> owner;

			/// <summary>
			/// The request goes unchanged to the AstDelegate base constructor; this class never
			/// reads it. The owner is stored before any hook can be called.
			/// </summary>
			public BitStringLiteralDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

			/// <summary>
			/// Forwards without filtering or a null check, so whatever node the base passes in
			/// reaches VisitBitStringLiteral as is.
			/// </summary>
			protected override void Visit(PgBitStringLiteral node, TContext ctx) {
				this.owner.VisitBitStringLiteral(node, ctx);
			}

			/// <summary>
			/// The base class, not this delegate, decides when BeforeChildren runs relative to the
			/// node's children.
			/// </summary>
			protected override void BeforeChildren(PgBitStringLiteral node, TContext ctx) {
				this.owner.BeforeChildrenBitStringLiteral(node, ctx);
			}

			/// <summary>
			/// Counterpart of BeforeChildren. This delegate keeps no per-node state, so any pairing
			/// of work across the two hooks must be done in the owner's methods.
			/// </summary>
			protected override void AfterChildren(PgBitStringLiteral node, TContext ctx) {
				this.owner.AfterChildrenBitStringLiteral(node, ctx);
			}

			/// <summary>
			/// EnterNode and ExitNode are forwarded apart from Visit, so an owner can react to
			/// entering or leaving a node without touching its Visit handling.
			/// </summary>
			protected override void EnterNode(PgBitStringLiteral node, TContext ctx) {
				this.owner.EnterNodeBitStringLiteral(node, ctx);
			}

			protected override void ExitNode(PgBitStringLiteral node, TContext ctx) {
				this.owner.ExitNodeBitStringLiteral(node, ctx);
			}
		}

		// BitStringLiteralExprDelegate: PgBitStringLiteralExpr
		private class BitStringLiteralExprDelegate : AstDelegate<PgBitStringLiteralExpr, TContext> {
			/// <summary>
			/// This node type has its own delegate and owner field. Calls for
			/// PgBitStringLiteralExpr reach only the ...BitStringLiteralExpr hooks, never those for
			/// PgBitStringLiteral.
			/// </summary>
			private readonly PgDelegateProvider<TContext> owner;

			public BitStringLiteralExprDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

			/// <summary>
			/// The node is passed with its concrete type, so the owner's hook needs no cast to read
			/// PgBitStringLiteralExpr members.
			/// </summary>
			protected override void Visit(PgBitStringLiteralExpr node, TContext ctx) {
				this.owner.VisitBitStringLiteralExpr(node, ctx);
			}

			protected override void BeforeChildren(PgBitStringLiteralExpr node, TContext ctx) {
				this.owner.BeforeChildrenBitStringLiteralExpr(node, ctx);
			}

			protected override void AfterChildren(PgBitStringLiteralExpr node, TContext ctx) {
				this.owner.AfterChildrenBitStringLiteralExpr(node, ctx);
			}

			protected override void EnterNode(PgBitStringLiteralExpr node, TContext ctx) {
				this.owner.EnterNodeBitStringLiteralExpr(node, ctx);
			}

			protected override void ExitNode(PgBitStringLiteralExpr node, TContext ctx) {
				this.owner.ExitNodeBitStringLiteralExpr(node, ctx);
			}
		}

		// BitVaryingTypeDelegate: PgBitVaryingType
		private class BitVaryingTypeDelegate : AstDelegate<PgBitVaryingType, TContext> {
			/// <summary>
			/// Owner reference for PgBitVaryingType nodes. It follows the same one-field layout as
			/// every delegate here.
			/// </summary>
			private readonly PgDelegateProvider<TContext> owner;

			public BitVaryingTypeDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

			/// <summary>
			/// Routes only to VisitBitVaryingType. Renaming that owner method requires changing
			/// this call and its four siblings below.
			/// </summary>
			protected override void Visit(PgBitVaryingType node, TContext ctx) {
				this.owner.VisitBitVaryingType(node, ctx);
			}

			protected override void BeforeChildren(PgBitVaryingType node, TContext ctx) {
				this.owner.BeforeChildrenBitVaryingType(node, ctx);
			}

			protected override void AfterChildren(PgBitVaryingType node, TContext ctx) {
				this.owner.AfterChildrenBitVaryingType(node, ctx);
			}

			protected override void EnterNode(PgBitVaryingType node, TContext ctx) {
				this.owner.EnterNodeBitVaryingType(node, ctx);
			}

			protected override void ExitNode(PgBitVaryingType node, TContext ctx) {
				// Last of the five hooks. Each override maps one-to-one to an owner method whose
				// name is the hook name plus the node type's name without the Pg prefix.
				this.owner.ExitNodeBitVaryingType(node, ctx);
			}
		}

		// DollarStringLiteralDelegate: PgDollarStringLiteral
		private class DollarStringLiteralDelegate : AstDelegate<PgDollarStringLiteral, TContext> {
			/// <summary>
			/// Owner reference for PgDollarStringLiteral nodes. The literal node and its Expr
			/// wrapper below are routed independently.
			/// </summary>
			private readonly PgDelegateProvider<TContext> owner;

			public DollarStringLiteralDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

			/// <summary>
			/// Forwards to VisitDollarStringLiteral with the original context argument, not a copy
			/// made here.
			/// </summary>
			protected override void Visit(PgDollarStringLiteral node, TContext ctx) {
				this.owner.VisitDollarStringLiteral(node, ctx);
			}

			protected override void BeforeChildren(PgDollarStringLiteral node, TContext ctx) {
				this.owner.BeforeChildrenDollarStringLiteral(node, ctx);
			}

			protected override void AfterChildren(PgDollarStringLiteral node, TContext ctx) {
				this.owner.AfterChildrenDollarStringLiteral(node, ctx);
			}

			protected override void EnterNode(PgDollarStringLiteral node, TContext ctx) {
				this.owner.EnterNodeDollarStringLiteral(node, ctx);
			}

			protected override void ExitNode(PgDollarStringLiteral node, TContext ctx) {
				this.owner.ExitNodeDollarStringLiteral(node, ctx);
			}
		}

		// DollarStringLiteralExprDelegate: PgDollarStringLiteralExpr
		private class DollarStringLiteralExprDelegate : AstDelegate<PgDollarStringLiteralExpr, TContext> {
			/// <summary>
			/// Owner for PgDollarStringLiteralExpr. This is a separate delegate from
			/// DollarStringLiteralDelegate, so the two node types never share hook calls.
			/// </summary>
			private readonly PgDelegateProvider<TContext> owner;

			public DollarStringLiteralExprDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

			/// <summary>
			/// Only the Expr-specific owner method is called here. Any handling shared with
			/// PgDollarStringLiteral has to come from the owner's methods.
			/// </summary>
			protected override void Visit(PgDollarStringLiteralExpr node, TContext ctx) {
				this.owner.VisitDollarStringLiteralExpr(node, ctx);
			}

			protected override void BeforeChildren(PgDollarStringLiteralExpr node, TContext ctx) {
				this.owner.BeforeChildrenDollarStringLiteralExpr(node, ctx);
			}

			protected override void AfterChildren(PgDollarStringLiteralExpr node, TContext ctx) {
				this.owner.AfterChildrenDollarStringLiteralExpr(node, ctx);
			}

			protected override void EnterNode(PgDollarStringLiteralExpr node, TContext ctx) {
				this.owner.EnterNodeDollarStringLiteralExpr(node, ctx);
			}

			protected override void ExitNode(PgDollarStringLiteralExpr node, TContext ctx) {
				this.owner.ExitNodeDollarStringLiteralExpr(node, ctx);
			}
		}

		// EStringLiteralDelegate: PgEStringLiteral
		private class EStringLiteralDelegate : AstDelegate<PgEStringLiteral, TContext> {
			/// <summary>
			/// Owner reference for PgEStringLiteral nodes.
			/// </summary>
			private readonly PgDelegateProvider<TContext> owner;

			public EStringLiteralDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

			/// <summary>
			/// Node and context pass through untouched; any interpretation of the literal is left
			/// to the owner's VisitEStringLiteral.
			/// </summary>
			protected override void Visit(PgEStringLiteral node, TContext ctx) {
				this.owner.VisitEStringLiteral(node, ctx);
			}

			protected override void BeforeChildren(PgEStringLiteral node, TContext ctx) {
				this.owner.BeforeChildrenEStringLiteral(node, ctx);
			}

			protected override void AfterChildren(PgEStringLiteral node, TContext ctx) {
				this.owner.AfterChildrenEStringLiteral(node, ctx);
			}

			protected override void EnterNode(PgEStringLiteral node, TContext ctx) {
				this.owner.EnterNodeEStringLiteral(node, ctx);
			}

			protected override void ExitNode(PgEStringLiteral node, TContext ctx) {
				this.owner.ExitNodeEStringLiteral(node, ctx);
			}
		}

		// EStringLiteralExprDelegate: PgEStringLiteralExpr
		private class EStringLiteralExprDelegate : AstDelegate<PgEStringLiteralExpr, TContext> {
			/// <summary>
			/// Owner for the Expr form of the E-string literal, kept apart from
			/// EStringLiteralDelegate.
			/// </summary>
			private readonly PgDelegateProvider<TContext> owner;

			public EStringLiteralExprDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

			/// <summary>
			/// Calls VisitEStringLiteralExpr, not VisitEStringLiteral, so overriding one owner hook
			/// does not affect the other node type.
			/// </summary>
			protected override void Visit(PgEStringLiteralExpr node, TContext ctx) {
				this.owner.VisitEStringLiteralExpr(node, ctx);
			}

			protected override void BeforeChildren(PgEStringLiteralExpr node, TContext ctx) {
				this.owner.BeforeChildrenEStringLiteralExpr(node, ctx);
			}

			protected override void AfterChildren(PgEStringLiteralExpr node, TContext ctx) {
				this.owner.AfterChildrenEStringLiteralExpr(node, ctx);
			}

			protected override void EnterNode(PgEStringLiteralExpr node, TContext ctx) {
				this.owner.EnterNodeEStringLiteralExpr(node, ctx);
			}

			/// <summary>
			/// Exit hook for PgEStringLiteralExpr, forwarded with the same arguments as every other
			/// hook in this class.
			/// </summary>
			protected override void ExitNode(PgEStringLiteralExpr node, TContext ctx) {
				this.owner.ExitNodeEStringLiteralExpr(node, ctx);
			}
		}

		// GeometryTypeDelegate: PgGeometryType
		private class GeometryTypeDelegate : AstDelegate<PgGeometryType, TContext> {
			/// <summary>
			/// Owner reference for PgGeometryType nodes.
			/// </summary>
			private readonly PgDelegateProvider<TContext> owner;

			public GeometryTypeDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

			/// <summary>
			/// Forwards to VisitGeometryType. The separate PgGeometryTypeParameters node has its
			/// own delegate and hooks below.
			/// </summary>
			protected override void Visit(PgGeometryType node, TContext ctx) {
				this.owner.VisitGeometryType(node, ctx);
			}

			protected override void BeforeChildren(PgGeometryType node, TContext ctx) {
				this.owner.BeforeChildrenGeometryType(node, ctx);
			}

			protected override void AfterChildren(PgGeometryType node, TContext ctx) {
				this.owner.AfterChildrenGeometryType(node, ctx);
			}

			protected override void EnterNode(PgGeometryType node, TContext ctx) {
				this.owner.EnterNodeGeometryType(node, ctx);
			}

			protected override void ExitNode(PgGeometryType node, TContext ctx) {
				this.owner.ExitNodeGeometryType(node, ctx);
			}
		}

		// GeometryTypeParametersDelegate: PgGeometryTypeParameters
		private class GeometryTypeParametersDelegate : AstDelegate<PgGeometryTypeParameters, TContext> {
			/// <summary>
			/// Owner for PgGeometryTypeParameters, which is routed independently of PgGeometryType.
			/// </summary>
			private readonly PgDelegateProvider<TContext> owner;

			public GeometryTypeParametersDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

			/// <summary>
			/// Only the parameters hook is called. Whether this node is reached as a child of a
			/// geometry type depends on traversal in the base, not here.
			/// </summary>
			protected override void Visit(PgGeometryTypeParameters node, TContext ctx) {
				this.owner.VisitGeometryTypeParameters(node, ctx);
			}

			protected override void BeforeChildren(PgGeometryTypeParameters node, TContext ctx) {
				this.owner.BeforeChildrenGeometryTypeParameters(node, ctx);
			}

			protected override void AfterChildren(PgGeometryTypeParameters node, TContext ctx) {
				this.owner.AfterChildrenGeometryTypeParameters(node, ctx);
			}

			protected override void EnterNode(PgGeometryTypeParameters node, TContext ctx) {
				this.owner.EnterNodeGeometryTypeParameters(node, ctx);
			}

			protected override void ExitNode(PgGeometryTypeParameters node, TContext ctx) {
				// Exit hook for the parameters node, forwarded unchanged.
				this.owner.ExitNodeGeometryTypeParameters(node, ctx);
			}
		}

		// ObjectIdentifierTypeDelegate: PgObjectIdentifierType
		private class ObjectIdentifierTypeDelegate : AstDelegate<PgObjectIdentifierType, TContext> {
			/// <summary>
			/// Owner reference for PgObjectIdentifierType nodes.
			/// </summary>
			private readonly PgDelegateProvider<TContext> owner;

			public ObjectIdentifierTypeDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

			/// <summary>
			/// Passes the node typed as PgObjectIdentifierType to the owner's
			/// VisitObjectIdentifierType.
			/// </summary>
			protected override void Visit(PgObjectIdentifierType node, TContext ctx) {
				this.owner.VisitObjectIdentifierType(node, ctx);
			}

			protected override void BeforeChildren(PgObjectIdentifierType node, TContext ctx) {
				this.owner.BeforeChildrenObjectIdentifierType(node, ctx);
			}

			protected override void AfterChildren(PgObjectIdentifierType node, TContext ctx) {
				this.owner.AfterChildrenObjectIdentifierType(node, ctx);
			}

			protected override void EnterNode(PgObjectIdentifierType node, TContext ctx) {
				this.owner.EnterNodeObjectIdentifierType(node, ctx);
			}

			protected override void ExitNode(PgObjectIdentifierType node, TContext ctx) {
				this.owner.ExitNodeObjectIdentifierType(node, ctx);
			}
		}

		// PseudoTypesDelegate: PgPseudoTypes
		private class PseudoTypesDelegate : AstDelegate<PgPseudoTypes, TContext> {
			/// <summary>
			/// Owner reference for PgPseudoTypes nodes; the plural matches the node type's name.
			/// </summary>
			private readonly PgDelegateProvider<TContext> owner;

			public PseudoTypesDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

			/// <summary>
			/// Forwards to VisitPseudoTypes, whose name keeps the same plural form.
			/// </summary>
			protected override void Visit(PgPseudoTypes node, TContext ctx) {
				this.owner.VisitPseudoTypes(node, ctx);
			}

			protected override void BeforeChildren(PgPseudoTypes node, TContext ctx) {
				this.owner.BeforeChildrenPseudoTypes(node, ctx);
			}

			protected override void AfterChildren(PgPseudoTypes node, TContext ctx) {
				this.owner.AfterChildrenPseudoTypes(node, ctx);
			}

			protected override void EnterNode(PgPseudoTypes node, TContext ctx) {
				this.owner.EnterNodePseudoTypes(node, ctx);
			}

			protected override void ExitNode(PgPseudoTypes node, TContext ctx) {
				// Exit hook for PgPseudoTypes, forwarded unchanged.
				this.owner.ExitNodePseudoTypes(node, ctx);
			}
		}

		// SimpleDataTypeDelegate: PgSimpleDataType
		private class SimpleDataTypeDelegate : AstDelegate<PgSimpleDataType, TContext> {
			/// <summary>
			/// Owner for PgSimpleDataType. Unlike most delegates here, this one forwards through
			/// casts rather than to Pg-named hooks.
			/// </summary>
			private readonly PgDelegateProvider<TContext> owner;

			public SimpleDataTypeDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

			protected override void Visit(PgSimpleDataType node, TContext ctx) {
				// The explicit cast to SqlSimpleDataType selects the owner's hook for that type.
				// As a result, PgSimpleDataType nodes are handled by the same methods as
				// SqlSimpleDataType nodes, and no VisitPgSimpleDataType-style hook is called.
				this.owner.VisitSimpleDataType((SqlSimpleDataType)node, ctx);
			}

			protected override void BeforeChildren(PgSimpleDataType node, TContext ctx) {
				// Same cast as in Visit. Every hook of this delegate must cast alike, or some
				// hooks would go to SqlSimpleDataType methods and others would not.
				this.owner.BeforeChildrenSimpleDataType((SqlSimpleDataType)node, ctx);
			}

			protected override void AfterChildren(PgSimpleDataType node, TContext ctx) {
				this.owner.AfterChildrenSimpleDataType((SqlSimpleDataType)node, ctx);
			}

			protected override void EnterNode(PgSimpleDataType node, TContext ctx) {
				this.owner.EnterNodeSimpleDataType((SqlSimpleDataType)node, ctx);
			}

			protected override void ExitNode(PgSimpleDataType node, TContext ctx) {
				// Exit also goes through the SqlSimpleDataType overload, keeping all five hooks on
				// the Sql-typed methods.
				this.owner.ExitNodeSimpleDataType((SqlSimpleDataType)node, ctx);
			}
		}

		// VarbitTypeDelegate: PgVarbitType
		private class VarbitTypeDelegate : AstDelegate<PgVarbitType, TContext> {
			/// <summary>
			/// Owner reference for PgVarbitType nodes. It is routed separately from
			/// PgBitVaryingType, with its own hooks.
			/// </summary>
			private readonly PgDelegateProvider<TContext> owner;

			public VarbitTypeDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

			/// <summary>
			/// Forwards to VisitVarbitType, not VisitBitVaryingType, even though the names are
			/// close.
			/// </summary>
			protected override void Visit(PgVarbitType node, TContext ctx) {
				this.owner.VisitVarbitType(node, ctx);
			}

			protected override void BeforeChildren(PgVarbitType node, TContext ctx) {
				this.owner.BeforeChildrenVarbitType(node, ctx);
			}

			protected override void AfterChildren(PgVarbitType node, TContext ctx) {
				this.owner.AfterChildrenVarbitType(node, ctx);
			}

			protected override void EnterNode(PgVarbitType node, TContext ctx) {
				this.owner.EnterNodeVarbitType(node, ctx);
			}

			protected override void ExitNode(PgVarbitType node, TContext ctx) {
				this.owner.ExitNodeVarbitType(node, ctx);
			}
		}

		// UpdateRowClauseDelegate: PgUpdateRowClause
		private class UpdateRowClauseDelegate : AstDelegate<PgUpdateRowClause, TContext> {
			/// <summary>
			/// Owner reference for PgUpdateRowClause nodes.
			/// </summary>
			private readonly PgDelegateProvider<TContext> owner;

			public UpdateRowClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

			/// <summary>
			/// Forwards the clause node as its concrete Pg type to VisitUpdateRowClause.
			/// </summary>
			protected override void Visit(PgUpdateRowClause node, TContext ctx) {
				this.owner.VisitUpdateRowClause(node, ctx);
			}

			protected override void BeforeChildren(PgUpdateRowClause node, TContext ctx) {
				this.owner.BeforeChildrenUpdateRowClause(node, ctx);
			}

			protected override void AfterChildren(PgUpdateRowClause node, TContext ctx) {
				this.owner.AfterChildrenUpdateRowClause(node, ctx);
			}

			protected override void EnterNode(PgUpdateRowClause node, TContext ctx) {
				this.owner.EnterNodeUpdateRowClause(node, ctx);
			}

			protected override void ExitNode(PgUpdateRowClause node, TContext ctx) {
				this.owner.ExitNodeUpdateRowClause(node, ctx);
			}
		}

		// UpdateTargetNameDelegate: PgUpdateTargetName
		private class UpdateTargetNameDelegate : AstDelegate<PgUpdateTargetName, TContext> {
			/// <summary>
			/// Owner for PgUpdateTargetName, the second delegate that forwards through a cast.
			/// </summary>
			private readonly PgDelegateProvider<TContext> owner;

			public UpdateTargetNameDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

			protected override void Visit(PgUpdateTargetName node, TContext ctx) {
				// The cast to SqlUpdateTargetName sends the node to the owner's hook for that
				// type. PgUpdateTargetName is therefore handled by the same methods as
				// SqlUpdateTargetName.
				this.owner.VisitUpdateTargetName((SqlUpdateTargetName)node, ctx);
			}

			protected override void BeforeChildren(PgUpdateTargetName node, TContext ctx) {
				this.owner.BeforeChildrenUpdateTargetName((SqlUpdateTargetName)node, ctx);
			}

			protected override void AfterChildren(PgUpdateTargetName node, TContext ctx) {
				this.owner.AfterChildrenUpdateTargetName((SqlUpdateTargetName)node, ctx);
			}

			protected override void EnterNode(PgUpdateTargetName node, TContext ctx) {
				this.owner.EnterNodeUpdateTargetName((SqlUpdateTargetName)node, ctx);
			}

			protected override void ExitNode(PgUpdateTargetName node, TContext ctx) {
				// Exit keeps the same SqlUpdateTargetName cast as the other four hooks, so entry
				// and exit reach matching methods.
				this.owner.ExitNodeUpdateTargetName((SqlUpdateTargetName)node, ctx);
			}
		}

		// UpdateTargetOnlyDelegate: PgUpdateTargetOnly
		private class UpdateTargetOnlyDelegate : AstDelegate<PgUpdateTargetOnly, TContext> {
			/// <summary>
			/// Owner reference for PgUpdateTargetOnly. This one has no cast, unlike the target-name
			/// delegate above.
			/// </summary>
			private readonly PgDelegateProvider<TContext> owner;

			public UpdateTargetOnlyDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
				this.owner = owner;
			}

			/// <summary>
			/// Calls VisitUpdateTargetOnly with the node typed as PgUpdateTargetOnly.
			/// </summary>
			protected override void Visit(PgUpdateTargetOnly node, TContext ctx) {
				this.owner.VisitUpdateTargetOnly(node, ctx);
			}

			protected override void BeforeChildren(PgUpdateTargetOnly node, TContext ctx) {
				this.owner.BeforeChildrenUpdateTargetOnly(node, ctx);
			}

			protected override void AfterChildren(PgUpdateTargetOnly node, TContext ctx) {
				this.owner.AfterChildrenUpdateTargetOnly(node, ctx);
			}

			protected override void EnterNode(PgUpdateTargetOnly node, TContext ctx) {
				this.owner.EnterNodeUpdateTargetOnly(node, ctx);
			}

			protected override void ExitNode(PgUpdateTargetOnly node, TContext ctx) {
				// Final forward of the last delegate in the region, mapped to
				// ExitNodeUpdateTargetOnly.
				this.owner.ExitNodeUpdateTargetOnly(node, ctx);
			}
		}

		#endregion
	}
}
