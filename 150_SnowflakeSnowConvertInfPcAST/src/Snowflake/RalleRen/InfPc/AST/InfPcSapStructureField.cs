/*
 * An immutable syntax-tree node for one SAP structure field. It holds a required name and data
 * type literal and optional precision, scale and order literals. ReadFrom builds it from an XML
 * element's attributes, and WriteTo writes it back as a SAPSTRUCTUREFIELD element. The nested
 * Serializer stores the five children in a fixed order, and Builder lets callers change members
 * and then produce a fresh node through InfPcEmit or Copy. The internal constructors reject a null
 * name or data type before delegating to protected constructors that assign the fields, while the
 * error-node constructors leave every field at its default.
 */
namespace Snowflake.SnowConvert.InfPc.AST;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

public class InfPcSapStructureField : InfPcCompound
{
    /// <summary>
    /// Required member exposed as slot 0. The validating constructors never leave it null, but
    /// error nodes do.
    /// </summary>
    public readonly InfPcLiteral Name;
    public readonly InfPcLiteral DataType;
    /// <summary>
    /// Optional member. WriteTo emits its attribute only when a value is present, and the
    /// serializer round-trips it through Option.Serialize and Option.Read.
    /// </summary>
    public readonly Option<InfPcLiteral> Precision;
    public readonly Option<InfPcLiteral> Scale;
    public readonly Option<InfPcLiteral> Order;
    public const string NodeName = "SapStructureField";
    /// <summary>
    /// Cached by the Factory property on first access and shared by every instance.
    /// </summary>
    private static NodeFactory? factory;

    /// <summary>
    /// Expects the reader on the element's start tag and leaves it just past the whole element.
    /// Each attribute becomes a literal, and any attribute other than the five known names throws
    /// InvalidOperationException. Absent optional attributes become Option.Empty; absent Name or
    /// DataType are passed on as null.
    /// </summary>
    public static InfPcSapStructureField ReadFrom(System.Xml.XmlReader reader)
    {
        InfPcLiteral? name = null;
        InfPcLiteral? dataType = null;
        InfPcLiteral? precision = null;
        InfPcLiteral? scale = null;
        InfPcLiteral? order = null;
        for (var i = 0; i < reader.AttributeCount; i++)
        {
            reader.MoveToAttribute(i);
            // The value is converted before its name is checked, so an unknown attribute's value
            // is parsed before the exception is thrown.
            var value = InfPcEmit.Instance.LiteralFromString(reader.Value);
            switch(reader.Name)
            {
                case "Name":
                    name = value;
                    break;
                case "DataType":
                    dataType = value;
                    break;
                case "Precision":
                    precision = value;
                    break;
                case "Scale":
                    scale = value;
                    break;
                case "Order":
                    order = value;
                    break;
                default: throw new System.InvalidOperationException("Unexpected attribute " + reader.Name);
            }
        }

        // The attribute loop leaves the reader on the last attribute, and IsEmptyElement only
        // reports correctly once the reader is back on the element node.
        reader.MoveToElement();
        if (reader.IsEmptyElement)
        {
            // A self-closing element has no end tag, so one Read moves past it; calling
            // ReadEndElement here would fail.
            reader.Read();
            return InfPcEmit.Instance.CreateSapStructureField(name!, dataType!, precision ?? Option<InfPcLiteral>.Empty, scale ?? Option<InfPcLiteral>.Empty, order ?? Option<InfPcLiteral>.Empty);
        }

        reader.Read(); // Read past start element.

        // Any child element or text inside the field makes ReadEndElement throw an XmlException,
        // so only empty content is accepted.
        reader.ReadEndElement(); // Read end element.
        return InfPcEmit.Instance.CreateSapStructureField(name!, dataType!, precision ?? Option<InfPcLiteral>.Empty, scale ?? Option<InfPcLiteral>.Empty, order ?? Option<InfPcLiteral>.Empty);
    }

