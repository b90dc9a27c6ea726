// Not in the first commit: written from their callers (StepDefinition, ScriptStepDefinition,
// StepBasedValidationConfig, ScriptStepBody, TableValidator, TotalRowCountValidator,
// TestConfigEventEmitter): the element types of the polymorphic YAML lists of a step config.
namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>One entry of a step-based config's <c>steps</c> list (a SQL step or a script step).</summary>
internal interface IStepEntry
{
}

/// <summary>One entry of a script step's <c>validate</c> list (a table or a total row count).</summary>
internal interface IScriptValidateEntry
{
}
