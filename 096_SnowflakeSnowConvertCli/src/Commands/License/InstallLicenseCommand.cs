/*
 * Installs an offline license file. The path from -p/--path goes through three checks in order: it
 * must be non-blank, it must exist, and it must end in exactly ".lic". Only then is it passed to
 * the licensing service for offline activation. The first check that fails returns its own error
 * code, and a failed activation passes the service's error through unchanged. On success the
 * license GUID and details are printed. The command needs no project, no Snowflake account and no
 * Snowflake resolution, and it declares support for offline mode.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Cli.Commands;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.Licensing;
using Snowflake.SnowConvert.Results;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.License;

public class InstallLicenseCommand : SimpleCommandBase<InstallLicenseSettings>
{
    private readonly ILicensingService licensingService;
    private readonly IFileSystemService fileSystemService;
    /// <summary>
    /// Compared with plain string equality at the extension check, so case matters.
    /// </summary>
    private const string LicenseFileExtension = ".lic";

    protected override SnowflakeResolutionPolicy SnowflakePolicy => SnowflakeResolutionPolicy.None;
    protected override bool SupportsOfflineMode => true;
    protected override bool RequiresProject => false;
    protected override bool RequiresSnowflakeAccount => false;
    protected override bool HandleOfflineMode() => true;

    public InstallLicenseCommand(
        CommandDependencies dependencies,
        ILicensingService licensingService,
        IFileSystemService fileSystemService) : base(dependencies)
    {
        this.licensingService = licensingService;
        this.fileSystemService = fileSystemService;
    }

    protected override string CommandName => "install";

    protected override Task<Result> ExecuteCommandAsync(
        CommandContext context,
        InstallLicenseSettings settings,
        CancellationToken cancellationToken)
    {
        // Null, empty or whitespace-only paths fail here, before any file system access.
        // LicensePath is declared nullable even though it is marked required.
        if (string.IsNullOrWhiteSpace(settings.LicensePath))
        {
            return Task.FromResult(Result.Failure("LGN0005"));
        }

        if (!fileSystemService.FileExists(settings.LicensePath))
        {
            return Task.FromResult(Result.Failure("LGN0003", ("LicensePath", settings.LicensePath)));
        }

        // Path.GetExtension returns the text from the last dot. For example, "C:\keys\site.lic"
        // gives ".lic", "site.LIC" gives ".LIC" (rejected by the case-sensitive comparison), and
        // "site" gives an empty string, which is then reported in the LGN0004 error.
        var fileExtension = Path.GetExtension(settings.LicensePath);
        if (fileExtension != LicenseFileExtension)
        {
            return Task.FromResult(Result.Failure("LGN0004", ("Extension", fileExtension)));
        }

        var result = licensingService.ActivateOfflineLicense(settings.LicensePath);
        if (!result.Ok)
        {
            // The service's own error is returned as is, so the caller sees the activation failure
            // reason rather than a command-specific code.
            return Task.FromResult(Result.Failure(result.Error!));
        }

        // An Ok result is taken to carry the license information; the ! only silences the nullable
        // warning.
        var licenseInformation = result.Data!;
        Console.Success($"License installed successfully {licenseInformation.GUID}");
        Console.Spacing();
        Console.DisplayLicenseInformation(licenseInformation);

        return Task.FromResult(Result.Success());
    }
}

/// <summary>
/// Settings for the activate local license command.
/// </summary>
[ExcludeFromCodeCoverage(Justification = ".Net CLI Delegate")]
public class InstallLicenseSettings : CommandSettings
{
    [CommandOption("-p|--path <LICENSE_PATH>")]
    [Description("Path to the license file to install")]
    public required string? LicensePath { get; set; }
}
