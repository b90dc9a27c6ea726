/*
 * Routes visitor callbacks for Snowflake view, task, COPY INTO, insert, delete and merge nodes
 * back into the enclosing provider. Each private nested class derives from AstDelegate for one
 * node type and keeps the provider it was built with in a readonly field. Each hook it overrides
 * becomes a call on that provider, named as the hook name followed by the node type name without
 * its Sf prefix. The context argument passes through unchanged, and the delegates hold no state
 * beyond the owner reference. A few delegates cast the node to an Sql type first, so the provider
 * method is bound against that type. When each hook fires is decided by AstDelegate, not here.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Adapter for SfInlineViewPrimaryKeyConstraint nodes with no logic of its own. Behaviour for
    /// this node lives in the provider's InlineViewPrimaryKeyConstraint methods, so that is where
    /// it should be changed.
    /// </summary>
    private class InlineViewPrimaryKeyConstraintDelegate : AstDelegate<SfInlineViewPrimaryKeyConstraint, TContext>
    {
        /// <summary>
        /// Provider that receives every forwarded call. It is readonly and assigned once in the
        /// constructor, so a delegate stays tied to one provider for its whole life; being nested,
        /// this class may also call the provider's private and protected members.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;
        /// <summary>
        /// The VisitorRequest is handed straight to the AstDelegate base constructor and not kept
        /// here. Owner is not null-checked, so a null provider only shows up as a
        /// NullReferenceException when the first hook runs.
        /// </summary>
        public InlineViewPrimaryKeyConstraintDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The node keeps its Snowflake type on the way through, unlike the delegates further down
        /// that cast to Sql types before calling the provider.
        /// </summary>
        protected override void Visit(SfInlineViewPrimaryKeyConstraint node, TContext ctx)
        {
            owner.VisitInlineViewPrimaryKeyConstraint(node, ctx);
        }

        protected override void BeforeChildren(SfInlineViewPrimaryKeyConstraint node, TContext ctx)
        {
            owner.BeforeChildrenInlineViewPrimaryKeyConstraint(node, ctx);
        }

        protected override void AfterChildren(SfInlineViewPrimaryKeyConstraint node, TContext ctx)
        {
            owner.AfterChildrenInlineViewPrimaryKeyConstraint(node, ctx);
        }

        /// <summary>
        /// The provider receives EnterNode, ExitNode, BeforeChildren and AfterChildren in exactly
        /// the order AstDelegate raises them, because nothing here reorders, skips or merges them.
        /// </summary>
        protected override void EnterNode(SfInlineViewPrimaryKeyConstraint node, TContext ctx)
        {
            owner.EnterNodeInlineViewPrimaryKeyConstraint(node, ctx);
        }

        protected override void ExitNode(SfInlineViewPrimaryKeyConstraint node, TContext ctx)
        {
            owner.ExitNodeInlineViewPrimaryKeyConstraint(node, ctx);
        }
    }
    /// <summary>
    /// Same forwarding pattern for SfInlineViewReferencesConstraint nodes. Each one reaches the
    /// provider's InlineViewReferencesConstraint methods with no conversion or filtering.
    /// </summary>
    private class InlineViewReferencesConstraintDelegate : AstDelegate<SfInlineViewReferencesConstraint, TContext>
    {
        /// <summary>
        /// Shared by all five overrides below, so every hook of this delegate reaches the same
        /// provider instance.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;
        /// <summary>
        /// Mirrors the other delegate constructors: the request goes to the base and the provider
        /// is kept in owner.
        /// </summary>
        public InlineViewReferencesConstraintDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfInlineViewReferencesConstraint node, TContext ctx)
        {
            owner.VisitInlineViewReferencesConstraint(node, ctx);
        }

        protected override void BeforeChildren(SfInlineViewReferencesConstraint node, TContext ctx)
        {
            owner.BeforeChildrenInlineViewReferencesConstraint(node, ctx);
        }

        protected override void AfterChildren(SfInlineViewReferencesConstraint node, TContext ctx)
        {
            // AfterChildren is forwarded for every node of this type, since there is no condition
            // that could skip the call.
            owner.AfterChildrenInlineViewReferencesConstraint(node, ctx);
        }

        protected override void EnterNode(SfInlineViewReferencesConstraint node, TContext ctx)
        {
            owner.EnterNodeInlineViewReferencesConstraint(node, ctx);
        }

        protected override void ExitNode(SfInlineViewReferencesConstraint node, TContext ctx)
        {
            owner.ExitNodeInlineViewReferencesConstraint(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SfOutOfLineViewConstraint. The provider methods are named
    /// OutOfLineViewConstraint, matching the type name without its Sf prefix, which is the naming
    /// rule every delegate in this class relies on.
    /// </summary>
    private class OutOfLineViewConstraintDelegate : AstDelegate<SfOutOfLineViewConstraint, TContext>
    {
        /// <summary>
        /// Only reference this delegate holds, so the delegate itself carries no per-node or
        /// per-traversal state.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;
        public OutOfLineViewConstraintDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// For example, visiting an SfOutOfLineViewConstraint calls
        /// owner.VisitOutOfLineViewConstraint with the same node and ctx references that arrived
        /// here.
        /// </summary>
        protected override void Visit(SfOutOfLineViewConstraint node, TContext ctx)
        {
            owner.VisitOutOfLineViewConstraint(node, ctx);
        }

        protected override void BeforeChildren(SfOutOfLineViewConstraint node, TContext ctx)
        {
            owner.BeforeChildrenOutOfLineViewConstraint(node, ctx);
        }

        protected override void AfterChildren(SfOutOfLineViewConstraint node, TContext ctx)
        {
            owner.AfterChildrenOutOfLineViewConstraint(node, ctx);
        }

        protected override void EnterNode(SfOutOfLineViewConstraint node, TContext ctx)
        {
            owner.EnterNodeOutOfLineViewConstraint(node, ctx);
        }

        protected override void ExitNode(SfOutOfLineViewConstraint node, TContext ctx)
        {
            owner.ExitNodeOutOfLineViewConstraint(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SfViewClusterBy nodes, forwarding to the provider's ViewClusterBy methods.
    /// </summary>
    private class ViewClusterByDelegate : AstDelegate<SfViewClusterBy, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;
        /// <summary>
        /// A private nested class, so only code inside SfDelegateProvider can construct this
        /// delegate.
        /// </summary>
        public ViewClusterByDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfViewClusterBy node, TContext ctx)
        {
            owner.VisitViewClusterBy(node, ctx);
        }

        protected override void BeforeChildren(SfViewClusterBy node, TContext ctx)
        {
            owner.BeforeChildrenViewClusterBy(node, ctx);
        }

        protected override void AfterChildren(SfViewClusterBy node, TContext ctx)
        {
            owner.AfterChildrenViewClusterBy(node, ctx);
        }

        protected override void EnterNode(SfViewClusterBy node, TContext ctx)
        {
            // An SfViewClusterBy passed to EnterNode becomes owner.EnterNodeViewClusterBy(node,
            // ctx); the context is not copied or replaced.
            owner.EnterNodeViewClusterBy(node, ctx);
        }

        protected override void ExitNode(SfViewClusterBy node, TContext ctx)
        {
            owner.ExitNodeViewClusterBy(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SfViewColumnSpecification, mapping each hook one-to-one onto the provider's
    /// ViewColumnSpecification methods.
    /// </summary>
    private class ViewColumnSpecificationDelegate : AstDelegate<SfViewColumnSpecification, TContext>
    {
        /// <summary>
        /// Set in the constructor and never reassigned, so all hooks of this delegate share one
        /// target.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;
        public ViewColumnSpecificationDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfViewColumnSpecification node, TContext ctx)
        {
            owner.VisitViewColumnSpecification(node, ctx);
        }

        protected override void BeforeChildren(SfViewColumnSpecification node, TContext ctx)
        {
            // BeforeChildren is forwarded separately from EnterNode, so the provider can react to
            // each point the base class distinguishes.
            owner.BeforeChildrenViewColumnSpecification(node, ctx);
        }

        protected override void AfterChildren(SfViewColumnSpecification node, TContext ctx)
        {
            owner.AfterChildrenViewColumnSpecification(node, ctx);
        }

        protected override void EnterNode(SfViewColumnSpecification node, TContext ctx)
        {
            owner.EnterNodeViewColumnSpecification(node, ctx);
        }

        protected override void ExitNode(SfViewColumnSpecification node, TContext ctx)
        {
            owner.ExitNodeViewColumnSpecification(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SfViewConstraintProperties, forwarding to the provider's
    /// ViewConstraintProperties methods.
    /// </summary>
    private class ViewConstraintPropertiesDelegate : AstDelegate<SfViewConstraintProperties, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;
        /// <summary>
        /// The request is used only by the base class; this constructor's own work is storing
        /// owner.
        /// </summary>
        public ViewConstraintPropertiesDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfViewConstraintProperties node, TContext ctx)
        {
            owner.VisitViewConstraintProperties(node, ctx);
        }

        protected override void BeforeChildren(SfViewConstraintProperties node, TContext ctx)
        {
            owner.BeforeChildrenViewConstraintProperties(node, ctx);
        }

        protected override void AfterChildren(SfViewConstraintProperties node, TContext ctx)
        {
            owner.AfterChildrenViewConstraintProperties(node, ctx);
        }

        protected override void EnterNode(SfViewConstraintProperties node, TContext ctx)
        {
            // Forwarded without inspecting the node, so a provider method written for this hook
            // must handle every shape of SfViewConstraintProperties the tree contains.
            owner.EnterNodeViewConstraintProperties(node, ctx);
        }

        protected override void ExitNode(SfViewConstraintProperties node, TContext ctx)
        {
            owner.ExitNodeViewConstraintProperties(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SfViewCopyGrants, which forwards every hook to the provider's ViewCopyGrants
    /// methods.
    /// </summary>
    private class ViewCopyGrantsDelegate : AstDelegate<SfViewCopyGrants, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;
        public ViewCopyGrantsDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfViewCopyGrants node, TContext ctx)
        {
            // Whatever the provider does with the context is visible to later hooks, because the
            // same ctx value is passed to every call.
            owner.VisitViewCopyGrants(node, ctx);
        }

        protected override void BeforeChildren(SfViewCopyGrants node, TContext ctx)
        {
            owner.BeforeChildrenViewCopyGrants(node, ctx);
        }

        protected override void AfterChildren(SfViewCopyGrants node, TContext ctx)
        {
            owner.AfterChildrenViewCopyGrants(node, ctx);
        }

        protected override void EnterNode(SfViewCopyGrants node, TContext ctx)
        {
            owner.EnterNodeViewCopyGrants(node, ctx);
        }

        protected override void ExitNode(SfViewCopyGrants node, TContext ctx)
        {
            owner.ExitNodeViewCopyGrants(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SfWithTagOption, which forwards to the provider's WithTagOption methods.
    /// </summary>
    private class WithTagOptionDelegate : AstDelegate<SfWithTagOption, TContext>
    {
        /// <summary>
        /// Same owner field as every sibling delegate; a new delegate added to this class follows
        /// this pattern of a readonly field, a constructor and hook overrides.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;
        public WithTagOptionDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfWithTagOption node, TContext ctx)
        {
            owner.VisitWithTagOption(node, ctx);
        }

        protected override void BeforeChildren(SfWithTagOption node, TContext ctx)
        {
            owner.BeforeChildrenWithTagOption(node, ctx);
        }

        protected override void AfterChildren(SfWithTagOption node, TContext ctx)
        {
            owner.AfterChildrenWithTagOption(node, ctx);
        }

        protected override void EnterNode(SfWithTagOption node, TContext ctx)
        {
            // Any exception thrown by the provider propagates unchanged, since the forwarding call
            // is not wrapped in a try block.
            owner.EnterNodeWithTagOption(node, ctx);
        }

        protected override void ExitNode(SfWithTagOption node, TContext ctx)
        {
            owner.ExitNodeWithTagOption(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SfCreateTask, which forwards to the provider's CreateTask methods.
    /// </summary>
    private class CreateTaskDelegate : AstDelegate<SfCreateTask, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;
        public CreateTaskDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfCreateTask node, TContext ctx)
        {
            // The node type is already exact, so no cast is needed to reach VisitCreateTask.
            owner.VisitCreateTask(node, ctx);
        }

        protected override void BeforeChildren(SfCreateTask node, TContext ctx)
        {
            owner.BeforeChildrenCreateTask(node, ctx);
        }

        protected override void AfterChildren(SfCreateTask node, TContext ctx)
        {
            owner.AfterChildrenCreateTask(node, ctx);
        }

        protected override void EnterNode(SfCreateTask node, TContext ctx)
        {
            owner.EnterNodeCreateTask(node, ctx);
        }

        protected override void ExitNode(SfCreateTask node, TContext ctx)
        {
            // ExitNode is forwarded the same way as EnterNode, so the provider can pair setup done
            // on entry with cleanup on exit.
            owner.ExitNodeCreateTask(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SfCopyInto, which forwards to the provider's CopyInto methods; the COPY INTO
    /// clause nodes below each get their own delegate.
    /// </summary>
    private class CopyIntoDelegate : AstDelegate<SfCopyInto, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;
        public CopyIntoDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfCopyInto node, TContext ctx)
        {
            // Only the SfCopyInto node itself arrives here, and its child nodes are routed through
            // their own delegates' hooks.
            owner.VisitCopyInto(node, ctx);
        }

        protected override void BeforeChildren(SfCopyInto node, TContext ctx)
        {
            owner.BeforeChildrenCopyInto(node, ctx);
        }

        protected override void AfterChildren(SfCopyInto node, TContext ctx)
        {
            owner.AfterChildrenCopyInto(node, ctx);
        }

        protected override void EnterNode(SfCopyInto node, TContext ctx)
        {
            owner.EnterNodeCopyInto(node, ctx);
        }

        protected override void ExitNode(SfCopyInto node, TContext ctx)
        {
            owner.ExitNodeCopyInto(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SfCopyIntoColNames, which forwards to the provider's CopyIntoColNames methods.
    /// </summary>
    private class CopyIntoColNamesDelegate : AstDelegate<SfCopyIntoColNames, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;
        public CopyIntoColNamesDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfCopyIntoColNames node, TContext ctx)
        {
            // An SfCopyIntoColNames visit becomes owner.VisitCopyIntoColNames(node, ctx), with the
            // static type unchanged.
            owner.VisitCopyIntoColNames(node, ctx);
        }

        protected override void BeforeChildren(SfCopyIntoColNames node, TContext ctx)
        {
            owner.BeforeChildrenCopyIntoColNames(node, ctx);
        }

        protected override void AfterChildren(SfCopyIntoColNames node, TContext ctx)
        {
            owner.AfterChildrenCopyIntoColNames(node, ctx);
        }

        protected override void EnterNode(SfCopyIntoColNames node, TContext ctx)
        {
            owner.EnterNodeCopyIntoColNames(node, ctx);
        }

        protected override void ExitNode(SfCopyIntoColNames node, TContext ctx)
        {
            owner.ExitNodeCopyIntoColNames(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SfCopyIntoFromClause, which forwards to the provider's CopyIntoFromClause
    /// methods.
    /// </summary>
    private class CopyIntoFromClauseDelegate : AstDelegate<SfCopyIntoFromClause, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;
        public CopyIntoFromClauseDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfCopyIntoFromClause node, TContext ctx)
        {
            owner.VisitCopyIntoFromClause(node, ctx);
        }

        protected override void BeforeChildren(SfCopyIntoFromClause node, TContext ctx)
        {
            // Runs the provider's BeforeChildrenCopyIntoFromClause with no check on whether the
            // node has children at all.
            owner.BeforeChildrenCopyIntoFromClause(node, ctx);
        }

        protected override void AfterChildren(SfCopyIntoFromClause node, TContext ctx)
        {
            owner.AfterChildrenCopyIntoFromClause(node, ctx);
        }

        protected override void EnterNode(SfCopyIntoFromClause node, TContext ctx)
        {
            owner.EnterNodeCopyIntoFromClause(node, ctx);
        }

        protected override void ExitNode(SfCopyIntoFromClause node, TContext ctx)
        {
            owner.ExitNodeCopyIntoFromClause(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SfCopyIntoFromLiteral, which forwards to the provider's CopyIntoFromLiteral
    /// methods.
    /// </summary>
    private class CopyIntoFromLiteralDelegate : AstDelegate<SfCopyIntoFromLiteral, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;
        public CopyIntoFromLiteralDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfCopyIntoFromLiteral node, TContext ctx)
        {
            owner.VisitCopyIntoFromLiteral(node, ctx);
        }

        protected override void BeforeChildren(SfCopyIntoFromLiteral node, TContext ctx)
        {
            owner.BeforeChildrenCopyIntoFromLiteral(node, ctx);
        }

        protected override void AfterChildren(SfCopyIntoFromLiteral node, TContext ctx)
        {
            // AfterChildren goes to the provider unconditionally, just like the other hooks in
            // this delegate.
            owner.AfterChildrenCopyIntoFromLiteral(node, ctx);
        }

        protected override void EnterNode(SfCopyIntoFromLiteral node, TContext ctx)
        {
            owner.EnterNodeCopyIntoFromLiteral(node, ctx);
        }

        protected override void ExitNode(SfCopyIntoFromLiteral node, TContext ctx)
        {
            owner.ExitNodeCopyIntoFromLiteral(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SfCopyIntoOnError, which forwards to the provider's CopyIntoOnError methods.
    /// </summary>
    private class CopyIntoOnErrorDelegate : AstDelegate<SfCopyIntoOnError, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;
        public CopyIntoOnErrorDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfCopyIntoOnError node, TContext ctx)
        {
            // The context object reaching VisitCopyIntoOnError is the same instance the caller
            // passed in.
            owner.VisitCopyIntoOnError(node, ctx);
        }

        protected override void BeforeChildren(SfCopyIntoOnError node, TContext ctx)
        {
            owner.BeforeChildrenCopyIntoOnError(node, ctx);
        }

        protected override void AfterChildren(SfCopyIntoOnError node, TContext ctx)
        {
            owner.AfterChildrenCopyIntoOnError(node, ctx);
        }

        protected override void EnterNode(SfCopyIntoOnError node, TContext ctx)
        {
            owner.EnterNodeCopyIntoOnError(node, ctx);
        }

        protected override void ExitNode(SfCopyIntoOnError node, TContext ctx)
        {
            owner.ExitNodeCopyIntoOnError(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SfCopyIntoPartitionBy, which forwards to the provider's CopyIntoPartitionBy
    /// methods.
    /// </summary>
    private class CopyIntoPartitionByDelegate : AstDelegate<SfCopyIntoPartitionBy, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;
        public CopyIntoPartitionByDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfCopyIntoPartitionBy node, TContext ctx)
        {
            owner.VisitCopyIntoPartitionBy(node, ctx);
        }

        protected override void BeforeChildren(SfCopyIntoPartitionBy node, TContext ctx)
        {
            owner.BeforeChildrenCopyIntoPartitionBy(node, ctx);
        }

        protected override void AfterChildren(SfCopyIntoPartitionBy node, TContext ctx)
        {
            owner.AfterChildrenCopyIntoPartitionBy(node, ctx);
        }

        protected override void EnterNode(SfCopyIntoPartitionBy node, TContext ctx)
        {
            // EnterNode is forwarded as is; this delegate adds no bookkeeping around entering or
            // leaving the node.
            owner.EnterNodeCopyIntoPartitionBy(node, ctx);
        }

        protected override void ExitNode(SfCopyIntoPartitionBy node, TContext ctx)
        {
            owner.ExitNodeCopyIntoPartitionBy(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SfNameExprValue. Unlike the delegates above, every hook casts the node to
    /// SqlNameExprValue before calling the provider.
    /// </summary>
    private class NameExprValueDelegate : AstDelegate<SfNameExprValue, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;
        public NameExprValueDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The explicit cast sets the static argument type to SqlNameExprValue, so overload
        /// resolution picks the provider's NameExprValue method for that type rather than for
        /// SfNameExprValue; the runtime object is still the same node.
        /// </summary>
        protected override void Visit(SfNameExprValue node, TContext ctx)
        {
            owner.VisitNameExprValue((SqlNameExprValue)node, ctx);
        }

        protected override void BeforeChildren(SfNameExprValue node, TContext ctx)
        {
            owner.BeforeChildrenNameExprValue((SqlNameExprValue)node, ctx);
        }

        protected override void AfterChildren(SfNameExprValue node, TContext ctx)
        {
            owner.AfterChildrenNameExprValue((SqlNameExprValue)node, ctx);
        }

        protected override void EnterNode(SfNameExprValue node, TContext ctx)
        {
            // Every hook of this delegate uses the same cast, so all five reach the provider
            // through the SqlNameExprValue signatures.
            owner.EnterNodeNameExprValue((SqlNameExprValue)node, ctx);
        }

        protected override void ExitNode(SfNameExprValue node, TContext ctx)
        {
            owner.ExitNodeNameExprValue((SqlNameExprValue)node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SfCopyIntoStagePath; it forwards to the provider's CopyIntoStagePath methods
    /// without a cast.
    /// </summary>
    private class CopyIntoStagePathDelegate : AstDelegate<SfCopyIntoStagePath, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;
        public CopyIntoStagePathDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfCopyIntoStagePath node, TContext ctx)
        {
            // An SfCopyIntoStagePath visit becomes owner.VisitCopyIntoStagePath(node, ctx), with
            // node and context unchanged.
            owner.VisitCopyIntoStagePath(node, ctx);
        }

        protected override void BeforeChildren(SfCopyIntoStagePath node, TContext ctx)
        {
            owner.BeforeChildrenCopyIntoStagePath(node, ctx);
        }

        protected override void AfterChildren(SfCopyIntoStagePath node, TContext ctx)
        {
            owner.AfterChildrenCopyIntoStagePath(node, ctx);
        }

        protected override void EnterNode(SfCopyIntoStagePath node, TContext ctx)
        {
            owner.EnterNodeCopyIntoStagePath(node, ctx);
        }

        protected override void ExitNode(SfCopyIntoStagePath node, TContext ctx)
        {
            owner.ExitNodeCopyIntoStagePath(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SfConditionalMultiTableInsertValues, which forwards to the provider's
    /// ConditionalMultiTableInsertValues methods.
    /// </summary>
    private class ConditionalMultiTableInsertValuesDelegate : AstDelegate<SfConditionalMultiTableInsertValues, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;
        public ConditionalMultiTableInsertValuesDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfConditionalMultiTableInsertValues node, TContext ctx)
        {
            owner.VisitConditionalMultiTableInsertValues(node, ctx);
        }

        protected override void BeforeChildren(SfConditionalMultiTableInsertValues node, TContext ctx)
        {
            // Forwarded with the Sf type intact, so the provider method receives the
            // Snowflake-specific node.
            owner.BeforeChildrenConditionalMultiTableInsertValues(node, ctx);
        }

        protected override void AfterChildren(SfConditionalMultiTableInsertValues node, TContext ctx)
        {
            owner.AfterChildrenConditionalMultiTableInsertValues(node, ctx);
        }

        protected override void EnterNode(SfConditionalMultiTableInsertValues node, TContext ctx)
        {
            owner.EnterNodeConditionalMultiTableInsertValues(node, ctx);
        }

        protected override void ExitNode(SfConditionalMultiTableInsertValues node, TContext ctx)
        {
            owner.ExitNodeConditionalMultiTableInsertValues(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SfCopyFilesInto, which forwards to the provider's CopyFilesInto methods.
    /// </summary>
    private class CopyFilesIntoDelegate : AstDelegate<SfCopyFilesInto, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;
        public CopyFilesIntoDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfCopyFilesInto node, TContext ctx)
        {
            owner.VisitCopyFilesInto(node, ctx);
        }

        protected override void BeforeChildren(SfCopyFilesInto node, TContext ctx)
        {
            owner.BeforeChildrenCopyFilesInto(node, ctx);
        }

        protected override void AfterChildren(SfCopyFilesInto node, TContext ctx)
        {
            // The provider's AfterChildrenCopyFilesInto receives the same node that arrived at
            // BeforeChildren, since this delegate never swaps it.
            owner.AfterChildrenCopyFilesInto(node, ctx);
        }

        protected override void EnterNode(SfCopyFilesInto node, TContext ctx)
        {
            owner.EnterNodeCopyFilesInto(node, ctx);
        }

        protected override void ExitNode(SfCopyFilesInto node, TContext ctx)
        {
            owner.ExitNodeCopyFilesInto(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SfDelete, which casts every node to SqlDelete so that the provider is called
    /// through its Delete methods for that type.
    /// </summary>
    private class DeleteDelegate : AstDelegate<SfDelete, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;
        public DeleteDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfDelete node, TContext ctx)
        {
            // The cast affects only which provider overload is chosen; the object passed is still
            // the SfDelete node, so a provider method can test for the Snowflake type again if it
            // needs to.
            owner.VisitDelete((SqlDelete)node, ctx);
        }

        protected override void BeforeChildren(SfDelete node, TContext ctx)
        {
            owner.BeforeChildrenDelete((SqlDelete)node, ctx);
        }

        protected override void AfterChildren(SfDelete node, TContext ctx)
        {
            owner.AfterChildrenDelete((SqlDelete)node, ctx);
        }

        protected override void EnterNode(SfDelete node, TContext ctx)
        {
            owner.EnterNodeDelete((SqlDelete)node, ctx);
        }

        protected override void ExitNode(SfDelete node, TContext ctx)
        {
            // ExitNode uses the same SqlDelete cast as the other four hooks, keeping all calls for
            // this node on one set of signatures.
            owner.ExitNodeDelete((SqlDelete)node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SfGetPathSegment, which forwards to the provider's GetPathSegment methods.
    /// </summary>
    private class GetPathSegmentDelegate : AstDelegate<SfGetPathSegment, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;
        public GetPathSegmentDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfGetPathSegment node, TContext ctx)
        {
            // An SfGetPathSegment visit becomes owner.VisitGetPathSegment(node, ctx) with no cast.
            owner.VisitGetPathSegment(node, ctx);
        }

        protected override void BeforeChildren(SfGetPathSegment node, TContext ctx)
        {
            owner.BeforeChildrenGetPathSegment(node, ctx);
        }

        protected override void AfterChildren(SfGetPathSegment node, TContext ctx)
        {
            owner.AfterChildrenGetPathSegment(node, ctx);
        }

        protected override void EnterNode(SfGetPathSegment node, TContext ctx)
        {
            owner.EnterNodeGetPathSegment(node, ctx);
        }

        protected override void ExitNode(SfGetPathSegment node, TContext ctx)
        {
            owner.ExitNodeGetPathSegment(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SfInsertMultiTableStatementBody, which forwards to the provider's
    /// InsertMultiTableStatementBody methods.
    /// </summary>
    private class InsertMultiTableStatementBodyDelegate : AstDelegate<SfInsertMultiTableStatementBody, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;
        public InsertMultiTableStatementBodyDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfInsertMultiTableStatementBody node, TContext ctx)
        {
            owner.VisitInsertMultiTableStatementBody(node, ctx);
        }

        protected override void BeforeChildren(SfInsertMultiTableStatementBody node, TContext ctx)
        {
            owner.BeforeChildrenInsertMultiTableStatementBody(node, ctx);
        }

        protected override void AfterChildren(SfInsertMultiTableStatementBody node, TContext ctx)
        {
            owner.AfterChildrenInsertMultiTableStatementBody(node, ctx);
        }

        protected override void EnterNode(SfInsertMultiTableStatementBody node, TContext ctx)
        {
            // EnterNode for the multi-table insert body reaches the provider directly; its
            // conditional value nodes arrive through the ConditionalMultiTableInsertValues
            // delegate instead.
            owner.EnterNodeInsertMultiTableStatementBody(node, ctx);
        }

        protected override void ExitNode(SfInsertMultiTableStatementBody node, TContext ctx)
        {
            owner.ExitNodeInsertMultiTableStatementBody(node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SfInsertStatementStart, which casts each node to SqlInsertStatementStart before
    /// forwarding.
    /// </summary>
    private class InsertStatementStartDelegate : AstDelegate<SfInsertStatementStart, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;
        public InsertStatementStartDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfInsertStatementStart node, TContext ctx)
        {
            // The cast binds the call to the provider's InsertStatementStart method for
            // SqlInsertStatementStart; for example, an SfInsertStatementStart x becomes
            // owner.VisitInsertStatementStart((SqlInsertStatementStart)x, ctx).
            owner.VisitInsertStatementStart((SqlInsertStatementStart)node, ctx);
        }

        protected override void BeforeChildren(SfInsertStatementStart node, TContext ctx)
        {
            owner.BeforeChildrenInsertStatementStart((SqlInsertStatementStart)node, ctx);
        }

        protected override void AfterChildren(SfInsertStatementStart node, TContext ctx)
        {
            owner.AfterChildrenInsertStatementStart((SqlInsertStatementStart)node, ctx);
        }

        protected override void EnterNode(SfInsertStatementStart node, TContext ctx)
        {
            owner.EnterNodeInsertStatementStart((SqlInsertStatementStart)node, ctx);
        }

        protected override void ExitNode(SfInsertStatementStart node, TContext ctx)
        {
            owner.ExitNodeInsertStatementStart((SqlInsertStatementStart)node, ctx);
        }
    }
    /// <summary>
    /// Delegate for SfInsertValuesConstructor; it forwards to the provider's
    /// InsertValuesConstructor methods with no cast.
    /// </summary>
    private class InsertValuesConstructorDelegate : AstDelegate<SfInsertValuesConstructor, TContext>
    {
        private readonly SfDelegateProvider<TContext> owner;
        public InsertValuesConstructorDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfInsertValuesConstructor node, TContext ctx)
        {
            owner.VisitInsertValuesConstructor(node, ctx);
        }

        protected override void BeforeChildren(SfInsertValuesConstructor node, TContext ctx)
        {
            owner.BeforeChildrenInsertValuesConstructor(node, ctx);
        }

        protected override void AfterChildren(SfInsertValuesConstructor node, TContext ctx)
        {
            // AfterChildren is forwarded unconditionally with the original node and context.
            owner.AfterChildrenInsertValuesConstructor(node, ctx);
        }

        protected override void EnterNode(SfInsertValuesConstructor node, TContext ctx)
        {
            owner.EnterNodeInsertValuesConstructor(node, ctx);
        }

        protected override void ExitNode(SfInsertValuesConstructor node, TContext ctx)
        {
            owner.ExitNodeInsertValuesConstructor(node, ctx);
        }
    }
    private partial class MergeUsingDelegate : AstDelegate<SfMergeUsing, TContext>
    {
        /// <summary>
        /// Provider target for the merge-using hooks, readonly like in every other delegate here.
        /// </summary>
        private readonly SfDelegateProvider<TContext> owner;
        /// <summary>
        /// The request goes to the AstDelegate base constructor, and the provider is kept for the
        /// forwarding calls below.
        /// </summary>
        public MergeUsingDelegate(SfDelegateProvider<TContext> owner, VisitorRequest request) :
            base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(SfMergeUsing node, TContext ctx)
        {
            // Each MergeUsing hook casts the node to SqlMergeUsing, so the provider's MergeUsing
            // methods are resolved against that type, as with Delete and InsertStatementStart.
            owner.VisitMergeUsing((SqlMergeUsing)node, ctx);
        }

        protected override void BeforeChildren(SfMergeUsing node, TContext ctx)
        {
            owner.BeforeChildrenMergeUsing((SqlMergeUsing)node, ctx);
        }

        protected override void AfterChildren(SfMergeUsing node, TContext ctx)
        {
            owner.AfterChildrenMergeUsing((SqlMergeUsing)node, ctx);
        }

        protected override void EnterNode(SfMergeUsing node, TContext ctx)
        {
            // EnterNode uses the same SqlMergeUsing cast, so the provider sees this node through
            // one type across Visit, BeforeChildren, AfterChildren and EnterNode.
            owner.EnterNodeMergeUsing((SqlMergeUsing)node, ctx);
        }
    }
}
