/*
 * Preprocessing context for PowerCenter sources that adds a mutable CurrentFolderName, which is
 * empty after either constructor; the parameterless constructor hands the base a null exception
 * handler.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Preprocess.Context;

using Zenletia.Common.Tools;

public class InfPcPreprocessContext : EtlPreprocessContext
{
    public InfPcPreprocessContext(ExceptionHandler exceptionHandler)
        : base(exceptionHandler)
    {
        CurrentFolderName = string.Empty;
    }

    public InfPcPreprocessContext()
        : base(exceptionHandler: null!)
    {
        CurrentFolderName = string.Empty;
    }

    public string CurrentFolderName { get; set; }
}
