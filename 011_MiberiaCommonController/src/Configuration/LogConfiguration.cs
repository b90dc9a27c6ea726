/*
 * Holds the logging settings: the lowest level that raises log events, whether entries carry
 * timestamps, and an optional console level. Default uses Info, timestamps on, and no console
 * level.
 */
using Miberia.Common.Utils.LoggerUtils;
namespace Miberia.Common.Controller.Configuration;

public class LogConfiguration(
    LogLevel minimumEventRaisingLevel,
    bool addTimestampToLogEntries,
    LogLevel? minimumConsoleLevel = default)
{
    public static readonly LogConfiguration Default = new(
        minimumEventRaisingLevel: LogLevel.Info,
        addTimestampToLogEntries: true,
        minimumConsoleLevel: null);

    public LogLevel MinimumEventRaisingLevel { get; } = minimumEventRaisingLevel;
    public LogLevel? MinimumConsoleLevel { get; } = minimumConsoleLevel;
    public bool AddTimestampToLogEntries { get; } = addTimestampToLogEntries;
}
