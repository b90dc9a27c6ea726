using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Zenletia.Common.AST;

namespace Miberia.Snow.Assessment.Teradata
{
    /// <summary>
    /// This combines the transform, search, EWI, base assessment, context item and code unit
    /// tracker contracts, so an implementation has to satisfy all of them together.
    /// </summary>
    public interface IAssessmentContext
        : ISqlTransformContext, ISearchState, IEwiProcessorContext, Miberia.Assessment.AssessmentMode.Interfaces.IAssessmentContext, IContextItem, ISqlCodeUnitTrackerContext
    {
        /// <summary>
        /// Node that represents the top level query object (view, temp table, etc) so
        /// objectDetails messages related to it can be added as subitems.
        /// </summary>
        ElementReportItem CurrentTopObjectDetailsItem { get; set; }
        /// <summary>
        /// This is init only, so whether the context is embedded in a procedural block is fixed
        /// when the context is created.
        /// </summary>
        bool IsEmbeddedInProceduralBlock { get; init; }
        string ParentFileName { get; set; }
        string CurrentFileType { get; }
        FileExtensions CurrentFileLanguage { get; set; }
        bool IsScript { get; set; }

        /// <summary>
        /// Returns the current chain of parent compounds.
        /// </summary>
        ArrayList<Compound>.Array GetParents();
    }

    public interface IReplaceAssessmentContext : IAssessmentContext
    {
        /// <summary>
        /// The node as it stood before replacement, kept so that a report can still refer to the
        /// source form.
        /// </summary>
        IAst OriginalNode { get; }
        int NestedQueryCount { get; }
    }
}
