/*
 * Declares the metadata-listing contract for a database source. It has one asynchronous method per
 * object kind, each yielding ObjectMetadataDto records, with optional filter lists that default to
 * null. It extends IOperationsContext and exposes SupportedObjectTypes as a read-only set of
 * TopLevelObjectType values. Most members must be implemented, but the three external-object
 * members have default bodies that throw.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Databases.Abstractions.Models;

namespace Snowflake.SnowConvert.Databases.Abstractions.Operations;

public interface IMetadataOperations : IOperationsContext
{
    IReadOnlySet<TopLevelObjectType> SupportedObjectTypes { get; }

    Task<IEnumerable<ObjectMetadataDto>> GetDatabasesAsync(List<string> databaseFilters = null);

    /// <summary>
    /// Unlike GetDatabasesAsync, this takes a single criteria string instead of a list of names,
    /// and its interpretation is left to the implementing type.
    /// </summary>
    Task<IEnumerable<ObjectMetadataDto>> GetDatabasesWithFilterAsync(string databaseFilterCriteria);

    Task<IEnumerable<ObjectMetadataDto>> GetSchemasAsync(List<string> databaseFilters = null);

    Task<IEnumerable<ObjectMetadataDto>> GetTablesAsync(List<string> schemaFilters = null);

    Task<IEnumerable<ObjectMetadataDto>> GetViewsAsync(List<string> schemaFilters = null);

    Task<IEnumerable<ObjectMetadataDto>> GetMaterializedViewsAsync(List<string> schemaFilters = null);

    Task<IEnumerable<ObjectMetadataDto>> GetProceduresAsync(List<string> schemaFilters = null);

    Task<IEnumerable<ObjectMetadataDto>> GetFunctionsAsync(List<string> schemaFilters = null);

    /// <summary>
    /// This is the only member taking both schema and database filter lists, and either or both may
    /// be omitted as null.
    /// </summary>
    Task<IEnumerable<ObjectMetadataDto>> GetStagesAsync(List<string> schemaFilters = null, List<string> databaseFilters = null);

    Task<IEnumerable<ObjectMetadataDto>> GetSequencesAsync(List<string> schemaFilters = null);

    Task<IEnumerable<ObjectMetadataDto>> GetTableTypesAsync(List<string> schemaFilters = null);

    Task<IEnumerable<ObjectMetadataDto>> GetAliasTypesAsync(List<string> schemaFilters = null);

    Task<IEnumerable<ObjectMetadataDto>> GetTriggersAsync(List<string> schemaFilters = null);

    Task<IEnumerable<ObjectMetadataDto>> GetMacrosAsync(List<string> schemaFilters = null);

    Task<IEnumerable<ObjectMetadataDto>> GetPackagesAsync(List<string> schemaFilters = null);

    Task<IEnumerable<ObjectMetadataDto>> GetSynonymsAsync(List<string> schemaFilters = null);

    Task<IEnumerable<ObjectMetadataDto>> GetUserTypesAsync(List<string> schemaFilters = null);

    Task<IEnumerable<ObjectMetadataDto>> GetJoinIndexesAsync(List<string> schemaFilters = null);

    /// <summary>
    /// This default interface body throws NotSupportedException unless an implementing type
    /// overrides it. Because the body is not async, the exception is raised when the method is
    /// invoked, not stored in a returned Task.
    /// </summary>
    public Task<IEnumerable<ObjectMetadataDto>> GetExternalTablesAsync(List<string> schemaFilters = null) =>
        throw new NotSupportedException("External table metadata extraction not supported for this database");

    /// <summary>
    /// This has the same throwing default as GetExternalTablesAsync, so a source must override it
    /// to support external data sources.
    /// </summary>
    public Task<IEnumerable<ObjectMetadataDto>> GetExternalDataSourcesAsync(List<string> schemaFilters = null) =>
        throw new NotSupportedException("External data source metadata extraction not supported for this database");

    /// <summary>
    /// This has the same throwing default as the other external-object members, so it is thrown at
    /// call time when not overridden.
    /// </summary>
    public Task<IEnumerable<ObjectMetadataDto>> GetFileFormatsAsync(List<string> schemaFilters = null) =>
        throw new NotSupportedException("File format metadata extraction not supported for this database");
}
