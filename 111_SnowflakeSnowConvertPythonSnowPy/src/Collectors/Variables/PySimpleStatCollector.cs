/*
 * At each simple Python statement, replaces the context's join list and its reader/writer format
 * info with new empty instances. This way, joins and format details gathered during one statement
 * do not carry into the next.
 */
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Utils;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Variables;

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class PySimpleStatCollector : PyCollectorBase<PySimpleStat>
{
    public override void Collect(PySimpleStat node, IPySclCollectorContext ctx)
    {
        ctx.JoinsList = new List<Join>();
        ctx.ReaderWriterFormatInfo = new SparkCommon.Contracts.Assessment.ReaderWriterFormatInfo();
    }
}
