/*
 * Defines an atom node holding one PyLiteral child, with its factory, serializer and builder.
 * Validating constructors throw on a null literal, the filler and location constructors store it,
 * and error constructors leave it null. Unlike the Member-backed builders, this Builder keeps the
 * literal in a plain field. There, a null value is allowed only when the builder has an origin,
 * and BuildImpl then copies the origin, where a null literal means keep the original. Without an
 * origin, BuildImpl creates the node through PyEmit.Instance.AtomLiteral.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Miberia.Python.AST;

public class PyAtomLiteral : PyAtomElem
{
    /// <summary>
    /// Set once in constructors; the error constructors leave it null.
    /// </summary>
    public readonly PyLiteral Literal;

    // Node name
    public const string NodeName = "AtomLiteral";

    // Factory
    private static NodeFactory factory;

    // Unique key for serialization. A different long number should be provided for each
    // node class being serializable
    const long uniqueKey = 637794064188981265L;

    // Constructor requiring full semantic integrity
    [ExcludeFromCodeCoverage]
    internal PyAtomLiteral(
          PyLiteral literal
    ) : this(
          MemberValidation(literal)           ? literal           : null , 0) { }

    // Member validation method
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
          PyLiteral literal)
    {
        // A null literal is reported with the parameter name "Literal".
        var __problem = literal == null ? "Literal" : null;
        if (__problem != null)
            throw new ArgumentNullException(__problem, "PyAtomLiteral must not contain null members.");
        // Returns true or throws, so the ternary in the internal constructors always passes
        // literal through.
        return true;
    }

    // Constructor not requiring complete integrity
    [ExcludeFromCodeCoverage]
    protected PyAtomLiteral(
          PyLiteral literal, int __filler) : base(0)
    {
        // Stores the literal unchecked; Serializer.CreateObject uses this path.
        this.Literal = literal;
    }

    // Constructor not requiring complete integrity. Allow to create a intialized error instance
    [ExcludeFromCodeCoverage]
    internal PyAtomLiteral(
          PyLiteral literal
        , ref LocationInfo locationInfo
    ) : this (ref locationInfo, MemberValidation(literal)           ? literal           : null ) {  }

    // Private unnatural constructor that avoids overload conflict
    [ExcludeFromCodeCoverage]
    protected PyAtomLiteral(
          ref LocationInfo locationInfo
        , PyLiteral literal
    ) : base(ref locationInfo, false)
    {
        // Marks the node as non-error at the given location; the caller has already validated
        // literal.
        this.Literal = literal;
    }

    // Private error constructor that avoids overload conflict
    [ExcludeFromCodeCoverage]
    protected PyAtomLiteral(
          ref LocationInfo locationInfo
        , bool isError
    ) : base(ref locationInfo, isError)
    {
    }

    // Copy constructor privacy ensures that node construction always uses builders or
    // caller provided factories for emiting DAST replacements
    [ExcludeFromCodeCoverage]
    protected internal PyAtomLiteral(Sequence<PlainAtom> text) : base(text) { }

    // Error node constructor privacy ensures that node construction always uses builders or
    // caller provided factories for emiting DAST replacements
    [ExcludeFromCodeCoverage]
    protected internal PyAtomLiteral(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    // Callback for error replacement creation
    [ExcludeFromCodeCoverage]
    protected PyAtomLiteral(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return PyConstants.AtomLiteral; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
        // Slot 0 is the literal, and SlotCount returns 1.
        case 0: return slot.Fill(Literal);
        // Any other index throws.
        default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 1; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<PyAtomLiteral, Builder> Factory
    {
        // Creates the NodeFactory on first use and keeps it for later calls.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public PyAtomLiteral Copy(
          PyLiteral literal = null
        , ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
        // Passing null keeps the current literal: Copy() hands Literal to CreateAtomLiteral, while
        // Copy(x) hands x.
        var result = PyEmit.Instance.CreateAtomLiteral(
            literal == null ? Literal : literal);
        // Copy tracking happens after the new node is created.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PyAtomLiteral, Builder>
    {
        /// <summary>
        /// Error nodes keep a location or text but no literal.
        /// </summary>
        protected override PyAtomLiteral CreateErrorNode(ref LocationInfo location)
        {
            return new PyAtomLiteral(ref location);
        }

        protected override PyAtomLiteral CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PyAtomLiteral(text);
        }

        public override Builder CreateBuilder(PyAtomLiteral node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// MEF export, so the serializer can be discovered as an ISerializerDelegate.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyAtomLiteral>
    {
        public override long Key { get { return uniqueKey; } }


        protected override void WriteChildren(PyAtomLiteral node, SerializerContext ctx)
        {
            // The literal is the only child written and must match the single Read in
            // CreateObject.
            ctx.Write<PyLiteral>(node.Literal);
        }

        protected override PyAtomLiteral CreateObject(SerializerContext ctx)
        {
            // Goes through the filler constructor, which does not run MemberValidation.
            var result = new PyAtomLiteral((PyLiteral)ctx.Read(), 0);
            return result;
        }
    }

    /// <summary>
    /// ctx.Apply processes the literal, and the result is wrapped in a new atom.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        => PyEmit.Instance.CreateAtomLiteral(ctx.Apply(this.Literal));

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyAtomLiteral>
    {
        /// <summary>
        /// A plain field rather than a Member wrapper, so there is no nested-builder or slot API
        /// for the literal.
        /// </summary>
        private PyLiteral literal;

        public Builder(PyAtomLiteral origin = null) : base(origin)
        {
            if (origin != null)
            {
                // Seeded from the origin so an unmodified builder rebuilds with the same literal.
                this.literal = origin.Literal;
            }
        }

        public override int TypeId { get { return PyConstants.AtomLiteral; } }

        public PyLiteral Literal
        {
            get { return this.literal; }
            set
            {
                // Null is refused only for a builder without an origin. With an origin it is
                // accepted, and Copy later treats it as keep the origin's literal.
                if (Origin == null && value == null)
                    throw new ArgumentNullException("value", "Literal value can't be null.");
                this.literal = value;
                // Marks the builder modified after every assignment, including a null one.
                SetModified();
            }
        }

        [ExcludeFromCodeCoverage]
        protected override PyAtomLiteral BuildImpl()
        {
            // Example: a builder made from node N with Literal set to x builds N.Copy(x, token).
            // With Literal set to null it builds N.Copy(null, token), which keeps N.Literal.
            if (Origin != null)
                return Origin.Copy(
                    literal                    , CopyTrackerToken);
            try
            {
                // With no origin and no literal ever set, literal is still null, and an
                // ArgumentNullException from this call is converted below.
                return PyEmit.Instance.AtomLiteral(
                    literal);
            }
            catch (ArgumentNullException ex)
            {
                // Rethrows as the builder's missing-member exception.
                throw GetMissingMemberException(ex);
            }
        }
    }
}
