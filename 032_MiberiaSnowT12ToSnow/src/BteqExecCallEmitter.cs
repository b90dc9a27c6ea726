using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Emits the routine a file import calls (CALL, or EXEC of a macro) once per imported record.
/// The per-record call is not translated: the CALL is written commented out with a warning.
/// </summary>
internal static class BteqExecCallEmitter
{
    public static void Emit(SqlRoutineInvocation invocation, BteqImportRequest req)
    {
        var call = SqlEmit.Instance.Call(invocation);
        TargetUtils.Add(req.Target, call.CommentOutSqlNodeWithEwiAsQuery(call, req.Ctx, IssueName.ImportDmlPendingTranslation));
    }

    /// <summary>EXEC name(args) as the invocation name(args) that a CALL makes.</summary>
    public static SqlRoutineInvocation BuildRoutineInvocationFromExec(SqlName name, SqlExecuteBodyName nameBody) =>
        SqlEmit.Instance.RoutineInvocation(name, nameBody.ArgumentList?.ArgumentList);
}
