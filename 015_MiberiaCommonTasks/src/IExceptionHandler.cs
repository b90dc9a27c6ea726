/*
 * Contract for receiving an exception from an EFProcess or an EFTask, flagged when first-chance.
 */
namespace Miberia.Common.Tasks
{
    public interface IExceptionHandler
    {
        bool HandleException(EFProcess process, System.Exception exception, bool isFirstChance);

        bool HandleException(EFTask task, System.Exception exception, bool isFirstChance);
    }
}
