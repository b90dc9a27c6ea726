/*
 * Keeps a system procedure execute in the output as plain SQL. The visitor is told not to skip the
 * node's children, and an issue marker naming the procedure is attached after the statement; the
 * shorter overload supplies the default built-in-procedure issue.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Utilities;

public static class TSqlBuiltInProcedureHandling
{
    /// <summary>
    /// Keeps a built-in system procedure call as regular SQL and flags it with
    /// <see cref="IssueName.BuiltInProcedureCallNotSupported"/>.
    /// </summary>
    public static void KeepUnsupported(
        SqlExecute node,
        TSqlToSnowContext context,
        IEwiProcessor issueProcessor,
        string procedureName)
        => KeepUnsupported(node, context, issueProcessor, IssueName.BuiltInProcedureCallNotSupported, procedureName);

    /// <summary>
    /// Callers use this to choose a specific issue; the procedure name is the marker's only
    /// argument.
    /// </summary>
    public static void KeepUnsupported(
        SqlExecute node,
        TSqlToSnowContext context,
        IEwiProcessor issueProcessor,
        IssueName issue,
        string procedureName)
    {
        context.Visitor.SkipChildren(false);
        issueProcessor.AddEwiDecoration(node, context, issue,
            CommentPos.AfterStatement, [procedureName]);
    }
}
