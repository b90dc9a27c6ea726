/*
 * Represents a DTSX PropertyExpression element as an immutable AST node with two literal members:
 * the element's text and its required Name attribute. ReadFrom builds a node from an XElement
 * through DtsxEmit, and WriteTo emits the same shape back, so an element can round-trip. Copy,
 * Replace and the Builder also obtain nodes from DtsxEmit. The Serializer instead calls the
 * protected constructor, which skips the null check done by MemberValidation. GetSlot and the
 * Serializer both order the members TextContents first, then Name.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Dtsx.Tools;
using System.Xml.Linq;
using System;

namespace Snowflake.SnowConvert.Dtsx.AST;

public class DtsxPropertyExpression : DtsxCompound
{
    public readonly DtsxLiteral TextContents;
    public readonly DtsxLiteral Name;
    public const string NodeName = "PropertyExpression";
    public static DtsxPropertyExpression ReadFrom(XElement element)
    {
        // element.Value concatenates all descendant text, so any child markup inside the element
        // is flattened into one literal string.
        var textContents = DtsxEmit.Instance.LiteralString(element.Value);
        // The Name attribute is looked up in the Utils.Dts namespace, so an unqualified Name
        // attribute does not match and leads to the ArgumentException.
        var name = element.Attribute(Utils.Dts + "Name")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)) ?? throw new ArgumentException("Name attribute is required");
        return DtsxEmit.Instance.PropertyExpression(
            textContents, name
        );
    }

    public override void WriteTo(System.Xml.XmlWriter writer)
    {
        writer.WriteStartElement(NodeName);
        // The attribute is written with the namespace used by ReadFrom, so the output can be
        // read back by ReadFrom as is.
        XName nameAttribute = Utils.Dts + "Name";
        writer.WriteAttributeString(nameAttribute.LocalName, nameAttribute.NamespaceName, Name.Value.AsString());
        // WriteString escapes characters such as < and &, so the text reads back unchanged through
        // element.Value in ReadFrom.
        writer.WriteString(TextContents.Value.AsString());
        writer.WriteEndElement();
    }

    [ExcludeFromCodeCoverage]
    internal DtsxPropertyExpression(DtsxLiteral textContents, DtsxLiteral name) : this(MemberValidation(textContents, name) ? textContents : null, name, 0) { }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(DtsxLiteral textContents, DtsxLiteral name)
    {
        String memberEmpty;
        if (textContents == null)
            memberEmpty = "TextContents";
        else if (name == null)
            memberEmpty = "Name";
        else
            memberEmpty = null;
        if (memberEmpty != null)
            throw new System.ArgumentNullException(memberEmpty, "DtsxPropertyExpression must not contain null members.");
        return true;
    }

    [ExcludeFromCodeCoverage]
    protected DtsxPropertyExpression(DtsxLiteral textContents, DtsxLiteral name, int __filler) : base(0)
    {
        this.TextContents = textContents;
        this.Name = name;
    }

    [ExcludeFromCodeCoverage]
    internal DtsxPropertyExpression(DtsxLiteral textContents, DtsxLiteral name, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(textContents, name) ? textContents : null, name) { }

    [ExcludeFromCodeCoverage]
    protected DtsxPropertyExpression(ref LocationInfo locationInfo, DtsxLiteral textContents, DtsxLiteral name) : base(ref locationInfo, false)
    {
        this.TextContents = textContents;
        this.Name = name;
    }

    [ExcludeFromCodeCoverage]
    protected DtsxPropertyExpression(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

    /// <summary>
    /// These constructors are used by NodeFactory's CreateErrorNode and leave TextContents and Name
    /// null; the one taking only a location passes true as isError.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal DtsxPropertyExpression(Sequence<PlainAtom> text) : base(text) { }

    [ExcludeFromCodeCoverage]
    protected internal DtsxPropertyExpression(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected DtsxPropertyExpression(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType => DtsxConstants.PropertyExpression;
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot indexes follow member order, with 0 for TextContents and 1 for Name, matching
        // SlotCount of 2; any other index throws.
        switch (index)
        {
            case 0:
                return slot.Fill(TextContents);
            case 1:
                return slot.Fill(Name);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;
    private static NodeFactory factory;
    [ExcludeFromCodeCoverage]
    public static Factory<DtsxPropertyExpression, DtsxPropertyExpression.Builder> Factory => factory ?? (factory = new NodeFactory());

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<DtsxPropertyExpression, DtsxPropertyExpression.Builder>
    {
        protected override DtsxPropertyExpression CreateErrorNode(ref LocationInfo location) => new DtsxPropertyExpression(ref location);

        protected override DtsxPropertyExpression CreateErrorNode(Sequence<PlainAtom> text) => new DtsxPropertyExpression(text);

        public override DtsxPropertyExpression.Builder CreateBuilder(DtsxPropertyExpression node) => new DtsxPropertyExpression.Builder(node);
    }

    [ExcludeFromCodeCoverage]
    public DtsxPropertyExpression Copy(DtsxLiteral textContents = null, DtsxLiteral name = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = DtsxEmit.Instance.CreatePropertyExpression(textContents ?? TextContents, name ?? Name);
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) =>
        DtsxEmit.Instance.CreatePropertyExpression(ctx.Apply(TextContents), ctx.Apply(Name));

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<DtsxPropertyExpression>
    {
        private Member<DtsxLiteral> textContents;
        private Member<DtsxLiteral> name;

        [ExcludeFromCodeCoverage]
        public Builder(DtsxPropertyExpression origin = null) : base(origin)
        {
            // Preloading the origin's members lets a caller change one member and keep the other
            // as it was.
            if (origin != null)
            {
                this.textContents.Value = origin.TextContents;
                this.name.Value = origin.Name;
            }
        }

        [ExcludeFromCodeCoverage]
        public override int TypeId => DtsxConstants.PropertyExpression;

        /// <summary>
        /// The setter rejects null with ArgumentNullException before the member is touched; the
        /// Name setter below does the same.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxLiteral TextContents { get => textContents.Value; set => textContents.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "TextContents value can't be null."), this); }

        [ExcludeFromCodeCoverage]
        public TBuilder GetTextContentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : DtsxLiteral
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref textContents);
        }

        [ExcludeFromCodeCoverage]
        public void SetTextContentsBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : DtsxLiteral
        {
            textContents.SetBuilder(builder, this);
        }

        [ExcludeFromCodeCoverage]
        public MemberProxy<DtsxLiteral> GetTextContentsSlot()
        {
            return CreateMemberProxy(this, static (DtsxPropertyExpression.Builder builder) => ref builder.textContents);
        }
        [ExcludeFromCodeCoverage]
        public DtsxLiteral Name { get => name.Value; set => name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this); }

        [ExcludeFromCodeCoverage]
        public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : DtsxLiteral
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref name);
        }

        [ExcludeFromCodeCoverage]
        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : DtsxLiteral
        {
            name.SetBuilder(builder, this);
        }

        [ExcludeFromCodeCoverage]
        public MemberProxy<DtsxLiteral> GetNameSlot()
        {
            return CreateMemberProxy(this, static (DtsxPropertyExpression.Builder builder) => ref builder.name);
        }

        [ExcludeFromCodeCoverage]
        protected override DtsxPropertyExpression BuildImpl()
        {
            // With an origin, the result is produced through Copy using the builder's current
            // values and copy tracker token. Without one, DtsxEmit builds a fresh node.
            if (base.Origin != null)
                return base.Origin.Copy(this.textContents.GetValue(), this.name.GetValue(), base.CopyTrackerToken);
            try
            {
                return DtsxEmit.Instance.PropertyExpression(this.textContents.GetValue(), this.name.GetValue());
            }
            catch (System.ArgumentNullException ex)
            {
                // A null member reported as ArgumentNullException is turned into the base class's
                // missing-member exception.
                throw base.GetMissingMemberException(ex);
            }
        }
    }

    /// <summary>
    /// Returned as the Serializer's Key.
    /// </summary>
    private const long uniqueKey = 639276723910333348L;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<DtsxPropertyExpression>
    {
        [ExcludeFromCodeCoverage]
        public override long Key => uniqueKey;
        [ExcludeFromCodeCoverage]
        protected override void WriteChildren(DtsxPropertyExpression node, SerializerContext ctx)
        {
            // This write order must match the read order in CreateObject.
            ctx.Write(node.TextContents);
            ctx.Write(node.Name);
        }

        /// <summary>
        /// C# evaluates arguments left to right, so the first Read gives TextContents and the
        /// second gives Name, matching WriteChildren.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override DtsxPropertyExpression CreateObject(SerializerContext ctx) => new DtsxPropertyExpression((DtsxLiteral)ctx.Read(), (DtsxLiteral)ctx.Read(), 0);

    }
}
