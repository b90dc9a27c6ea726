/*
 * Models an XML comment as a tree node whose only child is an XmLiteral holding the comment text,
 * read from an XmlReader and written with XmlWriter.WriteComment. Validating internal constructors
 * reject a null literal, protected ones assign without checks, and NodeFactory's error nodes leave
 * the child null. The nested Builder edits that child and builds a new node through XmEmit, and
 * the exported Serializer round-trips it as slot 0.
 */
namespace Snowflake.SnowConvert.Xml.AST;

using Zenletia.Common.AST;
using System;
using System.Xml;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

/*
    This node is defined sietch 
    XmLiteral $Value
*/

public class XmComment : XmNode {
    public const string NodeName = "Comment";
    public readonly XmLiteral Value;
    private static NodeFactory factory;
    private const long uniqueKey = 639276723398786099L;

    /// <summary>
    /// Expects the reader on a comment node: reader.Value is taken first because Read advances to
    /// the next node, where Value would differ.
    /// </summary>
    public static XmComment ReadFrom (XmlReader reader)
    {
        var value = XmEmit.Instance.LiteralFromString (reader.Value);
        reader.Read ();
        return new XmComment (value);
    }

    public override void WriteTo (XmlWriter writer)
    {
        // Emits the literal's text between comment delimiters at the writer's current position.
        writer.WriteComment (Value.Value.AsString ());
    }


    /// <summary>
    /// A null literal throws ArgumentNullException naming "Value" from MemberValidation; otherwise
    /// the default filler picks the assigning overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal XmComment (XmLiteral value) : this (
            (MemberValidation (value)) ? value : null, 
            default
        )
    {}

    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation (XmLiteral value)
    {
        var err = (value is null) ? "Value" : null;
        if (err != null)
        {
            throw new ArgumentNullException (err, "XmComment must not contain null members.");
        }
        else
        {
            return true;
        }
    }


    /// <summary>
    /// No null check here, so nodes built by Serializer.CreateObject take whatever child was read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected XmComment (XmLiteral value, int __filler) : base (0)
    {
        Value = value;
    }

    [ExcludeFromCodeCoverage]
    internal XmComment (
        XmLiteral value,
        ref LocationInfo locationInfo) : this (
            ref locationInfo, 
            (MemberValidation (value)) ? value : null
        )
    {}


    [ExcludeFromCodeCoverage]
    protected XmComment (
        ref LocationInfo locationInfo, 
        XmLiteral value) : base (ref locationInfo, false)
    {
        Value = value;
    }


    /// <summary>
    /// Error-node constructors: only location or raw text is kept and Value is null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected XmComment (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
    {}


    [ExcludeFromCodeCoverage]
    protected internal XmComment (Sequence<PlainAtom> text) 
        : base(text)
    {}


    [ExcludeFromCodeCoverage]
    protected internal XmComment(ref LocationInfo locationInfo) 
        : base(ref locationInfo, true)
    {}

    
    [ExcludeFromCodeCoverage]
    protected XmComment (PlainAtom node) 
        : base (node)
    {}

    [ExcludeFromCodeCoverage]
    protected override int AstType => XmConstants.Comment;


    /// <summary>
    /// Slot 0 holds Value; any other index throws, in line with SlotCount of 1.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot (int index, ref Slot slot)
    {
        if (index == 0)
        {
            return slot.Fill (Value);
        }

        throw new ArgumentException ("Index out of bounds");
    }


    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 1;


    [ExcludeFromCodeCoverage]
    public static Factory<XmComment, Builder> Factory => factory ?? (factory = new NodeFactory ());

    
    /// <summary>
    /// The new node's child is what Value.Copy returns for the given XmLiteralValue; the outer copy
    /// is then linked to this node by TrackCopy with the same token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public XmComment Copy (
        XmLiteralValue value = default,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = XmEmit.Instance.CreateComment (
            Value.Copy (value, trackerTokenSource));
        TrackCopy (copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace (ReplacerContext ctx)
    {
        // Rebuilds the node around the replacer's result for the literal.
        return XmEmit.Instance.CreateComment (ctx.Apply (Value));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<XmComment, Builder>
    {
        protected override XmComment CreateErrorNode (
            ref LocationInfo location)
        {
            return new XmComment (ref location);
        }

        protected override XmComment CreateErrorNode (
            Sequence<PlainAtom> text)
        {
            return new XmComment(text);
        }

        public override Builder CreateBuilder (XmComment node)
        {
            return new (node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export (typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<XmComment>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// WriteChildren and CreateObject must agree on order; with one child, Value is the only
        /// entry.
        /// </summary>
        protected override void WriteChildren (XmComment node, SerializerContext ctx)
        {
            ctx.Write (node.Value);
        }

        protected override XmComment CreateObject (SerializerContext ctx)
        {
            return new XmComment (
                (XmLiteral)ctx.Read (),
                default
            );
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<XmComment>
    {
        private Member<XmLiteral> value;

        /// <summary>
        /// The builder starts from the origin's literal, though BuildImpl never consults Origin and
        /// builds through XmEmit.Comment instead.
        /// </summary>
        public Builder (XmComment origin = null) : base (origin)
        {
            if (origin is not null)
            {
                value.Value = origin.Value;
            }
        }

        public override int TypeId => XmConstants.Comment;

        public XmLiteral Value
        {
            get => value.Value;

            // Rejects null at once, whether or not the builder has an origin.
            set => this.value.SetValue (value ?? throw new ArgumentNullException (nameof(value), "Value value can't be null."), this);
        }

        public TBuilder GetValueBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : XmLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder <XmLiteral, TNode, TBuilder>(factory, ref value);
        }

        public void SetValueBuilder<TNode> (IAstBuilder<TNode> builder) where TNode : XmLiteral
        {
            value.SetBuilder (builder, this);
        }

        public MemberProxy<XmLiteral> GetValueSlot ()
        {
            // The proxy reaches the value field by reference, so writes through it change this
            // builder's member.
            return CreateMemberProxy (this, b => ref b.value);
        }


        /// <summary>
        /// Builds a new comment node from the member's value; any ArgumentNullException is rethrown
        /// via GetMissingMemberException to report the missing member.
        /// </summary>
        protected override XmComment BuildImpl ()
        {

            try
            {
                return XmEmit.Instance.Comment (value.GetValue());
            }
            catch (ArgumentNullException ane)
            {
                throw GetMissingMemberException (ane);
            }
        }
    }
}
