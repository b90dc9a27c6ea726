/*
 * Wraps a single root XmElement as the top node of the XML tree and moves it between three forms:
 * XmlReader and XmlWriter streams, the AST's slot, copy and replace machinery, and a keyed
 * serializer format. Documents built through XmEmit reach the validating constructor, so they
 * never hold a null Root. The serializer and error-node paths use the protected constructors
 * instead and skip that check. Builder lets callers assemble or edit a document member by member
 * and sends the result back through XmEmit.Document.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace Snowflake.SnowConvert.Xml.AST;

[AstGenerated]
public class XmDocument : XmCompound
{
    public const string NodeName = "Document";

    // AST Members
    public readonly XmElement Root;

    #region Utils

    // A copy of the node factory. It avoids double allocation and resolution.
    private static NodeFactory factory = null;

    /// <summary>
    /// Serializer.Key returns this value to identify the document node type, so it must differ from
    /// the keys that XmElement and XmIdent use the same way.
    /// </summary>
    private const long uniqueKey = 639276723398791608L;

    /// <summary>
    /// Precondition: the reader sits on the root element's start tag. XmElement.ReadFrom consumes
    /// that whole element, including its end tag, and the result becomes Root.
    /// </summary>
    public static XmDocument ReadFrom(XmlReader reader)
    {
        return new XmDocument(XmElement.ReadFrom(reader));
    }

    /// <summary>
    /// Writes only the root element; this method emits no XML declaration or other prolog.
    /// </summary>
    public override void WriteTo(XmlWriter writer)
    {
        Root.WriteTo(writer);
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor for XmDocument.
    /// </summary>
    /// <param name="root">XmElement type node</param>
    [ExcludeFromCodeCoverage]
    internal XmDocument(XmElement root) :
        this(
            MemberValidation(root) ? root : null,
            0 // Dummy value used to prevent recursive calls
        )
    {
    }

    // Dummy ctor. Do not remove. Used to prevent recursive calls
    [ExcludeFromCodeCoverage]
    protected XmDocument(XmElement root, int __filler) :
        base(0)
    {
        Root = root;
    }

    #endregion

    #region Member Validation

    // Checks whether any of the members is null.
    // It is used by the constructors. Parameters are the same of each constructor
    // respectively. Throws ArgumentNullException when finds null members.

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(XmElement root)
    {
        if (root == null)
        {
            throw new ArgumentNullException(nameof(Root), $"XmDocument must not contain null members.");
        }
        // Returns true only so the call can sit inside the constructor's ternary; that ternary's
        // null branch is never reached, because a null root throws first.
        return true;
    }
    #endregion

    #region Location Constructors

    /// <summary>
    /// Constructor for XmDocument. Used when XmDocument has a known location.
    /// </summary>
    /// <param name="root">XmElement type node</param>
    /// <param name="locationInfo">Location of the XmDocument</param>
    [ExcludeFromCodeCoverage]
    internal XmDocument(XmElement root, ref LocationInfo locationInfo) :
        this(
            ref locationInfo,
            MemberValidation(root) ? root : null
        )
    {
    }

    // Location constructor is protected to prevent it from being called directly.
    [ExcludeFromCodeCoverage]
    protected XmDocument(ref LocationInfo locationInfo, XmElement root) :
        base(ref locationInfo, false)
    {
        Root = root;
    }

    /// <summary>
    /// This and the following error-node constructors never assign Root, so code that walks an
    /// error node must not assume Root is present.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected XmDocument(ref LocationInfo locationInfo, bool isError) :
        base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal XmDocument(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// NodeFactory.CreateErrorNode uses this for a location-only error; the base receives isError =
    /// true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal XmDocument(ref LocationInfo locationInfo) :
        base(ref locationInfo, true)
    {
    }


    [ExcludeFromCodeCoverage]
    protected XmDocument(PlainAtom node) : base(node)
    {
    }
    #endregion

    [ExcludeFromCodeCoverage]
    protected override int AstType => XmConstants.Document;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 is the only child slot, matching SlotCount = 1; any other index throws.
        switch(index)
        {
            case 0:
                return slot.Fill(Root);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;

    /// <summary>
    /// The factory is created on first access and reused afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<XmDocument, Builder> Factory => factory ?? (factory = new NodeFactory());
    [ExcludeFromCodeCoverage]
    public XmDocument Copy(
        XmIdent name = null,
        Sequence<XmAttribute> attributes = null,
        Sequence<XmNode> contents = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // The document is copied by copying its root, and each null argument keeps the root's
        // current name, attributes or contents. So Copy() with no arguments yields a document with
        // the same structure, which is then passed to TrackCopy with the token source.
        var result = XmEmit.Instance.CreateDocument(
            Root.Copy(name, attributes, contents, trackerTokenSource)
        );
        TrackCopy(result, trackerTokenSource);
        return result;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // The replacer is applied to Root and the result is wrapped in a new document, which
        // validates it again, so a replacement that yields null fails with ArgumentNullException.
        return XmEmit.Instance.CreateDocument(ctx.Apply(Root));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<XmDocument, Builder>
    {

        protected override XmDocument CreateErrorNode(ref LocationInfo location)
        {
            return new XmDocument(ref location);
        }

        protected override XmDocument CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new XmDocument(text);
        }

        public override Builder CreateBuilder(XmDocument node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// XML serializer delegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<XmDocument>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(XmDocument node, SerializerContext ctx)
        {
            ctx.Write(node.Root);
        }

        protected override XmDocument CreateObject(SerializerContext ctx)
        {
            // Reads in the order that WriteChildren writes: one child, cast back to XmElement.
            // Passing default for the int selects the protected constructor, so Root is assigned
            // without the null check.
            return new XmDocument(
                (XmElement) ctx.Read(),
                default
            );
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<XmDocument>
    {
        /// <summary>
        /// Seeded from the origin in the constructor, so a builder that is never touched reproduces
        /// the origin's Root.
        /// </summary>
        Member<XmElement> root = default;

        public Builder(XmDocument origin = null) : base(origin)
        {
            if (origin != null)
            {
                root.Value = origin.Root;
            }
        }
        public override int TypeId => XmConstants.Document;

        public XmElement Root
        {
            get { return root.Value; }
            set
            {
                // Null is rejected at once, unlike XmElement.Builder.Name, which accepts null when
                // an origin exists.
                root.SetValue(value
                    ?? throw new ArgumentNullException(nameof(value), "Root value can't be null."),
                    this);
            }
        }

        public TBuilder GetRootBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : XmElement where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((BaseBuilder.IBaseBuilder)this).GetBuilder<XmElement, TNode, TBuilder>(factory, ref root);
        }

        public XmElement.Builder GetRootBuilder()
        {
            // Shortcut that passes XmElement's own factory, so the result is an XmElement.Builder.
            return GetRootBuilder(XmElement.Factory);
        }
        public void SetRootBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : XmElement
        {
            root.SetBuilder(builder, this);
        }
        public MemberProxy<XmElement> GetRootSlot()
        {
            return CreateMemberProxy(this, static builder => ref builder.root);
        }

        protected override XmDocument BuildImpl()
        {
            try
            {
                // A missing root surfaces as ArgumentNullException and is rethrown as the base
                // builder's missing-member exception.
                return XmEmit.Instance.Document(
                    root: root.GetValue()
                );
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
