/*
 * Connects the DB2 syntax-tree node types to the provider's handlers for each node type. Each
 * nested class derives from AstDelegate for one node type and keeps the Db2DelegateProvider that
 * created it. Every hook it overrides becomes one call on that provider, and the node and
 * traversal context are passed through unchanged. The VisitorRequest given to each constructor
 * goes only to the base class. These delegates therefore add no logic of their own: what a hook
 * does is decided by the provider method named after the hook plus the node type without its Db2
 * prefix.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast;

#nullable enable
#pragma warning disable
public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    partial class RowChangeExpressionDelegate : AstDelegate<Db2RowChangeExpression, TContext>
    {
        /// <summary>
        /// Stores the provider so the overrides below can reach its RowChangeExpression handlers.
        /// The request is handed to the AstDelegate base unchanged and is not kept by this class.
        /// </summary>
        public RowChangeExpressionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            // This must be set before any hook runs, because every override dereferences owner
            // without a null check. A null provider would only show up later, as a
            // NullReferenceException inside whichever hook fires first.
            this.owner = owner;
        }

        /// <summary>
        /// Each override is a one-line forward: node and ctx go to the owner method for the same
        /// hook with RowChangeExpression appended. Nothing here catches exceptions, so a failure in
        /// the provider method propagates to the caller as is.
        /// </summary>
        protected override void Visit(Db2RowChangeExpression node, TContext ctx) => owner.VisitRowChangeExpression(node, ctx);
        protected override void BeforeChildren(Db2RowChangeExpression node, TContext ctx) => owner.BeforeChildrenRowChangeExpression(node, ctx);
        protected override void AfterChildren(Db2RowChangeExpression node, TContext ctx) => owner.AfterChildrenRowChangeExpression(node, ctx);
        protected override void EnterNode(Db2RowChangeExpression node, TContext ctx) => owner.EnterNodeRowChangeExpression(node, ctx);
        protected override void ExitNode(Db2RowChangeExpression node, TContext ctx) => owner.ExitNodeRowChangeExpression(node, ctx);
    }

    /// <summary>
    /// Routes Db2Selectivity nodes to the provider's Selectivity handlers. The nested class has no
    /// access modifier, so it is private to Db2DelegateProvider, and only code inside the provider
    /// can create it.
    /// </summary>
    class SelectivityDelegate : AstDelegate<Db2Selectivity, TContext>
    {
        /// <summary>
        /// Because the field is readonly, a delegate always forwards to the provider it was built
        /// with, for its whole lifetime.
        /// </summary>
        readonly Db2DelegateProvider<TContext> owner;

        public SelectivityDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The generic argument fixes the node type to Db2Selectivity, so each hook hands a
        /// correctly typed node to the provider without a cast.
        /// </summary>
        protected override void Visit(Db2Selectivity node, TContext ctx) => owner.VisitSelectivity(node, ctx);
        protected override void BeforeChildren(Db2Selectivity node, TContext ctx) => owner.BeforeChildrenSelectivity(node, ctx);
        protected override void AfterChildren(Db2Selectivity node, TContext ctx) => owner.AfterChildrenSelectivity(node, ctx);
        protected override void EnterNode(Db2Selectivity node, TContext ctx) => owner.EnterNodeSelectivity(node, ctx);
        protected override void ExitNode(Db2Selectivity node, TContext ctx) => owner.ExitNodeSelectivity(node, ctx);
    }

    /// <summary>
    /// Uses the same forwarding shape for Db2TypeStringConstantExpr. TContext here is the enclosing
    /// provider's own type parameter, so every delegate created by one provider works with the same
    /// context type.
    /// </summary>
    class TypeStringConstantExprDelegate : AstDelegate<Db2TypeStringConstantExpr, TContext>
    {
        readonly Db2DelegateProvider<TContext> owner;

        public TypeStringConstantExprDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            // The provider passed in is the one whose TypeStringConstantExpr methods will handle
            // these nodes. A delegate built with a different provider instance forwards there
            // instead.
            this.owner = owner;
        }

        /// <summary>
        /// The five hooks map one to one onto five owner methods. A provider that overrides one of
        /// them changes the handling of this node type only, because each delegate calls only the
        /// methods for its own node type.
        /// </summary>
        protected override void Visit(Db2TypeStringConstantExpr node, TContext ctx) => owner.VisitTypeStringConstantExpr(node, ctx);
        protected override void BeforeChildren(Db2TypeStringConstantExpr node, TContext ctx) => owner.BeforeChildrenTypeStringConstantExpr(node, ctx);
        protected override void AfterChildren(Db2TypeStringConstantExpr node, TContext ctx) => owner.AfterChildrenTypeStringConstantExpr(node, ctx);
        protected override void EnterNode(Db2TypeStringConstantExpr node, TContext ctx) => owner.EnterNodeTypeStringConstantExpr(node, ctx);
        protected override void ExitNode(Db2TypeStringConstantExpr node, TContext ctx) => owner.ExitNodeTypeStringConstantExpr(node, ctx);
    }

    /// <summary>
    /// Delegates the Db2VariableAttribute hooks. Apart from what the base class holds, the class
    /// declares only owner, so one instance can serve any number of nodes and records nothing
    /// between calls.
    /// </summary>
    class VariableAttributeDelegate : AstDelegate<Db2VariableAttribute, TContext>
    {
        /// <summary>
        /// The field is typed as the concrete generic provider, which lets the overrides call its
        /// methods for each node type directly.
        /// </summary>
        readonly Db2DelegateProvider<TContext> owner;

        public VariableAttributeDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The ctx received from the traversal is passed on as the same value, so the provider sees
        /// exactly what the caller supplied for this node.
        /// </summary>
        protected override void Visit(Db2VariableAttribute node, TContext ctx) => owner.VisitVariableAttribute(node, ctx);
        protected override void BeforeChildren(Db2VariableAttribute node, TContext ctx) => owner.BeforeChildrenVariableAttribute(node, ctx);
        protected override void AfterChildren(Db2VariableAttribute node, TContext ctx) => owner.AfterChildrenVariableAttribute(node, ctx);
        protected override void EnterNode(Db2VariableAttribute node, TContext ctx) => owner.EnterNodeVariableAttribute(node, ctx);
        protected override void ExitNode(Db2VariableAttribute node, TContext ctx) => owner.ExitNodeVariableAttribute(node, ctx);
    }

    /// <summary>
    /// Forwards the Db2XmlExistsFunction hooks to the provider's XmlExistsFunction methods and adds
    /// no logic in between.
    /// </summary>
    class XmlExistsFunctionDelegate : AstDelegate<Db2XmlExistsFunction, TContext>
    {
        readonly Db2DelegateProvider<TContext> owner;

        /// <summary>
        /// The request argument reaches only the base constructor; this class never reads it again.
        /// </summary>
        public XmlExistsFunctionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// If the provider's method for this hook does nothing, the hook has no effect for this
        /// node type, because the delegate itself performs no work.
        /// </summary>
        protected override void Visit(Db2XmlExistsFunction node, TContext ctx) => owner.VisitXmlExistsFunction(node, ctx);
        protected override void BeforeChildren(Db2XmlExistsFunction node, TContext ctx) => owner.BeforeChildrenXmlExistsFunction(node, ctx);
        protected override void AfterChildren(Db2XmlExistsFunction node, TContext ctx) => owner.AfterChildrenXmlExistsFunction(node, ctx);
        protected override void EnterNode(Db2XmlExistsFunction node, TContext ctx) => owner.EnterNodeXmlExistsFunction(node, ctx);
        protected override void ExitNode(Db2XmlExistsFunction node, TContext ctx) => owner.ExitNodeXmlExistsFunction(node, ctx);
    }

    /// <summary>
    /// Forwards hooks for Db2XmlExistsPassing nodes. The class is a separate type from
    /// XmlExistsFunctionDelegate, so the two node kinds reach separate provider methods even though
    /// their names are close.
    /// </summary>
    class XmlExistsPassingDelegate : AstDelegate<Db2XmlExistsPassing, TContext>
    {
        /// <summary>
        /// This is the only field the class declares; it is set once and then read by all five
        /// overrides.
        /// </summary>
        readonly Db2DelegateProvider<TContext> owner;

        public XmlExistsPassingDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode each call the provider
        /// method carrying the XmlExistsPassing suffix, keeping this node type's handling apart
        /// from the others.
        /// </summary>
        protected override void Visit(Db2XmlExistsPassing node, TContext ctx) => owner.VisitXmlExistsPassing(node, ctx);
        protected override void BeforeChildren(Db2XmlExistsPassing node, TContext ctx) => owner.BeforeChildrenXmlExistsPassing(node, ctx);
        protected override void AfterChildren(Db2XmlExistsPassing node, TContext ctx) => owner.AfterChildrenXmlExistsPassing(node, ctx);
        protected override void EnterNode(Db2XmlExistsPassing node, TContext ctx) => owner.EnterNodeXmlExistsPassing(node, ctx);
        protected override void ExitNode(Db2XmlExistsPassing node, TContext ctx) => owner.ExitNodeXmlExistsPassing(node, ctx);
    }

    /// <summary>
    /// Delegates the Db2XmlSchemaIdName hooks. Like its siblings, it exists so the provider can
    /// supply its handlers as methods on itself rather than as separate subclasses for each node
    /// type.
    /// </summary>
    class XmlSchemaIdNameDelegate : AstDelegate<Db2XmlSchemaIdName, TContext>
    {
        readonly Db2DelegateProvider<TContext> owner;

        /// <summary>
        /// Capturing the provider here is what lets a generic AstDelegate subclass call the
        /// provider's non-generic XmlSchemaIdName methods.
        /// </summary>
        public XmlSchemaIdNameDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Every override returns void and passes its arguments through in the same order, node
        /// first and ctx second.
        /// </summary>
        protected override void Visit(Db2XmlSchemaIdName node, TContext ctx) => owner.VisitXmlSchemaIdName(node, ctx);
        protected override void BeforeChildren(Db2XmlSchemaIdName node, TContext ctx) => owner.BeforeChildrenXmlSchemaIdName(node, ctx);
        protected override void AfterChildren(Db2XmlSchemaIdName node, TContext ctx) => owner.AfterChildrenXmlSchemaIdName(node, ctx);
        protected override void EnterNode(Db2XmlSchemaIdName node, TContext ctx) => owner.EnterNodeXmlSchemaIdName(node, ctx);
        protected override void ExitNode(Db2XmlSchemaIdName node, TContext ctx) => owner.ExitNodeXmlSchemaIdName(node, ctx);
    }

    /// <summary>
    /// Forwards hooks for Db2XmlSchemaNoNamespace nodes to the provider's matching methods.
    /// </summary>
    class XmlSchemaNoNamespaceDelegate : AstDelegate<Db2XmlSchemaNoNamespace, TContext>
    {
        readonly Db2DelegateProvider<TContext> owner;

        /// <summary>
        /// No validation happens here. Whatever provider and request are passed in are used as
        /// given.
        /// </summary>
        public XmlSchemaNoNamespaceDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The delegate returns nothing and does not read node or ctx itself. Any inspection of the
        /// node's contents happens in the provider.
        /// </summary>
        protected override void Visit(Db2XmlSchemaNoNamespace node, TContext ctx) => owner.VisitXmlSchemaNoNamespace(node, ctx);
        protected override void BeforeChildren(Db2XmlSchemaNoNamespace node, TContext ctx) => owner.BeforeChildrenXmlSchemaNoNamespace(node, ctx);
        protected override void AfterChildren(Db2XmlSchemaNoNamespace node, TContext ctx) => owner.AfterChildrenXmlSchemaNoNamespace(node, ctx);
        protected override void EnterNode(Db2XmlSchemaNoNamespace node, TContext ctx) => owner.EnterNodeXmlSchemaNoNamespace(node, ctx);
        protected override void ExitNode(Db2XmlSchemaNoNamespace node, TContext ctx) => owner.ExitNodeXmlSchemaNoNamespace(node, ctx);
    }

    /// <summary>
    /// Routes Db2XmlSchemaUriLocationValue nodes to their five provider handlers.
    /// </summary>
    class XmlSchemaUriLocationValueDelegate : AstDelegate<Db2XmlSchemaUriLocationValue, TContext>
    {
        /// <summary>
        /// This field is shared by all five overrides, so every hook for a given node goes to the
        /// same provider instance.
        /// </summary>
        readonly Db2DelegateProvider<TContext> owner;

        public XmlSchemaUriLocationValueDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Each hook is an expression-bodied forward. Adding work here, before or after the owner
        /// call, would change behaviour for this node type alone.
        /// </summary>
        protected override void Visit(Db2XmlSchemaUriLocationValue node, TContext ctx) => owner.VisitXmlSchemaUriLocationValue(node, ctx);
        protected override void BeforeChildren(Db2XmlSchemaUriLocationValue node, TContext ctx) => owner.BeforeChildrenXmlSchemaUriLocationValue(node, ctx);
        protected override void AfterChildren(Db2XmlSchemaUriLocationValue node, TContext ctx) => owner.AfterChildrenXmlSchemaUriLocationValue(node, ctx);
        protected override void EnterNode(Db2XmlSchemaUriLocationValue node, TContext ctx) => owner.EnterNodeXmlSchemaUriLocationValue(node, ctx);
        protected override void ExitNode(Db2XmlSchemaUriLocationValue node, TContext ctx) => owner.ExitNodeXmlSchemaUriLocationValue(node, ctx);
    }

    /// <summary>
    /// Routes Db2XmlSchemaUriNoNamespaceLocation nodes. This is a distinct node type from
    /// Db2XmlSchemaNoNamespace, with its own delegate and its own set of provider methods.
    /// </summary>
    class XmlSchemaUriNoNamespaceLocationDelegate : AstDelegate<Db2XmlSchemaUriNoNamespaceLocation, TContext>
    {
        readonly Db2DelegateProvider<TContext> owner;

        /// <summary>
        /// The body only records the provider; everything else about the request is left to the
        /// base class.
        /// </summary>
        public XmlSchemaUriNoNamespaceLocationDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The method names follow the pattern of hook name plus XmlSchemaUriNoNamespaceLocation,
        /// which is how each hook finds its handler on the provider.
        /// </summary>
        protected override void Visit(Db2XmlSchemaUriNoNamespaceLocation node, TContext ctx) => owner.VisitXmlSchemaUriNoNamespaceLocation(node, ctx);
        protected override void BeforeChildren(Db2XmlSchemaUriNoNamespaceLocation node, TContext ctx) => owner.BeforeChildrenXmlSchemaUriNoNamespaceLocation(node, ctx);
        protected override void AfterChildren(Db2XmlSchemaUriNoNamespaceLocation node, TContext ctx) => owner.AfterChildrenXmlSchemaUriNoNamespaceLocation(node, ctx);
        protected override void EnterNode(Db2XmlSchemaUriNoNamespaceLocation node, TContext ctx) => owner.EnterNodeXmlSchemaUriNoNamespaceLocation(node, ctx);
        protected override void ExitNode(Db2XmlSchemaUriNoNamespaceLocation node, TContext ctx) => owner.ExitNodeXmlSchemaUriNoNamespaceLocation(node, ctx);
    }

    /// <summary>
    /// Forwards the Db2XQueryArgument hooks to the provider.
    /// </summary>
    class XQueryArgumentDelegate : AstDelegate<Db2XQueryArgument, TContext>
    {
        /// <summary>
        /// Because the field is readonly, the owner cannot be swapped during a traversal; a
        /// delegate for a different provider must be built as a new instance.
        /// </summary>
        readonly Db2DelegateProvider<TContext> owner;

        public XQueryArgumentDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The node object is passed by reference, not copied, so any change the provider makes to
        /// it is visible to later hooks on the same node.
        /// </summary>
        protected override void Visit(Db2XQueryArgument node, TContext ctx) => owner.VisitXQueryArgument(node, ctx);
        protected override void BeforeChildren(Db2XQueryArgument node, TContext ctx) => owner.BeforeChildrenXQueryArgument(node, ctx);
        protected override void AfterChildren(Db2XQueryArgument node, TContext ctx) => owner.AfterChildrenXQueryArgument(node, ctx);
        protected override void EnterNode(Db2XQueryArgument node, TContext ctx) => owner.EnterNodeXQueryArgument(node, ctx);
        protected override void ExitNode(Db2XQueryArgument node, TContext ctx) => owner.ExitNodeXQueryArgument(node, ctx);
    }

    /// <summary>
    /// Delegates the Db2ClientKeyword hooks to the provider's ClientKeyword methods.
    /// </summary>
    class ClientKeywordDelegate : AstDelegate<Db2ClientKeyword, TContext>
    {
        readonly Db2DelegateProvider<TContext> owner;

        /// <summary>
        /// The constructor is public, but the nested class itself is private, so in practice only
        /// the provider can call it.
        /// </summary>
        public ClientKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// These overrides call only the ClientKeyword methods, never the CurrentClientKeyword ones
        /// below, even though the names overlap.
        /// </summary>
        protected override void Visit(Db2ClientKeyword node, TContext ctx) => owner.VisitClientKeyword(node, ctx);
        protected override void BeforeChildren(Db2ClientKeyword node, TContext ctx) => owner.BeforeChildrenClientKeyword(node, ctx);
        protected override void AfterChildren(Db2ClientKeyword node, TContext ctx) => owner.AfterChildrenClientKeyword(node, ctx);
        protected override void EnterNode(Db2ClientKeyword node, TContext ctx) => owner.EnterNodeClientKeyword(node, ctx);
        protected override void ExitNode(Db2ClientKeyword node, TContext ctx) => owner.ExitNodeClientKeyword(node, ctx);
    }

    /// <summary>
    /// Covers Db2CurrentClientKeyword, a separate node type from Db2ClientKeyword, with its own
    /// handler set.
    /// </summary>
    class CurrentClientKeywordDelegate : AstDelegate<Db2CurrentClientKeyword, TContext>
    {
        readonly Db2DelegateProvider<TContext> owner;

        /// <summary>
        /// The owner passed here receives every hook for Db2CurrentClientKeyword nodes visited
        /// through this delegate.
        /// </summary>
        public CurrentClientKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Each hook passes node and ctx straight through. Nothing is computed, so the result of
        /// each hook is whatever side effects the provider's method has.
        /// </summary>
        protected override void Visit(Db2CurrentClientKeyword node, TContext ctx) => owner.VisitCurrentClientKeyword(node, ctx);
        protected override void BeforeChildren(Db2CurrentClientKeyword node, TContext ctx) => owner.BeforeChildrenCurrentClientKeyword(node, ctx);
        protected override void AfterChildren(Db2CurrentClientKeyword node, TContext ctx) => owner.AfterChildrenCurrentClientKeyword(node, ctx);
        protected override void EnterNode(Db2CurrentClientKeyword node, TContext ctx) => owner.EnterNodeCurrentClientKeyword(node, ctx);
        protected override void ExitNode(Db2CurrentClientKeyword node, TContext ctx) => owner.ExitNodeCurrentClientKeyword(node, ctx);
    }

    /// <summary>
    /// Forwards the Db2CurrentDbpartitionnum hooks; the type name is used exactly as it stands in
    /// the handler names.
    /// </summary>
    class CurrentDbpartitionnumDelegate : AstDelegate<Db2CurrentDbpartitionnum, TContext>
    {
        readonly Db2DelegateProvider<TContext> owner;

        /// <summary>
        /// The constructor keeps only the provider; the request goes to the base class.
        /// </summary>
        public CurrentDbpartitionnumDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Handler names take the suffix Dbpartitionnum with this exact casing, so a provider
        /// method spelled differently would not be the one called here.
        /// </summary>
        protected override void Visit(Db2CurrentDbpartitionnum node, TContext ctx) => owner.VisitCurrentDbpartitionnum(node, ctx);
        protected override void BeforeChildren(Db2CurrentDbpartitionnum node, TContext ctx) => owner.BeforeChildrenCurrentDbpartitionnum(node, ctx);
        protected override void AfterChildren(Db2CurrentDbpartitionnum node, TContext ctx) => owner.AfterChildrenCurrentDbpartitionnum(node, ctx);
        protected override void EnterNode(Db2CurrentDbpartitionnum node, TContext ctx) => owner.EnterNodeCurrentDbpartitionnum(node, ctx);
        protected override void ExitNode(Db2CurrentDbpartitionnum node, TContext ctx) => owner.ExitNodeCurrentDbpartitionnum(node, ctx);
    }

    /// <summary>
    /// Routes Db2CurrentDecfloatRoundingMode nodes to the provider.
    /// </summary>
    class CurrentDecfloatRoundingModeDelegate : AstDelegate<Db2CurrentDecfloatRoundingMode, TContext>
    {
        /// <summary>
        /// Set once in the constructor and only read afterwards, by the hooks below.
        /// </summary>
        readonly Db2DelegateProvider<TContext> owner;

        public CurrentDecfloatRoundingModeDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The five forwards below are identical in form; only the target method differs for each
        /// hook.
        /// </summary>
        protected override void Visit(Db2CurrentDecfloatRoundingMode node, TContext ctx) => owner.VisitCurrentDecfloatRoundingMode(node, ctx);
        protected override void BeforeChildren(Db2CurrentDecfloatRoundingMode node, TContext ctx) => owner.BeforeChildrenCurrentDecfloatRoundingMode(node, ctx);
        protected override void AfterChildren(Db2CurrentDecfloatRoundingMode node, TContext ctx) => owner.AfterChildrenCurrentDecfloatRoundingMode(node, ctx);
        protected override void EnterNode(Db2CurrentDecfloatRoundingMode node, TContext ctx) => owner.EnterNodeCurrentDecfloatRoundingMode(node, ctx);
        protected override void ExitNode(Db2CurrentDecfloatRoundingMode node, TContext ctx) => owner.ExitNodeCurrentDecfloatRoundingMode(node, ctx);
    }

    /// <summary>
    /// Delegates the Db2CurrentDefaultTransformGroup hooks.
    /// </summary>
    class CurrentDefaultTransformGroupDelegate : AstDelegate<Db2CurrentDefaultTransformGroup, TContext>
    {
        readonly Db2DelegateProvider<TContext> owner;

        /// <summary>
        /// As with every delegate here, owner and request are the only inputs, and neither is
        /// checked.
        /// </summary>
        public CurrentDefaultTransformGroupDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The provider method receives the node already typed as Db2CurrentDefaultTransformGroup,
        /// so it can read that type's members directly.
        /// </summary>
        protected override void Visit(Db2CurrentDefaultTransformGroup node, TContext ctx) => owner.VisitCurrentDefaultTransformGroup(node, ctx);
        protected override void BeforeChildren(Db2CurrentDefaultTransformGroup node, TContext ctx) => owner.BeforeChildrenCurrentDefaultTransformGroup(node, ctx);
        protected override void AfterChildren(Db2CurrentDefaultTransformGroup node, TContext ctx) => owner.AfterChildrenCurrentDefaultTransformGroup(node, ctx);
        protected override void EnterNode(Db2CurrentDefaultTransformGroup node, TContext ctx) => owner.EnterNodeCurrentDefaultTransformGroup(node, ctx);
        protected override void ExitNode(Db2CurrentDefaultTransformGroup node, TContext ctx) => owner.ExitNodeCurrentDefaultTransformGroup(node, ctx);
    }

    /// <summary>
    /// Forwards hooks for Db2CurrentDegree nodes.
    /// </summary>
    class CurrentDegreeDelegate : AstDelegate<Db2CurrentDegree, TContext>
    {
        /// <summary>
        /// This reference to the provider is what ties the delegate to its handler methods; without
        /// it the overrides would have no target.
        /// </summary>
        readonly Db2DelegateProvider<TContext> owner;

        public CurrentDegreeDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Hooks fire only through the base class. This class decides nothing about when or whether
        /// each one is called, it only decides where each call goes.
        /// </summary>
        protected override void Visit(Db2CurrentDegree node, TContext ctx) => owner.VisitCurrentDegree(node, ctx);
        protected override void BeforeChildren(Db2CurrentDegree node, TContext ctx) => owner.BeforeChildrenCurrentDegree(node, ctx);
        protected override void AfterChildren(Db2CurrentDegree node, TContext ctx) => owner.AfterChildrenCurrentDegree(node, ctx);
        protected override void EnterNode(Db2CurrentDegree node, TContext ctx) => owner.EnterNodeCurrentDegree(node, ctx);
        protected override void ExitNode(Db2CurrentDegree node, TContext ctx) => owner.ExitNodeCurrentDegree(node, ctx);
    }

    /// <summary>
    /// Routes Db2CurrentExplainMode nodes to the provider's CurrentExplainMode methods.
    /// </summary>
    class CurrentExplainModeDelegate : AstDelegate<Db2CurrentExplainMode, TContext>
    {
        readonly Db2DelegateProvider<TContext> owner;

        /// <summary>
        /// Storing the provider is this constructor's only work.
        /// </summary>
        public CurrentExplainModeDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Every hook goes to a method with the ExplainMode suffix; the Db2CurrentExplainSnapshot
        /// nodes below use a separate set.
        /// </summary>
        protected override void Visit(Db2CurrentExplainMode node, TContext ctx) => owner.VisitCurrentExplainMode(node, ctx);
        protected override void BeforeChildren(Db2CurrentExplainMode node, TContext ctx) => owner.BeforeChildrenCurrentExplainMode(node, ctx);
        protected override void AfterChildren(Db2CurrentExplainMode node, TContext ctx) => owner.AfterChildrenCurrentExplainMode(node, ctx);
        protected override void EnterNode(Db2CurrentExplainMode node, TContext ctx) => owner.EnterNodeCurrentExplainMode(node, ctx);
        protected override void ExitNode(Db2CurrentExplainMode node, TContext ctx) => owner.ExitNodeCurrentExplainMode(node, ctx);
    }

    /// <summary>
    /// Delegates the Db2CurrentExplainSnapshot hooks.
    /// </summary>
    class CurrentExplainSnapshotDelegate : AstDelegate<Db2CurrentExplainSnapshot, TContext>
    {
        readonly Db2DelegateProvider<TContext> owner;

        /// <summary>
        /// The provider is kept so the snapshot handlers can be reached from the overrides.
        /// </summary>
        public CurrentExplainSnapshotDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards exactly one call per hook and returns straight after it.
        /// </summary>
        protected override void Visit(Db2CurrentExplainSnapshot node, TContext ctx) => owner.VisitCurrentExplainSnapshot(node, ctx);
        protected override void BeforeChildren(Db2CurrentExplainSnapshot node, TContext ctx) => owner.BeforeChildrenCurrentExplainSnapshot(node, ctx);
        protected override void AfterChildren(Db2CurrentExplainSnapshot node, TContext ctx) => owner.AfterChildrenCurrentExplainSnapshot(node, ctx);
        protected override void EnterNode(Db2CurrentExplainSnapshot node, TContext ctx) => owner.EnterNodeCurrentExplainSnapshot(node, ctx);
        protected override void ExitNode(Db2CurrentExplainSnapshot node, TContext ctx) => owner.ExitNodeCurrentExplainSnapshot(node, ctx);
    }

    /// <summary>
    /// Forwards hooks for Db2CurrentFederatedAsynchrony nodes.
    /// </summary>
    class CurrentFederatedAsynchronyDelegate : AstDelegate<Db2CurrentFederatedAsynchrony, TContext>
    {
        readonly Db2DelegateProvider<TContext> owner;

        /// <summary>
        /// The request passes straight to the base class, and the provider is stored for later
        /// calls.
        /// </summary>
        public CurrentFederatedAsynchronyDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Because nothing is cached between calls, two nodes of this type visited in a row are
        /// handled independently, unless the provider or ctx link them.
        /// </summary>
        protected override void Visit(Db2CurrentFederatedAsynchrony node, TContext ctx) => owner.VisitCurrentFederatedAsynchrony(node, ctx);
        protected override void BeforeChildren(Db2CurrentFederatedAsynchrony node, TContext ctx) => owner.BeforeChildrenCurrentFederatedAsynchrony(node, ctx);
        protected override void AfterChildren(Db2CurrentFederatedAsynchrony node, TContext ctx) => owner.AfterChildrenCurrentFederatedAsynchrony(node, ctx);
        protected override void EnterNode(Db2CurrentFederatedAsynchrony node, TContext ctx) => owner.EnterNodeCurrentFederatedAsynchrony(node, ctx);
        protected override void ExitNode(Db2CurrentFederatedAsynchrony node, TContext ctx) => owner.ExitNodeCurrentFederatedAsynchrony(node, ctx);
    }

    /// <summary>
    /// Routes Db2CurrentImplicitXmlparseOption nodes; the handler names use the Xmlparse spelling
    /// exactly as written.
    /// </summary>
    class CurrentImplicitXmlparseOptionDelegate : AstDelegate<Db2CurrentImplicitXmlparseOption, TContext>
    {
        readonly Db2DelegateProvider<TContext> owner;

        /// <summary>
        /// After construction, owner is fixed and every hook for this node type goes to it.
        /// </summary>
        public CurrentImplicitXmlparseOptionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The node and ctx pairs reach the provider in the order the base class invokes the hooks;
        /// this class does not reorder them.
        /// </summary>
        protected override void Visit(Db2CurrentImplicitXmlparseOption node, TContext ctx) => owner.VisitCurrentImplicitXmlparseOption(node, ctx);
        protected override void BeforeChildren(Db2CurrentImplicitXmlparseOption node, TContext ctx) => owner.BeforeChildrenCurrentImplicitXmlparseOption(node, ctx);
        protected override void AfterChildren(Db2CurrentImplicitXmlparseOption node, TContext ctx) => owner.AfterChildrenCurrentImplicitXmlparseOption(node, ctx);
        protected override void EnterNode(Db2CurrentImplicitXmlparseOption node, TContext ctx) => owner.EnterNodeCurrentImplicitXmlparseOption(node, ctx);
        protected override void ExitNode(Db2CurrentImplicitXmlparseOption node, TContext ctx) => owner.ExitNodeCurrentImplicitXmlparseOption(node, ctx);
    }

    /// <summary>
    /// Delegates the Db2CurrentIsolation hooks to the provider.
    /// </summary>
    class CurrentIsolationDelegate : AstDelegate<Db2CurrentIsolation, TContext>
    {
        readonly Db2DelegateProvider<TContext> owner;

        /// <summary>
        /// Only the provider is recorded; the request is used solely by the base constructor.
        /// </summary>
        public CurrentIsolationDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The overrides hold no conditions, so every hook the base class raises for this node
        /// reaches the provider.
        /// </summary>
        protected override void Visit(Db2CurrentIsolation node, TContext ctx) => owner.VisitCurrentIsolation(node, ctx);
        protected override void BeforeChildren(Db2CurrentIsolation node, TContext ctx) => owner.BeforeChildrenCurrentIsolation(node, ctx);
        protected override void AfterChildren(Db2CurrentIsolation node, TContext ctx) => owner.AfterChildrenCurrentIsolation(node, ctx);
        protected override void EnterNode(Db2CurrentIsolation node, TContext ctx) => owner.EnterNodeCurrentIsolation(node, ctx);
        protected override void ExitNode(Db2CurrentIsolation node, TContext ctx) => owner.ExitNodeCurrentIsolation(node, ctx);
    }

    /// <summary>
    /// Forwards hooks for Db2CurrentLocaleLcKeyword nodes.
    /// </summary>
    class CurrentLocaleLcKeywordDelegate : AstDelegate<Db2CurrentLocaleLcKeyword, TContext>
    {
        readonly Db2DelegateProvider<TContext> owner;

        /// <summary>
        /// A null owner is not rejected here; it would fail at the first forwarded hook.
        /// </summary>
        public CurrentLocaleLcKeywordDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Handler names carry the LocaleLcKeyword suffix as written, matching the node type name
        /// without its Db2 prefix.
        /// </summary>
        protected override void Visit(Db2CurrentLocaleLcKeyword node, TContext ctx) => owner.VisitCurrentLocaleLcKeyword(node, ctx);
        protected override void BeforeChildren(Db2CurrentLocaleLcKeyword node, TContext ctx) => owner.BeforeChildrenCurrentLocaleLcKeyword(node, ctx);
        protected override void AfterChildren(Db2CurrentLocaleLcKeyword node, TContext ctx) => owner.AfterChildrenCurrentLocaleLcKeyword(node, ctx);
        protected override void EnterNode(Db2CurrentLocaleLcKeyword node, TContext ctx) => owner.EnterNodeCurrentLocaleLcKeyword(node, ctx);
        protected override void ExitNode(Db2CurrentLocaleLcKeyword node, TContext ctx) => owner.ExitNodeCurrentLocaleLcKeyword(node, ctx);
    }

    /// <summary>
    /// Routes Db2CurrentLockTimeout nodes to the provider.
    /// </summary>
    class CurrentLockTimeoutDelegate : AstDelegate<Db2CurrentLockTimeout, TContext>
    {
        readonly Db2DelegateProvider<TContext> owner;

        /// <summary>
        /// The stored provider is the one whose CurrentLockTimeout methods handle every node this
        /// delegate sees.
        /// </summary>
        public CurrentLockTimeoutDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The five forwards have no side effects of their own beyond calling the provider.
        /// </summary>
        protected override void Visit(Db2CurrentLockTimeout node, TContext ctx) => owner.VisitCurrentLockTimeout(node, ctx);
        protected override void BeforeChildren(Db2CurrentLockTimeout node, TContext ctx) => owner.BeforeChildrenCurrentLockTimeout(node, ctx);
        protected override void AfterChildren(Db2CurrentLockTimeout node, TContext ctx) => owner.AfterChildrenCurrentLockTimeout(node, ctx);
        protected override void EnterNode(Db2CurrentLockTimeout node, TContext ctx) => owner.EnterNodeCurrentLockTimeout(node, ctx);
        protected override void ExitNode(Db2CurrentLockTimeout node, TContext ctx) => owner.ExitNodeCurrentLockTimeout(node, ctx);
    }

    /// <summary>
    /// Delegates the Db2CurrentMaintainedTable hooks.
    /// </summary>
    class CurrentMaintainedTableDelegate : AstDelegate<Db2CurrentMaintainedTable, TContext>
    {
        readonly Db2DelegateProvider<TContext> owner;

        /// <summary>
        /// The constructor stores the provider; the request goes to the base class.
        /// </summary>
        public CurrentMaintainedTableDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Node and ctx are passed unchanged to the matching CurrentMaintainedTable method for each
        /// hook.
        /// </summary>
        protected override void Visit(Db2CurrentMaintainedTable node, TContext ctx) => owner.VisitCurrentMaintainedTable(node, ctx);
        protected override void BeforeChildren(Db2CurrentMaintainedTable node, TContext ctx) => owner.BeforeChildrenCurrentMaintainedTable(node, ctx);
        protected override void AfterChildren(Db2CurrentMaintainedTable node, TContext ctx) => owner.AfterChildrenCurrentMaintainedTable(node, ctx);
        protected override void EnterNode(Db2CurrentMaintainedTable node, TContext ctx) => owner.EnterNodeCurrentMaintainedTable(node, ctx);
        protected override void ExitNode(Db2CurrentMaintainedTable node, TContext ctx) => owner.ExitNodeCurrentMaintainedTable(node, ctx);
    }

    partial class CurrentMdcRolloutModeDelegate : AstDelegate<Db2CurrentMdcRolloutMode, TContext>
    {
        /// <summary>
        /// This is the provider that will receive the CurrentMdcRolloutMode hooks; because it is
        /// readonly, it cannot change after construction.
        /// </summary>
        readonly Db2DelegateProvider<TContext> owner;

        /// <summary>
        /// It takes the same two inputs as every other delegate here, and uses the request only for
        /// the base class.
        /// </summary>
        public CurrentMdcRolloutModeDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// This class forwards four hooks: Visit, BeforeChildren, AfterChildren and EnterNode, each
        /// to the provider method with the CurrentMdcRolloutMode suffix.
        /// </summary>
        protected override void Visit(Db2CurrentMdcRolloutMode node, TContext ctx) => owner.VisitCurrentMdcRolloutMode(node, ctx);
        protected override void BeforeChildren(Db2CurrentMdcRolloutMode node, TContext ctx) => owner.BeforeChildrenCurrentMdcRolloutMode(node, ctx);
        protected override void AfterChildren(Db2CurrentMdcRolloutMode node, TContext ctx) => owner.AfterChildrenCurrentMdcRolloutMode(node, ctx);
        /// <summary>
        /// As with the other forwards, an exception from the provider's EnterNode handler
        /// propagates out unchanged, because nothing here catches it.
        /// </summary>
        protected override void EnterNode(Db2CurrentMdcRolloutMode node, TContext ctx) => owner.EnterNodeCurrentMdcRolloutMode(node, ctx);
    }
}
