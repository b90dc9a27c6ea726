/*
 * Adapts the Spark delegate provider to the generic AstDelegate hooks for SparkCreateWidget and
 * SparkRemoveWidget nodes. Each private nested class keeps only a reference to its owning
 * provider. Each of its five overridden hooks passes the same node and context unchanged to the
 * owner method with the matching name. A subclass of the provider therefore sets the behaviour for
 * these nodes by overriding those owner methods, and these classes decide nothing themselves.
 */
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;

namespace Snowflake.CodeModeling.Spark.Sql.AST;

public abstract partial class SparkDelegateProvider<TContext> : Miberia.AnsiSql.AST.SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Forwards the hooks for SparkCreateWidget nodes to the owner's CreateWidget-suffixed methods.
    /// </summary>
    private class CreateWidgetDelegate : Zenletia.Common.Tools.AstDelegate<SparkCreateWidget, TContext> {
        /// <summary>
        /// Set once in the constructor and never changed; every hook call goes through it.
        /// </summary>
        private readonly SparkDelegateProvider<TContext> owner;

        /// <summary>
        /// The request goes to the base constructor as is; a null owner would make every later hook
        /// throw NullReferenceException.
        /// </summary>
        public CreateWidgetDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        protected override void Visit(SparkCreateWidget node, TContext ctx) {
            owner.VisitCreateWidget(node, ctx);
        }
        protected override void BeforeChildren(SparkCreateWidget node, TContext ctx) {
            owner.BeforeChildrenCreateWidget(node, ctx);
        }
        protected override void AfterChildren(SparkCreateWidget node, TContext ctx) {
            owner.AfterChildrenCreateWidget(node, ctx);
        }
        protected override void EnterNode(SparkCreateWidget node, TContext ctx) {
            owner.EnterNodeCreateWidget(node, ctx);
        }
        protected override void ExitNode(SparkCreateWidget node, TContext ctx) {
            owner.ExitNodeCreateWidget(node, ctx);
        }
    }
    /// <summary>
    /// Mirrors CreateWidgetDelegate for SparkRemoveWidget nodes, calling the owner's
    /// RemoveWidget-suffixed methods instead.
    /// </summary>
    private class RemoveWidgetDelegate : Zenletia.Common.Tools.AstDelegate<SparkRemoveWidget, TContext> {
        private readonly SparkDelegateProvider<TContext> owner;

        public RemoveWidgetDelegate(SparkDelegateProvider<TContext> owner, VisitorRequest request) : base(request) {
            this.owner = owner;
        }

        /// <summary>
        /// Like the other hooks, this adds nothing of its own, so any filtering or context change
        /// must live in the owner method.
        /// </summary>
        protected override void Visit(SparkRemoveWidget node, TContext ctx) {
            owner.VisitRemoveWidget(node, ctx);
        }
        protected override void BeforeChildren(SparkRemoveWidget node, TContext ctx) {
            owner.BeforeChildrenRemoveWidget(node, ctx);
        }
        protected override void AfterChildren(SparkRemoveWidget node, TContext ctx) {
            owner.AfterChildrenRemoveWidget(node, ctx);
        }
        protected override void EnterNode(SparkRemoveWidget node, TContext ctx) {
            owner.EnterNodeRemoveWidget(node, ctx);
        }
        protected override void ExitNode(SparkRemoveWidget node, TContext ctx) {
            owner.ExitNodeRemoveWidget(node, ctx);
        }
    }
}
