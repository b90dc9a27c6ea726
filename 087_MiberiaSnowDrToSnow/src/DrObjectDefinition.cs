/*
 * Tells the assessment which Druid AST type names are top-level objects or queries, how each one
 * is reported, and that CalsUnit is the root type. Keys are compared as type names, so
 * SqlSetOperation and the four native Druid query types are all reported as Select, just like
 * SqlSelect.
 */
using Miberia.Snow.Assessment;
using System.ComponentModel.Composition;

namespace Miberia.Snow.DrToSnow
{
    [Export("Druid", typeof(IObjectDefinition))]
    public class DrObjectDefinition : ObjectDefinition
    {
        /// <summary>
        /// Represents the top level object types and how they are reported.
        /// </summary>
        public override Dictionary<string, TopLevelType> TopLevelObjectTypeNames { get;  } = new Dictionary<string, TopLevelType>
        {
            { "SqlCreateTable", TopLevelType.Table },
            { "SqlCreateExternalTable", TopLevelType.ExternalTable },
            { "SqlCreateView", TopLevelType.View }
        };

        /// <summary>
        /// Represents the top level query types and how they are reported.
        /// </summary>
        public override Dictionary<string, TopLevelType> TopLevelQueryTypeNames { get;  } = new Dictionary<string, TopLevelType>
        {
            { "SqlInsertStatement", TopLevelType.Insert},
            { "SqlSelect", TopLevelType.Select },
            { "SqlSetOperation", TopLevelType.Select },
            { "DrNativeAggregationQuery", TopLevelType.Select },
            { "DrNativeScanQuery", TopLevelType.Select },
            { "DrNativeSearchQuery", TopLevelType.Select },
            { "DrNativeUnsupportedQuery", TopLevelType.Select },
        };

        /// <summary>
        /// Both code-unit sets are empty, so this definition adds no node names as either supported
        /// or unsupported top-level code units.
        /// </summary>
        public override HashSet<string> SupportedTopLevelCodeUnitNodes { get; } = new HashSet<string>
        {
        };

        public override HashSet<string> UnsupportedTopLevelCodeUnitNodes { get;  } = new HashSet<string>
        {
        };

        /// <summary>
        /// The root is the CalsUnit script node, the same type that DrsUnitReplacer handles.
        /// </summary>
        public override HashSet<string> RootType { get; } = new() { "CalsUnit" };

        public override string SourceLanguage => "Druid";
    }
}
