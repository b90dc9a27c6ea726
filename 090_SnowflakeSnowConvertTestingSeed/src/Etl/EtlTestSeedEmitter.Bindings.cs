// Not in the first commit: ReadBindings, which ReadProjectSettings calls, written from its callers
// (SnowBindingsFrom reads the snow section, SourceDatabaseTokenFrom the source section) and the
// bindings file the emitter's messages name (.scai/bindings/database-bindings.yaml).
namespace Snowflake.SnowConvert.Testing.Seed.Etl;

internal sealed partial class EtlTestSeedEmitter
{
    /// <summary>
    /// Reads .scai/bindings/database-bindings.yaml: missing → null, unreadable → null, logged.
    /// </summary>
    private Dictionary<object, object>? ReadBindings(string projectRoot)
    {
        var bindingsPath = Path.Combine(projectRoot, ".scai", "bindings", "database-bindings.yaml");
        try
        {
            return _fileSystem.File.Exists(bindingsPath)
                ? EtlYaml.GenericDeserializer.Deserialize<Dictionary<object, object>>(_fileSystem.File.ReadAllText(bindingsPath))
                : null;
        }
        catch (Exception ex)
        {
            _logger.Error("Could not read " + bindingsPath + "; seeding without its database bindings", ex);
            return null;
        }
    }
}
