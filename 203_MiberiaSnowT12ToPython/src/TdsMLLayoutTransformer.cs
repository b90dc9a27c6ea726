/*
 * In MultiLoad files only, writes out Python statements for a layout node that were stored earlier
 * in ctx.PatternTransformationState. The node is marked as migrated for assessment.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Python.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;
using System.Security.Cryptography;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsMLLayoutTransformer : TdBaseTransformAstDelegate<TdsMLLayout,
        Miberia.Snow.T12ToSnow.T12ToPythonContext>
    {
        protected override bool IsApplicable(Miberia.T12Data.Script.Ast.TdsMLLayout delegator, Miberia.Snow.T12ToSnow.T12ToPythonContext context)
        {
            return context.CurrentFileLanguage == FileExtensions.MultiLoad;
        }

        protected override void Transform(TdsMLLayout node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            // When no statements are stored for this node, nothing is emitted and the node is not
            // marked as migrated.
            if (!ctx.PatternTransformationState.PopPythonStatementsForNode(node, out var transformedLayouts))
            {
                return;
            }

            // The statements are added to target in the order the pop returns them.
            foreach (var transformedLayout in transformedLayouts)
                target.Add(transformedLayout);

            // Marking happens only on the path where the pop succeeded.
            node.MarkTransformation(ctx, AssessmentStatus.Migrated);
        }

    }
}
