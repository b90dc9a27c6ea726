/*
 * Holds technical discovery answers, such as data source, cloud platform, region and language
 * versions, each stored as a string.
 */
namespace Snowflake.SnowConvert.SparkCommon.Contracts.Settings.TechnicalDiscovery;

public interface ITechnicalDiscoveryInformation
{
    string DataSource { get; set; }
    string MoveData { get; set; }
    string CloudPlatform { get; set; }
    string CloudRegion { get; set; }
    string SparkVersion { get; set; }
    string PythonVersion { get; set; }
    string ScalaVersion { get; set; }
    string GovernanceTool { get; set; }
    string UnitTests { get; set; }
}
