/*
 * Represents a primary suffix made of one generator-expression child, held in the readonly GenExp
 * field. The Builder, Copy and Replace create nodes through PyEmit.Instance, while the serializer
 * uses the filler constructor, which skips validation. Generic traversal sees the child as slot 0,
 * and the nested Serializer writes and reads it at that same position. The Builder can also hand
 * out a nested PyGenExp builder, so a caller can edit the inner expression in place before
 * building.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;

namespace Miberia.Python.AST
{
    #region PyTPSGenExp

    public class PyTPSGenExp : PyTPrimarySuffix
    {
        /// <summary>
        /// Only child. The validating constructors and the Builder setter reject null; the error
        /// constructors never assign it.
        /// </summary>
        public readonly PyGenExp GenExp;
        public const string NodeName = "TPSGenExp";
        static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key as this node type's serializer key.
        /// </summary>
        const long uniqueKey = 637818994579751021L;

        /// <summary>
        /// MemberValidation either throws or returns true, so genExp is forwarded unchanged once
        /// the null check has run inside the initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyTPSGenExp(PyGenExp genExp) : this(MemberValidation(genExp) ? genExp : null, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyGenExp genExp)
        {
            // A null child yields an ArgumentNullException whose parameter name is "GenExp".
            string nullMemberName = genExp == null ? "GenExp" : null;
            if (nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, "PyTPSGenExp must not contain null members.");
            return true;
        }

        /// <summary>
        /// No validation here. CreateObject relies on this overload, so whatever the stream yields
        /// is stored directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTPSGenExp(PyGenExp genExp, int __filler) : base(0)
        {
            this.GenExp = genExp;
        }

        [ExcludeFromCodeCoverage]
        internal PyTPSGenExp(PyGenExp genExp, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(genExp) ? genExp : null) { }

        /// <summary>
        /// Passes isError false, unlike the location-only constructor, which marks the node as an
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyTPSGenExp(ref LocationInfo locationInfo, PyGenExp genExp) : base(ref locationInfo, false)
        {
            this.GenExp = genExp;
        }

        [ExcludeFromCodeCoverage]
        protected PyTPSGenExp(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal PyTPSGenExp(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal PyTPSGenExp(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected PyTPSGenExp(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.TPSGenExp;
        /// <summary>
        /// Slot 0 is GenExp. Every other index throws, in line with SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(GenExp);
            else throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        /// <summary>
        /// Created lazily on first access and cached in the static field. Its error nodes come from
        /// either a location or a text sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyTPSGenExp, Builder> Factory => factory ?? (factory = new NodeFactory());
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyTPSGenExp, Builder>
        {
            protected override PyTPSGenExp CreateErrorNode(ref LocationInfo location) => new PyTPSGenExp(ref location, true);
            protected override PyTPSGenExp CreateErrorNode(Sequence<PlainAtom> text) => new PyTPSGenExp(text);
            public override Builder CreateBuilder(PyTPSGenExp node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        public PyTPSGenExp Copy(PyNamedExpr namedExpr = null, PyForIfClauses forIfClauses = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The optional namedExpr and forIfClauses are handed to GenExp.Copy together with the
            // tracker source, so the replacement parts are applied inside the copied child. This
            // node is then rebuilt around it by the emitter.
            var copy = PyEmit.Instance.CreateTPSGenExp(GenExp.Copy(namedExpr, forIfClauses, trackerTokenSource));
            // Records the new node against the tracker source after it is created.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) =>
            PyEmit.Instance.CreateTPSGenExp(ctx.Apply(GenExp));

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyTPSGenExp>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyTPSGenExp node, SerializerContext ctx)
            {
                ctx.Write(node.GenExp);
            }

            /// <summary>
            /// Reads the one child that WriteChildren wrote and casts it to PyGenExp, so another
            /// node type at that position fails the cast.
            /// </summary>
            protected override PyTPSGenExp CreateObject(SerializerContext ctx)
            {
                var result =
                    new PyTPSGenExp((PyGenExp)ctx.Read(), 0);
                return result;
            }
        }
        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyTPSGenExp>
        {
            Member<PyGenExp> genExp;

            /// <summary>
            /// Seeding from an origin copies its GenExp, so an unchanged builder reproduces an
            /// equivalent node.
            /// </summary>
            public Builder(PyTPSGenExp origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.genExp.Value = origin.GenExp;
                }
            }

            public override int TypeId => PyConstants.TPSGenExp;

            public PyGenExp GenExp { get => genExp.Value; set => genExp.SetValue(value ?? throw new ArgumentNullException(nameof(value), "GenExp value can't be null."), this); }

            public TBuilder GetGenExpBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyGenExp where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref genExp);

            /// <summary>
            /// Shortcut that supplies PyGenExp.Factory to the generic overload, producing a
            /// PyGenExp.Builder for the child.
            /// </summary>
            public PyGenExp.Builder GetGenExpBuilder() =>
                GetGenExpBuilder<PyGenExp, PyGenExp.Builder>(PyGenExp.Factory);

            public void SetGenExpBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyGenExp => genExp.SetBuilder<PyGenExp>(builder, this);            

            public MemberProxy<PyGenExp> GetGenExpSlot() => CreateMemberProxy(this, static b => ref b.genExp);

            /// <summary>
            /// The member's value goes to the emitter. An ArgumentNullException from a missing
            /// GenExp turns into the builder's missing-member exception.
            /// </summary>
            protected override PyTPSGenExp BuildImpl()
            {
                try { return PyEmit.Instance.TPSGenExp(genExp.GetValue()); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }

        #endregion


    }

    #endregion
}
