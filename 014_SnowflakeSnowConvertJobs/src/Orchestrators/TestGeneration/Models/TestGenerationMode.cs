/*
 * Test generation modes: capture, validate, or ETL validation.
 */
namespace Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;

public enum TestGenerationMode
{
    Capture,
    Validate,
    EtlValidate
}
