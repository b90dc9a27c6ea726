/*
 * Marks a primary expression as a data read or write. When either check holds, it stores the
 * expression's format information, tagged with an access mode, on the shared context for later
 * collectors. Primaries that neither read nor write leave the context unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Python.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Collectors.Functions;

[Export("UsagesInventory", typeof(IExtensibleAstDelegate))]
public class PyPrimaryCollector : PyCollectorBase<PyPrimary>
{
    public override void Collect(PyPrimary node, IPySclCollectorContext ctx)
    {
        var hasRead = ReaderWriterUtils.HaveRead(ctx, node);
        var hasWrite = ReaderWriterUtils.HaveWrite(ctx, node);
        if (!hasRead && !hasWrite) return;

        var formatInfo = ReaderWriterUtils.GetFormatInformation(node);
        // When both the read and the write check hold, READ wins.
        formatInfo.AccessMode = hasRead ? AccessMode.READ : AccessMode.WRITE;
        ctx.ReaderWriterFormatInfo = formatInfo;
    }
}
