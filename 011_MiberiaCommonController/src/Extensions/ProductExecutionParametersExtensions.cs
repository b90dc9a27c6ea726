/*
 * Renders execution parameters as newline-and-tab lines for a summary: the execution mode, then
 * each additional parameter as "key: value". Keys that the personal-information validator flags
 * are left out, so their values never reach the summary text. For example, {"Depth":"3"} renders
 * as "\n\tDepth: 3".
 */
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Controller.Utilities;
using System.Text;

namespace Miberia.Common.Controller.Extensions;

internal static class ProductExecutionParametersExtensions
{
    public static string GetSummary(this ProductExecutionParameters productExecutionParameters)
    {
        var stringBuilder = new StringBuilder();
        // The mode line is written only when the mode's text is non-empty.
        if (!string.IsNullOrEmpty(productExecutionParameters.ExecutionMode.ToString()))
        {
            stringBuilder.Append($"\n\tExecution mode: {productExecutionParameters.ExecutionMode}");
        }

        foreach (var AdditionalParameterKey in productExecutionParameters.AdditionalParameters.Keys)
        {
            if (PersonalIdentifiableInformationValidator.FieldIsPersonalIdentifiableInformation(AdditionalParameterKey))
            {
                continue;
            }

            stringBuilder.Append($"\n\t{AdditionalParameterKey}: {productExecutionParameters.AdditionalParameters[AdditionalParameterKey]
            }");
        }

        return stringBuilder.ToString();
    }
}
