/*
 * Each test runs one install-level command as a fresh user with no project and checks its exit
 * code and output text.
 */
namespace Scai.Tests;

/// <summary>`scai logs`, `scai doctor` and `scai versions`: the scai install itself, no project.</summary>
public sealed class InstallTests
{
    [Fact]
    public void Logs_shows_the_log_directory_and_the_recent_log_files()
    {
        // Only this test uses AcceptTermsByEnvironment rather than GoOnline.
        using var user = new ScaiUser().AcceptTermsByEnvironment();

        var run = user.Run("logs");

        Assert.True(run.ExitCode == 0, run.ToString());
        Assert.Contains($"Log directory: {Path.Combine(user.ScaiHome, "logs")}", run.Output);
        // Log file names are scai followed by eight digits and .log.
        Assert.Matches(@"scai\d{8}\.log", run.Output);
        Assert.Matches(@"Total: \d+ log file\(s\) in directory", run.Output);
    }

    [Fact]
    public void Doctor_finds_the_bundled_Python_sources_and_no_assessment_environment_yet()
    {
        using var user = new ScaiUser().GoOnline();

        var run = user.Run("doctor");

        Assert.True(run.ExitCode == 0, run.ToString());
        Assert.Contains("Install check", run.Output);
        Assert.Matches(@"│ Python sources\s+│ OK", run.Output);
        Assert.Matches(@"│ Assessment env\s+│ Warning", run.Output);
        // The one warning counted is the missing assessment environment shown above.
        Assert.Matches(@"Summary: 0 problem\(s\), 1 warning\(s\)", run.Output);
    }

    [Fact]
    public void Versions_lists_the_locally_installed_versions()
    {
        using var user = new ScaiUser().GoOnline();

        var run = user.Run("versions");

        Assert.True(run.ExitCode == 0, run.ToString());
        Assert.Contains("No versions installed locally. Run scai update to install the latest.", run.Output);
    }

    [Fact]
    public void Versions_remote_without_an_update_server_says_so_UPD0002()
    {
        using var user = new ScaiUser().GoOnline();

        var run = user.Run("versions", "--remote");

        // With no update server configured, the command exits 1 with code UPD0002.
        Assert.Equal(1, run.ExitCode);
        Assert.Contains("UPD0002", run.Output);
        Assert.Contains("Update server is not configured", run.Output);
    }
}
