/*
 * Routes visitor callbacks for RS syntax-tree nodes to hook methods on the enclosing
 * RSDelegateProvider, with one set of hooks per node type. Each private nested class derives from
 * AstDelegate for a single node type and keeps a reference to its provider. Its Visit,
 * BeforeChildren, AfterChildren, EnterNode and ExitNode overrides become calls such as
 * owner.VisitDropSchema or owner.ExitNodeQuotaSize. Apart from that readonly owner reference, the
 * delegates declared here add no fields, so per-traversal data travels in the TContext argument or
 * in the provider. When each hook fires, and in what order, is decided by the AstDelegate base.
 * RSStat is the only node type here that is converted: it is cast to PgStat before reaching the
 * Stat hooks.
 */
using Miberia.Pg.Sql.Ast;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.RS.Sql.Ast
{
    public abstract partial class RSDelegateProvider<TContext> : PgDelegateProvider<TContext>
    {

        private partial class ContinueOrExitHandlerDelegate : AstDelegate<RSContinueOrExitHandler, TContext>
        {
            /// <summary>
            /// The node and context pass through unchanged. Any ordering between this hook and the
            /// others comes from the AstDelegate base, not from this delegate.
            /// </summary>
            protected override void BeforeChildren(RSContinueOrExitHandler node, TContext ctx)
            {
                owner.BeforeChildrenContinueOrExitHandler(node, ctx);
            }

            /// <summary>
            /// The hook returns void, so anything the owner works out for a handler node after its
            /// children must be kept in ctx or in the owner itself.
            /// </summary>
            protected override void AfterChildren(RSContinueOrExitHandler node, TContext ctx)
            {
                owner.AfterChildrenContinueOrExitHandler(node, ctx);
            }

            /// <summary>
            /// The owner gets one named method per hook for RSContinueOrExitHandler nodes, so it
            /// can handle this node type without testing the node's runtime type.
            /// </summary>
            protected override void EnterNode(RSContinueOrExitHandler node, TContext ctx)
            {
                owner.EnterNodeContinueOrExitHandler(node, ctx);
            }

            /// <summary>
            /// No null check is made on owner here or in any other hook in this file. A null owner
            /// would make each forwarded call throw a NullReferenceException.
            /// </summary>
            protected override void ExitNode(RSContinueOrExitHandler node, TContext ctx)
            {
                owner.ExitNodeContinueOrExitHandler(node, ctx);
            }
        }

        /// <summary>
        /// Binds RSCreateIdentityProvider nodes to the provider's CreateIdentityProvider hooks.
        /// Each of the five overrides is a one-line pass-through typed on RSCreateIdentityProvider,
        /// so the owner's methods receive the concrete node type rather than a base node.
        /// </summary>
        private class CreateIdentityProviderDelegate : AstDelegate<RSCreateIdentityProvider, TContext>
        {
            /// <summary>
            /// Set once by the constructor and readonly afterwards, so this delegate always calls
            /// back into the provider that created it.
            /// </summary>
            private readonly RSDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes to the AstDelegate base constructor. The owner is stored without a
            /// check, so passing null fails only later, on the first hook call.
            /// </summary>
            public CreateIdentityProviderDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Whether child hooks run around this Visit call is up to the base class; this
            /// override only hands the node to VisitCreateIdentityProvider.
            /// </summary>
            protected override void Visit(RSCreateIdentityProvider node, TContext ctx)
            {
                owner.VisitCreateIdentityProvider(node, ctx);
            }

            protected override void BeforeChildren(RSCreateIdentityProvider node, TContext ctx)
            {
                owner.BeforeChildrenCreateIdentityProvider(node, ctx);
            }

            protected override void AfterChildren(RSCreateIdentityProvider node, TContext ctx)
            {
                owner.AfterChildrenCreateIdentityProvider(node, ctx);
            }

            protected override void EnterNode(RSCreateIdentityProvider node, TContext ctx)
            {
                owner.EnterNodeCreateIdentityProvider(node, ctx);
            }

            protected override void ExitNode(RSCreateIdentityProvider node, TContext ctx)
            {
                owner.ExitNodeCreateIdentityProvider(node, ctx);
            }
        }

        /// <summary>
        /// Pass-through delegate for RSDataFileInputFormat: the same node object and the same ctx
        /// reach the owner. Nothing is returned, so this delegate cannot change what the traversal
        /// does next, except through whatever the owner method does.
        /// </summary>
        private class DataFileInputFormatDelegate : AstDelegate<RSDataFileInputFormat, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            /// <summary>
            /// The VisitorRequest is handed unchanged to the base constructor. Only the owner
            /// reference is kept in this class.
            /// </summary>
            public DataFileInputFormatDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSDataFileInputFormat node, TContext ctx)
            {
                owner.VisitDataFileInputFormat(node, ctx);
            }

            protected override void BeforeChildren(RSDataFileInputFormat node, TContext ctx)
            {
                owner.BeforeChildrenDataFileInputFormat(node, ctx);
            }

            /// <summary>
            /// Paired with BeforeChildrenDataFileInputFormat, so the owner can match work done
            /// before this node's children with work done after them.
            /// </summary>
            protected override void AfterChildren(RSDataFileInputFormat node, TContext ctx)
            {
                owner.AfterChildrenDataFileInputFormat(node, ctx);
            }

            protected override void EnterNode(RSDataFileInputFormat node, TContext ctx)
            {
                owner.EnterNodeDataFileInputFormat(node, ctx);
            }

            protected override void ExitNode(RSDataFileInputFormat node, TContext ctx)
            {
                owner.ExitNodeDataFileInputFormat(node, ctx);
            }
        }

        /// <summary>
        /// A separate delegate from the input-format one above, so RSDataFileTypeFormat and
        /// RSDataFileInputFormat reach distinct hook names on the owner.
        /// </summary>
        private class DataFileTypeFormatDelegate : AstDelegate<RSDataFileTypeFormat, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            /// <summary>
            /// Same construction as every other delegate here: the base takes the request, and this
            /// class keeps the provider.
            /// </summary>
            public DataFileTypeFormatDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSDataFileTypeFormat node, TContext ctx)
            {
                owner.VisitDataFileTypeFormat(node, ctx);
            }

            /// <summary>
            /// The node is passed as RSDataFileTypeFormat, so the owner hook can read its members
            /// without a cast.
            /// </summary>
            protected override void BeforeChildren(RSDataFileTypeFormat node, TContext ctx)
            {
                owner.BeforeChildrenDataFileTypeFormat(node, ctx);
            }

            protected override void AfterChildren(RSDataFileTypeFormat node, TContext ctx)
            {
                owner.AfterChildrenDataFileTypeFormat(node, ctx);
            }

            protected override void EnterNode(RSDataFileTypeFormat node, TContext ctx)
            {
                owner.EnterNodeDataFileTypeFormat(node, ctx);
            }

            protected override void ExitNode(RSDataFileTypeFormat node, TContext ctx)
            {
                owner.ExitNodeDataFileTypeFormat(node, ctx);
            }
        }

        /// <summary>
        /// Maps RSDistkeyOption onto the DistkeyOption hooks. The lower-case k in Distkey is
        /// matched exactly by the owner's method names, so renaming either side alone breaks the
        /// build.
        /// </summary>
        private class DistkeyOptionDelegate : AstDelegate<RSDistkeyOption, TContext>
        {
            /// <summary>
            /// Readonly provider reference, assigned only in the constructor below.
            /// </summary>
            private readonly RSDelegateProvider<TContext> owner;

            public DistkeyOptionDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSDistkeyOption node, TContext ctx)
            {
                owner.VisitDistkeyOption(node, ctx);
            }

            protected override void BeforeChildren(RSDistkeyOption node, TContext ctx)
            {
                owner.BeforeChildrenDistkeyOption(node, ctx);
            }

            protected override void AfterChildren(RSDistkeyOption node, TContext ctx)
            {
                owner.AfterChildrenDistkeyOption(node, ctx);
            }

            /// <summary>
            /// EnterNode and ExitNode are forwarded separately from BeforeChildren and
            /// AfterChildren, giving the owner four distinct points for this node besides Visit.
            /// </summary>
            protected override void EnterNode(RSDistkeyOption node, TContext ctx)
            {
                owner.EnterNodeDistkeyOption(node, ctx);
            }

            protected override void ExitNode(RSDistkeyOption node, TContext ctx)
            {
                owner.ExitNodeDistkeyOption(node, ctx);
            }
        }

        /// <summary>
        /// Maps RSDistStyleOption onto the DistStyleOption hooks, spelled with a capital S unlike
        /// Distkey. Apart from the node type and names, it has the same shape as
        /// DistkeyOptionDelegate.
        /// </summary>
        private class DistStyleOptionDelegate : AstDelegate<RSDistStyleOption, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            /// <summary>
            /// Takes the provider that owns the hooks and the request for the base class. Neither
            /// argument is checked here.
            /// </summary>
            public DistStyleOptionDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSDistStyleOption node, TContext ctx)
            {
                owner.VisitDistStyleOption(node, ctx);
            }

            protected override void BeforeChildren(RSDistStyleOption node, TContext ctx)
            {
                owner.BeforeChildrenDistStyleOption(node, ctx);
            }

            protected override void AfterChildren(RSDistStyleOption node, TContext ctx)
            {
                owner.AfterChildrenDistStyleOption(node, ctx);
            }

            protected override void EnterNode(RSDistStyleOption node, TContext ctx)
            {
                owner.EnterNodeDistStyleOption(node, ctx);
            }

            protected override void ExitNode(RSDistStyleOption node, TContext ctx)
            {
                owner.ExitNodeDistStyleOption(node, ctx);
            }
        }

        /// <summary>
        /// Forwards all five hooks for RSDropSchema nodes to the provider's DropSchema methods,
        /// with no filtering or reordering.
        /// </summary>
        private class DropSchemaDelegate : AstDelegate<RSDropSchema, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider so the overrides below can reach its DropSchema hooks. The
            /// delegate itself keeps no other data.
            /// </summary>
            public DropSchemaDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSDropSchema node, TContext ctx)
            {
                owner.VisitDropSchema(node, ctx);
            }

            protected override void BeforeChildren(RSDropSchema node, TContext ctx)
            {
                owner.BeforeChildrenDropSchema(node, ctx);
            }

            /// <summary>
            /// Called with the same ctx instance that BeforeChildrenDropSchema received for this
            /// node, as far as this delegate is concerned; it never replaces ctx.
            /// </summary>
            protected override void AfterChildren(RSDropSchema node, TContext ctx)
            {
                owner.AfterChildrenDropSchema(node, ctx);
            }

            protected override void EnterNode(RSDropSchema node, TContext ctx)
            {
                owner.EnterNodeDropSchema(node, ctx);
            }

            protected override void ExitNode(RSDropSchema node, TContext ctx)
            {
                owner.ExitNodeDropSchema(node, ctx);
            }
        }

        /// <summary>
        /// RSMergeRemoveDuplicates has its own delegate, separate from RSMergeStatement below, so
        /// the owner can treat this node type apart from the merge statement through its own hook
        /// names.
        /// </summary>
        private class MergeRemoveDuplicatesDelegate : AstDelegate<RSMergeRemoveDuplicates, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            /// <summary>
            /// Wires this delegate to its provider. The request is handed to the AstDelegate base
            /// unchanged.
            /// </summary>
            public MergeRemoveDuplicatesDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSMergeRemoveDuplicates node, TContext ctx)
            {
                owner.VisitMergeRemoveDuplicates(node, ctx);
            }

            protected override void BeforeChildren(RSMergeRemoveDuplicates node, TContext ctx)
            {
                owner.BeforeChildrenMergeRemoveDuplicates(node, ctx);
            }

            protected override void AfterChildren(RSMergeRemoveDuplicates node, TContext ctx)
            {
                owner.AfterChildrenMergeRemoveDuplicates(node, ctx);
            }

            protected override void EnterNode(RSMergeRemoveDuplicates node, TContext ctx)
            {
                owner.EnterNodeMergeRemoveDuplicates(node, ctx);
            }

            protected override void ExitNode(RSMergeRemoveDuplicates node, TContext ctx)
            {
                owner.ExitNodeMergeRemoveDuplicates(node, ctx);
            }
        }

        /// <summary>
        /// Dispatches RSMergeStatement nodes to the MergeStatement hooks. Hooks for
        /// RSMergeRemoveDuplicates nodes go through their own delegate above, not through this one.
        /// </summary>
        private class MergeStatementDelegate : AstDelegate<RSMergeStatement, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            public MergeStatementDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSMergeStatement node, TContext ctx)
            {
                owner.VisitMergeStatement(node, ctx);
            }

            protected override void BeforeChildren(RSMergeStatement node, TContext ctx)
            {
                owner.BeforeChildrenMergeStatement(node, ctx);
            }

            /// <summary>
            /// Runs for the statement node itself; any RSMergeRemoveDuplicates node is reported
            /// through the separate MergeRemoveDuplicates hooks instead.
            /// </summary>
            protected override void AfterChildren(RSMergeStatement node, TContext ctx)
            {
                owner.AfterChildrenMergeStatement(node, ctx);
            }

            protected override void EnterNode(RSMergeStatement node, TContext ctx)
            {
                owner.EnterNodeMergeStatement(node, ctx);
            }

            protected override void ExitNode(RSMergeStatement node, TContext ctx)
            {
                owner.ExitNodeMergeStatement(node, ctx);
            }
        }

        /// <summary>
        /// Pass-through for RSNameAndParameters nodes. Each override hands its node and ctx to the
        /// matching NameAndParameters hook on the owner.
        /// </summary>
        private class NameAndParametersDelegate : AstDelegate<RSNameAndParameters, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            /// <summary>
            /// The readonly owner set here is the only route from this delegate to the provider's
            /// hook methods.
            /// </summary>
            public NameAndParametersDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSNameAndParameters node, TContext ctx)
            {
                owner.VisitNameAndParameters(node, ctx);
            }

            protected override void BeforeChildren(RSNameAndParameters node, TContext ctx)
            {
                owner.BeforeChildrenNameAndParameters(node, ctx);
            }

            protected override void AfterChildren(RSNameAndParameters node, TContext ctx)
            {
                owner.AfterChildrenNameAndParameters(node, ctx);
            }

            protected override void EnterNode(RSNameAndParameters node, TContext ctx)
            {
                owner.EnterNodeNameAndParameters(node, ctx);
            }

            protected override void ExitNode(RSNameAndParameters node, TContext ctx)
            {
                owner.ExitNodeNameAndParameters(node, ctx);
            }
        }

        /// <summary>
        /// Dispatches RSNonAtomic nodes to the NonAtomic hooks. The delegate inspects nothing on
        /// the node, so every RSNonAtomic node is treated the same way here.
        /// </summary>
        private class NonAtomicDelegate : AstDelegate<RSNonAtomic, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            public NonAtomicDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// A void call, so the result of VisitNonAtomic can reach later steps only through ctx
            /// or the owner's own state.
            /// </summary>
            protected override void Visit(RSNonAtomic node, TContext ctx)
            {
                owner.VisitNonAtomic(node, ctx);
            }

            protected override void BeforeChildren(RSNonAtomic node, TContext ctx)
            {
                owner.BeforeChildrenNonAtomic(node, ctx);
            }

            protected override void AfterChildren(RSNonAtomic node, TContext ctx)
            {
                owner.AfterChildrenNonAtomic(node, ctx);
            }

            protected override void EnterNode(RSNonAtomic node, TContext ctx)
            {
                owner.EnterNodeNonAtomic(node, ctx);
            }

            protected override void ExitNode(RSNonAtomic node, TContext ctx)
            {
                owner.ExitNodeNonAtomic(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for RSObjectTransformFunction nodes, typed on that class, to the
        /// ObjectTransformFunction methods of the provider.
        /// </summary>
        private class ObjectTransformFunctionDelegate : AstDelegate<RSObjectTransformFunction, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            /// <summary>
            /// Same construction as the other delegates: the request goes to the base, and the
            /// owner is kept for the forwarding calls.
            /// </summary>
            public ObjectTransformFunctionDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSObjectTransformFunction node, TContext ctx)
            {
                owner.VisitObjectTransformFunction(node, ctx);
            }

            protected override void BeforeChildren(RSObjectTransformFunction node, TContext ctx)
            {
                owner.BeforeChildrenObjectTransformFunction(node, ctx);
            }

            protected override void AfterChildren(RSObjectTransformFunction node, TContext ctx)
            {
                owner.AfterChildrenObjectTransformFunction(node, ctx);
            }

            protected override void EnterNode(RSObjectTransformFunction node, TContext ctx)
            {
                owner.EnterNodeObjectTransformFunction(node, ctx);
            }

            protected override void ExitNode(RSObjectTransformFunction node, TContext ctx)
            {
                owner.ExitNodeObjectTransformFunction(node, ctx);
            }
        }

        /// <summary>
        /// Routes RSPartitionLocation nodes to the PartitionLocation hooks. It is separate from
        /// PartitionByDelegate at the end of the file, so the two node types never share hook
        /// methods here.
        /// </summary>
        private class PartitionLocationDelegate : AstDelegate<RSPartitionLocation, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            public PartitionLocationDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSPartitionLocation node, TContext ctx)
            {
                owner.VisitPartitionLocation(node, ctx);
            }

            /// <summary>
            /// Forwarded before the node's children are processed, assuming the base class follows
            /// its hook names. This delegate adds nothing between the hook and the owner call.
            /// </summary>
            protected override void BeforeChildren(RSPartitionLocation node, TContext ctx)
            {
                owner.BeforeChildrenPartitionLocation(node, ctx);
            }

            protected override void AfterChildren(RSPartitionLocation node, TContext ctx)
            {
                owner.AfterChildrenPartitionLocation(node, ctx);
            }

            protected override void EnterNode(RSPartitionLocation node, TContext ctx)
            {
                owner.EnterNodePartitionLocation(node, ctx);
            }

            protected override void ExitNode(RSPartitionLocation node, TContext ctx)
            {
                owner.ExitNodePartitionLocation(node, ctx);
            }
        }

        /// <summary>
        /// Routes RSPriorColumnExpr nodes to the PriorColumnExpr hooks, passing the expression node
        /// through without evaluating or copying it.
        /// </summary>
        private class PriorColumnExprDelegate : AstDelegate<RSPriorColumnExpr, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the provider so the overrides can call its PriorColumnExpr methods. No other
            /// setup is done.
            /// </summary>
            public PriorColumnExprDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSPriorColumnExpr node, TContext ctx)
            {
                owner.VisitPriorColumnExpr(node, ctx);
            }

            protected override void BeforeChildren(RSPriorColumnExpr node, TContext ctx)
            {
                owner.BeforeChildrenPriorColumnExpr(node, ctx);
            }

            protected override void AfterChildren(RSPriorColumnExpr node, TContext ctx)
            {
                owner.AfterChildrenPriorColumnExpr(node, ctx);
            }

            protected override void EnterNode(RSPriorColumnExpr node, TContext ctx)
            {
                owner.EnterNodePriorColumnExpr(node, ctx);
            }

            protected override void ExitNode(RSPriorColumnExpr node, TContext ctx)
            {
                owner.ExitNodePriorColumnExpr(node, ctx);
            }
        }

        /// <summary>
        /// RSQuotaClause, RSQuotaSize and RSQuotaUnlimited each get their own delegate and hook
        /// set. The owner therefore tells them apart by which method is called rather than by
        /// testing the node's type.
        /// </summary>
        private class QuotaClauseDelegate : AstDelegate<RSQuotaClause, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider reference for the QuotaClause hooks and passes the request to
            /// the base.
            /// </summary>
            public QuotaClauseDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSQuotaClause node, TContext ctx)
            {
                owner.VisitQuotaClause(node, ctx);
            }

            protected override void BeforeChildren(RSQuotaClause node, TContext ctx)
            {
                owner.BeforeChildrenQuotaClause(node, ctx);
            }

            protected override void AfterChildren(RSQuotaClause node, TContext ctx)
            {
                owner.AfterChildrenQuotaClause(node, ctx);
            }

            protected override void EnterNode(RSQuotaClause node, TContext ctx)
            {
                owner.EnterNodeQuotaClause(node, ctx);
            }

            protected override void ExitNode(RSQuotaClause node, TContext ctx)
            {
                owner.ExitNodeQuotaClause(node, ctx);
            }
        }

        /// <summary>
        /// Dispatches RSQuotaSize nodes to the QuotaSize hooks. It has the same shape as the
        /// QuotaClause and QuotaUnlimited delegates around it.
        /// </summary>
        private class QuotaSizeDelegate : AstDelegate<RSQuotaSize, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            public QuotaSizeDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSQuotaSize node, TContext ctx)
            {
                owner.VisitQuotaSize(node, ctx);
            }

            protected override void BeforeChildren(RSQuotaSize node, TContext ctx)
            {
                owner.BeforeChildrenQuotaSize(node, ctx);
            }

            /// <summary>
            /// Forwards after this node's children have been handled, by the naming of the base
            /// hook. The ctx is passed unchanged.
            /// </summary>
            protected override void AfterChildren(RSQuotaSize node, TContext ctx)
            {
                owner.AfterChildrenQuotaSize(node, ctx);
            }

            protected override void EnterNode(RSQuotaSize node, TContext ctx)
            {
                owner.EnterNodeQuotaSize(node, ctx);
            }

            protected override void ExitNode(RSQuotaSize node, TContext ctx)
            {
                owner.ExitNodeQuotaSize(node, ctx);
            }
        }

        /// <summary>
        /// Dispatches RSQuotaUnlimited nodes to the QuotaUnlimited hooks, with no state beyond the
        /// owner reference.
        /// </summary>
        private class QuotaUnlimitedDelegate : AstDelegate<RSQuotaUnlimited, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            public QuotaUnlimitedDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Hands the node to VisitQuotaUnlimited. Hooks for the sibling quota node types are
            /// not involved.
            /// </summary>
            protected override void Visit(RSQuotaUnlimited node, TContext ctx)
            {
                owner.VisitQuotaUnlimited(node, ctx);
            }

            protected override void BeforeChildren(RSQuotaUnlimited node, TContext ctx)
            {
                owner.BeforeChildrenQuotaUnlimited(node, ctx);
            }

            protected override void AfterChildren(RSQuotaUnlimited node, TContext ctx)
            {
                owner.AfterChildrenQuotaUnlimited(node, ctx);
            }

            protected override void EnterNode(RSQuotaUnlimited node, TContext ctx)
            {
                owner.EnterNodeQuotaUnlimited(node, ctx);
            }

            protected override void ExitNode(RSQuotaUnlimited node, TContext ctx)
            {
                owner.ExitNodeQuotaUnlimited(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for RSSelectBody nodes to the SelectBody methods. Any handling of a
        /// select body is therefore in the owner, not in this class.
        /// </summary>
        private class SelectBodyDelegate : AstDelegate<RSSelectBody, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            /// <summary>
            /// Connects the delegate to its provider. The request argument is passed only to the
            /// base constructor.
            /// </summary>
            public SelectBodyDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSSelectBody node, TContext ctx)
            {
                owner.VisitSelectBody(node, ctx);
            }

            protected override void BeforeChildren(RSSelectBody node, TContext ctx)
            {
                owner.BeforeChildrenSelectBody(node, ctx);
            }

            protected override void AfterChildren(RSSelectBody node, TContext ctx)
            {
                owner.AfterChildrenSelectBody(node, ctx);
            }

            protected override void EnterNode(RSSelectBody node, TContext ctx)
            {
                owner.EnterNodeSelectBody(node, ctx);
            }

            protected override void ExitNode(RSSelectBody node, TContext ctx)
            {
                owner.ExitNodeSelectBody(node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for RSShowProcedure nodes to the ShowProcedure methods on the owner,
        /// unchanged.
        /// </summary>
        private class ShowProcedureDelegate : AstDelegate<RSShowProcedure, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            public ShowProcedureDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSShowProcedure node, TContext ctx)
            {
                owner.VisitShowProcedure(node, ctx);
            }

            /// <summary>
            /// Called with the node typed as RSShowProcedure, so the owner hook can read its
            /// members without a cast.
            /// </summary>
            protected override void BeforeChildren(RSShowProcedure node, TContext ctx)
            {
                owner.BeforeChildrenShowProcedure(node, ctx);
            }

            protected override void AfterChildren(RSShowProcedure node, TContext ctx)
            {
                owner.AfterChildrenShowProcedure(node, ctx);
            }

            protected override void EnterNode(RSShowProcedure node, TContext ctx)
            {
                owner.EnterNodeShowProcedure(node, ctx);
            }

            protected override void ExitNode(RSShowProcedure node, TContext ctx)
            {
                owner.ExitNodeShowProcedure(node, ctx);
            }
        }

        /// <summary>
        /// RSSortkeyAuto and RSSortkeyColumns are handled by two delegates. The owner sees which of
        /// the two node types it has from the hook name, without a type check.
        /// </summary>
        private class SortkeyAutoDelegate : AstDelegate<RSSortkeyAuto, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider for the SortkeyAuto hooks. The base keeps the request.
            /// </summary>
            public SortkeyAutoDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSSortkeyAuto node, TContext ctx)
            {
                owner.VisitSortkeyAuto(node, ctx);
            }

            protected override void BeforeChildren(RSSortkeyAuto node, TContext ctx)
            {
                owner.BeforeChildrenSortkeyAuto(node, ctx);
            }

            protected override void AfterChildren(RSSortkeyAuto node, TContext ctx)
            {
                owner.AfterChildrenSortkeyAuto(node, ctx);
            }

            protected override void EnterNode(RSSortkeyAuto node, TContext ctx)
            {
                owner.EnterNodeSortkeyAuto(node, ctx);
            }

            protected override void ExitNode(RSSortkeyAuto node, TContext ctx)
            {
                owner.ExitNodeSortkeyAuto(node, ctx);
            }
        }

        /// <summary>
        /// Dispatches RSSortkeyColumns nodes to the SortkeyColumns hooks. It has the same five
        /// forwarding calls as SortkeyAutoDelegate, but with its own node type.
        /// </summary>
        private class SortkeyColumnsDelegate : AstDelegate<RSSortkeyColumns, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            public SortkeyColumnsDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSSortkeyColumns node, TContext ctx)
            {
                owner.VisitSortkeyColumns(node, ctx);
            }

            protected override void BeforeChildren(RSSortkeyColumns node, TContext ctx)
            {
                owner.BeforeChildrenSortkeyColumns(node, ctx);
            }

            /// <summary>
            /// Forwarded with the same ctx instance as the matching BeforeChildren call, since this
            /// delegate never swaps it.
            /// </summary>
            protected override void AfterChildren(RSSortkeyColumns node, TContext ctx)
            {
                owner.AfterChildrenSortkeyColumns(node, ctx);
            }

            protected override void EnterNode(RSSortkeyColumns node, TContext ctx)
            {
                owner.EnterNodeSortkeyColumns(node, ctx);
            }

            protected override void ExitNode(RSSortkeyColumns node, TContext ctx)
            {
                owner.ExitNodeSortkeyColumns(node, ctx);
            }
        }

        /// <summary>
        /// Unlike the other delegates, this one does not pass its node type through. Each hook
        /// casts the RSStat node to PgStat and calls the Stat hooks that take a PgStat, so RSStat
        /// nodes are handled through that PgStat-typed path.
        /// </summary>
        private class StatDelegate : AstDelegate<RSStat, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            public StatDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSStat node, TContext ctx)
            {
                // The explicit cast to PgStat selects the PgStat-typed VisitStat. If the node
                // cannot be converted to PgStat at run time, the cast throws before the owner is
                // called.
                owner.VisitStat((PgStat)node, ctx);
            }

            protected override void BeforeChildren(RSStat node, TContext ctx)
            {
                // Same PgStat cast as in Visit, so the before-children hook for RSStat nodes
                // shares the PgStat-typed method.
                owner.BeforeChildrenStat((PgStat)node, ctx);
            }

            protected override void AfterChildren(RSStat node, TContext ctx)
            {
                owner.AfterChildrenStat((PgStat)node, ctx);
            }

            protected override void EnterNode(RSStat node, TContext ctx)
            {
                // Enter and exit also go through the PgStat-typed Stat hooks, which keeps all five
                // hooks for RSStat on the same methods.
                owner.EnterNodeStat((PgStat)node, ctx);
            }

            protected override void ExitNode(RSStat node, TContext ctx)
            {
                owner.ExitNodeStat((PgStat)node, ctx);
            }
        }

        /// <summary>
        /// Forwards hooks for RSSysdateFunction nodes to the SysdateFunction methods. The function
        /// node is passed as is, without being evaluated here.
        /// </summary>
        private class SysdateFunctionDelegate : AstDelegate<RSSysdateFunction, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the provider for the SysdateFunction hooks. The request goes to the base.
            /// </summary>
            public SysdateFunctionDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSSysdateFunction node, TContext ctx)
            {
                owner.VisitSysdateFunction(node, ctx);
            }

            protected override void BeforeChildren(RSSysdateFunction node, TContext ctx)
            {
                owner.BeforeChildrenSysdateFunction(node, ctx);
            }

            protected override void AfterChildren(RSSysdateFunction node, TContext ctx)
            {
                owner.AfterChildrenSysdateFunction(node, ctx);
            }

            protected override void EnterNode(RSSysdateFunction node, TContext ctx)
            {
                owner.EnterNodeSysdateFunction(node, ctx);
            }

            protected override void ExitNode(RSSysdateFunction node, TContext ctx)
            {
                owner.ExitNodeSysdateFunction(node, ctx);
            }
        }

        /// <summary>
        /// Routes RSTopClause nodes to the TopClause hooks, passing each node and ctx straight
        /// through.
        /// </summary>
        private class TopClauseDelegate : AstDelegate<RSTopClause, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            public TopClauseDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSTopClause node, TContext ctx)
            {
                owner.VisitTopClause(node, ctx);
            }

            protected override void BeforeChildren(RSTopClause node, TContext ctx)
            {
                owner.BeforeChildrenTopClause(node, ctx);
            }

            /// <summary>
            /// Forwarded after the clause's children, by the base's hook naming. This delegate
            /// neither reads nor changes the clause.
            /// </summary>
            protected override void AfterChildren(RSTopClause node, TContext ctx)
            {
                owner.AfterChildrenTopClause(node, ctx);
            }

            protected override void EnterNode(RSTopClause node, TContext ctx)
            {
                owner.EnterNodeTopClause(node, ctx);
            }

            protected override void ExitNode(RSTopClause node, TContext ctx)
            {
                owner.ExitNodeTopClause(node, ctx);
            }
        }

        /// <summary>
        /// Routes RSEncryptedOption nodes to the EncryptedOption hooks. Like the manifest and
        /// parallel option delegates below, it only forwards calls.
        /// </summary>
        private class EncryptedOptionDelegate : AstDelegate<RSEncryptedOption, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the owner so the EncryptedOption calls reach the provider that built this
            /// delegate.
            /// </summary>
            public EncryptedOptionDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSEncryptedOption node, TContext ctx)
            {
                owner.VisitEncryptedOption(node, ctx);
            }

            protected override void BeforeChildren(RSEncryptedOption node, TContext ctx)
            {
                owner.BeforeChildrenEncryptedOption(node, ctx);
            }

            protected override void AfterChildren(RSEncryptedOption node, TContext ctx)
            {
                owner.AfterChildrenEncryptedOption(node, ctx);
            }

            protected override void EnterNode(RSEncryptedOption node, TContext ctx)
            {
                owner.EnterNodeEncryptedOption(node, ctx);
            }

            protected override void ExitNode(RSEncryptedOption node, TContext ctx)
            {
                owner.ExitNodeEncryptedOption(node, ctx);
            }
        }

        /// <summary>
        /// Dispatches RSManifestOption nodes to the ManifestOption hooks, giving the owner one
        /// named method per hook for this option.
        /// </summary>
        private class ManifestOptionDelegate : AstDelegate<RSManifestOption, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            public ManifestOptionDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSManifestOption node, TContext ctx)
            {
                owner.VisitManifestOption(node, ctx);
            }

            protected override void BeforeChildren(RSManifestOption node, TContext ctx)
            {
                owner.BeforeChildrenManifestOption(node, ctx);
            }

            /// <summary>
            /// The hook returns void, so any result for the manifest option has to live in ctx or
            /// in the owner.
            /// </summary>
            protected override void AfterChildren(RSManifestOption node, TContext ctx)
            {
                owner.AfterChildrenManifestOption(node, ctx);
            }

            protected override void EnterNode(RSManifestOption node, TContext ctx)
            {
                owner.EnterNodeManifestOption(node, ctx);
            }

            protected override void ExitNode(RSManifestOption node, TContext ctx)
            {
                owner.ExitNodeManifestOption(node, ctx);
            }
        }

        /// <summary>
        /// Dispatches RSParallelOption nodes to the ParallelOption hooks, with the node and ctx
        /// passed unchanged.
        /// </summary>
        private class ParallelOptionDelegate : AstDelegate<RSParallelOption, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            /// <summary>
            /// Same construction pattern: the request goes to the base constructor, and the
            /// readonly owner is set once.
            /// </summary>
            public ParallelOptionDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSParallelOption node, TContext ctx)
            {
                owner.VisitParallelOption(node, ctx);
            }

            protected override void BeforeChildren(RSParallelOption node, TContext ctx)
            {
                owner.BeforeChildrenParallelOption(node, ctx);
            }

            protected override void AfterChildren(RSParallelOption node, TContext ctx)
            {
                owner.AfterChildrenParallelOption(node, ctx);
            }

            protected override void EnterNode(RSParallelOption node, TContext ctx)
            {
                owner.EnterNodeParallelOption(node, ctx);
            }

            protected override void ExitNode(RSParallelOption node, TContext ctx)
            {
                owner.ExitNodeParallelOption(node, ctx);
            }
        }

        private partial class PartitionByDelegate : AstDelegate<RSPartitionBy, TContext>
        {
            /// <summary>
            /// Readonly provider reference used by this delegate's hooks, like the owner field in
            /// the other delegates here.
            /// </summary>
            private readonly RSDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the provider for the PartitionBy hooks and hands the request to the
            /// AstDelegate base. No null check is made on either argument.
            /// </summary>
            public PartitionByDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
        }
    }
}
