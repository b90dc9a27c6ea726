/*
 * Routes typed AST visitor callbacks for a set of dialect node types to hook methods on the
 * enclosing TdDelegateProvider. Each nested class derives from AstDelegate for one node type and
 * overrides some or all of the Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode
 * callbacks. Each override passes the node and the context, unchanged, to the provider method
 * whose name joins the hook name to the node type. The delegates hold no state besides the
 * provider reference, so anything a traversal gathers lives in the TContext value or in the
 * provider. The VisitorRequest a constructor receives goes straight to the AstDelegate base, which
 * decides when the overridden callbacks run.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

#nullable enable

namespace Miberia.T12Data.Sql.Ast;

/// <summary>
/// Base class for T12 delegate providers.
/// </summary>
public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    private partial class OldNewTableTransitionDelegate : AstDelegate<TdOldNewTableTransition, TContext>
    {
        /// <summary>
        /// Passes the node and context unchanged to the provider's
        /// BeforeChildrenOldNewTableTransition. This delegate has no logic of its own, so what
        /// happens for a TdOldNewTableTransition node at this point is decided entirely by that
        /// provider method.
        /// </summary>
        protected override void BeforeChildren(TdOldNewTableTransition node, TContext ctx)
        {
            owner.BeforeChildrenOldNewTableTransition(node, ctx);
        }

        /// <summary>
        /// The after-children callback for this node type goes to
        /// AfterChildrenOldNewTableTransition with the same node and context arguments.
        /// </summary>
        protected override void AfterChildren(TdOldNewTableTransition node, TContext ctx)
        {
            owner.AfterChildrenOldNewTableTransition(node, ctx);
        }

        /// <summary>
        /// The enter callback goes to EnterNodeOldNewTableTransition. The owner used here is the
        /// provider instance this delegate reports to.
        /// </summary>
        protected override void EnterNode(TdOldNewTableTransition node, TContext ctx)
        {
            owner.EnterNodeOldNewTableTransition(node, ctx);
        }

        /// <summary>
        /// The exit callback goes to ExitNodeOldNewTableTransition. Any exception it throws is not
        /// caught here and reaches whatever invoked the callback.
        /// </summary>
        protected override void ExitNode(TdOldNewTableTransition node, TContext ctx)
        {
            owner.ExitNodeOldNewTableTransition(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdOldTableTransition nodes. The generic argument fixes the node type, so each
    /// override already receives a typed node and calls the owner without a cast.
    /// </summary>
    private class OldTableTransitionDelegate : AstDelegate<TdOldTableTransition, TContext>
    {
        /// <summary>
        /// Provider whose hook methods receive every callback. It is readonly and set once in the
        /// constructor, so all callbacks from one delegate reach the same provider instance.
        /// </summary>
        private readonly TdDelegateProvider<TContext> owner;
        /// <summary>
        /// Hands the VisitorRequest unchanged to the AstDelegate base and keeps the owner. The
        /// owner is not checked for null, so a null owner only fails, with a
        /// NullReferenceException, when the first callback is forwarded.
        /// </summary>
        public OldTableTransitionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitOldTableTransition. The delegate neither inspects the node nor catches
        /// exceptions, so anything the provider method throws propagates out of the callback.
        /// </summary>
        protected override void Visit(TdOldTableTransition node, TContext ctx)
        {
            owner.VisitOldTableTransition(node, ctx);
        }
        /// <summary>
        /// Sends the before-children callback to BeforeChildrenOldTableTransition with the same
        /// arguments.
        /// </summary>
        protected override void BeforeChildren(TdOldTableTransition node, TContext ctx)
        {
            owner.BeforeChildrenOldTableTransition(node, ctx);
        }

        protected override void AfterChildren(TdOldTableTransition node, TContext ctx)
        {
            owner.AfterChildrenOldTableTransition(node, ctx);
        }

        protected override void EnterNode(TdOldTableTransition node, TContext ctx)
        {
            owner.EnterNodeOldTableTransition(node, ctx);
        }

        /// <summary>
        /// Sends the exit callback to ExitNodeOldTableTransition with the same arguments.
        /// </summary>
        protected override void ExitNode(TdOldTableTransition node, TContext ctx)
        {
            owner.ExitNodeOldTableTransition(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdCharacterSetOrStorageFormat nodes. Every override here calls the provider
    /// method named after its hook and this node type, so renaming one of those provider methods
    /// means changing the matching call below as well.
    /// </summary>
    private class CharacterSetOrStorageFormatDelegate : AstDelegate<TdCharacterSetOrStorageFormat, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        /// <summary>
        /// Built like the other adapters: the request goes to the base and the owner is stored for
        /// forwarding.
        /// </summary>
        public CharacterSetOrStorageFormatDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitCharacterSetOrStorageFormat with the node and context as received.
        /// </summary>
        protected override void Visit(TdCharacterSetOrStorageFormat node, TContext ctx)
        {
            owner.VisitCharacterSetOrStorageFormat(node, ctx);
        }
        protected override void BeforeChildren(TdCharacterSetOrStorageFormat node, TContext ctx)
        {
            owner.BeforeChildrenCharacterSetOrStorageFormat(node, ctx);
        }

        protected override void AfterChildren(TdCharacterSetOrStorageFormat node, TContext ctx)
        {
            owner.AfterChildrenCharacterSetOrStorageFormat(node, ctx);
        }

        protected override void EnterNode(TdCharacterSetOrStorageFormat node, TContext ctx)
        {
            owner.EnterNodeCharacterSetOrStorageFormat(node, ctx);
        }

        protected override void ExitNode(TdCharacterSetOrStorageFormat node, TContext ctx)
        {
            // The exit callback goes to ExitNodeCharacterSetOrStorageFormat.
            owner.ExitNodeCharacterSetOrStorageFormat(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdDatasetType nodes. It forwards each of its five callbacks to the DatasetType
    /// hook of the same name on the provider.
    /// </summary>
    private class DatasetTypeDelegate : AstDelegate<TdDatasetType, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        /// <summary>
        /// Keeps the provider so the overrides below can reach its DatasetType hooks. The request
        /// is passed through to the base unchanged.
        /// </summary>
        public DatasetTypeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitDatasetType. The context is passed by value as received, so whether
        /// changes the provider makes to it are seen later depends on what TContext is.
        /// </summary>
        protected override void Visit(TdDatasetType node, TContext ctx)
        {
            owner.VisitDatasetType(node, ctx);
        }
        protected override void BeforeChildren(TdDatasetType node, TContext ctx)
        {
            owner.BeforeChildrenDatasetType(node, ctx);
        }

        protected override void AfterChildren(TdDatasetType node, TContext ctx)
        {
            owner.AfterChildrenDatasetType(node, ctx);
        }

        protected override void EnterNode(TdDatasetType node, TContext ctx)
        {
            owner.EnterNodeDatasetType(node, ctx);
        }

        protected override void ExitNode(TdDatasetType node, TContext ctx)
        {
            owner.ExitNodeDatasetType(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdInLineLength nodes. Like its siblings, it keeps no per-node data, so one
    /// instance can serve any number of nodes of this type.
    /// </summary>
    private class InLineLengthDelegate : AstDelegate<TdInLineLength, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        /// <summary>
        /// Stores the owner for the InLineLength hooks and passes the request to the base.
        /// </summary>
        public InLineLengthDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitInLineLength with the node and context as received.
        /// </summary>
        protected override void Visit(TdInLineLength node, TContext ctx)
        {
            owner.VisitInLineLength(node, ctx);
        }
        protected override void BeforeChildren(TdInLineLength node, TContext ctx)
        {
            owner.BeforeChildrenInLineLength(node, ctx);
        }

        protected override void AfterChildren(TdInLineLength node, TContext ctx)
        {
            owner.AfterChildrenInLineLength(node, ctx);
        }

        protected override void EnterNode(TdInLineLength node, TContext ctx)
        {
            owner.EnterNodeInLineLength(node, ctx);
        }

        protected override void ExitNode(TdInLineLength node, TContext ctx)
        {
            // The exit callback goes to ExitNodeInLineLength.
            owner.ExitNodeInLineLength(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdJsonType nodes, forwarding all five callbacks to the provider's JsonType
    /// hooks.
    /// </summary>
    private class JsonTypeDelegate : AstDelegate<TdJsonType, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public JsonTypeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Visit for a TdJsonType node is handled only by the provider's VisitJsonType. Nothing is
        /// done here before or after that call.
        /// </summary>
        protected override void Visit(TdJsonType node, TContext ctx)
        {
            owner.VisitJsonType(node, ctx);
        }
        protected override void BeforeChildren(TdJsonType node, TContext ctx)
        {
            owner.BeforeChildrenJsonType(node, ctx);
        }

        protected override void AfterChildren(TdJsonType node, TContext ctx)
        {
            owner.AfterChildrenJsonType(node, ctx);
        }

        protected override void EnterNode(TdJsonType node, TContext ctx)
        {
            owner.EnterNodeJsonType(node, ctx);
        }

        protected override void ExitNode(TdJsonType node, TContext ctx)
        {
            owner.ExitNodeJsonType(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdLongDataType nodes. The owner field and the constructor follow the same
    /// pattern as every other adapter in this provider.
    /// </summary>
    private class LongDataTypeDelegate : AstDelegate<TdLongDataType, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public LongDataTypeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitLongDataType with the node and context as received.
        /// </summary>
        protected override void Visit(TdLongDataType node, TContext ctx)
        {
            owner.VisitLongDataType(node, ctx);
        }
        protected override void BeforeChildren(TdLongDataType node, TContext ctx)
        {
            owner.BeforeChildrenLongDataType(node, ctx);
        }

        protected override void AfterChildren(TdLongDataType node, TContext ctx)
        {
            owner.AfterChildrenLongDataType(node, ctx);
        }

        protected override void EnterNode(TdLongDataType node, TContext ctx)
        {
            owner.EnterNodeLongDataType(node, ctx);
        }

        protected override void ExitNode(TdLongDataType node, TContext ctx)
        {
            owner.ExitNodeLongDataType(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdPeriodType nodes. Each override is a single call into the provider's
    /// PeriodType hooks.
    /// </summary>
    private class PeriodTypeDelegate : AstDelegate<TdPeriodType, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public PeriodTypeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitPeriodType. It returns nothing, so any result has to be recorded by the
        /// provider, for example in the context.
        /// </summary>
        protected override void Visit(TdPeriodType node, TContext ctx)
        {
            owner.VisitPeriodType(node, ctx);
        }
        protected override void BeforeChildren(TdPeriodType node, TContext ctx)
        {
            owner.BeforeChildrenPeriodType(node, ctx);
        }

        protected override void AfterChildren(TdPeriodType node, TContext ctx)
        {
            owner.AfterChildrenPeriodType(node, ctx);
        }

        protected override void EnterNode(TdPeriodType node, TContext ctx)
        {
            owner.EnterNodePeriodType(node, ctx);
        }

        protected override void ExitNode(TdPeriodType node, TContext ctx)
        {
            owner.ExitNodePeriodType(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdPrecisionIntegerUndefined nodes, forwarding to the provider's
    /// PrecisionIntegerUndefined hooks.
    /// </summary>
    private class PrecisionIntegerUndefinedDelegate : AstDelegate<TdPrecisionIntegerUndefined, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public PrecisionIntegerUndefinedDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitPrecisionIntegerUndefined with the node and context as received.
        /// </summary>
        protected override void Visit(TdPrecisionIntegerUndefined node, TContext ctx)
        {
            owner.VisitPrecisionIntegerUndefined(node, ctx);
        }
        protected override void BeforeChildren(TdPrecisionIntegerUndefined node, TContext ctx)
        {
            owner.BeforeChildrenPrecisionIntegerUndefined(node, ctx);
        }

        protected override void AfterChildren(TdPrecisionIntegerUndefined node, TContext ctx)
        {
            owner.AfterChildrenPrecisionIntegerUndefined(node, ctx);
        }

        protected override void EnterNode(TdPrecisionIntegerUndefined node, TContext ctx)
        {
            owner.EnterNodePrecisionIntegerUndefined(node, ctx);
        }

        protected override void ExitNode(TdPrecisionIntegerUndefined node, TContext ctx)
        {
            owner.ExitNodePrecisionIntegerUndefined(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdPrecisionNonNumericLiteral nodes. It is private to the provider and only
    /// reached through the base visitor machinery.
    /// </summary>
    private class PrecisionNonNumericLiteralDelegate : AstDelegate<TdPrecisionNonNumericLiteral, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public PrecisionNonNumericLiteralDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitPrecisionNonNumericLiteral with the node and context as received.
        /// </summary>
        protected override void Visit(TdPrecisionNonNumericLiteral node, TContext ctx)
        {
            owner.VisitPrecisionNonNumericLiteral(node, ctx);
        }
        protected override void BeforeChildren(TdPrecisionNonNumericLiteral node, TContext ctx)
        {
            owner.BeforeChildrenPrecisionNonNumericLiteral(node, ctx);
        }

        protected override void AfterChildren(TdPrecisionNonNumericLiteral node, TContext ctx)
        {
            owner.AfterChildrenPrecisionNonNumericLiteral(node, ctx);
        }

        protected override void EnterNode(TdPrecisionNonNumericLiteral node, TContext ctx)
        {
            owner.EnterNodePrecisionNonNumericLiteral(node, ctx);
        }

        protected override void ExitNode(TdPrecisionNonNumericLiteral node, TContext ctx)
        {
            owner.ExitNodePrecisionNonNumericLiteral(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdSTGeometry nodes, forwarding each callback to the STGeometry hook of the same
    /// name.
    /// </summary>
    private class STGeometryDelegate : AstDelegate<TdSTGeometry, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public STGeometryDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitSTGeometry with the node and context as received.
        /// </summary>
        protected override void Visit(TdSTGeometry node, TContext ctx)
        {
            owner.VisitSTGeometry(node, ctx);
        }
        protected override void BeforeChildren(TdSTGeometry node, TContext ctx)
        {
            owner.BeforeChildrenSTGeometry(node, ctx);
        }

        protected override void AfterChildren(TdSTGeometry node, TContext ctx)
        {
            owner.AfterChildrenSTGeometry(node, ctx);
        }

        protected override void EnterNode(TdSTGeometry node, TContext ctx)
        {
            owner.EnterNodeSTGeometry(node, ctx);
        }

        protected override void ExitNode(TdSTGeometry node, TContext ctx)
        {
            owner.ExitNodeSTGeometry(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdSysubtlib nodes, forwarding each callback to the provider's Sysubtlib hooks.
    /// </summary>
    private class SysubtlibDelegate : AstDelegate<TdSysubtlib, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public SysubtlibDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitSysubtlib with the node and context as received.
        /// </summary>
        protected override void Visit(TdSysubtlib node, TContext ctx)
        {
            owner.VisitSysubtlib(node, ctx);
        }
        protected override void BeforeChildren(TdSysubtlib node, TContext ctx)
        {
            owner.BeforeChildrenSysubtlib(node, ctx);
        }

        protected override void AfterChildren(TdSysubtlib node, TContext ctx)
        {
            owner.AfterChildrenSysubtlib(node, ctx);
        }

        protected override void EnterNode(TdSysubtlib node, TContext ctx)
        {
            owner.EnterNodeSysubtlib(node, ctx);
        }

        protected override void ExitNode(TdSysubtlib node, TContext ctx)
        {
            owner.ExitNodeSysubtlib(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdVarDateType nodes. Changing how this node type is handled means editing the
    /// provider's VarDateType methods, not this class.
    /// </summary>
    private class VarDateTypeDelegate : AstDelegate<TdVarDateType, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public VarDateTypeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitVarDateType with the node and context as received.
        /// </summary>
        protected override void Visit(TdVarDateType node, TContext ctx)
        {
            owner.VisitVarDateType(node, ctx);
        }
        protected override void BeforeChildren(TdVarDateType node, TContext ctx)
        {
            owner.BeforeChildrenVarDateType(node, ctx);
        }

        protected override void AfterChildren(TdVarDateType node, TContext ctx)
        {
            owner.AfterChildrenVarDateType(node, ctx);
        }

        protected override void EnterNode(TdVarDateType node, TContext ctx)
        {
            owner.EnterNodeVarDateType(node, ctx);
        }

        protected override void ExitNode(TdVarDateType node, TContext ctx)
        {
            owner.ExitNodeVarDateType(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdXmlType nodes, forwarding to the provider's XmlType hooks.
    /// </summary>
    private class XmlTypeDelegate : AstDelegate<TdXmlType, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public XmlTypeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitXmlType with the node and context as received.
        /// </summary>
        protected override void Visit(TdXmlType node, TContext ctx)
        {
            owner.VisitXmlType(node, ctx);
        }
        protected override void BeforeChildren(TdXmlType node, TContext ctx)
        {
            owner.BeforeChildrenXmlType(node, ctx);
        }

        protected override void AfterChildren(TdXmlType node, TContext ctx)
        {
            owner.AfterChildrenXmlType(node, ctx);
        }

        protected override void EnterNode(TdXmlType node, TContext ctx)
        {
            owner.EnterNodeXmlType(node, ctx);
        }

        protected override void ExitNode(TdXmlType node, TContext ctx)
        {
            owner.ExitNodeXmlType(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdAsProfileOptions nodes. It sends each of its five callbacks to the
    /// AsProfileOptions hook with the matching name.
    /// </summary>
    private class AsProfileOptionsDelegate : AstDelegate<TdAsProfileOptions, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public AsProfileOptionsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitAsProfileOptions with the node and context as received.
        /// </summary>
        protected override void Visit(TdAsProfileOptions node, TContext ctx)
        {
            owner.VisitAsProfileOptions(node, ctx);
        }
        protected override void BeforeChildren(TdAsProfileOptions node, TContext ctx)
        {
            owner.BeforeChildrenAsProfileOptions(node, ctx);
        }

        protected override void AfterChildren(TdAsProfileOptions node, TContext ctx)
        {
            owner.AfterChildrenAsProfileOptions(node, ctx);
        }

        protected override void EnterNode(TdAsProfileOptions node, TContext ctx)
        {
            owner.EnterNodeAsProfileOptions(node, ctx);
        }

        protected override void ExitNode(TdAsProfileOptions node, TContext ctx)
        {
            owner.ExitNodeAsProfileOptions(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdCollation nodes, forwarding to the provider's Collation hooks.
    /// </summary>
    private class CollationDelegate : AstDelegate<TdCollation, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public CollationDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitCollation with the node and context as received.
        /// </summary>
        protected override void Visit(TdCollation node, TContext ctx)
        {
            owner.VisitCollation(node, ctx);
        }
        protected override void BeforeChildren(TdCollation node, TContext ctx)
        {
            owner.BeforeChildrenCollation(node, ctx);
        }

        protected override void AfterChildren(TdCollation node, TContext ctx)
        {
            owner.AfterChildrenCollation(node, ctx);
        }

        protected override void EnterNode(TdCollation node, TContext ctx)
        {
            owner.EnterNodeCollation(node, ctx);
        }

        protected override void ExitNode(TdCollation node, TContext ctx)
        {
            owner.ExitNodeCollation(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdConstraint nodes. The provider methods it calls are the dialect-specific
    /// Constraint hooks, keyed by the TdConstraint type in their parameter.
    /// </summary>
    private class ConstraintDelegate : AstDelegate<TdConstraint, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public ConstraintDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitConstraint with the typed TdConstraint node.
        /// </summary>
        protected override void Visit(TdConstraint node, TContext ctx)
        {
            owner.VisitConstraint(node, ctx);
        }
        protected override void BeforeChildren(TdConstraint node, TContext ctx)
        {
            owner.BeforeChildrenConstraint(node, ctx);
        }

        protected override void AfterChildren(TdConstraint node, TContext ctx)
        {
            owner.AfterChildrenConstraint(node, ctx);
        }

        protected override void EnterNode(TdConstraint node, TContext ctx)
        {
            owner.EnterNodeConstraint(node, ctx);
        }

        protected override void ExitNode(TdConstraint node, TContext ctx)
        {
            owner.ExitNodeConstraint(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdCostProfile nodes, forwarding to the provider's CostProfile hooks.
    /// </summary>
    private class CostProfileDelegate : AstDelegate<TdCostProfile, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public CostProfileDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitCostProfile with the node and context as received.
        /// </summary>
        protected override void Visit(TdCostProfile node, TContext ctx)
        {
            owner.VisitCostProfile(node, ctx);
        }
        protected override void BeforeChildren(TdCostProfile node, TContext ctx)
        {
            owner.BeforeChildrenCostProfile(node, ctx);
        }

        protected override void AfterChildren(TdCostProfile node, TContext ctx)
        {
            owner.AfterChildrenCostProfile(node, ctx);
        }

        protected override void EnterNode(TdCostProfile node, TContext ctx)
        {
            owner.EnterNodeCostProfile(node, ctx);
        }

        protected override void ExitNode(TdCostProfile node, TContext ctx)
        {
            owner.ExitNodeCostProfile(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdCreateProfile nodes, forwarding to the provider's CreateProfile hooks.
    /// </summary>
    private class CreateProfileDelegate : AstDelegate<TdCreateProfile, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public CreateProfileDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitCreateProfile with the node and context as received.
        /// </summary>
        protected override void Visit(TdCreateProfile node, TContext ctx)
        {
            owner.VisitCreateProfile(node, ctx);
        }
        protected override void BeforeChildren(TdCreateProfile node, TContext ctx)
        {
            owner.BeforeChildrenCreateProfile(node, ctx);
        }

        protected override void AfterChildren(TdCreateProfile node, TContext ctx)
        {
            owner.AfterChildrenCreateProfile(node, ctx);
        }

        protected override void EnterNode(TdCreateProfile node, TContext ctx)
        {
            owner.EnterNodeCreateProfile(node, ctx);
        }

        protected override void ExitNode(TdCreateProfile node, TContext ctx)
        {
            owner.ExitNodeCreateProfile(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdCreateRole nodes. Unlike the other adapters, it does not pass its node as the
    /// typed dialect node; every callback converts it first.
    /// </summary>
    private class CreateRoleDelegate : AstDelegate<TdCreateRole, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public CreateRoleDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Converts the node with an explicit cast to the ANSI SqlCreateRole type before calling
        /// VisitCreateRole. The provider therefore receives it through the CreateRole hooks
        /// declared for that type, and the other four callbacks in this class do the same.
        /// </summary>
        protected override void Visit(TdCreateRole node, TContext ctx)
        {
            owner.VisitCreateRole(((global::Miberia.AnsiSql.AST.SqlCreateRole)node), ctx);
        }
        /// <summary>
        /// Same cast to SqlCreateRole as in Visit, keeping all five CreateRole hooks on one
        /// parameter type.
        /// </summary>
        protected override void BeforeChildren(TdCreateRole node, TContext ctx)
        {
            owner.BeforeChildrenCreateRole(((global::Miberia.AnsiSql.AST.SqlCreateRole)node), ctx);
        }

        protected override void AfterChildren(TdCreateRole node, TContext ctx)
        {
            owner.AfterChildrenCreateRole(((global::Miberia.AnsiSql.AST.SqlCreateRole)node), ctx);
        }

        protected override void EnterNode(TdCreateRole node, TContext ctx)
        {
            owner.EnterNodeCreateRole(((global::Miberia.AnsiSql.AST.SqlCreateRole)node), ctx);
        }

        protected override void ExitNode(TdCreateRole node, TContext ctx)
        {
            owner.ExitNodeCreateRole(((global::Miberia.AnsiSql.AST.SqlCreateRole)node), ctx);
        }
    }

    /// <summary>
    /// Adapter for TdCreateUser nodes. It passes the node without conversion, unlike the CreateRole
    /// adapter above.
    /// </summary>
    private class CreateUserDelegate : AstDelegate<TdCreateUser, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public CreateUserDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitCreateUser with the typed TdCreateUser node.
        /// </summary>
        protected override void Visit(TdCreateUser node, TContext ctx)
        {
            owner.VisitCreateUser(node, ctx);
        }
        protected override void BeforeChildren(TdCreateUser node, TContext ctx)
        {
            owner.BeforeChildrenCreateUser(node, ctx);
        }

        protected override void AfterChildren(TdCreateUser node, TContext ctx)
        {
            owner.AfterChildrenCreateUser(node, ctx);
        }

        protected override void EnterNode(TdCreateUser node, TContext ctx)
        {
            owner.EnterNodeCreateUser(node, ctx);
        }

        protected override void ExitNode(TdCreateUser node, TContext ctx)
        {
            owner.ExitNodeCreateUser(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdCreateUserFirstOptions nodes, forwarding to the provider's
    /// CreateUserFirstOptions hooks.
    /// </summary>
    private class CreateUserFirstOptionsDelegate : AstDelegate<TdCreateUserFirstOptions, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public CreateUserFirstOptionsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitCreateUserFirstOptions with the node and context as received.
        /// </summary>
        protected override void Visit(TdCreateUserFirstOptions node, TContext ctx)
        {
            owner.VisitCreateUserFirstOptions(node, ctx);
        }
        protected override void BeforeChildren(TdCreateUserFirstOptions node, TContext ctx)
        {
            owner.BeforeChildrenCreateUserFirstOptions(node, ctx);
        }

        protected override void AfterChildren(TdCreateUserFirstOptions node, TContext ctx)
        {
            owner.AfterChildrenCreateUserFirstOptions(node, ctx);
        }

        protected override void EnterNode(TdCreateUserFirstOptions node, TContext ctx)
        {
            owner.EnterNodeCreateUserFirstOptions(node, ctx);
        }

        protected override void ExitNode(TdCreateUserFirstOptions node, TContext ctx)
        {
            owner.ExitNodeCreateUserFirstOptions(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdCreateUserLastOptions nodes. It is kept apart from the first-options adapter,
    /// so each options node type reaches its own set of provider hooks.
    /// </summary>
    private class CreateUserLastOptionsDelegate : AstDelegate<TdCreateUserLastOptions, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public CreateUserLastOptionsDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitCreateUserLastOptions with the node and context as received.
        /// </summary>
        protected override void Visit(TdCreateUserLastOptions node, TContext ctx)
        {
            owner.VisitCreateUserLastOptions(node, ctx);
        }
        protected override void BeforeChildren(TdCreateUserLastOptions node, TContext ctx)
        {
            owner.BeforeChildrenCreateUserLastOptions(node, ctx);
        }

        protected override void AfterChildren(TdCreateUserLastOptions node, TContext ctx)
        {
            owner.AfterChildrenCreateUserLastOptions(node, ctx);
        }

        protected override void EnterNode(TdCreateUserLastOptions node, TContext ctx)
        {
            owner.EnterNodeCreateUserLastOptions(node, ctx);
        }

        protected override void ExitNode(TdCreateUserLastOptions node, TContext ctx)
        {
            owner.ExitNodeCreateUserLastOptions(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdDateform nodes, forwarding to the provider's Dateform hooks.
    /// </summary>
    private class DateformDelegate : AstDelegate<TdDateform, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public DateformDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitDateform with the node and context as received.
        /// </summary>
        protected override void Visit(TdDateform node, TContext ctx)
        {
            owner.VisitDateform(node, ctx);
        }
        protected override void BeforeChildren(TdDateform node, TContext ctx)
        {
            owner.BeforeChildrenDateform(node, ctx);
        }

        protected override void AfterChildren(TdDateform node, TContext ctx)
        {
            owner.AfterChildrenDateform(node, ctx);
        }

        protected override void EnterNode(TdDateform node, TContext ctx)
        {
            owner.EnterNodeDateform(node, ctx);
        }

        protected override void ExitNode(TdDateform node, TContext ctx)
        {
            owner.ExitNodeDateform(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdDba nodes, forwarding each callback to the Dba hook of the same name on the
    /// provider.
    /// </summary>
    private class DbaDelegate : AstDelegate<TdDba, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public DbaDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitDba with the node and context as received.
        /// </summary>
        protected override void Visit(TdDba node, TContext ctx)
        {
            owner.VisitDba(node, ctx);
        }
        protected override void BeforeChildren(TdDba node, TContext ctx)
        {
            owner.BeforeChildrenDba(node, ctx);
        }

        protected override void AfterChildren(TdDba node, TContext ctx)
        {
            owner.AfterChildrenDba(node, ctx);
        }

        protected override void EnterNode(TdDba node, TContext ctx)
        {
            owner.EnterNodeDba(node, ctx);
        }

        protected override void ExitNode(TdDba node, TContext ctx)
        {
            owner.ExitNodeDba(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdDefaultCharacterSet nodes. This node type has its own DefaultCharacterSet
    /// hooks, separate from the CharacterSetOrStorageFormat hooks above.
    /// </summary>
    private class DefaultCharacterSetDelegate : AstDelegate<TdDefaultCharacterSet, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public DefaultCharacterSetDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitDefaultCharacterSet with the node and context as received.
        /// </summary>
        protected override void Visit(TdDefaultCharacterSet node, TContext ctx)
        {
            owner.VisitDefaultCharacterSet(node, ctx);
        }
        protected override void BeforeChildren(TdDefaultCharacterSet node, TContext ctx)
        {
            owner.BeforeChildrenDefaultCharacterSet(node, ctx);
        }

        protected override void AfterChildren(TdDefaultCharacterSet node, TContext ctx)
        {
            owner.AfterChildrenDefaultCharacterSet(node, ctx);
        }

        protected override void EnterNode(TdDefaultCharacterSet node, TContext ctx)
        {
            owner.EnterNodeDefaultCharacterSet(node, ctx);
        }

        protected override void ExitNode(TdDefaultCharacterSet node, TContext ctx)
        {
            owner.ExitNodeDefaultCharacterSet(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdDefaultDatabase nodes, forwarding to the provider's DefaultDatabase hooks.
    /// </summary>
    private class DefaultDatabaseDelegate : AstDelegate<TdDefaultDatabase, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public DefaultDatabaseDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitDefaultDatabase with the node and context as received.
        /// </summary>
        protected override void Visit(TdDefaultDatabase node, TContext ctx)
        {
            owner.VisitDefaultDatabase(node, ctx);
        }
        protected override void BeforeChildren(TdDefaultDatabase node, TContext ctx)
        {
            owner.BeforeChildrenDefaultDatabase(node, ctx);
        }

        protected override void AfterChildren(TdDefaultDatabase node, TContext ctx)
        {
            owner.AfterChildrenDefaultDatabase(node, ctx);
        }

        protected override void EnterNode(TdDefaultDatabase node, TContext ctx)
        {
            owner.EnterNodeDefaultDatabase(node, ctx);
        }

        protected override void ExitNode(TdDefaultDatabase node, TContext ctx)
        {
            owner.ExitNodeDefaultDatabase(node, ctx);
        }
    }

    /// <summary>
    /// Adapter for TdDefaultRole nodes. Its hooks are separate from those for
    /// TdDefaultRoleKeywordValue, handled by the next adapter.
    /// </summary>
    private class DefaultRoleDelegate : AstDelegate<TdDefaultRole, TContext>
    {
        private readonly TdDelegateProvider<TContext> owner;
        public DefaultRoleDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitDefaultRole with the node and context as received.
        /// </summary>
        protected override void Visit(TdDefaultRole node, TContext ctx)
        {
            owner.VisitDefaultRole(node, ctx);
        }
        protected override void BeforeChildren(TdDefaultRole node, TContext ctx)
        {
            owner.BeforeChildrenDefaultRole(node, ctx);
        }

        protected override void AfterChildren(TdDefaultRole node, TContext ctx)
        {
            owner.AfterChildrenDefaultRole(node, ctx);
        }

        protected override void EnterNode(TdDefaultRole node, TContext ctx)
        {
            owner.EnterNodeDefaultRole(node, ctx);
        }

        protected override void ExitNode(TdDefaultRole node, TContext ctx)
        {
            owner.ExitNodeDefaultRole(node, ctx);
        }
    }

    private partial class DefaultRoleKeywordValueDelegate : AstDelegate<TdDefaultRoleKeywordValue, TContext>
    {
        /// <summary>
        /// Provider that the DefaultRoleKeywordValue hooks below are called on. It is readonly and
        /// assigned once in the constructor.
        /// </summary>
        private readonly TdDelegateProvider<TContext> owner;
        /// <summary>
        /// Passes the request to the base and keeps the owner. As elsewhere, a null owner is not
        /// rejected here and only fails on the first forwarded callback.
        /// </summary>
        public DefaultRoleKeywordValueDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to VisitDefaultRoleKeywordValue with the node and context as received.
        /// </summary>
        protected override void Visit(TdDefaultRoleKeywordValue node, TContext ctx)
        {
            owner.VisitDefaultRoleKeywordValue(node, ctx);
        }
        /// <summary>
        /// Sends the before-children callback to BeforeChildrenDefaultRoleKeywordValue.
        /// </summary>
        protected override void BeforeChildren(TdDefaultRoleKeywordValue node, TContext ctx)
        {
            owner.BeforeChildrenDefaultRoleKeywordValue(node, ctx);
        }

        /// <summary>
        /// Sends the after-children callback to AfterChildrenDefaultRoleKeywordValue.
        /// </summary>
        protected override void AfterChildren(TdDefaultRoleKeywordValue node, TContext ctx)
        {
            owner.AfterChildrenDefaultRoleKeywordValue(node, ctx);
        }

        /// <summary>
        /// Sends the enter callback to EnterNodeDefaultRoleKeywordValue with the same node and
        /// context.
        /// </summary>
        protected override void EnterNode(TdDefaultRoleKeywordValue node, TContext ctx)
        {
            owner.EnterNodeDefaultRoleKeywordValue(node, ctx);
        }
    }
}
