using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;


using static Zenletia.Common.Tools.DelegateProviderBase;

using Miberia.Ora.Script.Ast;
using Zenletia.Common.Visitor;


#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member

namespace Miberia.Ora.Script.Ast
{
    public abstract partial class OrasDelegateProvider<TContext>
        : global::Miberia.Ora.Sql.Ast.OraDelegateProvider<TContext>
    {

        [DelegateRequest(2, 32, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenNullClause(OrasNullClause node, TContext ctx)
        { AfterChildrenColumnOption(node, ctx); }
        [DelegateRequest(2, 32, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeNullClause(OrasNullClause node, TContext ctx)
        { EnterNodeColumnOption(node, ctx); }
        [DelegateRequest(2, 32, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeNullClause(OrasNullClause node, TContext ctx)
        { ExitNodeColumnOption(node, ctx); }
        /// <summary>
        /// The node that represents the OldValue clause.
        /// </summary> 
        /// This is generated file, DO NOT edit it. Refer djangoDelegateProvider.cs.jsont for details.
        [DelegateRequest(2, 33, VisitorRequest.Visit)]
        protected virtual void VisitOldValueClause(OrasOldValueClause node, TContext ctx)
        { VisitColumnOption(node, ctx); }
        [DelegateRequest(2, 33, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenOldValueClause(OrasOldValueClause node, TContext ctx)
        { BeforeChildrenColumnOption(node, ctx); }
        [DelegateRequest(2, 33, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenOldValueClause(OrasOldValueClause node, TContext ctx)
        { AfterChildrenColumnOption(node, ctx); }
        [DelegateRequest(2, 33, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeOldValueClause(OrasOldValueClause node, TContext ctx)
        { EnterNodeColumnOption(node, ctx); }
        [DelegateRequest(2, 33, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeOldValueClause(OrasOldValueClause node, TContext ctx)
        { ExitNodeColumnOption(node, ctx); }
        /// <summary>
        /// The node that represents the PrintOption clause.
        /// </summary> 
        /// This is generated file, DO NOT edit it. Refer djangoDelegateProvider.cs.jsont for details.
        [DelegateRequest(2, 34, VisitorRequest.Visit)]
        protected virtual void VisitPrintOptionClause(OrasPrintOptionClause node, TContext ctx)
        { VisitColumnOption(node, ctx); }
        [DelegateRequest(2, 34, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenPrintOptionClause(OrasPrintOptionClause node, TContext ctx)
        { BeforeChildrenColumnOption(node, ctx); }
        [DelegateRequest(2, 34, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenPrintOptionClause(OrasPrintOptionClause node, TContext ctx)
        { AfterChildrenColumnOption(node, ctx); }
        [DelegateRequest(2, 34, VisitorRequest.EnterNode)]
        protected virtual void EnterNodePrintOptionClause(OrasPrintOptionClause node, TContext ctx)
        { EnterNodeColumnOption(node, ctx); }
        [DelegateRequest(2, 34, VisitorRequest.ExitNode)]
        protected virtual void ExitNodePrintOptionClause(OrasPrintOptionClause node, TContext ctx)
        { ExitNodeColumnOption(node, ctx); }
        /// <summary>
        /// The node that represents the WrappedTruncated clause.
        /// </summary> 
        /// This is generated file, DO NOT edit it. Refer djangoDelegateProvider.cs.jsont for details.
        [DelegateRequest(2, 35, VisitorRequest.Visit)]
        protected virtual void VisitWrappedTruncatedClause(OrasWrappedTruncatedClause node, TContext ctx)
        { VisitColumnOption(node, ctx); }
        [DelegateRequest(2, 35, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenWrappedTruncatedClause(OrasWrappedTruncatedClause node, TContext ctx)
        { BeforeChildrenColumnOption(node, ctx); }
        [DelegateRequest(2, 35, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenWrappedTruncatedClause(OrasWrappedTruncatedClause node, TContext ctx)
        { AfterChildrenColumnOption(node, ctx); }
        [DelegateRequest(2, 35, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeWrappedTruncatedClause(OrasWrappedTruncatedClause node, TContext ctx)
        { EnterNodeColumnOption(node, ctx); }
        [DelegateRequest(2, 35, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeWrappedTruncatedClause(OrasWrappedTruncatedClause node, TContext ctx)
        { ExitNodeColumnOption(node, ctx); }
        /// <summary>
        /// The node that represents the ComputeFunctionOption clause.
        /// </summary> 
        /// This is generated file, DO NOT edit it. Refer djangoDelegateProvider.cs.jsont for details.
        [DelegateRequest(2, 36, VisitorRequest.Visit)]
        protected virtual void VisitComputeFunctionOption(OrasComputeFunctionOption node, TContext ctx)
        { VisitCompound(node, ctx); }
        [DelegateRequest(2, 36, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComputeFunctionOption(OrasComputeFunctionOption node, TContext ctx)
        { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 36, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComputeFunctionOption(OrasComputeFunctionOption node, TContext ctx)
        { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 36, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComputeFunctionOption(OrasComputeFunctionOption node, TContext ctx)
        { EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 36, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComputeFunctionOption(OrasComputeFunctionOption node, TContext ctx)
        { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// The node that represents the ComputeLabelClause clause.
        /// </summary> 
        /// This is generated file, DO NOT edit it. Refer djangoDelegateProvider.cs.jsont for details.
        [DelegateRequest(2, 37, VisitorRequest.Visit)]
        protected virtual void VisitComputeLabelClause(OrasComputeLabelClause node, TContext ctx)
        { VisitCompound(node, ctx); }
        [DelegateRequest(2, 37, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComputeLabelClause(OrasComputeLabelClause node, TContext ctx)
        { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 37, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComputeLabelClause(OrasComputeLabelClause node, TContext ctx)
        { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 37, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComputeLabelClause(OrasComputeLabelClause node, TContext ctx)
        { EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 37, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComputeLabelClause(OrasComputeLabelClause node, TContext ctx)
        { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// The node that represents the ComputeOfOption clause.
        /// </summary> 
        /// This is generated file, DO NOT edit it. Refer djangoDelegateProvider.cs.jsont for details.
        [DelegateRequest(2, 38, VisitorRequest.Visit)]
        protected virtual void VisitComputeOfOption(OrasComputeOfOption node, TContext ctx)
        { VisitCompound(node, ctx); }
        [DelegateRequest(2, 38, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComputeOfOption(OrasComputeOfOption node, TContext ctx)
        { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 38, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComputeOfOption(OrasComputeOfOption node, TContext ctx)
        { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 38, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComputeOfOption(OrasComputeOfOption node, TContext ctx)
        { EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 38, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComputeOfOption(OrasComputeOfOption node, TContext ctx)
        { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// The node that represents the ComputeOnOption clause.
        /// </summary> 
        /// This is generated file, DO NOT edit it. Refer djangoDelegateProvider.cs.jsont for details.
        [DelegateRequest(2, 39, VisitorRequest.Visit)]
        protected virtual void VisitComputeOnOption(OrasComputeOnOption node, TContext ctx)
        { VisitCompound(node, ctx); }
        [DelegateRequest(2, 39, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComputeOnOption(OrasComputeOnOption node, TContext ctx)
        { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 39, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComputeOnOption(OrasComputeOnOption node, TContext ctx)
        { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 39, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComputeOnOption(OrasComputeOnOption node, TContext ctx)
        { EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 39, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComputeOnOption(OrasComputeOnOption node, TContext ctx)
        { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// The node that represents the ComputeOption clause.
        /// </summary> 
        /// This is generated file, DO NOT edit it. Refer djangoDelegateProvider.cs.jsont for details.
        [DelegateRequest(2, 40, VisitorRequest.Visit)]
        protected virtual void VisitComputeOption(OrasComputeOption node, TContext ctx)
        { VisitCompound(node, ctx); }
        [DelegateRequest(2, 40, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComputeOption(OrasComputeOption node, TContext ctx)
        { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 40, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComputeOption(OrasComputeOption node, TContext ctx)
        { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 40, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComputeOption(OrasComputeOption node, TContext ctx)
        { EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 40, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComputeOption(OrasComputeOption node, TContext ctx)
        { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// The node that represents the ComputeReportClause clause.
        /// </summary> 
        /// This is generated file, DO NOT edit it. Refer djangoDelegateProvider.cs.jsont for details.
        [DelegateRequest(2, 41, VisitorRequest.Visit)]
        protected virtual void VisitComputeReportClause(OrasComputeReportClause node, TContext ctx)
        { VisitCompound(node, ctx); }
        [DelegateRequest(2, 41, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenComputeReportClause(OrasComputeReportClause node, TContext ctx)
        { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 41, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenComputeReportClause(OrasComputeReportClause node, TContext ctx)
        { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 41, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeComputeReportClause(OrasComputeReportClause node, TContext ctx)
        { EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 41, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeComputeReportClause(OrasComputeReportClause node, TContext ctx)
        { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// The node that represents the AcceptCommand.
        /// </summary>
        /// This is generated file, DO NOT edit it. Refer djangoDelegateProvider.cs.jsont for details.
        [DelegateRequest(2, 42, VisitorRequest.Visit)]
        protected virtual void VisitAccept(OrasAccept node, TContext ctx)
        { VisitScriptTopLevelCommand(node, ctx); }
        [DelegateRequest(2, 42, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAccept(OrasAccept node, TContext ctx)
        { BeforeChildrenScriptTopLevelCommand(node, ctx); }
        [DelegateRequest(2, 42, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAccept(OrasAccept node, TContext ctx)
        { AfterChildrenScriptTopLevelCommand(node, ctx); }
        [DelegateRequest(2, 42, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAccept(OrasAccept node, TContext ctx)
        { EnterNodeScriptTopLevelCommand(node, ctx); }
        [DelegateRequest(2, 42, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAccept(OrasAccept node, TContext ctx)
        { ExitNodeScriptTopLevelCommand(node, ctx); }
        /// <summary>
        /// The node that represents the Alias clause.
        /// </summary> 
        /// This is generated file, DO NOT edit it. Refer djangoDelegateProvider.cs.jsont for details.
        [DelegateRequest(2, 43, VisitorRequest.Visit)]
        protected virtual void VisitAliasClause(OrasAliasClause node, TContext ctx)
        { VisitCompound(node, ctx); }
        [DelegateRequest(2, 43, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAliasClause(OrasAliasClause node, TContext ctx)
        { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 43, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAliasClause(OrasAliasClause node, TContext ctx)
        { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 43, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAliasClause(OrasAliasClause node, TContext ctx)
        { EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 43, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAliasClause(OrasAliasClause node, TContext ctx)
        { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// The node that represents the AppendCommand.
        /// </summary>
        /// This is generated file, DO NOT edit it. Refer djangoDelegateProvider.cs.jsont for details.
        [DelegateRequest(2, 44, VisitorRequest.Visit)]
        protected virtual void VisitAppend(OrasAppend node, TContext ctx)
        { VisitScriptTopLevelCommand(node, ctx); }
        [DelegateRequest(2, 44, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAppend(OrasAppend node, TContext ctx)
        { BeforeChildrenScriptTopLevelCommand(node, ctx); }
        [DelegateRequest(2, 44, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAppend(OrasAppend node, TContext ctx)
        { AfterChildrenScriptTopLevelCommand(node, ctx); }
        [DelegateRequest(2, 44, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAppend(OrasAppend node, TContext ctx)
        { EnterNodeScriptTopLevelCommand(node, ctx); }
        [DelegateRequest(2, 44, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAppend(OrasAppend node, TContext ctx)
        { ExitNodeScriptTopLevelCommand(node, ctx); }
        /// <summary>
        /// The node that represents the ArchiveLog.
        /// </summary>
        /// This is generated file, DO NOT edit it. Refer djangoDelegateProvider.cs.jsont for details.
        [DelegateRequest(2, 45, VisitorRequest.Visit)]
        protected virtual void VisitArchiveLog(OrasArchiveLog node, TContext ctx)
        { VisitScriptTopLevelCommand(node, ctx); }
        [DelegateRequest(2, 45, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenArchiveLog(OrasArchiveLog node, TContext ctx)
        { BeforeChildrenScriptTopLevelCommand(node, ctx); }
        [DelegateRequest(2, 45, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenArchiveLog(OrasArchiveLog node, TContext ctx)
        { AfterChildrenScriptTopLevelCommand(node, ctx); }
        [DelegateRequest(2, 45, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeArchiveLog(OrasArchiveLog node, TContext ctx)
        { EnterNodeScriptTopLevelCommand(node, ctx); }
        [DelegateRequest(2, 45, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeArchiveLog(OrasArchiveLog node, TContext ctx)
        { ExitNodeScriptTopLevelCommand(node, ctx); }
        /// <summary>
        /// The node that represents the AssignmentStatement.
        /// </summary>
        /// This is generated file, DO NOT edit it. Refer djangoDelegateProvider.cs.jsont for details.
        [DelegateRequest(2, 46, VisitorRequest.Visit)]
        protected virtual void VisitAssignmentStatement(OrasAssignmentStatement node, TContext ctx)
        { VisitCompound(node, ctx); }
        [DelegateRequest(2, 46, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAssignmentStatement(OrasAssignmentStatement node, TContext ctx)
        { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 46, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAssignmentStatement(OrasAssignmentStatement node, TContext ctx)
        { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 46, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAssignmentStatement(OrasAssignmentStatement node, TContext ctx)
        { EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 46, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAssignmentStatement(OrasAssignmentStatement node, TContext ctx)
        { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// The node that represents the AttributeCommand.
        /// </summary>
        /// This is generated file, DO NOT edit it. Refer djangoDelegateProvider.cs.jsont for details.
        [DelegateRequest(2, 47, VisitorRequest.Visit)]
        protected virtual void VisitAttribute(OrasAttribute node, TContext ctx)
        { VisitScriptTopLevelCommand(node, ctx); }
        [DelegateRequest(2, 47, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenAttribute(OrasAttribute node, TContext ctx)
        { BeforeChildrenScriptTopLevelCommand(node, ctx); }
        [DelegateRequest(2, 47, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenAttribute(OrasAttribute node, TContext ctx)
        { AfterChildrenScriptTopLevelCommand(node, ctx); }
        [DelegateRequest(2, 47, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeAttribute(OrasAttribute node, TContext ctx)
        { EnterNodeScriptTopLevelCommand(node, ctx); }
        [DelegateRequest(2, 47, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeAttribute(OrasAttribute node, TContext ctx)
        { ExitNodeScriptTopLevelCommand(node, ctx); }
        /// <summary>
        /// The node that represents the BreakCommand.
        /// </summary>
        /// This is generated file, DO NOT edit it. Refer djangoDelegateProvider.cs.jsont for details.
        [DelegateRequest(2, 48, VisitorRequest.Visit)]
        protected virtual void VisitBreak(OrasBreak node, TContext ctx)
        { VisitScriptTopLevelCommand(node, ctx); }
        [DelegateRequest(2, 48, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBreak(OrasBreak node, TContext ctx)
        { BeforeChildrenScriptTopLevelCommand(node, ctx); }
        [DelegateRequest(2, 48, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBreak(OrasBreak node, TContext ctx)
        { AfterChildrenScriptTopLevelCommand(node, ctx); }
        [DelegateRequest(2, 48, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBreak(OrasBreak node, TContext ctx)
        { EnterNodeScriptTopLevelCommand(node, ctx); }
        [DelegateRequest(2, 48, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBreak(OrasBreak node, TContext ctx)
        { ExitNodeScriptTopLevelCommand(node, ctx); }
        /// <summary>
        /// The node that represents the BreakAction.
        /// </summary>
        /// This is generated file, DO NOT edit it. Refer djangoDelegateProvider.cs.jsont for details.
        [DelegateRequest(2, 49, VisitorRequest.Visit)]
        protected virtual void VisitBreakAction(OrasBreakAction node, TContext ctx)
        { VisitCompound(node, ctx); }
        [DelegateRequest(2, 49, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBreakAction(OrasBreakAction node, TContext ctx)
        { BeforeChildrenCompound(node, ctx); }
        [DelegateRequest(2, 49, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBreakAction(OrasBreakAction node, TContext ctx)
        { AfterChildrenCompound(node, ctx); }
        [DelegateRequest(2, 49, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBreakAction(OrasBreakAction node, TContext ctx)
        { EnterNodeCompound(node, ctx); }
        [DelegateRequest(2, 49, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBreakAction(OrasBreakAction node, TContext ctx)
        { ExitNodeCompound(node, ctx); }
        /// <summary>
        /// The node that represents the BtitleCommand.
        /// </summary>
        /// This is generated file, DO NOT edit it. Refer djangoDelegateProvider.cs.jsont for details.
        [DelegateRequest(2, 50, VisitorRequest.Visit)]
        protected virtual void VisitBtitle(OrasBtitle node, TContext ctx)
        { VisitScriptTopLevelCommand(node, ctx); }
        [DelegateRequest(2, 50, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenBtitle(OrasBtitle node, TContext ctx)
        { BeforeChildrenScriptTopLevelCommand(node, ctx); }
        [DelegateRequest(2, 50, VisitorRequest.AfterChildren)]
        protected virtual void AfterChildrenBtitle(OrasBtitle node, TContext ctx)
        { AfterChildrenScriptTopLevelCommand(node, ctx); }
        [DelegateRequest(2, 50, VisitorRequest.EnterNode)]
        protected virtual void EnterNodeBtitle(OrasBtitle node, TContext ctx)
        { EnterNodeScriptTopLevelCommand(node, ctx); }
        [DelegateRequest(2, 50, VisitorRequest.ExitNode)]
        protected virtual void ExitNodeBtitle(OrasBtitle node, TContext ctx)
        { ExitNodeScriptTopLevelCommand(node, ctx); }
        /// <summary>
        /// The node that represents the ChangeCommand.
        /// </summary>
        /// This is generated file, DO NOT edit it. Refer djangoDelegateProvider.cs.jsont for details.
        [DelegateRequest(2, 51, VisitorRequest.Visit)]
        protected virtual void VisitChange(OrasChange node, TContext ctx)
        { VisitScriptTopLevelCommand(node, ctx); }
        [DelegateRequest(2, 51, VisitorRequest.BeforeChildren)]
        protected virtual void BeforeChildrenChange(OrasChange node, TContext ctx)
        { BeforeChildrenScriptTopLevelCommand(node, ctx); }
    }

}


#pragma warning restore CS1591
