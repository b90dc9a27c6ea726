using System.ComponentModel;
using Snowflake.SnowConvert.Jobs.Services.CodeAdd;
using Spectre.Console;
using Spectre.Console.Cli;

namespace Snowflake.SnowConvert.Cli.Commands.Code;

/// <summary>
/// Holds only option bindings and validation; the adding, database assignment and deduplication are
/// carried out by the services that consume these values.
/// </summary>
[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
public class AddSettings : CommandSettings
{
    /// <summary>
    /// The path to the source file or directory to add to the project.
    /// </summary>
    [CommandOption("-i|--input-path <INPUT_PATH>")]
    [Description("Path to a source code file or directory to add to the project")]
    public required string InputPath { get; set; }

    /// <summary>
    /// Whether to overwrite existing files in the project's Source folder if there are any conflicts
    /// with the files being added.
    /// </summary>
    [CommandOption("--overwrite")]
    [Description("Overwrite existing files in the project's Source folder if they conflict with files being added")]
    public bool Overwrite { get; set; } = false;

    /// <summary>
    /// Whether to skip the arrange/split phase (for already-split source code).
    /// When true, skips assessment and arrange phases and proceeds directly to code unit registry generation.
    /// This also marks the project to use the new folder structure.
    /// </summary>
    [CommandOption("--code-already-split|--skip-split")]
    [Description("Skip the arrange/split phase when source code is already split. Proceeds directly to code unit registry generation and marks the project to use the new folder structure.")]
    [DefaultValue(false)]
    public bool CodeAlreadySplit { get; set; } = false;

    /// <summary>
    /// The source identifier for multi-source projects. Defaults to the machine hostname if not specified.
    /// </summary>
    [CommandOption("--source-id <SOURCE_ID>")]
    [Description("Source identifier for multi-source projects (default: local hostname)")]
    public string? SourceId { get; set; }

    /// <summary>
    /// SQL Server only: the database assigned to every input file that does
    /// not declare its own database with USE. When omitted, such files are
    /// assigned defaultdb.
    /// </summary>
    [CommandOption("--database <NAME>")]
    [Description("SQL Server: the database every input file that does not declare its own (USE) belongs to. Without it, objects of such files go to defaultdb.")]
    public string? Database { get; set; }

    /// <summary>
    /// SQL Server only: a JSON file assigning databases per input path:
    /// { "databases": [ { "path": "&lt;pattern&gt;", "database": "&lt;name&gt;" } ] }.
    /// Patterns are relative to the input root: * and ? stay within one folder,
    /// ** spans folders, and a folder covers everything under it. The first
    /// matching rule wins; a file matching no rule gets --database. A rule that
    /// matches no file fails the add.
    /// </summary>
    [CommandOption("--database-map <FILE>")]
    [Description("SQL Server: a JSON file assigning databases per input path, {\"databases\": [{\"path\": \"<pattern>\", \"database\": \"<name>\"}]}. Patterns are relative to the input root (* and ? stay in one folder, ** spans folders, a folder covers everything under it); the first matching rule wins, then --database. A rule that matches no file fails the add.")]
    public string? DatabaseMap { get; set; }

    /// <summary>
    /// With --database/--database-map: print the database each input file
    /// would receive, without changing anything.
    /// </summary>
    [CommandOption("--dry-run")]
    [Description("With --database or --database-map: show the database each input file would get, and change nothing.")]
    [DefaultValue(false)]
    public bool DryRun { get; set; } = false;

    /// <summary>
    /// What to do with an object defined in more than one file when no --keep
    /// names its copy. <see cref="CodeAddDedupMode.KeepFirst"/> ("keep-first",
    /// otherwise the add fails) adds one file of each such object and leaves
    /// the other copies out.
    /// </summary>
    [CommandOption("--dedup <MODE>")]
    [Description("When an object is defined in more than one file and no --keep names its copy: 'keep-first' adds one file of each object (one already in the project, else the first by path) and leaves the others out. Without it the add fails, nothing is added, and the error lists every copy with its input file, database and content hash.")]
    public string? Dedup { get; set; }

    /// <summary>
    /// Only the exact, case-sensitive string "keep-first" selects KeepFirst; anything else,
    /// including null, maps to Error, so the add fails on duplicates unless keep-first was asked
    /// for.
    /// </summary>
    public CodeAddDedupMode DedupMode => Dedup switch
    {
        "keep-first" => CodeAddDedupMode.KeepFirst,
        _ => CodeAddDedupMode.None,
    };

    /// <summary>
    /// Rejects an unknown --dedup value up front so a typo such as "Keep-First" is reported instead
    /// of quietly falling back to Error mode through DedupMode.
    /// </summary>
    public override ValidationResult Validate()
    {
        // The comparison is ordinal to match the switch in DedupMode exactly; a looser comparison
        // here would pass values that DedupMode then treats as Error.
        if (Dedup is not null && !string.Equals(Dedup, "keep-first", StringComparison.Ordinal))
        {
            // The message echoes the bad value so the user can see what was received, for example
            // "--dedup must be 'keep-first' (got 'first')."
            return ValidationResult.Error($"--dedup must be 'keep-first' (got '{Dedup}').");
        }
        return ValidationResult.Success();
    }

    /// <summary>
    /// Informatica only. The directory substituted for <c>$PMRootDir</c>
    /// during arrangement; parameter file references are resolved under it and
    /// the resolved values are embedded in the arranged code.
    /// </summary>
    [CommandOption("--resolve-informatica-parameters-pm-root <DIR>")]
    [Description("Directory substituted for $PMRootDir while arranging Informatica PowerCenter XML. Parameter Filename references are resolved under this directory and those values are baked into the arranged XML.")]
    public string? ResolveInformaticaParametersPmRoot { get; set; }

    /// <summary>
    /// For each object defined in more than one file, the copy to add, named
    /// by its path relative to the input root (source/&lt;path&gt; for a copy
    /// already in the project). Repeat once per object.
    /// </summary>
    [CommandOption("--keep <INPUT_PATH>")]
    [Description("When an object is defined in more than one file: the input path (relative to the input root) of the copy to add; the other copies are left out and recorded. Repeat once per object. Use source/<path> to keep a copy already in the project.")]
    public string[] Keep { get; set; } = [];
}
