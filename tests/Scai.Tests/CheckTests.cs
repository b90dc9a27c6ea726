namespace Scai.Tests;

/// <summary>
/// The run-time checks every command passes first (CommandBase): network, the offline licence, the
/// terms, and the Snowflake account or licence. Each stops the command with its own code.
/// </summary>
public sealed class CheckTests
{
    [Fact]
    public void Offline_a_command_without_offline_support_stops_with_INT0004()
    {
        using var user = new ScaiUser();

        var run = user.Run("versions");

        Assert.Equal(1, run.ExitCode);
        Assert.Contains("No internet connection", run.Output);
        Assert.Contains("INT0004", run.Output);
    }

    [Fact]
    public void Offline_an_offline_command_needs_an_installed_licence_LGN0001()
    {
        using var user = new ScaiUser().AcceptTermsByEnvironment();

        var run = user.Run("init", "-n", "demo", "-l", "SqlServer");

        Assert.Equal(1, run.ExitCode);
        Assert.Contains("Attempting to use offline mode", run.Output);
        Assert.Contains("No active license found", run.Output);
        Assert.Contains("LGN0001", run.Output);
        Assert.False(File.Exists(Path.Combine(user.WorkDir, ".scai", "config", "project.yml")));
    }

    [Fact]
    public void Terms_not_accepted_stop_a_command_with_TRM0001()
    {
        using var user = new ScaiUser();

        var run = user.Run("settings", "list");

        Assert.Equal(1, run.ExitCode);
        Assert.Contains("Terms and conditions have not been accepted", run.Output);
        Assert.Contains("TRM0001", run.Output);
    }

    [Fact]
    public void Online_without_a_Snowflake_account_or_licence_a_command_stops_with_SFA0004()
    {
        using var user = new ScaiUser().GoOnline();
        Assert.True(user.Run("init", "-n", "demo", "-l", "SqlServer").ExitCode == 0);
        // The user's Snowflake connection is gone; the project stays.
        File.Delete(Path.Combine(user.SnowflakeHome, "connections.toml"));
        File.Delete(Path.Combine(user.SnowflakeHome, "config.toml"));

        var run = user.Run("project", "info");

        Assert.Equal(1, run.ExitCode);
        Assert.Contains("SFA0004", run.Output);
    }
}
