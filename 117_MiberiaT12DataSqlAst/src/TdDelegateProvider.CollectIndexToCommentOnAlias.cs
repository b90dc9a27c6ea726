/*
 * Routes visitor callbacks for a group of syntax-tree node types to the handlers of broader node
 * categories, so a derived provider sees each of these types through its category unless it
 * overrides the type's own method. Each method carries a DelegateRequest attribute made of three
 * parts: the value 1, a number shared by the methods of one node type, and a VisitorRequest phase.
 * Each body forwards the same node and context, unchanged, to the category handler for that same
 * phase. Nothing is stored here; any state a handler keeps lives in the TContext passed along.
 * Because every method is protected virtual, a subclass can take over one phase of one node type
 * while the remaining phases still fall back to their category.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
    {
        /// <summary>
        /// TdCollectIndex, registered under number 432, forwards its EnterNode phase to the
        /// CollectExpr category. TdCollectIndexDefinition below uses the same category, so code
        /// written against CollectExpr handles both types unless either is overridden here.
        /// </summary>
        [DelegateRequest(1, 432, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCollectIndex(TdCollectIndex node, TContext ctx)
        {
            // The node object is passed as is rather than converted into a new object, so the
            // category handler still receives the concrete TdCollectIndex instance.
            EnterNodeCollectExpr(node, ctx);
        }

        /// <summary>
        /// Overriding only EnterNodeCollectIndex leaves this exit going to ExitNodeCollectExpr, so
        /// entry and exit for the same node would then run different code. Any override that pushes
        /// something onto ctx on entry needs to account for that.
        /// </summary>
        [DelegateRequest(1, 432, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCollectIndex(TdCollectIndex node, TContext ctx)
        {
            ExitNodeCollectExpr(node, ctx);
        }

        /// <summary>
        /// All five phases of TdCollectIndexDefinition, number 433, go to the CollectExpr handlers.
        /// For example, a Visit request for such a node lands here and continues in
        /// VisitCollectExpr with the same node and ctx.
        /// </summary>
        [DelegateRequest(1, 433, VisitorRequest.Visit)]
        protected virtual void VisitCollectIndexDefinition(TdCollectIndexDefinition node, TContext ctx)
        {
            // The call binds at compile time to a CollectExpr method that accepts this node type.
            // If that ever stopped being true, the build would fail rather than sending the node
            // somewhere else.
            VisitCollectExpr(node, ctx);
        }

        /// <summary>
        /// BeforeChildren and AfterChildren are forwarded independently of each other. Overriding
        /// one of them does not change where the other one goes.
        /// </summary>
        [DelegateRequest(1, 433, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCollectIndexDefinition(TdCollectIndexDefinition node, TContext ctx)
        {
            BeforeChildrenCollectExpr(node, ctx);
        }

        [DelegateRequest(1, 433, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCollectIndexDefinition(TdCollectIndexDefinition node, TContext ctx)
        {
            AfterChildrenCollectExpr(node, ctx);
        }

        /// <summary>
        /// Enter and exit for this type follow the same rule as TdCollectIndex above: each ends in
        /// the CollectExpr handler for the same phase.
        /// </summary>
        [DelegateRequest(1, 433, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCollectIndexDefinition(TdCollectIndexDefinition node, TContext ctx)
        {
            EnterNodeCollectExpr(node, ctx);
        }

        [DelegateRequest(1, 433, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCollectIndexDefinition(TdCollectIndexDefinition node, TContext ctx)
        {
            ExitNodeCollectExpr(node, ctx);
        }

        /// <summary>
        /// TdCollectStatisticsAlternateOptimizerForm, number 434, is not placed with the
        /// collect-index types but in the general Stat category, in all five phases. As a trace, an
        /// EnterNode request for it runs EnterNodeCollectStatisticsAlternateOptimizerForm, which
        /// calls EnterNodeStat.
        /// </summary>
        [DelegateRequest(1, 434, VisitorRequest.Visit)]
        protected virtual void VisitCollectStatisticsAlternateOptimizerForm(TdCollectStatisticsAlternateOptimizerForm node, TContext ctx)
        {
            // Whatever VisitStat does for any Stat node happens here too. Overriding this method
            // is the way to treat this form differently from other Stat nodes.
            VisitStat(node, ctx);
        }

        [DelegateRequest(1, 434, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCollectStatisticsAlternateOptimizerForm(TdCollectStatisticsAlternateOptimizerForm node, TContext ctx)
        {
            BeforeChildrenStat(node, ctx);
        }

        [DelegateRequest(1, 434, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCollectStatisticsAlternateOptimizerForm(TdCollectStatisticsAlternateOptimizerForm node, TContext ctx)
        {
            AfterChildrenStat(node, ctx);
        }

        [DelegateRequest(1, 434, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCollectStatisticsAlternateOptimizerForm(TdCollectStatisticsAlternateOptimizerForm node, TContext ctx)
        {
            EnterNodeStat(node, ctx);
        }

        [DelegateRequest(1, 434, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCollectStatisticsAlternateOptimizerForm(TdCollectStatisticsAlternateOptimizerForm node, TContext ctx)
        {
            ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// TdCollectUsing, number 435, falls into the Compound category, as do TdColumnPartition
        /// and TdColumnPartitionDefinition further down. A change to the Compound handlers
        /// therefore affects all three, unless their methods here are overridden.
        /// </summary>
        [DelegateRequest(1, 435, VisitorRequest.Visit)]
        protected virtual void VisitCollectUsing(TdCollectUsing node, TContext ctx)
        {
            // The Visit phase ends in VisitCompound, so by default this node is treated exactly
            // like any other Compound node.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 435, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCollectUsing(TdCollectUsing node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 435, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCollectUsing(TdCollectUsing node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 435, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCollectUsing(TdCollectUsing node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 435, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCollectUsing(TdCollectUsing node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Numbers 436 to 439 belong to four option node types: MaxIntervals, MaxValueLength,
        /// Sample and Threshold. Each of their twenty methods forwards to the CollectUsingOptions
        /// handler of the same phase. A subclass that overrides only the CollectUsingOptions
        /// methods therefore cannot tell the four apart by which method was called, only by
        /// inspecting the node.
        /// </summary>
        [DelegateRequest(1, 436, VisitorRequest.Visit)]
        protected virtual void VisitCollectUsingMaxIntervalsOption(TdCollectUsingMaxIntervalsOption node, TContext ctx)
        {
            // The MaxIntervals option is routed through VisitCollectUsingOptions with no handling
            // of its own.
            VisitCollectUsingOptions(node, ctx);
        }

        [DelegateRequest(1, 436, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCollectUsingMaxIntervalsOption(TdCollectUsingMaxIntervalsOption node, TContext ctx)
        {
            BeforeChildrenCollectUsingOptions(node, ctx);
        }

        [DelegateRequest(1, 436, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCollectUsingMaxIntervalsOption(TdCollectUsingMaxIntervalsOption node, TContext ctx)
        {
            AfterChildrenCollectUsingOptions(node, ctx);
        }

        [DelegateRequest(1, 436, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCollectUsingMaxIntervalsOption(TdCollectUsingMaxIntervalsOption node, TContext ctx)
        {
            EnterNodeCollectUsingOptions(node, ctx);
        }

        [DelegateRequest(1, 436, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCollectUsingMaxIntervalsOption(TdCollectUsingMaxIntervalsOption node, TContext ctx)
        {
            ExitNodeCollectUsingOptions(node, ctx);
        }

        /// <summary>
        /// TdCollectUsingMaxValueLengthOption, number 437, follows the same pattern as the option
        /// above. Each of its phases reaches the CollectUsingOptions method of the same name.
        /// </summary>
        [DelegateRequest(1, 437, VisitorRequest.Visit)]
        protected virtual void VisitCollectUsingMaxValueLengthOption(TdCollectUsingMaxValueLengthOption node, TContext ctx)
        {
            VisitCollectUsingOptions(node, ctx);
        }

        [DelegateRequest(1, 437, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCollectUsingMaxValueLengthOption(TdCollectUsingMaxValueLengthOption node, TContext ctx)
        {
            BeforeChildrenCollectUsingOptions(node, ctx);
        }

        [DelegateRequest(1, 437, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCollectUsingMaxValueLengthOption(TdCollectUsingMaxValueLengthOption node, TContext ctx)
        {
            AfterChildrenCollectUsingOptions(node, ctx);
        }

        [DelegateRequest(1, 437, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCollectUsingMaxValueLengthOption(TdCollectUsingMaxValueLengthOption node, TContext ctx)
        {
            EnterNodeCollectUsingOptions(node, ctx);
        }

        [DelegateRequest(1, 437, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCollectUsingMaxValueLengthOption(TdCollectUsingMaxValueLengthOption node, TContext ctx)
        {
            ExitNodeCollectUsingOptions(node, ctx);
        }

        /// <summary>
        /// TdCollectUsingSampleOption, number 438, is another CollectUsingOptions member.
        /// Overriding, say, only VisitCollectUsingSampleOption changes the Visit phase for sample
        /// options alone.
        /// </summary>
        [DelegateRequest(1, 438, VisitorRequest.Visit)]
        protected virtual void VisitCollectUsingSampleOption(TdCollectUsingSampleOption node, TContext ctx)
        {
            VisitCollectUsingOptions(node, ctx);
        }

        [DelegateRequest(1, 438, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCollectUsingSampleOption(TdCollectUsingSampleOption node, TContext ctx)
        {
            BeforeChildrenCollectUsingOptions(node, ctx);
        }

        [DelegateRequest(1, 438, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCollectUsingSampleOption(TdCollectUsingSampleOption node, TContext ctx)
        {
            AfterChildrenCollectUsingOptions(node, ctx);
        }

        [DelegateRequest(1, 438, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCollectUsingSampleOption(TdCollectUsingSampleOption node, TContext ctx)
        {
            EnterNodeCollectUsingOptions(node, ctx);
        }

        [DelegateRequest(1, 438, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCollectUsingSampleOption(TdCollectUsingSampleOption node, TContext ctx)
        {
            ExitNodeCollectUsingOptions(node, ctx);
        }

        /// <summary>
        /// TdCollectUsingThresholdOption, number 439, completes the option group and is also routed
        /// to CollectUsingOptions.
        /// </summary>
        [DelegateRequest(1, 439, VisitorRequest.Visit)]
        protected virtual void VisitCollectUsingThresholdOption(TdCollectUsingThresholdOption node, TContext ctx)
        {
            VisitCollectUsingOptions(node, ctx);
        }

        [DelegateRequest(1, 439, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCollectUsingThresholdOption(TdCollectUsingThresholdOption node, TContext ctx)
        {
            BeforeChildrenCollectUsingOptions(node, ctx);
        }

        [DelegateRequest(1, 439, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCollectUsingThresholdOption(TdCollectUsingThresholdOption node, TContext ctx)
        {
            AfterChildrenCollectUsingOptions(node, ctx);
        }

        [DelegateRequest(1, 439, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCollectUsingThresholdOption(TdCollectUsingThresholdOption node, TContext ctx)
        {
            EnterNodeCollectUsingOptions(node, ctx);
        }

        [DelegateRequest(1, 439, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCollectUsingThresholdOption(TdCollectUsingThresholdOption node, TContext ctx)
        {
            ExitNodeCollectUsingOptions(node, ctx);
        }

        /// <summary>
        /// TdDaysKeyword, number 440, and TdPercentKeyword, number 441, both map to the
        /// DaysOrPercent category. As a trace, a BeforeChildren request on a TdDaysKeyword node
        /// calls BeforeChildrenDaysKeyword and then BeforeChildrenDaysOrPercent, the same endpoint
        /// a TdPercentKeyword node reaches through BeforeChildrenPercentKeyword.
        /// </summary>
        [DelegateRequest(1, 440, VisitorRequest.Visit)]
        protected virtual void VisitDaysKeyword(TdDaysKeyword node, TContext ctx)
        {
            // Sharing VisitDaysOrPercent means the two keywords are told apart only if this method
            // or VisitPercentKeyword is overridden, or the category handler checks the node's
            // type.
            VisitDaysOrPercent(node, ctx);
        }

        [DelegateRequest(1, 440, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDaysKeyword(TdDaysKeyword node, TContext ctx)
        {
            BeforeChildrenDaysOrPercent(node, ctx);
        }

        [DelegateRequest(1, 440, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDaysKeyword(TdDaysKeyword node, TContext ctx)
        {
            AfterChildrenDaysOrPercent(node, ctx);
        }

        [DelegateRequest(1, 440, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDaysKeyword(TdDaysKeyword node, TContext ctx)
        {
            EnterNodeDaysOrPercent(node, ctx);
        }

        [DelegateRequest(1, 440, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDaysKeyword(TdDaysKeyword node, TContext ctx)
        {
            ExitNodeDaysOrPercent(node, ctx);
        }

        /// <summary>
        /// TdPercentKeyword's handlers mirror TdDaysKeyword's phase by phase, differing only in the
        /// number in the attribute.
        /// </summary>
        [DelegateRequest(1, 441, VisitorRequest.Visit)]
        protected virtual void VisitPercentKeyword(TdPercentKeyword node, TContext ctx)
        {
            VisitDaysOrPercent(node, ctx);
        }

        [DelegateRequest(1, 441, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPercentKeyword(TdPercentKeyword node, TContext ctx)
        {
            BeforeChildrenDaysOrPercent(node, ctx);
        }

        [DelegateRequest(1, 441, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPercentKeyword(TdPercentKeyword node, TContext ctx)
        {
            AfterChildrenDaysOrPercent(node, ctx);
        }

        [DelegateRequest(1, 441, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePercentKeyword(TdPercentKeyword node, TContext ctx)
        {
            EnterNodeDaysOrPercent(node, ctx);
        }

        [DelegateRequest(1, 441, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePercentKeyword(TdPercentKeyword node, TContext ctx)
        {
            ExitNodeDaysOrPercent(node, ctx);
        }

        /// <summary>
        /// TdColumnDefinitionDefault, number 442, belongs to the RegularColumnDefinitionElement
        /// category, which TdColumnsDefinitionPath, number 447, also uses.
        /// </summary>
        [DelegateRequest(1, 442, VisitorRequest.Visit)]
        protected virtual void VisitColumnDefinitionDefault(TdColumnDefinitionDefault node, TContext ctx)
        {
            // Visiting a default-column element is, unless overridden, the same as visiting any
            // RegularColumnDefinitionElement.
            VisitRegularColumnDefinitionElement(node, ctx);
        }

        [DelegateRequest(1, 442, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnDefinitionDefault(TdColumnDefinitionDefault node, TContext ctx)
        {
            BeforeChildrenRegularColumnDefinitionElement(node, ctx);
        }

        [DelegateRequest(1, 442, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnDefinitionDefault(TdColumnDefinitionDefault node, TContext ctx)
        {
            AfterChildrenRegularColumnDefinitionElement(node, ctx);
        }

        [DelegateRequest(1, 442, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnDefinitionDefault(TdColumnDefinitionDefault node, TContext ctx)
        {
            EnterNodeRegularColumnDefinitionElement(node, ctx);
        }

        [DelegateRequest(1, 442, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnDefinitionDefault(TdColumnDefinitionDefault node, TContext ctx)
        {
            ExitNodeRegularColumnDefinitionElement(node, ctx);
        }

        /// <summary>
        /// TdColumnKeyword, number 443, goes to the ColumnOrRowKeyword handlers. TdSystemKeyword,
        /// number 446, goes instead to the differently named ColumnRowSystemKeyword handlers, so
        /// the two keywords do not share a category in this file.
        /// </summary>
        [DelegateRequest(1, 443, VisitorRequest.Visit)]
        protected virtual void VisitColumnKeyword(TdColumnKeyword node, TContext ctx)
        {
            VisitColumnOrRowKeyword(node, ctx);
        }

        [DelegateRequest(1, 443, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnKeyword(TdColumnKeyword node, TContext ctx)
        {
            BeforeChildrenColumnOrRowKeyword(node, ctx);
        }

        [DelegateRequest(1, 443, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnKeyword(TdColumnKeyword node, TContext ctx)
        {
            AfterChildrenColumnOrRowKeyword(node, ctx);
        }

        [DelegateRequest(1, 443, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnKeyword(TdColumnKeyword node, TContext ctx)
        {
            EnterNodeColumnOrRowKeyword(node, ctx);
        }

        [DelegateRequest(1, 443, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnKeyword(TdColumnKeyword node, TContext ctx)
        {
            ExitNodeColumnOrRowKeyword(node, ctx);
        }

        /// <summary>
        /// TdColumnPartition, number 444, joins TdCollectUsing in the Compound category.
        /// </summary>
        [DelegateRequest(1, 444, VisitorRequest.Visit)]
        protected virtual void VisitColumnPartition(TdColumnPartition node, TContext ctx)
        {
            // Because VisitCompound is reached from several node types here, any type-specific
            // behavior for column partitions must live in an override of this method, not in
            // VisitCompound.
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 444, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnPartition(TdColumnPartition node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 444, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnPartition(TdColumnPartition node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 444, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnPartition(TdColumnPartition node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 444, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnPartition(TdColumnPartition node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// TdColumnPartitionDefinition, number 445, is also handled as a Compound node in every
        /// phase.
        /// </summary>
        [DelegateRequest(1, 445, VisitorRequest.Visit)]
        protected virtual void VisitColumnPartitionDefinition(TdColumnPartitionDefinition node, TContext ctx)
        {
            VisitCompound(node, ctx);
        }

        [DelegateRequest(1, 445, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnPartitionDefinition(TdColumnPartitionDefinition node, TContext ctx)
        {
            BeforeChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 445, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnPartitionDefinition(TdColumnPartitionDefinition node, TContext ctx)
        {
            AfterChildrenCompound(node, ctx);
        }

        [DelegateRequest(1, 445, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnPartitionDefinition(TdColumnPartitionDefinition node, TContext ctx)
        {
            EnterNodeCompound(node, ctx);
        }

        [DelegateRequest(1, 445, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnPartitionDefinition(TdColumnPartitionDefinition node, TContext ctx)
        {
            ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// TdSystemKeyword, number 446, forwards every phase to its ColumnRowSystemKeyword
        /// counterpart. As a trace, an ExitNode request calls ExitNodeSystemKeyword, which calls
        /// ExitNodeColumnRowSystemKeyword.
        /// </summary>
        [DelegateRequest(1, 446, VisitorRequest.Visit)]
        protected virtual void VisitSystemKeyword(TdSystemKeyword node, TContext ctx)
        {
            VisitColumnRowSystemKeyword(node, ctx);
        }

        [DelegateRequest(1, 446, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSystemKeyword(TdSystemKeyword node, TContext ctx)
        {
            BeforeChildrenColumnRowSystemKeyword(node, ctx);
        }

        [DelegateRequest(1, 446, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSystemKeyword(TdSystemKeyword node, TContext ctx)
        {
            AfterChildrenColumnRowSystemKeyword(node, ctx);
        }

        [DelegateRequest(1, 446, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSystemKeyword(TdSystemKeyword node, TContext ctx)
        {
            EnterNodeColumnRowSystemKeyword(node, ctx);
        }

        [DelegateRequest(1, 446, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSystemKeyword(TdSystemKeyword node, TContext ctx)
        {
            ExitNodeColumnRowSystemKeyword(node, ctx);
        }

        /// <summary>
        /// TdColumnsDefinitionPath, number 447, shares the RegularColumnDefinitionElement handlers
        /// with TdColumnDefinitionDefault.
        /// </summary>
        [DelegateRequest(1, 447, VisitorRequest.Visit)]
        protected virtual void VisitColumnsDefinitionPath(TdColumnsDefinitionPath node, TContext ctx)
        {
            // As with the default element, nothing specific to a path element is done before
            // reaching the category handler.
            VisitRegularColumnDefinitionElement(node, ctx);
        }

        [DelegateRequest(1, 447, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnsDefinitionPath(TdColumnsDefinitionPath node, TContext ctx)
        {
            BeforeChildrenRegularColumnDefinitionElement(node, ctx);
        }

        [DelegateRequest(1, 447, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnsDefinitionPath(TdColumnsDefinitionPath node, TContext ctx)
        {
            AfterChildrenRegularColumnDefinitionElement(node, ctx);
        }

        [DelegateRequest(1, 447, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnsDefinitionPath(TdColumnsDefinitionPath node, TContext ctx)
        {
            EnterNodeRegularColumnDefinitionElement(node, ctx);
        }

        [DelegateRequest(1, 447, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnsDefinitionPath(TdColumnsDefinitionPath node, TContext ctx)
        {
            ExitNodeRegularColumnDefinitionElement(node, ctx);
        }

        /// <summary>
        /// TdColumnsForOrdinality, number 448, is treated as an XmlColumnsElement. It is the only
        /// type in this file routed to that category.
        /// </summary>
        [DelegateRequest(1, 448, VisitorRequest.Visit)]
        protected virtual void VisitColumnsForOrdinality(TdColumnsForOrdinality node, TContext ctx)
        {
            // Any XmlColumnsElement-wide logic in VisitXmlColumnsElement therefore also runs for
            // ordinality columns.
            VisitXmlColumnsElement(node, ctx);
        }

        [DelegateRequest(1, 448, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenColumnsForOrdinality(TdColumnsForOrdinality node, TContext ctx)
        {
            BeforeChildrenXmlColumnsElement(node, ctx);
        }

        [DelegateRequest(1, 448, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenColumnsForOrdinality(TdColumnsForOrdinality node, TContext ctx)
        {
            AfterChildrenXmlColumnsElement(node, ctx);
        }

        [DelegateRequest(1, 448, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeColumnsForOrdinality(TdColumnsForOrdinality node, TContext ctx)
        {
            EnterNodeXmlColumnsElement(node, ctx);
        }

        [DelegateRequest(1, 448, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeColumnsForOrdinality(TdColumnsForOrdinality node, TContext ctx)
        {
            ExitNodeXmlColumnsElement(node, ctx);
        }

        /// <summary>
        /// TdCommentOnAlias is registered under number 867 and is handled as a plain Keyword in all
        /// five phases.
        /// </summary>
        [DelegateRequest(1, 867, VisitorRequest.Visit)]
        protected virtual void VisitCommentOnAlias(TdCommentOnAlias node, TContext ctx)
        {
            // By default, visiting this node runs exactly what VisitKeyword does for any keyword
            // node.
            VisitKeyword(node, ctx);
        }

        [DelegateRequest(1, 867, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenCommentOnAlias(TdCommentOnAlias node, TContext ctx)
        {
            BeforeChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 867, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenCommentOnAlias(TdCommentOnAlias node, TContext ctx)
        {
            AfterChildrenKeyword(node, ctx);
        }

        [DelegateRequest(1, 867, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeCommentOnAlias(TdCommentOnAlias node, TContext ctx)
        {
            EnterNodeKeyword(node, ctx);
        }

        [DelegateRequest(1, 867, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeCommentOnAlias(TdCommentOnAlias node, TContext ctx)
        {
            // Like every handler in this file, the exit phase returns after the category call,
            // with nothing left to undo here.
            ExitNodeKeyword(node, ctx);
        }
    }
}
