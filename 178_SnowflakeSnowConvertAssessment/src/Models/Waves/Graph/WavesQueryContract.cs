using System.Collections.Immutable;

namespace Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

public static class WavesQueryOperations
{
    /// <summary>
    /// Lower-case enum names in declaration order, matching what TryParse accepts
    /// case-insensitively.
    /// </summary>
    public static IReadOnlyList<string> Names { get; } =
        Enum.GetValues<WavesQueryOperation>().Select(operation => operation.ToString().ToLowerInvariant()).ToList();

    /// <summary>Parses an operation by its CLI/contract name, case-insensitively.</summary>
    public static bool TryParse(string? value, out WavesQueryOperation operation)
    {
        // Rejects numeric strings such as "1", which Enum.TryParse would otherwise accept as
        // values; IsDefined also rejects out-of-range numbers. Null or whitespace fails.
        return Enum.TryParse(value?.Trim(), ignoreCase: true, out operation) && Enum.IsDefined(operation) && !int.TryParse(value, out _);
    }
}

public sealed record WavesQueryRequest
{
    public const int DefaultLimit = 50;

    /// <summary>
    /// Ceiling for closure, impact and neighbourhood lists; roots use MaxRootsLimit instead.
    /// </summary>
    public const int MaxLimit = 500;

    /// <summary>Roots answer a fanout, not a closure budget: they must be able to return a whole folder's roots.</summary>
    public const int MaxRootsLimit = 5000;

    public required string ProjectRoot { get; init; }

    public required WavesQueryOperation Operation { get; init; }

    public IReadOnlyList<string> Ids { get; init; } = Array.Empty<string>();

    public string? IdsFile { get; init; }

    public string? Name { get; init; }

    public string? Tier { get; init; }

    public string? Schema { get; init; }

    public int? MaxDownstream { get; init; }

    public int Limit { get; init; } = DefaultLimit;

    /// <summary>
    /// Zero-based start into the result list, paired with Limit for paging.
    /// </summary>
    public int Offset { get; init; }
}

public sealed record WavesQueryResponse
{
    /// <summary>The operation that produced <see cref="Result"/>, in its contract spelling.</summary>
    public required string Operation { get; init; }

    /// <summary>
    /// Shape depends on Operation, for example WaveRootsResult for roots.
    /// </summary>
    public required object Result { get; init; }
}
