namespace Snowflake.SnowConvert.Cli.Services.Settings;

/// <summary>
/// The catalog of registered <see cref="SettingDescriptor"/>s, in registration order, looked up by
/// key case-insensitively.
/// </summary>
public sealed class SettingsRegistry
{
    private readonly IReadOnlyList<SettingDescriptor> _descriptors;

    public SettingsRegistry(IEnumerable<SettingDescriptor> descriptors)
    {
        _descriptors = descriptors.ToList();
    }

    public IReadOnlyList<SettingDescriptor> All => _descriptors;

    public bool TryGet(string key, [NotNullWhen(true)] out SettingDescriptor? descriptor)
    {
        descriptor = _descriptors.FirstOrDefault(d => string.Equals(d.Key, key?.Trim(), StringComparison.OrdinalIgnoreCase));
        return descriptor is not null;
    }
}
