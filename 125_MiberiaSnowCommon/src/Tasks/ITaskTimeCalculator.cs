/*
 * Returns a double time per task name; its event handler property is write-only.
 */
namespace Miberia.Snow.Common.Tasks;

public interface ITaskTimeCalculator
{
    ITaskExecutionHandler Events { set; }

    double GetTime(string taskName);
}
