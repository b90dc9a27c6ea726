/*
 * Models an XML CDATA section as a tree node holding one XmLiteral, read from an XmlReader and
 * written back with XmlWriter.WriteCData. Internal constructors null-check the literal before
 * chaining to protected ones that only assign, while error nodes from NodeFactory leave it null.
 * Copy and Replace rebuild the node through XmEmit, the nested Builder edits the single child, and
 * the exported Serializer stores and restores that child, which is also slot 0.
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

public class XmCdata : XmNode {
    public const string NodeName = "Cdata";
    public readonly XmLiteral Value;
    private static NodeFactory factory;
    private const long uniqueKey = 639276723398783523L;

    /// <summary>
    /// The reader must sit on a CDATA node; its Value is captured before Read moves it on, and the
    /// returned node leaves the reader on the following node.
    /// </summary>
    public static XmCdata ReadFrom (XmlReader reader)
    {
        var value = XmEmit.Instance.LiteralFromString (reader.Value);
        reader.Read ();
        return new XmCdata (value);
    }

    public override void WriteTo (XmlWriter writer)
    {
        // Writes the literal's string form as one CDATA section at the writer's current position.
        writer.WriteCData (Value.Value.AsString ());
    }


    /// <summary>
    /// MemberValidation returns true or throws, so a null literal raises ArgumentNullException
    /// naming "Value" before any base constructor runs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal XmCdata (XmLiteral value) : this (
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
            throw new ArgumentNullException (err, "XmCdata must not contain null members.");
        }
        else
        {
            return true;
        }
    }


    /// <summary>
    /// Assigns without checks; Serializer.CreateObject relies on this overload, picked by the
    /// default filler argument.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected XmCdata (XmLiteral value, int __filler) : base (0)
    {
        Value = value;
    }

    [ExcludeFromCodeCoverage]
    internal XmCdata (
        XmLiteral value,
        ref LocationInfo locationInfo) : this (
            ref locationInfo, 
            (MemberValidation (value)) ? value : null
        )
    {}


    [ExcludeFromCodeCoverage]
    protected XmCdata (
        ref LocationInfo locationInfo, 
        XmLiteral value) : base (ref locationInfo, false)
    {
        Value = value;
    }


    [ExcludeFromCodeCoverage]
    protected XmCdata (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
    {}


    /// <summary>
    /// Error-node constructors for NodeFactory; Value stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal XmCdata (Sequence<PlainAtom> text) 
        : base(text)
    {}


    [ExcludeFromCodeCoverage]
    protected internal XmCdata(ref LocationInfo locationInfo) 
        : base(ref locationInfo, true)
    {}

    
    [ExcludeFromCodeCoverage]
    protected XmCdata (PlainAtom node) 
        : base (node)
    {}

    [ExcludeFromCodeCoverage]
    protected override int AstType => XmConstants.Cdata;


    /// <summary>
    /// Only index 0, the Value literal, is valid since SlotCount is 1.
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
    public static Factory<XmCdata, Builder> Factory => factory ?? (factory = new NodeFactory ());

    
    /// <summary>
    /// Takes a raw XmLiteralValue rather than a node: the child of the copy is whatever Value.Copy
    /// returns for it, and both copies are tracked through the same token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public XmCdata Copy (
        XmLiteralValue value = default,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = XmEmit.Instance.CreateCdata (
            Value.Copy (value, trackerTokenSource));
        TrackCopy (copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace (ReplacerContext ctx)
    {
        // Applies the replacer to the single child and wraps the result in a new CDATA node.
        return XmEmit.Instance.CreateCdata (ctx.Apply (Value));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<XmCdata, Builder>
    {
        protected override XmCdata CreateErrorNode (
            ref LocationInfo location)
        {
            return new XmCdata (ref location);
        }

        protected override XmCdata CreateErrorNode (
            Sequence<PlainAtom> text)
        {
            return new XmCdata(text);
        }

        public override Builder CreateBuilder (XmCdata node)
        {
            return new (node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export (typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<XmCdata>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren (XmCdata node, SerializerContext ctx)
        {
            ctx.Write (node.Value);
        }

        /// <summary>
        /// Reads back the single child written by WriteChildren.
        /// </summary>
        protected override XmCdata CreateObject (SerializerContext ctx)
        {
            return new XmCdata (
                (XmLiteral)ctx.Read (),
                default
            );
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<XmCdata>
    {
        private Member<XmLiteral> value;

        /// <summary>
        /// Seeds the member from the origin, but BuildImpl ignores Origin and builds a fresh node
        /// from whatever the member holds.
        /// </summary>
        public Builder (XmCdata origin = null) : base (origin)
        {
            if (origin is not null)
            {
                value.Value = origin.Value;
            }
        }

        public override int TypeId => XmConstants.Cdata;

        public XmLiteral Value
        {
            get => value.Value;

            // Null is refused immediately; a literal builder can be set instead through
            // SetValueBuilder.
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
            return CreateMemberProxy (this, b => ref b.value);
        }


        /// <summary>
        /// Builds through XmEmit.Cdata from the member's value; an ArgumentNullException for a
        /// missing value is rethrown via GetMissingMemberException.
        /// </summary>
        protected override XmCdata BuildImpl ()
        {

            try
            {
                return XmEmit.Instance.Cdata (value.GetValue());
            }
            catch (ArgumentNullException ane)
            {
                throw GetMissingMemberException (ane);
            }
        }
    }
}
