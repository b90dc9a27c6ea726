/*
 * Defines an immutable syntax-tree node of the BQPartitionBody family that holds one keyword
 * child, together with its factory, serializer and builder. The validating constructors reject a
 * null keyword before chaining to unchecked ones. The error constructors keep only a location or
 * raw text and leave the keyword null. The keyword is slot 0, the one serialized child, and the
 * input to Copy and Replace. The builder sets no child, so a fresh node is emitted from Comments
 * alone.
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
    /// Represents a generated BQPartitionTime
    /// </summary>
    public class BQPartitionTime : BQPartitionBody
    {
        /// <summary>
        /// Keyword child; it is null on nodes made by the error constructors.
        /// </summary>
        public readonly BQKeyword Partitiontime;

        public const string NodeName = "PartitionTime";

        /// <summary>
        /// Runs MemberValidation through the ternary, because an initializer cannot hold
        /// statements; a null keyword throws before the unchecked constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQPartitionTime(BQKeyword partitiontime)
        : this(MemberValidation(partitiontime) ? partitiontime : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(BQKeyword partitiontime)
        {
            if (partitiontime is null) throw new ArgumentNullException("Partitiontime", "BQPartitionTime must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked constructor, also used by deserialization. The int parameter exists only to
        /// give it a signature distinct from the validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQPartitionTime(BQKeyword partitiontime , int __filler)
        : base(0)
        {
            Partitiontime = partitiontime;
        }

        /// <summary>
        /// Validating overload with a location. Its target takes the arguments in reverse order so
        /// the two signatures differ.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQPartitionTime(BQKeyword partitiontime, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(partitiontime) ? partitiontime : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected BQPartitionTime(ref LocationInfo locationInfo, BQKeyword partitiontime)
        : base(ref locationInfo, false)
        {
            Partitiontime = partitiontime;
        }

        /// <summary>
        /// This and the later constructors build error or raw nodes and never set Partitiontime.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQPartitionTime(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal BQPartitionTime(Zenletia.Common.AST.Sequence<PlainAtom> text)
        : base(text)
        {
        }

        /// <summary>
        /// Location-only error node with the error flag set to true; NodeFactory uses it for
        /// location errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQPartitionTime(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected BQPartitionTime(Zenletia.Common.AST.PlainAtom node)
        : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return BQConstants.PartitionTime;
            }
        }

        /// <summary>
        /// Index 0 yields the keyword, and any other index, such as 1, throws, which agrees with
        /// SlotCount returning 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(Partitiontime);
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
        /// Filled on the first read of Factory and returned on every later read.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Obtains a factory for creating BQPartitionTime nodes
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<BQPartitionTime, BQPartitionTime.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Accepts no replacement child: the copy always carries this node's keyword and is passed
        /// to TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public BQPartitionTime Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = BQEmit.Instance.CreatePartitionTime(Partitiontime);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Returns a new node from the keyword after ctx.Apply.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return BQEmit.Instance.CreatePartitionTime(ctx.Apply(Partitiontime));
        }

        /// <summary>
        /// Location errors use the isError=true constructor, and text errors keep the raw atoms;
        /// builders wrap the node as origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<BQPartitionTime, BQPartitionTime.Builder>
        {
            protected override BQPartitionTime CreateErrorNode(ref LocationInfo location)
            {
                return new BQPartitionTime(ref location);
            }

            protected override BQPartitionTime CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new BQPartitionTime(text);
            }

            public override BQPartitionTime.Builder CreateBuilder(BQPartitionTime node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through composition; Key pairs it with this type, and one child is written and
        /// read back in the same position.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQPartitionTime>
        {
            public override long Key
            {
                get
                {
                    return BQPartitionTime.uniqueKey;
                }
            }

            protected override void WriteChildren(BQPartitionTime node, SerializerContext ctx)
            {
                ctx.Write(node.Partitiontime);
            }

            protected override BQPartitionTime CreateObject(SerializerContext ctx)
            {
                // The unchecked constructor means the keyword read back is not validated.
                return new BQPartitionTime((BQKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Value returned by Serializer.Key; it differs from the column and date node keys.
        /// </summary>
        private const long uniqueKey = 639276723730076136L;

        /// <summary>
        /// Represents a builder for instances of class <see cref="BQPartitionTime"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQPartitionTime>
        {
            /// <summary>
            /// Has no child member to seed, so an origin only marks the node to copy.
            /// </summary>
            public Builder(BQPartitionTime origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return BQConstants.PartitionTime;
                }
            }

            /// <summary>
            /// With an origin, returns a tracked, unchanged copy. Otherwise the emitter builds a
            /// node from Comments alone, and an ArgumentNullException from it becomes the exception
            /// GetMissingMemberException returns.
            /// </summary>
            protected override BQPartitionTime BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(trackerTokenSource: CopyTrackerToken);
                }

                try
                {
                    return BQEmit.Instance.PartitionTime(comments: Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
