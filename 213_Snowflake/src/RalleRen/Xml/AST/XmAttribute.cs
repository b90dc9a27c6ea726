/*
 * Models an XML attribute as a tree node with two children, an XmIdent name and an XmLiteral
 * value, and writes it out as a single attribute through XmlWriter. Internal constructors
 * null-check both children before chaining to protected ones that only assign; error nodes carry
 * just a location or raw text and leave both children null. The nested Builder edits a node's
 * children and builds either a copy of its origin or a fresh node through XmEmit. The exported
 * Serializer writes Name then Value, the same order GetSlot uses for slots 0 and 1.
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
    XmIdent $Name
    XmLiteral $Value
*/

public class XmAttribute : XmCompound {
    public const string NodeName = "Attribute";
    public readonly XmIdent Name;
    public readonly XmLiteral Value;
    private static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key to tag this node type in serialized output.
    /// </summary>
    private const long uniqueKey = 639276723398766077L;

    /// <summary>
    /// Uses Name.Text as the attribute name and the literal's string form as its value; the writer
    /// must be positioned inside a start element for the attribute to be accepted.
    /// </summary>
    public override void WriteTo(XmlWriter writer)
    {
        writer.WriteAttributeString(Name.Text, Value.Value.AsString());
    }


    /// <summary>
    /// Validation runs inside the chained argument list, so a null child throws before any base
    /// constructor runs; since MemberValidation returns true or throws, the ternary never yields
    /// null, and default selects the filler overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal XmAttribute (
        XmIdent name, 
        XmLiteral value) : this (
            (MemberValidation (name, value)) ? name : null, 
            value, 
            default)
    {}

    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation (XmIdent name, XmLiteral value)
    {
        // Name is checked first, so when both are null the exception names "Name".
        var err = (name is null) ? "Name" : (value is null) ? "Value" : null;
        if (err != null)
        {
            throw new ArgumentNullException (err, "XmAttribute must not contain null members.");
        }
        else
        {
            return true;
        }
    }


    /// <summary>
    /// The unused int only sets this overload apart from the internal one; it assigns without
    /// checks, which is how Serializer.CreateObject builds nodes.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected XmAttribute (XmIdent name, XmLiteral value, int __filler) : base (0)
    {
        Name = name;
        Value = value;
    }

    [ExcludeFromCodeCoverage]
    internal XmAttribute (
        XmIdent name, 
        XmLiteral value,
        ref LocationInfo locationInfo) : this (
            ref locationInfo, 
            (MemberValidation (name, value)) ? name : null, 
            value)
    {}


    /// <summary>
    /// Passes false to the base where the error-node constructors below pass true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected XmAttribute (
        ref LocationInfo locationInfo, 
        XmIdent name, 
        XmLiteral value) : base (ref locationInfo, false)
    {
        Name = name;
        Value = value;
    }


    [ExcludeFromCodeCoverage]
    protected XmAttribute (ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError)
    {}


    /// <summary>
    /// Error-node constructor used by NodeFactory; Name and Value stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal XmAttribute (Sequence<PlainAtom> text) 
        : base(text)
    {}


    [ExcludeFromCodeCoverage]
    protected internal XmAttribute(ref LocationInfo locationInfo) 
        : base(ref locationInfo, true)
    {}

    
    [ExcludeFromCodeCoverage]
    protected XmAttribute (PlainAtom node) 
        : base (node)
    {}

    [ExcludeFromCodeCoverage]
    protected override int AstType => XmConstants.Attribute;


    /// <summary>
    /// Slot 0 is Name and slot 1 is Value, matching SlotCount; any other index throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot (int index, ref Slot slot)
    {
        if (index == 0)
        {
            return slot.Fill (Name);
        }

        if (index == 1)
        {
            return slot.Fill (Value);
        }

        throw new ArgumentException ("Index out of bounds");
    }


    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 2;


    [ExcludeFromCodeCoverage]
    public static Factory<XmAttribute, Builder> Factory => factory ?? (factory = new NodeFactory ());

    
    /// <summary>
    /// A null argument keeps the current child, so Copy can replace a child but never clear it;
    /// TrackCopy then links the copy to this node through the token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public XmAttribute Copy (
        XmIdent name = null,
        XmLiteral value = null,
        ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = XmEmit.Instance.CreateAttribute (
            (name is null) ? Name : name, 
            (value is null) ? Value : value);
        TrackCopy (copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace (ReplacerContext ctx)
    {
        return XmEmit.Instance.CreateAttribute (ctx.Apply (Name), ctx.Apply (Value));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<XmAttribute, Builder>
    {
        protected override XmAttribute CreateErrorNode (
            ref LocationInfo location)
        {
            return new XmAttribute (ref location);
        }

        protected override XmAttribute CreateErrorNode (
            Sequence<PlainAtom> text)
        {
            return new XmAttribute(text);
        }

        public override Builder CreateBuilder (XmAttribute node)
        {
            return new (node);
        }
    }

    [ExcludeFromCodeCoverage]
    [Export (typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<XmAttribute>
    {
        public override long Key => uniqueKey;

        protected override void WriteChildren (XmAttribute node, SerializerContext ctx)
        {
            ctx.Write (node.Name);
            ctx.Write (node.Value);
        }

        /// <summary>
        /// Reads children in the order WriteChildren wrote them, Name then Value; a mismatched
        /// stream fails at the casts.
        /// </summary>
        protected override XmAttribute CreateObject (SerializerContext ctx)
        {
            return new XmAttribute (
                (XmIdent)ctx.Read (),
                (XmLiteral)ctx.Read (),
                default
            );
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<XmAttribute>
    {
        private XmIdent name;
        /// <summary>
        /// Value is a Member so it can hold either a finished literal or a nested builder, set
        /// through SetValueBuilder or GetValueBuilder; Name holds only a node.
        /// </summary>
        private Member<XmLiteral> value;

        public Builder (XmAttribute origin = null) : base (origin)
        {
            if (origin is not null)
            {
                name = origin.Name;
                value.Value = origin.Value;
            }
        }

        public override int TypeId => XmConstants.Attribute;

        public XmIdent Name
        {
            get
            {
                return name;
            }

            set
            {
                // Null is refused only when there is no origin; with an origin a null Name makes
                // BuildImpl's Copy keep the origin's name.
                if (Origin is null && value is null)
                {
                    throw new ArgumentNullException (nameof(value), "Name value can't be null.");
                }

                name = value;
                SetModified ();
            }
        }

        public XmLiteral Value
        {
            get => value.Value;

            // Unlike Name, null is refused even when the builder has an origin.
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
        /// With an origin the result is a Copy, where null members fall back to the origin's;
        /// otherwise XmEmit.Attribute builds a new node, and any ArgumentNullException it throws
        /// for a missing member is rethrown via GetMissingMemberException.
        /// </summary>
        protected override XmAttribute BuildImpl ()
        {
            if (Origin is not null)
            {
                return Origin.Copy (name, value.GetValue(), CopyTrackerToken);
            }

            try
            {
                return XmEmit.Instance.Attribute (name, value.GetValue());
            }
            catch (ArgumentNullException ane)
            {
                throw GetMissingMemberException (ane);
            }
        }
    }
}
