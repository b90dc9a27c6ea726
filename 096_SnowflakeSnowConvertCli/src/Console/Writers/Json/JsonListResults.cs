using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Cli.Console.Writers.Json;

/// <summary>
/// JSON envelope result that lists records (for example sandbox instances) under <c>items</c>.
/// An empty list is still written, so consumers can tell "none" from "absent".
/// </summary>
public sealed record JsonCollectionResult<T>(
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)] T Items);

/// <summary>
/// JSON envelope result that lists plain values (for example snapshot names) under <c>items</c>.
/// An empty list is still written.
/// </summary>
public sealed record JsonItemsResult<T>(
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)] T Items);
