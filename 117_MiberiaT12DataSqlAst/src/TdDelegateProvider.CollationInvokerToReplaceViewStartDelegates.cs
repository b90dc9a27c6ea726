/*
 * Routes visitor callbacks for a set of Td* AST node types to handler methods on the enclosing
 * TdDelegateProvider. Every nested delegate derives from AstDelegate for one node type and
 * forwards each hook it overrides to the owner method named after that hook and node type, passing
 * the node and context along. Most delegates override all five hooks (Visit, BeforeChildren,
 * AfterChildren, EnterNode, ExitNode) and keep a readonly owner reference set in their
 * constructor, while the VisitorRequest goes to the AstDelegate base. No delegate holds traversal
 * state of its own, so per-run data lives in TContext or in the provider. When and in what order
 * the hooks fire is decided by AstDelegate and its callers, not here.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast{
    [DelegateProviderBase.DelegateProviderRoot(1, 871)]
    public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        private partial class CollationInvokerDelegate: AstDelegate<TdCollationInvoker, TContext>
        {
            /// <summary>
            /// Forwards the Visit hook to owner.VisitCollationInvoker with node and ctx unchanged,
            /// with no check, cast or added state, so all Visit behaviour for TdCollationInvoker
            /// lives in the provider.
            /// </summary>
            protected override void Visit(TdCollationInvoker node, TContext ctx)
            {
                owner.VisitCollationInvoker(node, ctx);
            }

            /// <summary>
            /// The traversal in AstDelegate decides when BeforeChildren fires; this override only
            /// hands the call to owner.BeforeChildrenCollationInvoker.
            /// </summary>
            protected override void BeforeChildren(TdCollationInvoker node, TContext ctx)
            {
                owner.BeforeChildrenCollationInvoker(node, ctx);
            }

            /// <summary>
            /// The owner's AfterChildrenCollationInvoker receives the same node and ctx objects
            /// that the earlier hooks for this node received.
            /// </summary>
            protected override void AfterChildren(TdCollationInvoker node, TContext ctx)
            {
                owner.AfterChildrenCollationInvoker(node, ctx);
            }

            /// <summary>
            /// EnterNode is forwarded like the other hooks, and the delegate keeps nothing between
            /// calls. Any bookkeeping that must pair EnterNode with ExitNode therefore has to live
            /// in the owner's handlers or in ctx.
            /// </summary>
            protected override void EnterNode(TdCollationInvoker node, TContext ctx)
            {
                owner.EnterNodeCollationInvoker(node, ctx);
            }

            protected override void ExitNode(TdCollationInvoker node, TContext ctx)
            {
                owner.ExitNodeCollationInvoker(node, ctx);
            }
        }        

        /// <summary>
        /// Binds TdExternalDataAccess nodes to the provider's ExternalDataAccess handlers. As a
        /// private nested class, it can only be created from inside TdDelegateProvider.
        /// </summary>
        private class ExternalDataAccessDelegate: AstDelegate<TdExternalDataAccess, TContext>
        {
            /// <summary>
            /// The target of every forwarded hook. It is readonly and assigned only in the
            /// constructor, so the delegate stays bound to one provider instance for its whole
            /// life.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Only the owner is kept here, and the VisitorRequest is handed to the AstDelegate
            /// base constructor. There is no null check, so a null owner shows up as a
            /// NullReferenceException on the first hook call rather than at construction.
            /// </summary>
            public ExternalDataAccessDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// ctx is passed as the generic parameter. If TContext is a value type, the owner gets
            /// a copy, and its changes do not flow back to the caller of Visit.
            /// </summary>
            protected override void Visit(TdExternalDataAccess node, TContext ctx)
            {
                owner.VisitExternalDataAccess(node, ctx);
            }

            protected override void BeforeChildren(TdExternalDataAccess node, TContext ctx)
            {
                owner.BeforeChildrenExternalDataAccess(node, ctx);
            }

            protected override void AfterChildren(TdExternalDataAccess node, TContext ctx)
            {
                owner.AfterChildrenExternalDataAccess(node, ctx);
            }

            protected override void EnterNode(TdExternalDataAccess node, TContext ctx)
            {
                owner.EnterNodeExternalDataAccess(node, ctx);
            }

            /// <summary>
            /// ExitNode ends the run of five hooks this delegate forwards. Each one maps one-to-one
            /// onto an owner method with the matching prefix.
            /// </summary>
            protected override void ExitNode(TdExternalDataAccess node, TContext ctx)
            {
                owner.ExitNodeExternalDataAccess(node, ctx);
            }
        }        

        /// <summary>
        /// Binds TdExternalName nodes to the provider's ExternalName handlers. Its structure is the
        /// same as the other delegates: one owner field, one constructor, and five forwarding
        /// hooks.
        /// </summary>
        private class ExternalNameDelegate: AstDelegate<TdExternalName, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// The base constructor receives the request first, and the owner is stored afterwards.
            /// Nothing in the base call can see owner, so the order matters only if AstDelegate
            /// calls overridden hooks during its own construction.
            /// </summary>
            public ExternalNameDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Visit for TdExternalName calls owner.VisitExternalName, with no filtering on node
            /// content.
            /// </summary>
            protected override void Visit(TdExternalName node, TContext ctx)
            {
                owner.VisitExternalName(node, ctx);
            }

            protected override void BeforeChildren(TdExternalName node, TContext ctx)
            {
                owner.BeforeChildrenExternalName(node, ctx);
            }

            protected override void AfterChildren(TdExternalName node, TContext ctx)
            {
                owner.AfterChildrenExternalName(node, ctx);
            }

            protected override void EnterNode(TdExternalName node, TContext ctx)
            {
                owner.EnterNodeExternalName(node, ctx);
            }

            /// <summary>
            /// A renamed owner method such as ExitNodeExternalName must be renamed here too,
            /// because this is the only link between the hook and the handler.
            /// </summary>
            protected override void ExitNode(TdExternalName node, TContext ctx)
            {
                owner.ExitNodeExternalName(node, ctx);
            }
        }        

        /// <summary>
        /// Binds TdParameterStyleKeywords nodes to the provider's ParameterStyleKeywords handlers.
        /// </summary>
        private class ParameterStyleKeywordsDelegate: AstDelegate<TdParameterStyleKeywords, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public ParameterStyleKeywordsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Passes node straight through. Whether a null node can arrive here depends on
            /// AstDelegate, and this override adds no guard of its own.
            /// </summary>
            protected override void Visit(TdParameterStyleKeywords node, TContext ctx)
            {
                owner.VisitParameterStyleKeywords(node, ctx);
            }

            /// <summary>
            /// BeforeChildren and AfterChildren bracket the child visits of a
            /// TdParameterStyleKeywords node. The owner sees both through the two matching
            /// handlers.
            /// </summary>
            protected override void BeforeChildren(TdParameterStyleKeywords node, TContext ctx)
            {
                owner.BeforeChildrenParameterStyleKeywords(node, ctx);
            }

            protected override void AfterChildren(TdParameterStyleKeywords node, TContext ctx)
            {
                owner.AfterChildrenParameterStyleKeywords(node, ctx);
            }

            protected override void EnterNode(TdParameterStyleKeywords node, TContext ctx)
            {
                owner.EnterNodeParameterStyleKeywords(node, ctx);
            }

            protected override void ExitNode(TdParameterStyleKeywords node, TContext ctx)
            {
                owner.ExitNodeParameterStyleKeywords(node, ctx);
            }
        }        

        /// <summary>
        /// Binds TdReferencesClause nodes to the provider's ReferencesClause handlers, forwarding
        /// all five hooks.
        /// </summary>
        private class ReferencesClauseDelegate: AstDelegate<TdReferencesClause, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the provider so that each hook can reach the ReferencesClause handlers without
            /// a lookup.
            /// </summary>
            public ReferencesClauseDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The owner's VisitReferencesClause receives the node at its own static type,
            /// TdReferencesClause, so overload resolution is fixed by this call site.
            /// </summary>
            protected override void Visit(TdReferencesClause node, TContext ctx)
            {
                owner.VisitReferencesClause(node, ctx);
            }

            protected override void BeforeChildren(TdReferencesClause node, TContext ctx)
            {
                owner.BeforeChildrenReferencesClause(node, ctx);
            }

            protected override void AfterChildren(TdReferencesClause node, TContext ctx)
            {
                owner.AfterChildrenReferencesClause(node, ctx);
            }

            protected override void EnterNode(TdReferencesClause node, TContext ctx)
            {
                owner.EnterNodeReferencesClause(node, ctx);
            }

            protected override void ExitNode(TdReferencesClause node, TContext ctx)
            {
                owner.ExitNodeReferencesClause(node, ctx);
            }
        }        

        /// <summary>
        /// Binds TdReplaceFunctionStart nodes to the provider's ReplaceFunctionStart handlers.
        /// </summary>
        private class ReplaceFunctionStartDelegate: AstDelegate<TdReplaceFunctionStart, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public ReplaceFunctionStartDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit with no return value, so any result of handling this node has to be
            /// recorded through ctx or the provider.
            /// </summary>
            protected override void Visit(TdReplaceFunctionStart node, TContext ctx)
            {
                owner.VisitReplaceFunctionStart(node, ctx);
            }

            protected override void BeforeChildren(TdReplaceFunctionStart node, TContext ctx)
            {
                owner.BeforeChildrenReplaceFunctionStart(node, ctx);
            }

            protected override void AfterChildren(TdReplaceFunctionStart node, TContext ctx)
            {
                owner.AfterChildrenReplaceFunctionStart(node, ctx);
            }

            protected override void EnterNode(TdReplaceFunctionStart node, TContext ctx)
            {
                owner.EnterNodeReplaceFunctionStart(node, ctx);
            }

            /// <summary>
            /// ExitNode is forwarded last in this class's listing. The order of the methods here
            /// does not set the order in which the traversal calls them.
            /// </summary>
            protected override void ExitNode(TdReplaceFunctionStart node, TContext ctx)
            {
                owner.ExitNodeReplaceFunctionStart(node, ctx);
            }
        }        

        /// <summary>
        /// Binds TdReturnExpr nodes to the provider's ReturnExpr handlers.
        /// </summary>
        private class ReturnExprDelegate: AstDelegate<TdReturnExpr, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public ReturnExprDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// owner.VisitReturnExpr gets the node and the caller's ctx unchanged, so the handler
            /// sees exactly what the traversal passed in.
            /// </summary>
            protected override void Visit(TdReturnExpr node, TContext ctx)
            {
                owner.VisitReturnExpr(node, ctx);
            }

            protected override void BeforeChildren(TdReturnExpr node, TContext ctx)
            {
                owner.BeforeChildrenReturnExpr(node, ctx);
            }

            protected override void AfterChildren(TdReturnExpr node, TContext ctx)
            {
                owner.AfterChildrenReturnExpr(node, ctx);
            }

            protected override void EnterNode(TdReturnExpr node, TContext ctx)
            {
                owner.EnterNodeReturnExpr(node, ctx);
            }

            protected override void ExitNode(TdReturnExpr node, TContext ctx)
            {
                owner.ExitNodeReturnExpr(node, ctx);
            }
        }        

        /// <summary>
        /// Binds TdSpecificLanguage nodes to the provider's SpecificLanguage handlers.
        /// </summary>
        private class SpecificLanguageDelegate: AstDelegate<TdSpecificLanguage, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public SpecificLanguageDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// A single forwarding call. An exception thrown by owner.VisitSpecificLanguage
            /// propagates out of Visit uncaught.
            /// </summary>
            protected override void Visit(TdSpecificLanguage node, TContext ctx)
            {
                owner.VisitSpecificLanguage(node, ctx);
            }

            protected override void BeforeChildren(TdSpecificLanguage node, TContext ctx)
            {
                owner.BeforeChildrenSpecificLanguage(node, ctx);
            }

            protected override void AfterChildren(TdSpecificLanguage node, TContext ctx)
            {
                owner.AfterChildrenSpecificLanguage(node, ctx);
            }

            protected override void EnterNode(TdSpecificLanguage node, TContext ctx)
            {
                owner.EnterNodeSpecificLanguage(node, ctx);
            }

            protected override void ExitNode(TdSpecificLanguage node, TContext ctx)
            {
                owner.ExitNodeSpecificLanguage(node, ctx);
            }
        }        

        /// <summary>
        /// Binds TdVaryingClause nodes to the provider's VaryingClause handlers.
        /// </summary>
        private class VaryingClauseDelegate: AstDelegate<TdVaryingClause, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public VaryingClauseDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to owner.VisitVaryingClause. No other handler on the owner is called from
            /// this hook.
            /// </summary>
            protected override void Visit(TdVaryingClause node, TContext ctx)
            {
                owner.VisitVaryingClause(node, ctx);
            }

            protected override void BeforeChildren(TdVaryingClause node, TContext ctx)
            {
                owner.BeforeChildrenVaryingClause(node, ctx);
            }

            protected override void AfterChildren(TdVaryingClause node, TContext ctx)
            {
                owner.AfterChildrenVaryingClause(node, ctx);
            }

            protected override void EnterNode(TdVaryingClause node, TContext ctx)
            {
                owner.EnterNodeVaryingClause(node, ctx);
            }

            protected override void ExitNode(TdVaryingClause node, TContext ctx)
            {
                owner.ExitNodeVaryingClause(node, ctx);
            }
        }        

        /// <summary>
        /// Binds TdVaryingColumnsOption nodes to the provider's VaryingColumnsOption handlers.
        /// </summary>
        private class VaryingColumnsOptionDelegate: AstDelegate<TdVaryingColumnsOption, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public VaryingColumnsOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// owner.VisitVaryingColumnsOption takes the node typed as TdVaryingColumnsOption, so
            /// no cast is needed here.
            /// </summary>
            protected override void Visit(TdVaryingColumnsOption node, TContext ctx)
            {
                owner.VisitVaryingColumnsOption(node, ctx);
            }

            protected override void BeforeChildren(TdVaryingColumnsOption node, TContext ctx)
            {
                owner.BeforeChildrenVaryingColumnsOption(node, ctx);
            }

            protected override void AfterChildren(TdVaryingColumnsOption node, TContext ctx)
            {
                owner.AfterChildrenVaryingColumnsOption(node, ctx);
            }

            protected override void EnterNode(TdVaryingColumnsOption node, TContext ctx)
            {
                owner.EnterNodeVaryingColumnsOption(node, ctx);
            }

            protected override void ExitNode(TdVaryingColumnsOption node, TContext ctx)
            {
                owner.ExitNodeVaryingColumnsOption(node, ctx);
            }
        }        

        /// <summary>
        /// Binds TdVaryingUsingFunctionOption nodes to the provider's VaryingUsingFunctionOption
        /// handlers.
        /// </summary>
        private class VaryingUsingFunctionOptionDelegate: AstDelegate<TdVaryingUsingFunctionOption, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public VaryingUsingFunctionOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit unchanged, with node and ctx passed in the same order as every other
            /// delegate here.
            /// </summary>
            protected override void Visit(TdVaryingUsingFunctionOption node, TContext ctx)
            {
                owner.VisitVaryingUsingFunctionOption(node, ctx);
            }

            protected override void BeforeChildren(TdVaryingUsingFunctionOption node, TContext ctx)
            {
                owner.BeforeChildrenVaryingUsingFunctionOption(node, ctx);
            }

            protected override void AfterChildren(TdVaryingUsingFunctionOption node, TContext ctx)
            {
                owner.AfterChildrenVaryingUsingFunctionOption(node, ctx);
            }

            protected override void EnterNode(TdVaryingUsingFunctionOption node, TContext ctx)
            {
                owner.EnterNodeVaryingUsingFunctionOption(node, ctx);
            }

            protected override void ExitNode(TdVaryingUsingFunctionOption node, TContext ctx)
            {
                owner.ExitNodeVaryingUsingFunctionOption(node, ctx);
            }
        }        

        /// <summary>
        /// Binds TdCreateForeignTableStart nodes to the provider's CreateForeignTableStart
        /// handlers. These are kept apart from the CreateTableStart handlers that
        /// CreateTableStartDelegate uses.
        /// </summary>
        private class CreateForeignTableStartDelegate: AstDelegate<TdCreateForeignTableStart, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public CreateForeignTableStartDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Calls owner.VisitCreateForeignTableStart with the node at its own type, with no
            /// conversion to a shared base type.
            /// </summary>
            protected override void Visit(TdCreateForeignTableStart node, TContext ctx)
            {
                owner.VisitCreateForeignTableStart(node, ctx);
            }

            protected override void BeforeChildren(TdCreateForeignTableStart node, TContext ctx)
            {
                owner.BeforeChildrenCreateForeignTableStart(node, ctx);
            }

            protected override void AfterChildren(TdCreateForeignTableStart node, TContext ctx)
            {
                owner.AfterChildrenCreateForeignTableStart(node, ctx);
            }

            protected override void EnterNode(TdCreateForeignTableStart node, TContext ctx)
            {
                owner.EnterNodeCreateForeignTableStart(node, ctx);
            }

            protected override void ExitNode(TdCreateForeignTableStart node, TContext ctx)
            {
                owner.ExitNodeCreateForeignTableStart(node, ctx);
            }
        }        

        /// <summary>
        /// Binds TdUsingExternalTable nodes to the provider's UsingExternalTable handlers.
        /// </summary>
        private class UsingExternalTableDelegate: AstDelegate<TdUsingExternalTable, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public UsingExternalTableDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit to owner.VisitUsingExternalTable. Option nodes of type
            /// TdUsingExternalTableOption go through their own delegate, not this one.
            /// </summary>
            protected override void Visit(TdUsingExternalTable node, TContext ctx)
            {
                owner.VisitUsingExternalTable(node, ctx);
            }

            protected override void BeforeChildren(TdUsingExternalTable node, TContext ctx)
            {
                owner.BeforeChildrenUsingExternalTable(node, ctx);
            }

            protected override void AfterChildren(TdUsingExternalTable node, TContext ctx)
            {
                owner.AfterChildrenUsingExternalTable(node, ctx);
            }

            protected override void EnterNode(TdUsingExternalTable node, TContext ctx)
            {
                owner.EnterNodeUsingExternalTable(node, ctx);
            }

            protected override void ExitNode(TdUsingExternalTable node, TContext ctx)
            {
                owner.ExitNodeUsingExternalTable(node, ctx);
            }
        }        

        /// <summary>
        /// Binds TdUsingExternalTableOption nodes to the provider's UsingExternalTableOption
        /// handlers.
        /// </summary>
        private class UsingExternalTableOptionDelegate: AstDelegate<TdUsingExternalTableOption, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public UsingExternalTableOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit to owner.VisitUsingExternalTableOption with the node and ctx
            /// unchanged.
            /// </summary>
            protected override void Visit(TdUsingExternalTableOption node, TContext ctx)
            {
                owner.VisitUsingExternalTableOption(node, ctx);
            }

            protected override void BeforeChildren(TdUsingExternalTableOption node, TContext ctx)
            {
                owner.BeforeChildrenUsingExternalTableOption(node, ctx);
            }

            protected override void AfterChildren(TdUsingExternalTableOption node, TContext ctx)
            {
                owner.AfterChildrenUsingExternalTableOption(node, ctx);
            }

            protected override void EnterNode(TdUsingExternalTableOption node, TContext ctx)
            {
                owner.EnterNodeUsingExternalTableOption(node, ctx);
            }

            protected override void ExitNode(TdUsingExternalTableOption node, TContext ctx)
            {
                owner.ExitNodeUsingExternalTableOption(node, ctx);
            }
        }        

        /// <summary>
        /// Binds TdAndStatistics nodes to the provider's AndStatistics handlers.
        /// </summary>
        private class AndStatisticsDelegate: AstDelegate<TdAndStatistics, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public AndStatisticsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// One call, owner.VisitAndStatistics, with node and ctx passed in the order the owner
            /// method expects.
            /// </summary>
            protected override void Visit(TdAndStatistics node, TContext ctx)
            {
                owner.VisitAndStatistics(node, ctx);
            }

            protected override void BeforeChildren(TdAndStatistics node, TContext ctx)
            {
                owner.BeforeChildrenAndStatistics(node, ctx);
            }

            protected override void AfterChildren(TdAndStatistics node, TContext ctx)
            {
                owner.AfterChildrenAndStatistics(node, ctx);
            }

            protected override void EnterNode(TdAndStatistics node, TContext ctx)
            {
                owner.EnterNodeAndStatistics(node, ctx);
            }

            protected override void ExitNode(TdAndStatistics node, TContext ctx)
            {
                owner.ExitNodeAndStatistics(node, ctx);
            }
        }        

        /// <summary>
        /// Binds TdIndexDefinitionOrPartitionOption nodes to the provider's
        /// IndexDefinitionOrPartitionOption handlers.
        /// </summary>
        private class IndexDefinitionOrPartitionOptionDelegate: AstDelegate<TdIndexDefinitionOrPartitionOption, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public IndexDefinitionOrPartitionOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit. This delegate does not tell apart the forms this node can take, so
            /// any such branching belongs in the owner's handler.
            /// </summary>
            protected override void Visit(TdIndexDefinitionOrPartitionOption node, TContext ctx)
            {
                owner.VisitIndexDefinitionOrPartitionOption(node, ctx);
            }

            protected override void BeforeChildren(TdIndexDefinitionOrPartitionOption node, TContext ctx)
            {
                owner.BeforeChildrenIndexDefinitionOrPartitionOption(node, ctx);
            }

            protected override void AfterChildren(TdIndexDefinitionOrPartitionOption node, TContext ctx)
            {
                owner.AfterChildrenIndexDefinitionOrPartitionOption(node, ctx);
            }

            protected override void EnterNode(TdIndexDefinitionOrPartitionOption node, TContext ctx)
            {
                owner.EnterNodeIndexDefinitionOrPartitionOption(node, ctx);
            }

            protected override void ExitNode(TdIndexDefinitionOrPartitionOption node, TContext ctx)
            {
                owner.ExitNodeIndexDefinitionOrPartitionOption(node, ctx);
            }
        }        

        /// <summary>
        /// Binds TdTableContentsSourceOption nodes to the provider's TableContentsSourceOption
        /// handlers.
        /// </summary>
        private class TableContentsSourceOptionDelegate: AstDelegate<TdTableContentsSourceOption, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public TableContentsSourceOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit to owner.VisitTableContentsSourceOption without inspecting the node.
            /// </summary>
            protected override void Visit(TdTableContentsSourceOption node, TContext ctx)
            {
                owner.VisitTableContentsSourceOption(node, ctx);
            }

            protected override void BeforeChildren(TdTableContentsSourceOption node, TContext ctx)
            {
                owner.BeforeChildrenTableContentsSourceOption(node, ctx);
            }

            protected override void AfterChildren(TdTableContentsSourceOption node, TContext ctx)
            {
                owner.AfterChildrenTableContentsSourceOption(node, ctx);
            }

            protected override void EnterNode(TdTableContentsSourceOption node, TContext ctx)
            {
                owner.EnterNodeTableContentsSourceOption(node, ctx);
            }

            protected override void ExitNode(TdTableContentsSourceOption node, TContext ctx)
            {
                owner.ExitNodeTableContentsSourceOption(node, ctx);
            }
        }        

        /// <summary>
        /// Binds TdAsTableOrViewReference nodes to the provider's AsTableOrViewReference handlers.
        /// </summary>
        private class AsTableOrViewReferenceDelegate: AstDelegate<TdAsTableOrViewReference, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public AsTableOrViewReferenceDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit to owner.VisitAsTableOrViewReference, with the node at its own static
            /// type.
            /// </summary>
            protected override void Visit(TdAsTableOrViewReference node, TContext ctx)
            {
                owner.VisitAsTableOrViewReference(node, ctx);
            }

            protected override void BeforeChildren(TdAsTableOrViewReference node, TContext ctx)
            {
                owner.BeforeChildrenAsTableOrViewReference(node, ctx);
            }

            protected override void AfterChildren(TdAsTableOrViewReference node, TContext ctx)
            {
                owner.AfterChildrenAsTableOrViewReference(node, ctx);
            }

            protected override void EnterNode(TdAsTableOrViewReference node, TContext ctx)
            {
                owner.EnterNodeAsTableOrViewReference(node, ctx);
            }

            protected override void ExitNode(TdAsTableOrViewReference node, TContext ctx)
            {
                owner.ExitNodeAsTableOrViewReference(node, ctx);
            }
        }        

        /// <summary>
        /// Binds TdCreateTableOptionScope nodes to the provider's CreateTableOptionScope handlers.
        /// This is a different pair of types from CreateTableScopeOption further down.
        /// </summary>
        private class CreateTableOptionScopeDelegate: AstDelegate<TdCreateTableOptionScope, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public CreateTableOptionScopeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to owner.VisitCreateTableOptionScope. Confusing it with
            /// VisitCreateTableScopeOption would route the hook to the wrong handler family.
            /// </summary>
            protected override void Visit(TdCreateTableOptionScope node, TContext ctx)
            {
                owner.VisitCreateTableOptionScope(node, ctx);
            }

            protected override void BeforeChildren(TdCreateTableOptionScope node, TContext ctx)
            {
                owner.BeforeChildrenCreateTableOptionScope(node, ctx);
            }

            protected override void AfterChildren(TdCreateTableOptionScope node, TContext ctx)
            {
                owner.AfterChildrenCreateTableOptionScope(node, ctx);
            }

            protected override void EnterNode(TdCreateTableOptionScope node, TContext ctx)
            {
                owner.EnterNodeCreateTableOptionScope(node, ctx);
            }

            protected override void ExitNode(TdCreateTableOptionScope node, TContext ctx)
            {
                owner.ExitNodeCreateTableOptionScope(node, ctx);
            }
        }        

        /// <summary>
        /// Binds TdCreateTableProperty nodes to the provider's CreateTableProperty handlers.
        /// </summary>
        private class CreateTablePropertyDelegate: AstDelegate<TdCreateTableProperty, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public CreateTablePropertyDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit to owner.VisitCreateTableProperty with node and ctx unchanged.
            /// </summary>
            protected override void Visit(TdCreateTableProperty node, TContext ctx)
            {
                owner.VisitCreateTableProperty(node, ctx);
            }

            protected override void BeforeChildren(TdCreateTableProperty node, TContext ctx)
            {
                owner.BeforeChildrenCreateTableProperty(node, ctx);
            }

            protected override void AfterChildren(TdCreateTableProperty node, TContext ctx)
            {
                owner.AfterChildrenCreateTableProperty(node, ctx);
            }

            protected override void EnterNode(TdCreateTableProperty node, TContext ctx)
            {
                owner.EnterNodeCreateTableProperty(node, ctx);
            }

            protected override void ExitNode(TdCreateTableProperty node, TContext ctx)
            {
                owner.ExitNodeCreateTableProperty(node, ctx);
            }
        }        

        /// <summary>
        /// Binds TdCreateTableScopeOption nodes to the provider's CreateTableScopeOption handlers.
        /// </summary>
        private class CreateTableScopeOptionDelegate: AstDelegate<TdCreateTableScopeOption, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public CreateTableScopeOptionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to owner.VisitCreateTableScopeOption, which is the counterpart of the
            /// CreateTableOptionScope path above.
            /// </summary>
            protected override void Visit(TdCreateTableScopeOption node, TContext ctx)
            {
                owner.VisitCreateTableScopeOption(node, ctx);
            }

            protected override void BeforeChildren(TdCreateTableScopeOption node, TContext ctx)
            {
                owner.BeforeChildrenCreateTableScopeOption(node, ctx);
            }

            protected override void AfterChildren(TdCreateTableScopeOption node, TContext ctx)
            {
                owner.AfterChildrenCreateTableScopeOption(node, ctx);
            }

            protected override void EnterNode(TdCreateTableScopeOption node, TContext ctx)
            {
                owner.EnterNodeCreateTableScopeOption(node, ctx);
            }

            protected override void ExitNode(TdCreateTableScopeOption node, TContext ctx)
            {
                owner.ExitNodeCreateTableScopeOption(node, ctx);
            }
        }        

        /// <summary>
        /// Unlike its neighbours, this delegate converts each TdCreateTableStart to
        /// SqlCreateTableStart before forwarding. Every hook call therefore binds to owner methods
        /// that accept a SqlCreateTableStart parameter.
        /// </summary>
        private class CreateTableStartDelegate: AstDelegate<TdCreateTableStart, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// The constructor has the same shape as the other delegates. The conversion happens
            /// per hook call, not here, so the stored state is just the owner.
            /// </summary>
            public CreateTableStartDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TdCreateTableStart node, TContext ctx)
            {
                // The explicit cast chooses the owner method by its SqlCreateTableStart parameter.
                // Without it, the call would bind using TdCreateTableStart and could resolve to a
                // different overload or fail to compile.
                owner.VisitCreateTableStart((SqlCreateTableStart)node, ctx);
            }

            protected override void BeforeChildren(TdCreateTableStart node, TContext ctx)
            {
                // The same conversion as in Visit. All five hooks convert alike, so a single owner
                // handler family typed on SqlCreateTableStart sees the node at every stage.
                owner.BeforeChildrenCreateTableStart((SqlCreateTableStart)node, ctx);
            }

            protected override void AfterChildren(TdCreateTableStart node, TContext ctx)
            {
                // AfterChildren also converts before forwarding. Keeping the casts consistent
                // stops the hooks for one node from being split across differently typed handlers.
                owner.AfterChildrenCreateTableStart((SqlCreateTableStart)node, ctx);
            }

            protected override void EnterNode(TdCreateTableStart node, TContext ctx)
            {
                // EnterNode passes the converted node, matching the other four hooks in this
                // class.
                owner.EnterNodeCreateTableStart((SqlCreateTableStart)node, ctx);
            }

            protected override void ExitNode(TdCreateTableStart node, TContext ctx)
            {
                // ExitNode completes the set of five converted forwards for TdCreateTableStart.
                owner.ExitNodeCreateTableStart((SqlCreateTableStart)node, ctx);
            }
        }        

        /// <summary>
        /// Binds TdCT nodes to the provider's CT handlers with the usual five forwarding hooks.
        /// </summary>
        private class CTDelegate: AstDelegate<TdCT, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public CTDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit to owner.VisitCT, with the node at its declared type TdCT.
            /// </summary>
            protected override void Visit(TdCT node, TContext ctx)
            {
                owner.VisitCT(node, ctx);
            }

            protected override void BeforeChildren(TdCT node, TContext ctx)
            {
                owner.BeforeChildrenCT(node, ctx);
            }

            protected override void AfterChildren(TdCT node, TContext ctx)
            {
                owner.AfterChildrenCT(node, ctx);
            }

            protected override void EnterNode(TdCT node, TContext ctx)
            {
                owner.EnterNodeCT(node, ctx);
            }

            protected override void ExitNode(TdCT node, TContext ctx)
            {
                owner.ExitNodeCT(node, ctx);
            }
        }        

        /// <summary>
        /// Binds TdGeneratedAsTimeColumn nodes to the provider's GeneratedAsTimeColumn handlers.
        /// </summary>
        private class GeneratedAsTimeColumnDelegate: AstDelegate<TdGeneratedAsTimeColumn, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public GeneratedAsTimeColumnDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit to owner.VisitGeneratedAsTimeColumn with node and ctx unchanged.
            /// </summary>
            protected override void Visit(TdGeneratedAsTimeColumn node, TContext ctx)
            {
                owner.VisitGeneratedAsTimeColumn(node, ctx);
            }

            protected override void BeforeChildren(TdGeneratedAsTimeColumn node, TContext ctx)
            {
                owner.BeforeChildrenGeneratedAsTimeColumn(node, ctx);
            }

            protected override void AfterChildren(TdGeneratedAsTimeColumn node, TContext ctx)
            {
                owner.AfterChildrenGeneratedAsTimeColumn(node, ctx);
            }

            protected override void EnterNode(TdGeneratedAsTimeColumn node, TContext ctx)
            {
                owner.EnterNodeGeneratedAsTimeColumn(node, ctx);
            }

            protected override void ExitNode(TdGeneratedAsTimeColumn node, TContext ctx)
            {
                owner.ExitNodeGeneratedAsTimeColumn(node, ctx);
            }
        }        

        /// <summary>
        /// Binds TdMultiSet nodes to the provider's MultiSet handlers. TdSet nodes use the separate
        /// SetDelegate below.
        /// </summary>
        private class MultiSetDelegate: AstDelegate<TdMultiSet, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public MultiSetDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to owner.VisitMultiSet. A TdMultiSet node is passed at its own type, so it
            /// reaches the MultiSet handlers and not the Set ones.
            /// </summary>
            protected override void Visit(TdMultiSet node, TContext ctx)
            {
                owner.VisitMultiSet(node, ctx);
            }

            protected override void BeforeChildren(TdMultiSet node, TContext ctx)
            {
                owner.BeforeChildrenMultiSet(node, ctx);
            }

            protected override void AfterChildren(TdMultiSet node, TContext ctx)
            {
                owner.AfterChildrenMultiSet(node, ctx);
            }

            protected override void EnterNode(TdMultiSet node, TContext ctx)
            {
                owner.EnterNodeMultiSet(node, ctx);
            }

            protected override void ExitNode(TdMultiSet node, TContext ctx)
            {
                owner.ExitNodeMultiSet(node, ctx);
            }
        }        

        /// <summary>
        /// Binds TdSet nodes to the provider's Set handlers.
        /// </summary>
        private class SetDelegate: AstDelegate<TdSet, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public SetDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit to owner.VisitSet with node and ctx unchanged.
            /// </summary>
            protected override void Visit(TdSet node, TContext ctx)
            {
                owner.VisitSet(node, ctx);
            }

            protected override void BeforeChildren(TdSet node, TContext ctx)
            {
                owner.BeforeChildrenSet(node, ctx);
            }

            protected override void AfterChildren(TdSet node, TContext ctx)
            {
                owner.AfterChildrenSet(node, ctx);
            }

            protected override void EnterNode(TdSet node, TContext ctx)
            {
                owner.EnterNodeSet(node, ctx);
            }

            protected override void ExitNode(TdSet node, TContext ctx)
            {
                owner.ExitNodeSet(node, ctx);
            }
        }        

        /// <summary>
        /// Binds TdCVStart nodes to the provider's CVStart handlers with the usual five forwarding
        /// hooks.
        /// </summary>
        private class CVStartDelegate: AstDelegate<TdCVStart, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;

            public CVStartDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit to owner.VisitCVStart, with no cast to a shared base type.
            /// </summary>
            protected override void Visit(TdCVStart node, TContext ctx)
            {
                owner.VisitCVStart(node, ctx);
            }

            protected override void BeforeChildren(TdCVStart node, TContext ctx)
            {
                owner.BeforeChildrenCVStart(node, ctx);
            }

            protected override void AfterChildren(TdCVStart node, TContext ctx)
            {
                owner.AfterChildrenCVStart(node, ctx);
            }

            protected override void EnterNode(TdCVStart node, TContext ctx)
            {
                owner.EnterNodeCVStart(node, ctx);
            }

            protected override void ExitNode(TdCVStart node, TContext ctx)
            {
                owner.ExitNodeCVStart(node, ctx);
            }
        }        

        private partial class ReplaceViewStartDelegate: AstDelegate<TdReplaceViewStart, TContext>
        {
            /// <summary>
            /// Holds the provider for the ReplaceViewStart handlers. Like the other delegates, it
            /// is readonly and set once in the constructor.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;

            /// <summary>
            /// Passes the request to AstDelegate and stores the owner. There is no null check, so a
            /// null owner fails only when a hook runs.
            /// </summary>
            public ReplaceViewStartDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards Visit to owner.VisitReplaceViewStart with the node typed as
            /// TdReplaceViewStart.
            /// </summary>
            protected override void Visit(TdReplaceViewStart node, TContext ctx)
            {
                owner.VisitReplaceViewStart(node, ctx);
            }

            /// <summary>
            /// Forwards BeforeChildren to owner.BeforeChildrenReplaceViewStart, before the node's
            /// children are handled.
            /// </summary>
            protected override void BeforeChildren(TdReplaceViewStart node, TContext ctx)
            {
                owner.BeforeChildrenReplaceViewStart(node, ctx);
            }

            /// <summary>
            /// Forwards AfterChildren to owner.AfterChildrenReplaceViewStart. This class body
            /// overrides three hooks, not the five that the other delegates here override.
            /// </summary>
            protected override void AfterChildren(TdReplaceViewStart node, TContext ctx)
            {
                owner.AfterChildrenReplaceViewStart(node, ctx);
            }
        }        
    }
}
