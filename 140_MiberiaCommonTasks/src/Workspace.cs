/*
 * Models a workspace as a container whose content is an array of sets, one per relation, each
 * holding named entries that refer to AST sources by id. Loading reads the relations from the
 * host's metadata and puts child-container relations before child-item relations in one array,
 * recording which positions belong to each group. The nested Builder records replacements of
 * individual sources in a shared dictionary and supersedes them in the repository. It then
 * produces a new Workspace whose unchanged sets reuse the original entry arrays. Content and
 * Serializer persist the entries and the two index arrays, and Setup turns a relation list into
 * the metadata pair read back during loading.
 */
using System;
using System.Buffers;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Miberia.Common.Collections;
using Miberia.Common.Hash;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;

using Microsoft.Extensions.Logging;

using MEF = System.ComponentModel.Composition;

namespace Miberia.Common.Tasks;

using Range = System.Range;

/// <summary>
/// Represents a conceptual container that groups multiple source artifacts (such as programs and supporting files) together in a project.
/// </summary>
public class Workspace : ConsumerContainer
{
  /// <summary>
  /// The relations key for the <see cref="Workspace.WorkspaceRelation" /> of child entries stored in a repository.
  /// </summary>
  public const long ChildItemRelationsKey = 637656824432439528L;

  /// <summary>
  /// The relations key for the <see cref="Workspace.WorkspaceRelation" /> of child containers stored in a repository.
  /// </summary>
  public const long ChildContainerRelationsKey = 637656837494943694L;

  //-------------------------------------------------------------------

  private int[] childContainerIndices;

  /// <summary>
  /// Positions in the combined relation array that hold child-item relations, next to the matching
  /// child-container positions; either array is null when its group is empty, as produced by
  /// CopyRelations.
  /// </summary>
  private int[] childItemIndices;

  //-------------------------------------------------------------------

  private Workspace()
  {
  }

  //-------------------------------------------------------------------

  private Workspace(Workspace workspace, Content content)
    : base(workspace, content)
  {
    // The derived workspace shares the same index arrays as its source instead of copying them,
    // since both describe the same relation layout.
    childContainerIndices = workspace.childContainerIndices;
    childItemIndices = workspace.childItemIndices;
  }

  //-------------------------------------------------------------------

  private Workspace(string key,
                    Encoding encoding,
                    string indentStr,
                    Relation[] allRelations,
                    Content content,
                    int[] childContainerIndices,
                    int[] childItemIndices)
    : base(key, encoding, indentStr, allRelations, content)
  {
    this.childContainerIndices = childContainerIndices;
    this.childItemIndices = childItemIndices;
  }

  //-------------------------------------------------------------------

  internal Workspace(string itemName, in LoadContext context)
    : base(itemName, GetEncoding(itemName, in context, out WorkspaceRelation[] relations, out int[] containerIndices, out int[] itemIndices, out WorkspaceProducer producer), relations, producer)
  {
    // The workspace file's relations and indices come from the loader host's metadata (GetEncoding).
    childContainerIndices = containerIndices;
    childItemIndices = itemIndices;
  }

  //-------------------------------------------------------------------

  /// <inheritdoc />
  public override string Language => nameof(Workspace);

  //-------------------------------------------------------------------

  /// <inheritdoc />
  protected override int[] GetChildContainerIndices()
    => childContainerIndices;

  /// <inheritdoc />
  protected override int[] GetChildItemIndices()
    => childItemIndices;

  //-------------------------------------------------------------------

  /// <inheritdoc />
  protected override ConsumerContainer.Content CreateEmptyContent()
    => new Content();

  //-------------------------------------------------------------------

  /// <inheritdoc cref="ConsumerContainer.Content.Set" />
  public new Content.Set this[WorkspaceRelation key]
    => Unsafe.As<Content>(GetContent()).sets[GetIndex(key)];

  //-------------------------------------------------------------------

  /// <inheritdoc />
  protected override ContainerItem.Builder CreateContainerBuilder()
    => new Builder(this, Repository);

  //-------------------------------------------------------------------

  /// <inheritdoc />
  protected override bool GetItemIdentity(uint location, ref LatestAccessor.Identity identity)
  {
    // DecodeLocation splits the packed location into the set index used here and an item index
    // returned through its out parameter; the ref points into the content array, so no entry is
    // copied.
    ref string itemName =
      ref ((Content)GetContent())
          .sets[DecodeLocation(location, out int index)]
          .items[index].name;

    // The identity is built from the entry's name, a default DateTime and the file-system source
    // store.
    identity.Set(itemName, new DateTime(), FileSystemItemSourceStore.Instance);

    return true;
  }

