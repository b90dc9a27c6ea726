/*
 * Represents one XML element as an AST node made of a name, a sequence of attributes and a
 * sequence of child nodes, and converts it both ways with System.Xml. ReadFrom walks an XmlReader
 * recursively: it turns attributes into identifier and literal pairs and hands each child node to
 * the matching node type's reader. WriteTo replays the same structure onto an XmlWriter. Elements
 * built through XmEmit pass MemberValidation, so none of their three members is null; the
 * serializer and error constructors bypass that check. Builder keeps either a plain value or a
 * lazily created sequence builder for each member and resolves them at build time, copying from an
 * origin node when one is set.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace Snowflake.SnowConvert.Xml.AST;

[AstGenerated]
public class XmElement : XmNode
{
    public const string NodeName = "Element";

    // AST Members
    public readonly XmIdent Name;
    /// <summary>
    /// Unlike Name, the two sequences are not readonly and can be reassigned after construction;
    /// nothing in this class checks them again.
    /// </summary>
    public Sequence<XmAttribute> Attributes;
    public Sequence<XmNode> Contents;

    #region Utils

    // A copy of the node factory. It avoids double allocation and resolution.
    private static NodeFactory factory = null;

    /// <summary>
    /// Serializer.Key returns this value, so it must differ from the keys of the other node types.
    /// </summary>
    private const long uniqueKey = 639276723398813343L;

    /// <summary>
    /// Precondition: the reader is on this element's start tag. On return the reader is past the
    /// element's end tag, or past the self-closing tag, which lets a parent's loop continue with
    /// the next sibling. Example: &lt;a x="1"&gt;&lt;b/&gt;hi&lt;/a&gt; yields name a, one
    /// attribute x, and contents [element b, text hi].
    /// </summary>
    public static XmElement ReadFrom(XmlReader reader)
    {
        // Captured before the attribute loop, because MoveToAttribute changes reader.Name to each
        // attribute's name.
        var name = reader.Name;

        // Read attributes
        var attributes = Array.Empty<XmAttribute>();
        var contents = Array.Empty<XmNode>();
        if (reader.HasAttributes)
        {
            var attributeList = new List<XmAttribute>();
            for (var i = 0; i < reader.AttributeCount; i++)
            {
                reader.MoveToAttribute(i);
                var attributeName = XmEmit.Instance.Ident(reader.Name);
                // LiteralFromString stores the value wrapped in double quotes, so an attribute
                // value 1 becomes the literal text "1" with the quotes included.
                var attributeValue = XmEmit.Instance.LiteralFromString(reader.Value);
                attributeList.Add(new XmAttribute(
                    attributeName,
                    attributeValue
                ));
            }
            attributes = attributeList.ToArray();
            // Returns the reader to the element node. Without it, IsEmptyElement would be read on
            // the last attribute, where it is false, and a self-closing element that has
            // attributes would be parsed as if it had content.
            reader.MoveToElement();
        }

        // Empty element
        if (reader.IsEmptyElement)
        {
            // A self-closing element has no end tag, so a single Read moves past it and contents
            // stay empty.
            reader.Read();
        }
        // Read contents
        else
        {
            reader.Read(); // Move to first content

            // Read contents
            var contentList = new List<XmNode>();
            var more = true;
            // Each child reader must advance the reader past the node it consumed; one that left
            // the position unchanged would make this loop add the same node forever.
            while (more)
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        contentList.Add(XmElement.ReadFrom(reader));
                        break;
                    case XmlNodeType.CDATA:
                        contentList.Add(XmCdata.ReadFrom(reader));
                        break;
                    case XmlNodeType.Text:
                        contentList.Add(XmText.ReadFrom(reader));
                        break;
                    case XmlNodeType.Comment:
                        contentList.Add(XmComment.ReadFrom(reader));
                        break;
                    case XmlNodeType.EndElement:
                        more = false;
                        break;
                    default:
                        // Whitespace, processing instructions, end of input and any other node
                        // type land here. So a reader that reports whitespace nodes makes parsing
                        // fail with NotImplementedException.
                        throw new NotImplementedException($"Node type {reader.NodeType} is not supported");
                }
            }
            contents = contentList.ToArray();
            // Consumes this element's end tag so that the caller resumes at the following node.
            reader.Read();
        }
        
        return new XmElement(XmEmit.Instance.Ident(name), new Sequence<XmAttribute>(attributes), new Sequence<XmNode>(contents));
    }

    public override void WriteTo(XmlWriter writer)
    {
        writer.WriteStartElement(Name.Text);
        if (Attributes.Count > 0)
        {
            for (int i = 0; i < Attributes.Count; i++)
            {
                Attributes[i].WriteTo(writer);
            }
        }
        if (Contents.Count > 0)
        {
            for (int i = 0; i < Contents.Count; i++)
            {
                Contents[i].WriteTo(writer);
            }
        }
            
        // When nothing was written as content, XmlWriter closes with the short form, so <a></a>
        // read in comes back out as <a/>.
        writer.WriteEndElement();
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Constructor for XmElement.
    /// </summary>
    /// <param name="name">XmIdent type node</param>
    /// <param name="attributes">Sequence of XmAttribute type</param>
    /// <param name="contents">Sequence of XmNode type</param>
    [ExcludeFromCodeCoverage]
    internal XmElement(XmIdent name, Sequence<XmAttribute> attributes, Sequence<XmNode> contents) :
        this(
            MemberValidation(name, attributes, contents) ? name : null,
            attributes,
            contents,
            0 // Dummy value used to prevent recursive calls
        )
    {
    }

    // Dummy ctor. Do not remove. Used to prevent recursive calls
    [ExcludeFromCodeCoverage]
    protected XmElement(XmIdent name, Sequence<XmAttribute> attributes, Sequence<XmNode> contents, int __filler) :
        base(0)
    {
        Name = name;
        Attributes = attributes;
        Contents = contents;
    }

    #endregion

    #region Member Validation

    // Checks whether any of the members is null.
    // It is used by the constructors. Parameters are the same of each constructor
    // respectively. Throws ArgumentNullException when finds null members.

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(XmIdent name, Sequence<XmAttribute> attributes, Sequence<XmNode> contents)
    {
        // Checks run in member order, so when several members are null the exception names the
        // first one: Name, then Attributes, then Contents.
        if (name == null)
        {
            throw new ArgumentNullException(nameof(Name), $"XmElement must not contain null members.");
        }
        if (attributes == null)
        {
            throw new ArgumentNullException(nameof(Attributes), $"XmElement must not contain null members.");
        }
        if (contents == null)
        {
            throw new ArgumentNullException(nameof(Contents), $"XmElement must not contain null members.");
        }
        // Returns true only so the call can serve as a ternary condition in the constructor chain.
        return true;
    }
    #endregion

    #region Location Constructors

    /// <summary>
    /// Constructor for XmElement. Used when XmElement has a known location.
    /// </summary>
    /// <param name="name">XmIdent type node</param>
    /// <param name="attributes">Sequence of XmAttribute type</param>
    /// <param name="contents">Sequence of XmNode type</param>
    /// <param name="locationInfo">Location of the XmElement</param>
    [ExcludeFromCodeCoverage]
    internal XmElement(XmIdent name, Sequence<XmAttribute> attributes, Sequence<XmNode> contents, ref LocationInfo locationInfo) :
        this(
            ref locationInfo,
            MemberValidation(name, attributes, contents) ? name : null,
            attributes,
            contents
        )
    {
    }

    // Location constructor is protected to prevent it from being called directly.
    [ExcludeFromCodeCoverage]
    protected XmElement(ref LocationInfo locationInfo, XmIdent name, Sequence<XmAttribute> attributes, Sequence<XmNode> contents) :
        base(ref locationInfo, false)
    {
        Name = name;
        Attributes = attributes;
        Contents = contents;
    }

    /// <summary>
    /// The error constructors leave Name, Attributes and Contents all null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected XmElement(ref LocationInfo locationInfo, bool isError) :
        base(ref locationInfo, isError)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal XmElement(Sequence<PlainAtom> text) : base(text)
    {
    }

    [ExcludeFromCodeCoverage]
    protected internal XmElement(ref LocationInfo locationInfo) :
        base(ref locationInfo, true)
    {
    }


    [ExcludeFromCodeCoverage]
    protected XmElement(PlainAtom node) : base(node)
    {
    }
    #endregion

    [ExcludeFromCodeCoverage]
    protected override int AstType => XmConstants.Element;

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Slot 0 is the name; slots 1 and 2 hand off to each sequence's own Fill, so SlotCount
        // stays 3 however many attributes or children there are.
        switch(index)
        {
            case 0:
                return slot.Fill(Name);
            case 1:
                return Attributes.Fill(ref slot);
            case 2:
                return Contents.Fill(ref slot);
            default:
                throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    [ExcludeFromCodeCoverage]
    public static Factory<XmElement, Builder> Factory => factory ?? (factory = new NodeFactory());
    [ExcludeFromCodeCoverage]
    public XmElement Copy(
        XmIdent name = null,
        Sequence<XmAttribute> attributes = null,
        Sequence<XmNode> contents = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // A null argument keeps the current member; to clear a member, pass an empty sequence
        // rather than null. The result goes through CreateElement and is validated again.
        var result = XmEmit.Instance.CreateElement(
            name == null ? Name : name,
            attributes ?? Attributes,
            contents ?? Contents
        );
        TrackCopy(result, trackerTokenSource);
        return result;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each member is replaced on its own and the three results are combined into a freshly
        // validated element.
        return XmEmit.Instance.CreateElement(
            ctx.Apply(Name),
            ctx.Apply(Attributes),
            ctx.Apply(Contents)
        );
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<XmElement, Builder>
    {

        protected override XmElement CreateErrorNode(ref LocationInfo location)
        {
            return new XmElement(ref location);
        }

        protected override XmElement CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new XmElement(text);
        }

        public override Builder CreateBuilder(XmElement node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// XML serializer delegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<XmElement>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren(XmElement node, SerializerContext ctx)
        {
            ctx.Write(node.Name);
            node.Attributes.Serialize(ctx);
            node.Contents.Serialize(ctx);
        }

        protected override XmElement CreateObject(SerializerContext ctx)
        {
            // Reads in the order that WriteChildren writes: name, attributes, contents. Passing
            // default selects the constructor without validation.
            return new XmElement(
                (XmIdent) ctx.Read(),
                Sequence<XmAttribute>.Read(ctx),
                Sequence<XmNode>.Read(ctx),
                default
            );
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<XmElement>
    {
        /// <summary>
        /// Each sequence has a plain value and an optional builder; when a builder exists, its
        /// built result is used instead of the plain value.
        /// </summary>
        XmIdent name = default;
        Sequence<XmAttribute> attributes = default;
        SequenceBuilder<XmAttribute> attributesBuilder = null;
        Sequence<XmNode> contents = default;
        SequenceBuilder<XmNode> contentsBuilder = null;

        public Builder(XmElement origin = null) : base(origin)
        {
            if (origin != null)
            {
                name = origin.Name;
                attributes = origin.Attributes;
                contents = origin.Contents;
            }
        }
        public override int TypeId => XmConstants.Element;

        public XmIdent Name
        {
            get { return name; }
            set
            {
                // Null is allowed once an origin exists, because BuildImpl then passes null to
                // Origin.Copy, which keeps the origin's name. Null here therefore means keep the
                // original name, not remove it.
                if (Origin == null && value == null)
                {
                    throw new ArgumentNullException(nameof(value), "Name value can't be null.");
                }
                name = value; 
                SetModified();
            }
        }
        /// <summary>
        /// Created on first access from the current attributes, so edits start from what the
        /// builder already holds.
        /// </summary>
        public SequenceBuilder<XmAttribute> AttributesBuilder { get => attributesBuilder ?? (attributesBuilder = CreateSequenceBuilder(attributes)); }
        public Sequence<XmAttribute> Attributes
        {
            get { return attributes; }
            set
            {
                attributes = value;
                SetModified();
                // Drops any pending sequence builder, so that BuildImpl uses the sequence just
                // assigned instead of rebuilding the old one.
                attributesBuilder = null;
            }
        }
        public SequenceBuilder<XmNode> ContentsBuilder { get => contentsBuilder ?? (contentsBuilder = CreateSequenceBuilder(contents)); }
        public Sequence<XmNode> Contents
        {
            get { return contents; }
            set
            {
                contents = value;
                SetModified();
                contentsBuilder = null;
            }
        }

        protected override XmElement BuildImpl()
        {
            // With an origin, the build is a Copy of the origin, so any member left null keeps the
            // origin's value.
            if (Origin != null)
            {
                return Origin.Copy(
                    name: name,
                    attributes: attributesBuilder?.Build() ?? attributes,
                    contents: contentsBuilder?.Build() ?? contents,
                    trackerTokenSource: CopyTrackerToken
                );
            }
            try
            {
                // Without an origin, Element replaces null attributes or contents with empty
                // sequences, so only a missing name throws here; that exception is turned into the
                // base builder's missing-member exception.
                return XmEmit.Instance.Element(
                    name: name,
                    attributes: attributesBuilder?.Build() ?? attributes,
                    contents: contentsBuilder?.Build() ?? contents
                );
            }
            catch (ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
