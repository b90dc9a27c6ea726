/*
 * Escalates one SQLite failure to open the database into a fatal stop. The failure must be raised
 * first-chance in a ConversionBeginTask. The task handler records it and cancels all tasks, and
 * the process handler then cancels the process once anything is recorded.
 */
using Microsoft.Data.Sqlite;
using Miberia.Common.Tasks;
using Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool;

public class ConversionExceptionHandler : IExceptionHandler
{
    public Exception FatalException { get; private set; }

    private const string SQLiteInitialExceptionMessage = "SQLite Error 14: 'unable to open database file'.";

    public bool HandleException(EFProcess process, Exception exception, bool isFirstChance)
    {
        if (FatalException != null)
        {
            process.Cancel();
            return true;
        }

        return false;
    }

    public bool HandleException(EFTask task, Exception exception, bool isFirstChance)
    {
        // The exact message text is compared, so any other wording of the same SQLite error leaves
        // the exception unhandled.
        if (isFirstChance && task is ConversionBeginTask && exception is SqliteException
            && exception.Message == SQLiteInitialExceptionMessage)
        {
            FatalException = exception;
            task.CancelAll();
        }

        return false;
    }
}
