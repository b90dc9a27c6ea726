/*
 * Routes visitor callbacks for nineteen SQL node kinds to handlers for broader node categories.
 * The node kinds include signal, prepare, dynamic-SQL variable reference and execute-body nodes.
 * Each protected virtual method carries a DelegateRequest attribute that names a VisitorRequest
 * phase, and its body passes the same node and context to the category handler for that same
 * phase, for example VisitSignal to VisitStat and ExitNodeExecute to ExitNodeQuery. Every forward
 * is a virtual call on this, so a subclass can override one category handler to affect all kinds
 * routed to it, or override one node-kind handler to intercept just that kind. The methods here
 * read no fields and pass ctx along unchanged.
 */
using System;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;

namespace Miberia.AnsiSql.AST
{
    public abstract partial class SqlDelegateProvider<TContext> : DelegateProviderBase<TContext>
    {
        #region Delegate calls for SqlInformationItem

        /// <summary>
        /// All handlers for SqlInformationItem carry the attribute arguments 0 and 200 and differ
        /// only in the VisitorRequest phase. Each later region in this file takes the next number,
        /// up to 218 for SqlExecuteBodyName. Every SqlInformationItem phase goes to the matching
        /// DiagnosticsInformation handler, so these nodes get whatever a subclass does there unless
        /// it overrides one of these methods.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 200, VisitorRequest.Visit)]
        protected virtual void VisitInformationItem(SqlInformationItem node, TContext ctx)
        {
            // The call uses virtual dispatch, so an override of VisitDiagnosticsInformation in a
            // subclass runs here too. An override of VisitInformationItem that does not call base
            // skips it for this node kind.
            this.VisitDiagnosticsInformation(node, ctx);
        }

