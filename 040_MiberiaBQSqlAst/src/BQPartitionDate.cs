/*
 * Defines an immutable syntax-tree node that holds one keyword child, together with its factory,
 * serializer and builder. It derives directly from SqlCompound and overrides Services to return
 * BQLanguageServices.Instance. Its static constructor reads BQLanguageServices.InitToken, so
 * BQLanguageServices is initialized before any node of this type exists. The validating
 * constructors reject a null keyword, while the error constructors leave it null. Copy, Replace
 * and deserialization rebuild the node from that keyword. The builder sets no child and passes
 * only its Comments.
 */
namespace Miberia.BQ.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    /// <summary>
    /// Represents a generated BQPartitionDate
    /// </summary>
    public class BQPartitionDate : SqlCompound, IBQPartitionExpr
    {
        /// <summary>
        /// Keyword child, exposed as slot 0 and written as the only serialized child.
        /// </summary>
        public readonly BQKeyword Partitiondate;
        public const string NodeName = "PartitionDate";
        /// <summary>
        /// Assigned once in the static constructor; each instance constructor reads it and discards
        /// the value.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        /// <summary>
        /// The ternary runs MemberValidation inside the initializer, so a null keyword throws
        /// ArgumentNullException before the unchecked constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQPartitionDate(BQKeyword partitiondate)
        : this(MemberValidation(partitiondate) ? partitiondate : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(BQKeyword partitiondate)
        {
            if (partitiondate is null) throw new ArgumentNullException("Partitiondate", "BQPartitionDate must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked constructor, used after validation and by deserialization. The int parameter
        /// only separates its signature from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQPartitionDate(BQKeyword partitiondate , int __filler)
        : base(0)
        {
            // Reading the static token here cannot happen before the static constructor has
            // finished.
            _ = InitToken;
            Partitiondate = partitiondate;
        }

        [ExcludeFromCodeCoverage]
        internal BQPartitionDate(BQKeyword partitiondate, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(partitiondate) ? partitiondate : null)
        {
        }

        /// <summary>
        /// Stores a validated keyword with a location and marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQPartitionDate(ref LocationInfo locationInfo, BQKeyword partitiondate)
        : base(ref locationInfo, false)
        {
            _ = InitToken;
            Partitiondate = partitiondate;
        }

        /// <summary>
        /// This and the later constructors build error or raw nodes and leave Partitiondate null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQPartitionDate(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal BQPartitionDate(Zenletia.Common.AST.Sequence<PlainAtom> text)
        : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node from a location only, with the error flag set to true; NodeFactory uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQPartitionDate(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected BQPartitionDate(Zenletia.Common.AST.PlainAtom node)
        : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return BQConstants.PartitionDate;
            }
        }

        /// <summary>
        /// Slot 0 is the keyword; any other index throws, which agrees with SlotCount returning 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Partitiondate);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Created on the first read of Factory and reused by every later read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Obtains a factory for creating BQPartitionDate nodes
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<BQPartitionDate, BQPartitionDate.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Takes no replacement child, so the copy always reuses this node's keyword before going
        /// through TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public BQPartitionDate Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = BQEmit.Instance.CreatePartitionDate(Partitiondate);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a new node from the keyword after ctx.Apply rather than changing this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return BQEmit.Instance.CreatePartitionDate(ctx.Apply(Partitiondate));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return BQLanguageServices.Instance;
            }
        }

        /// <summary>
        /// The explicit static constructor runs before the first instance is created or a static
        /// member is used. Reading BQLanguageServices.InitToken here forces that class's static
        /// initialization first.
        /// </summary>
        static BQPartitionDate()
        {
            InitToken = BQLanguageServices.InitToken;
        }

        /// <summary>
        /// Error nodes from a location use the isError=true constructor, and error nodes from text
        /// keep the raw atoms. Builders take the node as their origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<BQPartitionDate, BQPartitionDate.Builder>
        {
            protected override BQPartitionDate CreateErrorNode(ref LocationInfo location)
            {
                return new BQPartitionDate(ref location);
            }

            protected override BQPartitionDate CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new BQPartitionDate(text);
            }

            public override BQPartitionDate.Builder CreateBuilder(BQPartitionDate node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Composition-exported delegate in which writing and reading agree on one child, the
        /// keyword. CreateObject bypasses MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQPartitionDate>
        {
            public override long Key
            {
                get
                {
                    return BQPartitionDate.uniqueKey;
                }
            }

            protected override void WriteChildren(BQPartitionDate node, SerializerContext ctx)
            {
                ctx.Write(node.Partitiondate);
            }

            protected override BQPartitionDate CreateObject(SerializerContext ctx)
            {
                return new BQPartitionDate((BQKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Value returned by Serializer.Key; it differs from the column and time node keys.
        /// </summary>
        private const long uniqueKey = 639276723730073913L;

        /// <summary>
        /// Represents a builder for instances of class <see cref="BQPartitionDate"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQPartitionDate>
        {
            /// <summary>
            /// Holds no child member, so an origin only supplies the node to copy.
            /// </summary>
            public Builder(BQPartitionDate origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return BQConstants.PartitionDate;
                }
            }

            /// <summary>
            /// With an origin, returns a tracked copy of it unchanged. Otherwise it asks the
            /// emitter for a node given only the builder's Comments. An ArgumentNullException from
            /// that call is rethrown through GetMissingMemberException.
            /// </summary>
            protected override BQPartitionDate BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(trackerTokenSource: CopyTrackerToken);
                }

                try
                {
                    return BQEmit.Instance.PartitionDate(comments: Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
