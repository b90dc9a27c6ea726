/*
 * Defines, inside the generic provider, one private adapter class per node kind for range
 * expressions, partition changes and table-alteration options. Each adapter binds an AstDelegate
 * for its node type to the provider instance given to it. Its constructor hands the VisitorRequest
 * to the base and keeps the provider as owner. When the traversal calls one of its hook overrides,
 * the adapter forwards the same node and context to the owner method named by the hook followed by
 * the node kind, so all behaviour lives in the provider. The context passes through unchanged and
 * is never stored.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Miberia.AnsiSql.AST;
    using global::Zenletia.Common.Tools;
    using global::Zenletia.Common.Visitor;
    using System.Diagnostics.CodeAnalysis;
    using AstSqlQuery = Miberia.AnsiSql.AST.SqlQuery;

    /// <summary>
    /// Manual helper class for intellisense purposes. 
    /// <para>
    /// This class represents all delegates for abstract pre/post visits to each tree node. For example, every node type
    /// will have a precondition for eventually traversing the node and the children according to the result of the
    /// checker pattern, which is described as a boolean expression. This is relevant because we are able to not only
    /// define tree traversal behaviors, but also have a pluggable and high cohesion design to do so.
    /// </para>
    /// </summary>
    public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        #region RangeExpression

        /// <summary>
        /// Adapter for TdRangeExpression nodes. Each hook it overrides is a one-line forward to the
        /// owning provider, so what a visit does is decided entirely by the provider's
        /// RangeExpression methods and not by this class.
        /// </summary>
        private class RangeExpressionDelegate : AstDelegate<TdRangeExpression, TContext>
        {
            /// <summary>
            /// The provider that created this adapter. It is readonly and set once in the
            /// constructor, and it is the only target of every forwarded call below.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// The base constructor runs with the request before the body assigns owner, so owner
            /// is still null for the whole of base construction. A null owner is not rejected here;
            /// it would only show up as a NullReferenceException on the first hook call.
            /// </summary>
            public RangeExpressionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            /// <summary>
            /// The node and context are passed through untouched and nothing is returned, so
            /// anything the visit produces has to be recorded in the context or in the provider.
            /// </summary>
            protected override void Visit(TdRangeExpression node, TContext ctx) { this.owner.VisitRangeExpression(node, ctx); }

            /// <summary>
            /// The adapter does not decide when this hook fires; that comes from the base class and
            /// the traversal driving it. This line only chooses the target method.
            /// </summary>
            protected override void BeforeChildren(TdRangeExpression node, TContext ctx) { this.owner.BeforeChildrenRangeExpression(node, ctx); }

            protected override void AfterChildren(TdRangeExpression node, TContext ctx) { this.owner.AfterChildrenRangeExpression(node, ctx); }

            /// <summary>
            /// EnterNode and ExitNode map to their own provider methods, separate from the
            /// BeforeChildren/AfterChildren pair, so the provider sees four distinct points plus
            /// Visit for each node.
            /// </summary>
            protected override void EnterNode(TdRangeExpression node, TContext ctx) { this.owner.EnterNodeRangeExpression(node, ctx); }

            protected override void ExitNode(TdRangeExpression node, TContext ctx) { this.owner.ExitNodeRangeExpression(node, ctx); }

        }
        #endregion

        #region RangeExpressionBetween

        /// <summary>
        /// The generic argument of the base fixes the parameter type of every hook, so only
        /// TdRangeExpressionBetween nodes reach these forwards. The provider's plain
        /// RangeExpression methods are a separate set and are not called from here.
        /// </summary>
        private class RangeExpressionBetweenDelegate : AstDelegate<TdRangeExpressionBetween, TContext>
        {
            /// <summary>
            /// Holding the provider rather than copies of its settings means each forwarded call
            /// runs against the provider's state at the moment of the visit.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// As a private nested class it can only be constructed by code inside
            /// TdDelegateProvider, which is therefore where every owner argument comes from.
            /// </summary>
            public RangeExpressionBetweenDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            /// <summary>
            /// The target name is the hook name followed by the node kind, here Visit plus
            /// RangeExpressionBetween. Every adapter in this class keeps that pattern, so renaming
            /// a provider method means renaming the matching call here.
            /// </summary>
            protected override void Visit(TdRangeExpressionBetween node, TContext ctx) { this.owner.VisitRangeExpressionBetween(node, ctx); }

            /// <summary>
            /// BeforeChildren and AfterChildren go to two separate provider methods. Work that is
            /// opened in one and closed in the other needs both provider methods kept in step.
            /// </summary>
            protected override void BeforeChildren(TdRangeExpressionBetween node, TContext ctx) { this.owner.BeforeChildrenRangeExpressionBetween(node, ctx); }

            protected override void AfterChildren(TdRangeExpressionBetween node, TContext ctx) { this.owner.AfterChildrenRangeExpressionBetween(node, ctx); }

            protected override void EnterNode(TdRangeExpressionBetween node, TContext ctx) { this.owner.EnterNodeRangeExpressionBetween(node, ctx); }

            protected override void ExitNode(TdRangeExpressionBetween node, TContext ctx) { this.owner.ExitNodeRangeExpressionBetween(node, ctx); }

        }
        #endregion

        #region RangeExpressionNoRange

        /// <summary>
        /// Adapter for TdRangeExpressionNoRange nodes. It declares no field besides owner, so one
        /// instance carries no data of its own from one node or context to the next.
        /// </summary>
        private class RangeExpressionNoRangeDelegate : AstDelegate<TdRangeExpressionNoRange, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// The request is handed on unchanged and this class never reads it itself.
            /// </summary>
            public RangeExpressionNoRangeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            /// <summary>
            /// ctx is of the enclosing provider's TContext, because the nested class reuses that
            /// type parameter instead of declaring its own. The adapter's context type therefore
            /// always matches the provider's.
            /// </summary>
            protected override void Visit(TdRangeExpressionNoRange node, TContext ctx) { this.owner.VisitRangeExpressionNoRange(node, ctx); }

            protected override void BeforeChildren(TdRangeExpressionNoRange node, TContext ctx) { this.owner.BeforeChildrenRangeExpressionNoRange(node, ctx); }

            protected override void AfterChildren(TdRangeExpressionNoRange node, TContext ctx) { this.owner.AfterChildrenRangeExpressionNoRange(node, ctx); }

            protected override void EnterNode(TdRangeExpressionNoRange node, TContext ctx) { this.owner.EnterNodeRangeExpressionNoRange(node, ctx); }

            protected override void ExitNode(TdRangeExpressionNoRange node, TContext ctx) { this.owner.ExitNodeRangeExpressionNoRange(node, ctx); }

        }
        #endregion

        #region RangeExpressionStartEach

        /// <summary>
        /// Adapter for TdRangeExpressionStartEach nodes, with the same five forwarded hooks as the
        /// other range adapters.
        /// </summary>
        private class RangeExpressionStartEachDelegate : AstDelegate<TdRangeExpressionStartEach, TContext>
        {
            /// <summary>
            /// Because owner is typed as the provider itself, calls bind straight to the provider's
            /// members. A nested class may reach those members whatever their access level.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            public RangeExpressionStartEachDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            /// <summary>
            /// Forwarding happens without any type test or cast; the base has already typed node as
            /// TdRangeExpressionStartEach by the time this runs.
            /// </summary>
            protected override void Visit(TdRangeExpressionStartEach node, TContext ctx) { this.owner.VisitRangeExpressionStartEach(node, ctx); }

            protected override void BeforeChildren(TdRangeExpressionStartEach node, TContext ctx) { this.owner.BeforeChildrenRangeExpressionStartEach(node, ctx); }

            protected override void AfterChildren(TdRangeExpressionStartEach node, TContext ctx) { this.owner.AfterChildrenRangeExpressionStartEach(node, ctx); }

            protected override void EnterNode(TdRangeExpressionStartEach node, TContext ctx) { this.owner.EnterNodeRangeExpressionStartEach(node, ctx); }

            protected override void ExitNode(TdRangeExpressionStartEach node, TContext ctx) { this.owner.ExitNodeRangeExpressionStartEach(node, ctx); }

        }
        #endregion

        #region RangeExpressionUnknown

        /// <summary>
        /// Adapter for TdRangeExpressionUnknown nodes. This kind gets the same full set of
        /// forwarded hooks as the named range forms.
        /// </summary>
        private class RangeExpressionUnknownDelegate : AstDelegate<TdRangeExpressionUnknown, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public RangeExpressionUnknownDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            /// <summary>
            /// Whatever the provider method throws propagates straight out of this hook. The
            /// adapter neither catches nor wraps exceptions.
            /// </summary>
            protected override void Visit(TdRangeExpressionUnknown node, TContext ctx) { this.owner.VisitRangeExpressionUnknown(node, ctx); }

            protected override void BeforeChildren(TdRangeExpressionUnknown node, TContext ctx) { this.owner.BeforeChildrenRangeExpressionUnknown(node, ctx); }

            protected override void AfterChildren(TdRangeExpressionUnknown node, TContext ctx) { this.owner.AfterChildrenRangeExpressionUnknown(node, ctx); }

            protected override void EnterNode(TdRangeExpressionUnknown node, TContext ctx) { this.owner.EnterNodeRangeExpressionUnknown(node, ctx); }

            protected override void ExitNode(TdRangeExpressionUnknown node, TContext ctx) { this.owner.ExitNodeRangeExpressionUnknown(node, ctx); }

        }
        #endregion

        #region RangeExpressionWhere

        /// <summary>
        /// Adapter for TdRangeExpressionWhere nodes, routing them to the provider's
        /// RangeExpressionWhere methods.
        /// </summary>
        private class RangeExpressionWhereDelegate : AstDelegate<TdRangeExpressionWhere, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// Each construction yields an independent adapter bound to the given owner and
            /// request. Nothing here is cached or shared between instances.
            /// </summary>
            public RangeExpressionWhereDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            protected override void Visit(TdRangeExpressionWhere node, TContext ctx) { this.owner.VisitRangeExpressionWhere(node, ctx); }

            protected override void BeforeChildren(TdRangeExpressionWhere node, TContext ctx) { this.owner.BeforeChildrenRangeExpressionWhere(node, ctx); }

            /// <summary>
            /// This forwards to the After method for the Where form only; the general
            /// RangeExpression After method is not also called.
            /// </summary>
            protected override void AfterChildren(TdRangeExpressionWhere node, TContext ctx) { this.owner.AfterChildrenRangeExpressionWhere(node, ctx); }

            protected override void EnterNode(TdRangeExpressionWhere node, TContext ctx) { this.owner.EnterNodeRangeExpressionWhere(node, ctx); }

            protected override void ExitNode(TdRangeExpressionWhere node, TContext ctx) { this.owner.ExitNodeRangeExpressionWhere(node, ctx); }

        }
        #endregion

        #region AddDropRangeExpressionWith

        /// <summary>
        /// Adapter for TdAddDropRangeExpressionWith nodes. This is a node type of its own, distinct
        /// from the separate add and drop range adapters further down.
        /// </summary>
        private class AddDropRangeExpressionWithDelegate : AstDelegate<TdAddDropRangeExpressionWith, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// The owner argument decides which provider instance handles these nodes. Two
            /// providers could each build adapters, and each adapter only ever calls the one it was
            /// given.
            /// </summary>
            public AddDropRangeExpressionWithDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            /// <summary>
            /// The call is direct, with no condition, so the provider method runs every time the
            /// base invokes Visit for such a node.
            /// </summary>
            protected override void Visit(TdAddDropRangeExpressionWith node, TContext ctx) { this.owner.VisitAddDropRangeExpressionWith(node, ctx); }

            protected override void BeforeChildren(TdAddDropRangeExpressionWith node, TContext ctx) { this.owner.BeforeChildrenAddDropRangeExpressionWith(node, ctx); }

            protected override void AfterChildren(TdAddDropRangeExpressionWith node, TContext ctx) { this.owner.AfterChildrenAddDropRangeExpressionWith(node, ctx); }

            protected override void EnterNode(TdAddDropRangeExpressionWith node, TContext ctx) { this.owner.EnterNodeAddDropRangeExpressionWith(node, ctx); }

            protected override void ExitNode(TdAddDropRangeExpressionWith node, TContext ctx) { this.owner.ExitNodeAddDropRangeExpressionWith(node, ctx); }

        }
        #endregion

        #region AddRangeExpression

        /// <summary>
        /// Adapter for TdAddRangeExpression nodes, forwarding to the provider's AddRangeExpression
        /// methods.
        /// </summary>
        private class AddRangeExpressionDelegate : AstDelegate<TdAddRangeExpression, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public AddRangeExpressionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            protected override void Visit(TdAddRangeExpression node, TContext ctx) { this.owner.VisitAddRangeExpression(node, ctx); }

            /// <summary>
            /// Only the node and context are passed; the request given to the constructor is not
            /// forwarded.
            /// </summary>
            protected override void BeforeChildren(TdAddRangeExpression node, TContext ctx) { this.owner.BeforeChildrenAddRangeExpression(node, ctx); }

            protected override void AfterChildren(TdAddRangeExpression node, TContext ctx) { this.owner.AfterChildrenAddRangeExpression(node, ctx); }

            protected override void EnterNode(TdAddRangeExpression node, TContext ctx) { this.owner.EnterNodeAddRangeExpression(node, ctx); }

            protected override void ExitNode(TdAddRangeExpression node, TContext ctx) { this.owner.ExitNodeAddRangeExpression(node, ctx); }

        }
        #endregion

        #region AlterPartitioningPartition

        /// <summary>
        /// Adapter for TdAlterPartitioningPartition nodes, routing all five hooks to the provider's
        /// AlterPartitioningPartition methods.
        /// </summary>
        private class AlterPartitioningPartitionDelegate : AstDelegate<TdAlterPartitioningPartition, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public AlterPartitioningPartitionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            /// <summary>
            /// Visit forwards to VisitAlterPartitioningPartition, so any handling specific to this
            /// node kind belongs in that provider method.
            /// </summary>
            protected override void Visit(TdAlterPartitioningPartition node, TContext ctx) { this.owner.VisitAlterPartitioningPartition(node, ctx); }

            protected override void BeforeChildren(TdAlterPartitioningPartition node, TContext ctx) { this.owner.BeforeChildrenAlterPartitioningPartition(node, ctx); }

            protected override void AfterChildren(TdAlterPartitioningPartition node, TContext ctx) { this.owner.AfterChildrenAlterPartitioningPartition(node, ctx); }

            protected override void EnterNode(TdAlterPartitioningPartition node, TContext ctx) { this.owner.EnterNodeAlterPartitioningPartition(node, ctx); }

            protected override void ExitNode(TdAlterPartitioningPartition node, TContext ctx) { this.owner.ExitNodeAlterPartitioningPartition(node, ctx); }

        }
        #endregion

        #region DropRangeExpression

        /// <summary>
        /// Adapter for TdDropRangeExpression nodes. Its hooks reach the provider's
        /// DropRangeExpression methods, not the AddDrop ones.
        /// </summary>
        private class DropRangeExpressionDelegate : AstDelegate<TdDropRangeExpression, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// This matches the other adapters: the request goes to the base, and the provider goes
            /// into owner.
            /// </summary>
            public DropRangeExpressionDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            protected override void Visit(TdDropRangeExpression node, TContext ctx) { this.owner.VisitDropRangeExpression(node, ctx); }

            protected override void BeforeChildren(TdDropRangeExpression node, TContext ctx) { this.owner.BeforeChildrenDropRangeExpression(node, ctx); }

            protected override void AfterChildren(TdDropRangeExpression node, TContext ctx) { this.owner.AfterChildrenDropRangeExpression(node, ctx); }

            protected override void EnterNode(TdDropRangeExpression node, TContext ctx) { this.owner.EnterNodeDropRangeExpression(node, ctx); }

            protected override void ExitNode(TdDropRangeExpression node, TContext ctx) { this.owner.ExitNodeDropRangeExpression(node, ctx); }

        }
        #endregion

        #region NotPartitioned

        /// <summary>
        /// Adapter for TdNotPartitioned nodes, forwarding each hook to the provider's
        /// NotPartitioned methods.
        /// </summary>
        private class NotPartitionedDelegate : AstDelegate<TdNotPartitioned, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public NotPartitionedDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            /// <summary>
            /// ctx is the same object instance the caller supplied. Changes the provider makes to
            /// it are therefore seen by later hooks for this and other nodes.
            /// </summary>
            protected override void Visit(TdNotPartitioned node, TContext ctx) { this.owner.VisitNotPartitioned(node, ctx); }

            protected override void BeforeChildren(TdNotPartitioned node, TContext ctx) { this.owner.BeforeChildrenNotPartitioned(node, ctx); }

            protected override void AfterChildren(TdNotPartitioned node, TContext ctx) { this.owner.AfterChildrenNotPartitioned(node, ctx); }

            protected override void EnterNode(TdNotPartitioned node, TContext ctx) { this.owner.EnterNodeNotPartitioned(node, ctx); }

            protected override void ExitNode(TdNotPartitioned node, TContext ctx) { this.owner.ExitNodeNotPartitioned(node, ctx); }

        }
        #endregion

        #region AlterTableAddNormalize

        /// <summary>
        /// Adapter for TdAlterTableAddNormalize nodes. Its counterpart, TdAlterTableDropNormalize,
        /// has its own adapter and its own provider methods.
        /// </summary>
        private class AlterTableAddNormalizeDelegate : AstDelegate<TdAlterTableAddNormalize, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public AlterTableAddNormalizeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            protected override void Visit(TdAlterTableAddNormalize node, TContext ctx) { this.owner.VisitAlterTableAddNormalize(node, ctx); }

            /// <summary>
            /// The provider's BeforeChildrenAlterTableAddNormalize receives exactly the node the
            /// base was called with.
            /// </summary>
            protected override void BeforeChildren(TdAlterTableAddNormalize node, TContext ctx) { this.owner.BeforeChildrenAlterTableAddNormalize(node, ctx); }

            protected override void AfterChildren(TdAlterTableAddNormalize node, TContext ctx) { this.owner.AfterChildrenAlterTableAddNormalize(node, ctx); }

            protected override void EnterNode(TdAlterTableAddNormalize node, TContext ctx) { this.owner.EnterNodeAlterTableAddNormalize(node, ctx); }

            protected override void ExitNode(TdAlterTableAddNormalize node, TContext ctx) { this.owner.ExitNodeAlterTableAddNormalize(node, ctx); }

        }
        #endregion

        #region AlterOptionsAddColumnName

        /// <summary>
        /// Adapter for TdAlterOptionsAddColumnName nodes. It is distinct from the
        /// ...AddColumnNameConstraint adapter that follows, so handling one node kind does not
        /// cover the other.
        /// </summary>
        private class AlterOptionsAddColumnNameDelegate : AstDelegate<TdAlterOptionsAddColumnName, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public AlterOptionsAddColumnNameDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            /// <summary>
            /// Visit goes only to VisitAlterOptionsAddColumnName. A node of the constraint variant
            /// never arrives here, because the hook parameter type excludes it.
            /// </summary>
            protected override void Visit(TdAlterOptionsAddColumnName node, TContext ctx) { this.owner.VisitAlterOptionsAddColumnName(node, ctx); }

            protected override void BeforeChildren(TdAlterOptionsAddColumnName node, TContext ctx) { this.owner.BeforeChildrenAlterOptionsAddColumnName(node, ctx); }

            protected override void AfterChildren(TdAlterOptionsAddColumnName node, TContext ctx) { this.owner.AfterChildrenAlterOptionsAddColumnName(node, ctx); }

            protected override void EnterNode(TdAlterOptionsAddColumnName node, TContext ctx) { this.owner.EnterNodeAlterOptionsAddColumnName(node, ctx); }

            protected override void ExitNode(TdAlterOptionsAddColumnName node, TContext ctx) { this.owner.ExitNodeAlterOptionsAddColumnName(node, ctx); }

        }
        #endregion

        #region AlterOptionsAddColumnNameConstraint

        /// <summary>
        /// Adapter for TdAlterOptionsAddColumnNameConstraint nodes, forwarding to the provider's
        /// AddColumnNameConstraint methods.
        /// </summary>
        private class AlterOptionsAddColumnNameConstraintDelegate : AstDelegate<TdAlterOptionsAddColumnNameConstraint, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// As in each adapter here, owner is the only thing this constructor stores.
            /// </summary>
            public AlterOptionsAddColumnNameConstraintDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            protected override void Visit(TdAlterOptionsAddColumnNameConstraint node, TContext ctx) { this.owner.VisitAlterOptionsAddColumnNameConstraint(node, ctx); }

            protected override void BeforeChildren(TdAlterOptionsAddColumnNameConstraint node, TContext ctx) { this.owner.BeforeChildrenAlterOptionsAddColumnNameConstraint(node, ctx); }

            protected override void AfterChildren(TdAlterOptionsAddColumnNameConstraint node, TContext ctx) { this.owner.AfterChildrenAlterOptionsAddColumnNameConstraint(node, ctx); }

            protected override void EnterNode(TdAlterOptionsAddColumnNameConstraint node, TContext ctx) { this.owner.EnterNodeAlterOptionsAddColumnNameConstraint(node, ctx); }

            protected override void ExitNode(TdAlterOptionsAddColumnNameConstraint node, TContext ctx) { this.owner.ExitNodeAlterOptionsAddColumnNameConstraint(node, ctx); }

        }
        #endregion

        #region AlterOptionsDropCheck

        /// <summary>
        /// First of the AlterOptionsDrop adapters. Each drop variant has its own node type and its
        /// own set of five provider methods.
        /// </summary>
        private class AlterOptionsDropCheckDelegate : AstDelegate<TdAlterOptionsDropCheck, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public AlterOptionsDropCheckDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            /// <summary>
            /// The call goes to VisitAlterOptionsDropCheck for TdAlterOptionsDropCheck nodes.
            /// </summary>
            protected override void Visit(TdAlterOptionsDropCheck node, TContext ctx) { this.owner.VisitAlterOptionsDropCheck(node, ctx); }

            protected override void BeforeChildren(TdAlterOptionsDropCheck node, TContext ctx) { this.owner.BeforeChildrenAlterOptionsDropCheck(node, ctx); }

            protected override void AfterChildren(TdAlterOptionsDropCheck node, TContext ctx) { this.owner.AfterChildrenAlterOptionsDropCheck(node, ctx); }

            protected override void EnterNode(TdAlterOptionsDropCheck node, TContext ctx) { this.owner.EnterNodeAlterOptionsDropCheck(node, ctx); }

            protected override void ExitNode(TdAlterOptionsDropCheck node, TContext ctx) { this.owner.ExitNodeAlterOptionsDropCheck(node, ctx); }

        }
        #endregion

        #region AlterOptionsDropConstraintName

        /// <summary>
        /// Adapter for TdAlterOptionsDropConstraintName nodes.
        /// </summary>
        private class AlterOptionsDropConstraintNameDelegate : AstDelegate<TdAlterOptionsDropConstraintName, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public AlterOptionsDropConstraintNameDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            protected override void Visit(TdAlterOptionsDropConstraintName node, TContext ctx) { this.owner.VisitAlterOptionsDropConstraintName(node, ctx); }

            /// <summary>
            /// This forwards before-children handling for the constraint-name drop to the matching
            /// provider method.
            /// </summary>
            protected override void BeforeChildren(TdAlterOptionsDropConstraintName node, TContext ctx) { this.owner.BeforeChildrenAlterOptionsDropConstraintName(node, ctx); }

            protected override void AfterChildren(TdAlterOptionsDropConstraintName node, TContext ctx) { this.owner.AfterChildrenAlterOptionsDropConstraintName(node, ctx); }

            protected override void EnterNode(TdAlterOptionsDropConstraintName node, TContext ctx) { this.owner.EnterNodeAlterOptionsDropConstraintName(node, ctx); }

            protected override void ExitNode(TdAlterOptionsDropConstraintName node, TContext ctx) { this.owner.ExitNodeAlterOptionsDropConstraintName(node, ctx); }

        }
        #endregion

        #region AlterOptionsDropForeign

        /// <summary>
        /// Adapter for TdAlterOptionsDropForeign nodes, using the same owner-forwarding shape as
        /// the other drop variants.
        /// </summary>
        private class AlterOptionsDropForeignDelegate : AstDelegate<TdAlterOptionsDropForeign, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public AlterOptionsDropForeignDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            protected override void Visit(TdAlterOptionsDropForeign node, TContext ctx) { this.owner.VisitAlterOptionsDropForeign(node, ctx); }

            protected override void BeforeChildren(TdAlterOptionsDropForeign node, TContext ctx) { this.owner.BeforeChildrenAlterOptionsDropForeign(node, ctx); }

            /// <summary>
            /// The after-children hook forwards to AfterChildrenAlterOptionsDropForeign and does
            /// nothing else.
            /// </summary>
            protected override void AfterChildren(TdAlterOptionsDropForeign node, TContext ctx) { this.owner.AfterChildrenAlterOptionsDropForeign(node, ctx); }

            protected override void EnterNode(TdAlterOptionsDropForeign node, TContext ctx) { this.owner.EnterNodeAlterOptionsDropForeign(node, ctx); }

            protected override void ExitNode(TdAlterOptionsDropForeign node, TContext ctx) { this.owner.ExitNodeAlterOptionsDropForeign(node, ctx); }

        }
        #endregion

        #region AlterOptionsDropIdentity

        /// <summary>
        /// Adapter for TdAlterOptionsDropIdentity nodes.
        /// </summary>
        private class AlterOptionsDropIdentityDelegate : AstDelegate<TdAlterOptionsDropIdentity, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public AlterOptionsDropIdentityDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            protected override void Visit(TdAlterOptionsDropIdentity node, TContext ctx) { this.owner.VisitAlterOptionsDropIdentity(node, ctx); }

            protected override void BeforeChildren(TdAlterOptionsDropIdentity node, TContext ctx) { this.owner.BeforeChildrenAlterOptionsDropIdentity(node, ctx); }

            protected override void AfterChildren(TdAlterOptionsDropIdentity node, TContext ctx) { this.owner.AfterChildrenAlterOptionsDropIdentity(node, ctx); }

            /// <summary>
            /// EnterNodeAlterOptionsDropIdentity receives the node and context unchanged.
            /// </summary>
            protected override void EnterNode(TdAlterOptionsDropIdentity node, TContext ctx) { this.owner.EnterNodeAlterOptionsDropIdentity(node, ctx); }

            protected override void ExitNode(TdAlterOptionsDropIdentity node, TContext ctx) { this.owner.ExitNodeAlterOptionsDropIdentity(node, ctx); }

        }
        #endregion

        #region AlterOptionsDropInconsistent

        /// <summary>
        /// Adapter for TdAlterOptionsDropInconsistent nodes, forwarding to the provider's
        /// DropInconsistent methods.
        /// </summary>
        private class AlterOptionsDropInconsistentDelegate : AstDelegate<TdAlterOptionsDropInconsistent, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public AlterOptionsDropInconsistentDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            protected override void Visit(TdAlterOptionsDropInconsistent node, TContext ctx) { this.owner.VisitAlterOptionsDropInconsistent(node, ctx); }

            protected override void BeforeChildren(TdAlterOptionsDropInconsistent node, TContext ctx) { this.owner.BeforeChildrenAlterOptionsDropInconsistent(node, ctx); }

            protected override void AfterChildren(TdAlterOptionsDropInconsistent node, TContext ctx) { this.owner.AfterChildrenAlterOptionsDropInconsistent(node, ctx); }

            protected override void EnterNode(TdAlterOptionsDropInconsistent node, TContext ctx) { this.owner.EnterNodeAlterOptionsDropInconsistent(node, ctx); }

            /// <summary>
            /// ExitNodeAlterOptionsDropInconsistent is the target here; its name must stay paired
            /// with this node kind for the forward to compile.
            /// </summary>
            protected override void ExitNode(TdAlterOptionsDropInconsistent node, TContext ctx) { this.owner.ExitNodeAlterOptionsDropInconsistent(node, ctx); }

        }
        #endregion

        #region AlterOptionsDropPeriodFor

        /// <summary>
        /// Adapter for TdAlterOptionsDropPeriodFor nodes.
        /// </summary>
        private class AlterOptionsDropPeriodForDelegate : AstDelegate<TdAlterOptionsDropPeriodFor, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public AlterOptionsDropPeriodForDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            protected override void Visit(TdAlterOptionsDropPeriodFor node, TContext ctx) { this.owner.VisitAlterOptionsDropPeriodFor(node, ctx); }

            /// <summary>
            /// This forwards before-children handling for the PeriodFor drop to the provider.
            /// </summary>
            protected override void BeforeChildren(TdAlterOptionsDropPeriodFor node, TContext ctx) { this.owner.BeforeChildrenAlterOptionsDropPeriodFor(node, ctx); }

            protected override void AfterChildren(TdAlterOptionsDropPeriodFor node, TContext ctx) { this.owner.AfterChildrenAlterOptionsDropPeriodFor(node, ctx); }

            protected override void EnterNode(TdAlterOptionsDropPeriodFor node, TContext ctx) { this.owner.EnterNodeAlterOptionsDropPeriodFor(node, ctx); }

            protected override void ExitNode(TdAlterOptionsDropPeriodFor node, TContext ctx) { this.owner.ExitNodeAlterOptionsDropPeriodFor(node, ctx); }

        }
        #endregion

        #region AlterOptionsDropSequenceNameConstraint

        /// <summary>
        /// Adapter for TdAlterOptionsDropSequenceNameConstraint nodes, the last drop variant in
        /// this set.
        /// </summary>
        private class AlterOptionsDropSequenceNameConstraintDelegate : AstDelegate<TdAlterOptionsDropSequenceNameConstraint, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public AlterOptionsDropSequenceNameConstraintDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            /// <summary>
            /// Visit here goes to VisitAlterOptionsDropSequenceNameConstraint and to no other drop
            /// handler.
            /// </summary>
            protected override void Visit(TdAlterOptionsDropSequenceNameConstraint node, TContext ctx) { this.owner.VisitAlterOptionsDropSequenceNameConstraint(node, ctx); }

            protected override void BeforeChildren(TdAlterOptionsDropSequenceNameConstraint node, TContext ctx) { this.owner.BeforeChildrenAlterOptionsDropSequenceNameConstraint(node, ctx); }

            protected override void AfterChildren(TdAlterOptionsDropSequenceNameConstraint node, TContext ctx) { this.owner.AfterChildrenAlterOptionsDropSequenceNameConstraint(node, ctx); }

            protected override void EnterNode(TdAlterOptionsDropSequenceNameConstraint node, TContext ctx) { this.owner.EnterNodeAlterOptionsDropSequenceNameConstraint(node, ctx); }

            protected override void ExitNode(TdAlterOptionsDropSequenceNameConstraint node, TContext ctx) { this.owner.ExitNodeAlterOptionsDropSequenceNameConstraint(node, ctx); }

        }
        #endregion

        #region AlterOptionsModify

        /// <summary>
        /// Adapter for TdAlterOptionsModify nodes. This is a different node type from
        /// TdAlterTableModify, whose adapter ends this class.
        /// </summary>
        private class AlterOptionsModifyDelegate : AstDelegate<TdAlterOptionsModify, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public AlterOptionsModifyDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            /// <summary>
            /// Modify-option nodes are visited through VisitAlterOptionsModify.
            /// </summary>
            protected override void Visit(TdAlterOptionsModify node, TContext ctx) { this.owner.VisitAlterOptionsModify(node, ctx); }

            protected override void BeforeChildren(TdAlterOptionsModify node, TContext ctx) { this.owner.BeforeChildrenAlterOptionsModify(node, ctx); }

            protected override void AfterChildren(TdAlterOptionsModify node, TContext ctx) { this.owner.AfterChildrenAlterOptionsModify(node, ctx); }

            protected override void EnterNode(TdAlterOptionsModify node, TContext ctx) { this.owner.EnterNodeAlterOptionsModify(node, ctx); }

            protected override void ExitNode(TdAlterOptionsModify node, TContext ctx) { this.owner.ExitNodeAlterOptionsModify(node, ctx); }

        }
        #endregion

        #region AlterOptionsRename

        /// <summary>
        /// Adapter for TdAlterOptionsRename nodes, forwarding to the provider's AlterOptionsRename
        /// methods.
        /// </summary>
        private class AlterOptionsRenameDelegate : AstDelegate<TdAlterOptionsRename, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public AlterOptionsRenameDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            protected override void Visit(TdAlterOptionsRename node, TContext ctx) { this.owner.VisitAlterOptionsRename(node, ctx); }

            protected override void BeforeChildren(TdAlterOptionsRename node, TContext ctx) { this.owner.BeforeChildrenAlterOptionsRename(node, ctx); }

            /// <summary>
            /// The after-children hook for rename options forwards to the provider with the same
            /// node and context.
            /// </summary>
            protected override void AfterChildren(TdAlterOptionsRename node, TContext ctx) { this.owner.AfterChildrenAlterOptionsRename(node, ctx); }

            protected override void EnterNode(TdAlterOptionsRename node, TContext ctx) { this.owner.EnterNodeAlterOptionsRename(node, ctx); }

            protected override void ExitNode(TdAlterOptionsRename node, TContext ctx) { this.owner.ExitNodeAlterOptionsRename(node, ctx); }

        }
        #endregion

        #region AlterTableDropNormalize

        /// <summary>
        /// Adapter for TdAlterTableDropNormalize nodes, the drop counterpart of the AddNormalize
        /// adapter.
        /// </summary>
        private class AlterTableDropNormalizeDelegate : AstDelegate<TdAlterTableDropNormalize, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public AlterTableDropNormalizeDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            protected override void Visit(TdAlterTableDropNormalize node, TContext ctx) { this.owner.VisitAlterTableDropNormalize(node, ctx); }

            protected override void BeforeChildren(TdAlterTableDropNormalize node, TContext ctx) { this.owner.BeforeChildrenAlterTableDropNormalize(node, ctx); }

            protected override void AfterChildren(TdAlterTableDropNormalize node, TContext ctx) { this.owner.AfterChildrenAlterTableDropNormalize(node, ctx); }

            /// <summary>
            /// EnterNodeAlterTableDropNormalize is called with the node and context exactly as
            /// received.
            /// </summary>
            protected override void EnterNode(TdAlterTableDropNormalize node, TContext ctx) { this.owner.EnterNodeAlterTableDropNormalize(node, ctx); }

            protected override void ExitNode(TdAlterTableDropNormalize node, TContext ctx) { this.owner.ExitNodeAlterTableDropNormalize(node, ctx); }

        }
        #endregion

        #region AlterTableFromTimeZone

        /// <summary>
        /// Adapter for TdAlterTableFromTimeZone nodes.
        /// </summary>
        private class AlterTableFromTimeZoneDelegate : AstDelegate<TdAlterTableFromTimeZone, TContext>
        {
            private readonly TdDelegateProvider<TContext> owner;
            public AlterTableFromTimeZoneDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            /// <summary>
            /// Visit for from-time-zone nodes goes to VisitAlterTableFromTimeZone.
            /// </summary>
            protected override void Visit(TdAlterTableFromTimeZone node, TContext ctx) { this.owner.VisitAlterTableFromTimeZone(node, ctx); }

            protected override void BeforeChildren(TdAlterTableFromTimeZone node, TContext ctx) { this.owner.BeforeChildrenAlterTableFromTimeZone(node, ctx); }

            protected override void AfterChildren(TdAlterTableFromTimeZone node, TContext ctx) { this.owner.AfterChildrenAlterTableFromTimeZone(node, ctx); }

            protected override void EnterNode(TdAlterTableFromTimeZone node, TContext ctx) { this.owner.EnterNodeAlterTableFromTimeZone(node, ctx); }

            protected override void ExitNode(TdAlterTableFromTimeZone node, TContext ctx) { this.owner.ExitNodeAlterTableFromTimeZone(node, ctx); }

        }
        #endregion

        #region AlterTableModify

        private partial class AlterTableModifyDelegate : AstDelegate<TdAlterTableModify, TContext>
        {
            /// <summary>
            /// Provider backing the TdAlterTableModify forwards, kept the same way as in the other
            /// adapters.
            /// </summary>
            private readonly TdDelegateProvider<TContext> owner;
            /// <summary>
            /// The request goes to the base first, then owner is set, as in every other constructor
            /// in this class.
            /// </summary>
            public AlterTableModifyDelegate(TdDelegateProvider<TContext> owner, VisitorRequest request) : base(request) { this.owner = owner; }

            /// <summary>
            /// TdAlterTableModify nodes are visited through VisitAlterTableModify on the owner.
            /// </summary>
            protected override void Visit(TdAlterTableModify node, TContext ctx) { this.owner.VisitAlterTableModify(node, ctx); }

            /// <summary>
            /// This forwards before-children handling for table-modify nodes to
            /// BeforeChildrenAlterTableModify.
            /// </summary>
            protected override void BeforeChildren(TdAlterTableModify node, TContext ctx) { this.owner.BeforeChildrenAlterTableModify(node, ctx); }

            protected override void AfterChildren(TdAlterTableModify node, TContext ctx) { this.owner.AfterChildrenAlterTableModify(node, ctx); }

            /// <summary>
            /// The enter hook for table-modify nodes forwards to EnterNodeAlterTableModify on the
            /// owner.
            /// </summary>
            protected override void EnterNode(TdAlterTableModify node, TContext ctx) { this.owner.EnterNodeAlterTableModify(node, ctx); }

        }
        #endregion

    }
}
