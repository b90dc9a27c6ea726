/*
 * Declares builders of definition queries, one per object kind. Each takes an ObjectSelector and
 * returns the ParameterizedQuery sequence to run, so one kind may need several queries or none.
 * Sixteen members are abstract. The three external-object members default to an empty array, so
 * they yield nothing where IMetadataOperations throws.
 */
using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Core.Queries;

namespace Snowflake.SnowConvert.Databases.Abstractions.Queries;

public interface IObjectDefinitionQueries
{
    IEnumerable<ParameterizedQuery> GetDatabaseDefinitionQuery(ObjectSelector objectSelector);
    IEnumerable<ParameterizedQuery> GetSchemaDefinitionQuery(ObjectSelector objectSelector);
    IEnumerable<ParameterizedQuery> GetTableDefinitionQuery(ObjectSelector objectSelector);
    IEnumerable<ParameterizedQuery> GetViewDefinitionQuery(ObjectSelector objectSelector);
    IEnumerable<ParameterizedQuery> GetMaterializedViewDefinitionQueries(ObjectSelector objectSelector);
    IEnumerable<ParameterizedQuery> GetProcedureDefinitionQuery(ObjectSelector objectSelector);
    IEnumerable<ParameterizedQuery> GetFunctionDefinitionQuery(ObjectSelector objectSelector);
    IEnumerable<ParameterizedQuery> GetSequenceDefinitionQuery(ObjectSelector objectSelector);
    IEnumerable<ParameterizedQuery> GetTableTypeDefinitionQuery(ObjectSelector objectSelector);
    IEnumerable<ParameterizedQuery> GetAliasTypeDefinitionQuery(ObjectSelector objectSelector);
    IEnumerable<ParameterizedQuery> GetTriggerDefinitionQuery(ObjectSelector objectSelector);
    IEnumerable<ParameterizedQuery> GetMacroDefinitionQuery(ObjectSelector objectSelector);
    IEnumerable<ParameterizedQuery> GetPackageDefinitionQuery(ObjectSelector objectSelector);
    IEnumerable<ParameterizedQuery> GetSynonymDefinitionQuery(ObjectSelector objectSelector);
    IEnumerable<ParameterizedQuery> GetUserTypeDefinitionQuery(ObjectSelector objectSelector);
    IEnumerable<ParameterizedQuery> GetJoinIndexDefinitionQuery(ObjectSelector objectSelector);

    /// <summary>
    /// Array.Empty returns a shared zero-length array, so a type that does not override this yields
    /// an empty sequence and no exception.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetExternalTableDefinitionQuery(ObjectSelector objectSelector) =>
        Array.Empty<ParameterizedQuery>();

    /// <summary>
    /// This has the same empty default as the external-table member, producing no queries unless
    /// overridden.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetExternalDataSourceDefinitionQuery(ObjectSelector objectSelector) =>
        Array.Empty<ParameterizedQuery>();

    /// <summary>
    /// This has the same empty default, so a source without file formats needs no override here.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetFileFormatDefinitionQuery(ObjectSelector objectSelector) =>
        Array.Empty<ParameterizedQuery>();
}
