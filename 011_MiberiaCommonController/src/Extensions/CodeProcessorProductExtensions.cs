/*
 * Builds a code processor descriptor from a product's name plus the version and display name of
 * the assembly that defines the product's runtime type. Both lookups turn any failure into an
 * empty string, including the exception thrown when the assembly has no version. A failed lookup
 * never stops the descriptor from being built.
 */
using Miberia.Common.Contracts.CodeProcessor;

namespace Miberia.Common.Controller.Extensions;

internal static class CodeProcessorProductExtensions
{
    public static CodeProcessorDescriptor GetDescriptor(this ICodeProcessorProduct codeProcessorWorker) => new ()
    {
        Name = codeProcessorWorker.Name,
        Version = codeProcessorWorker.GetVersion(),
        AssemblyName = codeProcessorWorker.GetAssemblyName()

    };

    public static string GetVersion(this ICodeProcessorProduct codeProcessorWorker)
    {
        try
        {
            return System.Reflection.Assembly.GetAssembly(codeProcessorWorker.GetType())?.GetName().Version!.ToString() ?? string.Empty;
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }

    public static string GetAssemblyName(this ICodeProcessorProduct codeProcessorWorker)
    {
        try
        {
            return System.Reflection.Assembly.GetAssembly(codeProcessorWorker.GetType())?.GetName().ToString()?? string.Empty;
        }
        catch (Exception)
        {
            return string.Empty;
        }
    }
}
