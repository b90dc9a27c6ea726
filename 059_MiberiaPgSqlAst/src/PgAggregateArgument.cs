/*
 * Defines an immutable AST node for one argument of a PostgreSQL aggregate declaration: an
 * optional IN or VARIADIC mode, an optional name and a required data type. Nodes are made by the
 * internal constructors, which reject a null type, by the nested Serializer, or by Builder, which
 * either copies an origin node or calls PgEmit. Tree walkers see the three children through
 * GetSlot in Mode, Name, Type order, and serialization writes and reads them in that same order.
 * Copy and Replace never change this node; both return a new one built by PgEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast
{
  /// <summary>
  /// Represents a PgAggregateArgument node.
  /// </summary>
  public class PgAggregateArgument : PgCompound
  {
    /// <summary>
    /// Represents the name of the PgAggregateArgument AST type.
    /// </summary>
    public const string NodeName = "AggregateArgument";

    /// <summary>
    /// Serializer key for this node type; it must stay distinct from every other node serializer's
    /// key so a stream can be mapped back to the right CreateObject.
    /// </summary>
    private const long uniqueKey = 639276723731649998L;

    /// <summary>
    /// Represents the IN or VARIADIC parameter in the Aggregator declaration
    /// </summary>
    public readonly Option<PgInOrVariadicKeyword> Mode;

    /// <summary>
    /// Represents the name of argument.
    /// </summary>
    public readonly Option<SqlName> Name;

    /// <summary>
    /// Represents the datatype of the argument.
    /// </summary>
    public readonly SqlDataType Type;

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlDataType type)
    {
      // Only Type is checked, because Mode and Name are Option values that may legitimately be
      // empty.
      var nullMember =
          type == null ? nameof(Type) : null;

      if (nullMember != null)
      {
        throw new ArgumentNullException(nullMember, nameof(PgAggregateArgument) + " must not contain null members.");
      }

      return true;
    }

    [ExcludeFromCodeCoverage]
    internal PgAggregateArgument(Option<PgInOrVariadicKeyword> mode, Option<SqlName> name, SqlDataType type) : this(MemberValidation(type) ? mode : default, name, type, 0) { }

    [ExcludeFromCodeCoverage]
    internal PgAggregateArgument(Option<PgInOrVariadicKeyword> mode, Option<SqlName> name, SqlDataType type, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(type) ? mode : default, name, type) { }

    [ExcludeFromCodeCoverage]
    protected PgAggregateArgument(Option<PgInOrVariadicKeyword> mode, Option<SqlName> name, SqlDataType type, int __filler)
      : base(0)
    {
      this.Mode = mode;
      this.Name = name;
      this.Type = type;
    }

    #region Error Node Constructorse

    [ExcludeFromCodeCoverage]
    protected PgAggregateArgument(ref LocationInfo locationInfo, Option<PgInOrVariadicKeyword> mode, Option<SqlName> name, SqlDataType type)
    : base(ref locationInfo, false)
    {
      this.Mode = mode;
      this.Name = name;
      this.Type = type;
    }

    [ExcludeFromCodeCoverage]
    protected PgAggregateArgument(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) { }

    [ExcludeFromCodeCoverage]
    protected internal PgAggregateArgument(Sequence<PlainAtom> text)
      : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal PgAggregateArgument(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected PgAggregateArgument(PlainAtom node)
      : base(node) { }
    #endregion

    #region AST

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return PgConstants.AggregateArgument; } }

    /// <summary>
    /// Slots are exposed in source order: 0 is Mode, 1 is Name, 2 is Type. Empty options fill their
    /// slot through Option.Fill. Any other index throws, matching SlotCount of 3.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case 0: return this.Mode.Fill(ref slot);
        case 1: return this.Name.Fill(ref slot);
        case 2: return slot.Fill(this.Type);
        default: throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }
    #endregion

    #region CopyFactories
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgAggregateArgument, Builder>
    {
      [ExcludeFromCodeCoverage]
      protected override PgAggregateArgument CreateErrorNode(ref LocationInfo location)
      {
        return new PgAggregateArgument(ref location);
      }

      [ExcludeFromCodeCoverage]
      protected override PgAggregateArgument CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new PgAggregateArgument(text);
      }

      [ExcludeFromCodeCoverage]
      public override Builder CreateBuilder(PgAggregateArgument node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PgAggregateArgument>
    {
      public override long Key { get { return uniqueKey; } }

      /// <summary>
      /// The write order Mode, Name, Type must match the read order in CreateObject, or children
      /// are read back into the wrong fields.
      /// </summary>
      protected override void WriteChildren(PgAggregateArgument node, SerializerContext ctx)
      {
        node.Mode.Serialize(ctx);
        node.Name.Serialize(ctx);
        ctx.Write(node.Type);
      }

      protected override PgAggregateArgument CreateObject(SerializerContext ctx)
      {
        // Uses the filler constructor, so a deserialized node gets its fields assigned without
        // passing through MemberValidation.
        return new PgAggregateArgument(
          Option<PgInOrVariadicKeyword>.Read(ctx),
          Option<SqlName>.Read(ctx),
          (SqlDataType)ctx.Read(),
          0);
      }
    }
    #endregion

    #region Factory

    [ExcludeFromCodeCoverage]
    public static Factory<PgAggregateArgument, Builder> Factory
    {
      // The factory is created on first access and then reused for later calls.
      get { return factory ?? (factory = new NodeFactory()); }
    }
    private static NodeFactory factory;
    #endregion

    #region Replacers

    [ExcludeFromCodeCoverage]
    public PgAggregateArgument Copy(
      Option<PgInOrVariadicKeyword>? mode = null,
      Option<SqlName>? name = null,
      SqlDataType type = null,
      ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var newArgsList = PgEmit.Instance.CreateAggregateArgument(
        mode.HasValue ? mode.Value : this.Mode,
        name.HasValue ? name.Value : this.Name,
        type ?? this.Type
        );

      // Records the new node as a copy of this one for the given token source, so trackers can
      // relate the two nodes.
      TrackCopy(newArgsList, trackerTokenSource);

      return newArgsList;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      // Each child is passed through the replacer context first, so a replacement anywhere below
      // this node yields a rebuilt parent.
      return PgEmit.Instance.CreateAggregateArgument(
        ctx.Apply(this.Mode),
        ctx.Apply(this.Name),
        ctx.Apply<SqlDataType>(this.Type)
      );
    }
    #endregion


    /// <summary>
    /// Implements a builder for the PgAggregateArgument class.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgAggregateArgument>
    {
      /// <summary>
      /// Mode is stored as a plain keyword with no nested builder, unlike Name and Type, which can
      /// hold either a value or a child builder.
      /// </summary>
      private PgInOrVariadicKeyword mode;
      private Member<SqlName> name;
      private Member<SqlDataType> type;

      #region Constructors

      public Builder(PgAggregateArgument origin = null) : base(origin)
      {
        // Empty options in the origin leave the matching builder fields unset; Type is always
        // copied because the node requires it.
        if (origin != null)
        {
          if (origin.Mode.HasValue)
            mode = origin.Mode.Value;
          if (origin.Name.HasValue)
            this.name.Value = origin.Name.Value;
          this.type.Value = origin.Type;
        }
      }
      #endregion //Constructors

      /// <summary>
      /// Gets the type id.
      /// </summary>
      public override int TypeId { get { return PgConstants.AggregateArgument; } }

      public PgInOrVariadicKeyword Mode
      {
        get { return mode; }
        set
        {
          mode = value;
          // Marks the builder as changed.
          SetModified();
        }
      }

      public SqlName Name
      {
        get { return name.Value; }
        set { name.SetValue(value, this); }
      }

      public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlName
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
      }

      public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlName
      {
        name.SetBuilder((IAstBuilder<SqlName>)builder, this);
      }

      public MemberProxy<SqlName> GetNameSlot()
      {
        return CreateMemberProxy<Builder, SqlName>(this, new MemberAccessor<SqlName, Builder>(builder => ref builder.name));
      }

      public SqlDataType Type
      {
        get { return type.Value; }
        // Null is rejected here, so an unset Type can only arise from a builder that never
        // received one.
        set { type.SetValue(value ?? throw new ArgumentNullException("value", "Type value can't be null."), this); }
      }

      public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlDataType
        where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return ((IBaseBuilder)this).GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref type);
      }

      public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlDataType
      {
        type.SetBuilder((IAstBuilder<SqlDataType>)builder, this);
      }

      public MemberProxy<SqlDataType> GetTypeSlot()
      {
        return CreateMemberProxy<Builder, SqlDataType>(this, new MemberAccessor<SqlDataType, Builder>(builder => ref builder.type));
      }

      protected override PgAggregateArgument BuildImpl()
      {
        // With an origin, building goes through Copy so that the result is tracked as a copy of
        // the origin with the builder's token.
        if (Origin != null)
        {
          return Origin.Copy(
            (Option<PgInOrVariadicKeyword>)mode,
            Option.New<SqlName>(name.Builder?.Build() ?? name.Value),
            type.GetValue(),
            CopyTrackerToken);
        }

        try
        {
          // PgEmit takes the arguments in type, mode, name order, which differs from the field
          // order.
          return PgEmit.Instance.AggregateArgument(type.GetValue(), mode, name.Builder?.Build() ?? name.Value);
        }
        catch (ArgumentNullException ex)
        {
          // A null-argument failure from PgEmit is turned into the builder's missing-member
          // exception, so the caller learns which member was not set.
          throw GetMissingMemberException(ex);
        }
      }
    }

  }
}
