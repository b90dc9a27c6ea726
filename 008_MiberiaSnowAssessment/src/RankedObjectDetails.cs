/*
 * Holds a file path with begin and end positions for one side of a ranked object; positions equal
 * to zero are left out of JSON output.
 */
using System.Text.Json.Serialization;

namespace Miberia.Snow.Assessment;

public class RankedObjectDetails(string file, int beginsAt = 0, int endsAt = 0)
{
    public string File { get; set; } = file;

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public int BeginsAt { get; } = beginsAt;

    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public int EndsAt { get; } = endsAt;
}
