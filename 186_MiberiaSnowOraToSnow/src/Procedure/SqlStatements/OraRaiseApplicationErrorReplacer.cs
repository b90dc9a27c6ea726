/*
 * Replaces a RAISE_APPLICATION_ERROR call with a RAISE of a newly named exception. The code, name
 * and raw message are recorded in ctx.UserDefinedExceptionRecords. Statement-level calls whose
 * message is only known at runtime are left to OraRaiseApplicationErrorRuntimeMessageReplacer.
 */
using System;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Procedure.ExceptionHandler;

namespace Miberia.Snow.OraToSnow.Procedure.SqlStatements;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraRaiseApplicationErrorReplacer : SingleReplaceAstDelegate<OraPlProcedureCall, AnsiSql.AST.SqlRaise, OraToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    protected override bool IsApplicable(OraPlProcedureCall node, OraToSnowContext context)
    {
        if (!OraRaiseApplicationErrorUtils.IsRaiseApplicationError(node))
            return false;

        // A call is skipped only when both conditions hold: its parent is an OraStat and its
        // message is computed at runtime. The same call nested elsewhere is still handled here.
        return
            context.Parent is OraStat &&
            OraRaiseApplicationErrorUtils.CarriesRuntimeMessage(node, context)
                ? false
                : true;
    }

    protected override AnsiSql.AST.SqlRaise NewNode(OraPlProcedureCall node, OraToSnowContext ctx)
    {
        var userErrorCode = OraRaiseApplicationErrorUtils.ResolveDeclaredCode(
            node,
            ctx,
            out int declaredCode,
            out bool usesGenericDeclaredCode);

        // The message is the text of the first token of the second argument. For example, 'Invalid
        // id!' loses its quotes and the "!", leaving "Invalid id".
        string rawErrorMessage = node.ParameterList!.Value.Arguments[1].GetExpr().GetStart().Text;
        string normalizedErrorMessage = Regex.Replace(rawErrorMessage, "[^a-zA-Z0-9 _]", string.Empty);
        // Spaces become underscores, and the counter is post-incremented. With a counter of 0, the
        // name is INVALID_ID_EXCEPTION_CODE_0, and the next raise gets suffix 1 even if its
        // message is the same.
        string exceptionName = $"{normalizedErrorMessage.Replace(" ", "_").ToUpper()}_EXCEPTION_CODE_{ctx.NameExceptionCounter++}";

        ctx.UserDefinedExceptionRecords.Add(new Tuple<int, string, string>(
            userErrorCode,
            exceptionName,
            rawErrorMessage));

        var sqlRaise = Sql.Raise(new Miberia.AnsiSql.AST.ISqlRaiseOption[] { Sql.SingleNameExpr(Sql.Ident(exceptionName)) });

        // The declared code and the generic flag are passed to the markers together with the
        // resolved user code.
        OraRaiseApplicationErrorUtils.AddRaiseMarkers(
            sqlRaise,
            node,
            ctx,
            EwiProcessor,
            declaredCode,
            usesGenericDeclaredCode,
            userErrorCode);

        return sqlRaise;
    }
}
