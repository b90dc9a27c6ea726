/*
 * Routes visitor callbacks for several kinds of T-SQL syntax tree nodes into per-node-type methods
 * on the enclosing TSqlDelegateProvider. The node kinds cover login and role alteration, index and
 * hash bucket clauses, column alteration and data retention options. Each nested class derives
 * from AstDelegate for exactly one node type and is built from the owning provider and a
 * VisitorRequest. The request goes to the base class and the provider is kept as owner. The
 * overridden hooks Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode pass the typed
 * node and the caller's context to the provider method named with the same prefix and node name.
 * The AstDelegate base decides when and in what order those hooks fire, and the delegates keep no
 * state of their own beyond the owner reference.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        private partial class AlterLoginStatementDelegate : AstDelegate<TSqlAlterLoginStatement, TContext>
        {
            /// <summary>
            /// The VisitorRequest is handed straight to the AstDelegate base. The provider
            /// reference is what lets every hook below reach the per-node handlers, because the
            /// delegate itself carries no handling logic.
            /// </summary>
            public AlterLoginStatementDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                // Assigned once here and not checked for null. A null provider would only show up
                // as a NullReferenceException when the base class first invokes one of the hooks.
                this.owner = owner;
            }

            /// <summary>
            /// Pure forwarding. Overriding VisitAlterLoginStatement on the provider is the single
            /// place to change what a visit of this node type does.
            /// </summary>
            protected override void Visit(TSqlAlterLoginStatement node, TContext ctx)
            {
                owner.VisitAlterLoginStatement(node, ctx);
            }


            /// <summary>
            /// The base class chooses when this runs relative to the node's children. The node and
            /// context go through untouched, so the provider sees the same context object in all
            /// five hooks for one node.
            /// </summary>
            protected override void BeforeChildren(TSqlAlterLoginStatement node, TContext ctx)
            {
                owner.BeforeChildrenAlterLoginStatement(node,ctx);
            }

            /// <summary>
            /// Counterpart of BeforeChildren. Any state the provider pushed onto ctx before the
            /// children were walked can be read back or unwound here.
            /// </summary>
            protected override void AfterChildren(TSqlAlterLoginStatement node, TContext ctx)
            {
                owner.AfterChildrenAlterLoginStatement(node,ctx);
            }

            /// <summary>
            /// Forwards the entry event. Keeping it separate from Visit lets a provider react to
            /// reaching the node without also handling the visit itself.
            /// </summary>
            protected override void EnterNode(TSqlAlterLoginStatement node, TContext ctx)
            {
                owner.EnterNodeAlterLoginStatement(node,ctx);
            }

            /// <summary>
            /// Forwards the exit event. Pairing it with EnterNodeAlterLoginStatement gives the
            /// provider a bracket around everything the base class does for this node.
            /// </summary>
            protected override void ExitNode(TSqlAlterLoginStatement node, TContext ctx)
            {
                owner.ExitNodeAlterLoginStatement(node,ctx);
            }
        }

        /// <summary>
        /// Same forwarding shape for TSqlCheckOnOff nodes. Being nested inside the provider lets it
        /// call the provider's handler methods even if they are not public.
        /// </summary>
        private class CheckOnOffDelegate : AstDelegate<TSqlCheckOnOff, TContext>
        {
            /// <summary>
            /// Readonly, so once construction finishes this delegate stays bound to the same
            /// provider for its whole lifetime.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            /// <summary>
            /// The delegate takes no node data at construction. The node and context arrive only
            /// through the hook parameters on each call.
            /// </summary>
            public CheckOnOffDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// The typed node parameter means the provider receives TSqlCheckOnOff directly and
            /// needs no cast of its own.
            /// </summary>
            protected override void Visit(TSqlCheckOnOff node, TContext ctx)
            {
                owner.VisitCheckOnOff(node, ctx);
            }


            /// <summary>
            /// ctx is the only channel for sharing data between this hook and the others, since the
            /// delegate stores nothing per call.
            /// </summary>
            protected override void BeforeChildren(TSqlCheckOnOff node, TContext ctx)
            {
                owner.BeforeChildrenCheckOnOff(node,ctx);
            }

            protected override void AfterChildren(TSqlCheckOnOff node, TContext ctx)
            {
                owner.AfterChildrenCheckOnOff(node,ctx);
            }

            protected override void EnterNode(TSqlCheckOnOff node, TContext ctx)
            {
                owner.EnterNodeCheckOnOff(node,ctx);
            }

            protected override void ExitNode(TSqlCheckOnOff node, TContext ctx)
            {
                owner.ExitNodeCheckOnOff(node,ctx);
            }
        }
        /// <summary>
        /// Routes TSqlNoCredential nodes. Like its siblings, it returns nothing from any hook, so
        /// every effect of visiting happens through the provider or ctx.
        /// </summary>
        private class NoCredentialDelegate : AstDelegate<TSqlNoCredential, TContext>
        {
            /// <summary>
            /// The provider receiving every NoCredential hook. Replacing it requires building a new
            /// delegate, because the field is readonly.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            public NoCredentialDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlNoCredential node, TContext ctx)
            {
                // Delegates the whole visit. Any decision about whether children are processed
                // lies with the base class, not with this call.
                owner.VisitNoCredential(node, ctx);
            }


            protected override void BeforeChildren(TSqlNoCredential node, TContext ctx)
            {
                owner.BeforeChildrenNoCredential(node,ctx);
            }

            protected override void AfterChildren(TSqlNoCredential node, TContext ctx)
            {
                owner.AfterChildrenNoCredential(node,ctx);
            }

            protected override void EnterNode(TSqlNoCredential node, TContext ctx)
            {
                owner.EnterNodeNoCredential(node,ctx);
            }

            protected override void ExitNode(TSqlNoCredential node, TContext ctx)
            {
                owner.ExitNodeNoCredential(node,ctx);
            }
        }
        /// <summary>
        /// Routes TSqlOldPassword nodes through the same five hooks to the provider's OldPassword
        /// methods.
        /// </summary>
        private class OldPasswordDelegate : AstDelegate<TSqlOldPassword, TContext>
        {
            /// <summary>
            /// Set from the constructor argument without validation, as in every delegate whose
            /// constructor appears here.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            public OldPasswordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlOldPassword node, TContext ctx)
            {
                // Visit receives the node statically typed as TSqlOldPassword, so the overload
                // chosen on the provider is fixed at compile time.
                owner.VisitOldPassword(node, ctx);
            }


            protected override void BeforeChildren(TSqlOldPassword node, TContext ctx)
            {
                owner.BeforeChildrenOldPassword(node,ctx);
            }

            protected override void AfterChildren(TSqlOldPassword node, TContext ctx)
            {
                owner.AfterChildrenOldPassword(node,ctx);
            }

            protected override void EnterNode(TSqlOldPassword node, TContext ctx)
            {
                owner.EnterNodeOldPassword(node,ctx);
            }

            protected override void ExitNode(TSqlOldPassword node, TContext ctx)
            {
                owner.ExitNodeOldPassword(node,ctx);
            }
        }
        /// <summary>
        /// Routes TSqlPasswordOption nodes to the provider's PasswordOption handlers.
        /// </summary>
        private class PasswordOptionDelegate : AstDelegate<TSqlPasswordOption, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public PasswordOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            /// <summary>
            /// A provider that needs the option's parent must get it from ctx or the node itself.
            /// This delegate passes only the node and the context.
            /// </summary>
            protected override void Visit(TSqlPasswordOption node, TContext ctx)
            {
                owner.VisitPasswordOption(node, ctx);
            }


            /// <summary>
            /// Runs before the child walk as scheduled by the base class. Work done here is visible
            /// to the children's hooks through the shared ctx.
            /// </summary>
            protected override void BeforeChildren(TSqlPasswordOption node, TContext ctx)
            {
                owner.BeforeChildrenPasswordOption(node,ctx);
            }

            protected override void AfterChildren(TSqlPasswordOption node, TContext ctx)
            {
                owner.AfterChildrenPasswordOption(node,ctx);
            }

            protected override void EnterNode(TSqlPasswordOption node, TContext ctx)
            {
                owner.EnterNodePasswordOption(node,ctx);
            }

            protected override void ExitNode(TSqlPasswordOption node, TContext ctx)
            {
                owner.ExitNodePasswordOption(node,ctx);
            }
        }
        /// <summary>
        /// Routes TSqlSetOptionAssign nodes to the matching SetOptionAssign handlers.
        /// </summary>
        private class SetOptionAssignDelegate : AstDelegate<TSqlSetOptionAssign, TContext>
        {
            /// <summary>
            /// Shared by all five hooks of this delegate. Calls for different nodes of this type
            /// reach the same provider instance.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            public SetOptionAssignDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlSetOptionAssign node, TContext ctx)
            {
                owner.VisitSetOptionAssign(node, ctx);
            }


            /// <summary>
            /// Because ctx is passed by value of its type parameter, a value-type TContext would
            /// give the provider a copy. Mutable shared state therefore needs a reference-type
            /// context.
            /// </summary>
            protected override void BeforeChildren(TSqlSetOptionAssign node, TContext ctx)
            {
                owner.BeforeChildrenSetOptionAssign(node,ctx);
            }

            protected override void AfterChildren(TSqlSetOptionAssign node, TContext ctx)
            {
                owner.AfterChildrenSetOptionAssign(node,ctx);
            }

            protected override void EnterNode(TSqlSetOptionAssign node, TContext ctx)
            {
                owner.EnterNodeSetOptionAssign(node,ctx);
            }

            protected override void ExitNode(TSqlSetOptionAssign node, TContext ctx)
            {
                owner.ExitNodeSetOptionAssign(node,ctx);
            }
        }
        /// <summary>
        /// Routes TSqlSetPassword nodes to the SetPassword handlers.
        /// </summary>
        private class SetPasswordDelegate : AstDelegate<TSqlSetPassword, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public SetPasswordDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlSetPassword node, TContext ctx)
            {
                // No argument is altered before forwarding, so the provider sees exactly the node
                // the base class dispatched.
                owner.VisitSetPassword(node, ctx);
            }


            protected override void BeforeChildren(TSqlSetPassword node, TContext ctx)
            {
                owner.BeforeChildrenSetPassword(node,ctx);
            }

            protected override void AfterChildren(TSqlSetPassword node, TContext ctx)
            {
                owner.AfterChildrenSetPassword(node,ctx);
            }

            protected override void EnterNode(TSqlSetPassword node, TContext ctx)
            {
                owner.EnterNodeSetPassword(node,ctx);
            }

            protected override void ExitNode(TSqlSetPassword node, TContext ctx)
            {
                owner.ExitNodeSetPassword(node,ctx);
            }
        }
        /// <summary>
        /// Routes TSqlStatusOption nodes to the StatusOption handlers.
        /// </summary>
        private class StatusOptionDelegate : AstDelegate<TSqlStatusOption, TContext>
        {
            /// <summary>
            /// The provider reference used by every StatusOption hook. It is private to this
            /// delegate and cannot be swapped after construction.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            public StatusOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlStatusOption node, TContext ctx)
            {
                owner.VisitStatusOption(node, ctx);
            }


            /// <summary>
            /// The delegate forwards in both directions around the child walk. A provider can leave
            /// either BeforeChildren or AfterChildren as a no-op without affecting the other.
            /// </summary>
            protected override void BeforeChildren(TSqlStatusOption node, TContext ctx)
            {
                owner.BeforeChildrenStatusOption(node,ctx);
            }

            protected override void AfterChildren(TSqlStatusOption node, TContext ctx)
            {
                owner.AfterChildrenStatusOption(node,ctx);
            }

            protected override void EnterNode(TSqlStatusOption node, TContext ctx)
            {
                owner.EnterNodeStatusOption(node,ctx);
            }

            protected override void ExitNode(TSqlStatusOption node, TContext ctx)
            {
                owner.ExitNodeStatusOption(node,ctx);
            }
        }
        /// <summary>
        /// Routes TSqlWithAlterLoginOption nodes to the WithAlterLoginOption handlers.
        /// </summary>
        private class WithAlterLoginOptionDelegate : AstDelegate<TSqlWithAlterLoginOption, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public WithAlterLoginOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlWithAlterLoginOption node, TContext ctx)
            {
                // The node type here is distinct from TSqlAlterLoginStatement. The statement and
                // its WITH option reach different provider methods even when one contains the
                // other.
                owner.VisitWithAlterLoginOption(node, ctx);
            }


            protected override void BeforeChildren(TSqlWithAlterLoginOption node, TContext ctx)
            {
                owner.BeforeChildrenWithAlterLoginOption(node,ctx);
            }

            protected override void AfterChildren(TSqlWithAlterLoginOption node, TContext ctx)
            {
                owner.AfterChildrenWithAlterLoginOption(node,ctx);
            }

            protected override void EnterNode(TSqlWithAlterLoginOption node, TContext ctx)
            {
                owner.EnterNodeWithAlterLoginOption(node,ctx);
            }

            protected override void ExitNode(TSqlWithAlterLoginOption node, TContext ctx)
            {
                owner.ExitNodeWithAlterLoginOption(node,ctx);
            }
        }
        /// <summary>
        /// Routes TSqlAlterRoleMember nodes to the AlterRoleMember handlers.
        /// </summary>
        private class AlterRoleMemberDelegate : AstDelegate<TSqlAlterRoleMember, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public AlterRoleMemberDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlAlterRoleMember node, TContext ctx)
            {
                // Member changes and renames use separate delegates, so a provider can handle
                // TSqlAlterRoleMember and TSqlAlterRoleWithName independently.
                owner.VisitAlterRoleMember(node, ctx);
            }


            protected override void BeforeChildren(TSqlAlterRoleMember node, TContext ctx)
            {
                owner.BeforeChildrenAlterRoleMember(node,ctx);
            }

            protected override void AfterChildren(TSqlAlterRoleMember node, TContext ctx)
            {
                owner.AfterChildrenAlterRoleMember(node,ctx);
            }

            protected override void EnterNode(TSqlAlterRoleMember node, TContext ctx)
            {
                owner.EnterNodeAlterRoleMember(node,ctx);
            }

            protected override void ExitNode(TSqlAlterRoleMember node, TContext ctx)
            {
                owner.ExitNodeAlterRoleMember(node,ctx);
            }
        }
        /// <summary>
        /// Routes TSqlAlterRoleWithName nodes to the AlterRoleWithName handlers.
        /// </summary>
        private class AlterRoleWithNameDelegate : AstDelegate<TSqlAlterRoleWithName, TContext>
        {
            /// <summary>
            /// Readonly provider reference, assigned in the constructor below and used by every
            /// hook of this delegate.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            public AlterRoleWithNameDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlAlterRoleWithName node, TContext ctx)
            {
                owner.VisitAlterRoleWithName(node, ctx);
            }


            protected override void BeforeChildren(TSqlAlterRoleWithName node, TContext ctx)
            {
                owner.BeforeChildrenAlterRoleWithName(node,ctx);
            }

            protected override void AfterChildren(TSqlAlterRoleWithName node, TContext ctx)
            {
                owner.AfterChildrenAlterRoleWithName(node,ctx);
            }

            protected override void EnterNode(TSqlAlterRoleWithName node, TContext ctx)
            {
                owner.EnterNodeAlterRoleWithName(node,ctx);
            }

            protected override void ExitNode(TSqlAlterRoleWithName node, TContext ctx)
            {
                owner.ExitNodeAlterRoleWithName(node,ctx);
            }
        }
        /// <summary>
        /// Routes TSqlAddClusteredBody nodes to the AddClusteredBody handlers.
        /// </summary>
        private class AddClusteredBodyDelegate : AstDelegate<TSqlAddClusteredBody, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public AddClusteredBodyDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlAddClusteredBody node, TContext ctx)
            {
                // Clustered and nonclustered bodies have separate delegates and separate provider
                // methods. A change to one does not affect the other.
                owner.VisitAddClusteredBody(node, ctx);
            }


            protected override void BeforeChildren(TSqlAddClusteredBody node, TContext ctx)
            {
                owner.BeforeChildrenAddClusteredBody(node,ctx);
            }

            protected override void AfterChildren(TSqlAddClusteredBody node, TContext ctx)
            {
                owner.AfterChildrenAddClusteredBody(node,ctx);
            }

            protected override void EnterNode(TSqlAddClusteredBody node, TContext ctx)
            {
                owner.EnterNodeAddClusteredBody(node,ctx);
            }

            protected override void ExitNode(TSqlAddClusteredBody node, TContext ctx)
            {
                owner.ExitNodeAddClusteredBody(node,ctx);
            }
        }
        /// <summary>
        /// Routes TSqlAddFileGroupBody nodes to the AddFileGroupBody handlers.
        /// </summary>
        private class AddFileGroupBodyDelegate : AstDelegate<TSqlAddFileGroupBody, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public AddFileGroupBodyDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlAddFileGroupBody node, TContext ctx)
            {
                owner.VisitAddFileGroupBody(node, ctx);
            }


            protected override void BeforeChildren(TSqlAddFileGroupBody node, TContext ctx)
            {
                // Forwarded before the children are walked. The provider can prepare ctx for the
                // nodes nested in this body.
                owner.BeforeChildrenAddFileGroupBody(node,ctx);
            }

            protected override void AfterChildren(TSqlAddFileGroupBody node, TContext ctx)
            {
                owner.AfterChildrenAddFileGroupBody(node,ctx);
            }

            protected override void EnterNode(TSqlAddFileGroupBody node, TContext ctx)
            {
                owner.EnterNodeAddFileGroupBody(node,ctx);
            }

            protected override void ExitNode(TSqlAddFileGroupBody node, TContext ctx)
            {
                owner.ExitNodeAddFileGroupBody(node,ctx);
            }
        }
        /// <summary>
        /// Routes TSqlAddIndexClause nodes to the AddIndexClause handlers.
        /// </summary>
        private class AddIndexClauseDelegate : AstDelegate<TSqlAddIndexClause, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public AddIndexClauseDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlAddIndexClause node, TContext ctx)
            {
                // The index clause and the bodies it may contain each reach their own provider
                // method. A provider that only overrides this one still gets calls for nested
                // nodes through their own delegates' hooks.
                owner.VisitAddIndexClause(node, ctx);
            }


            protected override void BeforeChildren(TSqlAddIndexClause node, TContext ctx)
            {
                owner.BeforeChildrenAddIndexClause(node,ctx);
            }

            protected override void AfterChildren(TSqlAddIndexClause node, TContext ctx)
            {
                owner.AfterChildrenAddIndexClause(node,ctx);
            }

            protected override void EnterNode(TSqlAddIndexClause node, TContext ctx)
            {
                owner.EnterNodeAddIndexClause(node,ctx);
            }

            protected override void ExitNode(TSqlAddIndexClause node, TContext ctx)
            {
                owner.ExitNodeAddIndexClause(node,ctx);
            }
        }
        /// <summary>
        /// Routes TSqlAddNonClusteredBody nodes to the AddNonClusteredBody handlers.
        /// </summary>
        private class AddNonClusteredBodyDelegate : AstDelegate<TSqlAddNonClusteredBody, TContext>
        {
            /// <summary>
            /// The provider whose AddNonClusteredBody methods receive every hook call from this
            /// delegate.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            public AddNonClusteredBodyDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlAddNonClusteredBody node, TContext ctx)
            {
                owner.VisitAddNonClusteredBody(node, ctx);
            }


            protected override void BeforeChildren(TSqlAddNonClusteredBody node, TContext ctx)
            {
                owner.BeforeChildrenAddNonClusteredBody(node,ctx);
            }

            protected override void AfterChildren(TSqlAddNonClusteredBody node, TContext ctx)
            {
                owner.AfterChildrenAddNonClusteredBody(node,ctx);
            }

            protected override void EnterNode(TSqlAddNonClusteredBody node, TContext ctx)
            {
                owner.EnterNodeAddNonClusteredBody(node,ctx);
            }

            protected override void ExitNode(TSqlAddNonClusteredBody node, TContext ctx)
            {
                owner.ExitNodeAddNonClusteredBody(node,ctx);
            }
        }
        /// <summary>
        /// Routes TSqlBucketClause nodes to the BucketClause handlers.
        /// </summary>
        private class BucketClauseDelegate : AstDelegate<TSqlBucketClause, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public BucketClauseDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlBucketClause node, TContext ctx)
            {
                // Bucket, hash bucket and nonclustered hash bucket clauses are three distinct node
                // types here. Each forwards to its own set of provider methods, with no sharing
                // between them.
                owner.VisitBucketClause(node, ctx);
            }


            protected override void BeforeChildren(TSqlBucketClause node, TContext ctx)
            {
                owner.BeforeChildrenBucketClause(node,ctx);
            }

            protected override void AfterChildren(TSqlBucketClause node, TContext ctx)
            {
                owner.AfterChildrenBucketClause(node,ctx);
            }

            protected override void EnterNode(TSqlBucketClause node, TContext ctx)
            {
                owner.EnterNodeBucketClause(node,ctx);
            }

            protected override void ExitNode(TSqlBucketClause node, TContext ctx)
            {
                owner.ExitNodeBucketClause(node,ctx);
            }
        }
        /// <summary>
        /// Routes TSqlHashBucketClause nodes to the HashBucketClause handlers.
        /// </summary>
        private class HashBucketClauseDelegate : AstDelegate<TSqlHashBucketClause, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public HashBucketClauseDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlHashBucketClause node, TContext ctx)
            {
                // The Visit body matches its siblings exactly. Only the node type and the name of
                // the provider method differ.
                owner.VisitHashBucketClause(node, ctx);
            }

            protected override void BeforeChildren(TSqlHashBucketClause node, TContext ctx)
            {
                owner.BeforeChildrenHashBucketClause(node,ctx);
            }

            protected override void AfterChildren(TSqlHashBucketClause node, TContext ctx)
            {
                owner.AfterChildrenHashBucketClause(node,ctx);
            }

            protected override void EnterNode(TSqlHashBucketClause node, TContext ctx)
            {
                owner.EnterNodeHashBucketClause(node,ctx);
            }

            protected override void ExitNode(TSqlHashBucketClause node, TContext ctx)
            {
                owner.ExitNodeHashBucketClause(node,ctx);
            }
        }
        /// <summary>
        /// Routes TSqlNonClusteredClause nodes to the NonClusteredClause handlers.
        /// </summary>
        private class NonClusteredClauseDelegate : AstDelegate<TSqlNonClusteredClause, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public NonClusteredClauseDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlNonClusteredClause node, TContext ctx)
            {
                // Forwarding keeps the node's static type, so the provider overload for
                // TSqlNonClusteredClause is the one chosen.
                owner.VisitNonClusteredClause(node, ctx);
            }


            protected override void BeforeChildren(TSqlNonClusteredClause node, TContext ctx)
            {
                owner.BeforeChildrenNonClusteredClause(node,ctx);
            }

            protected override void AfterChildren(TSqlNonClusteredClause node, TContext ctx)
            {
                owner.AfterChildrenNonClusteredClause(node,ctx);
            }

            protected override void EnterNode(TSqlNonClusteredClause node, TContext ctx)
            {
                owner.EnterNodeNonClusteredClause(node,ctx);
            }

            protected override void ExitNode(TSqlNonClusteredClause node, TContext ctx)
            {
                owner.ExitNodeNonClusteredClause(node,ctx);
            }
        }
        /// <summary>
        /// Routes TSqlNonClusteredHashBucketClause nodes to their own handlers, separate from the
        /// plain hash bucket clause.
        /// </summary>
        private class NonClusteredHashBucketClauseDelegate : AstDelegate<TSqlNonClusteredHashBucketClause, TContext>
        {
            /// <summary>
            /// Readonly provider reference shared by the five hooks below.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;

            public NonClusteredHashBucketClauseDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlNonClusteredHashBucketClause node, TContext ctx)
            {
                owner.VisitNonClusteredHashBucketClause(node, ctx);
            }


            protected override void BeforeChildren(TSqlNonClusteredHashBucketClause node, TContext ctx)
            {
                owner.BeforeChildrenNonClusteredHashBucketClause(node,ctx);
            }

            protected override void AfterChildren(TSqlNonClusteredHashBucketClause node, TContext ctx)
            {
                owner.AfterChildrenNonClusteredHashBucketClause(node,ctx);
            }

            protected override void EnterNode(TSqlNonClusteredHashBucketClause node, TContext ctx)
            {
                owner.EnterNodeNonClusteredHashBucketClause(node,ctx);
            }

            protected override void ExitNode(TSqlNonClusteredHashBucketClause node, TContext ctx)
            {
                owner.ExitNodeNonClusteredHashBucketClause(node,ctx);
            }
        }
        /// <summary>
        /// Routes TSqlAlterColumnAddDropColumnMaskedOption nodes to the handlers named after that
        /// node type.
        /// </summary>
        private class AlterColumnAddDropColumnMaskedOptionDelegate : AstDelegate<TSqlAlterColumnAddDropColumnMaskedOption, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public AlterColumnAddDropColumnMaskedOptionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlAlterColumnAddDropColumnMaskedOption node, TContext ctx)
            {
                // The masked-option and column-property variants of add/drop have separate
                // delegates. Each reaches a provider method carrying its full node name.
                owner.VisitAlterColumnAddDropColumnMaskedOption(node, ctx);
            }


            protected override void BeforeChildren(TSqlAlterColumnAddDropColumnMaskedOption node, TContext ctx)
            {
                owner.BeforeChildrenAlterColumnAddDropColumnMaskedOption(node,ctx);
            }

            protected override void AfterChildren(TSqlAlterColumnAddDropColumnMaskedOption node, TContext ctx)
            {
                owner.AfterChildrenAlterColumnAddDropColumnMaskedOption(node,ctx);
            }

            protected override void EnterNode(TSqlAlterColumnAddDropColumnMaskedOption node, TContext ctx)
            {
                owner.EnterNodeAlterColumnAddDropColumnMaskedOption(node,ctx);
            }

            protected override void ExitNode(TSqlAlterColumnAddDropColumnMaskedOption node, TContext ctx)
            {
                owner.ExitNodeAlterColumnAddDropColumnMaskedOption(node,ctx);
            }
        }
        /// <summary>
        /// Routes TSqlAlterColumnAddDropColumnProperty nodes to the matching provider handlers.
        /// </summary>
        private class AlterColumnAddDropColumnPropertyDelegate : AstDelegate<TSqlAlterColumnAddDropColumnProperty, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public AlterColumnAddDropColumnPropertyDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlAlterColumnAddDropColumnProperty node, TContext ctx)
            {
                // Passed without a cast, unlike the column definition delegate below. The provider
                // method takes the T-SQL node type directly.
                owner.VisitAlterColumnAddDropColumnProperty(node, ctx);
            }


            protected override void BeforeChildren(TSqlAlterColumnAddDropColumnProperty node, TContext ctx)
            {
                owner.BeforeChildrenAlterColumnAddDropColumnProperty(node,ctx);
            }

            protected override void AfterChildren(TSqlAlterColumnAddDropColumnProperty node, TContext ctx)
            {
                owner.AfterChildrenAlterColumnAddDropColumnProperty(node,ctx);
            }

            protected override void EnterNode(TSqlAlterColumnAddDropColumnProperty node, TContext ctx)
            {
                owner.EnterNodeAlterColumnAddDropColumnProperty(node,ctx);
            }

            protected override void ExitNode(TSqlAlterColumnAddDropColumnProperty node, TContext ctx)
            {
                owner.ExitNodeAlterColumnAddDropColumnProperty(node,ctx);
            }
        }
        /// <summary>
        /// Routes TSqlAlterColumnDataType nodes to the AlterColumnDataType handlers.
        /// </summary>
        private class AlterColumnDataTypeDelegate : AstDelegate<TSqlAlterColumnDataType, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public AlterColumnDataTypeDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlAlterColumnDataType node, TContext ctx)
            {
                // Data type changes get their own delegate, so the provider can treat them apart
                // from other alter-column forms.
                owner.VisitAlterColumnDataType(node, ctx);
            }


            protected override void BeforeChildren(TSqlAlterColumnDataType node, TContext ctx)
            {
                owner.BeforeChildrenAlterColumnDataType(node,ctx);
            }

            protected override void AfterChildren(TSqlAlterColumnDataType node, TContext ctx)
            {
                owner.AfterChildrenAlterColumnDataType(node,ctx);
            }

            protected override void EnterNode(TSqlAlterColumnDataType node, TContext ctx)
            {
                owner.EnterNodeAlterColumnDataType(node,ctx);
            }

            protected override void ExitNode(TSqlAlterColumnDataType node, TContext ctx)
            {
                owner.ExitNodeAlterColumnDataType(node,ctx);
            }
        }
        /// <summary>
        /// Routes TSqlAlterColumnDefinition nodes. Unlike the other delegates, it converts each
        /// node before forwarding.
        /// </summary>
        private class AlterColumnDefinitionDelegate : AstDelegate<TSqlAlterColumnDefinition, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public AlterColumnDefinitionDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlAlterColumnDefinition node, TContext ctx)
            {
                // The explicit cast to SqlAlterColumnDefinition makes the call bind to the
                // provider method taking that type. This T-SQL node is then handled by the
                // AlterColumnDefinition path declared for the ANSI-level node, not by a
                // T-SQL-specific overload.
                owner.VisitAlterColumnDefinition((SqlAlterColumnDefinition)node, ctx);
            }


            protected override void BeforeChildren(TSqlAlterColumnDefinition node, TContext ctx)
            {
                // Same cast as in Visit. All five hooks must use it, so the node reaches the same
                // overload family whichever hook fires.
                owner.BeforeChildrenAlterColumnDefinition((SqlAlterColumnDefinition)node,ctx);
            }

            protected override void AfterChildren(TSqlAlterColumnDefinition node, TContext ctx)
            {
                // Keeping the cast identical across hooks means a provider overriding the
                // SqlAlterColumnDefinition handlers sees T-SQL column definitions in every phase.
                owner.AfterChildrenAlterColumnDefinition((SqlAlterColumnDefinition)node,ctx);
            }

            protected override void EnterNode(TSqlAlterColumnDefinition node, TContext ctx)
            {
                // Cast again for EnterNode. Removing it here alone would send entry events to a
                // different overload, if one exists, than the other hooks use.
                owner.EnterNodeAlterColumnDefinition((SqlAlterColumnDefinition)node,ctx);
            }

            protected override void ExitNode(TSqlAlterColumnDefinition node, TContext ctx)
            {
                // Last of the five cast-and-forward hooks for this node type.
                owner.ExitNodeAlterColumnDefinition((SqlAlterColumnDefinition)node,ctx);
            }
        }
        /// <summary>
        /// Routes TSqlWithOnlineClause nodes to the WithOnlineClause handlers.
        /// </summary>
        private class WithOnlineClauseDelegate : AstDelegate<TSqlWithOnlineClause, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public WithOnlineClauseDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlWithOnlineClause node, TContext ctx)
            {
                // No cast is needed here. The provider's WithOnlineClause methods accept the T-SQL
                // node type as is.
                owner.VisitWithOnlineClause(node, ctx);
            }


            protected override void BeforeChildren(TSqlWithOnlineClause node, TContext ctx)
            {
                owner.BeforeChildrenWithOnlineClause(node,ctx);
            }

            protected override void AfterChildren(TSqlWithOnlineClause node, TContext ctx)
            {
                owner.AfterChildrenWithOnlineClause(node,ctx);
            }

            protected override void EnterNode(TSqlWithOnlineClause node, TContext ctx)
            {
                owner.EnterNodeWithOnlineClause(node,ctx);
            }

            protected override void ExitNode(TSqlWithOnlineClause node, TContext ctx)
            {
                owner.ExitNodeWithOnlineClause(node,ctx);
            }
        }
        /// <summary>
        /// Routes TSqlDataDeletionBody nodes to the DataDeletionBody handlers.
        /// </summary>
        private class DataDeletionBodyDelegate : AstDelegate<TSqlDataDeletionBody, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public DataDeletionBodyDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlDataDeletionBody node, TContext ctx)
            {
                owner.VisitDataDeletionBody(node, ctx);
            }


            protected override void BeforeChildren(TSqlDataDeletionBody node, TContext ctx)
            {
                // Runs before the body's children, which may include a retention period node that
                // has its own delegate below.
                owner.BeforeChildrenDataDeletionBody(node,ctx);
            }

            protected override void AfterChildren(TSqlDataDeletionBody node, TContext ctx)
            {
                owner.AfterChildrenDataDeletionBody(node,ctx);
            }

            protected override void EnterNode(TSqlDataDeletionBody node, TContext ctx)
            {
                owner.EnterNodeDataDeletionBody(node,ctx);
            }

            protected override void ExitNode(TSqlDataDeletionBody node, TContext ctx)
            {
                owner.ExitNodeDataDeletionBody(node,ctx);
            }
        }
        /// <summary>
        /// Routes TSqlDeletionRetentionPeriod nodes to the DeletionRetentionPeriod handlers.
        /// </summary>
        private class DeletionRetentionPeriodDelegate : AstDelegate<TSqlDeletionRetentionPeriod, TContext>
        {
            private readonly TSqlDelegateProvider<TContext> owner;

            public DeletionRetentionPeriodDelegate(TSqlDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(TSqlDeletionRetentionPeriod node, TContext ctx)
            {
                // A provider handling data deletion sees the body and its retention period through
                // two separate Visit calls, one from each delegate.
                owner.VisitDeletionRetentionPeriod(node, ctx);
            }


            protected override void BeforeChildren(TSqlDeletionRetentionPeriod node, TContext ctx)
            {
                owner.BeforeChildrenDeletionRetentionPeriod(node,ctx);
            }

            protected override void AfterChildren(TSqlDeletionRetentionPeriod node, TContext ctx)
            {
                owner.AfterChildrenDeletionRetentionPeriod(node,ctx);
            }

            protected override void EnterNode(TSqlDeletionRetentionPeriod node, TContext ctx)
            {
                owner.EnterNodeDeletionRetentionPeriod(node,ctx);
            }

            protected override void ExitNode(TSqlDeletionRetentionPeriod node, TContext ctx)
            {
                owner.ExitNodeDeletionRetentionPeriod(node,ctx);
            }
        }
        private partial class FilterColumnDelegate : AstDelegate<TSqlFilterColumn, TContext>
        {
            /// <summary>
            /// Holds the provider that FilterColumn hooks are sent to. Being readonly, it can only
            /// be set by a constructor or a field initializer.
            /// </summary>
            private readonly TSqlDelegateProvider<TContext> owner;
        }
    }
}
