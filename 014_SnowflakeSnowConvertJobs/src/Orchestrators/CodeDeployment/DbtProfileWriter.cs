/*
 * Produces dbt profile YAML for one Snowflake connection. Build always adds a "dev" output as the
 * profile's target. When a compile-check schema is given, it adds a second output with the same
 * connection and database. BuildOutput fills the fields of each output.
 */
using YamlDotNet.Core;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>Builds dbt's headless Snowflake profile for one SnowConvert-managed package.</summary>
internal sealed class DbtProfileWriter
{
    /// <summary>
    /// Name of the optional second output. It is internal so that other code in the assembly can
    /// select it.
    /// </summary>
    internal const string CompileCheckTarget = "aim_compile_check";
    private const string DefaultTarget = "dev";
    /// <summary>
    /// A single serializer per writer, reused on every Build call. Its default scalar style is
    /// double-quoted.
    /// </summary>
    private readonly ISerializer serializer = new SerializerBuilder()
        .WithDefaultScalarStyle(ScalarStyle.DoubleQuoted)
        .Build();

    internal string Build(
        string profileName,
        EtlConnectionConfig connection,
        string database,
        string schema,
        string? compileCheckSchema = null)
    {
        var outputs = new Dictionary<string, object?>
        {
            [DefaultTarget] = BuildOutput(connection, database, schema ?? connection.Schema ?? "PUBLIC")
        };
        // A null or empty compile-check schema leaves only the dev output.
        if (!string.IsNullOrEmpty(compileCheckSchema))
        {
            outputs[CompileCheckTarget] = BuildOutput(connection, database, compileCheckSchema);
        }

        // Resulting shape: profileName → {target: dev, outputs: {dev, and aim_compile_check when
        // present}}.
        Dictionary<string, object?> profile = new()
        {
            [profileName] = new Dictionary<string, object?>
            {
                ["target"] = DefaultTarget,
                ["outputs"] = outputs
            }
        };
        return serializer.Serialize(profile);
    }

    /// <summary>Plain key/value leaves only.</summary>
    private static Dictionary<string, object?> BuildOutput(
        EtlConnectionConfig connection, string database, string schema)
    {
        // Account and user are always written, as empty strings when unset. Threads is fixed at 1.
        var output = new Dictionary<string, object?>
        {
            ["type"] = "snowflake",
            ["account"] = connection.Account ?? string.Empty,
            ["user"] = connection.User ?? string.Empty,
            ["database"] = database,
            ["schema"] = schema,
            ["threads"] = 1
        };
        // Role, warehouse, authenticator and key path appear only when non-empty, so an unset
        // setting gives no key at all.
        foreach (var (key, value) in new Dictionary<string, string?>
                     {
                         ["role"] = connection.Role,
                         ["warehouse"] = connection.Warehouse,
                         ["authenticator"] = connection.Authenticator,
                         ["private_key_path"] = connection.PrivateKeyFile
                     })
        {
            if (!string.IsNullOrEmpty(value))
            {
                output[key] = value;
            }
        }

        return output;
    }
}
