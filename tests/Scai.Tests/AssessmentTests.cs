/*
 * Runs scai assessment commands through ScaiUser against an online project made by init, whose
 * code unit registry the test writes as JSON. The registry forms a dependency chain: t1 depends on
 * nothing, f1 on t1, v1 on t1 and f1, and p1 on v1. Each test checks the exit code and then either
 * the console output or the JSON files the command writes. The Power BI test runs extract first,
 * builds an enrich manifest from the extraction's fields, and then runs enrich twice on that
 * manifest.
 */
namespace Scai.Tests;

/// <summary>
/// `scai assessment waves|waves candidates|object-exclusion|powerbi enrich` on a project whose code
/// unit registry holds a table, a function reading it, a view over both and a procedure over the view.
/// </summary>
public sealed class AssessmentTests
{
    /// <summary>
    /// Returns the user undisposed: each caller owns it through a using declaration.
    /// </summary>
    private static ScaiUser UserWithRegistry()
    {
        var user = new ScaiUser().GoOnline();
        // The project must exist before the registry is written into its .scai folder, so a failed
        // init stops the test here.
        Assert.True(user.Run("init", "-n", "demo", "-l", "SqlServer").ExitCode == 0);
        ScaiUser.WriteUserFile(Path.Combine(user.WorkDir, ".scai", "registry", "code-units.json"), """
            {"schemaVersion": 1, "codeUnits": [
             {"schemaVersion": 1, "kind": "databaseObject", "id": "00000000-0000-0000-0000-000000000001",
              "source": {"platform": "sqlServer", "database": "db1", "schema": "dbo", "name": "t1", "objectType": "table"}},
             {"schemaVersion": 1, "kind": "databaseObject", "id": "00000000-0000-0000-0000-000000000002",
              "source": {"platform": "sqlServer", "database": "db1", "schema": "dbo", "name": "f1", "objectType": "function"},
              "dependencies": {"dependsOn": [{"id": "00000000-0000-0000-0000-000000000001"}]}},
             {"schemaVersion": 1, "kind": "databaseObject", "id": "00000000-0000-0000-0000-000000000003",
              "source": {"platform": "sqlServer", "database": "db1", "schema": "dbo", "name": "v1", "objectType": "view"},
              "dependencies": {"dependsOn": [{"id": "00000000-0000-0000-0000-000000000001"}, {"id": "00000000-0000-0000-0000-000000000002"}]}},
             {"schemaVersion": 1, "kind": "databaseObject", "id": "00000000-0000-0000-0000-000000000004",
              "source": {"platform": "sqlServer", "database": "db1", "schema": "dbo", "name": "p1", "objectType": "procedure"},
              "dependencies": {"dependsOn": [{"id": "00000000-0000-0000-0000-000000000003"}]}}
            ]}
            """);
        return user;
    }

    [Fact]
    public void Waves_writes_the_waves_analysis()
    {
        using var user = UserWithRegistry();

        var run = user.Run("assessment", "waves");

        Assert.True(run.ExitCode == 0, run.ToString());
        // The file name ends in a variable part matched by the wildcard, and Assert.Single
        // requires exactly one such file.
        var analysis = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(
            Assert.Single(Directory.GetFiles(Path.Combine(user.WorkDir, "assessment"), "waves_analysis_*.json"))))!;
        // Each unit ranks after, and deploys after, the units it references: t1, f1, v1, p1.
        Assert.Equal([1, 2, 3, 4], analysis["objects"]!.AsArray().Select(o => (int)o!["rank"]!));
        // The expected ids are built by appending one digit, for example i = 3 gives
        // ...000000000003. This only works for up to nine units, and it checks the whole
        // deployment order of the first partition.
        Assert.Equal(Enumerable.Range(1, 4).Select(i => $"00000000-0000-0000-0000-00000000000{i}"),
            analysis["partitions"]![0]!["deploymentOrder"]!.AsArray().Select(id => (string)id!));
    }

    [Fact]
    public void Waves_candidates_counts_zero_for_a_tier_no_candidate_has()
    {
        using var user = UserWithRegistry();

        var run = user.Run("assessment", "waves", "candidates");

        Assert.True(run.ExitCode == 0, run.ToString());
        // The registry holds only database objects, so the bi and etl tiers must both report 0,
        // while the sql count is matched with \d+.
        Assert.Matches(@"\d+ of \d+ candidates: bi 0, etl 0, sql \d+\.", run.Output);
    }

    [Fact]
    public void Object_exclusion_analyses_a_project_with_a_function()
    {
        using var user = UserWithRegistry();

        var run = user.Run("assessment", "object-exclusion");

        Assert.True(run.ExitCode == 0, run.ToString());
        // Matches the box-drawn table row, which must report all four registry units.
        Assert.Matches(@"│ Total objects analyzed\s+│\s+4 │", run.Output);
    }

    [Fact]
    public void Powerbi_enrich_run_twice_updates_the_report_unit_it_made()
    {
        using var user = UserWithRegistry();
        // The template sits under source/BI/PowerBI, where the extract step looks for it.
        var template = Path.Combine(user.WorkDir, "source", "BI", "PowerBI", "Sales Report.pbit");
        Directory.CreateDirectory(Path.GetDirectoryName(template)!);
        // A .pbit is a zip archive. DataModelSchema is written as UTF-16 little-endian with no
        // byte order mark, and the inner using flushes the writer before the archive is closed.
        using (var archive = System.IO.Compression.ZipFile.Open(template, System.IO.Compression.ZipArchiveMode.Create))
        using (var writer = new StreamWriter(archive.CreateEntry("DataModelSchema").Open(), new System.Text.UnicodeEncoding(false, false)))
        {
            // The model names one table, t1, which is the same name as the registry table the
            // manifest links to.
            writer.Write("""{"name": "m", "model": {"tables": [{"name": "t1", "columns": [{"name": "id"}]}]}}""");
        }
        Assert.True(user.Run("assessment", "powerbi", "extract").ExitCode == 0);
        var extraction = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(
            Path.Combine(user.WorkDir, "artifacts", "assessment", "powerbi", "extraction.json")))!["reports"]![0]!;
        // The manifest copies reportKey, sourcePath and archiveSha256 from the extraction so
        // enrich can match the report. It links the report to t1's id with a reads relation. In
        // the $$ raw string, {{...}} interpolates and single braces stay literal.
        File.WriteAllText(Path.Combine(user.WorkDir, "manifest.json"), $$"""
            {"schemaVersion": 1, "extraction": {"artifactPath": "artifacts/assessment/powerbi/extraction.json", "schemaVersion": 1},
             "reports": [{"reportKey": "{{extraction["reportKey"]}}", "sourcePath": "{{extraction["sourcePath"]}}",
               "archiveSha256": "{{extraction["archiveSha256"]}}", "name": "Sales Report",
               "dependencies": [{"existingCodeUnitId": "00000000-0000-0000-0000-000000000001", "relationTypes": ["reads"]}]}]}
            """);

        var first = user.Run("assessment", "powerbi", "enrich", "--manifest", "manifest.json");
        var second = user.Run("assessment", "powerbi", "enrich", "--manifest", "manifest.json");
        var find = user.Run("code", "find");

        // The first enrich creates the report unit, and the second run on the same manifest must
        // update that unit, not add another.
        Assert.Contains("Reports: 1 created, 0 updated", first.Output);
        Assert.Contains("Reports: 0 created, 1 updated", second.Output);
        // Exactly one Sales Report row in code find shows the repeated enrich left no duplicate
        // unit.
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(find.Output, "Sales Report"));
    }
}
