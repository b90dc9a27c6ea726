/*
 * Maps AST node type names to the assessment's top-level categories for Hive. Object names cover
 * the create statements plus HvAnalyzeTable. In the query names, SqlInsertStatement and
 * HvInsertFromClause both count as Insert, and SqlSetOperation counts as Select alongside
 * SqlSelect. The explicit supported and unsupported node sets are empty, and HvsUnit is the only
 * root type.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;

using static Miberia.Snow.Assessment.TopLevelType;


namespace Miberia.Snow.HvToSnow
{
    [Export("Hive", typeof(IObjectDefinition))]
    public class HvObjectDefinition : ObjectDefinition
    {
        public override string SourceLanguage => "Hive";

        /// <summary>
        /// Keys are exact type-name strings with no case folding, so a name spelled differently
        /// from its node class is not matched.
        /// </summary>
        public override Dictionary<string, TopLevelType> TopLevelObjectTypeNames { get; } = new Dictionary<string, TopLevelType>
        {
            {"SqlCreateTable", Table},
            {"SqlCreateExternalTable", TopLevelType.ExternalTable},
            {"SqlCreateView", View},
            {"SqlCreateMaterializedView", MaterializedView},
            {"SqlCreateProcedure", Procedure},
            {"SqlCreateFunction", Function},
            {"HvAnalyzeTable", TopLevelType.AnalyzeTable},
        };

        public override Dictionary<string, TopLevelType> TopLevelQueryTypeNames { get; } = new Dictionary<string, TopLevelType>
        {
            { "SqlInsertStatement", Insert },
            { "HvInsertFromClause", Insert },
            { "SqlDeleteStatement", Delete },
            { "SqlUpdateStatement", Update },
            { "SqlSelect", Select },
            { "SqlSetOperation", Select },
            { "SqlWithCte", WithCte },
        };

        public override HashSet<string> SupportedTopLevelCodeUnitNodes { get; } = new HashSet<string>
        {
        };

        public override HashSet<string> UnsupportedTopLevelCodeUnitNodes { get; } = new HashSet<string>
        {
        };

        /// <summary>
        /// The property is expression-bodied, so each read builds a new set, and changes made to a
        /// returned set are not kept.
        /// </summary>
        public override HashSet<string> RootType => new HashSet<string>
        {
            "HvsUnit"
        };
    }
}
