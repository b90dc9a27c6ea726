/*
 * Represents one macro argument as an immutable tree node with a required name literal and four
 * optional literals: data type, precision, scale and argument order. ReadFrom turns an XML
 * element's attributes into literals and creates the node through InfPcEmit, and WriteTo writes
 * them back as attributes, leaving out any option that holds no value. The five members are
 * exposed as numbered slots in one fixed order, and Serializer writes and reads them in that same
 * order. Copy, Replace and the nested Builder all create new nodes through InfPcEmit rather than
 * changing an existing one.
 */
using System;
using System.Xml;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.InfPc.AST 
{
  /// <summary>
  /// <para>CodeDom document element: InfPcMacroArgument.</para>
  /// </summary> 
  /// 
  /// <remarks>
  /// InfPcMacroArgument is an immutable (i.e. read-only) type. 
  /// </remarks>
  public class InfPcMacroArgument : InfPcCompound
  {
    /// <summary>
    /// Required member; the internal constructors pass it through MemberValidation, so a null name
    /// throws ArgumentNullException there.
    /// </summary>
    public readonly InfPcLiteral Name;
    
    /// <summary>
    /// Empty when the DATATYPE attribute was absent; the same holds for Precision, Scale and
    /// ArgOrder with their own attributes.
    /// </summary>
    public readonly Option<InfPcLiteral> DataType;
    
    public readonly Option<InfPcLiteral> Precision;
    
    public readonly Option<InfPcLiteral> Scale;
    
    public readonly Option<InfPcLiteral> ArgOrder;
    
    public const string NodeName = "MacroArgument";
    
    /// <summary>
    /// Starts as null and is created on the first read of the Factory property, then cached for the
    /// whole type.
    /// </summary>
    private static NodeFactory factory;
    
    /// <summary>
    /// Returned as the Serializer's Key, which ties serialized data to this node type.
    /// </summary>
    private const long uniqueKey = 639276723730799700L;
    
    /// <summary>
    /// Expects the reader to be on the element itself. It reads every attribute, moves back to the
    /// element and then calls Read once to step past the element start.
    /// </summary>
    public static InfPcMacroArgument ReadFrom(XmlReader reader)
    {
      InfPcLiteral name = default;
      InfPcLiteral dataType = default;
      InfPcLiteral precision = default;
      InfPcLiteral scale = default;
      InfPcLiteral argOrder = default;
      for (int i = 0; i < reader.AttributeCount; i++)
      {
        reader.MoveToAttribute(i);
        // Every attribute value becomes a literal before its name is checked, so an unknown
        // attribute's value is converted before the throw.
        InfPcLiteral value = InfPcEmit.Instance.LiteralFromString(reader.Value);
        switch (reader.Name)
        {
          case "NAME":
            name = value;
            break;
          case "DATATYPE":
            dataType = value;
            break;
          case "PRECISION":
            precision = value;
            break;
          case "SCALE":
            scale = value;
            break;
          case "ARGORDER":
            argOrder = value;
            break;
          default:
            // Any attribute outside the five known names (for example "FOO") aborts the whole read
            // with InvalidOperationException.
            throw new InvalidOperationException("Unexpected attribute " + reader.Name);
        }
      }

      // MoveToElement is needed because the loop left the reader on the last attribute; Read then
      // advances from the element, not from inside its attributes.
      reader.MoveToElement();
      reader.Read();

      // Attributes that were never seen are still null here and become Option Empty; a missing
      // NAME is passed on as null.
      return InfPcEmit.Instance.CreateMacroArgument(
          name: name,
          dataType: dataType == null ? Option<InfPcLiteral>.Empty : dataType,
          precision: precision == null ? Option<InfPcLiteral>.Empty : precision,
          scale: scale == null ? Option<InfPcLiteral>.Empty : scale,
          argOrder: argOrder == null ? Option<InfPcLiteral>.Empty : argOrder
      );
    }
    
    /// <summary>
    /// Writes a single MACROARGUMENT element. Because empty options are skipped, reading the output
    /// with ReadFrom gives Empty for them again, and each literal is written as its value's string
    /// form.
    /// </summary>
    public override void WriteTo(XmlWriter writer)
    {
      writer.WriteStartElement("MACROARGUMENT");
      
      writer.WriteAttributeString("NAME", Name.Value.AsString());
      
      this.DataType
      .IfSome(dataType => 
      {
        writer.WriteAttributeString("DATATYPE", dataType.Value.AsString());
      });
      
      this.Precision
      .IfSome(precision => 
      {
        writer.WriteAttributeString("PRECISION", precision.Value.AsString());
      });
      
      this.Scale
      .IfSome(scale => 
      {
        writer.WriteAttributeString("SCALE", scale.Value.AsString());
      });
      
      this.ArgOrder
      .IfSome(argOrder => 
      {
        writer.WriteAttributeString("ARGORDER", argOrder.Value.AsString());
      });
      
      writer.WriteEndElement();
    }
    
    #region Constructors
    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so a null name throws before the
    /// base constructor runs. A valid name is forwarded unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal InfPcMacroArgument(InfPcLiteral name, Option<InfPcLiteral> dataType, Option<InfPcLiteral> precision, Option<InfPcLiteral> scale, Option<InfPcLiteral> argOrder)
      : this((MemberValidation(name) ? name : null), dataType, precision, scale, argOrder, 0)
    { }
    
    /// <summary>
    /// Builds the name of the null parameter and throws with it. It returns true only so it can sit
    /// inside the conditional expression of a constructor initializer.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(InfPcLiteral name)
    {
      var argumentList =
        name == null ? "Name" : null;
      if (argumentList != null)
      {
        throw new ArgumentNullException(argumentList, "InfPcMacroArgument must not contain null members.");
      }
      return true;
    }

    /// <summary>
    /// The unused int parameter only makes this signature distinct from the validating internal
    /// one. This constructor skips the null check, and Serializer.CreateObject relies on that.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfPcMacroArgument(InfPcLiteral name, Option<InfPcLiteral> dataType, Option<InfPcLiteral> precision, Option<InfPcLiteral> scale, Option<InfPcLiteral> argOrder, int __filler)
      : base(0)
    {
      this.Name = name;
      this.DataType = dataType;
      this.Precision = precision;
      this.Scale = scale;
      this.ArgOrder = argOrder;
    }
    #endregion
    #region Constructors
    /// <summary>
    /// Same as the validating constructor above, but also records where the node came from through
    /// the location passed by reference.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal InfPcMacroArgument(InfPcLiteral name, Option<InfPcLiteral> dataType, Option<InfPcLiteral> precision, Option<InfPcLiteral> scale, Option<InfPcLiteral> argOrder, ref LocationInfo locationInfo)
      : this(ref locationInfo, (MemberValidation(name) ? name : null), dataType, precision, scale, argOrder)
    { }

    [ExcludeFromCodeCoverage]
    protected InfPcMacroArgument(ref LocationInfo locationInfo, InfPcLiteral name, Option<InfPcLiteral> dataType, Option<InfPcLiteral> precision, Option<InfPcLiteral> scale, Option<InfPcLiteral> argOrder)
      : base(ref locationInfo, false)
    {
      this.Name = name;
      this.DataType = dataType;
      this.Precision = precision;
      this.Scale = scale;
      this.ArgOrder = argOrder;
    }
    
    /// <summary>
    /// Passes the error flag straight to the base; no members are set, so they stay null or
    /// default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfPcMacroArgument(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) 
    { }
    
    /// <summary>
    /// Error node built from raw text; NodeFactory uses it for CreateErrorNode(Sequence).
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal InfPcMacroArgument(Sequence<PlainAtom> text)
      : base(text)
    { }

    /// <summary>
    /// Always passes true as the error flag. NodeFactory uses this to create an error node at a
    /// location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal InfPcMacroArgument(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) 
    { }

    [ExcludeFromCodeCoverage]
    protected InfPcMacroArgument(PlainAtom node)
      : base(node)
    { }
    #endregion

    #region Properties
    /// <summary>
    /// Uses the same constant as Builder.TypeId, so nodes and builders report the same type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
      get { return InfPcConstants.MacroArgument; }
    }
    #endregion

    #region Implements IntermediateNode
    /// <summary>
    /// Slot order is fixed: 0 name, 1 data type, 2 precision, 3 scale, 4 argument order. It must
    /// agree with SlotCount, and any other index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
       switch (index)
       {
       case 0:
         return slot.Fill(this.Name);
       case 1:
         // Optional members fill the slot through their Option, which lets an Empty value be
         // handled apart from a present literal.
         return DataType.Fill(ref slot);
       case 2:
         return Precision.Fill(ref slot);
       case 3:
         return Scale.Fill(ref slot);
       case 4:
         return ArgOrder.Fill(ref slot);
       default:
         throw new ArgumentException("Index out of bounds");
       }
    }

    /// <summary>
    /// Must equal the number of cases handled in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
      get { return 5; }
    }
    #endregion

    #region Static Factory method
    [ExcludeFromCodeCoverage]
    public static Zenletia.Common.AST.Factory<InfPcMacroArgument, InfPcMacroArgument.Builder> Factory
    {
      get
      {
        // Lazy creation; the first caller stores the instance and later calls reuse it.
        return factory ?? (factory = new NodeFactory());
      }
    }
    #endregion
    #region Copy method
    /// <summary>
    /// Each parameter left null keeps the current value. Optional parameters are nullable Options,
    /// so Copy(scale: Option&lt;InfPcLiteral&gt;.Empty) clears the scale while Copy() keeps it.
    /// Name cannot be cleared, because null means keep.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public InfPcMacroArgument Copy(InfPcLiteral name = null, Option<InfPcLiteral>? dataType = null, Option<InfPcLiteral>? precision = null, Option<InfPcLiteral>? scale = null, Option<InfPcLiteral>? argOrder = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var result = InfPcEmit.Instance.CreateMacroArgument(
        name: name ?? this.Name,
        dataType: dataType.HasValue ? dataType.Value : this.DataType,
        precision: precision.HasValue ? precision.Value : this.Precision,
        scale: scale.HasValue ? scale.Value : this.Scale,
        argOrder: argOrder.HasValue ? argOrder.Value : this.ArgOrder
      );
      // Links the new node to this one through the given tracker token source; the source may be
      // null.
      TrackCopy(result, trackerTokenSource);
      return result;
    }
    #endregion
    #region Replace method
    /// <summary>
    /// Passes every member, including the optional ones, through the replacer context and builds a
    /// new node from the results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
      return InfPcEmit.Instance.CreateMacroArgument(
        name: ctx.Apply(this.Name),
        dataType: ctx.Apply(this.DataType),
        precision: ctx.Apply(this.Precision),
        scale: ctx.Apply(this.Scale),
        argOrder: ctx.Apply(this.ArgOrder)
      );
    }
    #endregion
    
    #region NodeFactory
    
    /// <summary>
    /// Supplies error nodes and builders for the public Factory property.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<InfPcMacroArgument, Builder>
    {
      #region Factory Implementation

      protected override InfPcMacroArgument CreateErrorNode(ref LocationInfo location)
      {
        return new InfPcMacroArgument(ref location);
      }

      protected override InfPcMacroArgument CreateErrorNode(Sequence<PlainAtom> text)
      {
        return new InfPcMacroArgument(text);
      }

      public override Builder CreateBuilder(InfPcMacroArgument node)
      {
        return new Builder(node);
      }
      #endregion
    }
    #endregion
    
    #region Serializer
    
    /// <summary>
    /// Exported as ISerializerDelegate so it can be found by composition. Key tells it apart from
    /// the serializers of other node types.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<InfPcMacroArgument>
    {
      public override long Key { get { return uniqueKey; } }
      
      /// <summary>
      /// Writes name first, then the four optional members. CreateObject reads them back in exactly
      /// this order.
      /// </summary>
      protected override void WriteChildren(InfPcMacroArgument node, SerializerContext ctx)
      {
        ctx.Write(node.Name);
        node.DataType.Serialize(ctx);
        node.Precision.Serialize(ctx);
        node.Scale.Serialize(ctx);
        node.ArgOrder.Serialize(ctx);
      }

      protected override InfPcMacroArgument CreateObject(SerializerContext ctx)
      {
        // Uses the unvalidated constructor with the filler argument, so stored data is restored
        // without the name null check.
        var result = new InfPcMacroArgument(
          (InfPcLiteral) ctx.Read(), 
          Option<InfPcLiteral>.Read(ctx),
          Option<InfPcLiteral>.Read(ctx),
          Option<InfPcLiteral>.Read(ctx),
          Option<InfPcLiteral>.Read(ctx),
        0);
        return result;
      }
    }
    #endregion
    
    #region Builder
    /// <summary>
    /// Represents a builder for <see cref="InfPcMacroArgument"/>.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<InfPcMacroArgument>
    {
      /// <summary>
      /// Each member holds either a plain value or a nested builder. BuildImpl prefers the nested
      /// builder's result when one is set.
      /// </summary>
      BaseBuilder.Member<InfPcLiteral> name;
      BaseBuilder.Member<InfPcLiteral> dataType;
      BaseBuilder.Member<InfPcLiteral> precision;
      BaseBuilder.Member<InfPcLiteral> scale;
      BaseBuilder.Member<InfPcLiteral> argOrder;
      
      /// <summary>
      /// When an origin is given, its name is copied and only those optional members that hold a
      /// value are copied. Empty options stay unset.
      /// </summary>
      public Builder(InfPcMacroArgument origin = null) : base(origin)
      {
        if(origin != null) {
          this.name.Value = origin.Name;
          if (origin.DataType.HasValue)
          {
            this.dataType.Value = origin.DataType.Value;
          }
          if (origin.Precision.HasValue)
          {
            this.precision.Value = origin.Precision.Value;
          }
          if (origin.Scale.HasValue)
          {
            this.scale.Value = origin.Scale.Value;
          }
          if (origin.ArgOrder.HasValue)
          {
            this.argOrder.Value = origin.ArgOrder.Value;
          }
        }
      }

      #region Implementation of IBuilder
      
      public override int TypeId
      {
        get { return InfPcConstants.MacroArgument; }
      }
      #endregion
      
      #region Builder properties
      
      #region Name
      
      public InfPcLiteral Name
      {
        get
        {
          return this.name.Value;
        }
        set
        {
          // Only Name rejects null here. The optional setters accept null, which leaves that
          // member without a value.
          this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this);
        }
      }
      
      /// <summary>
      /// Returns a nested builder for the name taken from the given factory, working through the
      /// field by reference.
      /// </summary>
      public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref this.name);
      }

      public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
      {
        this.name.SetBuilder(builder, this);
      }

      /// <summary>
      /// The lambda returns the field by reference, so the proxy reads and writes the builder's own
      /// member and not a copy.
      /// </summary>
      public MemberProxy<InfPcLiteral> GetNameSlot()
      {
        return BaseBuilder.CreateMemberProxy<InfPcMacroArgument.Builder, InfPcLiteral>(this, (InfPcMacroArgument.Builder _) => ref _.name);
      }
      #endregion
      
      #region DataType
      
      public InfPcLiteral DataType
      {
        get
        {
          return this.dataType.Value;
        }
        set
        {
          this.dataType.SetValue(value, this);
        }
      }
      
      public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref this.dataType);
      }

      public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
      {
        this.dataType.SetBuilder(builder, this);
      }

      public MemberProxy<InfPcLiteral> GetDataTypeSlot()
      {
        return BaseBuilder.CreateMemberProxy<InfPcMacroArgument.Builder, InfPcLiteral>(this, (InfPcMacroArgument.Builder _) => ref _.dataType);
      }
      #endregion
      
      #region Precision
      
      public InfPcLiteral Precision
      {
        get
        {
          return this.precision.Value;
        }
        set
        {
          this.precision.SetValue(value, this);
        }
      }
      
      public TBuilder GetPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref this.precision);
      }

      public void SetPrecisionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
      {
        this.precision.SetBuilder(builder, this);
      }

      public MemberProxy<InfPcLiteral> GetPrecisionSlot()
      {
        return BaseBuilder.CreateMemberProxy<InfPcMacroArgument.Builder, InfPcLiteral>(this, (InfPcMacroArgument.Builder _) => ref _.precision);
      }
      #endregion
      
      #region Scale
      
      public InfPcLiteral Scale
      {
        get
        {
          return this.scale.Value;
        }
        set
        {
          this.scale.SetValue(value, this);
        }
      }
      
      public TBuilder GetScaleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref this.scale);
      }

      public void SetScaleBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
      {
        this.scale.SetBuilder(builder, this);
      }

      public MemberProxy<InfPcLiteral> GetScaleSlot()
      {
        return BaseBuilder.CreateMemberProxy<InfPcMacroArgument.Builder, InfPcLiteral>(this, (InfPcMacroArgument.Builder _) => ref _.scale);
      }
      #endregion
      
      #region ArgOrder
      
      public InfPcLiteral ArgOrder
      {
        get
        {
          return this.argOrder.Value;
        }
        set
        {
          this.argOrder.SetValue(value, this);
        }
      }
      
      public TBuilder GetArgOrderBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
      {
        return GetBuilder(factory, ref this.argOrder);
      }

      public void SetArgOrderBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
      {
        this.argOrder.SetBuilder(builder, this);
      }

      public MemberProxy<InfPcLiteral> GetArgOrderSlot()
      {
        return BaseBuilder.CreateMemberProxy<InfPcMacroArgument.Builder, InfPcLiteral>(this, (InfPcMacroArgument.Builder _) => ref _.argOrder);
      }
      #endregion
      #endregion
      
      #region Builder methods
      /// <summary>
      /// With an origin the node is made by Copy, so unchanged parts and copy tracking come from
      /// the origin. Without one, a new node is made through InfPcEmit.MacroArgument.
      /// </summary>
      protected override InfPcMacroArgument BuildImpl()
      {
        if (this.Origin != null)
        {
          return this.Origin.Copy(
            name: this.name.GetValue(),
            dataType: Option.New(this.dataType.Builder?.Build() ?? this.dataType.Value),
            precision: Option.New(this.precision.Builder?.Build() ?? this.precision.Value),
            scale: Option.New(this.scale.Builder?.Build() ?? this.scale.Value),
            argOrder: Option.New(this.argOrder.Builder?.Build() ?? this.argOrder.Value),
            trackerTokenSource: this.CopyTrackerToken
          );
        }
        
        // Only the path without an origin is wrapped, so only here is an ArgumentNullException
        // mapped.
        try {
          return InfPcEmit.Instance.MacroArgument(
            name: this.name.GetValue(),
            dataType: this.dataType.Builder?.Build() ?? this.dataType.Value,
            precision: this.precision.Builder?.Build() ?? this.precision.Value,
            scale: this.scale.Builder?.Build() ?? this.scale.Value,
            argOrder: this.argOrder.Builder?.Build() ?? this.argOrder.Value
          );
        }
        catch (ArgumentNullException exception)
          {
          // The missing-argument exception is turned into the builder's missing-member exception,
          // so the error is reported in terms of the builder's members.
          throw GetMissingMemberException(exception);
          }
      }

      #endregion
    }
    #endregion
  }
}
