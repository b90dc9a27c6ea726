using Snowflake.SnowConvert.Assessment.Models.Waves.Planning;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Planning;

/// <summary>One service to convert, with its code IDs within the global graph.</summary>
internal sealed record WaveSeedRequest(
    WaveSeed Seed,
    IReadOnlyList<string> SeedIds,
    /// <summary>Set when this seed is one ring of a split group, not its whole closure.</summary>
    WaveSlice? Slice = null);