    /// <summary>
    /// Name and DataType attributes are always written; Precision, Scale and Order follow in that
    /// order and only when present. For example, a field with only precision set yields three
    /// attributes.
    /// </summary>
    public override void WriteTo(System.Xml.XmlWriter writer)
    {
        writer.WriteStartElement("SAPSTRUCTUREFIELD");
        writer.WriteAttributeString("Name", Name!.Value.AsString());
        writer.WriteAttributeString("DataType", DataType!.Value.AsString());
        Precision.IfSome(precision => {writer.WriteAttributeString("Precision", precision.Value.AsString()); });
        Scale.IfSome(scale => {writer.WriteAttributeString("Scale", scale.Value.AsString()); });
        Order.IfSome(order => {writer.WriteAttributeString("Order", order.Value.AsString()); });
        writer.WriteEndElement();
    }

    /// <summary>
    /// Validation runs inside the constructor initializer, so a null name or data type throws
    /// ArgumentNullException before any field is assigned. The trailing 0 selects the unvalidated
    /// protected overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal InfPcSapStructureField(InfPcLiteral name, InfPcLiteral dataType, Option<InfPcLiteral> precision, Option<InfPcLiteral> scale, Option<InfPcLiteral> order)
        : this(MemberValidation(name, dataType) ? name : null, dataType, precision, scale, order, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(InfPcLiteral name, InfPcLiteral dataType)
    {
        // Name is checked first, so when both members are null the exception reports Name.
        var paramName = name is null
            ? nameof (Name)
            : (dataType is null
                ? nameof (DataType)
                : null);
        if (paramName is not null)
            throw new ArgumentNullException(paramName, "InfPcSapStructureField must not contain null members.");
        return true;
    }

    /// <summary>
    /// Assigns members without validation. The int parameter only separates this overload's
    /// signature from the internal five-argument one, and the serializer's CreateObject calls it
    /// directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfPcSapStructureField(InfPcLiteral name, InfPcLiteral dataType, Option<InfPcLiteral> precision, Option<InfPcLiteral> scale, Option<InfPcLiteral> order, int __filler)
        : base(0)
    {
        Name = name;
        DataType = dataType;
        Precision = precision;
        Scale = scale;
        Order = order;
    }

    /// <summary>
    /// Same validation as the other internal constructor, but it records the given source location
    /// instead of using the base's zero argument.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal InfPcSapStructureField(InfPcLiteral name, InfPcLiteral dataType, Option<InfPcLiteral> precision, Option<InfPcLiteral> scale, Option<InfPcLiteral> order, ref LocationInfo locationInfo)
    : this(ref locationInfo, MemberValidation(name, dataType) ? name : null, dataType, precision, scale, order)
    {
    }

    /// <summary>
    /// Unvalidated counterpart that passes false for the base error flag, so the node counts as a
    /// normal node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfPcSapStructureField(ref LocationInfo locationInfo, InfPcLiteral name, InfPcLiteral dataType, Option<InfPcLiteral> precision, Option<InfPcLiteral> scale, Option<InfPcLiteral> order)
        : base(ref locationInfo, false)
    {
        Name = name;
        DataType = dataType;
        Precision = precision;
        Scale = scale;
        Order = order;
    }

    /// <summary>
    /// Lets derived types choose the error flag while leaving every member at its default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected InfPcSapStructureField(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Error node built from raw text. NodeFactory uses it when a field cannot be parsed into
    /// members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal InfPcSapStructureField(Sequence<PlainAtom> text)
        : base(text)
    {
    }

    /// <summary>
    /// Always marks the node as an error and leaves members unset; NodeFactory uses it for
    /// location-only errors.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal InfPcSapStructureField(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected InfPcSapStructureField(PlainAtom node)
#pragma warning disable IDE0008
        : base(node)
#pragma warning restore IDE0008
    {
    }

    /// <summary>
    /// Same constant as Builder.TypeId, which ties nodes and builders of this kind together.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return InfPcConstants.SapStructureField; }
    }

