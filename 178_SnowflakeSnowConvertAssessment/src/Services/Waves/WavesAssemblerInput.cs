namespace Snowflake.SnowConvert.Assessment.Services.Waves;

using CodeUnitRegistry;
using Models.Waves;
using Jobs.Services.GraphBuilding;
using System.Collections.Generic;

/// <summary>
/// A snapshot of the wave-planning assets: <see cref="Metadata"/>, <see cref="Graph"/>,
/// <see cref="MissingCodeUnits"/>, <see cref="Groups"/>, <see cref="NodeToGroup"/>,
/// <see cref="Partitions"/>, <see cref="PickedGroupObjectIds"/> and <see cref="EmptySchemas"/>.
/// </summary>
internal sealed record WavesAssemblerInput(
    WavesMetadata Metadata,
    DependencyCodeUnitsGraph<CodeUnit> Graph,
    WavesMissingCodeUnits MissingCodeUnits,
    IReadOnlyList<IReadOnlyList<string>> Groups,
    IReadOnlyDictionary<string, int> NodeToGroup,
    IReadOnlyList<WavePartitionMetadata> Partitions,
    IReadOnlySet<string> PickedGroupObjectIds,
    WavesEmptySchemas EmptySchemas);
