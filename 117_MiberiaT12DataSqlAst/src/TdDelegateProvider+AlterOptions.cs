namespace Miberia.T12Data.Sql.Ast;

using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

/// <summary>
///     Provides methods to perform visits on the teradata AST nodes
/// </summary>
/// <typeparam name="TContext"> Custom Context </typeparam>
public abstract partial class TdDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    [DelegateRequest(15, VisitorRequest.Enter)]
    protected virtual void EnterNodeAlterOptionsDropConstraintName(TdAlterOptionsDropConstraintName node, TContext ctx)
    {
        EnterNodeAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(15, VisitorRequest.Exit)]
    protected virtual void ExitNodeAlterOptionsDropConstraintName(TdAlterOptionsDropConstraintName node, TContext ctx)
    {
        ExitNodeAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(16, VisitorRequest.Visit)]
    protected virtual void VisitAlterOptionsDropForeign(TdAlterOptionsDropForeign node, TContext ctx)
    {
        VisitAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(16, VisitorRequest.Before)]
    protected virtual void BeforeChildrenAlterOptionsDropForeign(TdAlterOptionsDropForeign node, TContext ctx)
    {
        BeforeChildrenAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(16, VisitorRequest.After)]
    protected virtual void AfterChildrenAlterOptionsDropForeign(TdAlterOptionsDropForeign node, TContext ctx)
    {
        AfterChildrenAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(16, VisitorRequest.Enter)]
    protected virtual void EnterNodeAlterOptionsDropForeign(TdAlterOptionsDropForeign node, TContext ctx)
    {
        EnterNodeAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(16, VisitorRequest.Exit)]
    protected virtual void ExitNodeAlterOptionsDropForeign(TdAlterOptionsDropForeign node, TContext ctx)
    {
        ExitNodeAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(17, VisitorRequest.Visit)]
    protected virtual void VisitAlterOptionsDropIdentity(TdAlterOptionsDropIdentity node, TContext ctx)
    {
        VisitAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(17, VisitorRequest.Before)]
    protected virtual void BeforeChildrenAlterOptionsDropIdentity(TdAlterOptionsDropIdentity node, TContext ctx)
    {
        BeforeChildrenAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(17, VisitorRequest.After)]
    protected virtual void AfterChildrenAlterOptionsDropIdentity(TdAlterOptionsDropIdentity node, TContext ctx)
    {
        AfterChildrenAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(17, VisitorRequest.Enter)]
    protected virtual void EnterNodeAlterOptionsDropIdentity(TdAlterOptionsDropIdentity node, TContext ctx)
    {
        EnterNodeAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(17, VisitorRequest.Exit)]
    protected virtual void ExitNodeAlterOptionsDropIdentity(TdAlterOptionsDropIdentity node, TContext ctx)
    {
        ExitNodeAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(18, VisitorRequest.Visit)]
    protected virtual void VisitAlterOptionsDropInconsistent(TdAlterOptionsDropInconsistent node, TContext ctx)
    {
        VisitAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(18, VisitorRequest.Before)]
    protected virtual void BeforeChildrenAlterOptionsDropInconsistent(TdAlterOptionsDropInconsistent node, TContext ctx)
    {
        BeforeChildrenAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(18, VisitorRequest.After)]
    protected virtual void AfterChildrenAlterOptionsDropInconsistent(TdAlterOptionsDropInconsistent node, TContext ctx)
    {
        AfterChildrenAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(18, VisitorRequest.Enter)]
    protected virtual void EnterNodeAlterOptionsDropInconsistent(TdAlterOptionsDropInconsistent node, TContext ctx)
    {
        EnterNodeAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(18, VisitorRequest.Exit)]
    protected virtual void ExitNodeAlterOptionsDropInconsistent(TdAlterOptionsDropInconsistent node, TContext ctx)
    {
        ExitNodeAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(19, VisitorRequest.Visit)]
    protected virtual void VisitAlterOptionsDropPeriodFor(TdAlterOptionsDropPeriodFor node, TContext ctx)
    {
        VisitAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(19, VisitorRequest.Before)]
    protected virtual void BeforeChildrenAlterOptionsDropPeriodFor(TdAlterOptionsDropPeriodFor node, TContext ctx)
    {
        BeforeChildrenAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(19, VisitorRequest.After)]
    protected virtual void AfterChildrenAlterOptionsDropPeriodFor(TdAlterOptionsDropPeriodFor node, TContext ctx)
    {
        AfterChildrenAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(19, VisitorRequest.Enter)]
    protected virtual void EnterNodeAlterOptionsDropPeriodFor(TdAlterOptionsDropPeriodFor node, TContext ctx)
    {
        EnterNodeAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(19, VisitorRequest.Exit)]
    protected virtual void ExitNodeAlterOptionsDropPeriodFor(TdAlterOptionsDropPeriodFor node, TContext ctx)
    {
        ExitNodeAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(20, VisitorRequest.Visit)]
    protected virtual void VisitAlterOptionsDropSequenceNameConstraint(
        TdAlterOptionsDropSequenceNameConstraint node,
        TContext ctx)
    {
        VisitAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(20, VisitorRequest.Before)]
    protected virtual void BeforeChildrenAlterOptionsDropSequenceNameConstraint(
        TdAlterOptionsDropSequenceNameConstraint node,
        TContext ctx)
    {
        BeforeChildrenAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(20, VisitorRequest.After)]
    protected virtual void AfterChildrenAlterOptionsDropSequenceNameConstraint(
        TdAlterOptionsDropSequenceNameConstraint node,
        TContext ctx)
    {
        AfterChildrenAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(20, VisitorRequest.Enter)]
    protected virtual void EnterNodeAlterOptionsDropSequenceNameConstraint(
        TdAlterOptionsDropSequenceNameConstraint node,
        TContext ctx)
    {
        EnterNodeAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(20, VisitorRequest.Exit)]
    protected virtual void ExitNodeAlterOptionsDropSequenceNameConstraint(
        TdAlterOptionsDropSequenceNameConstraint node,
        TContext ctx)
    {
        ExitNodeAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(21, VisitorRequest.Visit)]
    protected virtual void VisitAlterOptionsModify(TdAlterOptionsModify node, TContext ctx)
    {
        VisitAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(21, VisitorRequest.Before)]
    protected virtual void BeforeChildrenAlterOptionsModify(TdAlterOptionsModify node, TContext ctx)
    {
        BeforeChildrenAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(21, VisitorRequest.After)]
    protected virtual void AfterChildrenAlterOptionsModify(TdAlterOptionsModify node, TContext ctx)
    {
        AfterChildrenAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(21, VisitorRequest.Enter)]
    protected virtual void EnterNodeAlterOptionsModify(TdAlterOptionsModify node, TContext ctx)
    {
        EnterNodeAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(21, VisitorRequest.Exit)]
    protected virtual void ExitNodeAlterOptionsModify(TdAlterOptionsModify node, TContext ctx)
    {
        ExitNodeAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(22, VisitorRequest.Visit)]
    protected virtual void VisitAlterOptionsRename(TdAlterOptionsRename node, TContext ctx)
    {
        VisitAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(22, VisitorRequest.Before)]
    protected virtual void BeforeChildrenAlterOptionsRename(TdAlterOptionsRename node, TContext ctx)
    {
        BeforeChildrenAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(22, VisitorRequest.After)]
    protected virtual void AfterChildrenAlterOptionsRename(TdAlterOptionsRename node, TContext ctx)
    {
        AfterChildrenAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(22, VisitorRequest.Enter)]
    protected virtual void EnterNodeAlterOptionsRename(TdAlterOptionsRename node, TContext ctx)
    {
        EnterNodeAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(22, VisitorRequest.Exit)]
    protected virtual void ExitNodeAlterOptionsRename(TdAlterOptionsRename node, TContext ctx)
    {
        ExitNodeAlterTableAlterOptions(node, ctx);
    }

    [DelegateRequest(23, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableDropNormalize(TdAlterTableDropNormalize node, TContext ctx)
    {
        VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(23, VisitorRequest.Before)]
    protected virtual void BeforeChildrenAlterTableDropNormalize(TdAlterTableDropNormalize node, TContext ctx)
    {
        BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(23, VisitorRequest.After)]
    protected virtual void AfterChildrenAlterTableDropNormalize(TdAlterTableDropNormalize node, TContext ctx)
    {
        AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(23, VisitorRequest.Enter)]
    protected virtual void EnterNodeAlterTableDropNormalize(TdAlterTableDropNormalize node, TContext ctx)
    {
        EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(23, VisitorRequest.Exit)]
    protected virtual void ExitNodeAlterTableDropNormalize(TdAlterTableDropNormalize node, TContext ctx)
    {
        ExitNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(24, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableFromTimeZone(TdAlterTableFromTimeZone node, TContext ctx)
    {
        VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(24, VisitorRequest.Before)]
    protected virtual void BeforeChildrenAlterTableFromTimeZone(TdAlterTableFromTimeZone node, TContext ctx)
    {
        BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(24, VisitorRequest.After)]
    protected virtual void AfterChildrenAlterTableFromTimeZone(TdAlterTableFromTimeZone node, TContext ctx)
    {
        AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(24, VisitorRequest.Enter)]
    protected virtual void EnterNodeAlterTableFromTimeZone(TdAlterTableFromTimeZone node, TContext ctx)
    {
        EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(24, VisitorRequest.Exit)]
    protected virtual void ExitNodeAlterTableFromTimeZone(TdAlterTableFromTimeZone node, TContext ctx)
    {
        ExitNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(25, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableModify(TdAlterTableModify node, TContext ctx)
    {
        VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(25, VisitorRequest.Before)]
    protected virtual void BeforeChildrenAlterTableModify(TdAlterTableModify node, TContext ctx)
    {
        BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(25, VisitorRequest.After)]
    protected virtual void AfterChildrenAlterTableModify(TdAlterTableModify node, TContext ctx)
    {
        AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(25, VisitorRequest.Enter)]
    protected virtual void EnterNodeAlterTableModify(TdAlterTableModify node, TContext ctx)
    {
        EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(25, VisitorRequest.Exit)]
    protected virtual void ExitNodeAlterTableModify(TdAlterTableModify node, TContext ctx)
    {
        ExitNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(26, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableReleaseRows(TdAlterTableReleaseRows node, TContext ctx)
    {
        VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(26, VisitorRequest.Before)]
    protected virtual void BeforeChildrenAlterTableReleaseRows(TdAlterTableReleaseRows node, TContext ctx)
    {
        BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(26, VisitorRequest.After)]
    protected virtual void AfterChildrenAlterTableReleaseRows(TdAlterTableReleaseRows node, TContext ctx)
    {
        AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(26, VisitorRequest.Enter)]
    protected virtual void EnterNodeAlterTableReleaseRows(TdAlterTableReleaseRows node, TContext ctx)
    {
        EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(26, VisitorRequest.Exit)]
    protected virtual void ExitNodeAlterTableReleaseRows(TdAlterTableReleaseRows node, TContext ctx)
    {
        ExitNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(27, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableSequenceAlterOptions(
        TdAlterTableSequenceAlterOptions node,
        TContext ctx)
    {
        VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(27, VisitorRequest.Before)]
    protected virtual void BeforeChildrenAlterTableSequenceAlterOptions(
        TdAlterTableSequenceAlterOptions node,
        TContext ctx)
    {
        BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(27, VisitorRequest.After)]
    protected virtual void AfterChildrenAlterTableSequenceAlterOptions(
        TdAlterTableSequenceAlterOptions node,
        TContext ctx)
    {
        AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(27, VisitorRequest.Enter)]
    protected virtual void EnterNodeAlterTableSequenceAlterOptions(
        TdAlterTableSequenceAlterOptions node,
        TContext ctx)
    {
        EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(27, VisitorRequest.Exit)]
    protected virtual void ExitNodeAlterTableSequenceAlterOptions(
        TdAlterTableSequenceAlterOptions node,
        TContext ctx)
    {
        ExitNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(28, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableSetResetDown(TdAlterTableSetResetDown node, TContext ctx)
    {
        VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(28, VisitorRequest.Before)]
    protected virtual void BeforeChildrenAlterTableSetResetDown(TdAlterTableSetResetDown node, TContext ctx)
    {
        BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(28, VisitorRequest.After)]
    protected virtual void AfterChildrenAlterTableSetResetDown(TdAlterTableSetResetDown node, TContext ctx)
    {
        AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(28, VisitorRequest.Enter)]
    protected virtual void EnterNodeAlterTableSetResetDown(TdAlterTableSetResetDown node, TContext ctx)
    {
        EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(28, VisitorRequest.Exit)]
    protected virtual void ExitNodeAlterTableSetResetDown(TdAlterTableSetResetDown node, TContext ctx)
    {
        ExitNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(29, VisitorRequest.Visit)]
    protected virtual void VisitAlterTableTableAlterOptions(TdAlterTableTableAlterOptions node, TContext ctx)
    {
        VisitAlterTableAction(node, ctx);
    }

    [DelegateRequest(29, VisitorRequest.Before)]
    protected virtual void BeforeChildrenAlterTableTableAlterOptions(TdAlterTableTableAlterOptions node, TContext ctx)
    {
        BeforeChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(29, VisitorRequest.After)]
    protected virtual void AfterChildrenAlterTableTableAlterOptions(TdAlterTableTableAlterOptions node, TContext ctx)
    {
        AfterChildrenAlterTableAction(node, ctx);
    }

    [DelegateRequest(29, VisitorRequest.Enter)]
    protected virtual void EnterNodeAlterTableTableAlterOptions(TdAlterTableTableAlterOptions node, TContext ctx)
    {
        EnterNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(29, VisitorRequest.Exit)]
    protected virtual void ExitNodeAlterTableTableAlterOptions(TdAlterTableTableAlterOptions node, TContext ctx)
    {
        ExitNodeAlterTableAction(node, ctx);
    }

    [DelegateRequest(820, VisitorRequest.Visit)]
    protected virtual void VisitAfterJournalValuesKeyword(TdAfterJournalValuesKeyword node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(820, VisitorRequest.Before)]
    protected virtual void BeforeChildrenAfterJournalValuesKeyword(TdAfterJournalValuesKeyword node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(820, VisitorRequest.After)]
    protected virtual void AfterChildrenAfterJournalValuesKeyword(TdAfterJournalValuesKeyword node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }

    [DelegateRequest(820, VisitorRequest.Enter)]
    protected virtual void EnterNodeAfterJournalValuesKeyword(TdAfterJournalValuesKeyword node, TContext ctx)
    {
        EnterNodeKeyword(node, ctx);
    }

    [DelegateRequest(820, VisitorRequest.Exit)]
    protected virtual void ExitNodeAfterJournalValuesKeyword(TdAfterJournalValuesKeyword node, TContext ctx)
    {
        ExitNodeKeyword(node, ctx);
    }

    [DelegateRequest(821, VisitorRequest.Visit)]
    protected virtual void VisitBeginOrEndKeyword(TdBeginOrEndKeyword node, TContext ctx)
    {
        VisitKeyword(node, ctx);
    }

    [DelegateRequest(821, VisitorRequest.Before)]
    protected virtual void BeforeChildrenBeginOrEndKeyword(TdBeginOrEndKeyword node, TContext ctx)
    {
        BeforeChildrenKeyword(node, ctx);
    }

    [DelegateRequest(821, VisitorRequest.After)]
    protected virtual void AfterChildrenBeginOrEndKeyword(TdBeginOrEndKeyword node, TContext ctx)
    {
        AfterChildrenKeyword(node, ctx);
    }
}
