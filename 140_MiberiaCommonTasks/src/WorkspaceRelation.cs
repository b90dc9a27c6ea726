/*
 * Describes one relation of a workspace: a name plus an extension list that selects which files
 * belong to its set. During loading it adds search patterns and extension-to-set mappings, and
 * keeps a single source store only while the providers for its extensions agree. Each matched file
 * is stored as a named entry whose reference resolves lazily through the producer. Relations
 * compare and hash by name and extensions, and serialize as those two strings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Miberia.Common.Hash;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;

using MEF = System.ComponentModel.Composition;

namespace Miberia.Common.Tasks;

/// <inheritdoc />
public partial class WorkspaceRelation : ConsumerContainer.Relation.Base<ConsumerContainer.Relation.Entry<ItemRef<IAstSource>>, IAstSource, ItemRef<IAstSource>>, IEquatable<WorkspaceRelation>
{
  private readonly string name;
  private readonly string extensions;
  /// <summary>
  /// Filled in by GetSearchPatterns and returned as is by GetSourceStore; it stays null when no
  /// provider supplied a store or when providers disagreed.
  /// </summary>
  private IItemSourceStore sourceStore;
  private static readonly char[] extensionSeparators = Init();


  private WorkspaceRelation(in (string name, string extensions) @params)
  {
    (name, extensions) = @params;
  }

  //-------------------------------------------------------------------

  /// <inheritdoc />
  protected override long Class => 638831796535339500;

  //-------------------------------------------------------------------

  /// <inheritdoc />
  protected override void Initialize()
  {
    base.Initialize();

    extensionSeparators.Eval();
  }

  //-------------------------------------------------------------------
  
  /// <inheritdoc />
  internal void GetSearchPatterns(Repository repo, LoaderHost host, int setIndex, List<string> searchPatterns, Dictionary<string, int> ext2Set)
  {
    // Empty pieces are removed, so doubled separators add no pattern.
    string[] exts = extensions.Split(extensionSeparators, StringSplitOptions.RemoveEmptyEntries);
    // Once two stores disagree, provider lookups stop for the remaining extensions of this
    // relation.
    bool isSourceStoreConsistent = true;

    for (int i = 0; i < exts.Length; i++)
    {
      string ext = exts[i];
      IItemSourceStore src = isSourceStoreConsistent ? repo.GetProvider(ext, host, true).SourceStore : null;

      if (src != null)
      {
        if (sourceStore == null)
          sourceStore = src;
        else if (sourceStore != src)
        {
          // For example, if the first extension's provider yields store S1 and the second yields
          // S2, sourceStore is first set to S1 and then cleared, and later extensions are no
          // longer checked.
          sourceStore = null;
          isSourceStoreConsistent = false;
        }
      }

      // An extension already claimed keeps its first set; if set 0 listed ".txt", a later set
      // listing ".txt" adds no pattern and the map still points to 0.
      if (!ext2Set.ContainsKey(ext))
      {
        searchPatterns.Add("*" + ext);
        ext2Set.Add(ext, setIndex);
      }
    }
  }

  //-------------------------------------------------------------------

  /// <inheritdoc />
  protected override IItemSourceStore GetSourceStore(Repository repo, LoaderHost host)
    => sourceStore;

  //-------------------------------------------------------------------

  /// <inheritdoc />
  protected override unsafe void Store(
    ConsumerContainer.Producer producer,
    ref ConsumerContainer.Producer.Set set,
    ConsumerContainer.Relation.Entry<ItemRef<IAstSource>>[] chunk,
    int itemIndex,
    string itemName,
    void* data,
    uint location)
  {
    //Any type of deferral can be implemented, wherein the data is obtained at the moment of consumption

    ref ConsumerContainer.Relation.Entry<ItemRef<IAstSource>> entry = ref chunk[itemIndex];

    entry.name = itemName;
    // The entry holds an accessor over the producer, name and location, so the source is obtained
    // when the reference is resolved rather than when it is stored.
    entry.theRef = new ItemRef<IAstSource>(new ConsumerContainer.Producer.Accessor(producer, itemName, location));
  }

  //-------------------------------------------------------------------

  /// <inheritdoc />
  public bool Equals(WorkspaceRelation other)
    => other != null
        && name == other.name
        && extensions == other.extensions;

  //-------------------------------------------------------------------

  /// <inheritdoc />
  public override int GetHashCode() => Hasher.SimpleCombine(name.GetHashCode(), extensions.GetHashCode());

  //-------------------------------------------------------------------

  /// <inheritdoc />
  public override bool Equals(object obj)
    => this == obj || obj is WorkspaceRelation oth && Equals(oth);

  //-------------------------------------------------------------------
  
  /// <inheritdoc />
  public static implicit operator WorkspaceRelation(in (string name, string extensions) @params)
    => new(@params);

  //-------------------------------------------------------------------

  internal static ref ItemRef GetItemRef(ref ConsumerContainer.Relation.Entry<ItemRef<IAstSource>> entry)
    => ref ItemRef.GetRef<IAstSource>(ref entry.theRef);

  /// <summary>
  /// Like the single-argument overload, this returns a ref to the entry's typed ItemRef viewed as
  /// an untyped ItemRef, so writes through it change the entry itself.
  /// </summary>
  internal static ref ItemRef GetItemRef(ref ConsumerContainer.Relation.Entry<ItemRef<IAstSource>> entry, ref object state)
    => ref ItemRef.GetRef<IAstSource>(ref entry.theRef);

  /// <summary>
  /// Returns the entry's reference as an untyped ItemRef value rather than a ref.
  /// </summary>
  internal static ItemRef GetItemRefValue(ref ConsumerContainer.Relation.Entry<ItemRef<IAstSource>> entry, ref ConsumerContainer.EnumDto<ItemRef, ItemRef> dto)
    => ItemRef.GetRef<IAstSource>(ref entry.theRef);


  /// <inheritdoc />
  [MEF.Export(typeof(ISerializerDelegate))]
  private class Serializer : SerializerDelegate<WorkspaceRelation>
  {
    /// <inheritdoc />
    public override long Key => 637656804117013480;

    //----------------------------------------

    /// <inheritdoc />
    protected override void Serialize(WorkspaceRelation node, SerializerContext ctx)
    {
      // Name is written before extensions; CreateObject reads them back in that order.
      ctx.Writer.Write(node.name);
      ctx.Writer.Write(node.extensions);
    }

    //----------------------------------------

    /// <inheritdoc />
    protected override WorkspaceRelation CreateObject(SerializerContext ctx)
    {
      // Tuple elements are evaluated left to right, which matches the write order in Serialize.
      var pars = (ctx.Reader.ReadString(), ctx.Reader.ReadString());

      return new WorkspaceRelation(pars);
    }
  }
}
