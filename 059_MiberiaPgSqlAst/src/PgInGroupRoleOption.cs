/*
 * Models a role option as an immutable syntax node made of two keyword children followed by a name
 * list. Internal constructors validate that none of the three members is null, while protected
 * constructors used by deserialization and error recovery assign fields or mark error nodes
 * without that check. Traversal exposes the children as three ordered slots, matching the order
 * the serializer writes and reads them. New nodes are produced through PgEmit by Copy, Replace and
 * a Builder that holds the name list either as a value or as a nested builder.
 */
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast;

#region class PgInGroupRoleOption
[ExcludeFromCodeCoverage]
public class PgInGroupRoleOption: PgCompound, IPgRoleOption
{
  #region Fields

  public readonly SqlKeyword In;
  public readonly SqlKeyword Group;
  public readonly SqlNameList NameList;

  public const string NodeName = "InGroupRoleOption";

  /// <summary>
  /// Created on the first read of the Factory property and reused after that.
  /// </summary>
  private static NodeFactory factory;

  private const long uniqueKey = 639276723732189374L;

  #endregion Fields

  #region Constructors

  [ExcludeFromCodeCoverage]
  internal PgInGroupRoleOption(SqlKeyword @in, SqlKeyword group, SqlNameList nameList)
    : this(MemberValidation(@in, group, nameList) ? @in : null, @group, nameList, 0)
  {
  }

  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(SqlKeyword @in, SqlKeyword group, SqlNameList nameList)
  {
    // Reports only the first null member in declaration order; if both group and nameList are
    // null, the exception names Group.
    var param_name = (@in == null) ? "In"
      : (@group == null) ? "Group"
      : (nameList == null) ? "NameList" : null;
    if (param_name != null)
    {
      throw new System.ArgumentNullException(param_name, "PgInGroupRoleOption must not contain null members.");
    }
    return true;
  }

  /// <summary>
  /// The int parameter exists only to separate this overload's signature from the internal one; it
  /// skips validation and is used by CreateObject with 0.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected PgInGroupRoleOption(SqlKeyword @in, SqlKeyword group, SqlNameList nameList, int __filler)
    : base(0)
  {
    this.In = @in;
    this.Group = group;
    this.NameList = nameList;
  }

  [ExcludeFromCodeCoverage]
  internal PgInGroupRoleOption(SqlKeyword @in, SqlKeyword group, SqlNameList nameList, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(@in, group, nameList) ? @in : null, @group, nameList)
  {
  }

  [ExcludeFromCodeCoverage]
  protected PgInGroupRoleOption(ref LocationInfo locationInfo, SqlKeyword @in, SqlKeyword group, SqlNameList nameList)
    : base(ref locationInfo, false)
  {
    this.In = @in;
    this.Group = group;
    this.NameList = nameList;
  }

  [ExcludeFromCodeCoverage]
  protected PgInGroupRoleOption(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
  {
  }

  [ExcludeFromCodeCoverage]
  protected internal PgInGroupRoleOption(Sequence<PlainAtom> text)
    : base(text)
  { }

  /// <summary>
  /// Creates an error node at the given location; In, Group and NameList remain null.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected internal PgInGroupRoleOption(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
  {}

  [ExcludeFromCodeCoverage]
  protected PgInGroupRoleOption(PlainAtom node)
    : base(node)
  {}

  #endregion Constructors

  #region Properties

  [ExcludeFromCodeCoverage]
  protected override int AstType { get { return PgConstants.InGroupRoleOption; } }

  #endregion Properties

  #region Methods

  /// <summary>
  /// Indexes 0 to 2 map to the members in declaration order and must stay consistent with
  /// SlotCount; other indexes throw.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
    switch (index)
    {
      case 0: return slot.Fill(In);
      case 1: return slot.Fill(Group);
      case 2: return slot.Fill(NameList);
      default: throw new System.ArgumentException("Index out of bounds");
    }
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount { get { return 3; } }

  #endregion Methods

  #region NodeFactory family
  [ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<PgInGroupRoleOption, Builder>
  {
    protected override PgInGroupRoleOption CreateErrorNode(ref LocationInfo location)
    {
      return new PgInGroupRoleOption(ref location);
    }

    protected override PgInGroupRoleOption CreateErrorNode(Sequence<PlainAtom> text)
    {
      return new PgInGroupRoleOption(text);
    }

    public override Builder CreateBuilder(PgInGroupRoleOption node)
    {
      return new Builder(node);
    }

    #region Constructors

    public NodeFactory()
    {
    }
    #endregion
  }
  #endregion


  #region Serialization


  [ExcludeFromCodeCoverage]
  #region Serializer
  [Export(typeof(ISerializerDelegate))]
  internal class Serializer : CompoundSerializer<PgInGroupRoleOption>
  {
    public override long Key { get { return uniqueKey; } }

    /// <summary>
    /// Write order is the slot order, and CreateObject reads in the same sequence.
    /// </summary>
    protected override void WriteChildren(PgInGroupRoleOption node, SerializerContext ctx)
    {
      ctx.Write(node.In);
      ctx.Write(node.Group);
      ctx.Write(node.NameList);
    }

    protected override PgInGroupRoleOption CreateObject(SerializerContext ctx)
    {
      return new PgInGroupRoleOption
      (
        @in: (SqlKeyword)ctx.Read(),
        @group: (SqlKeyword)ctx.Read(),
        @nameList: (SqlNameList)ctx.Read(),
        0
      );
    }
  }
  #endregion

  #endregion Serialization

  #region Factory & Builder

  /// <summary>
  /// Gets the node factory for the members of this class.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public static Factory<PgInGroupRoleOption, Builder> Factory { get {
    return factory ?? (factory = new NodeFactory());
  } }

