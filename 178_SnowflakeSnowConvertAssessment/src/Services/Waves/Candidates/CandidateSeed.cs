/*
 * A seed pairs a sink summary with two string sets, Core and Schemas; a group holds seeds and an
 * IsFamily flag.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Candidates;

internal sealed record CandidateSeed(WaveSinkSummary Sink, IReadOnlySet<string> Core, IReadOnlySet<string> Schemas);

internal sealed record SeedGroup(IReadOnlyList<CandidateSeed> Seeds, bool IsFamily);
