/*
 * Wraps a native registry handle behind a disposable .NET API. Instances come only from Init or
 * Open; each instance method first checks disposal, serializes its arguments to JSON with
 * JsonOptions.Default, calls the handle, reads the returned native string inside a using block and
 * deserializes it into report or code unit types. Static helpers call the Interop layer directly
 * and need no open registry. Native failures arrive as EnumException<ScaiError> and leave as the
 * ScaiException built by ToScaiException.
 */
using System.Linq;
using System.Text.Json;

namespace Snowflake.SnowConvert.CodeUnitRegistry;

public sealed class Registry : IDisposable
{
    /// <summary>
    /// Set to null by Dispose(true); every instance method calls ThrowIfDisposed before using it,
    /// so the null-forgiving accesses below run only while the object is not disposed.
    /// </summary>
    private ScaiRegistry? _inner;
    private bool _disposed;

    /// <summary>
    /// Private, so Init and Open are the only ways to get an instance.
    /// </summary>
    private Registry(ScaiRegistry inner)
    {
        _inner = inner;
    }

    /// <summary>
    /// Any nonzero native result counts as true.
    /// </summary>
    public static bool Exists(string path) => Interop.scai_registry_exists(path) != 0;

    /// <summary>
    /// Init and Open differ only in the native constructor used; both translate native errors the
    /// same way.
    /// </summary>
    public static Registry Init(string path)
    {
        try
        {
            return new Registry(ScaiRegistry.NewInit(path));
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    public static Registry Open(string path)
    {
        try
        {
            return new Registry(ScaiRegistry.NewOpen(path));
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    public string Create(CodeUnit codeUnit, WriteOptions? options = null)
    {
        ThrowIfDisposed();
        // JsonPropertyName attributes on the model types take precedence over the camelCase
        // policy, and null properties are left out of the JSON.
        var json = JsonSerializer.Serialize(codeUnit, JsonOptions.Default);
        try
        {
            // The using block releases the native result after its text is read; the text is
            // returned unparsed.
            using var result = _inner!.Create(json, options?.ToJson());
            return result.IntoString();
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    public BatchResult CreateBatch(IEnumerable<CodeUnit> batch, WriteOptions? options = null)
    {
        ThrowIfDisposed();
        // The sequence is enumerated once into an array so it serializes as a JSON array even when
        // it is lazy.
        var arr = batch.ToArray();
        var json = JsonSerializer.Serialize(arr, JsonOptions.Default);
        try
        {
            using var result = _inner!.CreateBatch(json, options?.ToJson());
            return BatchResult.FromJson(result.IntoString());
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    public CodeUnit GetById(string id, IEnumerable<string>? include = null)
    {
        ThrowIfDisposed();
        var json = GetByIdJson(id, include);
        // A JSON null from the registry becomes a JsonException rather than a null return.
        return JsonSerializer.Deserialize<CodeUnit>(json, JsonOptions.Default)
            ?? throw new JsonException("Failed to deserialize code unit from registry JSON");
    }

    private string GetByIdJson(string id, IEnumerable<string>? include = null)
    {
        ThrowIfDisposed();
        // A null include sends null, while an empty sequence sends "[]", so the two are not the
        // same request.
        var includeJson = include != null ? JsonSerializer.Serialize(include) : null;
        try
        {
            using var result = _inner!.GetById(id, includeJson);
            return result.IntoString();
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    public IReadOnlyList<CodeUnit> FindAll(FindOptions? options = default)
    {
        ThrowIfDisposed();
        // A missing options value falls back to the type's default value.
        var json = FindAllJson(options ?? default);
        // A JSON null result yields an empty list.
        return JsonSerializer.Deserialize<List<CodeUnit>>(json, JsonOptions.Default) ?? [];
    }

    private string FindAllJson(FindOptions options)
    {
        ThrowIfDisposed();
        var dict = new Dictionary<string, object?>();
        if (options.Filter != null)
        {
            dict["filter"] = options.Filter;
        }

        if (options.Fields != null)
        {
            dict["fields"] = options.Fields;
        }

        // A false flag is omitted rather than sent as false.
        if (options.IncludeDependencies)
        {
            dict["includeDependencies"] = true;
        }

        if (options.Bindings != null)
        {
            dict["bindings"] = options.Bindings;
        }
        // Only options that are set become keys, and keys are written exactly as spelled since no
        // dictionary key policy is set; with none set, null is sent instead of "{}". For example,
        // only IncludeDependencies set gives {"includeDependencies":true}.
        var filterJson = dict.Count > 0 ? JsonSerializer.Serialize(dict, JsonOptions.Default) : null;
        try
        {
            using var result = _inner!.FindAll(filterJson);
            return result.IntoString();
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    public IReadOnlyList<CodeUnit> FindByObject(CodeUnit partial, IEnumerable<string>? include = null)
    {
        ThrowIfDisposed();
        // Null properties are dropped by JsonOptions.Default, so only non-null fields of the
        // partial unit reach the native match.
        var json = JsonSerializer.Serialize(partial, JsonOptions.Default);
        return FindByObjectJson(json, include);
    }

    private IReadOnlyList<CodeUnit> FindByObjectJson(string partialJson, IEnumerable<string>? include = null)
    {
        ThrowIfDisposed();
        var includeJson = include != null ? JsonSerializer.Serialize(include) : null;
        try
        {
            using var result = _inner!.FindByObject(partialJson, includeJson);
            var resultJson = result.IntoString();
            return JsonSerializer.Deserialize<List<CodeUnit>>(resultJson, JsonOptions.Default) ?? [];
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    public void Update(string id, IDictionary<string, object?> updates, WriteOptions? options = null)
    {
        ThrowIfDisposed();
        // Dictionary keys are not renamed by the camelCase policy, so they must already be the
        // field names the native side uses.
        var updatesJson = JsonSerializer.Serialize(updates, JsonOptions.Default);
        try
        {
            _inner!.Update(id, updatesJson, options?.ToJson());
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    public BatchResult UpdateBatch(IEnumerable<(string Id, IDictionary<string, object?> Updates)> batch, WriteOptions? options = null)
    {
        ThrowIfDisposed();
        // Each pair becomes a two-element JSON array, e.g. ("u1", {status: done}) serializes as
        // ["u1",{"status":"done"}], and the batch is an array of these.
        var arr = batch.Select(b => new object?[] { b.Id, b.Updates }).ToArray();
        var json = JsonSerializer.Serialize(arr, JsonOptions.Default);
        try
        {
            using var result = _inner!.UpdateBatch(json, options?.ToJson());
            return BatchResult.FromJson(result.IntoString());
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    public BatchResult UpdateWhere(string filter, IDictionary<string, object?> updates, WriteOptions? options = null)
    {
        ThrowIfDisposed();
        var updatesJson = JsonSerializer.Serialize(updates, JsonOptions.Default);
        try
        {
            // The filter string is passed to the native call as given, unlike FindAll, which
            // builds its filter JSON from FindOptions.
            using var result = _inner!.UpdateWhere(filter, updatesJson, options?.ToJson());
            return BatchResult.FromJson(result.IntoString());
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    public string Upsert(CodeUnit codeUnit, WriteOptions? options = null)
    {
        ThrowIfDisposed();
        var json = JsonSerializer.Serialize(codeUnit, JsonOptions.Default);
        try
        {
            using var result = _inner!.Upsert(json, options?.ToJson());
            return result.IntoString();
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    public BatchResult UpsertBatch(IEnumerable<CodeUnit> batch, WriteOptions? options = null)
    {
        ThrowIfDisposed();
        var arr = batch.ToArray();
        var json = JsonSerializer.Serialize(arr, JsonOptions.Default);
        try
        {
            using var result = _inner!.UpsertBatch(json, options?.ToJson());
            return BatchResult.FromJson(result.IntoString());
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    public void UpdateChecksum(string id, ChecksumMode checksumMode = ChecksumMode.All)
    {
        ThrowIfDisposed();
        try
        {
            // The mode is sent as its API string from ToApiString; All is used when no mode is
            // given.
            _inner!.UpdateChecksum(id, checksumMode.ToApiString());
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    public ChecksumValidationReport ValidateChecksum(string id, ChecksumMode checksumMode)
    {
        ThrowIfDisposed();
        try
        {
            // Unlike the other checksum calls, no default mode is offered here.
            using var result = _inner!.ValidateChecksum(id, checksumMode.ToApiString());
            return ChecksumValidationReport.FromJson(result.IntoString());
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    public ValidationReport Validate(ChecksumMode checksumMode = ChecksumMode.All)
    {
        ThrowIfDisposed();
        try
        {
            using var result = _inner!.Validate(checksumMode.ToApiString());
            return ValidationReport.FromJson(result.IntoString());
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    public ValidationReport ValidateUnit(string id, ChecksumMode checksumMode = ChecksumMode.All)
    {
        ThrowIfDisposed();
        try
        {
            using var result = _inner!.ValidateUnit(id, checksumMode.ToApiString());
            return ValidationReport.FromJson(result.IntoString());
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    public SourceCodeChanges FindSqlFileChanges(
        ChecksumMode checksumMode = ChecksumMode.All,
        string? filter = null
    )
    {
        ThrowIfDisposed();
        try
        {
            using var result = _inner!.FindSqlFileChanges(checksumMode.ToApiString(), filter);
            return SourceCodeChanges.FromJson(result.IntoString());
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    public void Delete(string id)
    {
        ThrowIfDisposed();
        try
        {
            _inner!.Delete(id);
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    public void RefreshDependencies()
    {
        ThrowIfDisposed();
        try
        {
            _inner!.RefreshDependencies();
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    public BatchResult MigrateSchemaAll()
    {
        ThrowIfDisposed();
        try
        {
            using var result = _inner!.MigrateSchemaAll();
            return BatchResult.FromJson(result.IntoString());
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    /// <summary>
    /// Computed on every read by a native call; nothing is cached.
    /// </summary>
    public static int CurrentSchemaVersion => Interop.scai_current_schema_version();

    /// <summary>
    /// Static, so no registry has to be open; the native string is released once read.
    /// </summary>
    public static string GenerateId()
    {
        using var result = Interop.scai_generate_id();
        return result.IntoString();
    }

    public static string QueryReference()
    {
        using var result = Interop.scai_query_reference();
        return result.IntoString();
    }

    public static BindingDiff ValidateBindings(CodeUnit script, IReadOnlyDictionary<string, string> provided)
    {
        var scriptJson = JsonSerializer.Serialize(script, JsonOptions.Default);
        var providedJson = JsonSerializer.Serialize(provided, JsonOptions.Default);
        try
        {
            // A native error surfaces here as EnumException<ScaiError> and is rethrown as
            // ScaiException.
            using var result = Interop.scai_validate_bindings(scriptJson, providedJson).AsOk();
            // A JSON null yields an empty diff instead of null.
            return JsonSerializer.Deserialize<BindingDiff>(result.IntoString(), JsonOptions.Default)
                ?? new BindingDiff();
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    public static DatabaseBindings ParseDatabaseBindings(
        string yaml,
        IReadOnlyList<string>? sourceWrappers = null
    )
    {
        // With no wrappers an empty string is sent rather than "null" or "[]"; an empty list still
        // serializes as "[]".
        var wrappersJson = sourceWrappers is null
            ? string.Empty
            : JsonSerializer.Serialize(sourceWrappers, JsonOptions.Default);
        try
        {
            using var result = Interop.scai_parse_database_bindings(yaml, wrappersJson).AsOk();
            return JsonSerializer.Deserialize<DatabaseBindings>(result.IntoString(), JsonOptions.Default)
                ?? new DatabaseBindings();
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    public static ScriptIoDiff ValidateScriptIo(
        CodeUnit script,
        IEnumerable<ProvidedIo> provided
    )
    {
        var scriptJson = JsonSerializer.Serialize(script, JsonOptions.Default);
        // The provided entries serialize as an array of objects with direction and path, named by
        // their JsonPropertyName attributes.
        var providedJson = JsonSerializer.Serialize(provided, JsonOptions.Default);
        try
        {
            using var result = Interop.scai_validate_script_io(scriptJson, providedJson).AsOk();
            return JsonSerializer.Deserialize<ScriptIoDiff>(result.IntoString(), JsonOptions.Default)
                ?? new ScriptIoDiff();
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    public static string ComputeFileChecksum(string absolutePath)
    {
        try
        {
            // Reads the file at the given path through the native layer; no registry handle is
            // involved.
            using var result = Interop.scai_compute_file_checksum(absolutePath).AsOk();
            return result.IntoString();
        }
        catch (EnumException<ScaiError> ex)
        {
            throw ToScaiException(ex);
        }
    }

    private void ThrowIfDisposed() => ObjectDisposedException.ThrowIf(_disposed, this);

    /// <summary>
    /// The finalizer passes false, so it only marks the object disposed and does not touch _inner,
    /// which may already have been finalized itself.
    /// </summary>
    ~Registry() => Dispose(false);

    public void Dispose()
    {
        Dispose(true);
        // Suppresses the finalizer since the handle is already released.
        GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
        // Repeat calls are no-ops, so Dispose may be called more than once.
        if (!_disposed)
        {
            // Only the explicit Dispose path releases the inner handle and clears the reference.
            if (disposing && _inner != null)
            {
                _inner.Dispose();
                _inner = null;
            }
            _disposed = true;
        }
    }

    /// <summary>
    /// Builds the managed exception from the error's info JSON: message and code come from the
    /// parsed ErrorInfo, and the original exception becomes the inner exception.
    /// </summary>
    private static ScaiException ToScaiException(EnumException<ScaiError> ex)
    {
        var errVal = ex.Value;
        try
        {
            var infoJson = errVal.info_json.IntoString();
            using var doc = JsonDocument.Parse(infoJson);
            var info = ErrorInfo.FromJson(doc.RootElement);
            return new ScaiException(info.Message, info.Code, info, ex);
        }
        finally
        {
            // The error value is disposed even when reading or parsing its info JSON throws; such
            // a failure escapes in place of the ScaiException.
            errVal.Dispose();
        }
    }
}

/// <summary>
/// Shared by every serialize and deserialize call in Registry: camelCase names for properties
/// without attributes, compact output, null properties left out, and enums as camelCase strings
/// while integer enum values are still accepted when reading.
/// </summary>
internal static class JsonOptions
{
    public static JsonSerializerOptions Default { get; } = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        WriteIndented = false,
        DefaultIgnoreCondition = System.Text.Json.Serialization.JsonIgnoreCondition.WhenWritingNull,
        Converters =
        {
            new System.Text.Json.Serialization.JsonStringEnumConverter(
                JsonNamingPolicy.CamelCase,
                allowIntegerValues: true)
        }
    };
}
