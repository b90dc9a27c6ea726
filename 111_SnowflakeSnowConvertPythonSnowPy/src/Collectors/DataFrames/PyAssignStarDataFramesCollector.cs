/*
 * Adds DataFrame inventory rows for a starred assignment, but only when the shared helper finds
 * that the assignment's symbol is DataFrame typed. The class is exported through MEF under the
 * "UsagesInventory" contract, so it is found by composition.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.Python.SymbolTable;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Utils;


namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.DataFrames;

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class PyAssignStarDataFramesCollector : PyCollectorBase<PyAssignStar>
{
    public override void Collect(PyAssignStar node, IPySclCollectorContext ctx)
    {
        // The out symbol is read only when the check passes. Assignments that fail it add nothing.
        if (DataFrameAssignmentsCollectorUtils.IsDataFrameTypedSymbol(node, ctx, out var pySymbol))
        {
            DataFrameAssignmentsCollectorUtils.InsertDataFramesInventoryRows(
                pySymbol,
                node,
                ctx);
        }
    }
}
