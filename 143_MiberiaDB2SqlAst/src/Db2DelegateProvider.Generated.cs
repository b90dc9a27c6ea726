/*
 * Routes DB2 syntax-tree callbacks to a provider. Each nested private class derives from
 * AstDelegate for one Db2 node type and overrides traversal hooks among Visit, BeforeChildren,
 * AfterChildren, EnterNode and ExitNode. Each override calls the owner method named after the hook
 * and the node type, passing the same node and context. Most of these classes keep a read-only
 * owner field set by their constructor, and none has any other field, so everything a traversal
 * does for these nodes lives in the provider's methods. When and in what order the hooks fire is
 * decided by AstDelegate and whatever drives it; a delegate only relays.
 */
namespace Miberia.DB2.Sql.Ast
{
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System.Collections.Immutable;

    public abstract partial class Db2DelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        private partial class CurrentMdcRolloutModeDelegate : AstDelegate<Db2CurrentMdcRolloutMode, TContext>
        {
            /// <summary>
            /// The exit of a Db2CurrentMdcRolloutMode node is passed, with its context, to the
            /// owner's ExitNodeCurrentMdcRolloutMode. Because the override is typed to that node,
            /// only nodes of that type are routed here.
            /// </summary>
            protected override void ExitNode(Db2CurrentMdcRolloutMode node, TContext ctx)
            {
                // Nothing is returned or caught here, so an exception thrown by the owner's method
                // propagates out of the hook to whatever invoked it.
                owner.ExitNodeCurrentMdcRolloutMode(node, ctx);
            }
        }

        /// <summary>
        /// Relays Db2CurrentOptimizationProfile hooks. As a class nested in the generic provider,
        /// it shares the provider's TContext, so ctx reaches the owner's hooks with the exact
        /// static type they expect and needs no cast.
        /// </summary>
        private class CurrentOptimizationProfileDelegate : AstDelegate<Db2CurrentOptimizationProfile, TContext>
        {
            /// <summary>
            /// This field is readonly and assigned only in the constructor, so each delegate stays
            /// tied to the provider that built it. Serving a different provider means building a
            /// new delegate.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;

            /// <summary>
            /// The request goes to the AstDelegate base constructor and is not kept here. The owner
            /// is stored without a null check, so a null owner shows up only as a
            /// NullReferenceException on the first forwarded hook.
            /// </summary>
            public CurrentOptimizationProfileDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Every hook here passes node and ctx on unchanged. The delegate neither reads nor
            /// replaces them, so all handling of this node type happens in the owner.
            /// </summary>
            protected override void Visit(Db2CurrentOptimizationProfile node, TContext ctx)
            {
                // A nested type may call the enclosing type's members even when they are private
                // or protected. So the provider's hooks do not have to be public for this
                // forwarding to compile.
                owner.VisitCurrentOptimizationProfile(node, ctx);
            }

            protected override void BeforeChildren(Db2CurrentOptimizationProfile node, TContext ctx)
            {
                owner.BeforeChildrenCurrentOptimizationProfile(node, ctx);
            }

            /// <summary>
            /// Owner method names follow one pattern: the hook name plus the node type without its
            /// Db2 prefix. For example, AfterChildren on Db2CurrentOptimizationProfile becomes
            /// AfterChildrenCurrentOptimizationProfile. Renaming either side without the other
            /// stops the code from compiling.
            /// </summary>
            protected override void AfterChildren(Db2CurrentOptimizationProfile node, TContext ctx)
            {
                owner.AfterChildrenCurrentOptimizationProfile(node, ctx);
            }

            protected override void EnterNode(Db2CurrentOptimizationProfile node, TContext ctx)
            {
                owner.EnterNodeCurrentOptimizationProfile(node, ctx);
            }

            /// <summary>
            /// ExitNode goes to ExitNodeCurrentOptimizationProfile, completing a one-to-one mapping
            /// of hooks to owner methods.
            /// </summary>
            protected override void ExitNode(Db2CurrentOptimizationProfile node, TContext ctx)
            {
                owner.ExitNodeCurrentOptimizationProfile(node, ctx);
            }
        }

