/*
 * Supplies the package-name-to-version map from the latest dev-channel image catalog, but only
 * while the dev update channel gate is on. When the gate is off, the fetch fails, or the catalog
 * lists no packages, the result is null.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

namespace Snowflake.SnowConvert.Cli.Services.DevChannel;

/// <inheritdoc cref="IDevChannelPipFeedPolicy" />
public sealed class DevChannelPipFeedPolicy(
    IDevChannelGate channelGate,
    IDevChannelImageCatalog catalog) : IDevChannelPipFeedPolicy
{
    /// <inheritdoc />
    public bool IsDevUpdateChannel => channelGate.IsDevChannel;

    /// <inheritdoc />
    public async Task<IReadOnlyDictionary<string, string>?> TryGetDevChannelPackageVersionsAsync(
        CancellationToken cancellationToken = default)
    {
        if (!IsDevUpdateChannel)
        {
            return null;
        }

        var fetch = await catalog.FetchLatestAsync(cancellationToken);
        if (!fetch.Ok || fetch.Data?.Packages is not { Count: > 0 } packages)
        {
            return null;
        }

        // The packages are copied into a case-insensitive map, so lookups by package name ignore
        // letter case.
        return new Dictionary<string, string>(packages, StringComparer.OrdinalIgnoreCase);
    }
}
