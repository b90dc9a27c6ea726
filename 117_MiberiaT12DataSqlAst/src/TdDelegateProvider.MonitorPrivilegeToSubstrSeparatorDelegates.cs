namespace Miberia.T12Data.Sql.Ast;

//-------------------------------------------------------------------------
// 
//                             Provider Definition
/// Delegate provider root.
public abstract partial class TdDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>    
{

    //-------------------------------------------------------------------------
    // TdMonitorPrivilege
    /// Delegate definition used to register delegates for the TdMonitorPrivilege class
    partial class MonitorPrivilegeDelegate : Zenletia.Common.Tools.AstDelegate<TdMonitorPrivilege, TContext>
    {
        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public MonitorPrivilegeDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            // Every callback below reaches the provider only through this reference, so it must
            // point at the provider instance whose handlers should run.
            this.owner = owner;
        }

        /// Delegate version of TdMonitorPrivilege's Visit method.
        protected override void Visit(TdMonitorPrivilege node, TContext ctx) 
        {
            // Node and context go to the provider unchanged; this adapter adds no logic, so any
            // behaviour for this node type belongs in the provider's handler.
            owner.VisitMonitorPrivilege(node, ctx);
        }

        /// Delegate version of TdMonitorPrivilege's BeforeChildren method.
        protected override void BeforeChildren(TdMonitorPrivilege node, TContext ctx) 
        {
            // When this runs relative to Visit and the children is decided by the AstDelegate
            // base, not here; this method only forwards.
            owner.BeforeChildrenMonitorPrivilege(node, ctx);
        }

        /// Delegate version of TdMonitorPrivilege's AfterChildren method.
        protected override void AfterChildren(TdMonitorPrivilege node, TContext ctx) 
        {
            // Pairs with BeforeChildren; state a handler opens there on ctx can be closed here for
            // the same node.
            owner.AfterChildrenMonitorPrivilege(node, ctx);
        }

        /// Delegate version of TdMonitorPrivilege's EnterNode method.
        protected override void EnterNode(TdMonitorPrivilege node, TContext ctx) 
        {
            // Forwarded as is; the provider's EnterNode handler sees the same node and context
            // objects the traversal passed in.
            owner.EnterNodeMonitorPrivilege(node, ctx);
        }

