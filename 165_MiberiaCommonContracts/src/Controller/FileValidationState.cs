/*
 * Numbered from one, so a default zero value names no state.
 */
namespace Miberia.Common.Contracts.Controller
{
    public enum FileValidationState
    {
        InProgress = 1,
        Successful = 2,
        Failed = 3
    }
}
