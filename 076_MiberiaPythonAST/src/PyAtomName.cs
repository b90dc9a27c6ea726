/*
 * Defines an atom node that wraps one PyName, together with its factory, serializer and builder.
 * The internal constructors check that the name is not null. The filler constructor used by
 * deserialization skips that check, and so do the error constructors. Copy and Replace build new
 * atoms through PyEmit.Instance. The Builder stores the name in a plain field; a null there,
 * allowed only when an origin exists, makes BuildImpl keep the origin's name.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Miberia.Python.AST;

public class PyAtomName : PyAtomElem
{
    /// <summary>
    /// Assigned only in constructors, and left null by the error constructors.
    /// </summary>
    public readonly PyName Name;

    // Node name
    public const string NodeName = "AtomName";

    // Factory
    private static NodeFactory factory;

    // Unique key for serialization. A different long number should be provided for each
    // node class being serializable
    const long uniqueKey = 637792157072100058L;

    // Constructor requiring full semantic integrity
    [ExcludeFromCodeCoverage]
    internal PyAtomName(
          PyName name
    ) : this(
          MemberValidation(name)           ? name           : null , 0) { }

    // Member validation method
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
          PyName name)
    {
        // A null name is reported with the parameter name "Name".
        var __problem = name == null ? "Name" : null;
        if (__problem != null)
            throw new ArgumentNullException(__problem, "PyAtomName must not contain null members.");
        // Never returns false: it either throws or yields true, so the constructor ternaries
        // always forward name.
        return true;
    }

    // Constructor not requiring complete integrity
    [ExcludeFromCodeCoverage]
    protected PyAtomName(
          PyName name, int __filler) : base(0)
    {
        // No check here, because Serializer.CreateObject rebuilds nodes through this constructor.
        this.Name = name;
    }

    // Constructor not requiring complete integrity. Allow to create a intialized error instance
    [ExcludeFromCodeCoverage]
    internal PyAtomName(
          PyName name
        , ref LocationInfo locationInfo
    ) : this (ref locationInfo, MemberValidation(name)           ? name           : null ) {  }

    // Private unnatural constructor that avoids overload conflict
    [ExcludeFromCodeCoverage]
    protected PyAtomName(
          ref LocationInfo locationInfo
        , PyName name
    ) : base(ref locationInfo, false)
    {
        // Non-error node at the given location; validation has already run in the calling
        // constructor.
        this.Name = name;
    }

    // Private error constructor that avoids overload conflict
    [ExcludeFromCodeCoverage]
    protected PyAtomName(
          ref LocationInfo locationInfo
        , bool isError
    ) : base(ref locationInfo, isError)
    {
    }

    // Copy constructor privacy ensures that node construction always uses builders or
    // caller provided factories for emiting DAST replacements
    [ExcludeFromCodeCoverage]
    protected internal PyAtomName(Sequence<PlainAtom> text) : base(text) { }

    // Error node constructor privacy ensures that node construction always uses builders or
    // caller provided factories for emiting DAST replacements
    [ExcludeFromCodeCoverage]
    protected internal PyAtomName(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    // Callback for error replacement creation
    [ExcludeFromCodeCoverage]
    protected PyAtomName(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return PyConstants.AtomName; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
        // The name is the sole slot, matching SlotCount.
        case 0: return slot.Fill(Name);
        // Every index except 0 throws ArgumentException.
        default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 1; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<PyAtomName, Builder> Factory
    {
        // The NodeFactory is built on the first read and returned on every later one.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public PyAtomName Copy(
          PyName name = null
        , ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
        // A null argument falls back to the current Name: Copy() reuses it, while Copy(n) uses n.
        var result = PyEmit.Instance.CreateAtomName(
            name == null ? Name : name);
        // Records the copy with the optional tracker source once the new node exists.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PyAtomName, Builder>
    {
        /// <summary>
        /// Error nodes hold a location or text only, with Name left null.
        /// </summary>
        protected override PyAtomName CreateErrorNode(ref LocationInfo location)
        {
            return new PyAtomName(ref location);
        }

        protected override PyAtomName CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PyAtomName(text);
        }

        public override Builder CreateBuilder(PyAtomName node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate so it can be located by composition.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyAtomName>
    {
        public override long Key { get { return uniqueKey; } }


        protected override void WriteChildren(PyAtomName node, SerializerContext ctx)
        {
            // The single written child pairs with the single Read in CreateObject.
            ctx.Write<PyName>(node.Name);
        }

        protected override PyAtomName CreateObject(SerializerContext ctx)
        {
            // Bypasses MemberValidation by using the filler constructor.
            var result = new PyAtomName((PyName)ctx.Read(), 0);
            return result;
        }
    }

    /// <summary>
    /// The replacer is applied to the name, and its result is wrapped in a new atom.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        => PyEmit.Instance.CreateAtomName(ctx.Apply(this.Name));

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyAtomName>
    {
        /// <summary>
        /// Plain field, so unlike Member-backed builders there is no nested builder for the name.
        /// </summary>
        private PyName name;

        public Builder(PyAtomName origin = null) : base(origin)
        {
            if (origin != null)
            {
                // Copied from the origin so a builder left unchanged reproduces the same name.
                this.name = origin.Name;
            }
        }

        public override int TypeId { get { return PyConstants.AtomName; } }

        public PyName Name
        {
            get { return this.name; }
            set
            {
                // Without an origin a null name throws; with one, null is stored and later means
                // keep the origin's name.
                if (Origin == null && value == null)
                    throw new ArgumentNullException("value", "Name value can't be null.");
                this.name = value;
                // Every assignment, null included, flags the builder as modified.
                SetModified();
            }
        }

        [ExcludeFromCodeCoverage]
        protected override PyAtomName BuildImpl()
        {
            // Example: with origin N and Name set to n, the result is N.Copy(n, token); with Name
            // set to null, N.Copy keeps N.Name.
            if (Origin != null)
                return Origin.Copy(
                    name                    , CopyTrackerToken);
            try
            {
                // Without an origin, a name that was never set is still null here, and the
                // ArgumentNullException that may follow is converted below.
                return PyEmit.Instance.AtomName(
                    name);
            }
            catch (ArgumentNullException ex)
            {
                // Surfaces the null failure as the builder's missing-member exception.
                throw GetMissingMemberException(ex);
            }
        }
    }
}
