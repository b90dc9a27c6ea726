/*
 * Routes visitor callbacks for a set of T-SQL AST node types back to the enclosing
 * TSqlDelegateProvider. Each private nested class derives from AstDelegate for one node type and
 * holds the provider instance passed to its constructor as owner. It also hands its VisitorRequest
 * to the base constructor. When the base class invokes one of its hook overrides, the override
 * calls the owner method whose name joins the hook name and the node kind, passing the node and
 * context straight through. The delegates keep no state beyond owner, so all behaviour and any
 * per-walk state live in the owner's methods and in the TContext value.
 */
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast;

public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
	/// <summary>
	/// Adapter for TSqlAbortAlterAction nodes. The AstDelegate base is closed over the node type
	/// and TContext, so each override below already receives a typed node and forwards it without a
	/// cast. Because the class is nested inside TSqlDelegateProvider, it can call the owner's
	/// AbortAlterAction methods even when those are not public.
	/// </summary>
	private class AbortAlterActionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAbortAlterAction, TContext>
	{
		/// <summary>
		/// Provider that receives every forwarded call. It is readonly, so one delegate instance
		/// reports to the same provider for its whole lifetime. Nothing here checks it for null, so
		/// a null owner only fails once a hook first runs.
		/// </summary>
		private readonly TSqlDelegateProvider<TContext> owner;

		/// <summary>
		/// Stores the owner and passes request to the AstDelegate base unchanged. This class keeps
		/// no copy of the request, so whatever the request controls is handled by the base alone.
		/// </summary>
		public AbortAlterActionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Forwards to VisitAbortAlterAction with the same node and context. For example, a visit
		/// with context c results in exactly one call, owner.VisitAbortAlterAction(node, c), and no
		/// other work in this class.
		/// </summary>
		protected override void Visit(TSqlAbortAlterAction node, TContext ctx)
		{
			owner.VisitAbortAlterAction(node, ctx);
		}

		/// <summary>
		/// Each remaining hook follows the same pattern: it makes one call to the owner method
		/// named after the hook plus the node kind. The base class alone decides when, or whether,
		/// each hook fires.
		/// </summary>
		protected override void BeforeChildren(TSqlAbortAlterAction node, TContext ctx)
		{
			owner.BeforeChildrenAbortAlterAction(node, ctx);
		}

		/// <summary>
		/// Whatever the owner method throws propagates straight out of this override, because the
		/// delegate adds no handling around the call.
		/// </summary>
		protected override void AfterChildren(TSqlAbortAlterAction node, TContext ctx)
		{
			owner.AfterChildrenAbortAlterAction(node, ctx);
		}

		/// <summary>
		/// EnterNode and ExitNode forward just like the other hooks. Their target names differ only
		/// by prefix, so renaming an owner method means updating the matching line here.
		/// </summary>
		protected override void EnterNode(TSqlAbortAlterAction node, TContext ctx)
		{
			owner.EnterNodeAbortAlterAction(node, ctx);
		}

		protected override void ExitNode(TSqlAbortAlterAction node, TContext ctx)
		{
			owner.ExitNodeAbortAlterAction(node, ctx);
		}
	}

	/// <summary>
	/// Same forwarding shape for TSqlDisableAlterAction. All five overrides target the owner's
	/// DisableAlterAction methods, so behaviour for this node kind is set entirely by those
	/// methods.
	/// </summary>
	private class DisableAlterActionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlDisableAlterAction, TContext>
	{
		/// <summary>
		/// Set once by the constructor and read by every hook below.
		/// </summary>
		private readonly TSqlDelegateProvider<TContext> owner;

		public DisableAlterActionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TSqlDisableAlterAction node, TContext ctx)
		{
			// Context is passed by value. If TContext is a value type, the owner receives a copy,
			// and changes it makes to that parameter do not reach the caller's context.
			owner.VisitDisableAlterAction(node, ctx);
		}

		protected override void BeforeChildren(TSqlDisableAlterAction node, TContext ctx)
		{
			owner.BeforeChildrenDisableAlterAction(node, ctx);
		}

		protected override void AfterChildren(TSqlDisableAlterAction node, TContext ctx)
		{
			owner.AfterChildrenDisableAlterAction(node, ctx);
		}

		protected override void EnterNode(TSqlDisableAlterAction node, TContext ctx)
		{
			owner.EnterNodeDisableAlterAction(node, ctx);
		}

		protected override void ExitNode(TSqlDisableAlterAction node, TContext ctx)
		{
			owner.ExitNodeDisableAlterAction(node, ctx);
		}
	}

	/// <summary>
	/// Adapter for TSqlPauseAlterAction nodes. A pause node visited with context c ends up as
	/// owner.VisitPauseAlterAction(node, c), and the other hooks map the same way.
	/// </summary>
	private class PauseAlterActionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlPauseAlterAction, TContext>
	{
		private readonly TSqlDelegateProvider<TContext> owner;

		public PauseAlterActionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TSqlPauseAlterAction node, TContext ctx)
		{
			// The node is forwarded as the same reference, with no null check. A null node
			// therefore reaches the owner method as null.
			owner.VisitPauseAlterAction(node, ctx);
		}

		protected override void BeforeChildren(TSqlPauseAlterAction node, TContext ctx)
		{
			owner.BeforeChildrenPauseAlterAction(node, ctx);
		}

		protected override void AfterChildren(TSqlPauseAlterAction node, TContext ctx)
		{
			owner.AfterChildrenPauseAlterAction(node, ctx);
		}

		protected override void EnterNode(TSqlPauseAlterAction node, TContext ctx)
		{
			owner.EnterNodePauseAlterAction(node, ctx);
		}

		protected override void ExitNode(TSqlPauseAlterAction node, TContext ctx)
		{
			owner.ExitNodePauseAlterAction(node, ctx);
		}
	}

	/// <summary>
	/// Adapter for TSqlRebuildAlterIndexAction nodes. Unlike AlterIndexDelegate further down, it
	/// forwards the node with its own static type, so the owner's RebuildAlterIndexAction methods
	/// take TSqlRebuildAlterIndexAction.
	/// </summary>
	private class RebuildAlterIndexActionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlRebuildAlterIndexAction, TContext>
	{
		/// <summary>
		/// Fixed owner reference shared by the five hooks of this delegate.
		/// </summary>
		private readonly TSqlDelegateProvider<TContext> owner;

		public RebuildAlterIndexActionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TSqlRebuildAlterIndexAction node, TContext ctx)
		{
			owner.VisitRebuildAlterIndexAction(node, ctx);
		}

		protected override void BeforeChildren(TSqlRebuildAlterIndexAction node, TContext ctx)
		{
			owner.BeforeChildrenRebuildAlterIndexAction(node, ctx);
		}

		protected override void AfterChildren(TSqlRebuildAlterIndexAction node, TContext ctx)
		{
			owner.AfterChildrenRebuildAlterIndexAction(node, ctx);
		}

		protected override void EnterNode(TSqlRebuildAlterIndexAction node, TContext ctx)
		{
			owner.EnterNodeRebuildAlterIndexAction(node, ctx);
		}

		protected override void ExitNode(TSqlRebuildAlterIndexAction node, TContext ctx)
		{
			owner.ExitNodeRebuildAlterIndexAction(node, ctx);
		}
	}

	/// <summary>
	/// Adapter for TSqlReorganizeAlterAction nodes. Each of its five hooks makes a single call to
	/// the owner's ReorganizeAlterAction method for that hook and returns.
	/// </summary>
	private class ReorganizeAlterActionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlReorganizeAlterAction, TContext>
	{
		private readonly TSqlDelegateProvider<TContext> owner;

		public ReorganizeAlterActionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TSqlReorganizeAlterAction node, TContext ctx)
		{
			// Visit and the four traversal hooks all forward the same arguments. Which of them
			// runs, and in what order, is up to the AstDelegate base.
			owner.VisitReorganizeAlterAction(node, ctx);
		}

		protected override void BeforeChildren(TSqlReorganizeAlterAction node, TContext ctx)
		{
			owner.BeforeChildrenReorganizeAlterAction(node, ctx);
		}

		protected override void AfterChildren(TSqlReorganizeAlterAction node, TContext ctx)
		{
			owner.AfterChildrenReorganizeAlterAction(node, ctx);
		}

		protected override void EnterNode(TSqlReorganizeAlterAction node, TContext ctx)
		{
			owner.EnterNodeReorganizeAlterAction(node, ctx);
		}

		protected override void ExitNode(TSqlReorganizeAlterAction node, TContext ctx)
		{
			owner.ExitNodeReorganizeAlterAction(node, ctx);
		}
	}

	/// <summary>
	/// Adapter for TSqlResumeAlterAction nodes. It follows the same constructor and field layout as
	/// the delegates above, so adding a hook means adding one override that calls the matching
	/// owner method.
	/// </summary>
	private class ResumeAlterActionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlResumeAlterAction, TContext>
	{
		private readonly TSqlDelegateProvider<TContext> owner;

		public ResumeAlterActionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TSqlResumeAlterAction node, TContext ctx)
		{
			owner.VisitResumeAlterAction(node, ctx);
		}

		protected override void BeforeChildren(TSqlResumeAlterAction node, TContext ctx)
		{
			owner.BeforeChildrenResumeAlterAction(node, ctx);
		}

		protected override void AfterChildren(TSqlResumeAlterAction node, TContext ctx)
		{
			owner.AfterChildrenResumeAlterAction(node, ctx);
		}

		protected override void EnterNode(TSqlResumeAlterAction node, TContext ctx)
		{
			owner.EnterNodeResumeAlterAction(node, ctx);
		}

		protected override void ExitNode(TSqlResumeAlterAction node, TContext ctx)
		{
			owner.ExitNodeResumeAlterAction(node, ctx);
		}
	}

	/// <summary>
	/// Adapter for TSqlSetAlterAction nodes. Its owner targets are the SetAlterAction methods, with
	/// each hook name kept as the prefix.
	/// </summary>
	private class SetAlterActionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlSetAlterAction, TContext>
	{
		/// <summary>
		/// Owner provider, assigned once in the constructor.
		/// </summary>
		private readonly TSqlDelegateProvider<TContext> owner;

		public SetAlterActionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TSqlSetAlterAction node, TContext ctx)
		{
			owner.VisitSetAlterAction(node, ctx);
		}

		protected override void BeforeChildren(TSqlSetAlterAction node, TContext ctx)
		{
			owner.BeforeChildrenSetAlterAction(node, ctx);
		}

		protected override void AfterChildren(TSqlSetAlterAction node, TContext ctx)
		{
			owner.AfterChildrenSetAlterAction(node, ctx);
		}

		protected override void EnterNode(TSqlSetAlterAction node, TContext ctx)
		{
			owner.EnterNodeSetAlterAction(node, ctx);
		}

		protected override void ExitNode(TSqlSetAlterAction node, TContext ctx)
		{
			owner.ExitNodeSetAlterAction(node, ctx);
		}
	}

	/// <summary>
	/// Adapter for TSqlAlterIndex nodes. It is the only delegate here whose hooks convert the node
	/// before forwarding it, so its owner methods take a different type from the node this delegate
	/// is registered for.
	/// </summary>
	private class AlterIndexDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAlterIndex, TContext>
	{
		private readonly TSqlDelegateProvider<TContext> owner;

		public AlterIndexDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
			: base(request)
		{
			this.owner = owner;
		}

		protected override void Visit(TSqlAlterIndex node, TContext ctx)
		{
			// The cast passes the node to the owner as a SqlAlterIndex rather than a
			// TSqlAlterIndex. All five hooks of this class apply the same cast, so the owner's
			// AlterIndex methods always see that one type.
			owner.VisitAlterIndex((SqlAlterIndex)node, ctx);
		}

		protected override void BeforeChildren(TSqlAlterIndex node, TContext ctx)
		{
			// The same cast is repeated here and in the three hooks that follow. A hook that
			// dropped it would pass TSqlAlterIndex instead and could bind to a different owner
			// method, if one with that parameter type exists.
			owner.BeforeChildrenAlterIndex((SqlAlterIndex)node, ctx);
		}

		protected override void AfterChildren(TSqlAlterIndex node, TContext ctx)
		{
			owner.AfterChildrenAlterIndex((SqlAlterIndex)node, ctx);
		}

		protected override void EnterNode(TSqlAlterIndex node, TContext ctx)
		{
			owner.EnterNodeAlterIndex((SqlAlterIndex)node, ctx);
		}

		protected override void ExitNode(TSqlAlterIndex node, TContext ctx)
		{
			owner.ExitNodeAlterIndex((SqlAlterIndex)node, ctx);
		}
	}


    /// <summary>
    /// Adapter for TSqlAlterPartitionFunction nodes. It forwards the node without a cast to the
    /// owner's AlterPartitionFunction methods.
    /// </summary>
    private class AlterPartitionFunctionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAlterPartitionFunction, TContext>
    {
        /// <summary>
        /// Readonly link to the provider; the delegate has no other fields.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        public AlterPartitionFunctionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlAlterPartitionFunction node, TContext ctx)
        {
            owner.VisitAlterPartitionFunction(node, ctx);
        }

        protected override void BeforeChildren(TSqlAlterPartitionFunction node, TContext ctx)
        {
            owner.BeforeChildrenAlterPartitionFunction(node, ctx);
        }

        protected override void AfterChildren(TSqlAlterPartitionFunction node, TContext ctx)
        {
            owner.AfterChildrenAlterPartitionFunction(node, ctx);
        }

        protected override void EnterNode(TSqlAlterPartitionFunction node, TContext ctx)
        {
            owner.EnterNodeAlterPartitionFunction(node, ctx);
        }

        protected override void ExitNode(TSqlAlterPartitionFunction node, TContext ctx)
        {
            owner.ExitNodeAlterPartitionFunction(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlAlterPartitionScheme nodes. A visit with context c becomes
    /// owner.VisitAlterPartitionScheme(node, c), and the other hooks map the same way.
    /// </summary>
    private class AlterPartitionSchemeDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAlterPartitionScheme, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public AlterPartitionSchemeDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlAlterPartitionScheme node, TContext ctx)
        {
            owner.VisitAlterPartitionScheme(node, ctx);
        }

        protected override void BeforeChildren(TSqlAlterPartitionScheme node, TContext ctx)
        {
            owner.BeforeChildrenAlterPartitionScheme(node, ctx);
        }

        protected override void AfterChildren(TSqlAlterPartitionScheme node, TContext ctx)
        {
            owner.AfterChildrenAlterPartitionScheme(node, ctx);
        }

        protected override void EnterNode(TSqlAlterPartitionScheme node, TContext ctx)
        {
            owner.EnterNodeAlterPartitionScheme(node, ctx);
        }

        protected override void ExitNode(TSqlAlterPartitionScheme node, TContext ctx)
        {
            owner.ExitNodeAlterPartitionScheme(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlAlterSchemaTransfer nodes. Each hook calls the owner's AlterSchemaTransfer
    /// method of the same hook name once.
    /// </summary>
    private class AlterSchemaTransferDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAlterSchemaTransfer, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public AlterSchemaTransferDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlAlterSchemaTransfer node, TContext ctx)
        {
            owner.VisitAlterSchemaTransfer(node, ctx);
        }

        protected override void BeforeChildren(TSqlAlterSchemaTransfer node, TContext ctx)
        {
            owner.BeforeChildrenAlterSchemaTransfer(node, ctx);
        }

        protected override void AfterChildren(TSqlAlterSchemaTransfer node, TContext ctx)
        {
            owner.AfterChildrenAlterSchemaTransfer(node, ctx);
        }

        protected override void EnterNode(TSqlAlterSchemaTransfer node, TContext ctx)
        {
            owner.EnterNodeAlterSchemaTransfer(node, ctx);
        }

        protected override void ExitNode(TSqlAlterSchemaTransfer node, TContext ctx)
        {
            owner.ExitNodeAlterSchemaTransfer(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlTransferEntityType nodes. It forwards all five hooks to the owner's
    /// TransferEntityType methods with node and context unchanged.
    /// </summary>
    private class TransferEntityTypeDelegate : Zenletia.Common.Tools.AstDelegate<TSqlTransferEntityType, TContext>
    {
        /// <summary>
        /// Owner provider; it is never reassigned after construction.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        public TransferEntityTypeDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlTransferEntityType node, TContext ctx)
        {
            owner.VisitTransferEntityType(node, ctx);
        }

        protected override void BeforeChildren(TSqlTransferEntityType node, TContext ctx)
        {
            owner.BeforeChildrenTransferEntityType(node, ctx);
        }

        protected override void AfterChildren(TSqlTransferEntityType node, TContext ctx)
        {
            owner.AfterChildrenTransferEntityType(node, ctx);
        }

        protected override void EnterNode(TSqlTransferEntityType node, TContext ctx)
        {
            owner.EnterNodeTransferEntityType(node, ctx);
        }

        protected override void ExitNode(TSqlTransferEntityType node, TContext ctx)
        {
            owner.ExitNodeTransferEntityType(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlAlterAssembly nodes. It forwards to the owner's AlterAssembly methods, which
    /// are separate from the AlterAssemblyAddFile, DropFile, From and With methods used by the
    /// delegates that follow.
    /// </summary>
    private class AlterAssemblyDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAlterAssembly, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public AlterAssemblyDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlAlterAssembly node, TContext ctx)
        {
            owner.VisitAlterAssembly(node, ctx);
        }

        protected override void BeforeChildren(TSqlAlterAssembly node, TContext ctx)
        {
            owner.BeforeChildrenAlterAssembly(node, ctx);
        }

        protected override void AfterChildren(TSqlAlterAssembly node, TContext ctx)
        {
            owner.AfterChildrenAlterAssembly(node, ctx);
        }

        protected override void EnterNode(TSqlAlterAssembly node, TContext ctx)
        {
            owner.EnterNodeAlterAssembly(node, ctx);
        }

        protected override void ExitNode(TSqlAlterAssembly node, TContext ctx)
        {
            owner.ExitNodeAlterAssembly(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlAlterAssemblyAddFile nodes. Its hooks forward to the AlterAssemblyAddFile
    /// methods of the owner.
    /// </summary>
    private class AlterAssemblyAddFileDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAlterAssemblyAddFile, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public AlterAssemblyAddFileDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlAlterAssemblyAddFile node, TContext ctx)
        {
            // A visit with context c results in owner.VisitAlterAssemblyAddFile(node, c). Nothing
            // is returned, so any result must be recorded by the owner or through the context.
            owner.VisitAlterAssemblyAddFile(node, ctx);
        }

        protected override void BeforeChildren(TSqlAlterAssemblyAddFile node, TContext ctx)
        {
            owner.BeforeChildrenAlterAssemblyAddFile(node, ctx);
        }

        protected override void AfterChildren(TSqlAlterAssemblyAddFile node, TContext ctx)
        {
            owner.AfterChildrenAlterAssemblyAddFile(node, ctx);
        }

        protected override void EnterNode(TSqlAlterAssemblyAddFile node, TContext ctx)
        {
            owner.EnterNodeAlterAssemblyAddFile(node, ctx);
        }

        protected override void ExitNode(TSqlAlterAssemblyAddFile node, TContext ctx)
        {
            owner.ExitNodeAlterAssemblyAddFile(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlAlterAssemblyDropFile nodes. It uses the same pattern, with
    /// AlterAssemblyDropFile as the suffix on every owner call.
    /// </summary>
    private class AlterAssemblyDropFileDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAlterAssemblyDropFile, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public AlterAssemblyDropFileDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlAlterAssemblyDropFile node, TContext ctx)
        {
            owner.VisitAlterAssemblyDropFile(node, ctx);
        }

        protected override void BeforeChildren(TSqlAlterAssemblyDropFile node, TContext ctx)
        {
            owner.BeforeChildrenAlterAssemblyDropFile(node, ctx);
        }

        protected override void AfterChildren(TSqlAlterAssemblyDropFile node, TContext ctx)
        {
            owner.AfterChildrenAlterAssemblyDropFile(node, ctx);
        }

        protected override void EnterNode(TSqlAlterAssemblyDropFile node, TContext ctx)
        {
            owner.EnterNodeAlterAssemblyDropFile(node, ctx);
        }

        protected override void ExitNode(TSqlAlterAssemblyDropFile node, TContext ctx)
        {
            owner.ExitNodeAlterAssemblyDropFile(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlAlterAssemblyFrom nodes. Its hooks forward to the owner's AlterAssemblyFrom
    /// methods and pass the node without conversion.
    /// </summary>
    private class AlterAssemblyFromDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAlterAssemblyFrom, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public AlterAssemblyFromDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlAlterAssemblyFrom node, TContext ctx)
        {
            owner.VisitAlterAssemblyFrom(node, ctx);
        }

        protected override void BeforeChildren(TSqlAlterAssemblyFrom node, TContext ctx)
        {
            owner.BeforeChildrenAlterAssemblyFrom(node, ctx);
        }

        protected override void AfterChildren(TSqlAlterAssemblyFrom node, TContext ctx)
        {
            owner.AfterChildrenAlterAssemblyFrom(node, ctx);
        }

        protected override void EnterNode(TSqlAlterAssemblyFrom node, TContext ctx)
        {
            owner.EnterNodeAlterAssemblyFrom(node, ctx);
        }

        protected override void ExitNode(TSqlAlterAssemblyFrom node, TContext ctx)
        {
            owner.ExitNodeAlterAssemblyFrom(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlAlterAssemblyWith nodes. Each hook forwards to the AlterAssemblyWith method
    /// of the owner that matches the hook name.
    /// </summary>
    private class AlterAssemblyWithDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAlterAssemblyWith, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public AlterAssemblyWithDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlAlterAssemblyWith node, TContext ctx)
        {
            owner.VisitAlterAssemblyWith(node, ctx);
        }

        protected override void BeforeChildren(TSqlAlterAssemblyWith node, TContext ctx)
        {
            owner.BeforeChildrenAlterAssemblyWith(node, ctx);
        }

        protected override void AfterChildren(TSqlAlterAssemblyWith node, TContext ctx)
        {
            owner.AfterChildrenAlterAssemblyWith(node, ctx);
        }

        protected override void EnterNode(TSqlAlterAssemblyWith node, TContext ctx)
        {
            owner.EnterNodeAlterAssemblyWith(node, ctx);
        }

        protected override void ExitNode(TSqlAlterAssemblyWith node, TContext ctx)
        {
            owner.ExitNodeAlterAssemblyWith(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlAssemblyFile nodes. It forwards to the AssemblyFile methods, which are
    /// separate from the AlterAssembly ones.
    /// </summary>
    private class AssemblyFileDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAssemblyFile, TContext>
    {
        /// <summary>
        /// Owner reference used by all hooks of this delegate.
        /// </summary>
        private readonly TSqlDelegateProvider<TContext> owner;

        public AssemblyFileDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlAssemblyFile node, TContext ctx)
        {
            owner.VisitAssemblyFile(node, ctx);
        }

        protected override void BeforeChildren(TSqlAssemblyFile node, TContext ctx)
        {
            owner.BeforeChildrenAssemblyFile(node, ctx);
        }

        protected override void AfterChildren(TSqlAssemblyFile node, TContext ctx)
        {
            owner.AfterChildrenAssemblyFile(node, ctx);
        }

        protected override void EnterNode(TSqlAssemblyFile node, TContext ctx)
        {
            owner.EnterNodeAssemblyFile(node, ctx);
        }

        protected override void ExitNode(TSqlAssemblyFile node, TContext ctx)
        {
            owner.ExitNodeAssemblyFile(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlAssemblyPermissionSetOption nodes. The owner's AssemblyPermissionSetOption
    /// methods receive each hook call.
    /// </summary>
    private class AssemblyPermissionSetOptionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAssemblyPermissionSetOption, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public AssemblyPermissionSetOptionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlAssemblyPermissionSetOption node, TContext ctx)
        {
            owner.VisitAssemblyPermissionSetOption(node, ctx);
        }

        protected override void BeforeChildren(TSqlAssemblyPermissionSetOption node, TContext ctx)
        {
            owner.BeforeChildrenAssemblyPermissionSetOption(node, ctx);
        }

        protected override void AfterChildren(TSqlAssemblyPermissionSetOption node, TContext ctx)
        {
            owner.AfterChildrenAssemblyPermissionSetOption(node, ctx);
        }

        protected override void EnterNode(TSqlAssemblyPermissionSetOption node, TContext ctx)
        {
            owner.EnterNodeAssemblyPermissionSetOption(node, ctx);
        }

        protected override void ExitNode(TSqlAssemblyPermissionSetOption node, TContext ctx)
        {
            owner.ExitNodeAssemblyPermissionSetOption(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlAssemblyUncheckedDataOption nodes. Its hooks forward the node and context to
    /// the owner's AssemblyUncheckedDataOption methods.
    /// </summary>
    private class AssemblyUncheckedDataOptionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAssemblyUncheckedDataOption, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public AssemblyUncheckedDataOptionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlAssemblyUncheckedDataOption node, TContext ctx)
        {
            owner.VisitAssemblyUncheckedDataOption(node, ctx);
        }

        protected override void BeforeChildren(TSqlAssemblyUncheckedDataOption node, TContext ctx)
        {
            owner.BeforeChildrenAssemblyUncheckedDataOption(node, ctx);
        }

        protected override void AfterChildren(TSqlAssemblyUncheckedDataOption node, TContext ctx)
        {
            owner.AfterChildrenAssemblyUncheckedDataOption(node, ctx);
        }

        protected override void EnterNode(TSqlAssemblyUncheckedDataOption node, TContext ctx)
        {
            owner.EnterNodeAssemblyUncheckedDataOption(node, ctx);
        }

        protected override void ExitNode(TSqlAssemblyUncheckedDataOption node, TContext ctx)
        {
            owner.ExitNodeAssemblyUncheckedDataOption(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TSqlAssemblyVisibilityOption nodes. Each of its five hooks forwards once to the
    /// owner's AssemblyVisibilityOption method for that hook.
    /// </summary>
    private class AssemblyVisibilityOptionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAssemblyVisibilityOption, TContext>
    {
        private readonly TSqlDelegateProvider<TContext> owner;

        public AssemblyVisibilityOptionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(TSqlAssemblyVisibilityOption node, TContext ctx)
        {
            owner.VisitAssemblyVisibilityOption(node, ctx);
        }

        protected override void BeforeChildren(TSqlAssemblyVisibilityOption node, TContext ctx)
        {
            owner.BeforeChildrenAssemblyVisibilityOption(node, ctx);
        }

        protected override void AfterChildren(TSqlAssemblyVisibilityOption node, TContext ctx)
        {
            owner.AfterChildrenAssemblyVisibilityOption(node, ctx);
        }

        protected override void EnterNode(TSqlAssemblyVisibilityOption node, TContext ctx)
        {
            owner.EnterNodeAssemblyVisibilityOption(node, ctx);
        }

        protected override void ExitNode(TSqlAssemblyVisibilityOption node, TContext ctx)
        {
            owner.ExitNodeAssemblyVisibilityOption(node, ctx);
        }
    }
    
	/// <summary>
	/// Adapter for TSqlAcceleratedRecovery nodes. Its overrides forward to the owner's
	/// AcceleratedRecovery methods with the node's own static type.
	/// </summary>
	private class AcceleratedRecoveryDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAcceleratedRecovery, TContext>
  {
    /// <summary>
    /// Provider receiving the forwarded calls; fixed once the constructor runs.
    /// </summary>
    private readonly TSqlDelegateProvider<TContext> owner;

    public AcceleratedRecoveryDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
      : base(request)
    {
      this.owner = owner;
    }

    protected override void Visit(TSqlAcceleratedRecovery node, TContext ctx)
    {
      owner.VisitAcceleratedRecovery(node, ctx);
    }

    protected override void BeforeChildren(TSqlAcceleratedRecovery node, TContext ctx)
    {
      owner.BeforeChildrenAcceleratedRecovery(node, ctx);
    }

    protected override void AfterChildren(TSqlAcceleratedRecovery node, TContext ctx)
    {
      owner.AfterChildrenAcceleratedRecovery(node, ctx);
    }

    protected override void EnterNode(TSqlAcceleratedRecovery node, TContext ctx)
    {
      owner.EnterNodeAcceleratedRecovery(node, ctx);
    }

    protected override void ExitNode(TSqlAcceleratedRecovery node, TContext ctx)
    {
      owner.ExitNodeAcceleratedRecovery(node, ctx);
    }
  }

  /// <summary>
  /// Adapter for TSqlAutoCleanup nodes. A visit with context c becomes owner.VisitAutoCleanup(node,
  /// c), and the traversal hooks map the same way.
  /// </summary>
  private class AutoCleanupDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAutoCleanup, TContext>
  {
    private readonly TSqlDelegateProvider<TContext> owner;

    public AutoCleanupDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
      : base(request)
    {
      this.owner = owner;
    }

    protected override void Visit(TSqlAutoCleanup node, TContext ctx)
    {
      owner.VisitAutoCleanup(node, ctx);
    }

    protected override void BeforeChildren(TSqlAutoCleanup node, TContext ctx)
    {
      owner.BeforeChildrenAutoCleanup(node, ctx);
    }

    protected override void AfterChildren(TSqlAutoCleanup node, TContext ctx)
    {
      owner.AfterChildrenAutoCleanup(node, ctx);
    }

    protected override void EnterNode(TSqlAutoCleanup node, TContext ctx)
    {
      owner.EnterNodeAutoCleanup(node, ctx);
    }

    protected override void ExitNode(TSqlAutoCleanup node, TContext ctx)
    {
      owner.ExitNodeAutoCleanup(node, ctx);
    }
  }

  /// <summary>
  /// Adapter for TSqlAutoCreateStatistics nodes. All five hooks forward to the owner's
  /// AutoCreateStatistics methods.
  /// </summary>
  private class AutoCreateStatisticsDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAutoCreateStatistics, TContext>
  {
    private readonly TSqlDelegateProvider<TContext> owner;

    public AutoCreateStatisticsDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
      : base(request)
    {
      this.owner = owner;
    }

    protected override void Visit(TSqlAutoCreateStatistics node, TContext ctx)
    {
      owner.VisitAutoCreateStatistics(node, ctx);
    }

    protected override void BeforeChildren(TSqlAutoCreateStatistics node, TContext ctx)
    {
      owner.BeforeChildrenAutoCreateStatistics(node, ctx);
    }

    protected override void AfterChildren(TSqlAutoCreateStatistics node, TContext ctx)
    {
      owner.AfterChildrenAutoCreateStatistics(node, ctx);
    }

    protected override void EnterNode(TSqlAutoCreateStatistics node, TContext ctx)
    {
      owner.EnterNodeAutoCreateStatistics(node, ctx);
    }

    protected override void ExitNode(TSqlAutoCreateStatistics node, TContext ctx)
    {
      owner.ExitNodeAutoCreateStatistics(node, ctx);
    }
  }

  /// <summary>
  /// Adapter for TSqlAutomaticTuning nodes. Each hook makes one owner call named after the hook
  /// with AutomaticTuning appended.
  /// </summary>
  private class AutomaticTuningDelegate : Zenletia.Common.Tools.AstDelegate<TSqlAutomaticTuning, TContext>
  {
    private readonly TSqlDelegateProvider<TContext> owner;

    public AutomaticTuningDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
      : base(request)
    {
      this.owner = owner;
    }

    protected override void Visit(TSqlAutomaticTuning node, TContext ctx)
    {
      owner.VisitAutomaticTuning(node, ctx);
    }

    protected override void BeforeChildren(TSqlAutomaticTuning node, TContext ctx)
    {
      owner.BeforeChildrenAutomaticTuning(node, ctx);
    }

    protected override void AfterChildren(TSqlAutomaticTuning node, TContext ctx)
    {
      owner.AfterChildrenAutomaticTuning(node, ctx);
    }

    protected override void EnterNode(TSqlAutomaticTuning node, TContext ctx)
    {
      owner.EnterNodeAutomaticTuning(node, ctx);
    }

    protected override void ExitNode(TSqlAutomaticTuning node, TContext ctx)
    {
      owner.ExitNodeAutomaticTuning(node, ctx);
    }
  }
    private partial class ChangeRetentionDelegate : Zenletia.Common.Tools.AstDelegate<TSqlChangeRetention, TContext>
  {
    /// <summary>
    /// Owner for the ChangeRetention delegate, which handles TSqlChangeRetention nodes. Its body
    /// overrides Visit, BeforeChildren and AfterChildren, each forwarding to the owner's
    /// ChangeRetention method for that hook.
    /// </summary>
    private readonly TSqlDelegateProvider<TContext> owner;

    /// <summary>
    /// The constructor stores the owner and hands request to the base, like every other delegate in
    /// this provider.
    /// </summary>
    public ChangeRetentionDelegate(TSqlDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request)
      : base(request)
    {
      this.owner = owner;
    }

    protected override void Visit(TSqlChangeRetention node, TContext ctx)
    {
      // A visit with context c becomes owner.VisitChangeRetention(node, c), with the node passed
      // as TSqlChangeRetention.
      owner.VisitChangeRetention(node, ctx);
    }

    protected override void BeforeChildren(TSqlChangeRetention node, TContext ctx)
    {
      owner.BeforeChildrenChangeRetention(node, ctx);
    }

    /// <summary>
    /// Same one-call forwarding for the after-children hook. Its timing relative to BeforeChildren
    /// is set by the AstDelegate base, not here.
    /// </summary>
    protected override void AfterChildren(TSqlChangeRetention node, TContext ctx)
    {
      owner.AfterChildrenChangeRetention(node, ctx);
    }

  }
   
}
