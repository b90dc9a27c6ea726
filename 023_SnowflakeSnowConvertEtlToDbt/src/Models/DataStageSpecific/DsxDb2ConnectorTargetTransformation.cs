namespace Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;
/// <summary>IBM ConnectorPX (DB2) target; rendered as dbt write hooks.</summary>
public class DsxDb2ConnectorTargetTransformation : DsxWriteConnectorTargetTransformation;
