// Added: the first commit uses this node class (PyConstants/PyTaggedConstants, the delegate provider, the emit)
// but does not hold it; written in the form of its twin in 168 (the newer Python AST), under this part's namespace.
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Python.AST
{
    /// <summary>
    /// Represents an AST node with one required child, a PyKwargsStarSeq, and the machinery to
    /// make, store and rebuild it. Validating constructors reject a null child, while the
    /// serializer and error-node constructors bypass that check. The nested Factory271 makes error
    /// nodes and builders. Serializer writes and reads the single child. Builder collects the
    /// child, as a value or as a nested builder, and then creates the node through PyEmit. Slot
    /// access, Copy and Replace all work on that one child, and Copy and Replace create the new
    /// node through PyEmit.
    /// </summary>
    public class PyKwargsStar : PyKwargs
    {
        #region Const properties

        /// <summary>
        /// Non-null for validated construction, but the serializer and error constructors can leave
        /// it unset. Callers reading it would then throw.
        /// </summary>
        public readonly PyKwargsStarSeq KwargsStarSeq;
        #endregion

        public const string NodeName = "KwargsStar";

        #region Factory/Builder

        /// <summary>
        /// Made on first read of the Factory property, then reused for every later read.
        /// </summary>
        private static Factory271 factory;

        [ExcludeFromCodeCoverage()]
        private class Factory271 : Factory<PyKwargsStar, Builder>
        {
            /// <summary>
            /// Goes through the constructor that passes isError true to the base, so the child is
            /// left null.
            /// </summary>
            protected override PyKwargsStar CreateErrorNode(ref LocationInfo location)
            {
                return new PyKwargsStar(ref location);
            }

            /// <summary>
            /// Builds an error node from raw text only, with no child set.
            /// </summary>
            protected override PyKwargsStar CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyKwargsStar(text);
            }

            public override Builder CreateBuilder(PyKwargsStar node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyKwargsStar>
        {
            /// <summary>
            /// Returns the uniqueKey constant from the end of the class, the number this serializer
            /// is known by.
            /// </summary>
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(PyKwargsStar node, SerializerContext ctx)
            {
                // Writes exactly one value, the child, which CreateObject reads back in the same
                // order.
                ctx.Write(node.KwargsStarSeq);
            }

            protected override PyKwargsStar CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating (child, filler) constructor, so a null read back is
                // stored as is; the 0 only selects that overload.
                return new PyKwargsStar((PyKwargsStarSeq)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<PyKwargsStar>
        {
            private BaseBuilder.Member<PyKwargsStarSeq> kwargsStarSeq;

            /// <summary>
            /// With no origin the child slot starts empty; otherwise it starts with the origin's
            /// child.
            /// </summary>
            public Builder(PyKwargsStar origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.kwargsStarSeq.Value = origin.KwargsStarSeq;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PyConstants.KwargsStar;
                }
            }

            public PyKwargsStarSeq KwargsStarSeq
            {
                get
                {
                    return this.kwargsStarSeq.Value;
                }
                set
                {
                    // A null value throws ArgumentNullException before the slot changes.
                    this.kwargsStarSeq.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "KwargsStarSeq value can't be null."), this);
                }
            }

            /// <summary>
            /// Returns a builder for the child slot made through the given factory, working on the
            /// slot by reference so the builder stays bound to it.
            /// </summary>
            public TBuilder GetKwargsStarSeqBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyKwargsStarSeq where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyKwargsStarSeq, TNode, TBuilder>(factory, ref this.kwargsStarSeq);
            }

            public PyKwargsStarSeq.Builder GetKwargsStarSeqBuilder()
            {
                // Default form, using the node type's own Factory and Builder types.
                return this.GetKwargsStarSeqBuilder<PyKwargsStarSeq, PyKwargsStarSeq.Builder>(PyKwargsStarSeq.Factory);
            }

            public void SetKwargsStarSeqBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyKwargsStarSeq
            {
                // Stores a builder in the slot in place of a finished value.
                this.kwargsStarSeq.SetBuilder(builder, this);
            }

            public MemberProxy<PyKwargsStarSeq> GetKwargsStarSeqSlot()
            {
                // The lambda returns the slot by reference, so the proxy reads and writes this
                // builder's own member.
                return CreateMemberProxy(this, b => ref b.kwargsStarSeq);
            }

            protected override PyKwargsStar BuildImpl()
            {
                try
                {
                    // Any ArgumentNullException raised while getting the child or creating the
                    // node is rethrown as the base class's missing-member exception.
                    return PyEmit.Instance.KwargsStar(this.kwargsStarSeq.GetValue());
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion

        #region Private nodes

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes the
        /// given child on.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal PyKwargsStar(PyKwargsStarSeq kwargsStarSeq) : this(MemberValidation(kwargsStarSeq) ? kwargsStarSeq : null, 0)
        {
        }

        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(PyKwargsStarSeq kwargsStarSeq)
        {
            // Records the name of the null member, which becomes the exception's parameter name.
            string nullMember = null;
            if (kwargsStarSeq == null)
                nullMember = "KwargsStarSeq";
            if (nullMember != null)
            {
                throw new System.ArgumentNullException(nullMember, "PyKwargsStar must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int only tells this overload apart from the validating one; base(0) is called
        /// with no location.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PyKwargsStar(PyKwargsStarSeq kwargsStarSeq, int __filler) : base(0)
        {
            this.KwargsStarSeq = kwargsStarSeq;
        }

        /// <summary>
        /// Validating form with a location, ending in the non-error location constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal PyKwargsStar(PyKwargsStarSeq kwargsStarSeq, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(kwargsStarSeq) ? kwargsStarSeq : null)
        {
        }

        /// <summary>
        /// Passes isError false to the base, marking a normal node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PyKwargsStar(ref LocationInfo locationInfo, PyKwargsStarSeq kwargsStarSeq) : base(ref locationInfo, false)
        {
            this.KwargsStarSeq = kwargsStarSeq;
        }

        /// <summary>
        /// Leaves the child null; the caller decides whether the node is an error.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PyKwargsStar(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected internal PyKwargsStar(Sequence<PlainAtom> text) 
          : base(text)
        {}
        
        [ExcludeFromCodeCoverage()]
        protected internal PyKwargsStar(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected PyKwargsStar(PlainAtom node) 
          : base(node)
        {}
        #endregion

        #region Properties

        /// <summary>
        /// Matches Builder.TypeId, so a built node and its builder report the same type.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return PyConstants.KwargsStar;
            }
        }

        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only slot, in line with SlotCount 1; any other index throws
            // ArgumentException.
            if (index == 0)
            {
                return slot.Fill(KwargsStarSeq);
            }
            else
                throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        [ExcludeFromCodeCoverage()]
        public static Factory<PyKwargsStar, Builder> Factory
        {
            get
            {
                // Creates Factory271 on the first call and then returns the stored one.
                return factory ?? (factory = new Factory271());
            }
        }
        #endregion
        
        #region Copy
        
        [ExcludeFromCodeCoverage()]
        public PyKwargsStar Copy(Sequence<PyKwargOrStar, PyComma> kwargOrStars = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Both arguments go on to the child's Copy; the copied child is then wrapped through
            // PyEmit.
            var result = PyEmit.Instance.CreateKwargsStar(KwargsStarSeq.Copy(kwargOrStars, trackerTokenSource));
        
            // Records the copy against the tracker token source, which may be null.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The context maps the child first, and a new node is made from whatever it returns.
            var kwargsStarSeq = ctx.Apply<PyKwargsStarSeq>(this.KwargsStarSeq);
            return PyEmit.Instance.CreateKwargsStar(kwargsStarSeq);
        }
        
        const long uniqueKey = 637830000000000101L;
    }
}
