/*
 * Marks the call inside a SET @var statement as a whole-assignment call when the shape recognizer
 * matches it and the context allows marking.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

//--suppress Bay.OBa18.Basic.RuleClass: Preprocessor
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlSetWholeAssignmentCallPreprocess
    : BaseSearchAstDelegate<TSqlSetLocalVariableStatement, TSqlPreProcessContext>
{
    protected override void Visit(
        TSqlSetLocalVariableStatement node,
        TSqlPreProcessContext ctx)
    {
        // IsMarkable is evaluated only after TryRecognize succeeds, and both must hold.
        if (TSqlWholeAssignmentCallShape.TryRecognize(node, out var call)
            && TSqlWholeAssignmentCallShape.IsMarkable(ctx))
        {
            TSqlDecorations.MarkAsWholeAssignmentCall(call, ctx.ItemInstance);
        }
    }
}
