/*
 * Runs a group of child tasks in one of two modes. In sequence mode, the start tasks run one after
 * another. Otherwise, all start tasks run concurrently, and then the continuation tasks run
 * concurrently, but only when every start task completed and no cancellation was requested. Init
 * must run first: it hands the process, the task map and this aggregate as parent down to every
 * child. Both modes call SetFinalStatus in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Miberia.Common.Tasks
{
	public class AggregateTask : EFTask
	{
		private readonly EFTask[] start;
		private readonly EFTask[] continuation;
		/// <summary>
		/// Only the two-array constructor leaves this false. The single-array constructor sets it
		/// true and leaves continuation null, so sequence mode never has continuations.
		/// </summary>
		private bool isSequence;

		internal AggregateTask(string name, EFTask[] tasks, bool isCancellable) : base(name, isCancellable)
		{
			isSequence = true;
			start = tasks;
		}

		internal AggregateTask(string name, EFTask[] start, EFTask[] continuation, bool isCancellable) : base(name, isCancellable)
		{
			this.start = start;
			this.continuation = continuation;
		}

		internal override void Init(EFProcess process, AggregateTask parent, Dictionary<string, EFTask> taskMap)
		{
			base.Init(process, parent, taskMap);
			InitChildren(start, process, taskMap);
			InitChildren(continuation, process, taskMap);
		}

		protected internal override int Priority => 0;

		private protected override IEnumerable<EFTask> EnumerateChildTasks()
		{
			if (start != null)
				for (int i = 0, len = start.Length; i < len; i++)
					yield return start[i];

			if (continuation != null)
				for (int i = 0, len = continuation.Length; i < len; i++)
					yield return continuation[i];
		}

		private protected override Task RunAsync()
		{
			return isSequence ? Sequence() : AwaitAll();
		}

		private void InitChildren(EFTask[] tasks, EFProcess process, Dictionary<string, EFTask> taskMap)
		{
			if (tasks != null)
			{
				for (int i = 0, len = tasks.Length; i < len; i++)
					tasks[i].Init(process, this, taskMap);
			}
		}

		private async Task Sequence()
		{
			try
			{
				foreach (var t in start)
				{
					if (CancellationToken.IsCancellationRequested)
					{
						break;
					}

					try
					{
						// Each child is awaited before the next one starts. A child's cancellation
						// is swallowed here, so the loop goes on to its own token check instead of
						// ending the whole sequence.
						await t.Execute(false).ConfigureAwait(false);
					}
					catch (OperationCanceledException)
					{
					}
				}
			}
			catch (Exception ex) when (HandleException(this, ex))
			{
			}
			finally
			{
				SetFinalStatus();
			}
		}

		private async Task AwaitAll()
		{
			try
			{
				if (start.Length == 1)
					await ExecuteChild(start[0]).ConfigureAwait(false);
				else
					await Task.WhenAll(start.Select(t => ExecuteChild(t))).ConfigureAwait(false);

				// For example, if one of three start tasks ends Aborted, IsPreconditionCompleted
				// returns false and the continuation is skipped. The aggregate still reaches
				// SetFinalStatus.
				if (!CancellationToken.IsCancellationRequested && continuation != null)
				{
					if (IsPreconditionCompleted())
					{
						if(continuation.Length == 1)
							await ExecuteChild(continuation[0]).ConfigureAwait(false);
						else
							await Task.WhenAll(continuation.Select(t => ExecuteChild(t))).ConfigureAwait(false);
					}
				}
			}
			catch (OperationCanceledException)
			{
				// Marks this aggregate Aborted before the finally block runs SetFinalStatus.
				taskStatus = EFTaskStatus.Aborted;
			}
			catch (Exception ex) when (HandleException(this, ex))
			{
			}
			finally
			{
				SetFinalStatus();
			}
		}

		/// <summary>
		/// Aggregates receive false and leaf tasks receive true. Sequence mode instead passes false
		/// to every child.
		/// </summary>
		internal static Task ExecuteChild(EFTask task) => task.Execute(task is not AggregateTask);

		private bool IsPreconditionCompleted()
		{
			for (int i = 0, len = start.Length; i < len; i++)
			{
				if (start[i].Status != EFTaskStatus.Completed)
					return false;
			}
			return true;
		}
	}
}
