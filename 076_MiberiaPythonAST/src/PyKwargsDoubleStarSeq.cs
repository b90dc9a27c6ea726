// Added: the first commit uses this node class (PyConstants/PyTaggedConstants, the delegate provider, the emit)
// but does not hold it; written in the form of its twin in 168 (the newer Python AST), under this part's namespace.
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Miberia.Python.AST
{
    /// <summary>
    /// Node with a single child: a sequence of PyKwargOrDoubleStar items separated by PyComma
    /// tokens.
    /// </summary>
    public class PyKwargsDoubleStarSeq : PyCompound
    {
        #region Const properties

        /// <summary>
        /// Items and their PyComma separators held in one Sequence; GetSlot exposes it as slot 0.
        /// </summary>
        public readonly Sequence<PyKwargOrDoubleStar, PyComma> KwargOrDoubleStars;
        #endregion

        public const string NodeName = "KwargsDoubleStarSeq";

        #region Factory/Builder

        /// <summary>
        /// Filled on the first read of the Factory property and reused afterwards.
        /// </summary>
        private static Factory270 factory;

        /// <summary>
        /// Error nodes come from the location and text constructors. CreateBuilder wraps an
        /// existing node as the origin of a new Builder.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class Factory270 : Factory<PyKwargsDoubleStarSeq, Builder>
        {
            protected override PyKwargsDoubleStarSeq CreateErrorNode(ref LocationInfo location)
            {
                return new PyKwargsDoubleStarSeq(ref location);
            }

            protected override PyKwargsDoubleStarSeq CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyKwargsDoubleStarSeq(text);
            }

            public override Builder CreateBuilder(PyKwargsDoubleStarSeq node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Only the sequence is written. CreateObject reads it back and passes 0 to select the
        /// filler constructor, which stores the sequence without MemberValidation. Key returns
        /// uniqueKey, declared at the end of the class.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyKwargsDoubleStarSeq>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(PyKwargsDoubleStarSeq node, SerializerContext ctx)
            {
                node.KwargOrDoubleStars.Serialize(ctx);
            }

            protected override PyKwargsDoubleStarSeq CreateObject(SerializerContext ctx)
            {
                return new PyKwargsDoubleStarSeq(Sequence<PyKwargOrDoubleStar, PyComma>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<PyKwargsDoubleStarSeq>
        {
            /// <summary>
            /// The sequence and its lazily made builder are alternatives. Reading
            /// KwargOrDoubleStarsBuilder creates a builder from the current sequence, and setting
            /// KwargOrDoubleStars drops that builder so that BuildImpl uses the new sequence.
            /// </summary>
            private Sequence<PyKwargOrDoubleStar, PyComma> kwargOrDoubleStars;
            private SequenceBuilder<PyKwargOrDoubleStar, PyComma> kwargOrDoubleStarsBuilder;

            public Builder(PyKwargsDoubleStarSeq origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.kwargOrDoubleStars = origin.KwargOrDoubleStars;
                }
            }

            public override int TypeId
            {
                get
                {
                    return PyConstants.KwargsDoubleStarSeq;
                }
            }

            public SequenceBuilder<PyKwargOrDoubleStar, PyComma> KwargOrDoubleStarsBuilder =>
                this.kwargOrDoubleStarsBuilder ?? (this.kwargOrDoubleStarsBuilder = base.CreateSequenceBuilder<PyKwargOrDoubleStar, PyComma>(this.kwargOrDoubleStars));

            public Sequence<PyKwargOrDoubleStar, PyComma> KwargOrDoubleStars
            {
                get
                {
                    return this.kwargOrDoubleStars;
                }
                set
                {
                    this.kwargOrDoubleStars = value;
                    SetModified();
                    this.kwargOrDoubleStarsBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the result is Origin.Copy, where a null sequence keeps the origin's
            /// items. Without one, PyEmit.Instance.KwargsDoubleStarSeq builds the node, and an
            /// ArgumentNullException from it is replaced by the exception that
            /// GetMissingMemberException returns.
            /// </summary>
            protected override PyKwargsDoubleStarSeq BuildImpl()
            {
                if (Origin != null)
                {
                    return this.Origin.Copy(kwargOrDoubleStarsBuilder?.Build() ?? kwargOrDoubleStars, CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return PyEmit.Instance.KwargsDoubleStarSeq(kwargOrDoubleStarsBuilder?.Build() ?? kwargOrDoubleStars);
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
        #endregion

        #region Private nodes

        /// <summary>
        /// MemberValidation returns true or throws, so the null branch of the conditional is never
        /// taken and the filler constructor receives the checked sequence.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal PyKwargsDoubleStarSeq(Sequence<PyKwargOrDoubleStar, PyComma> kwargOrDoubleStars) : this(MemberValidation(kwargOrDoubleStars) ? kwargOrDoubleStars : null, 0)
        {
        }

        /// <summary>
        /// Records the name of the null member and then throws once. With a single member, this
        /// means an ArgumentNullException whose parameter name is KwargOrDoubleStars.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(Sequence<PyKwargOrDoubleStar, PyComma> kwargOrDoubleStars)
        {
            string nullMember = null;
            if (kwargOrDoubleStars == null)
                nullMember = "KwargOrDoubleStars";
            if (nullMember != null)
            {
                throw new System.ArgumentNullException(nullMember, "PyKwargsDoubleStarSeq must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the sequence unchecked on a base built with 0. The int argument only separates
        /// this overload from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected PyKwargsDoubleStarSeq(Sequence<PyKwargOrDoubleStar, PyComma> kwargOrDoubleStars, int __filler) : base(0)
        {
            this.KwargOrDoubleStars = kwargOrDoubleStars;
        }

        /// <summary>
        /// Variant that keeps the location: it validates, then stores the sequence on a non-error
        /// base at locationInfo.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal PyKwargsDoubleStarSeq(Sequence<PyKwargOrDoubleStar, PyComma> kwargOrDoubleStars, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(kwargOrDoubleStars) ? kwargOrDoubleStars : null)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected PyKwargsDoubleStarSeq(ref LocationInfo locationInfo, Sequence<PyKwargOrDoubleStar, PyComma> kwargOrDoubleStars) : base(ref locationInfo, false)
        {
            this.KwargOrDoubleStars = kwargOrDoubleStars;
        }

        [ExcludeFromCodeCoverage()]
        protected PyKwargsDoubleStarSeq(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected internal PyKwargsDoubleStarSeq(Sequence<PlainAtom> text) 
          : base(text)
        {}
        
        /// <summary>
        /// Error node at a location: the base gets isError true and KwargOrDoubleStars is left
        /// null. Factory270.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal PyKwargsDoubleStarSeq(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage()]
        protected PyKwargsDoubleStarSeq(PlainAtom node) 
          : base(node)
        {}
        #endregion

        #region Properties

        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return PyConstants.KwargsDoubleStarSeq;
            }
        }

        /// <summary>
        /// Index 0 is the only valid slot, matching SlotCount of 1; the sequence fills the slot
        /// itself, and any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return KwargOrDoubleStars.Fill(ref slot);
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
        public static Factory<PyKwargsDoubleStarSeq, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory270());
            }
        }
        #endregion
        
        #region Copy
        
        /// <summary>
        /// A null argument keeps this node's sequence. The copy comes from
        /// PyEmit.Instance.CreateKwargsDoubleStarSeq and is registered with TrackCopy, whose token
        /// source may be null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public PyKwargsDoubleStarSeq Copy(Sequence<PyKwargOrDoubleStar, PyComma> kwargOrDoubleStars = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateKwargsDoubleStarSeq(kwargOrDoubleStars ?? this.KwargOrDoubleStars);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        #endregion

        /// <summary>
        /// ctx.Apply returns the sequence after the context's replacements, and a new node is
        /// emitted from it; this node is not changed.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            var kwargOrDoubleStars = ctx.Apply<PyKwargOrDoubleStar, PyComma>(this.KwargOrDoubleStars);
            return PyEmit.Instance.CreateKwargsDoubleStarSeq(kwargOrDoubleStars);
        }
        
        /// <summary>
        /// Serializer key returned by Serializer.Key. It differs from the key PyAssignStar uses.
        /// </summary>
        const long uniqueKey = 637830000000000102L;
    }
}
