/*
 * Camel-case string keys for path validation messages; three name the input, output and ETL input
 * paths, and one names all paths on submit.
 */
namespace Snowflake.SnowConvert.Jobs.Services.PathValidation;

/// <summary>
/// Constants for OnSubmit Event Parameter
/// </summary>
public static class Messages
{
    public const string ValidateInputPath = "validateInputPath";
    public const string ValidateOutputPath = "validateOutputPath";
    public const string ValidatePathsOnSubmit = "validatePathsOnSubmit";
    public const string ValidateEtlInputPath = "validateEtlInputPath";
}
