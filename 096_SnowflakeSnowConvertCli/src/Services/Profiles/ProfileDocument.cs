/*
 * Defines the YAML shape of a profiles document: an optional default profile name plus a map of
 * named profile entries. Each entry holds a description, a sandbox flag, and connection and
 * database-binding settings kept as plain strings. Null strings are left out when writing.
 * ActiveProfile pairs a chosen entry with a name that may be null.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using YamlDotNet.Serialization;

namespace Snowflake.SnowConvert.Cli.Services.Profiles;

// profiles.yml shape
public sealed class ProfileDocument
{
    [YamlMember(Alias = "default", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string Default { get; set; }

    /// <summary>
    /// The initial dictionary is empty, not null, and its comparer ignores case in keys.
    /// </summary>
    [YamlMember(Alias = "profiles", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public Dictionary<string, ProfileEntry> Profiles { get; set; }
        = new(StringComparer.OrdinalIgnoreCase);
}

public sealed class ProfileEntry
{
    [YamlMember(Alias = "name", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string Name { get; set; }

    [YamlMember(Alias = "description", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string Description { get; set; }

    /// <summary>
    /// OmitDefaults leaves false unwritten, so an absent key reads back as false.
    /// </summary>
    [YamlMember(Alias = "sandbox", DefaultValuesHandling = DefaultValuesHandling.OmitDefaults)]
    public bool Sandbox { get; set; }

    [YamlMember(Alias = "snowflake_connection", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string SnowflakeConnection { get; set; }

    [YamlMember(Alias = "source_connection", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string SourceConnection { get; set; }

    [YamlMember(Alias = "database_bindings", DefaultValuesHandling = DefaultValuesHandling.OmitNull)]
    public string DatabaseBindings { get; set; }
}
public sealed record ActiveProfile(string? Name, ProfileEntry Profile);
