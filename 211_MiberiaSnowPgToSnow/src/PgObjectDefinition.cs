/*
 * Registers, under the PostgreSQL export name, the tables an assessment uses to classify parsed
 * PostgreSQL code: the root node type, and maps from AST node type names to the top-level category
 * each node counts as. Several source node names share a category. For example, both
 * PgCreateFunction and SqlCreateFunction map to Function, and PgDelete and SqlDeleteStatement both
 * map to Delete, so Pg-specific and ANSI parse nodes land in one bucket.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.PgToSnow
{
    [Export("PostgreSQL", typeof(IObjectDefinition))]
    public class PgObjectDefinition : ObjectDefinition
    {
        public override string SourceLanguage
        {
            get
            {
                return "PostgreSQL";
            }
        }

        /// <summary>
        /// A new set is built on each read, so a caller can change the returned set without
        /// affecting later reads.
        /// </summary>
        public override HashSet<string> RootType {
            get
            {
                return new HashSet<string> { "PgsUnit" };
            }
        }

        public override Dictionary<string, TopLevelType> TopLevelDataControlTypeNames {
            get; } = new Dictionary<string, TopLevelType> {
            { "SqlRevokeStatement", TopLevelType.Revoke }
            ,{ "SqlGrantStatement", TopLevelType.Grant }                            
            };
        /// <summary>
        /// Unlike RootType, these dictionaries are created once per instance, and the same object
        /// is returned on every read.
        /// </summary>
        public override Dictionary<string, TopLevelType> TopLevelObjectTypeNames {
            get; 
        } = new Dictionary<string, TopLevelType> {
            { "PgAlterTableStatement", TopLevelType.AlterTable }
            ,{ "PgCreateAggregateStatement", TopLevelType.Aggregate }
            ,{ "PgCreateDatabase", TopLevelType.Database }
            ,{ "PgCreateFunction", TopLevelType.Function }
            ,{ "PgCreateIndex", TopLevelType.Index }
            ,{ "PgCreateProcedure", TopLevelType.Procedure }
            ,{ "PgRefreshMaterializedView", TopLevelType.MaterializedView }
            ,{ "SqlAlterRoutineStatement", TopLevelType.AlterRoutine }
            ,{ "SqlCreateDatabase", TopLevelType.Database }
            ,{ "SqlCreateExternalTable", TopLevelType.ExternalTable }
            ,{ "SqlCreateFunction", TopLevelType.Function }
            ,{ "SqlCreateIndex", TopLevelType.Index }
            ,{ "SqlCreateMaterializedView", TopLevelType.MaterializedView }
            ,{ "SqlCreateProcedure", TopLevelType.Procedure }
            ,{ "SqlCreateTable", TopLevelType.Table }
            ,{ "SqlCreateType", TopLevelType.Type }
            ,{ "SqlCreateView", TopLevelType.View }
            ,{ "SqlSequenceGeneratorDefinition", TopLevelType.Sequence }
            };

        public override Dictionary<string, TopLevelType> TopLevelQueryTypeNames {
            get; } = new Dictionary<string, TopLevelType> {
                { "SqlInsertStatement", TopLevelType.Insert }
                ,{ "PgDelete", TopLevelType.Delete }
                ,{ "SqlDeleteStatement", TopLevelType.Delete }
                ,{ "SqlUpdateStatement", TopLevelType.Update }         
                ,{ "SqlSelect", TopLevelType.Select }
                ,{ "SqlSetOperation", TopLevelType.Select }       
                ,{ "SqlWithCte", TopLevelType.WithCte }       
            };

        /// <summary>
        /// PgsCommandOption is the only node type listed as supported.
        /// </summary>
        public override HashSet<string> SupportedTopLevelCodeUnitNodes
        {
            get;
        } = new HashSet<string> { 
            "PgsCommandOption" 
        };

        /// <summary>
        /// Empty, so this definition flags no top-level node type as unsupported.
        /// </summary>
        public override HashSet<string> UnsupportedTopLevelCodeUnitNodes
        {
            get;
        } = new HashSet<string>() {
        };
    }
}
