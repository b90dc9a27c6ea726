/*
 * Exports the shared variable-in-cursor-declaration assessment visitor for
 * TdPreConversionAssessmentContext; it adds no logic of its own.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.T12ToSnow
{
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TdVariableInCursorDeclarationVisitor : SqlAbstractVariableInCursorDeclarationVisitor<TdPreConversionAssessmentContext>
    {
    }
}
