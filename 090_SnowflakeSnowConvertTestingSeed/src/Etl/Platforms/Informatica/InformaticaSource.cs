using System;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace Snowflake.SnowConvert.Testing.Seed.Etl.Platforms.Informatica;

/// <summary>
/// Informatica workflow source — discriminated by <see cref="Method"/> (default <c>pmcmd</c>: the
/// workflow is run via the <c>pmcmd</c> utility). Folder and Workflow are string-literal
/// Informatica identifiers (not Snowflake object references) — they appear as literal text in the
/// seeded YAML.
/// </summary>
internal sealed class InformaticaSource : IEtlSource
{
    [YamlMember(Alias = "service")]
    public string Service { get; set; }

    [YamlMember(Alias = "domain")]
    public string Domain { get; set; }

    [YamlMember(Alias = "folder")]
    public string Folder { get; set; }

    [YamlMember(Alias = "workflow")]
    public string Workflow { get; set; }

    [YamlMember(Alias = "type")]
    public string Type { get; init; } = "informatica_workflow";

    [YamlMember(Alias = "method")]
    public string Method { get; init; } = "pmcmd";
}
