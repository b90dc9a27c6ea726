using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Snowflake.SnowConvert.Assessment.Services.Waves.Candidates;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;
using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Assessment.Services.Waves.Coverage;

/// <summary>
/// The subject words picked from an object's name.
/// </summary>
/// <param name="Primary">The first subject word.</param>
/// <param name="Secondary">The second subject word — absent when the name has only one.</param>
internal sealed record WaveSubject(string Primary, string? Secondary);

/// <summary>
/// Derives the subject of an object from its name, and for an ETL package the folder
/// of the process it belongs to.
/// </summary>
internal static class WaveSubjects
{
    /// <summary>Tokens that carry no identity: schema/structure layers and build words.</summary>
    private static readonly HashSet<string> LayerWords = new(StringComparer.Ordinal)
    {
        "b", "sw", "lf", "lr", "le", "lv", "sf", "z", "aw", "ah", "h", "n", "v",
        "wrk", "work", "ref", "src", "di", "vw", "vwt", "view", "views",
        "tbl", "tb", "t", "tmp", "temp", "stg", "stage", "staging",
        "f", "fct", "fact", "d", "dim", "sp", "usp", "proc", "prc", "p", "fn", "fnc", "func", "udf",
        "tf", "m", "mv", "mvw", "lk", "lkp", "lu", "luv", "ljv", "x", "w", "s", "r", "l", "ods", "edw",
        "dw", "dwh", "dm", "int", "rpt", "wf", "wkf", "wflow", "mpg", "map", "mapping", "sess", "mplt", "job", "pkg", "dtsx", "sql", "qry", "tab","idx", "seq", "trg", "trig", "macro", "mcr", "ldb", "db", "dbo", "the", "of", "and", "for", "to", "by", "from", "on", "in", "all", "main", "new", "old", "cur", "curr",
    };

    /// <summary>Action verbs — when one opens the name it is the process, not the subject.</summary>
    private static readonly HashSet<string> VerbWords = new(StringComparer.Ordinal)
    {
        "load", "loads", "loader", "ld", "extract", "ext", "insert", "ins", "update", "upd", "upsert",
        "delete", "del", "merge", "get", "set", "populate", "pop", "refresh", "build", "create",
        "generate", "gen", "process", "run", "calc", "calculate", "transform", "copy", "move", "send",
        "receive", "import", "export", "daily", "weekly", "monthly", "hourly", "hist", "history",
        "incr", "full", "delta",
    };

    /// <summary>Folders that say nothing about which process owns a package.</summary>
    internal static readonly HashSet<string> GenericFolders = new(StringComparer.OrdinalIgnoreCase)
    {
        "source", "sources", "src", "etl", "_etl", "ssis", "informatica", "packages", "package", "scripts", "script",
    };

    /// <summary>
    /// The subject for a code unit, from its display name — up to two distinct subject words.
    /// </summary>
    public static WaveSubject? FromName(CodeUnit unit)
    {
        // Filtering runs before Distinct and Take, so layer and verb tokens never use up one of
        // the two slots; the sets compare ordinally, so words from CandidateNames must already be
        // in their lower-case form to be dropped.
        List<string> words = CandidateNames.Words(CandidateNames.BareName(WaveUnitFacts.DisplayName(unit)))
            .Where(IsSubjectWord)
            .Distinct(StringComparer.Ordinal)
            .Take(2)
            .ToList();

        // A name made only of layer, verb or short tokens has no subject and returns null rather
        // than an empty record.
        return words.Count == 0 ? null : new(words[0], words.Count > 1 ? words[1] : null);
    }

    /// <summary>
    /// The ETL package's process folder — for DataStage the job name's prefix before the first dot
    /// ('ABC.…-NN' → ABC), otherwise the source path's DIRECT parent unless that is a generic folder.
    /// </summary>
    public static string? EtlFolder(CodeUnit unit)
    {
        // Only packages and processes carry a process folder; every other kind returns null.
        if (unit.Kind is not (CodeUnitKind.Package or CodeUnitKind.Process))
        {
            return null;
        }

        // DataStage: the folder lives in the job NAME ('ABC.JOB X.0010-03-LOAD' → ABC).
        if (unit.Source?.Platform == SourcePlatform.DataStage && unit.Source.Name is { } dataStageName)
        {
            int dot = dataStageName.IndexOf('.');
            // A dot at position 0 leaves an empty prefix, so such names fall through to the source
            // path instead.
            if (dot > 0)
            {
                return dataStageName[..dot].Trim();
            }
        }

        // When a DataStage name has no usable dot, the file path is the fallback.
        string? path = unit.Files?.Source?.Path;
        if (string.IsNullOrWhiteSpace(path))
        {
            return null;
        }

        // Backslashes are normalised first so Windows-style paths split the same way, and a
        // trailing slash is trimmed so it is not read as an empty file name; e.g.
        // 'etl\Sales\load.dtsx' gives 'Sales'.
        string folder = Path.GetFileName(Path.GetDirectoryName(path.Replace('\\', '/').TrimEnd('/')) ?? string.Empty);
        // Generic folders are compared ignoring case, so 'SSIS' and 'ssis' are both rejected.
        return string.IsNullOrWhiteSpace(folder) || GenericFolders.Contains(folder) ? null : folder;
    }

    /// <summary>A subject is a short all-letters token that is neither a layer nor a verb.</summary>
    private static bool IsSubjectWord(string word) => word.Length >= 2 && word.All(char.IsAsciiLetter) && !LayerWords.Contains(word) && !VerbWords.Contains(word);
}
