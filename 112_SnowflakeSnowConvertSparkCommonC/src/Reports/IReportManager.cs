/*
 * Declares the report entry point, which takes a code-model reader, the assessment-mode model, a
 * logger and a report path, and returns a bool.
 */
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Contracts.AssessmentModel;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Reports;

public interface IReportManager
{
    bool GenerateReports(
        ICodeModelReader codeModelReader,
        IAssessmentModeModel assessmentModeModel,
        ILogger logger,
        string reportPath
    );
}
