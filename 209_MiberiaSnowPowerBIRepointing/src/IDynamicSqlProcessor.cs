/*
 * Contract for moving parameters and concatenated variables out of code into name-to-text
 * mappings, then putting them back into the processed code.
 */
namespace Miberia.Snow.PowerBIRepointing;

public interface IDynamicSqlProcessor
{
    Dictionary<string, string> ReplaceParams(string code, out string changedParamsCode);
    string ReinsertParamsInCode(string code, Dictionary<string, string> paramsMapping);
    Dictionary<string, string> ExtractSqlFromConcatenation(string concatenationExpression, out string extractedSql);
    string ReinsertConcatenationVarsInCode(string wrappedSql, Dictionary<string, string> concatMapping);
}
