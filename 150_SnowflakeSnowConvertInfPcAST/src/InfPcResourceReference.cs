/*
 * Defines a syntax-tree node with two literal children, Type and Name, that maps to a
 * RESOURCEREFERENCE XML element. ReadFrom builds it from the element's TYPE and NAME attributes,
 * and WriteTo writes those two attributes back. The nested Serializer writes the children in slot
 * order and reads them back in the same order. The internal constructors reject null members
 * through MemberValidation before handing off to protected constructors. The error-node
 * constructors leave both members unset. Builder keeps editable copies of the members and produces
 * a node either by copying its origin or through InfPcEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Xml;

namespace Snowflake.SnowConvert.InfPc.AST
{
#region Abstract Syntax Node class

/// <summary>
/// InfPcResourceReference derived from InfPcCompound.
/// </summary>
public class InfPcResourceReference : InfPcCompound
{

    /// <summary>
    /// Child in slot 0; the internal constructors guarantee it is non-null, while error nodes leave
    /// it null.
    /// </summary>
    public readonly InfPcLiteral Type;

    /// <summary>
    /// Child in slot 1; it is validated and left null under the same rules as Type.
    /// </summary>
    public readonly InfPcLiteral Name;


    #region Node identifier
    public new const string NodeName = "ResourceReference";
    #endregion
    #region Factory
    private static NodeFactory factory;

    /// <summary>
    /// Gets the factory that creates nodes of type InfPcResourceReference
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<InfPcResourceReference, InfPcResourceReference.Builder> Factory
    {
        // The factory is created on first access and the same instance is reused afterwards.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<InfPcResourceReference, InfPcResourceReference.Builder>
    {
        /// <summary>
        /// Error nodes made here carry only a location or raw text, so Type and Name stay null.
        /// </summary>
        protected override InfPcResourceReference CreateErrorNode(ref LocationInfo location)
        {
            return new InfPcResourceReference(ref location);
        }

        protected override InfPcResourceReference CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new InfPcResourceReference(text);
        }

        public override InfPcResourceReference.Builder CreateBuilder(InfPcResourceReference node)
        {
            return new InfPcResourceReference.Builder(node);
        }

    }
    #endregion

    #region Unique key
    /// <summary>
    /// Returned as Serializer.Key to tag this node type in serialized data.
    /// </summary>
    private const long uniqueKey = 639276723730831796L;
    #endregion

    #region Serializer
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<InfPcResourceReference>
    {
        public override long Key {
            get {
                return uniqueKey;
            }
        }
    
        /// <summary>
        /// The write order must match the reads in CreateObject: Type first, then Name.
        /// </summary>
        protected override void WriteChildren(InfPcResourceReference node, SerializerContext ctx)
        {
            ctx.Write(node.Type);
            ctx.Write(node.Name);
        }
    
        protected override InfPcResourceReference CreateObject(SerializerContext ctx)
        {
            // C# evaluates arguments left to right, so the first Read gives Type. The filler 0
            // selects the protected constructor, which skips null validation.
            return new InfPcResourceReference((InfPcLiteral) ctx.Read(), (InfPcLiteral) ctx.Read(), 0);
        }
    }
    #endregion

#region Serializers
public static InfPcResourceReference ReadFrom(XmlReader reader)
{
    InfPcLiteral type = null;
    InfPcLiteral name = null;
    // Each attribute value is converted to a literal before the switch. Any attribute other than
    // TYPE or NAME throws, and a missing attribute leaves its local null.
    for (var i = 0; i < reader.AttributeCount; ++i)
    {
        reader.MoveToAttribute(i);
        var value = InfPcEmit.Instance.LiteralFromString(reader.Value);
        switch (reader.Name)
        {
            case "TYPE":
                type = value;
                break;
            case "NAME":
                name = value;
                break;
            default:
                throw new InvalidOperationException("Unexpected attribute " + reader.Name);
        }
    }
    // Moving back to the element is needed so that IsEmptyElement describes the element and not
    // its last attribute.
    reader.MoveToElement();
    // A self-closing element has no end tag, so one Read moves the reader past it.
    if (reader.IsEmptyElement)
    {
        reader.Read();
        return InfPcEmit.Instance.ResourceReference(type, name);
    }

    // Otherwise the element must be a start tag followed directly by its end tag; a child element
    // makes ReadEndElement throw an XmlException.
    reader.ReadStartElement();
    reader.ReadEndElement();
    return InfPcEmit.Instance.ResourceReference(type, name);
}

public override void WriteTo(XmlWriter writer)
{
    writer.WriteStartElement("RESOURCEREFERENCE");
    {
        // Attributes are written as TYPE then NAME, but ReadFrom accepts them in either order.
        writer.WriteAttributeString("TYPE", this.Type.Value.AsString());
        writer.WriteAttributeString("NAME", this.Name.Value.AsString());
    }
    writer.WriteEndElement();
}
#endregion
#region Constructors

/// <summary>
/// The conditional expression runs MemberValidation before delegating. The method throws on null
/// and otherwise returns true, so type passes through unchanged.
/// </summary>
[ExcludeFromCodeCoverage]
internal InfPcResourceReference(InfPcLiteral type, InfPcLiteral name) : this(MemberValidation(type,name)?type:null ,name, 0)
{
}

[ExcludeFromCodeCoverage]
private static bool MemberValidation(InfPcLiteral type, InfPcLiteral name)
{
    // Type is checked first, so when both members are null the exception names "Type".
    string argument =
        type == null ? "Type" :
        name == null ? "Name" :
        null;
    if (argument != null)
    {
        throw new System.ArgumentNullException(argument, "InfPcResourceReference must not contain null members.");
    }
    return true;
}

/// <summary>
/// The unused int only gives this constructor a signature distinct from the validating internal
/// one; it stores its arguments without any check.
/// </summary>
[ExcludeFromCodeCoverage]
protected InfPcResourceReference(InfPcLiteral type, InfPcLiteral name, int __filler) : base(0)
{


    Type = type;
    Name = name;
}

/// <summary>
/// Uses the same validate-then-delegate pattern as the constructor above, but keeps the source
/// location.
/// </summary>
[ExcludeFromCodeCoverage]
internal InfPcResourceReference(InfPcLiteral type, InfPcLiteral name, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(type,name)?type:null ,name)
{
}

[ExcludeFromCodeCoverage]
protected InfPcResourceReference(ref Zenletia.Common.AST.LocationInfo locationInfo, InfPcLiteral type, InfPcLiteral name) : base(ref locationInfo, false)
{


    Type = type;
    Name = name;
}

/// <summary>
/// Lets a subclass mark a location-only node as an error or not; the members stay null.
/// </summary>
[ExcludeFromCodeCoverage]
protected InfPcResourceReference(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
{
}
[ExcludeFromCodeCoverage]
protected internal InfPcResourceReference(Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
{
}

[ExcludeFromCodeCoverage]
protected internal InfPcResourceReference(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
{
}

[ExcludeFromCodeCoverage]
protected InfPcResourceReference(Zenletia.Common.AST.PlainAtom node) : base(node)
{
}
#endregion

#region Methods
    [ExcludeFromCodeCoverage]
    protected override int AstType {
        get {
            return InfPcConstants.ResourceReference;
        }
    }
        
    /// <summary>
    /// Slot indexes follow the field order, 0 for Type and 1 for Name, matching SlotCount; any
    /// other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) 
    {
        if (index == 0) {
            return slot.Fill(this.Type);
        }
        if (index == 1) {
            return slot.Fill(this.Name);
        }
        throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
        get { return 2; }          
    }

    /// <summary>
    /// A null argument keeps the current member, so Copy cannot clear a member; for example
    /// Copy(name: n) keeps this.Type and replaces only Name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public InfPcResourceReference Copy(InfPcLiteral type = null, InfPcLiteral name = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = InfPcEmit.Instance.CreateResourceReference(
            type ?? this.Type,
            name ?? this.Name);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    } 

    /// <summary>
    /// Each child passes through ctx.Apply in slot order, and a new node is emitted from the
    /// results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return InfPcEmit.Instance.CreateResourceReference(
            ctx.Apply(this.Type),
            ctx.Apply(this.Name));
    }

#endregion

#region Abstract Syntax Tree Builder
/// <summary>
/// Builder for InfPcResourceReference
/// </summary>
[ExcludeFromCodeCoverage]
public class Builder : CompoundBuilder<InfPcResourceReference> {

    /// <summary>
    /// Holds either a value or a nested builder for the Type member.
    /// </summary>
    BaseBuilder.Member<InfPcLiteral> type;

    BaseBuilder.Member<InfPcLiteral> name;

    /// <summary>
    /// Starting from an origin seeds both members with its children, so BuildImpl can copy it
    /// later.
    /// </summary>
    public Builder(InfPcResourceReference origin = null) : base(origin) {
        if (origin != null) {
            type.Value = origin.Type;
            name.Value = origin.Name;
        }
    }
    public override int TypeId { get { return InfPcConstants.ResourceReference; } }

    public InfPcLiteral Type {
        get { return type.Value; }
        set {
            // The setter rejects null; an unset member can only come from never assigning it.
            var val = (value ?? throw new System.ArgumentNullException("value", "Type value can't be null."));
            type.SetValue(val,this);
        }
    }

    public TBuilder GetTypeBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral
                                        where TBuilder : BaseBuilder, IAstBuilder<TNode>{
        return this.GetBuilder(factory, ref type);
    }

    public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral{
        type.SetBuilder(builder,this);
    }

    public MemberProxy<InfPcLiteral> GetTypeSlot() {
        // The ref-returning lambda gives the proxy access to this builder's field itself rather
        // than to a snapshot of it.
        return BaseBuilder.CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.type);
    }
    public InfPcLiteral Name {
        get { return name.Value; }
        set {
            var val = (value ?? throw new System.ArgumentNullException("value", "Name value can't be null."));
            name.SetValue(val,this);
        }
    }

    public TBuilder GetNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral
                                        where TBuilder : BaseBuilder, IAstBuilder<TNode>{
        return this.GetBuilder(factory, ref name);
    }

    public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral{
        name.SetBuilder(builder,this);
    }

    public MemberProxy<InfPcLiteral> GetNameSlot() {
        return BaseBuilder.CreateMemberProxy<Builder, InfPcLiteral>(this, builder => ref builder.name);
    }
    /// <summary>
    /// When an origin exists, the node is built with Origin.Copy, so a member whose GetValue yields
    /// null falls back to the origin's value.
    /// </summary>
    protected override InfPcResourceReference BuildImpl() {
        if (this.Origin != null)
            return this.Origin.Copy(
            type.GetValue(),
            name.GetValue(),CopyTrackerToken);
        // Without an origin, an ArgumentNullException raised while emitting is replaced by the
        // exception from GetMissingMemberException.
        try
        {
            return InfPcEmit.Instance.ResourceReference(
            type.GetValue(),
            name.GetValue());
        }
        catch (ArgumentNullException argumentNullException)
        {
            throw GetMissingMemberException(argumentNullException);
        }
    }

}
#endregion
}
#endregion
}
