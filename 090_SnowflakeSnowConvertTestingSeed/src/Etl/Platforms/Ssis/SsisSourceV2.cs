using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace Snowflake.SnowConvert.Testing.Seed.Etl.Platforms.Ssis;

/// <summary>
/// SSIS package source — two execution methods, discriminated by <see cref="Method"/>.
///
/// <list type="bullet">
///   <item><c>agent_job</c> (default): the package is deployed to SSISDB or executed from msdb, and
///         is run by starting a SQL Agent job. The seeder resolves folder/project/job at execute
///         time from SSISDB's catalog and auto-creates the job if it does not exist. Override fields
///         are supported if auto-derivation guesses wrong.</item>
///   <item><c>out_of_band</c>: the package never reaches a server — it runs as a one-shot SSIS agent
///         proxy job from its on-disk file. <see cref="PackageFile"/> is the file's path inside the
///         SSIS agent container.</item>
/// </list>
///
/// Agent-job seeder fields (for auto-derivation fallback / override):
///
///   folder        Optional. SSISDB folder name. Override if the package lives somewhere unusual.
///   project       Optional. SSISDB project name. Override if the project name has spaces / weird chars.
///   job_name      Optional. SQL Agent job name.
///
///   timeout_seconds        Override the seeder's run timeout. Default 3600s.
///   poll_interval_seconds  Override the poll interval. Default 10s.
///   synchronized           SSIS execute synchronized flag. Default False so cleanup can stop job.
///   package_file           out_of_band only. Path of the package inside the SSIS agent container.
///   testbed_manifest       out_of_band only. Path of the testbed manifest inside the SSIS agent
///                          container. Defaults to the testbed's own manifest
///                          (<c>.scai/testbed/manifest.json</c> in the package root); re-seeding
///                          preserves a user-edited value.
///   files                  out_of_band only, optional. Files the agent needs beside the package.
///                          The seeder never writes it and re-seeding leaves a user-added value alone.
/// </summary>
internal sealed class SsisSourceV2 : IEtlSource
{
    /// <summary>
    /// Left null by the seeder, so it is resolved at execute time unless set by hand.
    /// </summary>
    [YamlMember(Alias = "folder")]
    public string Folder { get; set; }

    [YamlMember(Alias = "project")]
    public string Project { get; set; }

    [YamlMember(Alias = "job_name")]
    public string JobName { get; set; }

    /// <summary>The package file name (just the file name, e.g. <c>Package.dtsx</c>) within the folder/project context.</summary>
    [YamlMember(Alias = "package")]
    public string Package { get; set; }

    /// <summary>The package store the located package came from.</summary>
    [YamlMember(Alias = "package_store")]
    public string PackageStore { get; set; }

    /// <summary>
    /// Seeded as false so that cleanup can stop the job.
    /// </summary>
    [YamlMember(Alias = "synchronized")]
    public bool? Synchronized { get; set; }

    /// <summary>
    /// Seeded as 3600 seconds on both methods.
    /// </summary>
    [YamlMember(Alias = "timeout_seconds")]
    public int? TimeoutSeconds { get; set; }

    /// <summary>
    /// Seeded as 10 seconds on both methods.
    /// </summary>
    [YamlMember(Alias = "poll_interval_seconds")]
    public int? PollIntervalSeconds { get; set; }

    /// <summary>out_of_band only: file path inside the SSIS agent container.</summary>
    [YamlMember(Alias = "package_file")]
    public string PackageFile { get; set; }

    /// <summary>out_of_band only: manifest path inside the SSIS agent container (defaults to <c>.scai/testbed/manifest.json</c> at seed time).</summary>
    [YamlMember(Alias = "testbed_manifest")]
    public string TestbedManifest { get; set; }

    /// <summary>
    /// An init-only property whose default is agent_job; the seeder sets out_of_band only through
    /// an object initializer.
    /// </summary>
    [YamlMember(Alias = "method")]
    public string Method { get; init; } = "agent_job";
}
