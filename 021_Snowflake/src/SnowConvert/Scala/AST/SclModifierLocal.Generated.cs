/*
 * Wraps one local-modifier keyword as a Scala modifier node with a single child slot. The
 * validating constructors throw ArgumentNullException for a null keyword, while the serializer
 * reads the keyword back and uses the unchecked filler constructor. Copying and replacing both
 * build new nodes through SclEmit.Instance. The nested Builder keeps the keyword as a plain field
 * and accepts null only when it was seeded from an origin node, in which case building falls back
 * to the origin's keyword.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Scala.AST
{
    // Class implementation
    public class SclModifierLocal : SclModifier
    {
        /// <summary>
        /// The only child; the error-node constructors leave it null.
        /// </summary>
        public readonly SclLocalModifierKeyword Keyword;
        public const string NodeName = "ModifierLocal";
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static Factory15 factory;
        private const long uniqueKey = 637660082647875388L;

        /// <summary>
        /// The null check in the chained argument list throws ArgumentNullException for a null
        /// keyword before the base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        internal SclModifierLocal(SclLocalModifierKeyword keyword) : this(MemberValidation(keyword) ? keyword : null, 0)
        {
        }

        [ExcludeFromCodeCoverageAttribute]
        private static bool MemberValidation(SclLocalModifierKeyword keyword)
        {
            if (((SclLocalModifierKeyword)(keyword)) == null)
            {
                throw new ArgumentNullException("Keyword", "SclModifierLocal must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unchecked constructor that the Serializer uses; the int argument only separates its
        /// signature from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected SclModifierLocal(SclLocalModifierKeyword keyword, int __filler) : base(0)
        {
            this.Keyword = keyword;
        }

        [ExcludeFromCodeCoverageAttribute]
        internal SclModifierLocal(SclLocalModifierKeyword keyword, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keyword) ? keyword : null)
        {
        }

        /// <summary>
        /// Stores the keyword and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected SclModifierLocal(ref LocationInfo locationInfo, SclLocalModifierKeyword keyword) : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
        }

        [ExcludeFromCodeCoverageAttribute]
        protected SclModifierLocal(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverageAttribute]
        protected internal SclModifierLocal(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverageAttribute]
        protected internal SclModifierLocal(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverageAttribute]
        protected SclModifierLocal(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverageAttribute]
        protected override int AstType
        {
            get
            {
                return (int)SclConstants.ModifierLocal;
            }
        }

        /// <summary>
        /// Index 0 is the keyword; every other index throws, consistent with SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Keyword);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverageAttribute]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        [ExcludeFromCodeCoverageAttribute]
        public static Factory<SclModifierLocal, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new Factory15());
            }
        }

        /// <summary>
        /// A null keyword argument falls back to this node's Keyword, so Copy() reproduces the node
        /// before TrackCopy receives the result.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        public SclModifierLocal Copy(SclLocalModifierKeyword keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SclModifierLocal copy = SclEmit.Instance.CreateModifierLocal(keyword ?? this.Keyword);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a new node from the replacer context's result for the keyword.
        /// </summary>
        [ExcludeFromCodeCoverageAttribute]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateModifierLocal(ctx.Apply(this.Keyword));
        }

        [ExcludeFromCodeCoverageAttribute]
        private class Factory15 : Factory<SclModifierLocal, Builder>
        {
            protected override SclModifierLocal CreateErrorNode(ref LocationInfo location)
            {
                return new SclModifierLocal(ref location);
            }

            protected override SclModifierLocal CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclModifierLocal(text);
            }

            public override Builder CreateBuilder(SclModifierLocal node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverageAttribute]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SclModifierLocal>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes the keyword; CreateObject reads it back at the same position, so the two
            /// orders must stay matched.
            /// </summary>
            protected override void WriteChildren(SclModifierLocal node, SerializerContext ctx)
            {
                ctx.Write(node.Keyword);
            }

            protected override SclModifierLocal CreateObject(SerializerContext ctx)
            {
                return new SclModifierLocal((SclLocalModifierKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverageAttribute]
        public class Builder : CompoundBuilder<SclModifierLocal>
        {
            /// <summary>
            /// Copied from the origin when there is one, and null otherwise.
            /// </summary>
            SclLocalModifierKeyword keyword;

            public Builder(SclModifierLocal origin = null) : base(origin)
            {
                if (((SclModifierLocal)(origin)) != null)
                {
                    this.keyword = origin.Keyword;
                }
            }

            public override int TypeId
            {
                get
                {
                    return (int)SclConstants.ModifierLocal;
                }
            }

            public SclLocalModifierKeyword Keyword
            {
                get
                {
                    return this.keyword;
                }

                // Null is refused only when there is no origin. With an origin, null is stored and
                // BuildImpl's Copy call falls back to the origin's keyword; for example, setting
                // Keyword to null on a builder made from a node keeps that node's keyword in the
                // result.
                set
                {
                    if (((SclModifierLocal)(Origin)) == null && ((SclLocalModifierKeyword)(value)) == null)
                    {
                        throw new ArgumentNullException("value", "Keyword value can't be null.");
                    }
                    this.keyword = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, copies it using the stored keyword and the copy tracker token.
            /// Otherwise it builds through SclEmit.Instance and rethrows any ArgumentNullException
            /// as the exception from GetMissingMemberException.
            /// </summary>
            protected override SclModifierLocal BuildImpl()
            {
                if (((SclModifierLocal)(Origin)) != null)
                {
                    return Origin.Copy(this.keyword, CopyTrackerToken);
                }

                try
                {
                    return SclEmit.Instance.ModifierLocal(this.keyword);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
