/*
 * An immutable syntax-tree node for an ALTER TABLE action that adds partitions, holding a required
 * keyword, an optional if-not-exists clause and a comma-separated list of partition locations. The
 * internal constructors reject a null keyword or list, while the protected ones assign fields
 * unchecked and serve deserialization and error nodes. The three children are exposed through
 * numbered slots and are serialized and read back in that same order. Changed versions come from
 * Copy, Replace or the nested Builder, and each of these creates the new node through
 * RSEmit.Instance.
 */
namespace Miberia.RS.Sql.Ast {
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.ComponentModel.Composition;

  using Zenletia.Common;
  using Zenletia.Common.AST;
  using AST = Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Serialization;

  using Miberia.AnsiSql.AST;

  public class RSAlterAddPartition : SqlAlterTableAction,
    IRSAst {
    public const string NodeName = "AlterAddPartition";

    public readonly SqlKeyword Add;
    /// <summary>
    /// An Option rather than a nullable reference, so an absent clause is an empty Option and is
    /// not checked for null during validation.
    /// </summary>
    public readonly Option<SqlIfNotExists> IfNotExists;
    public readonly Sequence<RSPartitionLocation, SqlComma> PartitionLocationList;

    /// <summary>
    /// Reading RSLanguageServices.InitToken makes that class's static initialization run before any
    /// node of this type can be built; each instance constructor touches InitToken for the same
    /// reason.
    /// </summary>
    static RSAlterAddPartition() {
      InitToken = RSLanguageServices.InitToken;
    }

    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so a null keyword or list throws
    /// before the chained constructor sets any field; the trailing 0 selects the unchecked
    /// overload.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Internal use token")]
    [ExcludeFromCodeCoverage]
    internal RSAlterAddPartition(SqlKeyword add, Option<SqlIfNotExists> ifNotExists, Sequence<RSPartitionLocation, SqlComma> partitionLocationList)
      : this(MemberValidation(add, partitionLocationList) ? add : null, ifNotExists, partitionLocationList, 0) {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword add, Sequence<RSPartitionLocation, SqlComma> partitionLocationList) {
      // Members are checked in declaration order, so when both are null the exception names "Add".
      string argumentName =
        add == null ? "Add" :
        partitionLocationList == null ? "PartitionLocationList" :
        null;
      if (argumentName != null)
        throw new ArgumentNullException(argumentName, "RSAlterAddPartition must not contain null members.");
      return true;
    }

    /// <summary>
    /// The unused int only gives this overload a distinct signature; it assigns whatever it gets,
    /// which is how the serializer builds nodes without running validation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected RSAlterAddPartition(SqlKeyword add, Option<SqlIfNotExists> ifNotExists, Sequence<RSPartitionLocation, SqlComma> partitionLocationList, int __filler)
      : base(0) {
      var _ = InitToken;
      Add = add;
      IfNotExists = ifNotExists;
      PartitionLocationList = partitionLocationList;
    }

    /// <summary>
    /// The same validation as the plain internal constructor, with source location info passed
    /// through to the base.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Internal use token")]
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [ExcludeFromCodeCoverage]
    internal RSAlterAddPartition(SqlKeyword add, Option<SqlIfNotExists> ifNotExists, Sequence<RSPartitionLocation, SqlComma> partitionLocationList, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(add, partitionLocationList) ? add : null, ifNotExists, partitionLocationList) {
    }

    [ExcludeFromCodeCoverage]
    protected RSAlterAddPartition(ref LocationInfo locationInfo, SqlKeyword add, Option<SqlIfNotExists> ifNotExists, Sequence<RSPartitionLocation, SqlComma> partitionLocationList)
      : base(ref locationInfo, false) {
      var _ = InitToken;
      Add = add;
      IfNotExists = ifNotExists;
      PartitionLocationList = partitionLocationList;
    }

    /// <summary>
    /// Leaves all three fields at their defaults, so callers must not assume Add or
    /// PartitionLocationList is set on a node made this way.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [ExcludeFromCodeCoverage]
    protected RSAlterAddPartition(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {
      var _ = InitToken;
    }

    /// <summary>
    /// Error node built from unparsed text; the child fields stay unset.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [ExcludeFromCodeCoverage]
    protected internal RSAlterAddPartition(Sequence<PlainAtom> text)
      : base(text) {
      var _ = InitToken;
    }

    /// <summary>
    /// Always marks the node as an error, unlike the overload that takes isError.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [ExcludeFromCodeCoverage]
    protected internal RSAlterAddPartition(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) {
      var _ = InitToken;
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Internal use token")]
    [ExcludeFromCodeCoverage]
    protected RSAlterAddPartition(PlainAtom node)
      : base(node) {
      var _ = InitToken;
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "slot", Justification = "Internal use token")]
    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get { return RSConstants.AlterAddPartition; }
    }

    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "slot", Justification = "Internal use token")]
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
      case 0: return slot.Fill(Add);
      case 1: return IfNotExists.Fill(ref slot);
      case 2: return PartitionLocationList.Fill(ref slot);
      default:
        throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get { return 3; }
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services {
      get { return RSLanguageServices.Instance; }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<RSAlterAddPartition, Builder> {
      protected override RSAlterAddPartition CreateErrorNode(ref LocationInfo location) {
        return new RSAlterAddPartition(ref location);
      }

      protected override RSAlterAddPartition CreateErrorNode(Sequence<PlainAtom> text) {
        return new RSAlterAddPartition(text);
      }

      public override Builder CreateBuilder(RSAlterAddPartition node) {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<RSAlterAddPartition, Builder> Factory {
      get {
        // Created on first access and reused afterwards.
        return factory ?? (factory = new NodeFactory());
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<RSAlterAddPartition> {
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// Children are written in slot order, and CreateObject reads them back in exactly this
      /// order, so the two methods must change together.
      /// </summary>
      protected override void WriteChildren(RSAlterAddPartition node, SerializerContext ctx) {
        ctx.Write(node.Add);
        node.IfNotExists.Serialize(ctx);
        node.PartitionLocationList.Serialize(ctx);
      }

      protected override RSAlterAddPartition CreateObject(SerializerContext ctx) {
        return new RSAlterAddPartition((SqlKeyword)ctx.Read(), Option<SqlIfNotExists>.Read(ctx), Sequence<RSPartitionLocation, SqlComma>.Read(ctx), 0);
      }
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [ExcludeFromCodeCoverage]
    public RSAlterAddPartition Copy(Option<SqlIfNotExists>? ifNotExists = null, Sequence<RSPartitionLocation, SqlComma> partitionLocationList = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      var __result = RSEmit.Instance.CreateAlterAddPartition(Add, ifNotExists.HasValue ? ifNotExists.Value : IfNotExists, partitionLocationList ?? PartitionLocationList);
      TrackCopy(__result, trackerTokenSource);
      return __result;
    }

    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    [ExcludeFromCodeCoverage]
    protected override AST.Compound Replace(ReplacerContext ctx) {
      // Each child is passed through the replacer context, and a new node is emitted even when no
      // child changes.
      return RSEmit.Instance.CreateAlterAddPartition(ctx.Apply<SqlKeyword>(Add), ctx.Apply<SqlIfNotExists>(IfNotExists), ctx.Apply<RSPartitionLocation, SqlComma>(PartitionLocationList));
    }

    private const long uniqueKey = 639276723832698425L;

    private static readonly Nil InitToken;
    private static NodeFactory factory;

    #pragma warning disable CS0612

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<RSAlterAddPartition> {
      /// <summary>
      /// Only a present IfNotExists is copied in; Add is not stored in the builder at all and
      /// reaches the result only through Origin.Copy in BuildImpl.
      /// </summary>
      public Builder(RSAlterAddPartition origin = null)
        : base(origin) {
        if (origin != null) {
          if (origin.IfNotExists.HasValue)
            ifNotExists.Value = origin.IfNotExists.Value;
          partitionLocationList = origin.PartitionLocationList;
        }
      }


      public override int TypeId {
        get { return RSConstants.AlterAddPartition; }
      }

      public Miberia.AnsiSql.AST.SqlIfNotExists IfNotExists
      {
        get { return ifNotExists.Value; }
        set { ifNotExists.SetValue(value, this); }
      }

      public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : Miberia.AnsiSql.AST.SqlIfNotExists
        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return ((IBaseBuilder)this).GetBuilder(factory, ref ifNotExists);
      }

      public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : Miberia.AnsiSql.AST.SqlIfNotExists {
        ifNotExists.SetBuilder(builder, this);
      }

      public MemberProxy<Miberia.AnsiSql.AST.SqlIfNotExists> GetIfNotExistsSlot() {
        return CreateMemberProxy<RSAlterAddPartition.Builder, Miberia.AnsiSql.AST.SqlIfNotExists>(this, static builder => ref builder.ifNotExists);
      }

      /// <summary>
      /// The sequence builder is created lazily from the current list and then takes priority over
      /// that list in BuildImpl.
      /// </summary>
      public SequenceBuilder<RSPartitionLocation, SqlComma> PartitionLocationListBuilder { get { return partitionLocationListBuilder ?? (partitionLocationListBuilder = CreateSequenceBuilder(partitionLocationList)); } }
      public Sequence<RSPartitionLocation, SqlComma> PartitionLocationList {
        get { return partitionLocationList; }
        // Discarding the cached sequence builder stops earlier edits made through it from
        // overriding the list assigned here.
        set {
          partitionLocationList = value;
          SetModified();
          partitionLocationListBuilder = null;
        }
      }

      /// <summary>
      /// A child builder, when present, wins over the stored value. With an Origin the result goes
      /// through Copy, which carries over Add and records the copy with CopyTrackerToken; without
      /// one, an ArgumentNullException from the emit call is rethrown as a missing-member
      /// exception.
      /// </summary>
      protected override RSAlterAddPartition BuildImpl() {
        if (Origin != null)
          return Origin.Copy(Option.New(ifNotExists.Builder?.Build() ?? ifNotExists.Value), partitionLocationListBuilder?.Build() ?? partitionLocationList, CopyTrackerToken);
        try {
          return RSEmit.Instance.AlterAddPartition(ifNotExists.Builder?.Build() ?? ifNotExists.Value, partitionLocationListBuilder?.Build() ?? partitionLocationList, Comments);
        }
        catch (System.ArgumentNullException e) { throw GetMissingMemberException(e); }
      }

      private Member<Miberia.AnsiSql.AST.SqlIfNotExists> ifNotExists;
      private Sequence<RSPartitionLocation, SqlComma> partitionLocationList;
      private SequenceBuilder<RSPartitionLocation, SqlComma> partitionLocationListBuilder;
    }
    #pragma warning restore CS0612
  }
}
