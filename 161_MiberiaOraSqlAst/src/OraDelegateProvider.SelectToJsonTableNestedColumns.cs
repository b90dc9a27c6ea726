/*
 * Routes each Ora node type, for every visitor phase it handles, onto an existing handler for a
 * broader node kind, so these nodes get the same treatment as the generic nodes they resemble.
 * Each method is a protected virtual handler tagged with a DelegateRequest attribute naming its
 * phase, and its whole body is one call that passes the node and the context on unchanged. The
 * select, select body and nested JSON table column handlers cast the node to its Sql base type
 * before forwarding; every other handler calls a differently named target. Because every handler
 * is virtual, a subclass can change one phase of one Ora node without changing the shared target
 * that other node types also reach.
 */
using static Zenletia.Common.Tools.DelegateProviderBase;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

public abstract partial class OraDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    /// <summary>
    /// Handlers for one node type carry the same first two attribute arguments and differ only in
    /// the VisitorRequest value, which tells their phases apart. This group sends
    /// OraRowLimitingClause to the select body clause handlers.
    /// </summary>
    [DelegateRequest(1, 1075, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenRowLimitingClause(OraRowLimitingClause node, TContext ctx)
    {
        // No cast is needed because the target has a different name. The call binds to whichever
        // AfterChildrenSelectBodyClause overload accepts this node through implicit conversion, so
        // it cannot land back on this method.
        AfterChildrenSelectBodyClause(node, ctx);
    }

    [DelegateRequest(1, 1075, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeRowLimitingClause(OraRowLimitingClause node, TContext ctx)
    {
        // Any override of EnterNodeSelectBodyClause also changes what happens here, unless this
        // method is overridden too.
        EnterNodeSelectBodyClause(node, ctx);
    }

    [DelegateRequest(1, 1075, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeRowLimitingClause(OraRowLimitingClause node, TContext ctx)
    {
        ExitNodeSelectBodyClause(node, ctx);
    }

    /// <summary>
    /// OraSelect gets all five phases. Each one reuses the SqlSelect handler of the same name,
    /// which is why each needs a cast.
    /// </summary>
    [DelegateRequest(1, 1076, VisitorRequest.Visit)]
    protected virtual void VisitSelect(OraSelect node, TContext ctx)
    {
        // The cast is required. Both overloads are named VisitSelect, and with an OraSelect
        // argument the call would bind to this more specific overload and recurse until the stack
        // overflows. Casting to SqlSelect takes this method out of overload resolution.
        VisitSelect((SqlSelect)node, ctx);
    }

    [DelegateRequest(1, 1076, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSelect(OraSelect node, TContext ctx)
    {
        // The cast has the same purpose as in VisitSelect. Removing it would make the
        // before-children phase call itself endlessly.
        BeforeChildrenSelect((SqlSelect)node, ctx);
    }

    [DelegateRequest(1, 1076, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSelect(OraSelect node, TContext ctx)
    {
        // The cast to SqlSelect keeps the call from resolving back to this method.
        AfterChildrenSelect((SqlSelect)node, ctx);
    }

    [DelegateRequest(1, 1076, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSelect(OraSelect node, TContext ctx)
    {
        // The cast sends the call to the SqlSelect overload rather than to this method.
        EnterNodeSelect((SqlSelect)node, ctx);
    }

    [DelegateRequest(1, 1076, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSelect(OraSelect node, TContext ctx)
    {
        // Without the cast, ExitNodeSelect would call itself, because the OraSelect overload is
        // the better match.
        ExitNodeSelect((SqlSelect)node, ctx);
    }

    /// <summary>
    /// OraSelectBody follows the same pattern as OraSelect: each phase casts to SqlSelectBody so
    /// the same-named base overload is chosen.
    /// </summary>
    [DelegateRequest(1, 1077, VisitorRequest.Visit)]
    protected virtual void VisitSelectBody(OraSelectBody node, TContext ctx)
    {
        // A SqlSelectBody argument cannot bind to this OraSelectBody parameter, so the cast
        // prevents self-recursion.
        VisitSelectBody((SqlSelectBody)node, ctx);
    }

    [DelegateRequest(1, 1077, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSelectBody(OraSelectBody node, TContext ctx)
    {
        // Keep the cast here if the method is edited. The name matches the target, so the uncast
        // call would resolve to this handler.
        BeforeChildrenSelectBody((SqlSelectBody)node, ctx);
    }

    [DelegateRequest(1, 1077, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSelectBody(OraSelectBody node, TContext ctx)
    {
        // The cast to SqlSelectBody picks the base overload for the after-children phase.
        AfterChildrenSelectBody((SqlSelectBody)node, ctx);
    }

    [DelegateRequest(1, 1077, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSelectBody(OraSelectBody node, TContext ctx)
    {
        // The same cast rule applies on entering the node.
        EnterNodeSelectBody((SqlSelectBody)node, ctx);
    }

    [DelegateRequest(1, 1077, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSelectBody(OraSelectBody node, TContext ctx)
    {
        // The same cast rule applies on exit.
        ExitNodeSelectBody((SqlSelectBody)node, ctx);
    }

    /// <summary>
    /// OraSetQuantifierUnique reuses the generic set quantifier handlers for all five phases.
    /// Changing one of those targets therefore also changes this node, unless the matching method
    /// here is overridden.
    /// </summary>
    [DelegateRequest(1, 1078, VisitorRequest.Visit)]
    protected virtual void VisitSetQuantifierUnique(OraSetQuantifierUnique node, TContext ctx)
    {
        // The target has a different name, so the node is passed as it is and binds through
        // implicit conversion.
        VisitSetQuantifier(node, ctx);
    }

    [DelegateRequest(1, 1078, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSetQuantifierUnique(OraSetQuantifierUnique node, TContext ctx)
    {
        BeforeChildrenSetQuantifier(node, ctx);
    }

    [DelegateRequest(1, 1078, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSetQuantifierUnique(OraSetQuantifierUnique node, TContext ctx)
    {
        AfterChildrenSetQuantifier(node, ctx);
    }

    [DelegateRequest(1, 1078, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSetQuantifierUnique(OraSetQuantifierUnique node, TContext ctx)
    {
        EnterNodeSetQuantifier(node, ctx);
    }

    [DelegateRequest(1, 1078, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSetQuantifierUnique(OraSetQuantifierUnique node, TContext ctx)
    {
        ExitNodeSetQuantifier(node, ctx);
    }

    /// <summary>
    /// OraWindowNameOrPartition is one of four node types in this file routed to the compound
    /// handlers; the others are OraArrayInteger, OraArrayStep and OraJsonObjectArray. All four
    /// share that behavior unless their own handlers are overridden.
    /// </summary>
    [DelegateRequest(1, 1079, VisitorRequest.Visit)]
    protected virtual void VisitWindowNameOrPartition(OraWindowNameOrPartition node, TContext ctx)
    {
        // The target has a different name, so no cast is needed and no self-call is possible.
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 1079, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenWindowNameOrPartition(OraWindowNameOrPartition node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 1079, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenWindowNameOrPartition(OraWindowNameOrPartition node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 1079, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeWindowNameOrPartition(OraWindowNameOrPartition node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 1079, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeWindowNameOrPartition(OraWindowNameOrPartition node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// OraArrayInteger gets no behavior of its own here; every phase goes to the compound handler
    /// of the same phase.
    /// </summary>
    [DelegateRequest(1, 1080, VisitorRequest.Visit)]
    protected virtual void VisitArrayInteger(OraArrayInteger node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 1080, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenArrayInteger(OraArrayInteger node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 1080, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenArrayInteger(OraArrayInteger node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 1080, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeArrayInteger(OraArrayInteger node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 1080, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeArrayInteger(OraArrayInteger node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// OraArrayIntegerSequence and OraArrayStepPointer are both routed to the array step element
    /// handlers, so both node kinds are treated the same in every phase.
    /// </summary>
    [DelegateRequest(1, 1081, VisitorRequest.Visit)]
    protected virtual void VisitArrayIntegerSequence(OraArrayIntegerSequence node, TContext ctx)
    {
        // The node is passed without a cast because the method names differ.
        VisitArrayStepElement(node, ctx);
    }

    [DelegateRequest(1, 1081, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenArrayIntegerSequence(OraArrayIntegerSequence node, TContext ctx)
    {
        BeforeChildrenArrayStepElement(node, ctx);
    }

    [DelegateRequest(1, 1081, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenArrayIntegerSequence(OraArrayIntegerSequence node, TContext ctx)
    {
        AfterChildrenArrayStepElement(node, ctx);
    }

    [DelegateRequest(1, 1081, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeArrayIntegerSequence(OraArrayIntegerSequence node, TContext ctx)
    {
        EnterNodeArrayStepElement(node, ctx);
    }

    [DelegateRequest(1, 1081, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeArrayIntegerSequence(OraArrayIntegerSequence node, TContext ctx)
    {
        ExitNodeArrayStepElement(node, ctx);
    }

    /// <summary>
    /// OraArrayStep goes to the compound handlers, not to the array step element handlers used by
    /// the two groups around it.
    /// </summary>
    [DelegateRequest(1, 1082, VisitorRequest.Visit)]
    protected virtual void VisitArrayStep(OraArrayStep node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 1082, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenArrayStep(OraArrayStep node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 1082, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenArrayStep(OraArrayStep node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 1082, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeArrayStep(OraArrayStep node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 1082, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeArrayStep(OraArrayStep node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// OraArrayStepPointer forwards each phase to the array step element handler of the same phase,
    /// just as OraArrayIntegerSequence does.
    /// </summary>
    [DelegateRequest(1, 1083, VisitorRequest.Visit)]
    protected virtual void VisitArrayStepPointer(OraArrayStepPointer node, TContext ctx)
    {
        VisitArrayStepElement(node, ctx);
    }

    [DelegateRequest(1, 1083, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenArrayStepPointer(OraArrayStepPointer node, TContext ctx)
    {
        BeforeChildrenArrayStepElement(node, ctx);
    }

    [DelegateRequest(1, 1083, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenArrayStepPointer(OraArrayStepPointer node, TContext ctx)
    {
        AfterChildrenArrayStepElement(node, ctx);
    }

    [DelegateRequest(1, 1083, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeArrayStepPointer(OraArrayStepPointer node, TContext ctx)
    {
        EnterNodeArrayStepElement(node, ctx);
    }

    [DelegateRequest(1, 1083, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeArrayStepPointer(OraArrayStepPointer node, TContext ctx)
    {
        ExitNodeArrayStepElement(node, ctx);
    }

    /// <summary>
    /// OraFalseBehavior goes to the JSON table behavior start handlers. Overriding those changes
    /// this node too, unless these methods are overridden.
    /// </summary>
    [DelegateRequest(1, 1084, VisitorRequest.Visit)]
    protected virtual void VisitFalseBehavior(OraFalseBehavior node, TContext ctx)
    {
        // The differing method name means the node binds by implicit conversion, with no cast.
        VisitJsonTableBehaviorStart(node, ctx);
    }

    [DelegateRequest(1, 1084, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenFalseBehavior(OraFalseBehavior node, TContext ctx)
    {
        BeforeChildrenJsonTableBehaviorStart(node, ctx);
    }

    [DelegateRequest(1, 1084, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenFalseBehavior(OraFalseBehavior node, TContext ctx)
    {
        AfterChildrenJsonTableBehaviorStart(node, ctx);
    }

    [DelegateRequest(1, 1084, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeFalseBehavior(OraFalseBehavior node, TContext ctx)
    {
        EnterNodeJsonTableBehaviorStart(node, ctx);
    }

    [DelegateRequest(1, 1084, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeFalseBehavior(OraFalseBehavior node, TContext ctx)
    {
        ExitNodeJsonTableBehaviorStart(node, ctx);
    }

    /// <summary>
    /// OraJsonExistsColumn is handled like a regular JSON table column definition in all five
    /// phases.
    /// </summary>
    [DelegateRequest(1, 1085, VisitorRequest.Visit)]
    protected virtual void VisitJsonExistsColumn(OraJsonExistsColumn node, TContext ctx)
    {
        // The node is passed as it is; the different target name rules out recursion.
        VisitJsonTableRegularColumnDefinition(node, ctx);
    }

    [DelegateRequest(1, 1085, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenJsonExistsColumn(OraJsonExistsColumn node, TContext ctx)
    {
        BeforeChildrenJsonTableRegularColumnDefinition(node, ctx);
    }

    [DelegateRequest(1, 1085, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenJsonExistsColumn(OraJsonExistsColumn node, TContext ctx)
    {
        AfterChildrenJsonTableRegularColumnDefinition(node, ctx);
    }

    [DelegateRequest(1, 1085, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeJsonExistsColumn(OraJsonExistsColumn node, TContext ctx)
    {
        EnterNodeJsonTableRegularColumnDefinition(node, ctx);
    }

    [DelegateRequest(1, 1085, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeJsonExistsColumn(OraJsonExistsColumn node, TContext ctx)
    {
        ExitNodeJsonTableRegularColumnDefinition(node, ctx);
    }

    /// <summary>
    /// OraJsonObjectArray is the fourth node type in this file that uses the compound handlers.
    /// </summary>
    [DelegateRequest(1, 1086, VisitorRequest.Visit)]
    protected virtual void VisitJsonObjectArray(OraJsonObjectArray node, TContext ctx)
    {
        VisitCompound(node, ctx);
    }

    [DelegateRequest(1, 1086, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenJsonObjectArray(OraJsonObjectArray node, TContext ctx)
    {
        BeforeChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 1086, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenJsonObjectArray(OraJsonObjectArray node, TContext ctx)
    {
        AfterChildrenCompound(node, ctx);
    }

    [DelegateRequest(1, 1086, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeJsonObjectArray(OraJsonObjectArray node, TContext ctx)
    {
        EnterNodeCompound(node, ctx);
    }

    [DelegateRequest(1, 1086, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeJsonObjectArray(OraJsonObjectArray node, TContext ctx)
    {
        ExitNodeCompound(node, ctx);
    }

    /// <summary>
    /// OraJsonObjectKeySequence reuses the nested identifier handlers, so its key sequence is
    /// processed like a nested identifier in every phase.
    /// </summary>
    [DelegateRequest(1, 1087, VisitorRequest.Visit)]
    protected virtual void VisitJsonObjectKeySequence(OraJsonObjectKeySequence node, TContext ctx)
    {
        // No cast is needed, since the target name differs from this method's name.
        VisitNestedIdentifierExt(node, ctx);
    }

    [DelegateRequest(1, 1087, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenJsonObjectKeySequence(OraJsonObjectKeySequence node, TContext ctx)
    {
        BeforeChildrenNestedIdentifierExt(node, ctx);
    }

    [DelegateRequest(1, 1087, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenJsonObjectKeySequence(OraJsonObjectKeySequence node, TContext ctx)
    {
        AfterChildrenNestedIdentifierExt(node, ctx);
    }

    [DelegateRequest(1, 1087, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeJsonObjectKeySequence(OraJsonObjectKeySequence node, TContext ctx)
    {
        EnterNodeNestedIdentifierExt(node, ctx);
    }

    [DelegateRequest(1, 1087, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeJsonObjectKeySequence(OraJsonObjectKeySequence node, TContext ctx)
    {
        ExitNodeNestedIdentifierExt(node, ctx);
    }

    /// <summary>
    /// OraJsonQueryColumn is routed to the JSON value column handlers, so both column kinds take
    /// the same path through every phase.
    /// </summary>
    [DelegateRequest(1, 1088, VisitorRequest.Visit)]
    protected virtual void VisitJsonQueryColumn(OraJsonQueryColumn node, TContext ctx)
    {
        // The call binds by implicit conversion because the names differ.
        VisitJsonValueColumn(node, ctx);
    }

    [DelegateRequest(1, 1088, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenJsonQueryColumn(OraJsonQueryColumn node, TContext ctx)
    {
        BeforeChildrenJsonValueColumn(node, ctx);
    }

    [DelegateRequest(1, 1088, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenJsonQueryColumn(OraJsonQueryColumn node, TContext ctx)
    {
        AfterChildrenJsonValueColumn(node, ctx);
    }

    [DelegateRequest(1, 1088, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeJsonQueryColumn(OraJsonQueryColumn node, TContext ctx)
    {
        EnterNodeJsonValueColumn(node, ctx);
    }

    [DelegateRequest(1, 1088, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeJsonQueryColumn(OraJsonQueryColumn node, TContext ctx)
    {
        ExitNodeJsonValueColumn(node, ctx);
    }

    /// <summary>
    /// OraJsonTableColumnsValue reuses the JSON table columns container handlers for all five
    /// phases.
    /// </summary>
    [DelegateRequest(1, 1089, VisitorRequest.Visit)]
    protected virtual void VisitJsonTableColumnsValue(OraJsonTableColumnsValue node, TContext ctx)
    {
        // The differing target name lets the node pass without a cast.
        VisitJsonTableColumnsContainer(node, ctx);
    }

    [DelegateRequest(1, 1089, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenJsonTableColumnsValue(OraJsonTableColumnsValue node, TContext ctx)
    {
        BeforeChildrenJsonTableColumnsContainer(node, ctx);
    }

    [DelegateRequest(1, 1089, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenJsonTableColumnsValue(OraJsonTableColumnsValue node, TContext ctx)
    {
        AfterChildrenJsonTableColumnsContainer(node, ctx);
    }

    [DelegateRequest(1, 1089, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeJsonTableColumnsValue(OraJsonTableColumnsValue node, TContext ctx)
    {
        EnterNodeJsonTableColumnsContainer(node, ctx);
    }

    [DelegateRequest(1, 1089, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeJsonTableColumnsValue(OraJsonTableColumnsValue node, TContext ctx)
    {
        ExitNodeJsonTableColumnsContainer(node, ctx);
    }

    /// <summary>
    /// OraJsonTableNestedColumns has three handlers in this group: Visit, BeforeChildren and
    /// AfterChildren. Each casts to SqlJsonTableNestedColumns because the target shares its name.
    /// </summary>
    [DelegateRequest(1, 1090, VisitorRequest.Visit)]
    protected virtual void VisitJsonTableNestedColumns(OraJsonTableNestedColumns node, TContext ctx)
    {
        // Without the cast, the call would bind to this more specific OraJsonTableNestedColumns
        // overload and recurse without end.
        VisitJsonTableNestedColumns((SqlJsonTableNestedColumns)node, ctx);
    }

    [DelegateRequest(1, 1090, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenJsonTableNestedColumns(OraJsonTableNestedColumns node, TContext ctx)
    {
        // The cast selects the base overload for the before-children phase rather than this
        // method.
        BeforeChildrenJsonTableNestedColumns((SqlJsonTableNestedColumns)node, ctx);
    }

    [DelegateRequest(1, 1090, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenJsonTableNestedColumns(OraJsonTableNestedColumns node, TContext ctx)
    {
        // The cast to SqlJsonTableNestedColumns keeps the after-children call from resolving back
        // to this handler.
        AfterChildrenJsonTableNestedColumns((SqlJsonTableNestedColumns)node, ctx);
    }
}
