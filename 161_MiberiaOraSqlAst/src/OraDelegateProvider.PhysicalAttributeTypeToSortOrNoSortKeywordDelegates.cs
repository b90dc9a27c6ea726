/*
 * Connects a generic AST visitor to one provider object. For each of a run of Oracle keyword and
 * punctuator node types, a private nested class derives from AstDelegate for that node type and
 * relays each traversal hook it overrides to the owning OraDelegateProvider. The target method's
 * name is the hook name followed by the node type name without its Ora prefix (VisitPunctuator,
 * ExitNodeRowTableKeyword, and so on). Each relay is built from the owner and a VisitorRequest,
 * which goes to the AstDelegate base. Node and context pass through unchanged, so what happens at
 * a node is set in the owner's methods, not here.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        #region PartialOrFullKeywordDelegate
        
        private partial class PartialOrFullKeywordDelegate : AstDelegate<OraPartialOrFullKeyword, TContext>
        {
            /// <summary>
            /// Takes the provider whose methods every hook below calls, plus the VisitorRequest
            /// that is handed straight to the AstDelegate base; the relay's own code never reads
            /// the request afterwards.
            /// </summary>
            public PartialOrFullKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                // Each hook dereferences owner, so this assignment is what makes the forwarding
                // work; it runs once, as part of construction, before the instance can be handed
                // to any caller.
                this.owner = owner;
            }
            
            /// <summary>
            /// Forwards Visit for OraPartialOrFullKeyword: a node N with context C becomes
            /// owner.VisitPartialOrFullKeyword(N, C), with both arguments exactly as received.
            /// </summary>
            protected override void Visit(OraPartialOrFullKeyword node, TContext ctx)
            {
                owner.VisitPartialOrFullKeyword(node, ctx);
            }
            
            /// <summary>
            /// BeforeChildren and AfterChildren each reach a separate owner method, and the relay
            /// keeps nothing between the two calls, so anything the owner must carry from one to
            /// the other has to live in ctx or in the owner.
            /// </summary>
            protected override void BeforeChildren(OraPartialOrFullKeyword node, TContext ctx)
            {
                owner.BeforeChildrenPartialOrFullKeyword(node, ctx);
            }
            
            protected override void AfterChildren(OraPartialOrFullKeyword node, TContext ctx)
            {
                owner.AfterChildrenPartialOrFullKeyword(node, ctx);
            }
            
            protected override void EnterNode(OraPartialOrFullKeyword node, TContext ctx)
            {
                owner.EnterNodePartialOrFullKeyword(node, ctx);
            }
            
            protected override void ExitNode(OraPartialOrFullKeyword node, TContext ctx)
            {
                owner.ExitNodePartialOrFullKeyword(node, ctx);
            }
        }
        
        #endregion
        
        #region PhysicalAttributeTypeKeywordDelegate
        
        /// <summary>
        /// Relay for OraPhysicalAttributeTypeKeyword nodes. The AstDelegate generic argument fixes
        /// the node parameter type of every override, so each owner method receives an
        /// already-typed node and needs no cast.
        /// </summary>
        private class PhysicalAttributeTypeKeywordDelegate : AstDelegate<OraPhysicalAttributeTypeKeyword, TContext>
        {
            /// <summary>
            /// Readonly, so it can only be set during construction; one relay instance therefore
            /// forwards to one provider for its whole life, and a second provider needs relay
            /// instances of its own.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// C# runs the base constructor, which receives request, before this body, so owner is
            /// still null while the base class is being constructed.
            /// </summary>
            public PhysicalAttributeTypeKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// Visit becomes VisitPhysicalAttributeTypeKeyword: for a node N and context C the call
            /// is owner.VisitPhysicalAttributeTypeKeyword(N, C), nothing added or removed.
            /// </summary>
            protected override void Visit(OraPhysicalAttributeTypeKeyword node, TContext ctx)
            {
                owner.VisitPhysicalAttributeTypeKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(OraPhysicalAttributeTypeKeyword node, TContext ctx)
            {
                owner.BeforeChildrenPhysicalAttributeTypeKeyword(node, ctx);
            }
            
            protected override void AfterChildren(OraPhysicalAttributeTypeKeyword node, TContext ctx)
            {
                owner.AfterChildrenPhysicalAttributeTypeKeyword(node, ctx);
            }
            
            protected override void EnterNode(OraPhysicalAttributeTypeKeyword node, TContext ctx)
            {
                owner.EnterNodePhysicalAttributeTypeKeyword(node, ctx);
            }
            
            protected override void ExitNode(OraPhysicalAttributeTypeKeyword node, TContext ctx)
            {
                owner.ExitNodePhysicalAttributeTypeKeyword(node, ctx);
            }
        }
        
        #endregion
        
        #region PlFunctionDescriptionKeywordDelegate
        
        /// <summary>
        /// Relay for OraPlFunctionDescriptionKeyword. Because the class is nested inside
        /// OraDelegateProvider, C# lets it call the owner's members even when they are private or
        /// protected, so the owner methods for this node type need not be public to be reached from
        /// here.
        /// </summary>
        private class PlFunctionDescriptionKeywordDelegate : AstDelegate<OraPlFunctionDescriptionKeyword, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PlFunctionDescriptionKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// Returns nothing, as every hook here does; any result of handling this node has to be
            /// left in ctx or in the owner's own state by VisitPlFunctionDescriptionKeyword.
            /// </summary>
            protected override void Visit(OraPlFunctionDescriptionKeyword node, TContext ctx)
            {
                owner.VisitPlFunctionDescriptionKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(OraPlFunctionDescriptionKeyword node, TContext ctx)
            {
                owner.BeforeChildrenPlFunctionDescriptionKeyword(node, ctx);
            }
            
            protected override void AfterChildren(OraPlFunctionDescriptionKeyword node, TContext ctx)
            {
                owner.AfterChildrenPlFunctionDescriptionKeyword(node, ctx);
            }
            
            protected override void EnterNode(OraPlFunctionDescriptionKeyword node, TContext ctx)
            {
                owner.EnterNodePlFunctionDescriptionKeyword(node, ctx);
            }
            
            protected override void ExitNode(OraPlFunctionDescriptionKeyword node, TContext ctx)
            {
                owner.ExitNodePlFunctionDescriptionKeyword(node, ctx);
            }
        }
        
        #endregion
        
        #region PrecheckOrNoPrecheckKeywordDelegate
        
        /// <summary>
        /// Relay for OraPrecheckOrNoPrecheckKeyword nodes. No hook has a try/catch, so an exception
        /// thrown by an owner method passes through the override unchanged to whatever invoked the
        /// hook.
        /// </summary>
        private class PrecheckOrNoPrecheckKeywordDelegate : AstDelegate<OraPrecheckOrNoPrecheckKeyword, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// No null check is made on owner; a null owner is only noticed when the first hook
            /// runs and the call on it throws NullReferenceException.
            /// </summary>
            public PrecheckOrNoPrecheckKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraPrecheckOrNoPrecheckKeyword node, TContext ctx)
            {
                owner.VisitPrecheckOrNoPrecheckKeyword(node, ctx);
            }
            
            /// <summary>
            /// BeforeChildren and EnterNode are distinct hooks with distinct owner methods, so
            /// logic placed in BeforeChildrenPrecheckOrNoPrecheckKeyword is not run by EnterNode,
            /// and the reverse.
            /// </summary>
            protected override void BeforeChildren(OraPrecheckOrNoPrecheckKeyword node, TContext ctx)
            {
                owner.BeforeChildrenPrecheckOrNoPrecheckKeyword(node, ctx);
            }
            
            protected override void AfterChildren(OraPrecheckOrNoPrecheckKeyword node, TContext ctx)
            {
                owner.AfterChildrenPrecheckOrNoPrecheckKeyword(node, ctx);
            }
            
            protected override void EnterNode(OraPrecheckOrNoPrecheckKeyword node, TContext ctx)
            {
                owner.EnterNodePrecheckOrNoPrecheckKeyword(node, ctx);
            }
            
            protected override void ExitNode(OraPrecheckOrNoPrecheckKeyword node, TContext ctx)
            {
                owner.ExitNodePrecheckOrNoPrecheckKeyword(node, ctx);
            }
        }
        
        #endregion
        
        #region PreservePurgeKeywordDelegate
        
        /// <summary>
        /// Relay for OraPreservePurgeKeyword. If TContext is a value type, each hook receives ctx
        /// by value, so changes an owner method makes to its copy are not seen by the next hook;
        /// with a reference type, changes carry over as long as the same object is passed in.
        /// </summary>
        private class PreservePurgeKeywordDelegate : AstDelegate<OraPreservePurgeKeyword, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PreservePurgeKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// Passes the node straight to VisitPreservePurgeKeyword without reading it; any test
            /// on the node's contents belongs in the owner method.
            /// </summary>
            protected override void Visit(OraPreservePurgeKeyword node, TContext ctx)
            {
                owner.VisitPreservePurgeKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(OraPreservePurgeKeyword node, TContext ctx)
            {
                owner.BeforeChildrenPreservePurgeKeyword(node, ctx);
            }
            
            protected override void AfterChildren(OraPreservePurgeKeyword node, TContext ctx)
            {
                owner.AfterChildrenPreservePurgeKeyword(node, ctx);
            }
            
            protected override void EnterNode(OraPreservePurgeKeyword node, TContext ctx)
            {
                owner.EnterNodePreservePurgeKeyword(node, ctx);
            }
            
            protected override void ExitNode(OraPreservePurgeKeyword node, TContext ctx)
            {
                // The relay imposes no order of its own, so the owner's methods for this node type
                // run in exactly the order the base class calls these five hooks.
                owner.ExitNodePreservePurgeKeyword(node, ctx);
            }
        }
        
        #endregion
        
        #region PrivilegeKeywordDelegate
        
        /// <summary>
        /// Relay for OraPrivilegeKeyword nodes. Its five overrides match the five owner methods one
        /// to one: Visit to VisitPrivilegeKeyword, BeforeChildren to
        /// BeforeChildrenPrivilegeKeyword, and so on down to ExitNode to ExitNodePrivilegeKeyword.
        /// </summary>
        private class PrivilegeKeywordDelegate : AstDelegate<OraPrivilegeKeyword, TContext>
        {
            /// <summary>
            /// The only field the relay holds; with no per-node state, one instance can be used for
            /// any number of nodes without anything left over from a previous one.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            public PrivilegeKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraPrivilegeKeyword node, TContext ctx)
            {
                owner.VisitPrivilegeKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(OraPrivilegeKeyword node, TContext ctx)
            {
                owner.BeforeChildrenPrivilegeKeyword(node, ctx);
            }
            
            protected override void AfterChildren(OraPrivilegeKeyword node, TContext ctx)
            {
                owner.AfterChildrenPrivilegeKeyword(node, ctx);
            }
            
            /// <summary>
            /// Forwards once per call: if EnterNode is called twice for the same node,
            /// EnterNodePrivilegeKeyword also runs twice, as the relay does no de-duplication.
            /// </summary>
            protected override void EnterNode(OraPrivilegeKeyword node, TContext ctx)
            {
                owner.EnterNodePrivilegeKeyword(node, ctx);
            }
            
            protected override void ExitNode(OraPrivilegeKeyword node, TContext ctx)
            {
                owner.ExitNodePrivilegeKeyword(node, ctx);
            }
        }
        
        #endregion
        
        #region ProcedureOrFunctionKeywordDelegate
        
        /// <summary>
        /// Relay for OraProcedureOrFunctionKeyword. Adding another node type follows this shape:
        /// derive from AstDelegate with that type, keep the owner, and forward each hook to an
        /// owner method with matching node and context parameters; a method missing from the owner
        /// is a compile error here.
        /// </summary>
        private class ProcedureOrFunctionKeywordDelegate : AstDelegate<OraProcedureOrFunctionKeyword, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Both arguments are needed: owner for the forwarding calls, request for the
            /// AstDelegate base.
            /// </summary>
            public ProcedureOrFunctionKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraProcedureOrFunctionKeyword node, TContext ctx)
            {
                owner.VisitProcedureOrFunctionKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(OraProcedureOrFunctionKeyword node, TContext ctx)
            {
                owner.BeforeChildrenProcedureOrFunctionKeyword(node, ctx);
            }
            
            protected override void AfterChildren(OraProcedureOrFunctionKeyword node, TContext ctx)
            {
                owner.AfterChildrenProcedureOrFunctionKeyword(node, ctx);
            }
            
            protected override void EnterNode(OraProcedureOrFunctionKeyword node, TContext ctx)
            {
                owner.EnterNodeProcedureOrFunctionKeyword(node, ctx);
            }
            
            protected override void ExitNode(OraProcedureOrFunctionKeyword node, TContext ctx)
            {
                owner.ExitNodeProcedureOrFunctionKeyword(node, ctx);
            }
        }
        
        #endregion
        
        #region PunctuatorDelegate
        
        /// <summary>
        /// Relay for OraPunctuator, the one node type in this group whose name does not end in
        /// Keyword; its owner methods still follow the same naming, VisitPunctuator through
        /// ExitNodePunctuator, with the Ora prefix dropped.
        /// </summary>
        private class PunctuatorDelegate : AstDelegate<OraPunctuator, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public PunctuatorDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// A punctuator node reaches VisitPunctuator with the same ctx a keyword node would
            /// pass to its own method; the relay treats both kinds alike.
            /// </summary>
            protected override void Visit(OraPunctuator node, TContext ctx)
            {
                owner.VisitPunctuator(node, ctx);
            }
            
            protected override void BeforeChildren(OraPunctuator node, TContext ctx)
            {
                owner.BeforeChildrenPunctuator(node, ctx);
            }
            
            protected override void AfterChildren(OraPunctuator node, TContext ctx)
            {
                owner.AfterChildrenPunctuator(node, ctx);
            }
            
            protected override void EnterNode(OraPunctuator node, TContext ctx)
            {
                owner.EnterNodePunctuator(node, ctx);
            }
            
            protected override void ExitNode(OraPunctuator node, TContext ctx)
            {
                owner.ExitNodePunctuator(node, ctx);
            }
        }
        
        #endregion
        
        #region ReadWriteKeywordDelegate
        
        /// <summary>
        /// Relay for OraReadWriteKeyword. Each hook makes exactly one owner call and nothing else,
        /// so changing an owner method's body changes behaviour for this node type without touching
        /// the relay.
        /// </summary>
        private class ReadWriteKeywordDelegate : AstDelegate<OraReadWriteKeyword, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public ReadWriteKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraReadWriteKeyword node, TContext ctx)
            {
                owner.VisitReadWriteKeyword(node, ctx);
            }
            
            /// <summary>
            /// BeforeChildrenReadWriteKeyword receives the same node and ctx that Visit and the
            /// other hooks receive for this node, since nothing here replaces either argument.
            /// </summary>
            protected override void BeforeChildren(OraReadWriteKeyword node, TContext ctx)
            {
                owner.BeforeChildrenReadWriteKeyword(node, ctx);
            }
            
            protected override void AfterChildren(OraReadWriteKeyword node, TContext ctx)
            {
                owner.AfterChildrenReadWriteKeyword(node, ctx);
            }
            
            protected override void EnterNode(OraReadWriteKeyword node, TContext ctx)
            {
                owner.EnterNodeReadWriteKeyword(node, ctx);
            }
            
            protected override void ExitNode(OraReadWriteKeyword node, TContext ctx)
            {
                owner.ExitNodeReadWriteKeyword(node, ctx);
            }
        }
        
        #endregion
        
        #region ReferencingOptionKeywordDelegate
        
        /// <summary>
        /// Relay for OraReferencingOptionKeyword nodes; like every relay in this provider it adds
        /// no state beyond owner, so all behaviour at these nodes lives in the five
        /// ReferencingOptionKeyword methods on the owner.
        /// </summary>
        private class ReferencingOptionKeywordDelegate : AstDelegate<OraReferencingOptionKeyword, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public ReferencingOptionKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraReferencingOptionKeyword node, TContext ctx)
            {
                owner.VisitReferencingOptionKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(OraReferencingOptionKeyword node, TContext ctx)
            {
                owner.BeforeChildrenReferencingOptionKeyword(node, ctx);
            }
            
            protected override void AfterChildren(OraReferencingOptionKeyword node, TContext ctx)
            {
                owner.AfterChildrenReferencingOptionKeyword(node, ctx);
            }
            
            /// <summary>
            /// A node N visited with context C gives owner.EnterNodeReferencingOptionKeyword(N, C)
            /// once for each EnterNode call the base class makes.
            /// </summary>
            protected override void EnterNode(OraReferencingOptionKeyword node, TContext ctx)
            {
                owner.EnterNodeReferencingOptionKeyword(node, ctx);
            }
            
            protected override void ExitNode(OraReferencingOptionKeyword node, TContext ctx)
            {
                owner.ExitNodeReferencingOptionKeyword(node, ctx);
            }
        }
        
        #endregion
        
        #region RefreshMethodKeywordDelegate
        
        /// <summary>
        /// Relay for OraRefreshMethodKeyword. The target name is the hook name plus the node type
        /// without Ora: Visit and RefreshMethodKeyword give VisitRefreshMethodKeyword, ExitNode and
        /// RefreshMethodKeyword give ExitNodeRefreshMethodKeyword.
        /// </summary>
        private class RefreshMethodKeywordDelegate : AstDelegate<OraRefreshMethodKeyword, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Same two-argument construction as the other relays; owner is kept for forwarding,
            /// request only reaches the base class.
            /// </summary>
            public RefreshMethodKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraRefreshMethodKeyword node, TContext ctx)
            {
                owner.VisitRefreshMethodKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(OraRefreshMethodKeyword node, TContext ctx)
            {
                owner.BeforeChildrenRefreshMethodKeyword(node, ctx);
            }
            
            protected override void AfterChildren(OraRefreshMethodKeyword node, TContext ctx)
            {
                owner.AfterChildrenRefreshMethodKeyword(node, ctx);
            }
            
            /// <summary>
            /// EnterNodeRefreshMethodKeyword and BeforeChildrenRefreshMethodKeyword are separate
            /// owner methods, so splitting work between them is up to the owner; the relay just
            /// reports which hook fired.
            /// </summary>
            protected override void EnterNode(OraRefreshMethodKeyword node, TContext ctx)
            {
                owner.EnterNodeRefreshMethodKeyword(node, ctx);
            }
            
            protected override void ExitNode(OraRefreshMethodKeyword node, TContext ctx)
            {
                owner.ExitNodeRefreshMethodKeyword(node, ctx);
            }
        }
        
        #endregion
        
        #region RefreshOnOptionKeywordDelegate
        
        /// <summary>
        /// Relay for OraRefreshOnOptionKeyword; forwards each overridden hook to the owner method
        /// named after it and this node type.
        /// </summary>
        private class RefreshOnOptionKeywordDelegate : AstDelegate<OraRefreshOnOptionKeyword, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Stores the provider for later hook calls; request goes to the base constructor,
            /// which C# runs before this body.
            /// </summary>
            public RefreshOnOptionKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraRefreshOnOptionKeyword node, TContext ctx)
            {
                owner.VisitRefreshOnOptionKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(OraRefreshOnOptionKeyword node, TContext ctx)
            {
                owner.BeforeChildrenRefreshOnOptionKeyword(node, ctx);
            }
            
            protected override void AfterChildren(OraRefreshOnOptionKeyword node, TContext ctx)
            {
                owner.AfterChildrenRefreshOnOptionKeyword(node, ctx);
            }
            
            /// <summary>
            /// ctx is passed on as received; if TContext is a struct, the owner method gets a copy
            /// made for this call alone.
            /// </summary>
            protected override void EnterNode(OraRefreshOnOptionKeyword node, TContext ctx)
            {
                owner.EnterNodeRefreshOnOptionKeyword(node, ctx);
            }
            
            protected override void ExitNode(OraRefreshOnOptionKeyword node, TContext ctx)
            {
                owner.ExitNodeRefreshOnOptionKeyword(node, ctx);
            }
        }
        
        #endregion
        
        #region RestrictReferencePragmaKeywordDelegate
        
        /// <summary>
        /// Relay for OraRestrictReferencePragmaKeyword nodes, using the same owner field and
        /// one-call-per-hook forwarding as its neighbours.
        /// </summary>
        private class RestrictReferencePragmaKeywordDelegate : AstDelegate<OraRestrictReferencePragmaKeyword, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// No argument check is made here; a null owner only shows up as a
            /// NullReferenceException when a hook first forwards.
            /// </summary>
            public RestrictReferencePragmaKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraRestrictReferencePragmaKeyword node, TContext ctx)
            {
                owner.VisitRestrictReferencePragmaKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(OraRestrictReferencePragmaKeyword node, TContext ctx)
            {
                owner.BeforeChildrenRestrictReferencePragmaKeyword(node, ctx);
            }
            
            protected override void AfterChildren(OraRestrictReferencePragmaKeyword node, TContext ctx)
            {
                owner.AfterChildrenRestrictReferencePragmaKeyword(node, ctx);
            }
            
            protected override void EnterNode(OraRestrictReferencePragmaKeyword node, TContext ctx)
            {
                owner.EnterNodeRestrictReferencePragmaKeyword(node, ctx);
            }
            
            /// <summary>
            /// ExitNode goes to ExitNodeRestrictReferencePragmaKeyword with the node and context
            /// unchanged; exceptions from that method are not caught here.
            /// </summary>
            protected override void ExitNode(OraRestrictReferencePragmaKeyword node, TContext ctx)
            {
                owner.ExitNodeRestrictReferencePragmaKeyword(node, ctx);
            }
        }
        
        #endregion
        
        #region ReturnReturningKeywordDelegate
        
        /// <summary>
        /// Relay for OraReturnReturningKeyword; the node type name is used as it stands to form the
        /// owner method names, e.g. AfterChildrenReturnReturningKeyword.
        /// </summary>
        private class ReturnReturningKeywordDelegate : AstDelegate<OraReturnReturningKeyword, TContext>
        {
            /// <summary>
            /// Readonly reference to the provider; cannot be redirected to another provider after
            /// construction.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            public ReturnReturningKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraReturnReturningKeyword node, TContext ctx)
            {
                owner.VisitReturnReturningKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(OraReturnReturningKeyword node, TContext ctx)
            {
                owner.BeforeChildrenReturnReturningKeyword(node, ctx);
            }
            
            /// <summary>
            /// AfterChildren is relayed on its own, independent of BeforeChildren; the relay does
            /// not check that the two calls come in pairs.
            /// </summary>
            protected override void AfterChildren(OraReturnReturningKeyword node, TContext ctx)
            {
                owner.AfterChildrenReturnReturningKeyword(node, ctx);
            }
            
            protected override void EnterNode(OraReturnReturningKeyword node, TContext ctx)
            {
                owner.EnterNodeReturnReturningKeyword(node, ctx);
            }
            
            protected override void ExitNode(OraReturnReturningKeyword node, TContext ctx)
            {
                owner.ExitNodeReturnReturningKeyword(node, ctx);
            }
        }
        
        #endregion
        
        #region RowColumnKeywordDelegate
        
        /// <summary>
        /// Relay for OraRowColumnKeyword nodes, forwarding each overridden hook to the owner method
        /// of the same hook name.
        /// </summary>
        private class RowColumnKeywordDelegate : AstDelegate<OraRowColumnKeyword, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public RowColumnKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// For a node N and context C this makes owner.VisitRowColumnKeyword(N, C) and returns
            /// once that call returns.
            /// </summary>
            protected override void Visit(OraRowColumnKeyword node, TContext ctx)
            {
                owner.VisitRowColumnKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(OraRowColumnKeyword node, TContext ctx)
            {
                owner.BeforeChildrenRowColumnKeyword(node, ctx);
            }
            
            protected override void AfterChildren(OraRowColumnKeyword node, TContext ctx)
            {
                owner.AfterChildrenRowColumnKeyword(node, ctx);
            }
            
            protected override void EnterNode(OraRowColumnKeyword node, TContext ctx)
            {
                owner.EnterNodeRowColumnKeyword(node, ctx);
            }
            
            protected override void ExitNode(OraRowColumnKeyword node, TContext ctx)
            {
                owner.ExitNodeRowColumnKeyword(node, ctx);
            }
        }
        
        #endregion
        
        #region RowCountBulkRowCountKeywordDelegate
        
        /// <summary>
        /// Relay for OraRowCountBulkRowCountKeyword; the node type's full name after Ora is kept in
        /// the owner method names, e.g. VisitRowCountBulkRowCountKeyword.
        /// </summary>
        private class RowCountBulkRowCountKeywordDelegate : AstDelegate<OraRowCountBulkRowCountKeyword, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public RowCountBulkRowCountKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraRowCountBulkRowCountKeyword node, TContext ctx)
            {
                owner.VisitRowCountBulkRowCountKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(OraRowCountBulkRowCountKeyword node, TContext ctx)
            {
                owner.BeforeChildrenRowCountBulkRowCountKeyword(node, ctx);
            }
            
            protected override void AfterChildren(OraRowCountBulkRowCountKeyword node, TContext ctx)
            {
                owner.AfterChildrenRowCountBulkRowCountKeyword(node, ctx);
            }
            
            /// <summary>
            /// EnterNodeRowCountBulkRowCountKeyword runs with the same ctx the other hooks get, so
            /// state the owner leaves in a reference-type ctx here is visible to later hooks for
            /// this node.
            /// </summary>
            protected override void EnterNode(OraRowCountBulkRowCountKeyword node, TContext ctx)
            {
                owner.EnterNodeRowCountBulkRowCountKeyword(node, ctx);
            }
            
            protected override void ExitNode(OraRowCountBulkRowCountKeyword node, TContext ctx)
            {
                owner.ExitNodeRowCountBulkRowCountKeyword(node, ctx);
            }
        }
        
        #endregion
        
        #region RowIdTypeKeywordDelegate
        
        /// <summary>
        /// Relay for OraRowIdTypeKeyword nodes; all five overrides forward without reading the
        /// node.
        /// </summary>
        private class RowIdTypeKeywordDelegate : AstDelegate<OraRowIdTypeKeyword, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public RowIdTypeKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraRowIdTypeKeyword node, TContext ctx)
            {
                owner.VisitRowIdTypeKeyword(node, ctx);
            }
            
            /// <summary>
            /// BeforeChildrenRowIdTypeKeyword is reached only through this override; the relay does
            /// not call it from any other hook.
            /// </summary>
            protected override void BeforeChildren(OraRowIdTypeKeyword node, TContext ctx)
            {
                owner.BeforeChildrenRowIdTypeKeyword(node, ctx);
            }
            
            protected override void AfterChildren(OraRowIdTypeKeyword node, TContext ctx)
            {
                owner.AfterChildrenRowIdTypeKeyword(node, ctx);
            }
            
            protected override void EnterNode(OraRowIdTypeKeyword node, TContext ctx)
            {
                owner.EnterNodeRowIdTypeKeyword(node, ctx);
            }
            
            protected override void ExitNode(OraRowIdTypeKeyword node, TContext ctx)
            {
                owner.ExitNodeRowIdTypeKeyword(node, ctx);
            }
        }
        
        #endregion
        
        #region RowNoRowDependenciesKeywordDelegate
        
        /// <summary>
        /// Relay for OraRowNoRowDependenciesKeyword; like the others it is private to the provider,
        /// so only code inside OraDelegateProvider can create it.
        /// </summary>
        private class RowNoRowDependenciesKeywordDelegate : AstDelegate<OraRowNoRowDependenciesKeyword, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public RowNoRowDependenciesKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraRowNoRowDependenciesKeyword node, TContext ctx)
            {
                owner.VisitRowNoRowDependenciesKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(OraRowNoRowDependenciesKeyword node, TContext ctx)
            {
                owner.BeforeChildrenRowNoRowDependenciesKeyword(node, ctx);
            }
            
            protected override void AfterChildren(OraRowNoRowDependenciesKeyword node, TContext ctx)
            {
                owner.AfterChildrenRowNoRowDependenciesKeyword(node, ctx);
            }
            
            protected override void EnterNode(OraRowNoRowDependenciesKeyword node, TContext ctx)
            {
                owner.EnterNodeRowNoRowDependenciesKeyword(node, ctx);
            }
            
            /// <summary>
            /// The last hook forwarded for this node type; ExitNodeRowNoRowDependenciesKeyword gets
            /// the node and ctx exactly as the base class passed them.
            /// </summary>
            protected override void ExitNode(OraRowNoRowDependenciesKeyword node, TContext ctx)
            {
                owner.ExitNodeRowNoRowDependenciesKeyword(node, ctx);
            }
        }
        
        #endregion
        
        #region RowTableKeywordDelegate
        
        /// <summary>
        /// Relay for OraRowTableKeyword nodes, holding only the owner reference set in its
        /// constructor.
        /// </summary>
        private class RowTableKeywordDelegate : AstDelegate<OraRowTableKeyword, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public RowTableKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraRowTableKeyword node, TContext ctx)
            {
                owner.VisitRowTableKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(OraRowTableKeyword node, TContext ctx)
            {
                owner.BeforeChildrenRowTableKeyword(node, ctx);
            }
            
            /// <summary>
            /// AfterChildrenRowTableKeyword is called with no result returned to the base class, so
            /// anything it works out must be kept in ctx or the owner.
            /// </summary>
            protected override void AfterChildren(OraRowTableKeyword node, TContext ctx)
            {
                owner.AfterChildrenRowTableKeyword(node, ctx);
            }
            
            protected override void EnterNode(OraRowTableKeyword node, TContext ctx)
            {
                owner.EnterNodeRowTableKeyword(node, ctx);
            }
            
            protected override void ExitNode(OraRowTableKeyword node, TContext ctx)
            {
                owner.ExitNodeRowTableKeyword(node, ctx);
            }
        }
        
        #endregion
        
        #region RowTypeTypeKeywordDelegate
        
        /// <summary>
        /// Relay for OraRowTypeTypeKeyword; the doubled Type in the name is carried into the owner
        /// method names as it stands, e.g. VisitRowTypeTypeKeyword.
        /// </summary>
        private class RowTypeTypeKeywordDelegate : AstDelegate<OraRowTypeTypeKeyword, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public RowTypeTypeKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// Forwards Visit for this node type; node N and context C give
            /// owner.VisitRowTypeTypeKeyword(N, C).
            /// </summary>
            protected override void Visit(OraRowTypeTypeKeyword node, TContext ctx)
            {
                owner.VisitRowTypeTypeKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(OraRowTypeTypeKeyword node, TContext ctx)
            {
                owner.BeforeChildrenRowTypeTypeKeyword(node, ctx);
            }
            
            protected override void AfterChildren(OraRowTypeTypeKeyword node, TContext ctx)
            {
                owner.AfterChildrenRowTypeTypeKeyword(node, ctx);
            }
            
            protected override void EnterNode(OraRowTypeTypeKeyword node, TContext ctx)
            {
                owner.EnterNodeRowTypeTypeKeyword(node, ctx);
            }
            
            protected override void ExitNode(OraRowTypeTypeKeyword node, TContext ctx)
            {
                owner.ExitNodeRowTypeTypeKeyword(node, ctx);
            }
        }
        
        #endregion
        
        #region ScalarTableKeywordDelegate
        
        /// <summary>
        /// Relay for OraScalarTableKeyword nodes, forwarding each overridden hook once per call.
        /// </summary>
        private class ScalarTableKeywordDelegate : AstDelegate<OraScalarTableKeyword, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public ScalarTableKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraScalarTableKeyword node, TContext ctx)
            {
                owner.VisitScalarTableKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(OraScalarTableKeyword node, TContext ctx)
            {
                owner.BeforeChildrenScalarTableKeyword(node, ctx);
            }
            
            protected override void AfterChildren(OraScalarTableKeyword node, TContext ctx)
            {
                owner.AfterChildrenScalarTableKeyword(node, ctx);
            }
            
            /// <summary>
            /// EnterNode maps to EnterNodeScalarTableKeyword; being a distinct owner method from
            /// VisitScalarTableKeyword, work placed in one is not run by the other.
            /// </summary>
            protected override void EnterNode(OraScalarTableKeyword node, TContext ctx)
            {
                owner.EnterNodeScalarTableKeyword(node, ctx);
            }
            
            protected override void ExitNode(OraScalarTableKeyword node, TContext ctx)
            {
                owner.ExitNodeScalarTableKeyword(node, ctx);
            }
        }
        
        #endregion
        
        #region ScaleShardKeywordDelegate
        
        /// <summary>
        /// Relay for OraScaleShardKeyword nodes; no state is held besides owner, so one instance
        /// serves any number of these nodes.
        /// </summary>
        private class ScaleShardKeywordDelegate : AstDelegate<OraScaleShardKeyword, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public ScaleShardKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraScaleShardKeyword node, TContext ctx)
            {
                owner.VisitScaleShardKeyword(node, ctx);
            }
            
            /// <summary>
            /// BeforeChildrenScaleShardKeyword runs with the arguments unchanged; the relay adds no
            /// order of its own to the owner calls.
            /// </summary>
            protected override void BeforeChildren(OraScaleShardKeyword node, TContext ctx)
            {
                owner.BeforeChildrenScaleShardKeyword(node, ctx);
            }
            
            protected override void AfterChildren(OraScaleShardKeyword node, TContext ctx)
            {
                owner.AfterChildrenScaleShardKeyword(node, ctx);
            }
            
            protected override void EnterNode(OraScaleShardKeyword node, TContext ctx)
            {
                owner.EnterNodeScaleShardKeyword(node, ctx);
            }
            
            protected override void ExitNode(OraScaleShardKeyword node, TContext ctx)
            {
                owner.ExitNodeScaleShardKeyword(node, ctx);
            }
        }
        
        #endregion
        
        #region ScnOrTimestampKeywordDelegate
        
        /// <summary>
        /// Relay for OraScnOrTimestampKeyword nodes, following the hook name plus node name rule
        /// for its owner methods.
        /// </summary>
        private class ScnOrTimestampKeywordDelegate : AstDelegate<OraScnOrTimestampKeyword, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public ScnOrTimestampKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraScnOrTimestampKeyword node, TContext ctx)
            {
                owner.VisitScnOrTimestampKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(OraScnOrTimestampKeyword node, TContext ctx)
            {
                owner.BeforeChildrenScnOrTimestampKeyword(node, ctx);
            }
            
            protected override void AfterChildren(OraScnOrTimestampKeyword node, TContext ctx)
            {
                owner.AfterChildrenScnOrTimestampKeyword(node, ctx);
            }
            
            protected override void EnterNode(OraScnOrTimestampKeyword node, TContext ctx)
            {
                owner.EnterNodeScnOrTimestampKeyword(node, ctx);
            }
            
            /// <summary>
            /// ExitNodeScnOrTimestampKeyword receives the same node reference passed to this
            /// override; no exception handling is added.
            /// </summary>
            protected override void ExitNode(OraScnOrTimestampKeyword node, TContext ctx)
            {
                owner.ExitNodeScnOrTimestampKeyword(node, ctx);
            }
        }
        
        #endregion
        
        #region SecureBasicFileKeywordDelegate
        
        /// <summary>
        /// Relay for OraSecureBasicFileKeyword nodes; forwards without inspecting the node or the
        /// context.
        /// </summary>
        private class SecureBasicFileKeywordDelegate : AstDelegate<OraSecureBasicFileKeyword, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public SecureBasicFileKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraSecureBasicFileKeyword node, TContext ctx)
            {
                owner.VisitSecureBasicFileKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(OraSecureBasicFileKeyword node, TContext ctx)
            {
                owner.BeforeChildrenSecureBasicFileKeyword(node, ctx);
            }
            
            /// <summary>
            /// AfterChildren goes to AfterChildrenSecureBasicFileKeyword; nothing is kept from the
            /// matching BeforeChildren call.
            /// </summary>
            protected override void AfterChildren(OraSecureBasicFileKeyword node, TContext ctx)
            {
                owner.AfterChildrenSecureBasicFileKeyword(node, ctx);
            }
            
            protected override void EnterNode(OraSecureBasicFileKeyword node, TContext ctx)
            {
                owner.EnterNodeSecureBasicFileKeyword(node, ctx);
            }
            
            protected override void ExitNode(OraSecureBasicFileKeyword node, TContext ctx)
            {
                owner.ExitNodeSecureBasicFileKeyword(node, ctx);
            }
        }
        
        #endregion
        
        #region SizeClauseKeywordDelegate
        
        /// <summary>
        /// Relay for OraSizeClauseKeyword nodes, the same owner-forwarding shape as every relay in
        /// this provider.
        /// </summary>
        private class SizeClauseKeywordDelegate : AstDelegate<OraSizeClauseKeyword, TContext>
        {
            private readonly OraDelegateProvider<TContext> owner;

            public SizeClauseKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(OraSizeClauseKeyword node, TContext ctx)
            {
                owner.VisitSizeClauseKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(OraSizeClauseKeyword node, TContext ctx)
            {
                owner.BeforeChildrenSizeClauseKeyword(node, ctx);
            }
            
            protected override void AfterChildren(OraSizeClauseKeyword node, TContext ctx)
            {
                owner.AfterChildrenSizeClauseKeyword(node, ctx);
            }
            
            /// <summary>
            /// EnterNodeSizeClauseKeyword is reached with the same ctx the other hooks receive for
            /// this node; for a struct TContext that is a fresh copy per call.
            /// </summary>
            protected override void EnterNode(OraSizeClauseKeyword node, TContext ctx)
            {
                owner.EnterNodeSizeClauseKeyword(node, ctx);
            }
            
            protected override void ExitNode(OraSizeClauseKeyword node, TContext ctx)
            {
                owner.ExitNodeSizeClauseKeyword(node, ctx);
            }
        }
        
        #endregion
        
        #region SortOrNoSortKeywordDelegate
        
        private partial class SortOrNoSortKeywordDelegate : AstDelegate<OraSortOrNoSortKeyword, TContext>
        {
            /// <summary>
            /// Provider reference for the OraSortOrNoSortKeyword relay; readonly, so fixed once
            /// construction completes.
            /// </summary>
            private readonly OraDelegateProvider<TContext> owner;

            /// <summary>
            /// Owner is stored for forwarding; request is passed to the AstDelegate base, whose
            /// constructor runs before this body.
            /// </summary>
            public SortOrNoSortKeywordDelegate(OraDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// A node N with context C becomes owner.VisitSortOrNoSortKeyword(N, C), arguments
            /// unchanged.
            /// </summary>
            protected override void Visit(OraSortOrNoSortKeyword node, TContext ctx)
            {
                owner.VisitSortOrNoSortKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(OraSortOrNoSortKeyword node, TContext ctx)
            {
                owner.BeforeChildrenSortOrNoSortKeyword(node, ctx);
            }
            
            /// <summary>
            /// AfterChildrenSortOrNoSortKeyword is the last owner call made in this class; like the
            /// others it returns nothing and passes exceptions through.
            /// </summary>
            protected override void AfterChildren(OraSortOrNoSortKeyword node, TContext ctx)
            {
                owner.AfterChildrenSortOrNoSortKeyword(node, ctx);
            }
        }
        
        #endregion
    }
}
