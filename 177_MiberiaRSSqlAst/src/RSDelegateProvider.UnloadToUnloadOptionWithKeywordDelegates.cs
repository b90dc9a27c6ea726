/*
 * Adapts the generic visitor hooks to per-node-type callbacks on the owning RSDelegateProvider.
 * Each nested delegate is tied to one AST node type (partition-by, unload, unload format and the
 * two unload option forms) and overrides the five traversal hooks, passing the node and context
 * unchanged to the owner's method of matching name. The delegates keep no state beyond the owner
 * reference, so what each hook does, and when it fires relative to a node's children, is decided
 * by the AstDelegate base and the owner's overrides.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;

namespace Miberia.RS.Sql.Ast
{
    public abstract partial class RSDelegateProvider<TContext> : PgDelegateProvider<TContext>
    {
        #region Local class callback container

        private partial class PartitionByDelegate : AstDelegate<RSPartitionBy, TContext>
        {
            /// <summary>
            /// Forwards to the owner rather than acting here, so a subclass of the provider changes
            /// partition-by handling by overriding VisitPartitionBy, not this delegate.
            /// </summary>
            protected override void Visit(RSPartitionBy node, TContext ctx)
            {
                owner.VisitPartitionBy(node, ctx);
            }

            /// <summary>
            /// Runs the owner's hook for the point before this node's children are processed; the
            /// delegate adds no work of its own between the base call and the owner.
            /// </summary>
            protected override void BeforeChildren(RSPartitionBy node, TContext ctx)
            {
                owner.BeforeChildrenPartitionBy(node, ctx);
            }

            protected override void AfterChildren(RSPartitionBy node, TContext ctx)
            {
                owner.AfterChildrenPartitionBy(node, ctx);
            }

            protected override void EnterNode(RSPartitionBy node, TContext ctx)
            {
                owner.EnterNodePartitionBy(node, ctx);
            }

            protected override void ExitNode(RSPartitionBy node, TContext ctx)
            {
                owner.ExitNodePartitionBy(node, ctx);
            }
        }

        /// <summary>
        /// Binds RSUnload nodes to the owner's Unload callbacks, using the same five-hook
        /// forwarding as the partition-by delegate but with its own owner field and constructor.
        /// </summary>
        private class UnloadDelegate : AstDelegate<RSUnload, TContext>
        {
            /// <summary>
            /// Set once in the constructor and dereferenced by every hook, so a delegate built with
            /// a null owner fails with a NullReferenceException only when a hook first runs.
            /// </summary>
            private readonly RSDelegateProvider<TContext> owner;

            /// <summary>
            /// The request is handed to the AstDelegate base unchanged; this class never inspects
            /// it.
            /// </summary>
            public UnloadDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSUnload node, TContext ctx)
            {
                owner.VisitUnload(node, ctx);
            }

            protected override void BeforeChildren(RSUnload node, TContext ctx)
            {
                owner.BeforeChildrenUnload(node, ctx);
            }

            protected override void AfterChildren(RSUnload node, TContext ctx)
            {
                owner.AfterChildrenUnload(node, ctx);
            }

            protected override void EnterNode(RSUnload node, TContext ctx)
            {
                owner.EnterNodeUnload(node, ctx);
            }

            protected override void ExitNode(RSUnload node, TContext ctx)
            {
                owner.ExitNodeUnload(node, ctx);
            }
        }

        /// <summary>
        /// Routes RSUnloadFormat nodes to the owner's UnloadFormat callbacks.
        /// </summary>
        private class UnloadFormatDelegate : AstDelegate<RSUnloadFormat, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            public UnloadFormatDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSUnloadFormat node, TContext ctx)
            {
                owner.VisitUnloadFormat(node, ctx);
            }

            protected override void BeforeChildren(RSUnloadFormat node, TContext ctx)
            {
                owner.BeforeChildrenUnloadFormat(node, ctx);
            }

            protected override void AfterChildren(RSUnloadFormat node, TContext ctx)
            {
                owner.AfterChildrenUnloadFormat(node, ctx);
            }

            protected override void EnterNode(RSUnloadFormat node, TContext ctx)
            {
                owner.EnterNodeUnloadFormat(node, ctx);
            }

            protected override void ExitNode(RSUnloadFormat node, TContext ctx)
            {
                owner.ExitNodeUnloadFormat(node, ctx);
            }
        }

        /// <summary>
        /// Routes RSUnloadOptionAsLiteralValue nodes to the owner's callbacks of the same suffix.
        /// </summary>
        private class UnloadOptionAsLiteralValueDelegate : AstDelegate<RSUnloadOptionAsLiteralValue, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            public UnloadOptionAsLiteralValueDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSUnloadOptionAsLiteralValue node, TContext ctx)
            {
                owner.VisitUnloadOptionAsLiteralValue(node, ctx);
            }

            protected override void BeforeChildren(RSUnloadOptionAsLiteralValue node, TContext ctx)
            {
                owner.BeforeChildrenUnloadOptionAsLiteralValue(node, ctx);
            }

            protected override void AfterChildren(RSUnloadOptionAsLiteralValue node, TContext ctx)
            {
                owner.AfterChildrenUnloadOptionAsLiteralValue(node, ctx);
            }

            protected override void EnterNode(RSUnloadOptionAsLiteralValue node, TContext ctx)
            {
                owner.EnterNodeUnloadOptionAsLiteralValue(node, ctx);
            }

            protected override void ExitNode(RSUnloadOptionAsLiteralValue node, TContext ctx)
            {
                owner.ExitNodeUnloadOptionAsLiteralValue(node, ctx);
            }
        }

        /// <summary>
        /// Routes RSUnloadOptionWithKeyword nodes; the owner's methods receive the same node and
        /// context objects the base passed in, so any state carried between hooks must live in the
        /// TContext instance.
        /// </summary>
        private class UnloadOptionWithKeywordDelegate : AstDelegate<RSUnloadOptionWithKeyword, TContext>
        {
            private readonly RSDelegateProvider<TContext> owner;

            public UnloadOptionWithKeywordDelegate(RSDelegateProvider<TContext> owner, VisitorRequest request)
                : base(request)
            {
                this.owner = owner;
            }

            protected override void Visit(RSUnloadOptionWithKeyword node, TContext ctx)
            {
                owner.VisitUnloadOptionWithKeyword(node, ctx);
            }

            protected override void BeforeChildren(RSUnloadOptionWithKeyword node, TContext ctx)
            {
                owner.BeforeChildrenUnloadOptionWithKeyword(node, ctx);
            }

            protected override void AfterChildren(RSUnloadOptionWithKeyword node, TContext ctx)
            {
                owner.AfterChildrenUnloadOptionWithKeyword(node, ctx);
            }

            protected override void EnterNode(RSUnloadOptionWithKeyword node, TContext ctx)
            {
                owner.EnterNodeUnloadOptionWithKeyword(node, ctx);
            }

            protected override void ExitNode(RSUnloadOptionWithKeyword node, TContext ctx)
            {
                owner.ExitNodeUnloadOptionWithKeyword(node, ctx);
            }
        }

        #endregion
    }
}
