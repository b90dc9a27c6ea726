// Not in the first commit: written from its callers (ServiceCollectionExtensions, StepConfigVisitor,
// SnowflakeLanguageServiceFactory). The target side (Snowflake) of the language services; the
// separate interface lets the container hold it beside the keyed source-dialect factories.
namespace Snowflake.SnowConvert.Testing.Seed.Abstractions;

/// <summary>
/// The language services of the target platform (Snowflake), which render the target half of
/// each seeded step.
/// </summary>
internal interface ITargetLanguageServiceFactory : ILanguageServiceFactory
{
}
