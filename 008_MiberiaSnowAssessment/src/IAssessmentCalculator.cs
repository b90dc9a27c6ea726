using Miberia.Assessment.AssessmentMode.Interfaces;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment
{
    /// <summary>
    /// Defines a calculator component for the Assessment Mode.
    /// </summary>
    /// <inheritdoc cref="IAssessmentComponent"/>
    public interface IAssessmentCalculator : IAssessmentComponent
    {
        /// <summary>
        /// Gets the index used to sort this calculator with respect to others.
        /// </summary>
        /// <remarks>
        /// This property helps to determine the order in which the fields will be appended to the summary field collection.
        /// </remarks>
        int Index { get; }
        /// <summary>
        /// Execute the calculator on top of the <paramref name="summary"/> model and return new item collections matching the calculator requirements.
        /// </summary>
        /// <param name="summary">The summary model where the calculator should operator.</param>
        /// <returns>Returns the new items to be appended or updated on the summary.</returns>

        IEnumerable<IAssessmentField> Calculate(IAssessmentSummary summary);
    }
}
