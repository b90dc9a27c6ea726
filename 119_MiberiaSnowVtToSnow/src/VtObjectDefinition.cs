/*
 * Vertica object definition, exported as "Vertica" and imported by the setup and the validator. It
 * tells assessment which node type names are the root, which are top-level objects and which are
 * top-level queries. Every key is the simple class name of an AST node.
 */
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;

namespace Miberia.Snow.VtToSnow
{
    [Export("Vertica", typeof(IObjectDefinition))]
    public class VtObjectDefinition : ObjectDefinition
    {
        public override string SourceLanguage => "Vertica";

        /// <summary>
        /// Expression-bodied, so each read returns a new set holding only VtsUnit, while the
        /// dictionaries below are created once.
        /// </summary>
        public override HashSet<string> RootType => new HashSet<string>()
        {
            "VtsUnit"
        };

        public override Dictionary<string, TopLevelType> TopLevelObjectTypeNames { get; } = new Dictionary<string, TopLevelType>()
            {
                { "SqlCreateTable", TopLevelType.Table },
                { "SqlCreateExternalTable", TopLevelType.ExternalTable },
                { "SqlCreateView", TopLevelType.View },
                { "SqlCreateProcedure", TopLevelType.Procedure },
                { "SqlCreateFunction", TopLevelType.Function },
            };

        /// <summary>
        /// SqlSetOperation shares TopLevelType.Select with SqlSelect, so set operations are
        /// reported as selects.
        /// </summary>
        public override Dictionary<string, TopLevelType> TopLevelQueryTypeNames { get; } = new Dictionary<string, TopLevelType>()
        {
            { "SqlInsertStatement", TopLevelType.Insert },
            { "SqlDeleteStatement", TopLevelType.Delete },
            { "SqlUpdateStatement", TopLevelType.Update },
            { "SqlSelect", TopLevelType.Select },
            { "SqlSetOperation", TopLevelType.Select },
        };
        /// <summary>
        /// Both sets below are empty, so no node name is listed here as either supported or
        /// unsupported.
        /// </summary>
        public override HashSet<string> SupportedTopLevelCodeUnitNodes { get; } = new HashSet<string>()
        {

        };
        public override HashSet<string> UnsupportedTopLevelCodeUnitNodes { get; } = new HashSet<string>()
        {

        };
    }
}