    /// <summary>
    /// Slot indexes follow the serializer's write order: 0 is Name, 1 is DataType, and 2 to 4 are
    /// the optionals, which fill through Option.Fill. Any index outside 0 to 4 throws
    /// ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        return index switch
        {
            0 => slot.Fill(Name),
            1 => slot.Fill(DataType),
            2 => Precision.Fill(ref slot),
            3 => Scale.Fill(ref slot),
            4 => Order.Fill(ref slot),
            _ => throw new ArgumentException("Index out of bounds"),
        };
    }

    /// <summary>
    /// Must equal the number of cases GetSlot handles.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            return 5;
        }

    }
    
    [ExcludeFromCodeCoverage]
    public static Factory<InfPcSapStructureField, Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// A null argument keeps the current value, so Copy() clones the node. Passing Option.Empty
    /// explicitly clears an optional member. TrackCopy links the new node to this one through the
    /// optional token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public InfPcSapStructureField Copy(InfPcLiteral? name = null, InfPcLiteral? dataType = null, Option<InfPcLiteral>? precision = null, Option<InfPcLiteral>? scale = null, Option<InfPcLiteral>? order = null, Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = null)
    {
        var newNode = InfPcEmit.Instance.CreateSapStructureField(name ?? Name, dataType ?? DataType, precision ?? Precision, scale ?? Scale, order ?? Order);
        TrackCopy(newNode, trackerTokenSource);
        return newNode;
    }

    /// <summary>
    /// Runs the context over all five members and builds a new node from the results, leaving this
    /// node unchanged.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        return InfPcEmit.Instance.CreateSapStructureField(ctx.Apply(Name), ctx.Apply(DataType), ctx.Apply(Precision), ctx.Apply(Scale), ctx.Apply(Order));
    }

    /// <summary>
    /// Supplies error nodes and builders for the shared Factory property.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<InfPcSapStructureField, Builder>
    {
        protected override InfPcSapStructureField CreateErrorNode(ref LocationInfo location)
        {
            return new InfPcSapStructureField(ref location);
        }

        protected override InfPcSapStructureField CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new InfPcSapStructureField(text);
        }

        public override Builder CreateBuilder(InfPcSapStructureField node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Returned as the Serializer's Key to identify this node type in serialized data; changing it
    /// breaks reading data written earlier.
    /// </summary>
    private const long uniqueKey = 639276723730968330L;
        
    /// <summary>
    /// Exported through MEF as an ISerializerDelegate, so it is discovered by composition rather
    /// than called by name.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof (ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<InfPcSapStructureField>
    {
        public override long Key
        {
            get { return InfPcSapStructureField.uniqueKey; }
        }
        
        /// <summary>
        /// CreateObject reads members back in exactly this order, so the two methods must change
        /// together.
        /// </summary>
        protected override void WriteChildren(InfPcSapStructureField node, SerializerContext ctx)
        {
            ctx.Write(node.Name);
            ctx.Write(node.DataType);
            node.Precision.Serialize(ctx);
            node.Scale.Serialize(ctx);
            node.Order.Serialize(ctx);
        }

        /// <summary>
        /// Uses the filler constructor, so deserialized data is not checked for null required
        /// members.
        /// </summary>
        protected override InfPcSapStructureField CreateObject(SerializerContext ctx)
        {
            return new InfPcSapStructureField(
            (InfPcLiteral) ctx.Read(), 
            (InfPcLiteral) ctx.Read(), 
            Option<InfPcLiteral>.Read(ctx), 
            Option<InfPcLiteral>.Read(ctx), 
            Option<InfPcLiteral>.Read(ctx), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<InfPcSapStructureField>
    {
        /// <summary>
        /// Seeds the builder from an existing node. Optional members are copied only when present,
        /// so absent ones stay unset and are built as absent.
        /// </summary>
        public Builder(InfPcSapStructureField? origin = null) : base(origin)
        {
            if (origin is null)
                return;
            name.Value = origin.Name;
            dataType.Value = origin.DataType;
            if (origin.Precision.HasValue)
            {
                precision.Value = origin.Precision.Value;
            }
            if (origin.Scale.HasValue)
            {
                scale.Value = origin.Scale.Value;
            }
            if (origin.Order.HasValue)
            {
                order.Value = origin.Order.Value;
            }
        }

        public override int TypeId
        {
            get { return InfPcConstants.SapStructureField; }
        }

        private BaseBuilder.Member<InfPcLiteral> name;
        public InfPcLiteral Name
        {
            get { return name.Value; }
            // Required members refuse null here, whereas the optional setters below accept it.
            set { name.SetValue(value is null ? throw new ArgumentNullException(nameof(value), "Name value can't be null.") : value, this); }
        }

        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref name);
        }

        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
        {
            name.SetBuilder(builder, this);
        }

        public MemberProxy<InfPcLiteral> GetNameSlot()
        {
            return CreateMemberProxy(this, m => ref m.name);
        }

        private BaseBuilder.Member<InfPcLiteral> dataType;
        public InfPcLiteral DataType
        {
            get { return dataType.Value; }
            set { dataType.SetValue(value is null ? throw new ArgumentNullException(nameof(value), "DataType value can't be null.") : value, this); }
        }

        public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref dataType);
        }

        public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
        {
            dataType.SetBuilder(builder, this);
        }

        public MemberProxy<InfPcLiteral> GetDataTypeSlot()
        {
            return CreateMemberProxy(this, m => ref m.dataType);
        }

        private BaseBuilder.Member<InfPcLiteral> precision;
        public InfPcLiteral? Precision
        {
            get { return precision.Value; }
            // Null is accepted and means the member is absent.
            set { precision.SetValue(value!, this); }
        }

        public TBuilder GetPrecisionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref precision);
        }

        public void SetPrecisionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
        {
            precision.SetBuilder(builder, this);
        }

        public MemberProxy<InfPcLiteral> GetPrecisionSlot()
        {
            return CreateMemberProxy(this, m => ref m.precision);
        }

        private BaseBuilder.Member<InfPcLiteral> scale;
        public InfPcLiteral? Scale
        {
            get { return scale.Value; }
            set { scale.SetValue(value!, this); }
        }

        public TBuilder GetScaleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref scale);
        }

        public void SetScaleBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
        {
            scale.SetBuilder(builder, this);
        }

        public MemberProxy<InfPcLiteral> GetScaleSlot()
        {
            return CreateMemberProxy(this, m => ref m.scale);
        }

        private BaseBuilder.Member<InfPcLiteral> order;
        public InfPcLiteral? Order
        {
            get { return order.Value; }
            set { order.SetValue(value!, this); }
        }

        public TBuilder GetOrderBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : InfPcLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return this.GetBuilder<InfPcLiteral, TNode, TBuilder>(factory, ref order);
        }

        public void SetOrderBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : InfPcLiteral
        {
            order.SetBuilder(builder, this);
        }

        public MemberProxy<InfPcLiteral> GetOrderSlot()
        {
            return CreateMemberProxy(this, m => ref m.order);
        }

        /// <summary>
        /// For every member, a nested builder set through the SetXBuilder or GetXBuilder methods
        /// takes precedence over a directly assigned value.
        /// </summary>
        protected override InfPcSapStructureField BuildImpl()
        {
            // In case of WithOrigin we can omit validation since the original object is valid.
            if (Origin is not null)
            {
                // Builders made from an origin go through Copy, which also records the copy with
                // the builder's tracker token.
                return Origin.Copy(name.GetValue(), dataType.GetValue(), new Option<InfPcLiteral>(precision.Builder?.Build() ?? precision.Value), new Option<InfPcLiteral>(scale.Builder?.Build() ?? scale.Value), new Option<InfPcLiteral>(order.Builder?.Build() ?? order.Value), CopyTrackerToken);
            }

            try
            {
                // Without an origin, a missing required member surfaces as ArgumentNullException
                // and is turned into the builder's missing-member exception below.
                return InfPcEmit.Instance.SapStructureField(
                       name: name.GetValue(), 
                       dataType: dataType.GetValue(), 
                       precision: precision.Builder?.Build() ?? precision.Value, 
                       scale: scale.Builder?.Build() ?? scale.Value, 
                       order: order.Builder?.Build() ?? order.Value);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }
    }

}
