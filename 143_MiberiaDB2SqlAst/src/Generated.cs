/*
 * Defines syntax-tree nodes for a DB2 ORGANIZE BY clause: an abstract root, an abstract layer that
 * adds optional ROW and USING keywords, and two concrete forms, KEY SEQUENCE with a key spec and
 * plain ROW or COLUMN. Each concrete node checks its required members in its internal
 * constructors. It lists its children by slot index and can be copied with chosen members swapped.
 * It can also be rebuilt through a replacer context or written and read by a serializer that keeps
 * one fixed child order. Its nested Builder either copies an origin node with edits or emits a
 * fresh node through Db2Emit.Instance.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;



namespace Miberia.DB2.Sql.Ast
{
  /// <summary>
  /// Common abstract base for every ORGANIZE BY variant; it adds no members and only forwards each
  /// constructor shape to Db2Compound.
  /// </summary>
  public abstract class Db2OrganizeByValue : Db2Compound
  {
    public const string NodeName = "OrganizeByValue";

    #region Constructors

    [ExcludeFromCodeCoverage]
    protected Db2OrganizeByValue(int __filler) : base(0) { }

    [ExcludeFromCodeCoverage]
    protected Db2OrganizeByValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected Db2OrganizeByValue(Sequence<PlainAtom> text) : base(text) { }

    /// <summary>
    /// Taking only a location, this overload passes isError as true, so it builds an error node
    /// with no children set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2OrganizeByValue(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected Db2OrganizeByValue(PlainAtom node) : base(node) { }

    #endregion Constructors
  }

  /// <summary>
  /// Adds the optional ROW and USING keywords, which appear as "((ROW)? USING)?" in the grammar,
  /// for forms that can carry them.
  /// </summary>
  public abstract class Db2OrganizeByRowUsing : Db2OrganizeByValue
  {
    /// <summary>
    /// Option rather than null marks an absent keyword; the Copy methods below rebuild it from a
    /// bool.
    /// </summary>
    public readonly Option<SqlKeyword> Row;
    public readonly Option<SqlKeyword> Using;
    public const string NodeName = "OrganizeByRowUsing";

    #region Constructors



    /// <summary>
    /// Each concrete subclass implements this so the base Copy can return a copy typed as this
    /// class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected abstract Db2OrganizeByRowUsing CopyOrganizeByRowUsing (bool? row, bool? @using,
      ICopyTrackerTokenSource trackerTokenSource);

    [ExcludeFromCodeCoverage]
    protected Db2OrganizeByRowUsing(Option<SqlKeyword> row, Option<SqlKeyword> @using, int __filler)
      : base(0)
    {
      Row = row;
      Using = @using;
    }

    [ExcludeFromCodeCoverage]
    protected Db2OrganizeByRowUsing(ref LocationInfo locationInfo, Option<SqlKeyword> row, Option<SqlKeyword> @using)
      : base(ref locationInfo, false)
    {
      Row = row;
      Using = @using;
    }

    [ExcludeFromCodeCoverage]
    protected Db2OrganizeByRowUsing(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected Db2OrganizeByRowUsing(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected Db2OrganizeByRowUsing(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected Db2OrganizeByRowUsing(PlainAtom node) : base(node) { }

    #endregion Constructors

    #region Children



    #endregion Children


    /// <summary>
    /// A null flag keeps that keyword as it is, true forces it present, and false removes it; the
    /// subclass override applies this.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2OrganizeByRowUsing Copy (bool? row = null, bool? @using = null,
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      return CopyOrganizeByRowUsing(row, @using, trackerTokenSource);
    }
  }
        /// <summary>
    /// BNF Rule: organize-by Grammar
    /// ORGANIZE BY ((ROW)? USING)? KEY SEQUENCE sequence-key-spec 
    /// </summary>
    public class Db2OrganizeByKeySequence : Db2OrganizeByRowUsing
    {
      /// <summary>
      /// Key, Sequence_ and SequenceKeySpec are required and are checked for null by
      /// MemberValidation; Row and Using may be empty.
      /// </summary>
      public readonly SqlKeyword Key;
      public readonly SqlKeyword Sequence_;
      public readonly Db2SequenceKeySpec SequenceKeySpec;
    public const string NodeName = "OrganizeByKeySequence";

    #region Node Validation

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword key, SqlKeyword sequence_, Db2SequenceKeySpec sequenceKeySpec)
    {
      var nullMember =
                key == null ? "Key" :
        sequence_ == null ? "Sequence_" :
        sequenceKeySpec == null ? "SequenceKeySpec" :
        null;
      if (nullMember != null)
      {
        throw new System.ArgumentNullException(nullMember,
          "Db2OrganizeByKeySequence must not contain null members.");
      }

      return true;
    }

    #endregion Node Validation

    #region Constructors


    [ExcludeFromCodeCoverage]
    internal Db2OrganizeByKeySequence(Option<SqlKeyword> row, Option<SqlKeyword> @using, SqlKeyword key, SqlKeyword sequence_, Db2SequenceKeySpec sequenceKeySpec) : this(MemberValidation(key, sequence_, sequenceKeySpec) ? row : default, @using, key, sequence_, sequenceKeySpec, 0) { }

    [ExcludeFromCodeCoverage]
    internal Db2OrganizeByKeySequence(Option<SqlKeyword> row, Option<SqlKeyword> @using, SqlKeyword key, SqlKeyword sequence_, Db2SequenceKeySpec sequenceKeySpec, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(key, sequence_, sequenceKeySpec) ? row : default, @using, key, sequence_, sequenceKeySpec) { }

    [ExcludeFromCodeCoverage]
    protected Db2OrganizeByKeySequence(Option<SqlKeyword> row, Option<SqlKeyword> @using, SqlKeyword key, SqlKeyword sequence_, Db2SequenceKeySpec sequenceKeySpec, int __filler)
      : base(row, @using, 0)
    {
      Key = key;
      Sequence_ = sequence_;
      SequenceKeySpec = sequenceKeySpec;
    }

    [ExcludeFromCodeCoverage]
    protected Db2OrganizeByKeySequence(ref LocationInfo locationInfo, Option<SqlKeyword> row, Option<SqlKeyword> @using, SqlKeyword key, SqlKeyword sequence_, Db2SequenceKeySpec sequenceKeySpec)
      : base(ref locationInfo, row, @using)
    {
      Key = key;
      Sequence_ = sequence_;
      SequenceKeySpec = sequenceKeySpec;
    }




    [ExcludeFromCodeCoverage]
    protected Db2OrganizeByKeySequence(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal Db2OrganizeByKeySequence(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal Db2OrganizeByKeySequence(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected Db2OrganizeByKeySequence(PlainAtom node) : base(node) { }


    #endregion Constructors

    #region Children


    [ExcludeFromCodeCoverage]
    protected override int AstType => Db2Constants.OrganizeByKeySequence;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0:
          return this.Row.Fill(ref slot);
        case 1:
          return this.Using.Fill(ref slot);
        case 2:
          return slot.Fill(this.Key);
        case 3:
          return slot.Fill(this.Sequence_);
        case 4:
          return slot.Fill(this.SequenceKeySpec);
        default:
          // Any index outside 0 to 4 throws, so callers must stay below SlotCount.
          throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 5;

    #endregion Children

    #region Standard Functions

    #region AstNode Factory

    [ExcludeFromCodeCoverage]
    public static new Factory<Db2OrganizeByKeySequence, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<Db2OrganizeByKeySequence, Builder>
    {
      /// <summary>
      /// Both CreateErrorNode overloads use the constructors that build error nodes from a location
      /// or from raw text.
      /// </summary>
      protected override Db2OrganizeByKeySequence CreateErrorNode(ref LocationInfo location)
      {
        return new Db2OrganizeByKeySequence(ref location);
      }

      protected override Db2OrganizeByKeySequence CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new Db2OrganizeByKeySequence(text);
      }

      public override Builder CreateBuilder(Db2OrganizeByKeySequence node)
      {
        return new Builder(node);
      }
    }

    static NodeFactory factory;

    #endregion AstNode Factory


    #region Copy





    [ExcludeFromCodeCoverage]
    protected override Db2OrganizeByRowUsing CopyOrganizeByRowUsing(bool? row, bool? @using,
      ICopyTrackerTokenSource trackerTokenSource)
    {
      return Copy(row, @using, null, trackerTokenSource);
    }

    [ExcludeFromCodeCoverage]
    public new Db2OrganizeByKeySequence Copy(bool? row = default, bool? @using = default,
      Db2SequenceKeySpec sequenceKeySpec = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      // A true flag puts the shared Keyword.Row or Keyword.Using value in place of the existing
      // one, and false gives Option.Empty.
      var copy = Db2Emit.Instance.CreateOrganizeByKeySequence(row.HasValue ? (row.Value ? (Option<SqlKeyword>) (SqlKeyword) global::Miberia.AnsiSql.AST.Keyword.Row : Option.Empty) : Row,
        @using.HasValue ? (@using.Value ? (Option<SqlKeyword>) (SqlKeyword) Miberia.AnsiSql.AST.Keyword.Using : Option.Empty) : Using, Key, Sequence_, sequenceKeySpec ?? SequenceKeySpec);
      // Registers the copy against its source through the token source before returning it.
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }


    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return Db2Emit.Instance.CreateOrganizeByKeySequence(
        ctx.Apply<SqlKeyword>(Row),
        ctx.Apply<SqlKeyword>(Using),
        ctx.Apply<SqlKeyword>(Key),
        ctx.Apply<SqlKeyword>(Sequence_),
        ctx.Apply<Db2SequenceKeySpec>(SequenceKeySpec)
        );
    }

    #endregion Copy



    #endregion Standard Functions

    #region Serialization

    #region Serializer

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2OrganizeByKeySequence>
    {
      /// <summary>
      /// Reports this node type's identification key to the serialization framework.
      /// </summary>
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      /// <summary>
      /// The write order here must match the read order in CreateObject; swapping two writes would
      /// load values into the wrong members.
      /// </summary>
      protected override void WriteChildren(Db2OrganizeByKeySequence node, SerializerContext ctx)
      {
        node.Row.Serialize(ctx);
        node.Using.Serialize(ctx);
        ctx.Write(node.Key);
        ctx.Write(node.Sequence_);
        ctx.Write(node.SequenceKeySpec);
      }

      protected override Db2OrganizeByKeySequence CreateObject(SerializerContext ctx)
      {
        // The reads run left to right in write order and go through the non-validating
        // constructor, so stored nulls are not rechecked.
        return new Db2OrganizeByKeySequence(Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), (SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (Db2SequenceKeySpec) ctx.Read(), 0);
      }
    }

    #endregion Serializer

    #region Node Identification Key

    /// <summary>
    /// The Serializer reports this constant as its Key.
    /// </summary>
    const long uniqueKey = 639276723740167054;

    #endregion Node Identification Key

    #endregion Serialization

    #region Builder

    /// <summary>
    /// BNF Rule: organize-by Grammar
    /// ORGANIZE BY ((ROW)? USING)? KEY SEQUENCE sequence-key-spec 
    /// </summary>
    [ExcludeFromCodeCoverage]
    new public class Builder : CompoundBuilder<Db2OrganizeByKeySequence>
    {
      /// <summary>
      /// A null flag means "not set", which Origin.Copy treats as keep the origin's keyword; the
      /// constructor sets true only when the origin holds the keyword.
      /// </summary>
      bool? row;
      bool? @using;
      /// <summary>
      /// Held as a Member so it can hold either a finished node or a child builder.
      /// </summary>
      Member<Db2SequenceKeySpec> sequenceKeySpec;


      public Builder(Db2OrganizeByKeySequence origin = null) : base(origin)
      {
        if (origin != null)
        {
          if (origin.Row.HasValue)
          {
            row = origin.Row.HasValue;
          }
          if (origin.Using.HasValue)
          {
            @using = origin.Using.HasValue;
          }
          // Fills the key-spec member from the origin; Key and Sequence_ have no builder fields
          // and are taken from the origin at build time.
          sequenceKeySpec.Value = origin.SequenceKeySpec;
        }
      }

      public override int TypeId => Db2Constants.OrganizeByKeySequence;

      #region Properties

      /// <summary>
      /// Each setter marks the builder modified after storing the value.
      /// </summary>
      public bool? Row
      {
        get
        {
          return row;
        }
        set
        {
          row = value;
          this.SetModified();
        }
      }

      public bool? Using
      {
        get
        {
          return @using;
        }
        set
        {
          @using = value;
          this.SetModified();
        }
      }

      public Db2SequenceKeySpec SequenceKeySpec
      {
        get
        {
          return sequenceKeySpec.Value;
        }
        set
        {
          // A null spec throws at once rather than at build time.
          sequenceKeySpec.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "SequenceKeySpec value can't be null."), this);
        }
      }

      #endregion Properties

      #region Buildable members
      #region SequenceKeySpec

      /// <summary>
      /// Returns a child builder for the key spec, created by the given factory and tied to this
      /// member by reference.
      /// </summary>
      public TBuilder GetSequenceKeySpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : Db2SequenceKeySpec
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder) this).GetBuilder(factory, ref sequenceKeySpec);
      }

      public Db2SequenceKeySpec.Builder GetSequenceKeySpecBuilder()
      {
        // Uses the default Db2SequenceKeySpec factory.
        return GetSequenceKeySpecBuilder(Db2SequenceKeySpec.Factory);
      }

      public void SetSequenceKeySpecBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Db2SequenceKeySpec
      {
        // Stores the child builder in the member; the cast narrows it to the member's node type.
        sequenceKeySpec.SetBuilder((IAstBuilder<Db2SequenceKeySpec>) builder, this);
      }

      public MemberProxy<Db2SequenceKeySpec> GetSequenceKeySpecSlot()
      {
        // The lambda returns the field by reference, so the proxy reads and writes the builder's
        // own member.
        return CreateMemberProxy(this, (builder) => ref builder.sequenceKeySpec);
      }
      #endregion SequenceKeySpec
      #endregion Buildable members

      protected override Db2OrganizeByKeySequence BuildImpl()
      {
        // With an origin, the node is copied; unset flags and a null spec keep the origin's
        // values.
        if (Origin != null)
        {
          return Origin.Copy(row,
            @using,
            sequenceKeySpec.GetValue(),
            CopyTrackerToken);
        }

        try
        {
          // Without an origin, the node is emitted from the builder's fields and comments; a
          // missing spec causes an ArgumentNullException.
          return Db2Emit.Instance.OrganizeByKeySequence(sequenceKeySpec.GetValue(), row: row, @using: @using, comments: Comments);
        }
        catch (System.ArgumentNullException e)
        {
          // Converts the null-argument failure into the builder's missing-member exception.
          throw GetMissingMemberException(e);
        }
      }
    }

    #endregion Builder
  }

      /// <summary>
    /// BNF Rule: organize-by Grammar
    /// Described by the ORGANIZE BY row-column Grammar: ORGANIZE BY (ROW | COLUMN)
    /// </summary>
    public class Db2OrganizeByRowColumn : Db2OrganizeByValue
    {
      /// <summary>
      /// The only child; the internal constructors reject null.
      /// </summary>
      public readonly Db2RowColumnKeyword Keyword;
    public const string NodeName = "OrganizeByRowColumn";

    #region Node Validation

    #region Constructors

    [ExcludeFromCodeCoverage]
    internal Db2OrganizeByRowColumn(Db2RowColumnKeyword keyword) : this(MemberValidation(keyword) ? keyword : null, 0) { }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(Db2RowColumnKeyword keyword)
    {
      var nullMember = keyword == null ? "Keyword" : null;
      if (nullMember != null)
      {
        throw new System.ArgumentNullException(nullMember,
          "Db2OrganizeByRowColumn must not contain null members.");
      }

      return true;
    }

    [ExcludeFromCodeCoverage]
    protected Db2OrganizeByRowColumn(Db2RowColumnKeyword keyword, int __filler)
      : base(0)
    {
      this.Keyword = keyword;
    }

    [ExcludeFromCodeCoverage]
    internal Db2OrganizeByRowColumn(Db2RowColumnKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword) ? keyword : null) { }

    /// <summary>
    /// Passes isError as false, so this is a valid node with its keyword set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2OrganizeByRowColumn(ref LocationInfo locationInfo, Db2RowColumnKeyword keyword) : base(ref locationInfo, false) { this.Keyword = keyword; }


    #endregion Node Validation

    #endregion Constructors

    #region Constructors


    #endregion Constructors

    #region Copy





    #endregion Copy

    #region Standard Functions



    [ExcludeFromCodeCoverage]
    protected Db2OrganizeByRowColumn(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal Db2OrganizeByRowColumn(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal Db2OrganizeByRowColumn(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected Db2OrganizeByRowColumn(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => Db2Constants.OrganizeByRowColumn;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch(index)
      {
        case 0: return slot.Fill(this.Keyword);
        default: throw new System.ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    #endregion Standard Functions

    #region AstNode Factory

    [ExcludeFromCodeCoverage]
    public static new Factory<Db2OrganizeByRowColumn, Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<Db2OrganizeByRowColumn, Builder>
    {
      protected override Db2OrganizeByRowColumn CreateErrorNode(ref LocationInfo location)
      {
        return new Db2OrganizeByRowColumn(ref location);
      }

      protected override Db2OrganizeByRowColumn CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new Db2OrganizeByRowColumn(text);
      }

      public override Builder CreateBuilder(Db2OrganizeByRowColumn node)
      {
        return new Builder(node);
      }
    }

    static NodeFactory factory;

    #endregion AstNode Factory

    #region Copy



    [ExcludeFromCodeCoverage]
    public Db2OrganizeByRowColumn Copy(Db2RowColumnKeyword keyword = null,
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var copy = Db2Emit.Instance.CreateOrganizeByRowColumn(keyword ?? this.Keyword);
      this.TrackCopy(copy, trackerTokenSource);
      return copy;
    }


    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return Db2Emit.Instance.CreateOrganizeByRowColumn(
        ctx.Apply<Db2RowColumnKeyword>(Keyword)
        );
    }

    #endregion Copy

    #region Serialization

    #region Serializer

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2OrganizeByRowColumn>
    {
      public override long Key
      {
        get
        {
          return uniqueKey;
        }
      }

      /// <summary>
      /// Writes the single child, which CreateObject reads back.
      /// </summary>
      protected override void WriteChildren(Db2OrganizeByRowColumn node, SerializerContext ctx)
      {
        ctx.Write(node.Keyword);
      }

      protected override Db2OrganizeByRowColumn CreateObject(SerializerContext ctx)
      {
        return new Db2OrganizeByRowColumn((Db2RowColumnKeyword) ctx.Read(), 0);
      }
    }

    #endregion Serializer

    #region Node Identification Key

    /// <summary>
    /// The Serializer reports this constant as its Key.
    /// </summary>
    const long uniqueKey = 639276723740168468;

    #endregion Node Identification Key

    #endregion Serialization

    #region Builder

    /// <summary>
    /// BNF Rule: organize-by Grammar
    /// Described by the ORGANIZE BY row-column Grammar: ORGANIZE BY (ROW | COLUMN)
    /// </summary>
    [ExcludeFromCodeCoverage]
    new public class Builder : CompoundBuilder<Db2OrganizeByRowColumn>
    {
      Db2RowColumnKeyword keyword;


      public Builder(Db2OrganizeByRowColumn origin = null) : base(origin)
      {
        if (origin != null)
        {
          keyword = origin.Keyword;
        }
      }

      public override int TypeId => Db2Constants.OrganizeByRowColumn;

      #region Properties

      public Db2RowColumnKeyword Keyword
      {
        get
        {
          return keyword;
        }
        set
        {
          // Null is refused only without an origin; with an origin, null is allowed because Copy
          // treats null as keep the origin's keyword.
          if (Origin == null && value == null)
          {
            throw new System.ArgumentNullException(nameof(value), "Keyword value can't be null.");
          }
          keyword = value;
          this.SetModified();
        }
      }

      #endregion Properties

      #region Buildable members

      #endregion Buildable members

      /// <summary>
      /// With an origin, builds by Copy, so a null keyword keeps the origin's value; otherwise it
      /// emits a new node and turns a null keyword into the missing-member exception.
      /// </summary>
      protected override Db2OrganizeByRowColumn BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(keyword,
            CopyTrackerToken);
        }

        try
        {
          return Db2Emit.Instance.OrganizeByRowColumn(keyword: keyword);
        }
        catch (System.ArgumentNullException e)
        {
          throw GetMissingMemberException(e);
        }
      }
    }

    #endregion Builder
  }
}
