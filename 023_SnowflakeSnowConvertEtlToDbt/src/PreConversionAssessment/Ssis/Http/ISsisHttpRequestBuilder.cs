/*
 * Builds testbed HTTP request records for one Script task from the task, its parsed script source
 * and the SSIS assessment context, and returns them as a read-only list.
 */
using System.Collections.Generic;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

/// <summary>
/// Builds the HTTP requests a Script task makes.
/// </summary>
public interface ISsisHttpRequestBuilder
{
    IReadOnlyList<TestbedHttpRequest> Build(
        DtsxControlFlowExecutable task,
        SsisScriptSource script,
        SsisPreConversionAssessmentContext ctx);
}
