/*
 * Models a Python call-argument node that holds three children in a fixed order: a star sequence,
 * a comma punctuator and a double-star sequence. All three are required and are never reassigned
 * after construction. Traversal, serialization and replacement all visit the children in that same
 * order: slots 0, 1 and 2 are written and read back by the nested Serializer, and Replace rebuilds
 * them through PyEmit. New variants come either from Copy, which swaps in any non-null sequence
 * and keeps the rest, or from the nested Builder, which collects member values or child builders
 * and then either copies its origin or asks PyEmit for a fresh node. The static Factory supplies
 * error nodes and builders for this type.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyKwargsStarDoubleStar : PyKwargs
    {
        public readonly PyKwargsStarSeq KwargsStarSeq;

        /// <summary>
        /// Neither Copy nor the Builder can change this member: Copy always passes the existing
        /// comma on, and a fresh Builder build does not pass a comma to PyEmit.KwargsStarDoubleStar
        /// at all.
        /// </summary>
        public readonly PyPunctuator Comma;

        public readonly PyKwargsDoubleStarSeq KwargsDoubleStarSeq;

        public const string NodeName = "KwargsStarDoubleStar";

        /// <summary>
        /// Created on the first read of the Factory property and reused afterward.
        /// </summary>
        private static PyKwargsStarDoubleStar.Factory272 factory;

        /// <summary>
        /// Holds the same value that the nested Serializer reports as its Key.
        /// </summary>
        private const long uniqueKey = 638309936253118200L;

        public override string GetName()
        {
            // The node's single name is the first name of its star sequence; the double-star part
            // is not consulted.
            return this.KwargsStarSeq.GetName();
        }

        public override string[] GetNames()
        {
            // Combines only the star sequence's first name (GetName, not GetNames) with every name
            // from the double-star sequence, so names after the first one inside the star sequence
            // are not included.
            return JoinNameAndNames(this.KwargsStarSeq.GetName(), this.KwargsDoubleStarSeq.GetNames());
        }
        /// <summary>
        /// Validating entry point: MemberValidation runs inside the chained call's argument list,
        /// so nulls are rejected before any field is set. It either throws or returns true, so
        /// kwargsStarSeq is always passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyKwargsStarDoubleStar(PyKwargsStarSeq kwargsStarSeq, PyPunctuator comma, PyKwargsDoubleStarSeq kwargsDoubleStarSeq) : this((MemberValidation(kwargsStarSeq, comma, kwargsDoubleStarSeq) ? kwargsStarSeq : null), comma, kwargsDoubleStarSeq, 0)
        {
        }
        /// <summary>
        /// Checks the members in declaration order and reports only the first null. For example,
        /// with comma and kwargsDoubleStarSeq both null, the exception names Comma.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKwargsStarSeq kwargsStarSeq, PyPunctuator comma, PyKwargsDoubleStarSeq kwargsDoubleStarSeq)
        {
            string text = ((kwargsStarSeq == null) ? "KwargsStarSeq" : ((comma == null) ? "Comma" : ((kwargsDoubleStarSeq == null) ? "KwargsDoubleStarSeq" : null)));
            if (text != null)
            {
                throw new ArgumentNullException(text, "PyKwargsStarDoubleStar must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Assigns the members without any null check, and the Serializer builds through this
        /// overload, so deserialized nodes skip MemberValidation. The __filler argument is never
        /// read; it only gives this signature a different shape from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyKwargsStarDoubleStar(PyKwargsStarSeq kwargsStarSeq, PyPunctuator comma, PyKwargsDoubleStarSeq kwargsDoubleStarSeq, int __filler) : base(0)
        {
            this.KwargsStarSeq = kwargsStarSeq;
            this.Comma = comma;
            this.KwargsDoubleStarSeq = kwargsDoubleStarSeq;
        }
        /// <summary>
        /// Applies the same validation as the plain internal constructor, but also records the
        /// source location by chaining to the location-taking protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyKwargsStarDoubleStar(PyKwargsStarSeq kwargsStarSeq, PyPunctuator comma, PyKwargsDoubleStarSeq kwargsDoubleStarSeq, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(kwargsStarSeq, comma, kwargsDoubleStarSeq) ? kwargsStarSeq : null), comma, kwargsDoubleStarSeq)
        {
        }
        /// <summary>
        /// Location-aware overload without validation; it passes false as the base error flag, the
        /// same position where the overload below forwards isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyKwargsStarDoubleStar(ref LocationInfo locationInfo, PyKwargsStarSeq kwargsStarSeq, PyPunctuator comma, PyKwargsDoubleStarSeq kwargsDoubleStarSeq) : base(ref locationInfo, false)
        {
            this.KwargsStarSeq = kwargsStarSeq;
            this.Comma = comma;
            this.KwargsDoubleStarSeq = kwargsDoubleStarSeq;
        }
        /// <summary>
        /// Lets derived types build a node with a location and an explicit error flag but no
        /// members, leaving all three fields null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyKwargsStarDoubleStar(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error-node form used by the factory when only raw text is available; all members stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected PyKwargsStarDoubleStar(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Error-node form built from a location alone: it passes true as the error flag, and all
        /// members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected PyKwargsStarDoubleStar(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PyKwargsStarDoubleStar(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PyConstants.KwargsStarDoubleStar;
            }
        }
        /// <summary>
        /// Maps indexes 0, 1 and 2 to the star sequence, the comma and the double-star sequence,
        /// matching SlotCount and the Serializer's write order. Any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            int result;
            switch (index)
            {
                case 0:
                    result = slot.Fill(this.KwargsStarSeq);
                    break;
                case 1:
                    result = slot.Fill(this.Comma);
                    break;
                case 2:
                    result = slot.Fill(this.KwargsDoubleStarSeq);
                    break;
                default:
                    throw new ArgumentException("Index out of bounds");
            }
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        /// <summary>
        /// Lazily creates the shared factory on first access and returns the cached instance
        /// afterward.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyKwargsStarDoubleStar, PyKwargsStarDoubleStar.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new PyKwargsStarDoubleStar.Factory272());
            }
        }
        /// <summary>
        /// A null argument means keep the current member, so Copy can replace a sequence but never
        /// clear it, and the comma is always reused. The result comes from PyEmit and is linked to
        /// this node through TrackCopy with the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKwargsStarDoubleStar Copy(PyKwargsStarSeq kwargsStarSeq = null, PyKwargsDoubleStarSeq kwargsDoubleStarSeq = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyKwargsStarDoubleStar pyKwargsStarDoubleStar = PyEmit.Instance.CreateKwargsStarDoubleStar(kwargsStarSeq ?? this.KwargsStarSeq, this.Comma, kwargsDoubleStarSeq ?? this.KwargsDoubleStarSeq);
            this.TrackCopy(pyKwargsStarDoubleStar, trackerTokenSource);
            return pyKwargsStarDoubleStar;
        }
        /// <summary>
        /// Applies the replacer context to each child in slot order and builds a new node from the
        /// results through PyEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateKwargsStarDoubleStar(ctx.Apply<PyKwargsStarSeq>(this.KwargsStarSeq), ctx.Apply<PyPunctuator>(this.Comma), ctx.Apply<PyKwargsDoubleStarSeq>(this.KwargsDoubleStarSeq));
        }
        /// <summary>
        /// Supplies error nodes from either a location or raw text, and builders that start from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory272 : Factory<PyKwargsStarDoubleStar, PyKwargsStarDoubleStar.Builder>
        {
            protected override PyKwargsStarDoubleStar CreateErrorNode(ref LocationInfo location)
            {
                return new PyKwargsStarDoubleStar(ref location);
            }

            protected override PyKwargsStarDoubleStar CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyKwargsStarDoubleStar(text);
            }

            public override PyKwargsStarDoubleStar.Builder CreateBuilder(PyKwargsStarDoubleStar node)
            {
                return new PyKwargsStarDoubleStar.Builder(node);
            }
        }
        /// <summary>
        /// Exported through MEF as a serializer delegate. WriteChildren writes the children in slot
        /// order, and CreateObject reads three values with no name or key, so the read order must
        /// stay identical to the write order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyKwargsStarDoubleStar>
        {
            public override long Key
            {
                get
                {
                    return 638309936253118200L;
                }
            }

            protected override void WriteChildren(PyKwargsStarDoubleStar node, SerializerContext ctx)
            {
                ctx.Write<PyKwargsStarSeq>(node.KwargsStarSeq);
                ctx.Write<PyPunctuator>(node.Comma);
                ctx.Write<PyKwargsDoubleStarSeq>(node.KwargsDoubleStarSeq);
            }

            protected override PyKwargsStarDoubleStar CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so any null child read from the stream is
                // stored as it is.
                return new PyKwargsStarDoubleStar((PyKwargsStarSeq)ctx.Read(), (PyPunctuator)ctx.Read(), (PyKwargsDoubleStarSeq)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// Mutable counterpart of the node: it holds each sequence either as a value or as a child
        /// builder, and BuildImpl produces a new immutable node from them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyKwargsStarDoubleStar>
        {
            private BaseBuilder.Member<PyKwargsStarSeq> kwargsStarSeq;

            private BaseBuilder.Member<PyKwargsDoubleStarSeq> kwargsDoubleStarSeq;

            /// <summary>
            /// When an origin is given, both members are seeded with its values. Without one they
            /// stay unset until assigned, and BuildImpl then reports a missing member.
            /// </summary>
            public Builder(PyKwargsStarDoubleStar origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.kwargsStarSeq.Value = origin.KwargsStarSeq;
                    this.kwargsDoubleStarSeq.Value = origin.KwargsDoubleStarSeq;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PyConstants.KwargsStarDoubleStar;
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
                    // Rejects null as soon as it is assigned, so an unset member can only come
                    // from never assigning it.
                    this.kwargsStarSeq.SetValue(value ?? throw new ArgumentNullException("value", "KwargsStarSeq value can't be null."), this);
                }
            }

            /// <summary>
            /// Delegates to the base GetBuilder with the member passed by ref, so whatever child
            /// builder it sets up is recorded in this Builder's own field.
            /// </summary>
            public TBuilder GetKwargsStarSeqBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyKwargsStarSeq where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyKwargsStarSeq, TNode, TBuilder>(factory, ref this.kwargsStarSeq);
            }

            public PyKwargsStarSeq.Builder GetKwargsStarSeqBuilder()
            {
                return this.GetKwargsStarSeqBuilder(PyKwargsStarSeq.Factory);
            }

            public void SetKwargsStarSeqBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyKwargsStarSeq
            {
                // Stores the child builder as the member's source. The explicit cast throws
                // InvalidCastException at run time if the builder cannot be viewed as
                // IAstBuilder<PyKwargsStarSeq>.
                this.kwargsStarSeq.SetBuilder((IAstBuilder<PyKwargsStarSeq>)builder, this);
            }

            public MemberProxy<PyKwargsStarSeq> GetKwargsStarSeqSlot()
            {
                // The lambda returns the member field by ref, so the proxy reads and writes this
                // Builder's own storage.
                return BaseBuilder.CreateMemberProxy<PyKwargsStarDoubleStar.Builder, PyKwargsStarSeq>(this, new BaseBuilder.MemberAccessor<PyKwargsStarSeq, PyKwargsStarDoubleStar.Builder>((PyKwargsStarDoubleStar.Builder builder) => ref builder.kwargsStarSeq));
            }

            public PyKwargsDoubleStarSeq KwargsDoubleStarSeq
            {
                get
                {
                    return this.kwargsDoubleStarSeq.Value;
                }
                set
                {
                    this.kwargsDoubleStarSeq.SetValue(value ?? throw new ArgumentNullException("value", "KwargsDoubleStarSeq value can't be null."), this);
                }
            }

            public TBuilder GetKwargsDoubleStarSeqBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyKwargsDoubleStarSeq where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyKwargsDoubleStarSeq, TNode, TBuilder>(factory, ref this.kwargsDoubleStarSeq);
            }

            public PyKwargsDoubleStarSeq.Builder GetKwargsDoubleStarSeqBuilder()
            {
                return this.GetKwargsDoubleStarSeqBuilder(PyKwargsDoubleStarSeq.Factory);
            }

            public void SetKwargsDoubleStarSeqBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyKwargsDoubleStarSeq
            {
                this.kwargsDoubleStarSeq.SetBuilder((IAstBuilder<PyKwargsDoubleStarSeq>)builder, this);
            }

            public MemberProxy<PyKwargsDoubleStarSeq> GetKwargsDoubleStarSeqSlot()
            {
                return BaseBuilder.CreateMemberProxy<PyKwargsStarDoubleStar.Builder, PyKwargsDoubleStarSeq>(this, new BaseBuilder.MemberAccessor<PyKwargsDoubleStarSeq, PyKwargsStarDoubleStar.Builder>((PyKwargsStarDoubleStar.Builder builder) => ref builder.kwargsDoubleStarSeq));
            }

            /// <summary>
            /// With an origin, the build goes through Copy. The star sequence comes from its member
            /// via GetValue, and the double-star sequence comes from its child builder if one
            /// exists, otherwise from its value. Any null passed on falls back to the origin's
            /// member inside Copy.
            /// </summary>
            protected override PyKwargsStarDoubleStar BuildImpl()
            {
                if (base.Origin != null)
                {
                    return base.Origin.Copy(this.kwargsStarSeq.GetValue(), this.kwargsDoubleStarSeq.Builder?.Build() ?? this.kwargsDoubleStarSeq.Value, base.CopyTrackerToken);
                }
                PyKwargsStarSeq value;
                PyKwargsDoubleStarSeq kwargsDoubleStarSeq;
                // Without an origin, both members must be set; an ArgumentNullException from
                // GetValue is rethrown as the base class's missing-member exception.
                try
                {
                    value = this.kwargsStarSeq.GetValue();
                    kwargsDoubleStarSeq = this.kwargsDoubleStarSeq.GetValue();
                }
                catch (ArgumentNullException innerException)
                {
                    throw base.GetMissingMemberException(innerException);
                }
                // This call sits outside the try, so exceptions from PyEmit propagate unchanged.
                // No comma is passed here, and the comments collected by the builder go along with
                // the new node.
                return PyEmit.Instance.KwargsStarDoubleStar(value, kwargsDoubleStarSeq, base.Comments);
            }
        }
    }
}
