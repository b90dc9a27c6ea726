/*
 * Drives scai code commands end to end through ScaiUser. UserWithProject makes an online project
 * with init, and each test disposes it. The add tests write a SQL Server script to an input folder
 * outside the work folder, run code add, and inspect the arrange report and the folders left
 * behind. The find tests replace the registry file with hand-written JSON and match rows of the
 * printed table. The where command needs only accepted terms, not a project.
 */
namespace Scai.Tests;

/// <summary>`scai code add|find|where` in a project made by `scai init`.</summary>
public sealed class CodeTests
{
    /// <summary>
    /// A failed init fails the test with the whole run printed, because the run is passed as the
    /// assert message.
    /// </summary>
    private static ScaiUser UserWithProject()
    {
        var user = new ScaiUser().GoOnline();
        var init = user.Run("init", "-n", "demo", "-l", "SqlServer");
        Assert.True(init.ExitCode == 0, init.ToString());
        return user;
    }

    [Fact]
    public void Add_splits_the_source_into_objects_then_stops_at_the_licence_check()
    {
        using var user = UserWithProject();
        // The input folder lies under Root, outside the project's work folder, so the command must
        // copy it in.
        var input = Directory.CreateDirectory(Path.Combine(user.Root, "input")).FullName;
        // GO separates the two batches, so one file holds two objects, a table and a procedure.
        File.WriteAllText(Path.Combine(input, "objects.sql"), "CREATE TABLE dbo.t1 (id INT);\nGO\nCREATE PROCEDURE dbo.p1 AS SELECT 1;\nGO\n");

        var run = user.Run("code", "add", "-i", input);

        Assert.Contains("Code copied (1 file)", run.Output);
        // Single requires exactly one arrange report CSV.
        var report = Directory.GetFiles(Path.Combine(user.WorkDir, ".scai", "reports", "ArrangeReports"), "ArrangeReport*.csv").Single();
        var rows = File.ReadAllLines(report);
        // Each row starts with type, database, schema and name. Because the script names no
        // database, the report uses defaultdb.
        Assert.Contains(rows, row => row.StartsWith("table,defaultdb,dbo,t1,"));
        Assert.Contains(rows, row => row.StartsWith("procedure,defaultdb,dbo,p1,"));
        // The SQL engine (sql/ beside scai) starts, and the conversion stops at the licence check: this checkout holds no keys.
        Assert.Equal(1, run.ExitCode);
        Assert.Contains("CVT0007", run.Output);
    }

    [Fact]
    public void Add_run_again_after_a_stopped_add_stops_at_the_same_place_and_leaves_no_copies()
    {
        using var user = UserWithProject();
        var input = Directory.CreateDirectory(Path.Combine(user.Root, "input")).FullName;
        File.WriteAllText(Path.Combine(input, "objects.sql"), "CREATE TABLE dbo.t1 (id INT);\nGO\n");
        // source/ and artifacts/ hold files already, so the add backs source/ up and keeps artifacts/.
        ScaiUser.WriteUserFile(Path.Combine(user.WorkDir, "source", "dbo", "t0.sql"), "CREATE TABLE dbo.t0 (id INT);\n");
        // A file already in artifacts/ must survive the add.
        ScaiUser.WriteUserFile(Path.Combine(user.WorkDir, "artifacts", "keep.txt"), "x");

        var first = user.Run("code", "add", "-i", input);
        // The second run reuses the same input on the project the stopped first run left behind.
        var second = user.Run("code", "add", "-i", input);

        Assert.Contains("Backing up existing source/ to source_bkp/", first.Output);
        Assert.Equal(first.ExitCode, second.ExitCode);
        // The second run must not trip over leftovers from the first, which would show as FDS0002.
        Assert.DoesNotContain("FDS0002", second.Output);
        // After both stopped runs there is no source_bkp/ left, source_raw holds no subfolder, and
        // the earlier t0.sql is back in source/.
        Assert.False(Directory.Exists(Path.Combine(user.WorkDir, "source_bkp")));
        Assert.Empty(Directory.GetDirectories(Path.Combine(user.WorkDir, "artifacts", "source_raw")));
        Assert.True(File.Exists(Path.Combine(user.WorkDir, "source", "dbo", "t0.sql")));
    }

