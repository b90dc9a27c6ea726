/*
 * Holds the inputs every doctor check reads: the project root path, the loaded project metadata,
 * and the registry and credentials services. The constructor sets the values once without
 * validating them, and the properties are get-only, so one instance is shared unchanged by all
 * checks in a run.
 */
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;

namespace Snowflake.SnowConvert.Cli.Commands.Project.Doctor;

/// <summary>
/// Runtime data shared by all project doctor checks.
/// </summary>
public sealed class ProjectDoctorContext
{
    public ProjectDoctorContext(
        string projectRoot,
        ProjectMetadata metadata,
        ICodeUnitRegistryProvider registryProvider,
        ITomlCredentialsManager credentialsManager)
    {
        ProjectRoot = projectRoot;
        Metadata = metadata;
        RegistryProvider = registryProvider;
        CredentialsManager = credentialsManager;
    }

    public string ProjectRoot { get; }

    public ProjectMetadata Metadata { get; }

    public ICodeUnitRegistryProvider RegistryProvider { get; }

    public ITomlCredentialsManager CredentialsManager { get; }
}
