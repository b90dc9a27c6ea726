/*
 * Defines an atom node holding one PyGroup child, with its factory, serializer and builder.
 * Construction splits three ways: validating constructors throw on a null child, filler and
 * location constructors store it, and error constructors leave it null. Copy keeps the current
 * child unless a replacement is passed. The Builder uses that Copy path whenever it was created
 * from an existing node, so copy tracking flows through CopyTrackerToken. Without an origin,
 * BuildImpl asks PyEmit.Instance.AtomGroup for a new node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Miberia.Python.AST;

public class PyAtomGroup : PyAtomElem
{
    /// <summary>
    /// Set only in constructors, and null on error nodes.
    /// </summary>
    public readonly PyGroup Group;

    // Node name
    public const string NodeName = "AtomGroup";

    // Factory
    private static NodeFactory factory;

    // Unique key for serialization. A different long number should be provided for each
    // node class being serializable
    const long uniqueKey = 637788752321285120L;

    // Constructor requiring full semantic integrity
    [ExcludeFromCodeCoverage]
    internal PyAtomGroup(
          PyGroup group
    ) : this(
          MemberValidation(group)           ? group           : null , 0) { }

    // Member validation method
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
          PyGroup group)
    {
        // A null group throws ArgumentNullException with the parameter name "Group".
        var __problem = group == null ? "Group" : null;
        if (__problem != null)
            throw new ArgumentNullException(__problem, "PyAtomGroup must not contain null members.");
        // Always true when reached, which lets the internal constructors run this check inside
        // their this(...) argument before chaining.
        return true;
    }

    // Constructor not requiring complete integrity
    [ExcludeFromCodeCoverage]
    protected PyAtomGroup(
          PyGroup group, int __filler) : base(0)
    {
        // Stores the child without checks; Serializer.CreateObject relies on this to rebuild nodes
        // from stream data.
        this.Group = group;
    }

    // Constructor not requiring complete integrity. Allow to create a intialized error instance
    [ExcludeFromCodeCoverage]
    internal PyAtomGroup(
          PyGroup group
        , ref LocationInfo locationInfo
    ) : this (ref locationInfo, MemberValidation(group)           ? group           : null ) {  }

    // Private unnatural constructor that avoids overload conflict
    [ExcludeFromCodeCoverage]
    protected PyAtomGroup(
          ref LocationInfo locationInfo
        , PyGroup group
    ) : base(ref locationInfo, false)
    {
        // Creates a non-error node at a known location; the caller has already validated group.
        this.Group = group;
    }

    // Private error constructor that avoids overload conflict
    [ExcludeFromCodeCoverage]
    protected PyAtomGroup(
          ref LocationInfo locationInfo
        , bool isError
    ) : base(ref locationInfo, isError)
    {
    }

    // Copy constructor privacy ensures that node construction always uses builders or
    // caller provided factories for emiting DAST replacements
    [ExcludeFromCodeCoverage]
    protected internal PyAtomGroup(Sequence<PlainAtom> text) : base(text) { }

    // Error node constructor privacy ensures that node construction always uses builders or
    // caller provided factories for emiting DAST replacements
    [ExcludeFromCodeCoverage]
    protected internal PyAtomGroup(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    // Callback for error replacement creation
    [ExcludeFromCodeCoverage]
    protected PyAtomGroup(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return PyConstants.AtomGroup; } }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
        // The only slot, and SlotCount returns 1 to match.
        case 0: return slot.Fill(Group);
        // Indexes other than 0 throw ArgumentException.
        default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 1; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<PyAtomGroup, Builder> Factory
    {
        // Lazy: the NodeFactory is created on first read and then reused.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public PyAtomGroup Copy(
          PyGroup group = null
        , ICopyTrackerTokenSource trackerTokenSource = null
    )
    {
        // A null argument keeps the existing child. For example, Copy() passes the current Group
        // to CreateAtomGroup, while Copy(g) passes g.
        var result = PyEmit.Instance.CreateAtomGroup(group ?? Group);
        // The tracker source, null by default, is handed to TrackCopy together with the result.
        TrackCopy(result, trackerTokenSource);
        return result;
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PyAtomGroup, Builder>
    {
        /// <summary>
        /// Both error factories leave Group null; one records a location, the other the source
        /// text.
        /// </summary>
        protected override PyAtomGroup CreateErrorNode(ref LocationInfo location)
        {
            return new PyAtomGroup(ref location);
        }

        protected override PyAtomGroup CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PyAtomGroup(text);
        }

        public override Builder CreateBuilder(PyAtomGroup node)
        {
            return new Builder(node);
        }
    }

    /// <summary>
    /// Exported for MEF as an ISerializerDelegate so it can be found through composition.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PyAtomGroup>
    {
        public override long Key { get { return uniqueKey; } }


        protected override void WriteChildren(PyAtomGroup node, SerializerContext ctx)
        {
            // Writes only the child, so CreateObject reads exactly one value back.
            ctx.Write<PyGroup>(node.Group);
        }

        protected override PyAtomGroup CreateObject(SerializerContext ctx)
        {
            // The read value is cast to PyGroup and stored through the filler constructor without
            // MemberValidation.
            var result = new PyAtomGroup((PyGroup)ctx.Read(), 0);
            return result;
        }
    }

    /// <summary>
    /// ctx.Apply processes the child before a new atom is created from the result.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        => PyEmit.Instance.CreateAtomGroup(ctx.Apply(this.Group));

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PyAtomGroup>
    {
        /// <summary>
        /// Member wrapper that holds either a PyGroup value or a builder set through
        /// SetGroupBuilder.
        /// </summary>
        private Member<PyGroup> group;

        public Builder(PyAtomGroup origin = null) : base(origin)
        {
            if (origin != null)
            {
                // Seeds the member from the origin so an untouched builder carries the original
                // child.
                this.group.Value = origin.Group;
            }
        }

        public override int TypeId { get { return PyConstants.AtomGroup; } }

        public PyGroup Group
        {
            get { return this.group.Value; }
            // Null throws immediately; otherwise SetValue stores the value with this builder as
            // owner.
            set { this.group.SetValue(value ?? throw new ArgumentNullException("value", "Group value can't be null."), this); }
        }

        /// <summary>
        /// group is passed by ref so GetBuilder can act on the field itself.
        /// </summary>
        public TBuilder GetGroupBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : PyGroup
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref group);

        public void SetGroupBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : PyGroup
            => this.group.SetBuilder(builder, this);

        /// <summary>
        /// Proxy over the group field, reached through a ref-returning lambda.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public MemberProxy<PyGroup> GetGroupSlot()
            => CreateMemberProxy(this, x => ref x.group);

        [ExcludeFromCodeCoverage]
        protected override PyAtomGroup BuildImpl()
        {
            // With an origin, the build goes through Origin.Copy using the current member value
            // and CopyTrackerToken. This branch sits outside the try block, so its exceptions
            // propagate unchanged.
            if (Origin != null)
                return Origin.Copy(
                    group.GetValue()                    , CopyTrackerToken);
            try
            {
                // Without an origin, the new node comes from PyEmit.Instance.AtomGroup.
                return PyEmit.Instance.AtomGroup(
                    group.GetValue());
            }
            catch (ArgumentNullException ex)
            {
                // An ArgumentNullException raised here is rethrown as the builder's missing-member
                // exception.
                throw GetMissingMemberException(ex);
            }
        }
    }
}
