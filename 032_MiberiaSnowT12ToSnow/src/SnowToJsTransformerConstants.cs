using Zenletia.Common.AST;
using Zenletia.JavaScript.AST;

namespace Miberia.Snow.Common;

/// <summary>
/// JavaScript spelling helpers that Utilities/TdExecHelperGenerator names through `using static
/// Miberia.Snow.Common.SnowToJsTransformerConstants` (no file of the tree holds the class); written from that caller.
/// </summary>
internal static class SnowToJsTransformerConstants
{
    public static JSIdent JsLit(string name) => JSEmit.Instance.Ident(name);

    /// <summary>
    /// At the start of the target, so the helper declarations stand before the first EXEC call.
    /// </summary>
    public static void Insert<TItem>(IBuilderSlot target, TItem node) where TItem : class, IAst => target.Insert(node, 0);

    public static class JsAssignOperator
    {
        public const AsgOperator EqsToken = AsgOperator.Assign;
    }
}
