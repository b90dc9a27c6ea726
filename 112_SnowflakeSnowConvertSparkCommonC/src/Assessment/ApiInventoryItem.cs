/*
 * Abstract base for API-usage inventory rows. It adds core-version, technology, automation and
 * mapping-status fields to the usage row, and hands its seven constructor arguments unchanged to
 * the base constructor.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

public abstract class ApiInventoryItem : UsagesInventoryItem, IApiInventoryItem
{
    public string SnowConvertCoreVersion { get; init; } = string.Empty;
    public string Technology { get; init; } = string.Empty;

    protected ApiInventoryItem() : base(){}

    protected ApiInventoryItem(string element,
        string projectId,
        string fileId,
        int count,
        string sessionId, string line, string executionId
    ) : base(element, projectId,fileId,count,sessionId, line, executionId)
    {
    }

    /// <summary>
    /// No default here, so it stays null unless an object initializer sets it.
    /// </summary>
    public string Automated { get; init; }
    public MappingStatusKind MappingStatus { get; init; }
}
