/*
 * Records the outcome of accepting code objects: counts of accepted and failed items, the matching
 * entries and errors, a total and an error flag.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Jobs.Services.FileManagement;

public class CodeAcceptResult
{
    public int Accepted { get; set; }
    public int Failed { get; set; }
    public int Total => Accepted + Failed;
    public List<AcceptedEntry> AcceptedEntries { get; set; } = new();
    public List<ObjectAcceptError> Errors { get; set; } = new();
    public bool HasErrors => Errors.Count > 0;
}
