/*
 * Exercises `scai terms` and `scai license install` through separate scai processes of one
 * ScaiUser. Unless a test calls AcceptTermsByEnvironment, acceptance can only come from what an
 * earlier run recorded. Results are checked by exit code and by error codes such as TRM0001 or
 * LGN0002 in the output.
 */
namespace Scai.Tests;

/// <summary>`scai terms` (show, accept) and `scai license install`.</summary>
public sealed class TermsAndLicenseTests
{
    [Fact]
    public void Terms_shows_the_terms_without_a_network_or_acceptance()
    {
        // No terms accepted and no GoOnline: showing the terms must need neither.
        using var user = new ScaiUser();

        var run = user.Run("terms");

        Assert.True(run.ExitCode == 0, run.ToString());
        Assert.Contains("Snowflake", run.Output);
        Assert.Contains("Section", run.Output);
    }

    [Fact]
    public void Terms_accept_on_a_terminal_records_the_acceptance_that_later_commands_need()
    {
        using var user = new ScaiUser();

        // The acceptance prompt needs a terminal, so this goes through RunOnTerminal; "y\r" is y
        // followed by Enter as a terminal sends it.
        var accept = user.RunOnTerminal("y\r", "terms", "accept");
        // This later run has no SCAI_ACCEPT_TERMS, so its success shows that the acceptance was
        // stored.
        var settings = user.Run("settings", "get", "channel");

        Assert.True(accept.ExitCode == 0, accept.ToString());
        Assert.Contains("Terms and conditions (v3.0.0) accepted.", accept.Output);
        Assert.True(settings.ExitCode == 0, settings.ToString());
        Assert.Equal("stable", settings.Output.Trim());
    }

    [Fact]
    public void Terms_accept_declined_records_nothing()
    {
        using var user = new ScaiUser();

        var accept = user.RunOnTerminal("n\r", "terms", "accept");
        var settings = user.Run("settings", "get", "channel");

        Assert.Equal(1, accept.ExitCode);
        Assert.Contains("TRM0002", accept.Output);
        // Declining leaves the next command still blocked on missing acceptance, reported as
        // TRM0001.
        Assert.Contains("TRM0001", settings.Output);
    }

    [Fact]
    public void License_install_refuses_a_file_that_is_not_a_licence()
    {
        using var user = new ScaiUser();
        var file = Path.Combine(user.WorkDir, "not-a-licence.lic");
        File.WriteAllText(file, "this is not a licence\n");

        var install = user.Run("license", "install", "--path", file);
        // AcceptTermsByEnvironment changes this same user, so init runs with terms accepted and
        // only the missing licence can stop it.
        var init = user.AcceptTermsByEnvironment().Run("init", "-n", "demo", "-l", "SqlServer");

        Assert.Equal(1, install.ExitCode);
        Assert.Contains("Failed to activate offline license", install.Output);
        Assert.Contains("LGN0002", install.Output);
        // Nothing was installed: offline commands still find no licence.
        Assert.Contains("LGN0001", init.Output);
    }

    [Fact]
    public void License_install_requires_a_lic_file()
    {
        using var user = new ScaiUser();
        var file = Path.Combine(user.WorkDir, "licence.txt");
        File.WriteAllText(file, "this is not a licence\n");

        // Same content as the previous test but with a .txt name; the expected error is the
        // extension one, LGN0004, not the activation failure LGN0002.
        var run = user.Run("license", "install", "--path", file);

        Assert.Equal(1, run.ExitCode);
        Assert.Contains("Invalid license file extension", run.Output);
        Assert.Contains("LGN0004", run.Output);
    }
}
