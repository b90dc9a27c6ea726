/*
 * Runs scai as a fresh user with no project and without GoOnline, checking the exit code and text
 * of the top-level help, each branch's help, one listed sub-branch and the -v table.
 */
namespace Scai.Tests;

/// <summary>`scai --help`, each branch's help and `scai -v`, as a new user runs them (no network).</summary>
public sealed class HelpAndVersionTests
{
    [Fact]
    public void Help_lists_the_command_tree()
    {
        using var user = new ScaiUser();

        var run = user.Run("--help");

        Assert.True(run.ExitCode == 0, run.ToString());
        Assert.Contains("Usage: scai [OPTIONS] COMMAND [ARGS]...", run.Output);
        // (?m) lets ^ match at each line start, so each command has to be the first cell after the
        // table border, and \s keeps a longer name from matching as a prefix.
        foreach (var command in new[] { "init", "project", "profile", "connection", "code", "data", "license", "terms", "settings", "logs", "doctor", "versions" })
        {
            Assert.Matches($@"(?m)^│ {command}\s", run.Output);
        }
    }

    /// <summary>
    /// Some branches here, such as query or testbed, are not in the top-level list above, so this
    /// is where their help is covered.
    /// </summary>
    [Theory]
    [InlineData("init")]
    [InlineData("project")]
    [InlineData("profile")]
    [InlineData("connection")]
    [InlineData("code")]
    [InlineData("data")]
    [InlineData("license")]
    [InlineData("object-selector")]
    [InlineData("terms")]
    [InlineData("settings")]
    [InlineData("query")]
    [InlineData("test")]
    [InlineData("assessment")]
    [InlineData("testbed")]
    [InlineData("doctor")]
    [InlineData("logs")]
    [InlineData("update")]
    [InlineData("versions")]
    public void Branch_help_shows_its_usage(string branch)
    {
        using var user = new ScaiUser();

        var run = user.Run(branch, "--help");

        Assert.True(run.ExitCode == 0, run.ToString());
        Assert.Contains($"Usage: scai {branch}", run.Output);
    }

    [Fact]
    public void Code_help_lists_the_adopt_branch()
    {
        using var user = new ScaiUser();

        var run = user.Run("code", "--help");

        Assert.True(run.ExitCode == 0, run.ToString());
        Assert.Matches(@"(?m)^│ adopt\s+Preview feature\.", run.Output);
    }

    [Fact]
    public void Version_shows_the_version_table_and_the_channel_from_appsettings()
    {
        using var user = new ScaiUser();

        var run = user.Run("-v");

        Assert.True(run.ExitCode == 0, run.ToString());
        Assert.Contains("SnowConvert AI CLI Information", run.Output);
        Assert.Matches(@"│ Application\s+│ \d+\.\d+\.\d+", run.Output);
        // The channel cell has to read stable, marked built-in.
        Assert.Matches(@"│ Channel\s+│ stable \(built-in\)", run.Output);
    }
}
