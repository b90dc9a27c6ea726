using System.Data.Common;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.DataMigrator.Core.DbExecutors;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;
using Snowflake.SnowConvert.Databases.Core.Operations;
using Snowflake.SnowConvert.Databases.Core.Queries;
using Snowflake.SnowConvert.Databases.Postgresql.Utils;

namespace Snowflake.SnowConvert.Databases.Postgresql.Operations;

/// <summary>
/// PostgreSQL-specific object definition operations implementation.
/// Provides specialized object definition operations for PostgreSQL databases.
/// </summary>
public class PostgresqlObjectDefinitionOperations : DefaultObjectDefinitionOperations
{
    /// <summary>
    /// Regex matching a <c>CREATE [OR REPLACE] PROCEDURE|FUNCTION</c> prefix.
    /// Used to locate the routine-name identifier following the keyword.
    /// </summary>
    private static readonly Regex CreateRoutinePattern = new(
        @"CREATE\s+(?:OR\s+REPLACE\s+)?(?:PROCEDURE|FUNCTION)",
        RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// Initializes a new instance of the <see cref="PostgresqlObjectDefinitionOperations"/> class.
    /// </summary>
    /// <param name="queryProvider">The query provider for Database-specific queries.</param>
    /// <param name="executorProvider">The executor provider for database connections.</param>
    /// <param name="logger">The logger instance for operation logging.</param>
    public PostgresqlObjectDefinitionOperations(
        IQueryProvider queryProvider,
        IExecutorProvider executorProvider,
        ILogger<PostgresqlObjectDefinitionOperations> logger)
        : base(queryProvider, executorProvider, logger)
    {
    }

    /// <inheritdoc/>
    public override bool SupportsObjectType(TopLevelObjectType objectType)
    {
        // Must match the definition queries that do not throw NotSupportedException.
        return objectType
        is TopLevelObjectType.Database
        or TopLevelObjectType.Schema
        or TopLevelObjectType.Table
        or TopLevelObjectType.View
        or TopLevelObjectType.MaterializedView
        or TopLevelObjectType.Procedure
        or TopLevelObjectType.Function;
    }

    /// <inheritdoc/>
    protected override Task<string> ExecuteObjectDefinitionQuery(ParameterizedQuery query, IDbExecutor executor)
    {
        // The table query returns one fragment per row, so results are concatenated instead of
        // being read as a single value.
        return this.ExecuteObjectDefinitionQueryFromMultiRowDdl(query, executor);
    }

    /// <inheritdoc/>
    public override string FormatDdlStatement(string ddlStatement, ObjectSelector objectSelector)
    {
        // Only routines are qualified, because pg_get_functiondef prints at most schema.name,
        // while the other queries already embed the database name.
        var adjusted = objectSelector.ObjectType is TopLevelObjectType.Procedure or TopLevelObjectType.Function
            ? this.QualifyRoutineName(ddlStatement, objectSelector)
            : ddlStatement;

        return PrependScTag(adjusted, objectSelector);
    }

    /// <summary>
    /// Prepends DB-qualification to the routine name inside <c>CREATE [OR REPLACE] PROCEDURE|FUNCTION</c>
    /// when the identifier currently has fewer than three parts (schema-only or bare).
    /// </summary>
    /// <remarks>
    /// Identifiers that already include <c>db.schema.name</c> are left untouched.
    /// Identifiers that resolve to two parts get the database prepended.
    /// </remarks>
    private string QualifyRoutineName(string ddlStatement, ObjectSelector objectSelector)
    {
        // Without a database name, qualifying would produce a leading empty part, so the text is
        // returned as it is.
        if (string.IsNullOrWhiteSpace(objectSelector.ParentDatabase))
        {
            Logger.LogDebug(
                "Skipping DB-qualification for {ObjectType} '{ObjectName}': ParentDatabase not provided",
                objectSelector.ObjectType,
                objectSelector.ObjectName);

            return ddlStatement;
        }

        var match = CreateRoutinePattern.Match(ddlStatement);
        if (!match.Success)
        {
            return ddlStatement;
        }

        // Skips the whitespace after the keyword so that identifier parsing starts on the name
        // itself.
        var afterKeyword = match.Index + match.Length;
        while (afterKeyword < ddlStatement.Length && char.IsWhiteSpace(ddlStatement[afterKeyword]))
        {
            afterKeyword++;
        }

        var parts = PostgresqlIdentifiers.GetIdentifierParts(ddlStatement.Substring(afterKeyword));
        if (parts.Count >= 3)
        {
            return ddlStatement;
        }

        // Assumes the parts are joined by single dots with no spaces; for example "public"."f" has
        // parts of lengths 8 and 3, giving 8+3+1=12 characters.
        var identLength = parts.Sum(part => part.Length) + (parts.Count - 1);
        var identEnd = afterKeyword + identLength;

        var qualified = $"{PostgresqlIdentifiers.NormalizeIdentifierPart(objectSelector.ParentDatabase)}.{string.Join(".", parts)}";

        // Replaces only the identifier span and keeps the argument list and body that follow.
        return ddlStatement[..afterKeyword] + qualified + ddlStatement[identEnd..];
    }

    private static string PrependScTag(string ddl, ObjectSelector selector)
    {
        var tagName = GetScTagName(selector.ObjectType);

        if (tagName is null)
            return ddl;

        // Schemas are tagged by bare name; other objects get schema.name with "public" as the
        // default schema, and callables also get their signature, so overloads remain distinct.
        var qualifiedName = selector.ObjectType == TopLevelObjectType.Schema
            ? selector.ObjectName
            : $"{selector.ParentSchema ?? "public"}.{selector.ObjectName}{(selector.ObjectType.IsCallable() ? selector.GetSignatureString() : string.Empty)}";
        return $"/* <{tagName}> {qualifiedName} </{tagName}> */\n{ddl}";
    }

    /// <summary>
    /// A null result means the object type gets no tag, which is the case for Database.
    /// </summary>
    private static string? GetScTagName(TopLevelObjectType objectType) => objectType switch
    {
        TopLevelObjectType.Schema => "sc-schema",
        TopLevelObjectType.Table => "sc-table",
        TopLevelObjectType.View => "sc-view",
        TopLevelObjectType.MaterializedView => "sc-materialized-view",
        TopLevelObjectType.Function => "sc-function",
        TopLevelObjectType.Procedure => "sc-procedure",
        _ => null,
    };
}
