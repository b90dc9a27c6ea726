/*
 * Emits a JavaScript helper named RAISERROR into a builder target, as a variable holding an arrow
 * function of message, severity and state. The function body runs a statement through
 * snowflake.execute with those three values as binds, declares msg from a message text, and then
 * throws msg. CreateRaiserrorHelper assembles the declaration from the block built by CreateBlock,
 * adds it, and then adds the fix-bind helper to the same target.
 */
using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Interfaces;
using Miberia.Snow.TSqlToSnow;
using System.Collections.Generic;

namespace Miberia.Snow.TSqlToSnow;

[System.ComponentModel.Composition.Export( typeof(TSqlRaiserrorHelperGenerator) )]
public class TSqlRaiserrorHelperGenerator
{
    const string Message = "message";
    const string Severity = "severity";
    const string State = "state";
    const string Msg = "msg";
    const string MsgText = "Message: ${message}, Level: ${severity}, State: ${state}";
    /// <summary>
    /// The three placeholders are filled positionally from the binds array that CreateBlock builds
    /// in message, severity, state order.
    /// </summary>
    const string UpdateErrorVarsCall = "SELECT UPDATE_ERROR_VARS_UDF(?,?,?)";
    private readonly JSEmit js = Zenletia.JavaScript.AST.JSEmit.Instance;

    public TSqlRaiserrorHelperGenerator()
    {
    }
    public void CreateRaiserrorHelper(IBuilderSlot target, TSqlToJSContext ctx) 
    {
        // These parameter names must match the identifiers the body reads, which is why both use
        // the same constants.
        var args = js.ArgList(js.SingleAccess((JSIdent)Message), js.SingleAccess((JSIdent)Severity), js.SingleAccess((JSIdent)State));
        var block = CreateBlock();
        var arg = js.ArrowFunction(args, block);
        var variable = js.VarStat(VarDeclarationKeyword.Var, js.VarDeclarator(js.Ident("RAISERROR"), arg));

        TargetUtils.Add(target, variable);
        TransformToJsHelper.Instance.AddFixBindFunction(target, ctx);

    }

    private JSBlock CreateBlock()
    {
        var sqlText = js.NameValuePropertyAssignment("sqlText", js.Literal(UpdateErrorVarsCall));
        
        var array = js.ArrayLiteral(new Sequence<JSExpr, JSComma>(
            js.SingleAccess((JSIdent)Message),
            js.SingleAccess((JSIdent)Severity),
            js.SingleAccess((JSIdent)State)));
        var binds = js.NameValuePropertyAssignment("binds", array);
        var executeCall = js.ExprMemberAccess(js.SingleAccess((JSIdent)"snowflake"), js.Ident("execute"));
        var argument = js.ObjectLiteral(new List<JSPropertyAssignment> { sqlText, binds });
        var callEcecuteExpresion = js.ExpressionStat(js.Call(executeCall, js.ArgList(argument)), semicolon: true);
        var variable = js.VarStat(VarDeclarationKeyword.Var, js.VarDeclarator(js.Ident(Msg), js.Literal(MsgText)));
        var throwBlock = js.Throw(js.SingleAccess((JSIdent)Msg), true);
        // The execute call comes before the throw, since nothing after the throw would run.
        var block = js.Block(new List<JSStat>{callEcecuteExpresion, variable, throwBlock});
        return block;
        
    }
}
