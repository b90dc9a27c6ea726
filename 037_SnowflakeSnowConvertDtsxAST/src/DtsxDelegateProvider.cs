/*
 * Routes visitor callbacks for the Dtsx syntax-tree node types to broader category handlers
 * inherited from the SQL delegate provider, so a traversal gets default handling for each node
 * kind without code written for each type. Each protected virtual method is tagged with a
 * DelegateRequestAttribute. Its third argument names the visitor request the method answers:
 * Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode. Its second argument is the same for
 * all methods of one node type. By default each method passes the same node and context straight
 * to the category handler for the same request, either the Compound one or, for the two for-each
 * element types, the BaseForEachEnumeratorObjectDataElement one. A derived provider changes one
 * node type by overriding its method, or a whole category by overriding the category handler, and
 * the context is the only value carried between the calls.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.Dtsx.AST;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public abstract partial class DtsxDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// DtsxFeieiItems is sent to the BaseForEachEnumeratorObjectDataElement handlers rather
        /// than the Compound ones. An override of EnterNodeBaseForEachEnumeratorObjectDataElement
        /// therefore changes what happens on entering a DtsxFeieiItems node, and an override of
        /// EnterNodeCompound is not called from here. The attribute's first argument is 1
        /// throughout this class, and 14 is the group value these FeieiItems hooks share.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 14, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFeieiItems(Snowflake.SnowConvert.Dtsx.AST.DtsxFeieiItems node, TContext ctx)
        {
            // The node is handed on as it came, typed as the broader element type, so this call
            // compiles only while DtsxFeieiItems stays convertible to that handler's parameter
            // type. The context argument is neither read nor replaced here.
            this.EnterNodeBaseForEachEnumeratorObjectDataElement(node, ctx);
        }

        /// <summary>
        /// This is the ExitNode partner of the hook above and keeps the same group value 14. If an
        /// override replaces only one of the pair without calling the base version, category-level
        /// enter and exit work runs for only one side of a DtsxFeieiItems node.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 14, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFeieiItems(Snowflake.SnowConvert.Dtsx.AST.DtsxFeieiItems node, TContext ctx)
        {
            // This forwards to the element-level exit handler, mirroring the EnterNode call above,
            // so both ends of the node reach the same category of handler by default.
            this.ExitNodeBaseForEachEnumeratorObjectDataElement(node, ctx);
        }

        /// <summary>
        /// DtsxFeieiItemValue goes to the generic Compound handlers for all five requests, so by
        /// default it is handled like any other compound node. Unlike DtsxFeieiItems above, it does
        /// not pass through the for-each element handlers. Group value 15 ties its five hooks
        /// together.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 15, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitFeieiItemValue(Snowflake.SnowConvert.Dtsx.AST.DtsxFeieiItemValue node, TContext ctx)
        {
            // Visit is forwarded with the same node and ctx. To add behaviour for item values
            // only, override this method and call the base version so the Compound visit still
            // runs.
            this.VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 15, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFeieiItemValue(Snowflake.SnowConvert.Dtsx.AST.DtsxFeieiItemValue node, TContext ctx)
        {
            // BeforeChildren for this type is the Compound one unchanged. Overriding
            // BeforeChildrenCompound instead would affect every node type in this class that
            // forwards there.
            this.BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 15, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFeieiItemValue(Snowflake.SnowConvert.Dtsx.AST.DtsxFeieiItemValue node, TContext ctx)
        {
            // This is the AfterChildren counterpart. It is forwarded separately from
            // BeforeChildren, so each phase can be overridden on its own.
            this.AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 15, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFeieiItemValue(Snowflake.SnowConvert.Dtsx.AST.DtsxFeieiItemValue node, TContext ctx)
        {
            // EnterNode for an item value; for example, a DtsxFeieiItemValue entering the
            // traversal arrives here and leaves through EnterNodeCompound(node, ctx) with no other
            // work.
            this.EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 15, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFeieiItemValue(Snowflake.SnowConvert.Dtsx.AST.DtsxFeieiItemValue node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// DtsxForEachFileEnumeratorProperties, like DtsxFeieiItems, is routed to the
        /// BaseForEachEnumeratorObjectDataElement handlers, and here that holds for all five
        /// requests. Trace: a Visit request for such a node reaches
        /// VisitForEachFileEnumeratorProperties, which calls
        /// VisitBaseForEachEnumeratorObjectDataElement with the same node and context. Group value
        /// 16.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 16, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitForEachFileEnumeratorProperties(Snowflake.SnowConvert.Dtsx.AST.DtsxForEachFileEnumeratorProperties node, TContext ctx)
        {
            this.VisitBaseForEachEnumeratorObjectDataElement(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 16, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForEachFileEnumeratorProperties(Snowflake.SnowConvert.Dtsx.AST.DtsxForEachFileEnumeratorProperties node, TContext ctx)
        {
            // The BeforeChildren step uses the element-level handler too. A subclass that changes
            // only the Compound handlers will not see this node type through this path.
            this.BeforeChildrenBaseForEachEnumeratorObjectDataElement(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 16, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForEachFileEnumeratorProperties(Snowflake.SnowConvert.Dtsx.AST.DtsxForEachFileEnumeratorProperties node, TContext ctx)
        {
            // AfterChildren goes through the element-level handler, keeping every phase of this
            // type in the same category.
            this.AfterChildrenBaseForEachEnumeratorObjectDataElement(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 16, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForEachFileEnumeratorProperties(Snowflake.SnowConvert.Dtsx.AST.DtsxForEachFileEnumeratorProperties node, TContext ctx)
        {
            // EnterNode and ExitNode below form a pair that both go to the element-level handlers,
            // so their category behaviour stays paired.
            this.EnterNodeBaseForEachEnumeratorObjectDataElement(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 16, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForEachFileEnumeratorProperties(Snowflake.SnowConvert.Dtsx.AST.DtsxForEachFileEnumeratorProperties node, TContext ctx)
        {
            this.ExitNodeBaseForEachEnumeratorObjectDataElement(node, ctx);
        }

        /// <summary>
        /// DtsxRestriction uses the Compound handlers for every request, under group value 17.
        /// Overriding any one of these five methods affects only restriction nodes, while
        /// overriding the Compound method affects all types here that forward to it.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 17, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitRestriction(Snowflake.SnowConvert.Dtsx.AST.DtsxRestriction node, TContext ctx)
        {
            // The node is passed on untouched, and this method returns nothing, so all of its
            // effects come from the Compound handler.
            this.VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 17, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRestriction(Snowflake.SnowConvert.Dtsx.AST.DtsxRestriction node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 17, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRestriction(Snowflake.SnowConvert.Dtsx.AST.DtsxRestriction node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 17, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRestriction(Snowflake.SnowConvert.Dtsx.AST.DtsxRestriction node, TContext ctx)
        {
            // The EnterNode default for restrictions. An override that leaves out the base call
            // stops EnterNodeCompound from running for DtsxRestriction nodes.
            this.EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 17, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRestriction(Snowflake.SnowConvert.Dtsx.AST.DtsxRestriction node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// DtsxComponent is mapped to the Compound handlers with group value 18. Each of the five
        /// requests has its own virtual hook, so a subclass can intercept just one phase, such as
        /// AfterChildren, without touching the others.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 18, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitComponent(Snowflake.SnowConvert.Dtsx.AST.DtsxComponent node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 18, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComponent(Snowflake.SnowConvert.Dtsx.AST.DtsxComponent node, TContext ctx)
        {
            // BeforeChildren for components defers wholly to the Compound implementation.
            this.BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 18, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComponent(Snowflake.SnowConvert.Dtsx.AST.DtsxComponent node, TContext ctx)
        {
            // AfterChildren for components defers wholly to the Compound implementation as well.
            // This is the hook to override for per-component work tied to that request.
            this.AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 18, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComponent(Snowflake.SnowConvert.Dtsx.AST.DtsxComponent node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 18, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComponent(Snowflake.SnowConvert.Dtsx.AST.DtsxComponent node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// DtsxComponentConnection has its own group, 19, separate from DtsxComponent. Overriding a
        /// component hook therefore has no effect on connection nodes, because both sets forward to
        /// Compound independently.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 19, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitComponentConnection(Snowflake.SnowConvert.Dtsx.AST.DtsxComponentConnection node, TContext ctx)
        {
            // The Visit default passes the connection node through to VisitCompound with its
            // context unchanged.
            this.VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 19, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComponentConnection(Snowflake.SnowConvert.Dtsx.AST.DtsxComponentConnection node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 19, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComponentConnection(Snowflake.SnowConvert.Dtsx.AST.DtsxComponentConnection node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 19, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComponentConnection(Snowflake.SnowConvert.Dtsx.AST.DtsxComponentConnection node, TContext ctx)
        {
            // The EnterNode default for connections; the matching ExitNode hook below forwards to
            // ExitNodeCompound in the same way.
            this.EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 19, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComponentConnection(Snowflake.SnowConvert.Dtsx.AST.DtsxComponentConnection node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// DtsxConnectionManager (group 20), DtsxExecutableConnectionManager (group 24) and
        /// DtsxConnectionManagerObjectData (group 25) each get their own set of hooks. None of
        /// these calls another, so an override on one does not carry over to the others, and every
        /// set meets only at the Compound handlers.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 20, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitConnectionManager(Snowflake.SnowConvert.Dtsx.AST.DtsxConnectionManager node, TContext ctx)
        {
            // The Visit default for connection managers, passing the node and context to
            // VisitCompound.
            this.VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 20, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConnectionManager(Snowflake.SnowConvert.Dtsx.AST.DtsxConnectionManager node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 20, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConnectionManager(Snowflake.SnowConvert.Dtsx.AST.DtsxConnectionManager node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 20, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConnectionManager(Snowflake.SnowConvert.Dtsx.AST.DtsxConnectionManager node, TContext ctx)
        {
            // The EnterNode default for connection managers goes straight to the Compound handler.
            this.EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 20, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConnectionManager(Snowflake.SnowConvert.Dtsx.AST.DtsxConnectionManager node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// DtsxControlFlowExecutable uses group value 21. Its hooks call the Compound handlers
        /// directly rather than the DtsxExecutable hooks, so overriding VisitExecutable is not
        /// reached through VisitControlFlowExecutable.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 21, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitControlFlowExecutable(Snowflake.SnowConvert.Dtsx.AST.DtsxControlFlowExecutable node, TContext ctx)
        {
            // The Visit default for control-flow executables forwards to VisitCompound with the
            // same arguments.
            this.VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 21, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenControlFlowExecutable(Snowflake.SnowConvert.Dtsx.AST.DtsxControlFlowExecutable node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 21, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenControlFlowExecutable(Snowflake.SnowConvert.Dtsx.AST.DtsxControlFlowExecutable node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 21, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeControlFlowExecutable(Snowflake.SnowConvert.Dtsx.AST.DtsxControlFlowExecutable node, TContext ctx)
        {
            // The EnterNode default; pair any override here with ExitNodeControlFlowExecutable if
            // the Compound enter and exit steps must stay balanced for this type.
            this.EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 21, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeControlFlowExecutable(Snowflake.SnowConvert.Dtsx.AST.DtsxControlFlowExecutable node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// DtsxEventHandler uses group value 22 and the Compound handlers for all five requests, so
        /// by default event-handler nodes get the same treatment as executables and components.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 22, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitEventHandler(Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 22, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenEventHandler(Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler node, TContext ctx)
        {
            // The BeforeChildren default for event handlers, with no per-type work added.
            this.BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 22, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenEventHandler(Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 22, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeEventHandler(Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler node, TContext ctx)
        {
            // EnterNode for event handlers. This is the place to add per-handler work that must
            // happen on the EnterNode request while still calling the base version.
            this.EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 22, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeEventHandler(Snowflake.SnowConvert.Dtsx.AST.DtsxEventHandler node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// DtsxExecutable has group value 23. It is independent of DtsxControlFlowExecutable at 21
        /// and DtsxExecutables at 26, and each of the three forwards to Compound by itself.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 23, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExecutable(Snowflake.SnowConvert.Dtsx.AST.DtsxExecutable node, TContext ctx)
        {
            // The Visit default for a single executable passes the node on unchanged.
            this.VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 23, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecutable(Snowflake.SnowConvert.Dtsx.AST.DtsxExecutable node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 23, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecutable(Snowflake.SnowConvert.Dtsx.AST.DtsxExecutable node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 23, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecutable(Snowflake.SnowConvert.Dtsx.AST.DtsxExecutable node, TContext ctx)
        {
            // EnterNode for executables goes directly to EnterNodeCompound. It does not go through
            // the control-flow executable hooks.
            this.EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 23, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecutable(Snowflake.SnowConvert.Dtsx.AST.DtsxExecutable node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// DtsxExecutableConnectionManager, under group value 24, forwards to Compound like
        /// DtsxConnectionManager. The two hook sets are separate, so one type can be overridden
        /// without affecting the other.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 24, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExecutableConnectionManager(Snowflake.SnowConvert.Dtsx.AST.DtsxExecutableConnectionManager node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 24, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecutableConnectionManager(Snowflake.SnowConvert.Dtsx.AST.DtsxExecutableConnectionManager node, TContext ctx)
        {
            // The BeforeChildren default for this connection-manager variant.
            this.BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 24, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecutableConnectionManager(Snowflake.SnowConvert.Dtsx.AST.DtsxExecutableConnectionManager node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 24, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecutableConnectionManager(Snowflake.SnowConvert.Dtsx.AST.DtsxExecutableConnectionManager node, TContext ctx)
        {
            // The EnterNode default; the node keeps its declared type only up to this call, after
            // which it is handled through the Compound parameter type.
            this.EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 24, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecutableConnectionManager(Snowflake.SnowConvert.Dtsx.AST.DtsxExecutableConnectionManager node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// DtsxConnectionManagerObjectData has group value 25 and uses the Compound handlers, the
        /// same as its neighbouring connection-manager types.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 25, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitConnectionManagerObjectData(Snowflake.SnowConvert.Dtsx.AST.DtsxConnectionManagerObjectData node, TContext ctx)
        {
            // The Visit default passes the object-data node through with its context.
            this.VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 25, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenConnectionManagerObjectData(Snowflake.SnowConvert.Dtsx.AST.DtsxConnectionManagerObjectData node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 25, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenConnectionManagerObjectData(Snowflake.SnowConvert.Dtsx.AST.DtsxConnectionManagerObjectData node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 25, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeConnectionManagerObjectData(Snowflake.SnowConvert.Dtsx.AST.DtsxConnectionManagerObjectData node, TContext ctx)
        {
            // The EnterNode default for object data forwards without inspecting the node.
            this.EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 25, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeConnectionManagerObjectData(Snowflake.SnowConvert.Dtsx.AST.DtsxConnectionManagerObjectData node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// DtsxExecutables, under group value 26, forwards to the Compound handlers. Its hooks are
        /// separate from those of a single DtsxExecutable, so overriding one does not change the
        /// other.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 26, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExecutables(Snowflake.SnowConvert.Dtsx.AST.DtsxExecutables node, TContext ctx)
        {
            // The Visit default for the executables node; the context is passed on as received.
            this.VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 26, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecutables(Snowflake.SnowConvert.Dtsx.AST.DtsxExecutables node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 26, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecutables(Snowflake.SnowConvert.Dtsx.AST.DtsxExecutables node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 26, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecutables(Snowflake.SnowConvert.Dtsx.AST.DtsxExecutables node, TContext ctx)
        {
            // EnterNode for the executables node. An override that skips the base call also skips
            // EnterNodeCompound for this node type.
            this.EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 26, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecutables(Snowflake.SnowConvert.Dtsx.AST.DtsxExecutables node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// DtsxExternalMetadataColumn has group value 27. All five of its requests use the Compound
        /// handlers with no column-specific work.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 27, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitExternalMetadataColumn(Snowflake.SnowConvert.Dtsx.AST.DtsxExternalMetadataColumn node, TContext ctx)
        {
            // The Visit default for a metadata column, forwarding node and context unchanged.
            this.VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 27, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExternalMetadataColumn(Snowflake.SnowConvert.Dtsx.AST.DtsxExternalMetadataColumn node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 27, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExternalMetadataColumn(Snowflake.SnowConvert.Dtsx.AST.DtsxExternalMetadataColumn node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 27, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExternalMetadataColumn(Snowflake.SnowConvert.Dtsx.AST.DtsxExternalMetadataColumn node, TContext ctx)
        {
            // The EnterNode default for metadata columns, with the matching ExitNode hook below.
            this.EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 27, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExternalMetadataColumn(Snowflake.SnowConvert.Dtsx.AST.DtsxExternalMetadataColumn node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The DtsxFEFEProperty hooks share group value 28 and go to the Compound handlers, not to
        /// the for-each element handlers used by DtsxFeieiItems.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 28, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitFEFEProperty(Snowflake.SnowConvert.Dtsx.AST.DtsxFEFEProperty node, TContext ctx)
        {
            // The Visit default passes the property node to VisitCompound.
            this.VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 28, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenFEFEProperty(Snowflake.SnowConvert.Dtsx.AST.DtsxFEFEProperty node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 28, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenFEFEProperty(Snowflake.SnowConvert.Dtsx.AST.DtsxFEFEProperty node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 28, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeFEFEProperty(Snowflake.SnowConvert.Dtsx.AST.DtsxFEFEProperty node, TContext ctx)
        {
            // The EnterNode default for this property type forwards without any checks on the
            // node.
            this.EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 28, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeFEFEProperty(Snowflake.SnowConvert.Dtsx.AST.DtsxFEFEProperty node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// DtsxForEachEnumerator has group value 29 and uses the Compound handlers. This differs
        /// from DtsxForEachFileEnumeratorProperties at 16, which goes through
        /// BaseForEachEnumeratorObjectDataElement.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 29, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitForEachEnumerator(Snowflake.SnowConvert.Dtsx.AST.DtsxForEachEnumerator node, TContext ctx)
        {
            // The Visit default for the enumerator node, passed on to VisitCompound.
            this.VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 29, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForEachEnumerator(Snowflake.SnowConvert.Dtsx.AST.DtsxForEachEnumerator node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 29, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForEachEnumerator(Snowflake.SnowConvert.Dtsx.AST.DtsxForEachEnumerator node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 29, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForEachEnumerator(Snowflake.SnowConvert.Dtsx.AST.DtsxForEachEnumerator node, TContext ctx)
        {
            // The EnterNode default. Overriding it leaves the other four enumerator hooks with
            // their Compound behaviour.
            this.EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 29, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForEachEnumerator(Snowflake.SnowConvert.Dtsx.AST.DtsxForEachEnumerator node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// DtsxForEachEnumeratorObjectData has group value 30 and goes to the Compound handlers,
        /// not to the BaseForEachEnumeratorObjectDataElement ones. Overriding those element-level
        /// handlers therefore does not reach this node type through these hooks.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 30, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitForEachEnumeratorObjectData(Snowflake.SnowConvert.Dtsx.AST.DtsxForEachEnumeratorObjectData node, TContext ctx)
        {
            // The Visit default for enumerator object data forwards node and context unchanged.
            this.VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 30, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForEachEnumeratorObjectData(Snowflake.SnowConvert.Dtsx.AST.DtsxForEachEnumeratorObjectData node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 30, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForEachEnumeratorObjectData(Snowflake.SnowConvert.Dtsx.AST.DtsxForEachEnumeratorObjectData node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 30, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForEachEnumeratorObjectData(Snowflake.SnowConvert.Dtsx.AST.DtsxForEachEnumeratorObjectData node, TContext ctx)
        {
            // The EnterNode default for object data goes straight to the Compound handler.
            this.EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 30, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForEachEnumeratorObjectData(Snowflake.SnowConvert.Dtsx.AST.DtsxForEachEnumeratorObjectData node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// DtsxForEachVariableMapping uses group value 31 and the Compound handlers for each of its
        /// five requests.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 31, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitForEachVariableMapping(Snowflake.SnowConvert.Dtsx.AST.DtsxForEachVariableMapping node, TContext ctx)
        {
            // The Visit default for a variable mapping; the node is not examined before
            // forwarding.
            this.VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 31, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenForEachVariableMapping(Snowflake.SnowConvert.Dtsx.AST.DtsxForEachVariableMapping node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 31, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenForEachVariableMapping(Snowflake.SnowConvert.Dtsx.AST.DtsxForEachVariableMapping node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 31, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeForEachVariableMapping(Snowflake.SnowConvert.Dtsx.AST.DtsxForEachVariableMapping node, TContext ctx)
        {
            // EnterNode for variable mappings. Keep the base call in any override if the Compound
            // handler's work is still wanted for this type.
            this.EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 31, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeForEachVariableMapping(Snowflake.SnowConvert.Dtsx.AST.DtsxForEachVariableMapping node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// DtsxInput has group value 32 and forwards each request to the Compound handlers, with no
        /// input-specific handling by default.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 32, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitInput(Snowflake.SnowConvert.Dtsx.AST.DtsxInput node, TContext ctx)
        {
            // The Visit default for input nodes, passing node and context on to VisitCompound.
            this.VisitCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 32, Zenletia.Common.Visitor.VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInput(Snowflake.SnowConvert.Dtsx.AST.DtsxInput node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 32, Zenletia.Common.Visitor.VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInput(Snowflake.SnowConvert.Dtsx.AST.DtsxInput node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 32, Zenletia.Common.Visitor.VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInput(Snowflake.SnowConvert.Dtsx.AST.DtsxInput node, TContext ctx)
        {
            // The EnterNode default for inputs, paired with the ExitNode hook below.
            this.EnterNodeCompound(node, ctx);
        }

        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 32, Zenletia.Common.Visitor.VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInput(Snowflake.SnowConvert.Dtsx.AST.DtsxInput node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// DtsxInputProperties has group value 33, and its Visit hook forwards to VisitCompound
        /// with the same node and context as the others.
        /// </summary>
        [Zenletia.Common.Tools.DelegateProviderBase.DelegateRequestAttribute(1, 33, Zenletia.Common.Visitor.VisitorRequest.Visit)]
        protected virtual void VisitInputProperties(Snowflake.SnowConvert.Dtsx.AST.DtsxInputProperties node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }
    }
}
