/*
 * Turns project metadata into the JSON result for the project info command, and declares an empty
 * settings type for that command. The From factory takes identity fields from the project metadata
 * and connection defaults from two other sources: shared defaults and local metadata. Display
 * text, the source language and the local YAML note are passed in already prepared.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvertDesktop.Common.Utils;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Project;

/// <summary>
/// Immutable JSON result of <c>scai project info</c>, document <c>project_info</c>.
/// </summary>
public sealed record ProjectInfoJsonResult(
    string ProjectId,
    string Name,
    string SourceLanguage,
    string ProjectType,
    string ProjectTypeDisplay,
    string ProjectTypeExplanation,
    string CreatedAt,
    string CreatedBy,
    string Description,
    string CloudProjectId,
    string SchemaVersion,
    ProjectInfoConnectionDefaultsJson ConnectionDefaults,
    string LocalYamlNote)
{
    /// <summary>
    /// ProjectType is the name of EffectiveProjectType. The other project-type fields come from the
    /// caller, so they can differ from it. Connection defaults are read from sharedDefaults and
    /// local, never from metadata.
    /// </summary>
    public static ProjectInfoJsonResult From(
        ProjectMetadata metadata,
        ProjectMetadata sharedDefaults,
        ProjectLocalMetadata local,
        string sourceLanguage,
        string projectTypeDisplay,
        string projectTypeExplanation,
        string localYamlNote,
        System.Globalization.CultureInfo createdAtCulture)
    {
        // Each defaults object takes the shared layer first and the local layer second, so
        // swapping the arguments would swap their labels. Snowflake layers hold connection,
        // warehouse, database, schema and role in that order. Source layers hold only the
        // connection. A null SchemaVersion becomes "1.0", and CreatedAt is formatted with the
        // given culture.
        return new ProjectInfoJsonResult(
            ProjectId: metadata.ProjectId,
            Name: metadata.Name,
            SourceLanguage: sourceLanguage,
            ProjectType: metadata.EffectiveProjectType.ToString(),
            ProjectTypeDisplay: projectTypeDisplay,
            ProjectTypeExplanation: projectTypeExplanation,
            CreatedAt: metadata.CreatedAt.ToString(createdAtCulture),
            CreatedBy: metadata.CreatedBy,
            Description: metadata.Description,
            CloudProjectId: metadata.CloudProjectId,
            SchemaVersion: metadata.SchemaVersion ?? "1.0",
            ConnectionDefaults: new ProjectInfoConnectionDefaultsJson(
                new ProjectInfoSnowflakeConnectionDefaultsJson(
                    new ProjectInfoSnowflakeDefaultsLayerJson(
                        sharedDefaults.SnowflakeConnection,
                        sharedDefaults.SnowflakeWarehouse,
                        sharedDefaults.SnowflakeDatabase,
                        sharedDefaults.SnowflakeSchema,
                        sharedDefaults.SnowflakeRole),
                    new ProjectInfoSnowflakeDefaultsLayerJson(
                        local.SnowflakeConnection,
                        local.SnowflakeWarehouse,
                        local.SnowflakeDatabase,
                        local.SnowflakeSchema,
                        local.SnowflakeRole)),
                new ProjectInfoSourceConnectionDefaultsJson(
                    new ProjectInfoSourceDefaultsLayerJson(
                        sharedDefaults.SourceConnection),
                    new ProjectInfoSourceDefaultsLayerJson(
                        local.SourceConnection))),
            LocalYamlNote: localYamlNote);
    }
}

/// <summary>
/// These settings have no members, so the command takes no options of its own.
/// </summary>
[ExcludeFromCodeCoverage]
public class ProjectInfoSettings : CommandSettings;