        /// <summary>
        /// Relays Db2CurrentPackagePath hooks to the owner. Its forwarding is built the same way as
        /// in its sibling classes, so a change to that pattern has to be repeated in each of them.
        /// </summary>
        private class CurrentPackagePathDelegate : AstDelegate<Db2CurrentPackagePath, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            /// <summary>
            /// Same construction contract as the other relays: the request goes to the base class,
            /// and the owner is kept for the delegate's whole life.
            /// </summary>
            public CurrentPackagePathDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// All hooks return void, so nothing flows back through the delegate. Anything the
            /// owner works out for a Db2CurrentPackagePath node has to be left in ctx or in the
            /// provider itself.
            /// </summary>
            protected override void Visit(Db2CurrentPackagePath node, TContext ctx)
            {
                owner.VisitCurrentPackagePath(node, ctx);
            }

            protected override void BeforeChildren(Db2CurrentPackagePath node, TContext ctx)
            {
                owner.BeforeChildrenCurrentPackagePath(node, ctx);
            }

            protected override void AfterChildren(Db2CurrentPackagePath node, TContext ctx)
            {
                owner.AfterChildrenCurrentPackagePath(node, ctx);
            }

            protected override void EnterNode(Db2CurrentPackagePath node, TContext ctx)
            {
                owner.EnterNodeCurrentPackagePath(node, ctx);
            }

