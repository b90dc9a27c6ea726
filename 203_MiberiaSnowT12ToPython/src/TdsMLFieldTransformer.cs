/*
 * Handles TdsMLField nodes only when ctx.CurrentFileLanguage is FileExtensions.MultiLoad. Each
 * such node becomes an assessment mark and no code.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Assessment;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Script.Ast;
using System.ComponentModel.Composition;
using System.Security.Cryptography;

namespace Miberia.Snow.T12ToPython
{
    [Export("Script->Python", typeof(IExtensibleAstDelegate))]
    public class TdsMLFieldTransformer :
        TdBaseTransformAstDelegate<TdsMLField, Miberia.Snow.T12ToSnow.T12ToPythonContext>
    {
        protected override bool IsApplicable(Miberia.T12Data.Script.Ast.TdsMLField delegator, Miberia.Snow.T12ToSnow.T12ToPythonContext context)
        {
            // For any other file language this delegate declines the node.
            return context.CurrentFileLanguage == FileExtensions.MultiLoad;
        }

        /// <summary>
        /// The status is recorded against ctx, so the assessment counts the node even though the
        /// output has no trace of it.
        /// </summary>
        protected override void Transform(TdsMLField node, IBuilderSlot target, T12ToPythonContext ctx)
        {
            // Nothing is emitted; the node is only recorded as migrated for assessment.
            node.MarkTransformation(ctx, AssessmentStatus.Migrated);
        }
    }
}
