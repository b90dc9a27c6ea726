/*
 * Handles BTEQ RETRY nodes for the Script->Snow export, and applies only when TdDecorations
 * reports the retry as removable for the current item. It gives the base class one fixed EWI
 * argument text.
 */
namespace Miberia.Snow.T12ToSnow;

using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.T12Data.Script.Ast;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Issues;
using Miberia.Snow.Common;

[Export("Script->Snow", typeof(IExtensibleAstDelegate))]
public class TdsToSSRetryTransformer :
    TdBaseCommentOutEwiTransformer<TdsRetry>
{
    protected override string[] EwiArguments =>
        new string[] { "RETRY ONLY CONTROLS HOW BTEQ RESUBMITS A REQUEST AFTER A DATABASE RESTART." };

    protected override bool IsApplicable(
        TdsRetry delegator,
        T12ScriptsToSnowTransformerContext context)
    {
        return TdDecorations.IsBteqRetryRemovable(delegator, context.ItemInstance);
    }
}
