// Replaces Zenletia.Common.Config of the maker's framework (not in the first commit): per-component
// settings the generated parsers read once (Config.GetValue<SqlParser>("MaxRecursionDepth", 20)).
// Declared here, with the parser runtime, because only parsers call it; it keeps the framework's
// namespace (Zenletia.Common), so Zenletia.Common.Config is a type and must not also be a namespace.
using System.Collections.Concurrent;
using System.Globalization;

namespace Zenletia.Common;

/// <summary>Settings by owner type and key: set in code, or by the environment variable
/// <c>ZENLETIA_{Owner}_{Key}</c> (owner = the type's simple name); otherwise the given default.</summary>
public static class Config
{
    private static readonly ConcurrentDictionary<(Type Owner, string Key), object> values = new();

    /// <summary>Sets the value read by <see cref="GetValue{TOwner}(string, int)"/> and its overloads.</summary>
    public static void SetValue<TOwner>(string key, object value) => values[(typeof(TOwner), key)] = value;

    /// <summary>Forgets a value set in code.</summary>
    public static void ClearValue<TOwner>(string key) => values.TryRemove((typeof(TOwner), key), out _);

    public static int GetValue<TOwner>(string key, int defaultValue)
        => Get<TOwner>(key, out var raw) && raw is IConvertible c
            ? TryConvert(() => c.ToInt32(CultureInfo.InvariantCulture), defaultValue) : defaultValue;

    public static bool GetValue<TOwner>(string key, bool defaultValue)
        => Get<TOwner>(key, out var raw) && raw is IConvertible c
            ? TryConvert(() => c is string s ? bool.Parse(s) : c.ToBoolean(CultureInfo.InvariantCulture), defaultValue) : defaultValue;

    public static string GetValue<TOwner>(string key, string defaultValue)
        => Get<TOwner>(key, out var raw) ? Convert.ToString(raw, CultureInfo.InvariantCulture) : defaultValue;

    private static bool Get<TOwner>(string key, out object value)
    {
        if (values.TryGetValue((typeof(TOwner), key), out value))
            return true;
        var env = Environment.GetEnvironmentVariable($"ZENLETIA_{typeof(TOwner).Name}_{key}");
        value = env;
        return !string.IsNullOrEmpty(env);
    }

    private static T TryConvert<T>(Func<T> convert, T fallback)
    {
        try { return convert(); }
        catch (FormatException) { return fallback; }
        catch (InvalidCastException) { return fallback; }
        catch (OverflowException) { return fallback; }
    }
}
