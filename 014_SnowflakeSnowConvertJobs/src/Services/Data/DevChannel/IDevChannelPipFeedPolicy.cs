namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

/// <summary>
/// Selects the SCAI pip feed for a worker build, keyed off the product
/// <see cref="IDevChannelGate"/>. A dev CLI pins
/// <c>miberia-dbt-projects-assembler</c> to the
/// exact publish version carried by its channel catalog so the custom image build
/// resolves the matching Snowflake Worker dependency; a release CLI falls through
/// untouched.
/// </summary>
public interface IDevChannelPipFeedPolicy
{
    /// <summary>Whether SCAI traffic should use the product dev pip feed.</summary>
    bool IsDevUpdateChannel { get; }

    /// <summary>
    /// The catalog-pinned SCAI package versions for a dev CLI, keyed by package
    /// name; empty when not on the dev channel. Callers inject these as exact
    /// <c>==</c> pip constraints and exclude them from the same-MAJOR
    /// <c>--upgrade-strategy only-if-needed</c> allowance.
    /// </summary>
    Task<IReadOnlyDictionary<string, string>> TryGetDevChannelPackageVersionsAsync(CancellationToken cancellationToken = default);
}
