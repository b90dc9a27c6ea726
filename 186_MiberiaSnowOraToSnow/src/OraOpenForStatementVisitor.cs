/*
 * Applies the shared open-cursor visitor to OPEN ... FOR statements, with no logic of its own.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraOpenForStatementVisitor : BaseOpenCursorVisitor<OraPlOpenForStatement>
    {
    }
}
