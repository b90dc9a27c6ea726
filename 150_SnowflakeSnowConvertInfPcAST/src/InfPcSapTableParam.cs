/*
 * Represents one SAPTABLEPARAM element as a tree node with two required literals, Name and Type,
 * and three optional ones, Def, IsOptional and Order. ReadFrom turns the element's attributes into
 * literals and builds the node through InfPcEmit, and WriteTo writes the same attributes back.
 * GetSlot exposes the five members as children in a fixed order 0 to 4, and the nested Serializer
 * writes and reads them in that same order. The nested Builder holds editable copies of the
 * members and makes a new node, either by copying an origin node or through InfPcEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Xml;

namespace Snowflake.SnowConvert.InfPc.AST
{
/// <summary>
/// InfPc Compound node.
/// </summary>
public class InfPcSapTableParam : InfPcCompound
{
    /// <summary>
    /// Name member.
    /// </summary>
    public readonly InfPcLiteral Name;

    /// <summary>
    /// Type member.
    /// </summary>
    public readonly InfPcLiteral Type;

    /// <summary>
    /// Def member.
    /// </summary>
    public readonly Option<InfPcLiteral> Def;

    /// <summary>
    /// IsOptional member.
    /// </summary>
    public readonly Option<InfPcLiteral> IsOptional;

    /// <summary>
    /// Order member.
    /// </summary>
    public readonly Option<InfPcLiteral> Order;


    /// <summary>
    /// The reader must be positioned on the element itself. Attributes may come in any order. If an
    /// attribute name repeats, the later value overwrites the earlier one.
    /// </summary>
    public static InfPcSapTableParam ReadFrom(XmlReader reader)
    {
        // Every local starts as null, so an attribute missing from the element stays null here.
        InfPcLiteral name = default, type = default, def = default, isOptional = default, order = default;
        for (var i = 0; i < reader.AttributeCount; i++)
        {
            // Moving to attribute i makes reader.Name and reader.Value refer to that attribute.
            reader.MoveToAttribute(i);
            var attrVal = InfPcEmit.Instance.LiteralFromString(reader.Value);
            switch (reader.Name)
            {
                case "NAME": name = attrVal; break;
                case "TYPE": type = attrVal; break;
                case "DEF": def = attrVal; break;
                case "ISOPTIONAL": isOptional = attrVal; break;
                case "ORDER": order = attrVal; break;
                // The switch compares names with case sensitivity, so a lowercase "name" also
                // lands here and stops the read.
                default: throw new InvalidOperationException("Unexpected attribute " + reader.Name);
            };
        }

        // Puts the reader back on the element, so IsEmptyElement and the later reads apply to the
        // element and not to its last attribute.
        reader.MoveToElement();
        // A self-closing element has no end tag, so one Read moves past it. ReadStartElement
        // followed by ReadEndElement would find no end tag to consume.
        if (reader.IsEmptyElement)
        {
            reader.Read();
            // An optional attribute that was not read is passed as the empty option. One that was
            // read is passed as its literal.
            return InfPcEmit.Instance.SapTableParam(name, type,
                (InfPcLiteral)(def != null ? def : Option<InfPcLiteral>.Empty),
                (InfPcLiteral)(isOptional != null ? isOptional : Option<InfPcLiteral>.Empty),
                (InfPcLiteral)(order != null ? order : Option<InfPcLiteral>.Empty));
        }
        // ReadEndElement skips whitespace and comments, but text or a child element inside
        // SAPTABLEPARAM makes it throw XmlException.
        reader.ReadStartElement();
        reader.ReadEndElement();
        return InfPcEmit.Instance.SapTableParam(name, type,
                (InfPcLiteral)(def != null ? def : Option<InfPcLiteral>.Empty),
                (InfPcLiteral)(isOptional != null ? isOptional : Option<InfPcLiteral>.Empty),
                (InfPcLiteral)(order != null ? order : Option<InfPcLiteral>.Empty));
    }

    /// <summary>
    /// NAME and TYPE are written without any check, by reading Name.Value and Type.Value. ReadFrom
    /// accepts the attributes in any order, so the fixed order written here reads back the same.
    /// </summary>
    public override void WriteTo(XmlWriter writer)
    {
        writer.WriteStartElement("SAPTABLEPARAM");
        writer.WriteAttributeString("NAME", Name.Value.AsString());
        writer.WriteAttributeString("TYPE", Type.Value.AsString());
        // IfSome runs the lambda only when the option holds a literal. An absent member therefore
        // writes no attribute at all, not an empty one.
        this.Def.IfSome(def => writer.WriteAttributeString("DEF", def.Value.AsString()));
        this.IsOptional.IfSome(isOptional => writer.WriteAttributeString("ISOPTIONAL", isOptional.Value.AsString()));
        this.Order.IfSome(order => writer.WriteAttributeString("ORDER", order.Value.AsString()));
        writer.WriteEndElement();
    }

    /// <summary>
    /// Creates a non-error InfPcSapTableParam.
    /// </summary>

    [ExcludeFromCodeCoverage]
    internal InfPcSapTableParam(InfPcLiteral name, InfPcLiteral type, Option<InfPcLiteral> def, Option<InfPcLiteral> isOptional, Option<InfPcLiteral> order) :
        this(MemberValidation(name, type)? name : default, type, def, isOptional, order, __filler: 0)
    { }
    /// <summary>
    /// Validations for the AST members.
    /// </summary>

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(InfPcLiteral name, InfPcLiteral type)
    {
        // Name is checked first. If both Name and Type are null, the exception names "Name".
        var nullMember = name is null ? "Name" : type is null ? "Type" : null;
        if (nullMember != null)
        {
            throw new System.ArgumentNullException(nullMember, @"InfPcSapTableParam must not contain null members.");
        }
        // Returning true lets the constructors call this inline in their ternary. The false branch
        // is not reached, because a failed check throws instead.
        return true;
    }

    /// <summary>
    /// Knows how to create an InfPcSapTableParam.
    /// </summary>

    [ExcludeFromCodeCoverage]
    protected InfPcSapTableParam(InfPcLiteral name, InfPcLiteral type, Option<InfPcLiteral> def, Option<InfPcLiteral> isOptional, Option<InfPcLiteral> order, int __filler) :
        base(0)
    {
        // Assigns the members without calling MemberValidation. Serializer.CreateObject reaches
        // this overload through the __filler argument, which only serves to tell it apart from the
        // validating constructor.
        Name = name;
        Type = type;
        Def = def;
        IsOptional = isOptional;
        Order = order;
    }
    /// <summary>
    /// Creates a non-error InfPcSapTableParam.
    /// </summary>
    /// <param name="locationInfo">Location of the source generating the node.</param>

    [ExcludeFromCodeCoverage]
    internal InfPcSapTableParam(InfPcLiteral name, InfPcLiteral type, Option<InfPcLiteral> def, Option<InfPcLiteral> isOptional, Option<InfPcLiteral> order,
        ref LocationInfo locationInfo) :
        this(ref locationInfo, MemberValidation(name, type)? name : default, type, def, isOptional, order)
    { }
    /// <summary>
    /// Knows how to create an InfPcSapTableParam.
    /// </summary>
    /// <param name="locationInfo">Location of the source generating the node.</param>

    [ExcludeFromCodeCoverage]
    protected InfPcSapTableParam(ref LocationInfo locationInfo, InfPcLiteral name, InfPcLiteral type, Option<InfPcLiteral> def, Option<InfPcLiteral> isOptional, Option<InfPcLiteral> order) :
        base(ref locationInfo, isError: false)
    {
        // Same assignments as the overload without a location, but the base receives the source
        // location and isError false.
        Name = name;
        Type = type;
        Def = def;
        IsOptional = isOptional;
        Order = order;
    }
    /// <summary>
    /// Knows how to create an InfPcSapTableParam node in error.
    /// </summary>

    [ExcludeFromCodeCoverage]
    protected InfPcSapTableParam(ref LocationInfo locationInfo, bool isError) :
        base(ref locationInfo, isError)
    { }
    /// <summary>
    /// Knows how to create an empty InfPcSapTableParam node.
    /// </summary>

    [ExcludeFromCodeCoverage]
    protected internal InfPcSapTableParam(Sequence<PlainAtom>text) : base(text)
    { }
    /// <summary>
    /// Knows how to create an empty InfPcSapTableParam node.
    /// </summary>

    [ExcludeFromCodeCoverage]
    protected internal InfPcSapTableParam(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
    /// <summary>
    /// Knows how to create an empty InfPcSapTableParam node.
    /// </summary>

    [ExcludeFromCodeCoverage]
    protected InfPcSapTableParam(PlainAtom node) : base(node) { }

    /// <summary>
    /// Numeric type identifier of this node.
    /// </summary>

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return InfPcConstants.SapTableParam;
    } }

    /// <summary>
    /// Access to the slot at the specified index.
    /// </summary>

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // The index order matches SlotCount (5) and the order used by Serializer. Name and Type
        // fill the slot directly, while the optional members fill it through Option.Fill.
        switch (index)
        {
            case 0: return slot.Fill(Name);
            case 1: return slot.Fill(Type);
            case 2: return Def.Fill(ref slot);
            case 3: return IsOptional.Fill(ref slot);
            case 4: return Order.Fill(ref slot);
            // Any index outside 0 to 4 is rejected.
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    /// <summary>
    /// Number of children of an InfPcSapTableParam.
    /// </summary>

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 5; } }
    /// <summary>
    /// Creates the factory on first access and keeps it in the static field for later calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<InfPcSapTableParam, Builder> Factory => factory ?? (factory = new NodeFactory());

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<InfPcSapTableParam, Builder>
    {
        /// <summary>
        /// Error nodes come from the constructors that pass isError true with a location, or that
        /// keep the raw text of the source.
        /// </summary>
        protected override InfPcSapTableParam CreateErrorNode(ref LocationInfo location) { return new InfPcSapTableParam(ref location); }
        protected override InfPcSapTableParam CreateErrorNode(Sequence<PlainAtom> text) { return new InfPcSapTableParam(text); }

        public override Builder CreateBuilder(InfPcSapTableParam node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// For each member, a null argument keeps this node's value. For example, Copy(name: n) changes
    /// only Name and keeps Type, Def, IsOptional and Order.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public InfPcSapTableParam Copy(InfPcLiteral name = null, InfPcLiteral type = null, Option<InfPcLiteral>? def = null, Option<InfPcLiteral>? isOptional = null, Option<InfPcLiteral>? order = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = InfPcEmit.Instance.CreateSapTableParam(
        name ?? this.Name,
        type ?? this.Type,
        def != null ? def.Value : this.Def,
        isOptional != null ? isOptional.Value : this.IsOptional,
        order != null ? order.Value : this.Order);
        // Records the link between this node and its copy, using the optional token source.
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Builds a new node from each member after ctx.Apply, passing them in declaration order.
        return InfPcEmit.Instance.CreateSapTableParam(
        ctx.Apply(Name),
        ctx.Apply(Type),
        ctx.Apply(Def),
        ctx.Apply(IsOptional),
        ctx.Apply(Order));
    }
    public const string NodeName = "SapTableParam";

    /// <summary>
    /// Identifies this node type's serialized form. Serializer returns it as its Key.
    /// </summary>
    private const long uniqueKey = 639276723730973815L;

    [ExcludeFromCodeCoverage]
    [ExportAttribute(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<InfPcSapTableParam>
    {
        /// <summary>
        /// Implements <see cref="Zenletia.Common.Serialization.ISerializerDelegate.Key" />.
        /// </summary>

        public override long Key { get { return uniqueKey; } }

        /// <summary>
        /// The write order must match CreateObject's read order: Name, Type, Def, IsOptional,
        /// Order. Reordering either one alone would assign values to the wrong members.
        /// </summary>
        protected override void WriteChildren(InfPcSapTableParam node, SerializerContext ctx)
        {
            ctx.Write(node.Name);
            ctx.Write(node.Type);
            node.Def.Serialize(ctx);
            node.IsOptional.Serialize(ctx);
            node.Order.Serialize(ctx);
        }

        /// <summary>
        /// C# evaluates arguments left to right, so the two ctx.Read calls and the three Option
        /// reads consume the stream in the order WriteChildren produced it.
        /// </summary>
        protected override InfPcSapTableParam CreateObject(SerializerContext ctx) { return new InfPcSapTableParam((InfPcLiteral)ctx.Read(), (InfPcLiteral)ctx.Read(), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), Option<InfPcLiteral>.Read(ctx), __filler: 0); }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<InfPcSapTableParam>
    {
        /// <summary>
        /// Seeds the builder from origin. An optional member is set only when the origin has a
        /// value, so absent ones stay unset.
        /// </summary>
        public Builder(InfPcSapTableParam origin = null) : base(origin)
        {
            if (origin != null)
            {
                this.name.Value = origin.Name;
                this.type.Value = origin.Type;
                if (origin.Def.HasValue)
                    this.def.Value = origin.Def.Value;
                if (origin.IsOptional.HasValue)
                    this.isOptional.Value = origin.IsOptional.Value;
                if (origin.Order.HasValue)
                    this.order.Value = origin.Order.Value;
            }
        }

        private Member<InfPcLiteral> name;

        private Member<InfPcLiteral> type;

        private Member<InfPcLiteral> def;

        private Member<InfPcLiteral> isOptional;

        private Member<InfPcLiteral> order;

        public override int TypeId => InfPcConstants.SapTableParam;

        /// <summary>
        /// A null Name is rejected at once, whereas the Def, IsOptional and Order setters accept
        /// null.
        /// </summary>
        public InfPcLiteral Name { get { return this.name.Value; } set { this.name.SetValue(value ?? throw new ArgumentNullException(nameof(value), @"Name value can't be null."), this); } }
        /// <summary>
        /// Returns a nested builder for the Name member through GetBuilder, which gets the field by
        /// reference.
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
        /// The ref-returning lambda lets the proxy read and write this builder's own name field.
        /// </summary>
        public MemberProxy<InfPcLiteral> GetNameSlot()
        {
            return CreateMemberProxy(this, builder => ref builder.name);
        }
        /// <summary>
        /// Type follows the same rule as Name and refuses null.
        /// </summary>
        public InfPcLiteral Type { get { return this.type.Value; } set { this.type.SetValue(value ?? throw new ArgumentNullException(nameof(value), @"Type value can't be null."), this); } }
        public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.type);
        }
        public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
        {
            this.type.SetBuilder(builder, this);
        }
        public MemberProxy<InfPcLiteral> GetTypeSlot()
        {
            return CreateMemberProxy(this, builder => ref builder.type);
        }
        /// <summary>
        /// Null is accepted here and leaves Def without a value.
        /// </summary>
        public InfPcLiteral Def { get { return this.def.Value; } set { this.def.SetValue(value, this); } }
        public TBuilder GetDefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.def);
        }
        public void SetDefBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
        {
            this.def.SetBuilder(builder, this);
        }
        public MemberProxy<InfPcLiteral> GetDefSlot()
        {
            return CreateMemberProxy(this, builder => ref builder.def);
        }
        /// <summary>
        /// Null is accepted here and leaves IsOptional without a value.
        /// </summary>
        public InfPcLiteral IsOptional { get { return this.isOptional.Value; } set { this.isOptional.SetValue(value, this); } }
        public TBuilder GetIsOptionalBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.isOptional);
        }
        public void SetIsOptionalBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
        {
            this.isOptional.SetBuilder(builder, this);
        }
        public MemberProxy<InfPcLiteral> GetIsOptionalSlot()
        {
            return CreateMemberProxy(this, builder => ref builder.isOptional);
        }
        /// <summary>
        /// Null is accepted here and leaves Order without a value.
        /// </summary>
        public InfPcLiteral Order { get { return this.order.Value; } set { this.order.SetValue(value, this); } }
        public TBuilder GetOrderBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.order);
        }
        public void SetOrderBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
        {
            this.order.SetBuilder(builder, this);
        }
        public MemberProxy<InfPcLiteral> GetOrderSlot()
        {
            return CreateMemberProxy(this, builder => ref builder.order);
        }

        /// <summary>
        /// For each optional member, a nested builder, if set, wins over a directly assigned value.
        /// </summary>
        protected override InfPcSapTableParam BuildImpl()
        {
            // With an origin, the build goes through Copy, where a null argument keeps the
            // origin's value. The copy is tracked with this builder's CopyTrackerToken.
            if (Origin != null)
            {
                return this.Origin.Copy(
                    name.GetValue(),
                    type.GetValue(),
                    this.def.Builder?.Build() ?? this.def.Value,
                    this.isOptional.Builder?.Build() ?? this.isOptional.Value,
                    this.order.Builder?.Build() ?? this.order.Value,
                    trackerTokenSource: this.CopyTrackerToken);
            }

            // Without an origin, the node is created fresh through InfPcEmit.
            try
            {
                return InfPcEmit.Instance.SapTableParam(
                    name.GetValue(),
                    type.GetValue(),
                    this.def.Builder?.Build() ?? this.def.Value,
                    this.isOptional.Builder?.Build() ?? this.isOptional.Value,
                    this.order.Builder?.Build() ?? this.order.Value);
            }
            catch (ArgumentNullException e)
            {
            	// Any ArgumentNullException raised while creating the node is turned into the
            	// exception from GetMissingMemberException.
            	throw GetMissingMemberException(e);
            }
        }
    }

}
}
