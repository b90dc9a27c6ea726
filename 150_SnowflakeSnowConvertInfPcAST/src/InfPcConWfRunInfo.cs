/*
 * An immutable syntax-tree node that carries two optional literal values, a run instance name and
 * a parameter file. It reads them from XML attributes, writes them back the same way, and exposes
 * them as slots 0 and 1 for tree walking. The binary Serializer writes the two members in a fixed
 * order and reads them back in that same order. The Builder collects plain values or nested child
 * builders. When it started from an existing node, it produces the result through Copy; otherwise
 * it goes through InfPcEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Xml;


namespace Snowflake.SnowConvert.InfPc.AST;

public class InfPcConWfRunInfo : InfPcCompound
{
  /// <summary>
  /// Optional. It is written as the CONWFRUNINSTNAME attribute only when present, and it occupies
  /// slot 0.
  /// </summary>
  public readonly Option<InfPcLiteral> ConWfRunInstName;
  /// <summary>
  /// Optional. It is written as the CONWFPARAMFILE attribute only when present, and it occupies
  /// slot 1.
  /// </summary>
  public readonly Option<InfPcLiteral> ConWfParamFile;
  /// <summary>
  /// The element that WriteTo emits uses the upper-case form, CONWFRUNINFO.
  /// </summary>
  public const string NodeName = "ConWfRunInfo";

  #region Deserialization

  /// <summary>
  /// The NodeFactory is created on the first read of the Factory property and reused after that.
  /// </summary>
  private static InfPcConWfRunInfo.NodeFactory factory;
  /// <summary>
  /// Serializer.Key returns this value, which tags this node type in binary output.
  /// </summary>
  private const long uniqueKey = 639276723730738551L;

  /// <summary>
  /// Expects the reader on the element itself. Every attribute is parsed into a literal and stored
  /// by its name, and any other name throws. An attribute that is absent leaves its member Empty;
  /// for example, &lt;CONWFRUNINFO CONWFPARAMFILE="p.txt"/&gt; sets only the parameter file.
  /// </summary>
  public static InfPcConWfRunInfo ReadFrom(XmlReader reader)
  {
    Option<InfPcLiteral> confwruninstname = Option<InfPcLiteral>.Empty;
    Option<InfPcLiteral> conwfparamfile = Option<InfPcLiteral>.Empty;
    for (int i = 0; i < reader.AttributeCount; ++i)
    {
      reader.MoveToAttribute(i);
      // The value is parsed before the name is checked, so even an attribute that will be rejected
      // goes through LiteralFromString first.
      InfPcLiteral node = InfPcEmit.Instance.LiteralFromString(reader.Value);
      switch (reader.Name)
      {
        case "CONWFRUNINSTNAME":
          confwruninstname = (Option<InfPcLiteral>) node;
          // Continuing moves on to the next attribute. XmlReader itself rejects duplicate
          // attribute names, so each member is assigned at most once.
          continue;
        case "CONWFPARAMFILE":
          conwfparamfile = (Option<InfPcLiteral>) node;
          continue;
        default:
          throw new System.InvalidOperationException("Unexpected attribute " + reader.Name);
      }
    }
    // Moves off the start tag to the next node, which the caller reads next; the element's content
    // is not consumed here.
    reader.Read();
    return InfPcEmit.Instance.ConWfRunInfo((InfPcLiteral) confwruninstname, (InfPcLiteral) conwfparamfile);
  }
  #endregion Deserialization

  #region ExplicitCodeBegin
  // Non-generated Code
  #endregion ExplicitCodeEnd

  #region Serialization

  public override void WriteTo(XmlWriter writer)
  {
    // Attributes are written in a fixed order, and only for members that are present. Reading the
    // output back with ReadFrom therefore yields the same set of present members.
    writer.WriteStartElement("CONWFRUNINFO");
    this.ConWfRunInstName.IfSome(conWfRunInstName =>
    {
        writer.WriteAttributeString("CONWFRUNINSTNAME", conWfRunInstName.Value.AsString());
    });
    this.ConWfParamFile.IfSome(conWfParamFile =>
    {
        writer.WriteAttributeString("CONWFPARAMFILE", conWfParamFile.Value.AsString());
    });
    writer.WriteEndElement();
  }

  [ExcludeFromCodeCoverage]
  private static bool MemberValidation()
  {
    string memberName2 = null;
    if (memberName2 != null)
      throw new System.ArgumentNullException(memberName2, "InfPcConWfRunInfo must not contain null members.");
    return true;
  }

  /// <summary>
  /// Used by the binary serializer; skips member validation.
  /// </summary>
  // Added: the forms InfPcEmit creates this node with (not in the first commit).
  internal InfPcConWfRunInfo(Option<InfPcLiteral> conWfRunInstName, Option<InfPcLiteral> conWfParamFile) : this(conWfRunInstName, conWfParamFile, 0) { }
  /// <summary>
  /// Takes the location by value and forwards it by reference to the location-aware constructor.
  /// </summary>
  internal InfPcConWfRunInfo(Option<InfPcLiteral> conWfRunInstName, Option<InfPcLiteral> conWfParamFile, Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, conWfRunInstName, conWfParamFile) { }

  /// <summary>
  /// The int parameter only tells this overload apart from the others. The Serializer's
  /// CreateObject and the two-argument constructor reach it.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected InfPcConWfRunInfo(
    Option<InfPcLiteral> conWfRunInstName,
    Option<InfPcLiteral> conWfParamFile,
    int __filler)
    : base(0)
  {
    this.ConWfRunInstName = conWfRunInstName;
    this.ConWfParamFile = conWfParamFile;
  }

  /// <summary>
  /// Passes isError false to the base, so the result is a normal, non-error node with a source
  /// location.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected InfPcConWfRunInfo(
    ref LocationInfo locationInfo,
    Option<InfPcLiteral> conWfRunInstName,
    Option<InfPcLiteral> conWfParamFile)
    : base(ref locationInfo, false)
  {
    this.ConWfRunInstName = conWfRunInstName;
    this.ConWfParamFile = conWfParamFile;
  }

  [ExcludeFromCodeCoverage]
  protected InfPcConWfRunInfo(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
  {
  }

  /// <summary>
  /// Builds an error node from raw text; NodeFactory.CreateErrorNode(text) uses it.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected internal InfPcConWfRunInfo(Sequence<PlainAtom> text)
    : base(text)
  {
  }

  /// <summary>
  /// Passes isError true to the base; NodeFactory.CreateErrorNode(location) uses it to mark the
  /// node as an error.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected internal InfPcConWfRunInfo(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
  {
  }

  [ExcludeFromCodeCoverage]
  protected InfPcConWfRunInfo(PlainAtom node)
    : base(node)
  {
  }

  [ExcludeFromCodeCoverage]
  protected override int AstType => InfPcConstants.ConWfRunInfo;

  /// <summary>
  /// Index 0 maps to ConWfRunInstName and index 1 to ConWfParamFile, and any other index throws.
  /// Keep this in step with SlotCount and with the Serializer's member order.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
    switch (index)
    {
      case 0:
        return this.ConWfRunInstName.Fill(ref slot);
      case 1:
        return this.ConWfParamFile.Fill(ref slot);
      default:
        throw new System.ArgumentException("Index out of bounds");
    }
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount => 2;
  #endregion Serialization

  #region Factory

  /// <summary>
  /// Lazily assigns the cached factory on first access and returns the same instance afterwards.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public static Factory<InfPcConWfRunInfo, InfPcConWfRunInfo.Builder> Factory => (Factory<InfPcConWfRunInfo, InfPcConWfRunInfo.Builder>) InfPcConWfRunInfo.factory ?? (InfPcConWfRunInfo.factory = new InfPcConWfRunInfo.NodeFactory());

  [ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<InfPcConWfRunInfo, InfPcConWfRunInfo.Builder>
  {
    protected override InfPcConWfRunInfo CreateErrorNode(ref LocationInfo location)
    {
      return new InfPcConWfRunInfo(ref location);
    }

    protected override InfPcConWfRunInfo CreateErrorNode(Sequence<PlainAtom> text)
    {
      return new InfPcConWfRunInfo(text);
    }

    public override InfPcConWfRunInfo.Builder CreateBuilder(InfPcConWfRunInfo node)
    {
      return new InfPcConWfRunInfo.Builder(node);
    }
  }
  #endregion Factory

  #region Copy

  /// <summary>
  /// A nullable Option separates "not given", which keeps this node's value, from an explicit
  /// Option that is passed through. For example, Copy(conWfParamFile:
  /// Option&lt;InfPcLiteral&gt;.Empty) keeps the run instance name and hands an Empty parameter
  /// file to CreateConWfRunInfo. TrackCopy then ties the new node to this one through the token
  /// source.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public InfPcConWfRunInfo Copy(Option<InfPcLiteral>? conWfRunInstName = null, Option<InfPcLiteral>? conWfParamFile = null, ICopyTrackerTokenSource trackerTokenSource = null)
  {
    InfPcConWfRunInfo node = InfPcEmit.Instance.CreateConWfRunInfo(conWfRunInstName.HasValue ? conWfRunInstName.Value : this.ConWfRunInstName, conWfParamFile.HasValue ? conWfParamFile.Value : this.ConWfParamFile);
    this.TrackCopy(node, trackerTokenSource);
    return node;
  }
  #endregion Copy

  #region Replace

  /// <summary>
  /// Runs ctx.Apply on each member and rebuilds the node from the results through
  /// CreateConWfRunInfo.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    return InfPcEmit.Instance.CreateConWfRunInfo(ctx.Apply<InfPcLiteral>(this.ConWfRunInstName), ctx.Apply<InfPcLiteral>(this.ConWfParamFile));
  }
  #endregion Replace

  #region Serialization

  [ExcludeFromCodeCoverage]
  [Export(typeof (ISerializerDelegate))]
  internal class Serializer : 
    Compound.CompoundSerializer<InfPcConWfRunInfo>
  {
    public override long Key => InfPcConWfRunInfo.uniqueKey;

    /// <summary>
    /// The write order, instance name first and then parameter file, must match the read order in
    /// CreateObject.
    /// </summary>
    protected override void WriteChildren(
      InfPcConWfRunInfo node,
      SerializerContext ctx)
    {
      node.ConWfRunInstName.Serialize(ctx);
      node.ConWfParamFile.Serialize(ctx);
    }

    protected override InfPcConWfRunInfo CreateObject(SerializerContext ctx)
    {
      // C# evaluates arguments left to right, so the first Read fills the instance name and the
      // second fills the parameter file.
      return new InfPcConWfRunInfo(Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), 0);
    }
  }
  #endregion Serialization

  #region Builder

  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<InfPcConWfRunInfo>
  {
    private Member<InfPcLiteral> conWfRunInstName;
    private Member<InfPcLiteral> conWfParamFile;

    /// <summary>
    /// Copies only the members present on the origin; an absent member leaves its builder field
    /// unset.
    /// </summary>
    public Builder(InfPcConWfRunInfo origin = null)
      : base(origin)
    {
      if (origin == null)
        return;
      if (origin.ConWfRunInstName.HasValue)
        this.conWfRunInstName.Value = origin.ConWfRunInstName.Value;
      if (!origin.ConWfParamFile.HasValue)
        return;
      this.conWfParamFile.Value = origin.ConWfParamFile.Value;
    }

    public override int TypeId => InfPcConstants.ConWfRunInfo;

    public InfPcLiteral ConWfRunInstName
    {
      get => this.conWfRunInstName.Value;
      set => this.conWfRunInstName.SetValue(value, this);
    }

    public TBuilder GetConWfRunInstNameBuilder<TNode, TBuilder>(
      IBuilderFactory<TNode, TBuilder> factory)
      where TNode : InfPcLiteral
      where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      return this.GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.conWfRunInstName);
    }

    public void SetConWfRunInstNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
    {
      this.conWfRunInstName.SetBuilder((IAstBuilder<InfPcLiteral>) builder, this);
    }

    /// <summary>
    /// The ref lambda hands the proxy direct access to the member field, so edits made through the
    /// proxy land in this builder.
    /// </summary>
    public MemberProxy<InfPcLiteral> GetConWfRunInstNameSlot()
    {
        return BaseBuilder.CreateMemberProxy<Builder, InfPcLiteral>(this, b => ref b.conWfRunInstName);
    }

    public InfPcLiteral ConWfParamFile
    {
      get => this.conWfParamFile.Value;
      set => this.conWfParamFile.SetValue(value, this);
    }

    public TBuilder GetConWfParamFileBuilder<TNode, TBuilder>(
      IBuilderFactory<TNode, TBuilder> factory)
      where TNode : InfPcLiteral
      where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      return this.GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref this.conWfParamFile);
    }

    public void SetConWfParamFileBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
    {
      this.conWfParamFile.SetBuilder((IAstBuilder<InfPcLiteral>) builder, this);
    }

    public MemberProxy<InfPcLiteral> GetConWfParamFileSlot()
    {
        return BaseBuilder.CreateMemberProxy<Builder, InfPcLiteral>(this, b => ref b.conWfParamFile);
    }

    /// <summary>
    /// A nested child builder, when set, takes precedence over the stored value. If an origin
    /// exists, the result comes from Origin.Copy so that copy tracking applies. Otherwise an
    /// ArgumentNullException raised while building is rethrown as this builder's missing-member
    /// exception.
    /// </summary>
    protected override InfPcConWfRunInfo BuildImpl()
    {
      if (this.Origin != null)
        return this.Origin.Copy(Option.New<InfPcLiteral>(this.conWfRunInstName.Builder?.Build() ?? this.conWfRunInstName.Value), Option.New<InfPcLiteral>(this.conWfParamFile.Builder?.Build() ?? this.conWfParamFile.Value), this.CopyTrackerToken);
      try
      {
        return InfPcEmit.Instance.ConWfRunInfo(this.conWfRunInstName.Builder?.Build() ?? this.conWfRunInstName.Value, this.conWfParamFile.Builder?.Build() ?? this.conWfParamFile.Value);
      }
      catch (System.ArgumentNullException ex)
      {
        throw this.GetMissingMemberException(ex);
      }
    }
  }
  #endregion Builder
}
