/*
 * Lazily created shared exception handler. Its explicit IExceptionHandler members forward to
 * protected virtual overloads that subclasses may override. By default, process exceptions are
 * always reported as handled.
 */
using System;

namespace Miberia.Common.Tasks
{
	public class DefaultExceptionHandler : IExceptionHandler
	{
		private static DefaultExceptionHandler defaultHandler;

		protected DefaultExceptionHandler() { }

		public static DefaultExceptionHandler Instance => defaultHandler ?? (defaultHandler = new DefaultExceptionHandler());


		bool IExceptionHandler.HandleException(EFProcess process, Exception exception, bool isFirstChance) =>
			HandleException(process, exception, isFirstChance);

		protected virtual bool HandleException(EFProcess process, Exception exception, bool isFirstChance)
		{
			return true;
		}

		bool IExceptionHandler.HandleException(EFTask task, Exception exception, bool isFirstChance) =>
			HandleException(task, exception, isFirstChance);


		/// <summary>
		/// Returns true only for aggregates, so a leaf task's exception is reported as unhandled.
		/// </summary>
		protected virtual bool HandleException(EFTask task, Exception exception, bool isFirstChance) => task is AggregateTask;

	}
}
