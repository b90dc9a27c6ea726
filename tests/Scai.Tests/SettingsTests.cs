/*
 * Drives the built scai's `settings` subcommand with a fresh ScaiUser per test. Each user has its
 * own empty scai home, so settings.json starts absent, and terms are accepted through
 * SCAI_ACCEPT_TERMS. Each `Run` is a separate process, so a value that a later `get` reads back
 * must have gone through the settings file on disk. The tests compare the printed text and, where
 * it matters, the file itself.
 */
namespace Scai.Tests;

/// <summary>`scai settings list|get|set|unset` (user settings in &lt;scai home&gt;/settings.json); offline, terms accepted.</summary>
public sealed class SettingsTests
{
    /// <summary>
    /// The tests read this file directly to see what `set` wrote; it sits under ScaiHome, which is
    /// SnowflakeHome/scai.
    /// </summary>
    private static string SettingsFile(ScaiUser user) => Path.Combine(user.ScaiHome, "settings.json");

    [Fact]
    public void List_shows_each_setting_with_its_value_and_source()
    {
        using var user = new ScaiUser().AcceptTermsByEnvironment();

        var run = user.Run("settings", "list");

        // Passing the whole run as the message prints its exit code and output when the check
        // fails.
        Assert.True(run.ExitCode == 0, run.ToString());
        // The table's bar characters plus \s+ padding match a row without fixing column widths;
        // autoUpdate is expected from source "default", channel from "built-in".
        Assert.Matches(@"│ autoUpdate\s+│ true\s+│ default", run.Output);
        Assert.Matches(@"│ channel\s+│ stable\s+│ built-in", run.Output);
        Assert.Contains("appsettings.json", run.Output);
    }

    [Fact]
    public void Get_prints_the_resolved_value()
    {
        using var user = new ScaiUser().AcceptTermsByEnvironment();

        var run = user.Run("settings", "get", "channel");

        Assert.True(run.ExitCode == 0, run.ToString());
        Assert.Equal("stable", run.Output.Trim());
    }

    [Fact]
    public void Set_writes_the_settings_file_and_get_reads_it_back()
    {
        using var user = new ScaiUser().AcceptTermsByEnvironment();

        // Two assignments in one call; the following `get` is a new process, so it sees autoUpdate
        // only through the file.
        var set = user.Run("settings", "set", "channel=preview", "autoUpdate=false");
        var get = user.Run("settings", "get", "autoUpdate");

        Assert.True(set.ExitCode == 0, set.ToString());
        // "from unset" holds because this user's settings file did not exist before this run.
        Assert.Contains("Updated 'channel' from unset to 'preview'.", set.Output);
        Assert.Contains("\"preview\"", File.ReadAllText(SettingsFile(user)));
        Assert.Equal("false", get.Output.Trim());
    }

    [Fact]
    public void Set_with_an_invalid_value_writes_nothing()
    {
        using var user = new ScaiUser().AcceptTermsByEnvironment();

        // A valid assignment comes before the invalid one, so the test checks that the whole
        // command is refused rather than applied up to the bad value.
        var run = user.Run("settings", "set", "autoUpdate=false", "channel=bogus");

        Assert.Equal(1, run.ExitCode);
        Assert.Contains("bogus", run.Output);
        // Passes if no file was written at all, or if a file exists that never received
        // autoUpdate.
        Assert.True(!File.Exists(SettingsFile(user)) || !File.ReadAllText(SettingsFile(user)).Contains("autoUpdate"));
    }

    [Fact]
    public void The_dev_channel_of_the_settings_file_opens_the_sandbox_branch()
    {
        // SCAI_SANDBOX_DEV goes into the environment of every run of this user; the channel itself
        // only comes from the settings file written next.
        using var user = new ScaiUser().AcceptTermsByEnvironment().WithEnvironment("SCAI_SANDBOX_DEV", "on");
        Assert.True(user.Run("settings", "set", "channel=dev").ExitCode == 0);

        var run = user.Run("sandbox", "--help");

        Assert.True(run.ExitCode == 0, run.ToString());
        Assert.Contains("Usage: scai sandbox", run.Output);
    }

    [Fact]
    public void Unset_clears_the_setting()
    {
        using var user = new ScaiUser().AcceptTermsByEnvironment();
        Assert.True(user.Run("settings", "set", "autoUpdate=false").ExitCode == 0);

        var run = user.Run("settings", "unset", "autoUpdate");
        var get = user.Run("settings", "get", "autoUpdate");

        Assert.True(run.ExitCode == 0, run.ToString());
        Assert.Contains("Cleared 'autoUpdate' (was false).", run.Output);
        // After unset, get falls back to the default value true, the same one the list test
        // reports with source "default".
        Assert.Equal("true", get.Output.Trim());
    }
}
