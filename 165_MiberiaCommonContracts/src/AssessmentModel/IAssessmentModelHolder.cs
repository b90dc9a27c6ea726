/*
 * Exposes a reader over an assessment model together with that model's path.
 */
namespace Miberia.Common.Contracts.AssessmentModel
{
    public interface IAssessmentModelHolder
    {
        IAssessmentModelReader AssessmentModelReader { get; }
        string AssessmentModelPath { get; }
    }
}
