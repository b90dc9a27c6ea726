/*
 * Defines the syntax-tree node for an option made of two keywords, Attribute and Dimension. Every
 * public constructor runs MemberValidation in its initializer argument, so a null keyword is
 * rejected before a protected constructor assigns the read-only fields. The two children are
 * exposed as slots 0 and 1. Copy and Replace produce new nodes through OrasEmit, and Replace first
 * passes each child through the replacer. A nested serializer, exported as an ISerializerDelegate,
 * writes the children in slot order and rebuilds the node by reading them back in that order. The
 * Builder returns a tracked copy when it wraps an origin node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Script.Ast;
[ExcludeFromCodeCoverage]
public class OrasAttributeDimensionOption: OrasShowErrorOptionArgument
{
    public readonly OrasKeyword Attribute;
    public readonly OrasKeyword Dimension;
    public new const string NodeName = "AttributeDimensionOption";
    static private NodeFactory factory;
    /// <summary>
    /// Serializer key returned by the nested Serializer to identify this node type.
    /// </summary>
    private const long uniqueKey = 639276724018043832L;

    [ExcludeFromCodeCoverage]
    internal  OrasAttributeDimensionOption(OrasKeyword attribute, OrasKeyword dimension) : this((MemberValidation(attribute, dimension) ? attribute : null), dimension, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OrasKeyword attribute, OrasKeyword dimension)
    {
        // The nested conditional reports only the first null member, checking Attribute before
        // Dimension.
        var nullMember = attribute is null ? "Attribute" : dimension is null ? "Dimension" : null;
        if (nullMember != null)
        {
            throw new System.ArgumentNullException(nullMember, $"{nameof(OrasAttributeDimensionOption)} must not contain null members.");
        }

        return true;
    }

    [ExcludeFromCodeCoverage]
    protected OrasAttributeDimensionOption(OrasKeyword attribute, OrasKeyword dimension, int __filler): base(0)
    {

        Attribute = attribute;

        Dimension = dimension;
    }

    [ExcludeFromCodeCoverage]
    internal  OrasAttributeDimensionOption(OrasKeyword attribute, OrasKeyword dimension, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(attribute, dimension) ? attribute : null), dimension)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OrasAttributeDimensionOption(ref LocationInfo locationInfo, OrasKeyword attribute, OrasKeyword dimension) : base(ref locationInfo, false)
    {

        Attribute = attribute;

        Dimension = dimension;
    }

    [ExcludeFromCodeCoverage]
    protected OrasAttributeDimensionOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Error-node constructor taking raw text atoms; Attribute and Dimension remain null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OrasAttributeDimensionOption(Sequence<PlainAtom> text) : base(text)
    {
    }

    /// <summary>
    /// Location-only error constructor used by NodeFactory; it sets isError to true and leaves both
    /// keywords null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OrasAttributeDimensionOption(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
    {
    }

    [ExcludeFromCodeCoverage]
    protected OrasAttributeDimensionOption(PlainAtom node) : base(node)
    {
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get
        {
            return OrasConstants.AttributeDimensionOption;
        }
    }

    #region Children
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        // Index 0 maps to Attribute and 1 to Dimension, matching the SlotCount of 2.
        switch (index)
        {
            case 0:
                return slot.Fill(Attribute);
            case 1:
                return slot.Fill(Dimension);
        }

        // Reached for every index other than 0 or 1.
        throw new System.ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get
        {
            return 2;
        }
    }
    #endregion


    [ExcludeFromCodeCoverage]
    public static Factory<OrasAttributeDimensionOption, Builder> Factory
    {
        get
        {
            // Lazily creates the NodeFactory once and caches it in the static field.
            return factory ?? (factory = new NodeFactory());
        }
    }

    [ExcludeFromCodeCoverage]
    public OrasAttributeDimensionOption Copy(ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Emits a new node over the same keyword references, then TrackCopy records it as a copy
        // of this node, using the token source if one is given.
        var copy = OrasEmit.Instance.CreateAttributeDimensionOption(
            Attribute,
            Dimension);

        this.TrackCopy(copy, trackerTokenSource);

        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Both children are mapped through ctx.Apply, and the new node is built from the results.
        return OrasEmit.Instance.CreateAttributeDimensionOption(
            ctx.Apply(Attribute),
            ctx.Apply(Dimension));
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<OrasAttributeDimensionOption, Builder>
    {
        protected override OrasAttributeDimensionOption CreateErrorNode(ref LocationInfo location)
        {
            return new OrasAttributeDimensionOption(ref location);
        }
        
        protected override OrasAttributeDimensionOption CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OrasAttributeDimensionOption(text);
        }

        public override Builder CreateBuilder(OrasAttributeDimensionOption node)
        {
            return new Builder(node);
        }
    }
    
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OrasAttributeDimensionOption>
    {
        public override long Key
        {
            get
            {
                return uniqueKey;
            }
        }
        protected override void WriteChildren(OrasAttributeDimensionOption node, SerializerContext ctx)
        {
            // Attribute is written before Dimension; CreateObject relies on this order.
            ctx.Write(node.Attribute);
            ctx.Write(node.Dimension);
        }

        protected override OrasAttributeDimensionOption CreateObject(SerializerContext ctx)
        {
            // Arguments are evaluated left to right, so the first value read becomes Attribute and
            // the second becomes Dimension.
            return new OrasAttributeDimensionOption((OrasKeyword)ctx.Read(), (OrasKeyword)ctx.Read(), 0);
        }
    }

    [ExcludeFromCodeCoverage]
    public new class Builder: CompoundBuilder<OrasAttributeDimensionOption>
    {
        public Builder(OrasAttributeDimensionOption origin = null): base(origin)
        {
        }

        public override int TypeId
        {
            get
            {
                return OrasConstants.AttributeDimensionOption;
            }
        }

        protected override OrasAttributeDimensionOption BuildImpl()
        {
            // An origin node short-circuits building into a tracked copy of it.
            if (Origin != null)
            {
                return Origin.Copy(CopyTrackerToken);
            }

            try
            {
                // With no origin, OrasEmit receives only the builder's comments.
                return OrasEmit.Instance.AttributeDimensionOption(base.Comments);
            }
            catch (System.ArgumentNullException e)
            {
                // A missing child, reported as ArgumentNullException, is rethrown as the builder's
                // missing-member exception.
                throw this.GetMissingMemberException(e);
            }
        }
    }
}
