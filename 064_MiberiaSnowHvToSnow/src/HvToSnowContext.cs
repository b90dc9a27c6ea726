using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Zenletia.Common.AST;
using System.Collections.Generic;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using System;
using Miberia.Hv.SymbolTable;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.HvToSnow
{
    /// <summary>
    /// Per-conversion mutable state for Hive; the collections start empty rather than null, so
    /// callers can add entries straight away.
    /// </summary>
    public class HvToSnowContext : ToSnowContext
    {
        /// <summary>
        /// Hiverepo location path. It should remain always mapped to the resources, used for script execution,
        /// so we can import the ddl for the script automatically.
        /// </summary>
        public String LocationPath = String.Empty;

        /// <summary>
        /// CTE names seen so far, used to tell CTE references apart from table names.
        /// </summary>
        public HashSet<string> CtesNames
        {
            get;
            set;
        } = new HashSet<string>();

        /// <summary>
        /// List of partitioned columns in Hive table. It should be merged with the columns list to generate the clustering key in Snowflake.
        /// </summary>
        public List<SqlColumnDefinition> PartitionedColumns = new List<SqlColumnDefinition>();

        /// <summary>
        /// Hive mappings are fixed for the lifetime of the context.
        /// </summary>
        public override ILanguageMappings Mappings { get; } = new HvMappings();

        public HvToSnowContext(IEwiProcessor ewiProcessor, ILocationService locationService, ExceptionHandler exceptionHandler) : base(exceptionHandler, ewiProcessor, locationService)
        {

            // Each context starts with fresh assessment state, so counts are not carried over
            // between conversions.
            this.AssessmentState = new AssessmentState();
        }

        /// <summary>
        /// Track the name of the Schema
        /// This is in case a TAG is used to specify a
        /// Custom Schema name use the name that the
        /// tag provides.
        /// </summary>
        /// <value>
        /// null, if not specified.
        /// </value>
        public String CustomSchemaNameFromTag
        {
            get;
            set;
        }

        /// <summary>
        /// Flags whether a script is being converted
        /// </summary>
        /// <value>
        /// True when script is being converted.
        /// </value>
        public bool IsScript { get; set; }
        
        /// <summary>
        /// Type resolution goes through the shared Hive type solver by default; it can be replaced
        /// per context.
        /// </summary>
        public override AnsiTypeSolver TypeSolver { get; set; } = HvTypeSolver.Instance;
    }
}
