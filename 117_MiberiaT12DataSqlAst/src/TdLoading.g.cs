namespace Miberia.T12Data.Sql.Ast;

using System;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

// The announcement of the base class
public  class TdLoading : TdCompound
{
  // The node factory reference
  private static NodeFactory factory;

  // Constants
  public const string NodeName = "Loading";
  private const long uniqueKey = 639276723624098758L;

  // Field members
  public readonly SqlKeyword With;
  public readonly Option<SqlKeyword> No;
  public readonly TdKeyword Load;
  public readonly SqlKeyword Identity;



  [ExcludeFromCodeCoverage]
  internal TdLoading(
    SqlKeyword with,
      Option<SqlKeyword> no,
      TdKeyword load,
      SqlKeyword identity)
    : this(MemberValidation(with, load, identity) ? with : null, no, load, identity, 0)
  {
  }

  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(SqlKeyword with, TdKeyword load, SqlKeyword identity)
  {
    var nullMemberName =
      with is null ? "With" :
  load is null ? "Load" :
  identity is null ? "Identity" :
        null;
    if (nullMemberName != null)
      throw new ArgumentNullException(nullMemberName, "TdLoading must not contain null members.");
    return true;
  }

  [ExcludeFromCodeCoverage]
  protected TdLoading(
      SqlKeyword with,
      Option<SqlKeyword> no,
      TdKeyword load,
      SqlKeyword identity,
      int __filler)
    : base(0)
  {
        With = with;
        No = no;
        Load = load;
        Identity = identity;
  }

  [ExcludeFromCodeCoverage]
  internal TdLoading(
      SqlKeyword with,
      Option<SqlKeyword> no,
      TdKeyword load,
      SqlKeyword identity,
      ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(with, load, identity) ? with : null, no, load, identity)
  {
  }

  [ExcludeFromCodeCoverage]
  protected TdLoading(
      ref LocationInfo locationInfo,
      SqlKeyword with,
      Option<SqlKeyword> no,
      TdKeyword load,
      SqlKeyword identity)
    : base(ref locationInfo, false)
  {
    With = with;
        No = no;
        Load = load;
        Identity = identity;
  }

  [ExcludeFromCodeCoverage]
  ////
  /// This node creation constructor is used by the node factory, which is
  /// unaware of the actual number of child nodes. Therefore, the error flag
  /// remains unused.
  ///
  protected TdLoading(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
  {
  }

  [ExcludeFromCodeCoverage]
  ////
  /// <summary>
  /// This constructor creates an escape node from the given tokens.
  ///
  protected internal TdLoading(Sequence<PlainAtom> text)
    : base(text)
  {
  }

  [ExcludeFromCodeCoverage]
  ////
  /// <summary>
  /// An internal constructor that allows bypassing the required initialization
  /// of fields with non-null values, preventing an exception from being thrown.
  /// This constructor also requires the LocationInfo of the component that
  /// triggers the null field validation.
  ///
  protected internal TdLoading(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
  {
  }

  [ExcludeFromCodeCoverage]
  ////
  /// <summary>
  /// This constructor is required by Siblings node.
  ///
  protected TdLoading(PlainAtom node)
    : base(node)
  {
  }

  [ExcludeFromCodeCoverage]
  protected override int AstType { get => TdConstants.Loading; }

  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
    switch (index)
    {
      case 0: return slot.Fill(With);
      case 1: return No.Fill(ref slot);
      case 2: return slot.Fill(Load);
      case 3: return slot.Fill(Identity);
      default: throw new ArgumentException("Index out of bounds");
    }
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount => 4;

  /// <summary>
  /// Node factory used for visitors
  /// </summary>
  [ExcludeFromCodeCoverage]
  public static Factory<TdLoading, TdLoading.Builder> Factory
  {
    get => factory ?? (factory = new NodeFactory());
  }

  [ExcludeFromCodeCoverage]
  public TdLoading Copy(
    bool? no = null,
    ICopyTrackerTokenSource trackerTokenSource = null)
  {
    var result = TdEmit.Instance.CreateLoading(
      With,
      (no.HasValue && no.Value) ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.No : (no.HasValue && !no.Value) ? (Option<SqlKeyword>)Option.Empty : No,
      Load,
      Identity);
    TrackCopy(result, trackerTokenSource);
    return result;
  }

  ///
  /// <summary>
  /// Rebuilds the current node by applying the replacer context to each member.
  ///
  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    return TdEmit.Instance.CreateLoading(
      ctx.Apply<SqlKeyword>(With),
      ctx.Apply<SqlKeyword>(No),
      ctx.Apply<TdKeyword>(Load),
      ctx.Apply<SqlKeyword>(Identity));
  }

  /// <summary>
  /// Node Factory Implementation
  /// </summary>
  [ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdLoading, TdLoading.Builder>
	{
    /// <summary>
    /// Creates an escape node in this grammar merged with the incoming
    /// children in case this grammar doesn't have an specialized escape type.
    /// </summary>
    protected override TdLoading CreateErrorNode(ref LocationInfo location)
      => new TdLoading(ref location);

    /// <summary>
    /// Creates an escape node in this grammar using the tokens passed as argument.
    /// </summary>
    protected override TdLoading CreateErrorNode(Sequence<PlainAtom> text)
      => new TdLoading(text);

    public override TdLoading.Builder CreateBuilder(TdLoading node)
      => new TdLoading.Builder(node);
  }

  /// <summary>
  /// Node Serializer
  /// </summary>
  [
    ExcludeFromCodeCoverage,
    Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<TdLoading>
  {
    public override long Key { get => TdLoading.uniqueKey; }

    protected override void WriteChildren(TdLoading node, SerializerContext ctx)
    {
      ctx.Write(node.With);
      node.No.Serialize(ctx);
      ctx.Write(node.Load);
      ctx.Write(node.Identity);
    }

    protected override TdLoading CreateObject(SerializerContext ctx)
    {
      return new TdLoading(
        (SqlKeyword)ctx.Read(), // With
      Option<SqlKeyword>.Read(ctx), // No
      (TdKeyword)ctx.Read(), // Load
      (SqlKeyword)ctx.Read(), // Identity
      0);
    }
  }


  /// <summary>
  /// The node builder.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<TdLoading>
  {
    private bool? no;

    public Builder(TdLoading origin = null)
      : base(origin)
    {
      if (origin != null)
      {
        if (origin.No.HasValue)
          no = origin.No.HasValue;
      }
    }

    public override int TypeId { get => TdConstants.Loading; }

    public bool? No
    {
      get => no;
      set
      {
        no = value;
        SetModified();
      }
    }

    protected override TdLoading BuildImpl()
    {
      if (Origin != null)
        return Origin.Copy(
          no: no,
          trackerTokenSource: CopyTrackerToken);
      try
      {
        return TdEmit.Instance.Loading(
          no,
          Comments);
      }
      catch (ArgumentNullException ex)
      {
        throw GetMissingMemberException(ex);
      }

    }
  }
}
