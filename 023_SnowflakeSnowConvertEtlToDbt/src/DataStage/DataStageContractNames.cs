/*
 * String keys that name DataStage conversion contracts, such as the DSX-to-dbt path, the reports
 * service, pre-conversion assessment and the output target.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

public static class DataStageContractNames
{
    public const string DataStageDsxToDbt = "DsxToDbt";

    public const string DataStageReportsService = "DATASTAGE_REPORTS_SERVICE";

    public const string DataStageToDbt = "DataStageToDbt";

    public const string DataStagePreConversionAssessment = "DataStagePreConversionAssessment";

    public const string DataStageOutputTarget = "DataStageOutputTarget";
}
