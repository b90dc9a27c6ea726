/*
 * Logs a critical entry with event id 0 and a message composed up front by String.Format.
 */
using Zenletia.Common.Text;
using Microsoft.Extensions.Logging;
using System;

namespace Miberia
{
	public static class LoggerExt
	{
		public static void LogCritical(this ILogger logger, Exception exception, string message, params object[] @params) =>
			logger.Log<object>(LogLevel.Critical, 0, String.Format(message, @params), exception, ExceptionFormatter.Default.Formatter);
	}
}
