/*
 * Routes visitor callbacks for node types prefixed BQ to the handlers of broader node kinds:
 * compound, data type, drop statement, expression, literal expression, name expression and
 * partition body. Each such node is then processed like that kind unless a subclass overrides its
 * method. Every method carries a DelegateRequest attribute whose VisitorRequest value names a
 * traversal phase (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode), and it forwards
 * to the general handler of that same phase, never a different one. Methods for one node type
 * share the attribute's second argument, and no two node types here share it. No state is kept in
 * these methods; the node and ctx are handed on as received, so any per-traversal state lives in
 * ctx or in the called handlers.
 */
using Zenletia.Common.Visitor;
using static Zenletia.Common.Tools.DelegateProviderBase;

using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast
{
    [DelegateProviderRoot(1, 101)]
    public abstract partial class BQDelegateProvider<TContext>
        : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// A BQPartitionTime node enters and leaves the tree walk as a partition body. If one of
        /// this enter/exit pair is overridden without calling the forwarded handler and the other
        /// is not, only one of the two partition-body calls happens for this node.
        /// </summary>
        [DelegateRequest(1, 46, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePartitionTime(BQPartitionTime node, TContext ctx)
        {
            // The whole effect of this method is this single forwarding call. An override that
            // does not call base or EnterNodePartitionBody skips partition-body enter handling for
            // this node type only.
            EnterNodePartitionBody(node, ctx);
        }

        /// <summary>
        /// Mirrors EnterNodePartitionTime above: both go to the partition-body kind, so a subclass
        /// that changes one should check that the other still matches.
        /// </summary>
        [DelegateRequest(1, 46, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePartitionTime(BQPartitionTime node, TContext ctx)
        {
            ExitNodePartitionBody(node, ctx);
        }

        /// <summary>
        /// BQRangeBucketPartition is handled as a compound node in each phase that follows. An
        /// override here affects only this node type. A change in the compound handlers reaches
        /// this node and also BQTruncPartition, which forwards to the same handlers.
        /// </summary>
        [DelegateRequest(1, 47, VisitorRequest.Visit)]
        protected virtual void VisitRangeBucketPartition(BQRangeBucketPartition node, TContext ctx)
        {
            // Leaving out this call in an override drops the compound Visit handling for
            // range-bucket partitions while the other phases still forward.
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// BeforeChildren and AfterChildren forward as a pair to the compound handlers. Overriding
        /// one of them alone changes only that side of the bracket around this node's children.
        /// </summary>
        [DelegateRequest(1, 47, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRangeBucketPartition(BQRangeBucketPartition node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 47, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRangeBucketPartition(BQRangeBucketPartition node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode follow the same compound mapping as Visit, so every phase of a
        /// range-bucket partition ends up in the compound handler of the same phase.
        /// </summary>
        [DelegateRequest(1, 47, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRangeBucketPartition(BQRangeBucketPartition node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 47, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRangeBucketPartition(BQRangeBucketPartition node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// BQTruncPartition uses exactly the same compound mapping as BQRangeBucketPartition above.
        /// The two node types only diverge if a subclass overrides one of them.
        /// </summary>
        [DelegateRequest(1, 48, VisitorRequest.Visit)]
        protected virtual void VisitTruncPartition(BQTruncPartition node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        /// <summary>
        /// As with the range-bucket partition, the children of a trunc partition are bracketed by
        /// the compound BeforeChildren and AfterChildren handlers.
        /// </summary>
        [DelegateRequest(1, 48, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTruncPartition(BQTruncPartition node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 48, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTruncPartition(BQTruncPartition node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 48, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTruncPartition(BQTruncPartition node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 48, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTruncPartition(BQTruncPartition node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// BQAnyType is handled as a data type in each phase below, the same way as BQRangeType and
        /// BQTableType. Logic added to the data-type handlers therefore applies to all three of
        /// these node types.
        /// </summary>
        [DelegateRequest(1, 49, VisitorRequest.Visit)]
        protected virtual void VisitAnyType(BQAnyType node, TContext ctx)
        {
            VisitDataType(node, ctx);
        }

        /// <summary>
        /// The children phases also go to the data-type handlers, so BQAnyType needs no handling of
        /// its own unless a subclass supplies it.
        /// </summary>
        [DelegateRequest(1, 49, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAnyType(BQAnyType node, TContext ctx)
        {
            BeforeChildrenDataType(node, ctx);
        }

        [DelegateRequest(1, 49, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAnyType(BQAnyType node, TContext ctx)
        {
            AfterChildrenDataType(node, ctx);
        }

        [DelegateRequest(1, 49, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAnyType(BQAnyType node, TContext ctx)
        {
            EnterNodeDataType(node, ctx);
        }

        [DelegateRequest(1, 49, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAnyType(BQAnyType node, TContext ctx)
        {
            ExitNodeDataType(node, ctx);
        }

        /// <summary>
        /// BQRangeType forwards phase by phase to the data-type handlers, just like BQAnyType
        /// above.
        /// </summary>
        [DelegateRequest(1, 50, VisitorRequest.Visit)]
        protected virtual void VisitRangeType(BQRangeType node, TContext ctx)
        {
            VisitDataType(node, ctx);
        }

        [DelegateRequest(1, 50, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRangeType(BQRangeType node, TContext ctx)
        {
            BeforeChildrenDataType(node, ctx);
        }

        [DelegateRequest(1, 50, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenRangeType(BQRangeType node, TContext ctx)
        {
            AfterChildrenDataType(node, ctx);
        }

        /// <summary>
        /// Enter and exit of a range type go to the data-type enter and exit handlers, keeping them
        /// paired for this node.
        /// </summary>
        [DelegateRequest(1, 50, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeRangeType(BQRangeType node, TContext ctx)
        {
            EnterNodeDataType(node, ctx);
        }

        [DelegateRequest(1, 50, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeRangeType(BQRangeType node, TContext ctx)
        {
            ExitNodeDataType(node, ctx);
        }

        /// <summary>
        /// BQTableType is also treated as a plain data type here. Any special treatment for table
        /// types has to come from overriding these methods.
        /// </summary>
        [DelegateRequest(1, 51, VisitorRequest.Visit)]
        protected virtual void VisitTableType(BQTableType node, TContext ctx)
        {
            VisitDataType(node, ctx);
        }

        [DelegateRequest(1, 51, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenTableType(BQTableType node, TContext ctx)
        {
            BeforeChildrenDataType(node, ctx);
        }

        [DelegateRequest(1, 51, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenTableType(BQTableType node, TContext ctx)
        {
            AfterChildrenDataType(node, ctx);
        }

        [DelegateRequest(1, 51, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeTableType(BQTableType node, TContext ctx)
        {
            EnterNodeDataType(node, ctx);
        }

        [DelegateRequest(1, 51, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeTableType(BQTableType node, TContext ctx)
        {
            ExitNodeDataType(node, ctx);
        }

        /// <summary>
        /// BQDropTableFunction is processed as a drop statement in each phase, so the
        /// drop-statement handlers see it as they see any other drop.
        /// </summary>
        [DelegateRequest(1, 52, VisitorRequest.Visit)]
        protected virtual void VisitDropTableFunction(BQDropTableFunction node, TContext ctx)
        {
            VisitDropStatement(node, ctx);
        }

        [DelegateRequest(1, 52, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropTableFunction(BQDropTableFunction node, TContext ctx)
        {
            BeforeChildrenDropStatement(node, ctx);
        }

        [DelegateRequest(1, 52, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropTableFunction(BQDropTableFunction node, TContext ctx)
        {
            AfterChildrenDropStatement(node, ctx);
        }

        /// <summary>
        /// The drop-statement enter and exit handlers run for this node through this pair, in the
        /// same order the traversal calls these two methods.
        /// </summary>
        [DelegateRequest(1, 52, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropTableFunction(BQDropTableFunction node, TContext ctx)
        {
            EnterNodeDropStatement(node, ctx);
        }

        [DelegateRequest(1, 52, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropTableFunction(BQDropTableFunction node, TContext ctx)
        {
            ExitNodeDropStatement(node, ctx);
        }

        /// <summary>
        /// BQArrayLiteralExpr forwards to the general expression handlers, not the
        /// literal-expression ones. Code written against the literal-expression handlers is
        /// therefore not reached through this method.
        /// </summary>
        [DelegateRequest(1, 53, VisitorRequest.Visit)]
        protected virtual void VisitArrayLiteralExpr(BQArrayLiteralExpr node, TContext ctx)
        {
            VisitExpr(node, ctx);
        }

        [DelegateRequest(1, 53, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArrayLiteralExpr(BQArrayLiteralExpr node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 53, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArrayLiteralExpr(BQArrayLiteralExpr node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 53, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArrayLiteralExpr(BQArrayLiteralExpr node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [DelegateRequest(1, 53, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArrayLiteralExpr(BQArrayLiteralExpr node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// BQBitStringLiteralExpr, like the array literal, is routed to the general expression
        /// handlers in each phase below.
        /// </summary>
        [DelegateRequest(1, 54, VisitorRequest.Visit)]
        protected virtual void VisitBitStringLiteralExpr(BQBitStringLiteralExpr node, TContext ctx)
        {
            VisitExpr(node, ctx);
        }

        [DelegateRequest(1, 54, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBitStringLiteralExpr(BQBitStringLiteralExpr node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 54, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBitStringLiteralExpr(BQBitStringLiteralExpr node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 54, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBitStringLiteralExpr(BQBitStringLiteralExpr node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [DelegateRequest(1, 54, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBitStringLiteralExpr(BQBitStringLiteralExpr node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// BQBytesLiteralExpr also goes to the general expression handlers rather than the
        /// literal-expression kind, matching BQRawBytesLiteralExpr at the end of this file.
        /// </summary>
        [DelegateRequest(1, 55, VisitorRequest.Visit)]
        protected virtual void VisitBytesLiteralExpr(BQBytesLiteralExpr node, TContext ctx)
        {
            VisitExpr(node, ctx);
        }

        [DelegateRequest(1, 55, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBytesLiteralExpr(BQBytesLiteralExpr node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 55, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBytesLiteralExpr(BQBytesLiteralExpr node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 55, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBytesLiteralExpr(BQBytesLiteralExpr node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [DelegateRequest(1, 55, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBytesLiteralExpr(BQBytesLiteralExpr node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// BQCollateExpr forwards each phase to the general expression handlers, so by default a
        /// collate expression is processed like any other expression.
        /// </summary>
        [DelegateRequest(1, 56, VisitorRequest.Visit)]
        protected virtual void VisitCollateExpr(BQCollateExpr node, TContext ctx)
        {
            VisitExpr(node, ctx);
        }

        [DelegateRequest(1, 56, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCollateExpr(BQCollateExpr node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 56, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCollateExpr(BQCollateExpr node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 56, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCollateExpr(BQCollateExpr node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [DelegateRequest(1, 56, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCollateExpr(BQCollateExpr node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// BQDatetimeLiteral is one of two node types in this file that go to the
        /// literal-expression handlers; the other is BQLiteralDataTypeExpression. The array,
        /// bit-string, bytes, multiple-quotes and raw-bytes literals forward to the general
        /// expression handlers instead.
        /// </summary>
        [DelegateRequest(1, 57, VisitorRequest.Visit)]
        protected virtual void VisitDatetimeLiteral(BQDatetimeLiteral node, TContext ctx)
        {
            VisitLiteralExpr(node, ctx);
        }

        [DelegateRequest(1, 57, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDatetimeLiteral(BQDatetimeLiteral node, TContext ctx)
        {
            BeforeChildrenLiteralExpr(node, ctx);
        }

        [DelegateRequest(1, 57, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDatetimeLiteral(BQDatetimeLiteral node, TContext ctx)
        {
            AfterChildrenLiteralExpr(node, ctx);
        }

        /// <summary>
        /// Enter and exit use the literal-expression handlers as well, so every phase of a datetime
        /// literal lands in the same kind.
        /// </summary>
        [DelegateRequest(1, 57, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDatetimeLiteral(BQDatetimeLiteral node, TContext ctx)
        {
            EnterNodeLiteralExpr(node, ctx);
        }

        [DelegateRequest(1, 57, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDatetimeLiteral(BQDatetimeLiteral node, TContext ctx)
        {
            ExitNodeLiteralExpr(node, ctx);
        }

        /// <summary>
        /// BQIntervalExpr forwards to the general expression handlers in each phase, the same
        /// mapping used for BQCollateExpr.
        /// </summary>
        [DelegateRequest(1, 58, VisitorRequest.Visit)]
        protected virtual void VisitIntervalExpr(BQIntervalExpr node, TContext ctx)
        {
            VisitExpr(node, ctx);
        }

        [DelegateRequest(1, 58, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIntervalExpr(BQIntervalExpr node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 58, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIntervalExpr(BQIntervalExpr node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 58, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIntervalExpr(BQIntervalExpr node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [DelegateRequest(1, 58, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIntervalExpr(BQIntervalExpr node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// BQLiteralDataTypeExpression is handled as a literal expression, the same as
        /// BQDatetimeLiteral, so both are reached by changes to the literal-expression handlers.
        /// </summary>
        [DelegateRequest(1, 59, VisitorRequest.Visit)]
        protected virtual void VisitLiteralDataTypeExpression(BQLiteralDataTypeExpression node, TContext ctx)
        {
            VisitLiteralExpr(node, ctx);
        }

        [DelegateRequest(1, 59, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenLiteralDataTypeExpression(BQLiteralDataTypeExpression node, TContext ctx)
        {
            BeforeChildrenLiteralExpr(node, ctx);
        }

        [DelegateRequest(1, 59, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenLiteralDataTypeExpression(BQLiteralDataTypeExpression node, TContext ctx)
        {
            AfterChildrenLiteralExpr(node, ctx);
        }

        /// <summary>
        /// Its enter and exit calls go to the literal-expression pair, in step with the Visit and
        /// children phases above.
        /// </summary>
        [DelegateRequest(1, 59, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeLiteralDataTypeExpression(BQLiteralDataTypeExpression node, TContext ctx)
        {
            EnterNodeLiteralExpr(node, ctx);
        }

        [DelegateRequest(1, 59, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeLiteralDataTypeExpression(BQLiteralDataTypeExpression node, TContext ctx)
        {
            ExitNodeLiteralExpr(node, ctx);
        }

        /// <summary>
        /// BQMultipleQuotesLiteralExpr goes to the general expression handlers, not the
        /// literal-expression ones, like the bytes and array literals.
        /// </summary>
        [DelegateRequest(1, 60, VisitorRequest.Visit)]
        protected virtual void VisitMultipleQuotesLiteralExpr(BQMultipleQuotesLiteralExpr node, TContext ctx)
        {
            VisitExpr(node, ctx);
        }

        [DelegateRequest(1, 60, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenMultipleQuotesLiteralExpr(BQMultipleQuotesLiteralExpr node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 60, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenMultipleQuotesLiteralExpr(BQMultipleQuotesLiteralExpr node, TContext ctx)
        {
            AfterChildrenExpr(node, ctx);
        }

        [DelegateRequest(1, 60, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeMultipleQuotesLiteralExpr(BQMultipleQuotesLiteralExpr node, TContext ctx)
        {
            EnterNodeExpr(node, ctx);
        }

        [DelegateRequest(1, 60, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeMultipleQuotesLiteralExpr(BQMultipleQuotesLiteralExpr node, TContext ctx)
        {
            ExitNodeExpr(node, ctx);
        }

        /// <summary>
        /// BQNamedParameter is treated as a name expression (ExprName) rather than a general
        /// expression. Handlers for expression names therefore see named parameters too.
        /// </summary>
        [DelegateRequest(1, 61, VisitorRequest.Visit)]
        protected virtual void VisitNamedParameter(BQNamedParameter node, TContext ctx)
        {
            VisitExprName(node, ctx);
        }

        [DelegateRequest(1, 61, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenNamedParameter(BQNamedParameter node, TContext ctx)
        {
            BeforeChildrenExprName(node, ctx);
        }

        [DelegateRequest(1, 61, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNamedParameter(BQNamedParameter node, TContext ctx)
        {
            AfterChildrenExprName(node, ctx);
        }

        /// <summary>
        /// The enter and exit phases also go to the ExprName handlers, so a named parameter is
        /// entered and left the same way as other expression names.
        /// </summary>
        [DelegateRequest(1, 61, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNamedParameter(BQNamedParameter node, TContext ctx)
        {
            EnterNodeExprName(node, ctx);
        }

        [DelegateRequest(1, 61, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNamedParameter(BQNamedParameter node, TContext ctx)
        {
            ExitNodeExprName(node, ctx);
        }

        /// <summary>
        /// BQRawBytesLiteralExpr forwards to the general expression handlers, the same mapping as
        /// BQBytesLiteralExpr. An override here changes raw-bytes literals alone.
        /// </summary>
        [DelegateRequest(1, 62, VisitorRequest.Visit)]
        protected virtual void VisitRawBytesLiteralExpr(BQRawBytesLiteralExpr node, TContext ctx)
        {
            VisitExpr(node, ctx);
        }

        /// <summary>
        /// In the BeforeChildren phase this node likewise goes to the general expression handler,
        /// which keeps it in step with the Visit forwarding above.
        /// </summary>
        [DelegateRequest(1, 62, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenRawBytesLiteralExpr(BQRawBytesLiteralExpr node, TContext ctx)
        {
            BeforeChildrenExpr(node, ctx);
        }

    }
}
