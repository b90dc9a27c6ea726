/*
 * Represents a star-target atom made of a single required name, as an immutable AST node with one
 * child slot. The internal constructors reject a null name before the base constructor runs, while
 * the protected overloads store values unchecked and serve error nodes and deserialization. Copy
 * and Replace emit new nodes through PyEmit.Instance. The Builder keeps one name field and either
 * copies it into its origin or passes it to PyEmit when there is no origin.
 */
namespace Miberia.Python.AST
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    /// <summary>
    /// Type PyStarAtomName
    /// </summary>
    /// <remarks>
    /// Syntax:<para/>
    /// Name.<para/>
    /// </remarks>
    public class PyStarAtomName : PyStarAtom
    {
        /// <summary>
        /// Name of this node type.
        /// </summary>
        public const string NodeName = "StarAtomName";

        /// <summary>
        /// Required child; only the internal constructors check it, through MemberValidation.
        /// </summary>
        public readonly PyName Name;

        /// <summary>
        /// Validation runs inside the chained call's arguments, before the base constructor; a null
        /// name throws ArgumentNullException naming Name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyStarAtomName(PyName name)
            : this((MemberValidation(name) ? name : null), 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyName name)
        {
            var memberName = (name == null) ? "Name" : null;
            if (memberName != null) throw new ArgumentNullException(memberName, "PyStarAtomName must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only separates this unchecked overload from the internal one-argument
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarAtomName(PyName name, int __filler)
            : base(0)
        {
            this.Name = name;
        }

        [ExcludeFromCodeCoverage]
        internal PyStarAtomName(PyName name, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(name) ? name : null))
        { }

        [ExcludeFromCodeCoverage]
        protected PyStarAtomName(ref LocationInfo locationInfo, PyName name)
            : base(ref locationInfo, false)
        {
            this.Name = name;
        }

        /// <summary>
        /// The error-node constructors leave Name unassigned. NodeFactory uses the text and
        /// location forms, and the location form passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarAtomName(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal PyStarAtomName(Sequence<PlainAtom> text)
            : base(text)
        { }

        [ExcludeFromCodeCoverage]
        protected internal PyStarAtomName(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected PyStarAtomName(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.StarAtomName; } }

        /// <summary>
        /// Slot 0 is the name; every other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Name);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static new Factory<PyStarAtomName, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        static NodeFactory factory;

        /// <summary>
        /// Null means 'keep the current name', so Copy() and Copy(null) both reuse this.Name and a
        /// name can never be cleared through Copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarAtomName Copy(PyName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var tmp_0 = PyEmit.Instance.CreateStarAtomName((name == null) ? this.Name : name);
            TrackCopy(tmp_0, trackerTokenSource);
            return tmp_0;
        }

        /// <summary>
        /// Builds a new node from the replaced name instead of changing this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            PyEmit.Instance.CreateStarAtomName(ctx.Apply(Name));

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyStarAtomName, Builder>
        {
            protected override PyStarAtomName CreateErrorNode(ref LocationInfo location) => new PyStarAtomName(ref location);
            protected override PyStarAtomName CreateErrorNode(Sequence<PlainAtom> text) => new PyStarAtomName(text);
            public override Builder CreateBuilder(PyStarAtomName node) => new Builder(node);
        }


        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyStarAtomName>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(PyStarAtomName node, SerializerContext ctx)
            {
                ctx.Write(node.Name);
            }

            protected override PyStarAtomName CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so the name read back does not go through
                // MemberValidation.
                var result = new PyStarAtomName((PyName)ctx.Read(), 0);
                return result;
            }
        }
        /// <summary>
        /// Returned as the Serializer Key for this node type.
        /// </summary>
        const long uniqueKey = 637824385712285321L;

        ///<summary>
        /// This class provide a Builder for PyStarAtomName instances.
        ///</summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyStarAtomName>
        {
            private PyName name;

            public Builder(PyStarAtomName origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Starting from an origin copies its name into the builder.
                    this.name = origin.Name;
                }
            }

            public override int TypeId { get { return PyConstants.StarAtomName; } }
            public PyName Name
            {
                get
                {
                    return this.name;
                }
                set
                {
                    // Null is refused only when there is no origin. With an origin, setting null
                    // is allowed, and BuildImpl's Copy(null) then keeps the origin's name. Every
                    // accepted assignment marks the builder modified, even if the value is
                    // unchanged.
                    if (Origin == null && value == null) throw new ArgumentNullException("value", "Name value can't be null.");
                    this.name = value;
                    SetModified();
                }
            }

            protected override PyStarAtomName BuildImpl()
            {
                // With an origin, the result is a copy, and the builder's tracking token is passed
                // along.
                if (this.Origin != null) return Origin.Copy(name, CopyTrackerToken);

                try
                {
                    return PyEmit.Instance.StarAtomName(name);
                }
                catch (ArgumentNullException e)
                {
                    // If no name was set, PyEmit's null-argument failure is turned into the
                    // builder's missing-member error.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
