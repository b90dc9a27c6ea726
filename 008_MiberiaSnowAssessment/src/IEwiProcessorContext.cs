using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode.Interfaces;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Processor context definition to suit demands of a dependecy collection for Embedded categories.
/// </summary>
public interface IEwiProcessorContext : IAssessmentContext, IContextItem, ISqlCodeUnitTrackerContext
{
    /// <summary>
    /// Marked embedded only when the current object is embedded and the embedded category is
    /// enabled.
    /// </summary>
    bool ShouldMarkWithEmbeddedStatus { get => AssessmentState.IsEmbeddedObject && EnableEmbeddedCategory; }
    int EmbeddedCodeStartLine { get; }
    bool EnableEmbeddedCategory { get; }
    IEwiProcessor EwiManager { get; }

    Dictionary<long, ISqlCodeUnitInformationBuilder> TopLevelsInformation { get; }

    IDecorable ItemInstance { get; }
}
