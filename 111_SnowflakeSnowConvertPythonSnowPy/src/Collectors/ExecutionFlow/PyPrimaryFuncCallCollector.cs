/*
 * Records execution-flow rows for a primary function call, but only when the resolved symbol's
 * origin is third party. It first writes a row for the call itself. It then writes rows for each
 * chained call in the node's tail.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Utils.Enums;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.ExecutionFlow;

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class PyPrimaryFuncCallCollector : PyPreCollectorBase<PyPrimaryFuncCall>
{
    public override void Collect(PyPrimaryFuncCall node, IPreCollectionContext ctx)
    {
        var symbol = ctx.PySymbolResolver.GetSymbol(node.FuncCall);
        // A null symbol fails this pattern, as does any symbol of another origin. Both return
        // early, so neither the call nor its tail calls are recorded.
        if (symbol is not {Origin: Origin.THIRD_PARTY})
        {
            return;
        }

        ExecutionFlowCollectorUtils.InsertExecutionFlowInventoryRow(
            node,
            symbol,
            ctx);
        
        // This collector handles tail calls only after the third-party check passes. The
        // atom-element collector handles them unconditionally.
        var tailFuncCalls = node.Tail.OfType<PyTailFuncCall>();
        ExecutionFlowCollectorUtils.InsertTailFuncCallsRows(node, tailFuncCalls, ctx);
    }
}
