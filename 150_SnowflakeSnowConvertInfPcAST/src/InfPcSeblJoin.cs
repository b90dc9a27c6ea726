/*
 * Defines an immutable syntax-tree node for a join. It has five required literal members (Name,
 * PkTable, FkTable, SrcCol, DestCol) and an optional OuterJoinRel. Public constructors run
 * MemberValidation before any field is set, while protected overloads assign fields directly or
 * build error nodes with no members. Traversal reaches the members through six indexed slots. The
 * node can also be copied or rebuilt through Copy, Replace and a mutable Builder. It round-trips
 * through a binary Serializer keyed by uniqueKey, and through a JOIN XML element whose attributes
 * ReadFrom and WriteTo share.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.Xml;

namespace Snowflake.SnowConvert.InfPc.AST
{
  public class InfPcSeblJoin: InfPcCompound
  {
    public const string NodeName = "SeblJoin";

    /// <summary>
    /// Returned as Serializer.Key, so serialized data written for this node type is matched back to
    /// this serializer when read.
    /// </summary>
    private const long uniqueKey = 639276723730840440L;

    public readonly InfPcLiteral Name;
    public readonly InfPcLiteral PkTable;
    public readonly InfPcLiteral FkTable;
    /// <summary>
    /// Holds Empty when the relation is absent; WriteTo then omits the OUTERJOINREL attribute, and
    /// ReadFrom maps a missing attribute back to Empty.
    /// </summary>
    public readonly Option<InfPcLiteral> OuterJoinRel;
    public readonly InfPcLiteral SrcCol;
    public readonly InfPcLiteral DestCol;

    /// <summary>
    /// MemberValidation runs inside the this(...) argument list, so a null member throws before any
    /// base constructor runs. The ternary always yields name, because validation either returns
    /// true or throws. The trailing 0 selects the protected field-assigning overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal InfPcSeblJoin(
        InfPcLiteral name
      , InfPcLiteral pkTable
      , InfPcLiteral fkTable
      , Option<InfPcLiteral> outerJoinRel
      , InfPcLiteral srcCol
      , InfPcLiteral destCol
    ) :
        this(
          MemberValidation(name, pkTable, fkTable, srcCol, destCol)? name : null
, pkTable, fkTable, outerJoinRel, srcCol, destCol
          , 0)
    {
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation(
        InfPcLiteral name
      , InfPcLiteral pkTable
      , InfPcLiteral fkTable
      , InfPcLiteral srcCol
      , InfPcLiteral destCol
    )
    {
      // The chained ternary reports only the first null in the order Name, PkTable, FkTable,
      // SrcCol, DestCol. For example, if both pkTable and srcCol are null, the exception names
      // "PkTable". OuterJoinRel is an Option and is not checked here.
      string nullMember = name == null ? "Name" : pkTable == null ? "PkTable" : fkTable == null ? "FkTable" : srcCol == null ? "SrcCol" : destCol == null ? "DestCol" : null;
      if (nullMember != null)
      {
        throw new ArgumentNullException(nullMember, "InfPcSeblJoin must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// Assigns the six members without checking them. The __filler parameter only exists to give
    /// this overload a distinct signature; Serializer.CreateObject reaches it by passing 0.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfPcSeblJoin(
        InfPcLiteral name
      , InfPcLiteral pkTable
      , InfPcLiteral fkTable
      , Option<InfPcLiteral> outerJoinRel
      , InfPcLiteral srcCol
      , InfPcLiteral destCol
      , int __filler) : base(0) // Workaround: passing 0 to make it not get ambiguous
        {
      Name = name;
      PkTable = pkTable;
      FkTable = fkTable;
      OuterJoinRel = outerJoinRel;
      SrcCol = srcCol;
      DestCol = destCol;
    }


    /// <summary>
    /// Same validation as the first constructor, but the node also records the supplied source
    /// location and is marked as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal InfPcSeblJoin(
        InfPcLiteral name
      , InfPcLiteral pkTable
      , InfPcLiteral fkTable
      , Option<InfPcLiteral> outerJoinRel
      , InfPcLiteral srcCol
      , InfPcLiteral destCol
    , ref LocationInfo locationInfo) :
        this(
            ref locationInfo
          , MemberValidation(name, pkTable, fkTable, srcCol, destCol)? name : null
, pkTable, fkTable, outerJoinRel, srcCol, destCol)
    {
    }

    [ExcludeFromCodeCoverage]
    protected InfPcSeblJoin(
        ref LocationInfo locationInfo
      , InfPcLiteral name
      , InfPcLiteral pkTable
      , InfPcLiteral fkTable
      , Option<InfPcLiteral> outerJoinRel
      , InfPcLiteral srcCol
      , InfPcLiteral destCol
    ) : base(ref locationInfo, isError: false)
    {
      Name = name;
      PkTable = pkTable;
      FkTable = fkTable;
      OuterJoinRel = outerJoinRel;
      SrcCol = srcCol;
      DestCol = destCol;
    }

    /// <summary>
    /// Lets subclasses choose the error flag themselves; all members stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfPcSeblJoin(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Error node built from raw text; members are left null, so callers must not assume Name or
    /// the other fields are set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal InfPcSeblJoin(Sequence<PlainAtom> text): base(text)
    {
    }

    /// <summary>
    /// Location-only overload always marks the node as an error, and no members are assigned.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal InfPcSeblJoin(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected InfPcSeblJoin(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => InfPcConstants.SeblJoin;

    /// <summary>
    /// Slot indices follow declaration order 0 to 5 and must agree with SlotCount. Index 3 is
    /// filled through the Option, so an absent relation is handled by Option.Fill rather than
    /// slot.Fill. Any index outside 0 to 5 throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
      switch (index)
      {
        case  0:
          return slot.Fill(Name);
        case  1:
          return slot.Fill(PkTable);
        case  2:
          return slot.Fill(FkTable);
        case  3:
          return OuterJoinRel.Fill(ref slot);
        case  4:
          return slot.Fill(SrcCol);
        case  5:
          return slot.Fill(DestCol);
        default:
          throw new ArgumentException("Index out of bounds");
      }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 6;

    /// <summary>
    /// Created on first access to Factory and then reused from this static field.
    /// </summary>
    static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<InfPcSeblJoin, Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// A null argument keeps the current member. outerJoinRel is a nullable Option so that null
    /// means keep, while an explicit Empty clears the relation. For example, Copy(srcCol: x) yields
    /// a new node with only SrcCol replaced. TrackCopy then links the new node to this one through
    /// the token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public InfPcSeblJoin Copy(
        InfPcLiteral name = null
      , InfPcLiteral pkTable = null
      , InfPcLiteral fkTable = null
      , Option<InfPcLiteral>? outerJoinRel = null
      , InfPcLiteral srcCol = null
      , InfPcLiteral destCol = null
      , Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
      InfPcSeblJoin node = InfPcEmit.Instance.CreateSeblJoin(
          name ?? Name
        , pkTable ?? PkTable
        , fkTable ?? FkTable
        , (outerJoinRel == null ? OuterJoinRel : outerJoinRel.Value)
        , srcCol ?? SrcCol
        , destCol ?? DestCol
      );
      TrackCopy(node, trackerTokenSource);
      return node;
    }

    /// <summary>
    /// Rebuilds the node from each child after the context has processed it, including the optional
    /// relation, in the same member order the emitter expects.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
      return InfPcEmit.Instance.CreateSeblJoin(
          ctx.Apply(Name)
        , ctx.Apply(PkTable)
        , ctx.Apply(FkTable)
        , ctx.Apply(OuterJoinRel)
        , ctx.Apply(SrcCol)
        , ctx.Apply(DestCol)
      );
    }

    [ExcludeFromCodeCoverage]
    class NodeFactory: Factory<InfPcSeblJoin, Builder>
    {
      /// <summary>
      /// Both overrides produce member-less error nodes through the error constructors above.
      /// </summary>
      protected override InfPcSeblJoin CreateErrorNode(
          ref LocationInfo location)
      {
          return new InfPcSeblJoin(ref location);
      }

      protected override InfPcSeblJoin CreateErrorNode(Sequence<PlainAtom> text)
      {
          return new InfPcSeblJoin(text);
      }

      public override Builder CreateBuilder(InfPcSeblJoin node)
      {
        return new Builder(node);
      }
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer: Zenletia.Common.AST.Compound.CompoundSerializer<InfPcSeblJoin>
    {
      public override long Key => uniqueKey;

      /// <summary>
      /// The write order here must match the read order in CreateObject exactly. The optional
      /// member writes itself via Option.Serialize, and CreateObject reads it back with
      /// Option.Read.
      /// </summary>
      protected override void WriteChildren(
          InfPcSeblJoin node,
          Zenletia.Common.Serialization.SerializerContext ctx)
      {
        ctx.Write(node.Name);
        ctx.Write(node.PkTable);
        ctx.Write(node.FkTable);
        node.OuterJoinRel.Serialize(ctx);
        ctx.Write(node.SrcCol);
        ctx.Write(node.DestCol);
      }

      protected override InfPcSeblJoin CreateObject(
          Zenletia.Common.Serialization.SerializerContext ctx)
      {
        // Named arguments keep the order readable, and the trailing 0 picks the protected
        // constructor, which assigns the members without MemberValidation.
        return new InfPcSeblJoin(
          name: (InfPcLiteral)ctx.Read()
          , pkTable: (InfPcLiteral)ctx.Read()
          , fkTable: (InfPcLiteral)ctx.Read()
          , outerJoinRel: Zenletia.Common.AST.Option<InfPcLiteral>.Read(ctx)
          , srcCol: (InfPcLiteral)ctx.Read()
          , destCol: (InfPcLiteral)ctx.Read(),0);
      }
    }

    /// <summary>
    /// Reads a JOIN-style element whose attributes carry the member values. Each attribute value is
    /// converted into a literal before its name is inspected. Any attribute outside the six known
    /// names throws InvalidOperationException. Attributes that are absent leave their member null
    /// when the node is created.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static InfPcSeblJoin ReadFrom(System.Xml.XmlReader reader)
    {
      InfPcLiteral name = null;
      InfPcLiteral pkTable = null;
      InfPcLiteral fkTable = null;
      // Kept as a plain literal while scanning. It is turned into an Option only at creation time,
      // where null becomes Option.Empty.
      InfPcLiteral outerJoinRel = null;
      InfPcLiteral srcCol = null;
      InfPcLiteral destCol = null;
      for(int i = 0; i < reader.AttributeCount; i++)
      {
        reader.MoveToAttribute(i);
        InfPcLiteral value = InfPcEmit.Instance.LiteralFromString(reader.Value);
        switch(reader.Name)
        {
          case "NAME":
            name = value;
            break;
          case "PKTABLE":
            pkTable = value;
            break;
          case "FKTABLE":
            fkTable = value;
            break;
          case "OUTERJOINREL":
            outerJoinRel = value;
            break;
          case "SRCCOL":
            srcCol = value;
            break;
          case "DESTCOL":
            destCol = value;
            break;
          default:
            throw new System.InvalidOperationException("Unexpected attribute " + reader.Name);
        }
      }
      // Returns the reader from the last attribute to the element itself; IsEmptyElement is only
      // meaningful on the element node.
      reader.MoveToElement();
      // A self-closing element has no end tag, so a single Read moves past it.
      if(reader.IsEmptyElement)
      {
        reader.Read();
        return InfPcEmit.Instance.CreateSeblJoin(
            name,
            pkTable,
            fkTable,
            outerJoinRel != null ? outerJoinRel : Option<InfPcLiteral>.Empty,
            srcCol,
            destCol);
      }
      reader.Read();
      // Text, whitespace and comments inside the element are skipped. Any child element throws,
      // since this node has no element children.
      while(reader.NodeType != System.Xml.XmlNodeType.EndElement)
      {
        if(reader.NodeType == XmlNodeType.Element)
        {
          throw new System.InvalidOperationException("Unexpected element " + reader.Name);
        }
        else
        {
          reader.Read();
        }
      }
      // Consumes the closing tag, leaving the reader positioned after this element for the caller.
      reader.ReadEndElement();
      return InfPcEmit.Instance.CreateSeblJoin(
          name,
          pkTable,
          fkTable,
          outerJoinRel != null ? outerJoinRel : Option<InfPcLiteral>.Empty,
          srcCol,
          destCol);
    }

    /// <summary>
    /// Emits the same attribute names ReadFrom accepts, so the output reads back into an equal set
    /// of members. ReadFrom does not check the element name, so "JOIN" is not verified on the way
    /// back in. OUTERJOINREL is written only when the Option has a value.
    /// </summary>
    public override void WriteTo(System.Xml.XmlWriter writer)
    {
      writer.WriteStartElement("JOIN");
      writer.WriteAttributeString("NAME", this.Name.Value.AsString());
      writer.WriteAttributeString("PKTABLE", this.PkTable.Value.AsString());
      writer.WriteAttributeString("FKTABLE", this.FkTable.Value.AsString());
      this.OuterJoinRel.IfSome(value => writer.WriteAttributeString("OUTERJOINREL", value.Value.AsString()));
      writer.WriteAttributeString("SRCCOL", this.SrcCol.Value.AsString());
      writer.WriteAttributeString("DESTCOL", this.DestCol.Value.AsString());
      writer.WriteEndElement();
    }

    /// <summary>
    /// Mutable counterpart of the node. Each member slot can hold either a value or a nested
    /// builder. Starting from an existing node copies its members, and the optional relation is
    /// copied only when present, so the slot stays unset otherwise.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder: CompoundBuilder<InfPcSeblJoin>
    {
      private BaseBuilder.Member<InfPcLiteral> name;
      private BaseBuilder.Member<InfPcLiteral> pkTable;
      private BaseBuilder.Member<InfPcLiteral> fkTable;
      private BaseBuilder.Member<InfPcLiteral> outerJoinRel;
      private BaseBuilder.Member<InfPcLiteral> srcCol;
      private BaseBuilder.Member<InfPcLiteral> destCol;

      public Builder(InfPcSeblJoin origin = null) : base(origin)
      {
        if (origin != null)
        {
          this.name.Value = origin.Name;
          this.pkTable.Value = origin.PkTable;
          this.fkTable.Value = origin.FkTable;
          if (origin.OuterJoinRel.HasValue)
            this.outerJoinRel.Value = origin.OuterJoinRel.Value;
          this.srcCol.Value = origin.SrcCol;
          this.destCol.Value = origin.DestCol;
        }
      }

      public override int TypeId => InfPcConstants.SeblJoin;

      public InfPcLiteral Name
      {
        get => name.Value;
        // Required members reject null at set time, unlike OuterJoinRel below, whose setter
        // accepts null to mean no relation.
        set => name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
      }

      /// <summary>
      /// Returns a nested builder for the Name slot, created through the given factory by
      /// GetBuilder; the same pattern repeats for each member below.
      /// </summary>
      public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode: InfPcLiteral
        where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref name);
      }

      public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode: InfPcLiteral
      {
        name.SetBuilder(builder, this);
      }

      /// <summary>
      /// The proxy reaches the field through a ref-returning lambda, so writes through it land in
      /// this builder's own Member slot.
      /// </summary>
      public MemberProxy<InfPcLiteral> GetNameSlot() => CreateMemberProxy(this, (builder) => ref builder.name);

      public InfPcLiteral PkTable
      {
        get => pkTable.Value;
        set => pkTable.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PkTable value can't be null."), this);
      }

      public TBuilder GetPkTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode: InfPcLiteral
        where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref pkTable);
      }

      public void SetPkTableBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode: InfPcLiteral
      {
        pkTable.SetBuilder(builder, this);
      }

      public MemberProxy<InfPcLiteral> GetPkTableSlot() => CreateMemberProxy(this, (builder) => ref builder.pkTable);

      public InfPcLiteral FkTable
      {
        get => fkTable.Value;
        set => fkTable.SetValue(value ?? throw new ArgumentNullException(nameof(value), "FkTable value can't be null."), this);
      }

      public TBuilder GetFkTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode: InfPcLiteral
        where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref fkTable);
      }

      public void SetFkTableBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode: InfPcLiteral
      {
        fkTable.SetBuilder(builder, this);
      }

      public MemberProxy<InfPcLiteral> GetFkTableSlot() => CreateMemberProxy(this, (builder) => ref builder.fkTable);

      public InfPcLiteral OuterJoinRel
      {
        get => outerJoinRel.Value;
        // No null check here, because a missing outer-join relation is valid.
        set => outerJoinRel.SetValue(value, this);
      }

      public TBuilder GetOuterJoinRelBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode: InfPcLiteral
        where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref outerJoinRel);
      }

      public void SetOuterJoinRelBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode: InfPcLiteral
      {
        outerJoinRel.SetBuilder(builder, this);
      }

      public MemberProxy<InfPcLiteral> GetOuterJoinRelSlot() => CreateMemberProxy(this, (builder) => ref builder.outerJoinRel);

      public InfPcLiteral SrcCol
      {
        get => srcCol.Value;
        set => srcCol.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SrcCol value can't be null."), this);
      }

      public TBuilder GetSrcColBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode: InfPcLiteral
        where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref srcCol);
      }

      public void SetSrcColBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode: InfPcLiteral
      {
        srcCol.SetBuilder(builder, this);
      }

      public MemberProxy<InfPcLiteral> GetSrcColSlot() => CreateMemberProxy(this, (builder) => ref builder.srcCol);

      public InfPcLiteral DestCol
      {
        get => destCol.Value;
        set => destCol.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DestCol value can't be null."), this);
      }

      public TBuilder GetDestColBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode: InfPcLiteral
        where TBuilder: BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref destCol);
      }

      public void SetDestColBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode: InfPcLiteral
      {
        destCol.SetBuilder(builder, this);
      }

      public MemberProxy<InfPcLiteral> GetDestColSlot() => CreateMemberProxy(this, (builder) => ref builder.destCol);


      /// <summary>
      /// When the builder started from a node, it builds through Origin.Copy, passing the builder's
      /// current values and the copy tracker token. For the optional member, a nested builder's
      /// result takes precedence over a stored value, and Option.New wraps the outcome.
      /// </summary>
      protected override InfPcSeblJoin BuildImpl()
      {
        if (Origin != null)
        {
          return Origin.Copy(
              name.GetValue()
            , pkTable.GetValue()
            , fkTable.GetValue()
            , Option.New(outerJoinRel.Builder?.Build() ?? outerJoinRel.Value)
            , srcCol.GetValue()
            , destCol.GetValue()
            , CopyTrackerToken
          );
        }
        // Without an origin, the node comes from the emitter, whose SeblJoin method takes the
        // optional relation last. A null required member surfaces as ArgumentNullException and is
        // rethrown as the builder's missing-member exception.
        try
        {
          return InfPcEmit.Instance.SeblJoin(
            name.GetValue(),
            pkTable.GetValue(),
            fkTable.GetValue(),
            srcCol.GetValue(),
            destCol.GetValue(),
            outerJoinRel.Builder?.Build() ?? outerJoinRel.Value
          );
        }
        catch (ArgumentNullException ex)
        {
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
