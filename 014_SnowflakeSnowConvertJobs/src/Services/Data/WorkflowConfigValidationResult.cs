#nullable enable
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>Shared validation outcome payload for jobs and CLI entrypoints.</summary>
public sealed class WorkflowConfigValidationResult
{
    /// <summary>
    /// Set together with Errors; the default is an empty list, so Errors is never null.
    /// </summary>
    public required bool Valid { get; init; }

    public IReadOnlyList<string> Errors { get; init; } = Array.Empty<string>();
}
