/*
 * Maps a task kind to the task that handles it.
 */
using Miberia.Snow.Common.Tasks;

namespace Miberia.Snow.Common;

public interface ISnowConvertTaskProvider
{
    ISnowConvertTask GetTask(TaskKind kind);
}
