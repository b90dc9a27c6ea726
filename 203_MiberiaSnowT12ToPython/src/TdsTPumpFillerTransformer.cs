/*
 * Registers a delegate for TPump filler nodes through MEF under the Script->Python key. The
 * delegate writes no Python at all and only records each filler in the assessment as Migrated. It
 * acts only when the file being converted is a TPump script. For any other file language,
 * IsApplicable returns false and the node is not handled by this delegate.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Python.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToPython;

[Export("Script->Python", typeof(IExtensibleAstDelegate))]
public class TdsTPumpFillerTransformer :
    TdBaseTransformAstDelegate<TdsTPumpFiller, T12ToPythonContext>
{
    protected override bool IsApplicable(TdsTPumpFiller delegator, T12ToPythonContext context)
    {
        return context.CurrentFileLanguage == FileExtensions.TPump;
    }

    protected override void Transform(TdsTPumpFiller node, IBuilderSlot target, T12ToPythonContext ctx)
    {
        // Fillers produce no code and are only marked with Migrated assessment status.
        node.MarkTransformation(
            ctx,
            AssessmentStatus.Migrated);
    }
}
