using Snowflake.SnowConvert.Testing.Seed.Registry;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// Represents a configured code unit ready for execution, including its conversion result and configuration.
/// </summary>
internal sealed record BuiltTestConfig(ICodeUnitTest CodeUnit, StepBasedTestConfiguration Config, string Path, SeedCaseReport? SeedReport = null);
