/*
 * Represents a comma-separated list of partition elements as a syntax tree node with one child,
 * and supports construction, slot access, copying, replacement, serialization and a mutable
 * builder. The internal constructors check that the list is non-null, then chain to protected
 * constructors that only store it. The error constructors leave the list unset. The serializer
 * writes and reads the one child at the same position. The builder either copies an origin node or
 * emits a new one through GPEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using ComponentModelExport = System.ComponentModel.Composition.ExportAttribute;
using Sequence_GPPartitionElement_SqlComma_ = Zenletia.Common.AST.Sequence<Miberia.GP.Sql.Ast.GPPartitionElement, Miberia.AnsiSql.AST.SqlComma>;
using Sequence_GPPartitionElement_SqlComma_Builder = Zenletia.Common.AST.SequenceBuilder<Miberia.GP.Sql.Ast.GPPartitionElement, Miberia.AnsiSql.AST.SqlComma>;
using Miberia.AnsiSql.AST;

namespace Miberia.GP.Sql.Ast
{
    public class GPPartitionOrSubpartitionSpec
        : GPCompound
    {
        public const string NodeName = "PartitionOrSubpartitionSpec";

        /// <summary>
        /// Holds the partition elements together with their separating commas. The validating
        /// constructors never leave it null, but the error-node constructors never assign it.
        /// </summary>
        public readonly Sequence_GPPartitionElement_SqlComma_ PartitionSpec;

        /// <summary>
        /// Cached factory, created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the Key of the nested Serializer for this node type.
        /// </summary>
        private const long uniqueKey = 639276723828035430;

        /// <summary>
        /// MemberValidation runs inside the initializer, so a null list throws
        /// ArgumentNullException before any base constructor runs. The conditional always yields
        /// partitionSpec, because validation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPPartitionOrSubpartitionSpec
            (Sequence_GPPartitionElement_SqlComma_ partitionSpec)
          : this(MemberValidation(partitionSpec) ? partitionSpec : null, 0) 
        {
        }

        /// <summary>
        /// Throws with parameter name "PartitionSpec" when the list is null, and otherwise returns
        /// true. It returns a bool only so that it can be called inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            Sequence_GPPartitionElement_SqlComma_ partitionSpec)
        {
            {
                String memberName = 
                    partitionSpec == null ? "PartitionSpec" : null;
                if (memberName != null) {
                    throw new ArgumentNullException(memberName, "GPPartitionOrSubpartitionSpec must not contain null members.");
                }
            }
            return true;
        }

        /// <summary>
        /// Stores the list without checking it. Serializer.CreateObject uses this overload, so
        /// deserialized data is not validated again. __filler only keeps this signature apart from
        /// the internal one-argument constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPPartitionOrSubpartitionSpec
            (
            Sequence_GPPartitionElement_SqlComma_ partitionSpec
            , int __filler
            )
            : base(0)
        {
            this.PartitionSpec = partitionSpec;
		}

        /// <summary>
        /// Applies the same null check as the other internal constructor, and also passes the
        /// source location to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal GPPartitionOrSubpartitionSpec
            (
            Sequence_GPPartitionElement_SqlComma_ partitionSpec
            , ref LocationInfo locationInfo
            )
          : this(ref locationInfo, MemberValidation(partitionSpec) ? partitionSpec : null) 
        {
        }

        [ExcludeFromCodeCoverage]
        protected GPPartitionOrSubpartitionSpec
            (
            ref LocationInfo locationInfo,
            Sequence_GPPartitionElement_SqlComma_ partitionSpec
            )
            :
            base(ref locationInfo, false)
        {
            this.PartitionSpec = partitionSpec;
        }

        /// <summary>
        /// Lets callers choose whether the located node is an error node; PartitionSpec is left
        /// unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPPartitionOrSubpartitionSpec
            (
            ref LocationInfo locationInfo,
            bool isError
            )
            :
            base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error form built from raw text atoms; PartitionSpec stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPPartitionOrSubpartitionSpec(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds an error node at a location by passing true as the base's error flag.
        /// NodeFactory.CreateErrorNode uses it, and PartitionSpec stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPPartitionOrSubpartitionSpec(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        { }

        [ExcludeFromCodeCoverage]
        protected GPPartitionOrSubpartitionSpec(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return GPConstants.PartitionOrSubpartitionSpec;
            }
        }

        /// <summary>
        /// Index 0 is the only child, and the sequence fills the slot itself. Any other index
        /// throws, which matches a SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) {
            case 0:
                return PartitionSpec.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<GPPartitionOrSubpartitionSpec, Builder> Factory 
        {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Emits a new node through GPEmit, keeping the current list when partitionSpec is null,
        /// then records the copy with TrackCopy. Calling it with no arguments therefore gives a
        /// copy with the same content.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public GPPartitionOrSubpartitionSpec Copy
            (
            Sequence_GPPartitionElement_SqlComma_ partitionSpec = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            GPPartitionOrSubpartitionSpec result =
                GPEmit.Instance.CreatePartitionOrSubpartitionSpec(partitionSpec ?? PartitionSpec);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node from the list after the replacer context has transformed it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return GPEmit.Instance.CreatePartitionOrSubpartitionSpec
                          (
                          ctx.Apply(this.PartitionSpec)
                          );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory<GPPartitionOrSubpartitionSpec, Builder>
        {
            protected override GPPartitionOrSubpartitionSpec CreateErrorNode(ref LocationInfo location)
            {
                return new GPPartitionOrSubpartitionSpec(ref location);
            }

            protected override GPPartitionOrSubpartitionSpec CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new GPPartitionOrSubpartitionSpec(text);
            }

            public override Builder CreateBuilder(GPPartitionOrSubpartitionSpec node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [ComponentModelExport(typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<GPPartitionOrSubpartitionSpec>
        {
            public override long Key
            {
                get
                {
                    return GPPartitionOrSubpartitionSpec.uniqueKey;
                }
            }
            protected override void WriteChildren(GPPartitionOrSubpartitionSpec node, SerializerContext ctx)
            {
                // This single write must match the single read in CreateObject.
                node.PartitionSpec.Serialize(ctx);
            }

            protected override GPPartitionOrSubpartitionSpec CreateObject(SerializerContext ctx)
            {
                return new GPPartitionOrSubpartitionSpec(Sequence_GPPartitionElement_SqlComma_.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<GPPartitionOrSubpartitionSpec>
        {
            /// <summary>
            /// Created lazily from partitionSpec. Once it exists, BuildImpl uses its Build result
            /// instead of the stored list.
            /// </summary>
            private Sequence_GPPartitionElement_SqlComma_Builder partitionSpecBuilder;

            public Builder(GPPartitionOrSubpartitionSpec origin = null)
                : base(origin)
            {
                if (origin != null) {
                    // Only the list is taken from the origin. The list builder stays null until
                    // PartitionSpecBuilder is first read.
                    this.partitionSpec = origin.PartitionSpec;
                }
            }

            public override int TypeId
            {
                get
                {
                    return GPConstants.PartitionOrSubpartitionSpec;
                }
            }

            public Sequence_GPPartitionElement_SqlComma_Builder PartitionSpecBuilder 
            {
                get
                {
                    // The first read seeds the list builder from the current partitionSpec, and
                    // later reads return that same builder.
                    return partitionSpecBuilder ?? (partitionSpecBuilder = CreateSequenceBuilder(this.partitionSpec));
                }
            }

            private Sequence_GPPartitionElement_SqlComma_ partitionSpec;
            public Sequence_GPPartitionElement_SqlComma_ PartitionSpec
            {
                get {
                    return this.partitionSpec;
                }
                // Assigning a list marks the builder as modified and discards any list builder, so
                // BuildImpl uses the assigned value and not stale builder state.
                set {
                    this.partitionSpec = value;
                    SetModified();
                    this.partitionSpecBuilder = null;
                }
            }

            protected override GPPartitionOrSubpartitionSpec BuildImpl()
            {
                // With an origin, the built or stored list is passed to Copy, so a null there
                // keeps the origin's list.
                if (Origin != null)
                    return Origin.Copy
                           (partitionSpecBuilder?.Build() ?? partitionSpec, CopyTrackerToken);

                // Without an origin, any ArgumentNullException raised while emitting is rethrown
                // through GetMissingMemberException.
                try {
                    return GPEmit.Instance.PartitionOrSubpartitionSpec
                            (
                            partitionSpecBuilder?.Build() ?? partitionSpec
                            );
                }
                catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
	}
}