            protected override void ExitNode(Db2CurrentPackagePath node, TContext ctx)
            {
                owner.ExitNodeCurrentPackagePath(node, ctx);
            }
        }

        /// <summary>
        /// Relays Db2CurrentPath hooks. Db2CurrentPath and Db2CurrentPackagePath are separate node
        /// types with separate delegates, so a Db2CurrentPath node reaches VisitCurrentPath and
        /// never VisitCurrentPackagePath.
        /// </summary>
        private class CurrentPathDelegate : AstDelegate<Db2CurrentPath, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public CurrentPathDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The parameter type Db2CurrentPath is fixed by the generic argument given to
            /// AstDelegate. That typing, not a runtime type test, is what selects which owner
            /// method runs.
            /// </summary>
            protected override void Visit(Db2CurrentPath node, TContext ctx)
            {
                owner.VisitCurrentPath(node, ctx);
            }

            protected override void BeforeChildren(Db2CurrentPath node, TContext ctx)
            {
                owner.BeforeChildrenCurrentPath(node, ctx);
            }

            protected override void AfterChildren(Db2CurrentPath node, TContext ctx)
            {
                owner.AfterChildrenCurrentPath(node, ctx);
            }

            /// <summary>
            /// EnterNode and ExitNode are distinct from BeforeChildren and AfterChildren, and each
            /// goes to its own owner method. The relay does not merge, skip or reorder them; it
            /// only maps each hook to one call.
            /// </summary>
            protected override void EnterNode(Db2CurrentPath node, TContext ctx)
            {
                owner.EnterNodeCurrentPath(node, ctx);
            }

            protected override void ExitNode(Db2CurrentPath node, TContext ctx)
            {
                owner.ExitNodeCurrentPath(node, ctx);
            }
        }

        /// <summary>
        /// Relays Db2CurrentQueryOptimization hooks to the owner's matching
        /// CurrentQueryOptimization methods.
        /// </summary>
        private class CurrentQueryOptimizationDelegate : AstDelegate<Db2CurrentQueryOptimization, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public CurrentQueryOptimizationDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The owner is read from the readonly field at call time. Since it cannot change after
            /// construction, every hook of this delegate reaches the same provider.
            /// </summary>
            protected override void Visit(Db2CurrentQueryOptimization node, TContext ctx)
            {
                owner.VisitCurrentQueryOptimization(node, ctx);
            }

            protected override void BeforeChildren(Db2CurrentQueryOptimization node, TContext ctx)
            {
                owner.BeforeChildrenCurrentQueryOptimization(node, ctx);
            }

            protected override void AfterChildren(Db2CurrentQueryOptimization node, TContext ctx)
            {
                owner.AfterChildrenCurrentQueryOptimization(node, ctx);
            }

            protected override void EnterNode(Db2CurrentQueryOptimization node, TContext ctx)
            {
                owner.EnterNodeCurrentQueryOptimization(node, ctx);
            }

            protected override void ExitNode(Db2CurrentQueryOptimization node, TContext ctx)
            {
                owner.ExitNodeCurrentQueryOptimization(node, ctx);
            }
        }

        /// <summary>
        /// Relays Db2CurrentRefreshAge hooks. Like its sibling classes, it holds only the owner
        /// reference and stores nothing per node, so one instance carries no data from one node to
        /// the next.
        /// </summary>
        private class CurrentRefreshAgeDelegate : AstDelegate<Db2CurrentRefreshAge, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public CurrentRefreshAgeDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node argument is forwarded as it is and is not checked for null. How a null node
            /// is handled is up to the owner's VisitCurrentRefreshAge.
            /// </summary>
            protected override void Visit(Db2CurrentRefreshAge node, TContext ctx)
            {
                owner.VisitCurrentRefreshAge(node, ctx);
            }

            protected override void BeforeChildren(Db2CurrentRefreshAge node, TContext ctx)
            {
                owner.BeforeChildrenCurrentRefreshAge(node, ctx);
            }

            protected override void AfterChildren(Db2CurrentRefreshAge node, TContext ctx)
            {
                owner.AfterChildrenCurrentRefreshAge(node, ctx);
            }

            protected override void EnterNode(Db2CurrentRefreshAge node, TContext ctx)
            {
                owner.EnterNodeCurrentRefreshAge(node, ctx);
            }

            protected override void ExitNode(Db2CurrentRefreshAge node, TContext ctx)
            {
                owner.ExitNodeCurrentRefreshAge(node, ctx);
            }
        }

        /// <summary>
        /// Relays Db2CurrentSqlCcflags hooks. The Ccflags spelling carries over unchanged into the
        /// owner method names, as in VisitCurrentSqlCcflags.
        /// </summary>
        private class CurrentSqlCcflagsDelegate : AstDelegate<Db2CurrentSqlCcflags, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public CurrentSqlCcflagsDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2CurrentSqlCcflags node, TContext ctx)
            {
                owner.VisitCurrentSqlCcflags(node, ctx);
            }

            protected override void BeforeChildren(Db2CurrentSqlCcflags node, TContext ctx)
            {
                owner.BeforeChildrenCurrentSqlCcflags(node, ctx);
            }

            protected override void AfterChildren(Db2CurrentSqlCcflags node, TContext ctx)
            {
                owner.AfterChildrenCurrentSqlCcflags(node, ctx);
            }

            protected override void EnterNode(Db2CurrentSqlCcflags node, TContext ctx)
            {
                owner.EnterNodeCurrentSqlCcflags(node, ctx);
            }

            /// <summary>
            /// ExitNode for this type maps to ExitNodeCurrentSqlCcflags. A provider that cares only
            /// about this node's exit still gets every other hook forwarded to its own method.
            /// </summary>
            protected override void ExitNode(Db2CurrentSqlCcflags node, TContext ctx)
            {
                owner.ExitNodeCurrentSqlCcflags(node, ctx);
            }
        }

        /// <summary>
        /// Relays Db2CurrentTemporalBusinessTime hooks. Business time and system time are separate
        /// node types, each with its own delegate and its own set of owner methods.
        /// </summary>
        private class CurrentTemporalBusinessTimeDelegate : AstDelegate<Db2CurrentTemporalBusinessTime, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public CurrentTemporalBusinessTimeDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Node and ctx go to VisitCurrentTemporalBusinessTime untouched. The relay makes no
            /// extra calls before or after.
            /// </summary>
            protected override void Visit(Db2CurrentTemporalBusinessTime node, TContext ctx)
            {
                owner.VisitCurrentTemporalBusinessTime(node, ctx);
            }

            protected override void BeforeChildren(Db2CurrentTemporalBusinessTime node, TContext ctx)
            {
                owner.BeforeChildrenCurrentTemporalBusinessTime(node, ctx);
            }

            protected override void AfterChildren(Db2CurrentTemporalBusinessTime node, TContext ctx)
            {
                owner.AfterChildrenCurrentTemporalBusinessTime(node, ctx);
            }

            protected override void EnterNode(Db2CurrentTemporalBusinessTime node, TContext ctx)
            {
                owner.EnterNodeCurrentTemporalBusinessTime(node, ctx);
            }

            protected override void ExitNode(Db2CurrentTemporalBusinessTime node, TContext ctx)
            {
                owner.ExitNodeCurrentTemporalBusinessTime(node, ctx);
            }
        }

        /// <summary>
        /// Relays Db2CurrentTemporalSystemTime hooks to the owner's CurrentTemporalSystemTime
        /// methods.
        /// </summary>
        private class CurrentTemporalSystemTimeDelegate : AstDelegate<Db2CurrentTemporalSystemTime, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public CurrentTemporalSystemTimeDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// A Db2CurrentTemporalSystemTime node reaches VisitCurrentTemporalSystemTime only,
            /// never the business-time method, because the override's parameter type picks the
            /// relay.
            /// </summary>
            protected override void Visit(Db2CurrentTemporalSystemTime node, TContext ctx)
            {
                owner.VisitCurrentTemporalSystemTime(node, ctx);
            }

            protected override void BeforeChildren(Db2CurrentTemporalSystemTime node, TContext ctx)
            {
                owner.BeforeChildrenCurrentTemporalSystemTime(node, ctx);
            }

            protected override void AfterChildren(Db2CurrentTemporalSystemTime node, TContext ctx)
            {
                owner.AfterChildrenCurrentTemporalSystemTime(node, ctx);
            }

            protected override void EnterNode(Db2CurrentTemporalSystemTime node, TContext ctx)
            {
                owner.EnterNodeCurrentTemporalSystemTime(node, ctx);
            }

            protected override void ExitNode(Db2CurrentTemporalSystemTime node, TContext ctx)
            {
                owner.ExitNodeCurrentTemporalSystemTime(node, ctx);
            }
        }

        /// <summary>
        /// Relays Db2CurrentTimezone hooks. Db2CurrentUnderscoreTimezone has its own relay, so the
        /// two node types go to different owner methods. If both should behave alike, each has to
        /// be handled in the provider.
        /// </summary>
        private class CurrentTimezoneDelegate : AstDelegate<Db2CurrentTimezone, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public CurrentTimezoneDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitCurrentTimezone. A change made there has no effect on nodes of the
            /// Underscore variant.
            /// </summary>
            protected override void Visit(Db2CurrentTimezone node, TContext ctx)
            {
                owner.VisitCurrentTimezone(node, ctx);
            }

            protected override void BeforeChildren(Db2CurrentTimezone node, TContext ctx)
            {
                owner.BeforeChildrenCurrentTimezone(node, ctx);
            }

            protected override void AfterChildren(Db2CurrentTimezone node, TContext ctx)
            {
                owner.AfterChildrenCurrentTimezone(node, ctx);
            }

            protected override void EnterNode(Db2CurrentTimezone node, TContext ctx)
            {
                owner.EnterNodeCurrentTimezone(node, ctx);
            }

            protected override void ExitNode(Db2CurrentTimezone node, TContext ctx)
            {
                owner.ExitNodeCurrentTimezone(node, ctx);
            }
        }

        /// <summary>
        /// Relays Db2CurrentUnderscoreServer hooks. The owner method names keep the Underscore
        /// wording, as in VisitCurrentUnderscoreServer.
        /// </summary>
        private class CurrentUnderscoreServerDelegate : AstDelegate<Db2CurrentUnderscoreServer, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public CurrentUnderscoreServerDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2CurrentUnderscoreServer node, TContext ctx)
            {
                owner.VisitCurrentUnderscoreServer(node, ctx);
            }

            protected override void BeforeChildren(Db2CurrentUnderscoreServer node, TContext ctx)
            {
                owner.BeforeChildrenCurrentUnderscoreServer(node, ctx);
            }

            protected override void AfterChildren(Db2CurrentUnderscoreServer node, TContext ctx)
            {
                owner.AfterChildrenCurrentUnderscoreServer(node, ctx);
            }

            /// <summary>
            /// EnterNode goes to EnterNodeCurrentUnderscoreServer, with the same node and context
            /// the base class passed in.
            /// </summary>
            protected override void EnterNode(Db2CurrentUnderscoreServer node, TContext ctx)
            {
                owner.EnterNodeCurrentUnderscoreServer(node, ctx);
            }

            protected override void ExitNode(Db2CurrentUnderscoreServer node, TContext ctx)
            {
                owner.ExitNodeCurrentUnderscoreServer(node, ctx);
            }
        }

        /// <summary>
        /// Relays Db2CurrentUnderscoreTimezone hooks, kept apart from the Db2CurrentTimezone relay.
        /// For example, a Db2CurrentUnderscoreTimezone node reaches
        /// EnterNodeCurrentUnderscoreTimezone, not EnterNodeCurrentTimezone.
        /// </summary>
        private class CurrentUnderscoreTimezoneDelegate : AstDelegate<Db2CurrentUnderscoreTimezone, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public CurrentUnderscoreTimezoneDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2CurrentUnderscoreTimezone node, TContext ctx)
            {
                owner.VisitCurrentUnderscoreTimezone(node, ctx);
            }

            protected override void BeforeChildren(Db2CurrentUnderscoreTimezone node, TContext ctx)
            {
                owner.BeforeChildrenCurrentUnderscoreTimezone(node, ctx);
            }

            protected override void AfterChildren(Db2CurrentUnderscoreTimezone node, TContext ctx)
            {
                owner.AfterChildrenCurrentUnderscoreTimezone(node, ctx);
            }

            protected override void EnterNode(Db2CurrentUnderscoreTimezone node, TContext ctx)
            {
                owner.EnterNodeCurrentUnderscoreTimezone(node, ctx);
            }

            protected override void ExitNode(Db2CurrentUnderscoreTimezone node, TContext ctx)
            {
                owner.ExitNodeCurrentUnderscoreTimezone(node, ctx);
            }
        }

        /// <summary>
        /// Relays Db2ControlAction hooks to the owner's ControlAction methods.
        /// </summary>
        private class ControlActionDelegate : AstDelegate<Db2ControlAction, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public ControlActionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The Visit hook maps to VisitControlAction. Each hook name here matches its owner
            /// method's prefix exactly.
            /// </summary>
            protected override void Visit(Db2ControlAction node, TContext ctx)
            {
                owner.VisitControlAction(node, ctx);
            }

            protected override void BeforeChildren(Db2ControlAction node, TContext ctx)
            {
                owner.BeforeChildrenControlAction(node, ctx);
            }

            protected override void AfterChildren(Db2ControlAction node, TContext ctx)
            {
                owner.AfterChildrenControlAction(node, ctx);
            }

            protected override void EnterNode(Db2ControlAction node, TContext ctx)
            {
                owner.EnterNodeControlAction(node, ctx);
            }

            protected override void ExitNode(Db2ControlAction node, TContext ctx)
            {
                owner.ExitNodeControlAction(node, ctx);
            }
        }

        /// <summary>
        /// Relays Db2RoleName hooks to the owner's RoleName methods.
        /// </summary>
        private class RoleNameDelegate : AstDelegate<Db2RoleName, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public RoleNameDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The node is typed as Db2RoleName, so the owner receives it without a cast.
            /// </summary>
            protected override void Visit(Db2RoleName node, TContext ctx)
            {
                owner.VisitRoleName(node, ctx);
            }

            protected override void BeforeChildren(Db2RoleName node, TContext ctx)
            {
                owner.BeforeChildrenRoleName(node, ctx);
            }

            protected override void AfterChildren(Db2RoleName node, TContext ctx)
            {
                owner.AfterChildrenRoleName(node, ctx);
            }

            protected override void EnterNode(Db2RoleName node, TContext ctx)
            {
                owner.EnterNodeRoleName(node, ctx);
            }

            protected override void ExitNode(Db2RoleName node, TContext ctx)
            {
                owner.ExitNodeRoleName(node, ctx);
            }
        }

        /// <summary>
        /// Relays Db2ErrorStateWithEscapeCondition hooks. The parenthesized form is a separate node
        /// type, routed by its own relay to its own owner methods.
        /// </summary>
        private class ErrorStateWithEscapeConditionDelegate : AstDelegate<Db2ErrorStateWithEscapeCondition, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public ErrorStateWithEscapeConditionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitErrorStateWithEscapeCondition. Nodes of the parenthesized form
            /// never arrive here.
            /// </summary>
            protected override void Visit(Db2ErrorStateWithEscapeCondition node, TContext ctx)
            {
                owner.VisitErrorStateWithEscapeCondition(node, ctx);
            }

            protected override void BeforeChildren(Db2ErrorStateWithEscapeCondition node, TContext ctx)
            {
                owner.BeforeChildrenErrorStateWithEscapeCondition(node, ctx);
            }

            protected override void AfterChildren(Db2ErrorStateWithEscapeCondition node, TContext ctx)
            {
                owner.AfterChildrenErrorStateWithEscapeCondition(node, ctx);
            }

            protected override void EnterNode(Db2ErrorStateWithEscapeCondition node, TContext ctx)
            {
                owner.EnterNodeErrorStateWithEscapeCondition(node, ctx);
            }

            protected override void ExitNode(Db2ErrorStateWithEscapeCondition node, TContext ctx)
            {
                owner.ExitNodeErrorStateWithEscapeCondition(node, ctx);
            }
        }

        /// <summary>
        /// Relays Db2ErrorStateWithParenthesizedCondition hooks. Handling shared with the escape
        /// form has to be called from both sets of owner methods.
        /// </summary>
        private class ErrorStateWithParenthesizedConditionDelegate : AstDelegate<Db2ErrorStateWithParenthesizedCondition, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public ErrorStateWithParenthesizedConditionDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2ErrorStateWithParenthesizedCondition node, TContext ctx)
            {
                owner.VisitErrorStateWithParenthesizedCondition(node, ctx);
            }

            protected override void BeforeChildren(Db2ErrorStateWithParenthesizedCondition node, TContext ctx)
            {
                owner.BeforeChildrenErrorStateWithParenthesizedCondition(node, ctx);
            }

            protected override void AfterChildren(Db2ErrorStateWithParenthesizedCondition node, TContext ctx)
            {
                owner.AfterChildrenErrorStateWithParenthesizedCondition(node, ctx);
            }

            protected override void EnterNode(Db2ErrorStateWithParenthesizedCondition node, TContext ctx)
            {
                owner.EnterNodeErrorStateWithParenthesizedCondition(node, ctx);
            }

            protected override void ExitNode(Db2ErrorStateWithParenthesizedCondition node, TContext ctx)
            {
                owner.ExitNodeErrorStateWithParenthesizedCondition(node, ctx);
            }
        }

        /// <summary>
        /// Relays Db2SpecificConditionName hooks. The SQLSTATE form, Db2SpecificConditionSqlState,
        /// is routed by its own relay.
        /// </summary>
        private class SpecificConditionNameDelegate : AstDelegate<Db2SpecificConditionName, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public SpecificConditionNameDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2SpecificConditionName node, TContext ctx)
            {
                owner.VisitSpecificConditionName(node, ctx);
            }

            protected override void BeforeChildren(Db2SpecificConditionName node, TContext ctx)
            {
                owner.BeforeChildrenSpecificConditionName(node, ctx);
            }

            protected override void AfterChildren(Db2SpecificConditionName node, TContext ctx)
            {
                owner.AfterChildrenSpecificConditionName(node, ctx);
            }

            protected override void EnterNode(Db2SpecificConditionName node, TContext ctx)
            {
                owner.EnterNodeSpecificConditionName(node, ctx);
            }

            protected override void ExitNode(Db2SpecificConditionName node, TContext ctx)
            {
                owner.ExitNodeSpecificConditionName(node, ctx);
            }
        }

        /// <summary>
        /// Relays Db2SpecificConditionSqlState hooks to the owner's SpecificConditionSqlState
        /// methods.
        /// </summary>
        private class SpecificConditionSqlStateDelegate : AstDelegate<Db2SpecificConditionSqlState, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public SpecificConditionSqlStateDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Only Db2SpecificConditionSqlState nodes reach VisitSpecificConditionSqlState through
            /// this override; the name form goes to VisitSpecificConditionName.
            /// </summary>
            protected override void Visit(Db2SpecificConditionSqlState node, TContext ctx)
            {
                owner.VisitSpecificConditionSqlState(node, ctx);
            }

            protected override void BeforeChildren(Db2SpecificConditionSqlState node, TContext ctx)
            {
                owner.BeforeChildrenSpecificConditionSqlState(node, ctx);
            }

            protected override void AfterChildren(Db2SpecificConditionSqlState node, TContext ctx)
            {
                owner.AfterChildrenSpecificConditionSqlState(node, ctx);
            }

            protected override void EnterNode(Db2SpecificConditionSqlState node, TContext ctx)
            {
                owner.EnterNodeSpecificConditionSqlState(node, ctx);
            }

            protected override void ExitNode(Db2SpecificConditionSqlState node, TContext ctx)
            {
                owner.ExitNodeSpecificConditionSqlState(node, ctx);
            }
        }

        /// <summary>
        /// Relays Db2InsertIntoValues hooks to the owner's InsertIntoValues methods.
        /// </summary>
        private class InsertIntoValuesDelegate : AstDelegate<Db2InsertIntoValues, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public InsertIntoValuesDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2InsertIntoValues node, TContext ctx)
            {
                owner.VisitInsertIntoValues(node, ctx);
            }

            protected override void BeforeChildren(Db2InsertIntoValues node, TContext ctx)
            {
                owner.BeforeChildrenInsertIntoValues(node, ctx);
            }

            protected override void AfterChildren(Db2InsertIntoValues node, TContext ctx)
            {
                owner.AfterChildrenInsertIntoValues(node, ctx);
            }

            protected override void EnterNode(Db2InsertIntoValues node, TContext ctx)
            {
                owner.EnterNodeInsertIntoValues(node, ctx);
            }

            protected override void ExitNode(Db2InsertIntoValues node, TContext ctx)
            {
                owner.ExitNodeInsertIntoValues(node, ctx);
            }
        }

        /// <summary>
        /// Relays Db2InsertionQueryTarget hooks to the owner's InsertionQueryTarget methods.
        /// </summary>
        private class InsertionQueryTargetDelegate : AstDelegate<Db2InsertionQueryTarget, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public InsertionQueryTargetDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2InsertionQueryTarget node, TContext ctx)
            {
                owner.VisitInsertionQueryTarget(node, ctx);
            }

            protected override void BeforeChildren(Db2InsertionQueryTarget node, TContext ctx)
            {
                owner.BeforeChildrenInsertionQueryTarget(node, ctx);
            }

            protected override void AfterChildren(Db2InsertionQueryTarget node, TContext ctx)
            {
                owner.AfterChildrenInsertionQueryTarget(node, ctx);
            }

            protected override void EnterNode(Db2InsertionQueryTarget node, TContext ctx)
            {
                owner.EnterNodeInsertionQueryTarget(node, ctx);
            }

            protected override void ExitNode(Db2InsertionQueryTarget node, TContext ctx)
            {
                owner.ExitNodeInsertionQueryTarget(node, ctx);
            }
        }

        /// <summary>
        /// Relays Db2InsertStatement hooks. Each insert-related node type has its own relay, so
        /// each one gets its own calls to the owner.
        /// </summary>
        private class InsertStatementDelegate : AstDelegate<Db2InsertStatement, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public InsertStatementDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitInsertStatement. This delegate adds no handling of its own for this
            /// node.
            /// </summary>
            protected override void Visit(Db2InsertStatement node, TContext ctx)
            {
                owner.VisitInsertStatement(node, ctx);
            }

            protected override void BeforeChildren(Db2InsertStatement node, TContext ctx)
            {
                owner.BeforeChildrenInsertStatement(node, ctx);
            }

            protected override void AfterChildren(Db2InsertStatement node, TContext ctx)
            {
                owner.AfterChildrenInsertStatement(node, ctx);
            }

            protected override void EnterNode(Db2InsertStatement node, TContext ctx)
            {
                owner.EnterNodeInsertStatement(node, ctx);
            }

            protected override void ExitNode(Db2InsertStatement node, TContext ctx)
            {
                owner.ExitNodeInsertStatement(node, ctx);
            }
        }

        /// <summary>
        /// Relays Db2DiffB hooks. The name carries over as it stands into the owner methods, as in
        /// VisitDiffB.
        /// </summary>
        private class DiffBDelegate : AstDelegate<Db2DiffB, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public DiffBDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2DiffB node, TContext ctx)
            {
                owner.VisitDiffB(node, ctx);
            }

            protected override void BeforeChildren(Db2DiffB node, TContext ctx)
            {
                owner.BeforeChildrenDiffB(node, ctx);
            }

            protected override void AfterChildren(Db2DiffB node, TContext ctx)
            {
                owner.AfterChildrenDiffB(node, ctx);
            }

            protected override void EnterNode(Db2DiffB node, TContext ctx)
            {
                owner.EnterNodeDiffB(node, ctx);
            }

            protected override void ExitNode(Db2DiffB node, TContext ctx)
            {
                owner.ExitNodeDiffB(node, ctx);
            }
        }

        /// <summary>
        /// Relays Db2GtEqB hooks. Db2GtEqB and Db2GtEqC are distinct types, so a Db2GtEqC node goes
        /// to VisitGtEqC and never to VisitGtEqB.
        /// </summary>
        private class GtEqBDelegate : AstDelegate<Db2GtEqB, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public GtEqBDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2GtEqB node, TContext ctx)
            {
                owner.VisitGtEqB(node, ctx);
            }

            protected override void BeforeChildren(Db2GtEqB node, TContext ctx)
            {
                owner.BeforeChildrenGtEqB(node, ctx);
            }

            protected override void AfterChildren(Db2GtEqB node, TContext ctx)
            {
                owner.AfterChildrenGtEqB(node, ctx);
            }

            protected override void EnterNode(Db2GtEqB node, TContext ctx)
            {
                owner.EnterNodeGtEqB(node, ctx);
            }

            protected override void ExitNode(Db2GtEqB node, TContext ctx)
            {
                owner.ExitNodeGtEqB(node, ctx);
            }
        }

        /// <summary>
        /// Relays Db2GtEqC hooks to the owner's GtEqC methods.
        /// </summary>
        private class GtEqCDelegate : AstDelegate<Db2GtEqC, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public GtEqCDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2GtEqC node, TContext ctx)
            {
                owner.VisitGtEqC(node, ctx);
            }

            protected override void BeforeChildren(Db2GtEqC node, TContext ctx)
            {
                owner.BeforeChildrenGtEqC(node, ctx);
            }

            protected override void AfterChildren(Db2GtEqC node, TContext ctx)
            {
                owner.AfterChildrenGtEqC(node, ctx);
            }

            protected override void EnterNode(Db2GtEqC node, TContext ctx)
            {
                owner.EnterNodeGtEqC(node, ctx);
            }

            protected override void ExitNode(Db2GtEqC node, TContext ctx)
            {
                owner.ExitNodeGtEqC(node, ctx);
            }
        }

        /// <summary>
        /// Relays Db2LtEqB hooks. Like the GtEq pair, the B and C forms are separate types with
        /// separate owner methods.
        /// </summary>
        private class LtEqBDelegate : AstDelegate<Db2LtEqB, TContext>
        {
            private readonly Db2DelegateProvider<TContext> owner;

            public LtEqBDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(Db2LtEqB node, TContext ctx)
            {
                owner.VisitLtEqB(node, ctx);
            }

            protected override void BeforeChildren(Db2LtEqB node, TContext ctx)
            {
                owner.BeforeChildrenLtEqB(node, ctx);
            }

            protected override void AfterChildren(Db2LtEqB node, TContext ctx)
            {
                owner.AfterChildrenLtEqB(node, ctx);
            }

            protected override void EnterNode(Db2LtEqB node, TContext ctx)
            {
                owner.EnterNodeLtEqB(node, ctx);
            }

            protected override void ExitNode(Db2LtEqB node, TContext ctx)
            {
                owner.ExitNodeLtEqB(node, ctx);
            }
        }

        private partial class LtEqCDelegate : AstDelegate<Db2LtEqC, TContext>
        {
            /// <summary>
            /// Owner reference for the Db2LtEqC relay, set once in the constructor and read by each
            /// override below.
            /// </summary>
            private readonly Db2DelegateProvider<TContext> owner;

            public LtEqCDelegate(Db2DelegateProvider<TContext> owner, VisitorRequest request) : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Forwards to VisitLtEqC. As in every relay here, the node and ctx are passed through
            /// unchanged.
            /// </summary>
            protected override void Visit(Db2LtEqC node, TContext ctx)
            {
                owner.VisitLtEqC(node, ctx);
            }

            protected override void BeforeChildren(Db2LtEqC node, TContext ctx)
            {
                owner.BeforeChildrenLtEqC(node, ctx);
            }

            protected override void AfterChildren(Db2LtEqC node, TContext ctx)
            {
                owner.AfterChildrenLtEqC(node, ctx);
            }

            /// <summary>
            /// EnterNode goes to EnterNodeLtEqC. This is the last override in this class body.
            /// </summary>
            protected override void EnterNode(Db2LtEqC node, TContext ctx)
            {
                owner.EnterNodeLtEqC(node, ctx);
            }
        }
    }
}