        /// <summary>
        /// BeforeChildren, AfterChildren, EnterNode and ExitNode are separate phases in the
        /// attribute. Each one is forwarded to the phase of the same name on the target, so no
        /// phase is merged into another.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 200, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenInformationItem(SqlInformationItem node, TContext ctx)
        {
            this.BeforeChildrenDiagnosticsInformation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 200, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenInformationItem(SqlInformationItem node, TContext ctx)
        {
            this.AfterChildrenDiagnosticsInformation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 200, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeInformationItem(SqlInformationItem node, TContext ctx)
        {
            this.EnterNodeDiagnosticsInformation(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 200, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeInformationItem(SqlInformationItem node, TContext ctx)
        {
            this.ExitNodeDiagnosticsInformation(node, ctx);
        }

        #endregion

        #region Delegate calls for SqlResignal

        /// <summary>
        /// SqlResignal phases go to the Stat handlers, phase for phase. For example, when the
        /// visitor raises BeforeChildren for a SqlResignal node, BeforeChildrenResignal runs and
        /// calls BeforeChildrenStat with that same node and ctx.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 201, VisitorRequest.Visit)]
        protected virtual void VisitResignal(SqlResignal node, TContext ctx)
        {
            this.VisitStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 201, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenResignal(SqlResignal node, TContext ctx)
        {
            this.BeforeChildrenStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 201, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenResignal(SqlResignal node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 201, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeResignal(SqlResignal node, TContext ctx)
        {
            // EnterNode maps to EnterNodeStat and not to any Signal handler, even though SqlSignal
            // sits next to it. In this file the two kinds share only the Stat path.
            this.EnterNodeStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 201, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeResignal(SqlResignal node, TContext ctx)
        {
            this.ExitNodeStat(node, ctx);
        }

        #endregion

        #region Delegate calls for SqlSignal

        /// <summary>
        /// SqlSignal uses the same Stat handlers as SqlResignal, SqlDeallocatePrepared and
        /// SqlPrepareStatement, so a subclass that overrides VisitStat receives all four kinds from
        /// here. To treat a signal differently, override VisitSignal and decide whether to call
        /// base.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 202, VisitorRequest.Visit)]
        protected virtual void VisitSignal(SqlSignal node, TContext ctx)
        {
            this.VisitStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 202, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSignal(SqlSignal node, TContext ctx)
        {
            this.BeforeChildrenStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 202, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSignal(SqlSignal node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 202, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSignal(SqlSignal node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 202, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSignal(SqlSignal node, TContext ctx)
        {
            this.ExitNodeStat(node, ctx);
        }

        #endregion

        #region Delegate calls for SqlSignalConditionInformationItem

        /// <summary>
        /// SqlSignalConditionInformationItem goes to the Compound handlers, not to
        /// VisitInformationItem or the DiagnosticsInformation handlers, even though its name is
        /// close to SqlInformationItem.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 203, VisitorRequest.Visit)]
        protected virtual void VisitSignalConditionInformationItem(SqlSignalConditionInformationItem node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 203, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSignalConditionInformationItem(SqlSignalConditionInformationItem node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 203, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSignalConditionInformationItem(SqlSignalConditionInformationItem node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 203, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSignalConditionInformationItem(SqlSignalConditionInformationItem node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 203, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSignalConditionInformationItem(SqlSignalConditionInformationItem node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        #endregion

        #region Delegate calls for SqlSignalSet

        /// <summary>
        /// SqlSignalSet shares the Compound path with SqlSignalConditionInformationItem and
        /// SqlDynamicSqlVarRef. Each of its five phases passes node and ctx straight on.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 204, VisitorRequest.Visit)]
        protected virtual void VisitSignalSet(SqlSignalSet node, TContext ctx)
        {
            // VisitCompound gets the same node object, so it can still test the runtime type. The
            // call itself carries no sign that it came through VisitSignalSet.
            this.VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 204, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenSignalSet(SqlSignalSet node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 204, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenSignalSet(SqlSignalSet node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 204, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeSignalSet(SqlSignalSet node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 204, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeSignalSet(SqlSignalSet node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        #endregion

        #region Delegate calls for SqlDeallocatePrepared

        /// <summary>
        /// SqlDeallocatePrepared is sent to the Stat handlers with the same phase. Nothing here
        /// looks at the node's contents, so any per-node work belongs in an override of these
        /// methods or of the Stat ones.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 205, VisitorRequest.Visit)]
        protected virtual void VisitDeallocatePrepared(SqlDeallocatePrepared node, TContext ctx)
        {
            this.VisitStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 205, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDeallocatePrepared(SqlDeallocatePrepared node, TContext ctx)
        {
            this.BeforeChildrenStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 205, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDeallocatePrepared(SqlDeallocatePrepared node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 205, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDeallocatePrepared(SqlDeallocatePrepared node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 205, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDeallocatePrepared(SqlDeallocatePrepared node, TContext ctx)
        {
            this.ExitNodeStat(node, ctx);
        }

        #endregion

        #region Delegate calls for SqlPrepareStatement

        /// <summary>
        /// SqlPrepareStatement uses attribute number 206 and the Stat path, the same target as
        /// SqlDeallocatePrepared at 205.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 206, VisitorRequest.Visit)]
        protected virtual void VisitPrepareStatement(SqlPrepareStatement node, TContext ctx)
        {
            this.VisitStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 206, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPrepareStatement(SqlPrepareStatement node, TContext ctx)
        {
            this.BeforeChildrenStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 206, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPrepareStatement(SqlPrepareStatement node, TContext ctx)
        {
            this.AfterChildrenStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 206, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePrepareStatement(SqlPrepareStatement node, TContext ctx)
        {
            this.EnterNodeStat(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 206, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePrepareStatement(SqlPrepareStatement node, TContext ctx)
        {
            this.ExitNodeStat(node, ctx);
        }

        #endregion

        #region Delegate calls for SqlDynamicSqlBlockExpr

        /// <summary>
        /// SqlDynamicSqlBlockExpr goes to the Expr handlers. It and SqlDynamicSqlVarRefExpr are the
        /// two kinds in this file that reach VisitExpr and its phase siblings from here.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 207, VisitorRequest.Visit)]
        protected virtual void VisitDynamicSqlBlockExpr(SqlDynamicSqlBlockExpr node, TContext ctx)
        {
            // The node is passed as is. If a subclass overrides VisitExpr, that override runs for
            // SqlDynamicSqlBlockExpr nodes unless VisitDynamicSqlBlockExpr is overridden as well.
            this.VisitExpr(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 207, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDynamicSqlBlockExpr(SqlDynamicSqlBlockExpr node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 207, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDynamicSqlBlockExpr(SqlDynamicSqlBlockExpr node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 207, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDynamicSqlBlockExpr(SqlDynamicSqlBlockExpr node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 207, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDynamicSqlBlockExpr(SqlDynamicSqlBlockExpr node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }

        #endregion

        #region Delegate calls for SqlDynamicSqlVarRef

        /// <summary>
        /// SqlDynamicSqlVarRef routes to Compound, unlike the Expr, Factor, Name and Type variants
        /// that follow. Take care when overriding this family: its five related kinds land on five
        /// different category handlers.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 208, VisitorRequest.Visit)]
        protected virtual void VisitDynamicSqlVarRef(SqlDynamicSqlVarRef node, TContext ctx)
        {
            this.VisitCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 208, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDynamicSqlVarRef(SqlDynamicSqlVarRef node, TContext ctx)
        {
            this.BeforeChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 208, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDynamicSqlVarRef(SqlDynamicSqlVarRef node, TContext ctx)
        {
            this.AfterChildrenCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 208, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDynamicSqlVarRef(SqlDynamicSqlVarRef node, TContext ctx)
        {
            this.EnterNodeCompound(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 208, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDynamicSqlVarRef(SqlDynamicSqlVarRef node, TContext ctx)
        {
            this.ExitNodeCompound(node, ctx);
        }

        #endregion

        #region Delegate calls for SqlDynamicSqlVarRefExpr

        /// <summary>
        /// SqlDynamicSqlVarRefExpr takes the Expr path, the same as SqlDynamicSqlBlockExpr at 207,
        /// with number 209.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 209, VisitorRequest.Visit)]
        protected virtual void VisitDynamicSqlVarRefExpr(SqlDynamicSqlVarRefExpr node, TContext ctx)
        {
            this.VisitExpr(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 209, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDynamicSqlVarRefExpr(SqlDynamicSqlVarRefExpr node, TContext ctx)
        {
            this.BeforeChildrenExpr(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 209, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDynamicSqlVarRefExpr(SqlDynamicSqlVarRefExpr node, TContext ctx)
        {
            this.AfterChildrenExpr(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 209, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDynamicSqlVarRefExpr(SqlDynamicSqlVarRefExpr node, TContext ctx)
        {
            this.EnterNodeExpr(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 209, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDynamicSqlVarRefExpr(SqlDynamicSqlVarRefExpr node, TContext ctx)
        {
            this.ExitNodeExpr(node, ctx);
        }

        #endregion

        #region Delegate calls for SqlDynamicSqlVarRefFactor

        /// <summary>
        /// SqlDynamicSqlVarRefFactor is passed to the TableFactor handlers. It is the only kind in
        /// this file that reaches them.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 210, VisitorRequest.Visit)]
        protected virtual void VisitDynamicSqlVarRefFactor(SqlDynamicSqlVarRefFactor node, TContext ctx)
        {
            // A subclass that overrides VisitTableFactor sees these variable-reference factor
            // nodes there, as well as any other kind that calls it.
            this.VisitTableFactor(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 210, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDynamicSqlVarRefFactor(SqlDynamicSqlVarRefFactor node, TContext ctx)
        {
            this.BeforeChildrenTableFactor(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 210, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDynamicSqlVarRefFactor(SqlDynamicSqlVarRefFactor node, TContext ctx)
        {
            this.AfterChildrenTableFactor(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 210, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDynamicSqlVarRefFactor(SqlDynamicSqlVarRefFactor node, TContext ctx)
        {
            this.EnterNodeTableFactor(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 210, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDynamicSqlVarRefFactor(SqlDynamicSqlVarRefFactor node, TContext ctx)
        {
            this.ExitNodeTableFactor(node, ctx);
        }

        #endregion

        #region Delegate calls for SqlDynamicSqlVarRefName

        /// <summary>
        /// SqlDynamicSqlVarRefName goes to the Name handlers, phase for phase, at number 211.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 211, VisitorRequest.Visit)]
        protected virtual void VisitDynamicSqlVarRefName(SqlDynamicSqlVarRefName node, TContext ctx)
        {
            this.VisitName(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 211, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDynamicSqlVarRefName(SqlDynamicSqlVarRefName node, TContext ctx)
        {
            this.BeforeChildrenName(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 211, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDynamicSqlVarRefName(SqlDynamicSqlVarRefName node, TContext ctx)
        {
            this.AfterChildrenName(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 211, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDynamicSqlVarRefName(SqlDynamicSqlVarRefName node, TContext ctx)
        {
            this.EnterNodeName(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 211, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDynamicSqlVarRefName(SqlDynamicSqlVarRefName node, TContext ctx)
        {
            this.ExitNodeName(node, ctx);
        }

        #endregion

        #region Delegate calls for SqlDynamicSqlVarRefType

        /// <summary>
        /// SqlDynamicSqlVarRefType goes to the DataType handlers. Like its siblings it adds nothing
        /// before or after the call, so overriding VisitDynamicSqlVarRefType without calling base
        /// removes the DataType handling for this kind.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 212, VisitorRequest.Visit)]
        protected virtual void VisitDynamicSqlVarRefType(SqlDynamicSqlVarRefType node, TContext ctx)
        {
            this.VisitDataType(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 212, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenDynamicSqlVarRefType(SqlDynamicSqlVarRefType node, TContext ctx)
        {
            this.BeforeChildrenDataType(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 212, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenDynamicSqlVarRefType(SqlDynamicSqlVarRefType node, TContext ctx)
        {
            this.AfterChildrenDataType(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 212, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeDynamicSqlVarRefType(SqlDynamicSqlVarRefType node, TContext ctx)
        {
            this.EnterNodeDataType(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 212, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeDynamicSqlVarRefType(SqlDynamicSqlVarRefType node, TContext ctx)
        {
            this.ExitNodeDataType(node, ctx);
        }

        #endregion

        #region Delegate calls for SqlExecute

        /// <summary>
        /// SqlExecute routes to the Query handlers, not to Stat as SqlPrepareStatement and
        /// SqlDeallocatePrepared do. For example, ExitNode on a SqlExecute node runs
        /// ExitNodeExecute, which calls ExitNodeQuery, so a subclass that gathers nodes in
        /// ExitNodeQuery also receives execute nodes.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 213, VisitorRequest.Visit)]
        protected virtual void VisitExecute(SqlExecute node, TContext ctx)
        {
            // The phase is kept across the forward, so Visit maps to VisitQuery here. Overriding
            // this method alone changes only SqlExecute nodes and leaves the other callers of
            // VisitQuery as they are.
            this.VisitQuery(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 213, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecute(SqlExecute node, TContext ctx)
        {
            this.BeforeChildrenQuery(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 213, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecute(SqlExecute node, TContext ctx)
        {
            this.AfterChildrenQuery(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 213, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecute(SqlExecute node, TContext ctx)
        {
            this.EnterNodeQuery(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 213, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecute(SqlExecute node, TContext ctx)
        {
            this.ExitNodeQuery(node, ctx);
        }

        #endregion

        #region Delegate calls for SqlExecuteBodyArgumentList

        /// <summary>
        /// SqlExecuteBodyArgumentList, SqlExecuteBodyDescriptor and SqlExecuteBodyInto all go to
        /// the ExecuteBodyOption handlers, while SqlExecuteBodyExpr and SqlExecuteBodyName go to
        /// the ExecuteBody ones. Changes to option handling belong in the ExecuteBodyOption methods
        /// if they should reach all three.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 214, VisitorRequest.Visit)]
        protected virtual void VisitExecuteBodyArgumentList(SqlExecuteBodyArgumentList node, TContext ctx)
        {
            this.VisitExecuteBodyOption(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 214, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteBodyArgumentList(SqlExecuteBodyArgumentList node, TContext ctx)
        {
            this.BeforeChildrenExecuteBodyOption(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 214, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteBodyArgumentList(SqlExecuteBodyArgumentList node, TContext ctx)
        {
            this.AfterChildrenExecuteBodyOption(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 214, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteBodyArgumentList(SqlExecuteBodyArgumentList node, TContext ctx)
        {
            this.EnterNodeExecuteBodyOption(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 214, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteBodyArgumentList(SqlExecuteBodyArgumentList node, TContext ctx)
        {
            this.ExitNodeExecuteBodyOption(node, ctx);
        }

        #endregion

        #region Delegate calls for SqlExecuteBodyDescriptor

        /// <summary>
        /// SqlExecuteBodyDescriptor uses number 215 and the ExecuteBodyOption path, the same as the
        /// argument list handlers at 214.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 215, VisitorRequest.Visit)]
        protected virtual void VisitExecuteBodyDescriptor(SqlExecuteBodyDescriptor node, TContext ctx)
        {
            this.VisitExecuteBodyOption(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 215, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteBodyDescriptor(SqlExecuteBodyDescriptor node, TContext ctx)
        {
            this.BeforeChildrenExecuteBodyOption(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 215, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteBodyDescriptor(SqlExecuteBodyDescriptor node, TContext ctx)
        {
            this.AfterChildrenExecuteBodyOption(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 215, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteBodyDescriptor(SqlExecuteBodyDescriptor node, TContext ctx)
        {
            this.EnterNodeExecuteBodyOption(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 215, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteBodyDescriptor(SqlExecuteBodyDescriptor node, TContext ctx)
        {
            this.ExitNodeExecuteBodyOption(node, ctx);
        }

        #endregion

        #region Delegate calls for SqlExecuteBodyExpr

        /// <summary>
        /// SqlExecuteBodyExpr goes to the ExecuteBody handlers rather than to ExecuteBodyOption. A
        /// subclass that handles only ExecuteBodyOption does not see these nodes through this
        /// forward.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 216, VisitorRequest.Visit)]
        protected virtual void VisitExecuteBodyExpr(SqlExecuteBodyExpr node, TContext ctx)
        {
            // For example, a Visit on a SqlExecuteBodyExpr node runs VisitExecuteBodyExpr and then
            // VisitExecuteBody with the same node and ctx, unless a subclass override stops the
            // chain.
            this.VisitExecuteBody(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 216, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteBodyExpr(SqlExecuteBodyExpr node, TContext ctx)
        {
            this.BeforeChildrenExecuteBody(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 216, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteBodyExpr(SqlExecuteBodyExpr node, TContext ctx)
        {
            this.AfterChildrenExecuteBody(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 216, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteBodyExpr(SqlExecuteBodyExpr node, TContext ctx)
        {
            this.EnterNodeExecuteBody(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 216, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteBodyExpr(SqlExecuteBodyExpr node, TContext ctx)
        {
            this.ExitNodeExecuteBody(node, ctx);
        }

        #endregion

        #region Delegate calls for SqlExecuteBodyInto

        /// <summary>
        /// SqlExecuteBodyInto joins the ExecuteBodyOption group at number 217, next to the argument
        /// list and descriptor nodes.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 217, VisitorRequest.Visit)]
        protected virtual void VisitExecuteBodyInto(SqlExecuteBodyInto node, TContext ctx)
        {
            this.VisitExecuteBodyOption(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 217, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteBodyInto(SqlExecuteBodyInto node, TContext ctx)
        {
            this.BeforeChildrenExecuteBodyOption(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 217, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenExecuteBodyInto(SqlExecuteBodyInto node, TContext ctx)
        {
            this.AfterChildrenExecuteBodyOption(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 217, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeExecuteBodyInto(SqlExecuteBodyInto node, TContext ctx)
        {
            this.EnterNodeExecuteBodyOption(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 217, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeExecuteBodyInto(SqlExecuteBodyInto node, TContext ctx)
        {
            this.ExitNodeExecuteBodyOption(node, ctx);
        }

        #endregion

        #region Delegate calls for SqlExecuteBodyName

        /// <summary>
        /// SqlExecuteBodyName, at 218, goes to the ExecuteBody handlers, as SqlExecuteBodyExpr
        /// does. This region declares its Visit and BeforeChildren handlers.
        /// </summary>
        [DelegateProviderBase.DelegateRequest(0, 218, VisitorRequest.Visit)]
        protected virtual void VisitExecuteBodyName(SqlExecuteBodyName node, TContext ctx)
        {
            this.VisitExecuteBody(node, ctx);
        }

        [DelegateProviderBase.DelegateRequest(0, 218, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenExecuteBodyName(SqlExecuteBodyName node, TContext ctx)
        {
            // ctx is handed on unchanged, as it is in every forward above, so any state a handler
            // keeps for later phases has to be held in ctx itself.
            this.BeforeChildrenExecuteBody(node, ctx);
        }
        #endregion
    }
}
