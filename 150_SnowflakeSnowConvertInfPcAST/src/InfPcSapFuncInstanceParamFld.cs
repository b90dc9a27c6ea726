/*
 * Represents a parameter field node with a required name, a required value type and an optional
 * value, and converts it to and from XML attributes and a binary serializer. ReadFrom collects the
 * attributes into literals and hands them to the InfPcEmit factory, and WriteTo emits them again.
 * The internal constructors reject a null name or value type before storing the members, while the
 * protected ones store them unchecked. Builder stages edits and then either copies the original
 * node or creates a new one. GetSlot, Replace and Serializer all handle the members in the same
 * order: Name, Value, ValueType.
 */
#pragma warning disable 1591
namespace Snowflake.SnowConvert.InfPc.AST {
  using Zenletia.Common.AST;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Serialization;
  using System;
  using System.Xml;
  using System.Linq.Expressions;
  using System.ComponentModel.Composition;
  using System.Collections.Immutable;
  using System.Diagnostics.CodeAnalysis;
  public class InfPcSapFuncInstanceParamFld : InfPcCompound {
    public readonly InfPcLiteral Name;
    public readonly Option<InfPcLiteral> Value;
    public readonly InfPcLiteral ValueType;
    public const string NodeName = "SapFuncInstanceParamFld";
    public static InfPcSapFuncInstanceParamFld ReadFrom(XmlReader reader) {
      var name = (InfPcLiteral)null;
      var valueType = (InfPcLiteral)null;
      var value = (InfPcLiteral)null;
      // Every attribute is turned into a literal before its name is checked, and any name outside
      // the three known ones aborts the read with InvalidOperationException. An absent NAME or
      // VALUETYPE leaves its local null, and that null is passed on to the factory.
      for (int i__ = 0; i__ < reader.AttributeCount; i__++) {
        reader.MoveToAttribute(i__);
        var val = InfPcEmit.Instance.LiteralFromString(reader.Value);
        switch (reader.Name) {
        case "NAME":
          name = val;
          break;
        case "VALUETYPE":
          valueType = val;
          break;
        case "VALUE":
          value = val;
          break;
        default:
          throw new System.InvalidOperationException("Unexpected attribute " + reader.Name);
        }
      }
      // The loop leaves the reader positioned on an attribute, so this moves it on to the
      // following node before the node is built.
      reader.Read();
      // A missing VALUE attribute becomes an empty Option rather than an Option holding null.
      return InfPcEmit.Instance.CreateSapFuncInstanceParamFld(name: name,
          value: (value != null ? (Option<InfPcLiteral>)value : Option<InfPcLiteral>.Empty),
          valueType: valueType);
    }

