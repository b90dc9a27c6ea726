using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.CodeUnitRegistry;

// Options and results of the registry calls (see Registry.cs). The first commit uses these but does
// not hold them; they are written from Registry.cs and its callers, with the JSON property names of
// Constants.cs.

/// <summary>Options of a registry write: which tracked files get their checksum recomputed.</summary>
public sealed class WriteOptions
{
    public ChecksumMode ChecksumMode { get; set; } = ChecksumMode.All;

    public string ToJson() => JsonSerializer.Serialize(new Dictionary<string, string>
    {
        ["checksumMode"] = ChecksumMode.ToApiString(),
    });
}

/// <summary>
/// Options of <see cref="Registry.FindAll"/>: a WHERE-like filter (see <see cref="Registry.QueryReference"/>),
/// the top-level fields to return, and whether the dependencies of the matched units come along.
/// </summary>
public struct FindOptions
{
    public string? Filter { get; set; }

    public IEnumerable<string>? Fields { get; set; }

    public bool IncludeDependencies { get; set; }

    public IReadOnlyDictionary<string, string>? Bindings { get; set; }
}

/// <summary>Outcome of a batch write: the ids written and the items that failed.</summary>
public sealed class BatchResult
{
    public IReadOnlyList<string> Succeeded { get; init; } = [];

    public IReadOnlyList<BatchFailure> Failed { get; init; } = [];

    /// <summary>Ids of other code units the batch changed as a side effect.</summary>
    public IReadOnlyList<string> SideEffectIds { get; init; } = [];

    public static BatchResult FromJson(string json)
    {
        using var doc = JsonDocument.Parse(json);
        var root = doc.RootElement;
        return new BatchResult
        {
            Succeeded = ReadStrings(root, Constants.BATCH_RESULT_SUCCEEDED_PROPERTY),
            SideEffectIds = ReadStrings(root, Constants.BATCH_RESULT_SIDE_EFFECT_IDS_PROPERTY),
            Failed = root.TryGetProperty(Constants.BATCH_RESULT_FAILED_PROPERTY, out var failed) && failed.ValueKind == JsonValueKind.Array
                ? failed.EnumerateArray().Select(BatchFailure.FromJson).ToList()
                : [],
        };
    }

    private static IReadOnlyList<string> ReadStrings(JsonElement root, string name) =>
        root.TryGetProperty(name, out var prop) && prop.ValueKind == JsonValueKind.Array
            ? prop.EnumerateArray().Select(e => e.GetString() ?? "").ToList()
            : [];
}

/// <summary>One item of a batch that was not written, and why.</summary>
public sealed class BatchFailure
{
    public string? Id { get; init; }

    public ErrorInfo? Error { get; init; }

    internal static BatchFailure FromJson(JsonElement el) => new()
    {
        Id = el.TryGetProperty(Constants.BATCH_FAILURE_ID_PROPERTY, out var id) ? id.GetString() : null,
        Error = el.TryGetProperty(Constants.BATCH_FAILURE_ERROR_PROPERTY, out var error) && error.ValueKind == JsonValueKind.Object
            ? ErrorInfo.FromJson(error)
            : null,
    };
}

/// <summary>An error of the registry engine: its <see cref="CodeUnitRegistry.ErrorCode"/> number and message.</summary>
public sealed class ErrorInfo
{
    [JsonPropertyName("code")]
    public int Code { get; init; }

    [JsonPropertyName("message")]
    public string Message { get; init; } = "";

    /// <summary>The id of the code unit the error is about, when there is one.</summary>
    [JsonPropertyName("id")]
    public string? Id { get; init; }

    public static ErrorInfo FromJson(JsonElement el) => new()
    {
        Code = el.TryGetProperty("code", out var code) && code.TryGetInt32(out var c) ? c : 0,
        Message = el.TryGetProperty("message", out var message) ? message.GetString() ?? "" : "",
        Id = el.TryGetProperty("id", out var id) && id.ValueKind == JsonValueKind.String ? id.GetString() : null,
    };
}