  //-------------------------------------------------------------------

  private static Encoding GetEncoding(string itemName,
                                      in LoadContext context,
                                      out WorkspaceRelation[] relations,
                                      out int[] childContainerIndices,
                                      out int[] childItemIndices,
                                      out WorkspaceProducer producer)
  {
    LoaderHost host = context.host;
    // Each lookup yields null when there is no host or the stored value is not a WorkspaceRelation
    // array; that group then contributes no relations.
    WorkspaceRelation[] containerRelations = host?.GetValue(itemName, ChildContainerRelationsKey) as WorkspaceRelation[];
    WorkspaceRelation[] itemRelations = host?.GetValue(itemName, ChildItemRelationsKey) as WorkspaceRelation[];

    // Sized for both groups together; for example, 2 container relations and 3 item relations give
    // 5 slots.
    relations = new WorkspaceRelation[(containerRelations?.Length ?? 0) + (itemRelations?.Length ?? 0)];

    int relationIndex = 0;

    // Container relations are copied first, so in the 2+3 example they fill slots 0–1 and item
    // relations slots 2–4, giving index arrays [0,1] and [2,3,4].
    CopyRelations(containerRelations, ref relationIndex, relations, out childContainerIndices);
    CopyRelations(itemRelations, ref relationIndex, relations, out childItemIndices);

    Encoding encoding = Loader.GetEncoding(host, itemName);

    // The producer receives the same combined relation array that is passed on to the base
    // constructor.
    producer = new WorkspaceProducer(itemName, encoding, relations, in context);

    return encoding;
  }

  //-------------------------------------------------------------------

  /// <inheritdoc />
  public static readonly string DefaultExtension = ".wsp";

  //-------------------------------------------------------------------

  internal static void CopyRelations(WorkspaceRelation[] input, ref int idx, WorkspaceRelation[] relations, out int[] indices)
  {
    // Appends input at idx and reports the slots written; idx advances by the input length, so
    // consecutive calls fill the shared array back to back. The caller must size relations for all
    // calls. Null or empty input leaves idx unchanged and yields null indices rather than an empty
    // array.
    int count;

    if (input != null && (count = input.Length) > 0)
    {
      indices = new int[count];

      for (int i = 0; i < count; i++)
      {
        indices[i] = idx;
        relations[idx++] = input[i];
      }
    }
    else
      indices = null;
  }

  //-------------------------------------------------------------------

