/*
 * Detects deployment placeholders in text and converts them to CLI syntax, recording the
 * conversion on the context.
 */
namespace Miberia.Snow.RSToSnow;

using Miberia.Snow.Common;

internal static class RSDeploymentPlaceholderRewrite
{
    internal static bool ContainsPlaceholder(string text)
    {
        return DeploymentPlaceholderCliSyntax.ContainsPlaceholder(text);
    }

    internal static string MarkAndConvert(string text, RSToSnowContext context)
    {
        // The flag is set on every call, whether or not the text holds a placeholder.
        context.HasDeploymentPlaceholderReference = true;
        return DeploymentPlaceholderCliSyntax.ConvertToCliSyntax(text);
    }
}
