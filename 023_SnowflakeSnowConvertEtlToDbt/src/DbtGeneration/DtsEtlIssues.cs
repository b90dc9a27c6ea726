// Written from its caller (no file of the first commit holds it): InfPcJavaTransformationTranslator's issue names, the
// 012 IssueName entry of the same meaning.
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

public static class DtsEtlIssues
{
    public const IssueName EtlJavaTransformationUsesConstantValue = IssueName.InformaticaPcJavaTransformationUntranslatedCode;
    public const IssueName EtlJavaTransformationActiveModeNotSupported = IssueName.InformaticaPcJavaTransformationActiveMode;
    public const IssueName EtlJavaTransformationOutputOnlyPorts = IssueName.InformaticaPcJavaTransformationOutputOnlyPort;
    public const IssueName EtlJavaTransformationDmlInstructionsNotSupported = IssueName.InformaticaPcJavaTransformationUpdateStrategy;
    public const IssueName EtlJavaTransformationManualCodeRequired = IssueName.InformaticaPcJavaTransformationGeneratesTransaction;
}
