/*
 * A dynamic calculator tied to one top-level category. It builds code-unit information from an
 * identity, an AST node and a report context.
 */
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment.AssessmentMode.Model.DynamicTableModels;

namespace Miberia.Snow.Assessment;

public interface IAssessmentTopLevelCalculator : IAssessmentDynamicCalculator, IAssessmentComponent
{
    TopLevelCategory Category { get; }
    CodeUnitInformation CreateCodeUnitInformation<T>(CodeUnitIdentity codeUnitIdentity, ICompound node, T ctx) where T : class, ISnowReportContext;
}
