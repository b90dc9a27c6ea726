/*
 * Declares a disposable logging contract with a method per level, each with a plain message or
 * with a key-value context, plus Log overloads that take the level as a string.
 */
using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.CodeUnitRegistry
{
    public interface IScaiLogger : IDisposable
    {
        bool IsEnabled(string level);

        void Debug(string message);

        void Info(string message);

        void Warn(string message);

        void Error(string message);

        /// <summary>
        /// Warn and Warning are both declared, plain and with context; nothing here ties them to
        /// the same level.
        /// </summary>
        void Warning(string message);

        void Debug(string message, IReadOnlyDictionary<string, object> context);

        void Info(string message, IReadOnlyDictionary<string, object> context);

        void Warn(string message, IReadOnlyDictionary<string, object> context);

        void Warning(string message, IReadOnlyDictionary<string, object> context);

        void Error(string message, IReadOnlyDictionary<string, object> context);

        void Error(string message, Exception exception);

        void Error(string message, Exception exception, IReadOnlyDictionary<string, object> context);

        /// <summary>
        /// The string context defaults to null, so a caller may pass only the level and message.
        /// </summary>
        void Log(string level, string message, string context = null);

        void Log(string level, string message, IReadOnlyDictionary<string, object> context);

        string LogPath();
    }
}
