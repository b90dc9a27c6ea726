/*
 * Models a Python argument run: one leading keyword-or-star item followed by a sequence of further
 * items, both required at construction. The leading item occupies slot 0 and the whole sequence
 * occupies slot 1, which the sequence fills through its own Fill method. The nested Serializer
 * writes the item and then lets the sequence serialize itself. Copy, Replace and the nested
 * Builder all create new nodes through PyEmit. The Builder keeps the trailing items either as a
 * plain Sequence or as a lazily created SequenceBuilder, and uses the builder's output whenever
 * one exists.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyKwargsStarSeq : PyCompound
    {
        public readonly PyKwargOrStar KwargOrStar;

        /// <summary>
        /// Must not be null when passed through the validating constructors; an empty sequence
        /// passes validation.
        /// </summary>
        public readonly Sequence<PyCommaKwargOrStar> KwargOrStars;

        public const string NodeName = "KwargsStarSeq";

        /// <summary>
        /// Created lazily by the Factory property and then reused.
        /// </summary>
        private static PyKwargsStarSeq.Factory273 factory;

        /// <summary>
        /// Holds the same value that the nested Serializer reports as its Key.
        /// </summary>
        private const long uniqueKey = 638309936253119170L;

        public override string GetName()
        {
            // Returns only the leading item's name; the trailing items are ignored here.
            return this.KwargOrStar.GetName();
        }

        public override string[] GetNames()
        {
            // Passes the leading item's name first, then each trailing item's name in sequence
            // order, to JoinNameAndNames. For a leading x followed by y and z, the inputs are x,
            // then y and z.
            return JoinNameAndNames(this.GetName(), this.KwargOrStars.Select((PyCommaKwargOrStar k) => k.GetName()));
        }
        /// <summary>
        /// Validates both members before chaining; MemberValidation either throws or returns true,
        /// so kwargOrStar passes through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyKwargsStarSeq(PyKwargOrStar kwargOrStar, Sequence<PyCommaKwargOrStar> kwargOrStars) : this((MemberValidation(kwargOrStar, kwargOrStars) ? kwargOrStar : null), kwargOrStars, 0)
        {
        }
        /// <summary>
        /// Reports the first null in order, so a null item is named ahead of a null sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PyKwargOrStar kwargOrStar, Sequence<PyCommaKwargOrStar> kwargOrStars)
        {
            string text = ((kwargOrStar == null) ? "KwargOrStar" : ((kwargOrStars == null) ? "KwargOrStars" : null));
            if (text != null)
            {
                throw new ArgumentNullException(text, "PyKwargsStarSeq must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Performs no null check; the Serializer builds through this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyKwargsStarSeq(PyKwargOrStar kwargOrStar, Sequence<PyCommaKwargOrStar> kwargOrStars, int __filler) : base(0)
        {
            this.KwargOrStar = kwargOrStar;
            this.KwargOrStars = kwargOrStars;
        }
        [ExcludeFromCodeCoverage]
        internal PyKwargsStarSeq(PyKwargOrStar kwargOrStar, Sequence<PyCommaKwargOrStar> kwargOrStars, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(kwargOrStar, kwargOrStars) ? kwargOrStar : null), kwargOrStars)
        {
        }
        /// <summary>
        /// Location-aware overload without validation, passing false as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyKwargsStarSeq(ref LocationInfo locationInfo, PyKwargOrStar kwargOrStar, Sequence<PyCommaKwargOrStar> kwargOrStars) : base(ref locationInfo, false)
        {
            this.KwargOrStar = kwargOrStar;
            this.KwargOrStars = kwargOrStars;
        }
        [ExcludeFromCodeCoverage]
        protected PyKwargsStarSeq(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// Error node built from raw text; both members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected PyKwargsStarSeq(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Error node built from a location with the error flag set to true; both members stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal protected PyKwargsStarSeq(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PyKwargsStarSeq(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PyConstants.KwargsStarSeq;
            }
        }
        /// <summary>
        /// Index 0 is the leading item. Index 1 hands the slot by ref to the sequence's Fill, so
        /// the sequence fills the slot itself. Any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            int result;
            if (index != 0)
            {
                if (index != 1)
                {
                    throw new ArgumentException("Index out of bounds");
                }
                result = this.KwargOrStars.Fill(ref slot);
            }
            else
            {
                result = slot.Fill(this.KwargOrStar);
            }
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        /// <summary>
        /// Lazy shared factory, cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyKwargsStarSeq, PyKwargsStarSeq.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new PyKwargsStarSeq.Factory273());
            }
        }
        /// <summary>
        /// Null arguments keep this node's members, so a sequence can be swapped but not removed.
        /// Passing an empty, non-null sequence does replace the trailing items with none.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyKwargsStarSeq Copy(PyKwargOrStar kwargOrStar = null, Sequence<PyCommaKwargOrStar> kwargOrStars = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PyKwargsStarSeq pyKwargsStarSeq = PyEmit.Instance.CreateKwargsStarSeq(kwargOrStar ?? this.KwargOrStar, kwargOrStars ?? this.KwargOrStars);
            this.TrackCopy(pyKwargsStarSeq, trackerTokenSource);
            return pyKwargsStarSeq;
        }
        /// <summary>
        /// Applies the replacement to the leading item and, through the sequence overload of Apply,
        /// to the trailing items.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateKwargsStarSeq(ctx.Apply<PyKwargOrStar>(this.KwargOrStar), ctx.Apply<PyCommaKwargOrStar>(this.KwargOrStars));
        }
        [ExcludeFromCodeCoverage]
        private class Factory273 : Factory<PyKwargsStarSeq, PyKwargsStarSeq.Builder>
        {
            protected override PyKwargsStarSeq CreateErrorNode(ref LocationInfo location)
            {
                return new PyKwargsStarSeq(ref location);
            }

            protected override PyKwargsStarSeq CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyKwargsStarSeq(text);
            }

            public override PyKwargsStarSeq.Builder CreateBuilder(PyKwargsStarSeq node)
            {
                return new PyKwargsStarSeq.Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyKwargsStarSeq>
        {
            public override long Key
            {
                get
                {
                    return 638309936253119170L;
                }
            }

            /// <summary>
            /// Writes the item through the context and then lets the sequence serialize itself.
            /// CreateObject reads them back in the same order using Sequence.Read.
            /// </summary>
            protected override void WriteChildren(PyKwargsStarSeq node, SerializerContext ctx)
            {
                ctx.Write<PyKwargOrStar>(node.KwargOrStar);
                node.KwargOrStars.Serialize(ctx);
            }

            protected override PyKwargsStarSeq CreateObject(SerializerContext ctx)
            {
                return new PyKwargsStarSeq((PyKwargOrStar)ctx.Read(), Sequence<PyCommaKwargOrStar>.Read(ctx), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyKwargsStarSeq>
        {
            private BaseBuilder.Member<PyKwargOrStar> kwargOrStar;

            /// <summary>
            /// Plain stored sequence. When kwargOrStarsBuilder exists, BuildImpl uses that
            /// builder's output instead of this field.
            /// </summary>
            private Sequence<PyCommaKwargOrStar> kwargOrStars;

            private SequenceBuilder<PyCommaKwargOrStar> kwargOrStarsBuilder;

            public Builder(PyKwargsStarSeq origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.kwargOrStar.Value = origin.KwargOrStar;
                    this.kwargOrStars = origin.KwargOrStars;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PyConstants.KwargsStarSeq;
                }
            }

            public PyKwargOrStar KwargOrStar
            {
                get
                {
                    return this.kwargOrStar.Value;
                }
                set
                {
                    this.kwargOrStar.SetValue(value ?? throw new ArgumentNullException("value", "KwargOrStar value can't be null."), this);
                }
            }

            public TBuilder GetKwargOrStarBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyKwargOrStar where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyKwargOrStar, TNode, TBuilder>(factory, ref this.kwargOrStar);
            }

            public void SetKwargOrStarBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyKwargOrStar
            {
                this.kwargOrStar.SetBuilder((IAstBuilder<PyKwargOrStar>)builder, this);
            }

            public MemberProxy<PyKwargOrStar> GetKwargOrStarSlot()
            {
                return BaseBuilder.CreateMemberProxy<PyKwargsStarSeq.Builder, PyKwargOrStar>(this, new BaseBuilder.MemberAccessor<PyKwargOrStar, PyKwargsStarSeq.Builder>((PyKwargsStarSeq.Builder builder) => ref builder.kwargOrStar));
            }

            /// <summary>
            /// Created on first access from the current sequence and reused afterward, so edits
            /// accumulate in a single builder.
            /// </summary>
            public SequenceBuilder<PyCommaKwargOrStar> KwargOrStarsBuilder
            {
                get
                {
                    return this.kwargOrStarsBuilder ?? (this.kwargOrStarsBuilder = base.CreateSequenceBuilder<PyCommaKwargOrStar>(this.kwargOrStars));
                }
            }

            public Sequence<PyCommaKwargOrStar> KwargOrStars
            {
                get
                {
                    return this.kwargOrStars;
                }
                // Assigning a sequence marks the builder as modified and drops any sequence
                // builder, so pending builder edits are discarded and the next KwargOrStarsBuilder
                // access starts from this new value.
                set
                {
                    this.kwargOrStars = value;
                    base.SetModified();
                    this.kwargOrStarsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, Copy receives the item from GetValue and either the built or the
            /// stored sequence; any null falls back to the origin's member inside Copy.
            /// </summary>
            protected override PyKwargsStarSeq BuildImpl()
            {
                if (base.Origin != null)
                {
                    return base.Origin.Copy(this.kwargOrStar.GetValue(), this.kwargOrStarsBuilder?.Build() ?? this.kwargOrStars, base.CopyTrackerToken);
                }
                PyKwargOrStar value;
                Sequence<PyCommaKwargOrStar> sequence;
                // Without an origin, both GetValue and the PyEmit call run inside the try, so an
                // ArgumentNullException from either one becomes the base class's missing-member
                // exception.
                try
                {
                    value = this.kwargOrStar.GetValue();
                    sequence = this.kwargOrStarsBuilder?.Build() ?? this.kwargOrStars;
                    return PyEmit.Instance.KwargsStarSeq(value, sequence);
                }
                catch (ArgumentNullException innerException)
                {
                    throw base.GetMissingMemberException(innerException);
                }
            }
        }
    }
}
