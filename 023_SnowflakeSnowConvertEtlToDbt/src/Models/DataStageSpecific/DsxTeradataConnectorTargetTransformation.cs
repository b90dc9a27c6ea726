namespace Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;

/// <summary>
/// Transformation node for DataStage's Teradata Connector target (write path).
/// </summary>
public class DsxTeradataConnectorTargetTransformation : DsxWriteConnectorTargetTransformation;
