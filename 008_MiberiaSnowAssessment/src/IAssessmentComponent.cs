using Miberia.Snow.Assessment.Interfaces;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Defines a Assessment Mode component that can be cleared to reset its state for reuse.
/// </summary>
public interface IAssessmentComponent
{
    /// <summary>
    /// Restores the component internal state to its initial state.
    /// </summary>
    void Clear();
}
