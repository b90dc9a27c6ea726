/*
 * Each test makes a SqlServer project, runs profile subcommands in it and checks the console
 * output and, for create and remove, the profiles.local.yaml file under the project's
 * .scai/config. CreateDev is the shared setup for list, show and remove: it makes profile dev on
 * the Snowflake connection default, with no source connection and the description my dev, and
 * fails the test if that does not exit 0.
 */
namespace Scai.Tests;

/// <summary>`scai profile create|list|show|remove`: personal profiles in .scai/config/profiles.local.yaml.</summary>
public sealed class ProfileTests
{
    private static ScaiUser UserWithProject()
    {
        var user = new ScaiUser().GoOnline();
        var init = user.Run("init", "-n", "demo", "-l", "SqlServer");
        Assert.True(init.ExitCode == 0, init.ToString());
        return user;
    }

    private static void CreateDev(ScaiUser user)
    {
        // --no-source-connection spares the profile a source connection; default has to be an
        // existing Snowflake connection, as the nosuch case shows.
        var create = user.Run("profile", "create", "dev", "--snowflake-connection", "default", "--no-source-connection", "--description", "my dev");
        Assert.True(create.ExitCode == 0, create.ToString());
    }

    private string ProfilesFile(ScaiUser user) => Path.Combine(user.WorkDir, ".scai", "config", "profiles.local.yaml");

    [Fact]
    public void Create_stores_the_profile()
    {
        using var user = UserWithProject();

        var run = user.Run("profile", "create", "dev", "--snowflake-connection", "default", "--no-source-connection", "--description", "my dev");

        Assert.True(run.ExitCode == 0, run.ToString());
        Assert.Contains("Created profile 'dev'.", run.Output);
        var profiles = File.ReadAllText(ProfilesFile(user));
        // Only substrings are checked, so the YAML layout itself is not pinned.
        Assert.Contains("dev", profiles);
        Assert.Contains("my dev", profiles);
    }

    [Fact]
    public void Create_refuses_a_Snowflake_connection_that_does_not_exist()
    {
        using var user = UserWithProject();

        var run = user.Run("profile", "create", "dev", "--snowflake-connection", "nosuch", "--no-source-connection");

        Assert.Equal(1, run.ExitCode);
        Assert.Contains("PFL0006", run.Output);
        Assert.Contains("Connection 'nosuch' referenced by profile 'dev' not found", run.Output);
        // The refusal has to come before anything reports a created profile.
        Assert.DoesNotContain("Created profile", run.Output);
    }

    [Fact]
    public void List_shows_the_profiles()
    {
        using var user = UserWithProject();
        CreateDev(user);

        var run = user.Run("profile", "list");

        Assert.True(run.ExitCode == 0, run.ToString());
        // The row reads dev, an empty cell for the missing source connection, then default.
        Assert.Matches(@"│ dev\s+│\s+│ default\s+│", run.Output);
    }

    [Fact]
    public void Show_prints_one_profile()
    {
        using var user = UserWithProject();
        CreateDev(user);

        var run = user.Run("profile", "show", "dev");

        Assert.True(run.ExitCode == 0, run.ToString());
        Assert.Contains("Name: dev", run.Output);
        Assert.Contains("Snowflake connection: default", run.Output);
        Assert.Contains("Description: my dev", run.Output);
    }

    [Fact]
    public void Show_prints_square_brackets_as_written()
    {
        using var user = UserWithProject();
        var create = user.Run("profile", "create", "dev", "--snowflake-connection", "default", "--no-source-connection", "--description", "my [dev] box");
        Assert.True(create.ExitCode == 0, create.ToString());

        var run = user.Run("profile", "show", "dev");

        Assert.True(run.ExitCode == 0, run.ToString());
        // Brackets in the description have to come back in the output exactly as typed.
        Assert.Contains("Description: my [dev] box", run.Output);
    }

    [Fact]
    public void Remove_deletes_the_profile()
    {
        using var user = UserWithProject();
        CreateDev(user);

        var run = user.Run("profile", "remove", "dev");

        Assert.True(run.ExitCode == 0, run.ToString());
        Assert.Contains("Removed profile 'dev'.", run.Output);
        // No occurrence of dev may remain, which also rules out the description my dev.
        Assert.DoesNotContain("dev", File.ReadAllText(ProfilesFile(user)));
    }
}
