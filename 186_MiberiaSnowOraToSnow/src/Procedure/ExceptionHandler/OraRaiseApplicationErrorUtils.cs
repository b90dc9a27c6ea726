using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Assessment.AssessmentMode;
using Miberia.Ora.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow.Procedure.ExceptionHandler;

/// <summary>
/// Classification, error code resolution and EWI rules for Oracle <c>raise_application_error</c> calls.
/// </summary>
public static class OraRaiseApplicationErrorUtils
{
    /// <summary>
    /// Default name of the variable that holds the runtime message of a raise.
    /// </summary>
    public const string RuntimeMessageVariableName = "raise_message";

    /// <summary>
    /// True when <paramref name="node" /> is a <c>raise_application_error</c> call with at
    /// least two arguments, all of them regular arguments.
    /// </summary>
    public static bool IsRaiseApplicationError(OraPlProcedureCall node)
    {
        // The argument-count check comes first so the later indexing of the first and second
        // arguments in this class never runs on a short list; any named argument disqualifies the
        // call.
        return node.ParameterList.HasValue
            && node.ParameterList.Value.Arguments.Count >= 2
            && node.Name.GetName(NameFormat.Default).Equals("raise_application_error", System.StringComparison.OrdinalIgnoreCase)
            && node.ParameterList.Value.Arguments.All(argument => argument.ToRegularArgument() != null);
    }

    /// <summary>
    /// True when the call's message argument is not a string literal and the call sits
    /// inside a procedure declare-section body.
    /// </summary>
    public static bool CarriesRuntimeMessage(OraPlProcedureCall node, OraToSnowContext ctx)
    {
        if (IsRaiseApplicationError(node))
        {
            // The message is the second argument; a literal message is known at conversion time
            // and needs no runtime variable.
            SqlExpr message = node.ParameterList.Value.Arguments[1].ToRegularArgument()?.Expr;
            if (message != null && !IsStringLiteral(message))
                return ctx.GetParents().HasOfType<OraPlProcedureDeclareSectionBody>(ctx);
        }

        // Calls that are not raise_application_error, or have a non-empty literal message, carry
        // no runtime message.
        return false;
    }

    /// <summary>
    /// Reads the error number in the first argument (when it can be read) and resolves
    /// the code to emit: the substituted code from the item's decorations if there is one,
    /// otherwise the nearest supported code (see <see cref="SnowflakeExceptionCodeRange" />).
    /// </summary>
    public static int ResolveDeclaredCode(OraPlProcedureCall node, OraToSnowContext ctx, out int exceptionCode, out bool wasExceptionCodeRead)
    {
        // A first argument that is not a plain argument leaves this null, and the read then
        // reports failure through wasExceptionCodeRead.
        SqlExpr firstArgument = (node.ParameterList.Value.Arguments[0] as SqlArgument)?.Expr;
        wasExceptionCodeRead = OraExceptionCodeUtils.TryReadExceptionCode(firstArgument, out exceptionCode);
        // Zero means no substitution was recorded, so a substituted code of zero can never be
        // emitted.
        int substituted = OraDecorations.GetSubstitutedExceptionCode(node, ctx.ItemInstance);
        if (substituted != 0)
            return substituted;

        // When the code could not be read, exceptionCode holds whatever the reader left in it, and
        // that value is mapped here.
        return SnowflakeExceptionCodeRange.NearestSupported(exceptionCode);
    }

    /// <summary>
    /// Reports as EWIs what the target cannot represent: a third (<c>keep_errors</c>)
    /// argument and an error number outside the supported range.
    /// </summary>
    public static void AddRaiseMarkers(ICompound result, OraPlProcedureCall node, OraToSnowContext ctx, IEwiProcessor ewiProcessor, int exceptionCode, bool wasExceptionCodeRead, int declaredCode)
    {
        // Oracle's third argument has no counterpart in the target, so its source text is carried
        // into the EWI.
        if (node.ParameterList.Value.Arguments.Count >= 3)
        {
            string keepErrorsText = node.ParameterList.Value.Arguments[2].GetEnd().Text;
            ewiProcessor.AddEwiDecoration(result, node, ctx, IssueName.UnrepresentedRaiseApplicationErrorKeepErrors, CommentPos.Above, keepErrorsText);
        }

        if (!SnowflakeExceptionCodeRange.IsSupported(exceptionCode))
        {
            // The out-of-range EWI quotes both the original and the emitted code, so it is only
            // written when the original was actually read.
            if (wasExceptionCodeRead)
                ewiProcessor.AddEwiDecoration(result, node, ctx, IssueName.RaiseApplicationErrorCodeOutOfSnowFlakeRange, CommentPos.Above, exceptionCode.ToString(), declaredCode.ToString());
            // An unreadable code always gets this EWI; a readable one gets it unless it sits on
            // the Oracle-only boundary.
            if (!wasExceptionCodeRead || !SnowflakeExceptionCodeRange.IsOracleOnlyBoundary(exceptionCode))
                ewiProcessor.AddEwiDecoration(result, node, ctx, IssueName.RuntimeMessageNotAvailableInNonHandlerContext, CommentPos.Above);
        }
    }

    /// <summary>
    /// Returns the name of the variable that holds the raise's runtime message - the one
    /// recorded in the item's decorations, or <see cref="RuntimeMessageVariableName" /> -
    /// and registers it on the context.
    /// </summary>
    public static string ReserveRuntimeMessageVariable(OraPlProcedureCall originalCall, OraToSnowContext ctx)
    {
        string runtimeMessageVariable = OraDecorations.GetRuntimeMessageVariable(originalCall, ctx.ItemInstance) ?? RuntimeMessageVariableName;
        // Registering the name lets later steps declare the variable; the same name may be added
        // more than once.
        ctx.RuntimeMessageVariables.Add(runtimeMessageVariable);
        return runtimeMessageVariable;
    }

    /// <summary>
    /// True when the message is a string literal whose text, without its quotes, is not empty.
    /// </summary>
    private static bool IsStringLiteral(SqlExpr message)
    {
        // Only these three literal kinds count; an empty literal such as '' is treated as
        // non-literal, so it takes the runtime message path.
        if (message is SqlLiteralExpr { Literal: { Kind: LiteralKind.String or LiteralKind.NlString } literal })
            return LiteralEmitterUtils.RemoveQuotes(literal.Text).Length > 0;

        return false;
    }
}
