using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Interface to provide the Snow EWI Replacer's specific context information.
/// </summary>
public interface IReplacerEwiProcessorContext : IEwiProcessorContext, IAssessmentContext, IContextItem, ISqlCodeUnitTrackerContext
{
    /// <summary>
    /// Returns the node as it was before replacement, so issues can point at the source code.
    /// </summary>
    IAst GetOriginalNode();
}
