/*
 * Routes visitor callbacks for SnowFlake-specific AST nodes to handlers the base
 * SqlDelegateProvider already has. Each method carries a DelegateRequest attribute whose last
 * argument names the visitor phase: Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode.
 * Methods that share the same second argument handle one node type; for example, 309 marks every
 * SfTableScope method. Every body is a single call that passes the same node and context to a more
 * general handler, so the node gets that handler's processing unless a derived provider overrides
 * the specific method. Unqualified calls stay virtual and reach overrides of the general handler,
 * while base-qualified calls go straight to the SqlDelegateProvider implementation.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast;

/// <summary>
/// The SnowFlake delegate provider base class.
/// </summary>
/// <typeparam name="TContext">The type of the visitor context object.</typeparam>
public abstract partial class SfDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// SfStat phases go to the base provider's Stat handlers. The base qualifier is required here.
    /// An unqualified BeforeChildrenStat(node, ctx) would resolve to this SfStat overload, because
    /// C# prefers applicable methods declared in the more derived class. The call would then
    /// recurse until the stack overflows.
    /// </summary>
    [DelegateRequest(1, 307, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStat(SfStat node, TContext ctx)
    {
        base.BeforeChildrenStat(node, ctx);
    }

    /// <summary>
    /// The base qualifier works the same way here as in BeforeChildrenStat and keeps this call from
    /// binding back to this method.
    /// </summary>
    [DelegateRequest(1, 307, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStat(SfStat node, TContext ctx)
    {
        base.AfterChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 307, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStat(SfStat node, TContext ctx)
    {
        base.EnterNodeStat(node, ctx);
    }

    [DelegateRequest(1, 307, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStat(SfStat node, TContext ctx)
    {
        base.ExitNodeStat(node, ctx);
    }

    /// <summary>
    /// A storage kind keyword is handled as a plain keyword. The call has no base qualifier, so it
    /// dispatches virtually. If a subclass overrides VisitKeyword, that override also runs for
    /// SfStorageKindKeyword nodes.
    /// </summary>
    [DelegateRequest(1, 334, VisitorRequest.Visit)]
    protected virtual void VisitStorageKindKeyword(SfStorageKindKeyword node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    /// <summary>
    /// The other keyword phases follow the same unqualified pattern. A subclass that changes the
    /// Keyword handlers therefore changes storage kind keywords too, with no edit to these methods.
    /// </summary>
    [DelegateRequest(1, 334, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStorageKindKeyword(SfStorageKindKeyword node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 334, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStorageKindKeyword(SfStorageKindKeyword node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(1, 334, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStorageKindKeyword(SfStorageKindKeyword node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(1, 334, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStorageKindKeyword(SfStorageKindKeyword node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    /// <summary>
    /// A system function call is treated as a generic statement. Unlike the unqualified calls,
    /// base.VisitStat is a non-virtual call. Any subclass override of VisitStat is skipped for this
    /// node type, so changing its behaviour means overriding VisitSystemFunctionCall itself.
    /// </summary>
    [DelegateRequest(1, 308, VisitorRequest.Visit)]
    protected virtual void VisitSystemFunctionCall(SfSystemFunctionCall node, TContext ctx)
    {
        base.VisitStat(node, ctx);
    }

    /// <summary>
    /// A base-qualified call only looks at base-class members. BeforeChildrenStat(SfStat) declared
    /// above is therefore never reached from here, nor is any override of it. The same holds for
    /// the other phases of this node.
    /// </summary>
    [DelegateRequest(1, 308, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSystemFunctionCall(SfSystemFunctionCall node, TContext ctx)
    {
        base.BeforeChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 308, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSystemFunctionCall(SfSystemFunctionCall node, TContext ctx)
    {
        base.AfterChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 308, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSystemFunctionCall(SfSystemFunctionCall node, TContext ctx)
    {
        base.EnterNodeStat(node, ctx);
    }

    [DelegateRequest(1, 308, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSystemFunctionCall(SfSystemFunctionCall node, TContext ctx)
    {
        base.ExitNodeStat(node, ctx);
    }

    /// <summary>
    /// SfTableScope reuses the name of the base handler it forwards to. Only the base qualifier
    /// makes this a call to the base rather than a call to itself. Without it,
    /// VisitTableScope(node, ctx) would pick this overload, because the argument is an
    /// SfTableScope.
    /// </summary>
    [DelegateRequest(1, 309, VisitorRequest.Visit)]
    protected virtual void VisitTableScope(SfTableScope node, TContext ctx)
    {
        base.VisitTableScope(node, ctx);
    }

    [DelegateRequest(1, 309, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTableScope(SfTableScope node, TContext ctx)
    {
        base.BeforeChildrenTableScope(node, ctx);
    }

    [DelegateRequest(1, 309, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTableScope(SfTableScope node, TContext ctx)
    {
        base.AfterChildrenTableScope(node, ctx);
    }

    [DelegateRequest(1, 309, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTableScope(SfTableScope node, TContext ctx)
    {
        base.EnterNodeTableScope(node, ctx);
    }

    [DelegateRequest(1, 309, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTableScope(SfTableScope node, TContext ctx)
    {
        base.ExitNodeTableScope(node, ctx);
    }

    /// <summary>
    /// An unpivot is handled as a FromElement through virtual calls. Overrides of the FromElement
    /// handlers therefore also see SfUnpivot nodes.
    /// </summary>
    [DelegateRequest(1, 310, VisitorRequest.Visit)]
    protected virtual void VisitUnpivot(SfUnpivot node, TContext ctx)
    {
        VisitFromElement(node, ctx);
    }

    /// <summary>
    /// Each remaining SfUnpivot phase maps to the FromElement handler of the same phase, so
    /// BeforeChildren stays paired with BeforeChildren and ExitNode with ExitNode.
    /// </summary>
    [DelegateRequest(1, 310, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUnpivot(SfUnpivot node, TContext ctx)
    {
        BeforeChildrenFromElement(node, ctx);
    }

    [DelegateRequest(1, 310, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUnpivot(SfUnpivot node, TContext ctx)
    {
        AfterChildrenFromElement(node, ctx);
    }

    [DelegateRequest(1, 310, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUnpivot(SfUnpivot node, TContext ctx)
    {
        EnterNodeFromElement(node, ctx);
    }

    [DelegateRequest(1, 310, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUnpivot(SfUnpivot node, TContext ctx)
    {
        ExitNodeFromElement(node, ctx);
    }

    /// <summary>
    /// Like SfSystemFunctionCall, a use statement goes straight to the base Stat handlers. This
    /// bypasses subclass overrides of the Stat methods and the SfStat overloads in this class.
    /// </summary>
    [DelegateRequest(1, 311, VisitorRequest.Visit)]
    protected virtual void VisitUseStatement(SfUseStatement node, TContext ctx)
    {
        base.VisitStat(node, ctx);
    }

    [DelegateRequest(1, 311, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUseStatement(SfUseStatement node, TContext ctx)
    {
        base.BeforeChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 311, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUseStatement(SfUseStatement node, TContext ctx)
    {
        base.AfterChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 311, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUseStatement(SfUseStatement node, TContext ctx)
    {
        base.EnterNodeStat(node, ctx);
    }

    [DelegateRequest(1, 311, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUseStatement(SfUseStatement node, TContext ctx)
    {
        base.ExitNodeStat(node, ctx);
    }

    /// <summary>
    /// SfUsing mirrors SfTableScope. Each phase calls the same-named base handler, and the base
    /// qualifier stops the call from binding to the SfUsing overload itself.
    /// </summary>
    [DelegateRequest(1, 312, VisitorRequest.Visit)]
    protected virtual void VisitUsing(SfUsing node, TContext ctx)
    {
        base.VisitUsing(node, ctx);
    }

    [DelegateRequest(1, 312, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUsing(SfUsing node, TContext ctx)
    {
        base.BeforeChildrenUsing(node, ctx);
    }

    [DelegateRequest(1, 312, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUsing(SfUsing node, TContext ctx)
    {
        base.AfterChildrenUsing(node, ctx);
    }

    [DelegateRequest(1, 312, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUsing(SfUsing node, TContext ctx)
    {
        base.EnterNodeUsing(node, ctx);
    }

    [DelegateRequest(1, 312, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUsing(SfUsing node, TContext ctx)
    {
        base.ExitNodeUsing(node, ctx);
    }

    /// <summary>
    /// A template table source falls back to the generic Compound handlers, which are reached
    /// virtually. Changing VisitCompound in a subclass therefore also changes how this node is
    /// visited. The same change applies to SfVariableDeclarationSpecification, SfStageQueryOption,
    /// SfDcmClause, SfDcmSignature and SfDdlConfigurationValue, which forward to Compound as well.
    /// </summary>
    [DelegateRequest(1, 313, VisitorRequest.Visit)]
    protected virtual void VisitUsingTemplateTableSource(SfUsingTemplateTableSource node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 313, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenUsingTemplateTableSource(SfUsingTemplateTableSource node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 313, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenUsingTemplateTableSource(SfUsingTemplateTableSource node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 313, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeUsingTemplateTableSource(SfUsingTemplateTableSource node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 313, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeUsingTemplateTableSource(SfUsingTemplateTableSource node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Variable declaration specifications take the same Compound fallback, one phase to the
    /// matching Compound phase.
    /// </summary>
    [DelegateRequest(1, 314, VisitorRequest.Visit)]
    protected virtual void VisitVariableDeclarationSpecification(SfVariableDeclarationSpecification node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 314, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenVariableDeclarationSpecification(SfVariableDeclarationSpecification node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 314, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenVariableDeclarationSpecification(SfVariableDeclarationSpecification node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 314, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeVariableDeclarationSpecification(SfVariableDeclarationSpecification node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 314, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeVariableDeclarationSpecification(SfVariableDeclarationSpecification node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// SfWhenIntoStatement is processed as a case option. Handlers written for CaseOption therefore
    /// run for it in all five phases below.
    /// </summary>
    [DelegateRequest(1, 315, VisitorRequest.Visit)]
    protected virtual void VisitWhenIntoStatement(SfWhenIntoStatement node, TContext ctx)
    {
        VisitCaseOption(node, ctx);
    }

    [DelegateRequest(1, 315, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWhenIntoStatement(SfWhenIntoStatement node, TContext ctx)
    {
        BeforeChildrenCaseOption(node, ctx);
    }

    [DelegateRequest(1, 315, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWhenIntoStatement(SfWhenIntoStatement node, TContext ctx)
    {
        AfterChildrenCaseOption(node, ctx);
    }

    [DelegateRequest(1, 315, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWhenIntoStatement(SfWhenIntoStatement node, TContext ctx)
    {
        EnterNodeCaseOption(node, ctx);
    }

    [DelegateRequest(1, 315, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWhenIntoStatement(SfWhenIntoStatement node, TContext ctx)
    {
        ExitNodeCaseOption(node, ctx);
    }

    /// <summary>
    /// SfWhile uses the base While handlers directly. As with SfTableScope, dropping the base
    /// qualifier would make each of these methods call itself without end.
    /// </summary>
    [DelegateRequest(1, 316, VisitorRequest.Visit)]
    protected virtual void VisitWhile(SfWhile node, TContext ctx)
    {
        base.VisitWhile(node, ctx);
    }

    [DelegateRequest(1, 316, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWhile(SfWhile node, TContext ctx)
    {
        base.BeforeChildrenWhile(node, ctx);
    }

    [DelegateRequest(1, 316, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWhile(SfWhile node, TContext ctx)
    {
        base.AfterChildrenWhile(node, ctx);
    }

    [DelegateRequest(1, 316, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWhile(SfWhile node, TContext ctx)
    {
        base.EnterNodeWhile(node, ctx);
    }

    [DelegateRequest(1, 316, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWhile(SfWhile node, TContext ctx)
    {
        base.ExitNodeWhile(node, ctx);
    }

    /// <summary>
    /// Alter statements are processed by the DataDefinitionLanguage handlers through virtual calls,
    /// so an override of those handlers sees SfAlterStatement nodes too.
    /// </summary>
    [DelegateRequest(1, 335, VisitorRequest.Visit)]
    protected virtual void VisitAlterStatement(SfAlterStatement node, TContext ctx)
    {
        VisitDataDefinitionLanguage(node, ctx);
    }

    [DelegateRequest(1, 335, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAlterStatement(SfAlterStatement node, TContext ctx)
    {
        BeforeChildrenDataDefinitionLanguage(node, ctx);
    }

    [DelegateRequest(1, 335, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAlterStatement(SfAlterStatement node, TContext ctx)
    {
        AfterChildrenDataDefinitionLanguage(node, ctx);
    }

    [DelegateRequest(1, 335, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAlterStatement(SfAlterStatement node, TContext ctx)
    {
        EnterNodeDataDefinitionLanguage(node, ctx);
    }

    [DelegateRequest(1, 335, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAlterStatement(SfAlterStatement node, TContext ctx)
    {
        ExitNodeDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// Stage query options join the Compound fallback. The phases below keep the same one-to-one
    /// mapping, for example BeforeChildren to BeforeChildrenCompound.
    /// </summary>
    [DelegateRequest(1, 336, VisitorRequest.Visit)]
    protected virtual void VisitStageQueryOption(SfStageQueryOption node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 336, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenStageQueryOption(SfStageQueryOption node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 336, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenStageQueryOption(SfStageQueryOption node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 336, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeStageQueryOption(SfStageQueryOption node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 336, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeStageQueryOption(SfStageQueryOption node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// SfDcmClause and the SfDcmSignature methods that follow both take the Compound fallback in
    /// each phase.
    /// </summary>
    [DelegateRequest(1, 337, VisitorRequest.Visit)]
    protected virtual void VisitDcmClause(SfDcmClause node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 337, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmClause(SfDcmClause node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 337, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmClause(SfDcmClause node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 337, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmClause(SfDcmClause node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 337, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmClause(SfDcmClause node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 338, VisitorRequest.Visit)]
    protected virtual void VisitDcmSignature(SfDcmSignature node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 338, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenDcmSignature(SfDcmSignature node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 338, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenDcmSignature(SfDcmSignature node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 338, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeDcmSignature(SfDcmSignature node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 338, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeDcmSignature(SfDcmSignature node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// SfSet shares the DataDefinitionLanguage handlers with SfAlterStatement. An override of those
    /// handlers therefore affects both node types at once.
    /// </summary>
    [DelegateRequest(1, 339, VisitorRequest.Visit)]
    protected virtual void VisitSet(SfSet node, TContext ctx)
    {
        VisitDataDefinitionLanguage(node, ctx);
    }

    [DelegateRequest(1, 339, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSet(SfSet node, TContext ctx)
    {
        BeforeChildrenDataDefinitionLanguage(node, ctx);
    }

    [DelegateRequest(1, 339, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSet(SfSet node, TContext ctx)
    {
        AfterChildrenDataDefinitionLanguage(node, ctx);
    }

    [DelegateRequest(1, 339, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSet(SfSet node, TContext ctx)
    {
        EnterNodeDataDefinitionLanguage(node, ctx);
    }

    [DelegateRequest(1, 339, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSet(SfSet node, TContext ctx)
    {
        ExitNodeDataDefinitionLanguage(node, ctx);
    }

    /// <summary>
    /// SfDdlConfigurationValue is tagged here for the Visit phase and, like the other fallback
    /// nodes, is visited as a Compound through a virtual call.
    /// </summary>
    [DelegateRequest(1, 340, VisitorRequest.Visit)]
    protected virtual void VisitDdlConfigurationValue(SfDdlConfigurationValue node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }
}
