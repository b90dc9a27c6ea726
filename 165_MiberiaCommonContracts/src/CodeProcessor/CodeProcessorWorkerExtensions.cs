/*
 * Builds a CodeProcessorDescriptor for a worker from its Name. It reflects on the worker's runtime
 * type to get the version and the name of the assembly that defines it.
 */
using System.Reflection;

namespace Miberia.Common.Contracts.CodeProcessor;

public static class CodeProcessorWorkerExtensions
{
    public static CodeProcessorDescriptor GetDescriptor(this ICodeProcessorWorker codeProcessorWorker)
    {
        return new CodeProcessorDescriptor()
        {
            Name = codeProcessorWorker.Name,
            Version = GetVersion(codeProcessorWorker),
            AssemblyName = GetAssemblyName(codeProcessorWorker)
        };
    }
    
    public static string GetVersion(this ICodeProcessorWorker codeProcessorWorker)
    {
        try
        {
            // Yields null if the assembly or its version is missing, and an empty string if the
            // lookup throws.
            return Assembly.GetAssembly(codeProcessorWorker.GetType())?.GetName().Version?.ToString();
        }
        catch (Exception e)
        {
            return string.Empty;
        }
    }
    
    public static string GetAssemblyName(this ICodeProcessorWorker codeProcessorWorker)
    {
        try
        {
            // Returns the assembly's full display name, including version and culture. It returns
            // an empty string when that name is null or the lookup throws.
            return Assembly.GetAssembly(codeProcessorWorker.GetType())?.GetName().ToString() ?? string.Empty;
        }
        catch (Exception e)
        {
            return string.Empty;
        }
    }
}
