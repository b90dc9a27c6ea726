/*
 * Access to a project's code unit registry: find, batch update and upsert, create and delete, plus
 * checks for initialization and for unsynced source changes.
 */
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.CodeRegistry;

public interface ICodeUnitRegistryProvider
{
    Result<IReadOnlyList<CodeUnit>> FindAll(string projectPath, FindOptions? options = null);

    /// <summary>
    /// Each batch entry pairs a unit id with a map of field name to new value.
    /// </summary>
    Result<BatchResult> UpdateBatch(
        string projectPath,
        IEnumerable<(string Id, IDictionary<string, object?> Changes)> batch,
        WriteOptions? options = null);

    Result<BatchResult> UpsertBatch(string projectPath, IEnumerable<CodeUnit> units, WriteOptions? options = null);

    Result<string> Create(string projectPath, CodeUnit unit, WriteOptions? options = null);

    Result Delete(string projectPath, string id);

    bool IsRegistryInitialized(string projectPath);

    Result<SourceCodeChanges> FindUnsyncedChanges(string projectPath);
}
