/*
 * Defines the immutable syntax-tree node for a bracketed list: an opening bracket, an optional
 * element sequence and a closing bracket. Both brackets are required and are checked by the
 * validating constructors, while Elements is an Option that may be empty. Traversal sees three
 * positional slots, and serialization writes and reads the three parts in the same order. Replace
 * and Copy rebuild the node through PyEmit.Instance. The nested Builder edits only the element
 * sequence; when it copies an origin, the brackets come from that origin.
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
    public class PyListExpr : PyExprAtom
    {
        public const string NodeName = "ListExpr";
        /// <summary>
        /// Required bracket. The Option-typed Elements is exempt from the null check, so only the
        /// two punctuators are validated.
        /// </summary>
        public readonly PyPunctuator Lbracket;
        public readonly Option<PyExprSequence> Elements;
        public readonly PyPunctuator Rbracket;
        /// <summary>
        /// MemberValidation runs inside the chained call, so a null bracket throws before any field
        /// is assigned; the ternary's null branch is unreachable.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyListExpr(PyPunctuator lbracket, Option<PyExprSequence> elements, PyPunctuator rbracket)
            : this(MemberValidation(lbracket, rbracket) ? lbracket : null, elements, rbracket, 0)
        { }

        /// <summary>
        /// Checks Lbracket before Rbracket, so when both are null the exception names Lbracket.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyPunctuator lbracket, PyPunctuator rbracket)
        {
            var nullmember = (lbracket == null) ? "Lbracket" :
                             (rbracket == null) ? "Rbracket" :
                             null;
            if (nullmember != null) throw new ArgumentNullException(nullmember, "PyListExpr must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int filler only tells this unvalidated overload apart from the internal
        /// three-argument one; the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyListExpr(PyPunctuator lbracket, Option<PyExprSequence> elements, PyPunctuator rbracket, int __filler)
            : base(0)
        {
            this.Lbracket = lbracket;
            this.Elements = elements;
            this.Rbracket = rbracket;
        }

        [ExcludeFromCodeCoverage]
        internal PyListExpr(PyPunctuator lbracket, Option<PyExprSequence> elements, PyPunctuator rbracket, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lbracket, rbracket) ? lbracket : null, elements, rbracket)
        { }

        [ExcludeFromCodeCoverage]
        protected PyListExpr(ref LocationInfo locationInfo, PyPunctuator lbracket, Option<PyExprSequence> elements, PyPunctuator rbracket)
            : base(ref locationInfo, false)
        {
            this.Lbracket = lbracket;
            this.Elements = elements;
            this.Rbracket = rbracket;
        }

        /// <summary>
        /// The error forms assign no members, leaving both brackets null and Elements at its
        /// default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyListExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }
        [ExcludeFromCodeCoverage]
        protected internal PyListExpr(Sequence<PlainAtom> text)
            : base(text)
        { }
        [ExcludeFromCodeCoverage]
        protected internal PyListExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected PyListExpr(PlainAtom node)
            : base(node)
        { }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.ListExpr; } }
        /// <summary>
        /// Slot 1 is delegated to the Option itself, which fills the slot for whatever it holds,
        /// while slots 0 and 2 are the brackets. SlotCount of 3 must match this switch.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return  slot.Fill(Lbracket);
                case 1:
                    return Elements.Fill(ref slot);
                case 2:
                    return  slot.Fill(Rbracket);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyListExpr, Builder>
        {
            protected override PyListExpr CreateErrorNode (ref LocationInfo location)
            {
                return new PyListExpr (ref location);
            }

            protected override PyListExpr CreateErrorNode (Sequence<PlainAtom> text)
            {
                return new PyListExpr (text);
            }

            public override Builder CreateBuilder (PyListExpr node)
            {
                return new Builder (node);
            }
        }

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<PyListExpr, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        private const long uniqueKey = 636625024530109109;
        /// <summary>
        /// The parameter is a nullable Option. Null keeps the current Elements, while any supplied
        /// Option replaces it, including an empty one, which removes the elements. The brackets are
        /// always taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyListExpr Copy(Option<PyExprSequence>? elements = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateListExpr(
                                      this.Lbracket, 
                                      elements ?? this.Elements, 
                                      this.Rbracket);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// All three parts pass through ctx.Apply, so a replacer can also substitute the brackets,
        /// which Copy cannot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateListExpr(
                                      ctx.Apply(Lbracket), 
                                      ctx.Apply(Elements), 
                                      ctx.Apply(Rbracket));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyListExpr>
        {
            public override long Key { get { return PyListExpr.uniqueKey; } }
            /// <summary>
            /// Layout is Lbracket, then the Option's own serialized form, then Rbracket, and
            /// CreateObject must read in exactly this order.
            /// </summary>
            protected override void WriteChildren(PyListExpr node, SerializerContext ctx)
            {
                ctx.Write(node.Lbracket);
                node.Elements.Serialize(ctx); 
                ctx.Write(node.Rbracket);
            }

            /// <summary>
            /// Arguments evaluate left to right, matching the write order, and the filler 0 selects
            /// the constructor that skips bracket validation.
            /// </summary>
            protected override PyListExpr CreateObject(SerializerContext ctx)
            {
                var result = new PyListExpr((PyPunctuator)ctx.Read(), Option<PyExprSequence>.Read(ctx), (PyPunctuator)ctx.Read(), 0);
                return result;
            }
        }

        /// <summary>
        /// Holds only the element sequence; the brackets cannot be edited through this builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<PyListExpr>
        {
            Member<PyExprSequence> elements;

            /// <summary>
            /// An origin without elements leaves the member unset.
            /// </summary>
            public Builder(PyListExpr origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Elements.HasValue) this.elements.Value = origin.Elements.Value;
                }
            }

            public override int TypeId {
                get { return PyConstants.ListExpr; }
            }
            /// <summary>
            /// Unlike the required members of the other nodes, this setter accepts null.
            /// </summary>
            public PyExprSequence Elements { 
                get { return elements.Value; } 
                set { elements.SetValue(value, this); } 
            }

            public TBuilder GetElementsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : PyExprSequence
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<PyExprSequence, TNode, TBuilder>(factory, ref elements);
            }

            public PyExprSequence.Builder GetElementsBuilder()
            {
                return GetElementsBuilder<PyExprSequence, PyExprSequence.Builder>(PyExprSequence.Factory);
            }

            public void SetElementsBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : PyExprSequence
            {
                 elements.SetBuilder(builder, this);
            }

            /// <summary>
            /// Proxy bound by reference to the elements member, so writes through it update this
            /// builder.
            /// </summary>
            public MemberProxy<PyExprSequence> GetElementsSlot()
            {            
                return BaseBuilder.CreateMemberProxy<PyListExpr.Builder, PyExprSequence>(
                    this,
                    builder => ref builder. elements);
            }

            /// <summary>
            /// With an origin, copies it using the built or stored sequence as Elements, keeps its
            /// brackets, and records the copy under CopyTrackerToken. Otherwise emits a new list
            /// from the elements and the builder's Comments, rethrowing any ArgumentNullException
            /// as the builder's missing-member error.
            /// </summary>
            protected override PyListExpr BuildImpl()
            {
                if (Origin != null) return Origin.Copy(
                    elements.Builder?.Build() ?? elements.Value, 
                    CopyTrackerToken);
                try { return PyEmit.Instance.ListExpr(
                    elements.Builder?.Build() ?? elements.Value, 
                    Comments); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
