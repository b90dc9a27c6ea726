/*
 * Represents a primary suffix made of one dotted-name child, held in the readonly DotName field.
 * The Builder, Copy and Replace create nodes through PyEmit.Instance, while the serializer uses
 * the filler constructor, which skips validation. Generic tree walkers see the child as slot 0.
 * The nested Serializer writes and reads that one child at the same position, so the two sides
 * have to change together.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{
    #region PyTPSDotName

    public class PyTPSDotName : PyTPrimarySuffix
    {
        /// <summary>
        /// Only child. The validating constructors and the Builder setter reject null; the error
        /// constructors never assign it.
        /// </summary>
        public readonly PyDotName DotName;
        public const string NodeName = "TPSDotName";
        static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key as this node type's serializer key.
        /// </summary>
        const long uniqueKey = 637818994579741005L;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards
        /// dotName unchanged. This lets the null check run inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTPSDotName(PyDotName dotName) : this(MemberValidation(dotName) ? dotName : null, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyDotName dotName)
        {
            // A null child becomes an ArgumentNullException whose parameter name is "DotName".
            string nullMemberName = dotName == null ? "DotName" : null;
            if (nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, "PyTPSDotName must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns without validation. The serializer's CreateObject uses this overload, so a null
        /// read from the stream is stored as is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTPSDotName(PyDotName dotName, int __filler) : base(0)
        {
            this.DotName = dotName;
        }

        [ExcludeFromCodeCoverage]
        internal PyTPSDotName(PyDotName dotName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(dotName) ? dotName : null) { }

        /// <summary>
        /// Passes isError false, so this path yields a normal, non-error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTPSDotName(ref LocationInfo locationInfo, PyDotName dotName) : base(ref locationInfo, false)
        {
            this.DotName = dotName;
        }

        [ExcludeFromCodeCoverage]
        protected PyTPSDotName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal PyTPSDotName(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal PyTPSDotName(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyTPSDotName(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.TPSDotName;
        /// <summary>
        /// Index 0 is DotName and any other index throws, which matches SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(DotName);
            else throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// The factory is created on first access and cached in the static field. It makes error
        /// nodes from a location or a text sequence, and wraps an existing node in a Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyTPSDotName, Builder> Factory => factory ?? (factory = new NodeFactory());
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyTPSDotName, Builder>
        {
            protected override PyTPSDotName CreateErrorNode(ref LocationInfo location) => new PyTPSDotName(ref location, true);
            protected override PyTPSDotName CreateErrorNode(Sequence<PlainAtom> text) => new PyTPSDotName(text);
            public override Builder CreateBuilder(PyTPSDotName node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        public PyTPSDotName Copy(PyName name = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The child is copied through DotName.Copy, which receives the optional name and the
            // tracker source. The new node then comes from the emitter, and TrackCopy records it
            // against the tracker source.
            var copy = PyEmit.Instance.CreateTPSDotName(DotName.Copy(name, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node with the replacer applied to its only child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            PyEmit.Instance.CreateTPSDotName(ctx.Apply(DotName));

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyTPSDotName>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyTPSDotName node, SerializerContext ctx)
            {
                ctx.Write(node.DotName);
            }

            /// <summary>
            /// Reads the single child that WriteChildren wrote and casts it to PyDotName, so a
            /// different node type at that position fails the cast.
            /// </summary>
            protected override PyTPSDotName CreateObject(SerializerContext ctx)
            {
                var result =
                    new PyTPSDotName((PyDotName)ctx.Read(), 0);
                return result;
            }
        }
        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTPSDotName>
        {
            Member<PyDotName> dotName;

            /// <summary>
            /// Seeding from an existing node copies its DotName, so building without changes yields
            /// an equivalent node.
            /// </summary>
            public Builder(PyTPSDotName origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.dotName.Value = origin.DotName;
                }
            }

            public override int TypeId => PyConstants.TPSDotName;

            public PyDotName DotName { get => dotName.Value; set => dotName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DotName value can't be null."), this); }

            public TBuilder GetDotNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyDotName where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref dotName);
            
            public void SetDotNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyDotName => dotName.SetBuilder<PyDotName>(builder, this);            

            public MemberProxy<PyDotName> GetDotNameSlot() => CreateMemberProxy(this, static b => ref b.dotName);

            /// <summary>
            /// Passes the member value to the emitter. An ArgumentNullException caused by a missing
            /// DotName is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override PyTPSDotName BuildImpl()
            {
                try { return PyEmit.Instance.TPSDotName(dotName.GetValue()); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }

        #endregion


    }

    #endregion
}
