/*
 * Wraps the code unit registry in calls that return a Result instead of throwing. Each operation
 * opens the registry at the given project path in a using block, does one read or write, and
 * disposes the handle before returning. A ScaiException is translated through
 * ScErrors.CodeRegistry into a mapped error code, logged, and returned as a failed Result tagged
 * with the project path under "registryPath". Other exception types are not caught and propagate,
 * except in the initialization check. The logger is the only state kept between calls.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Results;
using Snowflake.SnowConvertDesktop.Common.Utils;

namespace Snowflake.SnowConvert.Jobs.Services.CodeRegistry;

public class CodeUnitRegistryProvider : ICodeUnitRegistryProvider
{
    private readonly ILogger<CodeUnitRegistryProvider> _logger;

    public CodeUnitRegistryProvider(ILogger<CodeUnitRegistryProvider> logger)
    {
        _logger = logger;
    }

    public Result<IReadOnlyList<CodeUnit>> FindAll(string projectPath, FindOptions? options = null)
    {
        try
        {
            // A null options value is passed to FindAll unchanged, and the handle is disposed when
            // the try block exits, whether FindAll returns or throws.
            using var reader = Registry.Open(projectPath);
            var units = reader.FindAll(options);
            return Result<IReadOnlyList<CodeUnit>>.Success(units);
        }
        catch (ScaiException ex)
        {
            // The raw exception code is mapped before logging, so the log entry and the returned
            // failure carry the same code.
            var mappedCode = ScErrors.CodeRegistry.MapErrorCode(ex.ErrorCode);
            _logger.LogError(ex, "Code unit registry FindAll failed with error code {ErrorCode} for {ProjectPath}", mappedCode, projectPath);
            // The exception message becomes the failure message, and the project path is attached
            // as "registryPath" so callers can tell which registry failed.
            return Result<IReadOnlyList<CodeUnit>>.Failure(mappedCode, ex.Message, ("registryPath", projectPath));
        }
    }

    public Result<BatchResult> UpdateBatch(string projectPath, IEnumerable<(string Id, IDictionary<string, object?> Changes)> batch, WriteOptions? options = null)
    {
        try
        {
            using var registry = Registry.Open(projectPath);
            // When no options are given, writes default to embedding checksums; a caller's own
            // WriteOptions are used exactly as passed.
            var result = registry.UpdateBatch(batch, options ?? new WriteOptions { ChecksumMode = ChecksumMode.Embed });

            // Per-item failures do not throw; they are listed in the batch result. The logged
            // total is succeeded plus failed, so 2 failed and 8 succeeded logs "2 failures out of
            // 10".
            if (result.Failed.Count > 0)
            {
                _logger.LogWarning("Code unit registry UpdateBatch had {FailedCount} failures out of {TotalCount} items for {ProjectPath}",
                    result.Failed.Count, result.Succeeded.Count + result.Failed.Count, projectPath);
            }

            // A batch with failed items still returns Success, so callers must inspect Failed
            // themselves; only a ScaiException produces a failed Result.
            return Result<BatchResult>.Success(result);
        }
        catch (ScaiException ex)
        {
            var mappedCode = ScErrors.CodeRegistry.MapErrorCode(ex.ErrorCode);
            _logger.LogError(ex, "Code unit registry UpdateBatch failed with error code {ErrorCode} for {ProjectPath}", mappedCode, projectPath);
            return Result<BatchResult>.Failure(mappedCode, ex.Message, ("registryPath", projectPath));
        }
    }

    public Result<BatchResult> UpsertBatch(string projectPath, IEnumerable<CodeUnit> units, WriteOptions? options = null)
    {
        try
        {
            using var registry = Registry.Open(projectPath);
            var result = registry.UpsertBatch(units, options ?? new WriteOptions { ChecksumMode = ChecksumMode.Embed });

            if (result.Failed.Count > 0)
            {
                _logger.LogWarning("Code unit registry UpsertBatch had {FailedCount} failures out of {TotalCount} items for {ProjectPath}",
                    result.Failed.Count, result.Succeeded.Count + result.Failed.Count, projectPath);
            }

            return Result<BatchResult>.Success(result);
        }
        catch (ScaiException ex)
        {
            var mappedCode = ScErrors.CodeRegistry.MapErrorCode(ex.ErrorCode);
            _logger.LogError(ex, "Code unit registry UpsertBatch failed with error code {ErrorCode} for {ProjectPath}", mappedCode, projectPath);
            return Result<BatchResult>.Failure(mappedCode, ex.Message, ("registryPath", projectPath));
        }
    }

    public Result<string> Create(string projectPath, CodeUnit unit, WriteOptions? options = null)
    {
        try
        {
            using var registry = Registry.Open(projectPath);
            var result = registry.Create(unit, options ?? new WriteOptions { ChecksumMode = ChecksumMode.Embed });
            // The string returned by the registry's Create is passed through as the success value.
            return Result<string>.Success(result);
        }
        catch (ScaiException ex)
        {
            var mappedCode = ScErrors.CodeRegistry.MapErrorCode(ex.ErrorCode);
            _logger.LogError(ex, "Code unit registry Create failed with error code {ErrorCode} for {ProjectPath}", mappedCode, projectPath);
            return Result<string>.Failure(mappedCode, ex.Message, ("registryPath", projectPath));
        }
    }

    public Result Delete(string projectPath, string id)
    {
        try
        {
            using var registry = Registry.Open(projectPath);
            // Success here only means the registry's Delete finished without throwing.
            registry.Delete(id);
            return Result.Success();
        }
        catch (ScaiException ex)
        {
            var mappedCode = ScErrors.CodeRegistry.MapErrorCode(ex.ErrorCode);
            _logger.LogError(ex, "Code unit registry Delete failed with error code {ErrorCode} for {ProjectPath}", mappedCode, projectPath);
            return Result.Failure(mappedCode, ex.Message, ("registryPath", projectPath));
        }
    }

    /// <summary>
    /// Treats "initialized" as "can be opened": the handle is opened and disposed at once. Any
    /// exception, not only ScaiException, yields false with a warning rather than a failed Result.
    /// </summary>
    public bool IsRegistryInitialized(string projectPath)
    {
        // Check if registry can be opened - lightweight operation
        try
        {
            using var reader = Registry.Open(projectPath);
            // Successfully opened
            return true;
        }
        catch (Exception ex)
        {
            _logger.LogWarning(ex, "Code unit registry initialization check failed for {ProjectPath}", projectPath);
            return false;
        }
    }

    public Result<SourceCodeChanges> FindUnsyncedChanges(string projectPath)
    {
        try
        {
            using var reader = Registry.Open(projectPath);
            // Checksums are skipped for this comparison, and the second argument is passed as
            // null.
            var changes = reader.FindSqlFileChanges(ChecksumMode.Skip, null);

            return Result<SourceCodeChanges>.Success(changes);
        }
        catch (ScaiException ex)
        {
            var mappedCode = ScErrors.CodeRegistry.MapErrorCode(ex.ErrorCode);
            _logger.LogError(ex, "Code unit registry FindUnsyncedChanges failed with error code {ErrorCode} for {ProjectPath}", mappedCode, projectPath);
            return Result<SourceCodeChanges>.Failure(mappedCode, ex.Message, ("registryPath", projectPath));
        }
    }
}
