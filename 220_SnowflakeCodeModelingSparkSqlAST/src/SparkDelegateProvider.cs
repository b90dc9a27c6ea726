/*
 * Routes visitor callbacks for Spark-specific SQL syntax nodes to the general SQL handlers
 * inherited from SqlDelegateProvider. For each Spark node kind the class declares protected
 * virtual hooks for the Visit, BeforeChildren, AfterChildren, EnterNode and ExitNode phases. Each
 * hook passes the same node and context, unchanged, to the same-phase hook of a more general kind
 * such as Deferrable, Compound, AlterColumnAction, AlterTableAction or DropAction. A concrete
 * subclass therefore treats a Spark node exactly like its general counterpart until it overrides
 * one of these hooks. Every hook carries a DelegateRequest attribute whose first argument, 1,
 * matches the first argument of DelegateProviderRoot on the class, and whose second argument
 * numbers the node kind.
 */
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    [ExcludeFromCodeCoverage]
    [DelegateProviderRoot(1, 99)]
    public abstract partial class SparkDelegateProvider<TContext>: SqlDelegateProvider<TContext> where TContext : class
    {
        /// <summary>
        /// Binds the provider to the shared SparkLanguageServices.Instance by passing it to the
        /// SqlDelegateProvider constructor; the class is abstract, so this runs only through a
        /// subclass.
        /// </summary>
        protected SparkDelegateProvider()
            : base(SparkLanguageServices.Instance)
        { }

        /// <summary>
        /// Lets a subclass hand any LanguageServices straight to the base constructor instead of
        /// the Spark singleton; nothing else in this file reads the value, so any check or use of
        /// it happens in the base class.
        /// </summary>
        protected SparkDelegateProvider(LanguageServices language) : base(language)
        { }

        #region InitiallyDeferrable

        /// <summary>
        /// Kind 0: a SparkInitiallyDeferrable node is handled as a plain deferrable node. All five
        /// hooks in this region share the pair (1, 0) and differ only in the VisitorRequest value,
        /// so the request kind, not the number, tells them apart.
        /// </summary>
        [DelegateRequest(1,  0, VisitorRequest.Visit)]
        protected virtual void VisitInitiallyDeferrable(SparkInitiallyDeferrable  node, TContext ctx)
        {
            // The node is passed on as a deferrable node, and ctx is the caller's reference,
            // because TContext is constrained to a class; any state a Deferrable handler writes
            // into it is visible to later hooks in the same traversal.
            VisitDeferrable(node, ctx);
        }  

        [DelegateRequest(1,  0, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInitiallyDeferrable(SparkInitiallyDeferrable  node, TContext ctx)
        {
            // Overriding only one of the BeforeChildren and AfterChildren hooks leaves the other
            // still calling the Deferrable handler, so the two phases of one node can end up
            // handled by different code.
            BeforeChildrenDeferrable(node, ctx);
        }  

        [DelegateRequest(1,  0, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInitiallyDeferrable(SparkInitiallyDeferrable  node, TContext ctx)
        {
            AfterChildrenDeferrable(node, ctx);
        }  

        /// <summary>
        /// EnterNode and ExitNode are forwarded the same way, with no work before or after the
        /// delegated call, so for this kind each phase behaves exactly as it does for a deferrable
        /// node.
        /// </summary>
        [DelegateRequest(1,  0, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInitiallyDeferrable(SparkInitiallyDeferrable  node, TContext ctx)
        {
            EnterNodeDeferrable(node, ctx);
        }  

        [DelegateRequest(1,  0, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInitiallyDeferrable(SparkInitiallyDeferrable  node, TContext ctx)
        {
            ExitNodeDeferrable(node, ctx);
        }

        #endregion InitiallyDeferrable

        #region NoRelyConstraint

        /// <summary>
        /// Kind 1: a SparkNoRelyConstraint is routed to the Compound hooks rather than to any
        /// constraint-specific handler, so it receives whatever treatment the base class gives
        /// compound nodes in every phase.
        /// </summary>
        [DelegateRequest(1,  1, VisitorRequest.Visit)]
        protected virtual void VisitNoRelyConstraint(SparkNoRelyConstraint  node, TContext ctx)
        {
            // Only the type seen by the handler changes; the node object itself is passed as is.
            VisitCompound(node, ctx);
        }  

        [DelegateRequest(1,  1, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNoRelyConstraint(SparkNoRelyConstraint  node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }  

        [DelegateRequest(1,  1, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNoRelyConstraint(SparkNoRelyConstraint  node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }  

        [DelegateRequest(1,  1, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNoRelyConstraint(SparkNoRelyConstraint  node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }  

        [DelegateRequest(1,  1, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNoRelyConstraint(SparkNoRelyConstraint  node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        #endregion NoRelyConstraint

        #region TimeSeriesColumnItem

        /// <summary>
        /// Kind 2: a SparkTimeSeriesColumnItem is handled as a column-name element, so code that
        /// works through the ColumnNameElement hooks also sees these items without any extra
        /// override.
        /// </summary>
        [DelegateRequest(1,  2, VisitorRequest.Visit)]
        protected virtual void VisitTimeSeriesColumnItem(SparkTimeSeriesColumnItem  node, TContext ctx)
        {
            VisitColumnNameElement(node, ctx);
        }  

        [DelegateRequest(1,  2, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTimeSeriesColumnItem(SparkTimeSeriesColumnItem  node, TContext ctx)
        {
            BeforeChildrenColumnNameElement(node, ctx);
        }  

        [DelegateRequest(1,  2, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTimeSeriesColumnItem(SparkTimeSeriesColumnItem  node, TContext ctx)
        {
            AfterChildrenColumnNameElement(node, ctx);
        }  

        [DelegateRequest(1,  2, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTimeSeriesColumnItem(SparkTimeSeriesColumnItem  node, TContext ctx)
        {
            EnterNodeColumnNameElement(node, ctx);
        }  

        [DelegateRequest(1,  2, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTimeSeriesColumnItem(SparkTimeSeriesColumnItem  node, TContext ctx)
        {
            ExitNodeColumnNameElement(node, ctx);
        }

        #endregion TimeSeriesColumnItem

        #region AlterColumnComment

        /// <summary>
        /// Kind 3 is the first of five Spark ALTER COLUMN kinds, numbers 3, 5, 6, 7 and 8, that all
        /// fall through to the AlterColumnAction hooks. Overriding an AlterColumnAction hook in a
        /// subclass changes all five at once, unless the kind-specific hook is overridden as well.
        /// </summary>
        [DelegateRequest(1,  3, VisitorRequest.Visit)]
        protected virtual void VisitAlterColumnComment(SparkAlterColumnComment  node, TContext ctx)
        {
            VisitAlterColumnAction(node, ctx);
        }  

        [DelegateRequest(1,  3, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterColumnComment(SparkAlterColumnComment  node, TContext ctx)
        {
            BeforeChildrenAlterColumnAction(node, ctx);
        }  

        [DelegateRequest(1,  3, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterColumnComment(SparkAlterColumnComment  node, TContext ctx)
        {
            AfterChildrenAlterColumnAction(node, ctx);
        }  

        [DelegateRequest(1,  3, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterColumnComment(SparkAlterColumnComment  node, TContext ctx)
        {
            EnterNodeAlterColumnAction(node, ctx);
        }  

        [DelegateRequest(1,  3, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterColumnComment(SparkAlterColumnComment  node, TContext ctx)
        {
            ExitNodeAlterColumnAction(node, ctx);
        }

        #endregion AlterColumnComment

        #region AlterColumnDefinition

        /// <summary>
        /// Kind 4 differs from its neighbors: SparkAlterColumnDefinition goes to the
        /// AlterTableAction hooks, not to AlterColumnAction, so changes made to the column-action
        /// handlers do not reach it.
        /// </summary>
        [DelegateRequest(1,  4, VisitorRequest.Visit)]
        protected virtual void VisitAlterColumnDefinition(SparkAlterColumnDefinition  node, TContext ctx)
        {
            // Because this goes one level wider than the other column kinds, a handler for
            // AlterTableAction that also wants column-definition nodes gets them here, next to
            // kinds 9 and 15.
            VisitAlterTableAction(node, ctx);
        }  

        [DelegateRequest(1,  4, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAlterColumnDefinition(SparkAlterColumnDefinition  node, TContext ctx)
        {
            BeforeChildrenAlterTableAction(node, ctx);
        }  

        [DelegateRequest(1,  4, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAlterColumnDefinition(SparkAlterColumnDefinition  node, TContext ctx)
        {
            AfterChildrenAlterTableAction(node, ctx);
        }  

        [DelegateRequest(1,  4, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAlterColumnDefinition(SparkAlterColumnDefinition  node, TContext ctx)
        {
            EnterNodeAlterTableAction(node, ctx);
        }  

        [DelegateRequest(1,  4, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAlterColumnDefinition(SparkAlterColumnDefinition  node, TContext ctx)
        {
            ExitNodeAlterTableAction(node, ctx);
        }

        #endregion AlterColumnDefinition

        #region MaskDrop

        /// <summary>
        /// Kind 5 forwards to AlterColumnAction, like the other mask and column kinds.
        /// </summary>
        [DelegateRequest(1,  5, VisitorRequest.Visit)]
        protected virtual void VisitMaskDrop(SparkMaskDrop  node, TContext ctx)
        {
            VisitAlterColumnAction(node, ctx);
        }  

        [DelegateRequest(1,  5, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMaskDrop(SparkMaskDrop  node, TContext ctx)
        {
            BeforeChildrenAlterColumnAction(node, ctx);
        }  

        [DelegateRequest(1,  5, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMaskDrop(SparkMaskDrop  node, TContext ctx)
        {
            AfterChildrenAlterColumnAction(node, ctx);
        }  

        [DelegateRequest(1,  5, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMaskDrop(SparkMaskDrop  node, TContext ctx)
        {
            EnterNodeAlterColumnAction(node, ctx);
        }  

        [DelegateRequest(1,  5, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMaskDrop(SparkMaskDrop  node, TContext ctx)
        {
            ExitNodeAlterColumnAction(node, ctx);
        }

        #endregion MaskDrop

        #region MaskSet

        /// <summary>
        /// Kind 6 mirrors kind 5: setting and dropping a mask reach the same AlterColumnAction
        /// handlers, so a subclass that must tell them apart has to override at least one of the
        /// two kind-specific hooks.
        /// </summary>
        [DelegateRequest(1,  6, VisitorRequest.Visit)]
        protected virtual void VisitMaskSet(SparkMaskSet  node, TContext ctx)
        {
            VisitAlterColumnAction(node, ctx);
        }  

        [DelegateRequest(1,  6, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMaskSet(SparkMaskSet  node, TContext ctx)
        {
            BeforeChildrenAlterColumnAction(node, ctx);
        }  

        [DelegateRequest(1,  6, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMaskSet(SparkMaskSet  node, TContext ctx)
        {
            AfterChildrenAlterColumnAction(node, ctx);
        }  

        [DelegateRequest(1,  6, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMaskSet(SparkMaskSet  node, TContext ctx)
        {
            EnterNodeAlterColumnAction(node, ctx);
        }  

        [DelegateRequest(1,  6, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMaskSet(SparkMaskSet  node, TContext ctx)
        {
            ExitNodeAlterColumnAction(node, ctx);
        }

        #endregion MaskSet

        #region SetDropNotNull

        /// <summary>
        /// Kind 7 covers one node type, SparkSetDropNotNull, for both words in its name, so a
        /// handler that must know which form it has cannot rely on the node kind alone.
        /// </summary>
        [DelegateRequest(1,  7, VisitorRequest.Visit)]
        protected virtual void VisitSetDropNotNull(SparkSetDropNotNull  node, TContext ctx)
        {
            VisitAlterColumnAction(node, ctx);
        }  

        [DelegateRequest(1,  7, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSetDropNotNull(SparkSetDropNotNull  node, TContext ctx)
        {
            BeforeChildrenAlterColumnAction(node, ctx);
        }  

        [DelegateRequest(1,  7, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSetDropNotNull(SparkSetDropNotNull  node, TContext ctx)
        {
            AfterChildrenAlterColumnAction(node, ctx);
        }  

        [DelegateRequest(1,  7, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSetDropNotNull(SparkSetDropNotNull  node, TContext ctx)
        {
            EnterNodeAlterColumnAction(node, ctx);
        }  

        [DelegateRequest(1,  7, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSetDropNotNull(SparkSetDropNotNull  node, TContext ctx)
        {
            ExitNodeAlterColumnAction(node, ctx);
        }

        #endregion SetDropNotNull

        #region SyncIdentity

        /// <summary>
        /// Kind 8, the last of the column-action kinds, forwards each phase to AlterColumnAction
        /// unchanged.
        /// </summary>
        [DelegateRequest(1,  8, VisitorRequest.Visit)]
        protected virtual void VisitSyncIdentity(SparkSyncIdentity  node, TContext ctx)
        {
            VisitAlterColumnAction(node, ctx);
        }  

        [DelegateRequest(1,  8, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSyncIdentity(SparkSyncIdentity  node, TContext ctx)
        {
            BeforeChildrenAlterColumnAction(node, ctx);
        }  

        [DelegateRequest(1,  8, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSyncIdentity(SparkSyncIdentity  node, TContext ctx)
        {
            AfterChildrenAlterColumnAction(node, ctx);
        }  

        [DelegateRequest(1,  8, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSyncIdentity(SparkSyncIdentity  node, TContext ctx)
        {
            EnterNodeAlterColumnAction(node, ctx);
        }  

        [DelegateRequest(1,  8, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSyncIdentity(SparkSyncIdentity  node, TContext ctx)
        {
            ExitNodeAlterColumnAction(node, ctx);
        }

        #endregion SyncIdentity

        #region DropAlterTableAction

        /// <summary>
        /// Kind 9 goes straight to the AlterTableAction hooks, while the more specific drop kinds
        /// 10 to 14 below go to DropAction; which path a drop takes depends only on the node's
        /// Spark type.
        /// </summary>
        [DelegateRequest(1,  9, VisitorRequest.Visit)]
        protected virtual void VisitDropAlterTableAction(SparkDropAlterTableAction  node, TContext ctx)
        {
            VisitAlterTableAction(node, ctx);
        }

        [DelegateRequest(1,  9, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropAlterTableAction(SparkDropAlterTableAction  node, TContext ctx)
        {
            BeforeChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1,  9, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropAlterTableAction(SparkDropAlterTableAction  node, TContext ctx)
        {
            AfterChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1,  9, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropAlterTableAction(SparkDropAlterTableAction  node, TContext ctx)
        {
            EnterNodeAlterTableAction(node, ctx);
        }

        [DelegateRequest(1,  9, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropAlterTableAction(SparkDropAlterTableAction  node, TContext ctx)
        {
            ExitNodeAlterTableAction(node, ctx);
        }

        #endregion DropAlterTableAction

        #region DropConstraint

        /// <summary>
        /// Kinds 10 through 14 all delegate to the DropAction hooks, so one DropAction override
        /// affects constraint, foreign-key, partition, primary-key and row-filter drops together.
        /// </summary>
        [DelegateRequest(1,  10, VisitorRequest.Visit)]
        protected virtual void VisitDropConstraint(SparkDropConstraint  node, TContext ctx)
        {
            VisitDropAction(node, ctx);
        }

        [DelegateRequest(1,  10, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropConstraint(SparkDropConstraint  node, TContext ctx)
        {
            BeforeChildrenDropAction(node, ctx);
        }

        [DelegateRequest(1,  10, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropConstraint(SparkDropConstraint  node, TContext ctx)
        {
            AfterChildrenDropAction(node, ctx);
        }

        [DelegateRequest(1,  10, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropConstraint(SparkDropConstraint  node, TContext ctx)
        {
            EnterNodeDropAction(node, ctx);
        }

        [DelegateRequest(1,  10, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropConstraint(SparkDropConstraint  node, TContext ctx)
        {
            ExitNodeDropAction(node, ctx);
        }

        #endregion DropConstraint

        #region DropForeignKey

        /// <summary>
        /// Kind 11 follows the same pattern as kind 10, with each phase going to its DropAction
        /// counterpart.
        /// </summary>
        [DelegateRequest(1,  11, VisitorRequest.Visit)]
        protected virtual void VisitDropForeignKey(SparkDropForeignKey  node, TContext ctx)
        {
            VisitDropAction(node, ctx);
        }

        [DelegateRequest(1,  11, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropForeignKey(SparkDropForeignKey  node, TContext ctx)
        {
            BeforeChildrenDropAction(node, ctx);
        }

        [DelegateRequest(1,  11, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropForeignKey(SparkDropForeignKey  node, TContext ctx)
        {
            AfterChildrenDropAction(node, ctx);
        }

        [DelegateRequest(1,  11, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropForeignKey(SparkDropForeignKey  node, TContext ctx)
        {
            EnterNodeDropAction(node, ctx);
        }

        [DelegateRequest(1,  11, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropForeignKey(SparkDropForeignKey  node, TContext ctx)
        {
            ExitNodeDropAction(node, ctx);
        }

        #endregion DropForeignKey

        #region DropPartition

        /// <summary>
        /// Kind 12 pairs with kind 15: dropping a partition reaches DropAction, while adding one
        /// reaches AlterTableAction, so the two partition operations do not share base handlers.
        /// </summary>
        [DelegateRequest(1,  12, VisitorRequest.Visit)]
        protected virtual void VisitDropPartition(SparkDropPartition  node, TContext ctx)
        {
            VisitDropAction(node, ctx);
        }

        [DelegateRequest(1,  12, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropPartition(SparkDropPartition  node, TContext ctx)
        {
            BeforeChildrenDropAction(node, ctx);
        }

        [DelegateRequest(1,  12, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropPartition(SparkDropPartition  node, TContext ctx)
        {
            AfterChildrenDropAction(node, ctx);
        }

        [DelegateRequest(1,  12, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropPartition(SparkDropPartition  node, TContext ctx)
        {
            EnterNodeDropAction(node, ctx);
        }

        [DelegateRequest(1,  12, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropPartition(SparkDropPartition  node, TContext ctx)
        {
            ExitNodeDropAction(node, ctx);
        }

        #endregion DropPartition

        #region DropPrimaryKey

        /// <summary>
        /// Kind 13 forwards each phase to DropAction, as kind 11 does for foreign keys.
        /// </summary>
        [DelegateRequest(1,  13, VisitorRequest.Visit)]
        protected virtual void VisitDropPrimaryKey(SparkDropPrimaryKey  node, TContext ctx)
        {
            VisitDropAction(node, ctx);
        }

        [DelegateRequest(1,  13, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropPrimaryKey(SparkDropPrimaryKey  node, TContext ctx)
        {
            BeforeChildrenDropAction(node, ctx);
        }

        [DelegateRequest(1,  13, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropPrimaryKey(SparkDropPrimaryKey  node, TContext ctx)
        {
            AfterChildrenDropAction(node, ctx);
        }

        [DelegateRequest(1,  13, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropPrimaryKey(SparkDropPrimaryKey  node, TContext ctx)
        {
            EnterNodeDropAction(node, ctx);
        }

        [DelegateRequest(1,  13, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropPrimaryKey(SparkDropPrimaryKey  node, TContext ctx)
        {
            ExitNodeDropAction(node, ctx);
        }

        #endregion DropPrimaryKey

        #region DropRowFilter

        /// <summary>
        /// Kind 14 is the last DropAction kind; its five hooks follow the same one-call pattern.
        /// </summary>
        [DelegateRequest(1,  14, VisitorRequest.Visit)]
        protected virtual void VisitDropRowFilter(SparkDropRowFilter  node, TContext ctx)
        {
            VisitDropAction(node, ctx);
        }

        [DelegateRequest(1,  14, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropRowFilter(SparkDropRowFilter  node, TContext ctx)
        {
            BeforeChildrenDropAction(node, ctx);
        }

        [DelegateRequest(1,  14, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropRowFilter(SparkDropRowFilter  node, TContext ctx)
        {
            AfterChildrenDropAction(node, ctx);
        }

        [DelegateRequest(1,  14, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropRowFilter(SparkDropRowFilter  node, TContext ctx)
        {
            EnterNodeDropAction(node, ctx);
        }

        [DelegateRequest(1,  14, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropRowFilter(SparkDropRowFilter  node, TContext ctx)
        {
            ExitNodeDropAction(node, ctx);
        }

        #endregion DropRowFilter

        #region AddPartition

        /// <summary>
        /// Kind 15: SparkAddPartition is handled as a general alter-table action in every phase,
        /// together with kinds 4 and 9.
        /// </summary>
        [DelegateRequest(1,  15, VisitorRequest.Visit)]
        protected virtual void VisitAddPartition(SparkAddPartition  node, TContext ctx)
        {
            VisitAlterTableAction(node, ctx);
        }

        [DelegateRequest(1,  15, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAddPartition(SparkAddPartition  node, TContext ctx)
        {
            BeforeChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1,  15, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAddPartition(SparkAddPartition  node, TContext ctx)
        {
            AfterChildrenAlterTableAction(node, ctx);
        }

        [DelegateRequest(1,  15, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAddPartition(SparkAddPartition  node, TContext ctx)
        {
            EnterNodeAlterTableAction(node, ctx);
        }

        [DelegateRequest(1,  15, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAddPartition(SparkAddPartition  node, TContext ctx)
        {
            ExitNodeAlterTableAction(node, ctx);
        }

        #endregion AddPartition

        /// <summary>
        /// Kind 16 declares a Visit hook only, and it reaches the general handler through an
        /// overload of the same name rather than through a differently named method.
        /// </summary>
        [DelegateRequest(1,  16, VisitorRequest.Visit)]
        protected virtual void VisitAddTableElement(SparkAddTableElement  node, TContext ctx)
        {
            // The cast is what makes this call reach the overload taking SqlAddTableElement: with
            // the uncast SparkAddTableElement argument, overload resolution would pick this same
            // method as the better match, and the call would recurse until the stack overflowed.
            VisitAddTableElement((SqlAddTableElement)node, ctx);
        }
}
}
