#nullable enable

using Newtonsoft.Json;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>Spc environment spec fields exposed by worker-only targets.</summary>
public record WorkerEnvironmentSpec(string? PipExtras = null);
