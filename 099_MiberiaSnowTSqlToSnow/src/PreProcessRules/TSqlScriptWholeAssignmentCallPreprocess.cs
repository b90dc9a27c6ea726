using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

/// <summary>
///     The recognition half of the whole-assignment routine call. A statement whose whole
///     effect is assigning a routine call to a variable
///     (<c>SET @table = dbo.GetValues(...)</c>) has its call marked here, when the context
///     allows it, so the whole-assignment call transformation can rewrite it later.
/// </summary>
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlScriptWholeAssignmentCallPreprocess : BaseSearchAstDelegate<TSqlsStat, TSqlPreProcessContext>
{
    protected override void Visit(TSqlsStat node, TSqlPreProcessContext ctx)
    {
        // Recognition runs first and the context check second; both must hold, and otherwise the
        // statement is left untouched.
        if (TSqlWholeAssignmentCallShape.TryRecognize(node, out var call)
            && TSqlWholeAssignmentCallShape.IsMarkable(ctx))
        {
            TSqlDecorations.MarkAsWholeAssignmentCall(call, ctx.ItemInstance);
        }
    }
}
