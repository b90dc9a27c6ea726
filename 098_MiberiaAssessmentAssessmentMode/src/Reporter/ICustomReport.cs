/*
 * Contract for an extra report that writes itself to a given path from the code model reader and
 * the assessment model.
 */
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Contracts.AssessmentModel;

namespace Miberia.Assessment.AssessmentMode.Reporter;

public interface ICustomReport : IReport
{
    bool GenerateReport(ICodeModelReader codeModelReader, IAssessmentModeModel assessmentModeModel, ILogger logger, string reportPath);

    /// <summary>
    /// Implementations that don't override this get int.MaxValue.
    /// </summary>
    int WriteOrder => int.MaxValue;
}
