// Not in the first commit: written from its registration (ServiceCollectionExtensions), the plan it
// writes (GlobalBindingPlan: BTEQ bindings shared by two or more units, hoisted into the global
// test_config.yaml) and the helpers beside it that only it uses (BindingValueYamlConverter for the
// binding shapes, BindingsYamlCommenter for the kind hints, TestConfigSection to add a section to a
// file without reordering it).
using System.IO.Abstractions;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Testing.Seed.Models;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Testing.Seed.Services;

/// <summary>
/// Writes the shared BTEQ bindings into the runner's <c>test_config.yaml</c> as its top-level
/// <c>bindings:</c> section.
/// </summary>
internal sealed class ScriptBindingsConfigWriter
{
    internal const string BindingsKey = "bindings";

    private readonly IFileSystem fileSystem;
    private readonly IScaiLogger logger;

    public ScriptBindingsConfigWriter(IFileSystem fileSystem, IScaiLogger logger)
    {
        this.fileSystem = fileSystem;
        this.logger = logger;
    }

    /// <summary>
    /// The <c>bindings:</c> section for <paramref name="plan"/>, each entry with its kind hint; empty
    /// when the plan hoists nothing.
    /// </summary>
    public string RenderSection(GlobalBindingPlan plan)
    {
        if (plan.Values.Count == 0)
        {
            return string.Empty;
        }

        var serializer = new SerializerBuilder()
            .WithTypeConverter(new BindingValueYamlConverter())
            .DisableAliases()
            .Build();
        var ordered = plan.Values
            .OrderBy(entry => entry.Key, StringComparer.Ordinal)
            .ToDictionary(entry => entry.Key, entry => entry.Value, StringComparer.Ordinal);
        var yaml = serializer.Serialize(new Dictionary<string, object> { [BindingsKey] = ordered });
        return BindingsYamlCommenter.Annotate(yaml, plan.Kinds.ToList(), BindingsKey);
    }

    /// <summary>
    /// Adds the section to <paramref name="testConfigPath"/> unless the file already has one (the
    /// user's values are kept) or cannot be parsed (left alone, with a warning).
    /// </summary>
    public async Task WriteAsync(string testConfigPath, GlobalBindingPlan plan)
    {
        var section = RenderSection(plan);
        if (section.Length == 0)
        {
            return;
        }

        var content = fileSystem.File.Exists(testConfigPath)
            ? await fileSystem.File.ReadAllTextAsync(testConfigPath)
            : string.Empty;
        switch (TestConfigSection.DetectTopLevel(content, BindingsKey, out var error))
        {
            case TestConfigSection.Presence.Present:
                logger.Info($"{testConfigPath} already has a {BindingsKey}: section; the shared bindings were not written into it.");
                return;
            case TestConfigSection.Presence.Unparseable:
                logger.Warning($"{testConfigPath} could not be parsed ({error?.Message}); the shared bindings were not written into it.");
                return;
        }

        await TestConfigSection.AppendAsync(fileSystem, testConfigPath, content, section);
    }
}
