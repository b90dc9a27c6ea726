namespace Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;
/// <summary>DataStage DSN-backed ODBC connector target rendered as dbt write hooks.</summary>
public class DsxOdbcConnectorTargetTransformation : DsxWriteConnectorTargetTransformation;
