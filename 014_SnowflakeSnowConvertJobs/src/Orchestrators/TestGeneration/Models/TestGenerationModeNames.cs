namespace Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;

/// <summary>
/// String forms of the test generation modes in the form the CSnakes contract
/// expects. Centralised so call sites don't drift if the string ever changes.
/// </summary>
internal static class TestGenerationModeNames
{
    /// <summary>
    /// These spellings must match the CSnakes side exactly, including the hyphens.
    /// </summary>
    internal const string Capture = "capture";
    internal const string Validate = "validate";
    internal const string EtlValidate = "etl-validate";
    internal const string IsolationDoctor = "isolation-doctor";
}
