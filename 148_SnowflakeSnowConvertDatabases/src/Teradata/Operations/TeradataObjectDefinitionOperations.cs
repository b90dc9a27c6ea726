/*
 * Reads Teradata object definitions through DefaultObjectDefinitionOperations, changing two
 * things. It limits the supported object types to a fixed set that includes the Teradata-specific
 * Macro and JoinIndex. It also sends every definition query through the base class's multi-row DDL
 * helper.
 */
using System.Threading.Tasks;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Operations;
using Snowflake.SnowConvert.Databases.Core.Queries;
using Snowflake.SnowConvert.Databases.Teradata.Queries;

namespace Snowflake.SnowConvert.Databases.Teradata.Operations
{
    public class TeradataObjectDefinitionOperations : DefaultObjectDefinitionOperations
    {
        public TeradataObjectDefinitionOperations(
            IQueryProvider queryProvider,
            IExecutorProvider executorProvider,
            Microsoft.Extensions.Logging.ILogger<TeradataObjectDefinitionOperations> logger)
            : base(queryProvider, executorProvider, logger)
        {
        }

        /// <summary>
        /// Only the eight listed types return true; any other TopLevelObjectType returns false.
        /// </summary>
        public override bool SupportsObjectType(TopLevelObjectType objectType) =>
            objectType is TopLevelObjectType.Database
                or TopLevelObjectType.Schema
                or TopLevelObjectType.Table
                or TopLevelObjectType.View
                or TopLevelObjectType.Function
                or TopLevelObjectType.Procedure
                or TopLevelObjectType.Macro
                or TopLevelObjectType.JoinIndex;

        /// <summary>
        /// Passes the query and executor unchanged to ExecuteObjectDefinitionQueryFromMultiRowDdl
        /// and returns its result, which may be null.
        /// </summary>
        protected override async Task<string?> ExecuteObjectDefinitionQuery(ParameterizedQuery query, IDbExecutor executor)
        {
            return await ExecuteObjectDefinitionQueryFromMultiRowDdl(query, executor);
        }
    }
}
