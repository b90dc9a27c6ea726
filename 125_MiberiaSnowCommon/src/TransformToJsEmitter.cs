/*
 * Builds JavaScript var statements that declare one named variable. Also holds a flag, kept per
 * async flow, for generating stored procedure tags.
 */
using Zenletia.JavaScript.AST;
using System.Threading;
using static Zenletia.JavaScript.AST.JSEmitExt;

namespace Miberia.Snow.Common;

public class TransformToJsEmitter
{
    static TransformToJsEmitter instance = null;
    protected static JSEmit Js { get; } = JSEmit.Instance;

    /// <summary>
    /// AsyncLocal gives each async flow its own value, which defaults to false.
    /// </summary>
    private static readonly AsyncLocal<bool> GenerateStoredProcedureTagsValue = new();
    public static bool GenerateStoredProcedureTags
    {
        get => GenerateStoredProcedureTagsValue.Value;
        set => GenerateStoredProcedureTagsValue.Value = value;
    }

    /// <summary>
    /// instance is never assigned here, so each access returns a new emitter.
    /// </summary>
    public static TransformToJsEmitter Instance => instance ?? new TransformToJsEmitter();

    public JSVarStat CreateVarStat(string name, JSVarInit init)
    {
        return Js.VarStat(
         Js.VarDeclarator((JSIdent)name, init));
    }
    public JSVarStat CreateVarStat(string name, JSExpr init)
    {
        return Js.VarStat(
         Js.VarDeclarator((JSIdent)name, init));
    }
}
