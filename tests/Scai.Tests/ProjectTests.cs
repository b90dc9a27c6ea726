/*
 * Each test runs scai init as a fresh GoOnline user, or starts from UserWithProject's SqlServer
 * project named demo, then checks project.yml, the folders init makes, or the text of project
 * info, status and doctor.
 */
namespace Scai.Tests;

/// <summary>`scai init` in an empty folder and `scai project info|status|doctor` on the project it makes.</summary>
public sealed class ProjectTests
{
    private static ScaiUser UserWithProject()
    {
        var user = new ScaiUser().GoOnline();
        // A failed init stops the test here, so later failures point at the command under test.
        var init = user.Run("init", "-n", "demo", "-l", "SqlServer");
        Assert.True(init.ExitCode == 0, init.ToString());
        return user;
    }

    [Fact]
    public void Init_creates_the_project_in_the_empty_folder()
    {
        using var user = new ScaiUser().GoOnline();

        var run = user.Run("init", "-n", "demo", "-l", "SqlServer");

        Assert.True(run.ExitCode == 0, run.ToString());
        Assert.Contains("Project created successfully", run.Output);
        var projectFile = File.ReadAllText(Path.Combine(user.WorkDir, ".scai", "config", "project.yml"));
        Assert.Contains("project_name: demo", projectFile);
        Assert.Contains("source_language: SqlServer", projectFile);
        // Besides .scai/config/project.yml, init makes source, snowflake and artifacts in the work
        // folder; the folder name is the assertion message.
        foreach (var folder in new[] { "source", "snowflake", "artifacts" })
        {
            Assert.True(Directory.Exists(Path.Combine(user.WorkDir, folder)), folder);
        }
    }

    [Fact]
    public void Init_refuses_a_folder_that_holds_a_project()
    {
        using var user = UserWithProject();

        var run = user.Run("init", "-n", "other", "-l", "Oracle");

        // The second init, with another name and dialect, exits 1 with PRJ0001 and leaves the
        // first project's source_language as it was.
        Assert.Equal(1, run.ExitCode);
        Assert.Contains("PRJ0001", run.Output);
        Assert.DoesNotContain("Project created successfully", run.Output);
        Assert.Contains("source_language: SqlServer", File.ReadAllText(Path.Combine(user.WorkDir, ".scai", "config", "project.yml")));
    }

    [Fact]
    public void Project_info_shows_the_project_and_its_connections()
    {
        using var user = UserWithProject();

        var run = user.Run("project", "info");

        Assert.True(run.ExitCode == 0, run.ToString());
        Assert.Contains("demo", run.Output);
        Assert.Contains("SqlServer", run.Output);
        // No Snowflake connection was given to init, so its name shows as undefined.
        Assert.Matches(@"│ Snowflake connection name\s+│ undefined", run.Output);
    }

    [Fact]
    public void Project_info_reads_a_local_defaults_file_that_holds_only_a_comment()
    {
        using var user = UserWithProject();
        // A project.local.yml holding only a YAML comment has no settings, and info still has to
        // read it and succeed.
        File.WriteAllText(Path.Combine(user.WorkDir, ".scai", "config", "project.local.yml"), "# my local settings\n");

        var run = user.Run("project", "info");

        Assert.True(run.ExitCode == 0, run.ToString());
        Assert.Contains("demo", run.Output);
    }

    [Fact]
    public void Project_status_reports_an_empty_registry()
    {
        using var user = UserWithProject();

        var run = user.Run("project", "status");

        Assert.True(run.ExitCode == 0, run.ToString());
        // No registry file exists yet, so status says it is not initialized and counts 0 of 0 code
        // units.
        Assert.Contains("Registry not initialized.", run.Output);
        Assert.Matches(@"│ Code units with issues\s+│ 0 of 0", run.Output);
        Assert.Matches(@"│ Registered\s+│\s+0 │ No code units in registry", run.Output);
    }

    [Fact]
    public void Project_doctor_checks_folders_registry_and_connections()
    {
        using var user = UserWithProject();

        var run = user.Run("project", "doctor");

        Assert.True(run.ExitCode == 0, run.ToString());
        Assert.Contains("Snowflake connection 'default' is defined", run.Output);
        Assert.Contains("The code unit registry is not set up yet.", run.Output);
        // The warning count is left open; only zero problems is required.
        Assert.Matches(@"Summary: 0 problem\(s\), \d+ warning\(s\)", run.Output);
    }
}
