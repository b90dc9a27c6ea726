/*
 * Connects a set of RS AST node types, from privileges and role options to pivot clauses,
 * functions and statements, to visitor hooks on the enclosing RSDelegateProvider. Each nested
 * class closes AstDelegate over one node type and the provider's TContext. Its overrides call the
 * owner method named after the hook and the node type, passing the node and context through
 * unchanged. Apart from the owner reference, the delegates declare no fields, so anything a walk
 * builds up lives in the owner or in ctx. The AstDelegate base decides when each hook runs and in
 * what order, and each constructor hands its VisitorRequest straight to that base.
 */
using Miberia.Pg.Sql.Ast;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.RS.Sql.Ast;

public abstract partial class RSDelegateProvider<TContext> : PgDelegateProvider<TContext>
{
    private partial class TruncateTablePrivilegeDelegate : AstDelegate<RSTruncateTablePrivilege, TContext>
    {
        /// <summary>
        /// Calls owner.VisitTruncateTablePrivilege with the node and context as received. Like the
        /// other overrides in this class it adds no logic of its own, so any change to how an
        /// RSTruncateTablePrivilege is handled belongs in the owner's method, not here.
        /// </summary>
        protected override void Visit(RSTruncateTablePrivilege node, TContext ctx)
        {
            owner.VisitTruncateTablePrivilege(node,ctx);
        }

        /// <summary>
        /// BeforeChildren and AfterChildren go to two separate owner methods, so the owner can
        /// treat the two sides of the node's children differently without this class knowing what
        /// those children are.
        /// </summary>
        protected override void BeforeChildren(RSTruncateTablePrivilege node, TContext ctx)
        {
            owner.BeforeChildrenTruncateTablePrivilege(node,ctx);
        }
        /// <summary>
        /// Kept as its own override rather than shared with BeforeChildren because each target
        /// method is named explicitly, and a shared body could not tell the two hooks apart.
        /// </summary>
        protected override void AfterChildren(RSTruncateTablePrivilege node, TContext ctx)
        {
            owner.AfterChildrenTruncateTablePrivilege(node,ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode form a second pair of hooks, each routed to its own owner method.
        /// When the base calls them relative to the children hooks is up to AstDelegate, not this
        /// class.
        /// </summary>
        protected override void EnterNode(RSTruncateTablePrivilege node, TContext ctx)
        {
            owner.EnterNodeTruncateTablePrivilege(node,ctx);
        }
        protected override void ExitNode(RSTruncateTablePrivilege node, TContext ctx)
        {
            owner.ExitNodeTruncateTablePrivilege(node,ctx);
        }
    }

    /// <summary>
    /// Adapts RSVacuumPrivilege nodes to the owner's VacuumPrivilege hooks. The generic argument
    /// fixes the node type, so every override receives an RSVacuumPrivilege directly and needs no
    /// type test or cast.
    /// </summary>
    private class VacuumPrivilegeDelegate : AstDelegate<RSVacuumPrivilege, TContext>
    {
        /// <summary>
        /// Set once in the constructor and never reassigned. Every hook in this class reads it, so
        /// one delegate instance stays tied to one provider for its whole life.
        /// </summary>
        private readonly RSDelegateProvider<TContext> owner;

        /// <summary>
        /// [NotNull] only informs nullable analysis, and the constructor stores owner without
        /// checking it. A null owner would therefore show up as a NullReferenceException at the
        /// first forwarded hook rather than here. The request is passed unchanged to the
        /// AstDelegate base constructor.
        /// </summary>
        public VacuumPrivilegeDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Any exception thrown by owner.VisitVacuumPrivilege passes through this override, since
        /// nothing here catches it.
        /// </summary>
        protected override void Visit(RSVacuumPrivilege node, TContext ctx)
        {
            owner.VisitVacuumPrivilege(node,ctx);
        }
        protected override void BeforeChildren(RSVacuumPrivilege node, TContext ctx)
        {
            owner.BeforeChildrenVacuumPrivilege(node,ctx);
        }
        protected override void AfterChildren(RSVacuumPrivilege node, TContext ctx)
        {
            owner.AfterChildrenVacuumPrivilege(node,ctx);
        }
        protected override void EnterNode(RSVacuumPrivilege node, TContext ctx)
        {
            owner.EnterNodeVacuumPrivilege(node,ctx);
        }

        protected override void ExitNode(RSVacuumPrivilege node, TContext ctx)
        {
            owner.ExitNodeVacuumPrivilege(node,ctx);
        }
    }

    /// <summary>
    /// Applies the same forwarding to RSPrivileges. Each of the five overrides calls the owner
    /// method whose name joins the hook name with Privileges, for example ExitNodePrivileges.
    /// </summary>
    private class PrivilegesDelegate : AstDelegate<RSPrivileges, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public PrivilegesDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The node and ctx go on exactly as received. Because this class keeps no state beyond
        /// owner, any result of visiting an RSPrivileges node has to be recorded by the owner or in
        /// ctx.
        /// </summary>
        protected override void Visit(RSPrivileges node, TContext ctx)
        {
            owner.VisitPrivileges(node,ctx);
        }
        protected override void BeforeChildren(RSPrivileges node, TContext ctx)
        {
            owner.BeforeChildrenPrivileges(node,ctx);
        }
        protected override void AfterChildren(RSPrivileges node, TContext ctx)
        {
            owner.AfterChildrenPrivileges(node,ctx);
        }
        protected override void EnterNode(RSPrivileges node, TContext ctx)
        {
            owner.EnterNodePrivileges(node,ctx);
        }

        protected override void ExitNode(RSPrivileges node, TContext ctx)
        {
            owner.ExitNodePrivileges(node,ctx);
        }
    }