  /// <inheritdoc cref="ContainerItem.Builder" />
  public new class Builder : ContainerItem.Builder
  {
    private readonly Repository repo;
    /// <summary>
    /// Single-permit semaphore behind LockAsync and UnLock, so locked sections of the base builder
    /// run one at a time.
    /// </summary>
    private readonly SemaphoreSlim lockObj = new(1);
    /// <summary>
    /// Maps each replaced source id to a reference to its replacement; null until the first update,
    /// which is what IsModified tests. A second update for the same id overwrites the first.
    /// </summary>
    private ConcurrentDictionary<UniqueId, ItemRef<IAstSource>> changes;

    //-------------------------------------------------------------------

    internal Builder(Workspace origin, Repository repo)
      : base(origin)
      => this.repo = repo;

    //-------------------------------------------------------------------

    /// <inheritdoc cref="ContainerItem.Builder.Origin" />
    public new Workspace Origin => (Workspace)origin;

    /// <inheritdoc />
    protected override bool IsAsync => true;

    //-------------------------------------------------------------------

    /// <inheritdoc cref="ContainerItem.Builder.UpdateAsync(UniqueId, RepositoryItemBuilder, ExceptionHandler, CancellationToken)" />
    public async Task UpdateSourceAsync(UniqueId id,
                                        RepositoryItemBuilder source,
                                        ExceptionHandler exceptionHandler = null,
                                        CancellationToken cancellationToken = default)
    {
      RepositoryItem newSource = source.Build();

      // Nothing is recorded or superseded when the built item is the same instance as the source
      // builder's origin.
      if (newSource != source.Origin)
        await UpdateSourceAsync(id, newSource, exceptionHandler, cancellationToken);
    }

    //-------------------------------------------------------------------

    private async Task UpdateSourceAsync(UniqueId id,
                                         RepositoryItem newSource,
                                         ExceptionHandler exceptionHandler,
                                         CancellationToken cancellationToken)
    {
      // CompareExchange installs at most one dictionary even when updates race; a losing caller's
      // empty dictionary is dropped and every caller then writes into the winner.
      if (changes == null)
        Interlocked.CompareExchange(ref changes, [], null);

      // The change is recorded before the repository call, so IsModified reports a modification
      // even if superseding later throws.
      changes[id] = new ItemRef<IAstSource>(newSource.Id);

      await repo.SupersedeAsync(newSource, id, exceptionHandler, cancellationToken)
                .ConfigureAwait(false);
    }

    //-------------------------------------------------------------------

    private RepositoryItem CreateNewItem(Workspace wrsp)
    {
      // Expects at least one recorded update: changes is read below without a null check.
      Content origContent = (Content)wrsp.GetContent();
      int setsCount = origContent.sets.Length;
      Content.Set[] sets = new Content.Set[setsCount];

      // Shallow copy of the set array; sets without replaced entries keep sharing their items
      // array with the original content.
      Array.Copy(origContent.sets, sets, setsCount);

      for (int setIndex = 0; setIndex < setsCount; setIndex++)
      {
        ArrayList<Relation.Entry<ItemRef<IAstSource>>> chunksCopy = null;
        ref Content.Set set = ref origContent.sets[setIndex];

        for (int i = 0; i < set.items.Length; i++)
        {
          ref Relation.Entry<ItemRef<IAstSource>> entry = ref set.items[i];

          // Lookup uses the entry's current id; entries whose id was not replaced stay as they
          // are.
          if (changes.TryGetValue(entry.theRef.Id, out ItemRef<IAstSource> updateItem))
          {
            // The items array of a set is copied at most once, on its first replaced entry, and
            // later hits in the same set edit that copy.
            if (chunksCopy == null)
            {
              chunksCopy = new ArrayList<Relation.Entry<ItemRef<IAstSource>>>(set.items.Length, false);
              chunksCopy.AddRange(set.items);
            }

            // GetRef writes into the copy, so the original content's entry keeps its old
            // reference.
            chunksCopy.GetRef(i).theRef = updateItem;
          }
        }

        if (chunksCopy != null)
          sets[setIndex] = new Content.Set()
          {
            items = chunksCopy.ToArray()
          };
      }

      // itemCount carries over unchanged because replacements swap references one for one and
      // never add or remove entries.
      var newItem = new Workspace(wrsp, new Content(sets, origContent.itemCount));
      // The new item is attached to the origin's repository.
      newItem.SetRepository(wrsp.Repository);

      return newItem;
    }

    //-------------------------------------------------------------------

    /// <inheritdoc />
    protected override async Task<RepositoryItem> CreateNewItemAsync(ExceptionHandler exceptionHandler = null, CancellationToken cancellationToken = default)
    {
      Workspace wrsp = Origin;

      // A builder without an origin workspace cannot produce a new item.
      if (wrsp == null)
        throw new NotSupportedException();

      // The origin's content must be complete before CreateNewItem reads its sets directly.
      await wrsp.CompleteAsync(exceptionHandler, cancellationToken).ConfigureAwait(false);

      return CreateNewItem(wrsp);
    }

    //-------------------------------------------------------------------

    /// <inheritdoc />
    protected override Task UpdateAsync(UniqueId prevId,
                                        RepositoryItemBuilder updatedItem,
                                        ExceptionHandler exceptionHandler,
                                        CancellationToken cancellationToken)
      => UpdateSourceAsync(prevId, updatedItem, exceptionHandler, cancellationToken);

    //-------------------------------------------------------------------

    /// <inheritdoc />
    protected override Task LockAsync(CancellationToken cancellationToken)
      => lockObj.WaitAsync(cancellationToken);

    /// <inheritdoc />
    protected override void UnLock()
      => lockObj.Release();

    /// <inheritdoc />
    protected override bool IsModified()
      => changes != null;
  }

  //-------------------------------------------------------------------

