namespace Miberia.AnsiSql.AST
{
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;
    using Zenletia.Common.AST;

    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
        {

        /// <summary>
        /// Each hook carries a DelegateRequest attribute with a pair of numbers and a
        /// VisitorRequest. The five hooks of one node kind share the same numbers and differ only
        /// in the request, so the numbers must stay unique per kind. Copying a block for a new kind
        /// without changing them would register two methods for the same slot.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 1068, VisitorRequest.Visit)]
        protected virtual void VisitXmlColumnElement(SqlXmlColumnElement node, TContext ctx)
        {
            // This is the default fallback: the node is handed to the more general compound hook.
            // An override that does not call base stops the general handler from seeing this node
            // kind, which may be intended but also silences any shared logic placed there.
            this.VisitCompound(node, ctx);
        }

        /// <summary>
        /// Runs once the node is reached but before its children are walked. Work done here sees
        /// the node before any descendant hook runs.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 1068, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlColumnElement(SqlXmlColumnElement node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        /// <summary>
        /// Runs after all children have been walked, so state gathered from descendants in ctx is
        /// available here.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 1068, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlColumnElement(SqlXmlColumnElement node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        /// <summary>
        /// EnterNode and ExitNode form a pair around the node. A subclass that pushes state in
        /// EnterNode should pop it in ExitNode so the context stays balanced for sibling nodes.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 1068, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlColumnElement(SqlXmlColumnElement node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        /// <summary>
        /// The counterpart of EnterNodeXmlColumnElement. Both forward to the compound pair, so
        /// overriding only one side leaves the general handler seeing an unmatched enter or exit.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 1068, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlColumnElement(SqlXmlColumnElement node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// Kinds are registered in ascending number order, one block of five hooks each. The
        /// attribute numbers rather than the method names tie a method to its node kind, so
        /// renaming a method does not change what it handles.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 1069, VisitorRequest.Visit)]
        protected virtual void VisitXmlRegularColumnDefinitionOption(SqlXmlRegularColumnDefinitionOption node, TContext ctx)
        {
            // Forwards to the compound hook with the node as its more specific type. The general
            // hook can only rely on members common to compound nodes.
            this.VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1069, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlRegularColumnDefinitionOption(SqlXmlRegularColumnDefinitionOption node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1069, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlRegularColumnDefinitionOption(SqlXmlRegularColumnDefinitionOption node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1069, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlRegularColumnDefinitionOption(SqlXmlRegularColumnDefinitionOption node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1069, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlRegularColumnDefinitionOption(SqlXmlRegularColumnDefinitionOption node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlXmlTableFunctionOptions follows the same pattern: every hook falls back to the
        /// compound hook with the same request kind.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 1070, VisitorRequest.Visit)]
        protected virtual void VisitXmlTableFunctionOptions(SqlXmlTableFunctionOptions node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1070, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenXmlTableFunctionOptions(SqlXmlTableFunctionOptions node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1070, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenXmlTableFunctionOptions(SqlXmlTableFunctionOptions node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1070, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeXmlTableFunctionOptions(SqlXmlTableFunctionOptions node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1070, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeXmlTableFunctionOptions(SqlXmlTableFunctionOptions node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlGroupingElement hooks all fall back to the compound hooks. To treat grouping elements
        /// differently from other compound nodes, override these methods rather than the compound
        /// ones.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 1071, VisitorRequest.Visit)]
        protected virtual void VisitGroupingElement(SqlGroupingElement node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1071, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenGroupingElement(SqlGroupingElement node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1071, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenGroupingElement(SqlGroupingElement node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1071, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeGroupingElement(SqlGroupingElement node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1071, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeGroupingElement(SqlGroupingElement node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlHierarchicalQueryClauseItem is handled as a compound node by default.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 1072, VisitorRequest.Visit)]
        protected virtual void VisitHierarchicalQueryClauseItem(SqlHierarchicalQueryClauseItem node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1072, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenHierarchicalQueryClauseItem(SqlHierarchicalQueryClauseItem node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1072, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenHierarchicalQueryClauseItem(SqlHierarchicalQueryClauseItem node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1072, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeHierarchicalQueryClauseItem(SqlHierarchicalQueryClauseItem node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1072, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeHierarchicalQueryClauseItem(SqlHierarchicalQueryClauseItem node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlInsertIntoValues, SqlInsertionTarget, SqlInsertStatementBody and
        /// SqlInsertStatementStart all fall back to the compound hooks, not to a statement hook.
        /// Handlers placed on statement hooks do not see these parts of an insert.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 1073, VisitorRequest.Visit)]
        protected virtual void VisitInsertIntoValues(SqlInsertIntoValues node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1073, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInsertIntoValues(SqlInsertIntoValues node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1073, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInsertIntoValues(SqlInsertIntoValues node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1073, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInsertIntoValues(SqlInsertIntoValues node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1073, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInsertIntoValues(SqlInsertIntoValues node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1074, VisitorRequest.Visit)]
        protected virtual void VisitInsertionTarget(SqlInsertionTarget node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1074, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInsertionTarget(SqlInsertionTarget node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1074, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInsertionTarget(SqlInsertionTarget node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1074, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInsertionTarget(SqlInsertionTarget node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1074, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInsertionTarget(SqlInsertionTarget node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The insert statement body is treated as a compound node here, not as a statement kind.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 1075, VisitorRequest.Visit)]
        protected virtual void VisitInsertStatementBody(SqlInsertStatementBody node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1075, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInsertStatementBody(SqlInsertStatementBody node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1075, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInsertStatementBody(SqlInsertStatementBody node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1075, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInsertStatementBody(SqlInsertStatementBody node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1075, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInsertStatementBody(SqlInsertStatementBody node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1076, VisitorRequest.Visit)]
        protected virtual void VisitInsertStatementStart(SqlInsertStatementStart node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1076, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInsertStatementStart(SqlInsertStatementStart node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1076, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInsertStatementStart(SqlInsertStatementStart node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1076, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInsertStatementStart(SqlInsertStatementStart node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1076, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInsertStatementStart(SqlInsertStatementStart node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlJsonTableColumnDefinition and the related JSON table kinds that follow all forward to
        /// the compound hooks.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 1077, VisitorRequest.Visit)]
        protected virtual void VisitJsonTableColumnDefinition(SqlJsonTableColumnDefinition node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1077, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonTableColumnDefinition(SqlJsonTableColumnDefinition node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1077, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonTableColumnDefinition(SqlJsonTableColumnDefinition node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1077, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonTableColumnDefinition(SqlJsonTableColumnDefinition node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1077, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonTableColumnDefinition(SqlJsonTableColumnDefinition node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlWrapperBehavior is dispatched as a compound node with the same five request kinds as
        /// every other entry.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 1078, VisitorRequest.Visit)]
        protected virtual void VisitWrapperBehavior(SqlWrapperBehavior node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1078, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWrapperBehavior(SqlWrapperBehavior node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1078, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWrapperBehavior(SqlWrapperBehavior node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1078, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWrapperBehavior(SqlWrapperBehavior node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1078, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWrapperBehavior(SqlWrapperBehavior node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1079, VisitorRequest.Visit)]
        protected virtual void VisitJsonTableBehaviorStart(SqlJsonTableBehaviorStart node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1079, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonTableBehaviorStart(SqlJsonTableBehaviorStart node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1079, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonTableBehaviorStart(SqlJsonTableBehaviorStart node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1079, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonTableBehaviorStart(SqlJsonTableBehaviorStart node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1079, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonTableBehaviorStart(SqlJsonTableBehaviorStart node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlJsonTableColumnsContainer falls back to the compound hooks. Per-column work placed in
        /// AfterChildren here runs after every nested column definition hook.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 1080, VisitorRequest.Visit)]
        protected virtual void VisitJsonTableColumnsContainer(SqlJsonTableColumnsContainer node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1080, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenJsonTableColumnsContainer(SqlJsonTableColumnsContainer node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1080, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenJsonTableColumnsContainer(SqlJsonTableColumnsContainer node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1080, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeJsonTableColumnsContainer(SqlJsonTableColumnsContainer node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1080, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeJsonTableColumnsContainer(SqlJsonTableColumnsContainer node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// All five hooks for SqlBaseLabeledStat forward to the matching Stat hook. Retarget them
        /// together, or a labeled statement would be visited as a statement but entered or left as
        /// something else.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 1081, VisitorRequest.Visit)]
        protected virtual void VisitBaseLabeledStat(SqlBaseLabeledStat node, TContext ctx)
        {
            // SqlBaseLabeledStat falls back to the statement hooks rather than the compound ones,
            // so a subclass that overrides VisitStat also sees labeled statements unless
            // VisitBaseLabeledStat is overridden as well. Changing this target changes which
            // general handler receives every labeled statement.
            this.VisitStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1081, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBaseLabeledStat(SqlBaseLabeledStat node, TContext ctx)
        {
            this.BeforeChildrenStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1081, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBaseLabeledStat(SqlBaseLabeledStat node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1081, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBaseLabeledStat(SqlBaseLabeledStat node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1081, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBaseLabeledStat(SqlBaseLabeledStat node, TContext ctx)
        {
            this.ExitNodeStat(node, ctx);
        }

        /// <summary>
        /// SqlSign is treated as a compound node by default, like the other clause elements in this
        /// file.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 1082, VisitorRequest.Visit)]
        protected virtual void VisitSign(SqlSign node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1082, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSign(SqlSign node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1082, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSign(SqlSign node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1082, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSign(SqlSign node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1082, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSign(SqlSign node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// SqlDropBehavior forwards to the compound hooks, unlike SqlDropStatement next to it,
        /// which forwards to the data definition hooks. Overriding data definition hooks does not
        /// reach drop behavior nodes.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 1083, VisitorRequest.Visit)]
        protected virtual void VisitDropBehavior(SqlDropBehavior node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1083, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropBehavior(SqlDropBehavior node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1083, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropBehavior(SqlDropBehavior node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1083, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropBehavior(SqlDropBehavior node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1083, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropBehavior(SqlDropBehavior node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The five drop statement hooks all chain to the matching DataDefinitionLanguage hook.
        /// Keep the request kind the same when forwarding, for example ExitNode to ExitNode, so
        /// paired enter and exit logic in the general handler stays balanced.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 1084, VisitorRequest.Visit)]
        protected virtual void VisitDropStatement(SqlDropStatement node, TContext ctx)
        {
            // SqlDropStatement falls back to the data definition hooks instead of the compound
            // ones. Overrides of VisitDataDefinitionLanguage therefore also run for drop
            // statements unless this method is overridden without calling it.
            this.VisitDataDefinitionLanguage(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1084, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDropStatement(SqlDropStatement node, TContext ctx)
        {
            this.BeforeChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1084, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDropStatement(SqlDropStatement node, TContext ctx)
        {
            this.AfterChildrenDataDefinitionLanguage(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1084, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDropStatement(SqlDropStatement node, TContext ctx)
        {
            this.EnterNodeDataDefinitionLanguage(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1084, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDropStatement(SqlDropStatement node, TContext ctx)
        {
            this.ExitNodeDataDefinitionLanguage(node, ctx);
        }

        /// <summary>
        /// SqlIsolationLevel and SqlSessionCharacteristic both fall back to the compound hooks.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 1085, VisitorRequest.Visit)]
        protected virtual void VisitIsolationLevel(SqlIsolationLevel node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1085, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenIsolationLevel(SqlIsolationLevel node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1085, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenIsolationLevel(SqlIsolationLevel node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1085, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeIsolationLevel(SqlIsolationLevel node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1085, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeIsolationLevel(SqlIsolationLevel node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        /// <summary>
        /// The visit and before-children hooks for SqlSessionCharacteristic keep the same numbers
        /// and fallback target as the other session kinds.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 1086, VisitorRequest.Visit)]
        protected virtual void VisitSessionCharacteristic(SqlSessionCharacteristic node, TContext ctx)
        {
            // Passing ctx through unchanged means any state a subclass keeps for this node lives
            // in the context object, not in the provider.
            this.VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 1086, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSessionCharacteristic(SqlSessionCharacteristic node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }
    }
}
