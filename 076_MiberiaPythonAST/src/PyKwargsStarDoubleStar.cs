/*
 * Defines an immutable syntax-tree node with three children in source order: a star-argument
 * sequence, a comma punctuator and a double-star sequence. The internal constructors check all
 * three for null and then hand off to protected constructors that only assign fields. The three
 * children are exposed for generic traversal as indexed slots, written by the serializer in the
 * same order, and rebuilt through PyEmit in Copy and Replace. The nested Builder edits only the
 * two sequences: it makes a new node through Copy when it starts from an existing node, and
 * through PyEmit otherwise.
 */
using System.CodeDom.Compiler;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST {
    // Node(PyKwargsStarDoubleStar)
    public class PyKwargsStarDoubleStar : PyKwargs {
        /// <summary>
        /// Children in source order; GetSlot indices 0, 1 and 2 and the serializer's write order
        /// both follow this layout.
        /// </summary>
        public readonly PyKwargsStarSeq KwargsStarSeq;
        public readonly PyPunctuator Comma;
        public readonly PyKwargsDoubleStarSeq KwargsDoubleStarSeq;
        public const string NodeName = "KwargsStarDoubleStar";
        /// <summary>
        /// Created lazily on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the serializer's Key, which identifies this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 637818997717425223L;

        // Constructor
        [ExcludeFromCodeCoverage]
        internal PyKwargsStarDoubleStar(PyKwargsStarSeq kwargsStarSeq, PyPunctuator comma, PyKwargsDoubleStarSeq kwargsDoubleStarSeq) : this(MemberValidation(kwargsStarSeq, comma, kwargsDoubleStarSeq) ? kwargsStarSeq : null, comma, kwargsDoubleStarSeq, 0) { }

        /// <summary>
        /// Checks the children in order and reports only the first null. For example, if both comma
        /// and kwargsDoubleStarSeq are null, the exception names "Comma". It returns true so it can
        /// sit inside the ternary of a constructor chain, which makes the check run before the base
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKwargsStarSeq kwargsStarSeq, PyPunctuator comma, PyKwargsDoubleStarSeq kwargsDoubleStarSeq) {
            string name = null;
            if(kwargsStarSeq == null)
                name = "KwargsStarSeq";
            else if(comma == null)
                name = "Comma";
            else if(kwargsDoubleStarSeq == null)
                name = "KwargsDoubleStarSeq";
            if(name != null)
                throw new System.ArgumentNullException(name, "PyKwargsStarDoubleStar must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused __filler parameter keeps this overload apart from the internal one, so
        /// callers such as the serializer can skip null validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyKwargsStarDoubleStar(PyKwargsStarSeq kwargsStarSeq, PyPunctuator comma, PyKwargsDoubleStarSeq kwargsDoubleStarSeq, int __filler) : base(0) {
            KwargsStarSeq = kwargsStarSeq;
            Comma = comma;
            KwargsDoubleStarSeq = kwargsDoubleStarSeq;

        }

        // Location constructor
        [ExcludeFromCodeCoverage]
        internal PyKwargsStarDoubleStar(PyKwargsStarSeq kwargsStarSeq, PyPunctuator comma, PyKwargsDoubleStarSeq kwargsDoubleStarSeq, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(kwargsStarSeq, comma, kwargsDoubleStarSeq) ? kwargsStarSeq : null, comma, kwargsDoubleStarSeq) { }

        /// <summary>
        /// Passing false as the base flag marks the node as not an error, unlike the error
        /// constructor, which forwards its isError argument.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyKwargsStarDoubleStar(ref LocationInfo locationInfo, PyKwargsStarSeq kwargsStarSeq, PyPunctuator comma, PyKwargsDoubleStarSeq kwargsDoubleStarSeq) : base(ref locationInfo, false) {
            KwargsStarSeq = kwargsStarSeq;
            Comma = comma;
            KwargsDoubleStarSeq = kwargsDoubleStarSeq;

        }

        // Error Constructor
        [ExcludeFromCodeCoverage]
        protected PyKwargsStarDoubleStar(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)  { }

        // Copy Constructor
        [ExcludeFromCodeCoverage]
        protected internal PyKwargsStarDoubleStar(Sequence<PlainAtom> text) : base(text) { } 

        // Empty Location Constructor
        [ExcludeFromCodeCoverage]
        protected internal PyKwargsStarDoubleStar(ref LocationInfo locationInfo) : base(ref locationInfo, true) { } 

        // Copy
        [ExcludeFromCodeCoverage]
        protected PyKwargsStarDoubleStar(PlainAtom node) : base(node)  { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.KwargsStarDoubleStar;

        /// <summary>
        /// Returns whatever slot.Fill gives for the chosen child; any index outside 0..2 throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch(index) {
                case 0: return slot.Fill(KwargsStarSeq);
                case 1: return slot.Fill(Comma);
                case 2: return slot.Fill(KwargsDoubleStarSeq);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases GetSlot handles.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        #region CopyMethods
        [ExcludeFromCodeCoverage]
        public static Factory<PyKwargsStarDoubleStar, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument keeps the current child, so Copy can replace a sequence but never clear
        /// it; the comma is always carried over from this node. TrackCopy then links the new node
        /// to this one, using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKwargsStarDoubleStar Copy(PyKwargsStarSeq kwargsStarSeq = null, PyKwargsDoubleStarSeq kwargsDoubleStarSeq = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            var newNode = PyEmit.Instance.CreateKwargsStarDoubleStar(kwargsStarSeq ?? this.KwargsStarSeq, this.Comma, kwargsDoubleStarSeq ?? this.KwargsDoubleStarSeq);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// Unlike Copy, Replace runs every child through the context, including the comma.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) => PyEmit.Instance.CreateKwargsStarDoubleStar(ctx.Apply(KwargsStarSeq), ctx.Apply(Comma), ctx.Apply(KwargsDoubleStarSeq));

        #endregion

        /// <summary>
        /// Error nodes come either from a location, through the constructor that sets the error
        /// flag, or from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PyKwargsStarDoubleStar, Builder> {
            #region Factory methods

            protected override PyKwargsStarDoubleStar CreateErrorNode(ref LocationInfo location) => new PyKwargsStarDoubleStar(ref location);
            protected override PyKwargsStarDoubleStar CreateErrorNode(Sequence<PlainAtom> text) => new PyKwargsStarDoubleStar(text);

            #endregion
            public override Builder CreateBuilder(PyKwargsStarDoubleStar node) => new Builder(node);

        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyKwargsStarDoubleStar> {
#pragma warning disable 0169
            public override long Key => uniqueKey;
#pragma warning restore 0169
            /// <summary>
            /// The write order must match the three reads in CreateObject, or the casts there will
            /// get the wrong child types.
            /// </summary>
            protected override void WriteChildren(PyKwargsStarDoubleStar node, SerializerContext ctx) { ctx.Write(node.KwargsStarSeq); ctx.Write(node.Comma); ctx.Write(node.KwargsDoubleStarSeq); }
            protected override PyKwargsStarDoubleStar CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so children read back from the stream are not
                // null-checked.
                var obj = new PyKwargsStarDoubleStar((PyKwargsStarSeq)ctx.Read(), (PyPunctuator)ctx.Read(), (PyKwargsDoubleStarSeq)ctx.Read(), 0);
                return obj;
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyKwargsStarDoubleStar> {
            /// <summary>
            /// Seeds only the two sequence members from the origin; the comma is not stored in the
            /// builder and comes from the origin during Copy.
            /// </summary>
            public Builder(PyKwargsStarDoubleStar origin = null) : base(origin) {
                if(origin != null) {
                    kwargsStarSeq.Value = origin.KwargsStarSeq;
                    kwargsDoubleStarSeq.Value = origin.KwargsDoubleStarSeq;
                    
                }
            }

            public override int TypeId => PyConstants.KwargsStarDoubleStar;

            #region KwargsStarSeq
            private Member<PyKwargsStarSeq> kwargsStarSeq = new Member<PyKwargsStarSeq>();

            public PyKwargsStarSeq KwargsStarSeq {
                get => kwargsStarSeq.Value;
                set {
                    // Rejects null, so a member cannot be cleared through this property once it is
                    // set.
                    if(value == null)
                        throw new System.ArgumentNullException("value", "KwargsStarSeq value can't be null.");
                    
                    kwargsStarSeq.SetValue(value, this);
                }
            }

            /// <summary>
            /// Attaches a nested builder to the member; BuildImpl prefers that builder's output
            /// over the stored Value.
            /// </summary>
            public TBuilder GetKwargsStarSeqBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyKwargsStarSeq where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return base.GetBuilder(factory, ref kwargsStarSeq);
            }
            
            public PyKwargsStarSeq.Builder GetKwargsStarSeqBuilder() {
                return GetKwargsStarSeqBuilder<PyKwargsStarSeq, PyKwargsStarSeq.Builder>(PyKwargsStarSeq.Factory);
            }

            public void SetKwargsStarSeqBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyKwargsStarSeq {
                kwargsStarSeq.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Returns a proxy that reaches the member by reference, so edits through it change
            /// this builder's own field.
            /// </summary>
            public MemberProxy<PyKwargsStarSeq> GetKwargsStarSeqSlot() {
                return CreateMemberProxy(this, x => ref x.kwargsStarSeq);
            }
            #endregion
            #region KwargsDoubleStarSeq
            private Member<PyKwargsDoubleStarSeq> kwargsDoubleStarSeq = new Member<PyKwargsDoubleStarSeq>();

            public PyKwargsDoubleStarSeq KwargsDoubleStarSeq {
                get => kwargsDoubleStarSeq.Value;
                set {
                    if(value == null)
                        throw new System.ArgumentNullException("value", "KwargsDoubleStarSeq value can't be null.");
                    
                    kwargsDoubleStarSeq.SetValue(value, this);
                }
            }

            public TBuilder GetKwargsDoubleStarSeqBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyKwargsDoubleStarSeq where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return base.GetBuilder(factory, ref kwargsDoubleStarSeq);
            }
            
            public PyKwargsDoubleStarSeq.Builder GetKwargsDoubleStarSeqBuilder() {
                return GetKwargsDoubleStarSeqBuilder<PyKwargsDoubleStarSeq, PyKwargsDoubleStarSeq.Builder>(PyKwargsDoubleStarSeq.Factory);
            }

            public void SetKwargsDoubleStarSeqBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyKwargsDoubleStarSeq {
                kwargsDoubleStarSeq.SetBuilder(builder, this);
            }
            
            public MemberProxy<PyKwargsDoubleStarSeq> GetKwargsDoubleStarSeqSlot() {
                return CreateMemberProxy(this, x => ref x.kwargsDoubleStarSeq);
            }
            #endregion

            /// <summary>
            /// For each sequence, the nested builder's result is used if one exists, and the stored
            /// value otherwise. With an origin, a null here means "keep the origin's child" inside
            /// Copy. Without one, an ArgumentNullException from PyEmit is turned into a
            /// missing-member exception.
            /// </summary>
            protected override PyKwargsStarDoubleStar BuildImpl() {
                if(Origin != null)
                    return Origin.Copy(kwargsStarSeq.Builder?.Build() ?? kwargsStarSeq.Value, kwargsDoubleStarSeq.Builder?.Build() ?? kwargsDoubleStarSeq.Value, CopyTrackerToken);
                try {
                    return PyEmit.Instance.KwargsStarDoubleStar(kwargsStarSeq.Builder?.Build() ?? kwargsStarSeq.Value, kwargsDoubleStarSeq.Builder?.Build() ?? kwargsDoubleStarSeq.Value, Comments);
                } catch(System.ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
