/*
 * Routes visitor callbacks for the grant, grouping, hierarchical-query, IF/ELSE and INSERT nodes
 * of the SQL syntax tree to per-node-type methods on the enclosing SqlDelegateProvider. Each
 * nested class is bound to one node type through AstDelegate<TNode, TContext> and calls methods on
 * the provider. Its overrides pass the node and the caller's context straight to the provider's
 * method for the same hook, such as Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode.
 * The overrides here read no state besides that provider reference. Any data gathered during a
 * walk therefore lives in TContext or in the provider, and hooks reach the provider in the order
 * the base class invokes them.
 */
#nullable enable
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext>
    {
        partial class GrantedNamesDelegate : AstDelegate<SqlGrantedNames, TContext>
        {
            /// <summary>
            /// Hands the granted-names node and context to the provider unchanged. The override
            /// does not call the base version, so the provider's AfterChildrenGrantedNames is the
            /// whole response to this hook for SqlGrantedNames nodes.
            /// </summary>
            protected override void AfterChildren(SqlGrantedNames node, TContext ctx)
            {
                owner.AfterChildrenGrantedNames(node, ctx);
            }
            /// <summary>
            /// EnterNode forwards the same way. If TContext is a reference type, changes the
            /// provider makes to ctx are seen by every later hook that receives the same object. A
            /// struct context is copied on each call, so changes made inside the provider do not
            /// flow back out.
            /// </summary>
            protected override void EnterNode(SqlGrantedNames node, TContext ctx)
            {
                owner.EnterNodeGrantedNames(node, ctx);
            }
            /// <summary>
            /// ExitNode returns void like the other hooks, so a result from the provider can only
            /// travel through ctx or through the provider's own fields.
            /// </summary>
            protected override void ExitNode(SqlGrantedNames node, TContext ctx)
            {
                owner.ExitNodeGrantedNames(node, ctx);
            }

        }
        /// <summary>
        /// Adapter for SqlGrantedPrivilege nodes. It is declared without an access modifier inside
        /// the provider, so it is private and only the provider's own code can create it.
        /// </summary>
        class GrantedPrivilegeDelegate : AstDelegate<SqlGrantedPrivilege, TContext>
        {
            /// <summary>
            /// Assigned once in the constructor and readonly afterwards, so every hook of one
            /// instance reaches the same provider for the instance's lifetime.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes to the AstDelegate base constructor before the body stores owner.
            /// Owner is not checked here, so a null provider only shows up as a
            /// NullReferenceException on the first forwarded hook.
            /// </summary>
            public GrantedPrivilegeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit forwards to VisitGrantedPrivilege with no filtering of its own. Whether and
            /// when it runs is decided by whatever calls the base hook, not by this class.
            /// </summary>
            protected override void Visit(SqlGrantedPrivilege node, TContext ctx)
            {
                owner.VisitGrantedPrivilege(node, ctx);
            }
            protected override void BeforeChildren(SqlGrantedPrivilege node, TContext ctx)
            {
                owner.BeforeChildrenGrantedPrivilege(node, ctx);
            }
            protected override void AfterChildren(SqlGrantedPrivilege node, TContext ctx)
            {
                owner.AfterChildrenGrantedPrivilege(node, ctx);
            }
            protected override void EnterNode(SqlGrantedPrivilege node, TContext ctx)
            {
                owner.EnterNodeGrantedPrivilege(node, ctx);
            }
            protected override void ExitNode(SqlGrantedPrivilege node, TContext ctx)
            {
                owner.ExitNodeGrantedPrivilege(node, ctx);
            }

        }
        /// <summary>
        /// Forwards hooks for SqlGrantGrant nodes. Each provider method name is the hook name
        /// followed by the node type's name without its Sql prefix, and a new node type added here
        /// must follow that pattern to match the provider.
        /// </summary>
        class GrantGrantDelegate : AstDelegate<SqlGrantGrant, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Same construction as the other delegates: base(request) first, then the provider
            /// reference. A nested type may call its enclosing type's members, including non-public
            /// ones, so the provider's hook methods need no wider visibility for these calls.
            /// </summary>
            public GrantGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlGrantGrant node, TContext ctx)
            {
                owner.VisitGrantGrant(node, ctx);
            }
            /// <summary>
            /// BeforeChildren and AfterChildren forward the same node object. State the provider
            /// sets up in BeforeChildrenGrantGrant can therefore be matched against the identical
            /// instance in AfterChildrenGrantGrant.
            /// </summary>
            protected override void BeforeChildren(SqlGrantGrant node, TContext ctx)
            {
                owner.BeforeChildrenGrantGrant(node, ctx);
            }
            protected override void AfterChildren(SqlGrantGrant node, TContext ctx)
            {
                owner.AfterChildrenGrantGrant(node, ctx);
            }
            protected override void EnterNode(SqlGrantGrant node, TContext ctx)
            {
                owner.EnterNodeGrantGrant(node, ctx);
            }
            protected override void ExitNode(SqlGrantGrant node, TContext ctx)
            {
                owner.ExitNodeGrantGrant(node, ctx);
            }

        }
        /// <summary>
        /// Mapping for SqlIndexGrant. The delegate reuses the provider's own TContext, so the
        /// compiler guarantees that the context type these hooks receive matches what the
        /// provider's methods take.
        /// </summary>
        class IndexGrantDelegate : AstDelegate<SqlIndexGrant, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            public IndexGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Passes the node through untouched. The override adds no type check or cast, because
            /// AstDelegate's generic parameter already fixes the node type to SqlIndexGrant.
            /// </summary>
            protected override void Visit(SqlIndexGrant node, TContext ctx)
            {
                owner.VisitIndexGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlIndexGrant node, TContext ctx)
            {
                owner.BeforeChildrenIndexGrant(node, ctx);
            }
            protected override void AfterChildren(SqlIndexGrant node, TContext ctx)
            {
                owner.AfterChildrenIndexGrant(node, ctx);
            }
            protected override void EnterNode(SqlIndexGrant node, TContext ctx)
            {
                owner.EnterNodeIndexGrant(node, ctx);
            }
            /// <summary>
            /// Each hook here is a one-line pass-through. A breakpoint in the provider's
            /// ExitNodeIndexGrant sees exactly the node and ctx that arrived at this method.
            /// </summary>
            protected override void ExitNode(SqlIndexGrant node, TContext ctx)
            {
                owner.ExitNodeIndexGrant(node, ctx);
            }

        }
        /// <summary>
        /// Adapter for SqlInsertGrant nodes, built like its neighbours: one readonly provider
        /// reference plus five overrides that each call one provider method.
        /// </summary>
        class InsertGrantDelegate : AstDelegate<SqlInsertGrant, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// The request is not stored by this class. It is handed only to the base constructor,
            /// so anything it controls is handled inside AstDelegate.
            /// </summary>
            public InsertGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlInsertGrant node, TContext ctx)
            {
                owner.VisitInsertGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlInsertGrant node, TContext ctx)
            {
                owner.BeforeChildrenInsertGrant(node, ctx);
            }
            protected override void AfterChildren(SqlInsertGrant node, TContext ctx)
            {
                owner.AfterChildrenInsertGrant(node, ctx);
            }
            /// <summary>
            /// EnterNode and ExitNode forward to separate provider methods. Work started in
            /// EnterNodeInsertGrant and finished in ExitNodeInsertGrant has to keep its interim
            /// state in ctx or in the provider, because this delegate holds none.
            /// </summary>
            protected override void EnterNode(SqlInsertGrant node, TContext ctx)
            {
                owner.EnterNodeInsertGrant(node, ctx);
            }
            protected override void ExitNode(SqlInsertGrant node, TContext ctx)
            {
                owner.ExitNodeInsertGrant(node, ctx);
            }

        }
        /// <summary>
        /// Forwards SqlTruncateGrant hooks. Renaming a provider method such as VisitTruncateGrant
        /// means editing the matching call below, because the link between the two is only this
        /// direct call.
        /// </summary>
        class TruncateGrantDelegate : AstDelegate<SqlTruncateGrant, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            public TruncateGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit is the only place VisitTruncateGrant is reached from in this class. The node
            /// and context go through without copying or wrapping.
            /// </summary>
            protected override void Visit(SqlTruncateGrant node, TContext ctx)
            {
                owner.VisitTruncateGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlTruncateGrant node, TContext ctx)
            {
                owner.BeforeChildrenTruncateGrant(node, ctx);
            }
            protected override void AfterChildren(SqlTruncateGrant node, TContext ctx)
            {
                owner.AfterChildrenTruncateGrant(node, ctx);
            }
            protected override void EnterNode(SqlTruncateGrant node, TContext ctx)
            {
                owner.EnterNodeTruncateGrant(node, ctx);
            }
            /// <summary>
            /// ExitNode closes the hook set for this node type. Exceptions thrown by the provider
            /// method propagate out of this override unchanged, because nothing here catches them.
            /// </summary>
            protected override void ExitNode(SqlTruncateGrant node, TContext ctx)
            {
                owner.ExitNodeTruncateGrant(node, ctx);
            }

        }
        /// <summary>
        /// Adapter for SqlProcedureGrant. One instance serves any number of nodes of this type,
        /// because the node and context arrive as arguments on each call rather than being held by
        /// the delegate.
        /// </summary>
        class ProcedureGrantDelegate : AstDelegate<SqlProcedureGrant, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Keeps only the provider and lets the base class keep the request, so two delegates
            /// built with the same provider share that provider's state.
            /// </summary>
            public ProcedureGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlProcedureGrant node, TContext ctx)
            {
                owner.VisitProcedureGrant(node, ctx);
            }
            /// <summary>
            /// BeforeChildrenProcedureGrant receives the procedure-grant node before
            /// AfterChildrenProcedureGrant does only if the base class calls the hooks in that
            /// order. This class imposes no ordering of its own.
            /// </summary>
            protected override void BeforeChildren(SqlProcedureGrant node, TContext ctx)
            {
                owner.BeforeChildrenProcedureGrant(node, ctx);
            }
            protected override void AfterChildren(SqlProcedureGrant node, TContext ctx)
            {
                owner.AfterChildrenProcedureGrant(node, ctx);
            }
            protected override void EnterNode(SqlProcedureGrant node, TContext ctx)
            {
                owner.EnterNodeProcedureGrant(node, ctx);
            }
            protected override void ExitNode(SqlProcedureGrant node, TContext ctx)
            {
                owner.ExitNodeProcedureGrant(node, ctx);
            }

        }
        /// <summary>
        /// Forwards SqlReferencesGrant hooks to the provider, following the same five-hook layout
        /// as the other grant delegates in this file.
        /// </summary>
        class ReferencesGrantDelegate : AstDelegate<SqlReferencesGrant, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            public ReferencesGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit hands over node and ctx as given. No null check is made on the node, so
            /// whatever the caller passes reaches VisitReferencesGrant as is.
            /// </summary>
            protected override void Visit(SqlReferencesGrant node, TContext ctx)
            {
                owner.VisitReferencesGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlReferencesGrant node, TContext ctx)
            {
                owner.BeforeChildrenReferencesGrant(node, ctx);
            }
            protected override void AfterChildren(SqlReferencesGrant node, TContext ctx)
            {
                owner.AfterChildrenReferencesGrant(node, ctx);
            }
            /// <summary>
            /// EnterNodeReferencesGrant runs with the same ctx that the other hooks of this walk
            /// receive, which lets the provider carry information between them.
            /// </summary>
            protected override void EnterNode(SqlReferencesGrant node, TContext ctx)
            {
                owner.EnterNodeReferencesGrant(node, ctx);
            }
            protected override void ExitNode(SqlReferencesGrant node, TContext ctx)
            {
                owner.ExitNodeReferencesGrant(node, ctx);
            }

        }
        /// <summary>
        /// Adapter for SqlSelectGrant nodes. Because the owner field is readonly, the provider a
        /// delegate reports to cannot be swapped after construction, so a different provider
        /// requires a new delegate.
        /// </summary>
        class SelectGrantDelegate : AstDelegate<SqlSelectGrant, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            public SelectGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitSelectGrant is called with the concrete SqlSelectGrant type, so the provider
            /// method can use that type's members without casting.
            /// </summary>
            protected override void Visit(SqlSelectGrant node, TContext ctx)
            {
                owner.VisitSelectGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlSelectGrant node, TContext ctx)
            {
                owner.BeforeChildrenSelectGrant(node, ctx);
            }
            protected override void AfterChildren(SqlSelectGrant node, TContext ctx)
            {
                owner.AfterChildrenSelectGrant(node, ctx);
            }
            protected override void EnterNode(SqlSelectGrant node, TContext ctx)
            {
                owner.EnterNodeSelectGrant(node, ctx);
            }
            /// <summary>
            /// ExitNodeSelectGrant is the last forwarding call here. The method returns nothing and
            /// swallows nothing, so the provider's outcome is visible only through side effects.
            /// </summary>
            protected override void ExitNode(SqlSelectGrant node, TContext ctx)
            {
                owner.ExitNodeSelectGrant(node, ctx);
            }

        }
        /// <summary>
        /// Forwards SqlTableGrant hooks. The class has no logic of its own, so a change in how
        /// table grants are handled belongs in the provider's TableGrant methods, not here.
        /// </summary>
        class TableGrantDelegate : AstDelegate<SqlTableGrant, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// The constructor signature matches the other delegates here, which lets the provider
            /// build each of them the same way from a provider reference and a request.
            /// </summary>
            public TableGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlTableGrant node, TContext ctx)
            {
                owner.VisitTableGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlTableGrant node, TContext ctx)
            {
                owner.BeforeChildrenTableGrant(node, ctx);
            }
            /// <summary>
            /// AfterChildrenTableGrant is reached only through this override. Because
            /// base.AfterChildren is not called, any default behaviour of the base hook is replaced
            /// for table grants.
            /// </summary>
            protected override void AfterChildren(SqlTableGrant node, TContext ctx)
            {
                owner.AfterChildrenTableGrant(node, ctx);
            }
            protected override void EnterNode(SqlTableGrant node, TContext ctx)
            {
                owner.EnterNodeTableGrant(node, ctx);
            }
            protected override void ExitNode(SqlTableGrant node, TContext ctx)
            {
                owner.ExitNodeTableGrant(node, ctx);
            }

        }
        /// <summary>
        /// Adapter for SqlTriggerGrant nodes, one of the grant variants whose hooks each map to a
        /// single provider method with the node type's name appended.
        /// </summary>
        class TriggerGrantDelegate : AstDelegate<SqlTriggerGrant, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            public TriggerGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// The node argument is typed as SqlTriggerGrant by the generic base, so
            /// VisitTriggerGrant never receives another grant kind through this delegate.
            /// </summary>
            protected override void Visit(SqlTriggerGrant node, TContext ctx)
            {
                owner.VisitTriggerGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlTriggerGrant node, TContext ctx)
            {
                owner.BeforeChildrenTriggerGrant(node, ctx);
            }
            protected override void AfterChildren(SqlTriggerGrant node, TContext ctx)
            {
                owner.AfterChildrenTriggerGrant(node, ctx);
            }
            protected override void EnterNode(SqlTriggerGrant node, TContext ctx)
            {
                owner.EnterNodeTriggerGrant(node, ctx);
            }
            /// <summary>
            /// ExitNodeTriggerGrant gets the same context object as EnterNodeTriggerGrant did for
            /// this node, provided the caller passes the same ctx to both hooks.
            /// </summary>
            protected override void ExitNode(SqlTriggerGrant node, TContext ctx)
            {
                owner.ExitNodeTriggerGrant(node, ctx);
            }

        }
        /// <summary>
        /// Forwards SqlUpdateGrant hooks to the provider and keeps nothing besides the provider
        /// reference.
        /// </summary>
        class UpdateGrantDelegate : AstDelegate<SqlUpdateGrant, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// The owner is stored after the base constructor has run. No hook can fire before
            /// construction ends, so the field is always set when a forwarding call reads it.
            /// </summary>
            public UpdateGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlUpdateGrant node, TContext ctx)
            {
                owner.VisitUpdateGrant(node, ctx);
            }
            /// <summary>
            /// BeforeChildrenUpdateGrant gets the node unchanged, so any preparation it does for
            /// the node's children must be recorded in ctx or in the provider.
            /// </summary>
            protected override void BeforeChildren(SqlUpdateGrant node, TContext ctx)
            {
                owner.BeforeChildrenUpdateGrant(node, ctx);
            }
            protected override void AfterChildren(SqlUpdateGrant node, TContext ctx)
            {
                owner.AfterChildrenUpdateGrant(node, ctx);
            }
            protected override void EnterNode(SqlUpdateGrant node, TContext ctx)
            {
                owner.EnterNodeUpdateGrant(node, ctx);
            }
            protected override void ExitNode(SqlUpdateGrant node, TContext ctx)
            {
                owner.ExitNodeUpdateGrant(node, ctx);
            }

        }
        /// <summary>
        /// Adapter for SqlUserGrant nodes, laid out like the other grant delegates: a readonly
        /// provider field, a constructor, and one override per hook.
        /// </summary>
        class UserGrantDelegate : AstDelegate<SqlUserGrant, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            public UserGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitUserGrant receives the node and the context in the same argument order as every
            /// other provider call here, node first and context second.
            /// </summary>
            protected override void Visit(SqlUserGrant node, TContext ctx)
            {
                owner.VisitUserGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlUserGrant node, TContext ctx)
            {
                owner.BeforeChildrenUserGrant(node, ctx);
            }
            protected override void AfterChildren(SqlUserGrant node, TContext ctx)
            {
                owner.AfterChildrenUserGrant(node, ctx);
            }
            protected override void EnterNode(SqlUserGrant node, TContext ctx)
            {
                owner.EnterNodeUserGrant(node, ctx);
            }
            /// <summary>
            /// Like the rest, this override only forwards. Exceptions raised by ExitNodeUserGrant
            /// surface to whatever code invoked the hook.
            /// </summary>
            protected override void ExitNode(SqlUserGrant node, TContext ctx)
            {
                owner.ExitNodeUserGrant(node, ctx);
            }

        }
        /// <summary>
        /// Forwards SqlViewGrant hooks, the last grant-related delegate before the grouping-related
        /// ones.
        /// </summary>
        class ViewGrantDelegate : AstDelegate<SqlViewGrant, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            public ViewGrantDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitViewGrant is called directly, with no conditions, so skipping view grants has
            /// to be decided in the provider or by the caller of the hook.
            /// </summary>
            protected override void Visit(SqlViewGrant node, TContext ctx)
            {
                owner.VisitViewGrant(node, ctx);
            }
            protected override void BeforeChildren(SqlViewGrant node, TContext ctx)
            {
                owner.BeforeChildrenViewGrant(node, ctx);
            }
            protected override void AfterChildren(SqlViewGrant node, TContext ctx)
            {
                owner.AfterChildrenViewGrant(node, ctx);
            }
            /// <summary>
            /// EnterNodeViewGrant and ExitNodeViewGrant are separate provider methods, so they can
            /// be overridden independently in a provider subclass if those methods are virtual.
            /// </summary>
            protected override void EnterNode(SqlViewGrant node, TContext ctx)
            {
                owner.EnterNodeViewGrant(node, ctx);
            }
            protected override void ExitNode(SqlViewGrant node, TContext ctx)
            {
                owner.ExitNodeViewGrant(node, ctx);
            }

        }
        /// <summary>
        /// Adapter for SqlEmptyGroupingSet. The node type may carry no children, yet all five hooks
        /// are still forwarded, and the provider decides what each does.
        /// </summary>
        class EmptyGroupingSetDelegate : AstDelegate<SqlEmptyGroupingSet, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            public EmptyGroupingSetDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitEmptyGroupingSet gets the node as is. Whether the grouping set is empty is a
            /// property of the node type, not something checked here.
            /// </summary>
            protected override void Visit(SqlEmptyGroupingSet node, TContext ctx)
            {
                owner.VisitEmptyGroupingSet(node, ctx);
            }
            protected override void BeforeChildren(SqlEmptyGroupingSet node, TContext ctx)
            {
                owner.BeforeChildrenEmptyGroupingSet(node, ctx);
            }
            /// <summary>
            /// AfterChildrenEmptyGroupingSet is forwarded even when there are no children to walk,
            /// if the base class calls this hook in that case.
            /// </summary>
            protected override void AfterChildren(SqlEmptyGroupingSet node, TContext ctx)
            {
                owner.AfterChildrenEmptyGroupingSet(node, ctx);
            }
            protected override void EnterNode(SqlEmptyGroupingSet node, TContext ctx)
            {
                owner.EnterNodeEmptyGroupingSet(node, ctx);
            }
            protected override void ExitNode(SqlEmptyGroupingSet node, TContext ctx)
            {
                owner.ExitNodeEmptyGroupingSet(node, ctx);
            }

        }
        /// <summary>
        /// Forwards SqlGroupingExpr hooks to the provider, giving grouping expressions the same
        /// five entry points as the other node types.
        /// </summary>
        class GroupingExprDelegate : AstDelegate<SqlGroupingExpr, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Construction stores the same provider used by the other grouping delegates. Any
            /// grouping state collected by the provider is therefore shared across them through
            /// that one object.
            /// </summary>
            public GroupingExprDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlGroupingExpr node, TContext ctx)
            {
                owner.VisitGroupingExpr(node, ctx);
            }
            protected override void BeforeChildren(SqlGroupingExpr node, TContext ctx)
            {
                owner.BeforeChildrenGroupingExpr(node, ctx);
            }
            /// <summary>
            /// AfterChildrenGroupingExpr is where a provider can see a grouping expression once its
            /// sub-nodes have been handled, assuming the base class calls this hook after the
            /// children.
            /// </summary>
            protected override void AfterChildren(SqlGroupingExpr node, TContext ctx)
            {
                owner.AfterChildrenGroupingExpr(node, ctx);
            }
            protected override void EnterNode(SqlGroupingExpr node, TContext ctx)
            {
                owner.EnterNodeGroupingExpr(node, ctx);
            }
            protected override void ExitNode(SqlGroupingExpr node, TContext ctx)
            {
                owner.ExitNodeGroupingExpr(node, ctx);
            }

        }
        /// <summary>
        /// Adapter for SqlGroupingSets, the container-level grouping node, forwarding each hook to
        /// the provider method whose name ends in GroupingSets.
        /// </summary>
        class GroupingSetsDelegate : AstDelegate<SqlGroupingSets, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            public GroupingSetsDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            protected override void Visit(SqlGroupingSets node, TContext ctx)
            {
                owner.VisitGroupingSets(node, ctx);
            }
            /// <summary>
            /// BeforeChildrenGroupingSets and the matching AfterChildren call bracket the walk of
            /// the contained sets, provided the base class orders the hooks that way. This class
            /// adds no bracketing of its own.
            /// </summary>
            protected override void BeforeChildren(SqlGroupingSets node, TContext ctx)
            {
                owner.BeforeChildrenGroupingSets(node, ctx);
            }
            protected override void AfterChildren(SqlGroupingSets node, TContext ctx)
            {
                owner.AfterChildrenGroupingSets(node, ctx);
            }
            protected override void EnterNode(SqlGroupingSets node, TContext ctx)
            {
                owner.EnterNodeGroupingSets(node, ctx);
            }
            protected override void ExitNode(SqlGroupingSets node, TContext ctx)
            {
                // ExitNodeGroupingSets receives the same node object as EnterNodeGroupingSets, so
                // the provider can use reference identity to pair the two calls.
                owner.ExitNodeGroupingSets(node, ctx);
            }

        }
        /// <summary>
        /// Forwards SqlConnectBy hooks. Together with the start-with and hierarchical-query-clause
        /// delegates, it gives each part of a hierarchical query its own provider methods.
        /// </summary>
        class ConnectByDelegate : AstDelegate<SqlConnectBy, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            public ConnectByDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitConnectBy gets the node and ctx unchanged. No state is kept between calls, so
            /// two connect-by nodes in one tree are handled independently unless the provider links
            /// them.
            /// </summary>
            protected override void Visit(SqlConnectBy node, TContext ctx)
            {
                owner.VisitConnectBy(node, ctx);
            }
            protected override void BeforeChildren(SqlConnectBy node, TContext ctx)
            {
                owner.BeforeChildrenConnectBy(node, ctx);
            }
            /// <summary>
            /// AfterChildrenConnectBy has no return value, so results collected while the children
            /// were walked must be left in ctx or on the provider.
            /// </summary>
            protected override void AfterChildren(SqlConnectBy node, TContext ctx)
            {
                owner.AfterChildrenConnectBy(node, ctx);
            }
            protected override void EnterNode(SqlConnectBy node, TContext ctx)
            {
                owner.EnterNodeConnectBy(node, ctx);
            }
            protected override void ExitNode(SqlConnectBy node, TContext ctx)
            {
                owner.ExitNodeConnectBy(node, ctx);
            }

        }
        /// <summary>
        /// Adapter for SqlHierarchicalQueryClause. This is the enclosing clause node, while its
        /// connect-by and start-with parts are routed by their own delegates.
        /// </summary>
        class HierarchicalQueryClauseDelegate : AstDelegate<SqlHierarchicalQueryClause, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            public HierarchicalQueryClauseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitHierarchicalQueryClause is called with the clause node only. The provider
            /// reaches its parts through the node or through the later hooks on its children.
            /// </summary>
            protected override void Visit(SqlHierarchicalQueryClause node, TContext ctx)
            {
                owner.VisitHierarchicalQueryClause(node, ctx);
            }
            protected override void BeforeChildren(SqlHierarchicalQueryClause node, TContext ctx)
            {
                owner.BeforeChildrenHierarchicalQueryClause(node, ctx);
            }
            protected override void AfterChildren(SqlHierarchicalQueryClause node, TContext ctx)
            {
                owner.AfterChildrenHierarchicalQueryClause(node, ctx);
            }
            /// <summary>
            /// EnterNodeHierarchicalQueryClause can set up context that the ConnectBy and StartWith
            /// hooks later read, because all of them receive the same ctx from the walk.
            /// </summary>
            protected override void EnterNode(SqlHierarchicalQueryClause node, TContext ctx)
            {
                owner.EnterNodeHierarchicalQueryClause(node, ctx);
            }
            protected override void ExitNode(SqlHierarchicalQueryClause node, TContext ctx)
            {
                owner.ExitNodeHierarchicalQueryClause(node, ctx);
            }

        }
        /// <summary>
        /// Forwards SqlStartWith hooks to the provider, following the same pattern as
        /// ConnectByDelegate.
        /// </summary>
        class StartWithDelegate : AstDelegate<SqlStartWith, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            public StartWithDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitStartWith receives the node directly. No check is made against the enclosing
            /// clause, so a start-with node reaches the provider wherever it appears.
            /// </summary>
            protected override void Visit(SqlStartWith node, TContext ctx)
            {
                owner.VisitStartWith(node, ctx);
            }
            protected override void BeforeChildren(SqlStartWith node, TContext ctx)
            {
                owner.BeforeChildrenStartWith(node, ctx);
            }
            protected override void AfterChildren(SqlStartWith node, TContext ctx)
            {
                owner.AfterChildrenStartWith(node, ctx);
            }
            protected override void EnterNode(SqlStartWith node, TContext ctx)
            {
                owner.EnterNodeStartWith(node, ctx);
            }
            /// <summary>
            /// ExitNodeStartWith ends this node's hook set. Nothing is cleaned up here, so any
            /// per-node state the provider created must be released by the provider.
            /// </summary>
            protected override void ExitNode(SqlStartWith node, TContext ctx)
            {
                owner.ExitNodeStartWith(node, ctx);
            }

        }
        /// <summary>
        /// Adapter for SqlBaseIf. Because AstDelegate is bound to exactly SqlBaseIf, how other IF
        /// node types reach these hooks depends on the base class's dispatch, which this class does
        /// not touch.
        /// </summary>
        class BaseIfDelegate : AstDelegate<SqlBaseIf, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            public BaseIfDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitBaseIf forwards the node unchanged. Any distinction between IF forms has to be
            /// made in the provider, because this override does not look at the node.
            /// </summary>
            protected override void Visit(SqlBaseIf node, TContext ctx)
            {
                owner.VisitBaseIf(node, ctx);
            }
            protected override void BeforeChildren(SqlBaseIf node, TContext ctx)
            {
                owner.BeforeChildrenBaseIf(node, ctx);
            }
            protected override void AfterChildren(SqlBaseIf node, TContext ctx)
            {
                owner.AfterChildrenBaseIf(node, ctx);
            }
            protected override void EnterNode(SqlBaseIf node, TContext ctx)
            {
                owner.EnterNodeBaseIf(node, ctx);
            }
            /// <summary>
            /// ExitNodeBaseIf is forwarded like the other hooks, with the same node and ctx.
            /// </summary>
            protected override void ExitNode(SqlBaseIf node, TContext ctx)
            {
                owner.ExitNodeBaseIf(node, ctx);
            }

        }
        /// <summary>
        /// Forwards SqlElse hooks, giving ELSE branches their own provider methods apart from the
        /// IF and ELSE IF nodes.
        /// </summary>
        class ElseDelegate : AstDelegate<SqlElse, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            public ElseDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitElse gets the else node without any link to its IF statement. A provider that
            /// needs the enclosing statement must have recorded it in ctx in an earlier hook.
            /// </summary>
            protected override void Visit(SqlElse node, TContext ctx)
            {
                owner.VisitElse(node, ctx);
            }
            protected override void BeforeChildren(SqlElse node, TContext ctx)
            {
                owner.BeforeChildrenElse(node, ctx);
            }
            /// <summary>
            /// AfterChildrenElse runs with whatever ctx the walk carries, so changes made while the
            /// branch body was walked are visible to it when TContext is a reference type.
            /// </summary>
            protected override void AfterChildren(SqlElse node, TContext ctx)
            {
                owner.AfterChildrenElse(node, ctx);
            }
            protected override void EnterNode(SqlElse node, TContext ctx)
            {
                owner.EnterNodeElse(node, ctx);
            }
            protected override void ExitNode(SqlElse node, TContext ctx)
            {
                owner.ExitNodeElse(node, ctx);
            }

        }
        /// <summary>
        /// Adapter for SqlElseIf nodes, separate from the two start-definition node types that
        /// follow.
        /// </summary>
        class ElseIfDelegate : AstDelegate<SqlElseIf, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            public ElseIfDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitElseIf receives only the else-if node. Its condition and body reach the
            /// provider through the hooks of the child nodes, if the tree holds them as children.
            /// </summary>
            protected override void Visit(SqlElseIf node, TContext ctx)
            {
                owner.VisitElseIf(node, ctx);
            }
            protected override void BeforeChildren(SqlElseIf node, TContext ctx)
            {
                owner.BeforeChildrenElseIf(node, ctx);
            }
            protected override void AfterChildren(SqlElseIf node, TContext ctx)
            {
                owner.AfterChildrenElseIf(node, ctx);
            }
            /// <summary>
            /// EnterNodeElseIf and ExitNodeElseIf can bracket per-branch state in ctx, because both
            /// receive the same ctx from the walk.
            /// </summary>
            protected override void EnterNode(SqlElseIf node, TContext ctx)
            {
                owner.EnterNodeElseIf(node, ctx);
            }
            protected override void ExitNode(SqlElseIf node, TContext ctx)
            {
                owner.ExitNodeElseIf(node, ctx);
            }

        }
        /// <summary>
        /// Forwards SqlElseIfStartDefinition hooks. It is a distinct node type from
        /// SqlElsIfStartDefinition below and routes to a distinct set of provider methods.
        /// </summary>
        class ElseIfStartDefinitionDelegate : AstDelegate<SqlElseIfStartDefinition, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            public ElseIfStartDefinitionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitElseIfStartDefinition gets the node as is. The provider method names must match
            /// this spelling exactly, including the Else form.
            /// </summary>
            protected override void Visit(SqlElseIfStartDefinition node, TContext ctx)
            {
                owner.VisitElseIfStartDefinition(node, ctx);
            }
            protected override void BeforeChildren(SqlElseIfStartDefinition node, TContext ctx)
            {
                owner.BeforeChildrenElseIfStartDefinition(node, ctx);
            }
            protected override void AfterChildren(SqlElseIfStartDefinition node, TContext ctx)
            {
                owner.AfterChildrenElseIfStartDefinition(node, ctx);
            }
            protected override void EnterNode(SqlElseIfStartDefinition node, TContext ctx)
            {
                owner.EnterNodeElseIfStartDefinition(node, ctx);
            }
            /// <summary>
            /// ExitNodeElseIfStartDefinition closes the hook set for this node type, with no extra
            /// handling here.
            /// </summary>
            protected override void ExitNode(SqlElseIfStartDefinition node, TContext ctx)
            {
                owner.ExitNodeElseIfStartDefinition(node, ctx);
            }
        }
        /// <summary>
        /// Adapter for SqlElsIfStartDefinition, spelled Els rather than Else. It routes to provider
        /// methods with the same Els spelling, kept apart from the ElseIf ones above.
        /// </summary>
        class ElsIfStartDefinitionDelegate : AstDelegate<SqlElsIfStartDefinition, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            public ElsIfStartDefinitionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitElsIfStartDefinition receives nodes of this type only. Handling shared with the
            /// ElseIf variant has to be arranged inside the provider.
            /// </summary>
            protected override void Visit(SqlElsIfStartDefinition node, TContext ctx)
            {
                owner.VisitElsIfStartDefinition(node, ctx);
            }
            protected override void BeforeChildren(SqlElsIfStartDefinition node, TContext ctx)
            {
                owner.BeforeChildrenElsIfStartDefinition(node, ctx);
            }
            protected override void AfterChildren(SqlElsIfStartDefinition node, TContext ctx)
            {
                owner.AfterChildrenElsIfStartDefinition(node, ctx);
            }
            protected override void EnterNode(SqlElsIfStartDefinition node, TContext ctx)
            {
                owner.EnterNodeElsIfStartDefinition(node, ctx);
            }
            /// <summary>
            /// ExitNodeElsIfStartDefinition receives the same arguments as the other hooks. Nothing
            /// is returned or recorded here.
            /// </summary>
            protected override void ExitNode(SqlElsIfStartDefinition node, TContext ctx)
            {
                owner.ExitNodeElsIfStartDefinition(node, ctx);
            }

        }
        /// <summary>
        /// Forwards SqlIfStatement hooks, the statement-level node under which the IF, ELSE IF and
        /// ELSE pieces above would appear if the tree nests them that way.
        /// </summary>
        class IfStatementDelegate : AstDelegate<SqlIfStatement, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            public IfStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitIfStatement gets the whole statement node, so the provider can inspect all its
            /// branches at once here or wait for their individual hooks.
            /// </summary>
            protected override void Visit(SqlIfStatement node, TContext ctx)
            {
                owner.VisitIfStatement(node, ctx);
            }
            protected override void BeforeChildren(SqlIfStatement node, TContext ctx)
            {
                owner.BeforeChildrenIfStatement(node, ctx);
            }
            protected override void AfterChildren(SqlIfStatement node, TContext ctx)
            {
                owner.AfterChildrenIfStatement(node, ctx);
            }
            /// <summary>
            /// EnterNodeIfStatement is the natural place for the provider to push statement-level
            /// state into ctx for the branch hooks, because they share the same ctx.
            /// </summary>
            protected override void EnterNode(SqlIfStatement node, TContext ctx)
            {
                owner.EnterNodeIfStatement(node, ctx);
            }
            protected override void ExitNode(SqlIfStatement node, TContext ctx)
            {
                owner.ExitNodeIfStatement(node, ctx);
            }

        }
        /// <summary>
        /// Adapter for SqlInsertColumnList, forwarding each hook to the provider method ending in
        /// InsertColumnList.
        /// </summary>
        class InsertColumnListDelegate : AstDelegate<SqlInsertColumnList, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            public InsertColumnListDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitInsertColumnList receives the list node unchanged. An empty column list reaches
            /// the provider the same way as a full one, because nothing here inspects its contents.
            /// </summary>
            protected override void Visit(SqlInsertColumnList node, TContext ctx)
            {
                owner.VisitInsertColumnList(node, ctx);
            }
            protected override void BeforeChildren(SqlInsertColumnList node, TContext ctx)
            {
                owner.BeforeChildrenInsertColumnList(node, ctx);
            }
            /// <summary>
            /// AfterChildrenInsertColumnList can see results gathered from the individual column
            /// nodes, provided they were stored in ctx or on the provider while those children were
            /// walked.
            /// </summary>
            protected override void AfterChildren(SqlInsertColumnList node, TContext ctx)
            {
                owner.AfterChildrenInsertColumnList(node, ctx);
            }
            protected override void EnterNode(SqlInsertColumnList node, TContext ctx)
            {
                owner.EnterNodeInsertColumnList(node, ctx);
            }
            protected override void ExitNode(SqlInsertColumnList node, TContext ctx)
            {
                owner.ExitNodeInsertColumnList(node, ctx);
            }

        }
        /// <summary>
        /// Forwards SqlInsertIntoBody hooks to the provider, one call per hook.
        /// </summary>
        class InsertIntoBodyDelegate : AstDelegate<SqlInsertIntoBody, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            public InsertIntoBodyDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitInsertIntoBody gets the body node as passed. The target name and column list
            /// are separate node types with their own delegates, so they are not handled here.
            /// </summary>
            protected override void Visit(SqlInsertIntoBody node, TContext ctx)
            {
                owner.VisitInsertIntoBody(node, ctx);
            }
            protected override void BeforeChildren(SqlInsertIntoBody node, TContext ctx)
            {
                owner.BeforeChildrenInsertIntoBody(node, ctx);
            }
            protected override void AfterChildren(SqlInsertIntoBody node, TContext ctx)
            {
                owner.AfterChildrenInsertIntoBody(node, ctx);
            }
            protected override void EnterNode(SqlInsertIntoBody node, TContext ctx)
            {
                owner.EnterNodeInsertIntoBody(node, ctx);
            }
            /// <summary>
            /// ExitNodeInsertIntoBody is forwarded last for this node type and returns nothing, so
            /// its effects appear only in ctx or on the provider.
            /// </summary>
            protected override void ExitNode(SqlInsertIntoBody node, TContext ctx)
            {
                owner.ExitNodeInsertIntoBody(node, ctx);
            }

        }
        /// <summary>
        /// Adapter for SqlInsertionTargetName, the node naming where an insert goes, with the usual
        /// readonly provider reference.
        /// </summary>
        class InsertionTargetNameDelegate : AstDelegate<SqlInsertionTargetName, TContext>
        {
            readonly SqlDelegateProvider<TContext> owner;
            public InsertionTargetNameDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// VisitInsertionTargetName receives the node unchanged. Resolving or validating the
            /// name is left to the provider method.
            /// </summary>
            protected override void Visit(SqlInsertionTargetName node, TContext ctx)
            {
                owner.VisitInsertionTargetName(node, ctx);
            }
            protected override void BeforeChildren(SqlInsertionTargetName node, TContext ctx)
            {
                owner.BeforeChildrenInsertionTargetName(node, ctx);
            }
            protected override void AfterChildren(SqlInsertionTargetName node, TContext ctx)
            {
                owner.AfterChildrenInsertionTargetName(node, ctx);
            }
            protected override void EnterNode(SqlInsertionTargetName node, TContext ctx)
            {
                owner.EnterNodeInsertionTargetName(node, ctx);
            }
            /// <summary>
            /// ExitNodeInsertionTargetName ends this node type's forwarding, with the same node and
            /// ctx as the earlier hooks.
            /// </summary>
            protected override void ExitNode(SqlInsertionTargetName node, TContext ctx)
            {
                owner.ExitNodeInsertionTargetName(node, ctx);
            }

        }
        partial class InsertStartKeywordDelegate : AstDelegate<SqlInsertStartKeyword, TContext>
        {
            /// <summary>
            /// Holds the provider this keyword delegate reports to. It is readonly, so it cannot
            /// change after the constructor sets it.
            /// </summary>
            readonly SqlDelegateProvider<TContext> owner;
            /// <summary>
            /// Built the same way as the other delegates: the request goes to the base constructor
            /// and the provider reference is stored.
            /// </summary>
            public InsertStartKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }
            /// <summary>
            /// Visit is the only hook this class overrides, so SqlInsertStartKeyword nodes reach
            /// the provider through VisitInsertStartKeyword only. Other hooks fall back to the base
            /// class's own handling.
            /// </summary>
            protected override void Visit(SqlInsertStartKeyword node, TContext ctx)
            {
                owner.VisitInsertStartKeyword(node, ctx);
            }
        }
    }
}
