// Written from their callers (no file of the first commit holds them): the issue names the PowerCenter Snowflake
// Scripting translators and SQL helpers ask for, each the 012 IssueName entry of the same meaning.
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt;

public static class InfPcIssues
{
    public const IssueName TransformationStatementConversionError = IssueName.InformaticaPcExpressionCannotBeConverted;
    public const IssueName MidPipelineControlDispatchTransformation = IssueName.TransformInfPcUpdateStrategyControlColumnDispatch;
}

public static class InfPcIssuesList
{
    public const IssueName InfJavaTransformationUnsupported = IssueName.InformaticaPcJavaTransformationUntranslatedCode;
    public const IssueName InfJavaActiveTransformation = IssueName.InformaticaPcJavaTransformationActiveMode;
    public const IssueName InfJavaOutputOnlyPort = IssueName.InformaticaPcJavaTransformationOutputOnlyPort;
    public const IssueName InfJavaUpdateStrategy = IssueName.InformaticaPcJavaTransformationUpdateStrategy;
    public const IssueName InfJavaGenerateTransaction = IssueName.InformaticaPcJavaTransformationGeneratesTransaction;
}

public static class InfPcIssueName
{
    public const IssueName UnsupportedNormalizerReset = IssueName.InformaticaPcNormalizerGkReset;
    public const IssueName UnsupportedNormalizerRestart = IssueName.InformaticaPcNormalizerGkRestart;
}

public static class DbtMappingIssues
{
    public const IssueName SqlProcessingFailedEmbedded = IssueName.InformaticaPcEmbeddedSQLCannotBeConverted;
}
