/*
 * Collects the session id, entry assembly name and version, operating system, and controller
 * assembly version into an ExecutionDataEnvironment. Any failure is logged and replaced by a
 * record that keeps the session id and has empty strings everywhere else.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Microsoft.DotNet.PlatformAbstractions;
using Miberia.Common.Contracts.Controller;
using Miberia.Common.Utils.LoggerUtils;

namespace Miberia.Common.Controller.Utilities
{
    public class ExecutionEnvironment
    {
        private readonly ILogger logger;

        public ExecutionEnvironment(ILogger logger)
        {
            this.logger = logger;
        }

        public ExecutionDataEnvironment GetExecutionEnvironmentData(Guid sessionId)
        {
            try
            {
                // The ! operator does no null check; a null entry assembly throws inside the
                // helper and is caught below.
                var entryAssembly = Assembly.GetEntryAssembly()!;
                return ReturnExecutionDataEnvironmentFromAssembly(entryAssembly, sessionId);
            }
            catch (Exception e)
            {
                logger.LogError(e, "There was an exception trying to create ExecutionEnvironmentData");
                return new ExecutionDataEnvironment()
                {
                    SessionId = sessionId,
                    EntryAssemblyName = string.Empty,
                    EntryAssemblyVersion = string.Empty,
                    OS = string.Empty,
                    OSVersion = string.Empty,
                    ControllerVersion = string.Empty
                };
            }
        }

        [ExcludeFromCodeCoverage]
        private ExecutionDataEnvironment ReturnExecutionDataEnvironmentFromAssembly(Assembly assembly, Guid sessionId)
        {
            // A missing assembly version becomes an empty string. ControllerVersion reads the
            // assembly that contains this class, which can differ from the entry assembly.
            return new ExecutionDataEnvironment()
            {
                SessionId = sessionId,
                EntryAssemblyName = assembly.GetName().Name,
                EntryAssemblyVersion = assembly.GetName().Version?.ToString() ?? string.Empty,
                OS = RuntimeEnvironment.OperatingSystemPlatform.ToString(),
                OSVersion = RuntimeEnvironment.OperatingSystemVersion,
                ControllerVersion = GetType().Assembly.GetName().Version?.ToString() ?? string.Empty
            };
        }
    }
}
