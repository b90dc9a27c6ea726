/*
 * Declares the data-migration operations type with no members of its own, so everything it offers
 * comes from OperationsContext or the interface.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;

namespace Snowflake.SnowConvert.Databases.Core.Operations;

public class DefaultDataMigrationOperations : OperationsContext, IDataMigrationOperations;
