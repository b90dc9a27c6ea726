/*
 * Renders a code descriptor as four lines, each starting with a newline and a tab: units, units
 * type, total file bytes, and found extensions. The extensions are joined with bare commas, for
 * example ".cs,.vb".
 */
using Miberia.Common.Contracts.CodeProcessor;
using System.Text;

namespace Miberia.Common.Controller.Extensions;

internal static class CodeDescriptorExtensions
{
    public static string GetSummary(this CodeDescriptor codeDescriptor)
    {
        var stringBuilder = new StringBuilder();
        stringBuilder.Append($"\n\tUnits: {codeDescriptor.Units}");
        stringBuilder.Append("\n\tUnits type: " + codeDescriptor.UnitsType);
        stringBuilder.Append($"\n\tAll file bytes: {codeDescriptor.AllFileBytes}");
        stringBuilder.Append("\n\tAll found extensions: " + string.Join(",", codeDescriptor.FoundExtensions));
        return stringBuilder.ToString();
    }
}
