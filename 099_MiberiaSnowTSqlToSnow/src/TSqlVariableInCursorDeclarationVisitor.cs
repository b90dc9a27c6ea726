using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>Detects variables used in cursor declarations.</summary>
[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class TSqlVariableInCursorDeclarationVisitor
    : SqlAbstractVariableInCursorDeclarationVisitor<TSqlPreConversionAssessmentContext>
{
}
