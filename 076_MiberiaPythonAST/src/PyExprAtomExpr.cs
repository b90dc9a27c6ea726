/*
 * Defines an immutable syntax-tree node that pairs one atom with its sequence of trailers, along
 * with the code that builds, copies and stores it. Nodes come from validated internal
 * constructors, from error constructors, or from the serializer, which reads both children in the
 * order WriteChildren wrote them and skips the null check. Tree walkers reach the two children
 * through GetSlot and SlotCount. Replace and Copy never mutate the node; they emit a new one
 * through PyEmit.Instance. The nested Builder holds each child either as a value or as a child
 * builder, and BuildImpl either copies its origin node or emits a fresh one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
namespace Miberia.Python.AST
{
    public class PyExprAtomExpr : PyExpr
    {
        public const string NodeName = "ExprAtomExpr";
        /// <summary>
        /// Required child: the validating constructors reject null, and Copy treats a null argument
        /// as keeping this value, so copying cannot clear it.
        /// </summary>
        public readonly PyExprAtom AnAtom;
        public readonly PyTrailerExprSeq Trailers;
        /// <summary>
        /// MemberValidation runs inside the chained argument list, so it throws before any field is
        /// set. The ": null" branch is never taken, because the check either returns true or
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyExprAtomExpr(PyExprAtom anAtom, PyTrailerExprSeq trailers)
            : this(MemberValidation(anAtom, trailers) ? anAtom : null, trailers, 0)
        { }

        /// <summary>
        /// Reports only the first null member in declaration order, so when both arguments are null
        /// the exception names AnAtom, not Trailers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyExprAtom anAtom, PyTrailerExprSeq trailers)
        {
            var nullmember = (anAtom == null) ? "AnAtom" :
                             (trailers == null) ? "Trailers" :
                             null;
            if (nullmember != null) throw new ArgumentNullException(nullmember, "PyExprAtomExpr must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this unvalidated overload from the internal one
        /// that takes the same two nodes. The serializer calls it with 0 to rebuild nodes without
        /// the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyExprAtomExpr(PyExprAtom anAtom, PyTrailerExprSeq trailers, int __filler)
            : base(0)
        {
            this.AnAtom = anAtom;
            this.Trailers = trailers;
        }

        /// <summary>
        /// Location-bearing form of the validating constructor; the location is passed by reference
        /// to the base with isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyExprAtomExpr(PyExprAtom anAtom, PyTrailerExprSeq trailers, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(anAtom, trailers) ? anAtom : null, trailers)
        { }

        [ExcludeFromCodeCoverage]
        protected PyExprAtomExpr(ref LocationInfo locationInfo, PyExprAtom anAtom, PyTrailerExprSeq trailers)
            : base(ref locationInfo, false)
        {
            this.AnAtom = anAtom;
            this.Trailers = trailers;
        }

        /// <summary>
        /// The error-node constructors below assign neither child, so AnAtom and Trailers stay null
        /// on such nodes. The factory's CreateErrorNode overloads use the LocationInfo and text
        /// forms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyExprAtomExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }
        [ExcludeFromCodeCoverage]
        protected internal PyExprAtomExpr(Sequence<PlainAtom> text)
            : base(text)
        { }
        [ExcludeFromCodeCoverage]
        protected internal PyExprAtomExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected PyExprAtomExpr(PlainAtom node)
            : base(node)
        { }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.ExprAtomExpr; } }
        /// <summary>
        /// Exposes children by position for generic traversal: 0 is AnAtom, 1 is Trailers, and any
        /// other index throws. This range must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(AnAtom);
            if (index == 1) return slot.Fill(Trailers);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyExprAtomExpr, Builder>
        {
            protected override PyExprAtomExpr CreateErrorNode (ref LocationInfo location)
            {
                return new PyExprAtomExpr (ref location);
            }

            protected override PyExprAtomExpr CreateErrorNode (Sequence<PlainAtom> text)
            {
                return new PyExprAtomExpr (text);
            }

            public override Builder CreateBuilder (PyExprAtomExpr node)
            {
                return new Builder (node);
            }
        }

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PyExprAtomExpr, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private const long uniqueKey = 636625024530369240;
        /// <summary>
        /// Each null argument keeps the current child, so Copy() with no arguments yields a node
        /// with the same children. The result is registered through TrackCopy with the given token
        /// source, which defaults to null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyExprAtomExpr Copy(PyExprAtom anAtom = null, PyTrailerExprSeq trailers = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateExprAtomExpr(
                                      anAtom ?? this.AnAtom, 
                                      trailers ?? this.Trailers);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Passes each child through ctx.Apply and emits a new node from the results; unlike Copy,
        /// it does not call TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateExprAtomExpr(
                                      ctx.Apply(AnAtom), 
                                      ctx.Apply(Trailers));
        }

        /// <summary>
        /// The Export attribute publishes this class as an ISerializerDelegate for
        /// composition-based discovery, and Key ties stored records to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyExprAtomExpr>
        {
            public override long Key { get { return PyExprAtomExpr.uniqueKey; } }
            /// <summary>
            /// The write order defines the record layout: AnAtom first, then Trailers.
            /// </summary>
            protected override void WriteChildren(PyExprAtomExpr node, SerializerContext ctx)
            {
                ctx.Write(node.AnAtom);
                ctx.Write(node.Trailers);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the two Read calls consume children in the
            /// order WriteChildren wrote them. Swapping them would make the casts fail on load.
            /// </summary>
            protected override PyExprAtomExpr CreateObject(SerializerContext ctx)
            {
                var result = new PyExprAtomExpr((PyExprAtom)ctx.Read(), (PyTrailerExprSeq)ctx.Read(), 0);
                return result;
            }
        }

        /// <summary>
        /// Mutable companion used to assemble or edit a node; each Member field can hold either a
        /// finished child or a child builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<PyExprAtomExpr>
        {
            Member<PyExprAtom> anAtom;
            Member<PyTrailerExprSeq> trailers;

            /// <summary>
            /// When given an origin node, seeds both members from it so that unchanged children
            /// carry over when BuildImpl copies the origin.
            /// </summary>
            public Builder(PyExprAtomExpr origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.anAtom.Value = origin.AnAtom;
                    this.trailers.Value = origin.Trailers;
                }
            }

            public override int TypeId {
                get { return PyConstants.ExprAtomExpr; }
            }
            /// <summary>
            /// Rejects null when the value is assigned, so a missing atom shows up where it was set
            /// rather than at build time.
            /// </summary>
            public PyExprAtom AnAtom { 
                get { return anAtom.Value; } 
                set { anAtom.SetValue(value ?? throw new ArgumentNullException(nameof(value), "AnAtom value can't be null."), this); } 
            }

            /// <summary>
            /// Obtains a nested builder for the atom through the supplied factory, so the child can
            /// be edited in place before this builder is built.
            /// </summary>
            public TBuilder GetAnAtomBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : PyExprAtom
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<PyExprAtom, TNode, TBuilder>(factory, ref anAtom);
            }

            public void SetAnAtomBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : PyExprAtom
            {
                 anAtom.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy bound by reference to the anAtom member, so writes through it update
            /// this builder's field.
            /// </summary>
            public MemberProxy<PyExprAtom> GetAnAtomSlot()
            {            
                return BaseBuilder.CreateMemberProxy<PyExprAtomExpr.Builder, PyExprAtom>(
                    this,
                    builder => ref builder. anAtom);
            }
            public PyTrailerExprSeq Trailers { 
                get { return trailers.Value; } 
                set { trailers.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Trailers value can't be null."), this); } 
            }

            public TBuilder GetTrailersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : PyTrailerExprSeq
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<PyTrailerExprSeq, TNode, TBuilder>(factory, ref trailers);
            }

            /// <summary>
            /// Convenience overload that uses the trailer sequence's own factory.
            /// </summary>
            public PyTrailerExprSeq.Builder GetTrailersBuilder()
            {
                return GetTrailersBuilder<PyTrailerExprSeq, PyTrailerExprSeq.Builder>(PyTrailerExprSeq.Factory);
            }

            public void SetTrailersBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : PyTrailerExprSeq
            {
                 trailers.SetBuilder(builder, this);
            }

            public MemberProxy<PyTrailerExprSeq> GetTrailersSlot()
            {            
                return BaseBuilder.CreateMemberProxy<PyExprAtomExpr.Builder, PyTrailerExprSeq>(
                    this,
                    builder => ref builder. trailers);
            }

            /// <summary>
            /// With an origin, copies it using the current atom and either freshly built or stored
            /// trailers. Without an origin, emits a new node and rethrows any ArgumentNullException
            /// from an unset member as the builder's missing-member exception.
            /// </summary>
            protected override PyExprAtomExpr BuildImpl()
            {
                if (Origin != null) return Origin.Copy(
                    anAtom.GetValue(), 
                    trailers.Builder?.Build() ?? trailers.Value, 
                    CopyTrackerToken);
                try { return PyEmit.Instance.ExprAtomExpr(
                    anAtom.GetValue(), 
                    trailers.Builder?.Build() ?? trailers.Value); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
