namespace Snowflake.SnowConvert.Jobs.Services.Data.DevChannel;

/// <summary>
/// Polymorphic-per-owner persistence for the dev channel unified-image push state.
/// Reads from / writes to a user-local path <c>{userHome}/.scai/dev-channel-push.state.json</c>,
/// fully independent of any project file. One appliance per user, many databases
/// tracked under <see cref="DevChannelPushState.Databases"/>.
/// </summary>
public interface IDevChannelPushStateStore
{
    /// <summary>
    /// Returns the per-database sub-state for <paramref name="accountKey"/>, or <see cref="DevChannelPushState.Empty"/>
    /// if the user has never pushed from this account.
    /// </summary>
    Task<DevChannelPushState> LoadAsync(string accountKey, CancellationToken cancellationToken = default);

    /// <summary>Records the per-database push state under <paramref name="accountKey"/>.</summary>
    Task SaveAsync(string accountKey, DevChannelPushState state, CancellationToken cancellationToken = default);
}
