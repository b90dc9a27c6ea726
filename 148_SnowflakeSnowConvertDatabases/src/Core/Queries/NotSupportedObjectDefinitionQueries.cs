/*
 * Implements the object-definition query contract with stubs only: every one of its sixteen
 * methods throws NotImplementedException and returns no query, so a definition request for any
 * object type fails at the call. The ObjectSelector argument is never read.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Queries;

namespace Snowflake.SnowConvert.Databases.Core.Queries;

public class NotSupportedObjectDefinitionQueries : IObjectDefinitionQueries
{
    public IEnumerable<ParameterizedQuery> GetDatabaseDefinitionQuery(
        ObjectSelector objectSelector
    )
    {
        // The method body contains no yield, so it is not an iterator, and the exception surfaces
        // as soon as the method is called, not later when a caller enumerates the returned
        // sequence.
        throw new NotImplementedException();
    }

    public IEnumerable<ParameterizedQuery> GetSchemaDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotImplementedException();
    }

    public IEnumerable<ParameterizedQuery> GetTableDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotImplementedException();
    }

    public IEnumerable<ParameterizedQuery> GetViewDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Despite its plural name, this returns nothing either; like the others, it throws before any
    /// materialized-view query is built.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetMaterializedViewDefinitionQueries(
        ObjectSelector objectSelector
    )
    {
        throw new NotImplementedException();
    }

    public IEnumerable<ParameterizedQuery> GetProcedureDefinitionQuery(
        ObjectSelector objectSelector
    )
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Procedure and function lookups both throw here, so routine definitions cannot be fetched
    /// through this type either.
    /// </summary>
    public IEnumerable<ParameterizedQuery> GetFunctionDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotImplementedException();
    }

    public IEnumerable<ParameterizedQuery> GetSequenceDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotImplementedException();
    }

    public IEnumerable<ParameterizedQuery> GetTableTypeDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotImplementedException();
    }

    public IEnumerable<ParameterizedQuery> GetAliasTypeDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotImplementedException();
    }

    public IEnumerable<ParameterizedQuery> GetTriggerDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotImplementedException();
    }

    public IEnumerable<ParameterizedQuery> GetMacroDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotImplementedException();
    }

    public IEnumerable<ParameterizedQuery> GetPackageDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotImplementedException();
    }

    public IEnumerable<ParameterizedQuery> GetSynonymDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotImplementedException();
    }

    public IEnumerable<ParameterizedQuery> GetUserTypeDefinitionQuery(ObjectSelector objectSelector)
    {
        throw new NotImplementedException();
    }

    public IEnumerable<ParameterizedQuery> GetJoinIndexDefinitionQuery(ObjectSelector objectSelector)
    {
        // Join-index definitions fail the same way as the fifteen methods above; no method here
        // falls back to another or returns an empty sequence.
        throw new NotImplementedException();
    }
}
