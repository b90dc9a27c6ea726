/*
 * Connects node types of the Ora syntax tree to the provider's per-node hook methods. Each nested
 * private class derives from AstDelegate for one node type, keeps a reference to the provider that
 * built it, and overrides hooks so that each call goes, with the same node and context, to a
 * provider method named after the hook plus the node type. The delegates make no decisions and add
 * nothing around the call, so what a traversal does for a node type is whatever the matching
 * provider methods do. Each constructor passes its VisitorRequest straight to the AstDelegate
 * base, and the order the hooks run in comes from whatever calls these overrides.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        private partial class NullEditionDelegate : AstDelegate<OraNullEdition, TContext>
        {
            /// <summary>
            /// Passes the OraNullEdition node and the context to the provider's ExitNodeNullEdition
            /// as they are, with nothing before or after the call, so this exit hook does exactly
            /// what that provider method does.
            /// </summary>
            protected override void ExitNode(OraNullEdition node, TContext ctx)
            {
                owner.ExitNodeNullEdition(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraODCIParameters nodes. Because the generic argument fixes the node type,
        /// every override gets the node already typed, and the provider's ODCIParameters methods
        /// need no cast or type test.
        /// </summary>
        private class ODCIParametersDelegate : AstDelegate<OraODCIParameters, TContext>
        {
            /// <summary>
            /// Set once by the constructor and read by every hook. Being readonly, it cannot be
            /// rebound, so a delegate instance stays tied to the provider that created it.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes to the AstDelegate base unchanged. Nothing here checks owner for
            /// null, so a null provider is noticed only when the first hook runs and the forwarding
            /// call throws NullReferenceException.
            /// </summary>
            public ODCIParametersDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Nothing wraps the forwarding call, so an exception thrown by the provider's
            /// VisitODCIParameters leaves this method as it is, and nothing in the delegate catches
            /// or logs it.
            /// </summary>
            protected override void Visit(OraODCIParameters node, TContext ctx)
            {
                owner.VisitODCIParameters(node, ctx);
            }
            protected override void BeforeChildren(OraODCIParameters node, TContext ctx)
            {
                owner.BeforeChildrenODCIParameters(node, ctx);
            }
            protected override void AfterChildren(OraODCIParameters node, TContext ctx)
            {
                owner.AfterChildrenODCIParameters(node, ctx);
            }
            protected override void EnterNode(OraODCIParameters node, TContext ctx)
            {
                owner.EnterNodeODCIParameters(node, ctx);
            }
            protected override void ExitNode(OraODCIParameters node, TContext ctx)
            {
                owner.ExitNodeODCIParameters(node, ctx);
            }
        }

        /// <summary>
        /// Binds OraOnNull nodes to the provider's OnNull methods. As a nested class it can call
        /// any member of its enclosing type whatever its accessibility, so those provider methods
        /// need not be public for these calls to compile.
        /// </summary>
        private class OnNullDelegate : AstDelegate<OraOnNull, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Besides owner, the delegate adds no fields of its own, so its behaviour depends only
            /// on the provider it holds and on what the base does with the request.
            /// </summary>
            public OnNullDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Hands on the same ctx the delegate received. If TContext is a reference type,
            /// anything the provider stores in it during one hook can be seen by its later hooks in
            /// the same traversal.
            /// </summary>
            protected override void Visit(OraOnNull node, TContext ctx)
            {
                owner.VisitOnNull(node, ctx);
            }
            protected override void BeforeChildren(OraOnNull node, TContext ctx)
            {
                owner.BeforeChildrenOnNull(node, ctx);
            }
            protected override void AfterChildren(OraOnNull node, TContext ctx)
            {
                owner.AfterChildrenOnNull(node, ctx);
            }
            protected override void EnterNode(OraOnNull node, TContext ctx)
            {
                owner.EnterNodeOnNull(node, ctx);
            }
            protected override void ExitNode(OraOnNull node, TContext ctx)
            {
                owner.ExitNodeOnNull(node, ctx);
            }
        }

        /// <summary>
        /// Forwards OraOpaqueType nodes. For each hook, the delegate's effect is exactly that of
        /// the provider method whose name is the hook name followed by OpaqueType.
        /// </summary>
        private class OpaqueTypeDelegate : AstDelegate<OraOpaqueType, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider that the five hooks below call into. The request is passed to
            /// the base and is not read anywhere in this class.
            /// </summary>
            public OpaqueTypeDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraOpaqueType node, TContext ctx)
            {
                owner.VisitOpaqueType(node, ctx);
            }
            protected override void BeforeChildren(OraOpaqueType node, TContext ctx)
            {
                owner.BeforeChildrenOpaqueType(node, ctx);
            }
            protected override void AfterChildren(OraOpaqueType node, TContext ctx)
            {
                owner.AfterChildrenOpaqueType(node, ctx);
            }
            protected override void EnterNode(OraOpaqueType node, TContext ctx)
            {
                owner.EnterNodeOpaqueType(node, ctx);
            }
            /// <summary>
            /// The exit hook, like the other four, has void return and discards nothing, so no
            /// result comes back from ExitNodeOpaqueType to whatever invoked the delegate.
            /// </summary>
            protected override void ExitNode(OraOpaqueType node, TContext ctx)
            {
                owner.ExitNodeOpaqueType(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraParenthesizedLiteralList nodes. To change how such a list is handled,
        /// change the provider's ParenthesizedLiteralList methods, since this class only routes
        /// calls to them.
        /// </summary>
        private class ParenthesizedLiteralListDelegate : AstDelegate<OraParenthesizedLiteralList, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Ties this delegate to one provider for its lifetime. The provider must be fully
            /// usable before the first hook fires, because calls reach it directly with no lazy
            /// setup in between.
            /// </summary>
            public ParenthesizedLiteralListDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraParenthesizedLiteralList node, TContext ctx)
            {
                owner.VisitParenthesizedLiteralList(node, ctx);
            }
            /// <summary>
            /// BeforeChildren and AfterChildren form a pair here, and so do EnterNode and ExitNode.
            /// Each member of a pair goes to the provider method with the matching prefix, so the
            /// provider sees the same pairing.
            /// </summary>
            protected override void BeforeChildren(OraParenthesizedLiteralList node, TContext ctx)
            {
                owner.BeforeChildrenParenthesizedLiteralList(node, ctx);
            }
            protected override void AfterChildren(OraParenthesizedLiteralList node, TContext ctx)
            {
                owner.AfterChildrenParenthesizedLiteralList(node, ctx);
            }
            protected override void EnterNode(OraParenthesizedLiteralList node, TContext ctx)
            {
                owner.EnterNodeParenthesizedLiteralList(node, ctx);
            }
            protected override void ExitNode(OraParenthesizedLiteralList node, TContext ctx)
            {
                owner.ExitNodeParenthesizedLiteralList(node, ctx);
            }
        }

        /// <summary>
        /// Routes hooks for OraParenthesizedName nodes to the provider's ParenthesizedName methods,
        /// one provider method for each of the five overridden hooks, with no filtering on node
        /// content.
        /// </summary>
        private class ParenthesizedNameDelegate : AstDelegate<OraParenthesizedName, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// The delegate reads owner and never writes it after this point. The request is
            /// handled only by the base constructor.
            /// </summary>
            public ParenthesizedNameDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node reference is passed as received. Any check for a null node, or for a node
            /// in an unexpected state, has to happen in the provider's VisitParenthesizedName,
            /// because none happens here.
            /// </summary>
            protected override void Visit(OraParenthesizedName node, TContext ctx)
            {
                owner.VisitParenthesizedName(node, ctx);
            }
            protected override void BeforeChildren(OraParenthesizedName node, TContext ctx)
            {
                owner.BeforeChildrenParenthesizedName(node, ctx);
            }
            protected override void AfterChildren(OraParenthesizedName node, TContext ctx)
            {
                owner.AfterChildrenParenthesizedName(node, ctx);
            }
            protected override void EnterNode(OraParenthesizedName node, TContext ctx)
            {
                owner.EnterNodeParenthesizedName(node, ctx);
            }
            protected override void ExitNode(OraParenthesizedName node, TContext ctx)
            {
                owner.ExitNodeParenthesizedName(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraParenthesizedPlus nodes. Its structure matches the sibling delegates, so
        /// it can serve as a template when another node type needs binding to provider methods.
        /// </summary>
        private class ParenthesizedPlusDelegate : AstDelegate<OraParenthesizedPlus, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the provider for the forwarding calls and passes request to the base. Two
            /// delegates built with the same provider share that provider and anything it holds.
            /// </summary>
            public ParenthesizedPlusDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraParenthesizedPlus node, TContext ctx)
            {
                owner.VisitParenthesizedPlus(node, ctx);
            }
            protected override void BeforeChildren(OraParenthesizedPlus node, TContext ctx)
            {
                owner.BeforeChildrenParenthesizedPlus(node, ctx);
            }
            protected override void AfterChildren(OraParenthesizedPlus node, TContext ctx)
            {
                owner.AfterChildrenParenthesizedPlus(node, ctx);
            }
            protected override void EnterNode(OraParenthesizedPlus node, TContext ctx)
            {
                owner.EnterNodeParenthesizedPlus(node, ctx);
            }
            /// <summary>
            /// Ends the forwarding chain for this node type. Its only effect is the call to the
            /// provider's ExitNodeParenthesizedPlus.
            /// </summary>
            protected override void ExitNode(OraParenthesizedPlus node, TContext ctx)
            {
                owner.ExitNodeParenthesizedPlus(node, ctx);
            }
        }

        /// <summary>
        /// Binds OraPartialIndexClause nodes to the provider's PartialIndexClause methods. The
        /// delegate inspects none of the node's contents, so which clause variants exist only
        /// matters to the provider methods.
        /// </summary>
        private class PartialIndexClauseDelegate : AstDelegate<OraPartialIndexClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// The request reaches the base before owner is assigned, because base constructors run
            /// first. Anything the base constructor does therefore runs before this delegate has
            /// its provider.
            /// </summary>
            public PartialIndexClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPartialIndexClause node, TContext ctx)
            {
                owner.VisitPartialIndexClause(node, ctx);
            }
            protected override void BeforeChildren(OraPartialIndexClause node, TContext ctx)
            {
                owner.BeforeChildrenPartialIndexClause(node, ctx);
            }
            protected override void AfterChildren(OraPartialIndexClause node, TContext ctx)
            {
                owner.AfterChildrenPartialIndexClause(node, ctx);
            }
            protected override void EnterNode(OraPartialIndexClause node, TContext ctx)
            {
                owner.EnterNodePartialIndexClause(node, ctx);
            }
            protected override void ExitNode(OraPartialIndexClause node, TContext ctx)
            {
                owner.ExitNodePartialIndexClause(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraPartitionODCIParameters nodes. It is kept separate from the
        /// OraODCIParameters adapter because the generic argument gives each delegate exactly one
        /// node type, so the two types reach different provider methods.
        /// </summary>
        private class PartitionODCIParametersDelegate : AstDelegate<OraPartitionODCIParameters, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Records the provider. The per-partition node type has its own provider methods,
            /// ending in PartitionODCIParameters, which are different from the ODCIParameters ones.
            /// </summary>
            public PartitionODCIParametersDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPartitionODCIParameters node, TContext ctx)
            {
                owner.VisitPartitionODCIParameters(node, ctx);
            }
            protected override void BeforeChildren(OraPartitionODCIParameters node, TContext ctx)
            {
                owner.BeforeChildrenPartitionODCIParameters(node, ctx);
            }
            protected override void AfterChildren(OraPartitionODCIParameters node, TContext ctx)
            {
                owner.AfterChildrenPartitionODCIParameters(node, ctx);
            }
            protected override void EnterNode(OraPartitionODCIParameters node, TContext ctx)
            {
                owner.EnterNodePartitionODCIParameters(node, ctx);
            }
            protected override void ExitNode(OraPartitionODCIParameters node, TContext ctx)
            {
                owner.ExitNodePartitionODCIParameters(node, ctx);
            }
        }

        /// <summary>
        /// Handles the sequence node OraPartitionODCIParametersSeq separately from its element
        /// type. A provider that wants to act once per sequence and once per element has two
        /// distinct sets of methods to do so.
        /// </summary>
        private class PartitionODCIParametersSeqDelegate : AstDelegate<OraPartitionODCIParametersSeq, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider. The delegate does not loop over the sequence's elements, so
            /// reaching each element is up to the traversal that calls these hooks.
            /// </summary>
            public PartitionODCIParametersSeqDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The sequence node is passed whole. The provider's VisitPartitionODCIParametersSeq
            /// receives it with whatever elements it holds, including none, since this delegate
            /// does not check for an empty sequence.
            /// </summary>
            protected override void Visit(OraPartitionODCIParametersSeq node, TContext ctx)
            {
                owner.VisitPartitionODCIParametersSeq(node, ctx);
            }
            protected override void BeforeChildren(OraPartitionODCIParametersSeq node, TContext ctx)
            {
                owner.BeforeChildrenPartitionODCIParametersSeq(node, ctx);
            }
            protected override void AfterChildren(OraPartitionODCIParametersSeq node, TContext ctx)
            {
                owner.AfterChildrenPartitionODCIParametersSeq(node, ctx);
            }
            protected override void EnterNode(OraPartitionODCIParametersSeq node, TContext ctx)
            {
                owner.EnterNodePartitionODCIParametersSeq(node, ctx);
            }
            protected override void ExitNode(OraPartitionODCIParametersSeq node, TContext ctx)
            {
                owner.ExitNodePartitionODCIParametersSeq(node, ctx);
            }
        }

        /// <summary>
        /// Forwards OraPartitionXMLIndexParametersClause nodes to the provider's
        /// PartitionXMLIndexParametersClause methods. Each hook maps to exactly one provider
        /// method, with no branching on the node.
        /// </summary>
        private class PartitionXMLIndexParametersClauseDelegate : AstDelegate<OraPartitionXMLIndexParametersClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the provider for the hooks and gives request to the base. If the two disagree
            /// about which provider or traversal they serve, nothing here can detect it.
            /// </summary>
            public PartitionXMLIndexParametersClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPartitionXMLIndexParametersClause node, TContext ctx)
            {
                owner.VisitPartitionXMLIndexParametersClause(node, ctx);
            }
            protected override void BeforeChildren(OraPartitionXMLIndexParametersClause node, TContext ctx)
            {
                owner.BeforeChildrenPartitionXMLIndexParametersClause(node, ctx);
            }
            protected override void AfterChildren(OraPartitionXMLIndexParametersClause node, TContext ctx)
            {
                owner.AfterChildrenPartitionXMLIndexParametersClause(node, ctx);
            }
            protected override void EnterNode(OraPartitionXMLIndexParametersClause node, TContext ctx)
            {
                owner.EnterNodePartitionXMLIndexParametersClause(node, ctx);
            }
            protected override void ExitNode(OraPartitionXMLIndexParametersClause node, TContext ctx)
            {
                owner.ExitNodePartitionXMLIndexParametersClause(node, ctx);
            }
        }

        /// <summary>
        /// The sequence counterpart of the delegate above. OraPartitionXMLIndexParametersClauseSeq
        /// nodes reach their own Seq-suffixed provider methods, not the per-clause ones.
        /// </summary>
        private class PartitionXMLIndexParametersClauseSeqDelegate : AstDelegate<OraPartitionXMLIndexParametersClauseSeq, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// The delegate stores only the provider. How elements of the sequence are walked is
            /// outside this delegate, which never touches the node's children.
            /// </summary>
            public PartitionXMLIndexParametersClauseSeqDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPartitionXMLIndexParametersClauseSeq node, TContext ctx)
            {
                owner.VisitPartitionXMLIndexParametersClauseSeq(node, ctx);
            }
            protected override void BeforeChildren(OraPartitionXMLIndexParametersClauseSeq node, TContext ctx)
            {
                owner.BeforeChildrenPartitionXMLIndexParametersClauseSeq(node, ctx);
            }
            protected override void AfterChildren(OraPartitionXMLIndexParametersClauseSeq node, TContext ctx)
            {
                owner.AfterChildrenPartitionXMLIndexParametersClauseSeq(node, ctx);
            }
            protected override void EnterNode(OraPartitionXMLIndexParametersClauseSeq node, TContext ctx)
            {
                owner.EnterNodePartitionXMLIndexParametersClauseSeq(node, ctx);
            }
            protected override void ExitNode(OraPartitionXMLIndexParametersClauseSeq node, TContext ctx)
            {
                owner.ExitNodePartitionXMLIndexParametersClauseSeq(node, ctx);
            }
        }

        /// <summary>
        /// Binds OraPlCaseStatement nodes to the provider's PlCaseStatement methods. Branches of
        /// the statement are not treated specially here, because only the statement node itself
        /// passes through this delegate.
        /// </summary>
        private class PlCaseStatementDelegate : AstDelegate<OraPlCaseStatement, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Fixes which provider handles case statements for this delegate. Pass a different
            /// provider to make a different one handle them.
            /// </summary>
            public PlCaseStatementDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlCaseStatement node, TContext ctx)
            {
                owner.VisitPlCaseStatement(node, ctx);
            }
            /// <summary>
            /// Runs the provider's BeforeChildrenPlCaseStatement with the unchanged node and
            /// context. Any setup for the branches must live in that method, since this override
            /// adds none.
            /// </summary>
            protected override void BeforeChildren(OraPlCaseStatement node, TContext ctx)
            {
                owner.BeforeChildrenPlCaseStatement(node, ctx);
            }
            protected override void AfterChildren(OraPlCaseStatement node, TContext ctx)
            {
                owner.AfterChildrenPlCaseStatement(node, ctx);
            }
            protected override void EnterNode(OraPlCaseStatement node, TContext ctx)
            {
                owner.EnterNodePlCaseStatement(node, ctx);
            }
            protected override void ExitNode(OraPlCaseStatement node, TContext ctx)
            {
                owner.ExitNodePlCaseStatement(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraAggregateBody nodes. It is built the same way as the Pl-prefixed
        /// delegates, so aggregate bodies are routed no differently from any other node type in
        /// this provider.
        /// </summary>
        private class AggregateBodyDelegate : AstDelegate<OraAggregateBody, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider that the aggregate-body hooks call. The request is handed only
            /// to the base.
            /// </summary>
            public AggregateBodyDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraAggregateBody node, TContext ctx)
            {
                owner.VisitAggregateBody(node, ctx);
            }
            protected override void BeforeChildren(OraAggregateBody node, TContext ctx)
            {
                owner.BeforeChildrenAggregateBody(node, ctx);
            }
            protected override void AfterChildren(OraAggregateBody node, TContext ctx)
            {
                owner.AfterChildrenAggregateBody(node, ctx);
            }
            protected override void EnterNode(OraAggregateBody node, TContext ctx)
            {
                owner.EnterNodeAggregateBody(node, ctx);
            }
            protected override void ExitNode(OraAggregateBody node, TContext ctx)
            {
                owner.ExitNodeAggregateBody(node, ctx);
            }
        }

        /// <summary>
        /// Forwards OraFetchBulkCollect nodes to the provider's FetchBulkCollect methods. The
        /// delegate reads nothing from the node, so how a fetch target is told apart happens only
        /// in those methods.
        /// </summary>
        private class FetchBulkCollectDelegate : AstDelegate<OraFetchBulkCollect, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Records the provider. The delegate holds no reference to the node between hooks, so
            /// each hook call is independent apart from what the provider or ctx keeps.
            /// </summary>
            public FetchBulkCollectDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraFetchBulkCollect node, TContext ctx)
            {
                owner.VisitFetchBulkCollect(node, ctx);
            }
            protected override void BeforeChildren(OraFetchBulkCollect node, TContext ctx)
            {
                owner.BeforeChildrenFetchBulkCollect(node, ctx);
            }
            protected override void AfterChildren(OraFetchBulkCollect node, TContext ctx)
            {
                owner.AfterChildrenFetchBulkCollect(node, ctx);
            }
            protected override void EnterNode(OraFetchBulkCollect node, TContext ctx)
            {
                owner.EnterNodeFetchBulkCollect(node, ctx);
            }
            protected override void ExitNode(OraFetchBulkCollect node, TContext ctx)
            {
                owner.ExitNodeFetchBulkCollect(node, ctx);
            }
        }

        /// <summary>
        /// Binds OraFetchHostCursor nodes to the provider's FetchHostCursor methods. It is kept
        /// apart from the bulk-collect delegate because its generic argument is a different node
        /// type.
        /// </summary>
        private class FetchHostCursorDelegate : AstDelegate<OraFetchHostCursor, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider for the hooks. The constructor has no other side effect.
            /// </summary>
            public FetchHostCursorDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraFetchHostCursor node, TContext ctx)
            {
                owner.VisitFetchHostCursor(node, ctx);
            }
            protected override void BeforeChildren(OraFetchHostCursor node, TContext ctx)
            {
                owner.BeforeChildrenFetchHostCursor(node, ctx);
            }
            protected override void AfterChildren(OraFetchHostCursor node, TContext ctx)
            {
                owner.AfterChildrenFetchHostCursor(node, ctx);
            }
            protected override void EnterNode(OraFetchHostCursor node, TContext ctx)
            {
                owner.EnterNodeFetchHostCursor(node, ctx);
            }
            protected override void ExitNode(OraFetchHostCursor node, TContext ctx)
            {
                owner.ExitNodeFetchHostCursor(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraPlAccessor nodes. Its five overrides call the provider's PlAccessor
        /// methods one to one, and nothing is merged or skipped.
        /// </summary>
        private class PlAccessorDelegate : AstDelegate<OraPlAccessor, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Links the delegate to its provider for good. Because the field is readonly, a later
            /// change of provider needs a new delegate.
            /// </summary>
            public PlAccessorDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlAccessor node, TContext ctx)
            {
                owner.VisitPlAccessor(node, ctx);
            }
            protected override void BeforeChildren(OraPlAccessor node, TContext ctx)
            {
                owner.BeforeChildrenPlAccessor(node, ctx);
            }
            protected override void AfterChildren(OraPlAccessor node, TContext ctx)
            {
                owner.AfterChildrenPlAccessor(node, ctx);
            }
            protected override void EnterNode(OraPlAccessor node, TContext ctx)
            {
                owner.EnterNodePlAccessor(node, ctx);
            }
            protected override void ExitNode(OraPlAccessor node, TContext ctx)
            {
                owner.ExitNodePlAccessor(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraPlAssignmentStatement nodes to the provider's PlAssignmentStatement methods.
        /// Both sides of the assignment reach the provider only as part of this node or through
        /// their own delegates, never as separate arguments here.
        /// </summary>
        private class PlAssignmentStatementDelegate : AstDelegate<OraPlAssignmentStatement, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the provider reference and hands request to the base, the same constructor
            /// pattern every delegate in this provider follows.
            /// </summary>
            public PlAssignmentStatementDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlAssignmentStatement node, TContext ctx)
            {
                owner.VisitPlAssignmentStatement(node, ctx);
            }
            protected override void BeforeChildren(OraPlAssignmentStatement node, TContext ctx)
            {
                owner.BeforeChildrenPlAssignmentStatement(node, ctx);
            }
            protected override void AfterChildren(OraPlAssignmentStatement node, TContext ctx)
            {
                owner.AfterChildrenPlAssignmentStatement(node, ctx);
            }
            protected override void EnterNode(OraPlAssignmentStatement node, TContext ctx)
            {
                owner.EnterNodePlAssignmentStatement(node, ctx);
            }
            protected override void ExitNode(OraPlAssignmentStatement node, TContext ctx)
            {
                owner.ExitNodePlAssignmentStatement(node, ctx);
            }
        }

        /// <summary>
        /// One of four bounds-clause adapters, each bound to a distinct node type.
        /// OraPlBoundsClauseBetween nodes reach only the provider's PlBoundsClauseBetween methods
        /// and never the other bounds-clause handlers.
        /// </summary>
        private class PlBoundsClauseBetweenDelegate : AstDelegate<OraPlBoundsClauseBetween, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider. Which bounds-clause delegate handles a node depends on that
            /// node's concrete type, matched through the generic argument.
            /// </summary>
            public PlBoundsClauseBetweenDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlBoundsClauseBetween node, TContext ctx)
            {
                owner.VisitPlBoundsClauseBetween(node, ctx);
            }
            protected override void BeforeChildren(OraPlBoundsClauseBetween node, TContext ctx)
            {
                owner.BeforeChildrenPlBoundsClauseBetween(node, ctx);
            }
            protected override void AfterChildren(OraPlBoundsClauseBetween node, TContext ctx)
            {
                owner.AfterChildrenPlBoundsClauseBetween(node, ctx);
            }
            protected override void EnterNode(OraPlBoundsClauseBetween node, TContext ctx)
            {
                owner.EnterNodePlBoundsClauseBetween(node, ctx);
            }
            protected override void ExitNode(OraPlBoundsClauseBetween node, TContext ctx)
            {
                owner.ExitNodePlBoundsClauseBetween(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for the OraPlBoundsClauseIndices variant of bounds clause. Its hooks call the
        /// provider's PlBoundsClauseIndices methods.
        /// </summary>
        private class PlBoundsClauseIndicesDelegate : AstDelegate<OraPlBoundsClauseIndices, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Records the provider used by the five hooks below, with no other setup.
            /// </summary>
            public PlBoundsClauseIndicesDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlBoundsClauseIndices node, TContext ctx)
            {
                owner.VisitPlBoundsClauseIndices(node, ctx);
            }
            protected override void BeforeChildren(OraPlBoundsClauseIndices node, TContext ctx)
            {
                owner.BeforeChildrenPlBoundsClauseIndices(node, ctx);
            }
            protected override void AfterChildren(OraPlBoundsClauseIndices node, TContext ctx)
            {
                owner.AfterChildrenPlBoundsClauseIndices(node, ctx);
            }
            protected override void EnterNode(OraPlBoundsClauseIndices node, TContext ctx)
            {
                owner.EnterNodePlBoundsClauseIndices(node, ctx);
            }
            protected override void ExitNode(OraPlBoundsClauseIndices node, TContext ctx)
            {
                owner.ExitNodePlBoundsClauseIndices(node, ctx);
            }
        }

        /// <summary>
        /// Forwards OraPlBoundsClauseLowerUpper nodes. Lower and upper parts are not split here,
        /// and the whole node goes to each PlBoundsClauseLowerUpper provider method.
        /// </summary>
        private class PlBoundsClauseLowerUpperDelegate : AstDelegate<OraPlBoundsClauseLowerUpper, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the provider and passes request to the base, as in the other bounds-clause
            /// delegates.
            /// </summary>
            public PlBoundsClauseLowerUpperDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlBoundsClauseLowerUpper node, TContext ctx)
            {
                owner.VisitPlBoundsClauseLowerUpper(node, ctx);
            }
            protected override void BeforeChildren(OraPlBoundsClauseLowerUpper node, TContext ctx)
            {
                owner.BeforeChildrenPlBoundsClauseLowerUpper(node, ctx);
            }
            protected override void AfterChildren(OraPlBoundsClauseLowerUpper node, TContext ctx)
            {
                owner.AfterChildrenPlBoundsClauseLowerUpper(node, ctx);
            }
            protected override void EnterNode(OraPlBoundsClauseLowerUpper node, TContext ctx)
            {
                owner.EnterNodePlBoundsClauseLowerUpper(node, ctx);
            }
            protected override void ExitNode(OraPlBoundsClauseLowerUpper node, TContext ctx)
            {
                owner.ExitNodePlBoundsClauseLowerUpper(node, ctx);
            }
        }

        /// <summary>
        /// The fourth bounds-clause adapter, for OraPlBoundsClauseValues nodes. It forwards to the
        /// provider's PlBoundsClauseValues methods.
        /// </summary>
        private class PlBoundsClauseValuesDelegate : AstDelegate<OraPlBoundsClauseValues, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider. This delegate shares no state with the other bounds-clause
            /// delegates, except through the provider and ctx they may have in common.
            /// </summary>
            public PlBoundsClauseValuesDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlBoundsClauseValues node, TContext ctx)
            {
                owner.VisitPlBoundsClauseValues(node, ctx);
            }
            protected override void BeforeChildren(OraPlBoundsClauseValues node, TContext ctx)
            {
                owner.BeforeChildrenPlBoundsClauseValues(node, ctx);
            }
            protected override void AfterChildren(OraPlBoundsClauseValues node, TContext ctx)
            {
                owner.AfterChildrenPlBoundsClauseValues(node, ctx);
            }
            protected override void EnterNode(OraPlBoundsClauseValues node, TContext ctx)
            {
                owner.EnterNodePlBoundsClauseValues(node, ctx);
            }
            protected override void ExitNode(OraPlBoundsClauseValues node, TContext ctx)
            {
                owner.ExitNodePlBoundsClauseValues(node, ctx);
            }
        }

        /// <summary>
        /// Binds OraPlCDeclaration nodes to the provider's PlCDeclaration methods. Its parts, such
        /// as the agent, indicator, parameter and property clauses, have their own delegates below
        /// and so their own provider methods.
        /// </summary>
        private class PlCDeclarationDelegate : AstDelegate<OraPlCDeclaration, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Records the provider used for the declaration node itself. Its clause nodes are
            /// dispatched through their own delegates.
            /// </summary>
            public PlCDeclarationDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlCDeclaration node, TContext ctx)
            {
                owner.VisitPlCDeclaration(node, ctx);
            }
            protected override void BeforeChildren(OraPlCDeclaration node, TContext ctx)
            {
                owner.BeforeChildrenPlCDeclaration(node, ctx);
            }
            protected override void AfterChildren(OraPlCDeclaration node, TContext ctx)
            {
                owner.AfterChildrenPlCDeclaration(node, ctx);
            }
            protected override void EnterNode(OraPlCDeclaration node, TContext ctx)
            {
                owner.EnterNodePlCDeclaration(node, ctx);
            }
            protected override void ExitNode(OraPlCDeclaration node, TContext ctx)
            {
                owner.ExitNodePlCDeclaration(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraPlCDeclarationAgentInClause nodes, forwarding to the provider's
        /// PlCDeclarationAgentInClause methods with no change to node or context.
        /// </summary>
        private class PlCDeclarationAgentInClauseDelegate : AstDelegate<OraPlCDeclarationAgentInClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider. The delegate keeps no link to the enclosing declaration node,
            /// so any such link must come from the node or ctx.
            /// </summary>
            public PlCDeclarationAgentInClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlCDeclarationAgentInClause node, TContext ctx)
            {
                owner.VisitPlCDeclarationAgentInClause(node, ctx);
            }
            protected override void BeforeChildren(OraPlCDeclarationAgentInClause node, TContext ctx)
            {
                owner.BeforeChildrenPlCDeclarationAgentInClause(node, ctx);
            }
            protected override void AfterChildren(OraPlCDeclarationAgentInClause node, TContext ctx)
            {
                owner.AfterChildrenPlCDeclarationAgentInClause(node, ctx);
            }
            protected override void EnterNode(OraPlCDeclarationAgentInClause node, TContext ctx)
            {
                owner.EnterNodePlCDeclarationAgentInClause(node, ctx);
            }
            protected override void ExitNode(OraPlCDeclarationAgentInClause node, TContext ctx)
            {
                owner.ExitNodePlCDeclarationAgentInClause(node, ctx);
            }
        }

        /// <summary>
        /// Forwards OraPlCDeclarationExternalParameter nodes to the provider's
        /// PlCDeclarationExternalParameter methods. A declaration with several such parameters
        /// gives one hook sequence per parameter node, as far as the traversal visits each one.
        /// </summary>
        private class PlCDeclarationExternalParameterDelegate : AstDelegate<OraPlCDeclarationExternalParameter, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Keeps the provider for the hooks. Nothing here counts or orders the parameters.
            /// </summary>
            public PlCDeclarationExternalParameterDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlCDeclarationExternalParameter node, TContext ctx)
            {
                owner.VisitPlCDeclarationExternalParameter(node, ctx);
            }
            protected override void BeforeChildren(OraPlCDeclarationExternalParameter node, TContext ctx)
            {
                owner.BeforeChildrenPlCDeclarationExternalParameter(node, ctx);
            }
            protected override void AfterChildren(OraPlCDeclarationExternalParameter node, TContext ctx)
            {
                owner.AfterChildrenPlCDeclarationExternalParameter(node, ctx);
            }
            protected override void EnterNode(OraPlCDeclarationExternalParameter node, TContext ctx)
            {
                owner.EnterNodePlCDeclarationExternalParameter(node, ctx);
            }
            protected override void ExitNode(OraPlCDeclarationExternalParameter node, TContext ctx)
            {
                owner.ExitNodePlCDeclarationExternalParameter(node, ctx);
            }
        }

        /// <summary>
        /// Adapter for OraPlCDeclarationIndicatorClause nodes. Its five hooks go one to one to the
        /// provider's PlCDeclarationIndicatorClause methods.
        /// </summary>
        private class PlCDeclarationIndicatorClauseDelegate : AstDelegate<OraPlCDeclarationIndicatorClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider and passes request to the base.
            /// </summary>
            public PlCDeclarationIndicatorClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlCDeclarationIndicatorClause node, TContext ctx)
            {
                owner.VisitPlCDeclarationIndicatorClause(node, ctx);
            }
            protected override void BeforeChildren(OraPlCDeclarationIndicatorClause node, TContext ctx)
            {
                owner.BeforeChildrenPlCDeclarationIndicatorClause(node, ctx);
            }
            protected override void AfterChildren(OraPlCDeclarationIndicatorClause node, TContext ctx)
            {
                owner.AfterChildrenPlCDeclarationIndicatorClause(node, ctx);
            }
            protected override void EnterNode(OraPlCDeclarationIndicatorClause node, TContext ctx)
            {
                owner.EnterNodePlCDeclarationIndicatorClause(node, ctx);
            }
            protected override void ExitNode(OraPlCDeclarationIndicatorClause node, TContext ctx)
            {
                owner.ExitNodePlCDeclarationIndicatorClause(node, ctx);
            }
        }

        /// <summary>
        /// Routes OraPlCDeclarationParametersClause nodes, the clause-level node rather than single
        /// parameters, to the provider's PlCDeclarationParametersClause methods.
        /// </summary>
        private class PlCDeclarationParametersClauseDelegate : AstDelegate<OraPlCDeclarationParametersClause, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Records the provider. Hooks for the whole clause and for each parameter inside it
            /// reach different provider methods, because they belong to different node types.
            /// </summary>
            public PlCDeclarationParametersClauseDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(OraPlCDeclarationParametersClause node, TContext ctx)
            {
                owner.VisitPlCDeclarationParametersClause(node, ctx);
            }
            protected override void BeforeChildren(OraPlCDeclarationParametersClause node, TContext ctx)
            {
                owner.BeforeChildrenPlCDeclarationParametersClause(node, ctx);
            }
            protected override void AfterChildren(OraPlCDeclarationParametersClause node, TContext ctx)
            {
                owner.AfterChildrenPlCDeclarationParametersClause(node, ctx);
            }
            protected override void EnterNode(OraPlCDeclarationParametersClause node, TContext ctx)
            {
                owner.EnterNodePlCDeclarationParametersClause(node, ctx);
            }
            protected override void ExitNode(OraPlCDeclarationParametersClause node, TContext ctx)
            {
                owner.ExitNodePlCDeclarationParametersClause(node, ctx);
            }
        }

        private partial class PlCDeclarationPropertyDelegate : AstDelegate<OraPlCDeclarationProperty, TContext>
        {
            /// <summary>
            /// The provider whose PlCDeclarationProperty methods this delegate works with. It is
            /// readonly and assigned only in the constructor below.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores owner and hands request to the AstDelegate base. As with its siblings, a null
            /// owner is not rejected here and would fail only on first use.
            /// </summary>
            public PlCDeclarationPropertyDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
        }
    }
}
