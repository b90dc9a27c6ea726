/*
 * Walks each input container as a tree, processing it and its related children in parallel. It
 * feeds rows through an unbounded channel that several worker tasks drain, calling overridable
 * hooks for items and containers. ExecuteAsync runs BeforeProcessingAsync, then each container of
 * the working set, then AfterProcessingAsync. Each Row counts its outstanding children, and the
 * worker that finishes a container's last child completes that container and, cascading upward,
 * its ancestors. Completing the root closes the channel so the workers stop. In update mode,
 * changed child builders are merged into the parent's builder and a changed root is stored.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;

using Zenletia.Common.Store;
using Zenletia.Common.Tools;

using Microsoft.Extensions.Logging;

using Miberia.Common.Tools;

namespace Miberia.Common.Tasks
{
	/// <summary>
	/// Base class for implementing tasks that iterate a container set and process the items and/or the containers.
	/// Override <see cref="GetRequests"/> and the various process delegates to implements the container processing task.
	/// </summary>
	/// <remarks>
	/// <para><see cref="ProcessItemAsync"/> is called for each item when the task is read-only.</para>
	/// <para><see cref="UpdateItemAsync"/> is called for each item when the task can update.</para>
	/// <para><see cref="StartContainerAsync(Row)"/> and <see cref="EndContainerAsync(Row)"/> are called when the container action is requested.</para>
	/// </remarks>
	public abstract class ContainerTask<TRelation> : EFCustomTask where TRelation : IEquatable<TRelation>
	{
		/// <summary>
		/// Bits tested against settings.Global: Readonly or Update picks the mode, ActionOnItem
		/// adds child item relations to the walk (otherwise only child containers are visited), and
		/// ActionOnContainer enables StartContainerAsync and EndContainerAsync.
		/// </summary>
		protected const uint
			Readonly = 0x80000000u,
			Update = 0x40000000u,
			ActionOnItem = 0x20000000u,
			ActionOnContainer = 0x10000000u,
			NextFlag = 0x08000000u;

		[TaskParam(Name = "{TaskName}.Input", AltName = "InputContainers", Required = true)]
		private IEnumerable<string> containers;

		[TaskParam(Required = true)]
		private Lazy<RepositoryWorkingSet<string, IItemContainer>> workingSet;

		[TaskParam(Name = "{TaskName}.ContainerFilter")]
		private Func<IItemContainer, bool> containerFilter;

		[TaskParam(Name = "{TaskName}.FilenameFilter")]
		private Func<string, bool> filenameFilter;

		[TaskParam(Name = "{TaskName}.ItemFilter")]
		private Func<IRepositoryItem, bool> itemFilter;

		/// <summary>
		/// Worker count per container; when unset, Environment.ProcessorCount is used.
		/// </summary>
		[TaskParam(Name = "{TaskName}.ProcessorCount")]
		private int? processorCount;

		[TaskParam(Name = "{TaskName}.ItemMedatada", AltName="ItemMetadata")]
		private ItemMetadata itemMetadata;

		private Func<string, Task<IItemContainer>> loadContainerByName;
		private bool canUpdate;
		/// <summary>
		/// Channel of the container currently being walked; it is recreated for each container and
		/// completed when its root row completes.
		/// </summary>
		private Channel<Row> channel;

		private bool enqueueContainersFirst;
		protected readonly MethodRequests settings;

		protected ContainerTask(bool enqueueContainersFirst) : this(null, false, enqueueContainersFirst) { }
		protected ContainerTask(string name, bool isCancellable, bool enqueueContainersFirst) : base(name, isCancellable)
		{
			this.enqueueContainersFirst = enqueueContainersFirst;
			// GetRequests runs here, before any derived constructor body, so an override must not
			// rely on state set there.
			this.settings = GetRequests();

			// If both Update and Readonly are set, update mode wins; if neither is set,
			// construction throws.
			canUpdate = (settings.Global & Update) > 0;

			if (!canUpdate && (settings.Global & Readonly) == 0)
				throw new InvalidOperationException($"Task {Name} does not has Update nor Readonly requests.");
		}

		protected Func<string, bool> FilenameFilter => filenameFilter;
		protected int ProcessorCount => processorCount ?? Environment.ProcessorCount;
		protected abstract MethodRequests GetRequests();

		/// <summary>
		/// The loader field is read when the Lazy value is created, so Value must not be accessed
		/// before ExecuteAsync assigns loadContainerByName.
		/// </summary>
		protected virtual Lazy<RepositoryWorkingSet<string, IItemContainer>> InitWorkingSet()
		{
			return new Lazy<RepositoryWorkingSet<string, IItemContainer>>(() =>
				new RepositoryWorkingSet<string, IItemContainer>(
					containers,
					/*loadContainer: */ loadContainerByName
				)
			);
		}

		protected override async Task<bool> ExecuteAsync()
		{
			var repo = Repository.Value;

			itemMetadata = SetupMetadata(itemMetadata ?? ItemMetadata.Empty);

			loadContainerByName = (containerFile) => repo.LoadContainerAsync(containerFile, CopyOptions.DefaultRead, itemMetadata, GetExceptionHandler(false), CancellationToken);

			var beforeProcessing = BeforeProcessingAsync();
			// A null task counts as success; only an explicit false aborts before any container is
			// loaded.
			if (beforeProcessing != null && await beforeProcessing.ConfigureAwait(false) == false)
				return false;

			await workingSet.Value.ForEachAsync(
				repo,
				/*exceptionHandler:*/ GetExceptionHandler(false),
				CancellationToken,
				ProcessContainerAsync).ConfigureAwait(false);

			if(CancellationToken.IsCancellationRequested)
				return false;

			var afterProcessing = AfterProcessingAsync();
			return afterProcessing == null || await afterProcessing.ConfigureAwait(false);
		}
		protected virtual ItemMetadata SetupMetadata(ItemMetadata itemMetadata)
		{
			return itemMetadata;
		}

		protected static Task<RepositoryItemBuilder> NullResultTask = Task.FromResult<RepositoryItemBuilder>(null);

		/// <summary>
		/// Seeds the channel with a root row, starts ProcessorCount workers and waits until the
		/// root completes and closes the channel; the returned builder is null in read-only mode.
		/// </summary>
		private async Task<RepositoryItemBuilder> ProcessContainerAsync(IItemContainer container)
		{
			var root = (RepositoryItem)container;

			var rootBuilder = canUpdate? root.ToBuilder(): null;

			channel = Channel.CreateUnbounded<Row>();
			var initialRow = new Row(null, root, 0, rootBuilder, this);
			await channel.Writer.WriteAsync(initialRow, CancellationToken).ConfigureAwait(false);

			var reader = channel.Reader;
			Func<Task> t = async () =>
			{
				while (await reader.WaitToReadAsync(CancellationToken).ConfigureAwait(false))
				{
					while (reader.TryRead(out Row row))
					{
						await ProcessRowAsync(row).ConfigureAwait(false);
					}
				}
			};

			var tasks = new Task[ProcessorCount];
			for (int i = 0; i < ProcessorCount; ++i)
				tasks[i] = Task.Run(t, CancellationToken);

			await Task.WhenAll(tasks).ConfigureAwait(false);

			return rootBuilder;
		}

		/// <summary>
		/// A container with nothing left to wait for is completed here; an item or failed load
		/// decrements its parent's pending count and completes the parent when it reaches zero.
		/// </summary>
		private async Task ProcessRowAsync(Row row)
		{
			bool terminationCheckOnCurrent = false;
			try
			{
				// An item that cannot be loaded returns here, yet the finally block still counts
				// it as a processed child so the parent can complete.
				if (!await row.CompleteAsync(this).ConfigureAwait(false))
					return;

				if (row.IsContainer)
				{
					if (containerFilter == null || containerFilter((IItemContainer)row.Item))
					{
						terminationCheckOnCurrent = await ProcessContainerAsync(row).ConfigureAwait(false);
					}
					else
					{
						// A container rejected by containerFilter is still completed, so
						// EndContainerAsync and the update run for it without visiting its
						// children.
						terminationCheckOnCurrent = true;
					}
				}
				else
				{
					if (itemFilter == null || itemFilter(row.Item))
					{
						if (canUpdate)
						{
							// The builder is stored on the row first because UpdateContainerAsync
							// reads it to merge the change into the parent builder.
							if ((row.ItemBuilder = await UpdateItemAsync(row).ConfigureAwait(false)) != null)
							{
								await UpdateContainerAsync(row).ConfigureAwait(false);
							}
						}
						else
						{
							await ProcessItemAsync(row).ConfigureAwait(false);
						}
					}
				}
			}
			catch (Exception x)
			{
				if (row.IsContainer)
					terminationCheckOnCurrent = true;
				GetExceptionHandler(false)(this, x);
			}
			finally
			{
				try
				{
					if (terminationCheckOnCurrent)
					{
						await CompleteContainerAsync(row).ConfigureAwait(false);
					}
					else
					{
						if (!row.IsContainer)
						{
							var parent = row.Parent;
							if (parent != null && parent.PulseChildProcessed())
							{
								await CompleteContainerAsync(parent).ConfigureAwait(false);
							}
						}
					}
				}
				catch
				{
					// A failure during completion closes the channel so every worker stops, and
					// the rethrown exception surfaces through Task.WhenAll.
					channel.Writer.Complete();
					throw;
				}
			}
		}

		private Func<string, ItemRelation, bool> filter;

		private async Task<bool> ProcessContainerAsync(Row row)
		{
			// Adapts the name-only filename filter to the two-argument form taken by
			// GetRelatedItemsAsync; stays null without a filename filter.
			if(filter == null)
				filter = filenameFilter == null? null: (string name, ItemRelation relation) => filenameFilter(name);

			var count = 0;
			var container = (IItemContainer)row.Item;
			container.GetCount(out bool isComplete);

			// When StartContainerAsync returns false the children are skipped but the container is
			// still completed, so EndContainerAsync runs anyway.
			if ((settings.Global & ActionOnContainer) > 0 && await StartContainerAsync(row).ConfigureAwait(false) == false)
				return true;

			// The deferred completion lock is held only while children are enumerated and is
			// released even on failure.
			var lockToken = container?.RequestDeferredCompletion() ?? default(CompletionLockToken);
			try
			{
				// enqueueContainersFirst decides whether child containers or child items are
				// queued first.
				var relations = (settings.Global & ActionOnItem) > 0 ?
					(enqueueContainersFirst ?
						container.ChildContainerRelations.AddRange(container.ChildItemRelations) :
						container.ChildItemRelations.AddRange(container.ChildContainerRelations)) :
					container.ChildContainerRelations;

				await foreach(var relatedItem in container.GetRelatedItemsAsync(relations, filter, GetExceptionHandler(false), CancellationToken).ConfigureAwait(false).WithCancellation(CancellationToken))
				{
					await channel.Writer.WriteAsync(new Row(row, relatedItem), CancellationToken).ConfigureAwait(false);
					++count;
				}
			}
			finally
			{
				lockToken.Release();
			}

			// The count is added only after queueing, so children finishing earlier push
			// childPending below zero without hitting zero. With 3 children and 2 already done, it
			// goes from -2 to 1 and the last child brings it to 0. If all 3 are done, it goes from
			// -3 to 0 and this row completes itself.
			return count == 0 || row.PulseChildQueued(count);
		}

		protected virtual IEnumerable<ContainerItem> GetExtraItems(IItemContainer container)
		{
			return null;
		}
		protected virtual IEnumerable<ContainerItem> GetExtraContainers(IItemContainer container)
		{
			return null;
		}
		protected virtual ImmutableArray<ItemRelation> GetChildContainerRelations(IItemContainer container)
		{
			return container.ChildContainerRelations;
		}
		protected virtual ImmutableArray<ItemRelation> GetChildItemRelations(IItemContainer container)
		{
			return container.ChildItemRelations;
		}

		/// <summary>
		/// Climbs while each parent's pending count drops to zero, so one finished child can
		/// complete several ancestors, each only after its children's updates were merged.
		/// </summary>
		private async Task CompleteContainerAsync(Row container)
		{
			var settings = this.settings;
			var processContainer = (settings.Global & ActionOnContainer) > 0 ;
			Row parent;

			do
			{
				parent = container.Parent;
				// Reaching the root means every row has finished, so completing the writer lets
				// idle workers exit.
				if (parent == null)
					channel.Writer.Complete();

				if (processContainer)
					await EndContainerAsync(container).ConfigureAwait(false);

				if (canUpdate)
					await UpdateContainerAsync(container).ConfigureAwait(false);

			} while ((container = parent) != null && parent.PulseChildProcessed());
		}

		/// <summary>
		/// Builds synchronously when possible, else asynchronously. A result differing by reference
		/// from the builder's origin is stored for the root, or otherwise written into the parent's
		/// builder under this row's reference id and relation.
		/// </summary>
		private async Task UpdateContainerAsync(Row item)
		{
			var eh = GetExceptionHandler(false);
			// Exceptions are swallowed only when the handler returns true; otherwise they
			// propagate to ProcessRowAsync.
			try
			{
				var origin = item.ItemBuilder.Build() ?? await item.ItemBuilder.BuildAsync(eh, CancellationToken).ConfigureAwait(false);
				if (item.Parent == null)
				{
					if ((object)origin != item.ItemBuilder.Origin)
					{
						await Repository.Value.StoreAsync(origin, eh, CancellationToken)
										.ConfigureAwait(false);
					}
					return;
				}

				if ((object)origin != item.ItemBuilder.Origin)
				{
					await ((IItemContainerBuilder)item.Parent.ItemBuilder).UpdateAsync(
					   item.ItemRefId,
					   item.ItemBuilder,
					   item.Relation,
					   eh,
					   CancellationToken)
					  .ConfigureAwait(false);
				}
			}
			catch(Exception x) when(eh(this, x)){}
		}

		protected virtual Task<bool> BeforeProcessingAsync()
		{
			return SuccessfulTask;
		}

		/// <summary>
		/// Called for each accepted item in update mode; a null builder leaves the item and its
		/// parent unchanged.
		/// </summary>
		protected abstract Task<RepositoryItemBuilder> UpdateItemAsync(Row item);

		protected virtual Task<bool> StartContainerAsync(Row container)
		{
			return SuccessfulTask;
		}

		protected virtual Task ProcessItemAsync(Row item)
		{
			return SuccessfulTask;
		}

		protected virtual Task EndContainerAsync(Row container)
		{
			return SuccessfulTask;
		}

		protected virtual Task<bool> AfterProcessingAsync()
		{
			return SuccessfulTask;
		}

		protected virtual object CreateItemData(Row item)
		{
			return null;
		}

		protected virtual object CreateContainerData(Row container)
		{
			return null;
		}

		/// <summary>
		/// Either a container with a known item and builder, or a proxy for a related item loaded
		/// lazily when first processed.
		/// </summary>
		protected class Row
		{
			public readonly Row Parent;
			public readonly uint ItemRefId;

			private RepositoryItem item;

			private RepositoryItemBuilder itemBuilder;

			private object itemData;
			/// <summary>
			/// Children queued minus children finished, changed with Interlocked because several
			/// workers touch it.
			/// </summary>
			private int childPending;

			private bool isContainer;
			private ItemProxy containerItem;

			public Row(Row parent, RepositoryItem item, uint itemRefId, RepositoryItemBuilder itemBuilder, ContainerTask<TRelation> task)
			{
				Parent = parent;
				ItemRefId = itemRefId;

				this.item = item;

				this.itemBuilder = itemBuilder;
				this.itemData = task.CreateContainerData(this);

				isContainer = true;
			}
			public Row(Row parent, ItemProxy containerItem)
			{
				Parent = parent;
				this.containerItem = containerItem;
				ItemRefId = containerItem.RefId;
			}

			public RepositoryItem Item => item;
			public object ItemData => itemData;

			public RepositoryItemBuilder ItemBuilder { get => itemBuilder; internal set => itemBuilder = value; }
			public ItemRelation Relation => containerItem?.Relation;

			internal bool IsContainer => isContainer;

			/// <summary>
			/// Loads a proxy's item once, swallowing load exceptions, and sets container or item
			/// data plus a builder for containers; returns false when nothing was loaded.
			/// </summary>
			internal async Task<bool> CompleteAsync(ContainerTask<TRelation> task)
			{
				if ((object)item == null)
				{
					try
					{
						item = await containerItem.GetAsync(task.GetExceptionHandler(false), task.CancellationToken).ConfigureAwait(false) as RepositoryItem;
					}
					catch
					{ }

					if ((object) item == null)
					{
						return false;
					}
					else if(isContainer = Item.IsContainer)
					{
						itemData = task.CreateContainerData(this);
						itemBuilder = Item.ToBuilder();
					}
					else
					{
						itemData = task.CreateItemData(this);
					}
				}

				return true;
			}

			/// <summary>
			/// True only for the call that brings the count to exactly zero.
			/// </summary>
			internal bool PulseChildQueued(int count) => (Interlocked.Add(ref childPending, count) == 0);

			internal bool PulseChildProcessed() => (Interlocked.Decrement(ref childPending) == 0);
		}
	}
}
