/*
 * Produces two Info doctor findings without probing the machine: a fixed setup checklist for BTEQ
 * tests and an install guide. BuildInstallDetail builds the guide by asking OrderInstallBlocks to
 * put the current host's block first with a recommendation label. The other two platform blocks
 * follow, then the alternative note and the verify line. Host detection goes through the injected
 * platform utilities, so tests can reach any branch by faking them.
 */
using Snowflake.SnowConvert.Cli.Commands.Project.Doctor;
using Snowflake.SnowConvert.Cli.Infrastructure.Platform;

namespace Snowflake.SnowConvert.Cli.Commands.TestGen.Doctor;

/// <summary>
/// Fixed checklist (Info, order 10) plus a type-specific TTU install guide with
/// host-OS ordering (Info, order 10). No live probes for the setup checklist —
/// all steps are agent-driven.
/// </summary>
public sealed class BteqSetupCheck : ITestDoctorCheck
{
    public const string SetupFindingId = "testing.bteq.setup";
    public const string InstallFindingId = "testing.bteq.install";

    /// <summary>
    /// The trailing newline, together with the newline join in BuildInstallDetail, leaves one blank
    /// line after the host block only. The other blocks have no trailing newline, so they sit on
    /// consecutive lines.
    /// </summary>
    private const string RecommendedSuffix = "  (recommended for this host)\n";

    private const string SetupChecklistDetail = """
        1. Confirm `source_language: Teradata` in project.yml.
        2. Place .bteq / .btq scripts under source/.
        3. For each script CUR, declare every shell variable the script uses in `scriptBindings:` (one entry per ${VAR}) with kind ∈ string | file | database | schema | table.
        4. In each test YAML BTEQ step, add a `bindings:` block. Use a scalar value when both sides share the value; use a block-style `source:` / `target:` mapping when they differ (typical under clone-isolation).
        5. Replace any __REPLACE_ME__ placeholder before running the test — the runner rejects unfilled identifier values.
        6. Never put credentials in test YAML — they come from the connection TOML.
        """;

    private const string MacOsInstall =
        "  macOS (Homebrew):\n    brew tap teradata/teradata\n    brew install --cask ttubasesuite";

    private const string WindowsInstall =
        "  Windows (Chocolatey):\n    choco install ttubase2000";

    private const string LinuxInstall =
        "  Linux (manual install — no package manager available):\n    1. Download RPM or DEB from:\n       https://downloads.teradata.com/download/tools/teradata-tools-and-utilities-ttu\n       (Teradata account required)\n    2a. RHEL / CentOS / Fedora:\n        sudo rpm -ivh TeradataToolsAndUtilitiesBase__linux_x8664.<ver>.rpm\n    2b. Ubuntu / Debian:\n        sudo dpkg -i TeradataToolsAndUtilitiesBase_ubuntu_<ver>.deb\n    Note: for Linux CI, container mode avoids the local install.";

    private const string VantageExpressNote =
        "  Alternative — Vantage Express (free VM bundling TTU, all platforms):\n    https://downloads.teradata.com/download/database/teradata-express/vmware";

    private const string VerifyLine = "Verify after install: bteq --version  (expected 17.x+)";

    private readonly IPlatformUtils _platformUtils;

    public BteqSetupCheck(IPlatformUtils platformUtils)
    {
        _platformUtils = platformUtils;
    }

    /// <summary>
    /// The aggregator sorts checks in ascending order, so this runs after the binary probe at 5 and
    /// before the isolation check at 20.
    /// </summary>
    public int Order => 10;

    public Task<IReadOnlyList<DoctorFinding>> RunAsync(
        TestDoctorContext context,
        CancellationToken cancellationToken
    )
    {
        return Task.FromResult<IReadOnlyList<DoctorFinding>>(
        [
            new DoctorFinding(SetupFindingId, DoctorSeverity.Info,
                "BTEQ test setup checklist.", SetupChecklistDetail),
            new DoctorFinding(InstallFindingId, DoctorSeverity.Info,
                "Teradata Tools and Utilities (TTU) install.", BuildInstallDetail()),
        ]);
    }

    /// <summary>
    /// Example on macOS: the result is the macOS block with the recommended label, then a blank
    /// line, the Windows block, the Linux block, the alternative note and finally the verify line.
    /// Each part is separated by a single newline.
    /// </summary>
    internal string BuildInstallDetail()
    {
        var (hostBlockLabeled, otherBlocks) = OrderInstallBlocks();
        var lines = new List<string> { hostBlockLabeled };
        lines.AddRange(otherBlocks);
        lines.Add(VantageExpressNote);
        lines.Add(VerifyLine);
        return string.Join("\n", lines);
    }

    /// <summary>
    /// Checks macOS first, then Windows. Any host that is neither, Linux included, falls through to
    /// the Linux-first ordering.
    /// </summary>
    private (string HostBlockLabeled, IReadOnlyList<string> OtherBlocks) OrderInstallBlocks()
    {
        if (_platformUtils.IsMacOS())
        {
            return (MacOsInstall + RecommendedSuffix, [WindowsInstall, LinuxInstall]);
        }

        if (_platformUtils.IsWindows())
        {
            return ("  Windows (Chocolatey):\n    choco install ttubase2000" + RecommendedSuffix,
                [MacOsInstall, LinuxInstall]);
        }

        return (LinuxInstall + RecommendedSuffix, [MacOsInstall, WindowsInstall]);
    }
}