    /// <summary>
    /// Routes RSRLSPrivilege nodes. The owner methods keep the same RLS spelling as the node type,
    /// so they are VisitRLSPrivilege, EnterNodeRLSPrivilege and so on.
    /// </summary>
    private class RLSPrivilegeDelegate : AstDelegate<RSRLSPrivilege, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        /// <summary>
        /// Because this class is nested inside RSDelegateProvider&lt;TContext&gt;, C# lets it call
        /// members of owner whatever their declared accessibility, so the hook methods it targets
        /// need not be public.
        /// </summary>
        public RLSPrivilegeDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(RSRLSPrivilege node, TContext ctx)
        {
            owner.VisitRLSPrivilege(node,ctx);
        }
        protected override void BeforeChildren(RSRLSPrivilege node, TContext ctx)
        {
            owner.BeforeChildrenRLSPrivilege(node,ctx);
        }
        protected override void AfterChildren(RSRLSPrivilege node, TContext ctx)
        {
            owner.AfterChildrenRLSPrivilege(node,ctx);
        }
        protected override void EnterNode(RSRLSPrivilege node, TContext ctx)
        {
            owner.EnterNodeRLSPrivilege(node,ctx);
        }

        protected override void ExitNode(RSRLSPrivilege node, TContext ctx)
        {
            owner.ExitNodeRLSPrivilege(node,ctx);
        }
    }

    /// <summary>
    /// Routes RSRoleListPrivilege nodes to the owner's RoleListPrivilege hooks, one override per
    /// hook, with no filtering on node content.
    /// </summary>
    private class RoleListPrivilegeDelegate : AstDelegate<RSRoleListPrivilege, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public RoleListPrivilegeDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Every RSRoleListPrivilege that this delegate is asked to visit reaches the owner,
        /// because nothing here decides to skip a node.
        /// </summary>
        protected override void Visit(RSRoleListPrivilege node, TContext ctx)
        {
            owner.VisitRoleListPrivilege(node,ctx);
        }
        protected override void BeforeChildren(RSRoleListPrivilege node, TContext ctx)
        {
            owner.BeforeChildrenRoleListPrivilege(node,ctx);
        }
        protected override void AfterChildren(RSRoleListPrivilege node, TContext ctx)
        {
            owner.AfterChildrenRoleListPrivilege(node,ctx);
        }
        protected override void EnterNode(RSRoleListPrivilege node, TContext ctx)
        {
            owner.EnterNodeRoleListPrivilege(node,ctx);
        }

