namespace Snowflake.SnowConvert.Testing.Seed.Etl
{
    using Snowflake.SnowConvert.CodeUnitRegistry;
    using Snowflake.SnowConvert.Testing.Seed.Etl.Platforms;

    /// <summary>Optional dbt project directory, model selection and profile.</summary>
    internal readonly record struct DbtProjectShape(string? ProjectDir, string? Select, string? Profile);
}
