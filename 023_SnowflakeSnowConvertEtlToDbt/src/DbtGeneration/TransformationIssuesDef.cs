// Written from its callers (no file of the first commit holds it): InformaticaExpressionTranslator's INSTR issue
// names, each the 012 IssueName entry of the same meaning.
using Miberia.Snow.Issues;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration;

public static class TransformationIssuesDef
{
    public const IssueName InstrParametersModified = IssueName.InformaticaPcInstrNegativeStartPosition;
    public const IssueName InstrUsageModified = IssueName.InstrNonBinaryComparisonNotSupported;
}
