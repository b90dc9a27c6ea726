/*
 * Turns one specific SQLite startup failure into a fatal state that stops the run. The task-level
 * handler records the exception and cancels all tasks. After that, the process-level handler sees
 * FatalException set, cancels the process and reports the exception as handled. Both handlers
 * otherwise return false and leave other exceptions alone.
 */
using Miberia.Common.Tasks;
using Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks;
using System;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool
{
    /// <inheritdoc/>
    public class ConversionExceptionHandler: IExceptionHandler
    {
        private const string SQLiteInitialExceptionMessage = "SQLite Error 14: 'unable to open database file'.";
        
        /// <summary>
        /// Indicates there is an exception found that causes SnowConvert to exit.
        /// </summary>
        public Exception FatalException { get; private set; }

        /// <inheritdoc/>
        public bool HandleException(EFProcess process, Exception exception, bool isFirstChance)
        {
            if (FatalException != null)
            {
                process.Cancel();
                return true;
            }
            return false;
        }

        /// <inheritdoc/>
        public bool HandleException(EFTask task, Exception exception, bool isFirstChance)
        {

            // Matches only a first-chance exception, only from ConversionBeginTask, and only with
            // this exact message text, so any other SQLite error passes through untouched.
            if (isFirstChance && 
                task is ConversionBeginTask && 
                exception is Microsoft.Data.Sqlite.SqliteException && 
                exception.Message == SQLiteInitialExceptionMessage
            )
            {
                FatalException = exception;
                task.CancelAll();
            }
            return false;
        }
    }
}
