/*
 * Models the object-data part of a DTSX for-each enumerator as an AST node holding at most one
 * enumerator-specific child. ReadFrom picks that child from the XML by trying a fixed list of
 * element names, and WriteTo writes it back inside an ObjectData element. Copy, Replace, the
 * Builder and the Serializer all rebuild nodes with the same single member, through DtsxEmit or
 * the internal constructors. GetSlot, SlotCount and the serializer's read and write order must
 * therefore stay in step with that one member.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Xml;
using System.Xml.Linq;
using System.ComponentModel.Composition;

using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Dtsx.AST;
public class DtsxForEachEnumeratorObjectData : DtsxCompound
{
    /// <summary>
    /// The enumerator-specific child, exposed as slot 0. It is empty when the XML had none of the
    /// recognised child elements.
    /// </summary>
    public readonly Option<DtsxBaseForEachEnumeratorObjectDataElement> ForeachElement;

    public const string NodeName = "ForEachEnumeratorObjectData";

    public static DtsxForEachEnumeratorObjectData ReadFrom(XElement element)
    {
        var foreachElement = GetForeachElement(element);
        return DtsxEmit.Instance.ForEachEnumeratorObjectData((DtsxBaseForEachEnumeratorObjectDataElement)foreachElement);
    }
    /// <summary>
    /// Tests the child element names in a fixed order and returns on the first match. If an element
    /// carries both FEIEItems and FEEADO, only FEIEItems is read and the other is ignored. When
    /// nothing matches, the empty Option held in result is returned.
    /// </summary>
    private static Option<DtsxBaseForEachEnumeratorObjectDataElement> GetForeachElement(XElement element)
    {
        Option<DtsxBaseForEachEnumeratorObjectDataElement> result = Option<DtsxBaseForEachEnumeratorObjectDataElement>.Empty;
        if (element.Element("FEIEItems") is { } feieiItemsElement)
        {
            return DtsxFeieiItems.ReadFrom(feieiItemsElement);
        }
        if (element.Element("FEENODELIST") is { } feeNodeListElement)
        {
            return DtsxFeeNodeList.ReadFrom(feeNodeListElement);
        }
        if (element.Element("FEESMO") is { } feeSmoElement)
        {
            return DtsxFeeSmo.ReadFrom(feeSmoElement);
        }
        if (element.Element("FEEFVE") is { } feeFveElement)
        {
            return DtsxFeeFve.ReadFrom(feeFveElement);
        }
        if (element.Element("FEEADO") is { } feeAdoElement)
        {
            return DtsxFeeAdo.ReadFrom(feeAdoElement);
        }
        if (element.Element("FEESchemaRowset") is { } feeSchemaRowsetElement)
        {
            return DtsxFeeSchemaRowset.ReadFrom(feeSchemaRowsetElement);
        }
        if (element.Element("ForEachFileEnumeratorProperties") is { } forEachFileEnumeratorPropertiesElement)
        {
            return DtsxForEachFileEnumeratorProperties.ReadFrom(forEachFileEnumeratorPropertiesElement);
        }
        if (element.Element("FEEHdfsEnumerator") is { } feeHdfsEnumeratorElement)
        {
            return DtsxFeeHdfsEnumerator.ReadFrom(feeHdfsEnumeratorElement);
        }
        return result;
    }
    public override void WriteTo(XmlWriter writer)
    {
        // The wrapper element is written as ObjectData. With no child, the output is an empty
        // ObjectData element.
        writer.WriteStartElement("ObjectData");
        if (ForeachElement.HasValue)
        {
            ForeachElement.Value.WriteTo(writer);
        }

        writer.WriteEndElement();
    }

    [ExcludeFromCodeCoverage]
    static bool MemberValidation()
    {
        var invalidMember = default(string);
        if ((invalidMember != null))
            throw new System.ArgumentNullException(invalidMember, nameof(DtsxForEachEnumeratorObjectData) + " must not contain null members.");
        return true;
    }
    // Added: the forms DtsxEmit creates this node with (not in the first commit).
    internal DtsxForEachEnumeratorObjectData(Option<DtsxBaseForEachEnumeratorObjectDataElement> foreachElement) : this(foreachElement, 0) { }
    /// <summary>
    /// Passes the location on to the protected constructor, which calls the base with the error
    /// flag set to false.
    /// </summary>
    internal DtsxForEachEnumeratorObjectData(Option<DtsxBaseForEachEnumeratorObjectDataElement> foreachElement, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, foreachElement) { }

    /// <summary>
    /// The int parameter is never read. It only separates this overload from the others, and the
    /// Serializer also creates nodes through it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DtsxForEachEnumeratorObjectData(Option<DtsxBaseForEachEnumeratorObjectDataElement> foreachElement, int __filler) : base(0)
    {
        this.ForeachElement = foreachElement;
    }

    [ExcludeFromCodeCoverage]
    protected DtsxForEachEnumeratorObjectData(ref LocationInfo locationInfo, Option<DtsxBaseForEachEnumeratorObjectDataElement> foreachElement) : base(ref locationInfo, false)
    {
        this.ForeachElement = foreachElement;
    }

    /// <summary>
    /// Leaves ForeachElement at its default and lets the caller choose the error flag.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected DtsxForEachEnumeratorObjectData(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {

    }

    [ExcludeFromCodeCoverage]
    protected internal DtsxForEachEnumeratorObjectData(Sequence<PlainAtom> text) : base(text)
    {

    }

    /// <summary>
    /// Used by NodeFactory to build an error node at a location. The node is always flagged as an
    /// error, and ForeachElement stays at its default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal DtsxForEachEnumeratorObjectData(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {

    }

    [ExcludeFromCodeCoverage]
    protected DtsxForEachEnumeratorObjectData(PlainAtom node) : base(node)
    {

    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return DtsxConstants.ForEachEnumeratorObjectData; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is the only valid slot, matching SlotCount; any other index throws.
        switch (index)
        {
            case 0: return ForeachElement.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 1; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<DtsxForEachEnumeratorObjectData, Builder> Factory
    {
        // Created on first access and then cached in the static factory field.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    /// <summary>
    /// A null foreachElement keeps the current child, while any supplied Option, including an empty
    /// one, replaces it. For example, Copy() reuses ForeachElement, and
    /// Copy(Option&lt;DtsxBaseForEachEnumeratorObjectDataElement&gt;.Empty) yields a node with no
    /// child.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public DtsxForEachEnumeratorObjectData Copy(
        Option<DtsxBaseForEachEnumeratorObjectDataElement>? foreachElement = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = DtsxEmit.Instance.CreateForEachEnumeratorObjectData(
                        foreachElement != null ? foreachElement.Value : this.ForeachElement);
        // Links the copy to this node through the optional tracker token source.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Whatever the context's rewrite returns for the single child becomes the new node's
        // child.
        return DtsxEmit.Instance.CreateForEachEnumeratorObjectData(ctx.Apply(ForeachElement));
    }

    private static NodeFactory factory;

    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<DtsxForEachEnumeratorObjectData, Builder>
    {
        protected override DtsxForEachEnumeratorObjectData CreateErrorNode(ref LocationInfo location)
        {
            return new DtsxForEachEnumeratorObjectData(ref location);
        }
        protected override DtsxForEachEnumeratorObjectData CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new DtsxForEachEnumeratorObjectData(text);
        }
        public override Builder CreateBuilder(DtsxForEachEnumeratorObjectData node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// The value the Serializer reports as its Key.
    /// </summary>
    private const long uniqueKey = 639276723910263966L;

    /// <summary>
    /// The MEF Export makes this serializer discoverable as an ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<DtsxForEachEnumeratorObjectData>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        protected override void WriteChildren(DtsxForEachEnumeratorObjectData node, SerializerContext ctx)
        {
            node.ForeachElement.Serialize(ctx);
        }

        /// <summary>
        /// Reads the Option from the same position where WriteChildren wrote it. Adding a member
        /// means changing both methods in the same order.
        /// </summary>
        protected override DtsxForEachEnumeratorObjectData CreateObject(SerializerContext ctx)
        {
            return new DtsxForEachEnumeratorObjectData(Option<DtsxBaseForEachEnumeratorObjectDataElement>.Read(ctx), 0);
        }
    }

    //Builder class
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<DtsxForEachEnumeratorObjectData> 
    {
         private BaseBuilder.Member<DtsxBaseForEachEnumeratorObjectDataElement> foreachElement;

        public Builder(DtsxForEachEnumeratorObjectData origin = null) : base(origin)
        {
            // Copies the origin's child only when it is present, so an empty origin leaves the
            // builder member unset.
            if (origin != null) {
                if (origin.ForeachElement.HasValue)
                {
                    this.foreachElement.Value = origin.ForeachElement.Value;
                }
            }
        }

        public override int TypeId
        {
            get { return DtsxConstants.ForEachEnumeratorObjectData; }
        }
        public DtsxBaseForEachEnumeratorObjectDataElement ForeachElement
        {
            get { return foreachElement.Value; }
            set { this.foreachElement.SetValue(value, this); }
        }
        public TBuilder GetForeachElementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxBaseForEachEnumeratorObjectDataElement where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.foreachElement);
        }

        public void SetForeachElementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxBaseForEachEnumeratorObjectDataElement
        {
            foreachElement.SetBuilder(builder, this);
        }

        /// <summary>
        /// The lambda returns the member by reference, so edits made through the proxy change this
        /// builder's field directly.
        /// </summary>
        public MemberProxy<DtsxBaseForEachEnumeratorObjectDataElement> GetForeachElementSlot()
        {
            return CreateMemberProxy(this, (builder) => ref builder.foreachElement);
        }
        /// <summary>
        /// A child builder, when set, takes precedence over a stored value: its Build result is
        /// used, otherwise the plain value is used.
        /// </summary>
        protected override DtsxForEachEnumeratorObjectData BuildImpl()
        {
            // With an origin, the node is rebuilt through Copy, so the copy tracker links the new
            // node to the origin.
            if (this.Origin != null) {
                return Origin.Copy(foreachElement: Option.New(foreachElement.Builder?.Build() ?? foreachElement.Value), trackerTokenSource: CopyTrackerToken);
            }
            try
            {
                return DtsxEmit.Instance.ForEachEnumeratorObjectData(
                        foreachElement.Builder?.Build() ?? foreachElement.Value);
            }
            catch (System.ArgumentNullException x)
            {
                // An ArgumentNullException from DtsxEmit is rethrown as the builder's
                // missing-member exception.
                throw GetMissingMemberException(x);
            }
        }
    }
}
