/*
 * Turns generic AST visitor hooks into calls on per-node-type methods of SqlDelegateProvider. Each
 * nested private class derives from AstDelegate, closed over one Sql node type and the provider's
 * TContext, and overrides hooks such as Visit, BeforeChildren, AfterChildren, EnterNode and
 * ExitNode. Each override calls the owner method named for that hook plus the node type without
 * its Sql prefix; for example, ExitNode on a SqlGrantStatement calls owner.ExitNodeGrantStatement.
 * The node types handled are named for GRANT and REVOKE statements, date-time value functions, and
 * DECLARE and assignment constructs. The delegates add no logic of their own, so all behavior
 * lives in the owner's methods, while when each hook fires is decided by the AstDelegate base and
 * its caller.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST;

public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
{
    private partial class GrantedByGrantorDelegate : AstDelegate<SqlGrantedByGrantor, TContext>
    {
        /// <summary>
        /// Passes the exit hook for a SqlGrantedByGrantor node to the owner's
        /// ExitNodeGrantedByGrantor, with node and ctx unchanged. The hook returns nothing, so any
        /// outcome has to be left in ctx or in the owner.
        /// </summary>
        protected override void ExitNode(SqlGrantedByGrantor node, TContext ctx)
        {
            owner.ExitNodeGrantedByGrantor(node, ctx);
        }
    }

    /// <summary>
    /// Binds SqlGrantOptionFor to the provider's TContext. Because each override takes a typed node
    /// parameter, the base can reach these overrides only with a SqlGrantOptionFor, and each hook
    /// names the owner method for that one type.
    /// </summary>
    private class GrantOptionForDelegate : AstDelegate<SqlGrantOptionFor, TContext>
    {
        /// <summary>
        /// Readonly, so the delegate stays tied to the one provider passed to its constructor. The
        /// hooks use it without a null check, so a null owner shows up as a NullReferenceException
        /// on the first hook call rather than at construction.
        /// </summary>
        private readonly SqlDelegateProvider<TContext> owner;
        /// <summary>
        /// The visitor request goes straight to the AstDelegate base constructor. This class keeps
        /// no copy of it, so only the base decides what the request controls.
        /// </summary>
        public GrantOptionForDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            // The owner has to be passed in explicitly because a nested C# class has no implicit
            // reference to an instance of its enclosing class.
            this.owner = owner;
        }
        /// <summary>
        /// Each override is a single call: node and ctx pass through exactly as received, and
        /// nothing runs before or after it, so the owner's method alone defines the effect.
        /// </summary>
        protected override void Visit(SqlGrantOptionFor node, TContext ctx)
        {
            owner.VisitGrantOptionFor(node, ctx);
        }
        /// <summary>
        /// Calls an owner method distinct from the one Visit calls. The hook name is kept as the
        /// prefix of the owner method name, so each hook of each node type reaches its own method.
        /// </summary>
        protected override void BeforeChildren(SqlGrantOptionFor node, TContext ctx)
        {
            owner.BeforeChildrenGrantOptionFor(node, ctx);
        }
        protected override void AfterChildren(SqlGrantOptionFor node, TContext ctx)
        {
            owner.AfterChildrenGrantOptionFor(node, ctx);
        }
        /// <summary>
        /// If TContext is a value type, the owner receives a copy of ctx, and changes it makes to
        /// that copy are not seen by the caller of this hook; with a reference type, both see the
        /// same object.
        /// </summary>
        protected override void EnterNode(SqlGrantOptionFor node, TContext ctx)
        {
            owner.EnterNodeGrantOptionFor(node, ctx);
        }
        protected override void ExitNode(SqlGrantOptionFor node, TContext ctx)
        {
            owner.ExitNodeGrantOptionFor(node, ctx);
        }
    }

    /// <summary>
    /// Built the same way as the SqlGrantOptionFor delegate above: a constructor that stores the
    /// owner, and five one-line overrides, each calling the owner method named for that hook
    /// followed by GrantStatement.
    /// </summary>
    private class GrantStatementDelegate : AstDelegate<SqlGrantStatement, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public GrantStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Nested classes can call any member of SqlDelegateProvider, including private and
        /// protected ones, so the owner's per-type methods do not need to be public for this call
        /// to compile.
        /// </summary>
        protected override void Visit(SqlGrantStatement node, TContext ctx)
        {
            owner.VisitGrantStatement(node, ctx);
        }
        protected override void BeforeChildren(SqlGrantStatement node, TContext ctx)
        {
            owner.BeforeChildrenGrantStatement(node, ctx);
        }
        protected override void AfterChildren(SqlGrantStatement node, TContext ctx)
        {
            owner.AfterChildrenGrantStatement(node, ctx);
        }
        protected override void EnterNode(SqlGrantStatement node, TContext ctx)
        {
            owner.EnterNodeGrantStatement(node, ctx);
        }
        /// <summary>
        /// A value returned by the owner method, if it has one, is discarded here, since the call
        /// is a bare statement inside a void override.
        /// </summary>
        protected override void ExitNode(SqlGrantStatement node, TContext ctx)
        {
            owner.ExitNodeGrantStatement(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SqlObjectName. TContext is the type parameter of the enclosing class, so one
    /// provider fixes the context type for all of its nested delegates, and ctx is never cast along
    /// the way.
    /// </summary>
    private class ObjectNameDelegate : AstDelegate<SqlObjectName, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public ObjectNameDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Node and context are forwarded in the same argument order as every other hook in this
        /// file: node first, then ctx.
        /// </summary>
        protected override void Visit(SqlObjectName node, TContext ctx)
        {
            owner.VisitObjectName(node, ctx);
        }
        protected override void BeforeChildren(SqlObjectName node, TContext ctx)
        {
            owner.BeforeChildrenObjectName(node, ctx);
        }
        protected override void AfterChildren(SqlObjectName node, TContext ctx)
        {
            owner.AfterChildrenObjectName(node, ctx);
        }
        protected override void EnterNode(SqlObjectName node, TContext ctx)
        {
            owner.EnterNodeObjectName(node, ctx);
        }
        protected override void ExitNode(SqlObjectName node, TContext ctx)
        {
            owner.ExitNodeObjectName(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SqlObjectPrivilege. Its hooks return void and ignore any result from the owner,
    /// so an owner method that wants to affect later nodes must record that in ctx or in provider
    /// state.
    /// </summary>
    private class ObjectPrivilegeDelegate : AstDelegate<SqlObjectPrivilege, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public ObjectPrivilegeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Nothing is wrapped in try or catch, so an exception from the owner method propagates out
        /// of this hook to whatever invoked it.
        /// </summary>
        protected override void Visit(SqlObjectPrivilege node, TContext ctx)
        {
            owner.VisitObjectPrivilege(node, ctx);
        }
        protected override void BeforeChildren(SqlObjectPrivilege node, TContext ctx)
        {
            owner.BeforeChildrenObjectPrivilege(node, ctx);
        }
        protected override void AfterChildren(SqlObjectPrivilege node, TContext ctx)
        {
            owner.AfterChildrenObjectPrivilege(node, ctx);
        }
        protected override void EnterNode(SqlObjectPrivilege node, TContext ctx)
        {
            owner.EnterNodeObjectPrivilege(node, ctx);
        }
        protected override void ExitNode(SqlObjectPrivilege node, TContext ctx)
        {
            owner.ExitNodeObjectPrivilege(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SqlPrivilegedObject. Each of its five overrides maps one-to-one onto an owner
    /// method, so renaming or removing any of those PrivilegedObject methods on the provider breaks
    /// compilation here.
    /// </summary>
    private class PrivilegedObjectDelegate : AstDelegate<SqlPrivilegedObject, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public PrivilegedObjectDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(SqlPrivilegedObject node, TContext ctx)
        {
            owner.VisitPrivilegedObject(node, ctx);
        }
        protected override void BeforeChildren(SqlPrivilegedObject node, TContext ctx)
        {
            owner.BeforeChildrenPrivilegedObject(node, ctx);
        }
        protected override void AfterChildren(SqlPrivilegedObject node, TContext ctx)
        {
            owner.AfterChildrenPrivilegedObject(node, ctx);
        }
        /// <summary>
        /// EnterNode and ExitNode go to separate owner methods, so work started in
        /// EnterNodePrivilegedObject can be paired with cleanup in ExitNodePrivilegedObject through
        /// state kept in ctx.
        /// </summary>
        protected override void EnterNode(SqlPrivilegedObject node, TContext ctx)
        {
            owner.EnterNodePrivilegedObject(node, ctx);
        }
        protected override void ExitNode(SqlPrivilegedObject node, TContext ctx)
        {
            owner.ExitNodePrivilegedObject(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SqlPrivilegedObjectNames. The node type appears both as the generic argument
    /// and in every override signature, so changing one without the other stops the overrides from
    /// matching the base.
    /// </summary>
    private class PrivilegedObjectNamesDelegate : AstDelegate<SqlPrivilegedObjectNames, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public PrivilegedObjectNamesDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Same pass-through as the other hooks; this delegate inspects neither the node nor its
        /// children.
        /// </summary>
        protected override void Visit(SqlPrivilegedObjectNames node, TContext ctx)
        {
            owner.VisitPrivilegedObjectNames(node, ctx);
        }
        protected override void BeforeChildren(SqlPrivilegedObjectNames node, TContext ctx)
        {
            owner.BeforeChildrenPrivilegedObjectNames(node, ctx);
        }
        protected override void AfterChildren(SqlPrivilegedObjectNames node, TContext ctx)
        {
            owner.AfterChildrenPrivilegedObjectNames(node, ctx);
        }
        protected override void EnterNode(SqlPrivilegedObjectNames node, TContext ctx)
        {
            owner.EnterNodePrivilegedObjectNames(node, ctx);
        }
        protected override void ExitNode(SqlPrivilegedObjectNames node, TContext ctx)
        {
            owner.ExitNodePrivilegedObjectNames(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SqlPrivileges. Supporting another node type follows this pattern: derive from
    /// AstDelegate with that node type, store the owner, and forward each hook to a matching owner
    /// method.
    /// </summary>
    private class PrivilegesDelegate : AstDelegate<SqlPrivileges, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public PrivilegesDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// The owner method receives the node already typed as SqlPrivileges, so it needs no type
        /// test or cast.
        /// </summary>
        protected override void Visit(SqlPrivileges node, TContext ctx)
        {
            owner.VisitPrivileges(node, ctx);
        }
        protected override void BeforeChildren(SqlPrivileges node, TContext ctx)
        {
            owner.BeforeChildrenPrivileges(node, ctx);
        }
        protected override void AfterChildren(SqlPrivileges node, TContext ctx)
        {
            owner.AfterChildrenPrivileges(node, ctx);
        }
        protected override void EnterNode(SqlPrivileges node, TContext ctx)
        {
            owner.EnterNodePrivileges(node, ctx);
        }
        protected override void ExitNode(SqlPrivileges node, TContext ctx)
        {
            owner.ExitNodePrivileges(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SqlPublicRole. The overrides are independent one-line forwards, so which of
    /// them fire for a node, and in what order, depends on the AstDelegate base, not on anything in
    /// this class.
    /// </summary>
    private class PublicRoleDelegate : AstDelegate<SqlPublicRole, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public PublicRoleDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(SqlPublicRole node, TContext ctx)
        {
            owner.VisitPublicRole(node, ctx);
        }
        protected override void BeforeChildren(SqlPublicRole node, TContext ctx)
        {
            owner.BeforeChildrenPublicRole(node, ctx);
        }
        protected override void AfterChildren(SqlPublicRole node, TContext ctx)
        {
            owner.AfterChildrenPublicRole(node, ctx);
        }
        protected override void EnterNode(SqlPublicRole node, TContext ctx)
        {
            owner.EnterNodePublicRole(node, ctx);
        }
        protected override void ExitNode(SqlPublicRole node, TContext ctx)
        {
            owner.ExitNodePublicRole(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SqlRevokeOperationOption, built like the grant delegates above. Owner method
    /// names use the node type without its Sql prefix; for example, AfterChildren here calls
    /// AfterChildrenRevokeOperationOption.
    /// </summary>
    private class RevokeOperationOptionDelegate : AstDelegate<SqlRevokeOperationOption, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public RevokeOperationOptionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(SqlRevokeOperationOption node, TContext ctx)
        {
            owner.VisitRevokeOperationOption(node, ctx);
        }
        protected override void BeforeChildren(SqlRevokeOperationOption node, TContext ctx)
        {
            owner.BeforeChildrenRevokeOperationOption(node, ctx);
        }
        protected override void AfterChildren(SqlRevokeOperationOption node, TContext ctx)
        {
            owner.AfterChildrenRevokeOperationOption(node, ctx);
        }
        protected override void EnterNode(SqlRevokeOperationOption node, TContext ctx)
        {
            owner.EnterNodeRevokeOperationOption(node, ctx);
        }
        protected override void ExitNode(SqlRevokeOperationOption node, TContext ctx)
        {
            owner.ExitNodeRevokeOperationOption(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SqlRevokeStatement, the revoke counterpart of the SqlGrantStatement delegate.
    /// Each instance holds its own owner reference, and the two share nothing else in this file.
    /// </summary>
    private class RevokeStatementDelegate : AstDelegate<SqlRevokeStatement, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public RevokeStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(SqlRevokeStatement node, TContext ctx)
        {
            // Visit goes to VisitRevokeStatement, not to a grant method, so grant and revoke
            // statements can be handled differently even when both delegates hold the same
            // provider.
            owner.VisitRevokeStatement(node, ctx);
        }
        protected override void BeforeChildren(SqlRevokeStatement node, TContext ctx)
        {
            owner.BeforeChildrenRevokeStatement(node, ctx);
        }
        protected override void AfterChildren(SqlRevokeStatement node, TContext ctx)
        {
            owner.AfterChildrenRevokeStatement(node, ctx);
        }
        protected override void EnterNode(SqlRevokeStatement node, TContext ctx)
        {
            owner.EnterNodeRevokeStatement(node, ctx);
        }
        protected override void ExitNode(SqlRevokeStatement node, TContext ctx)
        {
            owner.ExitNodeRevokeStatement(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SqlRoleName. Apart from whatever its base holds, the owner reference is its
    /// only state, so one instance can forward any number of SqlRoleName nodes without being reset
    /// between them.
    /// </summary>
    private class RoleNameDelegate : AstDelegate<SqlRoleName, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public RoleNameDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(SqlRoleName node, TContext ctx)
        {
            owner.VisitRoleName(node, ctx);
        }
        protected override void BeforeChildren(SqlRoleName node, TContext ctx)
        {
            owner.BeforeChildrenRoleName(node, ctx);
        }
        protected override void AfterChildren(SqlRoleName node, TContext ctx)
        {
            owner.AfterChildrenRoleName(node, ctx);
        }
        protected override void EnterNode(SqlRoleName node, TContext ctx)
        {
            owner.EnterNodeRoleName(node, ctx);
        }
        protected override void ExitNode(SqlRoleName node, TContext ctx)
        {
            owner.ExitNodeRoleName(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SqlRolePrivileges, forwarding all five hooks to the owner's RolePrivileges
    /// methods with arguments unchanged.
    /// </summary>
    private class RolePrivilegesDelegate : AstDelegate<SqlRolePrivileges, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public RolePrivilegesDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Whatever the owner method does with node is visible to later hooks on the same node,
        /// because the same object reference is handed on.
        /// </summary>
        protected override void Visit(SqlRolePrivileges node, TContext ctx)
        {
            owner.VisitRolePrivileges(node, ctx);
        }
        protected override void BeforeChildren(SqlRolePrivileges node, TContext ctx)
        {
            owner.BeforeChildrenRolePrivileges(node, ctx);
        }
        protected override void AfterChildren(SqlRolePrivileges node, TContext ctx)
        {
            owner.AfterChildrenRolePrivileges(node, ctx);
        }
        protected override void EnterNode(SqlRolePrivileges node, TContext ctx)
        {
            owner.EnterNodeRolePrivileges(node, ctx);
        }
        protected override void ExitNode(SqlRolePrivileges node, TContext ctx)
        {
            owner.ExitNodeRolePrivileges(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SqlRoutineDesignator. Its constructor and field follow the same pattern as the
    /// delegates above: the request goes to the base, and the owner is kept readonly.
    /// </summary>
    private class RoutineDesignatorDelegate : AstDelegate<SqlRoutineDesignator, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public RoutineDesignatorDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(SqlRoutineDesignator node, TContext ctx)
        {
            owner.VisitRoutineDesignator(node, ctx);
        }
        protected override void BeforeChildren(SqlRoutineDesignator node, TContext ctx)
        {
            owner.BeforeChildrenRoutineDesignator(node, ctx);
        }
        protected override void AfterChildren(SqlRoutineDesignator node, TContext ctx)
        {
            owner.AfterChildrenRoutineDesignator(node, ctx);
        }
        protected override void EnterNode(SqlRoutineDesignator node, TContext ctx)
        {
            owner.EnterNodeRoutineDesignator(node, ctx);
        }
        protected override void ExitNode(SqlRoutineDesignator node, TContext ctx)
        {
            owner.ExitNodeRoutineDesignator(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SqlRoutinePrivileges, the routine counterpart of the table and role privilege
    /// delegates, each with its own owner method family.
    /// </summary>
    private class RoutinePrivilegesDelegate : AstDelegate<SqlRoutinePrivileges, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public RoutinePrivilegesDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(SqlRoutinePrivileges node, TContext ctx)
        {
            owner.VisitRoutinePrivileges(node, ctx);
        }
        protected override void BeforeChildren(SqlRoutinePrivileges node, TContext ctx)
        {
            owner.BeforeChildrenRoutinePrivileges(node, ctx);
        }
        protected override void AfterChildren(SqlRoutinePrivileges node, TContext ctx)
        {
            owner.AfterChildrenRoutinePrivileges(node, ctx);
        }
        protected override void EnterNode(SqlRoutinePrivileges node, TContext ctx)
        {
            owner.EnterNodeRoutinePrivileges(node, ctx);
        }
        protected override void ExitNode(SqlRoutinePrivileges node, TContext ctx)
        {
            owner.ExitNodeRoutinePrivileges(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SqlRoutineType, forwarding each hook to the owner's RoutineType method of the
    /// same hook name.
    /// </summary>
    private class RoutineTypeDelegate : AstDelegate<SqlRoutineType, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public RoutineTypeDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// As with every override here, the hook itself runs no logic, so a breakpoint belongs in
        /// the owner's VisitRoutineType rather than in this method.
        /// </summary>
        protected override void Visit(SqlRoutineType node, TContext ctx)
        {
            owner.VisitRoutineType(node, ctx);
        }
        protected override void BeforeChildren(SqlRoutineType node, TContext ctx)
        {
            owner.BeforeChildrenRoutineType(node, ctx);
        }
        protected override void AfterChildren(SqlRoutineType node, TContext ctx)
        {
            owner.AfterChildrenRoutineType(node, ctx);
        }
        protected override void EnterNode(SqlRoutineType node, TContext ctx)
        {
            owner.EnterNodeRoutineType(node, ctx);
        }
        protected override void ExitNode(SqlRoutineType node, TContext ctx)
        {
            owner.ExitNodeRoutineType(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SqlTablePrivileges, forwarding all five hooks to the owner's TablePrivileges
    /// methods.
    /// </summary>
    private class TablePrivilegesDelegate : AstDelegate<SqlTablePrivileges, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public TablePrivilegesDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(SqlTablePrivileges node, TContext ctx)
        {
            owner.VisitTablePrivileges(node, ctx);
        }
        protected override void BeforeChildren(SqlTablePrivileges node, TContext ctx)
        {
            owner.BeforeChildrenTablePrivileges(node, ctx);
        }
        protected override void AfterChildren(SqlTablePrivileges node, TContext ctx)
        {
            owner.AfterChildrenTablePrivileges(node, ctx);
        }
        protected override void EnterNode(SqlTablePrivileges node, TContext ctx)
        {
            owner.EnterNodeTablePrivileges(node, ctx);
        }
        protected override void ExitNode(SqlTablePrivileges node, TContext ctx)
        {
            owner.ExitNodeTablePrivileges(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SqlWithGrantOption. It is separate from the SqlGrantOptionFor delegate, so the
    /// two node types reach different owner methods.
    /// </summary>
    private class WithGrantOptionDelegate : AstDelegate<SqlWithGrantOption, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public WithGrantOptionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(SqlWithGrantOption node, TContext ctx)
        {
            owner.VisitWithGrantOption(node, ctx);
        }
        protected override void BeforeChildren(SqlWithGrantOption node, TContext ctx)
        {
            owner.BeforeChildrenWithGrantOption(node, ctx);
        }
        protected override void AfterChildren(SqlWithGrantOption node, TContext ctx)
        {
            owner.AfterChildrenWithGrantOption(node, ctx);
        }
        protected override void EnterNode(SqlWithGrantOption node, TContext ctx)
        {
            owner.EnterNodeWithGrantOption(node, ctx);
        }
        protected override void ExitNode(SqlWithGrantOption node, TContext ctx)
        {
            owner.ExitNodeWithGrantOption(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SqlWithHierarchyOption, forwarding each hook to the matching
    /// WithHierarchyOption method on the owner.
    /// </summary>
    private class WithHierarchyOptionDelegate : AstDelegate<SqlWithHierarchyOption, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public WithHierarchyOptionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(SqlWithHierarchyOption node, TContext ctx)
        {
            owner.VisitWithHierarchyOption(node, ctx);
        }
        protected override void BeforeChildren(SqlWithHierarchyOption node, TContext ctx)
        {
            owner.BeforeChildrenWithHierarchyOption(node, ctx);
        }
        protected override void AfterChildren(SqlWithHierarchyOption node, TContext ctx)
        {
            owner.AfterChildrenWithHierarchyOption(node, ctx);
        }
        protected override void EnterNode(SqlWithHierarchyOption node, TContext ctx)
        {
            owner.EnterNodeWithHierarchyOption(node, ctx);
        }
        protected override void ExitNode(SqlWithHierarchyOption node, TContext ctx)
        {
            owner.ExitNodeWithHierarchyOption(node, ctx);
        }
    }

    /// <summary>
    /// From here the delegates cover node types named for date-time value functions. They are built
    /// exactly like the grant and revoke delegates: a readonly owner and one-line forwards.
    /// </summary>
    private class DateTimeValueFunctionDelegate : AstDelegate<SqlDateTimeValueFunction, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public DateTimeValueFunctionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(SqlDateTimeValueFunction node, TContext ctx)
        {
            owner.VisitDateTimeValueFunction(node, ctx);
        }
        protected override void BeforeChildren(SqlDateTimeValueFunction node, TContext ctx)
        {
            owner.BeforeChildrenDateTimeValueFunction(node, ctx);
        }
        protected override void AfterChildren(SqlDateTimeValueFunction node, TContext ctx)
        {
            owner.AfterChildrenDateTimeValueFunction(node, ctx);
        }
        protected override void EnterNode(SqlDateTimeValueFunction node, TContext ctx)
        {
            owner.EnterNodeDateTimeValueFunction(node, ctx);
        }
        protected override void ExitNode(SqlDateTimeValueFunction node, TContext ctx)
        {
            owner.ExitNodeDateTimeValueFunction(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SqlDateTimeValueFunctionKeyword, kept apart from the SqlDateTimeValueFunction
    /// delegate so that the keyword node and its enclosing function node reach separate owner
    /// methods.
    /// </summary>
    private class DateTimeValueFunctionKeywordDelegate : AstDelegate<SqlDateTimeValueFunctionKeyword, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public DateTimeValueFunctionKeywordDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(SqlDateTimeValueFunctionKeyword node, TContext ctx)
        {
            owner.VisitDateTimeValueFunctionKeyword(node, ctx);
        }
        protected override void BeforeChildren(SqlDateTimeValueFunctionKeyword node, TContext ctx)
        {
            owner.BeforeChildrenDateTimeValueFunctionKeyword(node, ctx);
        }
        protected override void AfterChildren(SqlDateTimeValueFunctionKeyword node, TContext ctx)
        {
            owner.AfterChildrenDateTimeValueFunctionKeyword(node, ctx);
        }
        protected override void EnterNode(SqlDateTimeValueFunctionKeyword node, TContext ctx)
        {
            owner.EnterNodeDateTimeValueFunctionKeyword(node, ctx);
        }
        protected override void ExitNode(SqlDateTimeValueFunctionKeyword node, TContext ctx)
        {
            owner.ExitNodeDateTimeValueFunctionKeyword(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SqlDateTimeValueOption, forwarding all five hooks with node and ctx unchanged.
    /// </summary>
    private class DateTimeValueOptionDelegate : AstDelegate<SqlDateTimeValueOption, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public DateTimeValueOptionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(SqlDateTimeValueOption node, TContext ctx)
        {
            owner.VisitDateTimeValueOption(node, ctx);
        }
        protected override void BeforeChildren(SqlDateTimeValueOption node, TContext ctx)
        {
            owner.BeforeChildrenDateTimeValueOption(node, ctx);
        }
        protected override void AfterChildren(SqlDateTimeValueOption node, TContext ctx)
        {
            owner.AfterChildrenDateTimeValueOption(node, ctx);
        }
        protected override void EnterNode(SqlDateTimeValueOption node, TContext ctx)
        {
            owner.EnterNodeDateTimeValueOption(node, ctx);
        }
        protected override void ExitNode(SqlDateTimeValueOption node, TContext ctx)
        {
            owner.ExitNodeDateTimeValueOption(node, ctx);
        }
    }

    /// <summary>
    /// From here the delegates cover node types named for assignments and declarations.
    /// SqlAssignDefault and SqlAssignEqual each get their own delegate and owner method family.
    /// </summary>
    private class AssignDefaultDelegate : AstDelegate<SqlAssignDefault, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public AssignDefaultDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(SqlAssignDefault node, TContext ctx)
        {
            owner.VisitAssignDefault(node, ctx);
        }
        protected override void BeforeChildren(SqlAssignDefault node, TContext ctx)
        {
            owner.BeforeChildrenAssignDefault(node, ctx);
        }
        protected override void AfterChildren(SqlAssignDefault node, TContext ctx)
        {
            owner.AfterChildrenAssignDefault(node, ctx);
        }
        protected override void EnterNode(SqlAssignDefault node, TContext ctx)
        {
            owner.EnterNodeAssignDefault(node, ctx);
        }
        protected override void ExitNode(SqlAssignDefault node, TContext ctx)
        {
            owner.ExitNodeAssignDefault(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SqlAssignEqual. Since its hooks mirror those of the SqlAssignDefault delegate,
    /// the owner can handle both assignment forms with parallel methods.
    /// </summary>
    private class AssignEqualDelegate : AstDelegate<SqlAssignEqual, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public AssignEqualDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(SqlAssignEqual node, TContext ctx)
        {
            owner.VisitAssignEqual(node, ctx);
        }
        protected override void BeforeChildren(SqlAssignEqual node, TContext ctx)
        {
            owner.BeforeChildrenAssignEqual(node, ctx);
        }
        protected override void AfterChildren(SqlAssignEqual node, TContext ctx)
        {
            owner.AfterChildrenAssignEqual(node, ctx);
        }
        protected override void EnterNode(SqlAssignEqual node, TContext ctx)
        {
            owner.EnterNodeAssignEqual(node, ctx);
        }
        protected override void ExitNode(SqlAssignEqual node, TContext ctx)
        {
            owner.ExitNodeAssignEqual(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SqlDeclarationItemCommaList, distinct from the plain SqlDeclarationItemList
    /// delegate below, so each list form reaches its own owner methods.
    /// </summary>
    private class DeclarationItemCommaListDelegate : AstDelegate<SqlDeclarationItemCommaList, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public DeclarationItemCommaListDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(SqlDeclarationItemCommaList node, TContext ctx)
        {
            owner.VisitDeclarationItemCommaList(node, ctx);
        }
        protected override void BeforeChildren(SqlDeclarationItemCommaList node, TContext ctx)
        {
            owner.BeforeChildrenDeclarationItemCommaList(node, ctx);
        }
        protected override void AfterChildren(SqlDeclarationItemCommaList node, TContext ctx)
        {
            owner.AfterChildrenDeclarationItemCommaList(node, ctx);
        }
        protected override void EnterNode(SqlDeclarationItemCommaList node, TContext ctx)
        {
            owner.EnterNodeDeclarationItemCommaList(node, ctx);
        }
        protected override void ExitNode(SqlDeclarationItemCommaList node, TContext ctx)
        {
            owner.ExitNodeDeclarationItemCommaList(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SqlDeclarationItemList, forwarding each hook to the owner's DeclarationItemList
    /// methods.
    /// </summary>
    private class DeclarationItemListDelegate : AstDelegate<SqlDeclarationItemList, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public DeclarationItemListDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(SqlDeclarationItemList node, TContext ctx)
        {
            owner.VisitDeclarationItemList(node, ctx);
        }
        protected override void BeforeChildren(SqlDeclarationItemList node, TContext ctx)
        {
            owner.BeforeChildrenDeclarationItemList(node, ctx);
        }
        protected override void AfterChildren(SqlDeclarationItemList node, TContext ctx)
        {
            owner.AfterChildrenDeclarationItemList(node, ctx);
        }
        protected override void EnterNode(SqlDeclarationItemList node, TContext ctx)
        {
            owner.EnterNodeDeclarationItemList(node, ctx);
        }
        protected override void ExitNode(SqlDeclarationItemList node, TContext ctx)
        {
            owner.ExitNodeDeclarationItemList(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SqlDeclarationItemWithSemiColon, forwarding all five hooks to the owner with
    /// arguments unchanged.
    /// </summary>
    private class DeclarationItemWithSemiColonDelegate : AstDelegate<SqlDeclarationItemWithSemiColon, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public DeclarationItemWithSemiColonDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(SqlDeclarationItemWithSemiColon node, TContext ctx)
        {
            owner.VisitDeclarationItemWithSemiColon(node, ctx);
        }
        protected override void BeforeChildren(SqlDeclarationItemWithSemiColon node, TContext ctx)
        {
            owner.BeforeChildrenDeclarationItemWithSemiColon(node, ctx);
        }
        protected override void AfterChildren(SqlDeclarationItemWithSemiColon node, TContext ctx)
        {
            owner.AfterChildrenDeclarationItemWithSemiColon(node, ctx);
        }
        protected override void EnterNode(SqlDeclarationItemWithSemiColon node, TContext ctx)
        {
            owner.EnterNodeDeclarationItemWithSemiColon(node, ctx);
        }
        protected override void ExitNode(SqlDeclarationItemWithSemiColon node, TContext ctx)
        {
            owner.ExitNodeDeclarationItemWithSemiColon(node, ctx);
        }
    }

    /// <summary>
    /// Delegate for SqlDeclareStatement, forwarding each hook to the owner's DeclareStatement
    /// method of the same hook name.
    /// </summary>
    private class DeclareStatementDelegate : AstDelegate<SqlDeclareStatement, TContext>
    {
        private readonly SqlDelegateProvider<TContext> owner;
        public DeclareStatementDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        protected override void Visit(SqlDeclareStatement node, TContext ctx)
        {
            owner.VisitDeclareStatement(node, ctx);
        }
        protected override void BeforeChildren(SqlDeclareStatement node, TContext ctx)
        {
            owner.BeforeChildrenDeclareStatement(node, ctx);
        }
        protected override void AfterChildren(SqlDeclareStatement node, TContext ctx)
        {
            owner.AfterChildrenDeclareStatement(node, ctx);
        }
        protected override void EnterNode(SqlDeclareStatement node, TContext ctx)
        {
            owner.EnterNodeDeclareStatement(node, ctx);
        }
        /// <summary>
        /// Calls ExitNodeDeclareStatement on the same owner that received the matching EnterNode
        /// call for this delegate, since the owner field cannot be reassigned after construction.
        /// </summary>
        protected override void ExitNode(SqlDeclareStatement node, TContext ctx)
        {
            owner.ExitNodeDeclareStatement(node, ctx);
        }
    }

    private partial class LocalVariableAssignExpressionDelegate : AstDelegate<SqlLocalVariableAssignExpression, TContext>
    {
        /// <summary>
        /// Holds the provider whose LocalVariableAssignExpression methods this delegate calls, set
        /// once in the constructor.
        /// </summary>
        private readonly SqlDelegateProvider<TContext> owner;
        /// <summary>
        /// Passes the request to the AstDelegate base unchanged, the same way as the other
        /// delegates in this file.
        /// </summary>
        public LocalVariableAssignExpressionDelegate(SqlDelegateProvider<TContext> owner, VisitorRequest request)
            : base(request)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Forwards the visit for a SqlLocalVariableAssignExpression node to the owner, with node
        /// and ctx unchanged.
        /// </summary>
        protected override void Visit(SqlLocalVariableAssignExpression node, TContext ctx)
        {
            owner.VisitLocalVariableAssignExpression(node, ctx);
        }
        /// <summary>
        /// Calls BeforeChildrenLocalVariableAssignExpression, separate from the Visit target above,
        /// so the owner can treat the two hooks differently for this node type.
        /// </summary>
        protected override void BeforeChildren(SqlLocalVariableAssignExpression node, TContext ctx)
        {
            owner.BeforeChildrenLocalVariableAssignExpression(node, ctx);
        }
    }

}
