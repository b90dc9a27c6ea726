namespace Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;
/// <summary>IBM ConnectorPX (Oracle Enterprise) target; rendered as dbt write hooks.</summary>
public class DsxOracleConnectorTargetTransformation : DsxWriteConnectorTargetTransformation;
