/*
 * Tells whether workflow configuration is checked for migration or for validation.
 */
namespace Snowflake.SnowConvert.Jobs.Services.Data;

public enum WorkflowConfigValidationFlow
{
    Migration,
    Validation
}
