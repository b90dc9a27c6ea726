/*
 * Routes the traversal hooks for a set of DB2 syntax-tree node types back to the enclosing
 * Db2DelegateProvider. Each nested private class derives from AstDelegate for one node type and
 * overrides Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode with a single call to the
 * matching owner method, passing the node and context through unchanged. Apart from the owner
 * reference, the delegates keep no state, so per-traversal data lives in the TContext value or in
 * the owner. When each hook runs is decided by AstDelegate, which calls these protected overrides;
 * the classes here only choose where each call goes.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast
{
    public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        
        private partial class TextInternalBinaryFixedKeywordDelegate : AstDelegate<Db2TextInternalBinaryFixedKeyword, TContext>
        {
            
            /// <summary>
            /// Owner methods are named by joining the hook name to the node type name without its
            /// Db2 prefix, here VisitTextInternalBinaryFixedKeyword. Every override in this body
            /// follows that rule, so renaming a node type or an owner method has to be mirrored on
            /// the other side or the class stops compiling.
            /// </summary>
            protected override void Visit(Db2TextInternalBinaryFixedKeyword node, TContext ctx)
            {
                this.owner.VisitTextInternalBinaryFixedKeyword(node, ctx);
            }
            
            /// <summary>
            /// Hooks return void and nothing is buffered in the delegate, so any result of handling
            /// this node has to be recorded in ctx or in the owner's own fields to be seen later in
            /// the traversal.
            /// </summary>
            protected override void BeforeChildren(Db2TextInternalBinaryFixedKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenTextInternalBinaryFixedKeyword(node, ctx);
            }
            
            protected override void AfterChildren(Db2TextInternalBinaryFixedKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenTextInternalBinaryFixedKeyword(node, ctx);
            }
            
            /// <summary>
            /// EnterNode and Visit forward to separate owner methods, so work placed in one owner
            /// method is not triggered through the other by this delegate.
            /// </summary>
            protected override void EnterNode(Db2TextInternalBinaryFixedKeyword node, TContext ctx)
            {
                this.owner.EnterNodeTextInternalBinaryFixedKeyword(node, ctx);
            }
            
            protected override void ExitNode(Db2TextInternalBinaryFixedKeyword node, TContext ctx)
            {
                this.owner.ExitNodeTextInternalBinaryFixedKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Holds only the owner reference and keeps nothing between calls, so two
        /// Db2TimeRoundNanosTimeExtraZerosKeyword nodes handled by the same instance see no
        /// leftover data from each other in the delegate itself.
        /// </summary>
        private class TimeRoundNanosTimeExtraZerosKeywordDelegate : AstDelegate<Db2TimeRoundNanosTimeExtraZerosKeyword, TContext>
        {
            
            /// <summary>
            /// Readonly, so the forwarding target is fixed at construction and cannot be swapped
            /// mid-traversal. Because this class is nested in the provider, it can call the
            /// provider's private and protected members, so the forwarded methods need not be
            /// public.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            
            /// <summary>
            /// Passes request straight to the AstDelegate base and keeps no copy of it here. owner
            /// is stored without a null check, so a null owner would only surface as a
            /// NullReferenceException at the first hook call.
            /// </summary>
            public TimeRoundNanosTimeExtraZerosKeywordDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// ctx is handed on exactly as received. If TContext is a value type, the owner gets a
            /// copy, so changes it makes to its parameter do not flow back through this call to the
            /// caller.
            /// </summary>
            protected override void Visit(Db2TimeRoundNanosTimeExtraZerosKeyword node, TContext ctx)
            {
                this.owner.VisitTimeRoundNanosTimeExtraZerosKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(Db2TimeRoundNanosTimeExtraZerosKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenTimeRoundNanosTimeExtraZerosKeyword(node, ctx);
            }
            
            protected override void AfterChildren(Db2TimeRoundNanosTimeExtraZerosKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenTimeRoundNanosTimeExtraZerosKeyword(node, ctx);
            }
            
            protected override void EnterNode(Db2TimeRoundNanosTimeExtraZerosKeyword node, TContext ctx)
            {
                this.owner.EnterNodeTimeRoundNanosTimeExtraZerosKeyword(node, ctx);
            }
            
            protected override void ExitNode(Db2TimeRoundNanosTimeExtraZerosKeyword node, TContext ctx)
            {
                this.owner.ExitNodeTimeRoundNanosTimeExtraZerosKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards Db2TimestampTokenKeyword hooks. It compiles only while the owner exposes
        /// VisitTimestampTokenKeyword, BeforeChildrenTimestampTokenKeyword,
        /// AfterChildrenTimestampTokenKeyword, EnterNodeTimestampTokenKeyword and
        /// ExitNodeTimestampTokenKeyword, each accepting this node type and a TContext.
        /// </summary>
        private class TimestampTokenKeywordDelegate : AstDelegate<Db2TimestampTokenKeyword, TContext>
        {
            
            /// <summary>
            /// One reference per delegate instance. Delegates built for different provider
            /// instances forward to different owners and share nothing through this field.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;
            
            public TimestampTokenKeywordDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(Db2TimestampTokenKeyword node, TContext ctx)
            {
                this.owner.VisitTimestampTokenKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(Db2TimestampTokenKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenTimestampTokenKeyword(node, ctx);
            }
            
            /// <summary>
            /// Nothing here catches, so an exception thrown by AfterChildrenTimestampTokenKeyword
            /// leaves this hook unchanged and reaches whatever inside AstDelegate invoked it.
            /// </summary>
            protected override void AfterChildren(Db2TimestampTokenKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenTimestampTokenKeyword(node, ctx);
            }
            
            protected override void EnterNode(Db2TimestampTokenKeyword node, TContext ctx)
            {
                this.owner.EnterNodeTimestampTokenKeyword(node, ctx);
            }
            
            protected override void ExitNode(Db2TimestampTokenKeyword node, TContext ctx)
            {
                this.owner.ExitNodeTimestampTokenKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Same forwarding shape for Db2TreatXmlcastKeyword. No override adds a check,
        /// transformation or early return, so changing how this node is handled means editing the
        /// owner methods, not this class.
        /// </summary>
        private class TreatXmlcastKeywordDelegate : AstDelegate<Db2TreatXmlcastKeyword, TContext>
        {
            
            private readonly Db2DelegateProvider<TContext> owner;
            
            /// <summary>
            /// Being a private nested type, this delegate can only be constructed by code inside
            /// Db2DelegateProvider, which is therefore the place that pairs it with a request and
            /// an owner.
            /// </summary>
            public TreatXmlcastKeywordDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// The override is protected, so it is reached only through AstDelegate or types
            /// derived from it; outside code cannot call this hook on the delegate directly.
            /// </summary>
            protected override void Visit(Db2TreatXmlcastKeyword node, TContext ctx)
            {
                this.owner.VisitTreatXmlcastKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(Db2TreatXmlcastKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenTreatXmlcastKeyword(node, ctx);
            }
            
            protected override void AfterChildren(Db2TreatXmlcastKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenTreatXmlcastKeyword(node, ctx);
            }
            
            protected override void EnterNode(Db2TreatXmlcastKeyword node, TContext ctx)
            {
                this.owner.EnterNodeTreatXmlcastKeyword(node, ctx);
            }
            
            protected override void ExitNode(Db2TreatXmlcastKeyword node, TContext ctx)
            {
                this.owner.ExitNodeTreatXmlcastKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for Db2TruncStringKeyword. The request given to the constructor goes only to
        /// the base class, so anything it configures is read by AstDelegate rather than by this
        /// forwarding code.
        /// </summary>
        private class TruncStringKeywordDelegate : AstDelegate<Db2TruncStringKeyword, TContext>
        {
            
            private readonly Db2DelegateProvider<TContext> owner;
            
            public TruncStringKeywordDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// A single statement with no branching. Whether the owner method runs for a given node
            /// depends entirely on AstDelegate deciding to call this override.
            /// </summary>
            protected override void Visit(Db2TruncStringKeyword node, TContext ctx)
            {
                this.owner.VisitTruncStringKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(Db2TruncStringKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenTruncStringKeyword(node, ctx);
            }
            
            protected override void AfterChildren(Db2TruncStringKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenTruncStringKeyword(node, ctx);
            }
            
            protected override void EnterNode(Db2TruncStringKeyword node, TContext ctx)
            {
                this.owner.EnterNodeTruncStringKeyword(node, ctx);
            }
            
            protected override void ExitNode(Db2TruncStringKeyword node, TContext ctx)
            {
                this.owner.ExitNodeTruncStringKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Bridges Db2TypeAliasKeyword nodes to the owner. The generic argument of AstDelegate and
        /// the node parameter of every override must name the same type, otherwise the overrides no
        /// longer match the base methods and the class fails to compile.
        /// </summary>
        private class TypeAliasKeywordDelegate : AstDelegate<Db2TypeAliasKeyword, TContext>
        {
            
            private readonly Db2DelegateProvider<TContext> owner;
            
            public TypeAliasKeywordDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(Db2TypeAliasKeyword node, TContext ctx)
            {
                this.owner.VisitTypeAliasKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(Db2TypeAliasKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenTypeAliasKeyword(node, ctx);
            }
            
            protected override void AfterChildren(Db2TypeAliasKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenTypeAliasKeyword(node, ctx);
            }
            
            /// <summary>
            /// EnterNodeTypeAliasKeyword is reached only through this override. Deleting the
            /// override drops back to AstDelegate's EnterNode for this node type, and the owner
            /// method is then not called from here.
            /// </summary>
            protected override void EnterNode(Db2TypeAliasKeyword node, TContext ctx)
            {
                this.owner.EnterNodeTypeAliasKeyword(node, ctx);
            }
            
            protected override void ExitNode(Db2TypeAliasKeyword node, TContext ctx)
            {
                this.owner.ExitNodeTypeAliasKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// The node type here ends in Constant rather than Keyword, but forwarding is identical:
        /// the owner methods are named VisitTypeStringConstant, BeforeChildrenTypeStringConstant
        /// and so on, with only the Db2 prefix dropped.
        /// </summary>
        private class TypeStringConstantDelegate : AstDelegate<Db2TypeStringConstant, TContext>
        {
            
            private readonly Db2DelegateProvider<TContext> owner;
            
            public TypeStringConstantDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// node and ctx are the same references the traversal supplied. Any change the owner
            /// makes to a reference-type node is visible to later hooks for the same node.
            /// </summary>
            protected override void Visit(Db2TypeStringConstant node, TContext ctx)
            {
                this.owner.VisitTypeStringConstant(node, ctx);
            }
            
            protected override void BeforeChildren(Db2TypeStringConstant node, TContext ctx)
            {
                this.owner.BeforeChildrenTypeStringConstant(node, ctx);
            }
            
            protected override void AfterChildren(Db2TypeStringConstant node, TContext ctx)
            {
                this.owner.AfterChildrenTypeStringConstant(node, ctx);
            }
            
            protected override void EnterNode(Db2TypeStringConstant node, TContext ctx)
            {
                this.owner.EnterNodeTypeStringConstant(node, ctx);
            }
            
            protected override void ExitNode(Db2TypeStringConstant node, TContext ctx)
            {
                this.owner.ExitNodeTypeStringConstant(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards all five hooks for Db2UriLocationKeyword. Because each body is a single call
        /// with unchanged arguments, a breakpoint on an owner method sees exactly what the
        /// traversal passed to this delegate.
        /// </summary>
        private class UriLocationKeywordDelegate : AstDelegate<Db2UriLocationKeyword, TContext>
        {
            
            private readonly Db2DelegateProvider<TContext> owner;
            
            /// <summary>
            /// The constructor does no work besides storing owner. Creating an instance therefore
            /// has no effect on the owner until one of the hooks is actually invoked.
            /// </summary>
            public UriLocationKeywordDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(Db2UriLocationKeyword node, TContext ctx)
            {
                this.owner.VisitUriLocationKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(Db2UriLocationKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenUriLocationKeyword(node, ctx);
            }
            
            protected override void AfterChildren(Db2UriLocationKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenUriLocationKeyword(node, ctx);
            }
            
            protected override void EnterNode(Db2UriLocationKeyword node, TContext ctx)
            {
                this.owner.EnterNodeUriLocationKeyword(node, ctx);
            }
            
            protected override void ExitNode(Db2UriLocationKeyword node, TContext ctx)
            {
                this.owner.ExitNodeUriLocationKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Pairs Db2UserGroupRoleKeyword with the owner's UserGroupRoleKeyword-suffixed methods.
        /// The delegate adds no ordering of its own between the before and after hooks; their
        /// relative timing is whatever AstDelegate imposes.
        /// </summary>
        private class UserGroupRoleKeywordDelegate : AstDelegate<Db2UserGroupRoleKeyword, TContext>
        {
            
            private readonly Db2DelegateProvider<TContext> owner;
            
            public UserGroupRoleKeywordDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(Db2UserGroupRoleKeyword node, TContext ctx)
            {
                this.owner.VisitUserGroupRoleKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(Db2UserGroupRoleKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenUserGroupRoleKeyword(node, ctx);
            }
            
            protected override void AfterChildren(Db2UserGroupRoleKeyword node, TContext ctx)
            {
                // AfterChildrenUserGroupRoleKeyword receives the same node instance that
                // BeforeChildrenUserGroupRoleKeyword got, so the owner can use the node to match
                // up work begun before the children with work finished after them.
                this.owner.AfterChildrenUserGroupRoleKeyword(node, ctx);
            }
            
            protected override void EnterNode(Db2UserGroupRoleKeyword node, TContext ctx)
            {
                this.owner.EnterNodeUserGroupRoleKeyword(node, ctx);
            }
            
            protected override void ExitNode(Db2UserGroupRoleKeyword node, TContext ctx)
            {
                this.owner.ExitNodeUserGroupRoleKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwarding delegate for Db2UserSchemaMemberKeyword. Its five overrides map one-to-one
        /// onto owner methods whose names end in UserSchemaMemberKeyword, with no hook left on the
        /// base behaviour.
        /// </summary>
        private class UserSchemaMemberKeywordDelegate : AstDelegate<Db2UserSchemaMemberKeyword, TContext>
        {
            
            private readonly Db2DelegateProvider<TContext> owner;
            
            public UserSchemaMemberKeywordDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// Visit and the four surrounding hooks are independent calls, so the owner method
            /// VisitUserSchemaMemberKeyword cannot rely on this delegate to have run any other hook
            /// first.
            /// </summary>
            protected override void Visit(Db2UserSchemaMemberKeyword node, TContext ctx)
            {
                this.owner.VisitUserSchemaMemberKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(Db2UserSchemaMemberKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenUserSchemaMemberKeyword(node, ctx);
            }
            
            protected override void AfterChildren(Db2UserSchemaMemberKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenUserSchemaMemberKeyword(node, ctx);
            }
            
            protected override void EnterNode(Db2UserSchemaMemberKeyword node, TContext ctx)
            {
                this.owner.EnterNodeUserSchemaMemberKeyword(node, ctx);
            }
            
            protected override void ExitNode(Db2UserSchemaMemberKeyword node, TContext ctx)
            {
                this.owner.ExitNodeUserSchemaMemberKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Handles the plain Db2YesNoKeyword node. The YesNo-named types further down, such as
        /// Db2CloseYesNo and Db2CopyYesNo, each get their own delegate that calls separate owner
        /// methods such as VisitCloseYesNo.
        /// </summary>
        private class YesNoKeywordDelegate : AstDelegate<Db2YesNoKeyword, TContext>
        {
            
            private readonly Db2DelegateProvider<TContext> owner;
            
            public YesNoKeywordDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(Db2YesNoKeyword node, TContext ctx)
            {
                this.owner.VisitYesNoKeyword(node, ctx);
            }
            
            protected override void BeforeChildren(Db2YesNoKeyword node, TContext ctx)
            {
                this.owner.BeforeChildrenYesNoKeyword(node, ctx);
            }
            
            protected override void AfterChildren(Db2YesNoKeyword node, TContext ctx)
            {
                this.owner.AfterChildrenYesNoKeyword(node, ctx);
            }
            
            protected override void EnterNode(Db2YesNoKeyword node, TContext ctx)
            {
                this.owner.EnterNodeYesNoKeyword(node, ctx);
            }
            
            protected override void ExitNode(Db2YesNoKeyword node, TContext ctx)
            {
                this.owner.ExitNodeYesNoKeyword(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards Db2CloseYesNo hooks to the CloseYesNo-named owner methods, not to the
        /// YesNoKeyword ones above. Logic meant to cover both node types has to be reached from
        /// both sets of owner methods.
        /// </summary>
        private class CloseYesNoDelegate : AstDelegate<Db2CloseYesNo, TContext>
        {
            
            private readonly Db2DelegateProvider<TContext> owner;
            
            public CloseYesNoDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(Db2CloseYesNo node, TContext ctx)
            {
                this.owner.VisitCloseYesNo(node, ctx);
            }
            
            protected override void BeforeChildren(Db2CloseYesNo node, TContext ctx)
            {
                this.owner.BeforeChildrenCloseYesNo(node, ctx);
            }
            
            protected override void AfterChildren(Db2CloseYesNo node, TContext ctx)
            {
                this.owner.AfterChildrenCloseYesNo(node, ctx);
            }
            
            protected override void EnterNode(Db2CloseYesNo node, TContext ctx)
            {
                this.owner.EnterNodeCloseYesNo(node, ctx);
            }
            
            /// <summary>
            /// Last of the five forwards for this node. Like the others, it passes ctx unchanged,
            /// so whatever ExitNodeCloseYesNo writes into a reference-type context is what later
            /// hooks see.
            /// </summary>
            protected override void ExitNode(Db2CloseYesNo node, TContext ctx)
            {
                this.owner.ExitNodeCloseYesNo(node, ctx);
            }
        }
        
        /// <summary>
        /// The node type has no Keyword suffix, so the owner methods are VisitCluster,
        /// BeforeChildrenCluster, AfterChildrenCluster, EnterNodeCluster and ExitNodeCluster. The
        /// naming rule still drops only the Db2 prefix.
        /// </summary>
        private class ClusterDelegate : AstDelegate<Db2Cluster, TContext>
        {
            
            private readonly Db2DelegateProvider<TContext> owner;
            
            public ClusterDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(Db2Cluster node, TContext ctx)
            {
                this.owner.VisitCluster(node, ctx);
            }
            
            protected override void BeforeChildren(Db2Cluster node, TContext ctx)
            {
                this.owner.BeforeChildrenCluster(node, ctx);
            }
            
            protected override void AfterChildren(Db2Cluster node, TContext ctx)
            {
                this.owner.AfterChildrenCluster(node, ctx);
            }
            
            protected override void EnterNode(Db2Cluster node, TContext ctx)
            {
                this.owner.EnterNodeCluster(node, ctx);
            }
            
            protected override void ExitNode(Db2Cluster node, TContext ctx)
            {
                this.owner.ExitNodeCluster(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for Db2CollectStatistics. It overrides only the five hooks, so any other
        /// virtual members of AstDelegate keep their base behaviour for this node type.
        /// </summary>
        private class CollectStatisticsDelegate : AstDelegate<Db2CollectStatistics, TContext>
        {
            
            private readonly Db2DelegateProvider<TContext> owner;
            
            public CollectStatisticsDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            /// <summary>
            /// The call is made on the owner field, not on a static member, so the outcome depends
            /// on which provider instance built this delegate.
            /// </summary>
            protected override void Visit(Db2CollectStatistics node, TContext ctx)
            {
                this.owner.VisitCollectStatistics(node, ctx);
            }
            
            protected override void BeforeChildren(Db2CollectStatistics node, TContext ctx)
            {
                this.owner.BeforeChildrenCollectStatistics(node, ctx);
            }
            
            protected override void AfterChildren(Db2CollectStatistics node, TContext ctx)
            {
                this.owner.AfterChildrenCollectStatistics(node, ctx);
            }
            
            protected override void EnterNode(Db2CollectStatistics node, TContext ctx)
            {
                this.owner.EnterNodeCollectStatistics(node, ctx);
            }
            
            protected override void ExitNode(Db2CollectStatistics node, TContext ctx)
            {
                this.owner.ExitNodeCollectStatistics(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards Db2CopyYesNo hooks to the CopyYesNo-named owner methods. It follows the same
        /// pattern as CloseYesNoDelegate, and no code is shared between the two.
        /// </summary>
        private class CopyYesNoDelegate : AstDelegate<Db2CopyYesNo, TContext>
        {
            
            private readonly Db2DelegateProvider<TContext> owner;
            
            public CopyYesNoDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(Db2CopyYesNo node, TContext ctx)
            {
                this.owner.VisitCopyYesNo(node, ctx);
            }
            
            protected override void BeforeChildren(Db2CopyYesNo node, TContext ctx)
            {
                this.owner.BeforeChildrenCopyYesNo(node, ctx);
            }
            
            protected override void AfterChildren(Db2CopyYesNo node, TContext ctx)
            {
                this.owner.AfterChildrenCopyYesNo(node, ctx);
            }
            
            protected override void EnterNode(Db2CopyYesNo node, TContext ctx)
            {
                this.owner.EnterNodeCopyYesNo(node, ctx);
            }
            
            protected override void ExitNode(Db2CopyYesNo node, TContext ctx)
            {
                this.owner.ExitNodeCopyYesNo(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for Db2DeferYesNo. Each override is one call, so adding behaviour for this node
        /// belongs in the DeferYesNo-named owner methods, where TContext and the provider's members
        /// are already in reach.
        /// </summary>
        private class DeferYesNoDelegate : AstDelegate<Db2DeferYesNo, TContext>
        {
            
            private readonly Db2DelegateProvider<TContext> owner;
            
            public DeferYesNoDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(Db2DeferYesNo node, TContext ctx)
            {
                this.owner.VisitDeferYesNo(node, ctx);
            }
            
            protected override void BeforeChildren(Db2DeferYesNo node, TContext ctx)
            {
                this.owner.BeforeChildrenDeferYesNo(node, ctx);
            }
            
            protected override void AfterChildren(Db2DeferYesNo node, TContext ctx)
            {
                this.owner.AfterChildrenDeferYesNo(node, ctx);
            }
            
            protected override void EnterNode(Db2DeferYesNo node, TContext ctx)
            {
                this.owner.EnterNodeDeferYesNo(node, ctx);
            }
            
            protected override void ExitNode(Db2DeferYesNo node, TContext ctx)
            {
                this.owner.ExitNodeDeferYesNo(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards Db2Define hooks to VisitDefine and the other Define-suffixed owner methods. The
        /// short node name is used as it stands in every owner method name.
        /// </summary>
        private class DefineDelegate : AstDelegate<Db2Define, TContext>
        {
            
            private readonly Db2DelegateProvider<TContext> owner;
            
            public DefineDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(Db2Define node, TContext ctx)
            {
                this.owner.VisitDefine(node, ctx);
            }
            
            protected override void BeforeChildren(Db2Define node, TContext ctx)
            {
                this.owner.BeforeChildrenDefine(node, ctx);
            }
            
            protected override void AfterChildren(Db2Define node, TContext ctx)
            {
                this.owner.AfterChildrenDefine(node, ctx);
            }
            
            /// <summary>
            /// EnterNodeDefine and ExitNodeDefine are paired only by name. The delegate keeps no
            /// flag between them, so balancing any state they touch is up to the owner or ctx.
            /// </summary>
            protected override void EnterNode(Db2Define node, TContext ctx)
            {
                this.owner.EnterNodeDefine(node, ctx);
            }
            
            protected override void ExitNode(Db2Define node, TContext ctx)
            {
                this.owner.ExitNodeDefine(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards Db2Detailed hooks to the Detailed-suffixed owner methods with no extra
        /// handling. The node argument is never replaced, so the owner always receives the node
        /// that AstDelegate handed in.
        /// </summary>
        private class DetailedDelegate : AstDelegate<Db2Detailed, TContext>
        {
            
            private readonly Db2DelegateProvider<TContext> owner;
            
            public DetailedDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(Db2Detailed node, TContext ctx)
            {
                this.owner.VisitDetailed(node, ctx);
            }
            
            protected override void BeforeChildren(Db2Detailed node, TContext ctx)
            {
                this.owner.BeforeChildrenDetailed(node, ctx);
            }
            
            protected override void AfterChildren(Db2Detailed node, TContext ctx)
            {
                this.owner.AfterChildrenDetailed(node, ctx);
            }
            
            protected override void EnterNode(Db2Detailed node, TContext ctx)
            {
                this.owner.EnterNodeDetailed(node, ctx);
            }
            
            protected override void ExitNode(Db2Detailed node, TContext ctx)
            {
                this.owner.ExitNodeDetailed(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for Db2EraseYesNo, another YesNo-family node with its own owner methods, from
        /// VisitEraseYesNo to ExitNodeEraseYesNo.
        /// </summary>
        private class EraseYesNoDelegate : AstDelegate<Db2EraseYesNo, TContext>
        {
            
            private readonly Db2DelegateProvider<TContext> owner;
            
            public EraseYesNoDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(Db2EraseYesNo node, TContext ctx)
            {
                this.owner.VisitEraseYesNo(node, ctx);
            }
            
            protected override void BeforeChildren(Db2EraseYesNo node, TContext ctx)
            {
                this.owner.BeforeChildrenEraseYesNo(node, ctx);
            }
            
            protected override void AfterChildren(Db2EraseYesNo node, TContext ctx)
            {
                this.owner.AfterChildrenEraseYesNo(node, ctx);
            }
            
            protected override void EnterNode(Db2EraseYesNo node, TContext ctx)
            {
                this.owner.EnterNodeEraseYesNo(node, ctx);
            }
            
            protected override void ExitNode(Db2EraseYesNo node, TContext ctx)
            {
                this.owner.ExitNodeEraseYesNo(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards Db2ExtendUsing hooks. Since owner is readonly and set once, every hook call on
        /// this instance reaches the same provider for the whole life of the delegate.
        /// </summary>
        private class ExtendUsingDelegate : AstDelegate<Db2ExtendUsing, TContext>
        {
            
            private readonly Db2DelegateProvider<TContext> owner;
            
            public ExtendUsingDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(Db2ExtendUsing node, TContext ctx)
            {
                this.owner.VisitExtendUsing(node, ctx);
            }
            
            protected override void BeforeChildren(Db2ExtendUsing node, TContext ctx)
            {
                this.owner.BeforeChildrenExtendUsing(node, ctx);
            }
            
            protected override void AfterChildren(Db2ExtendUsing node, TContext ctx)
            {
                this.owner.AfterChildrenExtendUsing(node, ctx);
            }
            
            protected override void EnterNode(Db2ExtendUsing node, TContext ctx)
            {
                this.owner.EnterNodeExtendUsing(node, ctx);
            }
            
            protected override void ExitNode(Db2ExtendUsing node, TContext ctx)
            {
                this.owner.ExitNodeExtendUsing(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for Db2FreePage. Its forwards resolve through owner to instance methods named
        /// with the FreePage suffix, each taking the node and ctx in that order.
        /// </summary>
        private class FreePageDelegate : AstDelegate<Db2FreePage, TContext>
        {
            
            private readonly Db2DelegateProvider<TContext> owner;
            
            public FreePageDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(Db2FreePage node, TContext ctx)
            {
                this.owner.VisitFreePage(node, ctx);
            }
            
            protected override void BeforeChildren(Db2FreePage node, TContext ctx)
            {
                this.owner.BeforeChildrenFreePage(node, ctx);
            }
            
            protected override void AfterChildren(Db2FreePage node, TContext ctx)
            {
                this.owner.AfterChildrenFreePage(node, ctx);
            }
            
            protected override void EnterNode(Db2FreePage node, TContext ctx)
            {
                this.owner.EnterNodeFreePage(node, ctx);
            }
            
            protected override void ExitNode(Db2FreePage node, TContext ctx)
            {
                this.owner.ExitNodeFreePage(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards Db2Gbpcache hooks. The owner method names keep the type's spelling exactly, for
        /// example EnterNodeGbpcache, so a rename of the node type needs matching renames here and
        /// on the owner.
        /// </summary>
        private class GbpcacheDelegate : AstDelegate<Db2Gbpcache, TContext>
        {
            
            private readonly Db2DelegateProvider<TContext> owner;
            
            public GbpcacheDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(Db2Gbpcache node, TContext ctx)
            {
                this.owner.VisitGbpcache(node, ctx);
            }
            
            protected override void BeforeChildren(Db2Gbpcache node, TContext ctx)
            {
                this.owner.BeforeChildrenGbpcache(node, ctx);
            }
            
            protected override void AfterChildren(Db2Gbpcache node, TContext ctx)
            {
                this.owner.AfterChildrenGbpcache(node, ctx);
            }
            
            protected override void EnterNode(Db2Gbpcache node, TContext ctx)
            {
                this.owner.EnterNodeGbpcache(node, ctx);
            }
            
            protected override void ExitNode(Db2Gbpcache node, TContext ctx)
            {
                this.owner.ExitNodeGbpcache(node, ctx);
            }
        }
        
        /// <summary>
        /// Owner methods carry the full IndexOptionPctfree suffix, for example
        /// EnterNodeIndexOptionPctfree, because the rule strips only the Db2 prefix and keeps the
        /// rest of the type name.
        /// </summary>
        private class IndexOptionPctfreeDelegate : AstDelegate<Db2IndexOptionPctfree, TContext>
        {
            
            private readonly Db2DelegateProvider<TContext> owner;
            
            public IndexOptionPctfreeDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(Db2IndexOptionPctfree node, TContext ctx)
            {
                this.owner.VisitIndexOptionPctfree(node, ctx);
            }
            
            protected override void BeforeChildren(Db2IndexOptionPctfree node, TContext ctx)
            {
                this.owner.BeforeChildrenIndexOptionPctfree(node, ctx);
            }
            
            protected override void AfterChildren(Db2IndexOptionPctfree node, TContext ctx)
            {
                this.owner.AfterChildrenIndexOptionPctfree(node, ctx);
            }
            
            protected override void EnterNode(Db2IndexOptionPctfree node, TContext ctx)
            {
                this.owner.EnterNodeIndexOptionPctfree(node, ctx);
            }
            
            protected override void ExitNode(Db2IndexOptionPctfree node, TContext ctx)
            {
                this.owner.ExitNodeIndexOptionPctfree(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for Db2InTablespace. As with every class in this body, it forwards both the
        /// per-node hooks (EnterNode, ExitNode, Visit) and the around-children hooks, so the owner
        /// sees all five points for this node.
        /// </summary>
        private class InTablespaceDelegate : AstDelegate<Db2InTablespace, TContext>
        {
            
            private readonly Db2DelegateProvider<TContext> owner;
            
            public InTablespaceDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(Db2InTablespace node, TContext ctx)
            {
                this.owner.VisitInTablespace(node, ctx);
            }
            
            protected override void BeforeChildren(Db2InTablespace node, TContext ctx)
            {
                this.owner.BeforeChildrenInTablespace(node, ctx);
            }
            
            protected override void AfterChildren(Db2InTablespace node, TContext ctx)
            {
                this.owner.AfterChildrenInTablespace(node, ctx);
            }
            
            protected override void EnterNode(Db2InTablespace node, TContext ctx)
            {
                this.owner.EnterNodeInTablespace(node, ctx);
            }
            
            protected override void ExitNode(Db2InTablespace node, TContext ctx)
            {
                this.owner.ExitNodeInTablespace(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards Db2Minpctused hooks to the Minpctused-suffixed owner methods with the arguments
        /// unchanged and no return value to pass back.
        /// </summary>
        private class MinpctusedDelegate : AstDelegate<Db2Minpctused, TContext>
        {
            
            private readonly Db2DelegateProvider<TContext> owner;
            
            public MinpctusedDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(Db2Minpctused node, TContext ctx)
            {
                this.owner.VisitMinpctused(node, ctx);
            }
            
            protected override void BeforeChildren(Db2Minpctused node, TContext ctx)
            {
                this.owner.BeforeChildrenMinpctused(node, ctx);
            }
            
            protected override void AfterChildren(Db2Minpctused node, TContext ctx)
            {
                this.owner.AfterChildrenMinpctused(node, ctx);
            }
            
            protected override void EnterNode(Db2Minpctused node, TContext ctx)
            {
                this.owner.EnterNodeMinpctused(node, ctx);
            }
            
            protected override void ExitNode(Db2Minpctused node, TContext ctx)
            {
                this.owner.ExitNodeMinpctused(node, ctx);
            }
        }
        
        /// <summary>
        /// Delegate for Db2NoneIndexOption. The owner methods keep the word order of the type name,
        /// for example VisitNoneIndexOption.
        /// </summary>
        private class NoneIndexOptionDelegate : AstDelegate<Db2NoneIndexOption, TContext>
        {
            
            private readonly Db2DelegateProvider<TContext> owner;
            
            public NoneIndexOptionDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(Db2NoneIndexOption node, TContext ctx)
            {
                this.owner.VisitNoneIndexOption(node, ctx);
            }
            
            protected override void BeforeChildren(Db2NoneIndexOption node, TContext ctx)
            {
                this.owner.BeforeChildrenNoneIndexOption(node, ctx);
            }
            
            protected override void AfterChildren(Db2NoneIndexOption node, TContext ctx)
            {
                this.owner.AfterChildrenNoneIndexOption(node, ctx);
            }
            
            protected override void EnterNode(Db2NoneIndexOption node, TContext ctx)
            {
                this.owner.EnterNodeNoneIndexOption(node, ctx);
            }
            
            protected override void ExitNode(Db2NoneIndexOption node, TContext ctx)
            {
                this.owner.ExitNodeNoneIndexOption(node, ctx);
            }
        }
        
        /// <summary>
        /// Forwards Db2NullKeys hooks. Nothing in the delegate inspects the node, so every
        /// Db2NullKeys instance, whatever its contents, goes to the same five owner methods.
        /// </summary>
        private class NullKeysDelegate : AstDelegate<Db2NullKeys, TContext>
        {
            
            private readonly Db2DelegateProvider<TContext> owner;
            
            public NullKeysDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(Db2NullKeys node, TContext ctx)
            {
                this.owner.VisitNullKeys(node, ctx);
            }
            
            protected override void BeforeChildren(Db2NullKeys node, TContext ctx)
            {
                this.owner.BeforeChildrenNullKeys(node, ctx);
            }
            
            protected override void AfterChildren(Db2NullKeys node, TContext ctx)
            {
                this.owner.AfterChildrenNullKeys(node, ctx);
            }
            
            protected override void EnterNode(Db2NullKeys node, TContext ctx)
            {
                this.owner.EnterNodeNullKeys(node, ctx);
            }
            
            protected override void ExitNode(Db2NullKeys node, TContext ctx)
            {
                this.owner.ExitNodeNullKeys(node, ctx);
            }
        }
        
        /// <summary>
        /// Last delegate in this body, for Db2Padded. It forwards to VisitPadded,
        /// BeforeChildrenPadded, AfterChildrenPadded, EnterNodePadded and ExitNodePadded, with ctx
        /// passed through as received.
        /// </summary>
        private class PaddedDelegate : AstDelegate<Db2Padded, TContext>
        {
            
            private readonly Db2DelegateProvider<TContext> owner;
            
            public PaddedDelegate(Db2DelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : 
                    base(request)
            {
                this.owner = owner;
            }
            
            protected override void Visit(Db2Padded node, TContext ctx)
            {
                this.owner.VisitPadded(node, ctx);
            }
            
            protected override void BeforeChildren(Db2Padded node, TContext ctx)
            {
                this.owner.BeforeChildrenPadded(node, ctx);
            }
            
            protected override void AfterChildren(Db2Padded node, TContext ctx)
            {
                this.owner.AfterChildrenPadded(node, ctx);
            }
            
            protected override void EnterNode(Db2Padded node, TContext ctx)
            {
                this.owner.EnterNodePadded(node, ctx);
            }
            
            protected override void ExitNode(Db2Padded node, TContext ctx)
            {
                // The final forward keeps the one-call shape. Any cleanup the owner needs when
                // leaving a Db2Padded node must happen inside ExitNodePadded, because the delegate
                // does nothing after this line.
                this.owner.ExitNodePadded(node, ctx);
            }
        }
    }
}
