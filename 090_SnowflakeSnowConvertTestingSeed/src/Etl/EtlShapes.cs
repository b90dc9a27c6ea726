// Not in the first commit: written from their callers (EtlTest.cs, EtlTestConfigV2.cs, the
// platform sources, EtlTestSeedEmitter). The execution sides of an ETL test config.
namespace Snowflake.SnowConvert.Testing.Seed.Etl;

/// <summary>A shape the <c>execution.source</c> node of an ETL test config takes.</summary>
internal interface IEtlSource
{
}

/// <summary>A shape the <c>execution.target</c> node of an ETL test config takes.</summary>
internal interface IEtlTarget
{
}
