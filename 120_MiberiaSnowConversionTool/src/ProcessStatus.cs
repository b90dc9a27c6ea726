/*
 * Two-state outcome of a process run: Success or Failed.
 */
namespace Miberia.Snow.ConversionTool;

public enum ProcessStatus
{
    Success,
    Failed
}
