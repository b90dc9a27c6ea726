using System.Reflection;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Tomlyn.Model;

namespace Snowflake.SnowConvert.Cli.Commands.Connection;

/// <summary>
/// Produces the TOML representation of a connection's credentials for output to the user
/// (test, get, add-from-input), with secret properties masked as <c>"***"</c>.
/// </summary>
public static class TomlSecretsMasker
{
    /// <summary>
    /// Returns a new table for output only; the credentials passed in keep their real secret
    /// values.
    /// </summary>
    public static TomlTable ToTomlWithMaskedSecrets(DbCredentials credentials)
    {
        // ETL credentials carry an open, platform-defined field dictionary, so their
        // output masking is resolved generically from the credential schema.
        if (credentials is EtlPlatformCredentials etl)
            return etl.WithMaskedSecrets().ToToml();

        // For database connectors, clone the credentials so each secret becomes "***" only
        // in output.
        return CloneWithMaskedSecrets(credentials).ToToml();
    }

    /// <summary>
    /// Only public, writable string properties marked Secret that are non-empty are replaced; null
    /// or empty secrets stay as they are, so the output still shows that no secret was set.
    /// </summary>
    private static DbCredentials CloneWithMaskedSecrets(DbCredentials credentials)
    {
        // Shallow-clone via MemberwiseClone so value assignments don't touch the original instance.
        var clone = (DbCredentials)typeof(object)
            .GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic)!
            .Invoke(credentials, null)!;

        // Properties come from the runtime type, so secrets declared on derived credential classes
        // are masked too.
        foreach (var prop in credentials.GetType().GetProperties(
                     BindingFlags.Public | BindingFlags.Instance))
        {
            if (prop.GetCustomAttribute<SecretAttribute>() == null || !prop.CanWrite) continue;
            if (prop.GetValue(clone) is string v && !string.IsNullOrEmpty(v))
                prop.SetValue(clone, "***");
        }

        return clone;
    }
}
