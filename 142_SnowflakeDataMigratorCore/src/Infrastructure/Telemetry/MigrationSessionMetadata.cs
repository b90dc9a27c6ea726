/*
 * Records a migration session's id, platform, table count and UTC start time once, and flattens
 * them into string properties for telemetry events.
 */
namespace Snowflake.DataMigrator.Core.Infrastructure.Telemetry;

public class MigrationSessionMetadata
{
    public string SessionId { get; }
    public string Platform { get; }
    public int TableCount { get; }
    public DateTime StartTime { get; }
    
    public MigrationSessionMetadata(MigrationSettings migrationSettings, string sessionId)
    {
        SessionId = sessionId;
        Platform = migrationSettings.Platform;
        TableCount = migrationSettings.Tables.Count;
        // Taken at construction, so the start time is when this object was created, not when an
        // event is sent.
        StartTime = DateTime.UtcNow;
    }

    public Dictionary<string, string> ToDictionary()
    {
        // Returns a new dictionary on each call, so callers can add keys freely. Format "O" keeps
        // full precision and the UTC marker.
        return new Dictionary<string, string>
        {
            ["SessionId"] = SessionId,
            ["Platform"] = Platform,
            ["TableCount"] = TableCount.ToString(),
            ["StartTime"] = StartTime.ToString("O")
        };
    }
}