    [Fact]
    public void Find_with_no_limit_lists_every_matching_unit()
    {
        using var user = UserWithProject();
        // Makes 101 table units. {{i:D12}} pads the id's last group to twelve digits, for example
        // i = 7 gives 000000000007.
        var units = Enumerable.Range(1, 101).Select(i => $$"""
            {"schemaVersion": 1, "kind": "databaseObject", "id": "00000000-0000-0000-0000-{{i:D12}}",
             "source": {"platform": "sqlServer", "database": "db1", "schema": "dbo", "name": "t{{i}}", "objectType": "table"} }
            """);
        ScaiUser.WriteUserFile(Path.Combine(user.WorkDir, ".scai", "registry", "code-units.json"),
            "{\"schemaVersion\": 1, \"codeUnits\": [" + string.Join(",", units) + "]}");

        var run = user.Run("code", "find", "--no-limit");

        Assert.True(run.ExitCode == 0, run.ToString());
        // Counts the printed name cells: every one of the 101 units must appear.
        Assert.Equal(101, System.Text.RegularExpressions.Regex.Matches(run.Output, @"│ db1\.dbo\.t\d+ ").Count);
    }

    [Fact]
    public void Find_filters_the_code_unit_registry_with_a_where_clause()
    {
        using var user = UserWithProject();
        ScaiUser.WriteUserFile(Path.Combine(user.WorkDir, ".scai", "registry", "code-units.json"), """
            {"schemaVersion": 1, "codeUnits": [
             {"schemaVersion": 1, "kind": "databaseObject", "id": "11111111-1111-1111-1111-111111111111",
              "source": {"platform": "sqlServer", "database": "db1", "schema": "dbo", "name": "t1", "objectType": "table"}},
             {"schemaVersion": 1, "kind": "databaseObject", "id": "22222222-2222-2222-2222-222222222222",
              "source": {"platform": "sqlServer", "database": "db1", "schema": "dbo", "name": "p1", "objectType": "procedure"}}
            ]}
            """);

        // The filter reaches into the nested source object through a dotted path.
        var run = user.Run("code", "find", "--where", "source.objectType = 'procedure'");

        Assert.True(run.ExitCode == 0, run.ToString());
        // Only the procedure's row matches, showing its id, qualified name and its type written as
        // Procedure.
        Assert.Matches(@"│ 22222222-2222-2222-2222-222222222222 │ db1\.dbo\.p1\s+│ Procedure", run.Output);
        Assert.DoesNotContain("db1.dbo.t1", run.Output);
    }

    [Fact]
    public void Find_without_a_registry_fails_with_CRG1001()
    {
        using var user = UserWithProject();

        // No registry file was written, so find has nothing to read.
        var run = user.Run("code", "find");

        Assert.Equal(1, run.ExitCode);
        Assert.Contains("CRG1001", run.Output);
        // Both messages name the work folder as the registry location that was searched.
        Assert.Contains($"Registry not found at the specified path '{user.WorkDir}'", run.Output);
        Assert.Contains($"No code unit registry in '{user.WorkDir}'", run.Output);
    }

    [Fact]
    public void Where_prints_the_filter_syntax_reference()
    {
        // Terms are accepted without going online or making a project, and where still succeeds.
        using var user = new ScaiUser().AcceptTermsByEnvironment();

        var run = user.Run("code", "where");

        Assert.True(run.ExitCode == 0, run.ToString());
        Assert.Contains("[NOT] LIKE 'pattern'", run.Output);
        Assert.Contains("IS [NOT] NULL", run.Output);
    }
}