  [ExcludeFromCodeCoverage]
  public PgInGroupRoleOption Copy(SqlNameList nameList = null, ICopyTrackerTokenSource trackerTokenSource = null)
  {
    // Passing null for nameList keeps the current list; the keywords are always copied from this
    // node.
    var result = PgEmit.Instance.CreateInGroupRoleOption(this.In, this.Group, nameList ?? this.NameList);
    this.TrackCopy(result, trackerTokenSource);
    return result;
  }

  #region Builder
  /// <summary>
  ///   Represents a builder to produce <see cref="PgInGroupRoleOption" /> nodes.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public class Builder: CompoundBuilder<PgInGroupRoleOption>
  {
    /// <summary>
    /// Holds either a finished name list or a builder for one.
    /// </summary>
    private BaseBuilder.Member<SqlNameList> nameList;

    public Builder(PgInGroupRoleOption origin = null)
      : base(origin)
    {
      if (origin != null)
      {
        this.nameList.Value = origin.NameList;
      }
    }

    public override int TypeId { get { return PgConstants.InGroupRoleOption; } }

    public SqlNameList NameList
    {
      get { return nameList.Value; }
      // Null is rejected here whether or not the builder has an origin.
      set { nameList.SetValue(value ?? throw new System.ArgumentNullException("value", "NameList value can't be null."), this); }
    }

    /// <summary>
    /// Returns the builder stored in the member, creating one with the given factory when none is
    /// stored yet.
    /// </summary>
    public TBuilder GetNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
      where TNode: SqlNameList
      where TBuilder: BaseBuilder, IAstBuilder<TNode>
    {
      return GetBuilder<SqlNameList, TNode, TBuilder>(factory, ref nameList);
    }

    public SqlNameList.Builder GetNameListBuilder()
    {
      // Uses the default factory for plain SqlNameList nodes.
      return GetNameListBuilder(SqlNameList.Factory);
    }

    public void SetNameListBuilder<TNode>(IAstBuilder<TNode> builder)
      where TNode: SqlNameList
    {
      nameList.SetBuilder(builder, this);
    }

    /// <summary>
    /// Gives ref access to the member through an accessor, so a proxy can read or replace the value
    /// or builder later.
    /// </summary>
    public MemberProxy<SqlNameList> GetNameListSlot()
    {
      return CreateMemberProxy(this,
        new BaseBuilder.MemberAccessor<SqlNameList, Builder>(builder => ref builder.nameList));
    }

    protected override PgInGroupRoleOption BuildImpl()
    {
      if (Origin != null)
      {
        return Origin.Copy
        (
          nameList: ((IBuilder<SqlNameList>)nameList.Builder)?.Build() ?? nameList.Value,
          trackerTokenSource: this.CopyTrackerToken
        );
      }
      // Without an origin, the node is emitted from the name list and the collected comments.
      try
      {
        var emit = PgEmit.Instance;
        return emit.InGroupRoleOption
        (
          @nameList: ((IBuilder<SqlNameList>)nameList.Builder)?.Build() ?? nameList.Value,
          Comments
        );
      }
      catch (System.ArgumentNullException nullEx)
      {
        // Turns a null-argument failure from emission into a missing-member error for this
        // builder.
        throw GetMissingMemberException(nullEx);
      }
    }
  }
  #endregion

  #endregion Factory & Builder

  #region Copy / Replace

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    // Applies the replacer context to every child and always returns a newly created node.
    return PgEmit.Instance.CreateInGroupRoleOption
    (
      ctx.Apply(In),
      ctx.Apply(Group),
      ctx.Apply(NameList)
    );
  }

  #endregion
}
#endregion
