/*
 * Routes tree-walk callbacks for PostgreSQL-dialect AST nodes back to the generic provider that
 * creates them. Each nested delegate is bound to one node type through AstDelegate<TNode,
 * TContext> and stores the provider that built it. Each traversal hook it overrides (Visit,
 * BeforeChildren, AfterChildren, EnterNode, ExitNode) becomes a call on the provider method named
 * after that hook and node kind. Some delegates cast the node to a Miberia.AnsiSql.AST type, which
 * sends PostgreSQL nodes into the provider's ANSI handlers so one handler serves both dialects;
 * the rest call handlers typed for the PostgreSQL node. The caller's TContext is passed through
 * unchanged, so state gathered during a walk lives in that context or in the provider.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
	public abstract partial class PgDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
	{
		private partial class AllPrivilegesDelegate : AstDelegate<PgAllPrivileges, TContext>
		{
			/// <summary>
			/// Exit hook for PgAllPrivileges. The node is passed as
			/// Miberia.AnsiSql.AST.SqlAllPrivileges, so the provider's ANSI all-privileges exit
			/// handler runs for a PostgreSQL node, and a PostgreSQL tree is closed the same way as
			/// an ANSI one.
			/// </summary>
			protected override void ExitNode(PgAllPrivileges node, TContext ctx) { owner.ExitNodeAllPrivileges((Miberia.AnsiSql.AST.SqlAllPrivileges)node, ctx); }
		}


		/// <summary>
		/// Delegate for PgAllSchemaPrivilegesObject. Every hook casts to
		/// Miberia.AnsiSql.AST.SqlAllSchemaPrivilegesObject, so changing one of the provider's
		/// ...AllSchemaPrivilegesObject handlers changes what happens for PostgreSQL and ANSI trees
		/// alike.
		/// </summary>
		private class AllSchemaPrivilegesObjectDelegate : AstDelegate<PgAllSchemaPrivilegesObject, TContext>
		{
			/// <summary>
			/// The provider that receives every callback from this delegate. It is readonly, so a
			/// delegate stays tied to the one provider that created it for its whole life.
			/// </summary>
			private readonly PgDelegateProvider<TContext> owner;
			/// <summary>
			/// The request goes to the AstDelegate base and is not stored here. There is no null
			/// check on owner, so a null provider only shows up as a NullReferenceException on the
			/// first hook call, not at construction.
			/// </summary>
			public AllSchemaPrivilegesObjectDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Each of the five overrides is a single forwarding call with no logic of its own.
			/// When and in what order they run is decided outside this class, by the AstDelegate
			/// base and whatever drives the walk.
			/// </summary>
			protected override void Visit(PgAllSchemaPrivilegesObject node, TContext ctx) { owner.VisitAllSchemaPrivilegesObject((Miberia.AnsiSql.AST.SqlAllSchemaPrivilegesObject)node, ctx); }
			/// <summary>
			/// BeforeChildren and AfterChildren are forwarded as separate calls. A provider can
			/// therefore pair work across a node's subtree, for example opening something in
			/// BeforeChildrenAllSchemaPrivilegesObject and closing it in
			/// AfterChildrenAllSchemaPrivilegesObject.
			/// </summary>
			protected override void BeforeChildren(PgAllSchemaPrivilegesObject node, TContext ctx) { owner.BeforeChildrenAllSchemaPrivilegesObject((Miberia.AnsiSql.AST.SqlAllSchemaPrivilegesObject)node, ctx); }
			protected override void AfterChildren(PgAllSchemaPrivilegesObject node, TContext ctx) { owner.AfterChildrenAllSchemaPrivilegesObject((Miberia.AnsiSql.AST.SqlAllSchemaPrivilegesObject)node, ctx); }
			protected override void EnterNode(PgAllSchemaPrivilegesObject node, TContext ctx) { owner.EnterNodeAllSchemaPrivilegesObject((Miberia.AnsiSql.AST.SqlAllSchemaPrivilegesObject)node, ctx); }
			protected override void ExitNode(PgAllSchemaPrivilegesObject node, TContext ctx) { owner.ExitNodeAllSchemaPrivilegesObject((Miberia.AnsiSql.AST.SqlAllSchemaPrivilegesObject)node, ctx); }
		}


		/// <summary>
		/// Delegate for PgAlterSystemPrivilege. Unlike the ANSI-mapped delegates, its casts name
		/// the node's own PostgreSQL type, so every call reaches a provider handler declared for
		/// PgAlterSystemPrivilege with no change of static type.
		/// </summary>
		private class AlterSystemPrivilegeDelegate : AstDelegate<PgAlterSystemPrivilege, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public AlterSystemPrivilegeDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// The cast target equals the parameter type, so this binds exactly like an uncast call
			/// would.
			/// </summary>
			protected override void Visit(PgAlterSystemPrivilege node, TContext ctx) { owner.VisitAlterSystemPrivilege((PgAlterSystemPrivilege)node, ctx); }
			protected override void BeforeChildren(PgAlterSystemPrivilege node, TContext ctx) { owner.BeforeChildrenAlterSystemPrivilege((PgAlterSystemPrivilege)node, ctx); }
			protected override void AfterChildren(PgAlterSystemPrivilege node, TContext ctx) { owner.AfterChildrenAlterSystemPrivilege((PgAlterSystemPrivilege)node, ctx); }
			protected override void EnterNode(PgAlterSystemPrivilege node, TContext ctx) { owner.EnterNodeAlterSystemPrivilege((PgAlterSystemPrivilege)node, ctx); }
			protected override void ExitNode(PgAlterSystemPrivilege node, TContext ctx) { owner.ExitNodeAlterSystemPrivilege((PgAlterSystemPrivilege)node, ctx); }
		}


		/// <summary>
		/// Delegate for PgForeignDataWrapperPrivileges. The node is passed without a cast, so each
		/// hook binds to a provider handler that takes the PostgreSQL type directly.
		/// </summary>
		private class ForeignDataWrapperPrivilegesDelegate : AstDelegate<PgForeignDataWrapperPrivileges, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public ForeignDataWrapperPrivilegesDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode each map one-to-one
			/// onto ...ForeignDataWrapperPrivileges methods. Renaming a hook on the provider means
			/// editing the matching line here.
			/// </summary>
			protected override void Visit(PgForeignDataWrapperPrivileges node, TContext ctx) { owner.VisitForeignDataWrapperPrivileges(node, ctx); }
			protected override void BeforeChildren(PgForeignDataWrapperPrivileges node, TContext ctx) { owner.BeforeChildrenForeignDataWrapperPrivileges(node, ctx); }
			protected override void AfterChildren(PgForeignDataWrapperPrivileges node, TContext ctx) { owner.AfterChildrenForeignDataWrapperPrivileges(node, ctx); }
			protected override void EnterNode(PgForeignDataWrapperPrivileges node, TContext ctx) { owner.EnterNodeForeignDataWrapperPrivileges(node, ctx); }
			protected override void ExitNode(PgForeignDataWrapperPrivileges node, TContext ctx) { owner.ExitNodeForeignDataWrapperPrivileges(node, ctx); }
		}


		/// <summary>
		/// Delegate for PgForeignServerPrivileges, forwarding the uncast PostgreSQL node to the
		/// provider's ...ForeignServerPrivileges handlers.
		/// </summary>
		private class ForeignServerPrivilegesDelegate : AstDelegate<PgForeignServerPrivileges, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public ForeignServerPrivilegesDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgForeignServerPrivileges node, TContext ctx) { owner.VisitForeignServerPrivileges(node, ctx); }
			protected override void BeforeChildren(PgForeignServerPrivileges node, TContext ctx) { owner.BeforeChildrenForeignServerPrivileges(node, ctx); }
			protected override void AfterChildren(PgForeignServerPrivileges node, TContext ctx) { owner.AfterChildrenForeignServerPrivileges(node, ctx); }
			protected override void EnterNode(PgForeignServerPrivileges node, TContext ctx) { owner.EnterNodeForeignServerPrivileges(node, ctx); }
			protected override void ExitNode(PgForeignServerPrivileges node, TContext ctx) { owner.ExitNodeForeignServerPrivileges(node, ctx); }
		}


		/// <summary>
		/// Delegate for PgGrantedByBody, mapped onto the ANSI handlers. For example, walking a
		/// PgGrantedByBody calls VisitGrantedByBody with the same object typed as
		/// Miberia.AnsiSql.AST.SqlGrantedByBody, so a handler written for the ANSI node also sees
		/// this PostgreSQL one.
		/// </summary>
		private class GrantedByBodyDelegate : AstDelegate<PgGrantedByBody, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public GrantedByBodyDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// The cast only changes the static type used to pick the handler; the same node object
			/// and the same ctx reach the provider.
			/// </summary>
			protected override void Visit(PgGrantedByBody node, TContext ctx) { owner.VisitGrantedByBody((Miberia.AnsiSql.AST.SqlGrantedByBody)node, ctx); }
			protected override void BeforeChildren(PgGrantedByBody node, TContext ctx) { owner.BeforeChildrenGrantedByBody((Miberia.AnsiSql.AST.SqlGrantedByBody)node, ctx); }
			protected override void AfterChildren(PgGrantedByBody node, TContext ctx) { owner.AfterChildrenGrantedByBody((Miberia.AnsiSql.AST.SqlGrantedByBody)node, ctx); }
			protected override void EnterNode(PgGrantedByBody node, TContext ctx) { owner.EnterNodeGrantedByBody((Miberia.AnsiSql.AST.SqlGrantedByBody)node, ctx); }
			protected override void ExitNode(PgGrantedByBody node, TContext ctx) { owner.ExitNodeGrantedByBody((Miberia.AnsiSql.AST.SqlGrantedByBody)node, ctx); }
		}


		/// <summary>
		/// Delegate for PgGroupRoleName. It has no ANSI mapping, so only the provider's
		/// ...GroupRoleName handlers see these nodes.
		/// </summary>
		private class GroupRoleNameDelegate : AstDelegate<PgGroupRoleName, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public GroupRoleNameDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgGroupRoleName node, TContext ctx) { owner.VisitGroupRoleName(node, ctx); }
			protected override void BeforeChildren(PgGroupRoleName node, TContext ctx) { owner.BeforeChildrenGroupRoleName(node, ctx); }
			protected override void AfterChildren(PgGroupRoleName node, TContext ctx) { owner.AfterChildrenGroupRoleName(node, ctx); }
			protected override void EnterNode(PgGroupRoleName node, TContext ctx) { owner.EnterNodeGroupRoleName(node, ctx); }
			protected override void ExitNode(PgGroupRoleName node, TContext ctx) { owner.ExitNodeGroupRoleName(node, ctx); }
		}


		/// <summary>
		/// Delegate for PgLargeObjectPrivileges, forwarding the uncast node to the
		/// ...LargeObjectPrivileges handlers on the provider.
		/// </summary>
		private class LargeObjectPrivilegesDelegate : AstDelegate<PgLargeObjectPrivileges, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public LargeObjectPrivilegesDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgLargeObjectPrivileges node, TContext ctx) { owner.VisitLargeObjectPrivileges(node, ctx); }
			protected override void BeforeChildren(PgLargeObjectPrivileges node, TContext ctx) { owner.BeforeChildrenLargeObjectPrivileges(node, ctx); }
			protected override void AfterChildren(PgLargeObjectPrivileges node, TContext ctx) { owner.AfterChildrenLargeObjectPrivileges(node, ctx); }
			protected override void EnterNode(PgLargeObjectPrivileges node, TContext ctx) { owner.EnterNodeLargeObjectPrivileges(node, ctx); }
			protected override void ExitNode(PgLargeObjectPrivileges node, TContext ctx) { owner.ExitNodeLargeObjectPrivileges(node, ctx); }
		}


		/// <summary>
		/// Delegate for PgRoleSpecification. Each hook passes the node and ctx straight through to
		/// the matching ...RoleSpecification handler.
		/// </summary>
		private class RoleSpecificationDelegate : AstDelegate<PgRoleSpecification, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public RoleSpecificationDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgRoleSpecification node, TContext ctx) { owner.VisitRoleSpecification(node, ctx); }
			protected override void BeforeChildren(PgRoleSpecification node, TContext ctx) { owner.BeforeChildrenRoleSpecification(node, ctx); }
			protected override void AfterChildren(PgRoleSpecification node, TContext ctx) { owner.AfterChildrenRoleSpecification(node, ctx); }
			protected override void EnterNode(PgRoleSpecification node, TContext ctx) { owner.EnterNodeRoleSpecification(node, ctx); }
			protected override void ExitNode(PgRoleSpecification node, TContext ctx) { owner.ExitNodeRoleSpecification(node, ctx); }
		}


		/// <summary>
		/// Delegate for PgWithAdminOption, forwarding all five hooks to the provider's
		/// ...WithAdminOption handlers without conversion.
		/// </summary>
		private class WithAdminOptionDelegate : AstDelegate<PgWithAdminOption, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public WithAdminOptionDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgWithAdminOption node, TContext ctx) { owner.VisitWithAdminOption(node, ctx); }
			protected override void BeforeChildren(PgWithAdminOption node, TContext ctx) { owner.BeforeChildrenWithAdminOption(node, ctx); }
			protected override void AfterChildren(PgWithAdminOption node, TContext ctx) { owner.AfterChildrenWithAdminOption(node, ctx); }
			protected override void EnterNode(PgWithAdminOption node, TContext ctx) { owner.EnterNodeWithAdminOption(node, ctx); }
			protected override void ExitNode(PgWithAdminOption node, TContext ctx) { owner.ExitNodeWithAdminOption(node, ctx); }
		}


		/// <summary>
		/// Delegate for PgDeallocatePrepared, mapped onto the ANSI handlers. Every hook casts to
		/// Miberia.AnsiSql.AST.SqlDeallocatePrepared, so the provider handles PostgreSQL deallocate
		/// nodes through the same methods it uses for the ANSI statement.
		/// </summary>
		private class DeallocatePreparedDelegate : AstDelegate<PgDeallocatePrepared, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public DeallocatePreparedDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// If the node is not convertible to SqlDeallocatePrepared at run time, the cast throws
			/// before the provider is called.
			/// </summary>
			protected override void Visit(PgDeallocatePrepared node, TContext ctx) { owner.VisitDeallocatePrepared((Miberia.AnsiSql.AST.SqlDeallocatePrepared)node, ctx); }
			protected override void BeforeChildren(PgDeallocatePrepared node, TContext ctx) { owner.BeforeChildrenDeallocatePrepared((Miberia.AnsiSql.AST.SqlDeallocatePrepared)node, ctx); }
			protected override void AfterChildren(PgDeallocatePrepared node, TContext ctx) { owner.AfterChildrenDeallocatePrepared((Miberia.AnsiSql.AST.SqlDeallocatePrepared)node, ctx); }
			protected override void EnterNode(PgDeallocatePrepared node, TContext ctx) { owner.EnterNodeDeallocatePrepared((Miberia.AnsiSql.AST.SqlDeallocatePrepared)node, ctx); }
			protected override void ExitNode(PgDeallocatePrepared node, TContext ctx) { owner.ExitNodeDeallocatePrepared((Miberia.AnsiSql.AST.SqlDeallocatePrepared)node, ctx); }
		}


		/// <summary>
		/// Delegate for PgPrepareStatement. Like the deallocate delegate, each hook reaches the
		/// provider as Miberia.AnsiSql.AST.SqlPrepareStatement, so PostgreSQL and ANSI prepare
		/// statements share one set of handlers.
		/// </summary>
		private class PrepareStatementDelegate : AstDelegate<PgPrepareStatement, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public PrepareStatementDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Keep all five casts to the same target type. If one hook sent the node to a
			/// PostgreSQL-typed handler instead, a single node would be handled by two different
			/// families of methods during one walk.
			/// </summary>
			protected override void Visit(PgPrepareStatement node, TContext ctx) { owner.VisitPrepareStatement((Miberia.AnsiSql.AST.SqlPrepareStatement)node, ctx); }
			protected override void BeforeChildren(PgPrepareStatement node, TContext ctx) { owner.BeforeChildrenPrepareStatement((Miberia.AnsiSql.AST.SqlPrepareStatement)node, ctx); }
			protected override void AfterChildren(PgPrepareStatement node, TContext ctx) { owner.AfterChildrenPrepareStatement((Miberia.AnsiSql.AST.SqlPrepareStatement)node, ctx); }
			protected override void EnterNode(PgPrepareStatement node, TContext ctx) { owner.EnterNodePrepareStatement((Miberia.AnsiSql.AST.SqlPrepareStatement)node, ctx); }
			protected override void ExitNode(PgPrepareStatement node, TContext ctx) { owner.ExitNodePrepareStatement((Miberia.AnsiSql.AST.SqlPrepareStatement)node, ctx); }
		}


		/// <summary>
		/// Delegate for PgFunctionCast. Its casts name the node's own type, so calls go to provider
		/// handlers declared for PgFunctionCast rather than to any ANSI counterpart.
		/// </summary>
		private class FunctionCastDelegate : AstDelegate<PgFunctionCast, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public FunctionCastDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgFunctionCast node, TContext ctx) { owner.VisitFunctionCast((PgFunctionCast)node, ctx); }
			protected override void BeforeChildren(PgFunctionCast node, TContext ctx) { owner.BeforeChildrenFunctionCast((PgFunctionCast)node, ctx); }
			protected override void AfterChildren(PgFunctionCast node, TContext ctx) { owner.AfterChildrenFunctionCast((PgFunctionCast)node, ctx); }
			protected override void EnterNode(PgFunctionCast node, TContext ctx) { owner.EnterNodeFunctionCast((PgFunctionCast)node, ctx); }
			protected override void ExitNode(PgFunctionCast node, TContext ctx) { owner.ExitNodeFunctionCast((PgFunctionCast)node, ctx); }
		}


		/// <summary>
		/// Delegate for PgIsDistinctFrom, forwarding the uncast PostgreSQL node to the provider's
		/// ...IsDistinctFrom handlers.
		/// </summary>
		private class IsDistinctFromDelegate : AstDelegate<PgIsDistinctFrom, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public IsDistinctFromDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgIsDistinctFrom node, TContext ctx) { owner.VisitIsDistinctFrom(node, ctx); }
			protected override void BeforeChildren(PgIsDistinctFrom node, TContext ctx) { owner.BeforeChildrenIsDistinctFrom(node, ctx); }
			protected override void AfterChildren(PgIsDistinctFrom node, TContext ctx) { owner.AfterChildrenIsDistinctFrom(node, ctx); }
			protected override void EnterNode(PgIsDistinctFrom node, TContext ctx) { owner.EnterNodeIsDistinctFrom(node, ctx); }
			protected override void ExitNode(PgIsDistinctFrom node, TContext ctx) { owner.ExitNodeIsDistinctFrom(node, ctx); }
		}


		/// <summary>
		/// Delegate for PgLowerUpperSubscript. Each hook is a direct pass-through to the matching
		/// ...LowerUpperSubscript method.
		/// </summary>
		private class LowerUpperSubscriptDelegate : AstDelegate<PgLowerUpperSubscript, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public LowerUpperSubscriptDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgLowerUpperSubscript node, TContext ctx) { owner.VisitLowerUpperSubscript(node, ctx); }
			protected override void BeforeChildren(PgLowerUpperSubscript node, TContext ctx) { owner.BeforeChildrenLowerUpperSubscript(node, ctx); }
			protected override void AfterChildren(PgLowerUpperSubscript node, TContext ctx) { owner.AfterChildrenLowerUpperSubscript(node, ctx); }
			protected override void EnterNode(PgLowerUpperSubscript node, TContext ctx) { owner.EnterNodeLowerUpperSubscript(node, ctx); }
			protected override void ExitNode(PgLowerUpperSubscript node, TContext ctx) { owner.ExitNodeLowerUpperSubscript(node, ctx); }
		}


		/// <summary>
		/// Delegate for PgVariadicFunctionExpr, forwarding every hook to the
		/// ...VariadicFunctionExpr handlers with the node unchanged.
		/// </summary>
		private class VariadicFunctionExprDelegate : AstDelegate<PgVariadicFunctionExpr, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public VariadicFunctionExprDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgVariadicFunctionExpr node, TContext ctx) { owner.VisitVariadicFunctionExpr(node, ctx); }
			protected override void BeforeChildren(PgVariadicFunctionExpr node, TContext ctx) { owner.BeforeChildrenVariadicFunctionExpr(node, ctx); }
			protected override void AfterChildren(PgVariadicFunctionExpr node, TContext ctx) { owner.AfterChildrenVariadicFunctionExpr(node, ctx); }
			protected override void EnterNode(PgVariadicFunctionExpr node, TContext ctx) { owner.EnterNodeVariadicFunctionExpr(node, ctx); }
			protected override void ExitNode(PgVariadicFunctionExpr node, TContext ctx) { owner.ExitNodeVariadicFunctionExpr(node, ctx); }
		}


		/// <summary>
		/// Delegate for PgForeach. It only forwards the node; any handling of a PgForeach's parts
		/// is done by the provider's ...Foreach methods.
		/// </summary>
		private class ForeachDelegate : AstDelegate<PgForeach, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public ForeachDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgForeach node, TContext ctx) { owner.VisitForeach(node, ctx); }
			protected override void BeforeChildren(PgForeach node, TContext ctx) { owner.BeforeChildrenForeach(node, ctx); }
			protected override void AfterChildren(PgForeach node, TContext ctx) { owner.AfterChildrenForeach(node, ctx); }
			protected override void EnterNode(PgForeach node, TContext ctx) { owner.EnterNodeForeach(node, ctx); }
			protected override void ExitNode(PgForeach node, TContext ctx) { owner.ExitNodeForeach(node, ctx); }
		}


		/// <summary>
		/// Delegate for PgSliceClause, passing the node and ctx through to the ...SliceClause
		/// handlers.
		/// </summary>
		private class SliceClauseDelegate : AstDelegate<PgSliceClause, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public SliceClauseDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgSliceClause node, TContext ctx) { owner.VisitSliceClause(node, ctx); }
			protected override void BeforeChildren(PgSliceClause node, TContext ctx) { owner.BeforeChildrenSliceClause(node, ctx); }
			protected override void AfterChildren(PgSliceClause node, TContext ctx) { owner.AfterChildrenSliceClause(node, ctx); }
			protected override void EnterNode(PgSliceClause node, TContext ctx) { owner.EnterNodeSliceClause(node, ctx); }
			protected override void ExitNode(PgSliceClause node, TContext ctx) { owner.ExitNodeSliceClause(node, ctx); }
		}


		/// <summary>
		/// Delegate for PgTableOrQueryFactor, mapped onto the ANSI handlers. Each hook casts to
		/// Miberia.AnsiSql.AST.SqlTableOrQueryFactor, so the provider processes PostgreSQL table or
		/// query factors with the same code as ANSI ones.
		/// </summary>
		private class TableOrQueryFactorDelegate : AstDelegate<PgTableOrQueryFactor, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public TableOrQueryFactorDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// For example, VisitTableOrQueryFactor receives the PgTableOrQueryFactor typed as
			/// SqlTableOrQueryFactor. Anything it reads must be reachable through the ANSI type,
			/// unless it casts back.
			/// </summary>
			protected override void Visit(PgTableOrQueryFactor node, TContext ctx) { owner.VisitTableOrQueryFactor((Miberia.AnsiSql.AST.SqlTableOrQueryFactor)node, ctx); }
			protected override void BeforeChildren(PgTableOrQueryFactor node, TContext ctx) { owner.BeforeChildrenTableOrQueryFactor((Miberia.AnsiSql.AST.SqlTableOrQueryFactor)node, ctx); }
			protected override void AfterChildren(PgTableOrQueryFactor node, TContext ctx) { owner.AfterChildrenTableOrQueryFactor((Miberia.AnsiSql.AST.SqlTableOrQueryFactor)node, ctx); }
			protected override void EnterNode(PgTableOrQueryFactor node, TContext ctx) { owner.EnterNodeTableOrQueryFactor((Miberia.AnsiSql.AST.SqlTableOrQueryFactor)node, ctx); }
			protected override void ExitNode(PgTableOrQueryFactor node, TContext ctx) { owner.ExitNodeTableOrQueryFactor((Miberia.AnsiSql.AST.SqlTableOrQueryFactor)node, ctx); }
		}


		/// <summary>
		/// Delegate for PgInsertValuesDefaultValues. Every hook casts to
		/// Miberia.AnsiSql.AST.SqlInsertValuesDefaultValues, so the provider's ANSI
		/// insert-default-values handlers also cover the PostgreSQL node.
		/// </summary>
		private class InsertValuesDefaultValuesDelegate : AstDelegate<PgInsertValuesDefaultValues, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public InsertValuesDefaultValuesDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgInsertValuesDefaultValues node, TContext ctx) { owner.VisitInsertValuesDefaultValues((Miberia.AnsiSql.AST.SqlInsertValuesDefaultValues)node, ctx); }
			protected override void BeforeChildren(PgInsertValuesDefaultValues node, TContext ctx) { owner.BeforeChildrenInsertValuesDefaultValues((Miberia.AnsiSql.AST.SqlInsertValuesDefaultValues)node, ctx); }
			protected override void AfterChildren(PgInsertValuesDefaultValues node, TContext ctx) { owner.AfterChildrenInsertValuesDefaultValues((Miberia.AnsiSql.AST.SqlInsertValuesDefaultValues)node, ctx); }
			protected override void EnterNode(PgInsertValuesDefaultValues node, TContext ctx) { owner.EnterNodeInsertValuesDefaultValues((Miberia.AnsiSql.AST.SqlInsertValuesDefaultValues)node, ctx); }
			protected override void ExitNode(PgInsertValuesDefaultValues node, TContext ctx) { owner.ExitNodeInsertValuesDefaultValues((Miberia.AnsiSql.AST.SqlInsertValuesDefaultValues)node, ctx); }
		}


		/// <summary>
		/// Delegate for PgAccessExclusive. It and the following lock-mode delegates (PgAccessShare,
		/// PgExclusive, PgRowExclusive, PgRowShare) call PostgreSQL-typed handlers and have no ANSI
		/// mapping.
		/// </summary>
		private class AccessExclusiveDelegate : AstDelegate<PgAccessExclusive, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public AccessExclusiveDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgAccessExclusive node, TContext ctx) { owner.VisitAccessExclusive(node, ctx); }
			protected override void BeforeChildren(PgAccessExclusive node, TContext ctx) { owner.BeforeChildrenAccessExclusive(node, ctx); }
			protected override void AfterChildren(PgAccessExclusive node, TContext ctx) { owner.AfterChildrenAccessExclusive(node, ctx); }
			protected override void EnterNode(PgAccessExclusive node, TContext ctx) { owner.EnterNodeAccessExclusive(node, ctx); }
			protected override void ExitNode(PgAccessExclusive node, TContext ctx) { owner.ExitNodeAccessExclusive(node, ctx); }
		}


		/// <summary>
		/// Delegate for PgAccessShare, forwarding each hook to the matching ...AccessShare method
		/// on the provider.
		/// </summary>
		private class AccessShareDelegate : AstDelegate<PgAccessShare, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public AccessShareDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgAccessShare node, TContext ctx) { owner.VisitAccessShare(node, ctx); }
			protected override void BeforeChildren(PgAccessShare node, TContext ctx) { owner.BeforeChildrenAccessShare(node, ctx); }
			protected override void AfterChildren(PgAccessShare node, TContext ctx) { owner.AfterChildrenAccessShare(node, ctx); }
			protected override void EnterNode(PgAccessShare node, TContext ctx) { owner.EnterNodeAccessShare(node, ctx); }
			protected override void ExitNode(PgAccessShare node, TContext ctx) { owner.ExitNodeAccessShare(node, ctx); }
		}


		/// <summary>
		/// Delegate for PgExclusive. All five hooks pass the node straight to the ...Exclusive
		/// handlers.
		/// </summary>
		private class ExclusiveDelegate : AstDelegate<PgExclusive, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public ExclusiveDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgExclusive node, TContext ctx) { owner.VisitExclusive(node, ctx); }
			protected override void BeforeChildren(PgExclusive node, TContext ctx) { owner.BeforeChildrenExclusive(node, ctx); }
			protected override void AfterChildren(PgExclusive node, TContext ctx) { owner.AfterChildrenExclusive(node, ctx); }
			protected override void EnterNode(PgExclusive node, TContext ctx) { owner.EnterNodeExclusive(node, ctx); }
			protected override void ExitNode(PgExclusive node, TContext ctx) { owner.ExitNodeExclusive(node, ctx); }
		}


		/// <summary>
		/// Delegate for PgRowExclusive, forwarding the uncast node to the provider's
		/// ...RowExclusive handlers.
		/// </summary>
		private class RowExclusiveDelegate : AstDelegate<PgRowExclusive, TContext>
		{
			private readonly PgDelegateProvider<TContext> owner;
			public RowExclusiveDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			protected override void Visit(PgRowExclusive node, TContext ctx) { owner.VisitRowExclusive(node, ctx); }
			protected override void BeforeChildren(PgRowExclusive node, TContext ctx) { owner.BeforeChildrenRowExclusive(node, ctx); }
			protected override void AfterChildren(PgRowExclusive node, TContext ctx) { owner.AfterChildrenRowExclusive(node, ctx); }
			protected override void EnterNode(PgRowExclusive node, TContext ctx) { owner.EnterNodeRowExclusive(node, ctx); }
			protected override void ExitNode(PgRowExclusive node, TContext ctx) { owner.ExitNodeRowExclusive(node, ctx); }
		}


		private partial class RowShareDelegate : AstDelegate<PgRowShare, TContext>
		{
			/// <summary>
			/// Same provider reference as in the other delegates, set once by the constructor below
			/// and used by every hook override in this class.
			/// </summary>
			private readonly PgDelegateProvider<TContext> owner;
			/// <summary>
			/// Stores owner after the base constructor has taken the request, so the field is set
			/// before any hook of this delegate can run.
			/// </summary>
			public RowShareDelegate(PgDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
			{
				this.owner = owner;
			}
			/// <summary>
			/// Visit and BeforeChildren forward to the provider's VisitRowShare and
			/// BeforeChildrenRowShare with the node and ctx unchanged; no cast is applied, so
			/// PostgreSQL-typed handlers are used.
			/// </summary>
			protected override void Visit(PgRowShare node, TContext ctx) { owner.VisitRowShare(node, ctx); }
			protected override void BeforeChildren(PgRowShare node, TContext ctx) { owner.BeforeChildrenRowShare(node, ctx); }
		}
	}
}
