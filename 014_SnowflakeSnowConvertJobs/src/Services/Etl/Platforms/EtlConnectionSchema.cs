using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Jobs.Services.Etl.Platforms;

/// <summary>
/// The fields one platform's connection needs. The EDH Studio form renders exactly these, and
/// saving the form writes exactly these keys into the <c>EDH_RUNNER_CONFIG_*</c> JSON — so adding
/// or renaming a connection field is a change to <c>manifest.json</c>, with no app release.
/// </summary>
/// <param name="Fields">Fields in form order — the first is the form's top field.</param>
public sealed record EtlConnectionSchema(IReadOnlyList<EtlConnectionField> Fields)
{
    /// <summary>The keys whose values are credentials and must live in the secret store, not config.</summary>
    [JsonIgnore]
    public IReadOnlySet<string> SecretKeys =>
        Fields.Where(f => f.Secret).Select(f => f.Key).ToHashSet(System.StringComparer.Ordinal);
}

/// <param name="Key">The JSON key it maps to. The runner's connector class defines the vocabulary.</param>
/// <param name="Description">Form help text.</param>
/// <param name="Required">Whether the form requires it. Optional fields are omitted when blank.</param>
/// <param name="Secret">
/// Credential rather than configuration — kept in OS secret storage, and wrapped in an
/// <c>env:</c>/<c>cmd:</c> reference when it is written to <c>.env.local</c>.
/// </param>
public sealed record EtlConnectionField(
    string Key,
    string Description,
    bool Required = true,
    bool Secret = false,
    EtlConnectionFieldType Type = EtlConnectionFieldType.String);
