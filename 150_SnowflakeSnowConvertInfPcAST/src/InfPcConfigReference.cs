/*
 * Builds, writes and serializes an immutable syntax node for a configuration reference. The node
 * holds two literal members and a sequence of attribute child nodes. ReadFrom consumes an
 * element's REFOBJECTNAME and TYPE attributes and its ATTRIBUTE children, then creates the node
 * through InfPcEmit, and WriteTo writes the same members back as a CONFIGREFERENCE element. The
 * public-facing constructors reject null members before any field is set, while the error-node
 * constructors leave the members unset. Builder keeps editable copies of the members and either
 * copies its origin node or creates a new one, and Serializer writes and reads the three members
 * in one fixed order.
 */
using System;
using System.Collections.Immutable;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Xml;
using System.Collections.Generic;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.SnowConvert.InfPc.AST {
  public class InfPcConfigReference: InfPcCompound {
    public readonly InfPcLiteral RefObjectName;
    public readonly InfPcLiteral Type;
    public readonly Sequence<InfPcAttribute> Attributes;
    public const string NodeName = "ConfigReference";
    /// <summary>
    /// Expects the reader to be on the element's start tag, and leaves it on the node after the
    /// element's end. A missing attribute leaves its local null, and that null is passed on to the
    /// emitter as it is.
    /// </summary>
    public static InfPcConfigReference ReadFrom(XmlReader reader) {
      InfPcLiteral @refobjectname = null;
      InfPcLiteral @type = null;
      List<InfPcAttribute> @attributes;
      // Every attribute value is turned into a literal before its name is checked, and any name
      // other than the two known ones throws.
      for (int i = 0; i < reader.AttributeCount; i++) {
        reader.MoveToAttribute(i);
        InfPcLiteral value = InfPcEmit.Instance.LiteralFromString(reader.Value);
        switch (reader.Name) {
          case "REFOBJECTNAME":
            @refobjectname = value;
            break;
          case "TYPE":
            @type = value;
            break;
          default:
            throw new InvalidOperationException("Unexpected attribute " + reader.Name);
        }
      }
      // Returns from the last attribute to the element itself, so that IsEmptyElement and Read act
      // on the element rather than on an attribute.
      reader.MoveToElement();
      @attributes = new List<InfPcAttribute>();
      // A self-closing element has no end tag, so the child loop is skipped and the Read below
      // moves straight past it.
      if (!reader.IsEmptyElement) {
        reader.Read();
        while (reader.NodeType != XmlNodeType.EndElement) {
          // This branch never calls Read itself, so the loop relies on InfPcAttribute.ReadFrom
          // moving past the whole child element; otherwise it would read the same child forever.
          if (reader.NodeType == XmlNodeType.Element) {
            switch (reader.Name) {
              case "ATTRIBUTE":
                @attributes.Add(InfPcAttribute.ReadFrom(reader));
                break;
              default:
                throw new InvalidOperationException("Unexpected element " + reader.Name);
            }
          }
          else {
            // Whitespace, text and comment nodes between children are skipped one node at a time.
            reader.Read();
          }
        }
      }
      // Consumes the end tag, or the self-closing element, so the caller continues after this
      // element.
      reader.Read();
      return InfPcEmit.Instance
        .ConfigReference(@refobjectname, @type, @attributes.ToArray());
    }
    /// <summary>
    /// Attribute children are written in sequence order, after the two XML attributes.
    /// </summary>
    public override void WriteTo(XmlWriter writer) {
      writer.WriteStartElement("CONFIGREFERENCE");
      writer.WriteAttributeString("REFOBJECTNAME", RefObjectName.Value.AsString());
      writer.WriteAttributeString("TYPE", Type.Value.AsString());
      foreach(InfPcAttribute attribute in Attributes) {
        attribute.WriteTo(writer);
      }
      writer.WriteEndElement();
    }
    /// <summary>
    /// MemberValidation runs as part of the chained argument, so it throws before the base
    /// constructor runs. It returns true, so refObjectName passes through unchanged. The extra 0
    /// selects the unvalidated overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal InfPcConfigReference(InfPcLiteral refObjectName, InfPcLiteral type, Sequence<InfPcAttribute> attributes)
      : this(MemberValidation(refObjectName, type, attributes) ? refObjectName : null, type, attributes, 0) { }
    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(InfPcLiteral refObjectName, InfPcLiteral type, Sequence<InfPcAttribute> attributes) {
      // Only the first null member is reported, in field order. For example, if both refObjectName
      // and type are null, the exception names "RefObjectName".
      string paramName = refObjectName is null ? "RefObjectName" :
        type is null ? "Type" :
        attributes is null ? "Attributes" :
        null;
      if (paramName != null)
        throw new ArgumentNullException(paramName, "InfPcConfigReference must not contain null members.");
      return true;
    }
    
    /// <summary>
    /// The __filler parameter only gives this overload a distinct signature. It does no null check,
    /// and Serializer.CreateObject uses it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfPcConfigReference(InfPcLiteral refObjectName, InfPcLiteral type, Sequence<InfPcAttribute> attributes, int __filler)
      : base(0) {
      this.RefObjectName = refObjectName;
      this.Type = type;
      this.Attributes = attributes;
    }
    
    [ExcludeFromCodeCoverage]
    internal InfPcConfigReference(InfPcLiteral refObjectName, InfPcLiteral type, Sequence<InfPcAttribute> attributes, ref LocationInfo locationInfo)
      : this(ref locationInfo, MemberValidation(refObjectName, type, attributes) ? refObjectName : null, type, attributes) { }
    
    [ExcludeFromCodeCoverage]
    protected InfPcConfigReference(ref LocationInfo locationInfo, InfPcLiteral refObjectName, InfPcLiteral type, Sequence<InfPcAttribute> attributes)
      : base(ref locationInfo, false) {
        this.RefObjectName = refObjectName;
        this.Type = type;
        this.Attributes = attributes;
    }
    
    /// <summary>
    /// Error-node constructors set no members, so RefObjectName, Type and Attributes stay null on
    /// such nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfPcConfigReference(ref LocationInfo locationInfo, bool isError)
      : base(ref locationInfo, isError) {
    }
    
    [ExcludeFromCodeCoverage]
    protected internal InfPcConfigReference(Sequence<PlainAtom> text)
      : base(text) {
    }
    
    /// <summary>
    /// Always marks the node as an error. NodeFactory uses it for error nodes built from a
    /// location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal InfPcConfigReference(ref LocationInfo locationInfo)
      : base(ref locationInfo, true) {
    }
    
    [ExcludeFromCodeCoverage]
    protected InfPcConfigReference(PlainAtom node)
      : base(node) {
    }
    
    /// <summary>
    /// Must match the indices that GetSlot handles, 0 to 2.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) => index switch {
      0 => slot.Fill(RefObjectName)
      ,1 => slot.Fill(Type)
      ,2 => Attributes.Fill(ref slot)
      ,_ => throw new ArgumentException("Index out of bounds"),
    };
    [ExcludeFromCodeCoverage]
    protected override int AstType => InfPcConstants.ConfigReference;
    private static NodeFactory factory;
    
    /// <summary>
    /// Created on first access and cached in the static factory field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<InfPcConfigReference, Builder> Factory => factory ?? (factory = new NodeFactory());
    
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<InfPcConfigReference, Builder> {
      protected override InfPcConfigReference CreateErrorNode(ref LocationInfo location) {
        return new InfPcConfigReference(ref location);
      }
      protected override InfPcConfigReference CreateErrorNode(Sequence<PlainAtom> text) {
        return new InfPcConfigReference(text);
      }
      public override Builder CreateBuilder(InfPcConfigReference node) {
        return new Builder(node);
      }
    }
    
    /// <summary>
    /// A null argument means "keep this node's value", so Copy can't set a member to null.
    /// TrackCopy links the new node to this one.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public InfPcConfigReference Copy(InfPcLiteral refObjectName = null, InfPcLiteral type = null, Sequence<InfPcAttribute> attributes = null, ICopyTrackerTokenSource trackerTokenSource = null) {
      InfPcConfigReference node = InfPcEmit.Instance.CreateConfigReference(refObjectName ?? this.RefObjectName, type ?? this.Type, attributes ?? this.Attributes);
      TrackCopy(node, trackerTokenSource);
      return node;
    }
    
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
      // Each member, the attribute sequence included, goes through the replacer context before a
      // new node is created.
      return InfPcEmit.Instance.CreateConfigReference(ctx.Apply(this.RefObjectName), ctx.Apply(this.Type), ctx.Apply(this.Attributes));
    }
    
    [ExcludeFromCodeCoverage]
    [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<InfPcConfigReference> {
      /// <summary>
      /// The constant identifies this node type to the serializer.
      /// </summary>
      public override long Key => uniqueKey;
      
      protected override void WriteChildren(InfPcConfigReference node, SerializerContext ctx) {
        ctx.Write(node.RefObjectName);
        ctx.Write(node.Type);
        node.Attributes.Serialize(ctx);
      }
      
      protected override InfPcConfigReference CreateObject(SerializerContext ctx) {
        // C# evaluates arguments left to right, so the reads match WriteChildren's order: name,
        // then type, then attributes. The filler constructor skips null validation.
        return new InfPcConfigReference((InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), Sequence<InfPcAttribute>.Read(ctx), 0);
      }
    }
    private const long uniqueKey = 639276723730727344L;
    
    /// <summary>Provides an API to replace InfPcConfigReference nodes.</summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<InfPcConfigReference> {
      /// <summary>
      /// With no origin, the members stay at their defaults until set, and BuildImpl then builds a
      /// fresh node.
      /// </summary>
      public Builder(InfPcConfigReference origin = null)
        : base(origin) {
        if (origin != null) {
          refObjectName.Value = origin.RefObjectName;
          type.Value = origin.Type;
          attributes = origin.Attributes;
        }
      }
      public override int TypeId {
        get {
          return InfPcConstants.ConfigReference;
        }
      }
      
      private Member<InfPcLiteral> refObjectName;
      
      /// <summary>Gets or sets the value of the builder refObjectName member.</summary>
      ///
      /// <exception cref="System.ArgumentNullException">On set, a null value is passed.</exception>
      public InfPcLiteral RefObjectName {
        get {
          return this.refObjectName.Value;
        }
        set {
          // The throw expression rejects null before SetValue runs, so a null member can come only
          // from a builder that never set it.
          this.refObjectName.SetValue(value ?? throw new ArgumentNullException("value", "RefObjectName value can't be null."), this);
        }
      }
      
      /// <summary>Gets the refObjectName member builder.</summary>
      public TBuilder GetRefObjectNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref refObjectName);
      }
      /// <summary>Sets a builder for the refObjectName member.</summary>
      ///
      /// <param name="builder">The builder to set</param>
      public void SetRefObjectNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : InfPcLiteral {
        refObjectName.SetBuilder(builder, this);
      }
      public Zenletia.Common.AST.MemberProxy<InfPcLiteral> GetRefObjectNameSlot() {
        // The lambda returns a reference to the field, so the proxy reads and writes the builder's
        // own member rather than a copy.
        return BaseBuilder.CreateMemberProxy<Builder, InfPcLiteral>(this, (builder)=>ref builder.refObjectName);
      }

      private Member<InfPcLiteral> type;
      
      /// <summary>Gets or sets the value of the builder type member.</summary>
      ///
      /// <exception cref="System.ArgumentNullException">On set, a null value is passed.</exception>
      public InfPcLiteral Type {
        get {
          return this.type.Value;
        }
        set {
          this.type.SetValue(value ?? throw new ArgumentNullException("value", "Type value can't be null."), this);
        }
      }
      
      /// <summary>Gets the type member builder.</summary>
      public TBuilder GetTypeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode> {
        return GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref type);
      }
      /// <summary>Sets a builder for the type member.</summary>
      ///
      /// <param name="builder">The builder to set</param>
      public void SetTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : InfPcLiteral {
        type.SetBuilder(builder, this);
      }
      public Zenletia.Common.AST.MemberProxy<InfPcLiteral> GetTypeSlot() {
        return BaseBuilder.CreateMemberProxy<Builder, InfPcLiteral>(this, (builder)=>ref builder.type);
      }

      private Zenletia.Common.AST.Sequence<InfPcAttribute> attributes;
      
      private SequenceBuilder<InfPcAttribute> attributesBuilder;
      
      /// <summary>Gets the builder for attributes. If the Sequence wasn't already
      ///          associated to a builder a new builder is created interally.</summary>
      public SequenceBuilder<InfPcAttribute> AttributesBuilder => attributesBuilder ?? (attributesBuilder = CreateSequenceBuilder(attributes));
      
      /// <summary>Read/write access to the list of InfPcAttribute nodes that
      ///          compose the Sequence.</summary>
      public Zenletia.Common.AST.Sequence<InfPcAttribute> Attributes {
        get => attributes;
        // Dropping the sequence builder makes BuildImpl use the newly assigned sequence instead of
        // edits made through an older builder.
        set {
          attributes = value;
          SetModified();
          attributesBuilder = null;
        }
      }
      
      /// <summary>
      /// A pending sequence builder takes precedence over the plain attributes field. With an
      /// origin, Copy treats null member values as "keep the origin's value".
      /// </summary>
      protected override InfPcConfigReference BuildImpl() {
        if (Origin != null) {
          return Origin.Copy(
            refObjectName: this.refObjectName.GetValue(),
            type: this.type.GetValue(),
            attributes: this.attributesBuilder?.Build() ?? attributes,
            trackerTokenSource: this.CopyTrackerToken);
        }
        // With no origin, a member that was never set reaches the emitter as null. The resulting
        // ArgumentNullException is turned into the builder's missing-member exception.
        try {
          return InfPcEmit.Instance.ConfigReference(this.refObjectName.GetValue(), this.type.GetValue(), this.attributesBuilder?.Build() ?? attributes);
        }
        catch (ArgumentNullException ex) {
          throw GetMissingMemberException(ex);
        }
      }
    }
  }
}
