// Not in the first commit: written from its callers (EtlTestSeedEmitter, TestSeedService,
// EtlSeedUnitContext's platforms, InformaticaSeedPlatform).
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Models;

namespace Snowflake.SnowConvert.Testing.Seed.Etl;

/// <summary>What one ETL seed run did: the files written and the units skipped, with the reason.</summary>
internal sealed class EtlSeedResult
{
    public List<string> Written { get; } = [];

    public List<(string FullName, string Origin, SeedSkipReason Reason)> Skipped { get; } = [];
}

/// <summary>Messages the ETL seed logs when a platform skips a unit.</summary>
internal static class EtlSeedSkipMessages
{
    internal const string InformaticaMappingWithoutTasks =
        "ETL seed: skipping an Informatica mapping with no task DAG and no dbt project: pmcmd starts workflows, " +
        "not mappings, and the workflow unit that runs the mapping validates the same tables";
}

/// <summary>The source platform an ETL unit is seeded as.</summary>
internal static class EtlUnitPlatform
{
    /// <summary>
    /// The unit's recorded platform, with the spellings that name the same product folded onto the
    /// platform the seed adapters claim (PowerCenter onto Informatica, the SSIS variants onto SSIS).
    /// </summary>
    internal static SourcePlatform? Resolve(CodeUnit unit) => unit.Source?.Platform switch
    {
        SourcePlatform.InformaticaPowerCenter => SourcePlatform.Informatica,
        SourcePlatform.ETL_SSIS or SourcePlatform.SqlServerSsis => SourcePlatform.Ssis,
        var platform => platform,
    };
}
