/*
 * Handles a RAISE_APPLICATION_ERROR statement whose message is only known at runtime by replacing
 * it with two statements. The first assigns the message expression to a reserved variable. The
 * second runs an EXECUTE IMMEDIATE whose text declares an exception with the resolved code and the
 * escaped message, then raises it. Codes and the variable name come from the call in
 * ctx.OriginalNode, while the message expression comes from the current node.
 */
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Procedure.ExceptionHandler;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow.Procedure.SqlStatements;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraRaiseApplicationErrorRuntimeMessageReplacer : OraMultiReplaceAstDelegate<OraStat, OraStat, OraToSnowContext>
{
    private static readonly OraEmit Ora = OraEmit.Instance;
    private const string DynamicExceptionName = "e";

    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    /// <summary>
    /// AnyKey offers every OraStat to this delegate, and IsApplicable then filters them.
    /// </summary>
    protected override object SelectionKey => ExtensibleAstDelegate<OraStat, OraToSnowContext>.AnyKey;

    protected override bool IsApplicable(OraStat node, OraToSnowContext context)
    {
        return node.Stat is OraPlProcedureCall call
            && OraRaiseApplicationErrorUtils.CarriesRuntimeMessage(call, context);
    }

    protected override OraStat[] NewNodes(OraStat node, OraToSnowContext ctx)
    {
        // The node is returned unchanged unless both the current and the original statements wrap
        // procedure calls.
        if (node.Stat is not OraPlProcedureCall call ||
            ctx.OriginalNode is not OraStat { Stat: OraPlProcedureCall originalCall })
            return [node];

        // The returned code goes into the generated DECLARE text. The out values serve only the
        // markers, in the same roles they have in OraRaiseApplicationErrorReplacer.
        int declaredCode = OraRaiseApplicationErrorUtils.ResolveDeclaredCode(
            originalCall,
            ctx,
            out int originalErrorCode,
            out bool usesGenericDeclaredCode);
        string variableName = OraRaiseApplicationErrorUtils.ReserveRuntimeMessageVariable(originalCall, ctx);
        var messageExpr = call.ParameterList!.Value.Arguments[1].GetExpr();

        var assignment = Ora.PlAssignmentStatement(
            Ora.PlExpressionTarget(Sql.SingleNameExpr(Sql.Ident(variableName))),
            messageExpr);

        var raise = Sql.Execute(
            Sql.ExecuteImmediate(),
            Sql.ExecuteBodyExpr(BuildDynamicRaise(declaredCode, variableName)));

        OraRaiseApplicationErrorUtils.AddRaiseMarkers(
            raise,
            originalCall,
            ctx,
            EwiProcessor,
            originalErrorCode,
            usesGenericDeclaredCode,
            declaredCode);
        // A runtime-risk issue is added because the raised message is only assembled when the
        // dynamic text executes.
        EwiProcessor.AddEwiDecoration(
            raise,
            originalCall,
            ctx,
            IssueName.RuntimeCodeIsRiskyAndResultsNotGuaranteed);

        // The assignment must come first, because the dynamic text reads the variable.
        return
        [
            Ora.Stat(assignment, true),
            Ora.Stat(raise, true),
        ];
    }

    /// <summary>
    /// NVL turns a null message into an empty string. Backslashes and doubled quotes are then
    /// doubled, and double quotes are removed. The result is spliced between the opening and
    /// closing literals. For a code of -20001, the opening literal is DECLARE e EXCEPTION (-20001,
    /// ''.
    /// </summary>
    private static SqlExpr BuildDynamicRaise(int declaredCode, string variableName)
    {
        var nvl = Function(
            "NVL",
            Sql.HostParameterName(Sql.SingleNameExpr(Sql.Ident(variableName))),
            Sql.LiteralExpr(string.Empty));
        // Each REPLACE wraps the previous one, so the escapes apply in order: backslashes, then
        // quotes, then double quotes.
        var replaceBackslash = Function("REPLACE", nvl, Sql.LiteralExpr(@"\\"), Sql.LiteralExpr(@"\\\\"));
        var replaceSingleQuote = Function("REPLACE", replaceBackslash, Sql.LiteralExpr("''"), Sql.LiteralExpr("''''"));
        var escapedMessage = Function("REPLACE", replaceSingleQuote, Sql.LiteralExpr("\""), Sql.LiteralExpr(string.Empty));

        return Sql.Concatenation(
            Sql.Concatenation(
                Sql.LiteralExpr($"""DECLARE {DynamicExceptionName} EXCEPTION ({declaredCode}, ''"""),
                escapedMessage),
            Sql.LiteralExpr("""''); BEGIN RAISE e; END;"""));
    }

    /// <summary>
    /// Wraps each expression as an argument and builds a call to the function with the given name.
    /// </summary>
    private static SqlExpr Function(string name, params SqlExpr[] arguments)
    {
        var args = arguments
            .Select(argument => Sql.Argument(argument))
            .ToList<SqlArgumentBase>();

        return Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident(name)), Sql.ArgumentList(args));
    }
}
