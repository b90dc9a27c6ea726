using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Miberia.Snow.Assessment
{
    /// <summary>
    /// Set of definitions used by the assessment mode
    /// that allow to differentiate some top level objects
    /// </summary>
    [Export("Transact", typeof(IObjectDefinition))]
    public class TSqlObjectDefinition : ObjectDefinition
    {
        /// <summary>
        /// Source language
        /// </summary>
        public override string SourceLanguage
        {
            // Must match the "Transact" export name so the assessment picks this definition for
            // that language.
            get { return "Transact"; }
        }

        /// <summary>
        /// Customized Top level object types for better Granularity
        /// </summary>
        public override IEnumerable<CustomTopLevelObject> CustomizedTopLevelObjects
        {
            // Each yield builds a new object, so every enumeration returns fresh instances.
            get
            {
                // All three refine the Tables category and are reported by occurrence rate.
                yield return new CustomTopLevelObject(TopLevelType.Table, "GlobalTemporaryTables", "OccurrenceRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TemporaryTables", "OccurrenceRate");
                yield return new CustomTopLevelObject(TopLevelType.Table, "TablesWithCaseInsensitiveCollationColumns", "OccurrenceRate");
            }
        }

        /// <summary>
        /// Root node type name
        /// </summary>
        public override HashSet<string> RootType
        {
            // Returns a new set on every access, so changes to the result are not kept.
            get { return new HashSet<string> { "TSqlsUnit" }; }
        }

        /// <summary>
        /// GO batch separators are hidden from the detailed conversion entries; comparison is
        /// ordinal and case-sensitive, and a null NodeType would throw.
        /// </summary>
        public override bool ShouldShowConversionEntry(IDetailedConversionEntry entry)
        {
            // Only the exact node type TSqlsGo is hidden; all other entries are shown.
            return !entry.NodeType.Equals("TSqlsGo");
        }

        /// <summary>
        /// Node type names that define top level objects
        /// </summary>
        public override Dictionary<string, TopLevelType> TopLevelObjectTypeNames { get; } = new Dictionary<string, TopLevelType>
        {
            { "SqlCreateFunction", TopLevelType.Function },
            { "SqlCreateMaterializedView", TopLevelType.MaterializedView },
            { "SqlCreateProcedure", TopLevelType.Procedure },
            { "SqlCreateSchema", TopLevelType.Schema },
            { "SqlCreateTable", TopLevelType.Table },
            { "SqlCreateTrigger", TopLevelType.Trigger },
            { "SqlCreateType", TopLevelType.Type },
            { "SqlCreateView", TopLevelType.View },
            { "TSqlCreateIndex", TopLevelType.Index }
        };

        /// <summary>
        /// Node type names that define top level queries
        /// </summary>
        public override Dictionary<string, TopLevelType> TopLevelQueryTypeNames { get; } = new Dictionary<string, TopLevelType>
        {
            { "SqlDeleteStatement", TopLevelType.Delete },
            { "TSqlDelete", TopLevelType.Delete },
            { "SqlInsertStatement", TopLevelType.Insert },
            { "SqlUpdateStatement", TopLevelType.Update },
            { "TSqlUpdateStatement", TopLevelType.Update },
            { "SqlSelect", TopLevelType.Select },
            { "TSqlMergeStatement", TopLevelType.Merge },
            { "SqlWithCte", TopLevelType.WithCte },
            { "SqlSetOperation", TopLevelType.Select }
        };

        /// <summary>
        /// Node type names of supported top level code units
        /// </summary>
        public override HashSet<string> SupportedTopLevelCodeUnitNodes { get; } = new HashSet<string>
        {
            "SqlCreateTrigger", "SqlGrantStatement", "TSqlsBatch", "TSqlPrint"
        };

        /// <summary>
        /// Node type names of unsupported top level code units
        /// </summary>
        public override HashSet<string> UnsupportedTopLevelCodeUnitNodes { get; } = new HashSet<string>();
    }
}
