/*
 * Records inventory rows for each function call in the tail of a primary atom element, such as the
 * chained calls after a name. It is exported as a pre-collector, so it runs against the
 * pre-collection context.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.ExecutionFlow;

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class PyPrimaryAtomElemCollector : PyPreCollectorBase<PyPrimaryAtomElem>
{
    public override void Collect(PyPrimaryAtomElem node, IPreCollectionContext ctx)
    {
        // Tail parts that are not calls are filtered out. The helper is called even when no calls
        // remain.
        var tailFuncCalls = node.Tail.OfType<PyTailFuncCall>();
        ExecutionFlowCollectorUtils.InsertTailFuncCallsRows(node, tailFuncCalls, ctx);
    }
}
