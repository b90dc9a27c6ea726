/*
 * Counts procedure declare-section bodies through the shared function-element collector under the
 * SQL-language-functions report key.
 */
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraSqlFunctionCollector
    : OraBaseFunctionElementCollector<OraPlProcedureDeclareSectionBody>
{
    protected override string Key => ReportFieldKey.SqlLanguageFunctions;
}
