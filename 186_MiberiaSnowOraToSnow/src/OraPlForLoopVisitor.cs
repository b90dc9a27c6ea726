/*
 * Applies the shared loop visitor to PL/SQL FOR loop statements with the Oracle assessment
 * context, adding nothing of its own.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common.Delegates.PreConversionAssessment;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraPlForLoopVisitor : SqlAbstractLoopVisitor<OraPlForLoopStatement, OraPreConversionAssessmentContext>
    {

    }
}
