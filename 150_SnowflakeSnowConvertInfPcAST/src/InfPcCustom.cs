/*
 * An immutable syntax-tree node made of a required daily-frequency child and an optional repeat
 * child. ReadFrom walks the child elements and hands each known one to that type's own ReadFrom.
 * It throws on any unknown element and when DAILYFREQUENCY is missing. WriteTo emits CUSTOM with
 * the children in a fixed order. The validating constructors reject a null daily frequency. The
 * Builder's BuildImpl rethrows the resulting ArgumentNullException as a missing-member error, and
 * the binary Serializer writes and reads the two children in the same order.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Xml;


namespace Snowflake.SnowConvert.InfPc.AST;

public class InfPcCustom : InfPcCompound
{
  /// <summary>
  /// Required child. The constructors that run MemberValidation reject null, and it occupies slot
  /// 0.
  /// </summary>
  public readonly InfPcDailyFrequency DailyFrequency;
  /// <summary>
  /// Optional child. WriteTo writes it only when present, and it occupies slot 1.
  /// </summary>
  public readonly Option<InfPcRepeat> Repeat;
  public const string NodeName = "Custom";

  #region Deserialization

  /// <summary>
  /// Created on the first read of the Factory property and reused after that.
  /// </summary>
  private static InfPcCustom.NodeFactory factory;
  /// <summary>
  /// Serializer.Key returns this value, which tags this node type in binary output.
  /// </summary>
  private const long uniqueKey = 639276723730740664L;

  /// <summary>
  /// MoveToElement returns to the element even if the reader sits on one of its attributes. An
  /// empty &lt;CUSTOM/&gt; is just read past and then fails the required-element check. Text,
  /// whitespace and comments between children are skipped by reader.Read.
  /// </summary>
  public static InfPcCustom ReadFrom(XmlReader reader)
  {
    InfPcDailyFrequency node1 = null;
    Option<InfPcRepeat> option = Option<InfPcRepeat>.Empty;
    reader.MoveToElement();
    if (!reader.IsEmptyElement)
    {
      reader.ReadStartElement();
      while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
      {
        if (reader.NodeType == System.Xml.XmlNodeType.Element)
        {
          switch (reader.Name)
          {
            case "DAILYFREQUENCY":
              // The loop continues without advancing, so each child ReadFrom must leave the reader
              // past its own element. A second DAILYFREQUENCY element replaces the first one.
              node1 = InfPcDailyFrequency.ReadFrom(reader);
              continue;
            case "REPEAT":
              option = (Option<InfPcRepeat>) InfPcRepeat.ReadFrom(reader);
              continue;
            default:
              throw new System.InvalidOperationException("Unexpected element " + reader.Name);
          }
        }
        else
          reader.Read();
      }
      // Consumes the closing CUSTOM tag, which leaves the reader on the following node.
      reader.ReadEndElement();
    }
    else
      reader.Read();
    // Children may appear in any order, and only DAILYFREQUENCY is mandatory. Without it, reading
    // throws instead of building a node.
    return node1 == null ? throw new System.InvalidOperationException("Required element DAILYFREQUENCY not found") : InfPcEmit.Instance.Custom(node1, (InfPcRepeat) option);
  }
  #endregion Deserialization

  #region ExplicitCodeBegin
  // Non-generated Code
  #endregion ExplicitCodeEnd

  #region Serialization

  public override void WriteTo(XmlWriter writer)
  {
    // The daily frequency is always written first, and Repeat follows only when present.
    writer.WriteStartElement("CUSTOM");
    this.DailyFrequency.WriteTo(writer);
    this.Repeat.IfSome(rep =>
    {
        rep.WriteTo(writer);
    });
    writer.WriteEndElement();
  }

  /// <summary>
  /// Validation runs inside the constructor initializer, before the base constructor. A null daily
  /// frequency throws there, so the ternary returns the value whenever it completes.
  /// </summary>
  [ExcludeFromCodeCoverage]
  internal InfPcCustom(InfPcDailyFrequency dailyFrequency, Option<InfPcRepeat> repeat)
    : this(InfPcCustom.MemberValidation(dailyFrequency) ? dailyFrequency : null, repeat, 0)
  {
  }

  [ExcludeFromCodeCoverage]
  private static bool MemberValidation(InfPcDailyFrequency dailyFrequency)
  {
    // Holds the name of the missing member, which becomes the exception's parameter name.
    string memberName2 = dailyFrequency == null ? "DailyFrequency" : null;
    if (memberName2 != null)
      throw new System.ArgumentNullException(memberName2, "InfPcCustom must not contain null members.");
    return true;
  }

  /// <summary>
  /// Skips validation. The Serializer's CreateObject and the validating constructor above both
  /// reach it.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected InfPcCustom(InfPcDailyFrequency dailyFrequency, Option<InfPcRepeat> repeat, int __filler)
    : base(0)
  {
    this.DailyFrequency = dailyFrequency;
    this.Repeat = repeat;
  }

  [ExcludeFromCodeCoverage]
  // Added: InfPcEmit passes a new LocationInfo by value (not in the first commit).
  internal InfPcCustom(InfPcDailyFrequency dailyFrequency, Option<InfPcRepeat> repeat, LocationInfo locationInfo) : this(dailyFrequency, repeat, ref locationInfo) { }

  /// <summary>
  /// Validates the daily frequency, then hands the location to the location-aware constructor.
  /// </summary>
  internal InfPcCustom(InfPcDailyFrequency dailyFrequency, Option<InfPcRepeat> repeat, ref LocationInfo locationInfo)
    : this(ref locationInfo, InfPcCustom.MemberValidation(dailyFrequency) ? dailyFrequency : null, repeat)
  {
  }

  /// <summary>
  /// Passes isError false to the base, so the result is a normal node with a source location.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected InfPcCustom(
    ref LocationInfo locationInfo,
    InfPcDailyFrequency dailyFrequency,
    Option<InfPcRepeat> repeat)
    : base(ref locationInfo, false)
  {
    this.DailyFrequency = dailyFrequency;
    this.Repeat = repeat;
  }

  [ExcludeFromCodeCoverage]
  protected InfPcCustom(ref LocationInfo locationInfo, bool isError)
    : base(ref locationInfo, isError)
  {
  }

  /// <summary>
  /// Builds an error node from raw text; NodeFactory.CreateErrorNode(text) uses it.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected internal InfPcCustom(Sequence<PlainAtom> text)
    : base(text)
  {
  }

  /// <summary>
  /// Passes isError true to the base; NodeFactory.CreateErrorNode(location) uses it.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected internal InfPcCustom(ref LocationInfo locationInfo)
    : base(ref locationInfo, true)
  {
  }

  [ExcludeFromCodeCoverage]
  protected InfPcCustom(PlainAtom node)
    : base(node)
  {
  }

  [ExcludeFromCodeCoverage]
  protected override int AstType => InfPcConstants.Custom;

  /// <summary>
  /// Slot 0 is filled directly from the required child and slot 1 through the Option. Any other
  /// index throws, in step with SlotCount.
  /// </summary>
  [ExcludeFromCodeCoverage]
  protected override int GetSlot(int index, ref Slot slot)
  {
    switch (index)
    {
      case 0:
        return slot.Fill((ICompound) this.DailyFrequency);
      case 1:
        return this.Repeat.Fill(ref slot);
      default:
        throw new System.ArgumentException("Index out of bounds");
    }
  }

  [ExcludeFromCodeCoverage]
  protected override int SlotCount => 2;
  #endregion Serialization

  #region Factory

  [ExcludeFromCodeCoverage]
  public static Factory<InfPcCustom, InfPcCustom.Builder> Factory => (Factory<InfPcCustom, InfPcCustom.Builder>) InfPcCustom.factory ?? (InfPcCustom.factory = new InfPcCustom.NodeFactory());

  [ExcludeFromCodeCoverage]
  private class NodeFactory : Factory<InfPcCustom, InfPcCustom.Builder>
  {
    protected override InfPcCustom CreateErrorNode(ref LocationInfo location)
    {
      return new InfPcCustom(ref location);
    }

    protected override InfPcCustom CreateErrorNode(Sequence<PlainAtom> text)
    {
      return new InfPcCustom(text);
    }

    public override InfPcCustom.Builder CreateBuilder(InfPcCustom node)
    {
      return new InfPcCustom.Builder(node);
    }
  }
  #endregion Factory

  #region Copy

  /// <summary>
  /// A null dailyFrequency means "keep the current one", so Copy cannot clear it. For repeat,
  /// leaving it null keeps this node's value, while passing Option&lt;InfPcRepeat&gt;.Empty hands
  /// an empty repeat to CreateCustom.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public InfPcCustom Copy(InfPcDailyFrequency dailyFrequency = null, Option<InfPcRepeat>? repeat = null, ICopyTrackerTokenSource trackerTokenSource = null)
  {
    InfPcCustom node = InfPcEmit.Instance.CreateCustom(dailyFrequency ?? this.DailyFrequency, repeat.HasValue ? repeat.Value : this.Repeat);
    this.TrackCopy(node, trackerTokenSource);
    return node;
  }
  #endregion Copy

  #region Replace

  [ExcludeFromCodeCoverage]
  protected override Compound Replace(ReplacerContext ctx)
  {
    // Runs ctx.Apply on both children and rebuilds the node from the results through CreateCustom.
    return InfPcEmit.Instance.CreateCustom(ctx.Apply<InfPcDailyFrequency>(this.DailyFrequency), ctx.Apply<InfPcRepeat>(this.Repeat));
  }
  #endregion Replace

  #region Serialization

  [ExcludeFromCodeCoverage]
  [Export(typeof (ISerializerDelegate))]
  internal class Serializer : 
    Compound.CompoundSerializer<InfPcCustom>
  {
    public override long Key => InfPcCustom.uniqueKey;

    /// <summary>
    /// The write order, frequency first and then repeat, must match the read order in CreateObject.
    /// </summary>
    protected override void WriteChildren(InfPcCustom node, SerializerContext ctx)
    {
      ctx.Write<InfPcDailyFrequency>(node.DailyFrequency);
      node.Repeat.Serialize(ctx);
    }

    protected override InfPcCustom CreateObject(SerializerContext ctx)
    {
      // Left-to-right argument evaluation reads the frequency first, then the repeat.
      return new InfPcCustom((InfPcDailyFrequency) ctx.Read(), Option<InfPcRepeat>.Read(ctx), 0);
    }
  }
  #endregion Serialization

  #region Builder

  [ExcludeFromCodeCoverage]
  public class Builder : CompoundBuilder<InfPcCustom>
  {
    private Member<InfPcDailyFrequency> dailyFrequency;
    private Member<InfPcRepeat> repeat;

    /// <summary>
    /// Always copies the daily frequency, but copies the repeat only when the origin has one.
    /// </summary>
    public Builder(InfPcCustom origin = null)
      : base(origin)
    {
      if (origin == null)
        return;
      this.dailyFrequency.Value = origin.DailyFrequency;
      if (!origin.Repeat.HasValue)
        return;
      this.repeat.Value = origin.Repeat.Value;
    }

    public override int TypeId => InfPcConstants.Custom;

    public InfPcDailyFrequency DailyFrequency
    {
      get => this.dailyFrequency.Value;
      // Rejects null at assignment time, so a missing frequency shows up where it is set rather
      // than at build time.
      set => this.dailyFrequency.SetValue(value ?? throw new System.ArgumentNullException(nameof (value), "DailyFrequency value can't be null."), this);
    }

    public TBuilder GetDailyFrequencyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcDailyFrequency where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      return this.GetBuilder<InfPcDailyFrequency, TNode, TBuilder>(factory, ref this.dailyFrequency);
    }

    public void SetDailyFrequencyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcDailyFrequency
    {
      this.dailyFrequency.SetBuilder((IAstBuilder<InfPcDailyFrequency>) builder, this);
    }

    public MemberProxy<InfPcDailyFrequency> GetDailyFrequencySlot()
    {
        return BaseBuilder.CreateMemberProxy<Builder, InfPcDailyFrequency>(this, b => ref b.dailyFrequency);
    }

    public InfPcRepeat Repeat
    {
      get => this.repeat.Value;
      set => this.repeat.SetValue(value, this);
    }

    public TBuilder GetRepeatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcRepeat where TBuilder : BaseBuilder, IAstBuilder<TNode>
    {
      return this.GetBuilder<InfPcRepeat, TNode, TBuilder>(factory, ref this.repeat);
    }

    /// <summary>
    /// Shortcut for the generic overload that uses InfPcRepeat's own factory and builder type.
    /// </summary>
    public InfPcRepeat.Builder GetRepeatBuilder() => this.GetRepeatBuilder<InfPcRepeat, InfPcRepeat.Builder>(InfPcRepeat.Factory);

    public void SetRepeatBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcRepeat
    {
      this.repeat.SetBuilder((IAstBuilder<InfPcRepeat>) builder, this);
    }

    public MemberProxy<InfPcRepeat> GetRepeatSlot()
    {
        return BaseBuilder.CreateMemberProxy<Builder, InfPcRepeat>(this, b => ref b.repeat);
    }

    /// <summary>
    /// A nested child builder, when set, takes precedence over the stored value. With an origin, a
    /// null frequency passed to Copy falls back to the origin's own frequency. Without an origin,
    /// an ArgumentNullException raised while building, for example when no frequency was ever set,
    /// is rethrown as this builder's missing-member exception.
    /// </summary>
    protected override InfPcCustom BuildImpl()
    {
      if (this.Origin != null)
        return this.Origin.Copy(this.dailyFrequency.Builder?.Build() ?? this.dailyFrequency.Value, Option.New<InfPcRepeat>(this.repeat.Builder?.Build() ?? this.repeat.Value), this.CopyTrackerToken);
      try
      {
        return InfPcEmit.Instance.Custom(this.dailyFrequency.Builder?.Build() ?? this.dailyFrequency.Value, this.repeat.Builder?.Build() ?? this.repeat.Value);
      }
      catch (System.ArgumentNullException ex)
      {
        throw this.GetMissingMemberException(ex);
      }
    }
  }
  #endregion Builder
}