        /// Delegate version of TdMonitorPrivilege's ExitNode method.
        protected override void ExitNode(TdMonitorPrivilege node, TContext ctx) 
        {
            // Last of the five forwarded steps; keeping each override mapped to its same-named
            // provider handler keeps Enter/Exit pairs matched.
            owner.ExitNodeMonitorPrivilege(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdMonitorPrivilegesList
    /// Delegate definition used to register delegates for the TdMonitorPrivilegesList class
    class MonitorPrivilegesListDelegate : Zenletia.Common.Tools.AstDelegate<TdMonitorPrivilegesList, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public MonitorPrivilegesListDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            // The owner is fixed at construction and is readonly, so one delegate instance always
            // forwards to the same provider.
            this.owner = owner;
        }

        /// Delegate version of TdMonitorPrivilegesList's Visit method.
        protected override void Visit(TdMonitorPrivilegesList node, TContext ctx) 
        {
            // Plain forwarding; renaming a provider handler requires updating the matching call
            // here, since each override is tied to one handler by name.
            owner.VisitMonitorPrivilegesList(node, ctx);
        }

        /// Delegate version of TdMonitorPrivilegesList's BeforeChildren method.
        protected override void BeforeChildren(TdMonitorPrivilegesList node, TContext ctx) 
        {
            // The base class chooses whether and when this step runs for a node; the adapter does
            // not filter nodes itself.
            owner.BeforeChildrenMonitorPrivilegesList(node, ctx);
        }

        /// Delegate version of TdMonitorPrivilegesList's AfterChildren method.
        protected override void AfterChildren(TdMonitorPrivilegesList node, TContext ctx) 
        {
            owner.AfterChildrenMonitorPrivilegesList(node, ctx);
        }

        /// Delegate version of TdMonitorPrivilegesList's EnterNode method.
        protected override void EnterNode(TdMonitorPrivilegesList node, TContext ctx) 
        {
            owner.EnterNodeMonitorPrivilegesList(node, ctx);
        }

        /// Delegate version of TdMonitorPrivilegesList's ExitNode method.
        protected override void ExitNode(TdMonitorPrivilegesList node, TContext ctx) 
        {
            owner.ExitNodeMonitorPrivilegesList(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdPermanentUsers
    /// Delegate definition used to register delegates for the TdPermanentUsers class
    class PermanentUsersDelegate : Zenletia.Common.Tools.AstDelegate<TdPermanentUsers, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public PermanentUsersDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            // Held for the lifetime of the delegate; the request goes to the base, which uses it
            // to decide how visits are dispatched.
            this.owner = owner;
        }

        /// Delegate version of TdPermanentUsers's Visit method.
        protected override void Visit(TdPermanentUsers node, TContext ctx) 
        {
            // The generic argument of the base fixes the node type, so this override receives only
            // nodes of that type and needs no cast.
            owner.VisitPermanentUsers(node, ctx);
        }

        /// Delegate version of TdPermanentUsers's BeforeChildren method.
        protected override void BeforeChildren(TdPermanentUsers node, TContext ctx) 
        {
            owner.BeforeChildrenPermanentUsers(node, ctx);
        }

        /// Delegate version of TdPermanentUsers's AfterChildren method.
        protected override void AfterChildren(TdPermanentUsers node, TContext ctx) 
        {
            owner.AfterChildrenPermanentUsers(node, ctx);
        }

        /// Delegate version of TdPermanentUsers's EnterNode method.
        protected override void EnterNode(TdPermanentUsers node, TContext ctx) 
        {
            owner.EnterNodePermanentUsers(node, ctx);
        }

        /// Delegate version of TdPermanentUsers's ExitNode method.
        protected override void ExitNode(TdPermanentUsers node, TContext ctx) 
        {
            owner.ExitNodePermanentUsers(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdPrivilegeAction
    /// Delegate definition used to register delegates for the TdPrivilegeAction class
    class PrivilegeActionDelegate : Zenletia.Common.Tools.AstDelegate<TdPrivilegeAction, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public PrivilegeActionDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            // Same pattern as the other adapters: store the owner, hand the request to the base.
            this.owner = owner;
        }

        /// Delegate version of TdPrivilegeAction's Visit method.
        protected override void Visit(TdPrivilegeAction node, TContext ctx) 
        {
            // Any exception thrown by the provider handler passes straight through, since nothing
            // here catches it.
            owner.VisitPrivilegeAction(node, ctx);
        }

        /// Delegate version of TdPrivilegeAction's BeforeChildren method.
        protected override void BeforeChildren(TdPrivilegeAction node, TContext ctx) 
        {
            owner.BeforeChildrenPrivilegeAction(node, ctx);
        }

        /// Delegate version of TdPrivilegeAction's AfterChildren method.
        protected override void AfterChildren(TdPrivilegeAction node, TContext ctx) 
        {
            owner.AfterChildrenPrivilegeAction(node, ctx);
        }

        /// Delegate version of TdPrivilegeAction's EnterNode method.
        protected override void EnterNode(TdPrivilegeAction node, TContext ctx) 
        {
            owner.EnterNodePrivilegeAction(node, ctx);
        }

        /// Delegate version of TdPrivilegeAction's ExitNode method.
        protected override void ExitNode(TdPrivilegeAction node, TContext ctx) 
        {
            owner.ExitNodePrivilegeAction(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdPrivilegeOption
    /// Delegate definition used to register delegates for the TdPrivilegeOption class
    class PrivilegeOptionDelegate : Zenletia.Common.Tools.AstDelegate<TdPrivilegeOption, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public PrivilegeOptionDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            // A separate delegate instance per node type lets the registration choose, type by
            // type, which provider receives the callbacks.
            this.owner = owner;
        }

        /// Delegate version of TdPrivilegeOption's Visit method.
        protected override void Visit(TdPrivilegeOption node, TContext ctx) 
        {
            owner.VisitPrivilegeOption(node, ctx);
        }

        /// Delegate version of TdPrivilegeOption's BeforeChildren method.
        protected override void BeforeChildren(TdPrivilegeOption node, TContext ctx) 
        {
            owner.BeforeChildrenPrivilegeOption(node, ctx);
        }

        /// Delegate version of TdPrivilegeOption's AfterChildren method.
        protected override void AfterChildren(TdPrivilegeOption node, TContext ctx) 
        {
            owner.AfterChildrenPrivilegeOption(node, ctx);
        }

        /// Delegate version of TdPrivilegeOption's EnterNode method.
        protected override void EnterNode(TdPrivilegeOption node, TContext ctx) 
        {
            owner.EnterNodePrivilegeOption(node, ctx);
        }

        /// Delegate version of TdPrivilegeOption's ExitNode method.
        protected override void ExitNode(TdPrivilegeOption node, TContext ctx) 
        {
            owner.ExitNodePrivilegeOption(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdRoleName
    /// Delegate definition used to register delegates for the TdRoleName class
    class RoleNameDelegate : Zenletia.Common.Tools.AstDelegate<TdRoleName, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public RoleNameDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            // Stored once; callbacks for role name nodes go to this provider only.
            this.owner = owner;
        }

        /// Delegate version of TdRoleName's Visit method.
        protected override void Visit(TdRoleName node, TContext ctx) 
        {
            owner.VisitRoleName(node, ctx);
        }

        /// Delegate version of TdRoleName's BeforeChildren method.
        protected override void BeforeChildren(TdRoleName node, TContext ctx) 
        {
            owner.BeforeChildrenRoleName(node, ctx);
        }

        /// Delegate version of TdRoleName's AfterChildren method.
        protected override void AfterChildren(TdRoleName node, TContext ctx) 
        {
            owner.AfterChildrenRoleName(node, ctx);
        }

        /// Delegate version of TdRoleName's EnterNode method.
        protected override void EnterNode(TdRoleName node, TContext ctx) 
        {
            owner.EnterNodeRoleName(node, ctx);
        }

        /// Delegate version of TdRoleName's ExitNode method.
        protected override void ExitNode(TdRoleName node, TContext ctx) 
        {
            owner.ExitNodeRoleName(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdWithProfile
    /// Delegate definition used to register delegates for the TdWithProfile class
    class WithProfileDelegate : Zenletia.Common.Tools.AstDelegate<TdWithProfile, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public WithProfileDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            // The readonly field cannot be reassigned after this line, so the forwarding target
            // cannot change mid-traversal.
            this.owner = owner;
        }

        /// Delegate version of TdWithProfile's Visit method.
        protected override void Visit(TdWithProfile node, TContext ctx) 
        {
            owner.VisitWithProfile(node, ctx);
        }

        /// Delegate version of TdWithProfile's BeforeChildren method.
        protected override void BeforeChildren(TdWithProfile node, TContext ctx) 
        {
            owner.BeforeChildrenWithProfile(node, ctx);
        }

        /// Delegate version of TdWithProfile's AfterChildren method.
        protected override void AfterChildren(TdWithProfile node, TContext ctx) 
        {
            owner.AfterChildrenWithProfile(node, ctx);
        }

        /// Delegate version of TdWithProfile's EnterNode method.
        protected override void EnterNode(TdWithProfile node, TContext ctx) 
        {
            owner.EnterNodeWithProfile(node, ctx);
        }

        /// Delegate version of TdWithProfile's ExitNode method.
        protected override void ExitNode(TdWithProfile node, TContext ctx) 
        {
            owner.ExitNodeWithProfile(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdWithRoleNames
    /// Delegate definition used to register delegates for the TdWithRoleNames class
    class WithRoleNamesDelegate : Zenletia.Common.Tools.AstDelegate<TdWithRoleNames, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public WithRoleNamesDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            // Stored for forwarding; the request is consumed by the base.
            this.owner = owner;
        }

        /// Delegate version of TdWithRoleNames's Visit method.
        protected override void Visit(TdWithRoleNames node, TContext ctx) 
        {
            owner.VisitWithRoleNames(node, ctx);
        }

        /// Delegate version of TdWithRoleNames's BeforeChildren method.
        protected override void BeforeChildren(TdWithRoleNames node, TContext ctx) 
        {
            owner.BeforeChildrenWithRoleNames(node, ctx);
        }

        /// Delegate version of TdWithRoleNames's AfterChildren method.
        protected override void AfterChildren(TdWithRoleNames node, TContext ctx) 
        {
            owner.AfterChildrenWithRoleNames(node, ctx);
        }

        /// Delegate version of TdWithRoleNames's EnterNode method.
        protected override void EnterNode(TdWithRoleNames node, TContext ctx) 
        {
            owner.EnterNodeWithRoleNames(node, ctx);
        }

        /// Delegate version of TdWithRoleNames's ExitNode method.
        protected override void ExitNode(TdWithRoleNames node, TContext ctx) 
        {
            owner.ExitNodeWithRoleNames(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdDefaultOptionDatabase
    /// Delegate definition used to register delegates for the TdDefaultOptionDatabase class
    class DefaultOptionDatabaseDelegate : Zenletia.Common.Tools.AstDelegate<TdDefaultOptionDatabase, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public DefaultOptionDatabaseDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            // Each default option node type has its own adapter, so handlers for database, date,
            // period, session and time options stay separate.
            this.owner = owner;
        }

        /// Delegate version of TdDefaultOptionDatabase's Visit method.
        protected override void Visit(TdDefaultOptionDatabase node, TContext ctx) 
        {
            owner.VisitDefaultOptionDatabase(node, ctx);
        }

        /// Delegate version of TdDefaultOptionDatabase's BeforeChildren method.
        protected override void BeforeChildren(TdDefaultOptionDatabase node, TContext ctx) 
        {
            owner.BeforeChildrenDefaultOptionDatabase(node, ctx);
        }

        /// Delegate version of TdDefaultOptionDatabase's AfterChildren method.
        protected override void AfterChildren(TdDefaultOptionDatabase node, TContext ctx) 
        {
            owner.AfterChildrenDefaultOptionDatabase(node, ctx);
        }

        /// Delegate version of TdDefaultOptionDatabase's EnterNode method.
        protected override void EnterNode(TdDefaultOptionDatabase node, TContext ctx) 
        {
            owner.EnterNodeDefaultOptionDatabase(node, ctx);
        }

        /// Delegate version of TdDefaultOptionDatabase's ExitNode method.
        protected override void ExitNode(TdDefaultOptionDatabase node, TContext ctx) 
        {
            owner.ExitNodeDefaultOptionDatabase(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdDefaultOptionDate
    /// Delegate definition used to register delegates for the TdDefaultOptionDate class
    class DefaultOptionDateDelegate : Zenletia.Common.Tools.AstDelegate<TdDefaultOptionDate, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public DefaultOptionDateDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            // Same construction rule as the other default option adapters.
            this.owner = owner;
        }

        /// Delegate version of TdDefaultOptionDate's Visit method.
        protected override void Visit(TdDefaultOptionDate node, TContext ctx) 
        {
            owner.VisitDefaultOptionDate(node, ctx);
        }

        /// Delegate version of TdDefaultOptionDate's BeforeChildren method.
        protected override void BeforeChildren(TdDefaultOptionDate node, TContext ctx) 
        {
            owner.BeforeChildrenDefaultOptionDate(node, ctx);
        }

        /// Delegate version of TdDefaultOptionDate's AfterChildren method.
        protected override void AfterChildren(TdDefaultOptionDate node, TContext ctx) 
        {
            owner.AfterChildrenDefaultOptionDate(node, ctx);
        }

        /// Delegate version of TdDefaultOptionDate's EnterNode method.
        protected override void EnterNode(TdDefaultOptionDate node, TContext ctx) 
        {
            owner.EnterNodeDefaultOptionDate(node, ctx);
        }

        /// Delegate version of TdDefaultOptionDate's ExitNode method.
        protected override void ExitNode(TdDefaultOptionDate node, TContext ctx) 
        {
            owner.ExitNodeDefaultOptionDate(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdDefaultOptionPeriod
    /// Delegate definition used to register delegates for the TdDefaultOptionPeriod class
    class DefaultOptionPeriodDelegate : Zenletia.Common.Tools.AstDelegate<TdDefaultOptionPeriod, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public DefaultOptionPeriodDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// Delegate version of TdDefaultOptionPeriod's Visit method.
        protected override void Visit(TdDefaultOptionPeriod node, TContext ctx) 
        {
            owner.VisitDefaultOptionPeriod(node, ctx);
        }

        /// Delegate version of TdDefaultOptionPeriod's BeforeChildren method.
        protected override void BeforeChildren(TdDefaultOptionPeriod node, TContext ctx) 
        {
            owner.BeforeChildrenDefaultOptionPeriod(node, ctx);
        }

        /// Delegate version of TdDefaultOptionPeriod's AfterChildren method.
        protected override void AfterChildren(TdDefaultOptionPeriod node, TContext ctx) 
        {
            owner.AfterChildrenDefaultOptionPeriod(node, ctx);
        }

        /// Delegate version of TdDefaultOptionPeriod's EnterNode method.
        protected override void EnterNode(TdDefaultOptionPeriod node, TContext ctx) 
        {
            owner.EnterNodeDefaultOptionPeriod(node, ctx);
        }

        /// Delegate version of TdDefaultOptionPeriod's ExitNode method.
        protected override void ExitNode(TdDefaultOptionPeriod node, TContext ctx) 
        {
            owner.ExitNodeDefaultOptionPeriod(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdDefaultOptionSession
    /// Delegate definition used to register delegates for the TdDefaultOptionSession class
    class DefaultOptionSessionDelegate : Zenletia.Common.Tools.AstDelegate<TdDefaultOptionSession, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public DefaultOptionSessionDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// Delegate version of TdDefaultOptionSession's Visit method.
        protected override void Visit(TdDefaultOptionSession node, TContext ctx) 
        {
            owner.VisitDefaultOptionSession(node, ctx);
        }

        /// Delegate version of TdDefaultOptionSession's BeforeChildren method.
        protected override void BeforeChildren(TdDefaultOptionSession node, TContext ctx) 
        {
            owner.BeforeChildrenDefaultOptionSession(node, ctx);
        }

        /// Delegate version of TdDefaultOptionSession's AfterChildren method.
        protected override void AfterChildren(TdDefaultOptionSession node, TContext ctx) 
        {
            owner.AfterChildrenDefaultOptionSession(node, ctx);
        }

        /// Delegate version of TdDefaultOptionSession's EnterNode method.
        protected override void EnterNode(TdDefaultOptionSession node, TContext ctx) 
        {
            owner.EnterNodeDefaultOptionSession(node, ctx);
        }

        /// Delegate version of TdDefaultOptionSession's ExitNode method.
        protected override void ExitNode(TdDefaultOptionSession node, TContext ctx) 
        {
            owner.ExitNodeDefaultOptionSession(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdDefaultOptionTime
    /// Delegate definition used to register delegates for the TdDefaultOptionTime class
    class DefaultOptionTimeDelegate : Zenletia.Common.Tools.AstDelegate<TdDefaultOptionTime, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public DefaultOptionTimeDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// Delegate version of TdDefaultOptionTime's Visit method.
        protected override void Visit(TdDefaultOptionTime node, TContext ctx) 
        {
            owner.VisitDefaultOptionTime(node, ctx);
        }

        /// Delegate version of TdDefaultOptionTime's BeforeChildren method.
        protected override void BeforeChildren(TdDefaultOptionTime node, TContext ctx) 
        {
            owner.BeforeChildrenDefaultOptionTime(node, ctx);
        }

        /// Delegate version of TdDefaultOptionTime's AfterChildren method.
        protected override void AfterChildren(TdDefaultOptionTime node, TContext ctx) 
        {
            owner.AfterChildrenDefaultOptionTime(node, ctx);
        }

        /// Delegate version of TdDefaultOptionTime's EnterNode method.
        protected override void EnterNode(TdDefaultOptionTime node, TContext ctx) 
        {
            owner.EnterNodeDefaultOptionTime(node, ctx);
        }

        /// Delegate version of TdDefaultOptionTime's ExitNode method.
        protected override void ExitNode(TdDefaultOptionTime node, TContext ctx) 
        {
            owner.ExitNodeDefaultOptionTime(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdAsLiteral
    /// Delegate definition used to register delegates for the TdAsLiteral class
    class AsLiteralDelegate : Zenletia.Common.Tools.AstDelegate<TdAsLiteral, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public AsLiteralDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            // Literal nodes are forwarded like every other type; this adapter does no evaluation
            // of the literal.
            this.owner = owner;
        }

        /// Delegate version of TdAsLiteral's Visit method.
        protected override void Visit(TdAsLiteral node, TContext ctx) 
        {
            owner.VisitAsLiteral(node, ctx);
        }

        /// Delegate version of TdAsLiteral's BeforeChildren method.
        protected override void BeforeChildren(TdAsLiteral node, TContext ctx) 
        {
            owner.BeforeChildrenAsLiteral(node, ctx);
        }

        /// Delegate version of TdAsLiteral's AfterChildren method.
        protected override void AfterChildren(TdAsLiteral node, TContext ctx) 
        {
            owner.AfterChildrenAsLiteral(node, ctx);
        }

        /// Delegate version of TdAsLiteral's EnterNode method.
        protected override void EnterNode(TdAsLiteral node, TContext ctx) 
        {
            owner.EnterNodeAsLiteral(node, ctx);
        }

        /// Delegate version of TdAsLiteral's ExitNode method.
        protected override void ExitNode(TdAsLiteral node, TContext ctx) 
        {
            owner.ExitNodeAsLiteral(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdExprAsLiteral
    /// Delegate definition used to register delegates for the TdExprAsLiteral class
    class ExprAsLiteralDelegate : Zenletia.Common.Tools.AstDelegate<TdExprAsLiteral, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public ExprAsLiteralDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            // Only the provider's ExprAsLiteral handlers see these nodes; the plain AsLiteral
            // handlers are not called for them.
            this.owner = owner;
        }

        /// Delegate version of TdExprAsLiteral's Visit method.
        protected override void Visit(TdExprAsLiteral node, TContext ctx) 
        {
            owner.VisitExprAsLiteral(node, ctx);
        }

        /// Delegate version of TdExprAsLiteral's BeforeChildren method.
        protected override void BeforeChildren(TdExprAsLiteral node, TContext ctx) 
        {
            owner.BeforeChildrenExprAsLiteral(node, ctx);
        }

        /// Delegate version of TdExprAsLiteral's AfterChildren method.
        protected override void AfterChildren(TdExprAsLiteral node, TContext ctx) 
        {
            owner.AfterChildrenExprAsLiteral(node, ctx);
        }

        /// Delegate version of TdExprAsLiteral's EnterNode method.
        protected override void EnterNode(TdExprAsLiteral node, TContext ctx) 
        {
            owner.EnterNodeExprAsLiteral(node, ctx);
        }

        /// Delegate version of TdExprAsLiteral's ExitNode method.
        protected override void ExitNode(TdExprAsLiteral node, TContext ctx) 
        {
            owner.ExitNodeExprAsLiteral(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdLiteralN
    /// Delegate definition used to register delegates for the TdLiteralN class
    class LiteralNDelegate : Zenletia.Common.Tools.AstDelegate<TdLiteralN, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public LiteralNDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// Delegate version of TdLiteralN's Visit method.
        protected override void Visit(TdLiteralN node, TContext ctx) 
        {
            // Forwards to the LiteralN handler, which is distinct from the LiteralNExpr and
            // LiteralNameNExpr handlers.
            owner.VisitLiteralN(node, ctx);
        }

        /// Delegate version of TdLiteralN's BeforeChildren method.
        protected override void BeforeChildren(TdLiteralN node, TContext ctx) 
        {
            owner.BeforeChildrenLiteralN(node, ctx);
        }

        /// Delegate version of TdLiteralN's AfterChildren method.
        protected override void AfterChildren(TdLiteralN node, TContext ctx) 
        {
            owner.AfterChildrenLiteralN(node, ctx);
        }

        /// Delegate version of TdLiteralN's EnterNode method.
        protected override void EnterNode(TdLiteralN node, TContext ctx) 
        {
            owner.EnterNodeLiteralN(node, ctx);
        }

        /// Delegate version of TdLiteralN's ExitNode method.
        protected override void ExitNode(TdLiteralN node, TContext ctx) 
        {
            owner.ExitNodeLiteralN(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdLiteralNameNExpr
    /// Delegate definition used to register delegates for the TdLiteralNameNExpr class
    class LiteralNameNExprDelegate : Zenletia.Common.Tools.AstDelegate<TdLiteralNameNExpr, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public LiteralNameNExprDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// Delegate version of TdLiteralNameNExpr's Visit method.
        protected override void Visit(TdLiteralNameNExpr node, TContext ctx) 
        {
            owner.VisitLiteralNameNExpr(node, ctx);
        }

        /// Delegate version of TdLiteralNameNExpr's BeforeChildren method.
        protected override void BeforeChildren(TdLiteralNameNExpr node, TContext ctx) 
        {
            owner.BeforeChildrenLiteralNameNExpr(node, ctx);
        }

        /// Delegate version of TdLiteralNameNExpr's AfterChildren method.
        protected override void AfterChildren(TdLiteralNameNExpr node, TContext ctx) 
        {
            owner.AfterChildrenLiteralNameNExpr(node, ctx);
        }

        /// Delegate version of TdLiteralNameNExpr's EnterNode method.
        protected override void EnterNode(TdLiteralNameNExpr node, TContext ctx) 
        {
            owner.EnterNodeLiteralNameNExpr(node, ctx);
        }

        /// Delegate version of TdLiteralNameNExpr's ExitNode method.
        protected override void ExitNode(TdLiteralNameNExpr node, TContext ctx) 
        {
            owner.ExitNodeLiteralNameNExpr(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdLiteralNExpr
    /// Delegate definition used to register delegates for the TdLiteralNExpr class
    class LiteralNExprDelegate : Zenletia.Common.Tools.AstDelegate<TdLiteralNExpr, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public LiteralNExprDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// Delegate version of TdLiteralNExpr's Visit method.
        protected override void Visit(TdLiteralNExpr node, TContext ctx) 
        {
            owner.VisitLiteralNExpr(node, ctx);
        }

        /// Delegate version of TdLiteralNExpr's BeforeChildren method.
        protected override void BeforeChildren(TdLiteralNExpr node, TContext ctx) 
        {
            owner.BeforeChildrenLiteralNExpr(node, ctx);
        }

        /// Delegate version of TdLiteralNExpr's AfterChildren method.
        protected override void AfterChildren(TdLiteralNExpr node, TContext ctx) 
        {
            owner.AfterChildrenLiteralNExpr(node, ctx);
        }

        /// Delegate version of TdLiteralNExpr's EnterNode method.
        protected override void EnterNode(TdLiteralNExpr node, TContext ctx) 
        {
            owner.EnterNodeLiteralNExpr(node, ctx);
        }

        /// Delegate version of TdLiteralNExpr's ExitNode method.
        protected override void ExitNode(TdLiteralNExpr node, TContext ctx) 
        {
            owner.ExitNodeLiteralNExpr(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdAccordingToXmlSchemaValuePostArgument
    /// Delegate definition used to register delegates for the TdAccordingToXmlSchemaValuePostArgument class
    class AccordingToXmlSchemaValuePostArgumentDelegate : Zenletia.Common.Tools.AstDelegate<TdAccordingToXmlSchemaValuePostArgument, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public AccordingToXmlSchemaValuePostArgumentDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            // Each post-argument kind has its own adapter and handler set, so changes for one kind
            // do not reach the others.
            this.owner = owner;
        }

        /// Delegate version of TdAccordingToXmlSchemaValuePostArgument's Visit method.
        protected override void Visit(TdAccordingToXmlSchemaValuePostArgument node, TContext ctx) 
        {
            owner.VisitAccordingToXmlSchemaValuePostArgument(node, ctx);
        }

        /// Delegate version of TdAccordingToXmlSchemaValuePostArgument's BeforeChildren method.
        protected override void BeforeChildren(TdAccordingToXmlSchemaValuePostArgument node, TContext ctx) 
        {
            owner.BeforeChildrenAccordingToXmlSchemaValuePostArgument(node, ctx);
        }

        /// Delegate version of TdAccordingToXmlSchemaValuePostArgument's AfterChildren method.
        protected override void AfterChildren(TdAccordingToXmlSchemaValuePostArgument node, TContext ctx) 
        {
            owner.AfterChildrenAccordingToXmlSchemaValuePostArgument(node, ctx);
        }

        /// Delegate version of TdAccordingToXmlSchemaValuePostArgument's EnterNode method.
        protected override void EnterNode(TdAccordingToXmlSchemaValuePostArgument node, TContext ctx) 
        {
            owner.EnterNodeAccordingToXmlSchemaValuePostArgument(node, ctx);
        }

        /// Delegate version of TdAccordingToXmlSchemaValuePostArgument's ExitNode method.
        protected override void ExitNode(TdAccordingToXmlSchemaValuePostArgument node, TContext ctx) 
        {
            owner.ExitNodeAccordingToXmlSchemaValuePostArgument(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdDirectionPostArgument
    /// Delegate definition used to register delegates for the TdDirectionPostArgument class
    class DirectionPostArgumentDelegate : Zenletia.Common.Tools.AstDelegate<TdDirectionPostArgument, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public DirectionPostArgumentDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// Delegate version of TdDirectionPostArgument's Visit method.
        protected override void Visit(TdDirectionPostArgument node, TContext ctx) 
        {
            owner.VisitDirectionPostArgument(node, ctx);
        }

        /// Delegate version of TdDirectionPostArgument's BeforeChildren method.
        protected override void BeforeChildren(TdDirectionPostArgument node, TContext ctx) 
        {
            owner.BeforeChildrenDirectionPostArgument(node, ctx);
        }

        /// Delegate version of TdDirectionPostArgument's AfterChildren method.
        protected override void AfterChildren(TdDirectionPostArgument node, TContext ctx) 
        {
            owner.AfterChildrenDirectionPostArgument(node, ctx);
        }

        /// Delegate version of TdDirectionPostArgument's EnterNode method.
        protected override void EnterNode(TdDirectionPostArgument node, TContext ctx) 
        {
            owner.EnterNodeDirectionPostArgument(node, ctx);
        }

        /// Delegate version of TdDirectionPostArgument's ExitNode method.
        protected override void ExitNode(TdDirectionPostArgument node, TContext ctx) 
        {
            owner.ExitNodeDirectionPostArgument(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdElementExpressionPostArgument
    /// Delegate definition used to register delegates for the TdElementExpressionPostArgument class
    class ElementExpressionPostArgumentDelegate : Zenletia.Common.Tools.AstDelegate<TdElementExpressionPostArgument, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public ElementExpressionPostArgumentDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// Delegate version of TdElementExpressionPostArgument's Visit method.
        protected override void Visit(TdElementExpressionPostArgument node, TContext ctx) 
        {
            owner.VisitElementExpressionPostArgument(node, ctx);
        }

        /// Delegate version of TdElementExpressionPostArgument's BeforeChildren method.
        protected override void BeforeChildren(TdElementExpressionPostArgument node, TContext ctx) 
        {
            owner.BeforeChildrenElementExpressionPostArgument(node, ctx);
        }

        /// Delegate version of TdElementExpressionPostArgument's AfterChildren method.
        protected override void AfterChildren(TdElementExpressionPostArgument node, TContext ctx) 
        {
            owner.AfterChildrenElementExpressionPostArgument(node, ctx);
        }

        /// Delegate version of TdElementExpressionPostArgument's EnterNode method.
        protected override void EnterNode(TdElementExpressionPostArgument node, TContext ctx) 
        {
            owner.EnterNodeElementExpressionPostArgument(node, ctx);
        }

        /// Delegate version of TdElementExpressionPostArgument's ExitNode method.
        protected override void ExitNode(TdElementExpressionPostArgument node, TContext ctx) 
        {
            owner.ExitNodeElementExpressionPostArgument(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdUsingNameValuesPostArgument
    /// Delegate definition used to register delegates for the TdUsingNameValuesPostArgument class
    class UsingNameValuesPostArgumentDelegate : Zenletia.Common.Tools.AstDelegate<TdUsingNameValuesPostArgument, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public UsingNameValuesPostArgumentDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// Delegate version of TdUsingNameValuesPostArgument's Visit method.
        protected override void Visit(TdUsingNameValuesPostArgument node, TContext ctx) 
        {
            owner.VisitUsingNameValuesPostArgument(node, ctx);
        }

        /// Delegate version of TdUsingNameValuesPostArgument's BeforeChildren method.
        protected override void BeforeChildren(TdUsingNameValuesPostArgument node, TContext ctx) 
        {
            owner.BeforeChildrenUsingNameValuesPostArgument(node, ctx);
        }

        /// Delegate version of TdUsingNameValuesPostArgument's AfterChildren method.
        protected override void AfterChildren(TdUsingNameValuesPostArgument node, TContext ctx) 
        {
            owner.AfterChildrenUsingNameValuesPostArgument(node, ctx);
        }

        /// Delegate version of TdUsingNameValuesPostArgument's EnterNode method.
        protected override void EnterNode(TdUsingNameValuesPostArgument node, TContext ctx) 
        {
            owner.EnterNodeUsingNameValuesPostArgument(node, ctx);
        }

        /// Delegate version of TdUsingNameValuesPostArgument's ExitNode method.
        protected override void ExitNode(TdUsingNameValuesPostArgument node, TContext ctx) 
        {
            owner.ExitNodeUsingNameValuesPostArgument(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdWhitespacePostArgument
    /// Delegate definition used to register delegates for the TdWhitespacePostArgument class
    class WhitespacePostArgumentDelegate : Zenletia.Common.Tools.AstDelegate<TdWhitespacePostArgument, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public WhitespacePostArgumentDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// Delegate version of TdWhitespacePostArgument's Visit method.
        protected override void Visit(TdWhitespacePostArgument node, TContext ctx) 
        {
            owner.VisitWhitespacePostArgument(node, ctx);
        }

        /// Delegate version of TdWhitespacePostArgument's BeforeChildren method.
        protected override void BeforeChildren(TdWhitespacePostArgument node, TContext ctx) 
        {
            owner.BeforeChildrenWhitespacePostArgument(node, ctx);
        }

        /// Delegate version of TdWhitespacePostArgument's AfterChildren method.
        protected override void AfterChildren(TdWhitespacePostArgument node, TContext ctx) 
        {
            owner.AfterChildrenWhitespacePostArgument(node, ctx);
        }

        /// Delegate version of TdWhitespacePostArgument's EnterNode method.
        protected override void EnterNode(TdWhitespacePostArgument node, TContext ctx) 
        {
            owner.EnterNodeWhitespacePostArgument(node, ctx);
        }

        /// Delegate version of TdWhitespacePostArgument's ExitNode method.
        protected override void ExitNode(TdWhitespacePostArgument node, TContext ctx) 
        {
            owner.ExitNodeWhitespacePostArgument(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdNamePreArgument
    /// Delegate definition used to register delegates for the TdNamePreArgument class
    class NamePreArgumentDelegate : Zenletia.Common.Tools.AstDelegate<TdNamePreArgument, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public NamePreArgumentDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// Delegate version of TdNamePreArgument's Visit method.
        protected override void Visit(TdNamePreArgument node, TContext ctx) 
        {
            // Pre-argument nodes are forwarded exactly like post-argument nodes; only the target
            // handler name differs.
            owner.VisitNamePreArgument(node, ctx);
        }

        /// Delegate version of TdNamePreArgument's BeforeChildren method.
        protected override void BeforeChildren(TdNamePreArgument node, TContext ctx) 
        {
            owner.BeforeChildrenNamePreArgument(node, ctx);
        }

        /// Delegate version of TdNamePreArgument's AfterChildren method.
        protected override void AfterChildren(TdNamePreArgument node, TContext ctx) 
        {
            owner.AfterChildrenNamePreArgument(node, ctx);
        }

        /// Delegate version of TdNamePreArgument's EnterNode method.
        protected override void EnterNode(TdNamePreArgument node, TContext ctx) 
        {
            owner.EnterNodeNamePreArgument(node, ctx);
        }

        /// Delegate version of TdNamePreArgument's ExitNode method.
        protected override void ExitNode(TdNamePreArgument node, TContext ctx) 
        {
            owner.ExitNodeNamePreArgument(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdOnPreArgument
    /// Delegate definition used to register delegates for the TdOnPreArgument class
    class OnPreArgumentDelegate : Zenletia.Common.Tools.AstDelegate<TdOnPreArgument, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public OnPreArgumentDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            this.owner = owner;
        }

        /// Delegate version of TdOnPreArgument's Visit method.
        protected override void Visit(TdOnPreArgument node, TContext ctx) 
        {
            owner.VisitOnPreArgument(node, ctx);
        }

        /// Delegate version of TdOnPreArgument's BeforeChildren method.
        protected override void BeforeChildren(TdOnPreArgument node, TContext ctx) 
        {
            owner.BeforeChildrenOnPreArgument(node, ctx);
        }

        /// Delegate version of TdOnPreArgument's AfterChildren method.
        protected override void AfterChildren(TdOnPreArgument node, TContext ctx) 
        {
            owner.AfterChildrenOnPreArgument(node, ctx);
        }

        /// Delegate version of TdOnPreArgument's EnterNode method.
        protected override void EnterNode(TdOnPreArgument node, TContext ctx) 
        {
            owner.EnterNodeOnPreArgument(node, ctx);
        }

        /// Delegate version of TdOnPreArgument's ExitNode method.
        protected override void ExitNode(TdOnPreArgument node, TContext ctx) 
        {
            owner.ExitNodeOnPreArgument(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdCharacterSubstrFunctionExpr
    /// Delegate definition used to register delegates for the TdCharacterSubstrFunctionExpr class
    class CharacterSubstrFunctionExprDelegate : Zenletia.Common.Tools.AstDelegate<TdCharacterSubstrFunctionExpr, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public CharacterSubstrFunctionExprDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            // Substring function nodes get a distinct adapter from the separator nodes below, so
            // the function and its separators are handled independently.
            this.owner = owner;
        }

        /// Delegate version of TdCharacterSubstrFunctionExpr's Visit method.
        protected override void Visit(TdCharacterSubstrFunctionExpr node, TContext ctx) 
        {
            owner.VisitCharacterSubstrFunctionExpr(node, ctx);
        }

        /// Delegate version of TdCharacterSubstrFunctionExpr's BeforeChildren method.
        protected override void BeforeChildren(TdCharacterSubstrFunctionExpr node, TContext ctx) 
        {
            owner.BeforeChildrenCharacterSubstrFunctionExpr(node, ctx);
        }

        /// Delegate version of TdCharacterSubstrFunctionExpr's AfterChildren method.
        protected override void AfterChildren(TdCharacterSubstrFunctionExpr node, TContext ctx) 
        {
            owner.AfterChildrenCharacterSubstrFunctionExpr(node, ctx);
        }

        /// Delegate version of TdCharacterSubstrFunctionExpr's EnterNode method.
        protected override void EnterNode(TdCharacterSubstrFunctionExpr node, TContext ctx) 
        {
            owner.EnterNodeCharacterSubstrFunctionExpr(node, ctx);
        }

        /// Delegate version of TdCharacterSubstrFunctionExpr's ExitNode method.
        protected override void ExitNode(TdCharacterSubstrFunctionExpr node, TContext ctx) 
        {
            owner.ExitNodeCharacterSubstrFunctionExpr(node, ctx);
        }
    }
    //-------------------------------------------------------------------------
    // TdSubstrFunctionSeparator
    /// Delegate definition used to register delegates for the TdSubstrFunctionSeparator class
    partial class SubstrFunctionSeparatorDelegate : Zenletia.Common.Tools.AstDelegate<TdSubstrFunctionSeparator, TContext>
    {
        // Delegate Provider reference.
        private readonly TdDelegateProvider<TContext> owner;

        /// Constructor storing the owning provider and passing the Request parameter to the base.
        public SubstrFunctionSeparatorDelegate(TdDelegateProvider<TContext> owner, Zenletia.Common.Visitor.VisitorRequest request) : base(request)
        {
            // Stored for forwarding the separator callbacks defined in this part of the class.
            this.owner = owner;
        }

        /// Delegate version of TdSubstrFunctionSeparator's Visit method.
        protected override void Visit(TdSubstrFunctionSeparator node, TContext ctx) 
        {
            owner.VisitSubstrFunctionSeparator(node, ctx);
        }

        /// Delegate version of TdSubstrFunctionSeparator's BeforeChildren method.
        protected override void BeforeChildren(TdSubstrFunctionSeparator node, TContext ctx) 
        {
            owner.BeforeChildrenSubstrFunctionSeparator(node, ctx);
        }

        /// Delegate version of TdSubstrFunctionSeparator's AfterChildren method.
        protected override void AfterChildren(TdSubstrFunctionSeparator node, TContext ctx) 
        {
            owner.AfterChildrenSubstrFunctionSeparator(node, ctx);
        }

        /// Delegate version of TdSubstrFunctionSeparator's EnterNode method.
        protected override void EnterNode(TdSubstrFunctionSeparator node, TContext ctx) 
        {
            // The node and context are forwarded unchanged to the separator's EnterNode handler.
            owner.EnterNodeSubstrFunctionSeparator(node, ctx);
        }
    }
}
