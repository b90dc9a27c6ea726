using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Exported under the contract name "PostgreSQL" so the assessment host can pick this
    /// definition by source language; the name must match SourceLanguage.
    /// </summary>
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

        public override HashSet<string> RootType {
            get
            {
                // A new set is built on every read, so callers can change the result without
                // affecting later reads.
                return new HashSet<string> { "PgsUnit" };
            }
        }

        /// <summary>
        /// Maps parsed node type names to report categories for permission statements; keys must
        /// match the parser's type names exactly.
        /// </summary>
        public override Dictionary<string, TopLevelType> TopLevelDataControlTypeNames {
            get; } = new Dictionary<string, TopLevelType> {
            { "SqlRevokeStatement", TopLevelType.SqlRevokeStatement }
            ,{ "SqlGrantStatement", TopLevelType.SqlGrantStatement }                            
            };
        /// <summary>
        /// Several PostgreSQL-specific nodes share a category with their generic counterpart, so
        /// both are counted together, e.g. PgCreateFunction and SqlCreateFunction both as
        /// SqlCreateFunction.
        /// </summary>
        public override Dictionary<string, TopLevelType> TopLevelObjectTypeNames {
            get; 
        } = new Dictionary<string, TopLevelType> {
            { "PgAlterTableStatement", TopLevelType.PgAlterTableStatement }
            ,{ "PgCreateAggregateStatement", TopLevelType.PgCreateAggregateStatement }
            ,{ "PgCreateDatabase", TopLevelType.SqlCreateDatabase }
            ,{ "PgCreateFunction", TopLevelType.SqlCreateFunction }
            ,{ "PgCreateIndex", TopLevelType.SqlCreateIndex }
            ,{ "PgCreateProcedure", TopLevelType.SqlCreateProcedure }
            ,{ "PgRefreshMaterializedView", TopLevelType.SqlCreateMaterializedView }
            ,{ "SqlAlterRoutineStatement", TopLevelType.SqlAlterRoutineStatement }
            ,{ "SqlCreateDatabase", TopLevelType.SqlCreateDatabase }
            ,{ "SqlCreateExternalTable", TopLevelType.SqlCreateExternalTable }
            ,{ "SqlCreateFunction", TopLevelType.SqlCreateFunction }
            ,{ "SqlCreateIndex", TopLevelType.SqlCreateIndex }
            ,{ "SqlCreateMaterializedView", TopLevelType.SqlCreateMaterializedView }
            ,{ "SqlCreateProcedure", TopLevelType.SqlCreateProcedure }
            ,{ "SqlCreateTable", TopLevelType.SqlCreateTable }
            ,{ "SqlCreateType", TopLevelType.SqlCreateType }
            ,{ "SqlCreateView", TopLevelType.SqlCreateView }
            ,{ "SqlSequenceGeneratorDefinition", TopLevelType.SqlSequenceGeneratorDefinition }
            };

        /// <summary>
        /// Set operations are reported as SqlSelect, and PgDelete joins SqlDeleteStatement, so the
        /// query totals merge them.
        /// </summary>
        public override Dictionary<string, TopLevelType> TopLevelQueryTypeNames {
            get; } = new Dictionary<string, TopLevelType> {
                { "SqlInsertStatement", TopLevelType.SqlInsertStatement }
                ,{ "PgDelete", TopLevelType.SqlDeleteStatement }
                ,{ "SqlDeleteStatement", TopLevelType.SqlDeleteStatement }
                ,{ "SqlUpdateStatement", TopLevelType.SqlUpdateStatement }         
                ,{ "SqlSelect", TopLevelType.SqlSelect }
                ,{ "SqlSetOperation", TopLevelType.SqlSelect }       
                ,{ "SqlWithCte", TopLevelType.SqlWithCte }       
            };

        /// <summary>
        /// Top-level nodes in this set are accepted as code units without being counted as objects
        /// or queries.
        /// </summary>
        public override HashSet<string> SupportedTopLevelCodeUnitNodes
        {
            get;
        } = new HashSet<string> { 
            "PgsCommandOption" 
        };

        /// <summary>
        /// Empty, so no top-level node kind is singled out as unsupported here.
        /// </summary>
        public override HashSet<string> UnsupportedTopLevelCodeUnitNodes
        {
            get;
        } = new HashSet<string>() {
        };
    }
}
