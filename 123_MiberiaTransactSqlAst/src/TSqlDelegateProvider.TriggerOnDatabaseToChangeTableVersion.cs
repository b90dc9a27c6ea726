/*
 * Supplies default per-node handlers for a group of T-SQL syntax tree node types, each of which
 * passes its node and context straight to the handler of a broader category: compound, statement,
 * transaction, table factor, base trigger-on clause or required atomic-block setting. Each method
 * carries a DelegateRequest attribute whose last argument names the visitor event it serves
 * (Visit, BeforeChildren, AfterChildren, EnterNode or ExitNode), and the handlers sharing the
 * middle argument all take the same node type. No state is kept here and ctx is handed on
 * unchanged. A derived provider changes behaviour by overriding either a node-specific handler or
 * the broader one it forwards to, and the broader override reaches every node type here that still
 * forwards to it.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using static Zenletia.Common.Tools.DelegateProviderBase;

namespace Miberia.Transact.Sql.Ast;

[DelegateProviderRootAttribute(1, 609)]
public abstract partial class TSqlDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Trigger-on-database clauses reuse the base trigger-on-clause handling. Each of the four
    /// handlers in this group calls its BaseTriggerOnClause counterpart for the same event, so an
    /// override of BeforeChildrenBaseTriggerOnClause also applies to this clause unless this method
    /// is overridden too.
    /// </summary>
    [DelegateRequest(1, 404, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenTriggerOnDatabaseClause(TSqlTriggerOnDatabaseClause node, TContext ctx)
    {
        BeforeChildrenBaseTriggerOnClause(node, ctx);
    }

    [DelegateRequest(1, 404, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenTriggerOnDatabaseClause(TSqlTriggerOnDatabaseClause node, TContext ctx)
    {
        AfterChildrenBaseTriggerOnClause(node, ctx);
    }

    /// <summary>
    /// Enter and exit are virtual hooks separate from the BeforeChildren/AfterChildren pair above.
    /// Either pair can be overridden for this clause alone while the other pair keeps forwarding to
    /// the base trigger-on-clause handlers.
    /// </summary>
    [DelegateRequest(1, 404, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeTriggerOnDatabaseClause(TSqlTriggerOnDatabaseClause node, TContext ctx)
    {
        EnterNodeBaseTriggerOnClause(node, ctx);
    }

    /// <summary>
    /// Last of this clause's handlers. Like every method in the class it returns nothing, so any
    /// effect of the event must come from the base handler or from an override.
    /// </summary>
    [DelegateRequest(1, 404, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeTriggerOnDatabaseClause(TSqlTriggerOnDatabaseClause node, TContext ctx)
    {
        ExitNodeBaseTriggerOnClause(node, ctx);
    }

    /// <summary>
    /// WITH APPEND nodes have no handling of their own, and every event goes to the compound
    /// handlers. Compound forwarding is the default for eleven of the sixteen node types in this
    /// file.
    /// </summary>
    [DelegateRequest(1, 405, VisitorRequest.Visit)]
    protected virtual void VisitWithAppend(TSqlWithAppend node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 405, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWithAppend(TSqlWithAppend node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 405, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWithAppend(TSqlWithAppend node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// The event name passes through unchanged: EnterNode maps to EnterNodeCompound, never to a
    /// different event of the broader handler.
    /// </summary>
    [DelegateRequest(1, 405, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWithAppend(TSqlWithAppend node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 405, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWithAppend(TSqlWithAppend node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 406, VisitorRequest.Visit)]
    protected virtual void VisitAsDataTypePostArgument(TSqlAsDataTypePostArgument node, TContext ctx)
    {
        // The explicit cast to SqlCompound makes the compiler bind this call to a VisitCompound
        // overload that accepts SqlCompound. The other four handlers for this node type use the
        // same cast.
        this.VisitCompound((SqlCompound)node, ctx);
    }

    [DelegateRequest(1, 406, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAsDataTypePostArgument(TSqlAsDataTypePostArgument node, TContext ctx)
    {
        this.BeforeChildrenCompound((SqlCompound)node, ctx);
    }

    [DelegateRequest(1, 406, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAsDataTypePostArgument(TSqlAsDataTypePostArgument node, TContext ctx)
    {
        this.AfterChildrenCompound((SqlCompound)node, ctx);
    }

    [DelegateRequest(1, 406, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAsDataTypePostArgument(TSqlAsDataTypePostArgument node, TContext ctx)
    {
        this.EnterNodeCompound((SqlCompound)node, ctx);
    }

    /// <summary>
    /// Exit handler for the post-argument node. It shares the SqlCompound cast of its group, so an
    /// overload of ExitNodeCompound for a more derived type would not be picked here.
    /// </summary>
    [DelegateRequest(1, 406, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAsDataTypePostArgument(TSqlAsDataTypePostArgument node, TContext ctx)
    {
        this.ExitNodeCompound((SqlCompound)node, ctx);
    }

    /// <summary>
    /// Assignments are handled as generic compounds. A derived provider that needs different
    /// treatment for assignments overrides these five methods, and VisitCompound keeps serving the
    /// other compound-backed node types.
    /// </summary>
    [DelegateRequest(1, 407, VisitorRequest.Visit)]
    protected virtual void VisitAssignment(TSqlAssignment node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 407, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAssignment(TSqlAssignment node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 407, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAssignment(TSqlAssignment node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    /// <summary>
    /// A node-specific override should call base or the compound handler if the shared compound
    /// behaviour must still run for assignments.
    /// </summary>
    [DelegateRequest(1, 407, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAssignment(TSqlAssignment node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 407, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAssignment(TSqlAssignment node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// The atomic block and the atomic block WITH node below are separate node types, each with its
    /// own group of five compound forwarders, so either can be handled specially without touching
    /// the other.
    /// </summary>
    [DelegateRequest(1, 408, VisitorRequest.Visit)]
    protected virtual void VisitAtomicBlock(TSqlAtomicBlock node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 408, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAtomicBlock(TSqlAtomicBlock node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 408, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAtomicBlock(TSqlAtomicBlock node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 408, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAtomicBlock(TSqlAtomicBlock node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 408, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAtomicBlock(TSqlAtomicBlock node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Handlers for the atomic block WITH node follow the same compound forwarding as the atomic
    /// block itself.
    /// </summary>
    [DelegateRequest(1, 409, VisitorRequest.Visit)]
    protected virtual void VisitAtomicBlockWith(TSqlAtomicBlockWith node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 409, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAtomicBlockWith(TSqlAtomicBlockWith node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 409, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAtomicBlockWith(TSqlAtomicBlockWith node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 409, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAtomicBlockWith(TSqlAtomicBlockWith node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 409, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAtomicBlockWith(TSqlAtomicBlockWith node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Atomic language settings go to the RequiredAtomicBlockSetting handlers instead of the
    /// compound ones. Behaviour written once for those settings therefore reaches this node by
    /// default, and an override here affects only the language setting.
    /// </summary>
    [DelegateRequest(1, 410, VisitorRequest.Visit)]
    protected virtual void VisitAtomicLanguageSetting(TSqlAtomicLanguageSetting node, TContext ctx)
    {
        VisitRequiredAtomicBlockSetting(node, ctx);
    }

    [DelegateRequest(1, 410, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAtomicLanguageSetting(TSqlAtomicLanguageSetting node, TContext ctx)
    {
        BeforeChildrenRequiredAtomicBlockSetting(node, ctx);
    }

    /// <summary>
    /// Each event keeps its counterpart: AfterChildren maps to
    /// AfterChildrenRequiredAtomicBlockSetting.
    /// </summary>
    [DelegateRequest(1, 410, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAtomicLanguageSetting(TSqlAtomicLanguageSetting node, TContext ctx)
    {
        AfterChildrenRequiredAtomicBlockSetting(node, ctx);
    }

    [DelegateRequest(1, 410, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAtomicLanguageSetting(TSqlAtomicLanguageSetting node, TContext ctx)
    {
        EnterNodeRequiredAtomicBlockSetting(node, ctx);
    }

    [DelegateRequest(1, 410, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAtomicLanguageSetting(TSqlAtomicLanguageSetting node, TContext ctx)
    {
        ExitNodeRequiredAtomicBlockSetting(node, ctx);
    }

    /// <summary>
    /// Authorization names use the plain compound handlers for all five events.
    /// </summary>
    [DelegateRequest(1, 411, VisitorRequest.Visit)]
    protected virtual void VisitAuthorizationName(TSqlAuthorizationName node, TContext ctx)
    {
        this.VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 411, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenAuthorizationName(TSqlAuthorizationName node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 411, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenAuthorizationName(TSqlAuthorizationName node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 411, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeAuthorizationName(TSqlAuthorizationName node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 411, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeAuthorizationName(TSqlAuthorizationName node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// BEGIN DIALOG statements are sent to the statement-level Stat handlers, so handling written
    /// for statements in general also applies here. The BeginDialogToService, BeginDialogWith and
    /// BeginDialogWithElement node types instead fall back to the compound handlers.
    /// </summary>
    [DelegateRequest(1, 412, VisitorRequest.Visit)]
    protected virtual void VisitBeginDialogStatement(TSqlBeginDialogStatement node, TContext ctx)
    {
        this.VisitStat(node, ctx);
    }

    [DelegateRequest(1, 412, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBeginDialogStatement(TSqlBeginDialogStatement node, TContext ctx)
    {
        this.BeforeChildrenStat(node, ctx);
    }

    [DelegateRequest(1, 412, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBeginDialogStatement(TSqlBeginDialogStatement node, TContext ctx)
    {
        this.AfterChildrenStat(node, ctx);
    }

    /// <summary>
    /// An override of EnterNodeStat affects this statement too, unless this method is itself
    /// overridden.
    /// </summary>
    [DelegateRequest(1, 412, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBeginDialogStatement(TSqlBeginDialogStatement node, TContext ctx)
    {
        this.EnterNodeStat(node, ctx);
    }

    [DelegateRequest(1, 412, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBeginDialogStatement(TSqlBeginDialogStatement node, TContext ctx)
    {
        this.ExitNodeStat(node, ctx);
    }

    /// <summary>
    /// The to-service node of BEGIN DIALOG gets compound handling, not the statement handling used
    /// for the statement node.
    /// </summary>
    [DelegateRequest(1, 413, VisitorRequest.Visit)]
    protected virtual void VisitBeginDialogToService(TSqlBeginDialogToService node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 413, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBeginDialogToService(TSqlBeginDialogToService node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 413, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBeginDialogToService(TSqlBeginDialogToService node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 413, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBeginDialogToService(TSqlBeginDialogToService node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 413, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBeginDialogToService(TSqlBeginDialogToService node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// The WITH node of BEGIN DIALOG forwards every event to the compound handlers.
    /// </summary>
    [DelegateRequest(1, 414, VisitorRequest.Visit)]
    protected virtual void VisitBeginDialogWith(TSqlBeginDialogWith node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 414, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBeginDialogWith(TSqlBeginDialogWith node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 414, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBeginDialogWith(TSqlBeginDialogWith node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 414, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBeginDialogWith(TSqlBeginDialogWith node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 414, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBeginDialogWith(TSqlBeginDialogWith node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// Each element of the BEGIN DIALOG WITH node is its own node type with compound handling. The
    /// element can therefore be customised apart from its WITH node.
    /// </summary>
    [DelegateRequest(1, 415, VisitorRequest.Visit)]
    protected virtual void VisitBeginDialogWithElement(TSqlBeginDialogWithElement node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 415, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBeginDialogWithElement(TSqlBeginDialogWithElement node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 415, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBeginDialogWithElement(TSqlBeginDialogWithElement node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 415, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBeginDialogWithElement(TSqlBeginDialogWithElement node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 415, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBeginDialogWithElement(TSqlBeginDialogWithElement node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// BEGIN TRANSACTION shares the Transaction handlers. A provider that handles transaction nodes
    /// in one place overrides those, and overrides these only to single out the begin form.
    /// </summary>
    [DelegateRequest(1, 416, VisitorRequest.Visit)]
    protected virtual void VisitBeginTransaction(TSqlBeginTransaction node, TContext ctx)
    {
        VisitTransaction(node, ctx);
    }

    [DelegateRequest(1, 416, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenBeginTransaction(TSqlBeginTransaction node, TContext ctx)
    {
        BeforeChildrenTransaction(node, ctx);
    }

    [DelegateRequest(1, 416, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenBeginTransaction(TSqlBeginTransaction node, TContext ctx)
    {
        AfterChildrenTransaction(node, ctx);
    }

    [DelegateRequest(1, 416, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeBeginTransaction(TSqlBeginTransaction node, TContext ctx)
    {
        EnterNodeTransaction(node, ctx);
    }

    /// <summary>
    /// The exit event of BEGIN TRANSACTION goes to ExitNodeTransaction, matching the other four
    /// events of this group.
    /// </summary>
    [DelegateRequest(1, 416, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeBeginTransaction(TSqlBeginTransaction node, TContext ctx)
    {
        ExitNodeTransaction(node, ctx);
    }

    /// <summary>
    /// Arguments of the CHANGETABLE CHANGES form forward to the compound handlers.
    /// </summary>
    [DelegateRequest(1, 417, VisitorRequest.Visit)]
    protected virtual void VisitChangeTableChangesArguments(TSqlChangeTableChangesArguments node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 417, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenChangeTableChangesArguments(TSqlChangeTableChangesArguments node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 417, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenChangeTableChangesArguments(TSqlChangeTableChangesArguments node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 417, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeChangeTableChangesArguments(TSqlChangeTableChangesArguments node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 417, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeChangeTableChangesArguments(TSqlChangeTableChangesArguments node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// CHANGETABLE function calls are handled as table factors. The node is cast to SqlTableFactor,
    /// so the call binds to the TableFactor handler for that type and gets the same treatment as
    /// other nodes passed to it.
    /// </summary>
    [DelegateRequest(1, 418, VisitorRequest.Visit)]
    protected virtual void VisitChangeTableFunctionCall(TSqlChangeTableFunctionCall node, TContext ctx)
    {
        VisitTableFactor((SqlTableFactor)node, ctx);
    }

    [DelegateRequest(1, 418, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenChangeTableFunctionCall(TSqlChangeTableFunctionCall node, TContext ctx)
    {
        BeforeChildrenTableFactor((SqlTableFactor)node, ctx);
    }

    [DelegateRequest(1, 418, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenChangeTableFunctionCall(TSqlChangeTableFunctionCall node, TContext ctx)
    {
        AfterChildrenTableFactor((SqlTableFactor)node, ctx);
    }

    /// <summary>
    /// All five handlers of this group keep the SqlTableFactor cast, so an override of
    /// EnterNodeTableFactor for SqlTableFactor covers this node type too.
    /// </summary>
    [DelegateRequest(1, 418, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeChangeTableFunctionCall(TSqlChangeTableFunctionCall node, TContext ctx)
    {
        EnterNodeTableFactor((SqlTableFactor)node, ctx);
    }

    [DelegateRequest(1, 418, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeChangeTableFunctionCall(TSqlChangeTableFunctionCall node, TContext ctx)
    {
        ExitNodeTableFactor((SqlTableFactor)node, ctx);
    }

    /// <summary>
    /// Arguments of the CHANGETABLE VERSION form use compound handling, like the CHANGES arguments
    /// above. The function call node that is handled as a table factor is a separate node type.
    /// </summary>
    [DelegateRequest(1, 419, VisitorRequest.Visit)]
    protected virtual void VisitChangeTableVersionArguments(TSqlChangeTableVersionArguments node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 419, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenChangeTableVersionArguments(TSqlChangeTableVersionArguments node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 419, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenChangeTableVersionArguments(TSqlChangeTableVersionArguments node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 419, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeChangeTableVersionArguments(TSqlChangeTableVersionArguments node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    /// <summary>
    /// Closing handler of the file. It passes ctx on unchanged, so any change to the context comes
    /// from ExitNodeCompound or an override.
    /// </summary>
    [DelegateRequest(1, 419, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeChangeTableVersionArguments(TSqlChangeTableVersionArguments node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }
}