        protected override void ExitNode(RSRoleListPrivilege node, TContext ctx)
        {
            owner.ExitNodeRoleListPrivilege(node,ctx);
        }
    }

    /// <summary>
    /// Routes RSActionKeywordValue nodes. As in the neighbouring classes, the owner is fixed at
    /// construction, so serving two providers takes two delegate instances.
    /// </summary>
    private class ActionKeywordValueDelegate : AstDelegate<RSActionKeywordValue, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public ActionKeywordValueDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Passes the node straight to owner.VisitActionKeywordValue. Because this call names its
        /// target explicitly, renaming that owner method means editing this line in step.
        /// </summary>
        protected override void Visit(RSActionKeywordValue node, TContext ctx)
        {
            owner.VisitActionKeywordValue(node,ctx);
        }
        protected override void BeforeChildren(RSActionKeywordValue node, TContext ctx)
        {
            owner.BeforeChildrenActionKeywordValue(node,ctx);
        }
        protected override void AfterChildren(RSActionKeywordValue node, TContext ctx)
        {
            owner.AfterChildrenActionKeywordValue(node,ctx);
        }
        protected override void EnterNode(RSActionKeywordValue node, TContext ctx)
        {
            owner.EnterNodeActionKeywordValue(node,ctx);
        }

        protected override void ExitNode(RSActionKeywordValue node, TContext ctx)
        {
            owner.ExitNodeActionKeywordValue(node,ctx);
        }
    }

    /// <summary>
    /// Routes RSObjectPrivilege nodes to the owner's ObjectPrivilege hooks. Each override names its
    /// target directly rather than looking it up, so renaming a hook on the provider requires the
    /// matching line here to change too.
    /// </summary>
    private class ObjectPrivilegeDelegate : AstDelegate<RSObjectPrivilege, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        /// <summary>
        /// Like every constructor in this file, it only stores the owner and forwards the request,
        /// so creating a delegate has no other side effect.
        /// </summary>
        public ObjectPrivilegeDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(RSObjectPrivilege node, TContext ctx)
        {
            owner.VisitObjectPrivilege(node,ctx);
        }
        protected override void BeforeChildren(RSObjectPrivilege node, TContext ctx)
        {
            owner.BeforeChildrenObjectPrivilege(node,ctx);
        }
        protected override void AfterChildren(RSObjectPrivilege node, TContext ctx)
        {
            owner.AfterChildrenObjectPrivilege(node,ctx);
        }
        protected override void EnterNode(RSObjectPrivilege node, TContext ctx)
        {
            owner.EnterNodeObjectPrivilege(node,ctx);
        }

        protected override void ExitNode(RSObjectPrivilege node, TContext ctx)
        {
            owner.ExitNodeObjectPrivilege(node,ctx);
        }
    }

    /// <summary>
    /// Routes RSCollateAttribute nodes. The class is private, so only code inside
    /// RSDelegateProvider&lt;TContext&gt; can create it and choose the request it carries.
    /// </summary>
    private class CollateAttributeDelegate : AstDelegate<RSCollateAttribute, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public CollateAttributeDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Hands the RSCollateAttribute and ctx to owner.VisitCollateAttribute; nothing about the
        /// node is read or changed here first.
        /// </summary>
        protected override void Visit(RSCollateAttribute node, TContext ctx)
        {
            owner.VisitCollateAttribute(node,ctx);
        }
        protected override void BeforeChildren(RSCollateAttribute node, TContext ctx)
        {
            owner.BeforeChildrenCollateAttribute(node,ctx);
        }
        protected override void AfterChildren(RSCollateAttribute node, TContext ctx)
        {
            owner.AfterChildrenCollateAttribute(node,ctx);
        }
        protected override void EnterNode(RSCollateAttribute node, TContext ctx)
        {
            owner.EnterNodeCollateAttribute(node,ctx);
        }

        protected override void ExitNode(RSCollateAttribute node, TContext ctx)
        {
            owner.ExitNodeCollateAttribute(node,ctx);
        }
    }

    /// <summary>
    /// Routes RSIamRoleClause nodes to the owner's IamRoleClause hooks. The Iam spelling in the
    /// node type is kept in every owner method name.
    /// </summary>
    private class IamRoleClauseDelegate : AstDelegate<RSIamRoleClause, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public IamRoleClauseDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// The call is synchronous and returns nothing, so the owner can only report results by
        /// changing its own state or ctx.
        /// </summary>
        protected override void Visit(RSIamRoleClause node, TContext ctx)
        {
            owner.VisitIamRoleClause(node,ctx);
        }
        protected override void BeforeChildren(RSIamRoleClause node, TContext ctx)
        {
            owner.BeforeChildrenIamRoleClause(node,ctx);
        }
        protected override void AfterChildren(RSIamRoleClause node, TContext ctx)
        {
            owner.AfterChildrenIamRoleClause(node,ctx);
        }
        protected override void EnterNode(RSIamRoleClause node, TContext ctx)
        {
            owner.EnterNodeIamRoleClause(node,ctx);
        }

        protected override void ExitNode(RSIamRoleClause node, TContext ctx)
        {
            owner.ExitNodeIamRoleClause(node,ctx);
        }
    }

    /// <summary>
    /// Routes RSAutoRefreshMaterializedOption nodes. Whether ctx is shared or copied depends on
    /// TContext: if it is a value type, each hook gets its own copy, and changes a hook makes to
    /// ctx do not reach later calls.
    /// </summary>
    private class AutoRefreshMaterializedOptionDelegate : AstDelegate<RSAutoRefreshMaterializedOption, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public AutoRefreshMaterializedOptionDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to owner.VisitAutoRefreshMaterializedOption. The node type name is carried
        /// whole into all five owner method names.
        /// </summary>
        protected override void Visit(RSAutoRefreshMaterializedOption node, TContext ctx)
        {
            owner.VisitAutoRefreshMaterializedOption(node,ctx);
        }
        protected override void BeforeChildren(RSAutoRefreshMaterializedOption node, TContext ctx)
        {
            owner.BeforeChildrenAutoRefreshMaterializedOption(node,ctx);
        }
        protected override void AfterChildren(RSAutoRefreshMaterializedOption node, TContext ctx)
        {
            owner.AfterChildrenAutoRefreshMaterializedOption(node,ctx);
        }
        protected override void EnterNode(RSAutoRefreshMaterializedOption node, TContext ctx)
        {
            owner.EnterNodeAutoRefreshMaterializedOption(node,ctx);
        }

        protected override void ExitNode(RSAutoRefreshMaterializedOption node, TContext ctx)
        {
            owner.ExitNodeAutoRefreshMaterializedOption(node,ctx);
        }
    }

    /// <summary>
    /// Routes RSPivotingForClause nodes to the PivotingForClause hooks of the owner.
    /// </summary>
    private class PivotingForClauseDelegate : AstDelegate<RSPivotingForClause, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public PivotingForClauseDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(RSPivotingForClause node, TContext ctx)
        {
            owner.VisitPivotingForClause(node,ctx);
        }
        protected override void BeforeChildren(RSPivotingForClause node, TContext ctx)
        {
            owner.BeforeChildrenPivotingForClause(node,ctx);
        }
        protected override void AfterChildren(RSPivotingForClause node, TContext ctx)
        {
            owner.AfterChildrenPivotingForClause(node,ctx);
        }
        protected override void EnterNode(RSPivotingForClause node, TContext ctx)
        {
            owner.EnterNodePivotingForClause(node,ctx);
        }

        protected override void ExitNode(RSPivotingForClause node, TContext ctx)
        {
            owner.ExitNodePivotingForClause(node,ctx);
        }
    }

    /// <summary>
    /// Routes RSPivotingInClause nodes. This class and PivotingForClauseDelegate are separate, so
    /// the owner tells the two node types apart by which method is called, not by testing the
    /// node's type.
    /// </summary>
    private class PivotingInClauseDelegate : AstDelegate<RSPivotingInClause, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public PivotingInClauseDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(RSPivotingInClause node, TContext ctx)
        {
            owner.VisitPivotingInClause(node,ctx);
        }
        protected override void BeforeChildren(RSPivotingInClause node, TContext ctx)
        {
            owner.BeforeChildrenPivotingInClause(node,ctx);
        }
        protected override void AfterChildren(RSPivotingInClause node, TContext ctx)
        {
            owner.AfterChildrenPivotingInClause(node,ctx);
        }
        protected override void EnterNode(RSPivotingInClause node, TContext ctx)
        {
            owner.EnterNodePivotingInClause(node,ctx);
        }

        protected override void ExitNode(RSPivotingInClause node, TContext ctx)
        {
            owner.ExitNodePivotingInClause(node,ctx);
        }
    }

    /// <summary>
    /// Routes RSPivotUnpivotBody nodes, spelled with a lower-case u in Unpivot. The owner methods
    /// repeat that spelling, for example AfterChildrenPivotUnpivotBody.
    /// </summary>
    private class PivotUnpivotBodyDelegate : AstDelegate<RSPivotUnpivotBody, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public PivotUnpivotBodyDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(RSPivotUnpivotBody node, TContext ctx)
        {
            owner.VisitPivotUnpivotBody(node,ctx);
        }
        protected override void BeforeChildren(RSPivotUnpivotBody node, TContext ctx)
        {
            owner.BeforeChildrenPivotUnpivotBody(node,ctx);
        }
        protected override void AfterChildren(RSPivotUnpivotBody node, TContext ctx)
        {
            owner.AfterChildrenPivotUnpivotBody(node,ctx);
        }
        protected override void EnterNode(RSPivotUnpivotBody node, TContext ctx)
        {
            owner.EnterNodePivotUnpivotBody(node,ctx);
        }

        protected override void ExitNode(RSPivotUnpivotBody node, TContext ctx)
        {
            owner.ExitNodePivotUnpivotBody(node,ctx);
        }
    }

    /// <summary>
    /// Routes RSPivotUnPivotQuery nodes, spelled with a capital P in UnPivot, unlike
    /// PivotUnpivotBody above. The owner methods use the same capital, so the two spellings must
    /// not be mixed when these names are edited.
    /// </summary>
    private class PivotUnPivotQueryDelegate : AstDelegate<RSPivotUnPivotQuery, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public PivotUnPivotQueryDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards to owner.VisitPivotUnPivotQuery with the node and ctx unchanged.
        /// </summary>
        protected override void Visit(RSPivotUnPivotQuery node, TContext ctx)
        {
            owner.VisitPivotUnPivotQuery(node,ctx);
        }
        protected override void BeforeChildren(RSPivotUnPivotQuery node, TContext ctx)
        {
            owner.BeforeChildrenPivotUnPivotQuery(node,ctx);
        }
        protected override void AfterChildren(RSPivotUnPivotQuery node, TContext ctx)
        {
            owner.AfterChildrenPivotUnPivotQuery(node,ctx);
        }
        protected override void EnterNode(RSPivotUnPivotQuery node, TContext ctx)
        {
            owner.EnterNodePivotUnPivotQuery(node,ctx);
        }

        protected override void ExitNode(RSPivotUnPivotQuery node, TContext ctx)
        {
            owner.ExitNodePivotUnPivotQuery(node,ctx);
        }
    }

    /// <summary>
    /// Routes RSUnpivotObjectClause nodes to the owner's UnpivotObjectClause hooks, with Unpivot
    /// spelled in lower case as in PivotUnpivotBody.
    /// </summary>
    private class UnpivotObjectClauseDelegate : AstDelegate<RSUnpivotObjectClause, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public UnpivotObjectClauseDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(RSUnpivotObjectClause node, TContext ctx)
        {
            owner.VisitUnpivotObjectClause(node,ctx);
        }
        protected override void BeforeChildren(RSUnpivotObjectClause node, TContext ctx)
        {
            owner.BeforeChildrenUnpivotObjectClause(node,ctx);
        }
        protected override void AfterChildren(RSUnpivotObjectClause node, TContext ctx)
        {
            owner.AfterChildrenUnpivotObjectClause(node,ctx);
        }
        protected override void EnterNode(RSUnpivotObjectClause node, TContext ctx)
        {
            owner.EnterNodeUnpivotObjectClause(node,ctx);
        }

        protected override void ExitNode(RSUnpivotObjectClause node, TContext ctx)
        {
            owner.ExitNodeUnpivotObjectClause(node,ctx);
        }
    }

    /// <summary>
    /// Routes RSExternalIdRoleOption nodes. It is one of four role-option delegates in this file,
    /// each with its own node type and its own set of owner methods, so the owner handles each
    /// option kind in separate methods.
    /// </summary>
    private class ExternalIdRoleOptionDelegate : AstDelegate<RSExternalIdRoleOption, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public ExternalIdRoleOptionDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(RSExternalIdRoleOption node, TContext ctx)
        {
            owner.VisitExternalIdRoleOption(node,ctx);
        }
        protected override void BeforeChildren(RSExternalIdRoleOption node, TContext ctx)
        {
            owner.BeforeChildrenExternalIdRoleOption(node,ctx);
        }
        protected override void AfterChildren(RSExternalIdRoleOption node, TContext ctx)
        {
            owner.AfterChildrenExternalIdRoleOption(node,ctx);
        }
        protected override void EnterNode(RSExternalIdRoleOption node, TContext ctx)
        {
            owner.EnterNodeExternalIdRoleOption(node,ctx);
        }

        protected override void ExitNode(RSExternalIdRoleOption node, TContext ctx)
        {
            owner.ExitNodeExternalIdRoleOption(node,ctx);
        }
    }

    /// <summary>
    /// Routes RSSessionTimeoutRoleOption nodes to the SessionTimeoutRoleOption hooks. No value from
    /// the node is read here; any handling of the option's content happens in the owner.
    /// </summary>
    private class SessionTimeoutRoleOptionDelegate : AstDelegate<RSSessionTimeoutRoleOption, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public SessionTimeoutRoleOptionDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(RSSessionTimeoutRoleOption node, TContext ctx)
        {
            owner.VisitSessionTimeoutRoleOption(node,ctx);
        }
        protected override void BeforeChildren(RSSessionTimeoutRoleOption node, TContext ctx)
        {
            owner.BeforeChildrenSessionTimeoutRoleOption(node,ctx);
        }
        protected override void AfterChildren(RSSessionTimeoutRoleOption node, TContext ctx)
        {
            owner.AfterChildrenSessionTimeoutRoleOption(node,ctx);
        }
        protected override void EnterNode(RSSessionTimeoutRoleOption node, TContext ctx)
        {
            owner.EnterNodeSessionTimeoutRoleOption(node,ctx);
        }

        protected override void ExitNode(RSSessionTimeoutRoleOption node, TContext ctx)
        {
            owner.ExitNodeSessionTimeoutRoleOption(node,ctx);
        }
    }

    /// <summary>
    /// Routes RSSyslogRoleOption nodes to the owner's SyslogRoleOption hooks, following the same
    /// five-override pattern as the other role-option delegates.
    /// </summary>
    private class SyslogRoleOptionDelegate : AstDelegate<RSSyslogRoleOption, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public SyslogRoleOptionDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(RSSyslogRoleOption node, TContext ctx)
        {
            owner.VisitSyslogRoleOption(node,ctx);
        }
        protected override void BeforeChildren(RSSyslogRoleOption node, TContext ctx)
        {
            owner.BeforeChildrenSyslogRoleOption(node,ctx);
        }
        protected override void AfterChildren(RSSyslogRoleOption node, TContext ctx)
        {
            owner.AfterChildrenSyslogRoleOption(node,ctx);
        }
        protected override void EnterNode(RSSyslogRoleOption node, TContext ctx)
        {
            owner.EnterNodeSyslogRoleOption(node,ctx);
        }

        protected override void ExitNode(RSSyslogRoleOption node, TContext ctx)
        {
            owner.ExitNodeSyslogRoleOption(node,ctx);
        }
    }

    /// <summary>
    /// Routes RSWithRoleOption nodes. Its owner methods end in WithRoleOption, so they sit
    /// alongside the other role-option hooks under distinct names.
    /// </summary>
    private class WithRoleOptionDelegate : AstDelegate<RSWithRoleOption, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public WithRoleOptionDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(RSWithRoleOption node, TContext ctx)
        {
            owner.VisitWithRoleOption(node,ctx);
        }
        protected override void BeforeChildren(RSWithRoleOption node, TContext ctx)
        {
            owner.BeforeChildrenWithRoleOption(node,ctx);
        }
        protected override void AfterChildren(RSWithRoleOption node, TContext ctx)
        {
            owner.AfterChildrenWithRoleOption(node,ctx);
        }
        protected override void EnterNode(RSWithRoleOption node, TContext ctx)
        {
            owner.EnterNodeWithRoleOption(node,ctx);
        }

        protected override void ExitNode(RSWithRoleOption node, TContext ctx)
        {
            owner.ExitNodeWithRoleOption(node,ctx);
        }
    }

    /// <summary>
    /// Routes RSAllKeywordExpr nodes to the owner's AllKeywordExpr hooks.
    /// </summary>
    private class AllKeywordExprDelegate : AstDelegate<RSAllKeywordExpr, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public AllKeywordExprDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(RSAllKeywordExpr node, TContext ctx)
        {
            owner.VisitAllKeywordExpr(node,ctx);
        }
        protected override void BeforeChildren(RSAllKeywordExpr node, TContext ctx)
        {
            owner.BeforeChildrenAllKeywordExpr(node,ctx);
        }
        protected override void AfterChildren(RSAllKeywordExpr node, TContext ctx)
        {
            owner.AfterChildrenAllKeywordExpr(node,ctx);
        }
        protected override void EnterNode(RSAllKeywordExpr node, TContext ctx)
        {
            owner.EnterNodeAllKeywordExpr(node,ctx);
        }

        protected override void ExitNode(RSAllKeywordExpr node, TContext ctx)
        {
            owner.ExitNodeAllKeywordExpr(node,ctx);
        }
    }

    /// <summary>
    /// Routes RSAnalyzeStatement nodes. Even a node of statement type gets only the forwarding
    /// calls here, so any statement-level handling lives in the owner's AnalyzeStatement methods.
    /// </summary>
    private class AnalyzeStatementDelegate : AstDelegate<RSAnalyzeStatement, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public AnalyzeStatementDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(RSAnalyzeStatement node, TContext ctx)
        {
            owner.VisitAnalyzeStatement(node,ctx);
        }
        protected override void BeforeChildren(RSAnalyzeStatement node, TContext ctx)
        {
            owner.BeforeChildrenAnalyzeStatement(node,ctx);
        }
        protected override void AfterChildren(RSAnalyzeStatement node, TContext ctx)
        {
            owner.AfterChildrenAnalyzeStatement(node,ctx);
        }
        protected override void EnterNode(RSAnalyzeStatement node, TContext ctx)
        {
            owner.EnterNodeAnalyzeStatement(node,ctx);
        }

        protected override void ExitNode(RSAnalyzeStatement node, TContext ctx)
        {
            owner.ExitNodeAnalyzeStatement(node,ctx);
        }
    }

    /// <summary>
    /// Routes RSApproximateCountFunction nodes to the owner's ApproximateCountFunction hooks.
    /// </summary>
    private class ApproximateCountFunctionDelegate : AstDelegate<RSApproximateCountFunction, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public ApproximateCountFunctionDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(RSApproximateCountFunction node, TContext ctx)
        {
            owner.VisitApproximateCountFunction(node,ctx);
        }
        protected override void BeforeChildren(RSApproximateCountFunction node, TContext ctx)
        {
            owner.BeforeChildrenApproximateCountFunction(node,ctx);
        }
        protected override void AfterChildren(RSApproximateCountFunction node, TContext ctx)
        {
            owner.AfterChildrenApproximateCountFunction(node,ctx);
        }
        protected override void EnterNode(RSApproximateCountFunction node, TContext ctx)
        {
            owner.EnterNodeApproximateCountFunction(node,ctx);
        }

        protected override void ExitNode(RSApproximateCountFunction node, TContext ctx)
        {
            owner.ExitNodeApproximateCountFunction(node,ctx);
        }
    }

    /// <summary>
    /// Routes RSApproximatePercentileDiscFunction nodes. The full node name is repeated in every
    /// owner method name, for example EnterNodeApproximatePercentileDiscFunction.
    /// </summary>
    private class ApproximatePercentileDiscFunctionDelegate : AstDelegate<RSApproximatePercentileDiscFunction, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public ApproximatePercentileDiscFunctionDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(RSApproximatePercentileDiscFunction node, TContext ctx)
        {
            owner.VisitApproximatePercentileDiscFunction(node,ctx);
        }
        protected override void BeforeChildren(RSApproximatePercentileDiscFunction node, TContext ctx)
        {
            owner.BeforeChildrenApproximatePercentileDiscFunction(node,ctx);
        }
        protected override void AfterChildren(RSApproximatePercentileDiscFunction node, TContext ctx)
        {
            owner.AfterChildrenApproximatePercentileDiscFunction(node,ctx);
        }
        protected override void EnterNode(RSApproximatePercentileDiscFunction node, TContext ctx)
        {
            owner.EnterNodeApproximatePercentileDiscFunction(node,ctx);
        }

        protected override void ExitNode(RSApproximatePercentileDiscFunction node, TContext ctx)
        {
            owner.ExitNodeApproximatePercentileDiscFunction(node,ctx);
        }
    }

    /// <summary>
    /// Routes RSAtAttributeAlias nodes to the owner's AtAttributeAlias hooks.
    /// </summary>
    private class AtAttributeAliasDelegate : AstDelegate<RSAtAttributeAlias, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public AtAttributeAliasDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(RSAtAttributeAlias node, TContext ctx)
        {
            owner.VisitAtAttributeAlias(node,ctx);
        }
        protected override void BeforeChildren(RSAtAttributeAlias node, TContext ctx)
        {
            owner.BeforeChildrenAtAttributeAlias(node,ctx);
        }
        protected override void AfterChildren(RSAtAttributeAlias node, TContext ctx)
        {
            owner.AfterChildrenAtAttributeAlias(node,ctx);
        }
        protected override void EnterNode(RSAtAttributeAlias node, TContext ctx)
        {
            owner.EnterNodeAtAttributeAlias(node,ctx);
        }

        protected override void ExitNode(RSAtAttributeAlias node, TContext ctx)
        {
            owner.ExitNodeAtAttributeAlias(node,ctx);
        }
    }

    /// <summary>
    /// Routes RSBackUpOption nodes, spelled with a capital U. The owner methods repeat that
    /// capital, as in VisitBackUpOption.
    /// </summary>
    private class BackUpOptionDelegate : AstDelegate<RSBackUpOption, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public BackUpOptionDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(RSBackUpOption node, TContext ctx)
        {
            owner.VisitBackUpOption(node,ctx);
        }
        protected override void BeforeChildren(RSBackUpOption node, TContext ctx)
        {
            owner.BeforeChildrenBackUpOption(node,ctx);
        }
        protected override void AfterChildren(RSBackUpOption node, TContext ctx)
        {
            owner.AfterChildrenBackUpOption(node,ctx);
        }
        protected override void EnterNode(RSBackUpOption node, TContext ctx)
        {
            owner.EnterNodeBackUpOption(node,ctx);
        }

        protected override void ExitNode(RSBackUpOption node, TContext ctx)
        {
            owner.ExitNodeBackUpOption(node,ctx);
        }
    }

    /// <summary>
    /// Routes RSCancelCommand nodes to the owner's CancelCommand hooks, one override per hook with
    /// no extra logic.
    /// </summary>
    private class CancelCommandDelegate : AstDelegate<RSCancelCommand, TContext>
    {
        private readonly RSDelegateProvider<TContext> owner;

        public CancelCommandDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        protected override void Visit(RSCancelCommand node, TContext ctx)
        {
            owner.VisitCancelCommand(node,ctx);
        }
        protected override void BeforeChildren(RSCancelCommand node, TContext ctx)
        {
            owner.BeforeChildrenCancelCommand(node,ctx);
        }
        protected override void AfterChildren(RSCancelCommand node, TContext ctx)
        {
            owner.AfterChildrenCancelCommand(node,ctx);
        }
        protected override void EnterNode(RSCancelCommand node, TContext ctx)
        {
            owner.EnterNodeCancelCommand(node,ctx);
        }

        protected override void ExitNode(RSCancelCommand node, TContext ctx)
        {
            owner.ExitNodeCancelCommand(node,ctx);
        }
    }

    private partial class ContinueOrExitHandlerDelegate : AstDelegate<RSContinueOrExitHandler, TContext>
    {
        /// <summary>
        /// Holds the provider that receives this delegate's calls. It is readonly and assigned only
        /// in the constructor below.
        /// </summary>
        private readonly RSDelegateProvider<TContext> owner;

        /// <summary>
        /// Stores owner and passes request to the AstDelegate base, the same pattern as the other
        /// delegates. A null owner is not rejected here.
        /// </summary>
        public ContinueOrExitHandlerDelegate([NotNull] RSDelegateProvider<TContext> owner, VisitorRequest request):base(request)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Forwards the RSContinueOrExitHandler and ctx to owner.VisitContinueOrExitHandler. Visit
        /// is the only hook this class body overrides.
        /// </summary>
        protected override void Visit(RSContinueOrExitHandler node, TContext ctx)
        {
            owner.VisitContinueOrExitHandler(node,ctx);
        }
    }
}