  /// <inheritdoc />
  public new class Content : ConsumerContainer.Content
  {
    /// <summary>
    /// One set per relation, reached from a relation through GetIndex in the workspace indexer.
    /// </summary>
    internal Content.Set[] sets;
    /// <summary>
    /// Number of entries across all sets.
    /// </summary>
    internal int itemCount;

    //-------------------------------------------------------------------

    internal Content()
    { }

    //-------------------------------------------------------------------

    internal Content(Content.Set[] sets,
                     int itemCount)
    {
      this.sets = sets;
      this.itemCount = itemCount;
    }

    //-------------------------------------------------------------------

    /// <inheritdoc />
    public Content(Producer.Set[] sets, int globalCount, Microsoft.Extensions.Logging.ILogger logger)
    {
      this.sets = new Content.Set[sets.Length];
      
      for (int i = 0; i < sets.Length; i++)
      {
        ref Producer.Set input = ref sets[i];
        ref Content.Set set = ref this.sets[i];
        
        // Each producer set's chunks are flattened into one array. Entries with a default id are
        // then dropped, and globalCount is decremented for each one, so itemCount counts only the
        // kept entries.
        set.items = DropEntriesWithoutId(ChunksToArray<Relation.Entry<ItemRef<IAstSource>>>(input.Chunks, input.Count), ref globalCount, logger);
      }

      this.itemCount = globalCount;
    }


    /// <summary>
    /// Example with items [A, B (default id), C] and globalCount 3: A passes without copying; at B
    /// the result array is created holding A with idx 1, and globalCount becomes 2; C is written at
    /// index 1; the resize returns [A, C].
    /// </summary>
    private static Relation.Entry<ItemRef<IAstSource>>[] DropEntriesWithoutId(
      Relation.Entry<ItemRef<IAstSource>>[] items,
      ref int globalCount,
      Microsoft.Extensions.Logging.ILogger logger)
    {
      Relation.Entry<ItemRef<IAstSource>>[] result = null;
      // lazily create only when a rejection occurs, assuming best case scenario = 0 rejections

      int idx = 0;
      for (int i = 0; i < items.Length; i++)
      {
        // Accepted entries are copied only after a result array exists; until the first rejection
        // the input array serves as the result.
        if (!UniqueId.IsDefault(items[i].theRef.Id))
        {
          if (result != null) 
          {
            result[idx++] = items[i];
          }

          continue;
        }

        // A null logger skips the warning, but the entry is still dropped and counted.
        logger?.LogWarning("Input file {FileName} failed to load and was left out of the workspace.", items[i].name);

        if (result == null)
        {
          // Allocated at full length with the accepted prefix copied; setting idx to i leaves no
          // slot for the rejected entry.
          result = new Relation.Entry<ItemRef<IAstSource>>[items.Length];
          Array.Copy(items, result, i);

          idx = i;
        }
      
        --globalCount;
      }

      // With no rejections the input array itself is returned, with no allocation.
      if (result == null)
        return items;
      
      // Trims the unused tail left by rejected entries.
      Array.Resize(ref result, idx);

      return result;
    }

    //-------------------------------------------------------------------

    /// <inheritdoc />
    protected override Array GetSetItems(int index)
      => sets[index].items;

    //-------------------------------------------------------------------

    /// <inheritdoc />
    protected override LoaderHost GetChildrenHost(LoaderHost host)
      => host;

    
    /// <summary>
    /// Layout: packed set count, then for each set a packed entry count followed by each entry's
    /// name and UniqueId; Deserialize reads back in exactly this order.
    /// </summary>
    public override void Serialize(SerializerContext ctx)
    {
      int numSets = sets.Length;
      ctx.WritePacked((uint)numSets);

      for (int i = 0; i < numSets; i++)
      {
        ref Relation.Entry<ItemRef<IAstSource>>[] entriesInSet = ref sets[i].items;
        uint entriesCount = (uint)entriesInSet.Length;

        ctx.WritePacked(entriesCount);

        for (uint j = 0; j < entriesCount; j++)
        {
          ref Relation.Entry<ItemRef<IAstSource>> entry = ref entriesInSet[j];

          // Only the name and id are written; the lazy accessor reference created during loading
          // is not persisted, so deserialized entries carry a reference built from the id alone.
          ctx.Writer.Write(entry.name);

          UniqueId itemId = entry.theRef.Id;
          ctx.WriteValue<UniqueId>(ref itemId);
        }
      }
    }

    //----------------------------------------

    public override void Deserialize(SerializerContext ctx)
    {
      uint numSets = ctx.ReadPacked();
      sets = new Set[numSets];

      // A single UniqueId is reused as the read buffer; each entry gets its own ItemRef built from
      // the value just read.
      UniqueId itemId = new UniqueId();

      for (uint i = 0; i < numSets; i++)
      {
        ref Set set = ref sets[i];

        int entriesCount = (int)ctx.ReadPacked();
        set.items = new Relation.Entry<ItemRef<IAstSource>>[entriesCount];

        for (int j = 0; j < entriesCount; j++)
        {
          ref Relation.Entry<ItemRef<IAstSource>> entry = ref set.items[j];

          entry.name = ctx.Reader.ReadString();
          ctx.ReadValue(ref itemId);
          entry.theRef = new ItemRef<IAstSource>(itemId);
        }

        // Entry counts are summed over all sets to restore itemCount.
        itemCount += entriesCount;
      }
    }


    /// <inheritdoc />
    public struct Set
    {
      internal Relation.Entry<ItemRef<IAstSource>>[] items;

      /// <summary>
      /// Maps entry names to their positions in items, compared ordinally; built on demand by
      /// CreateIndex.
      /// </summary>
      private Dictionary<string, int> index;

      //----------------------------------------

      internal void CreateIndex()
      {
        // Empty sets never get an index, and an index that is already published is reused.
        if (items.Length == 0 || Volatile.Read(ref index) != null)
          return;

        Dictionary<string, int> localIndex = new(items.Length, StringComparer.Ordinal);

        // Dictionary.Add throws if two entries in the set share a name.
        for (int i = 0; i < items.Length; i++)
          localIndex.Add(items[i].name, i);

        // The index is published only if it is still null, so when callers race the first
        // published dictionary stays in place.
        Interlocked.CompareExchange(ref index, localIndex, null);
      }
    }
  }

