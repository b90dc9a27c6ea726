/*
 * Wraps a Python set comprehension in braces as an immutable syntax-tree node with one child,
 * SetComp. The validating constructors reject a null child before the chained constructor runs.
 * The filler and error constructors skip that check. GetSlot and SlotCount expose the child to
 * tree walkers as slot 0. Copy and Replace rebuild the node through PyEmit, the Serializer writes
 * and reads the child in the same order, and the Builder collects a value or a nested builder
 * before BuildImpl emits the node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
    /// <summary>AtomSetComp : “{“ SetComp “}”</summary>
    public partial class PyAtomSetComp : PyAtomElem
    {
        /// <summary>
        /// The only child. Nodes made by the error constructors never assign it, so it stays null
        /// on them.
        /// </summary>
        public readonly PySetComp SetComp;
        public const string NodeName = "AtomSetComp";
        [ExcludeFromCodeCoverage]
        internal PyAtomSetComp(PySetComp setComp) : this(MemberValidation(setComp) ? setComp : null, 0) { }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PySetComp setComp)
        {
            // Names the first null member, or gives null when all members are present; with one
            // member this is a single test.
            string memberName =
                setComp is null ? nameof(SetComp) :
                null;

            if (memberName is object) throw new ArgumentNullException(memberName, "PyAtomSetComp must not contain null members.");

            return true;
        }
        [ExcludeFromCodeCoverage]
        protected PyAtomSetComp(PySetComp setComp, int __filler) :
            base(0)
        {
            this.SetComp = setComp;
        }
        [ExcludeFromCodeCoverage]
        internal PyAtomSetComp(PySetComp setComp, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(setComp) ? setComp : null)
        { }
        [ExcludeFromCodeCoverage]
        protected PyAtomSetComp(ref LocationInfo locationInfo, PySetComp setComp)
            : base(ref locationInfo, false)
        {
            this.SetComp = setComp;
        }
        [ExcludeFromCodeCoverage]
        protected PyAtomSetComp(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal PyAtomSetComp(Sequence<PlainAtom> text) : base(text)
        { }
         /// <summary>
         /// Passes true to the base, so the node is an error node with a location and no child.
         /// </summary>
         [ExcludeFromCodeCoverage]
        protected internal PyAtomSetComp(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected PyAtomSetComp(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.AtomSetComp; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid slot, matching SlotCount of 1. Any other index throws
            // ArgumentException, so both members must change together if a child is added.
            switch (index)
            {
                case 0: return slot.Fill(this.SetComp);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static Factory<PyAtomSetComp, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        static NodeFactory factory;
        /// <summary>
        /// The Serializer reports this value as the Key for this node type.
        /// </summary>
        const long uniqueKey = 637819238199865132;

        [ExcludeFromCodeCoverage]
        public PyAtomSetComp Copy(PyNamedExpr namedExpr = null, PyForIfClauses forIfClauses = null, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // namedExpr and forIfClauses go straight to the child's Copy, so callers can swap
            // parts of the inner comprehension while the brace wrapper is recreated.
            var t = PyEmit.Instance.CreateAtomSetComp(this.SetComp.Copy(namedExpr, forIfClauses, trackerTokenSource));
            this.TrackCopy(t, trackerTokenSource);
            return t;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateAtomSetComp(ctx.Apply<PySetComp>(this.SetComp));
    }

    public partial class PyAtomSetComp
    {
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyAtomSetComp>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes exactly one child; CreateObject reads it back from the same position, so the
            /// two methods must stay in step.
            /// </summary>
            protected override void WriteChildren(PyAtomSetComp node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.SetComp);
            }

            protected override PyAtomSetComp CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The direct cast throws InvalidCastException if the stream holds a different node
                // type at this position.
                var n = new PyAtomSetComp((PySetComp)ctx.Read(), 0);
                return n;
            }
        }
    }

    public partial class PyAtomSetComp
    {
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyAtomSetComp, Builder>
        {
            protected override PyAtomSetComp CreateErrorNode(ref LocationInfo location)
            {
                return new PyAtomSetComp(ref location);
            }

            protected override PyAtomSetComp CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyAtomSetComp(text);
            }

            public override Builder CreateBuilder(PyAtomSetComp node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<PyAtomSetComp>
        {
            public Builder(PyAtomSetComp origin = null) : base(origin)
            {
                // Preloads the existing child so BuildImpl can rebuild the node unchanged or with
                // edits.
                if (origin is object)
                {
                    this.setComp.Value = origin.SetComp;
                }
            }
            public override int TypeId { get { return PyConstants.AtomSetComp; } }

            public PySetComp SetComp
            {
                get { return this.setComp.Value; }
                // Rejects null, so the child can be absent only if it was never assigned.
                set { this.setComp.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SetComp value can't be null."), this); }
            }
            public TBuilder GetSetCompBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PySetComp where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.setComp);
            }
            public PySetComp.Builder GetSetCompBuilder()
            {
                return this.GetSetCompBuilder(PySetComp.Factory);
            }
            public void SetSetCompBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PySetComp
            {
                this.setComp.SetBuilder(builder, this);
            }
            public MemberProxy<PySetComp> GetSetCompSlot()
            {
                // The static lambda returns the field by reference, so the proxy reads and writes
                // this builder's own member.
                return CreateMemberProxy(this, static (builder) => ref builder.setComp);
            }

            protected override PyAtomSetComp BuildImpl()
            {
                // An ArgumentNullException raised while emitting is turned into the missing-member
                // exception.
                try { return PyEmit.Instance.AtomSetComp(this.setComp.GetValue()); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }

            /// <summary>0. SetComp : SetComp</summary>
            Member<PySetComp> setComp;
        }
    }
}
