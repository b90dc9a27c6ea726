/*
 * Counts FOR loop statements through the shared function-element collector under the
 * "FunctionLoopOccurrences" key.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraPlFunctionForLoopCollector
    : OraBaseFunctionElementCollector<OraPlForLoopStatement>
{
    protected override string Key => "FunctionLoopOccurrences";
}