  //-------------------------------------------------------------------

  /// <inheritdoc />
  [MEF.Export(typeof(ISerializerDelegate))]
  protected class Serializer : Serializer<Workspace>
  {
    /// <inheritdoc />
    public override long Key => 637659404531265864L;

    //----------------------------------------

    /// <inheritdoc />
    protected override void SerializeItem(Workspace node, SerializerContext ctx)
    {
      // The index arrays are written before the base data; DeserializeItem reads them in the same
      // order, and the two must stay in step.
      ctx.Write(node.childContainerIndices);
      ctx.Write(node.childItemIndices);

      base.SerializeItem(node, ctx);
    }

    //----------------------------------------

    /// <inheritdoc />
    protected override Workspace CreateObject(SerializerContext ctx)
      => new();

    //----------------------------------------

    /// <inheritdoc />
    protected override void DeserializeItem(Workspace node, SerializerContext ctx)
    {
      // The casts undo the object returned by Read.
      node.childContainerIndices = (int[])ctx.Read();
      node.childItemIndices = (int[])ctx.Read();

      base.DeserializeItem(node, ctx);
    }
  }

  //-------------------------------------------------------------------

  /// <inheritdoc />
  public struct Setup
  {
    private readonly string extensionOrPath;
    private readonly WorkspaceRelation[] relations;
    private readonly bool isContainer;

    //-------------------------------------------------------------------

    /// <inheritdoc />
    public Setup(params WorkspaceRelation[] relations)
    {
      // Without a container flag the relations register as child items, under the default
      // extension.
      this.relations = relations;
      extensionOrPath = DefaultExtension;
      isContainer = false;
    }

    //-------------------------------------------------------------------

    /// <inheritdoc />
    public Setup(bool isContainer, params WorkspaceRelation[] relations)
    {
      this.relations = relations;
      extensionOrPath = DefaultExtension;
      this.isContainer = isContainer;
    }

    //-------------------------------------------------------------------

    /// <inheritdoc />
    public Setup(string extensionOrPath, params WorkspaceRelation[] relations)
    {
      this.extensionOrPath = extensionOrPath;
      this.relations = relations;
      isContainer = false;
    }

    //-------------------------------------------------------------------

    /// <inheritdoc />
    public Setup(string extensionOrPath, bool isContainer, params WorkspaceRelation[] relations)
    {
      this.extensionOrPath = extensionOrPath;
      this.relations = relations;
      this.isContainer = isContainer;
    }

    //-------------------------------------------------------------------

    /// <inheritdoc />
    public static implicit operator (ItemMetadata.Key, object)(Setup setup)
    {
      // Chooses the child-container or child-item key, the same constants GetEncoding reads,
      // paired with the extension or path, and uses the relations array as the value. For example,
      // new Setup(true, r1, r2) yields ((ChildContainerRelationsKey, DefaultExtension), [r1, r2]).
      ItemMetadata.Key key = (setup.isContainer ? ChildContainerRelationsKey : ChildItemRelationsKey, setup.extensionOrPath);

      return (key, setup.relations);
    }
  }
}
