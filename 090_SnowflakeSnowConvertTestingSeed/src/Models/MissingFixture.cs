namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// Describes a fixture file that is referenced by unit tests but missing on disk.
/// </summary>
/// <param name="UnitName">Name of the test unit that references the fixture.</param>
/// <param name="FixturePath">Absolute path where the fixture was expected.</param>
/// <param name="ImportPath">The import path as written in the unit test execution.</param>
internal sealed record MissingFixture(string UnitName, string FixturePath, string ImportPath);
