using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Provides service to add data after the normal assessment process terminates.
/// </summary>
public interface IDataRecipient
{
    /// <summary>
    /// Runs after the normal assessment finishes, with the final model and summary.
    /// </summary>
    void SendInformation(IAssessmentModeModel model, IAssessmentSummary summary);
}
