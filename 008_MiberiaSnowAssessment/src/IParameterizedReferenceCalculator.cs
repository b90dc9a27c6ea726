/*
 * An assessment component that accumulates ParameterizedReferenceItem entries and exposes them as
 * a read-only collection.
 */
using Miberia.Common.AssessmentModel;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment
{
    public interface IParameterizedReferenceCalculator : IAssessmentComponent
    {
        IReadOnlyCollection<ParameterizedReferenceItem> Items { get; }
        void Add(ParameterizedReferenceItem item);
    }
}
