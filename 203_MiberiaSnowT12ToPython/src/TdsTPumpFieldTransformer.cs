using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Python.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToPython;

[Export("Script->Python", typeof(IExtensibleAstDelegate))]
public class TdsTPumpFieldTransformer :
    TdBaseTransformAstDelegate<TdsTPumpField, T12ToPythonContext>
{
    /// <summary>
    /// Applies only while the current output file is Python.
    /// </summary>
    protected override bool IsApplicable(TdsTPumpField delegator, T12ToPythonContext context)
    {
        return context.CurrentFileLanguage == FileExtensions.TPump;
    }

    protected override void Transform(TdsTPumpField node, IBuilderSlot target, T12ToPythonContext ctx)
    {
        // Nothing is emitted for a field. It is only recorded for assessment with Migrated status (its layout emits its code).
        node.MarkTransformation(
            ctx,
            AssessmentStatus.Migrated);
    }
}
