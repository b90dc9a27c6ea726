using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Identifiers;

namespace Snowflake.SnowConvert.Databases.SqlServer.Queries
{
    public class SqlServerDeploymentQueries : IDeploymentQueries
    {
        /// <summary>
        /// Closing brackets are doubled so a name containing ] stays inside the bracketed
        /// identifier.
        /// </summary>
        public string GetUseDatabaseQuery(string databaseName) =>
            $"USE [{databaseName?.Replace("]", "]]")}]";

        /// <summary>
        /// SQL Server has no session-level schema switch.
        /// </summary>
        public string GetUseSchemaQuery(string schemaName) =>
            throw new NotSupportedException("SQL Server has no session-level USE SCHEMA statement.");

        public string GetDropIfExistsQuery(
            TopLevelObjectType objectType,
            string objectName,
            string? selectedDatabase,
            IReadOnlyList<string>? argTypes = null)
        {
            // The normalized name is prefixed with the selected database as `[db]..` (or `[db].` when
            // the name is schema-qualified), except for schemas.
            var normalizedObject = SqlServerIdentifiers.NormalizeQualifiedName(objectName);
            // The `[db]..` form leaves the schema part empty; an already schema-qualified name
            // takes `[db].` so that no extra part is added after the database.
            var dbSeparator = SqlServerIdentifiers.SplitParts(normalizedObject).Count > 1 ? "." : "..";
            var dbPrefix = string.IsNullOrEmpty(selectedDatabase) ? string.Empty : $"[{selectedDatabase.Replace("]", "]]")}]{dbSeparator}";

            // Schemas get no database prefix, because DROP SCHEMA accepts only a schema name.
            // Table types and alias types both map to DROP TYPE.
            return objectType switch
            {
                TopLevelObjectType.Table => $"DROP TABLE IF EXISTS {dbPrefix}{normalizedObject}",
                TopLevelObjectType.View => $"DROP VIEW IF EXISTS {dbPrefix}{normalizedObject}",
                TopLevelObjectType.Procedure => $"DROP PROCEDURE IF EXISTS {dbPrefix}{normalizedObject}",
                TopLevelObjectType.Function => $"DROP FUNCTION IF EXISTS {dbPrefix}{normalizedObject}",
                TopLevelObjectType.Schema => $"DROP SCHEMA IF EXISTS {normalizedObject}",
                TopLevelObjectType.Sequence => $"DROP SEQUENCE IF EXISTS {dbPrefix}{normalizedObject}",
                TopLevelObjectType.TableType => $"DROP TYPE IF EXISTS {dbPrefix}{normalizedObject}",
                TopLevelObjectType.AliasType => $"DROP TYPE IF EXISTS {dbPrefix}{normalizedObject}",
                TopLevelObjectType.Trigger => $"DROP TRIGGER IF EXISTS {dbPrefix}{normalizedObject}",
                TopLevelObjectType.Synonym => $"DROP SYNONYM IF EXISTS {dbPrefix}{normalizedObject}",
                _ => throw new NotSupportedException($"DROP IF EXISTS is not supported for object type '{objectType}' on SQL Server.")
            };
        }
    }
}
