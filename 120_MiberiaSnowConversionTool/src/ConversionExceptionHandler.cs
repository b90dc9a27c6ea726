/*
 * Turns one SQLite error into a fatal stop: if the begin task first sees "unable to open database
 * file", the exception is stored and all tasks are cancelled. After that, every process-level
 * exception cancels the process and is reported as handled.
 */
using Microsoft.Data.Sqlite;
using Miberia.Common.Tasks;
using Miberia.Snow.ConversionTool.Tasks;
using System.Text;

namespace Miberia.Snow.ConversionTool
{
    public class ConversionExceptionHandler : IExceptionHandler
    {
        const string SQLiteInitialExceptionMessage = "SQLite Error 14: 'unable to open database file'.";
        public Exception FatalException { get; private set; }
         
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
            if (isFirstChance && task is ConversionBeginTask && exception is SqliteException && exception.Message == SQLiteInitialExceptionMessage)
            {
                FatalException = exception;
                task.CancelAll();
            }

            // A decoder fallback error in the begin task counts as handled on first chance. The
            // SQLite case above still returns false here.
            return isFirstChance && task is ConversionBeginTask && exception is DecoderFallbackException;
        }
    }
}
