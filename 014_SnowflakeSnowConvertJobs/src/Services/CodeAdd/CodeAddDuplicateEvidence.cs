using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>
/// One input file that held a copy of a duplicated object, with the database the file declares.
/// </summary>
/// <param name="Path">Input relative path (POSIX), like every other relative path in the run.</param>
/// <param name="Database">Database the file declares already, or <c>null</c> when it has none.</param>
/// <param name="DatabaseSource"><c>"file"</c> for a USE in the file, <c>"unknown"</c> when it isn't there.</param>
public sealed record DuplicateCopyInput(string Path, string? Database, string DatabaseSource);

/// <summary>
/// One distinct copy of a duplicated object, with the files holding it byte for byte.
/// </summary>
/// <param name="Path">Copy location: where it already is when it seeds the project, else the first input path.</param>
/// <param name="Origin"><c>"project"</c> when the copy already lives in the project, else <c>"input"</c>.</param>
/// <param name="Inputs">The input files holding this exact content.</param>
/// <param name="ContentHash">SHA-256 of the copy's content (main file only for a Snowform setup script), lowercase hex.</param>
/// <param name="Lines">Line count of the copy, excluding its database header and GO lines, as AssessmentReportVersion16.</param>
/// <param name="DifferingLines">Lines that differ from the group's first copy, as AssessmentReportVersion16's Lines_Difference_Count: shifted lines count twice, missing lines count once.</param>
public sealed record DuplicateCopyEvidence(
    string Path,
    string Origin,
    IReadOnlyList<DuplicateCopyInput> Inputs,
    string ContentHash,
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)] int Lines,
    [property: JsonIgnore(Condition = JsonIgnoreCondition.Never)] int DifferingLines
)
{
    public override string ToString()
    {
        // A project copy is described by origin alone; an input copy lists every input file
        // holding those bytes, joined with "or".
        var where =
            Origin == "project" ? "already in the project"
            : Inputs.Count == 0 ? "no input file holds it"
            : "from " + string.Join(" or ", Inputs.Select(i => $"{i.Path} (database {i.Database ?? "unknown"}, {i.DatabaseSource})"));
        // Zero differing lines means this copy's definition matches the first copy, for example
        // the first copy itself.
        var difference = DifferingLines switch
        {
            0 => "same definition as the first copy",
            1 => "1 line differs from the first copy",
            _ => $"{DifferingLines} lines differ from the first copy",
        };
        // Singular "line" only when the count is exactly 1; zero reads "0 lines".
        return $"{Path}: {where}; {Lines} {(Lines == 1 ? "line" : "lines")}, {difference}";
    }
}

/// <summary>
/// One duplicated object: each distinct copy with the input files holding it.
/// </summary>
/// <param name="ObjectType">SQL object type, lowercase.</param>
/// <param name="Id">Qualified object name, as Code Add reports it.</param>
/// <param name="Database">Database the object duplicates in: the project's when resolved, else the shared one from the object itself or its inputs, else <c>null</c>. Independent of its seed policy.</param>
/// <param name="DatabaseStatus"><c>"resolved"</c>, <c>"file"</c>, <c>"conflict"</c> (in its inputs, across projects, or within a Snowform setup script), or <c>"unknown"</c>.</param>
public sealed record DuplicateGroupEvidence(
    string ObjectType,
    string Id,
    string? Database,
    string DatabaseStatus,
    IReadOnlyList<DuplicateCopyEvidence> Copies
)
{
    public override string ToString()
    {
        // Trimmed so an empty type or id leaves no stray space in the label.
        var label = (ObjectType + " " + Id).Trim();
        // An "unknown" status prints "unknown" even when a database value is set; any other status
        // prints the value as stored, which may be empty when it is null.
        var database = DatabaseStatus == "unknown" ? "unknown" : Database;
        return $"{label} (database {database}): {string.Join(" | ", Copies.Select(c => c.ToString()))}";
    }
}
