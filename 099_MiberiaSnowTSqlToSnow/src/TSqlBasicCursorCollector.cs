/*
 * Exports a collector that matches SqlCursorDeclare nodes and supplies only the key under which
 * the inherited TSqlBaseAssessmentCollector records them.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// Populates <c>AssessmentContractData["BasicCursor"]</c> with
/// T-SQL cursor declarations.
/// </summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TSqlBasicCursorCollector
    : TSqlBaseAssessmentCollector<SqlCursorDeclare>
{
    protected override string Key => "BasicCursor";
}
