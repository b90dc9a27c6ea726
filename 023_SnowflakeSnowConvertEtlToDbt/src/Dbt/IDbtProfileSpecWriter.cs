using Snowflake.SnowConvert.EtlToDbt.Bindings;

namespace Snowflake.SnowConvert.EtlToDbt.Dbt;

/// <summary>
/// Writes the dbt profile specifications to the project.
/// </summary>
public interface IDbtProfileSpecWriter
{
    /// <summary>
    /// Writes the profile specification at the specified output path.
    /// </summary>
    /// <param name="outputPath">The output path where the profile specification will be written as profiles.yml.</param>
    /// <param name="binding">The pre-validated binding resolution for converted output. Defaults to connection_1.</param>
    /// <param name="user">The user to use in the generated profile. When null, skip generating any YAML file.</param>
    /// <returns>True if write succeeded (or was silently skipped due to empty input); false if a real error occurred.</returns>
    bool WriteProfileSpecification(string outputPath, DbtBindingResolution binding, string user, DbtOutputBindingsValidationError validationError);
}