    public override void WriteTo(XmlWriter writer) {
      writer.WriteStartElement("SAPFUNCINSTANCEPARAMFLD");
      // Name and ValueType are always written, but VALUE is written only when the Option holds a
      // literal. A node read without VALUE therefore writes back without it as well.
      writer.WriteAttributeString("NAME", Name.Value.AsString());
      writer.WriteAttributeString("VALUETYPE", ValueType.Value.AsString());
      this.Value.IfSome(val => writer.WriteAttributeString("VALUE", val.Value.AsString()));
      writer.WriteEndElement();
    }
    /// <summary>
    /// MemberValidation either throws or returns true, so this ternary always forwards name
    /// unchanged. Its real job is to run the null check before the protected constructor stores
    /// anything.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal InfPcSapFuncInstanceParamFld(InfPcLiteral name, Option<InfPcLiteral> value, InfPcLiteral valueType) 
      : this((MemberValidation(name, valueType) ? name : null), value, valueType, 0) {
    }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(InfPcLiteral name, InfPcLiteral valueType) {
      string __name = null;
      // Name is checked first. If both are null, only "Name" is reported as the parameter name of
      // the exception.
      if (name == null) __name = "Name"; else if (valueType == null) __name = "ValueType";
      if (__name != null) {
        throw new System.ArgumentNullException(__name, "InfPcSapFuncInstanceParamFld must not contain null members.");
      }
      return true;
    }
    /// <summary>
    /// The unused __filler argument only sets this overload apart from the validating one.
    /// Serializer.CreateObject uses it, so deserialized members skip the null check.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfPcSapFuncInstanceParamFld(InfPcLiteral name, Option<InfPcLiteral> value, InfPcLiteral valueType, int __filler) 
      : base(0) {
      this.Name = name;
      this.Value = value;
      this.ValueType = valueType;
    }
    [ExcludeFromCodeCoverage]
    internal InfPcSapFuncInstanceParamFld(InfPcLiteral name, Option<InfPcLiteral> value, InfPcLiteral valueType, ref LocationInfo locationInfo)
     : this(ref locationInfo, (MemberValidation(name, valueType) ? name : null), value, valueType) {
    }
    [ExcludeFromCodeCoverage]
    protected InfPcSapFuncInstanceParamFld(ref LocationInfo locationInfo, InfPcLiteral name, Option<InfPcLiteral> value, InfPcLiteral valueType)
      : base(ref locationInfo, false) {
      this.Name = name;
      this.Value = value;
      this.ValueType = valueType;
    }
    /// <summary>
    /// The error-node constructors pass no member values, so Name, Value and ValueType keep their
    /// default values on such nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfPcSapFuncInstanceParamFld(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {
    }
    [ExcludeFromCodeCoverage]
    protected internal InfPcSapFuncInstanceParamFld(Sequence<PlainAtom> text)
      : base(text) {
    }
    [ExcludeFromCodeCoverage]
    protected internal InfPcSapFuncInstanceParamFld(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) {
    }
    [ExcludeFromCodeCoverage]
    protected InfPcSapFuncInstanceParamFld(PlainAtom node) : base(node) {
    }
    [ExcludeFromCodeCoverage]
    protected override int AstType {
      get { return InfPcConstants.SapFuncInstanceParamFld; }
    }
    /// <summary>
    /// Index 0 is Name, 1 is Value and 2 is ValueType, matching SlotCount of 3. Value fills the
    /// slot through its Option, so an empty value is handled there rather than by slot.Fill.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
      switch (index) {
        case 0:
          return slot.Fill(this.Name);
        case 1:
          return this.Value.Fill(ref slot);
        case 2:
          return slot.Fill(this.ValueType);
        default:
          throw new System.ArgumentException("Index out of bounds");
      }
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
      get {
        return 3;
      }
    }
    /// <summary>
    /// Lets the shared Factory machinery create error nodes from a location or raw text, and create
    /// a Builder pre-filled from an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<InfPcSapFuncInstanceParamFld, Builder> {
      protected override InfPcSapFuncInstanceParamFld CreateErrorNode(ref LocationInfo location) { return new InfPcSapFuncInstanceParamFld(ref location); }
      protected override InfPcSapFuncInstanceParamFld CreateErrorNode(Sequence<PlainAtom> text) { return new InfPcSapFuncInstanceParamFld(text); }
      public override Builder CreateBuilder(InfPcSapFuncInstanceParamFld node) {
        return new Builder(node);
      }
    }
    [ExcludeFromCodeCoverage]
    public static Factory<InfPcSapFuncInstanceParamFld, Builder> Factory {
      // The factory is created on first access and then reused for later calls.
      get { return factory ?? (factory = new NodeFactory()); }
    }
    private static NodeFactory factory = null;
    /// <summary>
    /// A null argument means "keep the current member". Because of this, Name and ValueType cannot
    /// be replaced with null here. Value is a nullable Option so that two cases stay distinct:
    /// passing Option.Empty clears the value, while leaving it null keeps this.Value.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public InfPcSapFuncInstanceParamFld Copy(InfPcLiteral name = null, Option<InfPcLiteral>? value = null, InfPcLiteral valueType = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
      var node = InfPcEmit.Instance.CreateSapFuncInstanceParamFld(name ?? this.Name, value.HasValue ? value.Value : this.Value, valueType ?? this.ValueType);
      TrackCopy(node, trackerTokenSource);
      return node;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      return InfPcEmit.Instance.CreateSapFuncInstanceParamFld(ctx.Apply<InfPcLiteral>(this.Name), ctx.Apply<InfPcLiteral>(this.Value), ctx.Apply<InfPcLiteral>(this.ValueType));
    }
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<InfPcSapFuncInstanceParamFld> {
      /// <summary>
      /// The builder seeds its members from origin. The value member is set only when the origin's
      /// Option holds a literal, so an empty value leaves it unset.
      /// </summary>
      public Builder(InfPcSapFuncInstanceParamFld origin = null) 
        : base(origin) {
        if (origin != null) {
          this.name.Value = origin.Name;
          if (origin.Value.HasValue) {
            this.value.Value = origin.Value.Value;
          }
          this.valueType.Value = origin.ValueType;
        }
      }
      public override int TypeId {
        get {
          return InfPcConstants.SapFuncInstanceParamFld;
        }
      }
      private BaseBuilder.Member<InfPcLiteral> name;
      public InfPcLiteral Name {
        get {
          return name.Value;
        }
        set {
          // Name is required, so a null assignment throws at once instead of failing later at
          // build time.
          name.SetValue(value ?? throw new System.ArgumentNullException("value", "Name value can't be null."), this);
        }
      }
      public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref name);
      }
      public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral {
        name.SetBuilder(builder, this);
      }
      public MemberProxy<InfPcLiteral> GetNameSlot() {
        return CreateMemberProxy(this, static fc => ref fc.name);
      }
      private BaseBuilder.Member<InfPcLiteral> value;
      public InfPcLiteral Value {
        get {
          return value.Value;
        }
        set {
          // Unlike Name and ValueType, Value accepts null because the node's value is optional.
          this.value.SetValue(value, this);
        }
      }
      public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref value);
      }
      public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral {
        value.SetBuilder(builder, this);
      }
      public MemberProxy<InfPcLiteral> GetValueSlot() {
        return CreateMemberProxy(this, static fc => ref fc.value);
      }
      private BaseBuilder.Member<InfPcLiteral> valueType;
      public InfPcLiteral ValueType {
        get {
          return valueType.Value;
        }
        set {
          valueType.SetValue(value ?? throw new System.ArgumentNullException("value", "ValueType value can't be null."), this);
        }
      }
      public TBuilder GetValueTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode> {
        return GetBuilder(factory, ref valueType);
      }
      public void SetValueTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral {
        valueType.SetBuilder(builder, this);
      }
      public MemberProxy<InfPcLiteral> GetValueTypeSlot() {
        return CreateMemberProxy(this, static fc => ref fc.valueType);
      }
      /// <summary>
      /// For each member, a nested builder, if one is attached, takes priority over the stored
      /// literal. For value this is written out as Builder?.Build() ?? Value.
      /// </summary>
      protected override InfPcSapFuncInstanceParamFld BuildImpl() {
        // With an origin, the build goes through Copy so the origin's copy tracking is applied
        // using CopyTrackerToken.
        if (this.Origin != null) {
          return this.Origin.Copy(
            name: this.name.GetValue(),
            value: Option.New(this.value.Builder?.Build() ?? this.value.Value),
            valueType: this.valueType.GetValue(),
            trackerTokenSource: this.CopyTrackerToken);
        } else {
          // Without an origin, a null required member causes an ArgumentNullException from the
          // factory. The catch converts it into the builder's missing-member exception.
          try {
            return InfPcEmit.Instance.SapFuncInstanceParamFld(name: this.name.GetValue(), valueType: this.valueType.GetValue(), value: this.value.Builder?.Build() ?? this.value.Value);
          } catch (System.ArgumentNullException ex__) {
            throw GetMissingMemberException(ex__);
          }
        }
      }
    }
    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<InfPcSapFuncInstanceParamFld> {
      public override long Key {
        get { return uniqueKey; }
      }
      /// <summary>
      /// Returned by Key as this serializer's identifying value.
      /// </summary>
      private const long uniqueKey = 639276723730949823L;
      /// <summary>
      /// The children are written as Name, Value, ValueType. CreateObject reads them back in
      /// exactly this order, so changing one side means changing the other.
      /// </summary>
      protected override void WriteChildren(InfPcSapFuncInstanceParamFld node, SerializerContext ctx) {
        ctx.Write(node.Name);
        node.Value.Serialize(ctx);
        ctx.Write(node.ValueType);
      }
      /// <summary>
      /// Uses the __filler constructor, so the members are stored without the null validation that
      /// the other constructors apply.
      /// </summary>
      protected override InfPcSapFuncInstanceParamFld CreateObject(SerializerContext ctx) {
        return new InfPcSapFuncInstanceParamFld(
          name: (InfPcLiteral)ctx.Read(),
          value: Option<InfPcLiteral>.Read(ctx),
          valueType: (InfPcLiteral)ctx.Read(),
          __filler: 0);
      }
    }
  }
}
